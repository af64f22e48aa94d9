/*
 * Settings panel that shows the current package's MMI details, SD card and flash usage maps, the
 * RSS feed options and the Ethernet table. Init fills the controls from
 * GigaTouchGlobal.CurrentPackage and Program.NetworkConfig while the initializing flag keeps every
 * change handler idle. After that, edits to the customer version and RSS controls go only into the
 * working copies tmpCustomerVersion and tmpRssSettings. ApplySettings compares those copies with
 * the package, writes back what differs, restarts or suspends the global RSS feeder and saves the
 * network table, and its out flags tell the caller whether the RSS preview and the globals need
 * refreshing. The offline-messages button works differently: it edits and saves the package's
 * messages at once, then raises RssOfflineMessagesChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

namespace GigaTouch.Editors
{
    public partial class editorSettings : editorGeneric
    {
        #region CONSTANTS

        /// <summary>
        /// Feed refresh bounds in seconds. Init pushes them into trkRssFeedTimeout and its min and
        /// max labels, and txtRssFeedTimeout_ValueChanged stores only typed values in 10..900
        /// inclusive.
        /// </summary>
        private const int minFeedTimeout = 10;
        private const int maxFeedTimeout = 900;

        /// <summary>
        /// Item refresh bounds in seconds, 3..100 inclusive. They are used the same way by
        /// trkRssItemTimeout and txtRssItemTimeout_ValueChanged.
        /// </summary>
        private const int minItemTimeout = 3;
        private const int maxItemTimeout = 100;

        #endregion

        #region VARIABLES

        /// <summary>
        /// Starts true, so events raised while InitializeComponent and Init set control values are
        /// ignored by every handler below. Init and ApplySettings raise it while they run and lower
        /// it at the end, even after a caught exception.
        /// </summary>
        private bool initializing = true;
        /// <summary>
        /// Working copy of the RSS settings that the handlers edit and ApplySettings compares with
        /// the package. It is null when the package has no RSS feed; then grpRss is hidden and
        /// ApplySettings skips the whole RSS step.
        /// </summary>
        private RssFeedSettings tmpRssSettings;
        /// <summary>
        /// Working copy of the customer version. Init seeds it and the text box handler updates it;
        /// ApplySettings writes it to the package only when it differs.
        /// </summary>
        private string tmpCustomerVersion = "";
        /// <summary>
        /// Copied from Program.NetworkConfig by Init and written back to it by ApplySettings just
        /// before the Ethernet table is saved. The 5 below only holds until Init runs.
        /// </summary>
        private int networkActiveIndex;
        private int networkRetries = 5;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Raised once the offline messages edited in the popup have been saved.
        /// </summary>
        public event EventHandler<EventArgs> RssOfflineMessagesChanged;

        /// <summary>
        /// Status images loaded from the project resources once per type and shared by all
        /// instances.
        /// </summary>
        private static Image ConnectionStatus_Unknown = Properties.Resources.ConnectionStatus_Unknown;
        private static Image ConnectionStatus_Ok = Properties.Resources.ConnectionStatus_Ok;
        private static Image ConnectionStatus_Error = Properties.Resources.ConnectionStatus_Error;
        private static Image ConnectionStatus_Warning = Properties.Resources.ConnectionStatus_Warning;

        public bool pNeedToRefreshPreview_Rss { get; set; }

        #endregion

        #region CONSTRUCTORS

        public editorSettings()
        {
            // Only builds the controls; they hold designer placeholder text until Init fills them.
            InitializeComponent();
        }

        #endregion

        #region METHODS

        #region INIT MANAGEMENT

        /// <summary>
        /// Each stage runs only while retCode is still Ok, so a memory-map failure leaves the RSS
        /// and network sections unfilled. With no package loaded, only Clear and InitTextes run and
        /// Ok is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Must be set before Clear. Clear and the assignments below change control values
                // and fire their ValueChanged handlers, which would otherwise write into
                // tmpRssSettings while it is null or still holds the previous package's values.
                initializing = true;

                Clear();

                // Must run after Clear, which blanks several RSS titles and units that InitTextes
                // sets again. Swapping the two calls would leave those labels empty.
                InitTextes();

                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    // The text box handler is muted during Init, so this line alone seeds the
                    // value ApplySettings compares against.
                    tmpCustomerVersion = GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion;

                    this.lblMMINameValue.Text = GigaTouchGlobal.CurrentPackage.Name;
                    this.lblMMIMachineTypeValue.Text = GigaTouchGlobal.CurrentPackage.MMI.MachineType.ToString();
                    this.lblMMIModelValue.Text = GigaTouchGlobal.CurrentPackage.MMI.MMIModel.ToString();

                    // A null version is shown as the localized word for unknown rather than as
                    // empty text.
                    if (GigaTouchGlobal.CurrentPackage.MMI.MachineVersion != null)
                    {
                        this.lblMMIMachineVersionValue.Text = GigaTouchGlobal.CurrentPackage.MMI.MachineVersion.ToString();
                    }
                    else
                    {
                        this.lblMMIMachineVersionValue.Text = Localization.LocalizationManager.GetString("Unknown");
                    }

                    if (GigaTouchGlobal.CurrentPackage.MMI.StructureVersion != null)
                    {
                        this.lblMMIStructureVersionValue.Text = GigaTouchGlobal.CurrentPackage.MMI.StructureVersion.ToString();
                    }
                    else
                    {
                        this.lblMMIStructureVersionValue.Text = Localization.LocalizationManager.GetString("Unknown");
                    }

                    this.txtMMICustomerVersionValue.Text = GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion;

                    retCode = InitMemoryMaps();

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (GigaTouchGlobal.CurrentPackage.MMI.HasRssFeed)
                        {
                            this.grpRss.Visible = true;

                            // Built from the package's stored values; user edits change only this
                            // object until ApplySettings copies them back.
                            tmpRssSettings = new RssFeedSettings(GigaTouchGlobal.CurrentPackage.MMI.RssUrl,
                                GigaTouchGlobal.CurrentPackage.MMI.RssFeedRefreshTimeSec, GigaTouchGlobal.CurrentPackage.MMI.RssItemRefreshTimeSec,
                                GigaTouchGlobal.CurrentPackage.MMI.RssFeedEnabled, GigaTouchGlobal.CurrentPackage.MMI.RssOfflineMessages);

                            // The offline-messages button is enabled only when the settings carry
                            // offline messages.
                            cmdChangeOfflineMessages.Enabled = tmpRssSettings.OfflineMessages != null;

                            // The bounds are set before the stored times are assigned below, so
                            // those values are checked against 10..900 and 3..100. The min and max
                            // labels show the same numbers.
                            trkRssFeedTimeout.MinValue = minFeedTimeout;
                            lblRssMinFeedTimeout.Text = minFeedTimeout.ToString();
                            trkRssFeedTimeout.MaxValue = maxFeedTimeout;
                            lblRssMaxFeedTimeout.Text = maxFeedTimeout.ToString();

                            trkRssItemTimeout.MinValue = minItemTimeout;
                            lblRssMinItemTimeout.Text = minItemTimeout.ToString();
                            trkRssItemTimeout.MaxValue = maxItemTimeout;
                            lblRssMaxItemTimeout.Text = maxItemTimeout.ToString();

                            // Maps the mode to the option index: Disabled 0, Offline 1, Online 2.
                            // This is the same order as the designer's value list and the reverse
                            // of optRssFeedMode_ValueChanged. Any other mode keeps index 0, which
                            // Clear set.
                            switch (GigaTouchGlobal.CurrentPackage.MMI.RssFeedEnabled)
                            {
                                case GigaTouchGlobal.RssFeedMode.Disabled:
                                    optRssFeedMode.CheckedIndex = 0;
                                    break;
                                case GigaTouchGlobal.RssFeedMode.Offline:
                                    optRssFeedMode.CheckedIndex = 1;
                                    break;
                                case GigaTouchGlobal.RssFeedMode.Online:
                                    optRssFeedMode.CheckedIndex = 2;
                                    break;
                            }

                            // The text box and the trackbar are both set from the package. For
                            // example, a stored feed time of 60 gives the text "60" and a trackbar
                            // at 60.
                            this.txtRssUrlValue.Text = GigaTouchGlobal.CurrentPackage.MMI.RssUrl;
                            this.txtRssFeedTimeout.Text = GigaTouchGlobal.CurrentPackage.MMI.RssFeedRefreshTimeSec.ToString();
                            trkRssFeedTimeout.Value = GigaTouchGlobal.CurrentPackage.MMI.RssFeedRefreshTimeSec;
                            this.txtRssItemTimeout.Text = GigaTouchGlobal.CurrentPackage.MMI.RssItemRefreshTimeSec.ToString();
                            trkRssItemTimeout.Value = GigaTouchGlobal.CurrentPackage.MMI.RssItemRefreshTimeSec;
                        }
                        else
                        {
                            this.grpRss.Visible = false;
                            tmpRssSettings = null;
                        }
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Network values are copied only after the memory maps and RSS section
                        // succeeded.
                        networkRetries = Program.NetworkConfig.Retries;
                        networkActiveIndex = Program.NetworkConfig.SelectedConfigurationIndex;

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Loads the Ethernet table in its general-settings layout; its return
                            // code becomes Init's result.
                            retCode = ethernetConfigurationTable1.Init(ConfigurationFile.EthernetConfigurationTable.NetworkTablePosition.GeneralSettings);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are turned into a return code. Execution continues below, so
                // initializing is still cleared.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            initializing = false;
            
            return retCode;
        }

        /// <summary>
        /// Builds the SD card and flash usage maps from the files of the review package. For each
        /// group it sums the bytes of files stored under the area's base path, excluding
        /// Global.xml, and each group with a positive total becomes a coloured item. An area whose
        /// groups contribute nothing has its map hidden. It reads CurrentPackage without a null
        /// check, and Init calls it only after checking the package.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitMemoryMaps()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            long curElementSize = 0;
            MemoryArea memArea = null;
            MemoryItem memItem = null;

            try
            {
                // A size of zero or less skips the SD area. memItem then stays null and the SD map
                // is hidden below.
                if (GigaTouchGlobal.CurrentPackage.SDCardSize > 0)
                {
                    memArea = new MemoryArea(Localization.LocalizationManager.GetString("SDCard"),
                        GigaTouchGlobal.CurrentPackage.SDCardPath, GigaTouchGlobal.CurrentPackage.SDCardSize);

                    // The SD area counts only VisibleGroups, while the flash area below counts all
                    // Groups.
                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage != null && GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups != null)
                    {
                        for (int nGroup = 0; nGroup < GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups.Count; nGroup++)
                        {
                            if (GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[nGroup].Files != null)
                            {
                                // The byte total restarts for each group.
                                curElementSize = 0;

                                for (int nFile = 0; nFile < GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[nGroup].Files.Count; nFile++)
                                {
                                    // Example: two files of 1000 and 500 bytes whose Linux paths
                                    // start with the SD base path, plus one file elsewhere, give
                                    // the group 1500 bytes.
                                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[nGroup].Files[nFile].Name_Original != "Global.xml" &&
                                        GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[nGroup].Files[nFile].Path_Linux_Original.
                                        StartsWith(memArea.BasePath))
                                    {
                                        curElementSize += GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[nGroup].Files[nFile].BytesOnDisk;
                                    }
                                }

                                // Groups with no bytes in this area get no item, so they do not
                                // appear in the map.
                                if (curElementSize > 0)
                                {
                                    // The item carries the group's name and colour, and its size
                                    // is set against the area's total.
                                    memItem = new MemoryItem(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[nGroup].Name,
                                        curElementSize, memArea.TotalValue, GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[nGroup].Color);

                                    memArea.AddOrEditItem(memItem);
                                }
                            }
                        }
                    }
                }

                // memItem is non-null exactly when at least one group added an item to this area.
                if (memItem != null)
                {
                    retCode = memoryMapSD.Init(memArea);
                }
                else
                {
                    memArea = null;
                    memoryMapSD.Visible = false;
                }

                // Reset so the flash area's show-or-hide decision does not see the last SD item.
                memItem = null;

                if (GigaTouchGlobal.CurrentPackage.FlashSize > 0)
                {
                    memArea = new MemoryArea(Localization.LocalizationManager.GetString("FlashMemory"),
                        GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.FlashSize);

                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage != null && GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups != null)
                    {
                        for (int nGroup = 0; nGroup < GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups.Count; nGroup++)
                        {
                            if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[nGroup].Files != null)
                            {
                                curElementSize = 0;

                                for (int nFile = 0; nFile < GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[nGroup].Files.Count; nFile++)
                                {
                                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[nGroup].Files[nFile].Name_Original != "Global.xml" &&
                                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[nGroup].Files[nFile].Path_Linux_Original.
                                        StartsWith(memArea.BasePath))
                                    {
                                        curElementSize += GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[nGroup].Files[nFile].BytesOnDisk;
                                    }
                                }

                                if (curElementSize > 0)
                                {
                                    memItem = new MemoryItem(GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[nGroup].Name,
                                        curElementSize, memArea.TotalValue, GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[nGroup].Color);

                                    memArea.AddOrEditItem(memItem);
                                }
                            }
                        }
                    }
                }

                if (memItem != null)
                {
                    retCode = memoryMapFlash.Init(memArea);
                }
                else
                {
                    memArea = null;
                    memoryMapFlash.Visible = false;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Blanks the MMI values, the RSS titles, the text boxes and the example list, and selects
        /// the first mode. If it is called outside Init, the muted handlers are live: the blank
        /// customer version and URL go into the working copies, and the empty timeout texts are
        /// reset to the trackbar values.
        /// </summary>
        public void Clear()
        {
            lblMMINameValue.Text = "";
            lblMMIMachineTypeValue.Text = "";
            lblMMIMachineVersionValue.Text = "";
            lblMMIStructureVersionValue.Text = "";
            txtMMICustomerVersionValue.Text = "";

            optRssFeedMode.CheckedIndex = 0;
            lblRssOnlineTitle.Text = "";
            lblRssFeedTimeoutTitle.Text = "";
            lblRssItemTimeoutTitle.Text = "";
            lblRssFeedTimeoutUm.Text = "";
            lblRssItemTimeoutUm.Text = "";
            txtRssUrlValue.Text = "";
            txtRssFeedTimeout.Text = "";
            txtRssItemTimeout.Text = "";
            lstRssExample.Items.Clear();
        }

        /// <summary>
        /// Sets every caption from the localization manager, adding a colon to field titles. The
        /// option texts are replaced by position 0..2, so the order of the designer items must stay
        /// Disabled, Offline, Online.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitTextes()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                lblMMITitle.Text = Localization.LocalizationManager.GetString("MMI");
                lblMMINameTitle.Text = Localization.LocalizationManager.GetString("Name") + ":";
                lblMMIMachineTypeTitle.Text = Localization.LocalizationManager.GetString("MachineType") + ":";
                lblMMIModelTitle.Text = Localization.LocalizationManager.GetString("MMIModel") + ":";
                lblMMIMachineVersionTitle.Text = Localization.LocalizationManager.GetString("MachineVersion") + ":";
                lblMMIStructureVersionTitle.Text = Localization.LocalizationManager.GetString("MMIStructureVersion") + ":";
                lblMMICustomerVersionTitle.Text = Localization.LocalizationManager.GetString("CustomerVersion") + ":";

                lblRssTitle.Text = Localization.LocalizationManager.GetString("RssFeed");
                optRssFeedMode.Items[0].DisplayText = Localization.LocalizationManager.GetString("Disabled");
                optRssFeedMode.Items[1].DisplayText = Localization.LocalizationManager.GetString("Offline");
                optRssFeedMode.Items[2].DisplayText = Localization.LocalizationManager.GetString("Online");
                cmdRssUrlTest.Text = Localization.LocalizationManager.GetString("TestUrl");

                // Built from two localized words plus a colon, for example "Online" + " " + "Url"
                // + ":".
                lblRssOnlineTitle.Text = Localization.LocalizationManager.GetString("Online") + " " + Localization.LocalizationManager.GetString("Url") + ":";
                lblRssOfflineTitle.Text = Localization.LocalizationManager.GetString("Offline") + ":";
                lblRssFeedTimeoutTitle.Text = Localization.LocalizationManager.GetString("FeedRefresh") + ":";
                lblRssItemTimeoutTitle.Text = Localization.LocalizationManager.GetString("ItemRefresh") + ":";
                lblRssFeedTimeoutUm.Text = Localization.LocalizationManager.GetString("Sec");
                lblRssItemTimeoutUm.Text = Localization.LocalizationManager.GetString("Sec");
                lblRssExample.Text = Localization.LocalizationManager.GetString("FeederExample") + ":";
                cmdChangeOfflineMessages.Text = Localization.LocalizationManager.GetString("ChangeOfflineMessages");
                lblNetworkTitle.Text = Localization.LocalizationManager.GetString("Network");
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        #endregion

        #region OTHER METHODS

        /// <summary>
        /// If called while Init is running, it does nothing and returns Ok with both flags false.
        /// Otherwise it copies each changed value into the package, sets the out flags,
        /// re-initializes or suspends the global feeder when any RSS field changed, and finally
        /// saves the network settings.
        /// </summary>
        public GigaTouchGlobal.RetCodes ApplySettings(out bool pNeedToRefreshPreview_Rss, out bool pNeedToSaveGlobals)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            pNeedToRefreshPreview_Rss = false;
            pNeedToSaveGlobals = false;

            if (!initializing)
            {
                try
                {
                    // Raised so that control changes made while applying are ignored by the
                    // handlers.
                    initializing = true;

                    // The customer version is written only when it changed; the globals are then
                    // flagged for saving and the package is marked edited.
                    if (GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion != tmpCustomerVersion)
                    {
                        GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion = tmpCustomerVersion;
                        pNeedToSaveGlobals = true;
                        GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable);
                    }

                    if (tmpRssSettings != null)
                    {
                        // The four RSS fields are compared one by one. Each difference copies the
                        // working value into the package and sets both flags. Example: feed time
                        // 60 in the package and 120 in the copy gives a package value of 120 and
                        // two true flags.
                        if (GigaTouchGlobal.CurrentPackage.MMI.RssFeedEnabled != tmpRssSettings.Mode)
                        {
                            pNeedToRefreshPreview_Rss = true;
                            pNeedToSaveGlobals = true;
                            GigaTouchGlobal.CurrentPackage.MMI.RssFeedEnabled = tmpRssSettings.Mode;
                        }

                        if (GigaTouchGlobal.CurrentPackage.MMI.RssFeedRefreshTimeSec != tmpRssSettings.FeedTimeout)
                        {
                            pNeedToRefreshPreview_Rss = true;
                            pNeedToSaveGlobals = true;
                            GigaTouchGlobal.CurrentPackage.MMI.RssFeedRefreshTimeSec = tmpRssSettings.FeedTimeout;
                        }

                        if (GigaTouchGlobal.CurrentPackage.MMI.RssItemRefreshTimeSec != tmpRssSettings.ItemTimeout)
                        {
                            pNeedToRefreshPreview_Rss = true;
                            pNeedToSaveGlobals = true;
                            GigaTouchGlobal.CurrentPackage.MMI.RssItemRefreshTimeSec = tmpRssSettings.ItemTimeout;
                        }

                        if (GigaTouchGlobal.CurrentPackage.MMI.RssUrl != tmpRssSettings.Url)
                        {
                            pNeedToRefreshPreview_Rss = true;
                            pNeedToSaveGlobals = true;
                            GigaTouchGlobal.CurrentPackage.MMI.RssUrl = tmpRssSettings.Url;
                        }

                        // The global feeder is rebuilt from the working copy only when at least
                        // one RSS field changed.
                        if (pNeedToRefreshPreview_Rss)
                        {
                            retCode = GigaTouchGlobal.InitRssFeeder(tmpRssSettings);

                            // In Offline and Online mode the feeder refetches, then starts
                            // feeding; each step runs only if the previous one returned Ok. In
                            // Disabled mode feeding is suspended.
                            switch (GigaTouchGlobal.CurrentPackage.MMI.RssFeedEnabled)
                            {
                                case GigaTouchGlobal.RssFeedMode.Offline:
                                case GigaTouchGlobal.RssFeedMode.Online:
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        retCode = GigaTouchGlobal.ReFeed();
                                    }
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        GigaTouchGlobal.BeginFeeding();
                                    }
                                    break;
                                case GigaTouchGlobal.RssFeedMode.Disabled:
                                    GigaTouchGlobal.SuspendeFeeding();
                                    break;
                            }

                            // Runs whenever an RSS field changed, whatever the feeder calls
                            // returned.
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable_Rss);
                        }
                    }

                    // The network values are written and the table saved only if every earlier
                    // step returned Ok. After a feeder failure, that failure is the code returned.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        Program.NetworkConfig.Retries = networkRetries;
                        Program.NetworkConfig.SelectedConfigurationIndex = networkActiveIndex;

                        retCode = ethernetConfigurationTable1.Save();
                    }
                }
                catch (Exception ex)
                {
                    retCode = GigaTouchGlobal.WriteException(ex);
                }

                // Handlers become active again, even after a caught exception.
                initializing = false;
            }

            return retCode;
        }

        /// <summary>
        /// Recomputes the size of one playlist and writes it, under the playlist's name, into both
        /// memory maps. Nothing changes when the package has no playlists.
        /// </summary>
        public GigaTouchGlobal.RetCodes RefreshPlaylistMemoryMap(editorPlaylists.PlaylistType pType)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string tmpName = "";
            long curSize = 0;

            try
            {
                if (GigaTouchGlobal.CurrentPackage.MMI.HasPlaylists)
                {
                    tmpName = GigaTouchGlobal.PlaylistTypeToString(pType);

                    // Each known type reads its own playlist. Any other value leaves curSize at 0,
                    // so an item of size 0 is written.
                    switch (pType)
                    {
                        case editorPlaylists.PlaylistType.Standby:
                            curSize = GigaTouchGlobal.CurrentPackage.MMI.GetPlaylist(editorPlaylists.PlaylistType.Standby).GetCompleteSize();
                            break;
                        case editorPlaylists.PlaylistType.Disabled:
                            curSize = GigaTouchGlobal.CurrentPackage.MMI.GetPlaylist(editorPlaylists.PlaylistType.Disabled).GetCompleteSize();
                            break;
                        case editorPlaylists.PlaylistType.Rotation:
                            curSize = GigaTouchGlobal.CurrentPackage.MMI.GetPlaylist(editorPlaylists.PlaylistType.Rotation).GetCompleteSize();
                            break;
                        case editorPlaylists.PlaylistType.Direct:
                            curSize = GigaTouchGlobal.CurrentPackage.MMI.GetPlaylist(editorPlaylists.PlaylistType.Direct).GetCompleteSize();
                            break;
                    }

                    // The same byte size goes into both maps, each set against that map's own
                    // total size.
                    memoryMapSD.EditItem(new MemoryItem(tmpName, curSize, memoryMapSD.TotalSize));
                    memoryMapFlash.EditItem(new MemoryItem(tmpName, curSize, memoryMapFlash.TotalSize));
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Setting Text fires the text box handler, so outside Init the new value also becomes
        /// tmpCustomerVersion and is written by the next ApplySettings.
        /// </summary>
        public void UpdateCustomerVersion(string pNewCustomerRevision)
        {
            txtMMICustomerVersionValue.Text = pNewCustomerRevision;
        }

        #endregion

        #endregion

        #region EVENTS

        /// <summary>
        /// An edit is kept only in the working copy; the package changes at ApplySettings.
        /// </summary>
        private void txtMMICustomerVersionValue_ValueChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                tmpCustomerVersion = txtMMICustomerVersionValue.Text;
            }
        }

        /// <summary>
        /// A trackbar move updates the working copy and copies the value into the text box. That
        /// handler then sees an in-range number and writes the same value back.
        /// </summary>
        private void trkRssFeedTimeout_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    tmpRssSettings.FeedTimeout = trkRssFeedTimeout.Value;
                    this.txtRssFeedTimeout.Text = trkRssFeedTimeout.Value.ToString();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void trkRssItemTimeout_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    tmpRssSettings.ItemTimeout = trkRssItemTimeout.Value;
                    this.txtRssItemTimeout.Text = trkRssItemTimeout.Value.ToString();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Four cases. Unparsable text, including empty, is reset to the trackbar value. A number
        /// in 10..900 is stored and moves the trackbar. Any other number, such as 5 or 1000, is
        /// left as typed and not stored, so the copy keeps its last valid value. Typing 300 digit
        /// by digit: "3" is left as typed, "30" is applied, "300" is applied.
        /// </summary>
        private void txtRssFeedTimeout_ValueChanged(object sender, EventArgs e)
        {
            int tmpValue = 0;

            try
            {
                if (!initializing)
                {
                    if (int.TryParse(txtRssFeedTimeout.Text, out tmpValue))
                    {
                        if (tmpValue >= minFeedTimeout && tmpValue <= maxFeedTimeout)
                        {
                            tmpRssSettings.FeedTimeout = tmpValue;
                            trkRssFeedTimeout.Value = tmpValue;
                        }
                    }
                    else
                    {
                        this.txtRssFeedTimeout.Text = trkRssFeedTimeout.Value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Typing 15 digit by digit: "1" is below 3 and stays as typed but is not stored, then "15"
        /// is applied. An empty box is reset at once because it does not parse.
        /// </summary>
        private void txtRssItemTimeout_ValueChanged(object sender, EventArgs e)
        {
            int tmpValue = 0;

            try
            {
                if (!initializing)
                {
                    if (int.TryParse(txtRssItemTimeout.Text, out tmpValue))
                    {
                        // A number outside 3..100 is not applied; above 100 it is also reset to
                        // the trackbar value.
                        if (tmpValue >= minItemTimeout && tmpValue <= maxItemTimeout)
                        {
                            tmpRssSettings.ItemTimeout = tmpValue;
                            trkRssItemTimeout.Value = tmpValue;
                        }
                        else if (tmpValue > maxItemTimeout)
                        {
                            this.txtRssItemTimeout.Text = trkRssItemTimeout.Value.ToString();
                        }
                    }
                    else
                    {
                        this.txtRssItemTimeout.Text = trkRssItemTimeout.Value.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// The URL goes into the working copy. Example lines fetched with the previous URL are
        /// cleared.
        /// </summary>
        private void txtRssUrlValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    tmpRssSettings.Url = txtRssUrlValue.Text;
                    lstRssExample.Items.Clear();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Maps the option index to the mode, the reverse of Init's switch. Any other index, such
        /// as no option checked, leaves the mode as it was.
        /// </summary>
        private void optRssFeedMode_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    switch (optRssFeedMode.CheckedIndex)
                    {
                        case 0:
                            tmpRssSettings.Mode = GigaTouchGlobal.RssFeedMode.Disabled;
                            break;
                        case 1:
                            tmpRssSettings.Mode = GigaTouchGlobal.RssFeedMode.Offline;
                            break;
                        case 2:
                            tmpRssSettings.Mode = GigaTouchGlobal.RssFeedMode.Online;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Tries the unsaved working settings with a separate RssFeeder instance, so a URL can be
        /// checked before ApplySettings. The result is shown in lstRssExample.
        /// </summary>
        private void cmdRssUrlTest_Click(object sender, EventArgs e)
        {
            GigaTouchGlobal.RssFeeder tmpFeeder = null;
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (!initializing)
                {
                    lstRssExample.Items.Clear();

                    // In Disabled mode the list is only cleared and no feed is fetched.
                    if (tmpRssSettings.Mode != GigaTouchGlobal.RssFeedMode.Disabled)
                    {
                        tmpFeeder = new GigaTouchGlobal.RssFeeder();

                        retCode = tmpFeeder.Init(tmpRssSettings);

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            retCode = tmpFeeder.GetFeed();
                        }

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // The first headline and then four NextNewsString reads give five
                            // lines, matching the five placeholder rows of the designer list.
                            lstRssExample.Items.Add(tmpFeeder.FirstNewsString);
                            lstRssExample.Items.Add(tmpFeeder.NextNewsString);
                            lstRssExample.Items.Add(tmpFeeder.NextNewsString);
                            lstRssExample.Items.Add(tmpFeeder.NextNewsString);
                            lstRssExample.Items.Add(tmpFeeder.NextNewsString);
                        }

                        // Closed whether or not the Init and GetFeed calls returned Ok.
                        tmpFeeder.Close();

                        // Any failure replaces partial results with a single localized
                        // connection-error line.
                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            lstRssExample.Items.Clear();
                            lstRssExample.Items.Add(Localization.LocalizationManager.GetString("BadFeederConnection"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Gathers the offline RSS messages in the package's text-id range, shows them per language
        /// in the property popup, and copies the edited texts back by language id. It then saves
        /// them into the package and to file, raises RssOfflineMessagesChanged and marks the
        /// messages edited. Each of these steps runs only while retCode is Ok.
        /// </summary>
        private void cmdChangeOfflineMessages_Click(object sender, EventArgs e)
        {
            GigaTouch.XmlConversion.XmlCommon_Languages Langs = null;
            List<string> PreviewTexts = null;
            List<int> PreviewInt = null;
            GigaTouch.XmlConversion.XmlCommon_Messages tmpMessages = null;
            List<Image> tmpFlags = null;
            List<List<Image>> tmpAllFlags = null;
            List<BannerMessage> tmpMsg = null;
            List<List<BannerMessage>> tmpAllMsg = null;
            List<List<DoubleStringAndBool>> tmpAllMsg2 = null;
            GigaTouch.XmlConversion.XmlCommon_MessageText tmpMsgText = null;
            List<string> tmpList = null;
            string tmpSelectedName = "";
            string tmpSuffix = "";
            bool tmpReadOnly = false;
            int minX = 0;
            int msgIndex = 0;
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    // Get the current messages
                    retCode = GigaTouchGlobal.CurrentPackage.MMI.GetMessages(GigaTouchGlobal.CurrentPackage.MMI.RssOfflineFirstTextId,
                        GigaTouchGlobal.CurrentPackage.MMI.RssOfflineLastTextId, out tmpMessages);

                    // Nothing happens when no messages come back for the range.
                    if (tmpMessages != null)
                    {
                        PreviewTexts = GigaTouchGlobal.CurrentPackage.MMI.GetTextes(GigaTouchGlobal.CurrentPackage.MMI.RssOfflineFirstTextId,
                            GigaTouchGlobal.CurrentPackage.MMI.RssOfflineLastTextId);

                        Langs = GigaTouchGlobal.CurrentPackage.Languages;

                        // Without the package's language list no popup is shown.
                        if (Langs != null)
                        {
                            tmpAllMsg = new List<List<BannerMessage>>();
                            tmpAllFlags = new List<List<Image>>();
                            tmpList = new List<string>();
                            PreviewTexts = new List<string>();
                            PreviewInt = new List<int>();

                            // The range is inclusive. Ids 100..104 give 5 messages at indices
                            // 0..4.
                            for (int y = 0; y < GigaTouchGlobal.CurrentPackage.MMI.RssOfflineLastTextId - GigaTouchGlobal.CurrentPackage.MMI.RssOfflineFirstTextId + 1; y++)
                            {
                                if (tmpMessages.Messages[y] != null)
                                {
                                    // minX is the smaller of the language count and this message's
                                    // text count. Example: 3 languages and 2 texts give 2.
                                    if (Langs.Languages.Count <= tmpMessages.Messages[y].MessageTextList.Count)
                                    {
                                        minX = Langs.Languages.Count;
                                    }
                                    else
                                    {
                                        minX = tmpMessages.Messages[y].MessageTextList.Count;
                                    }

                                    // Stores the absolute text id. Null messages are skipped, so
                                    // popup entry x need not be message x, and this list maps
                                    // back. Example: if message 1 is null, PreviewInt is [100,
                                    // 102].
                                    PreviewInt.Add(GigaTouchGlobal.CurrentPackage.MMI.RssOfflineFirstTextId + y);

                                    tmpFlags = new List<Image>(minX);
                                    tmpMsg = new List<BannerMessage>(minX);

                                    for (int x = 0; x < minX; x++)
                                    {
                                        tmpMsgText = tmpMessages.Messages[y].MessageTextList.Find(result => result.LanguageId == Langs.Languages[x].Id);
                                        // Entries are named by language position: msg_0, msg_1,
                                        // and so on.
                                        tmpSuffix = "msg_" + x.ToString();

                                        // An active language gets the pressed flag, its suffix in
                                        // tmpList and a preview text; an inactive one gets only
                                        // the plain flag.
                                        if (Langs.Languages[x].Active)
                                        {
                                            tmpFlags.Add(GigaTouchGlobal.CurrentPackage.GetLanguagePressedFlag(Langs.Languages[x].Id));
                                            tmpList.Add(tmpSuffix);

                                            tmpSelectedName = GigaTouchGlobal.CurrentPackage.GetLanguageName(Langs.Languages[x].Id);
                                            PreviewTexts.Add(tmpMsgText != null ? tmpMsgText.Text : "");
                                        }
                                        else
                                        {
                                            tmpFlags.Add(GigaTouchGlobal.CurrentPackage.GetLanguageFlag(Langs.Languages[x].Id));
                                        }

                                        // Stops at the first language with no text for this
                                        // message. The flag for that language has already been
                                        // added, and tmpMsg keeps only the entries before it.
                                        if (tmpMsgText == null)
                                        {
                                            break;
                                        }

                                        // With super permissions not ignored and both
                                        // Program.SuperDalteno and MMI.IsDalteno set, every
                                        // message is editable. Otherwise each message keeps its
                                        // own ReadOnly flag.
                                        if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
                                        {
                                            tmpReadOnly = false;
                                        }
                                        else
                                        {
                                            tmpReadOnly = tmpMessages.Messages[y].ReadOnly;
                                        }

                                        // Each entry holds the suffix, the language name, the
                                        // current text and the read-only flag chosen above.
                                        tmpMsg.Add(new BannerMessage(tmpSuffix,
                                                GigaTouchGlobal.CurrentPackage.GetLanguageName(Langs.Languages[x].Id),
                                                tmpMsgText.Text, tmpReadOnly));
                                    }

                                    tmpAllMsg.Add(tmpMsg);
                                    tmpAllFlags.Add(tmpFlags);
                                }
                            }

                            // The popup gets the ids, preview texts, suffixes and flags, and
                            // returns the edited messages through tmpAllMsg by ref.
                            retCode = GigaTouch.GTGlobal.PopupManager.ShowPropertyPopup(this.ParentForm,
                                Localization.LocalizationManager.GetString("cmdName_LabelEditMessage"),
                                Localization.LocalizationManager.GetString("UseSliderToShowBannerMessages"),
                                PreviewInt, PreviewTexts, tmpSelectedName, false, tmpList, null, tmpAllFlags, ref tmpAllMsg2, ref tmpAllMsg);

                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                for (int x = 0; x < tmpAllMsg.Count; x++)
                                {
                                    // Turns the text id back into an array index. Example: 102 -
                                    // 100 = 2.
                                    msgIndex = PreviewInt[x] - GigaTouchGlobal.CurrentPackage.MMI.RssOfflineFirstTextId;
                                    // The whole message is marked edited, even if none of its
                                    // texts changed.
                                    tmpMessages.Messages[msgIndex].Edited = true;
                                    // The language position y is limited by both the package's
                                    // language count and the popup's entry count for this message.
                                    for (int y = 0; y < Langs.Languages.Count && y < tmpAllMsg[x].Count; y++)
                                    {
                                        for (int z = 0; z < tmpMessages.Messages[msgIndex].MessageTextList.Count; z++)
                                        {
                                            if (tmpMessages.Messages[msgIndex].MessageTextList[z].LanguageId == Langs.Languages[y].Id)
                                            {
                                                // The popup's entries are read at the package
                                                // language index y, the order they were built in.
                                                tmpMessages.Messages[msgIndex].MessageTextList[z].Text = tmpAllMsg[x][y].MessageText;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // Saved into the package first and then to file. These calls do
                                // not change retCode, so the later steps still run.
                                GigaTouchGlobal.CurrentPackage.MMI.SaveMessages(tmpMessages, true);
                            }

                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                GigaTouchGlobal.CurrentPackage.MMI.SaveMessagesOnFile(true);
                            }

                            if (retCode == GigaTouchGlobal.RetCodes.Ok && RssOfflineMessagesChanged != null)
                            {
                                RssOfflineMessagesChanged(this, new EventArgs());
                            }

                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.Message, true);
                            }
                        }

                        // After a cancelled popup the write-back steps were skipped because
                        // retCode was not Ok; cancelling is then counted as success.
                        if (retCode == GigaTouchGlobal.RetCodes.OperationCancelled)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged, because the handler returns nothing.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Copies the delegate to a local first, so that a subscriber removed between the check and
        /// the call cannot null it. Exceptions thrown by subscribers are logged. The click handler
        /// above raises the event directly instead of calling this method.
        /// </summary>
        public virtual void OnRssOfflineMessagesChanged(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RssOfflineMessagesChanged;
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
