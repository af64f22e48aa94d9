namespace GigaTouch
{
    using System.Windows.Forms;

    /// <summary>
    /// Allows to easily personalize separator in the SYRATO context menu, since separator cannot have colors.
    /// </summary>
    public class CustomContextSeparator : ToolStripSeparator
    {
        /// <summary>
        /// Initializes the new separator
        /// </summary> 
        public CustomContextSeparator()
        {
            
        }
    }
}
