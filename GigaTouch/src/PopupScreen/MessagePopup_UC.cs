/*
 * A user control that shows a title above a message body, which wraps inside a scrolling panel.
 * Init clears both labels, then fills them, and reports any failure as the code returned by
 * GigaTouchGlobal.WriteException. Clear and Close blank the labels, and GetContent joins them into
 * one string. The panel's resize handler keeps the body label's maximum width inside the panel so
 * the auto-sized text wraps.
 */
using System;
using System.Windows.Forms;

namespace GigaTouch.PopupScreen
{
    public partial class MessagePopup : UserControl
    {
        /*******************************************************
        * Methods
        * ****************************************************/
        /*  MessagePopup()
         * ***************************************************/

        public MessagePopup()
        {
            InitializeComponent();
        }

        /*  Init(string pTitle, string pContent)
         * ***************************************************/
        internal GigaTouchGlobal.RetCodes Init(string pTitle, string pContent)
        {
            GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Pulizia della finestra di messaggio
                Clear();

                // Impostazione del contenuto della finestra di messaggio
                lblContent.Text = pContent;
                lblTitle.Text = pTitle;
            }
            catch (System.Exception eException)
            {
                // Any exception while setting the labels replaces Ok with the return code that
                // WriteException gives.
                RetCode = GigaTouch.GigaTouchGlobal.WriteException(eException);
            }

            return RetCode;
        }

        /* Clear()
         * ***************************************************
         * pulisce il pannello del messaggio 
         * 
         */
        internal void Clear()
        {
            lblTitle.Text = "";
            lblContent.Text = "";
        }
        
        /*  Close()
         * ***************************************************/
        internal void Close()
        {
            Clear();
        }

        /*  GetContent
         * ***************************************************
         * Label titolo e label messaggio su stringa multilinea
         */

        internal string GetContent()
        {
            // The title comes first, then a newline, then the body, so after Clear the result is
            // just "\n".
            return lblTitle.Text + "\n" + lblContent.Text;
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
                if (grpMessage.VerticalScrollProperties.Visible)
                {
                    // With the vertical scrollbar showing, 26 px are kept free so text does not
                    // run under it. For example, a width of 496 gives a maximum of 470. Keeping
                    // the old height (0 in the designer) leaves the height unlimited.
                    lblContent.MaximumSize = new System.Drawing.Size(this.grpMessage.Width - 26, lblContent.MaximumSize.Height);
                }
                else
                {
                    // Without a scrollbar only 6 px are kept for the border, so 496 gives 490,
                    // which matches the designer's starting maximum.
                    lblContent.MaximumSize = new System.Drawing.Size(this.grpMessage.Width - 6, lblContent.MaximumSize.Height);
                }
            }
            catch { }
        }
    }
}
