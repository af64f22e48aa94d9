/*
 * Drives the ribbon of the database editor form. It shows only the toolbar groups that belong to
 * the products, categories or promotions grid, and it sends tool clicks and combo closeups to the
 * handlers stored in the shared commands table. It also builds each grid editor the first time its
 * tab is selected. A tab change first saves the editor being left, then swaps the visible editor
 * and calls ChooseToolbar, which hides unrelated groups and copies each command's Visible and
 * Enabled state onto the ribbon tools. The handlers share the errorMessages list: failing
 * operations fill it, or it is built from a return code, and it is reset to null after being shown
 * in a popup. Export runs in steps (destination choice, saving every loaded editor, optional
 * package save, then the export itself) and stops at the first step that does not return Ok.
 */
namespace GigaTouch.Editors
{
    using Package;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows.Forms;
    using GigaTouch.GigaTouchEventArgs;
    using GigaTouch.GTGlobal;
    using GigaTouch.Localization;
    using Infragistics.Shared;
    using Infragistics.Win.UltraWinToolbars;

    public partial class frmDatabaseEdit : frmGenericEdit
    {
        /// <summary>
        /// Makes the ribbon match the editor type passed in. Each type-specific group is visible
        /// only when its tab's type equals pEditorType. For Categories in package mode, the three
        /// Categories groups become visible while the Products and Promotions groups are hidden.
        /// Returns Ok, or the code WriteException yields when any step throws.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChooseToolbar(GigaTouchGlobal.EditorType pEditorType)
        {
            // Timestamped trace entry, so toolbar switches can be followed in the trace output.
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " ChooseToolbar " + pEditorType.ToString());
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok; 
            try
            {
                // Database GT mode uses the EditedDatabaseGT groups and leaves the Promotions tab
                // untouched; package mode, below, uses the EditedPackage groups and also drives
                // the Promotions tab.
                if (this.isDatabaseGT)
                {
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_EditedDatabaseGT"].Visible = pEditorType == GigaTouchGlobal.EditorType.Products;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_Language"].Visible = pEditorType == GigaTouchGlobal.EditorType.Products;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductEditor"].Visible = pEditorType == GigaTouchGlobal.EditorType.Products;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_EditedDatabaseGT"].Visible = pEditorType == GigaTouchGlobal.EditorType.Categories;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_Language"].Visible = pEditorType == GigaTouchGlobal.EditorType.Categories;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["grpName_CategoryEditor"].Visible = pEditorType == GigaTouchGlobal.EditorType.Categories;
                }
                else
                {
                    // Same pattern for package mode, with a third block of assignments for the
                    // promotions groups.
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_EditedPackage"].Visible = pEditorType == GigaTouchGlobal.EditorType.Products;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_Language"].Visible = pEditorType == GigaTouchGlobal.EditorType.Products;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductEditor"].Visible = pEditorType == GigaTouchGlobal.EditorType.Products;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_EditedPackage"].Visible = pEditorType == GigaTouchGlobal.EditorType.Categories;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_Language"].Visible = pEditorType == GigaTouchGlobal.EditorType.Categories;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["grpName_CategoryEditor"].Visible = pEditorType == GigaTouchGlobal.EditorType.Categories;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["tabName_PromotionsgrpName_EditedPackage"].Visible = pEditorType == GigaTouchGlobal.EditorType.Promotions;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["tabName_PromotionsgrpName_Language"].Visible = pEditorType == GigaTouchGlobal.EditorType.Promotions;
                    base.ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionEditor"].Visible = pEditorType == GigaTouchGlobal.EditorType.Promotions;
                }
                // Must run before the loop below, because the loop reads the command states this
                // call updates for the chosen editor type.
                this.SetSpecialCommandsEnabled(pEditorType);
                // Only tools inside visible groups of visible tabs are synchronized; tools in
                // hidden groups keep whatever Visible and Enabled values they already had.
                foreach (RibbonTab tab in base.ultraToolbarsManager1.Ribbon.Tabs)
                {
                    if (tab.Visible)
                    {
                        foreach (RibbonGroup group in tab.Groups)
                        {
                            if (group.Visible)
                            {
                                foreach (ToolBase base2 in group.Tools)
                                {
                                    // SharedProps are shared by every instance of the tool.
                                    // Copying the command table entry, looked up by the tool key,
                                    // therefore updates the tool wherever it appears on the
                                    // ribbon.
                                    base2.SharedProps.Visible = this.commands[base2.Key].Visible;
                                    base2.SharedProps.Enabled = this.commands[base2.Key].Enabled;
                                }
                            }
                        }
                    }
                }
                return rc;
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown; the caller receives the code from WriteException
                // instead.
                rc = GigaTouchGlobal.WriteException(ex);
            }
            return rc;
        }

        /// <summary>
        /// Routes a ribbon click to the command registered under the tool's key. Plain buttons run
        /// ToolbarEventHandler. Check buttons and checkboxes run ToolbarEventHandler when the tool
        /// has just become checked and PressedToolbarEventHandler when it became unchecked. Options
        /// and combo boxes do nothing here; combos act in the closeup handler instead. Only an
        /// exception changes rc, and a popup follows only when the logged code is outside the list
        /// of silent codes.
        /// </summary>
        public override void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            CommandStructure cs = null;

            try
            {
                // Clicks raised while the form is still initializing are ignored, so setting tools
                // up in code does not fire command handlers.
                if ((!this.initializing) && (e.Tool != null))
                {
                    // A key whose lookup yields null falls through with no action.
                    cs = commands[e.Tool.Key];
                    if (cs != null)
                    {
                        switch (cs.Tool)
                        {
                            case CommandStructure.ToolType.Option:
                            case CommandStructure.ToolType.ComboBox:
                                break;

                            case CommandStructure.ToolType.Button:
                                this.Invoke(cs.ToolbarEventHandler);
                                break;

                            case CommandStructure.ToolType.CheckButton:
                            case CommandStructure.ToolType.CheckBox:
                                // The Checked state read here is the state after the click, so
                                // true means the user has just switched the tool on.
                                if (((StateButtonTool)e.Tool).Checked)
                                {
                                    this.Invoke(cs.ToolbarEventHandler);
                                }
                                else
                                {
                                    this.Invoke(cs.PressedToolbarEventHandler);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            // These codes mean success, a user decision, or an error already reported or traced,
            // so no popup is shown for them.
            if (
                (rc == GigaTouchGlobal.RetCodes.Ok) ||
                (rc == GigaTouchGlobal.RetCodes.Allow) ||
                (rc == GigaTouchGlobal.RetCodes.Deny) ||
                (rc == GigaTouchGlobal.RetCodes.SaveUnnecessary) ||
                (rc == GigaTouchGlobal.RetCodes.OperationCancelled) ||
                (rc == GigaTouchGlobal.RetCodes.TestNotPassed) ||
                (rc == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown) ||
                (rc == GigaTouchGlobal.RetCodes.FailButTraced))
            {
                return;
            }
            else
            {
                // A handler may already have filled errorMessages with its own details. Only when
                // the list is null or empty are the generic problem and solution lines built from
                // rc.
                if ((errorMessages == null) || (errorMessages.Count == 0))
                {
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(rc));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(rc) + Environment.NewLine);
                }
                // The popup is titled with the localized text of the clicked tool's key.
                rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                // Resetting the shared list after display keeps old messages out of the next error
                // popup.
                errorMessages = null;
            }
        }

        /// <summary>
        /// On a tab change, saves pending edits of the tab being left, then removes the current
        /// editor. It loads the new tab's editor if it has not been built yet, restores its
        /// grouping from the tab's group toggle, shows it and updates the ribbon. If the save does
        /// not return Ok, selectedTabKey and the shown editor stay as they were and the failure is
        /// reported. Unlike the tool handlers, every code other than Ok leads to a popup here. Its
        /// lines are appended to errorMessages even when the list already holds entries.
        /// </summary>
        public override void ultraToolbarsManager1_AfterRibbonTabSelected(object sender, RibbonTabEventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if ((!this.initializing) && (e.Tab != null))
                {
                    // selectedTabKey still holds the tab being left, so the save applies to the
                    // editor the user was working in.
                    rc = this.SaveModificationOf(this.selectedTabKey);
                    if (rc == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The old editor is removed before the key is updated and the new editor
                        // is added, so the area holds one editor at a time.
                        RemoveAllEditors();
                        this.selectedTabKey = e.Tab.Key;
                        switch (e.Tab.Key)
                        {
                            case "tabName_Products":
                                // Editors stay cached in their fields after the first successful
                                // load, so returning to a tab reuses the same instance and its
                                // data.
                                if (this.prodEditor == null)
                                {
                                    rc = this.LoadProductsEditor();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    
                                    // The group state lives in the ribbon's toggle tool, so it is
                                    // reapplied to the editor each time its tab is shown.
                                    if (((StateButtonTool)base.ultraToolbarsManager1.Tools["cmdName_ProductGroup"]).Checked)
                                    {
                                        this.prodEditor.Group(true);
                                    }
                                    rc = this.AddEditor(this.prodEditor);
                                    // shownEditor is updated right after AddEditor, and
                                    // ChooseToolbar runs only when adding succeeded.
                                    this.shownEditor = GigaTouchGlobal.EditorType.Products;
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = this.ChooseToolbar(GigaTouchGlobal.EditorType.Products);
                                }
                                // Only the Products branch clears justInitialized, and it does so
                                // whether or not loading succeeded.
                                this.justInitialized = false;
                                break;

                            case "tabName_Categories":
                                if (this.catEditor == null)
                                {
                                    rc = this.LoadCategoriesEditor();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    if (((StateButtonTool)base.ultraToolbarsManager1.Tools["cmdName_CategoryGroup"]).Checked)
                                    {
                                        this.catEditor.Group(true);
                                    }
                                    rc = this.AddEditor(this.catEditor);
                                    this.shownEditor = GigaTouchGlobal.EditorType.Categories;
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = this.ChooseToolbar(GigaTouchGlobal.EditorType.Categories);
                                }
                                break;

                            case "tabName_Promotions":
                                if (this.promEditor == null)
                                {
                                    rc = this.LoadPromotionsEditor();
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    if (((StateButtonTool)base.ultraToolbarsManager1.Tools["cmdName_PromotionGroup"]).Checked)
                                    {
                                        this.promEditor.Group(true);
                                    }
                                    rc = this.AddEditor(this.promEditor);
                                    this.shownEditor = GigaTouchGlobal.EditorType.Promotions;
                                }
                                if (rc == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    rc = this.ChooseToolbar(GigaTouchGlobal.EditorType.Promotions);
                                }
                                break;
                        }
                        // Runs after every successful save-and-switch, whichever tab was selected.
                        GigaTouchGlobal.PerformMemoryOptimization();
                    }
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            if (rc != GigaTouchGlobal.RetCodes.Ok)
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }

                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(rc));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(rc) + Environment.NewLine);
                // The popup is titled with the localized text of the selected tab's key.
                rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tab.Key), errorMessages, true);
                rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                errorMessages = null;
            }
        }

        /// <summary>
        /// Counterpart of the click handler for dropdown tools. When a dropdown closes, only a
        /// ComboBox command runs its ToolbarEventHandler, so the selection takes effect once the
        /// list has closed. Every other tool type does nothing here. Errors go through the same
        /// silent-code check and popup handling as the click handler.
        /// </summary>
        public override void ultraToolbarsManager1_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            CommandStructure cs = null;

            try
            {
                if ((!this.initializing) && (e.Tool != null))
                {
                    cs = commands[e.Tool.Key];
                    if (cs != null)
                    {
                        switch (cs.Tool)
                        {
                            case CommandStructure.ToolType.Button:
                            case CommandStructure.ToolType.CheckButton:
                            case CommandStructure.ToolType.CheckBox:
                            case CommandStructure.ToolType.Option:
                                break;

                            case CommandStructure.ToolType.ComboBox:
                                this.Invoke(cs.ToolbarEventHandler);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }

            if (
                (rc == GigaTouchGlobal.RetCodes.Ok) ||
                (rc == GigaTouchGlobal.RetCodes.Allow) ||
                (rc == GigaTouchGlobal.RetCodes.Deny) ||
                (rc == GigaTouchGlobal.RetCodes.SaveUnnecessary) ||
                (rc == GigaTouchGlobal.RetCodes.OperationCancelled) ||
                (rc == GigaTouchGlobal.RetCodes.TestNotPassed) ||
                (rc == GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown) ||
                (rc == GigaTouchGlobal.RetCodes.FailButTraced))
            {
                return;
            }
            else
            {
                if ((errorMessages == null) || (errorMessages.Count == 0))
                {
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(rc));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(rc) + Environment.NewLine);
                }
                rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                errorMessages = null;
            }
        }

        /// <summary>
        /// Builds the products editor on first use and wires its requests to this form's handlers:
        /// edit, group and ungroup, showing or hiding column sets, and row right click. It then
        /// initializes the editor for the current mode. Returns the code from Init.
        /// </summary>
        private GigaTouchGlobal.RetCodes LoadProductsEditor()
        {
            if (this.prodEditor == null)
            {
                this.prodEditor = new editorProducts();
                // Subscriptions are made only when a new instance is created, so repeated calls do
                // not attach handlers twice to the same editor.
                this.prodEditor.RequestEdit += new EventHandler<RequestEditEventArgs>(this.prodEditor_RequestEdit);
                this.prodEditor.RequestGroup += new EventHandler<EventArgs>(this.prodEditor_RequestGroup);
                this.prodEditor.RequestUngroup += new EventHandler<EventArgs>(this.prodEditor_RequestUngroup);
                this.prodEditor.RequestShowColumns_Flags += new EventHandler<EventArgs>(this.prodEditor_RequestShowColumns_Flags);
                this.prodEditor.RequestHideColumns_Flags += new EventHandler<EventArgs>(this.prodEditor_RequestHideColumns_Flags);
                this.prodEditor.RequestShowColumns_Descriptions += new EventHandler<EventArgs>(this.prodEditor_RequestShowColumns_Descriptions);
                this.prodEditor.RequestHideColumns_Descriptions += new EventHandler<EventArgs>(this.prodEditor_RequestHideColumns_Descriptions);
                this.prodEditor.RequestShowColumns_Pictures += new EventHandler<EventArgs>(this.prodEditor_RequestShowColumns_Pictures);
                this.prodEditor.RequestHideColumns_Pictures += new EventHandler<EventArgs>(this.prodEditor_RequestHideColumns_Pictures);
                this.prodEditor.RequestShowColumns_DateTimes += new EventHandler<EventArgs>(this.prodEditor_RequestShowColumns_DateTimes);
                this.prodEditor.RequestHideColumns_DateTimes += new EventHandler<EventArgs>(this.prodEditor_RequestHideColumns_DateTimes);
                this.prodEditor.RequestShowColumns_Prices += new EventHandler<EventArgs>(this.prodEditor_RequestShowColumns_Prices);
                this.prodEditor.RequestHideColumns_Prices += new EventHandler<EventArgs>(this.prodEditor_RequestHideColumns_Prices);
                this.prodEditor.EditorRowRightClick += new EventHandler<EditorRowRightClickedEventArgs>(this.EditorRow_RightClick);
            }
            // Init runs on every call, including when the instance already existed; isDatabaseGT
            // selects the mode the editor initializes for.
            GigaTouchGlobal.RetCodes rc = this.prodEditor.Init(this.isDatabaseGT);
            if (rc != GigaTouchGlobal.RetCodes.Ok)
            {
                // On a failed Init the field is cleared, so the next tab selection builds and
                // wires a fresh instance instead of reusing a half-initialized one.
                this.prodEditor = null;
                return rc;
            }
            // Fill docking is set only after a successful Init, so the editor fills the area when
            // AddEditor places it.
            this.prodEditor.Dock = DockStyle.Fill;
            return rc;
        }

        /// <summary>
        /// Same create, wire and initialize sequence for the categories editor. It raises fewer
        /// column requests than the products editor, with no Descriptions or Prices column sets.
        /// </summary>
        private GigaTouchGlobal.RetCodes LoadCategoriesEditor()
        {
            if (this.catEditor == null)
            {
                this.catEditor = new editorCategories();
                this.catEditor.RequestEdit += new EventHandler<RequestEditEventArgs>(this.catEditor_RequestEdit);
                this.catEditor.RequestGroup += new EventHandler<EventArgs>(this.catEditor_RequestGroup);
                this.catEditor.RequestUngroup += new EventHandler<EventArgs>(this.catEditor_RequestUngroup);
                this.catEditor.RequestShowColumns_Flags += new EventHandler<EventArgs>(this.catEditor_RequestShowColumns_Flags);
                this.catEditor.RequestHideColumns_Flags += new EventHandler<EventArgs>(this.catEditor_RequestHideColumns_Flags);
                this.catEditor.RequestShowColumns_Pictures += new EventHandler<EventArgs>(this.catEditor_RequestShowColumns_Pictures);
                this.catEditor.RequestHideColumns_Pictures += new EventHandler<EventArgs>(this.catEditor_RequestHideColumns_Pictures);
                this.catEditor.RequestShowColumns_DateTimes += new EventHandler<EventArgs>(this.catEditor_RequestShowColumns_DateTimes);
                this.catEditor.RequestHideColumns_DateTimes += new EventHandler<EventArgs>(this.catEditor_RequestHideColumns_DateTimes);
                this.catEditor.EditorRowRightClick += new EventHandler<EditorRowRightClickedEventArgs>(this.EditorRow_RightClick);
            }
            GigaTouchGlobal.RetCodes rc = this.catEditor.Init(this.isDatabaseGT);
            if (rc != GigaTouchGlobal.RetCodes.Ok)
            {
                this.catEditor = null;
                return rc;
            }
            this.catEditor.Dock = DockStyle.Fill;
            return rc;
        }

        /// <summary>
        /// Same sequence for the promotions editor, with extra TimeBands and Elements column
        /// requests. Its Init takes no mode argument, and in database GT mode ChooseToolbar leaves
        /// the Promotions tab's groups unchanged.
        /// </summary>
        private GigaTouchGlobal.RetCodes LoadPromotionsEditor()
        {
            if (this.promEditor == null)
            {
                this.promEditor = new editorPromotions();
                this.promEditor.RequestEdit += new EventHandler<RequestEditEventArgs>(this.promEditor_RequestEdit);
                this.promEditor.RequestGroup += new EventHandler<EventArgs>(this.promEditor_RequestGroup);
                this.promEditor.RequestUngroup += new EventHandler<EventArgs>(this.promEditor_RequestUngroup);
                this.promEditor.RequestShowColumns_Flags += new EventHandler<EventArgs>(this.promEditor_RequestShowColumns_Flags);
                this.promEditor.RequestHideColumns_Flags += new EventHandler<EventArgs>(this.promEditor_RequestHideColumns_Flags);
                this.promEditor.RequestShowColumns_Pictures += new EventHandler<EventArgs>(this.promEditor_RequestShowColumns_Pictures);
                this.promEditor.RequestHideColumns_Pictures += new EventHandler<EventArgs>(this.promEditor_RequestHideColumns_Pictures);
                this.promEditor.RequestShowColumns_DateTimes += new EventHandler<EventArgs>(this.promEditor_RequestShowColumns_DateTimes);
                this.promEditor.RequestHideColumns_DateTimes += new EventHandler<EventArgs>(this.promEditor_RequestHideColumns_DateTimes);
                this.promEditor.RequestShowColumns_Prices += new EventHandler<EventArgs>(this.promEditor_RequestShowColumns_Prices);
                this.promEditor.RequestHideColumns_Prices += new EventHandler<EventArgs>(this.promEditor_RequestHideColumns_Prices);
                this.promEditor.RequestShowColumns_TimeBands += new EventHandler<EventArgs>(this.promEditor_RequestShowColumns_TimeBands);
                this.promEditor.RequestHideColumns_TimeBands += new EventHandler<EventArgs>(this.promEditor_RequestHideColumns_TimeBands);
                this.promEditor.RequestShowColumns_Elements += new EventHandler<EventArgs>(this.promEditor_RequestShowColumns_Elements);
                this.promEditor.RequestHideColumns_Elements += new EventHandler<EventArgs>(this.promEditor_RequestHideColumns_Elements);
                this.promEditor.EditorRowRightClick += new EventHandler<EditorRowRightClickedEventArgs>(this.EditorRow_RightClick);
            }
            GigaTouchGlobal.RetCodes rc = this.promEditor.Init();
            if (rc != GigaTouchGlobal.RetCodes.Ok)
            {
                this.promEditor = null;
                return rc;
            }
            this.promEditor.Dock = DockStyle.Fill;
            return rc;
        }

        /// <summary>
        /// Maps a ribbon tab key to its cached editor. Returns null for an empty key, an unknown
        /// key, or a tab whose editor has not been loaded yet or was cleared by a failed Init.
        /// </summary>
        public override editorGeneric GetEditorFromTabKey(string tabKey)
        {
            editorGeneric rv = null;
            if (tabKey != "")
            {
                switch (tabKey)
                {
                    case "tabName_Products":
                        return this.prodEditor;

                    case "tabName_Categories":
                        return this.catEditor;

                    case "tabName_Promotions":
                        return this.promEditor;
                }
            }
            return rv;
        }

        /// <summary>
        /// Handles a right click on an editor grid. It asks the editor that raised the event which
        /// row lies under the clicked point and records that row as lastContextedElement.
        /// ChooseContextMenu then prepares the menu for the editor type, and the context menu opens
        /// at the click position relative to that editor. Failures are only logged through
        /// WriteException; no popup is shown.
        /// </summary>
        public override void EditorRow_RightClick(object sender, EditorRowRightClickedEventArgs e)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            int elementKey = -1;
            // These editors have no related key, so the stored ContextedItem carries -1 here,
            // together with playlist type None.
            int relatedKey = -1;

            try
            {
                if (e != null)
                {
                    switch (e.Editor)
                    {
                        case GigaTouchGlobal.EditorType.Products:
                            rc = this.prodEditor.GetEditorRightClickedRow(e.ClickedPoint, out elementKey);
                            break;

                        case GigaTouchGlobal.EditorType.Categories:
                            rc = this.catEditor.GetEditorRightClickedRow(e.ClickedPoint, out elementKey);
                            break;

                        case GigaTouchGlobal.EditorType.Promotions:
                            rc = this.promEditor.GetEditorRightClickedRow(e.ClickedPoint, out elementKey);
                            break;
                    }

                    if (rc == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Afferro la riga dove e' stato cliccato il mouse
                        this.lastContextedElement = new ContextedItem(elementKey, relatedKey, editorPlaylists.PlaylistType.None);
                        if (rc == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // The menu is configured for the editor type before it is shown below.
                            rc = this.ChooseContextMenu(e.Editor);
                        }
                    }
                    // The menu opens only when both the row lookup and the menu setup returned Ok.
                    if (rc == GigaTouchGlobal.RetCodes.Ok)
                    {
                        switch (e.Editor)
                        {
                            case GigaTouchGlobal.EditorType.Products:
                                // The click point is in the editor's coordinates, so the menu is
                                // shown relative to the same editor control.
                                contextMenu.Show(this.prodEditor, new System.Drawing.Point(e.ClickedPoint.X, e.ClickedPoint.Y));
                                break;

                            case GigaTouchGlobal.EditorType.Categories:
                                contextMenu.Show(this.catEditor, new System.Drawing.Point(e.ClickedPoint.X, e.ClickedPoint.Y));
                                break;

                            case GigaTouchGlobal.EditorType.Promotions:
                                contextMenu.Show(this.promEditor, new System.Drawing.Point(e.ClickedPoint.X, e.ClickedPoint.Y));
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                rc = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Toolbar entry point for export. Ok, OperationCancelled and FailButMessageAlreadyShown
        /// end silently. Any other result shows errorMessages in a popup titled with the localized
        /// export command name, then resets the list. An exception is only logged.
        /// </summary>
        public override void cmdExportPackage_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes rc = this.ExportPackage();
                switch (rc)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        return;
                }
                rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Export"), errorMessages, true);
                rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                errorMessages = null;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.RetCodes rcException = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Context menu entry point with the same result handling as the toolbar one; both call
        /// ExportPackage.
        /// </summary>
        public override void cmdExportPackage_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes rc = this.ExportPackage();
                switch (rc)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        return;
                }
                rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Export"), errorMessages, true);
                rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                errorMessages = null;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.RetCodes rcException = GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs the export as a chain in which each step runs only while RetCode is still Ok. The
        /// steps are: choose the destination, save whichever of the products, categories and
        /// promotions editors have been loaded, optionally save the package, then export. For
        /// example, with a folder destination, only the products editor loaded and an edited
        /// database subpackage, it calls SaveProducts. It then asks whether to save the package
        /// first and, on Yes, calls SavePackage before ExportPackageToFileSystem.
        /// </summary>
        public GigaTouchGlobal.RetCodes ExportPackage()
        {
            GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.ExportLocation exportLocation = GigaTouchGlobal.ExportLocation.None;

            bool askPackageSave = false;
            string selectedNetworkDirectory = "";

            DialogResult dr = DialogResult.None;
            try
            {
                // Cleared at the start so the messages gathered by the save and export steps
                // belong to this export only.
                errorMessages = null;
                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    // The destination popup is told whether a package is loaded; askPackageSave
                    // stays false when there is no current package.
                    askPackageSave = true;
                }

                if (RetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Returns both the destination kind and, for network exports, the directory
                    // the user picked.
                    RetCode = PopupManager.ShowExportDestinationChoice(this, LocalizationManager.GetString("cmdName_Export"), LocalizationManager.GetString("ExportDestinationPopupInstructions"), askPackageSave, out exportLocation, out selectedNetworkDirectory);
                }

                if (RetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Editors that were never loaded are skipped, since none of their data needs
                    // saving.
                    if (this.prodEditor != null)
                    {
                        RetCode = this.SaveProducts();
                    }

                    if (RetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (this.catEditor != null)
                        {
                            RetCode = this.SaveCategories();
                        }

                        // Promotions are saved only after the earlier saves returned Ok.
                        if ((RetCode == GigaTouchGlobal.RetCodes.Ok) && (this.promEditor != null))
                        {
                            RetCode = this.SavePromotions();
                        }

                        // The save question is asked only when the current package's database
                        // subpackage is marked as edited and the destination is not the network.
                        if ((RetCode == GigaTouchGlobal.RetCodes.Ok) && (GigaTouchGlobal.CurrentPackage != null) && (GigaTouchGlobal.CurrentPackage.ReviewPackage.EditedSubPackages.Database && (exportLocation != GigaTouchGlobal.ExportLocation.Network)))
                        {
                            RetCode = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("DatabaseEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExport") + "?", GigaTouchGlobal.PopupButtons.Yes_No_Cancel, out dr);
                            // Cancel becomes OperationCancelled, which the callers treat as a
                            // silent stop; No continues the export without saving the package.
                            if ((RetCode == GigaTouchGlobal.RetCodes.Ok) && (dr == DialogResult.Cancel))
                            {
                                RetCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                            }

                            if ((RetCode == GigaTouchGlobal.RetCodes.Ok) && (dr == DialogResult.Yes))
                            {
                                RetCode = this.SavePackage();
                            }
                        }

                        if (RetCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // The file system folder and bin destinations share one export routine
                            // that also receives subPackages. A location not listed here, such as
                            // None, exports nothing and leaves RetCode at Ok.
                            switch (exportLocation)
                            {
                                case GigaTouchGlobal.ExportLocation.FileSystem_Folder:
                                case GigaTouchGlobal.ExportLocation.FileSystem_Bin:
                                    RetCode = ExportPackageToFileSystem(exportLocation, this.subPackages);
                                    break;

                                case GigaTouchGlobal.ExportLocation.Network:
                                    ExportPackageToNetwork(selectedNetworkDirectory);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RetCode = GigaTouchGlobal.WriteException(ex);
            }

            return RetCode;
        }

        /// <summary>
        /// Toolbar entry point for saving the package, with the same result handling as the export
        /// entry points. Ok, OperationCancelled and FailButMessageAlreadyShown are silent. Other
        /// codes show errorMessages under the localized save command title and then clear the list.
        /// </summary>
        public override void cmdSavePackage_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes rc = this.SavePackage();
                switch (rc)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        return;
                }
                rc = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                rc = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                errorMessages = null;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.RetCodes rcException = GigaTouchGlobal.WriteException(ex);
            }
        }
    }
}
