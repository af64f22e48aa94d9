// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid), written from this program's
// callers: the bands of a grid. Band 0 shows the bound list; every property of its items that is a
// list (a relation of the DataSet) gives a child band, numbered depth first.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Builds the band tree from property descriptors. Rebuild clears the list, and AddBand
    /// recurses: it turns each non-list property into a column, then gets each child list's item
    /// properties through ListBindingHelper along the accessor chain that starts at band 0. A
    /// band's Index is therefore its position in the flat list. Each band holds its own sort,
    /// filter and override settings, and their setters call layout.Changed. SortedColumns.Sort and
    /// ColumnFilters.Passes apply those settings to rows, and the Resolve members fall back from
    /// the column to the band override, then to the layout override.
    /// </summary>
    public class BandsCollection : IEnumerable<UltraGridBand>
    {
        // Deeper relations are not followed (a relation that leads back to its own table).
        private const int MaxBandDepth = 20;

        private readonly UltraGridLayout layout;
        private readonly List<UltraGridBand> bands = new List<UltraGridBand>();

        internal BandsCollection(UltraGridLayout layout)
        {
            this.layout = layout;
        }

        public int Count { get { return bands.Count; } }

        public UltraGridBand this[int index] { get { return bands[index]; } }

        public UltraGridBand this[string key]
        {
            get
            {
                foreach (UltraGridBand band in bands)
                {
                    if (string.Equals(band.Key, key, StringComparison.OrdinalIgnoreCase))
                        return band;
                }
                throw new ArgumentException("No band with key " + key);
            }
        }

        public IEnumerator<UltraGridBand> GetEnumerator()
        {
            return bands.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return bands.GetEnumerator();
        }

        internal void Clear()
        {
            bands.Clear();
        }

        internal void Rebuild(string key, PropertyDescriptorCollection properties)
        {
            bands.Clear();
            AddBand(key, properties, null, null, 0);
        }

        private void AddBand(string key, PropertyDescriptorCollection properties, UltraGridBand parentBand, PropertyDescriptor relation, int depth)
        {
            UltraGridBand band = new UltraGridBand(layout, bands.Count, key, parentBand, relation);
            bands.Add(band);
            List<PropertyDescriptor> childLists = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in properties)
            {
                if (IsListProperty(property))
                    childLists.Add(property);
                else
                    band.Columns.Add(new UltraGridColumn(band, property, band.Columns.Count));
            }
            if (depth >= MaxBandDepth)
                return;
            foreach (PropertyDescriptor childList in childLists)
            {
                PropertyDescriptor[] accessors = band.ListAccessors(childList);
                IList rootList = UltraGridLayout.ResolveList(layout.DataSource);
                PropertyDescriptorCollection childProperties = ListBindingHelper.GetListItemProperties(rootList, accessors);
                int childIndex = bands.Count;
                AddBand(childList.Name, childProperties, band, childList, depth + 1);
                band.ChildBandList.Add(bands[childIndex]);
            }
        }

        private static bool IsListProperty(PropertyDescriptor property)
        {
            Type type = property.PropertyType;
            if (type.IsArray || type == typeof(string))
                return false;
            return typeof(IList).IsAssignableFrom(type) || typeof(IListSource).IsAssignableFrom(type);
        }
    }

    public class UltraGridBand
    {
        private readonly UltraGridLayout layout;
        private readonly ColumnsCollection columns;
        private readonly SortedColumnsCollection sortedColumns;
        private readonly ColumnFiltersCollection columnFilters;
        private readonly UltraGridOverride overrideSettings;
        private readonly List<UltraGridBand> childBands = new List<UltraGridBand>();
        private bool hidden;
        private bool colHeadersVisible = true;

        internal UltraGridBand(UltraGridLayout layout, int index, string key, UltraGridBand parentBand, PropertyDescriptor relation)
        {
            this.layout = layout;
            this.Index = index;
            this.Key = key;
            this.ParentBand = parentBand;
            this.Relation = relation;
            this.columns = new ColumnsCollection(this);
            this.sortedColumns = new SortedColumnsCollection(this);
            this.columnFilters = new ColumnFiltersCollection(this);
            this.overrideSettings = new UltraGridOverride(layout);
            this.HeaderVisible = false;
        }

        internal UltraGridLayout Layout { get { return layout; } }

        /// <summary>The property of the parent band's items that lists this band's rows.</summary>
        internal PropertyDescriptor Relation { get; private set; }

        internal List<UltraGridBand> ChildBandList { get { return childBands; } }

        public int Index { get; private set; }

        public string Key { get; private set; }

        public UltraGridBand ParentBand { get; private set; }

        public ColumnsCollection Columns { get { return columns; } }

        public SortedColumnsCollection SortedColumns { get { return sortedColumns; } }

        public ColumnFiltersCollection ColumnFilters { get { return columnFilters; } }

        /// <summary>Settings of this band, before those of the layout.</summary>
        public UltraGridOverride Override { get { return overrideSettings; } }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; layout.Changed(); }
        }

        public bool ColHeadersVisible
        {
            get { return colHeadersVisible; }
            set { colHeadersVisible = value; layout.Changed(); }
        }

        public bool HeaderVisible { get; set; }

        public int Indentation { get; set; }

        public RowLayoutStyle RowLayoutStyle { get; set; }

        /// <summary>
        /// Adds a row to this band: to the band-0 rows, or to the rows of the active row (or its
        /// ancestor in the parent band) for a child band. The new row becomes the active row.
        /// </summary>
        public UltraGridRow AddNew()
        {
            RowsCollection rows;
            if (ParentBand == null)
            {
                rows = layout.Rows;
            }
            else
            {
                UltraGridRow parent = layout.Owner.ActiveRow;
                while (parent != null && parent.Band != ParentBand)
                    parent = parent.ParentRow;
                if (parent == null)
                    throw new InvalidOperationException("No active row in band " + ParentBand.Index + " to add a child row to.");
                rows = parent.ChildBands[this].Rows;
            }
            UltraGridRow row = rows.AddNewRow();
            layout.Owner.ActiveRow = row;
            return row;
        }

        /// <summary>The chain of list properties from band 0 to the list of the given child property.</summary>
        internal PropertyDescriptor[] ListAccessors(PropertyDescriptor childList)
        {
            List<PropertyDescriptor> chain = new List<PropertyDescriptor>();
            if (childList != null)
                chain.Add(childList);
            for (UltraGridBand band = this; band != null && band.Relation != null; band = band.ParentBand)
                chain.Insert(0, band.Relation);
            return chain.ToArray();
        }

        internal CellClickAction ResolveCellClickAction(UltraGridColumn column)
        {
            if (column != null && column.CellClickAction != CellClickAction.Default)
                return column.CellClickAction;
            if (overrideSettings.CellClickAction != CellClickAction.Default)
                return overrideSettings.CellClickAction;
            if (layout.Override.CellClickAction != CellClickAction.Default)
                return layout.Override.CellClickAction;
            return CellClickAction.Edit;
        }

        internal bool AllowUpdate
        {
            get
            {
                if (overrideSettings.AllowUpdate != DefaultableBoolean.Default)
                    return overrideSettings.AllowUpdate == DefaultableBoolean.True;
                return layout.Override.AllowUpdate != DefaultableBoolean.False;
            }
        }

        internal HeaderClickAction ResolveHeaderClickAction()
        {
            if (overrideSettings.HeaderClickAction != HeaderClickAction.Default)
                return overrideSettings.HeaderClickAction;
            return layout.Override.HeaderClickAction;
        }
    }

    /// <summary>The columns a band's rows are sorted by, in order.</summary>
    public class SortedColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly UltraGridBand band;
        private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();

        internal SortedColumnsCollection(UltraGridBand band)
        {
            this.band = band;
        }

        public int Count { get { return columns.Count; } }

        public UltraGridColumn this[int index] { get { return columns[index]; } }

        /// <summary>Changes with every change of the sort, so the rows know to sort again.</summary>
        internal int Version { get; private set; }

        public int Add(string key, bool descending)
        {
            return Add(band.Columns[key], descending, false);
        }

        public int Add(UltraGridColumn column, bool descending)
        {
            return Add(column, descending, false);
        }

        /// <summary>Sorts by the column; groupBy is kept as data (the displayed grid shows no group rows).</summary>
        public int Add(UltraGridColumn column, bool descending, bool groupBy)
        {
            column.SortIndicator = descending ? SortIndicator.Descending : SortIndicator.Ascending;
            column.IsGroupByColumn = groupBy;
            if (!columns.Contains(column))
                columns.Add(column);
            Version++;
            band.Layout.Changed();
            return columns.IndexOf(column);
        }

        public bool Contains(UltraGridColumn column)
        {
            return columns.Contains(column);
        }

        public void Remove(UltraGridColumn column)
        {
            if (columns.Remove(column))
            {
                column.SortIndicator = SortIndicator.None;
                Version++;
                band.Layout.Changed();
            }
        }

        public void Clear()
        {
            foreach (UltraGridColumn column in columns)
                column.SortIndicator = SortIndicator.None;
            columns.Clear();
            Version++;
            band.Layout.Changed();
        }

        public IEnumerator<UltraGridColumn> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        /// <summary>Orders rows by the sorted columns (a stable sort: equal rows keep the list order).</summary>
        internal List<UltraGridRow> Sort(List<UltraGridRow> rows)
        {
            if (columns.Count == 0)
                return rows;
            List<KeyValuePair<int, UltraGridRow>> indexed = new List<KeyValuePair<int, UltraGridRow>>();
            for (int i = 0; i < rows.Count; i++)
                indexed.Add(new KeyValuePair<int, UltraGridRow>(i, rows[i]));
            indexed.Sort((a, b) =>
            {
                foreach (UltraGridColumn column in columns)
                {
                    int result = column.CompareCells(a.Value.Cells[column], b.Value.Cells[column]);
                    if (column.SortIndicator == SortIndicator.Descending)
                        result = -result;
                    if (result != 0)
                        return result;
                }
                return a.Key.CompareTo(b.Key);
            });
            List<UltraGridRow> sorted = new List<UltraGridRow>(rows.Count);
            foreach (KeyValuePair<int, UltraGridRow> pair in indexed)
                sorted.Add(pair.Value);
            return sorted;
        }
    }

    public class ColumnFiltersCollection
    {
        private readonly UltraGridBand band;
        private readonly Dictionary<UltraGridColumn, ColumnFilter> filters = new Dictionary<UltraGridColumn, ColumnFilter>();

        internal ColumnFiltersCollection(UltraGridBand band)
        {
            this.band = band;
        }

        public ColumnFilter this[string key] { get { return this[band.Columns[key]]; } }

        public ColumnFilter this[UltraGridColumn column]
        {
            get
            {
                ColumnFilter filter;
                if (!filters.TryGetValue(column, out filter))
                {
                    filter = new ColumnFilter(column);
                    filters.Add(column, filter);
                }
                return filter;
            }
        }

        /// <summary>Whether the row passes the conditions of every column.</summary>
        internal bool Passes(UltraGridRow row)
        {
            foreach (ColumnFilter filter in filters.Values)
            {
                if (!filter.FilterConditions.Passes(row.Cells[filter.Column].Value))
                    return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Unlike the Infragistics ColumnFilter, this stub has no LogicalOperator, so a column's
    /// conditions are always combined as with And.
    /// </summary>
    public class ColumnFilter
    {
        internal ColumnFilter(UltraGridColumn column)
        {
            this.Column = column;
            this.FilterConditions = new FilterConditionsCollection(column);
        }

        public UltraGridColumn Column { get; private set; }

        public FilterConditionsCollection FilterConditions { get; private set; }
    }

    /// <summary>The conditions on a column's values a row must meet to be shown (all of them).</summary>
    public class FilterConditionsCollection
    {
        private readonly UltraGridColumn column;
        private readonly List<KeyValuePair<FilterComparisionOperator, object>> conditions = new List<KeyValuePair<FilterComparisionOperator, object>>();

        internal FilterConditionsCollection(UltraGridColumn column)
        {
            this.column = column;
        }

        public int Count { get { return conditions.Count; } }

        public void Add(FilterComparisionOperator comparisionOperator, object compareValue)
        {
            conditions.Add(new KeyValuePair<FilterComparisionOperator, object>(comparisionOperator, compareValue));
            column.Band.Layout.Changed();
        }

        public void Clear()
        {
            conditions.Clear();
            column.Band.Layout.Changed();
        }

        internal bool Passes(object value)
        {
            foreach (KeyValuePair<FilterComparisionOperator, object> condition in conditions)
            {
                switch (condition.Key)
                {
                    case FilterComparisionOperator.GreaterThan:
                        if (UltraGridColumn.CompareValues(value, condition.Value) <= 0)
                            return false;
                        break;
                }
            }
            return true;
        }
    }
}
