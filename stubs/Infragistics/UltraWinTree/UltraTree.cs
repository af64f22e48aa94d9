// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// a tree on the WinForms TreeView, its nodes (keyed TreeNodes), node appearances (colours and
// images applied to the nodes), selection and expansion events.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Builds the tree on the WinForms TreeView and TreeNode, unlike Infragistics, whose UltraTree
    /// and UltraTreeNode derive from neither of them. Node appearances are not drawn by the
    /// control. Instead, InvalidateNodes waits until the program is idle and then copies an image
    /// and a fore colour into each WinForms node. Until then, changes to nodes or appearances do
    /// not show.
    /// </summary>
    public class Override
    {
        private readonly AppearanceHolder nodeAppearance = new AppearanceHolder(null);
        private readonly AppearanceHolder activeNodeAppearance = new AppearanceHolder(null);
        private readonly AppearanceHolder selectedNodeAppearance = new AppearanceHolder(null);
        private readonly AppearanceHolder hotTrackingNodeAppearance = new AppearanceHolder(null);
        private readonly AppearanceHolder expandedNodeAppearance = new AppearanceHolder(null);

        public AppearanceBase NodeAppearance { get { return nodeAppearance.Value; } set { nodeAppearance.Value = value; } }
        /// <summary>
        /// Only NodeAppearance and ExpandedNodeAppearance are ever applied to nodes. The active,
        /// selected and hot-tracking appearances are stored and never used in this stub, unlike
        /// Infragistics, which draws nodes in those states with them.
        /// </summary>
        public AppearanceBase ActiveNodeAppearance { get { return activeNodeAppearance.Value; } set { activeNodeAppearance.Value = value; } }
        public AppearanceBase SelectedNodeAppearance { get { return selectedNodeAppearance.Value; } set { selectedNodeAppearance.Value = value; } }
        public AppearanceBase HotTrackingNodeAppearance { get { return hotTrackingNodeAppearance.Value; } set { hotTrackingNodeAppearance.Value = value; } }
        public AppearanceBase ExpandedNodeAppearance { get { return expandedNodeAppearance.Value; } set { expandedNodeAppearance.Value = value; } }

        internal AppearanceBase NodeAppearanceIfSet { get { return nodeAppearance.HasAppearance ? nodeAppearance.Value : null; } }
        internal AppearanceBase ExpandedNodeAppearanceIfSet { get { return expandedNodeAppearance.HasAppearance ? expandedNodeAppearance.Value : null; } }

        /// <summary>
        /// These options are only stored. The stub's tree reads none of them except
        /// ShowExpansionIndicator. So SelectionType set to Extended still allows just one selected
        /// node, and LabelEdit or HotTracking has no effect, unlike Infragistics.
        /// </summary>
        public SelectType SelectionType { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public UIElementBorderStyle BorderStyleNode { get; set; }
        public DefaultableBoolean LabelEdit { get; set; }
        public DefaultableBoolean HotTracking { get; set; }
        public DefaultableBoolean ReserveImageSpace { get; set; }
        public DefaultableBoolean ShowColumns { get; set; }
        public ShowExpansionIndicator ShowExpansionIndicator { get; set; }
    }

    public class ImagesCollection : IEnumerable<Image>
    {
        private readonly List<Image> images = new List<Image>();

        internal event EventHandler Changed;

        public int Count { get { return images.Count; } }

        public Image this[int index] { get { return images[index]; } }

        public int Add(Image image)
        {
            images.Add(image);
            Changed?.Invoke(this, EventArgs.Empty);
            return images.Count - 1;
        }

        public IEnumerator<Image> GetEnumerator()
        {
            return images.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return images.GetEnumerator();
        }
    }

    public class UltraTreeNode : TreeNode
    {
        private readonly TreeNodesCollection nodes;
        private Override nodeOverride;

        public UltraTreeNode()
        {
            nodes = new TreeNodesCollection(base.Nodes, this);
            LeftImages.Changed += (s, e) => (TreeView as UltraTree)?.InvalidateNodes();
        }

        public UltraTreeNode(string key)
            : this(key, key)
        {
        }

        public UltraTreeNode(string key, string text)
            : this()
        {
            Name = key;
            Text = text;
        }

        public string Key { get { return Name; } }

        public new TreeNodesCollection Nodes { get { return nodes; } }

        /// <summary>The appearances of this node, over the tree's.</summary>
        public Override Override
        {
            get { return nodeOverride ?? (nodeOverride = new Override()); }
        }

        internal Override OverrideIfSet { get { return nodeOverride; } }

        public ImagesCollection LeftImages { get; } = new ImagesCollection();

        public bool HasNodes { get { return nodes.Count > 0; } }

        public new bool Selected
        {
            get { return TreeView != null && TreeView.SelectedNode == this; }
            set
            {
                if (TreeView == null)
                    return;
                if (value)
                    TreeView.SelectedNode = this;
                else if (TreeView.SelectedNode == this)
                    TreeView.SelectedNode = null;
            }
        }

        public bool Expanded
        {
            get { return IsExpanded; }
            set
            {
                if (value)
                    Expand();
                else
                    Collapse();
            }
        }

        /// <summary>Set once BeforeExpand has run for a node shown with an expansion indicator.</summary>
        internal bool ExpansionChecked { get; set; }

        public void BringIntoView()
        {
            EnsureVisible();
        }
    }

    /// <summary>The keyed UltraTreeNodes of a tree or node, over the WinForms node collection.</summary>
    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly TreeNodeCollection inner;
        private readonly UltraTreeNode owner;
        private readonly UltraTree tree;

        internal TreeNodesCollection(TreeNodeCollection inner, UltraTreeNode owner)
        {
            this.inner = inner;
            this.owner = owner;
        }

        internal TreeNodesCollection(TreeNodeCollection inner, UltraTree tree)
        {
            this.inner = inner;
            this.tree = tree;
        }

        private UltraTree Tree { get { return tree ?? owner?.TreeView as UltraTree; } }

        private List<UltraTreeNode> Nodes
        {
            get
            {
                List<UltraTreeNode> list = new List<UltraTreeNode>();
                foreach (TreeNode node in inner)
                {
                    if (node is UltraTreeNode ultraNode)
                        list.Add(ultraNode);
                }
                return list;
            }
        }

        public int Count { get { return Nodes.Count; } }

        public UltraTreeNode this[int index] { get { return Nodes[index]; } }

        public UltraTreeNode this[string key]
        {
            get
            {
                foreach (UltraTreeNode node in Nodes)
                {
                    if (node.Key == key)
                        return node;
                }
                return null;
            }
        }

        public UltraTreeNode Add(UltraTreeNode node)
        {
            RemovePlaceholder();
            inner.Add(node);
            Tree?.InvalidateNodes();
            return node;
        }

        public UltraTreeNode Add(string key)
        {
            return Add(new UltraTreeNode(key, key));
        }

        public UltraTreeNode Add(string key, string text)
        {
            return Add(new UltraTreeNode(key, text));
        }

        public void AddRange(UltraTreeNode[] nodes)
        {
            RemovePlaceholder();
            inner.AddRange(nodes);
            Tree?.InvalidateNodes();
        }

        public void Clear()
        {
            inner.Clear();
            Tree?.InvalidateNodes();
        }

        private void RemovePlaceholder()
        {
            for (int i = inner.Count - 1; i >= 0; i--)
            {
                if (!(inner[i] is UltraTreeNode))
                    inner.RemoveAt(i);
            }
        }

        public IEnumerator<UltraTreeNode> GetEnumerator()
        {
            return Nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class SelectedNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly List<UltraTreeNode> nodes = new List<UltraTreeNode>();
        private readonly UltraTree tree;

        internal SelectedNodesCollection(UltraTree tree, IEnumerable<UltraTreeNode> nodes)
        {
            this.tree = tree;
            if (nodes != null)
                this.nodes.AddRange(nodes);
        }

        public int Count { get { return nodes.Count; } }

        public UltraTreeNode this[int index] { get { return nodes[index]; } }

        public void Clear()
        {
            nodes.Clear();
            if (tree != null)
                tree.SelectedNode = null;
        }

        public IEnumerator<UltraTreeNode> GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return nodes.GetEnumerator();
        }
    }

    public class TreeNodeUIElement : UIElement
    {
        public TreeNodeUIElement(UIElement parent, UltraTreeNode node)
            : base(parent, null, node.Bounds, node)
        {
            this.Node = node;
        }

        public UltraTreeNode Node { get; private set; }
    }

    public class ExpansionIndicatorUIElement : UIElement
    {
        public ExpansionIndicatorUIElement(UIElement parent, UltraTreeNode node, Rectangle rect)
            : base(parent, null, rect, node)
        {
        }
    }

    /// <summary>The tree's element: the node (or its expansion indicator) under a point.</summary>
    internal class TreeUIElement : UIElement
    {
        private readonly UltraTree tree;

        public TreeUIElement(UltraTree tree)
            : base(null, tree, tree.ClientRectangle, tree)
        {
            this.tree = tree;
        }

        public override UIElement ElementFromPoint(Point point, UIElementInputType inputType)
        {
            Rect = tree.ClientRectangle;
            if (!Rect.Contains(point))
                return null;
            ChildElements.Clear();
            UltraTreeNode node = tree.GetNodeFromPoint(point);
            if (node == null)
                return this;
            TreeNodeUIElement nodeElement = new TreeNodeUIElement(this, node);
            // The indicator sits left of the node's label (and image), one indent wide.
            int left = node.Bounds.Left - (tree.ImageList != null ? tree.ImageList.ImageSize.Width + 3 : 0) - tree.Indent;
            Rectangle indicator = new Rectangle(left, node.Bounds.Top, tree.Indent, node.Bounds.Height);
            if (indicator.Contains(point))
                return new ExpansionIndicatorUIElement(nodeElement, node, indicator);
            return nodeElement;
        }
    }

    public class TreeEventManager
    {
        private readonly HashSet<TreeEventIds> disabled = new HashSet<TreeEventIds>();

        public void SetEnabled(TreeEventIds eventId, bool enabled)
        {
            if (enabled)
                disabled.Remove(eventId);
            else
                disabled.Add(eventId);
        }

        public bool IsEnabled(TreeEventIds eventId)
        {
            return !disabled.Contains(eventId);
        }
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections)
        {
            this.NewSelections = newSelections;
        }

        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public class CancelableNodeEventArgs : CancelEventArgs
    {
        public CancelableNodeEventArgs(UltraTreeNode node)
        {
            this.TreeNode = node;
        }

        public UltraTreeNode TreeNode { get; private set; }
    }

    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

    public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);

    public class UltraTree : TreeView, ISupportInitialize
    {
        private readonly AppearanceHolder appearance;
        private readonly TreeNodesCollection nodes;
        private readonly TreeEventManager eventManager = new TreeEventManager();
        private readonly Dictionary<Image, string> imageKeys = new Dictionary<Image, string>();
        private Override treeOverride = new Override();
        private TreeUIElement uiElement;
        private UltraTreeNode hotNode;
        private bool refreshPending;
        private int updating;

        public UltraTree()
        {
            appearance = new AppearanceHolder(this);
            nodes = new TreeNodesCollection(base.Nodes, this);
            PathSeparator = "\\";
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }

        public new TreeNodesCollection Nodes { get { return nodes; } }

        public Override Override
        {
            get { return treeOverride; }
            set { treeOverride = value ?? new Override(); InvalidateNodes(); }
        }

        public TreeEventManager EventManager { get { return eventManager; } }

        public UIElement UIElement { get { return uiElement ?? (uiElement = new TreeUIElement(this)); } }

        /// <summary>
        /// These display settings are only kept. Apart from NodeConnectorColor, which maps onto
        /// LineColor, none of them changes how the tree is drawn in this stub, unlike Infragistics.
        /// </summary>
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public UltraTreeDisplayStyle DisplayStyle { get; set; }
        public NodeConnectorStyle NodeConnectorStyle { get; set; }
        public Color NodeConnectorColor { get { return LineColor; } set { LineColor = value; } }
        public Color ExpansionIndicatorColor { get; set; }
        public Color ImageTransparentColor { get; set; }
        public SelectionBehavior SelectionBehavior { get; set; }
        public ScrollBounds ScrollBounds { get; set; }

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

        /// <summary>The node with the focus (the selected node).</summary>
        public UltraTreeNode ActiveNode
        {
            get { return SelectedNode as UltraTreeNode; }
            set { SelectedNode = value; }
        }

        /// <summary>
        /// Holds at most the single selected WinForms node. Infragistics, by contrast, can hold
        /// several selected nodes when multiple selection is allowed.
        /// </summary>
        public SelectedNodesCollection SelectedNodes
        {
            get { return new SelectedNodesCollection(this, SelectedNode is UltraTreeNode node ? new[] { node } : null); }
        }

        public new event AfterNodeSelectEventHandler AfterSelect;
        public new event BeforeNodeChangedEventHandler BeforeExpand;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            InvalidateNodes();
        }

        public new void BeginUpdate()
        {
            updating++;
            base.BeginUpdate();
        }

        public new void EndUpdate()
        {
            base.EndUpdate();
            if (updating > 0)
                updating--;
            InvalidateNodes();
        }

        public UltraTreeNode GetNodeFromPoint(Point point)
        {
            return GetNodeAt(point) as UltraTreeNode;
        }

        public UltraTreeNode GetNodeByKey(string key)
        {
            TreeNode[] found = base.Nodes.Find(key, true);
            foreach (TreeNode node in found)
            {
                if (node is UltraTreeNode ultraNode)
                    return ultraNode;
            }
            return null;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            ApplyNodeAppearances();
            AfterSelect?.Invoke(this, new SelectEventArgs(SelectedNodes));
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            if (e.Node is UltraTreeNode node)
            {
                CancelableNodeEventArgs args = new CancelableNodeEventArgs(node);
                BeforeExpand?.Invoke(this, args);
                node.ExpansionChecked = true;
                RemovePlaceholders(node);
                if (args.Cancel || node.Nodes.Count == 0)
                    e.Cancel = true;
            }
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            InvalidateNodes();
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            InvalidateNodes();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            UltraTreeNode node = GetNodeFromPoint(e.Location);
            if (node == hotNode)
                return;
            if (hotNode != null)
                MouseLeaveElement?.Invoke(this, new UIElementEventArgs(new TreeNodeUIElement(UIElement, hotNode)));
            hotNode = node;
            if (hotNode != null)
                MouseEnterElement?.Invoke(this, new UIElementEventArgs(new TreeNodeUIElement(UIElement, hotNode)));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (hotNode != null)
                MouseLeaveElement?.Invoke(this, new UIElementEventArgs(new TreeNodeUIElement(UIElement, hotNode)));
            hotNode = null;
        }

        /// <summary>Applies the node appearances once the program is idle.</summary>
        internal void InvalidateNodes()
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
            if (!IsDisposed && updating == 0)
                ApplyNodeAppearances();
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

        private void ApplyNodeAppearances()
        {
            foreach (UltraTreeNode node in nodes)
                ApplyNodeAppearance(node);
        }

        private void ApplyNodeAppearance(UltraTreeNode node)
        {
            // Only the Image and ForeColor of an appearance reach a node in this stub; back colour
            // and font are never applied, unlike Infragistics.
            AppearanceBase own = node.OverrideIfSet?.NodeAppearanceIfSet;
            AppearanceBase ownExpanded = node.OverrideIfSet?.ExpandedNodeAppearanceIfSet;
            AppearanceBase common = treeOverride.NodeAppearanceIfSet;
            AppearanceBase commonExpanded = treeOverride.ExpandedNodeAppearanceIfSet;

            object image = null;
            if (node.LeftImages.Count > 0)
                image = node.LeftImages[0];
            if (image == null && node.IsExpanded)
                image = ownExpanded?.Image;
            if (image == null)
                image = own?.Image;
            if (image == null && node.IsExpanded)
                image = commonExpanded?.Image;
            if (image == null)
                image = common?.Image;

            string key = ImageKeyOf(image as Image);
            if (node.ImageKey != key)
            {
                node.ImageKey = key;
                node.SelectedImageKey = key;
            }

            Color fore = own != null && !own.ForeColor.IsEmpty ? own.ForeColor : common != null ? common.ForeColor : Color.Empty;
            if (node.ForeColor != fore)
                node.ForeColor = fore;

            // Nodes that are filled on expansion show an indicator until they are first expanded.
            if (treeOverride.ShowExpansionIndicator == ShowExpansionIndicator.CheckOnExpand
                && !node.ExpansionChecked && node.Nodes.Count == 0 && node.FirstNode == null)
            {
                ((TreeNode)node).Nodes.Add(new TreeNode());
            }

            foreach (UltraTreeNode child in node.Nodes)
                ApplyNodeAppearance(child);
        }

        private static void RemovePlaceholders(UltraTreeNode node)
        {
            TreeNodeCollection inner = ((TreeNode)node).Nodes;
            for (int i = inner.Count - 1; i >= 0; i--)
            {
                if (!(inner[i] is UltraTreeNode))
                    inner.RemoveAt(i);
            }
        }

        private string ImageKeyOf(Image image)
        {
            if (image == null)
                return string.Empty;
            string key;
            if (!imageKeys.TryGetValue(image, out key))
            {
                if (ImageList == null)
                {
                    ImageList = new ImageList();
                    ImageList.ColorDepth = ColorDepth.Depth32Bit;
                    ImageList.ImageSize = new Size(16, 16);
                }
                key = "image" + imageKeys.Count;
                ImageList.Images.Add(key, image);
                imageKeys.Add(image, key);
            }
            return key;
        }
    }
}
