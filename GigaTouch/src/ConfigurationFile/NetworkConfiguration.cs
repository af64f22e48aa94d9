/*
 * Keeps the network connection settings (transfer protocol, retry count, selected entry and a list
 * of host, user, password and port entries) in an XML file, and loads, repairs and upgrades that
 * file. NetworkConnection is one entry, NetworkConnections wraps the list, and
 * NetworkConfigurationXml is the serialized root, which holds a file version and is padded to 200
 * entries. NetworkConfiguration owns one root instance and the XmlSerializer. Open must run before
 * the pass-through properties are used, because config is assigned only by Open or Load. Open
 * creates the file with defaults if it is missing, reloads it, rebuilds it when deserialization
 * throws, then restamps the version and pads the list, saving after each change.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace GigaTouch.ConfigurationFile
{
    /// <summary>
    /// One saved connection entry. Every serialized property maps to an XML attribute, and the
    /// plain password stays in memory and reaches the file only through EncryptedPassword.
    /// </summary>
    public class NetworkConnection
    {
        /// <summary>
        /// Default port given to entries built by the zero- and one-argument constructors.
        /// </summary>
        public const int SSH_TCP_PORT = 22;

        private int index;
        private string name;
        private string location;
        private string ip;
        private string userId;
        private string password;
        private int port;

        /// <summary>
        /// Identifier that ActualConnection matches against SelectedConfigurationIndex. It does not
        /// depend on the entry's position in the list.
        /// </summary>
        [XmlAttribute("Index")]
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        [XmlAttribute("Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlAttribute("Location")]
        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        [XmlAttribute("Ip")]
        public string Ip
        {
            get { return ip; }
            set { ip = value; }
        }

        [XmlAttribute("UserId")]
        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// Serialized as the Password attribute. The getter encrypts the in-memory password on
        /// every read, so each save writes the encrypted form. The setter is what XmlSerializer
        /// calls on load.
        /// </summary>
        [XmlAttribute("Password")]
        public string EncryptedPassword
        {
            get { return GTGlobal.Encryption.Encrypt(password, "ENCRYPTION_KEY_PLACEHOLDER"); }
            set
            {
                //a string read from the config file longer than 40 characters is an encrypted password,
                // a shorter one is taken as plain text.
                if (value.Length > 40)
                {
                    password = GTGlobal.Encryption.Decrypt(value, "ENCRYPTION_KEY_PLACEHOLDER");
                }
                else
                {
                    password = value;
                }
            }
        }


        /// <summary>
        /// In-memory plain password. XmlIgnore keeps it out of the file, so the only form written
        /// is the encrypted Password attribute.
        /// </summary>
        [XmlIgnore]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        [XmlAttribute("Port")]
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// Fills the same defaults as the indexed constructor, with index 0.
        /// </summary>
        public NetworkConnection()
        {
            Init_NetworkConnection(0, "Network connection " + index, "Lab", "192.168.1.70", "root", "PASSWORD_PLACEHOLDER", SSH_TCP_PORT);
        }


        public NetworkConnection(int pIndex)
        {
            Init_NetworkConnection(pIndex, "Network connection " + pIndex, "Lab", "192.168.1.70", "root", "PASSWORD_PLACEHOLDER", SSH_TCP_PORT);
        }


        public NetworkConnection(int pIndex, string pName, string pLocation, string pIp, string pUserId, string pPassword, int pPort)
        {
            Init_NetworkConnection(pIndex, pName, pLocation, pIp, pUserId, pPassword, pPort);
        }


        private void Init_NetworkConnection(int pIndex, string pName, string pLocation, string pIp, string pUserId, string pPassword, int pPort)
        {
            try
            {
                index = pIndex;
                name = pName;
                location = pLocation;
                ip = pIp;
                userId = pUserId;
                password = pPassword;
                port = pPort;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
    }


    /// <summary>
    /// Wrapper around the list of entries, serialized as repeated Connection elements. The list may
    /// be null: Count then reports 0, and Add and SetValue create the list on demand.
    /// </summary>
    public class NetworkConnections
    {
        private List<NetworkConnection> connections;

        [XmlElement("Connection")]
        public List<NetworkConnection> Connections
        {
            get { return connections; }
            set
            {
                connections = null;
                connections = value;
            }
        }

        /// <summary>
        /// Indexer routed through GetValue and SetValue. XmlIgnore keeps it out of serialization.
        /// </summary>
        [XmlIgnore]
        public NetworkConnection this[int pIndex]
        {
            get { return GetValue(pIndex); }
            set { SetValue(pIndex, value); }
        }


        [XmlIgnore]
        public int Count
        {
            get
            {
                if (connections == null) return 0;
                return connections.Count;
            }
        }


        public NetworkConnections()
        {
            Init_NetworkConnections(null);
        }


        public NetworkConnections(List<NetworkConnection> pConnection)
        {
            Init_NetworkConnections(pConnection);
        }


        private void Init_NetworkConnections(List<NetworkConnection> pConnection)
        {
            connections = pConnection;
        }


        /// <summary>
        /// Takes over the other instance's list reference, so both instances share and modify the
        /// same list.
        /// </summary>
        public NetworkConnections(NetworkConnections pCopy)
        {
            if (pCopy != null)
                connections = pCopy.Connections;
            else
                Init_NetworkConnections(null);
        }


        public void Add(NetworkConnection pNewConnection)
        {
            if (connections == null)
            {
                connections = new List<NetworkConnection>();
            }
            connections.Add(pNewConnection);
        }


        /// <summary>
        /// Returns null instead of throwing when the list is null or the index is at or past its
        /// end. With 200 entries, index 200 gives null.
        /// </summary>
        public NetworkConnection GetValue(int pIndex)
        {
            NetworkConnection toRet = null;

            if ((connections != null) && (connections.Count > pIndex))
            {
                toRet = (NetworkConnection) connections[pIndex];
            }
            return toRet;
        }


        /// <summary>
        /// Inserts at the position rather than replacing. The item previously at pIndex and all
        /// items after it move up by one, and Count grows. A pIndex equal to Count appends.
        /// </summary>
        public void SetValue(int pIndex, NetworkConnection pItem)
        {
            if (connections == null)
            {
                connections = new List<NetworkConnection>();
            }
            connections.Insert(pIndex, pItem);
        }
    }

    /// <summary>
    /// Root element of the network configuration file. Besides its attributes it holds a
    /// NetworkConnections element whose children are the Connection entries.
    /// </summary>
    [XmlRoot("NetworkConfiguration")]
    public class NetworkConfigurationXml
    {
        /// <summary>
        /// Target size of the connection list. The constructor builds this many entries, and
        /// FillConnections pads a loaded list up to it.
        /// </summary>
        public const int MaxConnectionConfigurations = 200;

        private GTGlobal.FlexibleVersion networkConfigurationFileVersion;
        private string protocol;
        private int selectedConfigurationIndex;
        private int retries;
        private NetworkConnections connections;

        /// <summary>
        /// String form of the file version for the FileVersion attribute. A null version is written
        /// as an empty string, and reading parses the text into a new FlexibleVersion.
        /// </summary>
        [XmlAttribute("FileVersion")]
        public string NetworkConfigurationFileVersionString
            //http://msdn.microsoft.com/en-us/library/ms950721.aspx
        {
            get
            {
                string retCode = "";
                if (networkConfigurationFileVersion != null)
                {
                    retCode = networkConfigurationFileVersion.ToString();
                }
                return retCode;
            }
            set { networkConfigurationFileVersion = new GTGlobal.FlexibleVersion(value); }
        }

        [XmlIgnore]
        public GTGlobal.FlexibleVersion NetworkConfigurationFileVersion
        {
            get { return networkConfigurationFileVersion; ; }
            set { networkConfigurationFileVersion = value; }
        }

        [XmlAttribute("SelectedConfigurationIndex")]
        public int SelectedConfigurationIndex
        {
            get { return selectedConfigurationIndex; }
            set { selectedConfigurationIndex = value; }
        }

        [XmlAttribute("Protocol")]
        public string Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }

        [XmlAttribute("Retries")]
        public int Retries
        {
            get { return retries; }
            set { retries = value; }
        }

        [XmlElement("Connections")]
        public NetworkConnections Connections
        {
            get { return connections; }
            set { connections = value; }
        }

        /// <summary>
        /// Sets the defaults written into a newly created file: SCP protocol, 5 retries, entry 1
        /// selected, and 200 entries.
        /// </summary>
        internal NetworkConfigurationXml()
        {
            try
            {
                networkConfigurationFileVersion = null;
                selectedConfigurationIndex = 1;
                protocol = "SCP";
                retries = 5;


                if (connections == null)
                {
                    connections = new NetworkConnections();
                    // Entries are numbered from 1, so i = 0 becomes Index 1 and the last entry is
                    // Index 200, matching the default SelectedConfigurationIndex of 1.
                    for (int i = 0; i < MaxConnectionConfigurations; i++)
                    {
                        connections.Add(new NetworkConnection(i + 1));
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Appends default entries until the list reaches MaxConnectionConfigurations, numbering
        /// each one by the current count plus one. A file holding 150 entries gets Index 151 to
        /// 200. Exceptions are logged and their code is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes FillConnections()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                while (connections.Count < MaxConnectionConfigurations)
                {
                    connections.Add(new NetworkConnection(connections.Count + 1));
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
    }


    /// <summary>
    /// Owns the loaded configuration and the serializer, and exposes the root's settings through
    /// pass-through properties that dereference config.
    /// </summary>
    internal class NetworkConfiguration
    {
        private NetworkConfigurationXml config;
        private string fullFileName = "";
        private XmlSerializer ser;

        internal GTGlobal.FlexibleVersion NetworkConfigurationConfigFileVersion
        {
            get { return config.NetworkConfigurationFileVersion; }
            set { config.NetworkConfigurationFileVersion = value; }
        }

        internal string FullFileName
        {
            get { return fullFileName; }
            set { fullFileName = value; }
        }

        public string Protocol
        {
            get { return config.Protocol; }
            set { config.Protocol = value; }
        }


        public int Retries
        {
            get { return config.Retries; }
            set { config.Retries = value; }
        }


        public int SelectedConfigurationIndex
        {
            get { return config.SelectedConfigurationIndex; }
            set { config.SelectedConfigurationIndex = value; }
        }


        public NetworkConnections Connections
        {
            get { return config.Connections; }
            set { config.Connections = value; }
        }

        /// <summary>
        /// Finds the entry whose Index equals SelectedConfigurationIndex by linear search and
        /// returns null if none matches. As a side effect, a selected index below 1 is reset to 1
        /// when entries exist. With 0 selected and 200 default entries, the selection becomes 1 and
        /// the entry with Index 1 is returned.
        /// </summary>
        public NetworkConnection ActualConnection
        {
            get
            {
                NetworkConnection retConnection = null;

                if (SelectedConfigurationIndex < 1 && Connections.Connections.Count > 0) SelectedConfigurationIndex = 1;
                for (int i = 0; i < Connections.Count; i++)
                {
                    if (Connections.Connections[i].Index == SelectedConfigurationIndex)
                    {
                        retConnection = Connections.Connections[i];
                        break;
                    }
                }
                return retConnection;
            }
        }


        /// <summary>
        /// Resolves the default file path and builds the serializer for NetworkConfigurationXml. A
        /// failure is only logged, which leaves ser null.
        /// </summary>
        public NetworkConfiguration()
        {
            try
            {
                fullFileName = ConfigurationFile.ConfigurationManager.NetworkConfigFullName;
                ser = new XmlSerializer(typeof (NetworkConfigurationXml));
            }
            catch (Exception e)
            {
                GigaTouchGlobal.WriteException(e);
            }
        }

        /// <summary>
        /// Brings the file and the in-memory configuration into a usable state. Each step runs only
        /// while the code is still Ok, so the first failing step's code is what gets returned.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Open(bool CreateIfNotExists)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // An empty path falls back to the configured default, so FullFileName can be set
            // before Open to use another file.
            if (fullFileName == "")
            {
                fullFileName = ConfigurationFile.ConfigurationManager.NetworkConfigFullName;
            }

            if (!SystemUtil.PathExists(fullFileName))
            {
                //file non esiste -> lo creo
                this.config = new NetworkConfigurationXml();
                // Because the default root is created first, the Load that follows reads back
                // exactly what was just written.
                retCode = Save(GigaTouchGlobal.SaveMode.Overwrite);
            }

            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                retCode = Load();

                // Only the Exception code counts as corruption. When Deserialize throws,
                // DeserializeConfig has already replaced config with a fresh default instance, so
                // the Save below writes defaults in place of the broken file.
                if (retCode == GigaTouchGlobal.RetCodes.Exception)
                {
                    //file corrotto
                    GigaTouchGlobal.WriteLog("NetworkConfiguration file is corrupted. Attempting to recreate a working file:");
                    retCode = SystemUtil.DeleteFile(fullFileName);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retCode = Save(GigaTouchGlobal.SaveMode.Overwrite);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retCode = Load();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        GigaTouchGlobal.WriteLog(" - OK");
                    }
                    else
                    {
                        GigaTouchGlobal.WriteLog(" - FAILED");
                    }
                }
            }


            // Stamps the running application's version into the file, saving only when it differs
            // from the loaded one.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                GTGlobal.FlexibleVersion actualVersion = GTGlobal.VersionManager.GTVersion;
                if (actualVersion != this.config.NetworkConfigurationFileVersion)
                {
                    this.config.NetworkConfigurationFileVersion = actualVersion;
                    retCode = Save(GigaTouchGlobal.SaveMode.Overwrite);
                }
            }

            // Pads a file holding fewer than 200 entries and saves the result, so the stored list
            // reaches 200 entries.
            if (retCode == GigaTouchGlobal.RetCodes.Ok && config.Connections.Count < NetworkConfigurationXml.MaxConnectionConfigurations)
            {
                retCode = config.FillConnections();
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = Save(GigaTouchGlobal.SaveMode.Overwrite);
                }
            }

            return retCode;
        }


        internal GigaTouchGlobal.RetCodes Save(GigaTouchGlobal.SaveMode saveMode)
        {
            //xml serializer
            return SerializeConfig(saveMode);
        }

        private GigaTouchGlobal.RetCodes SerializeConfig()
        {
            return SerializeConfig(GigaTouchGlobal.SaveMode.Overwrite);
        }


        /// <summary>
        /// Writes config to fullFileName, creating a missing folder first. With Overwrite an
        /// existing file is deleted before writing; any other mode leaves it in place and returns
        /// FileExists without writing. After writing, the result of SetEveryonePermission becomes
        /// the return code. Exceptions are logged and mapped to a code by WriteException.
        /// </summary>
        internal GigaTouchGlobal.RetCodes SerializeConfig(GigaTouchGlobal.SaveMode saveMode)
        {
            XmlWriter writer = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                //serialize NetworkConfiguration.xml to file
                if (!SystemUtil.PathExists(SystemUtil.GetFolderPath(fullFileName)))
                {
                    SystemUtil.CreateFolder(SystemUtil.GetFolderPath(fullFileName), false, true);
                }

                if (SystemUtil.PathExists(fullFileName))
                {
                    // Se il file esiste...
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        // Se il file deve essere riscritto...
                        retCode = SystemUtil.DeleteFile(fullFileName);
                    }
                    else
                    {
                        retCode = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    settings.Indent = true;
                    // Indented output with each attribute on its own line keeps the
                    // attribute-heavy Connection elements readable in the file.
                    settings.NewLineOnAttributes = true;
                    settings.CloseOutput = true;
                    writer = XmlWriter.Create(fullFileName, settings);
                    ser.Serialize(writer, config);
                    writer.Close();
                    retCode = SystemUtil.SetEveryonePermission(fullFileName);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                //writer pulite da gc
                writer = null;
            }

            return retCode;
        }


        private GigaTouchGlobal.RetCodes Load()
        {
            //xml deserializer
            return DeserializeConfig();
        }


        /// <summary>
        /// Replaces config with the object read from fullFileName. Any exception, including a
        /// missing file or malformed XML, is logged and its code is returned. Open's recovery runs
        /// only when that code is Exception.
        /// </summary>
        internal GigaTouchGlobal.RetCodes DeserializeConfig()
        {
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // With CloseInput set, closing the reader also closes the file stream. The close
                // in finally therefore releases the file even when Deserialize throws.
                settings.CloseInput = true;
                reader = XmlReader.Create(fullFileName, settings);
                config = new NetworkConfigurationXml();
                config = (NetworkConfigurationXml) ser.Deserialize(reader);
                reader.Close();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                reader = null;
            }

            return retCode;
        }
    }
}
