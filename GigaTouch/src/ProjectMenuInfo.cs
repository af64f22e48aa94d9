/*
 * Represents a project menu as a tree of ProjectMenuItem nodes and renders it as text. Each node
 * links to a child one level deeper through SubTouchMenuItem and to a sibling through
 * NextTouchMenuItem. Each node also derives a dotted menu number from its name and can format
 * itself as a debug line, an indented outline line, a fixed-column SETUP_MENU directive or a
 * function dictionary row. ProjectMenuInfo holds the root, a flat node list and title number
 * lists, and prints the tree by walking from the root through visible links.
 */
using System;
using System.Xml.Serialization;

using System.Collections.Generic;
using System.Reflection.Emit;
using System.IO.Compression;
using System.Media;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Renci.SshNet;

using Infragistics.Shared;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinChart;

using static GigaTouch.GigaTouchGlobal;

using Diag = System.Diagnostics;

namespace GigaTouch
{
    /// <summary>
    /// The sub and next names are stored separately from the linked objects, and nothing here
    /// checks that the two agree. In the printed forms, "NONE_MENU" as a sub or next name marks a
    /// missing link.
    /// </summary>
    public class ProjectMenuItem
    {
        private string name = "";
        private bool visibility;
        private string visibilityCondition = "";
        private string function = "";
        private string index = "";
        private string helpId = "";

        /// <summary>
        /// Cleared by Init_TouchMenuItem and copied by the copy constructor; nothing in this class
        /// reads it.
        /// </summary>
        private bool used;

        private string subMenuName = "";
        ProjectMenuItem subTouchMenuItem;
        private string nextMenuName = "";
        ProjectMenuItem nextTouchMenuItem;

        private string menuTitleTag = "";
        private int menuTitleId = -1;
        /// <summary>
        /// Only the first entry of the title and description lists is ever printed, and a null or
        /// empty list prints as no text.
        /// </summary>
        List<string> menuTitles;

        private int menuDescriptionId = -1;
        List<string> menuDescriptions;

        private int menuLevel;

        /// <summary>
        /// Override for the menu number; empty means the number derived from Name is used.
        /// </summary>
        private string menuNumber_Calculated = "";
        private GigaTouchGlobal.MenuNodePart lastLoadedPart;

        private string menuDefines = "";

        #region Properties

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public bool Visibility
        {
            get { return visibility; }
            set { visibility = value; }
        }

        public string VisibilityCondition
        {
            get { return visibilityCondition; }
            set { visibilityCondition = value; }
        }
        
        public string Function
        {
            get { return function; }
            set { function = value; }
        }

        public string Index
        {
            get { return index; }
            set { index = value; }
        }

        public string HelpId
        {
            get { return helpId; }
            set { helpId = value; }
        }

        public bool Used
        {
            get { return used; }
            set { used = value; }
        }

        public string SubMenuName
        {
            get { return subMenuName; }
            set { subMenuName = value; }
        }

        public ProjectMenuItem SubTouchMenuItem
        {
            get { return subTouchMenuItem; }
            set { subTouchMenuItem = value; }
        }

        public string NextMenuName
        {
            get { return nextMenuName; }
            set { nextMenuName = value; }
        }

        public ProjectMenuItem NextTouchMenuItem
        {
            get { return nextTouchMenuItem; }
            set { nextTouchMenuItem = value; }
        }

        public string MenuTitleTag
        {
            get { return menuTitleTag; }
            set { menuTitleTag = value; }
        }

        public int MenuTitleId
        {
            get { return menuTitleId; }
            set { menuTitleId = value; }
        }

        public List<string> MenuTitles
        {
            get { return menuTitles; }
            set { menuTitles = value; }
        }

        public int MenuDescriptionId
        {
            get { return menuDescriptionId; }
            set { menuDescriptionId = value; }
        }

        public List<string> MenuDescriptions
        {
            get { return menuDescriptions; }
            set { menuDescriptions = value; }
        }

        public int MenuLevel
        {
            get { return menuLevel; }
            set { menuLevel = value; }
        }

        /// <summary>
        /// Strips known name prefixes, then joins the underscore-separated parts with dots,
        /// skipping empty parts. Each prefix test runs on the already shortened text, so stacked
        /// prefixes are all removed. Examples: "touch_menu_2_10" gives "2.10", "prg.menu.3_1" gives
        /// "3.1", and "Menu__4_" gives "4". The number is computed again on every read.
        /// </summary>
        public string MenuNumber
        {
            get
            {
                string result = "";
                string[] numbs = null;

                result = name;
                if (result != "")
                {
                    if (result.StartsWith("MenuTec_"))
                        result = result.Substring(8);
                    if (result.StartsWith("car_menu_"))
                        result = result.Substring(9);
                    if (result.StartsWith("usb_menu_"))
                        result = result.Substring(9);
                    if (result.StartsWith("touch_menu_"))
                        result = result.Substring(11);
                    if (result.StartsWith("Menu_"))
                        result = result.Substring(5);

                    if (result.StartsWith("prg.menu."))
                        result = result.Substring(9);

                    if (result.StartsWith("prg_menu_"))
                        result = result.Substring(9);
                }

                numbs = result.Split('_');
                result = "";
                if (numbs != null)
                {
                    for (int i = 0; i < numbs.Length; i++)
                    {
                        if (numbs[i] != "")
                        {
                            if (result != "")
                            {
                                result += ".";
                            }

                            result += numbs[i];
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Returns the stored override when set, otherwise MenuNumber. Assigning "" brings back the
        /// derived value.
        /// </summary>
        public string MenuNumber_Calculated
        {
            get
            {
                if (menuNumber_Calculated != "")
                    return menuNumber_Calculated;
                else
                    return MenuNumber;
            }
            set
            {
                menuNumber_Calculated = value;
            }
        }

        public MenuNodePart LastLoadedPart
        {
            get { return lastLoadedPart; }
            set { lastLoadedPart = value; }
        }

        public string MenuDefines
        {
            get { return menuDefines; }
            set { menuDefines = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Every constructor goes through Init_TouchMenuItem, passing "" names, -1 ids and null
        /// lists for anything it does not take. Init never sets HelpId, Function, Index,
        /// VisibilityCondition, MenuDefines, LastLoadedPart or the calculated number, so these keep
        /// their field defaults until assigned.
        /// </summary>
        public ProjectMenuItem()
        {
            Init_TouchMenuItem("", false, "", null, "",null ,"", -1, null, -1, null, 0);

        }

        public ProjectMenuItem(string pName, bool pVisibility, string pSubMenuName, ProjectMenuItem pSubTouchMenuItem
            , string pMenuTitleTag, int pMenuTitleId, List<string> pMenuTitles
            , int pMenuLevel)
        {
            Init_TouchMenuItem(pName, pVisibility, pSubMenuName, pSubTouchMenuItem, "", null, pMenuTitleTag, pMenuTitleId, pMenuTitles, -1, null
                               , pMenuLevel);

        }

        public ProjectMenuItem(string pName, bool pVisibility
            , string pMenuTitleTag, int pMenuTitleId, List<string> pMenuTitles
            , int pMenuLevel)
        {

            Init_TouchMenuItem(pName, pVisibility, "", null, "", null, pMenuTitleTag, pMenuTitleId, pMenuTitles, -1, null
                               , pMenuLevel);

        }

        public ProjectMenuItem(string pName, bool pVisibility, string pSubMenuName, ProjectMenuItem pSubTouchMenuItem
            , string pNextMenuName, ProjectMenuItem pNextTouchMenuItem
            , int pMenuLevel)
        {

            Init_TouchMenuItem(pName, pVisibility, pSubMenuName, pSubTouchMenuItem, pNextMenuName, pNextTouchMenuItem, "", -1, null, -1, null
                               , pMenuLevel);

        }

        public ProjectMenuItem(string pName, bool pVisibility, string pSubMenuName, ProjectMenuItem pSubTouchMenuItem
            , string pNextMenuName, ProjectMenuItem pNextTouchMenuItem
            , string pMenuTitleTag, int pMenuTitleId, List<string> pMenuTitles
            , int pMenuLevel)
        {

            Init_TouchMenuItem(pName, pVisibility, pSubMenuName, pSubTouchMenuItem, pNextMenuName, pNextTouchMenuItem, pMenuTitleTag, pMenuTitleId, pMenuTitles, -1, null
                               , pMenuLevel);
        }

        public ProjectMenuItem(string pName, bool pVisibility, string pSubMenuName, ProjectMenuItem pSubTouchMenuItem
            , string pNextMenuName, ProjectMenuItem pNextTouchMenuItem
            , string pMenuTitleTag, int pMenuTitleId, List<string> pMenuTitles
            , int pMenuDescriptionId, List<string> pMenuDescriptions
            , int pMenuLevel)
        {

            Init_TouchMenuItem(pName, pVisibility, pSubMenuName, pSubTouchMenuItem, pNextMenuName, pNextTouchMenuItem, pMenuTitleTag, pMenuTitleId, pMenuTitles, pMenuDescriptionId, pMenuDescriptions
                               , pMenuLevel);

        }

        /// <summary>
        /// Also resets Used to false. Called on an existing item, it overwrites only the fields
        /// listed here.
        /// </summary>
        public void Init_TouchMenuItem(string pName, bool pVisibility, string pSubMenuName, ProjectMenuItem pSubTouchMenuItem
            , string pNextMenuName, ProjectMenuItem pNextTouchMenuItem, string pMenuTitleTag, int pMenuTitleId, List<string> pMenuTitles
            , int pMenuDescriptionId, List<string> pMenuDescriptions
            , int pMenuLevel)
        {

            used = false;

            name = pName;
            visibility = pVisibility;

            subMenuName = pSubMenuName;
            subTouchMenuItem = pSubTouchMenuItem;
            nextMenuName = pNextMenuName;
            nextTouchMenuItem = pNextTouchMenuItem;

            menuTitleTag = pMenuTitleTag;
            menuTitleId = pMenuTitleId;
            menuTitles = pMenuTitles;

            menuDescriptionId = pMenuDescriptionId;
            menuDescriptions = pMenuDescriptions;
            
            menuLevel = pMenuLevel;
        }

        /// <summary>
        /// Shallow copy: the sub and next items and the title and description lists are the same
        /// objects as in pCopy. HelpId, Function, Index, VisibilityCondition, MenuDefines,
        /// LastLoadedPart and the calculated number are not copied.
        /// </summary>
        public ProjectMenuItem(ProjectMenuItem pCopy)
        {
            if (pCopy != null)
            {

                this.name = pCopy.Name;
                this.used = pCopy.Used;
                this.visibility = pCopy.Visibility;

                this.subMenuName = pCopy.SubMenuName;
                this.subTouchMenuItem = pCopy.SubTouchMenuItem;
                this.nextMenuName = pCopy.NextMenuName;
                this.nextTouchMenuItem = pCopy.NextTouchMenuItem;

                this.menuTitleTag = pCopy.MenuTitleTag;
                this.menuTitleId = pCopy.MenuTitleId;
                this.menuTitles = pCopy.MenuTitles;

                this.menuDescriptionId = pCopy.MenuDescriptionId;
                this.menuDescriptions = pCopy.MenuDescriptions;

                this.menuLevel = pCopy.MenuLevel;
            }
            else
            {
                Init_TouchMenuItem("", false, "", null, "", null, "", -1, null, -1, null, 0);
            }

        }

        #endregion

        #region Override di metodi standard

        /// <summary>
        /// Example: a visible "Menu_1" with title "Setup", tag "T_SETUP", no description, sub
        /// "Menu_1_1" and next "NONE_MENU" gives "Menu_1: Setup (T_SETUP) v Menu_1_1 &gt; •". A
        /// hidden item gets "[HIDDEN] " in front.
        /// </summary>
        public override string ToString()
        {
            return (this.visibility ? "" : "[HIDDEN] ") +
                   this.name + ": " + (this.menuTitles != null && this.menuTitles.Count > 0 ? this.menuTitles[0] : "") +
                   " (" + this.menuTitleTag + ")" + ((this.menuDescriptions != null && this.menuDescriptions.Count > 0 ? this.menuDescriptions[0] : "") == ""
                                                         ? ""
                                                         : "([" + menuDescriptionId + "] " +
                                                           (this.menuDescriptions != null && this.menuDescriptions.Count > 0 ? this.menuDescriptions[0] : "") + ")")
                   + " v " +
                   (this.subMenuName != "NONE_MENU" ? this.subMenuName : "•") + " > " +
                   (this.nextMenuName != "NONE_MENU" ? this.nextMenuName : "•");
        }

        /// <summary>
        /// Outline line used by both tree dumps. It shows the title tag with its id, for example
        /// "(T_SETUP = 12)". The description part appears only when the first description is
        /// non-empty.
        /// </summary>
        public string ToString(int level)
        {
            return GTGlobal.StringManager.AddTab(level) + this.name + ": " + (this.menuTitles != null && this.menuTitles.Count > 0 ? this.menuTitles[0] : "") + 
                   " (" + this.menuTitleTag + " = " + this.menuTitleId.ToString() + ")" + 
                   ((this.menuDescriptions != null && this.menuDescriptions.Count > 0 ? this.menuDescriptions[0] : "") == ""
                        ? ""
                        : "([" + menuDescriptionId + "] " +
                          (this.menuDescriptions != null && this.menuDescriptions.Count > 0 ? this.menuDescriptions[0] : "") + ")");
        }

        /// <summary>
        /// Indents two spaces per level and adds the caller's direction character, then shows the
        /// calculated number instead of the name. For example, level 2 with '&gt;' starts with four
        /// spaces, then "&gt; ".
        /// </summary>
        public string ToString(int level, char directionChar)
        {
            return new string(' ', level * 2) + 
                    directionChar.ToString() + " " + this.MenuNumber_Calculated + ": " +
                    (this.menuTitles != null && this.menuTitles.Count > 0 ? this.menuTitles[0] : "") +
                    ((this.menuDescriptions != null && this.menuDescriptions.Count > 0 ? this.menuDescriptions[0] : "") == ""
                        ? ""
                        : "([" + (this.menuDescriptions != null && this.menuDescriptions.Count > 0 ? this.menuDescriptions[0] : "") + "] " +
                        (this.menuDescriptions != null && this.menuDescriptions.Count > 0 ? this.menuDescriptions[0] : "") + ")");
        }

        /// <summary>
        /// Multi writes SETUP_MENU and every other format writes SETUP_MENU_FUNC; only SixFields
        /// adds the function field. PadRight only lengthens text, so fields start at columns 30,
        /// 55, 80, 105, 150 and 158 only while the text before each one is shorter; longer text
        /// pushes the rest to the right.
        /// </summary>
        public string ToDirective(GigaTouchGlobal.MenuSetupDirectiveFormat pFormat)
        {
            string result = "";

            if (pFormat == MenuSetupDirectiveFormat.Multi)
                result += "SETUP_MENU (";
            else
                result += "SETUP_MENU_FUNC (";

            result += "/* ";
            // Reads the stored field, not MenuNumber_Calculated. With no override set, this part
            // is empty and the " ! " mark follows whenever the derived number is non-empty.
            result += this.menuNumber_Calculated;
            // Marks an override that differs from the number derived from the name, for example
            // "Menu_3" written as "4".
            result += (this.MenuNumber != this.menuNumber_Calculated ? " ! " : "");
            result = result.PadRight(30, ' ');
            result += "*/ ";
            result += this.name;
            result += ", ";
            result = result.PadRight(55, ' ');
            result += this.subMenuName;
            result += ", ";
            result = result.PadRight(80, ' ');
            result += this.nextMenuName;
            result += ", ";
            result = result.PadRight(105, ' ');
            result += this.menuTitleTag;

            result += ", ";
            result = result.PadRight(150, ' ');
            // An empty help id is written as 0 and an empty function as NONE_FUNCTION, so no field
            // is left blank.
            result += (this.helpId != "" ? this.helpId : "0");

            if (pFormat == MenuSetupDirectiveFormat.SixFields)
            {
                result += ", ";
                result = result.PadRight(158, ' ');
                result += (this.function != "" ? this.function : "NONE_FUNCTION");
            }
            
            result += ")";

            return result;
        }

        /// <summary>
        /// The function starts at column 25 and the menu defines follow as a // comment from column
        /// 65, each only when the text before is shorter.
        /// </summary>
        public string ToFunctionDictionaryRow()
        {
            string result = "";

            result += this.name;
            result += ", ";
            result = result.PadRight(25, ' ');
            result += (this.function != "" ? this.function : "NONE_FUNCTION");

            if (this.menuDefines != "")
            {
                result = result.PadRight(65, ' ');
                result += "// " + this.menuDefines;
            }
        
            return result;
        }

        /// <summary>
        /// Writes this item, then everything reachable through a visible sub link, then everything
        /// through a visible next link, one line each and all at level 0. A hidden linked item is
        /// skipped along with everything reachable through it. The links must not lead back to an
        /// earlier item, or the recursion never ends.
        /// </summary>
        public string ToFullString()
        {
            string result = "";

            result = ToString(0);

            if (this.subTouchMenuItem != null && this.subTouchMenuItem.visibility)
                result += Environment.NewLine + this.subTouchMenuItem.ToFullString();  
        
            if (this.nextTouchMenuItem != null && this.nextTouchMenuItem.visibility)
                result += Environment.NewLine + this.nextTouchMenuItem.ToFullString();   

            return result;
        }

        /// <summary>
        /// Pre-order walk. The item itself is always added; visibility is checked only on its
        /// links. Going into a sub item adds one level, and pLevel is restored before next is
        /// followed, so siblings share a level. Example: A with sub B, B with next C, and A with
        /// next D gives A at 0, B and C at 1, and D at 0.
        /// </summary>
        public void  ToStrings(ref List<string> pResult, ref int pLevel)
        {
            pResult.Add(ToString(pLevel));

            if (this.subTouchMenuItem != null && this.subTouchMenuItem.visibility)
            {
                pLevel++;
                this.subTouchMenuItem.ToStrings(ref pResult, ref pLevel);
                pLevel--;
            }

            if (this.nextTouchMenuItem != null && this.nextTouchMenuItem.visibility)
                this.nextTouchMenuItem.ToStrings(ref  pResult, ref pLevel);
        
        }

        #endregion
    }

    /// <summary>
    /// Stores the lists and the root passed in as references, not copies, and any of them may be
    /// null. Nothing here ties the title number, id and calculated number lists to each other.
    /// </summary>
    public class ProjectMenuInfo
    {
        private List<string> menuTitleNumbers;
        private List<int> menuTitleIds;
        private List<string> calculatedMenuTitleNumbers;

        /// <summary>
        /// Flat list kept apart from the tree under MenuRoot; nothing here keeps the two in step.
        /// </summary>
        private List<ProjectMenuItem> menuNodes;

        private ProjectMenuItem menuRoot;

        #region Properties

        public List<string> MenuTitleNumbers
        {
            get
            {
                return menuTitleNumbers;
            }
            set
            {
                menuTitleNumbers = value;
            }
        }

        public List<int> MenuTitleIds
        {
            get
            {
                return menuTitleIds;
            }
            set
            {
                menuTitleIds = value;
            }
        }

        public List<string> CalculatedMenuTitleNumbers
        {
            get
            {
                return calculatedMenuTitleNumbers;
            }
            set
            {
                calculatedMenuTitleNumbers = value;
            }
        }
    
        public List<ProjectMenuItem> MenuNodes
        {
            get
            {
                return menuNodes;
            }
            set
            {
                menuNodes = value;
            }
        }

        public ProjectMenuItem MenuRoot
        {
            get
            {
                return menuRoot;
            }
            set
            {
                menuRoot = value;
            }
        }

        string stringEnumFile = "";
        public string StringEnumFile
        {
            get { return stringEnumFile; }
            set { stringEnumFile = value; }
        }

        string stringEnumFile2 = "";
        public string StringEnumFile2
        {
            get { return stringEnumFile2; }
            set { stringEnumFile2 = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Each constructor passes null for whatever it does not take, so readers must check for
        /// null.
        /// </summary>
        public ProjectMenuInfo()
        {
            Init_MenuInfo(null, null, null, null, null);
        }

        public ProjectMenuInfo(ProjectMenuItem pMenuRoot)
        {
            Init_MenuInfo(null, null, null, null, pMenuRoot);
        }

        public ProjectMenuInfo(List<ProjectMenuItem> pMenuNodes)
        {
            Init_MenuInfo(null, null, null, pMenuNodes, null);
        }

        public ProjectMenuInfo(List<ProjectMenuItem> pMenuNodes, ProjectMenuItem pMenuRoot)
        {
            Init_MenuInfo(null, null, null, pMenuNodes, pMenuRoot);
        }

        public ProjectMenuInfo(List<string> pMenuTitleNumbers, List<int> pMenuTitleIds, List<string> pCalculatedMenuTitleNumbers, List<ProjectMenuItem> pMenuNodes, ProjectMenuItem pMenuRoot)
        {
            Init_MenuInfo(pMenuTitleNumbers, pMenuTitleIds, pCalculatedMenuTitleNumbers, pMenuNodes, pMenuRoot);
        }

        public void Init_MenuInfo(List<string> pMenuTitleNumbers, List<int> pMenuTitleIds, List<string> pCalculatedMenuTitleNumbers, List<ProjectMenuItem> pMenuNodes, ProjectMenuItem pMenuRoot)
        {
            menuTitleNumbers = pMenuTitleNumbers;
            menuTitleIds = pMenuTitleIds;
            calculatedMenuTitleNumbers = pCalculatedMenuTitleNumbers;

            menuNodes = pMenuNodes;

            menuRoot = pMenuRoot;
        }

        #endregion

        #region Override di metodi standard
        /// <summary>
        /// Empty when there is no root; otherwise the unindented dump from ToFullString.
        /// </summary>
        public override string ToString()
        {
            string result = "";

            if (this.menuRoot != null)
                result = this.menuRoot.ToFullString();

            return result;
        }

        /// <summary>
        /// Returns null, not an empty list, when there is no root; otherwise the indented lines
        /// from ToStrings, starting at level 0.
        /// </summary>
        public List<string> ToStrings()
        {
            List<string> result = null;
            int level = 0;

            if (this.menuRoot != null)
            {
                result = new List<string>();

                this.menuRoot.ToStrings(ref result, ref level);
            }

            return result;
        }

        #endregion

    }
}
