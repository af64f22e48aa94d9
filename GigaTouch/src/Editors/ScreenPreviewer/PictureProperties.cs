/*
 * Attaches the settings for drawing a picture to any DependencyObject: an image source, a stretch
 * mode, a left/top/width/height box, a ScaleTransform and a boolean trigger. Every value is kept
 * in the target's property store. Each is moved in or out by a static accessor that forwards to
 * GetValue or SetValue with the matching key. Only the image source has explicit metadata; the
 * rest start at the default of their type.
 */
using System.Windows;
using System.Windows.Media;


namespace GigaTouch.Editors.ScreenPreviewer
{
    public class PictureProperties
    {
        /// <summary>
        /// Defaults to null, so a picture with no image set yields a null source.
        /// </summary>
        public static readonly DependencyProperty NormalImageSource = DependencyProperty.RegisterAttached(nameof(NormalImageSource), typeof(ImageSource), typeof(PictureProperties), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Without metadata, an unset stretch reads as Stretch.None, the enum's zero value.
        /// </summary>
        public static readonly DependencyProperty StretchMode = DependencyProperty.RegisterAttached(nameof(StretchMode), typeof(Stretch), typeof(PictureProperties));

        /// <summary>
        /// ImageLeft, ImageTop, ImageWidth and ImageHeight each read 0.0 until set. A width or
        /// height of 0 stays 0, because no range check is made.
        /// </summary>
        public static readonly DependencyProperty ImageLeft = DependencyProperty.RegisterAttached(nameof(ImageLeft), typeof(double), typeof(PictureProperties));
        
        public static readonly DependencyProperty ImageTop = DependencyProperty.RegisterAttached(nameof(ImageTop), typeof(double), typeof(PictureProperties));
        
        public static readonly DependencyProperty ImageWidth = DependencyProperty.RegisterAttached(nameof(ImageWidth), typeof(double), typeof(PictureProperties));
        
        public static readonly DependencyProperty ImageHeight = DependencyProperty.RegisterAttached(nameof(ImageHeight), typeof(double), typeof(PictureProperties));

        /// <summary>
        /// Has no metadata, so it reads null until a ScaleTransform is set.
        /// </summary>
        public static readonly DependencyProperty ImageTransform = DependencyProperty.RegisterAttached(nameof(ImageTransform), typeof(ScaleTransform), typeof(PictureProperties));

        /// <summary>
        /// Reads false until set. The property system raises a change only when the value actually
        /// differs, so writing the same value twice raises one change.
        /// </summary>
        public static readonly DependencyProperty ImageRefreshTrigger = DependencyProperty.RegisterAttached(nameof(ImageRefreshTrigger), typeof(bool), typeof(PictureProperties));




        /*************************************************************
         * 
         *   GET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static ImageSource GetNormalImageSource(DependencyObject obj)                     { return (ImageSource)obj.GetValue(NormalImageSource); }
        /// <summary>
        /// Getters unbox or cast to the registered type. The double and bool getters therefore
        /// return 0.0 or false for unset values rather than null.
        /// </summary>
        public static Stretch GetStretchMode(DependencyObject obj)                                { return (Stretch)obj.GetValue(StretchMode); }
        public static double GetImageLeft(DependencyObject obj)                                   { return (double)obj.GetValue(ImageLeft); }
        public static double GetImageTop(DependencyObject obj)                                    { return (double)obj.GetValue(ImageTop); }
        public static double GetImageWidth(DependencyObject obj)                                  { return (double)obj.GetValue(ImageWidth); }
        public static double GetImageHeight(DependencyObject obj)                                 { return (double)obj.GetValue(ImageHeight); }
        public static ScaleTransform GetImageTransform(DependencyObject obj)                      { return (ScaleTransform)obj.GetValue(ImageTransform); }
        public static bool GetImageRefreshTrigger(DependencyObject obj)							  { return (bool)obj.GetValue(ImageRefreshTrigger); }

        
        
        /*************************************************************
         * 
         *   SET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static void SetNormalImageSource(DependencyObject obj, ImageSource value)          { obj.SetValue(NormalImageSource, value); }
        /// <summary>
        /// Each setter stores a local value on obj. Reverting to the registered default needs
        /// ClearValue, not a setter call.
        /// </summary>
        public static void SetStretchMode(DependencyObject obj, Stretch value)                    { obj.SetValue(StretchMode, value); }
        public static void SetImageLeft(DependencyObject obj, double value)                       { obj.SetValue(ImageLeft, value); }
        public static void SetImageTop(DependencyObject obj, double value)                        { obj.SetValue(ImageTop, value); }
        public static void SetImageWidth(DependencyObject obj, double value)                      { obj.SetValue(ImageWidth, value); }
        public static void SetImageHeight(DependencyObject obj, double value)                     { obj.SetValue(ImageHeight, value); }
        public static void SetImageTransform(DependencyObject obj, ScaleTransform value)          { obj.SetValue(ImageTransform, value); }
        public static void SetImageVisibility(DependencyObject obj, bool value)                   { obj.SetValue(ImageRefreshTrigger, value); }
    }
}
