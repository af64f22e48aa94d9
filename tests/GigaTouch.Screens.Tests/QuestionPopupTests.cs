using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GigaTouch.GTGlobal;
using GigaTouch.PopupScreen;
using Xunit;

namespace GigaTouch.Screens.Tests
{
    /// <summary>
    /// A short question's negative button, as the user clicks it: beside Yes, No shows on the
    /// popup and answers No (the repository browser's remove question, for one); beside Retry and
    /// Ignore, Abort answers Abort.
    /// </summary>
    [Collection("Program")]
    public class QuestionPopupTests
    {
        [Fact]
        public void ShortYesNoQuestionShowsNoOnThePopupAndItsClickAnswersNo()
        {
            Rectangle popupArea = Rectangle.Empty;
            Rectangle noArea = Rectangle.Empty;
            DialogResult result = ClickNegative("Remove the folder?", GigaTouchGlobal.PopupButtons.YesNo, (popup, no) =>
            {
                popupArea = popup.ClientRectangle;
                noArea = popup.RectangleToClient(no.RectangleToScreen(no.ClientRectangle));
            });

            Assert.True(popupArea.Contains(noArea), "No at " + noArea + " outside the popup's " + popupArea);
            Assert.Equal(DialogResult.No, result);
        }

        [Fact]
        public void AbortRetryIgnoreQuestionShowsAbortAndItsClickAnswersAbort()
        {
            string caption = null;
            DialogResult result = ClickNegative("Transfer failed.", GigaTouchGlobal.PopupButtons.AbortRetryIgnore, (popup, abort) => caption = abort.Text);

            Assert.Equal(GigaTouch.Localization.LocalizationManager.GetString("cmdName_Abort"), caption);
            Assert.Equal(DialogResult.Abort, result);
        }

        /// <summary>Asks pMessage and clicks the popup's negative button once pSeen has looked at it.</summary>
        private static DialogResult ClickNegative(string pMessage, GigaTouchGlobal.PopupButtons pButtons, Action<frmPopup, Control> pSeen)
        {
            EventHandler user = ProgramFixture.OnPopup(popup =>
            {
                Control negative = (Control)ProgramFixture.GetMember(popup, "cmdNegative");
                pSeen(popup, negative);
                ProgramFixture.Click(negative, new Point(negative.Width / 2, negative.Height / 2));
            });
            Application.Idle += user;
            DialogResult result;
            try
            {
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PopupManager.ShowQuestionPopup(null, pMessage, pButtons, out result));
            }
            finally
            {
                Application.Idle -= user;
            }
            return result;
        }
    }
}
