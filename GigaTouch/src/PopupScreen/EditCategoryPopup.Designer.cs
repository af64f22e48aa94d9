using System;

namespace GigaTouch.PopupScreen
{
    partial class EditCategoryPopup
    {
        #region Private Methods
        private GigaTouchGlobal.RetCodes LoadPicturePreview(string pPicFullName, int pPicWidth, int pPicHeight, long pPicSize, GigaTouchGlobal.MMIDataLocation pPicLocation)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            decimal pwidthRatio = 0;
            decimal pheightRatio = 0;
            decimal zoomFactor = 0;

            try
            {
                if (pPicFullName != "")
                {
                    if (pPicWidth != pBoxWidth || pPicHeight != pBoxHeight)
                    {
                        lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                        lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;

                        ultraToolTipManager1.SetUltraToolTip(picPictureSize, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(GigaTouch.Localization.LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Warning, "", Infragistics.Win.DefaultableBoolean.True));
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(GigaTouch.Localization.LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Warning, "", Infragistics.Win.DefaultableBoolean.True));
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(GigaTouch.Localization.LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Warning, "", Infragistics.Win.DefaultableBoolean.True));
                    }
                    else
                    {
                        lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                        lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;

                        ultraToolTipManager1.SetUltraToolTip(picPictureSize, null);
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, null);
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, null);
                    }
                    lblPictureSizeValue.Text = pPicWidth.ToString() + " x " + pPicHeight.ToString() + " " + GigaTouch.Localization.LocalizationManager.GetString("Pixel");
                    lblPictureBoxSizeValue.Text = pBoxWidth.ToString() + " x " + pBoxHeight.ToString() + " " + GigaTouch.Localization.LocalizationManager.GetString("Pixel");
                    
                    // Eventualmente rimpiccolisce l'immagine
                    if (pBoxWidth < grpPicturePreview.Width && pBoxHeight < grpPicturePreview.Height)
                    {
                        zoomFactor = 1;
                    }
                    else
                    {
                        pwidthRatio = (decimal)grpPicturePreview.Width / (decimal)pBoxWidth;
                        pheightRatio = (decimal)grpPicturePreview.Height / (decimal)pBoxHeight;

                        if (pwidthRatio < pheightRatio)
                        {
                            zoomFactor = pwidthRatio;
                        }
                        else
                        {
                            zoomFactor = pheightRatio;
                        }
                    }
                    picPicturePreview.Width = (int) (pBoxWidth * zoomFactor);
                    picPicturePreview.Height = (int) (pBoxHeight * zoomFactor);
                    picPicturePreview.Left = grpPicturePreview.Width / 2 - picPicturePreview.Width / 2;
                    picPicturePreview.Top = grpPicturePreview.Height / 2 - picPicturePreview.Height / 2;
                    

                    if (SystemUtil.FileExists(pPicFullName))
                    {
                        // Carica l'immagine senza restare lockato - riferimento: http://support.microsoft.com/kb/555018/it
                        System.IO.FileStream fs = new System.IO.FileStream(pPicFullName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        using (System.Drawing.Image loaded = System.Drawing.Image.FromStream(fs))
                        {
                            picPicturePreview.Image = new System.Drawing.Bitmap(loaded);
                        }
                        fs.Close();
                    }
                    else
                    {
                        picPicturePreview.Image = Properties.Resources.NoPicture; 
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        #endregion
        #region Component Designer generated code Events

        private void cmdLanguageAction_Click(object sender, EventArgs e)
        {
            int selection_id = -1;
            string selection_name = "";
            int definitionIndex = -1;
            string fileName = "";

            if (editedPicture != null)
            {
                if (cmbPictureLanguage.DataSource != null)
                {
                    if (cmbPictureLanguage.ActiveRow != null && cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value != DBNull.Value)
                    {
                        selection_id = (int)cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value;
                        selection_name = (string)cmbPictureLanguage.ActiveRow.Cells[columnName_Name].Value;

                        if (selection_id > 0)
                        {
                            definitionIndex = editedPicture.GetDefinitionIndex(selection_id);

                            if (definitionIndex != -1)
                            {
                                // Rimuove l'immagine per la lingua
                                editedPicture.LanguagePictures.RemoveAt(definitionIndex);
                            }
                            else
                            {
                                // Aggiunge il file per la lingua
                                fileName = SystemUtil.AddToFileName(editedPicture.Name_ext, "_" + selection_name);
                                SystemUtil.CopyFile(editedPicture.Path_Unpacked, editedPicture.Path_Win, fileName, editedPicture.Name_ext, true); // Sovrascrive
                                editedPicture.AddLanguagePictureDefinition(selection_id, editedPicture.Path_Unpacked + "\\" + fileName);
                                definitionIndex = editedPicture.GetDefinitionIndex(selection_id);
                                if (definitionIndex != -1)
                                {
                            editedPicture.LanguagePictures[definitionIndex].LoadSizes();
                            editedPicture.LanguagePictures[definitionIndex].LoadThumb(true);
                        }
                            }

                            PicturesEdited = true;

                            cmbPictureLanguage_ValueChanged(this, e);
                        }
                    }
                }
            }




        }

        private void cmbPictureLanguage_ValueChanged(object sender, EventArgs e)
        {
            int definitionIndex = -1;

            if (cmbPictureLanguage.ActiveRow != null && cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value != DBNull.Value)
            {
                selectedLanguage = (int)cmbPictureLanguage.ActiveRow.Cells[columnName_Id].Value;
            }

            // Prende i dati DALL'ORIGINALE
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
                definitionIndex = currentPicture.GetDefinitionIndex(selectedLanguage);
            }
            else
            {
                definitionIndex = -1;
            }



            if (definitionIndex == -1)
            {
                picFullName = currentPicture.FullFileName;
                picWidth = currentPicture.Width;
                picHeight = currentPicture.Height;
                picSize = currentPicture.BytesOnDisk;
                picLocation = currentPicture.DataLocation;

                lblLanguage.Text = language_isDefault;
                cmdLanguageAction.Text = language_cmdSetDefault;
                if (selectedLanguage > 0)
                {
                    cmdLanguageAction.Appearance.Image = Properties.Resources.chkAdd;
                    cmdLanguageAction.Enabled = true;
            }
            else
            {
                    cmdLanguageAction.Appearance.Image = Properties.Resources.chkAdd_Disabled;
                    cmdLanguageAction.Enabled = false;
                }

            }
            else
            {
                picFullName = currentPicture.LanguagePictures[definitionIndex].FullFileName;
                picWidth = currentPicture.LanguagePictures[definitionIndex].Width;
                picHeight = currentPicture.LanguagePictures[definitionIndex].Height;
                picSize = currentPicture.LanguagePictures[definitionIndex].BytesOnDisk;
                picLocation = currentPicture.LanguagePictures[definitionIndex].DataLocation;

                lblLanguage.Text = language_isSpecific;
                cmdLanguageAction.Text = language_cmdSetSpecific;
                if (selectedLanguage > 0)
                {
                    cmdLanguageAction.Appearance.Image = Properties.Resources.chkNo;
                    cmdLanguageAction.Enabled = true;
                }
                else
                {
                    cmdLanguageAction.Appearance.Image = Properties.Resources.chkNo_Disabled;
                    cmdLanguageAction.Enabled = false;
                }
            }

            // Carica l'immagine della lingua desiderata
            LoadPicturePreview(picFullName, picWidth, picHeight, picSize, picLocation);



        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
