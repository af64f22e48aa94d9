// Stand-in for Microsoft.WindowsAPICodePack.Shell.Interop, written from the callers in GigaTouch.
// The program imports this namespace (ReviewPanel/frmReview.TransferProgress.cs) but uses none
// of its types, so the namespace only has to exist.

namespace Microsoft.WindowsAPICodePack.Shell.Interop
{
    internal static class NamespaceDoc
    {
    }
}
