// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the enumerations of Infragistics.Win.UltraWinExplorerBar with the values the program uses.

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum GroupStyle
    {
        SmallImages
    }

    public enum ItemDragStyle
    {
        None
    }

    public enum ItemHotTrackStyle
    {
        HighlightEntireItem
    }

    public enum ItemStyle
    {
        Label
    }

    public enum UltraExplorerBarStyle
    {
        VisualStudio2005Toolbox
    }

    public enum UltraExplorerBarViewStyle
    {
        VisualStudio2005
    }

}
