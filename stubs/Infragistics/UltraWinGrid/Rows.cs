// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid), written from this program's
// callers: the rows of a band, one per item of the bound list (a DataRowView of a DataView), kept
// in step with the list, sorted by the band's sorted columns, and their child rows from the
// relations of the DataSet.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Keeps one UltraGridRow for each item of the bound list and rebuilds that set lazily. A
    /// ListChanged event or Invalidate marks the collection dirty, and the next read of Rows takes
    /// the items again. That read reuses the row object already made for the same DataRow, so the
    /// row keeps its appearance, expansion and child rows, and it detaches rows whose item is gone.
    /// The rows are sorted again whenever the band's SortedColumns version differs from the one
    /// last applied; an ItemChanged event with no sorted column only repaints. Child rows come
    /// through ChildBands, whose RowsCollection resolves its list from the band's relation on first
    /// use. SelectedRowsCollection raises Changed from Add, AddRange, Remove and Clear, but not
    /// from Reset.
    /// </summary>
    public class RowsCollection : Infragistics.Shared.DisposableObjectCollectionBase, IEnumerable<UltraGridRow>
    {
        private readonly UltraGridLayout layout;
        private readonly UltraGridBand band;
        private readonly UltraGridRow parentRow;
        private IList list;
        private bool listResolved;
        private List<UltraGridRow> rows = new List<UltraGridRow>();
        private readonly Dictionary<object, UltraGridRow> rowsByItem = new Dictionary<object, UltraGridRow>();
        private bool dirty = true;
        private int sortVersion = -1;
        private UltraGridRow filterRow;

        internal RowsCollection(UltraGridLayout layout, UltraGridBand band, UltraGridRow parentRow, IList list)
        {
            this.layout = layout;
            this.band = band;
            this.parentRow = parentRow;
            this.list = list;
            this.listResolved = list != null || parentRow == null;
            if (list is IBindingList bindingList)
                bindingList.ListChanged += List_ListChanged;
        }

        internal UltraGridBand Band { get { return band; } }

        internal IList List
        {
            get
            {
                if (!listResolved)
                {
                    // The child list of the parent row: for a DataRowView, the DataView of its child rows.
                    listResolved = true;
                    object value = band.Relation.GetValue(parentRow.ListObject);
                    list = value is IListSource source ? source.GetList() : value as IList;
                    if (list is IBindingList bindingList)
                        bindingList.ListChanged += List_ListChanged;
                }
                return list;
            }
        }

        public override int Count { get { return Rows.Count; } }

        public UltraGridRow this[int index] { get { return Rows[index]; } }

        /// <summary>All the rows, as an array of UltraGridRow.</summary>
        public object[] All { get { return Rows.ToArray(); } }

        /// <summary>The row that filters the band's rows: activating it leaves no data row active.</summary>
        public UltraGridRow FilterRow
        {
            get { return filterRow ?? (filterRow = new UltraGridRow(band, this, parentRow, null, true)); }
        }

        public void ExpandAll(bool recursive)
        {
            foreach (UltraGridRow row in Rows)
                row.SetExpanded(true, recursive);
            layout.Changed();
        }

        public void CollapseAll(bool recursive)
        {
            foreach (UltraGridRow row in Rows)
                row.SetExpanded(false, recursive);
            layout.Changed();
        }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            return Rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Rows.GetEnumerator();
        }

        internal int IndexOf(UltraGridRow row)
        {
            return Rows.IndexOf(row);
        }

        /// <summary>The rows in step with the list, sorted by the band's sorted columns.</summary>
        private List<UltraGridRow> Rows
        {
            get
            {
                IList items = List;
                if (band == null || items == null)
                    return rows;
                if (dirty)
                {
                    dirty = false;
                    List<UltraGridRow> fresh = new List<UltraGridRow>(items.Count);
                    Dictionary<object, UltraGridRow> kept = new Dictionary<object, UltraGridRow>();
                    foreach (object item in items)
                    {
                        object key = KeyOf(item);
                        UltraGridRow row;
                        if (!rowsByItem.TryGetValue(key, out row) || kept.ContainsKey(key))
                            row = new UltraGridRow(band, this, parentRow, item, false);
                        else
                            row.ListObject = item;
                        kept[key] = row;
                        fresh.Add(row);
                    }
                    foreach (KeyValuePair<object, UltraGridRow> pair in rowsByItem)
                    {
                        if (!kept.ContainsKey(pair.Key))
                            pair.Value.Detach();
                    }
                    rowsByItem.Clear();
                    foreach (KeyValuePair<object, UltraGridRow> pair in kept)
                        rowsByItem.Add(pair.Key, pair.Value);
                    rows = fresh;
                    sortVersion = -1;
                }
                if (sortVersion != band.SortedColumns.Version)
                {
                    sortVersion = band.SortedColumns.Version;
                    rows = band.SortedColumns.Sort(rows);
                }
                return rows;
            }
        }

        /// <summary>A DataRowView stands for its DataRow (a view may hand out a new DataRowView for it).</summary>
        private static object KeyOf(object item)
        {
            return item is DataRowView view ? (object)view.Row : item;
        }

        /// <summary>Adds an item to the list and gives its row. A new DataRowView is committed at once when its table takes it.</summary>
        internal UltraGridRow AddNewRow()
        {
            IBindingList bindingList = List as IBindingList;
            if (bindingList == null)
                throw new NotSupportedException("The bound list takes no new rows.");
            object item = bindingList.AddNew();
            if (item is IEditableObject editable)
            {
                try
                {
                    editable.EndEdit();
                }
                catch (Exception)
                {
                    // The defaults break a constraint of the table: the row stays in edit until
                    // its cells are set and another row is activated.
                }
            }
            dirty = true;
            object key = KeyOf(item);
            foreach (UltraGridRow row in Rows)
            {
                if (Equals(KeyOf(row.ListObject), key))
                    return row;
            }
            return Rows[Rows.Count - 1];
        }

        /// <summary>Marks the rows to be taken again from the list.</summary>
        internal void Invalidate()
        {
            dirty = true;
        }

        internal void Detach()
        {
            if (list is IBindingList bindingList)
                bindingList.ListChanged -= List_ListChanged;
            foreach (UltraGridRow row in rows)
                row.Detach();
        }

        private void List_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && band.SortedColumns.Count == 0)
            {
                layout.ValuesChanged();
                return;
            }
            if (e.ListChangedType == ListChangedType.ItemChanged)
                sortVersion = -1;
            else
                dirty = true;
            layout.Changed();
        }
    }

    public class UltraGridRow
    {
        private readonly RowsCollection parentCollection;
        private CellsCollection cells;
        private ChildBandsCollection childBands;
        private Appearance appearance;
        private bool hidden;
        private bool expanded;
        private int height = -1;

        internal UltraGridRow(UltraGridBand band, RowsCollection parentCollection, UltraGridRow parentRow, object listObject, bool isFilterRow)
        {
            this.Band = band;
            this.parentCollection = parentCollection;
            this.ParentRow = parentRow;
            this.ListObject = listObject;
            this.IsFilterRow = isFilterRow;
        }

        /// <summary>The item of the bound list the row shows (a DataRowView), null for the filter row.</summary>
        internal object ListObject { get; set; }

        internal UltraGridLayout Layout { get { return Band.Layout; } }

        public UltraGridBand Band { get; private set; }

        public UltraGridRow ParentRow { get; private set; }

        public RowsCollection ParentCollection { get { return parentCollection; } }

        public int Index { get { return IsFilterRow ? -1 : parentCollection.IndexOf(this); } }

        /// <summary>The position of the row's item in the bound list, whatever the sort.</summary>
        public int ListIndex { get { return IsFilterRow ? -1 : parentCollection.List.IndexOf(ListObject); } }

        public bool IsFilterRow { get; private set; }

        public bool IsDataRow { get { return !IsFilterRow; } }

        /// <summary>
        /// This is always false because this stub never makes group-by rows. The Infragistics grid
        /// returns true for the group-by rows it creates when rows are grouped by a column.
        /// </summary>
        public bool IsGroupByRow { get { return false; } }

        public bool IsActiveRow { get { return Layout.Owner.ActiveRow == this; } }

        /// <summary>The row's text where the grid names it: the value of its first column.</summary>
        public string Description
        {
            get
            {
                if (IsFilterRow || Band.Columns.Count == 0)
                    return string.Empty;
                object value = Cells[0].Value;
                return value == null ? string.Empty : value.ToString();
            }
        }

        public CellsCollection Cells { get { return cells ?? (cells = new CellsCollection(this)); } }

        /// <summary>One entry per child band, each with this row's rows in that band.</summary>
        public ChildBandsCollection ChildBands
        {
            get
            {
                if (IsFilterRow || Band.ChildBandList.Count == 0)
                    return null;
                return childBands ?? (childBands = new ChildBandsCollection(this));
            }
        }

        public Appearance Appearance
        {
            get
            {
                if (appearance == null)
                {
                    appearance = new Appearance();
                    appearance.PropertyChanged += (s, e) => Layout.ValuesChanged();
                }
                return appearance;
            }
        }

        internal Appearance AppearanceIfSet { get { return appearance; } }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; Layout.Changed(); }
        }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value)
                    return;
                expanded = value;
                Layout.Changed();
                Layout.Owner.FireRowExpansion(this, value);
            }
        }

        /// <summary>The row height; -1 leaves the grid's own.</summary>
        public int Height
        {
            get { return height; }
            set { height = value; Layout.Changed(); }
        }

        public bool Selected
        {
            get { return Layout.Owner.IsRowSelected(this); }
            set { Layout.Owner.SetRowSelected(this, value); }
        }

        /// <summary>Setting true makes the row the active row.</summary>
        public bool Activated
        {
            get { return IsActiveRow; }
            set
            {
                if (value)
                    Activate();
                else if (IsActiveRow)
                    Layout.Owner.ActiveRow = null;
            }
        }

        /// <summary>Makes this the active row; returns false when the change was refused.</summary>
        public bool Activate()
        {
            Layout.Owner.ActiveRow = this;
            return IsActiveRow;
        }

        public void ExpandAll()
        {
            SetExpanded(true, true);
            Layout.Changed();
        }

        public void CollapseAll()
        {
            SetExpanded(false, true);
            Layout.Changed();
        }

        /// <summary>Expands or collapses the row, raising AfterRowExpanded/Collapsed for a change as the grid's ExpandAll and CollapseAll do.</summary>
        internal void SetExpanded(bool value, bool recursive)
        {
            if (expanded != value)
            {
                expanded = value;
                Layout.Owner.FireRowExpansion(this, value);
            }
            if (recursive && ChildBands != null)
            {
                foreach (UltraGridChildBand childBand in ChildBands)
                {
                    foreach (UltraGridRow row in childBand.Rows)
                        row.SetExpanded(value, true);
                }
            }
        }

        /// <summary>Removes the row's item from the bound data (the DataRow is deleted).</summary>
        public bool Delete(bool displayPrompt)
        {
            if (IsFilterRow)
                return false;
            if (displayPrompt && MessageBox.Show("Delete the selected row?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return false;
            if (IsActiveRow)
                Layout.Owner.ActiveRow = null;
            Layout.Owner.SetRowSelected(this, false);
            if (ListObject is DataRowView view)
                view.Delete();
            else if (parentCollection.List != null)
                parentCollection.List.Remove(ListObject);
            parentCollection.Invalidate();
            Layout.Changed();
            return true;
        }

        /// <summary>Shows the row's values again.</summary>
        public void Refresh()
        {
            Layout.ValuesChanged();
        }

        /// <summary>Sorts the row back into place after its values changed.</summary>
        public void RefreshSortPosition()
        {
            parentCollection.Invalidate();
            Layout.Changed();
        }

        /// <summary>The displayed grid sizes its rows itself: the set height is taken back.</summary>
        public void PerformAutoSize()
        {
            height = -1;
            Layout.Changed();
        }

        internal void Detach()
        {
            if (childBands != null)
                childBands.Detach();
        }
    }

    public class ChildBandsCollection : IEnumerable<UltraGridChildBand>
    {
        private readonly List<UltraGridChildBand> childBands = new List<UltraGridChildBand>();

        internal ChildBandsCollection(UltraGridRow row)
        {
            foreach (UltraGridBand band in row.Band.ChildBandList)
                childBands.Add(new UltraGridChildBand(row, band));
        }

        public int Count { get { return childBands.Count; } }

        public UltraGridChildBand this[int index] { get { return childBands[index]; } }

        public UltraGridChildBand this[string key]
        {
            get
            {
                foreach (UltraGridChildBand childBand in childBands)
                {
                    if (string.Equals(childBand.Band.Key, key, StringComparison.OrdinalIgnoreCase))
                        return childBand;
                }
                throw new ArgumentException("No child band with key " + key);
            }
        }

        public UltraGridChildBand this[UltraGridBand band]
        {
            get
            {
                foreach (UltraGridChildBand childBand in childBands)
                {
                    if (childBand.Band == band)
                        return childBand;
                }
                throw new ArgumentException("Not a child band of the row: band " + band.Index);
            }
        }

        public IEnumerator<UltraGridChildBand> GetEnumerator()
        {
            return childBands.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return childBands.GetEnumerator();
        }

        internal void Detach()
        {
            foreach (UltraGridChildBand childBand in childBands)
                childBand.Detach();
        }
    }

    /// <summary>The rows of one parent row in one child band.</summary>
    public class UltraGridChildBand
    {
        private readonly UltraGridRow parentRow;
        private RowsCollection rows;

        internal UltraGridChildBand(UltraGridRow parentRow, UltraGridBand band)
        {
            this.parentRow = parentRow;
            this.Band = band;
        }

        public UltraGridBand Band { get; private set; }

        public RowsCollection Rows
        {
            get { return rows ?? (rows = new RowsCollection(Band.Layout, Band, parentRow, null)); }
        }

        internal bool HasRows { get { return rows != null; } }

        internal void Detach()
        {
            if (rows != null)
                rows.Detach();
        }
    }

    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly List<UltraGridRow> rows = new List<UltraGridRow>();

        /// <summary>Raised when rows are added or removed.</summary>
        internal event EventHandler Changed;

        public int Count { get { return rows.Count; } }

        public UltraGridRow this[int index] { get { return rows[index]; } }

        public void Add(UltraGridRow row)
        {
            if (!rows.Contains(row))
            {
                rows.Add(row);
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public void AddRange(UltraGridRow[] newRows)
        {
            foreach (UltraGridRow row in newRows)
            {
                if (!rows.Contains(row))
                    rows.Add(row);
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Remove(UltraGridRow row)
        {
            if (rows.Remove(row))
                Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            rows.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public bool Contains(UltraGridRow row)
        {
            return rows.Contains(row);
        }

        /// <summary>Sets the rows without raising Changed (the displayed selection changed).</summary>
        internal void Reset(IEnumerable<UltraGridRow> newRows)
        {
            rows.Clear();
            rows.AddRange(newRows);
        }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return rows.GetEnumerator();
        }
    }

    /// <summary>What is selected in the grid.</summary>
    public class Selected
    {
        private readonly SelectedRowsCollection rows = new SelectedRowsCollection();

        public SelectedRowsCollection Rows { get { return rows; } }
    }
}
