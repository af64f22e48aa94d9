///<summary>This class manages the data related to the projects that are managed by GigaTouch .
///	   WARNING: this file must be manually UTF-8
///</summary>
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using GigaTouch.GTGlobal;
using System.Xml.Schema;
using System.Xml.Xsl;

namespace GigaTouch.ConfigurationFile
{
    /// <summary>
    /// Holds the projects configuration that XmlSerializer reads and writes under a
    /// ProjectsConfiguration root: a version, an export flag, include files to skip, compiler
    /// defines, the project list, a help dictionary and fixed directives. Every constructor goes
    /// through Init_ProjectsXml, which sets the version to the global default, so a read file
    /// changes it only if it has a FileVersion attribute. CreateStandardProjectsConfiguration
    /// builds the built-in defaults. MergeStandardProjectsConfiguration folds those defaults into
    /// the loaded projects. The lookup methods then find a project by name, by name plus root
    /// folder, or by root folder alone through IdentifyProject.
    /// </summary>
    [XmlRoot("ProjectsConfiguration")]
    public class ProjectsXml
    {
        #region ATTRIBUTI

        /// <summary>
        /// Backing field shared by both version properties. Each constructor sets it to the global
        /// default, so it is null only if a caller assigns null through ProjectsFileVersion; the
        /// string property then reports it as an empty string.
        /// </summary>
        private FlexibleVersion projectsFileVersion = null;
        /// <summary>
        /// Init_ProjectsXml does not touch this field, so it starts false under each constructor.
        /// It changes only through ExportDefines, which is also how XmlSerializer sets it when the
        /// attribute is present.
        /// </summary>
        private bool exportDefines = false;
        /// <summary>
        /// Include file names, stored with their angle brackets as part of the text. Null after the
        /// parameterless constructor. CreateStandardProjectsConfiguration, and so also
        /// MergeStandardProjectsConfiguration, replaces it with a new list, which drops anything
        /// read from a file.
        /// </summary>
        private List<string> includeFilesToIngore = null;
        /// <summary>
        /// Compiler defines for the whole configuration. Like the include list, it is null until
        /// set, and it is rebuilt from built-in values whenever CreateStandardProjectsConfiguration
        /// runs, whatever was loaded before.
        /// </summary>
        private List<Define> compilerDefines = null;
		/// <summary>
		/// Container of the loaded project list. While it is null,
		/// MergeStandardProjectsConfiguration merges and adds no projects, and GetProjectIndex and
		/// both GetProject lookups report not found.
		/// </summary>
		ProjectsConfigurationXml projects = null;
		/// <summary>
		/// Replaced by a new object on every call to CreateStandardProjectsConfiguration. The
		/// method writes this field directly, while the projects and directives it builds are only
		/// handed back through out parameters.
		/// </summary>
		HelpDictionaryXml helpDictionary = null;
		/// <summary>
		/// After MergeStandardProjectsConfiguration this always holds the standard directive set
		/// built by CreateStandardProjectsConfiguration, whatever a loaded file contained.
		/// </summary>
		FixedDirectivesXml fixedDirectives = null;

#endregion

#region PROPRIETA'
        /// <summary>
        /// The version travels to and from XML only through this string, written as the FileVersion
        /// attribute of the root element. The typed property below is excluded from serialization.
        /// </summary>
        [XmlAttribute("FileVersion")]
        public string ProjectsFileVersionString
        {
            get
            {
                // A null version comes out as an empty string rather than null, so the getter
                // never hands XmlSerializer or other callers a null value.
                string ret = "";
                if (projectsFileVersion != null)
                { ret = projectsFileVersion.ToString(); }
                return ret;
            }
            set
            {
                // Each assignment builds a new FlexibleVersion from the text, replacing the
                // default set by the constructor. How empty or badly formed text is handled is
                // decided by the FlexibleVersion constructor.
                projectsFileVersion = new FlexibleVersion(value);
            }
        }//public string ProjectsFileVersionString

        /// <summary>
        /// Excluded from XML so the version is not written twice. Code works with this typed value;
        /// files carry the string form above, and both read and write the same field.
        /// </summary>
        [XmlIgnore]
        public FlexibleVersion ProjectsFileVersion
        {
            get { return projectsFileVersion; }
            set { projectsFileVersion = value; }
        }//public FlexibleVersion ProjectsFileVersion

        /// <summary>
        /// Root-element attribute. XmlSerializer sets only attributes that are present, so a file
        /// without it leaves the field at its false initializer.
        /// </summary>
        [XmlAttribute("ExportDefines")]
        public bool ExportDefines
        {
            get { return exportDefines; }
            set { exportDefines = value; }
        }

        /// <summary>
        /// Because XmlElement is applied to a list, each string becomes its own IncludeFileToIgnore
        /// element directly under the root, with no wrapper element, in list order.
        /// </summary>
        [XmlElement("IncludeFileToIgnore")]
        public List<string> IncludeFilesToIgnore
        {
            // Returns the stored list itself, so a caller that adds to or removes from it changes
            // this configuration directly.
            get { return includeFilesToIngore; }
            set { includeFilesToIngore = value; }
        }

        /// <summary>
        /// Same flat layout as the include files: one CompilerDefine element per Define, repeated
        /// under the root in list order.
        /// </summary>
        [XmlElement("CompilerDefine")]
        public List<Define> CompilerDefines
        {
            get { return compilerDefines; }
            set { compilerDefines = value; }
        }

        /// <summary>
        /// The project entries live in the inner Projects list of this object.
        /// MergeStandardProjectsConfiguration, GetProjectIndex and both GetProject lookups walk
        /// that list after checking that this object is not null.
        /// </summary>
        [XmlElement("Projects")]
		public ProjectsConfigurationXml Projects
        {
            get { return projects; }
            set { projects = value; }
        }

        /// <summary>
        /// Serialized as one HelpDictionary element. A merge replaces the object behind it, because
        /// CreateStandardProjectsConfiguration writes a new dictionary to the field on every call.
        /// </summary>
        [XmlElement("HelpDictionary")]
		public HelpDictionaryXml HelpDictionary
        {
            get { return helpDictionary; }
            set { helpDictionary = value; }
        }

        /// <summary>
        /// Serialized as one FixedDirectives element. Whatever a file supplied here is swapped for
        /// the standard set the next time MergeStandardProjectsConfiguration runs.
        /// </summary>
        [XmlElement("FixedDirectives")]
		public FixedDirectivesXml FixedDirectives
        {
            get { return fixedDirectives; }
            set { fixedDirectives = value; }
        }

#endregion PROPRIETA'

#region COSTRUTTORI
        /// <summary>
        /// Parameterless constructor, which XmlSerializer needs to create the root object before
        /// filling it. It leaves every list and sub-object null and sets only the default version,
        /// so anything absent from the file stays null.
        /// </summary>
        public ProjectsXml()
        {
            Init_ProjectsXml(null, null, null, null, null);
        }
		/// <summary>
		/// Wraps existing projects, help dictionary and fixed directives. The include files and
		/// compiler defines stay null until assigned or rebuilt.
		/// </summary>
		public ProjectsXml(ProjectsConfigurationXml pProjects, HelpDictionaryXml pHelpDictionary, FixedDirectivesXml pFixedDirectives)
        {
			Init_ProjectsXml(null, null, pProjects, pHelpDictionary, pFixedDirectives);
        }
		/// <summary>
		/// Full constructor. There is no version parameter, so the version is still set to the
		/// global default and must be set afterwards if another one is wanted.
		/// </summary>
		public ProjectsXml(List<string> pIncludeFilesToIgnore, List<Define> pCompilerDefines, ProjectsConfigurationXml pProjects, HelpDictionaryXml pHelpDictionary, FixedDirectivesXml pFixedDirectives)
        {
			Init_ProjectsXml(pIncludeFilesToIgnore, pCompilerDefines, pProjects, pHelpDictionary, pFixedDirectives);
        }
		/// <summary>
		/// Shared body of all three constructors. Reference assignments do not copy, so the lists
		/// and objects passed in are shared with the caller, and later changes on either side show
		/// on both. exportDefines is deliberately left as it is.
		/// </summary>
		void Init_ProjectsXml(List<string> pIncludeFilesToIgnore, List<Define> pCompilerDefines, ProjectsConfigurationXml pProjects, HelpDictionaryXml pHelpDictionary, FixedDirectivesXml pFixedDirectives)
		{
            // Assigned before and regardless of the other arguments, so no instance starts without
            // a version, even when every argument is null.
            projectsFileVersion = GigaTouchGlobal.DefaultValue_Version;
			includeFilesToIngore = pIncludeFilesToIgnore;
			compilerDefines = pCompilerDefines;
			projects = pProjects;
			helpDictionary = pHelpDictionary;
			fixedDirectives = pFixedDirectives;
		}
#endregion

#region METODI
        /// <summary>
        /// Delegates to object equality. Two instances are equal only when they are the same
        /// object, however alike their projects, defines or directives are.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool ret = false;

            ret = base.Equals(obj);

            return ret;
        }//public override bool Equals(object obj)

        /// <summary>
        /// Paired with Equals: both use object identity, which keeps equal objects with equal hash
        /// codes in dictionaries and hash sets. Changing one without the other would break that
        /// pairing.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }//public override int GetHashCode()

        /// <summary>
        /// Builds a text listing with every project, then every help entry, then every fixed
        /// directive, each on its own line through that item's own ToString. Each item is preceded
        /// by a newline, so any non-empty result starts with one. With all three parts null the
        /// result is empty. Version, export flag, include files and defines are not included.
        /// </summary>
        public override string ToString()
        {
            string str = "";

			// A null section is skipped. A non-null section must have a non-null inner list,
			// because its Count is read without a further check.
			if (projects != null)
			{
				for (int i = 0; i < projects.Projects.Count; i++)
				{
					// Reads through the Projects property, which returns the same object as the
					// field tested above, so the null check also covers this access.
					str += Environment.NewLine + Projects.Projects[i].ToString();
				}
			}
			if (helpDictionary != null)
			{
				for (int i = 0; i < helpDictionary.Entries.Count; i++)
				{
					str += Environment.NewLine + helpDictionary.Entries[i].ToString();
				}
			}
			if (fixedDirectives != null)
			{
				for (int i = 0; i < fixedDirectives.Directives.Count; i++)
				{
					str += Environment.NewLine + fixedDirectives.Directives[i].ToString();
				}
			}
			// Example: one project and two directives, with no help dictionary, give newline,
			// project text, newline, first directive, newline, second directive.
			return str;
        }//public override string ToString()


        /// <summary>
        /// Builds the built-in default configuration and returns it in two ways. The include files,
        /// compiler defines and help dictionary are written into this instance's fields, replacing
        /// what was there. The project list and fixed directives are created new and returned
        /// through pProjects and pFixedDirectives, leaving the projects and fixedDirectives fields
        /// untouched. Each project is built in the same order: name, paths and flags, a Menus list
        /// with one MenuConfigurationXml per menu type, optional MMIs and language names, then it
        /// is appended to pProjects.
        /// </summary>
        public void CreateStandardProjectsConfiguration(out ProjectsConfigurationXml pProjects, out FixedDirectivesXml pFixedDirectives)
        {
            // Two reused cursors. Every project and menu block assigns a new object before setting
            // properties, so an object already appended is never changed by the next block.
            // Dropping one of those new calls would overwrite an entry already in the list.
            ProjectConfigurationXml project = null;
            MenuConfigurationXml menu = null;
            // A new list on every call, so repeated calls do not pile up duplicates. A call also
            // discards include files read from a file.
            includeFilesToIngore = new List<string>();
            includeFilesToIngore.Add("<StdLib.h>");
            includeFilesToIngore.Add("<string.h>");
            includeFilesToIngore.Add("<StdIO.h>");
            // Same replacement rule as the include files: any loaded defines are dropped and only
            // these three remain.
            compilerDefines = new List<Define>();
            // 4294967295 is 2^32 - 1 and 255 is 2^8 - 1, the largest unsigned 32-bit and 8-bit
            // values, which matches the names they are stored under.
            compilerDefines.Add(new Define("UINT_MAX", 4294967295));
            compilerDefines.Add(new Define("UCHAR_MAX", 255));
            // Value 1. The two CHECK_VIS_MENU defines attached to most menus below carry 0
            // instead.
            compilerDefines.Add(new Define("CHECK_VIS_MENU_SEMPRE", 1));
            // Projects.Add is called on this object right after construction with no list
            // assigned, so ProjectsConfigurationXml must create its Projects list when
            // constructed.
            pProjects = new ProjectsConfigurationXml();

            //
            //progetto ClickClick
            //
            project = new ProjectConfigurationXml();
            // First project. The root folder is what IdentifyProject and the name-plus-folder
            // lookup compare against. The folder part of CpuProjectFullName is what a merge keeps
            // from a loaded project. The first four projects set AddDirectivesForGigaVirtualNodes
            // to false and every later one sets it to true.
            project.Name = "ClickClick";
            project.ProjectRootPath = "c:\\_DA\\solista\\";
            project.CpuProjectFullName = "c:\\_DA\\solista\\_Cpu\\solista\\FuTest338.prj";
            project.MessageFilesPath = "";
            project.AddDirectivesForGigaVirtualNodes = false;
            project.Menus = new List<MenuConfigurationXml>();
			menu = new MenuConfigurationXml();
            // Menu Type is the key a merge uses to match a standard menu with a loaded one. Within
            // each project in this method every type appears at most once, so each standard menu
            // has at most one loaded counterpart.
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\solista\\_Cpu\\solista\\MenuTec.c";
			// IdKeys holds one or more keys per menu. Most menus here carry one key; the third
			// project's three menus carry two each.
			menu.IdKeys = new List<string>();
			menu.IdKeys.Add("MenuTec");
            menu.Flags = new List<Define>();
            // Each Define carries a name, a value and DefineSource.dsDefine. These two flags with
            // value 0 appear on every menu built here except the last project's two menus, which
            // carry GESTIONE_STRINGHE_COMPRESSE instead.
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            // The menu is appended only after all its properties are set; from here on the menu
            // variable is free for the next block.
            project.Menus.Add(menu);
            project.MMIs = new List<ProjectMMIConfigurationXml>();
            // Each MMI is built from two strings. A merge matches MMIs by their Name property, so
            // a standard MMI reaches a loaded project only if no loaded MMI has the same Name.
            project.MMIs.Add(new ProjectMMIConfigurationXml("Ferrara", "CCLandscape"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Lioni", "CCPortrait"));
            // Appended once complete. After this the object is reached only through pProjects, so
            // reassigning the project variable in the next block does not affect it.
            pProjects.Projects.Add(project);

            //
            //progetto Mirante
            //
            project = new ProjectConfigurationXml();
            // Second project, with the same shape as the first: one tech menu with key MenuTec,
            // the two standard flags, and two MMIs.
            project.Name = "Mirante";
            project.ProjectRootPath = "c:\\_DA\\Mirante\\";
            project.CpuProjectFullName = "c:\\_DA\\Mirante\\_Cpu\\MichosCPU\\MichosCPU.prj";
            project.MessageFilesPath = "";
            project.AddDirectivesForGigaVirtualNodes = false;
            project.Menus = new List<MenuConfigurationXml>();
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\Mirante\\_Cpu\\MichosCPU\\MenuTec.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("MenuTec");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            project.MMIs = new List<ProjectMMIConfigurationXml>();
            project.MMIs.Add(new ProjectMMIConfigurationXml("Mirante", "MMI_Michos"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Mirante 2.0", "MMI_Michos2_0"));
            pProjects.Projects.Add(project);

            //
            //progetto Karisma
            //
            project = new ProjectConfigurationXml();
            // Third project: three menus instead of one, all reading the same source file and
            // differing only in Type and in their flags, plus a single MMI assigned after the
            // menus.
            project.Name = "Karisma";
            project.ProjectRootPath = "c:\\_DA\\NewHoReCa\\";
            project.CpuProjectFullName = "c:\\_DA\\NewHoReCa\\Prog\\FuTest.prj";
            project.MessageFilesPath = "";
            project.AddDirectivesForGigaVirtualNodes = false;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Karisma Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\NewHoReCa\\Prog\\MenuTec.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("MenuTec");
            // Both MenuTec and Menu are kept as keys for each of this project's menus, in that
            // order.
            menu.IdKeys.Add("Menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            
            // The tech, clean and usb menus of this project each list two of the three defines
            // MENU_PROG, MENU_LAV and MENU_USB. Tech leaves out MENU_PROG, clean leaves out
            // MENU_LAV and usb leaves out MENU_USB; all three also carry the two CHECK_VIS_MENU
            // flags.
            menu.Flags.Add(new Define("MENU_LAV", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("MENU_USB", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Karisma Clean
            menu = new MenuConfigurationXml();
            // Same file and keys as the tech menu above, but a different Type. Because the merge
            // matches menus by Type, it is treated as a separate menu and added to a loaded
            // project that has no clean menu.
            menu.Type = GigaTouchGlobal.MenuType.mtClean;
            menu.FullFileName = "c:\\_DA\\NewHoReCa\\Prog\\MenuTec.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("MenuTec");
            menu.IdKeys.Add("Menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("MENU_PROG", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("MENU_USB", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Karisma Usb
            menu = new MenuConfigurationXml();
            // Third menu on the same file, with its own Type. A loaded project of this name that
            // already has a usb menu keeps its own and ignores this one.
            menu.Type = GigaTouchGlobal.MenuType.mtUsb;
            menu.FullFileName = "c:\\_DA\\NewHoReCa\\Prog\\MenuTec.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("MenuTec");
            menu.IdKeys.Add("Menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("MENU_PROG", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("MENU_LAV", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------


            project.MMIs = new List<ProjectMMIConfigurationXml>();
            // A single MMI for this project. The MMIs list is created after the menus, but since
            // each block sets a different property the order of the two blocks does not change the
            // result.
            project.MMIs.Add(new ProjectMMIConfigurationXml("Karisma", "Usb_4_Ts"));
           pProjects.Projects.Add(project);
            //
            //progetto CantoTouch
            //
            project = new ProjectConfigurationXml();
            // Fourth project. It shares its root folder and CPU project with the sixth project. A
            // merge tells them apart by name; IdentifyProject, which knows only the root, resolves
            // that root to whichever of the two it checks first.
            project.Name = "CantoTouch";
            project.ProjectRootPath = "c:\\_DA\\NewAstro\\";
            project.CpuProjectFullName = "c:\\_DA\\NewAstro\\_Cpu\\NewSpazio\\InstantCPU.prj";
            project.MessageFilesPath = "";
            project.AddDirectivesForGigaVirtualNodes = false;
            // Language names are kept in the order added. This project and the last one are the
            // only ones in this method given a LanguageNames list, and the two lists differ in
            // length and order.
            project.LanguageNames = new List<string>();
            project.LanguageNames.Add("Italiano");
            project.LanguageNames.Add("Inglese");
            project.LanguageNames.Add("Spagnolo");
            project.LanguageNames.Add("Tedesco");
            project.LanguageNames.Add("Francese");
            project.LanguageNames.Add("Portoghese");
            project.LanguageNames.Add("Polacco");
            project.LanguageNames.Add("Catalano");
            project.LanguageNames.Add("Slovacco");
            project.LanguageNames.Add("Ceco");
            project.LanguageNames.Add("Russo");
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto CantoTouch Tec
            menu = new MenuConfigurationXml();
            // Four menus with four distinct types. The tech, usb and touch menus read one source
            // file and the filler menu reads another; each menu has its own single key.
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\NewAstro\\_Cpu\\NewSpazio\\MenuTecTouch.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("MenuTec");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto CantoTouch Car
            menu = new MenuConfigurationXml();
            // Filler menu. Matching in the merge is by Type, so this entry fills in only for a
            // loaded project of this name that has no filler menu.
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\NewAstro\\_Cpu\\NewSpazio\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto CantoTouch Usb
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtUsb;
            menu.FullFileName = "c:\\_DA\\NewAstro\\_Cpu\\NewSpazio\\MenuTecTouch.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("usb_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto CantoTouch Touch
            menu = new MenuConfigurationXml();
            // Touch menu on the same file as the tech and usb menus, told apart from them only by
            // Type and key.
            menu.Type = GigaTouchGlobal.MenuType.mtTouch;
            menu.FullFileName = "c:\\_DA\\NewAstro\\_Cpu\\NewSpazio\\MenuTecTouch.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("touch_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            project.MMIs = new List<ProjectMMIConfigurationXml>();
            // The longest MMI list in this method. Because the merge keys MMIs on Name, adding an
            // entry here makes it appear in a loaded project of this name that has an MMIs list
            // but lacks that name. Removing one here does not remove it from loaded
            // configurations.
            project.MMIs.Add(new ProjectMMIConfigurationXml("Classico", "Usb 4 Ts"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Batteria", "Usb 4 Ts Batteria"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Batteria blue", "Usb 4 Ts Batteria blue"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Batteria LANBENEX", "Usb 4 Ts Batteria LANBENEX"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Batteria BRASANOR", "Usb 4 Ts Batteria BRASANOR"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Batteria TTI", "Usb 4 Ts Batteria TTI"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Batteria Tower", "Usb 4 Ts Batteria Tower"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Batteria Nuova grafica 2016", "Usb 4 Ts TS2 batteria nuova grafica"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Talvavio", "Usb 4 Ts Talvavio"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Talvavio TSB", "Usb 4 Ts Talvavio TSB"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Talvavio TSD", "Usb 4 Ts Talvavio TSD"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Tordetix", "Usb 4 Ts Ext x Tordetix"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Dalteno", "Usb 4 Ts Dalteno"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Dalteno TSLN+ 2016", "Usb 4 Ts Dalteno TSLN+"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Renlalix", "Usb 4 Ts Renlalix"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Pellarel A", "Usb 4 Ts Pellarel A"));
            project.MMIs.Add(new ProjectMMIConfigurationXml("Pellarel TS2", "Usb 4 Ts TS2 Pellarel"));
            pProjects.Projects.Add(project);

            //
            //progetto BrioUP
            //
            project = new ProjectConfigurationXml();
            // Fifth project, the first with AddDirectivesForGigaVirtualNodes set to true and a
            // MessageFilesPath without a drive. Its tech-plus-filler pair of menus is the set
            // every later project has at least.
            project.Name = "BrioUP";
            project.ProjectRootPath = "c:\\_DA\\NewBrio\\";
            project.CpuProjectFullName = "c:\\_DA\\NewBrio\\NewBrio\\MS_000\\Brio3RYCpu.prj";
            project.MessageFilesPath = "SkNewB\\SkMV_000\\string_brioup";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto BrioUP Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\NewBrio\\NewBrio\\MS_000\\MenuPrg_up.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("prg_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto BrioUP Car
            menu = new MenuConfigurationXml();
            // Filler menu with its own file and key. A loaded project of this name keeps its own
            // filler menu if it has one, whatever its file or key.
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\NewBrio\\NewBrio\\MS_000\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("man_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Canto
            //
            project = new ProjectConfigurationXml();
            // Sixth project: same root folder and CPU project as the fourth but a different name
            // and menus. The merge matches projects by name, so both stay as separate entries.
            project.Name = "Canto";
            project.ProjectRootPath = "c:\\_DA\\NewAstro\\";
            project.CpuProjectFullName = "c:\\_DA\\NewAstro\\_Cpu\\NewSpazio\\InstantCPU.prj";
            project.MessageFilesPath = "_SkMacc\\SkMcNwSp\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Canto Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\NewAstro\\_Cpu\\NewSpazio\\MenuTec.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("MenuTec");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Canto Car
            menu = new MenuConfigurationXml();
            // The file name is written here in a different letter case from the tech menu's. Menu
            // matching in the merge uses Type only, so this does not affect which menus are added.
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\NewAstro\\_Cpu\\NewSpazio\\menuman.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Opera
            //
            project = new ProjectConfigurationXml();
            // This project and the next two are built alike apart from their names: same root, CPU
            // project, message path and menus. Each still gets its own entry, because projects are
            // matched by name.
            project.Name = "Opera";
            project.ProjectRootPath = "c:\\_DA\\Solista\\";
            project.CpuProjectFullName = "c:\\_DA\\Solista\\_Cpu\\Concerto\\ConcertoCpu.prj";
            project.MessageFilesPath = "_SkMacc\\SkMk\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Opera Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\Solista\\_Cpu\\Concerto\\MenuTec.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("MenuTec");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Opera Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\Solista\\_Cpu\\Concerto\\menuman.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Opera FBI
            //
            project = new ProjectConfigurationXml();
            // Name containing a space. Both name comparisons in this class, the exact one in the
            // merge and the upper-cased one in the lookups, treat the space as an ordinary
            // character, so the lookup id must include it.
            project.Name = "Opera FBI";
            project.ProjectRootPath = "c:\\_DA\\Solista\\";
            project.CpuProjectFullName = "c:\\_DA\\Solista\\_Cpu\\Concerto\\ConcertoCpu.prj";
            project.MessageFilesPath = "_SkMacc\\SkMk\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Opera FBI Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\Solista\\_Cpu\\Concerto\\MenuTec.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("MenuTec");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Opera FBI Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\Solista\\_Cpu\\Concerto\\menuman.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Concerto
            //
            project = new ProjectConfigurationXml();
            // Third of the three alike projects. A loaded configuration may have any subset of
            // them; each one missing is appended by the merge on its own.
            project.Name = "Concerto";
            project.ProjectRootPath = "c:\\_DA\\Solista\\";
            project.CpuProjectFullName = "c:\\_DA\\Solista\\_Cpu\\Concerto\\ConcertoCpu.prj";
            project.MessageFilesPath = "_SkMacc\\SkMk\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Concerto Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\Solista\\_Cpu\\Concerto\\MenuTec.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("MenuTec");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Concerto Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\Solista\\_Cpu\\Concerto\\menuman.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Solista
            project = new ProjectConfigurationXml();
            // Tenth project, which also sets HasCompressedStrings and UsesCompressedStrings. Only
            // this project and the last one set them here. The merge copies both onto the loaded
            // project of the same name, so other loaded projects get whatever a new
            // ProjectConfigurationXml has by default.
            project.Name = "Solista";
            project.ProjectRootPath = "c:\\_DA\\Solista\\";
            project.CpuProjectFullName = "c:\\_DA\\Solista\\_Cpu\\solista\\FuTest338.prj";
            project.MessageFilesPath = "_SkMacc\\SkMk\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.HasCompressedStrings = true;
            project.UsesCompressedStrings = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Solista Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\Solista\\_Cpu\\solista\\MenuTec.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("MenuTec");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Solista Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\Solista\\_Cpu\\solista\\menuman.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Krea
            project = new ProjectConfigurationXml();
            // Eleventh project, same root, CPU project and message path as the tenth, without the
            // compressed-string flags.
            project.Name = "Krea";
            project.ProjectRootPath = "c:\\_DA\\Solista\\";
            project.CpuProjectFullName = "c:\\_DA\\Solista\\_Cpu\\solista\\FuTest338.prj";
            project.MessageFilesPath = "_SkMacc\\SkMk\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Krea Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\Solista\\_Cpu\\solista\\MenuTec.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("MenuTec");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Krea Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\Solista\\_Cpu\\solista\\menuman.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Festival
            project = new ProjectConfigurationXml();
            // From this project on, the tech menu key is tec_menu and the filler key car_menu. The
            // message path here is a relative folder shared by the following projects on the same
            // root.
            project.Name = "Festival";
            project.ProjectRootPath = "c:\\_DA\\SnakAndFood\\";
            project.CpuProjectFullName = "c:\\_DA\\SnakAndFood\\Festival\\cpu\\FuOs_4M.prj";
            project.MessageFilesPath = "Lingue\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Festival Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Festival\\Miscellanea\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Festival Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Festival\\Miscellanea\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);
            //
            //progetto Festival Classic
            project = new ProjectConfigurationXml();
            // Same root, CPU project, message path and menus as the previous project, with only
            // the name different. The two are kept apart only by name.
            project.Name = "Festival Classic";
            project.ProjectRootPath = "c:\\_DA\\SnakAndFood\\";
            project.CpuProjectFullName = "c:\\_DA\\SnakAndFood\\Festival\\cpu\\FuOs_4M.prj";
            project.MessageFilesPath = "Lingue\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Festival Classic Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Festival\\Miscellanea\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Festival Classic Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Festival\\Miscellanea\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto SambaTop
            project = new ProjectConfigurationXml();
            // Its CPU project sits in a different folder from the previous two. When a loaded
            // project's CPU folder differs from this one, the merge keeps the loaded folder but
            // takes this file name.
            project.Name = "SambaTop";
            project.ProjectRootPath = "c:\\_DA\\SnakAndFood\\";
            project.CpuProjectFullName = "c:\\_DA\\SnakAndFood\\Samba\\Top\\Cpu\\FuOs_4M.prj";
            project.MessageFilesPath = "Lingue\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto SambaTop Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto SambaTop Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);
            //
            //progetto Samba Classic
            project = new ProjectConfigurationXml();
            // Its CPU project is in another folder, but the menus read the same shared files as
            // the previous project. Those files are not compared by the merge, which matches menus
            // by Type only.
            project.Name = "Samba Classic";
            project.ProjectRootPath = "c:\\_DA\\SnakAndFood\\";
            project.CpuProjectFullName = "c:\\_DA\\SnakAndFood\\Samba\\Classic\\Cpu\\FuOs_4M.prj";
            project.MessageFilesPath = "Lingue\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Samba Classic Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Samba Classic Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto SambaTop-Touch
            project = new ProjectConfigurationXml();
            // Same CPU folder as the fourteenth project but a different file name. A loaded
            // project whose CPU file lies in that same folder keeps its own file name, because the
            // merge rewrites the path only when the folders differ.
            project.Name = "SambaTop-Touch";
            project.ProjectRootPath = "c:\\_DA\\SnakAndFood\\";
            project.CpuProjectFullName = "c:\\_DA\\SnakAndFood\\Samba\\Top\\Cpu\\FuTest338.prj";
            project.MessageFilesPath = "Lingue\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto SambaTop-Touch Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto SambaTop-Touch Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto SambaTop-Touch Usb
            menu = new MenuConfigurationXml();
            // Usb menu added on top of the tech and filler pair, with a file and key of its own.
            // The next project repeats the same four menus.
            menu.Type = GigaTouchGlobal.MenuType.mtUsb;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\MenuTouch\\MenuUsbTouch.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("usb_menu_touch");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto SambaTop-Touch Touch
            menu = new MenuConfigurationXml();
            // Touch menu, the fourth distinct type for this project, so a merge can add up to four
            // menus here.
            menu.Type = GigaTouchGlobal.MenuType.mtTouch;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\MenuTouch\\MenuTouchTouch.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("touch_menu_touch");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            project.MMIs = new List<ProjectMMIConfigurationXml>();
            // One MMI, built like those of earlier projects.
            project.MMIs.Add(new ProjectMMIConfigurationXml("SambaTouch", "Usb 4 Ts"));
            pProjects.Projects.Add(project);

            //
            //progetto Orchestra-Touch
            project = new ProjectConfigurationXml();
            // Same four menus as the previous project. Its CPU project is a third file name in the
            // same folder, so the folder-only comparison in the merge treats all three alike.
            project.Name = "Orchestra-Touch";
            project.ProjectRootPath = "c:\\_DA\\SnakAndFood\\";
            project.CpuProjectFullName = "c:\\_DA\\SnakAndFood\\Samba\\Top\\Cpu\\OrchestraTS.prj";
            project.MessageFilesPath = "Lingue\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Orchestra-Touch Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Orchestra-Touch Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Orchestra-Touch Usb
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtUsb;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\MenuTouch\\MenuUsbTouch.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("usb_menu_touch");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Orchestra-Touch Touch
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTouch;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\MenuTouch\\MenuTouchTouch.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("touch_menu_touch");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            project.MMIs = new List<ProjectMMIConfigurationXml>();
            project.MMIs.Add(new ProjectMMIConfigurationXml("Orchestra", "Usb 4 Ts"));
            pProjects.Projects.Add(project);

            //
            //progetto Orchestra
            project = new ProjectConfigurationXml();
            // Tech and filler menus only. Its CPU project is in the same folder as the fifteenth
            // project's, under another file name.
            project.Name = "Orchestra";
            project.ProjectRootPath = "c:\\_DA\\SnakAndFood\\";
            project.CpuProjectFullName = "c:\\_DA\\SnakAndFood\\Samba\\Classic\\Cpu\\Orchestra.prj";
            project.MessageFilesPath = "Lingue\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Orchestra Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Orchestra Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Tango
            project = new ProjectConfigurationXml();
            // Another project on the same folder and shared menu files, told apart from its
            // neighbours by name and CPU file name.
            project.Name = "Tango";
            project.ProjectRootPath = "c:\\_DA\\SnakAndFood\\";
            project.CpuProjectFullName = "c:\\_DA\\SnakAndFood\\Samba\\Classic\\Cpu\\FuOs_Tango.prj";
            project.MessageFilesPath = "Lingue\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Tango Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Tango Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Melodia
            project = new ProjectConfigurationXml();
            // The next project repeats this one exactly apart from its name. Each is merged on its
            // own.
            project.Name = "Melodia";
            project.ProjectRootPath = "c:\\_DA\\SnakAndFood\\";
            project.CpuProjectFullName = "c:\\_DA\\SnakAndFood\\Samba\\Classic\\Cpu\\FuOs_Melodia.prj";
            project.MessageFilesPath = "Lingue\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Melodia Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Melodia Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Melodia SL
            project = new ProjectConfigurationXml();
            // Identical to the previous project except for its name, which is the only thing that
            // gives it a separate entry in a merge.
            project.Name = "Melodia SL";
            project.ProjectRootPath = "c:\\_DA\\SnakAndFood\\";
            project.CpuProjectFullName = "c:\\_DA\\SnakAndFood\\Samba\\Classic\\Cpu\\FuOs_Melodia.prj";
            project.MessageFilesPath = "Lingue\\";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Melodia SL Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Melodia SL Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\SnakAndFood\\Samba\\Miscellanea\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Diesis
            project = new ProjectConfigurationXml();
            // Own root folder with an empty message path, like the first four projects, but with
            // AddDirectivesForGigaVirtualNodes set to true.
            project.Name = "Diesis";
            project.ProjectRootPath = "c:\\_DA\\Diesis\\";
            project.CpuProjectFullName = "c:\\_DA\\Diesis\\Cpu_source\\FuOs.prj";
            project.MessageFilesPath = "";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Diesis Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\Diesis\\Cpu_source\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Diesis Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\Diesis\\Cpu_source\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);

            //
            //progetto Rock
            project = new ProjectConfigurationXml();
            // Another project with its own root and an empty message path, built on the
            // tech-plus-filler pattern.
            project.Name = "Rock";
            project.ProjectRootPath = "c:\\_DA\\Rock\\";
            project.CpuProjectFullName = "c:\\_DA\\Rock\\Lux\\Cpu\\FuOs_4M.prj";
            project.MessageFilesPath = "";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto Rock Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\Rock\\Lux\\Cpu\\MenuPrg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto Rock Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\Rock\\Lux\\Cpu\\MenuMan.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("CHECK_VIS_MENU_DA_IMPLEMENTARE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            menu.Flags.Add(new Define("CHECK_VIS_MENU_MAI", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            pProjects.Projects.Add(project);






            //
            //progetto KoroPrime
            //
            project = new ProjectConfigurationXml();
            // Last project, and the only one here that sets MessageFileName and the two directive
            // formats. Its root has no trailing backslash; every root comparison in this class
            // trims trailing backslashes, so that makes no difference.
            project.Name = "KoroPrime";
            project.ProjectRootPath = "c:\\_DA\\Koro";
            project.CpuProjectFullName = "c:\\_DA\\Koro_Cpu\\Koro\\KoroRY_539.prj";
            project.MessageFilesPath = "_Cpu\\Koro\\";
            project.MessageFileName = "StriMenu.c";
            project.AddDirectivesForGigaVirtualNodes = true;
            project.HasCompressedStrings = true;
            project.UsesCompressedStrings = true;
            // The merge copies these two formats, along with the compressed-string flags, onto a
            // loaded project of this name. For every other project it copies whatever a new
            // ProjectConfigurationXml holds.
            project.MenuStrutDirectiveFormat = GigaTouchGlobal.MenuStrutDirectiveFormat.FourFields;
            project.MenuSetupDirectiveFormat = GigaTouchGlobal.MenuSetupDirectiveFormat.SixFields;
            project.Menus = new List<MenuConfigurationXml>();
            //
            //progetto KoroPrime Tec
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtTech;
            menu.FullFileName = "c:\\_DA\\Koro_Cpu\\Koro\\Menuprg.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("tec_menu");
            menu.Flags = new List<Define>();
            // Both menus of this project carry only this define, not the two CHECK_VIS_MENU flags
            // the other menus carry.
            menu.Flags.Add(new Define("GESTIONE_STRINGHE_COMPRESSE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            //progetto KoroPrime Car
            menu = new MenuConfigurationXml();
            menu.Type = GigaTouchGlobal.MenuType.mtFiller;
            menu.FullFileName = "c:\\_DA\\Koro_Cpu\\Koro\\Menuman.c";
            menu.IdKeys = new List<string>();
            menu.IdKeys.Add("car_menu");
            menu.Flags = new List<Define>();
            menu.Flags.Add(new Define("GESTIONE_STRINGHE_COMPRESSE", 0, GigaTouchGlobal.DefineSource.dsDefine));
            project.Menus.Add(menu);
            //---------------
            project.LanguageNames = new List<string>();
            project.LanguageNames.Add("Italiano");
            project.LanguageNames.Add("Francese");
            project.LanguageNames.Add("Spagnolo");
            project.LanguageNames.Add("Inglese");
            project.LanguageNames.Add("Tedesco");
            project.LanguageNames.Add("Danese");
            project.LanguageNames.Add("Portoghese");
            project.LanguageNames.Add("Polacco");
            project.LanguageNames.Add("Olandese");
            project.LanguageNames.Add("Svedese");
            project.LanguageNames.Add("Norvegese");
            project.LanguageNames.Add("Ungherese");
            project.LanguageNames.Add("Russo");
            project.LanguageNames.Add("Rumeno");
            project.LanguageNames.Add("Giapponese");
            project.LanguageNames.Add("Ceco");
            project.LanguageNames.Add("Finlandese");
            project.LanguageNames.Add("Croato");
            project.LanguageNames.Add("Slovacco");
            project.LanguageNames.Add("Bulgaro");
            pProjects.Projects.Add(project);







            // Help entries are rebuilt from scratch on every call and stored in the field, not
            // returned. Each entry pairs a string id with a number given as text. Entries are only
            // appended, in the order written; the same id can be added more than once with
            // different numbers, and numbers are shared between ids. HelpDictionaryXml must create
            // its Entries list on construction, since Add is called on it at once.
            helpDictionary = new HelpDictionaryXml();
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SUPP_INF", "2000"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CLEAN", "2010" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET", "2020" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SOLVE", "2030" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CLEANING", "2050" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RINSING_COMP_MAC", "2060" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RINSING_MIXINGBOWLS", "2070" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RINSING_BREWER_1", "2080" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RINSING_BREWER_2", "2090" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ES_BREWER_WITH_TABLET", "2100" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RINSING_HOT_WATER", "2110" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RINSING_COLD_WATER", "2120" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RINSING_TEA_BREWER", "2125" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MAINTENANCE_NOTIFICATION", "2125" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MACHINE_INFO", "2130" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ERROR_EVENT_LOG", "2140" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CURRENT_STATUS", "2150" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ERROR_HISTORY", "2160" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EVENT_HISTORY", "2170" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SAVE_LOG_TO_USB", "2175"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SALES_AUDIT", "2180" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_AUDIT_ON_SCREEN", "2190" ));
            // An id added again later in the list; both entries are kept, each with its own
            // number, in the order added.
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SALES_AUDIT", "2200" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SALES_TOTAL_NUMBERS_TURNOVER", "2210" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SALES_TOTAL_NUMBERS_TURNOVER_FOR_DRINK", "2220" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SALES_TOTAL_NUMBERS_TURNOVER_FOR_GROUP", "2230" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FREE_VENDS_AUDIT", "2350" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FREE_VENDS_TOTAL_NUMBERS", "2360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FREE_VENDS_TOTAL_NUMBERS_FOR_DRINK", "2370" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEST_VENDS_AUDIT", "2400" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEST_VENDS_TOTAL_NUMBERS", "2410" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEST_VENDS_TOTAL_NUMBERS_FOR_DRINK", "2420" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASH_AUDIT", "2430" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASH_SALES", "2440" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COLLECTED_MONEY", "2450" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MONEY_TO_CASH_BOX", "2460" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DISPENSED_MONEY", "2470" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PAY_VEND_EXACT_CHANGE", "2480" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASH_OVERPAY", "2490" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TUBES", "2500" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASHLESS_AUDIT", "2520" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASHLESS_SALES", "2530" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASHLESS_SALES_FOR_USER_GROUPS", "2540" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASHLESS_MIXED_PAYMENT", "2550" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CREDITED_DEBITED_REVALUED_VALUES", "2560" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASHLESS_OVERPAY", "2570" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASHLESS_2_AUDIT", "2590" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASHLESS_SALES", "2600" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASHLESS_SALES_FOR_USER_GROUPS", "2610" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASHLESS_MIXED_PAYMENT", "2620" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CREDITED_DEBITED_REVALUED_VALUES", "2630" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASHLESS_OVERPAY", "2640" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TOKEN_AUDIT", "2660" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TOKEN_SALES", "2670" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_AUDIT_TRANSMIT", "2960" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LTT_LTO", "2970" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SETTINGS", "2971" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CONNECTION", "2972" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_USB_HANDHELD_LAPTOP_WIRE_OPEN", "2980" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TELEMETRY", "2990" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SETTINGS", "2991" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CONNECTION", "2992" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_STATUS", "3000" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_INSTALLATION_DATE_AND_TIME", "3010" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LAST_TIME_CLEANED", "3020" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_USAGE_IN_TIME", "3030" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ENERGY_SAVE_INFO", "3040" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRICE_DISCOUNT_INFO", "3050" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LEVEL_OF_CASH_BOX", "3060" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LAST_TIME_SALES_AUDIT_TX", "3070" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RUN_TIME_INFO_OF_MAIN_COMPONENTS", "3080" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BREWER_MODULE", "3090" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PUMP", "3100" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MIXER_MODULE", "3110" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VALVE", "3120" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CUP_MECHANISM", "3130" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VOLUMETRIC_DOSER", "3140" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GRINDER", "3150" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COIN_RETURN_MOTOR", "3160" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FLOW_METER", "3170" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TS_INFORMATION", "3190"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CLEANING_ADVICE", "3200" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ADVICE_NEXT_COMPLETE_CLEANING", "3210" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ADVICE_NEXT_ES_BREWER_CLEANING", "3130" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ADVICE_NEXT_TEA_BREWER_CLEANING", "3135" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ADVICE_NEXT_TEA_BREWER_REMOVE_FOR_CLEANING", "3136"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EVA_DTS_REPORT", "3140" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GLOBAL_EVA_DATA", "3150" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SOFTWARE_INFORMATION", "4860" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MAINTENANCE_INFORMATIONS", "4860"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LAYOUT_IN_USO", "4860"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BASIC_SETTINGS", "3160"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RECIPES", "3170" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CREATING_OR_MODIFYING_RECIPES", "3200" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRICE", "3210" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GLOBAL_PRICE", "3220" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_USERGROUP_PRICELIST", "3260" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_STANDARD_PRICELIST", "3300" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DISCOUNT_PRICELIST", "3300" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRESELECTION_DELTA_PRICE", "3340" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VEND_FUNCTION", "3350" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_DISC_PERIOD", "3360" ));
            // A run of eight ids sharing one number. The same eight ids are added again further
            // down with the same number.
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_1", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_2", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_3", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_4", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_5", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_6", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_7", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_8", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MENU_SELECTION", "3370" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_AUTOMATIC_RINSE", "3385" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_AUTOMATIC_INSTANT_EXTRA_RINSE", "3386"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MACHINE_SETTINGS", "3390" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BOILER_SETTINGS", "3400" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BOILER_STD_TEMPERATURE", "3410" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BOILER_BLOCK_TEMPERATURE", "3411" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BOILER_INSTALLATION", "3412" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BOILER_THR_PARAMETER", "3413" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIME_AND_DATA_SETTINGS", "3420" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_INSTALLATION_DATE", "3430" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DISPLAY", "3440" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIME", "3460"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEMPERATURE", "3470" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LANGUAGE", "3480" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CONTRAST_CONTROL", "3490" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SERVICE_NUMBER_TO_CALL", "3500" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MACHINE_NUMBER", "3510" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TOUCHSCREEN_CALIBRATION", "3520" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LOCATION", "3530" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROMOTIONAL_MESSAGE", "3540" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RUN_TIME_POP_UP", "3550" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ERRO_HANLING_OPT", "3551"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_BUTTON_ENABLE", "3552" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_PHONE_ENABLE", "3553" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SCREEN_SAVER", "3450" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CUP_SENSOR", "3560" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RUN_TIME_VENTILATOR", "3570" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BREWER_SETTINGS", "3580" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_Z4000", "3590" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MOVING_CUP_HOLDER_ARM", "3600" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_JUG", "3610" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_WASTE_BUCKET", "3640" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_NUMBER_OF_DRINKS_WHEN_FULL", "3650" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CALIBRATION", "3660" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GRINDERS", "3680"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GRINDER", "3685"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_REGOLAZ_MACINE", "3686"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANISTERS", "3690" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VALVES", "3700" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_REG_PRESSOSTATO", "3710" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ENERGY_SAVING", "3780" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ENERGY_SAVING_MANAGEMENT", "3790" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ENERGY_SAVING_TIME_BANDS", "3800" ));
            // Second run of the eight ids given earlier, with the same number again, so each of
            // these ids now has two entries.
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_1", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_2", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_3", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_4", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_5", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_6", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_7", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIMEBAND_8", "3360" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_WAKE_UP_DELTA_TIME", "3810"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DEEP", "3830" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SOFT", "3870" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_OPTIMIZED", "3870"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CLEANING_DELTA_TIME_ADVICE", "3900" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ADVICE_NEXT_COMPLETE_CLEANING_1", "3910" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ADVICE_NEXT_ES_BREWER_CLEANING_1", "3920" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ADVICE_NEXT_TEA_BREWER_CLEANING_1", "3930" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ADVICE_NEXT_TEA_BREWER_REMOVE_FOR_CLEANING_1", "3940"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANISTER_SETTINGS", "3921"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEA_BREWER_SETTINGS", "3900"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TB_MOUNTED_CLEANED", "3910"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEABREW_TO_UNMOUNT", "3921")); 
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEABREW_5_15_3", "3922"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEABREW_5_15_4", "3923"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEABREW_5_15_5", "3924"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MIXER_UNPACK", "3922" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MAINTENANCE_SETTINGS", "3922"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CONFIGURATION", "3930" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MACHINE_TYPE", "3940" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TYPE", "3950" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CUP_MECHANISM_PRESENCE", "3960" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_STIRRER_MECHANISM_PRESENCE", "3970" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_AUTOMATIC_CONFIGURATION", "3980" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_AUTOMATIC_ALL_UNITS_PRESENT", "3990" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FIRST_INSTALL_SETTINGS", "4000" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MACHINE_SELECTION_LAYOUT", "4010" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PREDEFINED_CONFIGURATION", "4020" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LINK_RECIPE_TO_SELECTION", "4030" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ALTERNATE_CANISTER_PROGRAM", "4040" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PARALLEL_CANISTER", "4050" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ALTERNATIVE_CANISTER", "4060" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PAYMENT_SYSTEM", "4070" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEMP_SETTINGS", "4080" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COIN_COMMON_PARAMETERS", "4230" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_VALIDATOR_COIN", "4120"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COINS_ACCEPTANCE_TABLE", "4120" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COINS_ACCEPTED", "4120" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COIN_ACC_EXACT_CHANGE", "4120" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ENABLE_MANUAL_DISCHARGE", "4120"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TOKEN_VALUES", "4180"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EXACT_CHANGE_PARAMETERS", "4170" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COINS_LEVEL", "4170"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_VALIDATOR_BILL", "4150" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BILL_ACCEPTANCE_TABLE", "4210" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BANKNOTE_ACCEPTED", "4210" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BILL_ACC_EXACT_CHANGE", "4210" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COUPON_VALUES", "4130" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CASHLESS", "4190" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEMP_SETTINGS", "4230" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_USERGROUP_PRICELIST_CASHLESS_1", "4230" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_USERGROUP_PRICELIST_CASHLESS_2", "4230" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CREDIT_CARD", "4230" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SMS", "4230" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SPECIAL_FUNCTION", "4240" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SAVE_CUSTOM_SETTING", "4250" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRODUCT_SELECTION", "4260" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_END_VEND_BEEP", "4270" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GRINDER_SETTINGS", "4280" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ON_OFF", "4290"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_OTHER_PARAMETERS_RELATED", "4300" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EVA_DTS_PH_LEVEL", "4320" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LANGUAGES", "4330" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MENU_MANAGEMENT", "4340" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PASSWORD_SETTING_BY_LEVEL", "4350" ));
            // The administrator and profile ids appear here numbered 4351 to 4358 and again below
            // numbered 4361 to 4368, one entry per id in each run.
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ADMINISTRATOR", "4351" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_1", "4352" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_2", "4353" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_3", "4354" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_4", "4355" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_5", "4356" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_6", "4357"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_7", "4358"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ENABLE_PROFILE", "4360" ));
            // Second run of the administrator and profile ids. Each id is added again with the
            // number ten above its first entry.
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ADMINISTRATOR", "4361" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_1", "4362" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_2", "4363" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_3", "4364" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_4", "4365" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_5", "4366" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_6", "4367"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PROFILE_7", "4368" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MENU_OPTION_LEVEL_STRUCT", "4380" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEMP_SETTINGS", "4385" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEST", "4390" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_INPUT_TEST", "4400" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EMPTY_BOILERS", "4410" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_OUTPUT_TEST", "4420" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BREWERS", "4430" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MOTORS", "4440" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VALVES", "4450" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GRINDER", "4460" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_OUTPUT_FANLIGHTS_TEST", "4470" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ASSEMBLY_TEST", "4471" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COMPONENT_TEST", "4480" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BREWERS", "4490" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MOTORS", "4500" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CUP_MECHANISM", "4510" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CUP_DROP", "4520" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GRINDER", "4530" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VALVES", "4540" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PUMP", "4550" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COMPLETE_SELECTION", "4560" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COIN_TUBES", "4570" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SBLOCCOBRACCINO", "4580" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SELECTION_PROGRAMMED", "4580" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FILL_MENU", "4590" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRODUCT", "4600" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SINGLE_CANISTER_REFILL", "4602"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GLOBAL_CANISTER_REFILL", "4603"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COIN_SYSTEM_TUBE_REFIL", "4610" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_MENU", "4620" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ERROR_LOG", "4630" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EVENT_LOG", "4640" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RUN_TIME_DATA", "4650" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_BACK_TO_FACTORY_SETTINGS", "4660" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_COUNTERS", "4670" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_SALES_AUDIT", "4680" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_CASH_AUDIT", "4690" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_TEST_AUDIT", "4700" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_CASH_BOX", "4710" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_COIN_MEC", "4720" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_GENERAL_COUNTERS", "4730" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_WASTE_BUCKET_COUNTER", "4735"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_MAINTENANCE_COUNTERS", "4735"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RES_GUA", "4736"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COMMUNICATION", "4740" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_TYPE", "4750" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_UPDATE_SOFTWARE", "4760" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CONFIG_UPDATE_BACKUP_COPY", "4770" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MACHINE_TO_DEVICE", "4780" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DEVICE_TO_MACHINE", "4790" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RECIPE_UPDATE_BACKUP_COPY", "4800" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MACHINE_TO_DEVICE", "4810" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DEVICE_TO_MACHINE", "4820" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SCREEN_DATA_UPDATE_BACKUP_COPY", "4830" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MACHINE_TO_DEVICE", "4840" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DEVICE_TO_MACHINE", "4850" ));
            
            // A second group starts here with numbers back in the 2000 range. Several of them
            // repeat numbers already given to ids above.
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GETTONIERE", "2000"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_GET", "2000"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESSUB", "2000"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIME_PRENOTAZIONE", "2000"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PNTDEC", "2000"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PREZZI", "2010"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRZ_SIN", "2020"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRZ_F0", "2040"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRZ_F1", "2050"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRZ_F2", "2060"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRZ_F3", "2070"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRZ_GLB", "2030"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FASCE", "2040"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FASCIA_1", "2050"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FASCIA_2", "2060"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FASCIA_3", "2070"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FASCIA_4", "2080"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_USER_GROUPS", "2045"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SELEZIONI", "2090"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SETACQ", "2095"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DOSIA", "2105"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FRULLINO", "2106"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DOSIFRULL", "2106"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MODFRULL", "2106"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TAREV", "2106"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SGOCCIOL", "2121"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SETPOL", "2110"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DOSIP", "2110"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TARDOS", "2130"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DOSIP_GLOB", "2110"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_SOGLIE_POLVERI", "3770"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_SET_SOGLIE_POLVERI", "3770"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_RESET_SOGLIE_POLVERI", "3770"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_VISUALIZZA_POLVERI", "3770"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_ACCESS", "2530"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ABIL_BICCH", "2531"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ABIL_ZUCC", "2532"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_ABIL_PALETTA", "2571"));
            // From here, one- and two-digit numbers appear between the four-digit ones. Numbers
            // are stored as text, so they are kept exactly as written.
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SGANCIO_BICCH", "1"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ABIL_SANS_SUCRE", "2"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_STATUS", "3"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SC_TASTO", "4"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VERIF_TASTO_SEL", "5"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CODICE_SEL_4_CIFRE", "6"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CICLO_CAFFE", "7"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CICLI_VELOX", "10"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PAR_DA", "2180"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DATA_ORA", "2190"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VISTEMP", "2020"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TIME_ON_OFF_UF", "2220"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GESTIONE_DB", "2210"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_INIT", "2220"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_WRITE_CUSTOM_INIT", "2230"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_READ_CUSTOM_INIT", "2241"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DISPLAY", "2270"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LINGUA", "2280"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MSGPROMO", "2300"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ABMSGPROMO", "2310"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_IMPMSGPROMO", "2320"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ABIMGPROMO", "2310"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_REG_KONTR", "2340"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_MONETA", "2346"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GESTIONE_MENU", "9"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PASSWORD", "2545"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_PASSWORD", "2370"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FL_PASSWORD", "2380"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ABIL_MENUCAR", "2390"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ABIL_TASTI_DIR_STAND_BY", "2392"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_GRUPPO_ES", "2410"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PREMACINATURA", "2420"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RISCALDA_GRUPPO", "11"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEMPO_RISCALDA_GRUPPO", "12"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LAVAGGI", "2559"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LAVAGGIO_MIX_AUTO", "2557"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_AB_LAVGRPAUTO", "2500"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RISC_MIX", "13"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RISC_MIX_TUBI", "14"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RISC_MIX_POMPA", "15"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RISC_MIX_CALD", "16"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RAFFR_MIX", "2520"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LAVAGGIO_MIXER", "2557"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LAVAGGIO_GRUPPO", "2559"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LAVAGGIO_MIX_GRES_AUTO", "18"));
            // An id already added earlier in this group, added again with the same number; both
            // entries stay in the list.
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_ACCESS", "2530"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TANICA", "2540"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FOTOCELLULA", "2550"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_JUG", "2570"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PWD_FREE_VENDING", "2558" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PWD_JUG_FACILITY", "2556" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PWD_BLOCCO_TASTIERA", "2578" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ASSEST_BICCH", "2580" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ENERGY_SAVING", "19" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_ENERGY_SAVING", "2630" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PARAM_ENRG_SAV", "2640" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PWD_ENERGY_SAVING", "20" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EROG_X_MAN", "2660" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MASTER_SLAVE", "2680" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_IMPOSTAZIONE", "2690" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SLAVE_PRICEHOLDING", "2700" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_REST_PREZZO_VIRT", "2710" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_MINISLAVE", "2720" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MONITOR", "2730" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VISUAL_INFO_SLAVE", "12" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CODICE_DA", "22" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CODICE_GEST", "2760" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DATA_INSTALLAZ", "2780" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VENTILATORE_PROG", "2790" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_NUM_MAX_CONT", "2794" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PWD_AZZERA_CNT", "2795" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_INFUSIONE_THE", "23" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CICLO_FLAVORS", "24" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRG_ABVARDOSE_PRIMOCAFFE", "25" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRE_GSM", "2796"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SOGLIE", "2796"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_CNT", "2797"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEST", "2800" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EROG_PRO", "2810" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SELCOMP", "2820" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SOLOA", "2830" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SOLOP", "2840" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SENZAACC", "2850" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SOLOACC", "2860" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FUNZ_SPEC", "2870" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_GIRO_GRP_EXP", "2880"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LAVGRPMAN", "2470" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_SGANCIO_DOSE", "2890" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_SVUOTAMENTO_CALD", "2900"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_INSTALLAZ_CALD", "2910"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FRESH_BREW", "27" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FB_ARRETE_x_MOB", "26" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_AUTOTEST", "2990" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_STAT", "3010" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CONTEL", "3120" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_BATTUTE", "3030" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RES_BAT_ACC", "3040" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ABIL_BATT_ACCNS", "3050" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EVADTS", "3060" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EVADTS_PROTOCOL", "3070" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MODE_EVA", "3080" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TYPE_EVA", "3085"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EVADTS_SERIAL_SPEED", "3090" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EVADTS_UNDEFINED_LENGTH", "4850" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EVADTS_CONN", "3100" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANCSTAT", "3220" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANCPARZ", "3230"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CTOTALE", "3280"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PASS_EVA", "3070"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SECURITY_EVA", "3070"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MODE_EVA", "3080"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RES_DATI_EVA", "3220"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RES_PAREVA", "3230"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RES_TOTEVA", "3280"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EVADTS_QRY", "28"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_STAT", "3110"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_CNTSEL", "3120"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_SSEL", "3130"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_TSEL", "3140"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_SELNUM", "3150"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_FASCE", "3160"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_SCONTI", "3170"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_GUASTI", "3180"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_GETT", "3190"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_AUDIT", "3200"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_INCAS", "3210"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANCSTAT", "3220"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANCPARZ", "3230"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CCONT", "3240"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CSCONTI", "3250"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CGUASTI", "3260"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CGETT", "3270"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CTOTALE", "3280"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_STAT_PZ", "3290"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANCSTAT_PZ", "3400"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_COMUNICAZIONE", "3630"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CHIAVE", "3640"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SETUP_KEY", "3650"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_READ_KEY", "3660"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_WRITE_KEY", "3670"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANCELLA_UNO", "3680"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANCELLA_TUTTI", "3690"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_STAT_KEY", "3700"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_WRITE_KEY", "3710"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANCELLA_UNO", "3720"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANCELLA_TUTTI", "3730"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SELECT_DA", "3735"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_USB", "29"));
            // Repeats an earlier entry with the same id and number; entries are appended without
            // checking for duplicates.
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SETUP_KEY", "3650"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_READ_USB", "31"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_WRITE_USB", "31"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_GUASTI", "3800"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LET_GUA", "3810"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RES_GUA", "3820"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_STORICO_GUA", "3830"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CANC_STORICO_GUA", "3835"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PWD_RESET_GUASTI", "3835"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FUNZ_TASTI_DIR_STAND_BY", "239" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VISUALIZZA", "21" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PRESEL", "38" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SENZA_BICC", "39" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ABIL_SELEZ", "40"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VARIA_DOSE", "41" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VARIA_PREZZO", "42" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EXT_ZUC", "43"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ZUCCH", "44" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MENO_ZUC", "45" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PLUS_ZUC", "46" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PIU_H2O", "47" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MENO_H2O", "48" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PLUS_POL", "49" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MENO_POL", "50" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VAR_POLV_CAF", "51" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EXTRA_LATTE", "51"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_JUG_PIU", "52"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_JUG_MENO", "53"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_MOKKA", "54" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RILASCIO_NEON", "55" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ABILITAZIONE_BOOST_EXP", "2430" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_NEWCH_ID", "2670"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_NUOVE_MACINE", "3830"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_TEST_MACINE", "3831"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_SVUOTA_AIR_BREAK", "2910"));
            // All remaining entries carry the number 0.
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SCIROPPI", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SCIROPPI_ADD_SCIROPPO", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SCIROPPI_CALC_SEL_SCIROPPO", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PUL_LINEE_SCIROPPO", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FREQUENZA_SCIROPPO", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_INNESCO_POMPE", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_WRITE_COPY_DB", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ORA_COPY_DB", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_FULL_OPEN_DOOR", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_EXT_LOAD", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DISK_TO_KEY", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PARAMETRI", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VER_ANTITAMP", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ELECTRONIC_LABEL", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ELECTRONIC_LABEL_ENA", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ELECTRONIC_LABEL_PRG", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SELECTION_DETAIL", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SELECTION_NAME", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ALLINEA_CAMME", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SHOW_SELECTION_NAME", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VARIE", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_DISPL_PREZZI", "0" ));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_AB_DISPL_PREZZI", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_ALL_CFG_DISPL_PREZZI", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SING_CFG_DISPL_PREZZI", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VISUAL_CFG_DISPL_PREZZI", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_GIRO_GRP_EXP_Lvzz", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_GIRO_NO_PRESS_Lvzz", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_PRG_GIRO_PRESS_Lvzz", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LAVGRPMAN_Lvzz", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SCIROPPI_CANC_SEL_SCIROPPO", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_TEMPO_INNESCO_POMPE", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PREALLARMI", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PARAM_FOTOC", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_T_ASSEST_SPIR", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_PAR_LOCK_DIR", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_LKDR_OR_UNLK", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_STAMPA_ERRFOT", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_STAMPA_ERRMOT", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_ERRFOT", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_VIS_ERRMOT", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_C_ERRMOT", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CODICE_LOCA", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_AB_FOOD", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_GESTIONE_SCADENZE", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_CHANGER_ACTIVATION_TIME", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SET_COLORI", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_SCHERMO", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_AB_SCHERMO", "0"));
            helpDictionary.Entries.Add(new HelpDictionaryEntryXml("STR_MENU_RESET_SCHERMO", "0"));

			// Fixed directives are returned through pFixedDirectives, not stored. Only
			// MergeStandardProjectsConfiguration puts them in the field. Directives.Add is called
			// at once, so FixedDirectivesXml must create that list on construction.
			pFixedDirectives = new FixedDirectivesXml();
			// Each directive takes seven arguments. The second argument of each later directive is
			// named by the one before: the first names the second in its third argument, the
			// second and third name the next in their fourth argument, and the last names none.
			// The integers rise from 9000 in steps of 10.
			pFixedDirectives.Directives.Add(new FixedDirectiveXml("SETUP_MENU", "MenuTec_GIGA", "MenuTec_GIGA_1", "", "12.223", 9000, "NONE_FUNCTION"));
			pFixedDirectives.Directives.Add(new FixedDirectiveXml("SETUP_MENU", "MenuTec_GIGA_1", "", "MenuTec_GIGA_2", "12.224", 9010, "NONE_FUNCTION"));
			pFixedDirectives.Directives.Add(new FixedDirectiveXml("SETUP_MENU", "MenuTec_GIGA_2", "", "MenuTec_GIGA_3", "12.225", 9020, "NONE_FUNCTION"));
			pFixedDirectives.Directives.Add(new FixedDirectiveXml("SETUP_MENU", "MenuTec_GIGA_3", "", "", "12.226", 9030, "NONE_FUNCTION"));
        }//public void CreateStandardProjectsConfiguration(...)

        // fa il merge dei progetti di configurazione in memoria con quelli standard
        public void MergeStandardProjectsConfiguration()
        {
			// Fresh default objects filled by CreateStandardProjectsConfiguration. Matched entries
			// are removed from them during the loops, which affects nothing else because no other
			// code holds them.
			ProjectsConfigurationXml standardProjects = null;
			FixedDirectivesXml standardFixedDirectives = null;
            // Reset before each inner search, so it tells only whether the current standard MMI or
            // menu was found.
            Boolean found = false;
            try
            {
                // Besides filling the two locals, this call replaces the include files, compiler
                // defines and help dictionary of this instance. A merge therefore always resets
                // those three to their built-in values, even when projects is null.
                CreateStandardProjectsConfiguration(out standardProjects, out standardFixedDirectives);
				// With no loaded project container, nothing is merged or appended; only the fixed
				// directives are replaced below.
				if (projects != null)
				{
					// Outer loop over loaded projects. Each one is compared against the standard
					// projects that no earlier loaded project has already claimed.
					for (int i = 0; i < projects.Projects.Count; i++)
					{
						for (int j = 0; j < standardProjects.Projects.Count; j++)
						{
                            // Case-sensitive name match, unlike the upper-cased comparisons in the
                            // lookup methods. A loaded project whose name differs only in case
                            // gets no standard values, and the standard one is appended as a
                            // separate entry.
                            if (projects.Projects[i].Name == standardProjects.Projects[j].Name)
							{
								// These four properties are always taken from the standard
								// project, so values edited in a loaded file are overwritten on
								// every merge.
								projects.Projects[i].MenuStrutDirectiveFormat = standardProjects.Projects[j].MenuStrutDirectiveFormat;
								projects.Projects[i].MenuSetupDirectiveFormat = standardProjects.Projects[j].MenuSetupDirectiveFormat;
								projects.Projects[i].HasCompressedStrings = standardProjects.Projects[j].HasCompressedStrings;
								projects.Projects[i].UsesCompressedStrings = standardProjects.Projects[j].UsesCompressedStrings;
								// MMIs are merged only when both sides have a list. A loaded
								// project with a null MMIs list stays without one.
								if (projects.Projects[i].MMIs != null && standardProjects.Projects[j].MMIs != null)
								{
									// For each standard MMI the loaded list is searched by Name. A
									// match removes the standard entry. No match appends a new
									// object built from the standard one. Example: loaded [A] and
									// standard [A, B]: at k=0, A is found and removed and k
									// returns to 0 with standard [B]; B is not found and a copy is
									// appended, giving loaded [A, B]. Loaded MMIs absent from the
									// standard set are kept.
									for (int k = 0; k < standardProjects.Projects[j].MMIs.Count; k++)
									{
										found = false;
										for (int l = 0; l < projects.Projects[i].MMIs.Count; l++)
										{
											if (projects.Projects[i].MMIs[l].Name == standardProjects.Projects[j].MMIs[k].Name)
											{
												found = true;
												standardProjects.Projects[j].MMIs.RemoveAt(k);
												// After RemoveAt the next entry has moved into slot
												// k. Stepping back keeps the loop's k++ from jumping
												// over it.
												k--;
												break;
											}
										}
										if (!found)
										{
											// A new object built from the standard one is added,
											// not the standard instance itself.
											projects.Projects[i].MMIs.Add(new ProjectMMIConfigurationXml(standardProjects.Projects[j].MMIs[k]));
										}
									}
								}
								// Menus follow the same add-only-if-missing rule but are matched
								// by Type, not by name. A loaded menu of the same type blocks the
								// standard one even if its file, keys or flags differ, and the
								// loaded settings are kept.
								if (projects.Projects[i].Menus != null && standardProjects.Projects[j].Menus != null)
								{
									for (int k = 0; k < standardProjects.Projects[j].Menus.Count; k++)
									{
										found = false;
										for (int l = 0; l < projects.Projects[i].Menus.Count; l++)
										{
											if (projects.Projects[i].Menus[l].Type == standardProjects.Projects[j].Menus[k].Type)
											{
												found = true;
												standardProjects.Projects[j].Menus.RemoveAt(k);
												k--;
												break;
											}
										}
										if (!found)
										{
											projects.Projects[i].Menus.Add(new MenuConfigurationXml(standardProjects.Projects[j].Menus[k]));
										}
									}
								}
								// Only the folder parts are compared. When they differ, the loaded
								// folder is kept and joined with the standard file name. When the
								// folders agree, the loaded file name is kept even if the standard
								// one differs. Example: loaded F\old.prj against standard
								// G\new.prj gives F\new.prj.
								if (SystemUtil.GetFilePath(projects.Projects[i].CpuProjectFullName) != SystemUtil.GetFilePath(standardProjects.Projects[j].CpuProjectFullName))
								{
									// TrimEnd followed by exactly one backslash gives a single
									// separator whether or not GetFilePath returns the folder with
									// a trailing one.
									projects.Projects[i].CpuProjectFullName = SystemUtil.GetFilePath(projects.Projects[i].CpuProjectFullName).TrimEnd('\\') + "\\" + SystemUtil.GetFileName_Ext(standardProjects.Projects[j].CpuProjectFullName);
								}
								// Removing the matched standard project keeps it from being
								// appended later and from matching a second loaded project of the
								// same name. The break moves on to the next loaded project.
								standardProjects.Projects.RemoveAt(j);
								break;
							}
						}
					}
					// What remains are standard projects with no loaded project of the same name.
					// They are appended after all loaded ones as the same objects, not copies.
					if (standardProjects != null && standardProjects.Projects.Count > 0)
					{
						projects.Projects.AddRange(standardProjects.Projects);
					}
                }
                // Outside the projects check, so the fixed directives are replaced by the standard
                // set on every successful merge and any directives read from a file are dropped.
                fixedDirectives = standardFixedDirectives;
			}//try
			catch (Exception exc)
            {
                // Errors are reported through WriteException and not rethrown. Changes made before
                // the failure stay in place, so the configuration may be left partly merged.
                GigaTouchGlobal.WriteException(exc);
            }
        }//public void MergeStandardProjectsConfiguration()

        /// <summary>
        /// Maps a root folder to a project name by comparing it, in a fixed order, against
        /// hard-coded roots; GetProject(string, out ProjectConfigurationXml) calls it. Both sides
        /// go through SystemUtil.RemoveDiskPath, upper-casing and removal of trailing backslashes.
        /// Each block after the first runs only while nothing has matched, so the first matching
        /// block sets the name. Returns Ok with that name, or UnknownProject with UNKNOWN.
        /// </summary>
        private GigaTouchGlobal.RetCodes IdentifyProject(string pCpuProjectFullName, out string pName)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.UnknownProject;
            // An out parameter must be assigned on every path, including the catch, so the
            // not-found name is set before anything can throw.
            pName = "UNKNOWN";
            // The parameter is replaced by its processed form, so every comparison below works on
            // the same value.
            pCpuProjectFullName = SystemUtil.RemoveDiskPath(pCpuProjectFullName);

            try
            {
                // Example: the first and seventh blocks compare against roots that differ only in
                // letter case. After ToUpper they are equal, so an input matching the seventh
                // block's root is already answered here.
                if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\solista\\").ToUpper().TrimEnd('\\'))
				{
                    pName = "ClickClick";
                    ret = GigaTouchGlobal.RetCodes.Ok;
                }
                // This guard, repeated before each later block, stops the chain at the first match
                // without nesting or early returns.
                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\Mirante\\").ToUpper().TrimEnd('\\'))
				 {
                        pName = "Mirante";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\NewHoReCa\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Karisma";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\NewAstro\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "CantoTouch";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\NewBrio\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "BrioUP";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    // Same root as the fourth block. It is checked only after that block has not
                    // matched the same input.
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\NewAstro\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Canto";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    // This block and the next four compare against one shared root, so an input
                    // equal to it is answered by the first of them to run.
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\Solista\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Opera";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\Solista\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Opera FBI";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\Solista\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Concerto";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\Solista\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Solista";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\Solista\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Krea";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    // This block and the next nine compare against one shared root. The order here
                    // differs from the creation order in CreateStandardProjectsConfiguration, and
                    // for a shared root it is this order that decides the name.
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\SnakAndFood\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Festival";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\SnakAndFood\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Festival Classic";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\SnakAndFood\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "SambaTop";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\SnakAndFood\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Orchestra-Touch";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\SnakAndFood\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Samba Classic";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\SnakAndFood\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "SambaTop-Touch";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\SnakAndFood\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Orchestra";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\SnakAndFood\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Tango";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\SnakAndFood\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Melodia";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\SnakAndFood\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Melodia SL";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    // A root used by no other block, so this name is reached only for this folder.
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\Diesis\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Diesis";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    // Another root of its own, checked only after every shared root above has
                    // failed to match.
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\Rock\\").ToUpper().TrimEnd('\\'))
					{
                        pName = "Rock";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }

                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    // The literal has no trailing backslash, unlike the others. TrimEnd on both
                    // sides makes that irrelevant.
                    if (pCpuProjectFullName.ToUpper().TrimEnd('\\') == SystemUtil.RemoveDiskPath("c:\\_DA\\Koro").ToUpper().TrimEnd('\\'))
					{
                        pName = "KoroPrime";
                        ret = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }//try
            catch (Exception exc)
            {
                // On an exception the return code is whatever WriteException returns, and pName
                // keeps the value it had when the exception was thrown.
                ret = GigaTouchGlobal.WriteException(exc);
            }
            return ret;
        }//private GigaTouchGlobal.RetCodes IdentifyProject(string pCpuProjectFullName, out string pName)

        /// <summary>
        /// Position of the first project whose name equals pProjectId, compared after ToUpper on
        /// both sides. Returns -1 when there is no container, no list or no match. pProjectId must
        /// not be null once the list has an element, because the predicate calls ToUpper on it.
        /// </summary>
        internal int GetProjectIndex(string pProjectId)
        {
            int ret = -1;

            if (projects != null && projects.Projects != null)
            {
                // FindIndex returns the index of the first match or -1, and stops at the first
                // match even if later names are also equal.
                ret = projects.Projects.FindIndex(delegate (ProjectConfigurationXml tmp)
                {
                    return tmp.Name.ToUpper() == pProjectId.ToUpper();
                });
            }// if (projects != null && projects.Projects != null)

            return ret;
        }//internal int GetProjectIndex(string pProjectId)

        /// <summary>
        /// Same match rule as GetProjectIndex, but returns the project itself or null. The object
        /// returned is the one held in the list, so changes to it change this configuration.
        /// </summary>
        internal ProjectConfigurationXml GetProject(string pProjectId)
        {
            ProjectConfigurationXml ret = null;

            if (projects != null && projects.Projects != null)
            {
                ret = projects.Projects.Find(delegate (ProjectConfigurationXml tmp)
                {
                    return tmp.Name.ToUpper() == pProjectId.ToUpper();
                });
            }// if (projects != null && projects.Projects != null)

            return ret;
        }//internal ProjectConfigurationXml GetProject(string pProjectId)

        /// <summary>
        /// Finds a project from a root folder alone. IdentifyProject turns the folder into a name,
        /// then the name-plus-folder lookup requires both that name and the same root. If the
        /// loaded project with that name has another root, the result is UnknownProject.
        /// </summary>
        internal GigaTouchGlobal.RetCodes GetProject(string pBaseFolder, out ProjectConfigurationXml pProject)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.UnknownProject;
            String name = "";

			// Assigned first so the out parameter has a value when IdentifyProject fails.
			pProject = null;
                // On failure, the code from IdentifyProject, such as UnknownProject or the code
                // returned after an exception, is passed straight back to the caller.
                ret = IdentifyProject(pBaseFolder, out name);
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // pBaseFolder is passed again, so the project found must also have that root
                    // folder and not merely the name.
                    ret = GetProject(name, pBaseFolder, out pProject);
                }

            return ret;
        }//internal GigaTouchGlobal.RetCodes GetProject(string pBaseFolder, out ProjectConfigurationXml pProject)

        /// <summary>
        /// Finds the first project whose name matches pDAName and whose root folder matches
        /// pBaseFolder, both compared after ToUpper. Roots also go through RemoveDiskPath and lose
        /// trailing backslashes. Example: a stored root ending in a backslash matches a query for
        /// the same folder written without one, in any letter case. Returns Ok with the project,
        /// otherwise UnknownProject with pProject null.
        /// </summary>
        internal GigaTouchGlobal.RetCodes GetProject(string pDAName, string pBaseFolder, out ProjectConfigurationXml pProject)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.UnknownProject;
            pProject = null;
            if (projects != null && projects.Projects != null)
            {
                pProject = projects.Projects.Find(delegate (ProjectConfigurationXml tmp)
                {
                    return tmp.Name.ToUpper() == pDAName.ToUpper() && SystemUtil.RemoveDiskPath(tmp.ProjectRootPath).TrimEnd('\\').ToUpper() == SystemUtil.RemoveDiskPath(pBaseFolder).TrimEnd('\\').ToUpper();
                });
            }// if (projects != null && projects.Projects != null)
            // Success depends only on whether Find returned a project; List.Find gives null when
            // nothing matches.
            if (pProject != null)
            {
                ret = GigaTouchGlobal.RetCodes.Ok;
            }
            return ret;
        }
#endregion METODI
    }//public class ProjectsXml
}//namespace GigaTouch.ConfigurationFile
