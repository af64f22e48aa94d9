/*
 * Shows the objects of one screen as a tree and keeps that tree in step with selection and hover
 * changes reported from outside. SetScreenContent rebuilds the tree from a flat object list. The
 * result is a root background node, one child per free-standing object, and a group node for each
 * container that holds the objects placed in it. Selection, hover and double-click on nodes become
 * PreviewObjectValueChanged and PreviewObjectDoubleClicked events carrying the node's tag object.
 * PreviewObjectValueEdited applies changes coming the other way and finds the node through
 * GetTargetNode. Init must run before SetScreenContent, since it styles the tree and sets the
 * package that SetScreenContent requires.
 */
using GigaTouch.GigaTouchEventArgs;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace GigaTouch.Editors.ContentViewer
{
    /// <summary>
    /// The Tag of each node built by SetScreenContent holds the StateMachineObjectDefinition it
    /// shows, and every handler below casts Tag back to that type.
    /// </summary>
    public class ContentViewer : UserControl
    {
        /// <summary>
        /// Screen id from the last SetScreenContent call, -1 until then; it becomes the id of the
        /// background node's tag.
        /// </summary>
        private int currentScreenId = -1;
        /// <summary>
        /// Node reported by the last mouse enter. The leave handler reports this same object,
        /// because the element being left need not be the node itself. It then clears the field, so
        /// each enter gives at most one leave event.
        /// </summary>
        private UltraTreeNode lastMouseOverNode;
        /// <summary>
        /// True while PreviewObjectValueEdited selects a node itself, so the AfterSelect that this
        /// triggers is not sent back out as a user selection.
        /// </summary>
        private bool isSelecting;
        /// <summary>
        /// These four appearance fields keep the tree-level appearances built by InitTree. Hover
        /// highlighting assigns them to single nodes and later puts the standard ones back. They
        /// stay null until InitTree has run.
        /// </summary>
        private AppearanceBase hotTrackingNodeAppearance;
        private AppearanceBase selectedNodeAppearance;
        private AppearanceBase standardNodeAppearance;
        private AppearanceBase activeNodeAppearance;
        private IContainer components;
        private UltraTree treeContent;

        public ContentViewer()
        {
            InitializeComponent();
        }

        #region Private Methods

        /// <summary>
        /// Removes every node, including the placeholder nodes added by InitializeComponent.
        /// </summary>
        private void Clear()
        {
            this.treeContent.Nodes.Clear();
        }

        /// <summary>
        /// Finds the node for an object by matching Type and Id in two steps: first the start node
        /// (the container's group node, or the root), then a direct child of it. It returns null
        /// for null input or when the container's group node is not found. If no child matches, the
        /// start node itself is returned, so the caller gets the container or the root rather than
        /// null. Nodes[0] must exist.
        /// </summary>
        private UltraTreeNode GetTargetNode(StateMachineObjectDefinition targetObject)
        {
            UltraTreeNode retValue = null;
            StateMachineObjectDefinition testObject = null;
            if (targetObject != null)
            {
                // The background is recognised by type alone; its Id is not compared.
                if (targetObject.Type == GigaTouchGlobal.PreviewableScreenObject.ScreenBackground)
                {
                    retValue = this.treeContent.Nodes[0];
                }
                else
                {
                    // Same test SetScreenContent uses to place an object inside a group node: a
                    // container type other than None and a container id other than -1.
                    if (targetObject.ContainerType != GigaTouchGlobal.PreviewableScreenObject.None && targetObject.ContainerId != -1)
                    {
                        for (int i = 0; i < this.treeContent.Nodes[0].Nodes.Count; i++)
                        {
                            // Group nodes built by SetScreenContent always have at least one
                            // child, so this skips free-standing objects under the root.
                            if (this.treeContent.Nodes[0].Nodes[i].Nodes.Count > 0)
                            {
                                testObject = (StateMachineObjectDefinition)this.treeContent.Nodes[0].Nodes[i].Tag;
                                if (testObject.Type == targetObject.ContainerType && testObject.Id == targetObject.ContainerId)
                                {
                                    retValue = this.treeContent.Nodes[0].Nodes[i];
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        retValue = this.treeContent.Nodes[0];
                    }
                    // Only direct children of the start node are searched, which matches the
                    // two-level tree SetScreenContent builds.
                    if (retValue != null)
                    {
                        for (int i = 0; i < retValue.Nodes.Count; i++)
                        {
                            testObject = (StateMachineObjectDefinition)retValue.Nodes[i].Tag;
                            if (testObject.Type == targetObject.Type && testObject.Id == targetObject.Id)
                            {
                                retValue = retValue.Nodes[i];
                                break;
                            }
                        }
                    }
                }
            }
            return retValue;
        }

        /// <summary>
        /// Only a selection of exactly one node is reported, as ObjectSelected; empty or multiple
        /// selections are ignored.
        /// </summary>
        private void treeContent_AfterSelect(object sender, SelectEventArgs e)
        {
            StateMachineObjectDefinition newSelectedObject = null;
            try
            {
                if (!this.isSelecting && e.NewSelections != null && e.NewSelections.Count == 1)
                {
                    newSelectedObject = (StateMachineObjectDefinition)e.NewSelections[0].Tag;
                    this.PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, false, "ObjectSelected", newSelectedObject));
                }
                // Reset on every selection event, so the flag never outlives the selection it was
                // set for.
                this.isSelecting = false;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Raises ObjectMouseOver for the node under the cursor and remembers it for the matching
        /// leave.
        /// </summary>
        private void treeContent_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            StateMachineObjectDefinition soo = null;
            try
            {
                // The exact type is compared, so elements of any other type, including ones nested
                // inside a node, are skipped here.
                if (e.Element != null && e.Element.GetType() == typeof(TreeNodeUIElement))//if we hovered a real item
                {
                    soo = (StateMachineObjectDefinition)((TreeNodeUIElement)e.Element).Node.Tag;

                    this.lastMouseOverNode = ((TreeNodeUIElement)e.Element).Node;

                    // Enter and leave both use the ObjectMouseOver name and differ only in the two
                    // flags, which are swapped.
                    this.PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, false, "ObjectMouseOver", soo));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void treeContent_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            StateMachineObjectDefinition soo = null;
            try
            {
                // Leave events arrive for every element, but only the first one after a reported
                // enter is passed on.
                if (this.lastMouseOverNode != null)//if we hovered a real item
                {
                    soo = (StateMachineObjectDefinition)this.lastMouseOverNode.Tag;

                    this.lastMouseOverNode = null;

                    this.PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(false, true, "ObjectMouseOver", soo));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Raises PreviewObjectDoubleClicked with the tag object of the node under the double-click
        /// point.
        /// </summary>
        private void treeContent_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            StateMachineObjectDefinition soo = null;
            UIElement hitElement = null;
            TreeNodeUIElement targetTreeNode = null;

            try
            {
                // The mouse point is in tree coordinates, so the tree's main element can hit-test
                // it directly.
                hitElement = this.treeContent.UIElement.ElementFromPoint(new Point(e.X, e.Y));
                if (hitElement != null)
                {
                    // Walks up from the element hit, such as a node's image or text, to the
                    // enclosing node element. Outside any node it stops at the top element, which
                    // fails the type test below, so no event is raised.
                    while (hitElement.GetType() != typeof(TreeNodeUIElement) && hitElement.Parent != null)
                    {
                        hitElement = hitElement.Parent;
                    }

                    if (hitElement.GetType() == typeof(TreeNodeUIElement))
                    {
                        targetTreeNode = (TreeNodeUIElement)hitElement;
                    }

                    if (targetTreeNode != null)
                    {
                        soo = (StateMachineObjectDefinition)targetTreeNode.Node.Tag;

                        this.PreviewObjectDoubleClicked(this, new PreviewObjectClickedEventArgs(soo));
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #endregion Private Methods

        #region Internal Methods

        /// <summary>
        /// Runs Clear, then InitTree, then InitTextes, and each later step runs only when the
        /// previous one returned Ok. The package is stored even when a step failed, and
        /// SetScreenContent later depends on it being set.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(GigaTouch.Package.Package pCurrentMMI)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            this.Clear();
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                retCode = this.InitTree();
            }
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                retCode = this.InitTextes();
            }
            GigaTouchGlobal.CurrentPackage = pCurrentMMI;
            return retCode;
        }

        /// <summary>
        /// Applies fixed tree styling and keeps references to four appearance objects for hover
        /// highlighting. On an exception it returns the code from WriteException instead of Ok.
        /// </summary>
        internal GigaTouchGlobal.RetCodes InitTree()
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                this.treeContent.Appearance.BackColor = Color.Lavender;
                this.treeContent.Appearance.ForeColor = Color.MidnightBlue;
                // Wraps the current font, so repeated calls keep the same family and size and stay
                // bold.
                this.treeContent.Font = new Font(this.treeContent.Font, FontStyle.Bold);
                this.treeContent.HideSelection = false;
                this.treeContent.Indent = 20;
                this.treeContent.NodeConnectorColor = Color.SteelBlue;
                this.treeContent.NodeConnectorStyle = NodeConnectorStyle.Dotted;
                this.treeContent.SelectionBehavior = Infragistics.Win.UltraWinTree.SelectionBehavior.PathFromRoot;
                this.treeContent.DisplayStyle = UltraTreeDisplayStyle.WindowsVista;
                this.treeContent.Override.BorderStyleNode = UIElementBorderStyle.Etched;
                this.treeContent.Override.LabelEdit = DefaultableBoolean.False;
                this.treeContent.Override.HotTracking = DefaultableBoolean.True;
                this.treeContent.Override.ReserveImageSpace = DefaultableBoolean.True;
                this.treeContent.Override.SelectionType = SelectType.Single;
                this.treeContent.Override.CellClickAction = CellClickAction.SelectNodeOnly;
                this.treeContent.Override.ShowColumns = DefaultableBoolean.False;
                
                //ActiveNodeAppearance
                this.treeContent.Override.ActiveNodeAppearance.BackColor = Color.FromArgb(64, GigaTouchGlobal.SelectedColor2);
                // Both gradient colours use alpha 64 of 255, so the tint is about a quarter opaque
                // over the node background.
                this.treeContent.Override.ActiveNodeAppearance.BackColor2 = Color.FromArgb(64, GigaTouchGlobal.SelectedColor);
                this.treeContent.Override.ActiveNodeAppearance.BackGradientStyle = GradientStyle.ForwardDiagonal;
                this.treeContent.Override.ActiveNodeAppearance.BorderColor = GigaTouchGlobal.SelectedColor2;
                this.treeContent.Override.ActiveNodeAppearance.BorderColor2 = GigaTouchGlobal.SelectedColor;
                this.treeContent.Override.ActiveNodeAppearance.ForeColor = Color.SteelBlue;
                // A reference to the tree's own appearance object is kept, not a copy, so later
                // edits to it also show when MouseOver restores it on a node.
                this.activeNodeAppearance = this.treeContent.Override.ActiveNodeAppearance;
                
                //HotTrackingNodeAppearance
                this.treeContent.Override.HotTrackingNodeAppearance.BackColor = Color.FromArgb(64, GigaTouchGlobal.MouseOverColor2);
                this.treeContent.Override.HotTrackingNodeAppearance.BackColor2 = Color.FromArgb(64, GigaTouchGlobal.MouseOverColor);
                this.treeContent.Override.HotTrackingNodeAppearance.BackGradientStyle = GradientStyle.ForwardDiagonal;
                this.treeContent.Override.HotTrackingNodeAppearance.BorderColor = GigaTouchGlobal.MouseOverColor2;
                this.treeContent.Override.HotTrackingNodeAppearance.BorderColor2 = GigaTouchGlobal.MouseOverColor;
                this.treeContent.Override.HotTrackingNodeAppearance.ForeColor = Color.SteelBlue;
                // PreviewObjectValueEdited applies this same appearance to nodes hovered from
                // outside, so external hover looks like the tree's own hot tracking.
                this.hotTrackingNodeAppearance = this.treeContent.Override.HotTrackingNodeAppearance;
                
                //NodeAppearance
                this.treeContent.Override.NodeAppearance.BackColor = Color.Transparent;
                this.treeContent.Override.NodeAppearance.BackColor2 = Color.Snow;
                this.treeContent.Override.NodeAppearance.BackGradientStyle = GradientStyle.ForwardDiagonal;
                this.treeContent.Override.NodeAppearance.BorderColor = Color.SteelBlue;
                this.treeContent.Override.NodeAppearance.BorderColor2 = Color.SteelBlue;
                this.treeContent.Override.NodeAppearance.ForeColor = Color.MidnightBlue;
                this.standardNodeAppearance = this.treeContent.Override.NodeAppearance;
                
                //SelectedNodeAppearance
                this.treeContent.Override.SelectedNodeAppearance.BackColor = Color.FromArgb(64, GigaTouchGlobal.SelectedColor2);
                this.treeContent.Override.SelectedNodeAppearance.BackColor2 = Color.FromArgb(64, GigaTouchGlobal.SelectedColor);
                this.treeContent.Override.SelectedNodeAppearance.BackGradientStyle = GradientStyle.ForwardDiagonal;
                this.treeContent.Override.SelectedNodeAppearance.BorderColor = GigaTouchGlobal.SelectedColor2;
                this.treeContent.Override.SelectedNodeAppearance.BorderColor2 = GigaTouchGlobal.SelectedColor;
                this.treeContent.Override.SelectedNodeAppearance.ForeColor = Color.SteelBlue;
                this.selectedNodeAppearance = this.treeContent.Override.SelectedNodeAppearance;
            }
            catch (Exception ex)
            {
                retValue = GigaTouchGlobal.WriteException(ex);
            }
            return retValue;
        }

        internal GigaTouchGlobal.RetCodes InitTextes()
        {
            return GigaTouchGlobal.RetCodes.Ok;
        }

        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null call. Exceptions thrown by subscribers are logged
        /// and swallowed.
        /// </summary>
        internal virtual void OnPreviewObjectDoubleClick(PreviewObjectClickedEventArgs e)
        {
            try
            {
                EventHandler<PreviewObjectClickedEventArgs> handler = this.PreviewObjectDoubleClicked;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;

        /// <summary>
        /// Same raising pattern as OnPreviewObjectDoubleClick, for value changes.
        /// </summary>
        internal virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e)
        {
            try
            {
                EventHandler<PreviewObjectValueChangedEventArgs> handler = this.PreviewObjectValueChanged;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Applies a change reported from outside to the tree. Only Selection and MouseOver are
        /// handled; other properties are ignored. Nothing happens while the tree is empty, for
        /// example before SetScreenContent or after it failed.
        /// </summary>
        internal void PreviewObjectValueEdited(PreviewObjectValueChangedEventArgs e)
        {
            UltraTreeNode targetNode = null;

            try
            {
                if (e != null && this.treeContent.Nodes != null && this.treeContent.Nodes.Count > 0)
                {
                    switch (e.GenericEditedProperty)
                    {
                        case GigaTouchGlobal.GenericStateMachineObjectAttributes.Selection:
                            // Everything is deselected first, so a false NewValue leaves nothing
                            // selected and a true one ends with only the target selected.
                            this.treeContent.SelectedNodes.Clear();
                            this.treeContent.ActiveNode = null;
                            this.treeContent.Nodes[0].Selected = false;
                            targetNode = this.GetTargetNode(e.EditedObject);
                            if (targetNode != null)
                            {
                                if ((bool)e.NewValue)
                                {
                                    // Setting Selected raises AfterSelect, which sees the flag and
                                    // does not report the selection back out.
                                    this.isSelecting = true;
                                    targetNode.Selected = true;
                                    this.treeContent.ActiveNode = targetNode;
                                    this.isSelecting = false;
                                }
                            }
                            break;
                        case GigaTouchGlobal.GenericStateMachineObjectAttributes.MouseOver:
                            targetNode = this.GetTargetNode(e.EditedObject);
                            if (targetNode != null)
                            {
                                // Each call resets only the root and the target node. A node
                                // highlighted earlier keeps its hover look until a false MouseOver
                                // for that node arrives.
                                this.treeContent.Nodes[0].Override.NodeAppearance = this.standardNodeAppearance;
                                this.treeContent.Nodes[0].Override.ActiveNodeAppearance = this.activeNodeAppearance;
                                this.treeContent.Nodes[0].Override.SelectedNodeAppearance = this.selectedNodeAppearance;
                                if ((bool)e.NewValue)
                                {
                                    // The hover look is set for all three states, so a hovered
                                    // node shows it even while active or selected.
                                    targetNode.Override.NodeAppearance = this.hotTrackingNodeAppearance;
                                    targetNode.Override.ActiveNodeAppearance = this.hotTrackingNodeAppearance;
                                    targetNode.Override.SelectedNodeAppearance = this.hotTrackingNodeAppearance;
                                }
                                else
                                {
                                    targetNode.Override.NodeAppearance = this.standardNodeAppearance;
                                    targetNode.Override.ActiveNodeAppearance = this.activeNodeAppearance;
                                    targetNode.Override.SelectedNodeAppearance = this.selectedNodeAppearance;
                                }
                            }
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
        /// Rebuilds the tree for one screen from a flat list. With no package set it returns Ok and
        /// leaves the tree empty. On any exception it logs, clears the tree and returns the logged
        /// code.
        /// </summary>
        internal GigaTouchGlobal.RetCodes SetScreenContent(int targetScreenId,
			List<StateMachineObjectDefinition> pScreenContent)
        {
            GigaTouchGlobal.RetCodes returnedValue = GigaTouchGlobal.RetCodes.Ok;
            UltraTreeNode childNode = null;
            UltraTreeNode currentNode = null;
            UltraTreeNode backgroundNode = null;
            string contentName = "";
            int i;
            int j = 0;

            // Cleared before the try block, so old content is gone even when building fails.
            this.Clear();

            try
            {
                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    this.currentScreenId = targetScreenId;
                    backgroundNode = new UltraTreeNode(GigaTouchGlobal.PreviewableScreenObject.ScreenBackground.ToString(),
                        GigaTouch.Localization.LocalizationManager.GetString(GigaTouchGlobal.PreviewableScreenObject.ScreenBackground.ToString()));
                    backgroundNode.LeftImages.Add(GigaTouch.Properties.Resources.Node_Screens);
                    // The background tag is built from the screen id and the ScreenBackground
                    // type; GetTargetNode matches it by that type.
                    backgroundNode.Tag = new StateMachineObjectDefinition(this.currentScreenId, new StateMachineItemDefinition(-1, GigaTouchGlobal.PreviewableScreenObject.ScreenBackground));
                    this.treeContent.Nodes.Add(backgroundNode);

                    if (pScreenContent != null)
                    {
                        for (i = 0; i < pScreenContent.Count; i++)
                        {
                            // The list must put each run of contained objects directly before the
                            // object that holds them. Example: [A in C, B in C, C, D] gives
                            // background → C(A, B) and background → D. At i = 0 the scan stops at
                            // j = 2 (C), A and B become C's children, i is set to 2, and the loop
                            // then moves on to D.
                            if (pScreenContent[i].ContainerType != GigaTouchGlobal.PreviewableScreenObject.None &&
                                pScreenContent[i].ContainerId != -1)
                            {
                                j = i;
                                // j stops at the first object without a container, and that object
                                // becomes the group node. The list must not end with contained
                                // objects: j has no bound check, so the index would run past Count
                                // and the catch below would clear the tree.
                                while (pScreenContent[j].ContainerType != GigaTouchGlobal.PreviewableScreenObject.None &&
                                pScreenContent[j].ContainerId != -1)
                                {
                                    j++;
                                }
                                contentName = GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(pScreenContent[j].Type);
                                // A group node's key comes from the object's ToString, while
                                // free-standing nodes use type name + "_" + Id. All texts read
                                // "localized type name: Id = n".
                                currentNode = new UltraTreeNode(pScreenContent[j].ToString(),
                                    GigaTouch.Localization.LocalizationManager.GetString(contentName) + ": Id = " + pScreenContent[j].Id);
                                currentNode.LeftImages.Add(GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeIcon(pScreenContent[j].Type));
                                currentNode.Tag = pScreenContent[j];

                                // Adds each object of the run as a child of the group node and
                                // ends with i equal to j.
                                while (i < j)
                                {
                                    contentName = GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(pScreenContent[i].Type);
                                    childNode = new UltraTreeNode(pScreenContent[i].ToString(),
                                        GigaTouch.Localization.LocalizationManager.GetString(contentName) + ": Id = " + pScreenContent[i].Id);
                                    childNode.LeftImages.Add(GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeIcon(pScreenContent[i].Type));
                                    childNode.Tag = pScreenContent[i];
                                    currentNode.Nodes.Add(childNode);
                                    i++;
                                }
                                backgroundNode.Nodes.Add(currentNode);
                                // i = j lets the for loop's i++ step past the group object, so it
                                // is not added a second time under the root.
                                i = j;
                            }
                            else
                            {
                                contentName = GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(pScreenContent[i].Type);
                                childNode = new UltraTreeNode(contentName + "_" + pScreenContent[i].Id,
                                    GigaTouch.Localization.LocalizationManager.GetString(contentName) + ": Id = " + pScreenContent[i].Id);
                                childNode.LeftImages.Add(GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeIcon(pScreenContent[i].Type));
                                childNode.Tag = pScreenContent[i];
                                // Nodes[0] is the background node added above.
                                this.treeContent.Nodes[0].Nodes.Add(childNode);
                            }
                        }
                    }
                }
                // Also runs when nothing was added, so a built tree always opens fully expanded.
                this.treeContent.ExpandAll();
            }
            catch (Exception ex)
            {
                returnedValue = GigaTouchGlobal.WriteException(ex);
                this.Clear();
            }
            return returnedValue;
        }

        #endregion Internal Methods

        #region Component Designer generated code

        /// <summary>
        /// Disposes designer components before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: it docks the tree, adds three placeholder nodes that Init's Clear
        /// removes, and wires the four tree handlers this control relies on.
        /// </summary>
        private void InitializeComponent()
        {
            UltraTreeNode ultraTreeNode1 = new UltraTreeNode();
            UltraTreeNode ultraTreeNode2 = new UltraTreeNode();
            UltraTreeNode ultraTreeNode3 = new UltraTreeNode();
            this.treeContent = new UltraTree();
            ((ISupportInitialize)(this.treeContent)).BeginInit();
            this.SuspendLayout();
            // 
            // treeContent
            // 
            this.treeContent.Dock = DockStyle.Fill;
            this.treeContent.ExpansionIndicatorColor = Color.LightSteelBlue;
            this.treeContent.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.treeContent.ImageTransparentColor = Color.Transparent;
            this.treeContent.Indent = 20;
            this.treeContent.Location = new Point(0, 0);
            this.treeContent.Name = "treeContent";
            ultraTreeNode2.Text = "Node1";
            ultraTreeNode3.Text = "Node2";
            ultraTreeNode1.Nodes.AddRange(new UltraTreeNode[] {
            ultraTreeNode2,
            ultraTreeNode3});
            ultraTreeNode1.Text = "Node0";
            this.treeContent.Nodes.AddRange(new UltraTreeNode[] {
            ultraTreeNode1});
            this.treeContent.Size = new Size(150, 150);
            this.treeContent.TabIndex = 0;
            this.treeContent.UseOsThemes = DefaultableBoolean.False;
            this.treeContent.AfterSelect += new AfterNodeSelectEventHandler(this.treeContent_AfterSelect);
            this.treeContent.MouseEnterElement += new UIElementEventHandler(this.treeContent_MouseEnterElement);
            this.treeContent.MouseLeaveElement += new UIElementEventHandler(this.treeContent_MouseLeaveElement);
            this.treeContent.MouseDoubleClick += new MouseEventHandler(this.treeContent_MouseDoubleClick);
            // 
            // ContentViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.treeContent);
            this.Name = "ContentViewer";
            ((ISupportInitialize)(this.treeContent)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
