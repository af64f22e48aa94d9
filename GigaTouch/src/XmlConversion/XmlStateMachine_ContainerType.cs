/*
 * Models a screen container and the list of screens of a state machine description, as read from
 * and written to XML by XmlSerializer. A container keeps its attributes as strings and all its
 * screen objects in one mixed Content list, in document order. Typed views such as Buttons or
 * Labels are filtered from Content on first read and cached until the matching Recreate flag is
 * set. InitIndexes must run before SetEdited: it records in each object its position in Content,
 * and SetEdited uses that position to put an edited button back. XmlStateMachine_Screens holds the
 * screen list, passes the Has* queries, SetEdited and InitIndexes to each screen, and finds
 * screens by Id.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{

    #region StateMachine Definition

    /// <summary>
    /// A container is an ordered list of screen objects with its own Id, Layout, and visible and
    /// enabled flags. The flags are kept as attribute text, and bool properties are derived from
    /// that text.
    /// </summary>
    public class XmlStateMachine_ContainerType
    {
        #region Private Fields

        /// <summary>
        /// -1 is what the parameterless and null-copy constructors leave when no real Id is given.
        /// </summary>
        private int id = -1;
        private string description = "";
        private int layout;
        /// <summary>
        /// Raw text of the Visible attribute; the Visible property compares it without regard to
        /// case.
        /// </summary>
        private string visible = "true";
        /// <summary>
        /// Serialized with the container, but the Visible getter does not read it.
        /// </summary>
        private string gtVisible = "";
        private string gtVisibleDebug = "";
        private string enabled = "true";
        /// <summary>
        /// When not empty, this overrides the enabled field in the Enabled getter.
        /// </summary>
        private string gtEnabled = "";
        /// <summary>
        /// Ordered, mixed list of every screen object in the container; all typed lists below are
        /// filtered from it.
        /// </summary>
        private List<XmlStateMachine_ScreenObject> content;
        /// <summary>
        /// Cached result of the Buttons getter, rebuilt from content only when null or when
        /// recreateButtons is true. The same pattern applies to each list and flag pair below.
        /// </summary>
        private List<XmlStateMachine_Button> buttons;
        private bool recreateButtons = false;
        private List<XmlStateMachine_Label> labels;
        private bool recreateLabels = false;
        private List<XmlStateMachine_DateTime> datetimes;
        private bool recreateDateTimes = false;
        private List<XmlStateMachine_LabelChar> labelchars;
        private bool recreateLabelChars = false;
        private List<XmlStateMachine_PictureBox> pictureBoxes;
        private bool recreatePictureBoxes = false;
        private List<XmlStateMachine_QRCodeBox> qrCodeBoxes;
        private bool recreateQRCodeBoxes = false;
        private List<XmlStateMachine_AnimationBox> animationBoxes;
        private bool recreateAnimationBoxes = false;
        private List<XmlStateMachine_Slider> sliders;
        private bool recreateSliders = false;
        private List<XmlStateMachine_ProgressBar> progressbars;
        private bool recreateProgressBars = false;
        private List<XmlStateMachine_InputBox> inputBoxes;
        private bool recreateInputBoxes = false;
        /// <summary>
        /// The five Has* fields are overwritten on each read of the matching property, so they hold
        /// only the last computed answer.
        /// </summary>
        private bool hasRssLabel = false;
        private bool hasBrand = false;
        private bool hasCategory = false;
        private bool hasBatteryPromo = false;
        private bool hasDateTime = false;
        /// <summary>
        /// Set by SetEdited and readable through Edited; nothing else in this class clears it.
        /// </summary>
        private bool edited = false;

        #endregion

        #region Public Properties

        /// <summary>
        /// Has no DefaultValue, so XmlSerializer always writes Id, including -1.
        /// </summary>
        [XmlAttribute("Id")]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        [XmlAttribute("Description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        [XmlAttribute("Layout")]
        public int Layout
        {
            get { return layout; }
            set { layout = value; }
        }
        /// <summary>
        /// With DefaultValue("true"), XmlSerializer leaves the attribute out when the text equals
        /// "true". A missing attribute leaves the field at its initial "true".
        /// </summary>
        [XmlAttribute("Visible"), System.ComponentModel.DefaultValue("true")]
        public string VisibleString
        {
            get { return visible; }
            set { visible = value; }
        }
        [XmlIgnore]
        public bool Visible
        {
            // Compares upper-cased text, so "true", "True" and "TRUE" all give true. Any other
            // text, such as "" or "1", gives false.
            get { return (visible.ToUpper() == "true".ToUpper()); }
            // Always writes lowercase "true" or "false", whatever spelling was read from XML.
            set { visible = (value == true ? "true" : "false"); }
        }
        [XmlAttribute("GTVisible"), System.ComponentModel.DefaultValue("")]
        public string GTVisible
        {
            get { return gtVisible; }
            set { gtVisible = value; }
        }
        [XmlAttribute("GTVisibleDebug"), System.ComponentModel.DefaultValue("")]
        public string GTVisibleDebug
        {
            get { return gtVisibleDebug; }
            set { gtVisibleDebug = value; }
        }
        /// <summary>
        /// Raw Enabled attribute text; the Enabled property may ignore it when GTEnabled is set.
        /// </summary>
        [XmlAttribute("Enabled"), System.ComponentModel.DefaultValue("true")]
        public string EnabledString
        {
            get { return enabled; }
            set { enabled = value; }
        }
        [XmlIgnore]
        public bool Enabled
        {
            get
            {
                // A non-empty GTEnabled takes precedence. For example, EnabledString "true" with
                // GTEnabled "FALSE" gives false. With GTEnabled "" the getter falls back to
                // EnabledString.
                if (gtEnabled != "")
                    return (gtEnabled.ToUpper() == "true".ToUpper());
                else
                    return (enabled.ToUpper() == "true".ToUpper());
            }
            // Writes only the enabled field, so while GTEnabled is non-empty, assigning Enabled
            // does not change what the getter returns.
            set { enabled = (value == true ? "true" : "false"); }
        }
        [XmlAttribute("GTEnabled"), System.ComponentModel.DefaultValue("")]
        public string GTEnabled
        {
            get { return gtEnabled; }
            set { gtEnabled = value; }
        }
        /// <summary>
        /// One list carries several element names. On write, XmlSerializer picks the element name
        /// from each item's runtime type; on read, it creates that type for each element, keeping
        /// document order.
        /// </summary>
        [XmlElement("Button", typeof(XmlStateMachine_Button))]
        [XmlElement("Label", typeof(XmlStateMachine_Label))]
        [XmlElement("DateTime", typeof(XmlStateMachine_DateTime))]
        [XmlElement("PictureBox", typeof(XmlStateMachine_PictureBox))]
        [XmlElement("QRCodeBox", typeof(XmlStateMachine_QRCodeBox))]
        [XmlElement("AnimationBox", typeof(XmlStateMachine_AnimationBox))]
        [XmlElement("Slider", typeof(XmlStateMachine_Slider))]
        [XmlElement("ProgressBar", typeof(XmlStateMachine_ProgressBar))]
        [XmlElement("InputBox", typeof(XmlStateMachine_InputBox))]
        public List<XmlStateMachine_ScreenObject> Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// Typed view of Content holding only Button objects, cached between reads.
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_Button> Buttons
        {
            get
            {
                List<XmlStateMachine_ScreenObject> tempContent = null;

                // Rebuilds only when there is no cache yet or the flag is set. The flag is not
                // cleared here, so while it is true every read rebuilds.
                if ((buttons == null) || (recreateButtons == true))
                {
                    // With content null, tempContent stays null and the previous cache, which may
                    // be null, is returned unchanged.
                    if (content != null)
                        tempContent = content.FindAll(
                                            delegate(XmlStateMachine_ScreenObject tmp)
                                            {
                                                // Exact type match, so objects of classes derived
                                                // from XmlStateMachine_Button are not included.
                                                return tmp.GetType() == typeof(XmlStateMachine_Button);
                                            }
                        );
                    // The result of the conversion is cast to the typed list; the cast throws if
                    // the helper returns any other list type.
                    if (tempContent != null)
                        buttons = (List<XmlStateMachine_Button>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tempContent, typeof(XmlStateMachine_Button));
                }
                return buttons;
            }
        }
        /// <summary>
        /// Typed view holding only Label objects, built and cached like Buttons.
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_Label> Labels
        {
            get
            {
                List<XmlStateMachine_ScreenObject> tempContent = null;

                if ((labels == null) || (recreateLabels == true))
                {
                    if (content != null)
                        tempContent = content.FindAll(
                                            delegate(XmlStateMachine_ScreenObject tmp)
                                            {
                                                return tmp.GetType() == typeof(XmlStateMachine_Label);
                                            }
                        );
                    if (tempContent != null)
                        labels = (List<XmlStateMachine_Label>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tempContent, typeof(XmlStateMachine_Label));
                }
                return labels;
            }
        }
        /// <summary>
        /// Typed view holding only DateTime objects; HasDateTime and InitIndexes read it.
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_DateTime> DateTimes
        {
            get
            {
                List<XmlStateMachine_ScreenObject> tempContent = null;

                if ((datetimes == null) || (recreateDateTimes == true))
                {
                    if (content != null)
                        tempContent = content.FindAll(
                                            delegate(XmlStateMachine_ScreenObject tmp)
                                            {
                                                return tmp.GetType() == typeof(XmlStateMachine_DateTime);
                                            }
                        );
                    if (tempContent != null)
                        datetimes = (List<XmlStateMachine_DateTime>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tempContent, typeof(XmlStateMachine_DateTime));
                }
                return datetimes;
            }
        }
        /// <summary>
        /// Typed view holding only LabelChar objects, built and cached like Buttons.
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_LabelChar> LabelChars
        {
            get
            {
                List<XmlStateMachine_ScreenObject> tempContent = null;

                if ((labelchars == null) || (recreateLabelChars == true))
                {
                    if (content != null)
                        tempContent = content.FindAll(
                                            delegate(XmlStateMachine_ScreenObject tmp)
                                            {
                                                return tmp.GetType() == typeof(XmlStateMachine_LabelChar);
                                            }
                        );
                    if (tempContent != null)
                        labelchars = (List<XmlStateMachine_LabelChar>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tempContent, typeof(XmlStateMachine_LabelChar));
                }
                return labelchars;
            }
        }

        /// <summary>
        /// Typed view holding only PictureBox objects, built and cached like Buttons.
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_PictureBox> PictureBoxes
        {
            get
            {
                List<XmlStateMachine_ScreenObject> tempContent = null;

                if ((pictureBoxes == null) || (recreatePictureBoxes == true))
                {
                    if (content != null)
                        tempContent = content.FindAll(
                                            delegate(XmlStateMachine_ScreenObject tmp)
                                            {
                                                return tmp.GetType() == typeof(XmlStateMachine_PictureBox);
                                            }
                        );
                    if (tempContent != null)
                        pictureBoxes = (List<XmlStateMachine_PictureBox>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tempContent, typeof(XmlStateMachine_PictureBox));
                }
                return pictureBoxes;
            }
        }
        /// <summary>
        /// Typed view holding only QRCodeBox objects, built and cached like Buttons.
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_QRCodeBox> QRCodeBoxes
        {
            get
            {
                List<XmlStateMachine_ScreenObject> tempContent = null;

                if ((qrCodeBoxes == null) || (recreateQRCodeBoxes == true))
                {
                    if (content != null)
                        tempContent = content.FindAll(
                                            delegate(XmlStateMachine_ScreenObject tmp)
                                            {
                                                return tmp.GetType() == typeof(XmlStateMachine_QRCodeBox);
                                            }
                        );
                    if (tempContent != null)
                        qrCodeBoxes = (List<XmlStateMachine_QRCodeBox>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tempContent, typeof(XmlStateMachine_QRCodeBox));
                }
                return qrCodeBoxes;
            }
        }
        /// <summary>
        /// Typed view holding only AnimationBox objects, built and cached like Buttons.
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_AnimationBox> AnimationBoxes
        {
            get
            {
                List<XmlStateMachine_ScreenObject> tempContent = null;

                if ((animationBoxes == null) || (recreateAnimationBoxes == true))
                {
                    if (content != null)
                        tempContent = content.FindAll(
                                            delegate(XmlStateMachine_ScreenObject tmp)
                                            {
                                                return tmp.GetType() == typeof(XmlStateMachine_AnimationBox);
                                            }
                        );
                    if (tempContent != null)
                        animationBoxes = (List<XmlStateMachine_AnimationBox>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tempContent, typeof(XmlStateMachine_AnimationBox));
                }
                return animationBoxes;
            }
        }
        /// <summary>
        /// Typed view holding only Slider objects, built and cached like Buttons.
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_Slider> Sliders
        {
            get
            {
                List<XmlStateMachine_ScreenObject> tempContent = null;

                if ((sliders == null) || (recreateSliders == true))
                {
                    if (content != null)
                        tempContent = content.FindAll(
                                            delegate(XmlStateMachine_ScreenObject tmp)
                                            {
                                                return tmp.GetType() == typeof(XmlStateMachine_Slider);
                                            }
                        );
                    if (tempContent != null)
                        sliders = (List<XmlStateMachine_Slider>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tempContent, typeof(XmlStateMachine_Slider));
                }
                return sliders;
            }
        }

        /// <summary>
        /// Typed view holding only ProgressBar objects, built and cached like Buttons.
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_ProgressBar> ProgressBars
        {
            get
            {
                List<XmlStateMachine_ScreenObject> tempContent = null;

                if ((progressbars == null) || (recreateProgressBars == true))
                {
                    if (content != null)
                        tempContent = content.FindAll(
                                            delegate(XmlStateMachine_ScreenObject tmp)
                                            {
                                                return tmp.GetType() == typeof(XmlStateMachine_ProgressBar);
                                            }
                        );
                    if (tempContent != null)
                        progressbars = (List<XmlStateMachine_ProgressBar>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tempContent, typeof(XmlStateMachine_ProgressBar));
                }
                return progressbars;
            }
        }

        /// <summary>
        /// Typed view holding only InputBox objects, built and cached like Buttons.
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_InputBox> InputBoxes
        {
            get
            {
                List<XmlStateMachine_ScreenObject> tempContent = null;

                if ((inputBoxes == null) || (recreateInputBoxes == true))
                {
                    if (content != null)
                        tempContent = content.FindAll(
                                            delegate(XmlStateMachine_ScreenObject tmp)
                                            {
                                                return tmp.GetType() == typeof(XmlStateMachine_InputBox);
                                            }
                        );
                    if (tempContent != null)
                        inputBoxes = (List<XmlStateMachine_InputBox>)GigaTouchGlobal.ToNonAnonymousList<XmlStateMachine_ScreenObject>(tempContent, typeof(XmlStateMachine_InputBox));
                }
                return inputBoxes;
            }
        }

        /// <summary>
        /// Recomputed on every read by scanning content directly, not through the cached lists. It
        /// asks only Labels and Buttons and stops at the first one that reports true.
        /// </summary>
        [XmlIgnore]
        public bool HasRssLabel
        {
            get {
                // Reset first so that an empty or null content gives false, not the previous
                // answer.
                hasRssLabel = false;

                if (content != null) {
                    foreach (Object o in content) {
                        if (o.GetType() == typeof(XmlStateMachine_Label)) {
                            if (((XmlStateMachine_Label)o).HasRssLabel)
                            {
                                hasRssLabel = true;
                                break;
                            }
                        } else if (o.GetType() == typeof(XmlStateMachine_Button)) {
                            if (((XmlStateMachine_Button)o).HasRssLabel)
                            {
                                hasRssLabel = true;
                                break;
                            }
                        }
                    }
                }
                
                return hasRssLabel;
            }
        }

        /// <summary>
        /// Scans content directly and asks only PictureBoxes and Buttons; the first true answer
        /// ends the scan.
        /// </summary>
        [XmlIgnore]
        public bool HasBrand
        {
            get {
                hasBrand = false;

                if (content != null) {
                    foreach (Object o in content) {
                        if (o.GetType() == typeof(XmlStateMachine_PictureBox)) {
                            if (((XmlStateMachine_PictureBox)o).HasBrand)
                            {
                                hasBrand = true;
                                break;
                            }
                        } else if (o.GetType() == typeof(XmlStateMachine_Button)) {
                            if (((XmlStateMachine_Button)o).HasBrand)
                            {
                                hasBrand = true;
                                break;
                            }
                        }
                    }
                }
                
                return hasBrand;
            }
        }

        /// <summary>
        /// Asks Labels, PictureBoxes and Buttons, matched by exact type, and stops at the first
        /// true answer. Other object types never count.
        /// </summary>
        [XmlIgnore]
        public bool HasCategory
        {
            get {
                hasCategory = false;
                if (content != null) {
                    foreach (Object o in content) {
                        if (o.GetType() == typeof(XmlStateMachine_Label)) {
                            if (((XmlStateMachine_Label)o).HasCategory)
                            {
                                hasCategory = true;
                                break;
                            }
                        }
                        else if (o.GetType() == typeof(XmlStateMachine_PictureBox))
                        {
                            if (((XmlStateMachine_PictureBox)o).HasCategory)
                            {
                                hasCategory = true;
                                break;
                            }
                        }
                        else if (o.GetType() == typeof(XmlStateMachine_Button))
                        {
                            if (((XmlStateMachine_Button)o).HasCategory)
                            {
                                hasCategory = true;
                                break;
                            }
                        }
                    }
                }
                return hasCategory;
            }
        }

        /// <summary>
        /// Same scan as HasCategory, but each object is asked about the given page only. It writes
        /// the same hasCategory field, so a later HasCategory read overwrites this result.
        /// </summary>
        public bool HasCategoryInPage(Int32 pPageId)
        {
            hasCategory = false;

            if (content != null)
            {
                foreach (Object o in content) {
                    if (o.GetType() == typeof(XmlStateMachine_Label)) {
                        if (((XmlStateMachine_Label)o).HasCategoryInPage(pPageId))
                        {
                            hasCategory = true;
                            break;
                        }
                    }
                    else if (o.GetType() == typeof(XmlStateMachine_PictureBox))
                    {
                        if (((XmlStateMachine_PictureBox)o).HasCategoryInPage(pPageId))
                        {
                            hasCategory = true;
                            break;
                        }
                    }
                    else if (o.GetType() == typeof(XmlStateMachine_Button))
                    {
                        if (((XmlStateMachine_Button)o).HasCategoryInPage(pPageId))
                        {
                            hasCategory = true;
                            break;
                        }
                    }
                }
            }
            
            return hasCategory;
        }

        /// <summary>
        /// Asks Labels, PictureBoxes and Buttons, matched by exact type; the first true answer ends
        /// the scan.
        /// </summary>
        [XmlIgnore]
        public bool HasBatteryPromo
        {
            get {
                hasBatteryPromo = false;

                if (content != null) {
                    foreach (Object o in content) {
                        if (o.GetType() == typeof(XmlStateMachine_Label)) {
                            if (((XmlStateMachine_Label)o).HasBatteryPromo)
                            {
                                hasBatteryPromo = true;
                                break;
                            }
                        }
                        else if (o.GetType() == typeof(XmlStateMachine_PictureBox))
                        {
                            if (((XmlStateMachine_PictureBox)o).HasBatteryPromo)
                            {
                                hasBatteryPromo = true;
                                break;
                            }
                        }
                        else if (o.GetType() == typeof(XmlStateMachine_Button))
                        {
                            if (((XmlStateMachine_Button)o).HasBatteryPromo)
                            {
                                hasBatteryPromo = true;
                                break;
                            }
                        }
                    }
                }
                
                return hasBatteryPromo;
            }
        }

        /// <summary>
        /// Page-specific form of HasBatteryPromo. It shares the hasBatteryPromo field with that
        /// property.
        /// </summary>
        public bool HasBatteryPromoInPage(Int32 pPageId)
        {
            hasBatteryPromo = false;

            if (content != null)
            {
                foreach (Object o in content)
                {
                    if (o.GetType() == typeof(XmlStateMachine_Label))
                    {
                        if (((XmlStateMachine_Label)o).HasBatteryPromoInPage(pPageId))
                        {
                            hasBatteryPromo = true;
                            break;
                        }
                    }
                    else if (o.GetType() == typeof(XmlStateMachine_PictureBox))
                    {
                        if (((XmlStateMachine_PictureBox)o).HasBatteryPromoInPage(pPageId))
                        {
                            hasBatteryPromo = true;
                            break;
                        }
                    }
                    else if (o.GetType() == typeof(XmlStateMachine_Button))
                    {
                        if (((XmlStateMachine_Button)o).HasBatteryPromoInPage(pPageId))
                        {
                            hasBatteryPromo = true;
                            break;
                        }
                    }
                }
            }

            return hasBatteryPromo;
        }

        /// <summary>
        /// Goes through the cached DateTimes list. After Content changes, the answer follows only
        /// once the cache is rebuilt, either while null or with RecreateDateTimes set.
        /// </summary>
        [XmlIgnore]
        public bool HasDateTime
        {
            get
            {
                hasDateTime = false;
                // DateTimes is read twice, so with RecreateDateTimes true the list is rebuilt
                // twice in this one check.
                if ((content != null) && (DateTimes != null) && (DateTimes.Count > 0))
                {
                    hasDateTime = true;
                }
                return hasDateTime;
            }
        }

        /// <summary>
        /// Setting a Recreate flag to true makes the matching getter rebuild its list from Content
        /// on every read until the flag is set back to false.
        /// </summary>
        [XmlIgnore]
        public bool RecreateButtons
        {
            get { return recreateButtons; }
            set { recreateButtons = value; }
        }

        [XmlIgnore]
        public bool RecreateDateTimes
        {
            get { return recreateDateTimes; }
            set { recreateDateTimes = value; }
        }

        [XmlIgnore]
        public bool RecreateLabelChars
        {
            get { return recreateLabelChars; }
            set { recreateLabelChars = value; }
        }

        [XmlIgnore]
        public bool RecreateLabels
        {
            get { return recreateLabels; }
            set { recreateLabels = value; }
        }

        [XmlIgnore]
        public bool RecreatePictureBoxes
        {
            get { return recreatePictureBoxes; }
            set { recreatePictureBoxes = value; }
        }

        [XmlIgnore]
        public bool RecreateQRCodeBoxes
        {
            get { return recreateQRCodeBoxes; }
            set { recreateQRCodeBoxes = value; }
        }

        [XmlIgnore]
        public bool RecreateAnimationBoxes
        {
            get { return recreateAnimationBoxes; }
            set { recreateAnimationBoxes = value; }
        }

        [XmlIgnore]
        public bool RecreateSliders
        {
            get { return recreateSliders; }
            set { recreateSliders = value; }
        }

        [XmlIgnore]
        public bool RecreateProgressBars
        {
            get { return recreateProgressBars; }
            set { recreateProgressBars = value; }
        }

        [XmlIgnore]
        public bool RecreateInputBoxes
        {
            get { return recreateInputBoxes; }
            set { recreateInputBoxes = value; }
        }

        /// <summary>
        /// Marks the container as changed; SetEdited sets it to true.
        /// </summary>
        [XmlIgnore]
        public bool Edited
        {
            get { return edited; }
            set { edited = value; }
        }

        /// <summary>
        /// A fixed value, so every container reports itself as PreviewableScreenObject.Container.
        /// </summary>
        [XmlIgnore]
        public GigaTouchGlobal.PreviewableScreenObject ObjectType
        {
            get { return GigaTouchGlobal.PreviewableScreenObject.Container; }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Empty container: Id -1, no description, layout 0, visible and enabled, with an empty
        /// content list.
        /// </summary>
        public XmlStateMachine_ContainerType()
        {
            Init_StateMachine_ContainerType(-1, "", 0, true, true, null);
        }

        /// <summary>
        /// Leaves the description empty and the container visible and enabled.
        /// </summary>
        public XmlStateMachine_ContainerType(int pId, int pLayout, List<XmlStateMachine_ScreenObject> pContent)
        {
            Init_StateMachine_ContainerType(pId, "", pLayout, true, true, pContent);
        }

        public XmlStateMachine_ContainerType(int pId, string pDescription, int pLayout, bool pVisible, bool pEnabled, List<XmlStateMachine_ScreenObject> pContent)
        {
            Init_StateMachine_ContainerType(pId, pDescription, pLayout, pVisible, pEnabled, pContent);
        }

        /// <summary>
        /// Shared setup for the constructors. GTVisible, GTEnabled and the typed caches keep their
        /// field initial values.
        /// </summary>
        private void Init_StateMachine_ContainerType(int pId, string pDescription, int pLayout, bool pVisible, bool pEnabled, List<XmlStateMachine_ScreenObject> pContent)
        {
            id = pId;
            description = pDescription;
            layout = pLayout;
            // Goes through the bool properties so that the stored text becomes exactly "true" or
            // "false".
            this.Visible = pVisible;
            this.Enabled = pEnabled;
            // A null argument is replaced by an empty list, so containers built here never start
            // with a null Content.
            if (pContent != null)
                content = pContent;
            else
                content = new List<XmlStateMachine_ScreenObject>();
        }

        /// <summary>
        /// The copy takes Content by reference, so adding or removing objects through either
        /// container changes both. Typed caches, Recreate flags, GTVisible and GTEnabled are not
        /// copied.
        /// </summary>
        public XmlStateMachine_ContainerType(XmlStateMachine_ContainerType pCopy)
        {
            if (pCopy != null)
            {
                id = pCopy.Id;
                description = pCopy.Description;
                layout = pCopy.Layout;
                this.Visible = pCopy.Visible;
                // Copies the effective Enabled value. A source with EnabledString "true" and
                // GTEnabled "false" yields a copy with EnabledString "false" and an empty
                // GTEnabled.
                this.Enabled = pCopy.Enabled;
                content = pCopy.Content;
            }
            else
            {
                // A null source gives the same state as the parameterless constructor.
                Init_StateMachine_ContainerType(-1, "", 0, true, true, null);
            }
        }
        #endregion

        #region toString
        public override string ToString()
        {
            return this.ToString(0);
        }

        /// <summary>
        /// Returns "" when content is null. Otherwise it writes one indented header line of the
        /// container's fields, followed by only the Button children, each one tab level deeper.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string ret = "";
            if (content != null)
            {
                ret += GTGlobal.StringManager.AddTab(tabLevel) + "Id=" + id.ToString() + "/tDescription=" + description + " Layout=" + layout.ToString() + " Visible=" + visible + " Enabled=" + enabled;
                foreach (XmlStateMachine_ScreenObject o in content)
                {
                    if (o is XmlStateMachine_Button)
                        ret += ((XmlStateMachine_Button)o).ToString(tabLevel + 1);
                }
            }
            return ret;
        }
        #endregion


        /// <summary>
        /// Forwards an edit to the button it concerns and writes that button back into Content. It
        /// works on the buttons cache, so when Buttons has never been read it only marks the
        /// container edited. Any exception is logged, and the logging result is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(StateMachineObjectDefinition pObject)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Set before any lookup, so the container counts as edited even when no button
                // matches.
                edited = true;
                if (buttons != null)
                {
                    if (pObject != null)
                    {
                        for (int i = 0; i < buttons.Count; i++)
                        {
                            //Se il container stesso è il Button
                            if (pObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.Button)
                            {
                                if (buttons[i].Id == pObject.Id)
                                {
                                    // Uses ParentContainerContentIndex as set by InitIndexes.
                                    // Without that call, the index may not point at this button's
                                    // slot in Content.
                                    content[buttons[i].ParentContainerContentIndex] = buttons[i];
                                    break;
                                }
                            }
                            else
                            {
                                if (buttons[i].Id == pObject.ContainerId)
                                {
                                    // The button's own SetEdited result becomes this method's
                                    // result, but the button is written back into Content whatever
                                    // that result is.
                                    retCode = buttons[i].SetEdited(pObject);
                                    content[buttons[i].ParentContainerContentIndex] = buttons[i];
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Stores in each screen object its position in Content, and has each button index its own
        /// children. A separate counter per type walks the matching typed list in step with
        /// Content; this depends on FindAll keeping Content order.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitIndexes()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            Int32 currAnimationBoxIndex = 0;
            Int32 currButtonIndex = 0;
            Int32 currQRCodeBoxIndex = 0;
            Int32 currPictureBoxIndex = 0;
            Int32 currLabelIndex = 0;
            Int32 currDateTimeIndex = 0;
            Int32 currLabelCharIndex = 0;
            Int32 currSliderIndex = 0;
            Int32 currProgressBarIndex = 0;
            Int32 currInputBoxIndex = 0;
            
            try
            {
                if (content != null)
                {
                    for (int i = 0; i < content.Count; i++)
                    {
                        // Only classes derived directly from XmlStateMachine_ScreenObject are
                        // indexed; objects whose base type is anything else are skipped.
                        if (content[i].GetType().BaseType == typeof(XmlStateMachine_ScreenObject))
                        {
                            // Sets the index on the Content entry; the typed-list entry below gets
                            // the same value.
                            content[i].ParentContainerContentIndex = i;

                            // Dispatches on the simple type name. For example, with Content
                            // [Label, Button, Label], Labels[0] gets 0, Buttons[0] gets 1 and
                            // Labels[1] gets 2.
                            switch (content[i].GetType().Name)
                            {
                                case "XmlStateMachine_AnimationBox":
                                    // If the cached AnimationBoxes list is shorter than the number
                                    // met in Content, this indexing throws. The exception ends up
                                    // in the catch below and the rest of the objects are not
                                    // indexed.
                                    AnimationBoxes[currAnimationBoxIndex].ParentContainerContentIndex = i;
                                    currAnimationBoxIndex++;
                                    break;

                                case "XmlStateMachine_Button":
                                    Buttons[currButtonIndex].ParentContainerContentIndex = i;
                                    // retCode holds the most recent button's result, and the
                                    // button counter moves on only when that result is Ok.
                                    retCode = Buttons[currButtonIndex].InitIndexes();
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                        currButtonIndex++;
                                    break;

                                case "XmlStateMachine_PictureBox":
                                    PictureBoxes[currPictureBoxIndex].ParentContainerContentIndex = i;
                                    currPictureBoxIndex++;
                                    break;

                                case "XmlStateMachine_QRCodeBox":
                                    QRCodeBoxes[currQRCodeBoxIndex].ParentContainerContentIndex = i;
                                    currQRCodeBoxIndex++;
                                    break;

                                case "XmlStateMachine_Label":
                                    Labels[currLabelIndex].ParentContainerContentIndex = i;
                                    currLabelIndex++;
                                    break;

                                case "XmlStateMachine_DateTime":
                                    DateTimes[currDateTimeIndex].ParentContainerContentIndex = i;
                                    currDateTimeIndex++;
                                    break;

                                case "XmlStateMachine_LabelChar":
                                    LabelChars[currLabelCharIndex].ParentContainerContentIndex = i;
                                    currLabelCharIndex++;
                                    break;

                                case "XmlStateMachine_Slider":
                                    Sliders[currSliderIndex].ParentContainerContentIndex = i;
                                    currSliderIndex++;
                                    break;

                                case "XmlStateMachine_ProgressBar":
                                    ProgressBars[currProgressBarIndex].ParentContainerContentIndex = i;
                                    currProgressBarIndex++;
                                    break;

                                case "XmlStateMachine_InputBox":
                                    InputBoxes[currInputBoxIndex].ParentContainerContentIndex = i;
                                    currInputBoxIndex++;
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example an index past the end of a stale typed list, is
                // logged, and the logging result is returned.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
    }



    /// <summary>
    /// Root list of screens. It passes edits, index setup and feature checks on to each screen and
    /// looks screens up by Id.
    /// </summary>
    public class XmlStateMachine_Screens
    {
        #region Private Fields
        List<XmlStateMachine_Screen> screens;
        #endregion

        #region Private Properties
        /// <summary>
        /// Like the container's Has* fields, these hold only the last computed answer of the
        /// matching property.
        /// </summary>
        private bool hasRssLabel = false;
        private bool hasBrand = false;
        private bool hasCategory = false;
        private bool hasBatteryPromo = false;
        private bool hasDateTime = false;
        #endregion

        #region Public Properties
        /// <summary>
        /// The setter copies the given list, so later changes to the caller's list do not reach
        /// this object. A null value makes the List constructor throw ArgumentNullException.
        /// </summary>
        [XmlElement("Screen")]
        public List<XmlStateMachine_Screen> Screens
        {
            get { return screens; }
            set { screens = new List<XmlStateMachine_Screen>(value); }
        }

         /// <summary>
         /// True when any screen reports an RSS label; the scan stops at the first such screen.
         /// Returns false for null or empty screens.
         /// </summary>
         [XmlIgnore]
        public bool HasRssLabel
        {
            get
            {
                hasRssLabel = false;
                if (screens != null)
                {
                    foreach (XmlStateMachine_Screen screen in screens)
                    {
                        if (screen.HasRssLabel)
                        {
                            hasRssLabel = true;
                            break;
                        }
                    }
                }
                return hasRssLabel;
            }
        }

        /// <summary>
        /// True as soon as one screen reports a brand; false for null or empty screens.
        /// </summary>
        [XmlIgnore]
        public bool HasBrand
        {
            get
            {
                hasBrand = false;
                if (screens != null)
                {
                    foreach (XmlStateMachine_Screen screen in screens)
                    {
                        if (screen.HasBrand)
                        {
                            hasBrand = true;
                            break;
                        }
                    }
                }
                return hasBrand;
            }
        }

        /// <summary>
        /// True as soon as one screen reports a category; false for null or empty screens.
        /// </summary>
        [XmlIgnore]
        public bool HasCategory
        {
            get
            {
                hasCategory = false;
                if (screens != null)
                {
                    foreach (XmlStateMachine_Screen screen in screens)
                    {
                        if (screen.HasCategory)
                        {
                            hasCategory = true;
                            break;
                        }
                    }
                }
                return hasCategory;
            }
        }

        /// <summary>
        /// True as soon as one screen reports a battery promo; false for null or empty screens.
        /// </summary>
        [XmlIgnore]
        public bool HasBatteryPromo
        {
            get
            {
                hasBatteryPromo = false;
                if (screens != null)
                {
                    foreach (XmlStateMachine_Screen screen in screens)
                    {
                        if (screen.HasBatteryPromo)
                        {
                            hasBatteryPromo = true;
                            break;
                        }
                    }
                }
                return hasBatteryPromo;
            }
        }

        /// <summary>
        /// True as soon as one screen reports a date-time object; false for null or empty screens.
        /// </summary>
        [XmlIgnore]
        public bool HasDateTime
        {
            get
            {
                hasDateTime = false;
                if (screens != null)
                {
                    foreach (XmlStateMachine_Screen screen in screens)
                    {
                        if (screen.HasDateTime)
                        {
                            hasDateTime = true;
                            break;
                        }
                    }
                }
                return hasDateTime;
            }
        }
        #endregion

        #region Constructors
        public XmlStateMachine_Screens()
        {
            Init_StateMachine_Screens(null);
        }

        public XmlStateMachine_Screens(List<XmlStateMachine_Screen> pScreens)
        {
            Init_StateMachine_Screens(pScreens);
        }

        /// <summary>
        /// A null argument gives an empty list. Otherwise the list itself is copied, but it holds
        /// the same screen objects.
        /// </summary>
        private void Init_StateMachine_Screens(List<XmlStateMachine_Screen> pScreens)
        {
            if (pScreens != null)
                screens = new List<XmlStateMachine_Screen>(pScreens);
            else
                screens = new List<XmlStateMachine_Screen>();
        }

        /// <summary>
        /// The new list holds the same screen objects as the source, so editing a screen through
        /// either object is seen by both.
        /// </summary>
        public XmlStateMachine_Screens(XmlStateMachine_Screens pCopy)
        {
            if (pCopy != null)
            {
                screens = new List<XmlStateMachine_Screen>(pCopy.Screens);
            }
            else
            {
                Init_StateMachine_Screens(null);
            }
        }
        #endregion

        #region toString
        
        public override string ToString()
        {
            return this.ToString(0);
        }

        /// <summary>
        /// Returns "" only when screens is null. Otherwise it writes a "Screens" header followed by
        /// each screen one tab level deeper.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string ret = "";
            if (screens != null)
            {
                ret += GTGlobal.StringManager.AddTab(tabLevel) + "Screens";
                foreach (XmlStateMachine_Screen s in screens)
                {
                    ret += s.ToString(tabLevel + 1);
                }
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// Passes the edit to the first screen whose Id equals pObject.ScreenId. With no match, or
        /// with a null pObject, it returns Ok and changes nothing.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(StateMachineObjectDefinition pObject)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pObject != null)
                {
                    if (screens != null)
                    {
                        for (int i = 0; i < screens.Count; i++)
                        {
                            if (screens[i].Id == pObject.ScreenId)
                            {
                                retCode = screens[i].SetEdited(pObject);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Indexes the screens in order and stops at the first one that does not return Ok,
        /// returning that code. Later screens stay unindexed.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitIndexes()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            
            try
            {
                if (screens != null)
                {
                    for (int i = 0; i < screens.Count; i++)
                    {
                        retCode = screens[i].InitIndexes();
                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Position of the first screen with the given Id. Returns -1 when screens is null or no
        /// screen matches.
        /// </summary>
        public int GetScreenIndex(int pId)
        {
            int retIndex = -1;

            if (screens != null) {
                retIndex = screens.FindIndex(delegate (XmlStateMachine_Screen temp) { return temp.Id == pId; });
            }

            return retIndex;
        }

        /// <summary>
        /// Returns null rather than throwing when the Id is not found.
        /// </summary>
        public XmlStateMachine_Screen GetScreen(int pId)
        {
            XmlStateMachine_Screen ret = null;

            int indexId = GetScreenIndex(pId);
            if (screens != null && indexId != -1)
            {
                ret = screens[indexId];
            }

            return ret;
        }
    }
    #endregion

}
