/*
 * Wraps a Windows shell ExplorerBrowser, created at runtime by Init, inside a command strip and a
 * path bar built by the designer partial. Init must run before the view buttons, the navigation
 * buttons or SetSelectedItemPath can reach the browser, because the explorerBrowser field stays
 * null until then. Browser events update three shared path fields: selectedItemPath,
 * selectedItemFullName and currentFolderPath. Those fields drive the folder-up button, the
 * double-click event sent to the host, and GetSelectedItemPath. The navigation log feeds the back
 * and forward buttons and a history combo whose item indexes match the log's own indexes. Five
 * check buttons act as one radio group that chooses the view mode.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Microsoft.WindowsAPICodePack.Controls;
using Microsoft.WindowsAPICodePack.Controls.WindowsForms;
using Microsoft.WindowsAPICodePack.Shell;

using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;

namespace GigaTouch.Editors.ExplorerViewer
{
    public partial class ExplorerViewer : UserControl
    {
        /// <summary>
        /// Column identifier for Type details
        /// </summary>
        const string columnName_Type = "Type";

        /// <summary>
        /// Column identifier for Size details
        /// </summary>
        const string columnName_Size = "Size";

        /// <summary>
        /// Column identifier for Date Modified details
        /// </summary>
        const string columnName_DateModified = "DateModified";

        /// <summary>
        /// Column identifier for Date Created details
        /// </summary>
        const string columnName_DateCreated = "DateCreated";
        //
        // Column identifier for Attributes details
        //
        const string columnName_Attributes = "Attributes";

        //
        // Identifier for the root tree node
        //
        const string nodeName_MyComputer = "MyComputer";

        //
        // Action Buttons 
        //
        const string ActionButton_Refresh = "REFRESH";
        /// <summary>
        /// Action button keys, declared next to the column keys and the root node key.
        /// </summary>
        const string ActionButton_FolderUp = "FOLDERUP";

        /// <summary>
        /// Gets or sets the runtime explorer object
        /// </summary>
        private object explorerBrowser;

        /// <summary>
        /// Determines if the control is being initialized, which can then affect how the event handlers will respond
        /// </summary>
        private bool initializing;

        /// <summary>
        /// Text displayed atop Name details level;
        /// </summary>
        string columnText_Name = "Name";

        /// <summary>
        /// Text displayed atop Type details level;
        /// </summary>
        string columnText_Type = "Type";

        /// <summary>
        /// Text displayed atop Size details level;
        /// </summary>
        string columnText_Size = "Size";

        /// <summary>
        /// Text displayed atop Date Modified details level;
        /// </summary>
        string columnText_DateModified = "DateModified";

        /// <summary>
        /// Text displayed atop Date Created details level;
        /// </summary>
        string columnText_DateCreated = "DateCreated";

        /// <summary>
        /// Text displayed atop Attributes details level;
        /// </summary>
        string columnText_Attributes = "Attributes";

        //
        // Text for the root tree node
        //
        string nodeText_MyComputer = "My Computer";
        /// <summary>
        /// These English defaults stay in use only until Init calls InitTextes, which replaces
        /// every one of these texts with a value from LocalizationManager.
        /// </summary>
        string nodeText_Folder = "File Folder";
        string nodeText_File = "File";

        //
        // Describes the type of access to a file or folder
        //
        string timeDescriptor_Today = "Today";
        string timeDescriptor_Yesterday = "Yesterday";
        string timeDescriptor_LastWeek = "LastWeek";
        string timeDescriptor_ThisMonth = "Earlier this month";
        string timeDescriptor_ThisYear = "Earlier this year";
        string timeDescriptor_LastYear = "Last year";
        string timeDescriptor_TimeAgo = "A long time ago";

        //
        // Describes the size of a file
        //
        string sizeDescriptor_Folder = "Folder";
        string sizeDescriptor_Zero = "Zero";
        string sizeDescriptor_Tiny = "Tiny";
        string sizeDescriptor_Small = "Small";
        string sizeDescriptor_Medium = "Medium";
        string sizeDescriptor_Large = "Large";
        string sizeDescriptor_Huge = "Huge";
        string sizeDescriptor_Colossal = "Colossal";

        //
        // Describes what the open folder contains in the ToolTip
        // 
        string ToolTipText_EmptyFolder = "Folder is empty";
        string ToolTipText_SubFolders = "Folders";
        string ToolTipText_SubFiles = "Files";

        /// <summary>
        /// Sets the folder to show. When the browser already exists it navigates there at once;
        /// before Init has created it, the path is only stored.
        /// </summary>
        public void SetSelectedItemPath(string value)
        {
            // An empty string is ignored, so nothing is cleared and no navigation happens.
            if (value != "")
            {
                // Clears the full name so it no longer points at an item in the previous folder.
                // It stays cleared until a selection or an Init branch sets it again, so a
                // double-click before then reports an empty name.
                selectedItemFullName = "";
                selectedItemPath = value;
                if (explorerBrowser != null)
                    ((ExplorerBrowser)explorerBrowser).Navigate(ShellFileSystemFolder.FromFolderPath(selectedItemPath));
            }
        }

        /// <summary>
        /// Returns the folder of the last selection, completed navigation, folder-up or typed path.
        /// For a selected file this is the file's directory, not the file itself.
        /// </summary>
        public string GetSelectedItemPath()
        {
            return selectedItemPath;
        }

        /// <summary>
        /// For listening selection change events
        /// </summary>
        AutoResetEvent selectionChanged = new AutoResetEvent(false);

        /// <summary>
        /// For listening items change events
        /// </summary>
        AutoResetEvent itemsChanged = new AutoResetEvent(false);

        /// <summary>
        /// Contains the wild card filter passed at initialization
        /// </summary>
        private string filter = "";

        /// <summary>
        /// Thumbnail sizes used when setting the thumbnail view modes, and button sizes
        /// used when the command pane is collapsed or restored
        /// </summary>
        private static System.Drawing.Size thumbnailSize_Small = new System.Drawing.Size(32, 32);
        private static System.Drawing.Size thumbnailSize_Medium = new System.Drawing.Size(64, 64);
        private static System.Drawing.Size thumbnailSize_Big = new System.Drawing.Size(128, 128);
        /// <summary>
        /// smallSize (16x16) is given to the command buttons when ultraSplitter1 collapses, and
        /// normalSize (42x42, the designer size) restores them. The thumbnail sizes above pass only
        /// their Height as the browser's ThumbnailSize.
        /// </summary>
        private static System.Drawing.Size smallSize = new System.Drawing.Size(16, 16);
        private static System.Drawing.Size normalSize = new System.Drawing.Size(42, 42);

        //
        // Node and command icons
        //
        private static System.Drawing.Bitmap Icon_CDRom = GigaTouch.Properties.Resources.NodeCD;
        private static System.Drawing.Bitmap Icon_MyComputer = GigaTouch.Properties.Resources.NodeComputer;
        private static System.Drawing.Bitmap Icon_FolderLarge = GigaTouch.Properties.Resources.NodeFolder_64;
        private static System.Drawing.Bitmap Icon_FolderMedium = GigaTouch.Properties.Resources.nodeFolder32;
        private static System.Drawing.Bitmap Icon_FolderSmall = GigaTouch.Properties.Resources.NodeFolder_16;
        private static System.Drawing.Bitmap Icon_FolderSmallOpen = GigaTouch.Properties.Resources.NodeFolderOpen_16;
        private static System.Drawing.Bitmap Icon_LocalDisk = GigaTouch.Properties.Resources.NodeHardDisk;
        private static System.Drawing.Bitmap Icon_NetworkDrive = GigaTouch.Properties.Resources.NodeNetworkDisk;
        private static System.Drawing.Bitmap Icon_Refresh = GigaTouch.Properties.Resources.cmdRefresh16;
        private static System.Drawing.Bitmap Icon_FolderUp = GigaTouch.Properties.Resources.CmdFolderUp_16;
        private static System.Drawing.Bitmap Icon_RemovableDevice = GigaTouch.Properties.Resources.NodeRemovable;

        /// <summary>
        /// Contains the last selected item, that can be either a file or a folder
        /// </summary>
        private string selectedItemPath = "";
        /// <summary>
        /// Contains full path to the last selected item
        /// </summary>
        private string selectedItemFullName = "";
        /// <summary>
        /// Contains the location reported by the last completed navigation
        /// </summary>
        private string currentFolderPath = "";

        /// <summary>
        /// Determines why we're navigating
        /// </summary>
        enum NavigateSource
        {
            Tree,
            NavigationBar,
        }

        /// <summary>
        /// Builds only the designer controls; the shell browser is added later by Init.
        /// </summary>
        public ExplorerViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns RetCodes.Ok on success. Any exception thrown during setup or the first
        /// navigation is logged, and the code returned by WriteException is passed back to the
        /// caller.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(string pFilter, string pInitialDirectory)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            // Chooses the first navigation target: true navigates to the folder in
            // selectedItemPath, false to the file in selectedItemFullName.
            bool directoOnFolder = false;

            // The initializing flag makes the selection, items and log handlers ignore events
            // raised while the browser is being built and configured.
            try
            {
                //
                // Initializing, to avoid event loops which would prevent loading data on creation
                //
                initializing = true;

                //
                // Explorer Creation
                //

                ExplorerBrowser newExplorer = new ExplorerBrowser();
                // Dock Fill makes grpExplorer's client area set the final size, so the Size given
                // here is only a starting value.
                newExplorer.AutoScroll = true;
                newExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
                newExplorer.Name = "explorerBrowser";
                newExplorer.PropertyBagName = "Microsoft.WindowsAPICodePack.Controls.WindowsForms.ExplorerBrowser";
                newExplorer.Size = new System.Drawing.Size(225, 321);
                newExplorer.TabIndex = 8;

                //
                // For events to synchronize tree and explorer views
                //
                newExplorer.SelectionChanged += new EventHandler(explorerBrowser_SelectionChanged);
                // All handlers are attached before the first Navigate at the end of Init, so the
                // initial navigation already reaches NavigationComplete and the log handler.
                newExplorer.ItemsChanged += new EventHandler(explorerBrowser_ItemsChanged);
                newExplorer.NavigationPending += explorerBrowser_NavigationPending;
                newExplorer.NavigationComplete += explorerBrowser_NavigationComplete;
                newExplorer.NavigationFailed += explorerBrowser_NavigationFailed;
                newExplorer.ViewEnumerationComplete += explorerBrowser_ViewEnumerationComplete;
                newExplorer.DoubleClick += explorerBrowser_DoubleClick;
                // The browser goes into the UltraPanel's ClientArea, where it fills the space left
                // below the two docked-top groups and their splitters.
                grpExplorer.ClientArea.Controls.Add(newExplorer);
                // Stored as object and cast to ExplorerBrowser at each use, so every user of this
                // field needs Init to have run first.
                explorerBrowser = newExplorer;

                //
                // Initial directory 
                //
                filter = pFilter;
                // An empty start path falls back to the C: drive root.
                if (pInitialDirectory == "")
                    pInitialDirectory = "C:\\";

                // For an existing file only the full name is set and selectedItemPath keeps its
                // earlier value; NavigationComplete fills it once the browser reports the new
                // location.
                if (File.Exists(pInitialDirectory))
                {
                    selectedItemFullName = pInitialDirectory;
                    directoOnFolder = false;
                }
                else if (Directory.Exists(pInitialDirectory))
                {
                    selectedItemFullName = pInitialDirectory;
                    selectedItemPath = pInitialDirectory;
                    directoOnFolder = true;
                }
                else if (pInitialDirectory != "" && Directory.Exists(Path.GetDirectoryName(pInitialDirectory)))
                {
                    selectedItemFullName = Path.GetDirectoryName(pInitialDirectory);
                    selectedItemPath = selectedItemFullName;
                    directoOnFolder = true;
                }
                else
                {
                    selectedItemFullName = "C:\\";
                    selectedItemPath = "C:\\";
                    directoOnFolder = true;
                }

                // Localization runs before the browser options are set, so the tooltips are in
                // place before the first navigation.
                InitTextes();

                //******************************************************************************
                //
                // Sets explorer behaviour
                //
                //******************************************************************************
                ((ExplorerBrowser)explorerBrowser).ContentOptions.SingleSelection = true;
                //
                // Sets content mode
                //
                ((ExplorerBrowser)explorerBrowser).ContentOptions.ViewMode = ExplorerBrowserViewMode.Content;
                //
                // Hide all the panes that get auto-added, except the details pane
                //
                ((ExplorerBrowser)explorerBrowser).NavigationOptions.PaneVisibility.AdvancedQuery = PaneVisibilityState.Hide;
                ((ExplorerBrowser)explorerBrowser).NavigationOptions.PaneVisibility.Commands = PaneVisibilityState.Hide;
                ((ExplorerBrowser)explorerBrowser).NavigationOptions.PaneVisibility.CommandsOrganize = PaneVisibilityState.Hide;
                ((ExplorerBrowser)explorerBrowser).NavigationOptions.PaneVisibility.CommandsView = PaneVisibilityState.Hide;
                ((ExplorerBrowser)explorerBrowser).NavigationOptions.PaneVisibility.Details = PaneVisibilityState.Show;
                ((ExplorerBrowser)explorerBrowser).NavigationOptions.PaneVisibility.Navigation = PaneVisibilityState.Hide;
                ((ExplorerBrowser)explorerBrowser).NavigationOptions.PaneVisibility.Preview = PaneVisibilityState.Hide;
                ((ExplorerBrowser)explorerBrowser).NavigationOptions.PaneVisibility.Query = PaneVisibilityState.Hide;

                //
                // Initial state of buttons and parameters
                //
                cmdBack.Enabled = false;
                // Both history buttons start disabled; NavigationLog_NavigationLogChanged enables
                // each one when the log reports it can move that way.
                cmdNext.Enabled = false;

                //
                // Combo path: filling values
                //
                ((ExplorerBrowser)explorerBrowser).NavigationLog.NavigationLogChanged += NavigationLog_NavigationLogChanged;

                //
                // Up button: enable only if current directory is not the root
                //
                try
                {
                    // GetDirectoryName returns null for a drive root, so "C:\" disables Up and
                    // "C:\Data" (parent "C:\") enables it. A path it rejects ends in the catch,
                    // which also disables Up.
                    cmdFolderUp.Enabled = Path.GetDirectoryName(selectedItemPath) != null;
                }
                catch
                {
                    cmdFolderUp.Enabled = false;
                }

                //
                // Event endings
                //
                initializing = false;

                //
                // If the initial entry is a folder, we want to navigate to it, else to the file
                //
                if (directoOnFolder)
                {
                    ((ExplorerBrowser)explorerBrowser).Navigate(ShellFileSystemFolder.FromFolderPath(selectedItemPath));
                }
                else
                {
                    ((ExplorerBrowser)explorerBrowser).Navigate(ShellFile.FromFilePath(selectedItemFullName));
                }
            }
            catch (System.Exception ex)
            {
                // Logs the exception and turns it into the return code; the control may be left
                // partly set up.
                rc = GigaTouchGlobal.WriteException(ex);
            }

            // Ok unless the catch above replaced it.
            return rc;
        }
        /// <summary>Init textes with localized values</summary>
        private void InitTextes()
        {
            // Each text field is overwritten from its resource key. Column, node, time, size and
            // tooltip-content texts come first; the button tooltips follow.
            columnText_Name = LocalizationManager.GetString("FSColumnName");
            columnText_Type = LocalizationManager.GetString("FSColumnType");
            columnText_Size = LocalizationManager.GetString("FSColumnSize");
            columnText_DateModified = LocalizationManager.GetString("FSColumnDateModified");
            columnText_DateCreated = LocalizationManager.GetString("FSColumnDateCreated");
            columnText_Attributes = LocalizationManager.GetString("FSColumnAttributes");
            nodeText_MyComputer = LocalizationManager.GetString("FSNodeMyComputer");
            nodeText_Folder = LocalizationManager.GetString("FSNodeFolder");
            nodeText_File = LocalizationManager.GetString("FSNodeFile");
            timeDescriptor_Today = LocalizationManager.GetString("FSTimeToday");
            timeDescriptor_Yesterday = LocalizationManager.GetString("FSTimeYesterday");
            timeDescriptor_LastWeek = LocalizationManager.GetString("FSTimeLastWeek");
            timeDescriptor_ThisMonth = LocalizationManager.GetString("FSTimeThisMonth");
            timeDescriptor_ThisYear = LocalizationManager.GetString("FSTimeThisYear");
            timeDescriptor_LastYear = LocalizationManager.GetString("FSTimeLastYear");
            timeDescriptor_TimeAgo = LocalizationManager.GetString("FSTimeTimeAgo");
            sizeDescriptor_Folder = LocalizationManager.GetString("FSSizeFolder");
            sizeDescriptor_Zero = LocalizationManager.GetString("FSSizeZero");
            sizeDescriptor_Tiny = LocalizationManager.GetString("FSSizeTiny");
            sizeDescriptor_Small = LocalizationManager.GetString("FSSizeSmall");
            sizeDescriptor_Medium = LocalizationManager.GetString("FSSizeMedium");
            sizeDescriptor_Large = LocalizationManager.GetString("FSSizeLarge");
            sizeDescriptor_Huge = LocalizationManager.GetString("FSSizeHuge");
            sizeDescriptor_Colossal = LocalizationManager.GetString("FSSizeColossal");
            ToolTipText_EmptyFolder = LocalizationManager.GetString("ToolTipText_EmptyFolder");
            ToolTipText_SubFolders = LocalizationManager.GetString("ToolTipText_SubFolders");
            ToolTipText_SubFiles = LocalizationManager.GetString("ToolTipText_SubFiles");

            //
            // Buttons
            //
            toolTip1.SetToolTip(chkDetails, LocalizationManager.GetString("ViewDetails"));
            // Tooltips are attached per control through the single toolTip1 component that the
            // designer created.
            toolTip1.SetToolTip(chkContent, LocalizationManager.GetString("ViewIcons"));
            toolTip1.SetToolTip(chkThumbnails_Big, LocalizationManager.GetString("ViewBigThumbnails"));
            toolTip1.SetToolTip(chkThumbnails_Medium, LocalizationManager.GetString("ViewMediumThumbnails"));
            toolTip1.SetToolTip(chkThumbnails_Small, LocalizationManager.GetString("ViewSmallThumbnails"));
            toolTip1.SetToolTip(cmdFolderUp, LocalizationManager.GetString("FolderUp"));
            toolTip1.SetToolTip(cmdNext, LocalizationManager.GetString("Forward"));
            toolTip1.SetToolTip(cmdBack, LocalizationManager.GetString("Back"));
            // The Go button tooltip is the localized "Go" text with an exclamation mark added.
            toolTip1.SetToolTip(cmdNavigate, LocalizationManager.GetString("Go") + "!");
            toolTip1.SetToolTip(cmdCleanHistory, LocalizationManager.GetString("CleanHistory"));
        }

        #region EVENTS

        #region Propagated Event

        /// <summary>
        /// It's needed to trap ItemDoubleClicked from underlying ExplorerViewer Resources
        /// </summary>
        internal event EventHandler<FileSelectedEventArgs> ItemDoubleClicked;

        /// <summary>
        /// Copies the delegate to a local first, so a subscriber removed between the null check and
        /// the call cannot cause a null call. Exceptions thrown by subscribers are logged and not
        /// passed on to the caller.
        /// </summary>
        internal virtual void OnItemDoubleClicked(FileSelectedEventArgs e)
        {
            try
            {
                var handler = ItemDoubleClicked;
                if (handler != null) handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #endregion
        #region File Explorer Control's event

        /// <summary>
        /// It's needed to trap Filechooser event from client
        /// </summary>
        internal event EventHandler<FileSelectedEventArgs> FileSelected;

        /// <summary>
        /// Raises FileSelected with the same copy-then-invoke pattern as OnItemDoubleClicked, and
        /// logs subscriber exceptions instead of passing them on.
        /// </summary>
        internal virtual void AfterFileSelection(FileSelectedEventArgs e)
        {
            try
            {
                var handler = FileSelected;
                if (handler != null) handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void Close()
        {
        }

        #endregion
        #region child object's eventHandlers

        /// <summary>
        /// Catches navigation log changes which would occur if they selected an item
        /// in the explorerBrowser, or selected a path on the combo list like in Windows Explorer
        /// </summary>
        private void NavigationLog_NavigationLogChanged(object sender, NavigationLogEventArgs args)
        {
            // Avoid event during initialization
            if (!initializing)
            {
                // The update is queued with BeginInvoke to run on the control's UI thread; args is
                // captured by the closure and read when the delegate runs.
                this.BeginInvoke((MethodInvoker)delegate
                {
                    // Only the flags the log reports as changed are refreshed, and each one reads
                    // its current value straight from the log.
                    if (args.CanNavigateBackwardChanged)
                    {
                        cmdBack.Enabled = ((ExplorerBrowser)explorerBrowser).NavigationLog.CanNavigateBackward;
                    }

                    if (args.CanNavigateForwardChanged)
                    {
                        cmdNext.Enabled = ((ExplorerBrowser)explorerBrowser).NavigationLog.CanNavigateForward;
                    }

                    if (args.LocationsChanged)
                    {
                        // The combo is rebuilt from scratch in log order, so combo index i always
                        // names log location i. navigationHistoryCombo_SelectedIndexChanged relies
                        // on this when it passes SelectedIndex straight to NavigateLogLocation.
                        navigationHistoryCombo.Items.Clear();
                        foreach (ShellObject entry in ((ExplorerBrowser)explorerBrowser).NavigationLog.Locations)
                        {
                            navigationHistoryCombo.Items.Add(entry.Name);
                        }
                    }

                    // An index of -1 means the log has no current entry, for example after
                    // ClearLog, so the combo text is blanked instead of selecting an item.
                    if (((ExplorerBrowser)explorerBrowser).NavigationLog.CurrentLocationIndex == -1)
                    {
                        navigationHistoryCombo.Text = "";
                    }
                    else
                    {
                        navigationHistoryCombo.SelectedIndex = ((ExplorerBrowser)explorerBrowser).NavigationLog.CurrentLocationIndex;
                    }
                });
            }
        }

        /// <summary>
        /// Signals waitHandle objects that view enumeration is complete 
        /// </summary>
        void explorerBrowser_ViewEnumerationComplete(object sender, EventArgs e)
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
            });

            //
            // Let waiting threads know of this event
            //
            selectionChanged.Set();
            // Unlike the selection and items handlers, this one does not check initializing, so
            // both handles are set on every finished enumeration.
            itemsChanged.Set();
        }

        /// <summary>
        /// Update path on file or folder selection change
        /// </summary>
        void explorerBrowser_SelectionChanged(object sender, EventArgs e)
        {
            // Avoid event during initialization
            if (!initializing)
            {
                // With no selection the path fields keep their values, but selectionChanged is
                // still signalled.
                if (((ExplorerBrowser)explorerBrowser).SelectedItems != null && ((ExplorerBrowser)explorerBrowser).SelectedItems.Count > 0)
                {
                    // Get data on selected item
                    string selectedParsingName = ((ExplorerBrowser)explorerBrowser).SelectedItems[0].ParsingName;
                    // File.Exists separates files from everything else. "C:\Docs\a.txt" gives full
                    // name "C:\Docs\a.txt" and path "C:\Docs". A folder such as "C:\Docs\Sub", or
                    // any other shell item, puts its parsing name in both fields.
                    if (File.Exists(selectedParsingName))
                    {
                        selectedItemFullName = selectedParsingName;
                        selectedItemPath = Path.GetDirectoryName(selectedParsingName);
                    }
                    else
                    {
                        selectedItemFullName = selectedParsingName;
                        selectedItemPath = selectedParsingName;
                    }
                }

                // Signalled even when the selection is empty, so a thread waiting on this handle
                // wakes on every selection change after Init.
                selectionChanged.Set();
            }
        }

        /// <summary>
        /// Signals waitHandle objects that items are loaded in the view
        /// </summary>
        void explorerBrowser_ItemsChanged(object sender, EventArgs e)
        {
            // Avoid event during initialization
            if (!initializing)
            {
                // Signals only outside initialization; ViewEnumerationComplete also sets this
                // handle.
                itemsChanged.Set();
            }
        }

        /// <summary>
        /// Update current path and the state of the up button
        /// </summary>
        void explorerBrowser_NavigationComplete(object sender, NavigationCompleteEventArgs args)
        {
            // Every completed navigation overwrites the selected path and records the folder that
            // folder-up starts from. A virtual location such as Computer has a shell parsing path
            // here instead of a drive path.
            selectedItemPath = args.NewLocation.Properties.System.ParsingPath.Value;
            currentFolderPath = selectedItemPath;

            //
            // Enable up button depending if the current folder is not already the root
            //
            try
            {
                // Same rule as in Init: null from GetDirectoryName (a root) or an exception
                // disables Up.
                cmdFolderUp.Enabled = Path.GetDirectoryName(selectedItemPath) != null;
            }
            catch
            {
                cmdFolderUp.Enabled = false;
            }

            this.BeginInvoke((MethodInvoker)delegate
            {
                if (args.NewLocation != null)
                {
                    string tmpFilesData = args.NewLocation.Name;
                }
            });
        }

        /// <summary>
        /// On navigation failure, restore history position and leave the data as before
        /// </summary>
        void explorerBrowser_NavigationFailed(object sender, NavigationFailedEventArgs args)
        {
            // Runs on the UI thread and puts the combo back on the log's current entry, so the
            // failed target is not left shown as the selection.
            this.BeginInvoke((MethodInvoker)delegate
            {
                if (args.FailedLocation != null)
                {
                    string fileName = args.FailedLocation.Name;
                }

                if (((ExplorerBrowser)explorerBrowser).NavigationLog.CurrentLocationIndex == -1)
                {
                    navigationHistoryCombo.Text = "";
                }
                else
                {
                    // The index is checked against the combo's item count, because assigning an
                    // index past the last item would throw ArgumentOutOfRangeException.
                    if (navigationHistoryCombo.Items.Count > ((ExplorerBrowser)explorerBrowser).NavigationLog.CurrentLocationIndex)
                    {
                        navigationHistoryCombo.SelectedIndex = ((ExplorerBrowser)explorerBrowser).NavigationLog.CurrentLocationIndex;
                    }
                }
            });
        }

        /// <summary>
        /// Builds a status message for the pending location
        /// </summary>
        void explorerBrowser_NavigationPending(object sender, NavigationPendingEventArgs args)
        {
            this.BeginInvoke((MethodInvoker)delegate
            {
                string pendingLocationName = args.PendingLocation == null ? "(unknown)" : args.PendingLocation.Name;

                if (args.Cancel)
                {
                    string message = "Navigation Failing. Pending Location = " + pendingLocationName;
                }
                else
                {
                    string message = "Navigation Pending. Pending Location = " + pendingLocationName;
                }
            });
        }

        /// <summary>
        /// Change display to "content"; it can be overriden if user uses buttons
        /// </summary>
        private void chkIcons_CheckedChanged(object sender, EventArgs e)
        {
            // The five view buttons form a radio group. Checking one clears the others, and each
            // cleared button's own handler then sees that another button is on and does nothing.
            // For example, checking Details while Content is on clears Content, and Content's
            // handler finds Details checked and leaves things as they are.
            if (chkContent.Checked)
            {
                chkDetails.Checked = false;
                chkThumbnails_Small.Checked = false;
                chkThumbnails_Medium.Checked = false;
                chkThumbnails_Big.Checked = false;

                ((ExplorerBrowser)explorerBrowser).ContentOptions.ViewMode = ExplorerBrowserViewMode.Content;
            }
            else
            {
                // Clearing the only checked button re-checks it. That raises this handler again
                // with Checked true, which keeps one view mode always selected and reapplies it.
                if (!chkThumbnails_Big.Checked && !chkThumbnails_Small.Checked && !chkThumbnails_Medium.Checked && !chkDetails.Checked)
                {
                    chkContent.Checked = true;
                }
            }
        }

        /// <summary>
        /// Change display to "details"; it can be overriden if user uses buttons
        /// </summary>
        private void chkDetails_CheckedChanged(object sender, EventArgs e)
        {
            // Same radio rule as the Content button, here choosing Details view.
            if (chkDetails.Checked)
            {
                chkThumbnails_Small.Checked = false;
                chkThumbnails_Medium.Checked = false;
                chkThumbnails_Big.Checked = false;
                chkContent.Checked = false;

                ((ExplorerBrowser)explorerBrowser).ContentOptions.ViewMode = ExplorerBrowserViewMode.Details;
            }
            else
            {
                if (!chkThumbnails_Big.Checked && !chkThumbnails_Small.Checked && !chkContent.Checked && !chkThumbnails_Medium.Checked)
                {
                    chkDetails.Checked = true;
                }
            }
        }

        /// <summary>
        /// Change display to "large thumbnails"; it can be overriden if user uses buttons
        /// </summary>
        private void chkThumbnails_Big_CheckedChanged(object sender, EventArgs e)
        {
            // Thumbnail modes set ThumbnailSize before switching ViewMode to Thumbnail; this
            // button uses thumbnailSize_Big.Height, which is 128.
            if (chkThumbnails_Big.Checked)
            {
                chkThumbnails_Small.Checked = false;
                chkThumbnails_Medium.Checked = false;
                chkDetails.Checked = false;
                chkContent.Checked = false;

                ((ExplorerBrowser)explorerBrowser).ContentOptions.ThumbnailSize = thumbnailSize_Big.Height;
                ((ExplorerBrowser)explorerBrowser).ContentOptions.ViewMode = ExplorerBrowserViewMode.Thumbnail;
            }
            else
            {
                if (!chkThumbnails_Medium.Checked && !chkThumbnails_Small.Checked && !chkContent.Checked && !chkDetails.Checked)
                {
                    chkThumbnails_Big.Checked = true;
                }
            }
        }

        /// <summary>
        /// Medium thumbnails, with the same radio rule: ThumbnailSize becomes 64 before the view
        /// switches to Thumbnail.
        /// </summary>
        private void chkThumbnails_Medium_CheckedChanged(object sender, EventArgs e)
        {
            if (chkThumbnails_Medium.Checked)
            {
                chkThumbnails_Small.Checked = false;
                chkThumbnails_Big.Checked = false;
                chkDetails.Checked = false;
                chkContent.Checked = false;

                ((ExplorerBrowser)explorerBrowser).ContentOptions.ThumbnailSize = thumbnailSize_Medium.Height;
                ((ExplorerBrowser)explorerBrowser).ContentOptions.ViewMode = ExplorerBrowserViewMode.Thumbnail;
            }
            else
            {
                if (!chkThumbnails_Big.Checked && !chkThumbnails_Small.Checked && !chkContent.Checked && !chkDetails.Checked)
                {
                    chkThumbnails_Medium.Checked = true;
                }
            }
        }

        /// <summary>
        /// Small thumbnails, with the same radio rule: ThumbnailSize becomes 32 before the view
        /// switches to Thumbnail.
        /// </summary>
        private void chkThumbnails_Small_CheckedChanged(object sender, EventArgs e)
        {
            if (chkThumbnails_Small.Checked)
            {
                chkThumbnails_Medium.Checked = false;
                chkThumbnails_Big.Checked = false;
                chkDetails.Checked = false;
                chkContent.Checked = false;

                ((ExplorerBrowser)explorerBrowser).ContentOptions.ThumbnailSize = thumbnailSize_Small.Height;
                ((ExplorerBrowser)explorerBrowser).ContentOptions.ViewMode = ExplorerBrowserViewMode.Thumbnail;
            }
            else
            {
                if (!chkThumbnails_Big.Checked && !chkThumbnails_Medium.Checked && !chkContent.Checked && !chkDetails.Checked)
                {
                    chkThumbnails_Small.Checked = true;
                }
            }
        }

        /// <summary>
        /// Go to parent folder
        /// </summary>
        private void cmdFolderUp_Click(object sender, EventArgs e)
        {
            // Stays empty unless GetDirectoryName succeeds.
            string directoryName = "";

            try
            {
                // Starts from the folder of the last completed navigation, not from the selection.
                // With "C:\Data" open and "C:\Data\Sub" selected, Up goes to "C:\". From "C:\" the
                // result is null, so the branch below clears both fields and opens Computer.
                directoryName = Path.GetDirectoryName(currentFolderPath);
                if (directoryName != null)
                {
                    selectedItemPath = directoryName;
                    selectedItemFullName = directoryName;
                    ((ExplorerBrowser)explorerBrowser).Navigate(ShellFileSystemFolder.FromFolderPath(selectedItemPath));
                }
                else
                {
                    selectedItemPath = "";
                    selectedItemFullName = "";
                    ((ExplorerBrowser)explorerBrowser).Navigate((ShellContainer)KnownFolders.Computer);
                }
            }
            catch (System.Exception ex)
            {
                // Errors from path parsing or navigation are logged and the view stays where it
                // was.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Go to specified path
        /// </summary>
        private void cmdNavigate_Click(object sender, EventArgs e)
        {
            try
            {
                // The typed text is used unchanged as a folder path for both fields, and the
                // fields are set once the folder is found, before navigation is attempted. A
                // COMException or a missing folder is turned into a message; any other exception
                // leaves this handler.
                ShellFileSystemFolder folder = ShellFileSystemFolder.FromFolderPath(pathEdit.Text);
                selectedItemPath = pathEdit.Text;
                selectedItemFullName = selectedItemPath;
                ((ExplorerBrowser)explorerBrowser).Navigate(folder);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                MessageBox.Show(LocalizationManager.GetString("NavigationNotPossible"));
            }
            catch (DirectoryNotFoundException)
            {
                MessageBox.Show(LocalizationManager.GetString("NavigationNotPossible"));
            }
        }

        private void pathEdit_TextChanged(object sender, EventArgs e)
        {
            // Go is enabled only while the path box has text; the designer starts it disabled.
            cmdNavigate.Enabled = pathEdit.Text.Length > 0;
        }

        /// <summary>
        /// Empties the browser's navigation log. If the log then reports the change,
        /// NavigationLog_NavigationLogChanged rebuilds the combo and refreshes the back and forward
        /// buttons.
        /// </summary>
        private void cmdCleanHistory_Click(object sender, EventArgs e)
        {
            ((ExplorerBrowser)explorerBrowser).NavigationLog.ClearLog();
        }

        /// <summary>
        /// Moves one step forward in the log. The button is enabled only while the log reports that
        /// it can move forward.
        /// </summary>
        private void cmdNext_Click(object sender, EventArgs e)
        {
            ((ExplorerBrowser)explorerBrowser).NavigateLogLocation(NavigationLogDirection.Forward);
        }

        /// <summary>
        /// Moves one step back in the log. The button is enabled only while the log reports that it
        /// can move back.
        /// </summary>
        private void cmdBack_Click(object sender, EventArgs e)
        {
            ((ExplorerBrowser)explorerBrowser).NavigateLogLocation(NavigationLogDirection.Backward);
        }

        /// <summary>
        /// The combo index is used directly as a log index, which holds because the log handler
        /// fills the combo in log order.
        /// </summary>
        private void navigationHistoryCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            ((ExplorerBrowser)explorerBrowser).NavigateLogLocation(navigationHistoryCombo.SelectedIndex);
        }

        /// <summary>
        /// Reduce icons when nav pane is collapsed
        /// </summary>
        private void ultraSplitter1_CollapsedChanged(object sender, EventArgs e)
        {
            // Collapsing the command pane shrinks every command button to 16x16, and restoring it
            // brings them back to 42x42; ultraFlowLayoutManager1 then reflows them inside
            // grpCommands.
            if (ultraSplitter1.Collapsed)
            {
                chkDetails.Size = smallSize;
                chkContent.Size = smallSize;
                chkThumbnails_Big.Size = smallSize;
                chkThumbnails_Medium.Size = smallSize;
                chkThumbnails_Small.Size = smallSize;
                cmdBack.Size = smallSize;
                cmdFolderUp.Size = smallSize;
                cmdNext.Size = smallSize;
                chkShowNavigation.Size = smallSize;
            } 
            else
            {
                chkDetails.Size = normalSize;
                chkContent.Size = normalSize;
                chkThumbnails_Big.Size = normalSize;
                chkThumbnails_Medium.Size = normalSize;
                chkThumbnails_Small.Size = normalSize;
                cmdBack.Size = normalSize;
                cmdFolderUp.Size = normalSize;
                cmdNext.Size = normalSize;
                chkShowNavigation.Size = normalSize;
            }
        }

        /// <summary>
        /// When an entry is double-clicked, catch the event
        /// </summary>
        private void explorerBrowser_DoubleClick(object sender, EventArgs e)
        {
            // Raises the event directly with selectedItemFullName, which can be a file, a folder
            // or an empty string. Unlike OnItemDoubleClicked, exceptions thrown by subscribers are
            // not caught here.
            var handler = ItemDoubleClicked;
            if (handler != null)
                handler(this, new FileSelectedEventArgs(selectedItemFullName));
        }

        /// <summary>
        /// Show navigation pane
        /// </summary>
        private void chkShowNavigation_CheckedChanged(object sender, EventArgs e)
        {
            ((ExplorerBrowser)explorerBrowser).NavigationOptions.PaneVisibility.Navigation = (chkShowNavigation.Checked) ? PaneVisibilityState.Show : PaneVisibilityState.Hide;
            ((ExplorerBrowser)explorerBrowser).Navigate((ShellContainer)KnownFolders.Computer);
        }

        #endregion

        #endregion
    }
}
