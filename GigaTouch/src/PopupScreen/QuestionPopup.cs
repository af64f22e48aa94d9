using System;
using System.Windows.Forms;

namespace GigaTouch.PopupScreen
{
    public partial class QuestionPopup : UserControl
    {
        /*******************************************************
        * Methods
        * ****************************************************/
        /*  QuestionPopup()
         * ***************************************************/

        public QuestionPopup()
        {
            InitializeComponent();
        }

        /*  Init(string pMessage)
         * ***************************************************
         * The question is shown without a title: frmPopup gives
         * the answers through its own buttons.
         */
        internal GigaTouchGlobal.RetCodes Init(string pMessage)
        {
            GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                Clear();

                lblContent.Text = pMessage;
            }
            catch (System.Exception eException)
            {
                RetCode = GigaTouch.GigaTouchGlobal.WriteException(eException);
            }

            return RetCode;
        }

        /* Clear()
         * ***************************************************/
        internal void Clear()
        {
            lblContent.Text = "";
        }

        /*  Close()
         * ***************************************************/
        internal void Close()
        {
            Clear();
        }

        /*******************************************************
        * Events
        * ****************************************************/
        /*  grpMessage_Resize()
         * ***************************************************/
        private void grpMessage_Resize(object sender, EventArgs e)
        {
            try
            {
                // As in MessagePopup: the label auto-sizes, so its MaximumSize width is the width
                // the question wraps at, kept clear of the vertical scrollbar when it is shown.
                if (grpMessage.VerticalScrollProperties.Visible)
                {
                    lblContent.MaximumSize = new System.Drawing.Size(this.grpMessage.Width - 26, lblContent.MaximumSize.Height);
                }
                else
                {
                    lblContent.MaximumSize = new System.Drawing.Size(this.grpMessage.Width - 6, lblContent.MaximumSize.Height);
                }
            }
            catch { }
        }
    }
}
