/*
 * Holds the XML-serializable settings of a character label screen element: its text, a maximum
 * length, a selected range and the display modes for normal and selected characters. These sit on
 * top of the id, geometry, page, layer and switch/case data kept in XmlStateMachine_ScreenObject.
 * Public properties re-declare base members so XmlSerializer writes them as attributes, and
 * DefaultValue markers let unchanged values be omitted. The non-copy constructors all call
 * Init_StateMachine_LabelChar, which tags the object as LabelChar. The copy constructor uses
 * base.SetInfo and then copies the label fields. ToString(int) renders every setting on one
 * indented line.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.XmlConversion
{
    public class XmlStateMachine_LabelChar:XmlStateMachine_ScreenObject
    {
        #region Boundary
        /// <summary>
        /// Raw Enabled attribute text; consulted by the Enabled getter only while gtEnabled is
        /// empty.
        /// </summary>
        private string enabled = "true";            
        /// <summary>
        /// Non-empty text here overrides enabled in the Enabled getter.
        /// </summary>
        private string gtEnabled = "";
        private string horizontalAlign = "Left";        
        private string verticalAlign = "Center";
        private int fontId = 0;
        private string backcolorString = "#FFFFFF00";
        /// <summary>
        /// Numeric form of backcolorString, refreshed whenever BackcolorString is assigned.
        /// </summary>
        private long backcolor;
        private string text = "";
        /// <summary>
        /// Defaults to 512; stored as given, with no check against the length of text.
        /// </summary>
        private int length = 512;
        /// <summary>
        /// Selected range starts at 0 with length 0 by default; neither value is clamped to Text or
        /// Length in this class.
        /// </summary>
        private int selectedStartPos = 0;
        private int selectedLength = 0;
        /// <summary>
        /// Display mode names kept as plain strings, "Normal" by default for both unselected and
        /// selected characters.
        /// </summary>
        private string defaultDisplayMode = "Normal";
        private string selectedDisplayMode = "Normal";
        #endregion

        #region Properties
        /// <summary>
        /// Hides base.Id so it serializes as the Id attribute; the other geometry, Page, Layer,
        /// Switch and Case properties follow the same pattern.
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
        /// Excluded from XML; the getter asks the base IsVisible with a null argument while the
        /// setter writes Visible_Bool.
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
        /// Serialized verbatim, so any text round-trips even if it is neither "true" nor "false".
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
            // Case-insensitive check: GTEnabled "false" with Enabled "true" yields false, while an
            // empty GTEnabled with Enabled "TRUE" yields true.
            get
            {
                return gtEnabled!="" ? (gtEnabled.ToUpper() == "true".ToUpper()) : (enabled.ToUpper() == "true".ToUpper());
            }
            // Writes only enabled, so a non-empty GTEnabled still wins when the flag is read back.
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
            // Assigning the text also recomputes backcolor, so code that should keep both in step
            // assigns through this property.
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
        /// <summary>
        /// Label content; an empty string is the default and is then left out of the XML.
        /// </summary>
        [XmlAttribute("Text")]
        [System.ComponentModel.DefaultValue("")]
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// Omitted from the XML while it equals 512, and restored from the field initializer on
        /// reading.
        /// </summary>
        [XmlAttribute("Length")]
        [System.ComponentModel.DefaultValue(512)]
        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        [XmlAttribute("SelectedStartPos")]
        [System.ComponentModel.DefaultValue(0)]
        public int SelectedStartPos
        {
            get { return selectedStartPos; }
            set { selectedStartPos = value; }
        }

        [XmlAttribute("SelectedLength")]
        [System.ComponentModel.DefaultValue(0)]
        public int SelectedLength
        {
            get { return selectedLength; }
            set { selectedLength = value; }
        }

        /// <summary>
        /// The XML attribute is named DisplayMode even though the member is DefaultDisplayMode.
        /// </summary>
        [XmlAttribute("DisplayMode")]
        [System.ComponentModel.DefaultValue("Normal")]
        public string DefaultDisplayMode
        {
            get { return defaultDisplayMode; }
            set { defaultDisplayMode = value; }
        }

        [XmlAttribute("SelectedDisplayMode")]
        [System.ComponentModel.DefaultValue("Normal")]
        public string SelectedDisplayMode
        {
            get { return selectedDisplayMode; }
            set { selectedDisplayMode = value; }
        }

        /// <summary>
        /// The XML name Switch maps to ReadSwitch, and Case maps to ReadCase with -1 as its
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
        /// Requires both a matching page and a base category; HasBatteryPromoInPage applies the
        /// same page check to the battery promo flag.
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
        /// Defaults are Id -1, origin 0,0, a 30x30 size, empty text, length 512, an empty
        /// selection, "Normal" modes, enabled, page 0, layer 0, no switch and case -1.
        /// </summary>
        public XmlStateMachine_LabelChar()
        {
            Init_StateMachine_LabelChar(-1, 0, 0, 30, 30, "", 512, 0, 0, "Normal", "Normal", "", true, 0, "Left", "Center", 0, "#FFFFFF00", 0, "", -1);
        }

        public XmlStateMachine_LabelChar(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY)
        {
            Init_StateMachine_LabelChar(pId, pPosX, pPosY, pSizeX, pSizeY, "", 512, 0, 0, "Normal", "Normal", "", true, 0, "Left", "Center", 0, "#FFFFFF00", 0, "", -1);
        }

        /// <summary>
        /// Uses the visibility, enabled, page, alignment, font, backcolor and layer arguments; the
        /// text and selection fields get the defaults (empty, 512, 0, 0, "Normal"), with no switch
        /// and case -1.
        /// </summary>
        public XmlStateMachine_LabelChar(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pFormat, int pRefreshIntervalSec, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, int pFontId, string pBackcolorString, int pLayer)
        {
            Init_StateMachine_LabelChar(pId, pPosX, pPosY, pSizeX, pSizeY, "", 512, 0, 0, "Normal", "Normal", pVisible, pEnabled, pPage, pHorizontalAlign, pVerticalAlign, pFontId, pBackcolorString, pLayer, "", -1);
        }

        /// <summary>
        /// Full form; every argument is forwarded unchanged to the initializer.
        /// </summary>
        public XmlStateMachine_LabelChar(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pText, int pLength, int pSelectionStartPos, int pSelectionLength, string pDefaultDisplayMode, string pSelectionDisplayMode, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, int pFontId, string pBackcolorString, int pLayer, string pSwitch, int pCase)
        {
            Init_StateMachine_LabelChar(pId, pPosX, pPosY, pSizeX, pSizeY, pText, pLength, pSelectionStartPos, pSelectionLength, pDefaultDisplayMode, pSelectionDisplayMode, pVisible, pEnabled, pPage, pHorizontalAlign, pVerticalAlign, pFontId, pBackcolorString, pLayer, pSwitch, pCase);
        }

        /// <summary>
        /// Sets base data through the hiding properties and the label fields directly, and assigns
        /// ObjectType last so every constructor path tags the object as LabelChar.
        /// </summary>
        private void Init_StateMachine_LabelChar(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pText, int pLength, int pSelectionStartPos, int pSelectionLength, string pDefaultDisplayMode, string pSelectionDisplayMode, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, int pFontId, string pBackcolorString, int pLayer, string pSwitch, int pCase)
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
            this.text = pText;
            this.length = pLength;
            this.selectedStartPos = pSelectionStartPos;
            this.selectedLength = pSelectionLength;
            this.defaultDisplayMode = pDefaultDisplayMode;
            this.selectedDisplayMode = pSelectionDisplayMode;
            this.BackcolorString = pBackcolorString;
            this.Layer = pLayer;

            this.ReadSwitch = pSwitch;
            this.ReadCase = pCase;
            this.ObjectType = PreviewableScreenObject.LabelChar;
        }

        /// <summary>
        /// A null source gives the same defaults as the parameterless constructor.
        /// </summary>
        public XmlStateMachine_LabelChar(XmlStateMachine_LabelChar pCopy)
        {
            if (pCopy != null)
            {
                // SetInfo supplies the shared base data; the assignments after it cover only the
                // label fields and the formatting this class adds.
                base.SetInfo(pCopy);

                this.Text = pCopy.Text;
                this.Length = pCopy.Length;
                this.SelectedStartPos = pCopy.SelectedStartPos;
                this.SelectedLength = pCopy.SelectedLength;
                this.DefaultDisplayMode = pCopy.DefaultDisplayMode;
                this.SelectedDisplayMode = pCopy.SelectedDisplayMode;

                // Copies the evaluated flag rather than the raw strings, so the copy stores plain
                // "true" or "false" in enabled.
                this.Enabled = pCopy.Enabled;
                this.horizontalAlign = pCopy.HorizontalAlign;
                this.verticalAlign = pCopy.VerticalAlign;
                this.fontId = pCopy.FontId;
                this.BackcolorString = pCopy.BackcolorString;
            }
            else
            {
                Init_StateMachine_LabelChar(-1, 0, 0, 30, 30, "", 512, 0, 0, "Normal", "Normal", "", true, 0, "Left", "Center", 0, "#FFFFFF00", 0, "", -1);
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
        /// Output starts with a newline and tabLevel indents from StringManager.AddTab, then the
        /// type name and Key=value pairs; Enabled prints the raw string and Visible the evaluated
        /// flag.
        /// </summary>
        public string ToString(int tabLevel)
        {
            return Environment.NewLine+GTGlobal.StringManager.AddTab(tabLevel)+ GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(this.ObjectType) + ":"+
                " Id="+this.Id.ToString()+
                " PosX="+this.PosX.ToString()+
                " PosY="+this.PosY.ToString()+
                " SizeX="+this.SizeX.ToString()+
                " SizeY="+this.SizeY.ToString()+
                " Text="+this.Text+
                " Length="+this.Length.ToString()+
                " SelectedStartPos="+this.SelectedStartPos.ToString()+
                " SelectedLength="+this.SelectedLength.ToString()+
                " DefaultDisplayMode="+this.DefaultDisplayMode+
                " SelectedDisplayMode="+this.SelectedDisplayMode+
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
