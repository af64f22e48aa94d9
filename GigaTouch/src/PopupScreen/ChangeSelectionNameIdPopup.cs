/*
 * A user control that lets the user swap the name text id assigned to a selection for another id
 * from the current package's list of possible drink names. Init shows the selection id and current
 * name, loads localized captions, fills the grid combo with one row per possible name id, then
 * preselects the row for the initial id. Each later pick in the combo goes through the
 * ValueChanged handler into the SelectName overloads, which activate the row and store its id in
 * currentNameId. ResultNameId reads that value back. A shared initializing flag stops selection
 * logic from running while the combo is being filled or a row is being activated in code.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using VallaNex;
using System.Drawing;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using System.Data;
using GigaTouch.Localization;

namespace GigaTouch.PopupScreen
{
    public partial class ChangeSelectionNameIdPopup : UserControl
    {
        /// <summary>
        /// Id of the name currently chosen; -1 until Init runs, and the value NamesToForm checks to
        /// decide whether to fill the combo at all.
        /// </summary>
        private int currentNameId = -1;
        /// <summary>
        /// Returns the initial id from Init until a row is selected, and stays at the initial id if
        /// no combo row carries it.
        /// </summary>
        public int ResultNameId
        {
            get { return currentNameId; }
        }

        #region Construction
        public ChangeSelectionNameIdPopup()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Set while Init fills the combo and while SelectName(UltraGridRow) activates a row, so
        /// ValueChanged events raised by data binding or by that activation do not re-enter
        /// selection.
        /// </summary>
        bool initializing;

        /// <summary>
        /// Returns the first non-Ok code from the steps: caption loading, combo filling, then
        /// initial selection; a caught exception yields whatever WriteException returns.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(int pInitialNameId, int pSelectionId)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            String nameStringValue = null;

            try
            {
                // Raised before any combo work so the ValueChanged events raised by DataBind or by
                // setting DisplayMember are ignored by the handler.
                initializing = true;
                Clear();

                // Must be stored before NamesToForm, which skips filling the combo when this is
                // -1.
                this.currentNameId = pInitialNameId;
                this.lblSelectionIdValue.Text = pSelectionId.ToString();
                nameStringValue = GigaTouchGlobal.CurrentPackage.GetText(pInitialNameId);
                // When the package has no text for the id, the label keeps its previous text. For
                // id 12 with text "Tea" the label reads "12 - Tea".
                if (nameStringValue != null)
                {
                    this.lblOriginalValue.Text = pInitialNameId.ToString() + " - " + nameStringValue;
                }

                result = InitMessages();

                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    result = NamesToForm();
                }
            }
            catch (Exception exception)
            {
                // Any exception from the steps above is turned into a return code here, so the
                // flag reset below still runs.
                result = GigaTouchGlobal.WriteException(exception);
            }
            finally
            {

            }
            // Reset before SelectName because SelectName(UltraGridRow) does nothing while the flag
            // is set; calling it earlier would leave the initial row unactivated.
            initializing = false;
            if (result == GigaTouchGlobal.RetCodes.Ok)
            {
                // Selection runs only after a fully successful fill; if no row has this id,
                // currentNameId keeps the initial value.
                result = SelectName(pInitialNameId);
            }
            return result;
        }

        #region Init Message
        /// <summary>
        /// Fills the four caption labels from the localization keys, replacing the designer
        /// placeholder texts; returns Ok or the code from WriteException.
        /// </summary>
        GigaTouchGlobal.RetCodes InitMessages()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                this.lblTitle.Text = LocalizationManager.GetString("ChangeSelectionNameIdTitle");
                this.lblSelectionIdTitle.Text = LocalizationManager.GetString("SelectionId");
                this.lblOriginalTitle.Text = LocalizationManager.GetString("OriginalName");
                this.lblNewTitle.Text = LocalizationManager.GetString("NewName");
            }
            catch (Exception exception)
            {
                result = GigaTouchGlobal.WriteException(exception);
            }
            finally
            {

            }
            return result;
        } 
        #endregion

        /// <summary>
        /// Only delegates to Clear.
        /// </summary>
        internal void Close()
        {
            this.Clear();
        }

        internal void Clear()
        {
        }

        #region Combo
        /// <summary>
        /// Name given to the DataTable built by InitCombo.
        /// </summary>
        private const string TableName_Names = "Names";

        /// <summary>
        /// Column names double as localization keys for the header captions in FormatCombo and as
        /// the DisplayMember and cell lookup keys used by SelectName and the handler.
        /// </summary>
        const String columnName_NameId = "NameId";
        const String columnName_Name = "Name";

        /// <summary>
        /// Builds the name table, binds it to the combo and styles it, then shows the NameId column
        /// as the combo text; all of this is skipped when currentNameId is -1, leaving the combo
        /// unbound.
        /// </summary>
        GigaTouchGlobal.RetCodes NamesToForm()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            DataTable dt = null;

            try
            {
                if (currentNameId != -1)
                {
                    result = InitCombo(out dt);
                    if (result == GigaTouchGlobal.RetCodes.Ok
                        && dt != null)
                    {
                        // Binding must precede FormatCombo, which addresses Bands[0] columns and
                        // iterates Rows that only exist after DataBind.
                        this.cmbNewValue.DataSource = dt;
                        this.cmbNewValue.DataBind();
                        result = FormatCombo();
                    }

                    if (result == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The edit portion of the combo shows the numeric id rather than the name
                        // text.
                        this.cmbNewValue.DisplayMember = columnName_NameId;
                    }
                }
            }
            catch (Exception exception)
            {
                result = GigaTouchGlobal.WriteException(exception);
            }
            finally
            {
            }
            return result;
        }

        /// <summary>
        /// Always creates the table, even when there are no ids, so the caller's dt != null check
        /// passes; rows are added only when the id list exists.
        /// </summary>
        GigaTouchGlobal.RetCodes InitCombo(out DataTable dt)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            List<Int32> _textIds = null;
            DataColumn[] columnsList = null;
            DataRow dr = null;
            dt = null;

            try
            {
                dt = new DataTable(TableName_Names);
                // Each id in this list becomes one combo row, in list order; duplicates in the
                // list give duplicate rows.
                _textIds = GigaTouchGlobal.CurrentPackage.MMI.AllPossibleDrinkNameTextIds;

                if (_textIds != null)
                {
                    int colCount = 7;
                    columnsList = new DataColumn[colCount];

                    colCount = 0;
                    // NameId is typed Int32 so the (Int32) casts on cell values in SelectName and
                    // the ValueChanged handler unbox correctly.
                    columnsList[colCount] = new DataColumn(columnName_NameId, typeof(Int32));
                    colCount++;
                    columnsList[colCount] = new DataColumn(columnName_Name, typeof(string));

                    dt.Columns.AddRange(columnsList);
                    columnsList = null;

                    // Example: ids [5, 9] give two rows, (5, text of 5) and (9, text of 9).
                    for (int idx = 0; idx < _textIds.Count; idx++)
                    {
                        dr = null;
                        dr = dt.NewRow();
                        dr[columnName_NameId] = _textIds[idx];
                        // The Name cell holds whatever GetText returns for the id.
                        dr[columnName_Name] = GigaTouchGlobal.CurrentPackage.GetText(_textIds[idx]);
                        dt.Rows.Add(dr);
                    }
                }
            }
            catch (Exception exception)
            {
                result = GigaTouchGlobal.WriteException(exception);
            }
            finally { }
            return result;
        }

        /// <summary>
        /// Applies layout, colors and behavior to the bound combo, then styles every row; it
        /// expects the NameId and Name columns to exist in band 0, and any exception is returned as
        /// a code.
        /// </summary>
        internal GigaTouchGlobal.RetCodes FormatCombo()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.cmbNewValue.AllowDrop = false;
                this.cmbNewValue.DisplayLayout.Appearance.BackColor = Color.Snow;

                this.cmbNewValue.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                this.cmbNewValue.DisplayLayout.BorderStyle = UIElementBorderStyle.WindowsVista;
                this.cmbNewValue.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.InterBandSpacing = 0;
                this.cmbNewValue.DisplayLayout.MaxColScrollRegions = 1;
                this.cmbNewValue.DisplayLayout.MaxRowScrollRegions = 1;
                this.cmbNewValue.DisplayLayout.RowConnectorColor = Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.RowConnectorStyle = RowConnectorStyle.Solid;
                this.cmbNewValue.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;


                this.cmbNewValue.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowColSizing = AllowColSizing.Synchronized;
                this.cmbNewValue.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.AllowGroupMoving = AllowGroupMoving.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowGroupSwapping = AllowGroupSwapping.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.True;
                this.cmbNewValue.DisplayLayout.Override.AutoResizeColumnWidthOptions = AutoResizeColumnWidthOptions.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleCardArea = UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Rounded1Etched;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleFilterCell = UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleFilterOperator = UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleFilterRow = UIElementBorderStyle.WindowsVista;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleRowSelector = UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSpecialRowSeparator = UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSummaryFooter = UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSummaryFooterCaption = UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSummaryValue = UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleTemplateAddRow = UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.ButtonStyle = UIElementButtonStyle.ButtonSoft;
                this.cmbNewValue.DisplayLayout.Override.CellAppearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
                this.cmbNewValue.DisplayLayout.Override.CellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
                this.cmbNewValue.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
                this.cmbNewValue.DisplayLayout.Override.MaxSelectedRows = 1;
                this.cmbNewValue.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
                this.cmbNewValue.DisplayLayout.Override.RowSizingArea = RowSizingArea.EntireRow;
                this.cmbNewValue.DisplayLayout.Override.TipStyleCell = TipStyle.Hide;
                this.cmbNewValue.DisplayLayout.Override.TipStyleHeader = TipStyle.Hide;
                this.cmbNewValue.DisplayLayout.Override.TipStyleRowConnector = TipStyle.Hide;
                this.cmbNewValue.DisplayLayout.Override.TipStyleScroll = TipStyle.Hide;

                this.cmbNewValue.DisplayLayout.GroupByBox.Hidden = true;

                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.BackColor = Color.Lavender;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.BackColor2 = Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.ForeColor = Color.SlateGray;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.FontData.Bold = DefaultableBoolean.True;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                this.cmbNewValue.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsVista;

                this.cmbNewValue.DisplayLayout.Override.HotTrackHeaderAppearance.BackColor = Color.LightSkyBlue;

                // DropDownList lets the user only pick from existing rows, not type a free id.
                this.cmbNewValue.DropDownStyle = UltraComboStyle.DropDownList;

                // Captions are looked up with the column names as keys.
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_NameId].Header.Caption = LocalizationManager.GetString(columnName_NameId);
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_Name].Header.Caption = LocalizationManager.GetString(columnName_Name);

                this.cmbNewValue.DisplayLayout.Override.DefaultRowHeight = 30;

                // Fixed widths of 100 for the id and 250 for the text, with both columns forced
                // visible.
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_NameId].Width = 100;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 250;

                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_NameId].Hidden = false;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;

                this.cmbNewValue.DisplayLayout.Override.SelectedCellAppearance.BackColor = Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.Override.SelectedCellAppearance.BackColor2 = Color.SteelBlue;
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BackColor = Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BackColor2 = Color.SteelBlue;
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BackGradientStyle = GradientStyle.Horizontal;
                this.cmbNewValue.DisplayLayout.Override.SelectedCellAppearance.BorderColor = Color.Snow;
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BorderColor = Color.Snow;

                this.cmbNewValue.DisplayLayout.Override.HotTrackRowAppearance.BackColor = Color.LightSkyBlue;
                // Rows are styled one at a time because FormatRow sets per-cell appearance, which
                // the layout-wide Override settings above do not cover.
                for (int idx = 0; idx < cmbNewValue.Rows.Count; idx++)
                {
                    FormatRow(cmbNewValue.Rows[idx]);
                }


                cmbNewValue.Rows.ExpandAll(true);
            }
            catch (Exception exception)
            {
                result = GigaTouchGlobal.WriteException(exception);
            }

            return result;
        }

        /// <summary>
        /// Gives every cell of a row the same gradient, centered bold 12-point text and colors; a
        /// null row is skipped.
        /// </summary>
        void FormatRow(UltraGridRow row)
        {
            this.cmbNewValue.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
            if (row != null)
            {
                for (int idx = 0; idx < row.Cells.Count; idx++)
                {
                    row.Cells[idx].Appearance.BackColor2 = Color.Lavender;
                    row.Cells[idx].Appearance.BorderColor = Color.LightSteelBlue;
                    row.Cells[idx].Appearance.BackGradientAlignment = GradientAlignment.Element;
                    row.Cells[idx].Appearance.BackGradientStyle = GradientStyle.Vertical;
                    row.Cells[idx].Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                    row.Cells[idx].Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                    row.Cells[idx].Appearance.ForeColor = Color.MidnightBlue;
                    row.Cells[idx].Appearance.FontData.Bold = DefaultableBoolean.True;
                    row.Cells[idx].Appearance.FontData.SizeInPoints = 12f;
                    row.Cells[idx].Appearance.BackColor = Color.LightSteelBlue;

                    // Clicking a cell selects its whole row, and disabled activation stops
                    // in-place editing of the cell values.
                    row.Cells[idx].Column.CellClickAction = CellClickAction.RowSelect;
                    row.Cells[idx].Activation = Activation.Disabled;
                }
            }
        }

        /// <summary>
        /// Linear search for the first row whose NameId equals pNameId; returns Ok without changing
        /// anything when no row matches.
        /// </summary>
        GigaTouchGlobal.RetCodes SelectName(Int32 pNameId)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            if (this.cmbNewValue.Rows != null)
            {
                for (int idx = 0; idx < this.cmbNewValue.Rows.Count; idx++)
                {
                    // The cast assumes the cell holds an Int32, which InitCombo's column type
                    // guarantees for bound rows.
                    if ((Int32)this.cmbNewValue.Rows[idx].Cells[columnName_NameId].Value == pNameId)
                    {
                        result = SelectName(this.cmbNewValue.Rows[idx]);
                        // Only the first match is used, so with duplicate ids the earliest row
                        // wins.
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Activates the given row and copies its NameId into currentNameId; does nothing while
        /// initializing is set, which also blocks any nested call raised by the activation itself.
        /// </summary>
        GigaTouchGlobal.RetCodes SelectName(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Avoid "recusive calls".
                if (!initializing)
                {
                    // Set before Activate so that a ValueChanged raised by activation hits the
                    // guard in the handler and in this method instead of recursing.
                    initializing = true;

                    if (pRow != null)
                    {
                        // A null row still runs the flag set and reset but leaves currentNameId
                        // unchanged.
                        pRow.Activate();
                        this.currentNameId = (Int32)pRow.Cells[columnName_NameId].Value;
                    }

                    initializing = false;
                }
            }
            catch (Exception exception)
            {
                result = GigaTouchGlobal.WriteException(exception);
                // Reset on failure too, otherwise every later selection and ValueChanged would be
                // ignored.
                initializing = false;
            }


            return result;
        } 
        #endregion

        #region Event handlers
        /// <summary>
        /// Maps the user's pick to its id and routes it through SelectName(Int32), so the matching
        /// row is activated and currentNameId updated; errors are written and swallowed.
        /// </summary>
        private void cmbNewValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignored during Init's filling and during SelectName's own activation, and when
                // no row is active.
                if (!initializing
                        && this.cmbNewValue.ActiveRow != null)
                    SelectName((Int32)this.cmbNewValue.ActiveRow.Cells[columnName_NameId].Value);
            }
            catch (Exception exception)
            {
                GigaTouchGlobal.WriteException(exception);
            }
        } 
        #endregion
    }
}
