// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid), written from this program's
// callers: the columns of a band, one per non-list property of the bound items (a DataColumn of the
// table), with the settings the displayed grid applies (caption, width, hidden, position, editing,
// style, value list, format) and the rest kept as data.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Columns are built from property descriptors and hold display settings, most of whose setters
    /// call the layout's Changed. Sorting goes through CompareCells, which uses SortComparer if it
    /// is set and CompareValues otherwise. SortIndicator, and the column's SortIndicator property,
    /// are internal in this stub. The Infragistics grid exposes the column's SortIndicator
    /// publicly, and setting it there sorts the band.
    /// </summary>
    internal enum SortIndicator
    {
        None,
        Ascending,
        Descending
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly UltraGridBand band;
        private readonly List<UltraGridColumn> columns = new List<UltraGridColumn>();

        internal ColumnsCollection(UltraGridBand band)
        {
            this.band = band;
        }

        public int Count { get { return columns.Count; } }

        public UltraGridColumn this[int index] { get { return columns[index]; } }

        public UltraGridColumn this[string key]
        {
            get
            {
                UltraGridColumn column = Find(key);
                if (column == null)
                    throw new ArgumentException("Key not found: " + key, "key");
                return column;
            }
        }

        public bool Exists(string key)
        {
            return Find(key) != null;
        }

        public bool Contains(string key)
        {
            return Find(key) != null;
        }

        public bool Contains(UltraGridColumn column)
        {
            return columns.Contains(column);
        }

        public IEnumerator<UltraGridColumn> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        internal void Add(UltraGridColumn column)
        {
            columns.Add(column);
        }

        private UltraGridColumn Find(string key)
        {
            foreach (UltraGridColumn column in columns)
            {
                if (string.Equals(column.Key, key, StringComparison.OrdinalIgnoreCase))
                    return column;
            }
            return null;
        }

        /// <summary>The columns shown, in the order of their headers' VisiblePosition.</summary>
        internal List<UltraGridColumn> VisibleColumns()
        {
            List<UltraGridColumn> visible = new List<UltraGridColumn>();
            foreach (UltraGridColumn column in columns)
            {
                if (!column.Hidden)
                    visible.Add(column);
            }
            visible.Sort((a, b) =>
            {
                int result = a.Header.VisiblePosition.CompareTo(b.Header.VisiblePosition);
                return result != 0 ? result : a.Index.CompareTo(b.Index);
            });
            return visible;
        }
    }

    public class UltraGridColumn
    {
        private readonly PropertyDescriptor property;
        private readonly ColumnHeader header;
        private readonly RowLayoutColumnInfo rowLayoutColumnInfo = new RowLayoutColumnInfo();
        private Appearance cellAppearance, cellButtonAppearance;
        private bool hidden;
        private int width = 100;
        private Activation cellActivation;
        private ColumnStyle style;
        private ValueList valueList;
        private string format;

        internal UltraGridColumn(UltraGridBand band, PropertyDescriptor property, int index)
        {
            this.Band = band;
            this.property = property;
            this.Index = index;
            this.header = new ColumnHeader(this);
        }

        internal PropertyDescriptor Property { get { return property; } }

        internal SortIndicator SortIndicator { get; set; }

        internal bool IsGroupByColumn { get; set; }

        public UltraGridBand Band { get; private set; }

        public string Key { get { return property.Name; } }

        public int Index { get; private set; }

        public Type DataType { get { return property.PropertyType; } }

        public ColumnHeader Header { get { return header; } }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; Changed(); }
        }

        public int Width
        {
            get { return width; }
            set { width = value; Changed(); }
        }

        public int MinWidth { get; set; }

        public int ColSpan { get; set; }

        public Activation CellActivation
        {
            get { return cellActivation; }
            set { cellActivation = value; Changed(); }
        }

        public CellClickAction CellClickAction { get; set; }

        public ColumnStyle Style
        {
            get { return style; }
            set { style = value; Changed(); }
        }

        public ValueList ValueList
        {
            get { return valueList; }
            set { valueList = value; Changed(); }
        }

        /// <summary>The .NET format string the cell values are shown with.</summary>
        public string Format
        {
            get { return format; }
            set { format = value; Changed(); }
        }

        /// <summary>The control that edits the cells (a check editor shows them as check boxes).</summary>
        public Component EditorComponent { get; set; }

        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }

        public CellDisplayStyle CellDisplayStyle { get; set; }

        public DefaultableBoolean CellMultiLine { get; set; }

        /// <summary>Compares two UltraGridCell of this column when its band is sorted by it.</summary>
        public IComparer SortComparer { get; set; }

        public Appearance CellAppearance
        {
            get { return cellAppearance ?? (cellAppearance = new Appearance()); }
            set { cellAppearance = value; Changed(); }
        }

        public Appearance CellButtonAppearance
        {
            get { return cellButtonAppearance ?? (cellButtonAppearance = new Appearance()); }
            set { cellButtonAppearance = value; }
        }

        internal Appearance CellAppearanceIfSet { get { return cellAppearance; } }

        public RowLayoutColumnInfo RowLayoutColumnInfo { get { return rowLayoutColumnInfo; } }

        private void Changed()
        {
            Band.Layout.Changed();
        }

        internal int CompareCells(UltraGridCell x, UltraGridCell y)
        {
            if (SortComparer != null)
                return SortComparer.Compare(x, y);
            return CompareValues(x.Value, y.Value);
        }

        /// <summary>Empty values first, then values of the same comparable type, then by text.</summary>
        internal static int CompareValues(object x, object y)
        {
            bool xEmpty = x == null || x is DBNull;
            bool yEmpty = y == null || y is DBNull;
            if (xEmpty || yEmpty)
                return xEmpty == yEmpty ? 0 : (xEmpty ? -1 : 1);
            if (x.GetType() == y.GetType() && x is IComparable comparable)
                return comparable.CompareTo(y);
            try
            {
                if (x is IComparable convertible && x is IConvertible && y is IConvertible)
                    return convertible.CompareTo(Convert.ChangeType(y, x.GetType()));
            }
            catch (Exception)
            {
                // Not convertible: compared as text below.
            }
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }
    }

    public class ColumnHeader
    {
        private readonly UltraGridColumn column;
        private string caption;
        private int visiblePosition;
        private Appearance appearance;

        internal ColumnHeader(UltraGridColumn column)
        {
            this.column = column;
            this.visiblePosition = column.Index;
        }

        public UltraGridColumn Column { get { return column; } }

        public string Caption
        {
            get { return caption ?? column.Property.DisplayName; }
            set { caption = value; column.Band.Layout.Changed(); }
        }

        public int VisiblePosition
        {
            get { return visiblePosition; }
            set { visiblePosition = value; column.Band.Layout.Changed(); }
        }

        /// <summary>Kept as data: the displayed grid scrolls all columns.</summary>
        public bool Fixed { get; set; }

        public object Tag { get; set; }

        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; }
        }
    }

    /// <summary>Where a column sits in a row layout: kept as data, the displayed grid shows one line per row.</summary>
    public class RowLayoutColumnInfo
    {
        public int OriginX { get; set; }
        public int OriginY { get; set; }
        public int SpanX { get; set; }
        public int SpanY { get; set; }
        public double WeightX { get; set; }
        public Size MinimumCellSize { get; set; }
        public Size PreferredCellSize { get; set; }
    }
}
