using System;
using System.Collections;

using Infragistics.Win.UltraWinListView;

namespace PopupScreen
{
    /// <summary>
    /// Sort comparer of a column of the explorer lists. The list hands it two items (name column)
    /// or two sub items (other columns); their values are compared by type: sizes as numbers, dates
    /// as dates, names and texts without case. An empty value (a folder's size) comes first.
    /// </summary>
    public class FileSystemSortComparer : IComparer
    {
        private UltraListViewColumnBase column;

        public FileSystemSortComparer(UltraListViewColumnBase pColumn)
        {
            column = pColumn;
        }

        public int Compare(object x, object y)
        {
            return CompareValues(ValueOf(x), ValueOf(y));
        }

        private object ValueOf(object pItemOrSubItem)
        {
            UltraListViewItem item = pItemOrSubItem as UltraListViewItem;
            if (item != null)
            {
                return column is UltraListViewMainColumn ? item.Text : item.SubItems[column.Key].Value;
            }

            UltraListViewSubItem subItem = pItemOrSubItem as UltraListViewSubItem;
            return subItem != null ? subItem.Value : pItemOrSubItem;
        }

        /// <summary>
        /// Values of the same comparable type (long, DateTime) by their order, others by text.
        /// </summary>
        internal static int CompareValues(object x, object y)
        {
            if (x == null || y == null)
            {
                return x == null ? (y == null ? 0 : -1) : 1;
            }

            if (x.GetType() == y.GetType() && !(x is string) && x is IComparable)
            {
                return ((IComparable)x).CompareTo(y);
            }

            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>
    /// Orders the groups of the explorer lists by the tag each group gets: the rank of a date or
    /// size bucket (0 "Today" before 1 "Yesterday"), or the group text for names, types and
    /// attributes.
    /// </summary>
    public class GroupByValueSortComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return FileSystemSortComparer.CompareValues(((UltraListViewGroup)x).Tag, ((UltraListViewGroup)y).Tag);
        }
    }
}
