// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the enumerations of Infragistics.Win with the values the program uses.

namespace Infragistics.Win
{
    /// <summary>
    /// Each enumeration declares only the members the program uses, numbered by their order here,
    /// so a cast to or from int gives this stub's numbers. A name not declared here makes
    /// Enum.Parse in the AsString setters throw ArgumentException.
    /// </summary>
    public enum Alpha
    {
        Default,
        Transparent,
        UseAlphaLevel
    }

    public enum AutoSuggestFilterMode
    {
        Contains
    }

    public enum ButtonDisplayStyle
    {
        Always
    }

    public enum DefaultableBoolean
    {
        Default,
        True,
        False
    }

    public enum DropDownListAlignment
    {
        Left
    }

    public enum DropDownStyle
    {
        DropDown,
        DropDownList
    }

    public enum EditCheckStyle
    {
        Button,
        CheckBox,
        CheckBoxOnSymbolOff,
        RadioButton,
        Switch,
        ToggleButton
    }

    public enum EditorWithComboValueSource
    {
        CheckedItems
    }

    public enum EmbeddableElementDisplayStyle
    {
        Card,
        Flat,
        FlatBorder,
        FlatBorderless,
        MaterialSimple,
        Office2007,
        Office2010,
        Office2013,
        OfficeXPToolbar,
        ScenicRibbon,
        Standard,
        StandardAllState,
        System,
        ThreeDWithFocus,
        VisualStudio2005,
        WindowsVista
    }

    public enum GradientAlignment
    {
        Default,
        Element,
        Row
    }

    public enum GradientStyle
    {
        Default,
        BackwardDiagonal,
        Elevator,
        Elliptical,
        ForwardDiagonal,
        GlassBottom,
        GlassBottom37,
        GlassLeft37Bright,
        GlassRight37,
        GlassTop20,
        GlassTop37,
        Horizontal,
        HorizontalBump,
        HorizontalWithGlassLeft50,
        Vertical,
        VerticalBump,
        VerticalFlatCenter,
        VerticalReflected,
        VerticalWithGlassBottom50,
        VerticalWithGlassTop50,
        WildDiagonalLight
    }

    public enum HAlign
    {
        Default,
        Center,
        Left,
        Right
    }

    public enum HeaderStyle
    {
        Standard,
        WindowsVista,
        WindowsXPCommand,
        XPThemed
    }

    public enum ImageBackgroundStyle
    {
        Stretched,
        Tiled
    }

    public enum ItemCheckArea
    {
        Item
    }

    public enum ScaleImage
    {
        Always,
        Never,
        OnlyWhenNeeded
    }

    public enum ShowInkButton
    {
        Auto,
        Never,
        WhenInkAvailable
    }

    public enum TextPlacement
    {
        NearItem
    }

    public enum TextTrimming
    {
        Default,
        EllipsisCharacter,
        Word
    }

    public enum ToolTipImage
    {
        Default,
        Error,
        Info,
        Warning
    }

    public enum UIElementBorderStyle
    {
        None,
        _3D,
        Default,
        Dashed,
        Dotted,
        Etched,
        Inset,
        InsetSoft,
        Raised,
        RaisedSoft,
        Rounded1,
        Rounded1Etched,
        Rounded2,
        Rounded3Left,
        Rounded4,
        RoundedRaised,
        Solid,
        SolidAll,
        TwoColor,
        WindowsVista
    }

    public enum UIElementButtonStyle
    {
        Borderless,
        Button3D,
        ButtonIsArrow,
        ButtonSoft,
        Flat,
        FlatBorderless,
        Office2007CommandButton,
        Office2010Button,
        Office2013Button,
        PopupBorderless,
        TrianglePainter,
        VisualStudio2005ToolbarControl,
        Web3D,
        WindowsVista,
        WindowsVistaButton
    }

    public enum UIElementInputType
    {
        Mouse,
        MouseClick
    }

    public enum VAlign
    {
        Default,
        Bottom,
        Middle,
        Top
    }

    public enum ValueListDisplayStyle
    {
        DisplayTextAndPicture
    }

}
