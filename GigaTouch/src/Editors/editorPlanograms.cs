/*
 * Shows one planogram as a grid of positions, fills each row with product data looked up by
 * product code, and writes the grid back into the planogram on save. Init loads the planogram by
 * id, fills the header controls, builds a DataTable through PlanogramsToDataTable, binds it and
 * applies FormatGrid. Grid cells are disabled, so the user cannot type into them: a double-click
 * raises RequestEdit, and the handler is expected to change the planogram and then call UpdateRow
 * to refresh the matching row. SavePlanogramsToDatabase turns the grid rows back into the
 * planogram through DataTableToPlanograms before saving it. The planogram field, the grouped flag
 * and the three column-visibility flags are shared by these methods, and Init must run before any
 * of them has data to work with.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using GigaTouch.Editors.ScreenPreviewer;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Planogram;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;


namespace GigaTouch.Editors
{
    public partial class editorPlanograms : editorGeneric
    {
        /// <summary>
        /// Column keys shared by the DataTable built in PlanogramsToDataTable, the grid columns and
        /// every cell lookup in this class; renaming one here renames it everywhere, but the
        /// literal keys such as "LabelETL" or "Price1" are repeated by hand in several methods and
        /// must be kept in step.
        /// </summary>
        private const string columnName_Id = "SelectionId";
        private const string columnName_ProductCode = "ProductCode";
        /// <summary>
        /// Also used as the localization key for the read-only check box caption in InitTextes.
        /// </summary>
        private const string columnName_ReadOnly = "ReadOnly";

        /// <summary>
        /// Tracks only whether Group(true) or Group(false) was applied last; it starts false even
        /// though the designer starts the grid in the OutlookGroupBy view style.
        /// </summary>
        private bool grouped = false;
        /// <summary>
        /// -1 means no planogram; Init rejects -1 with PlanogramNotFound.
        /// </summary>
        private int planogramId = -1;
        /// <summary>
        /// Set on every row activation and read by GetSelectedId; it stays on the last row
        /// activated even after the active row is cleared.
        /// </summary>
        private UltraGridRow lastSelectedRow = null;
        /// <summary>
        /// Loaded by Init and replaced by DataTableToPlanograms with the planogram rebuilt from the
        /// grid; UpdateRow reads positions from it.
        /// </summary>
        private XmlPlanogram_Planogram planogram = null;
        /// <summary>
        /// Set through SetEdited and set to true by UpdateRow whenever a row's product code
        /// changes.
        /// </summary>
        private bool settingsEdited;
        /// <summary>
        /// Read from the user configuration in Init and changed by the ShowColumns_ methods;
        /// FormatGrid turns each flag into the Hidden state of its columns.
        /// </summary>
        private bool showColumns_Descriptions;
        private bool showColumns_Pictures;
        private bool showColumns_Prices;

        #region Properties

        public bool Grouped
        {
            get
            {
                return grouped;
            }
        }

        public int PlanogramId
        {
            get
            {
                return planogramId;
            }
        }

        /// <summary>
        /// A missing planogram counts as read-only, so callers treat an editor that was never
        /// initialized, or failed to load, as not editable.
        /// </summary>
        public bool IsPlanogramReadOnly 
        {
            get 
            {
                if (planogram == null)
                {
                    return true;
                }
                return planogram.ReadOnly;
            }
        }

        #endregion Properties

        #region Constructors

        public editorPlanograms()
            : base()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Standard methods

        /// <summary>
        /// Each step runs only if every earlier step returned Ok, so the first failing code is the
        /// one returned. If GetPlanogram returns Ok but gives a null planogram, nothing is shown
        /// and Ok is returned. Exceptions are logged through WriteException and do not change the
        /// result.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(int pPlanogramId)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            DataTable dt = null;

            try
            {
                // Stored before the check so PlanogramId reports the requested id even when it is
                // -1.
                planogramId = pPlanogramId;

                if (planogramId != -1)
                {
                    // Fills the planogram field through the out parameter; on a non-Ok code the
                    // method stops here and returns that code.
                    result = GigaTouchGlobal.CurrentPackage.Database.GetPlanogram(planogramId, out planogram);
                    if (result == GigaTouchGlobal.RetCodes.Ok)
                        if (planogram != null)
                        {
                            // The visibility flags are read before the table is bound because
                            // FormatGrid, called below, uses them to hide columns.
                            showColumns_Descriptions = Program.UserConfig.VisualizedDatabaseColumns.Plan_pack_descriptions;
                            showColumns_Pictures = Program.UserConfig.VisualizedDatabaseColumns.Plan_pack_pictures;
                            showColumns_Prices = Program.UserConfig.VisualizedDatabaseColumns.Plan_pack_prices;

                            // Texts and colors are set before the header values so that the
                            // styling calls do not overwrite the values written next.
                            result = InitTextes();
                            if (result == GigaTouchGlobal.RetCodes.Ok)
                                result = InitColors();

                            if (result == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // The "00" format pads to at least two digits: id 7 shows as "07",
                                // id 123 as "123".
                                this.lblIdValue.Text = planogram.Id.ToString("00");

                                txtDescription.Text = planogram.Description;
                                // The description can be edited only for a planogram that is not
                                // read-only; DataTableToPlanograms copies this text back on save.
                                txtDescription.Enabled = !planogram.ReadOnly;

                                chkReadOnly.Checked = planogram.ReadOnly;
                                // The check box only displays the flag; it is always disabled, and
                                // its panel grpReadOnly is disabled in the designer as well.
                                chkReadOnly.Enabled = false;
                            }

                            if (result == GigaTouchGlobal.RetCodes.Ok)
                                if (planogram != null)
                                    result = PlanogramsToDataTable(planogram, out dt);

                            if (result == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // Setting the data source raises the grid's InitializeLayout
                                // event, which runs InitializeGridLayout and disables every cell.
                                grdPlanograms.DataSource = dt;
                                grdPlanograms.DataBind();

                                // Must follow DataBind, because FormatGrid indexes band 0 columns
                                // by key and those columns exist only once the table is bound.
                                result = FormatGrid();

                                // Makes the filter row the active row, so the grid opens with
                                // filtering ready rather than with a position selected.
                                if (result == GigaTouchGlobal.RetCodes.Ok)
                                    grdPlanograms.DisplayLayout.Rows.FilterRow.Activate();
                            }
                        }
                }
                else
                    result = GigaTouchGlobal.RetCodes.PlanogramNotFound;
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        /// <summary>
        /// Sets the header captions from the localization manager; any exception is logged and its
        /// return code returned.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitTextes()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.lblPlanogramAdvice.Text = LocalizationManager.GetString("PlanogramAdvice");
                this.lblIdTitle.Text = LocalizationManager.GetString("Id");
                this.lblDescriptionTitle.Text = LocalizationManager.GetString("Description");
                // Uses the same key as the ReadOnly column, so the check box and the column header
                // share one translated text.
                this.chkReadOnly.Text = LocalizationManager.GetString(columnName_ReadOnly);
            }
            catch (Exception Ex)
            {
                result = GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        /// <summary>
        /// Applies the shared styling helpers to the header controls, passing them by ref;
        /// exceptions are logged and their code returned.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitColors()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                //SUB PANEL
                this.grpHeader.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;

                GigaTouchGlobal.StandardizeLabel(ref this.lblPlanogramAdvice);
                // Set after StandardizeLabel so that the left alignment wins over whatever
                // alignment the helper applies; the designer had it right-aligned.
                this.lblPlanogramAdvice.Appearance.TextHAlign = HAlign.Left;

                GigaTouchGlobal.StandardizeLabel(ref this.lblIdTitle);
                GigaTouchGlobal.StandardizeLabel(ref this.lblIdValue);
                GigaTouchGlobal.StandardizeLabel(ref this.lblDescriptionTitle);

                GigaTouchGlobal.StandardizeTextBox(ref this.txtDescription);

                GigaTouchGlobal.StandardizeCheckBox(ref this.chkReadOnly, ContentAlignment.MiddleRight);
            }
            catch (Exception Ex)
            {
                result = GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        #endregion Standard methods

        #region Convert between DataTable and Planograms

        /// <summary>
        /// Public so callers can build the same table for any planogram; pPlanogram may be null,
        /// giving a table with all columns and no rows. The result starts as Ok and is not changed;
        /// an exception is logged and dt keeps the rows added before it.
        /// </summary>
        public GigaTouchGlobal.RetCodes PlanogramsToDataTable(XmlPlanogram_Planogram pPlanogram, out DataTable dt)
        {
            //Converte i dati contenuti in pPlanogram in dt per visualizzarli nella grid e fornire la possibilità di modificarli.

            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            DataRow dr = null;
            List<DataColumn> dcs = null;

            // Created before the try, so dt is never null when the method returns.
            dt = new DataTable();

            try
            {
                dcs = new List<DataColumn>();

                // The table has 25 columns: id and product code, three texts, two pictures, twelve
                // prices, five price lines and the read-only flag. The column types fix what the
                // casts in DataTableToPlanograms and GetSelectedId may expect: int id, string
                // code, bool read-only.
                dcs.Add(new DataColumn(columnName_Id, typeof(Int32)));
                dcs.Add(new DataColumn(columnName_ProductCode, typeof(string)));

                dcs.Add(new DataColumn("LabelETL", typeof(string)));
                dcs.Add(new DataColumn("Name", typeof(string)));
                dcs.Add(new DataColumn("Description", typeof(string)));
                
                dcs.Add(new DataColumn("SelectionPicture", typeof(Image)));
                dcs.Add(new DataColumn("InfoPicture", typeof(Image)));

                dcs.Add(new DataColumn("Price1", typeof(decimal)));
                dcs.Add(new DataColumn("Price2", typeof(decimal)));
                dcs.Add(new DataColumn("Price3", typeof(decimal)));
                dcs.Add(new DataColumn("Price4", typeof(decimal)));
                dcs.Add(new DataColumn("Price5", typeof(decimal)));
                dcs.Add(new DataColumn("Price6", typeof(decimal)));
                dcs.Add(new DataColumn("Price7", typeof(decimal)));
                dcs.Add(new DataColumn("Price8", typeof(decimal)));
                dcs.Add(new DataColumn("Price9", typeof(decimal)));
                dcs.Add(new DataColumn("Price10", typeof(decimal)));
                dcs.Add(new DataColumn("Price11", typeof(decimal)));
                dcs.Add(new DataColumn("Price12", typeof(decimal)));

                dcs.Add(new DataColumn("PriceLine1", typeof(Int32)));
                dcs.Add(new DataColumn("PriceLine2", typeof(Int32)));
                dcs.Add(new DataColumn("PriceLine3", typeof(Int32)));
                dcs.Add(new DataColumn("PriceLine4", typeof(Int32)));
                dcs.Add(new DataColumn("PriceLine5", typeof(Int32)));

                dcs.Add(new DataColumn(columnName_ReadOnly, typeof(bool)));

                // Columns are added in one call from the list built above; the list is then
                // dropped as it is no longer needed.
                dt.Columns.AddRange(dcs.ToArray());
                dcs = null;

                if (pPlanogram != null)
                {
                    // One row per position, in the planogram's position order, so row order
                    // matches Positions order.
                    foreach (XmlPlanogram_Position position in pPlanogram.Positions)
                    {
                        dr = dt.NewRow();

                        dr[columnName_Id] = position.Id;
                        dr[columnName_ProductCode] = position.ProductCode;

                        // A position with an empty product code is an empty slot: no database
                        // lookups are made and the row gets blank texts, no pictures and zero
                        // prices below.
                        if (position.ProductCode != "")
                        {
                            dr["LabelETL"] = GigaTouchGlobal.CurrentPackage.Database.GetProductLabel(position.ProductCode);

                            dr["Name"] = GigaTouchGlobal.CurrentPackage.Database.GetProductName(position.ProductCode);

                            dr["Description"] = GigaTouchGlobal.CurrentPackage.Database.GetProductDescription(position.ProductCode);

                            dr["InfoPicture"] = GigaTouchGlobal.CurrentPackage.Database.GetProductInfoPictureThumb(position.ProductCode);

                            dr["SelectionPicture"] = GigaTouchGlobal.CurrentPackage.Database.GetProductSelectionPictureThumb(position.ProductCode);

                            dr["Price1"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice1(position.ProductCode);
                            dr["Price2"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice2(position.ProductCode);
                            dr["Price3"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice3(position.ProductCode);
                            dr["Price4"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice4(position.ProductCode);
                            dr["Price5"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice5(position.ProductCode);
                            dr["Price6"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice6(position.ProductCode);
                            dr["Price7"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice7(position.ProductCode);
                            dr["Price8"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice8(position.ProductCode);
                            dr["Price9"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice9(position.ProductCode);
                            dr["Price10"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice10(position.ProductCode);
                            dr["Price11"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice11(position.ProductCode);
                            dr["Price12"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPrice12(position.ProductCode);

                            dr["PriceLine1"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPriceLine1(position.ProductCode);
                            dr["PriceLine2"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPriceLine2(position.ProductCode);
                            dr["PriceLine3"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPriceLine3(position.ProductCode);
                            dr["PriceLine4"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPriceLine4(position.ProductCode);
                            dr["PriceLine5"] = GigaTouchGlobal.CurrentPackage.Database.GetProductPriceLine5(position.ProductCode);
                        }
                        else
                        {
                            // Filled with empty strings and zeros rather than left unset, so text
                            // and price cells of empty slots are never DBNull.
                            dr["LabelETL"] = "";
                            dr["Name"] = "";
                            dr["Description"] = "";
                            dr["InfoPicture"] = null;
                            dr["SelectionPicture"] = null;

                            dr["Price1"] = 0.0m;
                            dr["Price2"] = 0.0m;
                            dr["Price3"] = 0.0m;
                            dr["Price4"] = 0.0m;
                            dr["Price5"] = 0.0m;
                            dr["Price6"] = 0.0m;
                            dr["Price7"] = 0.0m;
                            dr["Price8"] = 0.0m;
                            dr["Price9"] = 0.0m;
                            dr["Price10"] = 0.0m;
                            dr["Price11"] = 0.0m;
                            dr["Price12"] = 0.0m;

                            dr["PriceLine1"] = 0;
                            dr["PriceLine2"] = 0;
                            dr["PriceLine3"] = 0;
                            dr["PriceLine4"] = 0;
                            dr["PriceLine5"] = 0;
                        }

                        // Copied for every position, filled or empty; the column is hidden by
                        // FormatGrid but read back by DataTableToPlanograms.
                        dr[columnName_ReadOnly] = position.ReadOnly;

                        dt.Rows.Add(dr);
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return result;
        }

        /// <summary>
        /// Starts from SaveUnnecessary, which is returned when there is no bound data or no rows;
        /// SavePlanogramsToDatabase saves only on Ok. On success the planogram field holds the
        /// rebuilt planogram. The grouped view is undone for the conversion and restored at the
        /// end, also after an exception.
        /// </summary>
        private GigaTouchGlobal.RetCodes DataTableToPlanograms()
        {
            //Converte i dati prima contenuti in dt visualizzati nella grid e modificabili in planograms.

            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.SaveUnnecessary;
            XmlPlanogram_Planogram planogramNew = null;
            bool toUndo = false;

            try
            {
                // Commits a cell still being edited so that its value is in the grid before the
                // rows are read.
                if (grdPlanograms.ActiveCell != null)
                {
                    if (grdPlanograms.ActiveCell.IsInEditMode)
                    {
                        grdPlanograms.ActiveCell.EditorResolved.ExitEditMode(true, true);
                        //Exit editmode saves the value without the need to press UP or DOWN after the edit
                    }
                }

                // Remembers the grouping state so it can be restored after reading. Ungrouping
                // first removes the product code group-by rows, so the loops below see data rows
                // with cells.
                toUndo = this.grouped;
                if (this.Grouped)
                {
                    result = Group(false);
                }

                // When grouped, Group(false) already sets Ok, so a save can be reported as needed
                // even if no row is converted; a Fail from Group stops the conversion.
                if (result == GigaTouchGlobal.RetCodes.Ok || result == GigaTouchGlobal.RetCodes.SaveUnnecessary)
                {
                    if (grdPlanograms.DataSource != null)
                    {
                        // Built from the current planogram so that everything except the
                        // description and the positions comes from the loaded one.
                        planogramNew = new XmlPlanogram_Planogram(planogram);

                        planogramNew.Description = txtDescription.Text;

                        // The positions list is cleared and refilled once for each grid row, so
                        // after the loop it holds exactly one position per row in row order; with
                        // 3 rows it is rebuilt 3 times and ends with 3 positions. With no rows
                        // neither loop body runs and the positions from the constructor stay.
                        foreach (UltraGridRow rowProduct in grdPlanograms.Rows)
                        {
                            planogramNew.Positions.Clear();
                    
                            foreach (UltraGridRow rowPosition in grdPlanograms.Rows)
                            {
                                // The casts require the id, product code and read-only cells to
                                // hold int, string and bool; a DBNull cell throws, and the
                                // exception is logged with the planogram left unchanged.
                                planogramNew.Positions.Add(new XmlPlanogram_Position((int)rowPosition.Cells[columnName_Id].Value,
                                                                                     (string)rowPosition.Cells[columnName_ProductCode].Value,
                                                                                     (bool)rowPosition.Cells[columnName_ReadOnly].Value));
                                // Marks the package's planogram content as edited; this and the Ok
                                // result happen only when at least one row exists.
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.Planograms);
                                result = GigaTouchGlobal.RetCodes.Ok;
                            }
                        }

                        // Replaced only after all rows converted; an exception in the loop leaves
                        // the previous planogram in place.
                        planogram = planogramNew;
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // Runs outside the try, so grouping is restored even after a logged exception; its
            // return code is not used.
            if (toUndo)
                Group(true);

            return result;
        }

        /// <summary>
        /// Returns SaveUnnecessary without saving when DataTableToPlanograms found nothing to save;
        /// otherwise returns the result of the file save.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePlanogramsToDatabase()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                result = DataTableToPlanograms();
                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The return value of the database save is not checked; only the file save
                    // below decides the result.
                    GigaTouchGlobal.CurrentPackage.Database.SavePlanogram(planogram);
                    
                    // Writes the planogram with the id stored by Init, so Init must have run with
                    // the same planogram.
                    result = GigaTouchGlobal.CurrentPackage.Database.SavePlanogramOnFile(planogramId, true);
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        #endregion Convert between DataTable and Planograms

        #region Manage Grid

        /// <summary>
        /// Raised by the grid when its layout is initialized, for example when data is bound in
        /// Init; it forwards to InitializeGridLayout and logs any exception.
        /// </summary>
        private void grdPlanograms_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                InitializeGridLayout();
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// Returns the code from StandardizeGrid, but the columns are disabled even when that code
        /// is not Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitializeGridLayout()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                Trace.Write("Initialize");

                result = GigaTouchGlobal.StandardizeGrid(ref grdPlanograms, true);

                // Disables every cell of every band, so cells can be neither activated nor edited;
                // a position changes only through RequestEdit and UpdateRow.
                for (int i = 0; i < grdPlanograms.DisplayLayout.Bands.Count; i++)
                    for (int j = 0; j < grdPlanograms.DisplayLayout.Bands[i].Columns.Count; j++)
                        grdPlanograms.DisplayLayout.Bands[i].Columns[j].CellActivation = Activation.Disabled;
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        /// <summary>
        /// Localizes every column header, using the column key as the localization key, then sets
        /// which band 0 columns are visible from the three show flags. Exceptions are logged and Ok
        /// is still returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatGrid()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                for (int i = 0; i < grdPlanograms.DisplayLayout.Bands.Count; i++)
                {
                    for (int j = 0; j < grdPlanograms.DisplayLayout.Bands[i].Columns.Count; j++)
                            grdPlanograms.DisplayLayout.Bands[i].Columns[j].Header.Caption = LocalizationManager.GetString(grdPlanograms.DisplayLayout.Bands[i].Columns[j].Key);

                }

                // Id, product code and label stay visible whatever the user settings are.
                grdPlanograms.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                grdPlanograms.DisplayLayout.Bands[0].Columns[columnName_ProductCode].Hidden = false;
                
                grdPlanograms.DisplayLayout.Bands[0].Columns["LabelETL"].Hidden = false;
                // Name and Description move together under the descriptions flag; pictures, and
                // prices with price lines, each move together under their own flag.
                grdPlanograms.DisplayLayout.Bands[0].Columns["Name"].Hidden = !showColumns_Descriptions;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Description"].Hidden = !showColumns_Descriptions;

                grdPlanograms.DisplayLayout.Bands[0].Columns["SelectionPicture"].Hidden = !showColumns_Pictures;
                grdPlanograms.DisplayLayout.Bands[0].Columns["InfoPicture"].Hidden = !showColumns_Pictures;

                grdPlanograms.DisplayLayout.Bands[0].Columns["Price1"].Hidden  = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Price2"].Hidden  = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Price3"].Hidden  = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Price4"].Hidden  = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Price5"].Hidden  = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Price6"].Hidden  = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Price7"].Hidden  = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Price8"].Hidden  = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Price9"].Hidden  = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Price10"].Hidden = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Price11"].Hidden = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["Price12"].Hidden = !showColumns_Prices;

                grdPlanograms.DisplayLayout.Bands[0].Columns["PriceLine1"].Hidden = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["PriceLine2"].Hidden = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["PriceLine3"].Hidden = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["PriceLine4"].Hidden = !showColumns_Prices;
                grdPlanograms.DisplayLayout.Bands[0].Columns["PriceLine5"].Hidden = !showColumns_Prices;

                // The read-only flag is kept in the table for DataTableToPlanograms but is always
                // hidden.
                grdPlanograms.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Hidden = true;
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        /// <summary>
        /// Marks a cell as edited by its gradient style: Vertical for an edited cell,
        /// VerticalFlatCenter otherwise; a null cell is ignored.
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
                    cell.Appearance.BackGradientStyle = GradientStyle.VerticalFlatCenter;
                }
            }
        }

        /// <summary>
        /// Refreshes the text cells of every top-level row and of rows one child-band level down,
        /// stopping at the first row that returns a non-Ok code. Pictures and prices are not
        /// touched.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetDefaultLanguageId()
        {
            //Remember to disable AddNewRow when this method is active.

            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                foreach (UltraGridRow row1 in grdPlanograms.Rows)
                {
                    result = SetDefaultLanguageId(row1);
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                        break;
                    // The break inside the child loop leaves only the inner loop; the check after
                    // it carries the failure out of the outer loop.
                    if (row1.ChildBands != null)
                        foreach (UltraGridChildBand cb in row1.ChildBands)
                        {
                            foreach (UltraGridRow row2 in cb.Rows)
                            {
                                result = SetDefaultLanguageId(row2);
                                if (result != GigaTouchGlobal.RetCodes.Ok)
                                    break;
                            }
                        }
                    if (result != GigaTouchGlobal.RetCodes.Ok)
                        break;
                }
            }
            catch (Exception Ex)
            {
                result = GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        /// <summary>
        /// Exceptions, such as a DBNull product code failing the string cast, are logged and their
        /// code returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetDefaultLanguageId(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            string productCode = "";

            try
            {
                if (pRow != null)
                {
                    productCode = (string)pRow.Cells[columnName_ProductCode].Value;

                    // An empty code means an empty slot, so texts are blanked instead of looked
                    // up, matching PlanogramsToDataTable.
                    if (productCode == "")
                    {
                        pRow.Cells["LabelETL"].Value = "";
                        pRow.Cells["Name"].Value = "";
                        pRow.Cells["Description"].Value = "";
                    }
                    else
                    {
                        pRow.Cells["LabelETL"].Value = GigaTouchGlobal.CurrentPackage.Database.GetProductLabel(productCode);
                        pRow.Cells["Name"].Value = GigaTouchGlobal.CurrentPackage.Database.GetProductName(productCode);
                        pRow.Cells["Description"].Value = GigaTouchGlobal.CurrentPackage.Database.GetProductDescription(productCode);
                    }
                }
            }
            catch (Exception Ex)
            {
                result = GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        /// <summary>
        /// Only stores the flag; the try block just keeps the same return-code pattern as the other
        /// methods.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(bool pValue)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.settingsEdited = pValue;
            }
            catch (Exception Ex)
            {
                result = GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        /// <summary>
        /// Nothing to adapt: the grid fills the control and the header panels are docked in the
        /// designer, so resizing is handled by the layout.
        /// </summary>
        public override void AdaptToNewSize()
        {
            
            //Nothing to do
            
        }

        /// <summary>
        /// Returns Fail only when an exception occurs; in that case the grouped flag keeps its
        /// previous value because it is set after the layout changes.
        /// </summary>
        public GigaTouchGlobal.RetCodes Group(bool stateToSet)
        {
            //Imposta o no la visualizzazione raggruppata

            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                if (stateToSet)
                {
                    // True groups by product code: the column is added to the sorted columns with
                    // descending order and as a group-by column, the last two arguments of the Add
                    // call.
                    grdPlanograms.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;

                    // Add "Product code" to the sort list
                    grdPlanograms.DisplayLayout.Bands[0].SortedColumns.Add(grdPlanograms.DisplayLayout.Bands[0].Columns[columnName_ProductCode], true, true);

                    result = GigaTouchGlobal.RetCodes.Ok;
                }
                else
                {
                    // Removes only the product code grouping; other sort or group-by columns
                    // chosen by the user stay.
                    if (grdPlanograms.DisplayLayout.Bands[0].SortedColumns.Contains(grdPlanograms.DisplayLayout.Bands[0].Columns[columnName_ProductCode]))
                        grdPlanograms.DisplayLayout.Bands[0].SortedColumns.Remove(grdPlanograms.DisplayLayout.Bands[0].Columns[columnName_ProductCode]);

                    // The plain Horizontal view is used only when nothing is sorted any more, so a
                    // remaining user grouping keeps the OutlookGroupBy view.
                    if (grdPlanograms.DisplayLayout.Bands[0].SortedColumns.Count == 0)
                        grdPlanograms.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.Horizontal;

                    result = GigaTouchGlobal.RetCodes.Ok;
                }

                grouped = stateToSet;
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        /// <summary>
        /// Each ShowColumns_ method follows the same order: update the field used by FormatGrid,
        /// store the choice in the user configuration, save it, then reapply the column visibility.
        /// The result is Fail if anything throws before FormatGrid runs.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowColumns_Descriptions(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                this.showColumns_Descriptions = stateToSet;
                Program.UserConfig.VisualizedDatabaseColumns.Plan_pack_descriptions = stateToSet;
                // Saved at once with Overwrite, so the choice is read back by Init the next time a
                // planogram is opened.
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                result = FormatGrid();
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        public GigaTouchGlobal.RetCodes ShowColumns_Pictures(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                this.showColumns_Pictures = stateToSet;
                Program.UserConfig.VisualizedDatabaseColumns.Plan_pack_pictures = stateToSet;
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                result = FormatGrid();
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        public GigaTouchGlobal.RetCodes ShowColumns_Prices(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            try
            {
                this.showColumns_Prices = stateToSet;
                Program.UserConfig.VisualizedDatabaseColumns.Plan_pack_prices = stateToSet;
                Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                result = FormatGrid();
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        #endregion Manage Grid
        
        #region Methods for selected product editing

        /// <summary>
        /// Keeps the activated row for GetSelectedId, so the selection is still known after the
        /// grid loses focus.
        /// </summary>
        private void grdPlanograms_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                lastSelectedRow = grdPlanograms.ActiveRow;
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// pClickedPoint is in screen coordinates. The id of the position row under it is returned
        /// in pResult, or -1 when the point is not on a data row; the method's own result is Ok
        /// unless an exception is logged.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetEditorRightClickedRow(Point pClickedPoint, out int pResult)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            Point point;
            UIElement uiElement = null;
            RowUIElement rowUIElement = null;

            pResult = -1;
            try
            {
                #region gestione posizione del menu in piena risoluzione

                // Converts the screen point into grid client coordinates for the hit test.
                point = grdPlanograms.PointToClient(new Point(pClickedPoint.X, pClickedPoint.Y));

                var pointPart = new System.Windows.Point(pClickedPoint.X, pClickedPoint.Y);
                pointPart = MouseUtilities.CorrectGetPosition(pointPart);

                // The offset returned by MouseUtilities.CorrectGetPosition is added to the client
                // point before hit testing, so the element found is the one at the corrected
                // position.
                uiElement = grdPlanograms.DisplayLayout.UIElement.ElementFromPoint(new Point(point.X + (int)pointPart.X, point.Y + (int)pointPart.Y), UIElementInputType.Mouse);

                #endregion gestione posizione del menu in piena risoluzione

                rowUIElement = null;

                if (uiElement != null)
                {
                    // The hit element is usually a cell or text element inside a row; climbing
                    // parents until a RowUIElement or the root finds the row that contains it.
                    while (uiElement.GetType() != typeof(RowUIElement) && uiElement.Parent != null)
                        uiElement = uiElement.Parent;

                    // After climbing, the element can still be the root, for example when the
                    // click was on a header or empty space; then pResult stays -1.
                    if (uiElement.GetType() == typeof(RowUIElement))
                    {
                        rowUIElement = (RowUIElement)uiElement;
                        // The cell count check guards rows that carry no cells before the id cell
                        // is read.
                        if (rowUIElement.Row != null)
                            if (rowUIElement.Row.Cells.Count  > 0)
                                pResult = (int)rowUIElement.Row.Cells[columnName_Id].Value;
                    }
                }
            }
            catch (Exception Ex)
            {
                result = GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        /// <summary>
        /// Reads the id of the last activated row; -1 when no row has been activated since the
        /// control was created.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetSelectedId(out int pId)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            pId = -1;

            try
            {
                if (lastSelectedRow != null)
                {
                    pId = (int)lastSelectedRow.Cells[columnName_Id].Value;
                }
            }
            catch (Exception Ex)
            {
                result = GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        #endregion Methods for selected product editing

        #region Manage events

        /// <summary>
        /// Raised by a double-click on any row; handlers are expected to edit the position of the
        /// selected row, found through GetSelectedId.
        /// </summary>
        public event EventHandler<EventArgs> RequestEdit;

        /// <summary>
        /// Copies the delegate to a local before the null check so an unsubscribe between the check
        /// and the call cannot lead to a null call; handler exceptions are logged and not passed
        /// on. The other On methods below follow the same pattern.
        /// </summary>
        public virtual void OnRequestEdit(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestEdit;

                if (handler != null)
                    handler(this, e);
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// None of the remaining events is raised by the grid itself; they fire only when a caller
        /// invokes the matching On method.
        /// </summary>
        public event EventHandler<EventArgs> RequestGroup;

        public virtual void OnRequestGroup(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestGroup;

                if (handler != null)
                    handler(this, e);
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        public event EventHandler<EventArgs> RequestUngroup;

        public virtual void OnRequestUngroup(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = RequestUngroup;

                if (handler != null)
                    handler(this, e);
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// Carries EditorObjectValueChangedEventArgs to subscribers when OnEditorObjectValueChanged
        /// is called.
        /// </summary>
        public event EventHandler<EditorObjectValueChangedEventArgs> EditorObjectValueChanged;

        public virtual void OnEditorObjectValueChanged(EditorObjectValueChangedEventArgs e)
        {
            try
            {
                EventHandler<EditorObjectValueChangedEventArgs> handler = EditorObjectValueChanged;

                if (handler != null)
                    handler(this, e);
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// Carries the right-clicked row data in EditorRowRightClickedEventArgs;
        /// GetEditorRightClickedRow gives the id a caller can put in it.
        /// </summary>
        public event EventHandler<EditorRowRightClickedEventArgs> EditorRowRightClick;

        public virtual void  OnEditorRowRightClick(EditorRowRightClickedEventArgs e)
        {
            try
            {
                EventHandler<EditorRowRightClickedEventArgs> handler = EditorRowRightClick;

                if (handler != null)
                    handler(this, e);
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// Looks up the position with id pId in the current planogram and refreshes every grid row
        /// carrying that id, top-level rows and one child-band level down. The planogram must
        /// already hold the new product code. It stops at the first non-Ok result, and exceptions,
        /// including those thrown by the row overload, are logged here.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRow(int pId, bool pEditedProduct)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            XmlPlanogram_Position newPosition = null;

            try
            {
                // Read once and shared by all rows, since every row with this id gets the same new
                // position data.
                newPosition = planogram.GetPosition(pId);

                for (int rowsIndex = 0; rowsIndex < this.grdPlanograms.Rows.Count; rowsIndex++)
                {
                    result = UpdateRow(pId, newPosition, pEditedProduct, this.grdPlanograms.Rows[rowsIndex]);

                    if (result != GigaTouchGlobal.RetCodes.Ok)
                        break;

                    // The inner break leaves only the child-row loop; the check after the child
                    // bands ends the outer loop too.
                    if (this.grdPlanograms.Rows[rowsIndex].ChildBands != null)
                    {
                        for (int cbIndex = 0; cbIndex < this.grdPlanograms.Rows[rowsIndex].ChildBands.Count; cbIndex++)
                        {
                            for (int rowChildsIndex = 0; rowChildsIndex < this.grdPlanograms.Rows[rowsIndex].ChildBands[cbIndex].Rows.Count; rowChildsIndex++)
                            {
                                result = UpdateRow(pId, newPosition, pEditedProduct, this.grdPlanograms.Rows[rowsIndex].ChildBands[cbIndex].Rows[rowChildsIndex]);

                                if (result != GigaTouchGlobal.RetCodes.Ok)
                                    break;
                            }
                        }
                    }

                    if (result != GigaTouchGlobal.RetCodes.Ok)
                        break;
                }
            }
            catch (Exception Ex)
            {
                result = GigaTouchGlobal.WriteException(Ex);
            }

            return result;
        }

        /// <summary>
        /// Has no try block, so exceptions go to the caller. On every path that does not throw it
        /// returns the RetCodes value whose underlying number is 0, whether or not the row was
        /// changed.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateRow(int pId, XmlPlanogram_Position pNewPosition, bool pEditedProduct, UltraGridRow pRow)
        {
            int result = 0;
            XmlCommon_Product product = null;

            // A row is changed only when its id matches, the caller reports an edited product, and
            // the code in the cell is DBNull or differs from the new one; otherwise the row is
            // left alone.
            if (pRow != null)                
                if ((int)pRow.Cells[columnName_Id].Value == pId)
                {
                    if (pEditedProduct)
                    {
                        if (pRow.Cells[columnName_ProductCode].Value == DBNull.Value ||
                            (string)pRow.Cells[columnName_ProductCode].Value != pNewPosition.ProductCode) 
                        {
                            pRow.Cells[columnName_ProductCode].Value = pNewPosition.ProductCode;

                            // All values for a found product are fetched by adding a per-field
                            // first id to product.Id: with product id 3 and a first id of 100, the
                            // text, picture or price with id 103 is used.
                            product = GigaTouchGlobal.CurrentPackage.Database.GetProduct(pNewPosition.ProductCode);
                            if (product != null)
                            {
                                // The label goes through the package's GetText while the other
                                // texts go through the database's GetText.
                                pRow.Cells["LabelETL"].Value = GigaTouchGlobal.CurrentPackage.GetText(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.NamesFirstId);
                                pRow.Cells["Name"].Value = GigaTouchGlobal.CurrentPackage.Database.GetText(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions1FirstId);
                                pRow.Cells["Description"].Value = GigaTouchGlobal.CurrentPackage.Database.GetText(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions2FirstId);
                                pRow.Cells["InfoPicture"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId);
                                pRow.Cells["SelectionPicture"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPictureThumb(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId);
                                pRow.Cells["Price1"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices1FirstId);
                                pRow.Cells["Price2"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices2FirstId);
                                pRow.Cells["Price3"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices3FirstId);
                                pRow.Cells["Price4"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices4FirstId);
                                pRow.Cells["Price5"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices5FirstId);
                                pRow.Cells["Price6"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices6FirstId);
                                pRow.Cells["Price7"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices7FirstId);
                                pRow.Cells["Price8"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices8FirstId);
                                pRow.Cells["Price9"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices9FirstId);
                                pRow.Cells["Price10"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices10FirstId);
                                pRow.Cells["Price11"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices11FirstId);
                                pRow.Cells["Price12"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices12FirstId);
                                pRow.Cells["PriceLine1"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines1FirstId);
                                pRow.Cells["PriceLine2"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines2FirstId);
                                pRow.Cells["PriceLine3"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines3FirstId);
                                pRow.Cells["PriceLine4"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines4FirstId);
                                pRow.Cells["PriceLine5"].Value = GigaTouchGlobal.CurrentPackage.Database.GetPriceLineValue(product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines5FirstId);
                            }
                            else
                            {
                                // An unknown code gives the same blank values as an empty slot in
                                // PlanogramsToDataTable, except that pictures are set to
                                // DBNull.Value here.
                                pRow.Cells["LabelETL"].Value = "";
                                pRow.Cells["Name"].Value = "";
                                pRow.Cells["Description"].Value = "";
                                pRow.Cells["InfoPicture"].Value = DBNull.Value;
                                pRow.Cells["SelectionPicture"].Value = DBNull.Value;

                                pRow.Cells["Price1"].Value = 0.0m;
                                pRow.Cells["Price2"].Value = 0.0m;
                                pRow.Cells["Price3"].Value = 0.0m;
                                pRow.Cells["Price4"].Value = 0.0m;
                                pRow.Cells["Price5"].Value = 0.0m;
                                pRow.Cells["Price6"].Value = 0.0m;
                                pRow.Cells["Price7"].Value = 0.0m;
                                pRow.Cells["Price8"].Value = 0.0m;
                                pRow.Cells["Price9"].Value = 0.0m;
                                pRow.Cells["Price10"].Value = 0.0m;
                                pRow.Cells["Price11"].Value = 0.0m;
                                pRow.Cells["Price12"].Value = 0.0m;

                                pRow.Cells["PriceLine1"].Value = 0;
                                pRow.Cells["PriceLine2"].Value = 0;
                                pRow.Cells["PriceLine3"].Value = 0;
                                pRow.Cells["PriceLine4"].Value = 0;
                                pRow.Cells["PriceLine5"].Value = 0;
                            }

                            // Set only when the product code actually changed.
                            settingsEdited = true;
                        }
                    }
                }

            return (GigaTouchGlobal.RetCodes)result;
        }
          
        /// <summary>
        /// Raises RequestEdit directly, not through OnRequestEdit, so an exception thrown by a
        /// handler is caught here and turned into a popup. The handler must find the position
        /// itself, for example with GetSelectedId.
        /// </summary>
        private void grdPlanograms_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            List<string> messagesList = null;

            try
            {
                if (RequestEdit != null)
                    RequestEdit(this, new EventArgs());
            }
            catch (Exception Ex)
            {
                result = GigaTouchGlobal.WriteException(Ex);
            }

            // The listed codes are treated as not needing a message; only a code returned by
            // WriteException after an exception can reach the default branch and show the popup.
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
                    // The list is always null when this branch is reached, so it is built here
                    // with a problem line and a solution line for the code.
                    if (messagesList == null || messagesList.Count == 0)
                    {
                        if (messagesList == null)
                            messagesList = new List<string>();

                        messagesList.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(result));
                        messagesList.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(result) + Environment.NewLine);
                    }

                    // The popup is titled with the localized "cmdName_EditPosition" text and shown
                    // over the parent form.
                    result = PopupManager.ShowMessagePopup(this.ParentForm, LocalizationManager.GetString("cmdName_EditPosition"), messagesList, true);

                    // Overwrites the popup's return code to record that the message was shown; the
                    // handler returns nothing, so the value goes no further.
                    result = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;

                    messagesList = null;

                    break;
            }
        }

        #endregion Manage events

        #region other methods

        /// <summary>
        /// Disposes the grid control itself rather than emptying its rows, so the grid cannot be
        /// used or bound again afterwards.
        /// </summary>
        public void Clear()
        {
            this.grdPlanograms.Dispose();
        }

        #endregion other methods
    }
}
