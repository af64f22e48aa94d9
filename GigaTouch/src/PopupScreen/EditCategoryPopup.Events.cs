/*
 * Drives the inline editors of a category popup: a message editor that fills grdMessages with the
 * name texts, and a picture editor for the category picture and its per-language variants. Opening
 * an editor disables grpBack, shows its edit group and asks EnablePopupCommand listeners to
 * disable the popup's positive and negative commands. The confirm and cancel handlers hide the
 * groups, re-enable grpBack unless the category is read-only, and call CheckConfirmability.
 * ChangePicture imports a file into editedPicture, and cmdConfirmPictureEdit_Click copies the
 * edited entries onto currentPicture. The shared fields initializing, currentMessageInfo,
 * editedPicture and currentPicture tie the handlers together, and isDatabaseGT switches each
 * lookup between LocalDatabase and CurrentPackage.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinEditors;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.XmlConversion;
using GigaTouch.Localization;
using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;

namespace GigaTouch.PopupScreen
{
    public partial class EditCategoryPopup : UserControl
    {
        #region Public Methods
        
        /// <summary>
        /// This function scans the originalPicture and, 
        /// if pictures are found, load the thumbnails. 
        /// </summary>
        public GigaTouchGlobal.RetCodes ReloadThumbs()
        {
            // The result stays Ok until the save call returns its own code or an exception is
            // logged.
            GigaTouchGlobal.RetCodes retcod = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (originalPicture != null)
                {
                    // Thumbnail and sizes are refreshed for the default picture first and then for
                    // each language picture in list order.
                    originalPicture.LoadThumb();
                    originalPicture.LoadSizes();

                    if (originalPicture.LanguagePictures != null)
                    {
                        for (int i = 0; i < originalPicture.LanguagePictures.Count; i++)
                        {
                            originalPicture.LanguagePictures[i].LoadSizes();
                            originalPicture.LanguagePictures[i].LoadThumb();
                        }
                    }
                }

                // The save runs outside the null check above, so SavePicture is called with
                // originalPicture whatever its value. isDatabaseGT picks the local GT database;
                // otherwise the current package's database is used.
                if (isDatabaseGT)
                {
                    if (retcod == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retcod = GigaTouch.GigaTouchGlobal.LocalDatabase.Database.SavePicture(originalPicture);
                    }
                }
                else
                {
                    if (retcod == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retcod = GigaTouch.GigaTouchGlobal.CurrentPackage.Database.SavePicture(originalPicture);
                    }
                }
            }
            catch (Exception e)
            {
                // The code returned by WriteException becomes the result, so callers get a return
                // code instead of an exception.
                retcod = GigaTouchGlobal.WriteException(e);
            }

            return retcod;
        }
        #endregion

        #region Private Events and Clicks
        private void cmdName_Click(object sender, EventArgs e)
        {
            // When the name has no MessageTextList, retcod stays Ok and the editor opens without
            // the grid being rebuilt, so the grid keeps whatever it last held.
            GigaTouchGlobal.RetCodes retcod = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Each handler here does nothing while initializing is set, for example while
                // ChangePicture is importing a file, so that events raised by control updates are
                // ignored.
                if (!initializing)
                {
                    if (name != null)
                    {
                        // cmdConfirm_Click reads currentMessageInfo to decide which message
                        // receives the grid contents. It is set before the grid is built and reset
                        // to None on confirm or cancel.
                        currentMessageInfo                  = CategoryMessageInfo.Name;

                        if (name.MessageTextList != null)
                        {
                            retcod = CreateAndFormatMessagesGrid(name);
                        }

                        if (retcod == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // The editor title reuses the name label's text. grpBack is disabled
                            // so the main fields cannot change while the message editor is open.
                            this.lblMessageEditTitle.Text   = lblName.Text;
                            this.grpBack.Enabled            = false;
                            this.grpMessageEdit.Visible     = true;
                            this.grpPictureEdit.Visible     = false;
                            if (EnablePopupCommand           != null)
                            {
                                // Both popup commands are disabled while the inline editor is
                                // open. They are not re-enabled here; the confirm and cancel paths
                                // call CheckConfirmability instead.
                                this.EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                                this.EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                GigaTouchGlobal.WriteException(ee);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    // Cancelling leaves name untouched and only resets the mode and layout. Any
                    // edits in the grid are discarded.
                    currentMessageInfo      = CategoryMessageInfo.None;
                    // grpBack comes back enabled only when the category is not read-only. The same
                    // rule is repeated in every handler that closes an editor.
                    this.grpBack.Enabled    = !category.ReadOnly;
                    this.grpMessageEdit.Visible = false;
                    this.grpPictureEdit.Visible = false;
                    CheckConfirmability();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void cmdConfirm_Click(object sender, EventArgs e)
        {
            XmlCommon_Message message   = null;
            XmlCommon_MessageText msg   = null;
            int defaultLanguage         = -1;

            try
            {
                if (!initializing)
                {
                    // A new message is built from the grid rows, one XmlCommon_MessageText per
                    // row. name is not edited in place, so cancelling elsewhere never needs to
                    // undo anything.
                    message                 = new XmlCommon_Message();
                    message.MessageTextList = new System.Collections.Generic.List<XmlCommon_MessageText>();

                    // With no DataSource bound, the new message keeps an empty text list.
                    if (grdMessages.DataSource != null)
                    {
                        for (int i = 0; i < grdMessages.Rows.Count; i++)
                        {
                            msg                 = new XmlCommon_MessageText();
                            // The Id cell is cast straight to int. A value of another type throws,
                            // and the exception is caught and logged below, which leaves the
                            // editor open.
                            msg.LanguageId      = (int)grdMessages.Rows[i].Cells[columnName_Id].Value;
                            // A DBNull text becomes an empty string, so the Length check below
                            // always has a string to measure.
                            if (grdMessages.Rows[i].Cells[columnName_Text].Value != DBNull.Value)
                            {
                                msg.Text        = (string)grdMessages.Rows[i].Cells[columnName_Text].Value;
                            }
                            else
                            {
                                msg.Text        = "";
                            }

                            // Texts longer than 28 characters are cut to their first 28. For
                            // example, a 30-character text loses its last 2 characters before it
                            // is stored.
                            if (msg.Text.Length > 28)
                            {
                                msg.Text        = msg.Text.Substring(0, 28); // Download limit
                            }

                            message.MessageTextList.Add(msg);
                        }
                    }

                    // Only the Name case is handled. For any other currentMessageInfo the built
                    // message is dropped, but the editor still closes and MessagesEdited is still
                    // set.
                    switch (currentMessageInfo)
                    {
                        case CategoryMessageInfo.Name:

                            // MessageGroup and Id are copied from the old name so the replacement
                            // keeps its identity. Edited marks it as changed.
                            message.MessageGroup    = name.MessageGroup;
                            message.Id              = name.Id;
                            message.Edited          = true;
                            name                    = message;
                            if (isDatabaseGT)
                            {
                                // GetText returns the text shown on the button and, through
                                // defaultLanguage, the language it came from. That language's flag
                                // is shown beside it.
                                this.cmdName.Text   = GigaTouch.GigaTouchGlobal.LocalDatabase.GetText(name, out defaultLanguage);
                                this.picNameFlag.Image  = GigaTouch.GigaTouchGlobal.LocalDatabase.GetLanguageFlag(defaultLanguage);
                            }
                            else
                            {
                                this.cmdName.Text   = GigaTouch.GigaTouchGlobal.CurrentPackage.GetText(name, out defaultLanguage);
                                this.picNameFlag.Image  = GigaTouch.GigaTouchGlobal.CurrentPackage.GetLanguageFlag(defaultLanguage);
                            }
                            break;
                    }

                    currentMessageInfo          = CategoryMessageInfo.None;
                    this.grpBack.Enabled        = !category.ReadOnly;
                    this.grpMessageEdit.Visible = false;
                    this.grpPictureEdit.Visible = false;
                    // MessagesEdited is set on every confirm, whether or not any text actually
                    // differs from before.
                    MessagesEdited = true;
                    CheckConfirmability();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;
        /// <summary>
        /// The click handlers above invoke EnablePopupCommand directly, while this method offers
        /// the same notification with exceptions from handlers logged instead of thrown.
        /// </summary>
        internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
        {
            try
            {
                // The delegate is copied to a local first, so an unsubscribe between the null
                // check and the call cannot leave a null delegate to invoke.
                EventHandler<EnablePopupCommandEventArgs> handler = EnablePopupCommand;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ee)
            {
                GigaTouchGlobal.WriteException(ee);
            }
        }

        private void txtCode_ValueChanged(object sender, EventArgs e)
        {
            // Every change to the code is rewritten through ToCode and written back to the control
            // before the confirmability check runs.
            this.txtCode.Text = GigaTouchGlobal.ToCode(this.txtCode.Text);
            CheckConfirmability();
        }

        private void cmbLink_TextChanged(object sender, EventArgs e)
        {
            // An empty link text shows the warning icon with invalidLinkMessage. Any other text
            // shows the valid icon with validLinkMessage. Both tooltips use the Warning image.
            if (this.cmbLink.Text == "")
            {
                picLink.Image   = Properties.Resources.stateWarning;
                ultraToolTipManager1.SetUltraToolTip(picLink, new UltraToolTipInfo(invalidLinkMessage, ToolTipImage.Warning, "", Infragistics.Win.DefaultableBoolean.True));
            }
            else
            {
                picLink.Image   = Properties.Resources.stateValid;
                ultraToolTipManager1.SetUltraToolTip(picLink, new UltraToolTipInfo(validLinkMessage, ToolTipImage.Warning, "", Infragistics.Win.DefaultableBoolean.True));
            }
        }

        /// <summary>
        /// Imports a picture chosen by the user into editedPicture. The steps are: pick a file,
        /// check its byte size against free memory (package mode only), check its pixel dimensions,
        /// copy it into the unpacked folder, then refresh the preview. It returns Ok on success,
        /// OperationCancelled, FailButMessageAlreadyShown, or the result of the final error popup.
        /// </summary>
        GigaTouchGlobal.RetCodes ChangePicture()
        {
            GigaTouchGlobal.RetCodes retcod = GigaTouchGlobal.RetCodes.Ok;
            System.Collections.Generic.List<string> msg = null;
            DialogResult res                    = DialogResult.None;
            string inputFileName                = "";
            GigaTouchGlobal.MediaType type      = GigaTouchGlobal.MediaType.None;
            string inputCleanFileName           = "";
            string inputFullName                = "";
            string generatedExt                 = "";
            string activeDir                    = "";
            long inputSize                      = 0;
            decimal inputSize2                  = 0;
            string inputSize2Unit               = "B";
            bool success                        = false;
            int width                           = 0;
            int height                          = 0;
            int languageIndex                   = -1;
            string newFileName                  = "";

            if (!initializing)
            {
                // initializing is held for the whole import so other handlers ignore events raised
                // while controls are updated. It is cleared after the try block.
                initializing                    = true;
                try
                {
                    // Open Explorer Popup to get file name
                    // -----------------------------------------------------
                    inputFileName               = Program.UserConfig.LastPictureImportPath;
                    // The explorer popup opens in the folder of the last imported picture, with
                    // that file's name (without extension) prefilled.
                    inputCleanFileName          = SystemUtil.GetFileName_noExt(inputFileName);
                    activeDir                   = SystemUtil.GetFolderPath(inputFileName);
                    type                        = GigaTouchGlobal.MediaType.Picture;
                    // ShowExplorerPopup returns the chosen path through inputFileName and the
                    // dialog result through res. Only picture formats allowed by
                    // AllowedDatabasePictureFormat are offered.
                    retcod                      = GTGlobal.PopupManager.ShowExplorerPopup(this.ParentForm, LocalizationManager.GetString("ChoosePicture"), activeDir, inputCleanFileName, GigaTouch.GigaTouchGlobal.AllowedDatabasePictureFormat(), true, out res, out inputFileName, ref type);

                    // A cancelled dialog becomes OperationCancelled. That code skips every later
                    // step and is excluded from the final error popup.
                    if (res == DialogResult.Cancel)
                    {
                        retcod                  = GigaTouchGlobal.RetCodes.OperationCancelled;
                    }

                    if (retcod == GigaTouchGlobal.RetCodes.Ok)
                    {
                        inputCleanFileName      = SystemUtil.GetFileName_noExt(inputFileName);
                        activeDir               = SystemUtil.GetFolderPath(inputFileName);
                        // The extension is normalised to exactly one leading dot. For example,
                        // "png" and ".png" both give ".png", so for "logo" inputFullName becomes
                        // "logo.png".
                        generatedExt            = "." + SystemUtil.GetFileExtension(inputFileName).TrimStart('.');
                    }
                    if (retcod == GigaTouchGlobal.RetCodes.Ok)
                    {
                        inputFullName           = inputCleanFileName + generatedExt;

                        // LoadFileSize puts the byte count in inputSize. A failure to read it is
                        // reported as PictureNotFound.
                        SystemUtil.LoadFileSize(inputFileName, out success, out inputSize, out inputSize2, out inputSize2Unit);
                        if (!success)
                        {
                            retcod              = GigaTouchGlobal.RetCodes.PictureNotFound;
                        }
                    }
                    if (retcod == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The memory check runs only in package mode. It also needs a configured
                        // size above 0 for the target memory (SD card or flash) and a new file
                        // larger than picSize, the byte size of the picture being replaced.
                        if (!isDatabaseGT)
                        {
                            // FreeSize and FileSize
                            // -----------------------------------------------------
                            if ((picLocation == GigaTouch.GigaTouchGlobal.MMIDataLocation.SDCard     && GigaTouch.GigaTouchGlobal.CurrentPackage.SDCardSize > 0)     ||
                                (picLocation == GigaTouch.GigaTouchGlobal.MMIDataLocation.FlashMemory && GigaTouch.GigaTouchGlobal.CurrentPackage.FlashSize > 0))
                            {
                                if (inputSize > picSize)
                                {
                                    // Free space after the swap is the free size plus picSize
                                    // minus inputSize, and it must stay at least 100 bytes.
                                    // Example: free 1000, picSize 400, inputSize 1350 gives 50,
                                    // which is under 100, so the file is too large.
                                    if ((picLocation == GigaTouch.GigaTouchGlobal.MMIDataLocation.SDCard &&
                                                        GigaTouch.GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouch.GigaTouchGlobal.CurrentPackage.SDCardSize) + picSize - inputSize < 100) ||
                                        (picLocation == GigaTouch.GigaTouchGlobal.MMIDataLocation.FlashMemory &&
                                                        GigaTouch.GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouch.GigaTouchGlobal.CurrentPackage.FlashSize) + picSize - inputSize < 100))
                                    {
                                        retcod = GigaTouchGlobal.RetCodes.FileTooLarge;

                                        msg = new System.Collections.Generic.List<string>();
                                        msg.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouch.GigaTouchGlobal.RetCodesToString(retcod));
                                        msg.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouch.GigaTouchGlobal.RetCodesToSolution(retcod) + Environment.NewLine);
                                        if (picLocation == GigaTouch.GigaTouchGlobal.MMIDataLocation.SDCard)
                                        {
                                            msg.Add(LocalizationManager.GetString("NewContentSize") + " " + inputSize + " Bytes > " +
                                                    LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouch.GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouch.GigaTouchGlobal.CurrentPackage.SDCardSize) + picSize).ToString() + " Bytes");
                                        }
                                        if (picLocation == GigaTouch.GigaTouchGlobal.MMIDataLocation.FlashMemory)
                                        {
                                            msg.Add(LocalizationManager.GetString("NewContentSize") + " " + inputSize + " Bytes > " +
                                                    LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouch.GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouch.GigaTouchGlobal.CurrentPackage.FlashSize) + picSize).ToString() + " Bytes");
                                        }
                                        // The problem is shown at once. With AllowOversizeEdit the
                                        // import continues as Ok; otherwise
                                        // FailButMessageAlreadyShown stops the later steps and
                                        // suppresses the generic popup.
                                        GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, "", msg, true);

                                        if (Program.UserConfig.AllowOversizeEdit)
                                        {
                                            retcod  = GigaTouchGlobal.RetCodes.Ok;
                                        }
                                        else
                                        {
                                            retcod  = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Dimension check
                    // -----------------------------------------------------
                    if (retcod == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The pixel dimensions come from the chosen file, not from editedPicture.
                        // They feed both the check below and the messages.
                        SystemUtil.GetPictureSizes(inputFileName, out width, out height);
                        if (isDatabaseGT)
                        {
                            // The dimension check runs only for machine types that use the
                            // design-size filter, taken from DefaultMachineType in local mode.
                            // CheckSizes compares against the picture box with a 0.2 tolerance,
                            // shown to the user as ±20.
                            if (GTGlobal.VersionManager.MachineTypeUsesDesignSizesFilter(GigaTouch.GigaTouchGlobal.LocalDatabase.Database.DefaultMachineType))
                            {
                                retcod          = GigaTouchGlobal.CheckSizes(pBoxWidth, pBoxHeight, 0.2f, width, height); 

                                if (retcod != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    msg = new System.Collections.Generic.List<string>();
                                    msg.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouch.GigaTouchGlobal.RetCodesToString(retcod));
                                    msg.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouch.GigaTouchGlobal.RetCodesToSolution(retcod) + Environment.NewLine);
                                    msg.Add(LocalizationManager.GetString("NewContentDimension") + " " +
                                            width.ToString() + "x" + height.ToString() + " Pixels / " +
                                            LocalizationManager.GetString("AvailableDimension") + " " +
                                            pBoxWidth.ToString() + "x" + pBoxHeight.ToString() + " Pixels " +
                                            LocalizationManager.GetString("Tolerance") + " ±" + (0.2f * 100).ToString() + "%");
                                    GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, "", msg, true);

                                    retcod      = GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                                }
                            }
                        }
                        else
                        {
                            // Package mode takes the machine type from the category database's
                            // CategoryMachineType. Otherwise the check and the message match the
                            // local branch.
                            if (GTGlobal.VersionManager.MachineTypeUsesDesignSizesFilter(GigaTouch.GigaTouchGlobal.CurrentPackage.Database.CategoryMachineType))
                            {
                                retcod          = GigaTouchGlobal.CheckSizes(pBoxWidth, pBoxHeight, 0.2f, width, height);

                                if (retcod != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    msg = new System.Collections.Generic.List<string>();
                                    msg.Add(GigaTouchGlobal.DefaultString_Problem  + ": " + GigaTouch.GigaTouchGlobal.RetCodesToString(retcod));
                                    msg.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouch.GigaTouchGlobal.RetCodesToSolution(retcod) + Environment.NewLine);
                                    msg.Add(LocalizationManager.GetString("NewContentDimension") + " " +
                                            width.ToString()  + "x" + height.ToString()  + " Pixels / " +
                                            LocalizationManager.GetString("AvailableDimension") + " " +
                                            pBoxWidth.ToString()            + "x" + pBoxHeight.ToString()            + " Pixels " +
                                            LocalizationManager.GetString("Tolerance") + " ±" + (0.2f * 100).ToString() + "%");
                                    GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, "", msg, true);

                                    retcod      = GigaTouch.GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                                }
                            }
                        }
                    }
                    // Save
                    // -----------------------------------------------------
                    if (retcod == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // A language id above 0 is looked up in the edited picture's definitions.
                        // languageIndex stays -1 when there is no language or no picture for that
                        // language, and then the default picture is replaced.
                        if (selectedLanguage > 0) // default languages are 1...n by choice of the database editor
                        {
                            languageIndex       = editedPicture.GetDefinitionIndex(selectedLanguage);
                        }

                        if (languageIndex == -1)
                        {
                            // Default Language
                            // -----------------------------------------------------
                            newFileName                     = SystemUtil.GetUniqueFileName(editedPicture.Path_Unpacked, inputFullName);
                            editedPicture.FileLocation      = GigaTouchGlobal.MediaLocation.Unpacked;
                            SystemUtil.CopyFile(editedPicture.Path_Unpacked, activeDir, newFileName, inputFullName, true);
                            editedPicture.Name_ext          = newFileName;
                            editedPicture.Edited            = true;
                            // Sizes and thumbnail are reloaded from the copied file. width and
                            // height are then read back from the picture, overriding the values
                            // read from the source file.
                            editedPicture.LoadSizes();
                            editedPicture.LoadThumb(true);
                            this.picPicturePreview.Image    = editedPicture.Thumb;
                            width                           = editedPicture.Width;
                            height                          = editedPicture.Height;
                        }
                        else
                        {
                            // Picture in a new language
                            // -----------------------------------------------------
                            newFileName                     = SystemUtil.GetUniqueFileName(editedPicture.LanguagePictures[languageIndex].Path_Unpacked, inputFullName);
                            // The same steps as the default branch, applied to the language
                            // picture at languageIndex.
                            editedPicture.LanguagePictures[languageIndex].FileLocation = GigaTouchGlobal.MediaLocation.Unpacked;
                            SystemUtil.CopyFile(editedPicture.LanguagePictures[languageIndex].Path_Unpacked, activeDir, newFileName, inputFullName, true);
                            editedPicture.LanguagePictures[languageIndex].Name_ext      = newFileName;
                            editedPicture.LanguagePictures[languageIndex].Edited        = true;
                            editedPicture.LanguagePictures[languageIndex].LoadSizes();
                            editedPicture.LanguagePictures[languageIndex].LoadThumb(true);
                            this.picPicturePreview.Image = editedPicture.LanguagePictures[languageIndex].Thumb;
                            width                       = editedPicture.LanguagePictures[languageIndex].Width;
                            height                      = editedPicture.LanguagePictures[languageIndex].Height;
                        }

                        // The label demands an exact match with the picture box. A picture that
                        // passed the ±20 tolerance check above is still shown in the invalid
                        // colour with the BadPictureSize tooltip.
                        if (width != pBoxWidth || height != pBoxHeight)
                        {
                            lblPictureSizeTitle.Appearance.ForeColor =
                            lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                            ultraToolTipManager1.SetUltraToolTip(picPictureSize, 
                                new UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, 
                                new UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, 
                                new UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                        }
                        else
                        {
                            lblPictureSizeTitle.Appearance.ForeColor =
                            lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            // Passing null clears the tooltips set by an earlier bad-size import.
                            ultraToolTipManager1.SetUltraToolTip(picPictureSize, null);
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, null);
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, null);
                        }
                        
                        this.lblPictureSizeValue.Text   = width.ToString() + " x " + height.ToString() + " " + LocalizationManager.GetString("Pixel");
                        // The preview is refreshed with the new dimensions together with the
                        // stored picSize and picLocation from cmdPicture_Click.
                        LoadPicturePreview(editedPicture.FullFileName, width, height, picSize, picLocation);
                    }
                }
                catch (Exception ee)
                {
                    // An exception is turned into a return code, which then reaches the generic
                    // error popup below.
                    retcod                      = GigaTouch.GigaTouchGlobal.WriteException(ee);
                }
                // The generic popup appears only for codes not already shown or cancelled. When
                // the code is FileTooLarge it also lists the new size against the free memory.
                if (retcod != GigaTouchGlobal.RetCodes.Ok && retcod != GigaTouchGlobal.RetCodes.OperationCancelled && retcod != GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    msg                         = new System.Collections.Generic.List<string>();
                    msg.Add(LocalizationManager.GetString("DatabaseSaveProblems") + "." + Environment.NewLine);
                    msg.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouch.GigaTouchGlobal.RetCodesToString(retcod));
                    msg.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouch.GigaTouchGlobal.RetCodesToSolution(retcod) + Environment.NewLine);

                    if (retcod == GigaTouchGlobal.RetCodes.FileTooLarge)
                    {
                        if (picLocation == GigaTouch.GigaTouchGlobal.MMIDataLocation.SDCard)
                        {
                            msg.Add(LocalizationManager.GetString("NewContentSize") + " " + inputSize + " Bytes > " +
                                    LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouch.GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouch.GigaTouchGlobal.CurrentPackage.SDCardSize) + picSize).ToString() + " Bytes");
                        }
                        if (picLocation == GigaTouch.GigaTouchGlobal.MMIDataLocation.FlashMemory)
                        {
                            msg.Add(LocalizationManager.GetString("NewContentSize") + " " + inputSize + " Bytes > " +
                                    LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouch.GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouch.GigaTouchGlobal.CurrentPackage.FlashSize) + picSize).ToString() + " Bytes");
                        }
                    }

                    // The popup's own return code becomes the method's result.
                    retcod                      = GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, LocalizationManager.GetString("cmdName_ImageChange"), msg, true);
                }
            }
            // initializing is cleared here so the handlers respond to events again once the import
            // ends.
            initializing                        = false;

            return retcod;
        }
        /// <summary>
        /// The three preview controls share ChangePicture. Its return code is ignored, since
        /// ChangePicture already shows any problem itself.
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
        private void cmdConfirmPictureEdit_Click(object sender, EventArgs e)
        {
            // retcod starts Ok, so the branches that call cmdCancelPictureEdit_Click are reached
            // only if retcod is changed before them.
            GigaTouchGlobal.RetCodes retcod     = GigaTouchGlobal.RetCodes.Ok;
            int languageIndex                   = -1;
            int defaultLanguage                 = -1;

            try
            {
                if (!initializing)
                {
                    // Both previews are blanked first. The button image is set again below from
                    // currentPicture's thumbnail.
                    picPicturePreview.Image                 = GigaTouch.Properties.Resources.NoPicture;
                    this.cmdPicture.Appearance.Image        = GigaTouch.Properties.Resources.NoPicture;

                    // Only entries marked Edited by ChangePicture are copied. The flag is cleared
                    // on editedPicture and set on currentPicture instead.
                    if (editedPicture.Edited)
                    {
                        // Default Language
                        // -----------------------------------------------------
                        editedPicture.Edited    = false;

                        if (retcod == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // currentPicture takes the imported file name and the Unpacked
                            // location, then reloads its sizes and thumbnail from that file.
                            // PicturesEdited records the change for the popup.
                            currentPicture.FileLocation             = GigaTouchGlobal.MediaLocation.Unpacked;
                            currentPicture.Name_ext                 = editedPicture.Name_ext;
                            currentPicture.LoadSizes();
                            currentPicture.LoadThumb(true);
                            currentPicture.Edited                   = true;
                            PicturesEdited                          = true;
                        }
                        else
                        {
                            cmdCancelPictureEdit_Click(sender, e);
                        }
                    }
                    if (editedPicture.LanguagePictures != null)
                    {
                        for (int i = 0; i < editedPicture.LanguagePictures.Count; i++)
                        {
                            if (editedPicture.LanguagePictures[i].Edited)
                            {
                                // Picture in a new language
                                // -----------------------------------------------------
                                editedPicture.LanguagePictures[i].Edited    = false;

                                // The same index i is used in both editedPicture.LanguagePictures
                                // and currentPicture.LanguagePictures.
                                if (retcod == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The language picture's relative path takes the edited
                                    // picture's folder with forward slashes, followed by the file
                                    // name of the edited language picture.
                                    currentPicture.LanguagePictures[i].FileLocation             = GigaTouchGlobal.MediaLocation.Unpacked;
                                    currentPicture.LanguagePictures[i].RelativeFileName         = SystemUtil.GetFilePath(editedPicture.LanguagePictures[i].RelativeFileName).Replace('\\', '/') +
                                                                                                  "/" + editedPicture.LanguagePictures[i].Name_ext;
                                    currentPicture.LanguagePictures[i].LoadSizes();
                                    currentPicture.LanguagePictures[i].LoadThumb(true);
                                    currentPicture.LanguagePictures[i].Edited                   = true;
                                    PicturesEdited                                              = true;
                                }
                                else
                                {
                                    cmdCancelPictureEdit_Click(sender, e);
                                }
                            }
                        }
                    }
                    // defaultLanguage starts as the current language id. When currentPicture has
                    // language pictures, GetDefinitionIndex overwrites it through its out
                    // parameter.
                    if (isDatabaseGT)
                    {
                        defaultLanguage = GigaTouch.GigaTouchGlobal.LocalDatabase.CurrentLanguageId;
                    }
                    else
                    {
                        defaultLanguage = GigaTouch.GigaTouchGlobal.CurrentPackage.CurrentLanguageId;
                    }
                    if (currentPicture.LanguagePictures != null)
                    {
                        languageIndex = currentPicture.GetDefinitionIndex(selectedLanguage, out defaultLanguage);
                    }
                    // The button shows the thumbnail of the picture defined for selectedLanguage
                    // when one exists, and the default thumbnail otherwise.
                    if (languageIndex != -1)
                    {
                        this.cmdPicture.Appearance.Image    = currentPicture.LanguagePictures[languageIndex].Thumb;
                    }
                    else
                    {
                        this.cmdPicture.Appearance.Image    = currentPicture.Thumb;
                    }
                    if (isDatabaseGT)
                    {
                        // The flag shows defaultLanguage as set above.
                        this.picPicFlag.Image               = GigaTouch.GigaTouchGlobal.LocalDatabase.GetLanguageFlag(defaultLanguage);
                    }
                    else
                    {
                        this.picPicFlag.Image               = GigaTouch.GigaTouchGlobal.CurrentPackage.GetLanguageFlag(defaultLanguage);
                    }

                    // editedPicture is dropped, so the next opening of the picture editor builds a
                    // new one.
                    editedPicture                           = null;

                    this.picPicturePreview.Image            = GigaTouch.Properties.Resources.NoPicture;
                    this.grpBack.Enabled                    = !category.ReadOnly;
                    this.grpMessageEdit.Visible             = false;
                    this.grpPictureEdit.Visible             = false;

                    CheckConfirmability();
                }
            }
            catch (Exception ee)
            {
                GigaTouchGlobal.WriteException(ee);
            }
        }

        private void cmdCancelPictureEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    // Cancelling only drops editedPicture. currentPicture is untouched, and
                    // nothing here deletes files already copied by ChangePicture.
                    editedPicture               = null;
                    this.grpBack.Enabled        = !category.ReadOnly;
                    this.grpMessageEdit.Visible = false;
                    this.grpPictureEdit.Visible = false;
                    CheckConfirmability();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void cmdPicture_Click(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retcod     = GigaTouchGlobal.RetCodes.Ok;
            DataTable filtered                  = null;

            try
            {
                if (!initializing)
                {
                    // The picture box size and the selected language come from the default machine
                    // in local mode, or from the category database in package mode. ChangePicture
                    // and the size label depend on these values.
                    if (isDatabaseGT)
                    {
                        pBoxWidth               = GigaTouch.GigaTouchGlobal.LocalDatabase.Database.DefaultMachine.CategoryPictureBoxWidth;
                        pBoxHeight              = GigaTouch.GigaTouchGlobal.LocalDatabase.Database.DefaultMachine.CategoryPictureBoxHeight;
                        selectedLanguage        = GigaTouch.GigaTouchGlobal.LocalDatabase.CurrentLanguageId;
                    }
                    else
                    {
                        pBoxWidth               = GigaTouch.GigaTouchGlobal.CurrentPackage.Database.Categories.PictureBoxWidth;
                        pBoxHeight              = GigaTouch.GigaTouchGlobal.CurrentPackage.Database.Categories.PictureBoxHeight;
                        selectedLanguage        = GigaTouch.GigaTouchGlobal.CurrentPackage.Database.CurrentLanguageId;
                    }
                    
                    // The language combo is always used in local mode. In package mode it is used
                    // only when the category structure version manages language pictures;
                    // otherwise filtered stays null and the single-picture path runs.
                    if (isDatabaseGT)
                    {
                        filtered                = GigaTouch.GigaTouchGlobal.LocalDatabase.LanguageTable;
                    }
                    else
                    {
                        if (GTGlobal.VersionManager.CategoryVersionManagesLanguagePictures(GigaTouch.GigaTouchGlobal.CurrentPackage.Database.CategoryStructureVersion))
                        {
                            filtered            = GigaTouch.GigaTouchGlobal.CurrentPackage.LanguageTable;
                        }
                    }
                    if (filtered != null)
                    {
                        cmbPictureLanguage.DataSource = filtered;
                        cmbPictureLanguage.DataBind();
                        this.grpPictureLanguage.Visible = true;

                        FormatCombo(cmbPictureLanguage);

                        // The row whose Id equals selectedLanguage is selected. If it is already
                        // the active row, cmbPictureLanguage_ValueChanged is called directly;
                        // otherwise the row is activated. If no row matches, neither happens.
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
                        this.grpPictureLanguage.Visible = false;
                        // currentPicture is created from originalPicture on first use and then
                        // kept between openings. editedPicture is rebuilt from currentPicture on
                        // every opening.
                        if (currentPicture == null)
                        {
                            currentPicture              = new XmlCommon_Picture(originalPicture);
                        }
                        editedPicture                   = new XmlCommon_Picture(currentPicture);
                        // These stored values are used later: picSize and picLocation by
                        // ChangePicture's memory check and the preview, and picWidth and picHeight
                        // by the preview.
                        picFullName                     = currentPicture.FullFileName;
                        picWidth                        = currentPicture.Width;
                        picHeight                       = currentPicture.Height;
                        picSize                         = currentPicture.BytesOnDisk;
                        picLocation                     = currentPicture.DataLocation;

                        LoadPicturePreview(editedPicture.FullFileName, picWidth, picHeight, picSize, picLocation);
                    }

                    this.picPicturePreview.Visible     = true;

                    if (retcod == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The picture editor opens like the message editor: grpBack is disabled,
                        // only grpPictureEdit is shown, and both popup commands are disabled until
                        // confirm or cancel.
                        this.lblPictureEditTitle.Text   = this.lblPicture.Text;
                        this.grpBack.Enabled            = false;
                        this.grpMessageEdit.Visible     = false;
                        this.grpPictureEdit.Visible     = true;
                        if (EnablePopupCommand != null)
                        {
                            this.EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            this.EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                GigaTouchGlobal.WriteException(ee);
            }
        }
        #endregion
    }
}
