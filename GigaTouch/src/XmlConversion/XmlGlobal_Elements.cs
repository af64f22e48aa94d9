/*
 * Holds the XML-serializable global settings: font definitions, named global values, screen-saver
 * entries and the global picture table. Each serialized attribute is a string property. Where the
 * program needs a typed value, an XmlIgnore twin property converts to and from that string, so the
 * XML keeps the text it was given. List wrappers copy the list handed to their setter or
 * constructor and return their internal list from the getter. XmlGlobal_Font also builds a
 * System.Drawing.Font through a chain of fallbacks, and XmlGlobal_Pictures edits the inherited
 * Pictures list and reports whether a removed file name is still referenced.
 */
using GigaTouch.GTGlobal;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Font definition for one Id. Its field initializers match the values the parameterless
    /// constructor passes to Init_Global_Font, so a font read from XML keeps these values for any
    /// attribute the XML leaves out.
    /// </summary>
    public class XmlGlobal_Font
    {
        /// <summary>
        /// -1 is the value the parameterless constructors and the null-copy case store, so it marks
        /// a font that has not been given an Id.
        /// </summary>
        private int id = -1;
        [XmlAttribute("Id")]
        public int Id
        {
            set
            {
                id = value;
            }
            get
            {
                return id;
            }
        }
        private string name = "Arial";
        [XmlAttribute("Name")]
        public string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }
        private int size = 10;
        [XmlAttribute("Size")]
        public int Size
        {
            set
            {
                size = value;
            }
            get
            {
                return size;
            }
        }
        private string sizeUm = "Pt";
        [XmlAttribute("SizeUm")]
        public string SizeUm
        {
            set
            {
                sizeUm = value;
            }
            get
            {
                return sizeUm;
            }
        }
        /// <summary>
        /// The flag is kept as the raw attribute text so it is written back exactly as read; the
        /// Bold property below is the interpreted view of the same field.
        /// </summary>
        private string bold = "false";
        [XmlAttribute("Bold")]
        public string BoldString
        {
            set
            {
                bold = value;
            }
            get
            {
                return bold;
            }
        }
        [XmlIgnore]
        public bool Bold
        {
            set
            {
                // Writes lowercase "true"/"false", so a value read as "TRUE" becomes "true" once
                // it is assigned through this property.
                bold = (value == true ? "true" : "false");
            }
            get
            {
                // Compares case-insensitively with "true", so "True" and "TRUE" both read as true,
                // and any other text (for example "1" or "yes") reads as false.
                return bold.ToUpperInvariant() == "true".ToUpperInvariant() ? true : false;
            }
        }
        private string italic = "false";
        [XmlAttribute("Italic")]
        public string ItalicString
        {
            set
            {
                italic = value;
            }
            get
            {
                return italic;
            }
        }
        [XmlIgnore]
        public bool Italic
        {
            set
            {
                // Same rule as Bold: a bool is written back as lowercase "true" or "false".
                italic = (value == true ? "true" : "false");
            }
            get
            {
                // Case-insensitive match against "true"; any other text gives false.
                return italic.ToUpperInvariant() == "true".ToUpperInvariant() ? true : false;
            }
        }
        private string underline = "false";
        [XmlAttribute("Underline")]
        public string UnderlineString
        {
            set
            {
                underline = value;
            }
            get
            {
                return underline;
            }
        }
        [XmlIgnore]
        public bool Underline
        {
            set
            {
                // Stores lowercase text, as the other flag setters do.
                underline = (value == true ? "true" : "false");
            }
            get
            {
                // Only a case-insensitive "true" gives true.
                return underline.ToUpperInvariant() == "true".ToUpperInvariant() ? true : false;
            }
        }
        private string strikeout = "false";
        [XmlAttribute("Strikeout")]
        public string StrikeoutString
        {
            set
            {
                strikeout = value;
            }
            get
            {
                return strikeout;
            }
        }
        [XmlIgnore]
        public bool Strikeout
        {
            set
            {
                // Stores lowercase text, as the other flag setters do.
                strikeout = (value == true ? "true" : "false");
            }
            get
            {
                // Only a case-insensitive "true" gives true.
                return strikeout.ToUpperInvariant() == "true".ToUpperInvariant() ? true : false;
            }
        }
        /// <summary>
        /// The serialized colour; rgbColor holds its numeric twin, and each setter updates the
        /// other so the two stay in step.
        /// </summary>
        private string rgbColorString = "#000000FF";
        [XmlAttribute("RGBColor")]
        public string RgbColorString
        {
            set
            {
                // The string is stored first and then parsed, so rgbColor always reflects the text
                // just assigned.
                rgbColorString = value;
                // ConversionManager turns the text into the numeric value that Equals later
                // compares.
                rgbColor = GigaTouch.GTGlobal.ConversionManager.StringToExadecimal(rgbColorString);
            }
            get
            {
                return rgbColorString;
            }
        }
        /// <summary>
        /// Has no initializer; every constructor fills it through the RgbColorString setter or by
        /// copying it from another font.
        /// </summary>
        private long rgbColor;
        [XmlIgnore]
        public long RgbColor
        {
            set
            {
                rgbColor = value;
                // The reverse conversion regenerates the string, so after this set the serialized
                // text is whatever ExadecimalToString produces, not text supplied by the caller.
                rgbColorString = GigaTouch.GTGlobal.ConversionManager.ExadecimalToString(rgbColor);
            }
            get
            {
                return rgbColor;
            }
        }
        /// <summary>
        /// Unlike the style flags, this one is stored as a real bool, and only the string property
        /// converts it.
        /// </summary>
        private bool readOnly = false;
        [XmlAttribute("GTReadOnly")]
        [System.ComponentModel.DefaultValue("false")]
        public string ReadOnlyString
        {
            get
            {
                // bool.ToString yields "True" or "False" with a capital letter, so this is the
                // text that serialization emits.
                return readOnly.ToString();
            }
            set
            {
                // Case-insensitive comparison: only some casing of "true" sets the flag; any other
                // text clears it.
                readOnly = (value.ToUpper() == "true".ToUpper() ? true : false);
            }
        }
        [XmlIgnore]
        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                readOnly = value;
            }
        }
        //
        // Constructors
        //
        public XmlGlobal_Font() : base()
        {
            // Besides giving defaults to callers, this parameterless constructor is the one
            // XmlSerializer needs; going through Init_Global_Font also computes rgbColor from the
            // default colour string.
            Init_Global_Font(-1, "Arial", 10, "Pt", "false", "false", "false", "false", "#000000FF", false);
        }
        public XmlGlobal_Font(int pId, string pName, int pSize) : base()
        {
            // Name, Id and size are set, and every other value takes the same defaults as the
            // parameterless constructor.
            Init_Global_Font(pId, pName, pSize, "Pt", "false", "false", "false", "false", "#000000FF", false);
        }
        public XmlGlobal_Font(int pId, string pName, int pSize, string pRgbColorString) : base()
        {
            // Like the previous overload, but with a caller-supplied colour string that is parsed
            // at once into rgbColor.
            Init_Global_Font(pId, pName, pSize, "Pt", "false", "false", "false", "false", pRgbColorString, false);
        }
        public XmlGlobal_Font(int pId, string pName, int pSize, string pSizeUm, string pBold, string pItalic, string pUnderline, string pStrikeout, string pRgbColorString) : base()
        {
            Init_Global_Font(pId, pName, pSize, pSizeUm, pBold, pItalic, pUnderline, pStrikeout, pRgbColorString, false);
        }
        public XmlGlobal_Font(int pId, string pName, int pSize, string pSizeUm, string pBold, string pItalic, string pUnderline, string pStrikeout, string pRgbColorString, bool pReadOnly) : base()
        {
            Init_Global_Font(pId, pName, pSize, pSizeUm, pBold, pItalic, pUnderline, pStrikeout, pRgbColorString, pReadOnly);
        }
        /// <summary>
        /// Assigns the fields directly, so the style strings are stored verbatim and not normalised
        /// to lowercase. Only the colour goes through its property.
        /// </summary>
        private void Init_Global_Font(int pId, string pName, int pSize, string pSizeUm, string pBold, string pItalic, string pUnderline, string pStrikeout, string pRgbColorString, bool pReadOnly)
        {
            id = pId;
            name = pName;
            size = pSize;
            sizeUm = pSizeUm;
            bold = pBold;
            italic = pItalic;
            underline = pUnderline;
            strikeout = pStrikeout;
            // Uses the property rather than the field so that rgbColor is parsed from the same
            // text in one step.
            RgbColorString = pRgbColorString;
            readOnly = pReadOnly;
        }
        /// <summary>
        /// A constructor for make a copy.
        /// </summary>        
        public XmlGlobal_Font(XmlGlobal_Font pCopy)
        {
            // The style flags are copied through the bool properties, so the copy normalises them.
            // For example, a source BoldString of "TRUE" becomes "true" in the copy. Both colour
            // fields are copied as they are, without parsing again.
            if (pCopy != null)
            {
                id = pCopy.Id;
                name = pCopy.Name;
                size = pCopy.Size;
                sizeUm = pCopy.SizeUm;
                Bold = pCopy.Bold;
                Italic = pCopy.Italic;
                Underline = pCopy.Underline;
                Strikeout = pCopy.Strikeout;
                rgbColor = pCopy.RgbColor;
                rgbColorString = pCopy.RgbColorString;
                readOnly = pCopy.ReadOnly;
            }
            else
            {
                // A null source yields the same defaults as the parameterless constructor.
                Init_Global_Font(-1, "Arial", 10, "Pt", "false", "false", "false", "false", "#000000FF", false);
            }
        }

        public override string ToString()
        {
            // Delegates with indentation level 0.
            return (ToString(0));
        }
        public string ToString(int tabLevel)
        {
            // Begins with a newline and the indentation from StringManager.AddTab, so containers
            // can append fonts one after another at tabLevel + 1. The flags appear as their raw
            // strings, and " ReadOnly" is added only when the flag is set.
            string result = Environment.NewLine + StringManager.AddTab(tabLevel) +
                            "Font: Id=" + id.ToString() + "\t Size=" + size.ToString() +
                            " SizeUm=" + sizeUm.ToString() +
                            " Name=" + name +
                            " Bold=" + bold +
                            " Italic=" + italic +
                            " Underline=" + underline +
                            " Strikeout=" + strikeout +
                            " Color=" + rgbColorString +
                            (readOnly ? " ReadOnly" : "");
            return (result);
        }

        /// <summary>
        /// Equals override version
        /// </summary>
        /// <returns>True if both elements have the same id, name, size, style and color.</returns>
        public override bool Equals(Object obj)
        {
            // Requires the exact same runtime type, so an instance of a derived class is never
            // equal to a base instance. Name uses ordinal, case-sensitive string equality. The
            // four styles compare as interpreted bools, so "TRUE" and "true" match. Colour
            // compares the numeric value. SizeUm and ReadOnly are not compared, so fonts that
            // differ only in those values are equal.
            bool result = false;
            if ((obj != null)
                    && (obj.GetType() == this.GetType())
                    && (((XmlGlobal_Font)obj).Id == this.Id)
                    && (((XmlGlobal_Font)obj).Name == this.Name)
                    && (((XmlGlobal_Font)obj).Size == this.Size)
                    && (((XmlGlobal_Font)obj).Bold == this.Bold)
                    && (((XmlGlobal_Font)obj).Italic == this.Italic)
                    && (((XmlGlobal_Font)obj).Underline == this.Underline)
                    && (((XmlGlobal_Font)obj).Strikeout == this.Strikeout)
                    && (((XmlGlobal_Font)obj).RgbColor == this.RgbColor))
            {
                result = true;
            }
            return (result);
        }
        /// <summary>
        /// Get HashCode override version.
        /// </summary>
        /// <returns>Previously computed</returns>
        public override int GetHashCode()
        {
            // Returns the Object hash code, which depends on the instance rather than on the
            // fields that Equals compares.
            return base.GetHashCode();
        }
        /// <summary>
        /// Get a Font of .NET type to be applied to a GDI+ elements.
        /// </summary>
        /// <returns>Ok/det</returns>
        public GigaTouchGlobal.RetCodes GetSystemDrawingFont(decimal pScrZoom,
                                                            PrivateFontCollection pMMIFonts,
                                                            out System.Drawing.Font pResult,
                                                            out Color pColor)
        {
            // Stays Ok unless a caught exception occurs or a matching custom family offers none of
            // the styles tried below.
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            System.Drawing.FontStyle par_FontStyle = System.Drawing.FontStyle.Regular;
            // The out values are given defaults before the try, so the caller gets a null font and
            // black if the colour conversion throws.
            pResult = null;
            pColor = Color.Black;
            try
            {
                // The colour is parsed from the string form, not from the numeric rgbColor field.
                pColor = GigaTouch.GTGlobal.ConversionManager.StringToColor(RgbColorString);

                // Each flag either replaces Regular or is ORed in, so the result is the OR of
                // every set flag. For example, Bold plus Underline gives Bold | Underline, and no
                // flags leaves Regular.
                par_FontStyle = System.Drawing.FontStyle.Regular;
                if (Bold)
                {
                    if (par_FontStyle != System.Drawing.FontStyle.Regular)
                    {
                        par_FontStyle |= System.Drawing.FontStyle.Bold;
                    }
                    else
                    {
                        par_FontStyle = System.Drawing.FontStyle.Bold;
                    }
                }
                if (Italic)
                {
                    if (par_FontStyle != System.Drawing.FontStyle.Regular)
                    {
                        par_FontStyle |= System.Drawing.FontStyle.Italic;
                    }
                    else
                    {
                        par_FontStyle = System.Drawing.FontStyle.Italic;
                    }
                }
                if (Underline)
                {
                    if (par_FontStyle != System.Drawing.FontStyle.Regular)
                    {
                        par_FontStyle |= System.Drawing.FontStyle.Underline;
                    }
                    else
                    {
                        par_FontStyle = System.Drawing.FontStyle.Underline;
                    }
                }
                if (Strikeout)
                {
                    if (par_FontStyle != System.Drawing.FontStyle.Regular)
                    {
                        par_FontStyle |= System.Drawing.FontStyle.Strikeout;
                    }
                    else
                    {
                        par_FontStyle = System.Drawing.FontStyle.Strikeout;
                    }
                }

                //Get the right Font
                try
                {
                    // Size is scaled by the zoom in decimal arithmetic and then cast to float. For
                    // example, Size 10 at zoom 1.5 gives 15.0 in the unit that
                    // StringToGraphicsUnit maps from SizeUm.
                    pResult = new System.Drawing.Font(Name,
                                                    (float)((decimal)Size * pScrZoom),
                                                    par_FontStyle,
                                                    GigaTouch.GTGlobal.ConversionManager.StringToGraphicsUnit(SizeUm));
                }
                catch
                {
                    // If the requested combined style fails, the chain retries the same family and
                    // size with Regular, then Bold, then Italic, then Underline, and keeps the
                    // first that succeeds.
                    try
                    {
                        pResult = new System.Drawing.Font(Name,
                                                        (float)((decimal)Size * pScrZoom),
                                                        System.Drawing.FontStyle.Regular,
                                                        GigaTouch.GTGlobal.ConversionManager.StringToGraphicsUnit(SizeUm));
                    }
                    catch
                    {
                        try
                        {
                            pResult = new System.Drawing.Font(Name,
                                                            (float)((decimal)Size * pScrZoom),
                                                            System.Drawing.FontStyle.Bold,
                                                            GigaTouch.GTGlobal.ConversionManager.StringToGraphicsUnit(SizeUm));
                        }
                        catch
                        {
                            try
                            {
                                pResult = new System.Drawing.Font(Name,
                                                                (float)((decimal)Size * pScrZoom),
                                                                System.Drawing.FontStyle.Italic,
                                                                GigaTouch.GTGlobal.ConversionManager.StringToGraphicsUnit(SizeUm));
                            }
                            catch
                            {
                                try
                                {
                                    pResult = new System.Drawing.Font(Name,
                                                                    (float)((decimal)Size * pScrZoom),
                                                                    System.Drawing.FontStyle.Underline,
                                                                    GigaTouch.GTGlobal.ConversionManager.StringToGraphicsUnit(SizeUm));
                                }
                                catch
                                {
                                    // The last resort is the system default family at the scaled
                                    // size. This Font constructor uses Regular style and point
                                    // units, so SizeUm is ignored here.
                                    pResult = new Font(SystemFonts.DefaultFont.FontFamily,
                                                        (float)((decimal)Size * pScrZoom));
                                }
                            }
                        }
                    }
                }
                //If I found something but different from what I needed
                if (pResult.FontFamily.Name != Name)
                {
                    //Scan again the collections of custom MMI fonts
                    if (pMMIFonts != null)
                    {
                        // Reached only when the created font's family name differs from Name, as
                        // when GDI+ substitutes another family for a name that is not installed,
                        // and only if a private collection was passed. The loop then searches that
                        // collection for a family whose name matches exactly.
                        for (int Count = 0; Count < pMMIFonts.Families.Length; Count++)
                        {
                            if (pMMIFonts.Families[Count].Name == Name)
                            {
                                // For a matching family, the preference order is the requested
                                // style, then Regular, Bold and Italic. The first style the family
                                // reports as available is used.
                                if (pMMIFonts.Families[Count].IsStyleAvailable(par_FontStyle))
                                {
                                    pResult = new System.Drawing.Font(pMMIFonts.Families[Count],
                                                                        (float)((decimal)Size * pScrZoom),
                                                                        par_FontStyle,
                                                                        GigaTouch.GTGlobal.ConversionManager.StringToGraphicsUnit(SizeUm));
                                }
                                else if (pMMIFonts.Families[Count].IsStyleAvailable(System.Drawing.FontStyle.Regular))
                                {
                                    pResult = new System.Drawing.Font(pMMIFonts.Families[Count],
                                                                        (float)((decimal)Size * pScrZoom),
                                                                        System.Drawing.FontStyle.Regular,
                                                                        GigaTouch.GTGlobal.ConversionManager.StringToGraphicsUnit(SizeUm));
                                }
                                else if (pMMIFonts.Families[Count].IsStyleAvailable(System.Drawing.FontStyle.Bold))
                                {
                                    pResult = new System.Drawing.Font(pMMIFonts.Families[Count],
                                                                        (float)((decimal)Size * pScrZoom),
                                                                        System.Drawing.FontStyle.Bold,
                                                                        GigaTouch.GTGlobal.ConversionManager.StringToGraphicsUnit(SizeUm));
                                }
                                else if (pMMIFonts.Families[Count].IsStyleAvailable(System.Drawing.FontStyle.Italic))
                                {
                                    pResult = new System.Drawing.Font(pMMIFonts.Families[Count],
                                                                        (float)((decimal)Size * pScrZoom),
                                                                        System.Drawing.FontStyle.Italic,
                                                                        GigaTouch.GTGlobal.ConversionManager.StringToGraphicsUnit(SizeUm));
                                }
                                else
                                {
                                    // The family has none of the four styles tried, so the font is
                                    // cleared and the result set to Fail. Because the loop breaks
                                    // only on a non-null font, a later family with the same name
                                    // can still supply one, but the result stays Fail.
                                    pResult = null;
                                    result = GigaTouchGlobal.RetCodes.Fail;
                                }
                                // Stops at the first matching family that produced a font. If no
                                // family matches, the substituted font from the first phase is
                                // returned with Ok.
                                if (pResult != null)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any other exception ends the method with the code returned by WriteException.
                // pResult then holds whatever had been assigned before the failure.
                result = GigaTouchGlobal.WriteException(exc);
            }
            return (result);
        }
    }

    /// <summary>
    /// A named global value with a default and a save setting. All three values are plain strings
    /// stored verbatim, and nothing here interprets them.
    /// </summary>
    public class XmlGlobal_Global
    {
        private string name = "";
        [XmlAttribute("Name")]
        public string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }
        private string defaultValue = "";
        [XmlAttribute("Default")]
        public string Default
        {
            set
            {
                defaultValue = value;
            }
            get
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// Defaults to "false" both here and in the constructors that omit the save setting.
        /// </summary>
        private string saveValue = "false";
        [XmlAttribute("SaveValue")]
        public string SaveValue
        {
            set
            {
                saveValue = value;
            }
            get
            {
                return saveValue;
            }
        }
        public XmlGlobal_Global() : base()
        {
            // Every constructor funnels through Init_Global_Global. This overload gives an empty
            // name and default and a save setting of "false".
            Init_Global_Global("", "", "false");
        }
        public XmlGlobal_Global(string pName, string pDefaultValue) : base()
        {
            Init_Global_Global(pName, pDefaultValue, "false");
        }
        public XmlGlobal_Global(string pName, string pDefaultValue, string pSaveValue) : base()
        {
            Init_Global_Global(pName, pDefaultValue, pSaveValue);
        }
        private void Init_Global_Global(string pName, string pDefaultValue, string pSaveValue)
        {
            name = pName;
            defaultValue = pDefaultValue;
            saveValue = pSaveValue;
        }
        /// <summary>
        /// A constructor for make a copy.
        /// </summary>        
        public XmlGlobal_Global(XmlGlobal_Global pCopy)
        {
            // Copies the three strings. A null source falls back to the parameterless defaults.
            if (pCopy != null)
            {
                name = pCopy.Name;
                defaultValue = pCopy.Default;
                saveValue = pCopy.SaveValue;
            }
            else
            {
                Init_Global_Global("", "", "false");
            }
        }
        public override string ToString()
        {
            return (ToString(0));
        }
        public string ToString(int tabLevel)
        {
            // Starts with a newline and indentation, following the same layout as the font
            // ToString.
            string result = Environment.NewLine + StringManager.AddTab(tabLevel) +
                            "Global: Name=" + name + " Default=" + defaultValue.ToString() +
                            " SaveValue=" + saveValue;
            return (result);
        }
    }

    /// <summary>
    /// One screen-saver configuration. Enabled is kept as raw text with no bool twin, so the value
    /// written back is exactly the value read.
    /// </summary>
    public class XmlGlobal_ScreenSaver
    {
        private string enabled = "false";
        [XmlAttribute("Enabled")]
        public string Enabled
        {
            set
            {
                enabled = value;
            }
            get
            {
                return enabled;
            }
        }
        /// <summary>
        /// With DefaultValue(-1), XmlSerializer omits the attribute when the value is -1. On
        /// reading, a missing attribute leaves the -1 initializer in place.
        /// </summary>
        private int screenId = -1;
        [XmlAttribute("ScreenId")]
        [System.ComponentModel.DefaultValue(-1)]
        public int ScreenId
        {
            set
            {
                screenId = value;
            }
            get
            {
                return screenId;
            }
        }
        /// <summary>
        /// The field default of 20 matches the value the parameterless constructor passes.
        /// </summary>
        private int timeOut = 20;
        [XmlAttribute("TimeOut")]
        public int TimeOut
        {
            set
            {
                timeOut = value;
            }
            get
            {
                return timeOut;
            }
        }
        private int pictureId = -1;
        [XmlAttribute("PictureId")]
        public int PictureId
        {
            set
            {
                pictureId = value;
            }
            get
            {
                return pictureId;
            }
        }
        /// <summary>
        /// Has no initializer, so it holds the enum's zero value until a constructor runs. The
        /// constructors without explicit values set Bubble.
        /// </summary>
        private GigaTouchGlobal.ScreenSaverType type;
        [XmlAttribute("Type")]
        public string TypeString
        {
            set
            {
                // The XML text is mapped to the enum by ConversionManager. The getter maps it back
                // the same way, so the attribute text is regenerated rather than kept.
                type = GigaTouch.GTGlobal.ConversionManager.ScreenSaverTypeStringToEnum(value);
            }
            get
            {
                return GigaTouch.GTGlobal.ConversionManager.ScreenSaverTypeToString(type);
            }
        }
        [XmlIgnore]
        public GigaTouchGlobal.ScreenSaverType Type
        {
            set
            {
                type = value;
            }
            get
            {
                return type;
            }
        }
        private int stepSec = 50;
        [XmlAttribute("StepSec")]
        public int StepSec
        {
            set
            {
                stepSec = value;
            }
            get
            {
                return stepSec;
            }
        }
        /// <summary>
        /// One string holding the disabled screen identifiers. It is stored and written as is, with
        /// no parsing here.
        /// </summary>
        private string disabledScreensId = "";
        [XmlAttribute("DisabledScreensId")]
        public string DisabledScreensId
        {
            set
            {
                disabledScreensId = value;
            }
            get
            {
                return disabledScreensId;
            }
        }

        //
        // Constructors
        //
        public XmlGlobal_ScreenSaver() : base()
        {
            // Supplies the same defaults as the field initializers, plus Bubble as the type.
            Init_Global_ScreenSaver("false", -1, 20, -1, 50, GigaTouchGlobal.ScreenSaverType.Bubble, "");
        }
        public XmlGlobal_ScreenSaver(string pEnabled, int pScreenId, int pTimeOut, int pPictureId, int pStepSec, GigaTouchGlobal.ScreenSaverType pType, string pDeisabledScreensIds) : base()
        {
            // The parameter spelling pDeisabledScreensIds is kept as it stands. Values are stored
            // without any validation.
            Init_Global_ScreenSaver(pEnabled, pScreenId, pTimeOut, pPictureId, pStepSec, pType, pDeisabledScreensIds);
        }
        private void Init_Global_ScreenSaver(string pEnabled, int pScreenId, int pTimeOut, int pPictureId, int pStepSec, GigaTouchGlobal.ScreenSaverType pType, string pDeisabledScreensIds)
        {
            enabled = pEnabled;
            screenId = pScreenId;
            timeOut = pTimeOut;
            pictureId = pPictureId;
            stepSec = pStepSec;
            type = pType;
            disabledScreensId = pDeisabledScreensIds;
        }
        /// <summary>
        /// A constructor for make a copy.
        /// </summary>        
        public XmlGlobal_ScreenSaver(XmlGlobal_ScreenSaver pCopy)
        {
            // Copies every field, including the enum. A null source gets the parameterless
            // defaults.
            if (pCopy != null)
            {
                enabled = pCopy.Enabled;
                screenId = pCopy.ScreenId;
                timeOut = pCopy.TimeOut;
                pictureId = pCopy.PictureId;
                stepSec = pCopy.StepSec;
                type = pCopy.Type;
                disabledScreensId = pCopy.DisabledScreensId;
            }
            else
            {
                Init_Global_ScreenSaver("false", -1, 20, -1, 50, GigaTouchGlobal.ScreenSaverType.Bubble, "");
            }
        }
        public override string ToString()
        {
            return (ToString(0));
        }
        public string ToString(int tabLevel)
        {
            // The type is printed with the enum's own ToString, which can differ from the text
            // ConversionManager writes to XML.
            string result = Environment.NewLine + StringManager.AddTab(tabLevel) +
                            "ScreenSaver: Enabled=" + enabled + " ScreenId=" + screenId.ToString() +
                            " TimeOut=" + timeOut.ToString() + " PictureId=" + pictureId.ToString() +
                            " StepSec=" + stepSec.ToString() +
                            " Type=" + type.ToString() +
                            " DisabledScreensId=" + disabledScreensId;
            return (result);
        }
    }
    /// <summary>
    /// Wraps the list of screen-saver entries. Because XmlElement is applied to the list, each
    /// entry is serialized as a repeated ScreenSavers element directly under the parent, with no
    /// wrapping element.
    /// </summary>
    public class XmlGlobal_ScreenSavers
    {
        private List<XmlGlobal_ScreenSaver> screenSavers;
        [XmlElement("ScreenSavers")]
        public List<XmlGlobal_ScreenSaver> ScreenSavers
        {
            set
            {
                // The setter stores a new list holding the same item references. Later changes to
                // the caller's list do not affect this one, but edits to the shared items do.
                screenSavers = new List<XmlGlobal_ScreenSaver>(value);
            }
            get
            {
                // Returns the internal list itself, so callers can add and remove entries in
                // place.
                return screenSavers;
            }
        }
        public XmlGlobal_ScreenSavers() : base()
        {
            // A null argument produces an empty list, so the list is never null after
            // construction.
            Init_Global_ScreenSavers(null);
        }
        public XmlGlobal_ScreenSavers(List<XmlGlobal_ScreenSaver> pScreenSavers) : base()
        {
            Init_Global_ScreenSavers(pScreenSavers);
        }
        private void Init_Global_ScreenSavers(List<XmlGlobal_ScreenSaver> pScreenSavers)
        {
            if (pScreenSavers != null)
            {
                screenSavers = new List<XmlGlobal_ScreenSaver>(pScreenSavers);
            }
            else
            {
                screenSavers = new List<XmlGlobal_ScreenSaver>();
            }
        }
        /// <summary>
        /// A constructor for make a copy.
        /// </summary>        
        public XmlGlobal_ScreenSavers(XmlGlobal_ScreenSavers pCopy)
        {
            if (pCopy != null)
            {
                // Copies the other wrapper's list into a new list. The XmlGlobal_ScreenSaver
                // objects themselves are shared, not duplicated.
                screenSavers = new List<XmlGlobal_ScreenSaver>(pCopy.ScreenSavers);
            }
            else
            {
                Init_Global_ScreenSavers(null);
            }
        }
        public override string ToString()
        {
            return (ToString(0));
        }
        public string ToString(int tabLevel)
        {
            // Writes the header without a leading newline. Each entry adds its own newline and one
            // more level of indentation.
            string result = "";
            if (screenSavers != null)
            {
                result += StringManager.AddTab(tabLevel) + "ScreenSavers";
                foreach (XmlGlobal_ScreenSaver xml_Save in screenSavers)
                {
                    result += xml_Save.ToString(tabLevel + 1);
                }
            }
            return (result);
        }
    }
    /// <summary>
    /// Wraps the font list in the same way. Each font is serialized as a repeated Font element, the
    /// setter and constructors copy the list, and the getter exposes the internal list.
    /// </summary>
    public class XmlGlobal_Fonts
    {
        private List<XmlGlobal_Font> fonts;
        [XmlElement("Font")]
        public List<XmlGlobal_Font> Fonts
        {
            set
            {
                // New list, same font objects: a shallow copy.
                fonts = new List<XmlGlobal_Font>(value);
            }
            get
            {
                return fonts;
            }
        }
        public XmlGlobal_Fonts() : base()
        {
            // A null argument yields an empty list rather than null.
            Init_Global_Fonts(null);
        }
        public XmlGlobal_Fonts(List<XmlGlobal_Font> pFonts) : base()
        {
            Init_Global_Fonts(pFonts);
        }
        private void Init_Global_Fonts(List<XmlGlobal_Font> pFonts)
        {
            if (pFonts != null)
            {
                fonts = new List<XmlGlobal_Font>(pFonts);
            }
            else
            {
                fonts = new List<XmlGlobal_Font>();
            }
        }
        /// <summary>
        /// A constructor for make a copy.
        /// </summary>        
        public XmlGlobal_Fonts(XmlGlobal_Fonts pCopy)
        {
            if (pCopy != null)
            {
                // Shallow copy: both wrappers then refer to the same XmlGlobal_Font instances.
                fonts = new List<XmlGlobal_Font>(pCopy.Fonts);
            }
            else
            {
                Init_Global_Fonts(null);
            }
        }
        public override string ToString()
        {
            return (ToString(0));
        }
        public string ToString(int tabLevel)
        {
            // The header has no newline. Each font's ToString supplies the line break and
            // indentation for its own line.
            string result = "";
            if (fonts != null)
            {
                result += StringManager.AddTab(tabLevel) + "Fonts";
                foreach (XmlGlobal_Font xml_Font in fonts)
                {
                    result += xml_Font.ToString(tabLevel + 1);
                }
            }
            return (result);
        }
    }
    /// <summary>
    /// The global picture table, built on XmlCommon_Pictures. The methods here edit the inherited
    /// Pictures list in place and return Ok, except for the exception paths and the lookups that
    /// report PictureNotFound.
    /// </summary>
    public class XmlGlobal_Pictures : XmlCommon_Pictures
    {
        //
        // Constructors
        //
        public XmlGlobal_Pictures() : base()
        {
            // -1 is passed for both the minimum and maximum Id whenever no range is given.
            Init_Common_Pictures(-1, -1, null);
        }
        public XmlGlobal_Pictures(List<XmlCommon_Picture> pPictures) : base()
        {
            Init_Common_Pictures(-1, -1, pPictures);
        }
        public XmlGlobal_Pictures(Int32 pMinId, Int32 pMaxId, List<XmlCommon_Picture> pPictures) : base()
        {
            Init_Common_Pictures(pMinId, pMaxId, pPictures);
        }
        /// <summary>
        /// A constructor for make a copy.
        /// </summary>        
        public XmlGlobal_Pictures(XmlGlobal_Pictures pCopy)
        {
            // The copy passes the source's range and Pictures list to the base initializer.
            if (pCopy != null)
            {
                Init_Common_Pictures(pCopy.MinId, pCopy.MaxId, pCopy.Pictures);
            }
            else
            {
                Init_Common_Pictures(-1, -1, null);
            }
        }
        /// <summary>
        /// Get the Index element of the table from an item Id.
        /// </summary>
        /// <param name="pId"></param>
        /// <returns>Index if found or -1 if not found.</returns>
        public int GetPictureIndex(int pId)
        {
            // FindIndex returns the position of the first picture with that Id. The result is -1
            // when there is none or when the list is null.
            int result = -1;
            if (Pictures != null)
            {
                result = Pictures.FindIndex(delegate (XmlCommon_Picture p) { return p.Id == pId; });
            }
            return result;
        }
        public GigaTouchGlobal.RetCodes AddPictureDefinition(Int32 pId, string pName, string pGroup, Int32 pDesignWidth, Int32 pDesignHeight, Boolean pReadOnly)
        {
            // Adds a picture with an empty language list, so its language variants can be added
            // later.
            List<XmlCommon_LanguagePicture> par_LanguagePictures = new List<XmlCommon_LanguagePicture>();
            return (AddPictureDefinition(pId, pName, pGroup, pDesignWidth, pDesignHeight, pReadOnly, par_LanguagePictures));
        }
        ///<returns>Ok/det</returns>
        public GigaTouchGlobal.RetCodes AddPictureDefinition(Int32 pId, string pName, string pGroup, Int32 pDesignWidth, Int32 pDesignHeight, Boolean pReadOnly, List<XmlCommon_LanguagePicture> pLanguagePictures)
        {
            // Appends at the end without checking for an existing Id or keeping any order. With a
            // null list nothing is added, and Ok is still returned.
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (Pictures != null)
                {
                    Pictures.Add(new XmlCommon_Picture(pId, pName, pGroup, pDesignWidth, pDesignHeight, pReadOnly, pLanguagePictures));
                }
            }
            catch (Exception exc)
            {
                result = GigaTouchGlobal.WriteException(exc);
            }
            return (result);
        }
        public GigaTouchGlobal.RetCodes AddLanguagePictureDefinition(Int32 pId, Int32 pLanguageId, string pName, Boolean pReadOnly)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            // Stays -1 when the Id is not present. In that case nothing is added and the result is
            // still Ok.
            int picturePos = -1;
            try
            {
                if (Pictures != null)
                {
                    picturePos = GetPictureIndex(pId);
                    if (picturePos != -1)
                    {
                        // The new language entry takes all three paths from its parent picture. It
                        // is always tagged as a Picture stored in the Unpacked location.
                        Pictures[picturePos].LanguagePictures.Add(new XmlCommon_LanguagePicture(GigaTouchGlobal.MediaType.Picture,
                                                                                                pLanguageId,
                                                                                                pName,
                                                                                                pReadOnly,
                                                                                                Pictures[picturePos].Path_Linux,
                                                                                                Pictures[picturePos].Path_Repository,
                                                                                                Pictures[picturePos].Path_Unpacked,
                                                                                                GigaTouchGlobal.MediaLocation.Unpacked));
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception, such as one from a picture whose language list is null, turns into
                // the code returned by WriteException.
                result = GigaTouchGlobal.WriteException(exc);
            }
            return (result);
        }
        /// <summary>
        /// Removes the first picture with the given Id. pCanRemoveFromFS then tells the caller
        /// whether the removed file name is still used by any remaining picture or language entry,
        /// and so whether the file may be deleted.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemovePictureDefinition(Int32 pItemId, out bool pCanRemoveFromFS)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            string fileToRemove = "";
            pCanRemoveFromFS = true;
            if (Pictures != null)
            {
                //rimuovo
                for (int Count = 0; Count < Pictures.Count; Count++)
                {
                    if (Pictures[Count].Id == pItemId)
                    {
                        // The name is captured before RemoveAt, because the entry is gone
                        // afterwards.
                        fileToRemove = Pictures[Count].RelativeFileName;
                        Pictures.RemoveAt(Count);
                        break;
                    }
                }
                //guardo se l'impiego per dirti se puoi cancellarlo
                for (int Count = 0; Count < Pictures.Count; Count++)
                {
                    // Only the pictures still in the list are scanned, so file names used solely
                    // by the removed picture's own language entries are not examined.
                    if (Pictures[Count].RelativeFileName == fileToRemove)
                    {
                        pCanRemoveFromFS = false;
                        break;
                    }
                    else
                    {
                        if (Pictures[Count].LanguagePictures != null)
                        {
                            for (int cnt2 = 0; cnt2 < Pictures[Count].LanguagePictures.Count; cnt2++)
                            {
                                if (Pictures[Count].LanguagePictures[cnt2].RelativeFileName == fileToRemove)
                                {
                                    pCanRemoveFromFS = false;
                                    // This break leaves only the inner loop, but the flag is
                                    // already false and the outer loop cannot set it back to true.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return (result);
        }
        /// <summary>
        /// Removes the language variant with the given language Id from each picture carrying
        /// pItemId. The reference scan then checks main files and language files alike, including
        /// the parent picture's main file.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveLanguagePictureDefinition(Int32 pItemId, Int32 pLanguageId, out bool pCanRemoveFromFS)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            string fileToRemove = "";
            pCanRemoveFromFS = true;
            if (Pictures != null)
            {
                //rimuovo
                for (int Count = 0; Count < Pictures.Count; Count++)
                {
                    if (Pictures[Count].Id == pItemId)
                    {
                        if (Pictures[Count].LanguagePictures != null)
                        {
                            for (int cnt2 = 0; cnt2 < Pictures[Count].LanguagePictures.Count; cnt2++)
                            {
                                // For each picture only the first variant with that language is
                                // removed. The outer loop does not stop, so if several pictures
                                // share the Id, fileToRemove ends up as the last file name found.
                                if (Pictures[Count].LanguagePictures[cnt2].LanguageId == pLanguageId)
                                {
                                    fileToRemove = Pictures[Count].LanguagePictures[cnt2].RelativeFileName;
                                    Pictures[Count].LanguagePictures.RemoveAt(cnt2);
                                    break;
                                }
                            }
                        }
                    }
                }
                //guardo se l'impiego per dirti se puoi cancellarlo
                for (int Count = 0; Count < Pictures.Count; Count++)
                {
                    // A picture whose main file is the same as the removed variant's file also
                    // blocks deletion.
                    if (Pictures[Count].RelativeFileName == fileToRemove)
                    {
                        pCanRemoveFromFS = false;
                        break;
                    }
                    else
                    {
                        if (Pictures[Count].LanguagePictures != null)
                        {
                            for (int cnt2 = 0; cnt2 < Pictures[Count].LanguagePictures.Count; cnt2++)
                            {
                                if (Pictures[Count].LanguagePictures[cnt2].RelativeFileName == fileToRemove)
                                {
                                    pCanRemoveFromFS = false;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return (result);
        }
        public GigaTouchGlobal.RetCodes RemovePictureDefinitions(List<Int32> pItemIds)
        {
            // Uses the branch selected by true.
            return (RemovePictureDefinitions(pItemIds, true));
        }
        public GigaTouchGlobal.RetCodes RemovePictureDefinitions(List<Int32> pItemIds, Boolean pParallel)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            if (Pictures != null && pItemIds != null)
            {
                // The true branch takes Ids from the end of pItemIds and removes them from that
                // list as it goes, so the caller's list is empty afterwards. For each Id it
                // removes the first matching picture.
                if (pParallel)
                {
                    while (pItemIds.Count > 0)
                    {
                        for (int findCount = 0; findCount < Pictures.Count; findCount++)
                        {
                            if (Pictures[findCount].Id == pItemIds[pItemIds.Count - 1])
                            {
                                Pictures.RemoveAt(findCount);
                                break;
                            }
                        }
                        // The Id is dropped from pItemIds even when no picture matched it, so the
                        // while loop always ends.
                        pItemIds.RemoveAt(pItemIds.Count - 1);
                    }
                }
                else
                {
                    // This branch leaves pItemIds untouched and removes the last matching picture
                    // for each Id. With duplicates the two branches differ: for pictures [5, 5]
                    // and Ids [5], the true branch removes index 0 and this one removes index 1.
                    for (int Count = pItemIds.Count - 1; Count >= 0; Count--)
                    {
                        for (int cnt2 = Pictures.Count - 1; cnt2 >= 0; cnt2--)
                        {
                            if (Pictures[cnt2].Id == pItemIds[Count])
                            {
                                Pictures.RemoveAt(cnt2);
                                break;
                            }
                        }
                    }
                }
            }
            return (result);
        }
        /// <summary>
        /// Points the first picture with that Id to "0.png". pCanResetFromFS then reports whether
        /// the old file name is still used elsewhere.
        /// </summary>
        public GigaTouchGlobal.RetCodes ResetPictureDefinition(Int32 pItemId, out bool pCanResetFromFS)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            string fileToReset = "";
            pCanResetFromFS = true;
            if (Pictures != null)
            {
                //reimposto
                for (int Count = 0; Count < Pictures.Count; Count++)
                {
                    if (Pictures[Count].Id == pItemId)
                    {
                        fileToReset = Pictures[Count].RelativeFileName;
                        // If the old name was already "0.png", the picture just reset matches it
                        // again below, so the flag ends up false.
                        Pictures[Count].RelativeFileName = "0.png";
                        break;
                    }
                }
                //guardo se l'impiego per dirti se puoi cancellarlo
                for (int Count = 0; Count < Pictures.Count; Count++)
                {
                    // Only main file names are compared here. Language entries are not checked,
                    // unlike in the remove methods.
                    if (Pictures[Count].RelativeFileName == fileToReset)
                    {
                        pCanResetFromFS = false;
                        break;
                    }
                }
            }
            return (result);
        }
        /// <summary>
        /// Replaces every picture whose Id lies in [pMin, pMax] with pDefinitions, inserted where
        /// the removed block was. For example, Ids [1, 5, 6, 9] with range 5..6 and definitions 5',
        /// 6', 7' become [1, 5', 6', 7', 9].
        /// </summary>
        public GigaTouchGlobal.RetCodes ReplacePlaylistPictureDefinitions(Int32 pMin, Int32 pMax, List<XmlCommon_Picture> pDefinitions)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            if (Pictures != null)
            {
                //Remove without damaging order
                for (int Count = 0; Count < Pictures.Count; Count++)
                {
                    // Pictures with Ids below pMin are skipped and keep their positions.
                    if (Pictures[Count].Id >= pMin)
                    {
                        if (Pictures[Count].Id <= pMax)
                        {
                            Pictures.RemoveAt(Count);
                            // Stepping back after RemoveAt keeps the index on the element that has
                            // shifted into this slot, so consecutive in-range pictures are all
                            // removed.
                            Count--;
                        }
                        else
                        {
                            //I reached higher position
                            if (pDefinitions != null)
                            {
                                // The new definitions go just before the first picture above pMax.
                                // Pictures after that point are not examined, so in-range Ids that
                                // appear later in the list are kept.
                                Pictures.InsertRange(Count, pDefinitions);
                            }
                            // Clearing the reference stops the AddRange below from adding the same
                            // definitions a second time.
                            pDefinitions = null;
                            break;
                        }
                    }
                }
                //Insert in the last positions
                if (pDefinitions != null)
                {
                    // No picture above pMax was found, so the definitions go at the end of the
                    // list.
                    Pictures.AddRange(pDefinitions);
                }
            }
            return (result);
        }
        public GigaTouchGlobal.RetCodes SetLanguagePicture(int pPictureId, int pLanguageId, string pFullName)
        {
            // Starts as PictureNotFound and changes only if GetIndex finds the picture. Any other
            // result comes from the picture's own SetLanguagePicture.
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.PictureNotFound;
            int findResult = -1;
            findResult = GetIndex(pPictureId);
            if (findResult != -1)
            {
                // The picture's own method decides how the language entry is added or updated.
                result = Pictures[findResult].SetLanguagePicture(pLanguageId, pFullName);
            }
            return (result);
        }
        public GigaTouchGlobal.RetCodes RemoveLanguagePicture(int pPictureId, int pLanguageId, out string pFileFull, out GigaTouchGlobal.MediaLocation pLocation)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            int findResult = -1;
            // The out values default to an empty name and the Repository location, which is what
            // the caller gets when no picture is found.
            pFileFull = "";
            pLocation = GigaTouchGlobal.MediaLocation.Repository;
            // An Id of -1 skips the lookup and reports PictureNotFound directly.
            if (pPictureId != -1)
            {
                findResult = GetIndex(pPictureId);
            }
            else
            {
                result = GigaTouchGlobal.RetCodes.PictureNotFound;
            }
            if (findResult != -1)
            {
                // The return code of the picture's own removal is not kept, so a picture that is
                // found gives Ok, whatever that call reports. Only the file name and location it
                // outputs are passed on.
                Pictures[findResult].RemoveLanguagePictureDefinition(pLanguageId, out pFileFull, out pLocation);
            }
            else
            {
                result = GigaTouchGlobal.RetCodes.PictureNotFound;
            }
            return (result);
        }
    }
}
