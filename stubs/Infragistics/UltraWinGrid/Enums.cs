// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid), written from this program's
// callers: the grid enumerations with the values the program uses. A first value named Default (or
// the grid's own default) stands for "not set", so band and layout settings apply.

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// These enumerations declare only the members this program uses, so a member's numeric value
    /// need not match the Infragistics one. For example, FilterComparisionOperator has only
    /// GreaterThan here, while the Infragistics enumeration also has Equals and LessThan among
    /// others.
    /// </summary>
    public enum Activation
    {
        AllowEdit,
        ActivateOnly,
        NoEdit,
        Disabled
    }

    public enum CellClickAction
    {
        Default,
        Edit,
        EditAndSelectText,
        CellSelect,
        RowSelect
    }

    public enum SelectType
    {
        Default,
        Single
    }

    public enum ColumnStyle
    {
        Default,
        Button,
        CheckBox,
        DateTime,
        DoubleNonNegative,
        DoubleNonNegativeWithSpin,
        DoublePositive,
        DropDown,
        DropDownList,
        Image,
        IntegerNonNegativeWithSpin,
        TriStateCheckBox
    }

    public enum ViewStyleBand
    {
        Standard,
        Horizontal,
        OutlookGroupBy,
        Vertical
    }

    public enum ScrollStyle
    {
        Immediate
    }

    public enum HeaderClickAction
    {
        Default,
        Select,
        SortMulti,
        SortSingle
    }

    public enum ScrollBounds
    {
        ScrollToLastItem,
        ScrollToFill
    }

    public enum UltraComboStyle
    {
        DropDown,
        DropDownList
    }

    public enum RowLayoutSizing
    {
        None,
        Horizontal
    }

    public enum TipStyle
    {
        Show,
        Hide
    }

    public enum ViewStyle
    {
        MultiBand,
        SingleBand
    }

    public enum AllowColSwapping
    {
        NotAllowed
    }

    public enum EditAreaDisplayStyle
    {
        DisplayTextAndPicture,
        EditorOnly,
        ItemDisplayText,
        TextOnly,
        Underline
    }

    public enum RowSizing
    {
        AutoFixed,
        AutoFree,
        Fixed
    }

    public enum ShowExpansionIndicator
    {
        Default,
        CheckOnExpand,
        Never
    }

    public enum AutoFitStyle
    {
        None,
        ExtendLastColumn,
        ResizeAllColumns
    }

    public enum AllowColMoving
    {
        NotAllowed
    }

    public enum AllowColSizing
    {
        Free,
        None,
        Synchronized
    }

    public enum AllowGroupMoving
    {
        NotAllowed
    }

    public enum AllowGroupSwapping
    {
        NotAllowed
    }

    public enum AllowMultiCellOperation
    {
        None
    }

    public enum AllowRowSummaries
    {
        False,
        True
    }

    public enum AutoResizeColumnWidthOptions
    {
        Default,
        None
    }

    public enum ButtonDisplayStyle
    {
        Always
    }

    public enum FilterClearButtonLocation
    {
        Cell,
        Hidden,
        Row,
        RowAndCell
    }

    public enum SpecialRowSeparator
    {
        FilterRow,
        RowSelectorsAndBorders,
        TemplateAddRow
    }

    public enum AllowCardPrinting
    {
        Never
    }

    public enum AllowAddNew
    {
        No
    }

    public enum RowConnectorStyle
    {
        None,
        Solid
    }

    public enum RowSizingArea
    {
        CellsOnly,
        EntireRow
    }

    public enum CellDisplayStyle
    {
        FullEditorDisplay,
        PlainText
    }

    public enum UltraComboAction
    {
        CloseDropDown
    }

    public enum UltraGridAction
    {
        EnterEditMode
    }

    public enum GroupByRowExpansionStyle
    {
        ExpansionIndicator
    }

    public enum HeaderPlacement
    {
        OncePerGroupedRowIsland
    }

    public enum RowLayoutStyle
    {
        None,
        GroupLayout
    }

    public enum FilterComparisionOperator
    {
        GreaterThan
    }
}
