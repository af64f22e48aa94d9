/*
 * Holds the XML-serializable settings of a date/time screen element. It layers its own alignment,
 * font, backcolor, format and refresh interval over the id, geometry, page, layer and switch/case
 * data kept in XmlStateMachine_ScreenObject. Most public properties re-declare base members so
 * XmlSerializer writes them as attributes of this element. DefaultValue markers let the serializer
 * omit attributes that still hold their initial values. Every non-copy constructor funnels into
 * Init_StateMachine_DateTime, while the copy constructor pulls base data through SetInfo before
 * copying its own fields. ToString(int) flattens the whole state into one indented text line.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.XmlConversion
{
    public class XmlStateMachine_DateTime:XmlStateMachine_ScreenObject
    {
        #region Boundary
        /// <summary>
        /// Raw Enabled attribute text; the Enabled getter only reads it when gtEnabled is empty,
        /// comparing it case-insensitively with "true".
        /// </summary>
        private string enabled = "true";            
        /// <summary>
        /// Override for enabled: any non-empty value here decides the Enabled getter on its own.
        /// </summary>
        private string gtEnabled = "";
        private string horizontalAlign = "Left";        
        private string verticalAlign = "Center";
        private int fontId = 0;
        private string backcolorString = "#FFFFFF00";
        /// <summary>
        /// Numeric form of backcolorString, kept in step by the BackcolorString setter through
        /// ConversionManager.StringToExadecimal.
        /// </summary>
        private long backcolor;
        private string format = "";
        /// <summary>
        /// Seconds between refreshes; written to XML only when it differs from the default of 1.
        /// </summary>
        private int refreshIntervalSec = 1;
        #endregion

        #region Properties
        /// <summary>
        /// Hides base.Id so XmlSerializer emits it as an Id attribute; PosX, PosY, SizeX, SizeY,
        /// Page, Layer, Switch and Case follow the same pattern.
        /// </summary>
        [XmlAttribute("Id")]
        public int Id
        {
            get { return base.Id; }
            set { base.Id = value; }
        }

        [XmlAttribute("PosX")]
        public int PosX
        {
            get { return base.PosX; }
            set { base.PosX = value; }
        }

        [XmlAttribute("PosY")]
        public int PosY
        {
            get { return base.PosY; }
            set { base.PosY = value; }
        }

        [XmlAttribute("SizeX")]
        public int SizeX
        {
            get { return base.SizeX; }
            set { base.SizeX = value; }
        }

        [XmlAttribute("SizeY")]
        public int SizeY
        {
            get { return base.SizeY; }
            set { base.SizeY = value; }
        }

        /// <summary>
        /// Kept out of XML; reading goes through the base IsVisible with a null argument while
        /// writing sets Visible_Bool, so the two directions use different base members.
        /// </summary>
        [XmlIgnore]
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
        /// Serialized as the raw string, so text other than "true" or "false" round-trips
        /// unchanged.
        /// </summary>
        [XmlAttribute("Enabled")]
        [System.ComponentModel.DefaultValue("true")]
        public string EnabledString
        {
            get { return enabled; }
            set { enabled = value; }
        }

        [XmlIgnore]
        public bool Enabled
        {
            // Upper-cases both sides before comparing, e.g. GTEnabled "FALSE" with Enabled "true"
            // gives false, and GTEnabled "" with Enabled "True" gives true.
            get
            {
                return gtEnabled!="" ? (gtEnabled.ToUpper() == "true".ToUpper()) : (enabled.ToUpper() == "true".ToUpper());
            }
            // Only rewrites enabled, so while GTEnabled is non-empty the getter keeps reporting
            // the override whatever is assigned here.
            set
            {
                enabled = value ? "true" : "false";
            }
        }

        [XmlAttribute("GTEnabled")]
        [System.ComponentModel.DefaultValue("")]
        public string GTEnabled
        {
            get { return gtEnabled; }
            set { gtEnabled = value; }
        }

        [XmlAttribute("Page")]
        [System.ComponentModel.DefaultValue(0)]
        public int Page
        {
            get{ return base.Page; }
            set{ base.Page=value; }
        }

        [XmlAttribute("HorizontalAlign")]
        [System.ComponentModel.DefaultValue("Left")]
        public string HorizontalAlign
        {
            get { return horizontalAlign; }
            set { horizontalAlign = value; }
        }

        [XmlAttribute("VerticalAlign")]
        [System.ComponentModel.DefaultValue("Center")]
        public string VerticalAlign
        {
            get { return verticalAlign; }
            set { verticalAlign = value; }
        }

        [XmlAttribute("FontId")]
        [System.ComponentModel.DefaultValue(0)]
        public int FontId
        {
            get { return fontId; }
            set { fontId = value; }
        }

        [XmlAttribute("Backcolor")]
        [System.ComponentModel.DefaultValue("#FFFFFF00")]
        public string BackcolorString
        {
            get { return backcolorString; }
            // Assigning the text also recomputes backcolor, which is why the initializer and the
            // copy constructor go through this property rather than the field.
            set
            {
                backcolorString = value;
                backcolor = GTGlobal.ConversionManager.StringToExadecimal(backcolorString);
            }
        }

        [XmlAttribute("Layer")]
        [System.ComponentModel.DefaultValue(0)]
        public int Layer
        {
            get{ return base.Layer; }
            set{ base.Layer=value; }
        }
        [XmlAttribute("Format")]
        [System.ComponentModel.DefaultValue("")]
        public string Format
        {
            get { return format; }
            set { format = value; }
        }

        [XmlAttribute("RefreshIntervalSec")]
        [System.ComponentModel.DefaultValue(1)]
        public int RefreshIntervalSec
        {
            get { return refreshIntervalSec; }
            set { refreshIntervalSec = value; }
        }

        /// <summary>
        /// The XML name Switch maps to ReadSwitch, and Case below maps to ReadCase with -1 as its
        /// default.
        /// </summary>
        [XmlAttribute("Switch")]
        [System.ComponentModel.DefaultValue("")]
        public string ReadSwitch
        {
            get{ return base.ReadSwitch; }
            set{ base.ReadSwitch=value; }
        }

        [XmlAttribute("Case")]
        [System.ComponentModel.DefaultValue(-1)]
        public int ReadCase
        {
            get{ return base.ReadCase; }
            set{ base.ReadCase=value; }
        }

        [XmlIgnore]
        public PreviewableScreenObject ObjectType
        {
            get { return base.ObjectType; }
            set { base.ObjectType = value; }
        }

        [XmlIgnore]
        public bool HasCategory
        {
            get { return base.HasCategory; }
        }

        /// <summary>
        /// True only when the element is on the given page and the base reports a category;
        /// HasBatteryPromoInPage applies the same rule to the battery promo flag.
        /// </summary>
        public bool HasCategoryInPage(int pPageId)
        {
            return (this.Page.Equals(pPageId) && HasCategory);
        }

        [XmlIgnore]
        public bool HasBatteryPromo
        {
            get { return base.HasBatteryPromo; }
        }

        public bool HasBatteryPromoInPage(int pPageId)
        {
            return (this.Page.Equals(pPageId) && HasBatteryPromo);
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Defaults are Id -1, origin 0,0, a 30x30 size, a 1-second refresh, an empty visibility
        /// string, enabled, page 0, layer 0, no switch and case -1.
        /// </summary>
        public XmlStateMachine_DateTime()
        {
            Init_StateMachine_DateTime(-1, 0, 0, 30, 30, "", 1, "", true, 0, "Left", "Center", 0, "#FFFFFF00", 0, "", -1);
        }

        public XmlStateMachine_DateTime(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY)
        {
            Init_StateMachine_DateTime(pId, pPosX, pPosY, pSizeX, pSizeY, "", 1, "", true, 0, "Left", "Center", 0, "#FFFFFF00", 0, "", -1);
        }

        /// <summary>
        /// Same as the full constructor with an empty switch and case -1.
        /// </summary>
        public XmlStateMachine_DateTime(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pFormat, int pRefreshIntervalSec, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, int pFontId, string pBackcolorString, int pLayer)
        {
            Init_StateMachine_DateTime(pId, pPosX, pPosY, pSizeX, pSizeY, pFormat, pRefreshIntervalSec, pVisible, pEnabled, pPage, pHorizontalAlign, pVerticalAlign, pFontId, pBackcolorString, pLayer, "", -1);
        }

        public XmlStateMachine_DateTime(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pFormat, int pRefreshIntervalSec, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, int pFontId, string pBackcolorString, int pLayer, string pSwitch, int pCase)
        {
            Init_StateMachine_DateTime(pId, pPosX, pPosY, pSizeX, pSizeY, pFormat, pRefreshIntervalSec, pVisible, pEnabled, pPage, pHorizontalAlign, pVerticalAlign, pFontId, pBackcolorString, pLayer, pSwitch, pCase);
        }

        /// <summary>
        /// Sets base data through the hiding properties and the date/time fields directly, and
        /// assigns ObjectType last so every constructor path tags the object as DateTime.
        /// </summary>
        private void Init_StateMachine_DateTime(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pFormat, int pRefreshIntervalSec, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, int pFontId, string pBackcolorString, int pLayer, string pSwitch, int pCase)
        {
            this.Id = pId;
            this.PosX = pPosX;
            this.PosY = pPosY;
            this.SizeX = pSizeX;
            this.SizeY = pSizeY;
            this.Visible_Base = pVisible;
            this.Enabled = pEnabled;
            this.Page = pPage;
            this.horizontalAlign = pHorizontalAlign;
            this.verticalAlign = pVerticalAlign;
            this.fontId = pFontId;
            this.format = pFormat;
            this.refreshIntervalSec = pRefreshIntervalSec;
            this.BackcolorString = pBackcolorString;
            this.Layer = pLayer;

            this.ReadSwitch = pSwitch;
            this.ReadCase = pCase;
            this.ObjectType = PreviewableScreenObject.DateTime;
        }

        /// <summary>
        /// A null source falls back to the parameterless defaults instead of throwing.
        /// </summary>
        public XmlStateMachine_DateTime(XmlStateMachine_DateTime pCopy)
        {
            if (pCopy != null)
            {
                // SetInfo supplies the shared base data; the following lines copy only the fields
                // this class adds.
                base.SetInfo(pCopy);

                this.Format = pCopy.Format;
                this.RefreshIntervalSec = pCopy.RefreshIntervalSec;

                // Copies the effective flag, so a source whose GTEnabled overrides its text ends
                // up stored here as a plain "true" or "false".
                this.Enabled = pCopy.Enabled;
                this.horizontalAlign = pCopy.HorizontalAlign;
                this.verticalAlign = pCopy.VerticalAlign;
                this.fontId = pCopy.FontId;
                this.BackcolorString = pCopy.BackcolorString;
            }
            else
            {
                Init_StateMachine_DateTime(-1, 0, 0, 30, 30, "", 1, "", true, 0, "Left", "Center", 0, "#FFFFFF00", 0, "", -1);
            }
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            // Unindented form of ToString(int).
            return this.ToString(0);
        }

        /// <summary>
        /// Builds a newline, tabLevel indents from StringManager.AddTab, the type name and
        /// Key=value pairs; Enabled shows the raw string, while Visible shows the evaluated flag.
        /// </summary>
        public string ToString(int tabLevel)
        {
            return Environment.NewLine+GTGlobal.StringManager.AddTab(tabLevel)+ GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(this.ObjectType) + ":"+
                " Id="+this.Id.ToString()+
                " PosX="+this.PosX.ToString()+
                " PosY="+this.PosY.ToString()+
                " SizeX="+this.SizeX.ToString()+
                " SizeY="+this.SizeY.ToString()+
                " Format="+this.Format+
                " RefreshIntervalSec="+this.RefreshIntervalSec.ToString()+
                " Visible=" + this.Visible.ToString()+
                " Enabled=" + this.enabled+
                " Page="+this.Page+
                " HorizontalAlign="+this.HorizontalAlign+
                " VerticalAlign="+this.VerticalAlign+
                " FontId="+this.FontId.ToString()+
                " Backcolor="+this.BackcolorString+
                " Layer="+this.Layer.ToString()+
                " Switch="+this.ReadSwitch.ToString()+
                " Case="+this.ReadCase.ToString();
        }
        #endregion
    }
}
