/*
 * Lets the user replace a product's selection or info picture from inside the edit popup. Opening
 * the panel (cmdSelectionPicture_Click or cmdInfoPicture_Click) sets currentPictureType, the
 * target box size in pBoxWidth/pBoxHeight, selectedLanguage and the cached pic* values, then shows
 * grpPictureEdit. Clicking the preview runs ChangePicture, which lets the user pick a file, checks
 * memory and dimensions, copies the file under a unique name into the unpacked folder and marks
 * editedPicture or one of its language entries as edited. Confirm moves the edited names into the
 * current picture and refreshes its button thumbnail and flag. Cancel drops editedPicture. The
 * shared initializing flag keeps every handler here idle while ChangePicture runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using GigaTouch.Localization;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.XmlConversion;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;

namespace GigaTouch.PopupScreen
{
    public partial class EditProductPopup
    {
        #region PrivateMethods

        #region Picture edit

        /// <summary>
        /// Runs as a staged pipeline on retCode. Each block runs only while retCode is still Ok, so
        /// the first failure skips all later stages and goes straight to the closing switch. The
        /// returned code is what the caller gets; the click handlers in this file ignore it because
        /// this method reports its own errors.
        /// </summary>
        private RetCodes ChangePicture()
        {
            RetCodes      retCode          = RetCodes.Ok;
            List<string>  customMessage    = null;
            DialogResult  uiResult         = DialogResult.None;
            string        importPath       = "";
            MediaType     filter           = MediaType.None;
            MMIDataLocation newDataLocation = MMIDataLocation.Unknown;
            string errorMessage = "";
            string fileName_no_ext = "";
            string sourceFileName_ext = "";
            string uniqueFileName_ext = "";
            string fileExtension = "";
            string srcFolder = "";
            long currentFileSize = 0;
            long selectedFileSize = 0;
            decimal sizeFormatted = 0;
            string metric = "B";
            bool fileExists = false;

            if (initializing == false)
            {
                initializing = true;

                // A tolerance of 0.2 is passed to CheckSizes as a float. The message multiplies it
                // by 100, so it reads ±20%.
                Decimal tolerancePercentage_default = (Decimal)0.2;

                int editWidth = 0;
                int editHeight = 0;
                // The value -1 means no language entry was found, so the base picture receives the
                // new file.
                int index = -1;

                try
                {
                    // The file browser starts at the last picture import path, with its folder
                    // opened and its file name (without extension) preselected.
                    importPath = Program.UserConfig.LastPictureImportPath;
                    fileName_no_ext = SystemUtil.GetFileName_noExt(importPath);
                    srcFolder = SystemUtil.GetFolderPath(importPath);

                    filter = MediaType.Picture;

                    // The list is limited to AllowedDatabasePictureFormat. On return, importPath
                    // is overwritten with the chosen file.
                    retCode = GTGlobal.PopupManager.ShowExplorerPopup(ParentForm,
                      LocalizationManager.GetString("ChoosePicture"),
                      srcFolder,
                      fileName_no_ext,
                      AllowedDatabasePictureFormat(),
                      true,
                      out uiResult,
                      out importPath,
                      ref filter);

                    // A cancelled dialog overrides whatever code the popup returned.
                    // OperationCancelled is silent in the closing switch.
                    if (uiResult == DialogResult.Cancel)
                    {
                        retCode = RetCodes.OperationCancelled;
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        fileName_no_ext = SystemUtil.GetFileName_noExt(importPath);
                        srcFolder = SystemUtil.GetFolderPath(importPath);

                        // The dot is trimmed and then added back, so the extension always has
                        // exactly one leading dot: both "png" and ".png" become ".png".
                        fileExtension = "." + SystemUtil.GetFileExtension(importPath).TrimStart('.');
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // This is the chosen file's name inside srcFolder. It is used later both
                        // as the copy source name and as the base for the unique target name.
                        sourceFileName_ext = fileName_no_ext + fileExtension;

                        // If the file is missing, the result is PictureNotFound, which the default
                        // branch of the closing switch reports.
                        SystemUtil.LoadFileSize(importPath, out fileExists, out selectedFileSize, out sizeFormatted, out metric);

                        if (fileExists == false)
                        {
                            retCode = RetCodes.PictureNotFound;
                        }
                    }

                    // The memory check runs only in package mode. It uses picLocation and picSize,
                    // which the opening handler cached from the picture being replaced.
                    if (retCode == RetCodes.Ok && !isDatabaseGT)
                    {
                        newDataLocation = picLocation;
                        currentFileSize = picSize;
                        // The check applies only when the target memory (SD card or flash) has a
                        // capacity above zero. Any other location, or a capacity of zero, skips
                        // it.
                        if ((newDataLocation == MMIDataLocation.SDCard && CurrentPackage.SDCardSize > 0) ||
                            (newDataLocation == MMIDataLocation.FlashMemory && CurrentPackage.FlashSize > 0))
                        {
                            // A file that is no larger than the current one cannot need more
                            // space, so only growth is checked.
                            if (selectedFileSize > currentFileSize)
                            {
                                // Free space after the swap is free + currentFileSize -
                                // selectedFileSize, and it must stay at least 100 bytes. Example:
                                // free 1000, current 200, selected 1150 gives 50, which is below
                                // 100, so the result is FileTooLarge. Selected 1100 gives exactly
                                // 100 and passes.
                                if ((newDataLocation == MMIDataLocation.SDCard && (CurrentPackage.ReviewPackage.GetFreeSizeSD(CurrentPackage.SDCardSize) + currentFileSize - selectedFileSize < 100)) ||
                                    (newDataLocation == MMIDataLocation.FlashMemory && (CurrentPackage.ReviewPackage.GetFreeSizeFlash(CurrentPackage.FlashSize) + currentFileSize - selectedFileSize < 100)))
                                {
                                    retCode = RetCodes.FileTooLarge;
                                    customMessage    = new List<string>();
                                    // The message is shown right here. Leaving this block, retCode
                                    // is therefore either Ok or FailButMessageAlreadyShown, never
                                    // FileTooLarge.
                                    customMessage.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                    customMessage.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);

                                    if (newDataLocation == MMIDataLocation.SDCard)
                                    {
                                        // The new size is compared with the space the old file
                                        // would free up (free + current), which is the same sum
                                        // used in the test above.
                                        customMessage.Add(LocalizationManager.GetString("NewContentSize") + " " + selectedFileSize + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (CurrentPackage.ReviewPackage.GetFreeSizeSD(CurrentPackage.SDCardSize) + currentFileSize).ToString() + " Bytes");
                                    }

                                    if (newDataLocation == MMIDataLocation.FlashMemory)
                                    {
                                        customMessage.Add(LocalizationManager.GetString("NewContentSize") + " " + selectedFileSize + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (CurrentPackage.ReviewPackage.GetFreeSizeFlash(CurrentPackage.FlashSize) + currentFileSize).ToString() + " Bytes");
                                    }

                                    GTGlobal.PopupManager.ShowMessagePopup(ParentForm, "", customMessage, true);

                                    // With AllowOversizeEdit set, the user continues after the
                                    // warning. Otherwise, FailButMessageAlreadyShown stops the
                                    // pipeline without showing a second popup.
                                    if (Program.UserConfig.AllowOversizeEdit)
                                    {
                                        retCode = RetCodes.Ok;
                                    }
                                    else
                                    {
                                        retCode = RetCodes.FailButMessageAlreadyShown;
                                    }
                                }
                            }
                        }
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // Because && binds tighter than ||, this tests the package's product
                        // machine type in package mode or the default machine type in database
                        // mode. The dimension check runs only if that machine type uses the design
                        // sizes filter.
                        if (!isDatabaseGT && GTGlobal.VersionManager.MachineTypeUsesDesignSizesFilter(CurrentPackage.Database.ProductMachineType) ||
                            isDatabaseGT && GTGlobal.VersionManager.MachineTypeUsesDesignSizesFilter(LocalDatabase.Database.DefaultMachineType))
                        {
                            int newWidth = 0;
                            int newHeight = 0;
                            // The image is opened only to read its width and height. The using
                            // block disposes it, which releases the file lock that Image.FromFile
                            // holds, before the file is copied.
                            using (System.Drawing.Image newImage = System.Drawing.Image.FromFile(importPath))
                            {
                                newWidth = newImage.Width;
                                newHeight = newImage.Height;
                            }
                            // CheckSizes compares the new dimensions with pBoxWidth/pBoxHeight
                            // within the 20% tolerance. Any result other than Ok becomes the
                            // message built below.
                            retCode = GigaTouchGlobal.CheckSizes(pBoxWidth, pBoxHeight, (float)tolerancePercentage_default, newWidth, newHeight);

                            if (retCode != RetCodes.Ok)
                            {
                                customMessage = new List<string>();
                                customMessage.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                customMessage.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);

                                // The detail line reads, for example, "800x600 Pixels / 1024x768
                                // Pixels ±20%", with the localized labels in between.
                                customMessage.Add(LocalizationManager.GetString("NewContentDimension") + " " + newWidth.ToString() + "x" + newHeight.ToString() + " Pixels / " +
                                    LocalizationManager.GetString("AvailableDimension") + " " + pBoxWidth + "x" + pBoxHeight + " Pixels " +
                                    LocalizationManager.GetString("Tolerance") + " ±" + (((float)tolerancePercentage_default) * 100).ToString() + "%");

                                GTGlobal.PopupManager.ShowMessagePopup(ParentForm, "", customMessage, true);
                                // The message is already on screen, so the closing switch must not
                                // show a second one.
                                retCode = RetCodes.FailButMessageAlreadyShown;
                            }
                        }
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // A language entry is looked up only for a positive selectedLanguage. If
                        // there is none, or GetDefinitionIndex returns -1, the base picture is
                        // edited instead.
                        if (selectedLanguage > 0)
                        {
                            index = editedPicture.GetDefinitionIndex(selectedLanguage);
                        }

                        if (index == -1)
                        {
                            // The unique name is chosen inside the destination folder
                            // Path_Unpacked, so an existing file there keeps its name. The copy
                            // goes from srcFolder/sourceFileName_ext to
                            // Path_Unpacked/uniqueFileName_ext.
                            uniqueFileName_ext = SystemUtil.GetUniqueFileName(editedPicture.Path_Unpacked, sourceFileName_ext);
                            editedPicture.FileLocation = MediaLocation.Unpacked;
                            SystemUtil.CopyFile(editedPicture.Path_Unpacked, srcFolder, uniqueFileName_ext, sourceFileName_ext, true);
                            // Name_ext takes the unique name of the copied file.
                            editedPicture.Name_ext = uniqueFileName_ext;
                            
                            // Edited is the flag cmdConfirmPictureEdit_Click looks for. LoadSizes
                            // and LoadThumb re-read width, height and thumbnail from the copied
                            // file, and those values feed editWidth/editHeight and the preview.
                            editedPicture.Edited = true;
                            editedPicture.LoadSizes();
                            editedPicture.LoadThumb(true);
                            picPicturePreview.Image = editedPicture.Thumb;
                            editWidth  = editedPicture.Width;
                            editHeight = editedPicture.Height;
                        }
                        else
                        {
                            // These are the same steps as the base branch, applied to the language
                            // entry at index.
                            uniqueFileName_ext = SystemUtil.GetUniqueFileName(editedPicture.LanguagePictures[index].Path_Unpacked, sourceFileName_ext);
                            editedPicture.LanguagePictures[index].FileLocation = MediaLocation.Unpacked;
                            SystemUtil.CopyFile(editedPicture.LanguagePictures[index].Path_Unpacked, srcFolder, uniqueFileName_ext, sourceFileName_ext, true);
                            editedPicture.LanguagePictures[index].Name_ext = uniqueFileName_ext;

                            editedPicture.LanguagePictures[index].Edited = true;
                            editedPicture.LanguagePictures[index].LoadSizes();
                            editedPicture.LanguagePictures[index].LoadThumb(true);
                            picPicturePreview.Image = editedPicture.LanguagePictures[index].Thumb;
                            editWidth  = editedPicture.LanguagePictures[index].Width;
                            editHeight = editedPicture.LanguagePictures[index].Height;
                        }

                        //Warning: wrong picture resolution for the actual sceens
                        if (editWidth != pBoxWidth || editHeight != pBoxHeight)
                        {
                            // This check wants an exact size match. A picture that passed the ±20%
                            // tolerance check above can still get the invalid colour and warning
                            // tooltips here.
                            lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                            lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;

                            ultraToolTipManager1.SetUltraToolTip(picPictureSize, new UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), ToolTipImage.Warning, "", DefaultableBoolean.True));
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, new UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), ToolTipImage.Warning, "", DefaultableBoolean.True));
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, new UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), ToolTipImage.Warning, "", DefaultableBoolean.True));
                        }
                        else
                        {
                            lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;

                            // Passing null removes the tooltips, which clears a warning left over
                            // from an earlier choice in the same panel.
                            ultraToolTipManager1.SetUltraToolTip(picPictureSize, null);
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, null);
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, null);
                        }

                        // The text reads, for example, "1024 x 768 Pixel".
                        lblPictureSizeValue.Text = editWidth.ToString() + " x " + editHeight.ToString() + " " + LocalizationManager.GetString("Pixel");

                        // The preview gets the new file name and dimensions, but the byte size and
                        // location of the picture being replaced.
                        LoadPicturePreview(editedPicture.FullFileName, editWidth, editHeight, picSize, picLocation);
                    }
                }
                catch (Exception ex)
                {
                    // An exception becomes the code returned by WriteException. That code reaches
                    // the default branch below, so it is reported to the user.
                    retCode = GigaTouchGlobal.WriteException(ex);
                }

                // Ok, OperationCancelled and FailButMessageAlreadyShown are silent. Any other
                // code, such as PictureNotFound, gets a popup titled with cmdName_ImageChange.
                switch (retCode)
                {
                    case RetCodes.Ok: break;
                    case RetCodes.OperationCancelled: break;
                    case RetCodes.FailButMessageAlreadyShown: break;
                    default:
                        customMessage    = new List<string>();
                        customMessage.Add(LocalizationManager.GetString("DatabaseSaveProblems") + "." + System.Environment.NewLine);
                        customMessage.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        customMessage.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);

                        // For FileTooLarge, the memory figures are repeated. newDataLocation is
                        // still Unknown in database mode, so no figures are added there.
                        if (retCode == RetCodes.FileTooLarge)
                        {
                            if (newDataLocation == MMIDataLocation.SDCard)
                            {
                                customMessage.Add(LocalizationManager.GetString("NewContentSize") + " " + selectedFileSize + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (CurrentPackage.ReviewPackage.GetFreeSizeSD(CurrentPackage.SDCardSize) + currentFileSize).ToString() + " Bytes");
                            }

                            if (newDataLocation == MMIDataLocation.FlashMemory)
                            {
                                customMessage.Add(LocalizationManager.GetString("NewContentSize") + " " + selectedFileSize + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (CurrentPackage.ReviewPackage.GetFreeSizeFlash(CurrentPackage.FlashSize) + currentFileSize).ToString() + " Bytes");
                            }
                        }

                        // The method then returns the popup's result instead of the error code
                        // that caused the message.
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(ParentForm, LocalizationManager.GetString("cmdName_ImageChange"), customMessage, true);
                        break;
                }
            }

            // Clearing the flag here lets the other handlers react to clicks again.
            initializing = false;
            return retCode;
        }

        /// <summary>
        /// Three controls (the preview image, its group and its button) all start the same file
        /// choice. The return value is dropped because ChangePicture shows its own messages.
        /// </summary>
        private void picPicturePreview_Click(object sender, EventArgs e)
        {
            ChangePicture();
        }
        private void grpPicturePreview_Click(object sender, EventArgs e)
        {
            ChangePicture();
        }
        private void cmdPicturePreview_Click(object sender, EventArgs e)
        {
            ChangePicture();
        }

        /// <summary>
        /// Applies editedPicture to the current picture of the selected type. If currentPictureType
        /// is neither Selection nor Info, currentPicture stays null, nothing changes and the panel
        /// stays open.
        /// </summary>
        private void cmdConfirmPictureEdit_Click(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;
            int index = -1;
            int languageId = -1;
            XmlCommon_Picture currentPicture = null;

            try
            {
                if (initializing == false)
                {
                    switch (currentPictureType)
                    {
                        case ProductPicture.Selection: currentPicture = currentSelectionPicture; break;
                        case ProductPicture.Info: currentPicture = currentInfoPicture; break;
                        default: currentPicture = null; break;
                    }

                    if (currentPicture != null)
                    {
                        // Only an edited base picture is copied over. It takes the unique name
                        // from ChangePicture, reloads sizes and thumbnail from that file, and sets
                        // both Edited and the per-type flag (SelectionPictureEdited or
                        // InfoPictureEdited), which outlives this panel.
                        if (editedPicture.Edited)
                        {
                            editedPicture.Edited = false;
                            if (retCode == RetCodes.Ok)
                            {
                                currentPicture.FileLocation = MediaLocation.Unpacked;
                                currentPicture.Name_ext = editedPicture.Name_ext;

                                currentPicture.LoadSizes();
                                currentPicture.LoadThumb(true);

                                currentPicture.Edited = true;
                                switch (currentPictureType)
                                {
                                    case ProductPicture.Selection: SelectionPictureEdited = true; break;
                                    case ProductPicture.Info: InfoPictureEdited = true; break;
                                }
                            }
                            else
                            {
                                cmdCancelPictureEdit_Click(sender, e);
                            }
                        }
                        if (editedPicture.LanguagePictures != null)
                        {
                            // Language entries are paired by position i in both lists.
                            // currentPicture.LanguagePictures must therefore hold at least as many
                            // entries as editedPicture's, in the same order.
                            for (int i = 0; i < editedPicture.LanguagePictures.Count; i++)
                            {
                                if (editedPicture.LanguagePictures[i].Edited)
                                {
                                    editedPicture.LanguagePictures[i].Edited = false;
                                    if (retCode == RetCodes.Ok)
                                    {
                                        currentPicture.LanguagePictures[i].FileLocation = MediaLocation.Unpacked;
                                        // The path is rebuilt from the edited entry's folder plus
                                        // the edited entry's name, with backslashes turned into
                                        // forward slashes.
                                        currentPicture.LanguagePictures[i].RelativeFileName = SystemUtil.GetFilePath(editedPicture.LanguagePictures[i].RelativeFileName).Replace("\\", "/") + "/" + editedPicture.LanguagePictures[i].Name_ext;

                                        currentPicture.LanguagePictures[i].LoadSizes();
                                        currentPicture.LanguagePictures[i].LoadThumb(true);

                                        currentPicture.LanguagePictures[i].Edited = true;
                                        switch (currentPictureType)
                                        {
                                            case ProductPicture.Selection: SelectionPictureEdited = true; break;
                                            case ProductPicture.Info: InfoPictureEdited = true; break;
                                        }
                                    }
                                    else
                                    {
                                        cmdCancelPictureEdit_Click(sender, e);
                                    }
                                }
                            }
                        }

                        // The current language of the database or package is the default. The flag
                        // shows this language when the picture has no language entries.
                        if (isDatabaseGT)
                        {
                            languageId = LocalDatabase.CurrentLanguageId;
                        }
                        else
                        {
                            languageId = CurrentPackage.CurrentLanguageId;
                        }

                        if (currentPicture.LanguagePictures != null)
                        {
                            // GetDefinitionIndex also returns, through its out argument, the
                            // language id that is used for the flag, replacing the default above.
                            index = currentPicture.GetDefinitionIndex(selectedLanguage, out languageId);
                        }

                        // The picture's button shows the thumbnail of the matching language entry
                        // if one was found, and the base thumbnail otherwise. The flag comes from
                        // LocalDatabase or CurrentPackage, depending on the mode.
                        switch (currentPictureType)
                        {
                            case ProductPicture.Selection:
                                if (index != -1)
                                {
                                    cmdSelectionPicture.Appearance.Image = currentPicture.LanguagePictures[index].Thumb;
                                }
                                else
                                {
                                    cmdSelectionPicture.Appearance.Image = currentPicture.Thumb;
                                }

                                if (isDatabaseGT)
                                {
                                    picSelectionFlag.Image = LocalDatabase.GetLanguageFlag(languageId);
                                }
                                else
                                {
                                    picSelectionFlag.Image = CurrentPackage.GetLanguageFlag(languageId);
                                }
                                break;
                            case ProductPicture.Info:
                                if (index != -1)
                                {
                                    cmdInfoPicture.Appearance.Image = currentPicture.LanguagePictures[index].Thumb;
                                }
                                else
                                {
                                    cmdInfoPicture.Appearance.Image = currentPicture.Thumb;
                                }

                                if (isDatabaseGT)
                                {
                                    picInfoFlag.Image = LocalDatabase.GetLanguageFlag(languageId);
                                }
                                else
                                {
                                    picInfoFlag.Image = CurrentPackage.GetLanguageFlag(languageId);
                                }
                                break;
                        }

                        // Closing works like cmdCancelPictureEdit_Click, except that
                        // currentPictureType is kept and grpPriceEdit is not touched. The preview
                        // falls back to the NoPicture resource, and grpBack is re-enabled only for
                        // products that are not read-only.
                        editedPicture = null;
                        picPicturePreview.Image = global::GigaTouch.Properties.Resources.NoPicture;

                        grpBack.Enabled = !product.ReadOnly;
                        grpMessageEdit.Visible  = false;
                        grpPictureEdit.Visible  = false;

                        CheckConfirmability();
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Discards editedPicture and resets currentPictureType to None. The current pictures and
        /// their Edited flags are left as they are, so edits confirmed earlier remain. Files
        /// already copied by ChangePicture are not deleted here.
        /// </summary>
        private void cmdCancelPictureEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (initializing == false)
                {
                    currentPictureType = ProductPicture.None;

                    grpBack.Enabled = !product.ReadOnly;
                    grpMessageEdit.Visible = false;
                    grpPriceEdit.Visible = false;

                    editedPicture = null;

                    grpPictureEdit.Visible = false;

                    CheckConfirmability();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Opens the panel for the selection picture. It sets the state ChangePicture relies on:
        /// the selection box size as the target dimensions, and the current language as
        /// selectedLanguage.
        /// </summary>
        private void cmdSelectionPicture_Click(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;
            DataTable table = null;

            try
            {
                if (initializing == false)
                {
                    currentPictureType = ProductPicture.Selection;

                    if (isDatabaseGT)
                    {
                        pBoxWidth = LocalDatabase.Database.DefaultMachine.SelectionPictureBoxWidth;
                        pBoxHeight = LocalDatabase.Database.DefaultMachine.SelectionPictureBoxHeight;

                        selectedLanguage = LocalDatabase.CurrentLanguageId;
                    }
                    else
                    {
                        pBoxWidth = CurrentPackage.Database.Products.SelectionPictureBoxWidth;
                        pBoxHeight = CurrentPackage.Database.Products.SelectionPictureBoxHeight;

                        selectedLanguage = CurrentPackage.Database.CurrentLanguageId;
                    }

                    // Database mode always offers the language table. Package mode offers it only
                    // when the product structure version manages language pictures. A null table
                    // means one picture with no per-language entries.
                    if (isDatabaseGT)
                    {
                        table = LocalDatabase.LanguageTable;
                    }
                    else
                    {
                        if (GTGlobal.VersionManager.ProductVersionManagesLanguagePictures(CurrentPackage.Database.ProductStructureVersion))
                        {
                            table = CurrentPackage.LanguageTable;
                        }
                    }

                    if (table != null)
                    {
                        // The language combo is bound, shown and formatted. The loop then looks
                        // for the row whose id column equals selectedLanguage.
                        cmbPictureLanguage.DataSource = table;
                        cmbPictureLanguage.DataBind();

                        grpPictureLanguage.Visible = true;

                        FormatCombo(cmbPictureLanguage);

                        for (int i = 0; i < cmbPictureLanguage.Rows.Count; i++)
                        {
                            if ((int)cmbPictureLanguage.Rows[i].Cells[columnName_Id].Value == selectedLanguage)
                            {
                                // If the matching row is already active, the value-changed handler
                                // is called directly; otherwise the row is activated. Either way
                                // that language gets loaded. If no row matches, nothing is
                                // activated. This branch does not build editedPicture itself.
                                if (cmbPictureLanguage.Rows[i].IsActiveRow)
                                {
                                    cmbPictureLanguage_ValueChanged(this, null);
                                }
                                else
                                {
                                    cmbPictureLanguage.Rows[i].Activate();
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        grpPictureLanguage.Visible = false;

                        // currentSelectionPicture is built from originalSelectionPicture only the
                        // first time, and later openings reuse it, so confirmed changes carry
                        // over. editedPicture is rebuilt from it every time the panel opens.
                        if (currentSelectionPicture == null)
                        {
                            currentSelectionPicture = new XmlCommon_Picture(originalSelectionPicture);
                        }
                        editedPicture = new XmlCommon_Picture(currentSelectionPicture);
                        // These fields cache the current picture's file name, dimensions, bytes on
                        // disk and data location. ChangePicture later uses picSize and picLocation
                        // for the memory check and the preview.
                        picFullName = currentSelectionPicture.FullFileName;
                        picWidth = currentSelectionPicture.Width;
                        picHeight = currentSelectionPicture.Height;
                        picSize = currentSelectionPicture.BytesOnDisk;
                        picLocation = currentSelectionPicture.DataLocation;

                        LoadPicturePreview(picFullName, picWidth, picHeight, picSize, picLocation);
                    }

                    picPicturePreview.Visible = true;

                    if (retCode == RetCodes.Ok)
                    {
                        lblPictureEditTitle.Text    = lblSelectionPicture.Text;

                        // While the panel is open, grpBack is disabled and the popup's positive
                        // and negative commands are turned off through EnablePopupCommand. The
                        // null check avoids raising the event when nothing is subscribed.
                        grpBack.Enabled         = false;
                        grpMessageEdit.Visible  = false;
                        grpPictureEdit.Visible  = true;

                        if (EnablePopupCommand != null)
                        {
                            EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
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
        /// Does the same as cmdSelectionPicture_Click for the info picture. It uses the info box
        /// size, lblInfoPicture's text and currentInfoPicture/originalInfoPicture.
        /// </summary>
        private void cmdInfoPicture_Click(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;
            DataTable table = null;

            try
            {
                if (initializing == false)
                {
                    currentPictureType = ProductPicture.Info;
                    if (isDatabaseGT)
                    {
                        pBoxWidth = LocalDatabase.Database.DefaultMachine.InfoPictureBoxWidth;
                        pBoxHeight = LocalDatabase.Database.DefaultMachine.InfoPictureBoxHeight;

                        selectedLanguage = LocalDatabase.CurrentLanguageId;
                    }
                    else
                    {
                        pBoxWidth = CurrentPackage.Database.Products.InfoPictureBoxWidth;
                        pBoxHeight = CurrentPackage.Database.Products.InfoPictureBoxHeight;

                        selectedLanguage = CurrentPackage.Database.CurrentLanguageId;
                    }

                    if (isDatabaseGT)
                    {
                        table = LocalDatabase.LanguageTable;
                    }
                    else
                    {
                        if (GTGlobal.VersionManager.ProductVersionManagesLanguagePictures(CurrentPackage.Database.ProductStructureVersion))
                        {
                            table = CurrentPackage.LanguageTable;
                        }
                    }

                    if (table != null)
                    {
                        cmbPictureLanguage.DataSource = table;
                        cmbPictureLanguage.DataBind();

                        grpPictureLanguage.Visible = true;

                        FormatCombo(cmbPictureLanguage);

                        for (int i = 0; i < cmbPictureLanguage.Rows.Count; i++)
                        {
                            if ((int)cmbPictureLanguage.Rows[i].Cells[columnName_Id].Value == selectedLanguage)
                            {
                                if (cmbPictureLanguage.Rows[i].IsActiveRow)
                                {
                                    cmbPictureLanguage_ValueChanged(this, null);
                                }
                                else
                                {
                                    cmbPictureLanguage.Rows[i].Activate();
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        grpPictureLanguage.Visible = false;

                        // As with the selection picture, the info picture is built from its
                        // original only once and reused on later openings.
                        if (currentInfoPicture == null)
                        {
                            currentInfoPicture = new XmlCommon_Picture(originalInfoPicture);
                        }
                        // The pic* values cached here are what ChangePicture uses for the memory
                        // check against the info picture being replaced.
                        editedPicture = new XmlCommon_Picture(currentInfoPicture);
                        picFullName = currentInfoPicture.FullFileName;
                        picWidth = currentInfoPicture.Width;
                        picHeight = currentInfoPicture.Height;
                        picSize = currentInfoPicture.BytesOnDisk;
                        picLocation = currentInfoPicture.DataLocation;

                        LoadPicturePreview(picFullName, picWidth, picHeight, picSize, picLocation);
                    }

                    picPicturePreview.Visible = true;

                    if (retCode == RetCodes.Ok)
                    {
                        lblPictureEditTitle.Text    = lblInfoPicture.Text;

                        grpBack.Enabled         = false;
                        grpMessageEdit.Visible  = false;
                        grpPictureEdit.Visible  = true;

                        if (EnablePopupCommand != null)
                        {
                            EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #endregion //Picture edit

        #endregion //PrivateMethods
    }
}
