/*
 * Sets up and runs an editor form for a package's MMI: Init prepares sub-package flags and base
 * state, starts from the package's start screen, then builds commands, toolbar, context menu and
 * messages in order, each step only if the previous one returned Ok. After that it adds the
 * preview controls and either hides ribbon parts (GTRedux mode) or shows the screen list and
 * starts optional RSS and date-time simulation. The event handlers forward screen-list selections,
 * font and language edit requests, and newly created RSS labels and date-time items into the
 * editor or global state, logging any exception instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.WindowsAPICodePack;
using Microsoft.WindowsAPICodePack.Shell;

using GigaTouch.Editors;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using GigaTouch.Package;

using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Editors
{
    /// <summary>
    /// Form editing MMI files, extends frmGenericEdit
    /// </summary>
    public partial class frmMMIEdit : frmGenericEdit
    {
        private editorMessages msgEditor;
        private editorSelections selEditor;                 //reference to the Selections editor opened by frmScreenEditor
        private editorBatteryPromos bprEditor;              //reference to the Battery Promo editor opened by frmScreenEditor
        private editorMultimedia picEditor;                 //reference to the Picture editor opened by frmImagesEdit
        private editorMultimedia aniEditor;                 //reference to the Animation editor opened by frmAnimationsEdit
        private editorScreens scrEditor;                    //reference to the Screens editor opened by frmScreenEditor
        private editorSettings setEditor;
        private editorSuperUser supEditor;
        
        private StateMachineObjectDefinition lastContextedObject;   // used to identify the screen in the context menu
        private StateMachineObjectDefinition lastSelectedObject;    // normally used to identify the screen of the button images
        /// <summary>
        /// Filled by Init with the start screen's variables through the out parameter of
        /// GetScreenVariables, alongside lastSelectedObject.
        /// </summary>
        private ScreenVariables lastScreenVariableSet;

        /// <summary>
        /// Starts null; nothing in this code assigns it.
        /// </summary>
        private GigaTouch.GTGlobal.Commands commands = null;
        /// <summary>
        /// Created in Init with its MMI flag set, before baseInit runs.
        /// </summary>
        private GigaTouch.Package.SubPackages subPackages;

        private System.ComponentModel.IContainer components;

        private Infragistics.Win.Misc.UltraSplitter splitPreviews;
        private System.Windows.Forms.Integration.ElementHost scrListContainer;
        /// <summary>
        /// Initialised only outside GTRedux mode, at the end of a successful Init, after the
        /// Screens tab is selected.
        /// </summary>
        private PreviewListElement scrList;                 //reference to the Screens list opened by frmScreenEditor

        /// <summary>
        /// Constructor
        /// </summary>
        public frmMMIEdit()
        {
            // Only builds the designer controls; editor state, menus and previews are set up later
            // by Init.
            InitializeComponent();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~frmMMIEdit()
        {
        }

        /// <summary>
        /// Init Editor
        /// </summary>
        /// <param name="pDeleteFolderOnClose"></param>
        /// <param name="pCollectionDataSet"></param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes Init(bool pDeleteFolderOnClose, DataSet pCollectionDataSet)
        {
            // Every later step checks this code and runs only while it is still Ok, so the first
            // failure skips the rest of the setup chain.
            var returnCode = GigaTouchGlobal.RetCodes.Ok;
            
            // Marks setup in progress; Init always clears it again at the end, because exceptions
            // are caught before that point.
            initializing = true;
            collectionEdited = false;
            
            try
            {
                subPackages = new GigaTouch.Package.SubPackages(false);
                subPackages.MMI = true;
                
                // Shared setup from frmGenericEdit; if it fails, the start screen is not loaded
                // and none of the later steps run.
                returnCode = baseInit(pDeleteFolderOnClose, pCollectionDataSet);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Set current state
                    lastSelectedObject = new StateMachineObjectDefinition(GigaTouchGlobal.CurrentPackage.MMI.StartScreen);
                    // Both the selected object and the screen variables come from the same
                    // StartScreen, so the editor opens on the package's start screen.
                    returnCode = GigaTouchGlobal.CurrentPackage.MMI.GetScreenVariables(GigaTouchGlobal.CurrentPackage.MMI.StartScreen, out lastScreenVariableSet);
                }

                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    returnCode = InitCommands();
                }
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    returnCode = InitToolbarMenu();
                }
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    returnCode = InitContextMenu();
                }
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    returnCode = InitMessages();
                }
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Added only when commands, menus and messages were built successfully.
                    Controls.Add(splitPreviews);
                    Controls.Add(scrListContainer);
                    // In GTRedux mode the screen list stays hidden and the Screens, Messages and
                    // SuperUser tabs are hidden, leaving the Selections, Images and Animations
                    // tabs.
                    if (Program.GTRedux)
                    {
                        scrListContainer.Visible = false;
                        
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"].Visible = false;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Messages"].Visible = false;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Visible = false;
                        
                        // Groups are looked up by tab name plus group name, so each string must
                        // match the designer's key exactly.
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Selections"].Groups["tabName_SelectionsgrpName_EditedPackage"].Visible = false;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Images"].Groups["tabName_ImagesgrpName_EditedPackage"].Visible = false;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Animations"].Groups["tabName_AnimationsgrpName_EditedPackage"].Visible = false;
                        
                        // These tools stay in the ribbon but are disabled rather than hidden.
                        ultraToolbarsManager1.Tools["cmdName_MessageFilter"].SharedProps.Enabled = false;
                        ultraToolbarsManager1.Tools["cmdName_ImageChange"].SharedProps.Enabled = false;
                        ultraToolbarsManager1.Tools["cmdName_ImageFilter"].SharedProps.Enabled = false;
                        ultraToolbarsManager1.Tools["cmdName_AnimationChange"].SharedProps.Enabled = false;
                        ultraToolbarsManager1.Tools["cmdName_AnimationFilter"].SharedProps.Enabled = false;
                    }
                    else
                    {
                        scrListContainer.Visible = true;
                        
                        // RSS simulation starts only when the package has a feed and the user's
                        // configuration asks for it; the refresh handler is attached only if the
                        // feeder initialised.
                        if (GigaTouchGlobal.CurrentPackage.MMI.HasRssFeed && Program.UserConfig.SimulateRssFeed)
                        {
                            // Feed URL, refresh times, enabled flag and offline messages are all
                            // taken from the MMI definition.
                            returnCode = GigaTouchGlobal.InitRssFeeder(new RssFeedSettings(
                                GigaTouchGlobal.CurrentPackage.MMI.RssUrl
                                , GigaTouchGlobal.CurrentPackage.MMI.RssFeedRefreshTimeSec
                                , GigaTouchGlobal.CurrentPackage.MMI.RssItemRefreshTimeSec
                                , GigaTouchGlobal.CurrentPackage.MMI.RssFeedEnabled
                                , GigaTouchGlobal.CurrentPackage.MMI.RssOfflineMessages));
                            if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                GigaTouchGlobal.rssManager.RssItemRefresh += new System.EventHandler<System.EventArgs>(rssManager_RssItemRefresh);
                            }
                        }
                        
                        // Same pattern as the RSS feed: simulation needs both the package feature
                        // and the user setting, and the handler is attached only on success.
                        if (GigaTouchGlobal.CurrentPackage.MMI.HasDateTime && Program.UserConfig.SimulateDateTime)
                        {
                            returnCode = GigaTouchGlobal.InitDateTimer();
                            if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                GigaTouchGlobal.dtmManager.DateTimeRefresh += new System.EventHandler<System.EventArgs>(dtmManager_DateTimeRefresh);
                            }
                        }
                    }
                    
                    // Runs after both branches, so this value decides the SuperUser tab's
                    // visibility in either mode, including over the hide done for GTRedux.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_SuperUser"].Visible = Program.SuperUser;

                    GigaTouchGlobal.WriteLog("MMI Editor opened: " + this.Text);
                }
            }
            catch (Exception e)
            {
                // The exception is turned into a return code, so Init reports failure to its
                // caller instead of throwing.
                returnCode = GigaTouchGlobal.WriteException(e);
            }
            
            initializing = false;
            // Set even when setup failed.
            justInitialized = true;
            
            if (returnCode == GigaTouchGlobal.RetCodes.Ok)
            {
                if (Program.GTRedux)
                {
                    // Clearing the selection first makes the next assignment a real change even if
                    // this tab was already selected.
                    ultraToolbarsManager1.Ribbon.SelectedTab = null;
                    ultraToolbarsManager1.Ribbon.SelectedTab = ultraToolbarsManager1.Ribbon.Tabs["tabName_Selections"];
                }
                else
                {
                    ultraToolbarsManager1.Ribbon.SelectedTab = null;
                    ultraToolbarsManager1.Ribbon.SelectedTab = ultraToolbarsManager1.Ribbon.Tabs["tabName_Screens"];
                    // The screen list gets the current package by reference, and its result
                    // becomes Init's return code.
                    returnCode = scrList.Init(Program.UserConfig.ShowListPreviews, ref GigaTouchGlobal.CurrentPackage);
                }
            }
            
            // Reached on every path, so layout is resumed once even after a failed or thrown setup
            // step.
            this.ResumeLayout();
            
            return returnCode;
        }

        #region event handler
        /// <summary>
        /// A null argument is ignored; otherwise the screen id, its variables and the cause of
        /// selection are passed on to change or refresh the selected screen.
        /// </summary>
        private void screenList_ScreenSelectedOrUpdated(object sender, ScreenSelectedOrUpdatedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    ChangeOrUpdateSelectedScreen(e.ScreenId, e.ScreenVariables, e.CauseScreenSelection);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Only FontId and LanguageId requests are handled; any other property name returns without
        /// doing anything.
        /// </summary>
        private void scrEditor_RequestPropertyEdit(object sender, RequestPropertyEditEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    switch (e.Property.PropertyName)
                    {
                        case "FontId":
                            EditFont(e.TargetObject);
                            break;
                        case "LanguageId":
                            ChangeButtonLanguage(e.TargetObject);
                            break;
                        default:
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// The first RSS label, found while the global label collection is still null, starts
        /// feeding before it is added; later labels are only added.
        /// </summary>
        private void scrEditor_RssLabelCreated(object sender, RssLabelCreatedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (GigaTouchGlobal.RssLabels == null)
                    {
                        GigaTouchGlobal.BeginFeeding();
                    }
                    GigaTouchGlobal.AddRssLabel(e.LblDefinition);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Mirrors the RSS label handler: a null DateTimes collection triggers BeginTiming before
        /// the first date-time definition is added.
        /// </summary>
        private void scrEditor_DateTimeCreated(object sender, DateTimeCreatedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    if (GigaTouchGlobal.DateTimes == null)
                    {
                        GigaTouchGlobal.BeginTiming();
                    }
                    GigaTouchGlobal.AddDateTime(e.DtmDefinition);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion
    }
}
