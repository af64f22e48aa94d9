/*
 * Persists application-wide settings as one XML element whose values are all attributes.
 * GlobalConfigurationXml is the serializable shape, with its defaults set in its constructor.
 * GlobalConfiguration owns one instance of it, plus the XmlSerializer and file path used to read
 * and write it. Open is the entry point: it writes a default file when none exists and loads it,
 * rebuilding from defaults if loading reports RetCodes.Exception; it then stamps and saves the
 * running version when the file's version differs. VisualizedDatabaseColumns is a separate
 * serializable set of boolean flags that all default to true.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;

namespace GigaTouch.ConfigurationFile
{
    /// <summary>
    /// XmlRoot names the document element, and every persisted member below is an XmlAttribute, so
    /// the file is a single element with attributes and no children. XmlSerializer builds the
    /// object through the constructor before it applies the attributes, so any attribute missing
    /// from the file keeps its constructor default.
    /// </summary>
    [XmlRoot("GlobalConfiguration")]
    public class GlobalConfigurationXml
    {

        /// <summary>
        /// Held as a FlexibleVersion in memory but written to XML only through the string property
        /// below.
        /// </summary>
        private FlexibleVersion globalConfigurationFileVersion;

        private string logFilePath;
        private string logFileStart;
        private string logFileEnd;
        private int logDaysToLive;


        private bool showRegistrationForm;
        private bool showCompatibilityForm;

        private string worldReferenceEmail;

        private string activationCode = "";


        /// <summary>
        /// Serialization bridge for the version. The getter writes "" when no version is set. The
        /// setter runs when the FileVersion attribute is present and builds a new FlexibleVersion
        /// from the text. When the attribute is absent, the setter is never called and the
        /// DefaultValue_Version assigned by the constructor remains.
        /// </summary>
        [XmlAttribute("FileVersion")]
        public string GlobalConfigurationFileVersionString
        {
            get
            {
                string fileVersion = "";
                if (globalConfigurationFileVersion != null)
                {
                    fileVersion = globalConfigurationFileVersion.ToString();
                }
                return fileVersion;
            }
            set
            {
                globalConfigurationFileVersion = new FlexibleVersion(value);
            }
        }

        /// <summary>
        /// XmlIgnore keeps the object form out of the XML, so the version appears only once, as the
        /// FileVersion attribute.
        /// </summary>
        [XmlIgnore]
        public FlexibleVersion GlobalConfigurationFileVersion
        {
            get
            {
                return globalConfigurationFileVersion;
            }
            set
            {
                globalConfigurationFileVersion = value;
            }
        }

        /// <summary>
        /// Stored exactly as given, with no check on the value; the constructor default is the
        /// relative value "Log".
        /// </summary>
        [XmlAttribute("LogPath")]
        public string LogFilePath
        {
            get
            {
                return logFilePath;
            }
            set
            {
                logFilePath = value;
            }
        }

        [XmlAttribute("LogNameStart")]
        public string LogFileStart
        {
            get
            {
                return logFileStart;
            }
            set
            {
                logFileStart = value;
            }
        }

        [XmlAttribute("LogNameEnd")]
        public string LogFileEnd
        {
            get
            {
                return logFileEnd;
            }
            set
            {
                logFileEnd = value;
            }
        }

        /// <summary>
        /// Read as an integer attribute. If the text is not a valid int, XmlSerializer throws and
        /// the whole load fails, which sends Open into its recovery path whenever WriteException
        /// reports RetCodes.Exception.
        /// </summary>
        [XmlAttribute("LogDaysToLive")]
        public int LogDaysToLive
        {
            get
            {
                return logDaysToLive;
            }
            set
            {
                logDaysToLive = value;
            }
        }


        [XmlAttribute("ShowRegistrationForm")]
        public bool ShowRegistrationForm
        {
            get
            {
                return showRegistrationForm;
            }
            set
            {
                showRegistrationForm = value;
            }
        }

        [XmlAttribute("ShowCompatibilityForm")]
        public bool ShowCompatibilityForm
        {
            get
            {
                return showCompatibilityForm;
            }
            set
            {
                showCompatibilityForm = value;
            }
        }


        /// <summary>
        /// Any string is accepted here, with no format check; the default comes from the
        /// constructor.
        /// </summary>
        [XmlAttribute("WorldReferenceEmail")]
        public string WorldReferenceEmail
        {
            get
            {
                return worldReferenceEmail;
            }
            set
            {
                worldReferenceEmail = value;
            }
        }


        /// <summary>
        /// The field initializer and the constructor both set this to "", so an object created
        /// through the constructor, or a file without the attribute, yields "" here rather than
        /// null.
        /// </summary>
        [XmlAttribute("ActivationCode")]
        public string ActivationCode
        {
            get
            {
                return activationCode;
            }
            set
            {
                activationCode = value;
            }
        }


        /// <summary>
        /// Supplies the defaults for a brand-new file and for any attribute absent from a loaded
        /// one. A failure is shown in a MessageBox and not rethrown. The instance is still
        /// returned, holding the fields assigned before the failure; the rest keep their
        /// initializers or type defaults.
        /// </summary>
        internal GlobalConfigurationXml()
        {
            // qui ci va il codice per definire i valori di default delle proprietà

            try
            {
                 globalConfigurationFileVersion = GigaTouchGlobal.DefaultValue_Version;

                 logFilePath = "Log";

                 // The product name from Application.ProductName is the default log name start,
                 // paired with an empty end part.
                 logFileStart = Application.ProductName;
                 logFileEnd = "";
                 logDaysToLive = 30;


                 // Both forms default to on; Open also sets ShowCompatibilityForm again when it
                 // creates a missing file.
                 showRegistrationForm = true;
                 showCompatibilityForm = true;

                 worldReferenceEmail = "spares.europe@vendor.example";

                 activationCode = "";
            }
			catch (Exception ex)
			{
                MessageBox.Show(LocalizationManager.GetString("ConfigFileCreationProblem") + " GlobalConfiguration " + " " + ex.Message);
			}
        }
    }



    /// <summary>
    /// Wrapper that owns loading and saving a GlobalConfigurationXml. The config field is assigned
    /// only inside Open and DeserializeConfig. So the forwarding properties below throw
    /// NullReferenceException if used before one of those has run.
    /// </summary>
    internal class GlobalConfiguration
    {
        private GlobalConfigurationXml config;

        /// <summary>
        /// Target of every read and write. An empty value means it was never resolved, which Open
        /// handles by asking ConfigurationManager again.
        /// </summary>
        private string fullFileName = "";

        /// <summary>
        /// Built once in the constructor and shared by SerializeConfig and DeserializeConfig.
        /// </summary>
        private XmlSerializer ser;


        /// <summary>
        /// The version stamp as loaded from the file; Open overwrites it with
        /// VersionManager.GTVersion after its upgrade check succeeds.
        /// </summary>
        internal FlexibleVersion GlobalConfigurationConfigFileVersion
        {
            get
            {
                return config.GlobalConfigurationFileVersion;
            }
            set
            {
                config.GlobalConfigurationFileVersion = value;
            }
        }
        internal string FullFileName
        {
            get
            {
                return fullFileName;
            }
            set
            {
                fullFileName = value;
            }
        }
        internal string LogFilePath
        {
            get
            {
                return config.LogFilePath;
            }
            set
            {
                config.LogFilePath = value;
            }
        }
        internal string LogFileStart
        {
            get
            {
                return config.LogFileStart;
            }
            set
            {
                config.LogFileStart = value;
            }
        }
        internal string LogFileEnd
        {
            get
            {
                return config.LogFileEnd;
            }
            set
            {
                config.LogFileEnd = value;
            }
        }
        internal int LogDaysToLive
        {
            get
            {
                return config.LogDaysToLive;
            }
            set
            {
                config.LogDaysToLive = value;
            }
        }

        public bool ShowRegistrationForm
        {
            get
            {
                return config.ShowRegistrationForm;
            }
            set
            {
                config.ShowRegistrationForm = value;
            }
        }
        public bool ShowCompatibilityForm
        {
            get
            {
                return config.ShowCompatibilityForm;
            }
            set
            {
                config.ShowCompatibilityForm = value;
            }
        }

        public string WorldReferenceEmail
        {
            get
            {
                return config.WorldReferenceEmail;
            }
            set
            {
                config.WorldReferenceEmail = value;
            }
        }

        public string ActivationCode
        {
            get
            {
                return config.ActivationCode;
            }
            set
            {
                config.ActivationCode = value;
            }
        }


        /// <summary>
        /// Resolves the path and builds the serializer up front. An exception is shown to the user
        /// and swallowed. If the path lookup itself threw, fullFileName stays "" and Open retries
        /// the lookup.
        /// </summary>
        public GlobalConfiguration()
        {
            try
            {
                fullFileName = ConfigurationManager.GlobalConfigFullName;
                ser = new XmlSerializer(typeof(GlobalConfigurationXml));
            }
            catch (Exception ex)
            {
                MessageBox.Show(LocalizationManager.GetString("ConfigFileCreationProblem") + " GlobalConfiguration " + ex.Message);
            }
        }

        /// <summary>
        /// Returns RetCodes.Ok only when the file was found or created, loaded, and, if its version
        /// changed, upgraded and saved. pVersionChanged reports whether the stored version differed
        /// from the running one. It stays true even when the upgrade or the save that follows
        /// fails. A missing file is created with defaults.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Open(bool CreateIfNotExists, out bool pVersionChanged)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // Cleared first, so every failure before the version comparison reports false.
            pVersionChanged = false;

            if (fullFileName == "")
            {
                fullFileName = ConfigurationManager.GlobalConfigFullName;
            }

            // First run: a default instance is saved and then read back by the Load below, not
            // used directly, so the in-memory object always comes from the file.
            if (!SystemUtil.PathExists(fullFileName))
            {
                config = new GlobalConfigurationXml();

                ShowCompatibilityForm = true;

                retCode = Save(GigaTouchGlobal.SaveMode.Overwrite);
            }

            // Load runs for existing files and for freshly written ones alike. If the default save
            // failed, nothing is loaded and that failure code is returned.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                retCode = Load();

                // fast recovery:
                if (retCode == GigaTouchGlobal.RetCodes.Exception)
                {
                    // Recovery triggers only on the RetCodes.Exception code. If Deserialize itself
                    // threw, DeserializeConfig had already replaced config with a fresh default
                    // instance. The delete, save and load below therefore rewrite the file with
                    // defaults, discarding what the damaged file held. Each step runs only if the
                    // previous one returned Ok.
                    GigaTouchGlobal.WriteLog("GlobalConfiguration file is corrupted. Attempting to recreate a working file:");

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


            // Reached only after a successful load, so config is assigned here.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                FlexibleVersion currentGTVersion = VersionManager.GTVersion;

                // Any difference counts as a change, as decided by FlexibleVersion's != operator,
                // in either direction. Only versions that VersionManager says require it get an
                // upgrade, but every change is stamped and saved. Example: a file stamped older
                // than the running build sets pVersionChanged to true, runs UpgradeGT if required,
                // stores the running version and rewrites the file. The next Open then finds equal
                // versions and does nothing.
                if (currentGTVersion != config.GlobalConfigurationFileVersion)
                {
                    pVersionChanged = true;

                    if (VersionManager.GTVersionRequireUpgrade(config.GlobalConfigurationFileVersion))
                    {
                        // The upgrade receives the old file version. If it fails, the stamp is not
                        // updated, so the next Open still sees the old version and attempts the
                        // upgrade again.
                        retCode = VersionManager.UpgradeGT(config.GlobalConfigurationFileVersion);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        config.GlobalConfigurationFileVersion = currentGTVersion;

                        retCode = Save(GigaTouchGlobal.SaveMode.Overwrite);
                    }

                }
            }

            return retCode;
        }

        /// <summary>
        /// With any SaveMode other than Overwrite, an existing file is left untouched and
        /// RetCodes.FileExists is returned.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Save(GigaTouchGlobal.SaveMode saveMode)
        {
            return SerializeConfig(saveMode);
        }

        /// <summary>
        /// Convenience overload fixed to Overwrite.
        /// </summary>
        private GigaTouchGlobal.RetCodes SerializeConfig()
        {
            return SerializeConfig(GigaTouchGlobal.SaveMode.Overwrite);
        }

        /// <summary>
        /// Creates the parent folder if missing, then clears any existing file under Overwrite. It
        /// then writes config with the shared serializer and sets permissions on the result.
        /// Exceptions become a return code via GigaTouchGlobal.WriteException instead of
        /// propagating.
        /// </summary>
        internal GigaTouchGlobal.RetCodes SerializeConfig(GigaTouchGlobal.SaveMode saveMode)
        {
            XmlWriter writer = null;
            XmlWriterSettings settings = new XmlWriterSettings();

            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (!SystemUtil.PathExists(SystemUtil.GetFolderPath(fullFileName)))
                {
                    SystemUtil.CreateFolder(SystemUtil.GetFolderPath(fullFileName), false, true);
                }

                // The file is deleted first rather than truncated by XmlWriter, so a failed delete
                // stops the write and its return code is passed back.
                if (SystemUtil.PathExists(fullFileName))
                {
                    if (saveMode == GigaTouchGlobal.SaveMode.Overwrite)
                    {
                        // try to delete it and retry creation :
                        retCode = SystemUtil.DeleteFile(fullFileName);
                    }
                    else
                    { 
                        retCode = GigaTouchGlobal.RetCodes.FileExists;
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Indent with NewLineOnAttributes puts each setting on its own line, since
                    // every setting is an attribute of the one root element. CloseOutput makes
                    // writer.Close also release the file stream.
                    settings.Indent = true;
                    settings.NewLineOnAttributes = true;
                    settings.CloseOutput = true;

                    writer = XmlWriter.Create(fullFileName, settings);

                    ser.Serialize(writer, config);
                    writer.Close();

                    // Mark newly created file read for everyone so that NETWORK SERVICE can read
                    retCode = SystemUtil.SetEveryonePermission(fullFileName);
                }
            }
            catch (Exception e)
            {
                // Any failure from folder creation, deletion, serialization or permissions lands
                // here, and its code replaces whatever retCode held.
                retCode = GigaTouchGlobal.WriteException(e);
            }
            finally
            {
                writer = null;
            }

            return retCode;
        }


        /// <summary>
        /// Private alias used by Open.
        /// </summary>
        private GigaTouchGlobal.RetCodes Load()
        {
            return DeserializeConfig();
        }

        /// <summary>
        /// Reads the whole file into a new GlobalConfigurationXml and replaces config with it. Any
        /// exception becomes the code returned by WriteException.
        /// </summary>
        internal GigaTouchGlobal.RetCodes DeserializeConfig()
        {
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();

            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // CloseInput makes closing the reader release the file handle. This matters
                // because Open may delete the file right after a failed load.
                settings.CloseInput = true;

                reader = XmlReader.Create(fullFileName, settings);

                // A default instance is assigned before deserializing, so if Deserialize throws,
                // config holds defaults rather than its previous values. Open's recovery save
                // relies on this.
                config = new GlobalConfigurationXml();

                config = (GlobalConfigurationXml)ser.Deserialize(reader);

                reader.Close();

            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            finally
            {
                // Also runs on the exception path, so the file is not held open when Open's
                // recovery tries to delete it.
                if (reader != null)
                {
                    reader.Close();
                }

                reader = null;
            }

            return retCode;
        }
    }

    /// <summary>
    /// Serializable set of 24 boolean display flags, each written as an XML attribute. The field
    /// initializers and the constructor both set every flag to true. A flag is therefore false only
    /// when it is set explicitly or read as false from XML.
    /// </summary>
    public class VisualizedDatabaseColumns
    {
        private bool prod_pack_flags = true;
        private bool prod_pack_descriptions = true;
        private bool prod_pack_pictures = true;
        private bool prod_pack_prices = true;
        private bool prod_pack_datetimes = true;

        private bool cat_pack_flags = true;
        private bool cat_pack_pictures = true;
        private bool cat_pack_datetimes = true;

        private bool prom_pack_flags = true;
        private bool prom_pack_pictures = true;
        private bool prom_pack_prices = true;
        private bool prom_pack_timebands = true;
        private bool prom_pack_elements = true;
        private bool prom_pack_datetimes = true;

        private bool plan_pack_pictures = true;
        private bool plan_pack_descriptions = true;
        private bool plan_pack_prices = true;


        private bool prod_gt_flags = true;
        private bool prod_gt_descriptions = true;
        private bool prod_gt_pictures = true;
        private bool prod_gt_datetimes = true;

        private bool cat_gt_flags = true;
        private bool cat_gt_pictures = true;
        private bool cat_gt_datetimes = true;


        /// <summary>
        /// Each attribute name matches its property name. Renaming one changes the XML format, and
        /// existing files would then load that flag as the default true.
        /// </summary>
        [XmlAttribute("Prod_pack_flags")]
        public bool Prod_pack_flags
        {
            get
            {
                return prod_pack_flags;
            }
            set
            {
                prod_pack_flags = value;
            }
        }

        [XmlAttribute("Prod_pack_descriptions")]
        public bool Prod_pack_descriptions
        {
            get
            {
                return prod_pack_descriptions;
            }
            set
            {
                prod_pack_descriptions = value;
            }
        }

        [XmlAttribute("Prod_pack_pictures")]
        public bool Prod_pack_pictures
        {
            get
            {
                return prod_pack_pictures;
            }
            set
            {
                prod_pack_pictures = value;
            }
        }

        [XmlAttribute("Prod_pack_prices")]
        public bool Prod_pack_prices
        {
            get
            {
                return prod_pack_prices;
            }
            set
            {
                prod_pack_prices = value;
            }
        }

        [XmlAttribute("Prod_pack_datetimes")]
        public bool Prod_pack_datetimes
        {
            get
            {
                return prod_pack_datetimes;
            }
            set
            {
                prod_pack_datetimes = value;
            }
        }


        [XmlAttribute("Cat_pack_flags")]
        public bool Cat_pack_flags
        {
            get
            {
                return cat_pack_flags;
            }
            set
            {
                cat_pack_flags = value;
            }
        }

        [XmlAttribute("Cat_pack_pictures")]
        public bool Cat_pack_pictures
        {
            get
            {
                return cat_pack_pictures;
            }
            set
            {
                cat_pack_pictures = value;
            }
        }

        [XmlAttribute("Cat_pack_datetimes")]
        public bool Cat_pack_datetimes
        {
            get
            {
                return cat_pack_datetimes;
            }
            set
            {
                cat_pack_datetimes = value;
            }
        }


        [XmlAttribute("Prom_pack_flags")]
        public bool Prom_pack_flags
        {
            get
            {
                return prom_pack_flags;
            }
            set
            {
                prom_pack_flags = value;
            }
        }

        [XmlAttribute("Prom_pack_pictures")]
        public bool Prom_pack_pictures
        {
            get
            {
                return prom_pack_pictures;
            }
            set
            {
                prom_pack_pictures = value;
            }
        }

        [XmlAttribute("Prom_pack_prices")]
        public bool Prom_pack_prices
        {
            get
            {
                return prom_pack_prices;
            }
            set
            {
                prom_pack_prices = value;
            }
        }

        [XmlAttribute("Prom_pack_timebands")]
        public bool Prom_pack_timebands
        {
            get
            {
                return prom_pack_timebands;
            }
            set
            {
                prom_pack_timebands = value;
            }
        }

        [XmlAttribute("Prom_pack_elements")]
        public bool Prom_pack_elements
        {
            get
            {
                return prom_pack_elements;
            }
            set
            {
                prom_pack_elements = value;
            }
        }

        [XmlAttribute("Prom_pack_datetimes")]
        public bool Prom_pack_datetimes
        {
            get
            {
                return prom_pack_datetimes;
            }
            set
            {
                prom_pack_datetimes = value;
            }
        }


        [XmlAttribute("Plan_pack_pictures")]
        public bool Plan_pack_pictures
        {
            get
            {
                return plan_pack_pictures;
            }
            set
            {
                plan_pack_pictures = value;
            }
        }

        [XmlAttribute("Plan_pack_descriptions")]
        public bool Plan_pack_descriptions
        {
            get
            {
                return plan_pack_descriptions;
            }
            set
            {
                plan_pack_descriptions = value;
            }
        }

        [XmlAttribute("Plan_pack_prices")]
        public bool Plan_pack_prices
        {
            get
            {
                return plan_pack_prices;
            }
            set
            {
                plan_pack_prices = value;
            }
        }


        /// <summary>
        /// The fields use lowercase gt while the attribute and property names use GT; the attribute
        /// string is what the XML stores.
        /// </summary>
        [XmlAttribute("Prod_GT_flags")]
        public bool Prod_GT_flags
        {
            get
            {
                return prod_gt_flags;
            }
            set
            {
                prod_gt_flags = value;
            }
        }

        [XmlAttribute("Prod_GT_descriptions")]
        public bool Prod_GT_descriptions
        {
            get
            {
                return prod_gt_descriptions;
            }
            set
            {
                prod_gt_descriptions = value;
            }
        }

        [XmlAttribute("Prod_GT_pictures")]
        public bool Prod_GT_pictures
        {
            get
            {
                return prod_gt_pictures;
            }
            set
            {
                prod_gt_pictures = value;
            }
        }

        [XmlAttribute("Prod_GT_datetimes")]
        public bool Prod_GT_datetimes
        {
            get
            {
                return prod_gt_datetimes;
            }
            set
            {
                prod_gt_datetimes = value;
            }
        }


        [XmlAttribute("Cat_GT_flags")]
        public bool Cat_GT_flags
        {
            get
            {
                return cat_gt_flags;
            }
            set
            {
                cat_gt_flags = value;
            }
        }

        [XmlAttribute("Cat_GT_pictures")]
        public bool Cat_GT_pictures
        {
            get
            {
                return cat_gt_pictures;
            }
            set
            {
                cat_gt_pictures = value;
            }
        }

        [XmlAttribute("Cat_GT_datetimes")]
        public bool Cat_GT_datetimes
        {
            get
            {
                return cat_gt_datetimes;
            }
            set
            {
                cat_gt_datetimes = value;
            }
        }



        /// <summary>
        /// Repeats the field initializers. A newly added flag needs true in both places to keep the
        /// all-on default for every way an instance is created.
        /// </summary>
        public VisualizedDatabaseColumns()
        {
            // qui ci va il codice per definire i valori di default delle proprietà

            prod_pack_flags = true;
            prod_pack_descriptions = true;
            prod_pack_pictures = true;
            prod_pack_prices = true;
            prod_pack_datetimes = true;

            cat_pack_flags = true;
            cat_pack_pictures = true;
            cat_pack_datetimes = true;

            prom_pack_flags = true;
            prom_pack_pictures = true;
            prom_pack_prices = true;
            prom_pack_timebands = true;
            prom_pack_elements = true;
            prom_pack_datetimes = true;

            plan_pack_pictures = true;
            plan_pack_descriptions = true;
            plan_pack_prices = true;

            prod_gt_flags = true;
            prod_gt_descriptions = true;
            prod_gt_pictures = true;
            prod_gt_datetimes = true;
                
            cat_gt_flags = true;
            cat_gt_pictures = true;
            cat_gt_datetimes = true;
        }

    }
}
