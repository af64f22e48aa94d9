/*
 * Models one entry of a repository tree (a root, structure, folder or package) as an
 * XML-serialisable record. Each entry holds a name, a path relative to PathManager.RepositoryPath
 * and a resolved absolute path, display flags, creation data and six optional typed subnodes.
 * Every constructor except a non-null clone funnels into Init_RepositoryNode, which fixes both
 * paths. After that, the RelativePath and AbsolutePath accessors keep them in step, and the getter
 * fills absolutePath lazily when it is empty. Whether each subnode is null drives the Has* flags,
 * the SubPackages summary, the icon lookups and the MachineType and MMIModel fallbacks.
 * HasSubPackages checks a requested SubPackages set against the present subnodes, and
 * MergeSubPackages creates subnodes for a requested set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.Properties;

namespace GigaTouch.Package
{
    using static GigaTouchGlobal;

    /// <summary>
    /// XmlSerializer builds instances through the public parameterless constructor and then applies
    /// the attribute and element setters, so those setters must cope with the defaults
    /// Init_RepositoryNode leaves behind, notably an empty absolutePath.
    /// </summary>
    public class RepositoryNode
    {
        #region PROPERTIES

        string name;
        bool changeNameIfNecessary;
        string relativePath;
        /// <summary>
        /// An empty or null absolutePath means "not resolved yet"; the AbsolutePath getter computes
        /// and caches it on first read, and the RelativePath setter only rebases it when it is
        /// non-empty.
        /// </summary>
        string absolutePath;
        string description;
        bool isCollapsed;
        /// <summary>
        /// The type decides path handling (Structure ignores the given path), icon choice,
        /// HasDatabase and, with name and relativePath, equality.
        /// </summary>
        ArchiveObject type;
        DateTime creationTime;
        string creationOrigin;
        /// <summary>
        /// Only affects the icon chosen for Package nodes; other types ignore it.
        /// </summary>
        bool oversize;

        /// <summary>
        /// A null subnode means that subpackage is absent; every Has* flag, SubPackages, icon and
        /// MachineType fallback reads presence from these six fields.
        /// </summary>
        FirmwareRepositorySubNode nodeFirmware;
        MMIRepositorySubNode      nodeMMI;
        PlaylistRepositorySubNode nodePlaylist;
        SetupRepositorySubNode    nodeSetup;
        DatabaseRepositorySubNode nodeDatabase;
        PlanogramRepositorySubNode nodePlanogram;

        /// <summary>
        /// Compared in Equals together with relativePath and type; Structure and Root nodes built
        /// from a full name always get an empty name here.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        /// <summary>
        /// Not serialised, and no constructor or the clone sets it, so it starts false on every new
        /// instance.
        /// </summary>
        [XmlIgnore]
        public bool ChangeNameIfNecessary
        {
            get { return changeNameIfNecessary; }
            set { changeNameIfNecessary = value; }
        }
        [XmlAttribute("RelativePath")]
        public string RelativePath
        {
            get
            {
                // Both ends are trimmed on read, so a stored "\A\B\" is returned as "A\B" even
                // when Init_RepositoryNode stored an untrimmed value from
                // SystemUtil.GetRelativePath.
                return relativePath.TrimEnd('\\').TrimStart('\\');
            }
            set
            {
                // When an absolute path is already known, it is rebased.
                // SystemUtil.GetAbsolutePath gets the current absolute path and the old relative
                // path, and the new value, trimmed, is appended after one backslash; an empty
                // value appends nothing. This must run before relativePath is overwritten, because
                // the old value is an input. After the parameterless constructor absolutePath is
                // "", so during XML reading this branch is skipped and resolution is left to the
                // AbsolutePath getter.
                if (absolutePath != "")
                {
                    absolutePath = (SystemUtil.GetAbsolutePath(absolutePath, relativePath).TrimEnd('\\') + (value != "" ? ("\\" + value.TrimEnd('\\').TrimStart('\\')) : "")).TrimEnd('\\');
                }
                // Stored trimmed at both ends so later concatenations in AbsolutePath add exactly
                // one separator.
                relativePath = value.TrimEnd('\\').TrimStart('\\');
            }
        }
        [XmlIgnore]
        public string AbsolutePath
        {
            get
            {
                // Lazy resolution happens only while the cache is empty or null. For a
                // non-Structure node it joins the repository root and the relative path:
                // RepositoryPath "C:\Repo\" with relativePath "A\B" gives "C:\Repo\A\B". The
                // result is cached, so later changes to RepositoryPath do not move an already
                // resolved node.
                if (absolutePath == null || absolutePath == "")
                {
                    // A Structure node read from the map is anchored where Init_RepositoryNode puts it.
                    absolutePath = (type == ArchiveObject.Structure) ? SystemUtil.GetFolderPath(PathManager.RepositoryPath) : PathManager.RepositoryPath.TrimEnd('\\') + "\\" + relativePath.TrimEnd('\\');
                }
                // The trailing backslash is removed only on output; the cached value can still end
                // in one, for example when Init_RepositoryNode stored an untrimmed pPath.
                return absolutePath.TrimEnd('\\');
            }
            set
            {
                // Assigning the absolute path re-derives relativePath through the one-argument
                // SystemUtil.GetRelativePath, unlike the two-argument form Init_RepositoryNode
                // uses with PathManager.RepositoryPath; no trimming is applied here, though the
                // RelativePath getter trims on read.
                absolutePath = value;
                relativePath = SystemUtil.GetRelativePath(absolutePath);
            }
        }
        /// <summary>
        /// The initialiser runs before any constructor body, and neither Init_RepositoryNode nor
        /// the clone constructor assigns it, so it stays "" unless the ProjectId attribute or
        /// setter supplies a value.
        /// </summary>
        string projectId = "";
        [XmlAttribute("Description")]
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        [XmlAttribute("IsCollapsed")]
        public bool IsCollapsed
        {
            get { return isCollapsed; }
            set { isCollapsed = value; }
        }
        [XmlAttribute("Type")]
        public string TypeString
        {
            get { return ConversionManager.ArchiveObjectToString(type); }
            // The XML text form of type is produced and parsed through ConversionManager, so the
            // string written for a node must be one that ArchiveObjectFromString maps back to the
            // same value for a round trip to keep the type.
            set
            {
                ArchiveObject tempVal = ArchiveObject.Nothing;
                tempVal = GigaTouch.GTGlobal.ConversionManager.ArchiveObjectFromString(value);
                type = tempVal;
            }
        }
        [XmlIgnore]
        public ArchiveObject Type
        {
            get { return type; }
            set { type = value; }
        }
        [XmlAttribute("ProjectId")]
        public string ProjectId
        {
            get { return projectId; }
            set { projectId = value; }
        }
        [XmlAttribute("CreationTime")]
        public string CreationTimeString
        {
            // Written as the tick count in decimal. On read, Int64.Parse throws on a non-numeric
            // text and the DateTime(long) constructor throws outside the valid tick range. The
            // DateTimeKind is not stored, so a Local value from DateTime.Now comes back with
            // Unspecified kind.
            get { return creationTime.Ticks.ToString(); }
            set { creationTime = new DateTime(Int64.Parse(value)); }
        }
        [XmlIgnore]
        public DateTime CreationTime
        {
            get { return creationTime; }
            set { creationTime = value; }
        }
        [XmlAttribute("CreationOrigin")]
        public string CreationOrigin
        {
            get { return creationOrigin; }
            set { creationOrigin = value; }
        }
        [XmlAttribute("Oversize")]
        public bool Oversize
        {
            get { return oversize; }
            set { oversize = value; }
        }

        /// <summary>
        /// When the element is absent from the XML the field keeps the null set by the constructor,
        /// which every other member treats as "subpackage not present".
        /// </summary>
        [XmlElement]
        public FirmwareRepositorySubNode NodeFirmware
        {
            get { return nodeFirmware; }
            set { nodeFirmware = value; }
        }
        [XmlElement]
        public MMIRepositorySubNode NodeMMI
        {
            get { return nodeMMI; }
            set { nodeMMI = value; }
        }
        [XmlElement]
        public PlaylistRepositorySubNode NodePlaylist
        {
            get { return nodePlaylist; }
            set { nodePlaylist = value; }
        }
        [XmlElement]
        public SetupRepositorySubNode NodeSetup
        {
            get { return nodeSetup; }
            set { nodeSetup = value; }
        }
        [XmlElement]
        public DatabaseRepositorySubNode NodeDatabase
        {
            get { return nodeDatabase; }
            set { nodeDatabase = value; }
        }
        [XmlElement]
        public PlanogramRepositorySubNode NodePlanogram
        {
            get { return nodePlanogram; }
            set { nodePlanogram = value; }
        }

        /// <summary>
        /// Each flag is just a presence test on its subnode, except HasDatabase below.
        /// </summary>
        [XmlIgnore] public bool HasFirmware { get { return nodeFirmware != null; } }
        [XmlIgnore] public bool HasMMI { get { return nodeMMI != null; } }
        [XmlIgnore] public bool HasPlaylist { get { return nodePlaylist != null; } }
        [XmlIgnore] public bool HasSetup { get { return nodeSetup != null; } }
        /// <summary>
        /// A Structure node reports a database even without a nodeDatabase, so its icons show the
        /// database as present. SubPackages, HasSubPackages, MachineType and DatabaseStatus still
        /// look only at nodeDatabase, so for such a node HasDatabase is true while
        /// SubPackages.Database is false.
        /// </summary>
        [XmlIgnore] public bool HasDatabase { get { return nodeDatabase != null || type == ArchiveObject.Structure; } }
        [XmlIgnore] public bool HasPlanogram { get { return nodePlanogram != null; } }
        [XmlIgnore]
        public SubPackages SubPackages
        {
            // A fresh SubPackages is built on every read with one flag per non-null subnode;
            // changing the returned object's flags does not touch this node's subnode fields.
            get
            {
                SubPackages retValue = null;

                retValue = new SubPackages();
                if (nodeFirmware != null) retValue.Firmware = true;
                if (nodeMMI != null) retValue.MMI = true;
                if (nodePlaylist != null) retValue.Playlist = true;
                if (nodeSetup != null) retValue.Setup = true;
                if (nodeDatabase != null) retValue.Database = true;
                if (nodePlanogram != null) retValue.Planogram = true;
                
                return retValue;
            }
        }

        // ICONS SELECTED
        [XmlIgnore]
        public Image NodeIcon_Selected { get { return GetNodeIcon_Selected(type, oversize); } }
        /// <summary>
        /// Maps a node type to its large icon. Root and Structure share one image, and only Package
        /// looks at pOversize. Types not listed keep nodeEmpty32. Being static, it can be called
        /// with any type and oversize flag, not only this node's.
        /// </summary>
        public static Image GetNodeIcon_Selected(ArchiveObject pType, bool pOversize)
        {
            Image retValue = Resources.nodeEmpty32;

            switch (pType)
            {
                case ArchiveObject.Nothing:
                    retValue = Resources.nodeGT64;
                    break;
                case ArchiveObject.Root:
                case ArchiveObject.Structure:
                    retValue = Resources.nodeStructure64;
                    break;
                case ArchiveObject.Folder:
                    retValue = Resources.nodeFolder32;
                    break;
                case ArchiveObject.Package:
                    if (pOversize)
                    {
                        retValue = Resources.nodePackage64Oversize;
                    }
                    else 
                    {
                        retValue = Resources.nodePackage64;
                    }
                    break;
                default:
                    break;
            }

            return retValue;
        }
        [XmlIgnore]
        public Image FirmwareIcon_Selected { get { return GetFirmwareIcon_Selected(HasFirmware, false); } }
        /// <summary>
        /// Three-way choice used by every subpackage icon of the selected set: the "Not" image when
        /// absent, otherwise the "Hot" image when hot-tracked, else the plain image. The instance
        /// property always passes false for hot-tracking.
        /// </summary>
        public static Image GetFirmwareIcon_Selected(bool pHasSubpackage, bool pIsHotTracked)
        {
            Image retValue = Resources.nodeFirmware32Not;

            if (pHasSubpackage)
            {
                if (pIsHotTracked)
                    retValue = Resources.nodeFirmware32Hot;
                else
                    retValue = Resources.nodeFirmware32;
            }
            return retValue;
        }
        [XmlIgnore]
        public Image MMIIcon_Selected { get { return GetMMIIcon_Selected(HasMMI, false); } }
        /// <summary>
        /// Same absent/hot/plain choice as the firmware icon, using the MMI resources.
        /// </summary>
        public static Image GetMMIIcon_Selected(bool pHasSubpackage, bool pIsHotTracked)
        {
            Image retValue = Resources.nodeMMI32Not;

            if (pHasSubpackage)
            {
                if (pIsHotTracked)
                    retValue = Resources.nodeMMI32Hot;
                else
                    retValue = Resources.nodeMMI32;
            }
            return retValue;
        }
        [XmlIgnore]
        public Image PlaylistIcon_Selected { get { return GetPlaylistIcon_Selected(HasPlaylist, false); } }
        /// <summary>
        /// Same absent/hot/plain choice, using the playlist resources.
        /// </summary>
        public static Image GetPlaylistIcon_Selected(bool pHasSubpackage, bool pIsHotTracked)
        {
            Image retValue = Resources.nodePlaylist32Not;

            if (pHasSubpackage)
            {
                if (pIsHotTracked)
                    retValue = Resources.nodePlaylist32Hot;
                else
                    retValue = Resources.nodePlaylist32;
            }
            return retValue;
        }
        [XmlIgnore]
        public Image SetupIcon_Selected { get { return GetSetupIcon_Selected(HasSetup, false); } }
        /// <summary>
        /// Same absent/hot/plain choice, using the setup resources.
        /// </summary>
        public static Image GetSetupIcon_Selected(bool pHasSubpackage, bool pIsHotTracked)
        {
            Image retValue = Resources.nodeSetup32Not;

            if (pHasSubpackage)
            {
                if (pIsHotTracked)
                    retValue = Resources.nodeSetup32Hot;
                else
                    retValue = Resources.nodeSetup32;
            }
            return retValue;
        }
        [XmlIgnore]
        public Image DatabaseIcon_Selected { get { return GetDatabaseIcon_Selected(HasDatabase, false, false, DatabaseElementStatus.Available); } }
        /// <summary>
        /// Picks one of nine database images: the "Not" image when absent, else one of four status
        /// groups times synchronised or out-of-sync, in the hot or plain set. The instance property
        /// passes pIsSynchronized false and Available. For a node with HasDatabase true that yields
        /// nodeDatabaseOOS32, and for a Structure node without a subnode it yields the same.
        /// </summary>
        public static Image GetDatabaseIcon_Selected(bool pHasSubpackage, bool pIsHotTracked, bool pIsSynchronized, DatabaseElementStatus pDatabaseStatus)
        {
            Image retValue = Resources.nodeDatabase32Not;

            if (pHasSubpackage)
            {
                if (pIsHotTracked)
                {
                    // Available and any status not listed below fall into the first branch. The
                    // Inactive, Warning and Error families each map all their detailed values to
                    // one image pair, so a new detailed status must be added to a family here or
                    // it shows as Available.
                    switch (pDatabaseStatus)
                    {
                        case DatabaseElementStatus.Available:
                        default:
                            if (pIsSynchronized)
                                retValue = Resources.nodeDatabase32Hot;
                            else
                                retValue = Resources.nodeDatabaseOOS32Hot;
                            break;
                        case DatabaseElementStatus.Inactive:
                        case DatabaseElementStatus.Inactive_Category_NotVisible:
                        case DatabaseElementStatus.Inactive_Category_ReadOnly:
                        case DatabaseElementStatus.Inactive_Product_Obsolete:
                        case DatabaseElementStatus.Inactive_Product_ReadOnly:
                        case DatabaseElementStatus.Inactive_Promotion_NoTimeBands:
                        case DatabaseElementStatus.Inactive_Promotion_NotEnabled:
                        case DatabaseElementStatus.Inactive_Promotion_ReadOnly:
                            if (pIsSynchronized)
                                retValue = Resources.nodeDatabaseIN32Hot;
                            else
                                retValue = Resources.nodeDatabaseINOOS32Hot;
                            break;
                        case DatabaseElementStatus.Warning:
                        case DatabaseElementStatus.Warning_Category_NoLinks:
                        case DatabaseElementStatus.Warning_Category_OnlyDefaultLinks:
                        case DatabaseElementStatus.Warning_Product_NoLinks:
                        case DatabaseElementStatus.Warning_Product_OnlyDefaultLinks:
                        case DatabaseElementStatus.Warning_Promotion_NoElements:
                        case DatabaseElementStatus.Warning_Promotion_OnlyDefaultElements:
                            if (pIsSynchronized)
                                retValue = Resources.nodeDatabaseWARN32Hot;
                            else
                                retValue = Resources.nodeDatabaseWARNOOS32Hot;
                            break;
                        case DatabaseElementStatus.Error:
                        case DatabaseElementStatus.Error_Category_BadCode:
                        case DatabaseElementStatus.Error_Category_BadProdReference:
                        case DatabaseElementStatus.Error_Category_NoName:
                        case DatabaseElementStatus.Error_Planogram_BadProdReference:
                        case DatabaseElementStatus.Error_Product_BadCode:
                        case DatabaseElementStatus.Error_Product_NoDescription1:
                        case DatabaseElementStatus.Error_Product_NoLinks:
                        case DatabaseElementStatus.Error_Promotion_BadCatReference:
                        case DatabaseElementStatus.Error_Promotion_BadCode:
                        case DatabaseElementStatus.Error_Promotion_BadProdReference:
                            if (pIsSynchronized)
                                retValue = Resources.nodeDatabaseERR32Hot;
                            else
                                retValue = Resources.nodeDatabaseERROOS32Hot;
                            break;
                    }

                }
                else
                {
                    // Mirrors the hot-tracked switch case for case, using the non-Hot resources; a
                    // status added to one switch needs the same change in the other and in
                    // GetDatabaseIcon_Standard.
                    switch (pDatabaseStatus)
                    {
                        case DatabaseElementStatus.Available:
                        default:
                            if (pIsSynchronized)
                                retValue = Resources.nodeDatabase32;
                            else
                                retValue = Resources.nodeDatabaseOOS32;
                            break;
                        case DatabaseElementStatus.Inactive:
                        case DatabaseElementStatus.Inactive_Category_NotVisible:
                        case DatabaseElementStatus.Inactive_Category_ReadOnly:
                        case DatabaseElementStatus.Inactive_Product_Obsolete:
                        case DatabaseElementStatus.Inactive_Product_ReadOnly:
                        case DatabaseElementStatus.Inactive_Promotion_NoTimeBands:
                        case DatabaseElementStatus.Inactive_Promotion_NotEnabled:
                        case DatabaseElementStatus.Inactive_Promotion_ReadOnly:
                            if (pIsSynchronized)
                                retValue = Resources.nodeDatabaseIN32;
                            else
                                retValue = Resources.nodeDatabaseINOOS32;
                            break;
                        case DatabaseElementStatus.Warning:
                        case DatabaseElementStatus.Warning_Category_NoLinks:
                        case DatabaseElementStatus.Warning_Category_OnlyDefaultLinks:
                        case DatabaseElementStatus.Warning_Product_NoLinks:
                        case DatabaseElementStatus.Warning_Product_OnlyDefaultLinks:
                        case DatabaseElementStatus.Warning_Promotion_NoElements:
                        case DatabaseElementStatus.Warning_Promotion_OnlyDefaultElements:
                            if (pIsSynchronized)
                                retValue = Resources.nodeDatabaseWARN32;
                            else
                                retValue = Resources.nodeDatabaseWARNOOS32;
                            break;
                        case DatabaseElementStatus.Error:
                        case DatabaseElementStatus.Error_Category_BadCode:
                        case DatabaseElementStatus.Error_Category_BadProdReference:
                        case DatabaseElementStatus.Error_Category_NoName:
                        case DatabaseElementStatus.Error_Planogram_BadProdReference:
                        case DatabaseElementStatus.Error_Product_BadCode:
                        case DatabaseElementStatus.Error_Product_NoDescription1:
                        case DatabaseElementStatus.Error_Product_NoLinks:
                        case DatabaseElementStatus.Error_Promotion_BadCatReference:
                        case DatabaseElementStatus.Error_Promotion_BadCode:
                        case DatabaseElementStatus.Error_Promotion_BadProdReference:
                            if (pIsSynchronized)
                                retValue = Resources.nodeDatabaseERR32;
                            else
                                retValue = Resources.nodeDatabaseERROOS32;
                            break;
                    }
                }
            }
            return retValue;
        }
        [XmlIgnore]
        public Image PlanogramIcon_Selected { get { return GetPlanogramIcon_Selected(HasPlanogram, false); } }
        /// <summary>
        /// Same absent/hot/plain choice, using the planogram resources.
        /// </summary>
        public static Image GetPlanogramIcon_Selected(bool pHasSubpackage, bool pIsHotTracked)
        {
            Image retValue = Resources.nodePlanogram32Not;

            if (pHasSubpackage)
            {
                if (pIsHotTracked)
                    retValue = Resources.nodePlanogram32Hot;
                else
                    retValue = Resources.nodePlanogram32;
            }
            return retValue;
        }
        
        // ICONS STANDARD
        [XmlIgnore]
        public Image NodeIcon_Standard { get { return GetNodeIcon_Standard(type, oversize); } }
        /// <summary>
        /// Small-icon counterpart of GetNodeIcon_Selected with the same type mapping; types not
        /// listed keep nodeEmpty16.
        /// </summary>
        public static Image GetNodeIcon_Standard(ArchiveObject pType, bool pOversize)
        {
            Image retValue = Resources.nodeEmpty16;

            switch (pType)
            {
                case ArchiveObject.Nothing:
                    retValue = Resources.nodeGT16;
                    break;
                case ArchiveObject.Root:
                case ArchiveObject.Structure:
                    retValue = Resources.nodeStructure16;
                    break;
                case ArchiveObject.Folder:
                    retValue = Resources.nodeFolder16;
                    break;
                case ArchiveObject.Package:
                    if (pOversize)
                    {
                        retValue = Resources.nodePackage16Oversize;
                    }
                    else
                    {
                        retValue = Resources.nodePackage16;
                    }
                    break;
                default:
                    break;
            }

            return retValue;
        }
        /// <summary>
        /// Medium-size variant of the same type mapping. Types not listed fall back to the
        /// nodeEmpty16 resource.
        /// </summary>
        public static Image GetNodeIcon_32(ArchiveObject pType, bool pOversize)
        {
            Image retValue = Resources.nodeEmpty16;

            switch (pType)
            {
                case ArchiveObject.Nothing:
                    retValue = Resources.nodeGT32;
                    break;
                case ArchiveObject.Root:
                case ArchiveObject.Structure:
                    retValue = Resources.nodeStructure32;
                    break;
                case ArchiveObject.Folder:
                    retValue = Resources.nodeFolder32;
                    break;
                case ArchiveObject.Package:
                    if (pOversize)
                    {
                        retValue = Resources.nodePackage32Oversize;
                    }
                    else 
                    {
                        retValue = Resources.nodePackage32;
                    }
                    break;
                default:
                    break;
            }

            return retValue;
        }
        [XmlIgnore]
        public Image FirmwareIcon_Standard { get { return GetFirmwareIcon_Standard(HasFirmware); } }
        /// <summary>
        /// The standard set has no hot-tracked state: only the "Not" image or the plain image.
        /// </summary>
        public static Image GetFirmwareIcon_Standard(bool pHasSubpackage)
        {
            Image retValue = Resources.nodeFirmware16Not;

            if (pHasSubpackage)
            {
                retValue = Resources.nodeFirmware16;
            }
            return retValue;
        }
        [XmlIgnore]
        public Image MMIIcon_Standard { get { return GetMMIIcon_Standard(HasMMI); } }
        /// <summary>
        /// Two-way absent/present choice, as for firmware.
        /// </summary>
        public static Image GetMMIIcon_Standard(bool pHasSubpackage)
        {
            Image retValue = Resources.nodeMMI16Not;

            if (pHasSubpackage)
            {
                retValue = Resources.nodeMMI16;
            }
            return retValue;
        }
        [XmlIgnore]
        public Image PlaylistIcon_Standard { get { return GetPlaylistIcon_Standard(HasPlaylist); } }
        /// <summary>
        /// Two-way absent/present choice, as for firmware.
        /// </summary>
        public static Image GetPlaylistIcon_Standard(bool pHasSubpackage)
        {
            Image retValue = Resources.nodePlaylist16Not;

            if (pHasSubpackage)
            {
                retValue = Resources.nodePlaylist16;
            }
            return retValue;
        }
        [XmlIgnore]
        public Image SetupIcon_Standard { get { return GetSetupIcon_Standard(HasSetup); } }
        /// <summary>
        /// Two-way absent/present choice, as for firmware.
        /// </summary>
        public static Image GetSetupIcon_Standard(bool pHasSubpackage)
        {
            Image retValue = Resources.nodeSetup16Not;

            if (pHasSubpackage)
            {
                retValue = Resources.nodeSetup16;
            }
            return retValue;
        }
        [XmlIgnore]
        public Image DatabaseIcon_Standard { get { return GetDatabaseIcon_Standard(HasDatabase, false, DatabaseElementStatus.Available); } }
        /// <summary>
        /// Same status grouping as GetDatabaseIcon_Selected without the hot-tracked split, so the
        /// three database switches must stay aligned. The instance property passes pIsSynchronized
        /// false, so a node with a database gets nodeDatabaseOOS16.
        /// </summary>
        public static Image GetDatabaseIcon_Standard(bool pHasSubpackage, bool pIsSynchronized, DatabaseElementStatus pDatabaseStatus)
        {
            Image retValue = Resources.nodeDatabase16Not;

            if (pHasSubpackage)
            {
                switch (pDatabaseStatus)
                {
                    case DatabaseElementStatus.Available:
                    default:
                        if (pIsSynchronized)
                            retValue = Resources.nodeDatabase16;
                        else
                            retValue = Resources.nodeDatabaseOOS16;
                        break;
                    case DatabaseElementStatus.Inactive:
                    case DatabaseElementStatus.Inactive_Category_NotVisible:
                    case DatabaseElementStatus.Inactive_Category_ReadOnly:
                    case DatabaseElementStatus.Inactive_Product_Obsolete:
                    case DatabaseElementStatus.Inactive_Product_ReadOnly:
                    case DatabaseElementStatus.Inactive_Promotion_NoTimeBands:
                    case DatabaseElementStatus.Inactive_Promotion_NotEnabled:
                    case DatabaseElementStatus.Inactive_Promotion_ReadOnly:
                        if (pIsSynchronized)
                            retValue = Resources.nodeDatabaseIN16;
                        else
                            retValue = Resources.nodeDatabaseINOOS16;
                        break;
                    case DatabaseElementStatus.Warning:
                    case DatabaseElementStatus.Warning_Category_NoLinks:
                    case DatabaseElementStatus.Warning_Category_OnlyDefaultLinks:
                    case DatabaseElementStatus.Warning_Product_NoLinks:
                    case DatabaseElementStatus.Warning_Product_OnlyDefaultLinks:
                    case DatabaseElementStatus.Warning_Promotion_NoElements:
                    case DatabaseElementStatus.Warning_Promotion_OnlyDefaultElements:
                        if (pIsSynchronized)
                            retValue = Resources.nodeDatabaseWARN16;
                        else
                            retValue = Resources.nodeDatabaseWARNOOS16;
                        break;
                    case DatabaseElementStatus.Error:
                    case DatabaseElementStatus.Error_Category_BadCode:
                    case DatabaseElementStatus.Error_Category_BadProdReference:
                    case DatabaseElementStatus.Error_Category_NoName:
                    case DatabaseElementStatus.Error_Planogram_BadProdReference:
                    case DatabaseElementStatus.Error_Product_BadCode:
                    case DatabaseElementStatus.Error_Product_NoDescription1:
                    case DatabaseElementStatus.Error_Product_NoLinks:
                    case DatabaseElementStatus.Error_Promotion_BadCatReference:
                    case DatabaseElementStatus.Error_Promotion_BadCode:
                    case DatabaseElementStatus.Error_Promotion_BadProdReference:
                        if (pIsSynchronized)
                            retValue = Resources.nodeDatabaseERR16;
                        else
                            retValue = Resources.nodeDatabaseERROOS16;
                        break;
                }
            }
            return retValue;
        }
        [XmlIgnore]
        public Image PlanogramIcon_Standard { get { return GetPlanogramIcon_Standard(HasPlanogram); } }
        /// <summary>
        /// Two-way absent/present choice, as for firmware.
        /// </summary>
        public static Image GetPlanogramIcon_Standard(bool pHasSubpackage)
        {
            Image retValue = Resources.nodePlanogram16Not;

            if (pHasSubpackage)
            {
                retValue = Resources.nodePlanogram16;
            }
            return retValue;
        }

        [XmlIgnore]
        public string MachineType
        {
            get 
            {
                // "FF" is the sentinel for "not found". Sources are tried in a fixed order: MMI,
                // Playlist, the database's product, category and promotion machine types, then
                // Planogram. The first one that returns something other than "FF" wins and blocks
                // all later sources; with no subnodes the sentinel itself is returned.
                string retValue = "FF";

                // If a source returns null, retValue is no longer "FF", so no later source is
                // consulted and null is returned.
                if (retValue == "FF" && NodeMMI != null)
                    retValue = NodeMMI.MachineType;

                if (retValue == "FF" && NodePlaylist != null)
                    retValue = NodePlaylist.MachineType;

                if (retValue == "FF" && NodeDatabase != null)
                    retValue = NodeDatabase.ProductMachineType;

                if (retValue == "FF" && NodeDatabase != null)
                    retValue = NodeDatabase.CategoryMachineType;

                if (retValue == "FF" && NodeDatabase != null)
                    retValue = NodeDatabase.PromotionMachineType;

                if (retValue == "FF" && NodePlanogram != null)
                    retValue = NodePlanogram.MachineType;

                return retValue;
            }
        }
        [XmlIgnore]
        public FlexibleVersion MachineVersion
        {
            get
            {
                // Only the MMI subnode is consulted: with MMI present its MachineVersion is
                // returned, otherwise GigaTouchGlobal.DefaultValue_Version.
                FlexibleVersion retValue = GigaTouchGlobal.DefaultValue_Version;

                if (retValue == GigaTouchGlobal.DefaultValue_Version && NodeMMI != null)
                    retValue = NodeMMI.MachineVersion;

                return retValue;
            }
        }
        [XmlIgnore]
        public GigaTouchGlobal.MMIModel MMIModel
        {
            get
            {
                // Without an MMI subnode the model is reported as Unknown.
                GigaTouchGlobal.MMIModel retValue = GigaTouchGlobal.MMIModel.Unknown;
                
                if(NodeMMI != null)
                    retValue = NodeMMI.MMIModel;
                
                return retValue;
            }
        }
        [XmlIgnore]
        public GigaTouchGlobal.DatabaseElementStatus DatabaseStatus
        {
            get
            {
                // A node without a database subnode reports Available, the status the icon lookups
                // treat as the default.
                if (nodeDatabase == null)
                    return GigaTouchGlobal.DatabaseElementStatus.Available;
                else
                    return nodeDatabase.DatabaseStatus;
            }
            set
            {
                // The status lives on the database subnode, so setting it on a node without one is
                // silently discarded and a later read still returns Available.
                if (nodeDatabase != null)
                    nodeDatabase.DatabaseStatus = value;
            }
        }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public RepositoryNode()
        {
            // Default used by XmlSerializer. It produces a Nothing node with empty name,
            // description and path, collapsed, created now. absolutePath ends up "" so the getter
            // resolves it later.
            Init_RepositoryNode(GigaTouchGlobal.ArchiveObject.Nothing, "", "", "", true, DateTime.Now, "", false, null, null, null, null, null, null);
        }
        public RepositoryNode(ArchiveObject pType, string pDescription)
        {
            string tempName = "";
            string tempPath = "";

            // A node for the repository folder itself: the path is the folder containing
            // PathManager.RepositoryPath and the name is that folder's name, both derived by
            // SystemUtil.
            tempPath = SystemUtil.GetFolderPath(PathManager.RepositoryPath);
            tempName = SystemUtil.GetFolderName(PathManager.RepositoryPath);

            Init_RepositoryNode(pType, tempPath, tempName, pDescription, false, DateTime.Now, "", false, null, null, null, null, null, null);
        }
        public RepositoryNode(ArchiveObject pType, string pPath, string pName)
        {
            // Path and name are taken as given; not collapsed, not oversize, no subnodes, created
            // now with empty origin.
            Init_RepositoryNode(pType, pPath, pName, "", false, DateTime.Now, "", false, null, null, null, null, null, null);
        }
        public RepositoryNode(ArchiveObject pType, string pFullName, string pDescription, bool pIsCollapsed, bool pOversize)
        {
            string fileName = "";
            string filePath = "";

            // Splits a full name by type. Structure and Root keep the whole string as the path
            // with an empty name; Folder splits with the folder helpers; Package splits with the
            // file helpers, keeping the extension in the name. Any other type leaves both empty,
            // so the node is anchored at the repository root.
            switch (pType)
            {
                case ArchiveObject.Structure:
                case ArchiveObject.Root:
                    filePath = pFullName;
                    fileName = "";
                    break;
                case ArchiveObject.Folder:
                    filePath = SystemUtil.GetFolderPath(pFullName);
                    fileName = SystemUtil.GetFolderName(pFullName);
                    break;
                case ArchiveObject.Package:
                    filePath = SystemUtil.GetFilePath(pFullName);
                    fileName = SystemUtil.GetFileName_Ext(pFullName);
                    break;
                default:
                    break;
            }

            // Collapsed state and oversize come from the caller; subnodes start null and creation
            // time is now.
            Init_RepositoryNode(pType, filePath, fileName, pDescription, pIsCollapsed, DateTime.Now, "", pOversize, null, null, null, null, null, null);
        }
        public RepositoryNode(ArchiveObject pType, string pPath, string pName, string pDescription, bool pIsCollapsed, bool pOversize)
        {
            // Path and name given separately; subnodes null, creation time now, empty origin.
            Init_RepositoryNode(pType, pPath, pName, pDescription, pIsCollapsed, DateTime.Now, "", pOversize, null, null, null, null, null, null);
        }
        public RepositoryNode(ArchiveObject pType, string pFullName, string pDescription, bool pIsCollapsed, bool pOversize, FirmwareRepositorySubNode pNodeFirmware, MMIRepositorySubNode pNodeMMI, PlaylistRepositorySubNode pNodePlaylist, SetupRepositorySubNode pNodeSetup, DatabaseRepositorySubNode pNodeDatabase, PlanogramRepositorySubNode pNodePlanogram)
        {
            string fileName = "";
            string filePath = "";

            // Same full-name split as the five-argument constructor; the supplied subnodes are
            // then attached unchanged.
            switch (pType)
            {
                case ArchiveObject.Structure:
                case ArchiveObject.Root:
                    filePath = pFullName;
                    fileName = "";
                    break;
                case ArchiveObject.Folder:
                    filePath = SystemUtil.GetFolderPath(pFullName);
                    fileName = SystemUtil.GetFolderName(pFullName);
                    break;
                case ArchiveObject.Package:
                    filePath = SystemUtil.GetFilePath(pFullName);
                    fileName = SystemUtil.GetFileName_Ext(pFullName);
                    break;
                default:
                    break;
            }

            Init_RepositoryNode(pType, filePath, fileName, pDescription, pIsCollapsed, DateTime.Now, "", pOversize, pNodeFirmware, pNodeMMI, pNodePlaylist, pNodeSetup, pNodeDatabase, pNodePlanogram);
        }
        public RepositoryNode(ArchiveObject pType, string pPath, string pName, string pDescription, bool pIsCollapsed, bool pOversize, FirmwareRepositorySubNode pNodeFirmware, MMIRepositorySubNode pNodeMMI, PlaylistRepositorySubNode pNodePlaylist, SetupRepositorySubNode pNodeSetup, DatabaseRepositorySubNode pNodeDatabase, PlanogramRepositorySubNode pNodePlanogram)
        {
            // Path and name given separately with subnodes; creation time is now and origin empty.
            Init_RepositoryNode(pType, pPath, pName, pDescription, pIsCollapsed, DateTime.Now, "", pOversize, pNodeFirmware, pNodeMMI, pNodePlaylist, pNodeSetup, pNodeDatabase, pNodePlanogram);
        }
        public RepositoryNode(ArchiveObject pType, string pFullName, string pDescription, bool pIsCollapsed, DateTime pCreationTime, string pCreationOrigin, bool pOversize, FirmwareRepositorySubNode pNodeFirmware, MMIRepositorySubNode pNodeMMI, PlaylistRepositorySubNode pNodePlaylist, SetupRepositorySubNode pNodeSetup, DatabaseRepositorySubNode pNodeDatabase, PlanogramRepositorySubNode pNodePlanogram)
        {
            string fileName = "";
            string filePath = "";

            // Same full-name split again; this form also takes creation time and origin, so a node
            // can be rebuilt with its original creation data.
            switch (pType)
            {
                case ArchiveObject.Structure:
                case ArchiveObject.Root:
                    filePath = pFullName;
                    fileName = "";
                    break;
                case ArchiveObject.Folder:
                    filePath = SystemUtil.GetFolderPath(pFullName);
                    fileName = SystemUtil.GetFolderName(pFullName);
                    break;
                case ArchiveObject.Package:
                    filePath = SystemUtil.GetFilePath(pFullName);
                    fileName = SystemUtil.GetFileName_Ext(pFullName);
                    break;
                default:
                    break;
            }

            Init_RepositoryNode(pType, filePath, fileName, pDescription, pIsCollapsed, pCreationTime, pCreationOrigin, pOversize, pNodeFirmware, pNodeMMI, pNodePlaylist, pNodeSetup, pNodeDatabase, pNodePlanogram);
        }
        public RepositoryNode(ArchiveObject pType, string pPath, string pName, string pDescription, bool pIsCollapsed, DateTime pCreationTime, string pCreationOrigin, bool pOversize, FirmwareRepositorySubNode pNodeFirmware, MMIRepositorySubNode pNodeMMI, PlaylistRepositorySubNode pNodePlaylist, SetupRepositorySubNode pNodeSetup, DatabaseRepositorySubNode pNodeDatabase, PlanogramRepositorySubNode pNodePlanogram)
        {
            // Every field is supplied by the caller; nothing is derived except the paths inside
            // Init_RepositoryNode.
            Init_RepositoryNode(pType, pPath, pName, pDescription, pIsCollapsed, pCreationTime, pCreationOrigin, pOversize, pNodeFirmware, pNodeMMI, pNodePlaylist, pNodeSetup, pNodeDatabase, pNodePlanogram);
        }
        /// <summary>
        /// Single place where fields are set from constructor arguments; projectId and
        /// changeNameIfNecessary are left at their initial values. For non-Structure types pPath
        /// must not be null, since TrimEnd is called on it.
        /// </summary>
        private void Init_RepositoryNode(ArchiveObject pType, string pPath, string pName, string pDescription, bool pIsCollapsed, DateTime pCreationTime, string pCreationOrigin, bool pOversize, FirmwareRepositorySubNode pNodeFirmware, MMIRepositorySubNode pNodeMMI, PlaylistRepositorySubNode pNodePlaylist, SetupRepositorySubNode pNodeSetup, DatabaseRepositorySubNode pNodeDatabase, PlanogramRepositorySubNode pNodePlanogram)
        {
            name = pName;
            description = pDescription;
            isCollapsed = pIsCollapsed;
            type = pType;

            // A Structure node ignores pPath entirely and is pinned to the folder containing
            // PathManager.RepositoryPath, with an empty relative path.
            if (type == ArchiveObject.Structure)
            {
                relativePath = "";
                absolutePath = SystemUtil.GetFolderPath(PathManager.RepositoryPath).TrimEnd('\\');
            }
            else
            {
                // The relative part is computed against the repository root from the path without
                // trailing backslashes. absolutePath keeps pPath exactly as passed, so an empty
                // pPath leaves it "" and defers resolution to the AbsolutePath getter.
                relativePath = SystemUtil.GetRelativePath(pPath.TrimEnd('\\'), PathManager.RepositoryPath);
                absolutePath = pPath;
            }

            creationTime = pCreationTime;
            creationOrigin = pCreationOrigin;

            oversize = pOversize;

            // The subnode references are stored as passed; no copy is made here.
            nodeFirmware = pNodeFirmware;
            nodeMMI = pNodeMMI;
            nodePlaylist = pNodePlaylist;
            nodeSetup = pNodeSetup;
            nodeDatabase = pNodeDatabase;
            nodePlanogram = pNodePlanogram;
        }

        // CLONE
        public RepositoryNode(RepositoryNode pCopy)
        {
            // Values are read through the public properties, not the fields. relativePath is
            // therefore trimmed at both ends, and absolutePath is resolved and trimmed, which can
            // trigger the lazy computation on the source node.
            if (pCopy != null)
            {
                name = pCopy.Name;
                relativePath = pCopy.RelativePath;
                absolutePath = pCopy.AbsolutePath;
                description = pCopy.Description;
                isCollapsed = pCopy.IsCollapsed;
                type = pCopy.Type;

                creationTime = pCopy.CreationTime;
                creationOrigin = pCopy.CreationOrigin;

                oversize = pCopy.Oversize;

                // The copy receives the same subnode references as the source; no new subnode
                // objects are created, so a change made through one node's subnode is seen by the
                // other. projectId and changeNameIfNecessary are not copied.
                nodeFirmware = pCopy.NodeFirmware;
                nodeMMI = pCopy.NodeMMI;
                nodePlaylist = pCopy.NodePlaylist;
                nodeSetup = pCopy.NodeSetup;
                nodeDatabase = pCopy.NodeDatabase;
                nodePlanogram = pCopy.NodePlanogram;
            }
            else
            {
                // A null source yields the same defaults as the parameterless constructor.
                Init_RepositoryNode(ArchiveObject.Nothing, "", "", "", true, DateTime.Now, "", false, null, null, null, null, null, null);
            }
        }
        #endregion CONSTRUCTORS

        #region METHODS
        /// <summary>
        /// Two nodes are equal when name, relativePath and type match, with ordinal case-sensitive
        /// string comparison. Paths stored with different backslash trimming compare unequal even
        /// when they point to the same place.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool retValue = false;
            RepositoryNode infoObj = null;

            // The test is on the exact runtime type name, so an instance of a derived class, or
            // any other object, falls through to object.Equals, which compares references.
            if (obj != null && obj.GetType().Name == "RepositoryNode")
            {
                infoObj = (RepositoryNode)obj;
                if (infoObj.name == this.name && infoObj.relativePath == this.relativePath && infoObj.type == this.type)
                    retValue = true;
            }
            else
                retValue = base.Equals(obj);

            return retValue;
        }
        public override int GetHashCode()
        {
            // The hash is object's identity hash, so two nodes that Equals calls equal can still
            // hash differently. Hash-based collections therefore match nodes by instance, not by
            // the fields Equals compares.
            return base.GetHashCode();
        }
        public override string ToString()
        {
            // Uses the raw fields, so AbsolutePath can show "" or a trailing backslash where the
            // property would show a resolved, trimmed value.
            return
                "Name=" + name + ", " +
                "AbsolutePath=" + absolutePath + ", " +
                "RelativePath=" + relativePath + ", " +
                "Description=" + description + ", " +
                (oversize ? "OVERSIZE, " : "") +
                "Type=" + TypeString + ", " +
                (isCollapsed ? "folded" : "unfolded");
        }

        /// <summary>
        /// Reports which requested subpackages this node lacks. It checks the MMI, Playlist, Setup,
        /// Database and Planogram flags against the matching subnode fields. Example: a request for
        /// MMI and Setup on a node with only nodeMMI adds one message ending ": Setup" and returns
        /// UnavailableSubPackages.
        /// </summary>
        public RetCodes HasSubPackages(SubPackages pSubPackages, out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;
            
            // Created before the try so the count check after it is safe even when an exception
            // was thrown.
            pErrorMessages = new List<string>();

            try
            {
                if (pSubPackages.MMI && (nodeMMI == null))
                    pErrorMessages.Add(LocalizationManager.GetString("UnavailableSubPackage") + ": MMI");
                if (pSubPackages.Playlist && (nodePlaylist == null))
                    pErrorMessages.Add(LocalizationManager.GetString("UnavailableSubPackage") + ": Playlists");
                if (pSubPackages.Setup && (nodeSetup == null))
                    pErrorMessages.Add(LocalizationManager.GetString("UnavailableSubPackage") + ": Setup");
                if (pSubPackages.Database && (nodeDatabase == null))
                    pErrorMessages.Add(LocalizationManager.GetString("UnavailableSubPackage") + ": Database");
                if (pSubPackages.Planogram && (nodePlanogram == null))
                    pErrorMessages.Add(LocalizationManager.GetString("UnavailableSubPackage") + ": Planograms");
            }
            catch (Exception ex)
            {
                // A null pSubPackages ends up here. WriteException's code is returned, and
                // pErrorMessages is null unless messages were added before the exception.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // Callers get null, not an empty list, when nothing is missing. Any message overrides
            // the return code with UnavailableSubPackages, even one set by a caught exception.
            if (pErrorMessages.Count == 0)
                pErrorMessages = null;
            else
                retCode = RetCodes.UnavailableSubPackages;


            return retCode;
        }
        /// <summary>
        /// Creates an empty subnode for each requested flag among MMI, Playlist, Setup, Database
        /// and Planogram. A flag set to false leaves the current subnode, null or not, unchanged.
        /// </summary>
        public RetCodes MergeSubPackages(SubPackages pSubPackages)
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                // An existing subnode is replaced, not kept, so any data it held on this node is
                // dropped in favour of the new default instance.
                if (pSubPackages.MMI) nodeMMI = new MMIRepositorySubNode();
                if (pSubPackages.Playlist) nodePlaylist = new PlaylistRepositorySubNode();
                if (pSubPackages.Setup) nodeSetup = new SetupRepositorySubNode();
                if (pSubPackages.Database) nodeDatabase = new DatabaseRepositorySubNode();
                if (pSubPackages.Planogram) nodePlanogram = new PlanogramRepositorySubNode();
            }
            catch (Exception ex)
            {
                // If pSubPackages is null the exception is logged through WriteException, whose
                // code is returned, and the node's subnodes remain unchanged.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        #endregion METHODS
    }
}
