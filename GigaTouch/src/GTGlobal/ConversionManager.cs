/*
 * Converts measurements, colours, text and enum values back and forth for settings, media and UI
 * code, using a static class with no fields, so no state is shared and the methods can be called
 * in any order. The unit methods use decimal arithmetic and round to a fixed number of places. The
 * colour methods parse and print hex text or copy channels between the drawing and media colour
 * types. Most other methods are lookup tables: a result variable starts at a fallback value and a
 * switch overwrites it for each recognised input, so unrecognised text or enum values give the
 * fallback instead of an error. Many come in To/From pairs that write enum values as strings or
 * single characters and read them back, though several pairs are not exact inverses. Only
 * StringToValue and ImageToBitmapImage catch exceptions and log them through WriteException; every
 * other method lets parse and null errors reach the caller.
 */
using System;
using System.IO;
using System.Drawing;
using System.IO.Compression;
using System.Resources;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Forms;
using VallaNexEnums;
using System.Globalization;

namespace GigaTouch.GTGlobal
{
    /// <summary>
    /// ConversionManager class
    /// Here there are a lot of methods that provide the most common conversions
    /// </summary>
    public static class ConversionManager
    {
        /// <summary>
        /// Conversion from mm to pixels
        /// </summary>
        /// <param name="valueMm"></param>
        /// <param name="resolutionPxPerInch"></param>
        /// <returns></returns>
        public static int MmToPixel(decimal valueMm, float resolutionPxPerInch)
        {
            // 25.4 is the number of millimetres in an inch. The value is multiplied by the
            // resolution and then divided by this factor. Example: 10 mm at 96 px/in gives 960 /
            // 25.4 = 37.795..., which rounds to 38 pixels.
            decimal Conv = new decimal(25.4);

            // Math.Round on a decimal with 0 places uses banker's rounding, so an exact .5 goes to
            // the even neighbour: 12.5 px becomes 12 and 13.5 px becomes 14. The explicit
            // decimal-to-int cast throws OverflowException if the rounded value is outside the int
            // range. A negative length gives a negative pixel count.
            return (int)Math.Round((valueMm * (decimal)resolutionPxPerInch) / Conv, 0);
        }

        /// <summary>
        /// Conversion from pixels to mm
        /// </summary>
        /// <param name="pixelValue"></param>
        /// <param name="resolutionPxPerInch"></param>
        /// <returns></returns>
        public static decimal PixelToMm(int pixelValue, float resolutionPxPerInch)
        {
            // PixelToMm reverses MmToPixel, but rounding on both sides means the two are not exact
            // inverses. 10 mm at 96 px/in becomes 38 px, and 38 px converts back to 38 × 25.4 / 96
            // = 10.054..., which is reported as 10.1 mm.
            decimal Conv = new decimal(25.4);

            // The result keeps one decimal place. A resolution of 0 makes the decimal division
            // throw DivideByZeroException. The float resolution is converted to decimal before the
            // division, so a fractional DPI such as 96.5 takes part in the calculation directly.
            return Math.Round((decimal)pixelValue * Conv / (decimal)resolutionPxPerInch, 1);
        }

        /// <summary>
        /// Conversion from inches to pixels
        /// </summary>
        /// <param name="valueIn"></param>
        /// <param name="resolutionPxPerInch"></param>
        /// <returns></returns>
        public static int InchesToPixel(decimal valueIn, float resolutionPxPerInch)
        {
            // No millimetre factor is needed because the resolution is already per inch: 1.5 in at
            // 96 px/in gives 144 px. Midpoints round to the even pixel, and the int cast throws
            // OverflowException on results outside the int range.
            return (int)Math.Round(valueIn * (decimal)resolutionPxPerInch, 0);
        }

        /// <summary>
        /// Conversion from pixels to inches
        /// </summary>
        /// <param name="pixelValue"></param>
        /// <param name="resolutionPxPerInch"></param>
        /// <returns></returns>
        public static decimal PixelToInches(int pixelValue, float resolutionPxPerInch)
        {
            // Six decimal places are kept, so 100 px at 96 px/in, which is 1.041666..., comes back
            // as 1.041667. The int pixel count becomes decimal through the division by the decimal
            // resolution. A resolution of 0 throws DivideByZeroException.
            return Math.Round(pixelValue / (decimal)resolutionPxPerInch, 6);
        }

        /// <summary>
        /// Conversion from mm to inches
        /// </summary>
        /// <param name="valueMm"></param>
        /// <returns></returns>
        public static decimal MmToInches(decimal valueMm)
        {
            // The result is rounded to five decimal places: 10 mm / 25.4 = 0.393700787..., which
            // becomes 0.39370. Negative lengths keep their sign.
            decimal Conv = new decimal(25.4);

            return Math.Round(valueMm / Conv, 5);
        }

        /// <summary>
        /// Conversion from inches to mm
        /// </summary>
        /// <param name="InValue"></param>
        /// <returns></returns>
        public static decimal InchesToMm(int InValue)
        {
            // The input is a whole number of inches, so its product with 25.4 never has more than
            // one decimal place and the three-place rounding leaves it unchanged. For example, 2
            // in gives 50.8 mm. A decimal inch value has to be cast to int explicitly before it
            // can be passed here.
            decimal Conv = new decimal(25.4);
            decimal mm;

            mm = Math.Round(InValue * Conv, 3);

            return mm;
        }

        /// <summary>
        /// Conversion from number to Exadecimal string
        /// </summary>
        /// <param name="exaValue"></param>
        /// <returns></returns>
        public static string ExadecimalToString(long exaValue)
        {
            // The X8 format writes upper-case hex digits, padded with leading zeros to at least
            // eight, after a # prefix: 255 becomes #000000FF and 0xFF8000 becomes #00FF8000.
            // Values above 0xFFFFFFFF print with more than eight digits. A negative long prints as
            // its sixteen-digit two's-complement form.
            return "#" + exaValue.ToString("X8");
        }

        /// <summary>
        /// Conversion from string exadecimal to number
        /// </summary>
        /// <param name="exaString"></param>
        /// <returns></returns>
        public static long StringToExadecimal(string exaString)
        {
            // -1 is returned when the text contains an upper-case G, because the parse is then
            // skipped; StringToColor treats the same marker as transparent. A string of sixteen F
            // digits also parses to -1, since hex parsing of a long reads the top bit as the sign.
            long Result = -1;

            // Every # is removed, not only a leading one, so "00#FF" is parsed as 00FF, which is
            // 255.
            if (exaString.Contains("#"))
            {
                exaString = exaString.Replace("#", "");
            }

            // Only an upper-case G skips the parse; the check is case-sensitive. "#00FF00" gives
            // 65280. Any other non-hex character, an empty string or more than sixteen digits
            // makes long.Parse throw FormatException or OverflowException to the caller. A null
            // argument fails earlier, at Contains.
            if (!(exaString.Contains("G")))
            {
                Result = long.Parse(exaString, System.Globalization.NumberStyles.HexNumber);
            }

            return Result;
        }

        /// <summary>
        /// Conversion from a hexadecimal string to a System.Drawing.Color
        /// </summary>
        /// <param name="pString"></param>
        /// <returns></returns>
        public static System.Drawing.Color StringToColor(string pString)
        {
            // After # removal, three forms are accepted: text containing G, which means
            // transparent; six hex digits RRGGBB, which give an opaque colour; or at least eight
            // digits RRGGBBAA, with the alpha pair last. That alpha-last order differs from the
            // ARGB argument order of FromArgb, so the last branch reorders the pairs.
            System.Drawing.Color Result;
            int red = 0;
            int green = 0;
            int blue = 0;

            if (pString.Contains("#"))
            {
                // As in StringToExadecimal, every # is removed wherever it occurs, so the length
                // checks below count only the remaining characters.
                pString = pString.Replace("#", "");
            }

            // The G test comes first and wins over any digits, so "#12G456" gives Transparent
            // without the other characters being read. Only an upper-case G counts, as in
            // StringToExadecimal.
            if (pString.Contains("G"))
            {
                // Transparent
                Result = System.Drawing.Color.Transparent;
            }
            else if (pString.Length == 6)
            {
                // Each channel is two hex digits parsed in base 16, with either letter case:
                // "ff8000" gives red 255, green 128 and blue 0. A pair that is not hex makes
                // Convert.ToInt32 throw FormatException.
                red = Convert.ToInt32(pString.Substring(0, 2), 16);
                green = Convert.ToInt32(pString.Substring(2, 2), 16);
                blue = Convert.ToInt32(pString.Substring(4, 2), 16);

                // The three-argument FromArgb sets alpha to 255, so a six-digit string always
                // produces a fully opaque colour.
                Result = System.Drawing.Color.FromArgb(red, green, blue);
            }
            else
            {
                // Every length other than 6 reaches this branch. Strings shorter than eight
                // characters make Substring throw ArgumentOutOfRangeException, and characters
                // after the eighth are ignored.
                red = Convert.ToInt32(pString.Substring(0, 2), 16);
                green = Convert.ToInt32(pString.Substring(2, 2), 16);
                blue = Convert.ToInt32(pString.Substring(4, 2), 16);

                // The fourth pair is passed as FromArgb's first argument, which is alpha.
                // "#FF000080" gives red 255, green 0, blue 0 and alpha 128, a half-transparent
                // red.
                Result = System.Drawing.Color.FromArgb(Convert.ToInt32(pString.Substring(6, 2), 16), red, green, blue);
            }

            return Result;
        }

        /// <summary>
        /// Conversion from a System.Drawing.Color to a hexadecimal string
        /// </summary>
        /// <param name="pColor"></param>
        /// <returns></returns>
        public static string ColorToString(System.Drawing.Color pColor)
        {
            string stringColor = "";
            string red = "";
            string green = "";
            string blue = "";

            // X without a width gives a single digit for values below 16, so the loops below pad
            // each channel to two characters: an R of 10 prints as "A" and becomes "0A".
            red = pColor.R.ToString("X");
            green = pColor.G.ToString("X");
            blue = pColor.B.ToString("X");

            while (red.Length < 2)
            {
                red = "0" + red;
            }

            while (green.Length < 2)
            {
                green = "0" + green;
            }

            while (blue.Length < 2)
            {
                blue = "0" + blue;
            }

            // Only R, G and B are written and alpha is dropped, so StringToColor reads the result
            // back as an opaque colour. Color.FromArgb(10, 200, 0) gives "#0AC800".
            // Color.Transparent, whose RGB channels are 255, is written as "#FFFFFF".
            stringColor = "#" + red + green + blue;

            return stringColor;
        }

        /// <summary>
        /// Null becomes an empty string instead of an exception. Any other object uses its own
        /// ToString, which for numbers follows the current culture.
        /// </summary>
        public static string ValueToString(object value)
        {
            string result = "";

            if (value != null)
            {
                result = value.ToString();
            }

            return result;
        }

        /// <summary>
        /// Turns input-box text into a boxed value of the chosen kind: Long gives a long, Word a
        /// short, Byte a byte, Boolean a bool, and any other kind returns the text itself. Callers
        /// must unbox to that exact type, because unboxing a boxed short as an int throws
        /// InvalidCastException.
        /// </summary>
        public static object StringToValue(string value, GigaTouchGlobal.InputBoxTypes type)
        {
            object result = null;
            try
            {
                switch (type)
                {
                    case GigaTouchGlobal.InputBoxTypes.Long:
                        // An empty string becomes a typed zero instead of a parse error. A null
                        // value does not equal "", so it reaches Convert.ToInt64, which returns 0
                        // for a null string.
                        result = (value == "") ? 0L : Convert.ToInt64(value);
                        break;
                    case GigaTouchGlobal.InputBoxTypes.Word:
                        // Without the (short) cast, the int literal 0 would give the conditional
                        // the type int, and an empty Word field would box an int instead of a
                        // short. The (byte) cast below does the same job for Byte.
                        result = (value == "") ? (short)0 : Convert.ToInt16(value);
                        break;
                    case GigaTouchGlobal.InputBoxTypes.Byte:
                        // Text out of range, such as "300", throws OverflowException. The catch
                        // below logs it and result stays null.
                        result = (value == "") ? (byte)0 : Convert.ToByte(value);
                        break;
                    case GigaTouchGlobal.InputBoxTypes.Boolean:
                        // Convert.ToBoolean accepts "True" or "False" in any letter case. Text
                        // such as "1" or "yes" throws FormatException and ends in the catch.
                        result = (value == "") ? false : Convert.ToBoolean(value);
                        break;
                    default:
                        // Any other kind, String included, returns the input unchanged, so a null
                        // input stays null.
                        result = value;
                        break;
                }
            }
            catch(Exception ex)
            {
                // Conversion errors are logged and swallowed. Assignment to result happens only
                // after a conversion returns, so the caller gets null rather than an exception for
                // input such as "12a" in a Long box.
                GigaTouchGlobal.WriteException(ex);
            }

            return result;
        }
        /// <summary>
        /// Convert a path format to an URI format
        /// </summary>
        /// <param name="pPath"></param>
        /// <returns></returns>
        public static string PathToUri(string pPath)
        {
            // Only backslashes are replaced by forward slashes. No scheme is added and nothing is
            // escaped, so C:\img\a b.png becomes C:/img/a b.png.
            return pPath.Replace('\\', '/');
        }

        /// <summary>
        /// Convert a string to a InputBoxTypes enum value
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public static GigaTouchGlobal.InputBoxTypes InputBoxTypeStringToEnum(string typeName)
        {
            // The match is case-insensitive through ToUpperInvariant, so "word" and "WORD" both
            // give Word. Any other text, including "String" and "", gives String. A null typeName
            // throws NullReferenceException. InputboxTypeNameToInputboxType, further down, maps to
            // a different enum, matches case-sensitively and falls back to Long instead.
            GigaTouchGlobal.InputBoxTypes value = GigaTouchGlobal.InputBoxTypes.String;

            switch (typeName.ToUpperInvariant())
            {
                case "LONG":
                    value = GigaTouchGlobal.InputBoxTypes.Long;
                    break;
                case "WORD":
                    value = GigaTouchGlobal.InputBoxTypes.Word;
                    break;
                case "BYTE":
                    value = GigaTouchGlobal.InputBoxTypes.Byte;
                    break;
                case "BOOLEAN":
                    value = GigaTouchGlobal.InputBoxTypes.Boolean;
                    break;
                default:
                    value = GigaTouchGlobal.InputBoxTypes.String;
                    break;
            }

            return value;
        }

        /// <summary>
        /// Convert an image display mode to a Stretch enum value
        /// </summary>
        /// <param name="sourceMode"></param>
        /// <returns></returns>
        public static System.Windows.Media.Stretch PictureDisplayMode (string sourceMode)
        {
            //Normal, Stretch, Zoom
            System.Windows.Media.Stretch result = System.Windows.Media.Stretch.Fill;

            // Matching is case-sensitive. "Normal" keeps the picture's own size (Stretch.None),
            // "Stretch" fills the area and ignores aspect ratio (Fill), and "Zoom" scales to fit
            // and keeps aspect ratio (Uniform). Any other value, including "zoom", keeps the Fill
            // default, the same result as "Stretch".
            switch (sourceMode)
            {
                case "Normal":
                    result = System.Windows.Media.Stretch.None;
                    break;
                case "Stretch":
                    result = System.Windows.Media.Stretch.Fill;
                    break;
                case "Zoom":
                    result = System.Windows.Media.Stretch.Uniform;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Convert a timespan into a string
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string TimeSpanToString(System.TimeSpan time)
        {
            // Only the Hours, Minutes and Seconds components are printed, so whole days and
            // milliseconds are dropped: 1 day 2 h 3 min 4 s prints as 02:03:04. In a negative span
            // each component is negative and formatted separately, so minus 65 seconds prints as
            // 00:-01:-05.
            return time.Hours.ToString("00")+ ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
        }

        /// <summary>
        /// Convert a string to a GraphicsUnit enum value
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static System.Drawing.GraphicsUnit StringToGraphicsUnit(string strValue)
        {
            // Names are matched case-insensitively, so "millimeter" gives Millimeter. Unknown text
            // falls back to Pixel, the same result as PIXEL. A null strValue throws at
            // ToUpperInvariant.
            System.Drawing.GraphicsUnit nResult = System.Drawing.GraphicsUnit.Pixel;

            switch (strValue.ToUpperInvariant())
            {
                case "PIXEL":
                    nResult = System.Drawing.GraphicsUnit.Pixel;
                    break;
                case "DISPLAY":
                    nResult = System.Drawing.GraphicsUnit.Display;
                    break;
                case "DOCUMENT":
                    nResult = System.Drawing.GraphicsUnit.Document;
                    break;
                case "INCH":
                    nResult = System.Drawing.GraphicsUnit.Inch;
                    break;
                case "MILLIMETER":
                    nResult = System.Drawing.GraphicsUnit.Millimeter;
                    break;
                case "POINT":
                    nResult = System.Drawing.GraphicsUnit.Point;
                    break;
                case "WORLD":
                    nResult = System.Drawing.GraphicsUnit.World;
                    break;
            }

            return nResult;
        }

        /// <summary>
        /// Convert a string to a StringAlignment enum value
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static System.Drawing.StringAlignment StringToAlignment(string strValue)
        {
            // One parser serves both axes: LEFT and TOP map to Near, and RIGHT and BOTTOM map to
            // Far. A horizontal value written as "Top" is therefore accepted as Near. CENTER and
            // any unrecognised text give Center, and matching is case-insensitive.
            System.Drawing.StringAlignment nResult = System.Drawing.StringAlignment.Center;

            switch (strValue.ToUpperInvariant())
            {
                case "CENTER":
                    nResult = System.Drawing.StringAlignment.Center;
                    break;
                case "LEFT":
                case "TOP":
                    nResult = System.Drawing.StringAlignment.Near;
                    break;
                case "RIGHT":
                case "BOTTOM":
                    nResult = System.Drawing.StringAlignment.Far;
                    break;
            }

            return nResult;
        }

        /// <summary>
        /// Convert a string to a HorizontalAlignment enum value
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static System.Windows.HorizontalAlignment StringToHorizontalAlignment(string strValue)
        {
            // Matching is case-insensitive, and only CENTER, LEFT and RIGHT are recognised, so
            // "Stretch" or "Top" fall back to Center.
            System.Windows.HorizontalAlignment nResult = System.Windows.HorizontalAlignment.Center;

            switch (strValue.ToUpperInvariant())
            {
                case "CENTER":
                    nResult = System.Windows.HorizontalAlignment.Center;
                    break;
                case "LEFT":
                    nResult = System.Windows.HorizontalAlignment.Left;
                    break;
                case "RIGHT":
                    nResult = System.Windows.HorizontalAlignment.Right;
                    break;
            }

            return nResult;
        }

        /// <summary>
        /// Convert a string to a VerticalAlignment enum value
        /// </summary>
        /// <param name="strValue"></param>
        /// <returns></returns>
        public static System.Windows.VerticalAlignment StringToVerticalAlignment(string strValue)
        {
            // Only CENTER, TOP and BOTTOM are recognised, in any letter case; "Left" or "Stretch"
            // fall back to Center.
            System.Windows.VerticalAlignment nResult = System.Windows.VerticalAlignment.Center;

            switch (strValue.ToUpperInvariant())
            {
                case "CENTER":
                    nResult = System.Windows.VerticalAlignment.Center;
                    break;
                case "TOP":
                    nResult = System.Windows.VerticalAlignment.Top;
                    break;
                case "BOTTOM":
                    nResult = System.Windows.VerticalAlignment.Bottom;
                    break;
            }

            return nResult;
        }

        /// <summary>
        /// Convert a ContentAlignment enum value to an horizontal alignment StringAlignment enum value
        /// </summary>
        /// <param name="contentAlignment"></param>
        /// <returns></returns>
        public static System.Drawing.StringAlignment ContentAlignmentToHorizontalAlignment(System.Drawing.ContentAlignment contentAlignment)
        {
            // Picks the column of the 3-by-3 ContentAlignment grid: each Left cell gives Near,
            // each Center cell gives Center and each Right cell gives Far. A value that is not one
            // of the nine named cells keeps the Center default.
            System.Drawing.StringAlignment nResult = System.Drawing.StringAlignment.Center;

            switch (contentAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                case System.Drawing.ContentAlignment.MiddleLeft:
                case System.Drawing.ContentAlignment.BottomLeft:
                    nResult = System.Drawing.StringAlignment.Near;
                    break;
                case System.Drawing.ContentAlignment.TopCenter:
                case System.Drawing.ContentAlignment.MiddleCenter:
                case System.Drawing.ContentAlignment.BottomCenter:
                    nResult = System.Drawing.StringAlignment.Center;
                    break;
                case System.Drawing.ContentAlignment.TopRight:
                case System.Drawing.ContentAlignment.MiddleRight:
                case System.Drawing.ContentAlignment.BottomRight:
                    nResult = System.Drawing.StringAlignment.Far;
                    break;
            }

            return nResult;
        }

        /// <summary>
        /// Convert a ContentAlignment enum value to a vertical alignment StringAlignment enum value
        /// </summary>
        /// <param name="contentAlignment"></param>
        /// <returns></returns>
        public static System.Drawing.StringAlignment ContentAlignmentToVerticalAlignment(System.Drawing.ContentAlignment contentAlignment)
        {
            // Picks the row instead: Top cells give Near, Middle cells give Center and Bottom
            // cells give Far. Together with ContentAlignmentToHorizontalAlignment this splits one
            // ContentAlignment into two StringAlignment values; BottomRight gives Far for both.
            System.Drawing.StringAlignment nResult = System.Drawing.StringAlignment.Center;

            switch (contentAlignment)
            {
                case System.Drawing.ContentAlignment.TopLeft:
                case System.Drawing.ContentAlignment.TopCenter:
                case System.Drawing.ContentAlignment.TopRight:
                    nResult = System.Drawing.StringAlignment.Near;
                    break;
                case System.Drawing.ContentAlignment.MiddleLeft:
                case System.Drawing.ContentAlignment.MiddleCenter:
                case System.Drawing.ContentAlignment.MiddleRight:
                    nResult = System.Drawing.StringAlignment.Center;
                    break;
                case System.Drawing.ContentAlignment.BottomLeft:
                case System.Drawing.ContentAlignment.BottomCenter:
                case System.Drawing.ContentAlignment.BottomRight:
                    nResult = System.Drawing.StringAlignment.Far;
                    break;
            }

            return nResult;
        }

        /// <summary>
        /// Convert a string pair to a ContentAlignment enum value
        /// </summary>
        /// <param name="horizontal"></param>
        /// <param name="vertical"></param>
        /// <returns></returns>
        public static System.Drawing.ContentAlignment AlignmentStrings(string horizontal, string vertical)
        {
            // Both strings are upper-cased first, so matching is case-insensitive. A null argument
            // throws NullReferenceException here.
            horizontal = horizontal.ToUpperInvariant();
            vertical = vertical.ToUpperInvariant();

            // Horizontal picks the column and vertical picks the row. Anything other than LEFT or
            // RIGHT counts as center, and anything other than TOP or BOTTOM counts as middle.
            // ("right", "") gives MiddleRight and ("Center", "Bottom") gives BottomCenter.
            System.Drawing.ContentAlignment result = System.Drawing.ContentAlignment.MiddleCenter;

            if (horizontal == "LEFT")
            {
                if (vertical == "TOP")
                {
                    result = System.Drawing.ContentAlignment.TopLeft;
                }
                else if (vertical == "BOTTOM")
                {
                    result = System.Drawing.ContentAlignment.BottomLeft;
                }
                else
                {
                    result = System.Drawing.ContentAlignment.MiddleLeft;
                }
            }
            else if (horizontal == "RIGHT")
            {
                if (vertical == "TOP")
                {
                    result = System.Drawing.ContentAlignment.TopRight;
                }
                else if (vertical == "BOTTOM")
                {
                    result = System.Drawing.ContentAlignment.BottomRight;
                }
                else
                {
                    result = System.Drawing.ContentAlignment.MiddleRight;
                }
            }
            else 
            {
                if (vertical == "TOP")
                {
                    result = System.Drawing.ContentAlignment.TopCenter;
                }
                else if (vertical == "BOTTOM")
                {
                    result = System.Drawing.ContentAlignment.BottomCenter;
                }
                else
                {
                    result = System.Drawing.ContentAlignment.MiddleCenter;
                }
            }

            return result;
        }

        /// <summary>
        /// Convert a full property name to a GenericStateMachineObjectAttributes enum value
        /// </summary>
        /// <param name="pSpecificProperty"></param>
        /// <returns></returns>
        public static GigaTouchGlobal.GenericStateMachineObjectAttributes SpecificPropertyToGeneric(string pSpecificProperty)
        {
            // Folds the many concrete property names of screen objects into the generic attribute
            // they control, matching case-sensitively. Several names share one attribute: every
            // picture id property and "Background" give Picture, and "Volume" is grouped with the
            // animation properties. Any name not listed, including "text" in lower case, returns
            // Unknown.
            GigaTouchGlobal.GenericStateMachineObjectAttributes Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.Unknown;

            switch (pSpecificProperty)
            {
                case "Text":
                case "TextId":
                case "TextIdCaps":
                case "GTTextId":
                case "GTFirstBannerId":
                case "GTLastBannerId":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.Text;
                    break;
                case "RssFeed":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.RssText;
                    break;
                case "DateTime":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.DateTime;
                    break;
                case "Picture":
                case "PictureId":
                case "PressedPictureId":
                case "FrontImageId":
                case "FrontPictureId":
                case "BackImageId":
                case "BackPictureId":
                case "CursorImageId":
                case "Background":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture;
                    break;
                case "TriadId":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionTriadId;
                    break;
                case "SelectionButtonId":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionButton;
                    break;
                case "TriadPicture":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionPicture;
                    break;
                case "DisabledMaskPictureId":
                case "DispensingMaskPictureId":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionMask;
                    break;
                case "Description":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionDescription;
                    break;
                case "Animation":
                case "AnimationId":
                case "Volume":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.Animation;
                    break;
                case "ObjectSelected":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.Selection;
                    break;
                case "ObjectMouseOver":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.MouseOver;
                    break;
                case "Visible":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.Visible;
                    break;
                case "Zoom":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.Zoom; 
                    break;
                case "FontId":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.Font;
                    break;
                case "LanguageId":
                    Result = GigaTouchGlobal.GenericStateMachineObjectAttributes.Language;
                    break;
            }

            return Result;
        }

        /// <summary>
        /// Convert a Start/Stop string to a MediaState enum value</summary>
        /// <param name="mediaStateString"></param>
        /// <returns></returns>
        public static System.Windows.Controls.MediaState MediaStateStringToMediaState(string mediaStateString)
        {
            // The stored word for playing is "Start", not "Play", while "Stop", "Pause" and
            // "Manual" match the enum names. Matching is case-sensitive, and any other text,
            // including "Play" or "Close", gives Stop.
            System.Windows.Controls.MediaState result = System.Windows.Controls.MediaState.Stop;

            switch (mediaStateString)
            {
                case "Start":
                    result = System.Windows.Controls.MediaState.Play;
                    break;
                case "Stop":
                    result = System.Windows.Controls.MediaState.Stop;
                    break;
                case "Pause":
                    result = System.Windows.Controls.MediaState.Pause;
                    break;
                case "Manual":
                    result = System.Windows.Controls.MediaState.Manual;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Convert a MediaState enum value to a Start/Stop string
        /// </summary>
        /// <param name="mediaState"></param>
        /// <returns></returns>
        public static string MediaStateToMediaStateString(System.Windows.Controls.MediaState mediaState)
        {
            // Reverses MediaStateStringToMediaState only for Play, Stop and Pause. Manual and
            // Close have no case and come out as "Stop", so a state read from "Manual" is written
            // back as "Stop".
            string result = "Stop";

            switch (mediaState)
            {
                case System.Windows.Controls.MediaState.Play:
                    result = "Start";
                    break;
                case System.Windows.Controls.MediaState.Stop:
                    result = "Stop";
                    break;
                case System.Windows.Controls.MediaState.Pause:
                    result = "Pause";
                    break;
            }

            return result;
        }

        /// <summary>
        /// Convert a AutoRepeat/Once string to a MediaState enum value
        /// </summary>
        /// <param name="playModeString"></param>
        /// <returns></returns>
        public static System.Windows.Controls.MediaState PlayModeStringToMediaState(string playModeString)
        {
            // MediaState is used here to hold a play mode: "AutoRepeat" is stored as Play and
            // "Once" as Stop. Unknown text also becomes Stop, the same as "Once".
            System.Windows.Controls.MediaState result = System.Windows.Controls.MediaState.Stop;

            switch (playModeString)
            {
                case "Once":
                    result = System.Windows.Controls.MediaState.Stop;
                    break;
                case "AutoRepeat":
                    result = System.Windows.Controls.MediaState.Play;
                    break;
            }
            return result;
         }

        /// <summary>
        /// Convert a MediaState enum value to a AutoRepeat/Once string
        /// </summary>
        /// <param name="playMode"></param>
        /// <returns></returns>
        public static string MediaStateToPlayModeString(System.Windows.Controls.MediaState playMode)
        {
            // Only Play becomes "AutoRepeat". Stop and every other state, Pause included, are
            // written as "Once".
            string result = "Once";

            switch (playMode)
            {
                case System.Windows.Controls.MediaState.Play:
                    result = "AutoRepeat";
                    break;
                case System.Windows.Controls.MediaState.Stop:
                    result = "Once";
                    break;
            }

            return result;
        }


        /// <summary>
        /// Convert a media name to a AnimationType enum value
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static GigaTouchGlobal.AnimationType MediaNameToMediaFormat(string fileName)
        {
            // Anything that is not a GIF is treated as a video. A null name skips the extension
            // check and keeps VideoAnimation.
            GigaTouchGlobal.AnimationType result = GigaTouchGlobal.AnimationType.VideoAnimation;

            if (fileName != null)
            {
                // The text from SystemUtil.GetFileExtension is upper-cased with the current
                // culture and compared with ".GIF", dot included, so the letter case of the name
                // does not matter.
                if (SystemUtil.GetFileExtension(fileName).ToUpper() == ".GIF")
                {
                    result = GigaTouchGlobal.AnimationType.GifAnimation;
                }
            }

            return result;
        }

        /// <summary>
        /// Convert a string to a ProgressbarStyle enum value
        /// </summary>
        /// <param name="styleName"></param>
        /// <returns></returns>
        public static GigaTouchGlobal.ProgressbarStyle ProgressbarStyleNameToProgressbarStyle(string styleName)
        {
            // Matching is case-sensitive, and unrecognised names keep Continuous.
            GigaTouchGlobal.ProgressbarStyle result = GigaTouchGlobal.ProgressbarStyle.Continuous;

            switch (styleName)
            {
                case "Continuous":
                    result = GigaTouchGlobal.ProgressbarStyle.Continuous;
                    break;
                case "Cyclic":
                    result = GigaTouchGlobal.ProgressbarStyle.Cyclic;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Convert a string to a ProgressbarType enum value
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public static GigaTouchGlobal.ProgressbarType ProgressbarTypeNameToProgressbarType(string typeName)
        {
            // Only the exact names "Simple" and "Enhanced" are recognised; any other text keeps
            // Simple.
            GigaTouchGlobal.ProgressbarType result = GigaTouchGlobal.ProgressbarType.Simple;

            switch (typeName)
            {
                case "Simple":
                    result = GigaTouchGlobal.ProgressbarType.Simple;
                    break;
                case "Enhanced":
                    result = GigaTouchGlobal.ProgressbarType.Enhanced;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Convert a string to a SliderType enum value
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public static GigaTouchGlobal.SliderType SliderTypeNameToSliderType(string typeName)
        {
            // Three slider kinds are recognised. Anything else, lower-case names included, keeps
            // Simple.
            GigaTouchGlobal.SliderType result = GigaTouchGlobal.SliderType.Simple;

            switch (typeName)
            {
                case "Simple":
                    result = GigaTouchGlobal.SliderType.Simple;
                    break;
                case "Enhanced":
                    result = GigaTouchGlobal.SliderType.Enhanced;
                    break;
                case "Unbalanced":
                    result = GigaTouchGlobal.SliderType.Unbalanced;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Convert a string to a InputboxType enum value
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public static GigaTouchGlobal.InputboxType InputboxTypeNameToInputboxType(string typeName)
        {
            // Maps to InputboxType, a separate enum from the InputBoxTypes that StringToValue
            // uses. Unlike InputBoxTypeStringToEnum, matching here is exact and case-sensitive,
            // and unknown names fall back to Long instead of String.
            GigaTouchGlobal.InputboxType result = GigaTouchGlobal.InputboxType.Long;

            switch (typeName)
            {
                case "Long":
                    result = GigaTouchGlobal.InputboxType.Long;
                    break;
                case "Word":
                    result = GigaTouchGlobal.InputboxType.Word;
                    break;
                case "Byte":
                    result = GigaTouchGlobal.InputboxType.Byte;
                    break;
                case "Boolean":
                    result = GigaTouchGlobal.InputboxType.Boolean;
                    break;
                case "String":
                    result = GigaTouchGlobal.InputboxType.String;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Convert a Image to a BitmapImage
        /// </summary>
        /// <returns></returns>
        public static GigaTouchGlobal.RetCodes ImageToBitmapImage(System.Drawing.Image source, out BitmapImage result)
        {
            // Stays Ok unless an exception is caught; in that case the code returned by
            // WriteException is passed back.
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;

            result = null;

            try
            {
                // The image is encoded as PNG in memory and decoded again by WPF. PNG is lossless
                // and keeps the alpha channel, so transparency survives the trip.
                MemoryStream ms = new MemoryStream();
                source.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                // After Save, the stream position is at its end. It is moved back to 0 so that the
                // decoder run by EndInit reads from the first byte; otherwise it would find no
                // image data to decode.
                ms.Position = 0;
                result = new BitmapImage();
                // StreamSource must be set between BeginInit and EndInit, because a BitmapImage's
                // properties cannot be changed after EndInit.
                result.BeginInit();

                ms.Seek(0, System.IO.SeekOrigin.Begin);
                result.StreamSource = ms;

                result.EndInit();
            }
            catch(Exception ex)
            {
                // If Save fails, result stays null. If decoding fails, result already refers to
                // the new BitmapImage, so callers should test the return code rather than null. A
                // null source also ends here, through NullReferenceException.
                lRetCode = GigaTouchGlobal.WriteException(ex);
            }

            return lRetCode;
        }

        /// <summary>
        /// Returns the icon for a transfer location. Any location other than Computer or
        /// VendingMachine returns null, so code that draws the image has to allow for that.
        /// </summary>
        public static System.Drawing.Image TransferLocationToImage(GigaTouchGlobal.TransferLocation location)
        {
            System.Drawing.Image ImageResult = null;

            switch (location)
            {
                case GigaTouchGlobal.TransferLocation.Computer:
                    ImageResult = GigaTouch.Properties.Resources.Transfer_Computer;
                    break;
                case GigaTouchGlobal.TransferLocation.VendingMachine:
                    ImageResult = GigaTouch.Properties.Resources.Transfer_VM;
                    break;
            }

            return ImageResult;
        }

        /// <summary>
        /// Computer uses the same resource as in TransferLocationToImage, and Internet has its own
        /// icon. Any other value returns null.
        /// </summary>
        public static System.Drawing.Image PublishLocationToImage(GigaTouchGlobal.PublishLocation location)
        {
            System.Drawing.Image ImageResult = null;

            switch (location)
            {
                case GigaTouchGlobal.PublishLocation.Computer:
                    ImageResult = GigaTouch.Properties.Resources.Transfer_Computer;
                    break;
                case GigaTouchGlobal.PublishLocation.Internet:
                    ImageResult = GigaTouch.Properties.Resources.Transfer_Internet;
                    break;
            }

            return ImageResult;
        }

        public static System.Drawing.Image TransferObjectToImage(GigaTouchGlobal.TransferObject target)
        {
            // Unlike the location icons, an unknown transfer object gets the cmdEmpty image
            // instead of null.
            System.Drawing.Image ImageResult = GigaTouch.Properties.Resources.cmdEmpty;

            switch (target)
            {
                case GigaTouchGlobal.TransferObject.Picture:
                    ImageResult = GigaTouch.Properties.Resources.Node_Pictures;
                    break;
                case GigaTouchGlobal.TransferObject.SelectionPicture:
                    ImageResult = GigaTouch.Properties.Resources.Node_SelectionPictures;
                    break;
                case GigaTouchGlobal.TransferObject.Animation:
                    ImageResult = GigaTouch.Properties.Resources.Node_Animations;
                    break;
                case GigaTouchGlobal.TransferObject.Message:
                    ImageResult = GigaTouch.Properties.Resources.Node_Messages;
                    break;
                case GigaTouchGlobal.TransferObject.Setting:
                    ImageResult = GigaTouch.Properties.Resources.Node_Settings;
                    break;
                case GigaTouchGlobal.TransferObject.Font:
                    ImageResult = GigaTouch.Properties.Resources.Node_Fonts;
                    break;
                case GigaTouchGlobal.TransferObject.PlaylistItem:
                    ImageResult = GigaTouch.Properties.Resources.Node_PlaylistItems;
                    break;
            }

            return ImageResult;
        }

        /// <summary>
        /// Maps a return code to a status icon. Ok gets the ok icon, Unknown the help icon,
        /// PreparedToBeCopiedOnReboot the retry icon, and every other code the abort icon through
        /// the default branch.
        /// </summary>
        public static System.Drawing.Image ResultToPicture(GigaTouchGlobal.RetCodes pResult)
        {
            System.Drawing.Image ImageResult = GigaTouch.Properties.Resources.cmdEmpty;

            switch (pResult)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    ImageResult = GigaTouch.Properties.Resources.cmdOk;
                    break;

                default:
                    if (pResult == GigaTouchGlobal.RetCodes.Unknown)
                    {
                        ImageResult = GigaTouch.Properties.Resources.cmdShowHelp;
                    }
                    else if (pResult == GigaTouchGlobal.RetCodes.PreparedToBeCopiedOnReboot)
                    {
                        ImageResult = GigaTouch.Properties.Resources.cmdRetry;
                    }
                    else
                    {
                        ImageResult = GigaTouch.Properties.Resources.cmdAbort;
                    }
                    break;
            }

            return ImageResult;
        }

        /// <summary>
        /// Maps the five two-character machine type codes to family names and returns "UNKNOWN" for
        /// any other code. Each returned name is a project id that MMIModelFromProjectId accepts,
        /// and for each of the five codes that lookup gives the same model as
        /// MMIModelFromMachineType. "UNKNOWN" leads to Unknown on both paths.
        /// </summary>
        public static string MachineNameFromType(string pType)
        {
            string lResult = "UNKNOWN";

            switch (pType)
            {
                case "A8":
                    lResult = "ClickClick";
                    break;

                case "A4":
                    lResult = "Karisma";
                    break;

                case "8D":
                    lResult = "CantoTouch";
                    break;

                case "BC":
                    lResult = "SambaTop-Touch";
                    break;

                case "DE":
                    lResult = "Orchestra-Touch";
                    break;
            }

            return lResult;
        }

        public static System.Drawing.Color PlaylistStepStatusToColor(GigaTouch.Editors.editorPlaylists.PlaylistStepStatus pStatus)
        {
            // Each playlist step status has its own colour field. A status outside the four listed
            // uses the Empty colour.
            System.Drawing.Color lColor = GigaTouchGlobal.PlayListStepStatusColor_Empty;

            switch (pStatus)
            {
                case GigaTouch.Editors.editorPlaylists.PlaylistStepStatus.Empty:
                    lColor = GigaTouchGlobal.PlayListStepStatusColor_Empty;
                    break;
                case GigaTouch.Editors.editorPlaylists.PlaylistStepStatus.Configured:
                    lColor = GigaTouchGlobal.PlayListStepStatusColor_Configured;
                    break;
                case GigaTouch.Editors.editorPlaylists.PlaylistStepStatus.Selected:
                    lColor = GigaTouchGlobal.PlayListStepStatusColor_Selected;
                    break;
                case GigaTouch.Editors.editorPlaylists.PlaylistStepStatus.Previewing:
                    lColor = GigaTouchGlobal.PlayListStepStatusColor_Previewing;
                    break;
            }

            return lColor;
        }

        /// <summary>
        /// Returns an empty string for a state that is not listed, while SelectionStateToString
        /// below returns "Enabled" in the same case. The listed states give the same text in both
        /// methods.
        /// </summary>
        public static string SelectionStateToDescription(GigaTouchGlobal.SelectionState pState)
        {
            string lResult = "";

            switch (pState)
            {
                case GigaTouchGlobal.SelectionState.Enabled:
                    lResult = "Enabled";
                    break;

                case GigaTouchGlobal.SelectionState.Disabled:
                    lResult = "Disabled";
                    break;

                case GigaTouchGlobal.SelectionState.Dispensing:
                    lResult = "Dispensing";
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// Exact, case-sensitive match, with Enabled for unknown text. StringToSelectionState
        /// differs by skipping empty input and by passing the text through
        /// SystemUtil.GetFileName_noExt first.
        /// </summary>
        public static GigaTouchGlobal.SelectionState SelectionStateDescriptionToEnum(string pState)
        {
            GigaTouchGlobal.SelectionState lResult = GigaTouchGlobal.SelectionState.Enabled;

            switch (pState)
            {
                case "Enabled":
                    lResult = GigaTouchGlobal.SelectionState.Enabled;
                    break;

                case "Disabled":
                    lResult = GigaTouchGlobal.SelectionState.Disabled;
                    break;

                case "Dispensing":
                    lResult = GigaTouchGlobal.SelectionState.Dispensing;
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// Most object types map to their own enum name, but AnimationBox becomes "Animation" and
        /// PictureBox becomes "Picture". A value not listed returns an empty string.
        /// </summary>
        public static string ObjectTypeToObjectTypeName(GigaTouchGlobal.PreviewableScreenObject objType)
        {
            string lResult = "";

            switch (objType)
            {
                case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                    lResult = "Animation";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.BooleanInput:
                    lResult = "BooleanInput";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.Button:
                    lResult = "Button";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                    lResult = "DateTime";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.InputBox:
                    lResult = "InputBox";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.Label:
                    lResult = "Label";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
                    lResult = "LabelChar";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.List:
                    lResult = "List";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.PageScrollBar:
                    lResult = "PageScrollBar";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.ParameterKeyboard:
                    lResult = "ParameterKeyboard";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.Container:
                    lResult = "Container";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                    lResult = "Picture";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
                    lResult = "QRCodeBox";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                    lResult = "ProgressBar";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
                    lResult = "ScreenBackground";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                    lResult = "SelectionButton";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.SelectionKeyboard:
                    lResult = "SelectionKeyboard";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.Slider:
                    lResult = "Slider";
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.Unknown:
                    lResult = "Unknown";
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// Object types with no dedicated icon, such as InputBox, List and Container, get the
        /// cmdEmpty image. A value outside the switch returns null, so callers see two different
        /// "no icon" results.
        /// </summary>
        public static System.Drawing.Image ObjectTypeToObjectTypeIcon(GigaTouchGlobal.PreviewableScreenObject objType)
        {
            System.Drawing.Image lImageResult = null;

            switch (objType)
            {
                case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                    lImageResult = GigaTouch.Properties.Resources.objAnimationBox;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
                    lImageResult = GigaTouch.Properties.Resources.objBackground;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.Button:
                    lImageResult = GigaTouch.Properties.Resources.objButton;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.InputBox:
                case GigaTouchGlobal.PreviewableScreenObject.BooleanInput:
                    lImageResult = GigaTouch.Properties.Resources.cmdEmpty;
                    break;

                case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                    lImageResult = GigaTouch.Properties.Resources.objDateTime;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.Label:
                    lImageResult = GigaTouch.Properties.Resources.objLabel;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
                    lImageResult = GigaTouch.Properties.Resources.cmdEmpty;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.List:
                    lImageResult = GigaTouch.Properties.Resources.cmdEmpty;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.PageScrollBar:
                    lImageResult = GigaTouch.Properties.Resources.cmdEmpty;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.ParameterKeyboard:
                    lImageResult = GigaTouch.Properties.Resources.cmdEmpty;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.Container:
                    lImageResult = GigaTouch.Properties.Resources.cmdEmpty;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                    lImageResult = GigaTouch.Properties.Resources.objPictureBox;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
                    lImageResult = GigaTouch.Properties.Resources.objQRCodeBox;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                    lImageResult = GigaTouch.Properties.Resources.objProgressBar;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                    lImageResult = GigaTouch.Properties.Resources.objSelectionPicture;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.SelectionKeyboard:
                    lImageResult = GigaTouch.Properties.Resources.cmdEmpty;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.Slider:
                    lImageResult = GigaTouch.Properties.Resources.objSlider;
                    break;
                case GigaTouchGlobal.PreviewableScreenObject.Unknown:
                    lImageResult = GigaTouch.Properties.Resources.cmdEmpty;
                    break;
            }

            return lImageResult;
        }

        public static GigaTouchGlobal.ArchiveObject ArchiveObjectFromString(string pArchiveObject)
        {
            // Both "MMI" and "Package" read as Package. "Nothing", "Folder" and "Structure" match
            // their members, and any other text gives Nothing; matching is case-sensitive.
            GigaTouchGlobal.ArchiveObject lResult = GigaTouchGlobal.ArchiveObject.Nothing;

            switch (pArchiveObject)
            {
                case "Nothing":
                    lResult = GigaTouchGlobal.ArchiveObject.Nothing;
                    break;

                case "MMI":
                case "Package":
                    lResult = GigaTouchGlobal.ArchiveObject.Package;
                    break;

                case "Folder":
                    lResult = GigaTouchGlobal.ArchiveObject.Folder;
                    break;

                case "Structure":
                    lResult = GigaTouchGlobal.ArchiveObject.Structure;
                    break;
            }

            return lResult;
        }

        /// <summary>
        /// Writes the enum member name, so a value read from "MMI" is saved back as "Package".
        /// ArchiveObjectFromString accepts the name written for each of the four members it lists.
        /// </summary>
        public static string ArchiveObjectToString(GigaTouchGlobal.ArchiveObject pArchiveObject)
        {
            return pArchiveObject.ToString();
        }

        public static GigaTouchGlobal.SelectionState StringToSelectionState(string pState)
        {
            GigaTouchGlobal.SelectionState lResult = GigaTouchGlobal.SelectionState.Enabled;

            // An empty string keeps Enabled without calling the helper. Otherwise the text goes
            // through SystemUtil.GetFileName_noExt and the returned name is matched
            // case-sensitively; unknown names also give Enabled.
            if(pState != "")
            {
                switch (SystemUtil.GetFileName_noExt(pState))
                {
                    case "Enabled":
                        lResult = GigaTouchGlobal.SelectionState.Enabled;
                        break;
                    case "Disabled":
                        lResult = GigaTouchGlobal.SelectionState.Disabled;
                        break;
                    case "Dispensing":
                        lResult = GigaTouchGlobal.SelectionState.Dispensing;
                        break;
                }
            }

            return lResult;
        }

        public static string SelectionStateToString(GigaTouchGlobal.SelectionState pState)
        {
            // Any state not listed is written as "Enabled", the same fallback that
            // StringToSelectionState and SelectionStateDescriptionToEnum use, so such values read
            // back as Enabled.
            string lResult = "Enabled";

            switch (pState)
            {
                case GigaTouchGlobal.SelectionState.Enabled:
                    lResult = "Enabled";
                    break;
                case GigaTouchGlobal.SelectionState.Disabled:
                    lResult = "Disabled";
                    break;
                case GigaTouchGlobal.SelectionState.Dispensing:
                    lResult = "Dispensing";
                    break;
            }

            return lResult;
        }

        public static System.IO.FileAttributes FileAttributeNameToFileAttribute(string name)
        {
            System.IO.FileAttributes result = System.IO.FileAttributes.Normal;

            // Only space characters are trimmed from both ends. Tabs and other white space stay,
            // and a name containing them matches no case.
            name = name.TrimEnd(' ');
            name = name.TrimStart(' ');

            // One attribute name is matched per call, case-insensitively. A combined list such as
            // "Hidden, System" matches nothing and returns Normal, the same result as an unknown
            // name or "Normal" itself.
            switch (name.ToUpperInvariant())
            {
                case "ARCHIVE":
                    result = System.IO.FileAttributes.Archive;
                    break;
                case "COMPRESSED":
                    result = System.IO.FileAttributes.Compressed;
                    break;
                case "DEVICE":
                    result = System.IO.FileAttributes.Device;
                    break;
                case "DIRECTORY":
                    result = System.IO.FileAttributes.Directory;
                    break;
                case "ENCRYPTED":
                    result = System.IO.FileAttributes.Encrypted;
                    break;
                case "HIDDEN":
                    result = System.IO.FileAttributes.Hidden;
                    break;
                case "NORMAL":
                    result = System.IO.FileAttributes.Normal;
                    break;
                case "NOTCONTENTINDEXED":
                    result = System.IO.FileAttributes.NotContentIndexed;
                    break;
                case "OFFLINE":
                    result = System.IO.FileAttributes.Offline;
                    break;
                case "READONLY":
                    result = System.IO.FileAttributes.ReadOnly;
                    break;
                case "REPARSEPOINT":
                    result = System.IO.FileAttributes.ReparsePoint;
                    break;
                case "SPARSEFILE":
                    result = System.IO.FileAttributes.SparseFile;
                    break;
                case "SYSTEM":
                    result = System.IO.FileAttributes.System;
                    break;
                case "TEMPORARY":
                    result = System.IO.FileAttributes.Temporary;
                    break;
            }

            return result;
        }

        public static GigaTouchGlobal.TransferObject ModuleSubTypeToTransferObject(VallaNexEnums.MMIModuleSubtype pSubtype)
        {
            // Groups module subtypes into transfer categories. The pictures-archive and
            // startup-pictures subtypes both count as Picture, the selections archive and layout
            // info count as SelectionPicture, and so on. Every subtype not listed becomes Setting.
            GigaTouchGlobal.TransferObject Result = GigaTouchGlobal.TransferObject.Setting;

            switch (pSubtype)
            {
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                    Result = GigaTouchGlobal.TransferObject.Animation;
                    break;

                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                    Result = GigaTouchGlobal.TransferObject.Picture;
                    break;

                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
                    Result = GigaTouchGlobal.TransferObject.SelectionPicture;
                    break;

                case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                case VallaNexEnums.MMIModuleSubtype.FontsModule:
                    Result = GigaTouchGlobal.TransferObject.Font;
                    break;

                case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                    Result = GigaTouchGlobal.TransferObject.PlaylistItem;
                    break;

                default:
                    Result = GigaTouchGlobal.TransferObject.Setting;
                    break;
            }

            return Result;
        }

        public static GigaTouch.Editors.editorPlaylists.ContentConnectionMode PlaylistSelectionPlayCharToEnum(char pC)
        {
            GigaTouch.Editors.editorPlaylists.ContentConnectionMode lRes = GigaTouch.Editors.editorPlaylists.ContentConnectionMode.Rotation;

            // Only an upper-case 'D' means Direct; every other character, including 'P' and 'd',
            // means Rotation. PlaylistSelectionPlayEnumToChar writes Rotation as 'P', so 'D' and
            // 'P' both round-trip.
            if (pC == 'D')
            {
                lRes = GigaTouch.Editors.editorPlaylists.ContentConnectionMode.Direct;
            }
            else
            {
                lRes = GigaTouch.Editors.editorPlaylists.ContentConnectionMode.Rotation;
            }

            return lRes;
        }

        public static char PlaylistSelectionPlayEnumToChar(GigaTouch.Editors.editorPlaylists.ContentConnectionMode pC)
        {
            char lRes = 'P';

            // Direct is written as 'D' and every other mode as 'P'.
            if (pC == GigaTouch.Editors.editorPlaylists.ContentConnectionMode.Direct)
            {
                lRes = 'D';
            }
            else
            {
                lRes = 'P';
            }

            return lRes;
        }

        public static GigaTouchGlobal.MediaType GetMediaTypeFromExtension(string pExtension)
        {
            GigaTouchGlobal.MediaType lRes = GigaTouchGlobal.MediaType.None;

            // One leading dot is removed and the rest is lower-cased, so ".JPG", "jpg" and "Jpg"
            // all give Picture. Only the listed extensions are recognised: ".gif", ".tiff" and
            // "..png" return None. A null extension throws at StartsWith.
            if (pExtension.StartsWith("."))
            {
                pExtension = pExtension.Substring(1);
            }

            pExtension = pExtension.ToLower();

            switch (pExtension)
            {
                case "png":
                case "jpg":
                case "jpeg":
                case "bmp":
                case "tif":
                    lRes = GigaTouchGlobal.MediaType.Picture;
                    break;

                case "mp4":
                case "mp2":
                case "avi":
                case "mpg":
                case "mpeg":
                    lRes = GigaTouchGlobal.MediaType.Animation;
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.MediaType MediaTypeCharToEnum (char pC)
        {
            GigaTouchGlobal.MediaType lRes = GigaTouchGlobal.MediaType.None;

            // Only 'A' means Animation and every other character means Picture, so this method
            // never returns None even though lRes starts as None.
            if (pC == 'A')
            {
                lRes = GigaTouchGlobal.MediaType.Animation;
            }
            else
            {
                lRes = GigaTouchGlobal.MediaType.Picture;
            }

            return lRes;
        }

        public static char MediaTypeEnumToChar(GigaTouchGlobal.MediaType pC)
        {
            char lRes = 'P';

            // Animation is written as 'A' and everything else as 'P'. None is therefore written as
            // 'P' and read back by MediaTypeCharToEnum as Picture.
            if (pC == GigaTouchGlobal.MediaType.Animation)
            {
                lRes = 'A';
            }
            else
            {
                lRes = 'P';
            }

            return lRes;
        }

        public static GigaTouchGlobal.MediaType MediaTypeFromString(string pType)
        {
            GigaTouchGlobal.MediaType lRes = GigaTouchGlobal.MediaType.None;

            // This is the string form of MediaTypeCharToEnum: only "A" exactly gives Animation,
            // while "a", "" and null give Picture.
            if (pType == "A")
            {
                lRes = GigaTouchGlobal.MediaType.Animation;
            }
            else
            {
                lRes = GigaTouchGlobal.MediaType.Picture;
            }

            return lRes;
        }

        public static string MediaTypeToString(GigaTouchGlobal.MediaType pType)
        {
            string lRes = "P";

            // Same mapping as MediaTypeEnumToChar, as a string: Animation is "A", and None or
            // Picture is "P".
            if (pType == GigaTouchGlobal.MediaType.Animation)
            {
                lRes = "A";
            }
            else
            {
                lRes = "P";
            }

            return lRes;
        }

        public static bool MediaSoundFromChar(char pC)
        {
            bool lRes = false;

            // Sound is on only for 'E'. Any other character, including 'e', reads as off.
            if (pC == 'E')
            {
                lRes = true;
            }
            else
            {
                lRes = false;
            }

            return lRes;
        }

        public static bool MediaSoundFromString(string pType)
        {
            bool lRes = false;
            
            // The string form has the opposite fallback to MediaSoundFromChar: only "D" turns
            // sound off, and every other value, including "" and null, reads as on. A flag written
            // with MediaSoundToString reads back unchanged.
            if (pType == "D")
            {
                lRes = false;
            }
            else
            {
                lRes = true;
            }

            return lRes;
        }

        public static char MediaSoundToChar(bool pC)
        {
            bool lEnabled = true;
            char lRes = 'D';

            // true becomes 'E' and false becomes 'D', the characters MediaSoundFromChar reads.
            if (pC == lEnabled)
            {
                lRes = 'E';
            }
            else
            {
                lRes = 'D';
            }

            return lRes;
        }

        public static string MediaSoundToString(bool pType)
        {
            string lRes = "D";

            // false becomes "D" and true becomes "E", the same letters as the char form.
            if (pType == false)
            {
                lRes = "D";
            }
            else
            {
                lRes = "E";
            }

            return lRes;
        }

        public static string MenuTypeToString(GigaTouchGlobal.MenuType pType)
        {
            string lRes = "";

            // Each MenuType maps to its menu name with a Menu suffix. A value not listed returns
            // an empty string, which MenuTypeFromString reads back as mtTech.
            switch (pType)
            {
                case GigaTouchGlobal.MenuType.mtClean:
                    lRes = "CleanMenu";
                    break;
                case GigaTouchGlobal.MenuType.mtFiller:
                    lRes = "FillerMenu";
                    break;
                case GigaTouchGlobal.MenuType.mtTech:
                    lRes = "TechMenu";
                    break;
                case GigaTouchGlobal.MenuType.mtTouch:
                    lRes = "TouchMenu";
                    break;
                case GigaTouchGlobal.MenuType.mtUsb:
                    lRes = "UsbMenu";
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.MenuType MenuTypeFromString(string pType)
        {
            // Unknown or empty names fall back to mtTech, and matching is exact and
            // case-sensitive.
            GigaTouchGlobal.MenuType lRes = GigaTouchGlobal.MenuType.mtTech;

            switch (pType)
            {
                case "CleanMenu":
                    lRes = GigaTouchGlobal.MenuType.mtClean;
                    break;
                case "FillerMenu":
                    lRes = GigaTouchGlobal.MenuType.mtFiller;
                    break;
                case "TechMenu":
                    lRes = GigaTouchGlobal.MenuType.mtTech;
                    break;
                case "TouchMenu":
                    lRes = GigaTouchGlobal.MenuType.mtTouch;
                    break;
                case "UsbMenu":
                    lRes = GigaTouchGlobal.MenuType.mtUsb;
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.Tribool CheckStateToTribool(CheckState pState)
        {
            GigaTouchGlobal.Tribool lRes = GigaTouchGlobal.Tribool.False;

            // Maps the three check-box states one to one: Checked to True, Unchecked to False and
            // Indeterminate to Partially. TriboolToCheckState is the exact inverse for these three
            // values.
            switch (pState)
            {
                case CheckState.Checked:
                    lRes = GigaTouchGlobal.Tribool.True;
                    break;
                case CheckState.Unchecked:
                    lRes = GigaTouchGlobal.Tribool.False;
                    break;
                case CheckState.Indeterminate:
                    lRes = GigaTouchGlobal.Tribool.Partially;
                    break;
            }

            return lRes;
        }

        public static CheckState TriboolToCheckState(GigaTouchGlobal.Tribool pState)
        {
            CheckState lRes = CheckState.Unchecked;

            // Any Tribool value outside the three listed gives Unchecked.
            switch (pState)
            {
                case GigaTouchGlobal.Tribool.True:
                    lRes = CheckState.Checked;
                    break;
                case GigaTouchGlobal.Tribool.False:
                    lRes = CheckState.Unchecked;
                    break;
                case GigaTouchGlobal.Tribool.Partially:
                    lRes = CheckState.Indeterminate;
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.PopupButtons MessageBoxButtonsToPopupButtons(MessageBoxButtons pBtn)
        {
            GigaTouchGlobal.PopupButtons lRes = GigaTouchGlobal.PopupButtons.ForceCancel;

            // Each listed MessageBoxButtons value has a PopupButtons value of the same name. Any
            // other value falls back to ForceCancel, which MessageBoxButtonsFromPopupButtons turns
            // into YesNo on the way back.
            switch (pBtn)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    lRes = GigaTouchGlobal.PopupButtons.AbortRetryIgnore;
                    break;
                case MessageBoxButtons.OK:
                    lRes = GigaTouchGlobal.PopupButtons.OK;
                    break;
                case MessageBoxButtons.OKCancel:
                    lRes = GigaTouchGlobal.PopupButtons.OKCancel;
                    break;
                case MessageBoxButtons.RetryCancel:
                    lRes = GigaTouchGlobal.PopupButtons.RetryCancel;
                    break;
                case MessageBoxButtons.YesNo:
                    lRes = GigaTouchGlobal.PopupButtons.YesNo;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    lRes = GigaTouchGlobal.PopupButtons.YesNoCancel;
                    break;
            }
           
            return lRes;
        }

        public static MessageBoxButtons MessageBoxButtonsFromPopupButtons(GigaTouchGlobal.PopupButtons pBtn)
        {
            MessageBoxButtons lRes = MessageBoxButtons.OK;

            // OK is also the result for any PopupButtons value not listed.
            switch (pBtn)
            {
                case GigaTouchGlobal.PopupButtons.AbortRetryIgnore:
                    lRes = MessageBoxButtons.AbortRetryIgnore;
                    break;
                case GigaTouchGlobal.PopupButtons.OK:
                    lRes = MessageBoxButtons.OK;
                    break;
                case GigaTouchGlobal.PopupButtons.OKCancel:
                    lRes = MessageBoxButtons.OKCancel;
                    break;
                case GigaTouchGlobal.PopupButtons.RetryCancel:
                    lRes = MessageBoxButtons.RetryCancel;
                    break;
                case GigaTouchGlobal.PopupButtons.YesNo:
                case GigaTouchGlobal.PopupButtons.ForceCancel:     // There is nothing on the fly mode, so force yesno
                    lRes = MessageBoxButtons.YesNo;
                    break;
                case GigaTouchGlobal.PopupButtons.YesNoCancel:
                    lRes = MessageBoxButtons.YesNoCancel;
                    break;
            }

            return lRes;
        }

        public static string ScreenSaverTypeToString(GigaTouchGlobal.ScreenSaverType pType)
        {
            string lRes = "Bubble";

            // Both screen saver kinds are written by name, and anything else is written as
            // "Bubble", which is also what ScreenSaverTypeStringToEnum falls back to when reading.
            switch (pType)
            {
                case GigaTouchGlobal.ScreenSaverType.Bubble:
                    lRes = "Bubble";
                    break;
                case GigaTouchGlobal.ScreenSaverType.Screen:
                    lRes = "Screen";
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.ScreenSaverType ScreenSaverTypeStringToEnum(string pType)
        {
            GigaTouchGlobal.ScreenSaverType lRes = GigaTouchGlobal.ScreenSaverType.Bubble;

            // Exact, case-sensitive match; unknown text gives Bubble.
            switch (pType)
            {
                case "Bubble":
                    lRes = GigaTouchGlobal.ScreenSaverType.Bubble;
                    break;
                case "Screen":
                    lRes = GigaTouchGlobal.ScreenSaverType.Screen;
                    break;
            }

            return lRes;
        }

        public static string PictureBoxMoveTypeToString(GigaTouchGlobal.PictureBoxMoveType pType)
        {
            string lRes = "Static";

            // Any move type not listed is written as "Static", the same default
            // PictureBoxMoveTypeStringToEnum uses when reading.
            switch (pType)
            {
                case GigaTouchGlobal.PictureBoxMoveType.Bubble:
                    lRes = "Bubble";
                    break;
                case GigaTouchGlobal.PictureBoxMoveType.Static:
                    lRes = "Static";
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.PictureBoxMoveType PictureBoxMoveTypeStringToEnum(string pType)
        {
            GigaTouchGlobal.PictureBoxMoveType lRes = GigaTouchGlobal.PictureBoxMoveType.Static;

            // Exact match on the two names; unknown text gives Static.
            switch (pType)
            {
                case "Bubble":
                    lRes = GigaTouchGlobal.PictureBoxMoveType.Bubble;
                    break;
                case "Static":
                    lRes = GigaTouchGlobal.PictureBoxMoveType.Static;
                    break;
            }

            return lRes;
        }

        public static string MenuOperationEnumToString(GigaTouchGlobal.MenuOperation pMenuOperation)
        {
            string lRes = "";

            // The stored names do not always match the members: MenuTable is written as "Tables"
            // and MessagesXml as "Messages". A value not listed gives an empty string, which
            // MenuOperationStringToEnum reads back as MenuTable.
            switch(pMenuOperation)
            {
                case GigaTouchGlobal.MenuOperation.MenuDirectives:
                    lRes = "Directives";
                    break;
                case GigaTouchGlobal.MenuOperation.MenuFlowchart:
                    lRes = "Flowchart";
                    break;
                case GigaTouchGlobal.MenuOperation.MenuTable:
                    lRes = "Tables";
                    break;
                case GigaTouchGlobal.MenuOperation.MessagesXml:
                    lRes = "Messages";
                    break;
                case GigaTouchGlobal.MenuOperation.StringFiles:
                    lRes = "StringFiles";
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.MenuOperation MenuOperationStringToEnum(string pMenuOperation)
        {
            GigaTouchGlobal.MenuOperation lRes = GigaTouchGlobal.MenuOperation.MenuTable;

            // Exact match on the stored names; unknown text falls back to MenuTable.
            switch (pMenuOperation)
            {
                case "Directives":
                    lRes = GigaTouchGlobal.MenuOperation.MenuDirectives;
                    break;
                case "Flowchart":
                    lRes = GigaTouchGlobal.MenuOperation.MenuFlowchart;
                    break;
                case "Tables":
                    lRes = GigaTouchGlobal.MenuOperation.MenuTable;
                    break;
                case "Messages":
                    lRes = GigaTouchGlobal.MenuOperation.MessagesXml;
                    break;
                case "StringFiles":
                    lRes = GigaTouchGlobal.MenuOperation.StringFiles;
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.MMIModel MMIModelFromString(string pValue)
        {
            GigaTouchGlobal.MMIModel lRes = GigaTouchGlobal.MMIModel.Unknown;

            // Accepts either the numeric code or the model name in each case group, and both give
            // the same model. Codes 0 to 22 select specific models, and codes 100 to 105 select
            // each family's generic model. The text must match exactly, so " 5", "05" or a
            // lower-case name give Unknown. Some accepted names differ from the member they
            // select, so a member's ToString text may not parse back.
            switch (pValue)
            {
                case "0":
                case "CantoTouch_Classic":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_Standard;
                    break;
                case "1":
                case "CantoTouch_Lavazza":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_Lavazza;
                    break;
                case "2":
                case "CantoTouch_Darea":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_DareaTSB;
                    break;
                case "3":
                case "CantoTouch_Renlalix":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_CafeRenlalix;
                    break;
                case "4":
                case "CantoTouch_SelectaA":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_SelectaAustria;
                    break;
                case "5":
                case "CantoTouch_Batteria":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_Batteria;
                    break;
                case "6":
                case "Karisma_Classic":
                    lRes = GigaTouchGlobal.MMIModel.Karisma_1;
                    break;
                case "7":
                case "ClickClick_Ferrara":
                    lRes = GigaTouchGlobal.MMIModel.ClickClick_Ferrara;
                    break;
                case "8":
                case "ClickClick_Lioni":
                    lRes = GigaTouchGlobal.MMIModel.ClickClick_Lioni;
                    break;
                case "9":
                case "Mirante_1_10":
                    lRes = GigaTouchGlobal.MMIModel.Mirante_1;
                    break;
                case "10":
                case "Mirante_2_0":
                    lRes = GigaTouchGlobal.MMIModel.Mirante_2;
                    break;
                case "11":
                case "SambaTouch_1":
                    lRes = GigaTouchGlobal.MMIModel.SambaTouch_1;
                    break;
                case "12" :
                case "CantoTouch_BatteriaBlue":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_BatteriaBlue;
                    break;
                case "13":
                case "CantoTouch_IVS":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_IVS;
                    break;
                case "14":
                case "CantoTouch_BRASANOR":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_BRASANOR;
                    break;
                case "15":
                case "CantoTouch_Tower":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_Tower;
                    break;
                case "16":
                case "CantoTouch_TTI":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_TTI;
                    break;
                case "17":
                case "CantoTouch_DareaTSD":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_DareaTSD;
                    break;
                    
                case "18":
                case "CantoTouch_Tordetix":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_Tordetix;
                    break;

                case "19":
                case "CantoTouch_LavazzaTSLNplus":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_LavazzaTSLNplus;
                    break;

                case "20":
                case "Karisma_2":
                    lRes = GigaTouchGlobal.MMIModel.Karisma_2;
                    break;

                case "21":
                case "CantoTouch_TSC":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_TSC;
                    break;

                case "22":
                case "OrchestraTouch_1":
                    lRes = GigaTouchGlobal.MMIModel.OrchestraTouch_1;
                    break;

                case "100":
                case "CantoTouch_Generic":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_Generic;
                    break;
                case "101":
                case "Karisma_Generic":
                    lRes = GigaTouchGlobal.MMIModel.Karisma_Generic;
                    break;
                case "102":
                case "ClickClick_Generic":
                    lRes = GigaTouchGlobal.MMIModel.ClickClick_Generic;
                    break;
                case "103":
                case "Mirante_Generic":
                    lRes = GigaTouchGlobal.MMIModel.Mirante_Generic;
                    break;
                case "104":
                case "SambaTouch_Generic":
                    lRes = GigaTouchGlobal.MMIModel.SambaTouch_Generic;
                    break;
                case "105":
                case "OrchestraTouch_Generic":
                    lRes = GigaTouchGlobal.MMIModel.OrchestraTouch_Generic;
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.MMIModel MMIModelFromProjectId(string pValue)
        {
            GigaTouchGlobal.MMIModel lRes = GigaTouchGlobal.MMIModel.Unknown;

            // Only five project ids map to a model, each to its family's generic model. The other
            // listed ids and any unlisted text give Unknown. Matching is exact, including the
            // spaces and hyphens in multi-word ids.
            switch (pValue)
            {
                case "BrioUP":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Canto":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "CantoTouch":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_Generic;
                    break;
                case "ClickClick":
                    lRes = GigaTouchGlobal.MMIModel.ClickClick_Generic;
                    break;
                case "Concerto":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Diesis":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Festival Classic":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Festival":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Karisma":
                    lRes = GigaTouchGlobal.MMIModel.Karisma_Generic;
                    break;
                case "Krea":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Melodia":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Melodia SL":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Mirante":
                    lRes = GigaTouchGlobal.MMIModel.Mirante_Generic;
                    break;
                case "Opera FBI":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Opera":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Rock":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Samba Classic":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "SambaTop":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "SambaTop-Touch":
                    lRes = GigaTouchGlobal.MMIModel.SambaTouch_Generic;
                    break;
                case "Solista":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Tango":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
                case "Orchestra-Touch":
                    lRes = GigaTouchGlobal.MMIModel.OrchestraTouch_Generic;
                    break;
                case "Orchestra":
                    lRes = GigaTouchGlobal.MMIModel.Unknown;
                    break;
            }

            return lRes;

        }

        public static GigaTouchGlobal.MMIModel MMIModelFromMachineType (string pValue)
        {
            GigaTouchGlobal.MMIModel lRes = GigaTouchGlobal.MMIModel.Unknown;

            // Maps the same five two-character codes as MachineNameFromType straight to each
            // family's generic model. Any other code gives Unknown.
            switch (pValue)
            {
                case "8D":
                    lRes = GigaTouchGlobal.MMIModel.CantoTouch_Generic;
                    break;
                case "A8":
                    lRes = GigaTouchGlobal.MMIModel.ClickClick_Generic;
                    break;
                case "A4":
                    lRes = GigaTouchGlobal.MMIModel.Karisma_Generic;
                    break;
                case "BC":
                    lRes = GigaTouchGlobal.MMIModel.SambaTouch_Generic;
                    break;
                case "DE":
                    lRes = GigaTouchGlobal.MMIModel.OrchestraTouch_Generic;
                    break;
            }

            return lRes;
        }

        public static string ProjectIdFromMMIModel(GigaTouchGlobal.MMIModel pValue)
        {
            string lRes = "UNKNOWN";

            // Every specific and generic model of a family maps to that family's project id.
            // Converting back through MMIModelFromProjectId therefore gives the generic model: the
            // model MMIModelFromString returns for "3" comes back as its family's generic model.
            // Unknown and unlisted values give "UNKNOWN".
            switch (pValue)
            {
                case GigaTouchGlobal.MMIModel.CantoTouch_Standard:
                case GigaTouchGlobal.MMIModel.CantoTouch_Lavazza:
                case GigaTouchGlobal.MMIModel.CantoTouch_DareaTSB:
                case GigaTouchGlobal.MMIModel.CantoTouch_CafeRenlalix:
                case GigaTouchGlobal.MMIModel.CantoTouch_SelectaAustria:
                case GigaTouchGlobal.MMIModel.CantoTouch_Batteria:
                case GigaTouchGlobal.MMIModel.CantoTouch_BatteriaBlue:
                case GigaTouchGlobal.MMIModel.CantoTouch_IVS:
                case GigaTouchGlobal.MMIModel.CantoTouch_BRASANOR:
                case GigaTouchGlobal.MMIModel.CantoTouch_Tower:
                case GigaTouchGlobal.MMIModel.CantoTouch_TTI:
                case GigaTouchGlobal.MMIModel.CantoTouch_DareaTSD:
                case GigaTouchGlobal.MMIModel.CantoTouch_Tordetix:
                case GigaTouchGlobal.MMIModel.CantoTouch_LavazzaTSLNplus:
                case GigaTouchGlobal.MMIModel.CantoTouch_TSC:
                case GigaTouchGlobal.MMIModel.CantoTouch_Generic:
                    lRes = "CantoTouch";
                    break;
                case GigaTouchGlobal.MMIModel.ClickClick_Ferrara:
                case GigaTouchGlobal.MMIModel.ClickClick_Lioni:
                case GigaTouchGlobal.MMIModel.ClickClick_Generic:
                    lRes = "ClickClick";
                    break;
                case GigaTouchGlobal.MMIModel.Karisma_1:
                case GigaTouchGlobal.MMIModel.Karisma_2:
                case GigaTouchGlobal.MMIModel.Karisma_Generic:
                    lRes = "Karisma";
                    break;
                case GigaTouchGlobal.MMIModel.Mirante_1:
                case GigaTouchGlobal.MMIModel.Mirante_2:
                case GigaTouchGlobal.MMIModel.Mirante_Generic:
                    lRes = "Mirante";
                    break;
                case GigaTouchGlobal.MMIModel.SambaTouch_1:
                case GigaTouchGlobal.MMIModel.SambaTouch_Generic:
                    lRes = "SambaTop-Touch";
                    break;
                case GigaTouchGlobal.MMIModel.OrchestraTouch_1:
                case GigaTouchGlobal.MMIModel.OrchestraTouch_Generic:
                    lRes = "Orchestra-Touch";
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.ChangeLogEntryType ChangeLogEntryTypeFromString(string pType)
        {
            GigaTouchGlobal.ChangeLogEntryType lRes = GigaTouchGlobal.ChangeLogEntryType.Improvement;

            // Two entry types are recognised; any other text, including a lower-case spelling,
            // gives Improvement.
            switch (pType)
            {
                case "Improvement":
                    lRes = GigaTouchGlobal.ChangeLogEntryType.Improvement;
                    break;
                case "BugFix":
                    lRes = GigaTouchGlobal.ChangeLogEntryType.BugFix;
                    break;
            }

            return lRes;
        }

        public static string ChangeLogEntryTypeToString(GigaTouchGlobal.ChangeLogEntryType pType)
        {
            string lRes = "Improvement";

            // Unlisted values are written as "Improvement", which is also the read fallback.
            switch (pType)
            {
                case GigaTouchGlobal.ChangeLogEntryType.Improvement:
                    lRes = "Improvement";
                    break;
                case GigaTouchGlobal.ChangeLogEntryType.BugFix:
                    lRes = "BugFix";
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.ChangeLogSecurityLevel ChangeLogSecurityLevelFromString(string pType)
        {
            GigaTouchGlobal.ChangeLogSecurityLevel lRes = GigaTouchGlobal.ChangeLogSecurityLevel.Everyone;

            // Four level names are matched exactly; unknown text gives Everyone.
            switch (pType)
            {
                case "Everyone":
                    lRes = GigaTouchGlobal.ChangeLogSecurityLevel.Everyone;
                    break;
                case "SuperLavazza":
                    lRes = GigaTouchGlobal.ChangeLogSecurityLevel.SuperLavazza;
                    break;
                case "BetaTester":
                    lRes = GigaTouchGlobal.ChangeLogSecurityLevel.BetaTester;
                    break;
                case "SuperUser":
                    lRes = GigaTouchGlobal.ChangeLogSecurityLevel.SuperUser;
                    break;
            }

            return lRes;
        }

        public static string ChangeLogSecurityLevelToString(GigaTouchGlobal.ChangeLogSecurityLevel pType)
        {
            string lRes = "Everyone";

            // Writes the same four names that ChangeLogSecurityLevelFromString reads, and
            // "Everyone" for unlisted values.
            switch (pType)
            {
                case GigaTouchGlobal.ChangeLogSecurityLevel.Everyone:
                    lRes = "Everyone";
                    break;
                case GigaTouchGlobal.ChangeLogSecurityLevel.SuperLavazza:
                    lRes = "SuperLavazza";
                    break;
                case GigaTouchGlobal.ChangeLogSecurityLevel.BetaTester:
                    lRes = "BetaTester";
                    break;
                case GigaTouchGlobal.ChangeLogSecurityLevel.SuperUser:
                    lRes = "SuperUser";
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.PlaylistManagementMode PlaylistManagementModeFromString(string pMode)
        {
            GigaTouchGlobal.PlaylistManagementMode lRes = GigaTouchGlobal.PlaylistManagementMode.Classic;

            // Only the exact text "International" selects International. Everything else,
            // including "international" and null, selects Classic.
            if(pMode == "International")
            {
                lRes = GigaTouchGlobal.PlaylistManagementMode.International;
            }
            else
            {
                lRes = GigaTouchGlobal.PlaylistManagementMode.Classic;
            }

            return lRes;
        }

        public static string PlaylistManagementModeToString(GigaTouchGlobal.PlaylistManagementMode pMode)
        {
            string lRes = "Classic";

            // Writes the two modes by name and "Classic" for anything else, so values round-trip
            // through PlaylistManagementModeFromString.
            switch (pMode)
            {
                case GigaTouchGlobal.PlaylistManagementMode.Classic:
                    lRes = "Classic";
                    break;
                case GigaTouchGlobal.PlaylistManagementMode.International:
                    lRes = "International";
                    break;
            }

            return lRes;
        }

        public static GigaTouch.Editors.editorPlaylists.ContentConnectionMode SelectionPlayConnectionModeFromString(string pMode)
        {
            GigaTouch.Editors.editorPlaylists.ContentConnectionMode lRes = GigaTouch.Editors.editorPlaylists.ContentConnectionMode.Direct;

            // The fallback here is Direct. In PlaylistSelectionPlayCharToEnum any unknown
            // character gives Rotation instead. Only the exact text "Rotation" selects Rotation.
            if (pMode == "Rotation")
            {
                lRes = GigaTouch.Editors.editorPlaylists.ContentConnectionMode.Rotation;
            }
            else
            {
                lRes = GigaTouch.Editors.editorPlaylists.ContentConnectionMode.Direct;
            }

            return lRes;
        }

        public static string SelectionPlayConnectionModeToString(GigaTouch.Editors.editorPlaylists.ContentConnectionMode pMode)
        {
            string lRes = "Direct";

            // Direct is also written for any mode not listed, and it reads back as Direct.
            switch (pMode)
            {
                case GigaTouch.Editors.editorPlaylists.ContentConnectionMode.Direct:
                    lRes = "Direct";
                    break;
                case GigaTouch.Editors.editorPlaylists.ContentConnectionMode.Rotation:
                    lRes = "Rotation";
                    break;
            }

            return lRes;
        }

        public static GigaTouch.Editors.editorPlaylists.PlaylistType PlaylistTypeFromString(string pMode)
        {
            GigaTouch.Editors.editorPlaylists.PlaylistType lRes = GigaTouch.Editors.editorPlaylists.PlaylistType.None;
            // Six playlist type names are recognised exactly; unknown text gives None.
            switch (pMode)
            {
                case "None":
                    lRes = GigaTouch.Editors.editorPlaylists.PlaylistType.None;
                    break;
                case "Direct":
                    lRes = GigaTouch.Editors.editorPlaylists.PlaylistType.Direct;
                    break;
                case "Rotation":
                    lRes = GigaTouch.Editors.editorPlaylists.PlaylistType.Rotation;
                    break;
                case "Standby":
                    lRes = GigaTouch.Editors.editorPlaylists.PlaylistType.Standby;
                    break;
                case "Disabled":
                    lRes = GigaTouch.Editors.editorPlaylists.PlaylistType.Disabled;
                    break;
                case "Dispensing":
                    lRes = GigaTouch.Editors.editorPlaylists.PlaylistType.Dispensing;
                    break;

            }

            return lRes;
        }

        public static string PlaylistTypeToString(GigaTouch.Editors.editorPlaylists.PlaylistType pMode)
        {
            string lRes = "None";

            // None has no case of its own and, like any unlisted value, is covered by the "None"
            // starting value.
            switch (pMode)
            {
                case GigaTouch.Editors.editorPlaylists.PlaylistType.Standby:
                    lRes = "Standby";
                    break;
                case GigaTouch.Editors.editorPlaylists.PlaylistType.Disabled:
                    lRes = "Disabled";
                    break;
                case GigaTouch.Editors.editorPlaylists.PlaylistType.Direct:
                    lRes = "Direct";
                    break;
                case GigaTouch.Editors.editorPlaylists.PlaylistType.Rotation:
                    lRes = "Rotation";
                    break;
                case GigaTouch.Editors.editorPlaylists.PlaylistType.Dispensing:
                    lRes = "Dispensing";
                    break;
            }

            return lRes;
        }

        public static bool UnknowableBoolToBool(GigaTouchGlobal.UnknowableBool pValue)
        {
            bool lRes = false;

            // Only True gives true. False and Unknown both give false, so the unknown state is
            // lost.
            if (pValue == GigaTouchGlobal.UnknowableBool.True)
            {
                lRes = true;
            }
            else
            {
                lRes = false;
            }

            return lRes;
        }

        public static GigaTouchGlobal.UnknowableBool BoolToUnkowableBool(bool pValue)
        {
            bool lTrue = true;
            GigaTouchGlobal.UnknowableBool lRes = GigaTouchGlobal.UnknowableBool.Unknown;

            // Never returns Unknown: true maps to True and false maps to False.
            if (pValue == lTrue)
            {
                lRes = GigaTouchGlobal.UnknowableBool.True;
            }
            else
            {
                lRes = GigaTouchGlobal.UnknowableBool.False;
            }

            return lRes;
        }

        public static string RssFeedModeToString(GigaTouchGlobal.RssFeedMode pValue)
        {
            string lRes = "Disabled";

            // Writes the three RSS feed modes by name; the default branch writes "Disabled" for
            // anything else.
            switch (pValue)
            {
                case GigaTouchGlobal.RssFeedMode.Disabled:
                    lRes = "Disabled";
                    break;
                case GigaTouchGlobal.RssFeedMode.Offline:
                    lRes = "Offline";
                    break;
                case GigaTouchGlobal.RssFeedMode.Online:
                    lRes = "Online";
                    break;
                default:
                    lRes = "Disabled";
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.RssFeedMode RssFeedModeFromString(string pValue)
        {
            GigaTouchGlobal.RssFeedMode lRes = GigaTouchGlobal.RssFeedMode.Disabled;

            // Exact match; unknown text gives Disabled.
            switch (pValue)
            {
                case "Disabled":
                    lRes = GigaTouchGlobal.RssFeedMode.Disabled;
                    break;
                case "Offline":
                    lRes = GigaTouchGlobal.RssFeedMode.Offline;
                    break;
                case "Online":
                    lRes = GigaTouchGlobal.RssFeedMode.Online;
                    break;
            }

            return lRes;
        }

        public static string PackageSubPackageTypeToString(GigaTouchGlobal.PackageSubPackageType pType)
        {
            string lRes = "None";

            // Writes each of the six sub-package types by name; unlisted values give "None".
            switch (pType)
            {
                case GigaTouchGlobal.PackageSubPackageType.None:
                    lRes = "None";
                    break;
                case GigaTouchGlobal.PackageSubPackageType.MMI:
                    lRes = "MMI";
                    break;
                case GigaTouchGlobal.PackageSubPackageType.Playlist:
                    lRes = "Playlist";
                    break;
                case GigaTouchGlobal.PackageSubPackageType.Setup:
                    lRes = "Setup";
                    break;
                case GigaTouchGlobal.PackageSubPackageType.Database:
                    lRes = "Database";
                    break;
                case GigaTouchGlobal.PackageSubPackageType.Planogram:
                    lRes = "Planogram";
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.PackageSubPackageType PackageSubPackageTypeFromString(string pType)
        {
            GigaTouchGlobal.PackageSubPackageType lRes = GigaTouchGlobal.PackageSubPackageType.None;

            // Reads the names written by PackageSubPackageTypeToString; unknown text gives None.
            switch (pType)
            {
                case "None":
                    lRes = GigaTouchGlobal.PackageSubPackageType.None;
                    break;
                case "MMI":
                    lRes = GigaTouchGlobal.PackageSubPackageType.MMI;
                    break;
                case "Playlist":
                    lRes = GigaTouchGlobal.PackageSubPackageType.Playlist;
                    break;
                case "Setup":
                    lRes = GigaTouchGlobal.PackageSubPackageType.Setup;
                    break;
                case "Database":
                    lRes = GigaTouchGlobal.PackageSubPackageType.Database;
                    break;
                case "Planogram":
                    lRes = GigaTouchGlobal.PackageSubPackageType.Planogram;
                    break;
            }

            return lRes;
        }

        public static string PackageSubPackageStatusToString(GigaTouchGlobal.PackageSubPackageStatus pType)
        {
            string lRes = "None";

            // Writes the four statuses by name, and "None" for anything else.
            switch (pType)
            {
                case GigaTouchGlobal.PackageSubPackageStatus.None:
                    lRes = "None";
                    break;
                case GigaTouchGlobal.PackageSubPackageStatus.Ok:
                    lRes = "Ok";
                    break;
                case GigaTouchGlobal.PackageSubPackageStatus.Warning:
                    lRes = "Warning";
                    break;
                case GigaTouchGlobal.PackageSubPackageStatus.Error:
                    lRes = "Error";
                    break;
            }

            return lRes;
        }

        public static GigaTouchGlobal.PackageSubPackageStatus PackageSubPackageStatusFromString(string pType)
        {
            GigaTouchGlobal.PackageSubPackageStatus lRes = GigaTouchGlobal.PackageSubPackageStatus.None;

            // Exact match on the status names; unknown text gives None.
            switch (pType)
            {
                case "None":
                    lRes = GigaTouchGlobal.PackageSubPackageStatus.None;
                    break;
                case "Ok":
                    lRes = GigaTouchGlobal.PackageSubPackageStatus.Ok;
                    break;
                case "Warning":
                    lRes = GigaTouchGlobal.PackageSubPackageStatus.Warning;
                    break;
                case "Error":
                    lRes = GigaTouchGlobal.PackageSubPackageStatus.Error;
                    break;
            }

            return lRes;
        }

        public static string ToPointedDecimal(decimal pValue)
		{
			// decimal.ToString() formats with the current culture and keeps the value's scale, so
			// 1.50m prints with two decimals. Every occurrence of the separator returned by
			// LocalizationManager.GetDecimalSeparator is then replaced with a dot. With a comma
			// separator, "1,5" becomes "1.5".
			return pValue.ToString().Replace(GigaTouch.Localization.LocalizationManager.GetDecimalSeparator(), ".");
        }

		public static decimal FromPointedDecimal(string pValue)
		{
			// Reverses ToPointedDecimal: dots become the separator from
			// LocalizationManager.GetDecimalSeparator, then decimal.Parse reads the text with the
			// current culture. With a comma separator, "2.75" becomes "2,75" and parses to 2.75.
			// Text that is not a number throws FormatException, and null throws at Replace.
			pValue = pValue.Replace(".", GigaTouch.Localization.LocalizationManager.GetDecimalSeparator());
			return decimal.Parse(pValue);
		}

		public static System.Windows.Media.Color ToMediaColor(System.Drawing.Color pValue)
		{
			// All four channels, alpha included, are copied byte for byte, so ToDrawingColor gives
			// the same ARGB values back.
			return System.Windows.Media.Color.FromArgb(pValue.A, pValue.R, pValue.G, pValue.B);
		}

		public static System.Drawing.Color ToDrawingColor(System.Windows.Media.Color pValue)
		{
			// The result is built with FromArgb, so == treats it as unequal to a named colour such
			// as Color.Red even when the ARGB values match. Compare ToArgb() values when a
			// round-tripped colour must be checked.
			return System.Drawing.Color.FromArgb(pValue.A, pValue.R, pValue.G, pValue.B);
		}
	}
}
