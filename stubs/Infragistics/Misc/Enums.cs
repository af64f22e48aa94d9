// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the enumerations of Infragistics.Win.Misc with the values the program uses.

namespace Infragistics.Win.Misc
{
    public enum CollapseUIType
    {
        None
    }

    public enum GroupBoxBorderStyle
    {
        Compact,
        HeaderSolid,
        RaisedSoft
    }

    public enum GroupBoxCaptionAlignment
    {
        Justified,
        Near
    }

}
