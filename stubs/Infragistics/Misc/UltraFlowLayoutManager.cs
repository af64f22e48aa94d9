// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// a component that lays the children of its container out in a flow.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Layout;

namespace Infragistics.Win.Misc
{
    /// <summary>Space kept free at each edge of the container.</summary>
    public class LayoutMargins
    {
        private int left, top, right, bottom;

        internal event EventHandler Changed;

        public int Left { get { return left; } set { left = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public int Top { get { return top; } set { top = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public int Right { get { return right; } set { right = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public int Bottom { get { return bottom; } set { bottom = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    public class UltraFlowLayoutManager : Component, ISupportInitialize
    {
        private Control containerControl;
        private bool initializing;
        private readonly LayoutMargins margins = new LayoutMargins();
        private DefaultableFlowLayoutAlignment horizontalAlignment = DefaultableFlowLayoutAlignment.Near;
        private DefaultableFlowLayoutAlignment verticalAlignment = DefaultableFlowLayoutAlignment.Near;
        private int horizontalGap = 5;
        private int verticalGap = 5;
        private Orientation orientation = Orientation.Horizontal;
        private bool wrapItems = true;

        public UltraFlowLayoutManager()
        {
            margins.Changed += (s, e) => PerformLayout();
        }

        public UltraFlowLayoutManager(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        /// <summary>The control whose children are laid out.</summary>
        public Control ContainerControl
        {
            get { return containerControl; }
            set
            {
                if (containerControl != null)
                {
                    containerControl.Layout -= ContainerControl_Layout;
                }
                containerControl = value;
                if (containerControl != null)
                {
                    containerControl.Layout += ContainerControl_Layout;
                }
                PerformLayout();
            }
        }

        public LayoutMargins Margins { get { return margins; } }

        public DefaultableFlowLayoutAlignment HorizontalAlignment { get { return horizontalAlignment; } set { horizontalAlignment = value; PerformLayout(); } }
        public DefaultableFlowLayoutAlignment VerticalAlignment { get { return verticalAlignment; } set { verticalAlignment = value; PerformLayout(); } }
        public int HorizontalGap { get { return horizontalGap; } set { horizontalGap = value; PerformLayout(); } }
        public int VerticalGap { get { return verticalGap; } set { verticalGap = value; PerformLayout(); } }
        public Orientation Orientation { get { return orientation; } set { orientation = value; PerformLayout(); } }
        public bool WrapItems { get { return wrapItems; } set { wrapItems = value; PerformLayout(); } }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            PerformLayout();
        }

        private void ContainerControl_Layout(object sender, LayoutEventArgs e)
        {
            PerformLayout();
        }

        private bool layingOut;

        /// <summary>Places the visible children in lines (rows when horizontal, columns when vertical).</summary>
        public void PerformLayout()
        {
            if (initializing || layingOut || containerControl == null)
                return;

            layingOut = true;
            try
            {
                Rectangle area = containerControl.DisplayRectangle;
                area = new Rectangle(area.Left + margins.Left, area.Top + margins.Top,
                    Math.Max(0, area.Width - margins.Left - margins.Right),
                    Math.Max(0, area.Height - margins.Top - margins.Bottom));

                bool horizontal = orientation == Orientation.Horizontal;
                int along = horizontal ? area.Width : area.Height;
                int mainGap = horizontal ? horizontalGap : verticalGap;
                int crossGap = horizontal ? verticalGap : horizontalGap;

                // Children in z-order reversed, the order they were added in.
                List<Control> children = new List<Control>();
                for (int i = containerControl.Controls.Count - 1; i >= 0; i--)
                {
                    Control child = containerControl.Controls[i];
                    if (child.Visible && child.Dock == DockStyle.None)
                        children.Add(child);
                }

                // Split into lines.
                List<List<Control>> lines = new List<List<Control>>();
                List<Control> line = new List<Control>();
                int used = 0;
                foreach (Control child in children)
                {
                    int extent = horizontal ? child.Width : child.Height;
                    if (wrapItems && line.Count > 0 && used + mainGap + extent > along)
                    {
                        lines.Add(line);
                        line = new List<Control>();
                        used = 0;
                    }
                    used += (line.Count > 0 ? mainGap : 0) + extent;
                    line.Add(child);
                }
                if (line.Count > 0)
                    lines.Add(line);

                int totalCross = 0;
                foreach (List<Control> l in lines)
                    totalCross += LineCross(l, horizontal);
                totalCross += Math.Max(0, lines.Count - 1) * crossGap;

                int crossSpace = horizontal ? area.Height : area.Width;
                int cross = (horizontal ? area.Top : area.Left) + Offset(horizontal ? verticalAlignment : horizontalAlignment, crossSpace, totalCross);

                foreach (List<Control> l in lines)
                {
                    int lineMain = 0;
                    foreach (Control c in l)
                        lineMain += horizontal ? c.Width : c.Height;
                    lineMain += (l.Count - 1) * mainGap;

                    int main = (horizontal ? area.Left : area.Top) + Offset(horizontal ? horizontalAlignment : verticalAlignment, along, lineMain);
                    foreach (Control c in l)
                    {
                        c.Location = horizontal ? new Point(main, cross) : new Point(cross, main);
                        main += (horizontal ? c.Width : c.Height) + mainGap;
                    }
                    cross += LineCross(l, horizontal) + crossGap;
                }
            }
            finally
            {
                layingOut = false;
            }
        }

        private static int LineCross(List<Control> line, bool horizontal)
        {
            int max = 0;
            foreach (Control c in line)
                max = Math.Max(max, horizontal ? c.Height : c.Width);
            return max;
        }

        private static int Offset(DefaultableFlowLayoutAlignment alignment, int space, int used)
        {
            switch (alignment)
            {
                case DefaultableFlowLayoutAlignment.Center:
                    return Math.Max(0, (space - used) / 2);
                case DefaultableFlowLayoutAlignment.Far:
                    return Math.Max(0, space - used);
                default:
                    return 0;
            }
        }
    }
}
