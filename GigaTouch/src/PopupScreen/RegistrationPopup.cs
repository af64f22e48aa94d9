/*
 * Holds a registration form (e-mail, name, surname, company, address, ZIP code, city, country) and
 * mirrors each edit into the matching RegistrationModule member. Init and Close both blank the
 * form while the initializing flag is raised, so the ValueChanged handlers skip those programmatic
 * changes and RegistrationModule keeps its values. Only user edits made outside those calls are
 * copied. Exceptions in the event raiser, Init and every handler are passed to
 * GigaTouchGlobal.WriteException rather than thrown to the caller.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.PopupScreen
{
    public partial class RegistrationPopup : UserControl
    {
        public RegistrationPopup()
        {
            // Builds the designer controls and subscribes each editor's ValueChanged handler.
            InitializeComponent();
        }

        /// <summary>Is this function is on initializing?</summary>
        bool initializing = false;

        /// <summary>Enable popup command</summary>
        internal event System.EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;
        /// <summary>function for executing the command EnablePopupCommand</summary>
        /// <param name="e">arguments for popup field</param>
        internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
        {
            try
            {
                // Copying the delegate to a local first means a subscriber that detaches between
                // the null check and the call cannot cause a null invocation.
                System.EventHandler<EnablePopupCommandEventArgs> handler = EnablePopupCommand;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception error)
            {
                // A failing subscriber is logged and swallowed, so the code that raised the event
                // continues normally.
                GigaTouchGlobal.WriteException(error);
            }
        }

        /// <summary>Init function for initalize all controls</summary>
        /// <param name="pInstructions">Instructions retrieven from criteria</param>
        /// <returns>RetCodes.Ok if all is ok</returns>
        internal GigaTouchGlobal.RetCodes Init(string pInstructions)
        {
            // Stays Ok unless an exception is caught, in which case the method returns the code
            // that WriteException gives back.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // The step order matters. Clear blanks lblInstructions, so the instructions must be
            // assigned after it, or they would be wiped. The flag is reset after the catch block,
            // so a failure partway through does not leave the handlers permanently disabled.
            try
            {
                // disable events on fields
                initializing = true;

                // clear
                Clear();

                // save instructions
                this.lblInstructions.Text = pInstructions;

                // init textes
                InitTextes();
            }
            catch (Exception error)
            {
                retCode = GigaTouchGlobal.WriteException(error);
            }
            // enable events on fields
            initializing = false;

            // For example, a throw from LocalizationManager inside InitTextes returns
            // WriteException's code, but the fields are already cleared.
            return retCode;
        }

        /// <summary>Initialize all textes of page</summary>
        private void InitTextes()
        {
            // Each key's localized string replaces the Italian captions set by the designer.
            this.lblAddressTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("Address");
            this.lblZIPCodeTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("ZIPCode");
            this.lblCityTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("City");
            this.lblCountryTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("Country");
            this.lblCompanyTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("Company");
            this.lblEmailTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("e-mail");
            this.lblNameTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("Name");
            this.lblSurnameTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("Surname");
            // The AskSendEmail string gets a question mark appended, unlike the other captions.
            this.lblSendEmail.Text = GigaTouch.Localization.LocalizationManager.GetString("AskSendEmail") + "?";
        }

        /// <summary>
        /// Clear all fields of registration popup
        /// </summary>
        internal void Clear()
        {
            // Clear does not raise initializing itself, so a caller that must not copy these
            // blanks into RegistrationModule has to wrap it, as Init and Close do.
            this.lblInstructions.Text = "";
            
            this.txtAddressValue.Text = "";
            this.txtZIPCodeValue.Text = "";
            this.txtCityValue.Text = "";
            this.txtCountryValue.Text = "";
            this.txtCompanyValue.Text = "";
            this.txtEmailValue.Text = "";
            this.txtNameValue.Text = "";
            this.txtSurnameValue.Text = "";
        }

        /// <summary>
        /// Chiude il popup di registrazione
        /// </summary>
        internal void Close()
        {
            // disable events on fields
            initializing = true;

            // clear
            Clear();

            // enable events on fields
            initializing = false;
        }

        /// <summary>
        /// Like the other seven handlers below, this copies the editor's full current text to
        /// RegistrationModule on every change, so the module always holds the latest keystroke.
        /// </summary>
        private void txtCompanyValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // While Init or Close is resetting the form, the handler skips the copy, and
                // RegistrationModule keeps the value from the last user edit.
                if (!initializing)
                {
                    RegistrationModule.Company = this.txtCompanyValue.Text;
                }
            }
            catch (Exception error)
            {
                GigaTouchGlobal.WriteException(error);
            }
        }

        private void txtSurnameValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    RegistrationModule.Surname = this.txtSurnameValue.Text;
                }
            }
            catch (Exception error)
            {
                GigaTouchGlobal.WriteException(error);
            }
        }

        private void txtNameValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    RegistrationModule.Name = this.txtNameValue.Text;
                }
            }
            catch (Exception error)
            {
                GigaTouchGlobal.WriteException(error);
            }
        }

        private void txtAddressValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    RegistrationModule.Address = this.txtAddressValue.Text;
                }
            }
            catch (Exception error)
            {
                GigaTouchGlobal.WriteException(error);
            }
        }

        private void txtCityValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    RegistrationModule.City = this.txtCityValue.Text;
                }
            }
            catch (Exception error)
            {
                GigaTouchGlobal.WriteException(error);
            }
        }

        private void txtZIPCodeValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    RegistrationModule.ZIPCode = this.txtZIPCodeValue.Text;
                }
            }
            catch (Exception error)
            {
                GigaTouchGlobal.WriteException(error);
            }
        }

        private void txtCountryValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    RegistrationModule.Country = this.txtCountryValue.Text;
                }
            }
            catch (Exception error)
            {
                GigaTouchGlobal.WriteException(error);
            }
        }

        /// <summary>
        /// Handles the e-mail field in the same way. Its text is stored as typed, with no format
        /// check here.
        /// </summary>
        private void txtEmailValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    RegistrationModule.Email = this.txtEmailValue.Text;
                }
            }
            catch (Exception error)
            {
                GigaTouchGlobal.WriteException(error);
            }
        }
    }
}
