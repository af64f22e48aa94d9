/*
 * Starts the application in one of two modes: with no arguments it shows the main form, and with
 * any argument it runs a single command on a hidden form and exits. Main attaches to the parent
 * console and shows a splash screen in GUI mode. It then calls InitApplication, which runs a fixed
 * chain of steps, each only while the shared return code is still Ok: user folder, global
 * configuration, log, security flags, the other configurations, localization, temp folder,
 * repository, embedded resources, change log and old-format MMIs. On success Main builds frmMain
 * and either runs its message loop or hands args to CommandLineManager. CloseApplication then
 * kills recorded child processes, unlocks and cleans the temp folder and closes the log. The
 * static fields hold the configuration objects, logger, role flags and process list the rest of
 * the program reads, and the final ApplicationResult, cast to int, becomes the process exit code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace GigaTouch
{
    /// <summary>
    /// Holds process-wide state as public static fields, so any part of the program can read the
    /// configuration objects, logger and flags once InitApplication has set them. Before that they
    /// keep their declared defaults of null or false.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Attach to the console of the parent process.
        /// </summary>
        const int ATTACH_PARENT_PROCESS = -1;

        /// <summary>
        /// Win32 call that binds this windowed process to a console. Passing ATTACH_PARENT_PROCESS
        /// (-1) picks the console of the process that launched it, so Console.WriteLine output in
        /// command-line mode reaches the calling shell. Main ignores the bool result.
        /// </summary>
        [DllImport("kernel32.dll")]
        static extern bool AttachConsole(int dwProcessId);

        /// <summary>
        /// Λίστα με process Ids που τερματίζονται κατά το κλείσιμο της εφαρμογής.
        /// </summary>
        private static List<int> startedProcesses = null;
        /// <summary>
        /// Wraps the list that Main creates empty just before InitApplication. Other code records
        /// child process ids here, and CloseApplication kills any of them still running at exit.
        /// Until Main creates it the value is null.
        /// </summary>
        public static List<int> StartedProcesses { get => startedProcesses; set => startedProcesses = value; }

        /// <summary>
        /// Handle main form
        /// </summary>
        public static frmMain fMain;

        /// <summary>
        /// Global logger.
        /// </summary>
        public static CALoggerMt Log = null;

        /// <summary>
        /// User configuration file.
        /// </summary>
        public static GigaTouch.ConfigurationFile.UserConfiguration UserConfig = null;

        /// <summary>
        /// Global configuration file.
        /// </summary>
        public static GigaTouch.ConfigurationFile.GlobalConfiguration GlobalConfig = null;

        /// <summary>
        /// Network configuration file.
        /// </summary>
        public static GigaTouch.ConfigurationFile.NetworkConfiguration NetworkConfig = null;

        /// <summary>
        /// Projects configuration file.
        /// </summary>
        public static GigaTouch.ConfigurationFile.ProjectsConfiguration ProjectsConfig = null;

        /// <summary>
        /// Security manager.
        /// </summary>
        public static GigaTouchSecurity Security = null;

        /// <summary>
        /// Selects the old Micro operating system.
        /// </summary>
        public static bool GTRedux = false;

        /// <summary>
        /// Selects Super Dalteno operation.
        /// </summary>
        public static bool SuperDalteno = false;

        /// <summary>
        /// Selects BetaTester operation.
        /// </summary>
        public static bool BetaTester = false;

        /// <summary>
        /// Selects SuperUser operation.
        /// </summary>
        public static bool SuperUser = false;

        /// <summary>
        /// Is Windows version Vista (and newer)?
        /// </summary>
        public static bool SystemSupportsEnhancedFeatures = false;

        /// <summary>
        /// User requested cancel.
        /// </summary>
        public static bool CancelOperationRequested = false;

        /// <summary>
        /// Λίστα με αρχεία MMI που δεν βρίσκονται όπου αναμένεται να είναι.
        /// </summary>
        public static List<string> OutOfRepositoryMMIs = null;

        /// <summary>
        /// Δήλωση Command Line operation. Δεν εμφανίζεται η φόρμα, εκτελείται η εντολή και κλείνει η εφαρμογή.
        /// </summary>
        public static bool CommandLineMode = false;

        /// <summary>
        /// Το ιστορικό "ΝΕΑ στο GigaTouch".
        /// </summary>
        public static ChangeLog ChangeLog = null;

        /// <summary>
        /// Είναι True όταν έγινε αλλαγή του version κατά την εκκίνηση της εφαρμογής.
        /// </summary>
        public static bool VersionChanged = false;

        //Splash screen file name
        private const string SplashFile = "SplashScreen.dll";

        //Show splash
        private static bool showSplash = true;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            // ret carries the detailed step code from InitApplication and frmMain.Init.
            // applicationResult is the coarser category that becomes the exit code, and it starts
            // at Ok so a normal run exits with (int)Ok.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.ApplicationResult applicationResult = GigaTouchGlobal.ApplicationResult.Ok;
            // Filled only by CommandLineManager.ExecuteCommand. If it stays empty, no ': ' suffix
            // is printed after the result at the end of Main.
            string message = "";

            // Outer guard. An exception that no inner block catches is shown in a message box, and
            // execution still falls through to splash closing and Environment.Exit with the
            // current applicationResult.
            try
            {
                try
                {
                    // Visual styles and the text rendering default must be set before any window
                    // is created, so this runs before the splash screen and frmMain.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    //Σύνδεση με την κονσόλα της γονικής διεργασίας (kernel32 υπάρχει μόνο στα Windows)
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT) AttachConsole(ATTACH_PARENT_PROCESS);
                    // The blank lines and banner separate this program's output from the shell
                    // prompt when a parent console was attached. Without an attached console these
                    // writes show nowhere.
                    Console.WriteLine(System.Environment.NewLine);
                    Console.WriteLine(System.Environment.NewLine);
                    // The banner uses the application name and GTVersionString. It is printed in
                    // both modes, so a GUI launch from a shell writes it to that console too.
                    Console.WriteLine(GigaTouchGlobal.GTAppName + @" " + GigaTouch.GTGlobal.VersionManager.GTVersionString);
                    Console.WriteLine(@"======================================");
                }
                catch (Exception e)
                {
                    // A failure in console or style setup is only reported, and startup continues.
                    MessageBox.Show(@"Exception Application: " + e.Message + @"(" + e.InnerException + @")");
                }

                // Built later, in command-line mode only, as the comma-separated argument list
                // written to the log.
                string argsLog = "";

                //Null or empty arguments?
                if (args != null)
                {
                    // Any non-empty argument array switches to command-line mode, while a null or
                    // empty array keeps GUI mode. For example, one argument "x" sets
                    // CommandLineMode, which hides the splash, skips NetworkConfig and MMI loading
                    // in InitApplication, and runs the command instead of the form loop.
                    if (args.Length != 0)
                    {
                        if (args.Length != 0)
                        {
                            CommandLineMode = true;
                        }
                    }
                }

                // showSplash is the switch every later splash update checks, so splash messages
                // are sent only in GUI mode.
                showSplash = !CommandLineMode;

                //Show splash screen
                if (showSplash)
                {
                    // Shown before InitApplication so the progress messages sent during
                    // initialization have a window to update.
                    StartSplashScreen();
                }

                // Created here so the list exists before any startup code records a process id in
                // it.
                startedProcesses = new List<int>();

                //Initialize
                ret = InitApplication();
                // Maps an InitApplication failure to an exit category. Exception keeps its own
                // category, and every other non-Ok code counts as InitializationProblems.
                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (ret == GigaTouchGlobal.RetCodes.Exception)
                    {
                        applicationResult = GigaTouchGlobal.ApplicationResult.Exception;
                    }
                    else
                    {
                        applicationResult = GigaTouchGlobal.ApplicationResult.InitializationProblems;
                    }
                }
                //Επαναλάβαμε τον προηγούμενο έλεγχο με ένα if, ε, και τι να κάνουμε!
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Form creation and frmMain.Init have their own guard, so a crash here still
                    // reaches CloseApplication and produces an exit code.
                    try
                    {
                        if (showSplash)
                        {
                            // Progress 7 follows the values 0 to 6 sent earlier by
                            // StartSplashScreen and InitApplication, so the splash shows the last
                            // stage before the form appears.
                            SplashScreenSpace.MessageListener.Instance.ReceiveActivity(@"READY!");
                            if (CommandLineMode)
                            {
                                SplashScreenSpace.MessageListener.Instance.ReceiveMessage(@"Executing command");
                            }
                            else
                            {
                                SplashScreenSpace.MessageListener.Instance.ReceiveMessage(@"Starting");
                            }
                            SplashScreenSpace.MessageListener.Instance.ReceiveProgress(7);
                        }

                        // The form is created in both modes because CommandLineManager receives it
                        // to carry out the command.
                        fMain = new frmMain();
                        // Init's return code decides below whether the form loop runs, a command
                        // is executed, or the initialization popup is shown.
                        ret = fMain.Init();

                        //Όψις της φόρμας του GigaTouch.
                        if (!CommandLineMode)
                        {
                            // Only GUI mode makes the form visible. In command-line mode it stays
                            // hidden while the command works through it.
                            fMain.Visible = true;
                        }
                        else
                        {
                            fMain.Visible = false;
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception while creating or initializing the form becomes an
                        // Exception result. Because ret is set to Exception too, the next block
                        // skips Run and takes the failure branch.
                        MessageBox.Show(@"Exception Main: " + e.Message + @"(" + e.InnerException + @")");
                        ret = GigaTouchGlobal.RetCodes.Exception;
                        applicationResult = GigaTouchGlobal.ApplicationResult.Exception;
                    }

                    try
                    {
                        // Runs only when both InitApplication and frmMain.Init returned Ok.
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            if (!CommandLineMode)
                            {
                                // Blocks on the WinForms message loop until the main form closes.
                                // applicationResult stays Ok unless Run throws.
                                Application.Run(fMain);
                            }
                            else
                            {
                                // Joins the arguments with ', ', so args {"a", "b"} gives "a, b"
                                // and the log records the exact command that was run.
                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (argsLog != "")
                                    {
                                        argsLog += ", ";
                                    }
                                    argsLog += args[i];
                                }

                                if (Program.Log != null)
                                {
                                    Program.Log.Write(@"Application event args: " + argsLog);
                                }

                                // The command's own ApplicationResult replaces Ok and becomes the
                                // exit code. The text it returns in message is printed to the
                                // console at the end of Main.
                                applicationResult = GigaTouch.GTGlobal.CommandLineManager.ExecuteCommand(args, fMain, out message);
                            }
                        }
                        else
                        {
                            // Reached when frmMain.Init did not return Ok. Exception maps to
                            // Exception, and any other code maps to InitializationProblems.
                            applicationResult = (ret == GigaTouchGlobal.RetCodes.Exception) ? GigaTouchGlobal.ApplicationResult.Exception : GigaTouchGlobal.ApplicationResult.InitializationProblems;
                            // FailButTraced is the one code for which the popup and the log line
                            // are skipped. Every other failure shows its text and suggested
                            // solution.
                            if (ret != GigaTouchGlobal.RetCodes.FailButTraced)
                            {
                                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(null, Localization.LocalizationManager.GetString(@"MainFormInitialization"), Localization.LocalizationManager.GetString(@"InitializationProblems") + System.Environment.NewLine + GigaTouchGlobal.RetCodesToString(ret) + System.Environment.NewLine + GigaTouchGlobal.RetCodesToSolution(ret), true);
                                Program.Log.Write(@"Initialization problems: " + GigaTouchGlobal.RetCodesToString(ret));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception from the form loop or the command is reported and counted
                        // as Exception for the exit code.
                        MessageBox.Show(@"Exception Run: " + e.Message + @"(" + e.InnerException + @")");
                        applicationResult = GigaTouchGlobal.ApplicationResult.Exception;
                    }
                }
                else
                {
                    try
                    {
                        // InitApplication failed. In either mode the user gets a popup with the
                        // failing code's text and its suggested solution, and applicationResult
                        // keeps the category chosen above.
                        GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(null, Localization.LocalizationManager.GetString(@"ApplicationInitialization"), Localization.LocalizationManager.GetString(@"InitializationProblems") + System.Environment.NewLine + GigaTouchGlobal.RetCodesToString(ret) + System.Environment.NewLine + GigaTouchGlobal.RetCodesToSolution(ret), true);
                    }
                    catch (Exception e)
                    {
                        // If the popup itself fails, only a plain message box is shown; the exit
                        // category is not changed.
                        MessageBox.Show(@"Exception InitFailed: " + e.Message + @"(" + e.InnerException + @")");
                    }
                }

                try
                {
                    // Runs after success and failure alike, so child processes, the temp folder
                    // lock and the log are released before the process exits. Its return code is
                    // not used.
                    CloseApplication();
                }
                catch (Exception e)
                {
                    MessageBox.Show(@"Exception CloseApplication: " + e.Message + @"(" + e.InnerException + @")");
                }
            }
            catch (Exception e)
            {
                // Last resort for exceptions the inner guards did not catch. applicationResult
                // keeps whatever value it had when the exception was thrown.
                MessageBox.Show(@"Exception: " + e.Message + @"(" + e.InnerException + @")");
            }

            if (showSplash)
            {
                // Closed after CloseApplication and outside the outer try, so the splash is also
                // closed after an exception reached the outer catch.
                StopSplashScreen();
            }

            if (CommandLineMode)
            {
                // For command-line callers, prints the result text, followed by ': ' and message
                // when message is not empty, under a separator line. Environment.Exit then returns
                // the same result as the exit code.
                Console.WriteLine(@"--------------------------------------");
                Console.WriteLine(GigaTouchGlobal.ApplicationResultToString(applicationResult) + ((message != "") ? ": " + message : ""));
            }

            //Τέλος προγράμματος
            Environment.Exit((int)applicationResult);
        }

        /// <summary>
        /// Application initialization run one time for each application execution.
        /// </summary>
        /// <returns>Success or failure information.</returns>
        private static GigaTouchGlobal.RetCodes InitApplication()
        {
            //Return code
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            //Return code from logger
            CALoggerMt.ReturnCodes retLogger = CALoggerMt.ReturnCodes.Ok;

            // Reset because GlobalConfig.Open reports through this field whether the version
            // changed. It stays false if the global configuration is never opened.
            VersionChanged = false;

            //String για notifications
            string problemChar = "";

            // Each step below is wrapped in a check that ret is Ok, so the first failing step
            // skips all later gated steps and its code is returned. The change-log block is not
            // gated this way and runs whatever ret holds.
            try
            {
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Create folder if not exists
                    ret = SystemUtil.CreateFolder(GigaTouch.GTGlobal.PathManager.UserPath, false);
                    // CreateFolder reports an existing folder as FolderExists, which counts as
                    // success here. Any other code shows a message box and stops startup.
                    if (ret != GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (ret == GigaTouchGlobal.RetCodes.FolderExists)
                        {
                            ret = GigaTouchGlobal.RetCodes.Ok;
                        }
                        else
                        {
                            MessageBox.Show(Localization.LocalizationManager.GetString("ConfigFolderProblems") + @" GlobalConfiguration." + System.Environment.NewLine + Localization.LocalizationManager.GetString("ApplicationCannotRun") + @" (" + GigaTouchGlobal.RetCodesToString(ret) + @").");
                        }
                    }
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Show splash screen
                    if (showSplash)
                    {
                        SplashScreenSpace.MessageListener.Instance.ReceiveMessage(@"Global configuration");
                        SplashScreenSpace.MessageListener.Instance.ReceiveProgress(1);
                    }

                    // The global configuration must be open before the log is set up, because the
                    // log path, file name parts and days to live all come from it.
                    GlobalConfig = new GigaTouch.ConfigurationFile.GlobalConfiguration();
                    ret = GlobalConfig.Open(true, out VersionChanged);
                    if (ret != GigaTouchGlobal.RetCodes.Ok)
                    {
                        MessageBox.Show(Localization.LocalizationManager.GetString("ConfigFileInitProblem") + @" GlobalConfiguration." + System.Environment.NewLine + Localization.LocalizationManager.GetString("ApplicationCannotRun") + @" (" + GigaTouchGlobal.RetCodesToString(ret) + @").");
                    }
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Show splash screen
                    if (showSplash)
                    {
                        SplashScreenSpace.MessageListener.Instance.ReceiveMessage(@"Log");
                        SplashScreenSpace.MessageListener.Instance.ReceiveProgress(2);
                    }

                    //Validate logfile name
                    problemChar = GigaTouch.GTGlobal.StringManager.InvalidCharsInName(GlobalConfig.LogFileStart);
                    // Both log name parts are checked for characters not allowed in file names
                    // before the logger is built. The first bad part sets LogFileError, and the
                    // logger is never created, so Log stays null.
                    if (problemChar != "")
                    {
                        MessageBox.Show(@"Log: " + Localization.LocalizationManager.GetString("InvalidCharsInName") + @" (" + GlobalConfig.LogFileStart + @") -> " + problemChar + @"." + System.Environment.NewLine + @"GlobalConfiguration.LogNameStart: " + Localization.LocalizationManager.GetString("CheckVariableInConfig"));
                        ret = GigaTouchGlobal.RetCodes.LogFileError;
                    }
                    else
                    {
                        //Validate logfile name
                        problemChar = GigaTouch.GTGlobal.StringManager.InvalidCharsInName(GlobalConfig.LogFileEnd);
                        if (problemChar != "")
                        {
                            MessageBox.Show(@"Log: " + Localization.LocalizationManager.GetString("InvalidCharsInName") + @" (" + GlobalConfig.LogFileEnd + @") -> " + problemChar + @"." + System.Environment.NewLine + @"GlobalConfiguration.LogNameEnd: " + Localization.LocalizationManager.GetString("CheckVariableInConfig"));
                            ret = GigaTouchGlobal.RetCodes.LogFileError;
                        }
                        else
                        {
                            //Define logfile creation
                            Log = new CALoggerMt();

                            //Create and config logfile creation
                            retLogger = Log.Setup(GigaTouch.GTGlobal.PathManager.UserPath + @"\" + GlobalConfig.LogFilePath,
                                                  GlobalConfig.LogFileStart,
                                                  GlobalConfig.LogFileEnd,
                                                  CALoggerMt.FilterLevels.Info,
                                                  24,
                                                  GlobalConfig.LogDaysToLive,
                                                  false,
                                                  true,
                                                  true);

                            // Only Ok lets startup continue. PathUnavailable gets a message
                            // pointing at the log path setting, and any other logger code gets a
                            // generic message; both become LogFileError.
                            switch (retLogger)
                            {
                                case CALoggerMt.ReturnCodes.Ok:
                                    Log.Write(@"-------------------------------------");
                                    // The starting banner prints GTVersionSuper, while the closing
                                    // banner in CloseApplication prints GTVersionString.
                                    Log.Write(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + @" version " + GigaTouch.GTGlobal.VersionManager.GTVersionSuper + @": starting.", true);
                                    Log.Write(@"-------------------------------------");

                                    break;

                                case CALoggerMt.ReturnCodes.PathUnavailable:
                                    MessageBox.Show(Localization.LocalizationManager.GetString("LogFolderProblems") + System.Environment.NewLine + @"GlobalConfiguration.LogPath: " + Localization.LocalizationManager.GetString("CheckVariableInConfig") + System.Environment.NewLine + Localization.LocalizationManager.GetString("ApplicationCannotRun") + @".");

                                    ret = GigaTouchGlobal.RetCodes.LogFileError;
                                    break;

                                default:
                                    MessageBox.Show(Localization.LocalizationManager.GetString("LogInitProblems") + System.Environment.NewLine + Localization.LocalizationManager.GetString("ApplicationCannotRun") + @".");

                                    ret = GigaTouchGlobal.RetCodes.LogFileError;
                                    break;
                            }
                        }
                    }
                }

                // Each of the three security blocks catches its own exceptions without touching
                // ret. A failing check leaves its flag at false and startup goes on.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    try
                    {
                        //Security
                        Security = new GigaTouchSecurity();
                        SuperDalteno = Security.IsSuperDalteno();

                        //Show splash screen
                        if (showSplash)
                        {
                            // The splash is told the SuperDalteno result as soon as it is known;
                            // the same pattern follows for BetaTester and SuperUser.
                            SplashScreenSpace.MessageListener.Instance.ReceiveSuperDalteno(SuperDalteno);
                        }
                    }
                    catch (System.Exception e)
                    {
                        MessageBox.Show(@"Exception Program: " + e.Message + @"(" + e.InnerException + @")");
                    }
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    try
                    {
                        //Security
                        Security = new GigaTouchSecurity();
                        BetaTester = Security.IsBetaTester();

                        //Show splash screen
                        if (showSplash)
                        {
                            SplashScreenSpace.MessageListener.Instance.ReceiveBetaTester(BetaTester);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(@"Exception Program: " + e.Message + @"(" + e.InnerException + @")");
                    }
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    try
                    {
                        //Security
                        Security = new GigaTouchSecurity();
                        SuperUser = Security.IsSuperUser();

                        // Enhanced features need both a Vista-or-newer system and GUI mode, so in
                        // command-line runs this is false.
                        SystemSupportsEnhancedFeatures = GigaTouch.GTGlobal.VersionManager.IsVistaOrBetter() && !CommandLineMode;

                        //Show splash screen
                        if (showSplash)
                        {
                            SplashScreenSpace.MessageListener.Instance.ReceiveSuperUser(SuperUser);
                        }
                    }
                    catch (System.Exception e)
                    {
                        MessageBox.Show(@"Exception Program: " + e.Message + @"(" + e.InnerException + @")");
                    }
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Show splash screen
                    if (showSplash)
                    {
                        SplashScreenSpace.MessageListener.Instance.ReceiveMessage(@"User configuration");
                        SplashScreenSpace.MessageListener.Instance.ReceiveProgress(3);
                    }

                    //User configuration
                    UserConfig = new GigaTouch.ConfigurationFile.UserConfiguration();

                    // The constructor records its own load status in Ret. Open is called only when
                    // that status is Ok, and a failure in either one shows a message and stops
                    // startup.
                    ret = UserConfig.Ret;

                    //Αρχικοποίηση μόνο αν δεν υπάρχει πρόβλημα στο φόρτωμα του GIGAUSER.XML
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        ret = UserConfig.Open(true);
                    }

                    if (ret != GigaTouchGlobal.RetCodes.Ok)
                    {
                        MessageBox.Show(Localization.LocalizationManager.GetString("ConfigFileInitProblem") + @" UserConfiguration." + System.Environment.NewLine + Localization.LocalizationManager.GetString("ApplicationCannotRun") + @" (" + GigaTouchGlobal.RetCodesToString(ret) + @").");
                    }
                }

                // The network configuration is opened only in GUI mode, so NetworkConfig stays
                // null during command-line runs.
                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (!CommandLineMode))
                {
                    NetworkConfig = new GigaTouch.ConfigurationFile.NetworkConfiguration();
                    ret = NetworkConfig.Open(true);
                    if (ret != GigaTouchGlobal.RetCodes.Ok)
                    {
                        MessageBox.Show(Localization.LocalizationManager.GetString("ConfigFileInitProblem") + @" NetworkConfigration." + System.Environment.NewLine + Localization.LocalizationManager.GetString("ApplicationCannotRun") + @" (" + GigaTouchGlobal.RetCodesToString(ret) + @").");
                    }
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ProjectsConfig = new GigaTouch.ConfigurationFile.ProjectsConfiguration();

                    // A failure to open the projects configuration shows a message and stops
                    // startup like the other configuration files.
                    ret = ProjectsConfig.Open(true);
                    if (ret != GigaTouchGlobal.RetCodes.Ok)
                    {
                        MessageBox.Show(Localization.LocalizationManager.GetString("ConfigFileInitProblem") + @" ProjectsConfigration." + System.Environment.NewLine + Localization.LocalizationManager.GetString("ApplicationCannotRun") + @" (" + GigaTouchGlobal.RetCodesToString(ret) + @").");
                    }
                }

                // Localization is initialized only after the user configuration is open, because
                // the language id comes from it.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Show splash screen
                    if (showSplash)
                    {
                        SplashScreenSpace.MessageListener.Instance.ReceiveMessage(@"Localization");
                        SplashScreenSpace.MessageListener.Instance.ReceiveProgress(4);
                    }

                    //Login language initialization
                    ret = GigaTouch.Localization.LocalizationManager.Init(typeof(frmMain).Assembly, UserConfig.LanguageId);
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The temp path is cleaned before the folder is created and locked for this
                    // run. The return of CleanTempPath is not checked.
                    GigaTouch.GTGlobal.TemporaryFilesManager.CleanTempPath();
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Show splash screen
                    if (showSplash)
                    {
                        SplashScreenSpace.MessageListener.Instance.ReceiveMessage(@"Temporary folder");
                        SplashScreenSpace.MessageListener.Instance.ReceiveProgress(5);
                    }

                    //Create folder if not exists
                    ret = SystemUtil.CreateFolder(GigaTouch.GTGlobal.TemporaryFilesManager.TempPath, true);

                    // FolderDoesNotExist is accepted along with Ok, and in both cases
                    // LockTempFolder's code becomes ret. Any other code shows a message and stops
                    // startup.
                    switch (ret)
                    {
                        case GigaTouchGlobal.RetCodes.Ok:
                        case GigaTouchGlobal.RetCodes.FolderDoesNotExist:
                            //Επιτυχία. Ή δεν υπάρχει. Στην τελευταία περίπτωση δεν πειράζει ο φάκελος Temp, θα δημιουργηθεί αργότερα.
                            ret = GigaTouch.GTGlobal.TemporaryFilesManager.LockTempFolder();
                            break;

                        default:
                            MessageBox.Show(GigaTouch.Localization.LocalizationManager.GetString("TempCleaningProblem") + System.Environment.NewLine + GigaTouch.Localization.LocalizationManager.GetString("ApplicationCannotRun") + @" (" + GigaTouchGlobal.RetCodesToString(ret) + @").");
                            break;
                    }
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Whatever CreateFolder returns for the repository path with these three
                    // arguments decides whether startup continues.
                    ret = SystemUtil.CreateFolder(GigaTouch.GTGlobal.PathManager.RepositoryPath, false, true);
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Show splash screen
                    if (showSplash)
                    {
                        SplashScreenSpace.MessageListener.Instance.ReceiveMessage(@"Resources");
                        SplashScreenSpace.MessageListener.Instance.ReceiveProgress(6);
                    }

                    //Ο φάκελος των πόρων
                    if (!System.IO.Directory.Exists(GigaTouch.GTGlobal.PathManager.ResourceFilesPath))
                    {
                        // Created only when missing, and its return code is not checked.
                        SystemUtil.CreateFolder(GigaTouch.GTGlobal.PathManager.ResourceFilesPath, false);
                    }

                    //Τα XML schema
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Animations.xsd", "XsdSchemas\\Animations.xsd");
                    // Each call copies one embedded manifest resource, named by the assembly
                    // namespace and its folder joined with dots, to the relative target path in
                    // the second argument. The results of these calls are not checked, so a failed
                    // extraction does not change ret.
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Global.xsd", "XsdSchemas\\Global.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.KeySelectionList.xsd", "XsdSchemas\\KeySelectionList.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.MessagesTS.xsd", "XsdSchemas\\MessagesTS.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.MessagesVM.xsd", "XsdSchemas\\MessagesVM.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Pictures.xsd", "XsdSchemas\\Pictures.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.SelectionPictures.xsd", "XsdSchemas\\SelectionPictures.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Selections.xsd", "XsdSchemas\\Selections.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.StateMachine.xsd", "XsdSchemas\\StateMachine.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Playlists.xsd", "XsdSchemas\\Playlists.xsd");

                    //Τα XSD για τα Προϊόντα(Customer Meus)
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Products.Products.xsd", "XsdSchemas\\Products.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Products.MessagesProd.xsd", "XsdSchemas\\MessagesProd.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Products.PicturesProd.xsd", "XsdSchemas\\PicturesProd.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Products.PricesProd.xsd", "XsdSchemas\\PricesProd.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Products.PriceLinesProd.xsd", "XsdSchemas\\PriceLinesProd.xsd");

                    //Τα XSD για τις Κατηγορίες Προϊόντων (Customer Meus)
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Categories.Categories.xsd", "XsdSchemas\\Categories.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Categories.MessagesCat.xsd", "XsdSchemas\\MessagesCat.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Categories.PicturesCat.xsd", "XsdSchemas\\PicturesCat.xsd");

                    //Τα XSD για τις Προσφορές (Customer Meus)
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Promotions.Promotions.xsd", "XsdSchemas\\Promotions.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Promotions.MessagesProm.xsd", "XsdSchemas\\MessagesProm.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Promotions.PicturesProm.xsd", "XsdSchemas\\PicturesProm.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Promotions.PricesProm.xsd", "XsdSchemas\\PricesProm.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Promotions.PriceLinesProm.xsd", "XsdSchemas\\PriceLinesProm.xsd");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Promotions.TimeBands.xsd", "XsdSchemas\\TimeBands.xsd");

                    //Τα XSD για τις Κατηγορίες Προϊόντων (Customer Planograms)
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.XsdSchemas.Planograms.Planograms.xsd", "XsdSchemas\\Planogram.xsd");

                    //Το DatabaseGT.xsd
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.DatabaseGT.DatabaseGT.xsd", "XsdSchemas\\DatabaseGT.xsd");
                    //Το backup file (είναι σε zip format)
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.DatabaseGT.GTBase_DbBackup.gtd", "GTDbBaseBackup\\GTBase_DbBackup.gtd");

                    //Τα preparation files
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.tar.exe", "MMIPreparation\\tar.exe");
                    // The MMI preparation tools, including the msys DLL, are all written into the
                    // same MMIPreparation folder.
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.gzip.exe", "MMIPreparation\\gzip.exe");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.msys-1.0.dll", "MMIPreparation\\msys-1.0.dll");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.MmiToBin.exe", "MMIPreparation\\MmiToBin.exe");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.AddCrc.exe", "MMIPreparation\\AddCrc.exe");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.MixProg.exe", "MMIPreparation\\MixProg.exe");

                    //Τα γλωσσικά αρχεία
                    if (!CommandLineMode)
                    {
                        // In GUI mode, one user manual is extracted per language index 0 to 5.
                        // Both the resource folder and the file name are looked up with GetString
                        // for that index; for example, index 1 reads LanguageFolder and UserManual
                        // for language 1 and writes Localization\<UserManual>.pdf.
                        GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Localization." + GigaTouch.Localization.LocalizationManager.GetString("LanguageFolder", 0) + "." + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 0) + ".pdf", "Localization\\" + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 0) + ".pdf");
                        GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Localization." + GigaTouch.Localization.LocalizationManager.GetString("LanguageFolder", 1) + "." + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 1) + ".pdf", "Localization\\" + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 1) + ".pdf");
                        GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Localization." + GigaTouch.Localization.LocalizationManager.GetString("LanguageFolder", 2) + "." + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 2) + ".pdf", "Localization\\" + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 2) + ".pdf");
                        GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Localization." + GigaTouch.Localization.LocalizationManager.GetString("LanguageFolder", 5) + "." + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 5) + ".pdf", "Localization\\" + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 5) + ".pdf");
                        GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Localization." + GigaTouch.Localization.LocalizationManager.GetString("LanguageFolder", 3) + "." + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 3) + ".pdf", "Localization\\" + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 3) + ".pdf");

                        GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Localization." + GigaTouch.Localization.LocalizationManager.GetString("LanguageFolder", 4) + "." + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 4) + ".pdf", "Localization\\" + GigaTouch.Localization.LocalizationManager.GetString("UserManual", 4) + ".pdf");
                    }

                    //Τα επιπλέον βοηθητικά αρχεία
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.ChangeLog.txt", "ChangeLog.txt");
                    // The hourglass images are extracted as separate files under
                    // HourglassPictures, together with the fallback NotAvailable and QRCode images
                    // below.
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Images.Hourglass_Start.png", "HourglassPictures\\Hourglass_Start.png");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Images.Hourglass_Few.png", "HourglassPictures\\Hourglass_Few.png");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Images.Hourglass_Mid.png", "HourglassPictures\\Hourglass_Mid.png");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Images.Hourglass_Much.png", "HourglassPictures\\Hourglass_Much.png");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Images.Hourglass_End.png", "HourglassPictures\\Hourglass_End.png");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Images.Hourglass_45.png", "HourglassPictures\\Hourglass_45.png");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Images.Hourglass_90.png", "HourglassPictures\\Hourglass_90.png");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Images.Hourglass_135.png", "HourglassPictures\\Hourglass_135.png");

                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Images.NotAvailable.png", "NotAvailable.png");
                    GigaTouchResourceExtractor.ExtractResourceToFile("GigaTouch.Images.QRCode.png", "QRCode.png");
                }

                // Parses the ChangeLog.txt extracted above into the ChangeLog tree of releases,
                // entries and details. It runs whenever the file exists, and if parsing throws,
                // ret becomes WriteException's code.
                if (SystemUtil.FileExists(GigaTouch.GTGlobal.PathManager.ResourceFilesPath.TrimEnd('\\') + @"\ChangeLog.txt"))
                {
                    // These three cursors hold the release, entry and detail still being built.
                    // Each one is added to its parent only when a line of the same or higher level
                    // starts, or at end of file.
                    System.IO.StreamReader sr = null;

                    ChangeLogRelease rel = null;
                    ChangeLogEntry entry = null;
                    ChangeLogDetail detail = null;

                    string line = "";

                    try
                    {
                        ChangeLog = new ChangeLog();

                        sr = new System.IO.StreamReader(GigaTouch.GTGlobal.PathManager.ResourceFilesPath.TrimEnd('\\') + @"\ChangeLog.txt");

                        // A line starting with "Version" opens a release, "- " an entry and "-- "
                        // a detail; any other line is ignored. Because the second character of "--
                        // " is '-', detail lines never match the "- " entry test.
                        while (!sr.EndOfStream)
                        {
                            line = sr.ReadLine();

                            if (line.StartsWith(@"Version"))
                            {
                                // A new release first flushes the open detail into its entry and
                                // the open entry into its release, then adds the finished release.
                                // Each Id is the parent's count just before Add, so the third
                                // release added gets Id 2.
                                if ((detail != null) && (entry != null))
                                {
                                    detail.Id = entry.Details.Count;
                                    entry.Details.Add(detail);
                                    detail = null;
                                }

                                if ((entry != null) && (rel != null))
                                {
                                    entry.Id = rel.Entries.Count;
                                    rel.Entries.Add(entry);
                                    entry = null;
                                }

                                if (rel != null)
                                {
                                    rel.Id = ChangeLog.Count;
                                    ChangeLog.Add(rel);
                                    rel = null;
                                }

                                rel = new ChangeLogRelease(line);
                            }
                            else
                            {
                                // A new entry flushes only the open detail and entry, and the
                                // current release stays open. An entry read before any "Version"
                                // line has no release, so it is replaced and dropped when the next
                                // entry starts.
                                if (line.StartsWith(@"- "))
                                {
                                    if ((detail != null) && (entry != null))
                                    {
                                        detail.Id = entry.Details.Count;
                                        entry.Details.Add(detail);
                                        detail = null;
                                    }

                                    if ((entry != null) && (rel != null))
                                    {
                                        entry.Id = rel.Entries.Count;
                                        rel.Entries.Add(entry);
                                        entry = null;
                                    }

                                    entry = new ChangeLogEntry(line);
                                }
                                else
                                {
                                    // A detail line flushes the previous detail into the open
                                    // entry. A detail with no open entry is never added and is
                                    // overwritten by the next detail.
                                    if (line.StartsWith(@"-- "))
                                    {
                                        if ((detail != null) && (entry != null))
                                        {
                                            detail.Id = entry.Details.Count;
                                            entry.Details.Add(detail);
                                            detail = null;
                                        }

                                        detail = new ChangeLogDetail(line);
                                    }
                                }
                            }
                        }

                        // At end of file the same flush order as for a new release runs, so the
                        // last detail, entry and release are kept.
                        if ((detail != null) && (entry != null))
                        {
                            detail.Id = entry.Details.Count;
                            entry.Details.Add(detail);
                            detail = null;
                        }

                        if ((entry != null) && (rel != null))
                        {
                            entry.Id = rel.Entries.Count;
                            rel.Entries.Add(entry);
                            entry = null;
                        }

                        if (rel != null)
                        {
                            rel.Id = ChangeLog.Count;
                            ChangeLog.Add(rel);
                            rel = null;
                        }

                        sr.Close();
                        sr.Dispose();
                        sr = null;
                    }
                    catch (Exception e)
                    {
                        // On a read or parse failure the exception's code becomes ret and the
                        // reader is disposed. ChangeLog keeps whatever releases were added before
                        // the failure.
                        ret = GigaTouchGlobal.WriteException(e);
                        if (sr != null) sr.Dispose();
                        sr = null;
                    }
                }

                // Old-format MMI files are loaded only in GUI mode and only when every earlier
                // gated step and the change-log parse left ret at Ok.
                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (!CommandLineMode))
                {
                    ret = GigaTouch.GTGlobal.VersionManager.LoadOldFormatMMIs();
                }
            }
            catch (Exception e)
            {
                // An unexpected exception in any step above ends here, its code is returned, and
                // the remaining steps are not run.
                ret = GigaTouchGlobal.WriteException(e);
            }

            //Επιστροφή τιμής
            return ret;
        }

        /// <summary>
        /// Actions before closing aplication.
        /// </summary>
        /// <returns>Success or failure information.</returns>
        private static GigaTouchGlobal.RetCodes CloseApplication()
        {
            //Return code
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            //Καθαρισμός process που παρέμειναν
            System.Diagnostics.Process thisProc = null;

            // Resources are released in order: pending wait, RSS feeder, date timer, playlist
            // preview manager, child processes, temp folder and finally the log. Any exception
            // skips the rest of this order, and its code is returned.
            try
            {
                // Dropped first, so any code that reads Program.UserConfig after this point gets
                // null.
                UserConfig = null;

                //For the case a wait cancel is remaining
                GigaTouchGlobal.EndWaiting(System.IntPtr.Zero, true);

                GigaTouchGlobal.DisposeRssFeeder();

                GigaTouchGlobal.DisposeDateTimer();

                GigaTouchGlobal.DisposePlaylistPreviewManager();

                if (startedProcesses != null)
                {
                    // Each recorded id is looked up in turn. GetProcessById throws when no process
                    // has that id, and the empty catch turns that into a null thisProc so the loop
                    // moves on to the next id.
                    for (int i = 0; i < startedProcesses.Count; i++)
                    {
                        // Reset on each pass so a failed lookup cannot reuse the previous
                        // iteration's process object.
                        thisProc = null;

                        try
                        {
                            thisProc = System.Diagnostics.Process.GetProcessById(startedProcesses[i]);
                        }
                        catch { }

                        // A child that ended but was never waited for (Mono) is still found:
                        // only a running one is killed.
                        if (thisProc != null && !thisProc.HasExited)
                        {
                            // If Kill throws, for example because the process ended between the
                            // check and the call, the loop ends and the outer catch returns the
                            // exception code. In that case the temp folder steps and log closing
                            // are skipped.
                            thisProc.Kill();
                        }
                    }
                }

                // Lets pending window messages be processed before the temp folder is unlocked.
                System.Windows.Forms.Application.DoEvents();

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Ξεκλείδωμα ΤΕΜΠ
                    ret = GigaTouch.GTGlobal.TemporaryFilesManager.UnlockTempFolder();
                }

                System.Windows.Forms.Application.DoEvents();

                // The temp path is cleaned only when UnlockTempFolder returned Ok.
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Καθαρισμός ΤΕΜΠ
                    GigaTouch.GTGlobal.TemporaryFilesManager.CleanTempPath();
                }

                // Log is null when initialization stopped before the logger was created, so the
                // closing banner is written only if a logger exists. Setting it to null afterwards
                // makes later Program.Log checks skip writing.
                if (Log != null)
                {
                    Log.Write(@"-------------------------------------");
                    Log.Write(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + @" version " + GigaTouch.GTGlobal.VersionManager.GTVersionString + @": closing.", true);
                    Log.Write(@"-------------------------------------");
                    Log.Close();
                    Log = null;
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            // Returns Ok or the code of the first exception. Main does not use the value.
            return ret;
        }

        /// <summary>
        /// Start splash screen.
        /// </summary>
        private static void StartSplashScreen()
        {
            // Splash failures never stop startup. The exception is written only if a logger
            // exists, and Main calls this before InitApplication creates one.
            try
            {
                // The splash is shown only when SplashScreen.dll is in the execution folder.
                // Without that file this method creates no splash.
                if (System.IO.File.Exists(GigaTouch.GTGlobal.PathManager.ExecutionPath + @"\" + SplashFile))
                {
                    if (showSplash)
                    {
                        // The splash object is created and given its initial activity, message,
                        // progress 0 and version text before ShowSplash displays it.
                        SplashScreenSpace.SplashManager.Splash = new SplashScreenSpace.SplashScreen();
                        SplashScreenSpace.MessageListener.Instance.ReceiveActivity(@"Loading...");
                        SplashScreenSpace.MessageListener.Instance.ReceiveMessage(@"Initializing");
                        SplashScreenSpace.MessageListener.Instance.ReceiveProgress(0);
                        if (showSplash)
                        {
                            SplashScreenSpace.MessageListener.Instance.ReceiveVersion(@"Ver. " + GigaTouch.GTGlobal.VersionManager.GTVersionSuper);
                        }
                        SplashScreenSpace.SplashManager.ShowSplash();
                        // Lets the splash paint right away, because Main continues with long
                        // initialization on this thread before any message loop runs.
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            catch (Exception e)
            {
                if (Program.Log != null)
                {
                    GigaTouchGlobal.WriteException(e);
                }
            }
        }

        /// <summary>
        /// Close splash screen.
        /// </summary>
        public static void StopSplashScreen()
        {
            // Main calls this after CloseApplication when showSplash is set. It is public, so
            // other code can close the splash as well.
            SplashScreenSpace.SplashManager.CloseSplash();
        }
    }
}
