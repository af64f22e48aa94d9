/*
 * Text editor that works in overwrite mode on a printf-style template. Characters that belong to
 * '%' format specifiers are locked, and the selection, normally one character wide, moves only
 * between editable characters. On entry to edit mode, CalculateMask builds a per-character
 * editability list from the current text. The key, mouse and edit-mode handlers then pass that
 * list to GetNextEditableIndex and GetPreviousEditableIndex to place the selection. OnKeyDown
 * decides which keys reach OnKeyPress, where each typed character replaces the character under the
 * selection in backupText, so the text length does not change; Init seeds backupText with the same
 * string as Text.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace GigaTouch.Editors {
    class CFormattedUltraTextEditor : UltraTextEditor {
        /// <summary>
        /// Source string that OnKeyPress rebuilds from; it must equal Text, which Init and each
        /// accepted keypress ensure.
        /// </summary>
        private string backupText = "";
        private string initialText = "";
        /// <summary>
        /// One entry per character of Text as it was when edit mode was last entered; true marks a
        /// character the user may overwrite. It stays null until CalculateMask sees non-empty text.
        /// </summary>
        private List<bool> editabilityMask;        

        public void Init(string pInitialText) {
            this.Text = pInitialText;
            backupText = pInitialText;
            initialText = pInitialText;
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            try {
                // Every key is swallowed by default; only the default branch lets a key through so
                // that its character reaches OnKeyPress.
                e.SuppressKeyPress = true;

                switch (e.KeyCode) {
                    case Keys.Left:
                        this.SelectionStart = GetPreviousEditableIndex();
                        this.SelectionLength = 1;
                        break;
                    case Keys.Right:
                        this.SelectionStart = GetNextEditableIndex();
                        this.SelectionLength = 1;
                        break;
                    case Keys.Home:
                    case Keys.Down:
                        // The search starts strictly after index 0 and reaches index 0 itself only
                        // by wrapping, when nothing editable follows it.
                        this.SelectionStart = GetNextEditableIndex(0);
                        this.SelectionLength = 1;
                        break;
                    case Keys.End:
                    case Keys.Up:
                        this.SelectionStart = GetPreviousEditableIndex(this.Text.Length - 1);
                        this.SelectionLength = 1;
                        break;
                    case Keys.Escape:
                        this.SelectionStart = 0;
                        this.SelectionLength = 0;
                        break;
                    default:
                        // A key pressed on a locked character, or Shift with the 5 key, inserts
                        // nothing; the selection just advances to the next editable character.
                        if (!editabilityMask[this.SelectionStart] ||
                                    (e.KeyCode == Keys.D5 && e.Shift)) {
                            this.SelectionStart = GetNextEditableIndex();
                            this.SelectionLength = 1;
                        }
                        else {
                            e.SuppressKeyPress = false; // il carattere arriva con OnKeyPress
                        }
                        break;
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e) {
            try {
                e.Handled = true;

                // Control characters such as Backspace are swallowed without changing the text, so
                // characters are never deleted.
                if (!char.IsControl(e.KeyChar)) {
                    // Overwrites one character: the prefix before SelectionStart, the typed
                    // character, then everything after the replaced position, so the length stays
                    // equal to the mask's. Example: backupText "ab%dc", SelectionStart 1, typing
                    // 'x' gives "a" + "x" + "%dc" = "ax%dc".
                    this.Text = (this.SelectionStart > 0 ? backupText.Substring(0, this.SelectionStart) : "") +
                                        e.KeyChar.ToString() +
                                   backupText.Substring(this.SelectionStart + 1);

                    // Keeps backupText in step with Text so the next keystroke builds on this one.
                    backupText = this.Text;
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        protected override void OnBeforeEnterEditMode(CancelEventArgs args) {
            try {
                // The mask is rebuilt on every entry so that it matches the current Text before
                // OnAfterEnterEditMode and the key handlers index into it.
                CalculateMask();
                base.OnBeforeEnterEditMode(args);
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        protected override void OnAfterEnterEditMode(EventArgs args) {
            try {
                base.OnAfterEnterEditMode(args);
                // Moves the selection onto the first editable character after the caret position
                // that the base editor left.
                this.SelectionStart = GetNextEditableIndex();
                this.SelectionLength = 1;
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        protected override void OnBeforeExitEditMode(BeforeExitEditModeEventArgs args) {
            try {
                // The exit handlers add nothing but the logging of exceptions raised by the base
                // editor.
                base.OnBeforeExitEditMode(args);
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        protected override void OnAfterExitEditMode(EventArgs args) {
            try {
                base.OnAfterExitEditMode(args);
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            try {
                base.OnMouseUp(e);
                // Passing SelectionStart - 1 makes the search begin at the clicked position
                // itself, so a click on an editable character keeps it and a click on a locked one
                // moves forward. At position 0 the argument is -1 and the forward loop starts at
                // 0.
                this.SelectionStart = GetNextEditableIndex(this.SelectionStart - 1);
                this.SelectionLength = 1;
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void CalculateMask() {
            // True while inside a format specifier, from its '%' up to and including its
            // terminating character.
            bool formatting = false;

            // For empty text the previous mask is kept as it was, or stays null if it was never
            // built.
            if (this.Text != "") {
                editabilityMask = new List<bool>();

                for (int i = 0; i < this.Text.Length; i++) {
                    if (formatting) {
                        if (IsFormatTerminationChar(this.Text[i])) {
                            editabilityMask.Add(false);
                            formatting = false;
                        }
                        else {
                            editabilityMask.Add(false);
                        }
                    }
                    else {
                        // Example: "Tot %5.2f EUR" gives true for "Tot ", false for "%5.2f" and
                        // true for " EUR".
                        if (this.Text[i] == '%') {
                            formatting = true;
                            editabilityMask.Add(false);
                        }
                        else {
                            editabilityMask.Add(true);
                        }
                    }
                }
            }
        }

        private bool IsFormatTerminationChar(char toCheck) {
            bool result = false;

            // These are printf-style conversion letters that end a specifier; '%' is included so
            // that "%%" is locked as a two-character pair.
            switch (toCheck) {
                case '%':
                case 'E':
                case 'G':
                case 'X':
                case 'c':
                case 'd':
                case 'e':
                case 'f':
                case 'g':
                case 'i':
                case 'o':
                case 'p':
                case 's':
                case 'u':
                case 'x':
                    result = true;
                    break;
                default:
                    break;
            }

            return result;
        }

        private int GetNextEditableIndex() { // resta dove sono altrimenti sarà impossibile correttamente posizionarsi al fondo
            return GetNextEditableIndex(this.SelectionStart);
        }

        // Se raggiunge la fine del testo riparte dall'inizio
        private int GetNextEditableIndex(int actualIndex) {
            // Scans strictly after actualIndex to the end, then wraps to scan 0 through
            // actualIndex. If no character is editable, it returns actualIndex, raised to 0 when
            // negative. Example: mask [F,T,F,T] with actualIndex 3 scans nothing in the first
            // loop, and the wrap returns 1.
            bool found = false;
            int nextIndex = actualIndex < 0 ? 0 : actualIndex;

            for (int i = actualIndex + 1; i < this.Text.Length; i++) {
                if (editabilityMask[i]) {
                    nextIndex = i;
                    found = true;
                    break;
                }
            }

            if (!found) { // cerca dall'inizio
                for (int i = 0; i < actualIndex + 1; i++) {
                    if (editabilityMask[i]) {
                        nextIndex = i;
                        found = true;
                        break;
                    }
                }
            }

            return nextIndex;
        }

        private int GetPreviousEditableIndex() { // resta dove sono altrimenti sarà impossibile correttamente posizionarsi all'inizio
            return GetPreviousEditableIndex(this.SelectionStart);
        }

        // Se raggiunge l'inizio riparte dalla fine
        private int GetPreviousEditableIndex(int actualIndex) {
            // Mirror of the forward search: it scans strictly before actualIndex down to 0, then
            // from the last character down to actualIndex. Example: mask [T,F,T,F] with
            // actualIndex 0 has an empty first loop, and the wrap checks 3, then 2, and returns 2.
            bool found = false;
            int nextIndex = actualIndex < 0 ? 0 : actualIndex;

            for (int i = actualIndex - 1; i >= 0; i--) {
                if (editabilityMask[i]) {
                    nextIndex = i;
                    found = true;
                    break;
                }
            }

            if (!found) { // cerca dalla fine
                for (int i = this.Text.Length - 1; i > actualIndex - 1; i--) {
                    if (editabilityMask[i]) {
                        nextIndex = i;
                        found = true;
                        break;
                    }
                }
            }

            return nextIndex;
        }
    }
}
