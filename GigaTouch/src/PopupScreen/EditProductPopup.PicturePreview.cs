/*
 * Shows a product's info or selection picture in the edit popup, one language at a time, and lets
 * the user add or remove a picture for one language. cmbPictureLanguage_ValueChanged picks the
 * picture object to show from the original, current and edited pictures for currentPictureType. It
 * then picks either that object's default image or the one defined for the selected language,
 * updates the language label and action button, and passes the file and sizes to
 * LoadPicturePreview. LoadPicturePreview flags a picture whose size differs from the required box
 * size, scales the preview frame to fit its group and loads the image file.
 * cmdLanguageAction_Click toggles the selected language's definition on editedPicture, sets the
 * matching edited flag and reruns the ValueChanged handler so the display follows the change.
 */
using GigaTouch.Localization;
using GigaTouch.Properties;
using GigaTouch.XmlConversion;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using static GigaTouch.Localization.LocalizationManager;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.PopupScreen
{
    public partial class EditProductPopup : UserControl
    {
        /// <summary>
        /// Returns RetCodes.Ok unless an exception is caught, in which case it returns the code
        /// from WriteException. An empty pPicFullName leaves every control as it was. The preview
        /// frame is sized from pBoxWidth and pBoxHeight, the required box, not from the picture's
        /// own width and height.
        /// </summary>
        private RetCodes LoadPicturePreview(string pPicFullName, int pPicWidth, int pPicHeight, long pPicSize, MMIDataLocation pPicLocation)
        {
            RetCodes ret = RetCodes.Ok;

            decimal ratioWidth = 0;
            decimal ratioHeight = 0;
            decimal ratio = 0;

            try
            {
                if (pPicFullName != "")
                {
                    // The picture must match pBoxWidth x pBoxHeight exactly. A difference in
                    // either dimension colours both size labels as invalid and puts the same error
                    // tooltip on the size icon and both labels.
                    if (pPicWidth != pBoxWidth || pPicHeight != pBoxHeight)
                    {
                        lblPictureSizeTitle.Appearance.ForeColor = colorFore_Edit_Invalid;
                        lblPictureSizeValue.Appearance.ForeColor = colorFore_Edit_Invalid;

                        ultraToolTipManager1.SetUltraToolTip(picPictureSize, new UltraToolTipInfo(GetString("BadPictureSize"), ToolTipImage.Error, "", DefaultableBoolean.True));
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, new UltraToolTipInfo(GetString("BadPictureSize"), ToolTipImage.Error, "", DefaultableBoolean.True));
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, new UltraToolTipInfo(GetString("BadPictureSize"), ToolTipImage.Error, "", DefaultableBoolean.True));
                    }
                    else
                    {
                        lblPictureSizeTitle.Appearance.ForeColor = colorFore_Standard_Available;
                        lblPictureSizeValue.Appearance.ForeColor = colorFore_Standard_Available;

                        // Passing null removes the tooltips left by an earlier call with a
                        // wrong-sized picture, because the same controls are reused for every
                        // picture shown.
                        ultraToolTipManager1.SetUltraToolTip(picPictureSize, null);
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, null);
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, null);
                    }

                    lblPictureSizeValue.Text = pPicWidth.ToString() + " x " + pPicHeight.ToString() + " " + GetString("Pixel");
                    lblPictureBoxSizeValue.Text = pBoxWidth.ToString() + " x " + pBoxHeight.ToString() + " " + GetString("Pixel");

                    // Both comparisons are strict, so a box smaller than the group in both
                    // dimensions is shown unscaled. Otherwise the smaller of the two ratios is
                    // used, which keeps the aspect and makes both sides fit. For example, with a
                    // 400x300 group and an 800x480 box, ratioWidth is 0.5, ratioHeight is 0.625,
                    // ratio is 0.5 and the preview becomes 400x240.
                    if (pBoxWidth < grpPicturePreview.Width && pBoxHeight < grpPicturePreview.Height)
                    {
                        ratio = 1;
                    }
                    else
                    {
                        ratioWidth = (decimal)grpPicturePreview.Width / (decimal)pBoxWidth;
                        ratioHeight = (decimal)grpPicturePreview.Height / (decimal)pBoxHeight;
                        if (ratioWidth < ratioHeight)
                        {
                            ratio = ratioWidth;
                        }
                        else
                        {
                            ratio = ratioHeight;
                        }
                    }
                    // The (int) cast truncates, so an 801-wide box at ratio 0.5 gives a width of
                    // 400.
                    picPicturePreview.Width = (int)((decimal)pBoxWidth * ratio);
                    picPicturePreview.Height = (int)((decimal)pBoxHeight * ratio);

                    // Centres on the scaled size, e.g. group 400 wide, preview 300 gives Left = 200 -
                    // 150 = 50. Integer division drops odd halves.
                    picPicturePreview.Left = (grpPicturePreview.Width / 2) - (picPicturePreview.Width / 2);
                    // In the 400x300 example with a 400x240 preview, Left is 200 - 200 = 0 and Top
                    // is 150 - 120 = 30.
                    picPicturePreview.Top = (grpPicturePreview.Height / 2) - (picPicturePreview.Height / 2);

                    if (SystemUtil.FileExists(pPicFullName))
                    {
                        // Image.FromStream needs its stream for the image's whole lifetime, so the
                        // image is copied into a new Bitmap before the stream is closed. The
                        // Bitmap stays usable after both are gone.
                        FileStream ms = new FileStream(pPicFullName, FileMode.Open, FileAccess.Read);
                        using (Image img = Image.FromStream(ms))
                        {
                            picPicturePreview.Image = new Bitmap(img);
                        }
                        ms.Close();
                    }
                    else
                    {
                        // A missing file shows the NoPicture resource, while the size labels and
                        // tooltips above still reflect the width and height that were passed in.
                        picPicturePreview.Image = Resources.NoPicture;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Also called directly by cmdLanguageAction_Click to refresh the display after a language
        /// definition changes.
        /// </summary>
        private void cmbPictureLanguage_ValueChanged(object sender, EventArgs e)
        {
            int selectedLanguageDefinitionIndex = -1;
            XmlCommon_Picture selectedPicture = null;

            // With no active row, or a DBNull id, selectedLanguage keeps its previous value.
            if (cmbPictureLanguage.ActiveRow != null && cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value != DBNull.Value)
            {
                selectedLanguage = (int)cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value;
            }

            // On the first visit for a type, the current picture is null and is built from the
            // original. After that, editedPicture wins whenever it exists, so changes made by
            // cmdLanguageAction_Click are what gets shown.
            switch (currentPictureType)
            {
                case ProductPicture.Info:
                    if (currentInfoPicture == null)
                    {
                        selectedPicture = new XmlCommon_Picture(originalInfoPicture);
                    }
                    else
                    {
                        if (editedPicture == null)
                        {
                            selectedPicture = currentInfoPicture;
                        }
                        else
                        {
                            selectedPicture = editedPicture;
                        }
                    }
                    break;

                case ProductPicture.Selection:
                    if (currentSelectionPicture == null)
                    {
                        selectedPicture = new XmlCommon_Picture(originalSelectionPicture);
                    }
                    else
                    {
                        if (editedPicture == null)
                        {
                            selectedPicture = currentSelectionPicture;
                        }
                        else
                        {
                            selectedPicture = editedPicture;
                        }
                    }
                    break;
            }
            // editedPicture is created once, from the first selected picture, and reused
            // afterwards. On that first pass it is a separate object from selectedPicture, so the
            // copy of the original is shown; later passes show editedPicture itself.
            if (editedPicture == null)
            {
                editedPicture = new XmlCommon_Picture(selectedPicture);
            }

            // A language id of 0 or below means no particular language and forces -1. A -1 from
            // either path means the picture's default image is used.
            if (selectedLanguage > 0)
            {
                selectedLanguageDefinitionIndex = selectedPicture.GetDefinitionIndex(selectedLanguage);
            }
            else
            {
                selectedLanguageDefinitionIndex = -1;
            }

            if (selectedLanguageDefinitionIndex == -1)
            {
                picFullName = selectedPicture.FullFileName;
                picWidth = selectedPicture.Width;
                picHeight = selectedPicture.Height;
                picSize = selectedPicture.BytesOnDisk;
                picLocation = selectedPicture.DataLocation;

                lblLanguage.Text = language_isDefault;
                cmdLanguageAction.Text = language_cmdSetDefault;

                // The button is enabled only for a real language. It shows chkAdd when no
                // definition exists and chkNo when one does, which matches the add-or-remove
                // toggle in cmdLanguageAction_Click.
                if (selectedLanguage > 0)
                {
                    cmdLanguageAction.Appearance.Image = Resources.chkAdd;
                    cmdLanguageAction.Enabled = true;
                }
                else
                {
                    cmdLanguageAction.Appearance.Image = Resources.chkAdd_Disabled;
                    cmdLanguageAction.Enabled = false;
                }
            }
            else
            {
                picFullName = selectedPicture.LanguagePictures[selectedLanguageDefinitionIndex].FullFileName;
                picWidth = selectedPicture.LanguagePictures[selectedLanguageDefinitionIndex].Width;
                picHeight = selectedPicture.LanguagePictures[selectedLanguageDefinitionIndex].Height;
                picSize = selectedPicture.LanguagePictures[selectedLanguageDefinitionIndex].BytesOnDisk;
                picLocation = selectedPicture.LanguagePictures[selectedLanguageDefinitionIndex].DataLocation;

                lblLanguage.Text = language_isSpecific;
                cmdLanguageAction.Text = language_cmdSetSpecific;

                if (selectedLanguage > 0)
                {
                    cmdLanguageAction.Appearance.Image = Resources.chkNo;
                    cmdLanguageAction.Enabled = true;
                }
                else
                {
                    cmdLanguageAction.Appearance.Image = Resources.chkNo_Disabled;
                    cmdLanguageAction.Enabled = false;
                }
            }

            // Storing the selection back makes the copy built from the original the current
            // picture, so later calls skip the copy branch.
            switch (currentPictureType)
            {
                case ProductPicture.Info:
                    currentInfoPicture = selectedPicture;
                    break;

                case ProductPicture.Selection:
                    currentSelectionPicture = selectedPicture;
                    break;
            }

            // Runs after the picture fields are set, so the preview, size labels and tooltips
            // match the chosen image.
            LoadPicturePreview(picFullName, picWidth, picHeight, picSize, picLocation);
        }

        /// <summary>
        /// Adds a definition for the selected language if it has none, or removes it if it has one.
        /// It acts only on editedPicture.
        /// </summary>
        private void cmdLanguageAction_Click(object sender, EventArgs e)
        {
            int selectedLanguageId = -1;
            string selectedLanguageName = "";
            int selectedLanguageDefinitionIndex = -1;
            string newFileName = "";

            if (editedPicture != null)
            {
                // Requires a data source, an active row and a non-DBNull id. The name cell is cast
                // straight to string.
                if (cmbPictureLanguage.DataSource != null && cmbPictureLanguage.ActiveRow != null && cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value != DBNull.Value)
                {
                    selectedLanguageId = (int)cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value;
                    selectedLanguageName = (string)cmbPictureLanguage.ActiveRow.Cells[columnName_Name].Value;

                    // For an id of 0 or below nothing changes: no flag is set and no refresh runs.
                    if (selectedLanguageId > 0)
                    {
                        selectedLanguageDefinitionIndex = editedPicture.GetDefinitionIndex(selectedLanguageId);
                        if (selectedLanguageDefinitionIndex != -1)
                        {
                            // Only the definition entry is removed from LanguagePictures.
                            editedPicture.LanguagePictures.RemoveAt(selectedLanguageDefinitionIndex);
                        }
                        else
                        {
                            // The new name comes from Name_ext plus "_" and the language name. The
                            // default file is copied under that name, and the definition then
                            // points at Path_Unpacked joined with the new name.
                            newFileName = SystemUtil.AddToFileName(editedPicture.Name_ext, "_" + selectedLanguageName);

                            SystemUtil.CopyFile(editedPicture.Path_Unpacked, editedPicture.Path_Win, newFileName, editedPicture.Name_ext, true);

                            editedPicture.AddLanguagePictureDefinition(selectedLanguageId, editedPicture.Path_Unpacked + @"\" + newFileName);
                            // The index is looked up after adding. Sizes and the thumbnail load
                            // only if the new definition is found.
                            selectedLanguageDefinitionIndex = editedPicture.GetDefinitionIndex(selectedLanguageId);
                            if (selectedLanguageDefinitionIndex != -1)
                            {
                                editedPicture.LanguagePictures[selectedLanguageDefinitionIndex].LoadSizes();
                                editedPicture.LanguagePictures[selectedLanguageDefinitionIndex].LoadThumb(true);
                            }
                        }
                        // Marks the picture type shown as edited. Nothing is set here when
                        // currentPictureType matches neither case.
                        switch (currentPictureType)
                        {
                            case ProductPicture.Info:
                                InfoPictureEdited = true;
                                break;

                            case ProductPicture.Selection:
                                SelectionPictureEdited = true;
                                break;
                        }

                        // Because editedPicture is non-null by now, the handler selects it, so the
                        // label, button and preview show the new state.
                        cmbPictureLanguage_ValueChanged(this, e);
                    }
                }
            }
        }

    }
}
