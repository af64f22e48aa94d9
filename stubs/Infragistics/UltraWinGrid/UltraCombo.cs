// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid), written from this program's
// callers: UltraCombo on a WinForms ComboBox. It keeps the same band/row/cell model as the grid
// (DisplayLayout, Rows); the combo shows the picked row by its DisplayMember text, its drop-down
// lists the band-0 rows as the grid does, by the text of their visible columns side by side, and
// the row the user picks is the ActiveRow / SelectedRow the code reads. With a CheckStateMember set, picking
// a row ticks or unticks it, and the ticked rows are the CheckedRows. The ButtonsLeft are WinForms
// buttons on the left edge of the combo; a click on one raises EditorButtonClick with it.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraCombo : ComboBox, IGridOwner, ISupportInitialize
    {
        private readonly UltraGridLayout layout;
        private readonly AppearanceHolder appearance;
        private readonly CheckedListSettings checkedListSettings = new CheckedListSettings();
        private readonly EditorButtonsCollection buttonsLeft;
        private readonly List<Button> shownButtonsLeft = new List<Button>();
        private object dataSource;
        private string displayMember;
        private string valueMember;
        private UltraGridRow selectedRow;
        private UltraComboStyle dropDownStyle = UltraComboStyle.DropDown;
        private bool filling;
        private bool refreshPosted;
        private bool itemsDirty;
        private int initCount;

        public UltraCombo()
        {
            layout = new UltraGridLayout(this);
            appearance = new AppearanceHolder(this);
            buttonsLeft = new EditorButtonsCollection(ShowButtonsLeft);
            base.DropDownStyle = ComboBoxStyle.DropDown;
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>Raised when the selected row (the value) changes.</summary>
        public event EventHandler ValueChanged;
        public event CancelEventHandler BeforeDropDown;
        public event EventHandler AfterCloseUp;

        /// <summary>Raised when one of the ButtonsLeft is clicked.</summary>
        public event EventHandler<EditorButtonEventArgs> EditorButtonClick;

        public UltraGridLayout DisplayLayout { get { return layout; } }

        public RowsCollection Rows { get { return layout.Rows; } }

        /// <summary>A DataSet, DataTable, DataView, BindingSource or list; setting it lists its rows.</summary>
        public new object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                selectedRow = null;
                layout.Bind(value, false);
                FillItems();
            }
        }

        /// <summary>Takes the rows again from the data source.</summary>
        public void DataBind()
        {
            selectedRow = null;
            layout.Bind(dataSource, layout.Bands.Count > 0);
            FillItems();
        }

        /// <summary>The column whose text the combo shows (the first visible one when not set).</summary>
        public new string DisplayMember
        {
            get { return displayMember; }
            set { displayMember = value; FillItems(); }
        }

        /// <summary>The column that gives the value of a row.</summary>
        public new string ValueMember
        {
            get { return valueMember; }
            set { valueMember = value; }
        }

        public new UltraComboStyle DropDownStyle
        {
            get { return dropDownStyle; }
            set
            {
                dropDownStyle = value;
                base.DropDownStyle = value == UltraComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        /// <summary>The row picked (the same as SelectedRow).</summary>
        public UltraGridRow ActiveRow
        {
            get { return SelectedRow; }
            set { SelectedRow = value; }
        }

        public UltraGridRow SelectedRow
        {
            get { return selectedRow; }
            set
            {
                EnsureItems();
                int index = -1;
                for (int i = 0; value != null && i < Items.Count; i++)
                {
                    if (((ComboItem)Items[i]).Row == value)
                        index = i;
                }
                SelectRow(index >= 0 ? value : null, index);
            }
        }

        public CheckedListSettings CheckedListSettings { get { return checkedListSettings; } }

        /// <summary>The buttons on the left edge of the combo.</summary>
        public EditorButtonsCollection ButtonsLeft { get { return buttonsLeft; } }

        /// <summary>The rows whose CheckStateMember column is true (null when no CheckStateMember is set).</summary>
        public CheckedRowsCollection CheckedRows
        {
            get
            {
                if (string.IsNullOrEmpty(checkedListSettings.CheckStateMember) || layout.Bands.Count == 0
                    || !layout.Bands[0].Columns.Exists(checkedListSettings.CheckStateMember))
                    return null;
                List<UltraGridRow> rows = new List<UltraGridRow>();
                foreach (UltraGridRow row in layout.Rows)
                {
                    if (row.Cells[checkedListSettings.CheckStateMember].Value is bool check && check)
                        rows.Add(row);
                }
                return new CheckedRowsCollection(rows);
            }
        }

        public AppearanceBase Appearance
        {
            get { return appearance.Value; }
            set { appearance.Value = value; }
        }

        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        public EditAreaDisplayStyle EditAreaDisplayStyle { get; set; }

        public DefaultableBoolean UseOsThemes { get; set; }

        public DefaultableBoolean AllowNull { get; set; }

        public AutoSuggestFilterMode AutoSuggestFilterMode { get; set; }

        /// <summary>Whether typed text must match a row: the text of a row not found is taken back on leaving.</summary>
        public bool LimitToList { get; set; }

        /// <summary>The text shown while no row is picked.</summary>
        public string NullText { get; set; }

        /// <summary>The user cannot change the row picked.</summary>
        public bool ReadOnly { get; set; }

        public Size PreferredDropDownSize
        {
            get { return new Size(DropDownWidth, DropDownHeight); }
            set
            {
                if (value.Width > 0)
                    DropDownWidth = value.Width;
                if (value.Height > 0)
                    DropDownHeight = value.Height;
            }
        }

        public bool PerformAction(UltraComboAction action)
        {
            switch (action)
            {
                case UltraComboAction.CloseDropDown:
                    if (DroppedDown)
                        DroppedDown = false;
                    return true;
            }
            return false;
        }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0)
                initCount--;
            if (initCount == 0)
                FillItems();
        }

        #region IGridOwner

        Control IGridOwner.Control { get { return this; } }

        UltraGridCell IGridOwner.ActiveCell { get { return null; } set { } }

        bool IGridOwner.IsRowSelected(UltraGridRow row)
        {
            return row != null && row == selectedRow;
        }

        void IGridOwner.SetRowSelected(UltraGridRow row, bool selected)
        {
            if (selected)
                SelectedRow = row;
            else if (row == selectedRow)
                SelectedRow = null;
        }

        void IGridOwner.ValuesChanged()
        {
            ((IGridOwner)this).LayoutChanged();
        }

        void IGridOwner.LayoutChanged()
        {
            itemsDirty = true;
            if (refreshPosted || !IsHandleCreated)
                return;
            refreshPosted = true;
            BeginInvoke(new MethodInvoker(() =>
            {
                refreshPosted = false;
                EnsureItems();
            }));
        }

        bool IGridOwner.FireBeforeCellUpdate(UltraGridCell cell, object newValue)
        {
            return true;
        }

        void IGridOwner.FireAfterCellUpdate(UltraGridCell cell)
        {
            ((IGridOwner)this).LayoutChanged();
        }

        void IGridOwner.FireRowExpansion(UltraGridRow row, bool expanded)
        {
        }

        string IGridOwner.CurrentEditText(UltraGridCell cell)
        {
            return null;
        }

        bool IGridOwner.ExitEditMode(UltraGridCell cell, bool forceExit, bool applyChanges)
        {
            return true;
        }

        void IGridOwner.BuildElements(UIElement root)
        {
            // The list of the combo is drawn by the ComboBox: it has no row elements.
        }

        #endregion

        private void EnsureItems()
        {
            if (itemsDirty)
                FillItems();
        }

        /// <summary>Lists the visible band-0 rows, keeping the row picked.</summary>
        private void FillItems()
        {
            itemsDirty = false;
            if (initCount > 0)
            {
                itemsDirty = true;
                return;
            }
            UltraGridRow keep = selectedRow;
            filling = true;
            try
            {
                BeginUpdate();
                Items.Clear();
                int index = -1;
                if (layout.Bands.Count > 0)
                {
                    foreach (UltraGridRow row in layout.Rows)
                    {
                        if (row.Hidden)
                            continue;
                        if (row == keep)
                            index = Items.Count;
                        Items.Add(new ComboItem(this, row));
                    }
                }
                EndUpdate();
                selectedRow = index >= 0 ? keep : null;
                base.SelectedIndex = index;
                if (index < 0 && base.DropDownStyle == ComboBoxStyle.DropDown && keep != null)
                    base.Text = string.Empty;
            }
            finally
            {
                filling = false;
            }
        }

        /// <summary>Puts a WinForms button docked on the left edge for each of the ButtonsLeft, the first leftmost.</summary>
        private void ShowButtonsLeft()
        {
            foreach (Button shown in shownButtonsLeft)
            {
                Controls.Remove(shown);
                shown.Dispose();
            }
            shownButtonsLeft.Clear();
            // The control added last is docked first, so the buttons are added from the last one.
            for (int i = buttonsLeft.Items.Count - 1; i >= 0; i--)
            {
                EditorButtonBase editorButton = buttonsLeft.Items[i];
                EditorButton captioned = editorButton as EditorButton;
                Button button = new Button();
                button.Text = captioned != null && captioned.Text != null ? captioned.Text : editorButton.Key;
                button.Dock = DockStyle.Left;
                button.Width = TextRenderer.MeasureText(button.Text ?? string.Empty, Font).Width + 12;
                button.TabStop = false;
                button.Click += (sender, e) => EditorButtonClick?.Invoke(this, new EditorButtonEventArgs(editorButton));
                Controls.Add(button);
                shownButtonsLeft.Add(button);
            }
        }

        private void SelectRow(UltraGridRow row, int index)
        {
            if (row == selectedRow && base.SelectedIndex == index)
                return;
            filling = true;
            try
            {
                selectedRow = row;
                base.SelectedIndex = index;
                if (index < 0 && base.DropDownStyle == ComboBoxStyle.DropDown)
                    base.Text = string.Empty;
            }
            finally
            {
                filling = false;
            }
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The text of a row: its DisplayMember cell, else its first visible cell.</summary>
        internal string TextOf(UltraGridRow row)
        {
            UltraGridColumn column = null;
            if (!string.IsNullOrEmpty(displayMember) && row.Band.Columns.Exists(displayMember))
                column = row.Band.Columns[displayMember];
            else if (!string.IsNullOrEmpty(valueMember) && row.Band.Columns.Exists(valueMember))
                column = row.Band.Columns[valueMember];
            else
            {
                List<UltraGridColumn> visible = row.Band.Columns.VisibleColumns();
                if (visible.Count > 0)
                    column = visible[0];
            }
            if (column == null)
                return string.Empty;
            UltraGridCell cell = row.Cells[column];
            return cell.DisplayText(cell.Value);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (filling)
                return;
            UltraGridRow row = base.SelectedIndex >= 0 ? ((ComboItem)Items[base.SelectedIndex]).Row : null;
            if (ReadOnly)
            {
                // Put back the row picked before.
                SelectRow(selectedRow, selectedRow != null ? base.SelectedIndex : -1);
                FillItems();
                return;
            }
            string checkMember = checkedListSettings.CheckStateMember;
            if (row != null && !string.IsNullOrEmpty(checkMember) && row.Band.Columns.Exists(checkMember))
            {
                UltraGridCell check = row.Cells[checkMember];
                check.Value = !(check.Value is bool value && value);
            }
            selectedRow = row;
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnTextUpdate(EventArgs e)
        {
            base.OnTextUpdate(e);
            if (!filling && base.SelectedIndex < 0 && selectedRow != null)
            {
                selectedRow = null;
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            if (LimitToList && base.DropDownStyle == ComboBoxStyle.DropDown && FindStringExact(Text) < 0)
                base.Text = selectedRow != null ? TextOf(selectedRow) : string.Empty;
        }

        protected override void OnDropDown(EventArgs e)
        {
            EnsureItems();
            CancelEventArgs cancel = new CancelEventArgs();
            BeforeDropDown?.Invoke(this, cancel);
            base.OnDropDown(e);
            if (cancel.Cancel || ReadOnly)
                BeginInvoke(new MethodInvoker(() => DroppedDown = false));
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            AfterCloseUp?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (ReadOnly)
                e.SuppressKeyPress = true;
            base.OnKeyDown(e);
        }

        /// <summary>Draws a row of the drop-down: the text of each visible column (pictures and the check column left out) in its own slot.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                ComboItem item = (ComboItem)Items[e.Index];
                List<UltraGridColumn> columns = item.Row.Band.Columns.VisibleColumns().FindAll(c => !typeof(Image).IsAssignableFrom(c.DataType) && c.Key != checkedListSettings.CheckStateMember);
                Color fore = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
                TextFormatFlags flags = TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
                if (columns.Count == 0)
                    TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, e.Bounds, fore, flags);
                for (int i = 0; i < columns.Count; i++)
                {
                    UltraGridCell cell = item.Row.Cells[columns[i]];
                    Rectangle slot = new Rectangle(e.Bounds.X + i * e.Bounds.Width / columns.Count, e.Bounds.Y, e.Bounds.Width / columns.Count, e.Bounds.Height);
                    TextRenderer.DrawText(e.Graphics, (i == 0 ? item.CheckPrefix() : "") + cell.DisplayText(cell.Value), e.Font, slot, fore, flags);
                }
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            EnsureItems();
        }

        /// <summary>An entry of the list: a row, shown by its DisplayMember text.</summary>
        private sealed class ComboItem
        {
            private readonly UltraCombo combo;

            internal ComboItem(UltraCombo combo, UltraGridRow row)
            {
                this.combo = combo;
                this.Row = row;
            }

            internal UltraGridRow Row { get; private set; }

            public override string ToString()
            {
                return CheckPrefix() + combo.TextOf(Row);
            }

            /// <summary>"[X] " or "[ ] " before a row of a check list, else nothing.</summary>
            internal string CheckPrefix()
            {
                string checkMember = combo.checkedListSettings.CheckStateMember;
                if (!string.IsNullOrEmpty(checkMember) && Row.Band.Columns.Exists(checkMember))
                    return Row.Cells[checkMember].Value is bool check && check ? "[X] " : "[ ] ";
                return "";
            }
        }
    }

    /// <summary>How an UltraCombo lists its rows as a check list.</summary>
    public class CheckedListSettings
    {
        /// <summary>The bool column that holds whether a row is ticked.</summary>
        public string CheckStateMember { get; set; }

        public EditorWithComboValueSource EditorValueSource { get; set; }

        public ItemCheckArea ItemCheckArea { get; set; }
    }

    public class CheckedRowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> rows;

        internal CheckedRowsCollection(List<UltraGridRow> rows)
        {
            this.rows = rows;
        }

        public int Count { get { return rows.Count; } }

        public UltraGridRow this[int index] { get { return rows[index]; } }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return rows.GetEnumerator();
        }
    }
}
