/*
 * Handles the editor's commands for fonts, brand and the pictures on selection buttons. Each
 * command comes in toolbar and context-menu forms: the toolbar form acts on lastSelectedObject and
 * the context-menu form acts on lastContextedObject. Picture changes follow one path: find the
 * picture file being replaced, map its folder to a work folder, pick or receive a new picture,
 * check flash space, then copy it in under the old file name. After the copy, the package and the
 * open selection or screen editor are updated. Failures pass back as RetCodes with text in the
 * shared errorMessages list, which callers show in a popup and then clear.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinDock;

using static GigaTouch.GigaTouchGlobal;
using GigaTouch;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using GigaTouch.GigaTouchEventArgs;

using VallaNex;

namespace GigaTouch.Editors
{
	public partial class frmMMIEdit : frmGenericEdit 
	{
        /// <summary>
        /// Toolbar entry for editing a label's character font. Ok, OperationCancelled and
        /// FailButMessageAlreadyShown end quietly. Any other code shows errorMessages under the
        /// localized command title, then clears the list so the next command starts empty.
        /// </summary>
        public void cmdEditLabelCharFont_Toolbar(object sender, System.EventArgs e)
        {
            try
            {
                RetCodes ret = EditLabelCharFontFromObjectToolbar();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // The assert records that any unhandled code is expected to arrive with
                        // messages already filled in by the code that failed.
                        Debug.Assert(errorMessages != null);
                        ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_LabelCharEditFont"), errorMessages, true);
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
        /// Context-menu twin of the toolbar handler above, so the font editor gets the object that
        /// was right-clicked, not the selected one.
        /// </summary>
        public void cmdEditLabelCharFont_ContextMenu(object sender, System.EventArgs e)
        {
            try
            {
                RetCodes ret = EditLabelCharFontFromContextMenu();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        Debug.Assert(errorMessages != null);
                        ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_LabelCharEditFont"), errorMessages, true);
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
        /// Returns the EditFont result for the right-clicked object. An exception is turned into
        /// the code WriteException returns, so the calling handler still reaches its switch.
        /// </summary>
        public RetCodes EditLabelCharFontFromContextMenu()
        {
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = EditFont(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Same as the context-menu variant but uses lastSelectedObject, the object chosen for the
        /// object toolbar.
        /// </summary>
        public RetCodes EditLabelCharFontFromObjectToolbar()
        {
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = EditFont(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }

            return ret;
        }
        #region displayButton font file chooser

        /// <summary>
        /// Input-box font editing reuses the same EditFont path as label characters. Only the popup
        /// title key differs.
        /// </summary>
        public void cmdEditInputBoxFont_Toolbar(object sender, System.EventArgs e)
        {
            try
            {
                RetCodes ret = EditInputBoxFontFromObjectToolbar();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        Debug.Assert(errorMessages != null);
                        ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_InputBoxEditFont"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        public void cmdEditInputBoxFont_ContextMenu(object sender, System.EventArgs e)
        {
            try
            {
                RetCodes ret = EditInputBoxFontFromContextMenu();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        Debug.Assert(errorMessages != null);
                        ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_InputBoxEditFont"), errorMessages, true);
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
        /// Edits the font of the object under the context menu. Its result is handled like the
        /// label-character version.
        /// </summary>
        public RetCodes EditInputBoxFontFromContextMenu()
        {
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = EditFont(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Toolbar variant that works on lastSelectedObject.
        /// </summary>
        public RetCodes EditInputBoxFontFromObjectToolbar()
        {
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = EditFont(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }

            return ret;
        }
        #endregion

        #region selection brand

        /// <summary>
        /// Brand change from the toolbar. Unlike the font handlers, the exception is caught before
        /// the switch, so a thrown error also reaches the popup when WriteException returns a code
        /// that is not treated as silent.
        /// </summary>
        private void SelectionChangeBrand_Toolbar(object sender, System.EventArgs e)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                ret = ChangeBrand();
            } 
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }

            // Ok, user cancel and already-reported failures need no popup. Other codes display and
            // then clear errorMessages.
            switch (ret)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    Debug.Assert(errorMessages != null);
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionChangeBrand"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Context-menu form of the brand change. ChangeBrand takes no target, so this matches the
        /// toolbar handler line for line.
        /// </summary>
        public void SelectionChangeBrand_Context(object sender, System.EventArgs e)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                ret = ChangeBrand();
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }

            switch (ret)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    Debug.Assert(errorMessages != null);
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionChangeBrand"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }
        #endregion

        #region selection picture

        /// <summary>
        /// Each of the six state handlers below fixes one SelectionState and one source object.
        /// Their RetCodes results are ignored here, and only exceptions are logged.
        /// </summary>
        public void cmdChangeSelectionEnabledPicture_Toolbar(object sender, System.EventArgs e)
        {
            try
            {
                ChangeSelectionPictureFromObjectToolbar(SelectionState.Enabled);
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        public void cmdChangeSelectionDisabledPicture_Toolbar(object sender, System.EventArgs e)
        {
            try
            {
                ChangeSelectionPictureFromObjectToolbar(SelectionState.Disabled);
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        public void cmdChangeSelectionDispensingPicture_Toolbar(object sender, System.EventArgs e)
        {
            try
            {
                ChangeSelectionPictureFromObjectToolbar(SelectionState.Dispensing);
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        public void cmdChangeSelectionEnabledPicture_ContextMenu(object sender, System.EventArgs e)
        {
            try
            {
                ChangeSelectionPictureFromContextMenu(SelectionState.Enabled);
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        public void cmdChangeSelectionDisabledPicture_ContextMenu(object sender, System.EventArgs e)
        {
            try
            {
                ChangeSelectionPictureFromContextMenu(SelectionState.Disabled);
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        public void cmdChangeSelectionDispensingPicture_ContextMenu(object sender, System.EventArgs e)
        {
            try
            {
                ChangeSelectionPictureFromContextMenu(SelectionState.Dispensing);
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        /// <summary>
        /// Changes the picture of the right-clicked button for the given state, then reports any
        /// unhandled result code in a popup under the selection-picture title.
        /// </summary>
        public RetCodes ChangeSelectionPictureFromContextMenu(SelectionState pState)
        {
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = ChangeSelectionPicture(lastContextedObject, pState);
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }

            // The inner ChangeSelectionPicture may already have shown a popup and cleared
            // errorMessages before this switch runs.
            switch (ret)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    Debug.Assert(errorMessages != null);
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionChangePicture"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Thin wrappers that fix the state for callers needing a parameterless method.
        /// </summary>
        public RetCodes ChangeSelectionEnabledPictureFromObjectToolbar()
        {
            return ChangeSelectionPictureFromObjectToolbar(SelectionState.Enabled);
        }

        public RetCodes ChangeSelectionDisabledPictureFromObjectToolbar()
        {
            return ChangeSelectionPictureFromObjectToolbar(SelectionState.Disabled);
        }

        public RetCodes ChangeSelectionDispensingPictureFromObjectToolbar()
        {
            return ChangeSelectionPictureFromObjectToolbar(SelectionState.Dispensing);
        }

        /// <summary>
        /// Unlike the context-menu variant, this one shows no popup of its own. It returns the code
        /// after the inner call's own reporting.
        /// </summary>
        public RetCodes ChangeSelectionPictureFromObjectToolbar(SelectionState pState)
        {
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = ChangeSelectionPicture(lastSelectedObject, pState);
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Double-click paths hand the clicked button straight in, skipping lastSelectedObject and
        /// lastContextedObject.
        /// </summary>
        private RetCodes ChangeSelectionEnabledPicture_DoubleClick(StateMachineObjectDefinition targetButton)
        {
            return ChangeSelectionPicture(targetButton, SelectionState.Enabled);
        }
        private RetCodes ChangeSelectionDisabledPicture_DoubleClick(StateMachineObjectDefinition targetButton)
        {
            return ChangeSelectionPicture(targetButton, SelectionState.Disabled);
        }

        private RetCodes ChangeSelectionDispensingPicture_DoubleClick(StateMachineObjectDefinition targetButton)
        {
            return ChangeSelectionPicture(targetButton, SelectionState.Dispensing);
        }

        /// <summary>
        /// An empty source name tells the overload below to ask the user for a picture instead of
        /// using a given file.
        /// </summary>
        private RetCodes ChangeSelectionPicture(StateMachineObjectDefinition targetButton, SelectionState pState)
        {
            return ChangeSelectionPicture(targetButton, pState, "");
        }
        /// <summary>
        /// Resolves the file currently used by the button for this state and replaces it. With no
        /// source given, the user picks the new picture in Triad mode. With a source, that file is
        /// used directly and no picker is shown.
        /// </summary>
        private RetCodes ChangeSelectionPicture(StateMachineObjectDefinition targetButton, SelectionState pState, string sourcePictureFullName)
        {
            string pictureFullName = "";
            string importedPictureFullName = "";
            string pPath = "";
            string pFileName = "";
            MediaLocation pLocation = MediaLocation.Repository;
            string sourcePath = "";
            string sourceFileName = "";
            string pWorkPath = "";
            int pWidth = 0;
            int pHeight = 0;
            int sWidth = 0;
            int sHeight = 0;

            RetCodes ret = RetCodes.Ok;

            try
            {
                // The button definition is looked up by item and keyboard layout and supplies the
                // expected picture size.
                XmlStateMachine_Button b = CurrentPackage.MMI.GetSelectionButton(targetButton.Item, targetButton.KeyboardLayout);
                pWidth = b.SizeX; pHeight = b.SizeY;
                // Location and full name are both taken per state, so Enabled, Disabled and
                // Dispensing can point at different files.
                pLocation = CurrentPackage.MMI.GetSelectionPictureLocation(targetButton, pState);
                pictureFullName = CurrentPackage.MMI.GetSelectionPictureFullName(targetButton, pState);

                // A button with no picture name for this state cannot be changed, because the new
                // file is stored under the old file's name.
                if (pictureFullName != "")
                {
                    pPath = SystemUtil.GetFolderPath(pictureFullName);
                    pFileName = SystemUtil.GetFileName_Ext(pictureFullName);
                    // A folder inside the package repository is redirected to the matching folder
                    // under WorkPath, so the copy goes into the work area. Folders outside the
                    // repository are written to in place.
                    if (PathManager.IsRepositoryPath(pPath, CurrentPackage.FullRepositoryPath))
                    {
                        pWorkPath = WorkPath + "\\" + PathManager.RemoveRepositoryPath(pPath, CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        pWorkPath = pPath;
                    }

                    // A size of -1 in the button definition means unknown, so the real size is
                    // read from the existing picture file. It is used when comparing old and new
                    // sizes.
                    if ((pWidth == -1) || (pHeight == -1))
                    {
                        SystemUtil.GetPictureSizes(pictureFullName, out pWidth, out pHeight);
                    }

                    if (sourcePictureFullName == "")
                    {
                        ret = ChangeSelectionPicture(pWorkPath, pPath, pFileName, pLocation, pWidth, pHeight, GigaTouchGlobal.SelectionMode.Triad, out importedPictureFullName);
                    }
                    else
                    {
                        // Only the given source needs its size read from disk. The picker path
                        // reads the size of the chosen file later.
                        sourcePath = SystemUtil.GetFolderPath(sourcePictureFullName);
                        sourceFileName = SystemUtil.GetFileName_Ext(sourcePictureFullName);
                        SystemUtil.GetPictureSizes(sourcePictureFullName, out sWidth, out sHeight);
                        ret = ChangeSelectionPicture(pWorkPath, pPath, pFileName, pLocation, pWidth, pHeight, sourcePath, sourceFileName, sWidth, sHeight, out importedPictureFullName);
                    }

                    // Both previews are told the old and new names with the "TriadPicture" tag, so
                    // screens showing this button can refresh. The one that is open is notified,
                    // and both are notified when both are open.
                    if (ret == RetCodes.Ok)
                    {
                        if (scrEditor != null)
                        {
                            scrEditor.PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(importedPictureFullName, pictureFullName, "TriadPicture", targetButton));
                        }
                        if (scrList != null)
                        {
                            scrList.PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(importedPictureFullName, pictureFullName, "TriadPicture", targetButton));
                        }
                    }
                }
                else
                {
                    // The button has no picture defined for this state, so this code goes to the
                    // popup below.
                    ret = RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }

            // Popups appear here as well as in ChangeSelectionPictureFromContextMenu. The
            // context-menu path therefore runs two report switches in a row.
            switch (ret)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    Debug.Assert(errorMessages != null);
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionChangePicture"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Event handler for replacing one picture file with another across selections. Nothing is
        /// done unless both full names are non-null. The user must confirm twice: the initial
        /// question, then whether to affect selections that use the old file.
        /// </summary>
        private void RequestChangeSelectionPictures(object sender, ChangeItemsEventArgs e)
        {
            RetCodes ret = RetCodes.Ok;
            DialogResult diagRet = DialogResult.Yes;
            string pPicToUse_Path   = "";
            string pPicToUse_Name   = "";
            string pPicToUse_Full   = "";
            string pPicToEliminate_Path     = "";
            string pPicToEliminate_Name     = "";
            string pPicToEliminate_Full     = "";
            string pWorkPath                = "";
            string pPicToEliminate          = "";
            MediaLocation pPicToEliminate_Location = MediaLocation.Repository;
            string pictureFullName          = "";
            int pPicToEliminate_Width       = 0;
            int pPicToEliminate_Height      = 0;
            int pPicToUse_Width             = 0;
            int pPicToUse_Height            = 0;

            try
            {
                // Only the full names are checked for null. The path and name parts are copied
                // from the event as they are.
                if ((e.FileToUse_Full != null) && (e.FileToEliminate_Full != null))
                {
                    pPicToUse_Full          = e.FileToUse_Full;
                    pPicToEliminate_Full    = e.FileToEliminate_Full;
                    pPicToUse_Path          = e.FileToUse_Path;
                    pPicToUse_Name          = e.FileToUse_Name;
                    pPicToEliminate_Path    = e.FileToEliminate_Path;
                    pPicToEliminate_Name    = e.FileToEliminate_Name;
                    pPicToEliminate_Location = e.FileToEliminate_Location;

                    // Any answer other than Yes, or a failing ask, skips the rest. A cancel stays
                    // silent because OperationCancelled is turned into Ok below.
                    ret = AskChangeSelectionPictureInitialQuestion(out diagRet);

                    if ((ret == RetCodes.Ok) && (diagRet == DialogResult.Yes))
                    {
                        ret = AskAffectSelections(pPicToEliminate_Name, pPicToEliminate_Path, pPicToUse_Path, out diagRet);

                        if ((ret == RetCodes.Ok) && (diagRet == DialogResult.Yes))
                        {
                            // The picture editor's preview is closed before the file that replaces
                            // it is written.
                            picEditor.ClosePreview();
                            // The same repository-to-WorkPath mapping as elsewhere, based on the
                            // folder of the picture being replaced.
                            if (PathManager.IsRepositoryPath(pPicToEliminate_Path, CurrentPackage.FullRepositoryPath))
                            {
                                pWorkPath = WorkPath + "\\" + PathManager.RemoveRepositoryPath(pPicToEliminate_Path, CurrentPackage.FullRepositoryPath);
                            }
                            else
                            {
                                pWorkPath = pPicToEliminate_Path;
                            }
                            // GetUniquePictureName fills pPicToEliminate from the two folders, the
                            // work path and the name of the picture to use. Its result is passed
                            // to the core copy as the new picture's file name.
                            ret = GetUniquePictureName(pPicToUse_Path, pPicToEliminate_Path, pWorkPath, pPicToUse_Name, out pPicToEliminate);
                            if (ret == RetCodes.Ok)
                            {
                                // Both sizes are read from the files themselves, for the size
                                // check that AskAffectPictures runs inside the core copy.
                                SystemUtil.GetPictureSizes(pPicToEliminate_Full, out pPicToEliminate_Width, out pPicToEliminate_Height);
                                SystemUtil.GetPictureSizes(pPicToUse_Full, out pPicToUse_Width, out pPicToUse_Height);
                                ret = ChangeSelectionPicture(pWorkPath, pPicToEliminate_Path, pPicToEliminate_Name, pPicToEliminate_Location, pPicToEliminate_Width, pPicToEliminate_Height, pPicToUse_Name, pPicToEliminate, pPicToUse_Width, pPicToUse_Height, out pictureFullName);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }

            // A user cancel is not an error for this event.
            if (ret == RetCodes.OperationCancelled)
            {
                ret = RetCodes.Ok;
            }

            // Problem and solution text is only stored in errorMessages. This handler shows no
            // popup.
            if (ret != RetCodes.Ok)
            {
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouch.GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(ret));
                errorMessages.Add(GigaTouch.GigaTouchGlobal.DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
            }
        }

        /// <summary>
        /// The toolbar and context-menu forms do the same thing. The selection editor, not the last
        /// selected object, decides which picture is affected, and the return value is discarded.
        /// </summary>
        public void ChangeSelectionPicture_Toolbar(object sender, System.EventArgs e)
        {
            try
            {
                ChangeSelectionPicture();
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        public void ChangeSelectionPicture_ContextMenu(object sender, System.EventArgs e)
        {
            try
            {
                ChangeSelectionPicture();
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        /// <summary>
        /// Event handler that replaces a selection picture described by the event arguments. The
        /// user picks the new file, and e.Mode decides whether the picture or its mask is changed.
        /// </summary>
        private void RequestChangeSelectionPicture(object sender, SelectionPictureEventArgs e)
        {
            string importedPictureFullName = "";
            int pWidth = 0;
            int pHeight = 0;
            string pWorkPath = "";
            MediaLocation pLocation = MediaLocation.Repository;
            RetCodes ret = RetCodes.Ok;

            try
            {
                // An empty source name only sets NoImageSelected, which this handler does not
                // report.
                if (e.SourceFullFileName != "")
                {
                    // The source folder is the one being replaced, so it is mapped to its work
                    // folder as in the other entry points.
                    if (PathManager.IsRepositoryPath(e.SourcePath, CurrentPackage.FullRepositoryPath))
                    {
                        pWorkPath = WorkPath + "\\" + PathManager.RemoveRepositoryPath(e.SourcePath, CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        pWorkPath = e.SourcePath;
                    }

                    // The event's sizes are cast to int, and -1 in either one means the size is
                    // read from the file.
                    pWidth = (int)e.SourceWidth;
                    pHeight = (int)e.SourceHeight;
                    if ((pWidth == -1) || (pHeight == -1))
                    {
                        SystemUtil.GetPictureSizes(e.SourceFullFileName, out pWidth, out pHeight);
                    }

                    // The location always stays MediaLocation.Repository here, because the event
                    // carries none.
                    ret = ChangeSelectionPicture(pWorkPath, e.SourcePath, e.SourceFileName, pLocation, pWidth, pHeight, e.Mode, out importedPictureFullName);

                    // Cancelling is turned into Ok before the switch, so the switch's
                    // OperationCancelled case is never reached here.
                    if (ret == RetCodes.OperationCancelled)
                    {
                        ret = RetCodes.Ok;
                    }

                    // The inner call may already have filled errorMessages. The list is rebuilt
                    // here from the final code before it is shown and cleared.
                    switch (ret)
                    {
                        case RetCodes.Ok:
                            break;
                        case RetCodes.OperationCancelled:
                            break;
                        case RetCodes.FailButMessageAlreadyShown:
                            break;
                        default:
                            errorMessages = new List<string>();
                            errorMessages.Add(GigaTouch.GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(ret));
                            errorMessages.Add(GigaTouch.GigaTouchGlobal.DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionChangePicture"), errorMessages, true);
                            errorMessages = null;
                            break;
                    }
                }
                else
                {
                    ret = RetCodes.NoImageSelected;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        //used by ChangeSelectionPicture_Toolbar and ChangeSelectionPicture_ContextMenu events
        private RetCodes ChangeSelectionPicture()
        {
            // The selection editor reports which picture file is affected, its location, its size,
            // and whether it should be replaced whole instead of as a Triad.
            string pPicToEliminate_Name = "";
            string pPicToEliminate_Path = "";
            string importedPictureFullName = "";
            int pPicToEliminate_Width = 0;
            int pPicToEliminate_Height = 0;
            MediaLocation pPicToEliminate_Location = MediaLocation.Repository;
            bool zDoNotSplit = false;
            string pWorkPath = "";

            //a. ask left picture to change
            //b. select new one
            //c. eliminate old ones
            //   copy to original folder (remove attributes)
            //   update originals
            //d. and update any screen using the left one? not if left image is not in dll also we would have to ask what mask to use and on screen
            //   that may not be very intuitive
            //e. verify if subselections are using the left one to inform

            RetCodes ret = RetCodes.Ok;

            // With no selection editor open, ret stays Ok and both strings stay empty, so nothing
            // is changed and Ok is returned.
            if (selEditor != null)
            {
                ret = selEditor.GetAffectedPicture(out pPicToEliminate_Path, out pPicToEliminate_Name, out pPicToEliminate_Location, out zDoNotSplit, out pPicToEliminate_Width, out pPicToEliminate_Height);
            }

            // An empty path or name from GetAffectedPicture means no picture is to be changed, and
            // Ok is passed through.
            if ((ret == RetCodes.Ok) && (pPicToEliminate_Path != "") && (pPicToEliminate_Name != ""))
            {
                if (PathManager.IsRepositoryPath(pPicToEliminate_Path, CurrentPackage.FullRepositoryPath))
                {
                    pWorkPath = WorkPath + "\\" + PathManager.RemoveRepositoryPath(pPicToEliminate_Path, CurrentPackage.FullRepositoryPath);
                }
                else
                {
                    pWorkPath = pPicToEliminate_Path;
                }

                // A width or height of -1 is unknown and is measured from the file built from the
                // trimmed folder plus name.
                if ((pPicToEliminate_Width == -1) || (pPicToEliminate_Height == -1))
                {
                    SystemUtil.GetPictureSizes(pPicToEliminate_Path.TrimEnd('\\') + "\\" + pPicToEliminate_Name, out pPicToEliminate_Width, out pPicToEliminate_Height);
                }

                // zDoNotSplit sends the change to ChangePicture for a whole-picture replace.
                // Otherwise the Triad selection path is used.
                if (zDoNotSplit)
                {
                    ret = ChangePicture(pWorkPath, pPicToEliminate_Path, pPicToEliminate_Name, pPicToEliminate_Location, pPicToEliminate_Width, pPicToEliminate_Height, out importedPictureFullName);
                }
                else
                {
                    ret = ChangeSelectionPicture(pWorkPath, pPicToEliminate_Path, pPicToEliminate_Name, pPicToEliminate_Location, pPicToEliminate_Width, pPicToEliminate_Height, GigaTouchGlobal.SelectionMode.Triad, out importedPictureFullName);
                }
            }

            // A user cancel returns Ok, so the caller sees nothing to report.
            if (ret == RetCodes.OperationCancelled)
            {
                ret = RetCodes.Ok;
            }

            // Messages already left by a deeper call are kept. Generic problem and solution lines
            // are added only when none exist.
            if ((ret != RetCodes.Ok) && (errorMessages == null))
            {
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouch.GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(ret));
                errorMessages.Add(GigaTouch.GigaTouchGlobal.DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
            }

            return ret;
        }

        //used by ChangeSelectionPicture
        private RetCodes ChangeSelectionPicture(string pWorkPath, string pPicToEliminate_Path, string pPicToEliminate_Name, MediaLocation pPicToEliminate_Location, int pPicToEliminate_Width, int pPicToEliminate_Height, GigaTouchGlobal.SelectionMode pSelectionMode, out string importedPictureFullName)
        {
            // Asks the user for the new picture file, checks it against the free flash space, then
            // passes it to the Triad picture copy or the mask change, depending on the selection
            // mode.
            DialogResult diagRet = DialogResult.OK;
            string pPicToUse_Name = "";
            int pPicToUse_Width = 0;
            int pPicToUse_Height = 0;
            // Byte sizes of the new file and the file it replaces. Both stay 0 when a file is
            // missing, so a missing old file counts as freeing nothing.
            long neededFreeMemory = 0;
            long currentMemory = 0;

            RetCodes ret = RetCodes.Ok;
            importedPictureFullName = "";

            // pPicToUse_Name comes back as a full path, which is later split with
            // Path.GetDirectoryName and Path.GetFileName.
            ret = GetSourceSelectionPicture(out pPicToUse_Name, out diagRet);

            // Work continues only for an Ok result, an OK dialog answer and a non-empty choice.
            // Otherwise ret passes through unchanged.
            if ((ret == RetCodes.Ok) && (diagRet == DialogResult.OK) && (pPicToUse_Name != ""))
            {
                if ((pPicToUse_Name != "") && (pWorkPath != null) && (pPicToEliminate_Name != null) && (ret == RetCodes.Ok))
                {
                    // The flash check runs only when the package has a flash size above 0. A size
                    // of 0 skips it.
                    if (CurrentPackage.FlashSize > 0L)
                    {
                        // The old file's size is added back to the free space, because the new
                        // file overwrites it.
                        if (SystemUtil.FileExists(pPicToEliminate_Path.TrimEnd('\\') + "\\" + pPicToEliminate_Name))
                        {
                            currentMemory = new System.IO.FileInfo(pPicToEliminate_Path.TrimEnd('\\') + "\\" + pPicToEliminate_Name).Length;
                        }

                        if (SystemUtil.FileExists(pPicToUse_Name))
                        {
                            neededFreeMemory = new System.IO.FileInfo(pPicToUse_Name).Length;
                        }

                        // The file is too large when it grows and leaves under 100 bytes. For
                        // example, with 1000 bytes free, an old file of 500 and a new file of
                        // 1450: 1000 + 500 − 1450 = 50, which is under 100, so the change is
                        // refused. A new file no larger than the old one always passes.
                        if ((neededFreeMemory > currentMemory) && ((CurrentPackage.ReviewPackage.GetFreeSizeFlash(CurrentPackage.FlashSize) + currentMemory) - neededFreeMemory < 100))
                        {
                            ret = RetCodes.FileTooLarge;
                            errorMessages = new List<string>();
                            errorMessages.Add(GigaTouch.GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(ret));
                            errorMessages.Add(GigaTouch.GigaTouchGlobal.DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
                            // Adds a third line giving both byte counts, so the user sees how far
                            // over the limit the file is.
                            errorMessages.Add(LocalizationManager.GetString("NewContentSize") + " " + neededFreeMemory + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + ((CurrentPackage.ReviewPackage.GetFreeSizeFlash(CurrentPackage.FlashSize) + currentMemory)).ToString() + " Bytes");
                            PopupManager.ShowMessagePopup(this, "", errorMessages, true);
                            // When AllowOversizeEdit is set in the user config, the warning is
                            // shown but the change goes ahead. Otherwise the code becomes
                            // FailButMessageAlreadyShown so callers don't show the popup again.
                            if (Program.UserConfig.AllowOversizeEdit)
                            {
                                ret = RetCodes.Ok;
                            }
                            else
                            {
                                ret = RetCodes.FailButMessageAlreadyShown; //canceled
                            }
                        }
                    }
                }
                // The size is read from the chosen file here, after the flash check, and compared
                // in AskAffectPictures.
                if (ret == RetCodes.Ok)
                {
                    SystemUtil.GetPictureSizes(pPicToUse_Name, out pPicToUse_Width, out pPicToUse_Height);
                    // Triad mode replaces the picture file. Any other mode goes to
                    // ChangeSelectionMask with the same arguments.
                    if (pSelectionMode == GigaTouchGlobal.SelectionMode.Triad)
                    {
                        ret = ChangeSelectionPicture(pWorkPath, pPicToEliminate_Path, pPicToEliminate_Name, pPicToEliminate_Location, pPicToEliminate_Width, pPicToEliminate_Height, Path.GetDirectoryName(pPicToUse_Name), Path.GetFileName(pPicToUse_Name), pPicToUse_Width, pPicToUse_Height, out importedPictureFullName);
                    }
                    else
                    {
                        ret = ChangeSelectionMask(pWorkPath, pPicToEliminate_Path, pPicToEliminate_Name, pPicToEliminate_Location, pPicToEliminate_Width, pPicToEliminate_Height, Path.GetDirectoryName(pPicToUse_Name), Path.GetFileName(pPicToUse_Name), pPicToUse_Width, pPicToUse_Height, out importedPictureFullName);
                    }
                }
            }

            // Any code other than Ok, OperationCancelled or FailButMessageAlreadyShown leaves a
            // new problem/solution pair in errorMessages for the caller.
            switch (ret)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouch.GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(ret));
                    errorMessages.Add(GigaTouch.GigaTouchGlobal.DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            return ret;
        }

        //used by everything
        private RetCodes ChangeSelectionPicture(string pPicWorkPath, string pPicToEliminate_Path, string pPicToEliminate_Name, MediaLocation pPicToEliminate_Location, int pPicToEliminate_Width, int pPicToEliminate_Height, string pPicToUse_Path, string pPicToUse_Name, int pPicToUse_Width, int pPicToUse_Height, out string importedPictureFullName)
        {
            // Core replacement step shared by every path. The user confirms the change and the
            // size comparison. The new file is copied into the work folder under the old file's
            // name, and the package and open editors are then pointed at it.
            RetCodes ret = RetCodes.Ok;
            DialogResult diagRet = DialogResult.None;

            importedPictureFullName = "";

            try
            {
                // An empty source path or name is an error only when there is an old name to
                // replace. A null old name leaves ret Ok, and the guards below then skip the copy.
                if ((pPicToUse_Name == "") || (pPicToUse_Path == ""))
                {
                    if (pPicToEliminate_Name != null)
                    {
                        ret = RetCodes.NoImageSelected;
                    }
                }

                // The initial question is asked only if no error came before it.
                if (ret == RetCodes.Ok)
                {
                    ret = AskChangeSelectionPictureInitialQuestion(out diagRet);
                }

                // diagRet starts at None, so a skipped question never counts as a cancel. A No or
                // Cancel answer makes ret OperationCancelled.
                if ((diagRet == DialogResult.Cancel) || (diagRet == DialogResult.No))
                {
                    ret = RetCodes.OperationCancelled;
                }

                // The size comparison is asked only when all inputs are present, using both widths
                // and heights.
                if ((ret == RetCodes.Ok) && (pPicToUse_Path != "") && (pPicToUse_Name != "") && (pPicWorkPath != null) && (pPicToEliminate_Name != null))
                {
                    ret = AskAffectPictures(pPicToEliminate_Width, pPicToEliminate_Height, pPicToUse_Width, pPicToUse_Height, out diagRet);
                }

                // A refusal at the size question also cancels the change.
                if ((diagRet == DialogResult.Cancel) || (diagRet == DialogResult.No))
                {
                    ret = RetCodes.OperationCancelled;
                }

                // The imported name is set even on failure. It is always the work folder plus the
                // old file name, because the new picture takes the old name.
                importedPictureFullName = pPicWorkPath + "\\" + pPicToEliminate_Name;

                if (ret == RetCodes.Ok)
                {
                    // The copy writes pPicToUse_Name from pPicToUse_Path into pPicWorkPath as
                    // pPicToEliminate_Name.
                    ret = SystemUtil.CopyFile(pPicWorkPath, pPicToUse_Path, pPicToEliminate_Name, pPicToUse_Name, true);
                }

                if (ret == RetCodes.Ok)
                {
                    // The read-only attribute is removed from the copied file, because later edits
                    // of the work copy write to it.
                    ret = SystemUtil.RemoveReadOnlyAttribute(importedPictureFullName);
                    if (ret == RetCodes.Ok)
                    {
                        // The MMI model is pointed at the file in the work folder before the
                        // package is marked edited. A failure here stops the editor refresh.
                        ret = CurrentPackage.MMI.UpdateSelectionPicturePath(pPicToEliminate_Name, pPicWorkPath);
                        if (ret == RetCodes.Ok)
                        {
                            // The original location plus name is marked as edited, not the work
                            // copy path.
                            CurrentPackage.SetEdited(pPicToEliminate_Path + "\\" + pPicToEliminate_Name);
                            // When a selection editor is open it reloads from the old and new
                            // paths and marks the Triad edited. Otherwise an open screen editor
                            // updates the picture, and an open screen list then reloads its
                            // SelectionButton previews.
                            if (selEditor != null)
                            {
                                ret = selEditor.ReloadSelectionPictures(pPicToEliminate_Path.TrimEnd('\\') + "\\" + pPicToEliminate_Name, importedPictureFullName);
                                if (ret == RetCodes.Ok)
                                {
                                    selEditor.SetTriadEdited(pPicToEliminate_Name);
                                }
                            }
                            else if (scrEditor != null)
                            {
                                ret = scrEditor.UpdateSelectionPicture(pPicWorkPath + "\\" + pPicToEliminate_Name, pPicToEliminate_Path + "\\" + pPicToEliminate_Name);
                                if ((ret == RetCodes.Ok) && (scrList != null))
                                {
                                    ret = scrList.ReloadPreviews(PreviewableScreenObject.SelectionButton);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }

            return ret;
        }
        #endregion
    }
}
