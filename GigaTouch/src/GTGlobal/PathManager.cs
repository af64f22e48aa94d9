/*
 * Builds the file and folder paths the program uses, both as relative Windows-style paths under
 * the application folder and as absolute Linux paths on the target device. Constants hold the
 * folder and file names, and static properties join them, each deeper property reading a shallower
 * one: Main feeds App, App feeds Settings, and Settings feeds Include. A few properties compute
 * their value once, store it in a static field and treat an empty string as not yet computed. The
 * conversion methods map module subtypes or path strings between the Windows and Linux layouts,
 * and return an empty string when no mapping applies.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using GigaTouch.Package;

using VallaNexEnums;

namespace GigaTouch.GTGlobal
{
    /// <summary>
    /// Has only static members, so the cached path fields are shared by every caller in the
    /// process.
    /// </summary>
    public class PathManager
    {
        // The program builds its paths with backslashes (Mono maps them with MONO_IOMAP=all)
        public const char DIRECTORY_SEPARATOR_CHAR = '\\';
        public const string DIRECTORY_SEPARATOR_STRING = "\\";

        //Path folders
        public const string DefaultFolder_Modules = "Modules";
        /// <summary>
        /// Main and Application use the same folder name, so App and Program, which join them, both
        /// resolve to application\application.
        /// </summary>
        public const string DefaultFolder_Main = "application";
        public const string DefaultFolder_Program = "program";
        public const string DefaultFolder_Application = "application";
        public const string DefaultFolder_Pictures = "Pictures";
        public const string DefaultFolder_Animations = "Animations";
        public const string DefaultFolder_SelectionPictures = "SelectionPictures";
        public const string DefaultFolder_Settings = "Settings";
        public const string DefaultFolder_Products = "Products";
        public const string DefaultFolder_Categories = "Categories";
        public const string DefaultFolder_Promotions = "Promotions";
        public const string DefaultFolder_Planograms = "Planograms";
        public const string DefaultFolder_SimpleFonts = "fonts";
        public const string DefaultFolder_Libraries = "Libraries";
        public const string DefaultPath_TsRoot = "TsRoot";
        public const string DefaultFodler_Mnt = "Mnt";
        public const string DefaultFolder_Include = "Include";
        public const string DefaultFolder_SD1 = "SD1";
        public const string DefaultFolder_SD2 = "SD2";
        public const string DefaultFolder_Playlists = "Playlists";
        /// <summary>
        /// Linux counterparts of Main and Application, from which Main_Linux builds /app and
        /// App_Linux builds /app/app.
        /// </summary>
        public const string DefaultFolder_Main_Linux = "app";
        public const string DefaultFolder_Application_Linux = "app";
        public const string DefaultFodler_Module = "Module";

        /// <summary>
        /// Absolute Linux path that GetLinuxDestination uses as is, without going through
        /// App_Linux; it holds the same value as DefaultPath_MMIStructureLinux.
        /// </summary>
        public const string DefaultPath_SettingsLinux = "/app/app/Settings";
        /// <summary>
        /// Relative part joined under Main by Fonts, and under Main_Linux with backslashes turned
        /// into slashes for the FontsArchive destination on Linux.
        /// </summary>
        public const string DefaultPath_Fonts = @"Trolltech\Qt-target-version\lib\fonts";
        /// <summary>
        /// Has no leading slash; SD_Linux adds it, giving /mnt/mmcblk0p1.
        /// </summary>
        public const string DefaultPath_SDRoot = "mnt/mmcblk0p1";

        public const string DefaultPath_MMIStructureLinux = "/app/app/Settings";
        public const string DefaultPath_GifAnimationSandbox = "GifAnimationSandbox";      //Temporary store Sandbox
        public const string DefaultPath_MMIPreparation = "MMIPreparation";                //Temporary store Sandbox
        public const string DefaultPath_Localization = "Localization";                    //Temporary store Languages file from mvmpacker, to localize it properly
        public const string DefaultPath_Schemas = "XsdSchemas";                           //Schemas path to be applied for xml validation
        public const string DefaultPath_Infragistics = "Infragistics";                      //Infragistics files path
        public const string DefaultPath_MMI = "MMI";                                      //MMI files path

        //Database backup paths and filename
        public const string DefaultFile_BaseGTDbBackup = "GTBase_DbBackup.gtd";                //Database backup filename
        public const string DefaultPath_GTDbBaseBackup = "GTDbBaseBackup";                     //Database backup folder

        //Playlist folders
        public const string DefaultFolder_PlaylistStandby = "Playlist1";
        public const string DefaultFolder_PlaylistDisabled = "Playlist2";
        public const string DefaultFolder_PlaylistRotation = "Playlist3";
        public const string DefaultFolder_PlaylistDirect = "List4";

        //Content folders
        public const string DefaultFolder_ProductInfoPictures = "ProductInfoPictures";
        public const string DefaultFolder_ProductSelectionPictures = "ProductSelectionPictures";
        public const string DefaultFolder_CategoryPictures = "CategoryPictures";
        public const string DefaultFolder_PromotionPictures = "PromotionPictures";

        public const string DefaultFolder_LanguagePictures = "LanguagePictures";
        public const string DefaultFolder_SafeBox = "SafeBox";
        public const string DefaultFolder_AutoImportedMMIs = "Auto-Imported MMIs from previous versions";
        public const string DefaultFolder_Hourglass = @"HourglassPictures";                     //Hourglass Picture

        // Filenames
        //XML - Bin Structure
        public const string DefaultFile_BinStructure = "BinStructure.xml";
        public const string DefaultFile_BinStructureEncrypted = "BinStruct.xml";

        // pacakge XML structures
        public const string DefaultFile_PackageStructure = "BinStructure.xml";
        public const string DefaultFile_PackageStructureEncrypted = "BinStruct.xml";

        //XML - MMI Structure
        public const string DefaultFile_MMIStructure = "MMIStructure.xml";

        //XML - Database Structure
        public const string DefaultFile_DatabaseStructure = "DatabaseStructure.xml";

        //XML - Languages Structure
        public const string DefaultFile_LanguagesStructure = "LanguagesStructure.xml";

        /// <summary>
        /// Private names, reachable only through the properties that join them to UserPath,
        /// RepositoryPath or LocalPath.
        /// </summary>
        private const string DefaultXml_MMIs = "MMIs.xml";
        private const string DefaultXml_RepositoryMap = "RepositoryMap.xml";
        private const string DefaultXml_RepositoryMap_2 = "RepositoryMap2.xml";
        private const string DefaultXml_PlaylistDisplayLayoutFile = "PlaylistDisplayLayoutFile.xml";

        public const string DefaultFile_ProgramOld0412 = "horeca";          //Old applcation 04.12 filename (index 12 - december)
        public const string DefaultFile_Program = "application";
        public const string DefaultFile_ProgramStart = "StartApplication";  //Watchdog - Application launcher startup filename
        public const string DefaultFile_ExternalButtons = "ExternalButtons";
        public const string DefaultFile_Splash = "Splash";
        public const string DefaultFile_SplashApplication = "SplashApplication";
        public const string DefaultFile_StateMachineMergeScript = "CreateStateMachineXml.sh";
        public const string DefaultFile_VideoPlayer = "VideoPlayer";
        public const string DefaultFile_SettingsMMI = "SettingsMMI";
        public const string DefaultFile_CheckUSBUpdate = "CheckUSBUpdate";
        public const string DefaultFile_DispensingDirect_Video = "0.mp4";
        public const string DefaultFile_DispensingDirect_Picture = "0.png";

        public const string DefaultXml_MessagesVM = "MessagesVM.xml";
        public const string DefaultXsd_MessagesVM = "MessagesVM.xsd";

        public const string DefaultXml_MessagesTS = "MessagesTS.xml";
        public const string DefaultXsd_MessagesTS = "MessagesTS.xsd";

        public const string DefaultXml_Global = "Global.xml";
        public const string DefaultXsd_Global = "Global.xsd";

        /// <summary>
        /// Patterns in which each ? stands for one character, so StateMachine00.xml and
        /// Planogram00.xml below both fit them.
        /// </summary>
        public const string DefaultXml_StateMachineFilter = "StateMachine??.xml";
        public const string DefaultXml_PlanogramFilter = "Planogram??.xml";

        public const string DefaultXml_StateMachine = "StateMachine.xml";
        public const string DefaultXml_StateMachine00 = "StateMachine00.xml";
        public const string DefaultXml_StateMachineTemplate = "StateMachineTemplate.xml";
        public const string DefaultXsd_StateMachine = "StateMachine.xsd";

        public const string DefaultXml_Selections = "Selections.xml";
        public const string DefaultXsd_Selections = "Selections.xsd";

        public const string DefaultXml_KeySelectionList = "KeySelectionList.xml";
        public const string DefaultXsd_KeySelectionList = "KeySelectionList.xsd";

        public const string DefaultXml_Playlists = "Playlists.xml";
        public const string DefaultXsd_Playlists = "Playlists.xsd";

        public const string DefaultXml_Languages = "Languages.xml";
        public const string DefaultXsd_Languages = "Languages.xsd";

        public const string DefaultXml_EMailAddressBook = "EMailAddressBook.xml";
        public const string DefaultXsd_EMailAddressBook = "EMailAddressBook.xsd";

        public const string DefaultXml_SMTPSettings = "SMTPSettings.xml";
        public const string DefaultXsd_SMTPSettings = "SMTPSettings.xsd";

        //Language Data
        public const string DefaultXml_LangPictures = "PicturesLang.xml";
        public const string DefaultXsd_LangPictures = "PicturesLang.xsd";
        public const string DefaultXml_LangMessages = "MessagesLang.xml";
        public const string DefaultXsd_LangMessages = "MessagesLang.xsd";

        //Product Data
        public const string DefaultXml_Products = "Products.xml";
        public const string DefaultXsd_Products = "Products.xsd";
        public const string DefaultXml_ProdPictures = "PicturesProd.xml";
        public const string DefaultXsd_ProdPictures = "PicturesProd.xsd";
        public const string DefaultXml_ProdMessages = "MessagesProd.xml";
        public const string DefaultXsd_ProdMessages = "MessagesProd.xsd";
        public const string DefaultXml_ProdPrices = "PricesProd.xml";
        public const string DefaultXsd_ProdPrices = "PricesProd.xsd";
        public const string DefaultXml_ProdPriceLines = "PriceLinesProd.xml";
        public const string DefaultXsd_ProdPriceLines = "PriceLinesProd.xsd";

        //Category Data
        public const string DefaultXml_Categories = "Categories.xml";
        public const string DefaultXsd_Categories = "Categories.xsd";
        public const string DefaultXml_CatPictures = "PicturesCat.xml";
        public const string DefaultXsd_CatPictures = "PicturesCat.xsd";
        public const string DefaultXml_CatMessages = "MessagesCat.xml";
        public const string DefaultXsd_CatMessages = "MessagesCat.xsd";

        //Promotion Data
        public const string DefaultXml_Promotions = "Promotions.xml";
        public const string DefaultXsd_Promotions = "Promotions.xsd";
        public const string DefaultXml_PromPictures = "PicturesProm.xml";
        public const string DefaultXsd_PromPictures = "PicturesProm.xsd";
        public const string DefaultXml_PromMessages = "MessagesProm.xml";
        public const string DefaultXsd_PromMessages = "MessagesProm.xsd";
        public const string DefaultXml_PromPrices = "PricesProm.xml";
        public const string DefaultXsd_PromPrices = "PricesProm.xsd";
        public const string DefaultXml_PromPriceLines = "PriceLinesProm.xml";
        public const string DefaultXsd_PromPriceLines = "PriceLinesProm.xsd";

        //TimeBand Data
        public const string DefaultXml_TimeBands = "TimeBands.xml";
        public const string DefaultXsd_TimeBands = "TimeBands.xsd";

        //Planogram Data
        public const string DefaultXml_Planogram = "Planogram00.xml";
        public const string DefaultXsd_Planogram = "Planogram.xsd";

        //Encrypted files
        private const string DefaultXml_DatabaseGTEncrypted = "DatabaseGT.gt";

        private const string DefaultPath_ResourceFiles = "GTResources";         // Temporary storage path for files extracted from .mvm files
        private const string DefaultPath_TemporaryGifFiles = @"TemporaryGifFiles";  //Temporary storage path for Gif animations being previewed in MMI Packager

        private const string DefaultPath_Repository = @"GTRepository";          // GTRepository Path
        private const string DefaultPath_DatabaseGT = @"GTDatabase";            // Dtabase Path

        public const string DefaultXml_DatabaseGTSchema = "DatabaseGT";         // Database Schema used for Product, Promotion, Category Data
        public const string DefaultXml_TemporaryDatabaseGT = "tmpDatabaseGT.xml";// Temporary Product, Promotion, Category Data

        /// <summary>
        /// Caches for the lazily built properties below. An empty string means not computed yet;
        /// once set, a value is kept for the life of the process, so later changes to the paths it
        /// was built from are not picked up.
        /// </summary>
        private static string resourceFilesPath = "";
        private static string temporaryGifFiles = "";
        private static string repository = "";
        private static string databaseGTPath = "";
        private static string tempDatabaseGTFullName = "";

        #region From SystemConfig - Paths

        /// <summary>
        /// Returns the bare folder name, not a path under Main.
        /// </summary>
        public static string Modules
        {
            get { return DefaultFolder_Modules; }
        }

        public static string Main
        {
            get { return DefaultFolder_Main; }
        }

        /// <summary>
        /// Absolute path /app.
        /// </summary>
        public static string Main_Linux
        {
            get { return "/" + DefaultFolder_Main_Linux; }
        }

        /// <summary>
        /// Gives the same string as App, application\application, which is relative and has no
        /// drive.
        /// </summary>
        public static string Program
        {
            get { return Main + "\\" + DefaultFolder_Application; }
        }

        /// <summary>
        /// Base of most of the Windows-side properties below, so everything joined under it starts
        /// with application\application.
        /// </summary>
        public static string App
        {
            get { return Main + "\\" + DefaultFolder_Application; }
        }

        /// <summary>
        /// Joins /app with app, giving /app/app.
        /// </summary>
        public static string App_Linux
        {
            get { return Main_Linux + "/" + DefaultFolder_Application_Linux; }
        }

        /// <summary>
        /// Gives application\Libraries, built under Main rather than App.
        /// </summary>
        public static string Libraries
        {
            get { return Main + "\\" + DefaultFolder_Libraries; }
        }

        /// <summary>
        /// The root folder itself; GetLinuxDestination returns it for QtOSLibraries without
        /// appending a trailing slash.
        /// </summary>
        public static string Libraries_Linux
        {
            get { return "/"; }
        }

        /// <summary>
        /// Gives /mnt/mmcblk0p1; GetWindowsDestination(string) looks for this prefix to recognise
        /// destinations on the SD card.
        /// </summary>
        public static string SD_Linux
        {
            get { return "/" + DefaultPath_SDRoot; }
        }

        /// <summary>
        /// Gives application\application\Pictures.
        /// </summary>
        public static string Pictures
        {
            get { return App + "\\" + DefaultFolder_Pictures; }
        }

        /// <summary>
        /// Gives /app/app/Pictures.
        /// </summary>
        public static string Pictures_Linux
        {
            get { return App_Linux + "/" + DefaultFolder_Pictures; }
        }

        /// <summary>
        /// Gives application\application\SelectionPictures; this class has no Linux property for
        /// it, so GetLinuxDestination builds the Linux form inline.
        /// </summary>
        public static string SelectionPictures
        {
            get { return App + "\\" + DefaultFolder_SelectionPictures; }
        }

        public static string Animations
        {
            get { return App + "\\" + DefaultFolder_Animations; }
        }

        public static string Animations_Linux
        {
            get { return App_Linux + "/" + DefaultFolder_Animations; }
        }

        /// <summary>
        /// Gives application\application\Settings; GetWindowsDestination sends structures,
        /// messages, languages and settings subtypes here.
        /// </summary>
        public static string Settings
        {
            get { return App + "\\" + DefaultFolder_Settings; }
        }

        /// <summary>
        /// Gives application\Trolltech\Qt-target-version\lib\fonts, built under Main rather than
        /// App.
        /// </summary>
        public static string Fonts
        {
            get { return Main + "\\" + DefaultPath_Fonts; }
        }

        /// <summary>
        /// Gives application\fonts; GetWindowsDestination uses it for both the FontsArchive and
        /// FontsModule subtypes.
        /// </summary>
        public static string SimpleFonts
        {
            get { return Main + "\\" + DefaultFolder_SimpleFonts; }
        }

        /// <summary>
        /// Gives application\application\TsRoot; TsRootMnt adds the Mnt folder beneath it.
        /// </summary>
        public static string TsRoot
        {
            get { return App + "\\" + DefaultPath_TsRoot; }
        }

        public static string TsRootMnt
        {
            get { return TsRoot + "\\" + DefaultFodler_Mnt; }
        }

        /// <summary>
        /// Sits one level deeper than most folders: application\application\Settings\Include.
        /// </summary>
        public static string Include
        {
            get { return Settings + "\\" + DefaultFolder_Include; }
        }

        /// <summary>
        /// The SD suffix is appended to the folder name with no separator, giving
        /// application\application\PicturesSD1, which is a sibling of Pictures rather than a
        /// subfolder of it.
        /// </summary>
        public static string PicturesSD1
        {
            get { return App + "\\" + DefaultFolder_Pictures + DefaultFolder_SD1; }
        }

        public static string SelectionPicturesSD1
        {
            get { return App + "\\" + DefaultFolder_SelectionPictures + DefaultFolder_SD1; }
        }

        public static string AnimationsSD1
        {
            get { return App + "\\" + DefaultFolder_Animations + DefaultFolder_SD1; }
        }

        /// <summary>
        /// Gives application\application\PicturesSD2, built the same way as the SD1 forms.
        /// </summary>
        public static string PicturesSD2
        {
            get { return App + "\\" + DefaultFolder_Pictures + DefaultFolder_SD2; }
        }

        public static string SelectionPicturesSD2
        {
            get { return App + "\\" + DefaultFolder_SelectionPictures + DefaultFolder_SD2; }
        }

        public static string AnimationsSD2
        {
            get { return App + "\\" + DefaultFolder_Animations + DefaultFolder_SD2; }
        }

        /// <summary>
        /// Gives application\application\Playlists; GetWindowsDestination sends every playlist
        /// archive except definitions here.
        /// </summary>
        public static string Playlist
        {
            get { return App + "\\" + DefaultFolder_Playlists; }
        }

        /// <summary>
        /// The numbered playlist folders sit directly under App, not under Playlist.
        /// </summary>
        public static string PlaylistStandby
        {
            get { return App + "\\" + DefaultFolder_PlaylistStandby; }
        }

        public static string PlaylistDisabled
        {
            get { return App + "\\" + DefaultFolder_PlaylistDisabled; }
        }

        public static string PlaylistRotation
        {
            get { return App + "\\" + DefaultFolder_PlaylistRotation; }
        }

        public static string PlaylistDirect
        {
            get { return App + "\\" + DefaultFolder_PlaylistDirect; }
        }

        /// <summary>
        /// Gives application\application\Products; the product picture properties below nest under
        /// it.
        /// </summary>
        public static string Products
        {
            get { return App + "\\" + DefaultFolder_Products; }
        }

        public static string Categories
        {
            get { return App + "\\" + DefaultFolder_Categories; }
        }

        public static string Promotions
        {
            get { return App + "\\" + DefaultFolder_Promotions; }
        }

        public static string Planograms
        {
            get { return App + "\\" + DefaultFolder_Planograms; }
        }

        /// <summary>
        /// Gives application\application\Products\ProductInfoPictures.
        /// </summary>
        public static string ProductInfoPictures
        {
            get { return Products + "\\" + DefaultFolder_ProductInfoPictures; }
        }

        public static string ProductSelectionPictures
        {
            get { return Products + "\\" + DefaultFolder_ProductSelectionPictures; }
        }

        public static string CategoryPictures
        {
            get { return Categories + "\\" + DefaultFolder_CategoryPictures; }
        }

        public static string PromotionPictures
        {
            get { return Promotions + "\\" + DefaultFolder_PromotionPictures; }
        }

        /// <summary>
        /// Reads DatabaseGTPath, so the first read also fills that cache.
        /// </summary>
        public static string DatabaseGTEncryptedFullName
        {
            get { return DatabaseGTPath + "\\" + DefaultXml_DatabaseGTEncrypted; }
        }

        /// <summary>
        /// Built from UserPath on every read, so it lies in the roaming application data folder of
        /// the current user.
        /// </summary>
        public static string MMIsFullName
        {
            get { return UserPath + "\\" + DefaultXml_MMIs; }
        }

        /// <summary>
        /// Reads RepositoryPath, so the first read also fills the repository cache.
        /// </summary>
        public static string RepositoryMapFullName
        {
            get { return RepositoryPath + "\\" + DefaultXml_RepositoryMap; }
        }

        public static string RepositoryMapFullName_2
        {
            get { return RepositoryPath + "\\" + DefaultXml_RepositoryMap_2; }
        }

        /// <summary>
        /// Returns a bare folder name with no parent path.
        /// </summary>
        public static string AutoImportedMMIsFolder
        {
            get { return DefaultFolder_AutoImportedMMIs; }
        }

        /// <summary>
        /// Built on the first read from TemporaryFilesManager.TempFileNameWithPath plus
        /// GTResources, then returned from the cache; TemporaryDatabaseGTPath nests under it.
        /// </summary>
        public static string ResourceFilesPath
        {
            get
            {
                if (resourceFilesPath == "")
                {
                    resourceFilesPath = TemporaryFilesManager.TempFileNameWithPath + "\\" + DefaultPath_ResourceFiles;
                }

                return resourceFilesPath;
            }
        }

        /// <summary>
        /// Follows the same lazy pattern as ResourceFilesPath, under the same temporary base.
        /// </summary>
        public static string TemporaryGifFiles
        {
            get
            {
                if (temporaryGifFiles == "")
                {
                    temporaryGifFiles = TemporaryFilesManager.TempFileNameWithPath + "\\" + DefaultPath_TemporaryGifFiles;
                }

                return temporaryGifFiles;
            }
        }

        /// <summary>
        /// Caches CommonPath\GTRepository; CommonPath is evaluated only on the first read.
        /// </summary>
        public static string RepositoryPath
        {
            get
            {
                if (repository == "")
                {
                    repository = CommonPath + "\\" + DefaultPath_Repository;
                }

                return repository;
            }
        }

        /// <summary>
        /// Caches CommonPath\GTDatabase, built the same way as RepositoryPath.
        /// </summary>
        public static string DatabaseGTPath
        {
            get
            {
                if (databaseGTPath == "")
                {
                    databaseGTPath = CommonPath + "\\" + DefaultPath_DatabaseGT;
                }

                return databaseGTPath;
            }
        }

        /// <summary>
        /// Nests the database folder name under ResourceFilesPath, so the first read also fills
        /// that cache. The value is a folder, even though it is stored in tempDatabaseGTFullName.
        /// </summary>
        public static string TemporaryDatabaseGTPath
        {
            get
            {
                if (tempDatabaseGTFullName == "")
                {
                    tempDatabaseGTFullName = ResourceFilesPath + "\\" + DefaultPath_DatabaseGT;
                }

                return tempDatabaseGTFullName;
            }
        }

        /// <summary>
        /// Not cached: joins the cached folder with tmpDatabaseGT.xml on every read.
        /// </summary>
        public static string TemporaryDatabaseGTFullName
        {
            get { return TemporaryDatabaseGTPath + "\\" + DefaultXml_TemporaryDatabaseGT; }
        }

        /// <summary>
        /// Joins the roaming application data folder of the current user with the manifest module
        /// name of the assembly that contains this class, passed through
        /// SystemUtil.GetFileName_noExt. That assembly need not be the executable that was started.
        /// </summary>
        public static string UserPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + SystemUtil.GetFileName_noExt(Assembly.GetExecutingAssembly().ManifestModule.Name); }
        }

        /// <summary>
        /// Same folder name as UserPath, but under the machine-wide application data folder shared
        /// by all users. Outside Windows that folder (Mono: /usr/share) is not writable by users,
        /// so the user's local data folder takes its place.
        /// </summary>
        public static string CommonPath
        {
            get { return Environment.GetFolderPath(Environment.OSVersion.Platform == PlatformID.Win32NT ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData) + "\\" + SystemUtil.GetFileName_noExt(Assembly.GetExecutingAssembly().ManifestModule.Name); }
        }

        /// <summary>
        /// Uses the same folder name as UserPath, under the local non-roaming application data
        /// folder. CommonPath uses the same base outside Win32NT, so on those platforms the two
        /// paths are equal.
        /// </summary>
        public static string LocalPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + SystemUtil.GetFileName_noExt(Assembly.GetExecutingAssembly().ManifestModule.Name); }
        }

        /// <summary>
        /// Folder of the started executable as reported by Windows Forms, passed through
        /// SystemUtil.GetFolderPath.
        /// </summary>
        public static string ExecutionPath
        {
            get { return SystemUtil.GetFolderPath(System.Windows.Forms.Application.ExecutablePath); }
        }

        /// <summary>
        /// TrimEnd drops any trailing backslashes from LocalPath, so the join never produces a
        /// doubled separator.
        /// </summary>
        public static string PlaylistDisplayLayoutFile
        {
            get { return LocalPath.TrimEnd('\\') + "\\" + DefaultXml_PlaylistDisplayLayoutFile; }
        }

        #endregion

        /// <summary>
        /// Splits on slashes, maps each segment through LinuxToWindowsFolder and joins the results
        /// with backslashes. A separator is added only once result is non-empty, so a leading
        /// slash, whose empty first segment maps to an empty string, is dropped. Example: /x/y/
        /// splits into empty, x, y and empty; the loop builds an empty string, then x, x\y and
        /// x\y\, and the final trim yields x\y. Null or empty input returns an empty string.
        /// </summary>
        public static string LinuxToWindowsPath(string pLinuxPath)
        {
            string result = "";
            string[] pathArray = null;

            if (pLinuxPath != null && pLinuxPath != "")
            {
                pathArray = pLinuxPath.Split('/');
                if (pathArray != null)
                {
                    for (int i = 0; i < pathArray.Length; i++)
                    {
                        if (result != "")
                        {
                            result += '\\';
                        }
                        result += LinuxToWindowsFolder(pathArray[i]);
                    }
                }
            }

            // TrimEnd removes every trailing backslash, not only one, so trailing slashes in the
            // input leave no separator at the end.
            if(result.EndsWith("\\"))
            {
                result = result.TrimEnd('\\');
            }

            return result;
        }

        /// <summary>
        /// Trims backslashes from both ends before the switch, so \x\ is matched as x. The three
        /// MMILinuxFolders constants all map to the Windows application folder name, any other
        /// segment passes through unchanged, and null or empty input gives an empty string.
        /// </summary>
        public static string LinuxToWindowsFolder(string pLinuxFolder)
        {
            string result = "";

            if (pLinuxFolder != null && pLinuxFolder != "")
            {
                pLinuxFolder = pLinuxFolder.TrimStart('\\');
                pLinuxFolder = pLinuxFolder.TrimEnd('\\');

                switch (pLinuxFolder)
                {
                    case VallaNexEnums.MMILinuxFolders.app:
                        result = DefaultFolder_Application;
                        break;
                    case VallaNexEnums.MMILinuxFolders.mnt:
                        result = DefaultFolder_Application;
                        break;
                    case VallaNexEnums.MMILinuxFolders.mmcblk0p1:
                        result = DefaultFolder_Application;
                        break;
                    default:
                        result = pLinuxFolder;
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Removes the repository prefix plus one more character, the separator that follows it.
        /// Example: R\sub\f.xml with repository R gives sub\f.xml. A path outside the repository
        /// yields an empty string, and a path equal to the repository throws
        /// ArgumentOutOfRangeException, because the start index is then one past the length.
        /// </summary>
        public static string RemoveRepositoryPath(string pTestedPath, string pRepositoryPath)
        {
            string result = "";

            if (IsRepositoryPath(pTestedPath, pRepositoryPath))
            {
                result = (pTestedPath).Substring(pRepositoryPath.Length + 1);
            }

            return result;
        }

        /// <summary>
        /// Uses the String.StartsWith(string) overload, which compares by the current culture and
        /// is case-sensitive, so the case of both paths must match.
        /// </summary>
        public static bool IsRepositoryPath(string pTestedPath, string pRepositoryPath)
        {
            return (pTestedPath.StartsWith(pRepositoryPath));
        }

        /// <summary>
        /// Pads the index to at least two digits: 3 gives Module_03, 12 gives Module_12 and 123
        /// gives Module_123.
        /// </summary>
        public static string GetModuleName(int pModuleIndex)
        {
            return DefaultFodler_Module + "_" + (pModuleIndex.ToString("00"));
        }

        /// <summary>
        /// Maps a module subtype to the absolute folder on the Linux device that receives it; the
        /// result ends in a slash, except for QtOSLibraries. For the archive subtypes, the
        /// upper-cased free-text description decides between the SD card and the application
        /// folder. Subtypes without a case give an empty string, and a null description throws for
        /// the subtypes that read it.
        /// </summary>
        public static string GetLinuxDestination(VallaNexEnums.MMIModuleSubtype pSubType, string pDescription)
        {
            string result = "";

            switch (pSubType)
            {
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                    // The SD1 and SD2 constants are already upper case, so comparing them with the
                    // upper-cased description ignores case. A description that contains SD but
                    // none of SD1, SD 1, SD2 or SD 2 leaves result empty.
                    if (pDescription.ToUpper().Contains("SD"))
                    {
                        if (pDescription.ToUpper().Contains(DefaultFolder_SD1) || pDescription.ToUpper().Contains("SD 1"))
                        {
                            // Example: the description Animations sd 1 upper-cases to ANIMATIONS
                            // SD 1, which matches SD 1 and gives /mnt/mmcblk0p1/AnimationsSD1/.
                            result = SD_Linux + "/" + "Animations" + DefaultFolder_SD1 + "/";
                        }
                        else if (pDescription.ToUpper().Contains(DefaultFolder_SD2) || pDescription.ToUpper().Contains("SD 2"))
                        {
                            result = SD_Linux + "/" + "Animations" + DefaultFolder_SD2 + "/";
                        }
                    }
                    else
                    {
                        // Non-SD animations go to /app/app/Animations/.
                        result = Animations_Linux + "/";
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                    if (pDescription.ToUpper().Contains("SD"))
                    {
                        if (pDescription.ToUpper().Contains(DefaultFolder_SD1) || pDescription.ToUpper().Contains("SD 1"))
                        {
                            result = SD_Linux + "/" + "Pictures" + DefaultFolder_SD1 + "/";
                        }
                        else if (pDescription.ToUpper().Contains(DefaultFolder_SD2) || pDescription.ToUpper().Contains("SD 2"))
                        {
                            result = SD_Linux + "/" + "Pictures" + DefaultFolder_SD2 + "/";
                        }
                    }
                    else
                    {
                        // Non-SD pictures go to /app/app/Pictures/.
                        result = Pictures_Linux + "/";
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                    if (pDescription.ToUpper().Contains("SD"))
                    {
                        if (pDescription.ToUpper().Contains(DefaultFolder_SD1) || pDescription.ToUpper().Contains("SD 1"))
                        {
                            result = SD_Linux + "/" + "SelectionPictures" + DefaultFolder_SD1 + "/";
                        }
                        else if (pDescription.ToUpper().Contains(DefaultFolder_SD2) || pDescription.ToUpper().Contains("SD 2"))
                        {
                            result = SD_Linux + "/" + "SelectionPictures" + DefaultFolder_SD2 + "/";
                        }
                    }
                    else
                    {
                        // Built inline from App_Linux as /app/app/SelectionPictures/.
                        result = App_Linux + "/" + DefaultFolder_SelectionPictures + "/";
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                    // The checks run in order, so a description holding both DEFINITIONS and LIST
                    // goes to the settings folder.
                    if (pDescription.ToUpper().Contains("DEFINITIONS"))
                    {
                        result = DefaultPath_SettingsLinux + "/";
                    }
                    else if (pDescription.ToUpper().Contains("LIST"))
                    {
                        if (pDescription.ToUpper().Contains("PLAYLIST"))
                        {
                            // The last character of the description is taken as the list number:
                            // Playlist 3 gives /mnt/mmcblk0p1/Playlist3/. The description has at
                            // least four characters here because it contains LIST.
                            result = SD_Linux + "/" + "Playlist" + (pDescription.Substring(pDescription.Length - 1, 1)) + "/";
                        }
                        else if (pDescription.ToUpper().Contains("LIST"))
                        {
                            // Reached for descriptions that contain LIST but not PLAYLIST; the
                            // folder is lower-case list plus the last character, so List4 gives
                            // /mnt/mmcblk0p1/list4/.
                            result = SD_Linux + "/" + "list" + (pDescription.Substring(pDescription.Length - 1, 1)) + "/";
                        }
                    }
                    else
                    {
                        // A playlist archive with neither keyword goes to /app/app/Playlist/.
                        result = App_Linux + "/" + "Playlist" + "/";
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                    // Fonts go under Main_Linux, not App_Linux, giving
                    // /app/Trolltech/Qt-target-version/lib/fonts/.
                    result = Main_Linux + "/" + DefaultPath_Fonts.Replace("\\", "/") + "/";
                    break;
                case MMIModuleSubtype.Program:
                    result = App_Linux + "/";
                    break;
                case MMIModuleSubtype.StartupPictures:
                    result = App_Linux + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure:
                    result = DefaultPath_SettingsLinux + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
                    result = DefaultPath_SettingsLinux + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.MessagesArchive:
                    result = DefaultPath_SettingsLinux + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.LanguagesArchive:
                    result = DefaultPath_SettingsLinux + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                    // Gives /app/app/Products/ProductInfoPictures/. Here each picture archive
                    // lands in its own subfolder, while each settings subtype goes to the parent
                    // folder.
                    result = App_Linux + "/" + DefaultFolder_Products + "/" + DefaultFolder_ProductInfoPictures + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                    result = App_Linux + "/" + DefaultFolder_Products + "/" + DefaultFolder_ProductSelectionPictures + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                    result = App_Linux + "/" + DefaultFolder_Products + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                    result = App_Linux + "/" + DefaultFolder_Categories + "/" + DefaultFolder_CategoryPictures + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                    result = App_Linux + "/" + DefaultFolder_Categories + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                    result = App_Linux + "/" + DefaultFolder_Promotions + "/" + DefaultFolder_PromotionPictures + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsSettings:
                    result = App_Linux + "/" + DefaultFolder_Promotions + "/";
                    break;
                // Planograms go straight into /app/app/, not into a Planograms folder.
                case VallaNexEnums.MMIModuleSubtype.PlanogramsArchive:
                    result = App_Linux + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.MMIStructure:
                case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                case VallaNexEnums.MMIModuleSubtype.LanguagesStructure:
                    result = DefaultPath_SettingsLinux + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                    result = DefaultPath_SettingsLinux + "/";
                    break;
                case VallaNexEnums.MMIModuleSubtype.SMTPSettings:
                    result = DefaultPath_SettingsLinux + "/";
                    break;
                case MMIModuleSubtype.QtOSLibraries:
                    // Library files go to the root folder /, and no trailing slash is appended.
                    result = Libraries_Linux;
                    break;
                // Any other subtype yields an empty string, including ProgramModule,
                // ApplicationModule and FontsModule, which GetWindowsDestination does handle.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Rebuilds a Windows path as a Linux path by walking its segments from the end and
        /// prepending each one with a slash. Each application segment becomes app. After the first
        /// such segment the loop stops at the next one and keeps the result only if that segment is
        /// application too. Example: C:\x\application\application\Pictures builds Pictures, then
        /// app/Pictures, then app/app/Pictures, and finally /app/app/Pictures.
        /// </summary>
        public static string GetLinuxDestination(string pWindowsDestination)
        {
            string result = "";
            string[] foldersArray = null;
            bool appFound = false;

            try
            {
                if (pWindowsDestination != "")
                {
                    foldersArray = pWindowsDestination.Split('\\');
                }
                if (foldersArray != null)
                {
                    for (int i = foldersArray.Length - 1; i >= 0; i--)
                    {
                        if (appFound)
                        {
                            if (foldersArray[i] == DefaultFolder_Main)
                            {
                                result = DefaultFolder_Main_Linux + ((result != "") ? ("/" + result) : (""));
                                break;
                            }
                            else
                            {
                                // A single application segment preceded by anything other than
                                // application clears the result, so C:\x\application\Pictures ends
                                // as /.
                                result = "";
                                break;
                            }
                        }
                        else if (foldersArray[i] == DefaultFolder_Main)
                        {
                            result = DefaultFolder_Main_Linux + ((result != "") ? ("/" + result) : (""));
                            appFound = true;
                        }
                        else 
                        {
                            result = foldersArray[i] + ((result != "") ? ("/" + result) : (""));
                        }
                    }
                }

                // A path with no application segment keeps its drive, and one starting with c: in
                // any case is cleared, so only the root slash is returned.
                if(result.ToLower().StartsWith("c:"))
                {
                    result = "";
                }

                // Empty input, which leaves foldersArray null, also reaches this point and becomes
                // /.
                if(!result.StartsWith("/"))
                {
                    result = "/" + result;
                }
            }
            catch (Exception ex)
            {
                // Null input throws at Split and is logged here. Result is still empty at that
                // point, so the method returns an empty string rather than /.
                GigaTouchGlobal.WriteException(ex);
            }

            return result;
        }

        /// <summary>
        /// Windows counterpart of the subtype-based GetLinuxDestination; it returns relative
        /// application paths with no trailing separator. The SD checks on ModuleDescription work
        /// the same way, so a description with SD but no recognised card number gives an empty
        /// string. Product, category and promotion subtypes, archives included, all resolve to
        /// their parent folder rather than to the picture subfolders used on Linux.
        /// </summary>
        public static string GetWindowsDestination(BinModule module)
        {
            string result = "";

            // moduleSubType is cast to the enum, so any value that matches no case falls to
            // default and gives an empty string.
            switch ((VallaNexEnums.MMIModuleSubtype)module.moduleSubType)
            {
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                    if (module.ModuleDescription.ToUpper().Contains("SD"))
                    {
                        if (module.ModuleDescription.ToUpper().Contains(DefaultFolder_SD1) || module.ModuleDescription.ToUpper().Contains("SD 1"))
                        {
                            // Gives application\application\AnimationsSD1, with the suffix joined
                            // straight onto the folder name.
                            result = AnimationsSD1;
                        }
                        else if (module.ModuleDescription.ToUpper().Contains(DefaultFolder_SD2) || module.ModuleDescription.ToUpper().Contains("SD 2"))
                        {
                            result = AnimationsSD2;
                        }
                    }
                    else
                    {
                        result = Animations;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                    if (module.ModuleDescription.ToUpper().Contains("SD"))
                    {
                        if (module.ModuleDescription.ToUpper().Contains(DefaultFolder_SD1) || module.ModuleDescription.ToUpper().Contains("SD 1"))
                        {
                            result = PicturesSD1;
                        }
                        else if (module.ModuleDescription.ToUpper().Contains(DefaultFolder_SD2) || module.ModuleDescription.ToUpper().Contains("SD 2"))
                        {
                            result = PicturesSD2;
                        }
                    }
                    else
                    {
                        result = Pictures;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                    if (module.ModuleDescription.ToUpper().Contains("SD"))
                    {
                        if (module.ModuleDescription.ToUpper().Contains(DefaultFolder_SD1) || module.ModuleDescription.ToUpper().Contains("SD 1"))
                        {
                            result = SelectionPicturesSD1;
                        }
                        else if (module.ModuleDescription.ToUpper().Contains(DefaultFolder_SD2) || module.ModuleDescription.ToUpper().Contains("SD 2"))
                        {
                            result = SelectionPicturesSD2;
                        }
                    }
                    else
                    {
                        result = SelectionPictures;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                    // Matches DEFINITION, so a description containing DEFINITIONS also goes to
                    // Settings; every other playlist archive goes to Playlist, whichever inner
                    // branch runs.
                    if (module.ModuleDescription.ToUpper().Contains("DEFINITION"))
                    {
                        result = Settings;
                    }
                    else if (module.ModuleDescription.ToUpper().Contains("LIST"))
                    {
                        if (module.ModuleDescription.ToUpper().Contains("PLAYLIST"))
                        {
                            result = Playlist;
                        }
                        else if (module.ModuleDescription.ToUpper().Contains("LIST"))
                        {
                            result = Playlist;
                        }
                    }
                    else
                    {
                        result = Playlist;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                    // Gives application\fonts, built under Main.
                    result = SimpleFonts;
                    break;
                case VallaNexEnums.MMIModuleSubtype.Program:
                    result = App;
                    break;
                case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                    result = App;
                    break;
                case VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure:
                    result = Settings;
                    break;
                case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
                    result = Settings;
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                    result = Settings;
                    break;
                case VallaNexEnums.MMIModuleSubtype.MessagesArchive:
                    result = Settings;
                    break;
				case VallaNexEnums.MMIModuleSubtype.ProgramModule:
                    // Program and App return the same string, application\application.
                    result = Program;
                    break;
                case VallaNexEnums.MMIModuleSubtype.ApplicationModule:
                    result = App;
                    break;
                case VallaNexEnums.MMIModuleSubtype.FontsModule:
                    result = SimpleFonts;
                    break;
                case VallaNexEnums.MMIModuleSubtype.MMIStructure:
                case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                case VallaNexEnums.MMIModuleSubtype.LanguagesStructure:
                    result = Settings;
                    break;
                case VallaNexEnums.MMIModuleSubtype.LanguagesArchive:
                    result = Settings;
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                    result = Products;
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                    result = Categories;
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                case VallaNexEnums.MMIModuleSubtype.PromotionsSettings:
                    result = Promotions;
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlanogramsArchive:
                    result = Planograms;
                    break;
                case VallaNexEnums.MMIModuleSubtype.SMTPSettings:
                    result = Settings;
                    break;
                case MMIModuleSubtype.QtOSLibraries:
                    // Gives application\Libraries.
                    result = Libraries;
                    break;
                // Unlisted subtypes keep the empty initial result.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// Converts a Linux destination into a relative Windows path. A destination on the SD card
        /// has its /mnt/mmcblk0p1/ prefix removed and the remainder rebuilt under App. Other paths
        /// are joined segment by segment with no leading separator. Empty segments from leading,
        /// doubled or trailing slashes are skipped, so a path x/y/ whose segments are not
        /// MMILinuxFolders.app gives x\y.
        /// </summary>
        public static string GetWindowsDestination(string pLinuxDestination)
        {
            string result = "";
            string[] foldersArray = null;

            // The empty-string test does not cover null; a null destination throws
            // NullReferenceException at StartsWith.
            if (pLinuxDestination != "" && pLinuxDestination.StartsWith(SD_Linux + "/"))
            {
                result = App;
                pLinuxDestination = pLinuxDestination.Substring((SD_Linux + "/").Length);
            }

            if (pLinuxDestination != "")
            {
                foldersArray = pLinuxDestination.Split('/');
                if (foldersArray != null)
                {
                    for (int i = 0; i < foldersArray.Length; i++)
                    {
                        if (foldersArray[i] != "")
                        {
                            if (result != "")
                            {
                                result += '\\';
                            }

                            // Only a segment exactly equal to MMILinuxFolders.app is renamed to
                            // the application folder; every other segment is copied unchanged.
                            if (foldersArray[i] == MMILinuxFolders.app)
                            {
                                result += DefaultFolder_Application;
                            }
                            else
                            {
                                result += foldersArray[i];
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns only the bare folder name for picture archive subtypes, with no parent path. The
        /// settings subtypes listed, and any other subtype, give an empty string.
        /// </summary>
        public static string GetMediaModuleDestinationFolder(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            string result = "";

            switch (pSubType)
            {
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                    result = DefaultFolder_Animations;
                    break;
                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                    result = DefaultFolder_Pictures;
                    break;
                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                    result = DefaultFolder_SelectionPictures;
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                    result = DefaultFolder_ProductInfoPictures;
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                    result = DefaultFolder_ProductSelectionPictures;
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                    result = DefaultFolder_CategoryPictures;
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                    result = DefaultFolder_PromotionPictures;
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                    break;
                default:
                    break;
            }

            return result;
        }
    }
}
