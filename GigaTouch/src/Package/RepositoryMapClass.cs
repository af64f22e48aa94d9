/*
 * Stores the repository map, a list of RepositoryNode entries with versions, a description and
 * timestamps, in an XML file and keeps it consistent. RepositoryContent is the serialized shape
 * and exposes versions and dates as attributes through string and long wrapper properties.
 * RepositoryMap owns one instance, the file path and a serializer. Open migrates an older map file
 * when the current one is missing, loads the file, makes sure a Structure node heads the list and
 * restamps the file version. Check, RenameNode and UpdateNode edit the in-memory node list; of
 * these only UpdateNode saves by itself.
 */
using System;
using System.Collections.Generic;
using Control = System.Windows.Forms.Control;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Package
{
    [XmlRoot("RepositoryContent")]
    public class RepositoryContent
    {
        string rootDescription;

        GTGlobal.FlexibleVersion fileVersion;
        /// <summary>
        /// Initialized here and again by every constructor, so StructureVersionString can call
        /// ToString on it directly.
        /// </summary>
        GTGlobal.FlexibleVersion structureVersion = GigaTouchGlobal.DefaultValue_Version;

        /// <summary>
        /// DateTime(0) is the zero value used while no edit or cloud synchronization time is known.
        /// </summary>
        DateTime lastEdited = new DateTime(0);
        DateTime lastSynchronizedOnCloud = new DateTime(0);

        List<RepositoryNode> subNodes;

        [XmlAttribute("FileVersion")]
        public string FileVersionString
        {
            get
            {
                string fileVersionString = "";

                if (fileVersion != null)
                {
                    fileVersionString = fileVersion.ToString();
                }

                return fileVersionString;
            }
            set
            {
                FileVersion = new GTGlobal.FlexibleVersion(value);
            }
        }

        [XmlIgnore]
        public GTGlobal.FlexibleVersion FileVersion
        {
            get { return (fileVersion); }
            set { fileVersion = value; }

        }

        [XmlAttribute("RootDescription")]
        public string RootDescription
        {
            get { return (rootDescription); }
            set { rootDescription = value; }

        }

        [XmlAttribute("StructureVersion")]
        public string StructureVersionString
        {
            get { return (structureVersion.ToString()); }
            set
            {
                StructureVersion = new GTGlobal.FlexibleVersion(value);
            }
        }

        [XmlIgnore]
        public GTGlobal.FlexibleVersion StructureVersion
        {
            get { return (structureVersion); }
            set { structureVersion = value; }

        }

        [XmlAttribute("LastEdited")]
        public long LastEditedLong
        {
            get
            {
                // Written as the binary form of the UTC time. A value with Unspecified kind, such
                // as the DateTime(0) default, is treated as local by ToUniversalTime before
                // encoding.
                return lastEdited.ToUniversalTime().ToBinary();
            }
            set
            {
                // Read back as local time, so a map written in one time zone shows its times in
                // the reader's zone.
                LastEdited = DateTime.FromBinary(value).ToLocalTime();
            }
        }

        [XmlIgnore]
        public DateTime LastEdited
        {
            get
            {
                return lastEdited;
            }
            set
            {
                lastEdited = value;
            }
        }

        [XmlAttribute("LastSynchronizedOnCloud")]
        public long LastSynchronizedOnCloudLong
        {
            get
            {
                return lastSynchronizedOnCloud.ToUniversalTime().ToBinary();
            }
            set
            {
                LastSynchronizedOnCloud = DateTime.FromBinary(value).ToLocalTime();
            }
        }

        [XmlIgnore]
        public DateTime LastSynchronizedOnCloud
        {
            get
            {
                return lastSynchronizedOnCloud;
            }
            set
            {
                lastSynchronizedOnCloud = value;
            }
        }

        [XmlElement("Node")]
        public List<RepositoryNode> SubNodes
        {
            get { return (subNodes); }
            // Keeps a copy of the list; the node objects themselves stay shared with the caller.
            set { subNodes = new List<RepositoryNode>(value); }

        }

        public RepositoryContent()
        {
            Init_RepositoryContent("", GigaTouchGlobal.DefaultValue_Version, new DateTime(0),
                                    new DateTime(0),
                                     new List<RepositoryNode>());
        }

        public RepositoryContent(List<RepositoryNode> pSubNodes)
        {
            Init_RepositoryContent("", GigaTouchGlobal.DefaultValue_Version, new DateTime(0),
                                    new DateTime(0), pSubNodes);
        }

        public RepositoryContent(string pRootDescription, GTGlobal.FlexibleVersion pVersion,
                                 DateTime pLastEdited, DateTime pLastSynchronizedOnCloud,
                                  List<RepositoryNode> pSubNodes)
        {
            Init_RepositoryContent(pRootDescription, pVersion,
                                    pLastEdited, pLastSynchronizedOnCloud,
                                    pSubNodes);
        }

        /// <summary>
        /// Every constructor except the non-null copy path ends here. fileVersion always gets the
        /// default, while pVersion sets StructureVersion instead; Open later overwrites fileVersion
        /// with the running version.
        /// </summary>
        void Init_RepositoryContent(string pRootDescription, GTGlobal.FlexibleVersion pVersion,
                                    DateTime pLastEdited, DateTime pLastSynchronizedOnCloud,
                                     List<RepositoryNode> pSubNodes)
        {
            fileVersion = GigaTouchGlobal.DefaultValue_Version;
            StructureVersion = pVersion;
            lastEdited = pLastEdited;
            lastSynchronizedOnCloud = pLastSynchronizedOnCloud;

            // An empty description is replaced by the localized CollectionDescription string; a
            // null one stays null, since only equality with the empty string is tested.
            rootDescription = (pRootDescription == "" ? Localization.LocalizationManager.GetString("CollectionDescription") : pRootDescription);
            // A null node list becomes an empty one; otherwise the list is copied, sharing the
            // node objects.
            subNodes = (pSubNodes == null ? new List<RepositoryNode>() : new List<RepositoryNode>(pSubNodes));
        }

        /// <summary>
        /// Copies the description, structure version, both times and a shallow copy of the nodes,
        /// but not FileVersion, which stays null and serializes as an empty attribute.
        /// </summary>
        public RepositoryContent(RepositoryContent pCopy)
        {
            if (pCopy != null)
            {
                RootDescription = pCopy.RootDescription;
                StructureVersion = pCopy.StructureVersion;
                LastEdited = pCopy.LastEdited;

                LastSynchronizedOnCloud = pCopy.LastSynchronizedOnCloud;

                SubNodes = new List<RepositoryNode>(pCopy.SubNodes);
            }
            else
            {
                // A null source gives the same defaults as the parameterless constructor.
                Init_RepositoryContent("", GigaTouchGlobal.DefaultValue_Version, new DateTime(0),
                                        new DateTime(0),
                                         new List<RepositoryNode>());
            }
        }
    }

    public class RepositoryMap
    {
        /// <summary>
        /// Replaced on every Load, so a node list taken earlier through Nodes no longer belongs to
        /// the map after a reload. Every wrapper property below reads and writes this current
        /// instance.
        /// </summary>
        RepositoryContent repositoryContent = null;

        public GTGlobal.FlexibleVersion FileVersion
        {
            set
            {
                repositoryContent.FileVersion = value;
            }
            get
            {
                return (repositoryContent.FileVersion);
            }
        }

        public string RootDescription
        {
            set
            {
                repositoryContent.RootDescription = value;
            }
            get
            {
                return (repositoryContent.RootDescription);
            }
        }

        public List<RepositoryNode> Nodes
        {
            set
            {
                repositoryContent.SubNodes = value;
            }
            get
            {
                return (repositoryContent.SubNodes);
            }
        }

        public GTGlobal.FlexibleVersion StructureVersion
        {
            set
            {
                repositoryContent.StructureVersion = value;
            }
            get
            {
                return (repositoryContent.StructureVersion);
            }
        }

        public DateTime LastEdited
        {
            set
            {
                repositoryContent.LastEdited = value;
            }
            get
            {
                return (repositoryContent.LastEdited);
            }
        }

        /// <summary>
        /// Built once for RepositoryContent and reused by Load and Save.
        /// </summary>
        XmlSerializer ser;

        string fullFileName = "";
        public string FullFileName
        {
            get
            {
                return (fullFileName);
            }

            set
            {
                fullFileName = value;
            }
        }

        /// <summary>
        /// Defaults to the current map path; a failure is only logged and leaves ser or
        /// repositoryContent null.
        /// </summary>
        public RepositoryMap()
        {
            try
            {
                fullFileName = GTGlobal.PathManager.RepositoryMapFullName_2;

                repositoryContent = new RepositoryContent();

                ser = new XmlSerializer(typeof(RepositoryContent));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Each later step runs only while Ret_Code is Ok, so a failed save or load skips the
        /// Structure check and the version stamp.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(bool CreateIfNotExists)
        {
            GigaTouchGlobal.RetCodes Ret_Code = GigaTouchGlobal.RetCodes.Ok;
            GTGlobal.FlexibleVersion gtVersion;

            if (fullFileName == "")
            {
                fullFileName = GTGlobal.PathManager.RepositoryMapFullName_2;
            }

            // If the current file is missing but the older map file exists, the old file is
            // loaded, converted, then written to the current path. With no old file, the empty
            // default content is written instead.
            if (!SystemUtil.PathExists(fullFileName))
            {
                if (SystemUtil.FileExists(GTGlobal.PathManager.RepositoryMapFullName))
                {
                    fullFileName = GTGlobal.PathManager.RepositoryMapFullName;
                    Ret_Code = Load();

                    if (Ret_Code == GigaTouchGlobal.RetCodes.Ok)
                    {
                        //Old Version Nodes Management
                        for (int i = 0; i < Nodes.Count; i++)
                        {
                            // Old maps kept the origin in Description, so that text moves to
                            // CreationOrigin and Description is cleared.
                            Nodes[i].CreationOrigin = Nodes[i].Description;
                            Nodes[i].Description = "";

                            // Package nodes gain an empty MMI sub-node, and those whose ProjectId
                            // equals the literal below also gain an empty playlist sub-node.
                            if (Nodes[i].Type == GigaTouchGlobal.ArchiveObject.Package)
                            {
                                Nodes[i].NodeMMI = new MMIRepositorySubNode();

                                if (Nodes[i].ProjectId == "CantoTouch")
                                {
                                    Nodes[i].NodePlaylist = new PlaylistRepositorySubNode();
                                }
                            }
                        }
                    }
                    // The path is switched back before saving, so the converted map goes to the
                    // current file and the old file is left where it is.
                    fullFileName = GTGlobal.PathManager.RepositoryMapFullName_2;
                }

                // Runs in both branches. If Deserialize of the old file threw, repositoryContent
                // is the empty default at this point, and that is what gets written.
                Ret_Code = Save(GigaTouchGlobal.SaveMode.Overwrite);
            }

            if (Ret_Code == GigaTouchGlobal.RetCodes.Ok)
            {
                // Reloads from disk so the in-memory content matches what was just written or was
                // already there.
                Ret_Code = Load();
            }

            // The first node is the collection itself, the Structure row that shows the local
            // database; a map made new, or rebuilt by a synchronization, gets it here.
            if (Ret_Code == GigaTouchGlobal.RetCodes.Ok && (Nodes.Count == 0 || Nodes[0].Type != GigaTouchGlobal.ArchiveObject.Structure))
            {
                // The inserted node lives only in memory unless the version save below runs or a
                // caller saves later.
                Nodes.Insert(0, new RepositoryNode(GigaTouchGlobal.ArchiveObject.Structure, RootDescription));
            }

            if (Ret_Code == GigaTouchGlobal.RetCodes.Ok)
            {
                gtVersion = GTGlobal.VersionManager.GTVersion;

                // On a version difference the running version is stamped and the file is
                // rewritten, which also persists a Structure node inserted above.
                if (gtVersion != repositoryContent.FileVersion)
                {
                    repositoryContent.FileVersion = gtVersion;

                    Ret_Code = Save(GigaTouchGlobal.SaveMode.Overwrite);
                }
            }

            return (Ret_Code);
        }

        public GigaTouchGlobal.RetCodes Save(GigaTouchGlobal.SaveMode saveMode)
        {
                return (SerializeConfig(saveMode));
        }

        GigaTouchGlobal.RetCodes SerializeConfig()
        {
            return (SerializeConfig(GigaTouchGlobal.SaveMode.Overwrite));
        }

        public GigaTouchGlobal.RetCodes SerializeConfig(GigaTouchGlobal.SaveMode saveMode)
        {
            GigaTouchGlobal.RetCodes Ret_Code = GigaTouchGlobal.RetCodes.Ok;
            XmlWriter writer = null;
            XmlWriterSettings settings = new XmlWriterSettings();

            try
            {
                // Creates the folder through SystemUtil before the file is opened.
                if (!SystemUtil.PathExists(SystemUtil.GetFolderPath(fullFileName)))
                {
                    SystemUtil.CreateFolder( SystemUtil.GetFolderPath(fullFileName), false, true );
                }

                // Overwrite deletes the existing file first; any other mode returns FileExists
                // without writing.
                if (SystemUtil.PathExists(fullFileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        Ret_Code = SystemUtil.DeleteFile(fullFileName);
                    }
                    else
                    {
                        Ret_Code = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }

                if (Ret_Code == GigaTouchGlobal.RetCodes.Ok)
                {
                    settings.Indent = true;
                    settings.NewLineOnAttributes = false;
                    settings.CloseOutput = true;

                    writer = XmlWriter.Create(fullFileName, settings);

                    ser.Serialize(writer, repositoryContent);
                    writer.Close();

                    // After a successful write, the permission call's result becomes the return
                    // code, so a permission failure is reported even though the file was written.
                    Ret_Code = SystemUtil.SetEveryonePermission(fullFileName);
                }
            }
            catch (Exception ex)
            {
                Ret_Code = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                // Closes the writer when an exception left it open; close errors are logged and do
                // not change Ret_Code.
                if (writer != null)
                {
                    try
                    {
                        writer.Close();
                    }
                    catch (Exception closeEx)
                    {
                        GigaTouchGlobal.WriteException(closeEx);
                    }
                }
                writer = null;
            }

            return (Ret_Code);
        }

        GigaTouchGlobal.RetCodes Load()
        {
            return (DeserializeConfig());
        }

        public GigaTouchGlobal.RetCodes DeserializeConfig()
        {
            GigaTouchGlobal.RetCodes Ret_Code = GigaTouchGlobal.RetCodes.Ok;
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();

            try
            {
                settings.CloseInput = true;

                reader = XmlReader.Create(fullFileName, settings);

                // If Deserialize throws, repositoryContent stays this empty default; if the reader
                // cannot be created, the previous content is kept.
                repositoryContent = new RepositoryContent();
                repositoryContent = (RepositoryContent)ser.Deserialize(reader);

                reader.Close();
            }
            catch (Exception ex)
            {
                Ret_Code = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                // Closes the reader on the failure path too, so the file handle is released;
                // reader is still null when XmlReader.Create itself threw.
                if (reader != null)
                {
                    reader.Close();
                }
                reader = null;
            }

            return (Ret_Code);
        }

        /// <summary>
        /// Removes nodes of type Working, nodes whose Name is empty, and every later node equal to
        /// an earlier kept one, keeping the first occurrence. pSomethingWasWrong reports whether
        /// anything was removed, and nothing is saved here.
        /// </summary>
        public GigaTouchGlobal.RetCodes Check(out bool pSomethingWasWrong)
        {
            GigaTouchGlobal.RetCodes Ret_Code = GigaTouchGlobal.RetCodes.Ok;

            pSomethingWasWrong = false;

            int i = 0;
            int j = 0;

            try
            {
                if (Nodes != null && Nodes.Count > 0)
                {
                    //Rimozione dei Nodi Working e dei Nodi senza nome
                    do
                    {
                        // Example: with [A, W, A2, E], where A2 equals A, W is Working and E has
                        // an empty name. At i=0, A is kept and A2 removed, leaving [A, W, E]. At
                        // i=1, W is removed and i stays 1; then E is removed, leaving [A].
                        j = i + 1;
                        if (Nodes.Count > i)
                        {
                            if (Nodes[i].Type == GigaTouchGlobal.ArchiveObject.Working)
                            {
                                // i is not advanced after a removal, because the next node has
                                // shifted into position i.
                                Nodes.RemoveAt(i);
                                pSomethingWasWrong = true;
                            }
                            else
                            {
                                if (Nodes[i].Name == "")
                                {
                                    Nodes.RemoveAt(i);
                                    pSomethingWasWrong = true;
                                }
                                else
                                {
                                    //Rimozione Nodi Doppi
                                    while (j < Nodes.Count)
                                    {
                                        // Removing at j shifts later nodes down, so j advances
                                        // only when nothing was removed.
                                        if (Nodes[i].Equals(Nodes[j]))
                                        {
                                            Nodes.RemoveAt(j);
                                            pSomethingWasWrong = true;
                                        }
                                        else
                                        {
                                            j++;
                                        }
                                    }
                                    //Rimozione Nodi Doppi

                                    i++;
                                }
                            }
                        }
                    } while (i < Nodes.Count);
                    //Rimozione dei Nodi Working e dei Nodi senza nome
                }
            }
            catch (Exception ex)
            {
                Ret_Code = GigaTouchGlobal.WriteException(ex);
            }

            return (Ret_Code);
        }

        /// <summary>
        /// Finds the node by RepositoryNode.Equals against one built from type, path and old name,
        /// and renames only the first match. With no match the list is unchanged and Ok is still
        /// returned; the map is not saved.
        /// </summary>
        public GigaTouchGlobal.RetCodes RenameNode(GigaTouchGlobal.ArchiveObject pType, string pPath, string pSourceName, string pTargetName)
        {
            GigaTouchGlobal.RetCodes Ret_Code = GigaTouchGlobal.RetCodes.Ok;
            RepositoryNode searchNode = null;

            try
            {
                searchNode = new RepositoryNode(pType, pPath, pSourceName);
                if (Nodes != null)
                {
                    for (int i = 0; i < Nodes.Count; i++)
                    {

                        if (Nodes[i].Equals(searchNode))
                        {
                            Nodes[i].Name = pTargetName;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Ret_Code = GigaTouchGlobal.WriteException(ex);
            }

            return (Ret_Code);
        }

        /// <summary>
        /// Returns the position of the first node equal to one built from type, path and name, or
        /// -1 when none matches or an exception is caught.
        /// </summary>
        int GetNodeIndex(GigaTouchGlobal.ArchiveObject pType, string pPath, string pName)
        {
            RepositoryNode searchNode = null;
            int Index = -1;

            try
            {
                searchNode = new RepositoryNode(pType, pPath, pName);
                if (Nodes != null)
                {
                    for (int i = 0; i < Nodes.Count; i++)
                    {

                        if (Nodes[i].Equals(searchNode))
                        {
                            Index = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);

                Index = -1;
            }

            return (Index);
        }
        /// <summary>
        /// Matches by AbsolutePath and Name only, not by Type or Equals, replaces the whole stored
        /// node with pNode and saves at once. A null pNode or no match changes nothing.
        /// </summary>
        public GigaTouchGlobal.RetCodes UpdateNode(RepositoryNode pNode)
        {
            GigaTouchGlobal.RetCodes Ret_Code = GigaTouchGlobal.RetCodes.Ok;
            int nodeIndex = -1;

            try
            {
                if (Ret_Code == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pNode != null)
                    {
                        nodeIndex = Nodes.FindIndex(r => r.AbsolutePath == pNode.AbsolutePath && r.Name == pNode.Name);
                        if (nodeIndex != -1)
                        {
                            Nodes[nodeIndex] = pNode;
                            Save(GigaTouchGlobal.SaveMode.Overwrite);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Ret_Code = GigaTouchGlobal.WriteException(ex);
            }

            return (Ret_Code);
        }
    }
}
