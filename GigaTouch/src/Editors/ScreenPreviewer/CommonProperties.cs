using System.Windows;

namespace GigaTouch.Editors.ScreenPreviewer
{

    /// <summary>
    /// Attached Visibility property kept per object. It is registered under the name
    /// ObjectSelected, while code reads and writes it through GetSelected and SetSelected.
    /// </summary>
    public class CommonProperties
    {
        // Using a DependencyProperty as the backing store for Selected.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty Selected =
            DependencyProperty.RegisterAttached("ObjectSelected", typeof(Visibility), typeof(CommonProperties));

        public static Visibility GetSelected(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(Selected);
        }

        public static void SetSelected(DependencyObject obj, Visibility value)
        {
            obj.SetValue(Selected, value);
        }
    }
}
