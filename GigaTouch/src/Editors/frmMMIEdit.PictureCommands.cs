/*
 * Handles the MMI editor's picture commands: changing a picture or a language picture, adding and
 * removing language pictures, and setting brand, category and battery promo on a picture box. Most
 * commands come as a context-menu variant that acts on lastContextedObject and an object-toolbar
 * variant that acts on lastSelectedObject. Some also have an editor-toolbar variant that reads the
 * selection from picEditor. Each command handler maps the RetCodes it gets back: Ok,
 * OperationCancelled and FailButMessageAlreadyShown stay silent, and any other code shows the
 * shared errorMessages list in a localized popup and then clears it. The worker methods fill
 * errorMessages on failure, so the handler must check the result after the worker returns.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.UltraChart.Core.Primitives;
using Infragistics.UltraChart.Data.Series;
using Infragistics.UltraChart.Data;
using Infragistics.UltraChart.Basic.Chart;
using Infragistics.Win.UltraWinChart;
using GigaTouch;
using GigaTouch.Localization;
using GigaTouch.GTGlobal;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        #region generic picture management insertion functions
        //Context Menu commands
        public void cmdChangePicture_ContextMenu(object sender, EventArgs e)
        {
            // Context-menu entry point for replacing a picture. It delegates to
            // ChangePictureFromContextMenu and then decides from the returned code whether the
            // user needs to see anything. Only codes outside the three silent ones reach the
            // popup.
            try
            {
                GigaTouchGlobal.RetCodes ret = ChangePictureFromContextMenu();
                // Three codes are deliberately silent. Ok means the change went through.
                // OperationCancelled means the user or a check stopped it.
                // FailButMessageAlreadyShown means a deeper call has already shown its own
                // message, so a second popup would repeat it.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    // The popup is titled with the localized cmdName_PictureBoxChange string and
                    // lists whatever the worker methods left in errorMessages. The code it returns
                    // overwrites ret, but nothing reads ret afterwards.
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxChange"), errorMessages, true);
                    // Clearing the field after each popup matters. ChangePicture() builds a fresh
                    // problem/solution list only when errorMessages is null, so a leftover list
                    // would carry old messages into the next failure's popup.
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                // Exceptions raised in the handler itself are only logged through WriteException.
                // No popup is shown for them.
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdChangePicture_ContextMenu()

        //Context Menu commands
        public GigaTouchGlobal.RetCodes ChangePictureFromContextMenu()
        {
            // The Fail seed is always overwritten, either by ChangePicture's result or by the code
            // WriteException returns. A caller therefore always gets a code from one of those two
            // sources, never an exception.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                // The target is lastContextedObject. The toolbar wrapper below is identical except
                // that it uses lastSelectedObject.
                ret = ChangePicture(lastContextedObject);
            }
            catch (System.Exception ex)
            {
                // Turning the exception into WriteException's return code lets the cmd handler
                // treat it like any other failure and show the popup.
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangePictureFromContextMenu()

        //Toolbar commands
        public GigaTouchGlobal.RetCodes ChangePictureFromObjectToolbar()
        {
            // Toolbar counterpart of ChangePictureFromContextMenu. It takes the same steps on
            // lastSelectedObject instead of lastContextedObject.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = ChangePicture(lastSelectedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangePictureFromObjectToolbar()

        //function used to change the picture of the target object
        private GigaTouchGlobal.RetCodes ChangePicture(StateMachineObjectDefinition targetPictureBox)
        {
            // An empty source name is passed when the caller has no particular picture file to
            // use.
            return ChangePicture(targetPictureBox, "");
        } //ChangePicture (param target..)

        private GigaTouchGlobal.RetCodes ChangePicture(StateMachineObjectDefinition targetPictureBox, string sourcePictureFullName)
        {
            // The generic picture change and the language picture change share one worker. This
            // overload passes false as the leading flag, and ChangeLanguagePicture passes true.
            // Both pass the same "PictureId" string.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = ChangePicture(false, targetPictureBox, sourcePictureFullName, "PictureId");
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangePicture() new 08/01/08

        private void RequestChangePicture_DoubleClick(object sender, EventArgs e)
        {
            // Double-click handler for picture replacement. It calls the parameterless
            // ChangePicture(), which takes the affected row from picEditor rather than a state
            // machine object.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                //no more parameter, we exploite old behaviour in picture editor
                ret = ChangePicture();

                // ChangePicture() already turns OperationCancelled into Ok and builds
                // errorMessages on failure. So the popup branch here shows the list assembled
                // there, plus any entries a deeper call left in the field.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    // The title is the same cmdName_PictureBoxChange string the context-menu
                    // handler uses, so both entry points look alike to the user.
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxChange"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                // Unlike the popup branch, an exception here is only logged. Its code is stored in
                // ret but never shown.
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //RequestChangePicture_DoubleClick()

        private void RequestChangePicture(object sender, ChangeItemsEventArgs e)
        {
            // Handles a ChangeItemsEventArgs request to replace one picture file with another. It
            // reads both files' sizes, works out where the replacement must go, checks for a
            // unique name and then calls the full ChangePicture overload. On failure it leaves a
            // problem/solution pair in errorMessages for the cmd handlers to show later.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            string PictureRepositoryFullName;
            string PictureRepositoryName = "";
            string PictureRepositoryPath = "";
            int PictureRepositoryWidth = 0;
            int PictureRepositoryHeight = 0;

            string NewPictureFullName = "";
            string NewPictureName = "";
            string NewPicturePath = "";
            int NewPictureWidth = 0;
            int NewPictureHeight = 0;

            // These receive the output values of GetUniquePictureName and the replacement call.
            string resultFullName = "";
            string resultName = "";
            // Repository is only the starting value. It is replaced by e.FileToEliminate_Location
            // once the event data is known to be complete.
            GigaTouchGlobal.MediaLocation destinationFile_Location = GigaTouchGlobal.MediaLocation.Repository;

            // Work happens only when both FileToUse_Full and FileToEliminate_Full are non-null.
            // Otherwise ret stays Ok and errorMessages is left untouched. A null e throws inside
            // the try, and the catch turns that into WriteException's code.
            try
            {
                //check that both the file to use and the file to replace are set
                if ((e.FileToUse_Full != null) && (e.FileToEliminate_Full != null))
                {
                    //info about repository file
                    PictureRepositoryFullName = e.FileToEliminate_Full;
                    // The "eliminate" side of the event describes the file already in use, which
                    // is the one being replaced.
                    PictureRepositoryName = e.FileToEliminate_Name;
                    PictureRepositoryPath = e.FileToEliminate_Path;
                    // The old picture's width and height are read from the file on disk. They are
                    // passed on as the repository dimensions for the replacement call.
                    SystemUtil.GetPictureSizes(PictureRepositoryFullName, out PictureRepositoryWidth, out PictureRepositoryHeight);

                    //info about local file
                    NewPictureFullName = e.FileToUse_Full;
                    NewPictureName = e.FileToUse_Name;
                    NewPicturePath = e.FileToUse_Path;
                    // The new file's own dimensions are read the same way, so the replacement call
                    // receives the sizes of both images.
                    SystemUtil.GetPictureSizes(NewPictureFullName, out NewPictureWidth, out NewPictureHeight);

                    //store original location
                    destinationFile_Location = e.FileToEliminate_Location;

                    //calculate the GigaTouch repository (destination) path
                    //if the original file belongs to the repository, the destination is its relative path inside the work directory
                    //otherwise, the destination is the original path
                    string fullDestinationDirectory = "";

                    // A path inside the current package's FullRepositoryPath is mapped under
                    // WorkPath. For example, if RemoveRepositoryPath returns images\icons, the
                    // destination becomes WorkPath + "\images\icons". Any other path is used
                    // unchanged as the destination.
                    if (GigaTouch.GTGlobal.PathManager.IsRepositoryPath(PictureRepositoryPath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                    {
                        fullDestinationDirectory = WorkPath + "\\" + GigaTouch.GTGlobal.PathManager.RemoveRepositoryPath(PictureRepositoryPath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        // Files that live outside the repository are replaced in their own
                        // directory.
                        fullDestinationDirectory = PictureRepositoryPath;
                    } //if ...else...

                    // GetUniquePictureName is given the new and old names, the computed
                    // destination and the new file's directory. Only an Ok result lets the
                    // replacement proceed. Any other code skips it and falls through to the error
                    // handling after the try.
                    ret = GetUniquePictureName(NewPictureName,
                                                PictureRepositoryName,
                                                fullDestinationDirectory,
                                                NewPicturePath,
                                                out resultName);

                    // The full ChangePicture overload receives the destination, the old file's
                    // path, name, location and size, and the new file's path, name and size. The
                    // flag passed is false.
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // replace picture in the repository
                        ret = ChangePicture(fullDestinationDirectory,
                                            PictureRepositoryPath,
                                            PictureRepositoryName,
                                            destinationFile_Location,
                                            PictureRepositoryWidth,
                                            PictureRepositoryHeight,
                                            NewPicturePath,
                                            NewPictureName,
                                            NewPictureWidth,
                                            NewPictureHeight,
                                            false,
                                            out resultFullName);

                    } //if ret...
                } //if e != null...
            }
            catch (System.Exception ex)
            {
                // An exception anywhere in the sequence becomes WriteException's code. That code
                // is then reported through errorMessages like any other failure.
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            // Cancellation is treated as success, so a cancelled replacement produces no error
            // list.
            if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                ret = GigaTouchGlobal.RetCodes.Ok;
            } //if...

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                // A brand-new list replaces any existing errorMessages. This differs from
                // ChangePicture(), which keeps an existing list and only appends to it.
                errorMessages = new List<string>();

                // Two entries are stored: a "Problem: <text for the code>" line and a "Solution:
                // <suggestion for the code>" line followed by a newline. Both are looked up from
                // the same RetCodes value.
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
            } //if...
        } //RequestChangePicture()
        #endregion

        #region language picture management insertion functions
        //Toolbar commands
        public void cmdChangeLanguagePicture_ObjectToolbar(object sender, EventArgs e)
        {
            // Object-toolbar entry point for changing a language picture. It works on
            // lastSelectedObject through ChangeLanguagePictureFromObjectToolbar and uses the usual
            // three silent result codes.
            try
            {
                GigaTouchGlobal.RetCodes ret = ChangeLanguagePictureFromObjectToolbar();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    // The title string cmdName_PictureBoxChangeLanguagePicture is shared with the
                    // context-menu variant below.
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxChangeLanguagePicture"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                // Handler-level exceptions are logged only.
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdChangeLanguagePicture_ObjectToolbar()

        //Toolbar commands
        public void cmdChangeLanguagePicture_EditorToolbar(object sender, EventArgs e)
        {
            // The editor-toolbar variant uses the same grid-driven ChangePicture() as the
            // double-click handlers, so the picture it changes is the row picEditor reports as
            // affected.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                //no more parameter, we exploite old behaviour in picture editor
                ret = ChangePicture();
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            // The result mapping runs after the try block. The popup decision is therefore taken
            // even when the call above threw.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                // do nothing...
            }
            else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                // do nothing... last operations were not allowed, or returned null values
            }
            else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
            {
                // do nothing... last operations have already shown the error message
            }
            else
            {
                // The title differs from the object-toolbar variant: it uses
                // cmdName_ImageChangeLanguagePicture.
                ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ImageChangeLanguagePicture"), errorMessages, true);
                errorMessages = null;
            } //if...
        } //cmdChangeLanguagePicture_EditorToolbar()

        //Context Menu commands
        public void cmdChangeLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            // Context-menu entry point for changing a language picture, acting on
            // lastContextedObject.
            try
            {
                GigaTouchGlobal.RetCodes ret = ChangeLanguagePictureFromContextMenu();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxChangeLanguagePicture"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdChangeLanguagePicture_ContextMenu()

        //Context Menu commands
        public GigaTouchGlobal.RetCodes ChangeLanguagePictureFromContextMenu()
        {
            // The Fail seed is always replaced by the worker's result or by WriteException's code.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                // The target is the context-menu object. The toolbar wrapper below takes the same
                // steps on lastSelectedObject.
                ret = ChangeLanguagePicture(lastContextedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangeLanguagePictureFromContextMenu()

        //Toolbar commands
        public GigaTouchGlobal.RetCodes ChangeLanguagePictureFromObjectToolbar()
        {
            // Toolbar counterpart of ChangeLanguagePictureFromContextMenu.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = ChangeLanguagePicture(lastSelectedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangeLanguagePictureFromObjectToolbar()

        //function used to change the language picture of the target object
        private GigaTouchGlobal.RetCodes ChangeLanguagePicture(StateMachineObjectDefinition targetPictureBox)
        {
            // An empty source name is forwarded when no specific file is chosen.
            return ChangeLanguagePicture(targetPictureBox, "");
        } //ChangeLanguagePicture (param target..)

        private GigaTouchGlobal.RetCodes ChangeLanguagePicture(StateMachineObjectDefinition targetPictureBox, string sourcePictureFullName)
        {
            // This is the only difference from the generic ChangePicture(target, source) overload:
            // the shared worker receives true as its leading flag instead of false.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = ChangePicture(true, targetPictureBox, sourcePictureFullName, "PictureId");
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangeLanguagePicture() new 08/01/08

        private void RequestChangeLanguagePicture_DoubleClick(object sender, EventArgs e)
        {
            // Double-click handler for language pictures. Like the generic double-click handler,
            // it calls the parameterless ChangePicture() and so works from picEditor's affected
            // row.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                //no more parameter, we exploite old behaviour in picture editor
                ret = ChangePicture();

                // ChangePicture() has already turned cancellation into Ok and prepared
                // errorMessages, so only real failures reach the popup.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    // This handler reuses the generic cmdName_PictureBoxChange title rather than a
                    // language-specific one.
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxChange"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //RequestChangeLanguagePicture_DoubleClick()

        private void RequestChangeLanguagePicture(object sender, ChangeItemsEventArgs e)
        {
            // Takes the same steps as RequestChangePicture. That includes the same destination
            // rule, the same unique-name check and the same full ChangePicture call with false as
            // its flag.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            string PictureRepositoryFullName;
            string PictureRepositoryName = "";
            string PictureRepositoryPath = "";
            int PictureRepositoryWidth = 0;
            int PictureRepositoryHeight = 0;

            string NewPictureFullName = "";
            string NewPictureName = "";
            string NewPicturePath = "";
            int NewPictureWidth = 0;
            int NewPictureHeight = 0;

            string resultFullName = "";
            string resultName = "";
            GigaTouchGlobal.MediaLocation destinationFile_Location = GigaTouchGlobal.MediaLocation.Repository;

            try
            {
                //check that both the file to use and the file to replace are set
                if ((e.FileToUse_Full != null) && (e.FileToEliminate_Full != null))
                {
                    //info about repository file
                    PictureRepositoryFullName = e.FileToEliminate_Full;
                    PictureRepositoryName = e.FileToEliminate_Name;
                    PictureRepositoryPath = e.FileToEliminate_Path;
                    SystemUtil.GetPictureSizes(PictureRepositoryFullName, out PictureRepositoryWidth, out PictureRepositoryHeight);

                    //info about local file
                    NewPictureFullName = e.FileToUse_Full;
                    NewPictureName = e.FileToUse_Name;
                    NewPicturePath = e.FileToUse_Path;
                    SystemUtil.GetPictureSizes(NewPictureFullName, out NewPictureWidth, out NewPictureHeight);

                    //store original location
                    destinationFile_Location = e.FileToEliminate_Location;

                    //calculate the GigaTouch repository (destination) path
                    //if the original file belongs to the repository, the destination is its relative path inside the work directory
                    //otherwise, the destination is the original path
                    string fullDestinationDirectory = "";

                    // The same rule as in RequestChangePicture: repository paths are rebased under
                    // WorkPath, and other paths are kept as they are.
                    if (GigaTouch.GTGlobal.PathManager.IsRepositoryPath(PictureRepositoryPath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                    {
                        fullDestinationDirectory = WorkPath + "\\" + GigaTouch.GTGlobal.PathManager.RemoveRepositoryPath(PictureRepositoryPath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        fullDestinationDirectory = PictureRepositoryPath;
                    } //if ...else...

                    // Only an Ok result lets the replacement go ahead. Any other code goes
                    // straight to error reporting.
                    ret = GetUniquePictureName(NewPictureName,
                                                PictureRepositoryName,
                                                fullDestinationDirectory,
                                                NewPicturePath,
                                                out resultName);

                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // replace picture in the repository
                        ret = ChangePicture(fullDestinationDirectory,
                                            PictureRepositoryPath,
                                            PictureRepositoryName,
                                            destinationFile_Location,
                                            PictureRepositoryWidth,
                                            PictureRepositoryHeight,
                                            NewPicturePath,
                                            NewPictureName,
                                            NewPictureWidth,
                                            NewPictureHeight,
                                            false,
                                            out resultFullName);
                    } //if ret...
                } //if e != null...
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            // As in the generic variant, cancellation is not reported as an error.
            if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                ret = GigaTouchGlobal.RetCodes.Ok;
            } //if...

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                // Any earlier errorMessages content is discarded and replaced by the
                // problem/solution pair for this code.
                errorMessages = new List<string>();

                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
            } //if...
        } //RequestChangeLanguagePicture()
        #endregion

        #region language pictures management functions
        //Toolbar commands
        public void cmdAddLanguagePicture_ObjectToolbar(object sender, EventArgs e)
        {
            // Object-toolbar entry point for adding a language picture to lastSelectedObject.
            // Results are filtered through the usual three silent codes.
            try
            {
                GigaTouchGlobal.RetCodes ret = AddLanguagePictureFromObjectToolbar();

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    // The popup lists errorMessages under the cmdName_PictureBoxAddLanguagePicture
                    // title, and the field is cleared afterwards.
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxAddLanguagePicture"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdAddLanguagePicture_ObjectToolbar()

        //Toolbar commands
        public void cmdAddLanguagePicture_EditorToolbar(object sender, EventArgs e)
        {
            // Editor-toolbar variant. It works from picEditor's selected row id instead of a state
            // machine object.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // -1 means no picture is selected. It stays -1 when picEditor is null.
            int PictureId = -1;

            try
            {
                // Guarding against a null picEditor keeps the handler from throwing. With no
                // editor, the id stays -1 and the NoRowSelected branch below is taken.
                if (picEditor != null)
                {
                    PictureId = picEditor.GetSelectedId();
                }

                if (PictureId != -1)
                {
                    // This calls the AddLanguagePicture overload that takes a picture id and an
                    // empty source name, not the state machine object overloads further down.
                    ret = AddLanguagePicture(PictureId, "");
                }
                else
                {
                    // With no selection, NoRowSelected is not one of the silent codes, so it falls
                    // through to the popup branch.
                    ret = GigaTouchGlobal.RetCodes.NoRowSelected;
                }
            }
            catch (System.Exception ex)
            {
                // The value WriteException returns is not assigned here. The mapping below
                // therefore sees whatever ret held before the exception.
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            // The mapping sits outside the try, so it also runs for the NoRowSelected case set
            // above.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                // do nothing...
            }
            else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                // do nothing... last operations were not allowed, or returned null values
            }
            else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
            {
                // do nothing... last operations have already shown the error message
            }
            else
            {
                // This title, cmdName_ImageAddLanguagePicture, differs from the object-toolbar and
                // context-menu variants.
                ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ImageAddLanguagePicture"), errorMessages, true);
                errorMessages = null;
            } //if...
        } //cmdAddLanguagePicture_EditorToolbar()

        //Context Menu commands
        public void cmdAddLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            // Context-menu entry point for adding a language picture to lastContextedObject.
            try
            {
                GigaTouchGlobal.RetCodes ret = AddLanguagePictureFromContextMenu();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxAddLanguagePicture"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdAddLanguagePicture_ContextMenu()

        //Context Menu commands
        public GigaTouchGlobal.RetCodes AddLanguagePictureFromContextMenu()
        {
            // The Fail seed is always overwritten by the worker's result or by WriteException's
            // code.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = AddLanguagePicture(lastContextedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //AddLanguagePictureFromContextMenu()

        //Toolbar commands
        public GigaTouchGlobal.RetCodes AddLanguagePictureFromObjectToolbar()
        {
            // Toolbar counterpart that adds the language picture to lastSelectedObject.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = AddLanguagePicture(lastSelectedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //AddLanguagePictureFromObjectToolbar()

        //function used to add a language picture to the target object
        private GigaTouchGlobal.RetCodes AddLanguagePicture(StateMachineObjectDefinition targetObject)
        {
            // An empty source name is forwarded when the caller does not name a picture file.
            return AddLanguagePicture(targetObject, "");
        } //AddLanguagePicture (param target..)

        private GigaTouchGlobal.RetCodes AddLanguagePicture(StateMachineObjectDefinition targetObject, string sourcePictureFullName)
        {
            // Forwards to the three-argument AddLanguagePicture overload with the same "PictureId"
            // string the change commands use. Exceptions are mapped to WriteException's code.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = AddLanguagePicture(targetObject, sourcePictureFullName, "PictureId");
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //AddLanguagePicture() new 08/01/08
        #endregion

        #region language pictures deletion functions
        //Toolbar commands
        public void cmdRemoveLanguagePicture_ObjectToolbar(object sender, EventArgs e)
        {
            // Object-toolbar entry point for removing a language picture from lastSelectedObject.
            try
            {
                GigaTouchGlobal.RetCodes ret = RemoveLanguagePictureFromObjectToolbar();

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    // Failures show errorMessages under cmdName_PictureBoxRemoveLanguagePicture,
                    // and the field is cleared afterwards.
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxRemoveLanguagePicture"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdRemoveLanguagePicture_ObjectToolbar()

        //Toolbar commands
        public void cmdRemoveLanguagePicture_EditorToolbar(object sender, EventArgs e)
        {
            // Editor-toolbar variant. It removes by picture id and language id taken from
            // picEditor's current selection.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int PictureId = -1;
            int PictureLanguageId = -1;

            try
            {
                // Both ids are read only when an editor exists. Otherwise both stay at -1.
                if (picEditor != null)
                {
                    PictureId = picEditor.GetSelectedId();
                    // The language id is read together with the picture id, but only the picture
                    // id is checked against -1 below.
                    PictureLanguageId = picEditor.GetSelectedLanguageId();
                }

                // A selected picture is required. The language id is passed on whatever value it
                // holds.
                if (PictureId != -1)
                {
                    ret = RemoveLanguagePicture(PictureId, PictureLanguageId);
                }
                else
                {
                    // As in the add command, a missing selection becomes NoRowSelected, which
                    // reaches the popup.
                    ret = GigaTouchGlobal.RetCodes.NoRowSelected;
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                // do nothing...
            }
            else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                // do nothing... last operations were not allowed, or returned null values
            }
            else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
            {
                // do nothing... last operations have already shown the error message
            }
            else
            {
                // The title is cmdName_ImageRemoveLanguagePicture, distinct from the
                // object-toolbar title.
                ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ImageRemoveLanguagePicture"), errorMessages, true);
                errorMessages = null;
            } //if...
        } //cmdRemoveLanguagePicture_EditorToolbar()

        //Context Menu commands
        public void cmdRemoveLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            // Context-menu entry point for removing a language picture from lastContextedObject.
            try
            {
                GigaTouchGlobal.RetCodes ret = RemoveLanguagePictureFromContextMenu();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxRemoveLanguagePicture"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdRemoveLanguagePicture_ContextMenu()

        //Context Menu commands
        public GigaTouchGlobal.RetCodes RemoveLanguagePictureFromContextMenu()
        {
            // The Fail seed is always replaced by the worker's result or by WriteException's code.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = RemoveLanguagePicture(lastContextedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //RemoveLanguagePictureFromContextMenu()

        //Toolbar commands
        public GigaTouchGlobal.RetCodes RemoveLanguagePictureFromObjectToolbar()
        {
            // Toolbar counterpart acting on lastSelectedObject.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = RemoveLanguagePicture(lastSelectedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //RemoveLanguagePictureFromObjectToolbar()

        //function used to remove a language picture from the target object
        private GigaTouchGlobal.RetCodes RemoveLanguagePicture(StateMachineObjectDefinition targetObject)
        {
            // Unlike add and change, removal has no source file argument. The target and the
            // "PictureId" string go straight to the two-argument RemoveLanguagePicture overload.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = RemoveLanguagePicture(targetObject, "PictureId");
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //RemoveLanguagePicture() new 08/01/08
        #endregion

        #region picture box brand selection functions
        //Toolbar commands
        public void cmdChangePictureBoxBrand_Toolbar(object sender, EventArgs e)
        {
            // Toolbar entry point for choosing a picture box brand. It uses lastSelectedObject
            // through ChangePictureBoxBrandFromObjectToolbar.
            try
            {
                GigaTouchGlobal.RetCodes ret = ChangePictureBoxBrandFromObjectToolbar();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    // The toolbar and context-menu variants share the
                    // cmdName_PictureBoxChangeBrand title.
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxChangeBrand"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdChangePictureBoxBrand_Toolbar()

        //Context Menu commands
        public void cmdChangePictureBoxBrand_ContextMenu(object sender, EventArgs e)
        {
            // Context-menu entry point for choosing a picture box brand, acting on
            // lastContextedObject.
            try
            {
                GigaTouchGlobal.RetCodes ret = ChangePictureBoxBrandFromContextMenu();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxChangeBrand"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdChangePictureBoxBrand_ContextMenu()

        //Context Menu commands
        public GigaTouchGlobal.RetCodes ChangePictureBoxBrandFromContextMenu()
        {
            // The Fail seed is always overwritten by ChangeBrand's result or by WriteException's
            // code.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = ChangeBrand(lastContextedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangePictureBoxBrandFromContextMenu()

        //Toolbar commands
        public GigaTouchGlobal.RetCodes ChangePictureBoxBrandFromObjectToolbar()
        {
            // Toolbar counterpart that passes lastSelectedObject to ChangeBrand.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = ChangeBrand(lastSelectedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangePictureBoxBrandFromObjectToolbar()
        #endregion

        #region picture box category selection functions
        //Toolbar commands
        public void cmdChangePictureBoxCategory_Toolbar(object sender, EventArgs e)
        {
            // Toolbar entry point for choosing a picture box category. It follows the same pattern
            // as the brand commands, but goes through ChangeCategory.
            try
            {
                GigaTouchGlobal.RetCodes ret = ChangePictureBoxCategoryFromObjectToolbar();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxChangeCategory"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdChangePictureBoxCategory_Toolbar()

        //Context Menu commands
        public void cmdChangePictureBoxCategory_ContextMenu(object sender, EventArgs e)
        {
            // Context-menu entry point for the category command, acting on lastContextedObject.
            try
            {
                GigaTouchGlobal.RetCodes ret = ChangePictureBoxCategoryFromContextMenu();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxChangeCategory"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdChangePictureBoxCategory_ContextMenu()

        //Context Menu commands
        public GigaTouchGlobal.RetCodes ChangePictureBoxCategoryFromContextMenu()
        {
            // The Fail seed is always replaced by ChangeCategory's result or by WriteException's
            // code.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = ChangeCategory(lastContextedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangePictureBoxCategoryFromContextMenu()

        //Toolbar commands
        public GigaTouchGlobal.RetCodes ChangePictureBoxCategoryFromObjectToolbar()
        {
            // Toolbar counterpart that passes lastSelectedObject to ChangeCategory.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = ChangeCategory(lastSelectedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangePictureBoxCategoryFromObjectToolbar()
        #endregion
        
        #region battery promo picture box selection functions
        //Toolbar commands
        public void cmdChangePictureBoxBatteryPromo_Toolbar(object sender, EventArgs e)
        {
            // Toolbar entry point for the battery promo setting. It follows the same pattern as
            // brand and category, but goes through ChangeBatteryPromo.
            try
            {
                GigaTouchGlobal.RetCodes ret = ChangePictureBoxBatteryPromoFromObjectToolbar();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxChangeBatteryPromo"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdChangePictureBoxBatteryPromo_Toolbar()

        //Context Menu commands
        public void cmdChangePictureBoxBatteryPromo_ContextMenu(object sender, EventArgs e)
        {
            // Context-menu entry point for the battery promo command, acting on
            // lastContextedObject.
            try
            {
                GigaTouchGlobal.RetCodes ret = ChangePictureBoxBatteryPromoFromContextMenu();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // do nothing...
                }
                else if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                {
                    // do nothing... last operations were not allowed, or returned null values
                }
                else if (ret == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown)
                {
                    // do nothing... last operations have already shown the error message
                }
                else
                {
                    ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxChangeBatteryPromo"), errorMessages, true);
                    errorMessages = null;
                } //if...
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            } //try..catch...
        } //cmdChangePictureBoxBatteryPromo_ContextMenu()

        //Context Menu commands
        public GigaTouchGlobal.RetCodes ChangePictureBoxBatteryPromoFromContextMenu()
        {
            // The Fail seed is always replaced by ChangeBatteryPromo's result or by
            // WriteException's code.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = ChangeBatteryPromo(lastContextedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangePictureBoxBatteryPromoFromContextMenu()

        //Toolbar commands
        public GigaTouchGlobal.RetCodes ChangePictureBoxBatteryPromoFromObjectToolbar()
        {
            // Toolbar counterpart that passes lastSelectedObject to ChangeBatteryPromo.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = ChangeBatteryPromo(lastSelectedObject);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            return ret;
        } //ChangePictureBoxBatteryPromoFromObjectToolbar()
        #endregion

        #region private picture insertion functions
        //the main function to handle picture insertion and modification
        private GigaTouchGlobal.RetCodes ChangePicture()
        {
            // Grid-driven picture change used by the double-click handlers and the language editor
            // toolbar. It asks picEditor for the affected row, works out the destination directory
            // and fills in unknown sizes. It then calls the seven-argument ChangePicture and
            // builds errorMessages if anything fails. If picEditor is null, the first call throws
            // and the catch returns WriteException's code.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Holds messages specific to this method, such as the missing-picture hint. They are
            // appended to errorMessages only on failure.
            List<string> errors = null;
            string NewPictureName = "";
            string oldFile_Path = "";
            string NewPicturePath = "";
            int PictureWidth = 0;
            int PictureHeight = 0;

            string fullDestinationDirectory = ""; //destination directory, relative path added to the Giga repository path
            // Starts as Repository and is replaced by the location GetAffectedItem reports.
            GigaTouchGlobal.MediaLocation oldFile_Location = GigaTouchGlobal.MediaLocation.Repository;

            try
            {
                //get the selected row from the grid
                ret = picEditor.GetAffectedItem(out oldFile_Path, out NewPictureName, out oldFile_Location, out PictureWidth, out PictureHeight);

                // When GetAffectedItem does not return Ok, nothing else is attempted. Its code
                // goes straight to the reporting step below.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // A null name means no picture was chosen. This becomes WrongParameters with a
                    // localized SelectPictureToUse hint.
                    if (NewPictureName == null)
                    {
                        errors = new List<string>();
                        ret = GigaTouchGlobal.RetCodes.WrongParameters;
                        // This hint is added after the generic problem/solution lines during
                        // reporting, so it appears last in the popup.
                        errors.Add(LocalizationManager.GetString("SelectPictureToUse"));
                    }
                    else
                    {
                        // Same destination rule as the event-driven methods: repository paths are
                        // rebased under WorkPath, and other paths are used as they are.
                        if (GigaTouch.GTGlobal.PathManager.IsRepositoryPath(oldFile_Path, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                        {
                            fullDestinationDirectory = WorkPath + "\\" + GigaTouch.GTGlobal.PathManager.RemoveRepositoryPath(oldFile_Path, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                        }
                        else
                        {
                            fullDestinationDirectory = oldFile_Path;
                        }

                        //sizes not known: read them from the file
                        if ((PictureWidth == -1) || (PictureHeight == -1))
                        {
                            // A -1 in either dimension means the size is unknown, and both values
                            // are re-read from the file. For example, a width of 120 with a height
                            // of -1 still re-reads both from oldFile_Path\NewPictureName.
                            SystemUtil.GetPictureSizes(oldFile_Path + "\\" + NewPictureName, out PictureWidth, out PictureHeight);
                        }

                        // The seven-argument overload receives the destination, the old path, the
                        // picture name, its location and its size. The new path it returns through
                        // the out parameter is not used further here.
                        ret = ChangePicture(fullDestinationDirectory, oldFile_Path, NewPictureName, oldFile_Location, PictureWidth, PictureHeight, out NewPicturePath);
                    } //if...else...
                } //if ret...
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            } //try..catch...

            // Cancellation counts as success, so the callers' OperationCancelled branch is never
            // reached from this method.
            if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                ret = GigaTouchGlobal.RetCodes.Ok;
            } //if...

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                // An existing list is kept so that messages left by deeper calls survive. The
                // generic Problem and Solution lines are added only when the field was empty. For
                // example, a null picture name with an empty field yields three entries: problem,
                // solution and the SelectPictureToUse hint.
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();

                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                } //if...

                // At this point errorMessages is non-null, either from before or just created, so
                // AddRange can append the local hints safely.
                if (errors != null)
                {
                    errorMessages.AddRange(errors);
                } //if...
            } //if...

            // The code returned is Ok for success or cancellation and the failing code otherwise.
            // The message text for a failure is already in errorMessages for the calling handler's
            // popup.
            return ret;
        } //ChangePicture() 
        #endregion
    } //class definition
} //namespace
