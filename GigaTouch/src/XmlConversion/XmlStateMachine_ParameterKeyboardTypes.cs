/*
 * Wraps the list of parameter keyboard entries that XmlSerializer reads and writes as repeated
 * ParameterKeyboardType elements, and gives one answer for the whole set. The HasRssLabel,
 * HasBrand, HasCategory and HasBatteryPromo properties, and the two page-limited methods, ask each
 * entry in order and return true at the first entry that agrees. GetElement finds an entry by its
 * Layout number. GetContent uses it to return that layout's screen objects, filtered by
 * visibility, with buttons marked as belonging to a Parameter keyboard, and sorted by Layer when
 * asked. SetEdited and InitIndexes pass the work on to the entries and return a
 * GigaTouchGlobal.RetCodes value, logging any exception through WriteException.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion 
{
    public class XmlStateMachine_ParameterKeyboardTypes
    {        
        /// <summary>
        /// Never null after any constructor, though the setter accepts null; every member below
        /// tests for null before use.
        /// </summary>
        private List<XmlStateMachine_ParameterKeyboardType> parameterKeyboardTypes;

        //bools pubs
        private bool hasRssLabel;
        /// <summary>
        /// Working fields only: every read of a Has* property, and each *InPage call, first sets
        /// its field to false and then rewrites it, so the value from one call does not survive
        /// into the next.
        /// </summary>
        private bool hasBrand;
        private bool hasCategory;
        private bool hasBatteryPromo;        

        //props of the class
        #region matrice props
        [XmlElement("ParameterKeyboardType")]
        public List<XmlStateMachine_ParameterKeyboardType> ParameterKeyboardTypes
        {
            get
            {
                return parameterKeyboardTypes;
            }
            set
            {
                // Stores the given reference as is; the list is not copied, unlike in the list
                // constructor.
                parameterKeyboardTypes = value;
            }
        }            
        #endregion
        
        /// <summary>
        /// XmlIgnore leaves this derived value out of serialization; it is true if at least one
        /// entry's HasRssLabel is true.
        /// </summary>
        [XmlIgnore]
        public bool HasRssLabel
        {
            get
            {
                hasRssLabel = false;
                if (parameterKeyboardTypes != null)
                {
                    foreach (XmlStateMachine_ParameterKeyboardType kbd in parameterKeyboardTypes)
                    {
                        if (kbd.HasRssLabel)
                        {
                            hasRssLabel = true;
                            // Stopping here skips the remaining entries once the answer is known.
                            break;
                        }
                    }
                }  
                return hasRssLabel;
            }            
        }            

        /// <summary>
        /// A null or empty list yields false, because the flag was reset before the loop.
        /// </summary>
        [XmlIgnore]
        public bool HasBrand
        {
            get
            {
                hasBrand = false;
                if (parameterKeyboardTypes != null)
                {
                    foreach (XmlStateMachine_ParameterKeyboardType kbd in parameterKeyboardTypes)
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
        /// Example: with three entries where only the last has a category, all three are asked and
        /// true is returned.
        /// </summary>
        [XmlIgnore]
        public bool HasCategory
        {
            get
            {
                hasCategory = false;
                if (parameterKeyboardTypes != null)
                {
                    foreach (XmlStateMachine_ParameterKeyboardType kbd in parameterKeyboardTypes)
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
        /// Asks each entry's HasCategoryInPage for pPageId; this overwrites the field that the
        /// HasCategory property also uses.
        /// </summary>
        public bool HasCategoryInPage(int pPageId)
        {
            hasCategory = false;
            if (parameterKeyboardTypes != null)
            {
                foreach (XmlStateMachine_ParameterKeyboardType kbd in parameterKeyboardTypes)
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
                if (parameterKeyboardTypes != null)
                {
                    foreach (XmlStateMachine_ParameterKeyboardType kbd in parameterKeyboardTypes)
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
        /// Same scan as HasBatteryPromo, restricted to page pPageId by each entry's own check.
        /// </summary>
        public bool HasBatteryPromoInPage(int pPageId)
        {
            hasBatteryPromo = false;
            if (parameterKeyboardTypes != null)
            {
                foreach (XmlStateMachine_ParameterKeyboardType kbd in parameterKeyboardTypes)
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
        /// Parameterless constructor for XmlSerializer; the list starts empty instead of null.
        /// </summary>
        public XmlStateMachine_ParameterKeyboardTypes()
        {
            Init_StateMachine_ParameterKeyboardTypes(null);
        }

        public XmlStateMachine_ParameterKeyboardTypes(List<XmlStateMachine_ParameterKeyboardType> pParameterKeyboardTypes)            
        {
            Init_StateMachine_ParameterKeyboardTypes(pParameterKeyboardTypes);            
        }

        //private init
        private void Init_StateMachine_ParameterKeyboardTypes(List<XmlStateMachine_ParameterKeyboardType> pParameterKeyboardTypes)            
        {
            // The new list is separate from the caller's, so adding or removing entries there has
            // no effect here; the entry objects themselves are shared.
            if (pParameterKeyboardTypes != null)
            {
                parameterKeyboardTypes = new List<XmlStateMachine_ParameterKeyboardType>(pParameterKeyboardTypes);
            }
            else
            {
                parameterKeyboardTypes =  new List<XmlStateMachine_ParameterKeyboardType>();
            }
        }

        //copy constructor
        public XmlStateMachine_ParameterKeyboardTypes(XmlStateMachine_ParameterKeyboardTypes pCopy)
        {
            // Makes a shallow copy of the other instance's list; if that instance's list was set
            // to null, constructing the new List throws ArgumentNullException.
            if (pCopy != null)
            {
                parameterKeyboardTypes = new List<XmlStateMachine_ParameterKeyboardType>(pCopy.ParameterKeyboardTypes);
            }
            else
            {
                // A null source ends up in the same empty state as the parameterless constructor.
                Init_StateMachine_ParameterKeyboardTypes(null);
            }
        }

        public override String ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Concatenates a header indented to tabLevel with each entry's text indented one level
        /// deeper; returns an empty string when the list is null.
        /// </summary>
        public String ToString(int tabLevel)
        {
            String value = "";
            if (parameterKeyboardTypes != null)
            {
                value = value + StringManager.AddTab(tabLevel) + "ParameterKeyboardTypes";             
                foreach (XmlStateMachine_ParameterKeyboardType t in parameterKeyboardTypes)
                {
                    value = value + t.ToString(tabLevel + 1);
                }
            }
            return value; 
        }

        /// <summary>
        /// List.Find returns the first entry with a matching Layout, or null if there is none; any
        /// duplicate layouts after it are hidden from this lookup.
        /// </summary>
        public XmlStateMachine_ParameterKeyboardType GetElement(int pLayout)
        {
            XmlStateMachine_ParameterKeyboardType matrix = null;

            if (parameterKeyboardTypes != null)
            {
                matrix = parameterKeyboardTypes.Find(tmp => tmp.Layout == pLayout); 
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
            // Stays null unless a matching layout with non-null Buttons is found.
            XmlStateMachine_ParameterKeyboardType matrix = null;
            List<XmlStateMachine_ScreenObject> content = null;

            try
            {
                matrix = GetElement(pLayout);
                // Buttons gates the work, but the items come from Content.
                if ((matrix != null) && (matrix.Buttons != null))
                {
                    // The condition reads as A || B || (C && D): an item passes when
                    // pOnlyVisibleContent is false, when IsVisible(pVariables) holds, or when both
                    // IsXPathBasedVisible() and pXPathBasedVisiblesAreTrue are true; an invisible
                    // item that is XPath-based visible is dropped unless the flag is set.
                    content = matrix.Content.FindAll
                                (tmp => 
                                    (pOnlyVisibleContent == false) || 
                                    tmp.IsVisible(pVariables) || 
                                    tmp.IsXPathBasedVisible() && pXPathBasedVisiblesAreTrue);
                    if (content != null)
                    {
                        // The filtered list is new, but its items are the stored objects, so the
                        // stamp below persists on the layout's buttons.
                        foreach (XmlStateMachine_ScreenObject obj in content)
                        {
                            // Compares exact runtime types, so a class derived from
                            // XmlStateMachine_Button does not get the keyboard type and layout.
                            if (obj.GetType() == typeof(XmlStateMachine_Button))
	                        {
                                ((XmlStateMachine_Button)obj).ContainerKeyboardType = GigaTouchGlobal.KeyboardType.Parameter;
                                ((XmlStateMachine_Button)obj).ContainerKeyboardLayout = matrix.Layout;
                            }
                        }
                    }

                    if ((content != null) && (pSortByLayer == true))
                    {
                        // Reorders the returned content by Layer; the layout's stored Content
                        // keeps its order.
                        content.Sort( delegate(XmlStateMachine_ScreenObject a, XmlStateMachine_ScreenObject b)
                                                  { 
                                                      // Ascending Layer comparison; layers 3, 1, 2 sort to
                                                      // 1, 2, 3, and List.Sort does not keep the order of
                                                      // items with equal layers.
                                                      return (a.Layer < b.Layer) ? -1 : ((a.Layer > b.Layer) ? 1 : 0);
                                                  }
                                     );
                    }
                }
            }
            catch (Exception e)
            {
                // Logged, then ignored: the method still returns content, which is null if the
                // failure came before the filter.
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
            // Stays Ok when pObject is null, the list is null, or no layout matches.
            GigaTouchGlobal.RetCodes code = GigaTouchGlobal.RetCodes.Ok;
             
            try
            {
                if ((pObject != null) && (parameterKeyboardTypes != null))
                {
                    for (int i = 0; i < parameterKeyboardTypes.Count; i++)
                    {
                        // The entry is chosen by comparing its Layout with the object's
                        // KeyboardLayout, and only the first match is called.
                        if (parameterKeyboardTypes[i].Layout == pObject.KeyboardLayout)
                        {
                            code = parameterKeyboardTypes[i].SetEdited(pObject);
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // WriteException's return code becomes the result.
                code = GigaTouchGlobal.WriteException(e);
            }
            return code;
        }

        /// <summary>
        /// Initializes the indexes for all the objects contained into this object.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitIndexes()
        {
            // With no entries, Ok is returned.
            GigaTouchGlobal.RetCodes code = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (parameterKeyboardTypes != null)
                {
                    for (int i = 0; i < parameterKeyboardTypes.Count; i++)
                    {
                        code = parameterKeyboardTypes[i].InitIndexes();
                        // Entries after a failing one are skipped, and the failing code is what
                        // the caller gets.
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
