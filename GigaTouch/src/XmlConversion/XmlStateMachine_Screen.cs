using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Media.Imaging;

using GigaTouch;

namespace GigaTouch.XmlConversion
{
    /************************************************************************
     * public class XmlStateMachine_Screen
     * 
     * Rappresenta un elemento Screen della Concept, con tutto il suo contenuto
     * 
     ************************************************************************/
    public class XmlStateMachine_Screen
    {
        #region VARIABLES

        //Lista degli oggetti contenuti nello screen
        private List<Object> content;

        //Contenitori e sottoliste degli oggetti di interctaion contenuti in content
        private List<XmlStateMachine_Button> buttons;
        /// <summary>
        /// While true, the Buttons getter rebuilds its list from content on every read. Each
        /// recreate flag below plays the same role for its own list, and only callers reset them.
        /// </summary>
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

        private List<XmlStateMachine_SelectionKeyboard> selectionKeyboards;
        private bool recreateSelectionKeyboards = false;

        private List<XmlStateMachine_ParameterKeyboard> parameterKeyboards;
        private bool recreateParameterKeyboards = false;

        private List<XmlStateMachine_Container> containers;
        private bool recreateContainers = false;

        private List<XmlStateMachine_SubScreenSwitch> switches;
        private bool recreateSwitches = false;

        //Variabili che identificano la presenza di elementi particolari nella pagina
        private bool hasRssLabel = false;
        private bool hasBrand = false;
        private bool hasCategory = false;
        private bool hasBatteryPromo = false;
        private bool hasDateTime = false;

        //Variabile che mantiene lo stato delle modifiche effettuate sul singolo screen
        private Boolean edited = false;

        //Preview dello screen per l'editor (held as object: a field's type loads with the class,
        // and Mono has no WPF, so a BitmapSource field would stop every screen from loading)
        private object preview = null;
        /// <summary>
        /// Editor-only state, like preview. Neither is serialised, and the copy constructor copies
        /// neither.
        /// </summary>
        private bool previewIsNotAvailable = false;

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets and sets the id of the screen
        /// </summary>
        [XmlAttribute("Id")]
        public Int32 Id
        {
            get { return id; }
            set { id = value; }
        }
        /// <summary>
        /// Starts at -1, the same value the default constructor passes.
        /// </summary>
        private int id = -1;

        /// <summary>
        /// Gets or sets the background id to draw in the current screen
        /// </summary>
        [XmlAttribute("BackgroundId")]
        public Int32 BackgroundId
        {
            get { return backgroundId; }
            set { backgroundId = value; }
        }
        private int backgroundId = -1;

        /// <summary>
        /// Gets or sets if the screen is previewable or not by GT
        /// This is a string because special files named GTState.xml need a bool represented like a string
        /// </summary>
        [XmlAttribute("GTPreview")]
        [DefaultValue("false")]
        public string Previewable
        {
            // With DefaultValue, XmlSerializer leaves out GTPreview when the value is exactly
            // "false". The starting value comes from the field initialiser, not from the
            // attribute.
            get { return previewable; }
            set { previewable = value; }
        }
        /// <summary>
        /// ToString compares this case-insensitively against "true", so "True" and "TRUE" also
        /// count. It must not be null when ToString runs.
        /// </summary>
        private string previewable = "false";

        /// <summary>
        /// Gets or sets the descriptionId to show when the battery showing screen is called
        /// </summary>
        [XmlAttribute("GTDescriptionId")]
        [DefaultValue(-1)]
        public Int32 DescriptionId
        {
            // XmlSerializer leaves out GTDescriptionId when the value is -1. ToString prints it
            // only when it differs from -1.
            get { return descriptionId; }
            set { descriptionId = value; }
        }
        private int descriptionId = -1;

        /// <summary>
        /// Gets or sets the list of screen objects which the current screen is composed of
        /// </summary>
        [XmlElement("Button", typeof(XmlStateMachine_Button)),
        XmlElement("Label", typeof(XmlStateMachine_Label)),
        XmlElement("DateTime", typeof(XmlStateMachine_DateTime)),
        XmlElement("LabelChar", typeof(XmlStateMachine_LabelChar)),
        XmlElement("PictureBox", typeof(XmlStateMachine_PictureBox)),
        XmlElement("QRCodeBox", typeof(XmlStateMachine_QRCodeBox)),
        XmlElement("AnimationBox", typeof(XmlStateMachine_AnimationBox)),
        XmlElement("Slider", typeof(XmlStateMachine_Slider)),
        XmlElement("ProgressBar", typeof(XmlStateMachine_ProgressBar)),
        XmlElement("InputBox", typeof(XmlStateMachine_InputBox)),
        XmlElement("SelectionKeyboard", typeof(XmlStateMachine_SelectionKeyboard)),
        XmlElement("ParameterKeyboard", typeof(XmlStateMachine_ParameterKeyboard)),
        XmlElement("Container", typeof(XmlStateMachine_Container)),
        XmlElement("SubScreenSwitch", typeof(XmlStateMachine_SubScreenSwitch))]
        public List<Object> Content
        {
            get
            {
                return content;
            }
            // Replacing content leaves the typed caches holding objects from the old list. Set the
            // recreate flags before reading those caches again.
            set { content = value; }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti Button contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_Button> Buttons
        {
            get
            {
                // tmpList stays null when content is null. The cached list is then returned
                // unchanged, which is null on a first read.
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (buttons == null || recreateButtons)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti Button
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        // The type match is exact, so subclasses of XmlStateMachine_Button are
                        // left out. Controls inside SubScreenSwitch cases are not included either.
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_Button)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        // The list is built once and kept. Later changes to content are not seen
                        // until the field is null or RecreateButtons is true. The getter never
                        // clears that flag, so while it is true every read rebuilds the list.
                        buttons = (List<XmlStateMachine_Button>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_Button));
                    }
                }
                //Restituisco la lista
                return buttons;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti Label contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_Label> Labels
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (labels == null || recreateLabels)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti Label
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_Label)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        labels = (List<XmlStateMachine_Label>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_Label));
                    }
                }
                //Restituisco la lista
                return labels;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti DateTime contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_DateTime> DateTimes
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (datetimes == null || recreateDateTimes)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti DateTime
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_DateTime)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        datetimes = (List<XmlStateMachine_DateTime>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_DateTime));
                    }
                }
                //Restituisco la lista
                return datetimes;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti LabelChar contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_LabelChar> LabelChars
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (labelchars == null || recreateLabelChars)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti LabelChar
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_LabelChar)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        labelchars = (List<XmlStateMachine_LabelChar>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_LabelChar));
                    }
                }
                //Restituisco la lista
                return labelchars;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti PictureBox contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_PictureBox> PictureBoxes
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (pictureBoxes == null || recreatePictureBoxes)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti PictureBox
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_PictureBox)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        pictureBoxes = (List<XmlStateMachine_PictureBox>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_PictureBox));
                    }
                }
                //Restituisco la lista
                return pictureBoxes;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti QRCodeBox contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_QRCodeBox> QRCodeBoxes
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (qrCodeBoxes == null || recreateQRCodeBoxes)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti QRCodeBox
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_QRCodeBox)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        qrCodeBoxes = (List<XmlStateMachine_QRCodeBox>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_QRCodeBox));
                    }
                }
                //Restituisco la lista
                return qrCodeBoxes;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti AnimationBox contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_AnimationBox> AnimationBoxes
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (animationBoxes == null || recreateAnimationBoxes)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti AnimationBox
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_AnimationBox)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        animationBoxes = (List<XmlStateMachine_AnimationBox>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_AnimationBox));
                    }
                }
                //Restituisco la lista
                return animationBoxes;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti Slider contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_Slider> Sliders
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (sliders == null || recreateSliders)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti Slider
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_Slider)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        sliders = (List<XmlStateMachine_Slider>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_Slider));
                    }
                }
                //Restituisco la lista
                return sliders;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti ProgressBar contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_ProgressBar> ProgressBars
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (progressbars == null || recreateProgressBars)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti ProgressBar
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_ProgressBar)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        progressbars = (List<XmlStateMachine_ProgressBar>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_ProgressBar));
                    }
                }
                //Restituisco la lista
                return progressbars;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti InputBox contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_InputBox> InputBoxes
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (inputBoxes == null || recreateInputBoxes)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti InputBox
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_InputBox)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        inputBoxes = (List<XmlStateMachine_InputBox>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_InputBox));
                    }
                }
                //Restituisco la lista
                return inputBoxes;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti SelectionKeyboard contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_SelectionKeyboard> SelectionKeyboards
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (selectionKeyboards == null || recreateSelectionKeyboards)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti SelectionKeyboard
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_SelectionKeyboard)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        selectionKeyboards = (List<XmlStateMachine_SelectionKeyboard>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_SelectionKeyboard));
                    }
                }
                //Restituisco la lista
                return selectionKeyboards;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti ParameterKeyboard contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_ParameterKeyboard> ParameterKeyboards
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (parameterKeyboards == null || recreateParameterKeyboards)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti ParameterKeyboard
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_ParameterKeyboard)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        parameterKeyboards = (List<XmlStateMachine_ParameterKeyboard>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_ParameterKeyboard));
                    }
                }
                //Restituisco la lista
                return parameterKeyboards;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti Container contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_Container> Containers
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (containers == null || recreateContainers)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti Container
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_Container)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        containers = (List<XmlStateMachine_Container>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_Container));
                    }
                }
                //Restituisco la lista
                return containers;
            }
        }

        /// <summary>
        /// Restituisce la lista di tutti gli oggetti SubScreenSwitch contenuti
        /// </summary>
        [XmlIgnore]
        public List<XmlStateMachine_SubScreenSwitch> SubScreenSwitches
        {
            get
            {
                List<Object> tmpList = null;

                //Verifico se devo ricreare la lista degli oggetti
                if (switches == null || recreateSwitches)
                {
                    //Recupero la lista degli oggetti Content che contengono specificatamente oggetti SubScreenSwitch
                    //Ignoro il discorso dei subscreenswitch perchè mi interessano solo le variabili statiche, non quelle dinamiche
                    if (content != null)
                    {
                        // SetEdited searches this list when an edited object belongs to a switch
                        // case. Like the other typed lists, it exists only after a read.
                        tmpList = content.FindAll(delegate (object tmp) { return (tmp.GetType() == typeof(XmlStateMachine_SubScreenSwitch)); });
                    }

                    //Effettuo la conversione del sottoinsieme di oggetti recuperati
                    if (tmpList != null)
                    {
                        switches = (List<XmlStateMachine_SubScreenSwitch>)GigaTouchGlobal.ToNonAnonymousList<Object>(tmpList, typeof(XmlStateMachine_SubScreenSwitch));
                    }
                }
                //Restituisco la lista
                return switches;
            }
        }

        #region CONVENIENCE PROPERTIES

        /// <summary>
        /// Restituisce true se la pagina contiene almeno una label di RdA
        /// </summary>
        [XmlIgnore]
        public bool HasRssLabel
        {
            // The value is recomputed on every read; the field only keeps the last result. Labels,
            // Buttons and every case of each SubScreenSwitch are checked. PictureBoxes are not
            // looked at.
            get
            {
                //Reset della variabile
                hasRssLabel = false;

                //Verifico la presenza di Labels di RdA all'interno di elementi Label
                if (content != null)
                {
                    foreach (Object o in content)
                    {
                        if (o.GetType() == typeof(XmlStateMachine_Label))
                        {
                            if (((XmlStateMachine_Label)o).HasRssLabel)
                            {
                                hasRssLabel = true;
                                break;
                            }
                        }
                        else if (o.GetType() == typeof(XmlStateMachine_Button))
                        {
                            if (((XmlStateMachine_Button)o).HasRssLabel)
                            {
                                hasRssLabel = true;
                                break;
                            }
                        }
                        else if (o.GetType() == typeof(XmlStateMachine_SubScreenSwitch))
                        {
                            // Cases is enumerated without a null check, so every SubScreenSwitch
                            // in content must carry a list.
                            foreach (XmlStateMachine_SubScreenCase c in (((XmlStateMachine_SubScreenSwitch)o).Cases))
                            {
                                if (c.HasRssLabel)
                                {
                                    hasRssLabel = true;
                                    // This break leaves only the case loop. The outer loop keeps
                                    // scanning, but the result stays true.
                                    break;
                                }
                            }
                        }

                    }
                }

                return hasRssLabel;
            }
        }

        /// <summary>
        /// Restituisce true se la pagina contiene almeno un brand
        /// </summary>
        [XmlIgnore]
        public bool HasBrand
        {
            // Recomputed on every read. PictureBoxes, Buttons and switch cases are checked; Labels
            // are not looked at.
            get
            {
                //Reset della variabile
                hasBrand = false;

                //Verifico la presenza di PictureBox di brand all'interno di elementi Label e PictureBox
                if (content != null)
                {
                    foreach (Object o in content)
                    {
                        if (o.GetType() == typeof(XmlStateMachine_PictureBox))
                        {
                            if (((XmlStateMachine_PictureBox)o).HasBrand)
                            {
                                hasBrand = true;
                                break;
                            }
                        }
                        else if (o.GetType() == typeof(XmlStateMachine_Button))
                        {
                            if (((XmlStateMachine_Button)o).HasBrand)
                            {
                                hasBrand = true;
                                break;
                            }
                        }
                        else if (o.GetType() == typeof(XmlStateMachine_SubScreenSwitch))
                        {
                            foreach (XmlStateMachine_SubScreenCase c in (((XmlStateMachine_SubScreenSwitch)o).Cases))
                            {
                                if (c.HasBrand)
                                {
                                    hasBrand = true;
                                    break;
                                }
                            }
                        }

                    }
                }
                return hasBrand;
            }
        }

        /// <summary>
        /// Restituisce true se la pagina contiene almeno un'immagine di categoria
        /// </summary>
        [XmlIgnore]
        public bool HasCategory
        {
            // Recomputed on every read. Labels, PictureBoxes, Buttons and switch cases are
            // checked.
            get
            {
                //Reset della variabile
                hasCategory = false;

                //Verifico la presenza di PictureBox di brand all'interno di elementi Label e PictureBox
                if (content != null)
                {
                    foreach (Object o in content)
                    {
                        if (o.GetType() == typeof(XmlStateMachine_Label))
                        {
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
                        else if (o.GetType() == typeof(XmlStateMachine_SubScreenSwitch))
                        {
                            foreach (XmlStateMachine_SubScreenCase c in (((XmlStateMachine_SubScreenSwitch)o).Cases))
                            {
                                if (c.HasCategory)
                                {
                                    hasCategory = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                return hasCategory;
            }
        }

        /// <summary>
        /// Restituisce true se la pagina contiene almeno un'immagine di categoria
        /// </summary>
        public bool HasCategoryInPage(Int32 pPageId)
        {
            //Reset della variabile
            hasCategory = false;

            //Verifico la presenza di PictureBox di brand all'interno di elementi Label e PictureBox
            if (content != null)
            {
                // This shares the hasCategory field with HasCategory, so calling either replaces
                // the other's last result. pPageId is handed unchanged to each control and case.
                foreach (Object o in content)
                {
                    if (o.GetType() == typeof(XmlStateMachine_Label))
                    {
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
                    else if (o.GetType() == typeof(XmlStateMachine_SubScreenSwitch))
                    {
                        foreach (XmlStateMachine_SubScreenCase c in (((XmlStateMachine_SubScreenSwitch)o).Cases))
                        {
                            if (c.HasCategoryInPage(pPageId))
                            {
                                hasCategory = true;
                                break;
                            }
                        }
                    }
                }
            }
            return hasCategory;
        }

        /// <summary>
        /// Restituisce true se la pagina contiene almeno un'immagine di tipo batteria promo
        /// </summary>
        [XmlIgnore]
        public bool HasBatteryPromo
        {
            // Recomputed on every read. Labels, PictureBoxes, Buttons and switch cases are
            // checked.
            get
            {
                //Reset della variabile
                hasBatteryPromo = false;

                //Verifico la presenza di PictureBox di brand all'interno di elementi Label e PictureBox
                if (content != null)
                {
                    foreach (Object o in content)
                    {
                        if (o.GetType() == typeof(XmlStateMachine_Label))
                        {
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
                        else if (o.GetType() == typeof(XmlStateMachine_SubScreenSwitch))
                        {
                            foreach (XmlStateMachine_SubScreenCase c in (((XmlStateMachine_SubScreenSwitch)o).Cases))
                            {
                                if (c.HasBatteryPromo)
                                {
                                    hasBatteryPromo = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                return hasBatteryPromo;
            }
        }

        /// <summary>
        /// Restituisce true se la pagina contiene almeno un'immagine di tipo batteria promo
        /// </summary>
        public bool HasBatteryPromoInPage(Int32 pPageId)
        {
            //Reset della variabile
            hasBatteryPromo = false;

            //Verifico la presenza di PictureBox di brand all'interno di elementi Label e PictureBox
            if (content != null)
            {
                // This shares the hasBatteryPromo field with HasBatteryPromo, so calling either
                // replaces the other's last result. pPageId is handed unchanged to each control
                // and case.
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
                    else if (o.GetType() == typeof(XmlStateMachine_SubScreenSwitch))
                    {
                        foreach (XmlStateMachine_SubScreenCase c in (((XmlStateMachine_SubScreenSwitch)o).Cases))
                        {
                            if (c.HasBatteryPromoInPage(pPageId))
                            {
                                hasBatteryPromo = true;
                                break;
                            }
                        }
                    }
                }
            }
            return hasBatteryPromo;
        }

        /// <summary>
        /// Restituisce true se la pagina contiene almeno un'oggetto di tipo datetime
        /// </summary>
        [XmlIgnore]
        public bool HasDateTime
        {
            // Only top-level DateTime objects count, because DateTimes skips switch cases. Reading
            // it builds the cached DateTimes list if that list was still null.
            get
            {
                //Reset della variabile
                hasDateTime = false;

                //Verifico la presenza di oggetti datetime
                if (content != null && DateTimes != null && DateTimes.Count > 0)
                {
                    hasDateTime = true;
                }
                return hasDateTime;
            }
        }

        #endregion

        /// <summary>
        /// Variabili da utilizzare per il comportamento in stato di editing
        /// </summary>
        [XmlIgnore]
        public bool RecreateButtons
        {
            get
            {
                return recreateButtons;
            }
            set
            {
                recreateButtons = value;
            }
        }

        [XmlIgnore]
        public bool RecreateDateTimes
        {
            get
            {
                return recreateDateTimes;
            }
            set
            {
                recreateDateTimes = value;
            }
        }

        [XmlIgnore]
        public bool RecreateLabelChars
        {
            get
            {
                return recreateLabelChars;
            }
            set
            {
                recreateLabelChars = value;
            }
        }

        [XmlIgnore]
        public bool RecreateLabels
        {
            get
            {
                return recreateLabels;
            }
            set
            {
                recreateLabels = value;
            }
        }

        [XmlIgnore]
        public bool RecreatePictureBoxes
        {
            get
            {
                return recreatePictureBoxes;
            }
            set
            {
                recreatePictureBoxes = value;
            }
        }

        [XmlIgnore]
        public bool RecreateQRCodeBoxes
        {
            get
            {
                return recreateQRCodeBoxes;
            }
            set
            {
                recreateQRCodeBoxes = value;
            }
        }

        [XmlIgnore]
        public bool RecreateAnimationBoxes
        {
            get
            {
                return recreateAnimationBoxes;
            }
            set
            {
                recreateAnimationBoxes = value;
            }
        }

        [XmlIgnore]
        public bool RecreateSliders
        {
            get
            {
                return recreateSliders;
            }
            set
            {
                recreateSliders = value;
            }
        }

        [XmlIgnore]
        public bool RecreateProgressBars
        {
            get
            {
                return recreateProgressBars;
            }
            set
            {
                recreateProgressBars = value;
            }
        }

        [XmlIgnore]
        public bool RecreateInputBoxes
        {
            get
            {
                return recreateInputBoxes;
            }
            set
            {
                recreateInputBoxes = value;
            }
        }

        [XmlIgnore]
        public bool RecreateSelectionKeyboards
        {
            get
            {
                return recreateSelectionKeyboards;
            }
            set
            {
                recreateSelectionKeyboards = value;
            }
        }

        [XmlIgnore]
        public bool RecreateParameterKeyboards
        {
            get
            {
                return recreateParameterKeyboards;
            }
            set
            {
                recreateParameterKeyboards = value;
            }
        }

        [XmlIgnore]
        public bool RecreateContainers
        {
            get
            {
                return recreateContainers;
            }
            set
            {
                recreateContainers = value;
            }
        }

        [XmlIgnore]
        public bool RecreateSwitches
        {
            get
            {
                return recreateSwitches;
            }
            set
            {
                recreateSwitches = value;
            }
        }

        /// <summary>
        /// Variabile da utilizzare per il comportamento in stato di editing
        /// </summary>
        [XmlIgnore]
        public Boolean Edited
        {
            get
            {
                // SetEdited sets this to true; nothing in this class sets it back.
                return edited;
            }
            set { edited = value; }
        }

        /// <summary>
        /// Preview dello screen per l'editor
        /// </summary>
        [XmlIgnore]
        public BitmapSource Preview
        {
            get
            {
                return (BitmapSource)preview;
            }
            set { preview = value; }
        }
        [XmlIgnore]
        public bool PreviewIsNotAvailable
        {
            get
            {
                return previewIsNotAvailable;
            }
            set { previewIsNotAvailable = value; }
        }
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Default Constructor
        /// </summary>
        public XmlStateMachine_Screen()
        {
            // XmlSerializer needs this public parameterless constructor. The screen starts with an
            // empty content list and -1 / "false" for the attributes.
            Init_StateMachine_Screen(-1, -1, "false", -1, null);
        }

        /// <summary>
        /// Vuoto Constructor
        /// </summary>
        public XmlStateMachine_Screen(Int32 pId, Int32 pBackgroundId, String pPreviewable, Int32 pDescriptionId)
        {
            Init_StateMachine_Screen(pId, pBackgroundId, pPreviewable, pDescriptionId, null);
        }

        /// <summary>
        /// Full Constructor
        /// </summary>
        public XmlStateMachine_Screen(Int32 pId, Int32 pBackgroundId, String pPreviewable, Int32 pDescriptionId, List<Object> pContent)
        {
            // pContent is kept by reference, not copied. A null list is replaced by an empty one.
            Init_StateMachine_Screen(pId, pBackgroundId, pPreviewable, pDescriptionId, pContent);
        }

        /// <summary>
        /// Init of the class
        /// </summary>
        private void Init_StateMachine_Screen(Int32 pId, Int32 pBackgroundId, String pPreviewable, Int32 pDescriptionId, List<Object> pContent)
        {
            id = pId;
            backgroundId = pBackgroundId;
            previewable = pPreviewable;
            descriptionId = pDescriptionId;

            //Content element
            if (pContent != null)
            {
                //Sposto le sottocomponenti nelle proprietà
                content = pContent;
            }
            else
            {
                //Istanzio il content element se non è stato passato dal costruttore
                content = new List<Object>();
            }
        }

        /// <summary>
        /// Copy Constructor
        /// </summary>
        /// <param name="pCopy"></param>
        public XmlStateMachine_Screen(XmlStateMachine_Screen pCopy)
        {
            if (pCopy != null)
            {
                id = pCopy.Id;
                backgroundId = pCopy.BackgroundId;
                previewable = pCopy.Previewable;
                descriptionId = pCopy.DescriptionId;

                // The copy shares the source's content list and its controls, so changes through
                // either screen show in both. Typed caches, recreate flags, edited and preview
                // start fresh.
                content = pCopy.Content;
            }
            else
            {
                // A null source gives the same state as the default constructor.
                Init_StateMachine_Screen(-1, -1, "false", -1, null);
            }
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Restituisce il contenuto testuale dell'oggetto StateMachine_Screen
        /// </summary>
        public override string ToString()
        {
            return this.ToString(0);
        }

        /// <summary>
        /// Restituisce il contenuto testuale dell'oggetto StateMachine_Screen
        /// </summary>
        /// <param name="tabLevel"></param>
        /// <returns></returns>
        public string ToString(int tabLevel)
        {
            string ret = "";

            //Aggiungo le info sullo screen
            ret = Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "Screen: Id=" + id.ToString() + "\tBackgroundId=" + backgroundId +
                (previewable.ToUpperInvariant() == "true".ToUpperInvariant() ? " GT preview allowed" : "") +
                (descriptionId != -1 ? " DescriptionId=" + descriptionId.ToString() : "");

            //Aggiungo le info degli sottooggetti conenuti
            if (content != null && content.Count > 0)
            {
                // Direct screen-object subclasses are indented one level below the screen line.
                // Switches, keyboards and containers use their own parameterless ToString, with no
                // indent.
                foreach (Object o in content)
                    if (o.GetType().BaseType == typeof(XmlStateMachine_ScreenObject))
                        ret += Environment.NewLine + ((XmlStateMachine_ScreenObject)o).ToString(tabLevel + 1);
                    else
                        ret += Environment.NewLine + o.ToString();
            }

            //Aggiungo un ultimo Newline
            ret += Environment.NewLine;

            return ret;
        }

        /// <summary>
        /// Restituisce i controlli appartenenti al contenuto dello screen
        /// </summary>
        /// <returns></returns>
        public List<XmlStateMachine_ScreenObject> GetContent(Boolean pOnlyVisibleContent, Boolean pXPathBasedVisiblesAreTrue, ScreenVariables pVariables, XmlStateMachine_SelectionKeyboardTypes pSelectionKeyboards, XmlStateMachine_ParameterKeyboardTypes pParameterKeyboards, XmlStateMachine_ContainerTypes pContainers)
        {
            // Returns null when content is null. If an exception is caught midway, the partly
            // filled list comes back unsorted.
            List<XmlStateMachine_ScreenObject> ret = null;          //Lista di oggetti da restituire al termine
            List<XmlStateMachine_ScreenObject> contentObjs = null;  //Variabile di appoggio per il contenuto di Container e Keyboards
            object o = null;                                        //Variabile di appoggio per l'elemento da processare
            // caseFound is reset for each switch, so a match in one switch does not stop the
            // search in the next.
            bool caseFound = false;                                 //Variabile di appoggio per l'uscita dai cicli di ricerca del case della switch
            try
            {
                //Controllo che lo screen non sia molto vuoto
                if (content != null)
                {
                    ret = new List<XmlStateMachine_ScreenObject>();

                    //Compongo la lista del contenuto dello screen, aggiungendo gli oggetti visualizzabili
                    for (int i = 0; i < content.Count; i++)
                    {
                        o = content[i];

                        //Verifico se è un elemento contenibile, quindi Label, Button, ecc..
                        if (o.GetType().BaseType == typeof(XmlStateMachine_ScreenObject))
                        {

                            // A control is included in three cases: all content is wanted, or it
                            // is visible for pVariables, or it is XPath-visible and the caller
                            // asked to treat those as visible. The single & still calls
                            // IsXPathBasedVisible whenever the first two tests fail.
                            if ((!pOnlyVisibleContent) ||
                                ((XmlStateMachine_ScreenObject)o).IsVisible(pVariables) ||
                                (((XmlStateMachine_ScreenObject)o).IsXPathBasedVisible() & pXPathBasedVisiblesAreTrue))
                            {
                                //Aggiungo l'oggetto generico, verrà visto per specializzazioni quando arriverà all'interprete
                                ret.Add((XmlStateMachine_ScreenObject)o);
                            }
                        }
                        else
                        {
                            //Verifico se è uno switch
                            if (o.GetType() == typeof(XmlStateMachine_SubScreenSwitch))
                            {
                                //Verifico se sono nel caso switch e ho un contenuto dinamico
                                if (pVariables == null)
                                {
                                    //Siamo nel caso: switch con contenuto dinamico abilitato ---> aggiungo tutti i contenuti di tutti i case
                                    foreach (XmlStateMachine_SubScreenCase c in ((XmlStateMachine_SubScreenSwitch)o).Cases)
                                    {
                                        // With no variables, the content of every case is merged,
                                        // so all variants of the switch appear together.
                                        // ReadSwitch is left untouched on these items.
                                        if (c != null)
                                        {
                                            //Compongo il contenuto dei singoli case
                                            contentObjs = c.GetContent(pOnlyVisibleContent, pXPathBasedVisiblesAreTrue, pVariables, pSelectionKeyboards, pParameterKeyboards, pContainers);

                                            //Aggiungo i contenuti trovati alla lista del contenuto
                                            if (contentObjs != null)
                                                ret.AddRange(contentObjs);
                                        }
                                    }
                                }
                                else
                                {
                                    // Only the case whose ScreenCase equals the switch variable's
                                    // ActualValue is taken. caseFound ends the case search but not
                                    // the loop over variables. Each variable carrying the switch
                                    // name therefore adds its own matching case, and with no such
                                    // variable the switch adds nothing.
                                    caseFound = false;

                                    //Switch con solo contenuto statico abilitato
                                    foreach (ScreenVariable sv in pVariables)
                                    {
                                        if (sv.Name == ((XmlStateMachine_SubScreenSwitch)o).ScreenSwitch)
                                        {
                                            foreach (XmlStateMachine_SubScreenCase c in ((XmlStateMachine_SubScreenSwitch)o).Cases)
                                            {
                                                //Verifico se il case della subscreenswitch è quello che corrisponde al valore della variabile corrente
                                                if (c.ScreenCase == sv.ActualValue)
                                                {
                                                    //Valuto il contenuto del case e aggiungo gli elementi alla lista generale
                                                    contentObjs = c.GetContent(pOnlyVisibleContent, pXPathBasedVisiblesAreTrue, pVariables, pSelectionKeyboards, pParameterKeyboards, pContainers);
                                                    // c.GetContent must not return null here. A null
                                                    // list throws, and the catch returns what was
                                                    // gathered so far, unsorted.
                                                    foreach (XmlStateMachine_ScreenObject item in contentObjs)
                                                    {
                                                        // Tags each item with the switch name on the shared
                                                        // object itself. SetEdited relies on ReadSwitch to
                                                        // tell apart variants that share an id.
                                                        item.ReadSwitch = ((XmlStateMachine_SubScreenSwitch)o).ScreenSwitch;
                                                        ret.Add(item);
                                                    }
                                                    caseFound = true;
                                                    break;
                                                }
                                                //Se ho trovato il caso della switch corrente posso uscire dal for
                                                if (caseFound) break;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //Verifico se è una selectionkeyboard
                                if (o.GetType() == typeof(XmlStateMachine_SelectionKeyboard))
                                {
                                    //Verifico se la keyboard è visibile e aggiungo il suo contenuto
                                    if (((XmlStateMachine_SelectionKeyboard)o).IsVisible(pVariables) && pSelectionKeyboards != null)
                                    {
                                        // Selection keyboards, parameter keyboards and containers
                                        // are not screen objects themselves. Their controls come
                                        // from the shared type table, looked up by Layout. They
                                        // are added only when the item is visible for pVariables
                                        // and the table was passed.
                                        contentObjs = pSelectionKeyboards.
                                            GetContent(((XmlStateMachine_SelectionKeyboard)o).Layout,
                                                        pOnlyVisibleContent,
                                                        pXPathBasedVisiblesAreTrue,
                                                        false, //Permette di includere anche i SelectionButtons dichiarati come invisibili(false)
                                                        pVariables);
                                        if (contentObjs != null)
                                        {
                                            ret.AddRange(contentObjs);
                                        }
                                    }
                                }
                                else
                                {
                                    //Verifico se è una parameterkeyboard
                                    if (o.GetType() == typeof(XmlStateMachine_ParameterKeyboard))
                                    {
                                        //Aggiungo la tastiera solo se il contenuto della variabile non è null
                                        if (((XmlStateMachine_ParameterKeyboard)o).IsVisible(pVariables) && pParameterKeyboards != null)
                                        {
                                            // A null pParameterKeyboards drops the keyboard
                                            // entirely, whatever its visibility.
                                            contentObjs = pParameterKeyboards.
                                                GetContent(((XmlStateMachine_ParameterKeyboard)o).Layout,
                                                            pOnlyVisibleContent,
                                                            pXPathBasedVisiblesAreTrue,
                                                            false, //Permette di includere anche i SelectionButtons dichiarati come invisibili(false)
                                                            pVariables);
                                            if (contentObjs != null)
                                            {
                                                ret.AddRange(contentObjs);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //Verifico se è un container
                                        if (o.GetType() == typeof(XmlStateMachine_Container))
                                        {
                                            //Aggiungo il container solo se il contenuto della variabile non è null
                                            if (((XmlStateMachine_Container)o).IsVisible(pVariables) && pContainers != null)
                                            {
                                                // A null pContainers drops the container entirely,
                                                // whatever its visibility.
                                                contentObjs = pContainers.
                                                    GetContent(((XmlStateMachine_Container)o).Layout,
                                                        pOnlyVisibleContent,
                                                        pXPathBasedVisiblesAreTrue,
                                                        false, //Permette di includere anche i SelectionButtons dichiarati come invisibili(false)
                                                        pVariables);
                                                if (contentObjs != null)
                                                {
                                                    ret.AddRange(contentObjs);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //Riordino la lista in base al valore di Layer
                    if (ret != null)
                    {
                        // Lower Layer comes first. List.Sort is not stable, so controls with equal
                        // Layer may not keep their content order.
                        ret.Sort(delegate (XmlStateMachine_ScreenObject a, XmlStateMachine_ScreenObject b) { return a.Layer.CompareTo(b.Layer); });
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown. Callers see only null or a partial
                // list.
                GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Restituisce true se lo screen ha del contenuto (di tipo targetObjectType) al suo interno
        /// </summary>
        /// <returns></returns>
        public Boolean HasContent(Boolean pOnlyVisibleContent, Boolean pXPathBasedVisiblesAreTrue, ScreenVariables pVariables,
                                    XmlStateMachine_SelectionKeyboardTypes pSelectionKeyboards, XmlStateMachine_ParameterKeyboardTypes pParameterKeyboards,
                                    XmlStateMachine_ContainerTypes pContainers, GigaTouchGlobal.PreviewableScreenObject pTargetType)
        {
            // Returns false when content is null or an exception is caught. SubScreenSwitch cases
            // are not searched, so controls that exist only inside a case never count.
            Boolean ret = false;                                    //Valore di ritorno
            object o = null;                                        //Variabile di appoggio per l'elemento da processare
            try
            {
                //Controllo che lo screen non sia molto vuoto
                if (content != null)
                {
                    //Run nel Content dello screen, per verificare la presenza dello specifico targetType
                    for (int i = 0; i < content.Count; i++)
                    {
                        o = content[i];

                        //Verifico se è un elemento contenibile, quindi Label, Button, ecc..
                        if (o.GetType().BaseType == typeof(XmlStateMachine_ScreenObject))
                        {
                            // This is the visibility rule of GetContent written in negated form. A
                            // control is skipped only when visibility is required, the control is
                            // not visible, and XPath visibility does not count. A match also needs
                            // ObjectType equal to pTargetType.
                            if (!(pOnlyVisibleContent && !((XmlStateMachine_ScreenObject)o).IsVisible(pVariables) && !(((XmlStateMachine_ScreenObject)o).IsXPathBasedVisible() & pXPathBasedVisiblesAreTrue)) &&
                                ((XmlStateMachine_ScreenObject)o).ObjectType == pTargetType)
                            {
                                ret = true;
                                break;
                            }
                        }
                        else
                        {
                            //Verifico se è una selectionkeyboard
                            if (o.GetType() == typeof(XmlStateMachine_SelectionKeyboard))
                            {
                                //Verifico se la keyboard è visibile e aggiungo il suo contenuto
                                if (((XmlStateMachine_SelectionKeyboard)o).IsVisible(pVariables) && pSelectionKeyboards != null &&
                                    (pTargetType == GigaTouchGlobal.PreviewableScreenObject.SelectionKeyboard ||
                                        pTargetType == GigaTouchGlobal.PreviewableScreenObject.SelectionButton))
                                {
                                    // A visible selection keyboard counts for both the
                                    // SelectionKeyboard and SelectionButton targets without
                                    // looking into its layout. True therefore does not show that
                                    // any button is present.
                                    ret = true;
                                    break;
                                }
                            }
                            else
                            {
                                //Verifico se è una parameterkeyboard
                                if (o.GetType() == typeof(XmlStateMachine_ParameterKeyboard))
                                {
                                    //Verifico se la keyboard è visibile e aggiungo il suo contenuto
                                    if (((XmlStateMachine_ParameterKeyboard)o).IsVisible(pVariables) && pParameterKeyboards != null && pTargetType == GigaTouchGlobal.PreviewableScreenObject.ParameterKeyboard)
                                    {
                                        // The keyboard itself is the match. Its layout content is
                                        // not inspected.
                                        ret = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    //Verifico se è un container
                                    if (o.GetType() == typeof(XmlStateMachine_Container))
                                    {
                                        //Aggiungo il container solo se il contenuto della variabile non è null
                                        if (((XmlStateMachine_Container)o).IsVisible(pVariables) && pContainers != null && pTargetType == GigaTouchGlobal.PreviewableScreenObject.Container)
                                        {
                                            // Only the Container target matches a container.
                                            // Controls held inside it are not checked against
                                            // pTargetType.
                                            ret = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Setta lo stato del contenuto grafico dello screen a edited.
        /// Verifica se lo oggetto specificato è contenuto in Buttons, Container loro contenuti (solo per singolo livello di ricorsione) e Labels
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(StateMachineObjectDefinition pObject)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            Boolean written = false;

            try
            {
                //Setto a true lo stato degli oggetti editati
                edited = true;

                //Se non è un oggetto contenuto in un altro.
                if (pObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.Undefined)
                {
                    // A null pObject throws here. The catch then returns the code from
                    // WriteException instead of Ok.
                    switch (pObject.Type)
                    {
                        case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                            // The search runs over the cached animationBoxes field, not the
                            // AnimationBoxes property. Nothing is written unless an earlier read
                            // built the typed list. The same holds for every case in this switch.
                            for (int indexA = 0; animationBoxes != null && indexA < animationBoxes.Count; indexA++)
                            {
                                if (animationBoxes[indexA].Id == pObject.Id)
                                {
                                    // A null ItemSwitch takes the first control with this id.
                                    // Otherwise ReadSwitch and ReadCase must also match, which
                                    // separates controls that share an id across switch cases.
                                    // Only the first match is written back.
                                    if (pObject.ItemSwitch == null || (pObject.ItemSwitch == animationBoxes[indexA].ReadSwitch && pObject.ItemCase == animationBoxes[indexA].ReadCase))
                                    {
                                        // Puts the cached list entry back into its own slot of
                                        // content. ParentContainerContentIndex must still match
                                        // the current content order, so InitIndexes has to run
                                        // after any insert, removal or reorder. Otherwise this
                                        // write lands on a different control's slot.
                                        content[animationBoxes[indexA].ParentContainerContentIndex] = animationBoxes[indexA];
                                        written = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.Button:
                            for (int index = 0; buttons != null && index < buttons.Count; index++)
                            {
                                if (buttons[index].Id == pObject.Id)
                                {
                                    if (pObject.ItemSwitch == null || (pObject.ItemSwitch == buttons[index].ReadSwitch && pObject.ItemCase == buttons[index].ReadCase))
                                    {
                                        content[buttons[index].ParentContainerContentIndex] = buttons[index];
                                        written = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.InputBox:
                            for (int indexI = 0; inputBoxes != null && indexI < inputBoxes.Count; indexI++)
                            {
                                if (inputBoxes[indexI].Id == pObject.Id)
                                {
                                    if (pObject.ItemSwitch == null || (pObject.ItemSwitch == inputBoxes[indexI].ReadSwitch && pObject.ItemCase == inputBoxes[indexI].ReadCase))
                                    {
                                        content[inputBoxes[indexI].ParentContainerContentIndex] = inputBoxes[indexI];
                                        written = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.Label:
                            for (int indexL = 0; labels != null && indexL < labels.Count; indexL++)
                            {
                                if (labels[indexL].Id == pObject.Id)
                                {
                                    if (pObject.ItemSwitch == null || (pObject.ItemSwitch == labels[indexL].ReadSwitch && pObject.ItemCase == labels[indexL].ReadCase))
                                    {
                                        content[labels[indexL].ParentContainerContentIndex] = labels[indexL];
                                        written = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                            for (int indexDT = 0; datetimes != null && indexDT < datetimes.Count; indexDT++)
                            {
                                if (datetimes[indexDT].Id == pObject.Id)
                                {
                                    if (pObject.ItemSwitch == null || (pObject.ItemSwitch == datetimes[indexDT].ReadSwitch && pObject.ItemCase == datetimes[indexDT].ReadCase))
                                    {
                                        content[datetimes[indexDT].ParentContainerContentIndex] = datetimes[indexDT];
                                        written = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
                            for (int indexLC = 0; labelchars != null && indexLC < labelchars.Count; indexLC++)
                            {
                                if (labelchars[indexLC].Id == pObject.Id)
                                {
                                    if (pObject.ItemSwitch == null || (pObject.ItemSwitch == labelchars[indexLC].ReadSwitch && pObject.ItemCase == labelchars[indexLC].ReadCase))
                                    {
                                        content[labelchars[indexLC].ParentContainerContentIndex] = labelchars[indexLC];
                                        written = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                            for (int indexP = 0; pictureBoxes != null && indexP < pictureBoxes.Count; indexP++)
                            {
                                if (pictureBoxes[indexP].Id == pObject.Id)
                                {
                                    if (pObject.ItemSwitch == null || (pObject.ItemSwitch == pictureBoxes[indexP].ReadSwitch && pObject.ItemCase == pictureBoxes[indexP].ReadCase))
                                    {
                                        content[pictureBoxes[indexP].ParentContainerContentIndex] = pictureBoxes[indexP];
                                        written = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
                            for (int indexQ = 0; qrCodeBoxes != null && indexQ < qrCodeBoxes.Count; indexQ++)
                            {
                                if (qrCodeBoxes[indexQ].Id == pObject.Id)
                                {
                                    if (pObject.ItemSwitch == null || (pObject.ItemSwitch == qrCodeBoxes[indexQ].ReadSwitch && pObject.ItemCase == qrCodeBoxes[indexQ].ReadCase))
                                    {
                                        content[qrCodeBoxes[indexQ].ParentContainerContentIndex] = qrCodeBoxes[indexQ];
                                        written = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                            for (int indexP = 0; progressbars != null && indexP < progressbars.Count; indexP++)
                            {
                                if (progressbars[indexP].Id == pObject.Id)
                                {
                                    if (pObject.ItemSwitch == null || (pObject.ItemSwitch == progressbars[indexP].ReadSwitch && pObject.ItemCase == progressbars[indexP].ReadCase))
                                    {
                                        content[progressbars[indexP].ParentContainerContentIndex] = progressbars[indexP];
                                        written = true;
                                        break;
                                    }
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.Slider:
                            for (int indexS = 0; sliders != null && indexS < sliders.Count; indexS++)
                            {
                                if (sliders[indexS].Id == pObject.Id)
                                {
                                    if (pObject.ItemSwitch == null || (pObject.ItemSwitch == sliders[indexS].ReadSwitch && pObject.ItemCase == sliders[indexS].ReadCase))
                                    {
                                        content[sliders[indexS].ParentContainerContentIndex] = sliders[indexS];
                                        written = true;
                                        break;
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    //Se contenuto in un container di qualche tipo, controllo e lo mando al file di stato della pagina
                    switch (pObject.ContainerType)
                    {
                        case GigaTouchGlobal.PreviewableScreenObject.Button:
                            for (int indexB = 0; buttons != null && indexB < buttons.Count; indexB++)
                            {
                                if (buttons[indexB].Id == pObject.ContainerId)
                                {
                                    ((XmlStateMachine_Button)content[buttons[indexB].ParentContainerContentIndex]).SetEdited(pObject);
                                    // After this, the slot holds the cached instance, so later
                                    // lookups through content and through buttons agree.
                                    content[buttons[indexB].ParentContainerContentIndex] = buttons[indexB];
                                    written = true;
                                    break;
                                }
                            }
                            break;
                    }
                }

                //Controllo anche le SubScreenSwitches
                if (!written)
                {
                    // This is the fallback for objects that live in a SubScreenSwitch case. Only
                    // the first switch with that name is searched, and inside it only the first
                    // case with that ItemCase. If nothing matches, ret stays Ok.
                    if (pObject.ItemSwitch != null && switches != null)
                    {
                        for (int i = 0; i < switches.Count; i++)
                        {
                            if (switches[i].ScreenSwitch == pObject.ItemSwitch)
                            {
                                for (int j = 0; j < switches[i].Cases.Count; j++)
                                {
                                    if (switches[i].Cases[j].ScreenCase == pObject.ItemCase)
                                    {
                                        // The case's own return code becomes the result of this
                                        // method.
                                        ret = switches[i].Cases[j].SetEdited(pObject);
                                        break;
                                    }
                                }
                                // Stops after the first switch whose name matches, even if none of
                                // its cases matched.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }
            // Ok also when no object matched. Only an exception or a case's own SetEdited result
            // changes it.
            return ret;
        }


        /// <summary>
        /// Consente di correggere gli indici della posizione degli oggetti
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes InitIndexes()
             {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // There is one running position per typed list. Each counter advances only when
            // content holds a control of that type. For example, content [Label, Button, Label]
            // sets Labels[0] to 0, Buttons[0] to 1 and Labels[1] to 2.
            int anb = 0;    //AnimationBox
            int bi = 0;     //Button
            int dt = 0;     //DateTime
            int ib = 0;     //InputBox
            int lb = 0;     //Label
            int lc = 0;     //LabelChar
            int pb = 0;     //ProgressBar
            int pic = 0;    //Picturebox
            int qc = 0;     //QRCodebox
            
            int sl = 0;     //Slider
           
            try
            {
                if (content != null)
                {
                    //Scorro il contenuto per determianre il tipo di ogni oggetto presente nella pagina
                    for (int i = 0; i < content.Count; i++)
                    {
                        // BaseType must be exactly XmlStateMachine_ScreenObject, so a class
                        // derived through an intermediate class is not indexed. GetContent,
                        // HasContent and ToString use the same test.
                        if (content[i].GetType().BaseType == typeof(XmlStateMachine_ScreenObject))
                        {
                            ((XmlStateMachine_ScreenObject)(content[i])).ParentContainerContentIndex = i;
                            // Matching is on the class name as a string. If one of these classes
                            // is renamed, it drops silently to default, where only the content
                            // object gets its index.
                            switch (content[i].GetType().Name)
                            {
                                case "XmlStateMachine_AnimationBox":
                                    // The nth AnimationBox met in content is assumed to be
                                    // AnimationBoxes[anb]. FindAll keeps content order, so this
                                    // holds only while the cached list was built from the current
                                    // content. A stale or shorter list gives wrong indexes or
                                    // throws ArgumentOutOfRangeException, and the catch turns that
                                    // into the returned code.
                                    AnimationBoxes[anb].ParentContainerContentIndex = i;
                                    anb++;
                                    break;
                                case "XmlStateMachine_Button":
                                    Buttons[bi].ParentContainerContentIndex = i;
                                    // A button indexes its own nested content; its failure is
                                    // returned at once.
                                    ret = Buttons[bi].InitIndexes();
                                    if (ret != GigaTouchGlobal.RetCodes.Ok)
                                        return ret;
                                    bi++;
                                    break;
                                case "XmlStateMachine_PictureBox":
                                    PictureBoxes[pic].ParentContainerContentIndex = i;
                                    pic++;
                                    break;
                                case "XmlStateMachine_QRCodeBox":
                                    QRCodeBoxes[qc].ParentContainerContentIndex = i;
                                    qc++;
                                    break;
                                case "XmlStateMachine_Label":
                                    Labels[lb].ParentContainerContentIndex = i;
                                    lb++;
                                    break;
                                case "XmlStateMachine_DateTime":
                                    DateTimes[dt].ParentContainerContentIndex = i;
                                    dt++;
                                    break;
                                case "XmlStateMachine_LabelChar":
                                    LabelChars[lc].ParentContainerContentIndex = i;
                                    lc++;
                                    break;
                                case "XmlStateMachine_Slider":
                                    Sliders[sl].ParentContainerContentIndex = i;
                                    sl++;
                                    break;
                                case "XmlStateMachine_ProgressBar":
                                    ProgressBars[pb].ParentContainerContentIndex = i;
                                    pb++;
                                    break;
                                case "XmlStateMachine_InputBox":
                                    InputBoxes[ib].ParentContainerContentIndex = i;
                                    ib++;
                                    break;
                                default:
                                    break;
                            }
                        }
                        //Verifico prima se siamo di fronte a una subscreenswitch, e quindi richiamo il fixing sul suo contenuto
                        else if (content[i].GetType() == typeof(XmlStateMachine_SubScreenSwitch))
                        {
                            // A switch indexes the content of its cases by itself; this screen's
                            // counters are not advanced for those controls.
                            ret = ((XmlStateMachine_SubScreenSwitch)(content[i])).InitIndexes();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }
            // Ok unless a nested InitIndexes returned something else or an exception was caught.
            return ret;
        }



        #endregion
    }
}
