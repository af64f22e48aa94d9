using System.Windows;

namespace GigaTouch.Editors.ScreenPreviewer
{
    /// <summary>
    /// Mouse position read from the system cursor. WPF's Mouse.GetPosition can report a stale
    /// position while a drag or a popup holds the mouse, so the editors read the cursor itself.
    /// </summary>
    public static class MouseUtilities
    {
        /// <summary>
        /// Position of the cursor relative to pScreenOrigin, a point in screen coordinates: the
        /// cursor's screen position minus the origin. With the cursor at (500, 300) and an origin of
        /// (450, 200), it gives (50, 100).
        /// </summary>
        public static Point CorrectGetPosition(Point pScreenOrigin)
        {
            System.Drawing.Point cursor = System.Windows.Forms.Cursor.Position;

            return new Point(cursor.X - pScreenOrigin.X, cursor.Y - pScreenOrigin.Y);
        }
    }
}
