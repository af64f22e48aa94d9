using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

using GigaTouch.XmlConversion;
using static GigaTouch.GigaTouchGlobal;
using System.Windows.Forms;
using GigaTouch.GTGlobal;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.ReviewPanel;

namespace GigaTouch.Editors 
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        #region Change, Add and Remove Pictures

        /// <summary>
        /// Change an image file
        /// Differentiates from ChangePicture() that this function always ask to use the same file for all languages
        /// </summary>
        /// <param name="pPicWorkPath">the local folder where the picture is saved</param>
        /// <param name="pPicToEliminate_Path">the picture folder. It may be the folder where the picture is saved, it may be different</param>
        /// <param name="pPicToEliminate_Name">the picture name</param>
        /// <param name="pPicToEliminate_Location">the picture location</param>
        /// <param name="pPicToEliminate_Width">the picture width in pixels</param>
        /// <param name="pPicToEliminate_Height">the picture height in pixels</param>
        /// <param name="pImportedPictureFullName">the resulting picture full name</param>
        /// <returns>
        /// Ok if the velue has been changed
        /// OperationCancelled if the user canceles the selection, no file changed, no error in the other parameters
        /// otherwise the relevant RetCodes value
        /// </returns>
        private RetCodes ChangePicture(string pPicWorkPath,
                                        string pPicToEliminate_Path,
                                        string pPicToEliminate_Name,
                                        MediaLocation pPicToEliminate_Location,
                                        int pPicToEliminate_Width,
                                        int pPicToEliminate_Height,
                                        out string pImportedPictureFullName)
        {
            // Asks the user for a replacement of the same extension, then uses the full overload.
            // A null name does nothing and returns Ok with an empty imported name.
            RetCodes retVal = RetCodes.Ok;              //return value
            DialogResult pDialogResult = DialogResult.None;
            string pPicToUse_FullPath = "";             //the image to replace the previous one
            int pPicToUse_Width = 0;                    //the image to replace the previous one
            int pPicToUse_Height = 0;                   //the image to replace the previous one

            pImportedPictureFullName = "";

            try
            {
                if (pPicToEliminate_Name != null)
                {
                    // The hint shows the expected size with a 20% tolerance. For example, 800 x
                    // 480 gives "(800x480pixels ± 20%)". Nothing here enforces that tolerance.
                    retVal = GetSourcePicture(SystemUtil.GetFileExtension(pPicToEliminate_Name), "(" + pPicToEliminate_Width.ToString() + "x" + pPicToEliminate_Height.ToString() + "pixels ± " + 20f.ToString() + "%)", out pPicToUse_FullPath, out pDialogResult);
                    if ((retVal == RetCodes.Ok) && (pDialogResult == DialogResult.OK))
                    {
                        SystemUtil.GetPictureSizes(pPicToUse_FullPath, out pPicToUse_Width, out pPicToUse_Height);
                        retVal = ChangePicture(pPicWorkPath,
                                                    pPicToEliminate_Path,
                                                    pPicToEliminate_Name,
                                                    pPicToEliminate_Location,
                                                    pPicToEliminate_Width,
                                                    pPicToEliminate_Height,
                                                    Path.GetDirectoryName(pPicToUse_FullPath),
                                                    Path.GetFileName(pPicToUse_FullPath),
                                                    pPicToUse_Width,
                                                    pPicToUse_Height,
                                                    false,
                                                    out pImportedPictureFullName);
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Change an image file
        /// It also checks if the change would be too large to be stored (for internal memory only):
        ///     CAUTION! Do not check the relation picture <-> animation!!!!
        /// </summary>
        /// <param name="pPicWorkPath">the local folder where the picture is saved</param>
        /// <param name="pPicToEliminate_Path">the picture folder. It may be the folder where the picture is saved, it may be different</param>
        /// <param name="pPicToEliminate_Name">the picture name</param>
        /// <param name="pPicToEliminate_Location">the picture location</param>
        /// <param name="pPicToEliminate_Width">the picture width in pixels</param>
        /// <param name="pPicToEliminate_Height">the picture height in pixels</param>
        /// <param name="pPicToUse_Path">the folder of the picture to replace the old one. It may be the folder where the picture is saved, it may be different</param>
        /// <param name="pPicToUse_Name">the picture name</param>
        /// <param name="pPicToUse_Width">the picture width in pixels</param>
        /// <param name="pPicToUse_Height">the picture height in pixels</param>
        /// <param name="pLanguagePicture">True = the procedure changes a specific language picture</param>
        /// <param name="pImportedPictureFullName">the resulting picture full name</param>
        /// <returns>
        /// Ok if the velue has been changed
        /// OperationCancelled if the user canceles the selection, no file changed, no error in the other parameters
        /// otherwise the relevant RetCodes value
        /// </returns>
        private RetCodes ChangePicture(string pPicWorkPath,
                                    string pPicToEliminate_Path,
                                    string pPicToEliminate_Name,
                                    MediaLocation pPicToEliminate_Location,
                                    int pPicToEliminate_Width,
                                    int pPicToEliminate_Height,
                                    string pPicToUse_Path,
                                    string pPicToUse_Name,
                                    int pPicToUse_Width,
                                    int pPicToUse_Height,
                                    bool pLanguagePicture,
                                    out string pImportedPictureFullName)
        {
            // Order of steps: pick a file if none is given, check flash room, ask which items are
            // affected, copy over the old name, clear read-only, mark it Unpacked, record the
            // edit, then refresh the open editors.
            RetCodes retVal = RetCodes.Ok;              //return value
            DialogResult pDialogResult = DialogResult.None;
            string pPicToUse_FullPath = "";             //the picture selected by the user
            long newFileSize = 0;                       //size that will be in memory
            long oldFileSize = 0;                       //size now in memory

            pImportedPictureFullName = "";

            try
            {
                //if no picture name is supplied we need to let the user chose one
                if (pPicToUse_Path == "" || pPicToUse_Name == "")
                {
                    retVal = GetSourcePicture(SystemUtil.GetFileExtension(pPicToEliminate_Name), "(" + pPicToEliminate_Width.ToString() + "x" + pPicToEliminate_Height.ToString() + "pixels ± " + 20f.ToString() + "%)", out pPicToUse_FullPath, out pDialogResult);
                    if ((retVal == RetCodes.Ok) && (pDialogResult == DialogResult.OK))
                    {
                        pPicToUse_Name = Path.GetFileName( pPicToUse_FullPath);
                        pPicToUse_Path = Path.GetDirectoryName( pPicToUse_FullPath);
                    }
                }

                //if memory is not enough the user must abort the operation
                if (!(    (pPicToUse_Path == "")
                        || (pPicToUse_Name == "")
                        || (pPicWorkPath == null)
                        || (pPicToEliminate_Name == null)
                        || (retVal != RetCodes.Ok)
                        || (GigaTouchGlobal.CurrentPackage.FlashSize <= 0)))
                {
                    if (SystemUtil.FileExists(pPicToEliminate_Path.TrimEnd('\\') + "\\" + pPicToEliminate_Name))
                        oldFileSize = new System.IO.FileInfo(pPicToEliminate_Path.TrimEnd('\\') + "\\" + pPicToEliminate_Name).Length;
                    if (SystemUtil.FileExists(pPicToUse_Path.TrimEnd('\\') + "\\" + pPicToUse_Name))
                        newFileSize = new System.IO.FileInfo(pPicToUse_Path.TrimEnd('\\') + "\\" + pPicToUse_Name).Length;
                    // The check only runs when the new file is larger than the old one, and it
                    // refuses when less than 100 bytes of flash would stay free after the swap.
                    // For example, with 5000 bytes free, a 2000-byte old file and a 6950-byte new
                    // file, 5000 + 2000 - 6950 = 50, which is below 100, so the change counts as
                    // too large. A smaller or equal replacement always passes.
                    if ((newFileSize > oldFileSize) && (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + oldFileSize - newFileSize < 100))
                    {
                        retVal = RetCodes.FileTooLarge;
                        errorMessages = new List<string>();
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(retVal));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);
                        // The memory figure shown here is the free flash plus the old file size.
                        // This is the room the new file really has, because the old file goes
                        // away.
                        errorMessages.Add(Localization.LocalizationManager.GetString("NewContentSize") + " " + newFileSize + " Bytes > " + Localization.LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + oldFileSize).ToString() + " Bytes");
                        GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, "", errorMessages, true);
                        // With AllowOversizeEdit the popup is only a warning, and the change goes
                        // on as if the size were fine.
                        if (Program.UserConfig.AllowOversizeEdit)
                        {
                            retVal = RetCodes.Ok;
                        }
                        else
                        {
                            // This code stops the final switch from building a second error list
                            // for a popup the user has already seen.
                            retVal = RetCodes.FailButMessageAlreadyShown;
                        }
                    }
                }

                //we need a configuration
                if (!((pPicToUse_Path == "") || (pPicToUse_Name == "") || (pPicWorkPath == null) || (pPicToEliminate_Name == null) || (retVal != RetCodes.Ok)))
                {
                    retVal = AskAffectPictures(pPicToEliminate_Path, pPicToEliminate_Name, pPicToEliminate_Width, pPicToEliminate_Height, pPicToUse_Name, pPicToUse_Width, pPicToUse_Height, out pDialogResult);
                }

                if (retVal == RetCodes.Ok)
                {
                    // When the user cancels the file dialog, the names stay empty and
                    // AskAffectPictures is not called. The dialog result is then not Yes or OK, so
                    // the call ends as OperationCancelled and not as an error.
                    if ((pDialogResult == DialogResult.Yes) || (pDialogResult == DialogResult.OK))
                    {
                        //if user says yes
                        {
                            if (picEditor != null)                          //we need to refresh the picture preview (if the picture editor is opened)
                            {
                                // The preview is closed before the file under it is overwritten.
                                // ReloadPictures below reopens it, but only when the copy
                                // succeeds.
                                picEditor.ClosePreview();
                            }

                            // The new content takes the old file name in the work folder. Package
                            // entries that refer to the picture by name keep pointing at it, and
                            // only its location changes.
                            pImportedPictureFullName = pPicWorkPath + "\\" + pPicToEliminate_Name;

                            //all the fields we need are correctly filled we can proceed to copy the picture from pPicToUse_Path to picWorkPath with the new name picToEliminate_name
                            retVal = SystemUtil.CopyFile(pPicWorkPath, pPicToUse_Path, pPicToEliminate_Name, pPicToUse_Name, true);

                            // The copied file may carry the read-only attribute of its source.
                            // Clearing it keeps the work file writable, so a later replacement can
                            // overwrite it.
                            if (retVal == RetCodes.Ok) retVal = SystemUtil.RemoveReadOnlyAttribute(pPicWorkPath + "\\" + pPicToEliminate_Name);

                            // After the copy, the picture lives in the work folder. Marking it
                            // Unpacked records that it no longer comes from its earlier location.
                            if (retVal == RetCodes.Ok) retVal = GigaTouchGlobal.CurrentPackage.MMI.UpdatePictureLocation(pPicToEliminate_Name, MediaLocation.Unpacked);

                            if (retVal == RetCodes.Ok)
                            {
                                // The edit is recorded against the original path, not the work
                                // path. This holds even when the file came from the repository.
                                GigaTouchGlobal.CurrentPackage.SetEdited(pPicToEliminate_Path + "\\" + pPicToEliminate_Name);

                                if (picEditor != null)     //we need to refresh the picture preview (if the picture editor is opened)
                                {
                                    // Each editor refresh assigns retVal. The value returned is
                                    // the result of the last refresh that ran.
                                    retVal = picEditor.ReloadPictures(pPicToEliminate_Path, pPicWorkPath, pPicToEliminate_Name);
                                }

                                if (scrEditor != null)     //we need to refresh the screen preview (if the screen editor -> preview tab) is opened
                                {
                                    retVal = scrEditor.UpdatePicture(pPicWorkPath + "\\" + pPicToEliminate_Name, pPicToEliminate_Path + "\\" + pPicToEliminate_Name);
                                    if (retVal == RetCodes.Ok) retVal = scrList.ReloadPreviews();
                                }

                                if (selEditor != null)     //we need to refresh the selection preview (if the screen editor -> preview tab) is opened
                                {
                                    retVal = selEditor.UpdateSelectionPicture(pPicWorkPath + "\\" + pPicToEliminate_Name, pPicToEliminate_Path + "\\" + pPicToEliminate_Name);
                                }

                                if (bprEditor != null)     //we need to refresh the battery promos modes (if the screen editor -> preview tab) is opened
                                {
                                    retVal = bprEditor.ReloadPictures();
                                }
                            }
                        }              
                    }
                    else
                    {
                        retVal = RetCodes.OperationCancelled;
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            // Failures other than the already-shown one only fill errorMessages here. Showing them
            // is left to whoever reads that field.
            switch (retVal)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(retVal));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Change an image file
        /// </summary>
        /// <param name="pAskLanguage">True = ask for which language picture to change</param>
        /// <param name="pTargetObject">the picture object</param>
        /// <param name="pSourcePictureFullName">the full path of the new picture</param>
        /// <param name="pAttribute">the screen designer attribute</param>
        /// <returns>
        /// Ok if the velue has been changed
        /// OperationCancelled if the user canceles the selection, no file changed, no error in the other parameters
        /// otherwise the relevant RetCodes value
        /// </returns>
        private RetCodes ChangePicture(bool pAskLanguage, StateMachineObjectDefinition pTargetObject, string pSourcePictureFullName, string pAttribute)
        {
            // Both value strings stay empty. The events carry only the attribute and object of the
            // changed picture.
            string pOldValue = "";
            string pNewValue = "";
            RetCodes retVal = RetCodes.Ok;              //return value
            
            try
            {
                // A -1 id from GetPictureId is turned into CannotChangePictureNoId by the overload
                // called here.
                retVal = ChangePicture(pAskLanguage, GigaTouchGlobal.CurrentPackage.MMI.GetPictureId(pTargetObject, pAttribute), pSourcePictureFullName, pAttribute);

                if (retVal == RetCodes.Ok)
                {
                    //this is redundant but it is only a matter of few nanoseconds
                    if (scrEditor != null)                  //we need to refresh the picture in the preview (if the screen editor -> preview tab is opened)
                    {
                        scrEditor.PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(pOldValue, pNewValue, pAttribute, pTargetObject));
                    }

                    if (scrList != null)                 //we need to refresh the picture in the preview (if the screen editor -> preview tab is opened)
                    {
                        scrList.PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(pOldValue, pNewValue, pAttribute, pTargetObject));
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Change an image file
        /// </summary>
        /// <param name="pAskLanguage">True = ask for which language picture to change</param>
        /// <param name="pPictureId">the picture Id</param>
        /// <param name="pSourcePictureFullName">the full path of the new picture</param>
        /// <param name="pAttribute">the screen designer attribute</param>
        /// <returns>
        /// Ok if the velue has been changed
        /// OperationCancelled if the user canceles the selection, no file changed, no error in the other parameters
        /// otherwise the relevant RetCodes value
        /// </returns>
        private RetCodes ChangePicture(bool pAskLanguage, int pPictureId, string pSourcePictureFullName, string pAttribute)
        {
            string picToEliminate_FullName = "";            //the new copied picture (its folder)
            string picToEliminate_Diskpath = "";            //the picture disk folder
            string picToEliminate_Filename = "";            //the new copied picture (just the file name without extension)
            int picToEliminate_Width = 0;                   //the picture width
            int picToEliminate_Height = 0;                  //the picture height
            string picToUse_FullName = "";                  //the new copied picture (its folder)
            string picToUse_FileName = "";                  //the new copied picture (just the file name)
            string picToUse_Path = "";                      //the new copied picture (just the folder)
            int picToUse_Width = 0;                         //the picture width
            int picToUse_Height = 0;                        //the picture height
            string newImportedPictureName = "";             //the picture package name
            int languageId = -1;                            //the temp language Id
            MediaLocation pictureToEliminate_Location = MediaLocation.Repository;      //the current picture location
            RetCodes retVal = RetCodes.Ok;                  //return value
            
            try
            {
                // An id of -1 means the object has no picture for this attribute.
                if (pPictureId != -1)
                {
                    if (pAskLanguage)
                    {
                        // When the user is not asked, languageId stays -1. The default picture
                        // definition below is then the one replaced.
                        retVal = SelectPictureLanguage(pPictureId, -1, false, out languageId);
                    }

                    if (retVal == RetCodes.Ok)                                  //check if a second window should be opened
                    {
                        //obtains the picture definition
                        if (languageId == -1)
                        {
                            GigaTouch.XmlConversion.XmlCommon_Picture picToEliminateDefinition = GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(pPictureId);
                            pictureToEliminate_Location = picToEliminateDefinition.FileLocation;
                            picToEliminate_FullName = picToEliminateDefinition.FullFileName;
                            picToEliminate_Width = picToEliminateDefinition.DesignWidth;
                            picToEliminate_Height = picToEliminateDefinition.DesignHeight;
                        }
                        else
                        {
                            GigaTouch.XmlConversion.XmlCommon_LanguagePicture picToEliminateDefinition = GigaTouchGlobal.CurrentPackage.MMI.GetLanguagePictureDefinition(pPictureId, languageId);
                            pictureToEliminate_Location = picToEliminateDefinition.FileLocation;
                            picToEliminate_FullName = picToEliminateDefinition.FullFileName;
                            picToEliminate_Width = picToEliminateDefinition.DesignWidth;
                            picToEliminate_Height = picToEliminateDefinition.DesignHeight;
                        }

                        // An empty file name in the definition means there is nothing to replace.
                        // The method then returns Ok without changing anything.
                        if (picToEliminate_FullName != "")
                        {
                            picToEliminate_Diskpath = SystemUtil.GetFolderPath(picToEliminate_FullName);
                            picToEliminate_Filename = SystemUtil.GetFileName_Ext(picToEliminate_FullName);

                            // A design size of -1 means the definition has no size. The real size
                            // is then read from the file, so the size hint in the dialog has
                            // numbers.
                            if (picToEliminate_Width == -1 || picToEliminate_Height == -1)
                                SystemUtil.GetPictureSizes(picToEliminate_FullName, out picToEliminate_Width, out picToEliminate_Height);

                            //if the file is in the repository we need to copy it in the work folder
                            if (PathManager.IsRepositoryPath(picToEliminate_Diskpath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                            {
                                picToUse_Path = WorkPath + "\\" + PathManager.RemoveRepositoryPath(picToEliminate_Diskpath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                            }
                            else
                            {
                                picToUse_Path = picToEliminate_Diskpath;
                            }

                            // With no source file given, the short overload opens the file dialog.
                            if (pSourcePictureFullName == "")
                            {
                                retVal = ChangePicture(picToUse_Path,
                                                        picToEliminate_Diskpath,
                                                        picToEliminate_Filename,
                                                        pictureToEliminate_Location,
                                                        picToEliminate_Width,
                                                        picToEliminate_Height,
                                                        out newImportedPictureName);
                            }
                            else
                            {
                                picToUse_FullName = SystemUtil.GetFolderPath(pSourcePictureFullName);
                                picToUse_FileName = SystemUtil.GetFileName_Ext(pSourcePictureFullName);
                                SystemUtil.GetPictureSizes(pSourcePictureFullName, out picToUse_Width, out picToUse_Height);

                                // pAskLanguage goes through as pLanguagePicture, so a language
                                // picture is changed only when the user picked a language.
                                retVal = ChangePicture(picToUse_Path,
                                                        picToEliminate_Diskpath,
                                                        picToEliminate_Filename,
                                                        pictureToEliminate_Location,
                                                        picToEliminate_Width,
                                                        picToEliminate_Height,
                                                        picToUse_FullName,
                                                        picToUse_FileName,
                                                        picToUse_Width,
                                                        picToUse_Height,
                                                        pAskLanguage,
                                                        out newImportedPictureName);
                            }
                        }
                    }
                }
                else
                {
                    //no picture id
                    retVal = RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Adds the screen language specific picture
        /// It asks the user where to get the picture
        /// </summary>
        /// <param name="pTargetObject">the picture object</param>
        /// <param name="pSourcePictureFullName">the full path of the new picture (maybe empty)</param>
        /// <param name="pAttribute">the screen designer attribute</param>
        /// <returns>
        /// Ok if the velue has been changed
        /// OperationCancelled if the user canceles the selection, no file changed, no error in the other parameters
        /// otherwise the relevant RetCodes value
        /// </returns>
        private RetCodes AddLanguagePicture(StateMachineObjectDefinition pTargetObject, string pSourcePictureFullName, string pAttribute)
        {
            RetCodes retVal = RetCodes.Ok;              //return value

            try
            {
                retVal = AddLanguagePicture(GigaTouchGlobal.CurrentPackage.MMI.GetPictureId(pTargetObject, pAttribute), pSourcePictureFullName);
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Add an image file for a specific language
        /// </summary>
        /// <param name="pPictureId">the picture Id</param>
        /// <param name="pSourcePictureFullName">the full path of the new picture (maybe empty)</param>
        /// <returns>
        /// Ok if the velue has been changed
        /// OperationCancelled if the user canceles the selection, no file changed, no error in the other parameters
        /// otherwise the relevant RetCodes value
        /// </returns>
        private RetCodes AddLanguagePicture(int pPictureId, string pSourcePictureFullName)
        {
            // Order of steps: choose a language, build the language file name, get the source
            // file, check flash room, copy, set permissions, save the definition, add the review
            // entry, then refresh.
            string language_FullName = "";                  //language picture path on computer's disk (excluding the file name)
            string originalLanguage_Diskpath = "";          //picture path on computer's disk (excluding the file name)
            string originalPicture_FileName = "";           //original picture file name (including the extension)
            int originalPicture_Width = 0;                  //picture width in pixels
            int originalPicture_Height = 0;                 //picture height in pixels
            GigaTouch.XmlConversion.XmlCommon_Picture originalPicture = null;   //picture definition from MMI Xml package
            string pSourcePicture_FileName = "";            //new picture file name (including the extension)
            int pSourcePicture_Width = 0;                   //new picture width in pixels
            int pSourcePicture_Height = 0;                  //new picture height in pixels
            string languagePicture_Diskpath = "";           //new picture path on computer's disk (excluding the file name)
            int languageId = -1;                            //the language Id
            long fileSizeNew = 0;                           //size that will be in memory
            int pictureIndex = -1;
            int languageIndex = -1;
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;    //used to hold the user response (binary yes/no)
            RetCodes retVal = RetCodes.Ok;                  //return value
            
            try
            {
                if (pPictureId != -1)
                {
                    //obtains the language
                    retVal = SelectPictureLanguage(pPictureId, -1, true, out languageId);

                    if (retVal == RetCodes.Ok)
                    {
                        //obtains the default picture definition
                        originalPicture = GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(pPictureId);

                        if (originalPicture != null)
                        {
                            originalPicture_FileName = SystemUtil.GetFileName_Ext(originalPicture.FullFileName);       //file name of the existing picture (english)
                            originalLanguage_Diskpath = SystemUtil.GetFolderPath(originalPicture.FullFileName);         //old picture folder => the new picture must be selected because it must be the same as the existing one
                            SystemUtil.GetPictureSizes(originalPicture.FullFileName, out originalPicture_Width, out originalPicture_Height);       //width and height of the picture (default model)

                            //if the file is in the repository we need to copy it in the work folder
                            if (PathManager.IsRepositoryPath(originalLanguage_Diskpath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                            {
                                languagePicture_Diskpath = WorkPath + "\\" + PathManager.RemoveRepositoryPath(originalLanguage_Diskpath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                            }
                            else
                            {
                                languagePicture_Diskpath = originalLanguage_Diskpath;
                            }

                            // The language picture is stored next to the work copy, and the
                            // language id goes into the file name with two digits. For example, 3
                            // becomes "03" and 12 stays "12". Ids above 99 give three digits.
                            language_FullName = languagePicture_Diskpath.TrimEnd('\\') + "\\" + SystemUtil.AddToFileName(originalPicture.FullFileName, languageId.ToString("00"));

                            //aks a file name if it doesn't exist yet
                            //ask the user where to pick the file from
                            if (pSourcePictureFullName == "")
                            {
                                retVal = GetSourcePicture(SystemUtil.GetFileExtension(originalPicture_FileName), "(" + originalPicture.DesignWidth.ToString() + "x" + originalPicture.DesignHeight.ToString() + "pixels ± " + 20f.ToString() + "%)", out pSourcePictureFullName, out result);
                                // A cancelled dialog clears the name. FileExists then fails, so
                                // the call ends as FileDoesNotExist and not as OperationCancelled.
                                if (retVal != RetCodes.Ok || result != DialogResult.OK)
                                    pSourcePictureFullName = "";
                            }

                            if (SystemUtil.FileExists(pSourcePictureFullName))
                            {
                                SystemUtil.GetPictureSizes(pSourcePictureFullName, out pSourcePicture_Width, out pSourcePicture_Height);

                                if (retVal == RetCodes.Ok && GigaTouchGlobal.CurrentPackage.FlashSize > 0)
                                {
                                    if (SystemUtil.FileExists(pSourcePictureFullName))
                                        fileSizeNew = new System.IO.FileInfo(pSourcePictureFullName).Length;
                                    // Adding frees nothing, so the whole new size is taken from
                                    // the free flash. For example, 1000 bytes free and a 950-byte
                                    // file leave 50, below 100, so the add is refused. A
                                    // zero-length result skips the check.
                                    if (fileSizeNew > 0 && GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) - fileSizeNew < 100)
                                    {
                                        retVal = RetCodes.FileTooLarge;
                                        errorMessages = new List<string>();
                                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(retVal));
                                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);
                                        errorMessages.Add(Localization.LocalizationManager.GetString("NewContentSize") + " " + fileSizeNew + " Bytes > " + Localization.LocalizationManager.GetString("FreeMemorySize") + " Bytes");
                                        GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, "", errorMessages, true);
                                        if (Program.UserConfig.AllowOversizeEdit)
                                        {
                                            retVal = RetCodes.Ok;
                                        }
                                        else
                                        {
                                            retVal = RetCodes.FailButMessageAlreadyShown;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                retVal = RetCodes.FileDoesNotExist;
                            }

                            if (retVal == RetCodes.Ok && SystemUtil.FileExists(pSourcePictureFullName))
                            {
                                //copy the file in with the new name inside the destination folder
                                retVal = SystemUtil.CopyFile(language_FullName, pSourcePictureFullName, true);
                            }

                            if (retVal == RetCodes.Ok)
                            {
                                retVal = SystemUtil.SetEveryonePermission(language_FullName);
                            }

                            //changes the specific picture definition
                            if (retVal == RetCodes.Ok)
                            {
                                // The definition is saved only after the file is in place and its
                                // permission is set, so it never points to a file that was not
                                // copied.
                                retVal = GigaTouchGlobal.CurrentPackage.MMI.SaveLanguagePicture(pPictureId, languageId, language_FullName);
                            }

                            #region Review
                            // If the picture or its language entry is not found by index, the
                            // review step is skipped and retVal stays Ok.
                            if (retVal == RetCodes.Ok)
                            {
                                //adds the review command
                                pictureIndex = GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinitionIndex(pPictureId);
                                if (pictureIndex != -1)
                                {
                                    languageIndex = GigaTouchGlobal.CurrentPackage.MMI.Pictures.Pictures[pictureIndex].GetDefinitionIndex(languageId);
                                }
                                if (languageIndex != -1)
                                {
                                    retVal = GigaTouchGlobal.CurrentPackage.ReviewPackage.AddFile(ReviewManager.ReviewGroupType.Pictures, GigaTouchGlobal.CurrentPackage.MMI.Pictures.Pictures[pictureIndex].LanguagePictures[languageIndex], GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.SDCardPath, GigaTouchGlobal.CurrentPackage.HddPath, GigaTouchGlobal.CurrentPackage.UsbPath);
                                    if (retVal == RetCodes.Ok)
                                    {
                                        retVal = GigaTouchGlobal.CurrentPackage.ReviewPackage.SetGroupEdited(GigaTouchGlobal.CurrentPackage.MMI.Pictures.Pictures[pictureIndex].LanguagePictures[languageIndex].FullFileName, true);
                                    }
                                }
                            }
                            #endregion

                            //updates the picture editor
                            if (retVal == RetCodes.Ok && picEditor != null)
                            {
                                picEditor.ReloadContent();
                                picEditor.SelectRow(pPictureId, languageId);
                            }
                            //update the preview (if opened) only if is the same language as the selected one
                            //in this case we need the refresh the preview only
                            if (GigaTouchGlobal.CurrentPackage.CurrentLanguageId == languageId)
                            {
                                if (scrEditor != null)     //we need to refresh the screen preview (if the screen editor -> preview tab is opened)
                                {
                                    scrEditor.ReloadPreview(GigaTouchGlobal.CurrentPackage);
                                }
                                if (scrList != null)     //we need to refresh the screen preview (if the screen editor -> preview tab is opened)
                                {
                                    scrList.ReloadPreviews();
                                }
                            }
                        }
                    }
                }
                else
                {
                    //no picture id
                    retVal = RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Remove a language specific picture
        /// It asks the user which level to remove
        /// </summary>
        /// <param name="pTargetObject">the picture object</param>
        /// <param name="pAttribute">the screen designer attribute</param>
        /// <returns>
        /// Ok if the velue has been changed
        /// OperationCancelled if the user canceles the selection, no file changed, no error in the other parameters
        /// otherwise the relevant RetCodes value
        /// </returns>
        private RetCodes RemoveLanguagePicture(StateMachineObjectDefinition pTargetObject, string pAttribute)
        {
            RetCodes retVal = RetCodes.Ok;              //return value

            try
            {
                // Passing -1 as the language lets SelectPictureLanguage decide the language.
                retVal = RemoveLanguagePicture(GigaTouchGlobal.CurrentPackage.MMI.GetPictureId(pTargetObject, pAttribute), -1);
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Delete an image file for a specific language
        /// </summary>
        /// <param name="pPictureId">the picture Id</param>
        /// <param name="pLanguageId">the language Id</param>
        /// <returns>
        /// Ok if the velue has been changed
        /// OperationCancelled if the user canceles the selection, no file changed, no error in the other parameters
        /// otherwise the relevant RetCodes value
        /// </returns>
        private RetCodes RemoveLanguagePicture(int pPictureId, int pLanguageId)
        {
            // The definition is removed first, because that call supplies the file name and
            // location used by the review and delete steps.
            int languageId = -1;                            //the language Id
            string language_FullName = "";                  //the path and name to eliminate
            MediaLocation language_Location = MediaLocation.Repository;     //the media location
            RetCodes retVal = RetCodes.Ok;                  //return value
            
            try
            {
                if (pPictureId != -1)
                {
                    //obtains the language
                    retVal = SelectPictureLanguage(pPictureId, pLanguageId, false, out languageId);

                    if (retVal == RetCodes.Ok)
                    {
                        retVal = GigaTouchGlobal.CurrentPackage.MMI.Pictures.RemoveLanguagePicture(pPictureId, languageId, out language_FullName, out language_Location);
                    }

                    if (retVal == RetCodes.Ok)
                    {
                        // An empty name from RemoveLanguagePicture leaves the review package
                        // unchanged.
                        if (language_FullName != "")
                        {
                            retVal = GigaTouchGlobal.CurrentPackage.ReviewPackage.RemoveFile(ReviewManager.ReviewGroupType.Pictures, language_FullName);
                        }
                    }

                    if (retVal == RetCodes.Ok)
                    {
                        // Unpacked files live in the work folder and are deleted at once. Others
                        // are only queued, so the package file stays until the package is saved.
                        if (language_Location == MediaLocation.Unpacked)
                        {
                            retVal = SystemUtil.DeleteFile(language_FullName);
                        }
                        else
                        {
                            GigaTouchGlobal.CurrentPackage.AddFileToDeleteOnSave(language_FullName);
                        }
                    }

                    //updates the picture editor
                    if (retVal == RetCodes.Ok && picEditor != null)
                    {
                        picEditor.ReloadContent();
                        // The language row is gone, so the selection moves to the default picture
                        // row (-1).
                        picEditor.SelectRow(pPictureId, -1);
                    }
                    //update the preview (if opened) only if is the same language as the selected one
                    //in this case we need the refresh the preview only
                    if (GigaTouchGlobal.CurrentPackage.CurrentLanguageId == languageId)
                    {
                        if (scrEditor != null)     //we need to refresh the screen preview (if the screen editor -> preview tab is opened)
                        {
                            scrEditor.ReloadPreview(GigaTouchGlobal.CurrentPackage);
                        }
                        if (scrList != null)     //we need to refresh the screen preview (if the screen editor -> preview tab is opened)
                        {
                            scrList.ReloadPreviews();
                        }
                    }
                }
                else
                {
                    //no picture id
                    retVal = RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            return retVal;
        }

        #endregion

        #region Change AnimationMaps

        /// <summary>
        /// Change an animation file
        /// It also checks if the change would be too large to be stored (for internal memory only):
        ///     CAUTION! Do not check the relation picture <-> animation!!!!
        /// </summary>
        /// <returns>
        /// Ok if the velue has been changed
        /// OperationCancelled if the user canceles the selection, no file changed, no error in the other parameters
        /// otherwise the relevant RetCodes value
        /// </returns>
        private RetCodes ChangeAnimation()
        {
            RetCodes retVal = RetCodes.Ok;              //return value
            List<string> messageList = null;
            string animationToEliminate_Path = "";
            string animationToEliminate_Selected = "";
            string animationToUse_Path = "";                        //the new copied picture (just the folder)
            string newImportedAnimationName = "";                   //the animation package name
            MediaLocation pictureToEliminate_Location = MediaLocation.Repository;      //the current animation location

            try
            {
                retVal = aniEditor.GetAffectedItem(out animationToEliminate_Path, out animationToEliminate_Selected, out pictureToEliminate_Location);
                if (retVal == RetCodes.Ok)
                {
                    // A null selection means no animation row is chosen. The message list explains
                    // this to the user.
                    if (animationToEliminate_Selected == null)
                    {
                        messageList = new List<string>();
                        retVal = RetCodes.WrongParameters;
                        messageList.Add(Localization.LocalizationManager.GetString("SelectAnimationToUse"));
                    }
                    else
                    {
                        //if the file is in the repository we need to copy it in the work folder
                        if (PathManager.IsRepositoryPath(animationToEliminate_Path, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                        {
                            animationToUse_Path = WorkPath + "\\" + PathManager.RemoveRepositoryPath(animationToEliminate_Path, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                        }
                        else
                        {
                            animationToUse_Path = animationToEliminate_Path;
                        }

                        retVal = ChangeAnimation(animationToUse_Path,
                                                animationToEliminate_Path,
                                                animationToEliminate_Selected,
                                                pictureToEliminate_Location,
                                                out newImportedAnimationName);
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            // A user cancel is not an error here, so no message is built for it.
            if (retVal == RetCodes.OperationCancelled) retVal = RetCodes.Ok;
            if (retVal != RetCodes.Ok)
            {
                // An error list built by the inner call is kept. Only the extra messages are
                // appended to it.
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(retVal));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);
                }
                if (messageList != null)
                    errorMessages.AddRange(messageList);
            }

            return retVal;
        }

        /// <summary>
        /// Change an animation file
        /// </summary>
        /// <param name="animationWorkPath">the local folder where the animation is saved</param>
        /// <param name="animationToEliminate_Path">the animation folder. It may be the folder where the animation is saved, it may be different</param>
        /// <param name="animationToEliminate_Name">the animation name</param>
        /// <param name="animationToEliminate_Location">the animation location</param>
        /// <param name="importedAnimationFullName">the resulting animation full name</param>
        private RetCodes ChangeAnimation(string animationWorkPath,
                                        string animationToEliminate_Path,
                                        string animationToEliminate_Name,
                                        MediaLocation animationToEliminate_Location,
                                        out string importedAnimationFullName)
        {
            DialogResult result = System.Windows.Forms.DialogResult.None;               //used to hold the user response (binary yes/no)
            string animationToUse_FullName = "";        //the picture to replace the previous one
            RetCodes retVal = RetCodes.Ok;              //return value

            importedAnimationFullName = "";

            try
            {
                if (animationToEliminate_Name != null)
                {
                    // The replacement must have the same extension as the animation it replaces.
                    retVal = GetSourceAnimation(SystemUtil.GetFileExtension(animationToEliminate_Name), out animationToUse_FullName, out result);
                    if ((retVal == RetCodes.Ok) && (result == DialogResult.OK))
                    {
                        retVal = ChangeAnimation(animationWorkPath,
                                                    animationToEliminate_Path,
                                                    animationToEliminate_Name,
                                                    animationToEliminate_Location,
                                                    Path.GetDirectoryName(animationToUse_FullName),
                                                    Path.GetFileName(animationToUse_FullName),
                                                    out importedAnimationFullName);
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }
            return retVal;
        }

        /// <summary>
        /// Change an animation file
        /// </summary>
        /// <param name="pAniWorkPath">the local folder where the picture is saved</param>
        /// <param name="pAniToEliminate_Path">the animation folder. It may be the folder where the picture is saved, it may be different</param>
        /// <param name="pAniToEliminate_Name">the animation name</param>
        /// <param name="pAniToEliminate_Location">the animation location</param>
        /// <param name="pAniToUse_Path">the animation folder of the mew animation to eliminate. It may be the folder where the picture is saved, it may be different</param>
        /// <param name="pAniToUse_Name">the animation name of the mew animation to eliminate</param>
        /// <param name="importedAnimationFullName">the resulting animation full name</param>
        /// <returns>
        /// Ok if the velue has been changed
        /// OperationCancelled if the user canceles the selection, no file changed, no error in the other parameters
        /// otherwise the relevant RetCodes value
        /// </returns>
        private RetCodes ChangeAnimation(string pAniWorkPath,
                                        string pAniToEliminate_Path,
                                        string pAniToEliminate_Name,
                                        MediaLocation pAniToEliminate_Location,
                                        string pAniToUse_Path,
                                        string pAniToUse_Name,
                                        out string importedAnimationFullName)
        {
            DialogResult result = System.Windows.Forms.DialogResult.None;               //used to hold the user response (binary yes/no)
            string animationToUse_FullPath = "";        //the picture to replace the previous one
            long newFileSize = 0;                       //size that will be in memory
            long oldFileSize = 0;                       //size now in memory
            RetCodes retVal = RetCodes.Ok;              //return value

            importedAnimationFullName = "";

            try
            {
                //if no animation name is supplied we need to let the user chose one
                if (pAniToUse_Path == "" || pAniToUse_Name == "")
                {
                    retVal = GetSourceAnimation(SystemUtil.GetFileExtension(pAniToEliminate_Name), out animationToUse_FullPath, out result);
                    if ((retVal == RetCodes.Ok) && (result == DialogResult.OK))
                    {
                        pAniToUse_Name = Path.GetFileName(animationToUse_FullPath);
                        pAniToUse_Path = Path.GetDirectoryName(animationToUse_FullPath);
                    }
                }

                //if memory is not enough the user must abort the operation
                if (    (pAniToUse_Path != "")
                            && (pAniToUse_Name != "")
                            && (pAniWorkPath != null)
                            && (pAniToEliminate_Name != null)
                            && (retVal == RetCodes.Ok)
                            && (GigaTouchGlobal.CurrentPackage.FlashSize > 0))
                {
                    if (SystemUtil.FileExists(pAniToEliminate_Path.TrimEnd('\\') + "\\" + pAniToEliminate_Name))
                        oldFileSize = new System.IO.FileInfo(pAniToEliminate_Path.TrimEnd('\\') + "\\" + pAniToEliminate_Name).Length;
                    if (SystemUtil.FileExists(pAniToUse_Path.TrimEnd('\\') + "\\" + pAniToUse_Name))
                        newFileSize = new System.IO.FileInfo(pAniToUse_Path.TrimEnd('\\') + "\\" + pAniToUse_Name).Length;
                    // Same rule as for pictures: only a growing file is checked, and fewer than
                    // 100 bytes left after the swap is too large. For example, with 300 bytes
                    // free, a 1000-byte old file and a 1250-byte new file, 300 + 1000 - 1250 = 50,
                    // so the change is refused.
                    if ((newFileSize > oldFileSize) && (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + oldFileSize - newFileSize < 100))
                    {
                        retVal = RetCodes.FileTooLarge;
                        errorMessages = new List<string>();
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(retVal));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);
                        errorMessages.Add(Localization.LocalizationManager.GetString("NewContentSize") + " " + newFileSize + " Bytes > " + Localization.LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + oldFileSize).ToString() + " Bytes");
                        GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, "", errorMessages, true);
                        if (Program.UserConfig.AllowOversizeEdit)
                        {
                            retVal = RetCodes.Ok;
                        }
                        else
                        {
                            retVal = RetCodes.FailButMessageAlreadyShown;
                        }
                    }
                }

                //we need a configuration
                if (retVal == RetCodes.Ok && pAniToUse_Path != "" && pAniToUse_Name != "" &&
                    pAniWorkPath != null && pAniToEliminate_Name != null)
                {
                    retVal = AskAffectAnimations(pAniToEliminate_Path, pAniToEliminate_Name, pAniToUse_Name, out result);
                }

                if (retVal == RetCodes.Ok)
                {
                    if ((result == DialogResult.Yes) || (result == DialogResult.OK))
                    {
                        //if user says yes
                        //close the preview
                        retVal = CloseAnimations();

                        // As with pictures, the new animation takes the old file name in the work
                        // folder.
                        importedAnimationFullName = pAniWorkPath + "\\" + pAniToEliminate_Name;

                        //all the fields we need are correctly filled we can proceed to copy the picture from pPicToUse_Path to picWorkPath with the new name picToEliminate_name
                        retVal = SystemUtil.CopyFile(pAniWorkPath, pAniToUse_Path, pAniToEliminate_Name, pAniToUse_Name, true);

                        if (retVal == RetCodes.Ok) retVal = SystemUtil.RemoveReadOnlyAttribute(pAniWorkPath + "\\" + pAniToEliminate_Name);

                        // The location is updated through the package itself, not through MMI as
                        // for pictures.
                        if (retVal == RetCodes.Ok) retVal = GigaTouchGlobal.CurrentPackage.UpdateAnimationLocation(pAniToEliminate_Name, MediaLocation.Unpacked);

                        if (retVal == RetCodes.Ok)
                        {
                            GigaTouchGlobal.CurrentPackage.SetEdited(pAniToEliminate_Path + "\\" + pAniToEliminate_Name);

                            if (aniEditor != null)     //we need to refresh the animation preview (if the animation editor -> preview tab is opened)
                            {
                                // The refreshed definition is looked up by the new work path,
                                // where the copied animation now lives.
                                retVal = aniEditor.ReloadAnimations(GigaTouchGlobal.CurrentPackage.MMI.GetAnimationDefinition(pAniWorkPath + "\\" + pAniToEliminate_Name), pAniToEliminate_Path);
                            }
                            if (scrEditor != null)     //we need to refresh the animations in the screen preview (if the screen editor -> preview tab is opened)
                            {
                                retVal = scrEditor.ReloadAnimations();
                            }
                        }
                    }
                    else
                    {
                        retVal = RetCodes.OperationCancelled;
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            switch (retVal)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(retVal));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);
                    break;
            }

            return retVal;
        }
        #endregion
    }
}
