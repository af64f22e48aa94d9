// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the enumerations of Infragistics.Win.Layout with the values the program uses.

namespace Infragistics.Win.Layout
{
    public enum DefaultableFlowLayoutAlignment
    {
        Default,
        Center,
        Far,
        Near
    }

    public enum GridBagLayoutAllowMoving
    {
        None
    }

    public enum GridBagLayoutAllowSpanSizing
    {
        None
    }

}
