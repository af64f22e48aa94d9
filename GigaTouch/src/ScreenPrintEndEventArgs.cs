namespace GigaTouch
{
    using System;

    /// <summary>
    /// EventArgs class for the screen print event
    /// </summary>
    public class ScreenPrintEndEventArgs : EventArgs
    {
        /// <summary>
        /// Set once by the constructor and exposed read-only. There is no range check, so zero or
        /// negative counts pass through.
        /// </summary>
        private int totalPages;

        /// <summary>
        /// Initializes a new object of the class
        /// </summary>
        /// <param name="pPages">The total pages</param>
        public ScreenPrintEndEventArgs(int pPages)
        {
            totalPages = pPages;
        }

        /// <summary>
        /// The total pages
        /// </summary>
        public int TotalPages
        {
            get
            {
                return totalPages;
            }
        }

    }
}
