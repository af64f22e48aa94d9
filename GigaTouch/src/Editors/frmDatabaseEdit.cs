/*
 * Sets up a database editor form that runs in one of two modes, chosen when Init is called:
 * editing the local database held in GigaTouchGlobal.LocalDatabase, or editing the database of the
 * current package. Init stores the mode, runs the base setup, and then builds the command table,
 * the toolbar, the context menu and the message texts in a fixed order. It stops at the first step
 * that does not return Ok. The mode flag decides which save, price and promotion commands are
 * registered, and which saved column-visibility settings seed each column toggle. Context menus
 * are rebuilt per editor type, with items made from entries in the shared command table.
 */
using Renci.SshNet;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Threading;


using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win;

using GigaTouch.Package;
using GigaTouch.GTGlobal;

using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Editors
{
    public partial class frmDatabaseEdit : frmGenericEdit
    {
        #region variables

        #region local editors
        editorProducts prodEditor;
        editorCategories catEditor;
        editorPromotions promEditor;
        #endregion

        #region commands
        /// <summary>
        /// Command table keyed by command name. InitCommands replaces it on each Init, and
        /// CreateContextItem looks entries up by the same key, so a name used by a menu must match
        /// a key registered here.
        /// </summary>
        Commands commands;
        #endregion

        #region for dbGT editing
        /// <summary>
        /// Created only in package mode, with its Database flag set to true. In local-database mode
        /// Init does not touch it, so any code that uses it must check the mode first.
        /// </summary>
        SubPackages subPackages;
        #endregion

        #region for dbGT determination
        /// <summary>
        /// Mode flag copied from Init's pIsDBGT: true means the local database is edited, false
        /// means the current package's database. InitCommands and both properties branch on it, so
        /// it has to be set before they run, which Init does as its first step inside the try
        /// block.
        /// </summary>
        private bool isDatabaseGT;
        /// <summary>
        /// Edit marker for the local database. It is exposed only through DatabaseGTHasBeenEdited,
        /// which ignores it outside local-database mode.
        /// </summary>
        private bool databaseGTHasBeenEdited;
        #endregion

        #region for language edited determination
        private bool defaultLanguageEdited;
        #endregion

        #region controls
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraPanel mainPanel;
        private System.Windows.Forms.Panel pnlEditor;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        #endregion

        #endregion variables

        #region constructor
        /// <summary>
        /// Only builds the designer controls. Mode, commands and menus are set up by Init, so the
        /// form needs an Init call before its commands or context menus are used.
        /// </summary>
        public frmDatabaseEdit()
        {
            InitializeComponent();
        }

        ~frmDatabaseEdit()
        {

        }
        #endregion constructor

        #region properties
        /// <summary>
        /// Gives the stored marker only in local-database mode. For example, with isDatabaseGT
        /// false and databaseGTHasBeenEdited true, the result is still false.
        /// </summary>
        public bool DatabaseGTHasBeenEdited
        {
            get { return isDatabaseGT ? databaseGTHasBeenEdited : false; }
        }

        /// <summary>
        /// Status of whichever database the form edits: LocalDatabase in local-database mode,
        /// otherwise CurrentPackage. The value is read from those globals on every call, so it
        /// reflects their current state and needs the matching global to be set.
        /// </summary>
        public GigaTouchGlobal.DatabaseElementStatus DatabaseStatus
        {
            get { return isDatabaseGT ? GigaTouchGlobal.LocalDatabase.DatabaseStatus : GigaTouchGlobal.CurrentPackage.DatabaseStatus; }
        }
        #endregion properties

        #region init
        /// <summary>
        /// Must be called once after construction. pIsDBGT selects the mode, and
        /// pDeleteFolderOnClose and pCollectionDataSet go straight to baseInit. The steps form a
        /// chain in which each runs only while everything before it returned Ok, so the first
        /// failing code is returned and later steps are skipped. Exceptions are not rethrown:
        /// WriteException logs them and its result becomes the return code.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(bool pDeleteFolderOnClose, bool pIsDBGT, DataSet pCollectionDataSet)
        {
            RetCodes ret = RetCodes.Ok;

            // initializing stays true for the whole setup and is cleared after the try/catch, so
            // it drops even when a step fails or throws. collectionEdited starts false on every
            // Init.
            initializing = true;
            collectionEdited = false;

            try
            {
                // The mode is stored before anything else because InitCommands reads it to decide
                // which commands to register.
                isDatabaseGT = pIsDBGT;

                if (!isDatabaseGT)
                {
                    // Package mode creates a SubPackages with Database set to true. Local-database
                    // mode skips this entirely.
                    subPackages = new SubPackages(false);

                    subPackages.Database = true;
                }

                // baseInit's result gates every later step, so if it fails no commands, menus or
                // messages are built here.
                ret = baseInit(pDeleteFolderOnClose, pCollectionDataSet);

                // The command table is built before the toolbar and context menu steps.
                // CreateContextItem reads this table, so building menus before it exists would
                // find no commands to turn into items.
                if (ret == RetCodes.Ok) ret = InitCommands();

                if (ret == RetCodes.Ok) ret = InitToolbarMenu();

                if (ret == RetCodes.Ok) ret = InitContextMenu();

                // Message setup also fills the toolbar texts through InitMessages, so it comes
                // after the toolbar has been built.
                if (ret == RetCodes.Ok) ret = this.InitMessages();

                if (ret == RetCodes.Ok)
                {
                    // The log line is written only when every step succeeded, and it carries the
                    // form's caption.
                    GigaTouchGlobal.WriteLog("Playlist Editor opened: " + this.Text);
                }
            }
            catch (Exception ex)
            {
                // Any exception skips the remaining steps. The return code comes from
                // WriteException instead of the exception propagating to the caller.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // Both flags are updated after the try/catch, so they change on success, on failure
            // and after an exception alike.
            initializing = false;
            justInitialized = true;

            if (ret == RetCodes.Ok)
            {
                // The selected tab is reset to none before the products tab is chosen, so the
                // products tab is selected anew even if it was already selected. This is done only
                // when every step returned Ok.
                this.ultraToolbarsManager1.Ribbon.SelectedTab = null;
                this.ultraToolbarsManager1.Ribbon.SelectedTab = this.ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"];
            }

            // Layout resumes on every path, whether or not Init succeeded.
            ResumeLayout();

            return ret;
        }

        /// <summary>
        /// Builds a new command table on each call, replacing any earlier one. Plain commands take
        /// a name, one icon, a true flag and a context-menu/toolbar handler pair. Toggle commands
        /// take two icons, a true flag, a second boolean and two handler pairs. In local-database
        /// mode the table gets a single save command and no price or promotion commands. In package
        /// mode it gets save and save-as, a product price toggle and the whole promotion group. The
        /// method returns Ok unless an exception is thrown.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitCommands()
        {
            RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                commands = new Commands();

                // Each key is repeated as the first CommandStructure argument. CreateContextItem
                // looks commands up by key and passes that same key to the menu item, so key and
                // name are kept identical.
                commands.Add("cmdName_About", new CommandStructure("cmdName_About", GigaTouchGlobal.Icon_cmdAbout, true, new EventHandler(cmdShowAbout_ContextMenu), new EventHandler(cmdShowAbout_Toolbar)));

                commands.Add("cmdName_Export", new CommandStructure("cmdName_Export", GigaTouchGlobal.Icon_cmdExport, true, new EventHandler(cmdExportPackage_ContextMenu), new EventHandler(cmdExportPackage_Toolbar)));

                // Local-database mode registers only a plain save. Package mode registers save and
                // save-as instead.
                if (isDatabaseGT)
                {
                    commands.Add("cmdName_DatabaseGTSave", new CommandStructure("cmdName_DatabaseGTSave", GigaTouchGlobal.Icon_cmdSave, true, new EventHandler(cmdSaveDatabaseGT_ContextMenu), new EventHandler(cmdSaveDatabaseGT_Toolbar)));
                }
                else
                {
                    commands.Add("cmdName_PackageSave", new CommandStructure("cmdName_PackageSave", GigaTouchGlobal.Icon_cmdSave, true, new EventHandler(cmdSavePackage_ContextMenu), new EventHandler(cmdSavePackage_Toolbar)));

                    commands.Add("cmdName_PackageSaveAs", new CommandStructure("cmdName_PackageSaveAs", GigaTouchGlobal.Icon_cmdSaveAs, true, new EventHandler(cmdSavePackageAs_ContextMenu), new EventHandler(cmdSavePackageAs_Toolbar)));
                }

                commands.Add("cmdName_Close", new CommandStructure("cmdName_Close", GigaTouchGlobal.Icon_cmdClose, true, new EventHandler(cmdClose_ContextMenu), new EventHandler(cmdClose_Toolbar)));

                commands.Add("cmdName_ShowHelp", new CommandStructure("cmdName_ShowHelp", GigaTouchGlobal.Icon_cmdShowHelp, true, new EventHandler(cmdShowHelp_ContextMenu), new EventHandler(cmdShowHelp_Toolbar)));

                commands.Add("cmdName_VisualizationLanguage", new CommandStructure("cmdName_VisualizationLanguage", GigaTouchGlobal.Icon_cmdVisualizationLanguage, true, new EventHandler(cmdChooseDefaultLanguage_ContextMenu), new EventHandler(cmdChooseDefaultLanguage_Toolbar)));

                // Grouping toggles pass false as their second boolean and list the ungroup handler
                // pair before the group pair. Column toggles below take that boolean from the
                // saved column-visibility settings and list the hide pair before the show pair.
                commands.Add("cmdName_ProductGroup",
                    new CommandStructure("cmdName_ProductGroup",
                    GigaTouchGlobal.Icon_chkProductsGrouped,
                    GigaTouchGlobal.Icon_chkProductsUngrouped,
                    true,
                    false,
                    new EventHandler(cmdUngroupProducts_ContextMenu),
                    new EventHandler(cmdUngroupProducts_Toolbar),
                    new EventHandler(cmdGroupProducts_ContextMenu),
                    new EventHandler(cmdGroupProducts_Toolbar)));

                commands.Add("cmdName_ProductSendProductSelectionPictures", new CommandStructure("cmdName_ProductSendProductSelectionPictures", GigaTouchGlobal.Icon_cmdSendProductSelectionPictures, true, new EventHandler(SendProductSelectionPictures_Context), new EventHandler(SendProductSelectionPictures_Toolbar)));

                commands.Add("cmdName_ProductSendProductInfoPictures", new CommandStructure("cmdName_ProductSendProductInfoPictures", GigaTouchGlobal.Icon_cmdSendProductInfoPictures, true, new EventHandler(SendProductInfoPictures_Context), new EventHandler(SendProductInfoPictures_Toolbar)));

                commands.Add("cmdName_ProductSendProductSettings", new CommandStructure("cmdName_ProductSendProductSettings", GigaTouchGlobal.Icon_cmdSendProductSettings, true, new EventHandler(SendProductSettings_Context), new EventHandler(SendProductSettings_Toolbar)));

                commands.Add("cmdName_ProductSendProducts", new CommandStructure("cmdName_ProductSendProducts", GigaTouchGlobal.Icon_cmdSendProducts, true, new EventHandler(SendProducts_Context), new EventHandler(SendProducts_Toolbar)));

                commands.Add("cmdName_AddProduct", new CommandStructure("cmdName_AddProduct", GigaTouchGlobal.Icon_cmdAddProduct, true, new EventHandler(cmdAddProduct_ContextMenu), new EventHandler(cmdAddProduct_Toolbar)));

                commands.Add("cmdName_EditProduct", new CommandStructure("cmdName_EditProduct", GigaTouchGlobal.Icon_cmdEditProduct, true, new EventHandler(cmdEditProduct_ContextMenu), new EventHandler(cmdEditProduct_Toolbar)));

                commands.Add("cmdName_EditProductTemplate", new CommandStructure("cmdName_EditProductTemplate", GigaTouchGlobal.Icon_cmdEditProductTemplate, true, new EventHandler(cmdEditProductTemplate_ContextMenu), new EventHandler(cmdEditProductTemplate_Toolbar)));

                commands.Add("cmdName_RemoveProduct", new CommandStructure("cmdName_RemoveProduct", GigaTouchGlobal.Icon_cmdRemoveProduct, true, new EventHandler(cmdRemoveProduct_ContextMenu), new EventHandler(cmdRemoveProduct_Toolbar)));

                commands.Add("cmdName_SortProducts", new CommandStructure("cmdName_SortProducts", GigaTouchGlobal.Icon_cmdSort, true, new EventHandler(cmdSortProduct_ContextMenu), new EventHandler(cmdSortProduct_Toolbar)));

                // The saved setting depends on the mode, so each mode keeps its own column
                // choices. For example, with isDatabaseGT true this toggle reads Prod_GT_flags,
                // and with false it reads Prod_pack_flags.
                commands.Add("cmdName_ProductShowColumns_Flags",
                    new CommandStructure("cmdName_ProductShowColumns_Flags",
                    GigaTouchGlobal.Icon_chkShowColumns_Flags,
                    GigaTouchGlobal.Icon_chkHideColumns_Flags,
                    true,
                    isDatabaseGT ? Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_flags : Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_flags,
                    new EventHandler(cmdHideColumnsProducts_Flags_ContextMenu),
                    new EventHandler(cmdHideColumnsProducts_Flags_Toolbar),
                    new EventHandler(cmdShowColumnsProducts_Flags_ContextMenu),
                    new EventHandler(cmdShowColumnsProducts_Flags_Toolbar)));

                commands.Add("cmdName_ProductShowColumns_Descriptions",
                    new CommandStructure("cmdName_ProductShowColumns_Descriptions",
                    GigaTouchGlobal.Icon_chkShowColumns_Descriptions,
                    GigaTouchGlobal.Icon_chkHideColumns_Descriptions,
                    true,
                    isDatabaseGT ? Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_descriptions : Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_descriptions,
                    new EventHandler(cmdHideColumnsProducts_Descriptions_ContextMenu),
                    new EventHandler(cmdHideColumnsProducts_Descriptions_Toolbar),
                    new EventHandler(cmdShowColumnsProducts_Descriptions_ContextMenu),
                    new EventHandler(cmdShowColumnsProducts_Descriptions_Toolbar)));

                commands.Add("cmdName_ProductShowColumns_Pictures",
                   new CommandStructure("cmdName_ProductShowColumns_Pictures",
                   GigaTouchGlobal.Icon_chkShowColumns_Pictures,
                   GigaTouchGlobal.Icon_chkHideColumns_Pictures,
                   true,
                   isDatabaseGT ? Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_pictures : Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_pictures,
                   new EventHandler(cmdHideColumnsProducts_Pictures_ContextMenu),
                   new EventHandler(cmdHideColumnsProducts_Pictures_Toolbar),
                   new EventHandler(cmdShowColumnsProducts_Pictures_ContextMenu),
                   new EventHandler(cmdShowColumnsProducts_Pictures_Toolbar)));

                commands.Add("cmdName_ProductShowColumns_DateTimes",
                    new CommandStructure("cmdName_ProductShowColumns_DateTimes",
                    GigaTouchGlobal.Icon_chkShowColumns_DateTimes,
                    GigaTouchGlobal.Icon_chkHideColumns_DateTimes,
                    true,
                    isDatabaseGT ? Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_datetimes : Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_datetimes,
                    new EventHandler(cmdHideColumnsProducts_DateTimes_ContextMenu),
                    new EventHandler(cmdHideColumnsProducts_DateTimes_Toolbar),
                    new EventHandler(cmdShowColumnsProducts_DateTimes_ContextMenu),
                    new EventHandler(cmdShowColumnsProducts_DateTimes_Toolbar)));

                // The product price toggle exists only in package mode and reads Prod_pack_prices.
                // Local-database mode has no product price command at all.
                if (!isDatabaseGT)
                {
                    commands.Add("cmdName_ProductShowColumns_Prices",
                    new CommandStructure("cmdName_ProductShowColumns_Prices",
                    GigaTouchGlobal.Icon_chkShowColumns_Prices,
                    GigaTouchGlobal.Icon_chkHideColumns_Prices,
                    true,
                    Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_prices,
                    new EventHandler(cmdHideColumnsProducts_Prices_ContextMenu),
                    new EventHandler(cmdHideColumnsProducts_Prices_Toolbar),
                    new EventHandler(cmdShowColumnsProducts_Prices_ContextMenu),
                    new EventHandler(cmdShowColumnsProducts_Prices_Toolbar)));
                }


                // Category commands follow the same pattern as the product ones, but there is no
                // category price toggle in either mode.
                commands.Add("cmdName_CategoryGroup",
                    new CommandStructure("cmdName_CategoryGroup",
                    GigaTouchGlobal.Icon_chkCategoriesGrouped,
                    GigaTouchGlobal.Icon_chkCategoriesUngrouped,
                    true,
                    false,
                    new EventHandler(cmdUngroupCategories_ContextMenu),
                    new EventHandler(cmdUngroupCategories_Toolbar),
                    new EventHandler(cmdGroupCategories_ContextMenu),
                    new EventHandler(cmdGroupCategories_Toolbar)));

                commands.Add("cmdName_CategorySendCategoryPictures", new CommandStructure("cmdName_CategorySendCategoryPictures", GigaTouchGlobal.Icon_cmdSendCategoryPictures, true, new EventHandler(SendCategoryPictures_Context), new EventHandler(SendCategoryPictures_Toolbar)));

                commands.Add("cmdName_CategorySendCategorySettings", new CommandStructure("cmdName_CategorySendCategorySettings", GigaTouchGlobal.Icon_cmdSendCategorySettings, true, new EventHandler(SendCategorySettings_Context), new EventHandler(SendCategorySettings_Toolbar)));

                commands.Add("cmdName_CategorySendCategories", new CommandStructure("cmdName_CategorySendCategories", GigaTouchGlobal.Icon_cmdSendCategories, true, new EventHandler(SendCategories_Context), new EventHandler(SendCategories_Toolbar)));


                commands.Add("cmdName_AddCategory", new CommandStructure("cmdName_AddCategory", GigaTouchGlobal.Icon_cmdAddCategory, true, new EventHandler(cmdAddCategory_ContextMenu), new EventHandler(cmdAddCategory_Toolbar)));

                commands.Add("cmdName_EditCategory", new CommandStructure("cmdName_EditCategory", GigaTouchGlobal.Icon_cmdEditCategory, true, new EventHandler(cmdEditCategory_ContextMenu), new EventHandler(cmdEditCategory_Toolbar)));

                commands.Add("cmdName_EditCategoryTemplate", new CommandStructure("cmdName_EditCategoryTemplate", GigaTouchGlobal.Icon_cmdEditCategoryTemplate, true, new EventHandler(cmdEditCategoryTemplate_ContextMenu), new EventHandler(cmdEditCategoryTemplate_Toolbar)));

                commands.Add("cmdName_RemoveCategory", new CommandStructure("cmdName_RemoveCategory", GigaTouchGlobal.Icon_cmdRemoveCategory, true, new EventHandler(cmdRemoveCategory_ContextMenu), new EventHandler(cmdRemoveCategory_Toolbar)));

                commands.Add("cmdName_SortCategories", new CommandStructure("cmdName_SortCategories", GigaTouchGlobal.Icon_cmdSort, true, new EventHandler(cmdSortCategory_ContextMenu), new EventHandler(cmdSortCategory_Toolbar)));

                // Category column toggles choose between the Cat_GT_* and Cat_pack_* settings,
                // using the same mode test as the product toggles.
                commands.Add("cmdName_CategoryShowColumns_Flags",
                    new CommandStructure("cmdName_CategoryShowColumns_Flags",
                    GigaTouchGlobal.Icon_chkShowColumns_Flags,
                    GigaTouchGlobal.Icon_chkHideColumns_Flags,
                    true,
                    isDatabaseGT ? Program.UserConfig.VisualizedDatabaseColumns.Cat_GT_flags : Program.UserConfig.VisualizedDatabaseColumns.Cat_pack_flags,
                    new EventHandler(cmdHideColumnsCategories_Flags_ContextMenu),
                    new EventHandler(cmdHideColumnsCategories_Flags_Toolbar),
                    new EventHandler(cmdShowColumnsCategories_Flags_ContextMenu),
                    new EventHandler(cmdShowColumnsCategories_Flags_Toolbar)));

                commands.Add("cmdName_CategoryShowColumns_Pictures",
                    new CommandStructure("cmdName_CategoryShowColumns_Pictures",
                    GigaTouchGlobal.Icon_chkShowColumns_Pictures,
                    GigaTouchGlobal.Icon_chkHideColumns_Pictures,
                    true,
                    isDatabaseGT ? Program.UserConfig.VisualizedDatabaseColumns.Cat_GT_pictures : Program.UserConfig.VisualizedDatabaseColumns.Cat_pack_pictures,
                    new EventHandler(cmdHideColumnsCategories_Pictures_ContextMenu),
                    new EventHandler(cmdHideColumnsCategories_Pictures_Toolbar),
                    new EventHandler(cmdShowColumnsCategories_Pictures_ContextMenu),
                    new EventHandler(cmdShowColumnsCategories_Pictures_Toolbar)));

                commands.Add("cmdName_CategoryShowColumns_DateTimes",
                    new CommandStructure("cmdName_CategoryShowColumns_DateTimes",
                    GigaTouchGlobal.Icon_chkShowColumns_DateTimes,
                    GigaTouchGlobal.Icon_chkHideColumns_DateTimes,
                    true,
                    isDatabaseGT ? Program.UserConfig.VisualizedDatabaseColumns.Cat_GT_datetimes : Program.UserConfig.VisualizedDatabaseColumns.Cat_pack_datetimes,
                    new EventHandler(cmdHideColumnsCategories_DateTimes_ContextMenu),
                    new EventHandler(cmdHideColumnsCategories_DateTimes_Toolbar),
                    new EventHandler(cmdShowColumnsCategories_DateTimes_ContextMenu),
                    new EventHandler(cmdShowColumnsCategories_DateTimes_Toolbar)));

                // Every promotion command, including grouping, sending, add, edit, remove, time
                // band editing, sorting and all promotion column toggles, is registered only in
                // package mode. In local-database mode none of these keys exist, so
                // CreateContextItem returns null for them.
                if (!isDatabaseGT)
                {
                    commands.Add("cmdName_PromotionGroup",
                    new CommandStructure("cmdName_PromotionGroup",
                    GigaTouchGlobal.Icon_chkPromotionsGrouped,
                    GigaTouchGlobal.Icon_chkPromotionsUngrouped,
                    true,
                    false,
                    new EventHandler(cmdUngroupPromotions_ContextMenu),
                    new EventHandler(cmdUngroupPromotions_Toolbar),
                    new EventHandler(cmdGroupPromotions_ContextMenu),
                    new EventHandler(cmdGroupPromotions_Toolbar)));

                    commands.Add("cmdName_PromotionSendPromotionPictures", new CommandStructure("cmdName_PromotionSendPromotionPictures", GigaTouchGlobal.Icon_cmdSendPromotionPictures, true, new EventHandler(SendPromotionPictures_Context), new EventHandler(SendPromotionPictures_Toolbar)));

                    commands.Add("cmdName_PromotionSendPromotionSettings", new CommandStructure("cmdName_PromotionSendPromotionSettings", GigaTouchGlobal.Icon_cmdSendPromotionSettings, true, new EventHandler(SendPromotionSettings_Context), new EventHandler(SendPromotionSettings_Toolbar)));

                    commands.Add("cmdName_PromotionSendPromotions", new CommandStructure("cmdName_PromotionSendPromotions", GigaTouchGlobal.Icon_cmdSendPromotions, true, new EventHandler(SendPromotions_Context), new EventHandler(SendPromotions_Toolbar)));


                    commands.Add("cmdName_AddPromotion", new CommandStructure("cmdName_AddPromotion", GigaTouchGlobal.Icon_cmdAddPromotion, true, new EventHandler(cmdAddPromotion_ContextMenu), new EventHandler(cmdAddPromotion_Toolbar)));

                    commands.Add("cmdName_EditPromotion", new CommandStructure("cmdName_EditPromotion", GigaTouchGlobal.Icon_cmdEditPromotion, true, new EventHandler(cmdEditPromotion_ContextMenu), new EventHandler(cmdEditPromotion_Toolbar)));

                    commands.Add("cmdName_EditPromotionTemplate", new CommandStructure("cmdName_EditPromotionTemplate", GigaTouchGlobal.Icon_cmdEditPromotionTemplate, true, new EventHandler(cmdEditPromotionTemplate_ContextMenu), new EventHandler(cmdEditPromotionTemplate_Toolbar)));

                    commands.Add("cmdName_RemovePromotion", new CommandStructure("cmdName_RemovePromotion", GigaTouchGlobal.Icon_cmdRemovePromotion, true, new EventHandler(cmdRemovePromotion_ContextMenu), new EventHandler(cmdRemovePromotion_Toolbar)));

                    commands.Add("cmdName_EditTimeband", new CommandStructure("cmdName_EditTimeband", GigaTouchGlobal.Icon_cmdEditTimeband, true, new EventHandler(cmdEditTimeband_ContextMenu), new EventHandler(cmdEditTimeband_Toolbar)));

                    commands.Add("cmdName_SortPromotions", new CommandStructure("cmdName_SortPromotions", GigaTouchGlobal.Icon_cmdSort, true, new EventHandler(cmdSortPromotion_ContextMenu), new EventHandler(cmdSortPromotion_Toolbar)));

                    // Promotion column toggles read only Prom_pack_* settings because this whole
                    // block runs only in package mode.
                    commands.Add("cmdName_PromotionShowColumns_Flags",
                        new CommandStructure("cmdName_PromotionShowColumns_Flags",
                        GigaTouchGlobal.Icon_chkShowColumns_Flags,
                        GigaTouchGlobal.Icon_chkHideColumns_Flags,
                        true,
                        Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_flags,
                        new EventHandler(cmdHideColumnsPromotions_Flags_ContextMenu),
                        new EventHandler(cmdHideColumnsPromotions_Flags_Toolbar),
                        new EventHandler(cmdShowColumnsPromotions_Flags_ContextMenu),
                        new EventHandler(cmdShowColumnsPromotions_Flags_Toolbar)));

                    commands.Add("cmdName_PromotionShowColumns_Pictures",
                        new CommandStructure("cmdName_PromotionShowColumns_Pictures",
                        GigaTouchGlobal.Icon_chkShowColumns_Pictures,
                        GigaTouchGlobal.Icon_chkHideColumns_Pictures,
                        true,
                        Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_pictures,
                        new EventHandler(cmdHideColumnsPromotions_Pictures_ContextMenu),
                        new EventHandler(cmdHideColumnsPromotions_Pictures_Toolbar),
                        new EventHandler(cmdShowColumnsPromotions_Pictures_ContextMenu),
                        new EventHandler(cmdShowColumnsPromotions_Pictures_Toolbar)));

                    commands.Add("cmdName_PromotionShowColumns_DateTimes",
                        new CommandStructure("cmdName_PromotionShowColumns_DateTimes",
                        GigaTouchGlobal.Icon_chkShowColumns_DateTimes,
                        GigaTouchGlobal.Icon_chkHideColumns_DateTimes,
                        true,
                        Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_pictures,
                        new EventHandler(cmdHideColumnsPromotions_DateTimes_ContextMenu),
                        new EventHandler(cmdHideColumnsPromotions_DateTimes_Toolbar),
                        new EventHandler(cmdShowColumnsPromotions_DateTimes_ContextMenu),
                        new EventHandler(cmdShowColumnsPromotions_DateTimes_Toolbar)));

                    commands.Add("cmdName_PromotionShowColumns_Prices",
                        new CommandStructure("cmdName_PromotionShowColumns_Prices",
                        GigaTouchGlobal.Icon_chkShowColumns_Prices,
                        GigaTouchGlobal.Icon_chkHideColumns_Prices,
                        true,
                        Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_prices,
                        new EventHandler(cmdHideColumnsPromotions_Prices_ContextMenu),
                        new EventHandler(cmdHideColumnsPromotions_Prices_Toolbar),
                        new EventHandler(cmdShowColumnsPromotions_Prices_ContextMenu),
                        new EventHandler(cmdShowColumnsPromotions_Prices_Toolbar)));

                    commands.Add("cmdName_PromotionShowColumns_TimeBands",
                        new CommandStructure("cmdName_PromotionShowColumns_TimeBands",
                        GigaTouchGlobal.Icon_chkShowColumns_TimeBands,
                        GigaTouchGlobal.Icon_chkHideColumns_TimeBands,
                        true,
                        Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_timebands,
                        new EventHandler(cmdHideColumnsPromotions_TimeBands_ContextMenu),
                        new EventHandler(cmdHideColumnsPromotions_TimeBands_Toolbar),
                        new EventHandler(cmdShowColumnsPromotions_TimeBands_ContextMenu),
                        new EventHandler(cmdShowColumnsPromotions_TimeBands_Toolbar)));

                    commands.Add("cmdName_PromotionShowColumns_Elements",
                        new CommandStructure("cmdName_PromotionShowColumns_Elements",
                        GigaTouchGlobal.Icon_chkShowColumns_Elements,
                        GigaTouchGlobal.Icon_chkHideColumns_Elements,
                        true,
                        Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_elements,
                        new EventHandler(cmdHideColumnsPromotions_Elements_ContextMenu),
                        new EventHandler(cmdHideColumnsPromotions_Elements_Toolbar),
                        new EventHandler(cmdShowColumnsPromotions_Elements_ContextMenu),
                        new EventHandler(cmdShowColumnsPromotions_Elements_Toolbar)));
                }

            }
            catch (Exception ex)
            {
                // An exception stops registration partway, leaving the table partly filled. The
                // error code is returned, and Init then skips its remaining steps.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Runs the base message setup first, and fills this form's toolbar texts only if that
        /// returned Ok.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitMessages()
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                ret = baseInitMessages();

                if (ret == RetCodes.Ok) ret = this.InitToolbarTextes();
            }
            catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }

            return ret;
        }

        /// <summary>
        /// Delegates to baseInitContextMenu and turns any exception into a logged return code
        /// instead of throwing.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitContextMenu()
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                ret = baseInitContextMenu();
            }
            catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }

            return ret;
        }

        #endregion init

        #region choose ContextMenu
        /// <summary>
        /// Rebuilds the context menu for one editor type. The menu object is created on first use
        /// and cleared on later calls, so items from a previous type do not remain. Items are then
        /// collected, the menu receives the type's description key and icon, and finally the items
        /// are added. Each step runs only if the previous one returned Ok.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChooseContextMenu(GigaTouchGlobal.EditorType pEditorType)
        {
            RetCodes ret = RetCodes.Ok;
            // Starts as null. If CreateContextMenu fails, the Ok checks keep this value from
            // reaching AddItems.
            List<CustomContextItem> contextCommands = null;

            try
            {
                // One menu object is reused across calls and only its items are cleared, rather
                // than a new menu being built each time.
                if (contextMenu == null)
                    contextMenu = new CustomContextMenu();
                else
                    contextMenu.ClearItems();

                // The items are built before the menu type is set, but the menu type and the items
                // are applied only when building succeeded.
                ret = CreateContextMenu(pEditorType, out contextCommands);

                if (ret == RetCodes.Ok)
                    ret = contextMenu.SetContextType(GetEditorDescriptionKey(pEditorType), GetEditorIcon(pEditorType));

                if (ret == RetCodes.Ok)
                    ret = contextMenu.AddItems(contextCommands);
            }
            catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }

            return ret;
        }
        #endregion ChooseContextMenu

        #region choose SystemContextMenu
        /// <summary>
        /// Settles command enabled states for the given editor type and then hands back a new list
        /// through contextCommands. SetSpecialCommandsEnabled runs before any item is made because
        /// CreateContextItem copies each command's Enabled flag at the moment it creates the item.
        /// On an exception the logged error code is returned and the out list may still be null.
        /// </summary>
        private GigaTouchGlobal.RetCodes CreateContextMenu(GigaTouchGlobal.EditorType pEditorType, out List<CustomContextItem> contextCommands)
        {
            System.Diagnostics.Trace.WriteLine(System.DateTime.Now.ToLongTimeString() + " InitContextMenu");
            RetCodes ret = RetCodes.Ok;
            // An out parameter must be assigned on every path, so it is set to null before the try
            // in case an exception comes first.
            contextCommands = null;

            try
            {
                if (ret == RetCodes.Ok) SetSpecialCommandsEnabled(pEditorType);

                contextCommands = new List<CustomContextItem>();

                switch (pEditorType)
                {
                    case EditorType.Products:
                        break;

                    case EditorType.Categories:
                        break;

                    case EditorType.Promotions:
                        break;
                }

            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Turns one command-table entry into a context-menu item. The item uses the command's
        /// context-menu handler, its Icon, no shortcut, and the Enabled flag it has at creation
        /// time. The result is null in four cases: the key is not registered (for example any
        /// promotion command in local-database mode), the command is not visible, InitAsCommand
        /// does not return Ok, or an exception is thrown. An exception is logged but produces no
        /// return code, so a null result is the only sign of failure.
        /// </summary>
        private CustomContextItem CreateContextItem(string pCmdName)
        {
            CustomContextItem ret = null;

            try
            {

                // ContainsKey keeps lookups of commands not registered in the current mode from
                // failing, and the Visible check keeps hidden commands out of the menu.
                if (commands.ContainsKey(pCmdName) && commands[pCmdName].Visible)
                {
                    ret = new CustomContextItem();

                    // When initialisation does not return Ok, the partly set up item is discarded
                    // and null is returned instead.
                    if (ret.InitAsCommand(contextMenu, pCmdName, commands[pCmdName].ContextEventHandler, Shortcut.None, commands[pCmdName].Icon) != RetCodes.Ok)
                    {
                        ret = null;
                    }
                    else
                    {
                        ret.Enabled = commands[pCmdName].Enabled;
                    }
                }
            }
            catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }

            return ret;
        }
        #endregion choose SystemContextMenu
    }
}
