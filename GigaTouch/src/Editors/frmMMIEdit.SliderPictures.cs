/*
 * Changes or removes the pictures of slider and progressbar objects in the editor: back, front and
 * cursor images, plus their language-specific variants. Each command runs through three layers. An
 * event handler (toolbar, context menu or double-click) calls a public wrapper, which picks the
 * target object: lastSelectedObject for the object toolbar, lastContextedObject for the context
 * menu. The wrapper calls a private worker that hands the target and a picture property name to
 * the shared ChangePicture or RemoveLanguagePicture methods. Results travel back as
 * GigaTouchGlobal.RetCodes, and most layers turn exceptions into a code through WriteException.
 * The errorMessages field is shared state between a worker and the handler that shows it in a
 * popup and then resets it to null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using Infragistics.Win.UltraWinToolbars;

using Microsoft.WindowsAPICodePack.Dialogs;

using VallaNex;

using GigaTouch.GTGlobal;


using GigaTouch.Editors;
using GigaTouch.Localization;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinChart;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.Misc;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        /// <summary>
        /// Runs the back language picture removal on lastSelectedObject, the object the object
        /// toolbar works on. Exceptions are logged by WriteException, whose return value becomes
        /// the result, so the caller always gets a RetCodes value rather than an exception.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveProgressbarBackLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = RemoveProgressbarBackLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Clears the language picture that the progressbar stores under the property name
        /// BackPictureId, by handing the target and that name to RemoveLanguagePicture. The
        /// progressbar methods use the names BackPictureId and FrontPictureId. The slider methods
        /// further down use BackImageId, FrontImageId and CursorImageId. In this call the string is
        /// the only argument that says which picture to clear.
        /// </summary>
        private GigaTouchGlobal.RetCodes RemoveProgressbarBackLanguagePicture(StateMachineObjectDefinition targetProgressbar)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retVal = RemoveLanguagePicture(targetProgressbar, "BackPictureId");
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Toolbar click handler for removing the front language picture of a progressbar. It runs
        /// the removal on the selected object and then decides from the returned code whether the
        /// user needs to see a message.
        /// </summary>
        public void cmdRemoveProgressbarFrontLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = RemoveProgressbarFrontLanguagePictureFromObjectToolbar();

                // Ok, OperationCancelled and FailButMessageAlreadyShown show nothing. Any other
                // code opens a popup titled with the localized
                // cmdName_ProgressbarRemoveLanguageFront string.
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // The popup lists whatever errorMessages holds at this moment. The field
                        // is set to null right after, so the text of this failure cannot reappear
                        // in the popup of a later command.
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarRemoveLanguageFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception from the command or the popup is only logged. The event handler
                // returns void, so nothing is reported back to the control that raised the event.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Same flow as the toolbar handler above, with the same popup title and the same silent
        /// codes. The difference is that the target comes from lastContextedObject instead of
        /// lastSelectedObject.
        /// </summary>
        public void cmdRemoveProgressbarFrontLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = RemoveProgressbarFrontLanguagePictureFromContextMenu();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Only codes outside the three silent cases reach this popup.
                        // errorMessages is cleared afterwards for the same reason as in the
                        // toolbar handler.
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProgressbarRemoveLanguageFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Context-menu entry point for the front language picture removal. Any exception is
        /// converted into a code by WriteException instead of reaching the event handler.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveProgressbarFrontLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = RemoveProgressbarFrontLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Object-toolbar entry point for the front language picture removal. It differs from the
        /// context-menu wrapper only in passing lastSelectedObject.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveProgressbarFrontLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = RemoveProgressbarFrontLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Clears the language picture stored under FrontPictureId on the given progressbar through
        /// RemoveLanguagePicture. It starts at Ok, but either the delegated call or the catch
        /// always overwrites that value.
        /// </summary>
        private GigaTouchGlobal.RetCodes RemoveProgressbarFrontLanguagePicture(StateMachineObjectDefinition targetProgressbar)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retVal = RemoveLanguagePicture(targetProgressbar, "FrontPictureId");
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Toolbar click handler that changes the back picture of the selected slider. A popup
        /// titled with the localized cmdName_SliderChangeBack string appears only for codes other
        /// than Ok, OperationCancelled and FailButMessageAlreadyShown.
        /// </summary>
        public void cmdChangeSliderBackPicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = ChangeSliderBackPictureFromObjectToolbar();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Shows and then clears errorMessages. Resetting the field to null keeps
                        // its content tied to this single failure.
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Context-menu counterpart of the handler above. The target is lastContextedObject, while
        /// the popup title and the silent codes are unchanged.
        /// </summary>
        public void cmdChangeSliderBackPicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = ChangeSliderBackPictureFromContextMenu();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Applies the back picture change to lastContextedObject. An exception is logged and its
        /// WriteException code is returned in place of a result.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderBackPictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = ChangeSliderBackPicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Applies the back picture change to lastSelectedObject, with the same exception handling
        /// as the context-menu wrapper.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderBackPictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = ChangeSliderBackPicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Overload without a source picture. It passes an empty sourcePictureFullName on to
        /// ChangePicture, so how an empty source is handled is decided there.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderBackPicture(StateMachineObjectDefinition targetSlider)
        {
            return ChangeSliderBackPicture(targetSlider, "");
        }

        /// <summary>
        /// Changes the slider picture stored under BackImageId. The false first argument separates
        /// this call from the back language variant further down, which passes the same property
        /// name with true.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderBackPicture(StateMachineObjectDefinition targetSlider, string sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retVal = ChangePicture(false, targetSlider, sourcePictureFullName, "BackImageId");
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Double-click handler for the back picture. Unlike the toolbar and context-menu paths, it
        /// does not take a target object. It works from the item currently reported by picEditor.
        /// </summary>
        private void RequestChangeSliderBackPicture_DoubleClick(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Calls the parameterless overload. On failure that overload has already filled
                // errorMessages, which the default branch below then shows.
                retVal = ChangeSliderBackPicture();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // The code from WriteException is stored in a local variable only. The exception
                // is logged and the handler ends without showing a popup.
                retVal = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Replaces the picture that picEditor reports as its affected item. It asks picEditor for
        /// that file's folder, name, media location and size, rebuilds the full path, and chooses
        /// the folder where the file selector should start. It fills in a missing size from the
        /// file itself and passes everything to the seven-argument ChangePicture overload. A
        /// cancelled selection counts as success, and any other failure leaves a problem line and a
        /// solution line in errorMessages.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderBackPicture()
        {
            String actualPictureFullName = "";
            String newPictureFullName = "";
            String actualPictureFilePath = "";
            String actualPictureFileName = "";
            int actualPictureWidth = 0;
            int actualPictureHeight= 0;
            String targetFolder = "";
            // These starting values never survive: every out argument of GetAffectedItem is
            // assigned by that call.
            GigaTouchGlobal.MediaLocation actualPictureMediaLocation = GigaTouchGlobal.MediaLocation.Repository;

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // The code returned here is replaced on every path further down, so the branch
                // below depends only on the folder and name that picEditor hands back.
                retVal = picEditor.GetAffectedItem(out actualPictureFilePath, out actualPictureFileName, out actualPictureMediaLocation, out actualPictureWidth, out actualPictureHeight);
                // Null parts become empty strings because Path.Combine throws on a null argument.
                // For example, folder "" and name "a.png" combine to "a.png". If both parts are
                // empty the result is "", which leads to CannotChangePictureNoId.
                actualPictureFullName = System.IO.Path.Combine(actualPictureFilePath ?? "", actualPictureFileName ?? "");
                if (actualPictureFullName != "")
                {
                    // The folder and file name are taken back out of the combined path by
                    // SystemUtil, so from here on both describe the single path built above.
                    actualPictureFilePath = SystemUtil.GetFolderPath(actualPictureFullName);
                    actualPictureFileName = SystemUtil.GetFileName_Ext(actualPictureFullName);

                    // The test reads GigaTouchGlobal.CurrentPackage.FullRepositoryPath. If that
                    // member access throws, the catch below turns the exception into the returned
                    // code.
                    if (PathManager.IsRepositoryPath(actualPictureFilePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                    {
                        //this path is a Repository path, so the point where we open the file selector should be the workpath/apppath directory
                        targetFolder = WorkPath + @"\" + PathManager.RemoveRepositoryPath(actualPictureFilePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        //this path is a Project path, so the point where we open the file selector should be the same as the actual file
                        targetFolder = actualPictureFilePath;
                    }

                    // A -1 in either dimension causes both dimensions to be read from the file.
                    // For example, width 120 with height -1 still ends with both values replaced
                    // by what GetPictureSizes reports.
                    if ((actualPictureWidth == -1) || (actualPictureHeight == -1))
                    {
                        //Image not added yet, so we must extract info directly from file itself

                        SystemUtil.GetPictureSizes(actualPictureFullName, out actualPictureWidth, out actualPictureHeight);
                    }



                    // The current folder, name, location and size go to the seven-argument
                    // ChangePicture overload together with the start folder. That overload reports
                    // the chosen file through newPictureFullName.
                    retVal = ChangePicture(targetFolder, actualPictureFilePath, actualPictureFileName, actualPictureMediaLocation, actualPictureWidth, actualPictureHeight, out newPictureFullName);
                }
                else
                {
                    // No file path came back from picEditor, so there is no picture to replace.
                    // The code chosen here yields the problem and solution text built below.
                    retVal = GigaTouchGlobal.RetCodes.CannotChangePictureNoId;
                }

            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }


            // Mapping a cancel to Ok means closing the selector without a choice shows no popup.
            // It also means this method never hands OperationCancelled to its handler.
            if (retVal == GigaTouchGlobal.RetCodes.OperationCancelled)
                retVal = GigaTouchGlobal.RetCodes.Ok;

            // Builds a new two-entry list on every failure. The first entry is
            // DefaultString_Problem, a colon and the text from RetCodesToString. The second is
            // DefaultString_Solution, a colon and the text from RetCodesToSolution, followed by a
            // line break. Creating a new list drops anything left from an earlier failure.
            if (retVal != GigaTouchGlobal.RetCodes.Ok)
            {
                errorMessages = new List<String>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
            }

            return retVal;
        }

        /// <summary>
        /// Toolbar click handler for the slider front picture. It follows the same code-to-popup
        /// rules as the back picture handler and uses the cmdName_SliderChangeFront title.
        /// </summary>
        public void cmdChangeSliderFrontPicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = ChangeSliderFrontPictureFromObjectToolbar();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Context-menu handler for the slider front picture. The target comes from
        /// lastContextedObject, and the popup appears only for codes outside the three silent ones.
        /// </summary>
        public void cmdChangeSliderFrontPicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = ChangeSliderFrontPictureFromContextMenu();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Shows the collected messages under the front picture title, then clears
                        // errorMessages so they are not shown again.
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Applies the front picture change to lastContextedObject and converts any exception into
        /// a code through WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderFrontPictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = ChangeSliderFrontPicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Applies the front picture change to lastSelectedObject, with the same exception handling
        /// as the context-menu wrapper.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderFrontPictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = ChangeSliderFrontPicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Passes an empty source picture name, leaving ChangePicture to handle the case where no
        /// source file was supplied.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderFrontPicture(StateMachineObjectDefinition targetSlider)
        {
            return ChangeSliderFrontPicture(targetSlider, "");
        }

        /// <summary>
        /// Changes the slider picture stored under FrontImageId, with false as the first argument.
        /// The front language variant at the end of this class uses the same name with true.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderFrontPicture(StateMachineObjectDefinition targetSlider, string sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retVal = ChangePicture(false, targetSlider, sourcePictureFullName, "FrontImageId");
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Double-click handler for the front picture. It relies on the parameterless overload to
        /// fill errorMessages before it returns a failure code.
        /// </summary>
        private void RequestChangeSliderFrontPicture_DoubleClick(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retVal = ChangeSliderFrontPicture();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logs the exception. The resulting code stays local because the handler has no
                // return value.
                retVal = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Same steps as the parameterless back picture method. Nothing in this body names the
        /// front picture, so the picture that changes is decided by the item picEditor reports and
        /// by the seven-argument ChangePicture overload.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderFrontPicture()
        {
            String actualPictureFullName = "";
            String newPictureFullName = "";
            String actualPictureFilePath = "";
            String actualPictureFileName = "";
            int actualPictureWidth = 0;
            int actualPictureHeight = 0;
            String targetFolder = "";
            GigaTouchGlobal.MediaLocation actualPictureMediaLocation = GigaTouchGlobal.MediaLocation.Repository;

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // All out values are assigned by this call, and its own code is overwritten
                // further down on every path.
                retVal = picEditor.GetAffectedItem(out actualPictureFilePath, out actualPictureFileName, out actualPictureMediaLocation, out actualPictureWidth, out actualPictureHeight);
                // The null-coalescing keeps Path.Combine from throwing. An empty combined result
                // selects the CannotChangePictureNoId branch.
                actualPictureFullName = System.IO.Path.Combine(actualPictureFilePath ?? "", actualPictureFileName ?? "");
                if (actualPictureFullName != "")
                {
                    actualPictureFilePath = SystemUtil.GetFolderPath(actualPictureFullName);
                    actualPictureFileName = SystemUtil.GetFileName_Ext(actualPictureFullName);

                    if (PathManager.IsRepositoryPath(actualPictureFilePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                    {
                        //this path is a Repository path, so the point where we open the file selector should be the workpath/apppath directory
                        targetFolder = WorkPath + @"\" + PathManager.RemoveRepositoryPath(actualPictureFilePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        //this path is a Project path, so the point where we open the file selector should be the same as the actual file
                        targetFolder = actualPictureFilePath;
                    }

                    // If either size is -1, both are re-read from the file, so a known width is
                    // replaced too when only the height is missing.
                    if ((actualPictureWidth == -1) || (actualPictureHeight == -1))
                    {
                        //Image not added yet, so we must extract info directly from file itself

                        SystemUtil.GetPictureSizes(actualPictureFullName, out actualPictureWidth, out actualPictureHeight);
                    }



                    retVal = ChangePicture(targetFolder, actualPictureFilePath, actualPictureFileName, actualPictureMediaLocation, actualPictureWidth, actualPictureHeight, out newPictureFullName);
                }
                else
                {
                    retVal = GigaTouchGlobal.RetCodes.CannotChangePictureNoId;
                }

            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }


            // Turning a cancel into Ok keeps the handler from showing an error when the user
            // leaves the file selector without choosing.
            if (retVal == GigaTouchGlobal.RetCodes.OperationCancelled)
                retVal = GigaTouchGlobal.RetCodes.Ok;

            // Fills errorMessages with fresh problem and solution lines. The handler shows them
            // only if the code is not one of its silent cases.
            if (retVal != GigaTouchGlobal.RetCodes.Ok)
            {
                errorMessages = new List<String>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
            }

            return retVal;
        }

        /// <summary>
        /// Toolbar click handler for the slider cursor picture. It uses the
        /// cmdName_SliderChangeCursor popup title and the same three silent codes as the other
        /// handlers.
        /// </summary>
        public void cmdChangeSliderCursorPicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = ChangeSliderCursorPictureFromObjectToolbar();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeCursor"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Context-menu handler for the cursor picture. It works on lastContextedObject and
        /// otherwise matches the toolbar handler.
        /// </summary>
        public void cmdChangeSliderCursorPicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = ChangeSliderCursorPictureFromContextMenu();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeCursor"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Applies the cursor picture change to lastContextedObject. An exception is returned as
        /// the code produced by WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderCursorPictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = ChangeSliderCursorPicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Applies the cursor picture change to lastSelectedObject, with the same exception
        /// conversion.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderCursorPictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = ChangeSliderCursorPicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Forwards with an empty source picture name, so the choice of a new file is left to
        /// ChangePicture.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderCursorPicture(StateMachineObjectDefinition targetSlider)
        {
            return ChangeSliderCursorPicture(targetSlider, "");
        }

        /// <summary>
        /// Changes the slider picture stored under CursorImageId. This is the only worker in this
        /// class that passes that property name, and its first argument is false.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderCursorPicture(StateMachineObjectDefinition targetSlider, string sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retVal = ChangePicture(false, targetSlider, sourcePictureFullName, "CursorImageId");
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Double-click handler for the cursor picture. It shows errorMessages under the cursor
        /// title for codes other than Ok, OperationCancelled and FailButMessageAlreadyShown.
        /// </summary>
        private void RequestChangeSliderCursorPicture_DoubleClick(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retVal = ChangeSliderCursorPicture();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeCursor"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Same steps as the other parameterless slider methods: read the affected item from
        /// picEditor, choose the start folder, complete the size and call the seven-argument
        /// ChangePicture overload.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderCursorPicture()
        {
            String actualPictureFullName = "";
            String newPictureFullName = "";
            String actualPictureFilePath = "";
            String actualPictureFileName = "";
            int actualPictureWidth = 0;
            int actualPictureHeight = 0;
            String targetFolder = "";
            GigaTouchGlobal.MediaLocation actualPictureMediaLocation = GigaTouchGlobal.MediaLocation.Repository;

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Each out variable is set by this call. The returned code does not decide
                // anything, because later assignments replace it.
                retVal = picEditor.GetAffectedItem(out actualPictureFilePath, out actualPictureFileName, out actualPictureMediaLocation, out actualPictureWidth, out actualPictureHeight);
                actualPictureFullName = System.IO.Path.Combine(actualPictureFilePath ?? "", actualPictureFileName ?? "");
                if (actualPictureFullName != "")
                {
                    actualPictureFilePath = SystemUtil.GetFolderPath(actualPictureFullName);
                    actualPictureFileName = SystemUtil.GetFileName_Ext(actualPictureFullName);

                    if (PathManager.IsRepositoryPath(actualPictureFilePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                    {
                        //this path is a Repository path, so the point where we open the file selector should be the workpath/apppath directory
                        targetFolder = WorkPath + @"\" + PathManager.RemoveRepositoryPath(actualPictureFilePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        //this path is a Project path, so the point where we open the file selector should be the same as the actual file
                        targetFolder = actualPictureFilePath;
                    }

                    // A size of -1 in either dimension triggers reading both from the file. Values
                    // of 0 or above are kept as picEditor reported them.
                    if ((actualPictureWidth == -1) || (actualPictureHeight == -1))
                    {
                        //Image not added yet, so we must extract info directly from file itself

                        SystemUtil.GetPictureSizes(actualPictureFullName, out actualPictureWidth, out actualPictureHeight);
                    }



                    retVal = ChangePicture(targetFolder, actualPictureFilePath, actualPictureFileName, actualPictureMediaLocation, actualPictureWidth, actualPictureHeight, out newPictureFullName);
                }
                else
                {
                    retVal = GigaTouchGlobal.RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }


            // A cancelled selection is reported as Ok, so the cursor double-click never produces a
            // popup for a cancel.
            if (retVal == GigaTouchGlobal.RetCodes.OperationCancelled)
                retVal = GigaTouchGlobal.RetCodes.Ok;

            // Any remaining failure leaves two message entries that the double-click handler
            // passes to its popup.
            if (retVal != GigaTouchGlobal.RetCodes.Ok)
            {
                errorMessages = new List<String>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
            }

            return retVal;
        }

        /// <summary>
        /// Toolbar click handler for the slider back language picture. The popup title comes from
        /// cmdName_SliderChangeLanguageBack.
        /// </summary>
        public void cmdChangeSliderBackLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = ChangeSliderBackLanguagePictureFromObjectToolbar();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeLanguageBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Context-menu handler for the back language picture. It targets lastContextedObject and
        /// follows the same popup rules.
        /// </summary>
        public void cmdChangeSliderBackLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = ChangeSliderBackLanguagePictureFromContextMenu();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeLanguageBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Applies the back language picture change to lastContextedObject and returns a
        /// WriteException code if anything throws.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderBackLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = ChangeSliderBackLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Applies the back language picture change to lastSelectedObject, with the same exception
        /// handling as the context-menu wrapper.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderBackLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = ChangeSliderBackLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Forwards with an empty source name to the two-argument overload below.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderBackLanguagePicture(StateMachineObjectDefinition targetSlider)
        {
            return ChangeSliderBackLanguagePicture(targetSlider, "");
        }

        /// <summary>
        /// Uses the same property name BackImageId as the plain back picture, but passes true as
        /// the first argument. That flag is the only difference between the two ChangePicture
        /// calls.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderBackLanguagePicture(StateMachineObjectDefinition targetSlider, string sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retVal = ChangePicture(true, targetSlider, sourcePictureFullName, "BackImageId");
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Double-click handler for the back language picture. It shows errorMessages under the
        /// language back title when the parameterless overload returns a reportable failure.
        /// </summary>
        private void RequestChangeSliderBackLanguagePicture_DoubleClick(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retVal = ChangeSliderBackLanguagePicture();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeLanguageBack"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Same steps as the parameterless plain back method. Nothing in this body marks the
        /// picture as a language picture, and the true flag used by the worker above does not
        /// appear on this path.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderBackLanguagePicture()
        {
            String actualPictureFullName = "";
            String newPictureFullName = "";
            String actualPictureFilePath = "";
            String actualPictureFileName = "";
            int actualPictureWidth = 0;
            int actualPictureHeight = 0;
            String targetFolder = "";
            GigaTouchGlobal.MediaLocation actualPictureMediaLocation = GigaTouchGlobal.MediaLocation.Repository;

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retVal = picEditor.GetAffectedItem(out actualPictureFilePath, out actualPictureFileName, out actualPictureMediaLocation, out actualPictureWidth, out actualPictureHeight);
                actualPictureFullName = System.IO.Path.Combine(actualPictureFilePath ?? "", actualPictureFileName ?? "");
                if (actualPictureFullName != "")
                {
                    actualPictureFilePath = SystemUtil.GetFolderPath(actualPictureFullName);
                    actualPictureFileName = SystemUtil.GetFileName_Ext(actualPictureFullName);

                    if (PathManager.IsRepositoryPath(actualPictureFilePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                    {
                        //this path is a Repository path, so the point where we open the file selector should be the workpath/apppath directory
                        targetFolder = WorkPath + @"\" + PathManager.RemoveRepositoryPath(actualPictureFilePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        //this path is a Project path, so the point where we open the file selector should be the same as the actual file
                        targetFolder = actualPictureFilePath;
                    }

                    // Both sizes are re-read from the file when either is -1. For example, width
                    // -1 with height 80 ends with both taken from GetPictureSizes.
                    if ((actualPictureWidth == -1) || (actualPictureHeight == -1))
                    {
                        //Image not added yet, so we must extract info directly from file itself


                        SystemUtil.GetPictureSizes(actualPictureFullName, out actualPictureWidth, out actualPictureHeight);
                    }



                    retVal = ChangePicture(targetFolder, actualPictureFilePath, actualPictureFileName, actualPictureMediaLocation, actualPictureWidth, actualPictureHeight, out newPictureFullName);
                }
                else
                {
                    retVal = GigaTouchGlobal.RetCodes.CannotChangePictureNoId;
                }

            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }


            // A cancel is converted to Ok before the error check, so no problem or solution lines
            // are built for it.
            if (retVal == GigaTouchGlobal.RetCodes.OperationCancelled)
                retVal = GigaTouchGlobal.RetCodes.Ok;

            if (retVal != GigaTouchGlobal.RetCodes.Ok)
            {
                errorMessages = new List<String>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
            }

            return retVal;
        }

        /// <summary>
        /// Toolbar click handler for the slider front language picture. The popup title comes from
        /// cmdName_SliderChangeLanguageFront.
        /// </summary>
        public void cmdChangeSliderFrontLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = ChangeSliderFrontLanguagePictureFromObjectToolbar();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeLanguageFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Context-menu handler for the front language picture. It works on lastContextedObject and
        /// otherwise matches the toolbar version.
        /// </summary>
        public void cmdChangeSliderFrontLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retVal = ChangeSliderFrontLanguagePictureFromContextMenu();
                switch (retVal)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SliderChangeLanguageFront"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Applies the front language picture change to lastContextedObject, converting any
        /// exception into a code.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderFrontLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = ChangeSliderFrontLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Applies the front language picture change to lastSelectedObject, with the same exception
        /// conversion.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderFrontLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retVal = ChangeSliderFrontLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Forwards with an empty source picture name, which ChangePicture receives unchanged.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderFrontLanguagePicture(StateMachineObjectDefinition targetSlider)
        {
            return ChangeSliderFrontLanguagePicture(targetSlider, "");
        }

        /// <summary>
        /// Changes the front language picture through ChangePicture with true and FrontImageId. The
        /// plain front worker passes the same property name with false.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderFrontLanguagePicture(StateMachineObjectDefinition targetSlider, string sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retVal = ChangePicture(true, targetSlider, sourcePictureFullName, "FrontImageId");
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }
    }
}
