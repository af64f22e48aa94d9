/*
 * Connects the MMI editor's button and progress-bar commands to workers that edit a state machine
 * object; each command can be started from the object toolbar or from the context menu. Each
 * command runs through three layers. An event handler calls an entry method. The entry method
 * picks the target, lastSelectedObject for the toolbar or lastContextedObject for the context
 * menu, and passes it to a worker that changes one attribute and returns a RetCodes value.
 * Handlers and workers share the form-level errorMessages list: a failing worker may fill it, and
 * the handler shows it in a popup and then sets it to null. Every handler catches exceptions and
 * logs them through WriteException, so none escapes into toolbar or menu event dispatch.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;

using GigaTouch.XmlConversion;
using GigaTouch.GTGlobal;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {

        #region Button Pressed language picture change

        /// <summary>
        /// Targets lastContextedObject, the object the context menu was opened on, which need not
        /// be the object currently selected in the editor.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButtonPressedLanguagePictureFromContextMenu()
        {
            // Fail is only a placeholder: it is replaced either by the worker's return value or by
            // the code WriteException returns.
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = ChangeButtonPressedLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                // A thrown exception is turned into a return code here, so the calling handler
                // decides whether to show a message from the code alone, without its own catch.
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Same path as the context-menu variant, but targets lastSelectedObject, the object
        /// selected in the editor.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButtonPressedLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = ChangeButtonPressedLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Forwards an empty source picture name; a caller that already has a picture file name can
        /// call the two-argument overload directly.
        /// </summary>
        GigaTouchGlobal.RetCodes ChangeButtonPressedLanguagePicture(StateMachineObjectDefinition targetButton)
        {
            return ChangeButtonPressedLanguagePicture(targetButton, "");
        }

        /// <summary>
        /// The literal "PressedPictureId" names which picture attribute is changed. The Add and
        /// Remove workers below pass the same two literals, so the pressed and released variants
        /// differ only in the string they pass.
        /// </summary>
        GigaTouchGlobal.RetCodes ChangeButtonPressedLanguagePicture(StateMachineObjectDefinition targetButton, string sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Unlike the Add and Remove workers, this one goes through ChangePicture with a
                // leading true flag; the flag, target, source name and attribute name all reach
                // ChangePicture unchanged.
                result = ChangePicture(true, targetButton, sourcePictureFullName, "PressedPictureId");
            }
            catch (Exception ex)
            {
                // The WriteException code replaces Ok, so the entry method above receives a non-Ok
                // result and its handler can report it.
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar handler. It runs the entry method and then decides from the returned code
        /// whether the user needs a popup.
        /// </summary>
        public void cmdChangeButtonPressedLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = ChangeButtonPressedLanguagePictureFromObjectToolbar();
                // Ok, a cancel by the user, and a failure that has already been reported all end
                // silently. Any other code falls to default, where the collected messages are
                // shown.
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // The popup title is the localized command name, and its body is the
                        // errorMessages list the worker filled. The popup's return value is
                        // written to result, and nothing after this reads it.
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonChangePressedLanguagePicture"),
                            errorMessages, true);
                        // Clearing the list after showing it keeps these messages from appearing
                        // again in the popup of a later, unrelated failure.
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown by the popup or the localization lookup are logged here and
                // the handler returns normally.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Context-menu twin of the toolbar handler. The only difference is that the entry method
        /// targets lastContextedObject.
        /// </summary>
        public void cmdChangeButtonPressedLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = ChangeButtonPressedLanguagePictureFromContextMenu();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonChangePressedLanguagePicture"),
                            errorMessages, true);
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






        #region Button Release language picture

        /// <summary>
        /// Adds a released-state language picture to the object the context menu was opened on.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddButtonReleasedLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                // The worker's code is returned as is, so OperationCancelled and
                // FailButMessageAlreadyShown reach the handler unchanged.
                result = AddButtonReleasedLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar entry for adding a released-state language picture, targeting
        /// lastSelectedObject.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddButtonReleasedLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = AddButtonReleasedLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Single-argument overload that supplies an empty source picture name.
        /// </summary>
        GigaTouchGlobal.RetCodes AddButtonReleasedLanguagePicture(StateMachineObjectDefinition targetButton)
        {
            return AddButtonReleasedLanguagePicture(targetButton, "");
        }

        /// <summary>
        /// Released-state worker: it hands the target, the source name and the attribute name
        /// "PictureId" to AddLanguagePicture and returns that call's code.
        /// </summary>
        GigaTouchGlobal.RetCodes AddButtonReleasedLanguagePicture(StateMachineObjectDefinition targetButton, string sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                result = AddLanguagePicture(targetButton, sourcePictureFullName, "PictureId");
            }
            catch (Exception ex)
            {
                // An exception from AddLanguagePicture becomes the WriteException code instead of
                // Ok.
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar handler for adding a released picture. It reports every code other than the
        /// three silent ones under the cmdName_ButtonAddReleasedLanguagePicture title.
        /// </summary>
        public void cmdAddButtonReleasedLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = AddButtonReleasedLanguagePictureFromObjectToolbar();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonAddReleasedLanguagePicture"),
                            errorMessages, true);
                        // Reset so the next command's popup starts from an empty list.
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
        /// Context-menu twin of the add-released handler, with the same title key and the same
        /// silent codes.
        /// </summary>
        public void cmdAddButtonReleasedLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = AddButtonReleasedLanguagePictureFromContextMenu();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonAddReleasedLanguagePicture"),
                            errorMessages, true);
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

        #region Button Pressed language picture

        /// <summary>
        /// Context-menu entry for adding a pressed-state language picture.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddButtonPressedLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = AddButtonPressedLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar entry for adding a pressed-state language picture.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddButtonPressedLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = AddButtonPressedLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Forwards an empty source picture name, like the released-state overload.
        /// </summary>
        GigaTouchGlobal.RetCodes AddButtonPressedLanguagePicture(StateMachineObjectDefinition targetButton)
        {
            return AddButtonPressedLanguagePicture(targetButton, "");
        }

        /// <summary>
        /// Pressed-state worker. It calls the same AddLanguagePicture as the released worker and
        /// differs only in passing "PressedPictureId" instead of "PictureId".
        /// </summary>
        GigaTouchGlobal.RetCodes AddButtonPressedLanguagePicture(StateMachineObjectDefinition targetButton, string sourcePictureFullName)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Whatever AddLanguagePicture returns, including a cancel, is passed upward
                // without change.
                result = AddLanguagePicture(targetButton, sourcePictureFullName, "PressedPictureId");
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar handler for adding a pressed picture, titled
        /// cmdName_ButtonAddPressedLanguagePicture when it reports a failure.
        /// </summary>
        public void cmdAddButtonPressedLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = AddButtonPressedLanguagePictureFromObjectToolbar();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonAddPressedLanguagePicture"),
                            errorMessages, true);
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
        /// Context-menu handler for adding a pressed picture; its result handling matches the
        /// toolbar handler.
        /// </summary>
        public void cmdAddButtonPressedLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = AddButtonPressedLanguagePictureFromContextMenu();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonAddPressedLanguagePicture"),
                            errorMessages, true);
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








        #region Button Release language picture remove

        /// <summary>
        /// Context-menu entry for removing the released-state language picture.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveButtonReleasedLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = RemoveButtonReleasedLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar entry for removing the released-state language picture.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveButtonReleasedLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = RemoveButtonReleasedLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Removal needs no source picture, so this worker has a single overload. It passes only
        /// the target and the attribute name.
        /// </summary>
        GigaTouchGlobal.RetCodes RemoveButtonReleasedLanguagePicture(StateMachineObjectDefinition targetButton)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // "PictureId" selects the released-state picture, matching the literal that
                // AddButtonReleasedLanguagePicture uses.
                result = RemoveLanguagePicture(targetButton, "PictureId");
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar handler for removing a released picture; failures are shown under
        /// cmdName_ButtonRemoveReleasedLanguagePicture.
        /// </summary>
        public void cmdRemoveButtonReleasedLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = RemoveButtonReleasedLanguagePictureFromObjectToolbar();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonRemoveReleasedLanguagePicture"),
                            errorMessages, true);
                        // Cleared after display, like every other handler here, so the list lasts
                        // for one report only.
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
        /// Context-menu handler for removing a released picture.
        /// </summary>
        public void cmdRemoveButtonReleasedLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = RemoveButtonReleasedLanguagePictureFromContextMenu();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonRemoveReleasedLanguagePicture"),
                            errorMessages, true);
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

        #region Button Pressed language picture remove

        /// <summary>
        /// Context-menu entry for removing the pressed-state language picture.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveButtonPressedLanguagePictureFromContextMenu()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = RemoveButtonPressedLanguagePicture(lastContextedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar entry for removing the pressed-state language picture.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveButtonPressedLanguagePictureFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = RemoveButtonPressedLanguagePicture(lastSelectedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Pressed-state removal worker. It mirrors the released one, with a different attribute
        /// name.
        /// </summary>
        GigaTouchGlobal.RetCodes RemoveButtonPressedLanguagePicture(StateMachineObjectDefinition targetButton)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // "PressedPictureId" matches the literal that the pressed-state change and add
                // workers use.
                result = RemoveLanguagePicture(targetButton, "PressedPictureId");
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar handler for removing a pressed picture, titled
        /// cmdName_ButtonRemovePressedLanguagePicture.
        /// </summary>
        public void cmdRemoveButtonPressedLanguagePicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = RemoveButtonPressedLanguagePictureFromObjectToolbar();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonRemovePressedLanguagePicture"),
                            errorMessages, true);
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
        /// Context-menu handler for removing a pressed picture.
        /// </summary>
        public void cmdRemoveButtonPressedLanguagePicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = RemoveButtonPressedLanguagePictureFromContextMenu();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonRemovePressedLanguagePicture"),
                            errorMessages, true);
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






        #region Button language

        /// <summary>
        /// Toolbar handler for changing a button's language. The worker behind it,
        /// ChangeButtonLanguage, fills errorMessages before returning a failure code, and this
        /// handler shows that list in the default branch.
        /// </summary>
        public void cmdChangeButtonLanguage_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = ChangeButtonLanguageFromObjectToolbar();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonChangeLanguage"),
                            errorMessages, true);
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
        /// Context-menu handler for changing a button's language, with the same title key
        /// cmdName_ButtonChangeLanguage.
        /// </summary>
        public void cmdChangeButtonLanguage_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = ChangeButtonLanguageFromContextMenu();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonChangeLanguage"),
                            errorMessages, true);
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
        /// Context-menu entry: passes lastContextedObject to ChangeButtonLanguage.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButtonLanguageFromContextMenu()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = ChangeButtonLanguage(lastContextedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar entry: passes lastSelectedObject to ChangeButtonLanguage.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButtonLanguageFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = ChangeButtonLanguage(lastSelectedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Reassigns the language of one state machine object. It reads the object's current
        /// language from the package, lets the user choose in a popup, and writes the LanguageId
        /// attribute only if the choice differs. After a successful write it raises
        /// EditorObjectValueChanged, marks the review data unsaved and flags the package as edited.
        /// On any non-Ok outcome it builds the problem/solution lines in errorMessages for the
        /// handler to show.
        /// </summary>
        GigaTouchGlobal.RetCodes ChangeButtonLanguage(StateMachineObjectDefinition pObject)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            // Stays null until GetLanguage runs, which happens only when pObject is non-null.
            XmlCommon_Language currentLanguage = null;
            // -1 is the starting value; the popup's out parameter sets the value that is compared
            // below.
            int newLanguageId = -1;
            try
            {
                // A null target skips everything, and the method returns Ok with no popup, so the
                // handler shows nothing.
                if (pObject != null)
                {
                    //1. Open a popup where there are all the available languages and details according to the selected model;
                    //2. Select a language;
                    //3. Confirm operation and save language setting
                    //NB: The third point is not obvious because there is a possibility to deeply modify the languages list.
                    //    Because of this, you should do confirm the operation and save just at the end
                    currentLanguage = GigaTouchGlobal.CurrentPackage.GetLanguage(pObject);
                    // result is still Ok here, so the popup opens whenever pObject is non-null.
                    // currentLanguage.Id is read here and in the comparison below; if GetLanguage
                    // returned null, reading it throws and the catch turns that into the
                    // WriteException code. The package is passed by ref, so the popup can replace
                    // the CurrentPackage reference, and the chosen id comes back through out.
                    if (result == GigaTouchGlobal.RetCodes.Ok)
                        result = GTGlobal.PopupManager.ShowButtonLanguagePopup(ParentForm, currentLanguage.Id, pObject.Id, ref GigaTouchGlobal.CurrentPackage, out newLanguageId);
                    // The attribute is written only on Ok and an actual change. For example, with
                    // current language 3, choosing 5 calls UpdateStateMachineObjectAttribute(5, 3,
                    // pObject, "LanguageId"); choosing 3 again leaves the object, review state and
                    // edited flag untouched and returns Ok. currentLanguage was read before the
                    // popup, so the comparison uses the id from before any change the popup made
                    // to the package.
                    if (result == GigaTouchGlobal.RetCodes.Ok && newLanguageId != currentLanguage.Id)
                    {
                        // Takes the new value first and the old value second. Its return code
                        // decides whether the following steps run.
                        result = GigaTouchGlobal.CurrentPackage.MMI.UpdateStateMachineObjectAttribute(newLanguageId, currentLanguage.Id, pObject, "LanguageId");
                        // The change notification goes out only after the attribute update
                        // succeeded, and it carries new id, old id, object id and the Language
                        // attribute kind, in that order.
                        if (result == GigaTouchGlobal.RetCodes.Ok)
                            EditorObjectValueChanged(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(newLanguageId,
                                currentLanguage.Id, pObject.Id, GigaTouchGlobal.GenericStateMachineObjectAttributes.Language));

                        // The review and edited bookkeeping depends only on the attribute update's
                        // result; the notification step above does not change result.
                        if (result == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Runs only when a review package exists. If SetSaved returns a non-Ok
                            // code, SetEdited still runs on the next line, and the non-Ok code
                            // then produces the error messages below.
                            if (GigaTouchGlobal.CurrentPackage.ReviewPackage != null)
                                result = GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.LanguageButtonSettings);
                            // Marks the package edited under the StateMachine_Language content
                            // type whether or not a review package exists.
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.StateMachine_Language);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the steps above, including one from reading currentLanguage,
                // becomes this code and flows into the message building below.
                result = GigaTouchGlobal.WriteException(ex);
            }
            // Every non-Ok code builds the list, including OperationCancelled and
            // FailButMessageAlreadyShown. The handlers skip those two codes, so in those cases the
            // list is neither shown nor cleared.
            if (result != GigaTouchGlobal.RetCodes.Ok)
            {
                // A new list replaces any earlier one, so the popup shows only this call's two
                // lines.
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(result));
                // The first line reads DefaultString_Problem, ": " and the code's text; this
                // second line adds the solution text and ends with a newline, which separates it
                // from anything shown after it.
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(result) + Environment.NewLine);
            }
            // Returns Ok both for a null target and for an unchanged language, so neither case
            // produces a popup.
            return result;
        }
        #endregion















        #region Button Font

        /// <summary>
        /// Toolbar handler for editing a button's font, titled cmdName_ButtonEditFont when it
        /// reports a failure.
        /// </summary>
        public void cmdEditButtonFont_Toolbar(object sender, EventArgs e)
        {
            try
            {
                // The three silent codes and the default popup work as in the picture handlers.
                GigaTouchGlobal.RetCodes result = EditButtonFontFromObjectToolbar();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonEditFont"),
                            errorMessages, true);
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
        /// Context-menu handler for editing a button's font.
        /// </summary>
        public void cmdEditButtonFont_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = EditButtonFontFromContextMenu();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonEditFont"),
                            errorMessages, true);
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
        /// Context-menu entry: passes lastContextedObject to EditFont and returns EditFont's code.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditButtonFontFromContextMenu()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                // EditFont is called directly, with no button-specific worker in between.
                result = EditFont(lastContextedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar entry: passes lastSelectedObject to EditFont.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditButtonFontFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = EditFont(lastSelectedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }
        #endregion








        #region Button Brand

        /// <summary>
        /// Toolbar handler for changing a button's brand, titled cmdName_ButtonChangeBrand when it
        /// reports a failure.
        /// </summary>
        public void cmdChangeButtonBrand_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = ChangeButtonBrandFromObjectToolbar();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonChangeBrand"),
                            errorMessages, true);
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
        /// Context-menu handler for changing a button's brand.
        /// </summary>
        public void cmdChangeButtonBrand_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = ChangeButtonBrandFromContextMenu();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonChangeBrand"),
                            errorMessages, true);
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
        /// Context-menu entry: passes lastContextedObject to ChangeBrand.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButtonBrandFromContextMenu()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                // The return code comes straight from ChangeBrand, which is called without a
                // button-specific wrapper.
                result = ChangeBrand(lastContextedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar entry: passes lastSelectedObject to ChangeBrand.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButtonBrandFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = ChangeBrand(lastSelectedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }
        #endregion

        #region Button Category

        /// <summary>
        /// Toolbar handler for changing a button's category, titled cmdName_ButtonChangeCategory
        /// when it reports a failure.
        /// </summary>
        public void cmdChangeButtonCategory_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = ChangeButtonCategoryFromObjectToolbar();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonChangeCategory"),
                            errorMessages, true);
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
        /// Context-menu handler for changing a button's category.
        /// </summary>
        public void cmdChangeButtonCategory_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = ChangeButtonCategoryFromContextMenu();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonChangeCategory"),
                            errorMessages, true);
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
        /// Context-menu entry: passes lastContextedObject to ChangeCategory.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButtonCategoryFromContextMenu()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                // The return code comes straight from ChangeCategory, so a cancel there arrives as
                // OperationCancelled and produces no popup.
                result = ChangeCategory(lastContextedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Toolbar entry: passes lastSelectedObject to ChangeCategory.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButtonCategoryFromObjectToolbar()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                result = ChangeCategory(lastSelectedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }
        #endregion





        #region Button Battery Promo

        /// <summary>
        /// Toolbar handler for the battery promotion setting, titled
        /// cmdName_ButtonChangeBatteryPromo when it reports a failure.
        /// </summary>
        public void cmdChangeButtonBatteryPromo_Toolbar(object sender, EventArgs e)
        {
            try
            {
                // Calls ChangeButtonBatteryPromoFromToolbar, the entry method defined below in
                // this region.
                GigaTouchGlobal.RetCodes result = ChangeButtonBatteryPromoFromToolbar();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonChangeBatteryPromo"),
                            errorMessages, true);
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
        /// Context-menu handler for the battery promotion setting.
        /// </summary>
        public void cmdChangeButtonBatteryPromo_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = ChangeButtonBatteryPromoFromContextMenu();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ButtonChangeBatteryPromo"),
                            errorMessages, true);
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
        /// Context-menu entry: passes lastContextedObject to ChangeBatteryPromo.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButtonBatteryPromoFromContextMenu()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                // The return code comes straight from ChangeBatteryPromo.
                result = ChangeBatteryPromo(lastContextedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }

        /// <summary>
        /// Battery promotion change for the selected object. It is the only toolbar entry point
        /// here whose name lacks "Object".
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButtonBatteryPromoFromToolbar()
        {
            // Starts as Fail and is replaced by ChangeBatteryPromo's code or by the WriteException
            // code.
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                // Targets lastSelectedObject, like every other toolbar entry in this file.
                result = ChangeBatteryPromo(lastSelectedObject);
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }
            return result;
        }
        #endregion












        #region ProgressBar

        /// <summary>
        /// Toolbar handler for changing a progress bar's back picture. It follows the same result
        /// handling as the button handlers.
        /// </summary>
        public void cmdChangeProgressbarBackPicture_Toolbar(object sender, EventArgs e)
        {
            try
            {
                // Calls ChangeProgressbarBackPictureFromObjectToolbar. Only the default branch
                // below reads errorMessages.
                GigaTouchGlobal.RetCodes result = ChangeProgressbarBackPictureFromObjectToolbar();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Failures are shown under the localized cmdName_ProgressbarChangeBack
                        // title.
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ProgressbarChangeBack"),
                            errorMessages, true);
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
        /// Context-menu handler for a progress bar's back picture. It calls
        /// ChangeProgressbarBackPictureFromContextMenu and handles the code the same way.
        /// </summary>
        public void cmdChangeProgressbarBackPicture_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes result = ChangeProgressbarBackPictureFromContextMenu();
                switch (result)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        result = GTGlobal.PopupManager.ShowMessagePopup(this, Localization.LocalizationManager.GetString("cmdName_ProgressbarChangeBack"),
                            errorMessages, true);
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
