/*
 * Handlers here serve the slider and picture commands of the MMI editor: changing, adding and
 * removing the front, back and cursor language pictures, editing the slider font, and changing a
 * picture. Each toolbar, context-menu or double-click handler calls a worker that returns a
 * RetCodes value. For any code other than Ok, OperationCancelled or FailButMessageAlreadyShown,
 * the handler shows a popup built from the shared errorMessages field and then clears it. Toolbar
 * routes act on lastSelectedObject, context-menu routes on lastContextedObject. The double-click
 * workers instead take the picture currently affected in picEditor and fill errorMessages
 * themselves before returning.
 */
using System;
using System.Collections.Generic;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : GigaTouch.Editors.frmGenericEdit
    {
        /// <summary>
        /// Double-click entry for changing the front language picture: runs the picEditor-based
        /// worker and reports any unhandled failure in a popup titled with the localized
        /// "cmdName_SliderChangeLanguageFront" string.
        /// </summary>
        private void RequestChangeSliderFrontLanguagePicture_DoubleClick(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The worker has already turned a cancel into Ok and filled errorMessages for any
                // other failure, so the switch below only decides whether that list is shown.
                ret = ChangeSliderFrontLanguagePicture();

                // Ok, OperationCancelled and FailButMessageAlreadyShown are all silent; only the
                // default branch shows anything, so a new RetCodes value that needs silence must
                // be added here as a case.
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // The popup shows whatever errorMessages holds at this moment, so the
                        // worker must set it before returning; the handler's ret is overwritten
                        // with the popup's result.
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderChangeLanguageFront"), errorMessages, true);
                        // Clearing the shared list after showing it keeps a later command from
                        // showing these messages again.
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // An exception from the worker or the popup is logged through WriteException
                // instead of reaching the event loop.
                ret = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Changes the picture picEditor reports as affected: joins its folder and file name, finds
        /// a preferred start directory (mapped onto WorkPath when the folder lies inside the
        /// current package repository), fills in a missing size from the file, and calls the
        /// six-argument ChangePicture. Cancel is returned as Ok; any other failure leaves a
        /// two-line Problem/Solution list in errorMessages for the caller's popup.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderFrontLanguagePicture()
        {
            string newPicture = "";

            string preferredDirectory = "";
            string filepath = "";
            string filename = "";
            int width = 0;
            int height = 0;

            // Start directory handed to ChangePicture: either the repository-relative part placed
            // under WorkPath, or the picture's own folder when it is outside the repository.
            string originalPreferredDirectory = "";

            // Default only; GetAffectedItem's out parameter replaces it before use.
            GigaTouchGlobal.MediaLocation filepathType = GigaTouchGlobal.MediaLocation.Repository;
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Supplies folder, file name, media location and size of the affected picture;
                // width or height may come back as -1, handled further down.
                ret = picEditor.GetAffectedItem(out filepath, out filename, out filepathType, out width, out height);
                // The null checks let a missing part count as empty: with "C:\Pics" and "a.png"
                // the result is "C:\Pics\a.png", with a null folder it is just "a.png", and with
                // both empty or null it is "". When GetAffectedItem is not Ok, newPicture stays
                // "".
                if (ret == GigaTouchGlobal.RetCodes.Ok) { newPicture = System.IO.Path.Combine(filepath ?? "", filename ?? ""); }
                // An empty path means there is nothing to change; note that a failing
                // GetAffectedItem also ends here, so its own code is replaced by
                // CannotChangePictureNoId.
                if (newPicture != "")
                {
                    // Folder and name are taken again from the combined path, so the repository
                    // test and ChangePicture see the pair that makes up newPicture rather than the
                    // raw values from the editor.
                    filepath = SystemUtil.GetFolderPath(newPicture);
                    filename = SystemUtil.GetFileName_Ext(newPicture);

                    // Repository membership is judged against the current package's
                    // FullRepositoryPath, so the result depends on which package is loaded.
                    if (GigaTouch.GTGlobal.PathManager.IsRepositoryPath(filepath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                    {
                        // Maps a repository folder onto the working area: whatever
                        // RemoveRepositoryPath leaves, say "Images", is joined with a backslash to
                        // give WorkPath + "\Images".
                        originalPreferredDirectory = WorkPath + "\\" + GigaTouch.GTGlobal.PathManager.RemoveRepositoryPath(filepath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        originalPreferredDirectory = filepath;
                    }

                    // A -1 in either dimension means the size is unknown, so both values are read
                    // from the file at newPicture; other values, 0 included, pass through
                    // unchanged.
                    if (width == -1 || height == -1)
                    {
                        SystemUtil.GetPictureSizes(newPicture, out width, out height);
                    }

                    // The six-argument ChangePicture receives the start directory, split path,
                    // location type and size; its result becomes this method's result.
                    ret = ChangePicture(originalPreferredDirectory, filepath, filename, filepathType, width, height, out preferredDirectory);
                }
                else
                {
                    // Reached when no picture path could be formed, whether the editor had no item
                    // or its path parts were empty.
                    ret = GigaTouchGlobal.RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // Cancelling counts as success here, so no error list is built and the caller's switch
            // sees Ok.
            if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
            { ret = GigaTouchGlobal.RetCodes.Ok; }
            // For any remaining failure a fresh list replaces errorMessages, so earlier messages
            // are never appended to.
            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                // This list is what the handler's default branch passes to ShowMessagePopup and
                // then sets back to null.
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                // The Solution line ends with a newline, separating it from anything the popup
                // shows after it.
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
            }

            return ret;
        }

        /// <summary>
        /// Toolbar entry for changing the cursor language picture of lastSelectedObject; failure
        /// codes other than the three silent ones raise a popup titled
        /// "cmdName_SliderChangeLanguageCursor".
        /// </summary>
        public void cmdChangeSliderCursorLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                // The ret local lives inside the try, so the catch below only logs and there is no
                // result left to inspect afterwards.
                GigaTouchGlobal.RetCodes ret = ChangeSliderCursorLanguagePictureFromObjectToolbar();

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Shows errorMessages as left by the worker chain; the worker path here
                        // does not fill the list itself, so its content depends on what
                        // ChangePicture left there.
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderChangeLanguageCursor"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logs any exception from the worker or popup; the handler returns normally.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Context-menu twin of the toolbar handler above: same popup title and silent codes, but
        /// it acts on lastContextedObject instead.
        /// </summary>
        public void cmdChangeSliderCursorLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = ChangeSliderCursorLanguagePictureFromContextMenu();
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderChangeLanguageCursor"), errorMessages, true);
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
        /// Runs the cursor-picture change on lastContextedObject, the object the context menu was
        /// opened on.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderCursorLanguagePictureFromContextMenu()
        {
            // Fail is only a starting value; the call below always replaces it unless it throws,
            // and then WriteException's code is returned.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                // lastContextedObject is passed as is; a null value is left for the called methods
                // to handle.
                ret = ChangeSliderLanguageCursorPicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Same as the context-menu variant, but acting on lastSelectedObject, the object the
        /// toolbar works on.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeSliderCursorLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = ChangeSliderLanguageCursorPicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// One-argument form passing an empty source picture name on to the two-argument form.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderLanguageCursorPicture(StateMachineObjectDefinition targetSlider)
        { return ChangeSliderLanguageCursorPicture(targetSlider, ""); }
        /// <summary>
        /// Wraps the object-based ChangePicture with the cursor image slot and turns any exception
        /// into WriteException's code.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderLanguageCursorPicture(StateMachineObjectDefinition targetSlider, String sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // The first argument is passed as true, and "CursorImageId" names the slot handed
                // to ChangePicture; the same slot name is used by the cursor add and remove
                // methods below.
                ret = ChangePicture(true, targetSlider, sourcePictureFullName, "CursorImageId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Double-click entry for changing the cursor language picture; unlike the toolbar and
        /// context-menu routes it uses the parameterless worker, which reads picEditor instead of a
        /// slider object.
        /// </summary>
        private void RequestChangeSliderLanguageCursorPicture_DoubleClick(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The parameterless overload is chosen here; it fills errorMessages on failure,
                // which the default branch then shows.
                ret = ChangeSliderLanguageCursorPicture();

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Same popup title as the toolbar and context-menu cursor-change handlers.
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderChangeLanguageCursor"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Same steps as the front-picture worker: take the item affected in picEditor, build its
        /// full path, derive the start directory, fill in a -1 size from the file, and call the
        /// six-argument ChangePicture. Nothing in the body selects a cursor slot; it works on
        /// whatever picEditor reports.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeSliderLanguageCursorPicture()
        {
            string newPicture = "";

            string preferredDirectory = "";
            string filepath = "";
            string filename = "";
            int width = 0;
            int height = 0;

            string originalPreferredDirectory = "";

            GigaTouchGlobal.MediaLocation filepathType = GigaTouchGlobal.MediaLocation.Repository;
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Out values replace every initial value set above; width or height may be -1 when
                // unknown.
                ret = picEditor.GetAffectedItem(out filepath, out filename, out filepathType, out width, out height);
                if (ret == GigaTouchGlobal.RetCodes.Ok) { newPicture = System.IO.Path.Combine(filepath ?? "", filename ?? ""); }
                // An empty path, whether from a failing GetAffectedItem or empty parts, ends in
                // CannotChangePictureNoId.
                if (newPicture != "")
                {
                    filepath = SystemUtil.GetFolderPath(newPicture);
                    filename = SystemUtil.GetFileName_Ext(newPicture);

                    if (GigaTouch.GTGlobal.PathManager.IsRepositoryPath(filepath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                    {
                        // For a repository folder the start directory becomes WorkPath, a
                        // backslash, then the repository-relative remainder.
                        originalPreferredDirectory = WorkPath + "\\" + GigaTouch.GTGlobal.PathManager.RemoveRepositoryPath(filepath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        originalPreferredDirectory = filepath;
                    }

                    // Both dimensions are re-read from the file when either is -1, so a half-known
                    // size is never kept.
                    if (width == -1 || height == -1)
                    {
                        SystemUtil.GetPictureSizes(newPicture, out width, out height);
                    }

                    // The result of ChangePicture becomes this method's result and goes through
                    // the cancel and error-list handling below.
                    ret = ChangePicture(originalPreferredDirectory, filepath, filename, filepathType, width, height, out preferredDirectory);
                }
                else
                {
                    ret = GigaTouchGlobal.RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // A cancel becomes Ok before the error list is built, so cancelling never shows a
            // popup.
            if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
            { ret = GigaTouchGlobal.RetCodes.Ok; }
            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                // A new list replaces any earlier errorMessages with exactly two lines: Problem
                // and Solution for ret.
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
            }

            return ret;
        }

        /// <summary>
        /// Toolbar entry for adding a back language picture to lastSelectedObject; popup title key
        /// "cmdName_SliderAddLanguageBack".
        /// </summary>
        public void cmdAddSliderBackLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = AddSliderBackLanguagePictureFromObjectToolbar();

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Whatever errorMessages holds after AddLanguagePicture is shown, then the
                        // field is cleared.
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderAddLanguageBack"), errorMessages, true);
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
        /// Context-menu entry for adding a back language picture to lastContextedObject; silent
        /// codes and popup title match the toolbar variant.
        /// </summary>
        public void cmdAddSliderBackLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = AddSliderBackLanguagePictureFromContextMenu();
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderAddLanguageBack"), errorMessages, true);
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
        /// Adds a back language picture to the object the context menu was opened on; exceptions
        /// become WriteException's code.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddSliderBackLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = AddSliderBackLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Adds a back language picture to lastSelectedObject; same error handling as the
        /// context-menu variant.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddSliderBackLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = AddSliderBackLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// One-argument form passing an empty source picture name.
        /// </summary>
        private GigaTouchGlobal.RetCodes AddSliderBackLanguagePicture(StateMachineObjectDefinition targetSlider)
        { return AddSliderBackLanguagePicture(targetSlider, ""); }
        /// <summary>
        /// Routes the request to AddLanguagePicture with the "BackImageId" slot and turns an
        /// exception into a return code.
        /// </summary>
        private GigaTouchGlobal.RetCodes AddSliderBackLanguagePicture(StateMachineObjectDefinition targetSlider, String sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // The slot name string is passed on unchanged; the front and cursor add methods
                // differ from this one only in this string.
                ret = AddLanguagePicture(targetSlider, sourcePictureFullName, "BackImageId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Toolbar entry for adding a front language picture to lastSelectedObject; popup title key
        /// "cmdName_SliderAddLanguageFront".
        /// </summary>
        public void cmdAddSliderFrontLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = AddSliderFrontLanguagePictureFromObjectToolbar();

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderAddLanguageFront"), errorMessages, true);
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
        /// Context-menu entry for adding a front language picture to lastContextedObject.
        /// </summary>
        public void cmdAddSliderFrontLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = AddSliderFrontLanguagePictureFromContextMenu();
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderAddLanguageFront"), errorMessages, true);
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
        /// Adds a front language picture to the context-menu object.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddSliderFrontLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = AddSliderFrontLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Adds a front language picture to the toolbar's selected object.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddSliderFrontLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = AddSliderFrontLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// One-argument form passing an empty source picture name.
        /// </summary>
        private GigaTouchGlobal.RetCodes AddSliderFrontLanguagePicture(StateMachineObjectDefinition targetSlider)
        { return AddSliderFrontLanguagePicture(targetSlider, ""); }
        /// <summary>
        /// Routes to AddLanguagePicture with the "FrontImageId" slot, converting any exception into
        /// WriteException's code.
        /// </summary>
        private GigaTouchGlobal.RetCodes AddSliderFrontLanguagePicture(StateMachineObjectDefinition targetSlider, String sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = AddLanguagePicture(targetSlider, sourcePictureFullName, "FrontImageId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Toolbar entry for adding a cursor language picture to lastSelectedObject; popup title
        /// key "cmdName_SliderAddLanguageCursor".
        /// </summary>
        public void cmdAddSliderCursorLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = AddSliderCursorLanguagePictureFromObjectToolbar();

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderAddLanguageCursor"), errorMessages, true);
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
        /// Context-menu entry for adding a cursor language picture to lastContextedObject.
        /// </summary>
        public void cmdAddSliderCursorLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = AddSliderCursorLanguagePictureFromContextMenu();
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderAddLanguageCursor"), errorMessages, true);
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
        /// Adds a cursor language picture to the context-menu object.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddSliderCursorLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = AddSliderLanguageCursorPicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Adds a cursor language picture to the toolbar's selected object.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddSliderCursorLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = AddSliderLanguageCursorPicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// One-argument form passing an empty source picture name.
        /// </summary>
        private GigaTouchGlobal.RetCodes AddSliderLanguageCursorPicture(StateMachineObjectDefinition targetSlider)
        { return AddSliderLanguageCursorPicture(targetSlider, ""); }
        /// <summary>
        /// Routes to AddLanguagePicture with "CursorImageId", the same slot name the cursor change
        /// uses with ChangePicture.
        /// </summary>
        private GigaTouchGlobal.RetCodes AddSliderLanguageCursorPicture(StateMachineObjectDefinition targetSlider, String sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = AddLanguagePicture(targetSlider, sourcePictureFullName, "CursorImageId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Toolbar entry for removing a back language picture from lastSelectedObject; popup title
        /// key "cmdName_SliderRemoveLanguageBack".
        /// </summary>
        public void cmdRemoveSliderBackLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = RemoveSliderBackLanguagePictureFromObjectToolbar();

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderRemoveLanguageBack"), errorMessages, true);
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
        /// Context-menu entry for removing a back language picture from lastContextedObject.
        /// </summary>
        public void cmdRemoveSliderBackLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = RemoveSliderBackLanguagePictureFromContextMenu();
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderRemoveLanguageBack"), errorMessages, true);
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
        /// Removes a back language picture from the context-menu object.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveSliderBackLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = RemoveSliderBackLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Removes a back language picture from the toolbar's selected object.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveSliderBackLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = RemoveSliderBackLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Remove methods take only the target and a slot name; unlike add and change there is no
        /// source-picture overload.
        /// </summary>
        private GigaTouchGlobal.RetCodes RemoveSliderBackLanguagePicture(StateMachineObjectDefinition targetSlider)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // "BackImageId" selects the slot passed to RemoveLanguagePicture; the result is
                // returned unchanged unless an exception occurs.
                ret = RemoveLanguagePicture(targetSlider, "BackImageId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Toolbar entry for removing a front language picture from lastSelectedObject; popup title
        /// key "cmdName_SliderRemoveLanguageFront".
        /// </summary>
        public void cmdRemoveSliderFrontLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = RemoveSliderFrontLanguagePictureFromObjectToolbar();

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderRemoveLanguageFront"), errorMessages, true);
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
        /// Context-menu entry for removing a front language picture from lastContextedObject.
        /// </summary>
        public void cmdRemoveSliderFrontLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = RemoveSliderFrontLanguagePictureFromContextMenu();
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderRemoveLanguageFront"), errorMessages, true);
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
        /// Removes a front language picture from the context-menu object.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveSliderFrontLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = RemoveSliderFrontLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Removes a front language picture from the toolbar's selected object.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveSliderFrontLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = RemoveSliderFrontLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Calls RemoveLanguagePicture with the "FrontImageId" slot, turning any exception into a
        /// return code.
        /// </summary>
        private GigaTouchGlobal.RetCodes RemoveSliderFrontLanguagePicture(StateMachineObjectDefinition targetSlider)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = RemoveLanguagePicture(targetSlider, "FrontImageId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Toolbar entry for removing a cursor language picture from lastSelectedObject; popup
        /// title key "cmdName_SliderRemoveLanguageCursor".
        /// </summary>
        public void cmdRemoveSliderCursorLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = RemoveSliderCursorLanguagePictureFromObjectToolbar();

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderRemoveLanguageCursor"), errorMessages, true);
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
        /// Context-menu entry for removing a cursor language picture from lastContextedObject.
        /// </summary>
        public void cmdRemoveSliderCursorLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = RemoveSliderCursorLanguagePictureFromContextMenu();
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderRemoveLanguageCursor"), errorMessages, true);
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
        /// Removes a cursor language picture from the context-menu object.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveSliderCursorLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = RemoveSliderLanguageCursorPicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Removes a cursor language picture from the toolbar's selected object.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveSliderCursorLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = RemoveSliderLanguageCursorPicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Calls RemoveLanguagePicture with the "CursorImageId" slot, turning any exception into a
        /// return code.
        /// </summary>
        private GigaTouchGlobal.RetCodes RemoveSliderLanguageCursorPicture(StateMachineObjectDefinition targetSlider)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = RemoveLanguagePicture(targetSlider, "CursorImageId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Toolbar entry for editing the slider font of lastSelectedObject; failures other than the
        /// three silent codes show a popup titled "cmdName_SliderEditFont".
        /// </summary>
        public void cmdEditSliderFont_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = EditSliderFontFromObjectToolbar();

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderEditFont"), errorMessages, true);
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
        /// Context-menu entry for editing the font of lastContextedObject, with the same popup
        /// title.
        /// </summary>
        public void cmdEditSliderFont_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes ret = EditSliderFontFromContextMenu();
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SliderEditFont"), errorMessages, true);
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
        /// Passes the context-menu object to EditFont and returns its code, or WriteException's
        /// code when it throws.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditSliderFontFromContextMenu()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = EditFont(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Passes the toolbar's selected object to EditFont; same error handling as the
        /// context-menu variant.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditSliderFontFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = EditFont(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Object-toolbar entry for changing a picture, reporting failures under
        /// "cmdName_PictureBoxChange".
        /// </summary>
        public void cmdChangePicture_ObjectToolbar(object sender, EventArgs e)
        {
            try
            {
                // ChangePictureFromObjectToolbar supplies the code; errorMessages must already
                // hold the messages when a popup is shown.
                GigaTouchGlobal.RetCodes ret = ChangePictureFromObjectToolbar();

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxChange"), errorMessages, true);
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
        /// Editor-toolbar entry calling the parameterless ChangePicture; failures are reported
        /// under "cmdName_ImageChange", not the object toolbar's title.
        /// </summary>
        public void cmdChangePicture_EditorToolbar(object sender, EventArgs e)
        {
            // Starting at Ok matters: if ChangePicture throws, ret keeps this value and the switch
            // below shows no popup.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = ChangePicture();
            }
            catch (Exception ex)
            {
                // The exception is only logged; its code is not assigned to ret, so the switch
                // treats the run as Ok.
                GigaTouchGlobal.WriteException(ex);
            }

            // Unlike the other handlers, the switch sits outside the try, so it runs after a
            // logged exception as well.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // Same popup pattern as every other handler: shows errorMessages, then clears
                    // the field.
                    ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ImageChange"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }
    }
}
