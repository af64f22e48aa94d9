/*
 * Runs one update session for a calling application, driven by command-line arguments, and ends
 * with the final RetCodes value as the process exit code. Main chains the steps through a single
 * rc, and each step runs only while rc is Ok: read the arguments, InitApplication (folders, global
 * configuration, log, temp lock), ReadSettings (app configuration), EstablishPipe and
 * InitCommunication. After those come a check, a download and an install, each chosen by the app
 * configuration's Functionality. Static fields carry state between the steps: communication,
 * GlobalConfig, the argument values and the dialog forms. CloseApplication runs at the end
 * whatever rc is, and any failure other than a user abort is added to the global configuration's
 * failure record.
 */
using System;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using AUpdaterCommon;

namespace AUpdater
{
    static class Program
    {
        /// <summary>
        /// Attaching to the parent process's console lets Console.WriteLine output reach the
        /// console this Windows Forms app was started from. The return value is ignored, so having
        /// no parent console is not an error.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern bool AttachConsole(int dwProcessId);
        private const int ATTACH_PARENT_PROCESS = -1;

        // Application status
        public static AUpdaterGlobal.AppStatus AppStatus = AUpdaterGlobal.AppStatus.None;

        // Configuration
        public static GlobalConfiguration GlobalConfig = null;

        // Running options
        public static bool SuperUser = false;
        public static bool SystemSupportsEnhancedFeatures = false;

        // Parameters
        private static string pAppConfigFullFileName = "";

        /// <summary>
        /// Second command-line argument; it is handed to LoadAppConfig together with the
        /// configuration path and reaches the log only as asterisks.
        /// </summary>
        private static string pAppConfiDecryptionKey = "";
        /// <summary>
        /// Third command-line argument. When true, the updater sends step results to the calling
        /// app through the pipe as RetCodes names.
        /// </summary>
        private static bool CallingAppRequiresSynchronization = false;

        /// <summary>
        /// Fourth command-line argument. It is offered to the download dialog, replaced by the
        /// user's choice there and sent back as CHECK_ followed by its name.
        /// </summary>
        private static AUpdaterGlobal.ChecksUpdatesAtStartup CallingAppChecksUpdateAtStartup = AUpdaterGlobal.ChecksUpdatesAtStartup.Unknown;

        // Communication manager
        private static Communication communication = null;

        // Download Progress Form
        public static frmDialog fDialog;

        /// <summary>
        /// Read by communication_DownloadProgress and set to null after the form is closed, so
        /// progress events that arrive later are ignored.
        /// </summary>
        public static frmProgress fProgress;

        // Main entry-point for this application
        [STAThread]
        public static void Main(string[] args)
        {
            // rc threads through every step; its final value decides whether a failure is recorded
            // and becomes the exit code.
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;
            string signature = "";

            try
            {
                AppStatus = AUpdaterGlobal.AppStatus.Start;

                AUpdaterGlobal.AUpdaterAppName = Assembly.GetExecutingAssembly().GetName().Name;
                AUpdaterGlobal.AUpdaterAppPath = SystemUtil.GetFolderPath(Application.ExecutablePath);
                AUpdaterGlobal.AUpdaterAppVersion = new FlexibleVersion(Assembly.GetExecutingAssembly().GetName().Version);

                // To customize application configuration such as set high DPI settings or default font,
                // see https://go.microsoft.com/fwlink/?LinkId=290056 
                // Define que o aplicativo do Windows deve usar os estilos visuais mais recentes do SO
                try
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT) AttachConsole(ATTACH_PARENT_PROCESS);
                }
                catch (Exception ex)
                {
                    // A failure here is only written to the console; rc stays Ok and the run goes
                    // on.
                    Console.WriteLine("Exception Application: " + ex.Message + "(" + ex.InnerException + ")");
                }

                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    // Get cmd line parameters
                    if (args == null || args.Length == 0)
                    {
                        // At least the configuration path is required. With no arguments every
                        // later step is skipped and GlobalConfig stays null, so nothing is
                        // recorded and the process exits with BadParams.
                        rc = AUpdaterGlobal.RetCodes.BadParams;
                    }
                    else
                    {
                        if (args.Length > 0)
                        {
                            pAppConfigFullFileName = args[0];
                        }

                        if (args.Length > 1)
                        {
                            pAppConfiDecryptionKey = args[1];
                        }

                        if (args.Length > 2)
                        {
                            // Boolean.Parse accepts only true or false, in any letter case.
                            // Anything else throws into the outer catch of Main, which skips every
                            // remaining step, CloseApplication included.
                            CallingAppRequiresSynchronization = Boolean.Parse(args[2]);
                        }

                        if (args.Length > 3)
                        {
                            CallingAppChecksUpdateAtStartup = AUpdaterGlobal.StringToChecksForUpdatesAtStartup(args[3]);
                        }
                    }

                    // The signature is stored only when GetSignature reports success; otherwise
                    // the global value is left as it was.
                    if (ComputerInfo.GetSignature(ref signature) == true)
                    {
                        AUpdaterGlobal.AUpdaterComputerSignature = signature;
                    }
                }

                // Initialize the application: read the rest of the cmd line parameters and define an app configuration
                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    rc = InitApplication();
                }

                // The remote file name and FTP credentials are copied from the global
                // configuration into AUpdaterGlobal before the communication object is created.
                if (rc == AUpdaterGlobal.RetCodes.Ok && GlobalConfig != null)
                {
                    AUpdaterGlobal.RemoteRedirectionaryFile = GlobalConfig.RemoteRedirectionaryFile;
                    AUpdaterGlobal.FtpUser = GlobalConfig.FtpUser;
                    AUpdaterGlobal.FtpPassword = GlobalConfig.FtpPassword;

                    AUpdaterGlobal.WriteLog("App parameters:");
                    AUpdaterGlobal.WriteLog(" " + pAppConfigFullFileName);
                    // Only whether a key was given is logged: asterisks for a non-empty key, an
                    // empty entry otherwise.
                    AUpdaterGlobal.WriteLog(" " + (string.IsNullOrEmpty(pAppConfiDecryptionKey) ? "" : "********"));
                    AUpdaterGlobal.WriteLog(" " + CallingAppRequiresSynchronization.ToString());
                }

                //  Read the config file
                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    rc = ReadSettings();
                }

                // Establish a communication
                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    rc = EstablishPipe();
                }

                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    rc = InitCommunication();
                }

                // The null check guards runs that failed before an app configuration was loaded;
                // each case still acts only when rc is Ok.
                if (AUpdaterGlobal.AppConfig != null)
                {
                    switch (AUpdaterGlobal.AppConfig.Functionality)
                    {
                        case AUpdaterGlobal.AUpdaterFunctionality.AppDownload:
                            {
                                // Check if exist a new version
                                if (rc == AUpdaterGlobal.RetCodes.Ok)
                                {
                                    rc = CheckAppVersion(60);
                                }

                                break;
                            }

                        case AUpdaterGlobal.AUpdaterFunctionality.DbDownload:
                            {
                                // Check if exist a new version
                                if (rc == AUpdaterGlobal.RetCodes.Ok)
                                {
                                    rc = CheckDbVersion(60);
                                }

                                break;
                            }

                        case AUpdaterGlobal.AUpdaterFunctionality.DbUpload:
                            {
                                // Upload a new version
                                if (rc == AUpdaterGlobal.RetCodes.Ok)
                                {
                                    // For uploads, the Instructions text of the install form
                                    // configuration is placed in LocalUpgradePackageFile before
                                    // the upload.
                                    AUpdaterGlobal.LocalUpgradePackageFile = AUpdaterGlobal.AppConfig.AskInstallForm.Instructions;

                                    rc = UploadDbVersion(60);
                                }

                                break;
                            }
                    }
                }

                // Download upgrade package
                if (AUpdaterGlobal.AppConfig != null && AUpdaterGlobal.AppConfig.Functionality != AUpdaterGlobal.AUpdaterFunctionality.DbUpload && rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    rc = DownloadUpgradePackage();
                }

                // Install upgrade package
                if (AUpdaterGlobal.AppConfig != null)
                {
                    // Installing needs rc Ok, so a rejected or failed download also skips this
                    // step. DbUpload has nothing to install.
                    switch (AUpdaterGlobal.AppConfig.Functionality)
                    {
                        case AUpdaterGlobal.AUpdaterFunctionality.DbUpload:
                            {
                                break;
                            }

                        case AUpdaterGlobal.AUpdaterFunctionality.AppDownload:
                            {
                                // Execute package (execute setup)
                                if (rc == AUpdaterGlobal.RetCodes.Ok)
                                {
                                    rc = ExecutePackage();
                                }

                                break;
                            }

                        case AUpdaterGlobal.AUpdaterFunctionality.DbDownload:
                            {
                                // Execute package PostgreSQL Database Update
                                if (rc == AUpdaterGlobal.RetCodes.Ok)
                                {
                                    rc = ExecuteDbUpgrade();
                                }

                                break;
                            }
                    }
                }

                // Finish operations
                try
                {
                    // Runs whatever rc is, so the pipe is told to exit and temporary files are
                    // cleaned after failures too. Its result is not assigned to rc, so the exit
                    // code still reflects the earlier steps.
                    CloseApplication();
                }
                catch (Exception ex)
                {
                    AUpdaterGlobal.WriteException(ex);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception: " + ex.Message + "(" + ex.InnerException + ")");
            }

            // If a final status error: record it on the remote redirectionary file
            switch (rc)
            {
                case AUpdaterGlobal.RetCodes.Ok:
                    break;

                case AUpdaterGlobal.RetCodes.ErrorOperationAbortedByUser:
                    break;

                // User aborts are not counted, but other refusals are. For example, with
                // FailedUpdates at 2 and a download the user declined, rc is
                // ErrorDownloadRejectedByUser, not the abort code. The counter therefore becomes
                // 3, and the text gains " - FAIL @ aUpdater ver. " plus the version and that
                // code's name.
                default:
                    if (GlobalConfig != null)
                    {
                        // Errors while saving the record are ignored so the exit below is still
                        // reached.
                        try
                        {
                            GlobalConfig.FailedUpdates++;
                            GlobalConfig.FailedUpdatesString += " - FAIL @ aUpdater ver. " + AUpdaterGlobal.AUpdaterAppVersion + " " + rc.ToString();
                            GlobalConfig.Save(true);
                        }
                        catch
                        {
                        }
                    }
                    break;
            }

            // End-Process
            Environment.Exit((int)rc);
        }

        // Initialize the application: read the rest of the cmd line parameters and define an app configuration
        private static AUpdaterGlobal.RetCodes InitApplication()
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;
            CALoggerMt.ReturnCodes crc = CALoggerMt.ReturnCodes.Ok;

            try
            {
                AppStatus = AUpdaterGlobal.AppStatus.Init;

                //////////////////////////////////////////////////////////
                //  Comprobamos el sistema de ficheros
                //  Hacemos un control básico de errores

                // Create configuration folder
                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    // FolderExists is the usual result on every run after the first and is turned
                    // into Ok; any other failure stops initialization.
                    rc = SystemUtil.CreateFolder(PathManager.UserPath, false);

                    if (rc != AUpdaterGlobal.RetCodes.Ok)
                    {
                        if (rc == AUpdaterGlobal.RetCodes.FolderExists)
                        {
                            rc = AUpdaterGlobal.RetCodes.Ok;
                        }
                        else
                        {
                            // This message and the next are written before AUpdaterGlobal.Log is
                            // created below.
                            AUpdaterGlobal.WriteLog("Error creating configuration folder: " + AUpdaterGlobal.RetCodesToString(rc));
                        }
                    }
                }

                // Read Global Configuration File
                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    GlobalConfig = new GlobalConfiguration();
                    // The global configuration must be open before the log is set up, because the
                    // log folder, the file name parts and the retention days come from it.
                    rc = GlobalConfig.Open(true);

                    if (rc != AUpdaterGlobal.RetCodes.Ok)
                    {
                        AUpdaterGlobal.WriteLog("Error opening Global Configuration file: " + AUpdaterGlobal.RetCodesToString(rc));
                    }
                }

                // Initialize log
                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    AUpdaterGlobal.Log = new CALoggerMt();
                    // The log folder is taken relative to the updater's user path.
                    crc = AUpdaterGlobal.Log.Setup(PathManager.UserPath + @"\" + GlobalConfig.LogFilePath, GlobalConfig.LogFileStart, GlobalConfig.LogFileEnd, CALoggerMt.FilterLevels.Debug, 24, GlobalConfig.LogDaysToLive, false, true, true);

                    if (crc == CALoggerMt.ReturnCodes.Ok)
                    {
                        AUpdaterGlobal.WriteLog("-------------------------------------");
                        AUpdaterGlobal.WriteLog(AUpdaterGlobal.AUpdaterAppName + " version " + AUpdaterGlobal.AUpdaterAppVersion + ": starting.");
                        AUpdaterGlobal.WriteLog("-------------------------------------");
                    }
                    else
                    {
                        // A failed logger setup becomes LogFileError and stops initialization.
                        rc = AUpdaterGlobal.RetCodes.LogFileError;
                    }
                }

                // Create temporary folder
                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    rc = SystemUtil.CreateFolder(TemporaryFilesManager.BaseTempPath, true);

                    switch (rc)
                    {
                        case AUpdaterGlobal.RetCodes.Ok:
                        // CannotDeleteFolder is accepted like Ok, and the base temp folder is
                        // locked anyway; only other results stop with an error.
                        case AUpdaterGlobal.RetCodes.CannotDeleteFolder:
                            // The lock is released in CloseApplication before the temp path is
                            // cleaned.
                            rc = TemporaryFilesManager.LockTempFolder();
                            break;

                        default:
                            AUpdaterGlobal.WriteLog("Error creating temporary folder: " + AUpdaterGlobal.RetCodesToString(rc));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }

        // Get appconfig and main communication object
        private static AUpdaterGlobal.RetCodes ReadSettings()
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                // Each step sets AppStatus first, and the status name heads that step's section in
                // the log.
                AppStatus = AUpdaterGlobal.AppStatus.ReadingSettings;

                // After the heading, LoadAppConfig reads the calling app's configuration from the
                // path and key given as the first two arguments. The Functionality and form
                // settings used later come from it.
                AUpdaterGlobal.WriteLog("===== " + AUpdaterGlobal.AppStatusToString(AppStatus));

                // Read application configuration
                rc = AUpdaterGlobal.LoadAppConfig(pAppConfigFullFileName, pAppConfiDecryptionKey);

                // Show application configuration being updated
                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    AUpdaterGlobal.WriteLog("Calling application info: " + AUpdaterGlobal.CallingAppName + " " + AUpdaterGlobal.AUpdaterAppVersion);
                }

                // TempPath is created only after the app configuration has loaded; BaseTempPath
                // was already created and locked in InitApplication.
                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    // Create temporary folder
                    rc = SystemUtil.CreateFolder(TemporaryFilesManager.TempPath, false);
                }
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }

        // Establish a communication
        private static AUpdaterGlobal.RetCodes EstablishPipe()
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                AppStatus = AUpdaterGlobal.AppStatus.EstablishingPipe;

                AUpdaterGlobal.WriteLog("===== " + AUpdaterGlobal.AppStatusToString(AppStatus));

                // Create comm. data structures
                if (PipeManager.IsPipeAllocated(AUpdaterGlobal.AUpdaterFakeAppName) == true)
                {
                    // The pipe under AUpdaterFakeAppName must already be allocated. The greeting
                    // is the first message to the calling app, and without the pipe the run stops
                    // with ErrorMissingApp.
                    rc = AUpdaterGlobal.SendMessageToCallingApp("Hello!");
                }
                else
                {
                    rc = AUpdaterGlobal.RetCodes.ErrorMissingApp;
                }
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }

        private static AUpdaterGlobal.RetCodes ClosePipe()
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                // Exit is the last pipe message, and CloseApplication lets the temp cleanup go
                // ahead only if sending it succeeded.
                rc = AUpdaterGlobal.SendMessageToCallingApp("Exit");
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }

        private static AUpdaterGlobal.RetCodes InitCommunication()
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                AppStatus = AUpdaterGlobal.AppStatus.CreatingCommunicationModule;

                AUpdaterGlobal.WriteLog("===== " + AUpdaterGlobal.AppStatusToString(AppStatus));

                communication = new Communication();

                // Every later network step uses this object, so a failed Init stops the run before
                // any check.
                rc = communication.Init(600);
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }

        // Check if there is an App version available
        private static AUpdaterGlobal.RetCodes CheckAppVersion(int pAllowedRetries)
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                AppStatus = AUpdaterGlobal.AppStatus.CheckingNewVersion;

                AUpdaterGlobal.WriteLog("===== " + AUpdaterGlobal.AppStatusToString(AppStatus));

                rc = communication.CheckAppVersion();

                if (CallingAppRequiresSynchronization == true)
                {
                    // When synchronization was requested, the calling app gets the RetCodes name
                    // of the check result, whether it succeeded or not.
                    AUpdaterGlobal.SendMessageToCallingApp((rc).ToString());
                }
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }

        // Check if there is a Db version available
        private static AUpdaterGlobal.RetCodes CheckDbVersion(int pAllowedRetries)
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                AppStatus = AUpdaterGlobal.AppStatus.CheckingNewVersion;

                AUpdaterGlobal.WriteLog("===== " + AUpdaterGlobal.AppStatusToString(AppStatus));

                rc = communication.CheckDbVersion();

                if (CallingAppRequiresSynchronization == true)
                {
                    // Same reporting as in CheckAppVersion.
                    AUpdaterGlobal.SendMessageToCallingApp((rc).ToString());
                }
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }

        // Upload App version to Web URL
        private static AUpdaterGlobal.RetCodes UploadDbVersion(int pAllowedRetries)
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                AppStatus = AUpdaterGlobal.AppStatus.CheckingNewVersion;

                AUpdaterGlobal.WriteLog("===== " + AUpdaterGlobal.AppStatusToString(AppStatus));

                // For DbUpload this is the last network step; no download or install follows.
                rc = communication.UploadDbVersion();

                if (CallingAppRequiresSynchronization == true)
                {
                    AUpdaterGlobal.SendMessageToCallingApp((rc).ToString());
                }
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }

        // Download upgrade package
        private static AUpdaterGlobal.RetCodes DownloadUpgradePackage()
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;
            bool exist = false;
            DialogResult dr = DialogResult.None;

            try
            {
                // If exist a previouisly downloaded update, check size and delete it
                if (SystemUtil.FileExists(AUpdaterGlobal.LocalUpgradePackageFile) == true)
                {
                    // A package already on disk is kept only when its length equals
                    // LocalUpgradePackageSize. For example, an expected 1048576 bytes against
                    // 524288 on disk deletes the file and downloads again. Equal sizes skip both
                    // the prompt and the download, and rc stays Ok.
                    var fileInfo = new FileInfo(AUpdaterGlobal.LocalUpgradePackageFile);

                    if (fileInfo.Length != AUpdaterGlobal.LocalUpgradePackageSize)
                    {
                        exist = false;

                        // A failed delete leaves rc not Ok, which skips the prompt and the
                        // download.
                        rc = SystemUtil.DeleteFile(AUpdaterGlobal.LocalUpgradePackageFile);
                    }
                    else
                    {
                        exist = true;
                    }
                }

                if (exist == false)
                {
                    // Ask for donwloading upgrade package
                    if (rc == AUpdaterGlobal.RetCodes.Ok)
                    {
                        fDialog = new frmDialog();

                        rc = fDialog.Init(AUpdaterGlobal.AppConfig.AskDownloadForm, CallingAppChecksUpdateAtStartup);

                        if (rc == AUpdaterGlobal.RetCodes.Ok)
                        {
                            fDialog.Visible = true;
                            // Application.Run blocks on the dialog's message loop until the form
                            // closes; the DialogResult and the startup-check choice are read
                            // afterwards.
                            Application.Run(fDialog);
                            dr = fDialog.DialogResult;
                            CallingAppChecksUpdateAtStartup = fDialog.Checks;
                            AUpdaterGlobal.SendMessageToCallingApp("CHECK_" + CallingAppChecksUpdateAtStartup.ToString());

                            fDialog.Dispose();
                            fDialog = null;
                        }

                        // Any answer other than Yes, including the None left when the dialog's
                        // Init failed, ends as ErrorDownloadRejectedByUser and is reported to the
                        // web service.
                        if (dr != DialogResult.Yes)
                        {
                            rc = AUpdaterGlobal.RetCodes.ErrorDownloadRejectedByUser;
                            communication.ReportToWebService(AUpdaterGlobal.RetCodesToPackageDownloadResult(rc), "0");
                        }
                    }

                    if (rc == AUpdaterGlobal.RetCodes.Ok)
                    {
                        // With no remote package name nothing is downloaded and rc stays Ok, so
                        // the install step still runs.
                        if (AUpdaterGlobal.RemoteUpgradePackageFile != "")
                        {
                            // Download upgrade package
                            AppStatus = AUpdaterGlobal.AppStatus.Downloading;
                            AUpdaterGlobal.WriteLog("===== " + AUpdaterGlobal.AppStatusToString(AppStatus));

                            Thread progressThread;
                            fProgress = new frmProgress();
                            progressThread = new Thread(ShowDownloadProgress);
                            // The progress form runs on its own thread so it can show progress and
                            // take a Cancel while DownloadUpgradePackage blocks this one.
                            progressThread.Start(fProgress);

                            if (rc == AUpdaterGlobal.RetCodes.Ok)
                            {
                                // The handler is attached before the blocking download and removed
                                // in the finally block. Removing a new delegate for the same
                                // static method removes this one, because delegates compare by
                                // target and method.
                                communication.DownloadProgress += new EventHandler<TransferProgressEventArgs>(communication_DownloadProgress);
                                rc = communication.DownloadUpgradePackage();
                                if (fProgress != null)
                                {
                                    // A cancelled transfer becomes a user abort, which Main does
                                    // not record as a failure, only when the progress form ended
                                    // with Cancel; other cancellations keep OperationCancelled.
                                    if (rc == AUpdaterGlobal.RetCodes.OperationCancelled)
                                    {
                                        if (fProgress.DialogResult == DialogResult.Cancel)
                                        {
                                            rc = AUpdaterGlobal.RetCodes.ErrorOperationAbortedByUser;
                                        }
                                    }

                                    fProgress.CloseForm();
                                    fProgress = null;
                                }

                                if (progressThread != null)
                                {
                                    // Waits for the progress thread to finish before the method
                                    // returns.
                                    progressThread.Join();
                                }
                            }
                        }
                    }

                    if (CallingAppRequiresSynchronization == true)
                    {
                        // With synchronization, DbDownload also sends the download result and then
                        // the local package path to the calling app. These messages are not sent
                        // when a matching package was already on disk.
                        if (AUpdaterGlobal.AppConfig.Functionality == AUpdaterGlobal.AUpdaterFunctionality.DbDownload)
                        {
                            AUpdaterGlobal.SendMessageToCallingApp((rc).ToString());
                        }

                        if (AUpdaterGlobal.AppConfig.Functionality == AUpdaterGlobal.AUpdaterFunctionality.DbDownload)
                        {
                            AUpdaterGlobal.SendMessageToCallingApp(AUpdaterGlobal.LocalUpgradePackageFile);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }
            finally
            {
                communication.DownloadProgress -= new EventHandler<TransferProgressEventArgs>(communication_DownloadProgress);
            }

            return rc;
        }

        // The window is created by the caller, which may close it (and drop fProgress) before it shows
        private static void ShowDownloadProgress(object pProgress)
        {
            DialogResult dr = DialogResult.None;
            frmProgress progress = (frmProgress)pProgress;

            // The 1.5-second delay comes before the form is initialized and shown. ShowDialog then
            // runs a modal loop on this thread, and only a Cancel result stops the transfer; any
            // other result just ends the thread.
            Thread.Sleep(1500);
            if (progress.Init(AUpdaterGlobal.AppConfig.DownloadForm) == AUpdaterGlobal.RetCodes.Ok)
            {
                dr = progress.ShowDialog();
            }

            if (dr == DialogResult.Cancel)
            {
                communication.StopDownload();
            }
        }

        private static void communication_DownloadProgress(object sender, TransferProgressEventArgs e)
        {
            // Exceptions from updating the form are swallowed so that a progress error does not
            // reach the download code. The bytes received so far are kept in DownloadedPackageSize
            // as an int.
            if (fProgress != null)
            {
                try
                {
                    fProgress.SetProgress(e.Total, e.Actual);
                    AUpdaterGlobal.DownloadedPackageSize = (int)e.Actual;
                }
                catch
                {
                }
            }
        }

        // Execute package (execute setup)
        private static AUpdaterGlobal.RetCodes ExecutePackage()
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;
            DialogResult dr = DialogResult.None;
            SaveFileDialog saveFileDialog = null;

            try
            {
                // Start upgrade process asking the user ....
                fDialog = new frmDialog();

                // Init here takes only the form configuration, without the startup-check option
                // used for the download prompt.
                rc = fDialog.Init(AUpdaterGlobal.AppConfig.AskInstallForm);

                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    fDialog.Visible = true;
                    Application.Run(fDialog);
                    dr = fDialog.DialogResult;
                    fDialog.Dispose();
                    fDialog = null;
                }

                // No means keep the package instead of installing it. The user picks a place, the
                // chosen and downloaded paths and names go to SystemUtil.MoveFile, and rc becomes
                // a user abort, so nothing runs and no failure is recorded. Every other dialog
                // result leaves rc as it was.
                if (dr == DialogResult.No)
                {
                    saveFileDialog = new SaveFileDialog();

                    saveFileDialog.FileName = SystemUtil.GetFileName_Ext(AUpdaterGlobal.LocalUpgradePackageFile);

                    dr = saveFileDialog.ShowDialog();

                    if (dr == DialogResult.OK)
                    {
                        SystemUtil.MoveFile(SystemUtil.GetFilePath(saveFileDialog.FileName), SystemUtil.GetFilePath(AUpdaterGlobal.LocalUpgradePackageFile), SystemUtil.GetFileName_Ext(saveFileDialog.FileName), SystemUtil.GetFileName_Ext(AUpdaterGlobal.LocalUpgradePackageFile), true);
                    }

                    saveFileDialog.Dispose();

                    rc = AUpdaterGlobal.RetCodes.ErrorOperationAbortedByUser;
                }

                // Report the upgrade to an external URL
                communication.ReportToWebService(rc == AUpdaterGlobal.RetCodes.Ok);

                // Start upgrade process
                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    // The web service has just been told true only when rc was Ok. The calling
                    // applications are ended before the setup runs, and if that fails the package
                    // is not started.
                    AppStatus = AUpdaterGlobal.AppStatus.TerminatingCallingApp;

                    AUpdaterGlobal.WriteLog("===== " + AUpdaterGlobal.AppStatusToString(AppStatus));

                    // End calling process (the caller)
                    rc = AUpdaterGlobal.KillCallingApplications(60);
                }

                // Execute package (execute setup)
                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    AppStatus = AUpdaterGlobal.AppStatus.ExecutingUpdateFile;

                    AUpdaterGlobal.WriteLog("===== " + AUpdaterGlobal.AppStatusToString(AppStatus));

                    Process process = new Process();

                    process.EnableRaisingEvents = false;
                    process.StartInfo = new ProcessStartInfo(@AUpdaterGlobal.LocalUpgradePackageFile);
                    // The runas verb asks Windows to start the setup elevated. The process is not
                    // waited for, so the updater goes on to close while the setup runs.
                    process.StartInfo.Verb = "runas";
                    process.Start();
                }
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }

        // Execute package PostgreSQL Database Update
        private static AUpdaterGlobal.RetCodes ExecuteDbUpgrade()
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;
            DialogResult dr = DialogResult.None;

            try
            {
                // Ask the user ....
                fDialog = new frmDialog();

                // Unlike ExecutePackage, nothing is run here. The user's answer is reported to the
                // web service and, with synchronization, also to the calling app.
                rc = fDialog.Init(AUpdaterGlobal.AppConfig.AskInstallForm);

                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    fDialog.Visible = true;
                    Application.Run(fDialog);
                    dr = fDialog.DialogResult;
                    fDialog.Dispose();
                    fDialog = null;
                }

                // Only No aborts; any other result keeps rc, so a failed Init is reported as a
                // failure.
                if (dr == DialogResult.No)
                {
                    rc = AUpdaterGlobal.RetCodes.ErrorOperationAbortedByUser;
                }

                // Report the upgrade to an external URL
                communication.ReportToWebService(rc == AUpdaterGlobal.RetCodes.Ok);

                if (CallingAppRequiresSynchronization == true)
                {
                    if (AUpdaterGlobal.AppConfig.Functionality == AUpdaterGlobal.AUpdaterFunctionality.DbDownload)
                    {
                        // Send return value
                        AUpdaterGlobal.SendMessageToCallingApp((rc).ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }

        // Close resources
        private static AUpdaterGlobal.RetCodes CloseApplication()
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                AppStatus = AUpdaterGlobal.AppStatus.Terminating;

                AUpdaterGlobal.WriteLog("===== " + AUpdaterGlobal.AppStatusToString(AppStatus));

                AUpdaterGlobal.WriteLog("Application return value = " + AUpdaterGlobal.RetCodesToString(rc));

                // Order matters here. Exit goes to the calling app first, the temp folder is
                // unlocked only if that succeeds, and it is cleaned only if the unlock succeeds,
                // so a failed step leaves the temp files in place.
                rc = ClosePipe();

                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    rc = TemporaryFilesManager.UnlockTempFolder();
                }

                // Pending window messages are processed between unlocking and cleaning.
                Application.DoEvents();

                if (rc == AUpdaterGlobal.RetCodes.Ok)
                {
                    rc = TemporaryFilesManager.CleanTempPath();
                }

                AUpdaterGlobal.WriteLog("-------------------------------------");
                AUpdaterGlobal.WriteLog(AUpdaterGlobal.AUpdaterAppName + " version " + AUpdaterGlobal.AUpdaterAppVersion + ": closing.");
                AUpdaterGlobal.WriteLog("-------------------------------------");

                if (AUpdaterGlobal.Log != null)
                {
                    AUpdaterGlobal.Log.Close();
                }

                // The log is closed last so the closing banner still reaches it; Main writes
                // nothing to it afterwards.
                AUpdaterGlobal.Log = null;
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }
    }
}
