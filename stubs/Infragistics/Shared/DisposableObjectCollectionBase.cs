// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the base of the suite's collections (the grid's rows collection is read through it).

namespace Infragistics.Shared
{
    public abstract class DisposableObjectCollectionBase
    {
        public abstract int Count { get; }
    }
}
