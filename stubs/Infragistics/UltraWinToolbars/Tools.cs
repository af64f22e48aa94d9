// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the tools of the toolbars manager (button, state button, combo box), their shared and
// instance properties, and the events the manager raises for them.

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Holds the shared and per-instance settings of ribbon tools and turns each tool into a
    /// WinForms strip or menu item. Of each appearance only the image is read, so the colors, fonts
    /// and other appearance settings that Infragistics draws tools with have no effect in this
    /// stub.
    /// </summary>
    public class ToolAppearances
    {
        private readonly AppearanceHolder appearance = new AppearanceHolder(null);
        private readonly AppearanceHolder pressedAppearance = new AppearanceHolder(null);

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
        public AppearanceBase PressedAppearance { get { return pressedAppearance.Value; } set { pressedAppearance.Value = value; } }

        internal Image Image { get { return appearance.HasAppearance ? appearance.Value.Image as Image : null; } }
        internal Image PressedImage { get { return pressedAppearance.HasAppearance ? pressedAppearance.Value.Image as Image : null; } }
    }

    public class AppearancesSmall : ToolAppearances
    {
    }

    public class AppearancesLarge : ToolAppearances
    {
    }

    /// <summary>What every instance of a tool shares.</summary>
    public class SharedProps
    {
        private readonly ToolBase tool;
        private bool enabled = true;
        private bool visible = true;
        private string caption;

        internal SharedProps(ToolBase tool)
        {
            this.tool = tool;
        }

        public AppearancesSmall AppearancesSmall { get; } = new AppearancesSmall();
        public AppearancesLarge AppearancesLarge { get; } = new AppearancesLarge();

        public bool Enabled { get { return enabled; } set { enabled = value; tool.Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; tool.Changed(); } }
        public string Caption { get { return caption; } set { caption = value; tool.Changed(); } }
        /// <summary>
        /// Unlike the other SharedProps setters, DisplayStyle, ToolTipText and ToolTipTitle do not
        /// ask the manager to rebuild. Infragistics updates the tool at once, but here a change
        /// shows only after the next rebuild that something else starts.
        /// </summary>
        public ToolDisplayStyle DisplayStyle { get; set; }
        public string ToolTipText { get; set; }
        public string ToolTipTitle { get; set; }
    }

    /// <summary>What one instance of a tool (on the ribbon) has of its own.</summary>
    public class InstanceProps
    {
        public RibbonToolSize PreferredSizeOnRibbon { get; set; }
        /// <summary>
        /// Stored only: this stub never shrinks a tool toward this size, as the Infragistics ribbon
        /// does when there is too little room.
        /// </summary>
        public RibbonToolSize MinimumSizeOnRibbon { get; set; }
        public string Caption { get; set; }
    }

    public abstract class ToolBase
    {
        protected ToolBase(string key)
        {
            this.Key = key;
            SharedProps = new SharedProps(this);
        }

        public string Key { get; private set; }

        public SharedProps SharedProps { get; private set; }

        public InstanceProps InstanceProps { get; } = new InstanceProps();

        internal UltraToolbarsManager Manager { get; set; }

        internal void Changed()
        {
            Manager?.Invalidate();
        }

        /// <summary>The caption shown: the instance's, else the shared one, else the key.</summary>
        protected string DisplayCaption
        {
            get
            {
                if (InstanceProps.Caption != null)
                    return InstanceProps.Caption;
                return SharedProps.Caption ?? Key;
            }
        }

        protected string ToolTip
        {
            get
            {
                if (string.IsNullOrEmpty(SharedProps.ToolTipTitle))
                    return SharedProps.ToolTipText;
                if (string.IsNullOrEmpty(SharedProps.ToolTipText))
                    return SharedProps.ToolTipTitle;
                return SharedProps.ToolTipTitle + Environment.NewLine + SharedProps.ToolTipText;
            }
        }

        protected Image ImageFor(RibbonToolSize size)
        {
            Image large = SharedProps.AppearancesLarge.Image;
            Image small = SharedProps.AppearancesSmall.Image;
            return size == RibbonToolSize.Large ? (large ?? small) : (small ?? large);
        }

        /// <summary>The strip item that shows this tool on the ribbon.</summary>
        internal virtual ToolStripItem CreateItem(RibbonToolSize size)
        {
            ToolStripButton button = new ToolStripButton(DisplayCaption, ImageFor(size));
            button.Enabled = SharedProps.Enabled;
            button.ToolTipText = ToolTip;
            button.TextImageRelation = size == RibbonToolSize.Large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            if (size == RibbonToolSize.ImageOnly || SharedProps.DisplayStyle == ToolDisplayStyle.ImageOnlyOnRibbon)
                button.DisplayStyle = ToolStripItemDisplayStyle.Image;
            button.Click += (s, e) => OnClick();
            return button;
        }

        /// <summary>The menu item that shows this tool in the application menu.</summary>
        internal virtual ToolStripItem CreateMenuItem()
        {
            ToolStripMenuItem item = new ToolStripMenuItem(DisplayCaption, ImageFor(RibbonToolSize.Small));
            item.Enabled = SharedProps.Enabled;
            item.ToolTipText = ToolTip;
            item.Click += (s, e) => OnClick();
            return item;
        }

        internal virtual void OnClick()
        {
            Manager?.OnToolClick(this);
        }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key)
            : base(key)
        {
        }
    }

    /// <summary>A button that stays pressed: a click toggles Checked and raises ToolClick.</summary>
    public class StateButtonTool : ToolBase
    {
        private bool isChecked;

        public StateButtonTool(string key)
            : base(key)
        {
        }

        public bool Checked
        {
            get { return isChecked; }
            set { isChecked = value; Changed(); }
        }

        internal override ToolStripItem CreateItem(RibbonToolSize size)
        {
            ToolStripButton button = (ToolStripButton)base.CreateItem(size);
            button.Checked = isChecked;
            Image pressed = size == RibbonToolSize.Large
                ? (SharedProps.AppearancesLarge.PressedImage ?? SharedProps.AppearancesSmall.PressedImage)
                : (SharedProps.AppearancesSmall.PressedImage ?? SharedProps.AppearancesLarge.PressedImage);
            if (isChecked && pressed != null)
                button.Image = pressed;
            return button;
        }

        internal override void OnClick()
        {
            isChecked = !isChecked;
            Changed();
            base.OnClick();
        }
    }

    /// <summary>A drop-down list of a value list's items.</summary>
    public class ComboBoxTool : ToolBase
    {
        private ValueList valueList = new ValueList();
        private int selectedIndex = -1;

        public ComboBoxTool(string key)
            : base(key)
        {
        }

        public ValueList ValueList
        {
            get { return valueList; }
            set { valueList = value; selectedIndex = -1; Changed(); }
        }

        public DropDownStyle DropDownStyle { get; set; }

        public VerticalDisplayStyle VerticalDisplayStyle { get; set; }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < -1 || valueList == null || value >= valueList.ValueListItems.Count)
                    throw new ArgumentOutOfRangeException("value");
                selectedIndex = value;
                Changed();
            }
        }

        /// <summary>The selected ValueListItem, or null.</summary>
        public object SelectedItem
        {
            get { return selectedIndex >= 0 && valueList != null ? valueList.ValueListItems[selectedIndex] : null; }
        }

        internal override ToolStripItem CreateItem(RibbonToolSize size)
        {
            ToolStripComboBox combo = new ToolStripComboBox(Key);
            combo.DropDownStyle = DropDownStyle == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            combo.Enabled = SharedProps.Enabled;
            combo.ToolTipText = ToolTip;
            if (valueList != null)
            {
                foreach (ValueListItem item in valueList.ValueListItems)
                    combo.Items.Add(item);
            }
            combo.SelectedIndex = selectedIndex;
            combo.SelectedIndexChanged += (s, e) => selectedIndex = combo.SelectedIndex;
            combo.DropDownClosed += (s, e) =>
            {
                selectedIndex = combo.SelectedIndex;
                Manager?.OnAfterToolCloseup(this);
            };
            return combo;
        }
    }

    public class ToolClickEventArgs : EventArgs
    {
        public ToolClickEventArgs(ToolBase tool)
        {
            this.Tool = tool;
        }

        public ToolBase Tool { get; private set; }
    }

    public class ToolDropdownEventArgs : EventArgs
    {
        public ToolDropdownEventArgs(ToolBase tool)
        {
            this.Tool = tool;
        }

        public ToolBase Tool { get; private set; }
    }

    public class RibbonTabEventArgs : EventArgs
    {
        public RibbonTabEventArgs(RibbonTab tab)
        {
            this.Tab = tab;
        }

        public RibbonTab Tab { get; private set; }
    }

    public class BeforeToolbarListDropdownEventArgs : CancelEventArgs
    {
        public bool ShowQuickAccessToolbarAddRemoveMenuItem { get; set; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);

    public delegate void RibbonTabEventHandler(object sender, RibbonTabEventArgs e);
}
