// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// namespaces the program's files import (using lines) without using any of their types.
// A namespace exists for the compiler only through a public type, hence these empty markers;
// dropping those using lines from the program's files would make them unneeded.

namespace Infragistics.Win.UltraWinChart
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.Win.UltraWinChart.FormatElements
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.Win.UltraWinTabControl
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.Win.UltraWinTabbedMdi
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.Win.UltraWinForm
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.Win.UltraWinDataSource
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.Win.UltraWinEditors.StateEditor
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.Win.UltraWinTree.Serialization
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.Win.Printing
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.Win.FormattedLinkLabel
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.UltraChart.Basic.Chart
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.UltraChart.Core.Primitives
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.UltraChart.Data
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.UltraChart.Data.Series
{
    public static class NamespaceMarker
    {
    }
}

namespace Infragistics.Excel
{
    public static class NamespaceMarker
    {
    }
}
