/*
 * Pages through several tabs of option rows with a track bar, showing one tab at a time. Init
 * stores the per-tab content lists and builds an OptionCheckRow for each check entry and an
 * OptionTextRow for each text entry, keeping them in per-tab lists. trkMessages_ValueChanged then
 * takes every option row out of the control collection and adds the rows of the selected tab. The
 * Result properties read each row's current Info back into new nested lists, so callers get what
 * the user edited. OptionTextRow is the text row itself: a title label, a text editor and an icon,
 * raising events when its text changes or its copy-below action is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using Infragistics.Win.UltraWinEditors;
using GigaTouch.Localization;
using GigaTouch.Properties;

namespace GigaTouch.PopupScreen
{
	public class TabbedOptionsPopup : UserControl
	{
		/// <summary>
		/// Holds the check content passed to Init until ResultCheckContent is read; each read
		/// replaces it with a list rebuilt from the rows, or with null.
		/// </summary>
		private List<List<DoubleStringAndBool>> resultCheckContent;
		private List<List<BannerMessage>> resultTextContent;
		private List<List<Image>> boolIcons;
		private List<List<Image>> textIcons;

		private List<int> ids;
		private List<string> originalTextes;
		private bool optionBoxes;

		/// <summary>
		/// One key per tab; a row whose key equals its tab's entry gets the highlight background.
		/// Init indexes it by tab whenever rows are built, so it needs an entry for every tab.
		/// </summary>
		private List<string> highlightedOptionKey;

		/// <summary>
		/// Rows are built once in Init and the same instances are re-added each time their tab is
		/// shown, so checked state and typed text survive paging.
		/// </summary>
		private List<List<OptionCheckRow>> optionRows;
		private List<List<OptionTextRow>> textRows;

		public List<List<DoubleStringAndBool>> ResultCheckContent
		{ 
			// Builds a new list on every read from each row's Info, and returns null when Init
			// made no check rows. For example, two tabs with 3 and 1 rows give [[3 infos], [1
			// info]].
			get 
			{
				resultCheckContent = null;
				if (optionRows != null)
				{
					resultCheckContent = new List<List<DoubleStringAndBool>>();
					for (int i = 0; i < tabCount; i++)
					{
						if (optionRows[i] != null)
						{
							resultCheckContent.Add(new List<DoubleStringAndBool>());
							for (int j = 0; j < optionRows[i].Count; j++)
							{
								resultCheckContent[i].Add(optionRows[i][j].Info);
							}
						}
					}
				}
				return resultCheckContent; 
			}
		}

		public List<List<BannerMessage>> ResultTextContent
		{ 
			// Works like ResultCheckContent but over textRows, giving null when Init made no text
			// rows.
			get 
			{
				resultTextContent = null;
				if (textRows != null)
				{
					resultTextContent = new List<List<BannerMessage>>();
					for (int i = 0; i < tabCount; i++)
					{
						if (textRows[i] != null)
						{
							resultTextContent.Add(new List<BannerMessage>());
							for (int j = 0; j < textRows[i].Count; j++)
							{
								resultTextContent[i].Add(textRows[i][j].Info);
							}
						}
					}
				}
				return resultTextContent; 
			}
		}

		/// <summary>
		/// Stays -1 until Init sees content. When both bool and text content are given, the text
		/// count wins because it is assigned last.
		/// </summary>
		int tabCount = -1;
		string defaultLanguageName = "";

		public TabbedOptionsPopup()
		{
			InitializeComponent();
		}

		internal GigaTouchGlobal.RetCodes Init(string pInstructions,
			  List<int> pIds, List<string> pOriginalMessages, string pDefaultLanguageName,
			  List<List<DoubleStringAndBool>> pBoolContent,
			  List<List<BannerMessage>> pTextContent,
			  bool pOptionBoxes, 
			  List<List<Image>> pBoolIcons,
			  List<List<Image>> pTextIcons,
			  List<string> pHighlightedOptionKey
		  )
		{
			GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// Takes rows from an earlier Init out of Controls before their lists are replaced.
				Clear();
				lblInstructions.Text = pInstructions;
				optionBoxes = pOptionBoxes;
				resultCheckContent = pBoolContent;
				boolIcons = pBoolIcons;
				resultTextContent = pTextContent;
				textIcons = pTextIcons;
				highlightedOptionKey = pHighlightedOptionKey;

				ids = pIds;
				originalTextes = pOriginalMessages;
				defaultLanguageName = pDefaultLanguageName;
				// Shows the reference for tab 0. ids and originalTextes are later indexed by track
				// bar value, so each needs an entry per tab.
				if (pIds != null && pOriginalMessages != null)
				{
					lblOriginalReferences.Text = LocalizationManager.GetString("OriginalMessage") + 
						" (Id=" + ids[0].ToString() + ", " + LocalizationManager.GetString("Language") + 
						"=" + defaultLanguageName + "):" + Environment.NewLine + originalTextes[0];
				}
				if (pBoolContent != null)
				{
					tabCount = pBoolContent.Count;
				}
				if (pTextContent != null)
				{
					tabCount = pTextContent.Count;
				}
				// Reset so the Result properties return null when this call builds no rows.
				optionRows = null;
				textRows = null;
				if (tabCount > 0)
				{
					trkMessages.MinValue = 0;
					// Track bar values map straight to tab indexes: 3 tabs give the range 0 to 2.
					trkMessages.MaxValue = tabCount - 1;
					trkMessages.Value = 0;
					
					if (resultCheckContent != null)
					{
						optionRows = new List<List<OptionCheckRow>>();
					}
					if (resultTextContent != null)
					{
						textRows = new List<List<OptionTextRow>>();
					}

					for (int tabIdx = 0; tabIdx < tabCount; tabIdx++)
					{

						// An inner list is added for every tab, even one whose content is null, so
						// optionRows[tabIdx] lines up with tabIdx.
						if (resultCheckContent != null)
						{
							optionRows.Add(new List<OptionCheckRow>());
						}
						if (resultCheckContent != null && resultCheckContent[tabIdx] != null)
						{
							OptionCheckRow optionRow = null;
							for (int rowIdx = 0; rowIdx < resultCheckContent[tabIdx].Count; rowIdx++)
							{
								// rowIdx becomes the row's index within its tab.
								optionRow = new OptionCheckRow(rowIdx);
								optionRow.Name = "chkItem" + rowIdx.ToString();
								optionRow.Info = resultCheckContent[tabIdx][rowIdx];
								optionRow.Highlighted = (highlightedOptionKey[tabIdx] == resultCheckContent[tabIdx][rowIdx].FirstString);
								if (boolIcons != null && boolIcons[tabIdx] != null && boolIcons[tabIdx].Count > rowIdx)
								{
									optionRow.Icon = boolIcons[tabIdx][rowIdx];
								}
								optionRow.Dock = DockStyle.Bottom;
								// Lets OptionCheckedChanged keep a single choice when optionBoxes
								// is set.
								optionRow.OptionCheckedChanged += new EventHandler<GigaTouch.GigaTouchEventArgs.OptionCheckedChangedEventArgs>(OptionCheckedChanged);

								optionRows[tabIdx].Add(optionRow);
							}
						}

						if (resultTextContent != null && resultTextContent[tabIdx] != null)
						{
							textRows.Add(new List<OptionTextRow>());
							OptionTextRow textRow = null;
							for (int rowIdx = 0; rowIdx < resultTextContent[tabIdx].Count; rowIdx++)
							{
								// Text rows are created with the copy flag set and without
								// password masking.
								textRow = new OptionTextRow(rowIdx, true, false);
								textRow.Name = "txtItem" + rowIdx.ToString();
								textRow.Info = resultTextContent[tabIdx][rowIdx];
								textRow.Highlighted = (highlightedOptionKey[tabIdx] == resultTextContent[tabIdx][rowIdx].Key);
								if (textIcons != null && textIcons[tabIdx] != null && textIcons[tabIdx].Count > rowIdx)
								{
									textRow.Icon = textIcons[tabIdx][rowIdx];
								}
								textRow.Dock = DockStyle.Bottom;
								textRow.OptionTextUpdated += new EventHandler<GigaTouch.GigaTouchEventArgs.OptionTextUpdatedEventArgs>(OptionTextUpdated);
								// Copy-below requests from any row come back to this popup, which
								// fills the later rows of the shown tab.
								textRow.CopyBelow += new EventHandler<GigaTouch.GigaTouchEventArgs.CopyBelowEventArgs>(tempEditor_CopyBelow);

								textRows[tabIdx].Add(textRow);
							}
						}
					}
					// Shows tab 0 directly instead of relying on the Value assignment above to
					// raise ValueChanged.
					trkMessages_ValueChanged(this, new EventArgs());
				}
			}
			catch (Exception ex)
			{
				// Failures are logged and turned into the return code instead of being thrown to
				// the caller.
				result = GigaTouchGlobal.WriteException(ex);
			}
			return result;
		}

		internal void Clear()
		{ 
			this.SuspendLayout(); 
			lblInstructions.Text = ""; 
			ClearMessages();
			this.ResumeLayout();
		}

		internal void ClearMessages()
		{ 
			this.SuspendLayout(); 
			// Walks backwards because each removal shifts later indexes. Rows are only detached,
			// not disposed, so the instances kept in optionRows and textRows can be shown again.
			for (int i = this.Controls.Count - 1; i >= 0; i--)
			{
				if (this.Controls[i].GetType().Name == "OptionCheckRow")
				{
					this.Controls.Remove(this.Controls[i]);
				}
				else if (this.Controls[i].GetType().Name == "OptionTextRow")
				{
					this.Controls.Remove(this.Controls[i]);
				}
			}
			this.ResumeLayout(); 
		}

		internal void Close() { Clear(); }

		/// <summary>
		/// Counts OptionTextRow controls in Controls order. The one whose count equals
		/// RequiringControlIndex supplies the value, and every later one receives it. With rows A,
		/// B, C, D and index 1, C and D get B's text. This relies on the shown tab's rows having
		/// been added in index order.
		/// </summary>
		private void tempEditor_CopyBelow(object sender, GigaTouch.GigaTouchEventArgs.CopyBelowEventArgs e)
		{
			int cnt = 0;
			string content = "";
			try
			{
				for (int i = 0; i < this.Controls.Count; i++)
				{
					if (this.Controls[i].GetType().Name == "OptionTextRow")
					{
						if (cnt == e.RequiringControlIndex)
						{
							content = ((OptionTextRow)this.Controls[i]).Value;
						}
						// content is already set by the time later rows are reached, because cnt
						// only grows. Assigning Value also resets that row's lastTextValue.
						if (cnt > e.RequiringControlIndex)
						{
							((OptionTextRow)this.Controls[i]).Value = content;
						}
						cnt++;
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void trkMessages_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				ClearMessages();
				// Guards against a value beyond the tab range, including the -1 tabCount before
				// any content.
				if (trkMessages.Value < tabCount)
				{
					if (ids != null && originalTextes != null)
					{
						lblOriginalReferences.Text = LocalizationManager.GetString("OriginalMessage") +
						" (Id=" + ids[trkMessages.Value].ToString() + ", " + LocalizationManager.GetString("Language") +
						"=" + defaultLanguageName + "):" + Environment.NewLine + originalTextes[trkMessages.Value];
					}
					if (optionRows != null && optionRows[trkMessages.Value] != null)
					{
						for (int j = 0; j < optionRows[trkMessages.Value].Count; j++)
						{
							this.Controls.Add(optionRows[trkMessages.Value][j]);
						}
					}
					if (textRows != null && textRows[trkMessages.Value] != null)
					{
						for (int j = 0; j < textRows[trkMessages.Value].Count; j++)
						{
							this.Controls.Add(textRows[trkMessages.Value][j]);
						}
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// With optionBoxes set, this gives radio-button behaviour: every check row now in
		/// Controls, meaning only the shown tab, is set to true only when its Key matches the
		/// changed option.
		/// </summary>
		private void OptionCheckedChanged(object sender, GigaTouch.GigaTouchEventArgs.OptionCheckedChangedEventArgs e)
		{
			try
			{
				if (optionBoxes)
				{
					for (int i = this.Controls.Count - 1; i >= 0; i--)
					{
						if (this.Controls[i].GetType().Name == "OptionCheckRow")
						{
							OptionCheckRow oRow = ((OptionCheckRow)this.Controls[i]);
							oRow.Value = (oRow.Key == e.OptionKey);
						}
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void OptionTextUpdated(object sender, GigaTouch.GigaTouchEventArgs.OptionTextUpdatedEventArgs e)
		{
		}

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label lblInstructions;
		private Infragistics.Win.UltraWinEditors.UltraTrackBar trkMessages;
		private System.Windows.Forms.Label lblOriginalReferences;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// LargeChange of 1 together with TrackClickAction.LargeChange makes a click on the track
		/// move exactly one tab.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			this.lblInstructions = new System.Windows.Forms.Label();
			this.trkMessages = new Infragistics.Win.UltraWinEditors.UltraTrackBar();
			this.lblOriginalReferences = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.trkMessages)).BeginInit();
			this.SuspendLayout();
			// 
			// lblInstructions
			// 
			this.lblInstructions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblInstructions.ForeColor = System.Drawing.Color.MidnightBlue;
			this.lblInstructions.Location = new System.Drawing.Point(0, 0);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(496, 40);
			this.lblInstructions.TabIndex = 0;
			this.lblInstructions.Text = "Instructions";
			this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// trkMessages
			// 
			appearance1.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance1.ImageBackground = global::GigaTouch.Properties.Resources.FramesBackground;
			this.trkMessages.Appearance = appearance1;
			this.trkMessages.AutoSize = false;
			this.trkMessages.BackColor = System.Drawing.Color.Transparent;
			this.trkMessages.BackColorInternal = System.Drawing.Color.Lavender;
			this.trkMessages.Dock = System.Windows.Forms.DockStyle.Top;
			this.trkMessages.LargeChange = 1;
			this.trkMessages.Location = new System.Drawing.Point(0, 40);
			this.trkMessages.Name = "trkMessages";
			this.trkMessages.Size = new System.Drawing.Size(496, 31);
			this.trkMessages.TabIndex = 0;
			appearance2.BackColor = System.Drawing.Color.Transparent;
			appearance2.Image = global::GigaTouch.Properties.Resources.TrackCursor;
			this.trkMessages.ThumbAppearance = appearance2;
			appearance3.BackColor = System.Drawing.Color.Transparent;
			appearance3.Image = global::GigaTouch.Properties.Resources.TrackCursor_Click;
			this.trkMessages.ThumbHotTrackAppearance = appearance3;
			appearance4.BackColor = System.Drawing.Color.Transparent;
			appearance4.Image = global::GigaTouch.Properties.Resources.TrackCursor_Hover;
			this.trkMessages.ThumbPressedAppearance = appearance4;
			this.trkMessages.TickmarkSettingsMajor.Frequency = 1;
			this.trkMessages.TickmarkSettingsMinor.Frequency = 1;
			this.trkMessages.TrackClickAction = Infragistics.Win.UltraWinEditors.TrackClickAction.LargeChange;
			this.trkMessages.TrackThickness = 1;
			this.trkMessages.UseAppStyling = false;
			this.trkMessages.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.trkMessages.ViewStyle = Infragistics.Win.UltraWinEditors.TrackBarViewStyle.Standard;
			this.trkMessages.ValueChanged += new System.EventHandler(this.trkMessages_ValueChanged);
			// 
			// lblOriginalReferences
			// 
			this.lblOriginalReferences.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblOriginalReferences.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblOriginalReferences.ForeColor = System.Drawing.Color.MidnightBlue;
			this.lblOriginalReferences.Location = new System.Drawing.Point(0, 71);
			this.lblOriginalReferences.Name = "lblOriginalReferences";
			this.lblOriginalReferences.Size = new System.Drawing.Size(496, 49);
			this.lblOriginalReferences.TabIndex = 1;
			this.lblOriginalReferences.Text = "Instructions";
			this.lblOriginalReferences.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// TabbedOptionsPopup
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.lblOriginalReferences);
			this.Controls.Add(this.trkMessages);
			this.Controls.Add(this.lblInstructions);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "TabbedOptionsPopup";
			this.Size = new System.Drawing.Size(496, 120);
			((System.ComponentModel.ISupportInitialize)(this.trkMessages)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}

	/// <summary>
	/// A single editable text entry: its key, a title showing the language name, and the message
	/// text.
	/// </summary>
	public class OptionTextRow : UserControl
	{
		/// <summary>
		/// Stops OptionTextUpdated from being raised again if TextChanged fires while handlers are
		/// running.
		/// </summary>
		private bool updating = false;
		private Image icon;

		public string Title
		{
			get
			{
				return lblParamTitle.Text;
			}
			set
			{
				lblParamTitle.Text = value;
			}
		}

		public string Key
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		/// <summary>
		/// The setter also records lastTextValue.
		/// </summary>
		public string Value
		{
			get
			{
				return txtParamValue.Text;
			}
			set
			{
				txtParamValue.Text = value;
				lastTextValue = value;
			}
		}

        /// <summary>
        /// Read-only is expressed by disabling the editor, so the Info getter reports it as
        /// !Enabled.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return !this.txtParamValue.Enabled;
            }
            set
            {
                this.txtParamValue.Enabled = !value;
            }
        }

		/// <summary>
		/// The getter builds a new BannerMessage from the current key, title, text and read-only
		/// state. The setter unpacks one, showing LanguageName as the title.
		/// </summary>
		public BannerMessage Info
		{
			get
			{
                return new BannerMessage(this.key, this.lblParamTitle.Text, this.txtParamValue.Text, !this.txtParamValue.Enabled);
			}
			set
			{
				this.key = value.Key;
				this.lblParamTitle.Text = value.LanguageName;
				this.txtParamValue.Text = value.MessageText;
				this.lastTextValue = value.MessageText;
                this.txtParamValue.Enabled = !value.ReadOnly;
			}
		}

		public Image Icon
		{
			get
			{
				return icon;
			}
			set
			{
				icon = value;
				picIcon.Image = value;
			}
		}
		/// <summary>
		/// Write-only: highlighting shows a stretched background image, and false removes it.
		/// </summary>
		public bool Highlighted
		{
			set
			{
				this.BackgroundImage = (value ? Properties.Resources.PopupHighlight : null);
			}
		}

		/// <summary>
		/// Reports false when the editor is absent or the check throws.
		/// </summary>
		public bool IsInEditMode
		{
			get
			{
				bool inEditMode = false;
				try
				{
					if (this.txtParamValue.Editor != null)
					{
						inEditMode = this.txtParamValue.Editor.IsInEditMode;
					}
				}
				catch (Exception ex)
				{
					GigaTouchGlobal.WriteException(ex);
				}
				return inEditMode;
			}
		}

		string lastTextValue = "";
		string key = "";
		/// <summary>
		/// Position within the tab, sent in CopyBelow arguments so the popup knows where copying
		/// starts.
		/// </summary>
		int index = -1;

		public OptionTextRow(int pIndex, bool showCopyButton, bool isPassword)
		{
			InitializeComponent();
			index = pIndex;
			if (isPassword)
			{
				// Password rows mask their text with this character.
				txtParamValue.PasswordChar = '☻';
			}
		}

		private void txtParamValue_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!updating)
				{
					updating = true;
					if (OptionTextUpdated != null)
					{
						OptionTextUpdated(this, new GigaTouch.GigaTouchEventArgs.OptionTextUpdatedEventArgs(key, Value));
					}
					updating = false;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Plain Enter ends editing with true as the second argument and plain Escape with false.
		/// Enter with a modifier is marked handled so the multiline editor does not act on it.
		/// </summary>
		private void txtParamValue_KeyDown(object sender, KeyEventArgs e)
		{
			try
			{
				switch (e.KeyCode)
				{
					case Keys.Return:
						if (!e.Control && !e.Alt && !e.Shift)
						{
							this.txtParamValue.Editor.ExitEditMode(true, true);
						}
						else
						{
							e.Handled = true;
						}
						break;
					case Keys.Escape:
						if (!e.Control && !e.Alt && !e.Shift)
						{
							this.txtParamValue.Editor.ExitEditMode(true, false);
						}
						break;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Sends this row's index so the popup copies this row's value into the rows after it.
		/// </summary>
		private void cmdCopyBelow_Click(object sender, EventArgs e)
		{
			try
			{
				CopyBelow(this, new GigaTouch.GigaTouchEventArgs.CopyBelowEventArgs(index));
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		#region Events

		internal event EventHandler<GigaTouch.GigaTouchEventArgs.OptionTextUpdatedEventArgs> OptionTextUpdated;
		internal virtual void OnOptionTextUpdated(GigaTouch.GigaTouchEventArgs.OptionTextUpdatedEventArgs e)
		{
			try
			{
				// The delegate is copied to a local first, so a handler removed between the null
				// check and the call cannot cause a null invocation. Exceptions from handlers are
				// logged, not thrown.
				EventHandler<GigaTouch.GigaTouchEventArgs.OptionTextUpdatedEventArgs> handler = OptionTextUpdated;
				if (handler != null) handler(this, e);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		internal event EventHandler<GigaTouch.GigaTouchEventArgs.CopyBelowEventArgs> CopyBelow;
		internal virtual void OnCopyBelow(GigaTouch.GigaTouchEventArgs.CopyBelowEventArgs e)
		{
			try
			{
				EventHandler<GigaTouch.GigaTouchEventArgs.CopyBelowEventArgs> handler = CopyBelow;
				if (handler != null) handler(this, e);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		#endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components = null;
		private Infragistics.Win.Misc.UltraLabel lblParamTitle;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtParamValue;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picIcon;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The title docks left, the icon docks right and the editor fills the space between them;
		/// the editor is added first so the side docks are laid out around it.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this.lblParamTitle = new Infragistics.Win.Misc.UltraLabel();
			this.txtParamValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.picIcon = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			((System.ComponentModel.ISupportInitialize)(this.txtParamValue)).BeginInit();
			this.SuspendLayout();
			// 
			// lblParamTitle
			// 
			appearance1.BorderColor = System.Drawing.Color.LightSteelBlue;
			appearance1.BorderColor2 = System.Drawing.Color.SteelBlue;
			appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
			appearance1.TextHAlignAsString = "Left";
			appearance1.TextVAlignAsString = "Middle";
			this.lblParamTitle.Appearance = appearance1;
			this.lblParamTitle.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
			this.lblParamTitle.Dock = System.Windows.Forms.DockStyle.Left;
			this.lblParamTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblParamTitle.Location = new System.Drawing.Point(0, 0);
			this.lblParamTitle.Name = "lblParamTitle";
			this.lblParamTitle.Size = new System.Drawing.Size(100, 30);
			this.lblParamTitle.TabIndex = 8;
			this.lblParamTitle.Text = "Title:";
			// 
			// txtParamValue
			// 
			appearance2.BorderColor = System.Drawing.Color.LightSteelBlue;
			appearance2.BorderColor2 = System.Drawing.Color.SteelBlue;
			appearance2.ForeColor = System.Drawing.Color.SteelBlue;
			appearance2.TextVAlignAsString = "Middle";
			this.txtParamValue.Appearance = appearance2;
			this.txtParamValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
			this.txtParamValue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtParamValue.Location = new System.Drawing.Point(100, 0);
			this.txtParamValue.Margin = new System.Windows.Forms.Padding(2);
			this.txtParamValue.Multiline = true;
			this.txtParamValue.Name = "txtParamValue";
			this.txtParamValue.Size = new System.Drawing.Size(250, 30);
			this.txtParamValue.TabIndex = 9;
			this.txtParamValue.WordWrap = false;
			this.txtParamValue.TextChanged += new System.EventHandler(this.txtParamValue_TextChanged);
			this.txtParamValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtParamValue_KeyDown);
			// 
			// picIcon
			// 
			appearance3.BackColor = System.Drawing.Color.Transparent;
			appearance3.BorderColor = System.Drawing.Color.LightSteelBlue;
			appearance3.BorderColor2 = System.Drawing.Color.SteelBlue;
			this.picIcon.Appearance = appearance3;
			this.picIcon.BorderShadowColor = System.Drawing.Color.Empty;
			this.picIcon.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
			this.picIcon.Dock = System.Windows.Forms.DockStyle.Right;
			this.picIcon.Location = new System.Drawing.Point(350, 0);
			this.picIcon.Margin = new System.Windows.Forms.Padding(1);
			this.picIcon.Name = "picIcon";
			this.picIcon.Size = new System.Drawing.Size(50, 30);
			this.picIcon.TabIndex = 10;
			// 
			// OptionTextRow
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Transparent;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Controls.Add(this.txtParamValue);
			this.Controls.Add(this.picIcon);
			this.Controls.Add(this.lblParamTitle);
			this.DoubleBuffered = true;
			this.Name = "OptionTextRow";
			this.Size = new System.Drawing.Size(400, 30);
			((System.ComponentModel.ISupportInitialize)(this.txtParamValue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
