using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing; 

using System.Windows;
using System.Windows.Input;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// This Class includes all GigaTouch XML fields fo the Slider object
    /// </summary>
    public class XmlStateMachine_Slider : XmlStateMachine_ScreenObject
    {



        #region ************** NEW FIELDS ********************
        /// <summary>
        /// XmlSerializer omits an attribute whose value equals its DefaultValue. Each initializer
        /// therefore has to match its DefaultValue, or a value dropped on save reads back as a
        /// different one.
        /// </summary>
        private int minimumValue = 0;
        private int fontId = 0;
        private long backcolor = 0;

        #endregion ************** NEW FIELDS ********************

        /// <summary>
        /// Market Id of the object
        /// </summary>
        [XmlAttribute("Id")]
        public new int Id
        {
            // Redeclared with new so that the base member is serialized under this attribute name
            // for the slider. The value is still stored in the base.
            get { return base.Id; }
            set { base.Id = value; }
        }

        /// <summary>
        /// X position of the object inside the page
        /// </summary>
        [XmlAttribute("PosX")]
        public new int PosX
        {
            get { return base.PosX; }
            set { base.PosX = value; }
        }

        /// <summary>
        /// Y position of the object inside the page
        /// </summary>
        [XmlAttribute("PosY")]
        public new int PosY
        {
            get { return base.PosY; }
            set { base.PosY = value; }
        }

        /// <summary>
        /// X size of the object
        /// </summary>
        [XmlAttribute("SizeX")]
        public new int SizeX
        {
            get { return base.SizeX; }
            set { base.SizeX = value; }
        }

        /// <summary>
        /// Y size of the object
        /// </summary>
        [XmlAttribute("SizeY")]
        public new int SizeY
        {
            get { return base.SizeY; }
            set { base.SizeY = value; }
        }

        private string type = "Byte";

        /// <summary>
        /// Type of slider (Byte or Word)
        /// </summary>
        [XmlAttribute("Type")]
        [DefaultValue("Byte")]
        public string Type
        {
            // Stored as free text; nothing here checks it against Byte or Word.
            get { return type; }
            set { type = value; }
        }

        private string sliderType = "Simple";

        /// <summary>
        /// Type of slider (Simple, Volume or Image)
        /// </summary>
        [XmlAttribute("SliderType")]
        [DefaultValue("Simple")]
        public string SliderType
        {
            // Stored as free text; nothing here checks it against Simple, Volume or Image.
            get { return sliderType; }
            set { sliderType = value; }
        }

        private string knobFilename = "";

        /// <summary>
        /// Name of the knob image
        /// </summary>
        [XmlAttribute("KnobFilename")]
        [DefaultValue("")]
        public string KnobFilename
        {
            get { return knobFilename; }
            set { knobFilename = value; }
        }

        private int horizontalImageOffset = 10;

        /// <summary>
        /// Horizontal offset of the knob image
        /// </summary>
        [XmlAttribute("HorizontalImageOffset")]
        [DefaultValue(10)]
        public int HorizontalImageOffset
        {
            get { return horizontalImageOffset; }
            set { horizontalImageOffset = value; }
        }

        private int horizontalCursorOffset = 15;

        /// <summary>
        /// Horizontal offset of the slider cursor
        /// </summary>
        [XmlAttribute("HorizontalCursorOffset")]
        [DefaultValue(15)]
        public int HorizontalCursorOffset
        {
            get { return horizontalCursorOffset; }
            set { horizontalCursorOffset = value; }
        }

        // Binding management
        private string cursorImageId_Base = "-1";
        /// <summary>
        /// Each image has a VAS pair and a GT pair. The _Base string holds the raw attribute text,
        /// which is either a number or an expression. The _Value int holds the parsed number, and
        /// -1 means unset in both.
        /// </summary>
        private int cursorImageId_Value = -1;
        private string gtCursorImageId_Base = "-1";
        private int gtCursorImageId_Value = -1;
        private string frontImageId_Base = "-1";
        private int frontImageId_Value = -1;
        private string gtFrontImageId_Base = "-1";
        private int gtFrontImageId_Value = -1;
        private string backImageId_Base = "-1";
        private int backImageId_Value = -1;
        private string gtBackImageId_Base = "-1";
        private int gtBackImageId_Value = -1;

        /// <summary>
        /// Vas import string of Cursor image id
        /// </summary>
        [XmlAttribute("FrontImageId")]
        [DefaultValue("-1")]
        public string FrontImageId_Base
        {
            get { return frontImageId_Base; }
            set
            {
                // Only text that is numeric and not "-1" updates the parsed id. Non-numeric text,
                // such as an XPath, is kept only in the string and is read back through
                // FrontImageId_XPath. If the text passes IsNumeric but does not fit in an int,
                // int.Parse throws.
                frontImageId_Base = value;
                if (GigaTouchGlobal.IsNumeric(frontImageId_Base))
                {
                    if (frontImageId_Base != "-1")
                    {
                        frontImageId_Value = int.Parse(frontImageId_Base);
                    }
                }
            }
        }

        /// <summary>
        /// Gt import string of Cursor image id
        /// </summary>
        [XmlAttribute("GTFrontImageId")]
        [DefaultValue("-1")]
        public string GTFrontImageId_Base
        {
            get { return gtFrontImageId_Base; }
            set
            {
                gtFrontImageId_Base = value;
                // Parses the GT text under the same rule as the VAS setter above.
                if (GigaTouchGlobal.IsNumeric(gtFrontImageId_Base))
                {
                    if (gtFrontImageId_Base != "-1")
                    {
                        gtFrontImageId_Value = int.Parse(gtFrontImageId_Base);
                    }
                }
            }
        }

        /// <summary>
        /// Actual value of Vas import Cursor image id
        /// </summary>

        [XmlIgnore]
        public int FrontImageId_Value
        {
            get { return frontImageId_Value; }
            set { frontImageId_Value = value; }
        }

        /// <summary>
        /// Actual value of Gt import Cursor image id
        /// </summary>
        [XmlIgnore]
        public int GTFrontImageId_Value
        {
            get { return gtFrontImageId_Value; }
            set { gtFrontImageId_Value = value; }
        }

        /// <summary>
        /// Return the actual Cursor image id 
        /// </summary>
        [XmlIgnore]
        public int FrontImageId
        {
            get
            {
                // The GT id wins whenever it is not -1. Otherwise the VAS id is returned, which
                // may itself be -1 when neither source holds a number. Example: VAS "12" with GT
                // "-1" gives 12; VAS "12" with GT "7" gives 7.
                int rReturn = -1;

                try
                {
                    rReturn = frontImageId_Value;
                    if (gtFrontImageId_Value != -1)
                    {
                        rReturn = gtFrontImageId_Value;
                    }

                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }

                return rReturn;
            }
        }

        /// <summary>
        /// Return Cursor image id xpath if it is not numeric
        /// </summary>
        [XmlIgnore]
        public string FrontImageId_XPath
        {
            get
            {
                // Returns "-1" unless a source holds non-numeric text. When both do, the GT text
                // wins because it is checked second. The numeric id and the XPath are resolved
                // separately, so VAS "12" with GT "/a/b" gives FrontImageId 12 and
                // FrontImageId_XPath "/a/b".
                string rReturn = "-1";

                try
                {
                    // The "-1" check comes first so the unset marker never reaches IsNumeric.
                    if (frontImageId_Base != "-1")
                    {
                        if (!GigaTouchGlobal.IsNumeric(frontImageId_Base))
                        {
                            if (frontImageId_Base != "-1")
                            {
                                rReturn = frontImageId_Base;
                            }
                        }
                    }

                    // This runs after the VAS check so that a GT expression overwrites a VAS
                    // expression.
                    if (gtFrontImageId_Base != "-1")
                    {
                        if (!GigaTouchGlobal.IsNumeric(gtFrontImageId_Base))
                        {
                            if (gtFrontImageId_Base != "-1")
                            {
                                rReturn = gtFrontImageId_Base;
                            }
                        }
                    }

                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }

                return rReturn;
            }
        }

        /// <summary>
        /// Vas import string of Cursor image id
        /// </summary>
        [XmlAttribute("BackImageId")]
        [DefaultValue("-1")]
        public string BackImageId_Base
        {
            get { return backImageId_Base; }
            set
            {
                backImageId_Base = value;
                if (GigaTouchGlobal.IsNumeric(backImageId_Base))
                {
                    if (backImageId_Base != "-1")
                    {
                        backImageId_Value = int.Parse(backImageId_Base);
                    }
                }
            }
        }

        /// <summary>
        /// Gt import string of Cursor image id
        /// </summary>
        [XmlAttribute("GTBackImageId")]
        [DefaultValue("-1")]
        public string GTBackImageId_Base
        {
            get { return gtBackImageId_Base; }
            set
            {
                gtBackImageId_Base = value;
                if (GigaTouchGlobal.IsNumeric(gtBackImageId_Base))
                {
                    if (gtBackImageId_Base != "-1")
                    {
                        gtBackImageId_Value = int.Parse(gtBackImageId_Base);
                    }
                }
            }
        }

        /// <summary>
        /// Actual value of Vas import Cursor image id
        /// </summary>

        [XmlIgnore]
        public int BackImageId_Value
        {
            get { return backImageId_Value; }
            set { backImageId_Value = value; }
        }

        /// <summary>
        /// Actual value of Gt import Cursor image id
        /// </summary>
        [XmlIgnore]
        public int GTBackImageId_Value
        {
            get { return gtBackImageId_Value; }
            set { gtBackImageId_Value = value; }
        }

        /// <summary>
        /// Return the actual Cursor image id 
        /// </summary>
        [XmlIgnore]
        public int BackImageId
        {
            get
            {
                int rReturn = -1;

                try {
                    rReturn = backImageId_Value;
                    if (gtBackImageId_Value != -1)
                    {
                        rReturn = gtBackImageId_Value;
                    }

                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }

                return rReturn;
            }
        }

        /// <summary>
        /// Return Cursor image id xpath if it is not numeric
        /// </summary>
        [XmlIgnore]
        public string BackImageId_XPath
        {
            get
            {
                string rReturn = "-1";

                try {
                    if (backImageId_Base != "-1")
                    {
                        if (!GigaTouchGlobal.IsNumeric(backImageId_Base))
                        {
                            if (backImageId_Base != "-1")
                            {
                                rReturn = backImageId_Base;
                            }
                        }
                    }

                    if (gtBackImageId_Base != "-1")
                    {
                        if (!GigaTouchGlobal.IsNumeric(gtBackImageId_Base))
                        {
                            if (gtBackImageId_Base != "-1")
                            {
                                rReturn = gtBackImageId_Base;
                            }
                        }
                    }

                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }

                return rReturn;
            }
        }

        /// <summary>
        /// Vas import string of Cursor image id
        /// </summary>
        [XmlAttribute("CursorImageId")]
        [DefaultValue("-1")]
        public string CursorImageId_Base
        {
            get { return cursorImageId_Base; }
            set {
                cursorImageId_Base = value;
                if (GigaTouchGlobal.IsNumeric(cursorImageId_Base))
                {
                    if (cursorImageId_Base != "-1")
                    {
                        cursorImageId_Value = int.Parse(cursorImageId_Base);
                    }
                }
            }
        } 
        
        /// <summary>
        /// Gt import string of Cursor image id
        /// </summary>
        [XmlAttribute("GTCursorImageId")]
        [DefaultValue("-1")]
        public string GTCursorImageId_Base
        {
            get { return gtCursorImageId_Base; }
            set
            {
                gtCursorImageId_Base = value;
                if (GigaTouchGlobal.IsNumeric(gtCursorImageId_Base))
                {
                    if (gtCursorImageId_Base != "-1")
                    {
                        gtCursorImageId_Value = int.Parse(gtCursorImageId_Base);
                    }
                }
            }
        }

        /// <summary>
        /// Actual value of Vas import Cursor image id
        /// </summary>
        
        [XmlIgnore]
        public int CursorImageId_Value
        {
            get { return cursorImageId_Value; }
            set { cursorImageId_Value = value; }
        }

        /// <summary>
        /// Actual value of Gt import Cursor image id
        /// </summary>
        [XmlIgnore]
        public int GTCursorImageId_Value
        {
            get { return gtCursorImageId_Value; }
            set { gtCursorImageId_Value = value; }
        }

        /// <summary>
        /// Return the actual Cursor image id 
        /// </summary>
        [XmlIgnore]
        public int CursorImageId
        {
            get
            {
                int rReturn = -1;

                try {
                    rReturn = cursorImageId_Value;
                    if (gtCursorImageId_Value != -1)
                    {
                        rReturn = gtCursorImageId_Value;
                    }

                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }

                return rReturn;
            }
        }

        /// <summary>
        /// Return Cursor image id xpath if it is not numeric
        /// </summary>
        [XmlIgnore]
        public string CursorImageId_XPath
        {
            get
            {
                string rReturn = "-1";

                try {
                    if (cursorImageId_Base != "-1")
                    {
                        if (!GigaTouchGlobal.IsNumeric(cursorImageId_Base))
                        {
                            if (cursorImageId_Base != "-1")
                            {
                                rReturn = cursorImageId_Base;
                            }
                        }
                    }

                    if (gtCursorImageId_Base != "-1")
                    {
                        if (!GigaTouchGlobal.IsNumeric(gtCursorImageId_Base))
                        {
                            if (gtCursorImageId_Base != "-1")
                            {
                                rReturn = gtCursorImageId_Base;
                            }
                        }
                    }

                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }

                return rReturn;
            }
        }

        private int descriptionId = -1;

        /// <summary>
        /// Id of description text
        /// </summary>
        [XmlAttribute("DescriptionId")]
        [DefaultValue(-1)]
        public int DescriptionId
        {
            get { return descriptionId; }
            set { descriptionId = value; }
        }

        
        private int minimumId = -1;

        /// <summary>
        /// Id of minimum text
        /// </summary>
        [XmlAttribute("MinimumId")]
        [DefaultValue(-1)]
        public int MinimumId
        {
            get { return minimumId; }
            set { minimumId = value; }
        }

        private int maximumId = -1;

        /// <summary>
        /// Id of maximum text
        /// </summary>
        [XmlAttribute("MaximumId")]
        [DefaultValue(-1)]
        public int MaximumId
        {
            get { return maximumId; }
            set { maximumId = value; }
        }

        /// <summary>
        /// Minimum value 
        /// </summary>
        [XmlAttribute("MinimumValue")]
        [DefaultValue(0)]
        public int MinimumValue
        {
            get { return minimumValue; }
            set { minimumValue = value; }
        }

        private int maximumValue = 5;

        /// <summary>
        /// Maximum value 
        /// </summary>
        [XmlAttribute("MaximumValue")]
        [DefaultValue(5)]
        public int MaximumValue
        {
            get { return maximumValue; }
            set { maximumValue = value; }
        }

        private int actualValue = 2;

        /// <summary>
        /// Actual value
        /// </summary>
        [XmlAttribute("Value")]
        [DefaultValue(2)]
        public int Value
        {
            get { return actualValue; }
            set { actualValue = value; }
        }

        /// <summary>
        /// Manage visibility
        /// </summary>
        [XmlIgnore()]
        public bool Visible
        {
            
            // The getter evaluates IsVisible(null), while the setter writes Visible_Bool. What is
            // set here is therefore not necessarily what is read back.
            get { return IsVisible(null); }
            set { Visible_Bool = value; }
        }

        private string enabled = "true";
        /// <summary>
        /// "" is the marker for an absent GT value; the Enabled getter tests for exactly this.
        /// </summary>
        private string gtEnabled = "";

        /// <summary>
        /// Internal management of enabled
        /// </summary>
        [XmlAttribute("Enabled")]
        [DefaultValue("true")]
        public string EnabledString
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// Define if the image is enabled to be pressed
        /// </summary>
        [XmlIgnore()]
        public bool Enabled
        {
            get
            {
                // An empty GTEnabled means no GT override, and the VAS text decides. The
                // comparison ignores case, so "TRUE" reads as true. Any other text, such as "yes"
                // or "1", reads as false.
                if (gtEnabled == "")
                {
                    return enabled.ToUpper() == "true".ToUpper() ? true : false;
                }
                else
                {
                    return gtEnabled.ToUpper() == "true".ToUpper() ? true : false;
                }
            }

            // The setter writes only the VAS text. While GTEnabled is non-empty, setting Enabled
            // does not change what Enabled returns.
            set { enabled = value ? "true" : "false"; }
        }


        /// <summary>
        /// Gigatouch import field of enabled
        /// </summary>
        [XmlAttribute("GTEnabled")]
        [DefaultValue("")]
        public string GTEnabled
        {
            get { return gtEnabled; }
            set { gtEnabled = value; }
        }


        /// <summary>
        /// Page number where the object is displayed
        /// </summary>
        [XmlAttribute("Page")]
        [DefaultValue(0)]
        public new int Page
        {
            // Redeclared with new only to attach the "Page" attribute and its default of 0.
            get { return base.Page; }
            set { base.Page = value; }
        }

        private string onKeyUp = "";

        /// <summary>
        /// Not used
        /// </summary>
        [XmlAttribute("OnKeyUp")]
        [DefaultValue("")]
        public string OnKeyUp
        {
            get { return onKeyUp; }
            set { onKeyUp = value; }
        }

        private string onValueChanged = "";

        /// <summary>
        /// Not used
        /// </summary>
        [XmlAttribute("OnValueChanged")]
        [DefaultValue("")]
        public string OnValueChanged
        {
            get { return onValueChanged; }
            set { onValueChanged = value; }
        }

        /// <summary>
        /// Id of the material font
        /// </summary>
        [XmlAttribute("FontId")]
        [DefaultValue(0)]
        public int FontId
        {
            get { return fontId; }
            set { fontId = value; }
        }

        private string backcolorString = "#FFFFFF00";

        /// <summary>
        /// Symbol identifier color 
        /// </summary>
        [XmlAttribute("Backcolor")]
        [DefaultValue("#FFFFFF00")]
        public string BackcolorString
        {
            get { return backcolorString; }
            set
            {
                backcolorString = value;
                // The numeric backcolor follows the text only when it is set through this
                // property. Init and the copy constructor therefore assign BackcolorString rather
                // than the field.
                backcolor = GigaTouch.GTGlobal.ConversionManager.StringToExadecimal(backcolorString);
            }
        }


        /// <summary>
        /// Graphical layer of the object
        /// </summary>
        [XmlAttribute("Layer")]
        [DefaultValue(0)]
        public new int Layer
        {
            get { return base.Layer; }
            set { base.Layer = value; }
        }

        private string autoSendValue = "false";

        /// <summary>
        /// Send the actual value automatlly to flight
        /// </summary>
        [XmlAttribute("AutoSendValue")]
        [DefaultValue("false")]
        public string AutoSendValue
        {
            // Kept as text, so any casing or value round-trips unchanged. It is not parsed here.
            get { return autoSendValue; }
            set { autoSendValue = value; }
        }

        private int unbalancedPos = -1;

        /// <summary>
        /// Limit of unbalanced value
        /// </summary>
        [XmlAttribute("UnbalancedPos")]
        public int UnbalancedPos
        {
            // There is no DefaultValue here, so XmlSerializer always writes this attribute, even
            // when it is -1. The same applies to UnbalancedStepXPositions.
            get { return unbalancedPos; }
            set { unbalancedPos = value; }
        }


        /// <summary>
        /// String representing X step positions of the unbalance cursor
        /// </summary>
        [XmlAttribute("UnbalancedStepXPositions")]
        public string UnbalancedStepXPositionsString
        {
            get
            {
                // Joins the entries with ", ", so [3, 10, 25] becomes "3, 10, 25". A null or empty
                // list gives "", and the setter reads "" back as an empty list.
                string rReturn = "";
                if (unbalancedStepXPositions != null)
                {
                    for (int i = 0; i < unbalancedStepXPositions.Count; i++)
                    {
                        if (rReturn != "")
                        {
                            rReturn += ", ";
                        }
                        rReturn += unbalancedStepXPositions[i].ToString();
                    }
                }
                return rReturn;
            }
            set
            {
                // Splits on commas and trims only spaces from each entry. Empty entries are
                // skipped, so "3, ,10" gives [3, 10] and "" gives an empty list. An entry that is
                // not an integer makes int.Parse throw after the earlier entries have already been
                // added.
                string[] vTab = null;
                // The list is cleared before parsing so that no entries from the previous value
                // survive. A null value makes Split throw and leaves the list null.
                unbalancedStepXPositions = null;

                vTab = value.Split(',');
                if (vTab != null)
                {
                    unbalancedStepXPositions = new List<int>();
                    for (int i = 0; i < vTab.Length; i++)
                    {
                        if (vTab[i] != null)
                        {
                            // Only spaces are trimmed. An entry padded with tabs reaches int.Parse
                            // as it is.
                            vTab[i] = vTab[i].TrimStart(' ');
                            vTab[i] = vTab[i].TrimEnd(' ');
                            if (vTab[i] != "")
                            {
                                // Entries are added in file order. Duplicates and unsorted values
                                // are kept as they are.
                                unbalancedStepXPositions.Add(int.Parse(vTab[i]));
                            }
                        }
                    }

                }
            }
        }

        private List<int> unbalancedStepXPositions;

        /// <summary>
        /// List of X step positions of the unbalance cursor
        /// </summary>
        [XmlIgnore()]
        public List<int> UnbalancedStepXPositions
        {
            get { return unbalancedStepXPositions; }
            set { unbalancedStepXPositions = value; }
        }

        // Binding management
        private string unbalancedCursorImageId_Base = "-1";
        /// <summary>
        /// This pair follows the same rules as the cursor, front and back pairs; the GT id wins
        /// when it is not -1.
        /// </summary>
        private int unbalancedCursorImageId_Value = -1;

        private string gtUnbalancedCursorImageId_Base = "-1";
        private int gtUnbalancedCursorImageId_Value = -1;

        /// <summary>
        /// Vas import string of unbalanced cursor image id
        /// </summary>
        [XmlAttribute("UnbalancedCursorImageId")]
        [DefaultValue("-1")]
        public string UnbalancedCursorImageId_Base
        {
            get { return unbalancedCursorImageId_Base; }
            set
            {
                unbalancedCursorImageId_Base = value;
                if (GigaTouchGlobal.IsNumeric(unbalancedCursorImageId_Base))
                {
                    if (unbalancedCursorImageId_Base != "-1")
                    {
                        unbalancedCursorImageId_Value = int.Parse(unbalancedCursorImageId_Base);
                    }
                }
            }
        }

        /// <summary>
        /// Gt import string of unbalanced cursor image id
        /// </summary>
        [XmlAttribute("GTUnbalancedCursorImageId")]
        [DefaultValue("-1")]
        public string GTUnbalancedCursorImageId_Base
        {
            get { return gtUnbalancedCursorImageId_Base; }
            set
            {
                gtUnbalancedCursorImageId_Base = value;
                if (GigaTouchGlobal.IsNumeric(gtUnbalancedCursorImageId_Base))
                {
                    if (gtUnbalancedCursorImageId_Base != "-1")
                    {
                        gtUnbalancedCursorImageId_Value = int.Parse(gtUnbalancedCursorImageId_Base);
                    }
                }
            }
        }

        /// <summary>
        /// Actual value of Vas import unbalanced cursor image id
        /// </summary>

        [XmlIgnore]
        public int UnbalancedCursorImageId_Value
        {
            // Has no XML attribute; it is filled from UnbalancedCursorImageId_Base or set directly
            // by code.
            get { return unbalancedCursorImageId_Value; }
            set { unbalancedCursorImageId_Value = value; }
        }

        /// <summary>
        /// Actual value of GigaTouch import unbalanced cursor image id
        /// </summary>
        
        [XmlIgnore]
        public int GTUnbalancedCursorImageId_Value
        {
            get { return gtUnbalancedCursorImageId_Value; }
            set { gtUnbalancedCursorImageId_Value = value; }
        }

        /// <summary>
        /// Return the actual unbalanced id 
        /// </summary>
        [XmlIgnore]
        public int UnbalancedCursorImageId
        {
            // The GT id wins when it is not -1. Otherwise the VAS id, possibly -1, is returned.
            get
            {
                int rReturn = -1;

                try
                {
                    rReturn = unbalancedCursorImageId_Value;
                    if (gtUnbalancedCursorImageId_Value != -1)
                    {
                        rReturn = gtUnbalancedCursorImageId_Value;
                    }

                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }

                return rReturn;
            }
        }

        /// <summary>
        /// Return unbalanced id xpath if it is not numeric
        /// </summary>
        [XmlIgnore]
        public string UnbalancedCursorImageId_XPath
        {
            // Returns the GT expression over the VAS expression, or "-1" when neither source holds
            // non-numeric text.
            get
            {
                string rReturn = "-1";

                try
                {
                    if (unbalancedCursorImageId_Base != "-1")
                    {
                        if (!GigaTouchGlobal.IsNumeric(unbalancedCursorImageId_Base))
                        {
                            if (unbalancedCursorImageId_Base != "-1")
                            {
                                rReturn = unbalancedCursorImageId_Base;
                            }
                        }
                    }

                    if (gtUnbalancedCursorImageId_Base != "-1")
                    {
                        if (!GigaTouchGlobal.IsNumeric(gtUnbalancedCursorImageId_Base))
                        {
                            if (gtUnbalancedCursorImageId_Base != "-1")
                            {
                                rReturn = gtUnbalancedCursorImageId_Base;
                            }
                        }
                    }

                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }

                return rReturn;
            }
        }

        /// <summary>
        /// Detect if the object has a category bind
        /// </summary>
        [XmlIgnore]
        public bool HasCategory
        {
            get
            {
                // A plain case-sensitive substring test on the raw cursor, front and back strings,
                // for either the "'Category" or the "::Category" form. The unbalanced cursor
                // strings are not part of this test. The base class result is added last.
                return this.cursorImageId_Base.Contains("'Category")
                        || this.gtCursorImageId_Base.Contains("'Category")
                        || this.frontImageId_Base.Contains("'Category")
                        || this.gtFrontImageId_Base.Contains("'Category")
                        || this.backImageId_Base.Contains("'Category")
                        || this.gtBackImageId_Base.Contains("'Category")
                        || this.cursorImageId_Base.Contains("::Category")
                        || this.gtCursorImageId_Base.Contains("::Category")
                        || this.frontImageId_Base.Contains("::Category")
                        || this.gtFrontImageId_Base.Contains("::Category")
                        || this.backImageId_Base.Contains("::Category")
                        || this.gtBackImageId_Base.Contains("::Category")
                        || base.HasCategory;
            }
        }

        /// <summary>
        /// Detect if the object has a category bind
        /// </summary>
        /// <param name="pPageId">Page Id</param>
        public bool HasCategoryInPage(int pPageId)
        {
            // The page test comes first, so HasCategory is evaluated only for the matching page.
            return (Page == pPageId) && HasCategory;
        }

        /// <summary>
        /// Detect if the object has a battery bind
        /// </summary>
        [XmlIgnore]
        public bool HasBatteryPromo
        {
            get
            {
                // Uses the same matching rules as HasCategory, but for the "'Promo" and "::Promo"
                // forms.
                return this.cursorImageId_Base.Contains("'Promo")
                        || this.gtCursorImageId_Base.Contains("'Promo")
                        || this.frontImageId_Base.Contains("'Promo")
                        || this.gtFrontImageId_Base.Contains("'Promo")
                        || this.backImageId_Base.Contains("'Promo")
                        || this.gtBackImageId_Base.Contains("'Promo")
                        || this.cursorImageId_Base.Contains("::Promo")
                        || this.gtCursorImageId_Base.Contains("::Promo")
                        || this.frontImageId_Base.Contains("::Promo")
                        || this.gtFrontImageId_Base.Contains("::Promo")
                        || this.backImageId_Base.Contains("::Promo")
                        || this.gtBackImageId_Base.Contains("::Promo")
                        || base.HasBatteryPromo;
            }
        }

        /// <summary>
        /// Detect if the object has a battery bind
        /// </summary>
        /// <param name="pPageId">Page Id</param>
        public bool HasBatteryPromoInPage(int pPageId)
        {
            // The page test comes first, so HasBatteryPromo is evaluated only for the matching
            // page.
            return (Page == pPageId) && HasBatteryPromo;
        }

        /// <summary>
        /// Read switch
        /// </summary>
        [XmlAttribute("Switch")]
        [DefaultValue("")]
        public new string ReadSwitch
        {
            // Stored in the base but written to the XML as the "Switch" attribute.
            get { return base.ReadSwitch; }
            set { base.ReadSwitch = value; }
        }

        /// <summary>
        /// Read case
        /// </summary>
        [XmlAttribute("Case")]
        [DefaultValue(-1)]
        public new int ReadCase
        {
            // Stored in the base but written to the XML as the "Case" attribute, with -1 as the
            // omitted default.
            get { return base.ReadCase; }
            set { base.ReadCase = value; }
        }

        /// <summary>
        /// Type of control
        /// </summary>
        [XmlIgnore()]
        public new GigaTouchGlobal.PreviewableScreenObject ObjectType
        {
            // Marked XmlIgnore, so it is never read from the file. Init sets it to Slider.
            get { return base.ObjectType; }
            set { base.ObjectType = value; }
        }

            /// <summary>
            ///  Basic class instantiation
            /// </summary>
        public XmlStateMachine_Slider()
        {
            // XmlSerializer needs a public parameterless constructor. It runs this constructor
            // first and then sets every attribute present in the file through the property
            // setters, so these defaults apply only to attributes that are absent. They match the
            // field initializers and the DefaultValue attributes, which is what lets an omitted
            // attribute read back unchanged.
            Init_StateMachine_Slider(-1, 0, 0, 30, 30, "Byte", "Simple", "", 10, 15,
                "-1", "-1", "-1", -1, -1, -1, 0, 5, 2, "", true, 0, "", "", 0, "#FFFFFF00", 0,
                -1, null, -1, "false", "", -1);
        }

            /// <summary>
            ///  Basic class instantiation with standard field
            /// </summary>
        /// <param name="pId">the object id</param>
        /// <param name="pPosX">the horizontal position</param>
        /// <param name="pPosY">the vertical position</param>
        /// <param name="pSizeX">the horizontal length</param>
        /// <param name="pSizeY">the vertical length</param>
        public XmlStateMachine_Slider(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY)
        {
            Init_StateMachine_Slider(pId, pPosX, pPosY, pSizeX, pSizeY, "Byte", "Simple", "", 10, 15,
                "-1", "-1", "-1", -1, -1, -1, 0, 5, 2, "", true, 0, "", "", 0, "#FFFFFF00", 0, 
                -1, null, -1, "false", "", -1);
        }

        /// <summary>
        /// Basic class instantiation with slider specific fields
        /// </summary>
        /// <param name="pId">the object id</param>
        /// <param name="pPosX">the horizontal position</param>
        /// <param name="pPosY">the vertical position</param>
        /// <param name="pSizeX">the horizontal length</param>
        /// <param name="pSizeY">the vertical length</param>
        /// <param name="pType">Byte or Word</param>
        /// <param name="pSliderType">Simple, Volume or Image</param>
        /// <param name="pKnobFileName">the knob image file name</param>
        /// <param name="pHorizontalImageOffset">the knob image offset</param>
        /// <param name="pHorizontalCursorOffset">the slider cursor image offset</param>
        /// <param name="pCursorImageId">the slider cursor image id</param>
        /// <param name="pFrontImageId">the bar image id (the progress bar itself)</param>
        /// <param name="pBackImageId">the background image id</param>
        /// <param name="pDescriptionId">the description id</param>
        /// <param name="pMinimumId">the n minimum image id</param>
        /// <param name="pMaximumId">the n maximum image id</param>
        /// <param name="pMinimumValue">the minimum (balanced) value</param>
        /// <param name="pMaximumValue">the maximum (balanced) value</param>
        /// <param name="pActualValue">the actual value</param>
        /// <param name="pVisible">visibility</param>
        /// <param name="pEnabled">enabled</param>
        /// <param name="pPage">the page number</param>
        /// <param name="pOnKeyUp">Not used</param>
        /// <param name="pOnValueChanged">Not used</param>
        /// <param name="pFontId">the id of the font</param>
        /// <param name="pBackcolorString">the symbol identifier color</param>
        /// <param name="pLayer">the object graphical layer</param>
        /// <param name="pAutoSendValue">if the value of the slider is periodically send over the UDP</param>
        public XmlStateMachine_Slider(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, 
                            string pType, string pSliderType, string pKnobFilename,
                            int pHorizontalImageOffset, int pHorizontalCursorOffset,
                            string pCursorImageId, string pFrontImageId, string pBackImageId,
                            int pDescriptionId, int pMinimumId, int pMaximumId,
                            int pMinimumValue, int pMaximumValue, int pActualValue,
                            string pVisible, bool pEnabled, int pPage, string pOnKeyUp, string pOnValueChanged,
                            int pFontId, string pBackcolorString, int pLayer, string pAutoSendValue)
        {
            // This overload fills the unbalanced arguments with -1, null and -1. The switch is
            // empty and the case is -1.
            Init_StateMachine_Slider(pId, pPosX, pPosY, pSizeX, pSizeY,
                 pType, pSliderType, pKnobFilename,
                 pHorizontalImageOffset, pHorizontalCursorOffset,
                 pCursorImageId, pFrontImageId, pBackImageId,
                 pDescriptionId, pMinimumId, pMaximumId,
                 pMinimumValue, pMaximumValue, pActualValue,
                 pVisible, pEnabled, pPage, pOnKeyUp, pOnValueChanged,
                 pFontId, pBackcolorString, pLayer,
                -1, null, -1, pAutoSendValue, "", -1);
        }

        /// <summary>
        /// Basic class instantiation with slider specific fields 
        /// and switch fields
        /// </summary>
        /// <param name="pId">the object id</param>
        /// <param name="pPosX">the horizontal position</param>
        /// <param name="pPosY">the vertical position</param>
        /// <param name="pSizeX">the horizontal length</param>
        /// <param name="pSizeY">the vertical length</param>
        /// <param name="pType">Byte or Word</param>
        /// <param name="pSliderType">Simple, Volume or Image</param>
        /// <param name="pKnobFileName">the knob image file name</param>
        /// <param name="pHorizontalImageOffset">the knob image offset</param>
        /// <param name="pHorizontalCursorOffset">the slider cursor image offset</param>
        /// <param name="pCursorImageId">the slider cursor image id</param>
        /// <param name="pFrontImageId">the bar image id (the progress bar itself)</param>
        /// <param name="pBackImageId">the background image id</param>
        /// <param name="pDescriptionId">the description id</param>
        /// <param name="pMinimumId">the n minimum image id</param>
        /// <param name="pMaximumId">the n maximum image id</param>
        /// <param name="pMinimumValue">the minimum (balanced) value</param>
        /// <param name="pMaximumValue">the maximum (balanced) value</param>
        /// <param name="pActualValue">the actual value</param>
        /// <param name="pVisible">visibility</param>
        /// <param name="pEnabled">enabled</param>
        /// <param name="pPage">the page number</param>
        /// <param name="pOnKeyUp">Not used</param>
        /// <param name="pOnValueChanged">Not used</param>
        /// <param name="pFontId">the id of the font</param>
        /// <param name="pBackcolorString">the symbol identifier color</param>
        /// <param name="pLayer">the object graphical layer</param>
        /// <param name="pAutoSendValue">if the value of the slider is periodically send over the UDP</param>
        /// <param name="pSwitch">the read switch</param>
        /// <param name="pCase">the read case</param>
        public XmlStateMachine_Slider(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY,
                            string pType, string pSliderType, string pKnobFilename,
                            int pHorizontalImageOffset, int pHorizontalCursorOffset,
                            string pCursorImageId, string pFrontImageId, string pBackImageId,
                            int pDescriptionId, int pMinimumId, int pMaximumId,
                            int pMinimumValue, int pMaximumValue, int pActualValue,
                            string pVisible, bool pEnabled, int pPage, string pOnKeyUp, string pOnValueChanged,
                            int pFontId, string pBackcolorString, int pLayer, string pAutoSendValue,
                            string pSwitch, int pCase)
        {
            // This overload is the same as the previous one but carries the switch and case
            // through.
            Init_StateMachine_Slider(pId, pPosX, pPosY, pSizeX, pSizeY,
                             pType, pSliderType, pKnobFilename,
                             pHorizontalImageOffset, pHorizontalCursorOffset,
                             pCursorImageId, pFrontImageId, pBackImageId,
                             pDescriptionId, pMinimumId, pMaximumId,
                             pMinimumValue, pMaximumValue, pActualValue,
                             pVisible, pEnabled, pPage, pOnKeyUp, pOnValueChanged,
                             pFontId, pBackcolorString, pLayer,
                            -1, null, -1, pAutoSendValue, pSwitch, pCase);
        }


        /// <summary>
        /// Basic class instantiation with slider specific fields 
        /// and unbalanced speciFic fields
        /// </summary>
        /// <param name="pId">the object id</param>
        /// <param name="pPosX">the horizontal position</param>
        /// <param name="pPosY">the vertical position</param>
        /// <param name="pSizeX">the horizontal length</param>
        /// <param name="pSizeY">the vertical length</param>
        /// <param name="pType">Byte or Word</param>
        /// <param name="pSliderType">Simple, Volume or Image</param>
        /// <param name="pKnobFileName">the knob image file name</param>
        /// <param name="pHorizontalImageOffset">the knob image offset</param>
        /// <param name="pHorizontalCursorOffset">the slider cursor image offset</param>
        /// <param name="pCursorImageId">the slider cursor image id</param>
        /// <param name="pFrontImageId">the bar image id (the progress bar itself)</param>
        /// <param name="pBackImageId">the background image id</param>
        /// <param name="pDescriptionId">the description id</param>
        /// <param name="pMinimumId">the n minimum image id</param>
        /// <param name="pMaximumId">the n maximum image id</param>
        /// <param name="pMinimumValue">the minimum (balanced) value</param>
        /// <param name="pMaximumValue">the maximum (balanced) value</param>
        /// <param name="pActualValue">the actual value</param>
        /// <param name="pVisible">visibility</param>
        /// <param name="pEnabled">enabled</param>
        /// <param name="pPage">the page number</param>
        /// <param name="pOnKeyUp">Not used</param>
        /// <param name="pOnValueChanged">Not used</param>
        /// <param name="pFontId">the id of the font</param>
        /// <param name="pBackcolorString">the symbol identifier color</param>
        /// <param name="pLayer">the object graphical layer</param>
        /// <param name="pUnbalancedPos">the current unbalanced position</param>
        /// <param name="pUnbalancedStepXPositions">the list of X step positions
        /// of the unbalance cursor</param>
        /// <param name="pUnbalancedCursorImageId">the unbalanced cursor image id</param>
        /// <param name="pAutoSendValue">if the value of the slider is periodically send over the UDP</param>
        public XmlStateMachine_Slider(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY,
                            string pType, string pSliderType, string pKnobFilename,
                            int pHorizontalImageOffset, int pHorizontalCursorOffset,
                            string pCursorImageId, string pFrontImageId, string pBackImageId,
                            int pDescriptionId, int pMinimumId, int pMaximumId,
                            int pMinimumValue, int pMaximumValue, int pActualValue,
                            string pVisible, bool pEnabled, int pPage, string pOnKeyUp, string pOnValueChanged,
                            int pFontId, string pBackcolorString, int pLayer,
                int pUnbalancedPos, List<int> pUnbalancedStepXPositions, int pUnbalancedCursorImageId, 
                string pAutoSendValue)
        {
            // This overload is for unbalanced sliders without a switch, so it passes "" and -1 for
            // the switch and case.
            Init_StateMachine_Slider(pId, pPosX, pPosY, pSizeX, pSizeY,
                             pType, pSliderType, pKnobFilename,
                             pHorizontalImageOffset, pHorizontalCursorOffset,
                             pCursorImageId, pFrontImageId, pBackImageId,
                             pDescriptionId, pMinimumId, pMaximumId,
                             pMinimumValue, pMaximumValue, pActualValue,
                             pVisible, pEnabled, pPage, pOnKeyUp, pOnValueChanged,
                             pFontId, pBackcolorString, pLayer,
                            pUnbalancedPos, pUnbalancedStepXPositions, 
                            pUnbalancedCursorImageId, pAutoSendValue, "", -1);
        }

        /// <summary>
        /// Basic class instantiation with slider specific fields 
        /// and unbalanced specific fields and switch fields
        /// </summary>
        /// <param name="pId">the object id</param>
        /// <param name="pPosX">the horizontal position</param>
        /// <param name="pPosY">the vertical position</param>
        /// <param name="pSizeX">the horizontal length</param>
        /// <param name="pSizeY">the vertical length</param>
        /// <param name="pType">Byte or Word</param>
        /// <param name="pSliderType">Simple, Volume or Image</param>
        /// <param name="pKnobFileName">the knob image file name</param>
        /// <param name="pHorizontalImageOffset">the knob image offset</param>
        /// <param name="pHorizontalCursorOffset">the slider cursor image offset</param>
        /// <param name="pCursorImageId">the slider cursor image id</param>
        /// <param name="pFrontImageId">the bar image id (the progress bar itself)</param>
        /// <param name="pBackImageId">the background image id</param>
        /// <param name="pDescriptionId">the description id</param>
        /// <param name="pMinimumId">the n minimum image id</param>
        /// <param name="pMaximumId">the n maximum image id</param>
        /// <param name="pMinimumValue">the minimum (balanced) value</param>
        /// <param name="pMaximumValue">the maximum (balanced) value</param>
        /// <param name="pActualValue">the actual value</param>
        /// <param name="pVisible">visibility</param>
        /// <param name="pEnabled">enabled</param>
        /// <param name="pPage">the page number</param>
        /// <param name="pOnKeyUp">Not used</param>
        /// <param name="pOnValueChanged">Not used</param>
        /// <param name="pFontId">the id of the font</param>
        /// <param name="pBackcolorString">the symbol identifier color</param>
        /// <param name="pLayer">the object graphical layer</param>
        /// <param name="pUnbalancedPos">the current unbalanced position</param>
        /// <param name="pUnbalancedStepXPositions">the list of X step positions
        /// of the unbalance cursor</param>
        /// <param name="pUnbalancedCursorImageId">the unbalanced cursor image id</param>
        /// <param name="pAutoSendValue">if the value of the slider is periodically send over the UDP</param>
        /// <param name="pSwitch">the read switch</param>
        /// <param name="pCase">the read case</param>
        public XmlStateMachine_Slider(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY,
                            string pType, string pSliderType, string pKnobFilename,
                            int pHorizontalImageOffset, int pHorizontalCursorOffset,
                            string pCursorImageId, string pFrontImageId, string pBackImageId,
                            int pDescriptionId, int pMinimumId, int pMaximumId,
                            int pMinimumValue, int pMaximumValue, int pActualValue,
                            string pVisible, bool pEnabled, int pPage, string pOnKeyUp, string pOnValueChanged,
                            int pFontId, string pBackcolorString, int pLayer,
                int pUnbalancedPos, List<int> pUnbalancedStepXPositions, int pUnbalancedCursorImageId,
                string pAutoSendValue, string pSwitch, int pCase)
        {
            // This overload forwards every argument unchanged.
            Init_StateMachine_Slider(pId, pPosX, pPosY, pSizeX, pSizeY,
                             pType, pSliderType, pKnobFilename,
                             pHorizontalImageOffset, pHorizontalCursorOffset,
                             pCursorImageId, pFrontImageId, pBackImageId,
                             pDescriptionId, pMinimumId, pMaximumId,
                             pMinimumValue, pMaximumValue, pActualValue,
                             pVisible, pEnabled, pPage, pOnKeyUp, pOnValueChanged,
                             pFontId, pBackcolorString, pLayer,
                            pUnbalancedPos, pUnbalancedStepXPositions,
                            pUnbalancedCursorImageId, pAutoSendValue, pSwitch, pCase);
        }

        /// <summary>
        /// Initialize fields
        /// </summary>
        /// <param name="pId">the object id</param>
        /// <param name="pPosX">the horizontal position</param>
        /// <param name="pPosY">the vertical position</param>
        /// <param name="pSizeX">the horizontal length</param>
        /// <param name="pSizeY">the vertical length</param>
        /// <param name="pType">Byte or Word</param>
        /// <param name="pSliderType">Simple, Volume or Image</param>
        /// <param name="pKnobFileName">the knob image file name</param>
        /// <param name="pHorizontalImageOffset">the knob image offset</param>
        /// <param name="pHorizontalCursorOffset">the slider cursor image offset</param>
        /// <param name="pCursorImageId">the slider cursor image id</param>
        /// <param name="pFrontImageId">the bar image id (the progress bar itself)</param>
        /// <param name="pBackImageId">the background image id</param>
        /// <param name="pDescriptionId">the description id</param>
        /// <param name="pMinimumId">the n minimum image id</param>
        /// <param name="pMaximumId">the n maximum image id</param>
        /// <param name="pMinimumValue">the minimum (balanced) value</param>
        /// <param name="pMaximumValue">the maximum (balanced) value</param>
        /// <param name="pActualValue">the actual value</param>
        /// <param name="pVisible">visibility</param>
        /// <param name="pEnabled">enabled</param>
        /// <param name="pPage">the page number</param>
        /// <param name="pOnKeyUp">Not used</param>
        /// <param name="pOnValueChanged">Not used</param>
        /// <param name="pFontId">the id of the font</param>
        /// <param name="pBackcolorString">the symbol identifier color</param>
        /// <param name="pLayer">the object graphical layer</param>
        /// <param name="pUnbalancedPos">the current unbalanced position</param>
        /// <param name="pUnbalancedStepXPositions">the list of X step positions
        /// of the unbalance cursor</param>
        /// <param name="pUnbalancedCursorImageId">the unbalanced cursor image id</param>
        /// <param name="pAutoSendValue">if the value of the slider is periodically send over the UDP</param>
        /// <param name="pSwitch">The read switch</param>
        /// <param name="pCase">The read case</param>
        private void Init_StateMachine_Slider(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY,
                            string pType, string pSliderType, string pKnobFilename,
                            int pHorizontalImageOffset, int pHorizontalCursorOffset,
                            string pCursorImageId, string pFrontImageId, string pBackImageId,
                            int pDescriptionId, int pMinimumId, int pMaximumId,
                            int pMinimumValue, int pMaximumValue, int pActualValue,
                            string pVisible, bool pEnabled, int pPage, string pOnKeyUp, string pOnValueChanged,
                            int pFontId, string pBackcolorString, int pLayer,
                            int pUnbalancedPos, List<int> pUnbalancedStepXPositions, 
                            int pUnbalancedCursorImageId, string pAutoSendValue,
                            string pSwitch, int pCase)
        {
            // Base fields are assigned directly, without the redeclared properties in between.
            base.Id = pId;
            base.PosX = pPosX;
            base.PosY = pPosY;
            base.SizeX = pSizeX;
            base.SizeY = pSizeY;

            type = pType;
            sliderType = pSliderType;
            knobFilename = pKnobFilename;
            horizontalImageOffset = pHorizontalImageOffset;
            horizontalCursorOffset = pHorizontalCursorOffset;

            CursorImageId_Base = pCursorImageId;
            FrontImageId_Base = pFrontImageId;
            BackImageId_Base = pBackImageId;

            descriptionId = pDescriptionId;
            minimumId = pMinimumId;
            maximumId = pMaximumId;

            minimumValue = pMinimumValue;
            maximumValue = pMaximumValue;
            actualValue = pActualValue;
            // Visible_Base takes the raw string. The Visible property goes through Visible_Bool
            // instead, so the two are not interchangeable.
            Visible_Base = pVisible; // can be a Xpath expression
            // The setter turns the bool into the text "true" or "false" stored in the VAS field.
            this.Enabled = pEnabled;

            base.Page = pPage;

            onKeyUp = pOnKeyUp;
            onValueChanged = pOnValueChanged;

            fontId = pFontId;

            // Goes through the property so that the numeric backcolor is derived as well.
            this.BackcolorString = pBackcolorString;

            base.Layer = pLayer;

            autoSendValue = pAutoSendValue;

            unbalancedPos = pUnbalancedPos;
            unbalancedStepXPositions = pUnbalancedStepXPositions;
            UnbalancedCursorImageId_Base = pUnbalancedCursorImageId.ToString();

            base.ReadSwitch = pSwitch;
            base.ReadCase = pCase;

            // Every construction path through Init marks the object as a Slider, regardless of the
            // other arguments.
            base.ObjectType = GigaTouchGlobal.PreviewableScreenObject.Slider;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="pCopy">the slider to copy</param>
        public XmlStateMachine_Slider(XmlStateMachine_Slider pCopy)
        {
            // SetInfo is called first. The slider's own fields are then copied one by one.
            if (pCopy != null)
            {
                SetInfo(pCopy);

                // Both the raw strings and the parsed ids are copied, so the string setters do not
                // run again on the copy.
                type = pCopy.Type;
                sliderType = pCopy.SliderType;
                knobFilename = pCopy.KnobFilename;
                horizontalImageOffset = pCopy.HorizontalImageOffset;
                horizontalCursorOffset = pCopy.HorizontalCursorOffset;

                cursorImageId_Base = pCopy.CursorImageId_Base;
                frontImageId_Base = pCopy.FrontImageId_Base;
                backImageId_Base = pCopy.BackImageId_Base;
                cursorImageId_Value = pCopy.CursorImageId_Value;
                frontImageId_Value = pCopy.FrontImageId_Value;
                backImageId_Value = pCopy.BackImageId_Value;

                gtCursorImageId_Base = pCopy.GTCursorImageId_Base;
                gtFrontImageId_Base = pCopy.GTFrontImageId_Base;
                gtBackImageId_Base = pCopy.GTBackImageId_Base;
                gtCursorImageId_Value = pCopy.GTCursorImageId_Value;
                gtFrontImageId_Value = pCopy.GTFrontImageId_Value;
                gtBackImageId_Value = pCopy.GTBackImageId_Value;

                descriptionId = pCopy.DescriptionId;
                minimumId = pCopy.MinimumId;
                maximumId = pCopy.MaximumId;

                minimumValue = pCopy.MinimumValue;
                maximumValue = pCopy.MaximumValue;
                actualValue = pCopy.Value;
                // The copy stores the resolved Enabled, with GT taking priority, as its own VAS
                // text. GTEnabled is not copied and stays "", so the copy reads back the same
                // bool.
                this.Enabled = pCopy.Enabled;

                onKeyUp = pCopy.OnKeyUp;
                onValueChanged = pCopy.OnValueChanged;

                fontId = pCopy.FontId;

                // Goes through the property so that the copy's numeric backcolor is derived from
                // the text.
                this.BackcolorString = pCopy.BackcolorString;

                autoSendValue = pCopy.AutoSendValue;

                unbalancedPos = pCopy.UnbalancedPos;
                unbalancedCursorImageId_Base = pCopy.UnbalancedCursorImageId_Base;
                unbalancedCursorImageId_Value = pCopy.UnbalancedCursorImageId_Value;
                gtUnbalancedCursorImageId_Base = pCopy.GTUnbalancedCursorImageId_Base;
                gtUnbalancedCursorImageId_Value = pCopy.GTUnbalancedCursorImageId_Value;

                // A null source list becomes an empty list, so the copy serializes
                // UnbalancedStepXPositions as "".
                if (pCopy.UnbalancedStepXPositions == null)
                {
                    unbalancedStepXPositions = new List<int>();
                }
                else
                {
                    unbalancedStepXPositions = pCopy.UnbalancedStepXPositions;
                }
            }
            else
            {
                // A null source gives the same object as the parameterless constructor.
                Init_StateMachine_Slider(-1, 0, 0, 30, 30, "Byte", "Simple", "", 10, 15,
                    "-1", "-1", "-1", -1, -1, -1, 0, 5, 2, "", true, 0, "", "", 0, "#FFFFFF00", 0,
                    -1, null, -1, "false", "", -1);
            }
        }

        /// <summary>
        /// Dump a string containing the fiel valuesof the instance
        /// </summary>
        /// <returns>XmlStateMachine_Slider instance representation</returns>
        public override string ToString()
        {
            // Top-level dump with no indentation.
            return ToString(0);
        }

        /// <summary>
        /// Dump a string containing the fiel valuesof the instance
        /// </summary>
        /// <param name="tabLevel">display level</param>
        /// <returns>XmlStateMachine_Slider instance representation</returns>
        public string ToString(int tabLevel)
        {
            // Builds a single-line dump that starts on a new line, indented by tabLevel tabs, so
            // that nested objects line up.
            string rReturn = "";

            rReturn = Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel);

            rReturn += GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(ObjectType) + ":";

            rReturn += " Id=" + Id.ToString();
            rReturn += " PosX=" + PosX.ToString();
            rReturn += " PosY=" + PosY.ToString();
            rReturn += " SizeX=" + SizeX.ToString();
            rReturn += " SizeY=" + SizeY.ToString();

            rReturn += " Type=" + type;
            rReturn += " SliderType=" + sliderType;
            rReturn += " KnobFileName=" + knobFilename;
            rReturn += " HorizontalImageOffset=" + horizontalImageOffset;
            rReturn += " HorizontalCursorOffset=" + horizontalCursorOffset;
            // Each image shows the parsed VAS id and then the raw VAS text. An expression
            // therefore shows as "-1 = " followed by the expression. The GT and unbalanced pairs
            // are not dumped.
            rReturn += " CursorImageId=" + cursorImageId_Value.ToString() + " = " + cursorImageId_Base;
            rReturn += " FrontImageId=" + frontImageId_Value.ToString() + " = " + frontImageId_Base;
            rReturn += " BackImageId=" + backImageId_Value.ToString() + " = " + backImageId_Base;

            rReturn += " DecriptionId=" + descriptionId.ToString();
            rReturn += " MinimumId=" + minimumId.ToString();
            rReturn += " MaximumId=" + maximumId.ToString();

            rReturn += " MinimumValue=" + minimumValue.ToString();
            rReturn += " MaximumValue=" + maximumValue.ToString();
            rReturn += " Value=" + actualValue.ToString();
            // Shows the evaluated visibility, not the Visible_Base text.
            rReturn += " Visible=" + Visible.ToString();
            // Shows the raw VAS text, not the GT-resolved Enabled.
            rReturn += " Enabled=" + enabled;

            rReturn += " Page=" + Page.ToString();

            rReturn += " OnKeyUp=" + onKeyUp;
            rReturn += " OnValueChanged=" + onValueChanged;

            rReturn += " FontId=" + fontId.ToString();
            rReturn += " Backcolor=" + backcolorString;

            rReturn += " Layer=" + Layer.ToString();

            rReturn += " AutoSendValue=" + autoSendValue;

            rReturn += " Switch=" + ReadSwitch;
            rReturn += " Case=" + ReadCase.ToString();


            return rReturn;
        }
    }
}
