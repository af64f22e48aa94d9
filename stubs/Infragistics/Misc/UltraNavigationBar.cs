// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// a navigation (breadcrumb) bar over a tree of locations, shown as a tool strip with one
// split button per location on the path to the selected one.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc.UltraWinNavigationBar;

namespace Infragistics.Win.Misc
{
    public class UltraNavigationBarLocationSettings
    {
        private readonly AppearanceHolder appearance = new AppearanceHolder(null);

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }

        internal bool HasAppearance { get { return appearance.HasAppearance; } }
    }

    public class UltraNavigationBarLocation
    {
        private readonly UltraNavigationBarLocationsCollection locations;

        public UltraNavigationBarLocation(string key, string text)
        {
            this.Key = key;
            this.Text = text;
            this.IncludeTextInFullPath = true;
            locations = new UltraNavigationBarLocationsCollection(this);
        }

        public string Key { get; set; }

        /// <summary>The text the full path is made of.</summary>
        public string Text { get; set; }

        /// <summary>The text shown on the bar; Text when not set.</summary>
        public string DisplayText
        {
            get { return displayText ?? Text; }
            set { displayText = value; }
        }
        private string displayText;

        public object Tag { get; set; }

        public bool IncludeTextInFullPath { get; set; }

        public UltraNavigationBarLocation Parent { get; internal set; }

        /// <summary>
        /// The children. As on the bar, their first read raises the bar's InitializeLocations for
        /// this location, so the program fills them on demand.
        /// </summary>
        public UltraNavigationBarLocationsCollection Locations
        {
            get
            {
                UltraNavigationBarLocation root = this;
                while (root.Parent != null)
                    root = root.Parent;
                if (root.Bar != null)
                    root.Bar.EnsureLocations(this);
                return locations;
            }
        }

        /// <summary>The bar whose root location this is; other locations find it through Parent.</summary>
        internal UltraNavigationBar Bar { get; set; }

        public UltraNavigationBarLocationSettings Settings { get; } = new UltraNavigationBarLocationSettings();

        /// <summary>Set once the bar has raised InitializeLocations for this location.</summary>
        internal bool LocationsInitialized { get; set; }
    }

    public class UltraNavigationBarLocationsCollection : IEnumerable<UltraNavigationBarLocation>
    {
        private readonly UltraNavigationBarLocation owner;
        private readonly List<UltraNavigationBarLocation> items = new List<UltraNavigationBarLocation>();

        internal UltraNavigationBarLocationsCollection(UltraNavigationBarLocation owner)
        {
            this.owner = owner;
        }

        public int Count { get { return items.Count; } }

        public UltraNavigationBarLocation this[int index] { get { return items[index]; } }

        public UltraNavigationBarLocation Add(string key, string text)
        {
            UltraNavigationBarLocation location = new UltraNavigationBarLocation(key, text);
            location.Parent = owner;
            items.Add(location);
            return location;
        }

        public void Clear()
        {
            foreach (UltraNavigationBarLocation location in items)
                location.Parent = null;
            items.Clear();
        }

        public IEnumerator<UltraNavigationBarLocation> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class UltraNavigationBar : UserControl, ISupportInitialize
    {
        private readonly AppearanceHolder appearance;
        private readonly ToolStrip strip;
        private readonly UltraNavigationBarLocation rootLocation;
        private readonly NavigationBarEventManager eventManager = new NavigationBarEventManager();
        private UltraNavigationBarLocation selectedLocation;
        private int updating;

        public UltraNavigationBar()
        {
            appearance = new AppearanceHolder(this);
            strip = new ToolStrip();
            strip.Dock = DockStyle.Fill;
            strip.GripStyle = ToolStripGripStyle.Hidden;
            strip.RenderMode = ToolStripRenderMode.System;
            Controls.Add(strip);
            rootLocation = new UltraNavigationBarLocation("", "");
            rootLocation.Bar = this;
            selectedLocation = rootLocation;
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }

        /// <summary>
        /// These three are stored only and nothing in this stub reads them, so they never change
        /// how the bar is drawn, unlike Infragistics, where they choose themed drawing, application
        /// styling and whether the selected location's image is shown.
        /// </summary>
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public DefaultableBoolean SelectedLocationImageVisible { get; set; }

        public int NonAutoSizeHeight
        {
            get { return Height; }
            set { Height = value; }
        }

        /// <summary>Settings every location falls back on (its image).</summary>
        public UltraNavigationBarLocationSettings LocationSettings { get; } = new UltraNavigationBarLocationSettings();

        public UltraNavigationBarLocation RootLocation { get { return rootLocation; } }

        /// <summary>The location with the keyboard focus.</summary>
        public UltraNavigationBarLocation ActiveLocation { get; set; }

        public NavigationBarEventManager EventManager { get { return eventManager; } }

        public event SelectedLocationChangedHandler SelectedLocationChanged;

        public event InitializeLocationsHandler InitializeLocations;

        /// <summary>
        /// Never raised in this stub, which puts no action buttons on the strip; in Infragistics
        /// this event fires when the user clicks one of the bar's action buttons.
        /// </summary>
        public event ActionButtonClickedHandler ActionButtonClicked;

        public UltraNavigationBarLocation SelectedLocation
        {
            get { return selectedLocation; }
            set
            {
                if (value == null || value == selectedLocation)
                    return;
                selectedLocation = value;
                RebuildStrip();
                if (eventManager.IsEnabled(UltraNavigationBarEventIds.SelectedLocationChanged))
                    SelectedLocationChanged?.Invoke(this, new SelectedLocationChangedEventArgs(value));
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            RebuildStrip();
        }

        public void BeginUpdate()
        {
            updating++;
        }

        public void EndUpdate()
        {
            if (updating > 0)
                updating--;
            RebuildStrip();
        }

        /// <summary>
        /// The location a path of texts leads to from the root, "C:\foo" for example; each segment
        /// matches a location's text or display text, ignoring case. Null when a segment is missing.
        /// </summary>
        public UltraNavigationBarLocation FromFullPath(string fullPath)
        {
            UltraNavigationBarLocation location = rootLocation;
            if (string.IsNullOrEmpty(fullPath))
                return location;

            string[] segments = fullPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            int start = 0;
            if (rootLocation.IncludeTextInFullPath && segments.Length > 0 && Matches(rootLocation, segments[0]))
                start = 1;

            for (int i = start; i < segments.Length; i++)
            {
                UltraNavigationBarLocation next = null;
                EnsureLocations(location);
                foreach (UltraNavigationBarLocation child in location.Locations)
                {
                    if (Matches(child, segments[i]))
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                location = next;
            }
            return location;
        }

        /// <summary>Finds the location of the path and, when asked, selects it.</summary>
        public UltraNavigationBarLocation NavigateTo(string fullPath, bool selectLocation)
        {
            UltraNavigationBarLocation location = FromFullPath(fullPath);
            if (location != null && selectLocation)
                SelectedLocation = location;
            return location;
        }

        /// <summary>The locations from the root down to the selected one.</summary>
        public UltraNavigationBarLocation[] GetSelectedLocations()
        {
            List<UltraNavigationBarLocation> path = new List<UltraNavigationBarLocation>();
            for (UltraNavigationBarLocation location = selectedLocation; location != null; location = location.Parent)
                path.Insert(0, location);
            return path.ToArray();
        }

        private static bool Matches(UltraNavigationBarLocation location, string segment)
        {
            return string.Equals(location.Text, segment, StringComparison.OrdinalIgnoreCase)
                || string.Equals(location.DisplayText, segment, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Lets the program fill a location's children the first time they are needed.</summary>
        internal void EnsureLocations(UltraNavigationBarLocation location)
        {
            if (location.LocationsInitialized)
                return;
            location.LocationsInitialized = true;
            if (location.Locations.Count == 0)
                InitializeLocations?.Invoke(this, new InitializeLocationsEventArgs(location));
        }

        private Image ImageOf(UltraNavigationBarLocation location)
        {
            object image = location.Settings.HasAppearance ? location.Settings.Appearance.Image : null;
            if (image == null && LocationSettings.HasAppearance)
                image = LocationSettings.Appearance.Image;
            return image as Image;
        }

        private void RebuildStrip()
        {
            if (updating > 0)
                return;

            strip.SuspendLayout();
            strip.Items.Clear();
            foreach (UltraNavigationBarLocation location in GetSelectedLocations())
            {
                UltraNavigationBarLocation current = location;
                ToolStripSplitButton button = new ToolStripSplitButton(current.DisplayText, ImageOf(current));
                button.ButtonClick += (s, e) => SelectedLocation = current;
                button.DropDownItems.Add(new ToolStripMenuItem(string.Empty));
                button.DropDownOpening += (s, e) =>
                {
                    EnsureLocations(current);
                    button.DropDownItems.Clear();
                    foreach (UltraNavigationBarLocation child in current.Locations)
                    {
                        UltraNavigationBarLocation target = child;
                        ToolStripMenuItem item = new ToolStripMenuItem(child.DisplayText, ImageOf(child));
                        item.Click += (s2, e2) => SelectedLocation = target;
                        button.DropDownItems.Add(item);
                    }
                };
                strip.Items.Add(button);
            }
            strip.ResumeLayout();
        }
    }
}

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
    /// <summary>Switches the bar's events off and on.</summary>
    public class NavigationBarEventManager
    {
        private readonly HashSet<UltraNavigationBarEventIds> disabled = new HashSet<UltraNavigationBarEventIds>();

        public void Disable(UltraNavigationBarEventIds eventId)
        {
            disabled.Add(eventId);
        }

        public void Enable(UltraNavigationBarEventIds eventId)
        {
            disabled.Remove(eventId);
        }

        public bool IsEnabled(UltraNavigationBarEventIds eventId)
        {
            return !disabled.Contains(eventId);
        }
    }

    public class SelectedLocationChangedEventArgs : EventArgs
    {
        public SelectedLocationChangedEventArgs(UltraNavigationBarLocation selectedLocation)
        {
            this.SelectedLocation = selectedLocation;
        }

        public UltraNavigationBarLocation SelectedLocation { get; private set; }
    }

    public class InitializeLocationsEventArgs : EventArgs
    {
        public InitializeLocationsEventArgs(UltraNavigationBarLocation parentLocation)
        {
            this.ParentLocation = parentLocation;
        }

        public UltraNavigationBarLocation ParentLocation { get; private set; }
    }

    public class ActionButtonEventArgs : EventArgs
    {
    }

    public delegate void SelectedLocationChangedHandler(object sender, SelectedLocationChangedEventArgs e);

    public delegate void InitializeLocationsHandler(object sender, InitializeLocationsEventArgs e);

    public delegate void ActionButtonClickedHandler(object sender, ActionButtonEventArgs e);
}
