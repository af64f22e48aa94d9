// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid), written from this program's
// callers: UltraGrid on a WinForms DataGridView. The grid keeps its own band/row/cell model (see
// UltraGridLayout) and shows it in the DataGridView in virtual mode: the band-0 rows, each expanded
// row followed by its child rows (indented in the first column), the visible columns of each band
// in their header order. What the user does there (activating, selecting, clicking, editing,
// expanding) reaches the model and raises the grid events, so the row picked is the row read.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Keeps the grid's band and row model and a WinForms DataGridView in step in both directions.
    /// The IGridOwner members mark rows selected, schedule a rebuild, repaint changed values and
    /// raise the update and expansion events. The DataGridView overrides turn current-cell,
    /// selection, click and edit events into model changes and grid events. A layout change only
    /// marks the display dirty and posts one rebuild through BeginInvoke, and BeginUpdate holds
    /// that rebuild back until the matching EndUpdate. The syncing flag marks changes the grid
    /// makes to the DataGridView itself, so their events are not read back into the model. Unlike
    /// the real UltraGrid, this class derives from DataGridView, so every member it does not hide
    /// is the DataGridView's own.
    /// </summary>
    public class UltraGridBase : DataGridView, IGridOwner
    {
        /// <summary>
        /// Check box cells appear as these bracket texts, and a click anywhere in the cell toggles
        /// them, where the real grid draws a check box editor.
        /// </summary>
        private const string CheckedText = "[X]";
        private const string UncheckedText = "[ ]";
        private static readonly string[] CheckStateTexts = { UncheckedText, CheckedText, "[-]" };

        private readonly UltraGridLayout layout;
        private readonly Selected selected = new Selected();
        private readonly List<UltraGridRow> displayRows = new List<UltraGridRow>();
        private readonly List<int> displayLevels = new List<int>();
        private readonly Dictionary<UltraGridBand, List<UltraGridColumn>> visibleColumns = new Dictionary<UltraGridBand, List<UltraGridColumn>>();
        private readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();
        private object dataSource;
        private UltraGridRow activeRow;
        private UltraGridCell activeCell;
        private int updateCount;
        private bool displayDirty = true;
        private bool refreshPosted;
        private bool syncing;
        private bool hasExpander;
        private UltraGridCell pendingCheckCell;
        private object pendingCheckValue;
        private Point dragStart = Point.Empty;
        private bool dragRaised;

        public UltraGridBase()
        {
            layout = new UltraGridLayout(this);
            selected.Rows.Changed += SelectedRows_Changed;
            VirtualMode = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AutoGenerateColumns = false;
            MultiSelect = true;
            BackgroundColor = SystemColors.Window;
            EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
        }

        #region Events

        public event InitializeLayoutEventHandler InitializeLayout;
        public event EventHandler AfterRowActivate;
        public event EventHandler AfterCellActivate;
        public event CellEventHandler CellChange;
        public event CellEventHandler ClickCellButton;
        public event ClickCellEventHandler ClickCell;
        public event DoubleClickRowEventHandler DoubleClickRow;
        public event DoubleClickCellEventHandler DoubleClickCell;
        public event BeforeCellUpdateEventHandler BeforeCellUpdate;
        public event CellEventHandler AfterCellUpdate;
        public event BeforeExitEditModeEventHandler BeforeExitEditMode;
        public event RowEventHandler AfterRowExpanded;
        public event RowEventHandler AfterRowCollapsed;
        public event CancelEventHandler SelectionDrag;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        #endregion

        #region Model

        public UltraGridLayout DisplayLayout { get { return layout; } }

        /// <summary>The band-0 rows.</summary>
        public new RowsCollection Rows { get { return layout.Rows; } }

        public Selected Selected { get { return selected; } }

        /// <summary>A DataSet, DataTable, DataView, BindingSource or list; setting it binds the grid and raises InitializeLayout.</summary>
        public new object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                Rebind();
            }
        }

        /// <summary>Takes the rows again from the data source (and the bands too when its columns changed).</summary>
        public void DataBind()
        {
            IList<string> keys = BandZeroKeys();
            System.Collections.IList list = UltraGridLayout.ResolveList(dataSource);
            bool sameColumns = list != null && keys != null && SameKeys(keys, ListBindingHelper.GetListItemProperties(list));
            if (sameColumns)
            {
                ClearRowState();
                layout.Bind(dataSource, true);
                ScheduleRefresh();
            }
            else
            {
                Rebind();
            }
        }

        public UltraGridRow ActiveRow
        {
            get { return activeRow; }
            set { SetActiveRow(value, true); }
        }

        public UltraGridCell ActiveCell
        {
            get { return activeCell; }
            set
            {
                if (value != null && value.Row != activeRow)
                    SetActiveRow(value.Row, true);
                SetActiveCell(value, true);
            }
        }

        public bool IsUpdating { get { return updateCount > 0; } }

        /// <summary>Kept as data: the DataGridView draws in the system style.</summary>
        public DefaultableBoolean UseOsThemes { get; set; }

        /// <summary>Holds back the display until EndUpdate.</summary>
        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            if (updateCount > 0)
                updateCount--;
            if (updateCount == 0)
                RefreshDisplay();
        }

        /// <summary>
        /// Only EnterEditMode does anything here. Every other UltraGridAction returns false and
        /// leaves the grid as it was, whereas the real grid carries the action out, for example
        /// moving between rows or cells or leaving edit mode.
        /// </summary>
        public bool PerformAction(UltraGridAction action)
        {
            switch (action)
            {
                case UltraGridAction.EnterEditMode:
                    EnsureDisplay();
                    if (CurrentCell != null && activeCell != null && activeCell.AllowEdit)
                        return BeginEdit(true);
                    return false;
            }
            return false;
        }

        /// <summary>Deletes the selected rows from the data.</summary>
        public void DeleteSelectedRows(bool displayPrompt)
        {
            List<UltraGridRow> rows = new List<UltraGridRow>(selected.Rows);
            if (rows.Count == 0)
                return;
            if (displayPrompt && MessageBox.Show("Delete the " + rows.Count + " selected rows?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            BeginUpdate();
            try
            {
                foreach (UltraGridRow row in rows)
                    row.Delete(false);
                selected.Rows.Clear();
            }
            finally
            {
                EndUpdate();
            }
        }

        public override void Refresh()
        {
            RefreshDisplay();
            base.Refresh();
        }

        private void Rebind()
        {
            ClearRowState();
            layout.Bind(dataSource, false);
            if (layout.Bands.Count > 0)
                InitializeLayout?.Invoke(this, new InitializeLayoutEventArgs(layout));
            ScheduleRefresh();
        }

        private void ClearRowState()
        {
            pendingCheckCell = null;
            if (IsCurrentCellInEditMode)
                CancelEdit();
            activeRow = null;
            activeCell = null;
            selected.Rows.Reset(new UltraGridRow[0]);
        }

        private IList<string> BandZeroKeys()
        {
            if (layout.Bands.Count == 0)
                return null;
            List<string> keys = new List<string>();
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
                keys.Add(column.Key);
            return keys;
        }

        private static bool SameKeys(IList<string> keys, PropertyDescriptorCollection properties)
        {
            int columns = 0;
            foreach (PropertyDescriptor property in properties)
            {
                if (property.PropertyType.IsArray || !typeof(System.Collections.IList).IsAssignableFrom(property.PropertyType))
                {
                    if (columns >= keys.Count || keys[columns] != property.Name)
                        return false;
                    columns++;
                }
            }
            return columns == keys.Count;
        }

        private void SetActiveRow(UltraGridRow row, bool moveDisplay)
        {
            if (row == activeRow)
                return;
            if (activeRow != null && activeRow.ListObject is IEditableObject editable && activeRow.ListObject is DataRowView view && view.IsEdit)
                editable.EndEdit();
            activeRow = row;
            if (activeCell != null && activeCell.Row != row)
                SetActiveCell(null, false);
            if (moveDisplay)
                ShowActive();
            AfterRowActivate?.Invoke(this, EventArgs.Empty);
        }

        private void SetActiveCell(UltraGridCell cell, bool moveDisplay)
        {
            if (cell == activeCell)
                return;
            activeCell = cell;
            if (moveDisplay)
                ShowActive();
            if (cell != null)
                AfterCellActivate?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region IGridOwner

        Control IGridOwner.Control { get { return this; } }

        bool IGridOwner.IsRowSelected(UltraGridRow row)
        {
            return selected.Rows.Contains(row);
        }

        void IGridOwner.SetRowSelected(UltraGridRow row, bool value)
        {
            if (value)
                selected.Rows.Add(row);
            else
                selected.Rows.Remove(row);
        }

        void IGridOwner.LayoutChanged()
        {
            ScheduleRefresh();
        }

        void IGridOwner.ValuesChanged()
        {
            if (updateCount == 0)
                Invalidate();
        }

        /// <summary>The model changed: the display is made again once the current work is done.</summary>
        private void ScheduleRefresh()
        {
            displayDirty = true;
            if (updateCount > 0 || refreshPosted)
                return;
            if (IsHandleCreated)
            {
                refreshPosted = true;
                BeginInvoke(new MethodInvoker(() =>
                {
                    refreshPosted = false;
                    if (updateCount == 0 && displayDirty)
                        RefreshDisplay();
                }));
            }
        }

        bool IGridOwner.FireBeforeCellUpdate(UltraGridCell cell, object newValue)
        {
            BeforeCellUpdateEventHandler handler = BeforeCellUpdate;
            if (handler == null)
                return true;
            BeforeCellUpdateEventArgs e = new BeforeCellUpdateEventArgs(cell, newValue);
            handler(this, e);
            return !e.Cancel;
        }

        void IGridOwner.FireAfterCellUpdate(UltraGridCell cell)
        {
            AfterCellUpdate?.Invoke(this, new CellEventArgs(cell));
        }

        void IGridOwner.FireRowExpansion(UltraGridRow row, bool expanded)
        {
            if (expanded)
                AfterRowExpanded?.Invoke(this, new RowEventArgs(row));
            else
                AfterRowCollapsed?.Invoke(this, new RowEventArgs(row));
        }

        string IGridOwner.CurrentEditText(UltraGridCell cell)
        {
            if (cell == null)
                return null;
            if (pendingCheckCell == cell)
                return pendingCheckValue.ToString();
            if (IsCurrentCellInEditMode && CurrentCell != null && CellAt(CurrentCell.RowIndex, CurrentCell.ColumnIndex) == cell)
                return EditingControl != null ? EditingControl.Text : Convert.ToString(CurrentCell.EditedFormattedValue);
            return null;
        }

        bool IGridOwner.ExitEditMode(UltraGridCell cell, bool forceExit, bool applyChanges)
        {
            if (pendingCheckCell == cell)
            {
                CommitPendingCheck(applyChanges);
                return true;
            }
            if (((IGridOwner)this).CurrentEditText(cell) == null)
                return true;
            if (!applyChanges)
                CancelEdit();
            bool ended = EndEdit();
            if (!ended && forceExit)
            {
                CancelEdit();
                ended = EndEdit();
            }
            return ended;
        }

        /// <summary>
        /// Builds only row and cell elements, and only for the rows currently in view. The real
        /// grid's element tree also holds headers, row selectors, scroll bars and the rest of the
        /// control.
        /// </summary>
        void IGridOwner.BuildElements(UIElement root)
        {
            EnsureDisplay();
            if (displayRows.Count == 0)
                return;
            int first = FirstDisplayedScrollingRowIndex < 0 ? 0 : FirstDisplayedScrollingRowIndex;
            int shown = DisplayedRowCount(true);
            for (int r = first; r < Math.Min(displayRows.Count, first + shown + 1); r++)
            {
                Rectangle rowRect = GetRowDisplayRectangle(r, false);
                if (rowRect.IsEmpty)
                    continue;
                UltraGridRow row = displayRows[r];
                RowUIElement rowElement = new RowUIElement(root, rowRect, row);
                for (int c = 0; c < ColumnCount; c++)
                {
                    UltraGridCell cell = CellAt(r, c);
                    if (cell == null)
                        continue;
                    Rectangle cellRect = GetCellDisplayRectangle(c, r, false);
                    if (!cellRect.IsEmpty)
                        new CellUIElement(rowElement, cellRect, cell);
                }
            }
        }

        #endregion

        #region Display

        private void EnsureDisplay()
        {
            if (displayDirty)
                RefreshDisplay();
        }

        private int ColumnOffset { get { return hasExpander ? 1 : 0; } }

        /// <summary>The visible columns of a band, in header order.</summary>
        private List<UltraGridColumn> VisibleColumns(UltraGridBand band)
        {
            List<UltraGridColumn> columns;
            if (!visibleColumns.TryGetValue(band, out columns))
            {
                columns = band.Columns.VisibleColumns();
                visibleColumns.Add(band, columns);
            }
            return columns;
        }

        private UltraGridRow RowAt(int rowIndex)
        {
            return rowIndex >= 0 && rowIndex < displayRows.Count ? displayRows[rowIndex] : null;
        }

        private UltraGridCell CellAt(int rowIndex, int columnIndex)
        {
            UltraGridRow row = RowAt(rowIndex);
            if (row == null)
                return null;
            int index = columnIndex - ColumnOffset;
            List<UltraGridColumn> columns = VisibleColumns(row.Band);
            if (index < 0 || index >= columns.Count)
                return null;
            return row.Cells[columns[index]];
        }

        /// <summary>Shows the rows and columns of the model again.</summary>
        private void RefreshDisplay()
        {
            displayDirty = false;
            syncing = true;
            try
            {
                if (IsCurrentCellInEditMode)
                    EndEdit();
                int firstShown = FirstDisplayedScrollingRowIndex;
                displayRows.Clear();
                displayLevels.Clear();
                visibleColumns.Clear();
                bool hierarchical = layout.Bands.Count > 1 && layout.ViewStyle != ViewStyle.SingleBand;
                if (layout.Bands.Count > 0 && !layout.Bands[0].Hidden)
                    AddDisplayRows(layout.Rows, 0, hierarchical);

                int valueColumns = 0;
                if (layout.Bands.Count > 0)
                    valueColumns = VisibleColumns(layout.Bands[0]).Count;
                foreach (UltraGridRow row in displayRows)
                    valueColumns = Math.Max(valueColumns, VisibleColumns(row.Band).Count);

                base.Rows.Clear();
                if (hasExpander != hierarchical || base.Columns.Count != valueColumns + (hierarchical ? 1 : 0))
                {
                    base.Columns.Clear();
                    hasExpander = hierarchical;
                    if (hierarchical)
                    {
                        // Expansion appears as a text column holding indentation plus "+" or "-",
                        // not as the real grid's drawn expansion indicators. Child rows reuse the
                        // band-0 column headers instead of showing headers for their own band, so
                        // a header click sorts band 0 only.
                        DataGridViewTextBoxColumn expander = new DataGridViewTextBoxColumn();
                        expander.ReadOnly = true;
                        expander.Width = 40;
                        expander.SortMode = DataGridViewColumnSortMode.NotSortable;
                        expander.HeaderText = string.Empty;
                        base.Columns.Add(expander);
                    }
                    for (int c = 0; c < valueColumns; c++)
                    {
                        DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                        column.SortMode = DataGridViewColumnSortMode.Programmatic;
                        base.Columns.Add(column);
                    }
                }
                ApplyColumnSettings(valueColumns);

                RowHeadersVisible = layout.Override.RowSelectors != DefaultableBoolean.False;
                ColumnHeadersVisible = layout.Bands.Count == 0 || layout.Bands[0].ColHeadersVisible;
                if (layout.Override.DefaultRowHeight > 0)
                    RowTemplate.Height = layout.Override.DefaultRowHeight;
                SelectionMode = layout.Bands.Count > 0 && layout.Bands[0].ResolveCellClickAction(null) == CellClickAction.RowSelect
                    || layout.Override.SelectTypeRow == SelectType.Single
                    ? DataGridViewSelectionMode.FullRowSelect
                    : DataGridViewSelectionMode.RowHeaderSelect;
                MultiSelect = layout.Override.SelectTypeRow != SelectType.Single;
                ApplyAppearance();

                if (base.Columns.Count > 0)
                {
                    RowCount = displayRows.Count;
                    for (int r = 0; r < displayRows.Count; r++)
                    {
                        if (displayRows[r].Height > 0)
                            base.Rows[r].Height = displayRows[r].Height;
                    }
                }

                if (firstShown > 0 && firstShown < RowCount)
                    FirstDisplayedScrollingRowIndex = firstShown;
                ShowActive();
                ShowSelection();
            }
            finally
            {
                syncing = false;
            }
            Invalidate();
        }

        private void AddDisplayRows(RowsCollection rows, int level, bool hierarchical)
        {
            foreach (UltraGridRow row in rows)
            {
                if (row.Hidden || !row.Band.ColumnFilters.Passes(row))
                    continue;
                displayRows.Add(row);
                displayLevels.Add(level);
                if (hierarchical && row.Expanded && row.ChildBands != null)
                {
                    foreach (UltraGridChildBand childBand in row.ChildBands)
                    {
                        if (!childBand.Band.Hidden)
                            AddDisplayRows(childBand.Rows, level + 1, true);
                    }
                }
            }
        }

        private void ApplyColumnSettings(int valueColumns)
        {
            List<UltraGridColumn> bandZero = layout.Bands.Count > 0 ? VisibleColumns(layout.Bands[0]) : new List<UltraGridColumn>();
            for (int c = 0; c < valueColumns; c++)
            {
                DataGridViewColumn gridColumn = base.Columns[c + ColumnOffset];
                if (c < bandZero.Count)
                {
                    UltraGridColumn column = bandZero[c];
                    gridColumn.HeaderText = column.Header.Caption;
                    gridColumn.MinimumWidth = Math.Max(2, column.MinWidth);
                    gridColumn.Width = Math.Max(gridColumn.MinimumWidth, column.Width);
                    gridColumn.HeaderCell.SortGlyphDirection = column.SortIndicator == SortIndicator.Ascending ? SortOrder.Ascending
                        : column.SortIndicator == SortIndicator.Descending ? SortOrder.Descending : SortOrder.None;
                }
                else
                {
                    gridColumn.HeaderText = string.Empty;
                }
                gridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
            }
            if (layout.AutoFitStyle == AutoFitStyle.ResizeAllColumns)
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            else
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            if (layout.AutoFitStyle == AutoFitStyle.ExtendLastColumn && base.Columns.Count > 0)
                base.Columns[base.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }

        private void ApplyAppearance()
        {
            Appearance rowAppearance = layout.Override.RowAppearanceIfSet;
            if (rowAppearance != null && IsOpaque(rowAppearance.BackColor))
                DefaultCellStyle.BackColor = rowAppearance.BackColor;
            if (rowAppearance != null && !rowAppearance.ForeColor.IsEmpty)
                DefaultCellStyle.ForeColor = rowAppearance.ForeColor;
            Appearance activeRowAppearance = layout.Override.ActiveRowAppearanceIfSet ?? layout.Override.SelectedRowAppearanceIfSet;
            if (activeRowAppearance != null && IsOpaque(activeRowAppearance.BackColor))
                DefaultCellStyle.SelectionBackColor = activeRowAppearance.BackColor;
            if (activeRowAppearance != null && !activeRowAppearance.ForeColor.IsEmpty)
                DefaultCellStyle.SelectionForeColor = activeRowAppearance.ForeColor;
            if (layout.Appearance != null && IsOpaque(layout.Appearance.BackColor))
                BackgroundColor = layout.Appearance.BackColor;
        }

        private static bool IsOpaque(Color color)
        {
            return !color.IsEmpty && color.A == 255;
        }

        /// <summary>Puts the current cell of the DataGridView on the active row and cell.</summary>
        private void ShowActive()
        {
            if (displayDirty)
            {
                // The display is made again shortly and shows the active row then.
                return;
            }
            bool wasSyncing = syncing;
            syncing = true;
            try
            {
                int r = activeRow != null ? displayRows.IndexOf(activeRow) : -1;
                if (r < 0 || base.Columns.Count == 0)
                {
                    if (CurrentCell != null)
                        CurrentCell = null;
                    return;
                }
                int c = -1;
                if (activeCell != null)
                {
                    int index = VisibleColumns(activeRow.Band).IndexOf(activeCell.Column);
                    if (index >= 0)
                        c = index + ColumnOffset;
                }
                if (c < 0)
                    c = CurrentCell != null && CurrentCell.ColumnIndex >= ColumnOffset && CurrentCell.ColumnIndex < base.Columns.Count ? CurrentCell.ColumnIndex : (base.Columns.Count > ColumnOffset ? ColumnOffset : 0);
                if (CurrentCell == null || CurrentCell.RowIndex != r || CurrentCell.ColumnIndex != c)
                    CurrentCell = base.Rows[r].Cells[c];
            }
            catch (InvalidOperationException)
            {
                // The DataGridView refuses to move while it commits a cell: it stays where it is.
            }
            finally
            {
                syncing = wasSyncing;
            }
        }

        /// <summary>Selects in the DataGridView the rows of Selected.Rows.</summary>
        private void ShowSelection()
        {
            bool wasSyncing = syncing;
            syncing = true;
            try
            {
                ClearSelection();
                foreach (UltraGridRow row in selected.Rows)
                {
                    int r = displayRows.IndexOf(row);
                    if (r >= 0)
                        base.Rows[r].Selected = true;
                }
            }
            finally
            {
                syncing = wasSyncing;
            }
        }

        private void SelectedRows_Changed(object sender, EventArgs e)
        {
            if (!displayDirty)
                ShowSelection();
        }

        private string ExpanderText(int rowIndex)
        {
            UltraGridRow row = displayRows[rowIndex];
            string indent = new string(' ', displayLevels[rowIndex] * 2);
            if (row.ChildBands == null || layout.Override.ExpansionIndicator == ShowExpansionIndicator.Never)
                return indent;
            return indent + (row.Expanded ? "-" : "+");
        }

        #endregion

        #region DataGridView events

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (displayDirty)
                ScheduleRefresh();
        }

        protected override void OnCellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValueNeeded(e);
            if (e.RowIndex >= displayRows.Count)
                return;
            if (hasExpander && e.ColumnIndex == 0)
            {
                e.Value = ExpanderText(e.RowIndex);
                return;
            }
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null || cell.Hidden)
            {
                e.Value = string.Empty;
                return;
            }
            object value = cell.Value;
            if (cell.StyleResolved == ColumnStyle.CheckBox || cell.StyleResolved == ColumnStyle.TriStateCheckBox)
                e.Value = value is bool check ? (check ? CheckedText : UncheckedText) : (value == null || value is DBNull ? string.Empty
                    : cell.Column.DataType == typeof(CheckState) ? CheckStateTexts[Convert.ToInt32(value)] : value.ToString());
            else if (value is Image || value is byte[])
                e.Value = string.Empty;
            else
                e.Value = cell.DisplayText(value);
        }

        protected override void OnCellValuePushed(DataGridViewCellValueEventArgs e)
        {
            base.OnCellValuePushed(e);
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;
            object newValue;
            if (!TryParse(cell, e.Value as string, out newValue))
            {
                MessageBox.Show(this, "'" + e.Value + "' is not a valid value for " + cell.Column.Header.Caption + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!Equals(newValue, cell.Value))
                cell.Value = newValue;
        }

        /// <summary>
        /// Enter in a cell being edited leaves edit mode and stays on the row, as the grid's key
        /// action for Enter does; the DataGridView would also move on to the next row.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter && IsCurrentCellInEditMode)
            {
                EndEdit();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>Turns typed text into a value of the column's type (a value list's display text into its data value).</summary>
        private static bool TryParse(UltraGridCell cell, string text, out object value)
        {
            value = DBNull.Value;
            // A value-list column is edited here as plain text, matched against the items' display
            // texts, where the real grid offers a drop-down list of the items.
            if (cell.Column.ValueList != null)
            {
                foreach (ValueListItem item in cell.Column.ValueList.ValueListItems)
                {
                    if (string.Equals(item.DisplayText, text, StringComparison.CurrentCultureIgnoreCase))
                    {
                        value = item.DataValue;
                        return true;
                    }
                }
            }
            Type type = cell.Column.DataType;
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            // An emptied cell stores DBNull, for a string column too, as the grid does for a
            // column of a DataTable (Nullable Automatic).
            if (string.IsNullOrEmpty(text))
            {
                value = DBNull.Value;
                return true;
            }
            try
            {
                if (underlying == typeof(string) || underlying == typeof(object))
                    value = text;
                else if (underlying.IsEnum)
                    value = Enum.Parse(underlying, text, true);
                else
                    value = TypeDescriptor.GetConverter(underlying).ConvertFromString(null, CultureInfo.CurrentCulture, text);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            UltraGridRow row = RowAt(e.RowIndex);
            if (row == null)
                return;
            ApplyTo(e.CellStyle, row.Band.Override.RowAppearanceIfSet);
            ApplyTo(e.CellStyle, row.AppearanceIfSet);
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;
            ApplyTo(e.CellStyle, layout.Override.CellAppearanceIfSet);
            ApplyTo(e.CellStyle, row.Band.Override.CellAppearanceIfSet);
            ApplyTo(e.CellStyle, cell.Column.CellAppearanceIfSet);
            ApplyTo(e.CellStyle, cell.AppearanceIfSet);
        }

        private void ApplyTo(DataGridViewCellStyle style, Appearance appearance)
        {
            if (appearance == null)
                return;
            if (IsOpaque(appearance.BackColor))
                style.BackColor = appearance.BackColor;
            if (appearance.ForeColor == Color.Transparent)
                style.ForeColor = style.BackColor;
            else if (!appearance.ForeColor.IsEmpty)
                style.ForeColor = appearance.ForeColor;
            if (appearance.TextHAlign != HAlign.Default)
                style.Alignment = appearance.TextHAlign == HAlign.Center ? DataGridViewContentAlignment.MiddleCenter
                    : appearance.TextHAlign == HAlign.Right ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
            Font font = FontOf(appearance.FontData, style.Font ?? Font);
            if (font != null)
                style.Font = font;
        }

        private Font FontOf(FontData fontData, Font baseFont)
        {
            if (fontData.Bold == DefaultableBoolean.Default && fontData.Italic == DefaultableBoolean.Default && fontData.SizeInPoints <= 0)
                return null;
            string key = baseFont.Name + "|" + baseFont.SizeInPoints + "|" + baseFont.Style + "|" + fontData.Bold + "|" + fontData.Italic + "|" + fontData.SizeInPoints;
            Font font;
            if (!fonts.TryGetValue(key, out font))
            {
                font = fontData.ApplyTo(baseFont);
                fonts.Add(key, font);
            }
            return font;
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            if (e.Handled || e.RowIndex < 0)
                return;
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;
            Image image = cell.AppearanceIfSet != null ? cell.AppearanceIfSet.Image as Image : null;
            if (image == null)
            {
                object value = cell.Value;
                image = value as Image;
                if (image == null && value is byte[] bytes && cell.StyleResolved == ColumnStyle.Image)
                    image = ImageOf(bytes);
            }
            if (image == null)
                return;
            e.Paint(e.ClipBounds, DataGridViewPaintParts.All);
            Rectangle bounds = e.CellBounds;
            bounds.Inflate(-2, -2);
            if (bounds.Width > 0 && bounds.Height > 0)
            {
                float scale = Math.Min(1f, Math.Min((float)bounds.Width / image.Width, (float)bounds.Height / image.Height));
                Size size = new Size(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                e.Graphics.DrawImage(image, new Rectangle(bounds.X, bounds.Y + (bounds.Height - size.Height) / 2, size.Width, size.Height));
            }
            e.Handled = true;
        }

        private static Image ImageOf(byte[] bytes)
        {
            try
            {
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes))
                    return new Bitmap(Image.FromStream(stream));
            }
            catch (Exception)
            {
                return null;
            }
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            if (syncing || CurrentCell == null)
                return;
            UltraGridRow row = RowAt(CurrentCell.RowIndex);
            if (row == null)
                return;
            SetActiveRow(row, false);
            UltraGridCell cell = CellAt(CurrentCell.RowIndex, CurrentCell.ColumnIndex);
            if (cell != null && cell.AllowActivate)
                SetActiveCell(cell, false);
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            if (syncing)
                return;
            List<UltraGridRow> rows = new List<UltraGridRow>();
            foreach (DataGridViewRow gridRow in SelectedRows)
            {
                UltraGridRow row = RowAt(gridRow.Index);
                if (row != null)
                    rows.Add(row);
            }
            rows.Sort((a, b) => displayRows.IndexOf(a).CompareTo(displayRows.IndexOf(b)));
            selected.Rows.Reset(rows);
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            base.OnCellBeginEdit(e);
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            ColumnStyle style = cell != null ? cell.StyleResolved : ColumnStyle.Default;
            if (cell == null || !cell.AllowEdit || style == ColumnStyle.CheckBox || style == ColumnStyle.TriStateCheckBox
                || style == ColumnStyle.Button || style == ColumnStyle.Image)
            {
                e.Cancel = true;
                return;
            }
            cell.KeepOriginalValue();
        }

        protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            base.OnEditingControlShowing(e);
            e.Control.TextChanged -= EditingControl_TextChanged;
            e.Control.TextChanged += EditingControl_TextChanged;
        }

        private void EditingControl_TextChanged(object sender, EventArgs e)
        {
            if (!IsCurrentCellInEditMode || CurrentCell == null)
                return;
            UltraGridCell cell = CellAt(CurrentCell.RowIndex, CurrentCell.ColumnIndex);
            if (cell != null)
                CellChange?.Invoke(this, new CellEventArgs(cell));
        }

        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            base.OnCellValidating(e);
            if (!IsCurrentCellInEditMode || BeforeExitEditMode == null)
                return;
            BeforeExitEditModeEventArgs args = new BeforeExitEditModeEventArgs();
            BeforeExitEditMode(this, args);
            if (args.Cancel)
                e.Cancel = true;
        }

        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            base.OnCellClick(e);
            if (e.RowIndex < 0)
                return;
            UltraGridRow row = RowAt(e.RowIndex);
            if (row == null)
                return;
            if (hasExpander && e.ColumnIndex == 0)
            {
                if (row.ChildBands != null)
                    row.Expanded = !row.Expanded;
                return;
            }
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell == null)
                return;
            ClickCell?.Invoke(this, new ClickCellEventArgs(cell));
            ColumnStyle style = cell.StyleResolved;
            if (style == ColumnStyle.Button && cell.AllowActivate)
            {
                ClickCellButton?.Invoke(this, new CellEventArgs(cell));
            }
            else if ((style == ColumnStyle.CheckBox || style == ColumnStyle.TriStateCheckBox) && cell.AllowEdit)
            {
                // The check box toggles in edit mode: CellChange sees the cell still in edit (the
                // program may commit it there), and the value is committed right after.
                cell.KeepOriginalValue();
                object value = cell.Value;
                // A CheckState column steps Unchecked, Checked, then Indeterminate when three-state, as a check box does.
                if (cell.Column.DataType == typeof(CheckState))
                    pendingCheckValue = value == null || value is DBNull || (CheckState)Convert.ToInt32(value) == CheckState.Unchecked ? CheckState.Checked
                        : (CheckState)Convert.ToInt32(value) == CheckState.Checked && style == ColumnStyle.TriStateCheckBox ? CheckState.Indeterminate : CheckState.Unchecked;
                else
                    pendingCheckValue = !(value is bool check && check);
                pendingCheckCell = cell;
                CellChange?.Invoke(this, new CellEventArgs(cell));
                if (pendingCheckCell == cell)
                    CommitPendingCheck(true);
            }
            else if (cell.AllowEdit && cell.Row.Band.ResolveCellClickAction(cell.Column) != CellClickAction.RowSelect
                && CurrentCell != null && CurrentCell.RowIndex == e.RowIndex && CurrentCell.ColumnIndex == e.ColumnIndex && !IsCurrentCellInEditMode)
            {
                BeginEdit(cell.Row.Band.ResolveCellClickAction(cell.Column) == CellClickAction.EditAndSelectText);
            }
        }

        private void CommitPendingCheck(bool apply)
        {
            UltraGridCell cell = pendingCheckCell;
            pendingCheckCell = null;
            if (cell != null && apply)
                cell.Value = pendingCheckValue;
            InvalidateRow(displayRows.IndexOf(cell != null ? cell.Row : null));
        }

        private new void InvalidateRow(int rowIndex)
        {
            if (rowIndex >= 0 && rowIndex < base.Rows.Count)
                base.InvalidateRow(rowIndex);
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            UltraGridRow row = RowAt(e.RowIndex);
            if (row == null || (hasExpander && e.ColumnIndex == 0))
                return;
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null)
                DoubleClickCell?.Invoke(this, new DoubleClickCellEventArgs(cell));
            DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(row));
        }

        protected override void OnRowHeaderMouseDoubleClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnRowHeaderMouseDoubleClick(e);
            UltraGridRow row = RowAt(e.RowIndex);
            if (row != null)
                DoubleClickRow?.Invoke(this, new DoubleClickRowEventArgs(row));
        }

        protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnColumnHeaderMouseClick(e);
            if (layout.Bands.Count == 0 || e.Button != MouseButtons.Left)
                return;
            UltraGridBand band = layout.Bands[0];
            HeaderClickAction action = band.ResolveHeaderClickAction();
            if (action != HeaderClickAction.SortMulti && action != HeaderClickAction.SortSingle)
                return;
            List<UltraGridColumn> columns = VisibleColumns(band);
            int index = e.ColumnIndex - ColumnOffset;
            if (index < 0 || index >= columns.Count)
                return;
            UltraGridColumn column = columns[index];
            bool descending = band.SortedColumns.Contains(column) && column.SortIndicator == SortIndicator.Ascending;
            if (action == HeaderClickAction.SortSingle || (ModifierKeys & Keys.Control) == 0)
                band.SortedColumns.Clear();
            band.SortedColumns.Add(column, descending);
        }

        /// <summary>
        /// Enter and leave events are raised only for cells, using the element from
        /// layout.GetCellElement. The real grid raises them for every UI element under the mouse,
        /// such as headers and row selectors.
        /// </summary>
        protected override void OnCellMouseEnter(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseEnter(e);
            if (MouseEnterElement == null)
                return;
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null)
                MouseEnterElement(this, new UIElementEventArgs(layout.GetCellElement(cell)));
        }

        protected override void OnCellMouseLeave(DataGridViewCellEventArgs e)
        {
            base.OnCellMouseLeave(e);
            if (MouseLeaveElement == null)
                return;
            UltraGridCell cell = CellAt(e.RowIndex, e.ColumnIndex);
            if (cell != null)
                MouseLeaveElement(this, new UIElementEventArgs(layout.GetCellElement(cell)));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            dragRaised = false;
            dragStart = e.Button == MouseButtons.Left ? e.Location : Point.Empty;
            base.OnMouseDown(e);
        }

        /// <summary>Dragging selected rows with the left button raises SelectionDrag once.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button != MouseButtons.Left || dragRaised || dragStart == Point.Empty || SelectionDrag == null || selected.Rows.Count == 0)
                return;
            Size dragSize = SystemInformation.DragSize;
            if (Math.Abs(e.X - dragStart.X) < dragSize.Width && Math.Abs(e.Y - dragStart.Y) < dragSize.Height)
                return;
            HitTestInfo hit = HitTest(dragStart.X, dragStart.Y);
            UltraGridRow row = RowAt(hit.RowIndex);
            if (row == null || !selected.Rows.Contains(row))
                return;
            dragRaised = true;
            if (IsCurrentCellInEditMode)
                EndEdit();
            SelectionDrag(this, new CancelEventArgs());
        }

        protected override void OnDataError(bool displayErrorDialogIfNoHandler, DataGridViewDataErrorEventArgs e)
        {
            // Values come from the model, not from a bound source: a failed commit was reported already.
            e.ThrowException = false;
        }

        #endregion
    }

    /// <summary>The grid control of the program's screens.</summary>
    public class UltraGrid : UltraGridBase
    {
    }
}
