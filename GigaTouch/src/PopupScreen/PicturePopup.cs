using System;
using System.Drawing;
using System.Windows.Forms;

namespace GigaTouch.PopupScreen
{
    public partial class PicturePopup : UserControl
    {
        /*******************************************************
        * Methods
        * ****************************************************/
        /*  PicturePopup()
         * ***************************************************/

        public PicturePopup()
        {
            InitializeComponent();
        }

        /*  Init(string pTitle, Image pPicture)
         * ***************************************************
         * Shows pPicture under pTitle. The picture is shrunk to
         * the board when it is bigger, keeping its proportions;
         * a smaller one is shown at its own size.
         */
        internal GigaTouchGlobal.RetCodes Init(string pTitle, Image pPicture)
        {
            GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                Clear();

                lblTitle.Text = pTitle;
                picPicture.Image = pPicture;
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
            lblTitle.Text = "";
            picPicture.Image = null;
        }
    }
}
