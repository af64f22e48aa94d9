/*
 * Shows the contents of one folder in an Infragistics list view with five view modes, lets the
 * user navigate down into folders and up to parents, and marks files that don't match an extension
 * filter as disabled. Init must run first: it resolves the starting folder into selectedItemPath
 * and selectedItemFullName, loads localized texts, builds the columns and only then fills the
 * list, because the initializing flag blocks every repopulation until then. Each navigation,
 * filter change, refresh or view change ends in PopulateListView, which rebuilds all items from
 * disk and gives each file an image through SetAppearance. Double-clicking or pressing Return on
 * an enabled file raises ItemDoubleClicked with its full path, while activation only records the
 * path.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using GigaTouch;
using GigaTouch.GigaTouchEventArgs;
using PopupScreen;

namespace GigaTouch.Editors
{
    public partial class ExplorerPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Jumps the panel to another folder: the previous item choice is dropped and the list is
        /// rebuilt for the new path. An empty string is ignored and keeps the current folder.
        /// Exceptions from reading the folder are not caught here, so they reach the caller.
        /// </summary>
        public void SetSelectedItemPath(String value)
        {
            if (value != "")
            {
                selectedItemFullName = "";
                selectedItemPath = value;
                PopulateListView(selectedItemPath);
            }
        } // SetSelectedItemPath

        /// <summary>
        /// Returns the folder being listed, not the chosen file; after Init with an existing file
        /// this is that file's parent folder.
        /// </summary>
        public String GetSelectedItemPath()
        {
            return selectedItemPath;
        } // GetSelectedItemPath

        /// <summary>
        /// Creates the helper on first access and then hands back the same instance on every later
        /// call.
        /// </summary>
        public FileSystemSupport FileSystemSupport
        {
            get
            {
                if (this.fileSystemSupport == null)
                {
                    this.fileSystemSupport = new FileSystemSupport();
                }
                return this.fileSystemSupport;
            }
        }

        enum NavigateSource
        {
            Tree = 0,
            NavigationBar = 1,
        }

        #region Constants

        private const string columnName_Type = "Type";
        private const string columnName_Size = "Size";
        private const string columnName_DateModified = "DateModified";
        private const string columnName_DateCreated = "DateCreated";
        private const string columnName_Attributes = "Attributes";

        private const string nodeName_MyComputer = "MyComputer";

        /// <summary>
        /// Pixel sizes applied to ViewSettingsThumbnails.ImageSize by the three thumbnail buttons;
        /// the width is also what SetAppearance passes when it builds picture thumbnails.
        /// </summary>
        private static Size thumbnailSize_Small = new Size(32, 32);
        private static Size thumbnailSize_Medium = new Size(64, 64);
        private static Size thumbnailSize_Big = new Size(128, 128);

        private static Bitmap Icon_CDRom = Properties.Resources.NodeCD;
        private static Bitmap Icon_MyComputer = Properties.Resources.NodeComputer;
        private static Bitmap Icon_FolderLarge = Properties.Resources.NodeFolder_64;
        private static Bitmap Icon_FolderMedium = Properties.Resources.nodeFolder32;
        private static Bitmap Icon_FolderSmall = Properties.Resources.NodeFolder_16;
        private static Bitmap Icon_FolderSmallOpen = Properties.Resources.NodeFolderOpen_16;
        private static Bitmap Icon_LocalDisk = Properties.Resources.NodeHardDisk;
        private static Bitmap Icon_NetworkDrive = Properties.Resources.NodeNetworkDisk;
        private static Bitmap Icon_Refresh = Properties.Resources.cmdRefresh16;
        private static Bitmap Icon_FolderUp = Properties.Resources.CmdFolderUp_16;
        private static Bitmap Icon_RemovableDevice = Properties.Resources.NodeRemovable;

        private const string ActionButton_Refresh = "REFRESH";
        private const string ActionButton_FolderUp = "FOLDERUP";

        #region Format Settings

        /// <summary>
        /// Joins the current culture's short date and short time patterns with one space, so dates
        /// in the two date columns carry both parts in the user's local format; it is read again
        /// each time a column is set up.
        /// </summary>
        private static string DateFormat
        {
            get { return string.Format("{0} {1}", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern, System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern); }
        }

        /// <summary>
        /// Numeric format for the Size column, whose values are already in kilobytes; for example
        /// 2048 shows as "2,048 KB" and 0 shows as "0 KB".
        /// </summary>
        private static string FileSizeFormat
        {
            get { return "#,###,##0 KB"; }
        }

        #endregion Format Settings

        #endregion Constants

        /// <summary>
        /// Raised with the full path of an enabled file that the user double-clicks or opens with
        /// Return.
        /// </summary>
        internal event EventHandler<FileSelectedEventArgs> ItemDoubleClicked;
        /// <summary>
        /// Raises ItemDoubleClicked when it has subscribers; an exception thrown by a subscriber is
        /// logged through WriteException and does not reach the caller.
        /// </summary>
        internal virtual void OnItemDoubleClicked(FileSelectedEventArgs e)
        {
            try
            {
                if (this.ItemDoubleClicked != null)
                    this.ItemDoubleClicked(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        } // OnItemDoubleClicked

        /// <summary>
        /// Event for a file choice, raised only through AfterFileSelection.
        /// </summary>
        internal event EventHandler<FileSelectedEventArgs> FileSelected;
        /// <summary>
        /// Raises FileSelected when it has subscribers, logging any exception a subscriber throws
        /// instead of passing it on.
        /// </summary>
        internal virtual void AfterFileSelection(FileSelectedEventArgs e)
        {
            try
            {
                if (this.FileSelected != null)
                    this.FileSelected(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        } // AfterFileSelection

        #region localization

        /// <summary>
        /// English defaults for column headers, group names and tooltips; InitTextes replaces all
        /// of them with localized strings when Init runs, so before Init these texts are what
        /// appears.
        /// </summary>
        private string columnText_Name = "Name";
        private string columnText_Type = "Type";
        private string columnText_Size = "Size";
        private string columnText_DateModified = "DateModified";
        private string columnText_DateCreated = "DateCreated";
        private string columnText_Attributes = "Attributes";

        private string nodeText_MyComputer = "My Computer";
        private string nodeText_Folder = "File Folder";
        private string nodeText_File = "File";

        private string timeDescriptor_Today = "Today";
        private string timeDescriptor_Yesterday = "Yesterday";
        private string timeDescriptor_LastWeek = "LastWeek";
        private string timeDescriptor_ThisMonth = "Earlier this month";
        private string timeDescriptor_ThisYear = "Earlier this year";
        private string timeDescriptor_LastYear = "Last year";
        private string timeDescriptor_TimeAgo = "A long time ago";

        private string sizeDescriptor_Folder = "Folder";
        private string sizeDescriptor_Zero = "Zero";
        private string sizeDescriptor_Tiny = "Tiny";
        private string sizeDescriptor_Small = "Small";
        private string sizeDescriptor_Medium = "Medium";
        private string sizeDescriptor_Large = "Large";
        private string sizeDescriptor_Huge = "Huge";
        private string sizeDescriptor_Colossal = "Colossal";

        private string ToolTipText_EmptyFolder = "Folder is empty";
        private string ToolTipText_SubFolders = "Folders";
        private string ToolTipText_SubFiles = "Files";

        #endregion localization

        /// <summary>
        /// Semicolon-separated list of extensions such as "jpg; .png"; empty means every file
        /// except .sys and .dll stays enabled.
        /// </summary>
        private string filter = "";

        /// <summary>
        /// Folder whose contents the list shows and the base that item tags and navigation are
        /// built from.
        /// </summary>
        String selectedItemPath = "";
        /// <summary>
        /// Full path of the file or folder most recently chosen; it is only set when the target
        /// exists on disk.
        /// </summary>
        String selectedItemFullName = "";

        /// <summary>
        /// While true, PopulateListView, RefreshList and the view handlers do nothing, so the
        /// column and checkbox setup in Init cannot trigger disk reads before the starting folder
        /// is known.
        /// </summary>
        private bool initializing;

        public ExplorerPanel() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resolves the starting location in this order: an existing file gives its folder as the
        /// listed path and keeps the file as the choice; an existing folder is used as is;
        /// otherwise its parent is used when that exists; failing all three, or on an empty string,
        /// "C:\" is used. For example "C:\Data\a.txt" that exists lists "C:\Data" with the file as
        /// chosen item. Returns Ok, or the code from WriteException if any step throws.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(string pFilter, string pInitialDirectory)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Set before InitList, because checking a view button there fires its
                // CheckedChanged handler, and the list must not be filled before the path is
                // resolved.
                this.initializing = true;
                filter = pFilter;

                if (pInitialDirectory == "") pInitialDirectory = "C:\\";
                if (System.IO.File.Exists(pInitialDirectory))
                {
                    selectedItemFullName = pInitialDirectory;
                    selectedItemPath = System.IO.Path.GetDirectoryName(pInitialDirectory);
                }
                else if (System.IO.Directory.Exists(pInitialDirectory))
                {
                    selectedItemFullName = pInitialDirectory;
                    selectedItemPath = pInitialDirectory;
                }
                else if (pInitialDirectory != "" && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(pInitialDirectory)))
                {
                    selectedItemFullName = System.IO.Path.GetDirectoryName(pInitialDirectory);
                    selectedItemPath = selectedItemFullName;
                }
                else
                {
                    selectedItemFullName = "C:\\";
                    selectedItemPath = "C:\\";
                }

                this.InitTextes();
                // Starts in small thumbnails: the Small button's handler sets the 32x32 thumbnail
                // size, which replaces the 64x64 set earlier in InitList, while its RefreshList
                // call is skipped because initializing is still true.
                this.InitList(GigaTouchGlobal.ExplorerViewMode.Thumbnails_32);

                // Cleared before SelectDirectory so PopulateListView runs this time and fills the
                // list once.
                this.initializing = false;

                this.SelectDirectory(selectedItemPath);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        } // Init

        /// <summary>
        /// Loads every localized text through LocalizationManager and sets the tooltips of the view
        /// and command buttons; it must run before InitList so the column headers get the localized
        /// names.
        /// </summary>
        void InitTextes()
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

            toolTip1.SetToolTip(this.chkDetails, GigaTouch.Localization.LocalizationManager.GetString("ViewDetails"));
            toolTip1.SetToolTip(this.chkIcons, GigaTouch.Localization.LocalizationManager.GetString("ViewIcons"));
            toolTip1.SetToolTip(this.chkThumbnails_Big, GigaTouch.Localization.LocalizationManager.GetString("ViewBigThumbnails"));
            toolTip1.SetToolTip(this.chkThumbnails_Medium, GigaTouch.Localization.LocalizationManager.GetString("ViewMediumThumbnails"));
            toolTip1.SetToolTip(this.chkThumbnails_Small, GigaTouch.Localization.LocalizationManager.GetString("ViewSmallThumbnails"));

            toolTip1.SetToolTip(this.cmdFolderUp, GigaTouch.Localization.LocalizationManager.GetString("FolderUp"));
            toolTip1.SetToolTip(this.cmdRefresh, GigaTouch.Localization.LocalizationManager.GetString("Refresh"));                
        }

        /// <summary>
        /// Configures single selection without lasso, selects the starting view button, and builds
        /// the sub-item columns in the fixed order Size, Type, DateModified, DateCreated,
        /// Attributes. PopulateListView fills sub-items by position, so a column added, removed or
        /// moved here must be matched there.
        /// </summary>
        private void InitList(GigaTouchGlobal.ExplorerViewMode initialStyle)
        {
            // list setup
            listFiles.ItemSettings.LassoSelectMode = LassoSelectMode.None;
            // Default image for items with no image of their own, sized for the view the list is
            // in at this moment.
            listFiles.ItemSettings.DefaultImage = GetFolderIcon(this.listFiles.View);            
            this.listFiles.ItemSettings.SelectionType = SelectionType.Single;

            this.listFiles.ViewSettingsThumbnails.ImageSize = new Size(64, 64);
            // Checking a button fires its CheckedChanged handler, which sets the list view and
            // clears the other buttons; any mode not listed falls back to Details.
            switch (initialStyle)
            {
                case GigaTouchGlobal.ExplorerViewMode.Thumbnails_32:
                    this.chkThumbnails_Small.Checked = true;
                    break;
                case GigaTouchGlobal.ExplorerViewMode.Thumbnails_64:
                    this.chkThumbnails_Medium.Checked = true;
                    break;
                case GigaTouchGlobal.ExplorerViewMode.Thumbnails_128:
                    this.chkThumbnails_Big.Checked = true;
                    break;
                case GigaTouchGlobal.ExplorerViewMode.Icons:
                    this.chkIcons.Checked = true;
                    break;
                default:
                    this.chkDetails.Checked = true;
                    break;
            }

            // Cleared first so that the Add calls below produce exactly five columns at indices 0
            // to 4.
            listFiles.SubItemColumns.Clear();
            listFiles.MainColumn.Text = columnText_Name;

            this.listFiles.ViewSettingsDetails.SubItemColumnsVisibleByDefault = true;
            this.listFiles.ViewSettingsTiles.SubItemsVisibleByDefault = true;
            this.listFiles.ItemSettings.SubItemsVisibleInToolTipByDefault = true;

            this.listFiles.ItemSettings.AllowEdit = DefaultableBoolean.False;

            // Size holds whole kilobytes as long so it sorts numerically, and is right aligned
            // like a number.
            UltraListViewSubItemColumn colSize = listFiles.SubItemColumns.Add(ExplorerPanel.columnName_Size);
            colSize.Text = columnText_Size;
            colSize.DataType = typeof(long);
            colSize.Format = ExplorerPanel.FileSizeFormat;
            colSize.SubItemAppearance.TextHAlign = HAlign.Right;

            UltraListViewSubItemColumn colType = listFiles.SubItemColumns.Add(ExplorerPanel.columnName_Type);
            colType.Text = columnText_Type;
            colType.DataType = typeof(string);

            UltraListViewSubItemColumn colModified = listFiles.SubItemColumns.Add(ExplorerPanel.columnName_DateModified);
            colModified.Text = columnText_DateModified;
            colModified.DataType = typeof(DateTime);
            colModified.Format = ExplorerPanel.DateFormat;

            UltraListViewSubItemColumn colCreated = listFiles.SubItemColumns.Add(ExplorerPanel.columnName_DateCreated);
            colCreated.Text = columnText_DateCreated;
            colCreated.DataType = typeof(DateTime);
            colCreated.Format = ExplorerPanel.DateFormat;
            // Hide the column by default.
            colCreated.VisibleInTilesView = DefaultableBoolean.False;
            colCreated.VisibleInDetailsView = DefaultableBoolean.False;
            colCreated.VisibleInToolTip = DefaultableBoolean.False;

            UltraListViewSubItemColumn colAttributes = listFiles.SubItemColumns.Add(ExplorerPanel.columnName_Attributes);
            colAttributes.Text = columnText_Attributes;
            colAttributes.DataType = typeof(string);
            // Hide the column by default.
            colAttributes.VisibleInTilesView = DefaultableBoolean.False;
            colAttributes.VisibleInDetailsView = DefaultableBoolean.False;
            colAttributes.VisibleInToolTip = DefaultableBoolean.False;

            // Don't show groups.
            this.listFiles.ShowGroups = false;

            // Every column, main one included, gets its own FileSystemSortComparer built with that
            // column.
            listFiles.MainColumn.SortComparer = new FileSystemSortComparer(listFiles.MainColumn);
            for (int i = 0; i < this.listFiles.SubItemColumns.Count; i++)
            {
                UltraListViewSubItemColumn column = this.listFiles.SubItemColumns[i];
                column.SortComparer = new FileSystemSortComparer(column);
            }

            this.listFiles.ViewSettingsDetails.ColumnAutoSizeMode =
                ColumnAutoSizeMode.VisibleItems | ColumnAutoSizeMode.ColumnHeader;

            // By default, keep the column widths fixed so the available width is determined solely
            // by what is visibile. This has the effect of causing the auto-fit features to keep
            // the columns at the same widths, thereby causing horizontal scrolling.
            // If we don't do this, then the user would only rarely see the impact that fitting the
            // extent has on the scrolling.
            this.listFiles.ViewSettingsDetails.AutoFitColumns = AutoFitColumns.FitExtentWidth;
        }

        /// <summary>
        /// Rebuilds the whole list from disk: all child folders first, then all files, each item
        /// tagged with chosenPath so handlers can rebuild its full path from Tag plus Text. Does
        /// nothing while initializing. A path that is null, empty or missing leaves the list empty.
        /// Exceptions from reading the folder are not caught here and go to the caller, but the
        /// finally block always restores the cursor and ends the list update.
        /// </summary>
        private void PopulateListView(string chosenPath)
        {
            // Normalized filter entries, built at most once per call and only when the first file
            // needing the filter is reached.
            string[] Spl = null;

            try
            {
                if (!this.initializing)
                {
                    listFiles.BeginUpdate();
                    this.Cursor = Cursors.WaitCursor;

                    listFiles.Items.Clear();
                    String upperDir = System.IO.Path.GetDirectoryName(selectedItemPath);
                    // The Up button is enabled from the current folder rather than from
                    // chosenPath; at a root such as "C:\" GetDirectoryName returns null and the
                    // button is disabled.
                    this.cmdFolderUp.Enabled = (upperDir != null);

                    if (chosenPath != null && chosenPath != "")

                    {
                        DirectoryInfo directoryInfo = new DirectoryInfo(chosenPath);
                        UltraListViewItem[] directories = null;
                        UltraListViewItem[] files = null;

                        if (directoryInfo.Exists)
                        {

                            DirectoryInfo[] childDirectories = directoryInfo.GetDirectories();
                            directories = new UltraListViewItem[childDirectories.Length];

                            for (int i = 0; i < childDirectories.Length; i++)
                            {
                                DirectoryInfo childDirectory = childDirectories[i];
                                // One sub-item per column, so indices 0 to 4 follow the column
                                // order built in InitList: Size, Type, DateModified, DateCreated,
                                // Attributes.
                                UltraListViewSubItem[] subItems = new UltraListViewSubItem[listFiles.SubItemColumns.Count];
                                for (int j = 0; j < subItems.Length; j++)
                                {
                                    subItems[j] = new UltraListViewSubItem();
                                }

                                // Folders get no size, and a null value shows an empty Size cell.
                                subItems[0].Value = null;
                                subItems[1].Value = nodeText_Folder;
                                subItems[2].Value = childDirectory.LastWriteTime;
                                subItems[3].Value = childDirectory.CreationTime;
                                subItems[4].Value = FileSystemSupport.GetDisplayString(childDirectory.Attributes);

                                UltraListViewItem newItem = new UltraListViewItem(childDirectory.Name, subItems);
                                // The tag stores the parent folder as a string, not the item's own
                                // path; the full path is always Tag plus "\" plus the item text.
                                newItem.Tag = chosenPath;
                                directories[i] = newItem;
                            }

                            FileInfo[] childFiles = directoryInfo.GetFiles();
                            files = new UltraListViewItem[childFiles.Length];
                            for (int i = 0; i < childFiles.Length; i++)
                            {
                                FileInfo childFile = childFiles[i];
                                UltraListViewSubItem[] subItems = new UltraListViewSubItem[listFiles.SubItemColumns.Count];
                                for (int j = 0; j < subItems.Length; j++)
                                {
                                    subItems[j] = new UltraListViewSubItem();
                                }

                                // Bytes rounded up to whole kilobytes, so any non-empty file shows
                                // at least 1 KB: 1500 bytes gives 1500 / 1024.0 = 1.46, rounded up
                                // to 2; an empty file stays 0.
                                subItems[0].Value = (long)Math.Ceiling(childFile.Length / 1024.0);
                                subItems[1].Value = FileSystemSupport.GetFileType(childFile.FullName);
                                subItems[2].Value = childFile.LastWriteTime;
                                subItems[3].Value = childFile.CreationTime;
                                subItems[4].Value = FileSystemSupport.GetDisplayString(childFile.Attributes);

                                UltraListViewItem newItem = new UltraListViewItem(childFile.Name, subItems);
                                newItem.Tag = chosenPath;

                                // .sys and .dll files are disabled whatever the filter says, and
                                // disabled items cannot be opened by double-click or chosen on
                                // activation.
                                if (childFile.Extension.ToLower() == ".sys" || childFile.Extension.ToLower() == ".dll")
                                    newItem.Enabled = false;
                                else
                                    if (filter != "")
                                    {
                                        if (Spl == null)
                                        {
                                            // Turns the filter into lower-case extensions with a
                                            // leading dot: "jpg; .PNG" splits into "jpg" and "
                                            // .PNG", loses the one leading space, gains a dot
                                            // where missing and becomes ".jpg" and ".png". Only a
                                            // single leading space is removed.
                                            Spl = filter.Split(';');
                                            for (int i1 = 0; i1 < Spl.Length; i1++)
                                            {
                                                if (Spl[i1].StartsWith(" ")) Spl[i1] = Spl[i1].Substring(1);
                                                if (!Spl[i1].StartsWith(".")) Spl[i1] = "." + Spl[i1];
                                                Spl[i1] = Spl[i1].ToLower();
                                            }
                                        }

                                        // With a filter set, a file starts disabled and is enabled
                                        // again when it has no extension at all, or when its
                                        // lower-cased extension or its whole lower-cased name
                                        // equals one of the entries.
                                        newItem.Enabled = false;
                                        for (int i1 = 0; i1 < Spl.Length; i1++)
                                            if (childFile.Extension == "")
                                            {
                                                newItem.Enabled = true;
                                                break;
                                            }
                                            else if (childFile.Extension.ToLower() == Spl[i1])
                                            {
                                                newItem.Enabled = true;
                                                break;
                                            }
                                            else if (childFile.Name.ToLower() == Spl[i1])
                                            {
                                                newItem.Enabled = true;
                                                break;
                                            }
                                    }

                                // Images are set after the enabled state and before the item is
                                // added; SetAppearance builds the file path from the Tag assigned
                                // above.
                                SetAppearance(newItem);
                                files[i] = newItem;
                            }

                        }

                        if (directories != null) listFiles.Items.AddRange(directories);
                        if (files != null) listFiles.Items.AddRange(files);

                        // With ShowGroups off this only clears the groups; grouping runs only when
                        // the list shows groups.
                        this.AssignItemsToGroups();

                        // Always fit the header; the item part depends on the count, so 80 items
                        // are measured in full while 250 items are measured only on the rows in
                        // view.
                        ColumnAutoSizeMode resizeMode = ColumnAutoSizeMode.ColumnHeader;
                        // Auto-sizing the main column over all items can be expensive,
                        // so only do it when showing up to 100 items.
                        if (this.listFiles.Items.Count <= 100)
                            resizeMode |= ColumnAutoSizeMode.AllItems;
                        else
                            resizeMode |= ColumnAutoSizeMode.VisibleItems;
                        this.listFiles.MainColumn.PerformAutoResize(resizeMode);
                    }
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
                listFiles.EndUpdate(true);
            }
        }

        /// <summary>
        /// Lists the given folder; it only forwards to PopulateListView.
        /// </summary>
        private void SelectDirectory(string chosenPath)
        {
            PopulateListView(chosenPath);
            return;
        } // SelectDirectory

        /// <summary>
        /// Stores a new filter and relists the current folder at once so enabled states match it;
        /// exceptions from the disk read reach the caller.
        /// </summary>
        public void SetFilter(string pFilter)
        {
            filter = pFilter;
            PopulateListView(selectedItemPath);
        }

        /// <summary>
        /// Gives a file item its image, trying the most specific source first: the icon inside
        /// .exe, .ico and .bmp files, then a picture thumbnail in Thumbnails view, then a shared
        /// per-extension icon. retCode is reused as a flag: Fail means a specific image was set and
        /// the shared icon must be skipped; Ok means fall through to it.
        /// </summary>
        private void SetAppearance(UltraListViewItem item)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            FileInfo fileInfo = null;
            IntPtr iconHandle = IntPtr.Zero;

            string path = "";
            string extension = "";
            Image image = null;
            IconSize iconSize = IconSize.Small;

            try
            {
                // The item's full path is rebuilt from its Tag, the parent folder set by
                // PopulateListView, and its text.
                fileInfo = new FileInfo((item.Tag as string) + "\\" + item.Text);
                if (fileInfo == null) retCode = GigaTouchGlobal.RetCodes.Fail;

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    path = fileInfo.FullName;
                    extension = fileInfo.Extension.ToLower();
                    image = null;
                    // Details and Tiles show small icons; every other view, thumbnails included,
                    // asks for large ones.
                    iconSize = this.listFiles.View == UltraListViewStyle.Details || this.listFiles.View == UltraListViewStyle.Tiles ? IconSize.Small : IconSize.Large;

                    if (extension.ToLower() == ".exe" || extension.ToLower() == ".ico" || extension.ToLower() == ".bmp")
                    {
                        Icon icon = FileSystemSupport.IconFromFile(path, iconSize, out iconHandle);
                        image = icon != null ? icon.ToBitmap() : null;

                        if (image != null)
                        {
                            item.Appearance.Image = image;
                            retCode = GigaTouchGlobal.RetCodes.Fail;
                        }
                    }

                    // In Thumbnails view a supported picture gets a thumbnail at the current
                    // thumbnail width, and this replaces an icon set just above.
                    if (this.listFiles.View == UltraListViewStyle.Thumbnails &&
                        GigaTouchGlobal.IsSupportedPictureFormat(extension))
                    {
                        try
                        {
                            image = GTGlobal.ImageManager.GetThumbnaiImage(this.listFiles.ViewSettingsThumbnails.ImageSize.Width, Image.FromFile(path.Replace('\\', Path.DirectorySeparatorChar)));
                            if (image != null)
                            {
                                item.Appearance.Image = image;
                                retCode = GigaTouchGlobal.RetCodes.Fail;
                            }
                        }
                        catch
                        {
                            // An unreadable or corrupt picture must not stop the listing, so the
                            // error is swallowed and retCode is set back to Ok, which sends the
                            // item on to the per-extension icon below.
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Appearances are cached by extension and icon size.

                    #region Assign the appearance

                    if (cachedAppearances == null)
                    {
                        // The cache uses case-insensitive keys and lives until Close clears it.
                        cachedAppearances = new Dictionary<string, AppearanceBase>(StringComparer.InvariantCultureIgnoreCase);
                    }

                    // The key combines extension and icon size, for example ".txt_Large", so the
                    // same extension gets separate appearances for small and large icons.
                    string key = string.Format("{0}_{1}", extension, iconSize.ToString());

                    if (cachedAppearances.ContainsKey(key))
                    {
                        // Items of one extension and size share the same appearance object, so
                        // changing it changes them all.
                        item.Appearance = cachedAppearances[key];
                        return;
                    }

                    Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
                    Icon icon = FileSystemSupport.IconFromFileExtension(extension, iconSize, out iconHandle);
                    appearance.Image = icon != null ? DrawUtility.IconToBitmap(icon) : null;

                    // Stored even when no icon was found, so that extension is not looked up again
                    // and its items keep the list's default image.
                    cachedAppearances.Add(key, appearance);

                    item.Appearance = appearance;

                    #endregion //Assign the appearance 
                }
            }
            finally
            {
                // Any icon handle obtained in this call is added to FileSystemSupport.IconHandles,
                // which then holds it after the method returns.
                if (iconHandle != IntPtr.Zero)
                    FileSystemSupport.IconHandles.Add(iconHandle);
            }
        }

        /// <summary>
        /// Picks the grouping column: the first sorted sub-item column in column order, or the main
        /// Name column when none is sorted.
        /// </summary>
        private void AssignItemsToGroups()
        {
            // Iterate over the collection of subitem columns and find the first
            // one that is sorted - sort by that column
            for (int i = 0; i < this.listFiles.SubItemColumns.Count; i++)
            {
                UltraListViewSubItemColumn column = this.listFiles.SubItemColumns[i];
                if (column.Sorting != Sorting.None)
                {
                    this.AssignItemsToGroups(column);
                    return;
                }
            }

            // If we got here, then there are no sorted subitem columns, so assign
            // to groups based on the text value of the main column
            this.AssignItemsToGroups(this.listFiles.MainColumn);
        }

        /// <summary>
        /// Clears the groups and, when the list shows groups, puts each item into a group derived
        /// from its value in the given column, then sorts the groups with GroupByValueSortComparer.
        /// Date and size columns give each group a numeric tag; for other columns GetGroup uses the
        /// group text as tag.
        /// </summary>
        private void AssignItemsToGroups(UltraListViewColumnBase column)
        {
            // clear any current groups
            this.listFiles.Groups.Clear();

            // if we aren't supposed to show groups then return
            if (!this.listFiles.ShowGroups)
                return;

            // Loop over all items
            for (int i = 0; i < this.listFiles.Items.Count; i++)
            {
                UltraListViewItem item = this.listFiles.Items[i];

                // Get the value to use to determine the group
                object value = column is UltraListViewMainColumn ? item.Text : item.SubItems[column.Key].Value;

                string groupText = string.Empty;
                object tagValue = null;

                // "Today,Yesterday,Last week,Earlier this month,Earlier this year,Last year,A long time ago"
                if (column.DataType == typeof(DateTime))
                {
                    // Dates are compared without their time and checked in order, so the first
                    // match wins. If today is the 15th, a file from the 14th is Yesterday, one
                    // from the 10th falls in the last seven days, one from the 2nd is Earlier this
                    // month, and one from last December is Last year.
                    DateTime date = (DateTime)value;
                    date = date.Date;

                    if (date == DateTime.Today)
                    {
                        groupText = timeDescriptor_Today;
                        tagValue = 0;
                    }
                    else if (date == DateTime.Today.AddDays(-1))
                    {
                        groupText = timeDescriptor_Yesterday;
                        tagValue = 1;
                    }
                    else if (date > DateTime.Today.AddDays(-7))
                    {
                        groupText = timeDescriptor_LastWeek;
                        tagValue = 2;
                    }
                    else if (date.Month == DateTime.Today.Month && date.Year == DateTime.Today.Year)
                    {
                        groupText = timeDescriptor_ThisMonth;
                        tagValue = 3;
                    }
                    else if (date.Year == DateTime.Today.Year)
                    {
                        groupText = timeDescriptor_ThisYear;
                        tagValue = 4;
                    }
                    else if (date.Year == DateTime.Today.Year - 1)
                    {
                        groupText = timeDescriptor_LastYear;
                        tagValue = 5;
                    }
                    else
                    {
                        groupText = timeDescriptor_TimeAgo;
                        tagValue = 6;
                    }
                }
                // "Folder,Zero,Tiny,Small,Medium,Large,Huge,Colossal"
                else if (column.Key == ExplorerPanel.columnName_Size)
                {
                    // A null value, as on folder rows, counts as 0. The limits are in kilobytes,
                    // the unit stored in the column: 100 KB is Small and 5000 KB is Large.
                    long sizeValue = value == null ? 0 : (long)value;

                    if (item.Tag is DirectoryInfo)
                    {
                        groupText = sizeDescriptor_Folder;
                        tagValue = 99;
                    }
                    else if (sizeValue == 0)
                    {
                        groupText = sizeDescriptor_Zero;
                        tagValue = 0;
                    }
                    else if (sizeValue < 64)
                    {
                        groupText = sizeDescriptor_Tiny;
                        tagValue = 1;
                    }
                    else if (sizeValue < 128)
                    {
                        groupText = sizeDescriptor_Small;
                        tagValue = 2;
                    }
                    else if (sizeValue < 1024)
                    {
                        groupText = sizeDescriptor_Medium;
                        tagValue = 3;
                    }
                    else if (sizeValue < 1048576)
                    {
                        groupText = sizeDescriptor_Large;
                        tagValue = 4;
                    }
                    else if (sizeValue < 1073741824)
                    {
                        groupText = sizeDescriptor_Huge;
                        tagValue = 5;
                    }
                    else
                    {
                        groupText = sizeDescriptor_Colossal;
                        tagValue = 6;
                    }
                }
                else if (column.Key == ExplorerPanel.columnName_Type ||
                    column.Key == ExplorerPanel.columnName_Attributes)
                {
                    // Type and Attributes group by their exact text, so every distinct value
                    // becomes its own group.
                    groupText = (string)value;
                }
                else if (column is UltraListViewMainColumn)
                {
                    // The other case for grouping is the Name column.
                    groupText = (string)value;
                    // Name groups use the upper-cased first character; an empty name goes to a
                    // group named by a single space.
                    groupText = groupText.Length > 0 ? groupText.Substring(0, 1) : " ";
                    groupText = groupText.ToUpper();
                }

                // Associate each item to a group
                item.Group = this.GetGroup(groupText, tagValue);
            }

            // Do a natural sorting of the Groups collection using the GroupByValueSortComparer.
            this.listFiles.Groups.Sort(new GroupByValueSortComparer());
        }

        /// <summary>
        /// Returns the group with the given key, creating it if it doesn't exist yet.
        /// </summary>
        /// <returns></returns>
        private UltraListViewGroup GetGroup(string key, object tagValue)
        {
            // Create a group
            if (key == null || key.Length == 0)
                key = " ";

            // With no tag given, the key itself becomes the tag.
            if (tagValue == null)
                tagValue = key;

            // Groups are keyed by their text, so items with the same text share one group, and the
            // tag is overwritten with the value from the latest call.
            if (!this.listFiles.Groups.Exists(key))
            {
                listFiles.Groups.Add(key);
            }
            UltraListViewGroup group = listFiles.Groups[key];
            group.Tag = tagValue;
            return group;
        }

        // ----------- Start of common code ------------

        public Bitmap GetFolderIcon(UltraListViewStyle view)
        {
            this.GetType();
            Bitmap icon = null;

            // Details and Tiles use the 16-pixel folder, SmallIcons the 32-pixel one, and every
            // other view the 64-pixel one, which also stands in if the chosen resource is null.
            switch (view)
            {
                case UltraListViewStyle.Details:
                case UltraListViewStyle.Tiles:
                    icon = Icon_FolderSmall;
                    break;
                case UltraListViewStyle.SmallIcons:
                    icon = Icon_FolderMedium;
                    break;
                default:
                    icon = Icon_FolderLarge;
                    break;
            }

            if (icon == null)
                icon = Icon_FolderLarge;

            return icon;
        }

        private FileSystemSupport fileSystemSupport;

        /// <summary>
        /// Set by KeyDown after it handles Return and cleared by the next KeyPress, so the
        /// character that follows the key is swallowed.
        /// </summary>
        private bool eatNextKeyPress;

        /// <summary>
        /// Appearances shared by extension and icon size, created lazily by SetAppearance and
        /// discarded by Close.
        /// </summary>
        private Dictionary<string, AppearanceBase> cachedAppearances;

        /// <summary>
        /// When the list view changes the folder default image is swapped for the new size and the
        /// folder is relisted, because SetAppearance picks small or large icons from the view in
        /// force at build time.
        /// </summary>
        private void listFiles_ViewChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.initializing)
                {
                    UltraListView view = sender as UltraListView;

                    // The image will be used as the default image for folders
                    view.ItemSettings.DefaultImage = GetFolderIcon(view.View);

                    PopulateListView(this.selectedItemPath);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Records the choice without opening anything: the listed folder is taken from the item's
        /// tag, and the full path is stored only when the item is enabled and exists as a file or
        /// folder. With an empty tag the item text alone is used as the path.
        /// </summary>
        private void listFiles_ItemActivated(object sender, ItemActivatedEventArgs e)
        {
            try
            {
                if (!this.initializing)
                    if (e != null && e.Item != null)
                    {
                        selectedItemPath = (string)e.Item.Tag;

                        if (e.Item.Enabled)
                        {
                            if (System.IO.File.Exists((selectedItemPath == "" ? "" : selectedItemPath + "\\") + e.Item.Text))
                                selectedItemFullName = (selectedItemPath == "" ? "" : selectedItemPath + "\\") + e.Item.Text;
                            else if (System.IO.Directory.Exists((selectedItemPath == "" ? "" : selectedItemPath + "\\") + e.Item.Text))
                                     selectedItemFullName = (selectedItemPath == "" ? "" : selectedItemPath + "\\") + e.Item.Text;
                        }// if enabled       
                    }  // if e != null
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }


        /// <summary>
        /// Runs only the list's hit test at the click point; the found item is not kept.
        /// </summary>
        private void listFiles_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (!this.initializing)
                {
                    System.Drawing.Point p = new System.Drawing.Point(e.X, e.Y);
                    this.listFiles.ItemFromPoint(p, true);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// For a folder, the listed path moves into it; for a file, the listed path stays on the
        /// parent and ItemDoubleClicked is raised only when the item is enabled. Both cases end by
        /// relisting selectedItemPath, so opening a file also reloads its folder.
        /// </summary>
        private void listFiles_ItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
        {
            try
            {
                if (!this.initializing)
                {
                    if (e != null && e.Item != null)
                    {
                        selectedItemPath = (string)e.Item.Tag;
                        selectedItemFullName = selectedItemPath + "\\" + e.Item.Text;

                        if ((new DirectoryInfo(selectedItemFullName)).Exists) // Is directory. Enter...
                        {
                            selectedItemPath = selectedItemFullName;
                        }
                        else // Is file. Open...
                        {
                            selectedItemPath = (string)e.Item.Tag;
                            if (e.Item.Enabled) ItemDoubleClicked(this, new FileSelectedEventArgs(selectedItemFullName));
                        }

                        PopulateListView(selectedItemPath);
                    }   // if e != null
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Builds a tooltip naming the contents of an item whose tag is a DirectoryInfo: "Folder is
        /// empty", or the folder name followed by up to six subfolder names, or six file names when
        /// it has no subfolders, with "..." when more exist. Any other item keeps the tooltip the
        /// list builds itself.
        /// </summary>
        private void listFiles_ToolTipDisplaying(object sender, ToolTipDisplayingEventArgs e)
        {
            try
            {
                // No need to layout the tooltip for the subitem
                if (e.IsToolTipForSubItem)
                    return;

                DirectoryInfo drive = e.Item.Tag as DirectoryInfo;
                if (drive != null)
                {
                    // Build the text as a list of the child folders and files
                    StringBuilder sb = new StringBuilder();

                    DirectoryInfo[] childDirectories = null;
                    FileInfo[] childFiles = null;

                    try
                    {
                        childDirectories = drive.GetDirectories();
                        childFiles = drive.GetFiles();
                    }
                    // If for some reason we get a SecurityException cancel the request.
                    // Eat any other error as well since canceling the tooltip because a file is used or otherwise locked.
                    catch
                    {
                    }

                    // Either read failing leaves an array null, and then no tooltip is shown at
                    // all.
                    if (childDirectories == null || childFiles == null)
                    {
                        e.Cancel = true;
                        return;
                    }

                    int lastIndex = 0;

                    if (childDirectories.Length == 0 && childFiles.Length == 0)
                    {
                        sb.Append(ToolTipText_EmptyFolder);
                    }
                    else if (childDirectories.Length != 0)
                    {
                        sb.Append(drive.Name);
                        sb.Append(System.Environment.NewLine);
                        sb.Append(ToolTipText_SubFolders + ": ");
                        sb.Append(System.Environment.NewLine);
                        // At most indices 0 to 5 are listed: with 8 subfolders lastIndex is 5, six
                        // names are joined by commas, and "..." follows because 5 is less than 7.
                        lastIndex = Math.Min(5, childDirectories.Length - 1);
                        for (int i = 0; i <= lastIndex; i++)
                        {
                            sb.Append(childDirectories[i].Name);

                            if (i < lastIndex)
                                sb.Append(", ");
                        }

                        if (lastIndex < childDirectories.Length - 1)
                            sb.Append("...");
                    }
                    else if (childFiles.Length != 0)
                    {
                        sb.Append(drive.Name);
                        sb.Append(System.Environment.NewLine);
                        sb.Append(ToolTipText_SubFiles + ": ");
                        sb.Append(System.Environment.NewLine);
                        lastIndex = Math.Min(5, childFiles.Length - 1);
                        for (int i = 0; i <= lastIndex; i++)
                        {
                            sb.Append(childFiles[i].Name);

                            if (i < lastIndex)
                                sb.Append(", ");
                        }

                        if (lastIndex < childFiles.Length - 1)
                            sb.Append("...");
                    }

                    e.ToolTipText = sb.ToString();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Return on an active item that is not being edited behaves like a double-click on it; the
        /// flag is set so the KeyPress that WinForms sends after this KeyDown is swallowed.
        /// </summary>
        private void listFiles_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            UltraListView list = sender as UltraListView;

            try
            {
                if (!this.initializing)
                    if (list.ActiveItem != null && !list.ActiveItem.IsInEditMode)
                    {
                        switch (e.KeyData)
                        {
                            case Keys.Return:
                                listFiles_ItemDoubleClick(list, new ItemDoubleClickEventArgs(list.ActiveItem));
                                e.Handled = true;
                                this.eatNextKeyPress = true;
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
        /// Marks as handled the one key press that follows a handled Return and then clears the
        /// flag, so only that single key press is affected.
        /// </summary>
        private void listFiles_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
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

        /// <summary>
        /// Empties the list and drops the appearance cache inside one update; later SetAppearance
        /// calls build a new cache.
        /// </summary>
        public void Close()
        {
            listFiles.BeginUpdate();
            if (listFiles.Items != null) listFiles.Items.Clear();
            if (this.cachedAppearances != null)
            {
                this.cachedAppearances.Clear();
                this.cachedAppearances = null;
            }

            listFiles.EndUpdate();
        }

        #region View
        /// <summary>
        /// The five view buttons act as one radio group: checking one unchecks the other four,
        /// whose handlers then do nothing since they only act when checked. After setting the view
        /// the list is relisted so images match the new mode. Unlike the others, this handler also
        /// does nothing while initializing.
        /// </summary>
        private void chkIcons_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkIcons.Checked && !this.initializing)
                {
                    chkDetails.Checked = false;
                    this.chkThumbnails_Small.Checked = false;
                    this.chkThumbnails_Medium.Checked = false;
                    this.chkThumbnails_Big.Checked = false;

                    listFiles.View = UltraListViewStyle.SmallIcons;
                    this.RefreshList();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void chkDetails_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkDetails.Checked)
                {
                    this.chkThumbnails_Small.Checked = false;
                    this.chkThumbnails_Medium.Checked = false;
                    this.chkThumbnails_Big.Checked = false;
                    chkIcons.Checked = false;

                    listFiles.View = UltraListViewStyle.Details;
                    this.RefreshList();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void chkThumbnails_Big_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkThumbnails_Big.Checked)
                {
                    this.chkThumbnails_Small.Checked = false;
                    this.chkThumbnails_Medium.Checked = false;
                    this.chkDetails.Checked = false;
                    chkIcons.Checked = false;

                    listFiles.View = UltraListViewStyle.Thumbnails;
                    // All three thumbnail sizes share the Thumbnails view, so moving between them
                    // may leave View unchanged; RefreshList then rebuilds the thumbnails at the
                    // new width.
                    this.listFiles.ViewSettingsThumbnails.ImageSize = thumbnailSize_Big;
                    this.RefreshList();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void chkThumbnails_Medium_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkThumbnails_Medium.Checked)
                {
                    this.chkThumbnails_Small.Checked = false;
                    this.chkThumbnails_Big.Checked = false;
                    this.chkDetails.Checked = false;
                    chkIcons.Checked = false;

                    listFiles.View = UltraListViewStyle.Thumbnails;
                    this.listFiles.ViewSettingsThumbnails.ImageSize = thumbnailSize_Medium;
                    this.RefreshList();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void chkThumbnails_Small_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (chkThumbnails_Small.Checked)
                {
                    this.chkThumbnails_Medium.Checked = false;
                    this.chkThumbnails_Big.Checked = false;
                    this.chkDetails.Checked = false;
                    chkIcons.Checked = false;

                    listFiles.View = UltraListViewStyle.Thumbnails;
                    this.listFiles.ViewSettingsThumbnails.ImageSize = thumbnailSize_Small;
                    // Only the small thumbnail mode resets the selected appearance to its default.
                    this.listFiles.ItemSettings.ResetSelectedAppearance();
                    this.RefreshList();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #endregion
        #region Buttons
        /// <summary>
        /// Moves the listed folder to its parent and relists it, then enables the button only if
        /// that new folder has a parent too: from "C:\Data\Sub" it goes to "C:\Data" and stays
        /// enabled; at "C:\" GetDirectoryName returns null and the button is disabled.
        /// </summary>
        private void cmdFolderUp_Click(object sender, EventArgs e)
        {
            string upperDir = "";
            try
            {
                upperDir = System.IO.Path.GetDirectoryName(selectedItemPath);
                if (upperDir != null)
                {
                    selectedItemPath = upperDir;
                    PopulateListView(selectedItemPath);
                }

                upperDir = System.IO.Path.GetDirectoryName(selectedItemPath);
                cmdFolderUp.Enabled = (upperDir != null);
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
                RefreshList();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Rebuilds items from disk and then repaints the list; skipped while initializing, so the
        /// view buttons can be set during Init without reading the disk.
        /// </summary>
        private void RefreshList()
        {
            if (!this.initializing)
            {
                PopulateListView(this.selectedItemPath);
                this.listFiles.Refresh();
            }
        }
        #endregion

    }
}
