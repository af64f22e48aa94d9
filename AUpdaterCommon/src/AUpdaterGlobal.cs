using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Web.Services;
using System.Xml.XPath;
using System.Threading;

namespace AUpdaterCommon
{
    public static class AUpdaterGlobal
    {
        //log instance
        private static CALoggerMt log = null;
        //auto updater properties
        private static string aUpdaterAppName = "";
        private static string aUpdaterAppPath = "";
        private static FlexibleVersion aUpdaterAppVersion = new FlexibleVersion();
        private static string aUpdaterComputerSignature = "";
        //web services constants
        public const string DefaultValue_VersionString = "0.0.0";
        public const string WebServiceMethod_GUP_SuperUserOnly = "GetUpgradePackageEx";
        public const string WebServiceMethod_GUP_3Perimissions = "GetUpgradePackage_C";
        public const string WebServiceMethod_GDbU = "GetDatabaseUpgrade_A";
        public const string WebServiceMethod_WL = "WriteLog";
        public const string WebServiceMethod_WR = "WriteReport_B";
        public static FlexibleVersion DefaultValue_Version = new FlexibleVersion();
        //feedback to calling app
        public enum AppStatus
        {
            None = 0,
            Start = 1,
            Init = 2,
            ReadingSettings = 3,
            EstablishingPipe = 4,
            GettingNewVersionInfo = 5,
            CheckingParams = 6,
            CreatingCommunicationModule = 7,
            CheckingNewVersion = 8,
            FindingUpdateFile = 9,
            Downloading = 10,
            TerminatingCallingApp = 11,
            ExecutingUpdateFile = 12,
            Terminating = 13,
        }
        public static CALoggerMt Log
        {
            get { return log; }
            set { log = value; }
        }
        public static string AUpdaterAppName
        {
            get { return aUpdaterAppName; }
            set { aUpdaterAppName = value; }
        }
        public static string AUpdaterAppPath
        {
            get { return aUpdaterAppPath; }
            set { aUpdaterAppPath = value; }
        }
        public static FlexibleVersion AUpdaterAppVersion
        {
            get { return aUpdaterAppVersion; }
            set { aUpdaterAppVersion = value; }
        }
        public static string AUpdaterComputerSignature
        {
            get { return aUpdaterComputerSignature; }
            set { aUpdaterComputerSignature = value; }
        }
        public enum RetCodes
        {
            Ok = 0,
            GenericError = 1,
            InitProblems = 2,
            BadParams = 3,
            LogFileError = 4,
            OperationCancelled = 5,
            Idle = 6,
            FolderExists = 10,				//Creation could not be done because the folder already exists
            FolderDoesNotExist = 11,		//Removal could not be done because the folder doesn't exist
            FileExists = 12,				//Creation could not be done because the file already exists
            FileDoesNotExist = 13,			//Removal or Open  could not be done because the file doesn't exist
            CannotCreateFolder = 14,		//Folder could not be created for reasons not specified above
            CannotCreateFile = 15,			//File could not be created for reasons not specified above
            CannotCreateFileOrFolder = 16,	//File or Folder could not be created for reasons not specified above
            CannotDeleteFolder = 17,		//Folder could not be deleted for reasons not specified above
            CannotDeleteFile = 18,			//File could not be deleted for reasons not specified above
            CannotDeleteFileOrFolder = 19,  //File or Folder could not be deleted for reasons not specified above
            CopyFailed = 20,				//Copy operation failed for unspecified resons	
            OperationTimeout = 21,          //Operation timeout exceeded
            CannotDownloadRedirectionary = 30,
            CannotDownloadRepositoryMap = 31,
            CannotDownloadUpgradePackage = 32,
            CannotReadRedirectionary = 35,
            CannotReadRepositoryMap = 36,
            CannotReadUpgradePackage = 37,
            CannotEstablishPipe = 50,
            NoNewVersionAvailable = 51,
            UpdateFileNotFound = 52,
            DownloadFailed = 53,
            CannotExecuteUpdateFile = 54,
            IgnorePackage = 55,
            ErrorMissingApp = 56,                   //No calling application holds the pipe
            ErrorDownloadRejectedByUser = 57,
            ErrorDownloadingPackage = 58,
            ErrorOperationAbortedByUser = 59,
            Exception = 100,
            Exception_FileInUse = 101,
            //codes the calling application's wrapper converts
            BadArguments = 200,
            ApplicationIsRunning = 201,
            CannotBackupFile = 202,
            CannotBackupFileOrFolder = 203,
            CannotBackupFolder = 204,
            CannotDecompressFile = 205,
            CannotDownloadFile = 206,
            CannotDownloadMap = 207,
            CannotDownloadRemote = 208,
            CannotEstablishConnection = 209,
            CannotExecuteProcessGiveRights = 210,
            CannotExecuteProcessWithRedirection = 211,
            CannotGetRemoteConfigurationFile = 212,
            CannotGetRemoteProgramConfigurationFile = 213,
            CannotLoadRemoteProgramConfigurationFile = 214,
            CannotMoveFile = 215,
            CannotMoveFileOrFolder = 216,
            CannotMoveFolder = 217,
            CannotOpenArchive = 218,
            CannotOpenArchiveEntry = 219,
            CannotOpenRemoteFolder = 220,
            CannotOpenRemoteShell = 221,
            CannotParseConfiguration = 222,
            CannotParseServerData = 223,
        }
        public static string FtpUser { get; set; } = "";
        public static string FtpPassword { get; set; } = "";
        public static string RemoteRedirectionaryFile { get; set; } = "";
        private static string localRedirectionaryFile { get; set; } = "";
        public static string LocalRedirectionaryFile
        {
            get
            {
                if (localRedirectionaryFile == "")
                {
                    localRedirectionaryFile = TemporaryFilesManager.TempFileNameWithPath;
                }
                return localRedirectionaryFile;
            }
        }
        public static string RemoteWebServiceUrl { get; set; } = "";

        public static string RemoteWebServiceName
        {
            get { return SystemUtil.GetFileName_noExt(RemoteWebServiceUrl); }
        }

        public static string RemoteWebServiceBase
        {
            get { return SystemUtil.GetFolderPath(RemoteWebServiceUrl); }
        }
        public static string LocalUpgradePackageFile { get; set; } = "";
        public static int LocalUpgradePackageSize { get; set; } = 0;
        public static string RemoteUpgradePackageFile { get; set; } = "";
        public static int RemoteUpgradePackageSize { get; set; } = 0;
        public static int DownloadedPackageSize { get; set; } = 0;
        //Version of new version found
        public static FlexibleVersion NewVersionFound { get; set; } = DefaultValue_Version;
        //Release date of new version found
        public static DateTime NewVersionReleaseDate { get; set; } = new DateTime(0);
        //Pipe name derived from calling app name
        public static string PipeName
        {
            get
            {
                return CallingAppName + "Pipe";
            }
        }
        //if the calling app asked this app to goon
        public static bool CallingAppAskedToGoOn { get; set; } = false;
        //operation id
        public static string OperationId { get; set; } = "";
        private static AppConfiguration appConfig = null;
        public static AppConfiguration AppConfig
        {
            get { return appConfig; }
            set { appConfig = value; }
        }

        //===============================================================
        //log
        public static RetCodes WriteLog(string pToLog)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                if (Log != null)
                {
                    Log.Write(pToLog);
                }
            }
            catch (Exception e)
            {
                ret = WriteException(e);
            }
            return ret;
        }
        public static RetCodes WriteException(Exception pEx)
        {
            RetCodes ret = RetCodes.Ok;
            int hr = -1;
            try
            {
                if (pEx != null)
                {
                    //32/64 bit errors
#if (_X64_)
                    hr = Marshal.GetHRForException(pEx);
                    if (hr == -2147024864) //64bit 0x80070020
#else
                    hr = Marshal.GetHRForException(pEx);
                    if (hr == -2147024864) // 32bit 0x80070020
#endif
                    {
                        ret = RetCodes.Exception_FileInUse;
                    }
                    else
                    {
                        ret = RetCodes.Exception;
                    }
                    if (Log != null)
                    {
                        Log.WriteException(RetCodesToString(ret), pEx);
                    }
                    Console.WriteLine("Exception in Application: " + pEx.Message + "(" + pEx.InnerException + ")");
                }
            }
            catch (Exception e)
            {
                ret = RetCodes.Exception;
                if (Log != null)
                {
                    Log.WriteException(RetCodesToString(ret), e);
                }
                Console.WriteLine("Exception in Application: " + e.Message + "(" + e.InnerException + ")");
            }
            return ret;
        }

        //===============================================================
        //general
        public static RetCodes ExtractResourceToFile(string resourceName, string fileName)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                //make sure the resource folder exists
                if (!Directory.Exists(PathManager.ResourceFiles))
                {
                    SystemUtil.CreateFolder(PathManager.ResourceFiles, false);
                }
                //support paths
                if (fileName.Contains("\\"))
                {
                    if (!Directory.Exists(PathManager.ResourceFiles + "\\" + Path.GetDirectoryName(fileName)))
                    {
                        SystemUtil.CreateFolder(PathManager.ResourceFiles + "\\" + Path.GetDirectoryName(fileName), false);
                    }
                }

                //create file
                if (!File.Exists(PathManager.ResourceFiles + "\\" + fileName))
                {
                    using (Stream stm = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                    {
                        // Copy the resource to the file
                        using (FileStream outFile = new FileStream(PathManager.ResourceFiles + "\\" + fileName, FileMode.Create))
                        {
                            Byte[] arrbytBytes = new Byte[stm.Length];
                            stm.Read(arrbytBytes, 0, arrbytBytes.Length);
                            outFile.Write(arrbytBytes, 0, arrbytBytes.Length);
                            arrbytBytes = null;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ret = WriteException(e);
            }
            return ret;
        }

        //===============================================================
        //retcode to string
        public static string RetCodesToString(RetCodes pRet)
        {
            string ret = "";
            switch (pRet)
            {
                case RetCodes.Ok:
                    {
                        ret = "OK";
                        break;
                    }
                case RetCodes.GenericError:
                    {
                        ret = "Generic error";
                        break;
                    }
                case RetCodes.InitProblems:
                    {
                        ret = "Initialization problems";
                        break;
                    }
                case RetCodes.BadParams:
                    {
                        ret = "Bad parameters";
                        break;
                    }
                case RetCodes.LogFileError:
                    {
                        ret = "Log file error";
                        break;
                    }
                case RetCodes.OperationCancelled:
                    {
                        ret = "Operation cancelled";
                        break;
                    }
                case RetCodes.Idle:
                    {
                        ret = "Idle";
                        break;
                    }
                case RetCodes.FolderExists:
                    {
                        ret = "Folder exists";
                        break;
                    }
                case RetCodes.FolderDoesNotExist:
                    {
                        ret = "Folder does not exists";
                        break;
                    }
                case RetCodes.FileExists:
                    {
                        ret = "File exists";
                        break;
                    }
                case RetCodes.FileDoesNotExist:
                    {
                        ret = "File does not exists";
                        break;
                    }
                case RetCodes.CannotCreateFolder:
                    {
                        ret = "Folder cannot be created";
                        break;
                    }
                case RetCodes.CannotCreateFile:
                    {
                        ret = "File cannot be created";
                        break;
                    }
                case RetCodes.CannotCreateFileOrFolder:
                    {
                        ret = "Item cannot be created";
                        break;
                    }
                case RetCodes.CannotDeleteFolder:
                    {
                        ret = "Folder cannot be removed";
                        break;
                    }
                case RetCodes.CannotDeleteFile:
                    {
                        ret = "File cannot be removed";
                        break;
                    }
                case RetCodes.CannotDeleteFileOrFolder:
                    {
                        ret = "Item cannot be removed";
                        break;
                    }
                case RetCodes.CopyFailed:
                    {
                        ret = "Copy failed";
                        break;
                    }
                case RetCodes.OperationTimeout:
                    {
                        ret = "Operation timeout";
                        break;
                    }
                case RetCodes.CannotDownloadRedirectionary:
                    {
                        ret = "Cannot download redirectionary file";
                        break;
                    }
                case RetCodes.CannotDownloadRepositoryMap:
                    {
                        ret = "Cannot download repository map file";
                        break;
                    }
                case RetCodes.CannotDownloadUpgradePackage:
                    {
                        ret = "Cannot download upgrade package";
                        break;
                    }
                case RetCodes.CannotReadRedirectionary:
                    {
                        ret = "Cannot read redirectionary file";
                        break;
                    }
                case RetCodes.CannotReadRepositoryMap:
                    {
                        ret = "Cannot read repository map file";
                        break;
                    }
                case RetCodes.CannotReadUpgradePackage:
                    {
                        ret = "Cannot read upgrade package";
                        break;
                    }
                case RetCodes.CannotEstablishPipe:
                    {
                        ret = "Cannot establish communication pipe with calling application";
                        break;
                    }
                case RetCodes.NoNewVersionAvailable:
                    {
                        ret = "No new version is available";
                        break;
                    }
                case RetCodes.UpdateFileNotFound:
                    {
                        ret = "Update package not found in repository";
                        break;
                    }
                case RetCodes.DownloadFailed:
                    {
                        ret = "Download of update package failed";
                        break;
                    }
                case RetCodes.CannotExecuteUpdateFile:
                    {
                        ret = "Cannot execute update package";
                        break;
                    }
                case RetCodes.Exception:
                    {
                        ret = "Exception";
                        break;
                    }
                case RetCodes.Exception_FileInUse:
                    {
                        ret = "Exception: file in use by another program";
                        break;
                    }
            }
            return ret;
        }
        //string to retcode
        public static RetCodes StringToRetCodes(string pRet)
        {
            RetCodes ret = RetCodes.Ok;
            switch (pRet)
            {
                case "OK":
                    {
                        ret = RetCodes.Ok;
                        break;
                    }
                case "Generic error":
                    {
                        ret = RetCodes.GenericError;
                        break;
                    }
                case "Initialization problems":
                    {
                        ret = RetCodes.InitProblems;
                        break;
                    }
                case "Bad parameters":
                    {
                        ret = RetCodes.BadParams;
                        break;
                    }
                case "Log file error":
                    {
                        ret = RetCodes.LogFileError;
                        break;
                    }
                case "Operation cancelled":
                    {
                        ret = RetCodes.OperationCancelled;
                        break;
                    }
                case "Idle":
                    {
                        ret = RetCodes.Idle;
                        break;
                    }
                case "Folder exists":
                    {
                        ret = RetCodes.FolderExists;
                        break;
                    }
                case "Folder does not exists":
                    {
                        ret = RetCodes.FolderDoesNotExist;
                        break;
                    }
                case "File exists":
                    {
                        ret = RetCodes.FileExists;
                        break;
                    }
                case "File does not exists":
                    {
                        ret = RetCodes.FileDoesNotExist;
                        break;
                    }
                case "Folder cannot be created":
                    {
                        ret = RetCodes.CannotCreateFolder;
                        break;
                    }
                case "File cannot be created":
                    {
                        ret = RetCodes.CannotCreateFile;
                        break;
                    }
                case "Item cannot be created":
                    {
                        ret = RetCodes.CannotCreateFileOrFolder;
                        break;
                    }
                case "Folder cannot be removed":
                    {
                        ret = RetCodes.CannotDeleteFolder;
                        break;
                    }
                case "File cannot be removed":
                    {
                        ret = RetCodes.CannotDeleteFile;
                        break;
                    }
                case "Item cannot be removed":
                    {
                        ret = RetCodes.CannotDeleteFileOrFolder;
                        break;
                    }
                case "Copy failed":
                    {
                        ret = RetCodes.CopyFailed;
                        break;
                    }
                case "Operation timeout":
                    {
                        ret = RetCodes.OperationTimeout;
                        break;
                    }
                case "Cannot download redirectionary file":
                    {
                        ret = RetCodes.CannotDownloadRedirectionary;
                        break;
                    }
                case "Cannot download repository map file":
                    {
                        ret = RetCodes.CannotDownloadRepositoryMap;
                        break;
                    }
                case "Cannot download upgrade package":
                    {
                        ret = RetCodes.CannotDownloadUpgradePackage;
                        break;
                    }
                case "Cannot read redirectionary file":
                    {
                        ret = RetCodes.CannotReadRedirectionary;
                        break;
                    }
                case "Cannot read repository map file":
                    {
                        ret = RetCodes.CannotReadRepositoryMap;
                        break;
                    }
                case "Cannot read upgrade package":
                    {
                        ret = RetCodes.CannotReadUpgradePackage;
                        break;
                    }
                case "Cannot establish communication pipe with calling application":
                    {
                        ret = RetCodes.CannotEstablishPipe;
                        break;
                    }
                case "No new version is available":
                    {
                        ret = RetCodes.NoNewVersionAvailable;
                        break;
                    }
                case "Update package not found in repository":
                    {
                        ret = RetCodes.UpdateFileNotFound;
                        break;
                    }
                case "Download of update package failed":
                    {
                        ret = RetCodes.DownloadFailed;
                        break;
                    }
                case "Cannot execute update package":
                    {
                        ret = RetCodes.CannotExecuteUpdateFile;
                        break;
                    }
                case "Exception":
                    {
                        ret = RetCodes.Exception;
                        break;
                    }
                case "Exception: file in use by another program":
                    {
                        ret = RetCodes.Exception_FileInUse;
                        break;
                    }
            }
            return ret;
        }

        //==============================================
        //app status to string
        public static string AppStatusToString(AppStatus pStatus)
        {
            string ret = "";
            switch (pStatus)
            {
                case AppStatus.None:
                    {
                        ret = "NONE";
                        break;
                    }
                case AppStatus.Start:
                    {
                        ret = "STARTING";
                        break;
                    }
                case AppStatus.Init:
                    {
                        ret = "INITIALIZING";
                        break;
                    }
                case AppStatus.CheckingParams:
                    {
                        ret = "CHECKING PARAMS";
                        break;
                    }
                case AppStatus.CreatingCommunicationModule:
                    {
                        ret = "CREATING COMMUNICATION MODULE";
                        break;
                    }
                case AppStatus.ReadingSettings:
                    {
                        ret = "READING CALLING APP SETTINGS";
                        break;
                    }
                case AppStatus.EstablishingPipe:
                    {
                        ret = "ESTABLISHING COMMUNICATION PIPE";
                        break;
                    }
                case AppStatus.GettingNewVersionInfo:
                    {
                        ret = "GETTING NEW VERSION INFO";
                        break;
                    }
                case AppStatus.CheckingNewVersion:
                    {
                        ret = "CHECKING PRESENCE OF NEW VERSION";
                        break;
                    }
                case AppStatus.FindingUpdateFile:
                    {
                        ret = "LOOKING FOR UPDATE PACKAGE IN REPOSITORY";
                        break;
                    }
                case AppStatus.Downloading:
                    {
                        ret = "DOWNLOADING UPDATE PACKAGE";
                        break;
                    }
                case AppStatus.TerminatingCallingApp:
                    {
                        ret = "TERMINATE ACTIVE INSTANCES OF CALLING APPLICATION";
                        break;
                    }
                case AppStatus.ExecutingUpdateFile:
                    {
                        ret = "EXECUTING UPDATE FILE";
                        break;
                    }
                case AppStatus.Terminating:
                    {
                        ret = "TERMINATING";
                        break;
                    }
            }
            return ret;
        }
        //string to app status
        public static AppStatus StringToAppStatus(string pStatus)
        {
            AppStatus ret = AppStatus.None;
            switch (pStatus)
            {
                case "NONE":
                    {
                        ret = AppStatus.None;
                        break;
                    }
                case "STARTING":
                    {
                        ret = AppStatus.Start;
                        break;
                    }
                case "INITIALIZING":
                    {
                        ret = AppStatus.Init;
                        break;
                    }
                case "CHECKING PARAMS":
                    {
                        ret = AppStatus.CheckingParams;
                        break;
                    }
                case "CREATING COMMUNICATION MODULE":
                    {
                        ret = AppStatus.CreatingCommunicationModule;
                        break;
                    }
                case "READING CALLING APP SETTINGS":
                    {
                        ret = AppStatus.ReadingSettings;
                        break;
                    }
                case "ESTABLISHING COMMUNICATION PIPE":
                    {
                        ret = AppStatus.EstablishingPipe;
                        break;
                    }
                case "CHECKING PRESENCE OF NEW VERSION":
                    {
                        ret = AppStatus.CheckingNewVersion;
                        break;
                    }
                case "LOOKING FOR UPDATE PACKAGE IN REPOSITORY":
                    {
                        ret = AppStatus.FindingUpdateFile;
                        break;
                    }
                case "DOWNLOADING UPDATE PACKAGE":
                    {
                        ret = AppStatus.Downloading;
                        break;
                    }
                case "TERMINATE ACTIVE INSTANCES OF CALLING APPLICATION":
                    {
                        ret = AppStatus.TerminatingCallingApp;
                        break;
                    }
                case "EXECUTING UPDATE FILE":
                    {
                        ret = AppStatus.ExecutingUpdateFile;
                        break;
                    }
                case "TERMINATING":
                    {
                        ret = AppStatus.Terminating;
                        break;
                    }
            }
            return ret;
        }

        //remote file security to string
        public static string RemoteFileSecurityToString(RemoteFileSecurity pSecurity)
        {
            string ret="";
            if (pSecurity == RemoteFileSecurity.SuperUser)
            {
                ret = "SUPERUSER";
            }
            else
            {
                ret = "EVERYONE";
            }
            return ret;
        }
        //string to remote file security
        public static RemoteFileSecurity StringToRemoteFileSecurity(string pSecurity)
        {
            RemoteFileSecurity ret = RemoteFileSecurity.Everyone;
            string s = pSecurity.ToUpperInvariant();
            if(s==RemoteFileSecurity.SuperUser.ToString().ToUpperInvariant())
            {
                ret = RemoteFileSecurity.SuperUser;
            }
            else
            {
                ret = RemoteFileSecurity.Everyone;
            }
            return ret;
        }
        public enum RemoteFileSecurity
        {
            Everyone = 0,
            SuperUser = 1
        }

        //file category
        public enum FileCategory
        {
            Setup = 0,
            Upgrade = 1,
            Documentation = 2,
            Prerequisite = 3
        }
        //file category to string
        public static string FileCategoryToString(FileCategory pCategory)
        {
            string ret = "";

            switch (pCategory)
            {
                case FileCategory.Setup:
                    {
                        ret = "SETUP";
                        break;
                    }
                case FileCategory.Upgrade:
                    {
                        ret = "UPGRADE";
                        break;
                    }
                case FileCategory.Documentation:
                    {
                        ret = "DOCUMENTATION";
                        break;
                    }
                case FileCategory.Prerequisite:
                    {
                        ret = "PREREQUISITE";
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return ret;
        }
        //string to file category
        public static FileCategory StringToFileCategory(string pCategory)
        {
            FileCategory ret = FileCategory.Documentation;

            switch (pCategory.ToUpperInvariant())
            {
                case "SETUP":
                    {
                        ret = FileCategory.Setup;
                        break;
                    }
                case "UPGRADE":
                    {
                        ret = FileCategory.Upgrade;
                        break;
                    }
                case "DOCUMENTATION":
                    {
                        ret = FileCategory.Documentation;
                        break;
                    }
                case "PREREQUISITE":
                    {
                        ret = FileCategory.Prerequisite;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            return ret;
        }

        //file attribute name to file attribute
        public static FileAttributes FileAttributeNameToFileAttribute(string pName)
        {
            FileAttributes ret = FileAttributes.Normal;
            pName = pName.TrimEnd(' ');
            pName = pName.TrimStart(' ');
            switch(pName.ToUpperInvariant())
            {
                case "ARCHIVE":
                    {
                        ret = FileAttributes.Archive;
                        break;
                    }
                case "COMPRESSED":
                    {
                        ret = FileAttributes.Compressed;
                        break;
                    }
                case "DEVICE":
                    {
                        ret = FileAttributes.Device;
                        break;
                    }
                case "DIRECTORY":
                    {
                        ret = FileAttributes.Directory;
                        break;
                    }
                case "ENCRYPTED":
                    {
                        ret = FileAttributes.Encrypted;
                        break;
                    }
                case "HIDDEN":
                    {
                        ret = FileAttributes.Hidden;
                        break;
                    }
                case "NORMAL":
                    {
                        ret = FileAttributes.Normal;
                        break;
                    }
                case "NOTCONTENTINDEXED":
                    {
                        ret = FileAttributes.NotContentIndexed;
                        break;
                    }
                case "OFFLINE":
                    {
                        ret = FileAttributes.Offline;
                        break;
                    }
                case "READONLY":
                    {
                        ret = FileAttributes.ReadOnly;
                        break;
                    }
                case "REPARSEPOINT":
                    {
                        ret = FileAttributes.ReparsePoint;
                        break;
                    }
                case "SPARSEFILE":
                    {
                        ret = FileAttributes.SparseFile;
                        break;
                    }
                case "SYSTEM":
                    {
                        ret = FileAttributes.System;
                        break;
                    }
                case "TEMPORARY":
                    {
                        ret = FileAttributes.Temporary;
                        break;
                    }
            }
            return ret;
        }

        //=======================================================================
        //log entry type
        public enum LogEntryType
        {
            ServerInfo = 0,
            ClientInfo = 1,
            ServerException = 2,
            ClientException = 3
        }

        //=======================================================================
        //report operation type
        public enum ReportedOperation
        {
            Presentation = 0,
            Search = 1,
            Download = 2,
            Installation = 3
        }

        //=======================================================================
        //transfer status
        public enum TransferStatus
        {
            None = 0,
            Start = 1,
            Transferring = 2,
            Error = 3,
            Ok = 4,
            Interrupted = 5,
        }

        //======================================================================
        //checks for updates at startup
        public enum ChecksUpdatesAtStartup
        {
            Unknown = 0,
            Yes = 1,
            No = 2,
        }
        public static ChecksUpdatesAtStartup StringToChecksForUpdatesAtStartup(string pValue)
        {
            switch (pValue.ToUpper())
            {
                case "TRUE":
                    {
                        return ChecksUpdatesAtStartup.Yes;
                    }
                case "FALSE":
                    {
                        return ChecksUpdatesAtStartup.No;
                    }
                default:
                    {
                        return ChecksUpdatesAtStartup.Unknown;
                    }
            }
        }

        //=======================================================================
        //get readable MB/KB size
        public static string GetReadableSize(double pSize)
        {
            decimal iSize = 0;
            string sSizeUnit = "";
            if (pSize < 1024)
            {
                iSize = (decimal)pSize;
                sSizeUnit = "B";
            }
            else if (pSize < 1024 * 1024)
            {
                iSize = (decimal)(pSize / 1024);
                sSizeUnit = "KB";
            }
            else if (pSize < 1024 * 1024 * 1024)
            {
                iSize = (decimal)(pSize / 1024 / 1024);
                sSizeUnit = "MB";
            }
            else
            {
                iSize = (decimal)(pSize / 1024 / 1024 / 1024);
                sSizeUnit = "GB";
            }
            return iSize.ToString("0.00") + sSizeUnit;
        }
        //get readable MB progress
        public static string GetProgressMB(double pTotal, double pActual)
        {
            decimal iSizeTotal = 0;
            decimal iSizeActual = 0;
            
            iSizeTotal = (decimal)(pTotal / 1024 / 1024);
            iSizeActual = (decimal)(pActual / 1024 / 1024);
            return iSizeActual.ToString("0.00") + " MB / " + iSizeTotal.ToString("0.00") + " MB";
        }

        //===============================================================
        //functionality
        public enum AUpdaterFunctionality
        {
            AppDownload = 0,
            DbDownload = 1,
            DbUpload = 2
        }
        public static string AUpdaterFunctionalityToString(AUpdaterFunctionality pValue)
        {
            string ret = AUpdaterFunctionality.AppDownload.ToString();
            switch (pValue)
            {
                case AUpdaterFunctionality.AppDownload:
                    {
                        ret = AUpdaterFunctionality.AppDownload.ToString();
                        break;
                    }
                case AUpdaterFunctionality.DbDownload:
                    {
                        ret = AUpdaterFunctionality.DbDownload.ToString();
                        break;
                    }
                case AUpdaterFunctionality.DbUpload:
                    {
                        ret = AUpdaterFunctionality.DbUpload.ToString();
                        break;
                    }
            }
            return ret;
        }
        public static AUpdaterFunctionality AUpdaterFunctionalityFromString(string pValue)
        {
            AUpdaterFunctionality ret = AUpdaterFunctionality.AppDownload;
            switch (pValue)
            {
                case "AppDownload":
                    {
                        ret = AUpdaterFunctionality.AppDownload;
                        break;
                    }
                case "DbDownload":
                    {
                        ret = AUpdaterFunctionality.DbDownload;
                        break;
                    }
                case "DbUpload":
                    {
                        ret = AUpdaterFunctionality.DbUpload;
                        break;
                    }
            }
            return ret;
        }

        //config
        public static string CallingAppName
        {
            get
            {
                if (appConfig == null)
                {
                    return "";
                }
                return appConfig.CallingAppName;
            }
            set
            {
                if (appConfig != null)
                {
                    appConfig.CallingAppName = value;
                }
            }
        }
        public static string AUpdaterFakeAppName
        {
            get
            {
                if (appConfig == null)
                {
                    return "";
                }
                return appConfig.AUpdaterFakeAppName;
            }
            set
            {
                if (appConfig != null)
                {
                    appConfig.AUpdaterFakeAppName = value;
                }
            }
        }
        public static FlexibleVersion CallingAppVersion
        {
            get
            {
                if (appConfig == null)
                {
                    return AUpdaterGlobal.DefaultValue_Version;
                }
                return appConfig.CallingAppVersion;
            }
            set
            {
                if (appConfig != null)
                {
                    appConfig.CallingAppVersion = value;
                }
            }
        }
        public static bool CallingAppSuperDalteno
        {
            get
            {
                if (appConfig == null)
                {
                    return false;
                }
                return appConfig.CallingAppSuperDalteno;
            }
            set
            {
                if (appConfig != null)
                {
                    appConfig.CallingAppSuperDalteno = value;
                }
            }
        }
        public static bool CallingAppBetaTester
        {
            get
            {
                if (appConfig == null)
                {
                    return false;
                }
                return appConfig.CallingAppBetaTester;
            }
            set
            {
                if (appConfig != null)
                {
                    appConfig.CallingAppBetaTester = value;
                }
            }
        }
        public static bool CallingAppSuperUser
        {
            get
            {
                if (appConfig == null)
                {
                    return false;
                }
                return appConfig.CallingAppSuperUser;
            }
            set
            {
                if (appConfig != null)
                {
                    appConfig.CallingAppSuperUser = value;
                }
            }
        }
        public static bool CallingAppHas3Permissions
        {
            get
            {
                if (appConfig == null)
                {
                    return false;
                }
                return appConfig.Has3Permissions;
            }
            set
            {
                if (appConfig != null)
                {
                    appConfig.Has3Permissions = value;
                }
            }
        }
        public static string CallingAppVersionSuper
        {
            get
            {
                return CallingAppVersion.ToString() + (CallingAppSuperUser ? " - SUPERUSER" : "");
            }
        }
        public static string CallingAppActivationCode
        {
            get
            {
                if (appConfig == null)
                {
                    return "";
                }
                return appConfig.CallingAppInfo.ActivationCode;
            }
        }
        public static string AppResultFullFileName
        {
            get
            {
                return appResultFullFileName;
            }
            set
            {
                appResultFullFileName = value;
            }
        }
        private static string appResultFullFileName = "";

        //app config
        public static RetCodes LoadAppConfig(string pFullFileName)
        {
            return LoadAppConfig(pFullFileName, "");
        }
        public static RetCodes LoadAppConfig(string pFullFileName, string pDecryptionKey)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                appConfig = new AppConfiguration(pFullFileName, pDecryptionKey);
                ret = appConfig.Open(false);
            }
            catch (Exception ex)
            {
                ret = AUpdaterGlobal.WriteException(ex);
            }
            return ret;
        }

        //kill calling app
        public static RetCodes KillCallingApplications(int pAllowedRetries)
        {
            RetCodes ret = RetCodes.Ok;
            int retries = 0;
            try
            {
                Process[] list = Process.GetProcessesByName(CallingAppName);
                AUpdaterGlobal.WriteLog("processlist count = " + list.Length.ToString() + " " + CallingAppName);
                do
                {
                    for (uint i = 0; i < list.Length; i++)
                    {
                        list[i].Kill();
                    }
                    Thread.Sleep(1000);
                    list = Process.GetProcessesByName(CallingAppName);
                    retries++;
                }
                while (list != null && list.Length > 0 && retries < pAllowedRetries);
                if (retries >= pAllowedRetries && list != null && list.Length > 0)
                {
                    ret = RetCodes.OperationTimeout;
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        //send message to calling app
        public static RetCodes SendMessageToCallingApp(string pMessage)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                PipeManager.SendMessageToPipeServer(AUpdaterFakeAppName, pMessage);
                ret = RetCodes.Ok;
            }
            catch (Exception e)
            {
                ret = WriteException(e);
            }
            return ret;
        }

        //convert retcodes from upgrade package download procedures to a package download result
        public static string RetCodesToPackageDownloadResult(RetCodes pRet)
        {
            string ret = "";
            switch(pRet)
            {
                //OK
                case RetCodes.Ok:
                    {
                        ret = "Ok";
                        break;
                    }
                //INTERRUPTED
                case RetCodes.OperationCancelled:
                    {
                        ret = "Interrupted";
                        break;
                    }
                //FAILED
                case RetCodes.GenericError:
                case RetCodes.FileDoesNotExist:
                case RetCodes.CannotDownloadUpgradePackage:
                case RetCodes.DownloadFailed:
                case RetCodes.Exception:
                case RetCodes.Exception_FileInUse:
                    {
                        ret = "Failed";
                        break;
                    }
                case RetCodes.IgnorePackage:
                    {
                        ret = "Ignore";
                        break;
                    }
                default:
                    {
                        ret = "";
                        break;
                    }
            }
            return ret;
        }
    }
}
