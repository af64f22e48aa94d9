/*
 * Shows a titled prompt with instructions, an optional read-only reference pair and an editable
 * value box, and hands the edited text back through ResultValue. Init always clears every field
 * before filling it; Close only clears.
 */
#region Using Directives

using System;

using System.Windows.Forms;

#endregion

namespace GigaTouch.PopupScreen
{
    public partial class TextRequestPopup : UserControl
    {
        #region ... Variables ...

        #endregion

        #region ... Constructors ...

        public TextRequestPopup()
        {
            #region Initialize

            InitializeComponent();

            #endregion
        }

        #endregion

        #region ... Properties

        /// <summary>
        /// Returns whatever is in the editor, which is the prefilled pValValue if the user changed
        /// nothing.
        /// </summary>
        internal string ResultValue
        {
            get { return this.lblValValue.Text; }
        }

        #endregion

        #region ... Methods ...

        internal GigaTouchGlobal.RetCodes Init(string pTitle, string pInstructions, string pRefTitle, string pRefValue, string pValTitle, string pValValue)
        {
            #region ... Variables ...

            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            #endregion

            #region ... Code ...

            try
            {
                // Clearing first means a hidden reference pair is left empty rather than holding
                // the previous call's text.
                this.Clear();

                this.lblTitle.Text          = pTitle;
                this.lblInstructions.Text   = pInstructions;

                // Both must be non-empty to show the pair: with pRefTitle "Code" and pRefValue "",
                // both labels are hidden. Null is not equal to "" and passes this test.
                if(pRefTitle != "" && pRefValue != "")
                {
                    lblRefTitle.Visible = true;
                    lblRefValue.Visible = true;

                    lblRefTitle.Text    = pRefTitle;
                    lblRefValue.Text    = pRefValue;
                }
                else
                {
                    lblRefTitle.Visible = false;
                    lblRefValue.Visible = false;
                }
                
                lblValTitle.Text    = pValTitle;
                lblValValue.Text    = pValValue;
            }
            catch (Exception ex)
            {
                // The logging helper's return code becomes the result instead of Ok.
                result = GigaTouchGlobal.WriteException(ex);
            }

            return result;

            #endregion<<<<….>>>
        }

        internal void Clear()
        {
            #region ... Code ...

            this.lblTitle.Text       = "";
            this.lblInstructions.Text = "";
            this.lblRefTitle.Text    = "";
            this.lblRefValue.Text    = "";
            this.lblValTitle.Text    = "";
            this.lblValValue.Text    = "";

            #endregion <<<<….>>>>
        }

        internal void Close()
        {
            #region ... Code ...

            this.Clear();

            #endregion <<<<….>>>>
        }

        /// <summary>
        /// Selecting all of the prefilled value lets the first keystroke replace it.
        /// </summary>
        internal void SelectText()
        {
            #region ... Code ...

            this.lblValValue.SelectAll();

            #endregion <<<<….>>>>
        }

        #endregion
    }
}
