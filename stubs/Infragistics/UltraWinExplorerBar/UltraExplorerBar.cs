// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// an explorer bar of groups with items, shown as a tree (a group is a node, its items are its
// children); a group's header colour and an item's image are applied, the rest kept as data.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public class GroupAppearances
    {
        public AppearanceBase Appearance { get; set; }
        public AppearanceBase ActiveHeaderAppearance { get; set; }
        public AppearanceBase HeaderHotTrackAppearance { get; set; }
        public AppearanceBase ScrollButtonAppearance { get; set; }
        public AppearanceBase ScrollButtonHotTrackAppearance { get; set; }

        public AppearanceBase HeaderAppearance
        {
            get { return headerAppearance ?? (headerAppearance = new Appearance()); }
            set { headerAppearance = value; }
        }
        private AppearanceBase headerAppearance;

        internal AppearanceBase HeaderAppearanceIfSet { get { return headerAppearance; } }
    }

    public class ItemAppearances
    {
        public AppearanceBase Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; }
        }
        private AppearanceBase appearance;

        internal AppearanceBase AppearanceIfSet { get { return appearance; } }
    }

    public class UltraExplorerBarGroupSettings
    {
        public GroupAppearances AppearancesSmall { get; } = new GroupAppearances();
        public DefaultableBoolean ShowExpansionIndicator { get; set; }
        public DefaultableBoolean AllowDrag { get; set; }
        public DefaultableBoolean AllowEdit { get; set; }
        public DefaultableBoolean AllowItemDrop { get; set; }
        public DefaultableBoolean AllowItemUncheck { get; set; }
        public UIElementBorderStyle BorderStyleItemArea { get; set; }
        public UIElementButtonStyle HeaderButtonStyle { get; set; }
        public DefaultableBoolean HeaderVisible { get; set; }
        public DefaultableBoolean ShowToolTips { get; set; }
        public GroupStyle Style { get; set; }
    }

    public class UltraExplorerBarItemSettings
    {
        public ItemAppearances AppearancesSmall { get; } = new ItemAppearances();
        public ItemDragStyle AllowDragCopy { get; set; }
        public ItemDragStyle AllowDragMove { get; set; }
        public DefaultableBoolean AllowEdit { get; set; }
        public UIElementBorderStyle HotTrackBorderStyle { get; set; }
        public ItemHotTrackStyle HotTrackStyle { get; set; }
        public ItemStyle Style { get; set; }
    }

    public class UltraExplorerBarItem
    {
        public string Text { get; set; }

        public UltraExplorerBarItemSettings Settings { get; } = new UltraExplorerBarItemSettings();
    }

    public class UltraExplorerBarItemsCollection : IEnumerable<UltraExplorerBarItem>
    {
        private readonly List<UltraExplorerBarItem> items = new List<UltraExplorerBarItem>();

        public int Count { get { return items.Count; } }

        public UltraExplorerBarItem this[int index] { get { return items[index]; } }

        /// <summary>
        /// Adding an item to a group does not refresh the bar in this stub. An item added after its
        /// group is shown stays hidden until the groups collection changes or EndInit runs, whereas
        /// Infragistics shows it at once.
        /// </summary>
        public UltraExplorerBarItem Add(UltraExplorerBarItem item)
        {
            items.Add(item);
            return item;
        }

        public void AddRange(UltraExplorerBarItem[] newItems)
        {
            items.AddRange(newItems);
        }

        public IEnumerator<UltraExplorerBarItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class UltraExplorerBarGroup
    {
        public string Text { get; set; }

        /// <summary>
        /// Changing Expanded or Text after the groups are shown has no effect here until the next
        /// refresh. In Infragistics the group collapses, expands or is renamed at once.
        /// </summary>
        public bool Expanded { get; set; } = true;

        public UltraExplorerBarItemsCollection Items { get; } = new UltraExplorerBarItemsCollection();

        public UltraExplorerBarGroupSettings Settings { get; } = new UltraExplorerBarGroupSettings();
    }

    public class UltraExplorerBarGroupsCollection : IEnumerable<UltraExplorerBarGroup>
    {
        private readonly UltraExplorerBar owner;
        private readonly List<UltraExplorerBarGroup> groups = new List<UltraExplorerBarGroup>();

        internal UltraExplorerBarGroupsCollection(UltraExplorerBar owner)
        {
            this.owner = owner;
        }

        public int Count { get { return groups.Count; } }

        public UltraExplorerBarGroup this[int index] { get { return groups[index]; } }

        public UltraExplorerBarGroup Add(UltraExplorerBarGroup group)
        {
            groups.Add(group);
            owner.InvalidateGroups();
            return group;
        }

        public void AddRange(UltraExplorerBarGroup[] newGroups)
        {
            groups.AddRange(newGroups);
            owner.InvalidateGroups();
        }

        public void Clear()
        {
            groups.Clear();
            owner.InvalidateGroups();
        }

        public IEnumerator<UltraExplorerBarGroup> GetEnumerator()
        {
            return groups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return groups.GetEnumerator();
        }
    }

    public class UltraExplorerBar : UserControl, ISupportInitialize
    {
        private readonly AppearanceHolder appearance;
        private readonly TreeView tree;
        private readonly Dictionary<Image, string> imageKeys = new Dictionary<Image, string>();
        private bool refreshPending;

        public UltraExplorerBar()
        {
            appearance = new AppearanceHolder(this);
            tree = new TreeView();
            tree.Dock = DockStyle.Fill;
            tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            tree.FullRowSelect = true;
            tree.ShowLines = false;
            tree.ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            Controls.Add(tree);
            Groups = new UltraExplorerBarGroupsCollection(this);
        }

        public UltraExplorerBarGroupsCollection Groups { get; private set; }
        /// <summary>
        /// GroupSettings and ItemSettings on the bar are never read when the tree is built; Style,
        /// ViewStyle and ShowDefaultContextMenu are only stored. In Infragistics the bar-level
        /// settings give the defaults for every group and item.
        /// </summary>
        public UltraExplorerBarGroupSettings GroupSettings { get; } = new UltraExplorerBarGroupSettings();
        public UltraExplorerBarItemSettings ItemSettings { get; } = new UltraExplorerBarItemSettings();

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool ShowDefaultContextMenu { get; set; }
        public UltraExplorerBarStyle Style { get; set; }
        public UltraExplorerBarViewStyle ViewStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            InvalidateGroups();
        }

        /// <summary>Shows the groups again once the program is idle.</summary>
        internal void InvalidateGroups()
        {
            if (refreshPending)
                return;
            refreshPending = true;
            Application.Idle += Application_Idle;
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            Application.Idle -= Application_Idle;
            refreshPending = false;
            if (!IsDisposed)
                ShowGroups();
        }

        protected override void Dispose(bool disposing)
        {
            if (refreshPending)
            {
                Application.Idle -= Application_Idle;
                refreshPending = false;
            }
            base.Dispose(disposing);
        }

        private void ShowGroups()
        {
            tree.BeginUpdate();
            tree.Nodes.Clear();
            foreach (UltraExplorerBarGroup group in Groups)
            {
                TreeNode groupNode = tree.Nodes.Add(group.Text ?? string.Empty);
                groupNode.NodeFont = new Font(tree.Font, FontStyle.Bold);
                AppearanceBase header = group.Settings.AppearancesSmall.HeaderAppearanceIfSet;
                if (header != null)
                {
                    // The header gets one flat colour here, BackColor2 when set and BackColor
                    // otherwise, where Infragistics can blend the two in a gradient.
                    Color back = !header.BackColor2.IsEmpty ? header.BackColor2 : header.BackColor;
                    if (!back.IsEmpty)
                        groupNode.BackColor = back;
                    if (!header.ForeColor.IsEmpty)
                        groupNode.ForeColor = header.ForeColor;
                }
                foreach (UltraExplorerBarItem item in group.Items)
                {
                    TreeNode itemNode = groupNode.Nodes.Add(item.Text ?? string.Empty);
                    AppearanceBase itemAppearance = item.Settings.AppearancesSmall.AppearanceIfSet;
                    string key = ImageKeyOf(itemAppearance != null ? itemAppearance.Image as Image : null);
                    itemNode.ImageKey = key;
                    itemNode.SelectedImageKey = key;
                }
                if (group.Expanded)
                    groupNode.Expand();
            }
            tree.EndUpdate();
        }

        private string ImageKeyOf(Image image)
        {
            if (image == null)
                return string.Empty;
            string key;
            if (!imageKeys.TryGetValue(image, out key))
            {
                key = "image" + imageKeys.Count;
                tree.ImageList.Images.Add(key, image);
                imageKeys.Add(image, key);
            }
            return key;
        }
    }
}
