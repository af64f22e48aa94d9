/*
 * Routes editor commands for screen backgrounds, button pictures and battery-promo grouping to
 * shared picture operations, and reports their failures. Toolbar handlers work on
 * lastSelectedObject and context-menu handlers on lastContextedObject, and double-click paths use
 * lastSelectedObject or the picture editor's affected item. Most paths end in ChangePicture, which
 * gets a language flag and the name of the id property to change ("BackgroundId", "PictureId" or
 * "PressedPictureId"); language backgrounds can also be added or removed through
 * AddLanguagePicture and RemoveLanguagePicture. The shared errorMessages list carries failure text
 * up to whichever method shows the popup, and that method sets it back to null. The return codes
 * Ok, OperationCancelled and FailButMessageAlreadyShown are silent, and any other code opens a
 * popup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

#region GigaTouch packages
using GigaTouch;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using VallaNex;
#endregion

#region Infragistics packages
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using UltraExplorerBar = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar;
using ValueList = Infragistics.Win.ValueList;
using Image = System.Drawing.Image;
#endregion

namespace GigaTouch.Editors
{
    using RetCodes = GigaTouchGlobal.RetCodes;
    using MediaLocation = GigaTouchGlobal.MediaLocation;

    public partial class frmMMIEdit : frmGenericEdit
    {

        #region PICTURES

        /// <summary>
        /// BatteryPromo more menu group BatteryPromos
        /// </summary>
        public void cmdGroupBatteryPromos_Toolbar(object sender, EventArgs e)
        {
            // Both the toolbar and the context-menu handler pass true, so these commands only
            // group; ungrouping is reached only through bprEditor_RequestUngroup.
            RetCodes ret = RetCodes.Ok;

            try
            {
                // On failure GroupBatteryPromos has already shown its own popup, and in that case
                // the code it returns is the popup's own return value, so the switch below sees
                // that value.
                ret = GroupBatteryPromos(true);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // Only codes other than the three silent ones reach the popup, which is titled with
            // the localized command name and lists the lines in errorMessages.
            switch (ret)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                        LocalizationManager.GetString("cmdName_BatteryPromoGroup"), errorMessages, true);
                    ret = RetCodes.FailButMessageAlreadyShown;
                    // errorMessages is set to null after it is shown, so these lines cannot turn
                    // up again in the popup of a later command.
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// This context-menu handler reads no last-contexted object, which the other context-menu
        /// handlers in this region do; grouping acts on whatever bprEditor holds.
        /// </summary>
        public void cmdGroupBatteryPromos_ContextMenu(object sender, EventArgs e)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                ret = GroupBatteryPromos(true);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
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
                    ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                        LocalizationManager.GetString("cmdName_BatteryPromoGroup"), errorMessages, true);
                    ret = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Raised by the battery-promo editor itself. The return code is dropped because
        /// GroupBatteryPromos shows its own popup on failure.
        /// </summary>
        private void bprEditor_RequestUngroup(object sender, EventArgs e)
        {
            GroupBatteryPromos(false);
        }

        /// <summary>
        /// Same as the ungroup request but with true, so the editor is asked to group.
        /// </summary>
        private void bprEditor_RequestGroup(object sender, EventArgs e)
        {
            GroupBatteryPromos(true);
        }

        /// <summary>
        /// stateToSet is passed straight to bprEditor.Group, with true to group and false to
        /// ungroup. The method shows the failure popup itself and then returns the popup's result,
        /// not the original failure code.
        /// </summary>
        private RetCodes GroupBatteryPromos(bool stateToSet)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                // When no battery-promo editor exists, ret stays Ok, so the call quietly does
                // nothing and no popup appears.
                if (bprEditor != null)
                {
                    ret = bprEditor.Group(stateToSet);
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // An exception logged by WriteException also ends here, so its return code can open a
            // popup too unless it is one of the three silent codes.
            switch (ret)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                        LocalizationManager.GetString("cmdName_BatteryPromoGroup"), errorMessages, true);
                    // errorMessages is cleared here rather than in the callers, and it has already
                    // been shown by this point.
                    errorMessages = null;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// ChangeBackgroundImage Event
        /// </summary>
        public void cmdChangeBackground_Toolbar(object sender, EventArgs e)
        {
            // The try covers the popup as well, so an exception in any step is logged through
            // WriteException and its result is dropped, because the handler returns nothing.
            try
            {
                // change the background 
                RetCodes ret = ChangeBackgroundFromObjectToolbar();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // ChangeBackground does not add to errorMessages in this region, so the
                        // popup shows whatever list the lower call left there, which may be null.
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_BackgroundChange"), errorMessages, true);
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
        /// ChangeBackgroundImage Event
        /// </summary>
        public void cmdChangeBackground_ContextMenu(object sender, EventArgs e)
        {
            // Context-menu twin of the toolbar handler. It reads lastContextedObject, so a null
            // there throws inside the try and gets logged.
            try
            {
                // change the background 
                RetCodes ret = ChangeBackgroundFromContextMenu();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_BackgroundChange"), errorMessages, true);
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
        /// Only the ScreenId of the right-clicked object is passed on, and ChangeBackground builds
        /// a new object definition from that id.
        /// </summary>
        public RetCodes ChangeBackgroundFromContextMenu()
        {
            return ChangeBackground(lastContextedObject.ScreenId);
        }
        /// <summary>
        /// Uses the object selected in the editor instead of the one the context menu was opened
        /// on.
        /// </summary>
        public RetCodes ChangeBackgroundFromObjectToolbar()
        {
            return ChangeBackground(lastSelectedObject.ScreenId);
        }

        /// <summary>
        /// Unlike the toolbar and context-menu routes, this double-click route shows the failure
        /// popup itself, clears errorMessages and returns the code to its caller.
        /// </summary>
        private RetCodes ChangeBackground_DoubleClick()
        {
            RetCodes ret = ChangeBackground(lastSelectedObject.ScreenId);
            switch (ret)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                        LocalizationManager.GetString("cmdName_BackgroundChange"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// An empty source name is passed on, so the two-argument overload decides what
        /// ChangePicture receives when no file was named.
        /// </summary>
        private RetCodes ChangeBackground(int screenId)
        {
            return ChangeBackground(screenId, "");
        }

        /// <summary>
        /// Every background change ends here. Exceptions become the code returned by
        /// WriteException, so callers always get a RetCodes value and never an exception from this
        /// method.
        /// </summary>
        private RetCodes ChangeBackground(int screenId, string sourcePictureFullName)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                // false marks a non-language picture, and "BackgroundId" names the screen property
                // to change. ChangeLanguageBackground makes the same call with true.
                ret = ChangePicture(false, new StateMachineObjectDefinition(screenId), sourcePictureFullName, "BackgroundId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// ChangeLanguageBackgroundImage Event
        /// </summary>
        public void cmdChangeLanguageBackground_Toolbar(object sender, EventArgs e)
        {
            // Same flow as cmdChangeBackground_Toolbar, but for the language-specific background
            // and with its own popup title.
            try
            {
                // change the background 
                RetCodes ret = ChangeLanguageBackgroundFromObjectToolbar();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_BackgroundChangeLanguagePicture"), errorMessages, true);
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
        /// ChangeLanguageBackgroundImage Event
        /// </summary>
        public void cmdChangeLanguageBackground_ContextMenu(object sender, EventArgs e)
        {
            // Context-menu route for the language background, which takes the screen id from
            // lastContextedObject.
            try
            {
                // change the background 
                RetCodes ret = ChangeLanguageBackgroundFromContextMenu();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_BackgroundChangeLanguagePicture"), errorMessages, true);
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
        /// As with the plain background, only the screen id of the right-clicked object is used.
        /// </summary>
        public RetCodes ChangeLanguageBackgroundFromContextMenu()
        {
            return ChangeLanguageBackground(lastContextedObject.ScreenId);
        }
        public RetCodes ChangeLanguageBackgroundFromObjectToolbar()
        {
            return ChangeLanguageBackground(lastSelectedObject.ScreenId);
        }

        /// <summary>
        /// Shows its own popup on failure and returns the code, like ChangeBackground_DoubleClick.
        /// </summary>
        private RetCodes ChangeLanguageBackground_DoubleClick()
        {
            RetCodes ret = ChangeLanguageBackground(lastSelectedObject.ScreenId);
            switch (ret)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                        LocalizationManager.GetString("cmdName_BackgroundChangeLanguagePicture"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return ret;
        }

        private RetCodes ChangeLanguageBackground(int screenId)
        {
            return ChangeLanguageBackground(screenId, "");
        }

        /// <summary>
        /// Differs from the plain ChangeBackground only in the true language flag passed to
        /// ChangePicture. The property name stays "BackgroundId".
        /// </summary>
        private RetCodes ChangeLanguageBackground(int screenId, string sourcePictureFullName)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                ret = ChangePicture(true, new StateMachineObjectDefinition(screenId), sourcePictureFullName, "BackgroundId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// AddLanguageBackgroundImage Event
        /// </summary>
        public void cmdAddLanguageBackground_Toolbar(object sender, EventArgs e)
        {
            // Adds a language background for the selected object's screen and shows the "add
            // language picture" popup for any code that is not silent.
            try
            {
                RetCodes ret = AddLanguageBackgroundFromObjectToolbar();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_BackgroundAddLanguagePicture"), errorMessages, true);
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
        /// AddLanguageBackgroundImage Event
        /// </summary>
        public void cmdAddLanguageBackground_ContextMenu(object sender, EventArgs e)
        {
            // Context-menu version of the add command, which acts on the screen of
            // lastContextedObject.
            try
            {
                RetCodes ret = AddLanguageBackgroundFromContextMenu();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_BackgroundAddLanguagePicture"), errorMessages, true);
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
        /// Only the ScreenId is taken from the right-clicked object.
        /// </summary>
        public RetCodes AddLanguageBackgroundFromContextMenu()
        {
            return AddLanguageBackground(lastContextedObject.ScreenId);
        }
        public RetCodes AddLanguageBackgroundFromObjectToolbar()
        {
            return AddLanguageBackground(lastSelectedObject.ScreenId);
        }

        /// <summary>
        /// This double-click route reports its own failure and hands the code back to its caller.
        /// </summary>
        private RetCodes AddLanguageBackground_DoubleClick()
        {
            RetCodes ret = AddLanguageBackground(lastSelectedObject.ScreenId);
            switch (ret)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                        LocalizationManager.GetString("cmdName_BackgroundAddLanguagePicture"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// An empty source name is passed on, as in the other single-argument overloads here.
        /// </summary>
        private RetCodes AddLanguageBackground(int screenId)
        {
            return AddLanguageBackground(screenId, "");
        }

        private RetCodes AddLanguageBackground(int screenId, string sourcePictureFullName)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                // Calls AddLanguagePicture instead of ChangePicture. It takes no language flag,
                // but it uses the same "BackgroundId" property as the background change.
                ret = AddLanguagePicture(new StateMachineObjectDefinition(screenId), sourcePictureFullName, "BackgroundId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }
        /// <summary>
        /// RemoveLanguageBackgroundImage Event
        /// </summary>
        public void cmdRemoveLanguageBackground_Toolbar(object sender, EventArgs e)
        {
            // Removes the language background of the selected object's screen. Failures are shown
            // with the "remove language picture" title.
            try
            {
                RetCodes ret = RemoveLanguageBackgroundFromObjectToolbar();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_BackgroundRemoveLanguagePicture"), errorMessages, true);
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
        /// RemoveLanguageBackgroundImage Event
        /// </summary>
        public void cmdRemoveLanguageBackground_ContextMenu(object sender, EventArgs e)
        {
            // Context-menu route for removal, which takes the screen id from lastContextedObject.
            try
            {
                RetCodes ret = RemoveLanguageBackgroundFromContextMenu();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_BackgroundRemoveLanguagePicture"), errorMessages, true);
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
        /// Only the screen id of the right-clicked object matters for removal.
        /// </summary>
        public RetCodes RemoveLanguageBackgroundFromContextMenu()
        {
            return RemoveLanguageBackground(lastContextedObject.ScreenId);
        }
        public RetCodes RemoveLanguageBackgroundFromObjectToolbar()
        {
            return RemoveLanguageBackground(lastSelectedObject.ScreenId);
        }

        /// <summary>
        /// Shows the popup itself on failure and returns the code, as the other double-click
        /// helpers do.
        /// </summary>
        private RetCodes RemoveLanguageBackground_DoubleClick()
        {
            RetCodes ret = RemoveLanguageBackground(lastSelectedObject.ScreenId);
            switch (ret)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                case RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                        LocalizationManager.GetString("cmdName_BackgroundRemoveLanguagePicture"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return ret;
        }



        /// <summary>
        /// Removal takes no source picture name, so it has only this single overload.
        /// </summary>
        private RetCodes RemoveLanguageBackground(int screenId)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                // RemoveLanguagePicture gets the screen definition and the "BackgroundId" property
                // name, and nothing names a file.
                ret = RemoveLanguagePicture(new StateMachineObjectDefinition(screenId), "BackgroundId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }


        /// <summary>
        /// ChangeIconImage Event from Context Menu
        /// </summary>
        public RetCodes ChangeButtonReleasedPictureFromContextMenu()
        {
            // Unlike the background commands, this passes the whole right-clicked object instead
            // of only its ScreenId. ret starts as Fail but is always replaced, either by the
            // call's result or by WriteException.
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = ChangeButtonReleasedPicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Toolbar route that passes the selected object as a whole. The try turns a null
        /// lastSelectedObject into a logged exception code.
        /// </summary>
        public RetCodes ChangeButtonReleasedPictureFromObjectToolbar()
        {
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = ChangeButtonReleasedPicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        private RetCodes ChangeButtonReleasedPicture(StateMachineObjectDefinition targetButton)
        {
            return ChangeButtonReleasedPicture(targetButton, "");
        }

        /// <summary>
        /// "PictureId" with false selects the button's released picture in its non-language form.
        /// </summary>
        private RetCodes ChangeButtonReleasedPicture(StateMachineObjectDefinition targetButton, string sourcePictureFullName)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                ret = ChangePicture(false, targetButton, sourcePictureFullName, "PictureId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Double-click route that does not use a target object. The parameterless overload takes
        /// its source from the picture editor's affected item.
        /// </summary>
        private void RequestChangeButtonReleasedPicture_DoubleClick(object sender, EventArgs e)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                // The parameterless overload fills errorMessages before returning any failure
                // code, so the popup below has text to show.
                ret = ChangeButtonReleasedPicture();

                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_ButtonChangeReleased"), errorMessages, true);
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
        /// Works from the item picked in picEditor, not from the selected button. It splits that
        /// item's location into a repository path and a local working path, fills in a missing
        /// size, and then calls the seven-argument ChangePicture.
        /// </summary>
        private RetCodes ChangeButtonReleasedPicture()
        {
            string sourcePictureFullName = "";
            string sourceMmiRelativePath = "";
            string mmiAbsolutePath = "";
            string outputTag = "";
            int w = 0;
            int h = 0;
            string localSourceMmiAbsolutePath = "";
            MediaLocation itemLocation = MediaLocation.Repository;

            RetCodes ret = RetCodes.Ok;

            try
            {
                // gets the affected node and its data
                ret = picEditor.GetAffectedItem(out mmiAbsolutePath, out outputTag, out itemLocation, out w, out h);
                // picEditor.GetAffectedItem supplies the folder, file tag, location and size. Null
                // parts are made empty before Path.Combine, so with no folder and no tag the
                // combined name is "", which leads to CannotChangePictureNoId.
                sourcePictureFullName = System.IO.Path.Combine(mmiAbsolutePath ?? "", outputTag ?? "");

                if (sourcePictureFullName != "")
                {
                    // A folder inside the current package's repository is mapped to the matching
                    // folder under WorkPath. For example, if WorkPath is "W" and
                    // RemoveRepositoryPath leaves "img\btn", the local path becomes "W\img\btn".
                    if (GTGlobal.PathManager.IsRepositoryPath(mmiAbsolutePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                    {
                        localSourceMmiAbsolutePath = WorkPath + @"\" + GTGlobal.PathManager.RemoveRepositoryPath(mmiAbsolutePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        // A folder outside the repository is used as it stands for both the local
                        // path and the original path.
                        localSourceMmiAbsolutePath = mmiAbsolutePath;
                    }

                    // get the size of the picture if it is not defined
                    if (w == -1 || h == -1)
                    {
                        // A width or height of -1 means the size is unknown, so both sizes are
                        // read again from the file. If only h were -1, w would still be replaced
                        // here.
                        SystemUtil.GetPictureSizes(sourcePictureFullName, out w, out h);
                    }

                    // Both the local and the original folder are passed, together with the tag,
                    // the location and the final size.
                    ret = ChangePicture(localSourceMmiAbsolutePath, mmiAbsolutePath, outputTag, itemLocation, w, h, out sourceMmiRelativePath);
                }
                else
                {
                    // Set when GetAffectedItem gives neither a folder nor a tag, so there is no
                    // picture to apply.
                    ret = RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // Cancellation is treated as Ok here, so no error text is built and the caller shows
            // no popup.
            if (ret == RetCodes.OperationCancelled)
            {
                ret = RetCodes.Ok;
            }

            // Any other failure replaces errorMessages with two lines, the problem text and the
            // suggested solution, which the caller's popup then shows.
            if (ret != RetCodes.Ok)
            {
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
            }

            return ret;
        }


        /// <summary>
        /// ChangeIconImage Event from Object Toolbar
        /// </summary>
        public void cmdChangeButtonReleasedPicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                // Toolbar route for the released picture.
                // ChangeButtonReleasedPictureFromObjectToolbar already catches exceptions, so this
                // try mostly guards the popup.
                RetCodes ret = ChangeButtonReleasedPictureFromObjectToolbar();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_ButtonChangeReleased"), errorMessages, true);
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
        /// ChangeIconImage Event from Context Menu
        /// </summary>
        public void cmdChangeButtonReleasedPicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                // Context-menu route that works on lastContextedObject through the FromContextMenu
                // method.
                RetCodes ret = ChangeButtonReleasedPictureFromContextMenu();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_ButtonChangeReleased"), errorMessages, true);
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
        /// ChangeIconPressedImage Event from Context Menu
        /// </summary>
        public RetCodes ChangeButtonPressedPictureFromContextMenu()
        {
            // Same layout as the released-picture method, but the result is the button's pressed
            // picture.
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = ChangeButtonPressedPicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// ChangeIconPressedImage Event from Object Toolbar
        /// </summary>
        public RetCodes ChangeButtonPressedPictureFromObjectToolbar()
        {
            // Uses the object currently selected in the editor.
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = ChangeButtonPressedPicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        private RetCodes ChangeButtonPressedPicture(StateMachineObjectDefinition targetButton)
        {
            return ChangeButtonPressedPicture(targetButton, "");
        }

        /// <summary>
        /// false with "PressedPictureId" selects the pressed state of the button in its
        /// non-language form.
        /// </summary>
        private RetCodes ChangeButtonPressedPicture(StateMachineObjectDefinition targetButton, string sourcePictureFullName)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                ret = ChangePicture(false, targetButton, sourcePictureFullName, "PressedPictureId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// ChangeButtonPressedPicture Event from Object Toolbar
        /// </summary>
        public void cmdChangeButtonPressedPicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                // Failures here use the "change pressed" popup title.
                RetCodes ret = ChangeButtonPressedPictureFromObjectToolbar();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_ButtonChangePressed"), errorMessages, true);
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
        /// ChangeButtonPressedPicture Event from Context Menu
        /// </summary>
        public void cmdChangeButtonPressedPicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                // Context-menu route for the pressed picture.
                RetCodes ret = ChangeButtonPressedPictureFromContextMenu();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_ButtonChangePressed"), errorMessages, true);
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
        /// ChangeIconLanguageImage Event from Context Menu
        /// </summary>
        public RetCodes ChangeButtonReleasedLanguagePictureFromContextMenu()
        {
            // Language form of the released picture, using the right-clicked object.
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = ChangeButtonReleasedLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// ChangeIconLanguageImage Event from Object Toolbar
        /// </summary>
        public RetCodes ChangeButtonReleasedLanguagePictureFromObjectToolbar()
        {
            // Language form of the released picture, using the selected object.
            RetCodes ret = RetCodes.Fail;

            try
            {
                ret = ChangeButtonReleasedLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        private RetCodes ChangeButtonReleasedLanguagePicture(StateMachineObjectDefinition targetButton)
        {
            return ChangeButtonReleasedLanguagePicture(targetButton, "");
        }

        private RetCodes ChangeButtonReleasedLanguagePicture(StateMachineObjectDefinition targetButton, string sourcePictureFullName)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                // The true language flag is the only difference from ChangeButtonReleasedPicture,
                // and both use "PictureId".
                ret = ChangePicture(true, targetButton, sourcePictureFullName, "PictureId");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Double-click route that takes its source from picEditor, not from a target object.
        /// </summary>
        private void RequestChangeButtonReleasedLanguagePicture_DoubleClick(object sender, EventArgs e)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                // On failure the parameterless overload has already put the problem and solution
                // lines into errorMessages.
                ret = ChangeButtonReleasedLanguagePicture();

                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_ButtonChangeReleasedLanguagePicture"), errorMessages, true);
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
        /// Follows the same steps as the parameterless ChangeButtonReleasedPicture and calls the
        /// same seven-argument ChangePicture, which takes no language flag. Only the caller's popup
        /// title sets the two routes apart.
        /// </summary>
        private RetCodes ChangeButtonReleasedLanguagePicture()
        {
            string sourcePictureFullName = "";
            string sourceMmiRelativePath = "";
            string mmiAbsolutePath = "";
            string outputTag = "";
            int w = 0;
            int h = 0;
            string localSourceMmiAbsolutePath = "";
            MediaLocation itemLocation = MediaLocation.Repository;

            RetCodes ret = RetCodes.Ok;

            try
            {
                // gets the affected node and its data
                ret = picEditor.GetAffectedItem(out mmiAbsolutePath, out outputTag, out itemLocation, out w, out h);
                // With both parts empty the combined name is "", and the else branch then returns
                // CannotChangePictureNoId.
                sourcePictureFullName = System.IO.Path.Combine(mmiAbsolutePath ?? "", outputTag ?? "");

                if (sourcePictureFullName != "")
                {
                    // Repository folders are mapped under WorkPath, and any other folder is used
                    // unchanged as the local path.
                    if (GTGlobal.PathManager.IsRepositoryPath(mmiAbsolutePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
                    {
                        localSourceMmiAbsolutePath = WorkPath + @"\" + GTGlobal.PathManager.RemoveRepositoryPath(mmiAbsolutePath, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                    }
                    else
                    {
                        localSourceMmiAbsolutePath = mmiAbsolutePath;
                    }

                    // get the size of the picture if it is not defined
                    if (w == -1 || h == -1)
                    {
                        // The size is read from the combined file name whenever either dimension
                        // is -1.
                        SystemUtil.GetPictureSizes(sourcePictureFullName, out w, out h);
                    }

                    ret = ChangePicture(localSourceMmiAbsolutePath, mmiAbsolutePath, outputTag, itemLocation, w, h, out sourceMmiRelativePath);
                }
                else
                {
                    ret = RetCodes.CannotChangePictureNoId;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // Cancelling counts as success, so errorMessages is left alone.
            if (ret == RetCodes.OperationCancelled)
            {
                ret = RetCodes.Ok;
            }

            // Builds fresh problem and solution lines for every failure code that is left.
            if (ret != RetCodes.Ok)
            {
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
            }

            return ret;
        }

        /// <summary>
        /// ChangeIconLanguageImage Event from Object Toolbar
        /// </summary>
        public void cmdChangeButtonReleasedLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                // Toolbar route for the language released picture, shown with its own popup title
                // on failure.
                RetCodes ret = ChangeButtonReleasedLanguagePictureFromObjectToolbar();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_ButtonChangeReleasedLanguagePicture"), errorMessages, true);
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
        /// ChangeButtonReleasedLanguagePicture Event from Context Menu
        /// </summary>
        public void cmdChangeButtonReleasedLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                // Context-menu route for the language released picture, which acts on
                // lastContextedObject.
                RetCodes ret = ChangeButtonReleasedLanguagePictureFromContextMenu();
                switch (ret)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        ret = GTGlobal.PopupManager.ShowMessagePopup(this,
                            LocalizationManager.GetString("cmdName_ButtonChangeReleasedLanguagePicture"), errorMessages, true);
                        errorMessages = null;
                        break;
                }

            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion
    }
}
