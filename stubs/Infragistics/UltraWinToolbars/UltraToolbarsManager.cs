// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the toolbars manager and its ribbon. Tools are kept by key; the ribbon is shown on the form
// it docks in as a strip of tabs (with the application menu first) over a tool strip with the
// selected tab's groups. Clicks raise ToolClick with the tool, tab clicks
// AfterRibbonTabSelected, closing a combo's list AfterToolCloseup.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Keeps the tools by key and shows the ribbon on the dock container as two WinForms tool
    /// strips, which are rebuilt in full on the next idle after any change. Infragistics draws its
    /// own ribbon, but this stub has no quick access toolbar and no docked or floating toolbars.
    /// </summary>
    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly RootToolsCollection tools;
        private readonly Ribbon ribbon;
        private readonly List<UltraToolbarsDockArea> dockAreas = new List<UltraToolbarsDockArea>();
        private Control dockWithinContainer;
        private Panel host;
        private ToolStrip tabStrip;
        private ToolStrip toolStrip;
        private bool initializing;
        private bool rebuildPending;
        private readonly Thread thread = Thread.CurrentThread;

        public UltraToolbarsManager()
        {
            tools = new RootToolsCollection(this);
            ribbon = new Ribbon(this);
        }

        public UltraToolbarsManager(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public Ribbon Ribbon { get { return ribbon; } }

        /// <summary>Every tool, by key; groups and menus show instances of these.</summary>
        public RootToolsCollection Tools { get { return tools; } }

        public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();

        /// <summary>The form (or control) the ribbon is shown on.</summary>
        public Control DockWithinContainer
        {
            get { return dockWithinContainer; }
            set
            {
                if (dockWithinContainer == value)
                    return;
                if (host != null && host.Parent != null)
                    host.Parent.Controls.Remove(host);
                dockWithinContainer = value;
                Invalidate();
            }
        }

        /// <summary>
        /// These settings are stored and never read in this stub, while in Infragistics they change
        /// how the toolbars and menus look and behave.
        /// </summary>
        public Type DockWithinContainerBaseType { get; set; }
        public int DesignerFlags { get; set; }
        public bool MdiMergeable { get; set; }
        public MenuAnimationStyle MenuAnimationStyle { get; set; }
        public bool Office2007UICompatibility { get; set; }
        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public DefaultableBoolean ShowMenuShadows { get; set; }
        public bool ShowQuickCustomizeButton { get; set; }
        public ToolbarStyle Style { get; set; }
        public bool UseAppStyling { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }

        public event ToolClickEventHandler ToolClick;
        public event RibbonTabEventHandler AfterRibbonTabSelected;
        public event ToolDropdownEventHandler AfterToolCloseup;

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            Invalidate();
        }

        internal void RegisterDockArea(UltraToolbarsDockArea area)
        {
            if (!dockAreas.Contains(area))
                dockAreas.Add(area);
            Invalidate();
        }

        internal void OnToolClick(ToolBase tool)
        {
            ToolClick?.Invoke(this, new ToolClickEventArgs(tool));
        }

        internal void OnAfterToolCloseup(ToolBase tool)
        {
            AfterToolCloseup?.Invoke(this, new ToolDropdownEventArgs(tool));
        }

        internal void OnAfterRibbonTabSelected(RibbonTab tab)
        {
            Invalidate();
            AfterRibbonTabSelected?.Invoke(this, new RibbonTabEventArgs(tab));
        }

        /// <summary>Shows the ribbon again once the program is idle (many changes come in a row).</summary>
        internal void Invalidate()
        {
            if (rebuildPending || initializing)
                return;
            rebuildPending = true;
            Application.Idle += Application_Idle;
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // Mono raises Idle on every thread's message loop (the splash screen's too): the ribbon is built on its own thread only.
            if (Thread.CurrentThread != thread)
                return;
            Application.Idle -= Application_Idle;
            rebuildPending = false;
            Rebuild();
        }

        protected override void Dispose(bool disposing)
        {
            if (rebuildPending)
            {
                Application.Idle -= Application_Idle;
                rebuildPending = false;
            }
            base.Dispose(disposing);
        }

        /// <summary>The top dock area of the container when the designer made one, else the container.</summary>
        private Control HostParent()
        {
            foreach (UltraToolbarsDockArea area in dockAreas)
            {
                if (area.DockedPosition == DockedPosition.Top && area.Parent == dockWithinContainer)
                    return area;
            }
            return dockWithinContainer;
        }

        /// <summary>Builds the tab strip and the selected tab's tool strip from the ribbon.</summary>
        public void Rebuild()
        {
            if (dockWithinContainer == null || dockWithinContainer.IsDisposed)
                return;

            if (host == null)
            {
                host = new Panel();
                host.Dock = DockStyle.Top;
                tabStrip = new ToolStrip();
                tabStrip.GripStyle = ToolStripGripStyle.Hidden;
                tabStrip.Dock = DockStyle.Top;
                toolStrip = new ToolStrip();
                toolStrip.GripStyle = ToolStripGripStyle.Hidden;
                toolStrip.Dock = DockStyle.Top;
                toolStrip.ImageScalingSize = new Size(32, 32);
                host.Controls.Add(toolStrip);
                host.Controls.Add(tabStrip);
            }

            Control parent = HostParent();
            if (host.Parent != parent)
            {
                if (host.Parent != null)
                    host.Parent.Controls.Remove(host);
                parent.Controls.Add(host);
                if (parent == dockWithinContainer)
                    host.SendToBack();
            }

            host.Visible = ribbon.Visible;

            tabStrip.SuspendLayout();
            toolStrip.SuspendLayout();
            tabStrip.Items.Clear();
            toolStrip.Items.Clear();

            if (ribbon.ApplicationMenu.ToolAreaLeft.Tools.Count > 0)
            {
                // The application menu here is only a plain drop-down of ToolAreaLeft's visible
                // tools at the start of the tab strip, not the Infragistics application menu with
                // its own areas.
                ToolStripDropDownButton menuButton = new ToolStripDropDownButton("\u2630");
                foreach (ToolBase tool in ribbon.ApplicationMenu.ToolAreaLeft.Tools)
                {
                    if (tool.SharedProps.Visible)
                        menuButton.DropDownItems.Add(tool.CreateMenuItem());
                }
                tabStrip.Items.Add(menuButton);
            }

            foreach (RibbonTab tab in ribbon.Tabs)
            {
                if (!tab.Visible)
                    continue;
                RibbonTab current = tab;
                ToolStripButton tabButton = new ToolStripButton(string.IsNullOrEmpty(tab.Caption) ? tab.Key : tab.Caption);
                tabButton.Checked = tab == ribbon.SelectedTab;
                tabButton.Click += (s, e) => ribbon.SelectedTab = current;
                tabStrip.Items.Add(tabButton);
            }

            RibbonTab selected = ribbon.SelectedTab;
            if (selected != null)
            {
                bool first = true;
                // Group captions are never drawn here, and groups are only split by separators.
                // The Infragistics ribbon shows each group in its own box with its caption below.
                foreach (RibbonGroup group in selected.Groups)
                {
                    if (!group.Visible)
                        continue;
                    if (!first)
                        toolStrip.Items.Add(new ToolStripSeparator());
                    first = false;
                    foreach (ToolBase tool in group.Tools)
                    {
                        if (tool.SharedProps.Visible)
                            toolStrip.Items.Add(tool.CreateItem(group.PreferredToolSize));
                    }
                }
            }

            tabStrip.ResumeLayout();
            toolStrip.ResumeLayout();
            host.Height = tabStrip.Height + (toolStrip.Items.Count > 0 ? toolStrip.PreferredSize.Height : 0);
            if (parent is UltraToolbarsDockArea area)
                area.Height = host.Height;
        }
    }

    /// <summary>
    /// Stored only: no toolbar in this stub reads these defaults, while Infragistics applies them
    /// to its toolbars.
    /// </summary>
    public class ToolbarSettings
    {
        public DefaultableBoolean AllowCustomize { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockLeft { get; set; }
        public DefaultableBoolean AllowDockRight { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowHiding { get; set; }
        public UIElementBorderStyle BorderStyleDocked { get; set; }
        public TextPlacement CaptionPlacement { get; set; }
        public DefaultableBoolean FillEntireRow { get; set; }
        public GrabHandleStyle GrabHandleStyle { get; set; }
        public DefaultableBoolean ShowToolTips { get; set; }
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
        public ToolOrientation ToolOrientation { get; set; }
        public DefaultableBoolean UseLargeImages { get; set; }
    }

    /// <summary>The area of the form the toolbars dock in; the top one holds the ribbon.</summary>
    public class UltraToolbarsDockArea : Panel
    {
        private DockedPosition dockedPosition;
        private UltraToolbarsManager toolbarsManager;

        public DockedPosition DockedPosition
        {
            get { return dockedPosition; }
            set
            {
                dockedPosition = value;
                switch (value)
                {
                    case DockedPosition.Top: Dock = DockStyle.Top; break;
                    case DockedPosition.Bottom: Dock = DockStyle.Bottom; break;
                    case DockedPosition.Left: Dock = DockStyle.Left; break;
                    case DockedPosition.Right: Dock = DockStyle.Right; break;
                }
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return toolbarsManager; }
            set
            {
                toolbarsManager = value;
                toolbarsManager?.RegisterDockArea(this);
            }
        }

        public bool UseAppStyling { get; set; }
        public int InitialResizeAreaExtent { get; set; }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            toolbarsManager?.Invalidate();
        }
    }

    public class Ribbon
    {
        private readonly UltraToolbarsManager manager;
        private readonly RibbonTabCollection tabs;
        private readonly ApplicationMenu applicationMenu;
        private RibbonTab selectedTab;
        private bool visible = true;

        internal Ribbon(UltraToolbarsManager manager)
        {
            this.manager = manager;
            tabs = new RibbonTabCollection(this);
            applicationMenu = new ApplicationMenu(manager);
        }

        internal UltraToolbarsManager Manager { get { return manager; } }

        public RibbonTabCollection Tabs { get { return tabs; } }

        public ApplicationMenu ApplicationMenu { get { return applicationMenu; } }

        public bool Visible { get { return visible; } set { visible = value; manager.Invalidate(); } }

        /// <summary>The tab shown; setting it raises AfterRibbonTabSelected.</summary>
        public RibbonTab SelectedTab
        {
            get
            {
                if (selectedTab == null || !tabs.Contains(selectedTab) || !selectedTab.Visible)
                {
                    foreach (RibbonTab tab in tabs)
                    {
                        if (tab.Visible)
                            return tab;
                    }
                    return null;
                }
                return selectedTab;
            }
            set
            {
                if (selectedTab == value)
                    return;
                selectedTab = value;
                manager.Invalidate();
                if (value != null)
                    manager.OnAfterRibbonTabSelected(value);
            }
        }
    }

    public class ApplicationMenu
    {
        internal ApplicationMenu(UltraToolbarsManager manager)
        {
            ToolAreaLeft = new ApplicationMenuArea(manager);
        }

        public ApplicationMenuArea ToolAreaLeft { get; private set; }
    }

    public class ApplicationMenuArea
    {
        internal ApplicationMenuArea(UltraToolbarsManager manager)
        {
            Tools = new ToolsCollection(() => manager);
        }

        public ToolsCollection Tools { get; private set; }
    }

    public class RibbonTabCollection : IEnumerable<RibbonTab>
    {
        private readonly Ribbon ribbon;
        private readonly List<RibbonTab> tabs = new List<RibbonTab>();

        internal RibbonTabCollection(Ribbon ribbon)
        {
            this.ribbon = ribbon;
        }

        public int Count { get { return tabs.Count; } }

        public RibbonTab this[int index] { get { return tabs[index]; } }

        public RibbonTab this[string key]
        {
            get
            {
                foreach (RibbonTab tab in tabs)
                {
                    if (string.Equals(tab.Key, key, StringComparison.OrdinalIgnoreCase))
                        return tab;
                }
                throw new KeyNotFoundException("No ribbon tab with key " + key);
            }
        }

        public bool Contains(RibbonTab tab)
        {
            return tabs.Contains(tab);
        }

        public RibbonTab Add(RibbonTab tab)
        {
            tab.Ribbon = ribbon;
            tabs.Add(tab);
            ribbon.Manager.Invalidate();
            return tab;
        }

        public RibbonTab Add(string key)
        {
            return Add(new RibbonTab(key));
        }

        public void Clear()
        {
            tabs.Clear();
            ribbon.Manager.Invalidate();
        }

        public IEnumerator<RibbonTab> GetEnumerator()
        {
            return tabs.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return tabs.GetEnumerator();
        }
    }

    public class RibbonTab
    {
        private readonly RibbonGroupCollection groups;
        private bool visible = true;
        private string caption;

        public RibbonTab(string key)
        {
            this.Key = key;
            groups = new RibbonGroupCollection(this);
        }

        public string Key { get; private set; }

        internal Ribbon Ribbon { get; set; }

        internal UltraToolbarsManager Manager { get { return Ribbon != null ? Ribbon.Manager : null; } }

        public RibbonGroupCollection Groups { get { return groups; } }

        public string Caption { get { return caption; } set { caption = value; Manager?.Invalidate(); } }

        public bool Visible { get { return visible; } set { visible = value; Manager?.Invalidate(); } }
    }

    public class RibbonGroupCollection : IEnumerable<RibbonGroup>
    {
        private readonly RibbonTab tab;
        private readonly List<RibbonGroup> groups = new List<RibbonGroup>();

        internal RibbonGroupCollection(RibbonTab tab)
        {
            this.tab = tab;
        }

        public int Count { get { return groups.Count; } }

        public RibbonGroup this[int index] { get { return groups[index]; } }

        public RibbonGroup this[string key]
        {
            get
            {
                foreach (RibbonGroup group in groups)
                {
                    if (string.Equals(group.Key, key, StringComparison.OrdinalIgnoreCase))
                        return group;
                }
                throw new KeyNotFoundException("No ribbon group with key " + key);
            }
        }

        public RibbonGroup Add(RibbonGroup group)
        {
            group.Tab = tab;
            groups.Add(group);
            tab.Manager?.Invalidate();
            return group;
        }

        public RibbonGroup Add(string key)
        {
            return Add(new RibbonGroup(key));
        }

        public IEnumerator<RibbonGroup> GetEnumerator()
        {
            return groups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return groups.GetEnumerator();
        }
    }

    public class RibbonGroup
    {
        private bool visible = true;
        private string caption;

        public RibbonGroup(string key)
        {
            this.Key = key;
            Tools = new ToolsCollection(() => Tab != null ? Tab.Manager : null);
        }

        public string Key { get; private set; }

        internal RibbonTab Tab { get; set; }

        /// <summary>The tools shown in the group, added by key from the manager's tools.</summary>
        public ToolsCollection Tools { get; private set; }

        public RibbonToolSize PreferredToolSize { get; set; }

        public string Caption { get { return caption; } set { caption = value; Tab?.Manager?.Invalidate(); } }

        public bool Visible { get { return visible; } set { visible = value; Tab?.Manager?.Invalidate(); } }
    }

    /// <summary>The tools of a group or menu: keys of the manager's tools, read through the manager.</summary>
    public class ToolsCollection : IEnumerable<ToolBase>
    {
        private readonly Func<UltraToolbarsManager> manager;
        private readonly List<string> keys = new List<string>();

        internal ToolsCollection(Func<UltraToolbarsManager> manager)
        {
            this.manager = manager;
        }

        public int Count { get { return keys.Count; } }

        public ToolBase this[int index] { get { return Resolve(keys[index]); } }

        public ToolBase this[string key]
        {
            get
            {
                foreach (string k in keys)
                {
                    if (string.Equals(k, key, StringComparison.OrdinalIgnoreCase))
                        return Resolve(k);
                }
                throw new KeyNotFoundException("No tool with key " + key);
            }
        }

        /// <summary>Adds an instance of the manager's tool with this key.</summary>
        public ToolBase AddTool(string key)
        {
            UltraToolbarsManager m = manager();
            ToolBase tool = m != null ? m.Tools[key] : null;
            keys.Add(key);
            m?.Invalidate();
            return tool;
        }

        internal void Clear()
        {
            keys.Clear();
        }

        private ToolBase Resolve(string key)
        {
            UltraToolbarsManager m = manager();
            return m != null && m.Tools.Exists(key) ? m.Tools[key] : null;
        }

        public IEnumerator<ToolBase> GetEnumerator()
        {
            foreach (string key in keys.ToArray())
            {
                ToolBase tool = Resolve(key);
                if (tool != null)
                    yield return tool;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The manager's tools, by key.</summary>
    public class RootToolsCollection : IEnumerable<ToolBase>
    {
        private readonly UltraToolbarsManager manager;
        private readonly List<ToolBase> tools = new List<ToolBase>();

        internal RootToolsCollection(UltraToolbarsManager manager)
        {
            this.manager = manager;
        }

        public int Count { get { return tools.Count; } }

        public ToolBase this[int index] { get { return tools[index]; } }

        public ToolBase this[string key]
        {
            get
            {
                ToolBase tool = Find(key);
                if (tool == null)
                    throw new KeyNotFoundException("No tool with key " + key);
                return tool;
            }
        }

        public bool Exists(string key)
        {
            return Find(key) != null;
        }

        private ToolBase Find(string key)
        {
            foreach (ToolBase tool in tools)
            {
                if (string.Equals(tool.Key, key, StringComparison.OrdinalIgnoreCase))
                    return tool;
            }
            return null;
        }

        public ToolBase Add(ToolBase tool)
        {
            if (Exists(tool.Key))
                throw new ArgumentException("A tool with key " + tool.Key + " already exists.");
            tool.Manager = manager;
            tools.Add(tool);
            manager.Invalidate();
            return tool;
        }

        /// <summary>Removes every tool and with it every instance of it, in the groups and the application menu.</summary>
        public void Clear()
        {
            tools.Clear();
            manager.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.Clear();
            foreach (RibbonTab tab in manager.Ribbon.Tabs)
            {
                foreach (RibbonGroup group in tab.Groups)
                    group.Tools.Clear();
            }
            manager.Invalidate();
        }

        public IEnumerator<ToolBase> GetEnumerator()
        {
            return tools.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return tools.GetEnumerator();
        }
    }
}
