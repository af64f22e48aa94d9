// Stand-in for Microsoft.WindowsAPICodePack.Controls.WindowsForms.ExplorerBrowser, written from the
// callers in GigaTouch: a UserControl whose ListView shows the entries of the browsed folder
// (or the drives of the Computer folder), keeps the navigation log and raises the browser's events.
// Double-clicking a folder opens it; double-clicking a file raises DoubleClick.

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Shell;

namespace Microsoft.WindowsAPICodePack.Controls.WindowsForms
{
    public class ExplorerBrowser : UserControl
    {
        private readonly ListView view;
        private bool filling;
        // A navigation asked for before the control has a window runs when it gets one, as the
        // events it raises are handled through BeginInvoke.
        private ShellObject pendingLocation;
        private int pendingLogIndex = -1;

        public ExplorerBrowser()
        {
            view = new ListView
            {
                Dock = DockStyle.Fill,
                FullRowSelect = true,
                HideSelection = false,
            };
            view.Columns.Add("Name", 240);
            view.Columns.Add("Size", 90, HorizontalAlignment.Right);
            view.Columns.Add("Date modified", 140);
            view.SelectedIndexChanged += (s, e) => { if (!filling) SelectionChanged?.Invoke(this, EventArgs.Empty); };
            view.DoubleClick += view_DoubleClick;
            Controls.Add(view);

            ContentOptions = new ExplorerBrowserContentOptions(view);
            NavigationOptions = new ExplorerBrowserNavigationOptions();
            NavigationLog = new ExplorerBrowserNavigationLog();
        }

        public event EventHandler SelectionChanged;
        public event EventHandler ItemsChanged;
        public event EventHandler ViewEnumerationComplete;
        public event EventHandler<NavigationPendingEventArgs> NavigationPending;
        public event EventHandler<NavigationCompleteEventArgs> NavigationComplete;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>Name under which the shell would keep the view's settings; kept as data.</summary>
        public string PropertyBagName { get; set; }

        public ExplorerBrowserContentOptions ContentOptions { get; }

        public ExplorerBrowserNavigationOptions NavigationOptions { get; }

        public ExplorerBrowserNavigationLog NavigationLog { get; }

        public ShellObjectCollection SelectedItems
        {
            get
            {
                List<ShellObject> items = new List<ShellObject>();
                foreach (ListViewItem item in view.SelectedItems) items.Add((ShellObject)item.Tag);
                return new ShellObjectCollection(items);
            }
        }

        /// <summary>
        /// Shows the folder (or, for a file, the folder holding it with the file selected) and adds
        /// it to the navigation log.
        /// </summary>
        public void Navigate(ShellObject shellObject)
        {
            if (shellObject == null) throw new ArgumentNullException(nameof(shellObject));
            NavigateTo(shellObject, -1);
        }

        public bool NavigateLogLocation(NavigationLogDirection direction)
        {
            return NavigateLogLocation(NavigationLog.CurrentLocationIndex + (direction == NavigationLogDirection.Forward ? 1 : -1));
        }

        /// <summary>Goes to entry navigationLogIndex of the log; false when there is no such entry.</summary>
        public bool NavigateLogLocation(int navigationLogIndex)
        {
            if (navigationLogIndex < 0 || navigationLogIndex >= NavigationLog.Count) return false;
            NavigateTo(NavigationLog[navigationLogIndex], navigationLogIndex);
            return true;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (pendingLocation != null)
            {
                ShellObject location = pendingLocation;
                pendingLocation = null;
                NavigateTo(location, pendingLogIndex);
            }
        }

        private void NavigateTo(ShellObject target, int logIndex)
        {
            if (!IsHandleCreated)
            {
                pendingLocation = target;
                pendingLogIndex = logIndex;
                return;
            }

            NavigationPendingEventArgs pending = new NavigationPendingEventArgs { PendingLocation = target };
            NavigationPending?.Invoke(this, pending);
            if (pending.Cancel)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs { FailedLocation = target });
                return;
            }

            // A file is shown inside its folder, which becomes the location.
            ShellObject location = target;
            string selectPath = null;
            IEnumerable<ShellObject> children;
            try
            {
                if (target is ShellFile)
                {
                    selectPath = target.ParsingName;
                    location = ShellFileSystemFolder.FromFolderPath(Path.GetDirectoryName(target.ParsingName));
                }
                children = ((ShellContainer)location).GetChildren();
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs { FailedLocation = target });
                return;
            }

            Fill(children, selectPath);
            NavigationComplete?.Invoke(this, new NavigationCompleteEventArgs { NewLocation = location });
            NavigationLog.NavigationCompleted(location, logIndex);
            ItemsChanged?.Invoke(this, EventArgs.Empty);
            ViewEnumerationComplete?.Invoke(this, EventArgs.Empty);
            if (selectPath != null) SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Fill(IEnumerable<ShellObject> children, string selectPath)
        {
            filling = true;
            view.BeginUpdate();
            try
            {
                view.Items.Clear();
                foreach (ShellObject child in children)
                {
                    ListViewItem item = new ListViewItem(child.Name) { Tag = child };
                    if (child is ShellFile)
                    {
                        FileInfo info = new FileInfo(child.ParsingName);
                        item.SubItems.Add((info.Length + 1023) / 1024 + " KB");
                        item.SubItems.Add(info.LastWriteTime.ToString("g"));
                    }
                    else
                    {
                        item.SubItems.Add("");
                        item.SubItems.Add(child is ShellFileSystemFolder ? Directory.GetLastWriteTime(child.ParsingName).ToString("g") : "");
                    }
                    view.Items.Add(item);
                    if (selectPath != null && string.Equals(child.ParsingName, selectPath, StringComparison.OrdinalIgnoreCase))
                        item.Selected = true;
                }
            }
            finally
            {
                view.EndUpdate();
                filling = false;
            }
        }

        /// <summary>A folder or drive opens in the browser; a file raises the control's DoubleClick.</summary>
        private void view_DoubleClick(object sender, EventArgs e)
        {
            if (view.SelectedItems.Count == 0) return;
            ShellObject item = (ShellObject)view.SelectedItems[0].Tag;
            if (item is ShellContainer) Navigate(item);
            else OnDoubleClick(e);
        }
    }
}
