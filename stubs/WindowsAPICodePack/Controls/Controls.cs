// Stand-in for Microsoft.WindowsAPICodePack.Controls, written from the callers in GigaTouch:
// the options, navigation log and event arguments of the ExplorerBrowser control.

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Shell;

namespace Microsoft.WindowsAPICodePack.Controls
{
    public enum ExplorerBrowserViewMode
    {
        Content,
        Details,
        Thumbnail,
    }

    public enum PaneVisibilityState
    {
        Show,
        Hide,
    }

    public enum NavigationLogDirection
    {
        Forward,
        Backward,
    }

    /// <summary>How the entries of the browsed folder are shown.</summary>
    public class ExplorerBrowserContentOptions
    {
        private readonly ListView view;
        private ExplorerBrowserViewMode viewMode = ExplorerBrowserViewMode.Content;
        private int thumbnailSize = 96;

        internal ExplorerBrowserContentOptions(ListView view)
        {
            this.view = view;
            ApplyViewMode();
        }

        public bool SingleSelection
        {
            get { return !view.MultiSelect; }
            set { view.MultiSelect = !value; }
        }

        public ExplorerBrowserViewMode ViewMode
        {
            get { return viewMode; }
            set
            {
                viewMode = value;
                ApplyViewMode();
            }
        }

        /// <summary>Side in pixels of the thumbnails of the Thumbnail view.</summary>
        public int ThumbnailSize
        {
            get { return thumbnailSize; }
            set
            {
                thumbnailSize = value;
                ApplyViewMode();
            }
        }

        private void ApplyViewMode()
        {
            switch (viewMode)
            {
                case ExplorerBrowserViewMode.Details:
                    view.View = View.Details;
                    break;
                case ExplorerBrowserViewMode.Thumbnail:
                    // An image list of the thumbnail size spaces the entries.
                    int side = Math.Max(1, Math.Min(256, thumbnailSize));
                    view.LargeImageList = new ImageList { ImageSize = new System.Drawing.Size(side, side) };
                    view.View = View.LargeIcon;
                    break;
                default:
                    view.View = View.Tile;
                    break;
            }
        }
    }

    /// <summary>
    /// Panes the browser would show beside its view. The stand-in shows only the view, so the
    /// choices are kept as data.
    /// </summary>
    public class ExplorerBrowserPaneVisibility
    {
        public PaneVisibilityState AdvancedQuery { get; set; }
        public PaneVisibilityState Commands { get; set; }
        public PaneVisibilityState CommandsOrganize { get; set; }
        public PaneVisibilityState CommandsView { get; set; }
        public PaneVisibilityState Details { get; set; }
        public PaneVisibilityState Navigation { get; set; }
        public PaneVisibilityState Preview { get; set; }
        public PaneVisibilityState Query { get; set; }
    }

    public class ExplorerBrowserNavigationOptions
    {
        public ExplorerBrowserPaneVisibility PaneVisibility { get; } = new ExplorerBrowserPaneVisibility();
    }

    /// <summary>
    /// Locations the browser went to, in order, and the one shown now. A navigation that is not a
    /// move within the log drops the entries after the current one and appends the new location.
    /// </summary>
    public class ExplorerBrowserNavigationLog
    {
        private readonly List<ShellObject> locations = new List<ShellObject>();

        internal ExplorerBrowserNavigationLog()
        {
            CurrentLocationIndex = -1;
        }

        public event EventHandler<NavigationLogEventArgs> NavigationLogChanged;

        public bool CanNavigateBackward => CurrentLocationIndex > 0;

        public bool CanNavigateForward => CurrentLocationIndex >= 0 && CurrentLocationIndex < locations.Count - 1;

        public IEnumerable<ShellObject> Locations => locations;

        /// <summary>Index of the location shown now; -1 when the log is empty.</summary>
        public int CurrentLocationIndex { get; private set; }

        public void ClearLog()
        {
            if (locations.Count == 0) return;
            Change(() =>
            {
                locations.Clear();
                CurrentLocationIndex = -1;
            }, true);
        }

        internal int Count => locations.Count;

        internal ShellObject this[int index] => locations[index];

        /// <summary>Records a completed navigation: a move to logIndex, or a new location when logIndex is -1.</summary>
        internal void NavigationCompleted(ShellObject location, int logIndex)
        {
            if (logIndex >= 0)
            {
                Change(() => CurrentLocationIndex = logIndex, false);
                return;
            }

            Change(() =>
            {
                if (CurrentLocationIndex < locations.Count - 1)
                    locations.RemoveRange(CurrentLocationIndex + 1, locations.Count - CurrentLocationIndex - 1);
                locations.Add(location);
                CurrentLocationIndex = locations.Count - 1;
            }, true);
        }

        private void Change(Action change, bool locationsChanged)
        {
            bool couldGoBack = CanNavigateBackward;
            bool couldGoForward = CanNavigateForward;
            int oldIndex = CurrentLocationIndex;

            change();

            NavigationLogEventArgs args = new NavigationLogEventArgs
            {
                CanNavigateBackwardChanged = couldGoBack != CanNavigateBackward,
                CanNavigateForwardChanged = couldGoForward != CanNavigateForward,
                LocationsChanged = locationsChanged,
            };
            if (args.CanNavigateBackwardChanged || args.CanNavigateForwardChanged || args.LocationsChanged || oldIndex != CurrentLocationIndex)
                NavigationLogChanged?.Invoke(this, args);
        }
    }

    /// <summary>The entries selected in the browser's view.</summary>
    public class ShellObjectCollection
    {
        private readonly List<ShellObject> items;

        internal ShellObjectCollection(List<ShellObject> items)
        {
            this.items = items;
        }

        public int Count => items.Count;

        public ShellObject this[int index] => items[index];
    }

    public class NavigationLogEventArgs : EventArgs
    {
        public bool CanNavigateBackwardChanged { get; internal set; }
        public bool CanNavigateForwardChanged { get; internal set; }
        public bool LocationsChanged { get; internal set; }
    }

    public class NavigationPendingEventArgs : EventArgs
    {
        public ShellObject PendingLocation { get; internal set; }

        /// <summary>Set by a handler to stop the navigation.</summary>
        public bool Cancel { get; set; }
    }

    public class NavigationCompleteEventArgs : EventArgs
    {
        public ShellObject NewLocation { get; internal set; }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public ShellObject FailedLocation { get; internal set; }
    }
}
