/*
 * Drives one playlist preview as a once-per-second tick loop meant to run on its own thread.
 * DoWork first turns the playlist's steps into a list of cumulative end times in seconds, or a -1
 * marker for steps that end only when the media reports it. It then announces and plays step 0 and
 * calls PreviewerTick every second until the stop flag is set. Each tick compares a seconds
 * counter with the current step's threshold, or waits for MediaEnded. On a step change it raises
 * RequestStopStep, PlaylistStepPreviewed and RequestPlayStep in that order. The pause, stop and
 * media-ended flags are volatile because other threads set them while the loop reads them.
 */
using static GigaTouch.Editors.editorPlaylists;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.XmlConversion;
using static GigaTouch.GigaTouchGlobal;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GigaTouch.GTGlobal
{
    // manage the flow of a preview
    public class PlaylistPreviewer
    {
        #region COSTANTS
        private const int NoContentDuration = 1; // seconds
        /// <summary>
        /// Sentinel used both as a step's ContentDuration and as a threshold entry; a threshold
        /// with this value advances only when MediaEnded is set, never by time.
        /// </summary>
        private const int WaitEndOfContentDuration = -1; // seconds
        #endregion

        #region VARIABLES
        private PlaylistType playlistType;
        /// <summary>
        /// Seconds elapsed since DoWork started, not counting paused ticks or wait-for-end steps; a
        /// timed step changes only when this equals its threshold exactly.
        /// </summary>
        private int timeCounter;
        /// <summary>
        /// Index of the step being previewed; every raised event carries it, and once it is no
        /// longer below the threshold count the preview ends.
        /// </summary>
        private int stepIndex;
        /// <summary>
        /// Cumulative end second of each step, indexed like the steps, or -1 for a step that waits
        /// for its media to end.
        /// </summary>
        private List<int> tresholds;
        private volatile bool pausePreviewer;
        private volatile bool stopPreviewer;
        private volatile bool mediaEnded;
        #endregion

        #region PROPERTIES
        private int languageId = -1;
        public int LanguageId
        {
            get
            {
                return languageId;
            }
            set
            {
                languageId = value;
            }
        }

        public bool StopPreview
        {
            get { return this.stopPreviewer; }
            set
            {
                // Any assignment, true or false, raises RequestStopStep for the current step on
                // the setter's thread.
                this.stopPreviewer = value; RequestStopStep(this, new PlaylistStepContentActionEventArgs(stepIndex, languageId));
            }
        }

        public bool PausePreview
        {
            get { return this.pausePreviewer; }
            // Every assignment raises RequestPauseStep, even when the value does not change; while
            // true, ticks stop advancing timeCounter.
            set { this.pausePreviewer = value; RequestPauseStep(this, new PlaylistStepContentActionEventArgs(stepIndex, languageId)); }
        }

        public bool MediaEnded
        {
            get { return mediaEnded; }
            // Plain flag with no event; PreviewerTick reads it and clears it.
            set { mediaEnded = value; }
        }
        #endregion

        #region METHODS
        public PlaylistPreviewer()
        {
        }

        // initialize the class
        public RetCodes Init(PlaylistType pPlaylistType, int pLanguageId)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                // Only stores settings; the thresholds are built later in DoWork, so the playlist
                // is read from the package when the preview starts.
                playlistType = pPlaylistType;
                languageId = pLanguageId;
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }

        // close the class
        public RetCodes Close()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                // Only requests the stop; DoWork's loop ends after its current sleep.
                stopPreviewer = true;
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }

        // manage the flow of the preview
        public void DoWork()
        {
            RetCodes retCode = RetCodes.Ok;
            int buffer = 0;
            XmlPlaylists_Playlist playlist = null;

            try
            {
                // Resetting all run state here lets the same instance run again after an earlier
                // preview stopped.
                stopPreviewer = false;
                pausePreviewer = false;
                stepIndex = 0;
                timeCounter = 0;
                tresholds = new List<int>();
                // create the time thresholds for media change
                playlist = GigaTouchGlobal.CurrentPackage.MMI.GetPlaylist(playlistType);
                // With no playlist the thresholds stay empty, so the first tick finds no step 0
                // and stops the preview at once.
                if (playlist != null)
                {
                    if (playlistType == PlaylistType.Standby || playlistType == PlaylistType.Disabled)
                    {
                        if (playlist.Steps != null && playlist.Steps.Steps != null)
                        {
                            for (int i = 0; i < playlist.Steps.Steps.Count; i++)
                            {
                                if (playlist.Steps.Steps[i].ContentDuration == WaitEndOfContentDuration)
                                {
                                    // For these two types a wait-for-end step gets the playlist's
                                    // TimeLimit instead, so it still has a time bound.
                                    buffer += playlist.TimeLimit;
                                    this.tresholds.Add(buffer);
                                }
                                else if (playlist.Steps.Steps[i].ContentDuration == 0)
                                {
                                    if (playlist.Steps.Steps[i].ContentType == MediaType.Picture)
                                    {
                                        // A picture with no duration is shown for 7 seconds;
                                        // durations 5, 0 (picture) and -1 with TimeLimit 10 give
                                        // thresholds 5, 12 and 22.
                                        buffer += 7;
                                        this.tresholds.Add(buffer);
                                    }
                                    else
                                    {
                                        // Non-picture content with no duration waits for
                                        // MediaEnded and leaves buffer unchanged, so the following
                                        // step's threshold continues from the previous end time.
                                        tresholds.Add(WaitEndOfContentDuration);
                                    }
                                }
                                else
                                {
                                    buffer += playlist.Steps.Steps[i].ContentDuration;
                                    tresholds.Add(buffer);
                                }
                            }
                        }
                    }
                    else if (playlistType == PlaylistType.Direct)
                    {
                        if (playlist.SelectionSteps != null && playlist.SelectionSteps.Steps != null)
                        {
                            for (int i = 0; i < playlist.SelectionSteps.Steps.Count; i++)
                            {
                                // Direct previews count SelectionSteps and give each step a fixed
                                // duration from user config; a duration of 4 with three steps
                                // gives thresholds 4, 8 and 12.
                                buffer += Program.UserConfig.DispensingPlaylistStepDuration;
                                this.tresholds.Add(buffer);
                            }
                        }
                    }
                    else
                    {
                        // Any other playlist type times the normal Steps with the same configured
                        // per-step duration.
                        if (playlist.Steps != null && playlist.Steps.Steps != null)
                        {
                            for (int i = 0; i < playlist.Steps.Steps.Count; i++)
                            {
                                buffer += Program.UserConfig.DispensingPlaylistStepDuration;
                                tresholds.Add(buffer);
                            }
                        }
                    }
                }

                // start the playlist
                mediaEnded = false;
                // Step 0 is announced and started before the first tick, so that tick already
                // counts its first second.
                this.PlaylistStepPreviewed(this, new PlaylistStepPreviewedEventArgs(playlistType, stepIndex, languageId));
                this.RequestPlayStep(this, new PlaylistStepContentActionEventArgs(stepIndex, languageId));
                while (!stopPreviewer)
                {
                    if (!stopPreviewer)
                    {
                        retCode = PreviewerTick();
                    }

                    if (retCode != RetCodes.Ok)
                    {
                        // Going through the property raises RequestStopStep as well as setting the
                        // flag, so the loop ends after this sleep.
                        StopPreview = true;
                    }

                    // One tick per second is what makes the thresholds and timeCounter mean
                    // seconds.
                    System.Threading.Thread.Sleep(1000);
                }
                // Raised on the worker thread after the loop ends, whether through Close,
                // StopPreview or running past the last step.
                PlaylistPreviewEnded(this, new EventArgs());
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
        }

        // manage time tick and conditions
        private RetCodes PreviewerTick()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                if (tresholds != null)
                {
                    // When stepIndex has passed the last threshold, the else branch below ends the
                    // preview.
                    if (tresholds.Count > stepIndex)
                    {
                        // wait local
                        if (tresholds[stepIndex] != WaitEndOfContentDuration)
                        {
                            // With thresholds 5 and 12, the counter reaches 5 on the sixth tick,
                            // the preview moves to step 1 and the counter goes on at 6, so step 1
                            // runs until the tick where the counter equals 12.
                            if (timeCounter == tresholds[stepIndex])
                            {
                                this.RequestStopStep(this, new PlaylistStepContentActionEventArgs(stepIndex, languageId));

                                stepIndex++;
                                this.PlaylistStepPreviewed(this, new PlaylistStepPreviewedEventArgs(playlistType, stepIndex, languageId));
                                mediaEnded = false;
                                // Pumps pending Windows messages between announcing the new step
                                // and asking for it to play.
                                Application.DoEvents();
                                this.RequestPlayStep(this, new PlaylistStepContentActionEventArgs(stepIndex, languageId));
                            }
                            else if (mediaEnded)
                            {
                                // Media that ends before its time is up is played again as the
                                // same step instead of advancing.
                                mediaEnded = false;
                                this.RequestPlayStep(this, new PlaylistStepContentActionEventArgs(stepIndex, languageId));
                            }
                            // Paused ticks leave the counter unchanged, so the current step keeps
                            // its remaining time.
                            if (!pausePreviewer)
                            {
                                timeCounter++;
                            }
                        }
                        // wait remote
                        else
                        {
                            // Wait-for-end step: the counter is not advanced in this branch, so
                            // time spent waiting does not count toward later thresholds.
                            if (mediaEnded)
                            {
                                this.RequestStopStep(this, new PlaylistStepContentActionEventArgs(stepIndex, languageId));

                                stepIndex++;
                                this.PlaylistStepPreviewed(this, new PlaylistStepPreviewedEventArgs(playlistType, stepIndex, languageId));
                                mediaEnded = false;
                                Application.DoEvents();
                                this.RequestPlayStep(this, new PlaylistStepContentActionEventArgs(stepIndex, languageId));
                            }
                        }
                    }
                    else
                    {
                        // Stops content at the out-of-range index and sets the field directly, so
                        // the StopPreview setter does not raise a second RequestStopStep.
                        this.RequestStopStep(this, new PlaylistStepContentActionEventArgs(stepIndex, languageId));
                        stopPreviewer = true;
                    }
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
        /// Each raiser copies the delegate to a local before the null check, so a concurrent
        /// unsubscribe cannot cause a null invocation; subscriber exceptions are logged and
        /// swallowed.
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
