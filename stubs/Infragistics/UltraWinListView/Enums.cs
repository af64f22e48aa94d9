// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the enumerations of Infragistics.Win.UltraWinListView with the values the program uses.

namespace Infragistics.Win.UltraWinListView
{
    public enum AutoFitColumns
    {
        FitExtentWidth,
        ResizeAllColumns
    }

    [System.Flags]
    public enum ColumnAutoSizeMode
    {
        None = 0,
        Header = 1,
        ColumnHeader = 1,
        VisibleItems = 2,
        AllItems = 4
    }

    public enum LassoSelectMode
    {
        None,
        LeaveManualItemsSelected
    }

    public enum SelectionType
    {
        Default,
        Extended,
        Single
    }

    public enum Sorting
    {
        None,
        Ascending,
        Descending
    }

    public enum UltraListViewStyle
    {
        Details,
        Icons,
        List,
        SmallIcons,
        Thumbnails,
        Tiles
    }

}
