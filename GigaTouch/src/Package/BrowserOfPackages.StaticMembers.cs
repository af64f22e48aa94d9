/*
 * Shared state for the package browser control, held at type level: four context-menu command
 * lists that start as null, four background bitmaps taken from the project resources, and delegate
 * types whose (sender, ReviewEventArgs) signature matches the review panel's export, import and
 * connection-settings requests.
 */
using System.Collections.Generic;
using System.Drawing;

namespace GigaTouch.Package
{
    internal partial class BrowserOfPackages : System.Windows.Forms.UserControl
    {
        #region BROWSER METHODS

        private static List<CustomContextItem> blankSpaceContextCommands = null;
        private static List<CustomContextItem> structureContextCommands = null;
        private static List<CustomContextItem> folderContextCommands = null;
        private static List<CustomContextItem> packageContextCommands = null;

        /// <summary>
        /// These static initializers run once per type, so every browser instance shares the same
        /// four Bitmap objects.
        /// </summary>
        private static Bitmap Background_Standard = Properties.Resources.MainBackground;
        private static Bitmap Background_Drop = Properties.Resources.DropBackground;
        private static Bitmap Background_NoDrop = Properties.Resources.NoDropBackground;
        private static Bitmap Background_CheckDrop = Properties.Resources.CheckBackground;

        private delegate void ReviewPanelManager_RequestReviewExportCallBack(object sender, GigaTouchEventArgs.ReviewEventArgs e);
        private delegate void ReviewPanelManager_RequestReviewImportCallBack(object sender, GigaTouchEventArgs.ReviewEventArgs e);
        private delegate void ReviewPanelManager_RequestShowConnectionSettingsCallBack(object sender, GigaTouchEventArgs.ReviewEventArgs e);

        #endregion
    }
}
