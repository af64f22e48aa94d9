/*
 * Hosts the playlist editor of the current package inside a ribbon form and routes each user
 * action to it. Init builds a command table, then a ribbon whose tools carry the same command
 * names as keys. Selecting the playlists tab creates an editorPlaylists once and reuses it after
 * that. Ribbon clicks, combo close-ups and context-menu items reach Toolbar or Context handlers;
 * those with a body call a private action that talks to the editor and shows a popup for any code
 * not already reported. Saving, exporting and sending go through SavePlaylists, which writes the
 * editor's rows into the package MMI and its file, while closing asks about saving before handing
 * the form back to the main window. The paths share state through fields such as pllEditor,
 * commands, errorMessages and the initializing flag.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Diagnostics;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;

using Infragistics.Documents.Excel;

using GigaTouch;
using GigaTouch.ReviewPanel;

using GigaTouch.Localization;
using GigaTouch.GTGlobal;
using GigaTouch.Package;
using GigaTouch.GigaTouchEventArgs;


using GigaTouch.XmlConversion;

namespace GigaTouch.Editors
{
    using static GigaTouchGlobal;

    public partial class frmPlaylistEdit : GigaTouch.Editors.frmGenericEdit
    {
        /// <summary>
        /// Created on the first selection of the playlists tab and reused after that. It is null
        /// before then and after a failed editor Init, which is why most actions check it first.
        /// </summary>
        private editorPlaylists pllEditor = null;
        /// <summary>
        /// Keyed by command name. The same name is the ribbon tool key and the localization key
        /// used for popup titles, so renaming a command means renaming it in every one of these
        /// places.
        /// </summary>
        private Commands commands = null;

        /// <summary>
        /// Export selection handed to ExportPackageToFileSystem; Init sets only its playlist flag.
        /// </summary>
        private SubPackages subPackages = null;
        /// <summary>
        /// Set by ChooseDefaultLanguage when a new default is stored. SavePackage writes the
        /// language globals only while it is true, then clears it.
        /// </summary>
        private bool defaultLanguageEdited;

        /// <summary>
        /// Only the designer setup runs here. commands, subPackages and the ribbon tools stay null
        /// or empty until Init, and the ribbon, menu and tab handlers all index commands, so Init
        /// has to run before the form takes any user input.
        /// </summary>
        public frmPlaylistEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The finalizer body is empty and releases nothing. The editor and the context menu are
        /// disposed in ClosePackage, on the path that hands the form back to the main window.
        /// </summary>
        ~frmPlaylistEdit()
        {
        }

        /// <summary>
        /// Each step runs only if every earlier step returned Ok, so the first failing code is the
        /// one returned.
        /// </summary>
        public RetCodes Init(bool pDeleteFolderOnClose, DataSet pCollectionDataSet)
        {
            RetCodes lRet = RetCodes.Ok;
            // While true, the toolbar click, close-up and tab-selected handlers ignore events
            // raised while the ribbon is being built.
            initializing = true;
            // Cleared at every Init. SavePackageAs sets it again when the package browser returns
            // an edited tree for a target folder that does not exist yet, so after Init it
            // reflects only changes made since then.
            collectionEdited = false;
            // Every step below runs inside one try. An exception from any step is logged through
            // WriteException and its code becomes lRet, so the remaining steps are skipped, while
            // the flag resets and ResumeLayout after the catch still run.
            try
            {
                // Only the playlist part is selected. This is the set ExportPackageToFileSystem
                // receives for folder and bin exports.
                subPackages = new SubPackages(false);
                subPackages.Playlist = true;

                //baseInit initializes variables, progress bars, tool tips and panels inside the base form.
                lRet = baseInit(pDeleteFolderOnClose, pCollectionDataSet);
                
                if (lRet == RetCodes.Ok)
                {
                    // InitCommands must run before InitToolbarMenu. The ribbon tools are created
                    // from the commands collection, and every AddTool call there needs a tool
                    // created from a command.
                    lRet = InitCommands();
                }
                // Builds the ribbon from commands. An exception inside it, such as a group lookup
                // on a playlists tab that was never added, is caught there and returned as a code.
                // InitContextMenu and InitMessages are then skipped, and no tab is selected below.
                if (lRet == RetCodes.Ok)
                {
                    lRet = InitToolbarMenu();
                }
                if (lRet == RetCodes.Ok)
                {
                    // Only the base part of the context menu is set up here. The item list depends
                    // on the right-clicked row, so ChooseContextMenu rebuilds it on every right
                    // click instead of once at start.
                    lRet = InitContextMenu();
                }
                if (lRet == RetCodes.Ok)
                {
                    // Runs last, once the ribbon and menu exist. It calls the base message setup
                    // and then InitToolbarTextes, and returns the first code that is not Ok.
                    lRet = InitMessages();
                }

                if (lRet == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Written only when every step above returned Ok. After a failure the log
                    // holds, at most, the exception entry written by WriteException.
                    GigaTouchGlobal.WriteLog("Playlist Editor opened: " + Text);
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            // Must be reset before the tab selection below, because the tab-selected handler does
            // nothing while initializing is true. It is reset whatever lRet is.
            initializing = false;
            // Set on every path, unlike the tab selection just below, which runs only when lRet is
            // Ok.
            justInitialized = true;
            if (lRet == RetCodes.Ok)
            {
                // Clearing the selection first makes the next assignment a real change, so
                // AfterRibbonTabSelected fires and loads the editor even when this tab was already
                // selected.
                ultraToolbarsManager1.Ribbon.SelectedTab = null;
                ultraToolbarsManager1.Ribbon.SelectedTab = ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"];
            }
            // Placed after the try and catch, so it runs whether Init succeeded, returned a
            // failing code or caught an exception.
            ResumeLayout();
            return lRet;
        }

        //Commands are the operations connected to buttons (tool)..
        private RetCodes InitCommands()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // Each call builds a fresh table. Calling InitCommands again therefore discards
                // every Visible and Enabled change that SetSpecialCommandsEnabled has made to the
                // old commands, and any tools already on the ribbon still carry the old state
                // until ChooseToolbar runs.
                commands = new GTGlobal.Commands();

                // Each entry repeats the name as both dictionary key and structure name, then
                // gives the icon, the starting visibility and a pair of handlers, one from each
                // family: the _ContextMenu or _Context methods and the _Toolbar methods.
                commands.Add("cmdName_About", new CommandStructure("cmdName_About", Icon_cmdAbout, true, cmdShowAbout_ContextMenu, cmdShowAbout_Toolbar));

                // Export works on the whole package, whatever row is selected. ExportPackage
                // offers folder and bin destinations, plus a network destination for networked
                // projects.
                commands.Add("cmdName_Export", new CommandStructure("cmdName_Export", Icon_cmdExport, true, cmdExportPackage_ContextMenu, cmdExportPackage_Toolbar));

                // Save and Save As share most of their work. SavePackageAs copies and moves the
                // package first, then calls SavePackage for the actual write, so both end with the
                // same steps and the same error report.
                commands.Add("cmdName_PackageSave", new CommandStructure("cmdName_PackageSave", Icon_cmdSave, true, cmdSavePackage_ContextMenu, cmdSavePackage_Toolbar));
                commands.Add("cmdName_PackageSaveAs", new CommandStructure("cmdName_PackageSaveAs", Icon_cmdSaveAs, true, cmdSavePackageAs_ContextMenu, cmdSavePackageAs_Toolbar));
                // Close runs ClosePackage. That may ask whether to save, then closes the previews
                // and hands the form back to the main window.
                commands.Add("cmdName_PackageClose", new CommandStructure("cmdName_PackageClose", Icon_cmdClose, true, cmdClose_ContextMenu, cmdClose_Toolbar));

                commands.Add("cmdName_ShowHelp", new CommandStructure("cmdName_ShowHelp", Icon_cmdShowHelp, true, cmdShowHelp_ContextMenu, cmdShowHelp_Toolbar));
                // The language command opens the language choice popup. It changes the current
                // language at once and the default language only when the popup's flag comes back
                // true; the globals file is written later, by the next SavePackage.
                commands.Add("cmdName_VisualizationLanguage", new CommandStructure("cmdName_VisualizationLanguage", Icon_cmdVisualizationLanguage, true, cmdChooseDefaultLanguage_ContextMenu, cmdChooseDefaultLanguage_Toolbar));

                // SendAll queues all four playlist types and SendEdited only the types that need
                // both saving and sending. Both go through SendPlaylists, which saves the editor's
                // playlists before anything is sent.
                commands.Add("cmdName_Playlist_SendAll", new CommandStructure("cmdName_Playlist_SendAll", Icon_cmdPlaylist_SendAll, true, SendAllPlaylists_Context, SendAllPlaylists_Toolbar));
                commands.Add("cmdName_Playlist_SendEdited", new CommandStructure("cmdName_Playlist_SendEdited", Icon_cmdPlaylist_SendEdited, true, SendEditedPlaylists_Context, SendEditedPlaylists_Toolbar));
                // The send commands start visible, but SetSpecialCommandsEnabled then shows only
                // the one that matches the shown playlist type.
                commands.Add("cmdName_Playlist_SendStandby", new CommandStructure("cmdName_Playlist_SendStandby", Icon_cmdPlaylist_SendStandby, true, SendStandbyPlaylist_Context, SendStandbyPlaylist_Toolbar));
                // The four per-type send commands match the editor's four playlist types, Standby,
                // Disabled, Rotation and Direct. SetSpecialCommandsEnabled uses that match to show
                // one of them at a time.
                commands.Add("cmdName_Playlist_SendDisabled", new CommandStructure("cmdName_Playlist_SendDisabled", Icon_cmdPlaylist_SendDisabled, true, SendDisabledPlaylist_Context, SendDisabledPlaylist_Toolbar));
                commands.Add("cmdName_Playlist_SendDispensingRotation", new CommandStructure("cmdName_Playlist_SendDispensingRotation", Icon_cmdPlaylist_SendRotation, true, SendRotationPlaylist_Context, SendRotationPlaylist_Toolbar));
                commands.Add("cmdName_Playlist_SendDispensingDirect", new CommandStructure("cmdName_Playlist_SendDispensingDirect", Icon_cmdPlaylist_SendDirect, true, SendDirectPlaylist_Context, SendDirectPlaylist_Toolbar));
                // Its enabled state is copied from pllEditor.CanAddStep whenever the toolbar or
                // the context menu is rebuilt. A refused add, such as PlaylistStepLimitReached,
                // comes back as a code and is reported by Playlist_AddStep.
                commands.Add("cmdName_Playlist_AddStep", new CommandStructure("cmdName_Playlist_AddStep", Icon_cmdPlaylist_AddStep, true, Playlist_AddStep_Context, Playlist_AddStep_Toolbar));
                // Visible only in International playlist management mode.
                // SetSpecialCommandsEnabled recomputes this flag on every toolbar or context-menu
                // refresh.
                commands.Add("cmdName_Playlist_AddLanguageStep", new CommandStructure("cmdName_Playlist_AddLanguageStep", Icon_cmdPlaylist_AddLanguageStep, GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == PlaylistManagementMode.International, Playlist_AddLanguageStep_Context, Playlist_AddLanguageStep_Toolbar));

                // Play, Pause and Stop act on the editor's preview. This form keeps no playing
                // state of its own, and CloseAnimations closes the preview before a save or a
                // close.
                commands.Add("cmdName_Playlist_Play", new CommandStructure("cmdName_Playlist_Play", Icon_cmdPlaylist_Play, true, Playlist_Play_Context, Playlist_Play_Toolbar));
                // Check button with the same icon for both states and the same handlers for check
                // and uncheck. Playlist_Pause therefore runs on every click and reads the Checked
                // state itself.
                commands.Add("cmdName_Playlist_Pause", new CommandStructure("cmdName_Playlist_Pause", Icon_chkPlaylist_Pause, Icon_chkPlaylist_Pause, true, false, Playlist_Pause_Context, Playlist_Pause_Toolbar, Playlist_Pause_Context, Playlist_Pause_Toolbar));
                commands.Add("cmdName_Playlist_Stop", new CommandStructure("cmdName_Playlist_Stop", Icon_cmdPlaylist_Stop, true, Playlist_Stop_Context, Playlist_Stop_Toolbar));
                // Combo box command that preselects the package's default language among
                // LanguageValues. InitToolbarMenu matches this id against each item's DataValue.
                commands.Add("cmdName_Playlist_SetLanguage", new CommandStructure("cmdName_Playlist_SetLanguage", Icon_cmdPlaylist_SetLanguage, GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == PlaylistManagementMode.International, GigaTouchGlobal.CurrentPackage.DefaultLanguageId, GigaTouchGlobal.CurrentPackage.LanguageValues, Playlist_SetLanguage_Context, Playlist_SetLanguage_Toolbar));

                // Clear is placed only in the ribbon's edit group. CreateContextMenu never lists
                // it, so a right click cannot reach it.
                commands.Add("cmdName_Playlist_Clear", new CommandStructure("cmdName_Playlist_Clear", Icon_cmdPlaylist_Clear, true, Playlist_Clear_Context, Playlist_Clear_Toolbar));
                // The step commands have two entry points. The ribbon versions act on the step
                // selected in the editor, while the context versions act on the row stored in
                // lastContextedElement by the last right click.
                commands.Add("cmdName_PlaylistStep_Change", new CommandStructure("cmdName_PlaylistStep_Change", Icon_cmdPlaylistStep_Change, true, PlaylistStep_Change_Context, PlaylistStep_Change_Toolbar));
                commands.Add("cmdName_PlaylistStep_Remove", new CommandStructure("cmdName_PlaylistStep_Remove", Icon_cmdPlaylistStep_Remove, true, PlaylistStep_Remove_Context, PlaylistStep_Remove_Toolbar));
                commands.Add("cmdName_PlaylistStep_MoveUp", new CommandStructure("cmdName_PlaylistStep_MoveUp", Icon_cmdPlaylistStep_MoveUp, true, PlaylistStep_MoveUp_Context, PlaylistStep_MoveUp_Toolbar));
                commands.Add("cmdName_PlaylistStep_MoveDown", new CommandStructure("cmdName_PlaylistStep_MoveDown", Icon_cmdPlaylistStep_MoveDown, true, PlaylistStep_MoveDown_Context, PlaylistStep_MoveDown_Toolbar));

            }
            catch (Exception ex)
            {
                // A throw partway through leaves only the commands added so far in the table. Init
                // builds the ribbon only when the code returned here is Ok.
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        //Messages regard notifications.
        private RetCodes InitMessages()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The base messages come first, and InitToolbarTextes runs only if they returned
                // Ok.
                lRet = baseInitMessages();
                if (lRet == RetCodes.Ok)
                {
                    lRet = InitToolbarTextes();
                }

            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        //Context menu is the white contextual list visible right-clicking on a row.
        public RetCodes InitContextMenu()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                lRet = baseInitContextMenu();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// The menu object is kept and emptied rather than recreated, so one instance serves every
        /// right click until ClosePackage disposes it.
        /// </summary>
        private RetCodes ChooseContextMenu(editorPlaylists.PlaylistType pPlaylistType)
        {
            RetCodes lRet = RetCodes.Ok;
            List<CustomContextItem> lContextCommands = null;
            try
            {
                if (contextMenu == null)
                {
                    contextMenu = new CustomContextMenu();
                }
                else
                {
                    contextMenu.ClearItems();
                }
                // The items are built before the header is set. If building fails, the menu stays
                // emptied, and EditorRow_RightClick does not show it because the code is not Ok.
                lRet = CreateContextMenu(pPlaylistType, out lContextCommands);
                if (lRet == RetCodes.Ok)
                {
                    // The header always shows the playlists editor's description and icon,
                    // whatever kind of row was clicked.
                    lRet = contextMenu.SetContextType(GetEditorDescriptionKey(EditorType.Playlists), GetEditorIcon(EditorType.Playlists));
                }
                if (lRet == RetCodes.Ok)
                {
                    lRet = contextMenu.AddItems(lContextCommands);
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        //Choose actions to visualize in the context menu (different for each editor)..
        private RetCodes CreateContextMenu(editorPlaylists.PlaylistType pPlaylistType, out List<CustomContextItem> contextCommands)
        {
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " InitContextMenu");
            RetCodes lRet = RetCodes.Ok;
            string lCmdName = "";
            CustomContextItem lItem = null;
            // The out list starts as null, so a throw before the list is created hands back null.
            // ChooseContextMenu calls AddItems only when the returned code is Ok, so that null is
            // never passed on.
            contextCommands = null;
            try
            {
                if (lRet == RetCodes.Ok)
                {
                        // Visibility and enabled flags are refreshed for the right-clicked row's
                        // playlist type before any item is built, because CreateContextItem copies
                        // those flags when it creates an item.
                        SetSpecialCommandsEnabled(pPlaylistType);
                        // A fresh list on every call. The menu receives it through AddItems after
                        // ClearItems has emptied it, so items from an earlier click are never
                        // kept.
                        contextCommands = new List<CustomContextItem>();

                        // Items appear in the menu in the order they are added here. Hidden
                        // commands and names missing from commands come back as null and are left
                        // out.
                        lCmdName = "cmdName_Playlist_AddStep";
                        // Step editing items come first, in the order add, change, remove, move up
                        // and move down, followed by the send items.
                        lItem = CreateContextItem(lCmdName);
                        if (lItem != null) { contextCommands.Add(lItem); }

                        lCmdName = "cmdName_PlaylistStep_Change";
                        lItem = CreateContextItem(lCmdName);
                        if (lItem != null) { contextCommands.Add(lItem); }

                        lCmdName = "cmdName_PlaylistStep_Remove";
                        lItem = CreateContextItem(lCmdName);
                        if (lItem != null) { contextCommands.Add(lItem); }

                        lCmdName = "cmdName_PlaylistStep_MoveUp";
                        lItem = CreateContextItem(lCmdName);
                        if (lItem != null) { contextCommands.Add(lItem); }

                        lCmdName = "cmdName_PlaylistStep_MoveDown";
                        lItem = CreateContextItem(lCmdName);
                        if (lItem != null) { contextCommands.Add(lItem); }

                        // Of the four per-type send items, only the one for the clicked row's type
                        // is built. SetSpecialCommandsEnabled has just hidden the other three, and
                        // CreateContextItem skips hidden commands. A row of type None gets none of
                        // the four.
                        lCmdName = "cmdName_Playlist_SendStandby";
                        lItem = CreateContextItem(lCmdName);
                        if (lItem != null) { contextCommands.Add(lItem); }

                        lCmdName = "cmdName_Playlist_SendDisabled";
                        lItem = CreateContextItem(lCmdName);
                        if (lItem != null) { contextCommands.Add(lItem); }

                        lCmdName = "cmdName_Playlist_SendDispensingRotation";
                        lItem = CreateContextItem(lCmdName);
                        if (lItem != null) { contextCommands.Add(lItem); }

                        lCmdName = "cmdName_Playlist_SendDispensingDirect";
                        lItem = CreateContextItem(lCmdName);
                        if (lItem != null) { contextCommands.Add(lItem); }

                        // Nothing in this form hides SendEdited or SendAll, so unless their item
                        // fails to initialise, these two end every menu, after the row's own send
                        // item.
                        lCmdName = "cmdName_Playlist_SendEdited";
                        lItem = CreateContextItem(lCmdName);
                        if (lItem != null) { contextCommands.Add(lItem); }

                        lCmdName = "cmdName_Playlist_SendAll";
                        lItem = CreateContextItem(lCmdName);
                        if (lItem != null) { contextCommands.Add(lItem); }
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// Returns null when the name is not in commands, when the command is hidden, or when the
        /// item fails to initialise. The enabled state is copied once, so the item does not follow
        /// later changes to the command.
        /// </summary>
        private CustomContextItem CreateContextItem(string pCmdName)
        {
            CustomContextItem lItem = null;
            try
            {
                if (commands.ContainsKey(pCmdName))
                {
                    if (commands[pCmdName].Visible)
                    {
                        lItem = new CustomContextItem();
                        // The item is bound to this menu and to the command's context handler,
                        // with the command's icon and no keyboard shortcut. A failed InitAsCommand
                        // drops the item instead of adding one that is half set up.
                        if (lItem.InitAsCommand(contextMenu, pCmdName, commands[pCmdName].ContextEventHandler, Shortcut.None, commands[pCmdName].Icon) == RetCodes.Ok)
                        {
                            lItem.Enabled = commands[pCmdName].Enabled;
                        }
                        else
                        {
                            lItem = null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A throw while one item is built is logged and gives null. That item is simply
                // left out, and the rest of the menu is still built.
                GigaTouchGlobal.WriteException(ex);
            }
            return lItem;
        }
        
        //Init toolbar menu..
        private RetCodes InitToolbarMenu()
        {
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " InitToolbarMenu");
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The base setup runs first, but the tabs and tools it may add are cleared right
                // after, so only its other effects remain.
                lRet = baseInitToolbarMenu();
                if (lRet == RetCodes.Ok)
                {
                    RibbonTab lTab = null;
                    RibbonGroup lGroup = null;
                    ButtonTool lButtonTool = null;
                    ComboBoxTool lComboTool = null;
                    StateButtonTool lStateButtonTool = null;

                    // Removes whatever the base initialisation put on the ribbon. From here on,
                    // every tool comes from commands.
                    ultraToolbarsManager1.Ribbon.Tabs.Clear();
                    ultraToolbarsManager1.Tools.Clear();

                    // This key is also the one that Init selects, that AfterRibbonTabSelected
                    // compares against and that GetEditorFromTabKey accepts. Renaming the tab
                    // means changing all of them together.
                    lTab = new RibbonTab("tabName_Playlists");

                    // The tab is added only when the package has playlists.
                    if (GigaTouchGlobal.CurrentPackage.MMI.HasPlaylists)
                    {
                        ultraToolbarsManager1.Ribbon.Tabs.Add(lTab);
                    }

                    //tab "Playlists" Group..
                    lGroup = new RibbonGroup("tabName_PlaylistsgrpName_EditedPackage");
                    lGroup.PreferredToolSize = RibbonToolSize.Large;
                    if (GigaTouchGlobal.CurrentPackage.MMI.HasPlaylists)
                    {
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups.Add(lGroup);
                    }

                    //tab "Playlists" Group..
                    lGroup = new RibbonGroup("tabName_PlaylistsgrpName_Language");
                    lGroup.PreferredToolSize = RibbonToolSize.Large;
                    // This and the lookups below index the tab by key and assume it was added
                    // above.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups.Add(lGroup);

                    //tab "Playlists" Group..
                    lGroup = new RibbonGroup("grpName_Playlists_Simulation");
                    lGroup.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups.Add(lGroup);

                    //tab "Playlists" Group..
                    lGroup = new RibbonGroup("grpName_Playlists_Edit");
                    lGroup.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups.Add(lGroup);
                    
                    // Each command becomes one tool whose key is the command name. The AddTool
                    // calls below look tools up by that key, so a key with no matching command
                    // cannot be placed in a group.
                    if (commands != null)
                    {
                        // Tools are created in the order the table enumerates its values. Where
                        // each tool appears is decided only by the AddTool calls further down.
                        foreach (CommandStructure lCmd in commands.Values)
                        {
                            // Only Button, CheckButton and ComboBox commands get a tool here. A
                            // command of type Option or CheckBox would get no tool, so there would
                            // be nothing under its key for an AddTool call to place.
                            switch (lCmd.Tool)
                            {
                                case CommandStructure.ToolType.Button:
                                    // Both image sizes use the command's single icon. Setting the
                                    // minimum size to Large as well keeps the ribbon from
                                    // shrinking the button when space runs short.
                                    lButtonTool = new ButtonTool(lCmd.Name);
                                    lButtonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                                    lButtonTool.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                                    lButtonTool.SharedProps.AppearancesSmall.Appearance.Image = lCmd.Icon;
                                    lButtonTool.SharedProps.AppearancesLarge.Appearance.Image = lCmd.Icon;
                                    lButtonTool.SharedProps.Visible = lCmd.Visible;

                                    ultraToolbarsManager1.Tools.Add(lButtonTool);
                                    break;
                                case CommandStructure.ToolType.CheckButton:
                                    // A state button keeps separate images for its normal and
                                    // pressed look. Its Checked state starts from the command's
                                    // InitialChecked value, so ToolClick's first reading of
                                    // Checked depends on that value.
                                    lStateButtonTool = new StateButtonTool(lCmd.Name);
                                    lStateButtonTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                                    lStateButtonTool.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                                    lStateButtonTool.SharedProps.AppearancesSmall.PressedAppearance.Image = lCmd.PressedIcon;
                                    lStateButtonTool.SharedProps.AppearancesSmall.Appearance.Image = lCmd.Icon;
                                    lStateButtonTool.SharedProps.AppearancesLarge.PressedAppearance.Image = lCmd.PressedIcon;
                                    lStateButtonTool.SharedProps.AppearancesLarge.Appearance.Image = lCmd.Icon;
                                    lStateButtonTool.SharedProps.Visible = lCmd.Visible;
                                    lStateButtonTool.Checked = lCmd.InitialChecked;

                                    ultraToolbarsManager1.Tools.Add(lStateButtonTool);
                                    break;
                                case CommandStructure.ToolType.ComboBox:
                                    // Both captions are emptied, so the tool shows only its image
                                    // and the selected item's text. The items come from the
                                    // command's ValueList, and the loop below picks the preset
                                    // entry.
                                    lComboTool = new ComboBoxTool(lCmd.Name);
                                    lComboTool.SharedProps.Caption = "";
                                    lComboTool.InstanceProps.Caption = "";
                                    lComboTool.InstanceProps.PreferredSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                                    lComboTool.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                                    lComboTool.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
                                    lComboTool.VerticalDisplayStyle = VerticalDisplayStyle.ImageAboveText;
                                    lComboTool.DropDownStyle = DropDownStyle.DropDown;
                                    lComboTool.ValueList = lCmd.ValueList;

                                    // Selects the item whose DataValue equals the preset id. For
                                    // example, items with DataValue 1, 2 and 5 and a preset id of
                                    // 5 give SelectedIndex 2. DataValue must hold a boxed int, or
                                    // the cast throws. When no item matches, nothing is selected.
                                    for (int i = 0; i < lCmd.ValueList.ValueListItems.Count; i++)
                                    {
                                        if ((int)lCmd.ValueList.ValueListItems[i].DataValue == lCmd.SelectecValueId)
                                        {
                                            lComboTool.SelectedIndex = i;
                                            break;
                                        }
                                    }

                                    lComboTool.SharedProps.Visible = lCmd.Visible;
                                    ultraToolbarsManager1.Tools.Add(lComboTool);
                                    break;
                            }
                        }
                    }

                    // A tool may sit in more than one place: cmdName_ShowHelp and
                    // cmdName_PackageClose are also added to the application menu below.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["tabName_PlaylistsgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageClose");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["tabName_PlaylistsgrpName_EditedPackage"].Tools.AddTool("cmdName_ShowHelp");

                    // Within a group, tools appear in the order of these AddTool calls, so Close
                    // and Help come before Save, Save As and Export.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["tabName_PlaylistsgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageSave");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["tabName_PlaylistsgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageSaveAs");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["tabName_PlaylistsgrpName_EditedPackage"].Tools.AddTool("cmdName_Export");

                    // The language group holds this single tool.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["tabName_PlaylistsgrpName_Language"].Tools.AddTool("cmdName_VisualizationLanguage");

                    // Playlist_Pause and Playlist_SetLanguage look their tools up in
                    // grpName_Playlists_Simulation by key, so those two tools must stay in this
                    // group.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Simulation"].Tools.AddTool("cmdName_Playlist_Play");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Simulation"].Tools.AddTool("cmdName_Playlist_Pause");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Simulation"].Tools.AddTool("cmdName_Playlist_Stop");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Simulation"].Tools.AddTool("cmdName_Playlist_SetLanguage");

                    // AddLanguageStep is placed in Standard mode too. There it stays hidden,
                    // because its command starts invisible and SetSpecialCommandsEnabled keeps it
                    // invisible unless the mode is International.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Edit"].Tools.AddTool("cmdName_Playlist_AddStep");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Edit"].Tools.AddTool("cmdName_Playlist_AddLanguageStep");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Edit"].Tools.AddTool("cmdName_PlaylistStep_Change");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Edit"].Tools.AddTool("cmdName_PlaylistStep_MoveUp");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Edit"].Tools.AddTool("cmdName_PlaylistStep_MoveDown");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Edit"].Tools.AddTool("cmdName_PlaylistStep_Remove");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Edit"].Tools.AddTool("cmdName_Playlist_Clear");


                    // About sits only in the application menu, outside every ribbon group, so
                    // ChooseToolbar never refreshes it. Help and Close also sit in a group, and
                    // tools with the same key share SharedProps, so the visibility and enabled
                    // state set on the group copies reach these entries too.
                    ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_About");
                    ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_ShowHelp");
                    ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_PackageClose");


                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }


        //Choose toolbar to display and set commands as visible or not.
        private RetCodes ChooseToolbar(editorPlaylists.PlaylistType pPlaylistType)
        {
            // Copies each command's Visible and Enabled flags onto the ribbon tools for the given
            // playlist type.
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " ChooseToolbar " + pPlaylistType.ToString());
            RetCodes lRet = RetCodes.Ok;
            try
            {

                // All groups are made visible first, because the loop below only updates tools in
                // visible groups.
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["tabName_PlaylistsgrpName_Language"].Visible = true;
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Simulation"].Visible = true;
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Edit"].Visible = true;
                ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["tabName_PlaylistsgrpName_EditedPackage"].Visible = true;

                // The per-type and per-row flags are recomputed before they are copied onto the
                // tools.
                SetSpecialCommandsEnabled(pPlaylistType);
                // Only tools inside ribbon groups are walked. Tools placed elsewhere keep the
                // state they were given when they were created.
                foreach (RibbonTab lTab in ultraToolbarsManager1.Ribbon.Tabs)
                {
                    if (lTab.Visible)
                    {
                        foreach (RibbonGroup lGroup in lTab.Groups)
                        {
                            if (lGroup.Visible)
                            {
                                // Every tool in a visible group must have a command with the same
                                // key. The lookup goes by key with no existence check.
                                foreach (ToolBase lTool in lGroup.Tools)
                                {
                                    lTool.SharedProps.Visible = commands[lTool.Key].Visible;
                                    lTool.SharedProps.Enabled = commands[lTool.Key].Enabled;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A tool key with no command, or a group key that is not on the tab, throws inside
                // the loop and is only logged here. Tools after the failing one keep their old
                // state.
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        //Toolbar actions..
        public override void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Routes a ribbon click to the command's toolbar handler. Control.Invoke calls an
            // EventHandler with this form as sender and EventArgs.Empty. The handlers return
            // nothing, so lRet changes only when an exception is caught here.
            RetCodes lRet = RetCodes.Ok;
            CommandStructure lCommand = null;

            try
            {
                if (!initializing && e.Tool != null)
                {
                    // If the indexer returns null for an unknown key, the check below skips the
                    // click. If it throws instead, the catch logs the exception, and the code it
                    // returns decides whether a popup follows.
                    lCommand = commands[e.Tool.Key];
                    if (lCommand != null)
                    {
                        switch (lCommand.Tool)
                        {
                            // Combo box selections are acted on in AfterToolCloseup, once the
                            // drop-down closes, not on click.
                            case CommandStructure.ToolType.Option:
                                // Option tools do nothing here or in AfterToolCloseup.
                                break;
                            case CommandStructure.ToolType.ComboBox:
                                break;
                            case CommandStructure.ToolType.Button:
                                Invoke(lCommand.ToolbarEventHandler);
                                break;
                            case CommandStructure.ToolType.CheckButton:
                            case CommandStructure.ToolType.CheckBox:
                                // The handler is chosen by the Checked state as read when
                                // ToolClick is raised.
                                if (((StateButtonTool)e.Tool).Checked)
                                {
                                    Invoke(lCommand.ToolbarEventHandler);
                                }
                                else
                                {
                                    Invoke(lCommand.PressedToolbarEventHandler);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            // These codes are either not errors or already reported, so no popup is shown for
            // them. Any other code shows errorMessages if a handler left some; otherwise it shows
            // a generic problem and solution built from the code.
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.Allow:
                case GigaTouchGlobal.RetCodes.Deny:
                case GigaTouchGlobal.RetCodes.SaveUnnecessary:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                case GigaTouchGlobal.RetCodes.FailButTraced:
                case GigaTouchGlobal.RetCodes.MMITooLarge:
                    break;
                default:
                    if (errorMessages == null || errorMessages.Count == 0)
                    {
                        if (errorMessages == null)
                        {
                            errorMessages = new List<string>();
                        }
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                    }
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                    lRet = RetCodes.FailButMessageAlreadyShown;
                    // Emptied after the popup, so the next command starts from no messages and
                    // does not show these lines again.
                    errorMessages = null;
                    break;
            }
        }

        public override void ultraToolbarsManager1_AfterRibbonTabSelected(object sender, RibbonTabEventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // If clearing the selection in Init raises this event with no tab, it is ignored
                // here, so only the assignment that follows saves and loads.
                if (!initializing && e.Tab != null)
                {
                    // The tab being left is saved before the switch. If that save fails, the old
                    // editor stays in place and selectedTabKey keeps its old value.
                    lRet = SaveModificationOf(selectedTabKey);
                    if (lRet == RetCodes.Ok)
                    {
                        // RemoveEditor must run with the old key, so selectedTabKey is updated
                        // only after it.
                        RemoveEditor(selectedTabKey);

                        selectedTabKey = e.Tab.Key;
                        string lSelectedKey = e.Tab.Key;

                        //Choose which subform to edit..
                        
                        if (lSelectedKey == "tabName_Playlists")
                        {
                            // The editor is created only once. Later selections just show its
                            // current playlist again.
                            if (pllEditor == null)
                            {
                                lRet = LoadPlaylistsEditor();
                            }
                            else
                            {
                                // The parameterless overload leaves the choice of playlist to the
                                // editor. The first-present-type choice in LoadPlaylistsEditor
                                // happens only when the editor is created.
                                lRet = pllEditor.ShowPlaylist();
                            }
                            
                            if (lRet == RetCodes.Ok)
                            {
                                // Memory maps are set and the editor is added on every successful
                                // selection, whether the editor was just created or shown again.
                                // AddEditor's code becomes the result, so a failure there reaches
                                // the popup at the end.
                                if (lRet == RetCodes.Ok)
                                {
                                    //Set memory maps..
                                    pllEditor.InitMemoryMaps();
                                }

                                //Add editor to the form..
                                lRet = AddEditor(pllEditor);
                                shownEditor = EditorType.Playlists;
                            }
                        }

                        // Runs after every successful save of the tab being left, even when the
                        // new tab's editor failed to load.
                        GigaTouchGlobal.PerformMemoryOptimization();
                    }

                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            // Any failure, including a failed save of the previous tab, is shown with the tab key
            // as its title.
            if (lRet != RetCodes.Ok)
            {
                // Unlike ToolClick, lines already in errorMessages are kept here, and the problem
                // and solution lines are appended after them.
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tab.Key), errorMessages, true);
                lRet = RetCodes.FailButMessageAlreadyShown;
                errorMessages = null;
            }
        }

        /// <summary>
        /// Combo box tools act here, after the drop-down closes, so the handler reads the final
        /// selection. All other tool types act in ToolClick.
        /// </summary>
        public override void ultraToolbarsManager1_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            CommandStructure lCommand = null;

            try
            {
                if (!initializing && e.Tool != null)
                {
                    lCommand = commands[e.Tool.Key];
                    if (lCommand != null)
                    {
                        switch (lCommand.Tool)
                        {
                            case CommandStructure.ToolType.Button:
                            case CommandStructure.ToolType.CheckButton:
                            case CommandStructure.ToolType.CheckBox:
                            case CommandStructure.ToolType.Option:
                                break;
                            case CommandStructure.ToolType.ComboBox:
                                // For the language combo this runs Playlist_SetLanguage_Toolbar,
                                // which reads the tool's selected item at this point, after the
                                // drop-down has closed.
                                Invoke(lCommand.ToolbarEventHandler);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }

            // Same quiet codes and message build as ToolClick; the popup title is the combo tool's
            // key, localized.
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.Allow:
                case GigaTouchGlobal.RetCodes.Deny:
                case GigaTouchGlobal.RetCodes.SaveUnnecessary:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                case GigaTouchGlobal.RetCodes.FailButTraced:
                case GigaTouchGlobal.RetCodes.MMITooLarge:
                    break;
                default:
                    if (errorMessages == null || errorMessages.Count == 0)
                    {
                        if (errorMessages == null)
                        {
                            errorMessages = new List<string>();
                        }
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                    }
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                    lRet = RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        //Load the playlists editor..
        private RetCodes LoadPlaylistsEditor()
        {
            RetCodes lRet = RetCodes.Ok;
            // A new editor is built on each call. The only caller reaches this while pllEditor is
            // null, so no earlier instance is replaced or left subscribed.
            pllEditor = new editorPlaylists();
            // Handlers are attached before Init, so events raised during initialisation already
            // reach this form.
            pllEditor.EditorObjectValueChanged += new EventHandler<EditorObjectValueChangedEventArgs>(EditorObjectValueChanged);
            pllEditor.EditorRowRightClick += new EventHandler<EditorRowRightClickedEventArgs>(EditorRow_RightClick);
            pllEditor.RowSelected += new EventHandler<EditorRowSelectedEventArgs>(pllEditor_RowSelected);

            // The editor starts in the package's default language.
            lRet = pllEditor.Init(GigaTouchGlobal.CurrentPackage.DefaultLanguageId);
            if (lRet != RetCodes.Ok)
            {
                // Leaving pllEditor null makes the next tab selection try to create the editor
                // again.
                pllEditor = null; //if the editor could not initialize..
            }
            else
            {
                // Fill docking makes the editor take the whole area it is placed in, once
                // AddEditor puts it on the form.
                pllEditor.Dock = DockStyle.Fill;

                //Select the first present type of playlist..
                initializing = true;
                // Shows the first playlist type present, in the order Direct, Standby, Disabled,
                // Rotation. When none is present, no playlist is shown and Ok is returned.
                // initializing is held true meanwhile, so this form's toolbar handlers ignore
                // events raised by the switch.
                if (GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_DispensingDirect)
                {
                    lRet = pllEditor.ShowPlaylist(editorPlaylists.PlaylistType.Direct);
                }
                else if (GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Standby)
                {
                    lRet = pllEditor.ShowPlaylist(editorPlaylists.PlaylistType.Standby);
                }
                else if (GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Disabled)
                {
                    lRet = pllEditor.ShowPlaylist(editorPlaylists.PlaylistType.Disabled);
                }
                else if (GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_DispensingRotation)
                {
                    lRet = pllEditor.ShowPlaylist(editorPlaylists.PlaylistType.Rotation);
                }
                // Restoring false matches the state on entry, because AfterRibbonTabSelected, the
                // only caller, does nothing while initializing is true.
                initializing = false;
            }
            return lRet;
        }

        /// <summary>
        /// Only the playlists tab has an editor. Any other key, and that tab before the editor
        /// exists, gives null.
        /// </summary>
        public override editorGeneric GetEditorFromTabKey(String tabKey)
        {
            editorGeneric lResult = null;
            
            // A null key passes this test and fails the next one, so it also gives null.
            if (tabKey != "")
            {
                if (tabKey == "tabName_Playlists")
                {
                    lResult = pllEditor;
                }
            }
            return lResult;
        }

        //EDITOR CONTEXT MENU EVENTS

        //Right click on Editor object..
        public override void EditorRow_RightClick(object sender, EditorRowRightClickedEventArgs e)
        {
            // Builds and shows the context menu for the row under the cursor.
            RetCodes lRet = RetCodes.Ok;
            int lId = -1;
            int lLanguageId = -1;
            editorPlaylists.PlaylistType lCategory = editorPlaylists.PlaylistType.None;
            try
            {
                // With null arguments nothing is read, stored or shown.
                if (e != null)
                {
                    switch (e.Editor)
                    {
                        case EditorType.Playlists:
                            // Reads the step id, language id and playlist type of the row under
                            // the click. For any other editor type these stay -1, -1 and None, and
                            // the menu is not shown below.
                            lRet = pllEditor.GetEditorRightClickedRow(e.ClickedPoint, out lId, out lLanguageId, out lCategory);
                            break;
                    }
                    if (lRet == RetCodes.Ok)
                    {
                        // Stored so that the context-menu handlers act on the clicked row rather
                        // than on the row selected in the editor.
                        lastContextedElement = new ContextedItem(lId, lLanguageId, lCategory);
                        if (lRet == RetCodes.Ok)
                        {
                            // The menu is rebuilt on every right click, because which send command
                            // is visible depends on the clicked row's playlist type.
                            lRet = ChooseContextMenu(lCategory);
                        }
                    }
                    if (lRet == RetCodes.Ok)
                    {
                        switch (e.Editor)
                        {
                            case EditorType.Playlists:
                                // The menu is shown only for the playlists editor, over that
                                // editor, at the point it reported for the click.
                                contextMenu.Show(pllEditor, new Point(e.ClickedPoint.X, e.ClickedPoint.Y));
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed right click is only logged and no popup is shown. lastContextedElement
                // may already hold the new row if the throw came after it was stored.
                lRet = GigaTouchGlobal.WriteException(ex);
            }
        }

        //TOOLBAR MENU COMMANDS..
        //."Export" command from TOOLBAR..
        public override void cmdExportPackage_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = ExportPackage();
                // Ok, OperationCancelled and FailButMessageAlreadyShown are not reported again.
                // Any other code shows errorMessages under the command caption. The other command
                // wrappers below follow the same pattern.
                switch (lRet)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // ExportPackage clears errorMessages when it starts, so only lines added
                        // during this export are shown.
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Export"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        //."Export" command from CONTEXTUAL MENU..
        public override void cmdExportPackage_ContextMenu(Object sender, EventArgs e)
        {
            try
            {
                // Same as the ribbon version. Export works on the whole package, so the
                // right-clicked row plays no part.
                RetCodes lRet = ExportPackage();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Export"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        //Export package..
        public RetCodes ExportPackage()
        {
            // Asks for the destination first, then writes the playlists, then exports. Cancelling
            // the destination popup or the save question stops the export before anything is
            // written out.
            RetCodes lRet = RetCodes.Ok;
            ExportLocation lExportLocation = ExportLocation.None;
            bool lNetworkMode = false;
            string lSpecificExport = "";
            DialogResult lDialogResult = DialogResult.None;
            try
            {
                errorMessages = null;
                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    // For networked projects the choice popup also offers the network destination.
                    lNetworkMode = ProjectsSupport.IsNetworkedTouchProject(GigaTouchGlobal.CurrentPackage.MMI.Project);
                }
                if (lRet == RetCodes.Ok)
                {
                    // lNetworkMode tells the popup whether to offer the network destination. The
                    // popup returns the chosen destination and, for a network export, a command
                    // name that ExportPackageToNetwork then switches on.
                    lRet = PopupManager.ShowExportDestinationChoice(this, LocalizationManager.GetString("cmdName_Export"), LocalizationManager.GetString("ExportDestinationPopupInstructions"), lNetworkMode, out lExportLocation, out lSpecificExport);
                }
                if (lRet == RetCodes.Ok)
                {
                    if (pllEditor != null)
                    {
                        // The editor's playlists are written to the MMI and to their file before
                        // any export, whatever the destination.
                        lRet = SavePlaylists();
                    }
                    // EditedSubPackages.Playlist is cleared only by a successful SavePackage, so
                    // the question below comes up until the package has been saved.
                    if (lRet == RetCodes.Ok && GigaTouchGlobal.CurrentPackage.ReviewPackage.EditedSubPackages.Playlist)
                    {
                        if (lExportLocation != ExportLocation.Network)
                        {
                            // Yes saves the whole package. No exports without saving it. Cancel
                            // stops with OperationCancelled, which the callers do not report.
                            lRet = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("PlaylistsEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExport") + "?", GigaTouchGlobal.PopupButtons.YesNoCancel, out lDialogResult);
                            // A failed question popup leaves lRet not Ok, which skips the save and
                            // the export below.
                            if (lRet == RetCodes.Ok && lDialogResult == DialogResult.Cancel)
                            {
                                lRet = RetCodes.OperationCancelled;
                            }
                            //(saves everything for safety)..
                            if (lRet == RetCodes.Ok && lDialogResult == DialogResult.Yes)
                            {
                                // A failed save returns a code other than Ok, so the export switch
                                // below is skipped.
                                lRet = SavePackage();
                            }
                        }
                    }
                }
                if (lRet == RetCodes.Ok)
                {
                    // None, as left when the popup gave no destination, exports nothing and keeps
                    // Ok.
                    switch (lExportLocation)
                    {
                        case GigaTouchGlobal.ExportLocation.None:
                            break;
                        case GigaTouchGlobal.ExportLocation.FileSystem_Folder:
                        case GigaTouchGlobal.ExportLocation.FileSystem_Bin:
                            lRet = ExportPackageToFileSystem(lExportLocation, subPackages);
                            break;
                        case GigaTouchGlobal.ExportLocation.Network:
                            ExportPackageToNetwork(lSpecificExport);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        //."Save" command from TOOLBAR..
        public override void cmdSavePackage_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                // The ribbon and context versions differ only in how they are reached; both save
                // the whole package.
                RetCodes lRet = SavePackage();
                switch (lRet)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        //."Save" command from CONTEXTUAL MENU..
        public override void cmdSavePackage_ContextMenu(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SavePackage();
                switch (lRet)
                {
                    case RetCodes.Ok:
                    case RetCodes.OperationCancelled:
                    case RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        //Save package..
        public override RetCodes SavePackage()
        {
            // The order is: write playlists, close previews, write language globals, save the
            // package, move it to the repository, reload the editor content, mark the review
            // package as saved. Each step runs only if the previous one returned Ok.
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // Paired with the completion line at the end, which records the final code, so
                // each save shows in the log as a start and a result.
                GigaTouchGlobal.WriteLog("Save Playlists requested");
                if (lRet == RetCodes.Ok)
                {
                    // The waiting window opens before anything is written. The EndWaiting after
                    // the catch closes it on every path.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("SavingMMI") + "..", false);
                }
                if (lRet == RetCodes.Ok)
                {
                    if (pllEditor != null)
                    {
                        // Playlists go from the editor into the MMI and their file first. A
                        // failure here stops the whole save.
                        lRet = SavePlaylists();
                    }
                }
                if (lRet == RetCodes.Ok)
                {
                    // Previews are closed before the package is written, and the result gates the
                    // rest. With no editor, CloseAnimations returns Deny.
                    lRet = CloseAnimations();

                    // Switches the waiting text to the modifications message for the longer part
                    // of the save.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("SavingModifications") + "..");
                    // Lets the new waiting message repaint before the long save runs on the UI
                    // thread.
                    System.Windows.Forms.Application.DoEvents();

                    // The new default language goes into the globals and their file before the
                    // package itself is saved. CurrentLanguageId is written because
                    // ChooseDefaultLanguage sets it to the same id as DefaultLanguageId.
                    if (defaultLanguageEdited && GigaTouchGlobal.CurrentPackage.MMI != null)
                    {
                        GigaTouchGlobal.CurrentPackage.MMI.SetGlobals("DefaultLanguageId", GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                        GigaTouchGlobal.CurrentPackage.MMI.SetGlobals("TouchInitMarker", 1);
                        GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsXml(GigaTouchGlobal.SaveMode.Complete, true);
                        GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsOnFile(true);
                    }

                    //Save MMI..
                    if (lRet == RetCodes.Ok)
                    {
                        // Save fills errorMessages through its out parameter. When the final code
                        // is not one of the quiet ones, the switch below builds a new list, so the
                        // popup shows the generic save lines instead of these.
                        lRet = GigaTouchGlobal.CurrentPackage.Save(GigaTouchGlobal.SaveMode.Overwrite, false, defaultLanguageEdited, out errorMessages);
                    }
                    if (lRet == RetCodes.Ok)
                    {
                        // Cleared only after a successful save. ExportPackage reads this flag to
                        // decide whether to ask about saving.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.EditedSubPackages.Playlist = false;
                    }

                    //Move package to Repository/Backup..
                    if (lRet == RetCodes.Ok && lRet == RetCodes.Ok)
                    {
                        // Runs only after a successful save. If the move fails, the reload and
                        // SetSaved below are skipped.
                        lRet = GigaTouchGlobal.CurrentPackage.MMI.MoveToRepository();
                    }

                    //Reload content..
                    if (lRet == RetCodes.Ok && lRet == RetCodes.Ok && pllEditor != null)
                    {
                        // Runs only when the move succeeded and an editor exists. If it fails, the
                        // review package is not marked saved.
                        lRet = pllEditor.ReloadContent();
                    }

                    if (lRet == RetCodes.Ok)
                    {
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(true);
                    }

                    // Cleared even when the save failed, so the language globals are rewritten
                    // again only after a new default is chosen.
                    defaultLanguageEdited = false;

                    // Storage overloads are reported, not treated as a failure of the save. The
                    // waiting window is closed first so it does not cover the popup.
                    if (GigaTouchGlobal.CurrentPackage.FlashOverload || GigaTouchGlobal.CurrentPackage.SDOverload
                        || GigaTouchGlobal.CurrentPackage.HddOverload || GigaTouchGlobal.CurrentPackage.UsbOverload)
                    {
                        GigaTouchGlobal.EndWaiting();
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Open"), LocalizationManager.GetString("PackageLocationOverloaded") + ". " + System.Environment.NewLine + LocalizationManager.GetString("ReviewPackageContent") + ". " + LocalizationManager.GetString("ReferToSettingsEditor") + System.Environment.NewLine +
                            (GigaTouchGlobal.CurrentPackage.FlashOverload ? LocalizationManager.GetString("FlashOverloaded") + System.Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.SDOverload ? LocalizationManager.GetString("SDOverloaded") + System.Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.HddOverload ? LocalizationManager.GetString("HddOverloaded") + System.Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.UsbOverload ? LocalizationManager.GetString("UsbOverloaded") + System.Environment.NewLine : ""), true);
                    }
                }
                // Refreshes the tool enabled states for the shown playlist type, after both
                // success and failure.
                ChooseToolbar(this.pllEditor.ShownPlaylistType);
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            // Closes the waiting window on every path, including after an exception in the try.
            GigaTouchGlobal.EndWaiting();
            // A failure is reported here and turned into FailButTraced, so ClosePackage and the
            // other callers do not report it again.
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.SaveUnnecessary:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                default:
                    // Any earlier messages are replaced by a new list that holds the save-problems
                    // heading, then the problem and solution for the final code.
                    errorMessages = new List<string>();
                    errorMessages.Add(LocalizationManager.GetString("MMISaveProblems") + "." + System.Environment.NewLine);
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                    lRet = RetCodes.FailButTraced;
                    errorMessages = null;
                    break;
            }

            GigaTouchGlobal.WriteLog("Save Playlists completed: " + lRet.ToString());

            return lRet;
        }

        //."SaveAs" command from TOOLBAR..
        public override void cmdSavePackageAs_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SavePackageAs();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSaveAs"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        //."SaveAs" command from CONTEXTUAL MENU..
        public override void cmdSavePackageAs_ContextMenu(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SavePackageAs();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSaveAs"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }


        //Save package as..
        public override RetCodes SavePackageAs()
        {
            // Copies the package to a chosen location and name, points the package at it, then
            // saves there with SavePackage.
            RetCodes lRet = RetCodes.Ok;
            DataSet lDataSet = null;
            DialogResult lDirDialogResult = DialogResult.OK;
            string lAbsolutePath = "";
            string lName = "";
            string lSubFoldersPath = "";
            RepositoryNode lSelectedNode = null;
            try
            {
                GigaTouchGlobal.WriteLog("SaveAs Playlists requested");
                // The browser opens at the folder holding the current package and proposes the
                // package's current name.
                lAbsolutePath = SystemUtil.GetFolderPath(GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                lName = GigaTouchGlobal.CurrentPackage.Name;

                if (lRet == RetCodes.Ok)
                {
                    //Navigating project tree..
                    lDataSet = collectionDataSet.Copy();
                    // The browser works on a copy, so cancelling leaves collectionDataSet
                    // untouched.
                    lRet = PopupManager.ShowPackagesBrowser(this, LocalizationManager.GetString("SelectPackageLocation"), lAbsolutePath, lName, lDataSet, true, out lDirDialogResult, out lDataSet, out lSelectedNode);
                    // The selected node is read only when the browser returned Ok and the dialog
                    // result is OK. Its Name and RelativePath become the new name and subfolder
                    // path, from which every repository and temp path below is built.
                    if (lRet == RetCodes.Ok && lDirDialogResult == DialogResult.OK)
                    {
                        lName = lSelectedNode.Name;
                        lAbsolutePath = lSelectedNode.AbsolutePath;
                        lSubFoldersPath = lSelectedNode.RelativePath;
                        // The edited tree is kept only when the chosen target folder does not
                        // exist yet.
                        if (lDataSet != null && (!SystemUtil.PathExists(lAbsolutePath + "\\" + lName)))
                        {
                            // For example, AbsolutePath Repo\A with name P2 tests Repo\A\P2. When
                            // that folder already exists, the edited tree is dropped and
                            // collectionEdited keeps its value.
                            collectionDataSet = lDataSet.Copy();
                            collectionEdited = true;
                        }
                    }
                    // Cancel ends here with OperationCancelled, which the final switch does not
                    // report.
                    if (lDirDialogResult == DialogResult.Cancel)
                    {
                        lRet = RetCodes.OperationCancelled;
                    }
                }

                if (lRet == RetCodes.Ok)
                {
                    // One waiting window covers the copy, delete, rename and move steps. It is
                    // closed before SavePackage opens its own, and again after the catch.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSaveAs"), LocalizationManager.GetString("RenamingPackage") + "...", false);
                    lRet = CloseAnimations();

                    // Temp path for the new location. For example, with subfolders "A\B" and name
                    // "P2" it is TempPath + "A\B\P2"; with no subfolders it is TempPath + "P2".
                    lRet = SystemUtil.CopyFolder(GigaTouch.GTGlobal.TemporaryFilesManager.TempPath + lSubFoldersPath + (lSubFoldersPath == "" ? "" : "\\") + lName, GigaTouchGlobal.CurrentPackage.FullUnpackedPath, true);
                    if (lRet == RetCodes.Ok)
                    {
                        //Removing previous extraction of the old bin in the temp folder..
                        lRet = SystemUtil.DeleteFolder(GigaTouchGlobal.CurrentPackage.FullUnpackedPath + "\\" + GigaTouch.GTGlobal.PathManager.App, true);
                    }
                    if (lRet == RetCodes.Ok)
                    {
                        // Reached only when the temp copy and the delete both returned Ok. Any
                        // failure from here on skips every later step, including Move and the
                        // save.
                        lRet = SystemUtil.CopyFolder(GigaTouch.GTGlobal.PathManager.RepositoryPath + "\\" + lSubFoldersPath, SystemUtil.GetFolderPath(GigaTouchGlobal.CurrentPackage.FullRepositoryPath), lName, GigaTouchGlobal.CurrentPackage.Name, true);
                    }

                    //Rename bin files..
                    if (lRet == RetCodes.Ok)
                    {
                        //MMI..
                        if (File.Exists(GigaTouch.GTGlobal.PathManager.RepositoryPath + "\\" + lSubFoldersPath + (lSubFoldersPath == "" ? "" : "\\") + lName + "\\" + GigaTouchGlobal.CurrentPackage.Name + ".bin"))
                        {
                            // The bin files are renamed only when the file named after the current
                            // package exists in the new repository folder. A missing MMI or
                            // settings bin is not an error.
                            lRet = SystemUtil.RenameFile(GigaTouch.GTGlobal.PathManager.RepositoryPath + "\\" + lSubFoldersPath + (lSubFoldersPath == "" ? "" : "\\") + lName, lName + ".bin", GigaTouchGlobal.CurrentPackage.Name + ".bin", true);
                        }
                    }
                    if (lRet == RetCodes.Ok)
                    {
                        //Settings..
                        if (File.Exists(GigaTouch.GTGlobal.PathManager.RepositoryPath + "\\" + lSubFoldersPath + (lSubFoldersPath == "" ? "" : "\\") + lName + "\\" + GigaTouchGlobal.CurrentPackage.Name + "_SettingsMMI.bin"))
                        {
                            // Uses the same folder as the MMI bin. With current name P1, new name
                            // P2 and subfolder A, the folder is Repo\A\P2. The files looked for
                            // are P1.bin and P1_SettingsMMI.bin, and the names passed for the
                            // settings file are P2_SettingsMMI.bin and P1_SettingsMMI.bin.
                            lRet = SystemUtil.RenameFile(GigaTouch.GTGlobal.PathManager.RepositoryPath + "\\" + lSubFoldersPath + (lSubFoldersPath == "" ? "" : "\\") + lName, lName + "_SettingsMMI.bin", GigaTouchGlobal.CurrentPackage.Name + "_SettingsMMI.bin", true);
                        }
                    }

                    if (lRet == RetCodes.Ok)
                    {
                        // From here the package object points at the new location and name, so the
                        // save below writes there.
                        lRet = GigaTouchGlobal.CurrentPackage.Move(lSubFoldersPath, lName);
                    }

                    if (lRet == RetCodes.Ok)
                    {
                        // The main window caption is rebuilt from the assembly name, the version
                        // abbreviation and number, and the new package name, with the customer
                        // version in brackets when it is not empty. For example, name P2 with
                        // customer version 7 ends in " - P2 [7]".
                        if (this.Parent != null)
                        {
                            this.ParentForm.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " + VersionManager.GTVersionSuper + " - " + lName + (GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion != "" ? " [" + GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion + "]" : "");
                        }
                        // The waiting window is closed first because SavePackage opens its own.
                        GigaTouchGlobal.EndWaiting();
                        lRet = SavePackage();
                    }
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            GigaTouchGlobal.EndWaiting();
            // FailButTraced comes from SavePackage, which has already shown its error.
            // OperationCancelled is not reported.
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.SaveUnnecessary:
                case GigaTouchGlobal.RetCodes.FailButTraced:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    if (lRet != RetCodes.OperationCancelled)
                    {
                        errorMessages = new List<string>();
                        errorMessages.Add(LocalizationManager.GetString("MMISaveProblems") + "." + System.Environment.NewLine);
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                        lRet = RetCodes.FailButTraced;
                        errorMessages = null;
                    }
                    break;
            }
            GigaTouchGlobal.WriteLog("SaveAs Playlists completed: " + lRet.ToString());

            return lRet;
        }

        public bool CanCloseEditor()
        {
            // Runs the whole close sequence. Returns false when the package was closed (Allow),
            // and true when it stayed open or the close failed.
            return !(ClosePackage() == RetCodes.Allow);
        }

        //."CloseAnimations" to be used in ClosePackage()
        private RetCodes CloseAnimations()
        {
            // Returns Deny when there is no editor; otherwise it returns the result of closing the
            // editor's preview.
            RetCodes lRet = RetCodes.Deny;
            // Messages gathered before this call are dropped, so a later popup shows only what was
            // collected after it.
            errorMessages = null;
            try
            {
                if (pllEditor != null)
                {
                    lRet = pllEditor.ClosePreview();
                }
                // Runs even when there is no editor and the result is Deny.
                GigaTouchGlobal.PerformMemoryOptimization();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        public override void cmdClose_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = ClosePackage();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        // Allow and Deny are outcomes of the close question, not errors, so
                        // nothing is shown for them.
                        if (lRet != RetCodes.Allow && lRet != RetCodes.Deny)
                        {
                            lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageClose"), errorMessages, true);
                            lRet = RetCodes.FailButMessageAlreadyShown;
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

        public override void cmdClose_ContextMenu(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = ClosePackage();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        if (lRet != RetCodes.Allow && lRet != RetCodes.Deny)
                        {
                            lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageClose"), errorMessages, true);
                            lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// Returns Allow when the package was closed and Deny when it stays open. Any other code
        /// first offers a forced close.
        /// </summary>
        public override RetCodes ClosePackage()
        {
            RetCodes lRet = RetCodes.Deny;
            DialogResult lDialogResult = DialogResult.None;
            RepositoryNode lSelectedNode = null;
            // Starts from no messages. The branches below that fail add their own lines, and all
            // of them are shown once, after the catch.
            errorMessages = null;
            try
            {
                //Saving newest M.M.I. information from editor object to .xml structure..
                if (pllEditor != null)
                {
                    // Runs first so that CheckIfEdited sees the editor's latest changes.
                    if (pllEditor.SavePlaylistsToMMI() != RetCodes.Ok)
                    {
                        lRet = RetCodes.Deny;
                    }
                }

                // The save question is asked only when CheckIfEdited returns false. When it
                // returns true, the package closes without asking.
                lRet = GigaTouchGlobal.CurrentPackage.CheckIfEdited() ? RetCodes.Allow : RetCodes.Deny;
                if (lRet == RetCodes.Deny)
                {
                    lRet = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("PlaylistsEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExit") + "?", PopupButtons.YesNoCancel, out lDialogResult);
                    if (lRet == RetCodes.Ok)
                    {
                        switch (lDialogResult)
                        {
                            case DialogResult.Yes:
                                // FailButTraced and OperationCancelled from SavePackage have
                                // already been reported, while any other failure adds an
                                // ExitDenied message. Every failure keeps the package open.
                                lRet = SavePackage();
                                if (lRet == RetCodes.Ok || lRet == RetCodes.SaveUnnecessary)
                                {
                                    lRet = RetCodes.Allow;
                                }
                                else
                                {
                                    switch (lRet)
                                    {
                                        case RetCodes.FailButTraced:
                                        case RetCodes.OperationCancelled:
                                            break;
                                        default:
                                            errorMessages = new List<string>();
                                            errorMessages.Add(LocalizationManager.GetString("MMISaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + System.Environment.NewLine);
                                            errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                                            errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                                            break;
                                    }
                                    // Every failed save ends as Deny, so the package stays open,
                                    // and the switch after the catch offers no forced close for
                                    // it.
                                    lRet = RetCodes.Deny;
                                }
                                break;
                            case DialogResult.No:
                                // No closes without saving. lRet is Ok here because the question
                                // popup returned Ok.
                                if (lRet == RetCodes.Ok)
                                {
                                    lRet = RetCodes.Allow;
                                }
                                break;
                            case DialogResult.Cancel:
                                // Cancel keeps the package open and adds no message.
                                lRet = RetCodes.Deny;
                                break;
                        }
                    }
                    else
                    {
                        // The question popup itself failed, so the package stays open.
                        switch (lRet)
                        {
                            case RetCodes.FailButTraced:
                            case RetCodes.Deny:
                                break;
                            default:
                                errorMessages = new List<string>();
                                errorMessages.Add(LocalizationManager.GetString("MMISaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + System.Environment.NewLine);
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                                break;
                        }
                        // Deny again, so a failed question popup keeps the package open without
                        // leading to the force-close question.
                        lRet = RetCodes.Deny;
                    }
                }
                if (lRet == RetCodes.Allow)
                {
                    // The closing sequence runs only for Allow. From here each step needs the
                    // previous one to return Ok.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Close"), LocalizationManager.GetString("ClosingMMI") + "..", false);

                    //Closing animations..
                    lRet = CloseAnimations();

                    // CloseAnimations returns Deny when pllEditor is null. With no editor, both
                    // steps below are then skipped and Deny is returned, which the switch treats
                    // as a quiet refusal, so the package stays open.
                    if (lRet == RetCodes.Ok)
                    {
                        // Reached only when the previews closed with Ok.
                        lRet = CleanChangedMedia();
                    }

                    if (lRet == RetCodes.Ok)
                    {
                        SuspendLayout();
                        if (pllEditor != null)
                        {
                            // After Dispose the field still holds the editor, so nothing on this
                            // form should use pllEditor once the close has got this far.
                            pllEditor.ConsiderResizes = true;
                            pllEditor.Clear();
                            pllEditor.Dispose();
                        }

                        //Close editor.. pass the deleteFolderOnClose value to resume when back from multiple editors..
                        EditedPackageIsOversized = GigaTouchGlobal.CurrentPackage.Oversize;
                        // The repository node is built before Close and before CurrentPackage is
                        // set to null, because it needs the package path and the oversize flag.
                        lSelectedNode = new RepositoryNode(GigaTouchGlobal.ArchiveObject.Package, GigaTouchGlobal.CurrentPackage.FullRepositoryPath, "", false, EditedPackageIsOversized);
                        if (GigaTouchGlobal.CurrentPackage != null)
                        {
                            // CurrentPackage is global, so after this point every reader of it, on
                            // this form or elsewhere, gets null until another package is opened.
                            GigaTouchGlobal.CurrentPackage.Close();
                        }
                        GigaTouchGlobal.CurrentPackage = null;
                        // The review panel is disposed once the package is gone, before the form
                        // is handed back.
                        GigaTouchGlobal.reviewPanelManager.DisposeReviewPanel();
                        if (MdiParent != null)
                        {
                            // The parent is matched by its full type name before the cast to
                            // frmMain. Under any other MDI parent the form is not handed back.
                            if (MdiParent.GetType().FullName == "GigaTouch.frmMain")
                            {
                                // The context menu is disposed here because the form is handed
                                // back to frmMain right after this.
                                if (contextMenu != null) { contextMenu.Dispose(); }
                                contextMenu = null;
                                // The main window then receives the deleteFolderOnClose flag and
                                // the repository node built above.
                                errorMessages = null;
                                ((frmMain)MdiParent).ClosePlaylistEditor(deleteFolderOnClose, lSelectedNode);
                                ResumeLayout();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            GigaTouchGlobal.EndWaiting();
            // Messages from a failed save or a failed question are shown once here, under the
            // Close title, before any force-close question.
            if (errorMessages != null && errorMessages.Count > 0)
            {
                PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageClose"), errorMessages, true);
            }
            // Any code other than Ok or Deny, for instance a failed CleanChangedMedia, offers to
            // close anyway through CloseMMIEditor.
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.Deny:
                    break;
                default:
                    lRet = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("AskForceClose") + "?", PopupButtons.YesNo, out lDialogResult);
                    if (lDialogResult == DialogResult.Yes)
                    {
                        if (MdiParent != null)
                        {
                            if (MdiParent.GetType().FullName == "GigaTouch.frmMain")
                            {
                                // The forced path disposes the context menu the same way as the
                                // normal path, because the form is handed back right after.
                                if (contextMenu != null) { contextMenu.Dispose(); }
                                contextMenu = null;
                                errorMessages = null;
                                // The node is rebuilt only while a package is still open. When the
                                // package was already closed and set to null, the node from the
                                // normal path is reused; if it was never built, null is passed.
                                if (GigaTouchGlobal.CurrentPackage != null)
                                {
                                    lSelectedNode = new RepositoryNode(GigaTouchGlobal.ArchiveObject.Package, GigaTouchGlobal.CurrentPackage.FullRepositoryPath, "", false, EditedPackageIsOversized);
                                }
                                ((frmMain)MdiParent).CloseMMIEditor(deleteFolderOnClose, lSelectedNode);
                                ResumeLayout();
                            }
                        }
                    }
                    else if (lRet == RetCodes.Ok)
                    {
                        // lRet here is the force-close question's own code. Any answer other than
                        // Yes, with that popup returning Ok, turns it into Deny, so callers see
                        // the close as refused.
                        lRet = RetCodes.Deny;
                    }
                    break;
            }
            errorMessages = null;
            // Ok from a completed close is returned to callers as Allow.
            if (lRet == RetCodes.Ok)
            {
                lRet = RetCodes.Allow;
            }
            return lRet;
        }

        public override void cmdChooseDefaultLanguage_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                // ChooseDefaultLanguage shows its own popup for a failure and returns that popup's
                // code, which then decides whether this wrapper shows errorMessages as well.
                RetCodes lRet = ChooseDefaultLanguage();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public override void cmdChooseDefaultLanguage_ContextMenu(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = ChooseDefaultLanguage();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        //Default language change from toolbar
        public override RetCodes ChooseDefaultLanguage()
        {
            // On OK, the language chosen in the popup becomes the current and the default
            // language. It reaches the globals file only on the next SavePackage.
            RetCodes lRet = RetCodes.Ok;
            DialogResult lDialogResult = DialogResult.None;
            bool lChooseLanguageFromCheckBox = false;
            try
            {
                // The ref flag starts false. When the popup returns it as true, the chosen
                // language is also stored as the default below.
                lRet = PopupManager.ShowLanguageChoosePopup(this, LocalizationManager.GetString("DefaultLanguageInstructions") + ".", false, LocalizationManager.GetString("Active"), "", LocalizationManager.GetString("Language"), LocalizationManager.GetString("SaveDefaultLanguage"), out lDialogResult, ref lChooseLanguageFromCheckBox);
                if (lRet == RetCodes.Ok)
                {
                    if (lDialogResult == DialogResult.OK)
                    {
                        // Opened only after OK, so a cancelled popup never shows the waiting
                        // window.
                        GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_VisualizationLanguage"), LocalizationManager.GetString("SettingMMILanguage") + "..", false);

                        // Only the first active language is used. With no active language nothing
                        // changes, and Ok is still returned.
                        foreach (XmlCommon_Language lLanguage in GigaTouchGlobal.CurrentPackage.Languages.Languages)
                        {
                            if (lLanguage.Active)
                            {
                                // For example, with language 1 inactive and languages 3 and 4
                                // active, 3 is used and 4 is ignored. If 3 is already the current
                                // language, only the default flag below can change anything.
                                if (GigaTouchGlobal.CurrentPackage.CurrentLanguageId != lLanguage.Id)
                                {
                                    GigaTouchGlobal.CurrentPackage.CurrentLanguageId = lLanguage.Id;

                                    if (pllEditor != null)
                                    {
                                        // Selection names are reloaded only when the current
                                        // language actually changes.
                                        pllEditor.ReloadSelectionNames();
                                    }
                                }

                                // The default is set whenever the flag is true, even if the
                                // current language did not change. Choosing the language that is
                                // already current, with the flag set, still marks the globals
                                // edited and rewrites them on the next save.
                                if (lChooseLanguageFromCheckBox)
                                {
                                    GigaTouchGlobal.CurrentPackage.DefaultLanguageId = lLanguage.Id;
                                    // Marks the globals as edited, so closing and saving see the
                                    // change.
                                    GigaTouchGlobal.CurrentPackage.SetEdited(PackageContentType.GlobalVariable);

                                    defaultLanguageEdited = true;
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Any popup result other than OK counts as a cancel.
                        lRet = RetCodes.OperationCancelled;
                    }
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            // Reached on every path, including a cancel, where this method opened no waiting
            // window.
            GigaTouchGlobal.EndWaiting();

            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_VisualizationLanguage"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Select another playlist type..
        private RetCodes SelectPlaylist(editorPlaylists.PlaylistType pType)
        {
            RetCodes lRet = RetCodes.Ok;
            string lErrorMessageTitle = "";
            try
            {
                GigaTouchGlobal.WriteLog("[Select playlist] " + pType.ToString());
                // With no editor, or with type None, nothing is shown and Ok comes back.
                if (pllEditor != null && pType != editorPlaylists.PlaylistType.None)
                {
                    lRet = pllEditor.ShowPlaylist(pType);
                    if (lRet == RetCodes.Ok)
                    {
                        // A step is selected only when the switch to the new type returned Ok.
                        lRet = pllEditor.SelectStep();
                    }
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, lErrorMessageTitle, errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Add step in selected playlist..
        public void Playlist_AddStep_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                // Playlist_AddStep shows its own popup for a failure and returns that popup's
                // code, which then decides whether this wrapper shows errorMessages as well.
                RetCodes lRet = Playlist_AddStep();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_AddStep"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void Playlist_AddStep_Context(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = Playlist_AddStep();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_AddStep"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private RetCodes Playlist_AddStep()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // With no editor nothing is logged or added, and Ok is returned.
                if (pllEditor != null)
                {
                    GigaTouchGlobal.WriteLog("[Add step]");
                    // The editor decides whether and where the step is added. The code it returns
                    // drives the popup below.
                    lRet = pllEditor.AddStep();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    // For PlaylistStepLimitReached, the limit is appended as the literal 32,
                    // giving for example "...: <text> (32)". The number is not read from the
                    // editor.
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet) + (lRet == RetCodes.PlaylistStepLimitReached ? " (" + 32 + ")" : ""));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_AddStep"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Add language step in selected playlist
        public void Playlist_AddLanguageStep_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = Playlist_AddLanguageStep();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_AddLanguageStep"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void Playlist_AddLanguageStep_Context(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = Playlist_AddLanguageStep();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_AddLanguageStep"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private RetCodes Playlist_AddLanguageStep()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    GigaTouchGlobal.WriteLog("[Add LanguageStep]");
                    // Same reporting as Playlist_AddStep, including the step-limit suffix. Nothing
                    // here checks the playlist mode; that is left to the command's visibility and
                    // to the editor.
                    lRet = pllEditor.AddLanguageStep();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet) + (lRet == RetCodes.PlaylistStepLimitReached ? " (" + 32 + ")" : ""));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_AddStep"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Playing preview..
        public void Playlist_Play_Toolbar(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // The editor check here and in Playlist_Play means that a click before the
                // playlists tab was first opened does nothing.
                if (pllEditor != null)
                {
                    lRet = Playlist_Play();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Play"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }

        public void Playlist_Play_Context(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    lRet = Playlist_Play();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Play"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }

        private RetCodes Playlist_Play()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // Each preview action writes a bracketed tag to the log, so a log shows the order
                // of Play, Pause, Stop and language changes.
                GigaTouchGlobal.WriteLog("[Play]");
                if (pllEditor != null)
                {
                    lRet = pllEditor.PlayPlaylist();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Play"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Pausing preview..
        public void Playlist_Pause_Toolbar(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    // As with Play, Playlist_Pause shows its own popup on failure, and the popup's
                    // code then decides whether this handler shows another.
                    lRet = Playlist_Pause();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Pause"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }

        public void Playlist_Pause_Context(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    lRet = Playlist_Pause();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Pause"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }

        private RetCodes Playlist_Pause()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                GigaTouchGlobal.WriteLog("[Pause]");
                if (pllEditor != null)
                {
                    // Passes the Checked state of the pause tool, which is looked up in the
                    // simulation group by key.
                    lRet = pllEditor.PausePlaylist(((StateButtonTool)ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Simulation"].Tools["cmdName_Playlist_Pause"]).Checked);
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Pause"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Stopping preview..
        public void Playlist_Stop_Toolbar(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    lRet = Playlist_Stop();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Stop"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }

        public void Playlist_Stop_Context(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    lRet = Playlist_Stop();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Stop"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }

        private RetCodes Playlist_Stop()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                GigaTouchGlobal.WriteLog("[Stop]");
                if (pllEditor != null)
                {
                    // Stop does not touch the Pause button, so a pause left checked stays checked
                    // after stopping.
                    lRet = pllEditor.StopPlaylist();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Stop"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Changing language for simulation..
        public void Playlist_SetLanguage_Toolbar(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            int lId = -1;
            ValueListItem lItem = null;
            try
            {
                if (pllEditor != null)
                {
                    // Reached from AfterToolCloseup. When no item is selected, -1 is passed to the
                    // editor. DataValue must be an int, or the cast throws.
                    lItem = (ValueListItem)((ComboBoxTool)ultraToolbarsManager1.Ribbon.Tabs["tabName_Playlists"].Groups["grpName_Playlists_Simulation"].Tools["cmdName_Playlist_SetLanguage"]).SelectedItem;
                    if (lItem != null)
                    {
                        lId = (int)lItem.DataValue;
                    }
                    lRet = Playlist_SetLanguage(lId);
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SetLanguage"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// CreateContextMenu builds no item for the language combo, so this handler is never put
        /// into a menu and has nothing to do.
        /// </summary>
        public void Playlist_SetLanguage_Context(Object sender, EventArgs e)
        {
        }

        private RetCodes Playlist_SetLanguage(int pLanguageId)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                GigaTouchGlobal.WriteLog("[SetLanguage]");
                if (pllEditor != null)
                {
                    // Only the preview language changes. The package's current and default
                    // languages, set by ChooseDefaultLanguage, stay as they are.
                    lRet = pllEditor.SetPreviewLanguage(pLanguageId);
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SetLanguage"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Cleaning all playlist..
        public void Playlist_Clear_Toolbar(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    lRet = Playlist_Clear();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Clear"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }

        public void Playlist_Clear_Context(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    lRet = Playlist_Clear();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Clear"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }

        private RetCodes Playlist_Clear()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    // This form asks for no confirmation before calling ClearPlaylist.
                    lRet = pllEditor.ClearPlaylist();
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_Clear"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Change step..
        public void PlaylistStep_Change_Toolbar(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    // The parameterless overload always returns Ok, so failures are reported
                    // inside it and this switch stays silent.
                    lRet = PlaylistStep_Change();
                }
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlaylistStep_Change"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void PlaylistStep_Change_Context(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    // Uses the row stored by the last right click, not the editor's selection.
                    lRet = PlaylistStep_Change(lastContextedElement.Id, lastContextedElement.LanguageId);
                }
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlaylistStep_Change"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private RetCodes PlaylistStep_Change()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    // Acts on the step selected in the editor. The inner overload reports its own
                    // errors, and this method always returns Ok.
                    PlaylistStep_Change(pllEditor.PlaylistStepId, pllEditor.PlaylistStepLanguageId);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        private RetCodes PlaylistStep_Change(int pStepId, int pLanguageId)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    // The step is identified by its id together with its language id. The context
                    // path passes the ids stored at the right click, and the ribbon path passes
                    // the editor's selection.
                    lRet = pllEditor.ChangeContent(pStepId, pLanguageId);
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlaylistStep_Change"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Move step..
        public void PlaylistStep_MoveUp_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                // PlaylistStep_Move(bool) always returns Ok, so failures are reported inside it
                // and this switch stays silent.
                RetCodes lRet = PlaylistStep_Move(true);
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlaylistStep_MoveUp"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void PlaylistStep_MoveDown_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = PlaylistStep_Move(false);
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlaylistStep_MoveDown"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void PlaylistStep_MoveUp_Context(Object sender, EventArgs e)
        {
            try
            {
                // Uses the row stored by the last right click. true moves the step up, false moves
                // it down.
                RetCodes lRet = PlaylistStep_Move(lastContextedElement.Id, true);
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlaylistStep_MoveUp"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void PlaylistStep_MoveDown_Context(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = PlaylistStep_Move(lastContextedElement.Id, false);
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlaylistStep_MoveDown"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private RetCodes PlaylistStep_Move(bool pMoveUp)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    // Acts on the step selected in the editor. The inner overload reports its own
                    // errors, and this method always returns Ok.
                    PlaylistStep_Move(pllEditor.PlaylistStepId, pMoveUp);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        private RetCodes PlaylistStep_Move(int pStepId, bool pMoveUp)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    // Only the step id is passed, unlike Change and Remove, which also pass a
                    // language id.
                    lRet = pllEditor.MoveContent(pStepId, pMoveUp);
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(pMoveUp ? "cmdName_PlaylistStep_MoveUp" : "cmdName_PlaylistStep_MoveDown"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Remove step..
        public void PlaylistStep_Remove_Toolbar(Object sender, EventArgs e)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                // PlaylistStep_Remove() checks pllEditor itself and always returns Ok, so this
                // wrapper needs no editor check and its switch stays silent.
                lRet = PlaylistStep_Remove();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlaylistStep_Remove"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
        }

        public void PlaylistStep_Remove_Context(Object sender, EventArgs e)
        {
            try
            {
                // Uses the step and language of the row stored by the last right click.
                RetCodes lRet = PlaylistStep_Remove(lastContextedElement.Id, lastContextedElement.LanguageId);
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlaylistStep_Remove"), errorMessages, true);
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private RetCodes PlaylistStep_Remove()
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    // Acts on the step and language selected in the editor. This method always
                    // returns Ok.
                    PlaylistStep_Remove(pllEditor.PlaylistStepId, pllEditor.PlaylistStepLanguageId);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        private RetCodes PlaylistStep_Remove(int pStepId, int pLanguageId)
        {
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    pllEditor.RemoveStep(pStepId, pLanguageId);
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PlaylistStep_Change"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //Refresh graphical interface preview..
        public void RefreshPreview()
        {
            // Loads the editor's content into the preview, then sets ConsiderResizes. Without an
            // editor it does nothing.
            if (pllEditor != null)
            {
                pllEditor.LoadContentToPreview();
                pllEditor.ConsiderResizes = true;
            }
        }

        /// <summary>
        /// Called by ExportPackage with the name chosen in the destination popup. It returns the
        /// review popup's code, or Ok when no popup is shown.
        /// </summary>
        public RetCodes ExportPackageToNetwork(string pSpecificExport)
        {
            RetCodes lRet = RetCodes.Ok;
            List<GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType> lTypesToSend = null;
            try
            {
                errorMessages = null;
                // pSpecificExport is the command name chosen in the export destination popup. An
                // empty or unknown name falls through to the edited-playlists case.
                switch (pSpecificExport)
                {
                    case "cmdName_Playlist_SendStandby":
                        // Standby is sent only in Standard playlist management mode. In any other
                        // mode nothing is shown and Ok is returned.
                        if (GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == PlaylistManagementMode.Standard)
                        {
                            lRet = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.PlaylistStandby);
                        }
                        break;
                    case "cmdName_Playlist_SendDisabled":
                        lRet = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.PlaylistDisabled);
                        break;
                    case "cmdName_Playlist_SendDispensingRotation":
                        lRet = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.PlaylistRotation);
                        break;
                    case "cmdName_Playlist_SendDispensingDirect":
                        lRet = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.PlaylistDirect);
                        break;
                    case "cmdName_Playlist_SendAll":
                        // All four types go to the list overload in the order Standby, Disabled,
                        // Rotation, Direct, with no Standard-mode check, unlike the standby-only
                        // case above.
                        lRet = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, new List<GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType> { ReviewManager.ReviewGroupType.PlaylistStandby, ReviewManager.ReviewGroupType.PlaylistDisabled, ReviewManager.ReviewGroupType.PlaylistRotation, ReviewManager.ReviewGroupType.PlaylistDirect }, null);
                        break;
                    case "cmdName_Playlist_SendEdited":
                    default:
                        // A type is sent when it both needs saving and needs sending. Rotation and
                        // Direct always go together: if either one qualifies, both are sent.
                        // Without an editor no popup is shown.
                        if (pllEditor != null)
                        {
                            lTypesToSend = new List<GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType>();
                            if (GigaTouchGlobal.CurrentPackage.NeedsToBeSaved(ReviewManager.ReviewGroupType.PlaylistStandby) && GigaTouchGlobal.CurrentPackage.NeedsToBeSent(ReviewManager.ReviewGroupType.PlaylistStandby))
                            {
                                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistStandby);
                            }
                            if (GigaTouchGlobal.CurrentPackage.NeedsToBeSaved(ReviewManager.ReviewGroupType.PlaylistDisabled) && GigaTouchGlobal.CurrentPackage.NeedsToBeSent(ReviewManager.ReviewGroupType.PlaylistDisabled))
                            {
                                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistDisabled);
                            }
                            // && binds tighter than ||, so this reads as Rotation needing both
                            // saving and sending, or Direct needing both.
                            if (GigaTouchGlobal.CurrentPackage.NeedsToBeSaved(ReviewManager.ReviewGroupType.PlaylistRotation) && GigaTouchGlobal.CurrentPackage.NeedsToBeSent(ReviewManager.ReviewGroupType.PlaylistRotation)
                                || GigaTouchGlobal.CurrentPackage.NeedsToBeSaved(ReviewManager.ReviewGroupType.PlaylistDirect) && GigaTouchGlobal.CurrentPackage.NeedsToBeSent(ReviewManager.ReviewGroupType.PlaylistDirect))
                            {
                                // For example, when only Direct qualifies, the list becomes
                                // Rotation, Direct. When Standby and Rotation qualify, it becomes
                                // Standby, Rotation, Direct.
                                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistRotation);
                                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistDirect);
                            }
                            lRet = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, lTypesToSend, null);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// Asks about saving in the same way as ClosePackage, then offers every visible review
        /// group for export.
        /// </summary>
        private RetCodes ExportPackageToNetwork()
        {
            RetCodes lRet = RetCodes.Fail;
            List<GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType> lTypesToSend = null;
            DialogResult lDialogResult = DialogResult.None;
            try
            {
                // As in ClosePackage, true from CheckIfEdited goes straight on, and false asks
                // whether to save first.
                lRet = (GigaTouchGlobal.CurrentPackage.CheckIfEdited()) ? RetCodes.Allow : RetCodes.Deny;
                if (lRet == RetCodes.Deny)
                {
                    lRet = PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("MMIEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExport") + "?", PopupButtons.YesNoCancel, out lDialogResult);
                    if (lRet == RetCodes.Ok)
                    {
                        switch (lDialogResult)
                        {
                            case DialogResult.Yes:
                                // A failed save becomes Deny, so the review popup below is not
                                // shown.
                                lRet = SavePackage();
                                if (lRet == RetCodes.Ok || lRet == RetCodes.SaveUnnecessary)
                                {
                                    lRet = RetCodes.Allow;
                                }
                                else
                                {
                                    if (lRet != RetCodes.FailButTraced)
                                    {
                                        errorMessages = new List<string>();
                                        errorMessages.Add(LocalizationManager.GetString("MMISaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + System.Environment.NewLine);
                                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                                    }
                                    lRet = RetCodes.Deny;
                                }
                                break;
                            case DialogResult.No:
                                if (lRet == RetCodes.Ok)
                                {
                                    lRet = RetCodes.Allow;
                                }
                                break;
                            case DialogResult.Cancel:
                                lRet = RetCodes.Deny;
                                break;
                        }
                    }
                    else
                    {
                        if (lRet != RetCodes.FailButTraced)
                        {
                            errorMessages = new List<string>();
                            errorMessages.Add(LocalizationManager.GetString("MMISaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + System.Environment.NewLine);
                            errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                            errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                        }
                        lRet = RetCodes.Deny;
                    }
                }
                if (lRet == RetCodes.Ok || lRet == RetCodes.Allow)
                {
                    //TypesToList..
                    lTypesToSend = new List<ReviewManager.ReviewGroupType>();
                    // Every group visible in the review package is offered, in list order, not
                    // only the playlist groups.
                    for (int i = 0; i < GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups.Count; i++)
                    {
                        lTypesToSend.Add(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Type);
                    }

                    lRet = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, lTypesToSend, null);
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            // Deny adds nothing here. Lines already added for a failed save or question stay in
            // errorMessages.
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.FailButTraced:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                default:
                    if (lRet != RetCodes.Deny)
                    {
                        if (errorMessages == null)
                        {
                            errorMessages = new List<string>();
                        }
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRet));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRet) + System.Environment.NewLine);
                    }
                    break;
            }
            GigaTouchGlobal.EndWaiting();
            return lRet;
        }

        public void SendStandbyPlaylist_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                // SendStandbyPlaylist shows its own popup for a failure and returns that popup's
                // code, which then decides whether this wrapper shows errorMessages as well. The
                // other send wrappers below work the same way.
                RetCodes lRet = SendStandbyPlaylist();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendStandby"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void SendStandbyPlaylist_Context(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SendStandbyPlaylist();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendStandby"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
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
        /// These public entry points return the code to a caller without showing a popup. The
        /// private method below has already shown any error.
        /// </summary>
        public RetCodes SendStandbyPlaylist_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendStandbyPlaylist();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// Same body as the object-toolbar entry; both public names reach the same private send.
        /// </summary>
        public RetCodes SendStandbyPlaylist_EditorToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendStandbyPlaylist();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// Sends only the standby playlist, after all playlists have been saved.
        /// </summary>
        private RetCodes SendStandbyPlaylist()
        {
            // Standby is queued with no playlist-mode check, unlike the network export, which
            // sends standby only in Standard mode.
            RetCodes lRet = RetCodes.Ok;
            List<GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType> lTypesToSend = null;
            try
            {
                lTypesToSend = new List<ReviewManager.ReviewGroupType>();
                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistStandby);
                lRet = SendPlaylists(lTypesToSend);
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendStandby"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        public void SendDisabledPlaylist_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SendDisabledPlaylist();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendDisabled"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void SendDisabledPlaylist_Context(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SendDisabledPlaylist();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendDisabled"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public RetCodes SendDisabledPlaylist_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendDisabledPlaylist();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        public RetCodes SendDisabledPlaylist_EditorToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendDisabledPlaylist();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// Same flow as the standby send, with the Disabled group as the only entry.
        /// </summary>
        private RetCodes SendDisabledPlaylist()
        {
            RetCodes lRet = RetCodes.Ok;
            List<GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType> lTypesToSend = null;
            try
            {
                lTypesToSend = new List<ReviewManager.ReviewGroupType>();
                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistDisabled);
                lRet = SendPlaylists(lTypesToSend);
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendDisabled"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        public void SendRotationPlaylist_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SendRotationPlaylist();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendDispensingRotation"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void SendRotationPlaylist_Context(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SendRotationPlaylist();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendDispensingRotation"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public RetCodes SendRotationPlaylist_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendRotationPlaylist();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        public RetCodes SendRotationPlaylist_EditorToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendRotationPlaylist();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// Rotation is sent alone here, while the edited-playlists send always pairs it with
        /// Direct.
        /// </summary>
        private RetCodes SendRotationPlaylist()
        {
            RetCodes lRet = RetCodes.Ok;
            List<GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType> lTypesToSend = null;
            try
            {
                lTypesToSend = new List<ReviewManager.ReviewGroupType>();
                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistRotation);
                lRet = SendPlaylists(lTypesToSend);
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendDispensingRotation"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        public void SendDirectPlaylist_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SendDirectPlaylist();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendDispensingDirect"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void SendDirectPlaylist_Context(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SendDirectPlaylist();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendDispensingDirect"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public RetCodes SendDirectPlaylist_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendDirectPlaylist();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        public RetCodes SendDirectPlaylist_EditorToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendDirectPlaylist();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// Direct is sent alone here, without Rotation.
        /// </summary>
        private RetCodes SendDirectPlaylist()
        {
            RetCodes lRet = RetCodes.Ok;
            List<GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType> lTypesToSend = null;
            try
            {
                lTypesToSend = new List<ReviewManager.ReviewGroupType>();
                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistDirect);
                lRet = SendPlaylists(lTypesToSend);
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendDispensingDirect"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        public void SendAllPlaylists_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SendAllPlaylists();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendAll"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void SendAllPlaylists_Context(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SendAllPlaylists();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendAll"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public RetCodes SendAllPlaylists_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendAllPlaylists();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        public RetCodes SendAllPlaylists_EditorToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendAllPlaylists();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// Sends all four types in the order Standby, Disabled, Rotation, Direct.
        /// </summary>
        private RetCodes SendAllPlaylists()
        {
            RetCodes lRet = RetCodes.Ok;
            List<GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType> lTypesToSend = null;
            try
            {
                lTypesToSend = new List<ReviewManager.ReviewGroupType>();
                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistStandby);
                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistDisabled);
                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistRotation);
                lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistDirect);
                lRet = SendPlaylists(lTypesToSend);
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendAll"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        public void SendEditedPlaylists_Toolbar(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SendEditedPlaylists();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendEdited"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public void SendEditedPlaylists_Context(Object sender, EventArgs e)
        {
            try
            {
                RetCodes lRet = SendEditedPlaylists();
                switch (lRet)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendEdited"), errorMessages, true);
                        lRet = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public RetCodes SendEditedPlaylists_ObjectToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendEditedPlaylists();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        public RetCodes SendEditedPlaylists_EditorToolbar()
        {
            RetCodes lRet = RetCodes.Fail;
            try
            {
                lRet = SendEditedPlaylists();
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        private RetCodes SendEditedPlaylists()
        {
            RetCodes lRet = RetCodes.Ok;
            List<GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType> lTypesToSend = null;
            try
            {
                // Same selection rule as the edited-playlists export: Rotation and Direct go
                // together. With no editor the list stays empty and is still passed to
                // SendPlaylists.
                lTypesToSend = new List<ReviewManager.ReviewGroupType>();
                // For example, if only Disabled needs saving and sending, the list is just
                // Disabled. If Standby and Direct qualify, it is Standby, Rotation, Direct.
                if (pllEditor != null)
                {
                    if (GigaTouchGlobal.CurrentPackage.NeedsToBeSaved(ReviewManager.ReviewGroupType.PlaylistStandby) && GigaTouchGlobal.CurrentPackage.NeedsToBeSent(ReviewManager.ReviewGroupType.PlaylistStandby))
                    {
                        lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistStandby);
                    }
                    if (GigaTouchGlobal.CurrentPackage.NeedsToBeSaved(ReviewManager.ReviewGroupType.PlaylistDisabled) && GigaTouchGlobal.CurrentPackage.NeedsToBeSent(ReviewManager.ReviewGroupType.PlaylistDisabled))
                    {
                        lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistDisabled);
                    }
                    if (GigaTouchGlobal.CurrentPackage.NeedsToBeSaved(ReviewManager.ReviewGroupType.PlaylistRotation) && GigaTouchGlobal.CurrentPackage.NeedsToBeSent(ReviewManager.ReviewGroupType.PlaylistRotation)
                                || GigaTouchGlobal.CurrentPackage.NeedsToBeSaved(ReviewManager.ReviewGroupType.PlaylistDirect) && GigaTouchGlobal.CurrentPackage.NeedsToBeSent(ReviewManager.ReviewGroupType.PlaylistDirect))
                    {
                        lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistRotation);
                        lTypesToSend.Add(ReviewManager.ReviewGroupType.PlaylistDirect);
                    }
                }
                lRet = SendPlaylists(lTypesToSend);
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            switch (lRet)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    lRet = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Playlist_SendEdited"), errorMessages, true);
                    errorMessages = null;
                    break;
            }
            return lRet;
        }

        //This overload has to be called in this subform so it can show action progress bar.
        public RetCodes SendPlaylists(List<GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType> pTypesToSend)
        {
            // Playlists are saved first so that what is sent matches the editor. A failed save
            // sends nothing.
            RetCodes lRet = RetCodes.Ok;
            try
            {
                //Save all playlists..
                lRet = SavePlaylists();

                if (lRet == RetCodes.Ok)
                {
                    // The base method receives the list as built, including an empty one.
                    lRet = baseSendPlaylists(pTypesToSend);
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// Wired to the editor's RowSelected event in LoadPlaylistsEditor.
        /// </summary>
        private void pllEditor_RowSelected(object sender, GigaTouch.GigaTouchEventArgs.EditorRowSelectedEventArgs e)
        {
            try
            {
                // Enabled states depend on the selected row, so the toolbar is refreshed on every
                // selection.
                ChooseToolbar(pllEditor.ShownPlaylistType);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        //Save playlists..
        private RetCodes SavePlaylists()
        {
            // Writes the editor's playlists into the MMI and then to file, and marks the editor
            // unedited on success. Without an editor it does nothing and returns Ok.
            bool lPerformedBeginWaitingAction = false;
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (pllEditor != null)
                {
                    // EndWaiting below runs only when this out flag comes back false.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("CheckingPlaylists") + "..", false, out lPerformedBeginWaitingAction);
                    // The editor's rows go into the in-memory MMI first. The file write below runs
                    // only when that succeeded.
                    lRet = pllEditor.SavePlaylistsToMMI();
                    if (lRet == RetCodes.Ok)
                    {
                        // Standard mode keeps the playlists in the globals file, while
                        // International mode writes its own playlists file.
                        if (GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == PlaylistManagementMode.Standard)
                        {
                            lRet = GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsOnFile(true);
                        }
                        else
                        {
                            lRet = GigaTouchGlobal.CurrentPackage.MMI.SavePlaylistsOnFile(true);
                        }
                    }
                    // SaveUnnecessary counts as success: the editor is marked unedited and Ok is
                    // returned.
                    if (lRet == RetCodes.Ok || lRet == RetCodes.SaveUnnecessary)
                    {
                        // The editor is marked unedited only on success, so a failed write keeps
                        // it edited and a later save tries again.
                        pllEditor.Edited = false;
                        lRet = GigaTouchGlobal.RetCodes.Ok;
                    }
                    if (!lPerformedBeginWaitingAction)
                    {
                        GigaTouchGlobal.EndWaiting();
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the waiting window is closed, whatever the flag said.
                GigaTouchGlobal.EndWaiting();
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        //Save the content of the selected tab BEFORE ACTION..
        private RetCodes SaveModificationOf(String categoryName)
        {
            // Switches on the field selectedTabKey, not on the parameter; the only caller passes
            // that same field. An empty key saves nothing.
            RetCodes lRet = RetCodes.Ok;
            try
            {
                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    switch (selectedTabKey)
                    {
                        case "tabName_Playlists":
                            lRet = SavePlaylists();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                lRet = GigaTouchGlobal.WriteException(ex);
            }
            return lRet;
        }

        /// <summary>
        /// Needs pllEditor and CurrentPackage.MMI. Only the step commands and the per-type send
        /// commands are updated here; SendEdited and SendAll keep their visibility.
        /// </summary>
        private void SetSpecialCommandsEnabled(editorPlaylists.PlaylistType pPlaylistType)
        {
            // Each Can property is read fresh, so the flags follow the editor's selection at the
            // time of the call.
            commands.SetCommandEnabled("cmdName_Playlist_AddStep", pllEditor.CanAddStep);
            commands.SetCommandVisible("cmdName_Playlist_AddLanguageStep", GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == PlaylistManagementMode.International);
            commands.SetCommandEnabled("cmdName_Playlist_AddLanguageStep", pllEditor.CanAddLanguageStep);
            commands.SetCommandEnabled("cmdName_PlaylistStep_MoveDown", pllEditor.CanMoveDown);
            commands.SetCommandEnabled("cmdName_PlaylistStep_MoveUp", pllEditor.CanMoveUp);
            commands.SetCommandEnabled("cmdName_PlaylistStep_Remove", pllEditor.CanRemove);
            commands.SetCommandEnabled("cmdName_PlaylistStep_Change", pllEditor.CanChange);

            // Only the send command for the given type is shown. With None, all four are hidden.
            commands.SetCommandVisible("cmdName_Playlist_SendStandby", pPlaylistType == editorPlaylists.PlaylistType.Standby);
            commands.SetCommandVisible("cmdName_Playlist_SendDisabled", pPlaylistType == editorPlaylists.PlaylistType.Disabled);
            commands.SetCommandVisible("cmdName_Playlist_SendDispensingRotation", pPlaylistType == editorPlaylists.PlaylistType.Rotation);
            commands.SetCommandVisible("cmdName_Playlist_SendDispensingDirect", pPlaylistType == editorPlaylists.PlaylistType.Direct);
        }
    }
}
