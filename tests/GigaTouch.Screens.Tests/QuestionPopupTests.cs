/*
 * Opens a Yes/No question popup modally and acts as the user from Application.Idle, which fires
 * while the popup's message loop waits. Once a visible popup exists, the handler unhooks itself,
 * records where the No button lies in the popup's client coordinates and clicks it. The test then
 * checks that No lies within the popup and that the call returned No.
 */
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
    /// A short Yes/No question (the repository browser's remove question, for one): its No shows
    /// on the popup beside Yes, and the user's click on it answers No.
    /// </summary>
    [Collection("Program")]
    public class QuestionPopupTests
    {
        [Fact]
        public void ShortYesNoQuestionShowsNoOnThePopupAndItsClickAnswersNo()
        {
            Rectangle popupArea = Rectangle.Empty;
            Rectangle noArea = Rectangle.Empty;
            EventHandler user = null;
            user = (sender, e) =>
            {
                frmPopup popup = Application.OpenForms.OfType<frmPopup>().FirstOrDefault(f => f.Visible);
                // Idle also fires before the popup is shown; the handler waits for a later call.
                if (popup == null)
                    return;
                Application.Idle -= user;
                Control no = (Control)ProgramFixture.GetMember(popup, "cmdNegative");
                popupArea = popup.ClientRectangle;
                // No's client rectangle is converted to screen coordinates and then into the
                // popup's client coordinates, so it can be compared with popupArea.
                noArea = popup.RectangleToClient(no.RectangleToScreen(no.ClientRectangle));
                ProgramFixture.Click(no, new Point(no.Width / 2, no.Height / 2));
            };
            Application.Idle += user;
            DialogResult result;
            try
            {
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PopupManager.ShowQuestionPopup(null, "Remove the folder?", GigaTouchGlobal.PopupButtons.YesNo, out result));
            }
            finally
            {
                // Unhooked even when no popup appeared or the call threw, so the handler cannot
                // fire during later tests.
                Application.Idle -= user;
            }

            Assert.True(popupArea.Contains(noArea), "No at " + noArea + " outside the popup's " + popupArea);
            Assert.Equal(DialogResult.No, result);
        }
    }
}
