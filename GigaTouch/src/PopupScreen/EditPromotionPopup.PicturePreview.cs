/*
 * Shows a promotion picture in a popup editor and lets the user add or remove a per-language
 * version of it. cmbPictureLanguage_ValueChanged picks the default picture or the selected
 * language's picture from the working copy, sets the language label and action button, and passes
 * that picture's file, size and location to LoadPicturePreview. LoadPicturePreview checks the size
 * against pBoxWidth and pBoxHeight, scales a preview of the box size to fit grpPicturePreview, and
 * loads the image. cmdLanguageAction_Click adds or removes the language definition on
 * editedPicture and then calls the ValueChanged handler to refresh the view.
 */
using System;
using System.Data;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using GigaTouch.Localization;

namespace GigaTouch.PopupScreen
{
    public partial class EditPromotionPopup : System.Windows.Forms.UserControl
    {
        #region custom methods

        /// <summary>
        /// Returns Ok, or the code from GigaTouchGlobal.WriteException if any step throws; size
        /// labels, tooltips and preview layout follow the fields pBoxWidth and pBoxHeight.
        /// </summary>
        private GigaTouchGlobal.RetCodes LoadPicturePreview(String pPicFullName, int pPicWidth, int pPicHeight, long pPicSize, GigaTouch.GigaTouchGlobal.MMIDataLocation pPicLocation)
        {
            GigaTouchGlobal.RetCodes   r        = GigaTouchGlobal.RetCodes.Ok;
            decimal ratio_x;
            decimal ratio_y;
            decimal ratio;

            ratio_x        = 0;
            ratio_y        = 0;
            ratio          = 0;

            try
            {
                // An empty name leaves the labels and preview as they were and returns Ok.
                if (pPicFullName != "")
                {

                  // A picture whose size differs from the box in either dimension is marked in the
                  // warning colour with the same tooltip on all three controls; a match clears
                  // those tooltips.
                  if (pPicWidth != pBoxWidth || pPicHeight != pBoxHeight)
                  {
                      lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                      lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                        ultraToolTipManager1.SetUltraToolTip(picPictureSize, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Warning, "", Infragistics.Win.DefaultableBoolean.True));
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Warning, "", Infragistics.Win.DefaultableBoolean.True));
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Warning, "", Infragistics.Win.DefaultableBoolean.True));
                  }
                  else
                  {
                      lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                      lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                        ultraToolTipManager1.SetUltraToolTip(picPictureSize, null);
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, null);
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, null);
                  }

                  lblPictureSizeValue.Text = pPicWidth.ToString() + " x " + pPicHeight.ToString() + " " + LocalizationManager.GetString("Pixel");

                    lblPictureBoxSizeValue.Text = pBoxWidth.ToString() + " x " + pBoxHeight.ToString() + " " + LocalizationManager.GetString("Pixel");

                  // The box keeps its full size only if it is strictly smaller than the group in
                  // both dimensions; otherwise the smaller axis ratio is used so that the whole
                  // box fits.
                  if (pBoxWidth < grpPicturePreview.Width && pBoxHeight < grpPicturePreview.Height)
                  {
                      ratio = 1;
                  }
                  else
                  {
                        // With a 400 x 300 group and an 800 x 480 box, ratio_x is 0.5 and ratio_y
                        // is 0.625, so the ratio is 0.5.
                        ratio_x = (decimal)grpPicturePreview.Width / (decimal)pBoxWidth;
                        ratio_y = (decimal)grpPicturePreview.Height / (decimal)pBoxHeight;

                      if (ratio_x < ratio_y)
                      {
                            ratio = ratio_x;
                      }
                      else
                      {
                            ratio = ratio_y;
                      }
                  }


                    // The preview is sized from the box, not the picture, so a wrong-sized picture
                    // is shown stretched into the box shape; in the example this gives 400 x 240,
                    // placed at left 0 and top 30.
                    picPicturePreview.Width =  (int)((decimal)pBoxWidth  * ratio);
                    picPicturePreview.Height = (int)((decimal)pBoxHeight * ratio);

                    // Centering uses the scaled preview size, so the preview stays inside the
                    // group.
                    picPicturePreview.Left = grpPicturePreview.Width / 2 - (picPicturePreview.Width / 2);
                    picPicturePreview.Top = grpPicturePreview.Height / 2 - (picPicturePreview.Height / 2);

                  if (SystemUtil.FileExists(pPicFullName))
                  {
                      // The image is built from an in-memory copy of the file, which stays open with
                      // it; an exception from the read goes to the catch below.
                              picPicturePreview.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(pPicFullName)));
                  }
                  else
                  {
                      // A missing file shows the built-in NoPicture image, but the size labels
                      // still show the sizes that were passed in.
                      picPicturePreview.Image = GigaTouch.Properties.Resources.NoPicture;
                  }
                }

            }
            catch (Exception ex)
            {
                r = GigaTouchGlobal.WriteException(ex);
            }

            return r;
        }

        private void cmdLanguageAction_Click(object sender, EventArgs e)
        {
             // This local has the same name as the field that cmbPictureLanguage_ValueChanged
             // sets; only the local is used in this method.
             int    selectedLanguage        = -1;
             String language_name           = "";
             int    fileIndex               = -1;
             string newFileName             = "";

            // A row with a null Id does nothing, as does a combo that is not yet bound.
            if (editedPicture  != null
              && cmbPictureLanguage.DataSource != null
              && cmbPictureLanguage.ActiveRow != null
              && cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value != DBNull.Value )
            {
                selectedLanguage = (int)cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value;
                language_name    = (string)cmbPictureLanguage.ActiveRow.Cells[columnName_Name].Value;
                // Language ids of 0 or less stand for the default picture, which cannot be
                // toggled.
                if (selectedLanguage > 0)
                {
                   fileIndex = editedPicture.GetDefinitionIndex(selectedLanguage);
                   if (fileIndex != -1)
                   {
                       // An existing language picture is removed, so the language falls back to
                       // the default picture.
                       editedPicture.LanguagePictures.RemoveAt(fileIndex);
                   }
                   else
                   {
                       // The new file name adds "_" and the language name to Name_ext.
                       newFileName = SystemUtil.AddToFileName(editedPicture.Name_ext, "_" + language_name);

                       SystemUtil.CopyFile(
                           editedPicture.Path_Unpacked,
                           editedPicture.Path_Win,
                           newFileName,
                           editedPicture.Name_ext,
                           true);

                       // The definition's path joins Path_Unpacked and the new file name with a
                       // backslash.
                       editedPicture.AddLanguagePictureDefinition(selectedLanguage, editedPicture.Path_Unpacked + @"\" + newFileName);

                       // The index is looked up again after the add, and sizes and thumbnail are
                       // loaded only if the definition is now found.
                       fileIndex = editedPicture.GetDefinitionIndex(selectedLanguage);
                       if (fileIndex != -1)
                       {
                           editedPicture.LanguagePictures[fileIndex].LoadSizes();
                           editedPicture.LanguagePictures[fileIndex].LoadThumb(true);
                       }
                   }



                    // Both branches mark the pictures as changed.
                    PicturesEdited = true;

                    // Rerunning the selection handler rebuilds the label, the button and the
                    // preview from the changed editedPicture.
                    cmbPictureLanguage_ValueChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Refreshes the preview and the language controls for the language in the combo's active
        /// row.
        /// </summary>
        private void cmbPictureLanguage_ValueChanged(object sender, EventArgs e)
        {
            int    fileIndex               = -1;

            // Without a valid active row, the last selected language stays in effect.
            if (cmbPictureLanguage.ActiveRow != null
                && cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value != DBNull.Value)
            {
                selectedLanguage = (int)cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value;
            }

            // The first call makes a copy of originalPicture and an edit copy of that copy; on
            // later calls currentPicture becomes the same object as editedPicture, so edits show
            // in the preview.
            if (currentPicture == null)
            {
                currentPicture = new GigaTouch.XmlConversion.XmlCommon_Picture(originalPicture);
            }

            if (editedPicture == null)
            {
                editedPicture = new GigaTouch.XmlConversion.XmlCommon_Picture(currentPicture);
            }
            else
            {
                currentPicture = editedPicture;
            }

            if (selectedLanguage > 0)
            {
                fileIndex = currentPicture.GetDefinitionIndex(selectedLanguage);
            }
            else
            {
                fileIndex = -1;
            }
            
            // -1 means the selected language has no picture of its own, so the default picture is
            // shown.
            if (fileIndex == -1)
            {
                picFullName = currentPicture.FullFileName;
                picWidth = currentPicture.Width;
                picHeight = currentPicture.Height;
                picSize = currentPicture.BytesOnDisk;
                picLocation = currentPicture.DataLocation;
                lblLanguage.Text = language_isDefault;
                cmdLanguageAction.Text = language_cmdSetDefault;

                // The button offers to add a language picture only when a real language is
                // selected.
                if (selectedLanguage > 0)
                {
                    cmdLanguageAction.Appearance.Image = GigaTouch.Properties.Resources.chkAdd;
                    cmdLanguageAction.Enabled = true;
                }
                else
                {
                    cmdLanguageAction.Appearance.Image = GigaTouch.Properties.Resources.chkAdd_Disabled;
                    cmdLanguageAction.Enabled = false;
                }
            }
            else
            {
                picFullName = currentPicture.LanguagePictures[fileIndex].FullFileName;
                picWidth = currentPicture.LanguagePictures[fileIndex].Width;
                picHeight = currentPicture.LanguagePictures[fileIndex].Height;
                picSize = currentPicture.LanguagePictures[fileIndex].BytesOnDisk;
                picLocation = currentPicture.LanguagePictures[fileIndex].DataLocation;
                lblLanguage.Text = language_isSpecific;
                cmdLanguageAction.Text = language_cmdSetSpecific;

                // Here the button offers removal of the language picture, again only for a real
                // language.
                if (selectedLanguage > 0)
                {
                    cmdLanguageAction.Appearance.Image = GigaTouch.Properties.Resources.chkNo;
                    cmdLanguageAction.Enabled = true;
                }
                else
                {
                    cmdLanguageAction.Appearance.Image = GigaTouch.Properties.Resources.chkNo_Disabled;
                    cmdLanguageAction.Enabled = false;
                }
            }

            // The return code is not checked here; errors were already passed to WriteException.
            LoadPicturePreview(picFullName, picWidth, picHeight, picSize, picLocation);
        }

        #endregion
    }
}
