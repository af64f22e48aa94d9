/*
 * Shows a modal wait dialog on its own STA thread while the calling thread keeps working, and
 * updates it through begin, continue, suspend, resume and end calls. The static frm is shared by
 * both threads: BeginWaiting puts a marker form in it, the worker's Start swaps in the real form
 * by compare-exchange, and EndWaiting clears it. Each side checks whether frm still holds the form
 * it expects before acting. The thread object is kept between calls and is reused or discarded
 * according to its ThreadState. Errors are logged and returned as codes instead of thrown.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace GigaTouch.WaitBar
{
    public class WaitBarManager
    {
        /// <summary>
        /// Kept with the thread so both are discarded together once the thread has stopped or
        /// aborted.
        /// </summary>
        private ThreadStart waitPanelThreadDelegate = null;
        private Thread waitPanelThread = null;
        /// <summary>
        /// Saved by BeginWaiting and restored by EndWaiting, so the two calls are meant to be
        /// paired.
        /// </summary>
        private Cursor oldCursor = null;
        /// <summary>
        /// Static, so every manager instance sees the same dialog; null means no wait bar is
        /// expected to be shown.
        /// </summary>
        private static frmWaitBar frm = null;
        /// <summary>
        /// Copied into the form by Start at Init, so a value set before the worker reaches Init is
        /// the one first shown.
        /// </summary>
        private String title;
        private String message;
        private Boolean abortableOperation;

        public GigaTouchGlobal.RetCodes BeginWaiting(String pTitle, String pMessage, Boolean pAbortableOperation)
        {
            Boolean b;
            return (this.BeginWaiting(pTitle, pMessage, pAbortableOperation, out b));
        }

        /// <summary>
        /// wasOpen is true when an existing thread was found and not aborting, and false when a new
        /// thread was created or in command-line mode. The wait cursor is set even in command-line
        /// mode, but no dialog is opened there.
        /// </summary>
        public GigaTouchGlobal.RetCodes BeginWaiting(String pTitle, String pMessage, Boolean pAbortableOperation, out Boolean wasOpen)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouch.GigaTouchGlobal.RetCodes.Ok;
            wasOpen = false;

            try
            {
                this.title = pTitle;
                this.message = pMessage;
                this.abortableOperation = pAbortableOperation;
                this.oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;

                if (!Program.CommandLineMode)
                {
                    // Cleanup aborted waitbar
                    if (waitPanelThread != null)
                    {
                        // Polls every 100 ms for up to 200 rounds, about 20 seconds, until the
                        // earlier thread reports Aborted.
                        if (waitPanelThread.ThreadState == ThreadState.AbortRequested)
                        {
                            // Wait for the other thread to abort if it is aborting
                            for (int x = 0; x < 200; x++)
                            {
                                System.Threading.Thread.Sleep(100);
                                if (waitPanelThread.ThreadState == ThreadState.Aborted)
                                {
                                    GigaTouchGlobal.WriteLog(String.Format("Setting abort requester after {0}  additional waiting cycles.", x));
                                    break;
                                }
                            }
                        }

                        // Now close and clean right away
                        if (waitPanelThread.ThreadState == ThreadState.Stopped || waitPanelThread.ThreadState == ThreadState.Aborted)
                        {
                            // Dropping the finished thread here sends control to the branch that
                            // builds a fresh thread below.
                            waitPanelThread = null;
                            waitPanelThreadDelegate = null;
                        }
                    }

                    // Open waitbar
                    if (waitPanelThread != null)
                    {
                        // Interrupt another thread when we want to start
                        if (waitPanelThread.ThreadState != System.Threading.ThreadState.WaitSleepJoin)
                        {
                            waitPanelThread.Interrupt();
                        }

                        if (waitPanelThread.ThreadState != System.Threading.ThreadState.AbortRequested)
                        {
                            wasOpen = true;
                            // Both comparisons are always evaluated; either state means the dialog
                            // thread is alive, so only its text and options are updated in place.
                            if (waitPanelThread.ThreadState == System.Threading.ThreadState.Running | waitPanelThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                            // If the waitbar is already open, just set new options
                            {
                                if (frm != null)
                                {
                                    if (!frmWaitBar.closed)
                                    {
                                        frm.SetMessage(message);
                                        frm.SetTitle(title);
                                        frm.SetAbortableOperation(abortableOperation);
                                        frm.RefreshForm();
                                    }
                                }
                            }
                            // otherwise start a new thread
                            else
                            {
                                // Reached for any other state, such as a thread created but not
                                // yet started; its state is logged before Start is called.
                                if (waitPanelThread != null)
                                {
                                    GigaTouchGlobal.WriteLog(String.Format("Thread state was {0}", waitPanelThread.ThreadState.ToString()));
                                }
                                waitPanelThread.Start();
                                // To prevent race conditions, make sure we wait for the thread to start
                                System.Threading.Thread.Sleep(100);
                            }
                        }
                    }
                    // Start a new thread
                    else
                    {
                        // This form is never shown; it only marks that waiting has begun, and
                        // Start compares frm against it to see whether EndWaiting or another
                        // BeginWaiting has run since.
                        frm = new frmWaitBar();
                        this.waitPanelThreadDelegate = new ThreadStart(this.Start);
                        this.waitPanelThread = new Thread(this.waitPanelThreadDelegate);
                        // STA is required because the worker thread creates and runs a Windows
                        // Forms dialog.
                        this.waitPanelThread.SetApartmentState(ApartmentState.STA);
                        this.waitPanelThread.Start();
                        // To prevent race conditions, make sure we wait for the thread to start
                        System.Threading.Thread.Sleep(100);
                        wasOpen = false;
                    }
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Runs on the worker thread. The real form is built here, so this thread owns its window
        /// and message loop.
        /// </summary>
        public void Start()
        {
            try
            {
                // EndWaiting may already have cleared the form set by BeginWaiting.
                frmWaitBar begun = frm;
                if (begun == null)
                {
                    return;
                }
                // The form is built on this thread, which then owns its window and its WPF control.
                frmWaitBar form = new frmWaitBar();
                form.Init(title, message, abortableOperation);
                form.RequestCancelOperation += new EventHandler<EventArgs>(frm_RequestCancelOperation);
                // A form that was ended or replaced before it appeared is closed once shown.
                form.Shown += delegate(object sender, EventArgs e)
                {
                    if (frm != form)
                    {
                        form.Close();
                    }
                };
                // The form takes the place of BeginWaiting's only if nothing ended or replaced it.
                if (Interlocked.CompareExchange(ref frm, form, begun) != begun)
                {
                    return;
                }
                form.BringToFront();
                // Blocks this thread in the dialog's message loop until the form is closed, after
                // which the thread stops.
                form.ShowDialog();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void frm_RequestCancelOperation(object sender, EventArgs e)
        {
            try
            {
                // Only raises the global flag; the dialog stays open until EndWaiting closes it.
                Program.CancelOperationRequested = true;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public GigaTouchGlobal.RetCodes ContinueWaiting(String pMessage)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouch.GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // The message is stored even when no dialog is updated, so a later BeginWaiting or
                // Start uses it.
                message = pMessage;

                if (waitPanelThread != null)
                {
                    // Only an exact Running state counts; in any other state the dialog is left as
                    // it is.
                    if (waitPanelThread.ThreadState == System.Threading.ThreadState.Running)
                    {
                        if (frm != null)
                        {
                            if (!frmWaitBar.closed)
                            {
                                frm.SetMessage(message);
                            }
                        }

                        if (frm != null)
                        {
                            frm.RefreshForm();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        public GigaTouchGlobal.RetCodes SuspendWaiting()
        {
            GigaTouchGlobal.RetCodes rc = GigaTouch.GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (waitPanelThread != null)
                {
                    if (waitPanelThread.ThreadState == System.Threading.ThreadState.Running)
                    {
                        if (frm != null)
                        {
                            // Hide is called from the calling thread, unlike ResumeWaiting, which
                            // marshals through Invoke.
                            frm.Hide();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        public GigaTouchGlobal.RetCodes ResumeWaiting()
        {
            GigaTouchGlobal.RetCodes rc = GigaTouch.GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (waitPanelThread != null)
                {
                    if (waitPanelThread.ThreadState == System.Threading.ThreadState.Running)
                    {
                        if (frm != null)
                        {
                            // The local copy keeps the delegate on one form even if EndWaiting
                            // sets frm to null meanwhile.
                            frmWaitBar form = frm;
                            // Invoke runs Show and BringToFront on the dialog's own thread and
                            // waits for them to finish.
                            form.Invoke(new MethodInvoker(delegate { form.Show(); form.BringToFront(); }));
                            form.RefreshForm();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }

        public GigaTouchGlobal.RetCodes EndWaiting(IntPtr intPtr)
        {
            return this.EndWaiting(intPtr, false);
        }

        public GigaTouchGlobal.RetCodes EndWaiting(IntPtr intPtr, Boolean pClosingApplication)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouch.GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (waitPanelThread != null)
                {
                    if (frm != null)
                    {
                        frmWaitBar form = frm;
                        // Clearing frm before closing tells Start not to install or show a form
                        // that is still pending, and makes its Shown handler close one that
                        // appears late.
                        frm = null;
                        form.CloseForm();
                    }

                    // Waits at most half a second for the dialog thread to finish. The thread is
                    // kept, and the next BeginWaiting discards it once it is Stopped.
                    waitPanelThread.Join(500);
                }

                if (intPtr != IntPtr.Zero)
                {
                    // Brings the window behind the given handle back to the front once the dialog
                    // is gone; IntPtr.Zero skips this step.
                    Control control = System.Windows.Forms.Control.FromHandle(intPtr);
                    control.BringToFront();
                }

                // The cursor is restored whether or not a dialog was open.
                Cursor.Current = oldCursor;
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            return rc;
        }
    }
}
