/*
 * Click handlers for the form's picture box, background and button toolbars. SendPicture_Toolbar
 * delegates to SendPicture_EditorToolbar. Every other handler acts on lastSelectedObject and does
 * nothing when it is null. Those handlers call one object sender: SendPicture_Object with a
 * property name, or SendBrand_Object, SendCategory_Object, SendBatteryPromo_Object or
 * SendLanguage_Object. Each handler then maps the RetCodes result as the other send handlers do:
 * any code other than Ok, OperationCancelled or FailButMessageAlreadyShown shows the shared
 * errorMessages under a localized title, and that field is then cleared. The picture box and
 * button handlers for brand, category and battery promo call the same senders and differ only in
 * the title key.
 */
using System;
using System.Windows.Forms;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.ReviewPanel;
using Infragistics.Win;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        #region on-click event handlers

        /// <summary>
        /// Sends the editor's current picture. Unlike the other handlers here, it does not check
        /// lastSelectedObject.
        /// </summary>
        public void SendPicture_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = SendPicture_EditorToolbar();
            }
            catch (System.Exception ex)
            {
                // The switch below is outside the try, so the code WriteException returns for an
                // exception can still raise the popup.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                // Every other code counts as a failure whose details are in errorMessages. The
                // popup's result is replaced by FailButMessageAlreadyShown.
                default:
                    {
                        ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ImageSend"), errorMessages, true);
                        ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        // Resetting errorMessages means a later failure shows only its own
                        // messages.
                        errorMessages = null;
                        break;
                    }
            }
        }

        /// <summary>
        /// Sends the picture named by the selected picture box's PictureId property.
        /// </summary>
        public void SendPicture_PictureBox_Picture_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // With no selection, ret stays Ok, so the switch passes through without a popup.
                if (lastSelectedObject != null)
                {
                    ret = SendPicture_Object(lastSelectedObject, "PictureId");
                }

                // This switch is inside the try, so an exception thrown by the send is logged but
                // shows no popup.
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the brand of the selected picture box. It makes the same SendBrand_Object call as
        /// SendButtonBrand_Toolbar and differs only in the popup title key.
        /// </summary>
        public void SendPictureBoxBrand_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (lastSelectedObject != null)
                {
                    ret = SendBrand_Object(lastSelectedObject);
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxSendBrand"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the category of the selected picture box through SendCategory_Object. It is shared
        /// with the button toolbar apart from the title key.
        /// </summary>
        public void SendPictureBoxCategory_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (lastSelectedObject != null)
                {
                    ret = SendCategory_Object(lastSelectedObject);
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxSendCategory"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the battery promo of the selected picture box through SendBatteryPromo_Object. It
        /// is shared with the button toolbar apart from the title key.
        /// </summary>
        public void SendPictureBoxBatteryPromo_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (lastSelectedObject != null)
                {
                    ret = SendBatteryPromo_Object(lastSelectedObject);
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxSendBatteryPromo"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Sends the picture named by the BackgroundId property and reuses the picture box popup
        /// title.
        /// </summary>
        public void SendPicture_Background_Picture_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (lastSelectedObject != null)
                {
                    // The property name tells SendPicture_Object which picture reference of the
                    // object to send.
                    ret = SendPicture_Object(lastSelectedObject, "BackgroundId");
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PictureBoxSend"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the button picture named by the PictureId property.
        /// </summary>
        public void SendPicture_Button_Released_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (lastSelectedObject != null)
                {
                    ret = SendPicture_Object(lastSelectedObject, "PictureId");
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ButtonSendPressed"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the button picture named by the PressedPictureId property.
        /// </summary>
        public void SendPicture_Button_Pressed_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (lastSelectedObject != null)
                {
                    ret = SendPicture_Object(lastSelectedObject, "PressedPictureId");
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ButtonSendReleased"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the selected button's language through SendLanguage_Object. As with the other
        /// handlers, a null selection is a silent no-op.
        /// </summary>
        public void SendButtonLanguage_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (lastSelectedObject != null)
                {
                    ret = SendLanguage_Object(lastSelectedObject);
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ButtonSendLanguage"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the selected button's brand through the same SendBrand_Object call as the picture
        /// box handler.
        /// </summary>
        public void SendButtonBrand_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (lastSelectedObject != null)
                {
                    ret = SendBrand_Object(lastSelectedObject);
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ButtonSendBrand"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the selected button's category through SendCategory_Object, with a button-specific
        /// title key.
        /// </summary>
        public void SendButtonCategory_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (lastSelectedObject != null)
                {
                    ret = SendCategory_Object(lastSelectedObject);
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ButtonSendCategory"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the selected button's battery promo through SendBatteryPromo_Object, with a
        /// button-specific title key.
        /// </summary>
        public void SendButtonBatteryPromo_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (lastSelectedObject != null)
                {
                    ret = SendBatteryPromo_Object(lastSelectedObject);
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ButtonSendBatteryPromo"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #endregion
    }
}
