/*
 * Turns toolbar, context-menu and editor-raised requests into showing or hiding groups of grid
 * columns: product descriptions, pictures, date/times, prices and flags, plus category flags and
 * pictures. Each public handler forwards a fixed true or false to a private helper and checks the
 * returned code. The helper calls the matching ShowColumns_ method on prodEditor or catEditor when
 * that editor exists, turns any exception into a code, and shows a localized popup for any code
 * other than Ok, OperationCancelled or FailButMessageAlreadyShown. The popup is filled from the
 * shared errorMessages field, which is set to null after each popup. The handlers raised by the
 * editors run only the helper and leave error reporting to it.
 */
using System;
using System.Data;
using VallaNex;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Data.Sql;
using GigaTouch.Localization;
using GigaTouch.GTGlobal;

namespace GigaTouch.Editors
{
    public partial class frmDatabaseEdit
    {
        #region Helpers

        /// <summary>
        /// Shows (true) or hides (false) the flag columns of the product editor and returns a code
        /// for the caller to inspect. No handler in this part calls it, but it follows the same
        /// pattern as the other helpers: editor call, exception mapping, popup for unexpected
        /// codes.
        /// </summary>
        private GigaTouchGlobal.RetCodes ShowColumnsProducts_Flags(bool stateToSet)
        {
            // Starting from Ok means a missing editor is a silent no-op. If prodEditor is null the
            // switch sees Ok, shows nothing and returns Ok.
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (prodEditor != null)
                {
                    // The editor's own result code becomes the result of this helper unless the
                    // switch below replaces it.
                    rc = prodEditor.ShowColumns_Flags(stateToSet);
                }
            }
            catch (Exception err)
            {
                // An exception from the editor call does not leave this method. WriteException
                // turns it into a code, and that code then passes through the same switch as any
                // returned code.
                rc = GigaTouchGlobal.WriteException(err);
            }
            // Ok, OperationCancelled and FailButMessageAlreadyShown need no popup: success, a
            // deliberate cancel, or a failure the callee has already reported. Any other code,
            // including one made by WriteException, falls to the default branch.
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // The popup title is the localized "cmdName_ProductShowColumns_Flags" text,
                    // and the body is whatever has collected in errorMessages. The popup's own
                    // return value replaces rc, so the caller gets that code rather than the
                    // editor's original failure code.
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Flags"), this.errorMessages, true);
                    // Clearing errorMessages after it is shown keeps these messages out of the
                    // next popup raised by any other command on this form.
                    this.errorMessages = null;
                    break;
            }
            // For example, if the editor returns a failure code outside the three quiet ones, the
            // caller receives the popup's result instead.
            return (rc);
        }
        #endregion

        #region Menu Handling

        /// <summary>
        /// Toolbar command that hides the product description columns. It calls the helper with
        /// false, and the helper does the editor call and its own reporting.
        /// </summary>
        public void cmdHideColumnsProducts_Descriptions_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The helper catches exceptions from the editor itself, so this catch mostly
                // covers the helper's own popup path.
                rc = this.ShowColumnsProducts_Descriptions(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            // The helper usually returns a code from its own popup after a failure. A second popup
            // opens here only if that code, or one from this method's catch, is still outside the
            // three quiet codes.
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // Same title key as the helper, so either popup names the descriptions
                    // command. errorMessages has already been cleared by the helper if it showed a
                    // popup first.
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Descriptions"), this.errorMessages, true);
                    // After this popup the failure counts as reported. The handler returns void,
                    // so rc is not read after this point.
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    // Cleared here as well, so a failure caught in this handler does not carry its
                    // messages into a later popup.
                    this.errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Context-menu twin of the toolbar hide command. Both hide the product description columns
        /// with identical error handling, so the toolbar and the menu give the same result.
        /// </summary>
        public void cmdHideColumnsProducts_Descriptions_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Passing false asks prodEditor to hide the description columns. If prodEditor is
                // null the helper returns Ok and nothing changes.
                rc = this.ShowColumnsProducts_Descriptions(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Descriptions"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Toolbar command that shows the product description columns again. It differs from the
        /// hide command only in passing true.
        /// </summary>
        public void cmdShowColumnsProducts_Descriptions_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // For example, an editor result of OperationCancelled passes through the helper
                // and through the switch below without any popup.
                rc = this.ShowColumnsProducts_Descriptions(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Descriptions"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Context-menu entry for showing the product description columns. It calls the same helper
        /// as the toolbar entry, so both stay in step.
        /// </summary>
        public void cmdShowColumnsProducts_Descriptions_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsProducts_Descriptions(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Descriptions"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Handles a hide request raised by prodEditor itself. The returned code is ignored because
        /// the helper has already shown any popup, and nothing else needs the result.
        /// </summary>
        void prodEditor_RequestHideColumns_Descriptions(object sender, EventArgs e)
        {
            // No try/catch here. An exception from the editor call is caught in the helper, but an
            // exception from the helper's popup would reach whoever raised the event.
            this.ShowColumnsProducts_Descriptions(false);
        }

        /// <summary>
        /// Handles a show request raised by prodEditor. Like the hide request, it relies on the
        /// helper for all error reporting.
        /// </summary>
        void prodEditor_RequestShowColumns_Descriptions(object sender, EventArgs e)
        {
            this.ShowColumnsProducts_Descriptions(true);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Shows or hides the product description columns through prodEditor and returns the
        /// resulting code. All four description commands and both editor requests go through this
        /// single method.
        /// </summary>
        private GigaTouchGlobal.RetCodes ShowColumnsProducts_Descriptions(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // prodEditor can be null, for example before the product editor exists. In that
                // case this helper does nothing and reports Ok.
                if (prodEditor != null)
                {
                    rc = prodEditor.ShowColumns_Descriptions(stateToSet);
                }
            }
            catch (Exception err)
            {
                // Any exception thrown by ShowColumns_Descriptions ends here and becomes a code
                // through WriteException, so callers always receive a code.
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // The popup uses the descriptions title key and the accumulated errorMessages,
                    // and its result becomes the return value.
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Descriptions"), this.errorMessages, true);
                    // Clearing errorMessages keeps a later failure from showing these messages a
                    // second time.
                    this.errorMessages = null;
                    break;
            }
            return (rc);
        }
        #endregion

        #region Menu Handling

        /// <summary>
        /// Toolbar command that hides the product picture columns, using the pictures helper with
        /// false.
        /// </summary>
        public void cmdHideColumnsProducts_Pictures_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // If the helper reports Ok, OperationCancelled or FailButMessageAlreadyShown, this
                // handler ends without any popup.
                rc = this.ShowColumnsProducts_Pictures(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            // Same rule as the other handlers: the three quiet codes end here, and every other
            // code opens a popup titled with the pictures command name.
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Pictures"), this.errorMessages, true);
                    // Marks the failure as reported after the popup. The value is not used after
                    // this, because the handler returns nothing.
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Context-menu variant for hiding the product picture columns, with the same behaviour as
        /// the toolbar variant.
        /// </summary>
        public void cmdHideColumnsProducts_Pictures_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsProducts_Pictures(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Pictures"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Toolbar command that shows the product picture columns, using the pictures helper with
        /// true.
        /// </summary>
        public void cmdShowColumnsProducts_Pictures_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsProducts_Pictures(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Pictures"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Context-menu command that shows the product picture columns. Its result handling is
        /// identical to the toolbar command.
        /// </summary>
        public void cmdShowColumnsProducts_Pictures_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsProducts_Pictures(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Pictures"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Hide request raised by prodEditor for its picture columns. The result is not checked
        /// because the helper already reports failures.
        /// </summary>
        void prodEditor_RequestHideColumns_Pictures(object sender, EventArgs e)
        {
            this.ShowColumnsProducts_Pictures(false);
        }

        /// <summary>
        /// Show request raised by prodEditor for its picture columns. Only the helper runs; no
        /// second level of error handling is added.
        /// </summary>
        void prodEditor_RequestShowColumns_Pictures(object sender, EventArgs e)
        {
            this.ShowColumnsProducts_Pictures(true);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Shows or hides the product picture columns through prodEditor.ShowColumns_Pictures and
        /// returns the resulting code. If prodEditor is null it returns Ok without calling
        /// anything.
        /// </summary>
        private GigaTouchGlobal.RetCodes ShowColumnsProducts_Pictures(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (prodEditor != null)
                {
                    // The editor decides what happens to the picture columns. This helper only
                    // passes stateToSet along and interprets the code that comes back.
                    rc = prodEditor.ShowColumns_Pictures(stateToSet);
                }
            }
            catch (Exception err)
            {
                // WriteException turns the exception into a code. A code outside the three quiet
                // ones then triggers the popup below.
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // Title key "cmdName_ProductShowColumns_Pictures". The popup's return value
                    // replaces the editor's failure code as this method's result.
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Pictures"), this.errorMessages, true);
                    // errorMessages is shared by every command in this form, so it is reset right
                    // after being shown.
                    this.errorMessages = null;
                    break;
            }
            return (rc);
        }
        #endregion
        #region Menu Handling

        /// <summary>
        /// Toolbar command that hides the product date/time columns, using the date/times helper
        /// with false.
        /// </summary>
        public void cmdHideColumnsProducts_DateTimes_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The helper returns Ok when prodEditor is null, so clicking this before the
                // product editor exists does nothing.
                rc = this.ShowColumnsProducts_DateTimes(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // Opens a popup titled with the date/times command name only when the helper's
                    // code is still outside the quiet set.
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_DateTimes"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Context-menu entry for hiding the product date/time columns, handled the same way as the
        /// toolbar entry.
        /// </summary>
        public void cmdHideColumnsProducts_DateTimes_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsProducts_DateTimes(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_DateTimes"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Toolbar command that shows the product date/time columns, using the date/times helper
        /// with true.
        /// </summary>
        public void cmdShowColumnsProducts_DateTimes_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsProducts_DateTimes(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_DateTimes"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Context-menu entry for showing the product date/time columns, with the same result
        /// handling as the toolbar entry.
        /// </summary>
        public void cmdShowColumnsProducts_DateTimes_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsProducts_DateTimes(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_DateTimes"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Hide request from prodEditor for its date/time columns. The returned code is dropped
        /// because the helper has already shown any popup.
        /// </summary>
        void prodEditor_RequestHideColumns_DateTimes(object sender, EventArgs e)
        {
            this.ShowColumnsProducts_DateTimes(false);
        }

        /// <summary>
        /// Show request from prodEditor for its date/time columns. Error reporting is left entirely
        /// to the helper.
        /// </summary>
        void prodEditor_RequestShowColumns_DateTimes(object sender, EventArgs e)
        {
            this.ShowColumnsProducts_DateTimes(true);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Shows or hides the product date/time columns through prodEditor.ShowColumns_DateTimes
        /// and returns the resulting code. It follows the same flow as the other product helpers:
        /// null check, editor call, exception mapping, popup for unexpected codes.
        /// </summary>
        private GigaTouchGlobal.RetCodes ShowColumnsProducts_DateTimes(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (prodEditor != null)
                {
                    // The editor's code is kept unless the switch below replaces it with the
                    // result of a popup.
                    rc = prodEditor.ShowColumns_DateTimes(stateToSet);
                }
            }
            catch (Exception err)
            {
                // Turning exceptions into codes means the four date/time commands and both editor
                // requests never see a raw exception from the editor.
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // Title key "cmdName_ProductShowColumns_DateTimes". The body is the current
                    // errorMessages, which is cleared on the next line.
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_DateTimes"), this.errorMessages, true);
                    this.errorMessages = null;
                    break;
            }
            // The result is one of the three quiet codes, or whatever the popup returned.
            return (rc);
        }
        #endregion


        #region Menu Handling

        /// <summary>
        /// Toolbar command that hides the product price columns, using the prices helper with
        /// false.
        /// </summary>
        public void cmdHideColumnsProducts_Prices_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The helper does the editor call and reports its own failures. This handler adds
                // a popup only for a code that is still unexpected.
                rc = this.ShowColumnsProducts_Prices(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // The popup is titled with the localized prices command name and shows
                    // errorMessages, which is then set to null.
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Prices"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Context-menu command that hides the product price columns. It gives the same result as
        /// the toolbar command.
        /// </summary>
        public void cmdHideColumnsProducts_Prices_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsProducts_Prices(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Prices"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Toolbar command that shows the product price columns, using the prices helper with true.
        /// </summary>
        public void cmdShowColumnsProducts_Prices_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsProducts_Prices(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Prices"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Context-menu command that shows the product price columns, with handling identical to
        /// the toolbar command.
        /// </summary>
        public void cmdShowColumnsProducts_Prices_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsProducts_Prices(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Prices"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Hide request raised by prodEditor for its price columns. The helper's code is ignored
        /// because the helper reports failures itself.
        /// </summary>
        void prodEditor_RequestHideColumns_Prices(object sender, EventArgs e)
        {
            this.ShowColumnsProducts_Prices(false);
        }

        /// <summary>
        /// Show request raised by prodEditor for its price columns.
        /// </summary>
        void prodEditor_RequestShowColumns_Prices(object sender, EventArgs e)
        {
            this.ShowColumnsProducts_Prices(true);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Shows or hides the product price columns through prodEditor.ShowColumns_Prices and
        /// returns the resulting code. If prodEditor is null it returns Ok.
        /// </summary>
        private GigaTouchGlobal.RetCodes ShowColumnsProducts_Prices(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (prodEditor != null)
                {
                    // stateToSet is passed through unchanged: true shows the price columns, false
                    // hides them, and the editor decides what that means for its grid.
                    rc = prodEditor.ShowColumns_Prices(stateToSet);
                }
            }
            catch (Exception err)
            {
                // An exception from the editor becomes a code here and is then reported by the
                // popup below unless it maps to a quiet code.
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // Title key "cmdName_ProductShowColumns_Prices". The popup's code becomes the
                    // return value.
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ProductShowColumns_Prices"), this.errorMessages, true);
                    this.errorMessages = null;
                    break;
            }
            return (rc);
        }
        #endregion

        #region Menu Handling

        /// <summary>
        /// Toolbar command that hides the category flag columns. It works on catEditor rather than
        /// prodEditor, but otherwise follows the product commands.
        /// </summary>
        public void cmdHideColumnsCategories_Flags_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // If catEditor is null the category helper returns Ok, so this command does
                // nothing.
                rc = this.ShowColumnsCategories_Flags(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // Category commands use the "cmdName_CategoryShowColumns_" title keys, so the
                    // popup names a category command.
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryShowColumns_Flags"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Context-menu entry for hiding the category flag columns, handled the same way as the
        /// toolbar entry.
        /// </summary>
        public void cmdHideColumnsCategories_Flags_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsCategories_Flags(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryShowColumns_Flags"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Toolbar command that shows the category flag columns, using the category flags helper
        /// with true.
        /// </summary>
        public void cmdShowColumnsCategories_Flags_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsCategories_Flags(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryShowColumns_Flags"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Context-menu entry for showing the category flag columns, with handling identical to the
        /// toolbar entry.
        /// </summary>
        public void cmdShowColumnsCategories_Flags_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsCategories_Flags(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryShowColumns_Flags"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Hide request raised by catEditor for its flag columns. The result is ignored because the
        /// helper has already shown any popup.
        /// </summary>
        void catEditor_RequestHideColumns_Flags(object sender, EventArgs e)
        {
            this.ShowColumnsCategories_Flags(false);
        }

        /// <summary>
        /// Show request raised by catEditor for its flag columns.
        /// </summary>
        void catEditor_RequestShowColumns_Flags(object sender, EventArgs e)
        {
            this.ShowColumnsCategories_Flags(true);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Shows or hides the category flag columns through catEditor.ShowColumns_Flags and returns
        /// the resulting code. It follows the same flow as the product helpers.
        /// </summary>
        private GigaTouchGlobal.RetCodes ShowColumnsCategories_Flags(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // catEditor can be null. The helper then skips the call and returns its starting
                // value, Ok.
                if (catEditor != null)
                {
                    rc = catEditor.ShowColumns_Flags(stateToSet);
                }
            }
            catch (Exception err)
            {
                // Exceptions from the category editor become codes and go through the same switch
                // as returned codes.
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // Title key "cmdName_CategoryShowColumns_Flags". The body is errorMessages,
                    // which is then reset to null.
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryShowColumns_Flags"), this.errorMessages, true);
                    this.errorMessages = null;
                    break;
            }
            return (rc);
        }
        #endregion

        #region Menu Handling

        /// <summary>
        /// Toolbar command that hides the category picture columns by calling
        /// ShowColumnsCategories_Pictures with false and checking its code.
        /// </summary>
        public void cmdHideColumnsCategories_Pictures_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // If the returned code is Ok, OperationCancelled or FailButMessageAlreadyShown,
                // the handler ends without a popup.
                rc = this.ShowColumnsCategories_Pictures(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    // Any other code opens a popup titled with the category pictures command name,
                    // using errorMessages, which is then cleared.
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryShowColumns_Pictures"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Context-menu variant for hiding the category picture columns, with handling identical to
        /// the toolbar variant.
        /// </summary>
        public void cmdHideColumnsCategories_Pictures_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsCategories_Pictures(false);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryShowColumns_Pictures"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Toolbar command that shows the category picture columns by calling
        /// ShowColumnsCategories_Pictures with true.
        /// </summary>
        public void cmdShowColumnsCategories_Pictures_Toolbar(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsCategories_Pictures(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryShowColumns_Pictures"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Context-menu variant for showing the category picture columns.
        /// </summary>
        public void cmdShowColumnsCategories_Pictures_ContextMenu(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                rc = this.ShowColumnsCategories_Pictures(true);
            }
            catch (Exception err)
            {
                rc = GigaTouchGlobal.WriteException(err);
            }
            switch (rc)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    rc = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategoryShowColumns_Pictures"), this.errorMessages, true);
                    rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    this.errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Hide request raised by catEditor for its picture columns. Any returned code is dropped.
        /// </summary>
        void catEditor_RequestHideColumns_Pictures(object sender, EventArgs e)
        {
            this.ShowColumnsCategories_Pictures(false);
        }

        /// <summary>
        /// Show request raised by catEditor for its picture columns. There is no try/catch here, so
        /// an exception from the call reaches whoever raised the event.
        /// </summary>
        void catEditor_RequestShowColumns_Pictures(object sender, EventArgs e)
        {
            this.ShowColumnsCategories_Pictures(true);
        }

        #endregion

    }
}
