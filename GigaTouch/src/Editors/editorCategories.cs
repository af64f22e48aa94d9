/*
 * Shows the categories of either the local GT database or the current package in a read-only grid,
 * and keeps that grid, a status header and the shared GigaTouchGlobal category collections in
 * step. Init fixes the source, builds a DataTable through CategoriesToDataTable, binds it and
 * formats and colours the rows. AddCategory, RemoveCategory and UpdateRow change the shared store
 * and patch the matching rows, while hidden Edited columns and the edited field record what
 * changed. SaveCategoriesToDatabase turns the rows back into a collection that replaces the stored
 * one. Grouping by Visible is switched off around row walks and then restored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using GigaTouch.Editors.ScreenPreviewer;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Categories;

namespace GigaTouch.Editors
{
    /// <summary>
    /// Most methods catch their own exceptions, log them through GigaTouchGlobal.WriteException and
    /// report the outcome as a RetCodes value rather than throwing; the single-row
    /// UpdateRowElements and UpdateRow overloads have no catch and rely on their looping callers.
    /// </summary>
    public class editorCategories : editorGeneric
    {
        /// <summary>
        /// Column keys shared by the DataTable, the grid cells and, for the public ones, other
        /// code. FormatGrid also passes each key to LocalizationManager as the header caption
        /// resource, so a key is also a resource name.
        /// </summary>
        public const string columnName_Id = "Id";
        public const string columnName_CodeNW = "CodeNW";
        public const string columnName_CodeGT = "CodeGT";
        public const string columnName_CodeVM = "CodeVM";
        public const string columnName_Visible = "Visible";
        public const string columnName_ReadOnly = "ReadOnly";
        public const string columnName_Links = "Links";
        public const string columnName_LinksString = "LinksString";
        public const string columnName_Name = "Name";
        public const string columnName_Picture = "Picture";
        public const string columnName_PictureFullname = "PictureFullname";
        public const string columnName_CreationDateTime = "CreationDateTime";
        public const string columnName_LastEditDateTime = "LastEditDateTime";
        /// <summary>
        /// These columns are hidden bookkeeping. The three Edited flags record per-row changes that
        /// DataTableToCategories reads back when saving, and Status holds the enum value that
        /// FormatRow colours the row from.
        /// </summary>
        private const string columnName_EditedSettings = "EditedSettings";
        private const string columnName_EditedMessages = "EditedMessages";
        private const string columnName_EditedPictures = "EditedPictures";
        private const string columnName_Status = "Status";
        private const string columnName_StatusPicture = "StatusPicture";
        /// <summary>
        /// Only present when CategoriesToDataTable is called with pShowCheck, so FormatGrid tests
        /// for it with Contains before touching it.
        /// </summary>
        public const string columnName_Checked = "Checked";
        /// <summary>
        /// Mirrors the last state passed to Group. Methods that walk or add rows save it, ungroup,
        /// and call Group(true) again afterwards when it was set.
        /// </summary>
        private bool grouped;
        /// <summary>
        /// Set by the AfterRowActivate handler and by SelectCategory. GetSelectedId,
        /// GetSelectedCode and GetContent read this field rather than grdCategories.ActiveRow.
        /// </summary>
        private UltraGridRow lastSelectedRow;
        /// <summary>
        /// Column visibility switches, loaded from the user configuration in Init for the active
        /// source and changed by the ShowColumns_* methods; FormatGrid turns them into Hidden
        /// states.
        /// </summary>
        private bool showColumns_Flags;
        private bool showColumns_Pictures;
        private bool showColumns_DateTimes;
        /// <summary>
        /// Editor-wide change marker, set by AddCategory, RemoveCategory and SetEdited.
        /// DataTableToCategories treats it as a reason to save even when no row carries an Edited
        /// flag.
        /// </summary>
        private bool edited;
        /// <summary>
        /// Chooses between GigaTouchGlobal.LocalDatabase and GigaTouchGlobal.CurrentPackage for
        /// nearly every lookup and write in the class; it is set only by Init.
        /// </summary>
        private bool isDatabaseGT;
        /// <summary>
        /// Replaced by a new helper each time FormatGrid runs, bound to grdCategories and
        /// ultraToolTipManager1.
        /// </summary>
        private UltraToolTipContextHelperForGrid ultraToolTipContextHelperForGrid;

        private System.ComponentModel.IContainer components;
        private UltraGrid grdCategories;
        private UltraToolTipManager ultraToolTipManager1;
        private UltraPanel grpHeader;
        private UltraPanel grpFill;
        private UltraLabel lblFillValue;
        private UltraPictureBox picFill;
        private UltraLabel lblFillTitle;
        private UltraPanel grpStatus;
        private UltraLabel lblStatusValue;
        private UltraPictureBox picStatus;
        private UltraLabel lblStatusTitle;
        private UltraLabel lblTitle;

        public bool Grouped { get { return grouped; } }
        /// <summary>
        /// Reports only the editor-wide flag, not the per-row Edited columns.
        /// </summary>
        public bool Edited { get { return edited; } }

        public editorCategories()
        {
            // Only builds the controls; the grid holds no data until Init binds a table.
            InitializeComponent();
        }

        #region Init and colors

        /// <summary>
        /// Must run before the other methods, because it sets isDatabaseGT, which they all branch
        /// on. The returned code comes from CategoriesToDataTable and FormatGrid only; an exception
        /// here is logged but does not change the code, so a failure after the table is built can
        /// still return Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(bool pIsDatabaseGT)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            DataTable dt = null;

            try
            {
                // Stored before InitMessages runs, because the title text is picked from it.
                this.isDatabaseGT = pIsDatabaseGT;

                this.InitMessages();
                this.InitColors();

                if (this.isDatabaseGT)
                {
                    // The visibility flags must be loaded before FormatGrid runs below, since it
                    // hides the Visible, Picture and date columns from them.
                    this.showColumns_Flags = Program.UserConfig.VisualizedDatabaseColumns.Cat_GT_flags;
                    this.showColumns_Pictures = Program.UserConfig.VisualizedDatabaseColumns.Cat_GT_pictures;
                    this.showColumns_DateTimes = Program.UserConfig.VisualizedDatabaseColumns.Cat_GT_datetimes;

                    // If any link of this chain is null, dt stays null and the grid is bound to no
                    // data.
                    if (GigaTouchGlobal.LocalDatabase != null && GigaTouchGlobal.LocalDatabase.Database != null && GigaTouchGlobal.LocalDatabase.Database.Categories != null)
                    {
                        // pPopupTable and pShowCheck are both false, so the table gets the full
                        // editor column set without a Checked column, which FormatGrid expects.
                        result = editorCategories.CategoriesToDataTable(GigaTouchGlobal.LocalDatabase.Database.Categories, this.isDatabaseGT, false, false, out dt);
                    }
                }
                else
                {
                    this.showColumns_Flags = Program.UserConfig.VisualizedDatabaseColumns.Cat_pack_flags;
                    this.showColumns_Pictures = Program.UserConfig.VisualizedDatabaseColumns.Cat_pack_pictures;
                    this.showColumns_DateTimes = Program.UserConfig.VisualizedDatabaseColumns.Cat_pack_datetimes;

                    if (GigaTouchGlobal.CurrentPackage != null && GigaTouchGlobal.CurrentPackage.Database != null && GigaTouchGlobal.CurrentPackage.Database.Categories != null)
                    {
                        result = editorCategories.CategoriesToDataTable(GigaTouchGlobal.CurrentPackage.Database.Categories, this.isDatabaseGT, false, false, out dt);
                    }
                }

                // Setting DataSource raises the grid's InitializeLayout event, whose handler runs
                // InitializeGridLayout. FormatGrid then sets captions, visibility, widths and row
                // colours on the newly created columns.
                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.grdCategories.DataSource = dt;
                    result = this.FormatGrid();
                    if (result == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The filter row gets activation here. GetSelectedId and GetSelectedCode
                        // report NoRowSelected while the remembered row is a filter row.
                        this.grdCategories.Rows.FilterRow.Activate();
                    }
                }

                // Runs whether or not the table was built, so the header always reflects the
                // shared collection.
                this.UpdateHeader();
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Public, so the texts can be reapplied later. The status title reuses the Status column
        /// key as its resource name, and a colon is appended to both titles.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitMessages()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.isDatabaseGT)
                {
                    this.lblTitle.Text = LocalizationManager.GetString("GTCategoryEditorTitle");
                }
                else
                {
                    this.lblTitle.Text = LocalizationManager.GetString("PackageCategoryEditorTitle");
                }

                this.lblStatusTitle.Text = LocalizationManager.GetString(columnName_Status) + ":";
                this.lblFillTitle.Text = LocalizationManager.GetString("FillCount") + ":";
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Applies the shared GigaTouchGlobal styling to every header label and picture box, passed
        /// by ref. The left alignments are set after StandardizeLabel, so they override whatever
        /// alignment that styling applied.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitColors()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.grpHeader.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;

                GigaTouchGlobal.StandardizeLabel(ref this.lblTitle);
                this.lblTitle.Appearance.TextHAlign = HAlign.Left;

                GigaTouchGlobal.StandardizeLabel(ref this.lblStatusTitle);

                GigaTouchGlobal.StandardizeLabel(ref this.lblStatusValue);
                this.lblStatusValue.Appearance.TextHAlign = HAlign.Left;
                GigaTouchGlobal.StandardizePictureBox(ref this.picStatus);

                GigaTouchGlobal.StandardizeLabel(ref this.lblFillTitle);

                GigaTouchGlobal.StandardizeLabel(ref this.lblFillValue);
                this.lblFillValue.Appearance.TextHAlign = HAlign.Left;
                GigaTouchGlobal.StandardizePictureBox(ref this.picFill);
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Updates the header with the current status of the category database and the number of categories used.
        /// </summary>
        /// <returns></returns>
        private GigaTouchGlobal.RetCodes UpdateHeader()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.DatabaseElementStatus status = GigaTouchGlobal.DatabaseElementStatus.Available;
            int categoriesNumber = 0;
            int categoriesMaxNumber = 0;

            // A null database or package, for example when Init found no collection, throws here;
            // the exception is logged and its code returned.
            try
            {
                // Categories includes the default category, which the grid never shows, and both
                // numbers drop one. With Count 11 and MaxCount 201 the label reads 10/200.
                if (this.isDatabaseGT)
                {
                    // GetWorstStatus receives the GT database in its second argument and a true
                    // flag here, while the package branch passes its database first and false.
                    status = GigaTouchGlobal.LocalDatabase.Database.Categories.GetWorstStatus(null, GigaTouchGlobal.LocalDatabase.Database, true);

                    categoriesNumber = GigaTouchGlobal.LocalDatabase.Database.Categories.Categories.Count - 1;
                    categoriesMaxNumber = GigaTouchGlobal.LocalDatabase.Database.Categories.MaxCount - 1;
                }
                else
                {
                    status = GigaTouchGlobal.CurrentPackage.Database.Categories.GetWorstStatus(GigaTouchGlobal.CurrentPackage.Database, null, false);

                    categoriesNumber = GigaTouchGlobal.CurrentPackage.Database.Categories.Categories.Count - 1;
                    categoriesMaxNumber = GigaTouchGlobal.CurrentPackage.Database.Categories.MaxCount - 1;
                }

                // The enum name of the worst status is used directly as the localization key for
                // the status label.
                this.lblStatusValue.Text = LocalizationManager.GetString(status.ToString());
                this.picStatus.Image = GigaTouchGlobal.GetDatabaseElementStatusPicture(status);

                this.lblFillValue.Text = categoriesNumber + "/" + categoriesMaxNumber.ToString();
                // The fill picture is chosen by GigaTouchGlobal from the same two numbers shown in
                // the label.
                this.picFill.Image = GigaTouchGlobal.GetDatabaseFillPicture(categoriesNumber, categoriesMaxNumber);
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        #endregion

        /// <summary>
        /// Builds a table of the categories, skipping the default category. dt is created before
        /// the try, so it is never null on return. With pPopupTable true only Checked, Id, CodeGT,
        /// Name, Picture and Visible exist; the editor grid needs the full set. An exception is
        /// logged and its code returned, and leaves dt with the rows added so far.
        /// </summary>
        public static GigaTouchGlobal.RetCodes CategoriesToDataTable(XmlCommon_Categories pCategories, bool pIsDatabaseGT, bool pPopupTable, bool pShowCheck, out DataTable dt)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            DataRow dr = null;
            List<DataColumn> aColumn = null;
            GigaTouchGlobal.DatabaseElementStatus status = GigaTouchGlobal.DatabaseElementStatus.Available;

            dt = new DataTable();

            try
            {
                // Columns are gathered in a list and added with one AddRange, in the order written
                // here, which is the order the bound grid receives them. The popup variant keeps
                // only the identity, display and Visible columns.
                aColumn = new List<DataColumn>();

                if (pShowCheck)
                {
                    aColumn.Add(new DataColumn(columnName_Checked, Type.GetType("System.Boolean")));
                }

                aColumn.Add(new DataColumn(columnName_Id, Type.GetType("System.Int32")));
                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_CodeNW, Type.GetType("System.String")));
                }

                aColumn.Add(new DataColumn(columnName_CodeGT, Type.GetType("System.String")));
                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_CodeVM, Type.GetType("System.String")));
                }

                aColumn.Add(new DataColumn(columnName_Name, Type.GetType("System.String")));
                // Picture holds an Image object, so the table carries the thumbnails themselves;
                // the value from GetPictureFullName is kept separately in PictureFullname.
                aColumn.Add(new DataColumn(columnName_Picture, typeof(System.Drawing.Image)));
                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_PictureFullname, Type.GetType("System.String")));
                }

                aColumn.Add(new DataColumn(columnName_Visible, Type.GetType("System.Boolean")));
                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_CreationDateTime, Type.GetType("System.DateTime")));
                }

                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_LastEditDateTime, Type.GetType("System.DateTime")));
                }

                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_Links, Type.GetType("System.String")));
                }

                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_LinksString, Type.GetType("System.String")));
                }

                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_ReadOnly, Type.GetType("System.Boolean")));
                }

                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_EditedSettings, Type.GetType("System.Boolean")));
                }

                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_EditedMessages, Type.GetType("System.Boolean")));
                }

                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_EditedPictures, Type.GetType("System.Boolean")));
                }

                if (!pPopupTable)
                {
                    // Typed as the enum itself so FormatRow can cast the cell value straight back
                    // to DatabaseElementStatus.
                    aColumn.Add(new DataColumn(columnName_Status, typeof(GigaTouchGlobal.DatabaseElementStatus)));
                }

                if (!pPopupTable)
                {
                    aColumn.Add(new DataColumn(columnName_StatusPicture, typeof(System.Drawing.Image)));
                }

                dt.Columns.AddRange(aColumn.ToArray());
                aColumn = null;

                // A null collection yields a table with all columns and no rows, and the result
                // stays Ok.
                if (pCategories != null)
                {
                    foreach (XmlCommon_Category aCategory in pCategories.Categories)
                    {
                        // The default category never gets a row; DataTableToCategories inserts it
                        // back at index 0 when saving, so it cannot be removed from this grid.
                        if (aCategory.Id != pCategories.DefaultCategory.Id)
                        {
                            status = GigaTouchGlobal.DatabaseElementStatus.Available;

                            dr = dt.NewRow();

                            if (pShowCheck)
                            {
                                dr[columnName_Checked] = false;
                            }

                            dr[columnName_Id] = aCategory.Id;
                            if (!pPopupTable)
                            {
                                dr[columnName_CodeNW] = aCategory.CodeNW;
                            }

                            dr[columnName_CodeGT] = aCategory.CodeGT;
                            if (!pPopupTable)
                            {
                                dr[columnName_CodeVM] = aCategory.CodeVM;
                            }

                            dr[columnName_Visible] = aCategory.Visible;
                            if (!pPopupTable)
                            {
                                dr[columnName_ReadOnly] = aCategory.ReadOnly;
                            }

                            if (!pPopupTable)
                            {
                                dr[columnName_CreationDateTime] = aCategory.CreationDateTime;
                            }

                            if (!pPopupTable)
                            {
                                dr[columnName_LastEditDateTime] = aCategory.LastEditDateTime;
                            }

                            // Text ids are the category Id offset by the collection's
                            // NamesFirstId; if NamesFirstId were 1000, category 7's name would be
                            // text 1007. The lookup goes to the database chosen by pIsDatabaseGT,
                            // not to pCategories.
                            if (pIsDatabaseGT)
                            {
                                dr[columnName_Name] = GigaTouchGlobal.LocalDatabase.GetText(aCategory.Id + pCategories.NamesFirstId);
                            }
                            else
                            {
                                dr[columnName_Name] = GigaTouchGlobal.CurrentPackage.Database.GetText(aCategory.Id + pCategories.NamesFirstId);
                            }

                            // Picture ids use the same offset scheme with PicturesFirstId, and
                            // both the thumbnail and the full name are taken for the current
                            // language of the chosen source.
                            if (pIsDatabaseGT)
                            {
                                dr[columnName_Picture] = GigaTouchGlobal.LocalDatabase.GetPictureThumb(aCategory.Id + pCategories.PicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                                if (!pPopupTable)
                                {
                                    dr[columnName_PictureFullname] = GigaTouchGlobal.LocalDatabase.GetPictureFullName(aCategory.Id + pCategories.PicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                                }
                            }
                            else
                            {
                                dr[columnName_Picture] = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(aCategory.Id + pCategories.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                                if (!pPopupTable)
                                {
                                    dr[columnName_PictureFullname] = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(aCategory.Id + pCategories.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                                }
                            }

                            // Links keeps the raw linked-codes string, used by UpdateRowElements
                            // and UpdateRow to detect changes; LinksString is the readable label
                            // text that FormatGrid shows instead.
                            if (!pPopupTable)
                            {
                                dr[columnName_Links] = aCategory.LinkedCodesString;
                                if (pIsDatabaseGT)
                                {
                                    dr[columnName_LinksString] = GigaTouchGlobal.LocalDatabase.Database.GetLinkedLabelsString(aCategory.Links);
                                }
                                else
                                {
                                    dr[columnName_LinksString] = GigaTouchGlobal.CurrentPackage.Database.GetLinkedLabelsString(aCategory.Links);
                                }
                            }

                            // Freshly loaded rows start unedited; only later changes set these
                            // flags.
                            if (!pPopupTable)
                            {
                                dr[columnName_EditedSettings] = false;
                            }

                            if (!pPopupTable)
                            {
                                dr[columnName_EditedMessages] = false;
                            }

                            if (!pPopupTable)
                            {
                                dr[columnName_EditedPictures] = false;
                            }

                            // The status combines the product list, whether the GT code is unique
                            // in the stored collection, and the category's name text; the boolean
                            // second argument is true only for the GT database.
                            if (!pPopupTable)
                            {
                                if (pIsDatabaseGT)
                                {
                                    status = aCategory.GetStatus(GigaTouchGlobal.LocalDatabase.Database.Products, true, GigaTouchGlobal.LocalDatabase.Database.Categories.CategoryCodeIsUnique(aCategory.CodeGT), GigaTouchGlobal.LocalDatabase.GetText(aCategory.Id + pCategories.NamesFirstId));
                                }
                                else
                                {
                                    status = aCategory.GetStatus(GigaTouchGlobal.CurrentPackage.Database.Products, false, GigaTouchGlobal.CurrentPackage.Database.Categories.CategoryCodeIsUnique(aCategory.CodeGT), GigaTouchGlobal.CurrentPackage.GetText(aCategory.Id + pCategories.NamesFirstId));
                                }
                                dr[columnName_Status] = status;
                                dr[columnName_StatusPicture] = GigaTouchGlobal.GetDatabaseElementStatusPicture(status);
                            }

                            // The row is added to the table only after all its cells are filled.
                            dt.Rows.Add(dr);
                        }
                    }
                }
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Rebuilds a category collection from the grid rows and decides whether a save is needed.
        /// The result starts as SaveUnnecessary and becomes Ok when edited is set or any row
        /// carries an Edited flag, and along the way the GT database or the package content types
        /// are marked edited. pCategories stays null unless the rows were read.
        /// </summary>
        private GigaTouchGlobal.RetCodes DataTableToCategories(out XmlCommon_Categories pCategories)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.SaveUnnecessary;
            XmlCommon_Category aCategory = null;
            bool groupedStateToRestore = false;
            List<XmlCommon_Category> aCategoriesListToSave = null;

            pCategories = null;

            try
            {
                // Ends any in-progress cell edit before cells are read, so the values read below
                // are those the editor shows.
                if (this.grdCategories.ActiveCell != null)
                {
                    if (this.grdCategories.ActiveCell.IsInEditMode)
                    {
                        this.grdCategories.ActiveCell.EditorResolved.ExitEditMode(true, true);
                    }
                }

                // Grouping is removed so that grdCategories.Rows yields the category rows
                // directly, as the non-grouped branch of SelectCategory also assumes.
                groupedStateToRestore = this.grouped;
                if (this.Grouped)
                {
                    result = this.Group(false);
                }

                // SaveUnnecessary passes as well, because it is still the starting value when no
                // ungrouping was needed.
                if (result == GigaTouchGlobal.RetCodes.Ok || result == GigaTouchGlobal.RetCodes.SaveUnnecessary)
                {
                    if (this.grdCategories.DataSource != null)
                    {
                        // Editor-wide edits, such as an added or removed row, mark both the
                        // settings and the picture content of a package as edited.
                        if (this.edited)
                        {
                            result = GigaTouchGlobal.RetCodes.Ok;

                            if (this.isDatabaseGT)
                            {
                                GigaTouchGlobal.LocalDatabase.Edited = true;
                            }
                            else
                            {
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.CategorySettings);
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.CategoryPicture);
                            }
                        }

                        // The list exists only when a table is bound; otherwise pCategories stays
                        // null and no collection is built.
                        aCategoriesListToSave = new List<XmlCommon_Category>();
                        foreach (UltraGridRow aRow in this.grdCategories.Rows)
                        {
                            // Only codes, flags, dates and links are copied from the row; names
                            // and pictures are read by id from the database elsewhere, not kept in
                            // the collection built here.
                            aCategory = new XmlCommon_Category();

                            // These direct casts need every cell filled, as CategoriesToDataTable
                            // and AddCategory do; a DBNull cell throws, and the catch returns the
                            // logged code.
                            aCategory.Id = (int)aRow.Cells[columnName_Id].Value;
                            aCategory.CodeNW = (string)aRow.Cells[columnName_CodeNW].Value;
                            aCategory.CodeGT = (string)aRow.Cells[columnName_CodeGT].Value;
                            aCategory.CodeVM = (string)aRow.Cells[columnName_CodeVM].Value;
                            aCategory.Visible = (bool)aRow.Cells[columnName_Visible].Value;
                            aCategory.ReadOnly = (bool)aRow.Cells[columnName_ReadOnly].Value;

                            aCategory.CreationDateTime = (DateTime)aRow.Cells[columnName_CreationDateTime].Value;
                            aCategory.LastEditDateTime = (DateTime)aRow.Cells[columnName_LastEditDateTime].Value;

                            aCategory.LinkedCodesString = (string)aRow.Cells[columnName_Links].Value;

                            // Settings or message changes mark CategorySettings and picture
                            // changes mark CategoryPicture for a package; the GT database has a
                            // single Edited flag for both.
                            if ((bool)aRow.Cells[columnName_EditedSettings].Value || (bool)aRow.Cells[columnName_EditedMessages].Value)
                            {
                                if (this.isDatabaseGT)
                                {
                                    GigaTouchGlobal.LocalDatabase.Edited = true;
                                }
                                else
                                {
                                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.CategorySettings);
                                }
                                result = GigaTouchGlobal.RetCodes.Ok;
                            }

                            if ((bool)aRow.Cells[columnName_EditedPictures].Value)
                            {
                                if (this.isDatabaseGT)
                                {
                                    GigaTouchGlobal.LocalDatabase.Edited = true;
                                }
                                else
                                {
                                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.CategoryPicture);
                                }
                                result = GigaTouchGlobal.RetCodes.Ok;
                            }

                            aCategoriesListToSave.Add(aCategory);
                        }
                    }
                }
                // The collection is built from the stored one of the active source, a plain
                // XmlCommon_Categories for GT and an XmlCategories_Categories for a package. Its
                // list is then cleared and refilled with the default category first, followed by
                // the rows in grid order.
                if (aCategoriesListToSave != null)
                {
                    if (this.isDatabaseGT)
                    {
                        pCategories = new XmlCommon_Categories(GigaTouchGlobal.LocalDatabase.Database.Categories);
                        aCategoriesListToSave.Insert(0, new XmlCommon_Category(GigaTouchGlobal.LocalDatabase.Database.Categories.DefaultCategory));
                    }
                    else
                    {
                        pCategories = new XmlCategories_Categories(GigaTouchGlobal.CurrentPackage.Database.Categories);
                        aCategoriesListToSave.Insert(0, new XmlCommon_Category(GigaTouchGlobal.CurrentPackage.Database.Categories.DefaultCategory));
                    }
                    pCategories.Categories.Clear();
                    pCategories.Categories.AddRange(aCategoriesListToSave);
                }
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            // Placed after the catch, so grouping comes back even when reading failed; the result
            // of Group is ignored here.
            if (groupedStateToRestore == true)
            {
                this.Group(true);
            }

            return result;
        }

        /// <summary>
        /// Commits the grid rows to the shared store. DataTableToCategories builds the collection,
        /// Sort orders it, and a new collection built from it replaces GigaTouchGlobal's categories
        /// for the active source. A SaveUnnecessary result skips everything after the build and is
        /// returned unchanged; an exception is logged without changing the returned code.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveCategoriesToDatabase()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Categories theXmlFile = null;

            try
            {
                result = this.DataTableToCategories(out theXmlFile);

                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Sorting runs only when the build returned Ok, and any other code from Sort
                    // stops the replacement below.
                    result = theXmlFile.Sort();
                }

                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    // For a package, InitMarker is set on the built collection before it is
                    // wrapped in a new XmlCategories_Categories that becomes the package's
                    // categories.
                    if (!this.isDatabaseGT)
                    {
                        ((XmlCategories_Categories)theXmlFile).InitMarker = 1;
                        GigaTouchGlobal.CurrentPackage.Database.Categories = new XmlCategories_Categories((XmlCategories_Categories)theXmlFile);
                    }
                    else
                    {
                        GigaTouchGlobal.LocalDatabase.Database.Categories = new XmlCommon_Categories(theXmlFile);
                    }

                    // The rows are rechecked against the replaced collection, so Id, links, status
                    // and colour match it. The first row is then activated, or none when the grid
                    // is empty.
                    this.UpdateRowElements();

                    grdCategories.ActiveRow = null;
                    if (grdCategories.Rows.Count > 0)
                    {
                        grdCategories.ActiveRow = grdCategories.Rows[0];
                    }
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
            return result;
        }

        /// <summary>
        /// Raised by the grid when its layout is created, for example when Init sets DataSource.
        /// </summary>
        private void grdCategories_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                this.InitializeGridLayout();
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        /// <summary>
        /// Sets every column of every band to NoEdit, so nothing is typed into the grid; category
        /// changes reach it only through this class's methods such as UpdateRow and AddCategory.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitializeGridLayout()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                System.Diagnostics.Trace.Write("Initialize");

                result = GigaTouchGlobal.StandardizeGrid(ref this.grdCategories, true);

                // Cell tips are shown, which lets text cut off by the ellipsis trimming set on the
                // cell appearance be read in full.
                this.grdCategories.DisplayLayout.Override.TipStyleCell = TipStyle.Show;
                for (int i = 0; i < this.grdCategories.DisplayLayout.Bands.Count; i++)
                {
                    for (int j = 0; j < this.grdCategories.DisplayLayout.Bands[i].Columns.Count; j++)
                    {
                        this.grdCategories.DisplayLayout.Bands[i].Columns[j].CellActivation = Activation.NoEdit;
                    }
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Applies captions, visibility, widths, row colours, date styles and a tooltip helper to
        /// the bound table. It expects the full editor column set, because most columns are
        /// accessed without a Contains check. The ShowColumns_* methods call it again, so each step
        /// must be safe to repeat.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatGrid()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region Set contents

                // Each header caption is the localized string for its column key, across all
                // bands.
                for (int i = 0; i < this.grdCategories.DisplayLayout.Bands.Count; i++)
                {
                    for (int j = 0; j < this.grdCategories.DisplayLayout.Bands[i].Columns.Count; j++)
                    {
                        this.grdCategories.DisplayLayout.Bands[i].Columns[j].Header.Caption = LocalizationManager.GetString(this.grdCategories.DisplayLayout.Bands[i].Columns[j].Key);
                    }
                }

                #endregion

                #region Configure columns

                // Visible, Picture and the two date columns follow the showColumns flags. CodeGT,
                // Name, LinksString and StatusPicture are always shown, and the Id, other codes
                // and bookkeeping columns are always hidden.
                if (this.grdCategories.DisplayLayout.Bands[0].Columns.Contains(columnName_Checked)) { this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Checked].Hidden = false; }
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = true;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_CodeNW].Hidden = true;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_CodeGT].Hidden = false;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_CodeVM].Hidden = true;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Visible].Hidden = !this.showColumns_Flags;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Hidden = true;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Picture].Hidden = !this.showColumns_Pictures;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_PictureFullname].Hidden = true;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_CreationDateTime].Hidden = !this.showColumns_DateTimes;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_LastEditDateTime].Hidden = !this.showColumns_DateTimes;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Links].Hidden = true;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_LinksString].Hidden = false;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_EditedSettings].Hidden = true;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_EditedMessages].Hidden = true;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_EditedPictures].Hidden = true;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Status].Hidden = true;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_StatusPicture].Hidden = false;

                // Hidden columns get width 0; Checked, Links and LinksString are guarded by
                // Contains before their widths are set.
                if (this.grdCategories.DisplayLayout.Bands[0].Columns.Contains(columnName_Checked)) { this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Checked].Width = 30; }
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 100;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_CodeNW].Width = 0;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_CodeGT].Width = 150;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_CodeVM].Width = 0;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Visible].Width = 100;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Width = 0;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 200;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Picture].Width = 150;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_PictureFullname].Width = 0;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_CreationDateTime].Width = 70;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_LastEditDateTime].Width = 70;
                if (this.grdCategories.DisplayLayout.Bands[0].Columns.Contains(columnName_Links)) { this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Links].Width = 0; }
                if (this.grdCategories.DisplayLayout.Bands[0].Columns.Contains(columnName_LinksString)) { this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_LinksString].Width = 250; }
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_EditedSettings].Width = 0;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_EditedMessages].Width = 0;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_EditedPictures].Width = 0;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Status].Width = 0;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_StatusPicture].Width = 50;

                #endregion

                #region Color rows

                // Colours each top-level row from its status; a non-Ok result stops the loop and
                // becomes the method's result.
                for (int i = 0; i < this.grdCategories.Rows.Count; i++)
                {
                    result = this.FormatRow(this.grdCategories.Rows[i]);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }

                #endregion

                // Gives both date columns the DateTime style.
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_CreationDateTime].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;
                this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_LastEditDateTime].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DateTime;

                // A new helper is created on every call, tying the grid to ultraToolTipManager1.
                ultraToolTipContextHelperForGrid = new UltraToolTipContextHelperForGrid(this.grdCategories, this.ultraToolTipManager1);
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
            return result;
        }

        /// <summary>
        /// Colours one row from its Status cell. The listed Inactive statuses, the listed Warning
        /// statuses and the listed Error statuses each map to their own GigaTouchGlobal colour set,
        /// and any other value, Available included, gets the standard set. Border colours reuse the
        /// two back colours. A null row is skipped, and an exception such as a DBNull status is
        /// logged while Ok is still returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatRow(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.DatabaseElementStatus status = GigaTouchGlobal.DatabaseElementStatus.Available;

            try
            {
                if (pRow != null)
                {
                    #region Color rows

                    status = (GigaTouchGlobal.DatabaseElementStatus)pRow.Cells[columnName_Status].Value;

                    switch (status)
                    {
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
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Error_Available;
                            break;

                        default:
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack1_Standard_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                            break;
                    }

                    #endregion
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
            return result;
        }

        /// <summary>
        /// Switches a cell's gradient style between Vertical for an edited cell and GlassRight37
        /// otherwise; a null cell is ignored.
        /// </summary>
        private void SetCellBackColor(UltraGridCell cell, bool cellIsEdited)
        {
            if (cell != null)
            {
                if (cellIsEdited)
                {
                    cell.Appearance.BackGradientStyle = GradientStyle.Vertical;
                }
                else
                {
                    cell.Appearance.BackGradientStyle = GradientStyle.GlassRight37;
                }
            }
        }

        /// <summary>
        /// Refreshes the names and pictures of every row for the current language
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes SetDefaultLanguageId()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Child-band rows are visited as well as top-level rows, so a grouped layout is
                // covered; a failing row stops both loops through the result checks.
                foreach (UltraGridRow row in this.grdCategories.Rows)
                {
                    result = this.SetDefaultLanguageId(row);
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
                                result = this.SetDefaultLanguageId(childRow);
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
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Looks the category up by the row's Id, then reloads Name, Picture and PictureFullname
        /// with the same offset ids as CategoriesToDataTable. A row whose Id matches no category is
        /// left untouched, and codes and status are never changed here.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetDefaultLanguageId(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Category aCategory = null;
            int id = -1;

            try
            {
                if (pRow != null)
                {
                    id = (int)pRow.Cells[columnName_Id].Value;
                    if (this.isDatabaseGT)
                    {
                        aCategory = GigaTouchGlobal.LocalDatabase.Database.GetCategory(id);
                    }
                    else
                    {
                        aCategory = GigaTouchGlobal.CurrentPackage.Database.GetCategory(id);
                    }
                    if (aCategory != null)
                    {
                        if (this.isDatabaseGT)
                        {
                            pRow.Cells[columnName_Name].Value = GigaTouchGlobal.LocalDatabase.GetText(aCategory.Id + GigaTouchGlobal.LocalDatabase.Database.Categories.NamesFirstId);
                            pRow.Cells[columnName_Picture].Value = GigaTouchGlobal.LocalDatabase.GetPictureThumb(aCategory.Id + GigaTouchGlobal.LocalDatabase.Database.Categories.PicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                            pRow.Cells[columnName_PictureFullname].Value = GigaTouchGlobal.LocalDatabase.GetPictureFullName(aCategory.Id + GigaTouchGlobal.LocalDatabase.Database.Categories.PicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                        }
                        else
                        {
                            pRow.Cells[columnName_Name].Value = GigaTouchGlobal.CurrentPackage.Database.GetText(aCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.NamesFirstId);
                            pRow.Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(aCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                            pRow.Cells[columnName_PictureFullname].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(aCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                        }
                    }
                }
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Sets the editor-wide flag and writes the same value into all three Edited columns of
        /// every row, child-band rows included; a failing row stops the walk.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pValue)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.edited = pValue;

                foreach (UltraGridRow row in this.grdCategories.Rows)
                {
                    result = this.SetEdited(row, pValue);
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
                                result = this.SetEdited(childRow, pValue);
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
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Needs a non-null row that has the three Edited columns; otherwise the exception is
        /// logged and returned as the code.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(UltraGridRow pRow, bool pValue)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                pRow.Cells[columnName_EditedSettings].Value = pValue;
                pRow.Cells[columnName_EditedMessages].Value = pValue;
                pRow.Cells[columnName_EditedPictures].Value = pValue;
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Returns immediately; the header and grid are docked, so they follow the control's size.
        /// </summary>
        public override void AdaptToNewSize()
        {
            return;
        }

        /// <summary>
        /// Grouping switches to the OutlookGroupBy view and adds Visible as a descending group-by
        /// sort column. Ungrouping removes only that column and goes back to the Horizontal view
        /// only when no sorted column remains, so a sort made by clicking headers keeps the
        /// group-by view. grouped changes only when no exception occurs; the result starts as Fail,
        /// which an exception leaves in place.
        /// </summary>
        public GigaTouchGlobal.RetCodes Group(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (stateToSet)
                {
                    this.grdCategories.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
                    this.grdCategories.DisplayLayout.Bands[0].SortedColumns.Add(this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Visible], true, true);
                    result = GigaTouchGlobal.RetCodes.Ok;
                }
                else
                {
                    if (this.grdCategories.DisplayLayout.Bands[0].SortedColumns.Contains(this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Visible]))
                    {
                        this.grdCategories.DisplayLayout.Bands[0].SortedColumns.Remove(this.grdCategories.DisplayLayout.Bands[0].Columns[columnName_Visible]);
                    }
                    if (this.grdCategories.DisplayLayout.Bands[0].SortedColumns.Count == 0)
                    {
                        this.grdCategories.DisplayLayout.ViewStyleBand = ViewStyleBand.Horizontal;
                    }
                    result = GigaTouchGlobal.RetCodes.Ok;
                }
                this.grouped = stateToSet;
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Stores the choice, writes it to the configuration slot of the active source, saves the
        /// user configuration with Overwrite, and reformats the grid so the Visible column's Hidden
        /// state follows.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_Flags(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                this.showColumns_Flags = stateToSet;
                if (this.isDatabaseGT)
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Cat_GT_flags = stateToSet;
                }
                else
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Cat_pack_flags = stateToSet;
                }
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                result = this.FormatGrid();
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Stores the choice in the field and in the configuration slot of the active source, then
        /// reformats the grid so the Picture column follows it.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_Pictures(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                this.showColumns_Pictures = stateToSet;
                if (this.isDatabaseGT)
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Cat_GT_pictures = stateToSet;
                }
                else
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Cat_pack_pictures = stateToSet;
                }
                result = this.FormatGrid();
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Stores the choice in the field and in the configuration slot of the active source, then
        /// reformats the grid so both date columns follow it.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_DateTimes(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                this.showColumns_DateTimes = stateToSet;
                if (this.isDatabaseGT)
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Cat_GT_datetimes = stateToSet;
                }
                else
                {
                    Program.UserConfig.VisualizedDatabaseColumns.Cat_pack_datetimes = stateToSet;
                }
                result = this.FormatGrid();
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }



        /// <summary>
        /// Remembers whichever row became active, possibly the filter row, which the GetSelected
        /// methods then reject.
        /// </summary>
        private void grdCategories_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                this.lastSelectedRow = this.grdCategories.ActiveRow;
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        /// <summary>
        /// Maps a screen point to the grid row under it and returns that row's Id, or -1 when there
        /// is none. The point is turned into grid client coordinates, then shifted by the position
        /// MouseUtilities.CorrectGetPosition returns for the original point; the element found
        /// there is walked up through its parents.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetEditorRightClickedRow(System.Drawing.Point pClickedPoint, out int pResult)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            System.Drawing.Point pointClicked;
            Infragistics.Win.UIElement theUIElement = null;
            Infragistics.Win.UltraWinGrid.RowUIElement gridRowUIElement = null;

            pResult = -1;
            try
            {
                pointClicked = this.grdCategories.PointToClient(new System.Drawing.Point(pClickedPoint.X, pClickedPoint.Y));

                System.Windows.Point pointClickedWpf = new System.Windows.Point(pClickedPoint.X, pClickedPoint.Y);
                pointClickedWpf = MouseUtilities.CorrectGetPosition(pointClickedWpf);

                theUIElement = this.grdCategories.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(pointClicked.X + (int)(pointClickedWpf.X), pointClicked.Y + (int)(pointClickedWpf.Y)));
                gridRowUIElement = null;
                if (theUIElement != null)
                {
                    // The empty loop body is intended: the loop only climbs parents until a
                    // RowUIElement or the root element is reached.
                    for (; theUIElement.GetType() != typeof(Infragistics.Win.UltraWinGrid.RowUIElement) && theUIElement.Parent != null; theUIElement = theUIElement.Parent)
                    {
                    }
                    if (theUIElement.GetType() == typeof(Infragistics.Win.UltraWinGrid.RowUIElement))
                    {
                        gridRowUIElement = (RowUIElement)theUIElement;
                        // A row without cells leaves the result at -1.
                        if (gridRowUIElement.Row != null && gridRowUIElement.Row.Cells.Count > 0)
                        {
                            pResult = (int)gridRowUIElement.Row.Cells[columnName_Id].Value;
                        }
                    }
                }
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Reads the Id from lastSelectedRow, not ActiveRow. No remembered row, or a filter row,
        /// gives NoRowSelected with pId still -1.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetSelectedId(out int pId)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            pId = -1;
            try
            {
                if (this.lastSelectedRow != null)
                {
                    if (!this.lastSelectedRow.IsFilterRow)
                    {
                        pId = (int)lastSelectedRow.Cells[editorCategories.columnName_Id].Value;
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
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Gets category code for last selected row, must be used before all selected rows are deleted
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes GetSelectedCode(out string pCode)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            // Same rules as GetSelectedId but returns CodeGT; pCode stays empty when nothing
            // usable is selected.
            pCode = "";
            try
            {
                if (this.lastSelectedRow != null)
                {
                    if (!this.lastSelectedRow.IsFilterRow)
                    {
                        pCode = (string)lastSelectedRow.Cells[editorCategories.columnName_CodeGT].Value;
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
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Resolves the remembered row to its category through the current package's database. With
        /// no remembered row it returns Ok and a null category, and any failing step also leaves
        /// the category null.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetContent(out XmlCommon_Category pCategory)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            int id = -1;

            pCategory = null;

            try
            {
                if (this.lastSelectedRow != null)
                {
                    result = this.GetSelectedId(out id);
                    if (result == GigaTouchGlobal.RetCodes.Ok)
                    {
                        result = GigaTouchGlobal.CurrentPackage.Database.GetCategory(id, out pCategory);
                    }
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        pCategory = null;
                    }
                }
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }
            return result;
        }

        /// <summary>
        /// Disposes only the grid control; any later method that touches grdCategories meets a
        /// disposed control.
        /// </summary>
        public void Clear()
        {
            this.grdCategories.Dispose();
        }

        #region Event Sending

        /// <summary>
        /// Each On method only raises its event and logs an exception thrown by a handler, so a
        /// failing handler never reaches the caller. RequestEdit's flag is true from AddCategory
        /// after a new row is created and false from a double-click.
        /// </summary>
        public event EventHandler<RequestEditEventArgs> RequestEdit;
        public virtual void OnRequestEdit(RequestEditEventArgs e)
        {
            try
            {
                if (RequestEdit != null)
                {
                    RequestEdit(this, e);
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        /// <summary>
        /// RequestGroup and RequestUngroup only notify listeners; the grid's grouping changes only
        /// when Group is called.
        /// </summary>
        public event EventHandler<EventArgs> RequestGroup;
        public virtual void OnRequestGroup(EventArgs e)
        {
            try
            {
                if (RequestGroup != null)
                {
                    RequestGroup(this, e);
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        public event EventHandler<EventArgs> RequestUngroup;
        public virtual void OnRequestUngroup(EventArgs e)
        {
            try
            {
                if (RequestUngroup != null)
                {
                    RequestUngroup(this, e);
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        /// <summary>
        /// The show and hide column events only notify listeners; visibility changes only through
        /// the ShowColumns_* methods.
        /// </summary>
        public event EventHandler<EventArgs> RequestShowColumns_Flags;
        public virtual void OnRequestShowColumns_Flags(EventArgs e)
        {
            try
            {
                if (RequestShowColumns_Flags != null)
                {
                    RequestShowColumns_Flags(this, e);
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        public event EventHandler<EventArgs> RequestHideColumns_Flags;
        public virtual void OnRequestHideColumns_Flags(EventArgs e)
        {
            try
            {
                if (RequestHideColumns_Flags != null)
                {
                    RequestHideColumns_Flags(this, e);
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        public event EventHandler<EventArgs> RequestShowColumns_Pictures;
        public virtual void OnRequestShowColumns_Pictures(EventArgs e)
        {
            try
            {
                if (RequestShowColumns_Pictures != null)
                {
                    RequestShowColumns_Pictures(this, e);
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        public event EventHandler<EventArgs> RequestHideColumns_Pictures;
        public virtual void OnRequestHideColumns_Pictures(EventArgs e)
        {
            try
            {
                if (RequestHideColumns_Pictures != null)
                {
                    RequestHideColumns_Pictures(this, e);
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        public event EventHandler<EventArgs> RequestShowColumns_DateTimes;
        public virtual void OnRequestShowColumns_DateTimes(EventArgs e)
        {
            try
            {
                if (RequestShowColumns_DateTimes != null)
                {
                    RequestShowColumns_DateTimes(this, e);
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        public event EventHandler<EventArgs> RequestHideColumns_DateTimes;
        public virtual void OnRequestHideColumns_DateTimes(EventArgs e)
        {
            try
            {
                if (RequestHideColumns_DateTimes != null)
                {
                    RequestHideColumns_DateTimes(this, e);
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        /// <summary>
        /// EditorObjectValueChanged and EditorRowRightClick are raised only through their public On
        /// methods; nothing else in this class raises them.
        /// </summary>
        public event EventHandler<EditorObjectValueChangedEventArgs> EditorObjectValueChanged;
        public virtual void OnEditorObjectValueChanged(EditorObjectValueChangedEventArgs e)
        {
            try
            {
                if (EditorObjectValueChanged != null)
                {
                    EditorObjectValueChanged(this, e);
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        public event EventHandler<EditorRowRightClickedEventArgs> EditorRowRightClick;
        public virtual void OnEditorRowRightClick(EditorRowRightClickedEventArgs e)
        {
            try
            {
                if (EditorRowRightClick != null)
                {
                    EditorRowRightClick(this, e);
                }
            }
            catch (Exception errEx)
            {
                GigaTouchGlobal.WriteException(errEx);
            }
        }

        #endregion

        #region Methods for updates

        #region UpdateRowElements all

        /// <summary>
        /// Called after a row is added, removed, or when the database is re-opened. Updates the whole datagrid
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes UpdateRowElements()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Top-level rows and their child-band rows are refreshed, and a non-Ok result
                // stops the walk. The single-row overload has no catch, so its exceptions end the
                // walk and are logged here.
                for (int i = 0; i < this.grdCategories.Rows.Count; i++)
                {
                    result = this.UpdateRowElements(this.grdCategories.Rows[i]);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }

                    if (this.grdCategories.Rows[i].ChildBands != null)
                    {
                        for (int j = 0; j < this.grdCategories.Rows[i].ChildBands.Count; j++)
                        {
                            for (int k = 0; k < this.grdCategories.Rows[i].ChildBands[j].Rows.Count; k++)
                            {
                                result = this.UpdateRowElements(this.grdCategories.Rows[i].ChildBands[j].Rows[k]);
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
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }
            return result;
        }

        /// <summary>
        /// Called after a row is added, removed, or when the database is re-opened. Updates a single grid row, reading the correct category linked
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes UpdateRowElements(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Category relatedCategory = null;
            GigaTouchGlobal.DatabaseElementStatus status = GigaTouchGlobal.DatabaseElementStatus.Available;
            string categoryCode = "";

            if (pRow != null)
            {
                // The row is matched to its category by CodeGT, and Id is then re-read from that
                // category. A code that no longer resolves leaves the row unchanged and returns
                // Ok.
                categoryCode = (string)pRow.Cells[columnName_CodeGT].Value;

                if (this.isDatabaseGT)
                {
                    relatedCategory = GigaTouchGlobal.LocalDatabase.Database.GetCategory(categoryCode);
                }
                else
                {
                    relatedCategory = GigaTouchGlobal.CurrentPackage.Database.GetCategory(categoryCode);
                }
                if (relatedCategory != null)
                {
                    pRow.Cells[columnName_Id].Value = relatedCategory.Id;
                    // Links are compared only when the cell holds a value. A changed string
                    // refreshes the readable labels and sets EditedSettings, so the next save
                    // treats the row as changed.
                    if (pRow.Cells[columnName_Links].Value != DBNull.Value)
                    {
                        if ((string)pRow.Cells[columnName_Links].Value != relatedCategory.LinkedCodesString)
                        {
                            pRow.Cells[columnName_Links].Value = relatedCategory.LinkedCodesString;
                            if (this.isDatabaseGT)
                            {
                                pRow.Cells[columnName_LinksString].Value = GigaTouchGlobal.LocalDatabase.Database.GetLinkedLabelsString(relatedCategory.Links);
                            }
                            else
                            {
                                pRow.Cells[columnName_LinksString].Value = GigaTouchGlobal.CurrentPackage.Database.GetLinkedLabelsString(relatedCategory.Links);
                            }
                            pRow.Cells[columnName_EditedSettings].Value = true;
                        }
                    }
                    // Status and colour are recomputed on every call, even when nothing else in
                    // the row changed.
                    if (this.isDatabaseGT)
                    {
                        status = relatedCategory.GetStatus(GigaTouchGlobal.LocalDatabase.Database.Products, true, GigaTouchGlobal.LocalDatabase.Database.Categories.CategoryCodeIsUnique(relatedCategory.CodeGT), GigaTouchGlobal.LocalDatabase.GetText(relatedCategory.Id + GigaTouchGlobal.LocalDatabase.Database.Categories.NamesFirstId));
                    }
                    else
                    {
                        status = relatedCategory.GetStatus(GigaTouchGlobal.CurrentPackage.Database.Products, false, GigaTouchGlobal.CurrentPackage.Database.Categories.CategoryCodeIsUnique(relatedCategory.CodeGT), GigaTouchGlobal.CurrentPackage.GetText(relatedCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.NamesFirstId));
                    }
                    pRow.Cells[columnName_Status].Value = status;
                    pRow.Cells[columnName_StatusPicture].Value = GigaTouchGlobal.GetDatabaseElementStatusPicture(status);

                    result = this.FormatRow(pRow);
                }
            }
            return result;
        }

        #endregion

        #region UpdateRow

        /// <summary>
        /// Pushes an edited category back into the grid. The category is fetched once by pNewCode,
        /// then every row whose CodeGT equals pOldCode, child-band rows included, is rewritten from
        /// it; passing the same code twice, as AddCategory does, refreshes a row in place. The
        /// header is refreshed afterwards, and exceptions from the per-row overload end the walk
        /// and are logged here.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRow(string pOldCode, string pNewCode, bool pEditedMessages, bool pEditedPictures)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Category aCategory = null;

            try
            {
                if (this.isDatabaseGT)
                {
                    aCategory = GigaTouchGlobal.LocalDatabase.Database.GetCategory(pNewCode);
                }
                else
                {
                    aCategory = GigaTouchGlobal.CurrentPackage.Database.GetCategory(pNewCode);
                }

                for (int i = 0; i < this.grdCategories.Rows.Count; i++)
                {
                    result = this.UpdateRow(pOldCode, pNewCode, aCategory, pEditedMessages, pEditedPictures, this.grdCategories.Rows[i]);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }

                    if (this.grdCategories.Rows[i].ChildBands != null)
                    {
                        for (int j = 0; j < this.grdCategories.Rows[i].ChildBands.Count; j++)
                        {
                            for (int k = 0; k < this.grdCategories.Rows[i].ChildBands[j].Rows.Count; k++)
                            {
                                result = this.UpdateRow(pOldCode, pNewCode, aCategory, pEditedMessages, pEditedPictures, this.grdCategories.Rows[i].ChildBands[j].Rows[k]);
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

                this.UpdateHeader();
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Touches only a row whose CodeGT equals pOldCode. Id, dates and CodeGT are overwritten
        /// outright, while CodeNW, CodeVM, Links and Visible are compared first and, when the cell
        /// is not DBNull and differs, updated and counted as a settings edit.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRow(string pOldCode, string pNewCode, XmlCommon_Category pNewCategory, bool pEditedMessages, bool pEditedPictures, UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            bool hasEditedFlag = false;
            GigaTouchGlobal.DatabaseElementStatus status = GigaTouchGlobal.DatabaseElementStatus.Available;

            if (pRow != null)
            {
                if ((string)pRow.Cells[columnName_CodeGT].Value == pOldCode)
                {
                    pRow.Cells[columnName_Id].Value = pNewCategory.Id;
                    pRow.Cells[columnName_CreationDateTime].Value = pNewCategory.CreationDateTime;
                    pRow.Cells[columnName_LastEditDateTime].Value = pNewCategory.LastEditDateTime;
                    pRow.Cells[columnName_CodeGT].Value = pNewCode;

                    if (pRow.Cells[columnName_CodeNW].Value != DBNull.Value)
                    {
                        if ((string)pRow.Cells[columnName_CodeNW].Value != pNewCategory.CodeNW)
                        {
                            pRow.Cells[columnName_CodeNW].Value = pNewCategory.CodeNW;
                            hasEditedFlag = true;
                        }
                    }

                    if (pRow.Cells[columnName_CodeVM].Value != DBNull.Value)
                    {
                        if ((string)pRow.Cells[columnName_CodeVM].Value != pNewCategory.CodeVM)
                        {
                            pRow.Cells[columnName_CodeVM].Value = pNewCategory.CodeVM;
                            hasEditedFlag = true;
                        }
                    }

                    if (pRow.Cells[columnName_Links].Value != DBNull.Value)
                    {
                        if ((string)pRow.Cells[columnName_Links].Value != pNewCategory.LinkedCodesString)
                        {
                            pRow.Cells[columnName_Links].Value = pNewCategory.LinkedCodesString;
                            if (this.isDatabaseGT)
                            {
                                pRow.Cells[columnName_LinksString].Value = GigaTouchGlobal.LocalDatabase.Database.GetLinkedLabelsString(pNewCategory.Links);
                            }
                            else
                            {
                                pRow.Cells[columnName_LinksString].Value = GigaTouchGlobal.CurrentPackage.Database.GetLinkedLabelsString(pNewCategory.Links);
                            }
                            hasEditedFlag = true;
                        }
                    }

                    if (pRow.Cells[columnName_Visible].Value != DBNull.Value)
                    {
                        if ((bool)pRow.Cells[columnName_Visible].Value != pNewCategory.Visible)
                        {
                            pRow.Cells[columnName_Visible].Value = pNewCategory.Visible;
                            hasEditedFlag = true;
                        }
                    }

                    // Names are re-read only when the caller reports edited messages, while
                    // pictures below are always reloaded.
                    if (pEditedMessages)
                    {
                        if (this.isDatabaseGT)
                        {
                            pRow.Cells[columnName_Name].Value = GigaTouchGlobal.LocalDatabase.GetText(pNewCategory.Id + GigaTouchGlobal.LocalDatabase.Database.Categories.NamesFirstId);
                        }
                        else
                        {
                            pRow.Cells[columnName_Name].Value = GigaTouchGlobal.CurrentPackage.Database.GetText(pNewCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.NamesFirstId);
                        }
                    }

                    if (this.isDatabaseGT)
                    {
                        pRow.Cells[columnName_Picture].Value = GigaTouchGlobal.LocalDatabase.GetPictureThumb(pNewCategory.Id + GigaTouchGlobal.LocalDatabase.Database.Categories.PicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                        pRow.Cells[columnName_PictureFullname].Value = GigaTouchGlobal.LocalDatabase.GetPictureFullName(pNewCategory.Id + GigaTouchGlobal.LocalDatabase.Database.Categories.PicturesFirstId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                    }
                    else
                    {
                        // The review entry for the picture is found through the row's current
                        // PictureFullname, before that cell is overwritten further down; swapping
                        // these steps would search for the new name instead.
                        int groupIndex = -1;
                        int fileIndex = -1;

                        groupIndex = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetGroupIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.CategoryPictures);
                        if (groupIndex != -1)
                        {
                            fileIndex = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].GetFileIndex((string)pRow.Cells[columnName_PictureFullname].Value);
                        }

                        if (fileIndex != -1)
                        {
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Name_Original = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId);
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Name_Shown = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId);
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Name_Send = GigaTouchGlobal.CurrentPackage.GetPictureName(pNewCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId);

                            // Saved is true when the picture's location is Repository, and Sent
                            // copies it. The picture path goes to Path_Win_Original for a saved
                            // picture and to Path_Win_Edited otherwise.
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Saved = GigaTouchGlobal.CurrentPackage.GetPictureLocation(pNewCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId) == GigaTouchGlobal.MediaLocation.Repository;
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Sent = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Saved;
                            if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Saved)
                            {
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Path_Win_Original = GigaTouchGlobal.CurrentPackage.GetPicturePath(pNewCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId);
                            }
                            else
                            {
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[fileIndex].Path_Win_Edited = GigaTouchGlobal.CurrentPackage.GetPicturePath(pNewCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId);
                            }
                        }

                        pRow.Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.GetPictureThumb(pNewCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                        pRow.Cells[columnName_PictureFullname].Value = GigaTouchGlobal.CurrentPackage.GetPictureFullName(pNewCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                    }

                    // The three Edited columns are replaced, not combined with earlier values,
                    // from the comparison above and the two caller flags.
                    pRow.Cells[columnName_EditedSettings].Value = hasEditedFlag;
                    pRow.Cells[columnName_EditedMessages].Value = pEditedMessages;
                    pRow.Cells[columnName_EditedPictures].Value = pEditedPictures;

                    // The status is recomputed from the new category with the same inputs
                    // CategoriesToDataTable uses, then the row is recoloured.
                    if (this.isDatabaseGT)
                    {
                        status = pNewCategory.GetStatus(GigaTouchGlobal.LocalDatabase.Database.Products, true, GigaTouchGlobal.LocalDatabase.Database.Categories.CategoryCodeIsUnique(pNewCategory.CodeGT), GigaTouchGlobal.LocalDatabase.GetText(pNewCategory.Id + GigaTouchGlobal.LocalDatabase.Database.Categories.NamesFirstId));
                    }
                    else
                    {
                        status = pNewCategory.GetStatus(GigaTouchGlobal.CurrentPackage.Database.Products, false, GigaTouchGlobal.CurrentPackage.Database.Categories.CategoryCodeIsUnique(pNewCategory.CodeGT), GigaTouchGlobal.CurrentPackage.GetText(pNewCategory.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.NamesFirstId));
                    }
                    pRow.Cells[columnName_Status].Value = status;
                    pRow.Cells[columnName_StatusPicture].Value = GigaTouchGlobal.GetDatabaseElementStatusPicture(status);

                    result = this.FormatRow(pRow);
                }
            }
            return result;
        }

        #endregion

        #region Add and remove

        /// <summary>
        /// Creates a category in the active source, appends a row for it, marks the row and the
        /// editor as edited, selects the row and raises RequestEdit with true. Grouping is removed
        /// first and restored at the end whether or not the steps succeeded, unless an exception is
        /// thrown, and the header is refreshed last.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddCategory()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            UltraGridRow aRow = null;
            string recordFullName = "";
            XmlCommon_Category newCategory = null;
            int nameTextId = -1;
            int pictureId = -1;
            bool groupingWasApplied = this.grouped;
            string strTempPath = "";

            try
            {
                this.Group(false);

                if (this.isDatabaseGT)
                {
                    // recordFullName is used below as the new category's code for GetCategory,
                    // UpdateRow and SelectCategory; the package variant also receives the
                    // package's languages and storage paths.
                    result = GigaTouchGlobal.LocalDatabase.Database.AddFullCategory(out recordFullName, out strTempPath);
                }
                else
                {
                    result = GigaTouchGlobal.CurrentPackage.Database.AddFullCategory(GigaTouchGlobal.CurrentPackage.Languages, GigaTouchGlobal.CurrentPackage.MMI.FlashPath, GigaTouchGlobal.CurrentPackage.MMI.SDCardPath, GigaTouchGlobal.CurrentPackage.MMI.HddPath, GigaTouchGlobal.CurrentPackage.MMI.UsbPath, out recordFullName, out strTempPath);
                }

                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.isDatabaseGT)
                    {
                        newCategory = GigaTouchGlobal.LocalDatabase.Database.GetCategory(recordFullName);
                        nameTextId = GigaTouchGlobal.LocalDatabase.Database.Categories.NamesFirstId;
                        pictureId = GigaTouchGlobal.LocalDatabase.Database.Categories.PicturesFirstId;
                        // The temporary path returned by AddFullCategory is taken off the
                        // delete-on-save list of the active source.
                        GigaTouchGlobal.LocalDatabase.RemoveFileToDeleteOnSave(strTempPath);
                    }
                    else
                    {
                        newCategory = GigaTouchGlobal.CurrentPackage.Database.GetCategory(recordFullName);
                        nameTextId = GigaTouchGlobal.CurrentPackage.Database.Categories.NamesFirstId;
                        pictureId = GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId;
                        GigaTouchGlobal.CurrentPackage.RemoveFileToDeleteOnSave(strTempPath);
                    }

                    // AddNew appends a row to band 0, and its cells are filled the same way
                    // CategoriesToDataTable fills a row.
                    aRow = this.grdCategories.DisplayLayout.Bands[0].AddNew();

                    aRow.Cells[columnName_Id].Value = newCategory.Id;
                    aRow.Cells[columnName_CodeNW].Value = newCategory.CodeNW;
                    aRow.Cells[columnName_CodeGT].Value = newCategory.CodeGT;
                    aRow.Cells[columnName_CodeVM].Value = newCategory.CodeVM;
                    aRow.Cells[columnName_Visible].Value = newCategory.Visible;
                    aRow.Cells[columnName_ReadOnly].Value = newCategory.ReadOnly;
                    aRow.Cells[columnName_CreationDateTime].Value = newCategory.CreationDateTime;
                    aRow.Cells[columnName_LastEditDateTime].Value = newCategory.LastEditDateTime;
                    if (this.isDatabaseGT)
                    {
                        aRow.Cells[columnName_Name].Value = GigaTouchGlobal.LocalDatabase.GetText(newCategory.Id + nameTextId);
                    }
                    else
                    {
                        aRow.Cells[columnName_Name].Value = GigaTouchGlobal.CurrentPackage.Database.GetText(newCategory.Id + nameTextId);
                    }
                    if (this.isDatabaseGT)
                    {
                        aRow.Cells[columnName_Picture].Value = GigaTouchGlobal.LocalDatabase.GetPictureThumb(newCategory.Id + pictureId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                        aRow.Cells[columnName_PictureFullname].Value = GigaTouchGlobal.LocalDatabase.GetPictureFullName(newCategory.Id + pictureId, GigaTouchGlobal.LocalDatabase.CurrentLanguageId);
                    }
                    else
                    {
                        aRow.Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(newCategory.Id + pictureId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                        aRow.Cells[columnName_PictureFullname].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureFullName(newCategory.Id + pictureId, GigaTouchGlobal.CurrentPackage.CurrentLanguageId);
                    }
                    aRow.Cells[columnName_Links].Value = newCategory.LinkedCodesString;
                    if (this.isDatabaseGT)
                    {
                        aRow.Cells[columnName_LinksString].Value = GigaTouchGlobal.LocalDatabase.Database.GetLinkedLabelsString(newCategory.Links);
                    }
                    else
                    {
                        aRow.Cells[columnName_LinksString].Value = GigaTouchGlobal.CurrentPackage.Database.GetLinkedLabelsString(newCategory.Links);
                    }

                    if (result == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (!this.isDatabaseGT)
                        {
                            // For a package, the new picture is also registered in the review
                            // package under CategoryPictures, together with the four storage
                            // paths.
                            result = GigaTouchGlobal.CurrentPackage.ReviewPackage.AddFile(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.CategoryPictures, GigaTouchGlobal.CurrentPackage.Database.GetPictureDefinition(newCategory.Id + pictureId), GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.SDCardPath, GigaTouchGlobal.CurrentPackage.HddPath, GigaTouchGlobal.CurrentPackage.UsbPath);
                        }
                    }

                    // All three flags are set, so the next save marks settings, messages and
                    // pictures as edited.
                    aRow.Cells[columnName_EditedSettings].Value = true;
                    aRow.Cells[columnName_EditedMessages].Value = true;
                    aRow.Cells[columnName_EditedPictures].Value = true;

                    this.edited = true;

                    // Passing the same code as old and new makes UpdateRow refresh this row in
                    // place, which computes its status and colour and refreshes the header.
                    result = this.UpdateRow(recordFullName, recordFullName, true, true);
                }

                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    result = this.SelectCategory(recordFullName);
                }

                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Raised only when every earlier step returned Ok; the true flag tells
                    // listeners that the row was just created.
                    if (this.RequestEdit != null)
                    {
                        this.RequestEdit(this, new RequestEditEventArgs(true));
                    }
                }

                if (groupingWasApplied)
                {
                    this.Group(true);
                }

                this.UpdateHeader();
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Deletes the active category after three checks: a row is active, it is not the filter
        /// row, and its ReadOnly cell is false; otherwise the result is NoRowSelected or
        /// CannotRemoveReadonlyItem. Unless pSkipQuestion is set, a Yes/No popup asks first and No
        /// gives OperationCancelled. Only the package branch fills pPromotionsEdited, and the
        /// header is refreshed on every path that does not throw.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveCategory(bool pSkipQuestion, out bool pPromotionsEdited)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            DialogResult aChoice = DialogResult.None;
            bool groupingWasApplied = this.grouped;
            int catId = -1;
            List<string> deletedPictureFinalNames = null;

            pPromotionsEdited = false;

            try
            {
                if (this.grdCategories.ActiveRow != null)
                {
                    if (!this.grdCategories.ActiveRow.IsFilterRow)
                    {
                        if (!(bool)this.grdCategories.ActiveRow.Cells[columnName_ReadOnly].Value)
                        {
                            if (!pSkipQuestion)
                            {
                                result = GTGlobal.PopupManager.ShowQuestionPopup(this.ParentForm, LocalizationManager.GetString("AskRemoveCategory") + "?", GigaTouchGlobal.PopupButtons.YesNo, out aChoice);
                                if (aChoice == DialogResult.No)
                                {
                                    result = GigaTouchGlobal.RetCodes.OperationCancelled;
                                }
                            }

                            if (result == GigaTouchGlobal.RetCodes.Ok)
                            {
                                this.Group(false);
                                // The Id is read before removal because the database removal is
                                // keyed by it; the grid row itself is deleted only after the
                                // removal and the file bookkeeping all return Ok.
                                catId = (int)this.grdCategories.ActiveRow.Cells[editorCategories.columnName_Id].Value;

                                if (this.isDatabaseGT)
                                {
                                    result = GigaTouchGlobal.LocalDatabase.Database.RemoveFullCategory(catId, out deletedPictureFinalNames);
                                    if (result == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // Deleted picture files are queued for removal at save
                                        // time rather than deleted now.
                                        result = GigaTouchGlobal.LocalDatabase.AddFileToDeleteOnSave(deletedPictureFinalNames);
                                    }
                                }
                                else
                                {
                                    result = GigaTouchGlobal.CurrentPackage.Database.RemoveFullCategory(catId, out deletedPictureFinalNames, out pPromotionsEdited);
                                    if (result == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        result = GigaTouchGlobal.CurrentPackage.AddFileToDeleteOnSave(deletedPictureFinalNames);
                                    }
                                    if (result == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        if (deletedPictureFinalNames != null)
                                        {
                                            for (int i = 0; i < deletedPictureFinalNames.Count; i++)
                                            {
                                                // Each deleted picture name is also removed from the
                                                // review package's CategoryPictures group, and the
                                                // first failure stops the loop.
                                                result = GigaTouchGlobal.CurrentPackage.ReviewPackage.RemoveFile(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.CategoryPictures, deletedPictureFinalNames[i]);
                                                if (result != GigaTouchGlobal.RetCodes.Ok)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                this.edited = true;

                                if (result == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // Delete(false) removes the row without the grid's own
                                    // confirmation prompt; the question popup above has already
                                    // asked.
                                    this.grdCategories.ActiveRow.Delete(false);
                                }
                                if (groupingWasApplied)
                                {
                                    this.Group(true);
                                }
                            }
                        }
                        else
                        {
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
                this.UpdateHeader();
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            return result;
        }

        /// <summary>
        /// Activates and remembers the row whose CodeGT equals pCode, searching child-band rows
        /// when grouped and top-level rows otherwise. An empty code selects the first top-level
        /// row, if there is one. No match leaves the selection unchanged and still returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectCategory(string pCode)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            bool found = false;

            try
            {
                if (pCode != "")
                {
                    if (this.grouped)
                    {
                        for (int i = 0; i < this.grdCategories.Rows.Count; i++)
                        {
                            if (this.grdCategories.Rows[i].ChildBands != null)
                            {
                                for (int j = 0; j < this.grdCategories.Rows[i].ChildBands.Count; j++)
                                {
                                    for (int k = 0; k < this.grdCategories.Rows[i].ChildBands[j].Rows.Count; k++)
                                    {
                                        if (this.grdCategories.Rows[i].ChildBands[j].Rows[k].Cells[columnName_CodeGT].Value != DBNull.Value)
                                        {
                                            if ((string)this.grdCategories.Rows[i].ChildBands[j].Rows[k].Cells[columnName_CodeGT].Value == pCode)
                                            {
                                                // Both references are cleared before being set.
                                                // Setting ActiveRow also raises AfterRowActivate,
                                                // which assigns lastSelectedRow to the same row
                                                // again.
                                                this.lastSelectedRow = null;
                                                this.grdCategories.ActiveRow = null;
                                                this.lastSelectedRow = this.grdCategories.Rows[i].ChildBands[j].Rows[k];
                                                this.grdCategories.ActiveRow = this.grdCategories.Rows[i].ChildBands[j].Rows[k];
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
                        for (int i = 0; i < this.grdCategories.Rows.Count; i++)
                        {
                            if (this.grdCategories.Rows[i].Cells[columnName_CodeGT].Value != DBNull.Value)
                            {
                                if ((string)this.grdCategories.Rows[i].Cells[columnName_CodeGT].Value == pCode)
                                {
                                    this.lastSelectedRow = null;
                                    this.grdCategories.ActiveRow = null;
                                    this.lastSelectedRow = this.grdCategories.Rows[i];
                                    this.grdCategories.ActiveRow = this.grdCategories.Rows[i];
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (this.grdCategories.Rows.Count > 0)
                    {
                        this.lastSelectedRow = null;
                        this.grdCategories.ActiveRow = null;
                        this.lastSelectedRow = this.grdCategories.Rows[0];
                        this.grdCategories.ActiveRow = this.grdCategories.Rows[0];
                    }
                }
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }
            return result;
        }

        /// <summary>
        /// Asks listeners to open the editor for the double-clicked row, with RequestEditEventArgs
        /// false. Only an exception while raising the event changes the result.
        /// </summary>
        private void grdCategories_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            List<string> dataToLog = null;

            try
            {
                if (this.RequestEdit != null)
                {
                    this.RequestEdit(this, new RequestEditEventArgs(false));
                }
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }

            // The listed codes are quiet outcomes; any other code is shown in a popup of problem
            // and solution lines titled with the cmdName_EditCategory string.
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
                    // dataToLog is still null at this point, so the list is always built from the
                    // result's description and suggested solution.
                    if (dataToLog == null || dataToLog.Count == 0)
                    {
                        if (dataToLog == null)
                        {
                            dataToLog = new List<string>();
                        }
                        dataToLog.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(result));
                        dataToLog.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(result) + Environment.NewLine);
                    }

                    result = GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, LocalizationManager.GetString("cmdName_EditCategory"), dataToLog, true);
                    result = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    dataToLog = null;
                    break;
            }
        }

        /// <summary>
        /// Recomputes every row's Id, links, status and colour from the current collection, then
        /// refreshes the header; the header update is skipped if a row fails.
        /// </summary>
        public GigaTouchGlobal.RetCodes RecheckStatus()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                result = this.UpdateRowElements();
                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    result = this.UpdateHeader();
                }
            }
            catch (Exception errEx)
            {
                result = GigaTouchGlobal.WriteException(errEx);
            }
            return result;
        }

        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the component container, which owns ultraToolTipManager1, before the base
        /// control.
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
        /// Builds the child controls. A header panel is docked to the top, holding the title,
        /// status and fill groups docked left, and the grid fills the rest. The grid starts in
        /// OutlookGroupBy view with a filter-row separator, multi-column header sorting and
        /// ellipsis trimming. Its InitializeLayout, AfterRowActivate and DoubleClickRow events go
        /// to this class's handlers, and the label texts set here are replaced by InitMessages and
        /// UpdateHeader.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(editorCategories));
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            this.grdCategories = new Infragistics.Win.UltraWinGrid.UltraGrid();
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
            ((System.ComponentModel.ISupportInitialize)(this.grdCategories)).BeginInit();
            this.grpHeader.ClientArea.SuspendLayout();
            this.grpHeader.SuspendLayout();
            this.grpFill.ClientArea.SuspendLayout();
            this.grpFill.SuspendLayout();
            this.grpStatus.ClientArea.SuspendLayout();
            this.grpStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdCategories
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdCategories.DisplayLayout.Appearance = appearance1;
            this.grdCategories.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdCategories.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdCategories.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdCategories.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdCategories.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdCategories.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdCategories.DisplayLayout.MaxColScrollRegions = 1;
            this.grdCategories.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdCategories.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdCategories.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdCategories.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdCategories.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdCategories.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdCategories.DisplayLayout.Override.CellAppearance = appearance8;
            this.grdCategories.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdCategories.DisplayLayout.Override.CellPadding = 0;
            this.grdCategories.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.RowAndCell;
            appearance9.BackColor = System.Drawing.Color.SteelBlue;
            appearance9.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop37;
            appearance9.ForeColor = System.Drawing.Color.Snow;
            this.grdCategories.DisplayLayout.Override.FilterRowAppearance = appearance9;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.grdCategories.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.grdCategories.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.grdCategories.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdCategories.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.grdCategories.DisplayLayout.Override.RowAppearance = appearance12;
            this.grdCategories.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdCategories.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.FilterRow;
            this.grdCategories.DisplayLayout.Override.SpecialRowSeparatorHeight = 5;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdCategories.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.grdCategories.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdCategories.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdCategories.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdCategories.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdCategories.Location = new System.Drawing.Point(0, 30);
            this.grdCategories.Name = "grdCategories";
            this.grdCategories.Size = new System.Drawing.Size(640, 450);
            this.grdCategories.TabIndex = 0;
            this.grdCategories.Text = "ultraGrid1";
            this.grdCategories.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdCategories_InitializeLayout);
            this.grdCategories.AfterRowActivate += new System.EventHandler(this.grdCategories_AfterRowActivate);
            this.grdCategories.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grdCategories_DoubleClickRow);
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
            this.picStatus.Image = resources.GetObject("picStatus.Image");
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
            // editorCategories
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Lavender;
            this.Controls.Add(this.grdCategories);
            this.Controls.Add(this.grpHeader);
            this.Name = "editorCategories";
            ((System.ComponentModel.ISupportInitialize)(this.grdCategories)).EndInit();
            this.grpHeader.ClientArea.ResumeLayout(false);
            this.grpHeader.ResumeLayout(false);
            this.grpFill.ClientArea.ResumeLayout(false);
            this.grpFill.ResumeLayout(false);
            this.grpStatus.ClientArea.ResumeLayout(false);
            this.grpStatus.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
