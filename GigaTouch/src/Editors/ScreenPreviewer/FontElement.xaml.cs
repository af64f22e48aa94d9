/*
 * Holds the WPF text attributes of one font (family, size, weight, style, decorations, brush and a
 * font base URI), tagged with an integer id. The converting constructor turns a System.Drawing
 * font and color into these values. It looks the family up among installed system fonts first,
 * then among the supplied dynamic font names resolved against a file URI. It converts the size to
 * device-independent pixels and builds underline and strikethrough decorations in the text color.
 * The other constructor takes every value as given, and Equals compares two instances attribute by
 * attribute, ending with the brush color.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;

using GigaTouch;
using GigaTouch.GTGlobal;

namespace GigaTouch.Editors.ScreenPreviewer
{
    public class FontElement
    {
        #region Class Fields

        /// <summary>
        /// Stays -1 when the converting constructor receives a null font, since id is assigned only
        /// inside its non-null branch.
        /// </summary>
        private int id = -1;
        private FontFamily family ;
        private double size;
        private FontWeight weight;
        private FontStyle style;
        private TextDecorationCollection decorations;
        private System.Windows.Media.Brush foreColorBrush;
        /// <summary>
        /// Base file URI ending in "/#"; a dynamic family name appended to it forms the family
        /// reference handed to FontFamily.
        /// </summary>
        private Uri fontURI;
        #endregion

        #region Public Properties

        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }
        
        public FontFamily Family
        {
            get
            { 
                return family; 
            }
            set
            {
                family = value;
            }
        }  
           

        public double Size
        {
            get
            {
                return size; 
            }
           set
            {
                size = value;
            }
        }

        

        public FontWeight Weight
        {
            get
            {
                return weight; 
            }
            set
            {
                weight = value;
            }
         }
        

        public FontStyle Style
        {
            get
            {
                return style; 
            }
            set
            {
                style = value;
            }
        }           

        public TextDecorationCollection Decorations
        {
            get
            {
                return decorations; 
            }
            set
            {
                decorations = value;
            }
        }  
           
        public System.Windows.Media.Brush ForeColorBrush
        {
            get
            {
                return foreColorBrush; 
            }
            set
            {
                foreColorBrush = value;
            }
        }          

        public Uri FontURI
        {
            get
            {
                return fontURI; 
            }
            set
            {
                fontURI = value;
            }
        } 
        #endregion

        #region Constructors

        public FontElement()
        {
        }

        //Costruttore che permette di copiare i valori da un Font Object di tipo FontElement.
        //Usato nelle varie liste (TextObjectList, etc.)          
        public FontElement(int pId, FontFamily pFamily, double pSize, FontWeight pWeight, FontStyle pStyle, TextDecorationCollection pDecorations, System.Windows.Media.Brush pForeColorBrush, Uri pFontURI)
        {
            // Reference-type arguments are stored as given, so the decorations collection, brush
            // and family are shared with the caller rather than cloned.
            id = pId;
            family = pFamily;
            size = pSize;
            weight = pWeight;
            style = pStyle;
            decorations = pDecorations;
            foreColorBrush = pForeColorBrush;
            fontURI = pFontURI;

        }

        /// <summary>
        /// Crea un'istanza dell'oggetto FontElement con i parametri specificati
        /// </summary>
        /// <param name="Id">Identificativo univoco nel Dictionary che gestisce i font del PictureElement.</param>
        /// <param name="fontPath">Percorso dei setup (directory sotto la quale si trova la cartella Fonts)</param>       
        /// <param name="baseFont">Oggetto 'Font' da polarizzare</param>
        /// <param name="dynamicFonts">Lista dei font dinamici (i nomi dei font dinamici sono gli stessi contenuti nella cartella Fonts)</param>
        /// <param name="foreColor">Colore del Font</param>
        public FontElement(int pId, string fontPath, System.Drawing.Font baseFont, string[] dynamicFonts, System.Drawing.Color pForeColor)
        {
            // Any exception is logged and swallowed, leaving the object with the fields assigned
            // so far; a null baseFont leaves every field at its default.
            try
            {
                if (baseFont != null)
                {
                    id = pId;

                    //definisco l'uri del dynamic font
                    fontURI = new Uri("file:///" + GTGlobal.ConversionManager.PathToUri(fontPath) + "/#");

                    //risolvo la famiglia
                    bool systemFontFound = false;
                    // Compares the System.Drawing family name with the ToString of each installed
                    // WPF family; the string comparison is exact and case-sensitive.
                    foreach (System.Windows.Media.FontFamily ff in  System.Windows.Media.Fonts.SystemFontFamilies)
                    {
                        if (ff.ToString() == baseFont.FontFamily.Name)
                        {
                            systemFontFound = true;
                            break;
                        }
                    }
                    // A name found among system fonts is used directly; otherwise only a name
                    // listed in dynamicFonts is resolved, and a name found in neither leaves
                    // family null, which later makes Equals return false.
                    if (systemFontFound)
                    {
                        //font  di sistema
                        this.family = new System.Windows.Media.FontFamily(baseFont.FontFamily.Name);
                    }
                    else
                    {
                        //font dinamico
                        if (dynamicFonts != null)
                        {
                            for (int i = 0; i < dynamicFonts.Length; i++)
                            {
                                if (dynamicFonts[i] == baseFont.FontFamily.Name)
                                {
                                    // Concatenates the base URI and the name, e.g. a fontURI
                                    // ending in "/#" followed by the dynamic name "Digital" gives
                                    // a reference ending in "/#Digital".
                                    this.family = new System.Windows.Media.FontFamily(this.fontURI + dynamicFonts[i]);
                                    break;
                                }
                            }
                        }
                    }

                    //il font su WPF è espresso in pixel indipendenti dal dispositivo (1/96 di pollice): un font in pixel come quello emulato resta invariato, le altre unità passano dai punti ai pixel applicando la formula
                    //punti --> pixel * 72 / dpi   (dpi è la risoluzione considerata che su windows di default è 96, oppure 120)
                    //pixel --> punti * dpi / 72
                    this.size = (baseFont.Unit == System.Drawing.GraphicsUnit.Pixel) ? baseFont.Size : baseFont.SizeInPoints * 96d / 72d;

                    // Only two weights and two styles come out: Bold or Normal, Italic or Normal.
                    this.weight = baseFont.Bold ? System.Windows.FontWeights.Bold : System.Windows.FontWeights.Normal;

                    this.style = baseFont.Italic ? System.Windows.FontStyles.Italic : System.Windows.FontStyles.Normal;

                    // Copies alpha and the RGB channels unchanged, so a translucent System.Drawing
                    // color stays translucent in the brush.
                    System.Windows.Media.Color thisColor = System.Windows.Media.Color.FromArgb(pForeColor.A, pForeColor.R, pForeColor.G, pForeColor.B);
                    this.foreColorBrush = new SolidColorBrush(thisColor);


                    // Always created, so a font with no underline or strikeout gets an empty
                    // collection rather than null.
                    this.decorations = new TextDecorationCollection();

                    // Each decoration gets its own brush in the text color and a pen of thickness
                    // 1 in font-recommended units; underline is added before strikethrough, and
                    // Equals compares decorations by position, so this order is part of what it
                    // checks.
                    if (baseFont.Underline)
                    {
                        System.Windows.TextDecoration dec = new System.Windows.TextDecoration();
                        dec.Location = System.Windows.TextDecorationLocation.Underline;
                        dec.Pen = new System.Windows.Media.Pen(new SolidColorBrush(thisColor), 1);
                        dec.PenThicknessUnit = System.Windows.TextDecorationUnit.FontRecommended;
                        this.decorations.Add(dec);
                    }
                    if (baseFont.Strikeout)
                    {
                        System.Windows.TextDecoration dec = new System.Windows.TextDecoration();
                        dec.Location = System.Windows.TextDecorationLocation.Strikethrough;
                        dec.Pen = new System.Windows.Media.Pen(new SolidColorBrush(thisColor), 1);
                        dec.PenThicknessUnit = System.Windows.TextDecorationUnit.FontRecommended;
                        this.decorations.Add(dec);
                    }
                }

            }
            catch (System.Exception ex)
            {
                // The exception is only logged; the caller still receives the instance.
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

        #region Override methods

        /// <summary>
        /// Returns true only for an object of the same runtime type with non-null families on both
        /// sides, and equal Id, family Source, Size, Weight, Style, decorations and brush color;
        /// checks run in that order and the first mismatch leaves ret false.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;
            if (obj != null && obj.GetType() == this.GetType())
            {
                FontElement compareObj =(FontElement) obj;
                if (compareObj.Family  != null && this.Family != null)  
                {                     
                    if (compareObj.Id == this.Id)
                    {
                        if (compareObj.Family.Source == this.Family.Source)
                        {
                            if (compareObj.Size == this.Size)
                            {
                                if (compareObj.Weight == this.Weight)
                                {
                                    if (compareObj.Style == this.Style)
                                    {
                                        ret = true;
                                        // When the other object's decorations are null the
                                        // decoration check is skipped and ret stays true;
                                        // otherwise the counts must match and every position must
                                        // pass the != test.
                                        if (compareObj.Decorations != null)
                                        {
                                            if (compareObj.Decorations.Count == this.Decorations.Count)
                                            {
                                                for (int i = 0; i < decorations.Count; i++)
                                                {
                                                    if (compareObj.Decorations[i] != this.decorations[i])
                                                    {
                                                        ret = false;
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (decorations != null)
                                                {
                                                    ret = false;
                                                }
                                            }
                                        }
                                        if (ret)
                                        {
                                            // Both brushes are cast to SolidColorBrush, so the
                                            // comparison requires solid brushes on both sides,
                                            // such as the converting constructor creates.
                                            if (((SolidColorBrush)compareObj.ForeColorBrush).Color == ((SolidColorBrush)this.ForeColorBrush).Color)
                                            {
                                                ret = true;
                                            }
                                            else
                                            {
                                                ret = false;
                                            }
                                        }
                                        
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return base.ToString();
        }
        #endregion
    }   
}
