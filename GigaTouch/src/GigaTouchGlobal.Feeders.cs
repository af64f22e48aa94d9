/*
 * Keeps three editor-wide simulations in static state: a rotating list of news headlines for RSS
 * labels, a one-second clock tick for date-time objects, and a playlist preview. Each section
 * pairs a manager held in a static field with a list of registered screen objects, and the static
 * Init, Begin, Suspende and Dispose methods create, start, stop and drop that manager. The RSS and
 * clock managers run on System.Threading.Timer callbacks, so their events arrive on thread-pool
 * threads. Init must come before Begin, because Begin does nothing while the manager is null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Xml;

using GigaTouch.GTGlobal;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch
{
    /// <summary>
    /// The simulations of the screen editor: news of the RSS labels and clock of the date-time
    /// objects, and the preview of the playlists.
    /// </summary>
    public static partial class GigaTouchGlobal
    {
        #region "RSS news"
        /// <summary>
        /// Feeds the RSS labels of the screen being edited: online it downloads the feed every
        /// FeedTimeout seconds, offline it uses the package's offline messages; in both cases it
        /// moves to the next news every ItemTimeout seconds and raises RssItemRefresh.
        /// </summary>
        public class RssFeeder : IDisposable
        {
            /// <summary>
            /// Replaced wholesale by Init; ReFeed and Start read the mode, url, timeouts and
            /// offline messages from it.
            /// </summary>
            private RssFeedSettings settings;
            private List<string> news = new List<string>();
            /// <summary>
            /// Stays -1 whenever news is empty, otherwise lies in 0..news.Count-1; read and written
            /// only under sync, because timer callbacks change it.
            /// </summary>
            private int newsIndex = -1;
            private Timer feedTimer = null;
            private Timer itemTimer = null;
            /// <summary>
            /// Guards news and newsIndex together, so a reader never pairs an index with a list it
            /// does not belong to.
            /// </summary>
            private readonly object sync = new object();

            public event EventHandler<EventArgs> RssItemRefresh;

            public List<string> OfflineMessages
            {
                get { return settings.OfflineMessages; }
                // Changes only the settings; the shown news list keeps its old items until the
                // next ReFeed reads the new messages.
                set { settings.OfflineMessages = value; }
            }

            public string CurrentNews
            {
                // The bounds check makes an empty list or index -1 yield an empty string instead
                // of throwing.
                get { lock (sync) { return (newsIndex >= 0 && newsIndex < news.Count) ? news[newsIndex] : ""; } }
            }

            public RssFeeder(RssFeedSettings pSettings)
            {
                settings = new RssFeedSettings(pSettings);
            }

            /// <summary>
            /// A feeder read on request (the settings' test buttons): Init, GetFeed, then
            /// FirstNewsString and NextNewsString, and Close.
            /// </summary>
            public RssFeeder()
            {
                settings = new RssFeedSettings();
            }

            public RetCodes Init(RssFeedSettings pSettings)
            {
                settings = new RssFeedSettings(pSettings);
                return RetCodes.Ok;
            }

            public RetCodes GetFeed()
            {
                return ReFeed();
            }

            public string FirstNewsString
            {
                // Resetting and reading take the lock separately, so a timer tick in between can
                // move the index before CurrentNews reads it.
                get { lock (sync) { newsIndex = (news.Count > 0) ? 0 : -1; } return CurrentNews; }
            }

            /// <summary>
            /// Moves to the next news, back to the first after the last one.
            /// </summary>
            public string NextNewsString
            {
                // Also raises RssItemRefresh; with three news and index 2, NextItem gives (2+1)%3
                // = 0.
                get { NextItem(); return CurrentNews; }
            }

            public void Close()
            {
                Stop();
            }

            public RetCodes Start()
            {
                RetCodes ret = RetCodes.Ok;
                try
                {
                    // Stopping first means a second Start never leaves the old timers running
                    // beside the new ones.
                    Stop();
                    // In Disabled mode no timers are created, so the news stays whatever was last
                    // loaded.
                    if (settings.Mode != RssFeedMode.Disabled)
                    {
                        // Feeding runs on timer threads; the receivers re-post on their own thread.
                        feedTimer = new Timer(delegate { ReFeed(); }, null, 0, Math.Max(1, settings.FeedTimeout) * 1000);
                        // Math.Max turns a zero or negative timeout into one second. The item
                        // timer first fires after a full ItemTimeout, while the feed timer fires
                        // at once, so the first headline stays shown for a whole period.
                        itemTimer = new Timer(delegate { NextItem(); }, null, Math.Max(1, settings.ItemTimeout) * 1000, Math.Max(1, settings.ItemTimeout) * 1000);
                    }
                }
                catch (Exception ex)
                {
                    ret = WriteException(ex);
                }
                return ret;
            }

            public void Stop()
            {
                if (feedTimer != null) { feedTimer.Dispose(); feedTimer = null; }
                if (itemTimer != null) { itemTimer.Dispose(); itemTimer = null; }
            }

            /// <summary>
            /// Reloads the news: from the feed when online (the offline messages when the feed
            /// can't be read), from the offline messages otherwise.
            /// </summary>
            public RetCodes ReFeed()
            {
                RetCodes ret = RetCodes.Ok;
                List<string> items = new List<string>();
                try
                {
                    // Any other mode, or an empty url, skips the download and goes straight to the
                    // offline messages.
                    if (settings.Mode == RssFeedMode.Online && !String.IsNullOrEmpty(settings.Url))
                    {
                        try
                        {
                            XmlDocument doc = new XmlDocument();
                            using (WebClient client = new WebClient())
                            {
                                // The whole feed is read as one string and parsed; a network or
                                // XML error lands in the catch below.
                                doc.LoadXml(client.DownloadString(settings.Url));
                            }
                            // Matches the title of every item element anywhere in the document, in
                            // document order; an item without a title adds nothing.
                            foreach (XmlNode title in doc.SelectNodes("//item/title"))
                            {
                                items.Add(title.InnerText);
                            }
                        }
                        catch (Exception ex)
                        {
                            WriteException(ex);
                            // The failure is reported, but the method goes on to the offline
                            // fallback, so the labels still receive text.
                            ret = RetCodes.ConnectionProblem;
                        }
                    }
                    // The fallback also covers a feed that was read but had no item titles; a null
                    // OfflineMessages leaves the list empty.
                    if (items.Count == 0 && settings.OfflineMessages != null)
                    {
                        items.AddRange(settings.OfflineMessages);
                    }
                    lock (sync)
                    {
                        // A fresh list is swapped in rather than the old one being edited, so
                        // readers see either the whole old list or the whole new one; the index
                        // restarts at the first item.
                        news = items;
                        newsIndex = (news.Count > 0) ? 0 : -1;
                    }
                    // Raised after the lock is released, so handlers never run while sync is held.
                    OnRssItemRefresh();
                }
                catch (Exception ex)
                {
                    ret = WriteException(ex);
                }
                return ret;
            }

            private void NextItem()
            {
                lock (sync)
                {
                    // Wraps to 0 after the last item; an empty list keeps the index at -1.
                    newsIndex = (news.Count > 0) ? (newsIndex + 1) % news.Count : -1;
                }
                OnRssItemRefresh();
            }

            private void OnRssItemRefresh()
            {
                try
                {
                    // Copying the delegate first means a handler removed between the check and the
                    // call cannot cause a null invocation.
                    EventHandler<EventArgs> handler = RssItemRefresh;
                    if (handler != null) handler(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    // Handler exceptions are logged and swallowed, because an unhandled exception
                    // on a timer thread would end the process.
                    WriteException(ex);
                }
            }

            public void Dispose()
            {
                Stop();
            }
        }

        /// <summary>
        /// The single feeder behind CurrentRssNewsString; null until InitRssFeeder runs.
        /// </summary>
        public static RssFeeder rssManager = null;
        /// <summary>
        /// The RSS labels of the screen being edited; null while none was created.
        /// </summary>
        public static List<StateMachineObjectDefinition> RssLabels = null;

        public static string CurrentRssNewsString
        {
            // Empty while no feeder exists.
            get { return (rssManager != null) ? rssManager.CurrentNews : ""; }
        }

        public static RetCodes InitRssFeeder(RssFeedSettings pSettings)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                // Disposing the old feeder stops its timers and also clears RssLabels, so labels
                // have to be added after Init.
                DisposeRssFeeder();
                rssManager = new RssFeeder(pSettings);
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        public static RetCodes BeginFeeding()
        {
            RetCodes ret = RetCodes.Ok;
            // Creates the list even when no label was added, so readers can iterate it after
            // feeding begins.
            if (RssLabels == null) RssLabels = new List<StateMachineObjectDefinition>();
            // Returns Ok without starting anything when InitRssFeeder was never called.
            if (rssManager != null) ret = rssManager.Start();
            return ret;
        }

        public static RetCodes ReFeed()
        {
            return (rssManager != null) ? rssManager.ReFeed() : RetCodes.Ok;
        }

        public static void SuspendeFeeding()
        {
            // Stops the timers but keeps the feeder and labels, so BeginFeeding restarts with the
            // same settings.
            if (rssManager != null) rssManager.Stop();
        }

        public static void AddRssLabel(StateMachineObjectDefinition pLabel)
        {
            if (RssLabels == null) RssLabels = new List<StateMachineObjectDefinition>();
            RssLabels.Add(pLabel);
        }

        public static void ResetRssLabels()
        {
            // AddRssLabel recreates the list on the next add.
            RssLabels = null;
        }

        public static RetCodes DisposeRssFeeder()
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                if (rssManager != null)
                {
                    rssManager.Dispose();
                    rssManager = null;
                }
                // The labels are cleared even when no feeder existed.
                RssLabels = null;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }
        #endregion

        #region "Date and time"
        /// <summary>
        /// Raises DateTimeRefresh every second, so the date-time objects of the screen being
        /// edited show the running clock.
        /// </summary>
        public class DateTimer : IDisposable
        {
            private Timer timer = null;

            public event EventHandler<EventArgs> DateTimeRefresh;

            public void Start()
            {
                Stop();
                // A due time of 0 makes the first tick immediate, then one follows every 1000 ms.
                timer = new Timer(delegate { OnDateTimeRefresh(); }, null, 0, 1000);
            }

            public void Stop()
            {
                if (timer != null) { timer.Dispose(); timer = null; }
            }

            private void OnDateTimeRefresh()
            {
                try
                {
                    EventHandler<EventArgs> handler = DateTimeRefresh;
                    if (handler != null) handler(this, EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    WriteException(ex);
                }
            }

            public void Dispose()
            {
                Stop();
            }
        }

        public static DateTimer dtmManager = null;
        /// <summary>
        /// The date-time objects of the screen being edited; null while none was added.
        /// </summary>
        public static List<StateMachineObjectDefinition> DateTimes = null;

        public static DateTime CurrentDateTime
        {
            // Read fresh on each access; the timer only signals when receivers should read it
            // again.
            get { return DateTime.Now; }
        }

        public static RetCodes InitDateTimer()
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                // As with the RSS feeder, disposing first also clears DateTimes.
                DisposeDateTimer();
                dtmManager = new DateTimer();
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        public static RetCodes BeginTiming()
        {
            if (DateTimes == null) DateTimes = new List<StateMachineObjectDefinition>();
            if (dtmManager != null) dtmManager.Start();
            // Always Ok, even when no timer exists to start.
            return RetCodes.Ok;
        }

        public static void SuspendeTiming()
        {
            if (dtmManager != null) dtmManager.Stop();
        }

        public static void AddDateTime(StateMachineObjectDefinition pDateTime)
        {
            if (DateTimes == null) DateTimes = new List<StateMachineObjectDefinition>();
            DateTimes.Add(pDateTime);
        }

        public static void ResetDateTimes()
        {
            DateTimes = null;
        }

        public static RetCodes DisposeDateTimer()
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                if (dtmManager != null)
                {
                    dtmManager.Dispose();
                    dtmManager = null;
                }
                DateTimes = null;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }
        #endregion

        #region "Playlist preview"
        /// <summary>
        /// Created on the first Init and reused by later ones.
        /// </summary>
        private static PlaylistPreviewManager playlistPreviewManager = null;

        // The editor subscribes before the manager exists: the manager's events are relayed.
        public static event EventHandler<PlaylistStepPreviewedEventArgs> PlaylistStepPreviewed;
        public static event EventHandler<PlaylistStepContentActionEventArgs> RequestPlayStep;
        public static event EventHandler<PlaylistStepContentActionEventArgs> RequestPauseStep;
        public static event EventHandler<PlaylistStepContentActionEventArgs> RequestStopStep;
        public static event EventHandler<EventArgs> PlaylistPreviewEnded;

        public static RetCodes InitPlaylistPreviewManager(GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, int pLanguageId)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                // The relays are wired only when the manager is created, so repeated Init calls
                // never subscribe twice and never duplicate events.
                if (playlistPreviewManager == null)
                {
                    playlistPreviewManager = new PlaylistPreviewManager();
                    // Each relay reads the static event when it fires, so subscribers added after
                    // Init are still reached; the manager's sender is passed through unchanged.
                    playlistPreviewManager.PlaylistStepPreviewed += (s, e) => { EventHandler<PlaylistStepPreviewedEventArgs> h = PlaylistStepPreviewed; if (h != null) h(s, e); };
                    playlistPreviewManager.RequestPlayStep += (s, e) => { EventHandler<PlaylistStepContentActionEventArgs> h = RequestPlayStep; if (h != null) h(s, e); };
                    playlistPreviewManager.RequestPauseStep += (s, e) => { EventHandler<PlaylistStepContentActionEventArgs> h = RequestPauseStep; if (h != null) h(s, e); };
                    playlistPreviewManager.RequestStopStep += (s, e) => { EventHandler<PlaylistStepContentActionEventArgs> h = RequestStopStep; if (h != null) h(s, e); };
                    playlistPreviewManager.PlaylistPreviewEnded += (s, e) => { EventHandler<EventArgs> h = PlaylistPreviewEnded; if (h != null) h(s, e); };
                }
                // Runs on every call, for a new manager or an existing one.
                ret = playlistPreviewManager.Init(pPlaylistType, pLanguageId);
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        public static RetCodes PlayPlaylistPreview()
        {
            // Without a manager, playing reports NotImplemented, while pause, stop and media-ended
            // report Ok.
            return (playlistPreviewManager != null) ? playlistPreviewManager.PlayPreview() : RetCodes.NotImplemented;
        }

        public static RetCodes PausePlaylistPreview()
        {
            return (playlistPreviewManager != null) ? playlistPreviewManager.PausePreview() : RetCodes.Ok;
        }

        public static RetCodes StopPlaylistPreview()
        {
            return (playlistPreviewManager != null) ? playlistPreviewManager.StopPreview() : RetCodes.Ok;
        }

        public static RetCodes NotifyMediaEnded()
        {
            return (playlistPreviewManager != null) ? playlistPreviewManager.NotifyMediaEnded() : RetCodes.Ok;
        }

        public static RetCodes SetPlaylistPreviewLanguage(int pLanguageId)
        {
            // Ignored when no manager exists.
            if (playlistPreviewManager != null) playlistPreviewManager.LanguageId = pLanguageId;
            return RetCodes.Ok;
        }

        public static void DisposePlaylistPreviewManager()
        {
            if (playlistPreviewManager != null)
            {
                // After Close the field is cleared, so the next Init builds a fresh manager and
                // wires its relays again.
                playlistPreviewManager.Close();
                playlistPreviewManager = null;
            }
        }
        #endregion
    }
}
