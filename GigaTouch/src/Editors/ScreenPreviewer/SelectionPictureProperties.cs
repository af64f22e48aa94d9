/*
 * Attaches an image source and a stretch mode under the Selection names to any DependencyObject.
 * Each is read and written through a static accessor pair that forwards to GetValue or SetValue.
 */
using System.Windows;
using System.Windows.Media;


namespace GigaTouch.Editors.ScreenPreviewer
{
    public class SelectionPictureProperties
    {
        /// <summary>
        /// Registered from a literal string and defaults to null. XAML relies on the registered
        /// name, through GetSelectionImageSource and SetSelectionImageSource, not on the field
        /// name.
        /// </summary>
        public static readonly DependencyProperty SelectionImageSource = DependencyProperty.RegisterAttached("SelectionImageSource", typeof(ImageSource), typeof(SelectionPictureProperties), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// When unset, this reads as Stretch.None, the enum's zero value.
        /// </summary>
        public static readonly DependencyProperty SelectionStretchMode = DependencyProperty.RegisterAttached("SelectionStretchMode", typeof(Stretch), typeof(SelectionPictureProperties));


        /*************************************************************
         * 
         *   GET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static ImageSource GetSelectionImageSource(DependencyObject obj)                     { return (ImageSource)obj.GetValue(SelectionImageSource); }
        /// <summary>
        /// The cast to Stretch holds because SetValue accepts only Stretch values for this key.
        /// </summary>
        public static Stretch GetSelectionStretchMode(DependencyObject obj)                         { return (Stretch)obj.GetValue(SelectionStretchMode); }
                    


        /*************************************************************
         * 
         *   SET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static void SetSelectionImageSource(DependencyObject obj, ImageSource value)         { obj.SetValue(SelectionImageSource, value); }
        public static void SetSelectionStretchMode(DependencyObject obj, Stretch value)             { obj.SetValue(SelectionStretchMode, value); }
    }
}
