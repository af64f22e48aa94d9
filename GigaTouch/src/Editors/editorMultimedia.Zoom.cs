/*
 * Drives the zoom controls of the multimedia editor's animation and picture previews, and reports
 * which media grid row the current editor operation points at. Each preview has a combo
 * (cmbAniZoom, cmbPicZoom) listing preset percentages, an automatic entry and a custom entry, plus
 * a text box (txtAniZoom, txtPicZoom). UpdateAniZoomFactor and UpdatePicZoomFactor turn the
 * combo's active description into a decimal factor, store it in aniZoom or picZoom and show it as
 * a percentage. The custom entry unlocks the text box, whose KeyDown handler filters keys and, on
 * Enter, clamps the typed percentage into lastAniCustomZoom or lastPicCustomZoom and redraws.
 * SelectAniCustomZoom and SelectPicCustomZoom go the other way, picking the combo row for a given
 * factor and then re-running the matching update method.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using System.Windows.Controls;
using System.Windows.Forms;

namespace GigaTouch.Editors {
    // editorMultimedia
    public partial class editorMultimedia :
        editorGeneric {

            /// <summary>
            /// Sets aniZoom from the animation combo's active row and switches the text box between
            /// editable (custom) and read-only (every other entry). The automatic factor for the
            /// animation's original size is computed first and is what remains when no row is
            /// active. While initializing is true the method returns without touching aniZoom, the
            /// text box or its colours.
            /// </summary>
            private void UpdateAniZoomFactor()
            {
                decimal zoom = GetAutoZoomFactor(this.animationElement.OriginalWidth, this.animationElement.OriginalHeight);
                if (!this.initializing)
                {
                    if (this.cmbAniZoom.ActiveRow != null)
                    {
                        // The custom test comes before the switch and compares against the
                        // localized "Custom" string, so the custom row is recognised in any
                        // language; the preset labels in the switch are compared as literal
                        // strings.
                        if (((string)this.cmbAniZoom.ActiveRow.Cells["Description"].Value) == GigaTouch.Localization.LocalizationManager.GetString("Custom"))    // Personalizzato
                        {
                            // The custom branch reuses the last value accepted by
                            // txtAniZoom_KeyDown or set by SelectAniCustomZoom instead of reading
                            // the text box, so text typed but not yet confirmed with Enter is
                            // ignored.
                            zoom = this.lastAniCustomZoom;
                            this.txtAniZoom.ReadOnly = false;
                            this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Snow;
                        }
                        else
                        {
                            // Each preset label maps to its percentage divided by 100, so "125%"
                            // gives 1.25 and "600%" gives 6; every preset also locks the text box
                            // with a Lavender background.
                            switch (((string)this.cmbAniZoom.ActiveRow.Cells["Description"].Value))
                            {
                            case "10%":
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("10") / 100;
                                break;
                            case "20%":
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("20") / 100;
                                break;
                            case "25%":
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("25") / 100;
                                break;
                            case "50%":
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("50") / 100;
                                break;
                            case "75%":
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("75") / 100;
                                break;
                            case "100%":
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("100") / 100;
                                break;
                            case "125%":
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("125") / 100;
                                break;
                            case "150%":
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("150") / 100;
                                break;
                            case "200%":
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("200") / 100;
                                break;
                            case "400%":
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("400") / 100;
                                break;
                            case "600%":
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("600") / 100;
                                break;
                            // Any description not listed above, the automatic entry among them,
                            // gets the automatic factor for the animation's original width and
                            // height.
                            default:
                                this.txtAniZoom.ReadOnly = true;
                                this.txtAniZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = GetAutoZoomFactor(this.animationElement.OriginalWidth, this.animationElement.OriginalHeight);
                                break;
                            }
                        }
                    }

                    // The text is the factor times 100 with format "###.#" plus "%": 1.25 shows
                    // "125%" and a factor of 1.255 shows "125.5%".
                    this.aniZoom = zoom;
                    this.txtAniZoom.Text = (this.aniZoom * 100).ToString("###.#") + "%";
                }
            }

            /// <summary>
            /// Picture counterpart of UpdateAniZoomFactor, writing picZoom and driving txtPicZoom.
            /// The fallback computed before the checks, used when no row is active, passes the
            /// element's SizeX and SizeY converted to decimal. Nothing changes while initializing
            /// is true.
            /// </summary>
            private void UpdatePicZoomFactor()
            {
                decimal zoom = GetAutoZoomFactor((decimal)(this.pictureElement.SizeX), (decimal)(this.pictureElement.SizeY));
                if (!this.initializing)
                {
                    if (this.cmbPicZoom.ActiveRow != null)
                    {
                        // The localized custom entry is matched before the literal preset labels
                        // and takes the last confirmed picture zoom.
                        if (((string)this.cmbPicZoom.ActiveRow.Cells["Description"].Value) == GigaTouch.Localization.LocalizationManager.GetString("Custom"))    // Personalizzato
                        {
                            zoom = this.lastPicCustomZoom;
                            this.txtPicZoom.ReadOnly = false;
                            this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Snow;
                        }
                        else
                        {
                            // Presets divide the label's number by 100, for example "50%" gives
                            // 0.5, and lock the text box.
                            switch (((string)this.cmbPicZoom.ActiveRow.Cells["Description"].Value))
                            {
                            case "10%":
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("10") / 100;
                                break;
                            case "20%":
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("20") / 100;
                                break;
                            case "25%":
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("25") / 100;
                                break;
                            case "50%":
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("50") / 100;
                                break;
                            case "75%":
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("75") / 100;
                                break;
                            case "100%":
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("100") / 100;
                                break;
                            case "125%":
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("125") / 100;
                                break;
                            case "150%":
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("150") / 100;
                                break;
                            case "200%":
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("200") / 100;
                                break;
                            case "400%":
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("400") / 100;
                                break;
                            case "600%":
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = System.Convert.ToDecimal("600") / 100;
                                break;
                            // Unlisted descriptions, such as the automatic entry, take the
                            // automatic factor from OriginalWidth and OriginalHeight, unlike the
                            // fallback computed at the start of the method, which uses SizeX and
                            // SizeY.
                            default:
                                this.txtPicZoom.ReadOnly = true;
                                this.txtPicZoom.Appearance.BackColor = System.Drawing.Color.Lavender;
                                zoom = GetAutoZoomFactor(this.pictureElement.OriginalWidth, this.pictureElement.OriginalHeight);
                                break;
                            }
                        }
                    }

                    this.picZoom = zoom;
                    // Shown as the factor times 100 in "###.#" format, so 0.25 becomes "25%".
                    this.txtPicZoom.Text = (this.picZoom * 100).ToString("###.#") + "%";
                }
            }

            /// <summary>
            /// Filters keys typed into the animation zoom box and commits its value on Enter.
            /// Nothing is done while the box is read-only, that is whenever a preset or automatic
            /// entry drives it. Any exception is passed to GigaTouchGlobal.WriteException instead
            /// of leaving the handler.
            /// </summary>
            private void txtAniZoom_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
            {
                decimal usrZoom = 0;
                try
                {
                    if (!this.txtAniZoom.ReadOnly)
                    {
                        switch (e.KeyCode)
                        {
                        // Cancel and Backspace pass through unchanged so the user can erase
                        // characters.
                        case (Keys.Cancel):
                        case (Keys.Back):
                            break;
                        case (Keys.Return):
                            // The trailing '%' is removed before parsing with decimal.TryParse, so
                            // both "150%" and "150" are accepted.
                            if (decimal.TryParse(this.txtAniZoom.Text.TrimEnd('%'), out usrZoom))
                            {
                                // Typed percentages are clamped to the 10..600 range the presets
                                // span: "750" becomes 600, a factor of 6, and "5" becomes 10, a
                                // factor of 0.1.
                                if (usrZoom > 600)
                                {
                                    usrZoom = 600;
                                }
                                if (usrZoom < 10)
                                {
                                    usrZoom = 10;
                                }
                                // Only lastAniCustomZoom is written here; DrawAnimation is called
                                // next to redraw with the new value.
                                this.lastAniCustomZoom = usrZoom / 100;
                                DrawAnimation();
                            }
                            else
                            {
                                // Text that does not parse is replaced by the last accepted custom
                                // value times 100, written with plain ToString and without the "%"
                                // suffix, unlike the Escape branch.
                                this.txtAniZoom.Text = (this.lastAniCustomZoom * 100).ToString();
                            }
                            break;
                        // Home, End, Delete and the top-row and keypad digits pass through so the
                        // number can be edited; keys absent from this list, decimal point and
                        // minus keys among them, reach the default branch below.
                        case (Keys.End):
                        case (Keys.Home):
                        case (Keys.Delete):
                        case (Keys.D0):
                        case (Keys.D1):
                        case (Keys.D2):
                        case (Keys.D3):
                        case (Keys.D4):
                        case (Keys.D5):
                        case (Keys.D6):
                        case (Keys.D7):
                        case (Keys.D8):
                        case (Keys.D9):
                        case (Keys.NumPad0):
                        case (Keys.NumPad1):
                        case (Keys.NumPad2):
                        case (Keys.NumPad3):
                        case (Keys.NumPad4):
                        case (Keys.NumPad5):
                        case (Keys.NumPad6):
                        case (Keys.NumPad7):
                        case (Keys.NumPad8):
                        case (Keys.NumPad9):
                            break;

                        // Escape discards the edit and shows the last accepted custom value again
                        // in the "###.#%" format.
                        case (Keys.Escape):
                            this.txtAniZoom.Text = (this.lastAniCustomZoom * 100).ToString("###.#") + "%";
                            break;

                        case (Keys.Left):
                        case (Keys.Up):
                        case (Keys.Right):
                        case (Keys.Down):
                        case (Keys.Select):
                        case (Keys.Print):
                        case (Keys.Execute):
                        case (Keys.Snapshot):
                        case (Keys.Insert):
                        case (Keys.Help):
                        // Every other key, the arrows and the listed special keys included, is
                        // swallowed: SuppressKeyPress stops the character reaching the text box
                        // and Handled marks the event as consumed.
                        default:
                            e.SuppressKeyPress = true;
                            e.Handled = true;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }

            /// <summary>
            /// Picture version of txtAniZoom_KeyDown: works only while txtPicZoom is editable, lets
            /// editing keys and digits through and blocks the rest. Exceptions are logged through
            /// GigaTouchGlobal.WriteException.
            /// </summary>
            private void txtPicZoom_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
            {
                decimal usrZoom = 0;
                try
                {
                    if (!this.txtPicZoom.ReadOnly)
                    {
                        switch (e.KeyCode)
                        {
                        case (Keys.Cancel):
                        case (Keys.Back):
                            break;
                        case (Keys.Return):
                            // Enter parses the text without its trailing '%', clamps it to
                            // 10..600, stores it as a factor in lastPicCustomZoom and redraws the
                            // picture; "300%" is stored as 3.
                            if (decimal.TryParse(this.txtPicZoom.Text.TrimEnd('%'), out usrZoom))
                            {
                                if (usrZoom > 600)
                                {
                                    usrZoom = 600;
                                }
                                if (usrZoom < 10)
                                {
                                    usrZoom = 10;
                                }
                                this.lastPicCustomZoom = usrZoom / 100;
                                DrawPicture();
                            }
                            else
                            {
                                // An unparsable entry is reset to the last accepted percentage,
                                // written without a "%" suffix.
                                this.txtPicZoom.Text = (this.lastPicCustomZoom * 100).ToString();
                            }
                            break;
                        // Navigation, Delete and digit keys are allowed through; anything unlisted
                        // is caught by the default branch.
                        case (Keys.End):
                        case (Keys.Home):
                        case (Keys.Delete):
                        case (Keys.D0):
                        case (Keys.D1):
                        case (Keys.D2):
                        case (Keys.D3):
                        case (Keys.D4):
                        case (Keys.D5):
                        case (Keys.D6):
                        case (Keys.D7):
                        case (Keys.D8):
                        case (Keys.D9):
                        case (Keys.NumPad0):
                        case (Keys.NumPad1):
                        case (Keys.NumPad2):
                        case (Keys.NumPad3):
                        case (Keys.NumPad4):
                        case (Keys.NumPad5):
                        case (Keys.NumPad6):
                        case (Keys.NumPad7):
                        case (Keys.NumPad8):
                        case (Keys.NumPad9):
                            break;

                        // Escape restores the last accepted custom percentage with the "%" suffix.
                        case (Keys.Escape):
                            this.txtPicZoom.Text = (this.lastPicCustomZoom * 100).ToString("###.#") + "%";
                            break;

                        case (Keys.Left):
                        case (Keys.Up):
                        case (Keys.Right):
                        case (Keys.Down):
                        case (Keys.Select):
                        case (Keys.Print):
                        case (Keys.Execute):
                        case (Keys.Snapshot):
                        case (Keys.Insert):
                        case (Keys.Help):
                        // All remaining keys are suppressed and marked handled so they never reach
                        // the text box.
                        default:
                            e.SuppressKeyPress = true;
                            e.Handled = true;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }

            /// <summary>
            /// Reports whether the animation combo's active row is the localized automatic entry.
            /// It returns false while initializing, when the combo is null, when no row is active
            /// or when the description cell holds DBNull.
            /// </summary>
            private bool IsAniAutoZoomSelected()
            {
                bool autoZoomSelected = false;

                // The conditions are evaluated left to right with short-circuit &&, so the DBNull
                // check runs before the cast to string and the null checks before any access to
                // ActiveRow.
                if (!this.initializing && this.cmbAniZoom != null && this.cmbAniZoom.ActiveRow != null 
                    && this.cmbAniZoom.ActiveRow.Cells["Description"].Value != DBNull.Value
                    && ((string)(this.cmbAniZoom.ActiveRow.Cells["Description"].Value) == GigaTouch.Localization.LocalizationManager.GetString("Automatic")))
                {
                    autoZoomSelected = true;
                }

                return autoZoomSelected;
            }

            /// <summary>
            /// Picture equivalent of IsAniAutoZoomSelected: true only when not initializing and the
            /// active row's non-null description equals the localized "Automatic" string.
            /// </summary>
            private bool IsPicAutoZoomSelected()
            {
                bool autoZoomSelected = false;

                if (!this.initializing && this.cmbPicZoom != null && this.cmbPicZoom.ActiveRow != null 
                    && this.cmbPicZoom.ActiveRow.Cells["Description"].Value != DBNull.Value
                    && ((string)(this.cmbPicZoom.ActiveRow.Cells["Description"].Value) == GigaTouch.Localization.LocalizationManager.GetString("Automatic")))
                {
                    autoZoomSelected = true;
                }

                return autoZoomSelected;
            }

            /// <summary>
            /// Marks as selected the first animation combo row whose description equals the
            /// localized "Automatic" string; rows holding DBNull are skipped, and if no row matches
            /// nothing changes. It does not call UpdateAniZoomFactor itself.
            /// </summary>
            private void SelectAniAutoZoom()
            {
                for (Int32 i = 0; i < this.cmbAniZoom.Rows.Count; i++)
                {
                    if (this.cmbAniZoom.Rows[i].Cells["Description"].Value != DBNull.Value && ((string)(this.cmbAniZoom.Rows[i].Cells["Description"].Value) == GigaTouch.Localization.LocalizationManager.GetString("Automatic")))
                    {
                        this.cmbAniZoom.Rows[i].Selected = true;
                        break;
                    }
                }
            }

            /// <summary>
            /// Selects the first picture combo row whose description equals the localized
            /// "Automatic" string, skipping DBNull descriptions and leaving the selection alone
            /// when none matches; the zoom factor is not recomputed here.
            /// </summary>
            private void SelectPicAutoZoom()
            {
                for (Int32 i = 0; i < this.cmbPicZoom.Rows.Count; i++)
                {
                    if (this.cmbPicZoom.Rows[i].Cells["Description"].Value != DBNull.Value && ((string)(this.cmbPicZoom.Rows[i].Cells["Description"].Value) == GigaTouch.Localization.LocalizationManager.GetString("Automatic")))
                    {
                        this.cmbPicZoom.Rows[i].Selected = true;
                        break;
                    }
                }
            }

            /// <summary>
            /// Chooses the animation combo row that stands for zoomValue, then recalculates the
            /// factor through UpdateAniZoomFactor.
            /// </summary>
            private void SelectAniCustomZoom(decimal zoomValue)
            {
                // The factor is turned into a whole percentage by truncation toward zero: 1.255
                // becomes 125 and selects the "125%" row, while 0.999 becomes 99 and takes the
                // custom row. A factor whose percentage does not fit in Int32 makes the cast throw
                // OverflowException.
                string aniZoomFactor = ((Int32)( zoomValue * 100)).ToString();
                string targetDescription = GigaTouch.Localization.LocalizationManager.GetString("Custom");
                switch (aniZoomFactor)
                {
                // The 10% and 600% rows carry a localized suffix in their descriptions, so the
                // target text is built as "10% - " plus the localized "Minimum" string and "600% -
                // " plus the localized "Maximum" string.
                case "10":
                    targetDescription = "10% - " + GigaTouch.Localization.LocalizationManager.GetString("Minimum");
                    break;
                case "20":
                    targetDescription = "20%";
                    break;
                case "25":
                    targetDescription = "25%";
                    break;
                case "50":
                    targetDescription = "50%";
                    break;
                case "75":
                    targetDescription = "75%";
                    break;
                case "100":
                    targetDescription = "100%";
                    break;
                case "125":
                    targetDescription = "125%";
                    break;
                case "150":
                    targetDescription = "150%";
                    break;
                case "200":
                    targetDescription = "200%";
                    break;
                case "400":
                    targetDescription = "400%";
                    break;
                case "600":
                    targetDescription = "600% - " + GigaTouch.Localization.LocalizationManager.GetString("Maximum");
                    break;
                // Only a value with no matching preset becomes the remembered custom zoom;
                // selecting a preset leaves lastAniCustomZoom unchanged.
                default:
                    targetDescription = GigaTouch.Localization.LocalizationManager.GetString("Custom");
                    this.lastAniCustomZoom = zoomValue;
                    break;
                }

                // The first row whose description equals the target is selected and
                // UpdateAniZoomFactor is called for it. If no row matches, neither selection nor
                // aniZoom changes, although the default branch above has already stored
                // lastAniCustomZoom.
                for (Int32 i = 0; i < this.cmbAniZoom.Rows.Count; i++)
                {
                    if (this.cmbAniZoom.Rows[i].Cells["Description"].Value != DBNull.Value && ((string)(this.cmbAniZoom.Rows[i].Cells["Description"].Value) == targetDescription))
                    {
                        this.cmbAniZoom.Rows[i].Selected = true;
                        UpdateAniZoomFactor();
                        break;
                    }
                }
            }

            /// <summary>
            /// Maps a picture zoom factor to its combo row and runs UpdatePicZoomFactor for it.
            /// </summary>
            private void SelectPicCustomZoom(decimal zoomValue)
            {
                // Truncates to a whole percentage, so 0.5 becomes "50" and 0.505 also becomes
                // "50"; a value too large for Int32 throws OverflowException during the cast.
                string picZoomFactor =  ((Int32)(zoomValue * 100)).ToString();
                string targetDescription  = GigaTouch.Localization.LocalizationManager.GetString("Custom");
                switch (picZoomFactor)
                {
                // The minimum and maximum rows are described with the localized "Minimum" and
                // "Maximum" words appended, so their targets are built the same way.
                case "10":
                    targetDescription = "10% - " + GigaTouch.Localization.LocalizationManager.GetString("Minimum");
                    break;
                case "20":
                    targetDescription = "20%";
                    break;
                case "25":
                    targetDescription = "25%";
                    break;
                case "50":
                    targetDescription = "50%";
                    break;
                case "75":
                    targetDescription = "75%";
                    break;
                case "100":
                    targetDescription = "100%";
                    break;
                case "125":
                    targetDescription = "125%";
                    break;
                case "150":
                    targetDescription = "150%";
                    break;
                case "200":
                    targetDescription = "200%";
                    break;
                case "400":
                    targetDescription = "400%";
                    break;
                case "600":
                    targetDescription = "600% - " + GigaTouch.Localization.LocalizationManager.GetString("Maximum");
                    break;
                // Unmatched percentages select the localized custom row and store the exact
                // factor, fraction included, in lastPicCustomZoom.
                default:
                    targetDescription = GigaTouch.Localization.LocalizationManager.GetString("Custom");
                    this.lastPicCustomZoom = zoomValue;
                    break;
                }

                // Selects the first row with the target description and recomputes picZoom through
                // UpdatePicZoomFactor; with no match nothing is selected or recomputed.
                for (Int32 i = 0; i < this.cmbPicZoom.Rows.Count; i++)
                {
                    if (this.cmbPicZoom.Rows[i].Cells["Description"].Value != DBNull.Value && ((string)(this.cmbPicZoom.Rows[i].Cells["Description"].Value) == targetDescription))
                    {
                        this.cmbPicZoom.Rows[i].Selected = true;
                        UpdatePicZoomFactor();
                        break;
                    }
                }
            }

            #region Public Methods

            /// <summary>
            /// Convenience overload that returns only name, path and location; the design width and
            /// height come from the full overload and are dropped.
            /// </summary>
            public GigaTouchGlobal.RetCodes GetAffectedItem(out string pPath, out string pName, out GigaTouchGlobal.MediaLocation pLocation)
            {
                Int32 desginWidth = -1;
                Int32 designHeight = -1;

                return GetAffectedItem(out pPath, out pName, out pLocation, out desginWidth, out designHeight);
            }

            /// <summary>
            /// Returns the name, path, source type and design size of the media row the current
            /// editorOperation points at: the grid's active row for None, and the row of
            /// destinationCell for Drag.
            /// </summary>
            public GigaTouchGlobal.RetCodes GetAffectedItem(out string pPath, out string pName, out GigaTouchGlobal.MediaLocation pLocation, out Int32 pDesignWidth, out Int32 pDesignHeight)
            {
                GigaTouchGlobal.RetCodes mRetCode = GigaTouchGlobal.RetCodes.Ok;

                // The outputs start as null names, Repository location and -1 sizes, and they keep
                // these values when the row is missing, is not a data row or has DBNull in the
                // name, path or source type cell, or when editorOperation is any other value; the
                // result is still Ok in those cases.
                pPath = null;
                pName = null;
                pLocation = GigaTouchGlobal.MediaLocation.Repository;
                pDesignWidth = -1;
                pDesignHeight = -1;

                try
                {
                    switch (this.editorOperation)
                    {
                    case GigaTouchGlobal.EditorOperation.None:
                        // Name, path and source type are checked for DBNull before being cast; the
                        // design width and height cells are cast to Int32 without such a check.
                        if (this.grdMedia.ActiveRow != null && this.grdMedia.ActiveRow.IsDataRow 
                            && this.grdMedia.ActiveRow.Cells[columnName_Name].Value != DBNull.Value 
                            && this.grdMedia.ActiveRow.Cells[columnName_Path].Value != DBNull.Value 
                            && this.grdMedia.ActiveRow.Cells[columnName_SourceType].Value != DBNull.Value)
                        {
                            // Values are written in order, so an exception while reading the
                            // design size leaves the name, path and location already filled in.
                            pName = (string)(this.grdMedia.ActiveRow.Cells[columnName_Name].Value);
                            pPath = (string)(this.grdMedia.ActiveRow.Cells[columnName_Path].Value);
                            pLocation = (GigaTouchGlobal.MediaLocation)(this.grdMedia.ActiveRow.Cells[columnName_SourceType].Value);
                            pDesignWidth = (Int32)(this.grdMedia.ActiveRow.Cells[columnName_DesignWidth].Value);
                            pDesignHeight = (Int32)(this.grdMedia.ActiveRow.Cells[columnName_DesignHeight].Value);
                        }
                        break;

                    // During a drag the target is the row under destinationCell, not the grid's
                    // active row; a null destinationCell leaves the defaults.
                    case GigaTouchGlobal.EditorOperation.Drag:
                        if (this.destinationCell != null && this.destinationCell.Row.IsDataRow 
                            && this.destinationCell.Row.Cells[columnName_Name].Value != DBNull.Value 
                            && this.destinationCell.Row.Cells[columnName_Path].Value != DBNull.Value 
                            && this.destinationCell.Row.Cells[columnName_SourceType].Value != DBNull.Value)
                        {
                            pName = (string)(this.destinationCell.Row.Cells[columnName_Name].Value);
                            pPath = (string)(this.destinationCell.Row.Cells[columnName_Path].Value);
                            pLocation = (GigaTouchGlobal.MediaLocation)(this.destinationCell.Row.Cells[columnName_SourceType].Value);
                            pDesignWidth = (Int32)(this.destinationCell.Row.Cells[columnName_DesignWidth].Value);
                            pDesignHeight = (Int32)(this.destinationCell.Row.Cells[columnName_DesignHeight].Value);
                        }
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception is logged by GigaTouchGlobal.WriteException and its return
                    // code becomes the method's result instead of Ok.
                    mRetCode = GigaTouchGlobal.WriteException(ex);
                }

                return mRetCode;
            }
            #endregion

    }
}
