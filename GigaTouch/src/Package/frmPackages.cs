/*
 * Hosts a package browser grid (grdMMIs) inside a filled panel and drives it from a ribbon built
 * on a toolbar manager taken from the parent frmMain. Init builds the ribbon, initializes the grid
 * with Program.GTRedux and applies localized captions; the Activated handler then loads the
 * structure if Init did not get that far, and shows the change-log popup once after a version
 * change. Grid row selections come back through ChangeRowSelected, which decides which Archive-tab
 * groups are visible and which sub-node tools are enabled. Ribbon clicks are routed by tool key to
 * grid methods or private helpers; most helpers turn a bad RetCodes into two Problem/Solution
 * lines in the shared errorMessages list, which the click handler then shows, or else shows the
 * grid's own messages or TestResults. The grid's edit-mode events are forwarded by raising this
 * form's events of the same names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using GigaTouch.GTGlobal;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;


namespace GigaTouch.Package
{
    /// <summary>
    /// Form hosting the package browser and its ribbon commands.
    /// </summary>
    public class frmPackages : System.Windows.Forms.Form
    {
        /// <summary>
        /// Not created by the designer: InitToolbarMenu takes it from the parent frmMain, so every
        /// ribbon method depends on InitToolbarMenu having run first. InitToolbarTextes checks it
        /// for null and does nothing; ChooseObjectToolbar does not, and an exception there is
        /// caught and logged by that method.
        /// </summary>
        Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        /// <summary>
        /// True only while Init runs. ToolClick, AfterToolCloseup and AfterRibbonTabSelected test
        /// it and ignore the event, so no command is dispatched while the ribbon and grid are still
        /// being set up. It is reset after Init's catch, so an exception during Init still clears
        /// it.
        /// </summary>
        bool initializing;
        /// <summary>
        /// Set by Init once the toolbar and the grid have initialized with Ok. While it is false,
        /// the Activated handler calls grdMMIs.XmlToStructure, so the structure still gets loaded
        /// on the first activation after a failed or partial Init.
        /// </summary>
        bool StructureLoaded;
        /// <summary>
        /// Shared between the command helpers and the two ribbon event handlers. Each handler sets
        /// it to null before dispatching, a helper fills it with a Problem line and a Solution line
        /// when its RetCodes is not acceptable, and the handler shows it in one popup and sets it
        /// back to null.
        /// </summary>
        List<string> errorMessages;

        /// <summary>
        /// Designer container; it owns the tooltip manager and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraPanel ultraPanel2;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        /// <summary>
        /// Does the actual work for almost every command. It is created in InitializeComponent, but
        /// its Init, SetSource and the other setup calls are made by this form's public methods,
        /// not by the constructor.
        /// </summary>
        private BrowserOfPackages grdMMIs;

        /// <summary>
        /// The four background images are static, so they are read from the project resources once
        /// for the type and every instance of the form shares the same Image objects.
        /// </summary>
        private static System.Drawing.Image Background_Standard = GigaTouch.Properties.Resources.MainBackground;
        private static System.Drawing.Image Background_Drop = GigaTouch.Properties.Resources.DropBackground;
        private static System.Drawing.Image Background_NoDrop = GigaTouch.Properties.Resources.NoDropBackground;
        private static System.Drawing.Image Background_CheckDrop = GigaTouch.Properties.Resources.CheckBackground;

        /// <summary>
        /// Only runs the designer setup. Init must be called separately, after the form has been
        /// given a frmMain parent, because InitToolbarMenu casts ParentForm to frmMain.
        /// </summary>
        public frmPackages()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }

        /// <summary>
        /// Wired to FormClosing in InitializeComponent; the body is empty, so closing is never
        /// cancelled here.
        /// </summary>
        void frmMMI_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// Performs initializations.
        /// 
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        public GigaTouchGlobal.RetCodes Init()
        {
            // Every step below runs only while ret is still Ok, so the first failing step decides
            // the code returned and the later steps are skipped, while their log markers are still
            // written.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Any exception is logged and swallowed; ret then keeps whatever the last finished
            // step returned, which is Ok if the throw came before any step failed.
            try
            {
                // Set before the first ribbon change so that any tool event raised during setup is
                // ignored by the handlers.
                initializing = true;

                // Each step is bracketed by a ">" and a "<" log line, so the last ">" without a
                // matching "<" in the log shows which step was interrupted.
                GigaTouchGlobal.WriteLog("Init frmMMI >");
                GigaTouchGlobal.WriteLog("Init Toolbar >");
                // The toolbar comes first: InitTextes below captions the tools created here and
                // asks the grid for its context menu, so both the toolbar and the grid must be
                // ready before texts are applied.
                if (ret == GigaTouchGlobal.RetCodes.Ok) ret = InitToolbarMenu();
                GigaTouchGlobal.WriteLog("Init Toolbar <");

                GigaTouchGlobal.WriteLog("Init BrowserOfMMI >");
                // The grid is initialized with Program.GTRedux; a non-Ok code here skips texts,
                // selection and the update check.
                if (ret == GigaTouchGlobal.RetCodes.Ok) ret = this.grdMMIs.Init(Program.GTRedux);
                GigaTouchGlobal.WriteLog("Init BrowserOfMMI <");

                GigaTouchGlobal.WriteLog("Init Textes >");
                // StructureLoaded is set as soon as this branch is entered, whatever InitTextes
                // returns, because toolbar and grid have both succeeded by this point.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ret = InitTextes();
                    StructureLoaded = true;
                }
                GigaTouchGlobal.WriteLog("Init Textes <");

                GigaTouchGlobal.WriteLog("Select >");
                // Gives the grid focus so keyboard input goes to the browser as soon as the form
                // is shown.
                if (ret == GigaTouchGlobal.RetCodes.Ok) this.grdMMIs.Select();
                GigaTouchGlobal.WriteLog("Select <");


                // On failure the user sees one popup with the step's problem text and suggested
                // solution, the problem is written to the log, and ret is replaced with
                // FailButTraced so the caller can tell the failure has already been reported.
                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("MainFormInitialization"), LocalizationManager.GetString("InitializationProblems") + Environment.NewLine + GigaTouchGlobal.RetCodesToString(ret) + Environment.NewLine + GigaTouchGlobal.RetCodesToSolution(ret), true);

                    GigaTouchGlobal.WriteLog("frmMMI Initialization problem: " + GigaTouchGlobal.RetCodesToString(ret));
                    ret = GigaTouchGlobal.RetCodes.FailButTraced;
                }
                else
                {

                    // Reached only when every step succeeded. The update check is skipped in
                    // command-line mode or when the user configuration turns it off; when it runs,
                    // with false meaning it was not asked for by the user, its code becomes Init's
                    // return value.
                    GigaTouchGlobal.WriteLog("UpdateGT >");
                    // Up-to-date check
                    if (!Program.CommandLineMode && Program.UserConfig.CheckForUpgradesOnStartUp)
                        ret = UpdateGT(false);
                    GigaTouchGlobal.WriteLog("UpdateGT <");
                }

                GigaTouchGlobal.WriteLog("Init frmMMI <");

            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Outside the try, so the flag is cleared whether Init succeeded, failed, or threw.
            initializing = false;

            return ret;
        }// Init


        /// <summary>
        /// Runs on every activation of the form, not only the first. It falls back to loading the
        /// structure, restores or refreshes the grid layout, and handles the one-time change-log
        /// popup.
        /// </summary>
        void frmMMI_Activated(object sender, EventArgs e)
        {
            // Holds the "show at start-up" choice; the popup receives it by ref and may toggle it.
            bool bShowChangeLog = false;

            try
            {
                // Covers the case where Init stopped before StructureLoaded was set.
                if (!StructureLoaded)
                    this.grdMMIs.XmlToStructure();

                // With no selected row, the layout is rebuilt around the first row with the
                // repository map's LastEdited value; otherwise the existing selection is kept and
                // the grid is only redrawn.
                if (this.grdMMIs.NoSelectedRows)
                    this.grdMMIs.SetRowLayout(this.grdMMIs.FirstRow, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
                else
                    this.grdMMIs.Refresh();

                // Popup di informazioni su GigaTouch
                if (Program.VersionChanged)
                {
                    // The popup starts from the stored preference; if the user changes the
                    // checkbox the new value differs and is written back with SaveMode.Overwrite,
                    // otherwise nothing is saved.
                    bShowChangeLog = Program.UserConfig.ShowChangeLogAtStartUp;
                    GigaTouch.GTGlobal.PopupManager.ShowChangeLogPopup(this, ref bShowChangeLog);
                    if (bShowChangeLog != Program.UserConfig.ShowChangeLogAtStartUp)
                    {
                        Program.UserConfig.ShowChangeLogAtStartUp = bShowChangeLog;
                        Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                    }
                    // Cleared here so later activations do not show the change log again.
                    Program.VersionChanged = false;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the popup or the save, is only logged;
                // activation continues.
                GigaTouchGlobal.WriteException(ex);
            }

        }// frmMMI_Activated


        /// <summary>
        /// Performs the initialization of texts.
        /// 
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes InitTextes()
        {
            // Returns Ok unless a step fails; an exception is logged and leaves ret as the last
            // step's code. Init calls this once, and ChooseLanguage calls it again after a
            // language change to re-caption everything.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Toolbar captions first; the grid's context menu is built only when they
                // succeeded.
                ret = InitToolbarTextes();

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                    ret = this.grdMMIs.InitContextMenu();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }// InitTextes



        /// <summary>
        /// Sets the data for grid and datasources.
        /// 
        /// </summary>
        /// <param name="pDataSource">
        /// IN - contains GigaTouch DataSet
        /// </param>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// - Datasource is correctly setted (not null)
        /// </remarks>
        public GigaTouchGlobal.RetCodes SetSource(System.Data.DataSet pDataSource)
        {
            // No try/catch here, so an exception from the grid reaches the caller. With a null
            // grid nothing is done and Ok is returned. The caller is expected to pass a non-null
            // DataSet.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            if (this.grdMMIs != null)
            {
                // Bind the data, redraw the layout, then expand all nodes; each step runs only if
                // the previous one returned Ok, so a failed bind leaves the grid unredrawn.
                ret = this.grdMMIs.SetSource(pDataSource);

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                    ret = this.grdMMIs.RedrawLayout();

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                    ret = this.grdMMIs.UnfoldAll();
            }

            return ret;
        }// SetSource


        /// <summary>
        /// Assegna il menu di comando [Toolbar] utilizzando il toolbarmanager centrale.
        /// </summary>
        /// <returns>RetCodes containing information about the outcome of the operation.</returns>
        /// <remarks>The following are expected to have been correctly set by the caller:...
        /// </remarks>
        public GigaTouchGlobal.RetCodes InitToolbarMenu()
        {
            // The returned code comes only from InitToolbarGeneralSettings; an exception thrown
            // after that call is logged by the catch and does not change the value returned.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {

                // The manager belongs to the parent frmMain, not to this form, so the Clear calls
                // below reset the parent's whole ribbon. The cast throws if ParentForm is not a
                // frmMain, and the exception is caught and logged.
                this.ultraToolbarsManager1 = ((frmMain)this.ParentForm).MyToolBarManager;


                // Initialization of User Interface
                ret = GigaTouchGlobal.InitToolbarGeneralSettings(this.ultraToolbarsManager1);

                // Docking within the parent makes the ribbon appear on frmMain rather than on this
                // borderless child form.
                this.ultraToolbarsManager1.DockWithinContainer = this.ParentForm;


                // Ribbon tabs

                Infragistics.Win.UltraWinToolbars.RibbonTab MyTab;

                // Reused for every group and tool below; each new instance is added to the manager
                // before the variable is reassigned.
                Infragistics.Win.UltraWinToolbars.RibbonGroup menuGroup;
                Infragistics.Win.UltraWinToolbars.ButtonTool cmdMenu;


                // Clear Ribbon
                this.ultraToolbarsManager1.Ribbon.Tabs.Clear();
                // Tabs are cleared before tools, and both before anything is added, so every run
                // of this method starts from an empty ribbon with no tool keys left over.
                this.ultraToolbarsManager1.Tools.Clear();


                // Root
                MyTab = new Infragistics.Win.UltraWinToolbars.RibbonTab("tabName_Archive");
                // Tab keys double as lookup keys for the group code below and as localization keys
                // in InitToolbarTextes, so renaming a key means renaming its text entry too.
                this.ultraToolbarsManager1.Ribbon.Tabs.Add(MyTab);

                MyTab = new Infragistics.Win.UltraWinToolbars.RibbonTab("tabName_DatabaseGT");
                this.ultraToolbarsManager1.Ribbon.Tabs.Add(MyTab);

                // Settings tab
                MyTab = new Infragistics.Win.UltraWinToolbars.RibbonTab("tabName_Settings");
                this.ultraToolbarsManager1.Ribbon.Tabs.Add(MyTab);

                // Superuser tab
                MyTab = new Infragistics.Win.UltraWinToolbars.RibbonTab("tabName_SuperUser");
                this.ultraToolbarsManager1.Ribbon.Tabs.Add(MyTab);



                // Groups of tabname_Root

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_GigaTouch");
                // Large tool size is applied to every group. This group stays visible whatever row
                // is selected; ChooseObjectToolbar never touches it.
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_StructureIO");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                // Hidden at start; ChooseObjectToolbar shows it only when a Structure row is
                // selected.
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_Structure");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                // Hidden at start, shown for Structure rows together with grpName_StructureIO and
                // grpName_StructureAdministration.
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_StructureAdministration");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                // Shown with the other Structure groups; it receives Sync, BackupCollection and
                // RestoreCollection below.
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_StructureAdministrationDB");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                // The two groups on the Database tab have no Visible change here or in
                // ChooseObjectToolbar, so they are shown whenever that tab is.
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_DatabaseGT"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("DatabaseGT");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                // Its key "DatabaseGT" has no prefix, so its caption is looked up under that bare
                // key in InitToolbarTextes.
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_DatabaseGT"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_FolderIO");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                // Folder groups start hidden and are shown only for Folder rows.
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_Folder");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_PackageIO");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                // The Package groups and the five sub-node groups below start hidden and are shown
                // together when a Package row is selected.
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_Package");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("MMISubNode");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                // Each sub-node group's tools are enabled or disabled by one SubPackages flag in
                // ChooseObjectToolbar (MMI, Playlist, Setup, Database, Planogram).
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("PlaylistSubNode");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("SetupSubNode");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("DatabaseSubNode");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("PlanogramSubNode");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                menuGroup.Visible = false;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups.Add(menuGroup);


                // Gruppi di tabname_Settings

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_Settings");
                // The only group on the Settings tab; it is always visible when the tab is.
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Settings"].Groups.Add(menuGroup);


                // Gruppi di tabname_SuperUser
                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_ExternalOperations");
                // The SuperUser groups are created for every user; for a non-superuser the tab is
                // hidden later and the groups stay empty.
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_Version");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups.Add(menuGroup);

                menuGroup = new Infragistics.Win.UltraWinToolbars.RibbonGroup("grpName_StringTables");
                menuGroup.PreferredToolSize = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups.Add(menuGroup);


                // Pulsanti comandi
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Import");
                // Each command is created once in the manager's Tools collection with the same
                // image for small and large display, and then placed into one or more groups by
                // key. All placements share SharedProps, so a caption or Enabled value set on the
                // tool applies to every place it appears.
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdImport;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdImport;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                // Placed both in grpName_GigaTouch and in the application menu.
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ShowHelp");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdShowHelp;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdShowHelp;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ChangeLog");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdChangeLog;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdChangeLog;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_MachineCompatibility");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdMachineCompatibility;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdMachineCompatibility;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_SystemCompatibility");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdSystemCompatibility;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdSystemCompatibility;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_About");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdAbout;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdAbout;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                // Fold/Unfold are placed only in grpName_Structure; the click handler maps them
                // straight to the grid.
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_UnfoldAll");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdUnfoldAll;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdUnfoldAll;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_FoldAll");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdFoldAll;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdFoldAll;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_OpenDatabaseGT");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenDatabaseGT;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenDatabaseGT;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                // Sync, backup and restore live in the structure administration group;
                // backup/restore of the database go to the Database tab instead.
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Sync");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdSync;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdSync;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_BackupCollection");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdBackupCollection;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdBackupCollection;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_BackupDatabase");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdBackupDatabase;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdBackupDatabase;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_RestoreCollection");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdRestoreCollection;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdRestoreCollection;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_RestoreDatabase");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdRestoreDatabase;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdRestoreDatabase;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                // Its Enabled state is set further down from VersionManager.IsVistaOrBetter before
                // it is placed.
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_UpdateGT");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdUpdateGT;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdUpdateGT;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_UpdateDb");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdUpdateDb;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdUpdateDb;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_UploadDb");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdUploadDb;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdUploadDb;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_CheckFolder");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdCheckFolder;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdCheckFolder;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_CleanFolder");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdCleanFolder;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdCleanFolder;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                // Paste is placed in three groups (Structure, Folder and Package), each placement
                // sharing the one tool.
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Paste");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdPaste;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdPaste;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_AddFolder");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdAddFolder;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdAddFolder;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Cut");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdCut;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdCut;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Copy");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdCopy;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdCopy;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Rename");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdRename;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdRename;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_EditDescription");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdEditDescription;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdEditDescription;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Duplicate");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdDuplicate;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdDuplicate;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Remove");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdRemove;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdRemove;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Export");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExport;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExport;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                // Placed in grpName_Package; the click handler sends both this key and
                // cmdName_CheckFolder to the same grid Check method.
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_CheckMMI");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdCheckMMI;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdCheckMMI;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Pack");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdPack;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdPack;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                // Added to a group only for superusers, further down.
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Unpack");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdUnpack;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdUnpack;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                // The five Open/Sync tools from here on are placed into the sub-node groups that
                // ChooseObjectToolbar enables per SubPackages flag.
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_OpenMMI");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenMMI;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenMMI;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_OpenPlaylist");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenPlaylist;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenPlaylist;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_OpenSetup");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenSetup;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenSetup;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ReportSetup");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdReportSetup;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdReportSetup;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_OpenDatabase");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenDatabase;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenDatabase;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_SyncDatabase");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdSyncDatabase;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdSyncDatabase;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_SyncDbSettings");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdSyncDbSettings;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdSyncDbSettings;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_OpenPlanogram");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenPlanogram;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdOpenPlanogram;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Language");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdLanguage;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdLanguage;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Registration");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdRegistration;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdRegistration;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Options");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdOptions;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdOptions;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                // The key and the icon field have different names; the captions come from the key,
                // the image from the field.
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ScpCommSettings");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdShowScpSettings;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdShowScpSettings;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ShowVersioningHelp");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdShowVersioningHelp;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdShowVersioningHelp;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                // The superuser-only tools from here down are always created but placed in groups
                // only when Program.SuperUser is true.
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ExternalPackageSyntaxCheck");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalPackageSyntaxCheck;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalPackageSyntaxCheck;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ExternalPackageLogicCheck");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalPackageLogicCheck;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalPackageLogicCheck;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ExternalPackageUnpack");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalPackageUnpack;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalPackageUnpack;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ExternalPackagePack");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalPackagePack;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalPackagePack;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ExternalStringPreparation");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalStringPreparation;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalStringPreparation;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ExternalMenuStringPreparation");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalMenuStringPreparation;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalMenuStringPreparation;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ExternalMenuFlowchart");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalMenuFlowchart;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalMenuFlowchart;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ExternalMessagesXmlPreparation");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalMessagesXmlPreparation;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalMessagesXmlPreparation;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ExternalMenuDirectivesPreparation");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalMenuDirectivesPreparation;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalMenuDirectivesPreparation;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_ExternalStringFilesPreparation");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalStringFilesPreparation;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExternalStringFilesPreparation;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_TestFileSend");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdTestFileSend;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdTestFileSend;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);

                // Exit is placed only in the application menu.
                cmdMenu = new Infragistics.Win.UltraWinToolbars.ButtonTool("cmdName_Exit");
                cmdMenu.SharedProps.AppearancesSmall.Appearance.Image = GigaTouchGlobal.Icon_cmdExit;
                cmdMenu.SharedProps.AppearancesLarge.Appearance.Image = GigaTouchGlobal.Icon_cmdExit;
                this.ultraToolbarsManager1.Tools.Add(cmdMenu);


                // Tools in root
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_GigaTouch"].Tools.AddTool("cmdName_ShowHelp");

                // Structure group content: Paste, EditDescription, FoldAll, UnfoldAll, AddFolder.
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Structure"].Tools.AddTool("cmdName_Paste");


                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Structure"].Tools.AddTool("cmdName_EditDescription");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Structure"].Tools.AddTool("cmdName_FoldAll");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Structure"].Tools.AddTool("cmdName_UnfoldAll");


                
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Structure"].Tools.AddTool("cmdName_AddFolder");


                // Tools in tabName_Archive
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_StructureIO"].Tools.AddTool("cmdName_Import");

                // Structure administration: sync plus collection backup/restore.
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_StructureAdministration"].Tools.AddTool("cmdName_Sync");

                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_StructureAdministration"].Tools.AddTool("cmdName_BackupCollection");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_StructureAdministration"].Tools.AddTool("cmdName_RestoreCollection");


                // Tools in tabName_DatabaseGT
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_DatabaseGT"].Groups["grpName_StructureAdministrationDB"].Tools.AddTool("cmdName_BackupDatabase");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_DatabaseGT"].Groups["grpName_StructureAdministrationDB"].Tools.AddTool("cmdName_RestoreDatabase");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_DatabaseGT"].Groups["DatabaseGT"].Tools.AddTool("cmdName_OpenDatabaseGT");


                // Folder group: clipboard commands, rename, description, remove and add-folder.
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Folder"].Tools.AddTool("cmdName_Cut");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Folder"].Tools.AddTool("cmdName_Copy");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Folder"].Tools.AddTool("cmdName_Paste");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Folder"].Tools.AddTool("cmdName_Duplicate");

                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Folder"].Tools.AddTool("cmdName_Rename");

                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Folder"].Tools.AddTool("cmdName_EditDescription");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Folder"].Tools.AddTool("cmdName_Remove");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Folder"].Tools.AddTool("cmdName_AddFolder");


                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_FolderIO"].Tools.AddTool("cmdName_Import");


                // Package group has the same clipboard and edit commands as the folder group plus
                // CheckMMI; Unpack is appended below for superusers.
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Tools.AddTool("cmdName_Cut");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Tools.AddTool("cmdName_Copy");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Tools.AddTool("cmdName_Paste");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Tools.AddTool("cmdName_Duplicate");

                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Tools.AddTool("cmdName_Rename");

                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Tools.AddTool("cmdName_EditDescription");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Tools.AddTool("cmdName_Remove");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Tools.AddTool("cmdName_CheckMMI");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Tools.AddTool("cmdName_AddFolder");

                // Package IO has both Import and Export, whereas the Structure and Folder IO
                // groups only have Import.
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_PackageIO"].Tools.AddTool("cmdName_Import");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_PackageIO"].Tools.AddTool("cmdName_Export");

                // One open command per sub-node; Setup has OpenSetup and ReportSetup, Database has
                // three tools.
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["MMISubNode"].Tools.AddTool("cmdName_OpenMMI");

                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlaylistSubNode"].Tools.AddTool("cmdName_OpenPlaylist");

                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["SetupSubNode"].Tools.AddTool("cmdName_OpenSetup");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["SetupSubNode"].Tools.AddTool("cmdName_ReportSetup");

                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["DatabaseSubNode"].Tools.AddTool("cmdName_OpenDatabase");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["DatabaseSubNode"].Tools.AddTool("cmdName_SyncDatabase");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["DatabaseSubNode"].Tools.AddTool("cmdName_SyncDbSettings");


                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlanogramSubNode"].Tools.AddTool("cmdName_OpenPlanogram");

                // Appended after the other package tools, so for superusers Unpack appears last in
                // grpName_Package.
                if (Program.SuperUser)
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Tools.AddTool("cmdName_Unpack");

                // Tools in tabName_Settings
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Settings"].Groups["grpName_Settings"].Tools.AddTool("cmdName_Language");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Settings"].Groups["grpName_Settings"].Tools.AddTool("cmdName_Options");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Settings"].Groups["grpName_Settings"].Tools.AddTool("cmdName_ScpCommSettings");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Settings"].Groups["grpName_Settings"].Tools.AddTool("cmdName_SystemCompatibility");
                // UpdateGT is enabled only when IsVistaOrBetter returns true; because SharedProps
                // is shared, this one setting also covers the copy placed in the application menu,
                // where the same value is assigned again.
                this.ultraToolbarsManager1.Tools["cmdName_UpdateGT"].SharedProps.Enabled = (GigaTouch.GTGlobal.VersionManager.IsVistaOrBetter());
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Settings"].Groups["grpName_Settings"].Tools.AddTool("cmdName_UpdateGT");
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Settings"].Groups["grpName_Settings"].Tools.AddTool("cmdName_ChangeLog");


                // Tools in tabName_SuperUser
                this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Visible = Program.SuperUser;
                if (Program.SuperUser)
                {
                    // UpdateDb follows the same IsVistaOrBetter rule as UpdateGT.
                    this.ultraToolbarsManager1.Tools["cmdName_UpdateDb"].SharedProps.Enabled = (GigaTouch.GTGlobal.VersionManager.IsVistaOrBetter());
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_Version"].Tools.AddTool("cmdName_UpdateDb");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_Version"].Tools.AddTool("cmdName_UploadDb");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_Version"].Tools.AddTool("cmdName_ShowVersioningHelp");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_ExternalOperations"].Tools.AddTool("cmdName_ExternalPackageSyntaxCheck");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_ExternalOperations"].Tools.AddTool("cmdName_ExternalPackageLogicCheck");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_ExternalOperations"].Tools.AddTool("cmdName_ExternalPackagePack");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_ExternalOperations"].Tools.AddTool("cmdName_ExternalPackageUnpack");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_StringTables"].Tools.AddTool("cmdName_ExternalStringPreparation");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_StringTables"].Tools.AddTool("cmdName_ExternalMenuStringPreparation");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_StringTables"].Tools.AddTool("cmdName_ExternalMenuFlowchart");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_StringTables"].Tools.AddTool("cmdName_ExternalMessagesXmlPreparation");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_StringTables"].Tools.AddTool("cmdName_ExternalMenuDirectivesPreparation");
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_StringTables"].Tools.AddTool("cmdName_ExternalStringFilesPreparation");
                    // TestFileSend joins the external operations group after the string-table
                    // tools are placed.
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Groups["grpName_ExternalOperations"].Tools.AddTool("cmdName_TestFileSend");
                }


                // Application menu left area: About, SystemCompatibility, ShowHelp, UpdateGT,
                // ChangeLog and Exit, in that order.
                this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_About");
                this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_SystemCompatibility");
                this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_ShowHelp");
                this.ultraToolbarsManager1.Tools["cmdName_UpdateGT"].SharedProps.Enabled = (GigaTouch.GTGlobal.VersionManager.IsVistaOrBetter());
                this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_UpdateGT");
                this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_ChangeLog");
                this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_Exit");

            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }// InitToolbarMenu


        /// <summary>
        /// Rewrites every caption from the localization table by key, so it can be rerun after a
        /// language change without rebuilding the ribbon. It returns Ok on every path; an exception
        /// is only logged, leaving any captions not yet set unchanged.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitToolbarTextes()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {

                // With no manager (InitToolbarMenu not run), nothing is captioned and Ok is still
                // returned.
                if (this.ultraToolbarsManager1 != null)
                {

                    // Ribbon tabs
                    foreach (Infragistics.Win.UltraWinToolbars.RibbonTab MyTab in this.ultraToolbarsManager1.Ribbon.Tabs)
                    {
                        // Tab and group captions are looked up with their keys, e.g. tab
                        // "tabName_Settings" gets GetString("tabName_Settings").
                        MyTab.Caption = LocalizationManager.GetString(MyTab.Key);

                        // Groups
                        foreach (Infragistics.Win.UltraWinToolbars.RibbonGroup menuGroup in MyTab.Groups)
                        {
                            menuGroup.Caption = LocalizationManager.GetString(menuGroup.Key);
                        }
                    }


                    // Pulsanti comandi
                    foreach (Infragistics.Win.UltraWinToolbars.ToolBase cmdMenu in this.ultraToolbarsManager1.Tools)
                    {
                        // A tool's caption and tooltip title use the tool key; the tooltip body
                        // uses the key with a "Description_" prefix. For example, cmdName_Sync
                        // gets GetString("cmdName_Sync") as caption and title and
                        // GetString("Description_cmdName_Sync") as tooltip text.
                        cmdMenu.SharedProps.Caption = LocalizationManager.GetString(cmdMenu.Key);

                        cmdMenu.SharedProps.ToolTipTitle = LocalizationManager.GetString(cmdMenu.Key);
                        cmdMenu.SharedProps.ToolTipText = LocalizationManager.GetString("Description_" + cmdMenu.Key);
                    }
                }

            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }// InitToolbarTextes


        /// <summary>
        /// Sceglie menu da visualizzare, in funzione del nodo selezionato nella struttura
        /// </summary>
        /// <param name="objType">
        /// IN - Tipo di indice selezionato da cui determinare la toolbar da attivare
        /// </param>
        /// <param name="pSubPackages">
        /// IN - Sottogestioni attive per il pack selezionato
        /// </param>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// - 
        /// </remarks>
        private GigaTouchGlobal.RetCodes ChooseObjectToolbar(GigaTouchGlobal.ArchiveObject objType, SubPackages pSubPackages)
        {
            // Returns Ok on every path; the result of the selection is purely visual. Called from
            // grdPackages_ChangeRowSelected each time the grid's selected row changes.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // The Archive tab is looked up by a linear scan before the string indexer is used, so
            // when the ribbon has no such tab, no group is changed.
            bool tabExists = false;

            try
            {
                // Determino se la tab esiste
                if (this.ultraToolbarsManager1.Ribbon.Tabs != null)
                {
                    // Stops at the first tab whose key matches.
                    for (int i = 0; i < this.ultraToolbarsManager1.Ribbon.Tabs.Count; i++)
                    {
                        if (this.ultraToolbarsManager1.Ribbon.Tabs[i].Key == "tabName_Archive")
                        {
                            tabExists = true;
                            break;
                        }
                    }
                }

                // Visualizzo i gruppi di competenza
                if (tabExists)
                {

                    // All context groups are hidden first, then the switch shows only the set for
                    // the selected object type. An ArchiveObject value without a case leaves every
                    // context group hidden.
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Structure"].Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_StructureIO"].Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_StructureAdministration"].Visible = false;

                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Folder"].Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_FolderIO"].Visible = false;

                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_PackageIO"].Visible = false;

                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["MMISubNode"].Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlaylistSubNode"].Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["SetupSubNode"].Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["DatabaseSubNode"].Visible = false;
                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlanogramSubNode"].Visible = false;


                    switch (objType)
                    {
                        // Structure row: structure tools, structure import and structure
                        // administration.
                        case GigaTouchGlobal.ArchiveObject.Structure:
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Structure"].Visible = true;
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_StructureIO"].Visible = true;
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_StructureAdministration"].Visible = true;
                            break;

                        // Folder row: folder tools and folder import.
                        case GigaTouchGlobal.ArchiveObject.Folder:
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Folder"].Visible = true;
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_FolderIO"].Visible = true;
                            break;

                        case GigaTouchGlobal.ArchiveObject.Package:
                            // A null SubPackages is replaced with new SubPackages(false) so the
                            // flag reads below need no null checks.
                            if (pSubPackages == null)
                                pSubPackages = new SubPackages(false);

                            // Package row: package tools, package IO and all five sub-node groups
                            // are shown; whether their tools can be used is decided next.
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Package"].Visible = true;
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["grpName_PackageIO"].Visible = true;
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["MMISubNode"].Visible = true;
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlaylistSubNode"].Visible = true;
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["SetupSubNode"].Visible = true;
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["DatabaseSubNode"].Visible = true;
                            this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlanogramSubNode"].Visible = true;

                            // Subpackages
                            if (this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["MMISubNode"].Tools != null)
                            {
                                for (int i = 0; i < this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["MMISubNode"].Tools.Count; i++)
                                {
                                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["MMISubNode"].Tools[i].SharedProps.Enabled = pSubPackages.MMI;
                                }
                            }
                            // Playlist group follows pSubPackages.Playlist.
                            if (this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlaylistSubNode"].Tools != null)
                            {
                                for (int i = 0; i < this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlaylistSubNode"].Tools.Count; i++)
                                {
                                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlaylistSubNode"].Tools[i].SharedProps.Enabled = pSubPackages.Playlist;
                                }
                            }
                            // Both setup tools follow pSubPackages.Setup.
                            if (this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["SetupSubNode"].Tools != null)
                            {
                                for (int i = 0; i < this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["SetupSubNode"].Tools.Count; i++)
                                {
                                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["SetupSubNode"].Tools[i].SharedProps.Enabled = pSubPackages.Setup;
                                }
                            }
                            // All three database tools follow pSubPackages.Database.
                            if (this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["DatabaseSubNode"].Tools != null)
                            {
                                for (int i = 0; i < this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["DatabaseSubNode"].Tools.Count; i++)
                                {
                                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["DatabaseSubNode"].Tools[i].SharedProps.Enabled = pSubPackages.Database;
                                }
                            }
                            // Planogram tool follows pSubPackages.Planogram.
                            if (this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlanogramSubNode"].Tools != null)
                            {
                                for (int i = 0; i < this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlanogramSubNode"].Tools.Count; i++)
                                {
                                    this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Archive"].Groups["PlanogramSubNode"].Tools[i].SharedProps.Enabled = pSubPackages.Planogram;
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

            return ret;
        }// ChooseObjectToolbar




        /// <summary>
        /// Central dispatcher for ribbon clicks. The helpers' return codes are not read here;
        /// outcomes reach the user through errorMessages, the grid's ErrorMessages, or the grid's
        /// TestResults, shown after the switch.
        /// </summary>
        public void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // Cleared first so messages from an earlier command are never shown for this one.
            errorMessages = null;

            try
            {

                // Clicks during Init are ignored entirely, including the popup logic below, which
                // then finds nothing to show unless the grid already holds messages or results.
                if (!this.initializing)
                {
                    // Rifiuto eventuali modifiche a sessioni aperte
                    if (this.grdMMIs.FormOperation != GigaTouchGlobal.FormOperation.None)
                        this.grdMMIs.AcceptSuspendedChanges();


                    if (e.Tool != null)
                    {
                        // Dispatch by tool key; a key with no case does nothing. Keys must match
                        // those created in InitToolbarMenu exactly.
                        switch (e.Tool.Key)
                        {
                            case "cmdName_Exit":
                                Exit();
                                break;

                            // Import is the same command from the Structure, Folder and Package IO
                            // groups; which node it applies to is left to the grid.
                            case "cmdName_Import":
                                this.grdMMIs.ImportPackage();
                                break;

                            case "cmdName_ShowHelp":
                                ShowHelp();
                                break;

                            case "cmdName_ChangeLog":
                                ShowChangeLog();
                                break;

                            case "cmdName_MachineCompatibility":
                                ShowMachineCompatibility();
                                break;

                            case "cmdName_SystemCompatibility":
                                ShowSystemCompatibility();
                                break;

                            case "cmdName_About":
                                ShowAbout();
                                break;

                            // Structure
                            case "cmdName_FoldAll":
                                this.grdMMIs.FoldAll();
                                break;

                            case "cmdName_UnfoldAll":
                                this.grdMMIs.UnfoldAll();
                                break;

                            case "cmdName_Sync":
                                this.grdMMIs.Sync();
                                break;

                            case "cmdName_BackupCollection":
                                this.grdMMIs.BackupCollection();
                                break;

                            case "cmdName_RestoreCollection":
                                this.grdMMIs.RestoreCollection();
                                break;

                            case "cmdName_BackupDatabase":
                                this.grdMMIs.BackupDatabase();
                                break;

                            case "cmdName_RestoreDatabase":
                                this.grdMMIs.RestoreDatabase();
                                break;

                            case "cmdName_OpenDatabaseGT":
                                this.grdMMIs.OpenDatabaseGT();
                                break;

                            // Passing true marks these as user-initiated, unlike Init's start-up
                            // UpdateGT(false).
                            case "cmdName_UpdateGT":
                                UpdateGT(true);
                                break;

                            case "cmdName_UpdateDb":
                                UpdateDb(true);
                                break;

                            case "cmdName_UploadDb":
                                UploadDb(true);
                                break;

                            // Folder
                            case "cmdName_AddFolder":
                                this.grdMMIs.AddFolder();
                                break;

                            // Both check commands call the same grid Check; what it checks depends
                            // on the grid's current selection.
                            case "cmdName_CheckFolder":
                                this.grdMMIs.Check();
                                break;

                            case "cmdName_Paste":
                                this.grdMMIs.Paste();
                                break;

                            // Package
                            case "cmdName_OpenMMI":
                                this.grdMMIs.OpenMMI();
                                break;

                            case "cmdName_OpenPlaylist":
                                this.grdMMIs.OpenPlaylist();
                                break;

                            case "cmdName_OpenSetup":
                                this.grdMMIs.OpenSetup();
                                break;

                            case "cmdName_ReportSetup":
                                this.grdMMIs.ReportSetup();
                                break;

                            case "cmdName_OpenDatabase":
                                this.grdMMIs.OpenDatabase();
                                break;

                            case "cmdName_SyncDatabase":
                                this.grdMMIs.SyncDatabase();
                                break;

                            case "cmdName_SyncDbSettings":
                                this.grdMMIs.SyncDatabaseSettings();
                                break;

                            case "cmdName_OpenPlanogram":
                                this.grdMMIs.OpenPlanogram();
                                break;

                            case "cmdName_Cut":
                                this.grdMMIs.Cut();
                                break;

                            case "cmdName_Copy":
                                this.grdMMIs.Copy();
                                break;

                            case "cmdName_Rename":
                                this.grdMMIs.RenameNode();
                                break;

                            case "cmdName_EditDescription":
                                this.grdMMIs.EditDescription();
                                break;

                            case "cmdName_Duplicate":
                                this.grdMMIs.Duplicate();
                                break;

                            case "cmdName_Remove":
                                this.grdMMIs.Remove();
                                break;

                            case "cmdName_Export":
                                this.grdMMIs.ExportPackage();
                                break;

                            case "cmdName_CheckMMI":
                                this.grdMMIs.Check();
                                break;

                            // Calls the grid's parameterless PackPackage, unlike
                            // ExternalPackagePack, which passes a file name chosen by the user.
                            case "cmdName_Pack":
                                this.grdMMIs.PackPackage();
                                break;

                            case "cmdName_Unpack":
                                this.grdMMIs.Unpack();
                                break;

                            case "cmdName_Language":
                                ChooseLanguage();
                                break;

                            case "cmdName_Registration":
                                ShowRegistration();
                                break;

                            case "cmdName_Options":
                                ShowOptions();
                                break;

                            // Network settings are handled by the grid rather than a local helper.
                            case "cmdName_ScpCommSettings":
                                this.grdMMIs.ShowNetworkSettings();
                                break;

                            // SuperUser command
                            case "cmdName_ExternalPackageSyntaxCheck":
                                ExternalPackageSyntaxCheck();
                                break;

                            case "cmdName_ExternalPackageLogicCheck":
                                ExternalPackageLogicCheck();
                                break;

                            case "cmdName_ShowVersioningHelp":
                                ShowVersioningHelp();
                                break;

                            case "cmdName_ExternalPackagePack":
                                ExternalPackagePack();
                                break;

                            case "cmdName_ExternalPackageUnpack":
                                ExternalPackageUnpack();
                                break;

                            case "cmdName_ExternalStringPreparation":
                                ExternalStringPreparation();
                                break;

                            case "cmdName_ExternalMenuStringPreparation":
                                ExternalMenuStringPreparation();
                                break;

                            case "cmdName_ExternalMenuFlowchart":
                                ExternalMenuFlowchart();
                                break;

                            case "cmdName_ExternalMessagesXmlPreparation":
                                ExternalMessagesXmlPreparation();
                                break;

                            case "cmdName_ExternalMenuDirectivesPreparation":
                                ExternalMenuDirectivesPreparation();
                                break;

                            case "cmdName_ExternalStringFilesPreparation":
                                ExternalStringFilesPreparation();
                                break;

                            case "cmdName_TestFileSend":
                                TestFileSend();
                                break;

                        }
                    }
                }


            }
            catch (Exception ex)
            {
                // An exception from any command is logged; the message handling below still runs.
                GigaTouchGlobal.WriteException(ex);
            }

            // If the helper produced no messages, the grid's ErrorMessages are copied into a new
            // list so clearing errorMessages below does not touch the grid's collection.
            if (errorMessages == null)
            {
                if (this.grdMMIs.ErrorMessages != null)
                    errorMessages = new List<string>(this.grdMMIs.ErrorMessages);
            }

            // Error messages take priority: when any exist, test results are not shown for this
            // click. The popup title is the localized text of the clicked tool's key.
            if (errorMessages != null && errorMessages.Count > 0)
            {
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                errorMessages = null;
            }
            else if (this.grdMMIs.TestResults != null && this.grdMMIs.TestResults.Count > 0)
            {
                // Results are shown only when there are no error messages, then TestResults is set
                // to null so the same results are not shown again after the next click.
                GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString(e.Tool.Key), this.grdMMIs.TestResults);
                this.grdMMIs.TestResults = null;
            }
        }// ultraToolbarsManager1_ToolClick


        /// <summary>
        /// Handles tab selection. The body performs no action for a non-null tab, so ret stays Ok
        /// and selecting a tab changes nothing.
        /// </summary>
        public void ultraToolbarsManager1_AfterRibbonTabSelected(object sender, Infragistics.Win.UltraWinToolbars.RibbonTabEventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {

                // Same initializing guard as the click handler.
                if (!this.initializing)
                {
                    if (e.Tab != null)
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Shows errorMessages under the tab key only when ret is not Ok.
            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, e.Tab.Key, errorMessages, true);
                errorMessages = null;
            }
        }// ultraToolbarsManager1_AfterRibbonTabSelected


        /// <summary>
        /// Follows the same steps as ToolClick: reset messages, accept pending grid changes,
        /// dispatch by key, then show messages or results. With no cases in its switch, its visible
        /// effects are accepting suspended changes and showing whatever the grid reports.
        /// </summary>
        public void ultraToolbarsManager1_AfterToolCloseup(object sender, Infragistics.Win.UltraWinToolbars.ToolDropdownEventArgs e)
        {
            errorMessages = null;

            try
            {

                // Events during Init are ignored.
                if (!this.initializing)
                {
                    // Rifiuto eventuali modifiche a sessioni aperte
                    if (this.grdMMIs.FormOperation != GigaTouchGlobal.FormOperation.None)
                        this.grdMMIs.AcceptSuspendedChanges();


                    // Dropdown tools would be dispatched by key here; no keys are handled.
                    if (e.Tool != null)
                    {
                        switch (e.Tool.Key)
                        {
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // As in ToolClick, the grid's messages are used only when this handler produced none.
            if (errorMessages == null)
            {
                if (this.grdMMIs.ErrorMessages != null)
                    errorMessages = new List<string>(this.grdMMIs.ErrorMessages);
            }

            // Messages first, otherwise test results, which are then cleared.
            if (errorMessages != null && errorMessages.Count > 0)
            {
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                errorMessages = null;
            }
            else if (this.grdMMIs.TestResults != null && this.grdMMIs.TestResults.Count > 0)
            {
                GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString(e.Tool.Key), this.grdMMIs.TestResults);
                this.grdMMIs.TestResults = null;
            }
        }// ultraToolbarsManager1_AfterToolCloseup


        ///------------------------------------------------------------------
        // private methods

        /// <summary>
        /// Exits the application.
        /// 
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes Exit()
        {
            // Starts Ok and is not reassigned, so the error-message branch below is not entered;
            // an exception is only logged.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Acts only when the MDI parent's type full name is "GigaTouch.frmMain"; then the
                // collection is closed through the parent and this form's layout is resumed.
                if (this.MdiParent != null && this.MdiParent.GetType().FullName == "GigaTouch.frmMain")
                {
                    ((frmMain)this.MdiParent).CloseCollection();
                    this.ResumeLayout();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
            }

            // EndWaiting runs on every path, even though Exit itself starts no wait indicator.
            GigaTouchGlobal.EndWaiting();
            return ret;
        }// Exit


        /// <summary>
        /// Visualizza l'help in linea.
        /// 
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes ShowHelp()
        {
            // Opens the user manual PDF in a separate process. A failure to start it is turned
            // into Problem/Solution lines in errorMessages.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // The wait indicator is titled with the localized caption of the help command.
                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ShowHelp"));

                System.Diagnostics.Process process = new System.Diagnostics.Process();
                process.EnableRaisingEvents = false;
                // The file name is built from the resource path, a "Localization" folder and the
                // localized "UserManual" string plus ".pdf", so each language can point to its own
                // manual. If GetString("UserManual") returned "Manual_EN", the path would end in
                // "\Localization\Manual_EN.pdf".
                process.StartInfo.FileName = GTGlobal.PathManager.ResourceFilesPath + "\\" + "Localization" + "\\" + LocalizationManager.GetString("UserManual") + ".pdf";

                // The wait indicator is closed before Start so it is gone when the viewer opens;
                // EndWaiting is also called again at the end on every path.
                GigaTouchGlobal.EndWaiting();
                process.Start();

                // The process Id is recorded in Program.StartedProcesses only after Start returned
                // without throwing.
                Program.StartedProcesses.Add(process.Id);

                ret = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception ex)
            {
                // Unlike most helpers, the code from WriteException becomes ret, so an exception
                // from Start produces error messages.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
            }

            GigaTouchGlobal.EndWaiting();
            return ret;
        }// ShowHelp

        private GigaTouchGlobal.RetCodes ShowChangeLog()
        {
            // Starts as NotImplemented; that value is what reaches the error messages if the popup
            // call throws before returning.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.NotImplemented;

            bool bShowChangeLog = false;

            try
            {
                // The popup receives the stored preference by ref; a change is saved with
                // Overwrite only when the value differs.
                bShowChangeLog = Program.UserConfig.ShowChangeLogAtStartUp;
                ret = GigaTouch.GTGlobal.PopupManager.ShowChangeLogPopup(this, ref bShowChangeLog);
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (bShowChangeLog != Program.UserConfig.ShowChangeLogAtStartUp)
                    {
                        Program.UserConfig.ShowChangeLogAtStartUp = bShowChangeLog;
                        ret = Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                    }
                }
                // Once the try body completes, ret is forced to Ok, so a non-Ok popup or save
                // result produces no error messages; only an exception leaves a non-Ok value for
                // the check below.
                ret = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Example: the popup throws, ret is still NotImplemented, and two lines built from
            // NotImplemented's text are placed in errorMessages.
            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
            }

            GigaTouchGlobal.EndWaiting();
            return ret;
        }// ShowChangeLog


        /// <summary>
        /// Visualizza le informazioni di registrazione.
        /// </summary>
        /// <returns>RetCodes containing information about the outcome of the operation. ...</returns>
        /// <remarks>The following are expected to have been correctly set by the caller:...
        /// </remarks>
        private GigaTouchGlobal.RetCodes ShowRegistration()
        {
            // Shows the registration popup with a mail subject and body; a cancel counts as
            // success.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;


            System.Windows.Forms.DialogResult dlgResult = DialogResult.None;
            try
            {
                // The subject is the executing assembly's name, ": ", and the localized
                // "RegistrationSubject" text; the body is the localized "RegistrationInstructions"
                // text.
                string mailSubject = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ": " + LocalizationManager.GetString("RegistrationSubject");
                string mailBody = LocalizationManager.GetString("RegistrationInstructions");
                // dlgResult is filled by the popup but not read afterwards; only the RetCodes
                // matters.
                ret = GigaTouch.GTGlobal.PopupManager.ShowRegistrationPopup(this, mailSubject, mailBody, out dlgResult);

                // OperationCancelled is mapped to Ok so closing the popup without action shows no
                // error.
                if (ret == GigaTouchGlobal.RetCodes.OperationCancelled)
                    ret = GigaTouchGlobal.RetCodes.Ok;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
            }

            GigaTouchGlobal.EndWaiting();
            return ret;
        }// ShowRegistration

        private GigaTouchGlobal.RetCodes ShowOptions()
        {
            // Returns the options popup's code; anything other than Ok, including a cancel code if
            // the popup returns one, produces Problem/Solution messages.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = GigaTouch.GTGlobal.PopupManager.ShowApplicationOptionsPopup(this);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
            }

            GigaTouchGlobal.EndWaiting();
            return ret;
        }// ShowOptions

        private GigaTouchGlobal.RetCodes ChooseLanguage()
        {
            // Starts as Fail; if the popup throws, Fail is returned. This helper never fills
            // errorMessages, so failures are only logged or returned.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;
            System.Windows.Forms.DialogResult dlgResult = DialogResult.None;

            // Working list handed to the popup by ref; it is written back to ActualLanguages only
            // after the user confirms with OK.
            List<GigaTouch.Localization.GigaTouchLanguageReference> tempLanguages = GigaTouch.Localization.LocalizationManager.ActualLanguages;

            try
            {
                // The localized texts passed are the popup title, the "Active" label, an empty
                // string, and the "AvailableLanguages" label.
                ret = GigaTouch.GTGlobal.PopupManager.ShowGigaLanguageChoosePopup(this, LocalizationManager.GetString("SelectApplicationLanguage"), LocalizationManager.GetString("Active"), "", LocalizationManager.GetString("AvailableLanguages"), ref tempLanguages, out dlgResult);

                // Both the popup code and the dialog result must be positive; any other outcome
                // leaves languages and configuration untouched.
                if (ret == GigaTouchGlobal.RetCodes.Ok && dlgResult == DialogResult.OK)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Language"), LocalizationManager.GetString("SettingApplicationLanguage") + "..", false);

                    // ActualLanguages is assigned even when the resulting ActualLanguage equals
                    // the stored LanguageId; in that case nothing is saved and no captions are
                    // rebuilt.
                    GigaTouch.Localization.LocalizationManager.ActualLanguages = tempLanguages;

                    if (Program.UserConfig.LanguageId != GigaTouch.Localization.LocalizationManager.ActualLanguage)
                    {
                        // The new language id is saved with Overwrite; only a successful save
                        // raises ApplicationLanguageChanged and rebuilds the ribbon and
                        // context-menu texts through InitTextes.
                        Program.UserConfig.LanguageId = GigaTouch.Localization.LocalizationManager.ActualLanguage;

                        ret = Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                            this.ApplicationLanguageChanged(this, new EventArgs());
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                            ret = this.InitTextes();
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Called on every path, closing the wait indicator opened when the user confirmed.
            GigaTouchGlobal.EndWaiting();
            return ret;
        }// ChooseLanguage

        private GigaTouchGlobal.RetCodes ShowMachineCompatibility()
        {
            // Shows the machine compatibility list in a results popup.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.TestNotPassed;

            List<TestResult> tests = null;

            try
            {
                tests = GTGlobal.VersionManager.MachineCompatibility;
                // ret is set to TestNotPassed after the list is read, and the switch below lets
                // that value through silently, so no error messages are produced unless ret holds
                // some other code.
                ret = GigaTouchGlobal.RetCodes.TestNotPassed;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // The Ok, OperationCancelled and TestNotPassed cases deliberately do nothing; any
            // other code becomes a Problem line and a Solution line.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();


            // The popup title is the assembly name, " - ", the localized version abbreviation,
            // GTVersion and the localized "is compatible with" phrase followed by ":". When the
            // popup is shown its code is returned, otherwise TestNotPassed.
            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " + GTGlobal.VersionManager.GTVersion + " " + LocalizationManager.GetString("MachineCompatibility_IsCompatibleWith") + ":", tests);

            return ret;
        }// ShowMachineCompatibility

        private GigaTouchGlobal.RetCodes ShowSystemCompatibility()
        {
            // Same flow as ShowMachineCompatibility, reading VersionManager.SystemCompatibility
            // and titling the popup with the command's caption.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.TestNotPassed;

            List<TestResult> tests = null;

            try
            {
                tests = GTGlobal.VersionManager.SystemCompatibility;
                // Set to TestNotPassed so the switch below stays silent unless an exception path
                // leaves another code.
                ret = GigaTouchGlobal.RetCodes.TestNotPassed;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();


            // An empty or null list shows no popup and TestNotPassed is returned.
            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_SystemCompatibility"), tests);

            return ret;
        }// ShowSystemCompatibility

        /// <summary>
        /// Visualizza informazioni relative alla versione del programma.
        /// 
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes ShowAbout()
        {
            // Returns the About popup's code, or Fail if the popup throws; no error messages are
            // built.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                ret = GigaTouch.GTGlobal.PopupManager.ShowAbout(this);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            GigaTouchGlobal.EndWaiting();
            return ret;
        }// ShowAbout



        // Updater methods

        #region Updater

        /// <summary>
        /// Esegue aggiornamento software.
        /// </summary>
        /// <param name="pManuallyCalledByUser">
        /// Indica se la funzionalità è stata chiamata da tastiera/mouse dall'utente (true), oppure dal prodotto (false) all'avvio del programma
        /// </param>
        /// <returns>
        /// Codice di stato
        /// </returns>
        private GigaTouchGlobal.RetCodes UpdateGT(bool pManuallyCalledByUser)
        {
            // Returns Fail when there is no grid or the grid throws; otherwise the grid's UpdateGT
            // code. The flag tells the grid whether the user asked for the update (true from the
            // ribbon) or it is the start-up check (false from Init).
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (this.grdMMIs != null)
                    ret = this.grdMMIs.UpdateGT(pManuallyCalledByUser);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }// UpdateGT


        /// <summary>
        /// Esegue aggiornamento del database.
        /// </summary>
        /// <param name="pManuallyCalledByUser">
        /// Indica se la funzionalità è stata chiamata da tastiera/mouse dall'utente (true), oppure dal prodotto (false) all'avvio del programma
        /// </param>
        /// <returns>
        /// Codice di stato
        /// </returns>
        private GigaTouchGlobal.RetCodes UpdateDb(bool pManuallyCalledByUser)
        {
            // Same delegation pattern as UpdateGT, forwarding to the grid's UpdateDb.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (this.grdMMIs != null)
                    ret = this.grdMMIs.UpdateDb(pManuallyCalledByUser);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }// UpdateDb


        /// <summary>
        /// Esegue il caricamento del database.
        /// </summary>
        /// <param name="pManuallyCalledByUser">
        /// Indica se la funzionalità è stata chiamata da tastiera/mouse dall'utente (true), oppure dal prodotto (false) all'avvio del programma
        /// </param>
        /// <returns>
        /// Codice di stato
        /// </returns>
        private GigaTouchGlobal.RetCodes UploadDb(bool pManuallyCalledByUser)
        {
            // Same delegation pattern, forwarding to the grid's UploadDb.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (this.grdMMIs != null)
                    ret = this.grdMMIs.UploadDb(pManuallyCalledByUser);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }// UploadDb

        #endregion



        // Superuser methods

        #region Superuser

        /// <summary>
        /// Esegue il controllo sintattico di un pacchetto esterno.
        /// </summary>
        /// <returns>RetCodes containing information about the outcome of the operation. ...</returns>
        /// <remarks>The following are expected to have been correctly set by the caller:...
        /// </remarks>
        private GigaTouchGlobal.RetCodes ExternalPackageSyntaxCheck()
        {
            // Lets the user pick a package, prepares it, runs the grid's FullCheck on it, then
            // reports completion and the test results.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            string fullPackageFilename = "";
            // Filled by FullCheck but not read afterwards.
            RepositoryNode pContainingPackage = null;
            // Replaced by FullCheck's out value; the empty list only matters if FullCheck is never
            // reached, in which case no results popup is shown.
            List<TestResult> tests = new List<TestResult>();
            // Passed by ref with an unknown format, so the selection step is free to choose one;
            // PrepareTargetPackageToWorkWith then overwrites both the file name and the format
            // with its out values.
            GTGlobal.ImportExportManager.ImportExportFormat importExportFormat = GTGlobal.ImportExportManager.ImportExportFormat.unknown;

            try
            {
                // Each step runs only when the previous returned Ok, so a cancel during selection
                // stops here with that code.
                ret = GigaTouchGlobal.GetTargetPackageToWorkWith(out fullPackageFilename, ref importExportFormat);
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                    ret = GigaTouchGlobal.PrepareTargetPackageToWorkWith(fullPackageFilename, out fullPackageFilename, out importExportFormat);
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The wait indicator shows the command caption and "CheckingMMI" text; it is
                    // closed by the EndWaiting after the switch.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ExternalPackageSyntaxCheck"), LocalizationManager.GetString("CheckingMMI") + "..", true);
                    ret = this.grdMMIs.FullCheck(fullPackageFilename, true, out pContainingPackage, out tests);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Ok, OperationCancelled and TestNotPassed are silent; any other code becomes
            // Problem/Solution lines for the click handler.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            // The completion message appears only for Ok. Its code then replaces ret, and a
            // results popup, when shown, replaces it again, so the returned value is the last
            // popup's code.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
                ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ExternalPackageSyntaxCheck"), LocalizationManager.GetString("SyntaxCheckCompleted"));

            // Example: FullCheck returns TestNotPassed with three results, so no completion
            // message and no error lines appear, only the results popup.
            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_ExternalPackageSyntaxCheck"), tests);

            return ret;
        }// ExternalPackageSyntaxCheck


        /// <summary>
        /// Esegue il controllo logico di un pacchetto esterno.
        /// </summary>
        /// <returns>RetCodes containing information about the outcome of the operation. ...</returns>
        /// <remarks>The following are expected to have been correctly set by the caller:...
        /// </remarks>
        private GigaTouchGlobal.RetCodes ExternalPackageLogicCheck()
        {
            // Same selection and preparation steps as the syntax check, followed by the grid's
            // LogicCheck instead of FullCheck.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            string fullPackageFilename = "";
            List<TestResult> tests = new List<TestResult>();
            GTGlobal.ImportExportManager.ImportExportFormat importExportFormat = GTGlobal.ImportExportManager.ImportExportFormat.unknown;

            try
            {
                // Format starts as unknown and is passed by ref for the selection step to fill.
                ret = GigaTouchGlobal.GetTargetPackageToWorkWith(out fullPackageFilename, ref importExportFormat);
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                    ret = GigaTouchGlobal.PrepareTargetPackageToWorkWith(fullPackageFilename, out fullPackageFilename, out importExportFormat);
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ExternalPackageLogicCheck"), LocalizationManager.GetString("CheckingMMI") + "..", true);
                    // LogicCheck's out list replaces the initial empty list.
                    ret = this.grdMMIs.LogicCheck(fullPackageFilename, true, out tests);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Same silent set of codes as the other helpers.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            // Ok shows "LogicalCheckCompleted" before any results popup.
            if (ret == GigaTouchGlobal.RetCodes.Ok)
                ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ExternalPackageLogicCheck"), LocalizationManager.GetString("LogicalCheckCompleted"));

            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_ExternalPackageLogicCheck"), tests);

            return ret;
        }// ExternalPackageLogicCheck


        /// <summary>
        /// Visualizza istruzioni per operare il versioning.
        /// </summary>
        /// <returns>RetCodes containing information about the outcome of the operation. ...</returns>
        /// <remarks>The following are expected to have been correctly set by the caller:...
        /// </remarks>
        private GigaTouchGlobal.RetCodes ShowVersioningHelp()
        {
            // Reuses the results popup to display VersionManager.MMIVersioningInstructions as a
            // list.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.TestNotPassed;

            List<TestResult> tests = null;

            try
            {
                tests = GTGlobal.VersionManager.MMIVersioningInstructions;
                // Set to TestNotPassed so the switch below builds no error lines on the normal
                // path.
                ret = GigaTouchGlobal.RetCodes.TestNotPassed;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            // With instructions present the popup's code is returned; otherwise TestNotPassed.
            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_ShowVersioningHelp"), tests);

            return ret;
        }// ShowVersioningHelp


        /// <summary>
        /// Pack a target package
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes ExternalPackagePack()
        {
            // Lets the user pick a package location and packs it through the grid's PackPackage
            // with that name.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            string fullPackageFilename = "";
            List<TestResult> tests = new List<TestResult>();
            // Starts as the folder format, passed by ref to the selection step.
            GTGlobal.ImportExportManager.ImportExportFormat importExportFormat = GTGlobal.ImportExportManager.ImportExportFormat.folder;

            try
            {
                ret = GigaTouchGlobal.GetTargetPackageToWorkWith(out fullPackageFilename, ref importExportFormat);
                // Runs only if selection returned Ok; a cancel there ends in the silent
                // OperationCancelled case.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                    ret = this.grdMMIs.PackPackage(fullPackageFilename);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Codes other than Ok, OperationCancelled and TestNotPassed become Problem/Solution
            // lines.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            // tests is not filled in this method, so the results popup appears only if the list
            // has entries.
            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_ExternalPackagePack"), tests);

            return ret;
        }// ExternalPackagePack


        /// <summary>
        /// Unpack a target package
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes ExternalPackageUnpack()
        {
            // Lets the user pick a packed file and unpacks it through the grid.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            string fullPackageFilename = "";
            List<TestResult> tests = new List<TestResult>();
            // Starts as the bin format, passed by ref to the selection step.
            GTGlobal.ImportExportManager.ImportExportFormat importExportFormat = GTGlobal.ImportExportManager.ImportExportFormat.bin;

            try
            {
                ret = GigaTouchGlobal.GetTargetPackageToWorkWith(out fullPackageFilename, ref importExportFormat);
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                    ret = this.grdMMIs.UnpackPackage(fullPackageFilename + ".bin", null);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Same silent codes as the other helpers.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            // The results popup, if shown, is titled with the logic-check command's caption.
            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_ExternalPackageLogicCheck"), tests);

            return ret;
        }// ExternalPackageUnpack

        /// <summary>
        /// Prepara stringtable in formato testo
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes ExternalStringPreparation()
        {
            // Asks the grid to prepare the string table and shows the results it returns.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            List<TestResult> tests = new List<TestResult>();

            try
            {
                // The grid's out list replaces the initial empty list.
                ret = this.grdMMIs.PrepareStrings(out tests);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Silent for Ok, OperationCancelled and TestNotPassed; other codes become error lines.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            // Results popup titled with this command's caption.
            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_ExternalStringPreparation"), tests);

            return ret;
        }// ExternalStringPreparation


        /// <summary>
        /// Prepara menu in formati diversi.
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes ExternalMenuStringPreparation()
        {
            // One of five helpers that call grdMMIs.PrepareMenus and differ only in the
            // MenuOperation value: MenuTable here, then MenuFlowchart, MessagesXml, MenuDirectives
            // and StringFiles.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            List<TestResult> tests = new List<TestResult>();

            try
            {
                // PrepareMenus returns only a code, so tests stays the empty list created above.
                ret = this.grdMMIs.PrepareMenus(GigaTouchGlobal.MenuOperation.MenuTable);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Error lines are built only for codes outside Ok, OperationCancelled and
            // TestNotPassed.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_ExternalMenuStringPreparation"), tests);

            return ret;
        }// ExternalMenuStringPreparation


        /// <summary>
        /// Prepara menu in formati diversi.
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes ExternalMenuFlowchart()
        {
            // Same as ExternalMenuStringPreparation with MenuOperation.MenuFlowchart.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            List<TestResult> tests = new List<TestResult>();

            try
            {
                // Flowchart variant of the shared PrepareMenus call.
                ret = this.grdMMIs.PrepareMenus(GigaTouchGlobal.MenuOperation.MenuFlowchart);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Same silent set of codes.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_ExternalMenuFlowchart"), tests);

            return ret;
        }// ExternalMenuFlowchart



        /// <summary>
        /// Prepara messaggi in formato xml.
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes ExternalMessagesXmlPreparation()
        {
            // Same as ExternalMenuStringPreparation with MenuOperation.MessagesXml.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            List<TestResult> tests = new List<TestResult>();

            try
            {
                // Messages-XML variant of the shared PrepareMenus call.
                ret = this.grdMMIs.PrepareMenus(GigaTouchGlobal.MenuOperation.MessagesXml);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Same silent set of codes.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_ExternalMessagesXmlPreparation"), tests);

            return ret;
        }// ExternalMessagesXmlPreparation


        /// <summary>
        /// Prepara direttive in formato xml.
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes ExternalMenuDirectivesPreparation()
        {
            // Same as ExternalMenuStringPreparation with MenuOperation.MenuDirectives.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            List<TestResult> tests = new List<TestResult>();

            try
            {
                // Directives variant of the shared PrepareMenus call.
                ret = this.grdMMIs.PrepareMenus(GigaTouchGlobal.MenuOperation.MenuDirectives);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Same silent set of codes.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_ExternalMenuDirectivesPreparation"), tests);

            return ret;
        }// ExternalMenuDirectivesPreparation


        /// <summary>
        /// Prepara testo e istruzioni per GigaTestExe.
        /// </summary>
        /// <returns>
        /// RetCodes containing information about the outcome of the operation.
        /// </returns>
        /// <remarks>
        /// The following are expected to have been correctly set by the caller:
        /// </remarks>
        private GigaTouchGlobal.RetCodes ExternalStringFilesPreparation()
        {
            // Same as ExternalMenuStringPreparation with MenuOperation.StringFiles.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            List<TestResult> tests = new List<TestResult>();

            try
            {
                // String-files variant of the shared PrepareMenus call.
                ret = this.grdMMIs.PrepareMenus(GigaTouchGlobal.MenuOperation.StringFiles);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Same silent set of codes.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_ExternalStringFilesPreparation"), tests);

            return ret;
        }// ExternalStringFilesPreparation

        private GigaTouchGlobal.RetCodes TestFileSend()
        {
            // Runs the grid's TestFileSend and applies the same message handling as the other
            // superuser helpers.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

            List<TestResult> tests = new List<TestResult>();

            try
            {
                // Only a code comes back, so tests stays empty.
                ret = this.grdMMIs.TestFileSend();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Codes outside Ok, OperationCancelled and TestNotPassed become Problem/Solution
            // lines.
            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    break;
            }

            GigaTouchGlobal.EndWaiting();

            if (tests != null && tests.Count > 0)
                ret = GigaTouch.GTGlobal.PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_TestFileSend"), tests);

            return ret;
        }// TestFileSend

        #endregion

        #region Public Methods
        public GigaTouchGlobal.RetCodes CheckPackageDatabaseSynchronization()
        {
            // Returns Ok without doing anything when the grid is null; otherwise the grid's code.
            // An exception is logged and leaves ret at Ok.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.grdMMIs != null)
                    ret = this.grdMMIs.CheckPackageDatabaseSynchronization();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }// CheckPackageDatabaseSynchronization

        public GigaTouchGlobal.RetCodes SyncDatabase(bool pSilently, ref Package pPack)
        {
            // pPack is passed by ref to the grid's DoSyncDatabase, so the caller's reference may
            // be replaced; pSilently is forwarded unchanged. Returns Ok when there is no grid.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.grdMMIs != null)
                    ret = this.grdMMIs.DoSyncDatabase(pSilently, ref pPack);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }// SyncDatabase

        public GigaTouchGlobal.RetCodes SetOversize(bool pStateToSet)
        {
            // Forwards the state to the grid and returns Ok in every case; the grid call's outcome
            // is not reported to the caller.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.grdMMIs != null)
                    this.grdMMIs.SetOversize(pStateToSet);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }// SetOversize


        public GigaTouchGlobal.RetCodes SetDatabaseStatus(GigaTouchGlobal.DatabaseElementStatus pStatus)
        {
            // Forwards the status to the grid and returns Ok in every case.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.grdMMIs != null)
                    this.grdMMIs.SetDatabaseStatus(pStatus);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }// SetDatabaseStatus


        public GigaTouchGlobal.RetCodes SelectNode(RepositoryNode pNode)
        {
            // Asks the grid to select the given node and returns Ok in every case, including when
            // the grid is null.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.grdMMIs != null)
                    this.grdMMIs.SelectNode(pNode);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }// SelectNode

        #endregion


        /// <summary>
        /// Manages the ChangeRow event
        /// </summary>
        private void grdPackages_ChangeRowSelected(object sender, BrowserRowSelectedEventArg e)
        {
            // Each row change re-chooses the ribbon groups from the row's type and its node's
            // SubPackages; errors inside ChooseObjectToolbar are caught there.
            this.ChooseObjectToolbar(e.SelectedRowType, e.Node.SubPackages);
        }// grdPackages_ChangeRowSelected


        /// <summary>
        /// Manages the EnterEditMMIMode event
        /// </summary>
        void grdPackages_EnterEditMMIMode(object sender, EnterEditMMIModeEventArgs e)
        {
            try
            {
                // Forwards the grid's event by raising this form's event of the same name with the
                // form as sender; any exception, including one thrown by a subscriber, is logged
                // and not rethrown.
                this.EnterEditMMIMode(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }// grdPackages_EnterEditMMIMode


        /// <summary>
        /// Manages the EnterEditPlaylistMode event
        /// </summary>
        void grdPackages_EnterEditPlaylistMode(object sender, EnterEditPlaylistModeEventArgs e)
        {
            try
            {
                // Same forwarding for the playlist edit event.
                this.EnterEditPlaylistMode(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }// grdPackages_EnterEditPlaylistMode


        /// <summary>
        /// Manages the EnterEditDatabaseMode event
        /// </summary>
        void grdPackages_EnterEditDatabaseMode(object sender, EnterEditDatabaseModeEventArgs e)
        {
            try
            {
                // Same forwarding for the database edit event.
                this.EnterEditDatabaseMode(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }// grdPackages_EnterEditDatabaseMode

        /// <summary>
        /// Manages the EnterEditPlanogramMode event
        /// </summary>
        void grdPackages_EnterEditPlanogramMode(object sender, EnterEditPlanogramModeEventArgs e)
        {
            try
            {
                // Same forwarding for the planogram edit event.
                this.EnterEditPlanogramMode(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }// grdPackages_EnterEditPlanogramMode


        /// <summary>
        /// Enter DB_GT edit mode
        /// </summary>
        void grdPackages_EnterEditDBGTMode(object sender, EnterEditDBGTModeEventArgs e)
        {
            try
            {
                // Same forwarding for the DB_GT edit event.
                this.EnterEditDBGTMode(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }// grdPackages_EnterEditDBGTMode



        /// <summary>
        /// Manages the EncterEditMMIMode event
        /// </summary>
        public event System.EventHandler<EnterEditMMIModeEventArgs> EnterEditMMIMode;
        /// <summary>
        /// Raises EnterEditMMIMode for subclasses or callers that prefer the On-method; exceptions
        /// from handlers are logged and swallowed.
        /// </summary>
        public virtual void OnEnterEditMMIMode(EnterEditMMIModeEventArgs e)
        {
            try
            {
                // The delegate is copied to a local before the null check, so a handler removed
                // between the check and the call cannot leave a null delegate to invoke.
                System.EventHandler<EnterEditMMIModeEventArgs> handler = EnterEditMMIMode;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }


        /// <summary>
        /// Manages the EnterEditPlaylistMode event
        /// </summary>
        public event System.EventHandler<EnterEditPlaylistModeEventArgs> EnterEditPlaylistMode;
        /// <summary>
        /// Same raise pattern for EnterEditPlaylistMode.
        /// </summary>
        public virtual void OnEnterEditPlaylistMode(EnterEditPlaylistModeEventArgs e)
        {
            try
            {
                // Local copy before the null check, as in OnEnterEditMMIMode.
                System.EventHandler<EnterEditPlaylistModeEventArgs> handler = EnterEditPlaylistMode;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }


        /// <summary>
        /// Manages the EnterEditDatabaseMode event
        /// </summary>
        public event System.EventHandler<EnterEditDatabaseModeEventArgs> EnterEditDatabaseMode;
        /// <summary>
        /// Same raise pattern for EnterEditDatabaseMode.
        /// </summary>
        public virtual void OnEnterEditDatabaseMode(EnterEditDatabaseModeEventArgs e)
        {
            try
            {
                System.EventHandler<EnterEditDatabaseModeEventArgs> handler = EnterEditDatabaseMode;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Manages the EnterEditPlanogramMode event
        /// </summary>
        public event System.EventHandler<EnterEditPlanogramModeEventArgs> EnterEditPlanogramMode;
        /// <summary>
        /// Same raise pattern for EnterEditPlanogramMode.
        /// </summary>
        public virtual void OnEnterEditPlanogramMode(EnterEditPlanogramModeEventArgs e)
        {
            try
            {
                System.EventHandler<EnterEditPlanogramModeEventArgs> handler = EnterEditPlanogramMode;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Manages the EnterEditDBGTMode event
        /// </summary>
        public event System.EventHandler<EnterEditDBGTModeEventArgs> EnterEditDBGTMode;
        /// <summary>
        /// Same raise pattern for EnterEditDBGTMode.
        /// </summary>
        public virtual void OnEnterEditDBGTMode(EnterEditDBGTModeEventArgs e)
        {
            try
            {
                System.EventHandler<EnterEditDBGTModeEventArgs> handler = EnterEditDBGTMode;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }


        /// <summary>
        /// Manages the ApplicationLanguageChanged event
        /// </summary>
        public event System.EventHandler<EventArgs> ApplicationLanguageChanged;
        /// <summary>
        /// Same raise pattern for ApplicationLanguageChanged; ChooseLanguage raises the event
        /// directly rather than through this method.
        /// </summary>
        public virtual void OnApplicationLanguageChanged(EventArgs e)
        {
            try
            {
                System.EventHandler<EventArgs> handler = ApplicationLanguageChanged;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the tooltip manager; the panel and grid are child controls and are
            // disposed by base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPackages));
            this.ultraPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.grdMMIs = new BrowserOfPackages();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.ultraPanel2.ClientArea.SuspendLayout();
            this.ultraPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraPanel2
            // 
            appearance1.BackColor = System.Drawing.Color.Snow;
            this.ultraPanel2.Appearance = appearance1;
            this.ultraPanel2.BorderStyle = Infragistics.Win.UIElementBorderStyle.WindowsVista;
            // 
            // ultraPanel2.ClientArea
            // 
            this.ultraPanel2.ClientArea.Controls.Add(this.grdMMIs);
            this.ultraPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel2.Location = new System.Drawing.Point(0, 0);
            this.ultraPanel2.Name = "ultraPanel2";
            this.ultraPanel2.Size = new System.Drawing.Size(997, 500);
            this.ultraPanel2.TabIndex = 26;
            // 
            // grdMMIs
            // 
            this.grdMMIs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdMMIs.BackgroundImage")));
            this.grdMMIs.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.grdMMIs.CancelOperation = false;
            this.grdMMIs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMMIs.Location = new System.Drawing.Point(0, 0);
            this.grdMMIs.Name = "grdMMIs";
            this.grdMMIs.Size = new System.Drawing.Size(995, 498);
            this.grdMMIs.TabIndex = 0;
            this.grdMMIs.TestResults = null;
            this.grdMMIs.EnterEditMMIMode += new System.EventHandler<EnterEditMMIModeEventArgs>(this.grdPackages_EnterEditMMIMode);
            this.grdMMIs.EnterEditPlaylistMode += new System.EventHandler<EnterEditPlaylistModeEventArgs>(this.grdPackages_EnterEditPlaylistMode);
            this.grdMMIs.EnterEditDatabaseMode += new System.EventHandler<EnterEditDatabaseModeEventArgs>(this.grdPackages_EnterEditDatabaseMode);
            this.grdMMIs.EnterEditPlanogramMode += new System.EventHandler<EnterEditPlanogramModeEventArgs>(this.grdPackages_EnterEditPlanogramMode);
            this.grdMMIs.EnterEditDBGTMode += new System.EventHandler<EnterEditDBGTModeEventArgs>(this.grdPackages_EnterEditDBGTMode);
            this.grdMMIs.ChangeRowSelected += new System.EventHandler<BrowserRowSelectedEventArg>(this.grdPackages_ChangeRowSelected);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.AutoPopDelay = 3000;
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // frmPackages
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Snow;
            this.ClientSize = new System.Drawing.Size(997, 500);
            this.ControlBox = false;
            this.Controls.Add(this.ultraPanel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMMI";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.frmMMI_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMMI_FormClosing);
            this.ultraPanel2.ClientArea.ResumeLayout(false);
            this.ultraPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
