/*
 * Attaches the settings for a slider preview to any DependencyObject. These are two visibility
 * values, one for the simple controls and one for the enhanced controls, plus a back image and a
 * fore image, each with an X and Y size. Every value sits in the target's property store and is
 * read or written through a static Get/Set pair. Every property here is registered with explicit
 * default metadata.
 */
using System.Windows;
using System.Windows.Media;


namespace GigaTouch.Editors.ScreenPreviewer
{
    public class SliderProperties
    {
        /// <summary>
        /// Defaults to Visibility.Hidden, so the simple controls keep their layout space but are
        /// not drawn until a caller sets Visible. Collapsed would also remove that space.
        /// </summary>
        public static readonly DependencyProperty SimpleSliderControlsVisible = DependencyProperty.RegisterAttached(nameof(SimpleSliderControlsVisible), typeof(Visibility), typeof(SliderProperties), new FrameworkPropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// Also starts Hidden. Nothing here stops both visibility values from being Visible at
        /// once.
        /// </summary>
        public static readonly DependencyProperty EnhancedSliderControlsVisible = DependencyProperty.RegisterAttached(nameof(EnhancedSliderControlsVisible), typeof(Visibility), typeof(SliderProperties), new FrameworkPropertyMetadata(Visibility.Hidden));
        
        /// <summary>
        /// Defaults to null until a back image is set.
        /// </summary>
        public static readonly DependencyProperty BackImageSource = DependencyProperty.RegisterAttached(nameof(BackImageSource), typeof(ImageSource), typeof(SliderProperties), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// The default must be written as the double 10.0. An int literal 10 would fail the type
        /// check against typeof(double) and throw when the class is first used.
        /// </summary>
        public static readonly DependencyProperty BackSizeX = DependencyProperty.RegisterAttached(nameof(BackSizeX), typeof(double), typeof(SliderProperties), new FrameworkPropertyMetadata(10.0));
        
        public static readonly DependencyProperty BackSizeY = DependencyProperty.RegisterAttached(nameof(BackSizeY), typeof(double), typeof(SliderProperties), new FrameworkPropertyMetadata(10.0));

        public static readonly DependencyProperty ForeImageSource = DependencyProperty.RegisterAttached(nameof(ForeImageSource), typeof(ImageSource), typeof(SliderProperties), new FrameworkPropertyMetadata(null));
        
        /// <summary>
        /// Fore sizes default to 10.0 like the back sizes, so both images start at 10 by 10 until
        /// set.
        /// </summary>
        public static readonly DependencyProperty ForeSizeX = DependencyProperty.RegisterAttached(nameof(ForeSizeX), typeof(double), typeof(SliderProperties), new FrameworkPropertyMetadata(10.0));
        
        public static readonly DependencyProperty ForeSizeY = DependencyProperty.RegisterAttached(nameof(ForeSizeY), typeof(double), typeof(SliderProperties), new FrameworkPropertyMetadata(10.0));




        /*************************************************************
         * 
         *   GET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static Visibility GetSimpleSliderControlsVisible(DependencyObject obj)       { return (Visibility)obj.GetValue(SimpleSliderControlsVisible); }
        /// <summary>
        /// Getters unbox to the registered type. An unset visibility reads Hidden and an unset size
        /// reads 10.0, taken from the metadata defaults.
        /// </summary>
        public static Visibility GetEnhancedSliderControlsVisible(DependencyObject obj)     { return (Visibility)obj.GetValue(EnhancedSliderControlsVisible); }
        public static ImageSource GetBackImageSource(DependencyObject obj)                  { return (ImageSource)obj.GetValue(BackImageSource); }
        /// <summary>
        /// Returns 10.0 when nothing has been set, not 0.0, because the metadata supplies that
        /// default.
        /// </summary>
        public static double GetBackSizeX(DependencyObject obj)                             { return (double)obj.GetValue(BackSizeX); }
        public static double GetBackSizeY(DependencyObject obj)                             { return (double)obj.GetValue(BackSizeY); }
        public static ImageSource GetForeImageSource(DependencyObject obj)                  { return (ImageSource)obj.GetValue(ForeImageSource); }
        public static double GetForeSizeX(DependencyObject obj)                             { return (double)obj.GetValue(ForeSizeX); }
        public static double GetForeSizeY(DependencyObject obj)                             { return (double)obj.GetValue(ForeSizeY); }
        
        



        /*************************************************************
         * 
         *   SET PROPERTIES
         * 
         * 
         * ***********************************************************/        
        public static void SetSimpleSliderControlsVisible(DependencyObject obj, Visibility value)   { obj.SetValue(SimpleSliderControlsVisible, value); }
        /// <summary>
        /// Setting Hidden explicitly stores a local Hidden value. Only ClearValue returns the
        /// property to the registered default.
        /// </summary>
        public static void SetEnhancedSliderControlsVisible(DependencyObject obj, Visibility value) { obj.SetValue(EnhancedSliderControlsVisible, value); }
        public static void SetBackImageSource(DependencyObject obj, ImageSource value)              { obj.SetValue(BackImageSource, value); }
        public static void SetBackSizeX(DependencyObject obj, double value)                         { obj.SetValue(BackSizeX, value); }
        public static void SetBackSizeY(DependencyObject obj, double value)                         { obj.SetValue(BackSizeY, value); }
        public static void SetForeImageSource(DependencyObject obj, ImageSource value)              { obj.SetValue(ForeImageSource, value); }
        public static void SetForeSizeX(DependencyObject obj, double value)                         { obj.SetValue(ForeSizeX, value); }
        public static void SetForeSizeY(DependencyObject obj, double value)                         { obj.SetValue(ForeSizeY, value); }
    }
}
