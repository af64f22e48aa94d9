/*
 * Shows the products of either the local database or the current package in a read-only
 * Infragistics grid, with a header that reports the worst product status and how full the product
 * list is. Data goes from the stored product list through ProductsToDataTable into a DataTable
 * bound to the grid, and FormatGrid and FormatRow then set captions, visibility and row colors.
 * AddProduct and RemoveProduct change the stored database straight away, and edits made elsewhere
 * reach the rows through UpdateRow. SaveProductsToDatabase reads the rows back with
 * DataTableToProducts, sorts and stores the list, then matches every row to its product again by
 * code. The mode chosen in Init picks the global source for every lookup, the edited field and the
 * hidden per-row flags decide what a save marks as edited, and the grouped field tracks the
 * Obsolete group-by view, which must be left before rows are read, added or removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data;
using System.Drawing;

using GigaTouch;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Products;
using GigaTouch.ReviewPanel;
using GigaTouch.GigaTouchEventArgs;

using VallaNex;

using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinEditors.StateEditor;

using System.Timers;

namespace GigaTouch.Editors
{
    /// <summary>
    /// Editor for the product list of either the local database or the current package, chosen once
    /// in Init. Products appear in a read-only grid bound to a DataTable built by
    /// ProductsToDataTable. Changes reach the rows through AddProduct, RemoveProduct and UpdateRow,
    /// and SaveProductsToDatabase writes them back.
    /// </summary>
    public class editorProducts : GigaTouch.Editors.editorGeneric
    {
        /// <summary>
        /// The key strings serve both as DataTable column names and as localization keys for the
        /// headers. The Name column's key is LabelETL, and the Description1 column's key is Name.
        /// </summary>
        public const string columnName_Id                     =	"Id";
        /// <summary>
        /// Code is the key that joins a row to its stored product after a save, in
        /// UpdateRowElements, UpdateRow and SelectProduct. Whether it is unique across the stored
        /// list feeds into each row's status through ProductCodeIsUnique. A code that appears twice
        /// matches every row that carries it in UpdateRow, but only the first row in SelectProduct.
        /// </summary>
        public const string columnName_Code                   =	"Code";
        /// <summary>
        /// UpdateRow compares the stored BarCode with this cell. A difference, or a DBNull cell, is
        /// one of the two changes that set the row's EditedSettings flag. The column is always
        /// visible and is copied back to the product on save.
        /// </summary>
        public const string columnName_BarCode                =	"BarCode";
        /// <summary>
        /// Besides being a product flag, this key is the column that Group sorts and groups by. In
        /// UpdateHeader it is also the localization key for the word shown after the obsolete
        /// count. A change of this cell in UpdateRow marks the row's settings as edited.
        /// </summary>
        public const string columnName_Obsolete               =	"Obsolete";
        /// <summary>
        /// Shown and hidden together with Obsolete through showColumns_Flags. It is copied into the
        /// row on load and on add, and back into the product on save, but UpdateRow never refreshes
        /// it.
        /// </summary>
        public const string columnName_CreatedOnVM            =	"CreatedOnVM";
        /// <summary>
        /// Copied back to the product on save like the other flag cells, so a value placed here
        /// reaches the stored list through DataTableToProducts.
        /// </summary>
        public const string columnName_ReadOnly               =	"ReadOnly";
        public const string columnName_Name                   =	"LabelETL";
        public const string columnName_Description1           =	"Name";
        /// <summary>
        /// The key Description is both the column name and the header's localization key. The
        /// column is shown or hidden together with Description1 through showColumns_Descriptions.
        /// </summary>
        public const string columnName_Description2           =	"Description";
        /// <summary>
        /// The cell holds an Image thumbnail rather than a path. The path string for the same
        /// picture goes into the Fullname column that follows it.
        /// </summary>
        public const string columnName_SelectionPicture       =	"SelectionPicture";
        /// <summary>
        /// Filled on load, on add, on a language change and in UpdateRow, but DataTableToProducts
        /// never reads it, so it only serves lookups while the editor is open.
        /// </summary>
        public const string columnName_SelectionPictureFullname =	"SelectionPictureFullname";
        /// <summary>
        /// Like SelectionPicture, the cell holds an Image thumbnail, and it is shown only while
        /// showColumns_Pictures is true.
        /// </summary>
        public const string columnName_InfoPicture            =	"InfoPicture";
        /// <summary>
        /// In package mode UpdateRow reads this cell to find the review entry of the old info
        /// picture, and only afterwards writes the new full name here.
        /// </summary>
        public const string columnName_InfoPictureFullname    =	"InfoPictureFullname";
        /// <summary>
        /// Price1 to Price12 exist only in package tables. Each cell reads its value from the
        /// package's price block at the product's Id plus the matching PricesNFirstId. For example,
        /// with Prices3FirstId 4000, product 7 shows price 4007 in Price3.
        /// </summary>
        public const string columnName_Price1                 =	"Price1";
        public const string columnName_Price2                 =	"Price2";
        public const string columnName_Price3                 =	"Price3";
        public const string columnName_Price4                 =	"Price4";
        public const string columnName_Price5                 =	"Price5";
        public const string columnName_Price6                 =	"Price6";
        public const string columnName_Price7                 =	"Price7";
        public const string columnName_Price8                 =	"Price8";
        public const string columnName_Price9                 =	"Price9";
        public const string columnName_Price10                =	"Price10";
        public const string columnName_Price11                =	"Price11";
        public const string columnName_Price12                =	"Price12";
        /// <summary>
        /// PriceLine1 to PriceLine5 are int columns, unlike the decimal prices, and get their
        /// values from GetPriceLineValue. They follow showColumns_Prices together with the twelve
        /// prices.
        /// </summary>
        public const string columnName_PriceLine1             =	"PriceLine1";
        public const string columnName_PriceLine2             =	"PriceLine2";
        public const string columnName_PriceLine3             =	"PriceLine3";
        public const string columnName_PriceLine4             =	"PriceLine4";
        public const string columnName_PriceLine5             =	"PriceLine5";
        /// <summary>
        /// Both date columns are DateTime typed and get the DateTime column style at the end of
        /// FormatGrid. They are copied back into the product on save without being changed here.
        /// </summary>
        public const string columnName_CreationDateTime       =	"CreationDateTime";
        /// <summary>
        /// UpdateRow always overwrites this cell from the stored product, whatever edit flags it is
        /// given.
        /// </summary>
        public const string columnName_LastEditDateTime       =	"LastEditDateTime";
        /// <summary>
        /// Holds the product's LinkedCodesString. It is always visible, and UpdateRowElements and
        /// UpdateRow rewrite it from the stored product when the value differs.
        /// </summary>
        public const string columnName_LinksString            =	"LinksString";
        /// <summary>
        /// These per-row edit flags are never shown. They are set false on load, true for added
        /// rows, and per call in UpdateRow, and DataTableToProducts reads them to decide what to
        /// mark edited.
        /// </summary>
        private const string columnName_EditedSettings        =	"EditedSettings";
        /// <summary>
        /// Set from pEditedMessages in UpdateRow. DataTableToProducts treats it like
        /// EditedSettings, mapping both to the ProductSettings content type in package mode.
        /// </summary>
        private const string columnName_EditedMessages        =	"EditedMessages";
        /// <summary>
        /// The only row flag that marks the two picture content types rather than ProductSettings.
        /// </summary>
        private const string columnName_EditedPictures        =	"EditedPictures";
        /// <summary>
        /// This and the price-line flag exist in both modes, even though database tables have no
        /// price columns, because DataTableToProducts reads all five flags from every row.
        /// </summary>
        private const string columnName_EditedPrices          =	"EditedPrices";
        private const string columnName_EditedPriceLines      =	"EditedPriceLines";
        /// <summary>
        /// Holds a DatabaseElementStatus value. FormatRow casts this cell to pick the row colors,
        /// so the column must be present and filled for every row FormatRow sees.
        /// </summary>
        private const string columnName_Status                =	"Status";
        /// <summary>
        /// Holds the image from GetDatabaseElementStatusPicture for the row's status. It is the
        /// only status column the user sees.
        /// </summary>
        private const string columnName_StatusPicture         =	"StatusPicture";
        /// <summary>
        /// Present only in tables built with pShowCheck.
        /// </summary>
        public const string columnName_Checked                =	"Checked";

        /// <summary>
        /// Mirrors the last Group call that completed without an exception.
        /// </summary>
        private bool                    grouped;
        /// <summary>
        /// The last activated row, kept by AfterRowActivate and SelectProduct. It can be the filter
        /// row.
        /// </summary>
        private UltraGridRow            lastSelectedRow        = null;

        /// <summary>
        /// Visibility of each column group, loaded from the current mode's user settings in Init
        /// and changed by the ShowColumns_ methods.
        /// </summary>
        private bool                    showColumns_Flags      = false;
        /// <summary>
        /// Drives the two description columns. Init reads it from the settings and
        /// ShowColumns_Descriptions writes it.
        /// </summary>
        private bool                    showColumns_Descriptions = false;
        /// <summary>
        /// Drives only the two thumbnail columns. The two full-name columns stay hidden whatever
        /// its value.
        /// </summary>
        private bool                    showColumns_Pictures   = false;
        /// <summary>
        /// FormatGrid reads this flag only in package mode, so whatever it holds has no visible
        /// effect on a database grid.
        /// </summary>
        private bool                    showColumns_Prices     = false;
        /// <summary>
        /// One flag covers both the creation and the last-edit date columns.
        /// </summary>
        private bool                    showColumns_DateTimes  = false;

        /// <summary>
        /// The editor-wide edit mark, set by AddProduct and RemoveProduct and set or cleared by
        /// SetEdited. When true, DataTableToProducts marks every product content type.
        /// </summary>
        private bool                    edited;

        /// <summary>
        /// True for the local database, false for the current package. It decides which global
        /// source every lookup uses and whether price columns exist. It is set only in Init.
        /// </summary>
        private bool                    isDatabaseGT;

        /// <summary>
        /// DataTableToProducts reads this property to decide whether to ungroup before it reads the
        /// rows.
        /// </summary>
        public bool Grouped
        {
            get
            {
                return grouped;
            }
        }

        /// <summary>
        /// Reflects only the editor-wide flag. Rows can carry edit flags from UpdateRow while this
        /// still returns false, and DataTableToProducts reads both.
        /// </summary>
        public bool Edited
        {
            get
            {
                return edited;
            }
        }

        /// <summary>
        /// Created anew at the end of every FormatGrid call, so each column toggle builds a fresh
        /// helper that links grdProducts to ultraToolTipManager1.
        /// </summary>
        private UltraToolTipContextHelperForGrid ultraToolTipContextHelperForGrid = null;

        /// <summary>
        /// The designer container. It owns ultraToolTipManager1 and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Until SaveProductsToDatabase runs, edits live only in this grid's rows and their hidden
        /// flag cells, and the stored product list is not touched except by AddProduct and
        /// RemoveProduct.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid grdProducts;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        /// <summary>
        /// The top panel that holds the title, status and fill panels. InitColors colors it and
        /// UpdateHeader refreshes its contents.
        /// </summary>
        private Infragistics.Win.Misc.UltraPanel grpHeader;
        private Infragistics.Win.Misc.UltraPanel grpFill;
        /// <summary>
        /// Shows the count/max text with the obsolete count, built in UpdateHeader. The designer
        /// text only holds until the first UpdateHeader.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblFillValue;
        /// <summary>
        /// Gets the image GetDatabaseFillPicture returns for the current count and maximum.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picFill;
        private Infragistics.Win.Misc.UltraLabel lblFillTitle;
        private Infragistics.Win.Misc.UltraPanel grpStatus;
        /// <summary>
        /// Shows the localized name of the worst product status.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblStatusValue;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picStatus;
        private Infragistics.Win.Misc.UltraLabel lblStatusTitle;
        /// <summary>
        /// Gets a mode-specific title in InitMessages. The designer text is only a placeholder.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblTitle;

        /// <summary>
        /// Only builds the controls. The grid has no data source and isDatabaseGT stays false until
        /// Init runs, so Init must come before any other call.
        /// </summary>
        public editorProducts()
        {
            // Besides building the controls, this hooks the grid's InitializeLayout,
            // AfterRowActivate and DoubleClickRow events to the handlers in this class.
            InitializeComponent();
        }

        /// <summary>
        /// Loads the chosen source's products into the grid. When the source or its product list is
        /// null, no table is built, the grid gets a null data source, and result stays Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(bool pIsDatabaseGT)
        {
            // result stays Ok when the chosen source is missing, so a missing database is not
            // reported as an error.
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            // dt is assigned only through ProductsToDataTable's out parameter.
            DataTable                dt     = null;

            try
            {
                // The mode must be stored before InitMessages, which picks the title from it, and
                // before the visibility flags and the table are loaded.
                this.isDatabaseGT = pIsDatabaseGT;

                this.InitMessages();
                // InitColors only styles the header and its labels, and its return code is not
                // checked.
                this.InitColors();

                // Column visibility is kept per mode in the user settings. The local database has
                // no price columns, so showColumns_Prices is only loaded for packages and stays
                // false otherwise. The flags must be read before FormatGrid applies them.
                if (isDatabaseGT)
                {
                    // Each flag reads a Prod_GT_ user setting, and the matching ShowColumns_
                    // method writes the same setting back.
                    this.showColumns_Flags         = Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_flags;
                    this.showColumns_Descriptions  = Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_descriptions;
                    this.showColumns_Pictures      = Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_pictures;
                    this.showColumns_DateTimes     = Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_datetimes;

                    // Each link in the chain is tested before the table is built. UpdateHeader
                    // later follows the same chain without these tests and logs what it meets.
                    if ((GigaTouchGlobal.LocalDatabase != null) && (GigaTouchGlobal.LocalDatabase.Database != null) && (GigaTouchGlobal.LocalDatabase.Database.Products != null))
                    {
                        // pPopupTable and pShowCheck are false, so the grid gets the full column
                        // set and no Checked column.
                        result = ProductsToDataTable(GigaTouchGlobal.LocalDatabase.Database.Products, this.isDatabaseGT, false, false, out dt);
                    }
                }
                else
                {
                    // Package mode uses the Prod_pack_ keys, including the one for prices.
                    this.showColumns_Flags         = Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_flags;
                    this.showColumns_Descriptions  = Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_descriptions;
                    this.showColumns_Pictures      = Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_pictures;
                    this.showColumns_Prices        = Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_prices;
                    this.showColumns_DateTimes     = Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_datetimes;

                    // Same null tests as the database branch, this time on the package chain.
                    if ((GigaTouchGlobal.CurrentPackage != null) && (GigaTouchGlobal.CurrentPackage.Database != null) && (GigaTouchGlobal.CurrentPackage.Database.Products != null))
                    {
                        // Passes the package list, so pIsDatabaseGT false matches the list's
                        // source and the cast to XmlProducts_Products inside succeeds.
                        result = ProductsToDataTable(GigaTouchGlobal.CurrentPackage.Database.Products, this.isDatabaseGT, false, false, out dt);
                    }
                }
                
                // A failed table build skips binding and formatting, and the grid keeps whatever
                // data source it had before.
                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Binding raises InitializeLayout, which runs InitializeGridLayout. FormatGrid
                    // then works on the columns this binding created.
                    this.grdProducts.DataSource = dt;

                    // Besides captions and visibility, FormatGrid colors every row and creates the
                    // tooltip helper.
                    result = this.FormatGrid();

                    // The filter row is activated only when formatting succeeded.
                    if (result == GigaTouchGlobal.RetCodes.Ok)
                    {
                        
                        // The filter row gets focus so typing filters the list straight away.
                        // Since the filter row can become the active row, and so lastSelectedRow,
                        // the selection getters treat it as no selection.
                        this.grdProducts.Rows.FilterRow.Activate();
                    }
                }

                // The header is refreshed whether or not the table was built.
                this.UpdateHeader();
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Sets the title for the current mode and the header captions. The Status caption uses the
        /// Status column key as its localization key.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitMessages()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region Common messages
                if (this.isDatabaseGT)
                {
                    // The database title key is GTProductEditorTitle. The package key is used in
                    // the else branch, which is also the default while isDatabaseGT is still
                    // false.
                    this.lblTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("GTProductEditorTitle");
                }
                else
                {
                    this.lblTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("PackageProductEditorTitle");
                }
                // The appended colon is added here rather than taken from the localized text.
                this.lblStatusTitle.Text = GigaTouch.Localization.LocalizationManager.GetString(columnName_Status)  + ":";
                // FillCount is the localization key for the fill caption, and it replaces the
                // designer text.
                this.lblFillTitle.Text   = GigaTouch.Localization.LocalizationManager.GetString("FillCount")       + ":";
                #endregion
            }
            catch (Exception err)
            {
                // The code WriteException returns is passed back, unlike in Init.
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Styles the header panel, the labels and the two picture boxes. It reads no data, so it
        /// can run before the table is built.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitColors()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region Panes
                // The header takes colorBack2_Standard_Available, the same second color FormatRow
                // gives rows with a standard status.
                this.grpHeader.Appearance.BackColor   = GigaTouchGlobal.colorBack2_Standard_Available;
                #endregion

                #region Labels
                GigaTouchGlobal.StandardizeLabel(ref this.lblTitle);
                // Setting the alignment after StandardizeLabel means it wins over any alignment
                // that call sets.
                this.lblTitle.Appearance.TextHAlign        = Infragistics.Win.HAlign.Left;

                // The status title and value labels and the status picture box get the same shared
                // styling as the title.
                GigaTouchGlobal.StandardizeLabel(ref this.lblStatusTitle);
                GigaTouchGlobal.StandardizeLabel(ref this.lblStatusValue);
                // As with the title, the value label is set to left alignment after standardizing,
                // so that call cannot change it.
                this.lblStatusValue.Appearance.TextHAlign  = Infragistics.Win.HAlign.Left;
                GigaTouchGlobal.StandardizePictureBox(ref this.picStatus);

                // The fill title and value labels and the fill picture box are treated exactly
                // like the status group above.
                GigaTouchGlobal.StandardizeLabel(ref this.lblFillTitle);
                GigaTouchGlobal.StandardizeLabel(ref this.lblFillValue);
                this.lblFillValue.Appearance.TextHAlign    = Infragistics.Win.HAlign.Left;
                GigaTouchGlobal.StandardizePictureBox(ref this.picFill);
                #endregion
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Shows the worst status over all products and the fill level of the product list. The
        /// chosen source and its product list must be loaded; otherwise the exception is logged and
        /// the header keeps its previous text.
        /// </summary>
        private GigaTouchGlobal.RetCodes UpdateHeader()
        {
            GigaTouchGlobal.RetCodes result                  = GigaTouchGlobal.RetCodes.Ok;

            GigaTouchGlobal.DatabaseElementStatus productStatus = GigaTouchGlobal.DatabaseElementStatus.Available;
            
            // The three counts are assigned in both branches before any use, so they need no
            // initial value.
            int productCount;
            int obsoleteCount;
            int productMax;

            try
            {
                // Every branch reads the stored list of the chosen source, not the grid rows, so
                // unsaved row edits do not show in the header.
                if (this.isDatabaseGT)
                {
                    // The two modes fill GetWorstStatus's arguments differently. The local
                    // database goes in the second slot with true, and the package database in the
                    // first slot with false. Keep these positions when editing either call.
                    productStatus   = GigaTouchGlobal.LocalDatabase.Database.Products.GetWorstStatus(null, GigaTouchGlobal.LocalDatabase.Database, true);

                    // The -1 takes the default product, which the grid never shows, out of both
                    // figures. For example, Count 11 and MaxCount 201 give 10/200.
                    productCount    = GigaTouchGlobal.LocalDatabase.Database.Products.Products.Count - 1;
                    // The obsolete count uses the full Count, without the -1. For example, Count
                    // 11 and NotObsoleteCount 8 give 3.
                    obsoleteCount   = GigaTouchGlobal.LocalDatabase.Database.Products.Products.Count - GigaTouchGlobal.LocalDatabase.Database.Products.NotObsoleteCount;
                    productMax      = GigaTouchGlobal.LocalDatabase.Database.Products.MaxCount - 1;
                }
                else
                {
                    // Package mode passes the package database in the first slot and false.
                    productStatus   = GigaTouchGlobal.CurrentPackage.Database.Products.GetWorstStatus(GigaTouchGlobal.CurrentPackage.Database, null, false);
                    
                    productCount    = GigaTouchGlobal.CurrentPackage.Database.Products.Products.Count - 1;
                    obsoleteCount   = GigaTouchGlobal.CurrentPackage.Database.Products.Products.Count - GigaTouchGlobal.CurrentPackage.Database.Products.NotObsoleteCount;
                    productMax      = GigaTouchGlobal.CurrentPackage.Database.Products.MaxCount - 1;
                }
                // The status enum's name is used as its own localization key.
                this.lblStatusValue.Text = GigaTouch.Localization.LocalizationManager.GetString(productStatus.ToString());
                // Uses the same mapping from status to picture as the StatusPicture column of each
                // row.
                this.picStatus.Image     = GigaTouchGlobal.GetDatabaseElementStatusPicture(productStatus);

                // With productCount 10, productMax 200 and obsoleteCount 3, the text is "10/200 (3
                // ", then the localized text for the Obsolete key, then ")".
                this.lblFillValue.Text   = productCount + "/" + productMax.ToString() + " (" + obsoleteCount.ToString() + " " + GigaTouch.Localization.LocalizationManager.GetString(columnName_Obsolete) + ")";
                // The adjusted count and maximum, both without the default product, are what
                // GetDatabaseFillPicture receives.
                this.picFill.Image       = GigaTouchGlobal.GetDatabaseFillPicture(productCount, productMax);
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        #region Grid filling and saving methods
        /// <summary>
        /// Builds the table the grid binds to, and its columns depend on the flags. pShowCheck puts
        /// a Checked column first. pPopupTable keeps only Id, Code, the name, the two descriptions,
        /// the two picture thumbnails and Obsolete. pIsDatabaseGT leaves out the 12 price and 5
        /// price-line columns. This editor always asks for pPopupTable false, because FormatGrid
        /// and the save and update code address the full set by key. Column order here is the
        /// grid's display order.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ProductsToDataTable(XmlCommon_Products pProducts, bool pIsDatabaseGT, bool pPopupTable, bool pShowCheck, out DataTable dt)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            // A fresh DataRow is created for each product. This variable only holds the one being
            // filled.
            DataRow row = null;
            // Columns are collected first so each flag can decide membership, and they are then
            // added together in one AddRange.
            List<DataColumn> cols = null;

            // Reset to Available for every product before GetStatus overwrites it.
            GigaTouchGlobal.DatabaseElementStatus prodStatus = GigaTouchGlobal.DatabaseElementStatus.Available;

            // dt is created before the try, so the out parameter is never null, even when the
            // build fails.
            dt = new DataTable();

            try
            {
                cols = new List<DataColumn>();

                // Checked comes first, so in a table built with pShowCheck it is the leftmost
                // column.
                if (pShowCheck)
                {
                    cols.Add(new DataColumn(columnName_Checked,                       typeof(bool)));
                }
                // Id is the offset each text, picture and price lookup adds to its block's first
                // id. DataTableToProducts casts it back with (int).
                cols.Add(new DataColumn(columnName_Id,                       typeof(int)));
                cols.Add(new DataColumn(columnName_Code,                     typeof(string)));
                cols.Add(new DataColumn(columnName_Name,                     typeof(string)));
                cols.Add(new DataColumn(columnName_Description1,             typeof(string)));
                cols.Add(new DataColumn(columnName_Description2,             typeof(string)));
                // Image typed, so the grid shows the thumbnail itself.
                cols.Add(new DataColumn(columnName_SelectionPicture,         typeof(System.Drawing.Image)));
                // Popup tables have no full-name columns. FormatGrid addresses them by key, which
                // is one reason this editor never builds a popup table.
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_SelectionPictureFullname, typeof(string)));
                }
                cols.Add(new DataColumn(columnName_InfoPicture,              typeof(System.Drawing.Image)));
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_InfoPictureFullname,      typeof(string)));
                }

                // BarCode, the two dates and the links belong to the full table only.
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_BarCode,                  typeof(string)));
                }
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_CreationDateTime,         typeof(DateTime)));
                }
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_LastEditDateTime,         typeof(DateTime)));
                }
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_LinksString,              typeof(string)));
                }

                // Whether price columns exist depends on pIsDatabaseGT alone, not on which list
                // pProducts really is.
                if (!pIsDatabaseGT)
                {
                    if (!pPopupTable)
                    {
                        // Every price and price-line column repeats the pPopupTable test, so the
                        // whole block needs both pIsDatabaseGT false and pPopupTable false.
                        cols.Add(new DataColumn(columnName_Price1,               typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_Price2,               typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_Price3,               typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_Price4,               typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_Price5,               typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_Price6,               typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_Price7,               typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_Price8,               typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_Price9,               typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_Price10,              typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_Price11,              typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_Price12,              typeof(decimal)));
                    }
                    if (!pPopupTable)
                    {
                        // Price lines are int columns, unlike the decimal prices before them.
                        cols.Add(new DataColumn(columnName_PriceLine1,           typeof(int)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_PriceLine2,           typeof(int)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_PriceLine3,           typeof(int)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_PriceLine4,           typeof(int)));
                    }
                    if (!pPopupTable)
                    {
                        cols.Add(new DataColumn(columnName_PriceLine5,           typeof(int)));
                    }
                }

                // Obsolete is the only flag kept in popup tables, and it comes after the price
                // block in display order.
                cols.Add(new DataColumn(columnName_Obsolete,                 typeof(bool)));
                
                if (!pPopupTable)
                {
                    // CreatedOnVM and ReadOnly are full-table flags. FormatGrid hides ReadOnly but
                    // keeps it in the table.
                    cols.Add(new DataColumn(columnName_CreatedOnVM,              typeof(bool)));
                }
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_ReadOnly,                 typeof(bool)));
                }

                if (!pPopupTable)
                {
                    // The five edit flags are created in both modes, which lets SetEdited and
                    // DataTableToProducts address all five without testing the mode.
                    cols.Add(new DataColumn(columnName_EditedSettings,           typeof(bool)));
                }
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_EditedMessages,           typeof(bool)));
                }
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_EditedPictures,           typeof(bool)));
                }
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_EditedPrices,             typeof(bool)));
                }
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_EditedPriceLines,         typeof(bool)));
                }

                if (!pPopupTable)
                {
                    // The column type is the enum itself, so FormatRow can cast the cell straight
                    // back to DatabaseElementStatus.
                    cols.Add(new DataColumn(columnName_Status,                   typeof(GigaTouchGlobal.DatabaseElementStatus)));
                }
                if (!pPopupTable)
                {
                    cols.Add(new DataColumn(columnName_StatusPicture,            typeof(System.Drawing.Image)));
                }
      
                // All columns are in place before the first NewRow, so every row gets the full
                // schema.
                dt.Columns.AddRange(cols.ToArray());
                cols = null;

                // A null list gives a table with columns and no rows, which still binds and
                // formats.
                if (pProducts != null)
                {
                    // Rows are added in the stored list's order, and the grid shows that order
                    // until the user sorts by a header.
                    foreach (XmlCommon_Product product in pProducts.Products)
                    {
                        // The default product is kept out of the table, and DataTableToProducts
                        // puts it back at index 0 when saving. pProducts.DefaultProduct must not
                        // be null here.
                        if (product.Id != pProducts.DefaultProduct.Id)
                        {
                            prodStatus                                          = GigaTouchGlobal.DatabaseElementStatus.Available;

                            // NewRow only creates the row. It joins the table when Rows.Add runs
                            // at the end of the loop body.
                            row                                                 = dt.NewRow();
                            if (pShowCheck)
                            {
                                // Check boxes start cleared for every product.
                                row[columnName_Checked]                         = false;
                            }
                            // The Id goes in as stored. The text and picture lookups below add it
                            // to each block's first id.
                            row[columnName_Id]                                  = product.Id;
                            row[columnName_Code]                                = product.Code;
                            if (!pPopupTable)
                            {
                                row[columnName_BarCode]                         = product.BarCode;
                            }
                            if (!pPopupTable)
                            {
                                row[columnName_CreationDateTime]                = product.CreationDateTime;
                            }
                            if (!pPopupTable)
                            {
                                row[columnName_LastEditDateTime]                = product.LastEditDateTime;
                            }
                            if (!pPopupTable)
                            {
                                // The stored LinkedCodesString is copied as is. Unlike
                                // UpdateRowElements, this load does not call UpdateLinks first.
                                row[columnName_LinksString]                     = product.LinkedCodesString;
                            }
                            row[columnName_Obsolete]                            = product.Obsolete;
                            if (!pPopupTable)
                            {
                                row[columnName_CreatedOnVM]                     = product.CreatedOnVM;
                            }
                            if (!pPopupTable)
                            {
                                row[columnName_ReadOnly]                        = product.ReadOnly;
                            }

                            // The first ids come from pProducts, but the lookups go to
                            // GigaTouchGlobal.LocalDatabase. pProducts must therefore be that
                            // database's list.
                            if (pIsDatabaseGT)
                            {
                                // Each kind of text and picture is stored in a block with one
                                // entry per product id, so a product's entry is its Id plus the
                                // block's first id. For example, with NamesFirstId 1000, the name
                                // of product 5 is text 1005.
                                row[columnName_Name]                            = GigaTouchGlobal.LocalDatabase.GetText(product.Id + pProducts.NamesFirstId);
                                // Description1 sits in its own block, separate from the name
                                // block, so each text has its own first id.
                                row[columnName_Description1]                    = GigaTouchGlobal.LocalDatabase.GetText(product.Id + pProducts.Descriptions1FirstId);
                                row[columnName_Description2]                    = GigaTouchGlobal.LocalDatabase.GetText(product.Id + pProducts.Descriptions2FirstId);
                                // Both picture lookups pass the local database's
                                // CurrentLanguageId. The text lookups take no language argument.
                                row[columnName_SelectionPicture]                = GigaTouchGlobal.LocalDatabase.GetPictureThumb(product.Id + pProducts.SelectionPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                                if (!pPopupTable)
                                {
                                    // The full name goes into the hidden column so later code can
                                    // still find this picture by name.
                                    row[columnName_SelectionPictureFullname]        = GigaTouchGlobal.LocalDatabase.GetPictureFullName(product.Id + pProducts.SelectionPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                                }
                                row[columnName_InfoPicture]                     = GigaTouchGlobal.LocalDatabase.GetPictureThumb(product.Id + pProducts.InfoPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                                if (!pPopupTable)
                                {
                                    row[columnName_InfoPictureFullname]             = GigaTouchGlobal.LocalDatabase.GetPictureFullName(product.Id + pProducts.InfoPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                                }
                            }
                            else
                            {
                                // Package mode reads texts and pictures from
                                // GigaTouchGlobal.CurrentPackage, so pIsDatabaseGT must match
                                // where pProducts came from.
                                row[columnName_Name]                            = GigaTouchGlobal.CurrentPackage.Database.GetText(product.Id + pProducts.NamesFirstId);
                                // Package texts are read through CurrentPackage.Database, with the
                                // same Id plus first-id arithmetic as the database branch.
                                row[columnName_Description1]                    = GigaTouchGlobal.CurrentPackage.Database.GetText(product.Id + pProducts.Descriptions1FirstId);
                                row[columnName_Description2]                    = GigaTouchGlobal.CurrentPackage.Database.GetText(product.Id + pProducts.Descriptions2FirstId);
                                // The selection thumbnail and both full names use the package's
                                // CurrentLanguageId.
                                row[columnName_SelectionPicture]                = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(product.Id + pProducts.SelectionPicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                                if (!pPopupTable)
                                {
                                    row[columnName_SelectionPictureFullname]        = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(product.Id + pProducts.SelectionPicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                                }
                                row[columnName_InfoPicture]                     = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(product.Id + pProducts.InfoPicturesFirstId, GigaTouchGlobal.CurrentPackage.DefaultLanguageId);
                                if (!pPopupTable)
                                {
                                    row[columnName_InfoPictureFullname]             = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(product.Id + pProducts.InfoPicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                                }
                            }

                            // Only a package list has price and price-line blocks, so pProducts
                            // must be an XmlProducts_Products here. Otherwise the cast throws, the
                            // exception is logged, and dt keeps only the rows added before it.
                            if (!pIsDatabaseGT)
                            {
                                if (!pPopupTable)
                                {
                                    // Each price repeats the cast to XmlProducts_Products, and all
                                    // twelve read the same list's first ids.
                                    row[columnName_Price1]                          = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices1FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_Price2]                          = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices2FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_Price3]                          = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices3FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_Price4]                          = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices4FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_Price5]                          = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices5FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_Price6]                          = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices6FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_Price7]                          = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices7FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_Price8]                          = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices8FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_Price9]                          = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices9FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_Price10]                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices10FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_Price11]                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices11FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_Price12]                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + ((XmlProducts_Products)pProducts).Prices12FirstId);
                                }

                                if (!pPopupTable)
                                {
                                    // Price lines come from GetPriceLineValue with the
                                    // PriceLinesNFirstId blocks, and are otherwise filled like the
                                    // prices.
                                    row[columnName_PriceLine1]                      = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(product.Id + ((XmlProducts_Products)pProducts).PriceLines1FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_PriceLine2]                      = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(product.Id + ((XmlProducts_Products)pProducts).PriceLines2FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_PriceLine3]                      = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(product.Id + ((XmlProducts_Products)pProducts).PriceLines3FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_PriceLine4]                      = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(product.Id + ((XmlProducts_Products)pProducts).PriceLines4FirstId);
                                }
                                if (!pPopupTable)
                                {
                                    row[columnName_PriceLine5]                      = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(product.Id + ((XmlProducts_Products)pProducts).PriceLines5FirstId);
                                }
                            }
                            
                            // Freshly loaded rows start unedited. Only UpdateRow, AddProduct or
                            // SetEdited set these flags later.
                            if (!pPopupTable) row[columnName_EditedSettings]        = false;
                            if (!pPopupTable) row[columnName_EditedMessages]        = false;
                            if (!pPopupTable) row[columnName_EditedPictures]        = false;
                            if (!pPopupTable) row[columnName_EditedPrices]          = false;
                            if (!pPopupTable) row[columnName_EditedPriceLines]      = false;
                            // The status depends on the whole stored product list
                            // (ProductCodeIsUnique) and on the categories, not only on this
                            // product. It is read from the stored database rather than from
                            // pProducts.
                            if (!pPopupTable)
                            {
                                if (pIsDatabaseGT)
                                {
                                    // GetStatus gets the stored categories, true for database
                                    // mode, whether the code is unique in the stored list, and the
                                    // product's Description1 text read from the stored list's
                                    // block.
                                    prodStatus                                      = product.GetStatus(GigaTouchGlobal.LocalDatabase.Database.Categories, true, GigaTouchGlobal.LocalDatabase.Database.Products.ProductCodeIsUnique(product.Code), GigaTouchGlobal.LocalDatabase.GetText(product.Id + GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions1FirstId));
                                }
                                else
                                {
                                    // The package branch passes the package categories, false, and
                                    // the package's uniqueness test and Description1 text.
                                    prodStatus                                      = product.GetStatus(GigaTouchGlobal.CurrentPackage.Database.Categories, false, GigaTouchGlobal.CurrentPackage.Database.Products.ProductCodeIsUnique(product.Code), GigaTouchGlobal.CurrentPackage.Database.GetText(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions1FirstId));
                                }

                                // The enum value is stored for FormatRow, and its picture goes
                                // into the visible column.
                                row[columnName_Status]                              = prodStatus;
                                row[columnName_StatusPicture]                       = GigaTouchGlobal.GetDatabaseElementStatusPicture(prodStatus);
                            }

                            // The row joins the table only here, so a product whose lookups threw
                            // is left out and the loop stops there.
                            dt.Rows.Add(row);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // An exception is logged and its code returned, with dt holding the columns and
                // whatever rows were added before the failure.
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Rebuilds a product list from the grid rows. Returns SaveUnnecessary when neither the
        /// editor nor any row is marked edited, and Ok when something was. In both cases pProducts
        /// is filled once the rows could be read. As a side effect it marks the package content
        /// types or the local database as edited.
        /// </summary>
        private GigaTouchGlobal.RetCodes DataTableToProducts(out XmlCommon_Products pProducts)
        {
            // Starts at SaveUnnecessary. Only an edit flag, or a successful ungroup, moves it to
            // Ok.
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.SaveUnnecessary;
            XmlCommon_Product        prod;
            // Starts false, so an exception thrown before ungrouping does not trigger the regroup
            // at the end.
            bool                     wasGrouped = false;

            // Created only when the grid has a data source, and the copy into pProducts runs only
            // when it exists.
            List<XmlCommon_Product>  l = null;

            // pProducts is set null first, so every early exit and every exception returns null.
            pProducts = null;

            try
            {
                // A cell still in edit mode is taken out of it first, so the rows hold their final
                // values before they are copied.
                if ((this.grdProducts.ActiveCell != null) && (this.grdProducts.ActiveCell.IsInEditMode))
                {
                    // With both arguments true, the exit is forced and the edited text is kept in
                    // the cell.
                    this.grdProducts.ActiveCell.EditorResolved.ExitEditMode(true, true);
                }

                // The grid leaves group-by view before anything is read. While grouped, the
                // top-level Rows are group-by rows rather than product rows, and the cell reads
                // below expect product rows. The previous state is kept in wasGrouped so it can be
                // restored at the end.
                wasGrouped = this.grouped;
                if (this.Grouped)
                {
                    // The code from Group replaces SaveUnnecessary. If ungrouping fails, result is
                    // Fail, no row is read, and l stays null.
                    result = Group(false);
                }

                // Group(false) returns Ok, so when the grid was grouped, result is already Ok
                // here. Otherwise it is still SaveUnnecessary and only becomes Ok through the edit
                // checks below.
                if ((result == GigaTouchGlobal.RetCodes.Ok) || (result == GigaTouchGlobal.RetCodes.SaveUnnecessary))
                {
                    // No data source means no table was ever bound. No row is read, and pProducts
                    // stays null.
                    if (this.grdProducts.DataSource != null)
                    {
                        // The editor-wide flag marks every product content type at once. This also
                        // covers rows removed by RemoveProduct, which no longer have edit flags of
                        // their own to read.
                        if (this.edited)
                        {
                            if (!isDatabaseGT)
                            {
                                // ProductSettings and both picture content types are marked at
                                // once for the package.
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.ProductSettings);
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.ProductSelectionPicture);
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.ProductInfoPicture);
                            }
                            else
                            {
                                // The local database has a single edit mark, which stands for
                                // every kind of change.
                                GigaTouchGlobal.LocalDatabase.Edited = true;
                            }

                            result = GigaTouchGlobal.RetCodes.Ok;
                        }

                    	// The list follows the grid's current row order, which header sorting can
                    	// change. SaveProductsToDatabase sorts it afterwards.
                    	l = new List<XmlCommon_Product>();
                        // Every cell read below must hold a value. A DBNull in any of them makes
                        // its cast throw, the exception is logged below, and pProducts stays null.
                        // Only the product record fields are copied. Names, descriptions, pictures
                        // and prices stay in the database blocks addressed by Id plus each block's
                        // first id.
                        foreach (UltraGridRow row in this.grdProducts.Rows)
                        {
                            // A new product object is filled here instead of the stored one being
                            // edited, so fields not copied below keep what the parameterless
                            // constructor gives them.
                            prod                                             = new XmlCommon_Product();
                            // A DBNull Id makes this cast throw, which ends the whole read.
                            prod.Id                                          = (int)row.Cells[columnName_Id].Value;
                            prod.Code                                        = (string)row.Cells[columnName_Code].Value;
                            prod.BarCode                                     = (string)row.Cells[columnName_BarCode].Value;
                            prod.Obsolete                                    = (bool)row.Cells[columnName_Obsolete].Value;
                            prod.CreatedOnVM                                 = (bool)row.Cells[columnName_CreatedOnVM].Value;
                            prod.ReadOnly                                    = (bool)row.Cells[columnName_ReadOnly].Value;
                            // The dates round-trip unchanged. Nothing in this copy updates
                            // LastEditDateTime.
                            prod.CreationDateTime                            = (DateTime)row.Cells[columnName_CreationDateTime].Value;
                            prod.LastEditDateTime                            = (DateTime)row.Cells[columnName_LastEditDateTime].Value;

                            // Links are copied from the cell as they stand. UpdateRowElements and
                            // UpdateRow keep that cell in line with the stored product.
                            prod.LinkedCodesString                           = (string)row.Cells[columnName_LinksString].Value;

                            // In package mode, settings, messages, prices and price lines all map
                            // to the ProductSettings content type. Pictures are checked separately
                            // because they map to the two picture content types. In database mode
                            // every kind only sets LocalDatabase.Edited.
                            if ((((bool)row.Cells[columnName_EditedSettings].Value) || ((bool)row.Cells[columnName_EditedMessages].Value) || ((bool)row.Cells[columnName_EditedPrices].Value) || ((bool)row.Cells[columnName_EditedPriceLines].Value)))
                            {
                                if (!isDatabaseGT)
                                {
                                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.ProductSettings);
                                }
                                else
                                {
                                    GigaTouchGlobal.LocalDatabase.Edited = true;
                                }

                                result                                       = GigaTouchGlobal.RetCodes.Ok;
                            }

                            // EditedPictures is read in every row, independently of the four flags
                            // tested above.
                            if ((bool)row.Cells[columnName_EditedPictures].Value)
                            {
                                if (!isDatabaseGT)
                                {
                                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.ProductSelectionPicture);
                                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.ProductInfoPicture);
                                }
                                else
                                {
                                    GigaTouchGlobal.LocalDatabase.Edited = true;
                                }

                                // Any edited row makes the whole result Ok, so one flagged row is
                                // enough for a save.
                                result = GigaTouchGlobal.RetCodes.Ok;
                            }

                        	// Every row is added, whether or not it was flagged.
                        	l.Add(prod);
                        }
                    }
                }

                // l stays null when the grid has no data source or when ungrouping failed.
                // pProducts is then returned null.
                if (l != null)
                {
                    // pProducts takes the concrete type of the chosen source, which
                    // SaveProductsToDatabase relies on when it casts.
                    if (this.isDatabaseGT)
                    {
                        // The new list is constructed from the current stored list, and its
                        // product entries are then replaced by the grid rows.
                        pProducts = new XmlCommon_Products(GigaTouchGlobal.LocalDatabase.Database.Products);
                        // The default product is never in the grid because ProductsToDataTable
                        // skips it. It is put back here at index 0, ahead of the rows read from
                        // the grid.
                        l.Insert(0, new XmlCommon_Product(GigaTouchGlobal.LocalDatabase.Database.Products.DefaultProduct));
                    }
                    else
                    {
                        // In package mode the copy is an XmlProducts_Products, built from the
                        // stored package list, and SaveProductsToDatabase casts back to it.
                        pProducts = new XmlProducts_Products(GigaTouchGlobal.CurrentPackage.Database.Products);
                        // The default product goes in through the XmlCommon_Product constructor
                        // rather than as the stored object itself.
                        l.Insert(0, new XmlCommon_Product(GigaTouchGlobal.CurrentPackage.Database.Products.DefaultProduct));
                    }

                	// Clear and AddRange swap the product entries, while everything else in the
                	// copied list object stays as it was copied.
                	pProducts.Products.Clear();
                    pProducts.Products.AddRange(l);
                }
            }
            catch (Exception err)
            {
                // The logged code becomes the result, and pProducts stays null unless the copy
                // step had already run.
                result = GigaTouchGlobal.WriteException(err);
            }

            // Regrouping sits outside the try so the grid returns to group-by view even when
            // reading the rows threw.
            if (wasGrouped)
            {
                // The result of Group(true) is not kept, so it does not change what this method
                // returns.
                Group(true);
            }

            return result;
        }

        /// <summary>
        /// Only an Ok result from DataTableToProducts leads to a save. SaveUnnecessary is passed
        /// back to the caller with nothing stored.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveProductsToDatabase()
        {
            GigaTouchGlobal.RetCodes      result = GigaTouchGlobal.RetCodes.Ok;
            // Filled by DataTableToProducts, and null whenever the rows could not be read.
            XmlCommon_Products            pProducts = null;

            try
            {
                // DataTableToProducts marks content types as edited even when a later step stops
                // the save.
                result = this.DataTableToProducts(out pProducts);

                // Sort is called only on an Ok result, when pProducts is known to be filled.
                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The list is sorted before it replaces the stored one, and a failed sort
                    // stops the save.
                    result = pProducts.Sort();
                }

                // A non-Ok code from either step skips storing, the row refresh and the row
                // activation.
                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (!isDatabaseGT)
                    {
                        ((XmlProducts_Products)pProducts).InitMarker = 1;
                        // The stored list is replaced by a new object built from pProducts, not by
                        // pProducts itself.
                        GigaTouchGlobal.CurrentPackage.Database.Products = new XmlProducts_Products((XmlProducts_Products)pProducts);
                    }
                    else
                    {
                        // The local database gets a new XmlCommon_Products built from the sorted
                        // list.
                        GigaTouchGlobal.LocalDatabase.Database.Products = new XmlCommon_Products(pProducts);
                    }

                    // Rows are matched back to stored products by Code. UpdateRowElements writes
                    // into each row the Id its product has after the sort, and recomputes the
                    // statuses.
                    this.UpdateRowElements();

                    // Clearing the active row first makes the assignment below a real change even
                    // when row 0 was already active.
                    this.grdProducts.ActiveRow = null;
                    // With no rows, the active row stays null after the clearing above.
                    if (this.grdProducts.Rows.Count > 0)
                    {
                        this.grdProducts.ActiveRow = this.grdProducts.Rows[0];
                    }
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// The grid raises this event when a data source is bound, so the shared style and NoEdit
        /// are applied again on every binding.
        /// </summary>
        private void grdProducts_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                // The return code is not checked, and exceptions are already caught inside
                // InitializeGridLayout.
                this.InitializeGridLayout();
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        #region Grid Formatting methods
        /// <summary>
        /// Applies the shared grid style, then makes every column of every band NoEdit so cells
        /// cannot be typed into. Setting NoEdit after StandardizeGrid lets it win over any
        /// activation that call sets.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitializeGridLayout()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Writes a marker to the trace listeners on each layout initialization.
                Trace.Write("Initialize");
                
                // result takes StandardizeGrid's code, but the column loop below runs whatever
                // that code is.
                result = GigaTouchGlobal.StandardizeGrid(ref this.grdProducts, true);

                // Every band is covered, so child bands, if any, are also read-only.
                for (int b = 0; b < this.grdProducts.DisplayLayout.Bands.Count; b++)
                {
                    for (int c = 0; c < this.grdProducts.DisplayLayout.Bands[b].Columns.Count; c++)
                    {
                        // NoEdit still lets a cell be activated, so row activation, selection and
                        // double clicks keep working while typing is blocked.
                        this.grdProducts.DisplayLayout.Bands[b].Columns[c].CellActivation = Activation.NoEdit;
                    }
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Sets localized captions, visibility, styles and widths, then colors every row. Every
        /// column named here except Checked and the price columns must exist, so the table must
        /// have been built with pPopupTable false. This runs again after every column toggle.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatGrid()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Captions are set on every band, but the visibility and widths below address band
                // 0 only.
                for (int b = 0; b < this.grdProducts.DisplayLayout.Bands.Count; b++)
                {
                    for (int c = 0; c < this.grdProducts.DisplayLayout.Bands[b].Columns.Count; c++)
                    {
                        // Column keys double as localization keys. Changing a columnName_ string
                        // changes both the table column and the header text looked up for it.
                        this.grdProducts.DisplayLayout.Bands[b].Columns[c].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString(this.grdProducts.DisplayLayout.Bands[b].Columns[c].Key);
                    }
                }

                // Checked exists only in tables built with pShowCheck, so it is tested before use;
                // Init builds without it.
                if (this.grdProducts.DisplayLayout.Bands[0].Columns.Contains(columnName_Checked))
                {
                    // A Checked column is always shown when present.
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Checked].Hidden                      = false;
                }
                // Id is hidden but kept. GetSelectedId, GetEditorRightClickedRow and the lookups
                // all read it.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden                           = true;
                // Code and BarCode are always shown, whatever the user's column choices.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Code].Hidden                         = false;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_BarCode].Hidden                      = false;

                // Both date columns follow the one flag.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_CreationDateTime].Hidden              = !this.showColumns_DateTimes;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_LastEditDateTime].Hidden              = !this.showColumns_DateTimes;
                // The links column is always shown.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_LinksString].Hidden                   = false;

                // Obsolete and CreatedOnVM make up the flags group.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Obsolete].Hidden                     = !this.showColumns_Flags;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_CreatedOnVM].Hidden                  = !this.showColumns_Flags;
                // ReadOnly stays in the table though it is never shown, because RemoveProduct
                // reads it to refuse read-only products.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Hidden                     = true;

                // The name column is always shown. Only the two descriptions follow their flag.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden                         = false;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Description1].Hidden                 = !this.showColumns_Descriptions;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Description2].Hidden                 = !this.showColumns_Descriptions;
                // Both thumbnails follow showColumns_Pictures.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_SelectionPicture].Hidden              = !this.showColumns_Pictures;
                // The full names are hidden but kept, because UpdateRow finds the review entry of
                // the info picture by this value.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_SelectionPictureFullname].Hidden      = true;
                // Like the selection full name, the info full name is always hidden.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_InfoPicture].Hidden                   = !this.showColumns_Pictures;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_InfoPictureFullname].Hidden           = true;

                // Price and price-line columns exist only in package mode, and addressing them in
                // database mode would throw.
                if (!isDatabaseGT)
                {
                    // All twelve prices and five price lines share the single prices flag.
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price1].Hidden                       = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price2].Hidden                       = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price3].Hidden                       = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price4].Hidden                       = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price5].Hidden                       = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price6].Hidden                       = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price7].Hidden                       = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price8].Hidden                       = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price9].Hidden                       = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price10].Hidden                      = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price11].Hidden                      = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price12].Hidden                      = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_PriceLine1].Hidden                   = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_PriceLine2].Hidden                   = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_PriceLine3].Hidden                   = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_PriceLine4].Hidden                   = !this.showColumns_Prices;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_PriceLine5].Hidden                   = !this.showColumns_Prices;
                }

                // The edit flags are bookkeeping for DataTableToProducts and are never shown.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_EditedSettings].Hidden               = true;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_EditedMessages].Hidden               = true;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_EditedPictures].Hidden               = true;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_EditedPrices].Hidden                 = true;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_EditedPriceLines].Hidden             = true;

                // Status holds the enum FormatRow uses to pick the row colors; only its picture is
                // shown.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Status].Hidden                       = true;
                // The status picture is always shown.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_StatusPicture].Hidden                = false;

                if (!isDatabaseGT)
                {
                    // Prices are decimal columns, and this style keeps entered values from going
                    // below zero. Price lines are int columns and get no style.
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price1].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price2].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price3].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price4].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price5].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price6].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price7].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price8].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price9].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price10].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price11].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price12].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DoubleNonNegative;
                }


                // Same test as for visibility, because Checked exists only in tables built with
                // pShowCheck.
                if (this.grdProducts.DisplayLayout.Bands[0].Columns.Contains(columnName_Checked))
                {
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Checked].Width                       = 30;
                }
                // Widths are set for hidden columns too, and take effect whenever such a column is
                // shown.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Id].Width                            = 50;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Code].Width                          = 50;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_BarCode].Width                       = 70;

                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_CreationDateTime].Width              = 70;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_LastEditDateTime].Width              = 70;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_LinksString].Width                   = 150;

                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Obsolete].Width                      = 40;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_CreatedOnVM].Width                   = 40;
                // The never-shown columns get zero width.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Width                      = 0;

                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Name].Width                          = 180;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Description1].Width                  = 210;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Description2].Width                  = 210;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_SelectionPicture].Width               = 50;
                // The hidden full-name columns get zero width.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_SelectionPictureFullname].Width       = 0;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_InfoPicture].Width                    = 50;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_InfoPictureFullname].Width            = 0;

                if (!isDatabaseGT)
                {
                    // Every price and price line gets the same narrow width, in package mode only.
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price1].Width                        = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price2].Width                        = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price3].Width                        = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price4].Width                        = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price5].Width                        = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price6].Width                        = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price7].Width                        = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price8].Width                        = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price9].Width                        = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price10].Width                       = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price11].Width                       = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Price12].Width                       = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_PriceLine1].Width                    = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_PriceLine2].Width                    = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_PriceLine3].Width                    = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_PriceLine4].Width                    = 50;
                    this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_PriceLine5].Width                    = 50;
                }

                // The edit flags get zero width like the other hidden bookkeeping columns.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_EditedSettings].Width                = 0;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_EditedMessages].Width                = 0;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_EditedPictures].Width                = 0;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_EditedPrices].Width                  = 0;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_EditedPriceLines].Width              = 0;

                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Status].Width                        = 0;
                // The status picture column is 40 wide, like the flag columns.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_StatusPicture].Width                 = 40;

                // Coloring stops at the first row whose FormatRow does not return Ok.
                for (int c = 0; c < this.grdProducts.Rows.Count; c++)
                {
                    // Each row's colors come from the Status cell that the load or the last update
                    // wrote.
                    result = this.FormatRow(this.grdProducts.Rows[c]);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }

                // Both date columns get the DateTime editor style.
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_CreationDateTime].Style                 = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;
                this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_LastEditDateTime].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;

                // Created after every column is configured, and tied to ultraToolTipManager1.
                ultraToolTipContextHelperForGrid = new UltraToolTipContextHelperForGrid(grdProducts, ultraToolTipManager1);
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Colors a row by the status in its Status cell. The inactive, warning and error families
        /// each get their own colors; anything else, including Available, gets the standard colors.
        /// The status enum is shared with categories, promotions and planograms, so a new value
        /// gets the standard colors until it is listed here. A DBNull Status cell makes the cast
        /// throw, and the row keeps its colors.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatRow(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes                result        = GigaTouchGlobal.RetCodes.Ok;
            // Overwritten by the cast before it is used.
            GigaTouchGlobal.DatabaseElementStatus   prodStatus    = GigaTouchGlobal.DatabaseElementStatus.Available;

            try
            {
                // A null row is ignored, and the result stays Ok.
                if (pRow != null)
                {
                    // The Status value comes from ProductsToDataTable, UpdateRowElements or
                    // UpdateRow.
                    prodStatus = (GigaTouchGlobal.DatabaseElementStatus)pRow.Cells[columnName_Status].Value;

                    switch (prodStatus)
                    {
                        // The category and promotion values, and the plain Inactive value, share
                        // the product's inactive colors.
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Product_Obsolete:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Product_ReadOnly:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Category_NotVisible:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Category_ReadOnly:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Promotion_NotEnabled:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Promotion_ReadOnly:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Promotion_NoTimeBands:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive:
                            // BackColor and BackColor2 are the two gradient colors, and the two
                            // border colors reuse the same pair.
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Inactive_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                            break;

                        // All warning values, product or not, get the warning colors.
                        case GigaTouchGlobal.DatabaseElementStatus.Warning:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Product_NoLinks:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Product_OnlyDefaultLinks:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Category_NoLinks:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Category_OnlyDefaultLinks:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Promotion_NoElements:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Promotion_OnlyDefaultElements:
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Warning_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                            break;

                        // Every error value listed, including the category, promotion and
                        // planogram ones, gets the error colors.
                        case GigaTouchGlobal.DatabaseElementStatus.Error:
                        case GigaTouchGlobal.DatabaseElementStatus.Error_Product_NoLinks:
                        case GigaTouchGlobal.DatabaseElementStatus.Error_Product_BadCode:
                        case GigaTouchGlobal.DatabaseElementStatus.Error_Product_NoDescription1:
                        case GigaTouchGlobal.DatabaseElementStatus.Error_Category_BadProdReference:
                        case GigaTouchGlobal.DatabaseElementStatus.Error_Category_BadCode:
                        case GigaTouchGlobal.DatabaseElementStatus.Error_Category_NoName:
                        case GigaTouchGlobal.DatabaseElementStatus.Error_Promotion_BadProdReference:
                        case GigaTouchGlobal.DatabaseElementStatus.Error_Promotion_BadCatReference:
                        case GigaTouchGlobal.DatabaseElementStatus.Error_Promotion_BadCode:
                        case GigaTouchGlobal.DatabaseElementStatus.Error_Planogram_BadProdReference:
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Error_Available;
                            break;

                        default:
                            // Available and every unlisted value land here.
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack1_Standard_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                            break;
                    }
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Edited cells get a vertical gradient and other cells a diagonal one. A null cell is
        /// ignored.
        /// </summary>
        private void SetCellBackColor(UltraGridCell cell, bool cellIsEdited)
        {
            // Only the gradient style changes. The colors stay whatever the row or cell appearance
            // already holds.
            if (cell != null)
            {
                if (cellIsEdited)
                {
                    cell.Appearance.BackGradientStyle = GradientStyle.Vertical;
                }
                else
                {
                    cell.Appearance.BackGradientStyle = GradientStyle.ForwardDiagonal;
                }
            }
        }
        #endregion

        /// <summary>
        /// Reloads names, descriptions and pictures of all rows, child-band rows included, in the
        /// chosen source's current language. Stops at the first row that fails.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetDefaultLanguageId()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Each top-level row is handled first, then the rows of its child bands.
                foreach (UltraGridRow row in this.grdProducts.Rows)
                {
                    // A failing top-level row stops the walk before its child bands are visited.
                    result = SetDefaultLanguageId(row);

                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }

                    // ChildBands is tested for null before its rows are walked.
                    if (row.ChildBands != null)
                    {
                        foreach (UltraGridChildBand childBand in row.ChildBands)
                        {
                            foreach (UltraGridRow childRow in childBand.Rows)
                            {
                                // Child rows get the same per-row refresh as top-level rows.
                                result = SetDefaultLanguageId(childRow);
                                if (result != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // This break only leaves the child-row loop; the check after
                                    // the bands ends the outer loop.
                                    break;
                                }
                            }
                        }
                    }
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// The product is looked up by the Id in the row. A row whose Id is not in the stored
        /// database is left as it is.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetDefaultLanguageId(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes result  = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Product        prod    = null;
            // Starts at -1 and is overwritten by the cast before use.
            int                      prodId  = -1;

            try
            {
                if (pRow != null)
                {
                    // A DBNull Id makes this cast throw. The exception is logged and its code
                    // returned.
                    prodId = (int)(pRow.Cells[columnName_Id].Value);

                    if (isDatabaseGT)
                    {
                        // The product is found by Id in the stored database, so the row must still
                        // carry its stored Id.
                        prod = GigaTouchGlobal.LocalDatabase.Database.GetProduct(prodId);
                    }
                    else
                    {
                        prod = GigaTouchGlobal.CurrentPackage.Database.GetProduct(prodId);
                    }

                    if (prod != null)
                    {
                        if (isDatabaseGT)
                        {
                            // Same block arithmetic as ProductsToDataTable, but the first ids come
                            // from the stored list rather than from a list passed in.
                            pRow.Cells[columnName_Name].Value                       = GigaTouchGlobal.LocalDatabase.GetText(prod.Id + GigaTouchGlobal.LocalDatabase.Database.Products.NamesFirstId);
                            pRow.Cells[columnName_Description1].Value               = GigaTouchGlobal.LocalDatabase.GetText(prod.Id + GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions1FirstId);
                            pRow.Cells[columnName_Description2].Value               = GigaTouchGlobal.LocalDatabase.GetText(prod.Id + GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions2FirstId);
                            // Both thumbnails and both full names use the local database's
                            // CurrentLanguageId, which is what makes this a language refresh.
                            pRow.Cells[columnName_SelectionPicture].Value           = GigaTouchGlobal.LocalDatabase.GetPictureThumb(prod.Id + GigaTouchGlobal.LocalDatabase.Database.Products.SelectionPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                            pRow.Cells[columnName_SelectionPictureFullname].Value   = GigaTouchGlobal.LocalDatabase.GetPictureFullName(prod.Id + GigaTouchGlobal.LocalDatabase.Database.Products.SelectionPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                            pRow.Cells[columnName_InfoPicture].Value                = GigaTouchGlobal.LocalDatabase.GetPictureThumb(prod.Id + GigaTouchGlobal.LocalDatabase.Database.Products.InfoPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                            pRow.Cells[columnName_InfoPictureFullname].Value        = GigaTouchGlobal.LocalDatabase.GetPictureFullName(prod.Id + GigaTouchGlobal.LocalDatabase.Database.Products.InfoPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                        }
                        else
                        {
                            // Package texts are read through CurrentPackage.Database.
                            pRow.Cells[columnName_Name].Value                       = GigaTouchGlobal.CurrentPackage.Database.GetText(prod.Id + GigaTouchGlobal.CurrentPackage.Database.Products.NamesFirstId);
                            pRow.Cells[columnName_Description1].Value               = GigaTouchGlobal.CurrentPackage.Database.GetText(prod.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions1FirstId);
                            pRow.Cells[columnName_Description2].Value               = GigaTouchGlobal.CurrentPackage.Database.GetText(prod.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions2FirstId);
                            // The package pictures all use the package's CurrentLanguageId, the
                            // info thumbnail included.
                            pRow.Cells[columnName_SelectionPicture].Value           = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(prod.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                            pRow.Cells[columnName_SelectionPictureFullname].Value   = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(prod.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                            pRow.Cells[columnName_InfoPicture].Value                = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(prod.Id + GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                            pRow.Cells[columnName_InfoPictureFullname].Value        = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(prod.Id + GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Sets the editor flag and every row's edit flags together. With false, the next
        /// DataTableToProducts returns SaveUnnecessary until something is edited again.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pValue)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // The editor flag is set before the rows, so it keeps the new value even when a
                // row fails.
                edited = pValue;

                // Top-level rows are done first, then each row's child bands.
                foreach (UltraGridRow row in this.grdProducts.Rows)
                {
                    // A failed row stops the walk, and its code is returned.
                    result = SetEdited(row, pValue);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }

                    if (row.ChildBands != null)
                    {
                        foreach (UltraGridChildBand childBand in row.ChildBands)
                        {
                            foreach (UltraGridRow childRow in childBand.Rows)
                            {
                                // Child rows get the same flag values as their parent rows.
                                result = SetEdited(childRow, pValue);
                                if (result != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// pRow must not be null; a null row makes the first assignment throw, and the error is
        /// logged.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(UltraGridRow pRow, bool pValue)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // All five flags get the same value. There is no way here to reset only one kind.
                pRow.Cells[columnName_EditedSettings].Value     = pValue;
                pRow.Cells[columnName_EditedMessages].Value     = pValue;
                pRow.Cells[columnName_EditedPictures].Value     = pValue;
                pRow.Cells[columnName_EditedPrices].Value       = pValue;
                pRow.Cells[columnName_EditedPriceLines].Value   = pValue;
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Left empty. The grid is docked to fill and the header to the top, so both follow the
        /// editor's size without code here.
        /// </summary>
        public override void AdaptToNewSize()
        {

        }

        /// <summary>
        /// Switches between grouping by Obsolete and the flat view. When an exception occurs,
        /// grouped is not updated and result stays Fail.
        /// </summary>
        public GigaTouchGlobal.RetCodes Group(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result    = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (stateToSet)
                {
                    // OutlookGroupBy is the view style in which a sorted column added with groupBy
                    // true forms group rows.
                    this.grdProducts.DisplayLayout.ViewStyleBand   = ViewStyleBand.OutlookGroupBy;
                    // The two flags after the column are descending and groupBy. Rows are grouped
                    // by Obsolete, and the descending order puts true before false.
                    this.grdProducts.DisplayLayout.Bands[0].SortedColumns.Add(this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Obsolete], true, true);
                    // Ok is set only after the Obsolete column was added to SortedColumns.
                    result                                         = GigaTouchGlobal.RetCodes.Ok;
                }
                else
                {
                    // Users can also sort by clicking headers (SortMulti), and those columns stay
                    // in SortedColumns. The flat view is restored only when no sorted column
                    // remains, so any such sort keeps the group-by view style.
                    if (this.grdProducts.DisplayLayout.Bands[0].SortedColumns.Contains(this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Obsolete]))
                    {
                        // Only the Obsolete column is removed, and sorts the user made by clicking
                        // headers stay.
                        this.grdProducts.DisplayLayout.Bands[0].SortedColumns.Remove(this.grdProducts.DisplayLayout.Bands[0].Columns[columnName_Obsolete]);
                    }

                    if (this.grdProducts.DisplayLayout.Bands[0].SortedColumns.Count == 0)
                    {
                        // Horizontal is the flat view, restored only when no sorted column
                        // remains.
                        this.grdProducts.DisplayLayout.ViewStyleBand = ViewStyleBand.Horizontal;
                    }
                    result = GigaTouchGlobal.RetCodes.Ok;
                }
                // grouped takes the requested value even when other sorted columns kept the
                // group-by view style.
                this.grouped = stateToSet;
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Each ShowColumns_ method stores the choice, writes it to the current mode's user
        /// settings, saves the settings file at once, and reformats the grid. An exception leaves
        /// result at Fail.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_Flags(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                // The field is set first so FormatGrid applies the new choice.
                this.showColumns_Flags = stateToSet;
                if (isDatabaseGT)
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_flags = stateToSet;
                }
                else
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_flags = stateToSet;
                }
                // The settings file is written on every toggle, in Overwrite mode.
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                // result comes only from FormatGrid, so a Save that returns without throwing does
                // not change it.
                result = this.FormatGrid();
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// The same steps as ShowColumns_Flags, applied to the two description columns and their
        /// Prod_GT_ or Prod_pack_ setting.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_Descriptions(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                // Stored before FormatGrid, which reads it to set both description columns.
                this.showColumns_Descriptions = stateToSet;
                if (isDatabaseGT)
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_descriptions = stateToSet;
                }
                else
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_descriptions = stateToSet;
                }
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                // The whole grid is reformatted, row colors and tooltip helper included.
                result = this.FormatGrid();
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// The same steps again, for the two thumbnail columns. The full-name columns stay hidden.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_Pictures(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                // Stored before FormatGrid so the thumbnails follow it.
                this.showColumns_Pictures = stateToSet;
                if (isDatabaseGT)
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_pictures = stateToSet;
                }
                else
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_pictures = stateToSet;
                }
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                result = this.FormatGrid();
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Prices exist only in package mode, so only the package setting is written.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_Prices(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                // The field is stored in either mode, but FormatGrid reads it only in package
                // mode.
                this.showColumns_Prices = stateToSet;
                Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_prices = stateToSet;
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                result = this.FormatGrid();
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// The same steps again, for both date columns.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_DateTimes(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                // One flag drives both date columns.
                this.showColumns_DateTimes = stateToSet;
                if (isDatabaseGT)
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Prod_GT_datetimes = stateToSet;
                }
                else
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Prod_pack_datetimes = stateToSet;
                }
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                result = this.FormatGrid();
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Whatever row becomes active, the filter row included, is kept as the selection for the
        /// getters below.
        /// </summary>
        private void grdProducts_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                // The filter row is not excluded here. The getters test IsFilterRow themselves.
                this.lastSelectedRow = this.grdProducts.ActiveRow;
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        /// <summary>
        /// Returns in pResult the Id of the product row under a screen point, or -1 when the point
        /// is not over one; the return code is Ok in both cases. The point is converted to grid
        /// client coordinates and shifted by the offset from MouseUtilities.CorrectGetPosition
        /// before the hit test.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetEditorRightClickedRow(Point pClickedPoint, out int pResult)
        {
            // Stays Ok when the point is not over a product row. Only an exception changes it.
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            Point                    clickedPointAdapted;
            // Climbs from the deepest element toward the root while a row element is searched for.
            UIElement                element = null;
            RowUIElement             rowElement = null;

            // Set before the try, so pResult is -1 after any exception too.
            pResult = -1;

            try
            {
                // pClickedPoint is in screen coordinates, and PointToClient turns it into grid
                // client coordinates.
                clickedPointAdapted = this.grdProducts.PointToClient(new Point(pClickedPoint.X, pClickedPoint.Y));
                // CorrectGetPosition takes a WPF Point, so the values are converted, and its X and
                // Y are truncated to int when added as an offset.
                var p = GigaTouch.Editors.ScreenPreviewer.MouseUtilities.CorrectGetPosition(new System.Windows.Point(pClickedPoint.X, pClickedPoint.Y));
                // ElementFromPoint returns the deepest UI element at the adjusted point, or null
                // when there is none.
                element = this.grdProducts.DisplayLayout.UIElement.ElementFromPoint(new Point(clickedPointAdapted.X + (int)p.X, clickedPointAdapted.Y + (int)p.Y), UIElementInputType.Mouse);
                rowElement = null;

                if (element != null)
                {
                    // Climbs from the element under the point to its enclosing row element. Over a
                    // header or empty space the loop ends at the root, and pResult stays -1.
                    while ((element.GetType() != typeof(RowUIElement)) && (element.Parent != null))
                    {
                        element = element.Parent;
                    }

                    // The exact type is compared, so a row element of a derived type does not
                    // match.
                    if (element.GetType() == typeof(RowUIElement))
                    {
                        rowElement = (RowUIElement)element;
                        // A row without cells is skipped, and pResult stays -1.
                        if ((rowElement.Row != null) && (rowElement.Row.Cells.Count > 0))
                        {
                            // The Id cell of the row under the point is the value returned.
                            pResult = (int)rowElement.Row.Cells[columnName_Id].Value;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// pId is -1, with NoRowSelected, when no row was activated yet or the active row is the
        /// filter row.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetSelectedId(out int pId)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            // Set before the try, so pId is -1 after any exception too.
            pId = -1;

            try
            {
                if (this.lastSelectedRow != null)
                {
                    if (!lastSelectedRow.IsFilterRow)
                    {
                        // The value is read from the row's current Id cell, so an Id that
                        // UpdateRowElements rewrote after a save is what is returned.
                        pId = (int)this.lastSelectedRow.Cells[columnName_Id].Value;
                    }
                    else
                    {
                        result = GigaTouchGlobal.RetCodes.NoRowSelected;
                    }
                }
                else
                {
                    result = GigaTouchGlobal.RetCodes.NoRowSelected;
                }
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// pCode is an empty string, with NoRowSelected, in the same cases as GetSelectedId.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetSelectedCode(out string pCode)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            // Set before the try, so an exception also leaves an empty string.
            pCode = "";

            try
            {
                if (this.lastSelectedRow != null)
                {
                    if (!lastSelectedRow.IsFilterRow)
                    {
                        // A DBNull Code cell makes this cast throw, and the exception is logged.
                        pCode = (string)this.lastSelectedRow.Cells[columnName_Code].Value;
                    }
                    else
                    {
                        result = GigaTouchGlobal.RetCodes.NoRowSelected;
                    }
                }
                else
                {
                    result  = GigaTouchGlobal.RetCodes.NoRowSelected;
                }
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// When no row was ever activated, the result is Ok with pProduct null, so callers must
        /// test pProduct as well. Any failure to resolve the product also leaves pProduct null.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetContent(out XmlCommon_Product pProduct)
        {
            GigaTouchGlobal.RetCodes result  = GigaTouchGlobal.RetCodes.Ok;
            // Filled by GetSelectedId and used only when that call returned Ok.
            int                      id = -1;

            pProduct = null;

            try
            {
                if (this.lastSelectedRow != null)
                {
                    // GetSelectedId returns NoRowSelected for the filter row, which then leads to
                    // pProduct being set null below.
                    result = GetSelectedId(out id);

                    if (result == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (isDatabaseGT)
                        {
                            // The product comes from the stored database by Id, not from the grid
                            // row, so unsaved row edits are not in it.
                            result = GigaTouchGlobal.LocalDatabase.Database.GetProduct(id, out pProduct);
                        }
                        else
                        {
                            result = GigaTouchGlobal.CurrentPackage.Database.GetProduct(id, out pProduct);
                        }
                    }

                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Whatever GetProduct put in the out parameter is dropped on any non-Ok
                        // code.
                        pProduct = null;
                    }
                }
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Disposes the grid itself. It is not recreated, so the editor cannot show products
        /// afterwards.
        /// </summary>
        public void Clear()
        {
            // Disposing a control also removes it from its parent's Controls collection, so the
            // grid leaves the editor as well.
            this.grdProducts.Dispose();
        }
        
        /// <summary>
        /// AddProduct and grdProducts_DoubleClickRow raise this event directly rather than through
        /// OnRequestEdit.
        /// </summary>
        public event EventHandler<RequestEditEventArgs> RequestEdit;
        /// <summary>
        /// The handler is copied to a local first, so a subscriber removing itself between the null
        /// test and the call cannot leave a null delegate. Exceptions from handlers are logged and
        /// not passed on. The other On methods below follow the same pattern.
        /// </summary>
        public virtual void OnRequestEdit(RequestEditEventArgs e)
        {
            try
            {
                EventHandler<RequestEditEventArgs> handler = this.RequestEdit;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestGroup;
        /// <summary>
        /// The same copy-then-call pattern as OnRequestEdit, with plain EventArgs.
        /// </summary>
        public virtual void OnRequestGroup(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestGroup;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestUngroup;
        /// <summary>
        /// Same pattern as OnRequestGroup.
        /// </summary>
        public virtual void OnRequestUngroup(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestUngroup;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestShowColumns_Flags;
        /// <summary>
        /// The column request events below all follow one shape: each pair raises plain EventArgs,
        /// with no data about the state asked for.
        /// </summary>
        public virtual void OnRequestShowColumns_Flags(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestShowColumns_Flags;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestHideColumns_Flags;
        public virtual void OnRequestHideColumns_Flags(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestHideColumns_Flags;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestShowColumns_Descriptions;
        public virtual void OnRequestShowColumns_Descriptions(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestShowColumns_Descriptions;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestHideColumns_Descriptions;
        public virtual void OnRequestHideColumns_Descriptions(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestHideColumns_Descriptions;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestShowColumns_Pictures;
        public virtual void OnRequestShowColumns_Pictures(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestShowColumns_Pictures;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestHideColumns_Pictures;
        public virtual void OnRequestHideColumns_Pictures(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestHideColumns_Pictures;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestShowColumns_DateTimes;
        public virtual void OnRequestShowColumns_DateTimes(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestShowColumns_DateTimes;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestHideColumns_DateTimes;
        public virtual void OnRequestHideColumns_DateTimes(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestHideColumns_DateTimes;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestShowColumns_Prices;
        public virtual void OnRequestShowColumns_Prices(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestShowColumns_Prices;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EventArgs> RequestHideColumns_Prices;
        public virtual void OnRequestHideColumns_Prices(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.RequestHideColumns_Prices;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        /// <summary>
        /// This event carries EditorObjectValueChangedEventArgs, and nothing in this class raises
        /// it directly.
        /// </summary>
        public event EventHandler<EditorObjectValueChangedEventArgs> EditorObjectValueChanged;
        public virtual void OnEditorObjectValueChanged(EditorObjectValueChangedEventArgs e)
        {
            try
            {
                EventHandler<EditorObjectValueChangedEventArgs> handler = this.EditorObjectValueChanged;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        public event EventHandler<EditorRowRightClickedEventArgs> EditorRowRightClick;
        /// <summary>
        /// The handler receives EditorRowRightClickedEventArgs. GetEditorRightClickedRow can give
        /// it the product Id under a point.
        /// </summary>
        public virtual void OnEditorRowRightClick(EditorRowRightClickedEventArgs e)
        {
            try
            {
                EventHandler<EditorRowRightClickedEventArgs> handler = this.EditorRowRightClick;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        /// <summary>
        /// Refreshes Id, links, status and colors of every row from the stored products. A row's
        /// status depends on other products and on the categories, so all rows are redone. Stops at
        /// the first failure.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRowElements()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Top-level rows are refreshed first, then each row's child bands.
                for (int i = 0; i < this.grdProducts.Rows.Count; i++)
                {
                    // Exceptions from the per-row overload land in this method's catch, are logged
                    // and returned.
                    result = UpdateRowElements(this.grdProducts.Rows[i]);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }

                    // Child-band rows get the same refresh, and a failure among them ends the
                    // outer loop through the check after the bands.
                    if (this.grdProducts.Rows[i].ChildBands != null)
                    {
                        for (int ii = 0; ii < this.grdProducts.Rows[i].ChildBands.Count; ii++)
                        {
                            for (int j = 0; j < this.grdProducts.Rows[i].ChildBands[ii].Rows.Count; j++)
                            {
                                result = UpdateRowElements(this.grdProducts.Rows[i].ChildBands[ii].Rows[j]);
                                if (result != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Has no try block of its own, so exceptions reach the caller's catch. The product is
        /// found by Code, so the row's Id can change here. The links cell is rewritten only when
        /// its value differs.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRowElements(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes result              = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Product        prod                = null;
            GigaTouchGlobal.DatabaseElementStatus prodStatus = GigaTouchGlobal.DatabaseElementStatus.Available;

            string                   prodCode;

            if (pRow != null)
            {
                // A DBNull Code makes this cast throw, and the caller logs it.
                prodCode = (string)pRow.Cells[columnName_Code].Value;

                if (isDatabaseGT)
                {
                    prod = GigaTouchGlobal.LocalDatabase.Database.GetProduct(prodCode);
                    // UpdateLinks receives the stored category list before the links cell is
                    // compared with the product.
                    prod.UpdateLinks(GigaTouchGlobal.LocalDatabase.Database.Categories.Categories);
                }
                else
                {
                    prod = GigaTouchGlobal.CurrentPackage.Database.GetProduct(prodCode);
                    prod.UpdateLinks(GigaTouchGlobal.CurrentPackage.Database.Categories.Categories);
                }

                if (prod != null)
                {
                    // The Id follows the product found by code, which matters after the save's
                    // sort has reordered the list.
                    pRow.Cells[columnName_Id].Value = prod.Id;
                    // A DBNull links cell is left as it is, and only a differing string is
                    // replaced.
                    if ((pRow.Cells[columnName_LinksString].Value != DBNull.Value) && ((string)pRow.Cells[columnName_LinksString].Value != prod.LinkedCodesString))
                    {
                        if (isDatabaseGT)
                        {
                            pRow.Cells[columnName_LinksString].Value = prod.LinkedCodesString;
                        }
                        else
                        {
                            pRow.Cells[columnName_LinksString].Value = prod.LinkedCodesString;
                        }
                    }

                    // Status is computed from the stored product with the same arguments
                    // ProductsToDataTable uses.
                    if (isDatabaseGT)
                    {
                        prodStatus = prod.GetStatus(GigaTouchGlobal.LocalDatabase.Database.Categories, true, GigaTouchGlobal.LocalDatabase.Database.Products.ProductCodeIsUnique(prod.Code), GigaTouchGlobal.LocalDatabase.GetText(prod.Id + GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions1FirstId));
                    }
                    else
                    {
                        prodStatus = prod.GetStatus(GigaTouchGlobal.CurrentPackage.Database.Categories, false, GigaTouchGlobal.CurrentPackage.Database.Products.ProductCodeIsUnique(prod.Code), GigaTouchGlobal.CurrentPackage.Database.GetText(prod.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions1FirstId));
                    }
                    // Status and picture are both rewritten, whether or not the value changed.
                    pRow.Cells[columnName_Status].Value = prodStatus;
                    pRow.Cells[columnName_StatusPicture].Value = GigaTouchGlobal.GetDatabaseElementStatusPicture(prodStatus);

                    // FormatRow recolors the row from the new status, and its code becomes the
                    // result.
                    result = this.FormatRow(pRow);
                }
            }

            return result;
        }

        /// <summary>
        /// Refreshes every row, child rows included, whose Code is pOldCode with the stored product
        /// now under pNewCode; pass the same code twice when the code did not change. The product
        /// is looked up once and shared by all matching rows. The pEdited flags choose which cell
        /// groups are reloaded and become the rows' edit flags.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRow(string pOldCode, string pNewCode, bool pEditedMessages, bool pEditedPictures, bool pEditedPrices, bool pEditedPriceLines, bool pEditedLinks)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            // Looked up once and shared by every matching row.
            XmlCommon_Product        prod1;

            try
            {
                if (isDatabaseGT)
                {
                    // Looked up by pNewCode, because the stored product already carries the new
                    // code when this runs.
                    prod1 = GigaTouchGlobal.LocalDatabase.Database.GetProduct(pNewCode);
                }
                else
                {
                    prod1 = GigaTouchGlobal.CurrentPackage.Database.GetProduct(pNewCode);
                }

                for (int i = 0; i < this.grdProducts.Rows.Count; i++)
                {
                    // Every row is handed to the per-row overload, which ignores rows whose code
                    // is not pOldCode, so all matching rows are updated.
                    result = UpdateRow(pOldCode, pNewCode, prod1, pEditedMessages, pEditedPictures, pEditedPrices, pEditedPriceLines, pEditedLinks, this.grdProducts.Rows[i]);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }

                    if (this.grdProducts.Rows[i].ChildBands != null)
                    {
                        for (int ii = 0; ii < this.grdProducts.Rows[i].ChildBands.Count; ii++)
                        {
                            for (int j = 0; j < this.grdProducts.Rows[i].ChildBands[ii].Rows.Count; j++)
                            {
                                // Child rows are checked against pOldCode the same way.
                                result = UpdateRow(pOldCode, pNewCode, prod1, pEditedMessages, pEditedPictures, pEditedPrices, pEditedPriceLines, pEditedLinks, this.grdProducts.Rows[i].ChildBands[ii].Rows[j]);
                                if (result != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }

                // The header is refreshed because the status or the obsolete count may have
                // changed, and its result is not kept.
                this.UpdateHeader();
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Has no try block, so exceptions reach the caller. Rows with another code are left
        /// untouched and return Ok. Id, dates and Code are always overwritten. BarCode and Obsolete
        /// are compared first, because only a change in them marks the row's settings as edited.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRow(string pOldCode, string pNewCode, XmlCommon_Product pNewProduct, bool pEditedMessages, bool pEditedPictures, bool pEditedPrices, bool pEditedPriceLines, bool pEditedLinks, UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            // Overwritten by GetStatus before use.
            GigaTouchGlobal.DatabaseElementStatus prodStatus = GigaTouchGlobal.DatabaseElementStatus.Available;

            bool                     modified = false;
            // Both indexes start at -1, and indexFile is used only after a group lookup has set
            // it.
            int                      indexGroup = -1;
            int                      indexFile = -1;

            // A DBNull Code cell makes this cast throw, and the caller logs the exception.
            if ((pRow != null) && ((string)pRow.Cells[columnName_Code].Value == pOldCode))
            {
                // Id changes when a save's sort moved the product to another position.
                pRow.Cells[columnName_Id].Value                                 = pNewProduct.Id;
                pRow.Cells[columnName_CreationDateTime].Value                   = pNewProduct.CreationDateTime;
                pRow.Cells[columnName_LastEditDateTime].Value                   = pNewProduct.LastEditDateTime;
                // The code is written after the match test, and each other row is compared against
                // the old code still in its own cell.
                pRow.Cells[columnName_Code].Value                               = pNewCode;
                // A DBNull BarCode counts as changed, so a row without a barcode gets its settings
                // marked edited.
                if ((pRow.Cells[columnName_BarCode].Value == DBNull.Value) || ((string)pRow.Cells[columnName_BarCode].Value != pNewProduct.BarCode))
                {
                    pRow.Cells[columnName_BarCode].Value                        = pNewProduct.BarCode;
                    modified                                                    = true;
                }
                // A change of links does not count toward EditedSettings; only BarCode and
                // Obsolete do.
                if (pEditedLinks)
                {
                    // Links are rewritten only when pEditedLinks is set, and a DBNull cell counts
                    // as different.
                    if ((pRow.Cells[columnName_LinksString].Value == DBNull.Value) || ((string)pRow.Cells[columnName_LinksString].Value != pNewProduct.LinkedCodesString))
                    {
                        pRow.Cells[columnName_LinksString].Value                = pNewProduct.LinkedCodesString;
                    }
                }
                // A DBNull Obsolete cell counts as changed, like BarCode.
                if ((pRow.Cells[columnName_Obsolete].Value == DBNull.Value) || ((bool)pRow.Cells[columnName_Obsolete].Value != pNewProduct.Obsolete))
                {
                    pRow.Cells[columnName_Obsolete].Value                       = pNewProduct.Obsolete;
                    modified                                                    = true;
                }
                // Texts are reloaded only for pEditedMessages. The status below still reads
                // Description1 from the stored blocks, whatever this flag says.
                if (pEditedMessages)
                {
                    if (isDatabaseGT)
                    {
                        // Same block arithmetic as the load, with the stored list's first ids.
                        pRow.Cells[columnName_Name].Value                       = GigaTouchGlobal.LocalDatabase.GetText(pNewProduct.Id + GigaTouchGlobal.LocalDatabase.Database.Products.NamesFirstId);
                        pRow.Cells[columnName_Description1].Value               = GigaTouchGlobal.LocalDatabase.GetText(pNewProduct.Id + GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions1FirstId);
                        pRow.Cells[columnName_Description2].Value               = GigaTouchGlobal.LocalDatabase.GetText(pNewProduct.Id + GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions2FirstId);
                    }
                    else
                    {
                        // Package texts are read through CurrentPackage.Database.
                        pRow.Cells[columnName_Name].Value                       = GigaTouchGlobal.CurrentPackage.Database.GetText(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.NamesFirstId);
                        pRow.Cells[columnName_Description1].Value               = GigaTouchGlobal.CurrentPackage.Database.GetText(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions1FirstId);
                        pRow.Cells[columnName_Description2].Value               = GigaTouchGlobal.CurrentPackage.Database.GetText(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions2FirstId);
                    }
                }
                // Pictures are reloaded on every call, whatever pEditedPictures says.
                if (isDatabaseGT)
                {
                    // Database mode has no review package, so only the four picture cells change.
                    pRow.Cells[columnName_InfoPicture].Value                    = GigaTouchGlobal.LocalDatabase.GetPictureThumb(pNewProduct.Id + GigaTouchGlobal.LocalDatabase.Database.Products.InfoPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                    pRow.Cells[columnName_InfoPictureFullname].Value            = GigaTouchGlobal.LocalDatabase.GetPictureFullName(pNewProduct.Id + GigaTouchGlobal.LocalDatabase.Database.Products.InfoPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                    pRow.Cells[columnName_SelectionPicture].Value               = GigaTouchGlobal.LocalDatabase.GetPictureThumb(pNewProduct.Id + GigaTouchGlobal.LocalDatabase.Database.Products.SelectionPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                    pRow.Cells[columnName_SelectionPictureFullname].Value       = GigaTouchGlobal.LocalDatabase.GetPictureFullName(pNewProduct.Id + GigaTouchGlobal.LocalDatabase.Database.Products.SelectionPicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                }
                else
                {
                    // GetGroupIndex gives -1 when the package has no group of this type, and the
                    // review entries are then left alone.
                    indexGroup = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetGroupIndex(ReviewManager.ReviewGroupType.ProductInfoPictures);

                    // With no info-picture group, indexFile keeps its -1 and the entry update
                    // below is skipped.
                    if (indexGroup != -1)
                    {
                        // The review entry for the info picture is found by the full name still
                        // held in the row. This lookup must run before the InfoPictureFullname
                        // cell is overwritten further down, because after that the row only knows
                        // the new name.
                        indexFile = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].GetFileIndex((string)pRow.Cells[columnName_InfoPictureFullname].Value);
                    }
                    // indexFile stays -1 when the group is missing or no entry has that full name.
                    if (indexFile != -1)
                    {
                        // Saved is true only when the picture is in the repository, and Sent
                        // copies it. The three names all get the same picture name. The picture
                        // path goes to Path_Win_Original when Saved is true, otherwise to
                        // Path_Win_Edited.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Name_Original = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId);
                        // The shown name and the name to send are set to the same picture name as
                        // the original.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Name_Shown = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId);
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Name_Send = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId);
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Saved = GigaTouchGlobal.CurrentPackage.GetPictureLocation(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId) == GigaTouchGlobal.MediaLocation.Repository;
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Sent = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Saved;
                        // Only one of the two paths is written. The other keeps its previous
                        // value.
                        if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Saved)
                        {
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Path_Win_Original = GigaTouchGlobal.CurrentPackage.GetPicturePath(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId);
                        }
                        else
                        {
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Path_Win_Edited = GigaTouchGlobal.CurrentPackage.GetPicturePath(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId);
                        }
                    }

                    // These two reads go through CurrentPackage itself rather than
                    // CurrentPackage.Database, unlike the load in ProductsToDataTable.
                    pRow.Cells[columnName_InfoPicture].Value                    = GigaTouchGlobal.CurrentPackage.GetPictureThumb(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                    // The old full name is replaced here, after the review lookup above that
                    // needed it.
                    pRow.Cells[columnName_InfoPictureFullname].Value            = GigaTouchGlobal.CurrentPackage.GetPictureFullName(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);

                    // This reset keeps a file index found in the info-picture group from being
                    // reused for the selection-picture group. If GetGroupIndex returns -1 for that
                    // group, indexFile is not assigned again.
                    indexFile = -1;

                    // The selection-picture group is looked up in the same review package.
                    indexGroup = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetGroupIndex(ReviewManager.ReviewGroupType.ProductSelectionPictures);

                    // With no selection-picture group, indexFile stays at the -1 set just above.
                    if (indexGroup != -1)
                    {
                        // Unlike the info picture above, the selection picture entry is looked up
                        // by the new product's picture full name, not by the value in the row.
                        indexFile = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].GetFileIndex(GigaTouchGlobal.CurrentPackage.GetPictureFullName(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId));
                    }
                    // Same update as for the info picture, addressed in the selection-picture
                    // group.
                    if (indexFile != -1)
                    {
                        // This is the same update as for the info picture above, applied to the
                        // selection picture entry.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Name_Original = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId);
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Name_Shown = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId);
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Name_Send = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId);
                        // Saved again depends on whether the picture's location is the repository.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Saved = GigaTouchGlobal.CurrentPackage.GetPictureLocation(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId) == GigaTouchGlobal.MediaLocation.Repository;
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Sent = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Saved;
                        if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Saved)
                        {
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Path_Win_Original = GigaTouchGlobal.CurrentPackage.GetPicturePath(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId);
                        }
                        else
                        {
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[indexGroup].Files[indexFile].Path_Win_Edited = GigaTouchGlobal.CurrentPackage.GetPicturePath(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId);
                        }
                    }

                    // The selection thumbnail and full name are rewritten last, through
                    // CurrentPackage itself.
                    pRow.Cells[columnName_SelectionPicture].Value               = GigaTouchGlobal.CurrentPackage.GetPictureThumb(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                    pRow.Cells[columnName_SelectionPictureFullname].Value       = GigaTouchGlobal.CurrentPackage.GetPictureFullName(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                }
                // Only package rows have price cells, so the price reload is guarded by the mode.
                if (!isDatabaseGT)
                {
                    // Prices are reloaded only when pEditedPrices is set.
                    if (pEditedPrices)
                    {
                        // Each price uses the package list's own first ids, the same arithmetic as
                        // the load.
                        pRow.Cells[columnName_Price1].Value                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices1FirstId);
                        pRow.Cells[columnName_Price2].Value                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices2FirstId);
                        pRow.Cells[columnName_Price3].Value                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices3FirstId);
                        pRow.Cells[columnName_Price4].Value                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices4FirstId);
                        pRow.Cells[columnName_Price5].Value                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices5FirstId);
                        pRow.Cells[columnName_Price6].Value                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices6FirstId);
                        pRow.Cells[columnName_Price7].Value                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices7FirstId);
                        pRow.Cells[columnName_Price8].Value                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices8FirstId);
                        pRow.Cells[columnName_Price9].Value                         = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices9FirstId);
                        pRow.Cells[columnName_Price10].Value                        = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices10FirstId);
                        pRow.Cells[columnName_Price11].Value                        = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices11FirstId);
                        pRow.Cells[columnName_Price12].Value                        = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices12FirstId);
                    }
                }
                // Price lines follow their own flag, separately from prices.
                if (!isDatabaseGT)
                {
                    if (pEditedPriceLines)
                    {
                        // Each price line uses the package list's PriceLinesNFirstId blocks.
                        pRow.Cells[columnName_PriceLine1].Value                     = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines1FirstId);
                        pRow.Cells[columnName_PriceLine2].Value                     = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines2FirstId);
                        pRow.Cells[columnName_PriceLine3].Value                     = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines3FirstId);
                        pRow.Cells[columnName_PriceLine4].Value                     = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines4FirstId);
                        pRow.Cells[columnName_PriceLine5].Value                     = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines5FirstId);
                    }
                }

                // Each call replaces the row's flags with this call's values rather than adding to
                // them.
                pRow.Cells[columnName_EditedSettings].Value                     = modified;
                // The four other flags take exactly the caller's values, including false.
                pRow.Cells[columnName_EditedMessages].Value                     = pEditedMessages;
                pRow.Cells[columnName_EditedPictures].Value                     = pEditedPictures;
                pRow.Cells[columnName_EditedPrices].Value                       = pEditedPrices;
                pRow.Cells[columnName_EditedPriceLines].Value                   = pEditedPriceLines;

                // The status uses the stored product with the same arguments as the load.
                if (isDatabaseGT)
                {
                    prodStatus = pNewProduct.GetStatus(GigaTouchGlobal.LocalDatabase.Database.Categories, true, GigaTouchGlobal.LocalDatabase.Database.Products.ProductCodeIsUnique(pNewProduct.Code), GigaTouchGlobal.LocalDatabase.GetText(pNewProduct.Id + GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions1FirstId));
                }
                else
                {
                    prodStatus = pNewProduct.GetStatus(GigaTouchGlobal.CurrentPackage.Database.Categories, false, GigaTouchGlobal.CurrentPackage.Database.Products.ProductCodeIsUnique(pNewProduct.Code), GigaTouchGlobal.CurrentPackage.Database.GetText(pNewProduct.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions1FirstId));
                }
                // Status and picture are rewritten on every match.
                pRow.Cells[columnName_Status].Value = prodStatus;
                pRow.Cells[columnName_StatusPicture].Value = GigaTouchGlobal.GetDatabaseElementStatusPicture(prodStatus);

                // The row is recolored, and FormatRow's code becomes the result.
                result = this.FormatRow(pRow);
            }

            return result;
        }

        /// <summary>
        /// Creates a full product in the chosen source, appends its row, marks everything edited,
        /// selects it and asks for it to be edited. The grid is ungrouped for the whole operation
        /// and regrouped at the end if it was grouped. If AddFullProduct fails, no row is added and
        /// its code is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddProduct()
        {
            GigaTouchGlobal.RetCodes result             = GigaTouchGlobal.RetCodes.Ok;
            // Set from AddNew and used to fill the new row's cells.
            UltraGridRow row = null;

            // AddFullProduct fills it with the new product's code, which is then used for the
            // lookup, UpdateRow and SelectProduct.
            string                   prodCode           = "";
            // Captured before the ungroup below, so the final regroup restores the view the user
            // had.
            bool                     wasGrouped         = this.grouped;

            // Found by code after AddFullProduct, and it must not be null for the cell assignments
            // below.
            XmlCommon_Product        prod               = null;

            int                      colName            = -1;
            int                      colDesc1           = -1;
            int                      colDesc2           = -1;
            int                      colPicSel          = -1;
            int                      colPicInfo         = -1;
            int                      colPrice1          = -1;
            int                      colPrice2          = -1;
            int                      colPrice3          = -1;
            int                      colPrice4          = -1;
            int                      colPrice5          = -1;
            int                      colPrice6          = -1;
            int                      colPrice7          = -1;
            int                      colPrice8          = -1;
            int                      colPrice9          = -1;
            int                      colPrice10         = -1;
            int                      colPrice11         = -1;
            int                      colPrice12         = -1;
            int                      colPriceLine1      = -1;
            int                      colPriceLine2      = -1;
            int                      colPriceLine3      = -1;
            int                      colPriceLine4      = -1;
            int                      colPriceLine5      = -1;

            // AddFullProduct reports two file names here, which are then taken off the delete
            // list.
            string                   tmpSourceName      = "";
            string                   tmpSourceThumb     = "";

            try
            {
                // Ungrouping first lets AddNew append to the flat band and lets SelectProduct
                // below take its flat-list path.
                Group(false);

                if (isDatabaseGT)
                {
                    // The database call needs no language list or storage paths.
                    result = GigaTouchGlobal.LocalDatabase.Database.AddFullProduct(out prodCode, out tmpSourceName, out tmpSourceThumb);
                }
                else
                {
                    // The package call also gets the package languages and the four MMI storage
                    // paths.
                    result = GigaTouchGlobal.CurrentPackage.Database.AddFullProduct(GigaTouchGlobal.CurrentPackage.Languages, GigaTouchGlobal.CurrentPackage.MMI.FlashPath, GigaTouchGlobal.CurrentPackage.MMI.SDCardPath, GigaTouchGlobal.CurrentPackage.MMI.HddPath, GigaTouchGlobal.CurrentPackage.MMI.UsbPath, out prodCode, out tmpSourceName, out tmpSourceThumb);
                }

                // A failed AddFullProduct skips the row, the selection and RequestEdit, but the
                // regroup and the header refresh below still run.
                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (isDatabaseGT)
                    {
                        // The new product is found by the code AddFullProduct returned.
                        prod = GigaTouchGlobal.LocalDatabase.Database.GetProduct(prodCode);

                        // The col variables hold the first id of each block, and a product's entry
                        // is its Id plus that value. The local database has no prices, so the
                        // price ids stay -1 and are never used there.
                        colName                                         = GigaTouchGlobal.LocalDatabase.Database.Products.NamesFirstId;
                        // Each description has its own block, as in the load.
                        colDesc1                                        = GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions1FirstId;
                        colDesc2                                        = GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions2FirstId;

                        // Both picture blocks are captured for the lookups below.
                        colPicSel                                       = GigaTouchGlobal.LocalDatabase.Database.Products.SelectionPicturesFirstId;
                        colPicInfo                                      = GigaTouchGlobal.LocalDatabase.Database.Products.InfoPicturesFirstId;

                        colPrice1                                       = -1;
                        colPrice2                                       = -1;
                        colPrice3                                       = -1;
                        colPrice4                                       = -1;
                        colPrice5                                       = -1;
                        colPrice6                                       = -1;
                        colPrice7                                       = -1;
                        colPrice8                                       = -1;
                        colPrice9                                       = -1;
                        colPrice10                                      = -1;
                        colPrice11                                      = -1;
                        colPrice12                                      = -1;

                        colPriceLine1                                   = -1;
                        colPriceLine2                                   = -1;
                        colPriceLine3                                   = -1;
                        colPriceLine4                                   = -1;
                        colPriceLine5                                   = -1;

                        // The two files AddFullProduct reported are taken off the list of files to
                        // delete on save.
                        GigaTouchGlobal.LocalDatabase.RemoveFileToDeleteOnSave(tmpSourceName);
                        GigaTouchGlobal.LocalDatabase.RemoveFileToDeleteOnSave(tmpSourceThumb);
                    }
                    else
                    {
                        // The package product is looked up the same way, by the new code.
                        prod = GigaTouchGlobal.CurrentPackage.Database.GetProduct(prodCode);

                        // The same text and picture blocks as in the database branch, read from
                        // the package list.
                        colName                                         = GigaTouchGlobal.CurrentPackage.Database.Products.NamesFirstId;
                        colDesc1                                        = GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions1FirstId;
                        colDesc2                                        = GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions2FirstId;

                        colPicSel                                       = GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId;
                        colPicInfo                                      = GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId;

                        // Package mode captures all twelve price blocks.
                        colPrice1                                       = GigaTouchGlobal.CurrentPackage.Database.Products.Prices1FirstId;
                        colPrice2                                       = GigaTouchGlobal.CurrentPackage.Database.Products.Prices2FirstId;
                        colPrice3                                       = GigaTouchGlobal.CurrentPackage.Database.Products.Prices3FirstId;
                        colPrice4                                       = GigaTouchGlobal.CurrentPackage.Database.Products.Prices4FirstId;
                        colPrice5                                       = GigaTouchGlobal.CurrentPackage.Database.Products.Prices5FirstId;
                        colPrice6                                       = GigaTouchGlobal.CurrentPackage.Database.Products.Prices6FirstId;
                        colPrice7                                       = GigaTouchGlobal.CurrentPackage.Database.Products.Prices7FirstId;
                        colPrice8                                       = GigaTouchGlobal.CurrentPackage.Database.Products.Prices8FirstId;
                        colPrice9                                       = GigaTouchGlobal.CurrentPackage.Database.Products.Prices9FirstId;
                        colPrice10                                      = GigaTouchGlobal.CurrentPackage.Database.Products.Prices10FirstId;
                        colPrice11                                      = GigaTouchGlobal.CurrentPackage.Database.Products.Prices11FirstId;
                        colPrice12                                      = GigaTouchGlobal.CurrentPackage.Database.Products.Prices12FirstId;

                        // Price lines have five blocks of their own.
                        colPriceLine1                                   = GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines1FirstId;
                        colPriceLine2                                   = GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines2FirstId;
                        colPriceLine3                                   = GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines3FirstId;
                        colPriceLine4                                   = GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines4FirstId;
                        colPriceLine5                                   = GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines5FirstId;

                        // The same removal from the package's delete list.
                        GigaTouchGlobal.CurrentPackage.RemoveFileToDeleteOnSave(tmpSourceName);
                        GigaTouchGlobal.CurrentPackage.RemoveFileToDeleteOnSave(tmpSourceThumb);
                    }

                    // AddNew appends a row to band 0. Every cell DataTableToProducts casts is
                    // filled here, so a later save meets no DBNull.
                    row                                                 = this.grdProducts.DisplayLayout.Bands[0].AddNew();
                    // Each cell is filled from the new product, the same fields
                    // ProductsToDataTable writes.
                    row.Cells[columnName_Id].Value                      = prod.Id;
                    row.Cells[columnName_Code].Value                    = prod.Code;
                    row.Cells[columnName_BarCode].Value                 = prod.BarCode;
                    row.Cells[columnName_CreationDateTime].Value        = prod.CreationDateTime;
                    row.Cells[columnName_LastEditDateTime].Value        = prod.LastEditDateTime;
                    row.Cells[columnName_LinksString].Value             = prod.LinkedCodesString;
                    row.Cells[columnName_Obsolete].Value                = prod.Obsolete;
                    // The flag cells must hold values, because a later save casts each of them.
                    row.Cells[columnName_CreatedOnVM].Value             = prod.CreatedOnVM;
                    row.Cells[columnName_ReadOnly].Value                = prod.ReadOnly;

                    if (isDatabaseGT)
                    {
                        // Texts use the captured first ids, the same arithmetic as the load.
                        row.Cells[columnName_Name].Value                = GigaTouchGlobal.LocalDatabase.GetText(prod.Id + colName);
                        row.Cells[columnName_Description1].Value        = GigaTouchGlobal.LocalDatabase.GetText(prod.Id + colDesc1);
                        row.Cells[columnName_Description2].Value        = GigaTouchGlobal.LocalDatabase.GetText(prod.Id + colDesc2);

                        // Pictures use the local database's CurrentLanguageId, as at load time.
                        row.Cells[columnName_SelectionPicture].Value    = GigaTouchGlobal.LocalDatabase.GetPictureThumb(prod.Id + colPicSel, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                        row.Cells[columnName_SelectionPictureFullname].Value = GigaTouchGlobal.LocalDatabase.GetPictureFullName(prod.Id + colPicSel, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                        row.Cells[columnName_InfoPicture].Value         = GigaTouchGlobal.LocalDatabase.GetPictureThumb(prod.Id + colPicInfo, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                        row.Cells[columnName_InfoPictureFullname].Value = GigaTouchGlobal.LocalDatabase.GetPictureFullName(prod.Id + colPicInfo, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                    }
                    else
                    {
                        // Package texts are read through CurrentPackage.Database.
                        row.Cells[columnName_Name].Value                = GigaTouchGlobal.CurrentPackage.Database.GetText(prod.Id + colName);
                        row.Cells[columnName_Description1].Value        = GigaTouchGlobal.CurrentPackage.Database.GetText(prod.Id + colDesc1);
                        row.Cells[columnName_Description2].Value        = GigaTouchGlobal.CurrentPackage.Database.GetText(prod.Id + colDesc2);

                        // Package pictures use the package's CurrentLanguageId.
                        row.Cells[columnName_SelectionPicture].Value    = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(prod.Id + colPicSel, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                        row.Cells[columnName_SelectionPictureFullname].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(prod.Id + colPicSel, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                        row.Cells[columnName_InfoPicture].Value         = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(prod.Id + colPicInfo, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                        row.Cells[columnName_InfoPictureFullname].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(prod.Id + colPicInfo, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                    }

                    if (!isDatabaseGT)
                    {
                        // Price cells are filled from the blocks captured above.
                        row.Cells[columnName_Price1].Value              = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice1);
                        row.Cells[columnName_Price2].Value              = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice2);
                        row.Cells[columnName_Price3].Value              = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice3);
                        row.Cells[columnName_Price4].Value              = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice4);
                        row.Cells[columnName_Price5].Value              = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice5);
                        row.Cells[columnName_Price6].Value              = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice6);
                        row.Cells[columnName_Price7].Value              = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice7);
                        row.Cells[columnName_Price8].Value              = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice8);
                        row.Cells[columnName_Price9].Value              = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice9);
                        row.Cells[columnName_Price10].Value             = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice10);
                        row.Cells[columnName_Price11].Value             = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice11);
                        row.Cells[columnName_Price12].Value             = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(prod.Id + colPrice12);

                        // Price lines are filled from their five blocks.
                        row.Cells[columnName_PriceLine1].Value          = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(prod.Id + colPriceLine1);
                        row.Cells[columnName_PriceLine2].Value          = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(prod.Id + colPriceLine2);
                        row.Cells[columnName_PriceLine3].Value          = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(prod.Id + colPriceLine3);
                        row.Cells[columnName_PriceLine4].Value          = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(prod.Id + colPriceLine4);
                        row.Cells[columnName_PriceLine5].Value          = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(prod.Id + colPriceLine5);
                    }

                    // In package mode, both new pictures are also registered in the review
                    // package, selection picture first.
                    if (result == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The local database has no review package, so this step is skipped there.
                        if (!isDatabaseGT)
                        {
                            // AddFile gets the package's picture definition for the selection
                            // picture and the four package paths.
                            result = GigaTouchGlobal.CurrentPackage.ReviewPackage.AddFile(ReviewManager.ReviewGroupType.ProductSelectionPictures, GigaTouchGlobal.CurrentPackage.Database.GetPictureDefinition(prod.Id + colPicSel), GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.SDCardPath, GigaTouchGlobal.CurrentPackage.HddPath, GigaTouchGlobal.CurrentPackage.UsbPath);
                        }
                    }

                    // The info picture is registered only if the selection picture succeeded.
                    if (result == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (!isDatabaseGT)
                        {
                            // Same call as above, in the info-picture group.
                            result = GigaTouchGlobal.CurrentPackage.ReviewPackage.AddFile(ReviewManager.ReviewGroupType.ProductInfoPictures, GigaTouchGlobal.CurrentPackage.Database.GetPictureDefinition(prod.Id + colPicInfo), GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.SDCardPath, GigaTouchGlobal.CurrentPackage.HddPath, GigaTouchGlobal.CurrentPackage.UsbPath);
                        }
                    }

                    // All five flags are set true, though UpdateRow below overwrites them with its
                    // own comparison and arguments.
                    row.Cells[columnName_EditedSettings].Value          = true;
                    // These four become true again through UpdateRow's arguments.
                    row.Cells[columnName_EditedMessages].Value          = true;
                    row.Cells[columnName_EditedPictures].Value          = true;
                    row.Cells[columnName_EditedPrices].Value            = true;
                    row.Cells[columnName_EditedPriceLines].Value        = true;

                    // UpdateRow below sets EditedSettings from a comparison of BarCode and
                    // Obsolete. Both were just copied from the product, so that flag ends up
                    // false. The editor-wide flag makes sure the next save still marks every
                    // product content type.
                    this.edited = true;
                    // Calling UpdateRow with the same code twice reloads every cell group from the
                    // stored product and computes the row's status and colors.
                    result = this.UpdateRow(prodCode, prodCode, true, true, true, true, true);
                }

                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The product is selected while the grid is still ungrouped, before
                    // RequestEdit is raised with true.
                    result = this.SelectProduct(prodCode);
                }

                if ((result == GigaTouchGlobal.RetCodes.Ok) && (this.RequestEdit != null))
                {
                    // Raised directly, so an exception in a handler goes to this method's catch
                    // and skips the regroup and the header refresh.
                    this.RequestEdit(this, new GigaTouch.GigaTouchEventArgs.RequestEditEventArgs(true));
                }

                if (wasGrouped)
                {
                    // The result of Group(true) is not kept.
                    Group(true);
                }

                // The header is refreshed so the count includes the new product.
                this.UpdateHeader();
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Removes the active row's product from the chosen source and from the grid. It is refused
        /// with NoRowSelected for no row or the filter row, and with CannotRemoveReadonlyItem for
        /// read-only products. pCategoriesEdited reports whether RemoveFullProduct changed
        /// categories. pPromotionsEdited is set only in package mode and stays false for the local
        /// database.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveProduct(bool pSkipQuestion, out bool pCategoriesEdited, out bool pPromotionsEdited)
        {
            GigaTouchGlobal.RetCodes      result                 = GigaTouchGlobal.RetCodes.Ok;
            // Stays None when pSkipQuestion is true, so no cancel is detected.
            DialogResult                  chosenButton           = DialogResult.None;

            // Captured before any ungroup, so the regroup on the removal path restores the user's
            // view.
            bool                          wasGrouped             = this.grouped;

            // Read from the active row after ungrouping.
            int                           prodId                 = -1;

            // RemoveFullProduct fills these lists. A null list skips its review loop.
            List<string>                  picturesSelFilesToDelete = null;
            List<string>                  picturesInfoFilesToDelete = null;

            // Set before the try, so every refusal returns both flags false.
            pCategoriesEdited = false;
            pPromotionsEdited = false;

            try
            {
                // Removal uses the grid's ActiveRow, not lastSelectedRow.
                if (this.grdProducts.ActiveRow != null)
                {
                    if (this.grdProducts.ActiveRow.IsFilterRow == false)
                    {
                        // A DBNull ReadOnly cell makes this cast throw, and the exception is
                        // logged.
                        if ((bool)this.grdProducts.ActiveRow.Cells[columnName_ReadOnly].Value == false)
                        {
                            // pSkipQuestion true goes straight to the removal.
                            if (!pSkipQuestion)
                            {
                                // The popup's own code is kept, and Yes with Ok proceeds to the
                                // removal.
                                result = GigaTouch.GTGlobal.PopupManager.ShowQuestionPopup(this.ParentForm, GigaTouch.Localization.LocalizationManager.GetString("AskRemoveProduct") + "?", GigaTouchGlobal.PopupButtons.YesNo, out chosenButton);

                                // Only an explicit No cancels. If the popup itself fails, its code
                                // stays in result and also stops the removal.
                                if (chosenButton == DialogResult.No)
                                {
                                    result = GigaTouchGlobal.RetCodes.OperationCancelled;
                                }
                            }

                            // Reached after Yes, or at once when the question is skipped.
                            if (result == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // The grid is ungrouped before the row is read and deleted, and
                                // regrouped afterwards only on this path.
                                Group(false);

                                // The Id is read after ungrouping, from the active row.
                                prodId = (int)this.grdProducts.ActiveRow.Cells[columnName_Id].Value;

                                if (isDatabaseGT)
                                {
                                    // The product is removed from the database first. Its picture
                                    // files are then only queued for deletion on save, and in
                                    // package mode also taken out of the review package.
                                    result = GigaTouchGlobal.LocalDatabase.Database.RemoveFullProduct(prodId, out picturesSelFilesToDelete, out picturesInfoFilesToDelete, out pCategoriesEdited);
                                    if (result == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // Selection picture files are queued first, then info
                                        // picture files, each only if the step before succeeded.
                                        result = GigaTouchGlobal.LocalDatabase.AddFileToDeleteOnSave(picturesSelFilesToDelete);
                                    }
                                    if (result == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        result = GigaTouchGlobal.LocalDatabase.AddFileToDeleteOnSave(picturesInfoFilesToDelete);
                                    }
                                }
                                else
                                {
                                    // Package mode also reports whether promotions changed.
                                    result = GigaTouchGlobal.CurrentPackage.Database.RemoveFullProduct(prodId, out picturesSelFilesToDelete, out picturesInfoFilesToDelete, out pCategoriesEdited, out pPromotionsEdited);
                                    if (result == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // The package's delete list gets the same two file lists.
                                        result = GigaTouchGlobal.CurrentPackage.AddFileToDeleteOnSave(picturesSelFilesToDelete);
                                    }
                                    if (result == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        result = GigaTouchGlobal.CurrentPackage.AddFileToDeleteOnSave(picturesInfoFilesToDelete);
                                    }
                                    // Review entries are removed only after both file lists were
                                    // queued.
                                    if ((result == GigaTouchGlobal.RetCodes.Ok) && (picturesSelFilesToDelete != null))
                                    {
                                        for (int i = 0; i < picturesSelFilesToDelete.Count; i++)
                                        {
                                            // Each selection picture file is taken out of its
                                            // review group, and the first failure stops the loop
                                            // with its code.
                                            result = GigaTouchGlobal.CurrentPackage.ReviewPackage.RemoveFile(ReviewManager.ReviewGroupType.ProductSelectionPictures, picturesSelFilesToDelete[i]);
                                            if (result != GigaTouchGlobal.RetCodes.Ok)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    if ((result == GigaTouchGlobal.RetCodes.Ok) && (picturesInfoFilesToDelete != null))
                                    {
                                        for (int i = 0; i < picturesInfoFilesToDelete.Count; i++)
                                        {
                                            // Info picture files are removed from their own review
                                            // group the same way.
                                            result = GigaTouchGlobal.CurrentPackage.ReviewPackage.RemoveFile(ReviewManager.ReviewGroupType.ProductInfoPictures, picturesInfoFilesToDelete[i]);
                                            if (result != GigaTouchGlobal.RetCodes.Ok)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }

                                // This is set whatever the result, because a failure after a
                                // successful RemoveFullProduct leaves the database already
                                // changed.
                                this.edited = true;

                                // Until this succeeds the row stays in the grid even though the
                                // stored product may already be gone.
                                if (result == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The grid row is deleted only when every step succeeded. The
                                    // false argument skips the grid's own delete prompt.
                                    this.grdProducts.ActiveRow.Delete(false);
                                }

                                if (wasGrouped)
                                {
                                    // Regrouping happens whatever the removal's result.
                                    Group(true);
                                }
                            }
                        }
                        else
                        {
                            // Read-only products are refused before any question is asked.
                            result = GigaTouchGlobal.RetCodes.CannotRemoveReadonlyItem;
                        }
                    }
                    else
                    {
                        result = GigaTouchGlobal.RetCodes.NoRowSelected;
                    }
                }
                else
                {
                    result = GigaTouchGlobal.RetCodes.NoRowSelected;
                }

                // The header is refreshed on every path, refusals included.
                this.UpdateHeader();
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Activates the row with the given code, or the first row for an empty code. With no match
        /// the selection is unchanged and result is Ok. With duplicate codes the first matching row
        /// wins.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectProduct(string pCode)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            // Set when a match is found in grouped view, so all three loops end.
            bool endForGroup                = false;
            
            try
            {
                // An empty code takes the else branch. A null code goes into the search and
                // matches no row.
                if (pCode != "")
                {
                    // In grouped view the search walks each top-level row's child bands rather
                    // than the top-level rows themselves.
                    if (this.grouped)
                    {
                        for (int i = 0; i < this.grdProducts.Rows.Count; i++)
                        {
                            if (this.grdProducts.Rows[i].ChildBands != null)
                            {
                                for (int ii = 0; ii < this.grdProducts.Rows[i].ChildBands.Count; ii++)
                                {
                                    for (int j = 0; j < this.grdProducts.Rows[i].ChildBands[ii].Rows.Count; j++)
                                    {
                                        // DBNull codes are skipped before the cast.
                                        if (this.grdProducts.Rows[i].ChildBands[ii].Rows[j].Cells[columnName_Code].Value != DBNull.Value)
                                        {
                                            if ((string)this.grdProducts.Rows[i].ChildBands[ii].Rows[j].Cells[columnName_Code].Value == pCode)
                                            {
                                                // The same clear-then-set sequence as the flat
                                                // branch below.
                                                this.lastSelectedRow = null;
                                                this.grdProducts.ActiveRow = null;
                                                this.lastSelectedRow = this.grdProducts.Rows[i].ChildBands[ii].Rows[j];
                                                this.grdProducts.ActiveRow = this.grdProducts.Rows[i].ChildBands[ii].Rows[j];
                                                
                                                endForGroup = true;
                                                break;
                                            }
                                        }
                                    }     
                                    // Ends the child-band loop once a match is found.
                                    if (endForGroup)
                                    {
                                        break;
                                    }
                                }
                            }
                            // Ends the top-level loop too.
                            if (endForGroup)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // The flat view searches only the top-level rows.
                        for (int i = 0; i < this.grdProducts.Rows.Count; i++)
                        {
                            // DBNull codes are skipped, as in the grouped search.
                            if (this.grdProducts.Rows[i].Cells[columnName_Code].Value != DBNull.Value)
                            {
                                if ((string)this.grdProducts.Rows[i].Cells[columnName_Code].Value == pCode)
                                {
                                    // Both are cleared first, so the assignment is a change even
                                    // when this row was already active; lastSelectedRow is also
                                    // set directly.
                                    this.lastSelectedRow = null;
                                    this.grdProducts.ActiveRow = null;
                                    this.lastSelectedRow = this.grdProducts.Rows[i];
                                    this.grdProducts.ActiveRow = this.grdProducts.Rows[i];
                                    
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An empty grid leaves the selection as it was.
                    if (this.grdProducts.Rows.Count > 0)
                    {
                        this.lastSelectedRow = null;
                        this.grdProducts.ActiveRow = null;
                        // For an empty code the first row is selected, with the same
                        // clear-then-set sequence.
                        this.lastSelectedRow = this.grdProducts.Rows[0];
                        this.grdProducts.ActiveRow = this.grdProducts.Rows[0];
                    }
                }
            }
            catch(Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// Asks the owner to edit the double-clicked product, passing false where AddProduct passes
        /// true.
        /// </summary>
        private void grdProducts_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            // messages is always null when the switch runs, so the default branch always builds
            // the two standard lines.
            List<string> messages = null;
            try 
            {
                // RequestEdit is raised directly, not through OnRequestEdit, so an exception in a
                // handler lands in the catch below and is reported through the popup.
                if (this.RequestEdit != null)
                {
                    this.RequestEdit(this, new GigaTouch.GigaTouchEventArgs.RequestEditEventArgs(false));
                }
            }
            catch (Exception err)
            {
                // Only a handler exception changes result here, to the code WriteException
                // returns.
                result = GigaTouchGlobal.WriteException(err);
            }
            
            // These codes need no message: success, user decisions, or failures already shown or
            // traced. Any other code shows a popup with the problem and solution text for that
            // code, and the result is then marked FailButMessageAlreadyShown.
            switch (result)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                case GigaTouchGlobal.RetCodes.Allow:
                case GigaTouchGlobal.RetCodes.Deny:
                case GigaTouchGlobal.RetCodes.SaveUnnecessary:
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                case GigaTouchGlobal.RetCodes.FailButTraced:
                    break;

                default:
                    // This test always passes here, since messages is still null.
                    if ((messages == null) || (messages.Count == 0))
                    {
                        if (messages == null)
                        {
                            messages = new List<string>();
                        }

                        // The problem line comes from RetCodesToString, the solution line from
                        // RetCodesToSolution and ends with a newline.
                        messages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(result));
                        messages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(result) + System.Environment.NewLine);
                    }

                    // The popup is titled with the localized cmdName_EditProduct text.
                    result = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, GigaTouch.Localization.LocalizationManager.GetString("cmdName_EditProduct"), messages, true);
                    // The popup's own code is replaced right away.
                    result = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    messages = null;
                    break;
            }
        }
        
        /// <summary>
        /// Recomputes all row statuses and colors from the stored data, then the header. The header
        /// is skipped if a row fails.
        /// </summary>
        public GigaTouchGlobal.RetCodes RecheckStatus()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // UpdateRowElements also refreshes Ids and links, not only the statuses.
                result = UpdateRowElements();

                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The header is read from the stored lists, so it reflects the same data as
                    // the rows.
                    result = this.UpdateHeader();
                }
            }
            catch (Exception err)
            {
                result = GigaTouchGlobal.WriteException(err);
            }

            return result;
        }

        /// <summary>
        /// components owns the tooltip manager. The grid and panels are disposed through the
        /// Controls collection by base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs in every case, after the components.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The header is added after the grid, so it is docked first, takes the
        /// top 30 pixels, and the grid fills the rest. In the header, the title, status and fill
        /// panels dock left in that order: the title is 250 wide and the status panel 260, so the
        /// fill panel starts at 510.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(editorProducts));
            this.grdProducts = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.grpHeader = new Infragistics.Win.Misc.UltraPanel();
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpStatus = new Infragistics.Win.Misc.UltraPanel();
            this.lblStatusTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblStatusValue = new Infragistics.Win.Misc.UltraLabel();
            this.grpFill = new Infragistics.Win.Misc.UltraPanel();
            this.lblFillValue = new Infragistics.Win.Misc.UltraLabel();
            this.picFill = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblFillTitle = new Infragistics.Win.Misc.UltraLabel();
            this.picStatus = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.grdProducts)).BeginInit();
            this.grpHeader.ClientArea.SuspendLayout();
            this.grpHeader.SuspendLayout();
            this.grpStatus.ClientArea.SuspendLayout();
            this.grpStatus.SuspendLayout();
            this.grpFill.ClientArea.SuspendLayout();
            this.grpFill.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdProducts
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdProducts.DisplayLayout.Appearance = appearance1;
            this.grdProducts.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdProducts.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdProducts.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdProducts.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdProducts.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdProducts.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdProducts.DisplayLayout.MaxColScrollRegions = 1;
            this.grdProducts.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdProducts.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdProducts.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdProducts.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdProducts.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdProducts.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdProducts.DisplayLayout.Override.CellAppearance = appearance8;
            this.grdProducts.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdProducts.DisplayLayout.Override.CellPadding = 0;
            this.grdProducts.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.RowAndCell;
            appearance9.BackColor = System.Drawing.Color.SteelBlue;
            appearance9.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop37;
            appearance9.ForeColor = System.Drawing.Color.Snow;
            this.grdProducts.DisplayLayout.Override.FilterRowAppearance = appearance9;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.grdProducts.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.grdProducts.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.grdProducts.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdProducts.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.grdProducts.DisplayLayout.Override.RowAppearance = appearance12;
            this.grdProducts.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdProducts.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.FilterRow;
            this.grdProducts.DisplayLayout.Override.SpecialRowSeparatorHeight = 5;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdProducts.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.grdProducts.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdProducts.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdProducts.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdProducts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdProducts.Location = new System.Drawing.Point(0, 30);
            this.grdProducts.Name = "grdProducts";
            this.grdProducts.Size = new System.Drawing.Size(640, 450);
            this.grdProducts.TabIndex = 0;
            this.grdProducts.Text = "ultraGrid1";
            this.grdProducts.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdProducts_InitializeLayout);
            this.grdProducts.AfterRowActivate += new System.EventHandler(this.grdProducts_AfterRowActivate);
            this.grdProducts.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grdProducts_DoubleClickRow);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // grpHeader
            // 
            this.grpHeader.ClientArea.Controls.Add(this.grpFill);
            this.grpHeader.ClientArea.Controls.Add(this.grpStatus);
            this.grpHeader.ClientArea.Controls.Add(this.lblTitle);
            this.grpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpHeader.Location = new System.Drawing.Point(0, 0);
            this.grpHeader.Name = "grpHeader";
            this.grpHeader.Size = new System.Drawing.Size(640, 30);
            this.grpHeader.TabIndex = 2;
            // 
            // lblTitle
            // 
            appearance14.FontData.BoldAsString = "True";
            appearance14.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance14.TextHAlignAsString = "Left";
            appearance14.TextVAlignAsString = "Middle";
            this.lblTitle.Appearance = appearance14;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(250, 30);
            this.lblTitle.TabIndex = 14;
            this.lblTitle.Text = "Package's product database";
            this.lblTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpStatus
            // 
            this.grpStatus.ClientArea.Controls.Add(this.lblStatusValue);
            this.grpStatus.ClientArea.Controls.Add(this.picStatus);
            this.grpStatus.ClientArea.Controls.Add(this.lblStatusTitle);
            this.grpStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpStatus.Location = new System.Drawing.Point(250, 0);
            this.grpStatus.Name = "grpStatus";
            this.grpStatus.Size = new System.Drawing.Size(260, 30);
            this.grpStatus.TabIndex = 16;
            // 
            // lblStatusTitle
            // 
            appearance15.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance15.TextHAlignAsString = "Right";
            appearance15.TextVAlignAsString = "Middle";
            this.lblStatusTitle.Appearance = appearance15;
            this.lblStatusTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStatusTitle.Location = new System.Drawing.Point(0, 0);
            this.lblStatusTitle.Name = "lblStatusTitle";
            this.lblStatusTitle.Size = new System.Drawing.Size(120, 30);
            this.lblStatusTitle.TabIndex = 16;
            this.lblStatusTitle.Text = "Status:";
            this.lblStatusTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblStatusValue
            // 
            appearance16.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance16.TextHAlignAsString = "Left";
            appearance16.TextVAlignAsString = "Middle";
            this.lblStatusValue.Appearance = appearance16;
            this.lblStatusValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatusValue.Location = new System.Drawing.Point(120, 0);
            this.lblStatusValue.Name = "lblStatusValue";
            this.lblStatusValue.Size = new System.Drawing.Size(110, 30);
            this.lblStatusValue.TabIndex = 17;
            this.lblStatusValue.Text = "Available";
            this.lblStatusValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpFill
            // 
            this.grpFill.ClientArea.Controls.Add(this.lblFillValue);
            this.grpFill.ClientArea.Controls.Add(this.picFill);
            this.grpFill.ClientArea.Controls.Add(this.lblFillTitle);
            this.grpFill.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpFill.Location = new System.Drawing.Point(510, 0);
            this.grpFill.Name = "grpFill";
            this.grpFill.Size = new System.Drawing.Size(260, 30);
            this.grpFill.TabIndex = 17;
            // 
            // lblFillValue
            // 
            appearance17.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance17.TextHAlignAsString = "Left";
            appearance17.TextVAlignAsString = "Middle";
            this.lblFillValue.Appearance = appearance17;
            this.lblFillValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFillValue.Location = new System.Drawing.Point(120, 0);
            this.lblFillValue.Name = "lblFillValue";
            this.lblFillValue.Size = new System.Drawing.Size(110, 30);
            this.lblFillValue.TabIndex = 17;
            this.lblFillValue.Text = "10/200";
            this.lblFillValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // picFill
            // 
            this.picFill.BorderShadowColor = System.Drawing.Color.Empty;
            this.picFill.Dock = System.Windows.Forms.DockStyle.Right;
            this.picFill.Location = new System.Drawing.Point(230, 0);
            this.picFill.Name = "picFill";
            this.picFill.Size = new System.Drawing.Size(30, 30);
            this.picFill.TabIndex = 18;
            // 
            // lblFillTitle
            // 
            appearance18.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance18.TextHAlignAsString = "Right";
            appearance18.TextVAlignAsString = "Middle";
            this.lblFillTitle.Appearance = appearance18;
            this.lblFillTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblFillTitle.Location = new System.Drawing.Point(0, 0);
            this.lblFillTitle.Name = "lblFillTitle";
            this.lblFillTitle.Size = new System.Drawing.Size(120, 30);
            this.lblFillTitle.TabIndex = 16;
            this.lblFillTitle.Text = "Content:";
            this.lblFillTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // picStatus
            // 
            this.picStatus.BorderShadowColor = System.Drawing.Color.Empty;
            this.picStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.picStatus.Image = resources.GetObject("picStatus.Image");
            this.picStatus.Location = new System.Drawing.Point(230, 0);
            this.picStatus.Name = "picStatus";
            this.picStatus.Size = new System.Drawing.Size(30, 30);
            this.picStatus.TabIndex = 18;
            // 
            // editorProducts
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Lavender;
            this.Controls.Add(this.grdProducts);
            this.Controls.Add(this.grpHeader);
            this.Name = "editorProducts";
            ((System.ComponentModel.ISupportInitialize)(this.grdProducts)).EndInit();
            this.grpHeader.ClientArea.ResumeLayout(false);
            this.grpHeader.ResumeLayout(false);
            this.grpStatus.ClientArea.ResumeLayout(false);
            this.grpStatus.ResumeLayout(false);
            this.grpFill.ClientArea.ResumeLayout(false);
            this.grpFill.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
