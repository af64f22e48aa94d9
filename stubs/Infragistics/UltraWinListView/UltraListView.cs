// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// a list view on the WinForms ListView: items with keyed sub items, a main column and sub item
// columns (sorted by their comparers when a header is clicked), groups, per-item images and
// the activation, double click and tool tip events.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    public abstract class UltraListViewColumnBase
    {
        protected UltraListViewColumnBase(string key)
        {
            this.Key = key;
        }

        public string Key { get; private set; }

        public string Text { get; set; }

        public Type DataType { get; set; }

        /// <summary>Compares two items (main column) or two sub items (sub item column).</summary>
        public IComparer SortComparer { get; set; }

        public Sorting Sorting { get; set; }
    }

    public class UltraListViewMainColumn : UltraListViewColumnBase
    {
        internal UltraListView Owner { get; set; }

        public UltraListViewMainColumn()
            : base("MainColumn")
        {
        }

        public void PerformAutoResize(ColumnAutoSizeMode mode)
        {
            if (Owner == null || Owner.Columns.Count == 0)
                return;
            Owner.Columns[0].AutoResize((mode & ColumnAutoSizeMode.Header) != 0 && (mode & (ColumnAutoSizeMode.VisibleItems | ColumnAutoSizeMode.AllItems)) == 0
                ? ColumnHeaderAutoResizeStyle.HeaderSize : ColumnHeaderAutoResizeStyle.ColumnContent);
        }
    }

    public class UltraListViewSubItemColumn : UltraListViewColumnBase
    {
        private readonly AppearanceHolder subItemAppearance = new AppearanceHolder(null);

        public UltraListViewSubItemColumn(string key)
            : base(key)
        {
            DataType = typeof(string);
        }

        public string Format { get; set; }
        public DefaultableBoolean VisibleInTilesView { get; set; }
        public DefaultableBoolean VisibleInDetailsView { get; set; }
        public DefaultableBoolean VisibleInToolTip { get; set; }

        public AppearanceBase SubItemAppearance { get { return subItemAppearance.Value; } set { subItemAppearance.Value = value; } }

        internal AppearanceBase SubItemAppearanceIfSet { get { return subItemAppearance.HasAppearance ? subItemAppearance.Value : null; } }

        /// <summary>The value as shown, with the column's format.</summary>
        internal string FormatValue(object value)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;
            if (!string.IsNullOrEmpty(Format) && value is IFormattable formattable)
                return formattable.ToString(Format, null);
            return value.ToString();
        }
    }

    public class UltraListViewSubItemColumnsCollection : IEnumerable<UltraListViewSubItemColumn>
    {
        private readonly List<UltraListViewSubItemColumn> columns = new List<UltraListViewSubItemColumn>();

        internal event EventHandler Changed;

        public int Count { get { return columns.Count; } }

        public UltraListViewSubItemColumn this[int index] { get { return columns[index]; } }

        public UltraListViewSubItemColumn this[string key] { get { return columns[IndexOf(key)]; } }

        internal int IndexOf(string key)
        {
            for (int i = 0; i < columns.Count; i++)
            {
                if (string.Equals(columns[i].Key, key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            throw new KeyNotFoundException("No sub item column with key " + key);
        }

        public UltraListViewSubItemColumn Add(string key)
        {
            UltraListViewSubItemColumn column = new UltraListViewSubItemColumn(key);
            columns.Add(column);
            Changed?.Invoke(this, EventArgs.Empty);
            return column;
        }

        public void Clear()
        {
            columns.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public IEnumerator<UltraListViewSubItemColumn> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return columns.GetEnumerator();
        }
    }

    public class UltraListViewSubItem
    {
        public object Value { get; set; }

        public UltraListViewItem Item { get; internal set; }
    }

    public class UltraListViewSubItemsCollection
    {
        private readonly UltraListViewItem item;
        private readonly UltraListViewSubItem[] subItems;

        internal UltraListViewSubItemsCollection(UltraListViewItem item, UltraListViewSubItem[] subItems)
        {
            this.item = item;
            this.subItems = subItems ?? new UltraListViewSubItem[0];
            foreach (UltraListViewSubItem subItem in this.subItems)
            {
                if (subItem != null)
                    subItem.Item = item;
            }
        }

        public int Count { get { return subItems.Length; } }

        public UltraListViewSubItem this[int index] { get { return subItems[index]; } }

        /// <summary>The sub item of the column with this key, by the column's position.</summary>
        public UltraListViewSubItem this[string key]
        {
            get
            {
                UltraListView view = item.ListView as UltraListView;
                if (view == null)
                    throw new InvalidOperationException("The item is in no list view.");
                return subItems[view.SubItemColumns.IndexOf(key)];
            }
        }
    }

    public class UltraListViewItem : ListViewItem
    {
        private readonly AppearanceHolder appearance = new AppearanceHolder(null);
        private readonly UltraListViewSubItemsCollection subItems;
        private UltraListViewGroup group;
        private bool enabled = true;

        public UltraListViewItem(object value, UltraListViewSubItem[] subItems)
        {
            Text = value != null ? value.ToString() : string.Empty;
            this.subItems = new UltraListViewSubItemsCollection(this, subItems);
        }

        public new UltraListViewSubItemsCollection SubItems { get { return subItems; } }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; (ListView as UltraListView)?.ApplyItem(this); } }

        internal AppearanceBase AppearanceIfSet { get { return appearance.HasAppearance ? appearance.Value : null; } }

        /// <summary>A disabled item is shown grey.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; ForeColor = value ? SystemColors.WindowText : SystemColors.GrayText; }
        }

        public new UltraListViewGroup Group
        {
            get { return group; }
            set
            {
                group = value;
                (ListView as UltraListView)?.ApplyItem(this);
            }
        }

        /// <summary>
        /// This stub always gives false, since it offers no in-place editing and
        /// ItemSettings.AllowEdit has no effect. In Infragistics the property is true while the
        /// user is editing the item's text.
        /// </summary>
        public bool IsInEditMode { get { return false; } }

        /// <summary>Makes the item the active (focused) one.</summary>
        public void Activate()
        {
            Focused = true;
        }
    }

    public class UltraListViewItemsCollection : IEnumerable<UltraListViewItem>
    {
        private readonly UltraListView owner;

        internal UltraListViewItemsCollection(UltraListView owner)
        {
            this.owner = owner;
        }

        public int Count { get { return owner.BaseItems.Count; } }

        public UltraListViewItem this[int index] { get { return (UltraListViewItem)owner.BaseItems[index]; } }

        public void AddRange(UltraListViewItem[] items)
        {
            if (items == null)
                return;
            owner.BaseItems.AddRange(items);
            foreach (UltraListViewItem item in items)
                owner.ApplyItem(item);
        }

        public void Clear()
        {
            owner.BaseItems.Clear();
        }

        public IEnumerator<UltraListViewItem> GetEnumerator()
        {
            foreach (ListViewItem item in owner.BaseItems)
                yield return (UltraListViewItem)item;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class UltraListViewSelectedItemsCollection
    {
        private readonly UltraListView owner;

        internal UltraListViewSelectedItemsCollection(UltraListView owner)
        {
            this.owner = owner;
        }

        public int Count { get { return owner.BaseSelectedItems.Count; } }

        public UltraListViewItem this[int index] { get { return (UltraListViewItem)owner.BaseSelectedItems[index]; } }

        public void Clear()
        {
            owner.SelectedIndices.Clear();
        }
    }

    public class UltraListViewGroup
    {
        internal UltraListViewGroup(string key)
        {
            this.Key = key;
            Inner = new ListViewGroup(key, key);
        }

        public string Key { get; private set; }

        public string Text { get { return Inner.Header; } set { Inner.Header = value; } }

        public object Tag { get; set; }

        internal ListViewGroup Inner { get; private set; }
    }

    public class UltraListViewGroupsCollection : IEnumerable<UltraListViewGroup>
    {
        private readonly UltraListView owner;
        private readonly List<UltraListViewGroup> groups = new List<UltraListViewGroup>();

        internal UltraListViewGroupsCollection(UltraListView owner)
        {
            this.owner = owner;
        }

        public int Count { get { return groups.Count; } }

        public UltraListViewGroup this[int index] { get { return groups[index]; } }

        public UltraListViewGroup this[string key]
        {
            get
            {
                foreach (UltraListViewGroup group in groups)
                {
                    if (group.Key == key)
                        return group;
                }
                throw new KeyNotFoundException("No group with key " + key);
            }
        }

        public bool Exists(string key)
        {
            foreach (UltraListViewGroup group in groups)
            {
                if (group.Key == key)
                    return true;
            }
            return false;
        }

        public UltraListViewGroup Add(string key)
        {
            UltraListViewGroup group = new UltraListViewGroup(key);
            groups.Add(group);
            owner.BaseGroups.Add(group.Inner);
            return group;
        }

        public void Clear()
        {
            groups.Clear();
            owner.BaseGroups.Clear();
        }

        /// <summary>Orders the groups with the comparer (it compares UltraListViewGroups).</summary>
        public void Sort(IComparer comparer)
        {
            groups.Sort((a, b) => comparer.Compare(a, b));
            owner.BaseGroups.Clear();
            foreach (UltraListViewGroup group in groups)
                owner.BaseGroups.Add(group.Inner);
            foreach (UltraListViewItem item in owner.Items)
                owner.ApplyItem(item);
        }

        public IEnumerator<UltraListViewGroup> GetEnumerator()
        {
            return groups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return groups.GetEnumerator();
        }
    }

    public class UltraListViewItemSettings
    {
        public SelectionType SelectionType { get; set; }
        public Image DefaultImage { get; set; }
        public AppearanceBase ActiveAppearance { get; set; }
        public AppearanceBase Appearance { get; set; }
        public AppearanceBase SelectedAppearance { get; set; }
        public LassoSelectMode LassoSelectMode { get; set; }
        public bool SubItemsVisibleInToolTipByDefault { get; set; }
        public DefaultableBoolean AllowEdit { get; set; }
        public bool HideSelection { get; set; }

        public void ResetSelectedAppearance()
        {
            SelectedAppearance = null;
        }
    }

    public class UltraListViewThumbnailsSettings
    {
        public Size ImageSize { get; set; } = new Size(96, 96);
    }

    public class UltraListViewDetailsSettings
    {
        public bool SubItemColumnsVisibleByDefault { get; set; } = true;
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        public AutoFitColumns AutoFitColumns { get; set; }
    }

    public class UltraListViewTilesSettings
    {
        public bool SubItemsVisibleByDefault { get; set; }
    }

    public class ItemActivatedEventArgs : EventArgs
    {
        public ItemActivatedEventArgs(UltraListViewItem item)
        {
            this.Item = item;
        }

        public UltraListViewItem Item { get; private set; }
    }

    public class ItemDoubleClickEventArgs : EventArgs
    {
        public ItemDoubleClickEventArgs(UltraListViewItem item)
        {
            this.Item = item;
        }

        public UltraListViewItem Item { get; private set; }
    }

    public class ToolTipDisplayingEventArgs : CancelEventArgs
    {
        public ToolTipDisplayingEventArgs(UltraListViewItem item, bool isToolTipForSubItem, string toolTipText)
        {
            this.Item = item;
            this.IsToolTipForSubItem = isToolTipForSubItem;
            this.ToolTipText = toolTipText;
        }

        public UltraListViewItem Item { get; private set; }
        public bool IsToolTipForSubItem { get; private set; }
        public string ToolTipText { get; set; }
    }

    public delegate void ItemActivatedEventHandler(object sender, ItemActivatedEventArgs e);

    public delegate void ItemDoubleClickEventHandler(object sender, ItemDoubleClickEventArgs e);

    public delegate void ToolTipDisplayingEventHandler(object sender, ToolTipDisplayingEventArgs e);

    /// <summary>
    /// Unlike the Infragistics UltraListView, which is its own control and does not derive from the
    /// WinForms ListView, this stub inherits ListView. Every base ListView member that is not
    /// hidden here therefore stays reachable on it.
    /// </summary>
    public class UltraListView : ListView, ISupportInitialize
    {
        private readonly AppearanceHolder appearance;
        private readonly UltraListViewItemsCollection items;
        private readonly UltraListViewGroupsCollection groups;
        private readonly UltraListViewMainColumn mainColumn = new UltraListViewMainColumn();
        private readonly UltraListViewSubItemColumnsCollection subItemColumns = new UltraListViewSubItemColumnsCollection();
        private readonly Dictionary<Image, string> imageKeys = new Dictionary<Image, string>();
        private UltraListViewStyle view = UltraListViewStyle.Icons;
        private UltraListViewItem hoverItem;
        private int updating;

        public UltraListView()
        {
            appearance = new AppearanceHolder(this);
            items = new UltraListViewItemsCollection(this);
            groups = new UltraListViewGroupsCollection(this);
            mainColumn.Owner = this;
            subItemColumns.Changed += (s, e) => SyncColumns();
            SmallImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            LargeImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(32, 32) };
            FullRowSelect = true;
            ShowItemToolTips = true;
            base.ShowGroups = false;
            View = UltraListViewStyle.Icons;
        }

        internal ListView.ListViewItemCollection BaseItems { get { return base.Items; } }
        internal ListView.SelectedListViewItemCollection BaseSelectedItems { get { return base.SelectedItems; } }
        internal ListViewGroupCollection BaseGroups { get { return base.Groups; } }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }

        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
        private UIElementBorderStyle borderStyle;

        public new UltraListViewItemsCollection Items { get { return items; } }
        public new UltraListViewGroupsCollection Groups { get { return groups; } }
        public new UltraListViewSelectedItemsCollection SelectedItems { get { return new UltraListViewSelectedItemsCollection(this); } }
        public UltraListViewMainColumn MainColumn { get { return mainColumn; } }
        public UltraListViewSubItemColumnsCollection SubItemColumns { get { return subItemColumns; } }
        public UltraListViewItemSettings ItemSettings { get; } = new UltraListViewItemSettings();
        public UltraListViewThumbnailsSettings ViewSettingsThumbnails { get; } = new UltraListViewThumbnailsSettings();
        public UltraListViewDetailsSettings ViewSettingsDetails { get; } = new UltraListViewDetailsSettings();
        public UltraListViewTilesSettings ViewSettingsTiles { get; } = new UltraListViewTilesSettings();

        public UltraListViewItem ActiveItem { get { return FocusedItem as UltraListViewItem; } }

        public event EventHandler ViewChanged;
        public event ItemActivatedEventHandler ItemActivated;
        public event ItemDoubleClickEventHandler ItemDoubleClick;
        public event ToolTipDisplayingEventHandler ToolTipDisplaying;

        public new UltraListViewStyle View
        {
            get { return view; }
            set
            {
                bool changed = view != value;
                view = value;
                switch (value)
                {
                    case UltraListViewStyle.Details: base.View = System.Windows.Forms.View.Details; break;
                    case UltraListViewStyle.List: base.View = System.Windows.Forms.View.List; break;
                    case UltraListViewStyle.SmallIcons: base.View = System.Windows.Forms.View.SmallIcon; break;
                    case UltraListViewStyle.Tiles: base.View = System.Windows.Forms.View.Tile; break;
                    default: base.View = System.Windows.Forms.View.LargeIcon; break;
                }
                Size large = value == UltraListViewStyle.Thumbnails ? ViewSettingsThumbnails.ImageSize : new Size(32, 32);
                if (LargeImageList.ImageSize != large)
                {
                    // Changing the size empties the list: the images are added again.
                    LargeImageList.ImageSize = large;
                    SmallImageList.Images.Clear();
                    imageKeys.Clear();
                    foreach (UltraListViewItem item in items)
                        ApplyItem(item);
                }
                SyncColumns();
                if (changed)
                    ViewChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public new bool ShowGroups
        {
            get { return base.ShowGroups; }
            set { base.ShowGroups = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public new void BeginUpdate()
        {
            updating++;
            base.BeginUpdate();
        }

        public new void EndUpdate()
        {
            EndUpdate(true);
        }

        public void EndUpdate(bool invalidate)
        {
            if (updating > 0)
                updating--;
            base.EndUpdate();
            if (invalidate)
                Invalidate();
        }

        public UltraListViewItem ItemFromPoint(Point point, bool clientCoordinates)
        {
            Point p = clientCoordinates ? point : PointToClient(point);
            return GetItemAt(p.X, p.Y) as UltraListViewItem;
        }

        public void ResetActiveItem()
        {
            if (FocusedItem != null)
                FocusedItem.Focused = false;
        }

        /// <summary>Shows the item's sub items, image and group.</summary>
        internal void ApplyItem(UltraListViewItem item)
        {
            ListViewItem inner = item;
            while (inner.SubItems.Count > 1)
                inner.SubItems.RemoveAt(1);
            for (int i = 0; i < subItemColumns.Count && i < item.SubItems.Count; i++)
            {
                UltraListViewSubItem subItem = item.SubItems[i];
                inner.SubItems.Add(subItemColumns[i].FormatValue(subItem != null ? subItem.Value : null));
            }

            object image = item.AppearanceIfSet != null ? item.AppearanceIfSet.Image : null;
            if (image == null)
                image = ItemSettings.DefaultImage;
            item.ImageKey = ImageKeyOf(image as Image);

            inner.Group = item.Group != null ? item.Group.Inner : null;
        }

        private string ImageKeyOf(Image image)
        {
            if (image == null)
                return string.Empty;
            string key;
            if (!imageKeys.TryGetValue(image, out key))
            {
                key = "image" + imageKeys.Count;
                SmallImageList.Images.Add(key, image);
                LargeImageList.Images.Add(key, image);
                imageKeys.Add(image, key);
            }
            return key;
        }

        private void SyncColumns()
        {
            Columns.Clear();
            Columns.Add(mainColumn.Text ?? string.Empty, 200);
            foreach (UltraListViewSubItemColumn column in subItemColumns)
            {
                bool visible = column.VisibleInDetailsView != DefaultableBoolean.False && ViewSettingsDetails.SubItemColumnsVisibleByDefault;
                ColumnHeader header = Columns.Add(column.Text ?? column.Key, visible ? 120 : 0);
                if (column.SubItemAppearanceIfSet != null && column.SubItemAppearanceIfSet.TextHAlign == HAlign.Right)
                    header.TextAlign = HorizontalAlignment.Right;
            }
        }

        /// <summary>An item is activated when the user selects it (a click or the arrow keys), not only on a double click.</summary>
        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            base.OnItemSelectionChanged(e);
            if (e.IsSelected && e.Item is UltraListViewItem item)
                ItemActivated?.Invoke(this, new ItemActivatedEventArgs(item));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            UltraListViewItem item = ItemFromPoint(e.Location, true);
            if (item != null)
                ItemDoubleClick?.Invoke(this, new ItemDoubleClickEventArgs(item));
        }

        protected override void OnItemMouseHover(ListViewItemMouseHoverEventArgs e)
        {
            UltraListViewItem item = e.Item as UltraListViewItem;
            if (item != null && item != hoverItem)
            {
                hoverItem = item;
                ToolTipDisplayingEventArgs args = new ToolTipDisplayingEventArgs(item, false, item.Text);
                ToolTipDisplaying?.Invoke(this, args);
                item.ToolTipText = args.Cancel ? string.Empty : args.ToolTipText;
            }
            base.OnItemMouseHover(e);
        }

        /// <summary>A header click sorts by that column with its comparer, ascending then descending.</summary>
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            UltraListViewColumnBase column = e.Column == 0 ? (UltraListViewColumnBase)mainColumn
                : e.Column - 1 < subItemColumns.Count ? subItemColumns[e.Column - 1] : null;
            if (column == null)
                return;
            UltraWinListView.Sorting next = column.Sorting == UltraWinListView.Sorting.Ascending ? UltraWinListView.Sorting.Descending : UltraWinListView.Sorting.Ascending;
            mainColumn.Sorting = UltraWinListView.Sorting.None;
            foreach (UltraListViewSubItemColumn c in subItemColumns)
                c.Sorting = UltraWinListView.Sorting.None;
            column.Sorting = next;

            int index = e.Column - 1;
            List<UltraListViewItem> sorted = new List<UltraListViewItem>(items);
            Comparison<UltraListViewItem> compare = (a, b) =>
            {
                object x = index < 0 ? (object)a : a.SubItems[index];
                object y = index < 0 ? (object)b : b.SubItems[index];
                int result;
                if (column.SortComparer != null)
                    result = column.SortComparer.Compare(x, y);
                else
                    result = string.Compare(index < 0 ? a.Text : Convert.ToString(a.SubItems[index]?.Value),
                        index < 0 ? b.Text : Convert.ToString(b.SubItems[index]?.Value), StringComparison.CurrentCultureIgnoreCase);
                return next == UltraWinListView.Sorting.Descending ? -result : result;
            };
            sorted.Sort(compare);
            BeginUpdate();
            base.Items.Clear();
            base.Items.AddRange(sorted.ToArray());
            foreach (UltraListViewItem item in sorted)
                ApplyItem(item);
            EndUpdate(true);
        }
    }
}
