/*
 * Shows a publish progress panel on its own STA thread and forwards per-item progress to it, and
 * also to the Windows taskbar when enhanced features are supported. Start builds the panel,
 * subscribes to its button event and shows it as a dialog on a new thread. StartItemPublish,
 * UpdateItemPublish and EndItemPublish then pass the item name, percentage and result to the panel
 * while that thread is running. OK or Cancel on the panel sets a static close flag, and Cancel
 * also requests cancellation through Program. WaitForUserToClose reads that flag and calls
 * EndPublish, which closes the form and stops the thread. The panel and the flag are static, so
 * every instance shares them.
 */
using System;
using System.IO.Compression;
using System.Threading;
using Microsoft.WindowsAPICodePack.Taskbar;
using System.Windows.Forms;
using System.Diagnostics;

namespace GigaTouch.PublishPanel
{
    public class PublishManager
    {
        public enum PublishOperation
        {
            Nothing,
            Publishing
        }

        public enum PublishStatus
        {
            Unknown,
            Started,
            Running,
            Completed
        }

        public static string publishAddress = "203.0.113.10\\uploadedfiles";

        /// <summary>
        /// Set by Start and cleared by EndPublish; every forwarding method checks it for null, so
        /// item updates that arrive after closing are dropped.
        /// </summary>
        private static frmPublishPanel panel = null;
        private static System.Drawing.Image sourceImage = null;
        private static System.Drawing.Image destinationImage = null;
        private static System.Drawing.Image itemImage = null;

        ThreadStart publishPanelThreadDelegate;
        /// <summary>
        /// Runs ShowDialog; while non-null, a panel has been started and not yet torn down.
        /// </summary>
        Thread publishPanelThread;

        /// <summary>
        /// Set by the panel's OK or Cancel handler, read by WaitForUserToClose and reset by Start.
        /// </summary>
        private static bool closeWhenPossible = false;

        internal GigaTouchGlobal.RetCodes PublishItem(Form pOwnerForMessages, string pPath, string pName, GigaTouchGlobal.TransferObject pType)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            return ret;
        }

        public void Start()
        {
            try
            {
                // Both flags are reset so that a cancel or close request left over from an earlier
                // session does not end this one at once.
                Program.CancelOperationRequested = false;
                closeWhenPossible = false;

                panel = new frmPublishPanel();
                panel.Init(GigaTouch.Localization.LocalizationManager.GetString("cmdName_Publish"),
                                GigaTouchGlobal.PublishLocation.Computer, 
                                GigaTouchGlobal.PublishLocation.Internet);

                panel.PublishPanelFormButtonPressed += frm_PublishPanelFormButtonPressed;
                panel.TopMost = true;

                if (panel != null)
                {
                    // ShowDialog runs on its own thread, so the caller is not blocked until the panel closes.
                    frmPublishPanel shownPanel = panel;
                    publishPanelThreadDelegate = new ThreadStart(() => shownPanel.ShowDialog());
                    publishPanelThread = new Thread(publishPanelThreadDelegate);
                    // Windows Forms dialogs must run on a single-threaded apartment thread.
                    publishPanelThread.SetApartmentState(ApartmentState.STA);
                    publishPanelThread.Start();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private GigaTouchGlobal.RetCodes WaitForUserToClose(bool pRequiresRefresh)
        {
            int ret = 0;
            // With no button pressed, nothing is closed, and ret stays 0, which is cast to
            // RetCodes on return.
            if (closeWhenPossible)
            {
                // Zero is passed so that no other window is brought to the front.
                EndPublish(IntPtr.Zero);
                Thread.Sleep(500);
            }
            return (GigaTouchGlobal.RetCodes)ret;
        }

        public GigaTouchGlobal.RetCodes EndPublish(IntPtr intPtr)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (publishPanelThread != null)
                {
                    if (panel != null)
                    {
                        panel.CloseForm();
                        Thread.Sleep(500);
                        panel.CloseForm();
                    }

                    // The field is cleared before the thread is stopped, so concurrent item calls
                    // see null and stop sending updates to the closing form.
                    panel = null;
                    Thread.Sleep(100);
                    publishPanelThread.Abort();
                    publishPanelThread.Join();
                    Thread.Sleep(500);
                    // The thread fields are cleared only if the thread reports Stopped; otherwise
                    // they stay set, and later item calls still test the thread's state.
                    if (publishPanelThread.ThreadState == System.Threading.ThreadState.Stopped)
                    {
                        publishPanelThread = null;
                        publishPanelThreadDelegate = null;
                    }
                }
                // A non-zero handle is looked up as a control and raised above other windows after
                // the panel is gone.
                if (intPtr != IntPtr.Zero)
                {
                    System.Windows.Forms.Control.FromHandle(intPtr).BringToFront();
                }
            }
            catch (Exception ex)
            {
                // The exception is logged, and the code returned by WriteException becomes this
                // method's result.
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
        internal GigaTouchGlobal.RetCodes StartItemPublish(string pName, GigaTouchGlobal.TransferObject pType)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // At the start of each item the taskbar bar is reset to 0 of 100.
                if (Program.SystemSupportsEnhancedFeatures) { 
                    TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Normal); 
                    TaskbarManager.Instance.SetProgressValue(0, 100); 
                }
                
                if (publishPanelThread != null)
                {
                    // ThreadState is a flags enum, so this equality holds only when no other state
                    // flag is set; in any other state the panel is not updated.
                    if (publishPanelThread.ThreadState == System.Threading.ThreadState.Running)
                    {
                        if (panel != null)
                        {
                            panel.FilePublishStarted(pName, pType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
        internal GigaTouchGlobal.RetCodes UpdateItemPublish(int pProgress)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Negative progress is clamped, so -5 becomes 0. Values above 100 pass through
                // unchanged to both the taskbar and the panel.
                pProgress = pProgress < 0 ? 0 : pProgress;

                if (Program.SystemSupportsEnhancedFeatures) { 
                    TaskbarManager.Instance.SetProgressState(TaskbarProgressBarState.Normal); 
                    TaskbarManager.Instance.SetProgressValue(pProgress, 100); 
                }
                if (publishPanelThread != null)
                {
                    if (publishPanelThread.ThreadState == System.Threading.ThreadState.Running)
                    {
                        if (panel != null)
                        {
                            panel.FilePublishUpdated(pProgress);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
        internal GigaTouchGlobal.RetCodes EndItemPublish(GigaTouchGlobal.RetCodes pRet)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (publishPanelThread != null)
                {
                    if (publishPanelThread.ThreadState == System.Threading.ThreadState.Running)
                    {
                        if (panel != null)
                        {
                            // The panel gets the item's result code. This method still returns Ok
                            // unless forwarding throws, and the taskbar bar is left as it was.
                            panel.FilePublishEnded(pRet);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        private void frm_PublishPanelFormButtonPressed(object sender, GigaTouch.GigaTouchEventArgs.PublishPanelFormButtonPressedEventArgs e)
        {
            if (e != null)
            {
                // OK only marks the panel for closing, while Cancel also asks the running
                // operation to stop. Any other DialogResult leaves both flags unchanged.
                switch (e.Result)
                {
                    case System.Windows.Forms.DialogResult.OK:
                        closeWhenPossible = true;
                        break;
                    case System.Windows.Forms.DialogResult.Cancel:
                        Program.CancelOperationRequested = true;
                        closeWhenPossible = true;
                        break;
                }
            }
        }
    }
}
