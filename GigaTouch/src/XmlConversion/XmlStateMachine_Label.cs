using System;
using System.ComponentModel;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Rapresenta un oggetto di testo
    /// </summary>
    public class XmlStateMachine_Label:XmlStateMachine_ScreenObject
    {
        #region Attributi

        /// <summary>
        /// Id del testo. 
        /// </summary>
        private string textId_Base = "-1";
        /// <summary>
        /// Id del testo convertito da stringa a numero. 
        /// </summary>
        private int textId_Value = -1;
        /// <summary>
        /// Id del testo. 
        /// </summary>
        private string gtTextId_Base = "-1";
        /// <summary>
        /// Id del testo convertito da stringa a numero. 
        /// </summary>
        private int gtTextId_Value = -1;
        /// <summary>
        /// Questo campo viene riempito solo se la select ha una corrispondenza su un nome di un oggetto di testo. Questo oggetto con tipo fortemente debole viene cercato su tutte le pagine e le texid di the xml e i dati dinamici.
        /// </summary>
        private int selectionNameTextId = -1;
        /// <summary>
        /// Primo id utile in caso di array (LINES[90]).
        /// </summary>
        private int gtFirstBannerId = -1;
        /// <summary>
        /// Ultimo id utile in caso di array (LINES[90]).
        /// </summary>
        private int gtLastBannerId = -1;

        /// <summary>
        /// Modalita' di visualizzazione dell'elemento (History,Animate)
        /// </summary>
        private string displayMode = "Normal";
        
        /// <summary>
        /// Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.
        /// </summary>
        private string enabled = "true";

        /// <summary>
        /// Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.
        /// </summary>
        private string gtEnabled = "";

        /// <summary>
        /// Allineamento orizzontale
        /// </summary>
        private string horizontalAlign = "Left";

        /// <summary>
        /// Allineamento verticale
        /// </summary>
        private string verticalAlign = "Center";

        /// <summary>
        /// Id del font
        /// </summary>
        private int fontId = 0;
        
        /// <summary>
        /// Colore sfondo in ARGB
        /// </summary>
        private string backcolorString = "#FFFFFF00";

        /// <summary>
        /// Colore sfondo convertito in numero
        /// </summary>
        private long backcolor;

        /// <summary>
        /// Banner diviso per righe? 
        /// </summary>
        private string isRssFeed = "false";
        #endregion



        #region Proprieta'

        /// <summary>
        /// Id dell'oggetto
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Id")]
        public new int Id
        {
            get
            {
                return base.Id;
            }
            set
            {
                base.Id = value;
            }
        }

        /// <summary>
        /// Posizione in px a sinistra
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("PosX")]
        public new int PosX
        {
            get
            {
                return base.PosX;
            }
            set
            {
                base.PosX = value;
            }
        }

        /// <summary>
        /// Posizione in px dall'alto
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("PosY")]
        public new int PosY
        {
            get
            {
                return base.PosY;
            }
            set
            {
                base.PosY = value;
            }
        }

        /// <summary>
        /// Dimensione in px orizzontale
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("SizeX")]
        public new int SizeX
        {
            get
            {
                return base.SizeX;
            }
            set
            {
                base.SizeX = value;
            }
        }

        /// <summary>
        /// Dimensione in px verticale
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("SizeY")]
        public new int SizeY
        {
            get
            {
                return base.SizeY;
            }
            set
            {
                base.SizeY = value;
            }
        }

        /// <summary>
        /// Questo campo viene riempito solo se la select ha una corrispondenza su un nome di un oggetto di testo. Questo oggetto con tipo fortemente debole viene cercato su tutte le pagine e le texid di the xml e i dati dinamici.
        /// </summary>
        [XmlIgnore]
        public int SelectionNameTextId
        {
            get
            {
                return selectionNameTextId;
            }
            set
            {
                selectionNameTextId = value;
            }
        }

        /// <summary>
        /// Id del testo. 
        /// </summary>
        [XmlAttribute("TextId")]
        [DefaultValue("-1")]
        public string TextId_Base
        {
            get
            {
                return textId_Base;
            }
            set
            {
                // The raw text is always stored, but textId_Value is refreshed only for numeric
                // text other than "-1". Setting "-1" or a non-numeric path leaves textId_Value at
                // whatever it held before. For example, "25" gives 25, and a later "A::Category"
                // still leaves 25.
                textId_Base = value;

                //Se e' un numero perfetto lo travasa nel campo Value
                if (GigaTouchGlobal.IsNumeric(textId_Base) && textId_Base != "-1")
                {
                    textId_Value = Int32.Parse(textId_Base);
                }
            }
        }

        /// <summary>
        /// Id del testo. 
        /// </summary>
        [XmlAttribute("GTTextId")]
        [DefaultValue("-1")]
        public string GTTextId_Base
        {
            get
            {
                return gtTextId_Base;
            }
            set
            {
                // The same rule applies to the GT text, which feeds gtTextId_Value. A non-numeric
                // GTTextId leaves the previous number in place.
                gtTextId_Base = value;

                //Se e' un numero perfetto lo travasa nel campo Value
                if (GigaTouchGlobal.IsNumeric(gtTextId_Base) && gtTextId_Base != "-1")
                {
                    gtTextId_Value = Int32.Parse(gtTextId_Base)  ;
                }
            }
        }

        /// <summary>
        /// Id del testo convertito da stringa a numero. 
        /// </summary>
        [XmlIgnore]
        public int TextId_Value
        {
            get
            {
                return textId_Value;
            }
            set { textId_Value = value; }
        }

        /// <summary>
        /// Id del testo convertito da stringa a numero. 
        /// </summary>
        [XmlIgnore]
        public int GTTextId_Value
        {
            get
            {
                return gtTextId_Value;
            }
            set { gtTextId_Value = value; }
        }

        /// <summary>
        /// Id del testo. 
        /// </summary>
        [XmlIgnore]
        public int TextId
        {
            get
            {
                // The resolution order is last match wins: first textId_Value, then gtTextId_Value
                // when it is not -1, then selectionNameTextId when it is not -1. For example,
                // TextId 12 with GTTextId 40 and no selection gives 40, and a selection of 7 gives
                // 7. A result of -1 means no text.
                int funcReturn = -1;
                try
                {
                    funcReturn = textId_Value;

                    //Se c'e' il testo GT allora tocca questo
                    if (gtTextId_Value != -1)
                    {
                        funcReturn = gtTextId_Value;
                    }

                    // selectionNameTextId is XmlIgnore and never comes from the file, so it takes
                    // part only after code assigns it. Init resets it to -1, and the copy
                    // constructor carries it over.
                    if (selectionNameTextId != -1)
                    {
                        funcReturn = selectionNameTextId;
                    }
                }
                catch (Exception exc)
                {
                    GigaTouchGlobal.WriteException(exc);
                }
                return funcReturn;
            }
        }

        /// <summary>
        /// Se tutto va come deve andare questa e' una X Path che estrae il valore testo di un altro oggetto
        /// </summary>
        [XmlIgnore]
        public string TextId_XPath
        {
            get
            {
                // The result is "-1" when neither id text is a path. Numeric texts are never
                // returned here because they go through TextId. A non-numeric GTTextId wins over a
                // non-numeric TextId. For example, TextId "A::B" alone gives "A::B", and adding
                // GTTextId "C::D" gives "C::D".
                string funcReturn = "-1";
                try
                {

                    //Se non e' un numero lo restituisce come X Path
                    if (textId_Base != "-1" && !GigaTouchGlobal.IsNumeric(textId_Base))
                    {
                        if (textId_Base != "-1")
                        {
                            funcReturn = textId_Base;
                        }
                    }

                    //Se non e' un numero lo restituisce come X Path
                    if (gtTextId_Base != "-1" && !GigaTouchGlobal.IsNumeric(gtTextId_Base))
                    {
                        if (gtTextId_Base != "-1")
                        {
                            funcReturn = gtTextId_Base;
                        }
                    }
                }
                catch (Exception exc)
                {
                    GigaTouchGlobal.WriteException(exc);
                }
                return funcReturn;
            }
        }

        /// <summary>
        /// Primo id utile in caso di array (LINES[90]).
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("GTFirstBannerId")]
        [DefaultValue(-1)]
        public int GTFirstBannerId
        {
            // GTFirstBannerId and GTLastBannerId are stored as given. No check ties them to each
            // other or to the text id, and -1 means unset.
            get
            {
                return gtFirstBannerId;
            }
            set { gtFirstBannerId = value; }
        }

        /// <summary>
        /// Ultimo id utile in caso di array (LINES[90]).
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("GTLastBannerId")]
        [DefaultValue(-1)]
        public int GTLastBannerId
        {
            get
            {
                return gtLastBannerId;
            }
            set { gtLastBannerId = value; }
        }

        /// <summary>
        /// Modalita' di visualizzazione dell'elemento (Normal,History,Animate)
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("DisplayMode")]
        [DefaultValue("Normal")]
        public string DisplayMode
        {
            get
            {
                // The value is plain text stored as given, with no check against the listed modes.
                // "Normal" matches DefaultValue so it is not written out.
                return displayMode;
            }
            set { displayMode = value; }
        }

        /// <summary>
        /// Visibilita' che pilota lo stato di visibilita degli eventuali oggetti figli
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool Visible
        {
            get
            {
                // The getter resolves visibility in the base through IsVisible with a null
                // argument. The setter writes Visible_Bool, while the constructors write the raw
                // text into Visible_Base.
                return IsVisible(null);
            }
            set
            {
                Visible_Bool = value;
            }
        }

        /// <summary>
        /// Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Enabled")]
        [DefaultValue("true")]
        public string EnabledString
        {
            get
            {
                // This holds the raw text of the Enabled attribute, kept as a string so whatever
                // the file holds is written back unchanged. Enabled is the parsed view of it.
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }

        /// <summary>
        /// Metodo di lavoro relativo alla gestione del valore di "enabled"
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool Enabled
        {
            get
            {
                // A non-empty GTEnabled overrides the Enabled text entirely. The match is
                // case-insensitive against "true", so "TRUE" reads as true and "1" or "yes" reads
                // as false.
                if (gtEnabled != "")
                {//Se e' valorizzato allora e' speciale
                    return (gtEnabled.ToUpper() == "true".ToUpper());
                }
                else
                {//Se stronzate allora proviamo la roba normale
                    return (enabled.ToUpper() == "true".ToUpper());
                }
            }
            set
            {
                // Only the enabled string is written. While GTEnabled is non-empty, this setter
                // has no effect on what the getter returns.
                if (value)
                {
                    enabled = "true";
                }
                else
                {
                    enabled = "false";
                }
            }
        }

        /// <summary>
        /// Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("GTEnabled")]
        [DefaultValue("")]
        public string GTEnabled
        {
            get
            {
                // An empty string means unset and lets the Enabled text decide. DefaultValue("")
                // keeps an unset value out of the XML.
                return gtEnabled;
            }
            set
            {
                gtEnabled = value;
            }
        }

        /// <summary>
        /// Pagina di appartenenza
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Page")]
        [DefaultValue(0)]
        public new int Page
        {
            get
            {
                return base.Page;
            }
            set
            {
                base.Page = value;
            }
        }

        /// <summary>
        /// Allineamento orizzontale
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("HorizontalAlign")]
        [DefaultValue("Left")]
        public string HorizontalAlign
        {
            get
            {
                return horizontalAlign;
            }
            set
            {
                horizontalAlign = value;
            }
        }

        /// <summary>
        /// Allineamento verticale
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("VerticalAlign")]
        [DefaultValue("Center")]
        public string VerticalAlign
        {
            get
            {
                return verticalAlign;
            }
            set
            {
                verticalAlign = value;
            }
        }

        /// <summary>
        /// Id del font
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("FontId")]
        [DefaultValue(0)]
        public int FontId
        {
            get
            {
                return fontId;
            }
            set
            {
                fontId = value;
            }
        }

        /// <summary>
        /// Colore sfondo in formato stringa html
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Backcolor")]
        [DefaultValue("#FFFFFF00")]
        public string BackcolorString
        {
            get
            {
                return backcolorString;
            }
            set
            {
                // backcolor is derived only here, so assign the string through this property and
                // not the field to keep the two in step. Every constructor path goes through this
                // setter.
                backcolorString = value;
                this.backcolor = GigaTouch.GTGlobal.ConversionManager.StringToExadecimal(backcolorString);
            }
        }

        /// <summary>
        /// Layer di disegno. 0 il piu' in basso.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Layer")]
        [DefaultValue(0)]
        public new int Layer
        {
            get
            {
                return base.Layer;
            }
            set
            {
                base.Layer = value;
            }
        }

        /// <summary>
        /// Lettura switch
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Switch")]
        [DefaultValue("")]
        public new string ReadSwitch
        {
            get
            {
                return base.ReadSwitch;
            }
            set
            {
                base.ReadSwitch = value;
            }
        }

        /// <summary>
        /// Lettura case
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Case")]
        [DefaultValue(-1)]
        public new int ReadCase
        {
            get
            {
                return base.ReadCase;
            }
            set
            {
                base.ReadCase = value;
            }
        }

        /// <summary>
        /// Tipo di oggetto dove puo' essere memorizzato anche un oggetto astratto
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public new GigaTouchGlobal.PreviewableScreenObject ObjectType
        {
            get
            {
                return base.ObjectType;
            }
            set
            {
                base.ObjectType = value;
            }
        }

        /// <summary>
        /// Isola le righe del testo in celle singole separate?
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("RssFeed")]
        [DefaultValue("false")]
        public string IsRssFeedString
        {
            get
            {
                // The RssFeed attribute text is kept raw, so "TRUE" read from a file is written
                // back as "TRUE". IsRssFeed is the parsed view.
                return isRssFeed;
            }
            set { isRssFeed = value; }
        }

        /// <summary>
        /// Isola le righe del testo in celle singole separate?
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsRssFeed
        {
            get
            {
                // The comparison is case-insensitive against "true" using the invariant culture,
                // so "True" reads as true and "1" or "yes" reads as false. Unlike Enabled, there
                // is no GT override here.
                return isRssFeed.ToUpperInvariant() == "true".ToUpperInvariant();
            }
            set
            {
                // The setter writes lowercase text, which matches DefaultValue("false"), so false
                // is omitted from the XML.
                if (value)
                {
                    isRssFeed = "true";
                }
                else 
                {
                    isRssFeed = "false";
                }
            }
        }

        /// <summary>
        /// Metodo moderno di interpretazione del campo IsRssFeed
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool HasRssLabel
        {
            get
            {
                // This is an alias of IsRssFeed with no state of its own. Both names read and
                // write isRssFeed.
                return IsRssFeed;
            }
            set
            {
                IsRssFeed = value;
            }
        }

        #region Metodi "pazzi" per gestire letture di oggetti che hanno categoria gerarchici

        /// <summary>
        /// Metodo di "pazzia" che permette di capire se questo oggetto ha una stringa categoria nel campo Textid o negli altri campi
        /// </summary>
        [XmlIgnore]
        public new bool HasCategory
        {
            get
            {
                // This is a case-sensitive substring test on both raw id texts for "'Category" or
                // "::Category", with the base flag as a fallback. For example, "A::Category" and
                // "x='Category'" match but "A::category" does not. Numeric ids never match here.
                return ((TextId_Base.Contains("'Category") || GTTextId_Base.Contains("'Category")
                    || TextId_Base.Contains("::Category") || GTTextId_Base.Contains("::Category") || base.HasCategory));
            }
        }

        /// <summary>
        /// Metodo di "pazzia" che permette di capire se questo oggetto ha una stringa categoria nel campo Textid o negli altri campi
        /// </summary>
        public bool HasCategoryInPage(int pPageId)
        {
            // The result is true only when the label is on the given page and HasCategory is true.
            // A page mismatch short-circuits before the string tests run.
            return (Page == pPageId && HasCategory);
        }
        #endregion

        #region Metodi "pazzi" per gestire letture di oggetti che hanno promo gerarchici

        /// <summary>
        /// Metodo di "pazzia" che permette di capire se questo oggetto ha una stringa promo nel campo Textid o negli altri campi
        /// </summary>
        [XmlIgnore]
        public new bool HasBatteryPromo
        {
            get
            {
                // This is the same test for "'Promo" and "::Promo". Because Contains matches
                // anywhere in the text, "A::Promotion" also counts.
                return ((TextId_Base.Contains("'Promo") || GTTextId_Base.Contains("'Promo")
                    || TextId_Base.Contains("::Promo") || GTTextId_Base.Contains("::Promo") || base.HasBatteryPromo));
            }
        }

        /// <summary>
        /// Metodo di "pazzia" che permette di capire se questo oggetto ha una stringa promo nel campo Textid o negli altri campi
        /// </summary>
        public bool HasBatteryPromoInPage(int pPageId)
        {
            // This applies the same page filter as HasCategoryInPage, but to the promo test.
            return (Page == pPageId && HasBatteryPromo);
        }
        #endregion

        #endregion



        #region Costruttori

        /// <summary>
        /// Costruttore vuoto
        /// </summary>
        public XmlStateMachine_Label()
        {
            // These defaults must stay equal to the DefaultValue attributes, or a save and load
            // would change unset values. GTTextId is not a parameter and stays at its initial
            // "-1".
            Init_StateMachine_Label(-1, 0, 0, 30, 30, "-1", -1, -1, "Normal", "", true, 0, "Left", "Center", 0, "#FFFFFF00", 0, "", -1, "false");
        }

        /// <summary>
        /// Costruttore parametrico
        /// </summary>
        /// <param name="pId">Id dell'oggetto</param>
        /// <param name="pPosX">Posizione in px a sinistra</param>
        /// <param name="pPosY">Posizione in px dall'alto</param>
        /// <param name="pSizeX">Dimensione in px orizzontale</param>
        /// <param name="pSizeY">Dimensione in px verticale</param>
        public XmlStateMachine_Label(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY)
        {
            Init_StateMachine_Label(pId, pPosX, pPosY, pSizeX, pSizeY, "-1", -1, -1, "Normal", "", true, 0, "Left", "Center", 0, "#FFFFFF00", 0, "", -1, "false");
        }

        /// <summary>
        /// Costruttore parametrico
        /// </summary>
        /// <param name="pId">Id dell'oggetto</param>
        /// <param name="pPosX">Posizione in px a sinistra</param>
        /// <param name="pPosY">Posizione in px dall'alto</param>
        /// <param name="pSizeX">Dimensione in px orizzontale</param>
        /// <param name="pSizeY">Dimensione in px verticale</param>
        /// <param name="pTextId">Id del testo. </param>
        /// <param name="pGTFirstBannerId">Primo id utile in caso di array (LINES[90]).</param>
        /// <param name="pGTLastBannerId">Ultimo id utile in caso di array (LINES[90]).</param>
        /// <param name="pDisplayMode">Modalita' di visualizzazione dell'elemento (Normal,History,Animate)</param>
        /// <param name="pVisible">Visibilita' che pilota lo stato di visibilita degli eventuali oggetti figli</param>
        /// <param name="pEnabled">Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.</param>
        /// <param name="pPage">Pagina di appartenenza</param>
        /// <param name="pHorizontalAlign">Allineamento orizzontale</param>
        /// <param name="pVerticalAlign">Allineamento verticale</param>
        /// <param name="pFontId">Id del font</param>
        /// <param name="pBackcolorString">Colore sfondo in formato stringa html</param>
        /// <param name="pLayer">Layer di disegno. 0 il piu' in basso.</param>
        /// <param name="pIsRssFeed">Isola le righe del testo in celle singole separate?</param>
        public XmlStateMachine_Label(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pTextId, int pGTFirstBannerId, int pGTLastBannerId, string pDisplayMode, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, int pFontId, string pBackcolorString, int pLayer, string pIsRssFeed)
        {
            // This overload leaves Switch empty and Case at -1. pIsRssFeed is text and is stored
            // exactly as given.
            Init_StateMachine_Label(pId, pPosX, pPosY, pSizeX, pSizeY, pTextId, pGTFirstBannerId, pGTLastBannerId, pDisplayMode, pVisible, pEnabled, pPage, pHorizontalAlign, pVerticalAlign, pFontId, pBackcolorString, pLayer, "", -1, pIsRssFeed);
        }

        /// <summary>
        /// Costruttore parametrico
        /// </summary>
        /// <param name="pId">Id dell'oggetto</param>
        /// <param name="pPosX">Posizione in px a sinistra</param>
        /// <param name="pPosY">Posizione in px dall'alto</param>
        /// <param name="pSizeX">Dimensione in px orizzontale</param>
        /// <param name="pSizeY">Dimensione in px verticale</param>
        /// <param name="pTextId">Id del testo. </param>
        /// <param name="pGTFirstBannerId">Primo id utile in caso di array (LINES[90]).</param>
        /// <param name="pGTLastBannerId">Ultimo id utile in caso di array (LINES[90]).</param>
        /// <param name="pDisplayMode">Modalita' di visualizzazione dell'elemento (Normal,History,Animate)</param>
        /// <param name="pVisible">Visibilita' che pilota lo stato di visibilita degli eventuali oggetti figli</param>
        /// <param name="pEnabled">Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.</param>
        /// <param name="pPage">Pagina di appartenenza</param>
        /// <param name="pHorizontalAlign">Allineamento orizzontale</param>
        /// <param name="pVerticalAlign">Allineamento verticale</param>
        /// <param name="pFontId">Id del font</param>
        /// <param name="pBackcolorString">Colore sfondo in formato stringa html</param>
        /// <param name="pLayer">Layer di disegno. 0 il piu' in basso.</param>
        /// <param name="pSwitch">Lettura switch</param>
        /// <param name="pCase">Lettura case</param>
        /// <param name="pIsRssFeed">Isola le righe del testo in celle singole separate?</param>
        public XmlStateMachine_Label(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pTextId, int pGTFirstBannerId, int pGTLastBannerId, string pDisplayMode, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, int pFontId, string pBackcolorString, int pLayer, string pSwitch, int pCase, string pIsRssFeed)
        {
            Init_StateMachine_Label(pId, pPosX, pPosY, pSizeX, pSizeY, pTextId, pGTFirstBannerId, pGTLastBannerId, pDisplayMode, pVisible, pEnabled, pPage, pHorizontalAlign, pVerticalAlign, pFontId, pBackcolorString, pLayer, pSwitch, pCase, pIsRssFeed);
        }

        /// <summary>
        /// Costruttore parametrico
        /// </summary>
        /// <param name="pId">Id dell'oggetto</param>
        /// <param name="pPosX">Posizione in px a sinistra</param>
        /// <param name="pPosY">Posizione in px dall'alto</param>
        /// <param name="pSizeX">Dimensione in px orizzontale</param>
        /// <param name="pSizeY">Dimensione in px verticale</param>
        /// <param name="pTextId">Id del testo. </param>
        /// <param name="pGTFirstBannerId">Primo id utile in caso di array (LINES[90]).</param>
        /// <param name="pGTLastBannerId">Ultimo id utile in caso di array (LINES[90]).</param>
        /// <param name="pDisplayMode">Modalita' di visualizzazione dell'elemento (Normal,History,Animate)</param>
        /// <param name="pVisible">Visibilita' che pilota lo stato di visibilita degli eventuali oggetti figli</param>
        /// <param name="pEnabled">Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.</param>
        /// <param name="pPage">Pagina di appartenenza</param>
        /// <param name="pHorizontalAlign">Allineamento orizzontale</param>
        /// <param name="pVerticalAlign">Allineamento verticale</param>
        /// <param name="pFontId">Id del font</param>
        /// <param name="pBackcolorString">Colore sfondo in formato stringa html</param>
        /// <param name="pLayer">Layer di disegno. 0 il piu' in basso.</param>
        /// <param name="pSwitch">Lettura switch</param>
        /// <param name="pCase">Lettura case</param>
        /// <param name="pIsRssFeed">Isola le righe del testo in celle singole separate?</param>
        private void Init_StateMachine_Label(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pTextId, int pGTFirstBannerId, int pGTLastBannerId, string pDisplayMode, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, int pFontId, string pBackcolorString, int pLayer, string pSwitch, int pCase, string pIsRssFeed)
        {
            // TextId_Base is assigned through the property so that textId_Value is derived. A
            // non-numeric pTextId leaves textId_Value at -1. GTTextId and GTEnabled are never
            // touched here.
            Id = pId;
            PosX = pPosX;
            PosY = pPosY;
            SizeX = pSizeX;
            SizeY = pSizeY;
            TextId_Base = pTextId;
            selectionNameTextId = -1;
            gtFirstBannerId = pGTFirstBannerId;
            gtLastBannerId = pGTLastBannerId;
            displayMode = pDisplayMode;
            Visible_Base = pVisible;
            Enabled = pEnabled;
            Page = pPage;
            horizontalAlign = pHorizontalAlign;
            verticalAlign = pVerticalAlign;
            fontId = pFontId;
            BackcolorString = pBackcolorString;
            Layer = pLayer;
            ReadSwitch = pSwitch;
            ReadCase = pCase;
            // The value is stored without normalising case, so "TRUE" stays "TRUE" in the XML
            // while IsRssFeed still reads true.
            isRssFeed = pIsRssFeed;
            // ObjectType is set last and depends on no parameter, so every label built here
            // reports Label.
            ObjectType = GigaTouchGlobal.PreviewableScreenObject.Label;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="pCopy">Copia</param>
        public XmlStateMachine_Label(XmlStateMachine_Label pCopy)
        {
            if (pCopy != null)
            {
                // SetInfo runs first, and the lines below then copy this class's own fields from
                // the source.
                SetInfo(pCopy);
                // Both id texts and both parsed numbers are copied directly, which bypasses the
                // setters' parsing. The copy therefore keeps the source's pairs exactly, including
                // a number left over from an earlier numeric text.
                textId_Base = pCopy.TextId_Base;
                gtTextId_Base = pCopy.GTTextId_Base;
                TextId_Value = pCopy.TextId_Value;
                gtTextId_Value = pCopy.GTTextId_Value;
                gtFirstBannerId = pCopy.GTFirstBannerId;
                gtLastBannerId = pCopy.GTLastBannerId;
                displayMode = pCopy.DisplayMode;
                // The effective flag becomes "true" or "false" and GTEnabled stays "". The copy
                // reads the same as the source, but the source's raw Enabled and GTEnabled texts
                // are not carried over.
                Enabled = pCopy.Enabled;
                horizontalAlign = pCopy.HorizontalAlign;
                verticalAlign = pCopy.VerticalAlign;
                fontId = pCopy.FontId;
                BackcolorString = pCopy.BackcolorString;
                isRssFeed = pCopy.IsRssFeedString;
                // This is copied so that TextId on the copy resolves to the same id as on the
                // source.
                selectionNameTextId = pCopy.SelectionNameTextId;
            }
            else
            {
                // A null source yields the same state as the parameterless constructor.
                Init_StateMachine_Label(-1, 0, 0, 30, 30, "-1", -1, -1, "Normal", "", true, 0, "Left", "Center", 0, "#FFFFFF00", 0, "", -1, "false");
            }
        }

        #endregion



        #region Metodi pubblici

        /// <summary>
        /// Esibisce
        /// </summary>
        /// <returns>Stringa con dettagli</returns>
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Esibisce
        /// </summary>
        /// <param name="tabLevel">Livello di tabulazione</param>
        /// <returns>Stringa con dettagli</returns>
        public string ToString(int tabLevel)
        {
            string funcReturn = "";

            // Each dump starts with a new line and the tabLevel indentation from AddTab, so
            // several dumps can be concatenated one per line.
            funcReturn = Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel);
            funcReturn += GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(ObjectType) + ":";
            funcReturn += " Id=" + Id;
            funcReturn += " PosX=" + PosX;
            funcReturn += " PosY=" + PosY;
            funcReturn += " SizeX=" + SizeX;
            funcReturn += " SizeY=" + SizeY;
            // This prints the parsed number and then the raw text. For example, a fresh label with
            // TextId "25" shows "TextId=25 = 25", and one with "A::B" shows "TextId=-1 = A::B".
            // The GT texts, the resolved TextId, RssFeed and GTEnabled are not printed, and
            // Enabled shows the raw text only.
            funcReturn += " TextId=" + textId_Value.ToString() + " = " + textId_Base;
            funcReturn += " GTFirstBannerId=" + gtFirstBannerId;
            funcReturn += " GTLastBannerId=" + gtLastBannerId;
            funcReturn += " DisplayMode=" + displayMode;
            funcReturn += " Visible=" + Visible;
            funcReturn += " Enabled=" + enabled;
            funcReturn += " Page=" + Page;
            funcReturn += " HorizontalAlign=" + horizontalAlign;
            funcReturn += " VerticalAlign=" + verticalAlign;
            funcReturn += " FontId=" + fontId;
            funcReturn += " Backcolor=" + backcolorString;
            funcReturn += " Layer=" + Layer;
            funcReturn += " Switch=" + ReadSwitch;
            funcReturn += " Case=" + ReadCase;

            return funcReturn;
        }

        #endregion
    }
}
