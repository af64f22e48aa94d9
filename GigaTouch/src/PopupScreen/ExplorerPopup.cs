/*
 * A file and folder picker control that keeps three views in step: a folder tree, a list of the
 * chosen folder's contents, and a breadcrumb navigation bar. Init has to run first, because it
 * loads the localized texts, builds the list columns and sort comparers, adds the drive nodes and
 * selects the starting path. Each tree node's Tag holds its DirectoryInfo, and each navigation bar
 * location's Tag holds its matching tree node, so Navigate can move either control to follow the
 * other while it turns off their selection events. Child folders load only when a node is expanded
 * or navigated to. Results reach the host through the SelectedItem setter, which raises
 * FileSelected, and through the EnablePopupCommand and ItemDoubleClicked events.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using PopupScreen;
using GigaTouch.GigaTouchEventArgs;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinEditors;


namespace GigaTouch.PopupScreen
{
    public partial class ExplorerPopup : UserControl
    {
        #region consts
        /// <summary>
        /// Internal keys for the sub-item columns, used when InitList adds them and when
        /// AssignItemsToGroups picks a rule. The display text comes from the columnText_ fields.
        /// The subItemsArray indexes in PopulateListView follow the order in which InitList adds
        /// the columns, not these names.
        /// </summary>
        private const string columnName_Type = "Type";
        private const string columnName_Size = "Size";
        private const string columnName_DateModified = "DateModified";
        private const string columnName_DateCreated = "DateCreated";
        private const string columnName_Attributes = "Attributes";

        /// <summary>
        /// Key of both the tree's root node and the navigation bar's root location.
        /// PopulateChildFolders and SelectDirectory compare keys against it to spot the root.
        /// </summary>
        private const string nodeName_MyComputer = "MyComputer";

        private const string ActionButton_Refresh = "REFRESH";
        private const string ActionButton_FolderUp = "FOLDERUP";
        #endregion

        #region columns titles - based on language file
        /// <summary>
        /// These defaults last only until Init calls InitTextes, which replaces every one of them
        /// with a localized string.
        /// </summary>
        private string columnText_Name = "Name";
        private string columnText_Type = "Type";
        private string columnText_Size = "Size";
        private string columnText_DateModified = "DateModified";
        private string columnText_DateCreated = "DateCreated";
        private string columnText_Attributes = "Attributes";
        #endregion

        #region node titles - based on language file
        /// <summary>
        /// This text becomes the root node's text, so it is also the first segment of every tree
        /// FullPath. Navigate and PopulateChildFolders strip this text plus a backslash to turn a
        /// tree path into a navigation bar path. It must not change after PopulateRoot has run.
        /// </summary>
        private string nodeText_MyComputer = "My Computer";
        private string nodeText_Folder = "File Folder";
        private string nodeText_File = "File";
        #endregion

        #region time descriptors - based on language file
        /// <summary>
        /// Group headers that AssignItemsToGroups chooses for DateTime columns. The tests run from
        /// Today down to TimeAgo, and the first one that matches wins.
        /// </summary>
        private string timeDescriptor_Today = "Today";
        private string timeDescriptor_Yesterday = "Yesterday";
        private string timeDescriptor_LastWeek = "LastWeek";
        private string timeDescriptor_ThisMonth = "Earlier this month";
        private string timeDescriptor_ThisYear = "Earlier this year";
        private string timeDescriptor_LastYear = "Last year";
        private string timeDescriptor_TimeAgo = "A long time ago";
        #endregion

        #region size descriptors - based on language file
        /// <summary>
        /// Group headers for the size column. The limits compared against them are in kilobytes,
        /// because that is the unit the size sub-item holds.
        /// </summary>
        private string sizeDescriptor_Folder = "Folder";
        private string sizeDescriptor_Zero = "Zero";
        private string sizeDescriptor_Tiny = "Tiny";
        private string sizeDescriptor_Small = "Small";
        private string sizeDescriptor_Medium = "Medium";
        private string sizeDescriptor_Large = "Large";
        private string sizeDescriptor_Huge = "Huge";
        private string sizeDescriptor_Colossal = "Colossal";
        #endregion

        #region more text - based on language file
        /// <summary>
        /// Texts for the tooltip that listFiles_ToolTipDisplaying builds for folder items.
        /// </summary>
        private string ToolTipText_EmptyFolder = "Folder is empty";
        private string ToolTipText_SubFolders = "Folders";
        private string ToolTipText_SubFiles = "Files";
        #endregion

        /// <summary>
        /// Backing field for the FileSystemSupport property, which creates the helper on first
        /// read. Code in this class goes through the property, so this field is never read while
        /// still null.
        /// </summary>
        private FileSystemSupport fileSystemSupport;
        /// <summary>
        /// listFiles_KeyDown sets this after it handles Enter, so that listFiles_KeyPress swallows
        /// the key press that follows. KeyPress clears it straight away, so only one key press is
        /// ever eaten.
        /// </summary>
        private bool eatNextKeyPress = false;

        #region icons
        /// <summary>
        /// ImageSize values set by the three thumbnail radio buttons. SetAppearance uses the width
        /// of the current size when it scales picture thumbnails.
        /// </summary>
        private static Size thumbnailSize_Small = new Size(32, 32);
        private static Size thumbnailSize_Medium = new Size(64, 64);
        private static Size thumbnailSize_Big = new Size(128, 128);

        /// <summary>
        /// These are static, so every instance of the control shares the same resource bitmaps.
        /// </summary>
        private static Bitmap Icon_CDRom = global::GigaTouch.Properties.Resources.NodeCD;
        private static Bitmap Icon_MyComputer = global::GigaTouch.Properties.Resources.NodeComputer;
        private static Bitmap Icon_FolderLarge = global::GigaTouch.Properties.Resources.NodeFolder_64;
        private static Bitmap Icon_FolderMedium = global::GigaTouch.Properties.Resources.nodeFolder32;
        private static Bitmap Icon_FolderSmall = global::GigaTouch.Properties.Resources.NodeFolder_16;
        private static Bitmap Icon_FolderSmallOpen = global::GigaTouch.Properties.Resources.NodeFolderOpen_16;
        private static Bitmap Icon_LocalDisk = global::GigaTouch.Properties.Resources.NodeHardDisk;
        private static Bitmap Icon_NetworkDrive = global::GigaTouch.Properties.Resources.NodeNetworkDisk;
        private static Bitmap Icon_Refresh = global::GigaTouch.Properties.Resources.cmdRefresh16;
        private static Bitmap Icon_FolderUp = global::GigaTouch.Properties.Resources.CmdFolderUp_16;
        private static Bitmap Icon_RemovableDevice = global::GigaTouch.Properties.Resources.NodeRemovable;
        #endregion

        /// <summary>
        /// for cacheing appearances to allow for reuse in later items 
        /// (without this approach, each item would have to set its own appearance which is very taxing on memory usage)
        /// </summary>
        private Dictionary<string, AppearanceBase> cachedAppearances;
        

        /// <summary>
        /// The node whose contents PopulateListView loaded last. SetFilter and RefreshList reload
        /// the list from it. It stays null until a node with a Tag has been shown, and
        /// PopulateListView ignores a null node.
        /// </summary>
        private UltraTreeNode actualNode;

        /// <summary>
        /// The value SelectedItem returns. It can be a full file path, a full folder path, a
        /// two-character drive text such as "C:", or the root key.
        /// </summary>
        private string selectedItem = "";
        
        /// <summary>
        /// Extension list separated by semicolons, set by Init or SetFilter. When it is empty,
        /// files are limited only by allowFile and the .sys/.dll rule.
        /// </summary>
        private string filter = "";
        
        /// <summary>
        /// allowFolder and allowFile decide which kinds of entries may become SelectedItem and turn
        /// on the positive popup command. allowFile also decides whether any file item in the list
        /// is enabled.
        /// </summary>
        private bool allowFolder = false;
        private bool allowFile = false;

        /// <summary>
        /// Tells Navigate which control started the move, so it updates the other control and does
        /// not push the change back to its source.
        /// </summary>
        private enum NavigateSource
        {
            Tree = 0,
            NavigationBar = 1,
        }

        /// <summary>
        /// Only builds the child controls. Nothing is loaded until Init is called.
        /// </summary>
        public ExplorerPopup()
        {            
            InitializeComponent();
        }

        #region init
        /// <summary>
        /// Returns Ok on success. If any step throws, it returns whatever code
        /// GigaTouchGlobal.WriteException gives for the exception, and the control may be left
        /// partly set up.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(string pTitle, string pInstructions,
            string pFilter, string pInitialDirectory, bool pAllowFolder, bool pAllowFile)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            { 
                lblTitle.Text = pTitle;
                lblInstructions.Text = pInstructions;
                filter = pFilter;
                allowFolder = pAllowFolder;
                allowFile = pAllowFile;

                // The order matters here. InitList reads the column texts that InitTextes sets.
                // SelectDirectory walks the locations that PopulateRoot creates.
                InitTextes();
                InitTree();                
                InitList(GigaTouchGlobal.ExplorerViewMode.Details);
                InitNavigationBar();
                              
                // Adds the root node, its drive children and the matching navigation bar
                // locations, then selects the root.
                PopulateRoot();

                //init selection
                if (File.Exists(pInitialDirectory) && allowFile)
                    selectedItem = pInitialDirectory;
                else if (Directory.Exists(pInitialDirectory) && allowFolder)
                    selectedItem = pInitialDirectory;
                else if ( pInitialDirectory != "" && Directory.Exists(Path.GetDirectoryName(pInitialDirectory)))
                    selectedItem = Path.GetDirectoryName(pInitialDirectory);

                // SelectDirectory gets the raw path, not selectedItem. The tree and list therefore
                // go as deep as the path exists. Example: "C:\data\a.txt" with allowFile false and
                // C:\data present sets selectedItem to "C:\data", while SelectDirectory still
                // tries to highlight a.txt. An empty path leaves the root selected.
                SelectDirectory(pInitialDirectory);
            }
            catch (Exception ex)
            {
                // Any failure in the steps above becomes the returned code, and the exception is
                // not rethrown.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Loads each caption, descriptor and tooltip from LocalizationManager by key and stores it
        /// in the fields above. It also attaches tooltips to the view buttons and command buttons.
        /// It must run before InitList and PopulateRoot, which read these fields.
        /// </summary>
        private void InitTextes()
        {
            columnText_Name = GigaTouch.Localization.LocalizationManager.GetString("FSColumnName");
            columnText_Type = GigaTouch.Localization.LocalizationManager.GetString("FSColumnType");
            columnText_Size = GigaTouch.Localization.LocalizationManager.GetString("FSColumnSize");
            columnText_DateModified = GigaTouch.Localization.LocalizationManager.GetString("FSColumnDateModified");
            columnText_DateCreated = GigaTouch.Localization.LocalizationManager.GetString("FSColumnDateCreated");
            columnText_Attributes = GigaTouch.Localization.LocalizationManager.GetString("FSColumnAttributes");

            nodeText_MyComputer = GigaTouch.Localization.LocalizationManager.GetString("FSNodeMyComputer");
            nodeText_Folder = GigaTouch.Localization.LocalizationManager.GetString("FSNodeFolder");
            nodeText_File = GigaTouch.Localization.LocalizationManager.GetString("FSNodeFile");

            timeDescriptor_Today = GigaTouch.Localization.LocalizationManager.GetString("FSTimeToday");
            timeDescriptor_Yesterday = GigaTouch.Localization.LocalizationManager.GetString("FSTimeYesterday");
            timeDescriptor_LastWeek = GigaTouch.Localization.LocalizationManager.GetString("FSTimeLastWeek");
            timeDescriptor_ThisMonth = GigaTouch.Localization.LocalizationManager.GetString("FSTimeThisMonth");
            timeDescriptor_ThisYear = GigaTouch.Localization.LocalizationManager.GetString("FSTimeThisYear");
            timeDescriptor_LastYear = GigaTouch.Localization.LocalizationManager.GetString("FSTimeLastYear");
            timeDescriptor_TimeAgo = GigaTouch.Localization.LocalizationManager.GetString("FSTimeTimeAgo");

            sizeDescriptor_Folder = GigaTouch.Localization.LocalizationManager.GetString("FSSizeFolder");
            sizeDescriptor_Zero = GigaTouch.Localization.LocalizationManager.GetString("FSSizeZero");
            sizeDescriptor_Tiny = GigaTouch.Localization.LocalizationManager.GetString("FSSizeTiny");
            sizeDescriptor_Small = GigaTouch.Localization.LocalizationManager.GetString("FSSizeSmall");
            sizeDescriptor_Medium = GigaTouch.Localization.LocalizationManager.GetString("FSSizeMedium");
            sizeDescriptor_Large = GigaTouch.Localization.LocalizationManager.GetString("FSSizeLarge");
            sizeDescriptor_Huge = GigaTouch.Localization.LocalizationManager.GetString("FSSizeHuge");
            sizeDescriptor_Colossal = GigaTouch.Localization.LocalizationManager.GetString("FSSizeColossal");

            ToolTipText_EmptyFolder = GigaTouch.Localization.LocalizationManager.GetString("ToolTipText_EmptyFolder");
            ToolTipText_SubFolders = GigaTouch.Localization.LocalizationManager.GetString("ToolTipText_SubFolders");
            ToolTipText_SubFiles = GigaTouch.Localization.LocalizationManager.GetString("ToolTipText_SubFiles");

            toolTip1.SetToolTip(chkDetails, GigaTouch.Localization.LocalizationManager.GetString("ViewDetails"));
            toolTip1.SetToolTip(chkIcons, GigaTouch.Localization.LocalizationManager.GetString("ViewIcons"));
            toolTip1.SetToolTip(chkThumbnails_Big, GigaTouch.Localization.LocalizationManager.GetString("ViewBigThumbnails"));
            toolTip1.SetToolTip(chkThumbnails_Medium, GigaTouch.Localization.LocalizationManager.GetString("ViewMediumThumbnails"));
            toolTip1.SetToolTip(chkThumbnails_Small, GigaTouch.Localization.LocalizationManager.GetString("ViewSmallThumbnails"));
            toolTip1.SetToolTip(cmdFolderUp, GigaTouch.Localization.LocalizationManager.GetString("FolderUp"));
            toolTip1.SetToolTip(cmdRefresh, GigaTouch.Localization.LocalizationManager.GetString("Refresh"));
        }

        /// <summary>
        /// The InitializeLocations handler is attached here in code. It sends the navigation bar's
        /// requests for child locations through Navigate, which loads the folders of the matching
        /// tree node.
        /// </summary>
        private void InitNavigationBar()
        {
            navigationBarFolders.InitializeLocations += new Infragistics.Win.Misc.UltraWinNavigationBar.InitializeLocationsHandler(navigationBarFolders_InitializeLocations);
        }

        /// <summary>
        /// Sets the starting view, the list's selection, image, column, sorting and sizing
        /// settings. It does not load any items.
        /// </summary>
        private void InitList(GigaTouchGlobal.ExplorerViewMode initialStyle)
        {
            #region select initial style
            // Setting Checked runs that button's CheckedChanged handler, which sets listFiles.View
            // and calls RefreshList. At this point actualNode is still null, so no items are
            // loaded yet.
            switch (initialStyle)
            {
                case GigaTouchGlobal.ExplorerViewMode.Thumbnails_32:
                    chkThumbnails_Big.Checked = true;
                    break;
                case GigaTouchGlobal.ExplorerViewMode.Thumbnails_64:
                    chkThumbnails_Big.Checked = true;
                    break;
                case GigaTouchGlobal.ExplorerViewMode.Thumbnails_128:
                    chkThumbnails_Big.Checked = true;
                    break;
                case GigaTouchGlobal.ExplorerViewMode.Icons:
                    chkIcons.Checked = true;
                    break;
                default:
                    chkDetails.Checked = true;
                    break;
            }
            #endregion


            listFiles.ItemSettings.LassoSelectMode = LassoSelectMode.LeaveManualItemsSelected;
            listFiles.ItemSettings.SelectionType = SelectionType.Default;
            
            // Folder items never get their own appearance (SetAppearance skips anything without a
            // FileInfo), so they show this default image. listFiles_ViewChanged resets it whenever
            // the view changes.
            listFiles.ItemSettings.DefaultImage =  GetFolderIcon(listFiles.View);
            // Starting thumbnail size. Each thumbnail radio button overwrites it with its own size
            // before reloading the list.
            listFiles.ViewSettingsThumbnails.ImageSize = new Size(64, 64);


            //add columns
            listFiles.SubItemColumns.Clear();

            //add name column. name of the main column can not be changed (not meaning the displayed text, which can be altered)
            listFiles.MainColumn.Text = columnText_Name;

            //show the sub-item columns by default in details view
            listFiles.ViewSettingsDetails.SubItemColumnsVisibleByDefault = true;


            // Lets the tiles view show sub-item values. Columns that are turned off further down
            // stay hidden there too.
            listFiles.ViewSettingsTiles.SubItemsVisibleByDefault = true;

            listFiles.ItemSettings.SubItemsVisibleInToolTipByDefault = true;
            // Editing is off so that an item's text always stays the real file or folder name,
            // which listFiles_ItemActivated joins to the current path.
            listFiles.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;

            //add sub-item column with size
            UltraListViewSubItemColumn sizeColumn = listFiles.SubItemColumns.Add(
                columnName_Size);
            // Size is the first sub-item column added, so it is index 0 in PopulateListView,
            // followed by Type 1, DateModified 2, DateCreated 3 and Attributes 4. Reordering these
            // blocks means changing those indexes too.
            sizeColumn.Text = columnText_Size;
            // Holds kilobytes as a long. Example: a 1500-byte file is stored as
            // Math.Ceiling(1500/1024.0) = 2 and shown as "2 KB". Folders store null and show
            // nothing.
            sizeColumn.DataType = typeof(long);
            sizeColumn.Format = FileSizeFormat;
            sizeColumn.SubItemAppearance.TextHAlign = HAlign.Right;

            //add sub-item column with extension
            UltraListViewSubItemColumn extensionColumn = listFiles.SubItemColumns.Add(
                columnName_Type);
            extensionColumn.Text = columnText_Type;
            extensionColumn.DataType = typeof(string);

            //add sub-item column with date modified
            UltraListViewSubItemColumn dateModifiedItemColumn = 
                listFiles.SubItemColumns.Add(columnName_DateModified);
            dateModifiedItemColumn.Text = columnText_DateModified;
            // DateFormat is read once here, so the column keeps the short date and time patterns
            // of the culture that was current at Init.
            dateModifiedItemColumn.DataType = typeof(DateTime);
            dateModifiedItemColumn.Format = DateFormat;

            //add sub-item column with date created
            UltraListViewSubItemColumn dateCreatedItemColumn = listFiles.SubItemColumns.Add(
                columnName_DateCreated);
            dateCreatedItemColumn.Text = columnText_DateCreated;
            dateCreatedItemColumn.DataType = typeof(DateTime);
            dateCreatedItemColumn.Format = DateFormat;
            // The created-date and attributes columns still carry values for sorting and grouping,
            // but they are hidden in tiles view, details view and tooltips.
            dateCreatedItemColumn.VisibleInTilesView = Infragistics.Win.DefaultableBoolean.False;
            dateCreatedItemColumn.VisibleInDetailsView = Infragistics.Win.DefaultableBoolean.False;
            dateCreatedItemColumn.VisibleInToolTip = Infragistics.Win.DefaultableBoolean.False;

            //add sub-item column with attributes
            UltraListViewSubItemColumn attributesItemColumn = listFiles.SubItemColumns.Add(
                columnName_Attributes);
            attributesItemColumn.Text = columnText_Attributes;
            attributesItemColumn.DataType = typeof(string);
            attributesItemColumn.VisibleInTilesView = Infragistics.Win.DefaultableBoolean.False;
            attributesItemColumn.VisibleInDetailsView = Infragistics.Win.DefaultableBoolean.False;
            attributesItemColumn.VisibleInToolTip = Infragistics.Win.DefaultableBoolean.False;

            #region group settings
            //groups will be set manually, so initially disable grouping
            listFiles.ShowGroups = false;



            //set sort comparer for main column
            listFiles.MainColumn.SortComparer = new FileSystemSortComparer(listFiles.MainColumn);
            //set sort comparer for sub-item columns
            for (int i = 0; i < listFiles.SubItemColumns.Count; i++)
            {
                // Each sub-item column, like the main column above, gets its own
                // FileSystemSortComparer built for that column.
                UltraListViewSubItemColumn subItemColumn = listFiles.SubItemColumns[i];
                subItemColumn.SortComparer = new FileSystemSortComparer(subItemColumn);
            }

            #endregion

            // Starting auto-size rule for the details columns. PopulateListView later resizes the
            // main column again with a mode that depends on the item count.
            listFiles.ViewSettingsDetails.ColumnAutoSizeMode = 
                ColumnAutoSizeMode.Header | ColumnAutoSizeMode.VisibleItems;

            listFiles.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
        }

        /// <summary>
        /// CheckOnExpand shows an expansion indicator on nodes that have no children yet, so
        /// folders loaded on demand can still be expanded. treeFolders_BeforeExpand fills them at
        /// that point.
        /// </summary>
        private void InitTree()
        {
            treeFolders.DisplayStyle = UltraTreeDisplayStyle.WindowsVista;

            treeFolders.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
        }
        #endregion

        #region public methods
        


        /// <summary>
        /// the fully qualified directory or file path selected by the user
        /// </summary>
        public string SelectedItem
        {
            // Returns the stored value as it is and does not check that the path exists.
            get { return selectedItem; }
            // Assigning through this property raises FileSelected with the new value. Several
            // handlers write the selectedItem field directly for drive texts, and those writes
            // raise no event.
            set
            {
                selectedItem = value;
                this.FileSelected(this, new FileSelectedEventArgs(value));                
            }
        }

        /// <summary>
        /// file system helper, created on first use
        /// </summary>
        public FileSystemSupport FileSystemSupport
        {
            // Creates the helper on first read and returns the same instance afterwards, until the
            // control goes away.
            get
            {
                if (fileSystemSupport == null)
                {
                    fileSystemSupport = new FileSystemSupport();
                }

                return fileSystemSupport;
            }
        }

        #endregion

        #region formats
        /// <summary>
        /// Joins the current culture's short date pattern and short time pattern with a space. For
        /// example, the patterns "M/d/yyyy" and "h:mm tt" give "M/d/yyyy h:mm tt".
        /// </summary>
        private static string DateFormat
        {
            get
            {
                return string.Format("{0} {1}",
                    CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
                    CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern);
            }
        }

        /// <summary>
        /// Number format pattern for the long values in the size column. " KB" is a literal suffix,
        /// and the value is already in kilobytes, so no scaling takes place.
        /// </summary>
        private static string FileSizeFormat
        {
            get { return "#,###,##0 KB"; }
        }
        #endregion

        #region utilities
        /// <summary>
        /// populate the root node of the tree and list after initialization
        /// </summary>
        private void PopulateRoot()
        {
            //create the root node
            UltraTreeNode rootNode = treeFolders.Nodes.Add(nodeName_MyComputer,
                nodeText_MyComputer);

            //set its image
            rootNode.Override.NodeAppearance.Image = Icon_MyComputer;
            // Sets the image for the expanded state as well, so the root keeps the computer icon
            // when it opens.
            rootNode.Override.ExpandedNodeAppearance.Image = Icon_MyComputer;

            // The navigation bar's root location is keyed and linked to the tree root. Its text is
            // left out of full paths, so those paths start at the drive entries.
            UltraNavigationBarLocation rootLocation = this.navigationBarFolders.RootLocation;

            rootLocation.Key = nodeName_MyComputer;
            rootLocation.Settings.Appearance.Image = Icon_MyComputer;
            rootLocation.IncludeTextInFullPath = false;

            //connect the root location to the root node
            rootLocation.Tag = rootNode;

            #region add a node for each logical drive
            // Drives whose type is Unknown are skipped, so they appear in neither the tree nor the
            // navigation bar.
            foreach (string driveString in FileSystemSupport.GetLogicalDrives())
            {
                GigaTouchGlobal.DriveType driveType = FileSystemSupport.GetDriveType(driveString);

                if (driveType == GigaTouchGlobal.DriveType.Unknown)
                    continue;

                // Keeps the first two characters, so "C:\" becomes "C:". A root shorter than two
                // characters, such as "/", is kept whole.
                string driveLetter = driveString.Length >= 2 ? driveString.Substring(0,2) : driveString;

                // Builds the drive's label from the helper's text for its type plus the letter in
                // parentheses, for example "<type text> (C:)". treeFolders_AfterSelect later
                // recovers the letter from this "(C:)" part of the node key.
                string driveName = string.Format("{0} ({1})",
                    FileSystemSupport.GetDisplayString(driveType),
                    driveLetter);

                Bitmap bitmap = null;

                UltraTreeNode node = rootNode.Nodes.Add(driveName);
                // The drive's root directory is stored on the node. PopulateListView and
                // PopulateChildFolders pass the node to FileSystemSupport to read its contents.
                node.Tag = new DirectoryInfo(driveString);

                // Drive locations are keyed by the bare letter, for example "C:". Their child
                // folders are later keyed by full path ("C:\foo"), which is the key scheme
                // SelectDirectory rebuilds.
                UltraNavigationBarLocation navLocation = rootLocation.Locations.Add(
                    driveLetter, driveLetter);

                navLocation.DisplayText = driveName;

                navLocation.Tag = node;

                // Drive types not listed here leave bitmap null, so they keep the default folder
                // image set after the loop.
                switch (driveType)
                {
                    case GigaTouchGlobal.DriveType.CDRom:
                        bitmap = Icon_CDRom;
                        break;
                    case GigaTouchGlobal.DriveType.Fixed:
                        bitmap = Icon_LocalDisk;
                        break;
                    case GigaTouchGlobal.DriveType.Remote:
                        bitmap = Icon_NetworkDrive;
                        break;
                    case GigaTouchGlobal.DriveType.Removable:
                        bitmap = Icon_RemovableDevice;
                        break;
                }

                if (bitmap != null)
                {
                    node.Override.NodeAppearance.Image = bitmap;
                    node.Override.ExpandedNodeAppearance.Image = bitmap;
                    navLocation.Settings.Appearance.Image = bitmap;
                }
            }
            #endregion

            // Default images for every node and location that has no image of its own, which means
            // all folder nodes. The open-folder image shows while a node is expanded.
            this.treeFolders.Override.NodeAppearance.Image = Icon_FolderSmall;
            this.treeFolders.Override.ExpandedNodeAppearance.Image = Icon_FolderSmallOpen;
            this.navigationBarFolders.LocationSettings.Appearance.Image = Icon_FolderSmall;

            // Selecting the root runs treeFolders_AfterSelect, which navigates to it.
            // PopulateListView returns at once there because the root node has no Tag, so the list
            // stays empty.
            rootNode.Expanded = true;

            rootNode.Selected = true;

            // Making the root active sets the navigation bar's starting point. SelectDirectory
            // then walks down from RootLocation.
            this.navigationBarFolders.ActiveLocation = rootLocation;
        }

        /// <summary>
        /// clear and fill the item list with folders and files inside the given tree node
        /// </summary>
        /// <param name="node"></param>
        private void PopulateListView(UltraTreeNode node)
        {
            // The filter string is split lazily, at most once per call, on the first file that
            // needs it, and then reused for every later file in the same folder.
            string[] filters = null;

            // The root node has no Tag, so selecting it leaves the current list contents in place.
            if (node == null || node.Tag == null)
            {
                return;
            }

            // Stored before loading, so that SetFilter and RefreshList reload this node even if
            // the loading below throws.
            actualNode = node;

            try
            {
                // BeginUpdate is paired with EndUpdate in the finally block, so the list always
                // ends its update batch and the wait cursor is always reset, even if reading the
                // folder fails.
                listFiles.BeginUpdate();

                this.Cursor = Cursors.WaitCursor;

                listFiles.Items.Clear();

                //add sub-folders
                DirectoryInfo[] subDirectories = FileSystemSupport.GetDirectories(node);
                // Folders and files are built into separate arrays and added in two AddRange
                // calls, folders first.
                UltraListViewItem[] items = new UltraListViewItem[subDirectories.Length];

                for (int i = 0; i < subDirectories.Length; i++)
                {
                    DirectoryInfo subDirectory = subDirectories[i];

                    //create the array of subitems to be passed in the item constructor
                    UltraListViewSubItem[] subItemsArray =
                        new UltraListViewSubItem[listFiles.SubItemColumns.Count];

                    // Every slot gets a sub-item, so each of the listFiles.SubItemColumns.Count
                    // indexes is filled before the values are assigned by position.
                    for (int c = 0; c < subItemsArray.Length; c++)
                    {
                        subItemsArray[c] = new UltraListViewSubItem();
                    }

                    //sub-item for size column
                    subItemsArray[0].Value = null;

                    //sub-item for extension column
                    subItemsArray[1].Value = nodeText_Folder;

                    //sub-item for date modified column
                    subItemsArray[2].Value = subDirectory.LastWriteTime;

                    //sub-item for date created column
                    subItemsArray[3].Value = subDirectory.CreationTime;

                    //sub-item for attributes column
                    subItemsArray[4].Value = FileSystemSupport.GetDisplayString(
                        subDirectory.Attributes);

                    //create the item
                    UltraListViewItem item = new UltraListViewItem(
                        subDirectory.Name, subItemsArray);

                    //attach the directory info to the tag of the item
                    item.Tag = subDirectory;

                    items[i] = item;
                }

                //add files of current directory
                FileInfo[] files = FileSystemSupport.GetFiles(node);
                UltraListViewItem[] fileItems = new UltraListViewItem[files.Length];

                for (int i = 0; i < files.Length; i++)
                {
                    // Below, the file size is stored in whole kilobytes rounded up: 0 bytes gives
                    // 0, 1 byte gives 1, 1024 gives 1 and 1025 gives 2.
                    FileInfo file = files[i];

                    //create the array of subitems to be passed in the item constructor
                    UltraListViewSubItem[] subItemsArray =
                        new UltraListViewSubItem[listFiles.SubItemColumns.Count];

                    for (int c = 0; c < subItemsArray.Length; c++)
                    {
                        subItemsArray[c] = new UltraListViewSubItem();
                    }

                    //sub-item for size column
                    subItemsArray[0].Value = (long)Math.Ceiling(file.Length / 1024.00);

                    //sub-item for extension column
                    subItemsArray[1].Value = FileSystemSupport.GetFileType(file.FullName);

                    //sub-item for date modified column
                    subItemsArray[2].Value = file.LastWriteTime;

                    //sub-item for date created column
                    subItemsArray[3].Value = file.CreationTime;

                    //sub-item for attributes column
                    subItemsArray[4].Value = FileSystemSupport.GetDisplayString(
                        file.Attributes);

                    //create the item
                    UltraListViewItem item = new UltraListViewItem(
                        file.Name, subItemsArray);

                    //attach the file info to the tag of the item
                    item.Tag = file;

                    #region set filter
                    //search extension in filter. only .text allowed
                    if(!allowFile)
                    {
                        // When files are not allowed, every file is shown but disabled.
                        // listFiles_ItemActivated and listFiles_ItemDoubleClick ignore disabled
                        // items.
                        item.Enabled = false;
                    }
                    else
                    {

                        #region exclude system files and dlls
                        // .sys and .dll files are disabled, whatever their letter case.
                        if(file.Extension.ToLower() == ".sys" || file.Extension.ToLower() == ".dll")
                        {
                            item.Enabled = false;
                        }
                        #endregion

                        #region set the allowed extensions
                        // An empty filter leaves Enabled as the checks above set it.
                        if (filter != "")
                        {
                            if(filters == null)
                            {
                                // Normalizes each entry: removes one leading space, adds a dot if
                                // there is none, and lowercases it. For example "txt; .LOG"
                                // becomes ".txt" and ".log".
                                filters = filter.Split(';');

                                for (int iFilter = 0; iFilter < filters.Length; iFilter++)
                                {
                                    if (filters[iFilter].StartsWith(" "))
                                        filters[iFilter] = filters[iFilter].Substring(1);
                                    if (!filters[iFilter].StartsWith("."))
                                        filters[iFilter] = "." + filters[iFilter];

                                    filters[iFilter] = filters[iFilter].ToLower();
                                }
                            }

                            //if filter found, allowed extensions apply
                            //disallow all then search in the list
                            if (filters != null)
                            {
                                // Starts from disabled, so a file is enabled only when the loop
                                // below finds a match.
                                item.Enabled = false;

                                for (int iFilter = 0; iFilter < filters.Length; iFilter++)
                                {
                                    // Files without an extension are enabled whenever a filter is
                                    // set, because Split always returns at least one entry and
                                    // this test runs on the first pass.
                                    if (file.Extension == "")
                                    {
                                        //allow files without extensions.
                                        //files without extension are alway allowed
                                        item.Enabled = true;
                                        break;
                                    }

                                    // Both sides are lowercase, so matching ignores case. For
                                    // example "Notes.TXT" has ".txt" and matches the entry ".txt".
                                    if (file.Extension.ToLower() == filters[iFilter])
                                    {
                                        item.Enabled = true;
                                        break;
                                    }

                                    if (file.Name.ToLower() == filters[iFilter])
                                    {
                                        item.Enabled = true;
                                        break;
                                    }
                                }

                            }

                        }
                        #endregion
                    }
                    #endregion

                    // Runs after Enabled is settled. Only file items get here. Folder items rely
                    // on the list's DefaultImage.
                    SetAppearance(item);

                    fileItems[i] = item;
                }

                // Folders are added before files. The order finally shown also depends on the sort
                // comparers set up in InitList.
                listFiles.Items.AddRange(items);
                listFiles.Items.AddRange(fileItems);

                // Rebuilds the groups for the new items. While ShowGroups is false this only
                // clears the old groups.
                AssignItemsToGroups();

                ColumnAutoSizeMode mode = ColumnAutoSizeMode.Header;

                // Measuring every item is limited to lists of up to 100 items. Larger lists, for
                // example 250 items, are measured on the visible rows only (Header |
                // VisibleItems).
                if (listFiles.Items.Count <= 100)
                {
                    mode |= ColumnAutoSizeMode.AllItems;
                }
                else
                {
                    mode |= ColumnAutoSizeMode.VisibleItems;
                }

                this.listFiles.MainColumn.PerformAutoResize(mode);
            }
            finally
            {
                // Runs even when reading the folder throws. The exception itself still reaches the
                // caller, whose event handler logs it.
                this.Cursor = Cursors.Default;

                listFiles.EndUpdate();
            }
        }

        /// <summary>
        /// generate the child directories of folders panne according to the given 
        /// navigation bar location
        /// </summary>
        /// <param name="location"></param>
        private void PopulateChildFolders(UltraNavigationBarLocation location)
        {
            // Uses the tree node stored in the location's Tag. A location whose Tag is not an
            // UltraTreeNode gives null here.
            UltraTreeNode node = location.Tag as UltraTreeNode;

            PopulateChildFolders(node, location);
        }

        /// <summary>
        /// generate the child directories of folders panel according to the given 
        /// tree node full path
        /// </summary>
        /// <param name="node"></param>
        private void PopulateChildFolders(UltraTreeNode node)
        {
            UltraNavigationBarLocation location = null;
            // Turns the tree path into a navigation bar path by removing the root text and its
            // backslash. For example, with root text "My Computer", "My Computer\Local Disk (C:)"
            // becomes "Local Disk (C:)". For the root itself nothing is removed, and FromFullPath
            // may return null.
            string nodeName = node.FullPath;

            if (nodeName.StartsWith(nodeText_MyComputer + "\\"))
            {
                nodeName = nodeName.Substring((nodeText_MyComputer + "\\").Length);
            }
            location = this.navigationBarFolders.FromFullPath(nodeName);

            PopulateChildFolders(node, location);
        }

        /// <summary>
        /// generate the child directories for given tree node according to the 
        /// given naviagtion bar location
        /// </summary>
        /// <param name="node"></param>
        /// <param name="location"></param>
        private void PopulateChildFolders(UltraTreeNode node, UltraNavigationBarLocation location)
        {
            // Children are loaded once and then kept. In this file only Close clears them, and
            // RefreshList reloads the list but never the tree.
            if (node.HasNodes)
            {
                // It means we have already populated the sub folders for this folder
                return;
            }

            // Any node that is not the root is a folder or a drive, and its subfolders are read
            // through FileSystemSupport using the node's Tag.
            if (node.Key != nodeName_MyComputer)
            {
                DirectoryInfo[] directories = FileSystemSupport.GetDirectories(node);

                // A folder without subfolders gets no children, so the next expand or navigation
                // asks FileSystemSupport again.
                if (directories == null || directories.Length == 0)
                    return;

                for (int i = 0; i < directories.Length; i++)
                {
                    DirectoryInfo directory = directories[i];

                    //add the new child node to the parent node
                    UltraTreeNode childNode = node.Nodes.Add(directory.FullName, directory.Name);

                    // The directory is stored so that later calls to PopulateListView and
                    // PopulateChildFolders can read this folder's contents.
                    childNode.Tag = directory;

                    //add the new child node to navigation bar location
                    //use fully qualified name as key to make each directory
                    //path accessible directly w/o navigating the location hierarchy
                    UltraNavigationBarLocation childLocation = location.Locations.Add(
                        directory.FullName, directory.Name);

                    //attach the child node to the location tag
                    childLocation.Tag = childNode;
                }
            }
            else if (node.Key == nodeName_MyComputer && node.Nodes.Count == 0) //add drive names
            {
                //if location is null, create it to use for expanded mydocument which is beging
                // populated for tree
                if (location == null)
                {
                    // When the navigation bar gives no location for the root, a separate location
                    // is made only to receive the drive locations. It is not attached to the
                    // navigation bar here, so the drives are added to the tree only.
                    location = new UltraNavigationBarLocation(nodeName_MyComputer, nodeText_MyComputer);
                }

                #region add a node for each logical drive
                // Uses the same drive rules as PopulateRoot: Unknown types are skipped, keys are
                // two-character letters, and images are picked by type.
                foreach (string driveString in FileSystemSupport.GetLogicalDrives())
                {
                    GigaTouchGlobal.DriveType driveType = FileSystemSupport.GetDriveType(driveString);

                    if (driveType == GigaTouchGlobal.DriveType.Unknown)
                        continue;

                    string driveLetter = driveString.Length >= 2 ? driveString.Substring(0, 2) : driveString;

                    string driveName = string.Format("{0} ({1})",
                        FileSystemSupport.GetDisplayString(driveType),
                        driveLetter);

                    Bitmap bitmap = null;

                    UltraTreeNode driveNode = node.Nodes.Add(driveName);
                    driveNode.Tag = new DirectoryInfo(driveString);

                    UltraNavigationBarLocation driveLocation = location.Locations.Add(driveLetter, driveLetter);

                    driveLocation.DisplayText = driveName;

                    driveLocation.Tag = driveNode;

                    switch (driveType)
                    {
                        case GigaTouchGlobal.DriveType.CDRom:
                            bitmap = Icon_CDRom;
                            break;
                        case GigaTouchGlobal.DriveType.Fixed:
                            bitmap = Icon_LocalDisk;
                            break;
                        case GigaTouchGlobal.DriveType.Remote:
                            bitmap = Icon_NetworkDrive;
                            break;
                        case GigaTouchGlobal.DriveType.Removable:
                            bitmap = Icon_RemovableDevice;
                            break;
                    }

                    if (bitmap != null)
                    {
                        driveNode.Override.NodeAppearance.Image = bitmap;
                        driveNode.Override.ExpandedNodeAppearance.Image = bitmap;
                        driveLocation.Settings.Appearance.Image = bitmap;
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// set the folders and file panels accordingly on start up to represent the given
        /// directory
        /// </summary>
        /// <param name="targetDirectory"></param>
        private void SelectDirectory(string targetDirectory)
        {
            // Walks the navigation bar locations one path segment at a time and navigates to the
            // deepest one that matches. If the last segment is missing, it activates a list item
            // whose name matches that segment.
            UltraNavigationBarLocation location = null;

            //setting properties of navigation bar and tree control 
            //will invoke their respective initializenodes events, 
            //which in return will call populate methods, so no need to populate
            //the tree and list from here

            if (targetDirectory != "")
            {
                // Off Windows the path may hold '/' and '\' (MONO_IOMAP): both separate folders.
                string[] subFolderNames = targetDirectory.Split('\\', '/');

                string locationKey = "";

                string lastFolderName = "";

                bool foundPath = false;


                /*
                 * test folder: C:\foo\bar
                 * 
                 * windows supports a folder names with backslash e.g. c:\foo\bla\foo
                 * will be interpreted as the subfolder 'foo' of c:\foo\bla
                 * in navigation bar, backslash delimiter cannot be used because it belongs 
                 * to file system and you can make an accidental id containing it 
                 * (e.g. in the above example section if there is also 'c:\fazool\bla' folder,
                 * no conflict should occur.
                 * 
                 * after disk path is found in file system, we create a 
                 * conflict because in tree id is actual directoy name,
                 * but in navigation bar it is the fullqualified path name.
                 * after path found, because of this conflict, navigation bar and tree
                 * populate attemps fail.
                 * 
                 * that's why here, when a foldername is not found, we check if actual
                 * foldername still used to locate the directory
                 */

                //skip backslash individually
                location = this.navigationBarFolders.RootLocation;

                // Windows example: "C:\foo\bar" splits into "C:", "foo", "bar", giving the keys
                // "C:", "C:\foo" and "C:\foo\bar". These are the drive-letter key and the
                // full-path keys that PopulateRoot and PopulateChildFolders create.
                foreach (string folderName in subFolderNames)
                {
                    lastFolderName = folderName;

                    if (locationKey != "")
                        locationKey += "\\";

                    locationKey += folderName;

                    // Off Windows the drive key is "/" and the FullName keys below it join with
                    // '/': for "/foo/bar" the keys are "/", "/foo", then "/foo/bar".
                    string key = Environment.OSVersion.Platform == PlatformID.Win32NT ? locationKey : "/" + locationKey.Replace('\\', '/').TrimStart('/');

                    // Reset for each segment, so after the loop it only shows whether the last
                    // segment matched. location keeps the deepest match. For example,
                    // "C:\foo\missing.txt" ends on C:\foo with foundPath false.
                    foundPath = false;

                    // When the current location's only child is the root key, the walk steps into
                    // it first, so the segment is matched against the drives below it.
                    if (location != null &&
                        location.Locations != null &&
                        location.Locations.Count == 1 && 
                        location.Locations[0].Key == nodeName_MyComputer)
                    {
                        location = location.Locations[0];
                    }

                    foreach (UltraNavigationBarLocation subLocation in location.Locations)
                    {
                        // Keys are compared in upper case, so "c:\FOO" finds the location keyed
                        // "C:\foo".
                        if (subLocation.Key.ToUpperInvariant() == key.ToUpperInvariant())
                        {
                            location = subLocation;
                            foundPath = true;
                            break;
                        }
                    }
                }

                // Each location's Tag holds its tree node. If no segment matched, this is the root
                // location's node.
                UltraTreeNode node = (UltraTreeNode)location.Tag;

                treeFolders.ActiveNode = node;
                // A Tree source with selectNode true skips the tree selection block inside
                // Navigate, which is why ActiveNode is set on the line above. Navigate still loads
                // the child folders and the list and moves the navigation bar.
                Navigate(node, NavigateSource.Tree, true);

                // The last segment was not a folder, for example a file name. The list's active
                // item is cleared and FileSelected is raised with "", though the selectedItem
                // field set by Init is left as it was.
                if (foundPath == false) //clear any selection on list
                {
                    listFiles.ResetActiveItem();

                    FileSelected(this, new FileSelectedEventArgs(""));

                    //folder is valid but file is not. select the first file that
                    //matches the filename
                    if (lastFolderName != "")
                    {
                        // Activates the first list item for which SystemUtil.GetFileName_noExt
                        // gives the same text as it gives for the last segment, and then stops.
                        foreach (UltraListViewItem item in listFiles.Items)
                        {
                            if (SystemUtil.GetFileName_noExt(item.Text) == SystemUtil.GetFileName_noExt(lastFolderName))
                            {
                                item.Activate();
                                foundPath = true;
                                break;
                            }
                        }
                    }

                }



            }
        }

        /// <summary>
        /// change the filter and repopulate the list view
        /// </summary>
        /// <param name="pFilter"></param>
        public void SetFilter(string pFilter)
        {
            // Stores the new filter and reloads the current folder. Before any folder has been
            // shown, actualNode is null and only the filter is stored.
            filter = pFilter;
            PopulateListView(actualNode);
        }

        #region appearance helpers
        /// <summary>
        /// determines and sets the apperance for a list item
        /// </summary>
        /// <param name="item">item to set appearance for</param>
        private void SetAppearance(UltraListViewItem item)
        {
            // retCode works as a flag here. Ok means an icon based on the extension is still
            // needed. Fail means the item is not a file, or a specific image has already been set.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            FileInfo file = null;

            #region get the file info
            // Receives the native icon handle from the FileSystemSupport calls. The finally block
            // passes it to FileSystemSupport.IconHandles.
            IntPtr nativeIcon = IntPtr.Zero;
            string fileFullName = "";
            string extension = "";
            Image icon = null;
            IconSize iconSize = IconSize.Small;

            try
            {
                //get the file according to the path of the item
                file = item.Tag as FileInfo;

                // Folder items carry a DirectoryInfo, so they get no appearance here and keep the
                // list's DefaultImage.
                if (file == null) retCode = GigaTouchGlobal.RetCodes.Fail;
                #endregion

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    fileFullName = file.FullName;
                    extension = file.Extension.ToLower();

                    icon = null;

                    // Details and List views use small icons, and every other view uses large
                    // ones. The icon size is also part of the cache key below.
                    iconSize = 
                        (this.listFiles.View == UltraListViewStyle.Details ||
                        this.listFiles.View == UltraListViewStyle.List) ?
                        IconSize.Small : IconSize.Large;

                    //special treatment for executables, icon files and bitmaps
                    if (extension.ToLower() == ".exe" ||
                        extension.ToLower() == ".ico" ||
                        extension.ToLower() == ".bmp")
                    {
                        // .exe, .ico and .bmp files take their icon from the file itself. If an
                        // icon is returned, it goes on the item's own appearance and the shared
                        // cache is skipped.
                        Icon fileIcon = FileSystemSupport.IconFromFile(fileFullName, iconSize, out nativeIcon);

                        icon = fileIcon != null ? fileIcon.ToBitmap() : null;

                        if (icon != null)
                        {
                            item.Appearance.Image = icon;
                            // No need to get the icon by the extension
                            retCode = GigaTouchGlobal.RetCodes.Fail;
                        }
                    }

                    //special treatment for pictures in thumbnail mode
                    if(listFiles.View == Infragistics.Win.UltraWinListView.UltraListViewStyle.Thumbnails &&
                        GigaTouchGlobal.IsSupportedPictureFormat(extension))
                    {
                        try
                        {
                            
                            // The thumbnail width follows the current ImageSize (32, 64 or 128
                            // from the radio buttons). Backslashes in the path are turned into the
                            // platform's separator before loading.
                            icon = GigaTouch.GTGlobal.ImageManager.GetThumbnaiImage(listFiles.ViewSettingsThumbnails.ImageSize.Width,
                                Image.FromFile(fileFullName.Replace('\\', Path.DirectorySeparatorChar)));

                            // If loading or scaling throws, the catch block sets retCode back to
                            // Ok, and the shared extension icon below takes the item's appearance.
                            if (icon != null)
                            {
                                item.Appearance.Image = icon;
                                // No need to get the icon by the extension
                                retCode = GigaTouchGlobal.RetCodes.Fail;
                            }
                        }
                        catch
                        {
                            //do nothing, get icon from extension instead
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }                        
                    }
                }

                // Appearances are shared per extension and icon size, for example ".txt_Small".
                // Every item with that key points at the same object, so changing the image of one
                // such item's appearance would change them all.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {

                    #region to chace or not to cache
                    // Created lazily and ignoring case, so ".TXT" and ".txt" share one entry.
                    // Close sets it back to null, and the next call creates it again.
                    if (this.cachedAppearances == null)
                    {
                        this.cachedAppearances = new Dictionary<string, AppearanceBase>(StringComparer.InvariantCultureIgnoreCase);
                    }

                    // A file with no extension gets a key such as "_Small", so all files without
                    // an extension share one appearance.
                    string iconKey = string.Format("{0}_{1}", extension, iconSize.ToString());

                    if (this.cachedAppearances.ContainsKey(iconKey))
                    {
                        // obtain the cached appearance
                        item.Appearance = this.cachedAppearances[iconKey];
                        // return
                        return;
                    } //else continue
                    #endregion

                    Infragistics.Win.Appearance alternameAppearance = new Infragistics.Win.Appearance();

                    // When no icon comes back for the extension, the appearance is still cached,
                    // without an image, so the lookup is not repeated for that key.
                    Icon iconFromExtension = FileSystemSupport.IconFromFileExtension(extension, iconSize, out nativeIcon);

                    alternameAppearance.Image = iconFromExtension != null ? 
                        DrawUtility.IconToBitmap(iconFromExtension) : null;

                    cachedAppearances.Add(iconKey, alternameAppearance);
                    item.Appearance = alternameAppearance;
                }
            }
            finally
            {
                // must release handle!
                if (nativeIcon != IntPtr.Zero)
                    FileSystemSupport.IconHandles.Add(nativeIcon);
            }
            
        }
        #endregion

        /// <summary>
        /// based on the current view of the list, groups are assigned to the view. 
        /// in column sorted view: items are grouped by the column value.
        /// </summary>
        private void AssignItemsToGroups()
        {
            // Groups by the first sub-item column, in column order, whose Sorting is not None. If
            // none is sorted, it groups by the main column.
            for (int i = 0; i < listFiles.SubItemColumns.Count; i++)
            {
                UltraListViewSubItemColumn subItemColumn = listFiles.SubItemColumns[i];

                if (subItemColumn.Sorting != Infragistics.Win.UltraWinListView.Sorting.None)
                {
                    AssignItemsToGroups(subItemColumn);

                    // We are done since we found the sorted column
                    return;
                }
            }

            AssignItemsToGroups(listFiles.MainColumn);
        }

        /// <summary>
        /// calculate groupings, remove previous groups, and asssign new groups
        /// </summary>
        /// <param name="column"></param>
        private void AssignItemsToGroups(UltraListViewColumnBase column)
        {
            // Old groups are always cleared. InitList sets ShowGroups to false and nothing in this
            // file sets it to true, so with these settings the method stops right here.
            listFiles.Groups.Clear();

            if (!listFiles.ShowGroups) return;

            for (int i = 0; i < listFiles.Items.Count; i++)
            {
                UltraListViewItem item = listFiles.Items[i];

                // The main column's value is the item text. For other columns it is the sub-item
                // value looked up by column key.
                object value = column is UltraListViewMainColumn ?
                item.Text : item.SubItems[column.Key].Value;

                string groupKey = string.Empty;
                object groupTag = null;

                #region calculations for datetime
                // The date tests run in order and the first match wins. For example, a date 3 days
                // back goes to LastWeek (tag 2), and 10 days back in the same month goes to
                // ThisMonth (tag 3). Only the date part is compared, so the time of day does not
                // matter.
                if (column.DataType == typeof(DateTime))
                {
                    // This unboxing assumes a value is present. PopulateListView fills both date
                    // columns for every item.
                    DateTime date = (DateTime)value;
                    date = date.Date;

                    if (date == DateTime.Today)
                    {
                        groupKey = timeDescriptor_Today;
                        groupTag = 0;
                    }
                    else if (date == DateTime.Today.AddDays(-1))
                    {
                        groupKey = timeDescriptor_Yesterday;
                        groupTag = 1;
                    }
                    else if (date > DateTime.Today.AddDays(-7))
                    {
                        groupKey = timeDescriptor_LastWeek;
                        groupTag = 2;
                    }
                    else if (date.Month == DateTime.Today.Month &&
                        date.Year == DateTime.Today.Year)
                    {
                        groupKey = timeDescriptor_ThisMonth;
                        groupTag = 3;
                    }
                    else if (date.Year == DateTime.Today.Year)
                    {
                        groupKey = timeDescriptor_ThisYear;
                        groupTag = 4;
                    }
                    else if (date.Year == DateTime.Today.Year - 1)
                    {
                        groupKey = timeDescriptor_LastYear;
                        groupTag = 5;
                    }
                    else
                    {
                        groupKey = timeDescriptor_TimeAgo;
                        groupTag = 6;
                    }
                }
                #endregion

                #region calculation for description
                else if (column.Key == columnName_Size)
                {
                    // Values are in kilobytes. For example, 500 goes to Medium (tag 3), 2,000,000
                    // goes to Huge (at least 1,048,576 and under 1,073,741,824), and 0 goes to
                    // Zero. Folders hold null, but the DirectoryInfo test runs before the size is
                    // looked at.
                    long fileSize = value == null ? 0 : (long)value;

                    if (item.Tag is DirectoryInfo)
                    {
                        groupKey = sizeDescriptor_Folder;
                        // The tag is the group's sort value used by GroupByValueSortComparer. 99
                        // is far above the file tags 0 to 6.
                        groupTag = 99; //folders should appear above all
                    }
                    else if (fileSize == 0)
                    {
                        groupKey = sizeDescriptor_Zero;
                        groupTag = 0;
                    }
                    else if (fileSize < 64)
                    {
                        groupKey = sizeDescriptor_Tiny;
                        groupTag = 1;
                    }

                    else if (fileSize < 128)
                    {
                        groupKey = sizeDescriptor_Small;
                        groupTag = 2;
                    }

                    else if (fileSize < 1024)
                    {
                        groupKey = sizeDescriptor_Medium;
                        groupTag = 3;
                    }

                    else if (fileSize < 1024 * 1024)
                    {
                        groupKey = sizeDescriptor_Large;
                        groupTag = 4;
                    }

                    else if (fileSize < 1024 * 1024 * 1024)
                    {
                        groupKey = sizeDescriptor_Huge;
                        groupTag = 5;
                    }

                    else
                    {
                        groupKey = sizeDescriptor_Colossal;
                        groupTag = 6;
                    }
                }
                #endregion

                #region calculations for string type sort columns: type and attributes
                else if (column.Key == columnName_Type ||
                    column.Key == columnName_Attributes)
                {
                    // Type and attribute groups use the whole text as the key, so each distinct
                    // value gets its own group. Their tag is left null, and GetGroup sets it to
                    // the key.
                    groupKey = (string)value;
                }
                #endregion

                #region calculations for main column - first letter upper case
                else if (column is UltraListViewMainColumn)
                {
                    // Groups by the first letter in upper case, for example "notes.txt" goes to
                    // "N". An empty name goes to a group keyed " ".
                    groupKey = (string)value;

                    groupKey = groupKey.Length > 0 ?
                        groupKey.Substring(0, 1) : " ";

                    groupKey = groupKey.ToUpper();
                }
                #endregion

                // Groups are looked up or created by key, so items with the same key share one
                // group.
                item.Group = GetGroup(groupKey, groupTag);
            }

            listFiles.Groups.Sort(new GroupByValueSortComparer());
        }

        /// <summary>
        /// set a group for given item according to the given key and start value (tag value of the node)
        /// </summary> 
        private UltraListViewGroup GetGroup(string key, object tagValue)
        {
            // An empty key becomes " ", and a missing tag falls back to the key string. The tag is
            // overwritten on every call, which gives the same value for the same key within one
            // pass.
            if (key == null || key.Length == 0) key = " ";
            if (tagValue == null) tagValue = key;

            if (!listFiles.Groups.Exists(key))

                listFiles.Groups.Add(key);

            UltraListViewGroup group = listFiles.Groups[key];
            group.Tag = tagValue;
            return group;
        }

        /// <summary>
        /// get folder icon according to the current view of the list item
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        public Bitmap GetFolderIcon(UltraListViewStyle view)
        {
            // Small folder icon for Details and List, medium for Icons, large for every other
            // view. If the chosen bitmap is null, the large one is used.
            Bitmap icon = null;

            switch (view)
            {
                case UltraListViewStyle.Details:
                case UltraListViewStyle.List:
                    icon = Icon_FolderSmall;
                    break;
                case UltraListViewStyle.Icons:
                    icon = Icon_FolderMedium;
                    break;
                default:
                    icon = Icon_FolderLarge;
                    break;
            }

            if (icon == null)
            {
                icon = Icon_FolderLarge;
            }

            return icon;
        }

        /// <summary>
        /// Shortcut for the usual case, where selectNode is true.
        /// </summary>
        private void Navigate(UltraTreeNode node, NavigateSource source)
        {
            Navigate(node, source, true);
        }

        /// <summary>
        /// navigate to the given tree node
        /// </summary>
        private void Navigate(UltraTreeNode node, NavigateSource source, bool selectNode)
        {
            if (node != null)
            {
                // SelectedLocationChanged on the navigation bar and BeforeSelect on the tree are
                // turned off while the two controls are synchronized, so NavigateTo below does not
                // call back into navigationBarFolders_SelectedLocationChanged. The finally block
                // turns both back on even if loading throws.
                navigationBarFolders.EventManager.Disable(Infragistics.Win.Misc.UltraWinNavigationBar.
                    UltraNavigationBarEventIds.SelectedLocationChanged);

                treeFolders.EventManager.SetEnabled(Infragistics.Win.UltraWinTree.
                    TreeEventIds.BeforeSelect, false);
                try
                {
                    // Child folders are loaded first, so the navigation bar and tree have the
                    // child locations and nodes before the list and NavigateTo use them.
                    PopulateChildFolders(node);
                    PopulateListView(node);

                    // The tree selection is moved only when the navigation came from outside the
                    // tree, or when selectNode is false, as in
                    // navigationBarFolders_InitializeLocations. A navigation started in the tree
                    // already has its selection.
                    if (source != NavigateSource.Tree || !selectNode)
                    {
                        node.BringIntoView();
                        node.Selected = true;
                        treeFolders.ActiveNode = node;
                    }

                    // If source of navigation is not navigation bar, navigate to its equivalent
                    if (source != NavigateSource.NavigationBar)
                    {
                        // The same root-text stripping as in PopulateChildFolders turns the tree
                        // path into the path handed to NavigateTo.
                        string nodeName = node.FullPath;

                        if (nodeName.StartsWith(nodeText_MyComputer + "\\"))
                        {
                            nodeName = nodeName.Substring((nodeText_MyComputer + "\\").Length);
                        }

                        navigationBarFolders.NavigateTo(nodeName, true);
                    }

                }
                finally
                {
                    navigationBarFolders.EventManager.Enable(Infragistics.Win.Misc.UltraWinNavigationBar.
                    UltraNavigationBarEventIds.SelectedLocationChanged);

                    treeFolders.EventManager.SetEnabled(Infragistics.Win.UltraWinTree.
                        TreeEventIds.BeforeSelect, true);
                }
            }
        }
        #endregion

        #region events 


        #region folders tree
        /// <summary>
        /// occurs before the node is expanded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeFolders_BeforeExpand(object sender, CancelableNodeEventArgs e)
        {
            try
            {
                // Loads the children just before the node opens. Errors are logged and the
                // expansion goes ahead.
                PopulateChildFolders(e.TreeNode);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// A click anywhere on a collapsed node expands it. Clicks on its expansion indicator are
        /// left to the tree, which handles the indicator itself. This handler never collapses a
        /// node.
        /// </summary>
        private void treeFolders_MouseUp(object sender, MouseEventArgs e)
        {
            UltraTree tree = sender as UltraTree;

            Point clickedPoint = new Point(e.X, e.Y);
            UltraTreeNode node = null;

            try
            {
                node = tree.GetNodeFromPoint(clickedPoint);

                if (node != null)
                {
                    //toggle the node expansion manually
                    if (!node.Expanded)
                    {
                        Infragistics.Win.UIElement elementUnderMouse = 
                            tree.UIElement.ElementFromPoint(clickedPoint);

                        if (!(elementUnderMouse is Infragistics.Win.UltraWinTree.ExpansionIndicatorUIElement))
                        {
                            node.Expanded = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }            
        }

        /// <summary>
        /// generate the list of folders according to the selected node
        /// </summary>
        private void treeFolders_AfterSelect(object sender, SelectEventArgs e)
        {
            try
            {
                // Only a single selected node counts. With zero or several nodes selected,
                // selectedNode is null and Navigate does nothing.
                UltraTreeNode selectedNode = e.NewSelections.Count == 1 ?
                    e.NewSelections[0] : null;

                if (selectedNode != null)
                {
                    // Drive node keys look like "Local Disk (C:)", so the two characters after "("
                    // give "C:". That is stored in the field and raises no FileSelected event. Any
                    // other key, such as a folder's full path or the root key, goes through the
                    // SelectedItem setter.
                    int iSeekDriveLetter = selectedNode.Key.IndexOf('(');

                    if(iSeekDriveLetter > 0  && selectedNode.Key.Contains(":)"))
                    {
                        selectedItem = selectedNode.Key.Substring(iSeekDriveLetter + 1, 2);
                    }
                    else
                    {
                        this.SelectedItem = selectedNode.Key;
                    }
                }
                
                Navigate(selectedNode, NavigateSource.Tree);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

        #region file list
        /// <summary>
        /// re-calculate the groups and other view-related settings
        /// </summary>
        private void listFiles_ViewChanged(object sender, EventArgs e)
        {
            try
            {
                UltraListView list = sender as UltraListView;

                if (list != null)
                {
                    // The folder image and the whole list are rebuilt for the new view, so
                    // SetAppearance picks the icon size and thumbnails that suit it.
                    list.ItemSettings.DefaultImage =
                        GetFolderIcon(list.View);
                }
                PopulateListView(treeFolders.ActiveNode);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            
        }

        private void listFiles_ItemActivated(object sender, ItemActivatedEventArgs e)
        {
            UltraNavigationBarLocation[] locations = null;
            string path = "";

            try
            {
                // The positive command is turned off first. It is turned on again only if the item
                // resolves to an existing file or folder of an allowed kind.
                this.EnablePopupCommand(this, new EnablePopupCommandEventArgs
                    (EnablePopupCommandEventArgs.PopupCommandType.Positive, false));

                // The last selected location's key is the current folder path, for example "C:"
                // for a drive or "C:\foo" for a folder. Joined with a backslash, "C:" and "a.txt"
                // give "C:\a.txt".
                locations = this.navigationBarFolders.GetSelectedLocations();



                if (locations != null)
                {
                    path = locations[locations.Length - 1].Key;
                }

                // Disabled items, such as filtered-out files or any file while allowFile is false,
                // never become the selection.
                if (e != null && e.Item != null && e.Item.Enabled)
                {
                    if (File.Exists(path == "" ? e.Item.Text : path + "\\" + e.Item.Text) && this.allowFile)
                    {
                        this.SelectedItem = path == "" ? e.Item.Text : path + "\\" + e.Item.Text;
                        this.EnablePopupCommand(this, new EnablePopupCommandEventArgs
                            (EnablePopupCommandEventArgs.PopupCommandType.Positive, true));
                    }
                    else if (Directory.Exists(path == "" ? e.Item.Text : path + "\\" + e.Item.Text) && this.allowFolder)
                    {
                        this.SelectedItem = path == "" ? e.Item.Text : path + "\\" + e.Item.Text;
                        this.EnablePopupCommand(this, new EnablePopupCommandEventArgs
                            (EnablePopupCommandEventArgs.PopupCommandType.Positive, true));
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }            
        }

        private void listFiles_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                int iSeekDriveLetter = -1;

                Point clickedPoint = new Point(e.X, e.Y);


                // A click on empty space clears the list selection. When folders are allowed, the
                // folder open in the tree becomes the selection instead, with drives reduced to
                // their letter as in treeFolders_AfterSelect.
                if (this.listFiles.ItemFromPoint(clickedPoint, true) == null)
                {
                    this.listFiles.SelectedItems.Clear();
                    this.listFiles.ResetActiveItem();

                    iSeekDriveLetter = treeFolders.ActiveNode.Key.IndexOf('(');


                    if (allowFolder)
                    {
                        if (iSeekDriveLetter > 0 && treeFolders.ActiveNode.Key.Contains(":)"))
                        {
                            selectedItem = treeFolders.ActiveNode.Key.Substring(iSeekDriveLetter + 1, 2);
                        }
                        else
                        {
                            this.SelectedItem = treeFolders.ActiveNode.Key;
                        }

                        this.EnablePopupCommand(this, new EnablePopupCommandEventArgs
                            (EnablePopupCommandEventArgs.PopupCommandType.Positive, true));
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }            
        }

        private void listFiles_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
        {
            try
            {
                
                // For a folder item, the tree node is found by full path, which is the key
                // PopulateChildFolders gives it. Selecting that node lets treeFolders_AfterSelect
                // do the navigation.
                DirectoryInfo info = e.Item.Tag as DirectoryInfo;
                   

                if (info != null)
                {
                    // Lookup the tree node and make it active
                    UltraTreeNode node = treeFolders.GetNodeByKey(info.FullName);
                    if (node != null)
                    {
                        treeFolders.ActiveNode = node;
                        node.Selected = true;
                        PopulateChildFolders(node);
                    }
                }
                else
                {
                    // For an enabled file, the double click is passed to the host through
                    // ItemDoubleClicked.
                    if (e.Item.Enabled)
                    {
                        ItemDoubleClicked(this, new EventArgs());
                    }

                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void listFiles_ToolTipDisplaying(object sender, ToolTipDisplayingEventArgs e)
        {
            try
            {
                // Tooltips for sub-items keep their default text. Only an item's own tooltip is
                // built here, and only for folder items.
                if (e.IsToolTipForSubItem)
                {
                    return;
                }

                DirectoryInfo info = e.Item.Tag as DirectoryInfo;

                if (info != null)
                {
                    StringBuilder str = new StringBuilder();

                    DirectoryInfo[] childDirectories = null;
                    FileInfo[] childFiles = null;

                    // If either read fails, for example because access is denied, the arrays stay
                    // null and the tooltip is cancelled.
                    try
                    {
                        childDirectories = info.GetDirectories();
                        childFiles = info.GetFiles();
                    }
                    catch
                    {

                    }

                    if (childDirectories == null || childFiles == null)
                    {
                        e.Cancel = true;
                        return;
                    }

                    int iTo;

                    // An empty folder shows the empty text. Otherwise subfolder names are listed,
                    // and file names appear only when there are no subfolders.
                    if (childDirectories.Length == 0 && childFiles.Length == 0)
                    {
                        str.Append(ToolTipText_EmptyFolder);
                    }
                    else if (childDirectories.Length != 0)
                    {
                        str.Append(info.Name);
                        str.Append(Environment.NewLine);
                        str.Append(ToolTipText_SubFolders + ": ");
                        str.Append(Environment.NewLine);

                        // At most six names are listed (indexes 0 to 5). For example, 10
                        // subfolders show six names followed by "...", and 3 show all three with
                        // no dots.
                        iTo = Math.Min(5, childDirectories.Length - 1);

                        for (int i = 0; i <= iTo; i++)
                        {
                            str.Append(childDirectories[i].Name);

                            if (i < iTo)
                                str.Append(", ");
                        }

                        if (iTo < childDirectories.Length - 1)
                            str.Append("...");
                    }
                    else if (childFiles.Length != 0)
                    {
                        str.Append(info.Name);
                        str.Append(Environment.NewLine);
                        str.Append(ToolTipText_SubFiles + ": ");
                        str.Append(Environment.NewLine);
                        iTo = Math.Min(5, childFiles.Length - 1);
                        for (int i = 0; i <= iTo; i++)
                        {
                            str.Append(childFiles[i].Name);

                            if (i < iTo)
                                str.Append(", ");
                        }
                        if (iTo < childFiles.Length - 1)
                            str.Append("...");
                    }

                    e.ToolTipText = str.ToString();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }            
        }

        private void listFiles_KeyDown(object sender, KeyEventArgs e)
        {
            UltraListView list = sender as UltraListView;

            try
            {
                // Enter on an active item that is not being edited acts like a double click. The
                // KeyPress that follows is then eaten through eatNextKeyPress.
                if (list.ActiveItem != null &&
                    !list.ActiveItem.IsInEditMode &&
                    e.KeyData == Keys.Enter)
                {
                    listFiles_ItemDoubleClick(list,
                        new ItemDoubleClickEventArgs(list.ActiveItem));

                    e.Handled = true;

                    eatNextKeyPress = true;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void listFiles_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (this.eatNextKeyPress)
                {
                    this.eatNextKeyPress = false;
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

        #region navigation bar
        private void navigationBarFolders_SelectedLocationChanged(
            object sender, Infragistics.Win.Misc.UltraWinNavigationBar.SelectedLocationChangedEventArgs e)
        {
            try
            {
                // The location's Tag is its tree node. With the NavigationBar source, Navigate
                // selects the node in the tree and does not call NavigateTo on the bar.
                UltraTreeNode node =
                        e.SelectedLocation.Tag as UltraTreeNode;

                Navigate(node, NavigateSource.NavigationBar);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void navigationBarFolders_InitializeLocations(object sender, Infragistics.Win.Misc.UltraWinNavigationBar.InitializeLocationsEventArgs e)
        {
            try
            {
                // The navigation bar asks for the children of a location. Navigating with
                // selectNode false loads that node's child folders and list, and also selects the
                // node in the tree.
                UltraTreeNode parentNode =
                        e.ParentLocation.Tag as UltraTreeNode;

                Navigate(parentNode, NavigateSource.NavigationBar, false);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void navigationBarFolders_ActionButtonClicked(object sender, Infragistics.Win.Misc.UltraWinNavigationBar.ActionButtonEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion
        #endregion

        internal event EventHandler<EventArgs> ItemDoubleClicked;
        /// <summary>
        /// The handler is copied to a local before the null check, so it cannot turn null between
        /// the check and the call. Exceptions from subscribers are logged and not rethrown.
        /// </summary>
        internal virtual void OnItemDoubleClicked(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = ItemDoubleClicked;

                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }           
        }

        internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;
        /// <summary>
        /// Raised directly by the list handlers to turn the popup's positive command on or off.
        /// This wrapper uses the same copy-then-check pattern and logs exceptions.
        /// </summary>
        internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
        {
            try
            {
                EventHandler<EnablePopupCommandEventArgs> handler = EnablePopupCommand;

                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            
        }

        /// <summary>
        /// Clears all tree nodes, list items and navigation bar locations, and drops the appearance
        /// cache, inside update batches so the controls repaint once at the end.
        /// </summary>
        public void Close()
        {
            treeFolders.BeginUpdate();
            listFiles.BeginUpdate();
            navigationBarFolders.BeginUpdate();

            if(treeFolders.Nodes != null)
                treeFolders.Nodes.Clear();

            if(listFiles.Items != null)
                listFiles.Items.Clear();

            if(navigationBarFolders.RootLocation != null)
                navigationBarFolders.RootLocation.Locations.Clear();


            // Set to null so that the next SetAppearance call builds a new cache.
            if (this.cachedAppearances != null)
            {
                this.cachedAppearances.Clear();
                this.cachedAppearances = null;
            }

            treeFolders.EndUpdate();
            listFiles.EndUpdate();
            navigationBarFolders.EndUpdate();
        }

        /// <summary>
        /// Raised by the SelectedItem setter and by SelectDirectory with the newly selected path,
        /// or with "" when the last path segment was not found.
        /// </summary>
        internal event EventHandler<FileSelectedEventArgs> FileSelected;
        internal virtual void AfterFileSelection(FileSelectedEventArgs e)
        {
            try
            {
                EventHandler<FileSelectedEventArgs> handler = FileSelected;

                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Each view button clears the other four when it becomes checked, so they act as one radio
        /// group. Clearing them runs their handlers, which do nothing for an unchecked box. Then
        /// the view is set and the list is rebuilt.
        /// </summary>
        private void chkIcons_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UltraCheckEditor checkBox = (UltraCheckEditor)sender;

                if (checkBox.Checked == true)
                {
                    this.chkDetails.Checked = false;
                    this.chkThumbnails_Small.Checked = false;
                    this.chkThumbnails_Medium.Checked = false;
                    this.chkThumbnails_Big.Checked = false;

                    listFiles.View = UltraListViewStyle.Icons;

                    this.RefreshList();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void chkDetails_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UltraCheckEditor checkBox = (UltraCheckEditor)sender;

                if (checkBox.Checked == true)
                {
                    this.chkThumbnails_Small.Checked = false;
                    this.chkThumbnails_Medium.Checked = false;
                    this.chkThumbnails_Big.Checked = false;
                    this.chkIcons.Checked = false;

                    listFiles.View = UltraListViewStyle.Details;

                    this.RefreshList();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void chkThumbnails_Big_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UltraCheckEditor checkBox = (UltraCheckEditor)sender;

                if (checkBox.Checked == true)
                {
                    this.chkThumbnails_Small.Checked = false;
                    this.chkThumbnails_Medium.Checked = false;
                    this.chkDetails.Checked = false;
                    this.chkIcons.Checked = false;

                    // The new thumbnail size is set before RefreshList, so the rebuilt items get
                    // thumbnails scaled to the new width.
                    this.listFiles.View = UltraListViewStyle.Thumbnails;
                    this.listFiles.ViewSettingsThumbnails.ImageSize = thumbnailSize_Big;

                    this.RefreshList();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void chkThumbnails_Medium_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UltraCheckEditor checkBox = (UltraCheckEditor)sender;

                if (checkBox.Checked == true)
                {
                    this.chkThumbnails_Small.Checked = false;
                    this.chkThumbnails_Big.Checked = false;
                    this.chkDetails.Checked = false;
                    this.chkIcons.Checked = false;

                    this.listFiles.View = UltraListViewStyle.Thumbnails;
                    this.listFiles.ViewSettingsThumbnails.ImageSize = thumbnailSize_Medium;

                    this.RefreshList();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void chkThumbnails_Small_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                UltraCheckEditor checkBox = (UltraCheckEditor)sender;

                if (checkBox.Checked == true)
                {
                    this.chkThumbnails_Medium.Checked = false;
                    this.chkThumbnails_Big.Checked = false;
                    this.chkDetails.Checked = false;
                    this.chkIcons.Checked = false;

                    this.listFiles.View = UltraListViewStyle.Thumbnails;
                    this.listFiles.ViewSettingsThumbnails.ImageSize = thumbnailSize_Small;

                    this.RefreshList();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void cmdFolderUp_Click(object sender, EventArgs e)
        {
            try
            {
                // Moves up by selecting the parent location, which starts
                // navigationBarFolders_SelectedLocationChanged and then Navigate. At the root,
                // Parent is null and nothing happens.
                if(navigationBarFolders.SelectedLocation.Parent != null)
                {
                    this.navigationBarFolders.SelectedLocation = this.navigationBarFolders.SelectedLocation.Parent;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void cmdRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                this.RefreshList();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Reads the current folder from disk again and reapplies the filter, then repaints all
        /// three controls. The tree's child nodes are not reloaded.
        /// </summary>
        private void RefreshList()
        {
            this.PopulateListView(this.actualNode);

            this.navigationBarFolders.Refresh();
            this.treeFolders.Refresh();
            this.listFiles.Refresh();
        }

    }
}
