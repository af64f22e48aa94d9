using System;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GigaTouch.XmlConversion
{
    /// <summary> 
    /// Classe generica per la descrizione di un qualunque oggetto sullo schermo (versione non statica).
    /// </summary>
    public class XmlStateMachine_ScreenObject
    {
        /// <summary> 
        /// Identificativo univoco del pulsante, utilizzabile come gestore di eventi all'interno dello xml.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Id")]
        public int Id { 
            get { return id; } 
            set { id = value; } }
        private int id = -1;
        /// <summary>
        /// Sets the posx.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("PosX")]
        public int PosX { 
            get { return posX; } 
            set { posX = value; } }
        private int posX = 0;
        /// <summary>
        /// Sets the posy.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("PosY")]
        public int PosY { 
            get { return posY; } 
            set { posY = value; } }
        private int posY = 0;
        [System.Xml.Serialization.XmlAttribute("SizeX")]
        public int SizeX { 
            get { return sizeX; } 
            set { sizeX = value; } }
        private int sizeX = 30;
        [System.Xml.Serialization.XmlAttribute("SizeY")]
        public int SizeY { 
            get { return sizeY; }
            set { sizeY = value; } }
        private int sizeY = 30;

        /// <summary>
        /// Sets the visible.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Visible")]
        [System.ComponentModel.DefaultValue("")]
        public string Visible_Base
        {
            get { return visible_Base; }
            set
            {
                visible_Base = value;
                // visible_Value follows only boolean literals: FALSE in any case gives "false",
                // and any other accepted value gives "true". An expression leaves visible_Value at
                // whatever it held before.
                if (GigaTouchGlobal.IsBoolean(visible_Base) && visible_Base != "")
                {
                    visible_Value = visible_Base.ToUpper() == "FALSE" ? "false" : "true";
                }
            }
        }
        /// <summary>
        /// Every constructor overwrites this initial "true", the default ones with "". An object
        /// built here, or read from XML without a Visible attribute, therefore has an empty
        /// Visible.
        /// </summary>
        private string visible_Base = "true";
        [System.Xml.Serialization.XmlIgnore]
        public string Visible_Value
        {
            get { return visible_Value; }
            set { visible_Value = value; }
        }
        private string visible_Value = "";
        [System.Xml.Serialization.XmlIgnore]
        public bool Visible_Bool
        {
            // Any text other than FALSE in any case counts as true, including empty text and
            // expressions.
            get { return visible_Value.ToUpper() == "FALSE" ? false : true; }
            set { visible_Value = value ? "true" : "false"; }
        }
        /// <summary>
        /// Sets the GTvisible.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("GTVisible")]
        [System.ComponentModel.DefaultValue("")]
        public string GTVisible_Base
        {
            get { return gtVisible_Base; }
            set 
            { 
                gtVisible_Base = value;
                if (GigaTouchGlobal.IsBoolean(gtVisible_Base) && gtVisible_Base != "")
                {
                    gtVisible_Value = gtVisible_Base.ToUpper() == "FALSE" ? "false" : "true";
                }
            }
        }
        private string gtVisible_Base = "true";
        [System.Xml.Serialization.XmlIgnore]
        public string GTVisible_Value
        {
            get { return gtVisible_Value; }
            set { gtVisible_Value = value; }
        }
        private string gtVisible_Value = "";
        /// <summary> 
        /// Valore di visibilità applicato solo all'utente super fuori dalla visualizzazione standard.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("GTVisibleDebug")]
        [System.ComponentModel.DefaultValue("")]
        public string GTVisibleDebug { 
            get { return gtVisible_Debug; } 
            set { gtVisible_Debug = value; } 
        }
        private string gtVisible_Debug = "";
        /// <summary>
        /// Sets the cachevalue.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("CacheAttributes")]
        [System.ComponentModel.DefaultValue("false")]
        public string CacheAttributesString { 
            // XmlSerializer omits this attribute when it equals the DefaultValue "false", so only
            // true is written.
            get { return cacheAttributes; } 
            set { cacheAttributes = value; } }
        private string cacheAttributes = "false";
        /// <summary>
        /// Sets the cachevalue.
        /// </summary>
        [XmlIgnore]
        public bool CacheAttributes
        {
            // Any casing of true reads as true; every other text, including empty, reads as false.
            // This is the opposite default to Visible_Bool.
            get { return cacheAttributes.ToUpper() == "true".ToUpper() ? true : false; }
            set { cacheAttributes = value ? "true" : "false"; }
        }
        [System.Xml.Serialization.XmlAttribute("LinkedToFile")]
        [System.ComponentModel.DefaultValue("false")]
        public string LinkedToFileString { 
            get { return linkedToFile; } 
            set { linkedToFile = value; } }
        private string linkedToFile = "false";
        [XmlIgnore]
        public bool LinkedToFile
        {
            get { return linkedToFile.ToUpper() == "true".ToUpper() ? true : false; }
            set { linkedToFile = value ? "true" : "false"; }
        }
        /// <summary>
        /// Sets the page (-1 = sempre visibile).
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Page")]
        [System.ComponentModel.DefaultValue(0)]
        public int Page
        {
            // -1 makes IsVisible accept every page. Page is written to XML only when it is not 0.
            get { return page; }
            set { page = value; }
        }
        private int page = 0;
        [System.Xml.Serialization.XmlAttribute("Layer")]
        [System.ComponentModel.DefaultValue(0)]
        public int Layer
        {
            get { return layer; }
            set { layer = value; }
        }
        private int layer = 0;
        /// <summary>
        /// Sets the name of the variabile.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Switch")]
        [System.ComponentModel.DefaultValue("")]
        public string ReadSwitch
        {
            get { return readSwitch; }
            set { readSwitch = value; }
        }
        private string readSwitch = "";
        /// <summary>
        /// Sets the group selection.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Case")]
        [System.ComponentModel.DefaultValue(-1)]
        public int ReadCase
        {
            // Case is written to XML only when it is not -1.
            get { return readCase; }
            set { readCase = value; }
        }
        private int readCase = -1;
        /// <summary>
        /// Gets or sets the type of the button.
        /// </summary>
        [XmlIgnore]
        public GigaTouchGlobal.PreviewableScreenObject ObjectType
        {
            // ObjectType is not written to XML; it only names the object in ToString.
            get { return objectType; }
            set { objectType = value; }
        }
        private GigaTouchGlobal.PreviewableScreenObject objectType;
        // cache di controllo (per velocizzazione anteprima)
        [XmlIgnore]
        public bool HasRssLabel { get; set; }
        [XmlIgnore]
        public bool HasBrand { get; set; }
        [XmlIgnore]
        public bool HasCategory
        {
            // These are plain substring tests on the raw texts, so a longer name that starts with
            // Category also matches. Only Visible and GTVisible are searched, not GTVisibleDebug.
            get { return visible_Base.Contains("'Category") || gtVisible_Base.Contains("'Category") || visible_Base.Contains("::Category") || gtVisible_Base.Contains("::Category"); }
        }
        public bool HasCategoryInPage(int pPageId)
        {
            return page == pPageId && HasCategory;
        }
        [XmlIgnore]
        public bool HasBatteryPromo
        {
            get { return visible_Base.Contains("'Promo") || gtVisible_Base.Contains("'Promo") || visible_Base.Contains("::Promo") || gtVisible_Base.Contains("::Promo"); }
        }
        public bool HasBatteryPromoInPage(int pPageId)
        {
            return page == pPageId && HasBatteryPromo;
        }
        [XmlIgnore]
        public int ParentContainerContentIndex
        {
            get { return parentContainerContentIndex; }
            set { parentContainerContentIndex = value; }
        }
        private int parentContainerContentIndex = -1;

        /// <summary>
        /// Inizializza una istanza vuota di <see cref="XmlStateMachine_ScreenObject" />.
        /// </summary>
        public XmlStateMachine_ScreenObject()
        {
            Init_StateMachine_ScreenObject(-1, 0, 0, 30, 30, "", "", "", 0, 0, "", -1);
        }

        /// <summary>
        /// Inizializza una istanza vuota di <see cref="XmlStateMachine_ScreenObject" />.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pPosX"></param>
        /// <param name="pPosY"></param>
        /// <param name="pSizeX"></param>
        /// <param name="pSizeY"></param>
        public XmlStateMachine_ScreenObject(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY)
        {
            Init_StateMachine_ScreenObject(pId, pPosX, pPosY, pSizeX, pSizeY, "", "", "", 0, 0, "", -1);
        }

        /// <summary>
        /// Inizializza una istanza vuota di <see cref="XmlStateMachine_ScreenObject" />.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pPosX"></param>
        /// <param name="pPosY"></param>
        /// <param name="pSizeX"></param>
        /// <param name="pSizeY"></param>
        /// <param name="pVisible"></param>
        /// <param name="pGTVisible"></param>
        /// <param name="pPage"></param>
        /// <param name="pLayer"></param>
        public XmlStateMachine_ScreenObject(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pVisible, string pGTVisible, int pPage, int pLayer)
        {
            Init_StateMachine_ScreenObject(pId, pPosX, pPosY, pSizeX, pSizeY, pVisible, pGTVisible, "", pPage, pLayer, "", -1);
        }

        /// <summary>
        /// Inizializza una istanza vuota di <see cref="XmlStateMachine_ScreenObject" />.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pPosX"></param>
        /// <param name="pPosY"></param>
        /// <param name="pSizeX"></param>
        /// <param name="pSizeY"></param>
        /// <param name="pVisible"></param>
        /// <param name="pGTVisible"></param>
        /// <param name="pGTVisibleDebug"></param>
        /// <param name="pPage"></param>
        /// <param name="pLayer"></param>
        public XmlStateMachine_ScreenObject(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pVisible, string pGTVisible, string pGTVisibleDebug, int pPage, int pLayer)
        {
            Init_StateMachine_ScreenObject(pId, pPosX, pPosY, pSizeX, pSizeY, pVisible, pGTVisible, pGTVisibleDebug, pPage, pLayer, "", -1);
        }

        /// <summary>
        /// Inizializza una istanza vuota di <see cref="XmlStateMachine_ScreenObject" />.
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="pPosX"></param>
        /// <param name="pPosY"></param>
        /// <param name="pSizeX"></param>
        /// <param name="pSizeY"></param>
        /// <param name="pVisible"></param>
        /// <param name="pGTVisible"></param>
        /// <param name="pGTVisibleDebug"></param>
        /// <param name="pPage"></param>
        /// <param name="pLayer"></param>
        /// <param name="pSwitch"></param>
        /// <param name="pCase"></param>
        public XmlStateMachine_ScreenObject(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pVisible, string pGTVisible, string pGTVisibleDebug, int pPage, int pLayer, string pSwitch, int pCase)
        {
            Init_StateMachine_ScreenObject(pId, pPosX, pPosY, pSizeX, pSizeY, pVisible, pGTVisible, pGTVisibleDebug, pPage, pLayer, pSwitch, pCase);
        }


        private void Init_StateMachine_ScreenObject(int pId, int pPosX, int pPosY, int pSizeX, int pSizeY, string pVisible, string pGTVisible, string pGTVisibleDebug, int pPage, int pLayer, string pSwitch, int pCase)
        {
            id = pId;
            posX = pPosX;
            posY = pPosY;
            sizeX = pSizeX;
            sizeY = pSizeY;
            Visible_Base = pVisible;
            // GTVisible goes through its setter like Visible, so GTVisible_Value is derived here.
            // XmlSerializer sets both through their setters when reading a file, so loaded objects
            // derive both values.
            GTVisible_Base = pGTVisible;
            gtVisible_Debug = pGTVisibleDebug;
            CacheAttributes = false;
            LinkedToFile = false;
            page = pPage;
            layer = pLayer;
            readCase = pCase;
            readSwitch = pSwitch;
        }

        /// <summary>
        /// Effettua la copia di una istanza di XmlStateMachine_ScreenObject.
        /// </summary>
        public XmlStateMachine_ScreenObject(XmlStateMachine_ScreenObject pCopy)
        {
            if (pCopy != null)
            {
                id = pCopy.Id;
                posX = pCopy.PosX;
                posY = pCopy.PosY;
                sizeX = pCopy.SizeX;
                sizeY = pCopy.SizeY;
                // Fields are copied directly, so the derived Value fields are taken from the
                // source as they are rather than recomputed. ObjectType, HasRssLabel, HasBrand and
                // ParentContainerContentIndex are not copied and keep their defaults.
                visible_Base = pCopy.Visible_Base;
                visible_Value = pCopy.Visible_Value;
                gtVisible_Base = pCopy.GTVisible_Base;
                gtVisible_Value = pCopy.GTVisible_Value;
                gtVisible_Debug = pCopy.GTVisibleDebug;
                CacheAttributes = pCopy.CacheAttributes;
                LinkedToFile = pCopy.LinkedToFile;
                page = pCopy.Page;
                layer = pCopy.Layer;
                readSwitch = pCopy.ReadSwitch;
                readCase = pCopy.ReadCase;
            }
            else
            {
                Init_StateMachine_ScreenObject(-1, 0, 0, 30, 30, "", "", "", 0, 0, "", -1);
            }
        }

        public void SetInfo(XmlStateMachine_ScreenObject pCopy)
        {
            if (pCopy != null)
            {
                id = pCopy.Id;
                posX = pCopy.PosX;
                posY = pCopy.PosY;
                sizeX = pCopy.SizeX;
                sizeY = pCopy.SizeY;
                // This is the same field copy as in the copy constructor. Members not listed here
                // keep the values this instance already had.
                visible_Base = pCopy.Visible_Base;
                visible_Value = pCopy.Visible_Value;
                gtVisible_Base = pCopy.GTVisible_Base;
                gtVisible_Value = pCopy.GTVisible_Value;
                gtVisible_Debug = pCopy.GTVisibleDebug;
                CacheAttributes = pCopy.CacheAttributes;
                LinkedToFile = pCopy.LinkedToFile;
                page = pCopy.Page;
                layer = pCopy.Layer;
                readSwitch = pCopy.ReadSwitch;
                readCase = pCopy.ReadCase;
            }
            else
            {
                Init_StateMachine_ScreenObject(-1, 0, 0, 30, 30, "", "", "", 0, 0, "", -1);
            }
        }
        
        /// <summary>
        /// Restituisce i valori significativi della classe, preceduti da <see cref="System.Environment.NewLine" />.
        /// </summary>
        /// <returns>Stringa descrittiva dell'oggetto.</returns>
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Restituisce i valori significativi della classe, preceduti da <see cref="System.Environment.NewLine" />.
        /// </summary>
        /// <param name="tabLevel">Livello di tabulazione.</param>
        /// <returns>Stringa descrittiva dell'oggetto.</returns>
        public string ToString(int tabLevel)
        {
            // The text starts with a new line and the indentation for tabLevel. Only Visible is
            // listed; GTVisible and GTVisibleDebug do not appear.
            return string.Concat(
                System.Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel),
                GigaTouch.GTGlobal.ConversionManager.ObjectTypeToObjectTypeName(objectType),
                ":",
                " Id=", id.ToString(),
                " SizeX=", sizeX.ToString(),
                " SizeY=", sizeY.ToString(),
                " PosX=", posX.ToString(),
                " PosY=", posY.ToString(),
                " Visible=", visible_Base,
                " Page=", page.ToString(),
                " Layer=", layer.ToString(),
                " Switch=", readSwitch,
                " Case=", readCase.ToString()
                );
        }

        /// <summary>
        /// Restituisce vero se la variabile visible sia espressa in xml oppure falso altrimenti.
        /// </summary>
        public bool IsXPathBasedVisible()
        {
            bool ret = false;
            try
            {
                // è stata usata una variabile
                if (gtVisible_Base != "")
                {
                    // Only GTVisible is inspected; a Visible expression containing @ or :: does
                    // not make this true.
                    if (gtVisible_Base.Contains("@") || gtVisible_Base.Contains("::"))
                    {
                        ret = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the method logs it and answers false.
                GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Restituisce vero se le condizioni per la visualizzazione dell'oggetto siano verificate oppure falso altrimenti.
        /// </summary>
        public bool IsVisible(ScreenVariables pVariables)
        {
            // Visible unless something below says otherwise. An object with no Visible, GTVisible
            // or GTVisibleDebug text at all is always shown, and the variables are never checked.
            bool ret = true;
            try
            {
                // esiste dichirazione di visibilità
                if ((visible_Base != "" || gtVisible_Base != "" || gtVisible_Debug != ""))
                {
                    // Only an exact TRUE, ignoring case, shows the object. An empty visible_Value
                    // counts as hidden, and that is what a non-boolean Visible text leaves after
                    // construction. Visible_Bool reads the same empty value as true.
                    ret = visible_Value.ToUpperInvariant() == "true".ToUpperInvariant();
                    // Later assignments win. For a super user outside the standard view the order
                    // is Visible, then GTVisible, then GTVisibleDebug; for everyone else
                    // GTVisibleDebug plays no part. Example: Visible "true", GTVisible "false" and
                    // GTVisibleDebug "true" is shown to that super user and hidden from everyone
                    // else.
                    if (Program.SuperUser && !Program.UserConfig.StandardUserViewMode)
                    {
                        if (gtVisible_Value != "")
                        {
                            ret = gtVisible_Value.ToUpperInvariant() == "true".ToUpperInvariant();
                        }

                        if (gtVisible_Debug != "")
                        {
                            ret = gtVisible_Debug.ToUpperInvariant() == "true".ToUpperInvariant();
                        }
                    }
                    else
                    {
                        if (gtVisible_Value != "")
                        {
                            ret = gtVisible_Value.ToUpperInvariant() == "true".ToUpperInvariant();
                        }
                    }

                    // Variables can only hide an object, never show it, so they are skipped once
                    // ret is already false.
                    if (ret == true && pVariables != null)
                    {
                        foreach (ScreenVariable pVariable in pVariables)
                        {
                            // The Page test comes first, so a ReadSwitch named "Page" is treated
                            // as a page check and is never compared with ReadCase.
                            if (pVariable.Name == "Page")
                            {
                                // attenzione ai primi caricamenti - o è pagina 1 sotto xml
                                if (pVariable.ActualValue == -1 || page == -1 || pVariable.ActualValue == page)
                                {
                                    continue;
                                }
                                //valutazione sufficiente sulla variabile di pagina, esco dal foreach
                                ret = false;
                                break;
                            }
                            else
                            {
                                // The first variable named like ReadSwitch decides. With ReadCase
                                // 2, a value of 2 keeps the object and any other value hides it.
                                // Variables with other names are ignored.
                                if (pVariable.Name == ReadSwitch)
                                {
                                    // cambio il valore di visibilità in base al valore dela variabile
                                    if (pVariable.ActualValue == ReadCase)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        //valutazione sufficiente sulla variabile, esco dal foreach
                                        ret = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    // ignoro altre variabili
                                    continue;
                                }
                            }
                            
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // After an exception is logged, the result reached so far is returned.
                GigaTouchGlobal.WriteException(e);
            }
            return ret;
        }

        /// <summary>
        /// Restituisce l'espressione di visibilità dell'oggetto oppure una stringa vuota se l'oggetto non è visibile.
        /// </summary>
        public string IsVisible_XPath(ScreenVariables pVariables)
        {
            string ret = "";
            try
            {
                {
                    // Returns the raw visibility text rather than a boolean; an empty string means
                    // hidden.
                    ret = visible_Base;
                    if (Program.SuperUser && !Program.UserConfig.StandardUserViewMode)
                    {
                        // GTVisible replaces Visible whenever it has text, whether a boolean
                        // literal or an expression. GTVisibleDebug plays no part, so both
                        // branches give the same result.
                        if (gtVisible_Base != "")
                        {
                            ret = gtVisible_Base;
                        }
                    }
                    else
                    {
                        if (gtVisible_Base != "")
                        {
                            ret = gtVisible_Base;
                        }
                    }

                    // Page and switch rules are the same as in IsVisible, but a failed check
                    // clears the returned text instead of returning false.
                    if (ret != "" && pVariables != null)
                    {
                        foreach (ScreenVariable pVariable in pVariables)
                        {
                            if (pVariable.Name == "Page")
                            {
                                // attenzione ai primi caricamenti - o è pagina 1 sotto xml
                                if (pVariable.ActualValue == -1 || page == -1 || pVariable.ActualValue == page)
                                {
                                    continue;
                                }
                                //valutazione sufficiente sulla variabile di pagina, esco dal foreach
                                ret = "";
                                break;
                            }
                            else
                            {
                                if (pVariable.Name == ReadSwitch)
                                {
                                    // cambio il valore di visibilità in base al valore dela variabile
                                    if (pVariable.ActualValue == ReadCase)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        //valutazione sufficiente sulla variabile, esco dal foreach
                                        ret = "";
                                        break;
                                    }
                                }
                                else
                                {
                                    // ignoro altre variabili
                                    continue;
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
    }
}
