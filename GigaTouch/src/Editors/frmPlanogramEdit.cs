/*
 * Hosts the planogram editor in a borderless form and routes every ribbon and context-menu command
 * to it. Init builds a command table keyed by command name. The ribbon tools and context-menu
 * items are then created from that table, and clicks find their handler again through the tool
 * key. Selecting the planogram tab creates the editor once and attaches it. Save, save-as, export,
 * close, language, column, grouping and position commands each pair a worker that returns a
 * RetCodes value with toolbar and context wrappers. The shared errorMessages list is filled by
 * workers and shown and cleared by whichever method reports the failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using GigaTouch;
using GigaTouch.Package;
using GigaTouch.GTGlobal;
using GigaTouch.ReviewPanel;
using GigaTouch.Localization;
using GigaTouch.GigaTouchEventArgs;
using Infragistics.Win.UltraWinToolbars;
using GigaTouch.XmlConversion;

namespace GigaTouch.Editors
{
    using RetCodes = GigaTouchGlobal.RetCodes;
    using EditorType = GigaTouchGlobal.EditorType;
    using PopupButtons = GigaTouchGlobal.PopupButtons;

    /// <summary>
    /// Make an instance of this class as soon as loaded.
    /// Call Init(..) to finish initialization.
    /// </summary>
    public partial class frmPlanogramEdit : frmGenericEdit
    {
        
        /// <summary>
        /// Planogram grid editor shown under the planogram tab. LoadPlanogramsEditor creates it on
        /// the first tab selection, and later selections reuse it. While it is null, the save,
        /// column, grouping and position workers skip their editor work and return Ok. ClosePackage
        /// clears and disposes it.
        /// </summary>
        private editorPlanograms planEditor;
        /// <summary>
        /// Command table keyed by command name, such as cmdName_Export. InitCommands fills it once.
        /// InitToolbarMenu creates each ribbon tool with the same key, so ToolClick,
        /// AfterToolCloseup and ChooseToolbar can look a tool's command up by e.Tool.Key or
        /// tool.Key.
        /// </summary>
        private Commands commands;
         /// <summary>
         /// Sub-package selection built in Init with only its Planogram flag set by this form.
         /// ExportPackage passes it to ExportPackageToFileSystem for both file-system destinations.
         /// </summary>
         private SubPackages subPackages;

         /// <summary>
         /// Set by ChooseDefaultLanguage when the user asks to store the chosen language as the
         /// default. SavePackage reads it to decide whether to write the language globals, passes
         /// it to CurrentPackage.Save, and then resets it.
         /// </summary>
         private bool defaultLanguageEdited;


        
        #region Constructor, Destructor

        /// <summary>
        /// Class constructor
        /// </summary>
        public frmPlanogramEdit()
        {
            // Builds the designer layout: a filled, rounded panel holding pnlEditor with its
            // stretched background, and a tooltip manager. Commands, ribbon and editor are not
            // ready until Init has also been called.
            InitializeComponent();
        }

        /// <summary>
        /// Class destructor
        /// </summary>
        ~frmPlanogramEdit()
        {

        }

        #endregion

        /// <summary>
        /// Class initializator
        /// </summary>
         public RetCodes Init(bool pDeleteFolderOnClose, DataSet pCollectionDataSet)
        {
            // Each step below runs only while every earlier one returned Ok, so the first failing
            // step decides the returned code and the rest are skipped. initializing stays true
            // during setup. ToolClick, AfterToolCloseup and AfterRibbonTabSelected check it and
            // ignore the events raised while the ribbon is being built.
            RetCodes retCode = RetCodes.Ok;
            initializing = true;
            collectionEdited = false;
            try
            {
                // Created before baseInit, so the selection exists for any later export. The
                // Planogram flag is the only flag this form sets on it.
                subPackages = new SubPackages(false);
                subPackages.Planogram = true;

                retCode = baseInit(pDeleteFolderOnClose, pCollectionDataSet);
                // InitCommands must come before InitToolbarMenu, which turns each command entry
                // into a ribbon tool. It must also come before any context menu is built, because
                // CreateContextItem reads the same entries.
                if (retCode == RetCodes.Ok)
                    retCode = InitCommands();
                if (retCode == RetCodes.Ok)
                    retCode = InitToolbarMenu();
                if (retCode == RetCodes.Ok)
                    retCode = InitContextMenu();
                if (retCode == RetCodes.Ok)
                    retCode = InitMessages();
                if (retCode == RetCodes.Ok)
                    GigaTouchGlobal.WriteLog("Planogram Editor opened: " + Text);
            }
            catch (Exception ex)
            {
                // An exception in any step is logged and its code returned. The flags below are
                // still reset, so the form does not stay in initializing mode after a failure.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            initializing = false;
            justInitialized = true;
            
            if (retCode == RetCodes.Ok)
            {
                // Clearing the selection first makes the next assignment a real change, so
                // AfterRibbonTabSelected runs and loads the planogram editor. This happens after
                // initializing is false, because that handler ignores events while it is true. A
                // failed Init skips this, and no editor is loaded.
                ultraToolbarsManager1.Ribbon.SelectedTab = null;
                ultraToolbarsManager1.Ribbon.SelectedTab = ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"];
            }

            // Runs whether setup succeeded or not, so layout resumes in both cases.
            ResumeLayout();
            return retCode;
        }


       
        #region Menu Functions

        //Init Commands collection, leter attached to buttons
        private RetCodes InitCommands()
        {
            // Single-state entries take a name, an icon, visibility, then the context handler and
            // the toolbar handler. The name is also the ribbon tool key and the localization key
            // the error popups pass to LocalizationManager.GetString for their titles. Any
            // exception leaves the table partly filled and returns a failure code, which stops
            // Init.
            RetCodes retCode = RetCodes.Ok;

            try
            {
                commands = new Commands();
                // About is placed only in the application menu by InitToolbarMenu, not in any
                // ribbon group.
                commands.Add("cmdName_About", new CommandStructure("cmdName_About", GigaTouchGlobal.Icon_cmdAbout, true, new EventHandler(cmdShowAbout_ContextMenu), new EventHandler(cmdShowAbout_Toolbar)));
                commands.Add("cmdName_Export", new CommandStructure("cmdName_Export", GigaTouchGlobal.Icon_cmdExport, true, new EventHandler(cmdExportPackage_ContextMenu), new EventHandler(cmdExportPackage_Toolbar)));
                commands.Add("cmdName_PackageSave", new CommandStructure("cmdName_PackageSave", GigaTouchGlobal.Icon_cmdSave, true, new EventHandler(cmdSavePackage_ContextMenu), new EventHandler(cmdSavePackage_Toolbar)));
                commands.Add("cmdName_PackageSaveAs", new CommandStructure("cmdName_PackageSaveAs", GigaTouchGlobal.Icon_cmdSaveAs, true, new EventHandler(cmdSavePackageAs_ContextMenu), new EventHandler(cmdSavePackageAs_Toolbar)));
                // Close and ShowHelp appear both in the edited-package group and in the
                // application menu. Both places reuse the single root tool created from this
                // entry.
                commands.Add("cmdName_PackageClose", new CommandStructure("cmdName_PackageClose", GigaTouchGlobal.Icon_cmdClose, true, new EventHandler(cmdClose_ContextMenu), new EventHandler(cmdClose_Toolbar)));
                commands.Add("cmdName_ShowHelp", new CommandStructure("cmdName_ShowHelp", GigaTouchGlobal.Icon_cmdShowHelp, true, new EventHandler(cmdShowHelp_ContextMenu), new EventHandler(cmdShowHelp_Toolbar)));
                // This is a two-state command: a shown icon, a hidden icon, visible, and the
                // initial Checked value from the user's saved column configuration. Then come the
                // hide handlers (context, toolbar) and the show handlers (context, toolbar).
                // ToolClick runs the second toolbar handler when the button reads checked and the
                // first when it reads unchecked.
                commands.Add("cmdName_PlanogramShowColumns_Descriptions", new CommandStructure("cmdName_PlanogramShowColumns_Descriptions", GigaTouchGlobal.Icon_chkShowColumns_Descriptions, GigaTouchGlobal.Icon_chkHideColumns_Descriptions, true, Program.UserConfig.VisualizedDatabaseColumns.Plan_pack_descriptions, new EventHandler(cmdHideColumnsPlanograms_Descriptions_ContextMenu), new EventHandler(cmdHideColumnsPlanograms_Descriptions_Toolbar), new EventHandler(cmdShowColumnsPlanograms_Descriptions_ContextMenu), new EventHandler(cmdShowColumnsPlanograms_Descriptions_Toolbar)));
                // Same argument order as the descriptions command: the initial Checked value comes
                // from the user's saved setting for the pictures column, and the hide handlers
                // come before the show handlers.
                commands.Add("cmdName_PlanogramShowColumns_Pictures", new CommandStructure("cmdName_PlanogramShowColumns_Pictures", GigaTouchGlobal.Icon_chkShowColumns_Pictures, GigaTouchGlobal.Icon_chkHideColumns_Pictures, true, Program.UserConfig.VisualizedDatabaseColumns.Plan_pack_pictures, new EventHandler(cmdHideColumnsPlanograms_Pictures_ContextMenu), new EventHandler(cmdHideColumnsPlanograms_Pictures_Toolbar), new EventHandler(cmdShowColumnsPlanograms_Pictures_ContextMenu), new EventHandler(cmdShowColumnsPlanograms_Pictures_Toolbar)));
                // Prices follows the same pattern, with its initial state read from the saved
                // prices-column setting.
                commands.Add("cmdName_PlanogramShowColumns_Prices", new CommandStructure("cmdName_PlanogramShowColumns_Prices", GigaTouchGlobal.Icon_chkShowColumns_Prices, GigaTouchGlobal.Icon_chkHideColumns_Prices, true, Program.UserConfig.VisualizedDatabaseColumns.Plan_pack_prices, new EventHandler(cmdHideColumnsPlanograms_Prices_ContextMenu), new EventHandler(cmdHideColumnsPlanograms_Prices_Toolbar), new EventHandler(cmdShowColumnsPlanograms_Prices_ContextMenu), new EventHandler(cmdShowColumnsPlanograms_Prices_Toolbar)));
                
                commands.Add("cmdName_VisualizationLanguage", new CommandStructure("cmdName_VisualizationLanguage", GigaTouchGlobal.Icon_cmdVisualizationLanguage, true, new EventHandler(cmdChooseDefaultLanguage_ContextMenu), new EventHandler(cmdChooseDefaultLanguage_Toolbar)));

                // Send-planograms gets a ribbon tool in InitToolbarMenu but no group placement
                // there. CreateContextMenu makes it the single item of the planogram context menu.
                commands.Add("cmdName_PlanogramSendPlanograms", new CommandStructure("cmdName_PlanogramSendPlanograms", GigaTouchGlobal.Icon_cmdSendPlanograms, true, new EventHandler(SendPlanograms_Context), new EventHandler(SendPlanograms_Toolbar)));

                 // Grouping starts unchecked, from the literal false, rather than from the user
                 // configuration. The ungroup handlers fill the first pair and the group handlers
                 // the second, so a click that leaves the button checked groups the grid.
                 // AfterRibbonTabSelected reads this button's Checked state to reapply grouping
                 // when the editor is attached.
                 commands.Add("cmdName_PlanogramGroup", new CommandStructure("cmdName_PlanogramGroup", GigaTouchGlobal.Icon_chkPlanogramsGrouped, GigaTouchGlobal.Icon_chkPlanogramsUngrouped, true, false, new EventHandler(cmdUngroupPlanograms_ContextMenu), new EventHandler(cmdUngroupPlanograms_Toolbar), new EventHandler(cmdGroupPlanograms_ContextMenu), new EventHandler(cmdGroupPlanograms_Toolbar)));

                // Edit-position starts visible and enabled. SetSpecialCommandsEnabled later sets
                // its Enabled flag from the loaded planogram's read-only state.
                commands.Add("cmdName_EditPosition", new CommandStructure("cmdName_EditPosition", GigaTouchGlobal.Icon_cmdEditPosition, true, new EventHandler(cmdEditPosition_ContextMenu), new EventHandler(cmdEditPosition_Toolbar)));

            }
            catch (Exception ex)
            {
                // The exception is logged and its code returned, so Init skips building the
                // toolbar and context menu.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        //Init Messages
        private RetCodes InitMessages()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                // InitToolbarTextes runs only after baseInitMessages returned Ok.
                retCode = baseInitMessages();
                if (retCode == RetCodes.Ok)
                    retCode = InitToolbarTextes();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }


        //Init ContextMenu
        public RetCodes InitContextMenu()
        {
            // Only delegates to the base form. The planogram items are built on each right click
            // by ChooseContextMenu, not here.
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = baseInitContextMenu();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;

        }
        /// <summary>
        /// Function to set appropriate context menu based on the selected Editor
        /// </summary>
        /// <param name="pEditorType">Selected Editor</param>
        /// <returns></returns>
        private RetCodes ChooseContextMenu(EditorType pEditorType)
        {
            // The menu is created on first use and reused afterwards. Both branches run the same
            // three steps, each only after Ok: build the item list, set the title key and icon for
            // the editor type, then add the items. A failure leaves the menu with whatever was
            // added before it, and EditorRow_RightClick then skips showing it.
            RetCodes retCode = RetCodes.Ok;
            List<CustomContextItem> contextCommands = null;

            try
            {
                if (contextMenu == null) 
                {
                    //Initial and Close Menu
                    contextMenu = new CustomContextMenu();
                    if (retCode == RetCodes.Ok)
                        retCode = CreateContextMenu(pEditorType, out contextCommands);
                    if (retCode == RetCodes.Ok)
                        retCode = contextMenu.SetContextType(GetEditorDescriptionKey(pEditorType), GetEditorIcon(pEditorType));
                    if (retCode == RetCodes.Ok)
                        retCode = contextMenu.AddItems(contextCommands);
                }
                else
                {
                    // Clearing before refilling keeps the menu to the items built for this click,
                    // so entries from an earlier right click do not pile up.
                    contextMenu.ClearItems();
                    retCode = CreateContextMenu(pEditorType, out contextCommands);
                    if (retCode == RetCodes.Ok)
                        retCode = contextMenu.SetContextType(GetEditorDescriptionKey(pEditorType), GetEditorIcon(pEditorType));
                    if (retCode == RetCodes.Ok)
                        retCode = contextMenu.AddItems(contextCommands);
                }
                
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        //Creates context menu of selected editor
        private RetCodes CreateContextMenu(EditorType pEditorType, out List<CustomContextItem> contextCommands)
        {
            // The trace line carries the local time of day and goes to whatever System.Diagnostics
            // trace listeners are attached.
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToLongTimeString() + " InitContextMenu");
            RetCodes retCode = RetCodes.Ok;
            string commandName = "";
            CustomContextItem item = null;
            // The out list stays null until the try block reaches the allocation. An exception in
            // SetSpecialCommandsEnabled therefore returns null with a failure code, and
            // ChooseContextMenu then skips AddItems.
            contextCommands = null;

            try
            {
                // The edit-position enabled flag is refreshed first, because CreateContextItem
                // copies each command's Enabled flag into its menu item.
                if (retCode == RetCodes.Ok)
                    SetSpecialCommandsEnabled(pEditorType);
                contextCommands = new List<CustomContextItem>();

                   // Only the planogram editor type gets an item. For any other type the list
                   // comes back empty with Ok.
                   if (pEditorType == EditorType.Planograms)
                    {
                        commandName = "cmdName_PlanogramSendPlanograms";
                        item = CreateContextItem(commandName);
                        if (item != null)
                            contextCommands.Add(item);
                    }
                  
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        //Create context item for passsed context comamnd
        private CustomContextItem CreateContextItem(string pCmdName)
        {
            CustomContextItem item = null;

            try
            {
                // An item is produced only when the command exists in the table, is visible, and
                // InitAsCommand returns Ok. In every other case, exceptions included, null comes
                // back and CreateContextMenu leaves the item out.
                if (commands.ContainsKey(pCmdName) && commands[pCmdName].Visible)
                {
                    item = new CustomContextItem();
                    // The item is bound to the command's context handler, not its toolbar handler,
                    // and uses the command icon with no shortcut key.
                    if (item.InitAsCommand(contextMenu, pCmdName, commands[pCmdName].ContextEventHandler, Shortcut.None, commands[pCmdName].Icon) == RetCodes.Ok)
                        item.Enabled = commands[pCmdName].Enabled;
                    else
                        item = null;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return item;
        }


        /// <summary>
        /// Class initializator
        /// </summary>
        private RetCodes InitToolbarMenu()
        {
            // Rebuilds the ribbon from scratch in a fixed order: tabs, then groups, then one root
            // tool per command, and only then AddTool by key into groups. AddTool places an
            // instance of a tool already registered in ultraToolbarsManager1.Tools, so each key
            // used below needs its root tool created first.
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToLongTimeString() + " InitToolbarMenu");
            RetCodes retCode = RetCodes.Ok;
            RibbonTab tab = null;
            RibbonGroup group = null;
            ButtonTool btnTool = null;
            ComboBoxTool cmbTool = null;
            StateButtonTool stateBtnTool = null;


            try
            {
                if (retCode == RetCodes.Ok)
                    retCode = baseInitToolbarMenu();
                
                if (retCode == RetCodes.Ok)
                {
                    // Clearing tabs and tools removes whatever baseInitToolbarMenu or an earlier
                    // call registered, so the keys added below do not clash with old ones.
                    ultraToolbarsManager1.Ribbon.Tabs.Clear();
                    ultraToolbarsManager1.Tools.Clear();

                    //CREATE Tabs
                    tab = new RibbonTab("tabName_Planograms");
                    ultraToolbarsManager1.Ribbon.Tabs.Add(tab);

                    //CREATE GROUPS
                    group = new RibbonGroup("tabName_PlanogramsgrpName_EditedPackage");
                    group.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups.Add(group);
                    group = new RibbonGroup("tabName_PlanogramsgrpName_Language");
                    group.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups.Add(group);
                    group = new RibbonGroup("grpName_PlanogramEditor");
                    group.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups.Add(group);
                    group = new RibbonGroup("grpName_PlanogramColumns");
                    group.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups.Add(group);
 
                                       
                    //CREATE TOOLS
                    if (commands != null)
                    {
                       

                        // Each command becomes one root tool whose kind follows com.Tool. A
                        // command type outside the three cases handled here gets no tool.
                        foreach (CommandStructure com in commands.Values)
                        {
                            switch (com.Tool)
                            {
                                case CommandStructure.ToolType.Button:
                                    btnTool = new ButtonTool(com.Name);
                                    btnTool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
                                    btnTool.InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.Large;
                                    btnTool.SharedProps.AppearancesSmall.Appearance.Image = com.Icon;
                                    btnTool.SharedProps.AppearancesLarge.Appearance.Image = com.Icon;
                                    btnTool.SharedProps.Visible = com.Visible;
                                    ultraToolbarsManager1.Tools.Add(btnTool);
                                    break;
                                // State buttons get both icons on both sizes: Icon for the normal
                                // look and PressedIcon for the pressed look. Checked is set from
                                // InitialChecked while initializing is still true, so ToolClick
                                // ignores any event this raises.
                                case CommandStructure.ToolType.CheckButton:
                                    stateBtnTool = new StateButtonTool(com.Name);
                                    stateBtnTool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
                                    stateBtnTool.InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.Large;
                                    stateBtnTool.SharedProps.AppearancesSmall.PressedAppearance.Image = com.PressedIcon;
                                    stateBtnTool.SharedProps.AppearancesSmall.Appearance.Image = com.Icon;
                                    stateBtnTool.SharedProps.AppearancesLarge.PressedAppearance.Image = com.PressedIcon;
                                    stateBtnTool.SharedProps.AppearancesLarge.Appearance.Image = com.Icon;
                                    stateBtnTool.SharedProps.Visible = com.Visible;
                                    stateBtnTool.Checked = com.InitialChecked;
                                    ultraToolbarsManager1.Tools.Add(stateBtnTool);
                                    break;
                                // Combo tools show only an image on the ribbon and offer the
                                // command's ValueList as a fixed drop-down list. Their handler
                                // runs from AfterToolCloseup when the list closes, not from
                                // ToolClick.
                                case CommandStructure.ToolType.ComboBox:
                                    cmbTool = new ComboBoxTool(com.Name);
                                    cmbTool.SharedProps.Caption = "";
                                    cmbTool.InstanceProps.Caption = "";
                                    cmbTool.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.ImageOnly;
                                    cmbTool.InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.ImageOnly;

                                    cmbTool.SharedProps.AppearancesSmall.Appearance.Image = com.Icon;
                                    cmbTool.SharedProps.AppearancesLarge.Appearance.Image = com.Icon;
                                    cmbTool.SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnlyOnRibbon;
                                    cmbTool.VerticalDisplayStyle = VerticalDisplayStyle.TextOnly;
                                    cmbTool.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;

                                    cmbTool.ValueList = com.ValueList;
                                    // Preselects the first list item whose DataValue, cast to int,
                                    // equals SelectecValueId. With no match the combo keeps its
                                    // default selection. Example: values 3, 7 and 9 with an id of
                                    // 7 stop the loop at index 1.
                                    for (int i = 0; i < com.ValueList.ValueListItems.Count; i++)
                                    {
                                        if ((int)com.ValueList.ValueListItems[i].DataValue == com.SelectecValueId)
                                        {
                                            cmbTool.SelectedIndex = i;
                                            break;

                                        }
                                    }

                                    cmbTool.SharedProps.Visible = com.Visible;
                                    ultraToolbarsManager1.Tools.Add(cmbTool);
                                    break;
                            }
                        }
                    }
                    // Tools appear in a group in the order they are attached, so Close and Help
                    // come before Save, Save As and Export in the edited-package group.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups["tabName_PlanogramsgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageClose");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups["tabName_PlanogramsgrpName_EditedPackage"].Tools.AddTool("cmdName_ShowHelp");
                    
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups["tabName_PlanogramsgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageSave");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups["tabName_PlanogramsgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageSaveAs");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups["tabName_PlanogramsgrpName_EditedPackage"].Tools.AddTool("cmdName_Export");
                    // Column toggles go into their own group. Their Checked state was already set
                    // from the saved column configuration when the root tools were created.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups["grpName_PlanogramColumns"].Tools.AddTool("cmdName_PlanogramShowColumns_Descriptions");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups["grpName_PlanogramColumns"].Tools.AddTool("cmdName_PlanogramShowColumns_Pictures");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups["grpName_PlanogramColumns"].Tools.AddTool("cmdName_PlanogramShowColumns_Prices");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups["tabName_PlanogramsgrpName_Language"].Tools.AddTool("cmdName_VisualizationLanguage");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups["grpName_PlanogramEditor"].Tools.AddTool("cmdName_PlanogramGroup");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"].Groups["grpName_PlanogramEditor"].Tools.AddTool("cmdName_EditPosition");

                    // The application menu reuses the same keys. Visibility set through
                    // SharedProps therefore also reaches these entries, although the loop in
                    // ChooseToolbar walks only ribbon groups.
                    ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_About");
                    ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_ShowHelp");
                    ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_PackageClose");
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }


        //Selects menubar properly to visualizing editor
        private RetCodes ChooseToolbar(EditorType pEditorType)
        {
            // Shows the edited-package and language groups only for the planogram editor type; the
            // editor and columns groups keep their own visibility. Then every tool in each visible
            // group of each visible tab copies Visible and Enabled from its command entry. Command
            // flags changed elsewhere, such as by SetSpecialCommandsEnabled, are copied to the
            // ribbon here.
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToLongTimeString() + " ChooseToolbar " + pEditorType.ToString());
            RetCodes retCode = RetCodes.Ok;

            try
            {
                ((RibbonTab)ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"]).Groups["tabName_PlanogramsgrpName_EditedPackage"].Visible = (pEditorType == EditorType.Planograms);
                ((RibbonTab)ultraToolbarsManager1.Ribbon.Tabs["tabName_Planograms"]).Groups["tabName_PlanogramsgrpName_Language"].Visible = (pEditorType == EditorType.Planograms);
               

                // Recomputes the edit-position enabled flag before the loop below copies it to the
                // tool.
                SetSpecialCommandsEnabled(pEditorType);

                //Set visibility and enabling of all ranges according with the customization of specific commands
                foreach (RibbonTab tab in ultraToolbarsManager1.Ribbon.Tabs)
                {
                    if (tab.Visible)
                    {
                        foreach (RibbonGroup grp in tab.Groups)
                        {
                            if (grp.Visible)
                            {
                                foreach (ToolBase tool in ((RibbonGroup)grp).Tools)
                                {
                                    // Indexed by tool key. Each tool placed into a group by
                                    // InitToolbarMenu was created from the command with the same
                                    // key.
                                    tool.SharedProps.Visible = commands[tool.Key].Visible;
                                    tool.SharedProps.Enabled = commands[tool.Key].Enabled;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }



        //Redirection of all the buttons for toolbar
        public override void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Receives clicks for every ribbon tool. The tool key selects the command, and the
            // tool type selects which of its handlers runs. Clicks during initialization are
            // ignored. Control.Invoke is given the EventHandler delegate without arguments, and
            // for that delegate type WinForms passes this form as sender and EventArgs.Empty.
            RetCodes retCode = RetCodes.Ok;
            CommandStructure curCommand = null;

            try
            {
                if (initializing == false && e.Tool != null)
                {
                    curCommand = commands[e.Tool.Key];
                    if (curCommand != null)
                    {
                        switch (curCommand.Tool)
                        {
                            // After the click, the button's Checked state picks the handler.
                            // Checked runs ToolbarEventHandler, the second (show) pair given in
                            // InitCommands. Unchecked runs PressedToolbarEventHandler, the first
                            // (hide) pair. Swapping the handler order in InitCommands reverses the
                            // effect of the button.
                            case CommandStructure.ToolType.CheckBox:
                            case CommandStructure.ToolType.CheckButton:
                                if (((StateButtonTool)e.Tool).Checked)
                                    Invoke(curCommand.ToolbarEventHandler);
                                else
                                    Invoke(curCommand.PressedToolbarEventHandler);
                                break;
                            // Plain buttons have a single toolbar handler, which runs on every
                            // click.
                            case CommandStructure.ToolType.Button:
                                Invoke(curCommand.ToolbarEventHandler);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // Codes in the list below are treated as non-errors or as already reported. Any other
            // code adds a Problem and Solution pair, unless errorMessages already holds lines,
            // shows them titled with the tool's localized key, and then drops the list so the next
            // command starts empty.
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.Allow:
                case RetCodes.Deny:
                case RetCodes.SaveUnnecessary:
                case RetCodes.OperationCancelled:
                case RetCodes.TestNotPassed:
                case RetCodes.FailButMessageAlreadyShown:
                case RetCodes.FailButTraced:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    if (errorMessages == null || errorMessages.Count == 0)
                    {
                        if (errorMessages == null)
                            errorMessages = new List<string>();
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    }
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        //Called after the ribbon changes tab
        public override void ultraToolbarsManager1_AfterRibbonTabSelected(object sender, RibbonTabEventArgs e)
        {
            // Switching tabs saves the editor of the tab being left, detaches it, and then
            // attaches the editor for the new tab. If that save fails, the switch stops:
            // selectedTabKey keeps the old key and no editor is added. Events raised while
            // initializing are ignored, which is why Init forces a reselection afterwards.
            RetCodes retCode = RetCodes.Ok;

            try
            {
                if (initializing == false && e.Tab != null)
                {
                    //Save modifications on the last editor
                    retCode = SaveModificationOf(selectedTabKey);
                    if (retCode == RetCodes.Ok)
                    {
                        //Close last editor
                        RemoveEditor(selectedTabKey);
                        selectedTabKey = e.Tab.Key;

                        switch (e.Tab.Key)
                        {
                               
                            
                            case "tabName_Planograms":
                                // The editor is built once and reused on later selections. If
                                // LoadPlanogramsEditor fails, it leaves planEditor null, so a
                                // later selection tries again.
                                if(planEditor == null)
                                    retCode = LoadPlanogramsEditor();

                                if(retCode == RetCodes.Ok)
                                {
                                    // Grouping is reapplied only when the grouping button is
                                    // checked. The unchecked case makes no call to Group(false).
                                    if (((StateButtonTool)ultraToolbarsManager1.Tools["cmdName_PlanogramGroup"]).Checked)
                                        planEditor.Group(true);

                                    retCode = AddEditor(planEditor);
                                    shownEditor = EditorType.Planograms;
                                }
                                // ChooseToolbar runs after the editor is attached, so
                                // SetSpecialCommandsEnabled sees the loaded planogram's read-only
                                // state.
                                if (retCode == RetCodes.Ok)
                                    retCode = ChooseToolbar(EditorType.Planograms); 
                                break;
                        }
                        // Runs after every switch that passed the save step, whether or not
                        // loading the new editor succeeded.
                        GigaTouchGlobal.PerformMemoryOptimization();
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            //Show error messages (if any)
            if (retCode != RetCodes.Ok)
            {
                // Unlike ToolClick, every code other than Ok is reported here. The new Problem and
                // Solution pair is appended after any lines already in errorMessages, and the
                // popup is titled with the tab's localized key.
                if (errorMessages == null)
                    errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tab.Key), errorMessages, true);
                retCode = RetCodes.FailButMessageAlreadyShown;
                errorMessages = null;
            }
        }

        //Redirection of all the buttons for context
        public override void ultraToolbarsManager1_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            // Combo tools act when their drop-down closes rather than on click. Buttons and check
            // tools are left to ToolClick, so this switch ignores them.
            RetCodes retCode = RetCodes.Ok;
            CommandStructure curCommand = null;
                    try
                    {
                        if (initializing == false && e.Tool != null)
                        {
                            curCommand = commands[e.Tool.Key];
                            if (curCommand != null)
                            {
                                switch (curCommand.Tool)
                                {
                                    case CommandStructure.ToolType.CheckBox:
                                    case CommandStructure.ToolType.CheckButton:
                                    case CommandStructure.ToolType.Button:
                                        break;
                                    case CommandStructure.ToolType.ComboBox:
                                        // Invoked the same way as in ToolClick, with this form as
                                        // sender and EventArgs.Empty.
                                        Invoke(curCommand.ToolbarEventHandler);
                                        break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        retCode = GigaTouchGlobal.WriteException(ex);
                    }
                    // Same reporting rules as ToolClick, with the popup titled by the combo's
                    // localized key.
                    switch (retCode)
                    {
                        case RetCodes.Ok:
                        case RetCodes.Allow:
                        case RetCodes.Deny:
                        case RetCodes.SaveUnnecessary:
                        case RetCodes.OperationCancelled:
                        case RetCodes.TestNotPassed:
                        case RetCodes.FailButMessageAlreadyShown:
                        case RetCodes.FailButTraced:
                            //Quit (Single errors have already been notified))
                            break;
                        default: /*SHOW ERROR MESSAGES*/
                            //Show error messages (errors have not been notified yet))
                            if (errorMessages == null || errorMessages.Count == 0)
                            {
                                if (errorMessages == null)
                                    errorMessages = new List<string>();
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                            }
                            retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                            retCode = RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                    }
                }

        #endregion

        #region Editors

        
            #region Loading

        /// <summary>
        /// Load Planogram Editor
        /// </summary>
        /// <returns></returns>
        private RetCodes LoadPlanogramsEditor()
        {
            // Event hookups come before Init so requests raised by the editor reach this form.
            // Edit goes to EditPosition, group and ungroup go to GroupPlanograms, and a right
            // click builds the context menu. The editor is initialized with 0. On failure
            // planEditor is set back to null, so later code does not use a half-initialized
            // editor.
            planEditor = new editorPlanograms();
            planEditor.RequestEdit += new EventHandler<EventArgs>(planEditor_RequestEdit);
            planEditor.RequestGroup += new EventHandler<EventArgs>(planEditor_RequestGroup);
            planEditor.RequestUngroup += new EventHandler<EventArgs>(planEditor_RequestUngroup);

            planEditor.EditorRowRightClick += new EventHandler<EditorRowRightClickedEventArgs>(EditorRow_RightClick);
            RetCodes retCode = planEditor.Init(0);
            if (retCode != RetCodes.Ok)
            {
                planEditor = null;
                return retCode;
            }
            // Docking is set only after a successful Init. AfterRibbonTabSelected then attaches
            // the editor with AddEditor.
            planEditor.Dock = DockStyle.Fill;


            return retCode;
        }
       
            #endregion

            //Translate tab key in streal editor
            public override editorGeneric GetEditorFromTabKey(string tabKey)
            {
                // Maps a tab key to its editor. An empty key, or any key other than
                // tabName_Planograms, gives null. So does the planogram key before the editor is
                // loaded.
                editorGeneric pe = null;
                if (tabKey != "")
                {
                 if(tabKey == "tabName_Planograms")
                        pe= planEditor;
                }
                return pe;
            }

            
            
            #region ContextMenu Option

        /// <summary>
        /// Intercept right click on all editors
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
            public override void EditorRow_RightClick(object sender, EditorRowRightClickedEventArgs e)
            {
                // Records the clicked row and then shows the context menu at the click point. Only
                // the product id comes from the row. selectedPromoId is not assigned in this
                // method and stays -1, and the playlist type is None.
                RetCodes retCode = RetCodes.Ok;
                int selectedProductId = -1;
                int selectedPromoId = -1;

                try
                {
                    if (e != null)
                    {
                        EditorType selectedEditorType = e.Editor;
                        if (selectedEditorType == EditorType.Planograms)
                            retCode = planEditor.GetEditorRightClickedRow(e.ClickedPoint, out selectedProductId);

                        if (retCode == RetCodes.Ok)
                        {
                            // The clicked element is stored before the menu is built and shown, so
                            // it is already set when a menu command runs.
                            lastContextedElement = new ContextedItem(selectedProductId, selectedPromoId, editorPlaylists.PlaylistType.None);
                            if (retCode == RetCodes.Ok)
                                retCode = ChooseContextMenu(e.Editor);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            selectedEditorType = e.Editor;
                            if (selectedEditorType == EditorType.Planograms)
                                contextMenu.Show(planEditor, new Point(e.ClickedPoint.X, e.ClickedPoint.Y));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only logged. A right click shows no error popup.
                    retCode = GigaTouchGlobal.WriteException(ex);
                }
            }

            #endregion
        #endregion

        #region Commands Implementation
        #region Export Package
        /// <summary>
        /// Runs the export and shows errorMessages, titled with the export caption, for codes other
        /// than Ok, OperationCancelled and FailButMessageAlreadyShown. The list is then cleared.
        /// </summary>
        public override void cmdExportPackage_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = ExportPackage();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Export"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Registered in InitCommands as the context handler of cmdName_Export. It reports results
        /// the same way as the toolbar version.
        /// </summary>
        public override void cmdExportPackage_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = ExportPackage();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Export"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Asks for a destination first, then writes pending planogram edits. For a destination
        /// other than the network, it may then ask whether to save the whole package before
        /// exporting. Cancel there ends with OperationCancelled, while No exports without saving.
        /// Finally the destination selects the export route.
        /// </summary>
        public RetCodes ExportPackage()
        {
            RetCodes retCode = RetCodes.Ok;
            GigaTouchGlobal.ExportLocation location = GigaTouchGlobal.ExportLocation.None;
            bool packageOpen = false;
            string userName = "";
            DialogResult savePopupChoice = DialogResult.None;

            try
            {
                // Starts with no messages, so lines left by an earlier command are not shown with
                // this command's errors.
                errorMessages = null;
                
                // packageOpen only tells the destination popup whether a package is loaded. It
                // does not stop the steps below.
                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    packageOpen = true;
                }
                if (retCode == RetCodes.Ok)
                    retCode = PopupManager.ShowExportDestinationChoice(this, LocalizationManager.GetString("cmdName_Export"), LocalizationManager.GetString("ExportDestinationPopupInstructions"), packageOpen, out location, out userName);
                
                if (retCode == RetCodes.Ok)
                {
                   

                    // Planogram edits are written through SavePlanograms before any package save
                    // or export. A non-Ok result skips the question and the export.
                    if (planEditor != null)
                            retCode = SavePlanograms();



                        // The save question is skipped for a network destination. With Yes,
                        // SavePackage runs its full save. It reports its own failures and returns
                        // FailButTraced, which ends the export.
                        if (retCode == RetCodes.Ok && GigaTouchGlobal.CurrentPackage.ReviewPackage.EditedSubPackages.Planogram && location != GigaTouchGlobal.ExportLocation.Network)
                        {
                            retCode = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("PlanogramEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExport") + "?", PopupButtons.NoYesCancel, out savePopupChoice);
                            if (retCode == RetCodes.Ok && savePopupChoice == DialogResult.Cancel)
                                retCode = RetCodes.OperationCancelled;
                            if (retCode == RetCodes.Ok && savePopupChoice == DialogResult.Yes)
                                retCode = SavePackage();
                        }
                }

                if (retCode == RetCodes.Ok)
                {
                    switch (location)
                    {
                        // None exports nothing and still returns Ok.
                        case GigaTouchGlobal.ExportLocation.None:
                            break;
                        case GigaTouchGlobal.ExportLocation.FileSystem_Folder:
                        case GigaTouchGlobal.ExportLocation.FileSystem_Bin:
                            
                                retCode = ExportPackageToFileSystem(location, subPackages);
                                break;
                       

                        // The user name from the destination popup is passed as the key to
                        // ExportPackageToNetwork. Any value other than its two known keys takes
                        // the default branch, which opens the review popup with no group filter.
                        // The return code is not kept, so retCode stays Ok.
                        case GigaTouchGlobal.ExportLocation.Network:
                            ExportPackageToNetwork(userName);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        #endregion

        #region Save Package

        /// <summary>
        /// Toolbar entry for cmdName_PackageSave. It shows errorMessages under the save caption for
        /// any code outside the three quiet ones.
        /// </summary>
        public override void cmdSavePackage_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = SavePackage();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Registered in InitCommands as the context handler of cmdName_PackageSave, with the same
        /// reporting as the toolbar version.
        /// </summary>
        public override void cmdSavePackage_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = SavePackage();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Saves in a fixed order: planogram edits, then globals if the default language changed,
        /// the package itself, the review flag, the move to the repository, and the saved mark.
        /// Each step runs only when the earlier ones returned Ok. The waiting popup is ended on
        /// every path. A failure is reported here and returned as FailButTraced, so callers can
        /// tell it was already shown.
        /// </summary>
        public override RetCodes SavePackage()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                GigaTouchGlobal.WriteLog("Save Planogram requested");

                if (retCode == RetCodes.Ok)
                {
                    // Opens the waiting popup. Its message is replaced below once the planogram
                    // step has finished.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("SavingDatabase") + "..", false);
                }

                #region Check panels' modification
                if (retCode == RetCodes.Ok)
                {
                    if (planEditor != null)
                        retCode = SavePlanograms();
                }
                #endregion
                #region Save Package

                if (retCode == RetCodes.Ok)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("SavingModifications") + "..");
                    // DoEvents lets the waiting popup repaint with its new message before the save
                    // keeps the UI thread busy.
                    Application.DoEvents();
                    #region Save globals

                    // Globals are written only when a new default language was chosen and the
                    // package has MMI settings. DefaultLanguageId is written from
                    // CurrentLanguageId, which ChooseDefaultLanguage sets to the same language
                    // whenever it sets the default. TouchInitMarker is set to 1 at the same time.
                    if (defaultLanguageEdited && GigaTouchGlobal.CurrentPackage.MMI != null)
                    {
                        GigaTouchGlobal.CurrentPackage.MMI.SetGlobals("DefaultLanguageId", GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                        GigaTouchGlobal.CurrentPackage.MMI.SetGlobals("TouchInitMarker", 1);
                        GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsXml(GigaTouchGlobal.SaveMode.Complete, true);
                        GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsOnFile(true);
                    }
                    #endregion
                    if (retCode == RetCodes.Ok)
                    {
                       
                           
                        // The package is saved with the Overwrite mode. The out argument replaces
                        // errorMessages with the package save's own messages, and
                        // defaultLanguageEdited tells Save whether the globals changed.
                        retCode = GigaTouchGlobal.CurrentPackage.Save(GigaTouchGlobal.SaveMode.Overwrite, false, defaultLanguageEdited, out errorMessages);
                    }
                    #region Update ReviewPanel

                    if (retCode == RetCodes.Ok)
                    {
                        // The review package's planogram edited flag is cleared only after the
                        // package save returned Ok.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.EditedSubPackages.Planogram = false;
                        
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        if (retCode == RetCodes.Ok)
                            retCode = GigaTouchGlobal.CurrentPackage.Database.MoveToRepository();
                    }
                    #endregion
                    #region Modification mark clean

                    if (retCode == RetCodes.Ok)
                    {
                        // SetSaved(true) is reached only when every earlier step returned Ok.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(true);
                    }
                    #endregion
                    defaultLanguageEdited = false;
                }

                #endregion
                // Refreshes the ribbon after the save attempt. Its own return code is not used.
                ChooseToolbar(shownEditor);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // EndWaiting also runs after a caught exception, closing the waiting popup opened
            // above.
            GigaTouchGlobal.EndWaiting();
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.SaveUnnecessary:
                case RetCodes.OperationCancelled:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    errorMessages = new List<string>();
                    errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + "." + Environment.NewLine);
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                    retCode = RetCodes.FailButTraced;
                    errorMessages = null;
                    break;
            }
            GigaTouchGlobal.WriteLog("Save Planogram completed: " + retCode.ToString());
            return retCode;
        }
        #endregion

        #region Save Package as

        /// <summary>
        /// Toolbar entry for cmdName_PackageSaveAs. It shows errorMessages, titled with the save-as
        /// caption, for codes outside the three quiet ones.
        /// </summary>
        public override void cmdSavePackageAs_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = SavePackageAs();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSaveAs"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Registered in InitCommands as the context handler of cmdName_PackageSaveAs, with the
        /// same reporting as the toolbar version.
        /// </summary>
        public override void cmdSavePackageAs_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = SavePackageAs();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSaveAs"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Lets the user pick a new repository location and name, copies and renames the package
        /// files there, renames the package object, and then runs SavePackage. File steps stop at
        /// the first non-Ok code. CurrentPackage.Name is read before Move renames the package, so
        /// the file checks below use the current name.
        /// </summary>
        public override RetCodes SavePackageAs()
        {
            RetCodes retCode = RetCodes.Ok;
            DataSet collCopy = null;
            DialogResult popupResult = DialogResult.OK;
            string packageSuitableAbsolutePath = "";
            string packageName = "";
            string packageSuitableRelativePath = "";
            RepositoryNode output = null;

            try
            {
                GigaTouchGlobal.WriteLog("SaveAs Planogram requested");

                //Suggest name and location for new package
                packageSuitableAbsolutePath = SystemUtil.GetFolderPath(GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                packageName = GigaTouchGlobal.CurrentPackage.Name;

                if (retCode == RetCodes.Ok)
                {
                    // The browser works on a copy of the collection data, so cancelling leaves
                    // collectionDataSet untouched. The edited copy is adopted only when the chosen
                    // target folder does not exist yet, and collectionEdited then records the
                    // change.
                    collCopy = collectionDataSet.Copy();
                    retCode = PopupManager.ShowPackagesBrowser(this, LocalizationManager.GetString("SelectPackageLocation"), packageSuitableAbsolutePath, packageName, collCopy, true, out popupResult, out collCopy, out output);
                    if (retCode == RetCodes.Ok && popupResult == DialogResult.OK)
                    {
                        packageName = output.Name;
                        packageSuitableAbsolutePath = output.AbsolutePath;
                        packageSuitableRelativePath = output.RelativePath;
                        if (collCopy != null && SystemUtil.PathExists(packageSuitableAbsolutePath + "\\" + packageName) == false)
                        {
                            collectionDataSet = collCopy.Copy();
                            collectionEdited = true;
                        }
                    }
                    // Cancel becomes OperationCancelled. The final switch returns it without a
                    // popup, and the calling wrappers treat it as quiet.
                    if (popupResult == DialogResult.Cancel)
                        retCode = RetCodes.OperationCancelled;
                }
                if (retCode == RetCodes.Ok)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSaveAs"), LocalizationManager.GetString("RenamingPackage") + "...", false);
                    // The temporary path joins TempPath, the chosen relative path and the name,
                    // adding a backslash only when the relative path is not empty. Example:
                    // relative path empty and name Shop give TempPath + Shop; relative path A\B
                    // gives TempPath + A\B\Shop.
                    retCode = SystemUtil.CopyFolder(GTGlobal.TemporaryFilesManager.TempPath + packageSuitableRelativePath + (packageSuitableRelativePath == "" ? "" : "\\") + packageName, GigaTouchGlobal.CurrentPackage.FullUnpackedPath, true);
                    if (retCode == RetCodes.Ok)
                        retCode = SystemUtil.DeleteFolder(GigaTouchGlobal.CurrentPackage.FullUnpackedPath + "\\" + PathManager.App, true);
                    if (retCode == RetCodes.Ok)
                        retCode = SystemUtil.CopyFolder(PathManager.RepositoryPath + "\\" + packageSuitableRelativePath, SystemUtil.GetFolderPath(GigaTouchGlobal.CurrentPackage.FullRepositoryPath), packageName, GigaTouchGlobal.CurrentPackage.Name, true);
                    if (retCode == RetCodes.Ok)
                    {
                        // Each .bin file is renamed only when a file carrying the current package
                        // name exists in the chosen folder. A missing file is skipped and does not
                        // fail the save-as. RenameFile receives the chosen and current file names.
                        if (File.Exists(PathManager.RepositoryPath + "\\" + packageSuitableRelativePath + (packageSuitableRelativePath == "" ? "" : "\\") + packageName + "\\" + GigaTouchGlobal.CurrentPackage.Name + ".bin"))
                            retCode = SystemUtil.RenameFile(PathManager.RepositoryPath + "\\" + packageSuitableRelativePath + (packageSuitableRelativePath == "" ? "" : "\\") + packageName, packageName + ".bin", GigaTouchGlobal.CurrentPackage.Name + ".bin", true);
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        if (File.Exists(PathManager.RepositoryPath + "\\" + packageSuitableRelativePath + (packageSuitableRelativePath == "" ? "" : "\\") + packageName + "\\" + GigaTouchGlobal.CurrentPackage.Name + "_SettingsMMI.bin"))
                            retCode = SystemUtil.RenameFile(PathManager.RepositoryPath + "\\" + packageSuitableRelativePath + (packageSuitableRelativePath == "" ? "" : "\\") + packageName, packageName + "_SettingsMMI.bin", GigaTouchGlobal.CurrentPackage.Name + "_SettingsMMI.bin", true);
                    }
                }
                //Rename Package
                if (retCode == RetCodes.Ok)
                    retCode = GigaTouchGlobal.CurrentPackage.Move(packageSuitableRelativePath, packageName);
                // The title bar of the parent form is rebuilt from the assembly name, the version
                // abbreviation with the version, and the new package name. This happens only when
                // the form has a parent, after Move succeeded.
                if (retCode == RetCodes.Ok)
                {
                    if (this.Parent != null)
                        this.ParentForm.Text = Assembly.GetExecutingAssembly().GetName().Name.ToString() + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " + VersionManager.GTVersionSuper + " - " + packageName;
                    // The rename waiting popup is closed before SavePackage opens its own.
                    // SavePackage reports its own failures, so FailButTraced passes through the
                    // switch below quietly.
                    GigaTouchGlobal.EndWaiting();
                    retCode = SavePackage();
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            GigaTouchGlobal.EndWaiting();
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.SaveUnnecessary:
                case RetCodes.FailButTraced:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    if (retCode != RetCodes.OperationCancelled)
                    {
                        errorMessages = new List<string>();
                        errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + "." + Environment.NewLine);
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                        retCode = RetCodes.FailButTraced;
                        errorMessages = null;
                    }
                    break;
            }
            GigaTouchGlobal.WriteLog("SaveAs planogram completed: " + retCode.ToString());
            return retCode;
        }
        #endregion
        #region Close Package
        /// <summary>
        /// Runs the whole close sequence, including its save question and popups, and turns the
        /// resulting code into a bool by comparing it with Allow.
        /// </summary>
        public bool CanCloseEditor()
        {
            RetCodes retCode = ClosePackage();
            return !(retCode == RetCodes.Allow);
        }
        /// <summary>
        /// Allow, meaning closed, and Deny, meaning kept open, are normal outcomes of ClosePackage.
        /// Like the quiet codes, they skip the popup.
        /// </summary>
        public override void cmdClose_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = ClosePackage();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        if (retCode != RetCodes.Allow && retCode != RetCodes.Deny)
                        {
                            //Show error messages (errors have not been notified yet))
                            retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageClose"), errorMessages, true);
                            retCode = RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Registered in InitCommands as the context handler of cmdName_PackageClose, with the same
        /// handling as the toolbar version.
        /// </summary>
        public override void cmdClose_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = ClosePackage();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        if (retCode != RetCodes.Allow && retCode != RetCodes.Deny)
                        {
                            //Show error messages (errors have not been notified yet))
                            retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageClose"), errorMessages, true);
                            retCode = RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Decides, asks, then closes. An unedited package may close at once. An edited one asks
        /// No/Yes/Cancel, and with Yes only a successful or unnecessary save allows closing.
        /// Closing disposes the editor, closes the package and the review panel, and hands over to
        /// frmMain. An unexpected code offers a forced close. The result is Allow when the editor
        /// closed and Deny when it stays open.
        /// </summary>
        public override RetCodes ClosePackage()
        {
            RetCodes retCode = RetCodes.Deny;
            DialogResult popupResult = DialogResult.None;
            RepositoryNode rou = null;

            // Cleared at the start. Only the failure branches below fill it, and it is shown once,
            // after the waiting popup ends.
            errorMessages = null;

            try
            {
                if (GigaTouchGlobal.CurrentPackage.CheckIfEdited() == false)
                    retCode = RetCodes.Allow;
                else
                    retCode = RetCodes.Deny;

                if (retCode == RetCodes.Deny)
                {
                    retCode = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("DatabaseEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExit") + "?", PopupButtons.NoYesCancel, out popupResult);
                    if (retCode == RetCodes.Ok)
                    {
                        switch (popupResult)
                        {
                            case DialogResult.Yes:
                                retCode = SavePackage();
                                // The shown SavePackage returns only Ok, SaveUnnecessary,
                                // OperationCancelled or FailButTraced, having already shown its
                                // own failure popup. The two success codes allow closing, and the
                                // others keep the editor open.
                                if (retCode == RetCodes.Ok || retCode == RetCodes.SaveUnnecessary)
                                {
                                    retCode = RetCodes.Allow;
                                    break;
                                }
                                else
                                {
                                    switch (retCode)
                                    {
                                        case RetCodes.FailButTraced:
                                        case RetCodes.OperationCancelled:
                                            //Quit (Single errors have already been notified))
                                            break;
                                        default: /*SHOW ERROR MESSAGES*/
                                            //Show error messages (errors have not been notified yet))
                                            errorMessages = new List<string>();
                                            errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine);
                                            errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                            errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                                            break;
                                    }
                                    retCode = RetCodes.Deny;
                                }
                                break;
                            // No closes without saving. retCode still holds the Ok from the
                            // question popup here.
                            case DialogResult.No:
                                if (retCode == RetCodes.Ok)
                                    retCode = RetCodes.Allow;
                                break;
                            case DialogResult.Cancel:
                                retCode = RetCodes.Deny;
                                break;
                        }
                    }
                    else
                    {
                        // The question popup itself failed. Unless the code is FailButTraced or
                        // Deny, a message saying that closing was refused is prepared, and closing
                        // is denied.
                        switch (retCode)
                        {
                            case RetCodes.FailButTraced:
                            case RetCodes.Deny:
                                //Quit (Single errors have already been notified))
                                break;
                            default: /*SHOW ERROR MESSAGES*/
                                //Show error messages (errors have not been notified yet))
                                errorMessages = new List<string>();
                                errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine);
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                                break;
                        }
                        retCode = RetCodes.Deny;
                    }
                }

                //CLOSING PACKAGE
                if (retCode == RetCodes.Allow)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Close"), LocalizationManager.GetString("ClosingDatabase") + "..", false);//Close Package
                    // From here retCode tracks the closing steps rather than the decision.
                    // CleanChangedMedia must return Ok before anything is disposed.
                    retCode = RetCodes.Ok;
                    if (retCode == RetCodes.Ok)
                        retCode = CleanChangedMedia();
                    if (retCode == RetCodes.Ok)
                    {
                        // Layout is suspended while the editor is torn down and the package
                        // closed.
                        this.SuspendLayout();

                        #region Close all editors
                        if (planEditor != null)
                        { planEditor.Clear(); planEditor.Dispose(); }


                        #endregion
                        // The oversize flag and the repository node are taken before
                        // CurrentPackage.Close, because the node is built from the package's
                        // repository path.
                        EditedPackageIsOversized = GigaTouchGlobal.CurrentPackage.Oversize;
                        rou = new RepositoryNode(GigaTouchGlobal.ArchiveObject.Package, GigaTouchGlobal.CurrentPackage.FullRepositoryPath, "", false, EditedPackageIsOversized);
                       
                        if (GigaTouchGlobal.CurrentPackage != null)
                            GigaTouchGlobal.CurrentPackage.Close();
                        GigaTouchGlobal.reviewPanelManager.DisposeReviewPanel();
                        // The hand-over happens only when the MDI parent's type name is
                        // GigaTouch.frmMain. The context menu is disposed and cleared first, and
                        // ClosePlanogramEditor receives deleteFolderOnClose and the repository
                        // node.
                        if (MdiParent != null
                            && MdiParent.GetType().ToString() == "GigaTouch.frmMain")
                        {
                            if (contextMenu != null)
                                contextMenu.Dispose();
                            contextMenu = null;

                            errorMessages = null;
                            ((frmMain)MdiParent).ClosePlanogramEditor(deleteFolderOnClose, rou);
                            this.ResumeLayout();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            GigaTouchGlobal.EndWaiting();

            //Show error messages (errors have not been notified yet))
            if (errorMessages != null && errorMessages.Count > 0)
                PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageClose"), errorMessages, true);

            // Ok (closed) and Deny (kept open) need nothing more. Any other code, such as a
            // CleanChangedMedia failure or a caught exception, asks whether to force the close.
            // Yes with a frmMain parent closes anyway, rebuilding the node while a package still
            // exists. Example: an accepted force close leaves the popup's Ok in retCode, which
            // becomes Allow below; declining turns that Ok into Deny.
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.Deny:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Close panel if it crash (errors have not been notified yet))
                    retCode = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("AskForceClose") + "?", PopupButtons.YesNo, out popupResult);
                    if (popupResult == DialogResult.Yes && MdiParent != null && MdiParent.GetType().ToString() == "GigaTouch.frmMain")
                    {
                        if (contextMenu != null)
                            contextMenu.Dispose();
                        contextMenu = null;

                        errorMessages = null;
                        if (GigaTouchGlobal.CurrentPackage != null)
                            rou = new RepositoryNode(GigaTouchGlobal.ArchiveObject.Package, GigaTouchGlobal.CurrentPackage.FullRepositoryPath, "", false, EditedPackageIsOversized);
                        ((frmMain)MdiParent).ClosePlanogramEditor(deleteFolderOnClose, rou);
                        this.ResumeLayout();
                    }
                    else if (retCode == RetCodes.Ok)
                        retCode = RetCodes.Deny;
                    break;
            }
            errorMessages = null;
            // At this point Ok means the editor was closed, and callers compare the result with
            // Allow.
            if (retCode == RetCodes.Ok)
                retCode = RetCodes.Allow;

            return retCode;
        }
        #endregion

        #region Language
        /// <summary>
        /// Toolbar entry for cmdName_VisualizationLanguage. It shows errorMessages for codes
        /// outside the three quiet ones.
        /// </summary>
        public override void cmdChooseDefaultLanguage_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = ChooseDefaultLanguage();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Registered in InitCommands as the context handler of cmdName_VisualizationLanguage, with
        /// the same reporting as the toolbar version.
        /// </summary>
        public override void cmdChooseDefaultLanguage_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = ChooseDefaultLanguage();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Opens the language popup with setAsDefault starting false; the popup can set it through
        /// the ref argument. After OK, the first language marked Active in the package list is
        /// used. It becomes the current language if it differs, refreshing the editor. With
        /// setAsDefault it also becomes the default, and the package is marked edited for its
        /// globals, which SavePackage later writes. Any other result, a popup failure included,
        /// ends as OperationCancelled.
        /// </summary>
        public override RetCodes ChooseDefaultLanguage()
        {
            RetCodes retCode = RetCodes.Ok;
            DialogResult popupResult = DialogResult.None;
            bool setAsDefault = false;
            try
            {
                retCode = PopupManager.ShowLanguageChoosePopup(this, LocalizationManager.GetString("DefaultLanguageInstructions") + ".", false, LocalizationManager.GetString("Active"), "", LocalizationManager.GetString("Language"), LocalizationManager.GetString("SaveDefaultLanguage"), out popupResult, ref setAsDefault);
                if (retCode == RetCodes.Ok && popupResult == DialogResult.OK)
                {
                    if (retCode == RetCodes.Ok)
                    {
                        GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_VisualizationLanguage"), LocalizationManager.GetString("SettingDatabaseLanguage") + "..", false);
                        foreach (XmlCommon_Language lang in GigaTouchGlobal.CurrentPackage.Languages.Languages)
                        {
                            if (lang.Active)
                            {
                                // Example: current language 2, active language 5, setAsDefault on.
                                // CurrentLanguageId and DefaultLanguageId both become 5, and
                                // defaultLanguageEdited is set. With setAsDefault off, only the
                                // current language changes.
                                if (GigaTouchGlobal.CurrentPackage.CurrentLanguageId != lang.Id)
                                {
                                    GigaTouchGlobal.CurrentPackage.CurrentLanguageId = lang.Id;
                                    if (planEditor != null)
                                        planEditor.SetDefaultLanguageId();
                                }
                                if (setAsDefault)
                                {
                                    GigaTouchGlobal.CurrentPackage.DefaultLanguageId = lang.Id;

                                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable);
                                    defaultLanguageEdited = true;
                                }
                                // Stops at the first active language, so later active entries are
                                // not considered.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    retCode = RetCodes.OperationCancelled;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            GigaTouchGlobal.EndWaiting();
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return retCode;
        }
        #endregion

        #region Columns

        #region Descriptions

        /// <summary>
        /// Hide handler for the descriptions column. ToolClick runs it when the state button reads
        /// unchecked, and it asks for the column to be hidden.
        /// </summary>
        public void cmdHideColumnsPlanograms_Descriptions_Toolbar(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Descriptions(false);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Descriptions"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Registered as the context hide handler of the descriptions command. It requests the
        /// hidden state, like the toolbar version.
        /// </summary>
        public void cmdHideColumnsPlanograms_Descriptions_ContextMenu(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Descriptions(false);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Descriptions"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Show handler for the descriptions column. ToolClick runs it when the state button reads
        /// checked.
        /// </summary>
        public void cmdShowColumnsPlanograms_Descriptions_Toolbar(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Descriptions(true);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Descriptions"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Registered as the context show handler of the descriptions command. It requests the
        /// shown state.
        /// </summary>
        public void cmdShowColumnsPlanograms_Descriptions_ContextMenu(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Descriptions(true);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Descriptions"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// These request handlers drop the result code. Any failure is shown by the popup inside
        /// ShowColumnsPlanograms_Descriptions.
        /// </summary>
        private void prodEditor_RequestHideColumns_Descriptions(object sender, EventArgs e)
        {
            ShowColumnsPlanograms_Descriptions(false);
        }
        private void prodEditor_RequestShowColumns_Descriptions(object sender, EventArgs e)
        {
            ShowColumnsPlanograms_Descriptions(true);
        }
        /// <summary>
        /// Passes the wanted state to the editor. With no editor loaded, nothing happens and Ok is
        /// returned. A failure outside the quiet codes shows a popup here, and the popup's own
        /// return code is what comes back.
        /// </summary>
        private RetCodes ShowColumnsPlanograms_Descriptions(bool stateToSet)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                

                if (planEditor != null)
                    retCode = planEditor.ShowColumns_Descriptions(stateToSet);

               
          
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Descriptions"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return retCode;
        }

        #endregion
        #region Pictures


        /// <summary>
        /// Hide handler for the pictures column. ToolClick runs it when the state button reads
        /// unchecked.
        /// </summary>
        public void cmdHideColumnsPlanograms_Pictures_Toolbar(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Pictures(false);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Pictures"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Registered as the context hide handler of the pictures command. It requests the hidden
        /// state.
        /// </summary>
        public void cmdHideColumnsPlanograms_Pictures_ContextMenu(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Pictures(false);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Pictures"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Show handler for the pictures column. ToolClick runs it when the state button reads
        /// checked.
        /// </summary>
        public void cmdShowColumnsPlanograms_Pictures_Toolbar(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Pictures(true);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Pictures"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Registered as the context show handler of the pictures command. It requests the shown
        /// state.
        /// </summary>
        public void cmdShowColumnsPlanograms_Pictures_ContextMenu(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Pictures(true);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Pictures"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Request handlers for the pictures column. They drop the result code, so failures surface
        /// only through the popup inside ShowColumnsPlanograms_Pictures.
        /// </summary>
        private void prodEditor_RequestHideColumns_Pictures(object sender, EventArgs e)
        {
            ShowColumnsPlanograms_Pictures(false);
        }
        private void prodEditor_RequestShowColumns_Pictures(object sender, EventArgs e)
        {
            ShowColumnsPlanograms_Pictures(true);
        }
        /// <summary>
        /// Passes the wanted pictures state to the editor, or returns Ok when none is loaded. A
        /// failure shows a popup, and the popup's return code is returned.
        /// </summary>
        private RetCodes ShowColumnsPlanograms_Pictures(bool stateToSet)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                
                if (planEditor != null)
                    retCode = planEditor.ShowColumns_Pictures(stateToSet);
                
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Pictures"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return retCode;
        }

        #endregion
        #region Prices

        /// <summary>
        /// Hide handler for the prices column. ToolClick runs it when the state button reads
        /// unchecked.
        /// </summary>
        public void cmdHideColumnsPlanograms_Prices_Toolbar(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Prices(false);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Prices"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Registered as the context hide handler of the prices command. It requests the hidden
        /// state.
        /// </summary>
        public void cmdHideColumnsPlanograms_Prices_ContextMenu(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Prices(false);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Prices"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Show handler for the prices column. ToolClick runs it when the state button reads
        /// checked.
        /// </summary>
        public void cmdShowColumnsPlanograms_Prices_Toolbar(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Prices(true);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Prices"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Registered as the context show handler of the prices command. It requests the shown
        /// state.
        /// </summary>
        public void cmdShowColumnsPlanograms_Prices_ContextMenu(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPlanograms_Prices(true);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Prices"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Request handlers for the prices column. They drop the result code, so failures surface
        /// only through the popup inside ShowColumnsPlanograms_Prices.
        /// </summary>
        private void prodEditor_RequestHideColumns_Prices(object sender, EventArgs e)
        {
            ShowColumnsPlanograms_Prices(false);
        }
        private void prodEditor_RequestShowColumns_Prices(object sender, EventArgs e)
        {
            ShowColumnsPlanograms_Prices(true);
        }
        /// <summary>
        /// Passes the wanted prices state to the editor, or returns Ok when none is loaded. A
        /// failure shows a popup, and the popup's return code is returned.
        /// </summary>
        private RetCodes ShowColumnsPlanograms_Prices(bool stateToSet)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                if (planEditor != null)
                    retCode = planEditor.ShowColumns_Prices(stateToSet);

           
               
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramShowColumns_Prices"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return retCode;
        }

        #endregion
        #endregion

        #region Planograms Grouping

        /// <summary>
        /// Ungroup handler. ToolClick runs it when the grouping button reads unchecked after a
        /// click.
        /// </summary>
        public void cmdUngroupPlanograms_Toolbar(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = GroupPlanograms(false);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramGroup"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Registered as the context ungroup handler of cmdName_PlanogramGroup. It requests
        /// ungrouping.
        /// </summary>
        public void cmdUngroupPlanograms_ContextMenu(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = GroupPlanograms(false);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramGroup"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Group handler. ToolClick runs it when the grouping button reads checked after a click.
        /// </summary>
        public void cmdGroupPlanograms_Toolbar(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = GroupPlanograms(true);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramGroup"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }
        /// <summary>
        /// Registered as the context group handler of cmdName_PlanogramGroup. It requests grouping.
        /// </summary>
        public void cmdGroupPlanograms_ContextMenu(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                retCode = GroupPlanograms(true);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramGroup"), errorMessages, true);
                    retCode = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Requests raised by the editor, hooked in LoadPlanogramsEditor, call GroupPlanograms
        /// directly. The grouping button's Checked state is not changed on this path.
        /// </summary>
        private void planEditor_RequestUngroup(object sender, EventArgs e)
        {
            GroupPlanograms(false);
        }
        private void planEditor_RequestGroup(object sender, EventArgs e)
        {
            GroupPlanograms(true);
        }
        /// <summary>
        /// Forwards the wanted state to planEditor.Group, or returns Ok without an editor. A
        /// failure outside the quiet codes shows a popup, and the popup's own code is returned.
        /// </summary>
        private RetCodes GroupPlanograms(bool stateToSet)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                if (planEditor != null)
                    retCode = planEditor.Group(stateToSet);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramGroup"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return retCode;
        }

        #endregion

        #region Edit Position

        /// <summary>
        /// Toolbar handler of cmdName_EditPosition. ChooseToolbar disables the tool while the
        /// loaded planogram is read-only.
        /// </summary>
        private void cmdEditPosition_Toolbar(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = EditPosition();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_EditPosition"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Context handler of cmdName_EditPosition, with the same reporting as the toolbar version.
        /// </summary>
        private void cmdEditPosition_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = EditPosition();
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_EditPosition"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Edit request raised by the editor, hooked in LoadPlanogramsEditor. The result code is
        /// not used here.
        /// </summary>
        private void planEditor_RequestEdit(object sender, EventArgs e)
        {
            EditPosition();
        }

        /// <summary>
        /// Opens the position dialog for the selected row and refreshes that row afterwards.
        /// Without an editor it returns Ok at once.
        /// </summary>
        private RetCodes EditPosition()
        {
            RetCodes retCode = RetCodes.Ok;
            int positionId = -1;

          
            bool editedAtLeastOnce = false;

           
                #region Planograms

            try
            {
                if (planEditor != null)
                {
                    retCode = planEditor.GetSelectedId(out positionId);
                    // An id of -1 means no row is selected. The dialog is not opened,
                    // editedAtLeastOnce stays false, and Ok is returned.
                    if (retCode == RetCodes.Ok && positionId != -1)
                    {
                        retCode = PopupManager.ShowEditPosition(this.ParentForm, planEditor.PlanogramId, positionId, out editedAtLeastOnce);
                    }
                    // The row is refreshed only when the dialog reports at least one edit. A
                    // dialog closed without changes leaves the grid as it was.
                    if (retCode == RetCodes.Ok && editedAtLeastOnce)
                    {
                        retCode = planEditor.UpdateRow(positionId, editedAtLeastOnce);
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.OperationCancelled:
                case RetCodes.FailButMessageAlreadyShown:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_EditPosition"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return retCode;

#endregion
           
        }
        #endregion

        #region Export Package Sending

        /// <summary>
        /// Publish package on network
        /// </summary>
        /// <returns></returns>
        public RetCodes ExportPackageToNetwork(string pSpecificExport)
        {
            // Opens the export review popup, with the key choosing the group filter. The
            // send-planograms key limits it to the Planograms group. The send-all key and any
            // other string pass null for the group.
            RetCodes retCode = RetCodes.Ok;

            try
            {
                // Starts with no messages. The wrappers show errorMessages when this method
                // returns a code that is not quiet.
                errorMessages = null;
                switch (pSpecificExport)
                {
                    #region Toolbar Virtual
                    // Key sent by the send-planograms toolbar and context handlers.
                    case "cmdName_PlanogramSendPlanograms":
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.Planograms);
                        break;
                    #endregion

                    #region Menu
                    
                    case "cmdName_SendAllEdited":
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, null);
                        break;

                    #endregion

                    default:
                        retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, null);
                        break;
                }
                
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Publish package on network
        /// </summary>
        /// <returns></returns>
        private RetCodes ExportPackageToNetwork()
        {
            // Network export with a save check first. An unedited package goes straight on. An
            // edited one asks No/Yes/Cancel, and with Yes only Ok or SaveUnnecessary from
            // SavePackage lets it continue. When allowed, the type of every visible review group
            // of the package is collected and passed to the review popup. Example: three visible
            // groups give a three-item list in the same order.
            RetCodes retCode = RetCodes.Fail;
            List<ReviewManager.ReviewGroupType> groups = null;
            DialogResult savePopupChoice = DialogResult.None;

            try
            {
                // Feeding and timing are suspended before any prompt or popup opens.
                GigaTouchGlobal.SuspendeFeeding();
                GigaTouchGlobal.SuspendeTiming();
                if (GigaTouchGlobal.CurrentPackage.CheckIfEdited() == false)
                    retCode = RetCodes.Allow;
                else
                    retCode = RetCodes.Deny;

                if (retCode == RetCodes.Deny)
                {
                    retCode = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("DatabaseEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExport") + "?", PopupButtons.NoYesCancel, out savePopupChoice);
                    if (retCode == RetCodes.Ok)
                    {
                        switch (savePopupChoice)
                        {
                            case DialogResult.Yes:
                                retCode = SavePackage();
                                if (retCode == RetCodes.Ok || retCode == RetCodes.SaveUnnecessary)
                                {
                                    retCode = RetCodes.Allow;
                                    break;
                                }
                                else
                                {
                                    // SavePackage has already shown failures it returns as
                                    // FailButTraced, so lines are added only for other codes. In
                                    // either case the export is denied.
                                    if (retCode != RetCodes.FailButTraced)
                                    {
                                        errorMessages = new List<string>();
                                        errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine);
                                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                                    }
                                }
                                retCode = RetCodes.Deny;
                                break;
                            case DialogResult.No:
                                if (retCode == RetCodes.Ok)
                                    retCode = RetCodes.Allow;
                                break;
                            case DialogResult.Cancel:
                                retCode = RetCodes.Deny;
                                break;
                        }
                    }
                    else
                    {
                        if (retCode != RetCodes.FailButTraced)
                        {
                            errorMessages = new List<string>();
                            errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine);
                            errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                            errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                        }
                        retCode = RetCodes.Deny;
                    }
                }
                if (retCode == RetCodes.Ok || retCode == RetCodes.Allow)
                {
                    // Groups are listed in VisibleGroups order, one entry per visible group.
                    groups = new List<ReviewManager.ReviewGroupType>();
                    for (int i = 0; i < GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups.Count; i++)
                        groups.Add(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Type);
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, groups, null);   
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // Failures other than Deny only append lines to errorMessages. Nothing is shown here,
            // and displaying them is left to the caller.
            switch (retCode)
            {
                case RetCodes.Ok:
                case RetCodes.FailButTraced:
                case RetCodes.OperationCancelled:
                    //Quit (Single errors have already been notified))
                    break;
                default: /*SHOW ERROR MESSAGES*/
                    //Show error messages (errors have not been notified yet))
                    if (retCode != RetCodes.Deny)
                    {
                        if (errorMessages == null)
                            errorMessages = new List<string>();
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    }
                    break;
            }
            GigaTouchGlobal.EndWaiting();
            return retCode;
        }

        #region Planogram Send

        /// <summary>
        /// Send-all entry. Its result code is discarded, so no error popup is shown from here.
        /// </summary>
        public void SendEdited_Toolbar(object sender, EventArgs e)
        {
            ExportPackageToNetwork("cmdName_SendAllEdited");
        }

        /// <summary>
        /// Context version of the send-all entry. It also discards the result.
        /// </summary>
        public void SendEdited_Context(object sender, EventArgs e)
        {
            ExportPackageToNetwork("cmdName_SendAllEdited");
        }

        /// <summary>
        /// Sends only the planograms group through the review popup. It shows errorMessages under
        /// the send caption for codes outside the three quiet ones.
        /// </summary>
        public void SendPlanograms_Toolbar(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                if (retCode == RetCodes.Ok)
                    retCode = ExportPackageToNetwork("cmdName_PlanogramSendPlanograms");
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramSendPlanograms"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Registered in InitCommands as the context handler of cmdName_PlanogramSendPlanograms.
        /// This is the item CreateContextMenu places in the planogram context menu.
        /// </summary>
        public void SendPlanograms_Context(object sender, EventArgs e)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                if (retCode == RetCodes.Ok)
                    retCode = ExportPackageToNetwork("cmdName_PlanogramSendPlanograms");
                switch (retCode)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        //Quit (Single errors have already been notified))
                        break;
                    default: /*SHOW ERROR MESSAGES*/
                        //Show error messages (errors have not been notified yet))
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlanogramSendPlanograms"), errorMessages, true);
                        retCode = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion
        #endregion

        #endregion

        #region Row selection
        /// <summary>
        /// Recomputes tool states on a row selection while the planogram tab is selected, so the
        /// edit-position tool follows SetSpecialCommandsEnabled.
        /// </summary>
        private void planEditor_RowSelected(object sender, EditorRowSelectedEventArgs e)
        {
            try
            {
                if (selectedTabKey == "tabName_Planograms")
                    ChooseToolbar(EditorType.Planograms);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

        #region Save functions
        /// <summary>
        /// Writes the editor's planograms to the database, then the database's planogram data to
        /// file. The file step runs only after Ok. When the last step that ran returns Ok or
        /// SaveUnnecessary, the editor's edited flag is cleared and Ok is returned. Example: if the
        /// database step returns SaveUnnecessary, the file step is skipped and Ok is still
        /// returned.
        /// </summary>
        private RetCodes SavePlanograms()
        {
            bool exceptionMessageAlreadyShown = false;
            RetCodes retCode = RetCodes.Ok;
            try
            {
                if (planEditor != null)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("CheckingPlanograms") + "..", false, out exceptionMessageAlreadyShown);
                    retCode = planEditor.SavePlanogramsToDatabase();
                    if (retCode == RetCodes.Ok)
                        retCode = GigaTouchGlobal.CurrentPackage.Database.SavePlanogramsOnFile(true);
                    // SaveUnnecessary is folded into Ok here, so callers such as SavePackage
                    // continue as after a real save.
                    if (retCode == RetCodes.Ok || retCode == RetCodes.SaveUnnecessary)
                    {
                        planEditor.SetEdited(false);
                        retCode = RetCodes.Ok;
                    }
                    // The waiting popup is closed here unless BeginWaiting reported that an
                    // exception message was already shown.
                    if (exceptionMessageAlreadyShown == false)
                        GigaTouchGlobal.EndWaiting();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.EndWaiting();
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        #endregion

        #region Modification save management
        /// <summary>
        /// Save modification of selected editor
        /// </summary>
        /// <param name="categoryName">Selected editor</param>
        /// <returns></returns>
        private RetCodes SaveModificationOf(string categoryName)
        {
            // Chooses the save by the field selectedTabKey; its single caller passes that same
            // field as categoryName. Without a current package, or for any tab other than the
            // planogram tab, nothing is saved and Ok is returned.
            RetCodes retCode = RetCodes.Ok;

            try
            {
               if (GigaTouchGlobal.CurrentPackage != null)
                 {
                    switch (selectedTabKey)
                    {
                       
                        case "tabName_Planograms":
                            retCode = SavePlanograms();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        #endregion
        /// <summary>
        /// Sets edit-position enabled exactly when the planogram editor is loaded and its planogram
        /// is not read-only. For other editor types, or with no editor, the command's flag keeps
        /// its previous value.
        /// </summary>
        private void SetSpecialCommandsEnabled(EditorType pEditorType)
        {
           if (pEditorType == EditorType.Planograms && planEditor != null)
                 commands.SetCommandEnabled("cmdName_EditPosition", planEditor.IsPlanogramReadOnly == false);
        }

        
       
    }
}
