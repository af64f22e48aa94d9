/*
 * Holds the description of a binary package as objects that XmlSerializer can read and write.
 * BinStructure_Body carries the source bin name, the safe box name and a BinStructure_Modules list
 * of BinStructure_Module entries. A module's enum values Type and SubType are marked XmlIgnore and
 * reach the XML through the string properties TypeString and SubTypeString, whose setters turn
 * text back into enum values and fall back to Unknown on text they do not match. Each class has a
 * copy constructor; copies build new lists but hold the same module objects, so editing a module
 * through one copy shows in the other. The ToString overloads nest: the body calls the list, and
 * the list calls each module with one more tab level.
 */
using VallaNex;
using VallaNexEnums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    #region BinStructure objects

    /// <summary>
    ///BinStructure_Module
    /// </summary>
    public class BinStructure_Module
    {
        #region Private
            /// <summary>
            /// These initial values match the defaults that the constructors pass to
            /// Init_BinStructure_Module: index -1, empty texts, Unknown type and subtype, safe box
            /// index -1, code "FF" and not selected.
            /// </summary>
            private int index = -1;
            private string description = "";
            private string destination_Win = "";
            private string destination_Linux = "";
            private ModuleType type = ModuleType.Unknown;
            private MMIModuleSubtype subType = MMIModuleSubtype.Unknown;
            private string code = "FF";
            private int indexInSafeBox = -1;
            private bool selected = false;
        #endregion

        #region Public
            /// <summary>
            /// Index
            /// </summary>
            [XmlAttribute("Index")]
            public int Index
            {
                get
                {
                    return index;
                }
                set
                {
                    index = value;
                }
            }

            /// <summary>
            /// Description
            /// </summary>
            [XmlAttribute("Description")]
            public string Description
            {
                get
                {
                    return description;
                }
                set
                {
                    description = value;
                }
            }

            /// <summary>
            /// Destination_Win
            /// </summary>
            [XmlAttribute("WindowsDestination")]
            public string Destination_Win
            {
                // Returns an empty string instead of null. The field can hold null because
                // Init_BinStructure_Module stores its argument without this check. The copy
                // constructor and ToString read through this getter, so they never see null.
                get
                {
                    if (destination_Win != null)
                    {
                        return destination_Win;
                    }
                    else
                    {
                        return "";
                    }
                }
                set
                {
                    // Null is stored as an empty string. The value is serialized as the
                    // WindowsDestination attribute.
                    destination_Win = (value == null) ? "" : value;
                }
            }

            /// <summary>
            /// Destination_Linux
            /// </summary>
            [XmlAttribute("LinuxDestination")]
            public string Destination_Linux
            {
                // Uses the same null handling as Destination_Win, for the LinuxDestination
                // attribute.
                get
                {
                    if (destination_Linux != null)
                    {
                        return destination_Linux;
                    }
                    else
                    {
                        return "";
                    }
                }
                set
                {
                    destination_Linux = (value == null) ? "" : value;
                }
            }

            /// <summary>
            /// Type
            /// </summary>
            [XmlAttribute("Type")]
            public string TypeString
            {
                // Writes the enum member name, which the setter below reads back.
                get
                {
                    return type.ToString();
                }
                // A null value throws at value.ToString(), before any name is compared.
                set
                {
                    // This is the XML form of Type: the getter writes the enum name, and the
                    // setter matches the exact, case-sensitive name, or another name of a listed
                    // type (ToString may write "MTypeMMI" for Mmi). For example "mmi" becomes
                    // Unknown, as does any other text.
                    switch (value.ToString())
                    {
                        case "Unknown":
                            {
                                type = ModuleType.Unknown;
                                break;
                            }
                        case "Boot":
                            {
                                type = ModuleType.Boot;
                                break;
                            }
                        case "Data":
                            {
                                type = ModuleType.Data;
                                break;
                            }
                        case "EvaDts":
                            {
                                type = ModuleType.EvaDts;
                                break;
                            }
                        case "Expansion":
                            {
                                type = ModuleType.Expansion;
                                break;
                            }
                        case "Mmi":
                            {
                                type = ModuleType.Mmi;
                                break;
                            }
                        case "NewProgram":
                            {
                                type = ModuleType.NewProgram;
                                break;
                            }
                        case "Program":
                            {
                                type = ModuleType.Program;
                                break;
                            }
                        case "Reserved":
                            {
                                type = ModuleType.Reserved;
                                break;
                            }
                        case "Setup":
                            {
                                type = ModuleType.Setup;
                                break;
                            }
                        case "Statistics":
                            {
                                type = ModuleType.Statistics;
                                break;
                            }
                        default:
                            {
                                // A name that ModuleType defines but no case above lists is kept
                                // only when its numeric value is not greater than Unknown's. A
                                // defined name with a larger value gives Unknown. So does any text
                                // that is not a member name, because Enum.IsDefined with a string
                                // compares names case-sensitively, and a number such as "3" is not
                                // a name.
                                type = Enum.IsDefined(typeof(ModuleType), value) && (ModuleType)Enum.Parse(typeof(ModuleType), value) <= ModuleType.Unknown ? (ModuleType)Enum.Parse(typeof(ModuleType), value) : ModuleType.Unknown;
                                break;
                            }
                    }
                }
            }

            /// <summary>
            /// Type
            /// </summary>
            [XmlIgnore]
            public ModuleType Type
            {
                // This is the enum view of the same field that TypeString exposes. XmlSerializer
                // skips it, so code sets the type here and XML sets it through TypeString.
                get
                {
                    return type;
                }
                set
                {
                    type = value;
                }
            }

            /// <summary>
            /// SubType
            /// </summary>
            [XmlAttribute("SubType")]
            public string SubTypeString
            {
                // Writes the enum member name of the subtype.
                get
                {
                    return subType.ToString();
                }
                // As with TypeString, a null value throws at value.ToString(). Only space
                // characters are trimmed, not tabs or line breaks, before the exact,
                // case-sensitive match. So " Program " gives Program, while "program" gives
                // Unknown.
                set
                {
                    switch (value.ToString().Trim(' '))
                    {
                        case "Unknown":
                            {
                                subType = MMIModuleSubtype.Unknown;
                                break;
                            }
                        case "MMIStructure":
                            {
                                subType = MMIModuleSubtype.MMIStructure;
                                break;
                            }
                        case "AnimationsArchive":
                            {
                                subType = MMIModuleSubtype.AnimationsArchive;
                                break;
                            }
                        case "PicturesArchive":
                            {
                                subType = MMIModuleSubtype.PicturesArchive;
                                break;
                            }
                        case "SelectionsArchive":
                            {
                                subType = MMIModuleSubtype.SelectionsArchive;
                                break;
                            }
                        case "FontsArchive":
                            {
                                subType = MMIModuleSubtype.FontsArchive;
                                break;
                            }
                        case "Program":
                            {
                                subType = MMIModuleSubtype.Program;
                                break;
                            }
                        case "StartupPictures":
                            {
                                subType = MMIModuleSubtype.StartupPictures;
                                break;
                            }
                        case "UserInterfaceStructure":
                            {
                                subType = MMIModuleSubtype.UserInterfaceStructure;
                                break;
                            }
                        case "LayoutUIInfo":
                            {
                                subType = MMIModuleSubtype.LayoutUIInfo;
                                break;
                            }
                        case "MessagesArchive":
                            {
                                subType = MMIModuleSubtype.MessagesArchive;
                                break;
                            }
                        case "ProgramModule":
                            {
                                subType = MMIModuleSubtype.ProgramModule;
                                break;
                            }
                        case "ApplicationModule":
                            {
                                subType = MMIModuleSubtype.ApplicationModule;
                                break;
                            }
                        case "FontsModule":
                            {
                                subType = MMIModuleSubtype.FontsModule;
                                break;
                            }
                        // Here and in the next two paired cases, two names lead to one value.
                        // "MotherboardModule" and "CPUModule" both give CPUModule,
                        // "PeripheralsModule" gives MachineBoardModule, "SdCardModule" gives Free
                        // and "FileSystemDataModule" gives Free1.
                        case "MotherboardModule":
                        case "CPUModule":
                            {
                                subType = MMIModuleSubtype.CPUModule;
                                break;
                            }
                        case "PeripheralsModule":
                        case "MachineBoardModule":
                            {
                                subType = MMIModuleSubtype.MachineBoardModule;
                                break;
                            }
                        case "SdCardModule":
                        case "Free":
                            {
                                subType = MMIModuleSubtype.Free;
                                break;
                            }
                        case "FileSystemDataModule":
                        case "Free1":
                            {
                                subType = MMIModuleSubtype.Free1;
                                break;
                            }
                        case "PlaylistArchive":
                            {
                                subType = MMIModuleSubtype.PlaylistArchive;
                                break;
                            }
                        case "PlaylistSettings":
                            {
                                subType = MMIModuleSubtype.PlaylistSettings;
                                break;
                            }
                        // These two labels are matched exactly as spelled here,
                        // "LaguagesStructure" and "LaguagesArchive". They set LanguagesStructure
                        // and LanguagesArchive.
                        case "LaguagesStructure":
                            {
                                subType = MMIModuleSubtype.LanguagesStructure;
                                break;
                            }
                        case "LaguagesArchive":
                            {
                                subType = MMIModuleSubtype.LanguagesArchive;
                                break;
                            }
                        case "DatabaseStructure":
                            {
                                subType = MMIModuleSubtype.DatabaseStructure;
                                break;
                            }
                        case "ProductsInfoArchive":
                            {
                                subType = MMIModuleSubtype.ProductsInfoArchive;
                                break;
                            }
                        case "ProductsSelectionArchive":
                            {
                                subType = MMIModuleSubtype.ProductsSelectionArchive;
                                break;
                            }
                        case "ProductsSettings":
                            {
                                subType = MMIModuleSubtype.ProductsSettings;
                                break;
                            }
                        case "CategoriesArchive":
                            {
                                subType = MMIModuleSubtype.CategoriesArchive;
                                break;
                            }
                        case "CategoriesSettings":
                            {
                                subType = MMIModuleSubtype.CategoriesSettings;
                                break;
                            }
                        case "PromotionsArchive":
                            {
                                subType = MMIModuleSubtype.PromotionsArchive;
                                break;
                            }
                        case "PromotionsSettings":
                            {
                                subType = MMIModuleSubtype.PromotionsSettings;
                                break;
                            }
                        case "PlanogramsArchive":
                            {
                                subType = MMIModuleSubtype.PlanogramsArchive;
                                break;
                            }
                        case "SMTPSettings":
                            {
                                subType = MMIModuleSubtype.SMTPSettings;
                                break;
                            }
                        // Either spelling gives QtOSLibraries.
                        case "QtOSLibraries":
                        case "QtAndOSLibraries":
                            {
                                subType = MMIModuleSubtype.QtOSLibraries;
                                break;
                            }
                        // Unlike TypeString, there is no Enum.Parse fallback here. Any text not
                        // listed above gives Unknown, even if MMIModuleSubtype has a member by
                        // that name.
                        default:
                            {
                                subType = MMIModuleSubtype.Unknown;
                                break;
                            }
                    }
                }
            }

            /// <summary>
            /// SubType
            /// </summary>
            [XmlIgnore]
            public MMIModuleSubtype SubType
            {
                // This is the enum view of the subtype. IsMediaModule reads it, and so does
                // BinStructure_Body.IsObsolete when it scans the modules.
                get
                {
                    return subType;
                }
                set
                {
                    subType = value;
                }
            }

            /// <summary>
            /// IndexInSafeBox
            /// </summary>
            [XmlAttribute("IndexInSafeBox")]
            public int IndexInSafeBox
            {
                get
                {
                    return indexInSafeBox;
                }
                set
                {
                    indexInSafeBox = value;
                }
            }
                    
            /// <summary>
            /// Code
            /// </summary>
            [XmlAttribute("Code")]
            public string Code
            {
                get
                {
                    return code;
                }
                // Stored as given, with no check of format or null. The default "FF" comes from
                // the constructors.
                set
                {
                    code = value;
                }
            }

            /// <summary>
            /// Selected
            /// </summary>
            [XmlAttribute("Selected")]
            public bool Selected
            {
                // Serialized as the Selected attribute, but ToString does not write it.
                get
                {
                    return selected;
                }
                set
                {
                    selected = value;
                }
            }

            /// <summary>
            /// IsMediaModule
            /// </summary>
            [XmlIgnore]
            public bool IsMediaModule
            {
                // True only for an Mmi module whose subtype is AnimationsArchive, PicturesArchive,
                // SelectionsArchive or PlaylistArchive. An Mmi module with any other subtype gives
                // false, and so does one of these subtypes under any type other than Mmi.
                get
                {
                    bool toReturn = false;
                    if(Type == ModuleType.Mmi &&
                       (this.SubType == MMIModuleSubtype.AnimationsArchive ||
                        this.SubType == MMIModuleSubtype.PicturesArchive ||
                        this.SubType == MMIModuleSubtype.SelectionsArchive ||
                        this.SubType == MMIModuleSubtype.PlaylistArchive ))
                    {
                        toReturn = true;
                    }
                    return toReturn;
                }
            }

        #endregion

        #region Constructor/Deconstructor
            /// <summary>
            /// deafult: UNKNOWN - Files not specified
            /// </summary>
            public BinStructure_Module()
            {
                // Uses the same defaults as the field initializers. The copy and XML constructors
                // fall back to these defaults too when they are given null.
                Init_BinStructure_Module(-1, "", "", "", ModuleType.Unknown, MMIModuleSubtype.Unknown, -1, "FF", false);
            }

            /// <summary>
            /// Module description
            /// </summary>
            /// <param name="pId"></param>
            /// <param name="pDescription"></param>
            /// <param name="pDestination_Win"></param>
            /// <param name="pDestination_Linux"></param>
            /// <param name="pType"></param>
            /// <param name="pSubType"></param>
            /// <param name="pIndexInSafeBox"></param>
            /// <param name="pCode"></param>
            /// <param name="pSelected"></param>
            public BinStructure_Module(int pId, string pDescription, string pDestination_Win, string pDestination_Linux, ModuleType pType, MMIModuleSubtype pSubType, int pIndexInSafeBox, string pCode, bool pSelected)
            {
                // Every argument is stored as given, without validation.
                Init_BinStructure_Module(pId, pDescription, pDestination_Win, pDestination_Linux, pType, pSubType, pIndexInSafeBox, pCode, pSelected);
            }

            /// <summary>
            /// Init_BinStructure_Module
            /// </summary>
            /// <param name="pId"></param>
            /// <param name="pDescription"></param>
            /// <param name="pDestination_Win"></param>
            /// <param name="pDestination_Linux"></param>
            /// <param name="pType"></param>
            /// <param name="pSubType"></param>
            /// <param name="pIndexInSafeBox"></param>
            /// <param name="pCode"></param>
            /// <param name="pSelected"></param>
            private void Init_BinStructure_Module(int pId, string pDescription, string pDestination_Win, string pDestination_Linux, ModuleType pType, MMIModuleSubtype pSubType, int pIndexInSafeBox, string pCode, bool pSelected)
            {
                // Writes every field, so no constructor that calls this leaves a field at its
                // initializer value. Code is set through its property, whose setter only assigns.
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
            /// Coopy Constructor
            /// </summary>
            /// <param name="pCopy"></param>
            public BinStructure_Module(BinStructure_Module pCopy)
            {
                // Copies field by field through the public getters, so a null destination in pCopy
                // arrives here as an empty string.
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
                    // A null source gives a default module instead of an exception.
                    Init_BinStructure_Module(-1, "", "", "", ModuleType.Unknown, MMIModuleSubtype.Unknown, -1, "FF", false);
                }
            }

            /// <summary>
            /// Constructor from XmlModule
            /// </summary>
            public BinStructure_Module(XmlCommon_Module pStructure_Module, string pDescription, ModuleType pType, int pIndexInSafeBox, string pCode, bool pSelected)
            {
                // Index, both destinations and the subtype come from the XML module. Description,
                // type, safe box index, code and selected come from the other arguments.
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
                    // When pStructure_Module is null, every other argument is ignored as well, and
                    // the module gets the defaults.
                    Init_BinStructure_Module(-1, "", "", "", ModuleType.Unknown, MMIModuleSubtype.Unknown, -1, "FF", false);
                }
            }

            /// <summary>
            /// ToString
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Same as ToString(0), with no indentation.
                return ToString(0);
            }

            /// <summary>
            /// ToString
            /// </summary>
            /// <param name="tabLevel"></param>
            /// <returns></returns>
            public string ToString(int tabLevel)
            {
                // Each module starts on a new line indented by AddTab(tabLevel), so
                // BinStructure_Modules.ToString can join modules with no separator between them.
                // The Selected flag is not written. Example: index 3 and safe box index 7 write
                // "Module: Index=3" and "IndexInSafeBox=7".
                return System.Environment.NewLine + GTGlobal.StringManager.AddTab(tabLevel) + "Module: Index=" + index.ToString() + "\t  Description=" + description +
                                                    " Destination(WIN)=" + Destination_Win + " Destination(LINUX)=" + Destination_Linux + " Type=" + TypeString +
                                                     " SubType=" + SubTypeString + " IndexInSafeBox=" + indexInSafeBox.ToString() + " Code=" + code;
            }
        #endregion

    }

    /// <summary>
    /// BinStructure_Modules
    /// </summary>
    public class BinStructure_Modules
    {
        #region Private
            /// <summary>
            /// Not null after any constructor returns, because both Init_BinStructure_Modules and
            /// the copy constructor assign a list. AddModule also recreates the list if it is null.
            /// </summary>
            private List<BinStructure_Module> modules;
        #endregion

        #region Public
            /// <summary>
            /// Model
            /// </summary>
            [XmlElement("Modules")]
            public List<BinStructure_Module> Modules
            {
                // Returns the live list, not a copy, so callers that add or remove through it
                // change this object.
                get
                {
                    return modules;
                }
                set
                {
                    // Stores a new list holding the same module objects as value, so later changes
                    // to the caller's list do not reach this one. value must not be null, because
                    // the List<T> copy constructor throws ArgumentNullException on null.
                    modules = new List<BinStructure_Module>(value);
                }
            }
        #endregion

        #region Constructor/Deconstructor
            /// <summary>
            /// Deafult constructor
            /// </summary>
            public BinStructure_Modules()
            {
                // Starts with an empty list.
                Init_BinStructure_Modules(null);
            }
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="pModule"></param>
            public BinStructure_Modules(List<BinStructure_Module> pModules)
            {
                Init_BinStructure_Modules(pModules);
            }

            /// <summary>
            /// Init_header
            /// </summary>
            /// <param name="pModule"></param>
            private void Init_BinStructure_Modules(List<BinStructure_Module> pModules)
            {
                // A given list is copied into a new list, and null gives an empty list. Either
                // way, modules ends up non-null.
                if (pModules != null)
                {
                    modules = new List<BinStructure_Module>(pModules);
                }
                else
                {
                    modules = new List<BinStructure_Module>();
                }
            }

            /// <summary>
            /// Copy Constructor
            /// </summary>
            /// <param name="pCopy"></param>
            public BinStructure_Modules(BinStructure_Modules pCopy)
            {
                if (pCopy != null)
                {
                    // The copy gets a new list of the same BinStructure_Module objects. Adding or
                    // removing in the copy leaves pCopy's list alone, but editing a module shows
                    // in both.
                    modules = new List<BinStructure_Module>(pCopy.Modules);
                }
                else
                {
                    Init_BinStructure_Modules(null);
                }
            }

            /// <summary>
            /// IsComplete
            /// </summary>
            /// <returns></returns>
            public bool IsComplete()
            {
                // Always returns true; the list is not inspected.
                return true;
            }

            /// <summary>
            /// ToString
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return ToString(0);
            }

            /// <summary>
            /// ToString
            /// </summary>
            /// <param name="tabLevel"></param>
            /// <returns></returns>
            public string ToString(int tabLevel)
            {
                string toReturn = "";

                // A null list gives an empty string. An empty list gives only the "Modules"
                // header.
                if (modules != null)
                {
                    toReturn += GTGlobal.StringManager.AddTab(tabLevel) + "Modules";
                    foreach (BinStructure_Module module in modules)
                    {
                        // Each module is written one tab level deeper than the header. Its text
                        // opens with its own new line, so nothing is added between entries.
                        toReturn += module.ToString(tabLevel + 1);
                    }
                }

                return toReturn;
            }

            /// <summary>
            /// AddModule
            /// </summary>
            /// <returns></returns>
            public GigaTouchGlobal.RetCodes AddModule(BinStructure_Module pModule)
            {
                // Always returns Ok. The module is appended as given, so null entries and modules
                // already in the list are accepted without a check.
                int toReturn = (int)GigaTouchGlobal.RetCodes.Ok;

                // Recreates the list if the Modules setter or anything else left it null, so
                // adding never fails on a missing list.
                if (modules == null)
                {
                    modules = new List<BinStructure_Module>();
                }

                if (modules != null)
                {
                    modules.Add(pModule);
                }

                return (GigaTouchGlobal.RetCodes)toReturn;
            }
        #endregion
    }

    /// <summary>
    /// MmiStructure_Body
    /// </summary>
    [XmlRoot("Body")]
    public class BinStructure_Body
    {
        #region Private
            /// <summary>
            /// Serialized as the SourceBin attribute, next to SafeBox below. Both default to empty
            /// strings.
            /// </summary>
            private string sourceBinFullName = "";
            private string safeBoxName = "";
            /// <summary>
            /// Every constructor and the Modules setter assign this through the
            /// BinStructure_Modules copy constructor, so it is not null after construction.
            /// </summary>
            private BinStructure_Modules modules;
        #endregion

        #region Public
            /// <summary>
            /// SourceBinFullName
            /// </summary>
            [XmlAttribute("SourceBin")]
            public string SourceBinFullName
            {
                get
                {
                    return sourceBinFullName;
                }
                set
                {
                    sourceBinFullName = value;
                }
            }
            /// <summary>
            /// SafeBoxName
            /// </summary>
            [XmlAttribute("SafeBox")]
            public string SafeBoxName
            {
                get
                {
                    return safeBoxName;
                }
                set
                {
                    safeBoxName = value;
                }
            }

            /// <summary>
            /// Modules
            /// </summary>
            [XmlElement("Modules")]
            public BinStructure_Modules Modules
            {
                // Returns the live object, so changes through it reach this body.
                get
                {
                    return modules;
                }
                set
                {
                    // Wraps value with the BinStructure_Modules copy constructor, so the body
                    // keeps its own list of the same module objects. A null value leaves an empty
                    // list instead of null.
                    modules = new BinStructure_Modules(value);
                }
            }

            /// <summary>
            /// IsObsolete
            /// </summary>
            [XmlIgnore]
            public bool IsObsolete
            {
                // True as soon as one module has ProgramModule, ApplicationModule, FontsModule,
                // CPUModule or MachineBoardModule as its subtype; the module type is not looked
                // at. Example: subtypes PicturesArchive then CPUModule give true at the second
                // module, and the loop stops there. No modules, or only other subtypes, give
                // false.
                get
                {
                    bool toReturn = false;

                    if (modules != null && modules.Modules != null)
                    {
                        foreach (BinStructure_Module module in modules.Modules)
                        {
                            switch (module.SubType)
                            {
                                case MMIModuleSubtype.ProgramModule:
                                case MMIModuleSubtype.ApplicationModule:
                                case MMIModuleSubtype.FontsModule:
                                case MMIModuleSubtype.CPUModule:
                                case MMIModuleSubtype.MachineBoardModule:
                                    {
                                        toReturn = true;
                                        break;
                                    }
                            }

                            // The break inside the switch leaves only the switch. This second
                            // check is what ends the loop at the first match.
                            if (toReturn)
                            {
                                break;
                            }
                        }
                    }
                    return toReturn;
                }
            }
        #endregion

        #region Constructor/Deconstructor
            /// <summary>
            /// Deafult constructor
            /// </summary>
            public BinStructure_Body()
            {
                // Starts with empty names and an empty module list.
                Init_BinStructure_Body("", "", null);
            }
            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="pModule"></param>
            public BinStructure_Body(string pSourceBinFullName, string pSafeBoxName, BinStructure_Modules pModules)
            {
                Init_BinStructure_Body(pSourceBinFullName, pSafeBoxName, pModules);
            }

            /// <summary>
            /// Init_Body
            /// </summary>
            /// <param name="pModule"></param>
            private void Init_BinStructure_Body(string pSourceBinFullName, string pSafeBoxName, BinStructure_Modules pModules)
            {
                sourceBinFullName = pSourceBinFullName;
                safeBoxName = pSafeBoxName;
                // pModules is copied, not kept, so later adds or removes on the caller's list do
                // not reach this body. Null gives an empty list.
                modules = new BinStructure_Modules(pModules);
            }

            /// <summary>
            /// Copy Constructor
            /// </summary>
            /// <param name="pCopy"></param>
            public BinStructure_Body(BinStructure_Body pCopy)
            {
                if (pCopy != null)
                {
                    sourceBinFullName = pCopy.SourceBinFullName;
                    safeBoxName = pCopy.SafeBoxName;
                    // Copies through the Modules getter, which gives a new list holding the same
                    // module objects as pCopy.
                    modules = new BinStructure_Modules(pCopy.Modules);
                }
                else
                {
                    // A null source gives the same empty body as the default constructor.
                    Init_BinStructure_Body("", "", null);
                }
            }

            /// <summary>
            /// ToString
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                return ToString(0);
            }

            /// <summary>
            /// ToString
            /// </summary>
            /// <param name="tabLevel"></param>
            /// <returns></returns>
            public string ToString(int tabLevel)
            {
                string toReturn = "";

                // The body line itself is not indented. Only the "Modules" header and the modules
                // below it use tabLevel.
                toReturn = "Body: SourceBinFullName=" + SourceBinFullName + " SafeBoxName=" + safeBoxName;
                if (modules != null)
                {
                    // The module listing goes on its own line below the body line.
                    toReturn += System.Environment.NewLine + modules.ToString(tabLevel);
                }

                return toReturn;
            }

            /// <summary>
            /// AddModule
            /// </summary>
            /// <returns></returns>
            public GigaTouchGlobal.RetCodes AddModule(BinStructure_Module pModule)
            {
                // Returns whatever BinStructure_Modules.AddModule returns, which is always Ok.
                GigaTouchGlobal.RetCodes toReturn = GigaTouchGlobal.RetCodes.Ok;

                // Creates a new holder if modules was cleared, so the module is not lost.
                if (modules == null)
                {
                    modules = new BinStructure_Modules();
                }

                if (modules != null)
                {
                    toReturn = modules.AddModule(pModule);
                }

                return toReturn;
            }
        #endregion
    }

    #endregion
}
