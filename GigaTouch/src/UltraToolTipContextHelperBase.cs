namespace GigaTouch
{
    using System;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinToolTip;

    /// <summary>
    /// Base of the tooltip helpers: follows the element under the mouse in a grid and, each time
    /// the mouse enters one, asks the derived class to prepare a tooltip for it. A prepared tooltip
    /// is given to the grid through the tooltip manager; otherwise the grid's tooltip is removed.
    /// </summary>
    public abstract class UltraToolTipContextHelperBase
    {
        private UltraGrid grid = null;
        private UltraToolTipManager toolTipManager = null;

        /// <summary>
        /// Initializes a new <see cref="UltraToolTipContextHelperBase"/>
        /// </summary>
        /// <param name="grid">The <see cref="UltraGrid"/></param>
        /// <param name="toolTipManager">The <see cref="UltraToolTipManager"/></param>
        protected UltraToolTipContextHelperBase(UltraGrid grid, UltraToolTipManager toolTipManager)
        {
            this.grid = grid;
            this.toolTipManager = toolTipManager;

            this.grid.MouseEnterElement += new UIElementEventHandler(Grid_MouseEnterElement);
            this.grid.MouseLeaveElement += new UIElementEventHandler(Grid_MouseLeaveElement);
        }

        /// <summary>
        /// Prepare a tooltip to be shown for the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="toolTipInfo">A tooltipinfo that may or may not have been initialized with some defaults</param>
        /// <returns>True if a tooltip was prepared, False otherwise.</returns>
        protected abstract bool PrepareToolTip(UIElement element, UltraToolTipInfo toolTipInfo);

        private void Grid_MouseEnterElement(object sender, UIElementEventArgs e)
        {
            UltraToolTipInfo toolTipInfo = new UltraToolTipInfo();

            if (e.Element != null && PrepareToolTip(e.Element, toolTipInfo))
                this.toolTipManager.SetUltraToolTip(this.grid, toolTipInfo);
            else
                this.toolTipManager.SetUltraToolTip(this.grid, null);
        }

        private void Grid_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            this.toolTipManager.SetUltraToolTip(this.grid, null);
        }
    }
}
