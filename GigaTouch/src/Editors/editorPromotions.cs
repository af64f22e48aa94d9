/*
 * Shows the current package's promotions in an Infragistics grid and writes grid changes back into
 * the package database. PromotionsToDataTable turns each non-default promotion into a DataTable
 * row. Init binds that table, and FormatGrid sets captions, visibility, widths and row colors.
 * After a promotion changes in the database, the Update methods refresh the matching rows and set
 * per-row edit flags as they go. On save, DataTableToPromotions flattens any grouping and reads
 * the rows into a new collection with the default promotion put back first, and
 * SavePromotionsToDatabase sorts that collection and hands it to the package. These paths share
 * the grouped flag, lastSelectedRow, the six column show flags and the panel edited flag, and Init
 * has to run before the others because it binds the data they read.
 */
using GigaTouch.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using GigaTouch.ReviewPanel;
using GigaTouch.XmlConversion.Promotions;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.Editors
{
    /// <summary>
    /// Panel that lists the package's promotions in grdPromotions, fed by a DataTable whose columns
    /// are named by the constants below. It reads from and writes back to
    /// GigaTouchGlobal.CurrentPackage.Database. Edits are tracked per row by the Edited columns and
    /// for the whole panel by edited.
    /// </summary>
    public class editorPromotions : editorGeneric
    {
        /// <summary>
        /// These keys name both the DataTable columns and the grid columns, and they also serve as
        /// localization keys for the headers.
        /// </summary>
        private const string columnName_Id = "Id";
        /// <summary>
        /// Code is the key that the Update methods and SelectPromotion use to find a row, while
        /// SetDefaultLanguageId, GetSelectedId and the right-click lookup work with the Id column
        /// instead.
        /// </summary>
        private const string columnName_Code = "Code";
        /// <summary>
        /// Enabled, PriceVisible and ReadOnly are bool columns. Group sorts and groups by Enabled,
        /// and RemovePromotion checks ReadOnly before it deletes anything.
        /// </summary>
        private const string columnName_Enabled = "Enabled";
        private const string columnName_PriceVisible = "PriceVisible";
        private const string columnName_ReadOnly = "ReadOnly";

        /// <summary>
        /// Name holds the promotion's text from the shared text table and is display only, because
        /// DataTableToPromotions never reads it back. StartDate and EndDate are read back on save.
        /// </summary>
        private const string columnName_Name = "Name";
        private const string columnName_StartDate = "StartDate";
        private const string columnName_EndDate = "EndDate";

        /// <summary>
        /// Picture holds an Image thumbnail and PictureFullname holds a string. FormatGrid can make
        /// only the thumbnail visible.
        /// </summary>
        private const string columnName_Picture = "Picture";
        private const string columnName_PictureFullname = "PictureFullname";

        /// <summary>
        /// The three name columns are strings and the three Id columns are ints. FormatGrid can
        /// show the names but never the ids.
        /// </summary>
        private const string columnName_TimeBandA = "TimeBandA";
        private const string columnName_TimeBandB = "TimeBandB";
        private const string columnName_TimeBandC = "TimeBandC";
        private const string columnName_TimeBandAId = "TimeBandAId";
        private const string columnName_TimeBandBId = "TimeBandBId";
        private const string columnName_TimeBandCId = "TimeBandCId";

        /// <summary>
        /// There are twelve decimal price columns. AddPromotion fills them, and UpdateRow refreshes
        /// them when prices were edited. They are never copied into the promotion on save.
        /// </summary>
        private const string columnName_Price1 = "Price1";
        private const string columnName_Price2 = "Price2";
        private const string columnName_Price3 = "Price3";
        private const string columnName_Price4 = "Price4";
        private const string columnName_Price5 = "Price5";
        private const string columnName_Price6 = "Price6";
        private const string columnName_Price7 = "Price7";
        private const string columnName_Price8 = "Price8";
        private const string columnName_Price9 = "Price9";
        private const string columnName_Price10 = "Price10";
        private const string columnName_Price11 = "Price11";
        private const string columnName_Price12 = "Price12";

        /// <summary>
        /// Five int price line columns, handled like the prices but refreshed under their own edit
        /// flag.
        /// </summary>
        private const string columnName_PriceLine1 = "PriceLine1";
        private const string columnName_PriceLine2 = "PriceLine2";
        private const string columnName_PriceLine3 = "PriceLine3";
        private const string columnName_PriceLine4 = "PriceLine4";
        private const string columnName_PriceLine5 = "PriceLine5";

        /// <summary>
        /// Elements holds the promotion's ElementsString. UpdateRowElements and UpdateRow compare
        /// it with the database and mark the row's settings as edited when the two differ.
        /// </summary>
        private const string columnName_Elements = "Elements";

        /// <summary>
        /// Unlike the other column names these two are public. FormatGrid gives both columns the
        /// DateTime style.
        /// </summary>
        public const string columnName_CreationDateTime = "CreationDateTime";
        public const string columnName_LastEditDateTime = "LastEditDateTime";

        /// <summary>
        /// Each edit kind has its own hidden bool column. SetEdited(row) writes all six at once.
        /// UpdateRow ORs its arguments into them, so a flag stays set once set, until
        /// SetEdited(false) runs or the table is rebuilt.
        /// </summary>
        private const string columnName_EditedSettings = "EditedSettings";
        private const string columnName_EditedMessages = "EditedMessages";
        private const string columnName_EditedPictures = "EditedPictures";
        private const string columnName_EditedTimeBands = "EditedTimeBands";
        private const string columnName_EditedPrices = "EditedPrices";
        private const string columnName_EditedPriceLines = "EditedPriceLines";

        /// <summary>
        /// Status holds the DatabaseElementStatus value that FormatRow reads to pick row colors.
        /// StatusPicture holds the matching image and is the column that is actually shown.
        /// </summary>
        private const string columnName_Status = "Status";
        private const string columnName_StatusPicture = "StatusPicture";

        /// <summary>
        /// Mirrors the last Group call. The grid starts in OutlookGroupBy view while this is still
        /// false.
        /// </summary>
        private bool grouped = false;
        /// <summary>
        /// DataTableToPromotions and the add and remove paths read this to decide whether they must
        /// flatten the grid before working on rows.
        /// </summary>
        public bool Grouped { get { return grouped; } }

        /// <summary>
        /// Set by AfterRowActivate and SelectPromotion and read by the selection getters.
        /// </summary>
        private UltraGridRow lastSelectedRow = null;

        /// <summary>
        /// Column group visibility, loaded from the user configuration in Init and saved back by
        /// the ShowColumns methods.
        /// </summary>
        private bool showColumns_Flags = false;
        private bool showColumns_Pictures = false;
        private bool showColumns_TimeBands = false;
        private bool showColumns_Prices = false;
        private bool showColumns_Elements = false;
        private bool showColumns_DateTimes = false;

        /// <summary>
        /// Set by add and remove, and makes the next read-back mark both promotion content types as
        /// edited.
        /// </summary>
        private bool edited = false;
        /// <summary>
        /// Exposes only the panel flag; the per-row flags live in the grid cells and are read
        /// there.
        /// </summary>
        public bool Edited { get { return edited; } }

        /// <summary>
        /// Each FormatGrid call replaces this with a new instance, so the field only ever holds the
        /// latest one.
        /// </summary>
        private UltraToolTipContextHelperForGrid ultraToolTipContextHelperForGrid = null;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Bound to the DataTable built by PromotionsToDataTable. Clear disposes it while this
        /// field keeps pointing at it.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid grdPromotions;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.Misc.UltraPanel grpHeader;
        private Infragistics.Win.Misc.UltraPanel grpFill;
        private Infragistics.Win.Misc.UltraLabel lblFillValue;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picFill;
        private Infragistics.Win.Misc.UltraLabel lblFillTitle;
        private Infragistics.Win.Misc.UltraPanel grpStatus;
        private Infragistics.Win.Misc.UltraLabel lblStatusValue;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picStatus;
        private Infragistics.Win.Misc.UltraLabel lblStatusTitle;
        private Infragistics.Win.Misc.UltraLabel lblTitle;

        /// <summary>
        /// Only builds the controls and wires the three grid event handlers. No data, column choice
        /// or header text is loaded until Init runs.
        /// </summary>
        public editorPromotions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the column choices from the user configuration before building the table, because
        /// FormatGrid reads them. Without a package database the grid gets no data source. The
        /// header is updated whatever the earlier steps returned. Exceptions are logged, and the
        /// returned code then keeps its last value.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init()
        {
            // Stays Ok when no package or promotions collection is loaded. The grid is then bound
            // with a null data source and formatted anyway.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Stays null unless PromotionsToDataTable runs, and that is the value given to the
            // grid when nothing is loaded.
            DataTable gridDataTable = null;
            try
            {
                // The codes returned by InitMessages and InitColors are not kept, so a failure in
                // either one is only logged and loading goes on.
                InitMessages();
                InitColors();

                showColumns_Flags = Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_flags;
                showColumns_Pictures = Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_pictures;
                // One flag covers both the twelve price columns and the five price line columns,
                // as FormatGrid shows.
                showColumns_Prices = Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_prices;
                showColumns_Elements = Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_elements;
                showColumns_TimeBands = Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_timebands;
                showColumns_DateTimes = Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_datetimes;

                if (GigaTouchGlobal.CurrentPackage != null && GigaTouchGlobal.CurrentPackage.Database != null && GigaTouchGlobal.CurrentPackage.Database.Promotions != null)
                {
                    // When this fails, dt may already hold the columns and some rows, but the
                    // check below keeps the grid from being bound to it.
                    retCode = PromotionsToDataTable(GigaTouchGlobal.CurrentPackage.Database.Promotions, out gridDataTable);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Assigning DataSource raises InitializeLayout, and its handler locks every
                    // cell against editing. That happens before FormatGrid sets captions and
                    // visibility.
                    this.grdPromotions.DataSource = gridDataTable;

                    // FormatGrid always returns Ok, because its code comes only from FormatRow,
                    // which never returns anything else. The filter row is therefore activated
                    // whenever binding went through.
                    retCode = FormatGrid();
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Activates the filter row once the grid is formatted; lastSelectedRow can
                        // therefore point at it.
                        this.grdPromotions.Rows.FilterRow.Activate();
                    }
                }
                // Its return code is ignored, so what Init reports depends only on loading and
                // formatting, not on the header refresh.
                UpdateHeader();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Public, so the three header labels can be refreshed on their own. An exception comes
        /// back as the code WriteException returns, and the labels it had not reached keep their
        /// earlier text.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitMessages()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // If this lookup throws, the title keeps the designer text and the two labels
                // below are not updated either.
                this.lblTitle.Text = LocalizationManager.GetString("PackagePromotionEditorTitle");
                // The Status column key doubles as the localization key for this label.
                this.lblStatusTitle.Text = LocalizationManager.GetString(columnName_Status) + ":";
                // A colon is appended in code, as for the status title above.
                this.lblFillTitle.Text = LocalizationManager.GetString("FillCount") + ":";
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Applies the shared look from GigaTouchGlobal to the header labels and pictures. The
        /// controls are passed by ref, so the helpers can adjust or replace each field directly.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitColors()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The header background uses the second standard background color, the same one
                // the default case in FormatRow uses for BackColor2.
                this.grpHeader.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                GigaTouchGlobal.StandardizeLabel(ref this.lblTitle);
                // Alignment is set after the standardize call, so it overrides any alignment that
                // call applied. The two value labels get the same treatment below.
                this.lblTitle.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                GigaTouchGlobal.StandardizeLabel(ref this.lblStatusTitle);
                GigaTouchGlobal.StandardizeLabel(ref this.lblStatusValue);
                this.lblStatusValue.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                GigaTouchGlobal.StandardizePictureBox(ref this.picStatus);
                GigaTouchGlobal.StandardizeLabel(ref this.lblFillTitle);
                GigaTouchGlobal.StandardizeLabel(ref this.lblFillValue);
                this.lblFillValue.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                GigaTouchGlobal.StandardizePictureBox(ref this.picFill);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Shows the worst status over all promotions and the fill count. There are no null checks,
        /// so without a loaded package the exception is logged and the labels keep their previous
        /// text.
        /// </summary>
        private GigaTouchGlobal.RetCodes UpdateHeader()
        {
            // Returns Ok or the code from WriteException. Init, UpdateRow, AddPromotion and
            // RemovePromotion ignore the result, while RecheckStatus passes it on to its caller.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Only used when the call below succeeds; if it throws, the labels are never touched.
            GigaTouchGlobal.DatabaseElementStatus status = GigaTouchGlobal.DatabaseElementStatus.Available;
            int count = 0;
            int countMax = 0;

            try
            {
                // The promotions collection computes the worst status itself, using the package's
                // products and categories.
                status = GigaTouchGlobal.CurrentPackage.Database.Promotions.GetWorstStatus(GigaTouchGlobal.CurrentPackage.Database.Products, GigaTouchGlobal.CurrentPackage.Database.Categories);
                // The grid never shows the default promotion, so one is taken off the total and
                // off the maximum. Example: 11 stored promotions with a MaxCount of 201 show as
                // "10/200".
                count = GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions.Count - 1;
                countMax = GigaTouchGlobal.CurrentPackage.Database.Promotions.MaxCount - 1;
                // The enum name is used directly as the localization key for the status text.
                this.lblStatusValue.Text = LocalizationManager.GetString(status.ToString());
                this.picStatus.Image = GigaTouchGlobal.GetDatabaseElementStatusPicture(status);
                this.lblFillValue.Text = count + "/" + countMax.ToString();
                // The fill picture is chosen from the same two numbers shown in the label, so
                // label and picture always describe the same count.
                this.picFill.Image = GigaTouchGlobal.GetDatabaseFillPicture(count, countMax);

            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Builds the grid table from the promotions collection. The column types set here are the
        /// ones the casts in DataTableToPromotions, FormatRow and the Update methods expect. An
        /// exception is logged and its code returned, and dt then holds the columns and whatever
        /// rows were added before it.
        /// </summary>
        public GigaTouchGlobal.RetCodes PromotionsToDataTable(XmlPromotions_Promotions pPromotions, out DataTable dt)
        {
            // Returns Ok or the code WriteException gives for an exception; there is no other
            // failure path.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow dr = null;
            List<DataColumn> columns = null;
            GigaTouchGlobal.DatabaseElementStatus status = GigaTouchGlobal.DatabaseElementStatus.Available;

            // dt is created before the try, so the caller receives a table even after an
            // exception, and Init's check on the code decides whether it is used.
            dt = new DataTable();

            try
            {
                // The columns are gathered in a list and added in one AddRange call. Their order
                // here becomes the DataTable's column order.
                columns = new List<DataColumn>();
                // Id is an int so that the (int) unboxing casts in the getters, the save path and
                // the right-click lookup match the stored type. Any other type here would make
                // those casts throw.
                columns.Add(new DataColumn(columnName_Id, typeof(int)));
                columns.Add(new DataColumn(columnName_Code, typeof(string)));
                columns.Add(new DataColumn(columnName_Name, typeof(string)));
                // StartDate and EndDate are DateTime, which UpdateRow compares directly with the
                // stored promotion's values and DataTableToPromotions unboxes on save.
                columns.Add(new DataColumn(columnName_StartDate, typeof(DateTime)));
                columns.Add(new DataColumn(columnName_EndDate, typeof(DateTime)));

                // Picture holds the thumbnail image. PictureFullname holds the name that UpdateRow
                // uses to find the review entry.
                columns.Add(new DataColumn(columnName_Picture, typeof(Image)));
                columns.Add(new DataColumn(columnName_PictureFullname, typeof(string)));

                // Prices are decimal while the price lines below are int. Each comes from its own
                // database lookup keyed by Id.
                columns.Add(new DataColumn(columnName_Price1, typeof(decimal)));
                columns.Add(new DataColumn(columnName_Price2, typeof(decimal)));
                columns.Add(new DataColumn(columnName_Price3, typeof(decimal)));
                columns.Add(new DataColumn(columnName_Price4, typeof(decimal)));
                columns.Add(new DataColumn(columnName_Price5, typeof(decimal)));
                columns.Add(new DataColumn(columnName_Price6, typeof(decimal)));
                columns.Add(new DataColumn(columnName_Price7, typeof(decimal)));
                columns.Add(new DataColumn(columnName_Price8, typeof(decimal)));
                columns.Add(new DataColumn(columnName_Price9, typeof(decimal)));
                columns.Add(new DataColumn(columnName_Price10, typeof(decimal)));
                columns.Add(new DataColumn(columnName_Price11, typeof(decimal)));
                columns.Add(new DataColumn(columnName_Price12, typeof(decimal)));

                columns.Add(new DataColumn(columnName_PriceLine1, typeof(int)));
                columns.Add(new DataColumn(columnName_PriceLine2, typeof(int)));
                columns.Add(new DataColumn(columnName_PriceLine3, typeof(int)));
                columns.Add(new DataColumn(columnName_PriceLine4, typeof(int)));
                columns.Add(new DataColumn(columnName_PriceLine5, typeof(int)));

                // The visible time band columns are strings so they can hold localized names. The
                // int Id columns just below carry the values that are saved.
                columns.Add(new DataColumn(columnName_TimeBandA, typeof(string)));
                columns.Add(new DataColumn(columnName_TimeBandB, typeof(string)));
                columns.Add(new DataColumn(columnName_TimeBandC, typeof(string)));
                columns.Add(new DataColumn(columnName_TimeBandAId, typeof(int)));
                columns.Add(new DataColumn(columnName_TimeBandBId, typeof(int)));
                columns.Add(new DataColumn(columnName_TimeBandCId, typeof(int)));

                columns.Add(new DataColumn(columnName_CreationDateTime, typeof(DateTime)));
                columns.Add(new DataColumn(columnName_LastEditDateTime, typeof(DateTime)));

                columns.Add(new DataColumn(columnName_Elements, typeof(string)));

                // These bool columns are unboxed with (bool) on save and in UpdateRow, so they
                // must hold nothing but bool or DBNull.
                columns.Add(new DataColumn(columnName_Enabled, typeof(bool)));
                columns.Add(new DataColumn(columnName_PriceVisible, typeof(bool)));
                columns.Add(new DataColumn(columnName_ReadOnly, typeof(bool)));

                // All six edit flags are bool, and every row built in this method starts with each
                // of them false.
                columns.Add(new DataColumn(columnName_EditedSettings, typeof(bool)));
                columns.Add(new DataColumn(columnName_EditedMessages, typeof(bool)));
                columns.Add(new DataColumn(columnName_EditedPictures, typeof(bool)));
                columns.Add(new DataColumn(columnName_EditedPrices, typeof(bool)));
                columns.Add(new DataColumn(columnName_EditedPriceLines, typeof(bool)));
                columns.Add(new DataColumn(columnName_EditedTimeBands, typeof(bool)));

                // Status is typed as the enum itself, so FormatRow can unbox it without any
                // conversion step.
                columns.Add(new DataColumn(columnName_Status, typeof(GigaTouchGlobal.DatabaseElementStatus)));
                columns.Add(new DataColumn(columnName_StatusPicture, typeof(Image)));

                dt.Columns.AddRange(columns.ToArray());
                columns = null;

                // A null collection gives an empty table that still has every column.
                if (pPromotions != null)
                {
                    // Rows follow the order of the promotions collection. Header clicks or
                    // grouping can later change the order the grid shows without changing the
                    // table.
                    foreach (XmlPromotions_Promotion promotion in pPromotions.Promotions)
                    {
                        // The default promotion is left out of the grid. DataTableToPromotions
                        // puts it back at index 0 when saving, and UpdateHeader takes one off both
                        // counts for it.
                        if (promotion.Id != pPromotions.DefaultPromotion.Id)
                        {
                            // NewRow only creates a detached row with this table's schema. It
                            // joins the table when Rows.Add runs after every cell is filled, so a
                            // lookup that throws drops this row while the rows added before it
                            // stay.
                            dr = dt.NewRow();
                            dr[columnName_Id] = promotion.Id;
                            dr[columnName_Code] = promotion.Code;

                            dr[columnName_Enabled] = promotion.Enabled;
                            dr[columnName_PriceVisible] = promotion.PriceVisible;
                            dr[columnName_ReadOnly] = promotion.ReadOnly;

                            // Both timestamps are copied as they are. On save they are read back
                            // unchanged unless UpdateRow has replaced them with the stored values.
                            dr[columnName_CreationDateTime] = promotion.CreationDateTime;
                            dr[columnName_LastEditDateTime] = promotion.LastEditDateTime;

                            // ElementsString is the promotion's element list in string form.
                            // UpdateRowElements later compares it with the database.
                            dr[columnName_Elements] = promotion.ElementsString;

                            dr[columnName_StartDate] = promotion.StartDate;
                            dr[columnName_EndDate] = promotion.EndDate;

                            // Texts, pictures, prices and price lines live in shared tables and
                            // are found by adding the promotion Id to the first id of their block.
                            // Example: Id 4 with a NamesFirstId of 3000 reads text 3004. Pictures
                            // are also looked up for the current language.
                            dr[columnName_Name] = GigaTouchGlobal.CurrentPackage.Database.GetText(promotion.Id + pPromotions.NamesFirstId);

                            // Example: with a PicturesFirstId of 2000, promotion Id 4 reads
                            // picture 2004 in the current language, and the full name on the next
                            // line uses the same key.
                            dr[columnName_Picture] = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(promotion.Id + pPromotions.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                            dr[columnName_PictureFullname] = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(promotion.Id + pPromotions.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);

                            // Each of the twelve prices has its own first id. Example: Id 4 with a
                            // Prices1FirstId of 5000 reads price 5004 into Price1, and Price2 adds
                            // Prices2FirstId the same way.
                            dr[columnName_Price1] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices1FirstId);
                            dr[columnName_Price2] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices2FirstId);
                            dr[columnName_Price3] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices3FirstId);
                            dr[columnName_Price4] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices4FirstId);
                            dr[columnName_Price5] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices5FirstId);
                            dr[columnName_Price6] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices6FirstId);
                            dr[columnName_Price7] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices7FirstId);
                            dr[columnName_Price8] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices8FirstId);
                            dr[columnName_Price9] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices9FirstId);
                            dr[columnName_Price10] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices10FirstId);
                            dr[columnName_Price11] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices11FirstId);
                            dr[columnName_Price12] = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(promotion.Id + pPromotions.Prices12FirstId);

                            // The five price lines use their own first ids and are read the same
                            // way as prices, but as int values.
                            dr[columnName_PriceLine1] = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(promotion.Id + pPromotions.PriceLines1FirstId);
                            dr[columnName_PriceLine2] = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(promotion.Id + pPromotions.PriceLines2FirstId);
                            dr[columnName_PriceLine3] = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(promotion.Id + pPromotions.PriceLines3FirstId);
                            dr[columnName_PriceLine4] = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(promotion.Id + pPromotions.PriceLines4FirstId);
                            dr[columnName_PriceLine5] = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(promotion.Id + pPromotions.PriceLines5FirstId);

                            // Time band ids go to hidden columns for saving. The visible columns
                            // hold only the localized names, which SetDefaultLanguageId and
                            // UpdateRowTimebands rebuild.
                            dr[columnName_TimeBandAId] = promotion.TimeBandA;
                            dr[columnName_TimeBandBId] = promotion.TimeBandB;
                            dr[columnName_TimeBandCId] = promotion.TimeBandC;
                            // The localized names are looked up from the same promotion fields
                            // just stored in the Id columns, so both column sets describe the same
                            // bands.
                            dr[columnName_TimeBandA] = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandA);
                            dr[columnName_TimeBandB] = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandB);
                            dr[columnName_TimeBandC] = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandC);

                            // Rows start unedited; AddPromotion, UpdateRow and UpdateRowElements
                            // set the flags, and saving reads them.
                            dr[columnName_EditedSettings] = false;
                            dr[columnName_EditedMessages] = false;
                            dr[columnName_EditedPictures] = false;
                            dr[columnName_EditedPrices] = false;
                            dr[columnName_EditedPriceLines] = false;
                            dr[columnName_EditedTimeBands] = false;

                            // The status also takes into account whether this code is unique among
                            // the package's promotions, so it depends on the other promotions and
                            // not only on this one.
                            status = promotion.GetStatus(GigaTouchGlobal.CurrentPackage.Database.Products, GigaTouchGlobal.CurrentPackage.Database.Categories, GigaTouchGlobal.CurrentPackage.Database.Promotions.PromotionCodeIsUnique(promotion.Code));

                            dr[columnName_Status] = status;
                            dr[columnName_StatusPicture] = GigaTouchGlobal.GetDatabaseElementStatusPicture(status);

                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error code is returned while dt keeps the columns and the rows added so far.
                // Init then leaves the grid unbound.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Builds a new promotions collection from the grid rows and marks the package content
        /// types that were edited. pPromotions stays null when the grid has no data source or an
        /// exception occurs.
        /// </summary>
        private GigaTouchGlobal.RetCodes DataTableToPromotions(out XmlPromotions_Promotions pPromotions)
        {
            // Starts as SaveUnnecessary and is set to Ok by the steps below, for example by the
            // panel edited flag or by any row's edit flag. SavePromotionsToDatabase writes to the
            // package only on Ok, so an untouched, ungrouped grid produces no write.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.SaveUnnecessary;
            // Reused for each grid row; the loop creates a fresh instance every time.
            XmlPromotions_Promotion promotion = null;
            bool groupedToSet = false;
            // Stays null unless the read-back loop runs. A null list after the try means
            // pPromotions is never built.
            List<XmlPromotions_Promotion> serializablePromotions = null;
            // Assigned before the try so the out parameter is set on every path, including
            // exceptions.
            pPromotions = null;

            try
            {
                // A value still being typed lives in the editor, not in the cell. Ending edit mode
                // with the change applied puts it into the cell before the rows are read.
                if (this.grdPromotions.ActiveCell != null && this.grdPromotions.ActiveCell.IsInEditMode)
                {
                    this.grdPromotions.ActiveCell.EditorResolved.ExitEditMode(true, true);
                }

                // While grouped, the top level of grdPromotions.Rows holds group rows rather than
                // promotion rows. The grid is therefore flattened before the loop below reads
                // cells row by row, and groupedToSet remembers the state so it can be put back at
                // the end.
                groupedToSet = grouped;
                // The property and the field hold the same value, and groupedToSet has already
                // captured it for the regroup at the end.
                if (Grouped)
                {
                    // A successful ungroup sets retCode to Ok here, before any edit flag is read.
                    // For a grouped grid the read-back therefore returns Ok even when nothing was
                    // edited, and the caller goes on to sort and store.
                    retCode = Group(false);
                }
                // Ok comes from a successful ungroup and SaveUnnecessary from not being grouped;
                // any other code skips the read-back.
                if (retCode == GigaTouchGlobal.RetCodes.Ok || retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary)
                {
                    // Without a data source nothing is read. serializablePromotions and
                    // pPromotions stay null, and the code from the ungroup step, SaveUnnecessary
                    // or Ok, is returned.
                    if (this.grdPromotions.DataSource != null)
                    {
                        if (edited)
                        {
                            // A removed promotion has no row left to carry edit flags. The panel
                            // flag, set by add and remove, therefore marks both content types at
                            // once.
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PromotionSettings);
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PromotionPicture);

                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }

                        // The list is created only inside this branch, so whether it exists is
                        // what the check after the loop relies on.
                        serializablePromotions = new List<XmlPromotions_Promotion>();
                        // After the ungroup above, the top-level rows here are promotion rows, and
                        // each one becomes one promotion.
                        foreach (UltraGridRow gridRow in this.grdPromotions.Rows)
                        {
                            // A fresh promotion is built for each row. Any field not set below
                            // keeps whatever the parameterless constructor gives it.
                            promotion = new XmlPromotions_Promotion();
                            // These casts throw on DBNull, so every row must carry values in these
                            // columns; AddPromotion fills each of them for a new row. Only fields
                            // kept on the promotion itself are read back. Names, pictures, prices
                            // and price lines are looked up in the package database by Id-based
                            // keys and are not copied from the grid.
                            promotion.Id = (int)gridRow.Cells[columnName_Id].Value;
                            promotion.Code = (string)gridRow.Cells[columnName_Code].Value;
                            promotion.Enabled = (bool)gridRow.Cells[columnName_Enabled].Value;
                            promotion.PriceVisible = (bool)gridRow.Cells[columnName_PriceVisible].Value;
                            promotion.StartDate = (DateTime)gridRow.Cells[columnName_StartDate].Value;
                            promotion.EndDate = (DateTime)gridRow.Cells[columnName_EndDate].Value;
                            promotion.CreationDateTime = (DateTime)gridRow.Cells[columnName_CreationDateTime].Value;
                            promotion.LastEditDateTime = (DateTime)gridRow.Cells[columnName_LastEditDateTime].Value;
                            promotion.ElementsString = (string)gridRow.Cells[columnName_Elements].Value;
                            promotion.ReadOnly = (bool)gridRow.Cells[columnName_ReadOnly].Value;

                            // Time bands are saved from the hidden int Id columns. The visible
                            // localized names are never read back.
                            promotion.TimeBandA = (int)gridRow.Cells[columnName_TimeBandAId].Value;
                            promotion.TimeBandB = (int)gridRow.Cells[columnName_TimeBandBId].Value;
                            promotion.TimeBandC = (int)gridRow.Cells[columnName_TimeBandCId].Value;

                            // Every edit kind except pictures marks the settings content, and
                            // pictures mark their own content type. A row with no flag set adds
                            // nothing here.
                            if ((bool)gridRow.Cells[columnName_EditedSettings].Value ||
                                (bool)gridRow.Cells[columnName_EditedMessages].Value ||
                                (bool)gridRow.Cells[columnName_EditedTimeBands].Value ||
                                (bool)gridRow.Cells[columnName_EditedPrices].Value ||
                                (bool)gridRow.Cells[columnName_EditedPriceLines].Value)
                            {
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PromotionSettings);
                                retCode = GigaTouchGlobal.RetCodes.Ok;
                            }
                            if ((bool)gridRow.Cells[columnName_EditedPictures].Value)
                            {
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PromotionPicture);
                                retCode = GigaTouchGlobal.RetCodes.Ok;
                            }

                            // Every row is added whether it was edited or not, so the new
                            // collection holds all grid rows plus the default promotion.
                            serializablePromotions.Add(promotion);
                        }
                    }
                }
                // Reached even when the ungroup failed, but then the list is null and nothing is
                // built.
                if (serializablePromotions != null)
                {
                    // Starts from a copy of the package's current collection; only its promotion
                    // list is then replaced with the grid rows.
                    pPromotions = new XmlPromotions_Promotions(GigaTouchGlobal.CurrentPackage.Database.Promotions);
                    // The default promotion is never shown in the grid, so it is copied back in at
                    // index 0, ahead of the grid rows. The copy is taken before Clear empties the
                    // list.
                    serializablePromotions.Insert(0, new XmlPromotions_Promotion(pPromotions.DefaultPromotion));

                    // Clear and AddRange replace the contents of the new collection's list. The
                    // package's current collection is not changed here; SavePromotionsToDatabase
                    // stores the result later.
                    pPromotions.Promotions.Clear();
                    pPromotions.Promotions.AddRange(serializablePromotions);
                }
            }
            catch (Exception ex)
            {
                // The logged code is returned, and groupedToSet is still acted on below.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // This runs outside the try, so the grouping is put back even when reading the rows
            // threw.
            if (groupedToSet)
            {
                // Group's return code is not kept, so a failed regroup does not change what this
                // method returns.
                Group(true);
            }
            return retCode;
        }

        /// <summary>
        /// Reads the grid back, sorts the result and replaces the package's promotions with it,
        /// then resyncs the rows. Nothing is stored unless the read-back returned Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePromotionsToDatabase()
        {
            // Overwritten straight away by the read-back code.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            XmlPromotions_Promotions serializablePromotions = null;

            try
            {
                // Any code other than Ok, SaveUnnecessary included, skips sorting and storing and
                // is returned to the caller as it is.
                retCode = DataTableToPromotions(out serializablePromotions);
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Sorting and storing run only after a successful read-back. SaveUnnecessary
                    // or a failure leaves the package database untouched.
                    retCode = serializablePromotions.Sort();
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // InitMarker is set on the sorted collection before the package's collection
                    // is built from it.
                    serializablePromotions.InitMarker = 1;
                    // The package receives a new collection built from the sorted one.
                    GigaTouchGlobal.CurrentPackage.Database.Promotions = new XmlPromotions_Promotions(serializablePromotions);
                    // Each row's Id is re-read from the database by its Code, so the grid follows
                    // any Id the sort assigned. Elements, status and row colors are refreshed
                    // along the way.
                    UpdateRowElements();
                    // ActiveRow is cleared first so row 0 is activated afresh even if it was
                    // already the active row.
                    this.grdPromotions.ActiveRow = null;
                    if (this.grdPromotions.Rows.Count > 0)
                    {
                        // With grouping on, the grid has been regrouped by the read-back, and
                        // Rows[0] is then the first group row rather than a promotion row.
                        this.grdPromotions.ActiveRow = this.grdPromotions.Rows[0];
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike most methods here, the logged code is not assigned. The caller receives
                // the code of the last step that completed.
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Handler for the grid's InitializeLayout event. The returned code is dropped because the
        /// event gives it nowhere to go.
        /// </summary>
        private void grdPromotions_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                InitializeGridLayout();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs on the grid's InitializeLayout, which fires when a data source is set.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitializeGridLayout()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Writes a fixed marker to the trace listeners each time the layout is
                // initialized.
                Trace.Write("Initialize");
                // Every column, visible or hidden, is made non-editable. Edits go out through the
                // RequestEdit event and come back through UpdateRow.
                retCode = GigaTouchGlobal.StandardizeGrid(ref this.grdPromotions, true);

                // Every band is covered, child bands included, and not only band 0.
                for (int i = 0; i < this.grdPromotions.DisplayLayout.Bands.Count; i++)
                {
                    for (int j = 0; j < this.grdPromotions.DisplayLayout.Bands[i].Columns.Count; j++)
                    {
                        // NoEdit still lets a cell be activated and selected, so rows can be
                        // activated and double-clicked, but it blocks typing into the cell.
                        this.grdPromotions.DisplayLayout.Bands[i].Columns[j].CellActivation = Activation.NoEdit;
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Applies captions, column visibility, widths and row colors from the current show flags.
        /// Runs after loading and after each column toggle.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatGrid()
        {
            // Always returns Ok. Its code comes only from FormatRow, which never returns anything
            // else, and its catch does not assign retCode.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Captions are set for every band, while the visibility and width settings below
                // touch band 0 only.
                for (int i = 0; i < this.grdPromotions.DisplayLayout.Bands.Count; i++)
                {
                    for (int j = 0; j < this.grdPromotions.DisplayLayout.Bands[i].Columns.Count; j++)
                    {
                        // Column keys double as localization keys, so renaming a column constant
                        // also changes which header text is looked up.
                        this.grdPromotions.DisplayLayout.Bands[i].Columns[j].Header.Caption = LocalizationManager.GetString(this.grdPromotions.DisplayLayout.Bands[i].Columns[j].Key);
                    }
                }



                // Id, ReadOnly, PictureFullname, the time band ids, the edit flags and Status are
                // always hidden because they carry data for saving, lookups and row colors. Code,
                // Name, the two dates and the status picture are always shown, and the rest
                // follows the user's column choices.
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = true;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Code].Hidden = false;
                // Enabled and PriceVisible share the flags switch.
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Enabled].Hidden = !showColumns_Flags;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceVisible].Hidden = !showColumns_Flags;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Hidden = true;

                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_StartDate].Hidden = false;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EndDate].Hidden = false;

                // Only the thumbnail follows the pictures switch; its full name column stays
                // hidden.
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Picture].Hidden = !showColumns_Pictures;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PictureFullname].Hidden = true;

                // All twelve prices and the five price lines below follow the single prices
                // switch.
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price1].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price2].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price3].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price4].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price5].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price6].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price7].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price8].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price9].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price10].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price11].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price12].Hidden = !showColumns_Prices;

                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceLine1].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceLine2].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceLine3].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceLine4].Hidden = !showColumns_Prices;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceLine5].Hidden = !showColumns_Prices;

                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandAId].Hidden = true;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandBId].Hidden = true;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandCId].Hidden = true;
                // The names follow the time bands switch, while the id columns above stay hidden.
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandA].Hidden = !showColumns_TimeBands;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandB].Hidden = !showColumns_TimeBands;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandC].Hidden = !showColumns_TimeBands;

                // The creation and last-edit columns share the datetimes switch.
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_CreationDateTime].Hidden = !showColumns_DateTimes;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_LastEditDateTime].Hidden = !showColumns_DateTimes;

                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Elements].Hidden = !showColumns_Elements;

                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedSettings].Hidden = true;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedMessages].Hidden = true;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedPictures].Hidden = true;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedPrices].Hidden = true;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedPriceLines].Hidden = true;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedTimeBands].Hidden = true;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Status].Hidden = true;
                // The picture is the visible form of the hidden Status value.
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_StatusPicture].Hidden = false;



                // Always-hidden helper columns get a width of 0.
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Code].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Enabled].Width = 30;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceVisible].Width = 30;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Width = 0;

                // Name and Elements get the widest columns, at 150 and 160.
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 150;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_StartDate].Width = 50;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EndDate].Width = 50;

                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Picture].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PictureFullname].Width = 0;

                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price1].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price2].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price3].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price4].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price5].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price6].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price7].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price8].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price9].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price10].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price11].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Price12].Width = 40;

                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceLine1].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceLine2].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceLine3].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceLine4].Width = 40;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_PriceLine5].Width = 40;

                // The widths of 0 here belong to columns that are hidden unconditionally above.
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandAId].Width = 0;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandBId].Width = 0;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandCId].Width = 0;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandA].Width = 80;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandB].Width = 80;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_TimeBandC].Width = 80;

                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_CreationDateTime].Width = 70;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_LastEditDateTime].Width = 70;

                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Elements].Width = 160;

                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedSettings].Width = 0;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedMessages].Width = 0;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedPictures].Width = 0;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedPrices].Width = 0;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedPriceLines].Width = 0;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_EditedTimeBands].Width = 0;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Status].Width = 0;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_StatusPicture].Width = 30;

                // Row colors are reapplied on every call, and the loop stops at the first row that
                // fails.
                for (int i = 0; i < this.grdPromotions.Rows.Count; i++)
                {
                    // FormatRow returns Ok in every case, so this break is never taken and every
                    // row is recolored. A row that throws is only logged inside FormatRow.
                    retCode = FormatRow(this.grdPromotions.Rows[i]);
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }

                // These two columns show date and time.
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_CreationDateTime].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;
                this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_LastEditDateTime].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;

                // A new tooltip helper is attached to the grid on each call.
                ultraToolTipContextHelperForGrid = new UltraToolTipContextHelperForGrid(this.grdPromotions, this.ultraToolTipManager1);
            }
            catch (Exception ex)
            {
                // retCode is not reassigned here, so an exception during formatting still returns
                // Ok.
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Colors a row from its Status cell; a null row is ignored.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatRow(UltraGridRow pRow)
        {
            // Never reassigned, so FormatRow returns Ok in every case, including after a logged
            // exception.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Only used after the cast below succeeds.
            GigaTouchGlobal.DatabaseElementStatus status = GigaTouchGlobal.DatabaseElementStatus.Available;

            try
            {
                // A null row is skipped and still counts as success.
                if (pRow != null)
                {
                    // A Status cell holding DBNull makes this cast throw. The exception is logged
                    // and the row keeps its previous colors.
                    status = (GigaTouchGlobal.DatabaseElementStatus)pRow.Cells[columnName_Status].Value;
                    // Every inactive reason shares one color set, and likewise warnings and
                    // errors. Available and any value not listed here fall to the standard colors.
                    switch (status)
                    {
                        // Example: a promotion whose status is Inactive_Promotion_NotEnabled falls
                        // into this group and gets the inactive color set.
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Product_Obsolete:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Product_ReadOnly:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Category_NotVisible:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Category_ReadOnly:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Promotion_NotEnabled:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Promotion_ReadOnly:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive_Promotion_NoTimeBands:
                        case GigaTouchGlobal.DatabaseElementStatus.Inactive:
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Inactive_Available;
                            // In every branch the border colors reuse the background colors of the
                            // same set.
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                            break;
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Product_NoLinks:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Product_OnlyDefaultLinks:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Category_NoLinks:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Category_OnlyDefaultLinks:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Promotion_NoElements:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning_Promotion_OnlyDefaultElements:
                        case GigaTouchGlobal.DatabaseElementStatus.Warning:
                            // Warnings about products, categories and promotions share one color
                            // set.
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Warning_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                            break;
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
                        case GigaTouchGlobal.DatabaseElementStatus.Error:
                            // Every error status listed here, the planogram one included, shares
                            // one color set.
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Error_Available;
                            break;
                        default:
                            // Available and every status not listed above land here.
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack1_Standard_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Marks an edited cell only by its gradient style, leaving the colors FormatRow set on the
        /// row as they are. A null cell is ignored.
        /// </summary>
        private void SetCellBackColor(UltraGridCell cell, bool cellIsEdited)
        {
            // The cell's own appearance is changed, so the setting is not overwritten when
            // FormatRow rewrites the row appearance.
            if (cell != null)
            {
                if (cellIsEdited)
                {
                    // Vertical draws the cell background as a top-to-bottom gradient between
                    // BackColor and BackColor2.
                    cell.Appearance.BackGradientStyle = GradientStyle.Vertical;
                }
                else
                {
                    // Default lets the cell take its gradient style from the row and layout
                    // appearances.
                    cell.Appearance.BackGradientStyle = GradientStyle.Default;
                }
            }
        }

        /// <summary>
        /// Rewrites the language-dependent cells (name, picture and time band texts) from the
        /// package database for the current language. Rows are visited at the top level and then
        /// through their child bands, and the walk stops at the first failure.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetDefaultLanguageId()
        {
            // Returns Ok, the code of the first row that failed, or the code of an exception that
            // escaped.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Each top-level row is handled before the rows in its child bands.
                foreach (UltraGridRow gridRow in this.grdPromotions.Rows)
                {
                    retCode = SetDefaultLanguageId(gridRow);
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                    if (gridRow.ChildBands != null)
                    {
                        foreach (UltraGridChildBand childBand in gridRow.ChildBands)
                        {
                            foreach (UltraGridRow gridChildRow in childBand.Rows)
                            {
                                // Child rows go through the same single-row method as top-level
                                // rows.
                                retCode = SetDefaultLanguageId(gridChildRow);
                                if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    // The break above leaves only the innermost loop; this check also stops the
                    // walk over the top-level rows.
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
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

        /// <summary>
        /// Matches the row by its Id cell and rewrites only the language-dependent cells. Prices,
        /// price lines, settings and edit flags are left alone.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetDefaultLanguageId(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            XmlPromotions_Promotion promotion = null;
            int idToFind = -1;

            try
            {
                if (pRow != null)
                {
                    // The row is matched by Id here, while the Update methods match by Code. A row
                    // whose Id is not in the database is left as it is.
                    idToFind = (int)pRow.Cells[columnName_Id].Value;
                    // A null result skips the row without any error.
                    promotion = GigaTouchGlobal.CurrentPackage.Database.GetPromotion(idToFind);
                    if (promotion != null)
                    {
                        pRow.Cells[columnName_Name].Value = GigaTouchGlobal.CurrentPackage.Database.GetText(promotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.NamesFirstId);
                        // Pictures are read through the package database with the current
                        // language, the same way PromotionsToDataTable reads them.
                        pRow.Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(promotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                        pRow.Cells[columnName_PictureFullname].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(promotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                        // Only the localized name cells are written; the id cells keep their
                        // values.
                        pRow.Cells[columnName_TimeBandA].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandA);
                        pRow.Cells[columnName_TimeBandB].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandB);
                        pRow.Cells[columnName_TimeBandC].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandC);
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Sets the panel flag and every row's edit flags to the same value. With false, a
        /// following DataTableToPromotions finds nothing marked by these flags.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pValue)
        {
            // Returns Ok, the code of the first row that failed, or an exception's code.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // The panel flag is set before any row, so it keeps the new value even when a row
                // fails afterwards.
                edited = pValue;
                foreach (UltraGridRow gridRow in this.grdPromotions.Rows)
                {
                    // Each row gets all six flags set to pValue through the single-row method.
                    retCode = SetEdited(gridRow, pValue);
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                    if (gridRow.ChildBands != null)
                    {
                        foreach (UltraGridChildBand childBand in gridRow.ChildBands)
                        {
                            foreach (UltraGridRow gridChildRow in childBand.Rows)
                            {
                                retCode = SetEdited(gridChildRow, pValue);
                                if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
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

        /// <summary>
        /// pRow must not be null; a null row throws and is reported through the returned code.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(UltraGridRow pRow, bool pValue)
        {
            // Cells are written one after another. An exception part way through leaves the
            // earlier flags changed and the later ones untouched.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                pRow.Cells[columnName_EditedSettings].Value = pValue;
                pRow.Cells[columnName_EditedMessages].Value = pValue;
                pRow.Cells[columnName_EditedPictures].Value = pValue;
                pRow.Cells[columnName_EditedPrices].Value = pValue;
                pRow.Cells[columnName_EditedPriceLines].Value = pValue;
                pRow.Cells[columnName_EditedTimeBands].Value = pValue;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Does nothing; the grid is docked to fill and the header is docked to the top.
        /// </summary>
        public override void AdaptToNewSize()
        {
        }

        /// <summary>
        /// Grouping is by the Enabled column in descending order, so enabled promotions come first.
        /// The OutlookGroupBy view is what lets the group rows appear.
        /// </summary>
        public GigaTouchGlobal.RetCodes Group(bool stateToSet)
        {
            // Starts as Fail and becomes Ok only when the chosen branch completes. An exception
            // keeps Fail.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                if (stateToSet)
                {
                    // The group-by column added next produces group rows only in the
                    // OutlookGroupBy view.
                    this.grdPromotions.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
                    // The two true arguments ask for descending order and for grouping by this
                    // column. Because true sorts above false in descending order, enabled
                    // promotions form the first group.
                    this.grdPromotions.DisplayLayout.Bands[0].SortedColumns.Add(this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Enabled], true, true);
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
                else
                {
                    // Ungrouping removes only the Enabled column. The view returns to Horizontal
                    // only when no other column remains in SortedColumns, which header clicks can
                    // also fill because HeaderClickAction is SortMulti.
                    if (this.grdPromotions.DisplayLayout.Bands[0].SortedColumns.Contains(this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Enabled]))
                    {
                        // Removing the column from SortedColumns also ends grouping by it.
                        this.grdPromotions.DisplayLayout.Bands[0].SortedColumns.Remove(this.grdPromotions.DisplayLayout.Bands[0].Columns[columnName_Enabled]);
                    }
                    if (this.grdPromotions.DisplayLayout.Bands[0].SortedColumns.Count == 0)
                    {
                        // Horizontal shows plain flat rows.
                        this.grdPromotions.DisplayLayout.ViewStyleBand = ViewStyleBand.Horizontal;
                    }
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
                // grouped changes only after the grid calls above succeeded. On an exception it
                // keeps its old value and Fail is returned.
                grouped = stateToSet;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Stores the choice in the user configuration, overwriting the saved file, and rebuilds
        /// the whole column layout through FormatGrid. The configuration is saved before the grid
        /// is reformatted.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_Flags(bool stateToSet)
        {
            // Stays Fail if anything before FormatGrid throws. Otherwise it takes FormatGrid's
            // code, which is Ok.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                // The field is set first because FormatGrid reads it.
                showColumns_Flags = stateToSet;
                Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_flags = stateToSet;
                // Save runs on every toggle, and its result is not checked.
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                retCode = FormatGrid();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Same pattern as ShowColumns_Flags, for the picture column.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_Pictures(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                showColumns_Pictures = stateToSet;
                Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_pictures = stateToSet;
                // If Save throws, the field and the configuration property already hold the new
                // value, but FormatGrid is skipped. The grid then keeps its old columns until the
                // next FormatGrid call.
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                retCode = FormatGrid();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Same pattern as ShowColumns_Flags, for the twelve price and five price line columns,
        /// which share one flag.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_Prices(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                showColumns_Prices = stateToSet;
                Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_prices = stateToSet;
                // As in the other toggles, a throwing Save leaves the switch changed but the grid
                // unformatted.
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                retCode = FormatGrid();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Same pattern as ShowColumns_Flags, for the three time band name columns; the id columns
        /// stay hidden.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_TimeBands(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                showColumns_TimeBands = stateToSet;
                Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_timebands = stateToSet;
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                retCode = FormatGrid();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Same pattern as ShowColumns_Flags, for the Elements column.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_Elements(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                showColumns_Elements = stateToSet;
                Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_elements = stateToSet;
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                retCode = FormatGrid();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Same pattern as ShowColumns_Flags, for the creation and last edit columns.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_DateTimes(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            try
            {
                showColumns_DateTimes = stateToSet;
                Program.UserConfig.VisualizedDatabaseColumns.Prom_pack_datetimes = stateToSet;
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                retCode = FormatGrid();
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Keeps the row for the selection getters, which read it instead of ActiveRow.
        /// </summary>
        private void grdPromotions_AfterRowActivate(object sender, EventArgs e)
        {
            // The filter row can become active as well, so lastSelectedRow may point at it. The
            // getters check IsFilterRow for that case.
            try
            {
                // ActiveRow can be null here, which clears the stored selection.
                lastSelectedRow = this.grdPromotions.ActiveRow;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// pClickedPoint is in screen coordinates, and PointToClient turns it into grid
        /// coordinates. pResult stays -1 when the point falls on no promotion row, for example on a
        /// header or an empty area.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetEditorRightClickedRow(Point pClickedPoint, out int pResult)
        {
            // Returns Ok unless an exception is logged; a miss shows only as -1 in pResult.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            Point locationInGrid;
            UIElement element = null;
            RowUIElement rowUIElement = null;
            pResult = -1;

            try
            {
                // The screen point is copied into a new Point and converted into the grid's client
                // coordinates.
                locationInGrid = this.grdPromotions.PointToClient(new Point(pClickedPoint.X, pClickedPoint.Y));

                // MouseUtilities works with the WPF System.Windows.Point, so the screen point is
                // first converted into that type.
                System.Windows.Point locationPoint = new System.Windows.Point(pClickedPoint.X, pClickedPoint.Y);
                System.Windows.Point correctedLocationPoint = GigaTouch.Editors.ScreenPreviewer.MouseUtilities.CorrectGetPosition(locationPoint);
                // The corrected point is added as an offset to the client point. Example: a client
                // point of (100, 40) and a corrected point of (3, -2) give a lookup at (103, 38).
                element = this.grdPromotions.DisplayLayout.UIElement.ElementFromPoint(new Point(locationInGrid.X + (int)correctedLocationPoint.X, locationInGrid.Y + (int)correctedLocationPoint.Y));

                rowUIElement = null;
                if (element != null)
                {
                    // The element under the point is usually a cell or text inside the row, so
                    // parents are walked up until a RowUIElement or the top is reached.
                    while ((element.GetType() != typeof(RowUIElement)) && element.Parent != null)
                    {
                        element = element.Parent;
                    }
                    // The types are compared exactly, so an element of a class derived from
                    // RowUIElement is not taken as a row.
                    if (element.GetType() == typeof(RowUIElement))
                    {
                        rowUIElement = (RowUIElement)element;
                        // A row without cells is skipped, and pResult stays -1.
                        if (rowUIElement.Row != null && rowUIElement.Row.Cells.Count > 0)
                        {
                            // The row's Id cell is returned, not its position. A DBNull Id throws,
                            // and the logged code comes back.
                            pResult = (int)rowUIElement.Row.Cells[columnName_Id].Value;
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

        public GigaTouchGlobal.RetCodes GetSelectedId(out int pId)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            pId = -1;

            try
            {
                // Uses lastSelectedRow, kept by AfterRowActivate and SelectPromotion, not the
                // grid's ActiveRow. pId stays -1 on every failure.
                if (lastSelectedRow != null)
                {
                    // The filter row can be the active row, since Init activates it, and no
                    // promotion stands behind it, so it counts as no selection.
                    if (!lastSelectedRow.IsFilterRow)
                    {
                        // The unboxing cast needs the cell to hold an int. DBNull throws, and the
                        // logged code is returned with pId still -1.
                        pId = (int)lastSelectedRow.Cells[columnName_Id].Value;
                    }
                    else
                    {
                        retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                    }
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        public GigaTouchGlobal.RetCodes GetSelectedCode(out string pCode)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Here the empty string is the no-result value, where GetSelectedId uses -1.
            pCode = "";

            try
            {
                // Same rule as GetSelectedId; pCode stays empty on every failure.
                if (lastSelectedRow != null)
                {
                    if (!lastSelectedRow.IsFilterRow)
                    {
                        // A DBNull Code makes this cast throw, and the exception is logged and
                        // returned.
                        pCode = (string)lastSelectedRow.Cells[columnName_Code].Value;
                    }
                    else
                    {
                        retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                    }
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// When no row was ever activated, this returns Ok with pPromotion null, so callers have to
        /// check the promotion and not only the code. On any failed step pPromotion is set back to
        /// null.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetContent(out XmlPromotions_Promotion pPromotion)
        {
            // When the filter row was the last one activated, GetSelectedId returns NoRowSelected,
            // and that code is returned with a null promotion.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int selectedId = -1;
            pPromotion = null;

            try
            {
                if (lastSelectedRow != null)
                {
                    retCode = GetSelectedId(out selectedId);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The database lookup's own code is returned when the Id is not found, and
                        // pPromotion is then set back to null below.
                        retCode = GigaTouchGlobal.CurrentPackage.Database.GetPromotion(selectedId, out pPromotion);
                    }
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        pPromotion = null;
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Disposes only the grid; the panel and header controls stay. Any later member that
        /// touches grdPromotions then works on a disposed control.
        /// </summary>
        public void Clear()
        {
            this.grdPromotions.Dispose();
        }

        #region Events
        /// <summary>
        /// Each On method copies the delegate into a local first, so a handler removed between the
        /// check and the call cannot leave it null. Exceptions thrown by handlers are logged and
        /// not passed to the caller. AddPromotion and the double-click handler raise RequestEdit
        /// directly, without going through OnRequestEdit.
        /// </summary>
        public event EventHandler<GigaTouch.GigaTouchEventArgs.RequestEditEventArgs> RequestEdit = null;
        /// <summary>
        /// Virtual, so a derived editor can override how the event is raised. Handlers run
        /// synchronously on the calling thread before this returns.
        /// </summary>
        public virtual void OnRequestEdit(GigaTouch.GigaTouchEventArgs.RequestEditEventArgs e)
        {
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.RequestEditEventArgs> handler = RequestEdit;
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
        /// The group and ungroup requests carry plain EventArgs. Group itself does not raise them.
        /// </summary>
        public event EventHandler<EventArgs> RequestGroup = null;
        public virtual void OnRequestGroup(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestGroup;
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
        public event EventHandler<EventArgs> RequestUngroup = null;
        public virtual void OnRequestUngroup(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestUngroup;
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
        /// Show and hide requests come in pairs, one pair for each of the six ShowColumns methods.
        /// None of them carries the state, because the event that is raised already tells it.
        /// </summary>
        public event EventHandler<EventArgs> RequestShowColumns_Flags = null;
        public virtual void OnRequestShowColumns_Flags(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestShowColumns_Flags;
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
        public event EventHandler<EventArgs> RequestHideColumns_Flags = null;
        public virtual void OnRequestHideColumns_Flags(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestHideColumns_Flags;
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
        /// Pair for the picture column.
        /// </summary>
        public event EventHandler<EventArgs> RequestShowColumns_Pictures = null;
        public virtual void OnRequestShowColumns_Pictures(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestShowColumns_Pictures;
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
        public event EventHandler<EventArgs> RequestHideColumns_Pictures = null;
        public virtual void OnRequestHideColumns_Pictures(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestHideColumns_Pictures;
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
        /// Pair for the creation and last-edit columns.
        /// </summary>
        public event EventHandler<EventArgs> RequestShowColumns_DateTimes = null;
        public virtual void OnRequestShowColumns_DateTimes(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestShowColumns_DateTimes;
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
        public event EventHandler<EventArgs> RequestHideColumns_DateTimes = null;
        public virtual void OnRequestHideColumns_DateTimes(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestHideColumns_DateTimes;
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
        /// Pair for the price and price line columns.
        /// </summary>
        public event EventHandler<EventArgs> RequestShowColumns_Prices = null;
        public virtual void OnRequestShowColumns_Prices(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestShowColumns_Prices;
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
        public event EventHandler<EventArgs> RequestHideColumns_Prices = null;
        public virtual void OnRequestHideColumns_Prices(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestHideColumns_Prices;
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
        /// Pair for the time band name columns.
        /// </summary>
        public event EventHandler<EventArgs> RequestShowColumns_TimeBands = null;
        public virtual void OnRequestShowColumns_TimeBands(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestShowColumns_TimeBands;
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
        public event EventHandler<EventArgs> RequestHideColumns_TimeBands = null;
        public virtual void OnRequestHideColumns_TimeBands(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestHideColumns_TimeBands;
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
        /// Pair for the Elements column.
        /// </summary>
        public event EventHandler<EventArgs> RequestShowColumns_Elements = null;
        public virtual void OnRequestShowColumns_Elements(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestShowColumns_Elements;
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
        public event EventHandler<EventArgs> RequestHideColumns_Elements = null;
        public virtual void OnRequestHideColumns_Elements(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestHideColumns_Elements;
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
        /// Carries EditorObjectValueChangedEventArgs through the same copy-then-invoke pattern.
        /// </summary>
        public event EventHandler<EditorObjectValueChangedEventArgs> EditorObjectValueChanged = null;
        public virtual void OnEditorObjectValueChanged(EditorObjectValueChangedEventArgs e)
        {
            try
            {
                EventHandler<EditorObjectValueChangedEventArgs> handler = EditorObjectValueChanged;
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
        /// Carries the right-click details in EditorRowRightClickedEventArgs.
        /// GetEditorRightClickedRow can resolve a screen point to a row Id.
        /// </summary>
        public event EventHandler<EditorRowRightClickedEventArgs> EditorRowRightClick = null;
        public virtual void OnEditorRowRightClick(EditorRowRightClickedEventArgs e)
        {
            try
            {
                EventHandler<EditorRowRightClickedEventArgs> handler = EditorRowRightClick;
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
        #endregion

        /// <summary>
        /// Refreshes Elements, Id and status for every row, including rows under child bands, and
        /// stops at the first failure.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRowElements()
        {
            // Runs after saving and from RecheckStatus. The single-row method only returns Ok or
            // throws, so the failure checks below do not fire, and an exception ends the walk
            // through the catch.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                for (int i = 0; i < this.grdPromotions.Rows.Count; i++)
                {
                    retCode = UpdateRowElements(this.grdPromotions.Rows[i]);
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                    // Child band rows are walked after their parent, one level deep only.
                    if (this.grdPromotions.Rows[i].ChildBands != null)
                    {
                        for (int j = 0; j < this.grdPromotions.Rows[i].ChildBands.Count; j++)
                        {
                            for (int k = 0; k < this.grdPromotions.Rows[i].ChildBands[j].Rows.Count; k++)
                            {
                                retCode = UpdateRowElements(this.grdPromotions.Rows[i].ChildBands[j].Rows[k]);
                                if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }

                    }
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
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

        /// <summary>
        /// Matches the row by Code and takes its Id from the database. A changed element list sets
        /// EditedSettings so that it is saved, and a row whose code is not found is left unchanged.
        /// This method has no catch, so exceptions reach the caller's handler.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRowElements(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            XmlPromotions_Promotion promotion = null;
            GigaTouchGlobal.DatabaseElementStatus status = GigaTouchGlobal.DatabaseElementStatus.Available;
            string code = "";

            if (pRow != null)
            {
                // A DBNull Code throws here. This method has no catch, so the walk over all rows
                // ends at this row.
                code = (string)pRow.Cells[columnName_Code].Value;
                // Looking the promotion up by Code lets the row pick up an Id that sorting changed
                // on save.
                promotion = GigaTouchGlobal.CurrentPackage.Database.GetPromotion(code);
                if (promotion != null)
                {
                    // Id is written whether or not it changed.
                    pRow.Cells[columnName_Id].Value = promotion.Id;

                    // A DBNull cell is skipped, not filled.
                    if (pRow.Cells[columnName_Elements].Value != DBNull.Value)
                    {
                        // The != operator on strings compares values, so only a different element
                        // list counts as a change. Example: a row holding an old element list
                        // while the database holds a new one gets the new string and
                        // EditedSettings set to true.
                        if ((string)pRow.Cells[columnName_Elements].Value != promotion.ElementsString)
                        {
                            pRow.Cells[columnName_Elements].Value = promotion.ElementsString;
                            // Only EditedSettings is set; the other flags stay as they were.
                            pRow.Cells[columnName_EditedSettings].Value = true;
                        }
                    }

                    // The status is recomputed on every call, whether or not the elements changed,
                    // and FormatRow then recolors the row from it.
                    status = promotion.GetStatus(GigaTouchGlobal.CurrentPackage.Database.Products, GigaTouchGlobal.CurrentPackage.Database.Categories, GigaTouchGlobal.CurrentPackage.Database.Promotions.PromotionCodeIsUnique(promotion.Code));
                    pRow.Cells[columnName_Status].Value = status;
                    pRow.Cells[columnName_StatusPicture].Value = GigaTouchGlobal.GetDatabaseElementStatusPicture(status);
                    retCode = FormatRow(pRow);
                }
            }
            return retCode;
        }

        /// <summary>
        /// Brings the displayed time band names in line with the database for every row. No edit
        /// flag is set because only display text changes, and the id columns are not touched.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRowTimebands()
        {
            // As in UpdateRowElements, the single-row call returns Ok or throws. The failure
            // checks below therefore do not fire, and an exception ends the walk through the
            // catch.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                for (int i = 0; i < this.grdPromotions.Rows.Count; i++)
                {
                    retCode = UpdateRowTimebands(this.grdPromotions.Rows[i]);
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                    if (this.grdPromotions.Rows[i].ChildBands != null)
                    {
                        for (int j = 0; j < this.grdPromotions.Rows[i].ChildBands.Count; j++)
                        {
                            for (int k = 0; k < this.grdPromotions.Rows[i].ChildBands[j].Rows.Count; k++)
                            {
                                retCode = UpdateRowTimebands(this.grdPromotions.Rows[i].ChildBands[j].Rows[k]);
                                if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }

                    }
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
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

        /// <summary>
        /// Matched by Code with the Id re-read, as in UpdateRowElements; DBNull name cells are left
        /// as they are.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRowTimebands(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            XmlPromotions_Promotion promotion = null;
            string code = "";

            if (pRow != null)
            {
                code = (string)pRow.Cells[columnName_Code].Value;
                promotion = GigaTouchGlobal.CurrentPackage.Database.GetPromotion(code);
                if (promotion != null)
                {
                    // The Id is refreshed here too, so this call also follows Ids that a sort
                    // changed.
                    pRow.Cells[columnName_Id].Value = promotion.Id;

                    if (pRow.Cells[columnName_TimeBandA].Value != DBNull.Value)
                    {
                        // The localized name is fetched once to compare and fetched again to
                        // assign when it differs.
                        if ((string)pRow.Cells[columnName_TimeBandA].Value != GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandA))
                        {
                            pRow.Cells[columnName_TimeBandA].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandA);
                        }
                    }
                    if (pRow.Cells[columnName_TimeBandB].Value != DBNull.Value)
                    {
                        if ((string)pRow.Cells[columnName_TimeBandB].Value != GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandB))
                        {
                            pRow.Cells[columnName_TimeBandB].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandB);
                        }
                    }
                    if (pRow.Cells[columnName_TimeBandC].Value != DBNull.Value)
                    {
                        if ((string)pRow.Cells[columnName_TimeBandC].Value != GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandC))
                        {
                            pRow.Cells[columnName_TimeBandC].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(promotion.TimeBandC);
                        }
                    }
                    // FormatRow recolors from the stored Status, which this method does not
                    // recompute.
                    retCode = FormatRow(pRow);
                }
            }
            return retCode;
        }

        /// <summary>
        /// pNewCode must exist in the database whenever a row still carries pOldCode. The promotion
        /// is looked up once and used for every matching row, and a missing one makes the row
        /// update throw. UpdateHeader runs afterwards so the header reflects the new statuses.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRow(string pOldCode, string pNewCode, bool pEditedMessages, bool pEditedPictures, bool pEditedPrices, bool pEditedPriceLines, bool pEditedTimeBands)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            XmlPromotions_Promotion newpromotion = null;

            try
            {
                newpromotion = GigaTouchGlobal.CurrentPackage.Database.GetPromotion(pNewCode);

                for (int i = 0; i < this.grdPromotions.Rows.Count; i++)
                {
                    // Every row holding pOldCode is updated, not only the first, including rows
                    // under child bands.
                    retCode = UpdateRow(pOldCode, pNewCode, newpromotion, pEditedMessages, pEditedPictures, pEditedPrices, pEditedPriceLines, pEditedTimeBands, this.grdPromotions.Rows[i]);
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                    if (this.grdPromotions.Rows[i].ChildBands != null)
                    {
                        for (int j = 0; j < this.grdPromotions.Rows[i].ChildBands.Count; j++)
                        {
                            for (int k = 0; k < this.grdPromotions.Rows[i].ChildBands[j].Rows.Count; k++)
                            {
                                retCode = UpdateRow(pOldCode, pNewCode, newpromotion, pEditedMessages, pEditedPictures, pEditedPrices, pEditedPriceLines, pEditedTimeBands, this.grdPromotions.Rows[i].ChildBands[j].Rows[k]);
                                if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }

                    }
                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
                // Runs even when the walk stopped early, but not after an exception, which goes
                // straight to the catch.
                UpdateHeader();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        public GigaTouchGlobal.RetCodes UpdateRow(string pOldCode, string pNewCode, XmlPromotions_Promotion pNewPromotion, bool pEditedMessages, bool pEditedPictures, bool pEditedPrices, bool pEditedPriceLines, bool pEditedTimeBands, UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.DatabaseElementStatus status = GigaTouchGlobal.DatabaseElementStatus.Available;
            // Collects any difference in the settings compared below. It feeds EditedSettings and
            // also forces the time band rewrite.
            bool isEdited = false;

            if (pRow != null)
            {
                // Rows are matched by the old Code because the edit may have changed it. Id and
                // the two timestamps are then taken from the stored promotion without comparison.
                if ((string)pRow.Cells[columnName_Code].Value == pOldCode)
                {
                    pRow.Cells[columnName_Id].Value = pNewPromotion.Id;

                    pRow.Cells[columnName_CreationDateTime].Value = pNewPromotion.CreationDateTime;
                    pRow.Cells[columnName_LastEditDateTime].Value = pNewPromotion.LastEditDateTime;

                    // Code is replaced after matching. When the code changed, a later search for
                    // pOldCode no longer finds this row.
                    pRow.Cells[columnName_Code].Value = pNewCode;
                    // Each setting is compared with the stored promotion, and any difference sets
                    // isEdited, which ends up in EditedSettings. DBNull cells are neither compared
                    // nor filled.
                    if (pRow.Cells[columnName_Enabled].Value != DBNull.Value)
                    {
                        // Example: the row shows Enabled as true and the database now holds false.
                        // The cell becomes false and isEdited turns true, which later sets
                        // EditedSettings and rewrites the time bands.
                        if ((bool)pRow.Cells[columnName_Enabled].Value != pNewPromotion.Enabled)
                        {
                            pRow.Cells[columnName_Enabled].Value = pNewPromotion.Enabled;
                            isEdited = true;
                        }
                    }
                    if (pRow.Cells[columnName_PriceVisible].Value != DBNull.Value)
                    {
                        if ((bool)pRow.Cells[columnName_PriceVisible].Value != pNewPromotion.PriceVisible)
                        {
                            pRow.Cells[columnName_PriceVisible].Value = pNewPromotion.PriceVisible;
                            isEdited = true;
                        }
                    }
                    // DateTime inequality compares ticks, so a difference of even one tick counts
                    // as an edit.
                    if (pRow.Cells[columnName_StartDate].Value != DBNull.Value)
                    {
                        if ((DateTime)pRow.Cells[columnName_StartDate].Value != pNewPromotion.StartDate)
                        {
                            pRow.Cells[columnName_StartDate].Value = pNewPromotion.StartDate;
                            isEdited = true;
                        }
                    }
                    if (pRow.Cells[columnName_EndDate].Value != DBNull.Value)
                    {
                        if ((DateTime)pRow.Cells[columnName_EndDate].Value != pNewPromotion.EndDate)
                        {
                            pRow.Cells[columnName_EndDate].Value = pNewPromotion.EndDate;
                            isEdited = true;
                        }
                    }
                    // Elements are compared as strings, as in UpdateRowElements.
                    if (pRow.Cells[columnName_Elements].Value != DBNull.Value)
                    {
                        if ((string)pRow.Cells[columnName_Elements].Value != pNewPromotion.ElementsString)
                        {
                            pRow.Cells[columnName_Elements].Value = pNewPromotion.ElementsString;
                            isEdited = true;
                        }
                    }

                    // The name is re-read only when messages were edited, while the picture cells
                    // below are always refreshed.
                    if (pEditedMessages)
                    {
                        // The name comes from GetText with the Id-based key, without a language
                        // argument.
                        pRow.Cells[columnName_Name].Value = GigaTouchGlobal.CurrentPackage.Database.GetText(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.NamesFirstId);
                    }


                    // Both indexes start at -1, the value the lookups below are checked against.
                    int groupIndex = -1;
                    int fileIndex = -1;
                    // The review group for promotion pictures is looked up again for every
                    // matching row.
                    groupIndex = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetGroupIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.PromotionPictures);
                    if (groupIndex != -1)
                    {
                        // The review entry is found by the picture name still held in the row.
                        // This lookup has to run before the PictureFullname cell is overwritten a
                        // few steps below, because once the cell holds the new name the old entry
                        // can no longer be matched. fileIndex stays -1 when the group or the file
                        // is missing, and the review package is then left alone.
                        fileIndex = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].GetFileIndex((string)pRow.Cells[columnName_PictureFullname].Value);
                    }
                    if (fileIndex != -1)
                    {
                        // The original, shown and sent names are all set to the same picture name,
                        // derived from the new Id.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Name_Original = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId);
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Name_Shown = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId);
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Name_Send = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId);
                        // Saved is true only when the picture's location is the repository, and
                        // Sent follows Saved. A saved picture updates the original path; otherwise
                        // the edited path is set.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Saved = (GigaTouchGlobal.CurrentPackage.GetPictureLocation(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId) == GigaTouchGlobal.MediaLocation.Repository);
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Sent = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Saved;
                        // Saved decides which path is written: the original path when saved, the
                        // edited path otherwise. The other path is left as it was.
                        if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Saved)
                        {
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Path_Win_Original = GigaTouchGlobal.CurrentPackage.GetPicturePath(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId);
                        }
                        else
                        {
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Path_Win_Edited = GigaTouchGlobal.CurrentPackage.GetPicturePath(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId);
                        }
                    }
                    // These two cells are read through the package rather than through its
                    // database, unlike in PromotionsToDataTable and AddPromotion.
                    pRow.Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.GetPictureThumb(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                    pRow.Cells[columnName_PictureFullname].Value = GigaTouchGlobal.CurrentPackage.GetPictureFullName(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);

                    // Prices are re-read only when the caller flags them as edited.
                    if (pEditedPrices)
                    {
                        pRow.Cells[columnName_Price1].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices1FirstId);
                        pRow.Cells[columnName_Price2].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices2FirstId);
                        pRow.Cells[columnName_Price3].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices3FirstId);
                        pRow.Cells[columnName_Price4].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices4FirstId);
                        pRow.Cells[columnName_Price5].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices5FirstId);
                        pRow.Cells[columnName_Price6].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices6FirstId);
                        pRow.Cells[columnName_Price7].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices7FirstId);
                        pRow.Cells[columnName_Price8].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices8FirstId);
                        pRow.Cells[columnName_Price9].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices9FirstId);
                        pRow.Cells[columnName_Price10].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices10FirstId);
                        pRow.Cells[columnName_Price11].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices11FirstId);
                        pRow.Cells[columnName_Price12].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices12FirstId);
                    }
                    // Price lines follow their own flag in the same way.
                    if (pEditedPriceLines)
                    {
                        pRow.Cells[columnName_PriceLine1].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PriceLines1FirstId);
                        pRow.Cells[columnName_PriceLine2].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PriceLines2FirstId);
                        pRow.Cells[columnName_PriceLine3].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PriceLines3FirstId);
                        pRow.Cells[columnName_PriceLine4].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PriceLines4FirstId);
                        pRow.Cells[columnName_PriceLine5].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(pNewPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PriceLines5FirstId);
                    }

                    // Time bands are rewritten when they were edited or when any setting changed.
                    if (pEditedTimeBands || isEdited)
                    {
                        // The ids are written together with the names, so the values that are
                        // saved and the names that are shown stay in step.
                        pRow.Cells[columnName_TimeBandAId].Value = pNewPromotion.TimeBandA;
                        pRow.Cells[columnName_TimeBandBId].Value = pNewPromotion.TimeBandB;
                        pRow.Cells[columnName_TimeBandCId].Value = pNewPromotion.TimeBandC;
                        pRow.Cells[columnName_TimeBandA].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(pNewPromotion.TimeBandA);
                        pRow.Cells[columnName_TimeBandB].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(pNewPromotion.TimeBandB);
                        pRow.Cells[columnName_TimeBandC].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(pNewPromotion.TimeBandC);
                    }

                    // These combine the values of this call with the flags the row already held.
                    pRow.Cells[columnName_EditedSettings].Value = isEdited || (bool)pRow.Cells[columnName_EditedSettings].Value;
                    pRow.Cells[columnName_EditedMessages].Value = pEditedMessages || (bool)pRow.Cells[columnName_EditedMessages].Value;
                    pRow.Cells[columnName_EditedPictures].Value = pEditedPictures || (bool)pRow.Cells[columnName_EditedPictures].Value;
                    pRow.Cells[columnName_EditedPrices].Value = pEditedPrices || (bool)pRow.Cells[columnName_EditedPrices].Value;
                    pRow.Cells[columnName_EditedPriceLines].Value = pEditedPriceLines || (bool)pRow.Cells[columnName_EditedPriceLines].Value;
                    pRow.Cells[columnName_EditedTimeBands].Value = pEditedTimeBands || (bool)pRow.Cells[columnName_EditedTimeBands].Value;

                    // The status is recomputed for the stored promotion and the row is recolored
                    // from it. This is also where a newly added row gets its first status.
                    status = pNewPromotion.GetStatus(GigaTouchGlobal.CurrentPackage.Database.Products, GigaTouchGlobal.CurrentPackage.Database.Categories, GigaTouchGlobal.CurrentPackage.Database.Promotions.PromotionCodeIsUnique(pNewPromotion.Code));
                    pRow.Cells[columnName_Status].Value = status;
                    pRow.Cells[columnName_StatusPicture].Value = GigaTouchGlobal.GetDatabaseElementStatusPicture(status);
                    // FormatRow returns Ok, so this method returns Ok for every row it reaches;
                    // failures show only as exceptions.
                    retCode = FormatRow(pRow);
                }
            }
            return retCode;
        }

        /// <summary>
        /// Adds a full promotion to the package, mirrors it as a new grid row, selects it and
        /// raises RequestEdit with true. The grid is ungrouped while the row is added and selected,
        /// then regrouped as before.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddPromotion()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Receives the code that AddFullPromotion gives the new promotion. Every later lookup
            // for it goes by this code.
            string newProductCodeString = "";
            XmlPromotions_Promotion newPromotion = null;
            // Captured before Group(false) changes grouped.
            bool groupedToSet = grouped;
            // Filled by AddFullPromotion and taken off the delete-on-save list right after.
            string pictureFilenameToDelete = "";

            try
            {
                // AddNew and the code search in SelectPromotion work on the flat view, so grouping
                // is dropped first and SelectPromotion takes its flat branch.
                Group(false);
                // Creates the promotion in the database, using the package languages and the four
                // media paths from MMI. If this returns anything but Ok, the grid is not changed
                // and the remaining steps are skipped.
                retCode = GigaTouchGlobal.CurrentPackage.Database.AddFullPromotion(GigaTouchGlobal.CurrentPackage.Languages, GigaTouchGlobal.CurrentPackage.MMI.FlashPath, GigaTouchGlobal.CurrentPackage.MMI.SDCardPath, GigaTouchGlobal.CurrentPackage.MMI.HddPath, GigaTouchGlobal.CurrentPackage.MMI.UsbPath, out newProductCodeString, out pictureFilenameToDelete);
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The picture name returned by AddFullPromotion is taken off the package's
                    // delete-on-save list.
                    GigaTouchGlobal.CurrentPackage.RemoveFileToDeleteOnSave(pictureFilenameToDelete);
                    // The new row starts with DBNull in every cell. Each column that
                    // DataTableToPromotions casts is filled below, and Status is set by UpdateRow
                    // before the row is formatted.
                    UltraGridRow gridRow = this.grdPromotions.DisplayLayout.Bands[0].AddNew();
                    // A null result makes the next line throw, and the exception is logged and
                    // returned without regrouping.
                    newPromotion = GigaTouchGlobal.CurrentPackage.Database.GetPromotion(newProductCodeString);
                    // Each cell is filled from the stored promotion, so the row matches what
                    // PromotionsToDataTable builds for a loaded promotion.
                    gridRow.Cells[columnName_Id].Value = newPromotion.Id;
                    gridRow.Cells[columnName_Code].Value = newPromotion.Code;
                    gridRow.Cells[columnName_Enabled].Value = newPromotion.Enabled;
                    gridRow.Cells[columnName_PriceVisible].Value = newPromotion.PriceVisible;
                    gridRow.Cells[columnName_ReadOnly].Value = newPromotion.ReadOnly;
                    gridRow.Cells[columnName_StartDate].Value = newPromotion.StartDate;
                    gridRow.Cells[columnName_EndDate].Value = newPromotion.EndDate;
                    gridRow.Cells[columnName_Elements].Value = newPromotion.ElementsString;
                    gridRow.Cells[columnName_CreationDateTime].Value = newPromotion.CreationDateTime;
                    gridRow.Cells[columnName_LastEditDateTime].Value = newPromotion.LastEditDateTime;

                    // Names, pictures, prices and price lines use the same first-id keys as the
                    // table load.
                    gridRow.Cells[columnName_Name].Value = GigaTouchGlobal.CurrentPackage.Database.GetText(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.NamesFirstId);
                    gridRow.Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                    gridRow.Cells[columnName_PictureFullname].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                    gridRow.Cells[columnName_Price1].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices1FirstId);
                    gridRow.Cells[columnName_Price2].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices2FirstId);
                    gridRow.Cells[columnName_Price3].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices3FirstId);
                    gridRow.Cells[columnName_Price4].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices4FirstId);
                    gridRow.Cells[columnName_Price5].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices5FirstId);
                    gridRow.Cells[columnName_Price6].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices6FirstId);
                    gridRow.Cells[columnName_Price7].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices7FirstId);
                    gridRow.Cells[columnName_Price8].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices8FirstId);
                    gridRow.Cells[columnName_Price9].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices9FirstId);
                    gridRow.Cells[columnName_Price10].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices10FirstId);
                    gridRow.Cells[columnName_Price11].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices11FirstId);
                    gridRow.Cells[columnName_Price12].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.Prices12FirstId);
                    gridRow.Cells[columnName_PriceLine1].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PriceLines1FirstId);
                    gridRow.Cells[columnName_PriceLine2].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PriceLines2FirstId);
                    gridRow.Cells[columnName_PriceLine3].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PriceLines3FirstId);
                    gridRow.Cells[columnName_PriceLine4].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PriceLines4FirstId);
                    gridRow.Cells[columnName_PriceLine5].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PriceLines5FirstId);
                    gridRow.Cells[columnName_TimeBandAId].Value = newPromotion.TimeBandA;
                    gridRow.Cells[columnName_TimeBandBId].Value = newPromotion.TimeBandB;
                    gridRow.Cells[columnName_TimeBandCId].Value = newPromotion.TimeBandC;
                    gridRow.Cells[columnName_TimeBandA].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(newPromotion.TimeBandA);
                    gridRow.Cells[columnName_TimeBandB].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(newPromotion.TimeBandB);
                    gridRow.Cells[columnName_TimeBandC].Value = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(newPromotion.TimeBandC);

                    // retCode is still Ok from AddFullPromotion at this point, so the review entry
                    // is added for every new promotion that gets this far.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The picture definition for the new Id and the package's media paths go
                        // to the review package under the promotion pictures group.
                        retCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.AddFile(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.PromotionPictures, GigaTouchGlobal.CurrentPackage.Database.GetPictureDefinition(newPromotion.Id + GigaTouchGlobal.CurrentPackage.Database.Promotions.PicturesFirstId), GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.SDCardPath, GigaTouchGlobal.CurrentPackage.HddPath, GigaTouchGlobal.CurrentPackage.UsbPath);
                    }

                    // All flags start true so every part of the new promotion is written on save.
                    // UpdateRow below combines its own results with these flags, so they stay set.
                    // The panel flag set next also marks the settings.
                    gridRow.Cells[columnName_EditedSettings].Value = true;
                    gridRow.Cells[columnName_EditedMessages].Value = true;
                    gridRow.Cells[columnName_EditedPictures].Value = true;
                    gridRow.Cells[columnName_EditedPrices].Value = true;
                    gridRow.Cells[columnName_EditedPriceLines].Value = true;
                    gridRow.Cells[columnName_EditedTimeBands].Value = true;

                    edited = true;
                    // The same code is passed as old and new so only this row matches. The call
                    // sets the status, recolors the row and updates the header.
                    retCode = UpdateRow(newProductCodeString, newProductCodeString, true, true, true, true, true);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Runs only if UpdateRow succeeded. Grouping is still off, so the flat search
                    // finds the row by its code.
                    retCode = SelectPromotion(newProductCodeString);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // RequestEdit is raised with true here and with false from the double-click
                    // handler. A handler's exception here reaches this method's catch and skips
                    // the regroup, unlike a raise through OnRequestEdit.
                    if (RequestEdit != null)
                    {
                        RequestEdit(this, new GigaTouch.GigaTouchEventArgs.RequestEditEventArgs(true));
                    }
                }
                // The grouping is restored even when an earlier step returned a failure code; only
                // an exception skips it.
                if (groupedToSet)
                {
                    Group(true);
                }

                // The header is refreshed again after regrouping; UpdateRow has already refreshed
                // it once.
                UpdateHeader();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Removes the active promotion. No active row, the filter row and read-only promotions are
        /// refused, each with its own return code.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemovePromotion(bool pSkipQuestion)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DialogResult answer = DialogResult.None;
            // Captured before any regrouping changes grouped.
            bool groupedToSet = grouped;
            int id = -1;
            // Filled by RemoveFullPromotion with the picture names to queue for deletion. A null
            // list is accepted by the check further down.
            List<string> picturesToNeglect = null;

            try
            {
                // Uses the grid's ActiveRow, not lastSelectedRow as the selection getters do.
                if (grdPromotions.ActiveRow != null)
                {
                    if (!grdPromotions.ActiveRow.IsFilterRow)
                    {
                        // A DBNull ReadOnly makes this cast throw, and the exception is logged and
                        // returned.
                        if (!(bool)grdPromotions.ActiveRow.Cells[columnName_ReadOnly].Value)
                        {
                            if (!pSkipQuestion)
                            {
                                // A popup that returns a code other than Ok also stops the removal
                                // below, whatever the answer was.
                                retCode = GigaTouch.GTGlobal.PopupManager.ShowQuestionPopup(this.ParentForm, LocalizationManager.GetString("AskRemovePromotion") + "?", GigaTouchGlobal.PopupButtons.YesNo, out answer);
                                // Only an explicit No cancels; any other answer goes on with the
                                // removal.
                                if (answer == DialogResult.No)
                                {
                                    retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                                }
                            }
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // Grouping is dropped for the removal and restored after it, even
                                // when a later step failed.
                                Group(false);
                                // The Id is read from the active row after ungrouping.
                                id = (int)grdPromotions.ActiveRow.Cells[columnName_Id].Value;
                                // Steps run in order: the database first, then queuing the
                                // returned pictures for deletion on save, then removing their
                                // review entries. Each step runs only if the previous one returned
                                // Ok.
                                retCode = GigaTouchGlobal.CurrentPackage.Database.RemoveFullPromotion(id, out picturesToNeglect);
                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The whole list is queued in a single call.
                                    retCode = GigaTouchGlobal.CurrentPackage.AddFileToDeleteOnSave(picturesToNeglect);
                                }
                                if(retCode == GigaTouchGlobal.RetCodes.Ok && picturesToNeglect!=null)
                                {
                                    for(int i=0; i<picturesToNeglect.Count;i ++)
                                    {
                                        // Each picture's review entry is removed in turn. The
                                        // first failure stops the loop and leaves the remaining
                                        // entries in place.
                                        retCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.RemoveFile(ReviewManager.ReviewGroupType.PromotionPictures, picturesToNeglect[i]);
                                        if(retCode != GigaTouchGlobal.RetCodes.Ok)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // edited is set whatever the steps above returned.
                                edited = true;
                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The row leaves the grid only when all steps succeeded.
                                    // Delete(false) skips the grid's own confirmation prompt.
                                    grdPromotions.ActiveRow.Delete(false);
                                }
                                if (groupedToSet)
                                {
                                    // Group's code is not kept, so the removal's result is what
                                    // gets returned.
                                    Group(true);
                                }
                            }
                        }
                        else
                        {
                            retCode = GigaTouchGlobal.RetCodes.CannotRemoveReadonlyItem;
                        }
                    }
                    else
                    {
                        retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                    }
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                }
                // The header is refreshed on every path that does not throw, refusals included.
                UpdateHeader();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// An empty code activates the first row. Otherwise the first row whose Code matches is
        /// activated. When none matches, Ok is returned and the selection is left as it was.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectPromotion(string pCode)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Lets the grouped search leave all three nested loops once the row is found.
            bool found = false;

            try
            {
                // A null code is not equal to the empty string, so it takes the search branch and
                // matches no row.
                if (pCode != "")
                {
                    // The grouped search looks only in the child bands of the top-level rows, and
                    // the flat search only at the top level.
                    if (grouped)
                    {
                        for (int i = 0; i < this.grdPromotions.Rows.Count; i++)
                        {
                            if (this.grdPromotions.Rows[i].ChildBands != null)
                            {
                                for (int j = 0; j < this.grdPromotions.Rows[i].ChildBands.Count; j++)
                                {
                                    for (int k = 0; k < this.grdPromotions.Rows[i].ChildBands[j].Rows.Count; k++)
                                    {
                                        if (this.grdPromotions.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Code].Value != DBNull.Value)
                                        {
                                            if ((string)this.grdPromotions.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Code].Value == pCode)
                                            {
                                                // lastSelectedRow is set before ActiveRow, so it
                                                // already holds the right row when activation
                                                // handlers run.
                                                lastSelectedRow = null;
                                                grdPromotions.ActiveRow = null;
                                                lastSelectedRow = this.grdPromotions.Rows[i].ChildBands[j].Rows[k];
                                                grdPromotions.ActiveRow = this.grdPromotions.Rows[i].ChildBands[j].Rows[k];
                                                found = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (found)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (found)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Rows whose Code is DBNull are skipped.
                        for (int i = 0; i < this.grdPromotions.Rows.Count; i++)
                        {
                            if (this.grdPromotions.Rows[i].Cells[columnName_Code].Value != DBNull.Value)
                            {
                                if ((string)this.grdPromotions.Rows[i].Cells[columnName_Code].Value == pCode)
                                {
                                    // lastSelectedRow is set directly, so it holds the row whether
                                    // or not the activation event fires.
                                    lastSelectedRow = null;
                                    grdPromotions.ActiveRow = null;
                                    lastSelectedRow = this.grdPromotions.Rows[i];
                                    grdPromotions.ActiveRow = this.grdPromotions.Rows[i];
                                    // The flat loop stops at the first match, so a duplicate code
                                    // further down is never selected.
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An empty code on an empty grid changes nothing and still returns Ok.
                    if (this.grdPromotions.Rows.Count > 0)
                    {
                        lastSelectedRow = null;
                        grdPromotions.ActiveRow = null;
                        lastSelectedRow = this.grdPromotions.Rows[0];
                        grdPromotions.ActiveRow = this.grdPromotions.Rows[0];
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// retCode changes only in the catch. The popup below therefore appears only when
        /// WriteException returns a code outside the listed ones.
        /// </summary>
        private void grdPromotions_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Stays null until the default branch builds it, so the popup shows the problem line
            // and the solution line.
            List<string> dialogMessage = null;

            try
            {
                // With no subscriber nothing happens. A handler's exception lands in the catch
                // below and then leads to the popup.
                if (RequestEdit != null)
                {
                    RequestEdit(this, new GigaTouch.GigaTouchEventArgs.RequestEditEventArgs(false));
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // These codes count as handled or already reported and show nothing.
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
                    break;
                default:
                    if (dialogMessage == null || dialogMessage.Count == 0)
                    {
                        if (dialogMessage == null)
                        {
                            dialogMessage = new List<string>();
                        }
                        // The problem text and the solution text are both derived from the same
                        // code.
                        dialogMessage.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        dialogMessage.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    }
                    // The popup's own result is dropped, and the code is only marked as already
                    // shown.
                    retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, LocalizationManager.GetString("cmdName_EditPromotion"), dialogMessage, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    dialogMessage = null;
                    break;
            }
        }

        /// <summary>
        /// Recomputes every row's elements and status, then the header; the header is skipped if a
        /// row fails.
        /// </summary>
        public GigaTouchGlobal.RetCodes RecheckStatus()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Row elements, Ids and statuses are refreshed first, and the header after them;
                // both read the package database.
                retCode = UpdateRowElements();
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The header's code becomes the result only when every row succeeded.
                    retCode = UpdateHeader();
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// components holds the tooltip manager, so disposing it releases the manager with the
        /// panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created first in InitializeComponent and holds the tooltip manager.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grid, the tooltip manager and the header panels. The label texts set here are
        /// replaced by InitMessages and UpdateHeader.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(editorPromotions));
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            this.grdPromotions = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.grpHeader = new Infragistics.Win.Misc.UltraPanel();
            this.grpFill = new Infragistics.Win.Misc.UltraPanel();
            this.lblFillValue = new Infragistics.Win.Misc.UltraLabel();
            this.picFill = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblFillTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpStatus = new Infragistics.Win.Misc.UltraPanel();
            this.lblStatusValue = new Infragistics.Win.Misc.UltraLabel();
            this.picStatus = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblStatusTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotions)).BeginInit();
            this.grpHeader.ClientArea.SuspendLayout();
            this.grpHeader.SuspendLayout();
            this.grpFill.ClientArea.SuspendLayout();
            this.grpFill.SuspendLayout();
            this.grpStatus.ClientArea.SuspendLayout();
            this.grpStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdPromotions
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdPromotions.DisplayLayout.Appearance = appearance1;
            this.grdPromotions.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdPromotions.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdPromotions.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdPromotions.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdPromotions.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdPromotions.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdPromotions.DisplayLayout.MaxColScrollRegions = 1;
            this.grdPromotions.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdPromotions.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdPromotions.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdPromotions.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdPromotions.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdPromotions.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdPromotions.DisplayLayout.Override.CellAppearance = appearance8;
            this.grdPromotions.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdPromotions.DisplayLayout.Override.CellPadding = 0;
            this.grdPromotions.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.Hidden;
            appearance9.BackColor = System.Drawing.Color.SteelBlue;
            appearance9.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop37;
            appearance9.ForeColor = System.Drawing.Color.Snow;
            this.grdPromotions.DisplayLayout.Override.FilterRowAppearance = appearance9;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.grdPromotions.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.grdPromotions.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.grdPromotions.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdPromotions.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.grdPromotions.DisplayLayout.Override.RowAppearance = appearance12;
            this.grdPromotions.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdPromotions.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.FilterRow;
            this.grdPromotions.DisplayLayout.Override.SpecialRowSeparatorHeight = 5;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdPromotions.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.grdPromotions.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdPromotions.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdPromotions.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdPromotions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPromotions.Location = new System.Drawing.Point(0, 30);
            this.grdPromotions.Name = "grdPromotions";
            this.grdPromotions.Size = new System.Drawing.Size(640, 450);
            this.grdPromotions.TabIndex = 0;
            this.grdPromotions.Text = "ultraGrid1";
            this.grdPromotions.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdPromotions_InitializeLayout);
            this.grdPromotions.AfterRowActivate += new System.EventHandler(this.grdPromotions_AfterRowActivate);
            this.grdPromotions.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grdPromotions_DoubleClickRow);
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
            this.grpHeader.TabIndex = 3;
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
            appearance14.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance14.TextHAlignAsString = "Left";
            appearance14.TextVAlignAsString = "Middle";
            this.lblFillValue.Appearance = appearance14;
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
            appearance15.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance15.TextHAlignAsString = "Right";
            appearance15.TextVAlignAsString = "Middle";
            this.lblFillTitle.Appearance = appearance15;
            this.lblFillTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblFillTitle.Location = new System.Drawing.Point(0, 0);
            this.lblFillTitle.Name = "lblFillTitle";
            this.lblFillTitle.Size = new System.Drawing.Size(120, 30);
            this.lblFillTitle.TabIndex = 16;
            this.lblFillTitle.Text = "Content:";
            this.lblFillTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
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
            // picStatus
            // 
            this.picStatus.BorderShadowColor = System.Drawing.Color.Empty;
            this.picStatus.Dock = System.Windows.Forms.DockStyle.Right;
            this.picStatus.Image = ((object)(resources.GetObject("picStatus.Image")));
            this.picStatus.Location = new System.Drawing.Point(230, 0);
            this.picStatus.Name = "picStatus";
            this.picStatus.Size = new System.Drawing.Size(30, 30);
            this.picStatus.TabIndex = 18;
            // 
            // lblStatusTitle
            // 
            appearance17.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance17.TextHAlignAsString = "Right";
            appearance17.TextVAlignAsString = "Middle";
            this.lblStatusTitle.Appearance = appearance17;
            this.lblStatusTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStatusTitle.Location = new System.Drawing.Point(0, 0);
            this.lblStatusTitle.Name = "lblStatusTitle";
            this.lblStatusTitle.Size = new System.Drawing.Size(120, 30);
            this.lblStatusTitle.TabIndex = 16;
            this.lblStatusTitle.Text = "Status:";
            this.lblStatusTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTitle
            // 
            appearance18.FontData.BoldAsString = "True";
            appearance18.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance18.TextHAlignAsString = "Left";
            appearance18.TextVAlignAsString = "Middle";
            this.lblTitle.Appearance = appearance18;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(250, 30);
            this.lblTitle.TabIndex = 14;
            this.lblTitle.Text = "Package's product database";
            this.lblTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // editorPromotions
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Lavender;
            this.Controls.Add(this.grdPromotions);
            this.Controls.Add(this.grpHeader);
            this.Name = "editorPromotions";
            ((System.ComponentModel.ISupportInitialize)(this.grdPromotions)).EndInit();
            this.grpHeader.ClientArea.ResumeLayout(false);
            this.grpHeader.ResumeLayout(false);
            this.grpFill.ClientArea.ResumeLayout(false);
            this.grpFill.ResumeLayout(false);
            this.grpStatus.ClientArea.ResumeLayout(false);
            this.grpStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
