using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GigaTouch.ConfigurationFile
{
    /// <summary>
    /// The project list of the projects settings file (the Projects element of ProjectsXml), one
    /// Project element per entry.
    /// </summary>
    public class ProjectsConfigurationXml
    {
        private List<ProjectConfigurationXml> projects = new List<ProjectConfigurationXml>();

        [XmlElement("Project")]
        public List<ProjectConfigurationXml> Projects
        {
            get { return projects; }
            set { projects = value; }
        }

        public ProjectsConfigurationXml()
        {
        }
    }

    /// <summary>
    /// One project: where its sources are, its menus and MMIs, the names of its language files
    /// and how its menu directives are written.
    /// </summary>
    public class ProjectConfigurationXml
    {
        private string name = "";
        private string projectRootPath = "";
        private string cpuProjectFullName = "";
        private string messageFilesPath = "";
        private string messageFileName = "";
        private bool addDirectivesForGigaVirtualNodes = false;
        private bool hasCompressedStrings = false;
        private bool usesCompressedStrings = false;
        private GigaTouchGlobal.MenuStrutDirectiveFormat menuStrutDirectiveFormat = GigaTouchGlobal.MenuStrutDirectiveFormat.FourFields;
        private GigaTouchGlobal.MenuSetupDirectiveFormat menuSetupDirectiveFormat = GigaTouchGlobal.MenuSetupDirectiveFormat.FiveFields;
        private List<MenuConfigurationXml> menus = null;
        private List<ProjectMMIConfigurationXml> mmis = null;
        private List<string> languageNames = null;

        [XmlAttribute("Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlAttribute("ProjectRootPath")]
        public string ProjectRootPath
        {
            get { return projectRootPath; }
            set { projectRootPath = value; }
        }

        [XmlAttribute("CpuProjectFullName")]
        public string CpuProjectFullName
        {
            get { return cpuProjectFullName; }
            set { cpuProjectFullName = value; }
        }

        [XmlAttribute("MessageFilesPath")]
        public string MessageFilesPath
        {
            get { return messageFilesPath; }
            set { messageFilesPath = value; }
        }

        /// <summary>
        /// Empty when the messages are a folder of files rather than one file.
        /// </summary>
        [XmlAttribute("MessageFileName")]
        public string MessageFileName
        {
            get { return messageFileName; }
            set { messageFileName = value; }
        }

        [XmlAttribute("AddDirectivesForGigaVirtualNodes")]
        public bool AddDirectivesForGigaVirtualNodes
        {
            get { return addDirectivesForGigaVirtualNodes; }
            set { addDirectivesForGigaVirtualNodes = value; }
        }

        [XmlAttribute("HasCompressedStrings")]
        public bool HasCompressedStrings
        {
            get { return hasCompressedStrings; }
            set { hasCompressedStrings = value; }
        }

        [XmlAttribute("UsesCompressedStrings")]
        public bool UsesCompressedStrings
        {
            get { return usesCompressedStrings; }
            set { usesCompressedStrings = value; }
        }

        [XmlAttribute("MenuStrutDirectiveFormat")]
        public GigaTouchGlobal.MenuStrutDirectiveFormat MenuStrutDirectiveFormat
        {
            get { return menuStrutDirectiveFormat; }
            set { menuStrutDirectiveFormat = value; }
        }

        [XmlAttribute("MenuSetupDirectiveFormat")]
        public GigaTouchGlobal.MenuSetupDirectiveFormat MenuSetupDirectiveFormat
        {
            get { return menuSetupDirectiveFormat; }
            set { menuSetupDirectiveFormat = value; }
        }

        [XmlElement("Menu")]
        public List<MenuConfigurationXml> Menus
        {
            get { return menus; }
            set { menus = value; }
        }

        [XmlElement("MMI")]
        public List<ProjectMMIConfigurationXml> MMIs
        {
            get { return mmis; }
            set { mmis = value; }
        }

        /// <summary>
        /// Paired by position with the languages of the MMI (see MenuPreparationPopup).
        /// </summary>
        [XmlElement("LanguageName")]
        public List<string> LanguageNames
        {
            get { return languageNames; }
            set { languageNames = value; }
        }

        public ProjectConfigurationXml()
        {
        }

        /// <summary>
        /// Name and root folder, then one line per menu, e.g. "Mirante (c:\_DA\Mirante\)".
        /// </summary>
        public override string ToString()
        {
            string str = name + " (" + projectRootPath + ")";

            if (menus != null)
            {
                for (int i = 0; i < menus.Count; i++)
                {
                    str += Environment.NewLine + "\t" + menus[i].ToString();
                }
            }

            return str;
        }
    }

    /// <summary>
    /// Help ids of the menu titles: each entry pairs a title tag (STR_MENU_...) with its help id.
    /// </summary>
    public class HelpDictionaryXml
    {
        private List<HelpDictionaryEntryXml> entries = new List<HelpDictionaryEntryXml>();

        [XmlElement("Entry")]
        public List<HelpDictionaryEntryXml> Entries
        {
            get { return entries; }
            set { entries = value; }
        }

        public HelpDictionaryXml()
        {
        }
    }

    public class HelpDictionaryEntryXml
    {
        private string tag = "";
        private string helpId = "";

        [XmlAttribute("Tag")]
        public string Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        [XmlAttribute("HelpId")]
        public string HelpId
        {
            get { return helpId; }
            set { helpId = value; }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor.
        /// </summary>
        public HelpDictionaryEntryXml()
        {
        }

        public HelpDictionaryEntryXml(string pTag, string pHelpId)
        {
            tag = pTag;
            helpId = pHelpId;
        }

        public override string ToString()
        {
            return tag + " = " + helpId;
        }
    }

    /// <summary>
    /// Menu directives written as they are for the virtual nodes of the machine (see
    /// ProjectsXml.CreateStandardProjectsConfiguration), in five or six fields.
    /// </summary>
    public class FixedDirectivesXml
    {
        private List<FixedDirectiveXml> directives = new List<FixedDirectiveXml>();

        [XmlElement("Directive")]
        public List<FixedDirectiveXml> Directives
        {
            get { return directives; }
            set { directives = value; }
        }

        /// <summary>
        /// Every directive as a five-field line (no function).
        /// </summary>
        [XmlIgnore]
        public List<string> DirectiveStrings5
        {
            get { return directives.ConvertAll(d => d.ToDirective(false)); }
        }

        /// <summary>
        /// Every directive as a six-field line (the function last).
        /// </summary>
        [XmlIgnore]
        public List<string> DirectiveStrings6
        {
            get { return directives.ConvertAll(d => d.ToDirective(true)); }
        }

        public FixedDirectivesXml()
        {
        }
    }

    /// <summary>
    /// One fixed directive: the directive keyword, then the fields of a menu node as
    /// ProjectMenuItem.ToDirective writes them (name, sub menu, next menu, title tag, help id and
    /// function).
    /// </summary>
    public class FixedDirectiveXml
    {
        private string directive = "";
        private string name = "";
        private string subMenuName = "";
        private string nextMenuName = "";
        private string menuTitleTag = "";
        private int helpId = 0;
        private string function = "";

        [XmlAttribute("Directive")]
        public string Directive
        {
            get { return directive; }
            set { directive = value; }
        }

        [XmlAttribute("Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlAttribute("SubMenu")]
        public string SubMenuName
        {
            get { return subMenuName; }
            set { subMenuName = value; }
        }

        [XmlAttribute("NextMenu")]
        public string NextMenuName
        {
            get { return nextMenuName; }
            set { nextMenuName = value; }
        }

        [XmlAttribute("TitleTag")]
        public string MenuTitleTag
        {
            get { return menuTitleTag; }
            set { menuTitleTag = value; }
        }

        [XmlAttribute("HelpId")]
        public int HelpId
        {
            get { return helpId; }
            set { helpId = value; }
        }

        [XmlAttribute("Function")]
        public string Function
        {
            get { return function; }
            set { function = value; }
        }

        /// <summary>
        /// XmlSerializer needs this parameterless constructor.
        /// </summary>
        public FixedDirectiveXml()
        {
        }

        public FixedDirectiveXml(string pDirective, string pName, string pSubMenuName, string pNextMenuName, string pMenuTitleTag, int pHelpId, string pFunction)
        {
            directive = pDirective;
            name = pName;
            subMenuName = pSubMenuName;
            nextMenuName = pNextMenuName;
            menuTitleTag = pMenuTitleTag;
            helpId = pHelpId;
            function = pFunction;
        }

        /// <summary>
        /// E.g. "SETUP_MENU (MenuTec_GIGA, MenuTec_GIGA_1, , 12.223, 9000)", with ", NONE_FUNCTION"
        /// before the bracket when pWithFunction is set.
        /// </summary>
        public string ToDirective(bool pWithFunction)
        {
            return directive + " (" + name + ", " + subMenuName + ", " + nextMenuName + ", " + menuTitleTag + ", " + helpId.ToString() +
                   (pWithFunction ? ", " + function : "") + ")";
        }

        public override string ToString()
        {
            return ToDirective(true);
        }
    }
}
