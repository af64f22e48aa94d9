/*
 * Wraps a list of container-type entries that XmlSerializer maps to repeated ContainerType
 * elements, and answers questions about the list as a whole. The Has* properties and the *InPage
 * methods combine the entries' answers with a logical OR and stop at the first true. GetElement
 * finds an entry by Layout. GetContent builds a filtered view of that entry's Content, which can
 * also be sorted by layer. SetEdited forwards to the entry whose Layout matches the object's
 * KeyboardLayout, and InitIndexes runs every entry in list order until one returns a code other
 * than Ok.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion 
{
    public class XmlStateMachine_ContainerTypes
    {        
        /// <summary>
        /// The constructors never leave this null, but the ContainerTypes setter stores any
        /// reference it is given, null included, so every reader below checks for null first.
        /// </summary>
        private List<XmlStateMachine_ContainerType> conteinerTypes;

        //bools pubs
        private bool hasRssLabel;
        /// <summary>
        /// These flags are scratch storage: each getter or *InPage method resets its flag to false
        /// and recomputes it, so nothing is cached between calls, and the *InPage methods overwrite
        /// the same field as the matching property.
        /// </summary>
        private bool hasBrand;
        private bool hasCategory;
        private bool hasBatteryPromo;        

        //props of the class
        #region matrice props
        [XmlElement("ContainerType")]
        public List<XmlStateMachine_ContainerType> ContainerTypes
        {
            get
            {
                return conteinerTypes;
            }
            set
            {
                // The caller's list is stored by reference, so later adds or removes on that list
                // show through this object.
                conteinerTypes = value;
            }
        }            
        #endregion
        
        /// <summary>
        /// XmlIgnore keeps this computed value out of the XML; it is false for a null or empty
        /// list.
        /// </summary>
        [XmlIgnore]
        public bool HasRssLabel
        {
            get
            {
                // Reset on every read so that a true from an earlier call cannot leak into this
                // one.
                hasRssLabel = false;
                if (conteinerTypes != null)
                {
                    foreach (XmlStateMachine_ContainerType kbd in conteinerTypes)
                    {
                        if (kbd.HasRssLabel)
                        {
                            hasRssLabel = true;
                            // One true entry settles the answer, so the remaining entries are not
                            // queried.
                            break;
                        }
                    }
                }  
                return hasRssLabel;
            }            
        }            

        [XmlIgnore]
        public bool HasBrand
        {
            get
            {
                hasBrand = false;
                if (conteinerTypes != null)
                {
                    foreach (XmlStateMachine_ContainerType kbd in conteinerTypes)
                    {
                        if (kbd.HasBrand)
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
        /// Example: entries answering false, true, false stop the scan at the second entry and
        /// return true.
        /// </summary>
        [XmlIgnore]
        public bool HasCategory
        {
            get
            {
                hasCategory = false;
                if (conteinerTypes != null)
                {
                    foreach (XmlStateMachine_ContainerType kbd in conteinerTypes)
                    {
                        if (kbd.HasCategory)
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
        /// Delegates the page test to each entry's HasCategoryInPage; false when no entry matches
        /// pPageId or the list is null.
        /// </summary>
        public bool HasCategoryInPage(int pPageId)
        {
            hasCategory = false;
            if (conteinerTypes != null)
            {
                foreach (XmlStateMachine_ContainerType kbd in conteinerTypes)
                {
                    if (kbd.HasCategoryInPage(pPageId))
                    {
                        hasCategory = true;
                        break;
                    }
                }
            }  
            return hasCategory;
        }

        [XmlIgnore]
        public bool HasBatteryPromo
        {
            get
            {
                hasBatteryPromo = false;
                if (conteinerTypes != null)
                {
                    foreach (XmlStateMachine_ContainerType kbd in conteinerTypes)
                    {
                        if (kbd.HasBatteryPromo)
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
        /// Page-limited form of HasBatteryPromo; the first entry that reports a promo on pPageId
        /// ends the scan.
        /// </summary>
        public bool HasBatteryPromoInPage(int pPageId)
        {
            hasBatteryPromo = false;
            if (conteinerTypes != null)
            {
                foreach (XmlStateMachine_ContainerType kbd in conteinerTypes)
                {
                    if (kbd.HasBatteryPromoInPage(pPageId))
                    {
                        hasBatteryPromo = true;
                        break;
                    }
                }
            }  
            return hasBatteryPromo;
        }

        /// <summary>
        /// XmlSerializer needs a parameterless constructor; this one starts with an empty list
        /// rather than null.
        /// </summary>
        public XmlStateMachine_ContainerTypes()
        {
            Init_StateMachine_ContainerTypes(null);
        }

        public XmlStateMachine_ContainerTypes(List<XmlStateMachine_ContainerType> pContainerTypes)            
        {
            Init_StateMachine_ContainerTypes(pContainerTypes);            
        }

        //private init
        private void Init_StateMachine_ContainerTypes(List<XmlStateMachine_ContainerType> pContainerTypes)            
        {
            // Copying the argument means that later changes to the caller's list do not reach this
            // object, though the entries themselves are shared; null gives an empty list.
            if (pContainerTypes != null)
            {
                conteinerTypes = new List<XmlStateMachine_ContainerType>(pContainerTypes);
            }
            else
            {
                conteinerTypes =  new List<XmlStateMachine_ContainerType>();
            }
        }

        //copy constructor
        public XmlStateMachine_ContainerTypes(XmlStateMachine_ContainerTypes pCopy)
        {
            // Shallow copy: the two objects get separate lists that hold the same entries; if the
            // source's list is null, the List constructor throws ArgumentNullException.
            if (pCopy != null)
            {
                conteinerTypes = new List<XmlStateMachine_ContainerType>(pCopy.ContainerTypes);
            }
            else
            {
                Init_StateMachine_ContainerTypes(null);
            }
        }

        public override String ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Emits a header indented by tabLevel, then each entry's own text at tabLevel + 1; a null
        /// list gives an empty string and an empty list gives only the header.
        /// </summary>
        public String ToString(int tabLevel)
        {
            String value = "";
            if (conteinerTypes != null)
            {
                value = value + StringManager.AddTab(tabLevel) + "ContainerTypes";             
                foreach (XmlStateMachine_ContainerType t in conteinerTypes)
                {
                    value = value + t.ToString(tabLevel + 1);
                }
            }
            return value; 
        }

        /// <summary>
        /// Returns the first entry whose Layout equals pLayout, or null; when layouts are
        /// duplicated, later entries with the same layout are never reached here.
        /// </summary>
        public XmlStateMachine_ContainerType GetElement(int pLayout)
        {
            XmlStateMachine_ContainerType matrix = null;

            if (conteinerTypes != null)
            {
                matrix = conteinerTypes.Find(tmp => tmp.Layout == pLayout); 
            }
            return matrix;
        }

#region getters

        /// <summary>
        /// Gets the content (bottons list) corresponding to the layout value
        /// </summary>
        /// <param name="pLayout">the layout selector</param>
        /// <param name="pOnlyVisibleContent">true or false, in order to return or not hidden buttons</param>
        /// <param name="pXPathBasedVisiblesAreTrue">used to hide the xpath based content.</param>
        /// <param name="pSortByLayer">when true the list of buttons is sorted by button layer value</param>
        /// <param name="pVariables">the screen variables</param>
        public List<XmlStateMachine_ScreenObject> GetContent(int pLayout, bool pOnlyVisibleContent, bool pXPathBasedVisiblesAreTrue, bool pSortByLayer, ScreenVariables pVariables)
        {
            // Null comes back when no entry has this layout, when its Buttons is null, or when an
            // exception occurs before the filter runs.
            XmlStateMachine_ContainerType matrix = null;
            List<XmlStateMachine_ScreenObject> content = null;

            try
            {
                matrix = GetElement(pLayout);
                // Only Buttons is tested for null; the filter itself reads the entry's Content.
                if ((matrix != null) && (matrix.Buttons != null))
                {
                    // Since && binds tighter than ||, an item passes when filtering is off, when
                    // IsVisible(pVariables) is true, or when it is XPath-based visible and
                    // pXPathBasedVisiblesAreTrue is set; with filtering on, IsVisible false,
                    // IsXPathBasedVisible true and the flag false, the item is dropped.
                    content = matrix.Content.FindAll
                                (tmp => 
                                    (pOnlyVisibleContent == false) || 
                                    tmp.IsVisible(pVariables) || 
                                    tmp.IsXPathBasedVisible() && pXPathBasedVisiblesAreTrue);
                    if (content != null)
                    {
                        // FindAll returns a new list holding the stored objects themselves, so
                        // stamping here changes the buttons kept in the entry.
                        foreach (XmlStateMachine_ScreenObject obj in content)
                        {
                            // An exact type test, so instances of classes derived from
                            // XmlStateMachine_Button are left unstamped.
                            if (obj.GetType() == typeof(XmlStateMachine_Button))
	                        {
                                ((XmlStateMachine_Button)obj).ContainerKeyboardType = GigaTouchGlobal.KeyboardType.Parameter;
                                ((XmlStateMachine_Button)obj).ContainerKeyboardLayout = matrix.Layout;
                            }
                        }
                    }

                    if ((content != null) && (pSortByLayer == true))
                    {
                        // Reorders the returned content list in place by Layer.
                        content.Sort( delegate(XmlStateMachine_ScreenObject a, XmlStateMachine_ScreenObject b)
                                                  { 
                                                      // Ascending by Layer: layers 2, 0, 1 come out 0, 1,
                                                      // 2; List.Sort is unstable, so items with equal
                                                      // layers may change places.
                                                      return (a.Layer < b.Layer) ? -1 : ((a.Layer > b.Layer) ? 1 : 0);
                                                  }
                                     );
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, and content is returned as it stood,
                // which may be null or a list already filtered.
                GigaTouchGlobal.WriteException(e);
            }
            return content;
        }

#endregion

        /// <summary>
        /// Sets edited to true the selected object.
        /// </summary>
        /// <param name="pObject">The object to be set as edited.</param>
        public GigaTouchGlobal.RetCodes SetEdited(StateMachineObjectDefinition pObject)
        {
            // Ok is also the result when pObject is null, when the list is null, or when no
            // entry's Layout matches pObject.KeyboardLayout.
            GigaTouchGlobal.RetCodes code = GigaTouchGlobal.RetCodes.Ok;
             
            try
            {
                if ((pObject != null) && (conteinerTypes != null))
                {
                    for (int i = 0; i < conteinerTypes.Count; i++)
                    {
                        if (conteinerTypes[i].Layout == pObject.KeyboardLayout)
                        {
                            code = conteinerTypes[i].SetEdited(pObject);
                            // Only the first matching entry receives the call.
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The code from WriteException replaces Ok so the caller sees the failure.
                code = GigaTouchGlobal.WriteException(e);
            }
            return code;
        }

        /// <summary>
        /// Initializes the indexes for all the objects contained into this object.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitIndexes()
        {
            // A null or empty list returns Ok without doing anything.
            GigaTouchGlobal.RetCodes code = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (conteinerTypes != null)
                {
                    for (int i = 0; i < conteinerTypes.Count; i++)
                    {
                        code = conteinerTypes[i].InitIndexes();
                        // The first failing code is returned and the entries after it are not
                        // initialized.
                        if (code != GigaTouchGlobal.RetCodes.Ok)
                            break;
                    }                    
                }
            }
            catch (Exception e)
            {
                code = GigaTouchGlobal.WriteException(e);
            }
            return code;
        }
    }
}
