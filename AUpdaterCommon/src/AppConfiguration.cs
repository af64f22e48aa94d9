/*
 * Keeps an application's update settings in an encrypted XML file and exposes them as properties
 * of one AppConfigurationXml object. Open decrypts the file to a plain copy beside it,
 * deserializes that copy into config and deletes the copy. Save serializes config to the plain
 * copy, then Encrypt turns it back into the encrypted file and removes the copy. The constructor
 * fixes both paths and the key, and the plain copy should exist only between these steps. Until
 * Open or the Config setter supplies an object, most getters return defaults and most setters do
 * nothing.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Xml.Xsl;
using System.Xml;

namespace AUpdaterCommon
{
    public class AppConfiguration
    {
        #region Public Attributes
        /// <summary>
        /// Holds the settings that every wrapper property reads and writes. Open, DeserializeConfig
        /// and the Config setter each replace the whole object.
        /// </summary>
        private AppConfigurationXml config;
        /// <summary>
        /// Built once in the constructor for AppConfigurationXml and reused for every read and
        /// write.
        /// </summary>
        private XmlSerializer ser;

        /// <summary>
        /// Exposes the encrypted file's path. Setting it changes only that path; the plain-copy
        /// path keeps the value derived in the constructor.
        /// </summary>
        public string FullFileName
        {
            get { return encryptedFullFileName; }
            set { encryptedFullFileName = value; }
        }



        public String CallingAppName
        {
            get 
            { 
                // With no settings loaded, reads give an empty name and writes are dropped. The
                // wrappers below follow the same pattern, each with its own default.
                if (config == null) return "";
                return config.CallingAppName;
            }
            set { if (config != null) config.CallingAppName = value; } 
        }

        public String AUpdaterFakeAppName
        {
            get
            {
                if (config == null) return "";
                return config.AUpdaterFakeAppName;
            }
            set { if (config != null) config.AUpdaterFakeAppName = value; }
        }

        public FlexibleVersion CallingAppVersion
        {
            get 
            { 
                // Falls back to the shared default version, the same value AppConfigurationXml
                // returns when it has no AppInfo.
                if (config == null) return AUpdaterGlobal.DefaultValue_Version;
                return config.CallingAppVersion;
            }
            set { if (config != null) config.CallingAppVersion = value; } 
        }

        public bool CallingAppSuperDalteno
        {
            get
            {
                if (config == null) return false;
                return config.CallingAppSuperDalteno;
            }
            set { if (config != null) config.CallingAppSuperDalteno = value; }
        }


        public bool CallingAppBetaTester
        {
            get
            {
                if (config == null) return false;
                return config.CallingAppBetaTester;
            }
            set { if (config != null) config.CallingAppBetaTester = value; }
        }

        public bool CallingAppSuperUser
        {
            get
            {
                if (config == null) return false;
                return config.CallingAppSuperUser;
            }
            set { if (config != null) config.CallingAppSuperUser = value; }
        }

        public AUpdaterGlobal.AUpdaterFunctionality Functionality
        {
            // Reads config without a null check, so Open or the Config setter must have supplied
            // settings first.
            get { return config.Functionality; }
            set { config.Functionality = value; }
        }

        public bool Has3Permissions
        {
            get
            {
                if (config == null) return false;
                return config.Has3Permissions;
            }
            set { if (config != null) config.Has3Permissions = value; }
        }


        /// <summary>
        /// Gives direct access to the settings object. Assigning here bypasses Open, and Save
        /// writes whatever object is set.
        /// </summary>
        public AppConfigurationXml Config
        {
            get { return config; }
            set { config = value; }
        }

        public AppInfo CallingAppInfo
        {
            get 
            {
                if (config == null) return null;
                return config.CallingAppInfo;
            }
            set { if (config != null) config.CallingAppInfo = value; } 
        }

        public FormMessages AskDownloadForm
        {
            get 
            {
                if (config == null) return null;
                return config.AskDownloadForm;
            }
            set { if (config != null) config.AskDownloadForm = value; } 
        }

        public FormMessages DownloadForm
        {
           get 
           {
               if (config == null) return null;
               return config.DownloadForm;
           }
           set { if (config != null) config.DownloadForm = value; }
        }

        public FormMessages AskInstallForm
        {
            get 
            {
                if (config == null) return null;
                return config.AskInstallForm;
           }
            set { if (config != null) config.AskInstallForm = value; }
        }
        #endregion

        #region Private Attributes
        /// <summary>
        /// Path of the file kept on disk, which holds the settings in encrypted form.
        /// </summary>
        private String encryptedFullFileName = "";
        /// <summary>
        /// Temporary plain XML copy that SerializeConfig writes and DeserializeConfig reads.
        /// </summary>
        private String decryptedFullFileName = "";
        /// <summary>
        /// Passed unchanged to CryptographyManager for both encryption and decryption.
        /// </summary>
        private String decryptionKey = "";

        #endregion


        #region Constructors
        /// <summary>
        /// Only stores the paths and the key and prepares the serializer. No file is touched, and
        /// config stays null until Open. Any exception is logged and swallowed, which leaves the
        /// object partly set up.
        /// </summary>
        public AppConfiguration(String pFullFileName, String pDecryptionKey)
        {
            try
            {
                encryptedFullFileName = pFullFileName;
                // The plain-copy path is the encrypted path with "_dec" added by
                // SystemUtil.AddStringToFullFileName, so both files sit in the same folder.
                decryptedFullFileName = SystemUtil.AddStringToFullFileName(encryptedFullFileName, "_dec");
                decryptionKey = pDecryptionKey;
                ser = new XmlSerializer(typeof(AppConfigurationXml));
            }
            catch (Exception ex) { AUpdaterGlobal.WriteException(ex); }
        }
        #endregion

        /// <summary>
        /// Loads the settings and returns a status code. If the encrypted file exists, it is
        /// decrypted and loaded, and the plain copy is deleted. If it is absent and
        /// pCreateIfNotExists is true, fresh empty settings are saved. If it is absent and the flag
        /// is false, a leftover plain copy is loaded when found; otherwise the result is
        /// FileDoesNotExist.
        /// </summary>
        public AUpdaterGlobal.RetCodes Open(bool pCreateIfNotExists)
        {
            AUpdaterGlobal.RetCodes ret = AUpdaterGlobal.RetCodes.Ok;

            if (!SystemUtil.PathExists(encryptedFullFileName))
            {
                if (pCreateIfNotExists)
                {
                    config = new AppConfigurationXml();
                    // Save encrypts and removes the plain copy, so the new settings are kept in
                    // memory and returned without the load below.
                    return Save(true);
                }
            }
            else ret = Decrypt();

            if (ret == AUpdaterGlobal.RetCodes.Ok)
            {
                if (SystemUtil.PathExists(decryptedFullFileName))
                {
                    ret = Load();
                    // The plain copy is deleted even when Load fails, so Open leaves no decrypted
                    // settings on disk.
                    SystemUtil.DeleteFile(decryptedFullFileName);
                }
                else ret = AUpdaterGlobal.RetCodes.FileDoesNotExist;
            }

            return ret;
        }


 

        #region Encrypt, Decrypt
        /// <summary>
        /// Rebuilds the encrypted file from the plain copy. The old encrypted file is deleted first
        /// so EncryptFile writes a new one, and then the plain copy is removed. Each step runs only
        /// if the previous one returned Ok, so a failed encryption leaves the plain copy in place.
        /// </summary>
        private AUpdaterGlobal.RetCodes Encrypt()
        {
            AUpdaterGlobal.RetCodes ret = AUpdaterGlobal.RetCodes.Ok;
            try
            {
                if (File.Exists(encryptedFullFileName))
                    ret = SystemUtil.DeleteFile(encryptedFullFileName);

                if ((ret == AUpdaterGlobal.RetCodes.Ok) && (SystemUtil.FileExists(decryptedFullFileName)))
                    ret = CryptographyManager.EncryptFile(decryptedFullFileName, encryptedFullFileName, decryptionKey);

                if ((ret == AUpdaterGlobal.RetCodes.Ok) && (File.Exists(decryptedFullFileName)))
                    ret = SystemUtil.DeleteFile(decryptedFullFileName);
            }
            catch (Exception ex) { ret = AUpdaterGlobal.WriteException(ex); }
            return ret;
        }

        /// <summary>
        /// Produces the plain copy from the encrypted file, first deleting any stale copy so
        /// DecryptFile starts from nothing. If only a plain copy is found, it is encrypted instead,
        /// which also deletes it.
        /// </summary>
        private AUpdaterGlobal.RetCodes Decrypt()
        {
            AUpdaterGlobal.RetCodes ret = AUpdaterGlobal.RetCodes.Ok;
            try
            {
                if (SystemUtil.FileExists(encryptedFullFileName))
                {
                    if (SystemUtil.FileExists(decryptedFullFileName)) ret = SystemUtil.DeleteFile(decryptedFullFileName);
                    if (ret == AUpdaterGlobal.RetCodes.Ok)
                    {
                        ret = CryptographyManager.DecryptFile(encryptedFullFileName, decryptedFullFileName, decryptionKey);
                    }
                }
                else
                {
                    if (SystemUtil.FileExists(decryptedFullFileName))
                    {
                        ret = Encrypt();
                    }
                }
            }
            catch (Exception ex) { ret = AUpdaterGlobal.WriteException(ex); }
            return ret;
        }
        #endregion //Encrypt, Decrypt

        #region XML
        /// <summary>
        /// Writes config as XML, then encrypts it. If pOverwrite is false and a plain copy already
        /// exists, SerializeConfig returns FileExists and nothing is encrypted.
        /// </summary>
        public AUpdaterGlobal.RetCodes Save(bool pOverwrite)
        {
            AUpdaterGlobal.RetCodes ret = AUpdaterGlobal.RetCodes.Ok;

            ret = SerializeConfig(pOverwrite);
            if (ret == AUpdaterGlobal.RetCodes.Ok) ret = Encrypt();

            return ret;
        }

        private AUpdaterGlobal.RetCodes SerializeConfig()
        {
            return SerializeConfig(true);
        }
        /// <summary>
        /// Creates the target folder if needed, then writes config as indented XML with each
        /// attribute on its own line. CloseOutput makes writer.Close also close the underlying
        /// file.
        /// </summary>
        public AUpdaterGlobal.RetCodes SerializeConfig(bool pOverwrite)
        {
            XmlWriter writer = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            AUpdaterGlobal.RetCodes ret = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(decryptedFullFileName)))
                    Directory.CreateDirectory(Path.GetDirectoryName(decryptedFullFileName));

                if (File.Exists(decryptedFullFileName))
                {
                    // Example: a leftover plain copy is deleted and rewritten when pOverwrite is
                    // true; when it is false, the method returns FileExists and writes nothing.
                    if (pOverwrite) ret = SystemUtil.DeleteFile(decryptedFullFileName);
                    else ret = AUpdaterGlobal.RetCodes.FileExists;
                }

                if (ret == AUpdaterGlobal.RetCodes.Ok)
                {
                    settings.Indent = true;
                    settings.NewLineOnAttributes = true;
                    settings.CloseOutput = true;

                    writer = XmlWriter.Create(decryptedFullFileName, settings);

                    ser.Serialize(writer, config);
                    writer.Close();
                }
            }
            catch (Exception ex) { ret = AUpdaterGlobal.WriteException(ex); }
            finally { writer = null; }
            return ret;
        }


        private AUpdaterGlobal.RetCodes Load()
        {
            return DeserializeConfig();
        }

        /// <summary>
        /// Reads the plain copy into a new config object. If deserialization throws, config stays
        /// the empty AppConfigurationXml assigned just before it, so the wrappers return their
        /// defaults. The exception is logged and its code returned.
        /// </summary>
        public AUpdaterGlobal.RetCodes DeserializeConfig()
        {
            XmlReader reader;
            XmlReaderSettings settings = new XmlReaderSettings();

            AUpdaterGlobal.RetCodes ret = AUpdaterGlobal.RetCodes.Ok;

            try 
            {
                // CloseInput makes reader.Close release the file before Open deletes the plain
                // copy.
                settings.CloseInput = true;

                reader = XmlReader.Create(decryptedFullFileName, settings);

                config = new AppConfigurationXml();
                config = (AppConfigurationXml)ser.Deserialize(reader);
                reader.Close();
            }
            catch (Exception ex) { ret = AUpdaterGlobal.WriteException(ex); }
            finally { reader = null; }
           
            return ret;
        }
        #endregion //XML
    }
}
