/*
 * Prepares the product editor popup's texts, styling and language grid. InitTextes fills captions,
 * tooltips and cached message fields from LocalizationManager. InitColors sets input limits and
 * applies the shared GigaTouchGlobal styling helpers to each control. CreateAndFormatMessagesGrid
 * builds one row per language, fills each row's text from the given message, and binds the table
 * to grdMessages. The isDatabaseGT flag decides whether languages and texts come from
 * GigaTouchGlobal.LocalDatabase or GigaTouchGlobal.CurrentPackage. InitColors and
 * CreateAndFormatMessagesGrid log exceptions through WriteException instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using GigaTouch;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;

namespace GigaTouch.PopupScreen
{
    public partial class EditProductPopup : UserControl
    {
        /// <summary>
        /// Each caption is looked up by key through LocalizationManager.GetString. Some keys are
        /// the grid column-name fields, so a label and the matching grid header show the same
        /// localized text.
        /// </summary>
        private void InitTextes()
        {
            // Labels
            lblInstructions.Text = LocalizationManager.GetString("ProductEditorInstructions");
            lblCreationTitle.Text = LocalizationManager.GetString("CreationDateTime");
            lblLastEditTitle.Text = LocalizationManager.GetString("LastEditDateTime");
            // columnName_Id is also the Key of the Id column in grdMessages, and its header is
            // localized from that same key.
            lblId.Text = LocalizationManager.GetString(columnName_Id);
            lblCode.Text = LocalizationManager.GetString("Code");
            lblBarcode.Text = LocalizationManager.GetString("BarCode");
            lblName.Text = LocalizationManager.GetString("LabelETL");
            // This label and the Name column header in grdMessages both get their text from the
            // columnName_Name key.
            lblDescription1.Text = LocalizationManager.GetString(columnName_Name);
            lblDescription2.Text = LocalizationManager.GetString("Description");
            chkObsolete.Text = LocalizationManager.GetString("Obsolete");
            chkCreatedOnVM.Text = LocalizationManager.GetString("CreatedOnVM");
            lblPrices.Text = LocalizationManager.GetString("Prices");
            lblPriceLines.Text = LocalizationManager.GetString("PriceLines");
            lblSelectionPicture.Text = LocalizationManager.GetString("SelectionPicture");
            lblInfoPicture.Text = LocalizationManager.GetString("InfoPicture");
            lblPictureEditInstructions.Text = LocalizationManager.GetString("PictureEditInstructions");
            lblPictureSizeTitle.Text = LocalizationManager.GetString("PictureSize");
            lblPictureBoxSizeTitle.Text = LocalizationManager.GetString("PictureBoxSize");

            // Buttons
            cmdConfirm.Text = LocalizationManager.GetString("cmdName_Ok");
            // The same OK and Cancel keys label all three button pairs: the main form, the price
            // panel and the picture panel.
            cmdCancel.Text = LocalizationManager.GetString("cmdName_Cancel");
            cmdConfirmPrice.Text = LocalizationManager.GetString("cmdName_Ok");
            cmdCancelPrice.Text = LocalizationManager.GetString("cmdName_Cancel");
            cmdConfirmPictureEdit.Text = LocalizationManager.GetString("cmdName_Ok");
            cmdCancelPictureEdit.Text = LocalizationManager.GetString("cmdName_Cancel");

            // Button tool tips
            this.ultraToolTipManager1.SetUltraToolTip(this.cmdGenerateName, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("GenerateLabel").Replace("{0}", ((short)14).ToString()), Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
            // Replace runs on the joined string, so a {0} in either localized fragment becomes
            // "6". That limit matches txtCode.MaxLength in InitColors, so change both together.
            this.ultraToolTipManager1.SetUltraToolTip(this.txtCode, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo((LocalizationManager.GetString("MaxChars") + " (" + LocalizationManager.GetString("AlphanumericOnly") + ")").Replace("{0}", ((short)6).ToString()), Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
            // The " (ASCII)" suffix is a literal and stays untranslated in every language.
            this.ultraToolTipManager1.SetUltraToolTip(this.cmdName, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo((LocalizationManager.GetString("MaxChars") + " (ASCII)").Replace("{0}", ((short)14).ToString()), Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
            // Both description buttons show the same 28-character limit in their tooltips.
            this.ultraToolTipManager1.SetUltraToolTip(this.cmdDescription1, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("MaxChars").Replace("{0}", ((short)28).ToString()), Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
            this.ultraToolTipManager1.SetUltraToolTip(this.cmdDescription2, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("MaxChars").Replace("{0}", ((short)28).ToString()), Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));

            // LeaveField messages
            validCodeMessage = LocalizationManager.GetString("ValidProductCode");
            invalidCodeMessage = LocalizationManager.GetString("InvalidProductCode");
            validDescription1Message = LocalizationManager.GetString("ValidField");
            invalidDescription1Message = LocalizationManager.GetString("InvalidField_Empty");
            validLinkMessage = LocalizationManager.GetString("ValidProductLink");
            invalidLinkMessage = LocalizationManager.GetString("InvalidProductLink");

            cmdLanguageAction.Text = LocalizationManager.GetString("Change");
            // The four language_ texts are cached in fields. Only cmdLanguageAction gets a caption
            // directly here.
            language_isDefault = LocalizationManager.GetString("LanguageIsDefault");
            language_isSpecific = LocalizationManager.GetString("LanguageIsSpecific");
            language_cmdSetDefault = LocalizationManager.GetString("LanguageSetToSpecific");
            language_cmdSetSpecific = LocalizationManager.GetString("LanguageSetToDefault");

            // NullText is what cmbLink shows while it has no value. Here that is the localized
            // "NoCategory" text.
            cmbLink.NullText = LocalizationManager.GetString("NoCategory");
        }

        /// <summary>
        /// Despite its name, this method also sets text length limits, alignments and image sizes,
        /// not only colors. The whole body runs inside one try. If any helper throws, the remaining
        /// controls keep their designer settings and the error is only logged.
        /// </summary>
        private void InitColors()
        {
            try
            {
                // The code box accepts at most 6 characters, the same number its tooltip states.
                // The barcode box allows 13 characters and has no tooltip stating that.
                txtCode.MaxLength = 6;
                txtBarcode.MaxLength = 13;

                // Labels
                GigaTouchGlobal.StandardizeLabel(ref lblCreationTitle);
                GigaTouchGlobal.StandardizeLabel(ref lblCreationValue);
                // Alignment is set after StandardizeLabel, so this left alignment replaces
                // whatever the helper assigned.
                lblCreationValue.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                GigaTouchGlobal.StandardizeLabel(ref lblLastEditTitle);
                GigaTouchGlobal.StandardizeLabel(ref lblLastEditValue);
                lblLastEditValue.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;

                // Group box - Background
                grpBack.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;

                // Group box - Message edit
                grpMessageEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grpMessageEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                grpMessageEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                grpMessageEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
                
                // Group box - Price edit
                grpPriceEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grpPriceEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                grpPriceEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                grpPriceEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
                
                // Group box - Picture edit
                grpPictureEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grpPictureEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                grpPictureEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                grpPictureEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
                // The preview box goes back to Back1, contrasting with the Back2 of
                // grpPictureEdit.
                grpPicturePreview.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                grpPicturePreview.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                grpPicturePreview.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                grpPicturePreview.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;

                // Titles
                GigaTouchGlobal.StandardizeTitleLabel(ref lblInstructions);
                GigaTouchGlobal.StandardizeTitleLabel(ref lblMessageEditTitle);
                GigaTouchGlobal.StandardizeTitleLabel(ref lblPriceEditTitle);
                GigaTouchGlobal.StandardizeTitleLabel(ref lblPictureEditTitle);
                GigaTouchGlobal.StandardizeLabel(ref lblPictureEditInstructions);
                // Centering comes after StandardizeLabel for the same reason as the left alignment
                // above: the later assignment wins.
                lblPictureEditInstructions.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;

                // Left zone
                GigaTouchGlobal.StandardizeLabel(ref lblId);
                GigaTouchGlobal.StandardizeTextBox(ref txtId);
                GigaTouchGlobal.StandardizeLabel(ref lblCode);
                GigaTouchGlobal.StandardizeTextBox(ref txtCode);
                GigaTouchGlobal.StandardizePictureBox(ref picCode);
                GigaTouchGlobal.StandardizeLabel(ref lblBarcode);
                GigaTouchGlobal.StandardizeTextBox(ref txtBarcode);
                GigaTouchGlobal.StandardizePictureBox(ref picInfoFlag);
                GigaTouchGlobal.StandardizePictureBox(ref picSelectionFlag);
                GigaTouchGlobal.StandardizeLabel(ref lblName);
                GigaTouchGlobal.StandardizeButton(ref cmdName, GigaTouchGlobal.StandardButtonType.TextOnly);
                // The generate button is image-only. The name and description buttons around it
                // are styled as text-only.
                GigaTouchGlobal.StandardizeButton(ref cmdGenerateName, GigaTouchGlobal.StandardButtonType.ImageOnly);
                GigaTouchGlobal.StandardizePictureBox(ref picNameFlag);
                GigaTouchGlobal.StandardizeLabel(ref lblDescription1);
                GigaTouchGlobal.StandardizeButton(ref cmdDescription1, GigaTouchGlobal.StandardButtonType.TextOnly);
                GigaTouchGlobal.StandardizePictureBox(ref picDescription1Flag);
                GigaTouchGlobal.StandardizePictureBox(ref picDescription1);
                GigaTouchGlobal.StandardizeLabel(ref lblDescription2);
                GigaTouchGlobal.StandardizeButton(ref cmdDescription2, GigaTouchGlobal.StandardButtonType.TextOnly);
                GigaTouchGlobal.StandardizePictureBox(ref picDescription2Flag);
                GigaTouchGlobal.StandardizeCheckBox(ref chkObsolete, ContentAlignment.MiddleRight);
                GigaTouchGlobal.StandardizeCheckBox(ref chkCreatedOnVM, ContentAlignment.MiddleRight);

                // Right zone
                GigaTouchGlobal.StandardizeLabel(ref lblPrices);
                GigaTouchGlobal.StandardizeButton(ref cmdPrices, GigaTouchGlobal.StandardButtonType.TextOnly);
                GigaTouchGlobal.StandardizeLabel(ref lblPriceLines);
                GigaTouchGlobal.StandardizeButton(ref cmdPriceLines, GigaTouchGlobal.StandardButtonType.TextOnly);
                GigaTouchGlobal.StandardizeLabel(ref lblSelectionPicture);
                GigaTouchGlobal.StandardizeButton(ref cmdSelectionPicture,GigaTouchGlobal.StandardButtonType.ImageOnly);
                // ImageSize is set after StandardizeButton, so the 50x50 size overrides any image
                // size the helper applies.
                cmdSelectionPicture.ImageSize = new Size(50, 50);
                GigaTouchGlobal.StandardizeLabel(ref lblInfoPicture);
                GigaTouchGlobal.StandardizeButton(ref cmdInfoPicture,GigaTouchGlobal.StandardButtonType.ImageOnly);
                cmdInfoPicture.ImageSize = new Size(50, 50);
                GigaTouchGlobal.StandardizePictureBox(ref picPicturePreview);
                // With the aspect ratio not kept and scaling always on, any picture is stretched
                // to fill the preview. For example, a 100x50 image in a square box is distorted
                // rather than letterboxed.
                picPicturePreview.MaintainAspectRatio = false;
                picPicturePreview.ScaleImage = Infragistics.Win.ScaleImage.Always;

                // Right zone
                GigaTouchGlobal.StandardizeLabel(ref lblLink);
                GigaTouchGlobal.StandardizePictureBox(ref picLink);

                // Footer buttons
                GigaTouchGlobal.StandardizeButton(ref cmdCancel, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
                GigaTouchGlobal.StandardizeButton(ref cmdConfirm, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
                GigaTouchGlobal.StandardizeButton(ref cmdCancelPrice, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
                GigaTouchGlobal.StandardizeButton(ref cmdConfirmPrice, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
                GigaTouchGlobal.StandardizeButton(ref cmdCancelPictureEdit, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
                GigaTouchGlobal.StandardizeButton(ref cmdConfirmPictureEdit, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
            }
            catch (Exception err)
            {
                // The exception is logged and swallowed. Because the method returns void, callers
                // get no sign that styling stopped partway.
                GigaTouchGlobal.WriteException(err);
            }
        }

        /// <summary>
        /// Builds a four-column table (Id, Picture, Name, Text), adds one row per known language,
        /// copies the message's text into matching rows, then binds and lays out grdMessages. If
        /// nothing throws, the result is StandardizeGrid's return code. If an exception occurs, it
        /// is logged and iRetCode keeps its last value; that value is Ok when the failure happens
        /// before StandardizeGrid runs.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatMessagesGrid(XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

            DataRow dr = null;
            List<DataColumn> col = null;
            // The table is created outside the try, so an empty table exists even if building its
            // columns fails.
            DataTable dt = new DataTable();

            try
            {
                // Create table structure
                col = new List<DataColumn>();
                col.Add(new DataColumn(columnName_Id, typeof(int)));
                col.Add(new DataColumn(columnName_Picture, typeof(Image)));
                col.Add(new DataColumn(columnName_Name, typeof(string)));
                col.Add(new DataColumn(columnName_Text, typeof(string)));
                dt.Columns.AddRange(col.ToArray());
                // After AddRange the columns belong to dt. The temporary list is no longer needed.
                col = null;

                // When pMessage is null, the table keeps its columns but has no rows, and the grid
                // is still bound and formatted.
                if (pMessage != null)
                {
                    // The two branches differ only in their data source, LocalDatabase or
                    // CurrentPackage. Any change to one branch must be repeated in the other.
                    if (isDatabaseGT)
                    {
                        // Load all languages, with or without available text
                        for (int i = 0; i < GigaTouchGlobal.LocalDatabase.Languages.Languages.Count; i++)
                        {
                            dr = dt.NewRow();
                            dr[columnName_Id] = GigaTouchGlobal.LocalDatabase.Languages.Languages[i].Id;

                            dr[columnName_Picture] = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(GigaTouchGlobal.LocalDatabase.Languages.Languages[i].Id);

                            dr[columnName_Name] = GigaTouchGlobal.LocalDatabase.GetLanguageName(GigaTouchGlobal.LocalDatabase.Languages.Languages[i].Id);

                            // Initialization attribute
                            dr[columnName_Text] = "";
                            dt.Rows.Add(dr);
                        }

                        // Get text contained in Message
                        foreach (DataRow fill in dt.Rows)
                        {
                            // For each row, the message's texts are scanned until one has the
                            // row's language id, and break stops at the first match. For example,
                            // with languages 1, 2 and 3 and texts for ids 1 and 3, row 2 keeps "".
                            // The stored value comes from GetText(pMessage, languageId), not from
                            // msgText itself.
                            foreach (XmlCommon_MessageText msgText in pMessage.MessageTextList)
                            {
                                // The unboxing cast matches the int type given to the Id column
                                // above.
                                if ((int)fill[columnName_Id] == msgText.LanguageId)
                                {
                                    fill[columnName_Text] = GigaTouchGlobal.LocalDatabase.GetText(pMessage, msgText.LanguageId);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Load all languages, with or without available text
                        for (int i = 0; i < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; i++)
                        {
                            dr = dt.NewRow();
                            dr[columnName_Id] = GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id;

                            dr[columnName_Picture] = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id);

                            dr[columnName_Name] = GigaTouchGlobal.CurrentPackage.GetLanguageName(GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id);

                            // Initialization attribute
                            dr[columnName_Text] = "";
                            dt.Rows.Add(dr);
                        }

                        // Get text contained in Message
                        foreach (DataRow fill in dt.Rows)
                        {
                            // This is the same row-by-text matching as the LocalDatabase branch,
                            // but GetText is called on CurrentPackage.
                            foreach (XmlCommon_MessageText msgText in pMessage.MessageTextList)
                            {
                                if ((int)fill[columnName_Id] == msgText.LanguageId)
                                {
                                    fill[columnName_Text] = GigaTouchGlobal.CurrentPackage.GetText(pMessage, msgText.LanguageId);
                                    break;
                                }
                            }
                        }
                    }
                }

                // Update displayed grid data
                grdMessages.DataSource = null;
                grdMessages.DataSource = dt;
                grdMessages.DataBind();

                // StandardizeGrid runs before the per-column settings, so those settings override
                // the helper. Its return code becomes the method's result, but the steps below
                // still run whatever the code is.
                iRetCode = GigaTouchGlobal.StandardizeGrid(ref grdMessages, true, false);

                // Only the Text column can be edited. Id, flag picture and language name are
                // disabled so they cannot change.
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].CellActivation = Activation.Disabled;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].CellActivation = Activation.Disabled;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].CellActivation = Activation.Disabled;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellActivation = Activation.AllowEdit;
                // The editable Text column gets the two-tone Back2/Back1 background, marking it as
                // the only cell the user fills in.
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellAppearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellAppearance.BackColor2 = GigaTouchGlobal.colorBack1_Standard_Available;

                // Standard column captions
                for (int laIndex = 0; laIndex < grdMessages.DisplayLayout.Bands.Count; laIndex++)
                {
                    // Each header caption is localized using its column Key, so the columnName_
                    // values double as localization keys. The loop covers every band, although a
                    // flat DataTable produces only Bands[0].
                    for (int lcIndex = 0; lcIndex < grdMessages.DisplayLayout.Bands[laIndex].Columns.Count; lcIndex++)
                    {
                        grdMessages.DisplayLayout.Bands[laIndex].Columns[lcIndex].Header.Caption = LocalizationManager.GetString(grdMessages.DisplayLayout.Bands[laIndex].Columns[lcIndex].Key);
                    }
                }

                // Standard columns visibility
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = true;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].Hidden = false;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].Hidden = false;

                // Standard columns size
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 80;
                // Visible widths are 80 for the flag, 120 for the name and 300 for the text, 500
                // pixels in total.
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].Width = 80;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 120;
                grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].Width = 300;
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            // Returns Ok, StandardizeGrid's code, or whatever was assigned before an exception was
            // logged.
            return (iRetCode);
        }
    }
}
