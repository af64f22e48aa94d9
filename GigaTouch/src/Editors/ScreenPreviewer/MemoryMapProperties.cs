/*
 * Attaches five double values to any DependencyObject: a total and four parts named P1, P2, P3 and
 * L4. Each is stored in the target's property store and read or written through a static Get/Set
 * pair. No code here keeps the parts consistent with SizeTotal, so a caller can set values whose
 * sum differs from it.
 */
using System.Windows;


namespace GigaTouch.Editors.ScreenPreviewer
{
    public class MemoryMapProperties
    {
        /// <summary>
        /// None of the five properties has metadata, so each reads 0.0 until it is set, SizeTotal
        /// included.
        /// </summary>
        public static readonly DependencyProperty SizeTotal = DependencyProperty.RegisterAttached(nameof(SizeTotal), typeof(double), typeof(MemoryMapProperties));

        public static readonly DependencyProperty SizeP1 = DependencyProperty.RegisterAttached(nameof(SizeP1), typeof(double), typeof(MemoryMapProperties));

        public static readonly DependencyProperty SizeP2 = DependencyProperty.RegisterAttached(nameof(SizeP2), typeof(double), typeof(MemoryMapProperties));    
        
        public static readonly DependencyProperty SizeP3 = DependencyProperty.RegisterAttached(nameof(SizeP3), typeof(double), typeof(MemoryMapProperties));
        
        
        /// <summary>
        /// SizeL4 takes its registered name from nameof, so the name stays in step with the field
        /// and with GetSizeL4 and SetSizeL4.
        /// </summary>
        public static readonly DependencyProperty SizeL4 = DependencyProperty.RegisterAttached(nameof(SizeL4), typeof(double), typeof(MemoryMapProperties));



        /*************************************************************
         * 
         *   GET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static double GetSizeTotal(DependencyObject obj)         { return (double)obj.GetValue(SizeTotal); }
        /// <summary>
        /// Getters unbox the stored object to double. SetValue refuses non-double values, so the
        /// cast holds for any value written through this class.
        /// </summary>
        public static double GetSizeP1(DependencyObject obj)            { return (double)obj.GetValue(SizeP1); }
        public static double GetSizeP2(DependencyObject obj)            { return (double)obj.GetValue(SizeP2); }
        public static double GetSizeP3(DependencyObject obj)            { return (double)obj.GetValue(SizeP3); }
        public static double GetSizeL4(DependencyObject obj)            { return (double)obj.GetValue(SizeL4); }


        /*************************************************************
         * 
         *   SET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static void SetSizeTotal(DependencyObject obj, double value)             { obj.SetValue(SizeTotal, value); }
        /// <summary>
        /// No range check is made, so negative values, NaN and infinity are stored exactly as
        /// given.
        /// </summary>
        public static void SetSizeP1(DependencyObject obj, double value)                { obj.SetValue(SizeP1, value); }
        public static void SetSizeP2(DependencyObject obj, double value)                { obj.SetValue(SizeP2, value); }
        public static void SetSizeP3(DependencyObject obj, double value)                { obj.SetValue(SizeP3, value); }
        public static void SetSizeL4(DependencyObject obj, double value)                { obj.SetValue(SizeL4, value); }
    }
}
