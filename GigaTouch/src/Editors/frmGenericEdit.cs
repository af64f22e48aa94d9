/*
 * Provides the base editor window that subclasses fill in. It is an MDI child with no border: the
 * subclass editors live in the inner pnlEditor panel, and the form shares the parent frmMain's
 * ribbon toolbar manager and localizes its tabs, groups and tools. Everything reports through
 * GigaTouchGlobal.RetCodes. On failure a method adds problem and solution lines to errorMessages,
 * and a toolbar or context-menu handler shows them in one popup and then sets the list back to
 * null. Call baseInitToolbarMenu before baseInitMessages, because InitToolbarTextes does nothing
 * while ultraToolbarsManager1 is still null. The remaining members are shared helpers for picture
 * and animation replacement prompts, export of the current package, help, about and review popups,
 * plus many virtual hooks that subclasses override.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using GigaTouch.GTGlobal;
using GigaTouch.ReviewPanel;
using GigaTouch.Package;
using GigaTouch.Localization;
using System.Data;
using GigaTouch.GigaTouchEventArgs;
using Microsoft.WindowsAPICodePack.Taskbar;
using SplashScreenSpace;

namespace GigaTouch.Editors
{
	/// <summary>
	/// Base form for the concrete editors. Its designer setup makes it borderless, without a
	/// control box and started maximized, and it resizes itself to the parent's client area at the
	/// end of every resize.
	/// </summary>
	public class frmGenericEdit : Form
	{
        /// <summary>
        /// Static, so every editor instance shares one context menu. The first baseInitContextMenu
        /// call creates it, and later calls only clear its items before calling Init again.
        /// </summary>
        public static CustomContextMenu           contextMenu;
        /// <summary>
        /// Not created by this form. baseInitToolbarMenu points it at the parent frmMain's manager,
        /// so all editors under one main form work on the same ribbon, and each init re-docks that
        /// manager to the parent form.
        /// </summary>
        public UltraToolbarsManager               ultraToolbarsManager1;

        public GigaTouchGlobal.EditorType         shownEditor;

        /// <summary>
        /// Shared buffer of messages waiting to be shown. Failing helpers append a problem line and
        /// a solution line, creating the list if it is null. The handlers show it and then set it
        /// back to null, so null and an empty list both mean nothing is pending.
        /// </summary>
        public List<string>                       errorMessages;
        public bool                               initializing;
        public bool                               justInitialized;

        public ContextedItem                      lastContextedElement;

        /// <summary>
        /// Set only by baseInit and exposed read-only through CollectionDataSet.
        /// </summary>
        public DataSet                            collectionDataSet;
        /// <summary>
        /// Reset to false by every baseInit call, so a re-initialised editor starts unedited.
        /// </summary>
        public bool                               collectionEdited;

        public bool                               allowClose;
        /// <summary>
        /// Copied from the baseInit argument.
        /// </summary>
        public bool                               deleteFolderOnClose;

        /// <summary>
        /// Starts empty. RemoveEditor treats an empty key as "no tab" and does nothing with it.
        /// </summary>
        public string                             selectedTabKey = "";

        /// <summary>
        /// Plain flag behind EditedPackageIsOversized. Nothing in this class sets or reads it apart
        /// from the property.
        /// </summary>
        private bool                              editedPackageIsOversized;

        private System.ComponentModel.IContainer  components = null;
        private Infragistics.Win.Misc.UltraPanel  mainPanel;
        private System.Windows.Forms.Panel        pnlEditor;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;

        #region Properties

        /// <summary>
        /// Pass-through accessor with no validation or side effects.
        /// </summary>
        public bool EditedPackageIsOversized
        {
            get { return editedPackageIsOversized; }
            set { editedPackageIsOversized = value; }
        }

        /// <summary>
        /// Recomputed on each read, so it always follows the current
        /// GigaTouchGlobal.CurrentPackage. It gives an empty string when no package is loaded, and
        /// the package's FullUnpackedPath otherwise.
        /// </summary>
        public string WorkPath
        {
            get
            {
                string workPath = "";
                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    workPath = GigaTouchGlobal.CurrentPackage.FullUnpackedPath;
                }

                return workPath;
            }
        }

        public DataSet CollectionDataSet
        {
            get
            {
                return collectionDataSet;
            }
        }

        /// <summary>
        /// Number of editor controls currently hosted in pnlEditor. AdaptToNewSize only forwards a
        /// resize when this is exactly 1.
        /// </summary>
        public int ControlCount
        {
            get { return pnlEditor.Controls.Count; }
        }

        /// <summary>
        /// Returns pnlEditor.Controls[0] with no check. With an empty panel the control collection
        /// indexer throws, so check ControlCount first.
        /// </summary>
        public object FirstControl
        {
            get { return pnlEditor.Controls[0]; }
        }

        /// <summary>
        /// Mono lays a docked MDI child out to the MDI area and then back to its maximized bounds,
        /// without end; there the maximized editor fills the area without docking.
        /// </summary>
        public override DockStyle Dock
        {
            get { return base.Dock; }
            // Win32NT is the Windows value of Environment.OSVersion.Platform. A form that is not
            // an MDI child keeps the requested dock anywhere. On another platform, an MDI child's
            // setter stores DockStyle.None, so reading Dock back after setting Fill gives None
            // there.
            set { base.Dock = (Environment.OSVersion.Platform == PlatformID.Win32NT || !IsMdiChild) ? value : DockStyle.None; }
        }
        #endregion Properties

        /// <summary>
        /// Only builds the designer controls. Sizes, the toolbar, package data and the review popup
        /// are set up later by the baseInit family.
        /// </summary>
        public frmGenericEdit()
        {
            InitializeComponent();
        }

        ~frmGenericEdit()
        {
        }

        #region Init methods

        /// <summary>
        /// First init step for a subclass. It stores the collection data set and close flag, clears
        /// collectionEdited, and then sets window sizes for either the narrow layout or the full
        /// layout. It returns Ok, FailButTraced when preparing the review popup failed (already
        /// shown to the user and logged), or the code from WriteException when anything throws. The
        /// narrow branch uses ParentForm without a null check, so it needs a hosted form, and a
        /// missing parent ends in the catch.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseInit(
            bool pDeleteFolderOnClose, 

            System.Data.DataSet      pCollectionDataSet)
        {

            GigaTouchGlobal.RetCodes     retCode = GigaTouchGlobal.RetCodes.Ok;
            

            deleteFolderOnClose = pDeleteFolderOnClose;
            collectionDataSet = pCollectionDataSet;
            collectionEdited = false;

            try
            {
                this.SuspendLayout();

                // Narrow layout: the parent becomes a Normal window as tall as the primary
                // screen's working area and 410 px wide (395 + 15), the editor gets 380 px, and
                // the parent is moved right by the working-area width minus 410. For example, a
                // 1920 px working area gives Left = 1510, so the window's right edge lands on the
                // area's right edge when the area starts at x = 0. This branch does not prepare
                // the review popup, so retCode stays Ok.
                if (Program.GTRedux)
                {
                    this.ParentForm.MinimumSize = new Size(410, 597);
                    this.MinimumSize = new Size(380, 597);
                    int cuttedImageHeight = Screen.PrimaryScreen.WorkingArea.Height;

                    this.ParentForm.WindowState = FormWindowState.Normal;
                    this.ParentForm.Height = cuttedImageHeight;
                    this.ParentForm.Width = 395 + 15;
                    this.Width = 380;
                    this.ParentForm.Left = Screen.GetWorkingArea(this.ParentForm).Width - (395 + 15);

                }
                else
                {
                    // Full layout: the parent's minimum size is set only when a parent exists,
                    // while the form's own 779 x 597 minimum always applies.
                    if (this.ParentForm != null)
                    {
                        this.ParentForm.MinimumSize = new Size(779, 597);
                    }
                    this.MinimumSize = new Size(779, 597);


                    // Only this branch prepares the review popup, so the narrow layout starts
                    // without that preparation.
                    retCode = GigaTouchGlobal.reviewPanelManager.PrepareReviewPopup(this);
                }

                // Any failure code is shown to the user, titled by the localized
                // EditorFormInitialization text, with the code's text and its suggested solution.
                // It is also written to the log. The code is then replaced by FailButTraced so
                // callers know the problem was already reported.
                if (retCode != GigaTouchGlobal.RetCodes.Ok)
                {
                    PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("EditorFormInitialization"),
                        LocalizationManager.GetString("InitializationProblems") +
                      Environment.NewLine + GigaTouchGlobal.RetCodesToString(retCode) +
                      Environment.NewLine + GigaTouchGlobal.RetCodesToSolution(retCode), true);

                    GigaTouchGlobal.WriteLog("frmMMIEdit Initialization problem: " + GigaTouchGlobal.RetCodesToString(retCode));
                    retCode = GigaTouchGlobal.RetCodes.FailButTraced;
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Second init step. It only wraps InitToolbarTextes in exception handling, so it must run
        /// after baseInitToolbarMenu. Before that it returns Ok without localizing anything.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseInitMessages()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = InitToolbarTextes();
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Creates the shared static menu on first use and clears it on later calls, so repeated
        /// inits on one or more editors never duplicate items. The result of contextMenu.Init is
        /// returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseInitContextMenu()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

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

                retCode = contextMenu.Init();
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Localized display name for an editor type. Types not listed in the switch give an empty
        /// string. The keys here must stay the same as those in GetEditorDescriptionKey and those
        /// stripped in InitToolbarTextes.
        /// </summary>
        public String GetEditorDescription(GigaTouchGlobal.EditorType pEditorType)
        {
            String descriptionString = "";

            switch (pEditorType)
            {
                case GigaTouchGlobal.EditorType.Animations:
                    descriptionString = LocalizationManager.GetString("tabName_Animations");
                    break;
                case GigaTouchGlobal.EditorType.Images:
                    descriptionString = LocalizationManager.GetString("tabName_Images");
                    break;
                case GigaTouchGlobal.EditorType.Messages:
                    descriptionString = LocalizationManager.GetString("tabName_Messages");
                    break;
                case GigaTouchGlobal.EditorType.Playlists:
                    descriptionString = LocalizationManager.GetString("tabName_Playlists");
                    break;
                case GigaTouchGlobal.EditorType.Screens:
                    descriptionString = LocalizationManager.GetString("tabName_Screens");
                    break;
                case GigaTouchGlobal.EditorType.Selections:
                    descriptionString = LocalizationManager.GetString("tabName_Selections");
                    break;
                case GigaTouchGlobal.EditorType.Settings:
                    descriptionString = LocalizationManager.GetString("tabName_Settings");
                    break;
                case GigaTouchGlobal.EditorType.SuperUser:
                    descriptionString = LocalizationManager.GetString("tabName_SuperUser");
                    break;
                case GigaTouchGlobal.EditorType.Products:
                    descriptionString = LocalizationManager.GetString("tabName_Products");
                    break;
                case GigaTouchGlobal.EditorType.Categories:
                    descriptionString = LocalizationManager.GetString("tabName_Categories");
                    break;
                case GigaTouchGlobal.EditorType.Promotions:
                    descriptionString = LocalizationManager.GetString("tabName_Promotions");
                    break;
                case GigaTouchGlobal.EditorType.Planograms:
                    descriptionString = LocalizationManager.GetString("tabName_Planograms");
                    break;
            }

            return descriptionString;
        }

        /// <summary>
        /// Same mapping as GetEditorDescription but returns the raw localization key, for callers
        /// that localize later or compare keys. Unlisted types give an empty string.
        /// </summary>
        public String GetEditorDescriptionKey(GigaTouchGlobal.EditorType pEditorType)
        {
            String descriptionString = "";

            switch (pEditorType)
            {
                case GigaTouchGlobal.EditorType.Animations:
                    descriptionString = "tabName_Animations";
                    break;
                case GigaTouchGlobal.EditorType.Images:
                    descriptionString = "tabName_Images";
                    break;
                case GigaTouchGlobal.EditorType.Messages:
                    descriptionString = "tabName_Messages";
                    break;
                case GigaTouchGlobal.EditorType.Playlists:
                    descriptionString = "tabName_Playlists";
                    break;
                case GigaTouchGlobal.EditorType.Screens:
                    descriptionString = "tabName_Screens";
                    break;
                case GigaTouchGlobal.EditorType.Selections:
                    descriptionString = "tabName_Selections";
                    break;
                case GigaTouchGlobal.EditorType.Settings:
                    descriptionString = "tabName_Settings";
                    break;
                case GigaTouchGlobal.EditorType.SuperUser:
                    descriptionString = "tabName_SuperUser";
                    break;
                case GigaTouchGlobal.EditorType.Products:
                    descriptionString = "tabName_Products";
                    break;
                case GigaTouchGlobal.EditorType.Categories:
                    descriptionString = "tabName_Categories";
                    break;
                case GigaTouchGlobal.EditorType.Promotions:
                    descriptionString = "tabName_Promotions";
                    break;
                case GigaTouchGlobal.EditorType.Planograms:
                    descriptionString = "tabName_Planograms";
                    break;
            }

            return descriptionString;
        }

        /// <summary>
        /// Starts from the cmdEmpty resource, so an editor type without a case still gets an image
        /// instead of null.
        /// </summary>
        public Image GetEditorIcon(GigaTouchGlobal.EditorType pEditorType)
        {
            Image iconImage = Properties.Resources.cmdEmpty;

            switch (pEditorType)
            {
                case GigaTouchGlobal.EditorType.Animations:
                    iconImage = GigaTouchGlobal.Icon_AnimationAditor;
                    break;
                case GigaTouchGlobal.EditorType.Images:
                    iconImage = GigaTouchGlobal.Icon_ImageEditor;
                    break; 
                case GigaTouchGlobal.EditorType.Messages:
                    iconImage = GigaTouchGlobal.Icon_MessageEditor;
                    break;
                case GigaTouchGlobal.EditorType.Playlists:
                    iconImage = GigaTouchGlobal.Icon_PlaylistEditor;
                    break;
                case GigaTouchGlobal.EditorType.Screens:
                    iconImage = GigaTouchGlobal.Icon_ScreenEditor;
                    break;
                case GigaTouchGlobal.EditorType.Selections:
                    iconImage = GigaTouchGlobal.Icon_SelectionEditor;
                    break;
                case GigaTouchGlobal.EditorType.Settings:
                    iconImage = GigaTouchGlobal.Icon_SettingsEditor;
                    break;
                case GigaTouchGlobal.EditorType.SuperUser:
                    iconImage = GigaTouchGlobal.Icon_SuperUserEditor;
                    break;
                case GigaTouchGlobal.EditorType.Products:
                    iconImage = GigaTouchGlobal.Icon_ProductEditor;
                    break;
                case GigaTouchGlobal.EditorType.Categories:
                    iconImage = GigaTouchGlobal.Icon_CategoryEditor;
                    break;
                case GigaTouchGlobal.EditorType.Promotions:
                    iconImage = GigaTouchGlobal.Icon_PromotionEditor;
                    break;
                case GigaTouchGlobal.EditorType.Planograms:
                    iconImage = GigaTouchGlobal.Icon_PlanogramEditor;
                    break;

            }
            return iconImage;
        }

        /// <summary>
        /// Takes the toolbar manager from the parent, which must be frmMain; another parent type or
        /// no parent throws in the cast and ends in the catch. The general settings call's result
        /// is returned, but DockWithinContainer is set on the parent whatever that result is.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseInitToolbarMenu()
        {
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " InitToolbarMenu");

            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ultraToolbarsManager1 = ((frmMain)this.ParentForm).MyToolBarManager;
                retCode = GigaTouchGlobal.InitToolbarGeneralSettings(ultraToolbarsManager1);
                ultraToolbarsManager1.DockWithinContainer = this.ParentForm;
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Re-applies localized text to the whole shared ribbon. Tab captions are looked up by
        /// their key unchanged. Group and tool keys first have every editor-tab prefix removed, so
        /// one localization entry serves the same command on every editor tab; for example,
        /// tabName_Playlists followed by cmdName_Save reduces to cmdName_Save. Replace removes the
        /// text anywhere in the key, not only at the start. With no toolbar manager yet, nothing
        /// changes and Ok is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitToolbarTextes()
        {
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " InitToolbarTextes");

            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            string tab = "";

            try
            {
                if (ultraToolbarsManager1 != null)
                {
                    foreach (RibbonTab ribbonTab in ultraToolbarsManager1.Ribbon.Tabs)
                    {
                        ribbonTab.Caption = LocalizationManager.GetString(ribbonTab.Key);
                        foreach (RibbonGroup ribbonToolGroup in ribbonTab.Groups)
                        {
                            // The group list also removes tabName_BatteryPromos, which the tool
                            // list below does not, so both lists must be edited together when tabs
                            // are added.
                            tab = ribbonToolGroup.Key;
                            tab = tab.Replace("tabName_Animations", "");
                            tab = tab.Replace("tabName_Images", "");
                            tab = tab.Replace("tabName_Messages", "");
                            tab = tab.Replace("tabName_Screens", "");
                            tab = tab.Replace("tabName_Selections", "");
                            tab = tab.Replace("tabName_BatteryPromos", "");
                            tab = tab.Replace("tabName_SuperUser", "");
                            tab = tab.Replace("tabName_Settings", "");
                            tab = tab.Replace("tabName_Playlists", "");
                            tab = tab.Replace("tabName_Products", "");
                            tab = tab.Replace("tabName_Categories", "");
                            tab = tab.Replace("tabName_Promotions", "");
                            tab = tab.Replace("tabName_Planograms", "");

                            ribbonToolGroup.Caption = LocalizationManager.GetString(tab);
                        }
                    }
                    foreach (Infragistics.Win.UltraWinToolbars.ToolBase ultraTool in ultraToolbarsManager1.Tools)
                    {
                        tab = ultraTool.Key;
                        tab = tab.Replace("tabName_Animations", "");
                        tab = tab.Replace("tabName_Images", "");
                        tab = tab.Replace("tabName_Messages", "");
                        tab = tab.Replace("tabName_Screens", "");
                        tab = tab.Replace("tabName_Selections", "");
                        tab = tab.Replace("tabName_SuperUser", "");
                        tab = tab.Replace("tabName_Settings", "");
                        tab = tab.Replace("tabName_Playlists", "");
                        tab = tab.Replace("tabName_Products", "");
                        tab = tab.Replace("tabName_Categories", "");
                        tab = tab.Replace("tabName_Promotions", "");
                        tab = tab.Replace("tabName_Planograms", "");

                        ultraTool.SharedProps.Caption = LocalizationManager.GetString(tab);
                        // The tooltip title repeats the caption, and the tooltip body comes from a
                        // separate Description_ key.
                        ultraTool.SharedProps.ToolTipTitle = LocalizationManager.GetString(tab);

                        // The two playlist-step move commands use a different description in
                        // International playlist mode: the key gets an _International suffix, as
                        // in Description_cmdName_PlaylistStep_MoveUp_International. continue then
                        // skips the generic description line below. These two keys need a current
                        // package, because its MMI is read here.
                        if (tab == "cmdName_PlaylistStep_MoveDown" || tab == "cmdName_PlaylistStep_MoveUp")
                        {
                            if (GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.International)
                            {
                                ultraTool.SharedProps.ToolTipText = LocalizationManager.GetString("Description_" + tab + "_International");
                                continue;
                            }
                        }

                        // Every other tool gets Description_ plus its stripped key, so each
                        // command needs a matching description entry in the localization tables.
                        ultraTool.SharedProps.ToolTipText = LocalizationManager.GetString("Description_" + tab);

                    }
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }
        #endregion Init methods


        #region GenericEvents

        /// <summary>
        /// Base toolbar click handler, which subclasses override. The local retCode starts as Ok,
        /// so the base version takes the first group of cases.
        /// </summary>
        public virtual void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;


            // The listed codes need no popup: success, permission answers, cancellation, failures
            // already reported or traced, and MMITooLarge.
            switch (retCode)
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
                    // If a callee already filled errorMessages with specific text, that text is
                    // shown as it is. Only a null or empty list gets the generic problem and
                    // solution lines built from retCode.
                    if ((errorMessages == null) || (errorMessages.Count == 0))
                    {
                        if (errorMessages == null)
                        {
                            errorMessages = new List<string>();
                        }
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    }
                    // The popup title is the localized text of the clicked tool's key. The popup's
                    // own return value is replaced right away, and the list is dropped so the next
                    // failure starts fresh.
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;

                    break;
            }
        }

        /// <summary>
        /// Same message pattern as the tool click handler, but the popup title is taken from the
        /// selected ribbon tab's key. The Debug line records the form name and time of each tab
        /// change.
        /// </summary>
        public virtual void ultraToolbarsManager1_AfterRibbonTabSelected(object sender, RibbonTabEventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            Debug.WriteLine(DateTime.Now.ToLongTimeString() + " " + this.Name + " ultraToolbarsManager1_AfterRibbonTabSelected ");


            switch (retCode)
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
                    if ((errorMessages == null) || (errorMessages.Count == 0))
                    {
                        if (errorMessages == null)
                        {
                            errorMessages = new List<string>();
                        }
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    }
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tab.Key), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Same message pattern, run when a dropdown tool closes, with the popup title taken from
        /// that tool's key.
        /// </summary>
        public virtual void ultraToolbarsManager1_AfterToolCloseup(object sender, ToolDropdownEventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            switch (retCode)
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
                    if ((errorMessages == null) || (errorMessages.Count == 0))
                    {
                        if (errorMessages == null)
                        {
                            errorMessages = new List<string>();
                        }
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    }
                    retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(e.Tool.Key), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Cancels the toolbar list dropdown and hides its Quick Access add or remove item, so the
        /// ribbon's customization menu is not offered. Errors are only logged.
        /// </summary>
        private void ultraToolbarsManager1_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            try
            {
                e.Cancel = true;
                e.ShowQuickAccessToolbarAddRemoveMenuItem = false;
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        #endregion GenericEvents

        #region Methods for Editors
        /// <summary>
        /// Adds an editor control to the hosting panel. A null editor, or one that is already
        /// hosted, is ignored without error, so calling this again for the shown editor is
        /// harmless. Only an exception from the add turns into a non-Ok code.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddEditor(editorGeneric editorToAdd)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {


                if ((editorToAdd != null) &&
                    (retCode == GigaTouchGlobal.RetCodes.Ok) &&
                    (!pnlEditor.Controls.Contains(editorToAdd)))
                {

                    pnlEditor.Controls.Add(editorToAdd);
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Finds the editor through the virtual GetEditorFromTabKey and removes it from the panel.
        /// The base lookup returns null, so nothing is removed unless a subclass overrides it. The
        /// result is Ok whether or not an editor was removed, and exceptions are not caught here.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveEditor(string oldTabKey)
        {
            int retCode = (int)GigaTouchGlobal.RetCodes.Ok;

            editorGeneric targetEditor = null;

            if ((oldTabKey != "") && (pnlEditor.Controls != null))
            {
                targetEditor = GetEditorFromTabKey(oldTabKey);

                if ((targetEditor != null) &&
                    (pnlEditor.Contains(targetEditor)))
                {
                    pnlEditor.Controls.Remove(targetEditor);
                }
            }

            return (GigaTouchGlobal.RetCodes)retCode;
        }

        /// <summary>
        /// Empties the panel and returns Ok. ControlCollection.Clear detaches the editors without
        /// disposing them, so their owner stays responsible for disposal.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveAllEditors()
        {
            int retCode = (int)GigaTouchGlobal.RetCodes.Ok;

            if (pnlEditor.Controls != null)
            {
                pnlEditor.Controls.Clear();
            }

            return (GigaTouchGlobal.RetCodes)retCode;
        }

        /// <summary>
        /// Hook for subclasses, raised when an editor object's value changes. The base does
        /// nothing.
        /// </summary>
        public virtual void EditorObjectValueChanged(object sender, EditorObjectValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// Subclasses map a tab key to their hosted editor. The base answer of null makes
        /// RemoveEditor a no-op.
        /// </summary>
        public virtual editorGeneric GetEditorFromTabKey(string tabKey)
        {
            return null;
        }

        public virtual void PreviewObject_ValueEdited(object sender, PreviewObjectValueChangedEventArgs e)
        {
        }

        /// <summary>
        /// Subclasses decide what a double-click on a preview object opens. The base popup block
        /// runs only when retCode holds a failure other than cancellation or an already shown
        /// message, and then shows and clears errorMessages as the toolbar handlers do.
        /// </summary>
        public virtual void PreviewObject_DoubleClick(object sender, PreviewObjectClickedEventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            string tabTitle = "";

            if ((e.EditedObject != null) &&
                (retCode != GigaTouchGlobal.RetCodes.Ok) &&
                (retCode != GigaTouchGlobal.RetCodes.OperationCancelled) &&
                (retCode != GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown))
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString(tabTitle), errorMessages, true);
                retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                errorMessages = null;
            }
        }

        public virtual void PreviewObject_RightClick(object sender, PreviewObjectClickedEventArgs e)
        {
        }

        public virtual void EditorRow_RightClick(object sender, EditorRowRightClickedEventArgs e)
        {
        }
        #endregion Methods for Editors


        #region Methods for resizing
        /// <summary>
        /// Wired to ResizeEnd in InitializeComponent. Any exception from the resize, including a
        /// missing parent, is only written to the log.
        /// </summary>
        public void frmEdit_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                AdaptToNewSize();
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        /// <summary>
        /// Makes the form fill the parent's client area, then lets the editor re-layout, then runs
        /// the global memory optimization. Direct callers need a non-null ParentForm, because only
        /// the ResizeEnd handler catches exceptions.
        /// </summary>
        public void AdaptToNewSize()
        {
            Size = ParentForm.ClientSize;

            // Forwarding happens only with exactly one hosted control. With none, or with several,
            // no editor adapts, and the single control must be an editorGeneric or the cast
            // throws.
            if (pnlEditor.Controls.Count == 1)
            {
                ((editorGeneric)pnlEditor.Controls[0]).AdaptToNewSize();
            }

            GigaTouchGlobal.PerformMemoryOptimization();
        }
        #endregion Methods for resizing


        #region Save Package Methods
        #region Export Package

        /// <summary>
        /// Empty hooks for the Export command from the toolbar and the context menu. Each subclass
        /// supplies its own export flow, for example around ExportPackageToFileSystem.
        /// </summary>
        public virtual void cmdExportPackage_Toolbar(object sender, EventArgs e)
        {
        }

        public virtual void cmdExportPackage_ContextMenu(object sender, EventArgs e)
        {
        }

        #endregion Export Package

        #region Save Package

        public virtual void cmdSavePackage_Toolbar(object sender, EventArgs e)
        {
        }

        public virtual void cmdSavePackage_ContextMenu(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Base save reports Ok without writing anything, so an editor that doesn't override it
        /// acts as if nothing needed saving.
        /// </summary>
        public virtual GigaTouchGlobal.RetCodes SavePackage()
        {
            return GigaTouchGlobal.RetCodes.Ok;
        }
        #endregion Save Package

        #region Save Package As

        public virtual void cmdSavePackageAs_Toolbar(object sender, EventArgs e)
        {
        }

        public virtual void cmdSavePackageAs_ContextMenu(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Base Save As also reports Ok without doing anything.
        /// </summary>
        public virtual GigaTouchGlobal.RetCodes SavePackageAs()
        {
            return GigaTouchGlobal.RetCodes.Ok;
        }
        #endregion Save Package As
        #endregion Save Package Methods

        #region Close Package
        public virtual void cmdClose_Toolbar(object sender, EventArgs e)
        {
        }

        public virtual void cmdClose_ContextMenu(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Base close answers Deny, so an editor that doesn't override it refuses to close its
        /// package.
        /// </summary>
        public virtual GigaTouchGlobal.RetCodes ClosePackage()
        {
            return GigaTouchGlobal.RetCodes.Deny;
        }
        #endregion Close Package

        #region Clean Temporary Media

        /// <summary>
        /// Delegates to the current package. With no package loaded there is nothing to clean, and
        /// the result is Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes CleanChangedMedia()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            if (GigaTouchGlobal.CurrentPackage != null)
            {
                retCode = GigaTouchGlobal.CurrentPackage.CleanChangedMedia();
            }

            return retCode;
        }
        #endregion Clean Temporary Media

        #region Show Help

        /// <summary>
        /// ShowHelp fills errorMessages when it fails, so the default branch has content to show
        /// under the cmdName_ShowHelp title. The list is then cleared. The context-menu handler
        /// below is the same code and must be kept in step.
        /// </summary>
        public void cmdShowHelp_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retCode = ShowHelp();

                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ShowHelp"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public void cmdShowHelp_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retCode = ShowHelp();

                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ShowHelp"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        /// <summary>
        /// Opens the user manual in its own process. The PDF path is the resource files path, then
        /// \Localization\, then the localized value of UserManual, then .pdf, so each language can
        /// point to its own file; if that value were Manual_DE, the file would be
        /// &lt;ResourceFilesPath&gt;\Localization\Manual_DE.pdf. The process id is recorded in
        /// Program.StartedProcesses.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowHelp()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ShowHelp"));
                Process ultraManual = new Process();
                ultraManual.EnableRaisingEvents = false;
                ultraManual.StartInfo.FileName = PathManager.ResourceFilesPath + "\\Localization\\" + LocalizationManager.GetString("UserManual") + ".pdf";
                // The waiting indicator is ended before Start, so it is already closed when the
                // viewer launches or when Start throws.
                GigaTouchGlobal.EndWaiting();
                ultraManual.Start();

                Program.StartedProcesses.Add(ultraManual.Id);
                retCode = GigaTouchGlobal.RetCodes.Ok;

            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            // On failure the list is replaced, not appended, so any messages still pending are
            // dropped in favour of this problem and its solution.
            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }

            return retCode;
        }
        #endregion Show Help

        #region Choose Default Language

        public virtual void cmdChooseDefaultLanguage_Toolbar(object sender, EventArgs e)
        {

        }

        public virtual void cmdChooseDefaultLanguage_ContextMenu(object sender, EventArgs e)
        {

        }

        public virtual GigaTouchGlobal.RetCodes ChooseDefaultLanguage()
        {
            return GigaTouchGlobal.RetCodes.Ok;
        }
        #endregion Choose Default Language

        #region Image related methods

        /// <summary>
        /// Chooses the file name under which a replacement picture is stored. The out value starts
        /// as the requested name. If a file with that name already exists in
        /// pictureToEliminate_Path and it is not the picture being replaced, the user is asked for
        /// another name, which is checked again by the recursive call. For example, replacing a.png
        /// with b.png while b.png already exists opens the prompt; if the user enters c.png and it
        /// is free, the result is c.png with Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetUniquePictureName(
            string newPictureName,
            string pictureToEliminate_Name,
            string pictureToEliminate_Path,
            string pictureToUse_Path,
            out string pictureToUse_Name)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            DialogResult dialogResult = DialogResult.OK;
            pictureToUse_Name = "";

            if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (dialogResult == DialogResult.OK))
            {
                pictureToUse_Name = newPictureName;
            }

            // The folder and name are joined with a backslash, so these paths are expected in
            // Windows form.
            if (File.Exists(pictureToEliminate_Path + @"\" + newPictureName) &&
                (dialogResult != DialogResult.Cancel) && (newPictureName != pictureToEliminate_Name))
            {
                retCode = PopupManager.ShowTextRequestPopup(this,
                    LocalizationManager.GetString("cmdName_ImageChange"),
                    LocalizationManager.GetString("SameNamePictureAlreadyThere") + ". " + LocalizationManager.GetString("InsertUniqueNamePicture") + ".",
                    LocalizationManager.GetString("ActualPictureName"), newPictureName,
                    LocalizationManager.GetString("NewPictureName"),
                    ref newPictureName,
                    out dialogResult);
                // Cancelling at any level returns OperationCancelled. At the top level the out
                // name then still holds the first requested name, so callers must check the code
                // and not only the name.
                if (dialogResult != DialogResult.Cancel)
                {
                    retCode = GetUniquePictureName(newPictureName, GigaTouchGlobal.CurrentPackage.FullUnpackedPath,
                        pictureToEliminate_Path, pictureToUse_Path, out pictureToUse_Name);
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                }
            }
            return retCode;
        }

        /// <summary>
        /// Lets the user pick one source picture. The explorer popup offers only the format
        /// matching pictureExtension and opens at the folder and file of the last picture import. A
        /// chosen path is stored in the user config only when it differs from the stored one, which
        /// avoids rewriting the config. Cancel becomes OperationCancelled; any other non-OK dialog
        /// result still returns the popup's code, so callers must also test dialogResult.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetSourcePicture(string pictureExtension, String pTitleDescription,
            out string pictureToEliminiate_FullName, out DialogResult dialogResult)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            string temp = "";
            string lastPath = "";
            ImportExportManager.ImportExportFormat availableFormat =
                ImportExportManager.GetFileFormatFromFormatName(pictureExtension);

            List<ImportExportManager.ImportExportFormat> availableFormats = new List<ImportExportManager.ImportExportFormat>() { availableFormat };

            dialogResult = DialogResult.None;
            pictureToEliminiate_FullName = "";

            try
            {
                // An empty stored path leaves both the start folder and the preselected name
                // empty, and a stored path is split into its directory and file name.
                if (Program.UserConfig.LastPictureImportPath != "")
                {
                    temp = Path.GetFileName(Program.UserConfig.LastPictureImportPath);
                    lastPath = Path.GetDirectoryName(Program.UserConfig.LastPictureImportPath);
                }

                retCode = PopupManager.ShowExplorerPopup(ParentForm,
                    LocalizationManager.GetString("ChooseSourcePicture") + " " + pTitleDescription,
                    lastPath, temp,
                    availableFormats,
                    out dialogResult, out pictureToEliminiate_FullName, ref availableFormat);

                if (retCode == GigaTouchGlobal.RetCodes.Ok && dialogResult == DialogResult.OK)
                {
                    if (pictureToEliminiate_FullName != Program.UserConfig.LastPictureImportPath)
                    {
                        Program.UserConfig.LastPictureImportPath = pictureToEliminiate_FullName;
                        Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                    }
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                }

            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Asks before a picture used by the package is replaced. The entries that use the old file
        /// are looked up by its full path, with trailing backslashes trimmed and one added back, so
        /// C:\pkg\img\ and logo.png become C:\pkg\img\logo.png. Their ids are listed
        /// comma-separated, so ids 3, 7 and 12 read "3, 7, 12". A null id list returns Ok with
        /// dialogResult None and no question, while an empty list still asks.
        /// </summary>
        public GigaTouchGlobal.RetCodes AskAffectPictures(string pPicToEliminiate_Path, string pPicToEliminiate_Name,
            int pPicToEliminate_Width, int pPicToEliminate_Height,
            string pPicToUse_Name,
            int pPicToUse_Width, int pPicToUse_Height,
            out DialogResult dialogResult)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            dialogResult = DialogResult.None;
            string popupMessage = "";
            List<int> affectedPictureIds = null;

            affectedPictureIds = GigaTouchGlobal.CurrentPackage.MMI.GetAffectedPictureIds(pPicToEliminiate_Path.TrimEnd(@"\".ToCharArray()) + @"\" + pPicToEliminiate_Name);

            if (affectedPictureIds != null)
            {
                for (int i = 0; i < affectedPictureIds.Count; i++)
                {
                    if (popupMessage != "")
                    {
                        popupMessage += ", ";
                    }
                    popupMessage += affectedPictureIds[i].ToString();
                }

                // Only machine types that use the design-size filter compare the two sizes, using
                // tolerance 0.2f. Other types go straight to the question.
                if (VersionManager.MachineTypeUsesDesignSizesFilter(GigaTouchGlobal.CurrentPackage.MMI.MachineType))
                {
                    retCode = GigaTouchGlobal.CheckSizes(pPicToEliminate_Width, pPicToEliminate_Height, 0.2f, pPicToUse_Width, pPicToUse_Height);
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    popupMessage = LocalizationManager.GetString("ThePicture") + " " + pPicToUse_Name + " " + LocalizationManager.GetString("ConnectedToIds") + ":" + popupMessage;
                    popupMessage = popupMessage + Environment.NewLine + LocalizationManager.GetString("AskContinue") + "?";

                    // The size note is added only when width or height differ, for example when an
                    // 800 x 480 px picture is replaced by a 1024 x 600 px one.
                    if ((pPicToEliminate_Width != pPicToUse_Width) || (pPicToEliminate_Height != pPicToUse_Height))
                    {
                        popupMessage = popupMessage + Environment.NewLine + Environment.NewLine +
                            LocalizationManager.GetString("NewImageSize") + " (" + pPicToUse_Width.ToString() + " x " + pPicToUse_Height.ToString() + " px) " + LocalizationManager.GetString("DiffersFromOldImageSize") +
                            " (" + pPicToEliminate_Width.ToString() + " x " + pPicToEliminate_Height.ToString() + " px)";
                    }

                    retCode = PopupManager.ShowQuestionPopup(this, popupMessage, GigaTouchGlobal.PopupButtons.YesNo, out dialogResult);
                }
                else
                {
                    // A size check failure shows the problem, its solution, both sizes and the
                    // ±20% tolerance written out, then returns FailButMessageAlreadyShown so
                    // callers don't show it again. The tolerance text is fixed here and must be
                    // changed together with the 0.2f argument.
                    errorMessages = new List<string>();
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    errorMessages.Add(LocalizationManager.GetString("NewContentDimension") + " " + pPicToUse_Width.ToString() + "x" + pPicToUse_Height.ToString() + " Pixels / " +
                        LocalizationManager.GetString("AvailableDimension") + " " + pPicToEliminate_Width.ToString() + "x" + pPicToEliminate_Height.ToString() + " Pixels " +
                        LocalizationManager.GetString("Tolerance") + " ±" + (20.0).ToString() + "%");
                    PopupManager.ShowMessagePopup(ParentForm, "", errorMessages, true);

                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                }
            }

            return retCode;
        }

        /// <summary>
        /// Size-only version without the id lookup. Within the filter it asks only when the sizes
        /// differ; identical sizes return Ok with dialogResult None and no question. A failed size
        /// check is reported the same way as in the overload above.
        /// </summary>
        public GigaTouchGlobal.RetCodes AskAffectPictures(int pPicToEliminate_Width, int pPicToEliminate_Height,
            int pPicToUse_Width, int pPicToUse_Height,
            out DialogResult dialogResult)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            dialogResult = DialogResult.None;
            string popupMessage = "";

            if (VersionManager.MachineTypeUsesDesignSizesFilter(GigaTouchGlobal.CurrentPackage.MMI.MachineType))
            {
                retCode = GigaTouchGlobal.CheckSizes(pPicToEliminate_Width, pPicToEliminate_Height, 0.2f, pPicToUse_Width, pPicToUse_Height);
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                if ((pPicToEliminate_Width != pPicToUse_Width) || (pPicToEliminate_Height != pPicToUse_Height))
                {
                    popupMessage = popupMessage +
                        LocalizationManager.GetString("NewImageSize") + " (" + pPicToUse_Width.ToString() + " x " + pPicToUse_Height.ToString() + " px) " + LocalizationManager.GetString("DiffersFromOldImageSize") +
                        " (" + pPicToEliminate_Width.ToString() + " x " + pPicToEliminate_Height.ToString() + " px) " + LocalizationManager.GetString("AskContinue") + "?";

                    retCode = PopupManager.ShowQuestionPopup(this, popupMessage, GigaTouchGlobal.PopupButtons.YesNo, out dialogResult);
                }
            }
            else
            {
                errorMessages = new List<string>();
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                errorMessages.Add(LocalizationManager.GetString("NewContentDimension") + " " + pPicToUse_Width.ToString() + "x" + pPicToUse_Height.ToString() + " Pixels / " +
                    LocalizationManager.GetString("AvailableDimension") + " " + pPicToEliminate_Width.ToString() + "x" + pPicToEliminate_Height.ToString() + " Pixels " +
                    LocalizationManager.GetString("Tolerance") + " ±" + (20.0).ToString() + "%");
                PopupManager.ShowMessagePopup(ParentForm, "", errorMessages, true);

                retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
            }

            return retCode;
        }
        #endregion Image related methods

        #region Animation related methods

        /// <summary>
        /// Same naming flow as GetUniquePictureName, for animation files. The prompt title reuses
        /// the cmdName_ImageChange key, while the body uses the animation texts.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetUniqueAnimationName(
            string newAnimationName,
            string animationToEliminate_Name,
            string animationToEliminate_Path,
            string animationToUse_Path,
            out string animationToUse_Name)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            DialogResult dialogResult = DialogResult.OK;
            animationToUse_Name = "";

            if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (dialogResult == DialogResult.OK))
            {
                animationToUse_Name = newAnimationName;
            }

            if (File.Exists(animationToEliminate_Path + @"\" + newAnimationName) &&
                (dialogResult != DialogResult.Cancel) && (newAnimationName != animationToEliminate_Name))
            {
                retCode = PopupManager.ShowTextRequestPopup(this,
                    LocalizationManager.GetString("cmdName_ImageChange"),
                    LocalizationManager.GetString("SameNameAnimationAlreadyThere") + ". " + LocalizationManager.GetString("InsertUniqueNameAnimation") + ".",
                    LocalizationManager.GetString("ActualAnimationName"), newAnimationName,
                    LocalizationManager.GetString("NewAnimationName"),
                    ref newAnimationName,
                    out dialogResult);
                if (dialogResult != DialogResult.Cancel)
                {
                    retCode = GetUniqueAnimationName(newAnimationName, GigaTouchGlobal.CurrentPackage.FullUnpackedPath,
                        animationToEliminate_Path, animationToUse_Path, out animationToUse_Name);
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                }
            }
            return retCode;
        }

        /// <summary>
        /// Same picking flow as GetSourcePicture, but without a description in the title and with
        /// its own LastAnimationImportPath, so pictures and animations each remember their own last
        /// folder.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetSourceAnimation(string animationExtension,
            out string animationToEliminiate_FullName, out DialogResult dialogResult)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            string temp = "";
            string lastPath = "";

            ImportExportManager.ImportExportFormat availableFormat =
                ImportExportManager.GetFileFormatFromFormatName(animationExtension);

            List<ImportExportManager.ImportExportFormat> availableFormats = new List<ImportExportManager.ImportExportFormat>() { availableFormat };

            dialogResult = DialogResult.None;
            animationToEliminiate_FullName = "";

            try
            {
                if (Program.UserConfig.LastAnimationImportPath != "")
                {
                    temp = Path.GetFileName(Program.UserConfig.LastAnimationImportPath);
                    lastPath = Path.GetDirectoryName(Program.UserConfig.LastAnimationImportPath);
                }

                retCode = PopupManager.ShowExplorerPopup(ParentForm,
                    LocalizationManager.GetString("ChooseSourceAnimation"),
                    lastPath, temp,
                    availableFormats,
                    out dialogResult, out animationToEliminiate_FullName, ref availableFormat);

                if (retCode == GigaTouchGlobal.RetCodes.Ok && dialogResult == DialogResult.OK)
                {
                    if (animationToEliminiate_FullName != Program.UserConfig.LastAnimationImportPath)
                    {
                        Program.UserConfig.LastAnimationImportPath = animationToEliminiate_FullName;
                        Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                    }
                }
                else if (dialogResult == DialogResult.Cancel)
                {
                    retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Lists the ids of entries that use the old animation file and asks Yes or No. Unlike the
        /// picture version there is no size check. A null id list returns Ok with dialogResult None
        /// and no question.
        /// </summary>
        public GigaTouchGlobal.RetCodes AskAffectAnimations(String animationToEliminiate_Path, String animationToEliminiate_Name, String animationToUse_Name,
            out DialogResult dialogResult)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            dialogResult = DialogResult.None;
            string popupMessage = "";
            List<int> affectedAnimationIds = null;


            affectedAnimationIds = GigaTouchGlobal.CurrentPackage.MMI.GetAffectedAnimationIds(animationToEliminiate_Path.TrimEnd(@"\".ToCharArray()) + @"\" + animationToEliminiate_Name);

            if (affectedAnimationIds != null)
            {
                for (int i = 0; i < affectedAnimationIds.Count; i++)
                {
                    if (popupMessage != "")
                    {
                        popupMessage += ", ";
                    }
                    popupMessage += affectedAnimationIds[i].ToString();
                }

                popupMessage = LocalizationManager.GetString("TheAnimation") + " " + animationToUse_Name + " " + LocalizationManager.GetString("ConnectedToIds") + ":" + popupMessage;
                popupMessage = popupMessage + Environment.NewLine + LocalizationManager.GetString("AskContinue") + "?";

                retCode = PopupManager.ShowQuestionPopup(this, popupMessage, GigaTouchGlobal.PopupButtons.YesNo, out dialogResult);
            }

            return retCode;
        }
        #endregion Animation related methods



        #region About

        /// <summary>
        /// Shows the About popup. Non-handled codes open a message popup titled by cmdName_About,
        /// after which the list is cleared. The context-menu handler below is the same code.
        /// </summary>
        public void cmdShowAbout_Toolbar(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retCode = ShowAbout();

                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_About"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public void cmdShowAbout_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.RetCodes retCode = ShowAbout();

                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        retCode = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_About"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        /// <summary>
        /// Starts from Fail so that only a real answer from PopupManager.ShowAbout reports success.
        /// EndWaiting runs after the popup whether it succeeded or threw.
        /// </summary>
        GigaTouchGlobal.RetCodes ShowAbout()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                retCode = PopupManager.ShowAbout(this);
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            GigaTouchGlobal.EndWaiting();

            return retCode;
        }
        #endregion About

        #region Exports
        /// <summary>
        /// Exports the current package. For FileSystem_Bin it builds a .bin of the package in the
        /// temporary folder and moves it to a file the user picks. For any other location it asks
        /// for a destination folder and unpacks there. Each step runs only while retCode is Ok, so
        /// the first failure skips the rest. Packer text and the final problem and solution are
        /// appended to errorMessages. The temporary .bin is removed at the end if it is still
        /// there.
        /// </summary>
        public GigaTouchGlobal.RetCodes ExportPackageToFileSystem(GigaTouchGlobal.ExportLocation pDestinationLocation, SubPackages pSubPackages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            DialogResult dialogResult = DialogResult.None;
            string destinationFolder;
            string sourceName = "";
            string sourceFolder = "";
            string fileNameInfo = "";
            string destFileFullName = "";
            string errorMsg = "";
            bool zippingNecessary = false;
            string tempBinName = "";
            string selectedPath = "";
            bool databaseHasError = false;
            RepositoryNode rNode = null;

            ImportExportManager.ImportExportFormat exportFormat = ImportExportManager.ImportExportFormat.bin;
            List<ImportExportManager.ImportExportFormat> availableFormats = null;

            GigaTouchGlobal.PackageFormat selectedExportFormat = GigaTouchGlobal.PackageFormat.None;

            try
            {

                if ((retCode == GigaTouchGlobal.RetCodes.Ok) || (retCode == GigaTouchGlobal.RetCodes.Allow))
                {
                    sourceName = GigaTouchGlobal.CurrentPackage.Name;
                    sourceFolder = GigaTouchGlobal.CurrentPackage.FullRepositoryPath;
                    // The repository folder without trailing backslashes is the packer's input. In
                    // the folder branch this value is kept and later used as the base for the .bin
                    // lookups.
                    fileNameInfo = sourceFolder.TrimEnd(@"\".ToCharArray());
                    rNode = GigaTouchGlobal.CurrentRepositoryNode;

                    if (pDestinationLocation == GigaTouchGlobal.ExportLocation.FileSystem_Bin)
                    {
                        // A database in error state is passed to the format popup. When only one
                        // format exists, it ends the export with NoExportFormat_BadDB, because
                        // that single format can't be used.
                        if ((rNode.NodeDatabase != null) && (rNode.NodeDatabase.DatabaseStatus == GigaTouchGlobal.DatabaseElementStatus.Error))
                        {
                            databaseHasError = true;
                        }

                        // The package's own format is used unless the popup below lets the user
                        // choose another one.
                        selectedExportFormat = rNode.SubPackages.PackageFormat;

                        // The build popup is shown only when the package format and the machine's
                        // package management mode allow more than one export format.
                        if (GigaTouchGlobal.MoreThanOneExportFormatAvailable(rNode.SubPackages.PackageFormat, GigaTouchGlobal.GetMachinePackageManagementMode(rNode.MachineType, rNode.MachineVersion, rNode.MMIModel)))
                        {
                            retCode = PopupManager.ShowExportPackageBuildPopup(this, databaseHasError, rNode.SubPackages,
                                GigaTouchGlobal.GetMachinePackageManagementMode(rNode.MachineType, rNode.MachineVersion, rNode.MMIModel),
                                out selectedExportFormat);
                        }
                        else if (databaseHasError == true)
                        {
                            // single format not fit for this operation
                            retCode = GigaTouchGlobal.RetCodes.NoExportFormat_BadDB;
                        }

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Export"), LocalizationManager.GetString("PreparingMMI") + @"..", false);

                            // The temporary file name is the temporary folder plus the package
                            // name plus .bin, so a package named Demo is built as <temp>\Demo.bin.
                            tempBinName = TemporaryFilesManager.TempFileNameWithPath.TrimEnd(@"\".ToCharArray()) + @"\" + sourceName + ".bin";

                            // The packer is told whether at least one media module was edited in
                            // the review package.
                            retCode = PackUnpack.ModulesToBin(fileNameInfo, tempBinName, false, GigaTouchGlobal.CurrentPackage.ReviewPackage.AtLeastAMediaModuleEdited, selectedExportFormat, out errorMsg);
                        }

                        // Packer text is kept even when the code is Ok, so warnings reach the user
                        // together with any later failure.
                        if (errorMsg != "")
                        {
                            if (errorMessages == null)
                            {
                                errorMessages = new List<string>();
                            }
                            errorMessages.Add(errorMsg);
                        }

                        // Both the source folder and the built file must exist afterwards; if
                        // either is missing the result is MMIDoesNotExist.
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            if (Directory.Exists(sourceFolder))
                            {
                                if (File.Exists(tempBinName))
                                {
                                    retCode = GigaTouchGlobal.RetCodes.Ok;
                                }
                                else
                                {
                                    retCode = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                                }
                            }
                            else
                            {
                                retCode = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                            }
                        }

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // From here the source is the temporary .bin, not the repository
                            // folder, and its file name is offered as the default target name.
                            fileNameInfo = tempBinName;
                            sourceName = SystemUtil.GetFileName_Ext(tempBinName);
                            sourceFolder = SystemUtil.GetFilePath(tempBinName);

                            destFileFullName = SystemUtil.GetFileName_Ext(fileNameInfo);

                            // The dialog opens at the directory of the last export target.
                            // Path.GetDirectoryName returns null for a root such as C:\, and then
                            // the stored value itself is used; an empty setting stays empty.
                            destinationFolder = (Program.UserConfig.LastMMIExportDestinationPath == "" ? "" :
                               (Path.GetDirectoryName(Program.UserConfig.LastMMIExportDestinationPath) ?? Program.UserConfig.LastMMIExportDestinationPath));

                            retCode = ImportExportManager.GetMMIFormats(out availableFormats);
                            // The waiting indicator ends before the modal explorer popup opens. A
                            // new one is started once a destination is chosen.
                            GigaTouchGlobal.EndWaiting();
                            
                            retCode = PopupManager.ShowExplorerPopup(ParentForm, 
                                LocalizationManager.GetString("SelectDestinationFolder"),
                                destinationFolder, destFileFullName,
                                GigaTouchGlobal.DialogType.saveFile,
                                availableFormats, false,
                                out dialogResult, out fileNameInfo, out zippingNecessary, ref exportFormat);

                            if (retCode == GigaTouchGlobal.RetCodes.Ok && dialogResult == DialogResult.OK)
                            {
                                destinationFolder = Path.GetDirectoryName(fileNameInfo);
                                destFileFullName = Path.GetFileName(fileNameInfo);

                                // When the dialog reports that zipping is needed, an existing
                                // target file is deleted first, and a failed delete stops the
                                // export.
                                if (zippingNecessary && File.Exists(fileNameInfo))
                                {
                                    retCode = SystemUtil.DeleteFile(fileNameInfo);
                                }

                                if (retCode == GigaTouchGlobal.RetCodes.Ok && dialogResult == DialogResult.OK)
                                {
                                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Export"), LocalizationManager.GetString("ExportingMMI") + @"..", false);

                                    // The destination is stored in the user config only when it
                                    // changed. A failed config save stops the move.
                                    if (fileNameInfo != Program.UserConfig.LastMMIExportDestinationPath)
                                    {
                                        Program.UserConfig.LastMMIExportDestinationPath = fileNameInfo;
                                        retCode = Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                                    }
                                }

                                if (retCode == GigaTouchGlobal.RetCodes.Ok && dialogResult == DialogResult.OK && File.Exists(tempBinName))
                                {
                                    // Moves the temporary .bin to the chosen folder under the
                                    // chosen name, or under the temporary name when none was
                                    // given. After a successful move the cleanup below finds no
                                    // file to delete.
                                    retCode = SystemUtil.MoveFile(destinationFolder, sourceFolder, destFileFullName == "" ? sourceName : destFileFullName, sourceName);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Folder export: the source becomes the folder from
                        // SystemUtil.GetFolderPath, the package name is the proposed name, and
                        // only the folder format is offered in an open-folder dialog.
                        sourceFolder = SystemUtil.GetFolderPath(sourceFolder);
                        destFileFullName = sourceName;


                        destinationFolder = (Program.UserConfig.LastMMIExportDestinationPath == "" ? "" :
                           (Path.GetDirectoryName(Program.UserConfig.LastMMIExportDestinationPath) ?? Program.UserConfig.LastMMIExportDestinationPath));

                        availableFormats = new List<ImportExportManager.ImportExportFormat>() { ImportExportManager.ImportExportFormat.folder };

                       
                        retCode = PopupManager.ShowExplorerPopup(ParentForm, 
                            LocalizationManager.GetString("SelectDestinationFolder"),
                            destinationFolder, destFileFullName,
                            GigaTouchGlobal.DialogType.openFolder,
                            availableFormats, false,
                            out dialogResult, out selectedPath, out zippingNecessary, ref exportFormat);

                        if (retCode == GigaTouchGlobal.RetCodes.Ok && dialogResult == DialogResult.OK)
                        {
                            destinationFolder = selectedPath;
                            destFileFullName = sourceName;

                            // Like the file branch, a selected folder that already exists is
                            // deleted recursively first when zipping is needed.
                            if (zippingNecessary && SystemUtil.FolderExists(selectedPath))
                            {
                                retCode = SystemUtil.DeleteFolder(selectedPath, true);
                            }

                            if (retCode == GigaTouchGlobal.RetCodes.Ok && dialogResult == DialogResult.OK)
                            {
                                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Export"), LocalizationManager.GetString("ExportingMMI") + @"..", false);
                                if (selectedPath != Program.UserConfig.LastMMIExportDestinationPath)
                                {
                                    Program.UserConfig.LastMMIExportDestinationPath = selectedPath;
                                    retCode = Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                                }
                            }

                            if (retCode == GigaTouchGlobal.RetCodes.Ok && dialogResult == DialogResult.OK)
                            {
                                if ((dialogResult == DialogResult.Yes) || (dialogResult == DialogResult.OK))
                                {
                                    // Three sources are tried in order: a .bin next to the
                                    // repository path, a .bin named after the package inside the
                                    // repository folder, and a Modules folder under the source
                                    // folder. The first two unpack all modules with settings and
                                    // media. The third writes only MMI modules and settings, then
                                    // copies the App folder from the destination back into the
                                    // source package folder.
                                    if (File.Exists(fileNameInfo + ".bin"))
                                    {
                                        retCode = PackUnpack.BinToFolder(fileNameInfo + ".bin", SystemUtil.GetFilePath(selectedPath),
                                            GigaTouchGlobal.ManagedModuleTypes.AllModules, pSubPackages,
                                            GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out errorMsg);
                                    }
                                    else if (Directory.Exists(fileNameInfo) && File.Exists(fileNameInfo + @"\" + sourceName + ".bin"))
                                    {
                                        retCode = PackUnpack.BinToFolder(fileNameInfo + @"\" + sourceName + ".bin", SystemUtil.GetFilePath(selectedPath),
                                            GigaTouchGlobal.ManagedModuleTypes.AllModules, pSubPackages,
                                            GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out errorMsg);
                                    }
                                    else if (Directory.Exists(sourceFolder + @"\" + sourceName + @"\Modules"))
                                    {
                                        retCode = PackUnpack.ModulesToFolder(fileNameInfo, selectedPath,
                                            GigaTouchGlobal.ManagedModuleTypes.MMIModulesOnly, new SubPackages(true),
                                            GigaTouchGlobal.ManagedDataTypes.SettingsOnly, out errorMsg);
                                        if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (SystemUtil.FolderExists(selectedPath + @"\" + PathManager.App)))
                                        {
                                            retCode = SystemUtil.CopyFolder(selectedPath + @"\" + PathManager.App, sourceFolder + @"\" + sourceName + @"\" + PathManager.App, false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            // Any code other than Ok, including OperationCancelled and the database and
            // missing-package codes, adds the generic problem and solution lines after any packer
            // text.
            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {

                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }

            try
            {
                // Deletes the temporary build .bin if it is still there. An exception here
                // replaces the export's return code.
                if (File.Exists(tempBinName))
                {
                    SystemUtil.DeleteFile(tempBinName);
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            // Closes the waiting indicator started by any branch before the result goes back to
            // the caller.
            GigaTouchGlobal.EndWaiting();
            return retCode;
        }
        #endregion Exports

        #region Send Selection Files for Review
        /// <summary>
        /// An index of -1 for either group or item means nothing is selected, and the result is Ok
        /// without a popup. Otherwise the one file at that position among the review package's
        /// visible groups is sent to the export review popup. An index out of range throws inside
        /// the try and comes back as the WriteException code.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseSendSelectionPicture(int pGrpIndex, int pItemIndex)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            List<ReviewFile> reviewFileList = null;

            try
            {
                if (pGrpIndex != -1 && pItemIndex != -1)
                {
                    reviewFileList = new List<ReviewFile>();

                    reviewFileList.Add(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[pGrpIndex].Files[pItemIndex]);
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, reviewFileList);
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;

        }

        /// <summary>
        /// Opens the export review popup for the whole SelectionSettings group and not for a single
        /// file.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseSendSelectionSettings()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.SelectionSettings);

                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }



        /// <summary>
        /// Same as baseSendSelectionPicture, including the -1 rule and the visible-group indexing.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseSendPicture(int pGrpIndex, int pItemIndex)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            List<ReviewFile> reviewFileList = null;

            try
            {
                if (pGrpIndex != -1 && pItemIndex != -1)
                {
                    reviewFileList = new List<ReviewFile>();

                    reviewFileList.Add(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[pGrpIndex].Files[pItemIndex]);
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, reviewFileList);
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;

        }

        /// <summary>
        /// Opens the export review popup for the LanguageButtonSettings group.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseSendLanguage()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.LanguageButtonSettings);

            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Brand, category and battery-promo sends all open the same BrandCategoriesBatteryPromo
        /// group, so these three share one review popup.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseSendBrand()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);

            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        public GigaTouchGlobal.RetCodes baseSendCategory()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);

            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        public GigaTouchGlobal.RetCodes baseSendBatteryPromo()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);

            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Same single-file send as the picture versions, for the animation at the given visible
        /// group and item.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseSendAnimation(int pGrpIndex, int pItemIndex)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            List<ReviewFile> reviewFileList = null;

            try
            {
                if (pGrpIndex != -1 && pItemIndex != -1)
                {
                    reviewFileList = new List<ReviewFile>();

                    reviewFileList.Add(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[pGrpIndex].Files[pItemIndex]);
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, reviewFileList);
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Passes the caller's list of group types, so one popup can cover several playlist-related
        /// groups at once.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseSendPlaylists(List<ReviewManager.ReviewGroupType> pTypesToSend)
        {

            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, pTypesToSend);
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;

        }

        /// <summary>
        /// Opens the export review popup for the Rss group.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseSendRssSettings()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.Rss);
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Opens the export review popup for the ProductSettings group.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseSendProductsSettings()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.ProductSettings);
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Opens the export review popup for the CategorySettings group.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseSendCategoriesSettings()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.CategorySettings);
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Opens the export review popup for the PromotionSettings group.
        /// </summary>
        public GigaTouchGlobal.RetCodes baseSendPromotionsSettings()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, ReviewManager.ReviewGroupType.PromotionSettings);
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }
        #endregion Send Selection Files for Review

        #region Designer

        /// <summary>
        /// Disposes the components container, which owns the tooltip manager, before the base
        /// form's controls.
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
        /// pnlEditor sits inside mainPanel's client area and both fill their parent, so hosted
        /// editors get the whole form. AutoScaleMode.None turns off automatic scaling, tooltips
        /// close after 3000 ms, and ResizeEnd is wired to frmEdit_ResizeEnd here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.mainPanel = new Infragistics.Win.Misc.UltraPanel();
            this.pnlEditor = new System.Windows.Forms.Panel();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.mainPanel.ClientArea.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            appearance1.BackColor = System.Drawing.Color.Snow;
            this.mainPanel.Appearance = appearance1;
            this.mainPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.WindowsVista;
            // 
            // mainPanel.ClientArea
            // 
            this.mainPanel.ClientArea.Controls.Add(this.pnlEditor);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(0, 0);
            this.mainPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(997, 500);
            this.mainPanel.TabIndex = 32;
            // 
            // pnlEditor
            // 
            this.pnlEditor.BackgroundImage = global::GigaTouch.Properties.Resources.EditBack;
            this.pnlEditor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEditor.Location = new System.Drawing.Point(0, 0);
            this.pnlEditor.Margin = new System.Windows.Forms.Padding(0);
            this.pnlEditor.Name = "pnlEditor";
            this.pnlEditor.Size = new System.Drawing.Size(995, 498);
            this.pnlEditor.TabIndex = 28;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.AutoPopDelay = 3000;
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // frmGenericEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Snow;
            this.ClientSize = new System.Drawing.Size(997, 500);
            this.ControlBox = false;
            this.Controls.Add(this.mainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGenericEdit";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResizeEnd += new System.EventHandler(this.frmEdit_ResizeEnd);
            this.mainPanel.ClientArea.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Designer
    }
}
