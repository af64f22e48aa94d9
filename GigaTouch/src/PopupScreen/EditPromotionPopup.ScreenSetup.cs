/*
 * Sets up the promotion edit popup's controls. InitColors applies the shared GigaTouchGlobal
 * styling to the labels, group boxes, buttons, pickers and option boxes. CheckConfirmability
 * checks the code text box against the current package database and raises EnablePopupCommand to
 * tell the host which popup commands are enabled. FormatCombo localizes and lays out a selection
 * combo, and SelectElement then moves that combo's active row to an element's code; both read the
 * Code or CodeGT columns, so the combo must already be bound to data that has them.
 * CreateAndFormatMessagesGrid builds one row per package language holding the message texts and
 * binds it to grdMessages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using GigaTouch.XmlConversion.Promotions;
using GigaTouch.XmlConversion;
using GigaTouch.Localization;
using GigaTouch.GigaTouchEventArgs;
using GigaTouchSuperDaltenoActivator;

namespace GigaTouch.PopupScreen
{
    public partial class EditPromotionPopup
    {
        #region Methods
        #region Initialize Screen

        /// <summary>
        /// Every step sits in one try block, so an exception from any standardize call is logged
        /// and the rest of the styling is skipped, leaving the later controls unstyled.
        /// </summary>
        private void InitColors()
        {
            try
            {
                // Promotion codes are limited to six characters at input time, so
                // CheckConfirmability only ever looks up codes of that length or shorter.
                txtCode.MaxLength = 6;
                GigaTouchGlobal.StandardizeLabel(ref lblCreationTitle);
                GigaTouchGlobal.StandardizeLabel(ref lblCreationValue);

                // The alignment is set after StandardizeLabel, so it overrides whatever alignment
                // the shared styling gave this value label; the same order holds for the last-edit
                // value below.
                lblCreationValue.Appearance.TextHAlign = HAlign.Left;
                GigaTouchGlobal.StandardizeLabel(ref lblLastEditTitle);
                GigaTouchGlobal.StandardizeLabel(ref lblLastEditValue);
                lblLastEditValue.Appearance.TextHAlign = HAlign.Left;

                // The outer group gets the first background color and the three edit groups the
                // second. The edit groups also get the two standard border colors and rounded
                // etched borders, so they stand out from the panel behind them.
                grpBack.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                grpMessageEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grpMessageEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                grpMessageEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                grpMessageEdit.BorderStyle = UIElementBorderStyle.Rounded1Etched;
                grpPriceEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grpPriceEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                grpPriceEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                grpPriceEdit.BorderStyle = UIElementBorderStyle.Rounded1Etched;
                grpPictureEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grpPictureEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                grpPictureEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                grpPictureEdit.BorderStyle = UIElementBorderStyle.Rounded1Etched;
                grpPicturePreview.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                grpPicturePreview.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                grpPicturePreview.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                grpPicturePreview.BorderStyle = UIElementBorderStyle.Rounded1Etched;

                GigaTouchGlobal.StandardizeTitleLabel(ref lblInstructions);
                GigaTouchGlobal.StandardizeTitleLabel(ref lblMessageEditTitle);
                GigaTouchGlobal.StandardizeTitleLabel(ref lblPriceEditTitle);
                GigaTouchGlobal.StandardizeTitleLabel(ref lblPictureEditTitle);
                GigaTouchGlobal.StandardizeLabel(ref lblPictureEditInstructions);
                // Centring is applied after the standard label styling so this instruction label
                // keeps it.
                lblPictureEditInstructions.Appearance.TextHAlign = HAlign.Center;
                GigaTouchGlobal.StandardizeLabel(ref lblId);
                GigaTouchGlobal.StandardizeTextBox(ref txtId);
                GigaTouchGlobal.StandardizeLabel(ref lblCode);
                GigaTouchGlobal.StandardizeTextBox(ref txtCode);
                GigaTouchGlobal.StandardizeLabel(ref lblName);
                GigaTouchGlobal.StandardizeButton(ref cmdName, GigaTouchGlobal.StandardButtonType.TextOnly);
                GigaTouchGlobal.StandardizePictureBox(ref picNameFlag);
                GigaTouchGlobal.StandardizeCheckBox(ref chkEnabled, ContentAlignment.MiddleRight);
                GigaTouchGlobal.StandardizeCheckBox(ref chkPriceVisible, ContentAlignment.MiddleRight);
                GigaTouchGlobal.StandardizeLabel(ref lblPrices);
                GigaTouchGlobal.StandardizeButton(ref cmdPrices, GigaTouchGlobal.StandardButtonType.TextOnly);
                GigaTouchGlobal.StandardizeLabel(ref lblPriceLines);
                GigaTouchGlobal.StandardizeButton(ref cmdPriceLines, GigaTouchGlobal.StandardButtonType.TextOnly);
                GigaTouchGlobal.StandardizeLabel(ref lblStartDate);
                GigaTouchGlobal.StandardizeDateTimeEditor(ref dteStartDate);
                GigaTouchGlobal.StandardizeLabel(ref lblEndDate);
                GigaTouchGlobal.StandardizeDateTimeEditor(ref dteEndDate);
                GigaTouchGlobal.StandardizeLabel(ref lblPicture);
                GigaTouchGlobal.StandardizeButton(ref cmdPicture, GigaTouchGlobal.StandardButtonType.ImageOnly);
                // The image size is set after StandardizeButton, so it wins over any size the
                // image-only button style applied.
                cmdPicture.ImageSize = new Size(50, 50);
                GigaTouchGlobal.StandardizePictureBox(ref picPicturePreview);
                // With the aspect ratio not kept and scaling only when needed, a picture larger
                // than the preview is stretched to the box's bounds, while a smaller one is drawn
                // at its own size.
                picPicturePreview.MaintainAspectRatio = false;
                picPicturePreview.ScaleImage = ScaleImage.OnlyWhenNeeded;
                GigaTouchGlobal.StandardizePictureBox(ref picPicFlag);
                GigaTouchGlobal.StandardizeOptionBox(ref optElement1);
                GigaTouchGlobal.StandardizeOptionBox(ref optElement2);
                GigaTouchGlobal.StandardizeOptionBox(ref optElement3);
                GigaTouchGlobal.StandardizeLabel(ref lblTimeBandA);
                GigaTouchGlobal.StandardizeLabel(ref lblTimeBandB);
                GigaTouchGlobal.StandardizeLabel(ref lblTimeBandC);
                GigaTouchGlobal.StandardizeButton(ref cmdCancel, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
                GigaTouchGlobal.StandardizeButton(ref cmdConfirm, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
                GigaTouchGlobal.StandardizeButton(ref cmdCancelPrice, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
                GigaTouchGlobal.StandardizeButton(ref cmdConfirmPrice, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
                GigaTouchGlobal.StandardizeButton(ref cmdCancelPictureEdit, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
                GigaTouchGlobal.StandardizeButton(ref cmdConfirmPictureEdit, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// The code is valid when it is non-empty and either no promotion in the database uses it
        /// or the one that does is the promotion being edited. For example, while editing promotion
        /// Id 7, a lookup that returns Id 7 passes, one that returns Id 9 fails as a duplicate, and
        /// an empty box fails whatever the lookup returns. The lookup runs even for empty text.
        /// </summary>
        private void CheckConfirmability()
        {
            XmlPromotions_Promotion existingPromotion = null;
            bool enable = true;

            existingPromotion = GigaTouchGlobal.CurrentPackage.Database.GetPromotion(txtCode.Text);

            if (txtCode.Text != "" && (existingPromotion == null || existingPromotion.Id == this.promotion.Id))
            {
                // Colors, the state icon and its tooltip all switch together, so the box and
                // picCode always show the same verdict.
                txtCode.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Valid;
                txtCode.Appearance.BorderColor = GigaTouchGlobal.colorFore_Edit_Valid;
                picCode.Image = Properties.Resources.stateValid;
                this.ultraToolTipManager1.SetUltraToolTip(this.picCode, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(validCodeMessage, Infragistics.Win.ToolTipImage.Info, "", DefaultableBoolean.True));
            }
            else
            {
                txtCode.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                txtCode.Appearance.BorderColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                picCode.Image = Properties.Resources.stateInvalid;
                this.ultraToolTipManager1.SetUltraToolTip(this.picCode, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(invalidCodeMessage, Infragistics.Win.ToolTipImage.Info, "", DefaultableBoolean.True));
                enable = false;
            }

            // Only the positive command follows the validity check. The negative command is
            // re-enabled on every call, so the user can always back out of an invalid code.
            EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, enable));
            EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, true));
        }

        /// <summary>
        /// Styles the combo, disables every cell in every band so rows can only be picked, not
        /// edited, and sets each header caption from the localized string for its column key. It
        /// then picks the visible columns, the inactive row colors and the display member in three
        /// steps. Each step chooses the language layout first when the control's Name contains
        /// "Language", whatever pType is, then type P, then all other types. The result is the
        /// StandardizeCombo code. An exception is logged and that code is still returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatCombo(UltraCombo pCombo, GigaTouchGlobal.PromotionElementType pType)
        {
            var retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GigaTouchGlobal.StandardizeCombo(ref pCombo, false, true);

                for (int band = 0; band < pCombo.DisplayLayout.Bands.Count; band++)
                {
                    for (int col = 0; col < pCombo.DisplayLayout.Bands[band].Columns.Count; col++)
                    {
                        pCombo.DisplayLayout.Bands[band].Columns[col].CellActivation = Activation.Disabled;
                    }
                }

                for (int band = 0; band < pCombo.DisplayLayout.Bands.Count; band++)
                {
                    for (int col = 0; col < pCombo.DisplayLayout.Bands[band].Columns.Count; col++)
                    {
                        pCombo.DisplayLayout.Bands[band].Columns[col].Header.Caption = LocalizationManager.GetString(pCombo.DisplayLayout.Bands[band].Columns[col].Key);
                    }
                }

                // The Flag column is optional for language combos and is shown only when the bound
                // data has one; Id and Name are required.
                if (pCombo.Name.Contains("Language"))
                {
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;

                    if (pCombo.DisplayLayout.Bands[0].Columns.Contains("Flag"))
                    {
                        pCombo.DisplayLayout.Bands[0].Columns["Flag"].Hidden = false;
                    }
                }
                else if (pType == GigaTouchGlobal.PromotionElementType.P)
                {
                    // P element rows are identified by Code and shown by LabelETL. Obsolete is
                    // hidden but still read below for row coloring, so the bound data must contain
                    // every column named here. A missing column throws, which skips the remaining
                    // setup, including making the combo visible.
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns["Code"].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns["LabelETL"].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns["Description"].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns["SelectionPicture"].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns["InfoPicture"].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns["Obsolete"].Hidden = true;
                }
                else
                {
                    // Other element types are keyed by CodeGT instead, and their Visible flag is
                    // hidden but drives the inactive coloring below.
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns["CodeGT"].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns["Visible"].Hidden = true;
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                    pCombo.DisplayLayout.Bands[0].Columns[columnName_Picture].Hidden = false;
                }

                // Language rows are never grayed. For elements, obsolete P rows, or other rows
                // whose Visible is false, get the inactive color scheme but stay selectable. The
                // cell values are cast straight to bool, so they must hold booleans.
                if (!pCombo.Name.Contains("Language"))
                {
                    if (pType == GigaTouchGlobal.PromotionElementType.P)
                    {
                        for (int i = 0; i < pCombo.Rows.Count; i++)
                        {
                            if ((bool)pCombo.Rows[i].Cells["Obsolete"].Value)
                            {
                                pCombo.Rows[i].Appearance.BackColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                                pCombo.Rows[i].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                                pCombo.Rows[i].Appearance.ForeColor = GigaTouchGlobal.colorFore_Inactive_Available;
                                pCombo.Rows[i].Appearance.BorderColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                                pCombo.Rows[i].Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < pCombo.Rows.Count; i++)
                        {
                            if (!(bool)pCombo.Rows[i].Cells["Visible"].Value)
                            {
                                pCombo.Rows[i].Appearance.BackColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                                pCombo.Rows[i].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                                pCombo.Rows[i].Appearance.ForeColor = GigaTouchGlobal.colorFore_Inactive_Available;
                                pCombo.Rows[i].Appearance.BorderColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                                pCombo.Rows[i].Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                            }
                        }
                    }
                }

                // The display member is the text shown in the closed combo: LabelETL for P
                // elements, the name column for languages and other types.
                if (pCombo.Name.Contains("Language"))
                {
                    pCombo.DisplayMember = columnName_Name;
                }
                else if (pType == GigaTouchGlobal.PromotionElementType.P)
                {
                    pCombo.DisplayMember = "LabelETL";
                }
                else
                {
                    pCombo.DisplayMember = columnName_Name;
                }

                // The combo is only shown once all formatting has succeeded; an exception earlier
                // leaves its visibility unchanged.
                pCombo.Visible = true;
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return retCode;
        }

        /// <summary>
        /// Builds a four-column table with Id, Picture, Name and Text. When pMessage is null, the
        /// table has the columns but no rows, and the grid shows an empty list. Otherwise each
        /// package language gets a row in package order, and its text is filled from the message.
        /// The result is the StandardizeGrid code, or Ok if an exception is thrown before that
        /// call.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatMessagesGrid(XmlCommon_Message pMessage) //Messages
        {
            var retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow dr = null;
            List<DataColumn> dcs = null;
            DataTable dt = new DataTable();

            try
            {
                dcs = new List<DataColumn>();
                dcs.Add(new DataColumn(columnName_Id, typeof(int)));
                dcs.Add(new DataColumn(columnName_Picture, typeof(Image)));
                dcs.Add(new DataColumn(columnName_Name, typeof(string)));
                dcs.Add(new DataColumn(columnName_Text, typeof(string)));
                dt.Columns.AddRange(dcs.ToArray());
                dcs = null;

                if (pMessage != null)
                {
                    // Rows come from the package's language list, not from the message, so every
                    // language appears even when the message has no text for it.
                    for (int iLanguageIndex = 0; iLanguageIndex < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; iLanguageIndex++)
                    {
                        dr = dt.NewRow();
                        dr[columnName_Id] = GigaTouchGlobal.CurrentPackage.Languages.Languages[iLanguageIndex].Id;
                        dr[columnName_Picture] = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(GigaTouchGlobal.CurrentPackage.Languages.Languages[iLanguageIndex].Id);
                        dr[columnName_Name] = GigaTouchGlobal.CurrentPackage.GetLanguageName(GigaTouchGlobal.CurrentPackage.Languages.Languages[iLanguageIndex].Id);
                        // The text starts empty so that languages without a matching message text
                        // show a blank, editable cell rather than a null.
                        dr[columnName_Text] = "";
                        dt.Rows.Add(dr);

                    }

                    // Each row takes the first message text whose LanguageId matches its Id, with
                    // text fetched through GetText. For example, with package languages 1, 2 and 3
                    // and texts for 1 and 3, rows 1 and 3 are filled and row 2 stays empty. Texts
                    // for languages not in the package are ignored.
                    foreach (DataRow currRow in dt.Rows)
                    {
                        foreach (var currMessageText in pMessage.MessageTextList)
                        {
                            if ((int)currRow[columnName_Id] == currMessageText.LanguageId)
                            {
                                currRow[columnName_Text] = GigaTouchGlobal.CurrentPackage.GetText(pMessage, currMessageText.LanguageId);
                                break;
                            }
                        }
                    }
                }

                // The table is bound before styling because the column settings below index
                // Bands[0] columns that exist only once the grid has a data source.
                grdMessages.DataSource = null;
                grdMessages.DataSource = dt;
                grdMessages.DataBind();

                retCode = GigaTouchGlobal.StandardizeGrid(ref grdMessages, true, false);

                // Only the Text column can be edited. It gets the two standard backgrounds in
                // reverse order, which sets it apart from the read-only Id, flag and name columns.
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].CellActivation = Activation.Disabled;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].CellActivation = Activation.Disabled;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].CellActivation = Activation.Disabled;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellActivation = Activation.AllowEdit;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellAppearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellAppearance.BackColor2 = GigaTouchGlobal.colorBack1_Standard_Available;

                // Headers are localized by each column's key, so the column name constants double
                // as localization keys.
                for (int band = 0; band < grdMessages.DisplayLayout.Bands.Count; band++)
                {
                    for (int col = 0; col < grdMessages.DisplayLayout.Bands[band].Columns.Count; col++)
                    {
                        grdMessages.DisplayLayout.Bands[band].Columns[col].Header.Caption = LocalizationManager.GetString(grdMessages.DisplayLayout.Bands[band].Columns[col].Key);
                    }
                }

                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].Hidden = false;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].Hidden = false;
                // The fixed widths add up to 580 pixels, with most of the room left for the
                // message text.
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 80;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].Width = 80;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 120;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].Width = 300;
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return retCode;
        }

        /// <summary>
        /// If the combo has rows, the first row becomes active as the default. When an element is
        /// given, the rows are then searched for its code, in the Code column for type P and in
        /// CodeGT otherwise, and the first match becomes active. No match leaves the first row
        /// active, a null element keeps the default, an empty combo ends with no active row, and a
        /// null combo is left untouched. The column chosen depends on the element's own type, so it
        /// must agree with the type the combo was formatted for. The method always returns Ok;
        /// exceptions are only logged.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectElement(UltraCombo pCombo, XmlPromotions_PromotionElement pElement)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string code = "000000";

            try
            {
                if (pElement != null)
                {
                    code = pElement.Code;
                }

                if (pCombo != null)
                {
                    pCombo.ActiveRow = null;

                    if (pCombo.Rows.Count > 0)
                    {
                        pCombo.ActiveRow = pCombo.Rows[0];
                    }

                    if (pElement != null)
                    {
                        if (pElement.ElementType == GigaTouchGlobal.PromotionElementType.P)
                        {
                            for (int i = 0; i < pCombo.Rows.Count; i++)
                            {
                                // The match is an exact, case-sensitive string comparison of the
                                // cell value cast to string against the element's code.
                                if ((String)(pCombo.Rows[i].Cells["Code"].Value) == code)
                                {
                                    pCombo.ActiveRow = null;
                                    pCombo.ActiveRow = pCombo.Rows[i];
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < pCombo.Rows.Count; i++)
                            {
                                if ((String)(pCombo.Rows[i].Cells["CodeGT"].Value) == code)
                                {
                                    pCombo.ActiveRow = null;
                                    pCombo.ActiveRow = pCombo.Rows[i];
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return retCode;
        }
        #endregion
        #endregion
    }
}
