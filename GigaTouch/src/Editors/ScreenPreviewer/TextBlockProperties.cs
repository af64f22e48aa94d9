/*
 * Attaches text settings to any DependencyObject: a Text string, a CapsText string, an
 * IsCapsEnabled flag, and a size and position pair. Each value is kept in the target's property
 * store and read or written through a static Get/Set pair. No code here chooses between Text and
 * CapsText based on IsCapsEnabled; all three are stored independently.
 */
using System.Windows;


namespace GigaTouch.Editors.ScreenPreviewer
{
    public class TextBlockProperties
    {
        /// <summary>
        /// Defaults to null, not an empty string, so an unset text reads back as null.
        /// </summary>
        public static readonly DependencyProperty Text = DependencyProperty.RegisterAttached(nameof(Text), typeof(string), typeof(TextBlockProperties), new FrameworkPropertyMetadata(null));
        
        /// <summary>
        /// Also null by default and not derived from Text, so setting Text leaves CapsText
        /// unchanged.
        /// </summary>
        public static readonly DependencyProperty CapsText = DependencyProperty.RegisterAttached(nameof(CapsText), typeof(string), typeof(TextBlockProperties), new FrameworkPropertyMetadata(null));
        
        /// <summary>
        /// Has no metadata, so it reads false until set.
        /// </summary>
        public static readonly DependencyProperty IsCapsEnabled = DependencyProperty.RegisterAttached(nameof(IsCapsEnabled), typeof(bool), typeof(TextBlockProperties));

        /// <summary>
        /// SizeX, SizeY, PosX and PosY read 0.0 until set. They accept any double, including
        /// negatives and NaN.
        /// </summary>
        public static readonly DependencyProperty SizeX = DependencyProperty.RegisterAttached(nameof(SizeX), typeof(double), typeof(TextBlockProperties));

        public static readonly DependencyProperty SizeY = DependencyProperty.RegisterAttached(nameof(SizeY), typeof(double), typeof(TextBlockProperties));

        public static readonly DependencyProperty PosX = DependencyProperty.RegisterAttached(nameof(PosX), typeof(double), typeof(TextBlockProperties));

        public static readonly DependencyProperty PosY = DependencyProperty.RegisterAttached(nameof(PosY), typeof(double), typeof(TextBlockProperties));
        



        /*************************************************************
         * 
         *   GET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static string GetText(DependencyObject obj)                { return (string)obj.GetValue(Text); }
        /// <summary>
        /// String casts accept null, so GetText and GetCapsText return null for unset values
        /// without throwing.
        /// </summary>
        public static string GetCapsText(DependencyObject obj)            { return (string)obj.GetValue(CapsText); }
        public static bool GetIsCapsEnabled(DependencyObject obj)         { return (bool)obj.GetValue(IsCapsEnabled); }
        public static double GetSizeX(DependencyObject obj)               { return (double)obj.GetValue(SizeX); }
        public static double GetSizeY(DependencyObject obj)               { return (double)obj.GetValue(SizeY); }
        public static double GetPosX(DependencyObject obj)                { return (double)obj.GetValue(PosX); }
        public static double GetPosY(DependencyObject obj)                { return (double)obj.GetValue(PosY); }




        /*************************************************************
         * 
         *   SET PROPERTIES
         * 
         * 
         * ***********************************************************/
        public static void SetText(DependencyObject obj, string value)                  { obj.SetValue(Text, value); }
        /// <summary>
        /// Setting Text or CapsText to null stores an explicit null local value. ClearValue, not
        /// these setters, removes it.
        /// </summary>
        public static void SetCapsText(DependencyObject obj, string value)              { obj.SetValue(CapsText, value); }
        public static void SetIsCapsEnabled(DependencyObject obj, bool value)            { obj.SetValue(IsCapsEnabled, value); }                 
        public static void SetSizeX(DependencyObject obj, double value)                 { obj.SetValue(SizeX, value); }
        public static void SetSizeY(DependencyObject obj, double value)                 { obj.SetValue(SizeY, value); }
        public static void SetPosX(DependencyObject obj, double value)                  { obj.SetValue(PosX, value); }
        public static void SetPosY(DependencyObject obj, double value)                  { obj.SetValue(PosY, value); }
    }
}
