/*
 * Attaches a mask image and a mask visibility to any DependencyObject. Each is read and written
 * through a static accessor pair that calls GetValue or SetValue with the registered key.
 */
using System.Windows;
using System.Windows.Media;


namespace GigaTouch.Editors.ScreenPreviewer
{
    public class MaskProperties
    {
        /// <summary>
        /// Registered with a string literal rather than nameof, so renaming this field leaves the
        /// registered name unchanged. XAML finds the property through GetMaskSource and
        /// SetMaskSource, whose suffix must match that string.
        /// </summary>
        public static readonly DependencyProperty MaskSource = DependencyProperty.RegisterAttached("MaskSource", typeof(ImageSource), typeof(MaskProperties), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// No metadata is given, so an unset value reads as Visibility.Visible, the enum's zero
        /// value.
        /// </summary>
        public static readonly DependencyProperty MaskVisibility = DependencyProperty.RegisterAttached(nameof(MaskVisibility), typeof(Visibility), typeof(MaskProperties));


        /*************************************************************
         * 
         *   GET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static ImageSource GetMaskSource(DependencyObject obj) { return (ImageSource)obj.GetValue(MaskSource); }
        public static Visibility GetMaskVisibility(DependencyObject obj)  { return (Visibility)obj.GetValue(MaskVisibility); }



        /*************************************************************
         * 
         *   SET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static void SetMaskSource(DependencyObject obj, ImageSource value) { obj.SetValue(MaskSource, value); }
        public static void SetMaskVisibility(DependencyObject obj, Visibility value) { obj.SetValue(MaskVisibility, value); }
    }
}
