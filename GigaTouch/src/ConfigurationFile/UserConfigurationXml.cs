/*
 * Holds the user's saved preferences as one object that System.Xml.Serialization maps to a single
 * UserConfiguration element. Most settings are properties written as XML attributes, the database
 * column choice is a child element, and two members are kept out of the file with XmlIgnore. Each
 * public property reads and writes a private backing field with no checks, so whatever a caller or
 * a file supplies is kept as it is. When an XmlSerializer reads a file into this type, it builds
 * the object through the parameterless constructor and then assigns only the attributes and
 * elements it finds. A file that lacks a setting therefore keeps the default set in the
 * constructor, and a failure inside that constructor is logged and kept in Ret instead of being
 * thrown.
 */
using System;
using VallaNex;
using System.Xml;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;


namespace GigaTouch.ConfigurationFile
{
    /// <summary>
    /// XmlRoot fixes the root element name to UserConfiguration whatever the class is called, so
    /// renaming the class leaves existing files readable, while changing this string would not.
    /// </summary>
    [XmlRoot("UserConfiguration")]
    public class UserConfigurationXml
    {
        /// <summary>
        /// The file version is stored as text. The serializer writes the getter's result into the
        /// FileVersion attribute, and when reading it passes the attribute text to the setter,
        /// which replaces the FlexibleVersion held in userConfigurationFileVersion.
        /// </summary>
        [XmlAttribute("FileVersion")]
        public string UserConfigurationFileVersionString 
        { 
            // Returns an empty string instead of null when no version is set, so the attribute is
            // still written with an empty value rather than left out. For example, a null field
            // produces FileVersion="".
            get 
            {
                string strVer = "";
                if (userConfigurationFileVersion != null)
                {
                    strVer = userConfigurationFileVersion.ToString();
                } 
                return (strVer); 
            }
            set 
            { 
                // A new FlexibleVersion is built from the text on every assignment. Whether empty
                // or malformed text is accepted depends on the FlexibleVersion constructor, and
                // any exception it raises comes out of this setter, outside the constructor's
                // catch below.
                userConfigurationFileVersion = new FlexibleVersion( value ); 
            }
        }

        /// <summary>
        /// Gives typed access to the same field as FileVersion. XmlIgnore stops the serializer from
        /// also trying to store the object itself, so the string property is the only form that
        /// reaches the file. Assigning null here makes the string property return an empty string.
        /// </summary>
        [XmlIgnore]
        public FlexibleVersion UserConfigurationFileVersion { get { return (userConfigurationFileVersion); } set { userConfigurationFileVersion = value; } }
        /// <summary>
        /// Backing field shared by both version properties. It starts as
        /// GigaTouchGlobal.DefaultValue_Version and is replaced whenever either setter runs.
        /// </summary>
        FlexibleVersion userConfigurationFileVersion;

        /// <summary>
        /// Separator text for CSV handling, ";" by default from the constructor. It is stored as
        /// given, with no check on its length or content.
        /// </summary>
        [XmlAttribute("CsvSeparator")]
        public string CsvSeparator { get { return (csvSeparator); } set { csvSeparator = value; } }
        string csvSeparator;


        /// <summary>
        /// Plain flag, false by default. As with every bool attribute here, the file holds the text
        /// true or false, and a missing attribute leaves the constructor default in place.
        /// </summary>
        [XmlAttribute("NeverShowNewRepositoryModeMessage")]
        public bool NeverShowNewRepositoryModeMessage { get { return (neverShowNewRepositoryModeMessage); } set { neverShowNewRepositoryModeMessage = value; } }
        bool neverShowNewRepositoryModeMessage;

        /// <summary>
        /// The Last...Path settings below remember folders and files between sessions. Each
        /// defaults to an empty string unless the constructor gives a concrete path. An empty
        /// string is written as an empty attribute, while a null one is left out of the file
        /// entirely.
        /// </summary>
        [XmlAttribute("LastMMIExportDestinationPath")]
        public string LastMMIExportDestinationPath { get { return (lastMMIExportDestinationPath); } set { lastMMIExportDestinationPath = value; } }
        string lastMMIExportDestinationPath;

        [XmlAttribute("LastMMIImportSourcePath")]
        public string LastMMIImportSourcePath { get { return (lastMMIImportSourcePath); } set { lastMMIImportSourcePath = value; } }
        string lastMMIImportSourcePath;

        /// <summary>
        /// Unlike the other import and export paths, this one defaults to
        /// PathManager.RepositoryPath, read once when the object is constructed. A later change to
        /// that static value does not reach an instance that already exists.
        /// </summary>
        [XmlAttribute("LastMMIImportDestinationPath")]
        public string LastMMIImportDestinationPath { get { return (lastMMIImportDestinationPath); } set { lastMMIImportDestinationPath = value; } }
        string lastMMIImportDestinationPath;


        [XmlAttribute("LastMsgExportDestinationPath")]
        public string LastMsgExportDestinationPath { get { return (lastMsgExportDestinationPath); } set { lastMsgExportDestinationPath = value; } }
        string lastMsgExportDestinationPath;

        [XmlAttribute("LastMsgImportSourcePath")]
        public string LastMsgImportSourcePath { get { return (lastMsgImportSourcePath); } set { lastMsgImportSourcePath = value; } }
        string lastMsgImportSourcePath;


        [XmlAttribute("LastSelectionPictureImportPath")]
        public string LastSelectionPictureImportPath { get { return (lastSelectionPictureImportPath); } set { lastSelectionPictureImportPath = value; } }
        string lastSelectionPictureImportPath;

        [XmlAttribute("LastPictureImportPath")]
        public string LastPictureImportPath { get { return (lastPictureImportPath); } set { lastPictureImportPath = value; } }
        string lastPictureImportPath;

        [XmlAttribute("LastAnimationImportPath")]
        public string LastAnimationImportPath { get { return (lastAnimationImportPath); } set { lastAnimationImportPath = value; } }
        string lastAnimationImportPath;


        [XmlAttribute("LastFindMMIBasePath")]
        public string LastFindMMIBasePath { get { return (lastFindMMIBasePath); } set { lastFindMMIBasePath = value; } }
        string lastFindMMIBasePath;


        /// <summary>
        /// One of two path settings with a non-empty default, C:\Temp; LastPlaylistFile below
        /// starts as C:\.
        /// </summary>
        [XmlAttribute("LastExplorerPanelPath")]
        public string LastExplorerPanelPath { get { return (lastExplorerPanelPath); } set { lastExplorerPanelPath = value; } }
        string lastExplorerPanelPath;

        [XmlAttribute("LastPlaylistFile")]
        public string LastPlaylistFile { get { return (lastPlaylistFile); } set { lastPlaylistFile = value; } }
        string lastPlaylistFile;


        /// <summary>
        /// The XML attribute is named Language while the property is LanguageId. Files contain the
        /// attribute string, so renaming the property is harmless, but changing the string would
        /// make existing files lose this value on load. The integer is not range-checked and
        /// defaults to 0.
        /// </summary>
        [XmlAttribute("Language")]
        public int LanguageId { get { return (languageId); } set { languageId = value; } }
        int languageId;

        [XmlAttribute("SaveLanguageAsDefault")]
        public bool SaveLanguageAsDefault { get { return (saveLanguageAsDefault); } set { saveLanguageAsDefault = value; } }
        bool saveLanguageAsDefault;


        [XmlAttribute("SaveStateMachineAsDefault")]
        public bool SaveStateMachineAsDefault { get { return (saveStateMachineAsDefault); } set { saveStateMachineAsDefault = value; } }
        bool saveStateMachineAsDefault;

        /// <summary>
        /// Defaults to true in the constructor, unlike the three flags just above, which default to
        /// false.
        /// </summary>
        [XmlAttribute("KeepDatabaseModulesTogheterOnNetwork")]
        public bool KeepDatabaseModulesTogheterOnNetwork { get { return (keepDatabaseModulesTogheterOnNetwork); } set { keepDatabaseModulesTogheterOnNetwork = value; } }
        bool keepDatabaseModulesTogheterOnNetwork;


        #region MessagesManager
        [XmlAttribute("LastStringPreparationDestinationPath")]
        public string LastStringPreparationDestinationPath { get { return (lastStringPreparationDestinationPath); } set { lastStringPreparationDestinationPath = value; } }
        string lastStringPreparationDestinationPath;

        #endregion

        #region MenuGenerationManager
        /// <summary>
        /// The menu preparation paths (project, MMI, strings, destination) all default to empty
        /// strings, so a new configuration gives callers an empty value rather than null.
        /// </summary>
        [XmlAttribute("LastMenuPreparationProjectPath")]
        public string LastMenuPreparationProjectPath { get { return (lastMenuPreparationProjectPath); } set { lastMenuPreparationProjectPath = value; } }
        string lastMenuPreparationProjectPath;

        /// <summary>
        /// The four LastMenuOperation*Index values are plain integers that default to 0. Nothing
        /// here bounds them, so a stored 5 reaches the caller unchanged even if the list it refers
        /// to now has three items.
        /// </summary>
        [XmlAttribute("LastMenuOperationProjectIndex")]
        public int LastMenuOperationProjectIndex { get { return (lastMenuOperationProjectIndex); } set { lastMenuOperationProjectIndex = value; } }
        int lastMenuOperationProjectIndex;

        [XmlAttribute("LastMenuOperationMenuIndex")]
        public int LastMenuOperationMenuIndex { get { return (lastMenuOperationMenuIndex); } set { lastMenuOperationMenuIndex = value; } }
        int lastMenuOperationMenuIndex;

        [XmlAttribute("LastMenuOperationMMIIndex")]
        public int LastMenuOperationMMIIndex { get { return (lastMenuOperationMMIIndex); } set { lastMenuOperationMMIIndex = value; } }
        int lastMenuOperationMMIIndex;

        [XmlAttribute("LastMenuOperationLanguageIndex")]
        public int LastMenuOperationLanguageIndex { get { return (lastMenuOperationLanguageIndex); } set { lastMenuOperationLanguageIndex = value; } }
        int lastMenuOperationLanguageIndex;

        [XmlAttribute("LastMenuPreparationMMIPath")]
        public string LastMenuPreparationMMIPath { get { return (lastMenuPreparationMMIPath); } set { lastMenuPreparationMMIPath = value; } }
        string lastMenuPreparationMMIPath;

        [XmlAttribute("LastMenuPreparationStringsPath")]
        public string LastMenuPreparationStringsPath { get { return (lastMenuPreparationStringsPath); } set { lastMenuPreparationStringsPath = value; } }
        string lastMenuPreparationStringsPath;

        [XmlAttribute("LastMenuPreparationDestination")]
        public string LastMenuPreparationDestination { get { return (lastMenuPreparationDestination); } set { lastMenuPreparationDestination = value; } }
        string lastMenuPreparationDestination;
        #endregion

        #region FlowchartGenerationManager

        [XmlAttribute("LastFlowchartPreparationDestination")]
        public string LastFlowchartPreparationDestination { get { return (lastFlowchartPreparationDestination); } set { lastFlowchartPreparationDestination = value; } }
        string lastFlowchartPreparationDestination;
        #endregion
        #region MessagesXmlGenerationManager

        [XmlAttribute("LastMessagesXmlPreparationDestination")]
        public string LastMessagesXmlPreparationDestination { get { return (lastMessagesXmlPreparationDestination); } set { lastMessagesXmlPreparationDestination = value; } }
        string lastMessagesXmlPreparationDestination;

        [XmlAttribute("LastMessagesStringFilesDestination")]
        public string LastMessagesStringFilesDestination { get { return (lastMessagesStringFilesDestination); } set { lastMessagesStringFilesDestination = value; } }
        string lastMessagesStringFilesDestination;
        #endregion

        /// <summary>
        /// Both backup folders default to the C: drive root rather than to an empty string.
        /// </summary>
        [XmlAttribute("LastDatabaseBackupFolder")]
        public string LastDatabaseBackupFolder { get { return (lastDatabaseBackupFolder); } set { lastDatabaseBackupFolder = value; } }
        string lastDatabaseBackupFolder;

        [XmlAttribute("LastRepositoryBackupFolder")]
        public string LastRepositoryBackupFolder { get { return (lastRepositoryBackupFolder); } set { lastRepositoryBackupFolder = value; } }
        string lastRepositoryBackupFolder;

        #region BinaryGenerationManager
        /// <summary>
        /// In this region each *_StringTableName holds a file name, and the constructor gives each
        /// category its own default TableNNN.txt name, with no two alike. A value read from a file
        /// replaces the default even if it repeats another table's name, since nothing compares
        /// them.
        /// </summary>
        [XmlAttribute("Selections_StringTableName")]
        public string Selections_StringTableName { get { return (selections_StringTableName); } set { selections_StringTableName = value; } }
        string selections_StringTableName;

        [XmlAttribute("Waters_StringTableName")]
        public string Waters_StringTableName { get { return (waters_StringTableName); } set { waters_StringTableName = value; } }
        string waters_StringTableName;

        [XmlAttribute("Powders_StringTableName")]
        public string Powders_StringTableName { get { return (powders_StringTableName); } set { powders_StringTableName = value; } }
        string powders_StringTableName;



        [XmlAttribute("Preselections_StringTableName")]
        public string Preselections_StringTableName { get { return (preselections_StringTableName); } set { preselections_StringTableName = value; } }
        string preselections_StringTableName;

        [XmlAttribute("Preselections0xA0_StringTableName")]
        public string Preselections0xA0_StringTableName { get { return (preselections0xA0_StringTableName); } set { preselections0xA0_StringTableName = value; } }
        string preselections0xA0_StringTableName;

        [XmlAttribute("PowderDescriptions_StringTableName")]
        public string PowderDescriptions_StringTableName { get { return (powderDescriptions_StringTableName); } set { powderDescriptions_StringTableName = value; } }
        string powderDescriptions_StringTableName;

        [XmlAttribute("Brands_StringTableName")]
        public string Brands_StringTableName { get { return (brands_StringTableName); } set { brands_StringTableName = value; } }
        string brands_StringTableName;

        [XmlAttribute("BrandDescriptions_StringTableName")]
        public string BrandDescriptions_StringTableName { get { return (brandDescriptions_StringTableName); } set { brandDescriptions_StringTableName = value; } }
        string brandDescriptions_StringTableName;

        [XmlAttribute("AdvertiseTitles_StringTableName")]
        public string AdvertiseTitles_StringTableName { get { return (advertiseTitles_StringTableName); } set { advertiseTitles_StringTableName = value; } }
        string advertiseTitles_StringTableName;

        [XmlAttribute("AdvertiseBodies_StringTableName")]
        public string AdvertiseBodies_StringTableName { get { return (advertiseBodies_StringTableName); } set { advertiseBodies_StringTableName = value; } }
        string advertiseBodies_StringTableName;

        [XmlAttribute("Nations_StringTableName")]
        public string Nations_StringTableName { get { return (nations_StringTableName); } set { nations_StringTableName = value; } }
        string nations_StringTableName;

        [XmlAttribute("MachineTypes_StringTableName")]
        public string MachineTypes_StringTableName { get { return (machineTypes_StringTableName); } set { machineTypes_StringTableName = value; } }
        string machineTypes_StringTableName;



        [XmlAttribute("PhysicalLayouts_StringTableName")]
        public string PhysicalLayouts_StringTableName { get { return (physicalLayouts_StringTableName); } set { physicalLayouts_StringTableName = value; } }
        string physicalLayouts_StringTableName;

        [XmlAttribute("Menu_StringTableName")]
        public string Menu_StringTableName { get { return (menu_StringTableName); } set { menu_StringTableName = value; } }
        string menu_StringTableName;

        /// <summary>
        /// The attribute name ShownMenu_StringTableName differs from the property
        /// ShownTechMenu_StringTableName. Files carry the attribute name, so the property can be
        /// renamed safely, but changing this string would drop stored values on the next load.
        /// </summary>
        [XmlAttribute("ShownMenu_StringTableName")]
        public string ShownTechMenu_StringTableName { get { return (shownTechMenu_StringTableName); } set { shownTechMenu_StringTableName = value; } }
        string shownTechMenu_StringTableName;

        [XmlAttribute("ShownFillerMenu_StringTableName")]
        public string ShownFillerMenu_StringTableName { get { return (shownFillerMenu_StringTableName); } set { shownFillerMenu_StringTableName = value; } }
        string shownFillerMenu_StringTableName;

        [XmlAttribute("ShownCleanMenu_StringTableName")]
        public string ShownCleanMenu_StringTableName { get { return (shownCleanMenu_StringTableName); } set { shownCleanMenu_StringTableName = value; } }
        string shownCleanMenu_StringTableName;

        [XmlAttribute("ShownTouchMenu_StringTableName")]
        public string ShownTouchMenu_StringTableName { get { return (shownTouchMenu_StringTableName); } set { shownTouchMenu_StringTableName = value; } }
        string shownTouchMenu_StringTableName;

        [XmlAttribute("ShownUsbMenu_StringTableName")]
        public string ShownUsbMenu_StringTableName { get { return (shownUsbMenu_StringTableName); } set { shownUsbMenu_StringTableName = value; } }
        string shownUsbMenu_StringTableName;

        [XmlAttribute("ErrorMessages_StringTableName")]
        public string ErrorMessages_StringTableName { get { return (errorMessages_StringTableName); } set { errorMessages_StringTableName = value; } }
        string errorMessages_StringTableName;

        [XmlAttribute("SelectionDescriptions_StringTableName")]
        public string SelectionDescriptions_StringTableName { get { return (selectionDescriptions_StringTableName); } set { selectionDescriptions_StringTableName = value; } }
        string selectionDescriptions_StringTableName;

        [XmlAttribute("MenuDescription_StringTableName")]
        public string MenuDescription_StringTableName { get { return (menuDescription_StringTableName); } set { menuDescription_StringTableName = value; } }
        string menuDescription_StringTableName;
        #endregion

        #region Startup
        [XmlAttribute("LoadThumbsWhileOpening")]
        public bool LoadThumbsWhileOpening { get { return (loadThumbsWhileOpening); } set { loadThumbsWhileOpening = value; } }
        bool loadThumbsWhileOpening;

        /// <summary>
        /// The attribute keeps the same spelling as the property, Transfres, and that spelling is
        /// what existing files contain. The default is true.
        /// </summary>
        [XmlAttribute("CheckFileSizesAndRetryTransfres")]
        public bool CheckFileSizesAndRetryTransfres { get { return (checkFileSizesAndRetryTransfres); } set { checkFileSizesAndRetryTransfres = value; } }
        bool checkFileSizesAndRetryTransfres;

        /// <summary>
        /// SimulateRssFeed and SimulateDateTime both start enabled in a new configuration, so both
        /// simulations are on until a stored false replaces them.
        /// </summary>
        [XmlAttribute("SimulateRssFeed")]
        public bool SimulateRssFeed { get { return (simulateRssFeed); } set { simulateRssFeed = value; } }
        bool simulateRssFeed;

        [XmlAttribute("SimulateDateTime")]
        public bool SimulateDateTime { get { return (simulateDateTime); } set { simulateDateTime = value; } }
        bool simulateDateTime;

        [XmlAttribute("ApplyToAllButtonsOfKeyboard")]
        public bool ApplyToAllButtonsOfKeyboard { get { return (applyToAllButtonsOfKeyboard); } set { applyToAllButtonsOfKeyboard = value; } }
        bool applyToAllButtonsOfKeyboard;

        [XmlAttribute("AutoCloseTransferIfOk")]
        public bool AutoCloseTransferIfOk { get { return (autoCloseTransferIfOk); } set { autoCloseTransferIfOk = value; } }
        bool autoCloseTransferIfOk;

        /// <summary>
        /// Only consulted in pairing with AutoCloseTransferIfOk by name; the constructor default is
        /// 10, and zero or negative values from a file pass through unchanged.
        /// </summary>
        [XmlAttribute("AutoCloseTransferTimeout")]
        public int AutoCloseTransferTimeout { get { return (autoCloseTransferTimeout); } set { autoCloseTransferTimeout = value; } }
        int autoCloseTransferTimeout;

        [XmlAttribute("CheckForUpgradesOnStartUp")]
        public bool CheckForUpgradesOnStartUp { get { return (checkForUpgradesOnStartUp); } set { checkForUpgradesOnStartUp = value; } }
        bool checkForUpgradesOnStartUp;

        [XmlAttribute("StandardUserViewMode")]
        public bool StandardUserViewMode { get { return (standardUserViewMode); } set { standardUserViewMode = value; } }
        bool standardUserViewMode;

        [XmlAttribute("IgnoreSuperPermissions")]
        public bool IgnoreSuperPermissions { get { return (ignoreSuperPermissions); } set { ignoreSuperPermissions = value; } }
        bool ignoreSuperPermissions;

        /// <summary>
        /// The three AllowOversize* flags are independent, so enabling save does not enable export
        /// or edit. All three default to false.
        /// </summary>
        [XmlAttribute("AllowOversizeSave")]
        public bool AllowOversizeSave { get { return (allowOversizeSave); } set { allowOversizeSave = value; } }
        bool allowOversizeSave;

        [XmlAttribute("AllowOversizeExport")]
        public bool AllowOversizeExport { get { return (allowOversizeExport); } set { allowOversizeExport = value; } }
        bool allowOversizeExport;


        [XmlAttribute("AllowOversizeEdit")]
        public bool AllowOversizeEdit { get { return (allowOversizeEdit); } set { allowOversizeEdit = value; } }
        bool allowOversizeEdit;


        [XmlAttribute("ShowChangeLogAtStartUp")]
        public bool ShowChangeLogAtStartUp { get { return (showChangeLogAtStartUp); } set { showChangeLogAtStartUp = value; } }
        bool showChangeLogAtStartUp;
        #endregion

        #region MMIDataManager
        /// <summary>
        /// Integer with a default of 30. Like the other numeric settings, it is not range-checked.
        /// </summary>
        [XmlAttribute("DispensingPlaylistStepDuration")]
        public int DispensingPlaylistStepDuration { get { return (dispensingPlaylistStepDuration); } set { dispensingPlaylistStepDuration = value; } }
        int dispensingPlaylistStepDuration;
        #endregion

        #region MMIDataTablesManager

        [XmlAttribute("ShowVisibilityDatabaseIssues")]
        public bool ShowVisibilityDatabaseIssues { get { return (showVisibilityDatabaseIssues); } set { showVisibilityDatabaseIssues = value; } }
        bool showVisibilityDatabaseIssues;


        /// <summary>
        /// An XmlAttribute can only hold a simple type, so this enum is written as its member name.
        /// Reading a name that is not a member of DatabaseElementOrder makes deserialization fail
        /// instead of falling back to None. The stored attribute is spelled PackageProducstOrder,
        /// which differs from the property name and must stay that way for existing files.
        /// </summary>
        [XmlAttribute("PackageProducstOrder")]
        public GigaTouchGlobal.DatabaseElementOrder PackageProductsOrder { get { return (packageProductsOrder); } set { packageProductsOrder = value; } }
        GigaTouchGlobal.DatabaseElementOrder packageProductsOrder;

        [XmlAttribute("PackageCategoriesOrder")]
        public GigaTouchGlobal.DatabaseElementOrder PackageCategoriesOrder { get { return (packageCategoriesOrder); } set { packageCategoriesOrder = value; } }
        GigaTouchGlobal.DatabaseElementOrder packageCategoriesOrder;

        [XmlAttribute("PackagePromotionsOrder")]
        public GigaTouchGlobal.DatabaseElementOrder PackagePromotionsOrder { get { return (packagePromotionsOrder); } set { packagePromotionsOrder = value; } }
        GigaTouchGlobal.DatabaseElementOrder packagePromotionsOrder;

        /// <summary>
        /// The stored attribute name here is DbGTProducstOrder, spelled as shown, not the property
        /// name. All five ordering settings in this region default to None.
        /// </summary>
        [XmlAttribute("DbGTProducstOrder")]
        public GigaTouchGlobal.DatabaseElementOrder DbGTProductsOrder { get { return (dbGTProductsOrder); } set { dbGTProductsOrder = value; } }
        GigaTouchGlobal.DatabaseElementOrder dbGTProductsOrder;

        [XmlAttribute("DbGTCategoriesOrder")]
        public GigaTouchGlobal.DatabaseElementOrder DbGTCategoriesOrder { get { return (dbGTCategoriesOrder); } set { dbGTCategoriesOrder = value; } }
        GigaTouchGlobal.DatabaseElementOrder dbGTCategoriesOrder;
        #endregion

        #region Supervisor

        /// <summary>
        /// Every SuperLog_ flag in this region defaults to true in the constructor, so a file with
        /// none of these attributes enables all twelve.
        /// </summary>
        [XmlAttribute("SuperLog_MMIGet")]
        public bool SuperLog_MMIGet { get { return (superLog_MMIGet); } set { superLog_MMIGet = value; } }
        bool superLog_MMIGet;

        [XmlAttribute("SuperLog_MMIImport")]
        public bool SuperLog_MMIImport { get { return (superLog_MMIImport); } set { superLog_MMIImport = value; } }
        bool superLog_MMIImport;

        [XmlAttribute("SuperLog_MMISend")]
        public bool SuperLog_MMISend { get { return (superLog_MMISend); } set { superLog_MMISend = value; } }
        bool superLog_MMISend;

        [XmlAttribute("SuperLog_MMIExport")]
        public bool SuperLog_MMIExport { get { return (superLog_MMIExport); } set { superLog_MMIExport = value; } }
        bool superLog_MMIExport;

        [XmlAttribute("SuperLog_MMIOpen")]
        public bool SuperLog_MMIOpen { get { return (superLog_MMIOpen); } set { superLog_MMIOpen = value; } }
        bool superLog_MMIOpen;

        [XmlAttribute("SuperLog_MMISave")]
        public bool SuperLog_MMISave { get { return (superLog_MMISave); } set { superLog_MMISave = value; } }
        bool superLog_MMISave;

        [XmlAttribute("SuperLog_MMISaveAs")]
        public bool SuperLog_MMISaveAs { get { return (superLog_MMISaveAs); } set { superLog_MMISaveAs = value; } }
        bool superLog_MMISaveAs;

        [XmlAttribute("SuperLog_MMIClose")]
        public bool SuperLog_MMIClose { get { return (superLog_MMIClose); } set { superLog_MMIClose = value; } }
        bool superLog_MMIClose;

        [XmlAttribute("SuperLog_PlaylistEdit")]
        public bool SuperLog_PlaylistEdit { get { return (superLog_PlaylistEdit); } set { superLog_PlaylistEdit = value; } }
        bool superLog_PlaylistEdit;

        [XmlAttribute("SuperLog_PlaylistSend")]
        public bool SuperLog_PlaylistSend { get { return (superLog_PlaylistSend); } set { superLog_PlaylistSend = value; } }
        bool superLog_PlaylistSend;

        [XmlAttribute("SuperLog_NetCommDetails")]
        public bool SuperLog_NetCommDetails { get { return (superLog_NetCommDetails); } set { superLog_NetCommDetails = value; } }
        bool superLog_NetCommDetails;

        [XmlAttribute("SuperLog_UserActionsDetails")]
        public bool SuperLog_UserActionsDetails { get { return (superLog_UserActionsDetails); } set { superLog_UserActionsDetails = value; } }
        bool superLog_UserActionsDetails;

        [XmlAttribute("WriteFunctionDictionary")]
        public bool WriteFunctionDictionary { get { return (writeFunctionDictionary); } set { writeFunctionDictionary = value; } }
        /// <summary>
        /// The initializer's true does not last. Field initializers run before the constructor
        /// body, and the body sets this field to false, so a new instance starts false. It stays
        /// true only if the constructor throws before reaching that assignment.
        /// </summary>
        bool writeFunctionDictionary = true;

        /// <summary>
        /// SkipListPreviews and ShowListPreviews are stored independently, and nothing here stops
        /// both from being true at once.
        /// </summary>
        [XmlAttribute("SkipListPreviews")]
        public bool SkipListPreviews { get { return (skipListPreviews); } set { skipListPreviews = value; } }
        bool skipListPreviews;

        [XmlAttribute("ShowListPreviews")]
        public bool ShowListPreviews { get { return (showListPreviews); } set { showListPreviews = value; } }
        bool showListPreviews;
        #endregion

        /// <summary>
        /// Read-only and marked XmlIgnore, so it is never written to the file. It is assigned only
        /// in the constructor's catch; otherwise it keeps the default value of RetCodes. Callers
        /// can check it after construction to see whether initialisation failed.
        /// </summary>
        [XmlIgnore]
        public GigaTouchGlobal.RetCodes Ret { get { return (ret); } }
        GigaTouchGlobal.RetCodes ret;

        #region Database
        /// <summary>
        /// Integer flags that default to 0. The serializer writes them as decimal text and keeps
        /// any integer read from a file unchanged.
        /// </summary>
        [XmlAttribute("SyncDatabaseFlag_Products")]
        public int SyncDatabaseFlag_Products { get { return (syncDatabaseFlag_Products); } set { syncDatabaseFlag_Products = value; } }
        int syncDatabaseFlag_Products;

        [XmlAttribute("SyncDatabaseFlag_Categories")]
        public int SyncDatabaseFlag_Categories { get { return (syncDatabaseFlag_Categories); } set { syncDatabaseFlag_Categories = value; } }
        int syncDatabaseFlag_Categories;
        #endregion

        /// <summary>
        /// Unlike the other settings, this is a child element holding a whole
        /// VisualizedDatabaseColumns object. The constructor creates a new one, so a fresh
        /// configuration starts with it not null. When a file contains the element, the serializer
        /// replaces it with the object read from the file; when the property is null, no element is
        /// written.
        /// </summary>
        [XmlElement("VisualizedDatabaseColumns")]
        public VisualizedDatabaseColumns VisualizedColumns { get { return(visualizedColumns); } set { visualizedColumns = value; } }
        VisualizedDatabaseColumns visualizedColumns;
        /// <summary>
        /// Sets every default inside one try block. If any step throws, for instance while reading
        /// GigaTouchGlobal.DefaultValue_Version or PathManager.RepositoryPath, the remaining
        /// assignments are skipped. Those fields keep their type defaults (null, 0, false, or true
        /// for writeFunctionDictionary), the exception is passed to GigaTouchGlobal.WriteException,
        /// its result is kept in ret, and the object is still returned.
        /// </summary>
        internal UserConfigurationXml()
        {
            try
            {
                // Default version for a new configuration; a file's FileVersion attribute later
                // replaces it through the string setter.
                userConfigurationFileVersion = GigaTouchGlobal.DefaultValue_Version;
                csvSeparator = ";";

                neverShowNewRepositoryModeMessage = false;

                //MMIManager
                lastMMIExportDestinationPath = "";
                lastMMIImportSourcePath = "";
                // The static PathManager.RepositoryPath is read here. If reading it throws, every
                // field assigned after this line keeps its type default.
                lastMMIImportDestinationPath = GigaTouch.GTGlobal.PathManager.RepositoryPath;
                lastMsgExportDestinationPath = "";
                lastMsgImportSourcePath = "";
                lastSelectionPictureImportPath = "";
                lastPictureImportPath = "";
                lastAnimationImportPath = "";
                lastFindMMIBasePath = "";
                // The doubled backslashes are C# string escapes, so the stored text is C:\Temp and
                // C:\, each with a single backslash.
                lastExplorerPanelPath = "C:\\Temp";
                lastPlaylistFile = "C:\\";
                languageId = 0;
                saveLanguageAsDefault = false;
                saveStateMachineAsDefault = false;
                keepDatabaseModulesTogheterOnNetwork = true;

                //MessagesManager
                lastStringPreparationDestinationPath = "";

                // MenuGenerationManager

                lastMenuPreparationProjectPath = "";
                lastMenuPreparationMMIPath = "";
                lastMenuPreparationStringsPath = "";
                lastMenuPreparationDestination = "";

                // FlowchartGenerationManager

                lastFlowchartPreparationDestination = "";

                // MessagesXmlGenerationManager

                lastMessagesXmlPreparationDestination = "";
                lastMessagesStringFilesDestination = "";

                // MenuOperationManager

                lastMenuOperationProjectIndex = 0;
                lastMenuOperationMenuIndex = 0;
                lastMenuOperationMMIIndex = 0;
                lastMenuOperationLanguageIndex = 0;

                // DatabaseManager
                lastDatabaseBackupFolder = "c:\\";

                // RepositoryManager
                lastRepositoryBackupFolder = "c:\\";

                // Default string table file names. They are assigned in a different order from the
                // property declarations, but each of the 22 fields is set exactly once.
                selections_StringTableName = "Table096.txt";
                waters_StringTableName = "Table097.txt";
                powders_StringTableName = "Table098.txt";
                preselections_StringTableName = "Table099.txt";
                powderDescriptions_StringTableName = "Table091.txt";
                brands_StringTableName = "Table092.txt";
                brandDescriptions_StringTableName = "Table093.txt";
                advertiseTitles_StringTableName = "Table094.txt";
                advertiseBodies_StringTableName = "Table095.txt";
                nations_StringTableName = "Table088.txt";
                machineTypes_StringTableName = "Table089.txt";
                physicalLayouts_StringTableName = "Table090.txt";
                menu_StringTableName = "Table000.txt";
                shownTechMenu_StringTableName = "Table087.txt";
                errorMessages_StringTableName = "Table086.txt";
                selectionDescriptions_StringTableName = "Table085.txt";
                menuDescription_StringTableName = "Table084.txt";
                shownFillerMenu_StringTableName = "Table083.txt";
                shownCleanMenu_StringTableName = "Table082.txt";
                shownTouchMenu_StringTableName = "Table081.txt";
                shownUsbMenu_StringTableName = "Table080.txt";
                preselections0xA0_StringTableName = "Table079.txt";

                loadThumbsWhileOpening = false;
                checkFileSizesAndRetryTransfres = true;
                simulateRssFeed = true;
                simulateDateTime = true;
                applyToAllButtonsOfKeyboard = false;
                // With auto-close on and a timeout of 10, a new configuration has automatic
                // closing enabled from the start.
                autoCloseTransferIfOk = true;
                autoCloseTransferTimeout = 10;
                checkForUpgradesOnStartUp = true;
                standardUserViewMode = false;
                ignoreSuperPermissions = false;
                allowOversizeSave = false;
                allowOversizeExport = false;
                allowOversizeEdit = false;
                showChangeLogAtStartUp = true;

                dispensingPlaylistStepDuration = 30;
                showVisibilityDatabaseIssues = false;
                // All five ordering settings start at None.
                packageProductsOrder = GigaTouchGlobal.DatabaseElementOrder.None;
                packageCategoriesOrder = GigaTouchGlobal.DatabaseElementOrder.None;
                packagePromotionsOrder = GigaTouchGlobal.DatabaseElementOrder.None;
                dbGTProductsOrder = GigaTouchGlobal.DatabaseElementOrder.None;
                dbGTCategoriesOrder = GigaTouchGlobal.DatabaseElementOrder.None;

                superLog_MMIGet = true;
                superLog_MMIImport = true;
                superLog_MMISend = true;
                superLog_MMIExport = true;
                superLog_MMIOpen = true;
                superLog_MMISave = true;
                superLog_MMISaveAs = true;
                superLog_MMIClose = true;
                superLog_PlaylistEdit = true;
                superLog_PlaylistSend = true;
                superLog_NetCommDetails = true;
                superLog_UserActionsDetails = true;

                // This assignment overrides the field initializer's true and makes false the
                // effective default.
                writeFunctionDictionary = false;
                skipListPreviews = false;
                showListPreviews = false;

                syncDatabaseFlag_Products = 0;
                syncDatabaseFlag_Categories = 0;

                // Created last, so it stays null if any earlier assignment throws, and code
                // reading VisualizedColumns after a failed construction sees null.
                visualizedColumns = new VisualizedDatabaseColumns();
            }
            catch (Exception ex)
            {
                // The return code from WriteException becomes Ret. The exception is not rethrown
                // here, so the caller receives a partly initialised object instead of an error.
                ret = GigaTouchGlobal.WriteException(ex);
            }
        }
    }
}
