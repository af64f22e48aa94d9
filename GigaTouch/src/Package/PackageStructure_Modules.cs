/*
 * Holds a package's module list as objects that XmlSerializer can read and write. A Body names the
 * source binary and the safe box and wraps a Modules container, which wraps a list of Module
 * entries. Each Module keeps an index, a description, a destination path for Windows and one for
 * Linux, a type, a subtype, a safe-box index, a code and a selection flag. The enum-valued type
 * and subtype are written to XML as text attributes and parsed back through string properties.
 * Constructors in all three classes fall back to the same defaults on null input, and the ToString
 * overloads pass an indentation depth down each level.
 */
using GigaTouch.GTGlobal;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using VallaNex;
using GigaTouch.Package;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    /// <summary>
    /// One module entry of a package. XmlSerializer builds it with the public parameterless
    /// constructor and fills the attribute-tagged properties, while the enum properties stay hidden
    /// and travel only through their string forms.
    /// </summary>
    public class PackageStructure_Module
    {
        /// <summary>
        /// Index and IndexInSafeBox start at -1, the same value that the parameterless constructor
        /// and the null-input paths pass, so an entry never filled in reads -1 for both.
        /// </summary>
        private int index = -1;

        private string description = "";
        private string destination_Win = "";
        private string destination_Linux = "";
        private ModuleType type = ModuleType.Unknown;
        private VallaNexEnums.MMIModuleSubtype subType;
        private int indexInSafeBox = -1;
        /// <summary>
        /// Matches the code that every default-building path passes to
        /// Init_PackageStructure_Module.
        /// </summary>
        private string code = "FF";

        private bool selected;

        [XmlAttribute("Index")]
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        [XmlAttribute("Description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [XmlAttribute("WindowsDestination")]
        public string Destination_Win
        {
            // Both get and set turn null into an empty string, so serialization and the copy
            // constructor see "" instead of null even when a constructor wrote null straight into
            // the field.
            get { return (destination_Win == null ? "" : destination_Win); }
            set { destination_Win = (value == null ? "" : value); }
        }

        [XmlAttribute("LinuxDestination")]
        public string Destination_Linux
        {
            get { return (destination_Linux == null ? "" : destination_Linux); }
            set { destination_Linux = (value == null ? "" : value); }
        }

        /// <summary>
        /// The XML attribute "Type" is written from Type.ToString() and read back through this
        /// setter, so a value round-trips as long as the enum's name for it is one the setter
        /// accepts.
        /// </summary>
        [XmlAttribute("Type")]
        public string TypeString
        {
            get { return (Type.ToString()); }
            set
            {
                ModuleType e_ModuleType = ModuleType.Unknown;
                // Matching is case-sensitive and nothing is trimmed, unlike SubTypeString; another
                // name of a listed type (ToString may write "MTypeMMI" for Mmi) gives that type, and
                // any other text becomes Unknown.
                switch (value.ToString())
                {
                    case "Unknown":             e_ModuleType = ModuleType.Unknown;break;
                    case "Boot":                e_ModuleType = ModuleType.Boot;break;
                    case "Data":                e_ModuleType = ModuleType.Data;break;
                    case "EvaDts":              e_ModuleType = ModuleType.EvaDts;break;
                    case "Expansion":           e_ModuleType = ModuleType.Expansion;break;
                    case "Mmi":                 e_ModuleType = ModuleType.Mmi;break;
                    case "NewProgram":          e_ModuleType = ModuleType.NewProgram;break;
                    case "Program":             e_ModuleType = ModuleType.Program;break;
                    case "Reserved":            e_ModuleType = ModuleType.Reserved;break;
                    case "Setup":               e_ModuleType = ModuleType.Setup;break;
                    case "Statistics":          e_ModuleType = ModuleType.Statistics;break;
                    // Enum.IsDefined with a string compares against member names only, so numeric
                    // text such as "2" ends as Unknown. A defined name is kept only when its
                    // underlying value is not greater than Unknown's, and Enum.Parse runs twice on
                    // the same text, once to test it and once to produce it.
                    default:                    e_ModuleType = Enum.IsDefined(typeof(ModuleType), value) && (ModuleType)Enum.Parse(typeof(ModuleType), value) <= ModuleType.Unknown ? (ModuleType)Enum.Parse(typeof(ModuleType), value) : ModuleType.Unknown;break;
                }
                Type = e_ModuleType;
            }
        }

        /// <summary>
        /// The in-memory type. XmlIgnore keeps it out of the document because TypeString already
        /// writes the same value under "Type".
        /// </summary>
        [XmlIgnore]
        public ModuleType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Parses the XML "SubType" text leniently: leading and trailing spaces are removed (tabs
        /// and other whitespace are not), matching is case-sensitive, and several older names map
        /// onto current members.
        /// </summary>
        [XmlAttribute("SubType")]
        public string SubTypeString
        {
            get { return (SubType.ToString()); }
            set { 
                VallaNexEnums.MMIModuleSubtype e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.Unknown;
                switch (value.ToString().TrimStart(' ').TrimEnd(' '))
                {
                    case "Unknown": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.Unknown; break;
                    case "MMIStructure": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.MMIStructure; break;
                    case "AnimationsArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.AnimationsArchive; break;
                    case "PicturesArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.PicturesArchive; break;
                    case "SelectionsArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.SelectionsArchive; break;
                    case "FontsArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.FontsArchive; break;
                    case "Program": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.Program; break;
                    case "StartupPictures": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.StartupPictures; break;
                    case "UserInterfaceStructure": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure; break;
                    case "LayoutUIInfo": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.LayoutUIInfo; break;
                    case "MessagesArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.MessagesArchive; break;
                    case "ProgramModule": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.ProgramModule; break;
                    case "ApplicationModule": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.ApplicationModule; break;
                    case "FontsModule": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.FontsModule; break;
                    // Each alias maps two names to one member, so reading a document and writing
                    // it back changes the text. "MotherboardModule" comes back out as "CPUModule",
                    // "PeripheralsModule" as "MachineBoardModule", "SdCardModule" as "Free" and
                    // "FileSystemDataModule" as "Free1".
                    case "MotherboardModule": case "CPUModule": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.CPUModule; break;
                    case "PeripheralsModule": case "MachineBoardModule": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.MachineBoardModule; break;
                    case "SdCardModule": case "Free": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.Free; break;
                    case "FileSystemDataModule": case "Free1": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.Free1; break;
                    case "PlaylistArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.PlaylistArchive; break;
                    case "PlaylistSettings": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.PlaylistSettings; break;
                    case "LanguagesStructure": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.LanguagesStructure; break;
                    case "LanguagesArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.LanguagesArchive; break;
                    case "DatabaseStructure": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.DatabaseStructure; break;
                    case "ProductsInfoArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive; break;
                    case "ProductsSelectionArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive; break;
                    case "ProductsSettings": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.ProductsSettings; break;
                    case "CategoriesArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.CategoriesArchive; break;
                    case "CategoriesSettings": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.CategoriesSettings; break;
                    case "PromotionsArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.PromotionsArchive; break;
                    case "PromotionsSettings": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.PromotionsSettings; break;
                    case "PlanogramsArchive": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.PlanogramsArchive; break;
                    case "SMTPSettings": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.SMTPSettings; break;
                    case "QtOSLibraries": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.QtOSLibraries; break;
                    // Same alias pattern: both "QtOSLibraries" and "QtAndOSLibraries" read as
                    // QtOSLibraries, and "QtOSLibraries" is the text written back.
                    case "QtAndOSLibraries": e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.QtOSLibraries; break;
                    // Any text not listed, including a value that is empty or only spaces after
                    // trimming, becomes Unknown instead of failing the load.
                    default:
                        e_MMIModuleSubtype = VallaNexEnums.MMIModuleSubtype.Unknown;break;
                }
                SubType = e_MMIModuleSubtype;
            }
        }

        [XmlIgnore]
        public VallaNexEnums.MMIModuleSubtype SubType
        {
            get { return subType; }
            set { subType = value; }
        }

        [XmlAttribute("IndexInSafeBox")]
        public int IndexInSafeBox
        {
            get { return indexInSafeBox; }
            set { indexInSafeBox = value; }
        }

        [XmlAttribute("Code")]
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// Written as the "Selected" attribute, so the selection state is stored with the package.
        /// </summary>
        [XmlAttribute("Selected")]
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        /// <summary>
        /// Worked out on every read by passing Type and SubType to GigaTouchGlobal.IsMediaModule.
        /// It stores nothing, and XmlIgnore keeps it out of the document.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool IsMediaModule
        {
            get { return (GigaTouchGlobal.IsMediaModule(Type, SubType)); }
        }

        /// <summary>
        /// XmlSerializer needs this constructor. It starts from the default entry, then the
        /// serializer assigns each attribute through its property, so TypeString and SubTypeString
        /// parse the text.
        /// </summary>
        public PackageStructure_Module()
        {
            Init_PackageStructure_Module(
                -1, "", "", "", ModuleType.Unknown,
                VallaNexEnums.MMIModuleSubtype.Unknown, -1, "FF", false);
        }

        public PackageStructure_Module(int pId, string pDescription, string pDestination_Win, string pDestination_Linux,
			ModuleType pType, VallaNexEnums.MMIModuleSubtype pSubType, int pIndexInSafeBox, string pCode, bool pSelected)
        {
            Init_PackageStructure_Module(pId, pDescription, pDestination_Win, pDestination_Linux,
				pType, pSubType, pIndexInSafeBox, pCode, pSelected);
        }

        /// <summary>
        /// Shared by the constructors so the defaults live in one place. It writes fields directly,
        /// so unlike the Destination setters it keeps null arguments as null. Code goes through its
        /// property, which stores the value unchanged.
        /// </summary>
        private void Init_PackageStructure_Module(int pId, string pDescription, string pDestination_Win, string pDestination_Linux,
			ModuleType pType, VallaNexEnums.MMIModuleSubtype pSubType, int pIndexInSafeBox, string pCode, bool pSelected)
        {
            index = pId;

            description = pDescription;
            destination_Win = pDestination_Win;
            destination_Linux = pDestination_Linux;
            type = pType;
            subType = pSubType;
            indexInSafeBox = pIndexInSafeBox;
            Code = pCode;

            selected = pSelected;
        }

        /// <summary>
        /// Copies every field from pCopy through its getters, so a null destination in the source
        /// arrives as an empty string. A null pCopy yields the default entry instead of throwing.
        /// </summary>
        public PackageStructure_Module(PackageStructure_Module pCopy)
        {
            if (pCopy != null)
            {
                index = pCopy.Index;
                description = pCopy.Description;
                destination_Win = pCopy.Destination_Win;
                destination_Linux = pCopy.Destination_Linux;
                type = pCopy.Type;
                subType = pCopy.SubType;
                indexInSafeBox = pCopy.IndexInSafeBox;
                code = pCopy.Code;
                selected = pCopy.Selected;
            }
            else
            {
                Init_PackageStructure_Module(
                    -1, "", "", "", ModuleType.Unknown,
                    VallaNexEnums.MMIModuleSubtype.Unknown, -1, "FF", false);
            }
        }

        /// <summary>
        /// Builds an entry from an XML module record. Index, destinations and subtype come from
        /// pStructure_Module, while description, type, safe-box index, code and selection come from
        /// the arguments. If the record is null, all the other arguments are ignored and the
        /// default entry is built.
        /// </summary>
        public PackageStructure_Module(XmlCommon_Module pStructure_Module, string pDescription, ModuleType pType, int pIndexInSafeBox, string pCode, bool pSelected)
        {
            if (pStructure_Module != null)
            {
                index = pStructure_Module.Index;
                description = pDescription;
                destination_Win = pStructure_Module.Destination_Win;
                destination_Linux = pStructure_Module.Destination_Linux;
                type = pType;
                subType = pStructure_Module.SubType;
                indexInSafeBox = pIndexInSafeBox;
                code = pCode;

                selected = pSelected;
            }
            else
            {
                Init_PackageStructure_Module(
                    -1, "", "", "", ModuleType.Unknown,
                    VallaNexEnums.MMIModuleSubtype.Unknown, -1, "FF", false);
            }
        }

        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// Each entry begins with a newline plus tabLevel indentation from StringManager.AddTab, so
        /// when the container appends entries one after another, each lands on its own line. Type
        /// and SubType print through their string properties, giving the same text as the XML.
        /// </summary>
        public string ToString(int tabLevel)
        {
            return (Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) +
				"Module: Index=" + index.ToString() + "\t" +
				"  Description=" + description + 
				" Destination(WIN)=" + destination_Win.ToString() + 
				" Destination(LINUX)=" + destination_Linux.ToString() + 
				" Type=" + TypeString + 
				" SubType=" + SubTypeString + 
				" IndexInSafeBox=" + indexInSafeBox.ToString() +
				" Code=" + code);
        }
    }

    /// <summary>
    /// Container whose list XmlSerializer writes as repeated "Modules" elements of module entries.
    /// It always holds its own List instance and copies any list handed to it.
    /// </summary>
    public class PackageStructure_Modules
    {
        private List<PackageStructure_Module> modules;

        [XmlElement("Modules")]
        public List<PackageStructure_Module> Modules
        {
            get { return modules; }
            // Copies the incoming list, so later adds or removes on the caller's list do not reach
            // this container, though the module objects themselves are shared. List's copy
            // constructor throws ArgumentNullException when value is null.
            set { modules = new List<PackageStructure_Module>(value); }
        }

        public PackageStructure_Modules()
        {
            Init_PackageStructure_Modules(null);
        }

        public PackageStructure_Modules(List<PackageStructure_Module> pModules)
        {
            Init_PackageStructure_Modules(pModules);
        }

        private void Init_PackageStructure_Modules(List<PackageStructure_Module> pModules)
        {
            if (pModules != null)
            {
                modules = new List<PackageStructure_Module>(pModules);
            }
            else
            {
                modules = new List<PackageStructure_Module>();
            }
        }

        /// <summary>
        /// Builds a new List from pCopy's entries, so adding or removing entries in either
        /// container leaves the other unchanged, while both still point to the same
        /// PackageStructure_Module objects. A null pCopy gives an empty list.
        /// </summary>
        public PackageStructure_Modules(PackageStructure_Modules pCopy)
        {
            if (pCopy != null)
            {
                modules = new List<PackageStructure_Module>(pCopy.Modules);
            }
            else
            {
                Init_PackageStructure_Modules(null);
            }
        }

        public bool IsComplete()
        {
            bool isOk = true;

            return (isOk);
        }

        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// Writes a "Modules" header at tabLevel and each entry one level deeper. For example,
        /// ToString(0) gives "Modules" followed by one newline-led line per module at depth 1, and
        /// an empty list yields the header alone.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string strOut = "";
            if (modules != null)
            {
                strOut += GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "Modules";
                foreach (PackageStructure_Module o_PackageStructure_Module in modules)
                {
                    strOut += o_PackageStructure_Module.ToString(tabLevel + 1);
                }
            }
            return (strOut);
        }

        /// <summary>
        /// Appends pModule at the end with no null or duplicate check, so a null or the same entry
        /// can be added more than once. The result is RetCodes.Ok on every path.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddModule(PackageStructure_Module pModule)
        {
            int retCode = (int)GigaTouchGlobal.RetCodes.Ok;

            if (modules == null)
            { modules = new List <PackageStructure_Module>(); }
            if (modules != null)
            {
                modules.Add(pModule);
            }

            return ((GigaTouchGlobal.RetCodes)retCode);
        }
    }

    /// <summary>
    /// Root element "Body" of a package document. It carries the source binary and safe-box names
    /// as attributes and nests the module container.
    /// </summary>
    [XmlRootAttribute("Body")]
    public class PackageStructure_Body
    {
        private string sourceBinFullName;
        private string safeBoxName;

        private PackageStructure_Modules modules;

        [XmlAttribute("SourceBin")]
        public string SourceBinFullName
        {
            get { return sourceBinFullName; }
            set { sourceBinFullName = value; }
        }

        [XmlAttribute("SafeBox")]
        public string SafeBoxName
        {
            get { return safeBoxName; }
            set { safeBoxName = value; }
        }

        [XmlElement("Modules")]
        public PackageStructure_Modules Modules
        {
            get { return modules; }
            // Wraps the assigned value in a new container through the copy constructor, so the
            // body never shares a list with the caller. Assigning null leaves an empty container
            // rather than null.
            set { modules = new PackageStructure_Modules(value); }
        }

        [System.Xml.Serialization.XmlIgnore()]
        public bool IsObsolete
        {
            get
            {
                bool o_bIsObsolete = false;

                if ((modules != null) && (modules.Modules != null))
                {
                    foreach (PackageStructure_Module o_PackageStructure_Module in modules.Modules)
                    {
                        switch (o_PackageStructure_Module.SubType)
                        {
                            case VallaNexEnums.MMIModuleSubtype.ProgramModule:
                            case VallaNexEnums.MMIModuleSubtype.ApplicationModule:
                            case VallaNexEnums.MMIModuleSubtype.FontsModule:
                            case VallaNexEnums.MMIModuleSubtype.CPUModule:
                            case VallaNexEnums.MMIModuleSubtype.MachineBoardModule:
                                break;
                        }
                        if (o_bIsObsolete)
                        {
                            break;
                        }
                    }
                }

                return (o_bIsObsolete);
            }
        }

        /// <summary>
        /// Starts with empty names and an empty module container, which XmlSerializer then fills
        /// from the document's attributes and elements.
        /// </summary>
        public PackageStructure_Body()
        {
            Init_PackageStructure_Body("", "", null);
        }

        public PackageStructure_Body(string pSourceBinFullName, string pSafeBoxName, 
			PackageStructure_Modules pModules)
        {
            Init_PackageStructure_Body(pSourceBinFullName, pSafeBoxName, pModules);
        }

        private void Init_PackageStructure_Body(string pSourceBinFullName, string pSafeBoxName,
			PackageStructure_Modules pModules)
        {
            sourceBinFullName = pSourceBinFullName;
            safeBoxName = pSafeBoxName;

            // Always makes a fresh container, and a null pModules yields an empty one, so later
            // AddModule and ToString calls always find a list.
            modules = new PackageStructure_Modules(pModules);
        }

        /// <summary>
        /// Copies the names as strings and rebuilds the module container, so the copy has its own
        /// list holding the same module entries. A null pCopy gives the default body.
        /// </summary>
        public PackageStructure_Body(PackageStructure_Body pCopy)
        {
            if (pCopy != null)
            {
                sourceBinFullName = pCopy.SourceBinFullName;
                safeBoxName = pCopy.SafeBoxName;
                modules = new PackageStructure_Modules(pCopy.Modules);
            }
            else
            {
                Init_PackageStructure_Body("", "", null);
            }
        }

        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// The header line has no indentation, because tabLevel applies only to the nested
        /// container. For example, ToString(0) prints "Body: ...", then a new line with "Modules",
        /// then the module lines one level deeper.
        /// </summary>
        public string ToString(int tabLevel)
        {
            string strOut = "";

            strOut = "Body: SourceBinFullName=" + SourceBinFullName + " SafeBoxName=" + safeBoxName;
            if (modules != null)
            {
                strOut += Environment.NewLine + modules.ToString(tabLevel);
            }

            return (strOut);
        }

        /// <summary>
        /// Forwards to the container's AddModule and returns its code, creating a container first
        /// if none exists.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddModule(PackageStructure_Module pModule)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            if (modules == null)
            { modules = new PackageStructure_Modules(); }
            if (modules != null)
            {
                retCode = modules.AddModule(pModule);
            }

            return (retCode);
        }
    }
}
