// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the enumerations of Infragistics.Win.UltraWinTree with the values the program uses.

namespace Infragistics.Win.UltraWinTree
{
    public enum CellClickAction
    {
        SelectNodeOnly
    }

    public enum NodeConnectorStyle
    {
        Dotted
    }

    public enum ScrollBounds
    {
        ScrollToFill
    }

    public enum SelectType
    {
        Single
    }

    public enum SelectionBehavior
    {
        PathFromRoot
    }

    public enum ShowExpansionIndicator
    {
        CheckOnExpand
    }

    public enum TreeEventIds
    {
        BeforeSelect
    }

    public enum UltraTreeDisplayStyle
    {
        WindowsVista
    }

}
