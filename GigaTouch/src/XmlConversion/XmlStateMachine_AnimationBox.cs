using System;
using System.ComponentModel;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Rapresenta un immagine o un'animazione.
    /// </summary>
    public class XmlStateMachine_AnimationBox : XmlStateMachine_ScreenObject
    {
        #region Attributi

        /// <summary>
        /// Id dell'animazione da visualizzare. 0 nessuna animazione.
        /// </summary>
        private int animationId = -1;
        /// <summary>
        /// Id dell'animazione da visualizzare. 0 nessuna animazione.
        /// </summary>
        private int gtAnimationId = -1;

        /// <summary>
        /// Stato di play . Stop, Play, Pause
        /// </summary>
        private string playStatus = "Stop";

        /// <summary>
        /// Modalita' di execuzione dell'animazione. Once, Repeat
        /// </summary>
        private string playMode = "Once";

        /// <summary>
        /// Tempo in centesimi di secondi che la durata della durata dell'animazione verra' ridotta o 
        /// portata a 0
        /// </summary>
        private int stretchVideoInCSeconds = 0;

        /// <summary>
        /// Numero di secondi di attesa prima di mostrare l'animazione. Per esibre l'animazione nulla 
        /// da subito.
        /// </summary>
        private int delaySec = 0;

        /// <summary>
        /// Evento legato al play
        /// </summary>
        private string startEvent = "";

        /// <summary>
        /// Evento legato allo stop
        /// </summary>
        private string stopEvent = "";

        /// <summary>
        /// Evento legato al pausa
        /// </summary>
        private string pauseEvent = "";

        /// <summary>
        /// Evento legato al set frame
        /// </summary>
        private string setFrameEvent = "";

        /// <summary>
        /// Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.
        /// </summary>
        private string enabled = "true";

        /// <summary>
        /// Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.
        /// </summary>
        private string gtEnabled = "";

        /// <summary>
        /// Colore sfondo in ARGB
        /// </summary>
        private string backcolorString = "#FFFFFF00";

        /// <summary>
        /// Colore sfondo convertito in numero
        /// </summary>
        private long backcolor;

        /// <summary>
        /// Modalita' di esposizione dell'animazione: Stretch, Clip, None
        /// </summary>
        private string displayMode = "Stretch";

        #endregion



        #region Proprieta'

        /// <summary>
        /// Id dell'animazione da visualizzare. 0 nessuna animazione.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Id")]
        public new int Id
        {
            // Id, PosX, PosY, SizeX, SizeY, Page, Layer, ReadSwitch and ReadCase are redeclared
            // with new only to carry this class's XML attribute names. Every value is stored in
            // the base object, so reading through a base-typed reference gives the same number.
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
        /// Id dell'animazione da visualizzare. 0 nessuna animazione.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("AnimationId")]
        [DefaultValue(-1)]
        public int AnimationId
        {
            get
            {
                // The effective id rule is that GTAnimationId wins whenever it is not -1, and
                // otherwise AnimationId is used. For example, AnimationId=12 with GTAnimationId=-1
                // gives 12, while GTAnimationId=40 gives 40 whatever AnimationId holds.
                if (gtAnimationId == -1)
                {
                    return animationId;
                }
                else
                {
                    return gtAnimationId;
                }
            }
            set
            {
                // The setter stores only animationId. Once GTAnimationId holds anything other than
                // -1, assigning AnimationId does not change what the getter returns.
                animationId = value;
            }
        }

        /// <summary>
        /// Id dell'animazione da visualizzare. 0 nessuna animazione.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("GTAnimationId")]
        [DefaultValue(-1)]
        public int GTAnimationId
        {
            get
            {
                // This uses the same resolution as AnimationId, so both getters always return the
                // same number. XmlSerializer reads these getters when writing, so the AnimationId
                // and GTAnimationId attributes carry the same effective value, and both are left
                // out when it is -1 because of DefaultValue(-1).
                if (gtAnimationId == -1)
                {
                    return animationId;
                }
                else
                {
                    return gtAnimationId;
                }
            }
            set
            {
                // -1 is the "not set" marker. Writing -1 here hands control back to AnimationId.
                gtAnimationId = value;
            }
        }

        /// <summary>
        /// Stato di play . Stop, Play, Pause
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("PlayStatus")]
        [DefaultValue("Stop")]
        public string PlayStatus
        {
            get
            {
                return playStatus;
            }
            set { playStatus = value; }
        }

        /// <summary>
        /// Modalita' di execuzione dell'animazione. Once, Repeat
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("PlayMode")]
        [DefaultValue("Once")]
        public string PlayMode
        {
            get
            {
                return playMode;
            }
            set { playMode = value; }
        }

        /// <summary>
        /// Tempo in centesimi di secondi che la durata della durata dell'animazione verra' ridotta o 
        /// portata a 0
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("StretchVideoInCSeconds")]
        [DefaultValue(0)]
        public int StretchVideoInCSeconds
        {
            get
            {
                // The value is in hundredths of a second, so 150 means 1.5 s and 0 leaves the
                // duration untouched by this setting.
                return stretchVideoInCSeconds;
            }
            set
            {
                stretchVideoInCSeconds = value;
            }
        }

        /// <summary>
        /// Numero di secondi di attesa prima di mostrare l'animazione.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("DelaySec")]
        [DefaultValue(0)]
        public int DelaySec
        {
            get
            {
                // The value is whole seconds only, with no finer unit. The default of 0 means no
                // wait.
                return delaySec;
            }
            set { delaySec = value; }
        }

        /// <summary>
        /// Evento legato al play
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("StartEvent")]
        [DefaultValue("")]
        public string StartEvent
        {
            get
            {
                return startEvent;
            }
            set
            {
                startEvent = value;
            }
        }

        /// <summary>
        /// Evento legato allo stop
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("StopEvent")]
        [DefaultValue("")]
        public string StopEvent
        {
            get
            {
                return stopEvent;
            }
            set
            {
                stopEvent = value;
            }
        }

        /// <summary>
        /// Evento legato al pausa
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("PauseEvent")]
        [DefaultValue("")]
        public string PauseEvent
        {
            get
            {
                return pauseEvent;
            }
            set { pauseEvent = value; }
        }

        /// <summary>
        /// Evento legato al set frame
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("SetFrameEvent")]
        [DefaultValue("")]
        public string SetFrameEvent
        {
            get
            {
                return setFrameEvent;
            }
            set { setFrameEvent = value; }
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
                // text into Visible_Base, so these are two different base members.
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
                // case-insensitive against "true", so "True" and "TRUE" read as true and any other
                // text, such as "1" or "yes", reads as false.
                if (gtEnabled != "")
                {
                    return (gtEnabled.ToUpper() == "true".ToUpper());
                }
                else
                {
                    return (enabled.ToUpper() == "true".ToUpper());
                }
            }
            set
            {
                // Only the enabled string is written, as lowercase "true" or "false". While
                // GTEnabled is non-empty, this setter has no effect on what the getter returns.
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
                // backcolor is derived here and nowhere else in this class, so the string must be
                // assigned through this property and not the field to keep the two in step. The
                // field initializer alone never fills backcolor. Every constructor assigns
                // BackcolorString, including the parameterless one that XmlSerializer uses before
                // it applies the attributes.
                backcolorString = value;
                backcolor = GigaTouch.GTGlobal.ConversionManager.StringToExadecimal(backcolorString);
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
        /// Realizzato ad hoc per alcune pagine promozionali.
        /// Modalita' di esposizione dell'animazione: Stretch, Clip, None
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("DisplayMode")]
        [DefaultValue("Stretch")]
        public string DisplayMode
        {
            get
            {
                return displayMode;
            }
            set { displayMode = value; }
        }

        #region Metodi "pazzi" per gestire letture di oggetti che hanno categoria gerarchici

        /// <summary>
        /// Metodo di "pazzia" che permette di capire se questo oggetto ha una stringa categoria nel campo Textid o negli altri campi
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public new bool HasCategory
        {
            get
            {
                // This reports only the base-class answer. Unlike the label, an animation box
                // inspects no string of its own for a category marker.
                return base.HasCategory;
            }
        }
        /// <summary>
        /// Metodo di "pazzia" che permette di capire se questo oggetto ha una stringa categoria nel campo Textid o negli altri campi
        /// </summary>
        public bool HasCategoryInPage(int pPageId)
        {
            // The result is true only when the box is on the given page and HasCategory is true. A
            // page mismatch short-circuits before HasCategory is read.
            return (Page == pPageId && HasCategory);
        }

        #endregion

        #region Metodi "pazzi" per gestire letture di oggetti che hanno promo gerarchici

        /// <summary>
        /// Metodo di "pazzia" che permette di capire se questo oggetto ha una stringa promo nel campo Textid o negli altri campi
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public new bool HasBatteryPromo
        {
            get
            {
                return base.HasBatteryPromo;
            }
        }
        /// <summary>
        /// Metodo di "pazzia" che permette di capire se questo oggetto ha una stringa promo nel campo Textid o negli altri campi
        /// </summary>
        public bool HasBatteryPromoInPage(int pPageId)
        {
            // This applies the same page filter as HasCategoryInPage, but to the promo flag from
            // the base.
            return (Page == pPageId && HasBatteryPromo);
        }

        #endregion

        #endregion



        #region Costruttori

        /// <summary>
        /// Costruttore vuoto
        /// </summary>
        public XmlStateMachine_AnimationBox()
        {
            // These defaults must stay equal to the DefaultValue attributes above. XmlSerializer
            // skips an attribute that equals its default when writing and leaves an absent one at
            // the constructor value when reading, so a mismatch would change values across a save
            // and load. Id, position and the 30x30 size have no DefaultValue and are always
            // written.
            Init_StateMachine_AnimationBox(-1, 0, 0, 30, 30, -1, "Stop", "Once", 0, 0, "", "", "", "Stretch", "", "", true, 0, "#FFFFFF00", 0, "", -1);
        }

        /// <summary>
        /// Costruttore parametrico
        /// </summary>
        /// <param name="pId">Id dell'animazione da visualizzare. 0 nessuna animazione.</param>
        /// <param name="pPosX">Posizione in px a sinistra</param>
        /// <param name="pPosY">Posizione in px dall'alto</param>
        /// <param name="pSizeX">Dimensione in px orizzontale</param>
        /// <param name="pSizeY">Dimensione in px verticale</param>
        public XmlStateMachine_AnimationBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY)
        {
            Init_StateMachine_AnimationBox(pId, pPosX, pPosY, pSizeX, pSizeY, -1, "Stop", "Once", 0, 0, "", "", "", "Stretch", "", "", true, 0, "#FFFFFF00", 0, "", -1);
        }

        /// <summary>
        /// Costruttore parametrico
        /// </summary>
        /// <param name="pId">Id dell'animazione da visualizzare. 0 nessuna animazione.</param>
        /// <param name="pPosX">Posizione in px a sinistra</param>
        /// <param name="pPosY">Posizione in px dall'alto</param>
        /// <param name="pSizeX">Dimensione in px orizzontale</param>
        /// <param name="pSizeY">Dimensione in px verticale</param>
        /// <param name="pAnimationId">Id dell'animazione da visualizzare. 0 nessuna animazione.</param>
        /// <param name="pPlayStatus">Stato di play . Stop, Play, Pause</param>
        /// <param name="pPlayMode">Modalita' di execuzione dell'animazione. Once, Repeat</param>
        /// <param name="pStretchVideoInCSeconds">Tempo in centesimi di secondi che la durata della durata dell'animazione verra' ridotta o portata a 0</param>
        /// <param name="pDelaySec">Numero di secondi di attesa prima di mostrare l'animazione. Per esibre l'animazione nulla da subito.</param>
        /// <param name="pStartEvent">Evento legato al play</param>
        /// <param name="pStopEvent">Evento legato allo stop</param>
        /// <param name="pPauseEvent">Evento legato al pausa</param>
        /// <param name="pDisplayMode">Realizzato ad hoc per alcune pagine promozionali. Modalita' di esposizione dell'animazione: Stretch, Clip, None</param>
        /// <param name="pSetFrameEvent">Evento legato al set frame</param>
        /// <param name="pVisible">Visibilita' che pilota lo stato di visibilita degli eventuali oggetti figli</param>
        /// <param name="pEnabled">Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.</param>
        /// <param name="pPage">Pagina di appartenenza</param>
        /// <param name="pBackcolorString">Colore sfondo in formato stringa html</param>
        /// <param name="pLayer">Layer di disegno. 0 il piu' in basso.</param>
        public XmlStateMachine_AnimationBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, int pAnimationId, string pPlayStatus, string pPlayMode, int pStretchVideoInCSeconds, int pDelaySec, string pStartEvent, string pStopEvent, string pPauseEvent, string pDisplayMode, string pSetFrameEvent, string pVisible, bool pEnabled, int pPage, string pBackcolorString, int pLayer)
        {
            // pDisplayMode comes before pSetFrameEvent, which is the reverse of the field order,
            // and both are strings, so swapped arguments still compile. pVisible is the raw
            // visibility text and pEnabled the parsed flag. This overload leaves Switch empty and
            // Case at -1.
            Init_StateMachine_AnimationBox(pId, pPosX, pPosY, pSizeX, pSizeY, pAnimationId, pPlayStatus, pPlayMode, pStretchVideoInCSeconds, pDelaySec, pStartEvent, pStopEvent, pPauseEvent, pDisplayMode, pSetFrameEvent, pVisible, pEnabled, pPage, pBackcolorString, pLayer, "", -1);
        }

        /// <summary>
        /// Costruttore parametrico
        /// </summary>
        /// <param name="pId">Id dell'animazione da visualizzare. 0 nessuna animazione.</param>
        /// <param name="pPosX">Posizione in px a sinistra</param>
        /// <param name="pPosY">Posizione in px dall'alto</param>
        /// <param name="pSizeX">Dimensione in px orizzontale</param>
        /// <param name="pSizeY">Dimensione in px verticale</param>
        /// <param name="pAnimationId">Id dell'animazione da visualizzare. 0 nessuna animazione.</param>
        /// <param name="pPlayStatus">Stato di play . Stop, Play, Pause</param>
        /// <param name="pPlayMode">Modalita' di execuzione dell'animazione. Once, Repeat</param>
        /// <param name="pStretchVideoInCSeconds">Tempo in centesimi di secondi che la durata della durata dell'animazione verra' ridotta o portata a 0</param>
        /// <param name="pDelaySec">Numero di secondi di attesa prima di mostrare l'animazione. Per esibre l'animazione nulla da subito.</param>
        /// <param name="pStartEvent">Evento legato al play</param>
        /// <param name="pStopEvent">Evento legato allo stop</param>
        /// <param name="pPauseEvent">Evento legato al pausa</param>
        /// <param name="pDisplayMode">Realizzato ad hoc per alcune pagine promozionali. Modalita' di esposizione dell'animazione: Stretch, Clip, None</param>
        /// <param name="pSetFrameEvent">Evento legato al set frame</param>
        /// <param name="pVisible">Visibilita' che pilota lo stato di visibilita degli eventuali oggetti figli</param>
        /// <param name="pEnabled">Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.</param>
        /// <param name="pPage">Pagina di appartenenza</param>
        /// <param name="pBackcolorString">Colore sfondo in formato stringa html</param>
        /// <param name="pLayer">Layer di disegno. 0 il piu' in basso.</param>
        /// <param name="pSwitch">Lettura switch</param>
        /// <param name="pCase">Lettura case</param>
        public XmlStateMachine_AnimationBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, int pAnimationId, string pPlayStatus, string pPlayMode, int pStretchVideoInCSeconds, int pDelaySec, string pStartEvent, string pStopEvent, string pPauseEvent, string pDisplayMode, string pSetFrameEvent, string pVisible, bool pEnabled, int pPage, string pBackcolorString, int pLayer, string pSwitch, int pCase)
        {
            Init_StateMachine_AnimationBox(pId, pPosX, pPosY, pSizeX, pSizeY, pAnimationId, pPlayStatus, pPlayMode, pStretchVideoInCSeconds, pDelaySec, pStartEvent, pStopEvent, pPauseEvent, pDisplayMode, pSetFrameEvent, pVisible, pEnabled, pPage, pBackcolorString, pLayer, pSwitch, pCase);
        }

        /// <summary>
        /// Costruttore parametrico
        /// </summary>
        /// <param name="pId">Id dell'animazione da visualizzare. 0 nessuna animazione.</param>
        /// <param name="pPosX">Posizione in px a sinistra</param>
        /// <param name="pPosY">Posizione in px dall'alto</param>
        /// <param name="pSizeX">Dimensione in px orizzontale</param>
        /// <param name="pSizeY">Dimensione in px verticale</param>
        /// <param name="pAnimationId">Id dell'animazione da visualizzare. 0 nessuna animazione.</param>
        /// <param name="pPlayStatus">Stato di play . Stop, Play, Pause</param>
        /// <param name="pPlayMode">Modalita' di execuzione dell'animazione. Once, Repeat</param>
        /// <param name="pStretchVideoInCSeconds">Tempo in centesimi di secondi che la durata della durata dell'animazione verra' ridotta o portata a 0</param>
        /// <param name="pDelaySec">Numero di secondi di attesa prima di mostrare l'animazione. Per esibre l'animazione nulla da subito.</param>
        /// <param name="pStartEvent">Evento legato al play</param>
        /// <param name="pStopEvent">Evento legato allo stop</param>
        /// <param name="pPauseEvent">Evento legato al pausa</param>
        /// <param name="pDisplayMode">Realizzato ad hoc per alcune pagine promozionali. Modalita' di esposizione dell'animazione: Stretch, Clip, None</param>
        /// <param name="pSetFrameEvent">Evento legato al set frame</param>
        /// <param name="pVisible">Visibilita' che pilota lo stato di visibilita degli eventuali oggetti figli</param>
        /// <param name="pEnabled">Rapresenta lo stato di visibilita' originale dal file xml. Integrato per questioni di design contro incompatibilita' di serializzazione. Per maggiori info vedi il metodo.</param>
        /// <param name="pPage">Pagina di appartenenza</param>
        /// <param name="pBackcolorString">Colore sfondo in formato stringa html</param>
        /// <param name="pLayer">Layer di disegno. 0 il piu' in basso.</param>
        /// <param name="pSwitch">Lettura switch</param>
        /// <param name="pCase">Lettura case</param>
        private void Init_StateMachine_AnimationBox(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, int pAnimationId, string pPlayStatus, string pPlayMode, int pStretchVideoInCSeconds, int pDelaySec, string pStartEvent, string pStopEvent, string pPauseEvent, string pDisplayMode, string pSetFrameEvent, string pVisible, bool pEnabled, int pPage, string pBackcolorString, int pLayer, string pSwitch, int pCase)
        {
            // Assignments go through properties where they have side effects: BackcolorString also
            // derives backcolor, and Enabled turns the bool into "true" or "false". GTAnimationId
            // and GTEnabled are never touched here, so they stay at their unset values of -1 and
            // "".
            Id = pId;
            PosX = pPosX;
            PosY = pPosY;
            SizeX = pSizeX;
            SizeY = pSizeY;
            animationId = pAnimationId;
            playStatus = pPlayStatus;
            playMode = pPlayMode;
            stretchVideoInCSeconds = pStretchVideoInCSeconds;
            delaySec = pDelaySec;
            startEvent = pStartEvent;
            stopEvent = pStopEvent;
            pauseEvent = pPauseEvent;
            displayMode = pDisplayMode;
            setFrameEvent = pSetFrameEvent;
            Visible_Base = pVisible;
            Enabled = pEnabled;
            Page = pPage;
            BackcolorString = pBackcolorString;
            Layer = pLayer;
            ReadSwitch = pSwitch;
            ReadCase = pCase;
            // ObjectType is set last and depends on no parameter, so every box built through this
            // method reports AnimationBox.
            ObjectType = GigaTouchGlobal.PreviewableScreenObject.AnimationBox;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="pCopy">Copia</param>
        public XmlStateMachine_AnimationBox(XmlStateMachine_AnimationBox pCopy)
        {
            if (pCopy != null)
            {
                // SetInfo runs first, and the lines below then copy this class's own fields from
                // the source.
                SetInfo(pCopy);
                // This copies the effective id into animationId, while gtAnimationId keeps its
                // initial -1. For example, a source with AnimationId=12 and GTAnimationId=40 gives
                // a copy with animationId=40 and gtAnimationId=-1, which still resolves to 40.
                AnimationId = pCopy.AnimationId;
                playStatus = pCopy.PlayStatus;
                playMode = pCopy.PlayMode;
                stretchVideoInCSeconds = pCopy.StretchVideoInCSeconds;
                delaySec = pCopy.DelaySec;
                startEvent = pCopy.StartEvent;
                stopEvent = pCopy.StopEvent;
                pauseEvent = pCopy.PauseEvent;
                setFrameEvent = pCopy.SetFrameEvent;
                // Visibility is flattened the same way. The effective value becomes "true" or
                // "false" in enabled and GTEnabled stays "", so the source's original Enabled text
                // is not carried over verbatim.
                Enabled = pCopy.Enabled;
                BackcolorString = pCopy.BackcolorString;
                displayMode = pCopy.DisplayMode;
            }
            else
            {
                // A null source yields the same state as the parameterless constructor.
                Init_StateMachine_AnimationBox(-1, 0, 0, 30, 30, -1, "Stop", "Once", 0, 0, "", "", "", "Stretch", "", "", true, 0, "#FFFFFF00", 0, "", -1);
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
            return this.ToString(0);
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
            // several dumps can be concatenated one per line at different depths.
            funcReturn = System.Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel);
            funcReturn += GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(this.ObjectType) + ":";
            funcReturn += " Id=" + this.Id.ToString();
            funcReturn += " PosX=" + this.PosX.ToString();
            funcReturn += " PosY=" + this.PosY.ToString();
            funcReturn += " SizeX=" + this.SizeX.ToString();
            funcReturn += " SizeY=" + this.SizeY.ToString();
            // AnimationId shows the effective id, while Enabled further down prints the raw
            // enabled text and ignores GTEnabled. GTAnimationId and DisplayMode are not part of
            // the dump.
            funcReturn += " AnimationId=" + this.AnimationId.ToString();
            funcReturn += " PlayStatus=" + playStatus;
            funcReturn += " PlayMode=" + playMode;
            funcReturn += " StretchVideoInCSeconds=" + stretchVideoInCSeconds.ToString();
            funcReturn += " DelaySec=" + delaySec.ToString();
            funcReturn += " StartEvent=" + startEvent;
            funcReturn += " StopEvent=" + stopEvent;
            funcReturn += " PauseEvent=" + pauseEvent;
            funcReturn += " SetFrameEvent=" + setFrameEvent;
            // Bool concatenation prints "True" or "False", capitalised, unlike the lowercase
            // Enabled text.
            funcReturn += " Visible=" + Visible;
            funcReturn += " Enabled=" + this.enabled;
            funcReturn += " Page=" + this.Page.ToString();
            funcReturn += " Backcolor=" + backcolorString;
            funcReturn += " Layer=" + this.Layer.ToString();
            funcReturn += " Switch=" + ReadSwitch;
            funcReturn += " Case=" + ReadCase;

            return funcReturn;
        }

        #endregion
    }
}
