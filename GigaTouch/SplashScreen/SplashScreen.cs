/*
 * Builds its labels and progress bar in code and mirrors the shared MessageListener.Instance. It
 * subscribes to Changed in the constructor and redraws once on Load. It unsubscribes when the form
 * closes, so the listener no longer holds the closed form. Each Changed event is passed to the
 * form's thread, where ShowReceived copies every listener value into the controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SplashScreenSpace
{
    /// <summary>
    /// A plain window showing what MessageListener receives: activity, message, version, the roles
    /// turned on and the start-up progress (steps 0 to 7).
    /// </summary>
    public class SplashScreen : Form
    {
        /// <summary>
        /// Last step the program reports (Program.Main: "Progress 7 follows steps 0 to 6").
        /// </summary>
        private const int LastProgressStep = 7;

        private readonly Label lblActivity = new Label();
        private readonly Label lblMessage = new Label();
        private readonly Label lblVersion = new Label();
        private readonly Label lblRoles = new Label();
        private readonly ProgressBar prgProgress = new ProgressBar();

        public SplashScreen()
        {
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.BackColor = Color.White;
            this.ClientSize = new Size(420, 170);
            this.Text = "";

            lblActivity.Font = new Font(this.Font.FontFamily, 14f, FontStyle.Bold);
            lblActivity.SetBounds(12, 12, 396, 30);
            lblMessage.SetBounds(12, 50, 396, 20);
            lblVersion.SetBounds(12, 76, 396, 20);
            lblRoles.SetBounds(12, 100, 396, 20);
            prgProgress.SetBounds(12, 132, 396, 20);
            prgProgress.Minimum = 0;
            // ShowReceived assigns Progress straight to the bar. A ProgressBar throws
            // ArgumentOutOfRangeException for a value outside 0 to LastProgressStep.
            prgProgress.Maximum = LastProgressStep;

            this.Controls.AddRange(new Control[] { lblActivity, lblMessage, lblVersion, lblRoles, prgProgress });

            // The subscription happens before the handle exists. Events raised until then are
            // skipped by the IsHandleCreated check, and the Load redraw picks up their values.
            MessageListener.Instance.Changed += MessageListener_Changed;
            this.Load += (sender, e) => ShowReceived();
            this.FormClosed += (sender, e) => MessageListener.Instance.Changed -= MessageListener_Changed;
        }

        /// <summary>
        /// Values arrive on the program's thread; the labels are updated on the window's own.
        /// </summary>
        private void MessageListener_Changed(object sender, EventArgs e)
        {
            // BeginInvoke needs a live handle. These checks skip events raised before the handle
            // is created or after the form is disposed.
            if (this.IsHandleCreated && !this.IsDisposed)
            {
                this.BeginInvoke(new MethodInvoker(ShowReceived));
            }
        }

        private void ShowReceived()
        {
            MessageListener listener = MessageListener.Instance;
            string roles = "";

            lblActivity.Text = listener.Activity;
            lblMessage.Text = listener.Message;
            lblVersion.Text = listener.Version;

            // Each role adds a trailing space and Trim removes the last one. With SuperDalteno and
            // SuperUser set the text is "SUPERUSER DALTENO SUPERUSER", and with no role it is
            // empty.
            if (listener.SuperDalteno) roles += "SUPERUSER DALTENO ";
            if (listener.BetaTester) roles += "BETATESTER ";
            if (listener.SuperUser) roles += "SUPERUSER";
            lblRoles.Text = roles.Trim();

            prgProgress.Value = listener.Progress;
        }
    }
}
