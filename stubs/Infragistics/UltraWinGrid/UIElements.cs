// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid), written from this program's
// callers: the elements of the displayed grid the program finds under the mouse (rows and cells).
// They are made from what the grid shows at the moment they are asked for.

using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>The element of the whole grid; its rows and cells are made again on every look-up.</summary>
    internal class GridUIElement : UIElement
    {
        private readonly UltraGridLayout layout;

        internal GridUIElement(UltraGridLayout layout)
            : base(null, layout.Owner.Control, Rectangle.Empty, layout)
        {
            this.layout = layout;
        }

        public override UIElement ElementFromPoint(Point point, UIElementInputType inputType)
        {
            Rebuild();
            return base.ElementFromPoint(point, inputType);
        }

        internal void Rebuild()
        {
            ChildElements.Clear();
            Rect = layout.Owner.Control.ClientRectangle;
            layout.Owner.BuildElements(this);
        }
    }

    public class RowUIElement : UIElement
    {
        internal RowUIElement(UIElement parent, Rectangle rect, UltraGridRow row)
            : base(parent, null, rect, row)
        {
            this.Row = row;
        }

        public UltraGridRow Row { get; private set; }
    }

    public class CellUIElement : UIElement
    {
        internal CellUIElement(UIElement parent, Rectangle rect, UltraGridCell cell)
            : base(parent, null, rect, cell)
        {
            this.Cell = cell;
        }

        public UltraGridCell Cell { get; private set; }

        public UltraGridColumn Column { get { return Cell.Column; } }
    }
}
