/*
 * Shows a small top-most window that tracks one file publish from a source location to a
 * destination location, driven by calls that may come from a worker thread. Init is called first
 * to set the title, the button caption and the two location images on the hosted publish bar.
 * FilePublishStarted, FilePublishUpdated and FilePublishEnded then pass the start, the progress
 * and the result to the bar. Each update method re-invokes itself on the UI thread when
 * InvokeRequired is true, so the controls are changed only by the thread that owns the form.
 */
using GigaTouch.Localization;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GigaTouch.PublishPanel
{
    public partial class frmPublishPanel : Form
    {
        private Image sourceImage;
        private Image destinationImage;

        /// <summary>
        /// Static, so every instance shares it; each constructor resets it to false.
        /// </summary>
        public static bool closed;

        public frmPublishPanel()
        {
            InitializeComponent();
            closed = false;
        }

        /// <summary>
        /// Must be called after construction, because publishBar1 is created by
        /// InitializeComponent.
        /// </summary>
        internal void Init(string pTitle, GigaTouchGlobal.PublishLocation pSourceLocation, GigaTouchGlobal.PublishLocation pDestinationLocation)
        {
            sourceImage = GTGlobal.ConversionManager.PublishLocationToImage(pSourceLocation);
            destinationImage = GTGlobal.ConversionManager.PublishLocationToImage(pDestinationLocation);
            InitMessages();
            Text = pTitle;
            publishBar1.Init(sourceImage, destinationImage);
        }

        private void InitMessages()
        {
            cmdPositive.Text = LocalizationManager.GetString("cmdName_Ok");
        }

        #region Form Updates

        /// <summary>
        /// Invoke is synchronous, so a worker thread calling this waits until the bar has started
        /// on the UI thread. The bar receives an image chosen from the transfer type, plus the file
        /// name.
        /// </summary>
        internal void FilePublishStarted(string pName, GigaTouchGlobal.TransferObject pType)
        {
            if (this.InvokeRequired)
            {
                FilePublishStartedCallback d = new FilePublishStartedCallback(FilePublishStarted);
                this.Invoke(d, new object[] { pName, pType });
            }
            else
            {
                this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                publishBar1.Start(GTGlobal.ConversionManager.TransferObjectToImage(pType), pName);
                this.Refresh();
            }
        }

        internal void FilePublishUpdated(int pProgress)
        {
            if (this.InvokeRequired)
            {
                FilePublishUpdatedCallback d = new FilePublishUpdatedCallback(FilePublishUpdated);
                this.Invoke(d, new object[] { pProgress });
            }
            else
            {
                publishBar1.Update(pProgress);
                // Refresh repaints at once, so each progress step is drawn before control returns
                // to the caller.
                this.Refresh();
            }
        }

        internal void FilePublishEnded(GigaTouchGlobal.RetCodes pRet)
        {
            if (this.InvokeRequired)
            {
                FilePublishEndedCallback d = new FilePublishEndedCallback(FilePublishEnded);
                this.Invoke(d, new object[] { pRet });
            }
            else
            {
                publishBar1.End(pRet);
                // The designer creates the OK button disabled, so it becomes usable only after the
                // result is shown.
                cmdPositive.Enabled = true;
                this.Refresh();
            }
        }

        private delegate void FilePublishEndedCallback(GigaTouchGlobal.RetCodes pRet);

        private delegate void FilePublishStartedCallback(string pName, GigaTouchGlobal.TransferObject pType);

        private delegate void FilePublishUpdatedCallback(int pProgress);

        /// <summary>
        /// Repaints the form and, if it is not yet visible, opens it modally. When called from
        /// another thread, the Invoke does not return until that dialog closes. A failure of the
        /// cross-thread call is logged rather than thrown.
        /// </summary>
        internal void RefreshForm()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    RefreshFormCallback d = new RefreshFormCallback(RefreshForm);
                    this.Invoke(d);
                }
                catch (Exception e)
                {
                    GigaTouchGlobal.WriteException(e);
                }
            }
            else
            {
                this.Refresh();
                if (!this.Visible)
                {
                    // ShowDialog blocks here until the form is closed, for example by CloseForm.
                    ShowDialog();
                }
            }
        }
        private delegate void RefreshFormCallback();

        /// <summary>
        /// Exceptions from the cross-thread Invoke are logged, not rethrown.
        /// </summary>
        internal void CloseForm()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    CloseFormCallback d = new CloseFormCallback(CloseForm);
                    this.Invoke(d);
                }
                catch (Exception e)
                {
                    GigaTouchGlobal.WriteException(e);
                }
            }
            else
            {
                Close();
            }
        }
        private delegate void CloseFormCallback();

        #endregion

        #region Button Handlers

        private void cmdPositive_Click(object sender, EventArgs e)
        {
            // Reports the OK press to subscribers with DialogResult.OK.
            PublishPanelFormButtonPressed(this, new GigaTouchEventArgs.PublishPanelFormButtonPressedEventArgs(System.Windows.Forms.DialogResult.OK));
        }

        #region Events

        internal event EventHandler<GigaTouchEventArgs.PublishPanelFormButtonPressedEventArgs> PublishPanelFormButtonPressed;

        /// <summary>
        /// this method call the event.
        /// </summary>
        /// <param name="e"></param>
        internal virtual void OnPublishPanelFormButtonPressed(
            GigaTouchEventArgs.PublishPanelFormButtonPressedEventArgs e)
        {
            try
            {
                // Copying the delegate to a local first means that an unsubscribe on another
                // thread, between the null check and the call, cannot leave it null.
                EventHandler<GigaTouchEventArgs.PublishPanelFormButtonPressedEventArgs> publishPanelFormButtonPressed = this.PublishPanelFormButtonPressed;
                if (publishPanelFormButtonPressed != null)
                {
                    publishPanelFormButtonPressed(this, e);
                }
            }
            catch (Exception ex)
            {
                // An exception from a handler is logged and swallowed, so the code that raised the
                // event carries on.
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

        #endregion
    }
}
