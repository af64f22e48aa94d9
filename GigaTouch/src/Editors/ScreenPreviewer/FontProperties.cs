/*
 * Registers six attached properties that let any DependencyObject carry a font family, size,
 * weight, style, text decorations and a foreground brush. Each static Get or Set accessor forwards
 * straight to GetValue or SetValue on the target object with the matching DependencyProperty key.
 * The values therefore live in the target's property store, and this class holds no instance state
 * of its own.
 */
using System.Windows;
using System.Windows.Media;

namespace GigaTouch.Editors.ScreenPreviewer
{
    public class FontProperties
    {
        /// <summary>
        /// Family, Decorations and ForeColor default to null. None of them is registered with the
        /// Inherits option, so a value set on a container is not seen by its children.
        /// </summary>
        public static readonly DependencyProperty Family = DependencyProperty.RegisterAttached( nameof(Family), typeof(FontFamily), typeof(FontProperties), new FrameworkPropertyMetadata(null));
        
        /// <summary>
        /// Size, Weight and Style are registered without metadata. An unset Size reads back as 0.0,
        /// and the other two read back as the default value of their struct types.
        /// </summary>
        public static readonly DependencyProperty Size = DependencyProperty.RegisterAttached(nameof(Size), typeof(double), typeof(FontProperties));
        
        public static readonly DependencyProperty Weight = DependencyProperty.RegisterAttached(nameof(Weight), typeof(FontWeight), typeof(FontProperties));
        
        public static readonly DependencyProperty Style = DependencyProperty.RegisterAttached(nameof(Style), typeof(FontStyle), typeof(FontProperties));
        
        public static readonly DependencyProperty Decorations = DependencyProperty.RegisterAttached(nameof(Decorations), typeof(TextDecorationCollection), typeof(FontProperties), new FrameworkPropertyMetadata(null));
        
        public static readonly DependencyProperty ForeColor = DependencyProperty.RegisterAttached(nameof(ForeColor), typeof(Brush), typeof(FontProperties), new FrameworkPropertyMetadata(null));
        
        

        /*************************************************************
         * 
         *   GET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static FontFamily GetFamily(DependencyObject obj)     { return (FontFamily)obj.GetValue(Family); }
        /// <summary>
        /// Each getter unboxes the stored object to the registered type. SetValue rejects values of
        /// the wrong type, so the cast matches whatever was stored. A null obj throws
        /// NullReferenceException before any lookup.
        /// </summary>
        public static double GetSize(DependencyObject obj)           { return (double)obj.GetValue(Size); }
        public static FontWeight GetWeight(DependencyObject obj)     { return (FontWeight)obj.GetValue(Weight); }
        public static FontStyle GetStyle(DependencyObject obj)         { return (FontStyle)obj.GetValue(Style); }
        public static TextDecorationCollection GetDecorations(DependencyObject obj) { return (TextDecorationCollection)obj.GetValue(Decorations); }
        public static Brush GetForeColor(DependencyObject obj)             { return (Brush)obj.GetValue(ForeColor); }

        
        
        /*************************************************************
         * 
         *   SET PROPERTIES
         * 
         * 
         * ***********************************************************/        
        public static void SetFamily(DependencyObject obj, FontFamily value)          { obj.SetValue(Family, value); }
        /// <summary>
        /// Setters store a local value on obj, which outranks styles and defaults in the property
        /// system precedence. Passing null for Family, Decorations or ForeColor stores an explicit
        /// null rather than clearing the value.
        /// </summary>
        public static void SetSize(DependencyObject obj, double value)                { obj.SetValue(Size, value); }
        public static void SetWeight(DependencyObject obj, FontWeight value)           { obj.SetValue(Weight, value); }
        public static void SetStyle(DependencyObject obj, FontStyle value)            { obj.SetValue(Style, value); }
        public static void SetDecorations(DependencyObject obj, TextDecorationCollection value) { obj.SetValue(Decorations, value); }
        public static void SetForeColor(DependencyObject obj, Brush value)          { obj.SetValue(ForeColor, value); }
    }
}
