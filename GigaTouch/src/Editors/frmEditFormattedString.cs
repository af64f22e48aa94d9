/*
 * A modal dialog that lets the user change only the literal text of a format string, while tokens
 * that begin with '%' or '#' stay fixed. Init marks each position as writable or not in
 * writeableChar. The text box then behaves like overwrite mode: one char is kept selected,
 * PreviewKeyDown records the selection, and TextChanged compares the new text with
 * formattedString, the last accepted value, and either saves the new text or puts the old one
 * back. KeyUp moves the one-char selection across writable positions, wrapping at the ends, and
 * turns Backspace and Delete into blanking a char so the length stays fixed. The caller reads the
 * edited text through GetResult after OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using GigaTouch.Localization;

namespace GigaTouch.Editors
{
    public class frmEditFormattedString : Form
    {
        /// <summary>
        /// One flag per char of formattedString, where true marks a position the user may
        /// overwrite. Its length is set once in Init, and every accepted text has that same length,
        /// so indexes stay aligned with the text.
        /// </summary>
        private bool[] writeableChar;
        /// <summary>
        /// The last text accepted by txtString_TextChanged. A rejected edit is undone by writing
        /// this value back into the text box.
        /// </summary>
        public string formattedString = "";

        /// <summary>
        /// The selection as it was captured in PreviewKeyDown, before the key changed the text.
        /// CheckModification uses it to know which range a typed char or a delete replaced.
        /// </summary>
        private int selStart = 0;
        private int selLength = 0;

        /// <summary>
        /// Set while Init fills the text boxes, so the TextChanged that this raises is not judged
        /// as a user edit.
        /// </summary>
        private bool initializing = false;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button cmdOk;
		private System.Windows.Forms.Button cmdCancel;
		private System.Windows.Forms.TextBox txtString;
		private System.Windows.Forms.TextBox txtOriginal;
		private System.Windows.Forms.Label lblOriginal;
		
		
        public frmEditFormattedString()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called before the form is shown, because it sets the text to edit and builds
        /// writeableChar from it. When no position is writable, OK is disabled and the box is made
        /// read-only, so the dialog can only be cancelled.
        /// </summary>
        public void Init(string pFormattedString)
        {
            initializing = true;

            formattedString = pFormattedString;

            //Initialize writable chars index
            writeableChar = new bool[formattedString.Length];

            txtOriginal.Text = formattedString;
            txtString.Text = formattedString;
            if (LoadWriteableChar())
            {
                InitMessage();
                cmdOk.Enabled = true;
                txtString.ReadOnly = false;
            }
            else
            {
                MessageBox.Show("String does not contain any writable chars");
                cmdOk.Enabled = false;
                txtString.ReadOnly = true;
            }

            initializing = false;
        }

        /// <summary>
        /// Replaces the designer's fixed captions with localized strings looked up by key. Init
        /// calls it only when the string has something to edit.
        /// </summary>
        private void InitMessage()
        {
            Text = LocalizationManager.GetString("fEFS_FormattedString");
            lblOriginal.Text = LocalizationManager.GetString("fEFS_OriginalValue");
            cmdCancel.Text = LocalizationManager.GetString("fEFS_Cancel");
            cmdOk.Text = LocalizationManager.GetString("fEFS_Ok");
        }

        /// <summary>
        /// Load bool array with writable char (character to fill and nable to insert char)
        /// </summary>
        /// <returns> true if string have any writeable char</returns>
        private bool LoadWriteableChar()
        {
            // Scans once with a two-state flag. Outside a token every char is writable. A '%' or
            // '#' opens a token, which runs up to and including the next space, or to the end if
            // no space follows. For "T=%d V" the flags are T T F F F T, so only 'T', '=' and 'V'
            // can change.
            bool result = false;
            bool normalChar = true;

            if (writeableChar != null)
            {
                for (int i = 0; i < writeableChar.Length; i++)
                {
                    if (normalChar)
                    {
                        if (formattedString[i] == '%' || formattedString[i] == '#')
                        {
                            normalChar = false;
                            writeableChar[i] = normalChar;
                        }
                        else
                        {
                            writeableChar[i] = normalChar;
                            result = true;
                        }
                    }
                    else
                    {
                        // The closing space belongs to the token, so it is marked before the state
                        // returns to normal.
                        if (formattedString[i] == ' ')
                        {
                            writeableChar[i] = normalChar;
                            normalChar = true;
                        }
                        else
                            writeableChar[i] = normalChar;                        
                    }
                }
            }

            return result; 
        }

        private void txtString_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    int modChar = -1; //index of char delivered by user
                    bool modified = false;

                    // check if user try to modify original value troubling writable fields
                    CheckModification(out modChar, out modified);
                    if (modified)
                    {
                        // No differing index was found, for example when this handler is
                        // re-entered by the restore below. The selection then just moves one place
                        // past the saved start, or back to 0 at the end.
                        if (modChar < 0)
                        {
                            if (selStart < formattedString.Length)
                                txtString.Select(selStart + 1, 1);
                            else
                                txtString.Select(0, 1);
                        }
                        else
                        {
                            // ok save modified string 
                            formattedString = txtString.Text;

                            // The search starts after the changed char. Typing 'x' over index 1 of
                            // "T=%d V" moves the selection to index 5, the next writable position.
                            modChar++;
                            if (modChar < formattedString.Length)
                            {
                                int nextWritableChar = GetNextWritableChar(modChar);
                                if (nextWritableChar != -1)
                                    txtString.Select(nextWritableChar, 1);
                            }


                        }
                    }
                    else
                    {
                        // restore original value
                        txtString.Text = formattedString;
                        // Assigning Text raises TextChanged again. That nested call finds no
                        // difference and only moves the selection, and this line then puts the
                        // selection back on the char the user tried to change.
                        txtString.Select(selStart, 1);
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Check string modification
        /// </summary>
        /// <param name="modChar">index of modified char</param>
        /// <param name="modified">true if modification is acceptable</param>
        private void CheckModification(out int modChar, out bool modified)
        {
            // The default result is accepted with no index, which is what equal strings produce.
            modChar = -1;
            modified = true;

            string newValue = txtString.Text;
            string originalValue = formattedString;

            // Same length means the one selected char was overwritten. Only the first differing
            // index is judged: it must be writable, and the new char must not be '%' or '#'.
            if (newValue.Length == originalValue.Length)
            {
                for (int i = 0; i < newValue.Length; i++)
                {
                    if (newValue[i] != originalValue[i])
                    {
                        modChar = i;
                        if (writeableChar[i])
                        {
                            if (newValue[i] == '#' || newValue[i] == '%')
                            {
                                //user attemp to mod structure of string
                                modified = false;
                                break;
                            }
                            else
                            {
                                //everythings is ok - modfication on writable char
                                modified = true;
                                break;
                            }
                        }
                        else
                        {
                            // not owned char modification
                            modified = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                // The length changed. Only a multi-char selection that was replaced or deleted is
                // handled, by rebuilding a string of the original length. Any other insert or
                // delete is rejected. With "abcd" and "bc" selected, typing 'x' gives "ax d" and
                // Delete gives "a  d". Non-writable chars inside the range keep their value.
                if (selLength > 1)
                {
                    // manage delete
                    char[] tmpArray = new char[originalValue.Length];
                    for (int i = 0; i < originalValue.Length; i++)
                    {
                        if (i < selStart)
                        {
                            //copy all not modified original char
                            tmpArray[i] = originalValue[i];
                        }
                        else if (i < (selStart + selLength))
                        {
                            // go on all modified chars
                            if (modChar == -1)
                            {
                                // first time
                                modChar = i;
                                if (writeableChar[i])
                                {
                                    // newValue is shorter than the original, so this guard keeps
                                    // the index inside it and tells a typed char from a delete.
                                    if (i < newValue.Length && newValue.Length > originalValue.Length - selLength)
                                    {
                                        if (newValue[i] == '#' || newValue[i] == '%')
                                        {
                                            // on structure do not modify
                                            tmpArray[i] = originalValue[i];
                                            modified = false;
                                        }
                                        else
                                        {
                                            // manage getting char from newValue string - limited to len of original string
                                            modified = true;
                                            tmpArray[i] = newValue[i];

                                        }
                                    }
                                    else
                                    {
                                        // char deleted will be inserted a blank
                                        tmpArray[i] = ' ';
                                    }
                                }
                                else
                                {
                                    // not writable char - leave original char
                                    tmpArray[i] = originalValue[i];
                                    modified = false;
                                }

                            }
                            else
                            {
                                // following chars inside selection
                                if (writeableChar[i])
                                {
                                    // insert blank on deleted chars
                                    tmpArray[i] = ' ';
                                }
                                else
                                {
                                    // not writable char - leave original char
                                    tmpArray[i] = originalValue[i];
                                }
                            }
                        }
                        else
                        {
                            //copy all not modified original char
                            tmpArray[i] = originalValue[i];
                        }

                    }
                    // Setting Text re-enters txtString_TextChanged with a string as long as
                    // formattedString, so that nested call goes through the equal-length path
                    // above.
                    txtString.Text = new String(tmpArray);
                }
                else
                    modified = false;

            }
            return;
        }

        /// <summary>
        /// Keeps overwrite behaviour after a click. If the click left only a caret, one char at the
        /// caret is selected, so the next key replaces it.
        /// </summary>
        private void txtString_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Select() with no arguments activates the text box and gives it focus.
                txtString.Select();
                if (txtString.SelectedText != null)
                {
                    if (txtString.SelectedText == "")
                        txtString.SelectionLength = 1;

                }
                else
                {
                    txtString.SelectionStart = 0;
                    txtString.SelectionLength = 1;

                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Closing with DialogResult.OK tells the caller to read GetResult. Cancel needs no
        /// handler, because the designer sets DialogResult.Cancel on cmdCancel and makes it the
        /// form's CancelButton.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();

            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs after the text box and TextChanged have handled the key, then places the one-char
        /// selection on a writable position. The codes are Windows virtual keys: 37 Left, 39 Right,
        /// 8 Backspace, 46 Delete, 38 Up, 40 Down.
        /// </summary>
        private void txtString_KeyUp(object sender, KeyEventArgs e)
        {
            //user released key.
            try
            {
                int pos;

                switch (e.KeyValue)
                {
                    case 37:                //left
                        // Jumps to the last writable char before the caret. If there is none, the
                        // search wraps to the end of the string.
                        pos = GetPrevWritableChar(txtString.SelectionStart);
                        if (pos != -1)
                            txtString.SelectionStart = pos;
                        break;

                    case 39:                //right
                        // Searches from one before the caret, so a writable char just left of the
                        // caret is still found.
                        pos = GetNextWritableChar(txtString.SelectionStart - 1);
                        if (pos != -1)
                            txtString.SelectionStart = pos;
                        break;

                    case 8:                 // backspace
                        pos = txtString.SelectionStart;
                        // CheckModification rejects a single-char delete because it changes the
                        // length. Blanking the char at the caret keeps the length instead, and the
                        // TextChanged this raises accepts a space on a writable char.
                        InsertBlank(pos);
                        pos = GetPrevWritableChar(pos);
                        if (pos != -1)
                        {
                            txtString.SelectionStart = pos;
                        }
                        break;

                    case 46:                // Del
                        pos = txtString.SelectionStart;
                        InsertBlank(pos);
                        // Searching from pos + 1 moves the selection past the char just blanked.
                        pos = GetNextWritableChar(pos + 1);
                        if (pos != -1)
                            txtString.SelectionStart = pos;
                        break;
                    case 38:                //up
                        break;
                    case 40:                //down
                        break;

                    default:
                        break;
                }

                // select the next writable char
                pos = GetNextWritableChar(txtString.SelectionStart);

                txtString.SelectionLength = 1;

                if (pos != -1)
                    txtString.Select(pos, txtString.SelectionLength);

            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Substitute old char in position with a blank
        /// </summary>
        private bool InsertBlank(int iPosition)
        {
            // Replaces the char at iPosition with a space only when the index is in range and
            // marked writable. It returns true only if that char was not already a space.
            bool result = false;

            if (iPosition >= 0 && iPosition < txtString.Text.Length)
                if (writeableChar != null)
                    if (iPosition < writeableChar.Length)
                        if (writeableChar[iPosition])
                        {
                            char[] tmpArray = new char[txtString.Text.Length];

                            for (int i = 0; i < txtString.Text.Length; i++)
                                if (i == iPosition)
                                {
                                    // replace char with blank
                                    if (txtString.Text[i] != ' ')
                                    {
                                        tmpArray[i] = ' ';
                                        result = true;
                                    }
                                    else
                                        tmpArray[i] = ' ';

                                }
                                else
                                    tmpArray[i] = txtString.Text[i];

                            // This assignment raises TextChanged, which saves the blank into
                            // formattedString as a writable-char edit.
                            txtString.Text = new String(tmpArray);
                        }

            return result;
        }

        /// <summary>
        /// Return index of first writable char
        /// </summary>
        /// <returns>Index to writable char and -1 whrn no writable char are available</returns>
        private int GetNextWritableChar(int charIndex)
        {
            return GetWritableChar(charIndex, 1);
        }

        /// <summary>
        /// Return index of previous writable char
        /// </summary>
        /// <returns>Index to writable char and -1 when no writable char are available</returns>
        private int GetPrevWritableChar(int charIndex)
        {
            return GetWritableChar(charIndex, -1);
        }

        private int GetWritableChar(int charIndex, int direction)
        {
            return GetWritableChar(charIndex, direction, false);
        }

        private int GetWritableChar(int charIndex, int direction, bool returned)
        {
            // Going forward, the search starts at charIndex itself and runs to the end. Going
            // backward, it starts at charIndex - 1 and runs down to 0. With writable indexes 0, 1
            // and 5, a forward search from 2 gives 5 and a backward search from 5 gives 1.
            int result = 0;
            int first = 0;
            int last = 0;

            if (writeableChar != null)
                if (charIndex <= writeableChar.Length)
                {
                    if (direction == 1)
                    {
                        first = charIndex;
                        last = writeableChar.Length - 1;
                        result = first + 1;
                    }

                    else
                    {
                        first = 0;
                        last = charIndex;
                        result = last;
                    }

                    result--;               //ci ha già pensato direction nel ciclo successivo

                    for (; result <= last && result >= first; result += direction)
                    {
                        if (writeableChar[result])
                            break;
                    }
                }

            // when reached end of string in negative verse or reached begin of string -> step in other verse
            if (!returned)
            {
                // If the first pass finds nothing, one wrapped pass is made from the other end,
                // with returned set so it cannot wrap again. A forward search from 6 in a six-char
                // string runs off the end and restarts at 0. If the wrapped pass also fails,
                // forward returns the array length and backward returns -1.
                if (direction == 1)
                {
                    if (result > last)
                        result = GetWritableChar(0, 1, true);
                }
                else
                {
                    if (result < first)
                        result = GetWritableChar(writeableChar.Length, -1, true);
                }
            }

            return result;
        }

        /// <summary>
        /// The caller reads the edited text here after the dialog closes. It is returned as object.
        /// </summary>
        internal Object GetResult()
        {
            return txtString.Text;
        }

        /// <summary>
        /// Reuses the click handler each time the form is activated, so the box gets focus with one
        /// char selected.
        /// </summary>
        private void frmEditFormattedString_Activated(object sender, EventArgs e)
        {
            try
            {
                txtString_MouseClick(txtString,
                        new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));

            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void frmEditFormattedString_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fires before the key changes the text. The selection saved here is therefore the range
        /// that the keystroke replaces or deletes, as read later by CheckModification and
        /// txtString_TextChanged.
        /// </summary>
        private void txtString_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            try
            {
                selStart = txtString.SelectionStart;
                selLength = txtString.SelectionLength;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

        }
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose. base.Dispose then
			// releases the form and its controls.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.cmdOk = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.txtString = new System.Windows.Forms.TextBox();
			this.txtOriginal = new System.Windows.Forms.TextBox();
			this.lblOriginal = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cmdOk
			// 
			this.cmdOk.Location = new System.Drawing.Point(232, 114);
			this.cmdOk.Margin = new Padding(1);
			this.cmdOk.Name = "cmdOk";
			this.cmdOk.Size = new System.Drawing.Size(93, 39);
			this.cmdOk.TabIndex = 0;
			this.cmdOk.Text = "Ok";
			this.cmdOk.UseVisualStyleBackColor = true;
			this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
			// 
			// cmdCancel
			// 
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Location = new System.Drawing.Point(12, 114);
			this.cmdCancel.Margin = new Padding(1);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(93, 39);
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = "Annulla";
			this.cmdCancel.UseVisualStyleBackColor = true;
			// 
			// txtString
			// 
			this.txtString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtString.Location = new System.Drawing.Point(12, 60);
			this.txtString.Name = "txtString";
			this.txtString.Size = new System.Drawing.Size(313, 20);
			this.txtString.TabIndex = 2;
			this.txtString.TextChanged += new System.EventHandler(this.txtString_TextChanged);
			this.txtString.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.txtString_PreviewKeyDown);
			this.txtString.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtString_KeyUp);
			this.txtString.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtString_MouseClick);
			// 
			// txtOriginal
			// 
			this.txtOriginal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtOriginal.Location = new System.Drawing.Point(12, 25);
			this.txtOriginal.Name = "txtOriginal";
			this.txtOriginal.ReadOnly = true;
			this.txtOriginal.Size = new System.Drawing.Size(313, 20);
			this.txtOriginal.TabIndex = 3;
			// 
			// lblOriginal
			// 
			this.lblOriginal.AutoSize = true;
			this.lblOriginal.Location = new System.Drawing.Point(12, 9);
			this.lblOriginal.Name = "lblOriginal";
			this.lblOriginal.Size = new System.Drawing.Size(72, 13);
			this.lblOriginal.TabIndex = 4;
			this.lblOriginal.Text = "Original Value";
			// 
			// frmEditFormattedString
			// 
			this.AcceptButton = this.cmdOk;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.cmdCancel;
			this.ClientSize = new System.Drawing.Size(335, 163);
			this.ControlBox = false;
			this.Controls.Add(this.lblOriginal);
			this.Controls.Add(this.txtOriginal);
			this.Controls.Add(this.txtString);
			this.Controls.Add(this.cmdCancel);
			this.Controls.Add(this.cmdOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmEditFormattedString";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Modifica messaggio con formattazione";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmEditFormattedString_Load);
			this.Activated += new System.EventHandler(this.frmEditFormattedString_Activated);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
