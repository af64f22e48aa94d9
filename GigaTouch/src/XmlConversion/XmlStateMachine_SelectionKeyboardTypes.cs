/*
 * Wraps the list of selection keyboard entries that XmlSerializer maps to repeated
 * SelectionKeyboardType elements. The flag properties and page-limited methods scan the entries in
 * order and return true from the first entry that reports the feature, false otherwise. GetElement
 * finds a layout by number. GetContent builds from that layout a filtered view of its screen
 * objects, which can also be sorted by layer, and marks plain buttons with the Selection keyboard
 * type and the layout number. SetEdited routes an edit to the layout named by the object's
 * KeyboardLayout, and InitIndexes initializes each entry in turn until one fails.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion 
{
    public class XmlStateMachine_SelectionKeyboardTypes
    {        
        /// <summary>
        /// Holds the entries; every constructor sets it to a list, and each reader still checks for
        /// null.
        /// </summary>
        private List<XmlStateMachine_SelectionKeyboardType> selectionKeyboardTypes;
        
        //bools pubs
        private bool hasRssLabel;
        /// <summary>
        /// Scratch results that every getter and *InPage call resets and recomputes;
        /// HasCategoryInPage and HasBatteryPromoInPage write the same fields as the HasCategory and
        /// HasBatteryPromo properties.
        /// </summary>
        private bool hasBrand;
        private bool hasCategory;
        private bool hasBatteryPromo;        

        //props of the class
        #region matrice props
        [XmlElement("SelectionKeyboardType")]
        public List<XmlStateMachine_SelectionKeyboardType> SelectionKeyboardTypes
        {
            get
            {
                return selectionKeyboardTypes;
            }
            set
            {
                // The setter stores a copy of the incoming list, so later changes to the caller's
                // list do not reach this object; passing null makes the List constructor throw
                // ArgumentNullException.
                selectionKeyboardTypes = new List<XmlStateMachine_SelectionKeyboardType>(value);
            }
        }            
        #endregion
        
        /// <summary>
        /// Excluded from XML by XmlIgnore; computed fresh on each read from the entries'
        /// HasRssLabel.
        /// </summary>
        [XmlIgnore]
        public bool HasRssLabel
        {
            get
            {
                // Cleared before the scan so an empty list returns false.
                hasRssLabel = false;
                if (selectionKeyboardTypes != null)
                {
                    foreach (XmlStateMachine_SelectionKeyboardType kbd in selectionKeyboardTypes)
                    {
                        if (kbd.HasRssLabel)
                        {
                            hasRssLabel = true;
                            // The first true ends the loop; later entries are not asked.
                            break;
                        }
                    }
                }  
                return hasRssLabel;
            }            
        }            

        /// <summary>
        /// True when any entry's HasBrand is true; false for a null or empty list.
        /// </summary>
        [XmlIgnore]
        public bool HasBrand
        {
            get
            {
                hasBrand = false;
                if (selectionKeyboardTypes != null)
                {
                    foreach (XmlStateMachine_SelectionKeyboardType kbd in selectionKeyboardTypes)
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
        /// Example: entries answering true, false stop after the first and return true without
        /// asking the second.
        /// </summary>
        [XmlIgnore]
        public bool HasCategory
        {
            get
            {
                hasCategory = false;
                if (selectionKeyboardTypes != null)
                {
                    foreach (XmlStateMachine_SelectionKeyboardType kbd in selectionKeyboardTypes)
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
        /// Checks each entry's HasCategoryInPage(pPageId) and returns on the first true.
        /// </summary>
        public bool HasCategoryInPage(int pPageId)
        {
            hasCategory = false;
            if (selectionKeyboardTypes != null)
            {
                foreach (XmlStateMachine_SelectionKeyboardType kbd in selectionKeyboardTypes)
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
                if (selectionKeyboardTypes != null)
                {
                    foreach (XmlStateMachine_SelectionKeyboardType kbd in selectionKeyboardTypes)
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
        /// Uses each entry's own HasBatteryPromoInPage test, so what counts as being on page
        /// pPageId is decided by the entries.
        /// </summary>
        public bool HasBatteryPromoInPage(int pPageId)
        {
            hasBatteryPromo = false;
            if (selectionKeyboardTypes != null)
            {
                foreach (XmlStateMachine_SelectionKeyboardType kbd in selectionKeyboardTypes)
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
        /// XmlSerializer requires a parameterless constructor; the list starts empty here.
        /// </summary>
        public XmlStateMachine_SelectionKeyboardTypes()
        {
            Init_StateMachine_SelectionKeyboardTypes(null);
        }

        public XmlStateMachine_SelectionKeyboardTypes(List<XmlStateMachine_SelectionKeyboardType> pSelectionKeyboardTypes)            
        {
            Init_StateMachine_SelectionKeyboardTypes(pSelectionKeyboardTypes);            
        }

        //private init
        private void Init_StateMachine_SelectionKeyboardTypes(List<XmlStateMachine_SelectionKeyboardType> pSelectionKeyboardTypes)            
        {
            // Copies the argument into a new list, so the two lists change independently while
            // sharing the same entry objects; null gives an empty list.
            if (pSelectionKeyboardTypes != null)
            {
                selectionKeyboardTypes = new List<XmlStateMachine_SelectionKeyboardType>(pSelectionKeyboardTypes);
            }
            else
            {
                selectionKeyboardTypes =  new List<XmlStateMachine_SelectionKeyboardType>();
            }
        }

        //copy constructor
        public XmlStateMachine_SelectionKeyboardTypes(XmlStateMachine_SelectionKeyboardTypes pCopy)
        {
            // Shallow copy of another instance's list; the entries are shared between both
            // instances.
            if (pCopy != null)
            {
                selectionKeyboardTypes = new List<XmlStateMachine_SelectionKeyboardType>(pCopy.SelectionKeyboardTypes);
            }
            else
            {
                // Null source falls back to an empty list, as in the parameterless constructor.
                Init_StateMachine_SelectionKeyboardTypes(null);
            }
        }

        public override String ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Output is the header at tabLevel followed by each entry's text at tabLevel + 1; an empty
        /// string when the list is null, only the header when it is empty.
        /// </summary>
        public String ToString(int tabLevel)
        {
            String value = "";
            if (selectionKeyboardTypes != null)
            {
                value = value + StringManager.AddTab(tabLevel) + "SelectionKeyboardTypes";             
                foreach (XmlStateMachine_SelectionKeyboardType t in selectionKeyboardTypes)
                {
                    value = value + t.ToString(tabLevel + 1);
                }
            }
            return value; 
        }

        /// <summary>
        /// First entry with Layout equal to pLayout, or null; among duplicate layouts only the
        /// earliest is reachable here.
        /// </summary>
        public XmlStateMachine_SelectionKeyboardType GetElement(int pLayout)
        {
            XmlStateMachine_SelectionKeyboardType matrix = null;

            if (selectionKeyboardTypes != null)
            {
                matrix = selectionKeyboardTypes.Find(tmp => tmp.Layout == pLayout); 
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
            // Returned as null when the layout is missing, when its Buttons is null, or when an
            // exception happens before the filter.
            XmlStateMachine_SelectionKeyboardType matrix = null;
            List<XmlStateMachine_ScreenObject> content = null;

            try
            {
                matrix = GetElement(pLayout);
                // Only Buttons is checked, yet the items are taken from Content.
                if ((matrix != null) && (matrix.Buttons != null))
                {
                    // && is evaluated before ||, so an item is kept if pOnlyVisibleContent is
                    // false, or if IsVisible(pVariables) is true, or if both IsXPathBasedVisible()
                    // and pXPathBasedVisiblesAreTrue are true; for example, with filtering on, an
                    // item that is only XPath-based visible is kept only when that flag is true.
                    content = matrix.Content.FindAll
                                (tmp => 
                                    (pOnlyVisibleContent == false) || 
                                    tmp.IsVisible(pVariables) || 
                                    tmp.IsXPathBasedVisible() && pXPathBasedVisiblesAreTrue);
                    if (content != null)
                    {
                        // The items are the layout's own objects, so the keyboard type and layout
                        // set here stay on them after the call.
                        foreach (XmlStateMachine_ScreenObject obj in content)
                        {
                            // Exact type match; instances of subclasses of XmlStateMachine_Button
                            // are skipped.
                            if (obj.GetType() == typeof(XmlStateMachine_Button))
	                        {
                                ((XmlStateMachine_Button)obj).ContainerKeyboardType = GigaTouchGlobal.KeyboardType.Selection;
                                ((XmlStateMachine_Button)obj).ContainerKeyboardLayout = matrix.Layout;
                            }
                        }
                    }

                    if ((content != null) && (pSortByLayer == true))
                    {
                        // Sorting is done in place on the returned list; the layout's stored
                        // Content keeps its order.
                        content.Sort( delegate(XmlStateMachine_ScreenObject a, XmlStateMachine_ScreenObject b)
                                                  { 
                                                      // Orders by Layer from lowest to highest, e.g. 5, 0,
                                                      // 5, 1 becomes 0, 1, 5, 5, where the two items with
                                                      // layer 5 may come out in either order because
                                                      // List.Sort is unstable.
                                                      return (a.Layer < b.Layer) ? -1 : ((a.Layer > b.Layer) ? 1 : 0);
                                                  }
                                     );
                    }
                }
            }
            catch (Exception e)
            {
                // Logs without rethrowing; whatever content holds at that moment is returned.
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
            // Ok is returned untouched when pObject or the list is null or no layout matches.
            GigaTouchGlobal.RetCodes code = GigaTouchGlobal.RetCodes.Ok;
             
            try
            {
                if ((pObject != null) && (selectionKeyboardTypes != null))
                {
                    for (int i = 0; i < selectionKeyboardTypes.Count; i++)
                    {
                        // Matching is by layout number, and only the first matching entry is
                        // edited.
                        if (selectionKeyboardTypes[i].Layout == pObject.KeyboardLayout)
                        {
                            code = selectionKeyboardTypes[i].SetEdited(pObject);
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The failure code from WriteException is returned in place of Ok.
                code = GigaTouchGlobal.WriteException(e);
            }
            return code;
        }

        /// <summary>
        /// Initializes the indexes for all the objects contained into this object.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitIndexes()
        {
            // Null or empty list: Ok with nothing done.
            GigaTouchGlobal.RetCodes code = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (selectionKeyboardTypes != null)
                {
                    for (int i = 0; i < selectionKeyboardTypes.Count; i++)
                    {
                        code = selectionKeyboardTypes[i].InitIndexes();
                        // Ends at the first entry that fails, returning its code; entries after it
                        // are not initialized.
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
