/*
 * Describes one input box on a state-machine screen in a form XmlSerializer can read and write as
 * XML attributes, with position, size, page, layer, visibility and switch/case stored in the
 * XmlStateMachine_ScreenObject base. The value lives in two forms: a serialized string and a
 * runtime object. GTGlobal.ConversionManager converts between them using the Type string, and each
 * setter that changes one form also updates the other. All non-copy constructors go through
 * Init_StateMachine_InputBox, which sets fields in an order that keeps the two value forms and the
 * numeric back colour consistent. ToString writes a one-line, tab-indented dump for nested
 * listings.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
    public  class XmlStateMachine_InputBox : XmlStateMachine_ScreenObject
    {
        // Id, PosX, PosY, SizeX, SizeY => herited
        // actualValue to be used on the state machine.
        // Value string goes serialized
        // When the value string is assigned the actualvalue must be updated.
        
        //Variables
        private string type = "None";
        /// <summary>
        /// Runtime value, rebuilt by StringToValue from actualValueString under the current type.
        /// Writing this field directly, instead of through Value, leaves the serialized string out
        /// of step.
        /// </summary>
        private object actualValue;
        /// <summary>
        /// Serialized form of the value, written as the Value attribute. Assign it through
        /// ValueString so actualValue is re-derived.
        /// </summary>
        private string actualValueString = "";
        private int maxLength;
        private int minValue;
        private int maxValue;
        private long decimalDigits;
        private int trueTextId = -1;
        private int falseTextId = -1;
        /// <summary>
        /// Kept as text, not as bool; Enabled reads it case-insensitively, so only "true" in any
        /// casing counts as enabled.
        /// </summary>
        private string enabled = "true";
        private int fontId;
        /// <summary>
        /// When non-empty, this overrides enabled in the Enabled getter; the empty default means
        /// "no override".
        /// </summary>
        private string gtEnabled = "";

        private string horizontalAlign = "Left";
        private string verticalAlign = "Center";
        /// <summary>
        /// Numeric back colour, recomputed only inside the BackcolorString setter. Writing
        /// backcolorString directly leaves this stale.
        /// </summary>
        private long backcolor;
        private string backcolorString = "#FFFFFF00";

        // Visible, Enabled, Page, Layer => Herited

        // New attributes

        // Selected
        private string selected = "false";
        // AutoSendValue
        private string autoSendValue = "false";
        // Password Char
        private string passwordChar = "false";
        // SetNullAtStart
        private string setNullAtStart = "false";

        //Properties Id, PosX, PosY, SizeX, SizeY
        [XmlAttribute(AttributeName = "Id")]
        public int Id { get => base.Id; set => base.Id = value; }
        /// <summary>
        /// These properties forward to the base storage so that XmlSerializer writes the inherited
        /// geometry as attributes of this element.
        /// </summary>
        [XmlAttribute(AttributeName = "PosX")]
        public int PosX { get => base.PosX; set => base.PosX = value; }
        [XmlAttribute(AttributeName = "PosY")]
        public int PosY { get => base.PosY; set => base.PosY = value; }
        [XmlAttribute(AttributeName = "SizeX")]
        public int SizeX { get => base.SizeX; set => base.SizeX = value; }
        [XmlAttribute(AttributeName = "SizeY")]
        public int SizeY { get => base.SizeY; set => base.SizeY = value; }


        // New properties
        [XmlAttribute(AttributeName = "Type")]
        [DefaultValue("None")]
        public string Type
        {
            get { return type; }
            set
            {
                type = value;

                GTGlobal.ConversionManager.InputBoxTypeStringToEnum(type);
                // Re-parses the existing value string under the new type. Because ValueString also
                // converts, the final actualValue matches the type whichever of the two attributes
                // is assigned last.
                actualValue = GTGlobal.ConversionManager.StringToValue(
                            actualValueString, GTGlobal.ConversionManager.InputBoxTypeStringToEnum(type));
            }
        }

        [XmlAttribute(AttributeName = "Value")]
        [DefaultValue("")]
        public string ValueString
        {
            get { return actualValueString; }
            set
            {
                actualValueString = value;
                // Converts with whatever type is current. If Type has not been set yet, it uses
                // "None", and the Type setter later re-converts.
                actualValue = GTGlobal.ConversionManager.StringToValue(
                    actualValueString, GTGlobal.ConversionManager.InputBoxTypeStringToEnum(type));
            }
        }

        /// <summary>
        /// Not serialized; the setter writes back through ValueToString so the Value attribute
        /// follows runtime changes.
        /// </summary>
        [XmlIgnore]
        public object Value
        {
            get { return actualValue; }
            set
            {
                actualValue = value;
                actualValueString = GTGlobal.ConversionManager.ValueToString(actualValue);
            }
        }


        [XmlAttribute(AttributeName = "MaxLength")]
        [DefaultValue(0)]
        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }

        [XmlAttribute(AttributeName = "MinValue")]
        [DefaultValue(0)]
        public int MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        [XmlAttribute(AttributeName = "MaxValue")]
        [DefaultValue(0)]
        public int MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        [XmlAttribute(AttributeName = "DecimalDigits")]
        [DefaultValue(0L)]
        public long DecimalDigits
        {
            get { return decimalDigits; }
            set { decimalDigits = value; }
        }

        [XmlAttribute(AttributeName = "TrueTextId")]
        [DefaultValue(-1)]
        public int TrueTextId
        {
            get { return trueTextId; }
            set { trueTextId = value; }
        }

        [XmlAttribute(AttributeName = "FalseTextId")]
        [DefaultValue(-1)]
        public int FalseTextId
        {
            get { return falseTextId; }
            set { falseTextId = value; }
        }

        /// <summary>
        /// Not serialized here. The getter asks the base IsVisible with a null argument, while the
        /// setter writes Visible_Bool, so a set value need not come back unchanged from the getter.
        /// </summary>
        [XmlIgnore]
        public bool Visible { get => IsVisible(null); set => Visible_Bool = value; }

        [XmlAttribute(AttributeName = "Enabled")]
        [DefaultValue("true")]
        public string EnabledString { get { return enabled; } set { enabled = value; } }

        [XmlIgnore]
        public bool Enabled
        {
            get
            {
                // The override wins even when it is not "true": gtEnabled "FALSE" with enabled
                // "true" gives false, and gtEnabled "yes" also gives false.
                if (gtEnabled != "")
                {
                    return (gtEnabled.ToUpper() == "true".ToUpper());
                }
                return (enabled.ToUpper() == "true".ToUpper());
            }
            // Writes only enabled and never gtEnabled, so while gtEnabled is non-empty, setting
            // this property does not change what the getter returns.
            set { enabled = value ? "true" : "false"; }
        }


        [XmlAttribute(AttributeName = "GTEnabled")]
        [DefaultValue("")]
        public string GTEnabled { 
            get { return gtEnabled; } 
            set { gtEnabled = value; } 
        }

        [XmlAttribute(AttributeName = "Page")]
        [DefaultValue(0)]
        public int Page { get => base.Page; set => base.Page = value; }

        [XmlAttribute(AttributeName = "HorizontalAlign")]
        [DefaultValue("Left")]
        public string HorizontalAlign { get { return horizontalAlign; } set { horizontalAlign = value; } }

        [XmlAttribute(AttributeName = "VerticalAlign")]
        [DefaultValue("Center")]
        public string VerticalAlign { get { return verticalAlign; } set { verticalAlign = value; } }

        [XmlAttribute(AttributeName = "FontId")]
        [DefaultValue(0)]
        public int FontId { get { return fontId; } set { fontId = value; } }

        [XmlAttribute(AttributeName = "Backcolor")]
        [DefaultValue("#FFFFFF00")]
        public string BackcolorString
        {
            get { return backcolorString; }
            set
            {
                backcolorString = value;
                // Runs on every assignment, including during construction, so backcolor always
                // matches the last string passed through this setter.
                backcolor = GTGlobal.ConversionManager.StringToExadecimal(backcolorString);
            }
        }

        [XmlAttribute(AttributeName = "Layer")]
        [DefaultValue(0)]
        public int Layer { get => base.Layer; set => base.Layer = value; }

        [XmlAttribute(AttributeName = "Selected")]
        [DefaultValue("false")]
        public string Selected { get { return selected; } set { selected = value; } }

        [XmlAttribute(AttributeName = "AutoSendValue")]
        [DefaultValue("false")]
        public string AutoSendValue { get { return autoSendValue; } set { autoSendValue = value; } }

        [XmlAttribute(AttributeName = "PasswordChar")]
        [DefaultValue("false")]
        public string PasswordChar { get { return passwordChar; } set { passwordChar = value; } }

        [XmlAttribute(AttributeName = "SetNullAtStart")]
        [DefaultValue("false")]
        public string SetNullAtStart { get { return setNullAtStart; } set { setNullAtStart = value; } }

        /// <summary>
        /// The XML names Switch and Case map onto the base ReadSwitch and ReadCase; the
        /// constructors default them to "" and -1.
        /// </summary>
        [XmlAttribute(AttributeName = "Switch")]
        [DefaultValue("")]
        public string ReadSwitch { get => base.ReadSwitch; set => base.ReadSwitch = value; }

        [XmlAttribute(AttributeName = "Case")]
        [DefaultValue(-1)]
        public int ReadCase { get => base.ReadCase; set => base.ReadCase = value; }


        [XmlIgnore]
        public GigaTouchGlobal.PreviewableScreenObject ObjectType { get => base.ObjectType; set => base.ObjectType = value; }


        [XmlIgnore]
        public bool HasCategory => base.HasCategory;
        /// <summary>
        /// True only when the box sits on the given page and the base reports a category; a box on
        /// another page gives false whatever its category.
        /// </summary>
        public bool HasCategoryInPage(int pPageId)
        {
            return Page == pPageId && HasCategory;
        }

        [XmlIgnore]
        public bool HasBatteryPromo => base.HasBatteryPromo;
        /// <summary>
        /// Same page test as HasCategoryInPage, applied to the base HasBatteryPromo flag.
        /// </summary>
        public bool HasBatteryPromoInPage(int pPageId)
        {
            return Page == pPageId && HasBatteryPromo;
        }



        /// <summary>
        /// This default constructor makes just properties
        /// initializations.
        /// </summary>
        public XmlStateMachine_InputBox()
        { 
            // These values match the DefaultValue attributes above, so a freshly built box
            // serializes with those attributes omitted. Id, position and size, which have no
            // DefaultValue, are always written.
            Init_StateMachine_InputBox(-1, 0, 0, 30, 30, 
                "None", "", 0, 0, 0, 0L, -1, -1, "", true, 0, "Left", "Center", 0, "#FFFFFF00", 0, "false", "false", "false", "false", "", -1);
        }

        /// <summary>
        /// Places and sizes the box; everything else gets the same defaults as the parameterless
        /// constructor.
        /// </summary>
        public XmlStateMachine_InputBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY)
        {
            Init_StateMachine_InputBox(pId, pPosX, pPosY, pSizeX, pSizeY, 
                "None", "", 0, 0, 0, 0L, -1, -1, "", true, 0, "Left", "Center", 0, "#FFFFFF00", 0, "false", "false", "false", "false", "", -1);
        }

        /// <summary>
        /// Overload without switch/case data; it passes "" and -1, the same values the default
        /// constructor uses.
        /// </summary>
        public XmlStateMachine_InputBox(
            int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, 
            string pType, 
            string pActualValueString, 
            int pMaxLength, int pMinValue, int pMaxValue, 
            long pDecimalDigits, 
            int pTrueTextId, int pFalseTextId, 
            string pVisible, bool pEnabled, 
            int pPage, 
            string pHorizontalAlign, string pVerticalAlign, 
            int pFontId, 
            string pBackcolorString, 
            int pLayer, 
            string pSelected, string pAutoSendValue, string pPasswordChar, string pSetNullAtStart)
        {
            Init_StateMachine_InputBox(pId, pPosX, pPosY, pSizeX, pSizeY, pType, pActualValueString, pMaxLength, pMinValue, pMaxValue, pDecimalDigits, pTrueTextId, pFalseTextId, pVisible, pEnabled, pPage, pHorizontalAlign, pVerticalAlign, pFontId, pBackcolorString, pLayer, pSelected, pAutoSendValue, pPasswordChar, pSetNullAtStart, "", -1);

        }

        public XmlStateMachine_InputBox(
            int pId, int pPosX, int pPosY, int pSizeX, int pSizeY,
            string pType,
            string pActualValueString,
            int pMaxLength, int pMinValue, int pMaxValue,
            long pDecimalDigits,
            int pTrueTextId, int pFalseTextId,
            string pVisible, bool pEnabled,
            int pPage,
            string pHorizontalAlign, string pVerticalAlign,
            int pFontId,
            string pBackcolorString,
            int pLayer,
            string pSelected, string pAutoSendValue, string pPasswordChar, string pSetNullAtStart,
            string pSwitch, int pCase)
        {
            Init_StateMachine_InputBox(pId, pPosX, pPosY, pSizeX, pSizeY, pType, pActualValueString, pMaxLength, pMinValue, pMaxValue, pDecimalDigits, pTrueTextId, pFalseTextId, pVisible, pEnabled, pPage, pHorizontalAlign, pVerticalAlign, pFontId, pBackcolorString, pLayer, pSelected, pAutoSendValue, pPasswordChar, pSetNullAtStart, pSwitch, pCase);

        }

        /// <summary>
        /// Every constructor except the non-null copy path ends here, so this is the one place that
        /// fixes the initial state. It also sets ObjectType to InputBox.
        /// </summary>
        private void Init_StateMachine_InputBox(
            int pId, int pPosX, int pPosY, int pSizeX, int pSizeY,
            string pType,
            string pActualValueString,
            int pMaxLength, int pMinValue, int pMaxValue,
            long pDecimalDigits,
            int pTrueTextId, int pFalseTextId,
            string pVisible, bool pEnabled,
            int pPage,
            string pHorizontalAlign, string pVerticalAlign,
            int pFontId,
            string pBackcolorString,
            int pLayer,
            string pSelected, string pAutoSendValue, string pPasswordChar, string pSetNullAtStart,
            string pSwitch, int pCase)
        {
            base.Id = pId;
            base.PosX = pPosX;
            base.PosY = pPosY;
            base.SizeX = pSizeX;
            base.SizeY = pSizeY;
            // Writes the field rather than the Type property, so no conversion runs against the
            // still-empty value string. The ValueString assignment that follows does the only
            // conversion, already under the new type.
            type = pType;
            // Must stay after the type assignment. If moved before it, the value would be parsed
            // as "None", or as an earlier type, and never re-parsed.
            ValueString = pActualValueString;
            maxLength = pMaxLength;
            minValue = pMinValue;
            maxValue = pMaxValue;
            decimalDigits = pDecimalDigits;
            trueTextId = pTrueTextId;
            falseTextId = pFalseTextId;
            // Visibility arrives as text and goes into the base; the default constructors pass an
            // empty string here.
            Visible_Base = pVisible;
            // Goes through the Enabled property, which turns the bool into "true" or "false" text;
            // gtEnabled is not touched here.
            Enabled = pEnabled;
            base.Page = pPage;
            horizontalAlign = pHorizontalAlign;
            verticalAlign = pVerticalAlign;
            fontId = pFontId;
            // Uses the property, not the field, so the numeric backcolor is computed from the
            // supplied string.
            BackcolorString = pBackcolorString;
            base.Layer = pLayer;
            selected = pSelected;
            autoSendValue = pAutoSendValue;
            passwordChar = pPasswordChar;
            setNullAtStart = pSetNullAtStart;
            base.ReadSwitch = pSwitch;
            base.ReadCase = pCase;

            base.ObjectType = GigaTouchGlobal.PreviewableScreenObject.InputBox;

        }

        /// <summary>
        /// Copies the input-box settings only. Id, position, size, Page, Layer, Visible_Base,
        /// ReadSwitch and ReadCase are not copied by this constructor.
        /// </summary>
        public XmlStateMachine_InputBox(XmlStateMachine_InputBox pCopy)
        {
            if (pCopy != null)
            {
                // Copies the GTVisible_Base visibility from the source; Visible_Base itself is not
                // assigned on this path.
                GTVisible_Base = pCopy.GTVisible_Base;
                type = pCopy.Type;
                // Comes after type is copied, so the value string is converted under the source's
                // type and actualValue is rebuilt rather than shared.
                ValueString = pCopy.ValueString;
                maxLength = pCopy.MaxLength;
                minValue = pCopy.MinValue;
                maxValue = pCopy.MaxValue;
                DecimalDigits = pCopy.DecimalDigits;
                trueTextId = pCopy.TrueTextId;
                falseTextId = pCopy.FalseTextId;
                // Copies the computed Enabled, which already folds in the source's gtEnabled. A
                // source with gtEnabled "false" and enabled "true" yields a copy with enabled
                // "false" and an empty gtEnabled.
                Enabled = pCopy.Enabled;
                horizontalAlign = pCopy.HorizontalAlign;
                verticalAlign = pCopy.VerticalAlign;
                fontId = pCopy.FontId;
                // Uses the property so the copy's numeric backcolor is recomputed from the copied
                // string.
                BackcolorString = pCopy.BackcolorString;
                selected = pCopy.Selected;
                autoSendValue = pCopy.AutoSendValue;
                passwordChar = pCopy.PasswordChar;
                setNullAtStart = pCopy.SetNullAtStart;

                base.ObjectType = GigaTouchGlobal.PreviewableScreenObject.InputBox;
            }
            else
            {
                // A null source yields the same state as the parameterless constructor.
                Init_StateMachine_InputBox(-1, 0, 0, 30, 30, 
                    "None", "", 0, 0, 0,
                    0L,
                    -1, -1,
                    "", true,
                    0,
                    "Left", "Center",
                    0,
                    "#FFFFFF00",
                    0,
                    "false", "false", "false", "false", "", -1);
            }
        }

        /// <summary>
        /// Dump without indentation, equivalent to ToString(0).
        /// </summary>
        public override string ToString()
        {
            return ToString(0);
        }

        public string ToString(int tabLevel)
        {
            // Starts with a newline and tabLevel tabs, so dumps of several objects stack one per
            // line at their nesting depth. Visible is printed as the computed bool, while Enabled
            // is printed as the raw enabled string, which ignores the GTEnabled override.
            return Environment.NewLine + StringManager.AddTab(tabLevel) + ConversionManager.ObjectTypeToObjectTypeName(base.ObjectType) + ":"
                + " Id=" + base.Id.ToString()
                + " PosX=" + base.PosX.ToString()
                + " PosY=" + base.PosY.ToString()
                + " SizeX=" + base.SizeX.ToString()
                + " SizeY=" + base.SizeY.ToString()
                + " Type=" + type + " Value=" + actualValueString.ToString() + " MaxLength=" + maxLength.ToString() + " MinValue=" + minValue.ToString()
                + " MaxValue=" + maxValue.ToString() + " DecimalDigits=" + decimalDigits.ToString() + " TrueTextId=" + trueTextId.ToString()
                + " FalseTextId=" + falseTextId.ToString() + " Visible=" + Visible.ToString() + " Enabled=" + enabled + " Page=" + base.Page.ToString()
                + " HorizontalAlign=" + horizontalAlign.ToString() + " VerticalAlign=" + verticalAlign.ToString() + " FontId=" + fontId.ToString()
                + " Backcolor=" + backcolorString + " Layer=" + base.Layer.ToString() + " Selected=" + selected + " AutoSendValue=" + autoSendValue
                + " PasswordChar=" + passwordChar.ToString() + " SetNullAtStart=" + setNullAtStart 
                + " Switch=" + base.ReadSwitch + " Case=" + base.ReadCase.ToString() ;
        }



    }
}
