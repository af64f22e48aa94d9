// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid), written from this program's
// callers: the cells of a row. A cell's Value reads and writes the bound item (the column of the
// DataRow), raising BeforeCellUpdate (which can cancel) and AfterCellUpdate as the grid does.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class CellsCollection : IEnumerable<UltraGridCell>
    {
        private readonly UltraGridRow row;
        private readonly Dictionary<UltraGridColumn, UltraGridCell> cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal CellsCollection(UltraGridRow row)
        {
            this.row = row;
        }

        public int Count { get { return row.Band.Columns.Count; } }

        public UltraGridCell this[int index] { get { return this[row.Band.Columns[index]]; } }

        public UltraGridCell this[string key] { get { return this[row.Band.Columns[key]]; } }

        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                UltraGridCell cell;
                if (!cells.TryGetValue(column, out cell))
                {
                    if (column.Band != row.Band)
                        throw new ArgumentException("Column " + column.Key + " is not in band " + row.Band.Index);
                    cell = new UltraGridCell(row, column);
                    cells.Add(column, cell);
                }
                return cell;
            }
        }

        public bool Contains(string key)
        {
            return row.Band.Columns.Exists(key);
        }

        public IEnumerator<UltraGridCell> GetEnumerator()
        {
            foreach (UltraGridColumn column in row.Band.Columns)
                yield return this[column];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal UltraGridCell GetIfMade(UltraGridColumn column)
        {
            UltraGridCell cell;
            cells.TryGetValue(column, out cell);
            return cell;
        }
    }

    public class UltraGridCell
    {
        private Appearance appearance, activeAppearance, selectedAppearance, buttonAppearance;
        private Activation activation;
        private ColumnStyle style;
        private bool hidden;
        private object originalValue;
        private bool originalValueSet;
        private GridCellEditor editor;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            this.Row = row;
            this.Column = column;
        }

        public UltraGridRow Row { get; private set; }

        public UltraGridColumn Column { get; private set; }

        private IGridOwner Owner { get { return Row.Band.Layout.Owner; } }

        /// <summary>
        /// The value of the column in the row's item (DBNull for an empty DataRow field). Setting it
        /// raises BeforeCellUpdate, writes the item unless cancelled, then raises AfterCellUpdate.
        /// </summary>
        public object Value
        {
            get
            {
                if (Row.ListObject == null)
                    return null;
                return Column.Property.GetValue(Row.ListObject);
            }
            set
            {
                if (Row.ListObject == null)
                    return;
                if (!Owner.FireBeforeCellUpdate(this, value))
                    return;
                Column.Property.SetValue(Row.ListObject, value == null && Row.ListObject is System.Data.DataRowView ? DBNull.Value : value);
                Owner.FireAfterCellUpdate(this);
            }
        }

        /// <summary>The value the cell had when it last entered edit mode (the current value if it never did).</summary>
        public object OriginalValue
        {
            get { return originalValueSet ? originalValue : Value; }
        }

        internal void KeepOriginalValue()
        {
            originalValue = Value;
            originalValueSet = true;
        }

        /// <summary>The text shown, or the text being typed while the cell is in edit mode.</summary>
        public string Text
        {
            get
            {
                string editText = Owner.CurrentEditText(this);
                return editText ?? DisplayText(Value);
            }
        }

        internal string DisplayText(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            if (Column.ValueList != null)
            {
                string text = Column.ValueList.GetText(value);
                if (text != null)
                    return text;
            }
            if (!string.IsNullOrEmpty(Column.Format) && value is IFormattable formattable)
                return formattable.ToString(Column.Format, null);
            return value.ToString();
        }

        public bool IsInEditMode { get { return Owner.CurrentEditText(this) != null; } }

        public bool IsDataCell { get { return !Row.IsFilterRow; } }

        /// <summary>The editor that edits the cell in the displayed grid.</summary>
        public EmbeddableEditorBase EditorResolved
        {
            get { return editor ?? (editor = new GridCellEditor(this)); }
        }

        /// <summary>The control that edits this cell, before the column's.</summary>
        public System.ComponentModel.Component EditorComponent { get; set; }

        public Activation Activation
        {
            get { return activation; }
            set { activation = value; Row.Layout.ValuesChanged(); }
        }

        public ColumnStyle Style
        {
            get { return style; }
            set { style = value; Row.Layout.ValuesChanged(); }
        }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; Row.Layout.ValuesChanged(); }
        }

        public CellDisplayStyle CellDisplayStyle { get; set; }

        public object Tag { get; set; }

        public string ToolTipText { get; set; }

        public Appearance Appearance
        {
            get
            {
                if (appearance == null)
                {
                    appearance = new Appearance();
                    appearance.PropertyChanged += (s, e) => Row.Layout.ValuesChanged();
                }
                return appearance;
            }
        }

        public Appearance ActiveAppearance { get { return activeAppearance ?? (activeAppearance = new Appearance()); } }

        public Appearance SelectedAppearance { get { return selectedAppearance ?? (selectedAppearance = new Appearance()); } }

        public Appearance ButtonAppearance { get { return buttonAppearance ?? (buttonAppearance = new Appearance()); } }

        internal Appearance AppearanceIfSet { get { return appearance; } }

        /// <summary>The element of the cell in the displayed grid (empty bounds when it is not on screen).</summary>
        public UIElement GetUIElement()
        {
            return Row.Layout.GetCellElement(this);
        }

        /// <summary>The resolved style: the cell's, else the column's, else a check box for a bool column or check editor.</summary>
        internal ColumnStyle StyleResolved
        {
            get
            {
                if (style != ColumnStyle.Default)
                    return style;
                if (Column.Style != ColumnStyle.Default)
                    return Column.Style;
                System.ComponentModel.Component editorControl = EditorComponent ?? Column.EditorComponent;
                if (editorControl is CheckBox || Column.DataType == typeof(bool))
                    return ColumnStyle.CheckBox;
                return ColumnStyle.Default;
            }
        }

        /// <summary>Whether the user may change the value: by the cell's, the column's and the band's settings.</summary>
        internal bool AllowEdit
        {
            get
            {
                if (Row.IsFilterRow || !Row.Band.AllowUpdate || Column.Property.IsReadOnly)
                    return false;
                if (activation != Activation.AllowEdit || Column.CellActivation != Activation.AllowEdit)
                    return false;
                return Row.Band.ResolveCellClickAction(Column) != CellClickAction.RowSelect
                    && Row.Band.ResolveCellClickAction(Column) != CellClickAction.CellSelect;
            }
        }

        /// <summary>Whether the cell can become the active cell.</summary>
        internal bool AllowActivate
        {
            get { return activation != Activation.Disabled && Column.CellActivation != Activation.Disabled; }
        }
    }

    /// <summary>The in-place editor of a cell of the displayed grid.</summary>
    internal class GridCellEditor : EmbeddableEditorBase
    {
        private readonly UltraGridCell cell;

        internal GridCellEditor(UltraGridCell cell)
        {
            this.cell = cell;
        }

        private IGridOwner Owner { get { return cell.Row.Band.Layout.Owner; } }

        public override bool IsInEditMode { get { return Owner.CurrentEditText(cell) != null; } }

        public override string CurrentEditText
        {
            get { return Owner.CurrentEditText(cell) ?? cell.DisplayText(cell.Value); }
        }

        public override object Value { get { return cell.Value; } }

        public override bool ExitEditMode(bool forceExit, bool applyChanges)
        {
            return Owner.ExitEditMode(cell, forceExit, applyChanges);
        }
    }
}
