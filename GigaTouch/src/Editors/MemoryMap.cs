using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GigaTouch.Editors
{
    /// <summary>
    /// Pie of a memory area (SD card or flash) as the editors show it in their memory group: one
    /// slice per item in the item's color, the free row included, and beside it a legend with
    /// each item's size and share. The title names the area and its total.
    /// </summary>
    public class MemoryMap : UserControl
    {
        private const int legendRowHeight = 18;
        private const int legendSwatchSize = 12;
        private const int innerMargin = 6;

        /// <summary>
        /// Null until Init; the map then draws only its background.
        /// </summary>
        private MemoryArea memoryArea = null;

        /// <summary>
        /// Total of the shown area in bytes, 0 before Init. New items are built against it, so
        /// their share is taken on the whole area.
        /// </summary>
        public long TotalSize
        {
            get { return memoryArea != null ? memoryArea.TotalValue : 0; }
        }

        public MemoryMap()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            this.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Shows pArea. The area is kept, not copied, so later edits through EditItem change the
        /// caller's area too.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(MemoryArea pArea)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                memoryArea = pArea;
                this.Invalidate();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Changes the size of the item with pItem's label and the free row with it, as
        /// MemoryArea.EditItem does. A map never initialized has no area and changes nothing.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditItem(MemoryItem pItem)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (memoryArea != null)
                {
                    retCode = memoryArea.EditItem(pItem);
                    this.Invalidate();
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            try
            {
                if (memoryArea != null && memoryArea.Items != null)
                {
                    DrawArea(e.Graphics);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// The pie takes the left part, as high as the space under the title allows; the legend
        /// the rest. Slices start at the top and run clockwise in item order. An item of 0 bytes,
        /// or a negative free row (items above the total), gets no slice but keeps its legend row.
        /// </summary>
        private void DrawArea(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;

            string title = memoryArea.Label + " (" + SizeString(memoryArea.TotalValue) + ")";
            SizeF titleSize = g.MeasureString(title, this.Font);

            using (Brush textBrush = new SolidBrush(this.ForeColor))
            {
                g.DrawString(title, this.Font, textBrush, innerMargin, innerMargin);

                int top = innerMargin * 2 + (int)Math.Ceiling(titleSize.Height);
                int pieSize = Math.Min(this.ClientSize.Height - top - innerMargin, this.ClientSize.Width / 2 - innerMargin * 2);

                long sum = 0;
                foreach (MemoryItem item in memoryArea.Items)
                {
                    if (item.BaseValue > 0) sum += item.BaseValue;
                }

                if (pieSize > 0 && sum > 0)
                {
                    Rectangle pieRect = new Rectangle(innerMargin, top, pieSize, pieSize);
                    float startAngle = -90f;

                    foreach (MemoryItem item in memoryArea.Items)
                    {
                        if (item.BaseValue <= 0) continue;

                        float sweep = (float)(360.0 * item.BaseValue / sum);
                        using (Brush sliceBrush = new SolidBrush(item.Color))
                        {
                            g.FillPie(sliceBrush, pieRect, startAngle, sweep);
                        }
                        g.DrawPie(Pens.Gray, pieRect, startAngle, sweep);
                        startAngle += sweep;
                    }
                }

                int legendLeft = innerMargin * 3 + Math.Max(pieSize, 0);
                int y = top;

                foreach (MemoryItem item in memoryArea.Items)
                {
                    Rectangle swatch = new Rectangle(legendLeft, y + (legendRowHeight - legendSwatchSize) / 2, legendSwatchSize, legendSwatchSize);
                    using (Brush swatchBrush = new SolidBrush(item.Color))
                    {
                        g.FillRectangle(swatchBrush, swatch);
                    }
                    g.DrawRectangle(Pens.Gray, swatch);

                    string line = string.Format("{0}: {1:0.##} {2} ({3}%)", item.Label, item.Absolute, item.AbsoluteUm, item.Percentage);
                    g.DrawString(line, this.Font, textBrush, legendLeft + legendSwatchSize + innerMargin, y + 1);

                    y += legendRowHeight;
                }
            }
        }

        /// <summary>
        /// Bytes in the unit MemoryItem uses: 1536 gives "1.5 KB".
        /// </summary>
        private static string SizeString(long pBytes)
        {
            MemoryItem sized = new MemoryItem("", pBytes, 0);

            return string.Format("{0:0.##} {1}", sized.Absolute, sized.AbsoluteUm);
        }
    }
}
