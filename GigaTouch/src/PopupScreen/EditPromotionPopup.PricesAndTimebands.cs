/*
 * Loads the promotion editor's grids and combo from price, price-line and time band data, and
 * resets the editor. The two grid loaders fill the same grdPrice grid: one with up to twelve price
 * entries holding decimal values, the other with up to five price-line entries holding integer
 * values. The third loader fills a time band combo with a "none" row plus one row per time band in
 * the current package, and SelectTimeband then makes the row with a given Id active. Each loader
 * builds a new DataTable, unbinds and rebinds the control, and calls the shared Standardize
 * routine. Only after that does it format columns by key, so the formatting needs binding to have
 * created band 0. Clear blanks the edit fields and hides the edit groups, and Close runs Clear
 * with the initializing flag raised.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;

namespace GigaTouch.PopupScreen
{
    public partial class EditPromotionPopup : UserControl
    {
        /// <summary>
        /// "Crea" ed inizializza la griglia "listino" in edit
        /// </summary>
        /// <param name="pPrice1">Price1</param>
        /// <param name="pPrice2">Price2</param>
        /// <param name="pPrice3">Price3</param>
        /// <param name="pPrice4">Price4</param>
        /// <param name="pPrice5">Price5</param>
        /// <param name="pPrice6">Price6</param>
        /// <param name="pPrice7">Price7</param>
        /// <param name="pPrice8">Price8</param>
        /// <param name="pPrice9">Price9</param>
        /// <param name="pPrice10">Price10</param>
        /// <param name="pPrice11">Price11</param>
        /// <param name="pPrice12">Price12</param>
        /// <returns>Codice di ritorno</returns>
        public GigaTouchGlobal.RetCodes CreateAndFormatPricesGrid(XmlCommon_Price pPrice1, XmlCommon_Price pPrice2,
                                                                    XmlCommon_Price pPrice3, XmlCommon_Price pPrice4,
                                                                    XmlCommon_Price pPrice5, XmlCommon_Price pPrice6,
                                                                    XmlCommon_Price pPrice7, XmlCommon_Price pPrice8,
                                                                    XmlCommon_Price pPrice9, XmlCommon_Price pPrice10,
                                                                    XmlCommon_Price pPrice11, XmlCommon_Price pPrice12)
        {
            // retCode starts as Ok and only the StandardizeGrid call below can change it. An
            // exception caught at the end is logged without touching retCode, so the caller gets
            // either Ok or the standardization result.
            GigaTouchGlobal.RetCodes retCode;
            DataRow dataRow = null;
            List<DataColumn> listOfColumns = null;
            // A new table is built on every call, so rows from an earlier load never carry over
            // into the grid rebound below.
            DataTable dataSetOfLists = new DataTable();

            retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region Prepara il dataset delle griglie

                listOfColumns = new List<DataColumn>();
                // The three columns are keyed by the class's column-name constants: Id holds the
                // slot number, Name holds the localized label and Value is decimal, so amounts can
                // have fractions. The grid columns are looked up later by these same keys.
                listOfColumns.Add(new DataColumn(EditPromotionPopup.columnName_Id, typeof(int)));
                listOfColumns.Add(new DataColumn(EditPromotionPopup.columnName_Name, typeof(string)));
                listOfColumns.Add(new DataColumn(EditPromotionPopup.columnName_Value, typeof(decimal)));
                dataSetOfLists.Columns.AddRange(listOfColumns.ToArray());
                listOfColumns = null;

                #endregion

                #region Crea e popola le griglie

                // Rows are added only when the first four prices are all non-null. If any of them
                // is null, this block is skipped and the grid is bound to an empty table that
                // still has its three columns. Prices 5 to 12 are each added only when non-null.
                if (pPrice1 != null && pPrice2 != null && pPrice3 != null && pPrice4 != null)
                {
                    #region Price

                    if (pPrice1 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        // Id is the fixed slot of the price, not a running count. For example, if
                        // prices 1 to 4 and 9 are given and the rest are null, the grid shows five
                        // rows with Ids 1, 2, 3, 4 and 9.
                        dataRow[EditPromotionPopup.columnName_Id] = 1;
                        // The label is read from the resource key "Price1", and each following
                        // block uses its own key, up to "Price12".
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price1");
                        dataRow[EditPromotionPopup.columnName_Value] = price1.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPrice2 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 2;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price2");
                        dataRow[EditPromotionPopup.columnName_Value] = price2.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPrice3 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 3;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price3");
                        dataRow[EditPromotionPopup.columnName_Value] = price3.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPrice4 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 4;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price4");
                        dataRow[EditPromotionPopup.columnName_Value] = price4.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPrice5 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 5;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price5");
                        dataRow[EditPromotionPopup.columnName_Value] = price5.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPrice6 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 6;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price6");
                        dataRow[EditPromotionPopup.columnName_Value] = price6.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPrice7 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 7;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price7");
                        dataRow[EditPromotionPopup.columnName_Value] = price7.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPrice8 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 8;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price8");
                        dataRow[EditPromotionPopup.columnName_Value] = price8.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPrice9 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 9;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price9");
                        dataRow[EditPromotionPopup.columnName_Value] = price9.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPrice10 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 10;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price10");
                        dataRow[EditPromotionPopup.columnName_Value] = price10.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPrice11 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 11;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price11");
                        dataRow[EditPromotionPopup.columnName_Value] = price11.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPrice12 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 12;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("Price12");
                        dataRow[EditPromotionPopup.columnName_Value] = price12.PriceValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }

                    #endregion
                }

                // Setting DataSource to null detaches the previous table before the new one is
                // assigned. DataBind then builds band 0 from the table's columns, and the column
                // lookups below depend on that band.
                grdPrice.DataSource = null;
                grdPrice.DataSource = dataSetOfLists;
                grdPrice.DataBind();

                #endregion

                // StandardizeGrid takes the grid by ref, and its return code becomes this method's
                // result. The column settings that follow come after it, so they replace any
                // values it gave to the same properties.
                retCode = GigaTouchGlobal.StandardizeGrid(ref this.grdPrice, true, false);

                #region Formatta le colonne e le bande

                // Id is shown but disabled. Only Value is set to AllowEdit and given the two
                // "available" background colours.
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Id].CellActivation = Activation.Disabled;
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Value].CellActivation = Activation.AllowEdit;
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Value].CellAppearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Value].CellAppearance.BackColor2 = GigaTouchGlobal.colorBack1_Standard_Available;

                //localizzazione (di tutte le bande/colonne della griglia)
                for (int iBand = 0; iBand < grdPrice.DisplayLayout.Bands.Count; iBand++)
                {
                    // Each header caption is replaced by the localized string whose key is the
                    // column's own key, so the column-name constants also serve as resource keys.
                    for (int iCol = 0; iCol < grdPrice.DisplayLayout.Bands[iBand].Columns.Count; iCol++)
                        grdPrice.DisplayLayout.Bands[iBand].Columns[iCol].Header.Caption = LocalizationManager.GetString(grdPrice.DisplayLayout.Bands[iBand].Columns[iCol].Key);
                }

                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Id].Hidden = false;
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Value].Hidden = false;

                // Id is fixed at 80 pixels and Value at 300 pixels; the Name column's width is not
                // set here.
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Id].Width = 80;
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Value].Width = 300;

                #endregion
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the grid may be left bound but only
                // partly formatted, and the caller sees only retCode.
                GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// "Crea" ed inizializza la griglia "listino" in edit
        /// </summary>
        /// <param name="pPriceLine1">PriceLine1</param>
        /// <param name="pPriceLine2">PriceLine2</param>
        /// <param name="pPriceLine3">PriceLine3</param>
        /// <param name="pPriceLine4">PriceLine4</param>
        /// <param name="pPriceLine5">PriceLine5</param>
        /// <returns>Codice di ritorno</returns>
        public GigaTouchGlobal.RetCodes CreateAndFormatPriceLinesGrid(XmlCommon_PriceLine pPriceLine1, XmlCommon_PriceLine pPriceLine2,
                                                                      XmlCommon_PriceLine pPriceLine3, XmlCommon_PriceLine pPriceLine4,
                                                                      XmlCommon_PriceLine pPriceLine5)
        {
            // retCode follows the same rule as the price grid: it is Ok unless StandardizeGrid
            // returns something else.
            GigaTouchGlobal.RetCodes retCode;
            DataRow dataRow = null;
            List<DataColumn> listOfColumns = null;
            // A fresh table on each call keeps earlier rows out of the rebound grid.
            DataTable dataSetOfLists = new DataTable();

            retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region Prepara il dataset delle griglie

                listOfColumns = new List<DataColumn>();
                listOfColumns.Add(new DataColumn(EditPromotionPopup.columnName_Id, typeof(int)));
                listOfColumns.Add(new DataColumn(EditPromotionPopup.columnName_Name, typeof(string)));
                // Value is typed int here, while the price grid uses decimal. Both tables share
                // the same column keys, so the formatting code below is identical.
                listOfColumns.Add(new DataColumn(EditPromotionPopup.columnName_Value, typeof(int)));
                dataSetOfLists.Columns.AddRange(listOfColumns.ToArray());
                listOfColumns = null;

                #endregion

                #region Crea e popola le griglie

                // The same gate as for prices applies: no rows are added unless the first four
                // price lines are all non-null. The fifth price line is optional.
                if (pPriceLine1 != null && pPriceLine2 != null && pPriceLine3 != null && pPriceLine4 != null)
                {
                    #region Price line

                    if (pPriceLine1 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 1;
                        // The label comes from the resource key "PriceLine1", and each later block
                        // uses the key with its own number.
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("PriceLine1");
                        dataRow[EditPromotionPopup.columnName_Value] = priceLine1.PriceLineValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPriceLine2 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 2;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("PriceLine2");
                        dataRow[EditPromotionPopup.columnName_Value] = priceLine2.PriceLineValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPriceLine3 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 3;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("PriceLine3");
                        dataRow[EditPromotionPopup.columnName_Value] = priceLine3.PriceLineValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPriceLine4 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 4;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("PriceLine4");
                        dataRow[EditPromotionPopup.columnName_Value] = priceLine4.PriceLineValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }
                    if (pPriceLine5 != null)
                    {
                        dataRow = dataSetOfLists.NewRow();
                        dataRow[EditPromotionPopup.columnName_Id] = 5;
                        dataRow[EditPromotionPopup.columnName_Name] = LocalizationManager.GetString("PriceLine5");
                        dataRow[EditPromotionPopup.columnName_Value] = priceLine5.PriceLineValue;
                        dataSetOfLists.Rows.Add(dataRow);
                    }

                    #endregion
                }

                // This binds the same grdPrice grid that CreateAndFormatPricesGrid uses, so the
                // grid shows whichever of the two lists was loaded last. Clearing DataSource first
                // detaches the previous table.
                grdPrice.DataSource = null;
                grdPrice.DataSource = dataSetOfLists;
                grdPrice.DataBind();

                #endregion

                // The standardization result becomes the return code, and the column settings
                // below are applied after it.
                retCode = GigaTouchGlobal.StandardizeGrid(ref this.grdPrice, true, false);

                #region Formatta le colonne e le bande

                // The formatting matches the price grid: Id is disabled, and Value is editable and
                // coloured as available.
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Id].CellActivation = Activation.Disabled;
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Value].CellActivation = Activation.AllowEdit;
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Value].CellAppearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Value].CellAppearance.BackColor2 = GigaTouchGlobal.colorBack1_Standard_Available;

                //localizzazione (di tutte le bande/colonne della griglia)
                for (int iBand = 0; iBand < grdPrice.DisplayLayout.Bands.Count; iBand++)
                {
                    // Headers are localized using each column key as the resource key.
                    for (int iCol = 0; iCol < grdPrice.DisplayLayout.Bands[iBand].Columns.Count; iCol++)
                        grdPrice.DisplayLayout.Bands[iBand].Columns[iCol].Header.Caption = LocalizationManager.GetString(grdPrice.DisplayLayout.Bands[iBand].Columns[iCol].Key);
                }

                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Id].Hidden = false;
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Value].Hidden = false;

                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Id].Width = 80;
                grdPrice.DisplayLayout.Bands[0].Columns[EditPromotionPopup.columnName_Value].Width = 300;

                #endregion
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, and the method returns whatever retCode
                // held at that moment.
                GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Imposta la combo della timeband
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatTimebandsList(UltraCombo pTimebandCombo)
        {
            // retCode stays Ok unless StandardizeCombo returns another code.
            GigaTouchGlobal.RetCodes retCode;
            DataRow dataRow = null;
            List<DataColumn> listOfColumns = null;
            // A new table is built per call, so calling this again replaces the combo's rows
            // instead of adding to them.
            DataTable dataTableOfLists = new DataTable();
            // iTimeband holds the Id of the time band being added, so the same value goes into the
            // row and into the localized text lookup.
            int iTimeband = -1;

            retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region Prepara il dataset delle griglie

                listOfColumns = new List<DataColumn>();
                listOfColumns.Add(new DataColumn(EditPromotionPopup.columnName_Id, typeof(int)));
                // There are two columns: Id, which SelectTimeband matches against, and Text, which
                // becomes the display member.
                listOfColumns.Add(new DataColumn(EditPromotionPopup.columnName_Text, typeof(string)));
                dataTableOfLists.Columns.AddRange(listOfColumns.ToArray());
                listOfColumns = null;

                #endregion

                #region Popola la combo

                // Each link of the chain GigaTouchGlobal.CurrentPackage, Database, TimeBands,
                // TimeBands is checked in turn. If any link is null, the combo is bound to an
                // empty table without even the "no time band" row.
                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    if (GigaTouchGlobal.CurrentPackage.Database != null)
                    {
                        if (GigaTouchGlobal.CurrentPackage.Database.TimeBands != null)
                        {
                            if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands != null)
                            {
                                #region Opzione nessuna

                                // The first row is the "none" choice with Id -1, so calling
                                // SelectTimeband with -1 selects it.
                                dataRow = dataTableOfLists.NewRow();
                                dataRow[columnName_Id] = -1;
                                dataRow[columnName_Text] = LocalizationManager.GetString("NoTimeBand");
                                dataTableOfLists.Rows.Add(dataRow);

                                #endregion

                                #region Le timeband presenti

                                // One row is added per time band, in collection order. The Id is
                                // copied as stored in the package.
                                for (int i = 0; i < GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands.Count; i++)
                                {
                                    dataRow = dataTableOfLists.NewRow();

                                    iTimeband = GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Id;
                                    dataRow[columnName_Id] = iTimeband;
                                    // The text comes from the database's localized lookup for that
                                    // Id, so the combo shows the same name used elsewhere for that
                                    // time band.
                                    dataRow[columnName_Text] = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(iTimeband);

                                    dataTableOfLists.Rows.Add(dataRow);
                                }

                                #endregion
                            }
                        }
                    }
                }

                // The combo is unbound and then rebound to the new table; DataBind creates band 0,
                // which the column settings below need.
                pTimebandCombo.DataSource = null;
                pTimebandCombo.DataSource = dataTableOfLists;
                pTimebandCombo.DataBind();

                #endregion

                // StandardizeCombo takes the combo by ref, and its return code is what this method
                // returns.
                retCode = GigaTouchGlobal.StandardizeCombo(ref pTimebandCombo, true, true);

                #region Formatta le colonne e le bande

                // Both columns are set to Activation.Disabled, so their cells are not editable in
                // the dropdown.
                pTimebandCombo.DisplayLayout.Bands[0].Columns[columnName_Id].CellActivation = Activation.Disabled;
                pTimebandCombo.DisplayLayout.Bands[0].Columns[columnName_Text].CellActivation = Activation.Disabled;

                // Captions come from the localization keys equal to the column names.
                pTimebandCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Header.Caption = LocalizationManager.GetString(columnName_Id);
                pTimebandCombo.DisplayLayout.Bands[0].Columns[columnName_Text].Header.Caption = LocalizationManager.GetString(columnName_Text);
                pTimebandCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                pTimebandCombo.DisplayLayout.Bands[0].Columns[columnName_Text].Hidden = false;
                // DisplayMember is the Text column, so the combo's edit area shows the time band
                // name rather than the numeric Id.
                pTimebandCombo.DisplayMember = columnName_Text;

                #endregion
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the combo may be bound but not
                // formatted.
                GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Seleziona la timeband selezionata
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectTimeband(UltraCombo pTimebandCombo, int pTimeBandId)
        {
            // retCode is Ok on every path, so a failure shows only in the log and not in the
            // returned code.
            GigaTouchGlobal.RetCodes retCode;

            retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // With no DataSource nothing changes, and any active row is left as it was.
                if (pTimebandCombo.DataSource != null)
                {
                    // The active row is cleared first, so if no row matches, the combo ends with
                    // no selection.
                    pTimebandCombo.ActiveRow = null;
                    // This is a linear scan where the first match wins, so if two rows share an
                    // Id, only the first can be selected.
                    for (int i = 0; i < pTimebandCombo.Rows.Count; i++)
                    {
                        // The cell value is unboxed to int, so a value that is not an int, such as
                        // DBNull, throws. The catch logs it and leaves ActiveRow null. After
                        // CreateAndFormatTimebandsList, an Id of -1 matches row 0, the "none"
                        // entry.
                        if ((int)pTimebandCombo.Rows[i].Cells[columnName_Id].Value == pTimeBandId)
                        {
                            pTimebandCombo.ActiveRow = pTimebandCombo.Rows[i];
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged only; the caller still receives Ok.
                GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Resets the editor: labels, text fields, pictures, dates and option sets go back to empty
        /// or default values, and the three edit groups are hidden.
        /// </summary>
        public void Clear()
        {
            this.lblInstructions.Text = "";
            this.lblMessageEditTitle.Text = "";

            this.txtId.Text = "";
            this.cmdName.Text = "";
            // The placeholder NoPicture resource replaces any flag or picture image shown.
            this.picNameFlag.Image = Properties.Resources.NoPicture;
            this.cmdPrices.Text = "";
            this.cmdPriceLines.Text = "";
            // Each date is set to its own picker's MinDate, the lowest value that picker accepts.
            this.dteStartDate.Value = this.dteStartDate.MinDate;
            this.dteEndDate.Value = this.dteEndDate.MinDate;
            this.cmdPicture.Appearance.Image = Properties.Resources.NoPicture;
            this.picPicFlag.Image = Properties.Resources.NoPicture;

            // A CheckedIndex of -1 leaves none of the three option sets checked.
            this.optElement1.CheckedIndex = -1;
            this.optElement2.CheckedIndex = -1;
            this.optElement3.CheckedIndex = -1;

            // All three edit groups are hidden, so none of the message, price or picture editors
            // stays visible.
            this.grpMessageEdit.Visible = false;
            this.grpPriceEdit.Visible = false;
            this.grpPictureEdit.Visible = false;
        }

        public void Close()
        {
            // initializing is true only while Clear runs and is set back to false afterwards;
            // other members of the class can read this flag during the reset.
            this.initializing = true;
            this.Clear();
            this.initializing = false;
        }
    }
}
