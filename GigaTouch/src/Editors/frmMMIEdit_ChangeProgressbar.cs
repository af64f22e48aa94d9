/*
 * Lets a user swap the back and front pictures of a progressbar object in the MMI editor, in plain
 * and per-language forms, add a per-language back or front picture, and remove a per-language back
 * picture. Toolbar and context-menu entry points take the target from lastSelectedObject or
 * lastContextedObject and pass it, with an empty source name and a property key of "BackPictureId"
 * or "FrontPictureId", to the shared ChangePicture or AddLanguagePicture routines. Double-click
 * entry points instead read the chosen file from picEditor, work out its working folder and size,
 * and call the seven-argument ChangePicture overload. Results return as RetCodes, and the shared
 * errorMessages field carries problem and solution text to the handler that shows the popup and
 * then clears it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Data;


using System.Text;

using GigaTouch;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using static GigaTouch.GigaTouchGlobal;


using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;


namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        #region change progressbar back picture

        /// <summary>
        /// Context-menu path: it acts on lastContextedObject, the object the menu was opened on,
        /// not on the current selection, so the two can differ.
        /// </summary>
        public RetCodes ChangeProgressbarBackPictureFromContextMenu()
        {
            // Replaced either by the worker's result or, if an exception is thrown, by the code
            // WriteException returns.
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = ChangeProgressbarBackPicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                // The exception is logged and turned into a return code here, so callers see a
                // RetCodes value instead of an exception.
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Toolbar path: it works like the context-menu variant but targets lastSelectedObject, the
        /// object currently selected in the editor.
        /// </summary>
        public RetCodes ChangeProgressbarBackPictureFromObjectToolbar()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = ChangeProgressbarBackPicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// The empty source name is passed on to ChangePicture unchanged, and the choice of picture
        /// is left to that routine.
        /// </summary>
        private RetCodes ChangeProgressbarBackPicture(StateMachineObjectDefinition targetProgressbar)
        {
            return (ChangeProgressbarBackPicture(targetProgressbar, ""));
        }


        /// <summary>
        /// Shared tail for both back-picture entry points. The first ChangePicture argument is
        /// false for the plain picture, while the language variants below pass true with the same
        /// property key.
        /// </summary>
        private RetCodes ChangeProgressbarBackPicture(StateMachineObjectDefinition targetProgressbar, string sourcePictureFullName)
        {
            RetCodes retValue = RetCodes.Ok;

            try
            {
                // "BackPictureId" names the property of the progressbar definition that
                // ChangePicture updates; the front variants pass "FrontPictureId" instead.
                retValue = ChangePicture(false, targetProgressbar, sourcePictureFullName, "BackPictureId");
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Double-click path. The picture comes from picEditor's current item and not from a target
        /// object, and this handler decides whether the user sees a popup.
        /// </summary>
        private void RequestChangeProgressbarBackPicture_DoubleClick(object sender, EventArgs e)
        {
            RetCodes retValue = RetCodes.Ok;

            try
            {
                retValue = ChangeProgressbarBackPicture();

                // Ok and OperationCancelled need no message, and FailButMessageAlreadyShown means
                // the user has already been told, so all three fall through silently.
                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    // Any other code shows the lines that ChangeProgressbarBackPicture() stored in
                    // errorMessages, under the localized command name as the popup title.
                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarChangeBack"), errorMessages, true);
                        // Clearing the shared list after the popup stops the next command from
                        // showing stale text if it fails without filling the list again.
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }
        }


        /// <summary>
        /// Builds the full source path from picEditor's affected item, maps it to a working folder,
        /// makes sure width and height are known, and applies the change. A cancel is reported as
        /// Ok, and other failures leave problem and solution lines in errorMessages for the
        /// caller's popup.
        /// </summary>
        private RetCodes ChangeProgressbarBackPicture()
        {
            string sourcePictureFullName = "";
            string targetPictureInsertedName = "";
            string targetPictureFolderPath = "";
            string targetPictureName = "";
            // Start at 0. GetAffectedItem overwrites them, and a value of -1 from it means the
            // size is unknown.
            int targetPictureWidth = 0;
            int targetPictureHeight = 0;
            string targetPictureWorkFolderPath = "";
            MediaLocation targetPictureLocation = MediaLocation.Repository;
            RetCodes retValue = RetCodes.Ok;

            try
            {
                // Gives the folder, file name, storage location and pixel size of the picture the
                // user picked in picEditor.
                retValue = picEditor.GetAffectedItem(out targetPictureFolderPath, out targetPictureName, out targetPictureLocation, out targetPictureWidth, out targetPictureHeight);
                // A null name or a non-Ok result leaves sourcePictureFullName empty. The code from
                // GetAffectedItem is then replaced by CannotChangePictureNoId below.
                if ((retValue == RetCodes.Ok) && (targetPictureName != null))
                {
                    // Folder "C:\Pics" and name "bar.png" give "C:\Pics\bar.png"; a backslash is
                    // always inserted, whatever the folder ends with.
                    sourcePictureFullName = targetPictureFolderPath + @"\" + targetPictureName;
                }

                // The empty string marks that no usable picture was returned.
                if (sourcePictureFullName != "")
                {
                    // A folder inside the package repository is redirected under WorkPath: the
                    // part returned by RemoveRepositoryPath is appended to WorkPath after a
                    // backslash, so the change is applied to the working copy.
                    if (PathManager.IsRepositoryPath(targetPictureFolderPath, CurrentPackage.FullRepositoryPath))
                    {
                        targetPictureWorkFolderPath = WorkPath + @"\" + PathManager.RemoveRepositoryPath(targetPictureFolderPath, CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        // A folder outside the repository is used as the working folder too, so
                        // both path arguments of ChangePicture are the same.
                        targetPictureWorkFolderPath = targetPictureFolderPath;
                    }

                    // Either dimension at -1 makes both be read from the image file itself. Width
                    // 120 with height -1 still replaces both with the file's real size.
                    if (targetPictureWidth == -1 || targetPictureHeight == -1)
                    {
                        SystemUtil.GetPictureSizes(sourcePictureFullName, out targetPictureWidth, out targetPictureHeight);
                    }

                    // The seven-argument overload receives the working and original folders
                    // separately; targetPictureInsertedName is set through out.
                    retValue = ChangePicture(targetPictureWorkFolderPath, targetPictureFolderPath, targetPictureName, targetPictureLocation, targetPictureWidth, targetPictureHeight, out targetPictureInsertedName);
                }
                else
                {
                    // Reached when GetAffectedItem failed or gave a null name, so this code
                    // replaces the original failure code.
                    retValue = RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                // An exception is logged, and its code then goes through the same cancel and
                // error-list handling below.
                retValue = WriteException(ex);
            }

            // A user cancel counts as success, so no popup appears and errorMessages is left
            // alone.
            if (retValue == RetCodes.OperationCancelled)
            {
                retValue = RetCodes.Ok;
            }
            else
            {
                if (retValue != RetCodes.Ok)
                {
                    // A fresh list replaces whatever the field held, so only this failure is
                    // reported.
                    errorMessages = new List<string>();

                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retValue));
                    // The second line ends with a newline, which separates it from any text the
                    // popup shows after it.
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retValue) + Environment.NewLine);
                }
            }

            return (retValue);
        }

        #endregion

        #region change progressbar front picture

        /// <summary>
        /// Toolbar command for the front picture. It has the same result switch as the double-click
        /// handlers but drops the popup's return code, and exceptions are only logged.
        /// </summary>
        public void cmdChangeProgressbarFrontPicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = ChangeProgressbarFrontPictureFromObjectToolbar();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        // On this path errorMessages holds whatever ChangePicture or the code it
                        // calls stored, because ChangeProgressbarFrontPicture(target, source)
                        // fills no list itself.
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarChangeFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Context-menu twin of the toolbar command; it differs only in taking the target from
        /// lastContextedObject.
        /// </summary>
        public void cmdChangeProgressbarFrontPicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = ChangeProgressbarFrontPictureFromContextMenu();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarChangeFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Context-menu entry for the front picture. It returns Fail only through WriteException's
        /// replacement code when an exception occurs.
        /// </summary>
        public RetCodes ChangeProgressbarFrontPictureFromContextMenu()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = ChangeProgressbarFrontPicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Toolbar entry for the front picture; it targets the selected object.
        /// </summary>
        public RetCodes ChangeProgressbarFrontPictureFromObjectToolbar()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = ChangeProgressbarFrontPicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Passes an empty source name, which leaves the choice of picture to ChangePicture.
        /// </summary>
        private RetCodes ChangeProgressbarFrontPicture(StateMachineObjectDefinition targetProgressbar)
        {
            return (ChangeProgressbarFrontPicture(targetProgressbar, ""));
        }


        /// <summary>
        /// Front-picture counterpart of ChangeProgressbarBackPicture(target, source); only the
        /// property key differs.
        /// </summary>
        private RetCodes ChangeProgressbarFrontPicture(StateMachineObjectDefinition targetProgressbar, string sourcePictureFullName)
        {
            RetCodes retValue = RetCodes.Ok;

            try
            {
                // false marks the plain, not per-language, front picture, and "FrontPictureId"
                // picks the property to update.
                retValue = ChangePicture(false, targetProgressbar, sourcePictureFullName, "FrontPictureId");
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Double-click handler for the front picture; its popup title is the localized
        /// "cmdName_ProgressbarChangeFront" text.
        /// </summary>
        private void RequestChangeProgressbarFrontPicture_DoubleClick(object sender, EventArgs e)
        {
            RetCodes retValue = RetCodes.Ok;

            try
            {
                retValue = ChangeProgressbarFrontPicture();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarChangeFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }
        }


        /// <summary>
        /// Same flow as ChangeProgressbarBackPicture(), except that folder and file name are split
        /// again from the combined path before use.
        /// </summary>
        private RetCodes ChangeProgressbarFrontPicture()
        {
            string sourcePictureFullName = "";
            string targetPictureInsertedName = "";
            string targetPictureFolderPath = "";
            string targetPictureName = "";
            int targetPictureWidth = 0;
            int targetPictureHeight = 0;
            string targetPictureWorkFolderPath = "";
            MediaLocation targetPictureLocation = MediaLocation.Repository;
            RetCodes retValue = RetCodes.Ok;

            try
            {
                retValue = picEditor.GetAffectedItem(out targetPictureFolderPath, out targetPictureName, out targetPictureLocation, out targetPictureWidth, out targetPictureHeight);
                if ((retValue == RetCodes.Ok) && (targetPictureName != null))
                {
                    sourcePictureFullName = targetPictureFolderPath + @"\" + targetPictureName;
                }

                if (sourcePictureFullName != "")
                {
                    // The folder and name are taken again from the full path, so the values passed
                    // on below come from the combined string and not straight from
                    // GetAffectedItem.
                    targetPictureFolderPath = SystemUtil.GetFolderPath(sourcePictureFullName);
                    targetPictureName = SystemUtil.GetFileName_Ext(sourcePictureFullName);

                    if (PathManager.IsRepositoryPath(targetPictureFolderPath, CurrentPackage.FullRepositoryPath))
                    {
                        targetPictureWorkFolderPath = WorkPath + @"\" + PathManager.RemoveRepositoryPath(targetPictureFolderPath, CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        targetPictureWorkFolderPath = targetPictureFolderPath;
                    }

                    if (targetPictureWidth == -1 || targetPictureHeight == -1)
                    {
                        SystemUtil.GetPictureSizes(sourcePictureFullName, out targetPictureWidth, out targetPictureHeight);
                    }

                    // The working folder, original folder and sizes are prepared exactly as in the
                    // back variant before this call.
                    retValue = ChangePicture(targetPictureWorkFolderPath, targetPictureFolderPath, targetPictureName, targetPictureLocation, targetPictureWidth, targetPictureHeight, out targetPictureInsertedName);
                }
                else
                {
                    retValue = RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            // As in the back variant, a cancel becomes Ok and any other non-Ok code fills
            // errorMessages.
            if (retValue == RetCodes.OperationCancelled)
            {
                retValue = RetCodes.Ok;
            }
            else
            {
                if (retValue != RetCodes.Ok)
                {
                    errorMessages = new List<string>();

                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retValue));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retValue) + Environment.NewLine);
                }
            }

            return (retValue);
        }

        #endregion

        #region change progressbar back language picture

        /// <summary>
        /// Toolbar command for the per-language back picture; any code other than Ok,
        /// OperationCancelled and FailButMessageAlreadyShown shows a popup titled with
        /// "cmdName_ProgressbarChangeLanguageBack".
        /// </summary>
        public void cmdChangeProgressbarBackLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = ChangeProgressbarBackLanguagePictureFromObjectToolbar();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarChangeLanguageBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Context-menu version of the per-language back picture command; it shares the toolbar
        /// handler's result handling.
        /// </summary>
        public void cmdChangeProgressbarBackLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = ChangeProgressbarBackLanguagePictureFromContextMenu();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarChangeLanguageBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Targets lastContextedObject for the per-language back picture change.
        /// </summary>
        public RetCodes ChangeProgressbarBackLanguagePictureFromContextMenu()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = ChangeProgressbarBackLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Targets lastSelectedObject for the per-language back picture change.
        /// </summary>
        public RetCodes ChangeProgressbarBackLanguagePictureFromObjectToolbar()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = ChangeProgressbarBackLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// The empty source name is handed on unchanged to the two-argument overload.
        /// </summary>
        private RetCodes ChangeProgressbarBackLanguagePicture(StateMachineObjectDefinition targetProgressbar)
        {
            return (ChangeProgressbarBackLanguagePicture(targetProgressbar, ""));
        }


        /// <summary>
        /// Same property key as the plain back picture; only the language flag passed to
        /// ChangePicture differs.
        /// </summary>
        private RetCodes ChangeProgressbarBackLanguagePicture(StateMachineObjectDefinition targetProgressbar, string sourcePictureFullName)
        {
            RetCodes retValue = RetCodes.Ok;

            try
            {
                // true makes ChangePicture treat this as the per-language form of the back
                // picture.
                retValue = ChangePicture(true, targetProgressbar, sourcePictureFullName, "BackPictureId");
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Double-click handler for the per-language back picture. Its result switch matches the
        /// other handlers, and errorMessages is cleared after the popup.
        /// </summary>
        private void RequestChangeProgressbarBackLanguagePicture_DoubleClick(object sender, EventArgs e)
        {
            RetCodes retValue = RetCodes.Ok;

            try
            {
                retValue = ChangeProgressbarBackLanguagePicture();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarChangeLanguageBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }
        }


        /// <summary>
        /// Matches ChangeProgressbarBackPicture() step by step, including keeping GetAffectedItem's
        /// folder and name as they came.
        /// </summary>
        private RetCodes ChangeProgressbarBackLanguagePicture()
        {
            string sourcePictureFullName = "";
            string targetPictureInsertedName = "";
            string targetPictureFolderPath = "";
            string targetPictureName = "";
            int targetPictureWidth = 0;
            int targetPictureHeight = 0;
            string targetPictureWorkFolderPath = "";
            MediaLocation targetPictureLocation = MediaLocation.Repository;
            RetCodes retValue = RetCodes.Ok;

            try
            {
                // A non-Ok result or a null name here ends in CannotChangePictureNoId below.
                retValue = picEditor.GetAffectedItem(out targetPictureFolderPath, out targetPictureName, out targetPictureLocation, out targetPictureWidth, out targetPictureHeight);
                if ((retValue == RetCodes.Ok) && (targetPictureName != null))
                {
                    sourcePictureFullName = targetPictureFolderPath + @"\" + targetPictureName;
                }

                // Only a path built from a successful lookup gets past this check.
                if (sourcePictureFullName != "")
                {
                    if (PathManager.IsRepositoryPath(targetPictureFolderPath, CurrentPackage.FullRepositoryPath))
                    {
                        targetPictureWorkFolderPath = WorkPath + @"\" + PathManager.RemoveRepositoryPath(targetPictureFolderPath, CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        targetPictureWorkFolderPath = targetPictureFolderPath;
                    }

                    // The -1 sentinel causes the file to be read for its real dimensions.
                    if (targetPictureWidth == -1 || targetPictureHeight == -1)
                    {
                        SystemUtil.GetPictureSizes(sourcePictureFullName, out targetPictureWidth, out targetPictureHeight);
                    }

                    // No language flag is passed here; the call is the same as in the plain back
                    // variant.
                    retValue = ChangePicture(targetPictureWorkFolderPath, targetPictureFolderPath, targetPictureName, targetPictureLocation, targetPictureWidth, targetPictureHeight, out targetPictureInsertedName);
                }
                else
                {
                    retValue = RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            // A cancel is treated as success and produces no error list.
            if (retValue == RetCodes.OperationCancelled)
            {
                retValue = RetCodes.Ok;
            }
            else
            {
                if (retValue != RetCodes.Ok)
                {
                    errorMessages = new List<string>();

                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retValue));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retValue) + Environment.NewLine);
                }
            }

            return (retValue);
        }

        #endregion

        #region change progressbar front language picture

        /// <summary>
        /// Toolbar command for the per-language front picture; its popup title key is
        /// "cmdName_ProgressbarChangeLanguageFront".
        /// </summary>
        public void cmdChangeProgressbarFrontLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = ChangeProgressbarFrontLanguagePictureFromObjectToolbar();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarChangeLanguageFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Context-menu version of the per-language front picture command.
        /// </summary>
        public void cmdChangeProgressbarFrontLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = ChangeProgressbarFrontLanguagePictureFromContextMenu();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarChangeLanguageFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Targets lastContextedObject; an exception is logged and its code returned.
        /// </summary>
        public RetCodes ChangeProgressbarFrontLanguagePictureFromContextMenu()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = ChangeProgressbarFrontLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Targets lastSelectedObject; an exception is logged and its code returned.
        /// </summary>
        public RetCodes ChangeProgressbarFrontLanguagePictureFromObjectToolbar()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = ChangeProgressbarFrontLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Hands an empty source name to the two-argument overload.
        /// </summary>
        private RetCodes ChangeProgressbarFrontLanguagePicture(StateMachineObjectDefinition targetProgressbar)
        {
            return (ChangeProgressbarFrontLanguagePicture(targetProgressbar, ""));
        }


        /// <summary>
        /// Per-language front picture: language flag true and property key "FrontPictureId".
        /// </summary>
        private RetCodes ChangeProgressbarFrontLanguagePicture(StateMachineObjectDefinition targetProgressbar, string sourcePictureFullName)
        {
            RetCodes retValue = RetCodes.Ok;

            try
            {
                // true marks the per-language form; the key matches the plain front picture.
                retValue = ChangePicture(true, targetProgressbar, sourcePictureFullName, "FrontPictureId");
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Double-click handler for the per-language front picture; it shows errorMessages for any
        /// code not handled quietly and then clears the list.
        /// </summary>
        private void RequestChangeProgressbarFrontLanguagePicture_DoubleClick(object sender, EventArgs e)
        {
            RetCodes retValue = RetCodes.Ok;

            try
            {
                retValue = ChangeProgressbarFrontLanguagePicture();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarChangeLanguageFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }
        }


        /// <summary>
        /// Matches ChangeProgressbarFrontPicture(), including splitting folder and name again from
        /// the combined path.
        /// </summary>
        private RetCodes ChangeProgressbarFrontLanguagePicture()
        {
            string sourcePictureFullName = "";
            string targetPictureInsertedName = "";
            string targetPictureFolderPath = "";
            string targetPictureName = "";
            int targetPictureWidth = 0;
            int targetPictureHeight = 0;
            string targetPictureWorkFolderPath = "";
            MediaLocation targetPictureLocation = MediaLocation.Repository;
            RetCodes retValue = RetCodes.Ok;

            try
            {
                retValue = picEditor.GetAffectedItem(out targetPictureFolderPath, out targetPictureName, out targetPictureLocation, out targetPictureWidth, out targetPictureHeight);
                if ((retValue == RetCodes.Ok) && (targetPictureName != null))
                {
                    sourcePictureFullName = targetPictureFolderPath + @"\" + targetPictureName;
                }

                if (sourcePictureFullName != "")
                {
                    // The folder and name passed on below are derived from the combined path built
                    // above.
                    targetPictureFolderPath = SystemUtil.GetFolderPath(sourcePictureFullName);
                    targetPictureName = SystemUtil.GetFileName_Ext(sourcePictureFullName);

                    if (PathManager.IsRepositoryPath(targetPictureFolderPath, CurrentPackage.FullRepositoryPath))
                    {
                        targetPictureWorkFolderPath = WorkPath + @"\" + PathManager.RemoveRepositoryPath(targetPictureFolderPath, CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        targetPictureWorkFolderPath = targetPictureFolderPath;
                    }

                    if (targetPictureWidth == -1 || targetPictureHeight == -1)
                    {
                        SystemUtil.GetPictureSizes(sourcePictureFullName, out targetPictureWidth, out targetPictureHeight);
                    }

                    // Gets the working folder, the original folder and the size, which is resolved
                    // if it was -1.
                    retValue = ChangePicture(targetPictureWorkFolderPath, targetPictureFolderPath, targetPictureName, targetPictureLocation, targetPictureWidth, targetPictureHeight, out targetPictureInsertedName);
                }
                else
                {
                    retValue = RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            // A cancel becomes Ok; any other failure leaves problem and solution lines for the
            // handler's popup.
            if (retValue == RetCodes.OperationCancelled)
            {
                retValue = RetCodes.Ok;
            }
            else
            {
                if (retValue != RetCodes.Ok)
                {
                    errorMessages = new List<string>();

                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retValue));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retValue) + Environment.NewLine);
                }
            }

            return (retValue);
        }

        #endregion


        #region add progressbar back language picture

        /// <summary>
        /// Toolbar command that adds a per-language back picture; the popup title key is
        /// "cmdName_ProgressbarAddLanguageBack".
        /// </summary>
        public void cmdAddProgressbarBackLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = AddProgressbarBackLanguagePictureFromObjectToolbar();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        // The list shown is whatever AddLanguagePicture or the code it calls left
                        // in errorMessages, because the methods in this region never fill it.
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarAddLanguageBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Context-menu version of the add command; only the target source differs.
        /// </summary>
        public void cmdAddProgressbarBackLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = AddProgressbarBackLanguagePictureFromContextMenu();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarAddLanguageBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Adds a per-language back picture to the object the context menu was opened on.
        /// </summary>
        public RetCodes AddProgressbarBackLanguagePictureFromContextMenu()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = AddProgressbarBackLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Adds a per-language back picture to the selected object.
        /// </summary>
        public RetCodes AddProgressbarBackLanguagePictureFromObjectToolbar()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = AddProgressbarBackLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Passes an empty source name, which leaves the choice of file to AddLanguagePicture.
        /// </summary>
        private RetCodes AddProgressbarBackLanguagePicture(StateMachineObjectDefinition targetProgressbar)
        {
            return (AddProgressbarBackLanguagePicture(targetProgressbar, ""));
        }


        /// <summary>
        /// Routes to AddLanguagePicture with the back-picture key; an exception becomes
        /// WriteException's code.
        /// </summary>
        private RetCodes AddProgressbarBackLanguagePicture(StateMachineObjectDefinition targetProgressbar, string sourcePictureFullName)
        {
            RetCodes retValue = RetCodes.Ok;

            try
            {
                // The property key tells AddLanguagePicture which picture of the progressbar gets
                // the new language entry.
                retValue = AddLanguagePicture(targetProgressbar, sourcePictureFullName, "BackPictureId");
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }

        #endregion

        #region add progressbar front language picture

        /// <summary>
        /// Toolbar command that adds a per-language front picture; the popup title key is
        /// "cmdName_ProgressbarAddLanguageFront".
        /// </summary>
        public void cmdAddProgressbarFrontLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = AddProgressbarFrontLanguagePictureFromObjectToolbar();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarAddLanguageFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Context-menu version of the front add command.
        /// </summary>
        public void cmdAddProgressbarFrontLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = AddProgressbarFrontLanguagePictureFromContextMenu();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarAddLanguageFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Adds a per-language front picture to lastContextedObject.
        /// </summary>
        public RetCodes AddProgressbarFrontLanguagePictureFromContextMenu()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = AddProgressbarFrontLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Adds a per-language front picture to lastSelectedObject.
        /// </summary>
        public RetCodes AddProgressbarFrontLanguagePictureFromObjectToolbar()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                retValue = AddProgressbarFrontLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }


        /// <summary>
        /// Hands an empty source name to the two-argument overload.
        /// </summary>
        private RetCodes AddProgressbarFrontLanguagePicture(StateMachineObjectDefinition targetProgressbar)
        {
            return (AddProgressbarFrontLanguagePicture(targetProgressbar, ""));
        }


        /// <summary>
        /// Same as the back add path but with the "FrontPictureId" key.
        /// </summary>
        private RetCodes AddProgressbarFrontLanguagePicture(StateMachineObjectDefinition targetProgressbar, string sourcePictureFullName)
        {
            RetCodes retValue = RetCodes.Ok;

            try
            {
                // AddLanguagePicture receives the front key, so the front picture gets the new
                // language entry.
                retValue = AddLanguagePicture(targetProgressbar, sourcePictureFullName, "FrontPictureId");
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }

        #endregion

        #region remove progressbar back language picture

        /// <summary>
        /// Toolbar command that removes a per-language back picture; any failure code is shown
        /// under "cmdName_ProgressbarRemoveLanguageBack".
        /// </summary>
        public void cmdRemoveProgressbarBackLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = RemoveProgressbarBackLanguagePictureFromObjectToolbar();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        // errorMessages is shown as the worker left it and is then reset to null
                        // for the next command.
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarRemoveLanguageBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Context-menu version of the remove command; it shares the toolbar handler's result
        /// switch.
        /// </summary>
        public void cmdRemoveProgressbarBackLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retValue = RemoveProgressbarBackLanguagePictureFromContextMenu();

                switch (retValue)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retValue = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarRemoveLanguageBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// Removes the per-language back picture of the object the context menu was opened on; an
        /// exception is logged and its code returned.
        /// </summary>
        public RetCodes RemoveProgressbarBackLanguagePictureFromContextMenu()
        {
            RetCodes retValue = RetCodes.Fail;

            try
            {
                // The target is lastContextedObject, so the remove acts on the right-clicked
                // object even when another one is selected.
                retValue = RemoveProgressbarBackLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retValue = WriteException(ex);
            }

            return (retValue);
        }

        #endregion
    }
}
