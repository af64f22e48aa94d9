/*
 * Defines XML-serializable settings for two screen objects, a picture box and a QR code box, both
 * derived from XmlStateMachine_ScreenObject. Each class re-exposes base geometry, page, layer and
 * switch/case values as XML attributes. Each also holds an id as text plus a "GT" override:
 * numeric text is parsed into an int, non-numeric text is handed back as an expression through the
 * *_XPath property, and the effective id prefers the override whenever it is not -1. Enabled
 * resolves the same way, with a non-empty GTEnabled taking precedence. All the value constructors
 * funnel into one private Init method, the copy constructor falls back to the same defaults on
 * null, and ToString builds a one-line dump.
 */
using GigaTouch.GTGlobal;
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// ////////////////////
    /// 
    /// PictureBox
    /// 
    /// ////////////////////
    /// </summary>
    public class XmlStateMachine_PictureBox : XmlStateMachine_ScreenObject
    {
        //
        //PictureId
        //
        private string pictureId_Base = "-1";
        /// <summary>
        /// Numeric form of pictureId_Base. Only the PictureId_Base setter and PictureId_Value write
        /// it, so it can keep an older number while the text holds something non-numeric.
        /// </summary>
        private int pictureId_Value = -1;

        /// <summary>
        /// Override pair read from the GTPictureId attribute. Once gtPictureId_Value is not -1,
        /// PictureId returns it instead of pictureId_Value.
        /// </summary>
        private string gtPictureId_Base = "-1";
        private int gtPictureId_Value = -1;

        //
        //PictureBox
        //
        private string displayMode = "Normal";
        /// <summary>
        /// Kept as the raw XML text. Enabled compares it to "true" ignoring case, so any other
        /// text, such as "yes", reads as false.
        /// </summary>
        private string enabled = "true";
        /// <summary>
        /// Empty means no override. Any non-empty text decides Enabled on its own, whatever enabled
        /// holds.
        /// </summary>
        private string gtEnabled = "";
        /// <summary>
        /// The initializer does not fill backcolor. Every constructor path assigns through
        /// BackcolorString, whose setter computes it.
        /// </summary>
        private string backcolorString = "#FFFFFF00";
        private long backcolor;
        /// <summary>
        /// Default 50, matching the StepSec DefaultValue, so an untouched value is left out of the
        /// XML.
        /// </summary>
        private int stepSec = 50;
        /// <summary>
        /// Serialized only as text through MoveTypeString. The enum itself is XmlIgnore.
        /// </summary>
        private GigaTouchGlobal.PictureBoxMoveType moveType = GigaTouchGlobal.PictureBoxMoveType.Static;

        /// <summary>
        /// This and the following plain wrappers store nothing of their own. They read and write
        /// the base members so that XmlSerializer emits them as attributes of this element.
        /// </summary>
        [XmlAttribute("Id")]
        public int Id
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
        [XmlAttribute("PosX")]
        public int PosX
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
        [XmlAttribute("PosY")]
        public int PosY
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
        [XmlAttribute("SizeX")]
        public int SizeX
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
        [XmlAttribute("SizeY")]
        public int SizeY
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
        /// DefaultValue makes XmlSerializer omit the attribute when the text equals "-1". On
        /// reading, a missing attribute leaves the field initializer "-1" in place.
        /// </summary>
        [XmlAttribute("PictureId")]
        [DefaultValue("-1")]
        public string PictureId_Base
        {
            get
            {
                return this.pictureId_Base;
            }
            set
            {
                this.pictureId_Base = value;

                // Only numeric text other than "-1" updates the int. For example, setting "42"
                // gives pictureId_Value 42; setting "abc" afterwards keeps 42, and "-1" does not
                // reset it either.
                if ((GigaTouchGlobal.IsNumeric(this.pictureId_Base)) && (!(this.pictureId_Base == "-1")))
                    this.pictureId_Value = Int32.Parse(this.pictureId_Base);
            }
        }

        [XmlAttribute("GTPictureId")]
        [DefaultValue("-1")]
        public string GTPictureId_Base
        {
            get
            {
                return this.gtPictureId_Base;
            }
            set
            {
                this.gtPictureId_Base = value;

                // The same rule holds here, so this setter can never bring gtPictureId_Value back
                // to -1. Only GTPictureId_Value can do that.
                if ((GigaTouchGlobal.IsNumeric(this.gtPictureId_Base)) && (!(this.gtPictureId_Base == "-1")))
                    this.gtPictureId_Value = Int32.Parse(this.gtPictureId_Base);
            }
        }

        /// <summary>
        /// Writes the int directly without touching the text. The copy constructor uses it to carry
        /// the parsed number over.
        /// </summary>
        [XmlIgnore]
        public int PictureId_Value
        {
            get
            {
                return this.pictureId_Value;
            }
            set
            {
                this.pictureId_Value = value;
            }
        }
        [XmlIgnore]
        public int GTPictureId_Value
        {
            get
            {
                return this.gtPictureId_Value;
            }
            set
            {
                this.gtPictureId_Value = value;
            }
        }

        /// <summary>
        /// Effective numeric id: the override wins unless it is -1. Example: pictureId_Value 12
        /// with gtPictureId_Value 7 gives 7, and with gtPictureId_Value -1 it gives 12.
        /// </summary>
        [XmlIgnore]
        public int PictureId
        {
            get
            {
                int result = -1;

                try
                {
                    result = this.pictureId_Value;

                    if (this.gtPictureId_Value != -1)
                        result = this.gtPictureId_Value;
                }
                catch (Exception ex)
                {
                    // Any exception is only logged, and the method returns whatever result held at
                    // that point.
                    GigaTouchGlobal.WriteException(ex);
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the id text only when it is non-numeric, so that numeric ids are reached through
        /// PictureId instead.
        /// </summary>
        [XmlIgnore]
        public string PictureId_XPath
        {
            get
            {
                string result = "-1";

                try
                {
                    // Both the base text and the override must be non-numeric and not "-1", and
                    // the override is checked second, so it wins. Example: base "a" with GT "-1"
                    // gives "a"; base "a" with GT "b" gives "b"; base "12" with GT "-1" gives
                    // "-1".
                    if ((this.pictureId_Base != "-1") && (!GigaTouchGlobal.IsNumeric(this.pictureId_Base)) && (this.pictureId_Base != "-1"))
                        result = this.pictureId_Base;

                    if ((this.gtPictureId_Base != "-1") && (!GigaTouchGlobal.IsNumeric(this.gtPictureId_Base)) && (this.gtPictureId_Base != "-1"))
                        result = this.gtPictureId_Base;
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }

                return result;
            }
        }

        /// <summary>
        /// Free text with default "Normal". Nothing in this class checks or interprets it.
        /// </summary>
        [XmlAttribute("DisplayMode")]
        [DefaultValue("Normal")]
        public string DisplayMode
        {
            get
            {
                return this.displayMode;
            }
            set
            {
                this.displayMode = value;
            }
        }
        /// <summary>
        /// The getter asks the base IsVisible with a null argument, and the setter writes the base
        /// Visible_Bool. The XML form is the Visible_Base text that Init assigns.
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
        [XmlAttribute("Enabled")]
        [DefaultValue("true")]
        public string EnabledString
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }
        /// <summary>
        /// Example: GTEnabled "False" gives false even with enabled "true"; GTEnabled "" with
        /// enabled "TRUE" gives true.
        /// </summary>
        [XmlIgnore]
        public bool Enabled
        {
            get
            {
                if (this.gtEnabled != "")
                    return (this.gtEnabled.ToUpper() == "true".ToUpper()) ? true : false;
                else
                    return (this.enabled.ToUpper() == "true".ToUpper()) ? true : false;
            }
            // Only enabled is written. While gtEnabled is non-empty, a set leaves the getter's
            // result unchanged.
            set
            {
                this.enabled = (value == true) ? "true" : "false";
            }
        }
        [XmlAttribute("GTEnabled")]
        [DefaultValue("")]
        public string GTEnabled
        {
            get
            {
                return this.gtEnabled;
            }
            set
            {
                this.gtEnabled = value;
            }
        }
        [XmlAttribute("Page")]
        [DefaultValue(0)]
        public int Page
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
        /// Each assignment, including one made by XmlSerializer during reading, converts the text
        /// into backcolor through StringToExadecimal.
        /// </summary>
        [XmlAttribute("Backcolor")]
        [DefaultValue("#FFFFFF00")]
        public string BackcolorString
        {
            get
            {
                return this.backcolorString;
            }
            set
            {
                this.backcolorString = value;

                this.backcolor = GigaTouch.GTGlobal.ConversionManager.StringToExadecimal(this.backcolorString);
            }
        }
        [XmlAttribute("Layer")]
        [DefaultValue(0)]
        public int Layer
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
        /// The XML attribute is named Switch and maps to the base ReadSwitch. An empty value is
        /// omitted on write.
        /// </summary>
        [XmlAttribute("Switch")]
        [DefaultValue("")]
        public string ReadSwitch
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
        /// The XML attribute is named Case. -1 is the default that every constructor passes when no
        /// case is given.
        /// </summary>
        [XmlAttribute("Case")]
        [DefaultValue(-1)]
        public int ReadCase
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
        /// Stored and serialized only, and left out of the XML at its default of 50.
        /// </summary>
        [XmlAttribute("StepSec")]
        [DefaultValue(50)]
        public int StepSec
        {
            get
            {
                return this.stepSec;
            }
            set
            {
                this.stepSec = value;
            }
        }
        /// <summary>
        /// Converts in both directions through ConversionManager. The attribute is omitted when the
        /// converted text equals "Static".
        /// </summary>
        [XmlAttribute("MoveType")]
        [DefaultValue("Static")]
        public string MoveTypeString
        {
            get
            {
                return GTGlobal.ConversionManager.PictureBoxMoveTypeToString(this.moveType);
            }
            set
            {
                this.moveType = GTGlobal.ConversionManager.PictureBoxMoveTypeStringToEnum(value);
            }
        }

        /// <summary>
        /// Direct enum access for code. It shares the one moveType field with MoveTypeString.
        /// </summary>
        [XmlIgnore]
        public GigaTouchGlobal.PictureBoxMoveType MoveType
        {
            get
            {
                return this.moveType;
            }
            set
            {
                this.moveType = value;
            }
        }

        /// <summary>
        /// Case-sensitive substring test of both id texts for "'Brand" or "::Brand", so a purely
        /// numeric id never matches. Unlike HasCategory, the base class is not consulted.
        /// </summary>
        [XmlIgnore]
        public bool HasBrand
        {
            get
            {
                return
                    (this.PictureId_Base.Contains("'Brand")) ||
                    (this.GTPictureId_Base.Contains("'Brand")) ||
                    (this.PictureId_Base.Contains("::Brand")) ||
                    (this.GTPictureId_Base.Contains("::Brand"));
            }
        }

        /// <summary>
        /// Same text test for "'Category" or "::Category", OR-ed with the base class's own
        /// HasCategory.
        /// </summary>
        [XmlIgnore]
        public bool HasCategory
        {
            get
            {
                return
                    (this.pictureId_Base.Contains("'Category")) ||
                    (this.gtPictureId_Base.Contains("'Category")) ||
                    (this.pictureId_Base.Contains("::Category")) ||
                    (this.gtPictureId_Base.Contains("::Category")) ||
                    base.HasCategory;
            }
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so HasCategory is not evaluated for objects on other
        /// pages.
        /// </summary>
        public bool HasCategoryInPage(int pPageId)
        {
            return this.Page == pPageId && this.HasCategory;
        }

        /// <summary>
        /// Matches "'Promo" or "::Promo" in either id text, or defers to base.HasBatteryPromo.
        /// </summary>
        [XmlIgnore]
        public bool HasBatteryPromo
        {
            get
            {
                return
                    (this.pictureId_Base.Contains("'Promo")) ||
                    (this.gtPictureId_Base.Contains("'Promo")) ||
                    (this.pictureId_Base.Contains("::Promo")) ||
                    (this.gtPictureId_Base.Contains("::Promo")) ||
                    base.HasBatteryPromo;
            }
        }

        public bool HasBatteryPromoInPage(int pPageId)
        {
            return this.Page == pPageId && this.HasBatteryPromo;
        }

        /// <summary>
        /// Init sets it to PictureBox. ToString uses it to choose the printed type name.
        /// </summary>
        [XmlIgnore]
        public GigaTouchGlobal.PreviewableScreenObject ObjectType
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

        //
        //Constructor
        //
        public XmlStateMachine_PictureBox()
        {
            // Defaults: id -1 at 0,0, size 30x30, picture "-1", mode "Normal", enabled, page 0,
            // backcolor "#FFFFFF00", layer 0, step 50, Static, no switch, case -1.
            Init_StateMachine_PictureBox(-1, 0, 0, 30, 30, "-1", "Normal", "", true, 0, "#FFFFFF00", 0, 50, GigaTouchGlobal.PictureBoxMoveType.Static, "", -1);
        }
        /// <summary>
        /// Only the geometry is given; everything else takes the defaults above.
        /// </summary>
        public XmlStateMachine_PictureBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY)
        {
            Init_StateMachine_PictureBox(pId, pPosX, pPosY, pSizeX, pSizeY, "-1", "Normal", "", true, 0, "#FFFFFF00", 0, 50, GigaTouchGlobal.PictureBoxMoveType.Static, "", -1);
        }
        /// <summary>
        /// Step 50, Static move type, empty switch and case -1 are filled in.
        /// </summary>
        public XmlStateMachine_PictureBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pPictureId, string pDisplayMode, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, string pBackcolorString, int pLayer)
        {
            Init_StateMachine_PictureBox(pId, pPosX, pPosY, pSizeX, pSizeY, pPictureId, pDisplayMode, pVisible, pEnabled, pPage, pBackcolorString, pLayer, 50, GigaTouchGlobal.PictureBoxMoveType.Static, "", -1);
        }
        /// <summary>
        /// As the previous overload, but with the switch and case supplied.
        /// </summary>
        public XmlStateMachine_PictureBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pPictureId, string pDisplayMode, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, string pBackcolorString, int pLayer, string pSwitch, int pCase)
        {
            Init_StateMachine_PictureBox(pId, pPosX, pPosY, pSizeX, pSizeY, pPictureId, pDisplayMode, pVisible, pEnabled, pPage, pBackcolorString, pLayer, 50, GigaTouchGlobal.PictureBoxMoveType.Static, pSwitch, pCase);
        }

        /// <summary>
        /// Full overload. Every value except the two alignment strings is forwarded to Init.
        /// </summary>
        public XmlStateMachine_PictureBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pPictureId, string pDisplayMode, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, string pBackcolorString, int pLayer, int pStepSec, GigaTouchGlobal.PictureBoxMoveType pMoveType, string pSwitch, int pCase)
        {
            Init_StateMachine_PictureBox(pId, pPosX, pPosY, pSizeX, pSizeY, pPictureId, pDisplayMode, pVisible, pEnabled, pPage, pBackcolorString, pLayer, pStepSec, pMoveType, pSwitch, pCase);
        }

        /// <summary>
        /// Shared by every value constructor and by the null branch of the copy constructor. The GT
        /// fields are not set here, so they keep their initializers ("-1" and -1, GTEnabled "").
        /// </summary>
        private void Init_StateMachine_PictureBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pPictureId, string pDisplayMode, string pVisible, bool pEnabled, int pPage, string pBackcolorString, int pLayer, int pStepSec, GigaTouchGlobal.PictureBoxMoveType pMoveType, string pSwitch, int pCase)
        {
            base.Id = pId;
            base.PosX = pPosX;
            base.PosY = pPosY;
            base.SizeX = pSizeX;
            base.SizeY = pSizeY;
            // Assigns through PictureId_Base, so a numeric pPictureId is parsed into
            // pictureId_Value; "-1" or non-numeric text leaves it at whatever it held.
            this.PictureId_Base = pPictureId;
            this.displayMode = pDisplayMode;
            // The visibility text goes to the base, which Visible later reads through IsVisible.
            this.Visible_Base = pVisible;
            // Goes through the setter, so the bool is stored as the text "true" or "false".
            this.Enabled = pEnabled;
            base.Page = pPage;
            // Goes through the setter so that backcolor is derived from the text.
            this.BackcolorString = pBackcolorString;
            base.Layer = pLayer;
            base.ReadSwitch = pSwitch;
            base.ReadCase = pCase;
            this.stepSec = pStepSec;
            this.moveType = pMoveType;

            // Set last, fixing the kind that ToString reports.
            this.ObjectType = GigaTouchGlobal.PreviewableScreenObject.PictureBox;
        }

        /// <summary>
        /// Player stuffs ///
        /// </summary>
        public XmlStateMachine_PictureBox(XmlStateMachine_PictureBox pCopy)
        {
            // A null source yields the same state as the parameterless constructor.
            if (pCopy != null)
            {
                // SetInfo(pCopy) runs first. Only the fields below are then copied from the
                // picture box itself.
                this.SetInfo(pCopy);

                // Text and int are copied directly rather than through the setter, so a pair such
                // as text "abc" with value 42 arrives unchanged instead of being re-parsed.
                this.pictureId_Base = pCopy.PictureId_Base;
                this.pictureId_Value = pCopy.PictureId_Value;

                this.gtPictureId_Base = pCopy.GTPictureId_Base;
                this.gtPictureId_Value = pCopy.GTPictureId_Value;

                this.displayMode = pCopy.DisplayMode;

                // Reads the source's resolved value. gtEnabled is not copied and stays "", so with
                // source enabled "true" and GTEnabled "false" the copy holds enabled "false".
                this.Enabled = pCopy.Enabled;

                // Assigning through the setter recomputes backcolor for the copy.
                this.BackcolorString = pCopy.BackcolorString;

                this.stepSec = pCopy.StepSec;

                this.moveType = pCopy.MoveType;
            }
            else
                Init_StateMachine_PictureBox(-1, 0, 0, 30, 30, "-1", "Normal", "", true, 0, "#FFFFFF00", 0, 50, GigaTouchGlobal.PictureBoxMoveType.Static, "", -1);
        }

        /// <summary>
        /// Diagnostic stuffs ///
        /// </summary>
        public override string ToString()
        {
            // Writes at indent level 0.
            return ToString(0);
        }
        /// <summary>
        /// Starts with a newline and the indentation from AddTab(tabLevel), so nested dumps stack
        /// one per line.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string result = "";

            result = Environment.NewLine + GTGlobal.StringManager.AddTab(tabLevel);

            result += GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(this.ObjectType) + ":";
            result += " Id=" + base.Id.ToString();
            result += " PosX=" + base.PosX.ToString();
            result += " PosY=" + base.PosY.ToString();
            result += " SizeX=" + base.SizeX.ToString();
            result += " SizeY=" + base.SizeY.ToString();
            // Prints the parsed number followed by the raw text, for example "PictureId=-1 = abc"
            // for a non-numeric id. The GT fields are not printed.
            result += " PictureId=" + this.pictureId_Value.ToString() + " = " + this.pictureId_Base;
            result += " DisplayMode=" + this.displayMode;
            // Goes through the Visible getter and therefore calls IsVisible(null).
            result += " Visible=" + this.Visible.ToString();
            // Shows the raw enabled text, not the value resolved with GTEnabled.
            result += " Enabled=" + this.enabled;
            result += " Page=" + base.Page.ToString();
            result += " Backcolor=" + this.backcolorString;
            result += " Layer=" + base.Layer.ToString();
            result += " MoveType=" + this.MoveTypeString;
            result += " StepSec=" + this.StepSec.ToString();
            result += " Switch=" + base.ReadSwitch.ToString();
            result += " Case=" + base.ReadCase.ToString();

            return result;
        }
    }

    /// <summary>
    /// ////////////////////
    /// 
    /// QRCodeBox
    /// 
    /// ////////////////////
    /// </summary>
    public class XmlStateMachine_QRCodeBox : XmlStateMachine_ScreenObject
    {
        //
        //QRCodeURLTemplateId
        //
        private string qrCodeURLTemplateId_Base = "-1";
        /// <summary>
        /// Same text-and-number scheme as the picture id. Only the setter of PictureId_Base parses
        /// into it.
        /// </summary>
        private int qrCodeURLTemplateId_Value = -1;

        /// <summary>
        /// Override pair from GTQRCodeURLTemplateId. QRCodeURLTemplateId prefers it whenever the
        /// int is not -1.
        /// </summary>
        private string gtQRCodeURLTemplateId_Base = "-1";
        private int gtQRCodeURLTemplateId_Value = -1;

        //
        //QRCode
        //
        private string displayMode = "Normal";
        /// <summary>
        /// Enabled text, read case-insensitively against "true" unless gtEnabled is non-empty.
        /// </summary>
        private string enabled = "true";
        private string gtEnabled = "";
        /// <summary>
        /// As in the picture box, backcolor is filled only when the constructors assign through
        /// BackcolorString.
        /// </summary>
        private string backcolorString = "#FFFFFF00";
        private long backcolor;
        /// <summary>
        /// Default 10, matching the FrameSize DefaultValue, so an untouched value is omitted from
        /// the XML.
        /// </summary>
        private int frameSize = 10;

        /// <summary>
        /// These wrappers, like the picture box's, only pass through to the base so that the values
        /// are written as attributes.
        /// </summary>
        [XmlAttribute("Id")]
        public int Id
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
        [XmlAttribute("PosX")]
        public int PosX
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
        [XmlAttribute("PosY")]
        public int PosY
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
        [XmlAttribute("SizeX")]
        public int SizeX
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
        [XmlAttribute("SizeY")]
        public int SizeY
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
        /// Despite its name, this property carries the QRCodeURLTemplateId attribute. Init and the
        /// copy constructor use it to read and write the template id text.
        /// </summary>
        [XmlAttribute("QRCodeURLTemplateId")]
        [DefaultValue("-1")]
        public string PictureId_Base
        {
            get
            {
                return this.qrCodeURLTemplateId_Base;
            }
            set
            {
                this.qrCodeURLTemplateId_Base = value;
                // Only numeric text other than "-1" updates the int. For example, "42" sets 42,
                // and a later "abc" keeps 42.
                if ((GigaTouchGlobal.IsNumeric(this.qrCodeURLTemplateId_Base)) && (!(this.qrCodeURLTemplateId_Base == "-1")))
                    this.qrCodeURLTemplateId_Value = Int32.Parse(this.qrCodeURLTemplateId_Base);
            }
        }

        [XmlAttribute("GTQRCodeURLTemplateId")]
        [DefaultValue("-1")]
        public string GTQRCodeURLTemplateId_Base
        {
            get
            {
                return this.gtQRCodeURLTemplateId_Base;
            }
            set
            {
                this.gtQRCodeURLTemplateId_Base = value;

                // Same rule, so this setter never resets the override int to -1.
                if ((GigaTouchGlobal.IsNumeric(this.gtQRCodeURLTemplateId_Base)) && (!(this.gtQRCodeURLTemplateId_Base == "-1")))
                    this.gtQRCodeURLTemplateId_Value = Int32.Parse(this.gtQRCodeURLTemplateId_Base);
            }
        }

        /// <summary>
        /// Direct access to the int, which the copy constructor relies on.
        /// </summary>
        [XmlIgnore]
        public int QRCodeURLTemplateId_Value
        {
            get
            {
                return this.qrCodeURLTemplateId_Value;
            }
            set
            {
                this.qrCodeURLTemplateId_Value = value;
            }
        }
        [XmlIgnore]
        public int GTQRCodeURLTemplateId_Value
        {
            get
            {
                return this.gtQRCodeURLTemplateId_Value;
            }
            set
            {
                this.gtQRCodeURLTemplateId_Value = value;
            }
        }

        /// <summary>
        /// Example: base value 5 with override 9 gives 9; with override -1 it gives 5.
        /// </summary>
        [XmlIgnore]
        public int QRCodeURLTemplateId
        {
            get
            {
                int result = -1;

                try
                {
                    result = this.qrCodeURLTemplateId_Value;

                    if (this.gtQRCodeURLTemplateId_Value != -1)
                        result = this.gtQRCodeURLTemplateId_Value;
                }
                catch (Exception ex)
                {
                    // Exceptions are logged, and the current result is returned.
                    GigaTouchGlobal.WriteException(ex);
                }

                return result;
            }
        }

        [XmlIgnore]
        public string QRCodeURLTemplateId_XPath
        {
            get
            {
                string result = "-1";

                try
                {
                    // Non-numeric text other than "-1" is returned as the expression, with the
                    // override checked second so it wins. Numeric text yields "-1".
                    if ((this.qrCodeURLTemplateId_Base != "-1") && (!GigaTouchGlobal.IsNumeric(this.qrCodeURLTemplateId_Base)) && (this.qrCodeURLTemplateId_Base != "-1"))
                        result = this.qrCodeURLTemplateId_Base;

                    if ((this.gtQRCodeURLTemplateId_Base != "-1") && (!GigaTouchGlobal.IsNumeric(this.gtQRCodeURLTemplateId_Base)) && (this.gtQRCodeURLTemplateId_Base != "-1"))
                        result = this.gtQRCodeURLTemplateId_Base;
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }

                return result;
            }
        }

        [XmlAttribute("DisplayMode")]
        [DefaultValue("Normal")]
        public string DisplayMode
        {
            get
            {
                return this.displayMode;
            }
            set
            {
                this.displayMode = value;
            }
        }
        /// <summary>
        /// Visibility is delegated to the base as in the picture box.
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
        [XmlAttribute("Enabled")]
        [DefaultValue("true")]
        public string EnabledString
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }
        /// <summary>
        /// A non-empty gtEnabled decides the result; otherwise enabled does, compared to "true"
        /// ignoring case.
        /// </summary>
        [XmlIgnore]
        public bool Enabled
        {
            get
            {
                if (this.gtEnabled != "")
                    return (this.gtEnabled.ToUpper() == "true".ToUpper()) ? true : false;
                else
                    return (this.enabled.ToUpper() == "true".ToUpper()) ? true : false;
            }
            // Writes enabled only, so a non-empty gtEnabled still controls the getter.
            set
            {
                this.enabled = (value == true) ? "true" : "false";
            }
        }
        [XmlAttribute("GTEnabled")]
        [DefaultValue("")]
        public string GTEnabled
        {
            get
            {
                return this.gtEnabled;
            }
            set
            {
                this.gtEnabled = value;
            }
        }
        [XmlAttribute("Page")]
        [DefaultValue(0)]
        public int Page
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
        /// Each set, including during deserialization, recomputes backcolor from the text.
        /// </summary>
        [XmlAttribute("Backcolor")]
        [DefaultValue("#FFFFFF00")]
        public string BackcolorString
        {
            get
            {
                return this.backcolorString;
            }
            set
            {
                this.backcolorString = value;

                this.backcolor = GigaTouch.GTGlobal.ConversionManager.StringToExadecimal(this.backcolorString);
            }
        }
        [XmlAttribute("Layer")]
        [DefaultValue(0)]
        public int Layer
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
        [XmlAttribute("Switch")]
        [DefaultValue("")]
        public string ReadSwitch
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
        [XmlAttribute("Case")]
        [DefaultValue(-1)]
        public int ReadCase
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
        /// Stored and serialized only. The value constructors pass 10 unless the overload takes
        /// pFrameSize.
        /// </summary>
        [XmlAttribute("FrameSize")]
        [DefaultValue(10)]
        public int FrameSize
        {
            get
            {
                return this.frameSize;
            }
            set
            {
                this.frameSize = value;
            }
        }

        /// <summary>
        /// Init sets it to QRCodeBox for ToString's type name.
        /// </summary>
        [XmlIgnore]
        public GigaTouchGlobal.PreviewableScreenObject ObjectType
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
        /// Same field as PictureId_Base, but this setter does not parse. Setting "42" here leaves
        /// qrCodeURLTemplateId_Value as it was, whereas PictureId_Base would make it 42. Having no
        /// XmlAttribute or XmlIgnore, it is treated by XmlSerializer as a child element.
        /// </summary>
        public string QRCodeURLTemplateId_Base
        {
            get
            {
                return this.qrCodeURLTemplateId_Base;
            }
            set
            {
                this.qrCodeURLTemplateId_Base = value;
            }
        }

        //
        //Constructor
        //
        public XmlStateMachine_QRCodeBox()
        {
            // Same defaults as the picture box, with a frame size of 10 in place of step and move
            // type.
            Init_StateMachine_QRCodeBox(-1, 0, 0, 30, 30, "-1", "Normal", "", true, 0, "#FFFFFF00", 0, 10, "", -1);
        }
        public XmlStateMachine_QRCodeBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY)
        {
            Init_StateMachine_QRCodeBox(pId, pPosX, pPosY, pSizeX, pSizeY, "-1", "Normal", "", true, 0, "#FFFFFF00", 0, 10, "", -1);
        }
        /// <summary>
        /// The frame size falls back to 10, with no switch and case -1.
        /// </summary>
        public XmlStateMachine_QRCodeBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pQRCodeURLTemplateeId, string pDisplayMode, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, string pBackcolorString, int pLayer)
        {
            Init_StateMachine_QRCodeBox(pId, pPosX, pPosY, pSizeX, pSizeY, pQRCodeURLTemplateeId, pDisplayMode, pVisible, pEnabled, pPage, pBackcolorString, pLayer, 10, "", -1);
        }
        public XmlStateMachine_QRCodeBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pQRCodeURLTemplateId, string pDisplayMode, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, string pBackcolorString, int pLayer, string pSwitch, int pCase)
        {
            Init_StateMachine_QRCodeBox(pId, pPosX, pPosY, pSizeX, pSizeY, pQRCodeURLTemplateId, pDisplayMode, pVisible, pEnabled, pPage, pBackcolorString, pLayer, 10, pSwitch, pCase);
        }
        /// <summary>
        /// Full overload. Every value except the two alignment strings reaches Init.
        /// </summary>
        public XmlStateMachine_QRCodeBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pQRCodeURLTemplateId, string pDisplayMode, string pVisible, bool pEnabled, int pPage, string pHorizontalAlign, string pVerticalAlign, string pBackcolorString, int pLayer, int pFrameSize, string pSwitch, int pCase)
        {
            Init_StateMachine_QRCodeBox(pId, pPosX, pPosY, pSizeX, pSizeY, pQRCodeURLTemplateId, pDisplayMode, pVisible, pEnabled, pPage, pBackcolorString, pLayer, pFrameSize, pSwitch, pCase);
        }

        /// <summary>
        /// Shared by all value constructors and by the null copy branch. The GT override fields
        /// keep their initializers.
        /// </summary>
        private void Init_StateMachine_QRCodeBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pQRCodeURLTemplateId, string pDisplayMode, string pVisible, bool pEnabled, int pPage, string pBackcolorString, int pLayer, int pFrameSize, string pSwitch, int pCase)
        {
            base.Id = pId;
            base.PosX = pPosX;
            base.PosY = pPosY;
            base.SizeX = pSizeX;
            base.SizeY = pSizeY;
            // Assigns through PictureId_Base, so qrCodeURLTemplateId_Value is derived here for a
            // numeric id.
            this.PictureId_Base = pQRCodeURLTemplateId;
            this.displayMode = pDisplayMode;
            this.Visible_Base = pVisible;
            // The setter stores the bool as "true" or "false".
            this.Enabled = pEnabled;
            base.Page = pPage;
            // Goes through the setter so that backcolor is derived.
            this.BackcolorString = pBackcolorString;
            base.Layer = pLayer;
            base.ReadSwitch = pSwitch;
            base.ReadCase = pCase;
            this.frameSize = pFrameSize;

            // Set last so that ToString reports the QR code kind.
            this.ObjectType = GigaTouchGlobal.PreviewableScreenObject.QRCodeBox;
        }

        /// <summary>
        /// Player stuffs ///
        /// </summary>
        public XmlStateMachine_QRCodeBox(XmlStateMachine_QRCodeBox pCopy)
        {
            // A null source gets the parameterless defaults.
            if (pCopy != null)
            {
                this.SetInfo(pCopy);

                // Copies the raw text and the int directly, so the pair is not re-parsed.
                this.qrCodeURLTemplateId_Base = pCopy.PictureId_Base;
                this.qrCodeURLTemplateId_Value = pCopy.QRCodeURLTemplateId_Value;

                this.gtQRCodeURLTemplateId_Base = pCopy.GTQRCodeURLTemplateId_Base;
                this.gtQRCodeURLTemplateId_Value = pCopy.GTQRCodeURLTemplateId_Value;

                this.displayMode = pCopy.DisplayMode;

                // Copies the resolved Enabled value. gtEnabled stays "" in the copy.
                this.Enabled = pCopy.Enabled;

                this.BackcolorString = pCopy.BackcolorString;

                this.frameSize = pCopy.FrameSize;
            }
            else
                Init_StateMachine_QRCodeBox(-1, 0, 0, 30, 30, "-1", "Normal", "", true, 0, "#FFFFFF00", 0, 10, "", -1);
        }

        /// <summary>
        /// Diagnostic stuffs ///
        /// </summary>
        public override string ToString()
        {
            return ToString(0);
        }
        /// <summary>
        /// Same layout as the picture box dump, with FrameSize in place of MoveType and StepSec.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string result = "";

            result = Environment.NewLine + GTGlobal.StringManager.AddTab(tabLevel);

            result += GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(this.ObjectType) + ":";
            result += " Id=" + base.Id.ToString();
            result += " PosX=" + base.PosX.ToString();
            result += " PosY=" + base.PosY.ToString();
            result += " SizeX=" + base.SizeX.ToString();
            result += " SizeY=" + base.SizeY.ToString();
            // Prints the parsed number, then the raw text, for example "QRCodeURLTemplateId=-1 =
            // abc".
            result += " QRCodeURLTemplateId=" + this.qrCodeURLTemplateId_Value.ToString() + " = " + this.qrCodeURLTemplateId_Base;
            result += " DisplayMode=" + this.displayMode;
            result += " Visible=" + this.Visible.ToString();
            // Shows the raw enabled text, ignoring GTEnabled.
            result += " Enabled=" + this.enabled;
            result += " Page=" + base.Page.ToString();
            result += " Backcolor=" + this.backcolorString;
            result += " Layer=" + base.Layer.ToString();
            result += " FrameSize=" + this.FrameSize.ToString();
            result += " Switch=" + base.ReadSwitch.ToString();
            result += " Case=" + base.ReadCase.ToString();

            return result;
        }
    }
}
