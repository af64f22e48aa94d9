/*
 * Runs the MMI editor's selection commands: replacing a selection mask picture, moving a selection
 * to another picture triad, swapping or resorting selection buttons, editing a selection font and
 * ungrouping battery promos. Toolbar, context-menu and double-click handlers pick a target and
 * pass it to core routines. Those routines ask the user to confirm, change
 * GigaTouchGlobal.CurrentPackage.MMI, mark the package edited, and then refresh selEditor or
 * scrEditor plus scrList. Results travel as RetCodes. Core routines fill the shared errorMessages
 * list, and handlers show it and reset it to null, except on Ok, OperationCancelled or
 * FailButMessageAlreadyShown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Documents.Excel;

using GigaTouch.Package;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Editors;
using GigaTouch.PopupScreen;
using GigaTouch.GTGlobal;

namespace GigaTouch.Editors
{
    using static GigaTouchGlobal;

    public partial class frmMMIEdit: frmGenericEdit
    {
        #region Change Pictures

        /// <summary>
        /// Replaces the picture named pPicToEliminate_Name with the file
        /// pPicToUse_Path/pPicToUse_Name, writing it into pPicWorkPath, and then updates the
        /// package and the open editor. Each step runs only while callResult is still Ok, so the
        /// first failure or cancellation skips the rest and is returned. The two width/height pairs
        /// are used only to ask whether other pictures are affected.
        /// </summary>
        private RetCodes ChangeSelectionMask(string pPicWorkPath
                                            , string pPicToEliminate_Path, string pPicToEliminate_Name, MediaLocation pPicToEliminate_Location, int pPicToEliminate_Width, int pPicToEliminate_Height
                                            , string pPicToUse_Path, string pPicToUse_Name, int pPicToUse_Width, int pPicToUse_Height
                                            , out string importedPictureFullName)
        {
            RetCodes callResult = RetCodes.Ok;

            DialogResult dialogResult = DialogResult.None;

            // Out parameters must be assigned before any return, so this empty default holds until
            // the name is built further down.
            importedPictureFullName = "";

            #region Checks if the user cancelled the file browsing

            try
            {


                // An empty source name or path is reported as NoImageSelected only when there is a
                // picture to replace. With a null pPicToEliminate_Name, callResult stays Ok.
                if (pPicToUse_Name == "" || pPicToUse_Path == "")
                {
                    if (pPicToEliminate_Name != null)
                    {
                        callResult = RetCodes.NoImageSelected;
                    }
                }

                #region Check if there are selections affected

                if (callResult == RetCodes.Ok)
                {
                    if (pPicToUse_Path != "" && pPicToUse_Name != "")
                    {
                        // The question is asked only when both a source file and a target name
                        // exist. Otherwise dialogResult stays None and the cancellation test below
                        // does not fire.
                        if (pPicWorkPath != null && pPicToEliminate_Name != null)
                        {
                            // AskAffectPictures compares the old and new sizes and returns the
                            // user's answer through dialogResult.
                            callResult = AskAffectPictures(pPicToEliminate_Width, pPicToEliminate_Height,
                                                           pPicToUse_Width, pPicToUse_Height,
                                                           out dialogResult);
                        }
                    }


                    // Both No and Cancel abort the replacement. Only Yes, or a question that was
                    // never shown, lets the copy go ahead.
                    if (dialogResult == DialogResult.Cancel ||
                        dialogResult == DialogResult.No)
                    {
                        callResult = RetCodes.OperationCancelled;
                    }
                }
                #endregion

                #region Actual picture replace
                // The result name is set even when an earlier step failed, so callers get the
                // target path whatever callResult says. For example, work path "C:\w" and name
                // "m.png" give "C:\w\m.png".
                importedPictureFullName = pPicWorkPath + "\\" + pPicToEliminate_Name;

                if (callResult == RetCodes.Ok)
                {
                    // The copy is given the work directory, the source directory and both file
                    // names. The next step treats the copy as living under the eliminated
                    // picture's name in the work directory.
                    callResult = SystemUtil.CopyFile(pPicWorkPath, pPicToUse_Path, pPicToEliminate_Name, pPicToUse_Name, true);
                }

                if (callResult == RetCodes.Ok)
                {
                    // The copied file may carry a read-only attribute from its source. Clearing it
                    // lets later edits or saves overwrite the file.
                    callResult = SystemUtil.RemoveReadOnlyAttribute(importedPictureFullName);
                    if (callResult == RetCodes.Ok)
                    {
                        // The picture now lives in the unpacked work area, so its location in the
                        // package's MMI picture list is switched to Unpacked.
                        callResult = GigaTouchGlobal.CurrentPackage.UpdatePictureLocation(pPicToEliminate_Name, MediaLocation.Unpacked, PicturesFiles.MMI);

                        if (callResult == RetCodes.Ok)
                        {
                            // Flags the original packaged path, not the work copy, as edited.
                            GigaTouchGlobal.CurrentPackage.SetEdited(pPicToEliminate_Path + "\\" + pPicToEliminate_Name);
                            // Only one view is refreshed: the selection editor when it exists,
                            // otherwise the screen editor.
                            if (this.selEditor != null)
                            {
                                // TrimEnd keeps a trailing backslash on the path from doubling.
                                // For example, "C:\pkg\" with "m.png" becomes "C:\pkg\m.png". Here
                                // the old path comes first and the new file second.
                                callResult = selEditor.ReloadSelectionMasks(pPicToEliminate_Path.TrimEnd('\\') + "\\" + pPicToEliminate_Name,
                                                                            importedPictureFullName);
                            }
                            else if (this.scrEditor != null)
                            {
                                // Argument order is the reverse of the selection-editor branch:
                                // the new work file first, then the original path.
                                callResult = scrEditor.UpdateSelectionMask(pPicWorkPath + "\\" + pPicToEliminate_Name,
                                                                           pPicToEliminate_Path + "\\" + pPicToEliminate_Name);
                                if (callResult == RetCodes.Ok)
                                {
                                    // Thumbnails in the screen list are rebuilt only after the
                                    // screen editor has accepted the new mask.
                                    callResult = scrList.ReloadPreviews(PreviewableScreenObject.SelectionButton);
                                }
                            }
                        }
                    }
                }

                #endregion
            }
            catch (Exception exc)
            {
                // Any exception is turned into a RetCode by WriteException, so callers never see
                // it thrown.
                callResult = GigaTouchGlobal.WriteException(exc);
            }
            #endregion

            return callResult;
        }

        /// <summary>
        /// Shows a Yes/No/Cancel question warning that changing the selection picture affects
        /// product editing. The caller must read dialogResult; the returned code only reports
        /// whether the popup itself worked.
        /// </summary>
        private RetCodes AskChangeSelectionPictureInitialQuestion(out DialogResult dialogResult)
        {
            string infoMessage = "";
            dialogResult = DialogResult.None;


            infoMessage = Localization.LocalizationManager.GetString("NoProductEditOnSelectionPictureChange")
                        + ". "
                        + Localization.LocalizationManager.GetString("AskContinue") + "?";

            return PopupManager.ShowQuestionPopup(this.ParentForm, infoMessage, PopupButtons.YesNoCancel, out dialogResult);
        }

        private RetCodes GetSourceSelectionPicture(out string sourceFileFull, out DialogResult dialogResult)
        {
            RetCodes callResult = RetCodes.Ok;
            string initialDir = "";
            string initialFileName = "";
            string formatString = "";
            ImportExportManager.ImportExportFormat exportFormat;
            List<ImportExportManager.ImportExportFormat> supportedFormats;

            // The file dialog offers only one format: the selection picture file type stored in
            // the package's MMI settings.
            formatString = GigaTouchGlobal.CurrentPackage.MMI.SelectionPicturesFiletype;

            exportFormat = ImportExportManager.GetFileFormatFromFormatName(formatString);
            // ShowExplorerPopup takes a list of formats, so the single format is wrapped in a
            // one-item list.
            supportedFormats = new List<ImportExportManager.ImportExportFormat>(new ImportExportManager.ImportExportFormat[] { exportFormat });

            dialogResult = DialogResult.None;
            sourceFileFull = "";

            try
            {
                // The last imported path seeds the dialog. It is split into a folder and a file
                // name so the dialog opens in that folder with that file preselected.
                if (Program.UserConfig.LastSelectionPictureImportPath != "")
                {
                    initialFileName = Path.GetFileName(Program.UserConfig.LastSelectionPictureImportPath);
                    initialDir = Path.GetDirectoryName(Program.UserConfig.LastSelectionPictureImportPath);
                    // Path.GetDirectoryName returns null for a root path such as "C:\", so the
                    // folder falls back to empty instead of passing null to the popup.
                    if (initialDir == null)
                    {
                        initialDir = "";
                    }
                }
                callResult = PopupManager.ShowExplorerPopup(this.ParentForm,
                                                            Localization.LocalizationManager.GetString("ChooseSourcePicture"),
                                                            initialDir, initialFileName,
                                                            supportedFormats, out dialogResult,
                                                            out sourceFileFull,
                                                            ref exportFormat);
                // The remembered path is updated only on a confirmed choice.
                if (callResult == RetCodes.Ok && dialogResult == DialogResult.OK)
                {
                    // User settings are saved only when the chosen file differs, which avoids
                    // rewriting the config on every import of the same file.
                    if (sourceFileFull != Program.UserConfig.LastSelectionPictureImportPath)
                    {
                        Program.UserConfig.LastSelectionPictureImportPath = sourceFileFull;
                        Program.UserConfig.Save(SaveMode.Overwrite);
                    }
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    // Cancel becomes OperationCancelled even if the popup call reported an error.
                    // Other dialog results fall through with callResult unchanged.
                    callResult = RetCodes.OperationCancelled;
                }
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
            return callResult;
        }


        /// <summary>
        /// Lists the selections that use the picture being replaced and asks whether to continue.
        /// When the MMI returns null, no question is shown and the method returns Ok with
        /// dialogResult still None.
        /// </summary>
        private RetCodes AskAffectSelections(string pictureToEliminate_Path, string pictureToEliminate_Name, string pictureToUse_Name,
                                             out DialogResult dialogResult)
        {
            RetCodes callResult = RetCodes.Ok;
            dialogResult = DialogResult.None;

            string affectedButtonsDescription = "";
            List<string> affectedDescriptions = null;

            affectedDescriptions = GigaTouchGlobal.CurrentPackage.MMI.GetAffectedSelectionDescriptions(pictureToEliminate_Path, pictureToEliminate_Name);
            if (affectedDescriptions != null)
            {
                // Joins the descriptions with ", ", adding the separator only before the second
                // and later items. For example, ["A", "B"] becomes "A, B". An empty list gives an
                // empty string, but the question is still shown.
                for (int cont = 0; cont < affectedDescriptions.Count; cont++)
                {
                    if (affectedButtonsDescription != "")
                    {
                        affectedButtonsDescription += ", ";
                    }
                    affectedButtonsDescription += affectedDescriptions[cont];
                }

                // The message reads: localized header, colon, affected list, then a new line and
                // the localized "continue?" prompt.
                affectedButtonsDescription = Localization.LocalizationManager.GetString("SelectionsEditedByTriadChange")
                                           + ":" + affectedButtonsDescription;
                affectedButtonsDescription += Environment.NewLine
                                           + Localization.LocalizationManager.GetString("AskContinue")
                                           + "?";

                // Unlike the other questions here, this popup is owned by the editor itself rather
                // than by ParentForm.
                callResult = PopupManager.ShowQuestionPopup(this, affectedButtonsDescription, PopupButtons.YesNoCancel, out dialogResult);
            }
            return callResult;
        }

        #endregion

        #region Change Triad

        /// <summary>
        /// Toolbar handler for changing a triad. On the Screens tab it acts on the screen object
        /// selected last; on any other tab it uses the row selected in the selection editor.
        /// </summary>
        private void cmdChangeTriad_Toolbar(Object sender, EventArgs e)
        {
            RetCodes callResult = RetCodes.Ok;

            try
            {
                if (this.selectedTabKey == "tabName_Screens")
                {
                    callResult = ChangeTriad(lastSelectedObject);
                }
                else
                {
                    callResult = ChangeTriad();
                }


                // Success, cancellation and already-reported failures need no further message. Any
                // other code shows the errorMessages list built by the ChangeTriad overloads.
                switch (callResult)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        callResult = PopupManager.ShowMessagePopup(this,
                                                                   Localization.LocalizationManager.GetString("cmdName_SelectionChangeTriad"),
                                                                   errorMessages, true);
                        // The list is cleared after display so the next failure starts with a
                        // fresh list instead of showing stale lines.
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Runs a triad change on lastSelectedObject and returns the code without showing errors,
        /// leaving the reporting to the caller.
        /// </summary>
        public RetCodes ChangeTriadFromObjectToolbar()
        {
            RetCodes callResult = RetCodes.Fail;

            try
            {
                callResult = this.ChangeTriad(this.lastSelectedObject);
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
            return callResult;
        }

        /// <summary>
        /// Context-menu handler for changing a triad. It uses the same reporting as the toolbar
        /// handler, applied to the object the menu was opened on.
        /// </summary>
        public void cmdChangeTriad_ContextMenu(Object sender, EventArgs e)
        {
            // This call is outside the try, which is possible because ChangeTriadFromContextMenu
            // already turns its own exceptions into a RetCode.
            RetCodes callResult = ChangeTriadFromContextMenu();
            try
            {
                switch (callResult)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        callResult = PopupManager.ShowMessagePopup(this,
                                                                   Localization.LocalizationManager.GetString("cmdName_SelectionChangeTriad"),
                                                                   errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Uses lastContextedObject, the object under the context menu, which can differ from
        /// lastSelectedObject.
        /// </summary>
        public RetCodes ChangeTriadFromContextMenu()
        {
            RetCodes callResult = RetCodes.Fail;

            try
            {
                callResult = this.ChangeTriad(this.lastContextedObject);
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
            return callResult;
        }
        /// <summary>
        /// Double-click handler. It always goes through the selection editor's current row,
        /// whatever tab is active.
        /// </summary>
        private void RequestChangeTriad_DoubleClick(Object sender, EventArgs e)
        {
            RetCodes callResult = RetCodes.Ok;

            try
            {
                callResult = ChangeTriad();

                switch (callResult)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        callResult = PopupManager.ShowMessagePopup(this,
                                                                   Localization.LocalizationManager.GetString("cmdName_SelectionChangeTriad"),
                                                                   errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Changes the triad of a screen button. The button's Item and KeyboardLayout give its
        /// selection id, which finds the key-selection entry; the MMI gives its current triad id. A
        /// null targetButton throws inside the try and comes back as the WriteException code.
        /// </summary>
        public RetCodes ChangeTriad(StateMachineObjectDefinition targetButton)
        {
            RetCodes callResult = RetCodes.Fail;

            int oldTriadId = -1;
            int newTriadId = -1;

            KeySelectionInfoStep keyInfo = null;
            DialogResult dialogResult = DialogResult.None;




            try
            {
                // The popup's return code is not kept; the decision is based only on dialogResult.
                PopupManager.ShowQuestionPopup(this.ParentForm,
                                               Localization.LocalizationManager.GetString("NoProductEditOnTriadChange")
                                               + ". "
                                               + Localization.LocalizationManager.GetString("AskContinue") + "?",
                                               PopupButtons.YesNoCancel, out dialogResult);
                // Only Yes continues. No and Cancel both return OperationCancelled.
                if (dialogResult == DialogResult.Yes)
                {
                    // GetItemBySelection may find no entry. The core overload then changes no
                    // selection entries, though the cross-tray step still runs.
                    keyInfo = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.GetItemBySelection(GigaTouchGlobal.CurrentPackage.MMI.GetSelectionId(targetButton.Item, targetButton.KeyboardLayout));
                    oldTriadId = GigaTouchGlobal.CurrentPackage.MMI.GetTriadId(targetButton);
                    callResult = ChangeTriad(keyInfo, oldTriadId, out newTriadId);
                }
                else
                {
                    callResult = RetCodes.OperationCancelled;
                }
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
            return callResult;
        }

        /// <summary>
        /// Changes the triad of the row selected in the selection editor and turns any failure into
        /// errorMessages for the calling handler. It reads selEditor without a null check, so it
        /// depends on the selection editor being open; an exception is reported as a RetCode.
        /// </summary>
        private RetCodes ChangeTriad()
        {
            RetCodes callResult = RetCodes.Fail;

            DialogResult dialogResult = DialogResult.None;
            KeySelectionInfoStep keyInfo = null;
            int newTriadId = -1;
            int oldTriadId = -1;


            try
            {
                PopupManager.ShowQuestionPopup(this.ParentForm,
                                               Localization.LocalizationManager.GetString("NoProductEditOnTriadChange")
                                               + ". "
                                               + Localization.LocalizationManager.GetString("AskContinue") + "?",
                                               PopupButtons.YesNoCancel, out dialogResult);
                if (dialogResult == DialogResult.Yes)
                {
                    // If a key selection is selected, its own TriadId is the starting triad.
                    keyInfo = this.selEditor.SelectedKeySelectionInfo;
                    if (keyInfo != null)
                    {
                        oldTriadId = keyInfo.TriadId;
                    }
                    else
                    {
                        // With no key selection selected, the editor's selected triad id is used
                        // instead, so a triad without an assigned selection can still be handled.
                        oldTriadId = this.selEditor.SelectedTriadId;
                    }
                    callResult = ChangeTriad(keyInfo, oldTriadId, out newTriadId);
                }
                else
                {
                    callResult = RetCodes.OperationCancelled;
                }
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }

            // EndWaiting runs on every path, including a declined question or an exception,
            // although a wait is started only inside the core overload.
            GigaTouchGlobal.EndWaiting();

            // Failures other than the silent codes replace errorMessages with two lines. For
            // example, a failure gives "<Problem>: <code text>" and "<Solution>: <hint>" plus a
            // newline. This overwrites any list the core overload built.
            switch (callResult)
            {
                case RetCodes.Ok:
                    break;

                case RetCodes.OperationCancelled:
                    break;

                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(callResult));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(callResult) + Environment.NewLine);
                    break;
            }

            return callResult;
        }

        /// <summary>
        /// Core triad change. The user picks a target triad or asks for a new one. Every
        /// key-selection entry sharing the initial entry's BaseSelectionId gets the new triad and
        /// its pictures, and views are refreshed. Placeholder entries are then kept in step with
        /// which triads are still displayed. newTriadId returns the chosen id, or oldTriadId if the
        /// popup throws.
        /// </summary>
        private RetCodes ChangeTriad(KeySelectionInfoStep pInitialKeySelection, int oldTriadId, out int newTriadId)
        {
            RetCodes callResult = RetCodes.Ok;

            DialogResult dialogResult = DialogResult.None;
            string title = Localization.LocalizationManager.GetString("SelectTriad");

            SelectionItemFromFileSystem tmpItem = null;
            string selPicName = "";
            bool createNewTriad = false;
            newTriadId = -1;
            int pureTriadId = -1;
            SelectionTriadFromFileSystem triadPictures = null;

            List<int> selIndices = null;
            List<SelectionTriadFromFileSystem> selTriadFiles = null;
            KeySelectionInfoStep newInfo = null;
            int initialAssociatedButton = -1;

            try
            {
                newTriadId = oldTriadId;

                // The popup receives all key selections and all triads on disk. It returns the
                // chosen id and whether a new, empty triad should be created.
                callResult = PopupManager.ShowGetTriadPopup(this, Localization.LocalizationManager.GetString("cmdName_SelectionChangeTriad"),
                                                            title, GigaTouchGlobal.CurrentPackage.MMI.KeySelections,
                                                            GigaTouchGlobal.CurrentPackage.MMI.SelectionTriadsFromFileSystem,
                                                            TriadRequestPopup.TriadRequestPopupMode.SelectTriad,
                                                            pInitialKeySelection, oldTriadId,
                                                            out dialogResult, out newTriadId, out createNewTriad);
                if (callResult == RetCodes.Ok)
                {
                    if (dialogResult == DialogResult.OK)
                    {
                        // A wait indicator is shown only after OK. EndWaiting after the catch
                        // closes it on every path.
                        GigaTouchGlobal.BeginWaiting(Localization.LocalizationManager.GetString("cmdName_SelectionChangeTriad"), Localization.LocalizationManager.GetString("ChangingTriad") + "..", false);

                        if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections != null)
                        {
                            for (int count = 0; count < GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Count; count++)
                            {
                                // With a null initial selection nothing matches, so the loop
                                // changes no entry.
                                if (pInitialKeySelection != null &&
                                    GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[count].BaseSelectionId == pInitialKeySelection.BaseSelectionId)
                                {
                                    // Records the entry's triad id before the change, so the
                                    // screen editor can find buttons still showing the old triad.
                                    // If several entries match, the last one wins.
                                    initialAssociatedButton = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[count].TriadId;

                                    // Triad ids at or above DrinkTriadIdKeyboardOffset carry a
                                    // keyboard offset, which is removed to get the base id. For
                                    // example, with an offset of 1000, 1005 becomes 5 and 7 stays
                                    // 7.
                                    if (newTriadId >= GigaTouchGlobal.CurrentPackage.MMI.DrinkTriadIdKeyboardOffset)
                                    {
                                        pureTriadId = newTriadId - GigaTouchGlobal.CurrentPackage.MMI.DrinkTriadIdKeyboardOffset;
                                    }
                                    else
                                    {
                                        pureTriadId = newTriadId;
                                    }


                                    GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[count].BaseTriadId = pureTriadId;

                                    // The triadPictures == null test makes a new triad's files get
                                    // created and registered only once, even when several entries
                                    // match. Later matches reuse the same object.
                                    if (createNewTriad && triadPictures == null)
                                    {
                                        // The new triad keeps the full id from the popup, offset
                                        // included, while BaseTriadId above holds the id without
                                        // the offset.
                                        triadPictures = new SelectionTriadFromFileSystem(newTriadId);


                                        // Each state picture goes into the unpacked package's
                                        // selection picture folder. Its name comes from the triad
                                        // id, the state and the package file type, and its content
                                        // is a copy of the empty-button resource.
                                        selPicName = GigaTouchGlobal.CurrentPackage.FullUnpackedPath + "\\"
                                                    + PathManager.SelectionPictures + "\\"
                                                    + GigaTouchGlobal.BuildSelectionPictureName(newTriadId, SelectionState.Enabled, GigaTouchGlobal.CurrentPackage.MMI.SelectionPicturesFiletype);
                                        ((Image)Properties.Resources.cmdEmpty.Clone()).Save(selPicName);
                                        tmpItem = new SelectionItemFromFileSystem(selPicName);
                                        triadPictures.EnabledPicture = tmpItem;

                                        selPicName = GigaTouchGlobal.CurrentPackage.FullUnpackedPath + "\\"
                                                    + PathManager.SelectionPictures + "\\"
                                                    + GigaTouchGlobal.BuildSelectionPictureName(newTriadId, SelectionState.Dispensing, GigaTouchGlobal.CurrentPackage.MMI.SelectionPicturesFiletype);
                                        ((Image)Properties.Resources.cmdEmpty.Clone()).Save(selPicName);
                                        tmpItem = new SelectionItemFromFileSystem(selPicName);
                                        triadPictures.DispensingPicture = tmpItem;

                                        selPicName = GigaTouchGlobal.CurrentPackage.FullUnpackedPath + "\\"
                                                    + PathManager.SelectionPictures + "\\"
                                                    + GigaTouchGlobal.BuildSelectionPictureName(newTriadId, SelectionState.Disabled, GigaTouchGlobal.CurrentPackage.MMI.SelectionPicturesFiletype);
                                        ((Image)Properties.Resources.cmdEmpty.Clone()).Save(selPicName);
                                        tmpItem = new SelectionItemFromFileSystem(selPicName);
                                        triadPictures.DisabledPicture = tmpItem;

                                        // Registering the new triad makes later lookups by id,
                                        // such as the cross-tray step below, find it.
                                        GigaTouchGlobal.CurrentPackage.MMI.SelectionTriadsFromFileSystem.Add(triadPictures);
                                    }
                                    else if (!createNewTriad)
                                    {
                                        // An existing triad is looked up per entry using that
                                        // entry's KeyboardIndex, so entries on different keyboards
                                        // can get different picture sets for the same base id.
                                        triadPictures = GigaTouchGlobal.CurrentPackage.MMI.SelectionTriadsFromFileSystem.Get(pureTriadId,
                                                                                                                            GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[count].KeyboardIndex,
                                                                                                                            GigaTouchGlobal.CurrentPackage.MMI.DrinkTriadIdKeyboardOffset);
                                    }

                                    // Entries keep a reference to the triad object, so the entries
                                    // that matched share the same one.
                                    GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[count].TriadPictures = triadPictures;
                                    GigaTouchGlobal.CurrentPackage.SetEdited(PackageContentType.SelectionDefinition);

                                    // EditSelection runs only while no earlier step has failed.
                                    if (this.selEditor != null && callResult == RetCodes.Ok)
                                    {
                                        callResult = this.selEditor.EditSelection(GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[count]);
                                    }

                                    if (this.scrEditor != null)
                                    {
                                        // The screen editor's result replaces any code from
                                        // EditSelection, because this block does not check
                                        // callResult first.
                                        callResult = this.scrEditor.UpdateSelectionTriadId(newTriadId, initialAssociatedButton, pInitialKeySelection.SelectionId,
                                                                                           GigaTouchGlobal.CurrentPackage.MMI.DrinkButtonIdKeyboardOffset,
                                                                                           GigaTouchGlobal.CurrentPackage.MMI.DrinkTriadIdKeyboardOffset);
                                        if (callResult == RetCodes.Ok)
                                        {
                                            callResult = this.scrList.ReloadPreviews(PreviewableScreenObject.SelectionButton);
                                        }
                                    }
                                }
                            }
                        }

                        #region Cross-tray display related actions

                        // GetIndexesByPicture returning null means no listed entry shows the old
                        // triad.
                        selIndices = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.GetIndexesByPicture(oldTriadId, GigaTouchGlobal.CurrentPackage.MMI.DrinkTriadIdKeyboardOffset);
                        if (selIndices == null)
                        {
                            //Means there are no drinks displayed with this picture, but possibly there are drinks with this picture in the drinks triads list
                            selTriadFiles = GigaTouchGlobal.CurrentPackage.MMI.SelectionTriadsFromFileSystem.Get(oldTriadId, GigaTouchGlobal.CurrentPackage.MMI.DrinkTriadIdKeyboardOffset);

                            if (selTriadFiles != null)
                            {
                                for (int cont = 0; cont < selTriadFiles.Count; cont++)
                                {
                                    // Each orphaned triad gets a new entry built from the keyboard
                                    // offsets and its pictures, so it stays in the key-selection
                                    // list.
                                    newInfo = new KeySelectionInfoStep(GigaTouchGlobal.CurrentPackage.MMI.DrinkButtonIdKeyboardOffset,
                                                                       GigaTouchGlobal.CurrentPackage.MMI.DrinkTriadIdKeyboardOffset,
                                                                       selTriadFiles[cont]);
                                    GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Add(newInfo);
                                }
                            }
                        }

                        // Finds the entries that display the newly assigned triad.
                        selIndices = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.GetIndexesByPicture(newTriadId, GigaTouchGlobal.CurrentPackage.MMI.DrinkTriadIdKeyboardOffset);
                        if (selIndices != null)
                        {
                            // Entries are removed from the end backward, so removing one does not
                            // shift the indices still to be visited, as long as the indices are in
                            // ascending order.
                            for (int cont = selIndices.Count - 1; cont >= 0; cont--)
                            {
                                // An entry with SelectionId -1 is a picture-only placeholder. Now
                                // that a real selection shows this triad, the placeholder is
                                // removed.
                                if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[selIndices[cont]].SelectionId == -1)
                                {
                                    GigaTouchGlobal.CurrentPackage.MMI.KeySelections.RemoveAt(selIndices[cont]);
                                }
                            }
                        }

                        #endregion

                        if (callResult == RetCodes.Ok)
                        {
                            GigaTouchGlobal.CurrentPackage.SetEdited(PackageContentType.SelectionDefinition);
                        }
                        #region Save - Reset the status in the Review Panel
                        // Marks the selection settings group as unsaved in the review panel. Its
                        // result replaces callResult.
                        if (GigaTouchGlobal.CurrentPackage.ReviewPackage != null)
                        {
                            callResult = GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(false, ReviewPanel.ReviewManager.ReviewGroupType.SelectionSettings);
                        }
                        #endregion

                        // The selection table is reloaded last, so it shows the entries added or
                        // removed by the cross-tray step.
                        if (callResult == RetCodes.Ok && this.selEditor != null)
                        {
                            if (callResult == RetCodes.Ok)
                            {
                                callResult = this.selEditor.ReloadTable();
                            }
                        }
                    }
                    else
                    {
                        // Closing the triad popup without OK counts as a cancellation. A failing
                        // popup call keeps its own code.
                        callResult = RetCodes.OperationCancelled;
                    }
                }
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
            GigaTouchGlobal.EndWaiting();

            // Builds the problem and solution lines the handlers display. For example, a Fail code
            // gives "<Problem>: <code text>" and "<Solution>: <hint>".
            switch (callResult)
            {
                case RetCodes.Ok:
                    break;

                case RetCodes.OperationCancelled:
                    break;

                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(callResult));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(callResult) + Environment.NewLine);
                    break;
            }

            return callResult;
        }

        #endregion

        #region Swap Buttons

        /// <summary>
        /// Toolbar entry for changing a button. The result is discarded; only exceptions are
        /// logged.
        /// </summary>
        public void ChangeSelectionButton_Toolbar(object sender, EventArgs e)
        {
            try
            {
                ChangeSelectionButton();
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Context-menu entry. It does the same as the toolbar entry and always acts through the
        /// selection editor.
        /// </summary>
        public void ChangeSelectionButton_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                ChangeSelectionButton();
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Handles a value-changed event from an editor by swapping the new and old key selections.
        /// </summary>
        private void ChangeSelectionButton(Object sender, EditorObjectValueChangedEventArgs e)
        {
            RetCodes callResult = RetCodes.Ok;

            try
            {
                if (e != null)
                {
                    // Both values are cast to KeySelectionInfoStep, so any other type throws and
                    // is logged. A null e skips the swap and leaves callResult Ok.
                    callResult = ChangeSelectionButton((KeySelectionInfoStep)e.NewValue, (KeySelectionInfoStep)e.OldValue);
                }

                // Here every result other than Ok shows the error popup, including
                // OperationCancelled.
                if (callResult != RetCodes.Ok)
                {
                    callResult = PopupManager.ShowMessagePopup(this,
                                                                Localization.LocalizationManager.GetString("cmdName_SelectionChangeButton"),
                                                                errorMessages, true);
                    errorMessages = null;
                }
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Asks to confirm, then lets the selection editor run its own button change. A No or
        /// Cancel answer returns Ok, not OperationCancelled, and without selEditor nothing happens.
        /// </summary>
        private RetCodes ChangeSelectionButton()
        {
            RetCodes callResult = RetCodes.Ok;
            DialogResult dialogResult = DialogResult.None;

            try
            {
                PopupManager.ShowQuestionPopup(this.ParentForm,
                                               Localization.LocalizationManager.GetString("NoProductEditOnButtonChange")
                                                + ". "
                                                + Localization.LocalizationManager.GetString("AskContinue") + "?",
                                               PopupButtons.YesNoCancel, out dialogResult);
                if (dialogResult == DialogResult.Yes)
                {
                    if (callResult == RetCodes.Ok && this.selEditor != null)
                    {
                        callResult = this.selEditor.ChangeButton();
                    }
                }
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
            return callResult;
        }

        /// <summary>
        /// Swaps two selection buttons in the MMI, refreshes the screen previews, marks the
        /// key-selection list edited and resets the review status.
        /// </summary>
        private RetCodes ChangeSelectionButton(KeySelectionInfoStep selectionButtonInfo_A, KeySelectionInfoStep selectionButtonInfo_B)
        {
            RetCodes callResult = RetCodes.Ok;

            try
            {

                // If either side is null, no swap happens, but the refresh and edit flags below
                // still run.
                if (selectionButtonInfo_A != null &&
                    selectionButtonInfo_B != null)
                {
                    // The swap takes both arguments by ref, so it may replace the caller's
                    // references.
                    callResult = GigaTouchGlobal.CurrentPackage.MMI.SwapSelectionButtons(ref selectionButtonInfo_A, ref selectionButtonInfo_B);
                }

                // The open screen editor's preview is reloaded first, and the screen list
                // thumbnails only if that succeeded.
                if (callResult == RetCodes.Ok)
                {
                    if (this.scrEditor != null)
                    {
                        callResult = this.scrEditor.ReloadPreview(PreviewableScreenObject.SelectionButton);

                        if (callResult == RetCodes.Ok)
                        {
                            callResult = this.scrList.ReloadPreviews(PreviewableScreenObject.SelectionButton);
                        }
                    }
                }

                if (callResult == RetCodes.Ok)
                {
                    GigaTouchGlobal.CurrentPackage.SetEdited(PackageContentType.KeySelectionList);
                    // With brands present, the brand, category and battery-promo variables are
                    // marked edited as well, since they are also saved after a swap.
                    if (GigaTouchGlobal.CurrentPackage.MMI.HasBrands)
                    {
                        GigaTouchGlobal.CurrentPackage.SetEdited(PackageContentType.GlobalVariable_BrandCategoriesBatteryPromo);
                    }
                    #region Save - Reset the status in the Review Panel
                    // The review panel's result replaces callResult, which becomes this method's
                    // return value.
                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage != null)
                    {
                        callResult = GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(false, ReviewPanel.ReviewManager.ReviewGroupType.SelectionSettings);
                    }
                    #endregion
                }
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }

            return callResult;
        }

        /// <summary>
        /// Toolbar entry for re-sorting. The result is discarded and exceptions are logged.
        /// </summary>
        public void ResortSelections_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                ReSortSelections();
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Context-menu entry. It does the same as the toolbar entry.
        /// </summary>
        public void ResortSelections_ContextMenu(Object sender, EventArgs e)
        {
            try
            {
                ReSortSelections();
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Asks the selection editor to re-sort its selections. Without a selection editor it does
        /// nothing and returns Ok.
        /// </summary>
        private RetCodes ReSortSelections()
        {
            RetCodes callResult = RetCodes.Ok;

            try
            {
                if (this.selEditor != null)
                {
                    callResult = this.selEditor.ReSort();
                }
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }

            return callResult;
        }

        #endregion

        #region Change Font
        /// <summary>
        /// Toolbar handler for the selection font. It edits the font of lastSelectedObject and
        /// shows errorMessages for any code that is not silent.
        /// </summary>
        public void cmdEditSelectionFont_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                RetCodes callResult = EditSelectionFontFromObjectToolbar();
                switch (callResult)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        callResult = PopupManager.ShowMessagePopup(this,
                                                                   Localization.LocalizationManager.GetString("cmdName_SelectionEditFont"),
                                                                   errorMessages, true);
                        // Cleared after display so a later failure does not show these lines
                        // again.
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Context-menu handler for the selection font. It edits the font of the object the menu
        /// was opened on.
        /// </summary>
        public void cmdEditSelectionFont_ContextMenu(Object sender, EventArgs e)
        {
            try
            {
                RetCodes callResult = EditSelectionFontFromContextMenu();
                switch (callResult)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        callResult = PopupManager.ShowMessagePopup(this,
                                                                   Localization.LocalizationManager.GetString("cmdName_SelectionEditFont"),
                                                                   errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }
        /// <summary>
        /// Passes the context-menu object to EditFont and returns the code, turning exceptions into
        /// a RetCode.
        /// </summary>
        public RetCodes EditSelectionFontFromContextMenu()
        {
            RetCodes callResult = RetCodes.Fail;

            try
            {

                callResult = this.EditFont(this.lastContextedObject);
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
            return callResult;
        }
        /// <summary>
        /// Passes the last selected object to EditFont and returns the code, turning exceptions
        /// into a RetCode.
        /// </summary>
        public RetCodes EditSelectionFontFromObjectToolbar()
        {
            RetCodes callResult = RetCodes.Fail;

            try
            {
                callResult = this.EditFont(this.lastSelectedObject);
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
            return callResult;
        }

        #endregion

        #region Ungroup Battery Promos

        /// <summary>
        /// Toolbar handler that calls GroupBatteryPromos with false. The switch sits outside the
        /// try, so it also handles codes that came from a caught exception.
        /// </summary>
        public void cmdUngroupBatteryPromos_Toolbar(Object sender, EventArgs e)
        {
            RetCodes callResult = RetCodes.Ok;

            try
            {
                callResult = GroupBatteryPromos(false);
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }
            // Shows errorMessages for codes that are not silent, under the battery-promo group
            // title, and then clears the list.
            switch (callResult)
            {
                case RetCodes.Ok:
                    break;

                case RetCodes.OperationCancelled:
                    break;

                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    callResult = PopupManager.ShowMessagePopup(this, 
                                                               Localization.LocalizationManager.GetString("cmdName_BatteryPromoGroup"),
                                                               errorMessages, true);
                    callResult = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Context-menu handler. It makes the same GroupBatteryPromos(false) call and does the same
        /// reporting as the toolbar handler.
        /// </summary>
        public void cmdUngroupBatteryPromos_ContextMenu(Object sender, EventArgs e)
        {
            RetCodes callResult = RetCodes.Ok;

            try
            {
                callResult = GroupBatteryPromos(false);
            }
            catch (Exception exc)
            {
                callResult = GigaTouchGlobal.WriteException(exc);
            }

            switch (callResult)
            {
                case RetCodes.Ok:
                    break;

                case RetCodes.OperationCancelled:
                    break;

                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    callResult = PopupManager.ShowMessagePopup(this,
                                                               Localization.LocalizationManager.GetString("cmdName_BatteryPromoGroup"),
                                                               errorMessages, true);
                    callResult = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        #endregion
        
    }
}
