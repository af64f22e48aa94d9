// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the enumerations of Infragistics.Win.UltraWinDock with the values the program uses.

namespace Infragistics.Win.UltraWinDock
{
    public enum CaptionStyle
    {
        Dynamic
    }

    public enum ChildPaneStyle
    {
        TabGroup
    }

    public enum DockedLocation
    {
        DockedRight,
        DockedTop,
        Floating
    }

    public enum DragIndicatorStyle
    {
        AeroPeek
    }

    public enum DragWindowStyle
    {
        TabPreview
    }

    public enum Location
    {
        Right
    }

    public enum WindowStyle
    {
        SlidingTab
    }

}
