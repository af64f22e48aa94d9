/*
 * Holds one packaged module for XML serialization: its index, the Windows and Linux destination
 * paths and the subtype are written as attributes, and the content list is written as repeated
 * "Content" elements. The subtype lives in an enum field that the XML reaches only through a
 * string property, which parses names back into the enum, while the typed SubType property is
 * ignored by the serializer. Edited and UsedToCreateBinModule are runtime flags that never reach
 * the XML. The parameterless and full constructors share Init_XmlCommon_Module, while the copy
 * constructor assigns the fields itself.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using VallaNexEnums;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// One packaged module with its index, per-OS destinations, subtype and content list.
    /// </summary>
    [Serializable]
    public class XmlCommon_Module
    {
        /// <summary>
        /// Starts at -1, and both parameterless paths reset it to -1; the constructor argument that
        /// sets it is named pId.
        /// </summary>
        int index = -1;

        [XmlAttribute("Index")]
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Init_XmlCommon_Module assigns its argument here directly, bypassing the setter, so a
        /// null passed to a constructor is stored as null, though the getter still reports "".
        /// </summary>
        string destination_Win = "";

        /// <summary>
        /// Null is stored and returned as "", so the attribute is never null once set through the
        /// property.
        /// </summary>
        [XmlAttribute("WindowsDestination")]
        public string Destination_Win
        {
            get { return destination_Win != null ? destination_Win : ""; }
            set { destination_Win = value != null ? value : ""; }
        }

        /// <summary>
        /// Same null handling as the Windows destination: the setter and getter turn null into "",
        /// but Init stores its argument as given.
        /// </summary>
        string destination_Linux = "";

        [XmlAttribute("LinuxDestination")]
        public string Destination_Linux
        {
            get { return destination_Linux != null ? destination_Linux : ""; }
            set { destination_Linux = value != null ? value : ""; }
        }

        /// <summary>
        /// Every constructor assigns this explicitly, either the passed subtype or Unknown.
        /// </summary>
        MMIModuleSubtype subType;

        /// <summary>
        /// The getter writes the enum name. The setter trims spaces only, matches case-sensitively,
        /// and maps unknown names to Unknown, so a new MMIModuleSubtype member needs a case here to
        /// survive a reload. A null value throws.
        /// </summary>
        [XmlAttribute("SubType")]
        public string SubTypeString
        {
            get
            {
                return subType.ToString();
            }
            set
            {
                // ToString on a string returns the same text, and only space characters are
                // trimmed, so tabs or line breaks around the name send it to the default case. For
                // example, " Program " gives Program, but "program" gives Unknown.
                switch (value.ToString().TrimStart(' ').TrimEnd(' '))
                {
                    case "Unknown":
                        subType = MMIModuleSubtype.Unknown;
                        break;
                    case "AnimationsArchive":
                        subType = MMIModuleSubtype.AnimationsArchive;
                        break;
                    case "PicturesArchive":
                        subType = MMIModuleSubtype.PicturesArchive;
                        break;
                    case "SelectionsArchive":
                        subType = MMIModuleSubtype.SelectionsArchive;
                        break;
                    case "FontsArchive":
                        subType = MMIModuleSubtype.FontsArchive;
                        break;
                    case "QtOSLibraries":
                    // Accepted as an alias but written back as "QtOSLibraries".
                    case "QtAndOSLibraries":
                        subType = MMIModuleSubtype.QtOSLibraries;

                        break;
                    case "Program":
                        subType = MMIModuleSubtype.Program;
                        break;
                    case "StartupPictures":
                        subType = MMIModuleSubtype.StartupPictures;
                        break;
                    case "UserInterfaceStructure":
                        subType = MMIModuleSubtype.UserInterfaceStructure;
                        break;
                    case "LayoutUIInfo":
                        subType = MMIModuleSubtype.LayoutUIInfo;
                        break;
                    case "MessagesArchive":
                        subType = MMIModuleSubtype.MessagesArchive;
                        break;
                    case "ProgramModule":
                        subType = MMIModuleSubtype.ProgramModule;
                        break;
                    case "ApplicationModule":
                        subType = MMIModuleSubtype.ApplicationModule;
                        break;
                    case "FontsModule":
                        subType = MMIModuleSubtype.FontsModule;
                        break;
                    case "PlaylistArchive":
                        subType = MMIModuleSubtype.PlaylistArchive;
                        break;
                    case "PlaylistSettings":
                        subType = MMIModuleSubtype.PlaylistSettings;
                        break;
                    case "DatabaseStructure":
                        subType = MMIModuleSubtype.DatabaseStructure;
                        break;
                    case "MMIStructure":
                        subType = MMIModuleSubtype.MMIStructure;
                        break;
                    case "ProductsInfoArchive":
                        subType = MMIModuleSubtype.ProductsInfoArchive;
                        break;
                    case "ProductsSelectionArchive":
                        subType = MMIModuleSubtype.ProductsSelectionArchive;
                        break;
                    case "ProductsSettings":
                        subType = MMIModuleSubtype.ProductsSettings;
                        break;
                    case "CategoriesArchive":
                        subType = MMIModuleSubtype.CategoriesArchive;
                        break;
                    case "CategoriesSettings":
                        subType = MMIModuleSubtype.CategoriesSettings;
                        break;
                    case "PromotionsArchive":
                        subType = MMIModuleSubtype.PromotionsArchive;
                        break;
                    case "PromotionsSettings":
                        subType = MMIModuleSubtype.PromotionsSettings;
                        break;
                    case "PlanogramsArchive":
                        subType = MMIModuleSubtype.PlanogramsArchive;
                        break;
                    case "SMTPSettings":
                        subType = MMIModuleSubtype.SMTPSettings;
                        break;
                    case "LanguagesStructure":
                        subType = MMIModuleSubtype.LanguagesStructure;
                        break;
                    case "LanguagesArchive":
                        subType = MMIModuleSubtype.LanguagesArchive;
                        break;
                    // Unrecognised names do not throw, so a misspelt attribute loads as Unknown
                    // without any error.
                    default:
                        subType = MMIModuleSubtype.Unknown;
                        break;
                }
            }
        }

        /// <summary>
        /// Shares subType with SubTypeString, and XmlIgnore means only the "SubType" attribute
        /// string is written.
        /// </summary>
        [XmlIgnore]
        public MMIModuleSubtype SubType
        {
            get { return subType; }
            set { subType = value; }
        }

        /// <summary>
        /// Runtime-only flag that is never serialized. ToString marks it with "*".
        /// </summary>
        bool edited;

        /// <summary>
        /// Null after the parameterless constructor. While it is null, no Content elements are
        /// written.
        /// </summary>
        List<XmlCommon_Content> content;

        [XmlElement("Content")]
        public List<XmlCommon_Content> Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// True only for the animation, picture, selection and playlist archives.
        /// </summary>
        [XmlIgnore]
        public bool IsMediaModule
        {
            get
            {
                // Reads the SubType property rather than the field, which returns the same enum
                // value.
                return
                    SubType == MMIModuleSubtype.AnimationsArchive ||
                    SubType == MMIModuleSubtype.PicturesArchive ||
                    SubType == MMIModuleSubtype.SelectionsArchive ||
                    SubType == MMIModuleSubtype.PlaylistArchive;
            }
        }

        /// <summary>
        /// Runtime-only flag, reset to false by Init_XmlCommon_Module.
        /// </summary>
        bool usedToCreateBinModule;

        [XmlIgnore]
        public bool UsedToCreateBinModule
        {
            get { return usedToCreateBinModule; }
            set { usedToCreateBinModule = value; }
        }

        [XmlIgnore]
        public bool Edited
        {
            get { return edited; }
            set { edited = value; }
        }

        /// <summary>
        /// XmlSerializer needs this constructor. Content stays null until it is set.
        /// </summary>
        public XmlCommon_Module()
        {
            Init_XmlCommon_Module(-1, "", "", MMIModuleSubtype.Unknown, null);
        }

        /// <summary>
        /// The content list is stored by reference, not copied, so later changes the caller makes
        /// to it show up in this module.
        /// </summary>
        public XmlCommon_Module(int pId, string pDestination_Win, string pDestination_Linux, MMIModuleSubtype pSubType, List<XmlCommon_Content> pContent)
        {
            Init_XmlCommon_Module(pId, pDestination_Win, pDestination_Linux, pSubType, pContent);
        }

        private void Init_XmlCommon_Module(int pId, string pDestination_Win, string pDestination_Linux, MMIModuleSubtype pSubType, List<XmlCommon_Content> pContent)
        {
            index = pId;
            destination_Win = pDestination_Win;
            destination_Linux = pDestination_Linux;
            subType = pSubType;
            content = pContent;
            // Edited is not set here, so it keeps the bool default of false on a new object.
            usedToCreateBinModule = false;
        }

        // Copy constructor
        public XmlCommon_Module(XmlCommon_Module pCopy)
        {
            // Content is shared with pCopy rather than copied, so adding or removing entries
            // through either module changes both. The destinations are read through their getters,
            // so a null in the source becomes "". Edited and UsedToCreateBinModule are not copied
            // and stay false.
            if (pCopy != null)
            {
                index = pCopy.Index;
                destination_Win = pCopy.Destination_Win;
                destination_Linux = pCopy.Destination_Linux;
                subType = pCopy.SubType;
                content = pCopy.Content;
            }
            else
            {
                // A null source gives the same state as the parameterless constructor: Index -1,
                // empty destinations, Unknown subtype and null content.
                Init_XmlCommon_Module(-1, "", "", MMIModuleSubtype.Unknown, null);
            }

        }

        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Starts with a newline so XmlCommon_Modules.ToString can simply concatenate the lines.
        /// </summary>
        public string ToString(int tabLevel)
        {
            // Content entries are not listed, only the index, the edited mark and the subtype
            // name. For example, Index 3, edited, subtype Program gives a newline, the indent from
            // StringManager.AddTab, then "Module: Index=3* SubType=Program".
            return Environment.NewLine + StringManager.AddTab(tabLevel) + "Module: Index=" + Index.ToString() + (edited ? "*" : "") + " SubType=" + SubTypeString;
        }
    }
}
