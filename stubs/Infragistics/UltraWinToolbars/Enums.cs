// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the enumerations of Infragistics.Win.UltraWinToolbars with the values the program uses.

namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition
    {
        Bottom,
        Left,
        Right,
        Top
    }

    public enum GrabHandleStyle
    {
        Solid3D
    }

    public enum MenuAnimationStyle
    {
        Custom
    }

    public enum RibbonToolSize
    {
        ImageOnly,
        Large,
        Small
    }

    public enum RuntimeCustomizationOptions
    {
        None
    }

    public enum ToolDisplayStyle
    {
        DropDownListOnly,
        ImageAndText,
        ImageOnlyOnRibbon,
        TextOnlyAlways
    }

    public enum ToolOrientation
    {
        Horizontal
    }

    public enum ToolbarStyle
    {
        Office2010
    }

    public enum VerticalDisplayStyle
    {
        ImageAboveText,
        ImageOnly,
        Inherit,
        TextOnly
    }

}
