/*
 * Runs an external updater program for three jobs: checking for new application versions,
 * downloading a database backup and uploading one. Each public LookFor method first calls its
 * Prepare method, which writes an updater configuration file to the temp folder. It then checks
 * that the updater executable sits in the execution folder, ends any running copy, opens a named
 * pipe server and starts the updater with the configuration path and key on its command line. When
 * asked to synchronise, it polls the pipe for a fixed series of replies, turning each text reply
 * into the program's own return code. The remaining public methods translate updater enums, return
 * codes and versions into the program's types and back, and two of them are used by the LookFor
 * and Prepare methods themselves.
 */
using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;

using AUpdaterGlobal = AUpdaterCommon.AUpdaterGlobal;

namespace GigaTouch.AUpdater
{
    //------------------------------------------------------------------------------------------------
    // AUpdaterWrapper
    //------------------------------------------------------------------------------------------------
    /// <summary>
    /// Provides methods for application updates.
    /// </summary>
    public static class AUpdaterWrapper
    {
        //--------------------------------------------------------------------------------------------
        // Constants
        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Original name of the updater application.
        /// </summary>
        private const string UpdaterOriginalName = "AUpdater.exe";
        /// <summary>
        /// Fake name of the Application updater application.
        /// </summary>
        private const string AppUpdaterFakeName = "GigaTouchUpdater";
        /// <summary>
        /// Fake name of the Database updater application.
        /// </summary>
        private const string DbUpdaterFakeName = "GigaTouchDbUpdater";
        /// <summary>
        /// Updater configuration file name.
        /// </summary>
        private const string UpdaterConfigurationName = "GigaTouchUpdaterConfig.xml";
        /// <summary>
        /// Updater result file name.
        /// </summary>
        private const string UpdaterResultName = "GigaTouchUpdaterResult.xml";
        /// <summary>
        /// Allowed retries for Pipe connections.
        /// </summary>
        private const int allowedRetries = 60;

        //--------------------------------------------------------------------------------------------
        // Fields
        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Key of the updater configuration file.
        /// </summary>
        private static string UpdaterConfigurationKey = "G4}ï|▒╣¶";

        //--------------------------------------------------------------------------------------------
        // Properties
        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Full file name (including path) for updater.
        /// </summary>
        private static string UpdaterFullFileName
        {
            get
            {
                // Trimming any trailing backslash before joining gives exactly one separator,
                // so "C:\App\" and "C:\App" both yield "C:\App\AUpdater.exe". Path.Combine joins
                // with the system's own separator: Mono starts the updater from its folder only
                // when the name holds no backslash.
                return System.IO.Path.Combine(GigaTouch.GTGlobal.PathManager.ExecutionPath.TrimEnd('\\'), UpdaterOriginalName);
            }
        }
        /// <summary>
        /// Full file name (including path) for updater configuration.
        /// </summary>
        private static string UpdaterConfigurationFullFileName
        {
            get
            {
                // Unlike the updater path, this one is built by concatenating a literal backslash.
                // Trailing backslashes are trimmed first so there is exactly one separator: a temp
                // path of "C:\Temp\" or "C:\Temp" both give "C:\Temp\GigaTouchUpdaterConfig.xml".
                // All three Prepare methods write to this path, and every LookFor method passes
                // the same path to the updater.
                return GigaTouch.GTGlobal.TemporaryFilesManager.TempPath.TrimEnd('\\') + "\\" + UpdaterConfigurationName;
            }
        }
        //--------------------------------------------------------------------------------------------
        // Private methods
        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Prepares the configuration file for searching updates.
        /// </summary>
        /// <param name="pAppName">App name</param>
        /// <param name="pAppVersion">App version</param>
        /// <param name="pAppSuperDalteno">True if has dalteno support</param>
        /// <param name="pAppBetaTester">True if has beta tester support</param>
        /// <param name="pAppSuperUser">True if has super user support</param>
        /// <param name="pActivationCode">Activation code</param>
        /// <returns>Ret code</returns>
        private static GigaTouchGlobal.RetCodes PrepareUpdaterConfigurationForAppDownloads(string pAppName, GTGlobal.FlexibleVersion pAppVersion, bool pAppSuperDalteno, bool pAppBetaTester, bool pAppSuperUser, string pActivationCode)
        {
            // Starts at Ok. On the normal path it is replaced by the mapped result of the save,
            // and in the catch block by the code WriteException returns.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            AUpdaterCommon.AppConfigurationXml updaterConfig = null;


            try
            {
                // The configuration holds the app name, the converted version, the three flags and
                // the activation code. It then holds three localized message sets, in order:
                // ask-to-download with its two option labels, download, and ask-to-install. Last
                // come the pipe name, which LookForAppDownloads also passes to CreatePipeServer,
                // and the AppDownload functionality value.
                updaterConfig = new AUpdaterCommon.AppConfigurationXml(
                    new AUpdaterCommon.AppInfo(pAppName, ConvertFlexibleVersion(pAppVersion), pAppSuperDalteno, pAppBetaTester, pAppSuperUser, pActivationCode),
                    new AUpdaterCommon.FormMessages(Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskDownload_Instructions"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskDownload_OptionPositive"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskDownload_OptionNegative"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskDownload_Positive"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskDownload_Negative")),
                    new AUpdaterCommon.FormMessages(Localization.LocalizationManager.GetString("AUpdaterFormMessages_Download_Instructions"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_Download_Positive"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_Download_Negative")),
                    new AUpdaterCommon.FormMessages(Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskInstall_Instructions"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskInstall_Positive"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskInstall_Negative")),
                    AppUpdaterFakeName,
                    AUpdaterGlobal.AUpdaterFunctionality.AppDownload);

                // The configuration is saved under the temp-folder path together with the key
                // field, and the updater library's return code is mapped by ConvertRetCode. Any
                // updater code that ConvertRetCode leaves unmapped comes back here as Ok.
                ret = ConvertRetCode(new AUpdaterCommon.AppConfiguration(UpdaterConfigurationFullFileName, UpdaterConfigurationKey) { Config = updaterConfig }.Save(true));
            }
            catch (System.Exception ex)
            {
                // An exception from the localisation lookups, the constructors or the save is
                // handed to WriteException, and its returned code becomes the result, so callers
                // get a code rather than an exception.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }
        /// <summary>
        /// Prepares the configuration file for downloading the DB from the server.
        /// </summary>
        /// <param name="pLastSynchronized">Don't download files created after this date</param>
        /// <param name="pDbVersion">Db version</param>
        /// <param name="pAppSuperDalteno">True if has dalteno support</param>
        /// <param name="pAppBetaTester">True if has beta tester support</param>
        /// <param name="pAppSuperUser">True if has super user support</param>
        /// <param name="pActivationCode">Activation code</param>
        /// <returns>Ret code</returns>
        private static GigaTouchGlobal.RetCodes PrepareUpdaterConfigurationForDbDownloads(string pLastSynchronized, GTGlobal.FlexibleVersion pDbVersion, bool pAppSuperDalteno, bool pAppBetaTester, bool pAppSuperUser, string pActivationCode)
        {
            // Same pattern as the app-download preparation: Ok unless the save maps to another
            // code or an exception occurs.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            AUpdaterCommon.AppConfigurationXml updaterConfig = null;


            try
            {
                // The layout matches the app-download configuration, but the first AppInfo field
                // carries pLastSynchronized instead of an app name and the messages come from the
                // Db keys. The pipe name is DbUpdaterFakeName, which LookForDBDownloads uses for
                // its pipe server, and the functionality is DbDownload.
                updaterConfig = new AUpdaterCommon.AppConfigurationXml(
                    new AUpdaterCommon.AppInfo(pLastSynchronized, ConvertFlexibleVersion(pDbVersion), pAppSuperDalteno, pAppBetaTester, pAppSuperUser, pActivationCode),
                    new AUpdaterCommon.FormMessages(Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskDownloadDb_Instructions"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskDownloadDb_OptionPositive"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskDownloadDb_OptionNegative"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskDownloadDb_Positive"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskDownloadDb_Negative")),
                    new AUpdaterCommon.FormMessages(Localization.LocalizationManager.GetString("AUpdaterFormMessages_DownloadDb_Instructions"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_DownloadDb_Positive"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_DownloadDb_Negative")),
                    new AUpdaterCommon.FormMessages(Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskInstallDb_Instructions"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskInstallDb_Positive"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskInstallDb_Negative")),
                    DbUpdaterFakeName,
                    AUpdaterGlobal.AUpdaterFunctionality.DbDownload);

                // The same path is used as by the other Prepare methods, so the configuration
                // written last is the one at that path when the updater is started.
                ret = ConvertRetCode(new AUpdaterCommon.AppConfiguration(UpdaterConfigurationFullFileName, UpdaterConfigurationKey) { Config = updaterConfig }.Save(true));
            }
            catch (System.Exception ex)
            {
                // As in the other Prepare methods, an exception becomes the code returned by
                // WriteException.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }
        /// <summary>
        /// Prepares the configuration file for uploading the DB to the server.
        /// </summary>
        /// <param name="pLastSynchronized">Don't upload files created after this date</param>
        /// <param name="pDbVersion">Db version</param>
        /// <param name="pAppSuperDalteno">True if has dalteno support</param>
        /// <param name="pAppBetaTester">True if has beta tester support</param>
        /// <param name="pAppSuperUser">True if has super user support</param>
        /// <param name="pActivationCode">Activation code</param>
        /// <param name="pToUploadBackup">Backup file to upload</param>
        /// <returns>Ret code</returns>
        private static GigaTouchGlobal.RetCodes PrepareUpdaterConfigurationForDbUploads(string pLastSynchronized, GTGlobal.FlexibleVersion pDbVersion, bool pAppSuperDalteno, bool pAppBetaTester, bool pAppSuperUser, string pActivationCode, string pToUploadBackup)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            AUpdaterCommon.AppConfigurationXml updaterConfig = null;


            try
            {
                // The first two message sets come from the UploadDb keys. The third set, which the
                // other configurations fill with install prompts, carries pToUploadBackup as its
                // first text with two empty strings, so the backup file path travels inside the
                // configuration file. The pipe name is again DbUpdaterFakeName, matching
                // LookForDBUploads.
                updaterConfig = new AUpdaterCommon.AppConfigurationXml(
                    new AUpdaterCommon.AppInfo(pLastSynchronized, ConvertFlexibleVersion(pDbVersion), pAppSuperDalteno, pAppBetaTester, pAppSuperUser, pActivationCode),
                    new AUpdaterCommon.FormMessages(Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskUploadDb_Instructions"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskUploadDb_OptionPositive"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskUploadDb_OptionNegative"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskUploadDb_Positive"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_AskUploadDb_Negative")),
                    new AUpdaterCommon.FormMessages(Localization.LocalizationManager.GetString("AUpdaterFormMessages_UploadDb_Instructions"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_UploadDb_Positive"), Localization.LocalizationManager.GetString("AUpdaterFormMessages_UploadDb_Negative")),
                    new AUpdaterCommon.FormMessages(pToUploadBackup, string.Empty, string.Empty),
                    DbUpdaterFakeName,
                    AUpdaterGlobal.AUpdaterFunctionality.DbUpload);

                // The configuration is saved with the DbUpload functionality; the mapped return
                // code decides whether LookForDBUploads goes on to start the updater.
                ret = ConvertRetCode(new AUpdaterCommon.AppConfiguration(UpdaterConfigurationFullFileName, UpdaterConfigurationKey) { Config = updaterConfig }.Save(true));
            }
            catch (System.Exception ex)
            {
                // An exception here stops LookForDBUploads before it looks for the updater
                // executable.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        //--------------------------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Looks on the server for new available app versions.
        /// </summary>
        /// <param name="pAppName">App name</param>
        /// <param name="pAppVersion">App version</param>
        /// <param name="pAppSuperDalteno">True if has dalteno support</param>
        /// <param name="pAppBetaTester">True if has beta tester support</param>
        /// <param name="pAppSuperUser">True if has super user support</param>
        /// <param name="pActivationCode">Activation code</param>
        /// <param name="pSynchronize">True if need to wait for updater result</param>
        /// <returns>Ret code</returns>
        public static GigaTouchGlobal.RetCodes LookForAppDownloads(string pAppName, GTGlobal.FlexibleVersion pAppVersion, bool pAppSuperDalteno, bool pAppBetaTester, bool pAppSuperUser, string pActivationCode, bool pSynchronize)
        {
            // Stays Ok when pSynchronize is false and every earlier step succeeds. In that case
            // the result only covers writing the configuration, finding the updater and ending an
            // earlier copy, not anything the updater reports.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            System.Diagnostics.Process process = null;
            // Counts poll attempts within one wait. Each wait allows up to allowedRetries (60)
            // attempts 500 ms apart, so about 30 seconds per message.
            int cycles = 0;
            // Holds the last text read from the pipe queue. It is reused by every wait and appears
            // in the log lines.
            string pipeMessage = string.Empty;

            try
            {
                // Write to log
                GigaTouchGlobal.WriteLog("Checking for GigaTouch updates..");

                // Prepare configuration file
                ret = PrepareUpdaterConfigurationForAppDownloads(pAppName, pAppVersion, pAppSuperDalteno, pAppBetaTester, pAppSuperUser, pActivationCode);
                // From here each stage runs only when the previous one left ret at Ok; the first
                // failing code is returned unchanged.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Is updater available?
                    if (SystemUtil.FileExists(UpdaterFullFileName))
                    {
                        // Create and prepare process
                        process = new System.Diagnostics.Process();
                        // The Exited event is not raised; this method does not watch the updater's
                        // exit and relies only on pipe messages.
                        process.EnableRaisingEvents = false;
                        // The arguments are the configuration path, quoted so a temp path with
                        // spaces stays one argument, then the key, then pSynchronize and the
                        // user's CheckForUpgradesOnStartUp setting as bool.ToString text. For
                        // example, with pSynchronize true and the setting false, the tail of the
                        // line is "True False".
                        process.StartInfo = new System.Diagnostics.ProcessStartInfo(UpdaterFullFileName, "\"" + UpdaterConfigurationFullFileName + "\" " + UpdaterConfigurationKey + " " + pSynchronize.ToString() + " " + Program.UserConfig.CheckForUpgradesOnStartUp.ToString());
                        // With UseShellExecute false the executable is started directly as a
                        // process, without going through the shell.
                        process.StartInfo.UseShellExecute = false;

                        // Kill aUpdater, if running
                        ret = GigaTouchGlobal.KillApplications(allowedRetries, UpdaterOriginalName);
                        // The updater is started only when KillApplications returns Ok. Any other
                        // code ends the method with that code, leaving the configuration file
                        // written but no updater started.
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Create pipe server
                            PipeManager.CreatePipeServer(AppUpdaterFakeName);
                            // The one-second pause falls between creating the pipe server and
                            // starting the updater, so the server already exists when the updater
                            // begins.
                            System.Threading.Thread.Sleep(1000);

                            // Start process
                            process.Start();

                            // Save process id
                            Program.StartedProcesses.Add(process.Id);

                            // Should synchronize?
                            if (pSynchronize)
                            {
                                // Wait for Pipe server success
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // In this polling loop, GenericError from GetMessageFromQueue
                                    // means no message yet and the loop keeps waiting. Any other
                                    // code, Ok or an error, ends the wait at once. The handshake
                                    // text itself is not interpreted; only the queue result
                                    // counts.
                                    do
                                    {
                                        cycles++;
                                        System.Threading.Thread.Sleep(500);
                                        ret = PipeManager.GetMessageFromQueue(out pipeMessage);
                                    }
                                    while (ret == GigaTouchGlobal.RetCodes.GenericError && cycles < allowedRetries);

                                    // Timed out?
                                    if (cycles >= allowedRetries)
                                    {
                                        // After 60 attempts the last GenericError is replaced by
                                        // aUpdaterConnectionTimedOut, which is what the log line
                                        // and the caller see.
                                        ret = GigaTouchGlobal.RetCodes.aUpdaterConnectionTimedOut;
                                    }

                                    // Write to log
                                    GigaTouchGlobal.WriteLog("aUpdater handshake result: " + GigaTouchGlobal.RetCodesToString(ret));
                                }

                                // Wait for App Updater messages
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The counter is reset so the second message gets its own full
                                    // 60 attempts rather than what the handshake left over.
                                    cycles = 0;
                                    do
                                    {
                                        cycles++;
                                        System.Threading.Thread.Sleep(500);
                                        ret = PipeManager.GetMessageFromQueue(out pipeMessage);
                                    }
                                    while (ret == GigaTouchGlobal.RetCodes.GenericError && cycles < allowedRetries);

                                    // Timed out?
                                    if (cycles >= allowedRetries)
                                    {
                                        ret = GigaTouchGlobal.RetCodes.aUpdaterConnectionTimedOut;
                                    }

                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // The reply text becomes a return code. For example,
                                        // "NoNewVersionAvailable" in any letter case gives
                                        // NoNewVersionAvailable, while text that
                                        // UpdaterStringRetCodeToRetCode does not list gives Ok.
                                        ret = UpdaterStringRetCodeToRetCode(pipeMessage);
                                    }

                                    // Write to log
                                    GigaTouchGlobal.WriteLog("aUpdater App version search result: " + GigaTouchGlobal.RetCodesToString(ret) + " (" + pipeMessage + ")");
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing updater executable gives FileDoesNotExist. The configuration
                        // file written just before is not removed here.
                        ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception anywhere, including from process.Start, becomes the code returned
                // by WriteException.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // Returns the code of the last stage that ran.
            return ret;
        }
        /// <summary>
        /// Looks on the server for new available db versions.
        /// </summary>
        /// <param name="pLastSynchronized">Don't download files created after this date</param>
        /// <param name="pDbVersion">Db version</param>
        /// <param name="pAppSuperDalteno">True if has dalteno support</param>
        /// <param name="pAppBetaTester">True if has beta tester support</param>
        /// <param name="pAppSuperUser">True if has super user support</param>
        /// <param name="pActivationCode">Activation code</param>
        /// <param name="pSynchronize">True if need to wait for updater result</param>
        /// <param name="pDownloadedBackup">Downloaded backup name and file</param>
        /// <returns>Ret code</returns>
        public static GigaTouchGlobal.RetCodes LookForDBDownloads(string pLastSynchronized, GTGlobal.FlexibleVersion pDbVersion, bool pAppSuperDalteno, bool pAppBetaTester, bool pAppSuperUser, string pActivationCode, bool pSynchronize, out string pDownloadedBackup)
        {
            // As in LookForAppDownloads, Ok is kept when pSynchronize is false and the
            // preparation, lookup and kill steps succeed.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            System.Diagnostics.Process process = null;
            int cycles = 0;
            string pipeMessage = string.Empty;

            // The out parameter is set first, so every early return, failure or exception leaves
            // the caller with an empty string rather than a backup path.
            pDownloadedBackup = string.Empty;

            try
            {
                // Write to log
                GigaTouchGlobal.WriteLog("Checking for Database updates..");

                // Prepare configuration file
                ret = PrepareUpdaterConfigurationForDbDownloads(pLastSynchronized, pDbVersion, pAppSuperDalteno, pAppBetaTester, pAppSuperUser, pActivationCode);
                // The DbDownload configuration must be saved before the updater starts, since its
                // path is passed on the command line.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Is updater available?
                    if (SystemUtil.FileExists(UpdaterFullFileName))
                    {
                        // Create and prepare process
                        process = new System.Diagnostics.Process();
                        process.EnableRaisingEvents = false;
                        // The command line has the same four parts as for app downloads; the
                        // updater's job is taken from the configuration file, not from these
                        // arguments.
                        process.StartInfo = new System.Diagnostics.ProcessStartInfo(UpdaterFullFileName, "\"" + UpdaterConfigurationFullFileName + "\" " + UpdaterConfigurationKey + " " + pSynchronize.ToString() + " " + Program.UserConfig.CheckForUpgradesOnStartUp.ToString());
                        process.StartInfo.UseShellExecute = false;

                        // Kill aUpdater, if running
                        ret = GigaTouchGlobal.KillApplications(allowedRetries, UpdaterOriginalName);
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Create pipe server
                            PipeManager.CreatePipeServer(DbUpdaterFakeName);
                            // The pipe is created under DbUpdaterFakeName, the name stored in the
                            // DbDownload configuration, and given one second before the updater
                            // starts.
                            System.Threading.Thread.Sleep(1000);

                            // Start process
                            process.Start();

                            // Save process id
                            Program.StartedProcesses.Add(process.Id);

                            // Should synchronize?
                            if (pSynchronize)
                            {
                                // Wait for Pipe server success
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The first of six waits in this method. Only the queue result
                                    // of this handshake matters, and its text is not parsed.
                                    do
                                    {
                                        cycles++;
                                        System.Threading.Thread.Sleep(500);
                                        ret = PipeManager.GetMessageFromQueue(out pipeMessage);
                                    }
                                    while (ret == GigaTouchGlobal.RetCodes.GenericError && cycles < allowedRetries);

                                    // Timed out?
                                    if (cycles >= allowedRetries)
                                    {
                                        ret = GigaTouchGlobal.RetCodes.aUpdaterConnectionTimedOut;
                                    }

                                    // Write to log
                                    GigaTouchGlobal.WriteLog("aUpdater handshake result: " + GigaTouchGlobal.RetCodesToString(ret));
                                }

                                // Wait for Db Updater messages
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The second wait reads the search result; for example,
                                    // "NONEWVERSIONAVAILABLE" maps to NoNewVersionAvailable and
                                    // stops the later waits.
                                    cycles = 0;
                                    do
                                    {
                                        cycles++;
                                        System.Threading.Thread.Sleep(500);
                                        ret = PipeManager.GetMessageFromQueue(out pipeMessage);
                                    }
                                    while (ret == GigaTouchGlobal.RetCodes.GenericError && cycles < allowedRetries);

                                    // Timed out?
                                    if (cycles >= allowedRetries)
                                    {
                                        ret = GigaTouchGlobal.RetCodes.aUpdaterConnectionTimedOut;
                                    }

                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        ret = UpdaterStringRetCodeToRetCode(pipeMessage);
                                    }

                                    // Write to log
                                    GigaTouchGlobal.WriteLog("aUpdater DB version search result: " + GigaTouchGlobal.RetCodesToString(ret) + " (" + pipeMessage + ")");
                                }

                                // Wait for Db version check
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The third wait reads the version check result, parsed the
                                    // same way as the search result.
                                    cycles = 0;
                                    do
                                    {
                                        cycles++;
                                        System.Threading.Thread.Sleep(500);
                                        ret = PipeManager.GetMessageFromQueue(out pipeMessage);
                                    }
                                    while (ret == GigaTouchGlobal.RetCodes.GenericError && cycles < allowedRetries);

                                    // Timed out?
                                    if (cycles >= allowedRetries)
                                    {
                                        ret = GigaTouchGlobal.RetCodes.aUpdaterConnectionTimedOut;
                                    }

                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        ret = UpdaterStringRetCodeToRetCode(pipeMessage);
                                    }

                                    // Write to log
                                    GigaTouchGlobal.WriteLog("aUpdater DB version check result: " + GigaTouchGlobal.RetCodesToString(ret) + " (" + pipeMessage + ")");
                                }
                                
                                // Wait for download message
                                if(ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // Shows the localized FollowUpdaterInstructions text before
                                    // the fourth wait, which waits for the download result.
                                    GigaTouchGlobal.BeginWaiting(Localization.LocalizationManager.GetString("FollowUpdaterInstructions"));

                                    // The download wait still allows only the same 60 attempts of
                                    // 500 ms as every other wait.
                                    cycles = 0;
                                    do
                                    {
                                        cycles++;
                                        System.Threading.Thread.Sleep(500);
                                        ret = PipeManager.GetMessageFromQueue(out pipeMessage);
                                    }
                                    while (ret == GigaTouchGlobal.RetCodes.GenericError && cycles < allowedRetries);

                                    // Timed out?
                                    if (cycles >= allowedRetries)
                                    {
                                        ret = GigaTouchGlobal.RetCodes.aUpdaterConnectionTimedOut;
                                    }

                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // Only a reply that maps to Ok lets the method go on to
                                        // read the downloaded file name.
                                        ret = UpdaterStringRetCodeToRetCode(pipeMessage);
                                    }

                                    // Write to log
                                    GigaTouchGlobal.WriteLog("aUpdater DB version download result: " + GigaTouchGlobal.RetCodesToString(ret) + " (" + pipeMessage + ")");
                                }
                                
                                // Wait for file name
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // In the fifth wait the reply text is a file path, not a
                                    // result code, so it is not passed through
                                    // UpdaterStringRetCodeToRetCode.
                                    cycles = 0;
                                    do
                                    {
                                        cycles++;
                                        System.Threading.Thread.Sleep(500);
                                        ret = PipeManager.GetMessageFromQueue(out pipeMessage);
                                    }
                                    while (ret == GigaTouchGlobal.RetCodes.GenericError && cycles < allowedRetries);

                                    // Timed out?
                                    if (cycles >= allowedRetries)
                                    {
                                        ret = GigaTouchGlobal.RetCodes.aUpdaterConnectionTimedOut;
                                    }

                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // Save download file
                                        pDownloadedBackup = GTGlobal.TemporaryFilesManager.TempFileNameWithPath;
                                        // pDownloadedBackup is already set to the temp-file path
                                        // at this point. If pipeMessage does not name an existing
                                        // file, no copy is made and the caller still receives that
                                        // temp path. CopyFile takes the folder and the file name
                                        // of each path as separate arguments.
                                        if(SystemUtil.FileExists(pipeMessage))
                                        {
                                            // Move to the new destination
                                            SystemUtil.CopyFile(SystemUtil.GetFilePath(pDownloadedBackup), SystemUtil.GetFilePath(pipeMessage), SystemUtil.GetFileName_Ext(pDownloadedBackup), SystemUtil.GetFileName_Ext(pipeMessage));
                                        }
                                    }

                                    // Write to log
                                    GigaTouchGlobal.WriteLog("aUpdater DB version downloaded file name: " + pipeMessage + " -> " + pDownloadedBackup);
                                }
                                // Wait for installation message
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The sixth and last wait reads the installation result. Its
                                    // mapped code is what the method returns when every earlier
                                    // stage was Ok.
                                    cycles = 0;
                                    do
                                    {
                                        cycles++;
                                        System.Threading.Thread.Sleep(500);
                                        ret = PipeManager.GetMessageFromQueue(out pipeMessage);
                                    }
                                    while (ret == GigaTouchGlobal.RetCodes.GenericError && cycles < allowedRetries);

                                    // Timed out?
                                    if (cycles >= allowedRetries)
                                    {
                                        ret = GigaTouchGlobal.RetCodes.aUpdaterConnectionTimedOut;
                                    }

                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        ret = UpdaterStringRetCodeToRetCode(pipeMessage);
                                    }

                                    // Write to log
                                    GigaTouchGlobal.WriteLog("aUpdater DB version installation result: " + GigaTouchGlobal.RetCodesToString(ret) + " (" + pipeMessage + ")");
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing updater executable gives FileDoesNotExist, and
                        // pDownloadedBackup stays empty.
                        ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception after the file-name step leaves pDownloadedBackup holding the temp
                // path already assigned.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // The result is the code of the last stage that ran; pDownloadedBackup holds a path
            // only if the file-name step was reached with Ok.
            return ret;
        }
        /// <summary>
        /// Uploads the DBs to the server, if db is newer.
        /// </summary>
        /// <param name="pLastSynchronized">Don't upload files created after this date</param>
        /// <param name="pDbVersion">Db version</param>
        /// <param name="pAppSuperDalteno">True if has dalteno support</param>
        /// <param name="pAppBetaTester">True if has beta tester support</param>
        /// <param name="pAppSuperUser">True if has super user support</param>
        /// <param name="pActivationCode">Activation code</param>
        /// <param name="pSynchronize">True if need to wait for updater result</param>
        /// <param name="pToUploadBackup">Backup file to upload</param>
        /// <returns>Ret code</returns>
        public static GigaTouchGlobal.RetCodes LookForDBUploads(string pLastSynchronized, GTGlobal.FlexibleVersion pDbVersion, bool pAppSuperDalteno, bool pAppBetaTester, bool pAppSuperUser, string pActivationCode, bool pSynchronize, string pToUploadBackup)
        {
            // Ok is kept without synchronisation, as in the other LookFor methods.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            System.Diagnostics.Process process = null;
            int cycles = 0;
            string pipeMessage = string.Empty;

            try
            {
                // Write to log
                GigaTouchGlobal.WriteLog("Checking for Database updates..");

                // Prepare configuration file
                ret = PrepareUpdaterConfigurationForDbUploads(pLastSynchronized, pDbVersion, pAppSuperDalteno, pAppBetaTester, pAppSuperUser, pActivationCode, pToUploadBackup);
                // The upload configuration carries pToUploadBackup. This method waits for only
                // three replies, handshake, search and version check, and reads nothing after
                // them.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Is updater available?
                    if (SystemUtil.FileExists(UpdaterFullFileName))
                    {
                        // Create and prepare process
                        process = new System.Diagnostics.Process();
                        process.EnableRaisingEvents = false;
                        process.StartInfo = new System.Diagnostics.ProcessStartInfo(UpdaterFullFileName, "\"" + UpdaterConfigurationFullFileName + "\" " + UpdaterConfigurationKey + " " + pSynchronize.ToString() + " " + Program.UserConfig.CheckForUpgradesOnStartUp.ToString());
                        process.StartInfo.UseShellExecute = false;

                        // Kill aUpdater, if running
                        ret = GigaTouchGlobal.KillApplications(allowedRetries, UpdaterOriginalName);
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Create pipe server
                            PipeManager.CreatePipeServer(DbUpdaterFakeName);
                            // The pipe name DbUpdaterFakeName is shared with LookForDBDownloads
                            // and matches the name stored in the upload configuration.
                            System.Threading.Thread.Sleep(1000);

                            // Start process
                            process.Start();

                            // Save process id
                            Program.StartedProcesses.Add(process.Id);

                            // Should synchronize?
                            if (pSynchronize)
                            {
                                // Wait for Pipe server success
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The handshake wait, with the same rules: GenericError keeps
                                    // polling, anything else ends the wait, and 60 attempts end in
                                    // a timeout.
                                    do
                                    {
                                        cycles++;
                                        System.Threading.Thread.Sleep(500);
                                        ret = PipeManager.GetMessageFromQueue(out pipeMessage);
                                    }
                                    while (ret == GigaTouchGlobal.RetCodes.GenericError && cycles < allowedRetries);

                                    // Timed out?
                                    if (cycles >= allowedRetries)
                                    {
                                        ret = GigaTouchGlobal.RetCodes.aUpdaterConnectionTimedOut;
                                    }

                                    // Write to log
                                    GigaTouchGlobal.WriteLog("aUpdater handshake result: " + GigaTouchGlobal.RetCodesToString(ret));
                                }

                                // Wait for Db Updater messages
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The second wait reads the search result, mapped through
                                    // UpdaterStringRetCodeToRetCode.
                                    cycles = 0;
                                    do
                                    {
                                        cycles++;
                                        System.Threading.Thread.Sleep(500);
                                        ret = PipeManager.GetMessageFromQueue(out pipeMessage);
                                    }
                                    while (ret == GigaTouchGlobal.RetCodes.GenericError && cycles < allowedRetries);

                                    // Timed out?
                                    if (cycles >= allowedRetries)
                                    {
                                        ret = GigaTouchGlobal.RetCodes.aUpdaterConnectionTimedOut;
                                    }

                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        ret = UpdaterStringRetCodeToRetCode(pipeMessage);
                                    }

                                    // Write to log
                                    GigaTouchGlobal.WriteLog("aUpdater DB version search result: " + GigaTouchGlobal.RetCodesToString(ret) + " (" + pipeMessage + ")");
                                }

                                // Wait for Db version check
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // The third and last wait reads the version check result; its
                                    // mapped code is what the method returns when the earlier
                                    // stages succeed.
                                    cycles = 0;
                                    do
                                    {
                                        cycles++;
                                        System.Threading.Thread.Sleep(500);
                                        ret = PipeManager.GetMessageFromQueue(out pipeMessage);
                                    }
                                    while (ret == GigaTouchGlobal.RetCodes.GenericError && cycles < allowedRetries);

                                    // Timed out?
                                    if (cycles >= allowedRetries)
                                    {
                                        ret = GigaTouchGlobal.RetCodes.aUpdaterConnectionTimedOut;
                                    }

                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        ret = UpdaterStringRetCodeToRetCode(pipeMessage);
                                    }

                                    // Write to log
                                    GigaTouchGlobal.WriteLog("aUpdater DB version check result: " + GigaTouchGlobal.RetCodesToString(ret) + " (" + pipeMessage + ")");
                                }
                            }
                        }
                    }
                    else
                    {
                        // A missing updater executable gives FileDoesNotExist; the saved
                        // configuration, including the backup path, is not removed here.
                        ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // An exception becomes the code returned by WriteException.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // No later upload or installation reply is read, so the result reflects the updater
            // only up to the version check.
            return ret;
        }

        //--------------------------------------------------------------------------------------------
        // Public conversion methods
        //--------------------------------------------------------------------------------------------
        /// <summary>
        /// Converts a AUpdaterGlobal.RetCodes to an GigaTouchGlobal.RetCodes.
        /// </summary>
        /// <param name="pSource">Source</param>
        /// <returns>Result</returns>
        public static GigaTouchGlobal.RetCodes ConvertRetCode(AUpdaterGlobal.RetCodes pSource)
        {
            // Ok is both the starting value and the result for every source code that the switch
            // leaves without an assignment.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Each code assigned below maps to the member of the same name, with no change of
            // meaning. The cases from ApplicationIsRunning through CannotParseServerData, and
            // default, assign nothing, so those updater codes come back as Ok.
            switch (pSource)
            {
                case AUpdaterGlobal.RetCodes.BadArguments:
                    ret = GigaTouchGlobal.RetCodes.BadArguments;
                    break;
                case AUpdaterGlobal.RetCodes.CannotCreateFile:
                    ret = GigaTouchGlobal.RetCodes.CannotCreateFile;
                    break;
                case AUpdaterGlobal.RetCodes.CannotCreateFileOrFolder:
                    ret = GigaTouchGlobal.RetCodes.CannotCreateFileOrFolder;
                    break;
                case AUpdaterGlobal.RetCodes.CannotCreateFolder:
                    ret = GigaTouchGlobal.RetCodes.CannotCreateFolder;
                    break;
                case AUpdaterGlobal.RetCodes.CannotDeleteFile:
                    ret = GigaTouchGlobal.RetCodes.CannotDeleteFile;
                    break;
                case AUpdaterGlobal.RetCodes.CannotDeleteFileOrFolder:
                    ret = GigaTouchGlobal.RetCodes.CannotDeleteFileOrFolder;
                    break;
                case AUpdaterGlobal.RetCodes.CannotDeleteFolder:
                    ret = GigaTouchGlobal.RetCodes.CannotDeleteFolder;
                    break;
                case AUpdaterGlobal.RetCodes.CannotDownloadRedirectionary:
                    ret = GigaTouchGlobal.RetCodes.CannotDownloadRedirectionary;
                    break;
                case AUpdaterGlobal.RetCodes.CannotDownloadRepositoryMap:
                    ret = GigaTouchGlobal.RetCodes.CannotDownloadRepositoryMap;
                    break;
                case AUpdaterGlobal.RetCodes.CannotDownloadUpgradePackage:
                    ret = GigaTouchGlobal.RetCodes.CannotDownloadUpgradePackage;
                    break;
                case AUpdaterGlobal.RetCodes.CannotEstablishPipe:
                    ret = GigaTouchGlobal.RetCodes.CannotEstablishPipe;
                    break;
                case AUpdaterGlobal.RetCodes.CannotExecuteUpdateFile:
                    ret = GigaTouchGlobal.RetCodes.CannotExecuteUpdateFile;
                    break;
                case AUpdaterGlobal.RetCodes.CannotReadRedirectionary:
                    ret = GigaTouchGlobal.RetCodes.CannotReadRedirectionary;
                    break;
                case AUpdaterGlobal.RetCodes.CannotReadRepositoryMap:
                    ret = GigaTouchGlobal.RetCodes.CannotReadRepositoryMap;
                    break;
                case AUpdaterGlobal.RetCodes.CannotReadUpgradePackage:
                    ret = GigaTouchGlobal.RetCodes.CannotReadUpgradePackage;
                    break;
                case AUpdaterGlobal.RetCodes.CopyFailed:
                    ret = GigaTouchGlobal.RetCodes.CopyFailed;
                    break;
                case AUpdaterGlobal.RetCodes.DownloadFailed:
                    ret = GigaTouchGlobal.RetCodes.DownloadFailed;
                    break;
                case AUpdaterGlobal.RetCodes.Exception:
                    ret = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case AUpdaterGlobal.RetCodes.Exception_FileInUse:
                    ret = GigaTouchGlobal.RetCodes.Exception_FileInUse;
                    break;
                case AUpdaterGlobal.RetCodes.FileDoesNotExist:
                    ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                    break;
                case AUpdaterGlobal.RetCodes.FileExists:
                    ret = GigaTouchGlobal.RetCodes.FileExists;
                    break;
                case AUpdaterGlobal.RetCodes.FolderDoesNotExist:
                    ret = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
                    break;
                case AUpdaterGlobal.RetCodes.FolderExists:
                    ret = GigaTouchGlobal.RetCodes.FolderExists;
                    break;
                case AUpdaterGlobal.RetCodes.GenericError:
                    ret = GigaTouchGlobal.RetCodes.GenericError;
                    break;
                case AUpdaterGlobal.RetCodes.Idle:
                    ret = GigaTouchGlobal.RetCodes.Idle;
                    break;
                case AUpdaterGlobal.RetCodes.InitProblems:
                    ret = GigaTouchGlobal.RetCodes.InitProblems;
                    break;
                case AUpdaterGlobal.RetCodes.LogFileError:
                    ret = GigaTouchGlobal.RetCodes.LogFileError;
                    break;
                case AUpdaterGlobal.RetCodes.NoNewVersionAvailable:
                    ret = GigaTouchGlobal.RetCodes.NoNewVersionAvailable;
                    break;
                case AUpdaterGlobal.RetCodes.Ok:
                    ret = GigaTouchGlobal.RetCodes.Ok;
                    break;
                case AUpdaterGlobal.RetCodes.OperationCancelled:
                    ret = GigaTouchGlobal.RetCodes.OperationCancelled;
                    break;
                case AUpdaterGlobal.RetCodes.OperationTimeout:
                    ret = GigaTouchGlobal.RetCodes.OperationTimeout;
                    break;
                case AUpdaterGlobal.RetCodes.UpdateFileNotFound:
                    ret = GigaTouchGlobal.RetCodes.UpdateFileNotFound;
                    break;
                // From here on the cases only break. An updater result such as
                // CannotEstablishConnection therefore reaches callers of ConvertRetCode, including
                // the three Prepare methods, as Ok.
                case AUpdaterGlobal.RetCodes.ApplicationIsRunning:
                    break;
                case AUpdaterGlobal.RetCodes.CannotBackupFile:
                    break;
                case AUpdaterGlobal.RetCodes.CannotBackupFileOrFolder:
                    break;
                case AUpdaterGlobal.RetCodes.CannotBackupFolder:
                    break;
                case AUpdaterGlobal.RetCodes.CannotDecompressFile:
                    break;
                case AUpdaterGlobal.RetCodes.CannotDownloadFile:
                    break;
                case AUpdaterGlobal.RetCodes.CannotDownloadMap:
                    break;
                case AUpdaterGlobal.RetCodes.CannotDownloadRemote:
                    break;
                case AUpdaterGlobal.RetCodes.CannotEstablishConnection:
                    break;
                case AUpdaterGlobal.RetCodes.CannotExecuteProcessGiveRights:
                    break;
                case AUpdaterGlobal.RetCodes.CannotExecuteProcessWithRedirection:
                    break;
                case AUpdaterGlobal.RetCodes.CannotGetRemoteConfigurationFile:
                    break;
                case AUpdaterGlobal.RetCodes.CannotGetRemoteProgramConfigurationFile:
                    break;
                case AUpdaterGlobal.RetCodes.CannotLoadRemoteProgramConfigurationFile:
                    break;
                case AUpdaterGlobal.RetCodes.CannotMoveFile:
                    break;
                case AUpdaterGlobal.RetCodes.CannotMoveFileOrFolder:
                    break;
                case AUpdaterGlobal.RetCodes.CannotMoveFolder:
                    break;
                case AUpdaterGlobal.RetCodes.CannotOpenArchive:
                    break;
                case AUpdaterGlobal.RetCodes.CannotOpenArchiveEntry:
                    break;
                case AUpdaterGlobal.RetCodes.CannotOpenRemoteFolder:
                    break;
                case AUpdaterGlobal.RetCodes.CannotOpenRemoteShell:
                    break;
                case AUpdaterGlobal.RetCodes.CannotParseConfiguration:
                    break;
                case AUpdaterGlobal.RetCodes.CannotParseServerData:
                    break;
                // Codes not listed at all also keep the initial Ok.
                default:
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Converts a AUpdaterGlobal.AppStatus to an GigaTouchGlobal.AUpdaterStatus.
        /// </summary>
        /// <param name="pSource">Source</param>
        /// <returns>Result</returns>
        public static GigaTouchGlobal.AUpdaterStatus ConvertAUpdaterStatus(AUpdaterGlobal.AppStatus pSource)
        {
            // None is the result for the AppStatus.None case and for any value the switch does not
            // list.
            GigaTouchGlobal.AUpdaterStatus ret = GigaTouchGlobal.AUpdaterStatus.None;

            // Each listed status maps to the member of the same name in AUpdaterStatus.
            switch (pSource)
            {
                case AUpdaterGlobal.AppStatus.CheckingNewVersion:
                    ret = GigaTouchGlobal.AUpdaterStatus.CheckingNewVersion;
                    break;
                case AUpdaterGlobal.AppStatus.CheckingParams:
                    ret = GigaTouchGlobal.AUpdaterStatus.CheckingParams;
                    break;
                case AUpdaterGlobal.AppStatus.CreatingCommunicationModule:
                    ret = GigaTouchGlobal.AUpdaterStatus.CreatingCommunicationModule;
                    break;
                case AUpdaterGlobal.AppStatus.Downloading:
                    ret = GigaTouchGlobal.AUpdaterStatus.Downloading;
                    break;
                case AUpdaterGlobal.AppStatus.EstablishingPipe:
                    ret = GigaTouchGlobal.AUpdaterStatus.EstablishingPipe;
                    break;
                case AUpdaterGlobal.AppStatus.ExecutingUpdateFile:
                    ret = GigaTouchGlobal.AUpdaterStatus.ExecutingUpdateFile;
                    break;
                case AUpdaterGlobal.AppStatus.FindingUpdateFile:
                    ret = GigaTouchGlobal.AUpdaterStatus.FindingUpdateFile;
                    break;
                case AUpdaterGlobal.AppStatus.Init:
                    ret = GigaTouchGlobal.AUpdaterStatus.Init;
                    break;
                case AUpdaterGlobal.AppStatus.None:
                    ret = GigaTouchGlobal.AUpdaterStatus.None;
                    break;
                case AUpdaterGlobal.AppStatus.Start:
                    ret = GigaTouchGlobal.AUpdaterStatus.Start;
                    break;
                case AUpdaterGlobal.AppStatus.Terminating:
                    ret = GigaTouchGlobal.AUpdaterStatus.Terminating;
                    break;
                case AUpdaterGlobal.AppStatus.TerminatingCallingApp:
                    ret = GigaTouchGlobal.AUpdaterStatus.TerminatingCallingApp;
                    break;
                default:
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Converts a AUpdaterGlobal.TransferStatus to an GigaTouchGlobal.TransferStatus.
        /// </summary>
        /// <param name="pSource">Source</param>
        /// <returns>Result</returns>
        public static GigaTouchGlobal.TransferStatus ConvertTransferStatus(AUpdaterGlobal.TransferStatus pSource)
        {
            // None covers both the None case and any value outside the five listed.
            GigaTouchGlobal.TransferStatus ret = GigaTouchGlobal.TransferStatus.None;

            // Each of the five listed states maps to its same-named counterpart.
            switch (pSource)
            {
                case AUpdaterGlobal.TransferStatus.Error:
                    ret = GigaTouchGlobal.TransferStatus.Error;
                    break;
                case AUpdaterGlobal.TransferStatus.None:
                    ret = GigaTouchGlobal.TransferStatus.None;
                    break;
                case AUpdaterGlobal.TransferStatus.Ok:
                    ret = GigaTouchGlobal.TransferStatus.Ok;
                    break;
                case AUpdaterGlobal.TransferStatus.Start:
                    ret = GigaTouchGlobal.TransferStatus.Start;
                    break;
                case AUpdaterGlobal.TransferStatus.Transferring:
                    ret = GigaTouchGlobal.TransferStatus.Transferring;
                    break;
                default:
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Converts a AUpdaterGlobal.RemoteFileSecurity to an GigaTouchGlobal.RemoteFileSecurity.
        /// </summary>
        /// <param name="pSource">Source</param>
        /// <returns>Result</returns>
        public static GigaTouchGlobal.RemoteFileSecurity ConvertRemoteFileSecurity(AUpdaterGlobal.RemoteFileSecurity pSource)
        {
            // With no default branch, a value other than Everyone or SuperUser keeps this initial
            // Everyone.
            GigaTouchGlobal.RemoteFileSecurity ret = GigaTouchGlobal.RemoteFileSecurity.Everyone;

            // There are only two cases, each mapped to the same-named member.
            switch (pSource)
            {
                case AUpdaterGlobal.RemoteFileSecurity.Everyone:
                    ret = GigaTouchGlobal.RemoteFileSecurity.Everyone;
                    break;
                case AUpdaterGlobal.RemoteFileSecurity.SuperUser:
                    ret = GigaTouchGlobal.RemoteFileSecurity.SuperUser;
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Converts a AUpdaterGlobal.FileCategory to an GigaTouchGlobal.FileCategory.
        /// </summary>
        /// <param name="pSource">Source</param>
        /// <returns>Result</returns>
        public static GigaTouchGlobal.FileCategory ConvertTransferStatus(AUpdaterGlobal.FileCategory pSource)
        {
            // Documentation is both the mapping for Documentation and the fallback for unlisted
            // categories. This overload takes a FileCategory even though it shares the
            // transfer-status method's name.
            GigaTouchGlobal.FileCategory ret = GigaTouchGlobal.FileCategory.Documentation;

            // The four listed categories each map to the same-named member.
            switch (pSource)
            {
                case AUpdaterGlobal.FileCategory.Documentation:
                    ret = GigaTouchGlobal.FileCategory.Documentation;
                    break;
                case AUpdaterGlobal.FileCategory.Prerequisite:
                    ret = GigaTouchGlobal.FileCategory.Prerequisite;
                    break;
                case AUpdaterGlobal.FileCategory.Setup:
                    ret = GigaTouchGlobal.FileCategory.Setup;
                    break;
                case AUpdaterGlobal.FileCategory.Upgrade:
                    ret = GigaTouchGlobal.FileCategory.Upgrade;
                    break;
                default:
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Converts a FlexibleVersion (AUpdater version) to an FlexibleVersion (Gigatouch version).
        /// </summary>
        /// <param name="pSource">Source</param>
        /// <returns>Result</returns>
        public static GTGlobal.FlexibleVersion ConvertFlexibleVersion(AUpdaterCommon.FlexibleVersion pSource)
        {
            // A null source returns the program's default version value instead of throwing.
            GTGlobal.FlexibleVersion ret = GigaTouchGlobal.DefaultValue_Version;

            if (pSource != null)
            {
                // Only Major, Minor and Build are carried over. For example, a source of 2.5.17
                // becomes 2.5.17 in the other type, and any other parts of the version are not
                // passed.
                ret = new GTGlobal.FlexibleVersion(pSource.Major, pSource.Minor, pSource.Build);
            }

            return ret;
        }
        /// <summary>
        /// Converts a FlexibleVersion (Gigatouch version) to an FlexibleVersion (AUpdater version.
        /// </summary>
        /// <param name="pSource">Source</param>
        /// <returns>Result</returns>
        public static AUpdaterCommon.FlexibleVersion ConvertFlexibleVersion(GTGlobal.FlexibleVersion pSource)
        {
            // A null source gives the updater library's default version value; the Prepare methods
            // rely on this when they convert the version they are given.
            AUpdaterCommon.FlexibleVersion ret = AUpdaterGlobal.DefaultValue_Version;

            if (pSource != null)
            {
                // The same three parts, Major, Minor and Build, are copied in this direction, so
                // converting there and back keeps those three.
                ret = new AUpdaterCommon.FlexibleVersion(pSource.Major, pSource.Minor, pSource.Build);
            }

            return ret;
        }
        /// <summary>
        /// Converts a string (updater string) to an GigaTouchGlobal.RetCodes (App ret code).
        /// </summary>
        /// <param name="pString">String</param>
        /// <returns>RetCodes</returns>
        public static GigaTouchGlobal.RetCodes UpdaterStringRetCodeToRetCode(string pString)
        {
            // Ok is the result for "OK" and for any text not listed, including an empty string.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // The reply text is upper-cased before matching, so "Ok", "ok" and "OK" all match. A
            // null reply would throw, and in the LookFor methods that exception is caught and
            // turned into WriteException's code.
            switch (pString.ToUpper())
            {
                case "OK":
                    ret = GigaTouchGlobal.RetCodes.Ok;
                    break;
                // This reply maps to NoConnection, not to the same-named
                // CannotDownloadRedirectionary code that ConvertRetCode uses.
                case "CANNOTDOWNLOADREDIRECTIONARY":
                    ret = GigaTouchGlobal.RetCodes.NoConnection;
                    break;
                case "NONEWVERSIONAVAILABLE":
                    ret = GigaTouchGlobal.RetCodes.NoNewVersionAvailable;
                    break;
                case "EXCEPTION":
                    ret = GigaTouchGlobal.RetCodes.Exception;
                    break;
                case "CANNOTESTABLISHPIPE":
                    ret = GigaTouchGlobal.RetCodes.CannotEstablishPipe;
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Converts a string (updater string) to an bool (check at startup).
        /// </summary>
        /// <param name="pString">String</param>
        /// <returns>ChecksUpdatesAtStartup</returns>
        public static AUpdaterGlobal.ChecksUpdatesAtStartup UpdaterStringCheckAtStartupToBool(string pString)
        {
            // Despite the name, the result is a three-state value: text that is not recognised
            // returns Unknown rather than No.
            AUpdaterGlobal.ChecksUpdatesAtStartup ret = AUpdaterGlobal.ChecksUpdatesAtStartup.Unknown;

            // The text is upper-cased before matching, so "Yes", "true" and "Check_Yes" all give
            // Yes. Each answer has three accepted spellings, and a null argument would throw.
            switch (pString.ToUpper())
            {
                case "CHECK_YES":
                case "YES":
                case "TRUE":
                    ret = AUpdaterGlobal.ChecksUpdatesAtStartup.Yes;
                    break;
                case "CHECK_NO":
                case "NO":
                case "FALSE":
                    ret = AUpdaterGlobal.ChecksUpdatesAtStartup.No;
                    break;
            }

            // The result is Yes, No or Unknown.
            return ret;
        }
    }
}
