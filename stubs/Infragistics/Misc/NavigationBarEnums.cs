// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the enumerations of Infragistics.Win.Misc.UltraWinNavigationBar with the values the program uses.

namespace Infragistics.Win.Misc.UltraWinNavigationBar
{
    public enum UltraNavigationBarEventIds
    {
        SelectedLocationChanged
    }

}
