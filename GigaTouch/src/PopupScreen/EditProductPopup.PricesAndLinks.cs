/*
 * Fills the product editor's price grid and category-link combos, and checks whether the product
 * being edited can be confirmed. The two grid builders both rebuild the same grdPrice control from
 * scratch, one for twelve decimal prices and one for five integer price lines, so calling one
 * replaces whatever the other showed. FormatCheckCombo styles a checked-list combo that is already
 * bound, and CheckItems then ticks the rows that match a list of category links.
 * CheckConfirmability reads the code and description controls and raises EnablePopupCommand to
 * switch the popup's positive button. Clear resets every editor control, and Close wraps it with
 * the initializing flag set.
 */
using GigaTouch.Localization;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.XmlConversion;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.Windows;
using System.Windows.Forms;

namespace GigaTouch.PopupScreen
{
    public partial class EditProductPopup : UserControl
    {
        #region Methods

        #region Core

        /// <summary>
        /// Builds a three-column table of Id, localized Name and decimal Value, binds it to
        /// grdPrice and then lays the grid out. The result comes from
        /// GigaTouchGlobal.StandardizeGrid. Any exception is written through
        /// GigaTouchGlobal.WriteException, and the code returned is the last value it held before
        /// the exception, not the one WriteException returns.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatPricesGrid(XmlCommon_Price pPrice1, XmlCommon_Price pPrice2, XmlCommon_Price pPrice3, XmlCommon_Price pPrice4, XmlCommon_Price pPrice5, XmlCommon_Price pPrice6, XmlCommon_Price pPrice7, XmlCommon_Price pPrice8, XmlCommon_Price pPrice9, XmlCommon_Price pPrice10, XmlCommon_Price pPrice11, XmlCommon_Price pPrice12)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow newRow = null;
            List<DataColumn> columnList = null;
            // The table is created fresh on every call, so rows left over from an earlier binding
            // never carry into the new one.
            DataTable table = new DataTable();

            try
            {
                columnList = new List<DataColumn>();
                // Column names come from the class's shared columnName_ fields. The layout code
                // below and FormatCheckCombo look columns up by these same keys, so the names must
                // stay in step.
                columnList.Add(new DataColumn(columnName_Id, typeof(int)));
                columnList.Add(new DataColumn(columnName_Name, typeof(string)));
                // Value is typed decimal here, while the price-line grid uses int for the same
                // column name.
                columnList.Add(new DataColumn(columnName_Value, typeof(decimal)));
                table.Columns.AddRange(columnList.ToArray());
                columnList = null;

                // No row is added unless all of pPrice1 to pPrice4 are non-null. If any of them is
                // null, the grid is still bound and formatted, but it shows no rows. Inside the
                // block each price still gets its own null check, so prices 5 to 12 appear only
                // when they are supplied.
                if (pPrice1 != null && pPrice2 != null && pPrice3 != null && pPrice4 != null)
                {
                    if (pPrice1 != null)
                    {
                        // Each row's Id matches the parameter's position, and its Name is looked
                        // up under the key "Price" followed by that number. For example, pPrice3
                        // gives Id 3 and the text for "Price3", so row order and ids stay fixed
                        // even when some later prices are skipped.
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 1;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price1");
                        newRow[columnName_Value] = pPrice1.PriceValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPrice2 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 2;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price2");
                        newRow[columnName_Value] = pPrice2.PriceValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPrice3 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 3;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price3");
                        newRow[columnName_Value] = pPrice3.PriceValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPrice4 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 4;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price4");
                        newRow[columnName_Value] = pPrice4.PriceValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPrice5 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 5;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price5");
                        newRow[columnName_Value] = pPrice5.PriceValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPrice6 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 6;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price6");
                        newRow[columnName_Value] = pPrice6.PriceValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPrice7 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 7;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price7");
                        newRow[columnName_Value] = pPrice7.PriceValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPrice8 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 8;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price8");
                        newRow[columnName_Value] = pPrice8.PriceValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPrice9 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 9;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price9");
                        newRow[columnName_Value] = pPrice9.PriceValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPrice10 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 10;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price10");
                        newRow[columnName_Value] = pPrice10.PriceValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPrice11 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 11;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price11");
                        newRow[columnName_Value] = pPrice11.PriceValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPrice12 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 12;
                        newRow[columnName_Name] = LocalizationManager.GetString("Price12");
                        newRow[columnName_Value] = pPrice12.PriceValue;
                        table.Rows.Add(newRow);
                    }
                }

                // The old source is detached before the new table is attached and DataBind is
                // called, so the grid builds its bands from this table's columns.
                this.grdPrice.DataSource = null;
                this.grdPrice.DataSource = table;
                this.grdPrice.DataBind();

                // The return value of StandardizeGrid becomes the method's result. The column
                // setup below still runs whatever code it returns.
                retCode = GigaTouchGlobal.StandardizeGrid(ref this.grdPrice, true, false);
                
                // Id and Name can only be activated, not edited, so the user can change only the
                // Value cell. The two background colours mark that column as the editable one.
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Id].CellActivation = Activation.ActivateOnly;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Name].CellActivation = Activation.ActivateOnly;
                
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Value].CellActivation = Activation.AllowEdit;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Value].CellAppearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Value].CellAppearance.BackColor2 = GigaTouchGlobal.colorBack1_Standard_Available;

                // Every header caption is replaced by the localized string whose key is the column
                // key. A column keyed by columnName_Value therefore shows whatever text the
                // localization table holds under that same key.
                for(int i = 0; i < this.grdPrice.DisplayLayout.Bands.Count; i++)
                {
                    for (int j = 0; j < this.grdPrice.DisplayLayout.Bands[i].Columns.Count; j++)
                    {
                        this.grdPrice.DisplayLayout.Bands[i].Columns[j].Header.Caption = LocalizationManager.GetString(this.grdPrice.DisplayLayout.Bands[i].Columns[j].Key);
                    }
                }

                // Id stays in the bound table for identifying rows but is hidden from the user.
                // Its width is still set below, along with the two visible columns.
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = true;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Value].Hidden = false;
                
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 80;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 220;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Value].Width = 300;
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }

            return retCode;
        }

        /// <summary>
        /// Same flow as CreateAndFormatPricesGrid, but for five price lines with an integer Value
        /// column. It binds to the same grdPrice control, so the most recent of the two calls
        /// decides what the grid shows.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatPriceLinesGrid(XmlCommon_PriceLine pPriceLine1, XmlCommon_PriceLine pPriceLine2, XmlCommon_PriceLine pPriceLine3, XmlCommon_PriceLine pPriceLine4, XmlCommon_PriceLine pPriceLine5)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow newRow = null;
            List<DataColumn> columnList = null;
            DataTable table = new DataTable();

            try
            {
                columnList = new List<DataColumn>();
                columnList.Add(new DataColumn(columnName_Id, typeof(int)));
                columnList.Add(new DataColumn(columnName_Name, typeof(string)));
                columnList.Add(new DataColumn(columnName_Value, typeof(int)));
                table.Columns.AddRange(columnList.ToArray());
                columnList = null;

                if (pPriceLine1 != null && pPriceLine2 != null && pPriceLine3 != null && pPriceLine4 != null)
                {
                    // Localization keys are "PriceLine" plus the position. For example,
                    // pPriceLine2 gives Id 2 and the text stored under "PriceLine2".
                    if (pPriceLine1 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 1;
                        newRow[columnName_Name] = LocalizationManager.GetString("PriceLine1");
                        newRow[columnName_Value] = pPriceLine1.PriceLineValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPriceLine2 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 2;
                        newRow[columnName_Name] = LocalizationManager.GetString("PriceLine2");
                        newRow[columnName_Value] = pPriceLine2.PriceLineValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPriceLine3 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 3;
                        newRow[columnName_Name] = LocalizationManager.GetString("PriceLine3");
                        newRow[columnName_Value] = pPriceLine3.PriceLineValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPriceLine4 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 4;
                        newRow[columnName_Name] = LocalizationManager.GetString("PriceLine4");
                        newRow[columnName_Value] = pPriceLine4.PriceLineValue;
                        table.Rows.Add(newRow);
                    }

                    if (pPriceLine5 != null)
                    {
                        newRow = table.NewRow();
                        newRow[columnName_Id] = 5;
                        newRow[columnName_Name] = LocalizationManager.GetString("PriceLine5");
                        newRow[columnName_Value] = pPriceLine5.PriceLineValue;
                        table.Rows.Add(newRow);
                    }
                }

                // Rebinding grdPrice throws away the price table if CreateAndFormatPricesGrid
                // filled it earlier.
                this.grdPrice.DataSource = null;
                this.grdPrice.DataSource = table;
                this.grdPrice.DataBind();

                retCode = GigaTouchGlobal.StandardizeGrid(ref this.grdPrice, true, false);

                // The locked and editable columns and the caption lookup match the price grid, so
                // users edit both grids the same way.
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Id].CellActivation = Activation.ActivateOnly;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Name].CellActivation = Activation.ActivateOnly;

                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Value].CellActivation = Activation.AllowEdit;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Value].CellAppearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Value].CellAppearance.BackColor2 = GigaTouchGlobal.colorBack1_Standard_Available;

                for (int i = 0; i < this.grdPrice.DisplayLayout.Bands.Count; i++)
                {
                    for (int j = 0; j < this.grdPrice.DisplayLayout.Bands[i].Columns.Count; j++)
                    {
                        this.grdPrice.DisplayLayout.Bands[i].Columns[j].Header.Caption = LocalizationManager.GetString(this.grdPrice.DisplayLayout.Bands[i].Columns[j].Key);
                    }
                }

                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = true;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Value].Hidden = false;

                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 80;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 220;
                this.grdPrice.DisplayLayout.Bands[0].Columns[columnName_Value].Width = 300;
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }

            return retCode;
        }
        
        /// <summary>
        /// Checks the current editor contents and turns the popup's positive command on or off to
        /// match. The negative command is always left enabled, so the user can cancel even when the
        /// input is invalid.
        /// </summary>
        private void CheckConfirmability()
        {
            XmlCommon_Product checkProduct = null;
            // isOk starts true. Each failed check below sets it to false, and nothing sets it back
            // to true.
            bool isOk = true;

            // The product code is looked up in the local database or in the current package's
            // database, chosen by isDatabaseGT.
            if (isDatabaseGT == true)
            {
                checkProduct = GigaTouchGlobal.LocalDatabase.Database.GetProduct(this.txtCode.Text);
            }
            else
            {
                checkProduct = GigaTouchGlobal.CurrentPackage.Database.GetProduct(this.txtCode.Text);
            }

            // A code passes only if it is non-empty and is either unused or used by the product
            // being edited. For example, if the code belongs to the product with Id 7 and
            // this.product.Id is 7, it passes; if this.product.Id is 9, the code is already taken
            // and fails.
            if (this.txtCode.Text != "" && (checkProduct == null || checkProduct.Id == this.product.Id))
            {
                // The valid and invalid branches set the text colour, the border colour, the state
                // image and the tooltip together, so all four always show the same state.
                this.txtCode.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Valid;
                this.txtCode.Appearance.BorderColor = GigaTouchGlobal.colorFore_Edit_Valid;
                this.picCode.Image = Properties.Resources.stateValid;
                this.ultraToolTipManager1.SetUltraToolTip(this.picCode, new UltraToolTipInfo(this.validCodeMessage, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
            }
            else
            {
                this.txtCode.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                this.txtCode.Appearance.BorderColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                this.picCode.Image = Properties.Resources.stateInvalid;
                this.ultraToolTipManager1.SetUltraToolTip(this.picCode, new UltraToolTipInfo(this.invalidCodeMessage, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                isOk = false;
            }

            // Templates skip the description check. For other products, an empty cmdDescription1
            // blocks confirmation and picDescription1 shows why.
            if (this.isTemplate == false)
            {
                if (this.cmdDescription1.Text == "")
                {
                    this.picDescription1.Image = Properties.Resources.stateInvalid;
                    this.ultraToolTipManager1.SetUltraToolTip(this.picDescription1, new UltraToolTipInfo(this.invalidDescription1Message, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                    isOk = false;
                }
                else
                {
                    this.picDescription1.Image = Properties.Resources.stateValid;
                    this.ultraToolTipManager1.SetUltraToolTip(this.picDescription1, new UltraToolTipInfo(this.validDescription1Message, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }

            // Both calls go through EnablePopupCommand, and the positive one carries the combined
            // result of the code and description checks.
            EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, isOk));
            EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, true));
        }

        /// <summary>
        /// Applies the standard combo style, then makes the combo a checked list whose value is
        /// built from the checked rows. Every cell is set to activate-only, and each header gets
        /// the localized text for its column key. The bound source must supply the columns Checked,
        /// CodeGT, Visible and the shared Id, Name and Picture columns, because each of them is
        /// looked up by name.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatCheckCombo(UltraCombo pCombo)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = GigaTouchGlobal.StandardizeCombo(ref pCombo, false, true);
                // With CheckedItems as the value source, the combo's value comes from the ticked
                // rows. ValueMember makes CodeGT the value each row contributes, and
                // CheckStateMember ties the tick boxes to the Checked column.
                pCombo.CheckedListSettings.EditorValueSource = Infragistics.Win.EditorWithComboValueSource.CheckedItems;
                pCombo.ValueMember = "CodeGT";
                pCombo.CheckedListSettings.CheckStateMember = "Checked";

                // The first pass makes every cell activate-only, so a tick can change only through
                // the checked-list settings and not by editing cells.
                for (int j = 0; j < pCombo.DisplayLayout.Bands.Count; j++)
                {
                    for (int k = 0; k < pCombo.DisplayLayout.Bands[j].Columns.Count; k++)
                    {
                        pCombo.DisplayLayout.Bands[j].Columns[k].CellActivation = Activation.ActivateOnly;
                    }
                }

                for (int j = 0; j < pCombo.DisplayLayout.Bands.Count; j++)
                {
                    for (int k = 0; k < pCombo.DisplayLayout.Bands[j].Columns.Count; k++)
                    {
                        pCombo.DisplayLayout.Bands[j].Columns[k].Header.Caption = LocalizationManager.GetString(pCombo.DisplayLayout.Bands[j].Columns[k].Key);
                    }
                }

                pCombo.DisplayLayout.Bands[0].Columns["Checked"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = true;
                pCombo.DisplayLayout.Bands[0].Columns["CodeGT"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Picture].Hidden = false;
                // Visible is hidden from the user but is still read in the loop below to decide
                // how each row is coloured.
                pCombo.DisplayLayout.Bands[0].Columns["Visible"].Hidden = true;

                for (int k = 0; k < pCombo.Rows.Count; k++)
                {
                    // The Visible cell is unboxed straight to bool, so a row whose Visible is not
                    // a boolean makes the cast throw, and the catch below handles it. Rows with
                    // Visible false get the inactive colours but stay in the list and can still be
                    // ticked.
                    if ((bool)pCombo.Rows[k].Cells["Visible"].Value == false)
                    {
                        pCombo.Rows[k].Appearance.BackColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                        pCombo.Rows[k].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                        pCombo.Rows[k].Appearance.ForeColor = GigaTouchGlobal.colorFore_Inactive_Available;
                        pCombo.Rows[k].Appearance.BorderColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                        pCombo.Rows[k].Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                    }
                }

                // The combo is shown only after all formatting succeeds. If an exception happens
                // first, this line is skipped.
                pCombo.Visible = true;
            }
            catch (Exception exc)
            {
                // Unlike the grid builders, this method returns the code given back by
                // WriteException when it fails.
                retCode = GigaTouchGlobal.WriteException(exc);
            }

            return retCode;
        }

        /// <summary>
        /// Ticks each combo row whose CodeGT equals the Code of one of the links. Rows already
        /// ticked are never unticked, so calling it again only adds ticks. Nothing is done if the
        /// combo, its data source or the link list is null.
        /// </summary>
        public GigaTouchGlobal.RetCodes CheckItems(UltraCombo pCombo, List<XmlCommon_LinkToCategory> pLinks)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pCombo != null && pCombo.DataSource != null && pLinks != null)
                {
                    // For each link, only the first row with a matching code is ticked. For
                    // example, with links A and C and rows A, B and C, rows A and C are ticked and
                    // B is left as it was. A link with no matching row is skipped without an
                    // error.
                    for (int k = 0; k < pLinks.Count; k++)
                    {
                        for (int j = 0; j < pCombo.Rows.Count; j++)
                        {
                            // The cell value is cast to string and compared with ==, which is an
                            // ordinal, case-sensitive match on the text.
                            if ((string)pCombo.Rows[j].Cells["CodeGT"].Value == pLinks[k].Code)
                            {
                                pCombo.Rows[j].Cells["Checked"].Value = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                retCode = GigaTouchGlobal.WriteException(exc);
            }

            return retCode;
        }

        #endregion

        #region Setup / Cleanup

        #region Public Methods

        /// <summary>
        /// Empties every text field, puts placeholder images back on the flags and pictures,
        /// unticks both check boxes and hides the three edit groups. It does not touch grdPrice or
        /// the combos' ticked rows.
        /// </summary>
        public void Clear()
        {
                this.lblInstructions.Text = "";
                this.txtId.Text = "";

                this.txtCode.Text = "";
                this.txtBarcode.Text = "";

                this.cmdName.Text = "";
                this.picNameFlag.Image = Properties.Resources.NoPicture;

                this.cmdDescription1.Text = "";
                this.picDescription1Flag.Image = Properties.Resources.NoPicture;
                // The description state icon goes back to the unknown image instead of valid or
                // invalid, until CheckConfirmability runs again.
                this.picDescription1.Image = Properties.Resources.ConnectionStatus_Unknown;

                this.cmdDescription2.Text = "";
                this.picDescription2Flag.Image = Properties.Resources.NoPicture;

                this.picInfoFlag.Image = Properties.Resources.NoPicture;
                this.picSelectionFlag.Image = Properties.Resources.NoPicture;

                this.chkObsolete.Checked = false;
                this.chkCreatedOnVM.Checked = false;

                this.cmdPrices.Text = "";
                this.cmdPriceLines.Text = "";

                this.cmdSelectionPicture.Appearance.Image = Properties.Resources.NoPicture;
                this.cmdInfoPicture.Appearance.Image = Properties.Resources.NoPicture;

                this.grpMessageEdit.Visible = false;
                this.grpPriceEdit.Visible = false;
                this.grpPictureEdit.Visible = false;
        }

        /// <summary>
        /// initializing is true while Clear runs, so any code that reads the flag during the reset
        /// sees it set. It is set back to false once the reset is done.
        /// </summary>
        public void Close()
        {
            this.initializing = true;
            this.Clear();
            this.initializing = false;
        }

        #endregion

        #endregion
        #endregion
    }
}
