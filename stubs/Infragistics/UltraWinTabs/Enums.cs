// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the enumerations of Infragistics.Win.UltraWinTabs with the values the program uses.

namespace Infragistics.Win.UltraWinTabs
{
    public enum TabStyle
    {
        VisualStudio2005Dock
    }

}
