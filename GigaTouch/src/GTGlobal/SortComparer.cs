using System;
using System.Collections;
using System.Globalization;

using Infragistics.Win.UltraWinGrid;

namespace GigaTouch.GTGlobal
{
    /// <summary>
    /// Sort comparer of a grid column holding ids: numbers are compared by value (2 before 10),
    /// other values by their text. Empty cells (null, DBNull or blank text) go before every value
    /// when EmptyFirst is set, after them otherwise.
    /// </summary>
    public class SortComparer : IComparer
    {
        private bool emptyFirst = true;

        public bool EmptyFirst
        {
            get { return emptyFirst; }
            set { emptyFirst = value; }
        }

        /// <summary>
        /// x and y are the grid's UltraGridCell objects; plain values are compared as they are.
        /// </summary>
        public int Compare(object x, object y)
        {
            object xValue = x is UltraGridCell ? ((UltraGridCell)x).Value : x;
            object yValue = y is UltraGridCell ? ((UltraGridCell)y).Value : y;

            bool xEmpty = IsEmpty(xValue);
            bool yEmpty = IsEmpty(yValue);

            if (xEmpty || yEmpty)
            {
                if (xEmpty && yEmpty) return 0;
                return (xEmpty ^ emptyFirst) ? 1 : -1;
            }

            decimal xNumber;
            decimal yNumber;

            if (decimal.TryParse(Convert.ToString(xValue, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out xNumber) &&
                decimal.TryParse(Convert.ToString(yValue, CultureInfo.InvariantCulture), NumberStyles.Any, CultureInfo.InvariantCulture, out yNumber))
            {
                return xNumber.CompareTo(yNumber);
            }

            return string.Compare(xValue.ToString(), yValue.ToString(), StringComparison.CurrentCulture);
        }

        private static bool IsEmpty(object pValue)
        {
            return pValue == null || pValue == DBNull.Value || pValue.ToString().Trim() == "";
        }
    }
}
