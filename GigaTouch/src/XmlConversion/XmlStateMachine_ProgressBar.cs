/*
 * Holds one progress-bar entry of a screen definition as read from or written to XML by
 * XmlSerializer, with each attribute mapped to a string or int property. Picture references arrive
 * as strings: a numeric one also fills an int field, a non-numeric one is only returned by the
 * _XPath getters, and a GT-prefixed attribute overrides its plain counterpart when set. Colour
 * strings and their long forms are kept in step by each other's setters. All constructors funnel
 * through one initializer that also stamps ObjectType, and ToString dumps the state as one line of
 * text.
 */
using System;

using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Members declared with new hide the base members of the same name. Code holding a base-typed
    /// reference reaches the base versions, so these XML attribute names and the HasCategory and
    /// HasBatteryPromo logic below apply only through this type.
    /// </summary>
    public class XmlStateMachine_ProgressBar: XmlStateMachine_ScreenObject
    {
        /// <summary>
        /// Id and the four geometry properties only forward to the base values and bind them to XML
        /// attribute names; with no DefaultValue they are written even when zero.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Id")]
        public new int Id
        {
            get { return base.Id; }
            set { base.Id = value; }
        }

        [System.Xml.Serialization.XmlAttribute("PosX")]
        public new int PosX
        {
            get { return base.PosX; }
            set { base.PosX = value; }
        }

        [System.Xml.Serialization.XmlAttribute("PosY")]
        public new int PosY
        {
            get { return base.PosY; }
            set { base.PosY = value; }
        }

        [System.Xml.Serialization.XmlAttribute("SizeX")]
        public new int SizeX
        {
            get { return base.SizeX; }
            set { base.SizeX = value; }
        }

        [System.Xml.Serialization.XmlAttribute("SizeY")]
        public new int SizeY
        {
            get { return base.SizeY; }
            set { base.SizeY = value; }
        }

        /// <summary>
        /// Field initializers match the DefaultValue attributes. XmlSerializer leaves out an
        /// attribute whose value equals its DefaultValue, and on reading an absent attribute leaves
        /// the constructor's value in place, so both must agree for a round trip to give back the
        /// same value.
        /// </summary>
        private string style = "Continuous";
        [System.Xml.Serialization.XmlAttribute("Style")]
        [DefaultValue("Continuous")]
        public string Style
        {
            get { return style; }
            set { style = value; }
        }

        private string type = "Simple";
        [System.Xml.Serialization.XmlAttribute("ProgressBarType")]
        [DefaultValue("Simple")]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Raw picture reference from XML, where "-1" means none; it is kept as a string because it
        /// may be a numeric id or a non-numeric reference.
        /// </summary>
        private string frontPictureId_Base = "-1";
        [System.Xml.Serialization.XmlAttribute("FrontPictureId")]
        [DefaultValue("-1")]
        public string FrontPictureId_Base
        {
            get
            {
                return frontPictureId_Base;
            }
            set
            {
                frontPictureId_Base = value;
                // Only a numeric id other than -1 is parsed, and otherwise the int field keeps
                // whatever it held. Setting "12" and then "Logo" leaves FrontPictureId_Value at
                // 12, while FrontPictureId_XPath returns "Logo".
                if (GigaTouchGlobal.IsNumeric(frontPictureId_Base) && frontPictureId_Base != "-1")
                {
                    frontPictureId_Value = int.Parse(frontPictureId_Base);
                }
            }
        }

        private string gtFrontPictureId_Base = "-1";
        [System.Xml.Serialization.XmlAttribute("GTFrontPictureId")]
        [DefaultValue("-1")]
        public string GTFrontPictureId_Base
        {
            get
            {
                return gtFrontPictureId_Base;
            }
            set
            {
                gtFrontPictureId_Base = value;
                // Same parsing rule as FrontPictureId_Base, feeding the GT value that
                // FrontPictureId prefers.
                if (GigaTouchGlobal.IsNumeric(gtFrontPictureId_Base) && gtFrontPictureId_Base != "-1")
                {
                    gtFrontPictureId_Value = int.Parse(gtFrontPictureId_Base);
                }
            }
        }

        /// <summary>
        /// Not serialized; it is filled from the string attribute or set directly, and -1 marks no
        /// picture.
        /// </summary>
        private int frontPictureId_Value = -1;
        [System.Xml.Serialization.XmlIgnore]
        public int FrontPictureId_Value
        {
            get { return frontPictureId_Value; }
            set { frontPictureId_Value = value; }
        }

        private int gtFrontPictureId_Value = -1;
        [System.Xml.Serialization.XmlIgnore]
        public int GTFrontPictureId_Value
        {
            get { return gtFrontPictureId_Value; }
            set { gtFrontPictureId_Value = value; }
        }

        /// <summary>
        /// Resolved front picture, where the GT id wins whenever it is not -1. Plain 12 with GT -1
        /// gives 12, plain 12 with GT 7 gives 7, and both -1 give -1.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int FrontPictureId
        {
            get
            {
                int id = -1;

                try
                {
                    id = frontPictureId_Value;
                    if (gtFrontPictureId_Value != -1) id = gtFrontPictureId_Value;
                }
                catch (Exception exc)
                {
                    GigaTouchGlobal.WriteException(exc);
                }

                return id;
            }
        }

        /// <summary>
        /// Returns the non-numeric reference string rather than an id, and the GT string takes
        /// precedence when both are non-numeric. FrontPictureId "A" with GTFrontPictureId "5" gives
        /// "A", since "5" is numeric; when both strings are numeric or "-1" the result is "-1".
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string FrontPictureId_XPath
        {
            get
            {
                string id = "-1";

                try
                {
                    if (frontPictureId_Base != "-1" && !GigaTouchGlobal.IsNumeric(frontPictureId_Base) && frontPictureId_Base != "-1") id = frontPictureId_Base;
                    if (gtFrontPictureId_Base != "-1" && !GigaTouchGlobal.IsNumeric(gtFrontPictureId_Base) && gtFrontPictureId_Base != "-1") id = gtFrontPictureId_Base;
                }
                catch (Exception exc)
                {
                    GigaTouchGlobal.WriteException(exc);
                }

                return id;
            }
        }

        /// <summary>
        /// The back picture uses the same string, int and GT layering as the front picture, and
        /// BackPictureId and BackPictureId_XPath resolve it with the same precedence.
        /// </summary>
        private string backPictureId_Base = "-1";
        [System.Xml.Serialization.XmlAttribute("BackPictureId")]
        [DefaultValue("-1")]
        public string BackPictureId_Base
        {
            get
            {
                return backPictureId_Base;
            }
            set
            {
                backPictureId_Base = value;
                if (GigaTouchGlobal.IsNumeric(backPictureId_Base) && backPictureId_Base != "-1")
                {
                    backPictureId_Value = int.Parse(backPictureId_Base);
                }
            }
        }

        private string gtBackPictureId_Base = "-1";
        [System.Xml.Serialization.XmlAttribute("GTBackPictureId")]
        [DefaultValue("-1")]
        public string GTBackPictureId_Base
        {
            get
            {
                return gtBackPictureId_Base;
            }
            set
            {
                gtBackPictureId_Base = value;
                if (GigaTouchGlobal.IsNumeric(gtBackPictureId_Base) && gtBackPictureId_Base != "-1")
                {
                    gtBackPictureId_Value = int.Parse(gtBackPictureId_Base);
                }
            }
        }

        private int backPictureId_Value = -1;
        [System.Xml.Serialization.XmlIgnore]
        public int BackPictureId_Value
        {
            get { return backPictureId_Value; }
            set { backPictureId_Value = value; }
        }

        private int gtBackPictureId_Value = -1;
        [System.Xml.Serialization.XmlIgnore]
        public int GTBackPictureId_Value
        {
            get { return gtBackPictureId_Value; }
            set { gtBackPictureId_Value = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int BackPictureId
        {
            get
            {
                int id = -1;

                try
                {
                    id = backPictureId_Value;
                    if (gtBackPictureId_Value != -1) id = gtBackPictureId_Value;
                }
                catch (Exception exc)
                {
                    GigaTouchGlobal.WriteException(exc);
                }

                return id;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string BackPictureId_XPath
        {
            get
            {
                string id = "-1";

                try
                {
                    if (backPictureId_Base != "-1" && !GigaTouchGlobal.IsNumeric(backPictureId_Base) && backPictureId_Base != "-1") id = backPictureId_Base;
                    if (gtBackPictureId_Base != "-1" && !GigaTouchGlobal.IsNumeric(gtBackPictureId_Base) && gtBackPictureId_Base != "-1") id = gtBackPictureId_Base;
                }
                catch (Exception exc)
                {
                    GigaTouchGlobal.WriteException(exc);
                }

                return id;
            }
        }

        /// <summary>
        /// Colour as text. Its setter refreshes the long field through ConversionManager and the
        /// Foreground setter does the reverse, so either side can be changed and the other follows.
        /// The long field stays zero until one of them runs, which every constructor does.
        /// </summary>
        private string foregroundString = "#0000A0FF";
        [System.Xml.Serialization.XmlAttribute("Foreground")]
        [DefaultValue("#0000A0FF")]
        public string ForegroundString
        {
            get { return foregroundString; }
            set
            {
                foregroundString = value;
                foreground = GigaTouch.GTGlobal.ConversionManager.StringToExadecimal(foregroundString);;
            }
        }

        /// <summary>
        /// Not serialized; only the string form reaches XML, so a value set here is kept through
        /// the string that ExadecimalToString produces.
        /// </summary>
        private long foreground;
        [System.Xml.Serialization.XmlIgnore]
        public long Foreground
        {
            get { return foreground; }
            set
            {
                foreground = value;
                foregroundString = GigaTouch.GTGlobal.ConversionManager.ExadecimalToString(foreground);
            }
        }

        private string backgroundString = "#F0F0F0FF";
        [System.Xml.Serialization.XmlAttribute("Background")]
        [DefaultValue("#F0F0F0FF")]
        public string BackgroundString
        {
            get { return backgroundString; }
            set
            {
                backgroundString = value;
                background = GigaTouch.GTGlobal.ConversionManager.StringToExadecimal(backgroundString);;
            }
        }

        private long background;
        [System.Xml.Serialization.XmlIgnore]
        public long Background
        {
            get { return background; }
            set
            {
                background = value;
                backgroundString = GigaTouch.GTGlobal.ConversionManager.ExadecimalToString(background);
            }
        }

        /// <summary>
        /// MinimumValue, MaximumValue and Value are stored as given. Nothing here keeps Value
        /// between the other two or the minimum below the maximum, so a loaded 0, 100 and 150 keeps
        /// Value at 150.
        /// </summary>
        private int minimumValue;
        [System.Xml.Serialization.XmlAttribute("MinimumValue")]
        [DefaultValue(0)]
        public int MinimumValue
        {
            get { return minimumValue; }
            set { minimumValue = value; }
        }

        private int maximumValue = 100;
        [System.Xml.Serialization.XmlAttribute("MaximumValue")]
        [DefaultValue(100)]
        public int MaximumValue
        {
            get { return maximumValue; }
            set { maximumValue = value; }
        }

        private int actualValue = 0;
        [System.Xml.Serialization.XmlAttribute("Value")]
        [DefaultValue(0)]
        public int Value
        {
            get { return actualValue; }
            set { actualValue = value; }
        }

        /// <summary>
        /// Reading and writing go through different base members. The getter calls IsVisible with
        /// null, the setter writes Visible_Bool, and the constructors fill Visible_Base from a
        /// string instead.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool Visible
        {
            get
            {
                return IsVisible(null);
            }
            set
            {
                Visible_Bool = value;
            }
        }

        /// <summary>
        /// Kept as text so the string read from XML is written back unchanged; only the Enabled
        /// getter interprets it.
        /// </summary>
        private string enabled = "true";
        [System.Xml.Serialization.XmlAttribute("Enabled")]
        [DefaultValue("true")]
        public string EnabledString
        {
            get { return enabled; }
            set { enabled = value; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool Enabled
        {
            get 
            {
                // A non-empty GTEnabled overrides the plain attribute. The comparison ignores
                // case, so "TRUE" counts as true, and any other text, such as "yes" or "1", counts
                // as false.
                if (gtEnabled != "")
                    return gtEnabled.ToUpper() == "true".ToUpper();
                else
                    return enabled.ToUpper() == "true".ToUpper();
            }
            // The setter writes only the plain string. While GTEnabled is non-empty the getter
            // keeps following it, so after setting Enabled to false it still returns true when
            // GTEnabled is "true".
            set { enabled = value ? "true" : "false"; }
        }

        private string gtEnabled = "";
        [System.Xml.Serialization.XmlAttribute("GTEnabled")]
        [DefaultValue("")]
        public string GTEnabled
        {
            get { return gtEnabled; }
            set { gtEnabled = value; }
        }

        /// <summary>
        /// Page, Layer, Switch and Case forward to the base. Their DefaultValue attributes drop the
        /// attribute on write when the value equals them, and the constructors' defaults of 0, 0,
        /// "" and -1 match these.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Page")]
        [DefaultValue(0)]
        public new int Page
        {
            get { return base.Page; }
            set { base.Page = value; }
        }

        [System.Xml.Serialization.XmlAttribute("Layer")]
        [DefaultValue(0)]
        public new int Layer
        {
            get { return base.Layer; }
            set { base.Layer = value; }
        }

        [System.Xml.Serialization.XmlAttribute("Switch")]
        [DefaultValue("")]
        public new string ReadSwitch
        {
            get { return base.ReadSwitch; }
            set { base.ReadSwitch = value; }
        }

        [System.Xml.Serialization.XmlAttribute("Case")]
        [DefaultValue(-1)]
        public new int ReadCase
        {
            get { return base.ReadCase; }
            set { base.ReadCase = value; }
        }

        /// <summary>
        /// Not serialized; the initializer sets it to ProgressBar, and ToString turns it into the
        /// type name.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public new GigaTouchGlobal.PreviewableScreenObject ObjectType
        {
            get { return base.ObjectType; }
            set { base.ObjectType = value; }
        }

        /// <summary>
        /// True when a front picture string contains 'Category with the leading apostrophe, when a
        /// back picture string contains ::Category, or when the base reports a category. Plain and
        /// GT strings are both searched.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public new bool HasCategory
        {
            get
            {
                return frontPictureId_Base.Contains("'Category")
                    || gtFrontPictureId_Base.Contains("'Category")
                    || backPictureId_Base.Contains("::Category")
                    || gtBackPictureId_Base.Contains("::Category")

                    || frontPictureId_Base.Contains("'Category")
                    || gtFrontPictureId_Base.Contains("'Category")
                    || backPictureId_Base.Contains("::Category")
                    || gtBackPictureId_Base.Contains("::Category")

                    || base.HasCategory;
            }
        }

        /// <summary>
        /// Needs both a page match and a category; Page is the base value read through the
        /// forwarding property.
        /// </summary>
        public new bool HasCategoryInPage(int pPageId)
        {
            return (this.Page == pPageId && this.HasCategory);
        }

        /// <summary>
        /// Same pattern as HasCategory, searching the front strings for 'Promo and the back strings
        /// for ::Promo.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public new bool HasBatteryPromo
        {
            get
            {
                return frontPictureId_Base.Contains("'Promo")
                    || gtFrontPictureId_Base.Contains("'Promo")
                    || backPictureId_Base.Contains("::Promo")
                    || gtBackPictureId_Base.Contains("::Promo")

                    || frontPictureId_Base.Contains("'Promo")
                    || gtFrontPictureId_Base.Contains("'Promo")
                    || backPictureId_Base.Contains("::Promo")
                    || gtBackPictureId_Base.Contains("::Promo")

                    || base.HasBatteryPromo;
            }
        }

        public new bool HasBatteryPromoInPage(int pPageId)
        {
            return (this.Page == pPageId && this.HasBatteryPromo);
        }

        #region Constructors

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. It seeds every field with the
        /// defaults that match the DefaultValue attributes before any attribute is read, with Id -1
        /// and a size of 30 by 30.
        /// </summary>
        public XmlStateMachine_ProgressBar()
        {
            Init_StateMachine_ProgressBar(-1, 0, 0, 30, 30, "Continuous", "Simple", "-1", "-1", "#0000A0FF", "#F0F0F0FF", 0, 100, 0, "", true, 0, 0, "", -1);
        }
        
        /// <summary>
        /// Placement-only form; everything else takes the same defaults as the parameterless
        /// constructor.
        /// </summary>
        public XmlStateMachine_ProgressBar(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY)
        {
            Init_StateMachine_ProgressBar(pId, pPosX, pPosY, pSizeX, pSizeY, "Continuous", "Simple", "-1", "-1", "#0000A0FF", "#F0F0F0FF", 0, 100, 0, "", true, 0, 0, "", -1);
        }

        /// <summary>
        /// Full form without Switch and Case, which fall back to "" and -1.
        /// </summary>
        public XmlStateMachine_ProgressBar(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pStyle, string pType, string pFrontPictureId, string pBackPictureId, string pForegroundString, string pBackgroundString, int pMinimumValue, int pMaximumValue, int pActualValue, string pVisible, bool pEnabled, int pPage, int pLayer)
        {
            Init_StateMachine_ProgressBar(pId, pPosX, pPosY, pSizeX, pSizeY, pStyle, pType, pFrontPictureId, pBackPictureId, pForegroundString, pBackgroundString, pMinimumValue, pMaximumValue, pActualValue, pVisible, pEnabled, pPage, pLayer, "", -1);
        }

        public XmlStateMachine_ProgressBar(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pStyle, string pType, string pFrontPictureId, string pBackPictureId, string pForegroundString, string pBackgroundString, int pMinimumValue, int pMaximumValue, int pActualValue, string pVisible, bool pEnabled, int pPage, int pLayer, string pSwitch, int pCase)
        {
            Init_StateMachine_ProgressBar(pId, pPosX, pPosY, pSizeX, pSizeY, pStyle, pType, pFrontPictureId, pBackPictureId, pForegroundString, pBackgroundString, pMinimumValue, pMaximumValue, pActualValue, pVisible, pEnabled, pPage, pLayer, pSwitch, pCase);
        }

        /// <summary>
        /// The picture strings go through their setters, so a numeric id other than -1 also fills
        /// its _Value. The colours go through their setters so that Foreground and Background
        /// get their numeric forms. GT picture ids and GTEnabled keep their initializer values.
        /// </summary>
        private void Init_StateMachine_ProgressBar(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pStyle, string pType, string pFrontPictureId, string pBackPictureId, string pForegroundString, string pBackgroundString, int pMinimumValue, int pMaximumValue, int pActualValue, string pVisible, bool pEnabled, int pPage, int pLayer, string pSwitch, int pCase)
        {
            // Id, position and size are set through the forwarding properties, so they land in the
            // base.
            this.Id = pId;
            this.PosX = pPosX;
            this.PosY = pPosY;
            this.SizeX = pSizeX;
            this.SizeY = pSizeY;
            this.type = pType;
            this.style = pStyle;

            this.type = pType;
            this.FrontPictureId_Base = pFrontPictureId;
            this.BackPictureId_Base = pBackPictureId;
            this.ForegroundString = pForegroundString;
           this.BackgroundString = pBackgroundString;
            // Range fields are set directly; their property setters hold no logic, so the result
            // is the same as going through them.
            this.minimumValue = pMinimumValue;
            this.maximumValue = pMaximumValue;
            this.actualValue = pActualValue;
            this.Visible_Base = pVisible;
            // Writes "true" or "false" into the plain string; GTEnabled keeps its initializer
            // value "", so this is the value the getter reads.
            this.Enabled = pEnabled;
            this.Page = pPage;
            this.Layer = pLayer;
            this.ReadSwitch = pSwitch;
            this.ReadCase = pCase;
            // Set last and unconditionally, so every path through this initializer reports
            // ProgressBar whatever the arguments.
            this.ObjectType = GigaTouchGlobal.PreviewableScreenObject.ProgressBar;
        }

        /// <summary>
        /// SetInfo receives the source first, and then this class's own state is copied. Picture
        /// fields are copied field to field, so each string and int pair stays exactly as in the
        /// source, even an int that no longer matches its string. Colours go through the setters,
        /// which rebuild the long forms from the strings, and a null source falls back to the
        /// defaults.
        /// </summary>
        public XmlStateMachine_ProgressBar(XmlStateMachine_ProgressBar pCopy)
        {
            if (pCopy != null)
            {
                this.SetInfo(pCopy);

                this.type = pCopy.Type;
                this.style = pCopy.Style;

                this.type = pCopy.Type;
                this.frontPictureId_Base = pCopy.FrontPictureId_Base;
                this.frontPictureId_Value = pCopy.FrontPictureId_Value;
                this.backPictureId_Base = pCopy.BackPictureId_Base;
                this.backPictureId_Value = pCopy.BackPictureId_Value;
                this.gtFrontPictureId_Base = pCopy.GTFrontPictureId_Base;
                this.gtFrontPictureId_Value = pCopy.GTFrontPictureId_Value;
                this.gtBackPictureId_Base = pCopy.GTBackPictureId_Base;
                this.gtBackPictureId_Value = pCopy.GTBackPictureId_Value;
                this.ForegroundString = pCopy.ForegroundString;
                this.BackgroundString = pCopy.BackgroundString;
                this.minimumValue = pCopy.MinimumValue;
                this.maximumValue = pCopy.MaximumValue;
                this.actualValue = pCopy.Value;
                // Copies the resolved flag, not the strings. A source with Enabled "false" and
                // GTEnabled "true" yields a copy whose plain string is "true" and whose GTEnabled
                // stays "", which still reads as enabled.
                this.Enabled = pCopy.Enabled;
            }
            else
            {
                Init_StateMachine_ProgressBar(-1, 0, 0, 30, 30, "Continuous", "Simple", "-1", "-1", "#0000A0FF", "#F0F0F0FF", 0, 100, 0, "", true, 0, 0, "", -1);
            }
        }

        #endregion

        /// <summary>
        /// Same as ToString(0): a leading new line and the indentation for level zero.
        /// </summary>
        public override string ToString()
        {
            return ToString(0);
        }

        public string ToString(int tabLevel)
        {
            string lString = "";

            // Starts with a new line and then the indentation AddTab gives for tabLevel, so nested
            // objects can be dumped one per line at increasing depth.
            lString = Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel);

            lString += GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(this.ObjectType) + ":";
            lString += " Id=" + this.Id.ToString();
            lString += " PosX=" + this.PosX.ToString();
            lString += " PosY=" + this.PosY.ToString();
            lString += " SizeX=" + this.SizeX.ToString();
            lString += " SizeY=" + this.SizeY.ToString();

            lString += " Style=" + style;
            lString += " Type=" + type;

            // Prints each plain int next to its raw string, such as FrontPictureId=12 = 12, or -1
            // = Logo for a non-numeric reference that never filled the int; the GT pictures are
            // not printed.
            lString += " FrontPictureId=" + this.frontPictureId_Value.ToString() + " = " + this.frontPictureId_Base;
            lString += " BackPictureId=" + this.backPictureId_Value.ToString() + " = " + this.backPictureId_Base;
            lString += " Foreground=" + this.foregroundString;
            lString += " Background=" + this.backgroundString;
            lString += " MinimumValue=" + this.minimumValue.ToString();
            lString += " MaximumValue=" + this.maximumValue.ToString();
            lString += " Value=" + this.actualValue.ToString();

            // Visible prints the resolved getter while Enabled prints the raw plain string, so a
            // GTEnabled override does not show here.
            lString += " Visible=" + this.Visible.ToString();
            lString += " Enabled=" + this.enabled;
            lString += " Page=" + this.Page.ToString();
            lString += " Layer=" + this.Layer.ToString();
            lString += " Switch=" + this.ReadSwitch;
            lString += " Case=" + this.ReadCase.ToString();

            return lString;
        }
    }
}
