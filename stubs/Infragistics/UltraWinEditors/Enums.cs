// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the enumerations of Infragistics.Win.UltraWinEditors with the values the program uses.

namespace Infragistics.Win.UltraWinEditors
{
    public enum TrackBarViewStyle
    {
        Standard,
        Tickmarks
    }

    public enum TrackClickAction
    {
        LargeChange,
        SnapToThumb
    }

}
