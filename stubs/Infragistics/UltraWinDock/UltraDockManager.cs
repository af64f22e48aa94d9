// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the dock manager and its panes. The designer code builds the docked windows itself (panels
// docked on the form); the manager keeps the panes, hides them, and saves and loads the
// docked areas' sizes as XML.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace Infragistics.Win.UltraWinDock
{
    public class DockablePaneBase
    {
        protected DockablePaneBase(Guid id)
        {
            this.Id = id;
        }

        public Guid Id { get; private set; }

        public Size Size { get; set; }
    }

    public class DockableControlPane : DockablePaneBase
    {
        private Control control;

        /// <summary>
        /// The four placement arguments are ignored in this stub, unlike Infragistics, which uses
        /// them to put the pane in its floating and docked parent groups at the given indexes.
        /// </summary>
        public DockableControlPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex)
            : base(id)
        {
        }

        /// <summary>The control shown in the pane; it fills its window.</summary>
        public Control Control
        {
            get { return control; }
            set
            {
                control = value;
                if (control != null)
                    control.Dock = DockStyle.Fill;
            }
        }

        public string Text { get; set; }

        public Rectangle OriginalControlBounds { get; set; }
    }

    public class DockablePanesCollection : IEnumerable<DockablePaneBase>
    {
        private readonly List<DockablePaneBase> panes = new List<DockablePaneBase>();

        public int Count { get { return panes.Count; } }

        public DockablePaneBase this[int index] { get { return panes[index]; } }

        public void AddRange(DockablePaneBase[] newPanes)
        {
            panes.AddRange(newPanes);
        }

        public IEnumerator<DockablePaneBase> GetEnumerator()
        {
            return panes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return panes.GetEnumerator();
        }
    }

    public class DockAreaPane : DockablePaneBase
    {
        public DockAreaPane(DockedLocation dockedLocation, Guid id)
            : base(id)
        {
            this.DockedLocation = dockedLocation;
        }

        public DockedLocation DockedLocation { get; private set; }

        public DockablePanesCollection Panes { get; } = new DockablePanesCollection();

        public ChildPaneStyle ChildPaneStyle { get; set; }

        public Point FloatingLocation { get; set; }

        public Guid DockedBefore { get; set; }

        public int SelectedTabIndex { get; set; }
    }

    public class DockAreasCollection : IEnumerable<DockAreaPane>
    {
        private readonly List<DockAreaPane> areas = new List<DockAreaPane>();

        public int Count { get { return areas.Count; } }

        public DockAreaPane this[int index] { get { return areas[index]; } }

        public void AddRange(DockAreaPane[] newAreas)
        {
            areas.AddRange(newAreas);
        }

        public IEnumerator<DockAreaPane> GetEnumerator()
        {
            return areas.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return areas.GetEnumerator();
        }
    }

    /// <summary>The control panes of every dock area, in order.</summary>
    public class ControlPanesCollection
    {
        private readonly DockAreasCollection areas;

        internal ControlPanesCollection(DockAreasCollection areas)
        {
            this.areas = areas;
        }

        private List<DockableControlPane> Panes
        {
            get
            {
                List<DockableControlPane> list = new List<DockableControlPane>();
                foreach (DockAreaPane area in areas)
                {
                    foreach (DockablePaneBase pane in area.Panes)
                    {
                        if (pane is DockableControlPane controlPane)
                            list.Add(controlPane);
                    }
                }
                return list;
            }
        }

        public int Count { get { return Panes.Count; } }

        public DockableControlPane this[int index] { get { return Panes[index]; } }
    }

    public class DockablePaneSettings
    {
        public AppearanceBase ActiveCaptionAppearance { get; set; }
        public AppearanceBase CaptionAppearance { get; set; }
        public AppearanceBase TabAppearance { get; set; }
        public DefaultableBoolean AllowClose { get; set; }
        public DefaultableBoolean AllowDockAsTab { get; set; }
        public DefaultableBoolean AllowDockBottom { get; set; }
        public DefaultableBoolean AllowDockTop { get; set; }
        public DefaultableBoolean AllowDragging { get; set; }
        public DefaultableBoolean AllowFloating { get; set; }
        public DefaultableBoolean AllowMaximize { get; set; }
        public DefaultableBoolean AllowMinimize { get; set; }
        public DefaultableBoolean AllowPin { get; set; }
        public DefaultableBoolean AllowResize { get; set; }
        public UIElementBorderStyle BorderStyleCaption { get; set; }
        public UIElementBorderStyle BorderStylePane { get; set; }
    }

    public class DockableGroupSettings
    {
        public Location CaptionLocation { get; set; }
    }

    public class UltraDockManager : Component, ISupportInitialize
    {
        private readonly DockAreasCollection dockAreas = new DockAreasCollection();

        public UltraDockManager()
        {
            ControlPanes = new ControlPanesCollection(dockAreas);
        }

        public UltraDockManager(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public DockAreasCollection DockAreas { get { return dockAreas; } }
        public ControlPanesCollection ControlPanes { get; private set; }
        public DockablePaneSettings DefaultPaneSettings { get; } = new DockablePaneSettings();
        public DockableGroupSettings DefaultGroupSettings { get; } = new DockableGroupSettings();

        /// <summary>
        /// This and the settings below are stored only and nothing in this stub reads them, so they
        /// never change how panes are hosted, drawn or behave, as they do in Infragistics.
        /// </summary>
        public Control HostControl { get; set; }
        public bool AnimationEnabled { get; set; }
        public UIElementBorderStyle BorderStyleSplitterBars { get; set; }
        public UIElementBorderStyle BorderStyleUnpinnedTabArea { get; set; }
        public CaptionStyle CaptionStyle { get; set; }
        public bool CompressUnpinnedTabs { get; set; }
        public DragIndicatorStyle DragIndicatorStyle { get; set; }
        public DragWindowStyle DragWindowStyle { get; set; }
        public bool ShowCloseButton { get; set; }
        public bool ShowDisabledButtons { get; set; }
        public DefaultableBoolean ShowMenuButton { get; set; }
        public bool ShowToolTips { get; set; }
        public DefaultableBoolean ShowUnpinnedTabAreas { get; set; }
        public AppearanceBase SplitterBarAppearance { get; set; }
        public int SplitterBarWidth { get; set; }
        public AppearanceBase UnpinnedTabAreaAppearance { get; set; }
        public Infragistics.Win.UltraWinTabs.TabStyle UnpinnedTabStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public WindowStyle WindowStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Hides every pane's window (and the docking area that holds it).</summary>
        public void HideAll()
        {
            for (int i = 0; i < ControlPanes.Count; i++)
            {
                Control control = ControlPanes[i].Control;
                if (control == null)
                    continue;
                for (Control parent = control.Parent; parent != null; parent = parent.Parent)
                {
                    if (parent is DockableWindow || parent is WindowDockingArea)
                        parent.Visible = false;
                    if (parent is WindowDockingArea)
                        break;
                }
            }
        }

        /// <summary>Writes each docked area's size and each pane's window size to an XML file.</summary>
        public void SaveAsXML(string fileName)
        {
            // Writes only each area's id and size, not which panes it holds or whether they are
            // pinned, floating or closed, unlike Infragistics, which saves the whole dock layout.
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("DockLayout");
            document.AppendChild(root);
            foreach (DockAreaPane area in dockAreas)
            {
                XmlElement areaElement = document.CreateElement("DockArea");
                areaElement.SetAttribute("Id", area.Id.ToString());
                Control areaControl = AreaControlOf(area);
                Size size = areaControl != null ? areaControl.Size : area.Size;
                areaElement.SetAttribute("Width", size.Width.ToString(CultureInfo.InvariantCulture));
                areaElement.SetAttribute("Height", size.Height.ToString(CultureInfo.InvariantCulture));
                root.AppendChild(areaElement);
            }
            document.Save(fileName);
        }

        /// <summary>Reads a file written by SaveAsXML and gives the areas their sizes back.</summary>
        public void LoadFromXML(string fileName)
        {
            // Restores only the sizes of areas whose id is already in DockAreas, and makes each
            // such area and its windows visible again, which undoes HideAll; Infragistics rebuilds
            // the whole saved layout, panes included.
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            XmlNodeList areaElements = document.SelectNodes("/DockLayout/DockArea");
            if (document.DocumentElement == null || document.DocumentElement.Name != "DockLayout")
                throw new XmlException("Not a dock layout file: " + fileName);
            foreach (XmlElement areaElement in areaElements)
            {
                Guid id = new Guid(areaElement.GetAttribute("Id"));
                Size size = new Size(int.Parse(areaElement.GetAttribute("Width"), CultureInfo.InvariantCulture),
                    int.Parse(areaElement.GetAttribute("Height"), CultureInfo.InvariantCulture));
                foreach (DockAreaPane area in dockAreas)
                {
                    if (area.Id != id)
                        continue;
                    area.Size = size;
                    Control areaControl = AreaControlOf(area);
                    if (areaControl != null)
                    {
                        areaControl.Visible = true;
                        areaControl.Size = size;
                        foreach (Control window in areaControl.Controls)
                            window.Visible = true;
                    }
                }
            }
        }

        /// <summary>The docking area control that shows the area's panes, if any.</summary>
        private static Control AreaControlOf(DockAreaPane area)
        {
            foreach (DockablePaneBase pane in area.Panes)
            {
                if (pane is DockableControlPane controlPane && controlPane.Control != null)
                {
                    for (Control parent = controlPane.Control.Parent; parent != null; parent = parent.Parent)
                    {
                        if (parent is WindowDockingArea)
                            return parent;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>A docked area of the form: it stacks its windows top to bottom.</summary>
    public class WindowDockingArea : Panel
    {
        public UltraDockManager Owner { get; set; }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            List<Control> windows = new List<Control>();
            for (int i = Controls.Count - 1; i >= 0; i--)
            {
                if (Controls[i].Visible)
                    windows.Add(Controls[i]);
            }
            if (windows.Count > 0)
            {
                Rectangle area = DisplayRectangle;
                int height = area.Height / windows.Count;
                for (int i = 0; i < windows.Count; i++)
                {
                    windows[i].Dock = DockStyle.None;
                    windows[i].Bounds = new Rectangle(area.Left, area.Top + i * height, area.Width,
                        i == windows.Count - 1 ? area.Height - i * height : height);
                }
            }
            base.OnLayout(levent);
        }
    }

    /// <summary>The window a pane's control is shown in.</summary>
    public class DockableWindow : Panel
    {
        public UltraDockManager Owner { get; set; }
    }

    /// <summary>The edge area unpinned panes would slide out of.</summary>
    public class UnpinnedTabArea : Panel
    {
        public UltraDockManager Owner { get; set; }
    }

    /// <summary>The control an unpinned pane slides out in.</summary>
    public class AutoHideControl : Panel
    {
        public AutoHideControl()
        {
            Visible = false;
        }

        public UltraDockManager Owner { get; set; }
    }
}
