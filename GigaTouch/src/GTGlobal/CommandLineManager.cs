/*
 * Runs one GigaTouch operation chosen by the first command-line argument and turns its outcome
 * into an ApplicationResult exit code. ExecuteCommand first rewrites every argument in place: it
 * removes trailing commas, then ExplicitPaths folds backslash ".." segments. It then switches on
 * the upper-cased first argument, and each command block first scans for a help request before it
 * validates the argument count. It then calls package, pack/unpack, project or globals helpers and
 * maps their RetCodes onto exit codes. The waiting window is opened with BeginWaiting and closed
 * with EndWaiting. Flowchart runs change the shared Program.ProjectsConfig and ExportMMIMessages
 * replaces GigaTouchGlobal.CurrentPackage, so both effects last beyond the call;
 * excelExporter_HeaderCellExporting is attached to the message export.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.Package;
using GigaTouch.XmlConversion;
using GigaTouch.Localization;
using System.Windows;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.IO;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Documents.Excel;

namespace GigaTouch.GTGlobal
{
    /// <summary>
    /// Runs one command-line command against MMIs, databases, packages, flowcharts or a globals
    /// file, and turns the outcome into an ApplicationResult exit code. Every command and option
    /// has a dash and a slash spelling that share one case label or condition, so a new entry needs
    /// both constants and both checks.
    /// </summary>
    public class CommandLineManager
	{
        //get help
        public const string Parameter_Dash_Universal_Help = "-?";

        //checks package parameters
        public const string Command_Dash_CheckMMI       = "-CHECKMMI";
        /// <summary>
        /// Compared against args[2] without upper-casing, unlike the command names, so "-L" and
        /// "-l" are two different options. Upper case runs the logic check alone; lower case adds
        /// it to the syntax check.
        /// </summary>
        public const string Parameter_Dash_CheckMMI_OnlyLogicalCheck = "-L";
        /// <summary>
        /// Selects the syntax check plus the logic check. Only the CheckMMI block reads this
        /// option, and only from args[2].
        /// </summary>
        public const string Parameter_Dash_CheckMMI_AddLogicalCheck = "-l";

        /// <summary>
        /// Matched against args[0] after upper-casing. The command reads only SOURCE from args[1]
        /// and runs the syntax check alone.
        /// </summary>
        public const string Command_Dash_CheckDatabase = "-CHECKDATABASE";

        /// <summary>
        /// Matched like CheckDatabase, and it also reads only SOURCE and runs only the syntax
        /// check, here through GigaTouch.Package.Package.FullCheck.
        /// </summary>
        public const string Command_Dash_CheckPackage   = "-CHECKPACKAGE";

        //pack
        public const string Command_Dash_PackMMI        = "-PACKMMI";
        /// <summary>
        /// Like the other pack and unpack commands, this takes exactly SOURCE and DESTINATION, so
        /// args must hold three elements.
        /// </summary>
        public const string Command_Dash_PackDatabase   = "-PACKDATABASE";
        /// <summary>
        /// Packs with SubPackages(true), the only pack command that does not pick sub-packages one
        /// by one.
        /// </summary>
        public const string Command_Dash_PackPackage    = "-PACKPACKAGE";

        //unpack
        public const string Command_Dash_UnpackMMI      = "-UNPACKMMI";
        /// <summary>
        /// Takes exactly SOURCE.bin and DESTINATION and unpacks with the same sub-package set that
        /// PackMMI uses.
        /// </summary>
        public const string Command_Dash_UnpackDatabase = "-UNPACKDATABASE";
        /// <summary>
        /// Unpacks with SubPackages(true), matching PackPackage.
        /// </summary>
        public const string Command_Dash_UnpackPackage  = "-UNPACKPACKAGE";

        //export mmi messages
        public const string Command_Dash_ExportMMIMessages = "-EXPORTMMIMESSAGES";
        /// <summary>
        /// Same text as the flowchart option. ExportMMIMessages looks for it only in args[5],
        /// upper-cased.
        /// </summary>
        public const string Parameter_Dash_ExportMMIMessages_XlsxFormat = "-X";

        //flowchart
        public const string Command_Dash_Flowchart = "-FLOWCHART";
        /// <summary>
        /// Flowchart options are matched with StartsWith on the upper-cased argument. None of these
        /// prefixes begins another, so the order of the if-chain does not decide which one matches.
        /// A new prefix that begins with an existing one would change that.
        /// </summary>
        public const string Parameter_Dash_Flowchart_MMIType = "-MMITYPE";
        /// <summary>
        /// The value of /root is taken from the argument that follows it, not from the same
        /// argument. It rebases the CPU project file, the menu file and the MMI path onto the new
        /// root.
        /// </summary>
        public const string Parameter_Dash_Flowchart_RootPath = "-ROOT";
        /// <summary>
        /// The value of /cpu is the next argument. A leading backslash places it below the root in
        /// effect when the option is read.
        /// </summary>
        public const string Parameter_Dash_Flowchart_CpuProjectFullname = "-CPU";
        /// <summary>
        /// The value of /menu is the next argument, and it is stored in the menu entry without any
        /// root handling.
        /// </summary>
        public const string Parameter_Dash_Flowchart_MenuFullname = "-MENU";
        /// <summary>
        /// The value of /mmipath is the next argument. It is written to the BasePath of the MMI
        /// entry chosen by CheckMMIType.
        /// </summary>
        public const string Parameter_Dash_Flowchart_MMIPath = "-MMIPATH";
        /// <summary>
        /// The value of /languagepath is the next argument. It is written to the project's
        /// MessageFilesPath.
        /// </summary>
        public const string Parameter_Dash_Flowchart_LanguagePath = "-LANGUAGEPATH";
        /// <summary>
        /// Same text as the ExportMMIMessages option. For flowcharts it is recognised only as the
        /// last argument.
        /// </summary>
        public const string Parameter_Dash_Flowchart_XlsxFormat = "-X";
        /// <summary>
        /// Takes no value. It sets UsesCompressedStrings on the project entry to true.
        /// </summary>
        public const string Parameter_Dash_Flowchart_Compressed = "-COMPRESSED";
        /// <summary>
        /// Takes no value. It sets UsesCompressedStrings to false. If both compression options
        /// appear, the later one wins.
        /// </summary>
        public const string Parameter_Dash_Flowchart_NotCompressed = "-NOTCOMPRESSED";

        //designSizes
        public const string Command_Dash_DesignSizes = "-DESIGNSIZES";
        /// <summary>
        /// The value follows the prefix inside the same argument, as in /globals"C:\x\Globals.xml".
        /// The code cuts the value off by the dash length, which works for the slash form only
        /// because both spellings are equally long.
        /// </summary>
        public const string Parameter_Dash_DesignSizes_Globals = "-GLOBALS";
        /// <summary>
        /// Read only from args[2], with the folder written right after the prefix. Bare and
        /// backslash-relative picture names are resolved below it.
        /// </summary>
        public const string Parameter_Dash_DesignSizes_DefaultPicPath = "-DEFAULTPICPATH";
        /// <summary>
        /// Read only from args[3] and only when the picture folder exists. It takes no value, and
        /// anything after the prefix is ignored because the match uses StartsWith.
        /// </summary>
        public const string Parameter_Dash_DesignSizes_Backup = "-BACKUP";

        /// <summary>
        /// Slash twins of the dash constants above. Where the code cuts a value off by the dash
        /// length (/MMITYPE, /GLOBALS, /DEFAULTPICPATH), each slash form must keep the same length
        /// as its dash form.
        /// </summary>
        public const string Parameter_Slash_Universal_Help = "/?";
        /// <summary>
        /// The CheckMMI dash and slash spellings differ only in the first character, so both reach
        /// the same case label after upper-casing.
        /// </summary>
        public const string Command_Slash_CheckMMI = "/CHECKMMI";
        /// <summary>
        /// As with the dash form, "/L" and "/l" differ only in case and are compared without
        /// upper-casing.
        /// </summary>
        public const string Parameter_Slash_CheckMMI_OnlyLogicalCheck = "/L";
        public const string Parameter_Slash_CheckMMI_AddLogicalCheck = "/l";

        public const string Command_Slash_CheckDatabase = "/CHECKDATABASE";

        public const string Command_Slash_CheckPackage = "/CHECKPACKAGE";
        public const string Command_Slash_PackMMI = "/PACKMMI";
        public const string Command_Slash_PackDatabase = "/PACKDATABASE";
        public const string Command_Slash_PackPackage = "/PACKPACKAGE";
        public const string Command_Slash_UnpackMMI = "/UNPACKMMI";
        public const string Command_Slash_UnpackDatabase = "/UNPACKDATABASE";
        public const string Command_Slash_UnpackPackage = "/UNPACKPACKAGE";
        public const string Command_Slash_ExportMMIMessages = "/EXPORTMMIMESSAGES";
        /// <summary>
        /// Compared after upper-casing args[5], so "/x" also matches this constant.
        /// </summary>
        public const string Parameter_Slash_ExportMMIMessages_XlsxFormat = "/X";

        public const string Command_Slash_Flowchart = "/FLOWCHART";
        /// <summary>
        /// Its length decides whether args[3] carries the MMI type glued to the option or stands
        /// alone, with the type in args[4].
        /// </summary>
        public const string Parameter_Slash_Flowchart_MMIType = "/MMITYPE";
        public const string Parameter_Slash_Flowchart_RootPath = "/ROOT";
        public const string Parameter_Slash_Flowchart_CpuProjectFullname = "/CPU";
        public const string Parameter_Slash_Flowchart_MenuFullname = "/MENU";
        public const string Parameter_Slash_Flowchart_MMIPath = "/MMIPATH";
        public const string Parameter_Slash_Flowchart_LanguagePath = "/LANGUAGEPATH";
        public const string Parameter_Slash_Flowchart_XlsxFormat = "/X";
        public const string Parameter_Slash_Flowchart_Compressed = "/COMPRESSED";
        public const string Parameter_Slash_Flowchart_NotCompressed = "/NOTCOMPRESSED";

        //designSizes
        public const string Command_Slash_DesignSizes = "/DESIGNSIZES";
        /// <summary>
        /// Paired with the dash form in the same StartsWith test on upper-cased args[1].
        /// </summary>
        public const string Parameter_Slash_DesignSizes_Globals = "/GLOBALS";
        public const string Parameter_Slash_DesignSizes_DefaultPicPath = "/DEFAULTPICPATH";
        public const string Parameter_Slash_DesignSizes_Backup = "/BACKUP";

        /// <summary>
        /// Runs the command named in args[0] and returns its exit code. Only a SuperUser can run
        /// commands. Null or empty args give BadParams, an unknown command gives BadParams, and an
        /// exception no command catches gives Exception. details is filled only by DesignSizes,
        /// with the paths of pictures it could not find. The elements of args are rewritten in
        /// place, so the caller sees the trimmed and folded values.
        /// </summary>
        public static ApplicationResult ExecuteCommand(string[] args, frmMain pFormForMessages, out string details)
        {
            // ret holds the library result of the last step; exitCode is what the caller gets.
            // They are kept apart, so a command can end with a failing exitCode while ret is Ok,
            // or the other way round once a popup has overwritten ret.
            RetCodes ret = RetCodes.Ok;
            List<string> detailsList = null;
            string arguments = "";
            // A single flag shared by every command block. Only one case runs per call, so when a
            // block reads it, only that block's own help scan can have set it.
            bool error = false;
            // Help output, a command's help and the non-SuperUser refusal never assign it, so
            // those runs end with Ok.
            ApplicationResult exitCode = ApplicationResult.Ok;

            // An out parameter must be assigned on every path, including the outer catch.
            // Assigning it first covers all of them.
            details = "";

            try
            {
                if (args != null && args.Length != 0)
                {
                    // Trailing commas are stripped so that arguments written as a comma-separated
                    // list, such as "src," "dst", reach the commands as plain paths.
                    for (int i = 0; i < args.Length; i++)
                    {
                        // TrimEnd removes every trailing comma, so "a,,," becomes "a", while
                        // commas inside an argument stay.
                        args[i] = args[i].TrimEnd(',');
                    }

                    // Every argument passes through here, but only those containing "..\" change.
                    // Options such as /X are left as they are.
                    for (int i = 0; i < args.Length; i++)
                    {
                        // Runs after the comma trim, so "C:\a\..\b," is first cut to "C:\a\..\b"
                        // and then folded to "C:\b".
                        args[i] = ExplicitPaths(args[i]);
                    }

                    // Joined with ", " only to echo the command line. The commands themselves read
                    // args.
                    for (int i = 0; i < args.Length; i++)
                    {
                        // The separator is added before every argument but the first, so the
                        // arguments a, b and c are echoed as "a, b, c".
                        if (arguments != "")
                        {
                            arguments += ", ";
                        }
                        arguments += args[i];
                    }

                    // Commands run only for a SuperUser. Anyone else gets a message and no command
                    // runs.
                    if (Program.SuperUser)
                    {

                        // The echo shows the arguments after trimming and folding, not as they
                        // were typed.
                        Console.WriteLine("EXECUTING COMMAND: " + arguments + System.Environment.NewLine);

                        // Command names are compared upper-cased, so "/packmmi" and "/PackMMI"
                        // both match. Each command decides for itself how it compares its own
                        // options.
                        switch (args[0].ToUpper())
                        {
                            // The help for the whole tool appears only when "/?" is the first
                            // argument. A "/?" after a command shows that command's help instead.
                            case CommandLineManager.Parameter_Dash_Universal_Help:
                            case CommandLineManager.Parameter_Slash_Universal_Help:
                                // A universal help request prints usage text and runs nothing. No
                                // helper is called and ret stays Ok.
                                Console.WriteLine("GigaTouch.exe [/CheckMMI] [/CheckDatabase] [/CheckPackage] [/PackMMI] [/PackDatabase] [/PackPackage] [/UnpackMMI] [/UnpackDatabase] [/UnpackPackage] [/ExportMMIMessages] [/Flowchart] [/?]");
                                Console.WriteLine("");
                                // PadRight(20) pads each command name to a 20-character column so
                                // the descriptions line up.
                                Console.WriteLine("    " + "/CheckMMI".PadRight(20) + "Checks structure, syntax and schema for specified MMI");
                                Console.WriteLine("    " + "/CheckDatabase".PadRight(20) + "Checks structure, syntax and schema for specified DATABASE");
                                Console.WriteLine("    " + "/CheckPackage".PadRight(20) + "Checks structure, syntax and schema for specified PACKAGE");
                                Console.WriteLine("    " + "/PackMMI".PadRight(20) + "Creates a .bin archive from the specified MMI folder");
                                Console.WriteLine("    " + "/PackDatabase".PadRight(20) + "Creates a .bin archive from the specified DATABASE folder");
                                Console.WriteLine("    " + "/PackPackage".PadRight(20) + "Creates a .bin archive from the specified PACKAGE folder");
                                Console.WriteLine("    " + "/UnpackMMI".PadRight(20) + "Extracts the folder from the specified MMI .bin archive");
                                Console.WriteLine("    " + "/UnpackDatabase".PadRight(20) + "Extracts the folder from the specified DATABASE .bin archive");
                                Console.WriteLine("    " + "/UnpackPackage".PadRight(20) + "Extracts the folder from the specified PACKAGE .bin archive");
                                Console.WriteLine("    " + "/ExportMMIMessages".PadRight(20) + "Creates an excel worksheet containing all the messages of the specified MMI");
                                Console.WriteLine("    " + "/Flowchart".PadRight(20) + "Creates an excel worksheet containing the flowchart of a specific menu of specified project");
                                Console.WriteLine("    " + CommandLineManager.Parameter_Slash_Universal_Help.PadRight(20) + "Extracts the folder from the specified PACKAGE .bin archive");
                                Console.WriteLine("Use the \"/method /?\" syntax to get details on a single method");
                                Console.WriteLine("");
                                Console.WriteLine("Possible results:");
                                // The ApplicationResult_ texts, like DefaultString_Problem and
                                // RetCodesToString used below, are reached unqualified through the
                                // using static GigaTouchGlobal directive.
                                Console.WriteLine("    " + ApplicationResult_Ok);
                                Console.WriteLine("    " + ApplicationResult_Exception);
                                Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                Console.WriteLine("    " + ApplicationResult_BadParams);
                                Console.WriteLine("    " + ApplicationResult_FailSyntax);
                                Console.WriteLine("    " + ApplicationResult_FailLogic);
                                Console.WriteLine("    " + ApplicationResult_FailDestinationExists);
                                Console.WriteLine("    " + ApplicationResult_FailExportingMessages);
                                Console.WriteLine("    " + ApplicationResult_FailInvalidProject);
                                Console.WriteLine("    " + ApplicationResult_FailInvalidMenu);
                                Console.WriteLine("    " + ApplicationResult_FailInvalidMMI);
                                Console.WriteLine("    " + ApplicationResult_FailInvalidLanguage);
                                Console.WriteLine("    " + ApplicationResult_FailMenuParsing);
                                Console.WriteLine("    " + ApplicationResult_FailFlowchartCreation);
                                break;

                            #region CheckMMI

                            case Command_Dash_CheckMMI:
                            case CommandLineManager.Command_Slash_CheckMMI:

                                // An argument equal to "/?" in any position turns the command into
                                // a help request. The break leaves only this for loop; error then
                                // skips the command body, so help always wins over running the
                                // command.
                                for (int i = 0; i < args.Length; i++)
                                {
                                    // The scan also looks at args[0], but there it holds the
                                    // command name, so in practice only later arguments can match.
                                    // Upper-casing changes nothing for "/?" and "-?", which
                                    // contain no letters.
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;

                                        Console.WriteLine(System.Environment.NewLine);
                                        Console.WriteLine("Checks structure, syntax and schema for specified MMI");
                                        Console.WriteLine("");
                                        // The help texts print to the console only and leave
                                        // exitCode untouched.
                                        Console.WriteLine("GigaTouch.exe /CheckMMI SOURCE [/l o /L] [/?]");
                                        Console.WriteLine("   SOURCE".PadRight(20) + "fullpath of the MMI folder or fullname of the MMI package.bin to check");
                                        Console.WriteLine("   /l".PadRight(20) + "optional parameter to perform Logic checks in addition to standard checks");
                                        Console.WriteLine("   /L".PadRight(20) + "optional parameter to perform Logic checks only");
                                        Console.WriteLine("   /?".PadRight(20) + "shows this help");
                                        Console.WriteLine("");
                                        Console.WriteLine("Possible results:");
                                        Console.WriteLine("    " + ApplicationResult_Ok);
                                        Console.WriteLine("    " + ApplicationResult_Exception);
                                        Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        Console.WriteLine("    " + ApplicationResult_BadParams);
                                        Console.WriteLine("    " + ApplicationResult_FailSyntax);
                                        Console.WriteLine("    " + ApplicationResult_FailLogic);
                                        break;
                                    }
                                }

                                // error is set only by the help scan above, so here it means the
                                // help was already printed.
                                if (!error)
                                {
                                    Console.WriteLine(System.Environment.NewLine);
                                    Console.WriteLine("CHECK MMI");
                                    Console.WriteLine("--------------------------------------");

                                    // With no option given, only the syntax check runs.
                                    bool performSyntaxCheck = true;
                                    bool performLogicCheck = false;
                                    string actionDescription = "";
                                    string basePath = "";
                                    MMIRepositorySubNode mmiResult = null;
                                    PlaylistRepositorySubNode playlistResul = null;
                                    // Starts as an empty list, so when no check runs the popup
                                    // test below sees Count 0 and shows nothing.
                                    List<TestResult> testResults = new List<TestResult>();
                                    // Passed by ref, so GetTargetPackageToWorkWith receives
                                    // unknown and may replace it. PrepareTargetPackageToWorkWith
                                    // then assigns it again through its out parameter.
                                    ImportExportManager.ImportExportFormat importExportFormat = ImportExportManager.ImportExportFormat.unknown;

                                    // args[1] is the SOURCE folder or .bin. Without it the command
                                    // ends with BadParams.
                                    if (args.Length > 1)
                                    {
                                        // A third argument must exist before args[2] is read as
                                        // the option. With only SOURCE given, the defaults stay.
                                        if (args.Length > 2)
                                        {
                                            // Only the third argument is read for the option, and
                                            // it is not upper-cased. Any other text there keeps
                                            // the syntax-only default.
                                            switch (args[2])
                                            {
                                                // The dash and slash spellings share the label, and
                                                // the match is case-sensitive, so "-l" selects both
                                                // checks while "-L" goes to the next label.
                                                case CommandLineManager.Parameter_Dash_CheckMMI_AddLogicalCheck:
                                                case CommandLineManager.Parameter_Slash_CheckMMI_AddLogicalCheck:
                                                    //full logical check
                                                    performSyntaxCheck = true;
                                                    performLogicCheck = true;
                                                    break;
                                                case CommandLineManager.Parameter_Dash_CheckMMI_OnlyLogicalCheck:
                                                case CommandLineManager.Parameter_Slash_CheckMMI_OnlyLogicalCheck:
                                                    //logical check only
                                                    performSyntaxCheck = false;
                                                    performLogicCheck = true;
                                                    break;
                                            }
                                        }

                                        // The single | evaluates both operands. With plain bool
                                        // values the result is the same as ||.
                                        if (performSyntaxCheck | performLogicCheck)
                                        {
                                            try
                                            {
                                                // Set at the start of the attempt, so each later
                                                // step can only change it to a failure code.
                                                exitCode = ApplicationResult.Ok;
                                                // Resolves SOURCE into a working path and format,
                                                // then Prepare turns that into the path the checks
                                                // read. basePath goes in and is replaced by the
                                                // prepared path, so both checks below work on the
                                                // prepared path, not on args[1].
                                                ret = GigaTouchGlobal.GetTargetPackageToWorkWith(args[1], out basePath, ref importExportFormat);
                                                // Prepare runs only when the source was resolved. A
                                                // failing resolve also skips both checks, because
                                                // each check tests ret first.
                                                if (ret == RetCodes.Ok)
                                                {
                                                    ret = GigaTouchGlobal.PrepareTargetPackageToWorkWith(basePath, out basePath, out importExportFormat);
                                                }

                                                //SYNTAX CHECKS
                                                if (ret == RetCodes.Ok && performSyntaxCheck)
                                                {
                                                    // The logic check below runs only if this syntax
                                                    // check returned Ok. With /l, a syntax failure
                                                    // therefore ends as FailSyntax with no logic
                                                    // results.
                                                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ExternalPackageSyntaxCheck"), LocalizationManager.GetString("CheckingMMI") + "..", true);
                                                    // testResults is replaced by the list FullCheck
                                                    // returns, and that list feeds the popup when the
                                                    // logic check does not replace it.
                                                    ret = MMI.FullCheck(basePath, true, out mmiResult, out playlistResul, out testResults);
                                                    if (ret != RetCodes.Ok)
                                                    {
                                                        // exitCode becomes FailSyntax here, and the failing
                                                        // ret also keeps the logic check from running.
                                                        exitCode = ApplicationResult.FailSyntax;
                                                    }
                                                }

                                                //LOGIC CHECKS
                                                if (ret == RetCodes.Ok && performLogicCheck)
                                                {
                                                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ExternalPackageLogicCheck"), LocalizationManager.GetString("CheckingMMI") + "..", true);
                                                    // testResults is replaced by the logic check's list,
                                                    // so after /l the popup shows only the logic
                                                    // results.
                                                    ret = MMI.LogicCheck(basePath, true, -1, out testResults);
                                                    if (ret != RetCodes.Ok)
                                                    {
                                                        exitCode = ApplicationResult.FailLogic;
                                                    }
                                                }
                                            }
                                            catch (Exception exxx)
                                            {
                                                // The exception is logged and ends as Exception. ret
                                                // keeps the value of the last step that returned
                                                // before the throw.
                                                GigaTouchGlobal.WriteException(exxx);
                                                exitCode = ApplicationResult.Exception;
                                            }

                                            // Ok, OperationCancelled and TestNotPassed need no
                                            // Problem/Solution text. Every other code gets one,
                                            // built from RetCodesToString and RetCodesToSolution.
                                            switch (ret)
                                            {
                                                case RetCodes.Ok:
                                                case RetCodes.OperationCancelled:
                                                case RetCodes.TestNotPassed:
                                                    break;
                                                default:
                                                    detailsList = new List<string>();
                                                    detailsList.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
                                                    detailsList.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + System.Environment.NewLine);
                                                    break;
                                            }

                                            // Reached whether or not BeginWaiting ran above, for
                                            // example after a failed Prepare.
                                            GigaTouchGlobal.EndWaiting();

                                            // For example, a logic-only run gives a space followed
                                            // by the logic-check name, while /l gives both names
                                            // joined by a space.
                                            actionDescription = (performSyntaxCheck ? LocalizationManager.GetString("cmdName_ExternalPackageSyntaxCheck") : "") + " " + (performLogicCheck ? LocalizationManager.GetString("cmdName_ExternalPackageLogicCheck") : "");

                                            if (testResults != null && testResults.Count > 0)
                                            {
                                                // The popup's return value replaces ret, but
                                                // exitCode was fixed earlier. What happens in the
                                                // popup does not change the exit code.
                                                ret = PopupManager.ShowResultsPopup(pFormForMessages, actionDescription, testResults);
                                            }

                                        }
                                        else
                                        {
                                            ret = RetCodes.BadArguments;
                                            exitCode = ApplicationResult.BadParams;
                                        }
                                    }
                                    else
                                    {
                                        // Without a SOURCE argument, no check runs and no popup is
                                        // shown.
                                        ret = RetCodes.BadArguments;
                                        exitCode = ApplicationResult.BadParams;
                                    }
                                }

                                break;

                            #endregion CheckMMI

                            #region CheckDatabase

                            case Command_Dash_CheckDatabase:
                            case CommandLineManager.Command_Slash_CheckDatabase:

                                // The same help scan as in CheckMMI. Any "/?" or "-?" argument
                                // turns the call into a help request.
                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;
                                        Console.WriteLine(System.Environment.NewLine);
                                        Console.WriteLine("Checks structure, syntax and schema for specified Database");
                                        Console.WriteLine("");
                                        Console.WriteLine("GigaTouch.exe /CheckDatabase SOURCE [/l o /L] [/?]");
                                        Console.WriteLine("   SOURCE".PadRight(20) + "fullpath of the Database folder or fullname of the Database package.bin to check");
                                        Console.WriteLine("   /l".PadRight(20) + "optional parameter to perform Logic checks in addition to standard checks");
                                        Console.WriteLine("   /L".PadRight(20) + "optional parameter to perform Logic checks only");
                                        Console.WriteLine("   /?".PadRight(20) + "shows this help");
                                        Console.WriteLine("");
                                        Console.WriteLine("Possible results:");
                                        Console.WriteLine("    " + ApplicationResult_Ok);
                                        Console.WriteLine("    " + ApplicationResult_Exception);
                                        Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        Console.WriteLine("    " + ApplicationResult_BadParams);
                                        Console.WriteLine("    " + ApplicationResult_FailSyntax);
                                        Console.WriteLine("    " + ApplicationResult_FailLogic);
                                        break;
                                    }
                                }

                                if (!error)
                                {
                                    Console.WriteLine(System.Environment.NewLine);
                                    Console.WriteLine("CHECK DATABASE");
                                    Console.WriteLine("--------------------------------------");

                                    string actionDescription = "";
                                    string basePath = "";
                                    DatabaseRepositorySubNode databaseResult = null;
                                    PlanogramRepositorySubNode planogramResult = null;
                                    List<TestResult> testResults = new List<TestResult>();
                                    ImportExportManager.ImportExportFormat importExportFormat = ImportExportManager.ImportExportFormat.unknown;

                                    // Only args[1] is read. Anything after it is ignored by this
                                    // command.
                                    if (args.Length > 1)
                                    {
                                        try
                                        {
                                            exitCode = ApplicationResult.Ok;
                                            // The same resolve-then-prepare sequence as in
                                            // CheckMMI, so a .bin SOURCE is checked from its
                                            // prepared path.
                                            ret = GigaTouchGlobal.GetTargetPackageToWorkWith(args[1], out basePath, ref importExportFormat);
                                            if (ret == RetCodes.Ok)
                                            {
                                                ret = GigaTouchGlobal.PrepareTargetPackageToWorkWith(basePath, out basePath, out importExportFormat);
                                            }

                                            //SYNTAX CHECKS
                                            if (ret == RetCodes.Ok)
                                            {
                                                // BeginWaiting gets true as its third argument in
                                                // the three check commands, and false in the pack
                                                // and unpack commands.
                                                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ExternalPackageSyntaxCheck"), LocalizationManager.GetString("CheckingDatabase") + "..", true);
                                                // Database.FullCheck fills testResults. A non-Ok
                                                // result marks the run as FailSyntax.
                                                ret = Database.FullCheck(basePath, true, out databaseResult, out planogramResult, out testResults);
                                                if (ret != RetCodes.Ok)
                                                {
                                                    exitCode = ApplicationResult.FailSyntax;
                                                }
                                            }
                                        }
                                        catch (Exception exx)
                                        {
                                            GigaTouchGlobal.WriteException(exx);
                                            exitCode = ApplicationResult.Exception;
                                        }

                                        // Mapped to Problem/Solution lines the same way as in
                                        // CheckMMI.
                                        switch (ret)
                                        {
                                            case RetCodes.Ok:
                                            case RetCodes.OperationCancelled:
                                            case RetCodes.TestNotPassed:
                                                break;
                                            default:
                                                detailsList = new List<string>();
                                                detailsList.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
                                                detailsList.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + System.Environment.NewLine);
                                                break;
                                        }

                                        GigaTouchGlobal.EndWaiting();

                                        // Database checks have only the syntax step, so the popup
                                        // title is the syntax check name alone.
                                        actionDescription = LocalizationManager.GetString("cmdName_ExternalPackageSyntaxCheck");

                                        if (testResults != null && testResults.Count > 0)
                                        {
                                            // As in CheckMMI, the popup's return value replaces
                                            // ret and leaves exitCode as it was.
                                            ret = PopupManager.ShowResultsPopup(pFormForMessages, actionDescription, testResults);
                                        }
                                    }
                                    else
                                    {
                                        ret = RetCodes.BadArguments;
                                        // Only an argument count of one, the command name alone,
                                        // reaches this branch.
                                        exitCode = ApplicationResult.BadParams;
                                    }
                                }

                                break;

                            #endregion CheckDatabase

                            #region CheckPackage

                            case Command_Dash_CheckPackage:
                            case CommandLineManager.Command_Slash_CheckPackage:

                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;

                                        Console.WriteLine(System.Environment.NewLine);
                                        Console.WriteLine("Checks structure, syntax and schema for specified package");
                                        Console.WriteLine("");
                                        Console.WriteLine("GigaTouch.exe /CheckPackage SOURCE [/l o /L] [/?]");
                                        Console.WriteLine("   SOURCE".PadRight(20) + "fullpath of the Package folder or fullname of the Package package.bin to check");
                                        Console.WriteLine("   /l".PadRight(20) + "optional parameter to perform Logic checks in addition to standard checks");
                                        Console.WriteLine("   /L".PadRight(20) + "optional parameter to perform Logic checks only");
                                        Console.WriteLine("   /?".PadRight(20) + "shows this help");
                                        Console.WriteLine("");
                                        Console.WriteLine("Possible results:");
                                        Console.WriteLine("    " + ApplicationResult_Ok);
                                        Console.WriteLine("    " + ApplicationResult_Exception);
                                        Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        Console.WriteLine("    " + ApplicationResult_BadParams);
                                        Console.WriteLine("    " + ApplicationResult_FailSyntax);
                                        Console.WriteLine("    " + ApplicationResult_FailLogic);
                                        break;
                                    }
                                }

                                if (!error)
                                {
                                    Console.WriteLine(System.Environment.NewLine);
                                    Console.WriteLine("CHECK PACKAGE");
                                    Console.WriteLine("--------------------------------------");


                                    string actionDescription = "";
                                    string basePath = "";
                                    RepositoryNode packageResult = null;
                                    List<TestResult> testResults = new List<TestResult>();
                                    ImportExportManager.ImportExportFormat importExportFormat = ImportExportManager.ImportExportFormat.unknown;

                                    if (args.Length > 1)
                                    {
                                        try
                                        {
                                            exitCode = ApplicationResult.Ok;
                                            // Resolves and prepares SOURCE exactly as the other
                                            // two check commands do.
                                            ret = GigaTouchGlobal.GetTargetPackageToWorkWith(args[1], out basePath, ref importExportFormat);
                                            if (ret == RetCodes.Ok)
                                            {
                                                ret = GigaTouchGlobal.PrepareTargetPackageToWorkWith(basePath, out basePath, out importExportFormat);
                                            }

                                            //SYNTAX CHECKS
                                            if (ret == RetCodes.Ok)
                                            {
                                                // The waiting text names a package check. The title
                                                // is the same syntax check name the other checks
                                                // use.
                                                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ExternalPackageSyntaxCheck"), LocalizationManager.GetString("CheckingPackage") + "..", true);
                                                // Written out in full because GigaTouch.Package is
                                                // also a namespace. Inside GigaTouch.GTGlobal, a
                                                // bare "Package" would resolve to the namespace
                                                // before the using directive is consulted.
                                                ret = GigaTouch.Package.Package.FullCheck(basePath, true, out packageResult, out testResults);
                                                if (ret != RetCodes.Ok)
                                                {
                                                    // A failing package check gives FailSyntax. An
                                                    // exception thrown inside FullCheck gives Exception
                                                    // through the catch below.
                                                    exitCode = ApplicationResult.FailSyntax;
                                                }
                                            }
                                        }
                                        catch (Exception exx)
                                        {
                                            GigaTouchGlobal.WriteException(exx);
                                            exitCode = ApplicationResult.Exception;
                                        }

                                        switch (ret)
                                        {
                                            case RetCodes.Ok:
                                            case RetCodes.OperationCancelled:
                                            case RetCodes.TestNotPassed:
                                                break;
                                            default:
                                                detailsList = new List<string>();
                                                detailsList.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
                                                detailsList.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + System.Environment.NewLine);
                                                break;
                                        }

                                        GigaTouchGlobal.EndWaiting();

                                        // Like CheckDatabase, the popup title names only the
                                        // syntax check.
                                        actionDescription = LocalizationManager.GetString("cmdName_ExternalPackageSyntaxCheck");

                                        if (testResults != null && testResults.Count > 0)
                                        {
                                            // The popup opens only when FullCheck returned at
                                            // least one result.
                                            ret = PopupManager.ShowResultsPopup(pFormForMessages, actionDescription, testResults);
                                        }
                                    }
                                    else
                                    {
                                        ret = RetCodes.BadArguments;
                                        // With SOURCE missing, nothing is prepared or checked.
                                        exitCode = ApplicationResult.BadParams;
                                    }
                                }
                                break;

                            #endregion CheckPackage

                            #region PackMMI

                            case Command_Dash_PackMMI:
                            case CommandLineManager.Command_Slash_PackMMI:

                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;

                                        Console.WriteLine(System.Environment.NewLine);
                                        Console.WriteLine("Creates a .bin archive from the specified MMI folder");
                                        Console.WriteLine("");
                                        Console.WriteLine("GigaTouch /PackMMI SOURCE DESTINATION [/?]");
                                        Console.WriteLine("   SOURCE".PadRight(20) + "fullpath of the MMI folder to pack");
                                        Console.WriteLine("   DESTINATION.bin".PadRight(20) + "fullname of the MMI.bin to create");
                                        Console.WriteLine("   /?".PadRight(20) + "shows this help");
                                        Console.WriteLine("");
                                        Console.WriteLine("Possible results:");
                                        Console.WriteLine("    " + ApplicationResult_Ok);
                                        Console.WriteLine("    " + ApplicationResult_Exception);
                                        Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        Console.WriteLine("    " + ApplicationResult_BadParams);
                                        break;
                                    }
                                }

                                if (!error)
                                {
                                    Console.WriteLine(System.Environment.NewLine);
                                    Console.WriteLine("PACK MMI");
                                    Console.WriteLine("--------------------------------------");

                                    // Receives PackUnpack's message. It starts empty, so if an
                                    // exception is thrown before FolderToBin assigns it, no extra
                                    // line is added below.
                                    string erme = "";
                                    string destination = "";
                                    SubPackages subPackages = null;

                                    // Exactly SOURCE and DESTINATION are required. A fourth
                                    // argument makes the call BadParams.
                                    if (args.Length == 3)
                                    {
                                        try
                                        {
                                            exitCode = ApplicationResult.Ok;
                                            // The waiting window opens before the pack starts and
                                            // closes after the result mapping, whether the pack
                                            // succeeded or threw.
                                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ShowVersioningHelp"), LocalizationManager.GetString("PreparingMMI") + "..", false);
                                            // args[1] is the folder to pack and args[2] the .bin
                                            // file to create.
                                            string sourceFolder = args[1];
                                            destination = args[2];
                                            // Starts from SubPackages(false) and switches on MMI
                                            // and Playlist only.
                                            subPackages = new SubPackages(false);
                                            subPackages.MMI = true;
                                            subPackages.Playlist = true;
                                            // ManagedDataTypes.SettingsAndMedia is passed in every
                                            // pack and unpack command in this method.
                                            ret = PackUnpack.FolderToBin(sourceFolder, destination, subPackages, ManagedDataTypes.SettingsAndMedia, out erme);
                                            if (ret != RetCodes.Ok)
                                            {
                                                // Pack failures are reported as FailSyntax; unpack
                                                // failures below are reported as BadParams.
                                                exitCode = ApplicationResult.FailSyntax;
                                            }
                                        }
                                        catch (Exception exx)
                                        {
                                            // As in the check commands, an exception here sets
                                            // the Exception exit code.
                                            exitCode = ApplicationResult.Exception;
                                            GigaTouchGlobal.WriteException(exx);
                                        }

                                        // Unlike the check commands, a failure here can yield
                                        // three lines: Problem, Solution and PackUnpack's own
                                        // message.
                                        switch (ret)
                                        {
                                            case RetCodes.Ok:
                                            case RetCodes.OperationCancelled:
                                            case RetCodes.TestNotPassed:
                                                break;
                                            default:
                                                detailsList = new List<string>();
                                                detailsList.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
                                                detailsList.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + System.Environment.NewLine);
                                                // erme holds PackUnpack's own message. It is added
                                                // after the Problem/Solution pair, and only when it
                                                // is not empty.
                                                if (erme != "")
                                                {
                                                    detailsList.Add(erme);
                                                }
                                                break;
                                        }

                                        GigaTouchGlobal.EndWaiting();
                                    }
                                    else
                                    {
                                        ret = RetCodes.BadArguments;
                                        // Any argument count other than three reaches this branch,
                                        // including a missing DESTINATION.
                                        exitCode = ApplicationResult.BadParams;
                                    }
                                }

                                break;

                            #endregion PackMMI

                            #region PackDataBase

                            case Command_Dash_PackDatabase:
                            case CommandLineManager.Command_Slash_PackDatabase:

                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;

                                        Console.WriteLine(System.Environment.NewLine);
                                        Console.WriteLine("Creates a .bin archive from the specified Database folder");
                                        Console.WriteLine("");
                                        Console.WriteLine("GigaTouch /PackDatabase SOURCE DESTINATION [/?]");
                                        Console.WriteLine("   SOURCE".PadRight(20) + "fullpath of the Database folder to pack");
                                        Console.WriteLine("   DESTINATION.bin".PadRight(20) + "fullname of the Database.bin to create");
                                        Console.WriteLine("   /?".PadRight(20) + "shows this help");
                                        Console.WriteLine("");
                                        Console.WriteLine("Possible results:");
                                        Console.WriteLine("    " + ApplicationResult_Ok);
                                        Console.WriteLine("    " + ApplicationResult_Exception);
                                        Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        Console.WriteLine("    " + ApplicationResult_BadParams);
                                        break;
                                    }
                                }

                                if (!error)
                                {
                                    Console.WriteLine(System.Environment.NewLine);
                                    Console.WriteLine("PACK DATABASE");
                                    Console.WriteLine("--------------------------------------");

                                    string erme = "";
                                    string destination = "";
                                    SubPackages subPackages = null;

                                    // Needs exactly three arguments, as PackMMI does.
                                    if (args.Length == 3)
                                    {
                                        try
                                        {
                                            exitCode = ApplicationResult.Ok;
                                            // The waiting text names a database, and the
                                            // sub-package selection below is what differs from
                                            // PackMMI.
                                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ShowVersioningHelp"), LocalizationManager.GetString("PreparingDatabase") + "..", false);
                                            string sourceFolder = args[1];
                                            destination = args[2];
                                            // A database bin gets the Database and Planogram
                                            // sub-packages on top of SubPackages(false).
                                            subPackages = new SubPackages(false);
                                            subPackages.Database = true;
                                            subPackages.Planogram = true;
                                            // A non-Ok result from FolderToBin gives FailSyntax,
                                            // the same mapping as PackMMI.
                                            ret = PackUnpack.FolderToBin(sourceFolder, destination, subPackages, ManagedDataTypes.SettingsAndMedia, out erme);
                                            if (ret != RetCodes.Ok)
                                            {
                                                exitCode = ApplicationResult.FailSyntax;
                                            }
                                        }
                                        catch (Exception exx)
                                        {
                                            exitCode = ApplicationResult.Exception;
                                            GigaTouchGlobal.WriteException(exx);
                                        }

                                        switch (ret)
                                        {
                                            case RetCodes.Ok:
                                            case RetCodes.OperationCancelled:
                                            case RetCodes.TestNotPassed:
                                                break;
                                            default:
                                                detailsList = new List<string>();
                                                detailsList.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
                                                detailsList.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + System.Environment.NewLine);
                                                if (erme != "")
                                                {
                                                    detailsList.Add(erme);
                                                }
                                                // erme is added only when the pack failed with a
                                                // code outside the three quiet ones.
                                                break;
                                        }

                                        GigaTouchGlobal.EndWaiting();
                                    }
                                    else
                                    {
                                        ret = RetCodes.BadArguments;
                                        exitCode = ApplicationResult.BadParams;
                                    }
                                }

                                break;

                            #endregion PackDataBase

                            #region PackPackage

                            case Command_Dash_PackPackage:
                            case CommandLineManager.Command_Slash_PackPackage:

                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;

                                        Console.WriteLine(System.Environment.NewLine);
                                        Console.WriteLine("Creates a .bin archive from the specified Package folder");
                                        Console.WriteLine("");
                                        Console.WriteLine("GigaTouch /PackPackage SOURCE DESTINATION [/?]");
                                        Console.WriteLine("   SOURCE".PadRight(20) + "fullpath of the package folder to pack");
                                        Console.WriteLine("   DESTINATION.bin".PadRight(20) + "fullname of the package.bin to create");
                                        Console.WriteLine("   /?".PadRight(20) + "shows this help");
                                        Console.WriteLine("");
                                        Console.WriteLine("Possible results:");
                                        Console.WriteLine("    " + ApplicationResult_Ok);
                                        Console.WriteLine("    " + ApplicationResult_Exception);
                                        Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        Console.WriteLine("    " + ApplicationResult_BadParams);
                                        break;
                                    }
                                }

                                if (!error)
                                {
                                    Console.WriteLine(System.Environment.NewLine);
                                    Console.WriteLine("PACK PACKAGE");
                                    Console.WriteLine("--------------------------------------");

                                    string erme = "";
                                    string destination = "";
                                    SubPackages subPackages = null;

                                    // Needs exactly three arguments, as the other pack commands
                                    // do.
                                    if (args.Length == 3)
                                    {
                                        try
                                        {
                                            exitCode = ApplicationResult.Ok;
                                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ShowVersioningHelp"), LocalizationManager.GetString("PreparingPackage") + "..", false);
                                            string sourceFolder = args[1];
                                            destination = args[2];
                                            // A full package passes SubPackages(true) instead of
                                            // switching sub-packages on one by one.
                                            subPackages = new SubPackages(true);
                                            // The source folder and the bin name come straight
                                            // from args[1] and args[2].
                                            ret = PackUnpack.FolderToBin(sourceFolder, destination, subPackages, ManagedDataTypes.SettingsAndMedia, out erme);
                                            if (ret != RetCodes.Ok)
                                            {
                                                exitCode = ApplicationResult.FailSyntax;
                                            }
                                        }
                                        catch (Exception exx)
                                        {
                                            exitCode = ApplicationResult.Exception;
                                            GigaTouchGlobal.WriteException(exx);
                                        }

                                        switch (ret)
                                        {
                                            case RetCodes.Ok:
                                            case RetCodes.OperationCancelled:
                                            case RetCodes.TestNotPassed:
                                                break;
                                            default:
                                                detailsList = new List<string>();
                                                detailsList.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
                                                detailsList.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + System.Environment.NewLine);
                                                if (erme != "")
                                                {
                                                    detailsList.Add(erme);
                                                }
                                                break;
                                        }

                                        GigaTouchGlobal.EndWaiting();
                                    }
                                    else
                                    {
                                        ret = RetCodes.BadArguments;
                                        exitCode = ApplicationResult.BadParams;
                                    }
                                }

                                break;

                            #endregion PackPackage

                            #region UnpackMMI

                            case Command_Dash_UnpackMMI:
                            case CommandLineManager.Command_Slash_UnpackMMI:

                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;

                                        Console.WriteLine(System.Environment.NewLine);
                                        Console.WriteLine("Extracts the folder from the specified MMI .bin archive");
                                        Console.WriteLine("");
                                        Console.WriteLine("GigaTouch /UnpackMMI SOURCE DESTINATION [/?]");
                                        Console.WriteLine("   SOURCE.bin".PadRight(20) + "fullname of the MMI.bin to unpack");
                                        Console.WriteLine("   DESTINATION".PadRight(20) + "fullpath of the destination folder");
                                        Console.WriteLine("   /?".PadRight(20) + "shows this help");
                                        Console.WriteLine("");
                                        Console.WriteLine("Possible results:");
                                        Console.WriteLine("    " + ApplicationResult_Ok);
                                        Console.WriteLine("    " + ApplicationResult_Exception);
                                        Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        Console.WriteLine("    " + ApplicationResult_BadParams);
                                        break;
                                    }
                                }

                                if (!error)
                                {
                                    Console.WriteLine(System.Environment.NewLine);
                                    Console.WriteLine("UNPACK MMI");
                                    Console.WriteLine("--------------------------------------");

                                    string erme = "";
                                    string destination = "";
                                    SubPackages subPackages = null;

                                    // Needs exactly three arguments: the .bin to read and the
                                    // destination folder.
                                    if (args.Length == 3)
                                    {
                                        try
                                        {
                                            exitCode = ApplicationResult.Ok;
                                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ShowVersioningHelp"), LocalizationManager.GetString("PreparingMMI") + "..", false);
                                            // args[1] is the .bin archive to read and args[2] the
                                            // destination folder.
                                            string sourceFile = args[1];
                                            destination = args[2];
                                            subPackages = new SubPackages(false);
                                            subPackages.MMI = true;
                                            subPackages.Playlist = true;
                                            // Uses the same sub-package selection as PackMMI, so a
                                            // bin made by /PackMMI is unpacked with the same set.
                                            ret = PackUnpack.BinToFolder(sourceFile, destination, ManagedModuleTypes.AllModules, subPackages, ManagedDataTypes.SettingsAndMedia, out erme);
                                            if (ret != RetCodes.Ok)
                                            {
                                                // Unpack failures are reported as BadParams, not as
                                                // FailSyntax as for pack.
                                                exitCode = ApplicationResult.BadParams;
                                            }
                                        }
                                        catch (Exception exx)
                                        {
                                            exitCode = ApplicationResult.Exception;
                                            GigaTouchGlobal.WriteException(exx);
                                        }

                                        switch (ret)
                                        {
                                            case RetCodes.Ok:
                                            case RetCodes.OperationCancelled:
                                            case RetCodes.TestNotPassed:
                                                break;
                                            default:
                                                detailsList = new List<string>();
                                                detailsList.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
                                                detailsList.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + System.Environment.NewLine);
                                                // As for the pack commands, PackUnpack's message
                                                // follows the Problem/Solution pair.
                                                if (erme != "")
                                                {
                                                    detailsList.Add(erme);
                                                }
                                                break;
                                        }

                                        GigaTouchGlobal.EndWaiting();
                                    }
                                    else
                                    {
                                        ret = RetCodes.BadArguments;
                                        exitCode = ApplicationResult.BadParams;
                                    }
                                }

                                break;

                            #endregion UnpackMMI

                            #region UnpackDataBase

                            case Command_Dash_UnpackDatabase:
                            case CommandLineManager.Command_Slash_UnpackDatabase:

                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;

                                        Console.WriteLine(System.Environment.NewLine);
                                        Console.WriteLine("Extracts the folder from the specified Database .bin archive");
                                        Console.WriteLine("");
                                        Console.WriteLine("GigaTouch /UnpackDatabase SOURCE DESTINATION [/?]");
                                        Console.WriteLine("   SOURCE.bin".PadRight(20) + "fullname of the Database.bin to unpack");
                                        Console.WriteLine("   DESTINATION".PadRight(20) + "fullpath of the destination folder");
                                        Console.WriteLine("   /?".PadRight(20) + "shows this help");
                                        Console.WriteLine("    " + ApplicationResult_Ok);
                                        Console.WriteLine("    " + ApplicationResult_Exception);
                                        Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        Console.WriteLine("    " + ApplicationResult_BadParams);
                                        break;
                                    }
                                }

                                if (!error)
                                {
                                    Console.WriteLine(System.Environment.NewLine);
                                    Console.WriteLine("UNPACK DATABASE");
                                    Console.WriteLine("--------------------------------------");

                                    string erme = "";
                                    string destination = "";
                                    SubPackages subPackages = null;

                                    // Exactly three arguments, the same rule as UnpackMMI.
                                    if (args.Length == 3)
                                    {
                                        try
                                        {
                                            exitCode = ApplicationResult.Ok;
                                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ShowVersioningHelp"), LocalizationManager.GetString("PreparingDatabase") + "..", false);
                                            string sourceFile = args[1];
                                            destination = args[2];
                                            subPackages = new SubPackages(false);
                                            subPackages.Database = true;
                                            subPackages.Planogram = true;
                                            // Uses the same sub-package selection as PackDatabase.
                                            ret = PackUnpack.BinToFolder(sourceFile, destination, ManagedModuleTypes.AllModules, subPackages, ManagedDataTypes.SettingsAndMedia, out erme);
                                            if (ret != RetCodes.Ok)
                                            {
                                                exitCode = ApplicationResult.BadParams;
                                            }
                                        }
                                        catch (Exception exx)
                                        {
                                            exitCode = ApplicationResult.Exception;
                                            GigaTouchGlobal.WriteException(exx);
                                        }

                                        switch (ret)
                                        {
                                            case RetCodes.Ok:
                                            case RetCodes.OperationCancelled:
                                            case RetCodes.TestNotPassed:
                                                break;
                                            default:
                                                detailsList = new List<string>();
                                                detailsList.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
                                                detailsList.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + System.Environment.NewLine);
                                                if (erme != "")
                                                {
                                                    detailsList.Add(erme);
                                                }
                                                break;
                                        }

                                        GigaTouchGlobal.EndWaiting();
                                    }
                                    else
                                    {
                                        ret = RetCodes.BadArguments;
                                        exitCode = ApplicationResult.BadParams;
                                    }
                                }

                                break;

                            #endregion UnpackDataBase

                            #region UnpackPackage

                            case Command_Dash_UnpackPackage:
                            case CommandLineManager.Command_Slash_UnpackPackage:

                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;

                                        Console.WriteLine(System.Environment.NewLine);
                                        Console.WriteLine("Extracts the folder from the specified Package .bin archive");
                                        Console.WriteLine("");
                                        Console.WriteLine("GigaTouch /UnpackPackage SOURCE DESTINATION [/?]");
                                        Console.WriteLine("   SOURCE.bin".PadRight(20) + "fullname of the Package.bin to unpack");
                                        Console.WriteLine("   DESTINATION".PadRight(20) + "fullpath of the destination folder");
                                        Console.WriteLine("   /?".PadRight(20) + "shows this help");
                                        Console.WriteLine("    " + ApplicationResult_Ok);
                                        Console.WriteLine("    " + ApplicationResult_Exception);
                                        Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        Console.WriteLine("    " + ApplicationResult_BadParams);
                                        break;
                                    }
                                }

                                if (!error)
                                {
                                    Console.WriteLine(System.Environment.NewLine);
                                    Console.WriteLine("UNPACK PACKAGE");
                                    Console.WriteLine("--------------------------------------");

                                    string erme = "";
                                    string destination = "";
                                    SubPackages subPackages = null;

                                    // Exactly three arguments, the same rule as the other unpack
                                    // commands.
                                    if (args.Length == 3)
                                    {
                                        try
                                        {
                                            exitCode = ApplicationResult.Ok;
                                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ShowVersioningHelp"), LocalizationManager.GetString("PreparingPackage") + "..", false);
                                            string sourceFile = args[1];
                                            destination = args[2];
                                            subPackages = new SubPackages(true);
                                            // Uses the same SubPackages(true) as PackPackage.
                                            ret = PackUnpack.BinToFolder(sourceFile, destination, ManagedModuleTypes.AllModules, subPackages, ManagedDataTypes.SettingsAndMedia, out erme);
                                            if (ret != RetCodes.Ok)
                                            {
                                                // A failure to unpack gives BadParams, as for the
                                                // other unpack commands.
                                                exitCode = ApplicationResult.BadParams;
                                            }
                                        }
                                        catch (Exception exx)
                                        {
                                            exitCode = ApplicationResult.Exception;
                                            GigaTouchGlobal.WriteException(exx);
                                        }

                                        switch (ret)
                                        {
                                            case RetCodes.Ok:
                                            case RetCodes.OperationCancelled:
                                            case RetCodes.TestNotPassed:
                                                break;
                                            default:
                                                detailsList = new List<string>();
                                                detailsList.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
                                                detailsList.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + System.Environment.NewLine);
                                                if (erme != "")
                                                {
                                                    detailsList.Add(erme);
                                                }
                                                break;
                                        }

                                        GigaTouchGlobal.EndWaiting();
                                    }
                                    else
                                    {
                                        ret = RetCodes.BadArguments;
                                        exitCode = ApplicationResult.BadParams;
                                    }
                                }

                                break;

                            #endregion UnpackPackage

                            #region ExportMMIMessages

                            case Command_Dash_ExportMMIMessages:
                            case CommandLineManager.Command_Slash_ExportMMIMessages:

                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;

                                        Console.WriteLine(System.Environment.NewLine);
                                        Console.WriteLine("Creates an excel worksheet containing all the messages of the specified MMI");
                                        Console.WriteLine("");
                                        Console.WriteLine("/ExportMMIMessages SOURCE pathDESTINATION MachineName Revision [/x] [/Compressed] [/NotCompressed] [/?]");
                                        Console.WriteLine("   SOURCE".PadRight(20) + "fullpath of the MMI folder or fullname of the MMI package.bin to use");
                                        Console.WriteLine("   pathDESTINATION".PadRight(20) + "fullpath where the destination file will be created");
                                        Console.WriteLine("   MachineName".PadRight(20) + "name of the machine");
                                        Console.WriteLine("   Revision".PadRight(20) + "MMI or firmware version");
                                        Console.WriteLine("   /x".PadRight(20) + "optional parameter to specify xlsx Excel 2007 format for output file");
                                        Console.WriteLine("   /?".PadRight(20) + "shows this help");
                                        Console.WriteLine("");
                                        Console.WriteLine("Possible results:");
                                        Console.WriteLine("    " + ApplicationResult_Ok);
                                        Console.WriteLine("    " + ApplicationResult_Exception);
                                        Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        Console.WriteLine("    " + ApplicationResult_BadParams);
                                        Console.WriteLine("    " + ApplicationResult_FailDestinationExists);
                                        Console.WriteLine("    " + ApplicationResult_FailExportingMessages);
                                        break;
                                    }
                                }

                                if (!error)
                                {
                                    Console.WriteLine(System.Environment.NewLine);
                                    Console.WriteLine("EXPORT MMI MESSAGES");
                                    Console.WriteLine("--------------------------------------");

                                    string basePath = "";
                                    string destinationFileName = "";
                                    List<TestResult> testResults = new List<TestResult>();
                                    bool predefined;
                                    bool read;
                                    DataRow dr;
                                    DataRow drHeader;
                                    DataRow drMessageText;
                                    DataTable dtMessageList = null;
                                    DataColumn[] dcColumns;
                                    XmlCommon_Messages xcMessages;
                                    XmlCommon_MessageText xcMessageText;
                                    UltraGrid resultUltraGrid = null;
                                    // tot is reused three times: first as the column count, then
                                    // as the column index while columns are created, then as the
                                    // language counter inside each message row.
                                    int tot;
                                    int i;
                                    int j;
                                    int dci;
                                    // Stays Excel 97-2003 unless args[5] asks for xlsx.
                                    Infragistics.Documents.Excel.WorkbookFormat workbookFormat = WorkbookFormat.Excel97To2003;
                                    // Starts as folder and is replaced once SOURCE is known, by
                                    // the text test below.
                                    ImportExportManager.ImportExportFormat importExportFormat = ImportExportManager.ImportExportFormat.folder;

                                    // SOURCE, destination folder, machine name and revision
                                    // (args[1] to args[4]) are all required. args[5] is the only
                                    // optional argument.
                                    if (args.Length > 4)
                                    {
                                        if (args.Length > 5)
                                        {
                                            // Upper-cased, so "/x" and "/X" both select xlsx. Any
                                            // other text in args[5] keeps Excel 97-2003.
                                            switch (args[5].ToUpper())
                                            {
                                                case CommandLineManager.Parameter_Dash_ExportMMIMessages_XlsxFormat:
                                                case CommandLineManager.Parameter_Slash_ExportMMIMessages_XlsxFormat:
                                                    // destinationFileName is built after this switch, so
                                                    // the chosen format also decides the file extension
                                                    // through GetFileFormatNameFromFormat.
                                                    workbookFormat = WorkbookFormat.Excel2007;
                                                    break;
                                            }
                                        }

                                        try
                                        {
                                            // Reset before any step, so the exit code reflects
                                            // only this run's steps.
                                            exitCode = ApplicationResult.Ok;
                                            destinationFileName = "";
                                            basePath = args[1];
                                            // Decided by the text alone: a SOURCE ending in "bin"
                                            // is read as a bin file; anything else is read as a
                                            // folder.
                                            importExportFormat = basePath.EndsWith("bin") ? ImportExportManager.ImportExportFormat.bin : ImportExportManager.ImportExportFormat.folder;
                                            // For example, args[2] "C:\out\", args[3] "M1" and
                                            // args[4] "R2" give "C:\out\M1_Messages_R2." plus the
                                            // extension for workbookFormat. TrimEnd leaves one
                                            // separator whether or not the folder was given with a
                                            // trailing backslash.
                                            destinationFileName = args[2].TrimEnd('\\') + "\\" + args[3] + "_Messages_" + args[4] + "." + ImportExportManager.GetFileFormatNameFromFormat(workbookFormat);

                                            // The single & evaluates both sides, so FileExists is
                                            // called even for a folder SOURCE. Only the format
                                            // test decides whether the branch is taken.
                                            if (importExportFormat == ImportExportManager.ImportExportFormat.bin & !SystemUtil.FileExists(basePath))
                                            {
                                                ret = RetCodes.FileDoesNotExist;
                                                exitCode = ApplicationResult.BadParams;
                                            }

                                            if (importExportFormat == ImportExportManager.ImportExportFormat.folder & !SystemUtil.FolderExists(basePath))
                                            {
                                                ret = RetCodes.FolderDoesNotExist;
                                                exitCode = ApplicationResult.BadParams;
                                            }

                                            // As for the check commands, a .bin is unpacked into a
                                            // temporary folder first, and the package is opened
                                            // from that folder.
                                            if (ret == RetCodes.Ok)
                                            {
                                                ret = GigaTouchGlobal.PrepareTargetPackageToWorkWith(basePath, out basePath, out importExportFormat);
                                            }

                                            // The package is opened only when the source exists.
                                            // Otherwise the failing ret from the checks above
                                            // carries on.
                                            if (ret == RetCodes.Ok)
                                            {
                                                // The package is opened inside a waiting window that
                                                // is closed right after Open returns.
                                                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Open"), LocalizationManager.GetString("OpeningMMI") + "..", true);

                                                // Replaces the application-wide CurrentPackage. The
                                                // rest of the export reads languages and messages
                                                // from it, and it stays set after this command
                                                // returns.
                                                GigaTouchGlobal.CurrentPackage = new GigaTouch.Package.Package(basePath, basePath, basePath);
                                                // Only the MMI sub-package is opened.
                                                SubPackages subPackages = new SubPackages();
                                                subPackages.MMI = true;

                                                // detailsList is overwritten with Open's own
                                                // details.
                                                ret = GigaTouchGlobal.CurrentPackage.Open(subPackages, true, false, false, out detailsList, out predefined, out read);

                                                GigaTouchGlobal.EndWaiting();
                                            }

                                            // This waiting window opens whether or not the package
                                            // opened, and the EndWaiting after the catch closes
                                            // it.
                                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_MessageExport"), LocalizationManager.GetString("ExportingMessages") + "..", false);

                                            //delete the file
                                            if (System.IO.File.Exists(destinationFileName))
                                            {
                                                // An existing destination file is deleted first, so
                                                // the export writes a new file. If the delete fails,
                                                // nothing is exported.
                                                ret = SystemUtil.DeleteFile(destinationFileName);
                                            }

                                            if (ret != RetCodes.Ok)
                                            {
                                                exitCode = ApplicationResult.FailDestinationExists;
                                            }

                                            if (ret == RetCodes.Ok)
                                            {
                                                // The table is named "Messages". Its rows become the
                                                // exported sheet through the grid below.
                                                dtMessageList = new DataTable("Messages");

                                                tot = 4 + GigaTouchGlobal.CurrentPackage.Languages.Languages.Count;
                                                dcColumns = new DataColumn[tot];
                                                tot = 0;

                                                dcColumns[tot] = new DataColumn("Board", typeof(System.String));
                                                tot++;
                                                dcColumns[tot] = new DataColumn("Group", typeof(System.String));
                                                tot++;
                                                dcColumns[tot] = new DataColumn("Id", typeof(System.Int32));

                                                foreach (XmlCommon_Language xcl in GigaTouchGlobal.CurrentPackage.Languages.Languages)
                                                {
                                                    dcColumns[tot] = new DataColumn(xcl.Id.ToString(), typeof(System.String));
                                                    tot++;
                                                }

                                                dtMessageList.Columns.AddRange(dcColumns);
                                                dcColumns = null;

                                                //taking data
                                                ret = GigaTouchGlobal.CurrentPackage.MMI.GetMessages(out xcMessages);
                                                // If GetMessages fails or returns no messages, the
                                                // table keeps its columns and gets no rows.
                                                if (ret == RetCodes.Ok && xcMessages != null)
                                                {
                                                    //filling the rows
                                                    drHeader = dtMessageList.NewRow();
                                                    dr = dtMessageList.NewRow();

                                                    dci = 0;
                                                    drHeader[dci] = "";
                                                    dr[dci] = "Group";
                                                    dci++;
                                                    drHeader[dci] = "";
                                                    dr[dci] = "Id";
                                                    dci++;

                                                    for (j = 0; j < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; j++)
                                                    {
                                                        drHeader[dci] = (GigaTouchGlobal.CurrentPackage.Languages.Languages[j].Id).ToString();
                                                        // GetLanguageName turns each language id into the
                                                        // display name placed in the second row.
                                                        dr[dci] = GigaTouchGlobal.CurrentPackage.GetLanguageName(GigaTouchGlobal.CurrentPackage.Languages.Languages[j].Id);

                                                        dci++;
                                                    }

                                                    // The grid header is hidden and every exported
                                                    // header cell is cancelled. These two rows therefore
                                                    // act as the sheet's header: drHeader holds the
                                                    // language ids and dr the language names, in the
                                                    // order of Languages.
                                                    dtMessageList.Rows.Add(drHeader);
                                                    dtMessageList.Rows.Add(dr);

                                                    // One row per message, in the order GetMessages
                                                    // returns them.
                                                    for (i = 0; i < xcMessages.Messages.Count; i++)
                                                    {
                                                        // dci restarts at 0 for each message and is 2 after
                                                        // the group and id cells, so the text of language j
                                                        // goes into column 2 + j.
                                                        dci = 0;

                                                        drMessageText = dtMessageList.NewRow();

                                                        drMessageText[dci] = xcMessages.Messages[i].MessageGroup;
                                                        dci++;

                                                        // The message id is written as it is, with no
                                                        // lookup.
                                                        drMessageText[dci] = xcMessages.Messages[i].Id;
                                                        dci++;

                                                        // A message without a MessageTextList keeps only its
                                                        // group and id; its language cells are not set.
                                                        if (xcMessages.Messages[i].MessageTextList != null)
                                                        {
                                                            for (tot = 0; tot < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; tot++)
                                                            {
                                                                // Texts are looked up by LanguageId, not by list
                                                                // position, so a message may store its texts in any
                                                                // order. A language with no text gets an empty
                                                                // string.
                                                                xcMessageText = xcMessages.Messages[i].MessageTextList.Find(t => t.LanguageId == GigaTouchGlobal.CurrentPackage.Languages.Languages[tot].Id);
                                                                if (xcMessageText != null)
                                                                {
                                                                    drMessageText[dci + tot] = xcMessageText.Text;
                                                                }
                                                                else
                                                                {
                                                                    drMessageText[dci + tot] = "";
                                                                }
                                                            }
                                                        }

                                                        // A message row is added even when its language
                                                        // cells were left unset.
                                                        dtMessageList.Rows.Add(drMessageText);
                                                    }
                                                }
                                            }

                                            //export
                                            resultUltraGrid = new UltraGrid();
                                            // Added to the form so the grid takes the form's
                                            // binding context before DataBind.
                                            pFormForMessages.Controls.Add(resultUltraGrid);
                                            // The grid is bound to the table built above, and the
                                            // exporter reads the data from the grid, not from the
                                            // table.
                                            resultUltraGrid.DataSource = dtMessageList;
                                            resultUltraGrid.DataBind();
                                            resultUltraGrid.DisplayLayout.Bands[0].HeaderVisible = false;

                                            // The destination folder is created when it is
                                            // missing. If that fails, the export is skipped.
                                            if (!SystemUtil.FolderExists(SystemUtil.GetFilePath(destinationFileName)))
                                            {
                                                // GetFilePath takes the folder part of
                                                // destinationFileName, and only that folder is
                                                // created.
                                                ret = SystemUtil.CreateFolder(SystemUtil.GetFilePath(destinationFileName), false);
                                            }

                                            if (ret == RetCodes.Ok)
                                            {
                                                UltraGridExcelExporter excelExporter = new UltraGridExcelExporter();
                                                // Header cells are cancelled in
                                                // excelExporter_HeaderCellExporting, so the
                                                // DataTable column names never reach the sheet.
                                                excelExporter.HeaderCellExporting += new HeaderCellExportingEventHandler(excelExporter_HeaderCellExporting);

                                                // Export writes destinationFileName in
                                                // workbookFormat, the same format that chose the
                                                // extension earlier.
                                                excelExporter.Export(resultUltraGrid, destinationFileName, workbookFormat);
                                                // Once the export is done, the grid is taken off the
                                                // form and disposed.
                                                pFormForMessages.Controls.Remove(resultUltraGrid);
                                                resultUltraGrid.Dispose();
                                            }

                                            resultUltraGrid = null;
                                            dtMessageList = null;

                                            if (ret != RetCodes.Ok)
                                            {
                                                // A failure to create the destination folder ends
                                                // here as FailExportingMessages.
                                                exitCode = ApplicationResult.FailExportingMessages;
                                            }
                                        }
                                        catch (Exception exx)
                                        {
                                            GigaTouchGlobal.WriteException(exx);
                                            exitCode = ApplicationResult.Exception;
                                        }

                                        switch (ret)
                                        {
                                            case RetCodes.Ok:
                                            case RetCodes.OperationCancelled:
                                            case RetCodes.TestNotPassed:
                                                break;
                                            default:
                                                detailsList = new List<string>();
                                                detailsList.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
                                                detailsList.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + System.Environment.NewLine);
                                                break;
                                        }

                                        GigaTouchGlobal.EndWaiting();

                                        if (testResults != null && testResults.Count > 0)
                                        {
                                            ret = PopupManager.ShowResultsPopup(pFormForMessages, LocalizationManager.GetString("cmdName_MessageExport"), testResults);
                                        }
                                    }
                                    else
                                    {
                                        ret = RetCodes.BadArguments;
                                        // Fewer than five arguments: SOURCE, destination folder,
                                        // machine name or revision is missing.
                                        exitCode = ApplicationResult.BadParams;
                                    }
                                }

                                break;

                            #endregion ExportMMIMessages

                            #region Flowchart

                            case Command_Dash_Flowchart:
                            case CommandLineManager.Command_Slash_Flowchart:

                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;

                                        Console.WriteLine(System.Environment.NewLine);
                                        Console.WriteLine("Generates the flowchart of a specified menu for a specified project");
                                        Console.WriteLine("");
                                        Console.WriteLine("/Flowchart ProjectId MenuType [/mmitype\"MMITYPE\"] DESTINATION [/root\"ROOTPATH\"] [/cpu\"CPUPROJECTFILE\"] [/menu\"MENUFILE\"] [/mmipath\"MMIPath\"] [/languagepath\"LanguagePath\"] [/Compressed] [/NotCompressed] [/x] [/?]");
                                        Console.WriteLine("   ProjectId".PadRight(20) + "Id of the project to work on");
                                        Console.WriteLine("   MenuType".PadRight(20) + "Menu type for which the flowchart has to be created");
                                        Console.WriteLine("   [/mmitype\"MMITYPE\"]".PadRight(20) + "optional -  MMI where to look for messages translations (specify only if different from default MMI for project)");
                                        Console.WriteLine("   DESTINATION".PadRight(20) + "Fullname of the destination file");
                                        Console.WriteLine("   [/root\"ROOTPATH\"]".PadRight(20) + "optional - Base path of the project (specify only if different from default root path for project)");
                                        Console.WriteLine("   [/cpu\"CPUPROJECTFILE\"]".PadRight(20) + "optional - Fullname of CPU project file (specify only if different from default project file for project)");
                                        Console.WriteLine("   [/menu\"MENUFILE\"]".PadRight(20) + "optional - Fullname of menu file (specify only if different from default root menu file project)");
                                        Console.WriteLine("   [/mmipath\"MMIPath\"]".PadRight(20) + "optional - Fullname of MMI folder (touch projects only, specify only if different from default MMI path for project)");
                                        Console.WriteLine("   [/languagepath\"LanguagePath".PadRight(20) + "optional - Path to string files (non-touch projects only, specify only if different from default path for project)");
                                        Console.WriteLine("   [/Compressed]".PadRight(20) + "optional - If the projects supports it, force the use of Compressed strings");
                                        Console.WriteLine("   [/NotCompressed]".PadRight(20) + "optional - If the projects supports it, force the not-use of Compressed strings");
                                        Console.WriteLine("   [/x]".PadRight(20) + "optional - xlsx excel format");
                                        Console.WriteLine("   [/?]".PadRight(20) + "shows this help");
                                        Console.WriteLine("");
                                        Console.WriteLine("Available flowchart configurations:");
                                        // The help prints the flowchart configurations held in
                                        // Program.ProjectsConfig, so that configuration must
                                        // already be loaded.
                                        Console.WriteLine(Program.ProjectsConfig.GetProjectConfigurations());
                                        Console.WriteLine("");
                                        Console.WriteLine("Possible results:");
                                        Console.WriteLine("    " + ApplicationResult_Ok);
                                        Console.WriteLine("    " + ApplicationResult_Exception);
                                        Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        Console.WriteLine("    " + ApplicationResult_BadParams);
                                        Console.WriteLine("    " + ApplicationResult_FailInvalidProject);
                                        Console.WriteLine("    " + ApplicationResult_FailInvalidMenu);
                                        Console.WriteLine("    " + ApplicationResult_FailInvalidMMI);
                                        Console.WriteLine("    " + ApplicationResult_FailInvalidLanguage);
                                        Console.WriteLine("    " + ApplicationResult_FailFlowchartCreation);
                                        Console.WriteLine("    " + ApplicationResult_FailDestinationExists);
                                        break;
                                    }
                                }

                                if (!error)
                                {
                                    Console.WriteLine(System.Environment.NewLine);
                                    Console.WriteLine("FLOWCHART");
                                    Console.WriteLine("--------------------------------------");

                                    List<TestResult> testResults = new List<TestResult>();

                                    // Indexes into Program.ProjectsConfig, filled by CheckProject,
                                    // CheckMenuType and CheckMMIType. They are -1 until those
                                    // calls set them.
                                    int idxProject = -1;
                                    int idxMenu = -1;
                                    int idxMMI = -1;
                                    // Built below from the MMI settings or from string files, then
                                    // passed to both PrepareMenu and PrepareMenuFlowchart. It
                                    // stays null when no language source is read.
                                    List<ProjectLanguageInfo> stringFiles = null;

                                    // Starting values only. Each is an out argument of a Check
                                    // call below, which must assign it, so they matter only when
                                    // that call is never reached.
                                    string projectId = "CantoTouch";
                                    MenuType menuType = MenuType.mtTech;
                                    string mmiType = "Classico";
                                    string destinationFile = "";
                                    string rootPath = @"c:\_DA\NewAstro\";
                                    string cpuProjectFile = @"c:\_DA\NewAstro\_Cpu\NewSpazio\InstantCPU.prj";
                                    string menuFile = @"c:\_DA\NewAstro\_Cpu\NewSpazio\MenuTecTouch.c";
                                    string mmiPath = @"c:\_DA\NewAstro\Usb 4 Ts";
                                    // Stays Excel 97-2003 unless the last argument asks for xlsx.
                                    WorkbookFormat workbookFormat = WorkbookFormat.Excel97To2003;
                                    // Holds the index of the first optional argument after
                                    // DESTINATION, and is later reused as the file counter when
                                    // languages come from str_*.c files.
                                    int i = 0;
                                    // Receives the languages read from the MMI settings folder.
                                    XmlCommon_Languages xcmp = null;
                                    DirectoryInfo di = null;
                                    FileInfo[] fi = null;
                                    String path = "";
                                    // Filled by PrepareMenu and passed on to PrepareMenuFlowchart.
                                    List<string> logFile = null;
                                    string pathL = "";
                                    // The parsed menu produced by PrepareMenu, which the flowchart
                                    // step reads.
                                    ProjectMenuInfo projectMenuInfo = null;
                                    // Passed by ref to PrepareMenu, so it starts null and
                                    // PrepareMenu may set it.
                                    ConfigurationFile.HelpDictionaryXml helpDictionary = null;
                                    DefinedDefines definedDefines = null;

                                    // ProjectId, MenuType and one more argument (the /mmitype
                                    // option or DESTINATION) are required.
                                    if (args.Length > 3)
                                    {
                                        try
                                        {
                                            exitCode = ApplicationResult.Ok;

                                            projectId = args[1];

                                            // Validates args[1] and takes the project index, root
                                            // path and CPU project file from the configuration.
                                            exitCode = ProjectsSupport.CheckProject(args[1], out projectId, out idxProject, out rootPath, out cpuProjectFile);
                                            if (exitCode == ApplicationResult.Ok)
                                            {
                                                // Runs only for a valid project.
                                                exitCode = ProjectsSupport.CheckMenuType(args[2], projectId, out menuType, out menuFile, out idxMenu);
                                            }

                                            if (exitCode == ApplicationResult.Ok)
                                            {
                                                // Three layouts are accepted, and each fixes where
                                                // DESTINATION is and where the options start (i).
                                                // "/mmitype"X" DEST" puts DEST in args[4] with
                                                // options from 5. "/mmitype X DEST" puts DEST in
                                                // args[5] with options from 6. With no /mmitype,
                                                // DEST is args[3] and options start at 4.
                                                if (args[3].ToUpper().StartsWith(CommandLineManager.Parameter_Dash_Flowchart_MMIType) ||
                                                        args[3].ToUpper().StartsWith(CommandLineManager.Parameter_Slash_Flowchart_MMIType))
                                                {
                                                    // An argument longer than the option means the MMI
                                                    // type is glued to it. An argument of exactly the
                                                    // option's length means the type follows in args[4].
                                                    if (args[3].Length > CommandLineManager.Parameter_Slash_Flowchart_MMIType.Length)
                                                    {
                                                        // Cuts by the dash length, which equals the slash
                                                        // length, and strips quotes, so /mmitype"X" yields
                                                        // X.
                                                        args[3] = args[3].Substring(CommandLineManager.Parameter_Dash_Flowchart_MMIType.Length).Replace("\"", "");
                                                        exitCode = ProjectsSupport.CheckMMIType(args[3], projectId, out mmiType, out mmiPath, out idxMMI);
                                                        if (exitCode == ApplicationResult.Ok)
                                                        {
                                                            // Only four arguments are guaranteed, so if args[4]
                                                            // is missing the index throws and the catch below
                                                            // gives Exception.
                                                            destinationFile = args[4];
                                                            i = 5;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // The separate form reads the type from args[4] and
                                                        // DESTINATION from args[5]. A missing argument
                                                        // throws and ends as Exception.
                                                        exitCode = ProjectsSupport.CheckMMIType(args[4], projectId, out mmiType, out mmiPath, out idxMMI);
                                                        if (exitCode == ApplicationResult.Ok)
                                                        {
                                                            destinationFile = args[5];
                                                            i = 6;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // An empty MMI type asks for the project's default
                                                    // MMI. DESTINATION is taken even if this check
                                                    // fails.
                                                    exitCode = ProjectsSupport.CheckMMIType("", projectId, out mmiType, out mmiPath, out idxMMI);
                                                    destinationFile = args[3];
                                                    i = 4;
                                                }

                                                //if passed as parameter, export as xlsx
                                                if (args[args.Length - 1].ToUpper() == CommandLineManager.Parameter_Dash_Flowchart_XlsxFormat ||
                                                        args[args.Length - 1].ToUpper() == CommandLineManager.Parameter_Slash_Flowchart_XlsxFormat)
                                                {
                                                    // /x counts only as the very last argument.
                                                    workbookFormat = WorkbookFormat.Excel2007;
                                                }
                                            }

                                            if (exitCode == ApplicationResult.Ok)
                                            {
                                                // Each option other than /Compressed and /NotCompressed
                                                // takes its value from the next argument. The x++
                                                // inside such a branch consumes that
                                                // value, so the loop never tests a value as an
                                                // option.
                                                for (int x = i; x < args.Length; x++)
                                                {
                                                    // An argument that matches no prefix, including a
                                                    // trailing /x, is skipped by this chain. Only the
                                                    // value after a recognised option is consumed.
                                                    if (args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Dash_Flowchart_RootPath) ||
                                                        args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Slash_Flowchart_RootPath))
                                                    {
                                                        // An option given as the last argument has no value,
                                                        // so args[x] throws here and the run ends as
                                                        // Exception.
                                                        x++;
                                                        // Prints the given root next to the configured one
                                                        // before they are compared.
                                                        Console.WriteLine(args[x] + " != " + rootPath + "?");
                                                        // Compared case-insensitively and without a trailing
                                                        // backslash, so "C:\P" and "c:\p\" count as the same
                                                        // root and change nothing.
                                                        if (args[x].ToUpperInvariant().TrimEnd('\\') != rootPath.ToUpperInvariant().TrimEnd('\\'))
                                                        {
                                                            //adapt the relative files path to the new Root Path (paths relative to Root of the project)
                                                            cpuProjectFile = SystemUtil.GetRelativePath(cpuProjectFile, rootPath.TrimEnd('\\'));
                                                            menuFile = SystemUtil.GetRelativePath(menuFile, rootPath);
                                                            mmiPath = SystemUtil.GetRelativePath(mmiPath, rootPath.TrimEnd('\\'));

                                                            // For example, with old root C:\A and new root D:\B,
                                                            // a CPU project file under C:\A\_Cpu ends up under
                                                            // D:\B\_Cpu, as far as GetRelativePath returns the
                                                            // part below the old root.
                                                            rootPath = args[x].Replace("\"", "");
                                                            // Quotes are stripped from each rebuilt path, as
                                                            // they are from the new root.
                                                            cpuProjectFile = (rootPath.TrimEnd('\\') + "\\" + cpuProjectFile).Replace("\"", "");
                                                            menuFile = (rootPath.TrimEnd('\\') + "\\" + menuFile).Replace("\"", "");
                                                            mmiPath = (rootPath.TrimEnd('\\') + "\\" + mmiPath).Replace("\"", "");

                                                            // These writes change Program.ProjectsConfig itself,
                                                            // which PrepareMenu reads below, and they last for
                                                            // the rest of the process. The rebased mmiPath goes
                                                            // to MessageFilesPath only for projects that are not
                                                            // mixed-menu touch projects.
                                                            Program.ProjectsConfig.Projects.Projects.Projects[idxProject].ProjectRootPath = rootPath;
                                                            Program.ProjectsConfig.Projects.Projects.Projects[idxProject].CpuProjectFullName = cpuProjectFile;
                                                            Program.ProjectsConfig.Projects.Projects.Projects[idxProject].Menus[idxMenu].FullFileName = menuFile;
                                                            if (!ProjectsSupport.IsMixedMenuTouchProject(Program.ProjectsConfig.Projects.Projects.Projects[idxProject].Name, Program.ProjectsConfig.Projects.Projects.Projects[idxProject].Menus[idxMenu].Type))
                                                            {
                                                                Program.ProjectsConfig.Projects.Projects.Projects[idxProject].MessageFilesPath = mmiPath;
                                                            }

                                                            // These lines print only when the root changed. An
                                                            // equal root prints only the comparison line above.
                                                            Console.WriteLine("/Root parameter -");
                                                            Console.WriteLine("New root path=" + rootPath);
                                                            Console.WriteLine("New cpu project file=" + cpuProjectFile);
                                                            Console.WriteLine("New menu file=" + menuFile);
                                                            Console.WriteLine("New MMI od Language path=" + mmiPath);
                                                        }
                                                    }
                                                    else
                                                        if (args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Dash_Flowchart_CpuProjectFullname) ||
                                                            args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Slash_Flowchart_CpuProjectFullname))
                                                        {
                                                            x++;
                                                            // The local cpuProjectFile is updated as well, but
                                                            // PrepareMenu reads the value written to the project
                                                            // entry.
                                                            cpuProjectFile = args[x];
                                                            // A value starting with "\" is placed below the root
                                                            // in effect when /cpu is read, so /root must come
                                                            // first for a new root to apply. Any other value is
                                                            // used as given.
                                                            if (cpuProjectFile.StartsWith("\\"))
                                                            {
                                                                // For example, "\_x\p.prj" with root "C:\R\" is
                                                                // stored as "C:\R\_x\p.prj".
                                                                Program.ProjectsConfig.Projects.Projects.Projects[idxProject].CpuProjectFullName = rootPath.TrimEnd('\\') + "\\" + cpuProjectFile.TrimStart('\\');
                                                            }
                                                            else
                                                            {
                                                                Program.ProjectsConfig.Projects.Projects.Projects[idxProject].CpuProjectFullName = cpuProjectFile.TrimStart('\\');
                                                            }
                                                        }
                                                        else
                                                            if (args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Dash_Flowchart_MenuFullname) ||
                                                                args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Slash_Flowchart_MenuFullname))
                                                            {
                                                                x++;
                                                                menuFile = args[x];
                                                                // Stored as given, with no root handling for the
                                                                // menu file.
                                                                Program.ProjectsConfig.Projects.Projects.Projects[idxProject].Menus[idxMenu].FullFileName = menuFile;
                                                            }
                                                            else
                                                                if (args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Dash_Flowchart_MMIPath) ||
                                                                    args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Slash_Flowchart_MMIPath))
                                                                {
                                                                    x++;
                                                                    // /mmipath and /languagepath both write the local
                                                                    // mmiPath. Whichever comes last decides the folder
                                                                    // used for languages below.
                                                                    mmiPath = args[x].Replace("\"", "");
                                                                    Program.ProjectsConfig.Projects.Projects.Projects[idxProject].MMIs[idxMMI].BasePath = mmiPath;
                                                                }
                                                                else
                                                                    if (args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Dash_Flowchart_LanguagePath) ||
                                                                        args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Slash_Flowchart_LanguagePath))
                                                                    {
                                                                        x++;
                                                                        mmiPath = args[x].Replace("\"", "");
                                                                        // MessageFilesPath is what the path choice below
                                                                        // reads for non-touch and mixed-menu touch projects.
                                                                        Program.ProjectsConfig.Projects.Projects.Projects[idxProject].MessageFilesPath = mmiPath;
                                                                    }
                                                                    else
                                                                        if (args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Dash_Flowchart_Compressed) ||
                                                                            args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Slash_Flowchart_Compressed))
                                                                        {
                                                                            // /Compressed and /NotCompressed are the only
                                                                            // options that consume no following argument.
                                                                            Program.ProjectsConfig.Projects.Projects.Projects[idxProject].UsesCompressedStrings = true;
                                                                        }
                                                                        else
                                                                            if (args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Dash_Flowchart_NotCompressed) ||
                                                                                args[x].ToUpper().StartsWith(CommandLineManager.Parameter_Slash_Flowchart_NotCompressed))
                                                                            {
                                                                                Program.ProjectsConfig.Projects.Projects.Projects[idxProject].UsesCompressedStrings = false;
                                                                            }
                                                }
                                            }

                                            // A value whose second and third characters are ":\",
                                            // a drive-letter path such as "C:\x", is used directly
                                            // as the language folder.
                                            if (mmiPath != "" && mmiPath.Substring(1, 2) == ":\\")
                                            {
                                                path = mmiPath;
                                            }
                                            else
                                            {
                                                // Pure touch projects take their messages from the
                                                // MMI base path. Mixed-menu touch projects and
                                                // non-touch projects take them from
                                                // MessageFilesPath.
                                                path = ProjectsSupport.IsTouchProject(Program.ProjectsConfig.Projects.Projects.Projects[idxProject].Name) &&
                                                    !ProjectsSupport.IsMixedMenuTouchProject(Program.ProjectsConfig.Projects.Projects.Projects[idxProject].Name, Program.ProjectsConfig.Projects.Projects.Projects[idxProject].Menus[idxMenu].Type) ?
                                                    Program.ProjectsConfig.Projects.Projects.Projects[idxProject].MMIs[idxMMI].BasePath :
                                                    Program.ProjectsConfig.Projects.Projects.Projects[idxProject].MessageFilesPath;
                                                // A path that does not exist as given is retried
                                                // below the project root. For example, "Usb" with
                                                // root "C:\P\" becomes "C:\P\Usb".
                                                if (!SystemUtil.FolderExists(path))
                                                {
                                                    path = Program.ProjectsConfig.Projects.Projects.Projects[idxProject].ProjectRootPath.TrimEnd('\\') + "\\" + path;
                                                }

                                                if (!SystemUtil.FolderExists(path))
                                                {
                                                    ret = RetCodes.FolderDoesNotExist;
                                                }
                                            }

                                            //recupero la lista delle lingue supportate
                                            if (exitCode == ApplicationResult.Ok && idxProject != -1)
                                            {
                                                // Languages come from the MMI settings when an MMI
                                                // is known and the menu is not mixed. Otherwise they
                                                // come from the string files in path.
                                                if (idxMMI != -1 && !ProjectsSupport.IsMixedMenuTouchProject(Program.ProjectsConfig.Projects.Projects.Projects[idxProject].Name, Program.ProjectsConfig.Projects.Projects.Projects[idxProject].Menus[idxMenu].Type))
                                                {
                                                    // The settings path is built from the project root,
                                                    // the MMI base path and PathManager.Settings.
                                                    ret = GigaTouch.Package.Package.ForceRead_Languages(Program.ProjectsConfig.Projects.Projects.Projects[idxProject].ProjectRootPath.TrimEnd('\\') + "\\" + Program.ProjectsConfig.Projects.Projects.Projects[idxProject].MMIs[idxMMI].BasePath.TrimEnd('\\') + "\\" + PathManager.Settings, out xcmp);

                                                    if (ret == RetCodes.Ok && xcmp != null)
                                                    {
                                                        stringFiles = new List<ProjectLanguageInfo>();
                                                        for (int j = 0; j < xcmp.Languages.Count; j++)
                                                        {
                                                            // LanguageNames is paired with the MMI languages by
                                                            // position. Where the list is shorter, the numeric
                                                            // id serves as the name.
                                                            if (Program.ProjectsConfig.Projects.Projects.Projects[idxProject].LanguageNames != null && Program.ProjectsConfig.Projects.Projects.Projects[idxProject].LanguageNames.Count > j)
                                                            {
                                                                stringFiles.Add(new ProjectLanguageInfo(xcmp.Languages[j].Id, xcmp.Languages[j].Description, Program.ProjectsConfig.Projects.Projects.Projects[idxProject].LanguageNames[j], false, false));
                                                            }
                                                            else
                                                            {
                                                                stringFiles.Add(new ProjectLanguageInfo(xcmp.Languages[j].Id, xcmp.Languages[j].Description, xcmp.Languages[j].Id.ToString(), false, false));
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Reads the folder chosen above for string files.
                                                    di = new DirectoryInfo(path);
                                                    if (di.Exists)
                                                    {
                                                        stringFiles = new List<ProjectLanguageInfo>();
                                                        // Language files follow the pattern str_<code>.c.
                                                        fi = di.GetFiles("str_*.c");
                                                        if (fi != null && fi.Length > 0)
                                                        {
                                                            stringFiles = new List<ProjectLanguageInfo>();
                                                            for (i = 0; i < fi.Length; i++)
                                                            {
                                                                // The code is the part between "str_" and ".c", so
                                                                // "str_ita.c" gives "ita".
                                                                pathL = fi[i].Name.Substring("str_".Length, fi[i].Name.Length - "str_".Length - ".c".Length);
                                                                if (Program.ProjectsConfig.Projects.Projects.Projects[idxProject].LanguageNames != null && Program.ProjectsConfig.Projects.Projects.Projects[idxProject].LanguageNames.Count > i)
                                                                {
                                                                    // Ids run 1, 2, 3 in the order GetFiles returns the
                                                                    // files, and LanguageNames is paired by that same
                                                                    // position. Files beyond the list use their file
                                                                    // name as the name.
                                                                    stringFiles.Add(new ProjectLanguageInfo(stringFiles.Count + 1, pathL, Program.ProjectsConfig.Projects.Projects.Projects[idxProject].LanguageNames[i], false, false));
                                                                }
                                                                else
                                                                {
                                                                    stringFiles.Add(new ProjectLanguageInfo(stringFiles.Count + 1, pathL, fi[i].Name, false, false));
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // With no str_*.c files, a single striMenu.c is
                                                            // looked for. Each match gets one entry whose last
                                                            // constructor argument is true, unlike the
                                                            // per-language entries.
                                                            fi = di.GetFiles("striMenu.c");
                                                            // When striMenu.c is absent, GetFiles returns an
                                                            // empty array, so stringFiles ends as an empty list
                                                            // rather than null.
                                                            if (fi != null)
                                                            {
                                                                stringFiles = new List<ProjectLanguageInfo>();
                                                                for (i = 0; i < fi.Length; i++)
                                                                {
                                                                    pathL = "All available languages";
                                                                    stringFiles.Add(new ProjectLanguageInfo(stringFiles.Count + 1, pathL, fi[i].Name, false, true));
                                                                }
                                                            }
                                                        }
                                                    }

                                                }
                                            }

                                            if (exitCode == ApplicationResult.Ok)
                                            {
                                                projectMenuInfo = null;
                                                helpDictionary = null;
                                                definedDefines = null;
                                                // The project entry is logged after every option
                                                // above has been applied to it.
                                                GigaTouchGlobal.WriteLog(Program.ProjectsConfig.Projects.Projects.Projects[idxProject].ToString());
                                                // PrepareMenu gets the shared compiler defines and
                                                // ignore list, together with the project and menu
                                                // entries as any options above left them.
                                                ret = ProjectsSupport.PrepareMenu(Program.ProjectsConfig.Projects.CompilerDefines, Program.ProjectsConfig.Projects.IncludeFilesToIgnore, Program.ProjectsConfig.Projects.Projects.Projects[idxProject], Program.ProjectsConfig.Projects.Projects.Projects[idxProject].Menus[idxMenu], path, stringFiles, out testResults, out projectMenuInfo, out definedDefines, out logFile, ref helpDictionary);
                                                // The raw RetCodes value is logged before it is
                                                // mapped to an exit code.
                                                GigaTouchGlobal.WriteLog("Menu preparation " + ret.ToString());
                                                // A parse failure is recorded as FailMenuParsing,
                                                // and ret is reset so the flowchart step still runs
                                                // with whatever PrepareMenu returned. A later
                                                // flowchart failure replaces that exit code with
                                                // FailFlowchartCreation.
                                                if (ret != RetCodes.Ok)
                                                {
                                                    exitCode = ApplicationResult.FailMenuParsing;
                                                    ret = RetCodes.Ok;
                                                }

                                                if (ret == RetCodes.Ok)
                                                {
                                                    // A leading "\" places DESTINATION below the root in
                                                    // effect. For example, "\out\m" with root "C:\P\"
                                                    // becomes "C:\P\out\m".
                                                    if (destinationFile.StartsWith("\\"))
                                                    {
                                                        destinationFile = rootPath.TrimEnd('\\') + "\\" + destinationFile.TrimStart('\\');
                                                    }

                                                    // The extension is appended when it is missing, so
                                                    // "m" becomes "m.xls", or "m.xlsx" in xlsx mode.
                                                    if (workbookFormat == WorkbookFormat.Excel97To2003)
                                                    {
                                                        // EndsWith is case-sensitive, so "M.XLS" gets ".xls"
                                                        // appended, and in xlsx mode "m.xls" becomes
                                                        // "m.xls.xlsx".
                                                        if (!destinationFile.EndsWith(".xls"))
                                                        {
                                                            destinationFile += ".xls";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (!destinationFile.EndsWith(".xlsx"))
                                                        {
                                                            destinationFile += ".xlsx";
                                                        }
                                                    }

                                                    // The log shows the final destination after root
                                                    // placement and the extension have been applied.
                                                    GigaTouchGlobal.WriteLog("Flowchart preparation @ " + destinationFile);
                                                    // The third argument says whether the project is a
                                                    // touch project; the fourth says whether its menu
                                                    // setup directives use six fields.
                                                    ret = ProjectsSupport.PrepareMenuFlowchart(projectMenuInfo, destinationFile,
                                                        ProjectsSupport.IsTouchProject(projectId),
                                                        Program.ProjectsConfig.Projects.Projects.Projects[idxProject].MenuSetupDirectiveFormat == MenuSetupDirectiveFormat.SixFields,
                                                        stringFiles,
                                                        logFile, workbookFormat, ref testResults);
                                                    // The raw result of the flowchart step is logged
                                                    // before it is mapped.
                                                    GigaTouchGlobal.WriteLog("Flowchart preparation " + ret.ToString());
                                                }
                                                // ret is reset after the mapping so the check below
                                                // does not map the same failure a second time.
                                                if (ret != RetCodes.Ok)
                                                {
                                                    exitCode = ApplicationResult.FailFlowchartCreation;
                                                    ret = RetCodes.Ok;
                                                }
                                            }

                                            if (ret != RetCodes.Ok)
                                            {
                                                exitCode = ApplicationResult.FailFlowchartCreation;
                                            }
                                        }
                                        catch (Exception exx)
                                        {
                                            // An exception inside the flowchart steps ends as
                                            // Exception.
                                            GigaTouchGlobal.WriteException(exx);
                                            exitCode = ApplicationResult.Exception;
                                        }

                                        GigaTouchGlobal.EndWaiting();
                                    }
                                    else
                                    {
                                        ret = RetCodes.BadArguments;
                                        // Fewer than four arguments means ProjectId, MenuType or
                                        // DESTINATION is missing.
                                        exitCode = ApplicationResult.BadParams;
                                    }
                                }

                                break;

                            #endregion Flowchart

                            #region DesignSizes

                            case CommandLineManager.Command_Dash_DesignSizes:
                            case CommandLineManager.Command_Slash_DesignSizes:

                                for (int i = 0; i < args.Length; i++)
                                {
                                    if (args[i].ToUpper() == CommandLineManager.Parameter_Dash_Universal_Help ||
                                        args[i].ToUpper() == CommandLineManager.Parameter_Slash_Universal_Help)
                                    {
                                        error = true;

                                        System.Console.WriteLine(System.Environment.NewLine);
                                        System.Console.WriteLine("Updates the DesignWidth and DesignHeight attributes for picture definitions in the specified Globals.xml file");
                                        System.Console.WriteLine("");
                                        System.Console.WriteLine("/DesignSizes /globals\"FULLPATH\" [/picPath\"PATH\"]* [/picPath\"PATH\"] [/picPath\"PATH\"]");
                                        System.Console.WriteLine("   /globals".PadRight(20) + "Full path of the globals.xml to work on");
                                        System.Console.WriteLine("   /defaultPicPath".PadRight(20) + "Defualt path to picture files to be checked");
                                        System.Console.WriteLine("   [/backup]".PadRight(20) + "optional - creates a backup of the specified globals.xml file");
                                        System.Console.WriteLine("   [/?]".PadRight(20) + "shows this help");
                                        System.Console.WriteLine("");
                                        System.Console.WriteLine("Possible results:");
                                        System.Console.WriteLine("    " + ApplicationResult_Ok);
                                        System.Console.WriteLine("    " + ApplicationResult_Exception);
                                        System.Console.WriteLine("    " + ApplicationResult_InitializationProblems);
                                        System.Console.WriteLine("    " + ApplicationResult_BadParams);
                                        System.Console.WriteLine("    " + Applicationresult_GlobalsNotFound);
                                        System.Console.WriteLine("    " + Applicationresult_PicturePathNotFound);
                                        System.Console.WriteLine("    " + Applicationresult_PictureNotFound);
                                        break;
                                    }
                                }

                                if (!error)
                                {
                                    System.Console.WriteLine(System.Environment.NewLine);
                                    System.Console.WriteLine("UPDATE DESIGN SIZES");
                                    System.Console.WriteLine("--------------------------------------");

                                    string globalsFile = "";
                                    // A backup is made only when args[3] carries the option and
                                    // the picture folder exists.
                                    bool backup = false;
                                    bool picturesNotFound = false;

                                    string mmiPath = "";
                                    string basePath = "";
                                    string picFile = "";
                                    string picNotFound = "";
                                    XmlGlobal xmlGlobal = null;
                                    Image image = null;
                                    // uint, and only increased for pictures whose file was found.
                                    uint picCount = 0;

                                    // args[1] must carry /globals"FULLPATH". /defaultPicPath"PATH"
                                    // in args[2] and /backup in args[3] are read only in those
                                    // positions.
                                    if (args.Length > 1)
                                    {
                                        //check that the first parameter is the globals full path
                                        if (args[1].ToUpper().StartsWith(CommandLineManager.Parameter_Dash_DesignSizes_Globals) ||
                                            args[1].ToUpper().StartsWith(CommandLineManager.Parameter_Slash_DesignSizes_Globals))
                                        {
                                            // Quotes are trimmed from both ends. Cutting by the
                                            // dash length suits the slash form too, since both
                                            // spellings are eight characters long.
                                            globalsFile = args[1].Substring(CommandLineManager.Parameter_Dash_DesignSizes_Globals.Length).TrimStart('"').TrimEnd('"');
                                        }
                                        // A missing globals file sets GlobalsNotFound, but the
                                        // remaining arguments are still read.
                                        if (!SystemUtil.FileExists(globalsFile))
                                        {
                                            exitCode = ApplicationResult.GlobalsNotFound;
                                        }

                                        //check that the second parameter is the default pictures path
                                        if (args.Length > 2)
                                        {
                                            if (args[2].ToUpper().StartsWith(CommandLineManager.Parameter_Dash_DesignSizes_DefaultPicPath) ||
                                                args[2].ToUpper().StartsWith(CommandLineManager.Parameter_Slash_DesignSizes_DefaultPicPath))
                                            {
                                                // Same cut as for /globals; both spellings of this
                                                // prefix have equal length.
                                                mmiPath = args[2].Substring(CommandLineManager.Parameter_Dash_DesignSizes_DefaultPicPath.Length).TrimStart('"').TrimEnd('"');
                                            }
                                            // The picture folder must exist before a backup is
                                            // even considered.
                                            if (!SystemUtil.PathExists(mmiPath))
                                            {
                                                exitCode = ApplicationResult.PicturePathNotFound;
                                            }
                                            else
                                            {
                                                //check if a backup must be executed
                                                if (args.Length > 3)
                                                {
                                                    // Any other text in args[3] leaves the backup off.
                                                    if (args[3].ToUpper().StartsWith(CommandLineManager.Parameter_Dash_DesignSizes_Backup) ||
                                                        args[3].ToUpper().StartsWith(CommandLineManager.Parameter_Slash_DesignSizes_Backup))
                                                    {
                                                        backup = true;
                                                    }
                                                    else
                                                    {
                                                        backup = false;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (backup)
                                    {
                                        // The copy is taken before the file is opened or saved, so
                                        // it holds the content as it was before this command. A
                                        // failed copy gives BackupFailed and stops the update.
                                        ret = SystemUtil.CopyFile(globalsFile);
                                        if (ret != RetCodes.Ok)
                                        {
                                            exitCode = ApplicationResult.BackupFailed;
                                        }
                                    }

                                    if (exitCode == ApplicationResult.Ok)
                                    {
                                        // basePath is used only for pictures whose path starts
                                        // with "/" but not with PathManager.SD_Linux.
                                        basePath = SystemUtil.GetParentFolderPath(globalsFile, 3);
                                        //searching for globals to load
                                        xmlGlobal = new XmlGlobal();

                                        // Both Open and Load must return Ok. Otherwise the result
                                        // is FailedToOpenGlobals.
                                        ret = xmlGlobal.Open(SystemUtil.GetFilePath(globalsFile), SystemUtil.GetFileName_Ext(globalsFile), out detailsList);
                                        if (ret == RetCodes.Ok)
                                        {
                                            // Load is given only the folder. It runs only after
                                            // Open succeeded.
                                            ret = xmlGlobal.Load(SystemUtil.GetFilePath(globalsFile));
                                        }

                                        if (ret == RetCodes.Ok)
                                        {
                                            // Design sizes are written only when the file's
                                            // MMIStructureVersion supports container and design
                                            // sizes. Older files end as IncompatibleGlobalsVersion
                                            // and are left untouched.
                                            if (!VersionManager.MMIVersionManagesContainerAndDesignSizes(xmlGlobal.GetGlobals_Version("MMIStructureVersion")))
                                            {
                                                exitCode = ApplicationResult.IncompatibleGlobalsVersion;
                                            }
                                        }
                                        else
                                        {
                                            exitCode = ApplicationResult.FailedToOpenGlobals;
                                        }
                                    }

                                    // Reached only when the file loaded and its version allows
                                    // design sizes.
                                    if (exitCode == ApplicationResult.Ok && xmlGlobal != null)
                                    {
                                        // Reset so the numbering shown in the waiting window
                                        // starts at 1.
                                        picCount = 0;

                                        // A globals file without a Body, Pictures or a picture
                                        // list ends as FailedToOpenGlobals, and nothing is saved.
                                        if (xmlGlobal.Body != null)
                                        {
                                            if (xmlGlobal.Body.Pictures != null)
                                            {
                                                if (xmlGlobal.Body.Pictures.Pictures != null)
                                                {
                                                    for (int i = 0; i < xmlGlobal.Body.Pictures.Pictures.Count; i++)
                                                    {
                                                        // picCount counts only the pictures found, so after
                                                        // a missing picture the shown number repeats.
                                                        GigaTouchGlobal.BeginWaiting("Analyzing picture #" + (picCount + 1));

                                                        // RelativeFileName comes in four forms. "\x" goes
                                                        // below mmiPath. "/..." under SD_Linux keeps only
                                                        // the file name, below mmiPath, while any other
                                                        // "/..." is converted to Windows form below
                                                        // basePath. Any other name containing "\" is used as
                                                        // it is. A bare name goes below mmiPath, so "a.png"
                                                        // with mmiPath "C:\pics\" gives "C:\pics\a.png".
                                                        if (xmlGlobal.Body.Pictures.Pictures[i].RelativeFileName.StartsWith("\\"))
                                                        {
                                                            picFile = mmiPath.TrimEnd('\\') + "\\" + xmlGlobal.Body.Pictures.Pictures[i].RelativeFileName;
                                                        }
                                                        else if (xmlGlobal.Body.Pictures.Pictures[i].RelativeFileName.StartsWith("/"))
                                                        {
                                                            if (xmlGlobal.Body.Pictures.Pictures[i].RelativeFileName.StartsWith(PathManager.SD_Linux))
                                                            {
                                                                picFile = mmiPath.TrimEnd('\\') + "\\" + SystemUtil.GetFileName_Ext(xmlGlobal.Body.Pictures.Pictures[i].RelativeFileName);
                                                            }
                                                            else
                                                            {
                                                                picFile = basePath + "\\" + PathManager.LinuxToWindowsPath(xmlGlobal.Body.Pictures.Pictures[i].RelativeFileName);
                                                            }
                                                        }
                                                        else if (xmlGlobal.Body.Pictures.Pictures[i].RelativeFileName.Contains("\\"))
                                                        {
                                                            picFile = xmlGlobal.Body.Pictures.Pictures[i].RelativeFileName;
                                                        }
                                                        else
                                                        {
                                                            picFile = mmiPath.TrimEnd('\\') + "\\" + xmlGlobal.Body.Pictures.Pictures[i].RelativeFileName;
                                                        }

                                                        if (SystemUtil.FileExists(picFile))
                                                        {
                                                            // Image.FromFile keeps the file open until the image
                                                            // is disposed. Disposing it right after the sizes
                                                            // are read means no file stays locked while the loop
                                                            // goes on.
                                                            image = Image.FromFile(picFile.Replace('\\', Path.DirectorySeparatorChar));
                                                            // The pixel width and height of the file become
                                                            // DesignWidth and DesignHeight, and Edited marks the
                                                            // entry as changed.
                                                            xmlGlobal.Body.Pictures.Pictures[i].DesignWidth = image.Width;
                                                            xmlGlobal.Body.Pictures.Pictures[i].DesignHeight = image.Height;
                                                            xmlGlobal.Body.Pictures.Pictures[i].Edited = true;
                                                            image.Dispose();
                                                            image = null;
                                                            picCount++;
                                                        }
                                                        else
                                                        {
                                                            // A missing picture does not stop the loop. All
                                                            // missing paths are gathered, separated by spaces.
                                                            picturesNotFound = true;
                                                            picNotFound += picFile + " ";
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    exitCode = ApplicationResult.FailedToOpenGlobals;
                                                }
                                            }
                                            else
                                            {
                                                exitCode = ApplicationResult.FailedToOpenGlobals;
                                            }
                                        }
                                        else
                                        {
                                            exitCode = ApplicationResult.FailedToOpenGlobals;
                                        }

                                        GigaTouchGlobal.EndWaiting();
                                        // A single missing picture sets PictureNotFound, which
                                        // blocks the save below. The globals file is written only
                                        // when every picture was found.
                                        if (picturesNotFound)
                                        {
                                            exitCode = ApplicationResult.PictureNotFound;
                                        }

                                        // The save needs all three conditions: an Ok exit code, an
                                        // Ok ret from the last library call, and a loaded
                                        // xmlGlobal.
                                        if (exitCode == ApplicationResult.Ok && ret == RetCodes.Ok && xmlGlobal != null)
                                        {
                                            // Overwrites the globals file in its own folder.
                                            xmlGlobal.Save(SystemUtil.GetFilePath(globalsFile), SaveMode.Overwrite, true);
                                            // Closed right after the save.
                                            xmlGlobal.Close();
                                        }

                                        if (picturesNotFound)
                                        {
                                            // The missing paths are handed back to the caller
                                            // through details.
                                            details += picNotFound;
                                        }
                                    }
                                }

                                break;
                            #endregion DesignSizes

                            // The first argument matched no command.
                            default:
                                ret = RetCodes.BadArguments;
                                exitCode = ApplicationResult.BadParams;
                                break;
                        }
                    }
                    else
                    {
                        Console.WriteLine("You are not allowed to use GigaTouch from the command line");
                    }
                }
                else
                {
                    // Null or empty args.
                    ret = RetCodes.BadArguments;
                    exitCode = ApplicationResult.BadParams;
                }
            }
            catch (Exception exx)
            {
                // Covers the argument preparation and any exception a command does not catch
                // itself.
                ret = GigaTouchGlobal.WriteException(exx);
                exitCode = ApplicationResult.Exception;
            }

            // ret is never returned. Only exitCode leaves the method.
            return exitCode;
        }

        /// <summary>
        /// Folds ".." segments out of a backslash path before any command sees it. For example,
        /// "C:\a\b\..\c" becomes "C:\a\c" and "C:\a\b\..\..\c" becomes "C:\c". Only
        /// backslash-separated ".." is handled; "." and "/" are left as they are, and text without
        /// "..\" is returned unchanged.
        /// </summary>
        private static string ExplicitPaths(string pPath)
        {
            string path = pPath;
            string[] tanti_pathNames = null;
            bool[] tanti_toKeep = null;
            bool endsWithExtraBackSlash = false;

            // The trigger is "..\", so a path ending in ".." with no backslash after it, such as
            // "C:\a\..", is left as it is.
            if (pPath.Contains("..\\"))
            {
                endsWithExtraBackSlash = pPath.EndsWith("\\");

                // Splits on backslash only. "C:\a\..\b" gives the four segments C:, a, .. and b.
                tanti_pathNames = pPath.Split('\\');
                if (tanti_pathNames != null)
                {
                    // One flag per segment. A segment is dropped by clearing its flag, so the
                    // indexes stay aligned with tanti_pathNames.
                    tanti_toKeep = new bool[tanti_pathNames.Length];

                    for (int tanti_i = 0; tanti_i < tanti_pathNames.Length; tanti_i++)
                    {
                        tanti_toKeep[tanti_i] = true;
                        // Each ".." drops itself and the nearest earlier segment that is still
                        // kept. A ".." with nothing left to drop removes only itself, so "..\x"
                        // becomes "x".
                        if (tanti_pathNames[tanti_i] == "..")
                        {
                            tanti_toKeep[tanti_i] = false;

                            // Walks back to the nearest segment still flagged. In "a\b\..\..\c"
                            // the first ".." drops b and the second, skipping cleared flags, drops
                            // a, which leaves "c".
                            for (int tanti_j = tanti_i - 1; tanti_j >= 0; tanti_j--)
                            {
                                if (tanti_toKeep[tanti_j])
                                {
                                    // An empty segment counts like any other, so "a\\..\b" drops
                                    // the empty segment between the two backslashes and gives
                                    // "a\b".
                                    tanti_toKeep[tanti_j] = false;
                                    break;
                                }
                            }
                        }
                    }

                    // Rebuilds the path from the kept segments, joined by single backslashes.
                    path = "";
                    for (int tanti_i = 0; tanti_i < tanti_pathNames.Length; tanti_i++)
                    {
                        if (tanti_toKeep[tanti_i])
                        {
                            if (path != "")
                            {
                                path += @"\";
                            }
                            // Kept segments keep their original text and order. Only the cleared
                            // ones disappear.
                            path += tanti_pathNames[tanti_i];
                        }
                    }

                    if (endsWithExtraBackSlash)
                    {
                        path += @"\";
                    }
                }
            }

            return path;
        }

        /// <summary>
        /// Cancels every header cell, so the exported sheet starts with the first data row.
        /// </summary>
        private static void excelExporter_HeaderCellExporting(object sender, HeaderCellExportingEventArgs e)
        {
            e.Cancel = true;
        }
    }
}
