/*
 * Lets the user pick a brand image of one brand type from a drop-down grid and exposes the chosen
 * brand id. Init stores the starting brand and type, fills the captions with localized text, and
 * builds a table of brands with 50x50 thumbnails from the current package's MMI. It then binds and
 * styles the combo and selects the row of the starting brand. A selection made by Init or by the
 * combo's ValueChanged event goes through SelectBrand, which activates the row, shows its picture
 * in picBrand and stores its id in currentBrand, which ResultBrand returns. The initializing flag
 * is shared by Init, SelectBrand and the event handler so that changes made by code do not start
 * another selection while one is in progress.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;

namespace GigaTouch.PopupScreen
{
    public partial class ChangeBrandPopup : UserControl
    {
        /// <summary>
        /// Returns currentBrand: -1 before Init, the starting brand passed to Init until a row is
        /// selected, and afterwards the id of the last selected row.
        /// </summary>
        public int ResultBrand
        {
            get { return currentBrand; }
        }

        /// <summary>
        /// The column names are used three ways: as DataTable column names in InitCombo, as
        /// localization keys for the header captions in FormatCombo, and as cell keys when
        /// SelectBrand reads a row.
        /// </summary>
        const string TableName_Brands = "Brands";
        const string columnName_BrandId = "BrandId";
        const string columnName_Picture = "Picture";
        const string columnName_PictureName = "PictureName";

        /// <summary>
        /// True while Init loads data and while SelectBrand(row) applies a row. The ValueChanged
        /// handler ignores changes while it is set, and SelectBrand(row) does nothing while it is
        /// set.
        /// </summary>
        bool initializing = false;
        /// <summary>
        /// -1 stands for no brand. BrandsToForm loads the combo only when this is not -1, so
        /// Init(-1, type) leaves the combo without rows.
        /// </summary>
        int currentBrand = -1;
        GigaTouchGlobal.BrandType currentBrandType;

        public ChangeBrandPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each step runs only if the one before it returned Ok. The result is Ok or the code
        /// returned by GigaTouchGlobal.WriteException for the first exception caught.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(int pInitialBrand, GigaTouchGlobal.BrandType pBrandType)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Set before loading so that ValueChanged events raised by DataBind or by setting
                // DisplayMember do not start a selection while the table is only partly built.
                initializing = true;
                Clear();

                currentBrand = pInitialBrand;
                currentBrandType = pBrandType;
                // Shows the raw numeric id, for example "7", not a brand name.
                lblOriginalValue.Text = pInitialBrand.ToString();
                retCode = InitMessages();
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = BrandsToForm();
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // Cleared after the try/catch, even when an exception was caught, because
            // SelectBrand(row) does nothing while the flag is set. Example: Init(7, type) with a
            // row whose BrandId is 7 activates that row, shows its thumbnail and keeps
            // currentBrand at 7. If no row has id 7, nothing is activated and currentBrand stays 7
            // with Ok.
            initializing = false;
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                retCode = SelectBrand(pInitialBrand);
            }
            return retCode;
        }

        internal void Clear()
        {

        }

        private GigaTouchGlobal.RetCodes InitMessages()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The title is the localized text followed by the enum name of the brand type, for
                // example "<localized title>: " plus the type name.
                lblTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("ChangeBrandTitle") + ": " + currentBrandType.ToString();
                lblOriginalTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("OriginalBrand");
                lblNewTitle.Text = GigaTouch.Localization.LocalizationManager.GetString("NewBrand");
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        internal void Close()
        {
            Clear();
        }
               
        /// <summary>
        /// Loads the combo: InitCombo builds the table, which is bound and styled, and
        /// DisplayMember then makes the closed combo show the BrandId. Nothing is loaded when
        /// currentBrand is -1.
        /// </summary>
        private GigaTouchGlobal.RetCodes BrandsToForm()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataTable dt = null;
            try
            {
                if (currentBrand != -1)
                {
                    retCode = InitCombo(out dt);
                    // InitCombo creates the table before it calls GetBrands, so dt is normally not
                    // null here. When GetBrands returns null, the table has no columns and no
                    // rows.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && dt != null)
                    {
                        cmbNewValue.DataSource = dt;
                        cmbNewValue.DataBind();
                        retCode = FormatCombo();
                    }
                    // Runs whenever retCode is Ok, including the case where dt was null and
                    // nothing was bound.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        cmbNewValue.DisplayMember = columnName_BrandId;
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
        /// Builds one row per BrandElement with three columns: BrandId (Int32), Picture (the
        /// thumbnail Image) and PictureName (the element's FullName). If an exception is caught, dt
        /// may hold a partly filled table and the return value is the code from WriteException.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitCombo(out DataTable dt)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<BrandElement> dbBrands = null;
            DataColumn[] dtCols = null;
            DataRow dr = null;
            dt = null;
            try
            {
                dt = new DataTable(TableName_Brands);

                dbBrands = GigaTouchGlobal.CurrentPackage.MMI.GetBrands(currentBrandType);
                if (dbBrands != null)
                {
                    // The three columns are filled in order through colPos as an index into
                    // dtCols: 0 is BrandId, 1 is Picture and 2 is PictureName.
                    int columnCount = 3;

                    dtCols = new DataColumn[columnCount];
                    int colPos = 0;
                    dtCols[colPos] = new DataColumn(columnName_BrandId, typeof(Int32));
                    colPos++;
                    dtCols[colPos] = new DataColumn(columnName_Picture, typeof(System.Drawing.Image));
                    colPos++;
                    dtCols[colPos] = new DataColumn(columnName_PictureName, typeof(String));

                    dt.Columns.AddRange(dtCols);
                    dtCols = null;

                    for (int i = 0; i < dbBrands.Count; i++)
                    {
                        dr = null;
                        dr = dt.NewRow();
                        dr[columnName_BrandId] = dbBrands[i].Id;
                        // Each thumbnail is requested at 50x50, which matches the 50-pixel row
                        // height that FormatCombo sets.
                        dr[columnName_Picture] = LoadThumb(dbBrands[i].FullName, 50, 50);
                        dr[columnName_PictureName] = dbBrands[i].FullName;
                        dt.Rows.Add(dr);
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
        /// The data must already be bound before this runs, because it looks up Bands[0].Columns by
        /// the three column names. It applies the grid-wide style first, then headers and columns,
        /// then per-row formatting, and finally ExpandAll.
        /// </summary>
        internal GigaTouchGlobal.RetCodes FormatCombo()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // General
                this.cmbNewValue.AllowDrop = false;
                this.cmbNewValue.DisplayLayout.Appearance.BackColor = System.Drawing.Color.Snow;
                this.cmbNewValue.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                this.cmbNewValue.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.WindowsVista;
                this.cmbNewValue.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.InterBandSpacing = 0;
                this.cmbNewValue.DisplayLayout.MaxColScrollRegions = 1;
                this.cmbNewValue.DisplayLayout.MaxRowScrollRegions = 1;
                this.cmbNewValue.DisplayLayout.RowConnectorColor = System.Drawing.Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Solid;
                this.cmbNewValue.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
                // Override
                this.cmbNewValue.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
                this.cmbNewValue.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
                this.cmbNewValue.DisplayLayout.Override.AutoResizeColumnWidthOptions = Infragistics.Win.UltraWinGrid.AutoResizeColumnWidthOptions.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleCardArea = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Rounded1;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleFilterCell = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleFilterOperator = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleFilterRow = Infragistics.Win.UIElementBorderStyle.WindowsVista;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSpecialRowSeparator = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSummaryFooter = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSummaryFooterCaption = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSummaryValue = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleTemplateAddRow = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
                this.cmbNewValue.DisplayLayout.Override.CellAppearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
                this.cmbNewValue.DisplayLayout.Override.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
                this.cmbNewValue.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Never;
                this.cmbNewValue.DisplayLayout.Override.MaxSelectedRows = 1;
                this.cmbNewValue.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
                this.cmbNewValue.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
                this.cmbNewValue.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                this.cmbNewValue.DisplayLayout.Override.TipStyleHeader = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                this.cmbNewValue.DisplayLayout.Override.TipStyleRowConnector = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                this.cmbNewValue.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                this.cmbNewValue.DisplayLayout.GroupByBox.Hidden = true;
                // Header
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.BackColor = System.Drawing.Color.Lavender;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.BackColor2 = System.Drawing.Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.ForeColor = System.Drawing.Color.SlateGray;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop20;
                this.cmbNewValue.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsVista;
                this.cmbNewValue.DisplayLayout.Override.HotTrackHeaderAppearance.BackColor = System.Drawing.Color.LightSkyBlue;

                // Colonne
                // Behavior
                this.cmbNewValue.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
                // Caption
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_BrandId].Header.Caption = Localization.LocalizationManager.GetString(columnName_BrandId);
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_Picture].Header.Caption = Localization.LocalizationManager.GetString(columnName_Picture);
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PictureName].Header.Caption = Localization.LocalizationManager.GetString(columnName_PictureName);

                // A 50-pixel row height fits the 50x50 thumbnails made in InitCombo. BrandId and
                // Picture each start 100 pixels wide.
                int rowHeight = 50;
                int colWidth = 100;
                this.cmbNewValue.DisplayLayout.Override.DefaultRowHeight = rowHeight;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_BrandId].Width = colWidth;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_Picture].Width = colWidth;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_BrandId].Hidden = false;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_Picture].Hidden = false;
                // Only BrandId and Picture are shown. PictureName stays in the table but is
                // hidden.
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PictureName].Hidden = true;

                // Selected
                this.cmbNewValue.DisplayLayout.Override.SelectedCellAppearance.BackColor = System.Drawing.Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.Override.SelectedCellAppearance.BackColor2 = System.Drawing.Color.SteelBlue;
                // Active
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BackColor = System.Drawing.Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BackColor2 = System.Drawing.Color.SteelBlue;
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                this.cmbNewValue.DisplayLayout.Override.SelectedCellAppearance.BorderColor = System.Drawing.Color.Snow;
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BorderColor = System.Drawing.Color.Snow;
                // Hot
                this.cmbNewValue.DisplayLayout.Override.HotTrackRowAppearance.BackColor = System.Drawing.Color.LightSkyBlue;
                // Per-row formatting is applied to each bound row after the layout has been set.
                for (int i = 0; i < this.cmbNewValue.Rows.Count; i++)
                {
                    FormatRow(this.cmbNewValue.Rows[i]);
                }
                // The rows are expanded after formatting.
                this.cmbNewValue.Rows.ExpandAll(true);

            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Gives every cell of the row the same gradient, colors and a 12-point bold centered font.
        /// It sets each cell's column to select the whole row on click and disables each cell so it
        /// cannot be edited. Because CellClickAction is a column property, it is set again for
        /// every row. A null row is ignored. The first line resets RowSizing each time the method
        /// runs.
        /// </summary>
        void FormatRow(UltraGridRow row)
        {
            this.cmbNewValue.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            if (row != null)
            {
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    // General
                    row.Cells[i].Appearance.BackColor2 = System.Drawing.Color.Lavender;
                    row.Cells[i].Appearance.BorderColor = System.Drawing.Color.LightSteelBlue;
                    row.Cells[i].Appearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
                    row.Cells[i].Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop20;
                    row.Cells[i].Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                    row.Cells[i].Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                    row.Cells[i].Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
                    row.Cells[i].Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                    row.Cells[i].Appearance.FontData.SizeInPoints = 12f;
                    row.Cells[i].Appearance.BackColor = System.Drawing.Color.LightSteelBlue;
                    row.Cells[i].Column.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                    row.Cells[i].Activation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                }
            }
        }

        /// <summary>
        /// Scans the rows in order and passes the first row whose BrandId equals pBrand to
        /// SelectBrand(row). If no row matches, nothing changes and Ok is returned. This overload
        /// has no try/catch, so an exception from the cast reaches the caller.
        /// </summary>
        private GigaTouchGlobal.RetCodes SelectBrand(int pBrand)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            if (this.cmbNewValue.Rows != null)
            {
                for (int i = 0; i < this.cmbNewValue.Rows.Count; i++)
                {
                    if ((int)this.cmbNewValue.Rows[i].Cells[columnName_BrandId].Value == pBrand)
                    {
                        retCode = SelectBrand(this.cmbNewValue.Rows[i]);
                        break;
                    }
                }
            }
            return retCode;
        }

        /// <summary>
        /// Applies a row: it activates the row, copies its Picture cell into picBrand and stores
        /// its BrandId in currentBrand. The flag is set for the duration so that a ValueChanged
        /// event raised during the update is ignored by the handler. If a call arrives while the
        /// flag is already set, nothing happens and Ok is returned. A null row changes nothing.
        /// </summary>
        private GigaTouchGlobal.RetCodes SelectBrand(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (!initializing)
                {
                    initializing = true;
                    if (pRow != null)
                    {
                        pRow.Activate();
                        picBrand.Image = (Image)pRow.Cells[columnName_Picture].Value;
                        currentBrand = (int)pRow.Cells[columnName_BrandId].Value;
                    }
                    initializing = false;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
                // Cleared here as well, so an exception does not leave later selections blocked.
                initializing = false;
            }
            return retCode;
        }

        /// <summary>
        /// Runs when the user picks a row. It reads the active row's BrandId and passes it to
        /// SelectBrand(int), which scans the rows again to find that row and apply it. Exceptions
        /// are logged through WriteException and not passed on, since an event handler has no
        /// caller to return a code to.
        /// </summary>
        private void cmbNewValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    if (this.cmbNewValue.ActiveRow != null)
                    {
                        SelectBrand((int)this.cmbNewValue.ActiveRow.Cells[columnName_BrandId].Value);
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Loads the full image with GetImage and scales it to pWidth by pHeight with
        /// ImageManager.GetThumbnailImage. It then disposes the full-size image and returns the
        /// thumbnail. The result is null only when GetImage returns null.
        /// </summary>
        internal Image LoadThumb(string pFull, int pWidth, int pHeight)
        {
            Image original = GetImage(pFull);
            Image thumb = null;
            if (original != null)
            {
                thumb = GTGlobal.ImageManager.GetThumbnailImage(original, pWidth, pHeight, true);
                original.Dispose();
                original = null;
            }
            return thumb;
        }

        /// <summary>
        /// Returns the NoPicture resource when the file does not exist. Otherwise it decodes the
        /// file and copies it into a new Bitmap, so the returned image does not depend on the
        /// stream that is closed afterwards.
        /// </summary>
        internal Image GetImage(string fullFileName)
        {
            Image newImg = null;
            newImg = GigaTouch.Properties.Resources.NoPicture;
            if (File.Exists(fullFileName))
            {
                StreamReader sr = new StreamReader(fullFileName);
                using (Image streamImg = Image.FromStream(sr.BaseStream))
                {
                    newImg = new Bitmap(streamImg);
                }
                sr.Close();
            }
            return newImg;
        }
    }
}
