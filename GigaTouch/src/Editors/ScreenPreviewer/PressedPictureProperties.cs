/*
 * Mirrors the picture settings for a pressed state under separate keys. The same DependencyObject
 * can therefore hold its normal picture values and its pressed ones side by side without either
 * overwriting the other. Each property is kept in the target's property store and read or written
 * through a static Get/Set pair. All names are registered from string literals that equal the
 * field names.
 */
using System.Windows;
using System.Windows.Media;


namespace GigaTouch.Editors.ScreenPreviewer
{
    public class PressedPictureProperties
    {
        /// <summary>
        /// Registered with a literal string, so renaming the field does not rename the property.
        /// XAML resolves it through GetPressedImageSource and SetPressedImageSource, whose suffix
        /// must match that string. Defaults to null.
        /// </summary>
        public static readonly DependencyProperty PressedImageSource = DependencyProperty.RegisterAttached("PressedImageSource", typeof(ImageSource), typeof(PressedPictureProperties), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// When unset, this reads as Stretch.None, the enum's zero value.
        /// </summary>
        public static readonly DependencyProperty PressedStretchMode = DependencyProperty.RegisterAttached("PressedStretchMode", typeof(Stretch), typeof(PressedPictureProperties));

        /// <summary>
        /// PressedImageLeft, PressedImageTop, PressedImageWidth and PressedImageHeight each read
        /// 0.0 until set. They accept any double, including negatives.
        /// </summary>
        public static readonly DependencyProperty PressedImageLeft = DependencyProperty.RegisterAttached("PressedImageLeft", typeof(double), typeof(PressedPictureProperties));
        
        public static readonly DependencyProperty PressedImageTop = DependencyProperty.RegisterAttached("PressedImageTop", typeof(double), typeof(PressedPictureProperties));
        
        public static readonly DependencyProperty PressedImageWidth = DependencyProperty.RegisterAttached("PressedImageWidth", typeof(double), typeof(PressedPictureProperties));
        
        public static readonly DependencyProperty PressedImageHeight = DependencyProperty.RegisterAttached("PressedImageHeight", typeof(double), typeof(PressedPictureProperties));

        /// <summary>
        /// Has no metadata, so it reads null until a ScaleTransform is set.
        /// </summary>
        public static readonly DependencyProperty PressedImageTransform = DependencyProperty.RegisterAttached("PressedImageTransform", typeof(ScaleTransform), typeof(PressedPictureProperties));        

        /// <summary>
        /// Reads false until set. Writing the same value again raises no property change, while
        /// flipping it between true and false does.
        /// </summary>
        public static readonly DependencyProperty PressedImageRefreshTrigger = DependencyProperty.RegisterAttached("PressedImageRefreshTrigger", typeof(bool), typeof(PressedPictureProperties));

        





        
        /*************************************************************
         * 
         *   GET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static ImageSource GetPressedImageSource(DependencyObject obj)                     { return (ImageSource)obj.GetValue(PressedImageSource); }
        /// <summary>
        /// Getters unbox the stored object to the registered type. SetValue rejects mismatched
        /// types, so the casts match whatever was stored.
        /// </summary>
        public static Stretch GetPressedStretchMode(DependencyObject obj)                         { return (Stretch)obj.GetValue(PressedStretchMode); }
        public static double GetPressedImageLeft(DependencyObject obj)                            { return (double)obj.GetValue(PressedImageLeft); }
        public static double GetPressedImageTop(DependencyObject obj)                             { return (double)obj.GetValue(PressedImageTop); }
        public static double GetPressedImageWidth(DependencyObject obj)                           { return (double)obj.GetValue(PressedImageWidth); }
        public static double GetPressedImageHeight(DependencyObject obj)                          { return (double)obj.GetValue(PressedImageHeight); }
        public static ScaleTransform GetPressedImageTransform(DependencyObject obj)               { return (ScaleTransform)obj.GetValue(PressedImageTransform); }
        
        /// <summary>
        /// Unboxes to bool, so an unset property returns false rather than null.
        /// </summary>
        public static bool GetPressedImageRefreshTrigger(DependencyObject obj)                    { return (bool)obj.GetValue(PressedImageRefreshTrigger); }
                                                                                                  
                                                                                                  



        /*************************************************************
         * 
         *   SET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static void SetPressedImageSource(DependencyObject obj, ImageSource value)         { obj.SetValue(PressedImageSource, value); }
        /// <summary>
        /// Setters store a local value on obj, which outranks style and default values. ClearValue,
        /// not these setters, returns a property to its default.
        /// </summary>
        public static void SetPressedStretchMode(DependencyObject obj, Stretch value)             { obj.SetValue(PressedStretchMode, value); }
        public static void SetPressedImageLeft(DependencyObject obj, double value)                { obj.SetValue(PressedImageLeft, value); }
        public static void SetPressedImageTop(DependencyObject obj, double value)                 { obj.SetValue(PressedImageTop, value); }
        public static void SetPressedImageWidth(DependencyObject obj, double value)               { obj.SetValue(PressedImageWidth, value); }
        public static void SetPressedImageHeight(DependencyObject obj, double value)              { obj.SetValue(PressedImageHeight, value); }
        public static void SetPressedImageTransform(DependencyObject obj, ScaleTransform value)   { obj.SetValue(PressedImageTransform, value); }
        
        public static void SetPressedImageRefreshTrigger(DependencyObject obj, bool value)        { obj.SetValue(PressedImageRefreshTrigger, value); }
    }
}
