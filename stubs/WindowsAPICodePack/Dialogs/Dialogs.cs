// Stand-in for Microsoft.WindowsAPICodePack.Dialogs, written from the callers in GigaTouch.
// The program imports this namespace in several files but uses none of its types (its file
// pickers are the WinForms dialogs), so the namespace only has to exist.

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    internal static class NamespaceDoc
    {
    }
}
