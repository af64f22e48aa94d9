/*
 * Wraps a single PlaylistPreviewer and runs its DoWork loop on a dedicated thread, giving callers
 * start, pause, stop and media-ended controls. Init must come first: it creates the previewer,
 * hooks its five events and passes the playlist type and language. Until then every other method
 * does nothing and returns Ok, because each one checks for a null previewer. Events that the
 * previewer raises on its worker thread are re-raised here with the previewer as sender, so
 * subscribers to this class run on that worker thread. Close only sets the previewer's stop flag,
 * and the running loop notices it at its next one-second check.
 */
using static GigaTouch.Editors.editorPlaylists;
using GigaTouch.GigaTouchEventArgs;
using static GigaTouch.GigaTouchGlobal;
using System;
using System.Linq;
using System.Threading;
using System.Reflection;

namespace GigaTouch.GTGlobal
{
    // manage the several playlist previews
    public class PlaylistPreviewManager
    {
        #region COSTANTS
        #endregion

        #region VARIABLES
        /// <summary>
        /// Created by the first Init and kept afterwards; later Init calls reuse this instance and
        /// only reset its playlist type and language.
        /// </summary>
        private PlaylistPreviewer playlistPreviewer;
        /// <summary>
        /// Holds the most recently started worker; each PlayPreview call replaces the reference
        /// without doing anything to a previously started thread.
        /// </summary>
        private Thread ppThread;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Reads -1 before Init has created the previewer, and writes made before then are dropped.
        /// Afterwards it passes straight through, so a change shows up in the next event arguments
        /// the running preview builds.
        /// </summary>
        public int LanguageId
        {
            get
            {
                if (playlistPreviewer == null)
                {
                    return -1;
                }
                return playlistPreviewer.LanguageId;
            }
            set
            {
                if (playlistPreviewer != null)
                {
                    playlistPreviewer.LanguageId = value;
                }
            }
        }
        #endregion

        #region METHODS
        public PlaylistPreviewManager()
        {
        }

        // initialize the class
        public RetCodes Init(PlaylistType pPlaylistType, int pLanguageId)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                // init preview
                if (playlistPreviewer == null)
                {
                    playlistPreviewer = new PlaylistPreviewer();
                    // Removing each handler before adding it keeps every handler attached exactly
                    // once, so no event is forwarded twice.
                    playlistPreviewer.PlaylistStepPreviewed -= playlistPreviewer_PlaylistStepPreviewed;
                    playlistPreviewer.RequestPlayStep -= playlistPreviewer_RequestPlayStep;
                    playlistPreviewer.RequestPauseStep -= playlistPreviewer_RequestPauseStep;
                    playlistPreviewer.RequestStopStep -= playlistPreviewer_RequestStopStep;
                    playlistPreviewer.PlaylistPreviewEnded -= playlistPreviewer_PlaylistPreviewEnded;
                    playlistPreviewer.PlaylistStepPreviewed += playlistPreviewer_PlaylistStepPreviewed;
                    playlistPreviewer.RequestPlayStep += playlistPreviewer_RequestPlayStep;
                    playlistPreviewer.RequestPauseStep += playlistPreviewer_RequestPauseStep;
                    playlistPreviewer.RequestStopStep += playlistPreviewer_RequestStopStep;
                    playlistPreviewer.PlaylistPreviewEnded += playlistPreviewer_PlaylistPreviewEnded;
                }
                // Runs on every call, even when the previewer already existed, so a repeated Init
                // switches the playlist type and language used by the next PlayPreview.
                retCode = playlistPreviewer.Init(pPlaylistType, pLanguageId);
            }
            catch (Exception e)
            {
                // Any failure is logged and turned into the return code by WriteException instead
                // of propagating to the caller.
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }
        #endregion

        #region EVENTS
        /// <summary>
        /// The five forwarders below re-raise the previewer's events unchanged, keeping the
        /// previewer as sender rather than this manager.
        /// </summary>
        private void playlistPreviewer_PlaylistPreviewEnded(object sender, EventArgs e)
        {
            PlaylistPreviewEnded(sender, e);
        }

        private void playlistPreviewer_RequestStopStep(object sender, PlaylistStepContentActionEventArgs e)
        {
            RequestStopStep(sender, e);
        }

        private void playlistPreviewer_RequestPauseStep(object sender, PlaylistStepContentActionEventArgs e)
        {
            RequestPauseStep(sender, e);
        }

        private void playlistPreviewer_RequestPlayStep(object sender, PlaylistStepContentActionEventArgs e)
        {
            RequestPlayStep(sender, e);
        }

        private void playlistPreviewer_PlaylistStepPreviewed(object sender, PlaylistStepPreviewedEventArgs e)
        {
            PlaylistStepPreviewed(sender, e);
        }
        #endregion

        #region FUNCTIONS

        // close the class
        public RetCodes Close()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                if (playlistPreviewer != null)
                {
                    // Only sets the stop flag; the worker leaves its loop after its current
                    // one-second sleep and then raises PlaylistPreviewEnded.
                    playlistPreviewer.Close();

                    // Join is called only when the thread already reports Stopped, so Close never
                    // blocks while a worker is still running.
                    if (ppThread != null && ppThread.ThreadState == ThreadState.Stopped)
                    {
                        ppThread.Join();
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }

        // create the thread and start preview
        public RetCodes PlayPreview()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                if (playlistPreviewer != null)
                {
                    // Each call starts a fresh worker running DoWork, which rebuilds the step
                    // thresholds from the current package and restarts at step 0.
                    ppThread = new Thread(playlistPreviewer.DoWork);
                    // The thread name is the executing assembly's name followed by a fixed suffix.
                    ppThread.Name = Assembly.GetExecutingAssembly().GetName().Name + "_PlaylistPreview";
                    ppThread.Start();
                    // Spins until the thread reports alive, so this method returns only after the
                    // worker has actually begun.
                    do { } while (!ppThread.IsAlive);
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }

        public RetCodes PausePreview()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                if (playlistPreviewer != null)
                {
                    // Each call flips the flag, so a second call resumes; the previewer's setter
                    // also raises RequestPauseStep on this caller's thread every time.
                    playlistPreviewer.PausePreview = !playlistPreviewer.PausePreview;
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }

        public RetCodes StopPreview()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                if (playlistPreviewer != null)
                {
                    // The setter raises RequestStopStep for the current step on the caller's
                    // thread; the worker loop exits at its next check.
                    playlistPreviewer.StopPreview = true;
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }

        public RetCodes NotifyMediaEnded()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                if (playlistPreviewer != null)
                {
                    // Read by the next tick. On a timed step it replays the current content, and
                    // on a wait-for-end step it advances to the next step.
                    playlistPreviewer.MediaEnded = true;
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }
        #endregion

        #region EVENTS HANDLERS
        /// <summary>
        /// Each On raiser copies the delegate to a local before the null check, so an unsubscribe
        /// on another thread between the check and the call cannot lead to a null invocation;
        /// subscriber exceptions are logged and swallowed.
        /// </summary>
        internal event EventHandler<PlaylistStepPreviewedEventArgs> PlaylistStepPreviewed;
        internal virtual void OnPlaylistStepPreviewed(PlaylistStepPreviewedEventArgs e)
        {
            try
            {
                EventHandler<PlaylistStepPreviewedEventArgs> handler = PlaylistStepPreviewed;

                if (handler != null)
                {
                    handler(this, e);
                }
            }

            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        internal event EventHandler<PlaylistStepContentActionEventArgs> RequestPlayStep;
        internal virtual void OnRequestPlayStep(PlaylistStepContentActionEventArgs e)
        {
            try
            {
                EventHandler<PlaylistStepContentActionEventArgs> handler = RequestPlayStep;

                if (handler != null)
                {
                    handler(this, e);
                }
            }

            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        internal event EventHandler<PlaylistStepContentActionEventArgs> RequestPauseStep;
        internal virtual void OnRequestPauseStep(PlaylistStepContentActionEventArgs e)
        {
            try
            {
                EventHandler<PlaylistStepContentActionEventArgs> handler = RequestPauseStep;

                if (handler != null)
                {
                    handler(this, e);
                }
            }

            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        internal event EventHandler<PlaylistStepContentActionEventArgs> RequestStopStep;
        internal virtual void OnRequestStopStep(PlaylistStepContentActionEventArgs e)
        {
            try
            {
                EventHandler<PlaylistStepContentActionEventArgs> handler = RequestStopStep;

                if (handler != null)
                {
                    handler(this, e);
                }
            }

            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        internal event EventHandler<EventArgs> PlaylistPreviewEnded;
        /// <summary>
        /// Despite its name, this overload raises PlaylistPreviewEnded with plain EventArgs.
        /// </summary>
        internal virtual void OnPlaylistStepPreviewed(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = PlaylistPreviewEnded;

                if (handler != null)
                {
                    handler(this, e);
                }
            }

            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

    }
}
