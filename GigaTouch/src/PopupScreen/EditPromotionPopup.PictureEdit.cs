/*
 * Handles the picture-editing submask of the promotion editor and the confirm step of its price
 * editor. cmdPicture_Click opens the picture submask. It sets the box dimensions and language,
 * then either binds the language combo or prepares editedPicture as a working copy of
 * currentPicture. A click on the preview or its button runs ChangePicture, which lets the operator
 * pick a file, checks free memory and dimensions, copies the file into the unpacked folder and
 * refreshes the preview. Confirm copies edited entries back into currentPicture and cancel
 * discards them. Every handler does nothing while the shared initializing flag is set.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Documents.Excel;

using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Promotions;

namespace GigaTouch.PopupScreen
{
    public partial class EditPromotionPopup : UserControl
    {
        /// <summary>
        /// Moves the values the operator typed into grdPrice back into the price controls. Which
        /// controls get them depends on currentPriceInfo: the twelve price controls or the five
        /// price-line controls. It then refreshes the summary button, marks the data as edited and
        /// closes the submasks.
        /// </summary>
        private void cmdConfirmPrice_Click(object sender, EventArgs e)
        {
            // Each slot starts at zero. Every price control is assigned in the second switch, so a
            // slot with no matching grid row is written as 0 and does not keep its old value.
            decimal price1Value = 0.0m;
            decimal price2Value = 0.0m;
            decimal price3Value = 0.0m;
            decimal price4Value = 0.0m;
            decimal price5Value = 0.0m;
            decimal price6Value = 0.0m;
            decimal price7Value = 0.0m;
            decimal price8Value = 0.0m;
            decimal price9Value = 0.0m;
            decimal price10Value = 0.0m;
            decimal price11Value = 0.0m;
            decimal price12Value = 0.0m;
            int priceLine1Value = 0;
            int priceLine2Value = 0;
            int priceLine3Value = 0;
            int priceLine4Value = 0;
            int priceLine5Value = 0;

            try
            {
                // While initializing is set, for example during ChangePicture, the click is
                // ignored completely.
                if (!initializing)
                {
                    //Save values in temp var 
                    switch (currentPriceInfo)
                    {
                        case PopupScreen.EditPromotionPopup.ProductPriceInfo.Prices:
                            // With no data source the loop is skipped, but the second switch still
                            // runs and writes zero to every price control.
                            if (grdPrice.DataSource != null)
                            {
                                for (int j = 0; j < grdPrice.Rows.Count; j++)
                                {
                                    // Rows are matched by their Id cell, not by their position, so
                                    // row order does not matter. Ids outside 1..12 are ignored,
                                    // and a duplicate Id overwrites the earlier row. Example: a
                                    // row with Id 3 and Value 2.50 sets price3Value to 2.50.
                                    switch ((Int32)grdPrice.Rows[j].Cells[columnName_Id].Value)
                                    {
                                        // This is an unboxing cast, so the cell must hold exactly
                                        // a decimal. An int or double in the cell throws, and the
                                        // catch then logs the exception.
                                        case 1: { price1Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 2: { price2Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 3: { price3Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 4: { price4Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 5: { price5Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 6: { price6Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 7: { price7Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 8: { price8Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 9: { price9Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 10: { price10Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 11: { price11Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 12: { price12Value = (decimal)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                    }
                                }
                            }
                            break;

                        case PopupScreen.EditPromotionPopup.ProductPriceInfo.PriceLines:
                            if (grdPrice.DataSource != null)
                            {
                                for (int j = 0; j < grdPrice.Rows.Count; j++)
                                {
                                    // Same matching by Id for price lines, here limited to Ids
                                    // 1..5. Each value cell must hold a boxed int.
                                    switch ((Int32)grdPrice.Rows[j].Cells[columnName_Id].Value)
                                    {
                                        case 1: { priceLine1Value = (int)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 2: { priceLine2Value = (int)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 3: { priceLine3Value = (int)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 4: { priceLine4Value = (int)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                        case 5: { priceLine5Value = (int)grdPrice.Rows[j].Cells[columnName_Value].Value; break; }
                                    }
                                }
                            }
                            break;
                    }

                    //Assign this value to the right element and update its GUI
                    switch (currentPriceInfo)
                    {
                        // Controls are written only after the whole grid has been read. A bad cell
                        // therefore throws before any control changes, and the submask stays open.
                        case PopupScreen.EditPromotionPopup.ProductPriceInfo.Prices:
                            price1.PriceValue = price1Value;
                            price2.PriceValue = price2Value;
                            price3.PriceValue = price3Value;
                            price4.PriceValue = price4Value;
                            price5.PriceValue = price5Value;
                            price6.PriceValue = price6Value;
                            price7.PriceValue = price7Value;
                            price8.PriceValue = price8Value;
                            price9.PriceValue = price9Value;
                            price10.PriceValue = price10Value;
                            price11.PriceValue = price11Value;
                            price12.PriceValue = price12Value;

                            // The prices summary shows only the first three values followed by "
                            // ...". The price-lines summary below shows all five.
                            cmdPrices.Text = price1.PriceValueString + " / " + price2.PriceValueString + " / " + price3.PriceValueString + " ...";
                            // The flag is set on every confirm, even if no value actually changed.
                            PricesEdited = true;
                            break;
                        case PopupScreen.EditPromotionPopup.ProductPriceInfo.PriceLines:
                            priceLine1.PriceLineValue = priceLine1Value;
                            priceLine2.PriceLineValue = priceLine2Value;
                            priceLine3.PriceLineValue = priceLine3Value;
                            priceLine4.PriceLineValue = priceLine4Value;
                            priceLine5.PriceLineValue = priceLine5Value;

                            cmdPriceLines.Text = priceLine1.PriceValueString + " / " + priceLine2.PriceValueString + " / " + priceLine3.PriceValueString + " / " + priceLine4.PriceValueString + " / " + priceLine5.PriceValueString;
                            PriceLinesEdited = true;
                            break;
                    }

                    // After the reset to None, a later confirm with no price editing open falls
                    // through both switches and only closes the submasks.
                    currentPriceInfo = EditPromotionPopup.ProductPriceInfo.None;

                    //Activate main buttons so the operator can move around the editor
                    grpBack.Enabled = !promotion.ReadOnly;

                    //Submask activation
                    grpMessageEdit.Visible = false;
                    // Message, price and picture submasks are all hidden, which returns the
                    // operator to the main editor view.
                    grpPriceEdit.Visible = false;
                    grpPictureEdit.Visible = false;

                    //Activate/Disactive Main buttons
                    CheckConfirmability();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed. If it happened before the hiding steps,
                // the submask stays open.
                GigaTouchGlobal.WriteException(ex);
            }
        }
     
        /// <summary>
        /// Runs a chain of numbered steps: choose file, measure it, check memory, check dimensions,
        /// copy and refresh. Each step runs only while retVal is still Ok. The final switch shows a
        /// generic message for any failure that has not already been reported. The returned code is
        /// the last value of retVal.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangePicture()
        {
            // A single code is threaded through all steps. Once it is not Ok, every later step is
            // skipped.
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            List<string> theMessage = null;
            DialogResult theExplorerResult = System.Windows.Forms.DialogResult.None;

            string sourcePath = "";
            GigaTouchGlobal.MediaType theMediaType = GigaTouchGlobal.MediaType.None;
            GigaTouchGlobal.MMIDataLocation fileLocation = GigaTouchGlobal.MMIDataLocation.Unknown;
            string sourceFileName = "", sourceFileName_noExt = "", sourceFileExtension = "", sourcePath_noFile = "";
            long originalSize = 0, currentSize = 0;
            decimal decimalValue;
            decimalValue = 0;
            string sizeUnit = "B";
            bool result = false;
            int sourceWidth = 0, sourceHeight = 0;
            // A value of -1 means the default picture is replaced. Any other value indexes
            // editedPicture.LanguagePictures.
            int language = -1;

            string newFileName = "";

            if (!initializing)
            {
                // Held for the whole operation. Handlers in this class that check the flag ignore
                // events raised meanwhile, such as a second click on the preview.
                initializing = true;
                try
                {
                    // The last import path seeds both the start folder and the proposed file name
                    // of the explorer popup.
                    sourcePath = Program.UserConfig.LastPictureImportPath;
                    sourceFileName_noExt = SystemUtil.GetFileName_noExt(sourcePath);
                    sourcePath_noFile = SystemUtil.GetFolderPath(sourcePath);
                    theMediaType = GigaTouchGlobal.MediaType.Picture;

                    //Show the popup!!!
                    retVal = GTGlobal.PopupManager.ShowExplorerPopup(ParentForm, LocalizationManager.GetString("ChoosePicture"), sourcePath_noFile, sourceFileName_noExt, GigaTouchGlobal.AllowedDatabasePictureFormat(), true, out theExplorerResult, out sourcePath, ref theMediaType);

                    // A Cancel result overrides whatever code the explorer returned. Later steps
                    // are then skipped, and the final switch shows no message. On success,
                    // sourcePath now holds the chosen file.
                    if (theExplorerResult == System.Windows.Forms.DialogResult.Cancel)
                        retVal = GigaTouchGlobal.RetCodes.OperationCancelled;

                    //Analisi the new picture
                    if (retVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        sourceFileName_noExt = SystemUtil.GetFileName_noExt(sourcePath);
                        sourcePath_noFile = SystemUtil.GetFolderPath(sourcePath);
                        // Normalises the extension to exactly one leading dot. "png", ".png" and
                        // "..png" all become ".png", because TrimStart removes every leading dot
                        // before one is added back.
                        sourceFileExtension = "." + SystemUtil.GetFileExtension(sourcePath).TrimStart(new char[] { '.' });
                    }

                    if (retVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The rebuilt name is used both as the copy source name and as the base
                        // for the unique target name.
                        sourceFileName = sourceFileName_noExt + sourceFileExtension;
                        // currentSize receives the file's size in bytes. A false result means the
                        // file could not be read, and the step fails with PictureNotFound.
                        SystemUtil.LoadFileSize(sourcePath, out result, out currentSize, out decimalValue, out sizeUnit);
                        if (!result)
                            retVal = GigaTouchGlobal.RetCodes.PictureNotFound;
                    }

                    //3. Check resources availability
                    if (retVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // picLocation and picSize describe the picture being replaced, as recorded
                        // when the submask was opened. The old size is credited back, because the
                        // new file takes its place.
                        fileLocation = picLocation;
                        originalSize = picSize;
                        // Memory is checked only for SD card or flash storage with a nonzero
                        // capacity. Any other location, or a zero capacity, skips the check.
                        if ((fileLocation == GigaTouchGlobal.MMIDataLocation.SDCard && GigaTouchGlobal.CurrentPackage.SDCardSize > 0) ||
                            (fileLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory && GigaTouchGlobal.CurrentPackage.FlashSize > 0))
                        {
                            // Only growth is checked, so a file no larger than the original always
                            // passes. It fails if less than 100 bytes would remain. Example: free
                            // 1000, original 500, new 1450 gives 1000+500-1450 = 50, which is too
                            // large. A new size of 1350 leaves 150 and passes.
                            if (currentSize > originalSize)
                            {
                                if ((fileLocation == GigaTouchGlobal.MMIDataLocation.SDCard && GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + originalSize - currentSize < 100)
                                    ||
                                    (fileLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory && GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + originalSize - currentSize < 100))
                                {
                                    // The warning is shown in both cases. With AllowOversizeEdit
                                    // the flow continues as Ok. Otherwise
                                    // FailButMessageAlreadyShown stops later steps and stops the
                                    // final switch from showing a second message.
                                    retVal = GigaTouchGlobal.RetCodes.FileTooLarge;

                                    //CurrentMessage
                                    theMessage = new List<string>();
                                    // The free size shown below includes the original picture's
                                    // bytes, matching the credit used in the test above.
                                    theMessage.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
                                    theMessage.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
                                    if (fileLocation == GigaTouchGlobal.MMIDataLocation.SDCard)
                                        theMessage.Add(LocalizationManager.GetString("NewContentSize") + " " + currentSize + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + originalSize).ToString() + " Bytes");
                                    if (fileLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory)
                                        theMessage.Add(LocalizationManager.GetString("NewContentSize") + " " + currentSize + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + originalSize).ToString() + " Bytes");

                                    //Show Message Popup
                                    GTGlobal.PopupManager.ShowMessagePopup(ParentForm, "", theMessage, true);

                                    //Ignore error if operator allows oversize edit
                                    if (Program.UserConfig.AllowOversizeEdit)
                                        retVal = GigaTouchGlobal.RetCodes.Ok;
                                    else
                                        retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                                }
                            }
                        }
                    }

                    //5. Check Size compliance
                    if (retVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The dimension check runs only for machine types that use design-size
                        // filtering. On other types, sourceWidth and sourceHeight stay 0 until the
                        // copied file is measured in step 6.
                        if (GTGlobal.VersionManager.MachineTypeUsesDesignSizesFilter(GigaTouchGlobal.CurrentPackage.Database.PromotionMachineType))
                        {
                            //Verifica dimensioni picture
                            using (System.Drawing.Image sourceImage = System.Drawing.Image.FromFile(sourcePath))
                            {
                                // Image.FromFile keeps the file locked until the image is
                                // disposed. The using block therefore releases it as soon as the
                                // dimensions are read, before the file is copied.
                                sourceWidth = sourceImage.Width;
                                sourceHeight = sourceImage.Height;
                            }
                            // Compares the picture with the box size using a 0.2 tolerance. The
                            // message below prints this tolerance as ±20%.
                            retVal = GigaTouchGlobal.CheckSizes(this.pBoxWidth, this.pBoxHeight, 0.2f, sourceWidth, sourceHeight);
                            if (retVal != GigaTouchGlobal.RetCodes.Ok)
                            {
                                //CurrentMessage
                                theMessage = new List<string>();
                                theMessage.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
                                theMessage.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
                                theMessage.Add(LocalizationManager.GetString("NewContentDimension") + " " + sourceWidth.ToString() + "x" + sourceHeight.ToString() + " Pixels / " + LocalizationManager.GetString("AvailableDimension") + " " + this.pBoxWidth.ToString() + "x" + this.pBoxHeight.ToString() + " Pixels " + LocalizationManager.GetString("Tolerance") + " ±" + (100 * 0.2f).ToString() + "%");

                                //Show Message Popup
                                GTGlobal.PopupManager.ShowMessagePopup(ParentForm, "", theMessage, true);
                                // The popup has already explained the problem, so this code keeps
                                // the final switch from showing it again.
                                retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            }
                        }
                    }

                    //
                    //6. Update new picture in temp MMI Layer
                    //
                    if (retVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        //Read language from grid
                        if (selectedLanguage > 0)
                            language = editedPicture.GetDefinitionIndex(selectedLanguage);

                        // The default picture is replaced when selectedLanguage is 0 or less, or
                        // when GetDefinitionIndex gives -1. Otherwise the language entry at that
                        // index is replaced.
                        if (language == -1)
                        {
                            //Get a unique file name (if file is already present in Unpack Folder)
                            newFileName = SystemUtil.GetUniqueFileName(editedPicture.Path_Unpacked, sourceFileName);

                            //Copy new file
                            editedPicture.FileLocation = GigaTouchGlobal.MediaLocation.Unpacked;

                            // The file is copied into the entry's unpacked folder under the unique
                            // name. The name is then stored, so the entry points at the copy and
                            // not at the source.
                            SystemUtil.CopyFile(editedPicture.Path_Unpacked, sourcePath_noFile, newFileName, sourceFileName, true);
                            editedPicture.Name_ext = newFileName;
                            // cmdConfirmPictureEdit_Click looks for this flag to decide which
                            // entries to copy into currentPicture.
                            editedPicture.Edited = true;

                            //Aggiornamento Sizes & Thumb
                            editedPicture.LoadSizes();
                            // Sizes are reloaded before the thumbnail. Width and height are then
                            // read back from the copy, which replaces the values measured in step
                            // 5 or the zeros left when that step was skipped.
                            editedPicture.LoadThumb(true);
                            //Update Picture preview
                            picPicturePreview.Image = editedPicture.Thumb;

                            sourceWidth = editedPicture.Width;
                            sourceHeight = editedPicture.Height;
                        }
                        else
                        {
                            //Get a unique file name (if file is already present in Unpack Folder)
                            newFileName = SystemUtil.GetUniqueFileName(editedPicture.LanguagePictures[language].Path_Unpacked, sourceFileName);

                            //Copy new file
                            editedPicture.LanguagePictures[language].FileLocation = GigaTouchGlobal.MediaLocation.Unpacked;

                            // Same copy-and-reload sequence as above, applied to the language
                            // entry at index language.
                            SystemUtil.CopyFile(editedPicture.LanguagePictures[language].Path_Unpacked, sourcePath_noFile, newFileName, sourceFileName, true);
                            editedPicture.LanguagePictures[language].Name_ext = newFileName;
                            editedPicture.LanguagePictures[language].Edited = true;

                            //Aggiornamento Sizes & Thumb
                            editedPicture.LanguagePictures[language].LoadSizes();
                            editedPicture.LanguagePictures[language].LoadThumb(true);
                            //Update Picture preview
                            picPicturePreview.Image = editedPicture.LanguagePictures[language].Thumb;

                            // As in the default branch, the displayed dimensions come from the
                            // reloaded language entry.
                            sourceWidth = editedPicture.LanguagePictures[language].Width;
                            sourceHeight = editedPicture.LanguagePictures[language].Height;
                        }

                        //Update sizing display
                        if (sourceWidth != this.pBoxWidth || sourceHeight != this.pBoxHeight)
                        {
                            // An exact match is required here, with no tolerance. A picture
                            // accepted within the 20% tolerance is still shown in the invalid
                            // colour with a warning tooltip.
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

                            // Passing null removes warning tooltips left over from an earlier
                            // mismatched picture.
                            ultraToolTipManager1.SetUltraToolTip(picPictureSize, null);
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, null);
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, null);
                        }
                        
                        //Update Picture preview size display
                        LoadPicturePreview(sourceFileName, sourceWidth, sourceHeight, picSize, fileLocation);

                        //Update Size label
                        lblPictureSizeValue.Text = sourceWidth.ToString() + " x " + sourceHeight.ToString() + " " + LocalizationManager.GetString("Pixel");
                    }
                }
                catch (Exception ex)
                {
                    // The code returned by WriteException becomes retVal. The switch below then
                    // decides from it whether a message is shown.
                    retVal = GigaTouchGlobal.WriteException(ex);
                }

                //Show messages to the operator if required
                switch (retVal)
                {
                    // Success, cancel and failures already reported need no further message.
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;

                    // Covers PictureNotFound, codes returned by the explorer popup and codes from
                    // a caught exception. After the message, retVal becomes the message popup's
                    // result, not the failure code.
                    default:
                        //CurrentMessage
                        theMessage = new List<string>();
                        theMessage.Add(LocalizationManager.GetString("DatabaseSaveProblems") + "." + Environment.NewLine);
                        theMessage.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
                        theMessage.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
                        if (retVal == GigaTouchGlobal.RetCodes.FileTooLarge)
                        {
                            if (fileLocation == GigaTouchGlobal.MMIDataLocation.SDCard)
                                theMessage.Add(LocalizationManager.GetString("NewContentSize") + " " + currentSize + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + originalSize).ToString() + " Bytes");
                            if (fileLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory)
                                theMessage.Add(LocalizationManager.GetString("NewContentSize") + " " + currentSize + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + originalSize).ToString() + " Bytes");
                        }

                        //Show Message Popup
                        retVal = GTGlobal.PopupManager.ShowMessagePopup(ParentForm, LocalizationManager.GetString("cmdName_ImageChange"), theMessage, true);
                        break;
                }
            }
            // Cleared on every exit from the method, whether or not the body ran.
            initializing = false;

            return retVal;
        }

        /// <summary>
        /// The preview image, its group box and the button all open the same chooser. The return
        /// code is not used, because ChangePicture reports its own problems.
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
        /// Copies every edited entry of editedPicture, default and per-language, into
        /// currentPicture and marks it for resaving. It then shows the right thumbnail and flag on
        /// cmdPicture, drops editedPicture and closes the submask. If editedPicture is null, the
        /// first access throws, the exception is logged and the submask stays open.
        /// </summary>
        private void cmdConfirmPictureEdit_Click(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            int language = -1;
            int currentDefaultLanguage = -1;

            try
            {
                if (!initializing)
                {
                    // Both images are reset to the placeholder first. cmdPicture receives the real
                    // thumbnail further down.
                    picPicturePreview.Image = Properties.Resources.NoPicture;
                    cmdPicture.Appearance.Image = Properties.Resources.NoPicture;

                    //Apply image(s) changes to db
                    //1. The default
                    if (editedPicture.Edited)
                    {
                        // The flag moves from the working copy to currentPicture, which is the
                        // object that gets resaved.
                        editedPicture.Edited = false;

                        if (retVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // The default entry takes over only Name_ext. Language entries instead
                            // rebuild their RelativeFileName below.
                            currentPicture.FileLocation = GigaTouchGlobal.MediaLocation.Unpacked;
                            currentPicture.Name_ext = editedPicture.Name_ext;

                            //Redo loadings
                            currentPicture.LoadSizes();
                            currentPicture.LoadThumb(true);

                            //Change status so on new db store it is resaved
                            currentPicture.Edited = true;

                            PicturesEdited = true;
                        }
                        else
                            cmdCancelPictureEdit_Click(sender, e);
                    }

                    //2. The language dependent ones
                    if (editedPicture.LanguagePictures != null)
                    {
                        // The edited and current language lists are paired by index j.
                        // currentPicture must have at least as many entries in the same order.
                        for (int j = 0; j < editedPicture.LanguagePictures.Count; j++)
                        {
                            if (editedPicture.LanguagePictures[j].Edited)
                            {
                                editedPicture.LanguagePictures[j].Edited = false;

                                if (retVal == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    currentPicture.LanguagePictures[j].FileLocation = GigaTouchGlobal.MediaLocation.Unpacked;
                                    // Keeps the folder of the edited entry with backslashes turned
                                    // into forward slashes, then appends the edited entry's
                                    // Name_ext. Example: "a\b" becomes "a/b/" followed by the
                                    // name.
                                    currentPicture.LanguagePictures[j].RelativeFileName = SystemUtil.GetFilePath(editedPicture.LanguagePictures[j].RelativeFileName).Replace("\\", "/") + "/" + editedPicture.LanguagePictures[j].Name_ext;

                                    //Redo loadings
                                    currentPicture.LanguagePictures[j].LoadSizes();
                                    currentPicture.LanguagePictures[j].LoadThumb(true);

                                    //Change status so on new db store it is resaved
                                    currentPicture.LanguagePictures[j].Edited = true;

                                    // Set once any language entry was copied, even if the default
                                    // picture was not edited.
                                    PicturesEdited = true;
                                }
                                else
                                    cmdCancelPictureEdit_Click(sender, e);
                            }
                        }
                    }

                    //Associate the correct propic to the command button
                    //Set Language
                    
                    currentDefaultLanguage = GigaTouchGlobal.CurrentPackage.CurrentLanguageId;
                    // The out argument replaces the package language used as the seed. If there
                    // are no language pictures, the seed stays and the flag shows the package's
                    // current language.
                    if (currentPicture.LanguagePictures != null)
                        language = currentPicture.GetDefinitionIndex(selectedLanguage, out currentDefaultLanguage);

                    // An index of -1 means no language entry applies, so the default thumbnail is
                    // used.
                    if (language != -1)
                        cmdPicture.Appearance.Image = currentPicture.LanguagePictures[language].Thumb;
                    else
                        cmdPicture.Appearance.Image = currentPicture.Thumb;

                    //Update language flag
                    picPicFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(currentDefaultLanguage);

                    //Reset variables
                    editedPicture = null;

                    //Reset image preview
                    picPicturePreview.Image = Properties.Resources.NoPicture;


                    //Activate main buttons so the operator can move around the editor
                    grpBack.Enabled = !promotion.ReadOnly;

                    //Submask activation
                    grpMessageEdit.Visible = false;
                    // Only the message and picture submasks are hidden here. The price submask is
                    // left as it is.
                    grpPictureEdit.Visible = false;

                    //Activate/Disactive Main buttons
                    CheckConfirmability();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed. Any steps after the failing one,
                // including closing the submask, are skipped.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Discards the working copy. currentPicture is left unchanged, and nothing here deletes
        /// files already copied into the unpacked folder by ChangePicture.
        /// </summary>
        private void cmdCancelPictureEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    // Clearing editedPicture means a later confirm needs a new copy, prepared
                    // again when the submask is opened.
                    editedPicture = null;
                    //Return to edit messages
                    grpBack.Enabled = !promotion.ReadOnly;

                    //Submask disactivation
                    grpMessageEdit.Visible = false;
                    grpPriceEdit.Visible = false;
                    grpPictureEdit.Visible = false;

                    //Activate/Disactive Main buttons
                    CheckConfirmability();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Opens the picture submask. It records the box dimensions and the starting language, then
        /// takes one of two paths. With language pictures it binds the language combo. Without them
        /// it prepares editedPicture and the pic* fields directly. Finally it disables the main
        /// buttons and the host's popup commands until confirm or cancel.
        /// </summary>
        private void cmdPicture_Click(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            DataTable langTable = null;

            try
            {
                if (!initializing)
                {
                    //1. Definisci i vincoli
                    pBoxWidth = GigaTouchGlobal.CurrentPackage.Database.Promotions.PictureBoxWidth;
                    pBoxHeight = GigaTouchGlobal.CurrentPackage.Database.Promotions.PictureBoxHeight;
                    // Each time the submask opens, it starts from the database's current language.
                    selectedLanguage = GigaTouchGlobal.CurrentPackage.Database.CurrentLanguageId;

                    // The combo is used only if the promotion structure version manages language
                    // pictures. Otherwise langTable stays null and the plain path below runs.
                    if (GTGlobal.VersionManager.PromotionVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.Database.PromotionStructureVersion))
                        langTable = GigaTouchGlobal.CurrentPackage.LanguageTable;

                    if (langTable != null)
                    {
                        //Populate language combo
                        cmbPictureLanguage.DataSource = langTable;
                        cmbPictureLanguage.DataBind();

                        //Show language dependency fields
                        grpPictureLanguage.Visible = true;

                        //2. Formattazione della griglia
                        FormatCombo(cmbPictureLanguage, GigaTouchGlobal.PromotionElementType.C);

                        //The combo will raise an item change event only if the new item is visually
                        //different. If we switch between promotions with the same language we wont catch
                        //a change unless we explicitate a change trigger
                        for (int i = 0; i < cmbPictureLanguage.Rows.Count; i++)
                        {
                            // The cast needs the Id cell to hold a boxed int. On this path,
                            // editedPicture and the pic* fields are not set by this method. If no
                            // row's Id equals selectedLanguage, nothing here triggers the combo's
                            // change handler.
                            if ((int)cmbPictureLanguage.Rows[i].Cells[columnName_Id].Value == selectedLanguage)
                            {
                                if (cmbPictureLanguage.Rows[i].IsActiveRow)
                                    cmbPictureLanguage_ValueChanged(this, null);
                                else
                                    cmbPictureLanguage.Rows[i].Activate();

                                //Exit now
                                break;
                            }
                        }
                    }
                    else
                    {
                        //Hide language dependency fields
                        grpPictureLanguage.Visible = false;

                        // currentPicture is created from originalPicture only once and then
                        // reused, so edits confirmed earlier survive reopening. editedPicture is a
                        // new object each time, so a cancelled edit cannot affect currentPicture.
                        if (currentPicture == null)
                            currentPicture = new XmlCommon_Picture(originalPicture);
                        editedPicture = new XmlCommon_Picture(currentPicture);
                        // These fields describe the picture being replaced. ChangePicture uses
                        // picSize and picLocation to credit its space back during the memory
                        // check.
                        picFullName = currentPicture.FullFileName;
                        picWidth = currentPicture.Width;
                        picHeight = currentPicture.Height;
                        picSize = currentPicture.BytesOnDisk;
                        picLocation = currentPicture.DataLocation;
                        LoadPicturePreview(picFullName, picWidth, picHeight, picSize, picLocation);
                    }
                    picPicturePreview.Visible = true;

                    //Attiva la picture preview
                    if (retVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The submask title repeats the label of the picture field that is being
                        // edited.
                        lblPictureEditTitle.Text = lblPicture.Text;

                        //Desattivazione pulsanti principali
                        grpBack.Enabled = false;

                        //Desattivazione sottomaschere Edit
                        grpMessageEdit.Visible = false;
                        grpPictureEdit.Visible = true;

                        // The host's positive and negative commands are disabled only if a handler
                        // is subscribed. The null check keeps the call from throwing when no
                        // handler is attached.
                        if (EnablePopupCommand != null)
                        {
                            //Disable local commands
                            EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed. Steps after the failing one are skipped,
                // so the submask may not open.
                GigaTouchGlobal.WriteException(ex);
            }
        }
    }
}
