/*
 * Keeps per-user settings in memory as one UserConfigurationXml object and persists it as an
 * indented XML file through a single XmlSerializer. The constructor only picks the file path and
 * builds the serializer. Open must run before any setting property is touched, because every
 * property forwards straight to that object, which stays null until Open creates or loads it. Open
 * creates a default file when none exists, loads it, rebuilds it from defaults when loading
 * throws, and rewrites it when the stored version differs from the running one. Errors come back
 * as RetCodes rather than exceptions, and Ret merges the constructor's error with the object's
 * own.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.Win32;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.GTGlobal;

namespace GigaTouch.ConfigurationFile
{
    /// <summary>
    /// Holds the only reference to the loaded settings object. DeserializeConfig replaces it with a
    /// new instance, so objects taken from it before a reload, such as VisualizedDatabaseColumns,
    /// still belong to the old instance afterwards.
    /// </summary>
    class UserConfiguration
    {
        /// <summary>
        /// Starts empty so Open can tell that no path was set. The constructor normally overwrites
        /// it, but if the constructor's try block throws before the assignment it stays empty and
        /// Open fills it in later.
        /// </summary>
        private string fullFileName = "";
        /// <summary>
        /// Reads and writes the version stamp stored inside the settings object, which Open
        /// compares with VersionManager.GTVersion. Like every forwarding property here it
        /// dereferences config, so it throws NullReferenceException if used before Open has set
        /// config.
        /// </summary>
        internal FlexibleVersion UserConfigurationConfigFileVersion { get { return config.UserConfigurationFileVersion; } set { config.UserConfigurationFileVersion = value; } }
                
        /// <summary>
        /// Setting this before Open changes where Open, Save and Load read and write. Setting it to
        /// an empty string makes Open fall back to ConfigurationManager.UserConfigFullName.
        /// </summary>
        internal string FullFileName { get { return fullFileName; } set { fullFileName = value; } }
                  

        /// <summary>
        /// Null until Open creates a default instance or DeserializeConfig loads one; every setting
        /// property in this class dereferences it.
        /// </summary>
        private UserConfigurationXml config;
        /// <summary>
        /// Created once in the constructor and reused for every save and load. If the constructor
        /// failed before creating it, it stays null, and save or load then fail inside their try
        /// blocks and return the WriteException code.
        /// </summary>
        private XmlSerializer ser;
        /// <summary>
        /// Holds only the constructor's error; Open, Save and Load return their codes to the caller
        /// instead of storing them here.
        /// </summary>
        private RetCodes ret;

        #region Public properties generation
        /// <summary>
        /// Each property in this region passes straight through to the same-named member of config.
        /// A value set here reaches disk only on the next Save.
        /// </summary>
        public string CsvSeparator { get { return config.CsvSeparator; } set { config.CsvSeparator = value; } }
        public bool NeverShowNewRepositoryModeMessage { get { return config.NeverShowNewRepositoryModeMessage; } set { config.NeverShowNewRepositoryModeMessage = value; } }
        public string LastMMIExportDestinationPath { get { return config.LastMMIExportDestinationPath; } set { config.LastMMIExportDestinationPath = value; } }
        public string LastMMIImportSourcePath { get { return config.LastMMIImportSourcePath; } set { config.LastMMIImportSourcePath = value; } }
        public string LastMMIImportDestinationPath { get { return config.LastMMIImportDestinationPath; } set { config.LastMMIImportDestinationPath = value; } }
        public string LastMsgExportDestinationPath { get { return config.LastMsgExportDestinationPath; } set { config.LastMsgExportDestinationPath = value; } }
        public string LastMsgImportSourcePath { get { return config.LastMsgImportSourcePath; } set { config.LastMsgImportSourcePath = value; } }
        public string LastSelectionPictureImportPath { get { return config.LastSelectionPictureImportPath; } set { config.LastSelectionPictureImportPath = value; } }
        public string LastPictureImportPath { get { return config.LastPictureImportPath; } set { config.LastPictureImportPath = value; } }
        public string LastAnimationImportPath { get { return config.LastAnimationImportPath; } set { config.LastAnimationImportPath = value; } }
        public string LastFindMMIBasePath { get { return config.LastFindMMIBasePath; } set { config.LastFindMMIBasePath = value; } }
        public string LastExplorerPanelPath { get { return config.LastExplorerPanelPath; } set { config.LastExplorerPanelPath = value; } }
        public string LastPlaylistFile { get { return config.LastPlaylistFile; } set { config.LastPlaylistFile = value; } }
        public int LanguageId { get { return config.LanguageId; } set { config.LanguageId = value; } }
        public bool SaveLanguageAsDefault { get { return config.SaveLanguageAsDefault; } set { config.SaveLanguageAsDefault = value; } }
        public bool SaveStateMachineAsDefault { get { return config.SaveStateMachineAsDefault; } set { config.SaveStateMachineAsDefault = value; } }
        public bool KeepDatabaseModulesTogheterOnNetwork { get { return config.KeepDatabaseModulesTogheterOnNetwork; } set { config.KeepDatabaseModulesTogheterOnNetwork = value; } }
        public string LastStringPreparationDestinationPath { get { return config.LastStringPreparationDestinationPath; } set { config.LastStringPreparationDestinationPath = value; } }
        public string LastMenuPreparationProjectPath { get { return config.LastMenuPreparationProjectPath; } set { config.LastMenuPreparationProjectPath = value; } }
        public int LastMenuOperationProjectIndex { get { return config.LastMenuOperationProjectIndex; } set { config.LastMenuOperationProjectIndex = value; } }
        public int LastMenuOperationMenuIndex { get { return config.LastMenuOperationMenuIndex; } set { config.LastMenuOperationMenuIndex = value; } }
        public int LastMenuOperationMMIIndex { get { return config.LastMenuOperationMMIIndex; } set { config.LastMenuOperationMMIIndex = value; } }
        public int LastMenuOperationLanguageIndex { get { return config.LastMenuOperationLanguageIndex; } set { config.LastMenuOperationLanguageIndex = value; } }
        public string LastMenuPreparationMMIPath { get { return config.LastMenuPreparationMMIPath; } set { config.LastMenuPreparationMMIPath = value; } }
        public string LastMenuPreparationStringsPath { get { return config.LastMenuPreparationStringsPath; } set { config.LastMenuPreparationStringsPath = value; } }
        public string LastMenuPreparationDestination { get { return config.LastMenuPreparationDestination; } set { config.LastMenuPreparationDestination = value; } }
        public string LastFlowchartPreparationDestination { get { return config.LastFlowchartPreparationDestination; } set { config.LastFlowchartPreparationDestination = value; } }
        public string LastMessagesXmlPreparationDestination { get { return config.LastMessagesXmlPreparationDestination; } set { config.LastMessagesXmlPreparationDestination = value; } }
        public string LastMessagesStringFilesDestination { get { return config.LastMessagesStringFilesDestination; } set { config.LastMessagesStringFilesDestination = value; } }
        public string LastDatabaseBackupFolder { get { return config.LastDatabaseBackupFolder; } set { config.LastDatabaseBackupFolder = value; } }
        public string LastRepositoryBackupFolder { get { return config.LastRepositoryBackupFolder; } set { config.LastRepositoryBackupFolder = value; } }
        public string Selections_StringTableName { get { return config.Selections_StringTableName; } set { config.Selections_StringTableName = value; } }
        public string Waters_StringTableName { get { return config.Waters_StringTableName; } set { config.Waters_StringTableName = value; } }
        public string Powders_StringTableName { get { return config.Powders_StringTableName; } set { config.Powders_StringTableName = value; } }
        public string Preselections_StringTableName { get { return config.Preselections_StringTableName; } set { config.Preselections_StringTableName = value; } }
        public string Preselections0xA0_StringTableName { get { return config.Preselections0xA0_StringTableName; } set { config.Preselections0xA0_StringTableName = value; } }
        public string PowderDescriptions_StringTableName { get { return config.PowderDescriptions_StringTableName; } set { config.PowderDescriptions_StringTableName = value; } }
        public string Brands_StringTableName { get { return config.Brands_StringTableName; } set { config.Brands_StringTableName = value; } }
        public string BrandDescriptions_StringTableName { get { return config.BrandDescriptions_StringTableName; } set { config.BrandDescriptions_StringTableName = value; } }
        public string AdvertiseTitles_StringTableName { get { return config.AdvertiseTitles_StringTableName; } set { config.AdvertiseTitles_StringTableName = value; } }
        public string AdvertiseBodies_StringTableName { get { return config.AdvertiseBodies_StringTableName; } set { config.AdvertiseBodies_StringTableName = value; } }
        public string Nations_StringTableName { get { return config.Nations_StringTableName; } set { config.Nations_StringTableName = value; } }
        public string MachineTypes_StringTableName { get { return config.MachineTypes_StringTableName; } set { config.MachineTypes_StringTableName = value; } }
        public string PhysicalLayouts_StringTableName { get { return config.PhysicalLayouts_StringTableName; } set { config.PhysicalLayouts_StringTableName = value; } }
        public string Menu_StringTableName { get { return config.Menu_StringTableName; } set { config.Menu_StringTableName = value; } }
        public string ShownTechMenu_StringTableName { get { return config.ShownTechMenu_StringTableName; } set { config.ShownTechMenu_StringTableName = value; } }
        public string ShownFillerMenu_StringTableName { get { return config.ShownFillerMenu_StringTableName; } set { config.ShownFillerMenu_StringTableName = value; } }
        public string ShownCleanMenu_StringTableName { get { return config.ShownCleanMenu_StringTableName; } set { config.ShownCleanMenu_StringTableName = value; } }
        public string ShownTouchMenu_StringTableName { get { return config.ShownTouchMenu_StringTableName; } set { config.ShownTouchMenu_StringTableName = value; } }
        public string ShownUsbMenu_StringTableName { get { return config.ShownUsbMenu_StringTableName; } set { config.ShownUsbMenu_StringTableName = value; } }
        public string ErrorMessages_StringTableName { get { return config.ErrorMessages_StringTableName; } set { config.ErrorMessages_StringTableName = value; } }
        public string SelectionDescriptions_StringTableName { get { return config.SelectionDescriptions_StringTableName; } set { config.SelectionDescriptions_StringTableName = value; } }
        public string MenuDescription_StringTableName { get { return config.MenuDescription_StringTableName; } set { config.MenuDescription_StringTableName = value; } }
        public bool LoadThumbsWhileOpening { get { return config.LoadThumbsWhileOpening; } set { config.LoadThumbsWhileOpening = value; } }
        public bool CheckFileSizesAndRetryTransfres { get { return config.CheckFileSizesAndRetryTransfres; } set { config.CheckFileSizesAndRetryTransfres = value; } }
        public bool SimulateRssFeed { get { return config.SimulateRssFeed; } set { config.SimulateRssFeed = value; } }
        public bool SimulateDateTime { get { return config.SimulateDateTime; } set { config.SimulateDateTime = value; } }
        public bool ApplyToAllButtonsOfKeyboard { get { return config.ApplyToAllButtonsOfKeyboard; } set { config.ApplyToAllButtonsOfKeyboard = value; } }
        public bool AutoCloseTransferIfOk { get { return config.AutoCloseTransferIfOk; } set { config.AutoCloseTransferIfOk = value; } }
        public int AutoCloseTransferTimeout { get { return config.AutoCloseTransferTimeout; } set { config.AutoCloseTransferTimeout = value; } }
        public bool CheckForUpgradesOnStartUp { get { return config.CheckForUpgradesOnStartUp; } set { config.CheckForUpgradesOnStartUp = value; } }
        public bool StandardUserViewMode { get { return config.StandardUserViewMode; } set { config.StandardUserViewMode = value; } }
        public bool IgnoreSuperPermissions { get { return config.IgnoreSuperPermissions; } set { config.IgnoreSuperPermissions = value; } }
        public bool AllowOversizeSave { get { return config.AllowOversizeSave; } set { config.AllowOversizeSave = value; } }
        public bool AllowOversizeExport { get { return config.AllowOversizeExport; } set { config.AllowOversizeExport = value; } }
        public bool AllowOversizeEdit { get { return config.AllowOversizeEdit; } set { config.AllowOversizeEdit = value; } }
        public bool ShowChangeLogAtStartUp { get { return config.ShowChangeLogAtStartUp; } set { config.ShowChangeLogAtStartUp = value; } }
        public int DispensingPlaylistStepDuration { get { return config.DispensingPlaylistStepDuration; } set { config.DispensingPlaylistStepDuration = value; } }
        public bool ShowVisibilityDatabaseIssues { get { return config.ShowVisibilityDatabaseIssues; } set { config.ShowVisibilityDatabaseIssues = value; } }
        /// <summary>
        /// The five order properties have getters only, so callers cannot replace these order
        /// objects through this class.
        /// </summary>
        public DatabaseElementOrder PackageProductsOrder { get { return config.PackageProductsOrder; } }
        public DatabaseElementOrder PackageCategoriesOrder { get { return config.PackageCategoriesOrder; } }
        public DatabaseElementOrder PackagePromotionsOrder { get { return config.PackagePromotionsOrder; } }
        public DatabaseElementOrder DbGTProductsOrder { get { return config.DbGTProductsOrder; } }
        public DatabaseElementOrder DbGTCategoriesOrder { get { return config.DbGTCategoriesOrder; } }



        //----------------
        // Super Log
        public bool SuperLog_MMIGet { get { return config.SuperLog_MMIGet; } set { config.SuperLog_MMIGet = value; } }
        /// <summary>
        /// The SuperLog_ flags forward like the rest. Open sets SuperLog_UserActionsDetails to true
        /// only when it builds a brand-new default file, so an existing file keeps whatever value
        /// it stores.
        /// </summary>
        public bool SuperLog_MMIImport { get { return config.SuperLog_MMIImport; } set { config.SuperLog_MMIImport = value; } }
        public bool SuperLog_MMISend { get { return config.SuperLog_MMISend; } set { config.SuperLog_MMISend = value; } }
        public bool SuperLog_MMIExport { get { return config.SuperLog_MMIExport; } set { config.SuperLog_MMIExport = value; } }
        public bool SuperLog_MMIOpen { get { return config.SuperLog_MMIOpen; } set { config.SuperLog_MMIOpen = value; } }
        public bool SuperLog_MMISave { get { return config.SuperLog_MMISave; } set { config.SuperLog_MMISave = value; } }
        public bool SuperLog_MMISaveAs { get { return config.SuperLog_MMISaveAs; } set { config.SuperLog_MMISaveAs = value; } }
        public bool SuperLog_MMIClose { get { return config.SuperLog_MMIClose; } set { config.SuperLog_MMIClose = value; } }
        public bool SuperLog_PlaylistEdit { get { return config.SuperLog_PlaylistEdit; } set { config.SuperLog_PlaylistEdit = value; } }
        public bool SuperLog_PlaylistSend { get { return config.SuperLog_PlaylistSend; } set { config.SuperLog_PlaylistSend = value; } }
        public bool SuperLog_NetCommDetails { get { return config.SuperLog_NetCommDetails; } set { config.SuperLog_NetCommDetails = value; } }
        public bool SuperLog_UserActionsDetails { get { return config.SuperLog_UserActionsDetails; } set { config.SuperLog_UserActionsDetails = value; } }
        public bool WriteFunctionDictionary { get { return config.WriteFunctionDictionary; } set { config.WriteFunctionDictionary = value; } }
        /// <summary>
        /// SkipListPreviews and ShowListPreviews are two separately stored flags; this class does
        /// not derive one from the other.
        /// </summary>
        public bool SkipListPreviews { get { return config.SkipListPreviews; } set { config.SkipListPreviews = value; }}
        public bool ShowListPreviews { get { return config.ShowListPreviews; } set { config.ShowListPreviews = value; } }
        #endregion


        // some methods are redundant to be compliant with rest of the software architecture
        public RetCodes Ret { get { RetCodes ret = RetCodes.Ok; if (this.ret != RetCodes.Ok) ret = this.ret; if (this.config != null && this.config.Ret != RetCodes.Ok) ret = this.config.Ret; return ret; } }

        /// <summary>
        /// The sync flags and the column set forward like the region above.
        /// VisualizedDatabaseColumns maps to config.VisualizedColumns, a member with a different
        /// name.
        /// </summary>
        public int SyncDatabaseFlag_Products { get { return this.config.SyncDatabaseFlag_Products; } set { this.config.SyncDatabaseFlag_Products = value; } }
        public int SyncDatabaseFlag_Categories { get { return this.config.SyncDatabaseFlag_Categories; } set { this.config.SyncDatabaseFlag_Categories = value; } }

        public VisualizedDatabaseColumns VisualizedDatabaseColumns { get { return this.config.VisualizedColumns; } set { this.config.VisualizedColumns = value; } }

        /// <summary>
        /// Picks the default path and builds the serializer but leaves config null, so Open has to
        /// be called before any setting is used. An exception here does not escape: it is logged
        /// through WriteException, kept in ret, and reported later by Ret.
        /// </summary>
        public UserConfiguration()
        {
            try
            {
                this.fullFileName = ConfigurationManager.UserConfigFullName;
                this.ser = new XmlSerializer(typeof(UserConfigurationXml));
            }
            catch (Exception ex)
            {
                // Ret reports this code unless config also holds a non-Ok code. Ret checks config
                // second, so config's code wins when both are set.
                this.ret = WriteException(ex);
            }
        }

        /// <summary>
        /// Brings config into a usable state and returns the first non-Ok code met. Each later
        /// stage (create, load, recover, version stamp) runs only while ret is still Ok.
        /// </summary>
        internal RetCodes Open(bool CreateIfNotExists)
        {
            RetCodes ret = RetCodes.Ok;

            // An empty path, whether left by a failed constructor or set through FullFileName,
            // falls back to the default user configuration path.
            if (this.fullFileName == "")
            {
                this.fullFileName = ConfigurationManager.UserConfigFullName;
            }

            // se il file non c'è, generiamo un file default
            if (!SystemUtil.PathExists(fullFileName))
            {
                // A fresh UserConfigurationXml supplies the defaults. They are saved and then read
                // back by the Load below, so a first run goes through the same load path as every
                // later run.
                this.config = new UserConfigurationXml();

                // SUPERLOG DEBUGGING
                this.SuperLog_UserActionsDetails = true;

                // If this save fails, Load and the version check are skipped and the save's code
                // is returned.
                ret = this.Save(SaveMode.Overwrite);
            }

            if (ret == RetCodes.Ok)
            {
                ret = this.Load();
                // Only RetCodes.Exception starts recovery; any other non-Ok code from Load is
                // returned unchanged. Recovery deletes the file, saves config and loads it again.
                // A failed Deserialize leaves config holding the defaults assigned just before it,
                // so the rewritten file contains defaults rather than the user's earlier values.
                if (ret == RetCodes.Exception)
                {
                    // il file potrebbe essere illegibile in quanto è stato (magari da un tecnico trascinato a mano nel Repository!) oppure modificato con un editor di testo 
                    WriteLog("UserConfiguration file is corrupted. Attempting to recreate a working file:");
                    // If deletion fails, neither the save nor the reload runs, and the deletion's
                    // code is returned after the FAILED log line.
                    ret = SystemUtil.DeleteFile(fullFileName);
                    if (ret == RetCodes.Ok)
                    {
                        ret = this.Save(SaveMode.Overwrite);
                    }
                    if (ret == RetCodes.Ok)
                    {
                        ret = this.Load();
                    }
                    // The OK or FAILED text completes the log line written above. It reports
                    // whether the whole delete, save and reload sequence succeeded.
                    if (ret == RetCodes.Ok)
                    {
                        WriteLog(" - OK");
                    }
                    else
                    {
                        WriteLog(" - FAILED");
                    }
                }
            }

            // verifica versione ed auto aggiornamento se necessario
            if (ret == RetCodes.Ok)
            {
                // When FlexibleVersion's != operator finds the stored version different from the
                // running one, the running version is stamped into config and the file is
                // rewritten. The next Open then finds them equal and skips the save.
                FlexibleVersion currVer = VersionManager.GTVersion;
                if (currVer != this.config.UserConfigurationFileVersion)
                {
                    this.config.UserConfigurationFileVersion = currVer;

                    // save vero e proprio
                    ret = this.Save(SaveMode.Overwrite);
                }
            }


            return (ret);
        }


        /// <summary>
        /// Public entry point for writing. Open calls it with SaveMode.Overwrite every time it
        /// writes.
        /// </summary>
        internal RetCodes Save(SaveMode saveMode)
        {
            return (this.SerializeConfig(saveMode));
        }


        /// <summary>
        /// Parameterless shortcut that always overwrites the existing file.
        /// </summary>
        private RetCodes SerializeConfig()
        {
            return (this.SerializeConfig(SaveMode.Overwrite));
        }

        /// <summary>
        /// Writes config to fullFileName and returns Ok, FileExists or the code from
        /// WriteException. A missing directory is created first. With SaveMode.Overwrite an
        /// existing file is deleted before writing. With any other mode an existing file makes it
        /// return FileExists and write nothing.
        /// </summary>
        internal RetCodes SerializeConfig(SaveMode saveMode)
        {
            XmlWriter writer = null;
            XmlWriterSettings settings = new XmlWriterSettings();
            RetCodes ret = RetCodes.Ok;
            try
            {
                if (!Directory.Exists(Path.GetDirectoryName(this.fullFileName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(fullFileName));
                }

                // The old file is deleted before the new XML is produced. If SystemUtil.DeleteFile
                // returns a non-Ok code, nothing is written and that code is returned.
                if (File.Exists(this.fullFileName))
                {
                    // elimina file
                    if (saveMode == SaveMode.Overwrite) { ret = SystemUtil.DeleteFile(this.fullFileName); } else { ret = RetCodes.FileExists; }
                }

                if (ret == RetCodes.Ok)
                {
                    // serializza
                    settings.Indent = true; // per permettere il controllo visivo del risultato
                    // NewLineOnAttributes takes effect only together with Indent. It puts each
                    // attribute on its own line.
                    settings.NewLineOnAttributes = true;
                    // CloseOutput makes writer.Close also close the file stream that
                    // XmlWriter.Create opened.
                    settings.CloseOutput = true;
                    writer = XmlWriter.Create(this.fullFileName, settings);
                    // Serialize fills the writer, and Close flushes the buffered output to the
                    // file. Any exception before Close is caught below and turned into a return
                    // code.
                    this.ser.Serialize(writer, config);
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            finally
            {
                writer = null;
            }
            return (ret);
        }

     

        /// <summary>
        /// Private alias used by Open; outside callers reach the same code through
        /// DeserializeConfig.
        /// </summary>
        private RetCodes Load()
        {
            return (this.DeserializeConfig());
        }

        /// <summary>
        /// Replaces config with the object read from fullFileName and returns Ok or the
        /// WriteException code. A missing file, malformed XML, or XML that does not match
        /// UserConfigurationXml all end in the catch block.
        /// </summary>
        internal RetCodes DeserializeConfig()
        {
            XmlReader reader = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            RetCodes ret = RetCodes.Ok;
            try
            {
                // With CloseInput set, closing the reader also closes the file stream that
                // XmlReader.Create opened.
                settings.CloseInput = true;
                reader = XmlReader.Create(this.fullFileName, settings);
                // A fresh default instance is assigned before Deserialize. If Deserialize throws,
                // config holds defaults rather than the previously loaded values, and Open's
                // recovery then saves those defaults.
                this.config = new UserConfigurationXml();
                this.config = (UserConfigurationXml)this.ser.Deserialize(reader);
                reader.Close();
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            finally
            {
                // Closes the reader on the error path as well. On success the reader was already
                // closed inside try and is closed again here.
                if (reader != null) { reader.Close(); }
                reader = null;
            }
            return (ret);
        }
    }
}
