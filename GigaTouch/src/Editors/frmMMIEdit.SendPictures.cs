/*
 * Routes "send" commands for pictures, brands, categories, battery promos and languages from
 * toolbar buttons, context menu items and command callers to the shared base routines
 * baseSendPicture, baseSendBrand and baseSendLanguage. Toolbar handlers act on lastSelectedObject,
 * while context handlers act on lastContextedObject or lastContextedElement, and a null target
 * leaves the result at Ok so nothing is sent or shown. Picture sends pass an attribute name that
 * picks one picture of the object; SendPicture_Object resolves that picture's file name, looks up
 * its index and size in the package's Pictures review group with GetFileIndex, and passes both to
 * baseSendPicture. Each event handler then maps the result code: Ok, OperationCancelled and
 * FailButMessageAlreadyShown stay silent, and any other code shows a popup listing errorMessages
 * under a localized title and then clears errorMessages. Every handler catches all exceptions and
 * passes them to WriteException.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using static GigaTouch.GigaTouchGlobal;
using Infragistics.Win.UltraWinTree;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {

        #region Select Picture from Box

        #region Toolbar Events

        /// <summary>
        /// Toolbar event
        /// </summary>
        public void SendPicture_Progressbar_Back_Toolbar(object sender, System.EventArgs e)
        {
            // Starting at Ok matters when nothing is selected: the send is skipped, and the switch
            // below then takes the silent Ok branch, so no popup appears.
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // The toolbar acts on the object last selected in the editor. When that is null,
                // the handler does nothing and returns quietly.
                if (lastSelectedObject != null)
                {
                    // The attribute name picks which of the object's pictures is sent.
                    // SendPicture_Object reads the picture's full name from this attribute and
                    // uses only the file part as the lookup key.
                    lRet = SendPicture_Object(lastSelectedObject, "BackPictureId");
                }

                // Sorts the outcome into silent and reported cases. Only codes outside the three
                // listed ones make the user see anything.
                switch (lRet)
                {
                    // Success, a cancel by the user and a failure the callee has already reported
                    // all end here with no further message, so the user never sees the same error
                    // twice.
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Any other code opens one popup. Its title comes from the localization
                        // key cmdName_PictureBoxSend, and it lists the messages gathered in
                        // errorMessages while the send ran.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        // Clearing errorMessages after the popup keeps these messages out of the
                        // next popup that any other send command shows.
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Every exception is caught and logged here. Because the handler returns void,
                // nothing reaches the event source, and no popup is shown for an exception.
                WriteException(ex);
            }
        }

        /// <summary>
        /// Toolbar event
        /// </summary>
        public void SendPicture_Progressbar_Front_Toolbar(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // Same guard as the Back toolbar handler: with no selected object, lRet stays Ok
                // and the switch stays silent.
                if (lastSelectedObject != null)
                {
                    // The progressbar's front picture lives in FrontPictureId, while its back
                    // picture lives in BackPictureId.
                    lRet = SendPicture_Object(lastSelectedObject, "FrontPictureId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // The title key matches the other progressbar and slider handlers, so
                        // users see one shared caption for every picture send error.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged only; no result code survives an exception in an event handler.
                WriteException(ex);
            }
        }

        /// <summary>
        /// Toolbar event
        /// </summary>
        public void SendPicture_Slider_Back_Toolbar(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // A null selection skips the send, exactly as in the progressbar handlers above.
                if (lastSelectedObject != null)
                {
                    // Slider handlers use the ...ImageId attribute names, while progressbar
                    // handlers use ...PictureId. Passing the wrong family would look up a picture
                    // under an attribute this object may not carry.
                    lRet = SendPicture_Object(lastSelectedObject, "BackImageId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // The failure popup for slider sends uses the same title key as the
                        // picture box sends.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Toolbar event
        /// </summary>
        public void SendPicture_Slider_Front_Toolbar(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // Guard on the toolbar selection; a null selection yields Ok and no message.
                if (lastSelectedObject != null)
                {
                    // FrontImageId is the slider's front picture, the counterpart of BackImageId
                    // above.
                    lRet = SendPicture_Object(lastSelectedObject, "FrontImageId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Reports unexpected codes from the front image send, using the same title
                        // and clearing rules as the other handlers.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Toolbar event
        /// </summary>
        public void SendPicture_Slider_Cursor_Toolbar(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // No selected object means no send and no popup.
                if (lastSelectedObject != null)
                {
                    // CursorImageId is the third picture a slider carries here, next to its back
                    // and front images.
                    lRet = SendPicture_Object(lastSelectedObject, "CursorImageId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // The cursor send shares the picture box title key for its error popup.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed, like every handler in this file.
                WriteException(ex);
            }
        }
        #endregion
        #region Context Menu Events

        /// <summary>
        /// Context menu command
        /// </summary>
        public void SendPicture_Context(object sender, System.EventArgs e)
        {
            // Unlike the other picture handlers, this one works on lastContextedElement, an item
            // clicked in a list rather than an object on the screen, and it skips
            // SendPicture_Object.
            RetCodes lRet = RetCodes.Ok;
            // lIndex and lSize receive the position and byte count that GetFileIndex returns. They
            // are used only when the lookup returns Ok.
            int lIndex = -1;
            int lSize = -1;
            try
            {
                // With no contexted element, lRet stays Ok and the switch below shows nothing.
                if (lastContextedElement != null)
                {
                    // The element's Id serves directly as the lookup key in the Pictures group,
                    // where SendPicture_Object instead derives a file name from an object
                    // attribute.
                    lRet = CurrentPackage.ReviewPackage.GetFileIndex(ReviewPanel.ReviewManager.ReviewGroupType.Pictures, lastContextedElement.Id, out lIndex, out lSize);
                    // A failed lookup skips the send, and its code goes on to the switch. Unless
                    // that code is one of the three silent ones, the default branch reports it.
                    if (lRet == RetCodes.Ok)
                    {
                        // baseSendPicture's code replaces the lookup result, so a cancel or an
                        // already-shown failure inside the send stays silent below.
                        lRet = baseSendPicture(lIndex, lSize);
                    }
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Shows the gathered errorMessages for a failed lookup or a failed send
                        // under the picture box send title.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception during the lookup or the send ends here and is only logged.
                WriteException(ex);
            }
        }

        /// <summary>
        /// Context menu command
        /// </summary>
        public void SendPicture_PictureBox_Picture_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // Context handlers check the object under the context menu, not the toolbar
                // selection.
                if (lastContextedObject != null)
                {
                    // A picture box keeps its single picture in PictureId. The released-state
                    // handler for buttons below passes the same attribute name.
                    lRet = SendPicture_Object(lastContextedObject, "PictureId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Reports any unexpected code, then the next two lines mark it as shown
                        // and clear the messages.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendPicture_Background_Picture_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // If no object was right-clicked, nothing is sent and no message appears.
                if (lastContextedObject != null)
                {
                    // BackgroundId selects the background picture instead of the main one.
                    lRet = SendPicture_Object(lastContextedObject, "BackgroundId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Background sends fail under the same popup title as picture box sends.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendPictureBoxBrand_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // Brand, category and battery promo sends take only the object and no attribute
                // name, so their routines decide what to send from the object itself.
                if (lastContextedObject != null)
                {
                    // Routed to SendBrand_Object, which is called from both picture box and button
                    // menus.
                    lRet = SendBrand_Object(lastContextedObject);
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Brand failures use their own title key, cmdName_PictureBoxSendBrand, so
                        // the user can tell which command failed.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSendBrand"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendPictureBoxCategory_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // Null target: lRet stays Ok and the switch stays silent.
                if (lastContextedObject != null)
                {
                    // Category send for a picture box; the button menu calls the same routine
                    // below.
                    lRet = SendCategory_Object(lastContextedObject);
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Category failures get the cmdName_PictureBoxSendCategory caption.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSendCategory"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendPictureBoxBatteryPromo_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // Without a contexted object this handler is a no-op.
                if (lastContextedObject != null)
                {
                    // Battery promo content is sent through SendBatteryPromo_Object, which is also
                    // shared with buttons.
                    lRet = SendBatteryPromo_Object(lastContextedObject);
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // The battery promo popup has its own localized title.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSendBatteryPromo"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendPicture_Button_Released_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // Button handlers below repeat the picture box pattern but use button-specific
                // popup titles.
                if (lastContextedObject != null)
                {
                    // A button's released-state picture sits in PictureId, the same attribute name
                    // a picture box uses for its picture.
                    lRet = SendPicture_Object(lastContextedObject, "PictureId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // The title key cmdName_ButtonSendReleased separates released-picture
                        // errors from picture box errors.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ButtonSendReleased"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendPicture_Button_Pressed_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // Null check on the contexted button.
                if (lastContextedObject != null)
                {
                    // PressedPictureId holds the picture the button shows while pressed.
                    lRet = SendPicture_Object(lastContextedObject, "PressedPictureId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Pressed-picture failures are reported under cmdName_ButtonSendPressed.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ButtonSendPressed"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendButtonLanguage_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // Only a non-null contexted object leads to a language send.
                if (lastContextedObject != null)
                {
                    // The language send goes through SendLanguage_Object, which calls
                    // baseSendLanguage, the same routine used by the editor toolbar and element
                    // entry points.
                    lRet = SendLanguage_Object(lastContextedObject);
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Language failures show under the button language title key.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ButtonSendLanguage"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendButtonBrand_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // Same null guard as the other button context handlers.
                if (lastContextedObject != null)
                {
                    // The button brand menu shares SendBrand_Object with the picture box brand
                    // menu; only the popup title differs.
                    lRet = SendBrand_Object(lastContextedObject);
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Uses cmdName_ButtonSendBrand rather than the picture box brand key.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ButtonSendBrand"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendButtonCategory_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                if (lastContextedObject != null)
                {
                    // The category send for a button, shared with the picture box menu.
                    lRet = SendCategory_Object(lastContextedObject);
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Button category failures get their own caption.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ButtonSendCategory"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendButtonBatteryPromo_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                if (lastContextedObject != null)
                {
                    // The battery promo send for a button through the shared object routine.
                    lRet = SendBatteryPromo_Object(lastContextedObject);
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Button battery promo failures are titled with
                        // cmdName_ButtonSendBatteryPromo.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ButtonSendBatteryPromo"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendPicture_Progressbar_Back_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                // Context twin of SendPicture_Progressbar_Back_Toolbar: same attribute, but it
                // works on the right-clicked object instead of the selection.
                if (lastContextedObject != null)
                {
                    // BackPictureId again, so a toolbar click and a context click on the same
                    // progressbar send the same picture.
                    lRet = SendPicture_Object(lastContextedObject, "BackPictureId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Popup title and clearing match the toolbar twin.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendPicture_Progressbar_Front_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                if (lastContextedObject != null)
                {
                    // Front picture of the progressbar, as in the toolbar version.
                    lRet = SendPicture_Object(lastContextedObject, "FrontPictureId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendPicture_Slider_Back_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                if (lastContextedObject != null)
                {
                    // The slider back image from the context menu; its attribute name matches the
                    // toolbar twin.
                    lRet = SendPicture_Object(lastContextedObject, "BackImageId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendPicture_Slider_Front_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                if (lastContextedObject != null)
                {
                    // The slider front image, reached through the context menu.
                    lRet = SendPicture_Object(lastContextedObject, "FrontImageId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Context menu command
        /// </summary>
        public void SendPicture_Slider_Cursor_Context(object sender, System.EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;

            try
            {
                if (lastContextedObject != null)
                {
                    // The slider cursor image, reached through the context menu.
                    lRet = SendPicture_Object(lastContextedObject, "CursorImageId");
                }

                switch (lRet)
                {
                    case RetCodes.Ok:
                        break;
                    case RetCodes.OperationCancelled:
                        break;
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Cursor send failures share the picture box title.
                        lRet = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Logged only; the context handler returns nothing.
                WriteException(ex);
            }
        }
        #endregion
        #region General Methods

        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendPicture_PictureBox_Picture_ObjectToolbar()
        {
            // These command-caller entry points act on lastSelectedObject and return a RetCodes
            // instead of handling an event.
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // There is no null check here; SendPicture_Object does nothing for a null object
                // and gives back Ok.
                SendPicture_Object(lastSelectedObject, "PictureId");
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            // No code is mapped to a popup in these methods, so any text left in errorMessages by
            // the send is not cleared here.
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendPictureBoxBrand_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The brand send for the selected picture box, with the same routine as the
                // context menu.
                SendBrand_Object(lastSelectedObject);
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendPictureBoxCategory_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The category send for the selected picture box.
                SendCategory_Object(lastSelectedObject);
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendPicture_Background_Picture_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The background picture of the selected object, through the BackgroundId
                // attribute.
                SendPicture_Object(lastSelectedObject, "BackgroundId");
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendPicture_Button_Released_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The released picture of the selected button, using the PictureId attribute.
                SendPicture_Object(lastSelectedObject, "PictureId");
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendPicture_Button_Pressed_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The pressed picture of the selected button, using PressedPictureId.
                SendPicture_Object(lastSelectedObject, "PressedPictureId");
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendButtonLanguage_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The language send for the selected button; it reaches baseSendLanguage through
                // SendLanguage_Object.
                SendLanguage_Object(lastSelectedObject);
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendButtonBrand_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The brand send for the selected button.
                SendBrand_Object(lastSelectedObject);
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendButtonCategory_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The category send for the selected button.
                SendCategory_Object(lastSelectedObject);
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendPicture_Progressbar_Back_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The progressbar back picture for the selected object.
                SendPicture_Object(lastSelectedObject, "BackPictureId");
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendPicture_Progressbar_Front_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The progressbar front picture for the selected object.
                SendPicture_Object(lastSelectedObject, "FrontPictureId");
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendPicture_Slider_Back_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The slider back image for the selected object.
                SendPicture_Object(lastSelectedObject, "BackImageId");
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendPicture_Slider_Front_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The slider front image for the selected object.
                SendPicture_Object(lastSelectedObject, "FrontImageId");
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for an object
        /// </summary>
        public RetCodes SendPicture_Slider_Cursor_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The slider cursor image for the selected object.
                SendPicture_Object(lastSelectedObject, "CursorImageId");
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Repository Avaluator command for the editor
        /// </summary>
        public RetCodes SendPicture_EditorToolbar()
        {
            // Sends the picture currently open in the picture editor, not a picture named by a
            // state machine object attribute.
            RetCodes lRet = RetCodes.Ok;
            string lName = "";
            string lPath = "";
            MediaLocation lLocation = MediaLocation.Repository;
            int lIndex = -1;
            int lSize = -1;
            try
            {
                // Of the three values returned for the editor's item, only lPath is used
                // afterwards, as the lookup key.
                picEditor.GetAffectedItem(out lName, out lPath, out lLocation);
                // Keys the Pictures group lookup on the editor's path, while SendPicture_Object
                // uses a bare file name with its extension.
                lRet = CurrentPackage.ReviewPackage.GetFileIndex(ReviewPanel.ReviewManager.ReviewGroupType.Pictures, lPath, out lIndex, out lSize);
                if (lRet == RetCodes.Ok)
                {
                    // The send runs only after a successful lookup. The method returns the lookup
                    // code held in lRet.
                    baseSendPicture(lIndex, lSize);
                }
            }
            catch (Exception ex)
            {
                // An exception is logged, and lRet keeps whatever code it held when the exception
                // was thrown.
                WriteException(ex);
            }
            return lRet;
        }
        /// <summary>
        /// Is invoked form Review Avaluator command for an object
        /// </summary>
        /// <param name="pObject">Object holding the picture</param>
        /// <param name="pAttribute">Attribute naming the picture</param>
        public RetCodes SendPicture_Object(StateMachineObjectDefinition pObject, string pAttribute)
        {
            // The caller gets this code: Ok for a null object, the GetFileIndex code if the lookup
            // fails, otherwise the code from baseSendPicture.
            RetCodes lRet = RetCodes.Ok;
            string lFile = "";
            int lIndex = -1;
            int lSize = -1;
            try
            {
                // A null object skips everything, so callers without their own null check still
                // receive Ok.
                if (pObject != null)
                {
                    CurrentPackage.MMI.GetPictureLocation(pObject, pAttribute);
                    // The picture's full name is read from the object's attribute through
                    // CurrentPackage.MMI.
                    string lPictureFullName = CurrentPackage.MMI.GetPictureFullName(pObject, pAttribute);
                    SystemUtil.GetFolderPath(lPictureFullName);
                    // lFile, produced by SystemUtil.GetFileName_Ext from the full name, is the key
                    // used to find the picture in the review package.
                    lFile = SystemUtil.GetFileName_Ext(lPictureFullName);
                    // Gets the picture's index and size within the Pictures group; both are needed
                    // by baseSendPicture.
                    lRet = CurrentPackage.ReviewPackage.GetFileIndex(ReviewPanel.ReviewManager.ReviewGroupType.Pictures, lFile, out lIndex, out lSize);
                    if (lRet == RetCodes.Ok)
                    {
                        // Returning baseSendPicture's own code lets the calling handler keep a
                        // cancel or an already-shown failure silent.
                        lRet = baseSendPicture(lIndex, lSize);
                    }
                }
            }
            catch (Exception ex)
            {
                // If the exception came from baseSendPicture, lRet still holds the Ok from the
                // lookup, and that Ok is what the method returns.
                WriteException(ex);
            }
            return lRet;
        }
        #endregion
        #endregion
        #region Select Language From Box

        #region Toolbar Events

        /// <summary>
        /// Editor toolbar command
        /// </summary>
        public RetCodes SendLanguage_EditorToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The editor toolbar, object and element entry points for language all end in this
                // same baseSendLanguage call.
                lRet = baseSendLanguage();
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// From an object
        /// </summary>
        /// <param name="pObject">Object the command was invoked for</param>
        public RetCodes SendLanguage_Object(StateMachineObjectDefinition pObject)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The object parameter is not passed on, so the language send is the same
                // whichever object invoked it.
                lRet = baseSendLanguage();
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// From a contexted element
        /// </summary>
        /// <param name="pElement">Element the command was invoked for</param>
        public RetCodes SendLanguage_Element(ContextedItem pElement)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The element entry point also delegates straight to baseSendLanguage and returns
                // its code.
                lRet = baseSendLanguage();
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// Editor toolbar command
        /// </summary>
        public RetCodes SendBrand_EditorToolbar()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The brand send from the editor toolbar calls baseSendBrand directly, with no
                // object or lookup step.
                lRet = baseSendBrand();
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return lRet;
        }
        #endregion
        #endregion

    }
}
