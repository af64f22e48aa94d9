/*
 * Answers questions about the projects of the loaded projects configuration and turns a project
 * menu written in C into output files. The Check* methods match the command-line names of a
 * project, a menu and an MMI against that configuration and hand back their paths and indexes.
 * PrepareMenu runs first in the menu steps. It seeds a DefinedDefines with the compiler defines
 * and menu flags and follows the menu source and its includes through a small preprocessor
 * (ReadSource, ReadInclude, Evaluate). It then links the SETUP_MENU nodes by name, numbers them
 * from the root and reads their titles from the language files. The ProjectMenuInfo and defines it
 * hands back feed the flowchart, directive, string table and message steps, each adding a
 * TestResult to the shared results list, while GetStringLanguages and PrepareStrings work from a
 * folder alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using Infragistics.Documents.Excel;

using GigaTouch.ConfigurationFile;
using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;

namespace GigaTouch
{
    /// <summary>
    /// What the program knows of the machine projects of ProjectsConfiguration.xml: which are
    /// touch projects, the checks of the command-line arguments that name a project, a menu and an
    /// MMI, and the preparation of a project menu (read from its C sources) as flowchart, directives
    /// and string table.
    /// </summary>
    public static class ProjectsSupport
    {
        /// <summary>
        /// The name a sub or next field carries when a node has no such link; FindNode returns null
        /// for it without a warning.
        /// </summary>
        private const string NoMenu = "NONE_MENU";

        #region Project kinds

        /// <summary>
        /// A touch project is one with MMIs in its configuration entry.
        /// </summary>
        public static bool IsTouchProject(string pProjectId)
        {
            ProjectConfigurationXml project = FindProject(pProjectId);
            // A project with a null or empty MMIs list is not a touch project, and neither is an
            // id that FindProject does not find.
            return project != null && project.MMIs != null && project.MMIs.Count > 0;
        }

        /// <summary>
        /// A touch project whose machine keeps its own language tables (MessageFilesPath), for a
        /// menu of the machine: the touch and usb menus belong to the MMI.
        /// </summary>
        public static bool IsMixedMenuTouchProject(string pProjectId, GigaTouchGlobal.MenuType pMenuType)
        {
            // Example: a networked touch project asked about mtTech gives true, while the same
            // project with mtTouch or mtUsb gives false.
            return IsNetworkedTouchProject(pProjectId) && pMenuType != GigaTouchGlobal.MenuType.mtTouch && pMenuType != GigaTouchGlobal.MenuType.mtUsb;
        }

        /// <summary>
        /// A touch panel joined to a machine that has its own language tables: a touch project with
        /// a MessageFilesPath.
        /// </summary>
        public static bool IsNetworkedTouchProject(string pProjectId)
        {
            ProjectConfigurationXml project = FindProject(pProjectId);
            // IsTouchProject is tested first, so project is never dereferenced when FindProject
            // found nothing; an empty MessageFilesPath counts as none.
            return IsTouchProject(pProjectId) && project.MessageFilesPath != null && project.MessageFilesPath != "";
        }

        public static bool IsNetworkedTouchMachine(string pMachineType)
        {
            // The machine type is turned into a project id, and -1 is passed as the panel width
            // because ProjectIdFromMechineType does not read it.
            return IsNetworkedTouchProject(ProjectIdFromMechineType(pMachineType, -1));
        }

        /// <summary>
        /// The project id of a machine type code ("UNKNOWN" for codes no project has). The panel
        /// width does not change the project.
        /// </summary>
        public static string ProjectIdFromMechineType(string pMachineType, int pPanelWidth)
        {
            return ConversionManager.MachineNameFromType(pMachineType);
        }

        /// <summary>
        /// True when pPath is the folder of one of the configured Pellarel MMIs (its base path,
        /// alone or below the project root), ignoring case and trailing backslashes.
        /// </summary>
        public static bool IsPellarelProjectPath(string pPath)
        {
            bool ret = false;
            // The path is normalised once: null becomes empty, trailing backslashes are dropped
            // and case is folded, so "C:\Proj\Mmi\" compares as "C:\PROJ\MMI".
            string path = (pPath ?? "").TrimEnd('\\').ToUpperInvariant();

            try
            {
                // Every MMI of every project is checked with no early exit; a match only ever sets
                // ret to true, so the answer is true if any MMI matches.
                foreach (ProjectConfigurationXml project in Projects())
                {
                    if (project.MMIs != null)
                    {
                        foreach (ProjectMMIConfigurationXml mmi in project.MMIs)
                        {
                            string basePath = mmi.BasePath.TrimEnd('\\').ToUpperInvariant();
                            // An empty path or base path never matches, and only MMIs whose name
                            // contains PELLAREL in any case count. Example: path "C:\PROJ\MMI"
                            // matches base path "MMI" through EndsWith with a leading backslash,
                            // but not base path "I", since the path does not end with "\I".
                            if (path != "" && basePath != "" && mmi.Name.ToUpperInvariant().Contains("PELLAREL") &&
                                (path == basePath || path.EndsWith("\\" + basePath)))
                            {
                                ret = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while walking the configuration is logged, and the answer found up to
                // that point is returned.
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        #endregion

        #region Command-line checks

        /// <summary>
        /// pProject must name a configured project (case ignored); its id, index, root path and
        /// CPU project file are handed back.
        /// </summary>
        public static GigaTouchGlobal.ApplicationResult CheckProject(string pProject, out string pProjectId, out int pProjectIndex, out string pRootPath, out string pCpuProjectFile)
        {
            // The result starts as FailInvalidProject, with the out values at their not-found
            // defaults. An unknown name therefore returns them unchanged, except pProjectId, which
            // echoes the input.
            GigaTouchGlobal.ApplicationResult ret = GigaTouchGlobal.ApplicationResult.FailInvalidProject;
            pProjectId = pProject;
            pProjectIndex = -1;
            pRootPath = "";
            pCpuProjectFile = "";

            try
            {
                // The index comes from the configuration's own lookup and is used directly on the
                // Projects list below, so both rely on the same list order.
                pProjectIndex = Program.ProjectsConfig.Projects.GetProjectIndex(pProject);
                if (pProjectIndex != -1)
                {
                    ProjectConfigurationXml project = Program.ProjectsConfig.Projects.Projects.Projects[pProjectIndex];
                    // The configured name replaces the one given, so callers get the stored
                    // spelling.
                    pProjectId = project.Name;
                    pRootPath = project.ProjectRootPath;
                    pCpuProjectFile = project.CpuProjectFullName;
                    ret = GigaTouchGlobal.ApplicationResult.Ok;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
                // An exception gives Exception rather than FailInvalidProject; the out values keep
                // whatever was set before the throw.
                ret = GigaTouchGlobal.ApplicationResult.Exception;
            }

            return ret;
        }

        /// <summary>
        /// pMenuType is the type name of the configuration file (TechMenu, FillerMenu, ...; case
        /// ignored) of one of the project's menus; its type, file and index are handed back.
        /// </summary>
        public static GigaTouchGlobal.ApplicationResult CheckMenuType(string pMenuType, string pProjectId, out GigaTouchGlobal.MenuType pType, out string pMenuFile, out int pMenuIndex)
        {
            GigaTouchGlobal.ApplicationResult ret = GigaTouchGlobal.ApplicationResult.FailInvalidMenu;
            ProjectConfigurationXml project = null;
            pType = GigaTouchGlobal.MenuType.mtTech;
            pMenuFile = "";
            pMenuIndex = -1;

            try
            {
                project = FindProject(pProjectId);
                if (project != null && project.Menus != null)
                {
                    // StringType is compared with the given name after folding case on both sides,
                    // with a null pMenuType compared as empty; the first matching menu wins.
                    pMenuIndex = project.Menus.FindIndex(m => m.StringType.ToUpperInvariant() == (pMenuType ?? "").ToUpperInvariant());
                    if (pMenuIndex != -1)
                    {
                        // pType defaults to mtTech even on failure, so callers must test the
                        // result before using it.
                        pType = project.Menus[pMenuIndex].Type;
                        pMenuFile = project.Menus[pMenuIndex].FullFileName;
                        ret = GigaTouchGlobal.ApplicationResult.Ok;
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
                ret = GigaTouchGlobal.ApplicationResult.Exception;
            }

            return ret;
        }

        /// <summary>
        /// pMMIType names one of the project's MMIs (case ignored); empty takes its first one. A
        /// project without MMIs takes no MMI type (index -1) and gives its language tables folder as
        /// pMMIPath; the MMI path is the project root joined with the MMI base path.
        /// </summary>
        public static GigaTouchGlobal.ApplicationResult CheckMMIType(string pMMIType, string pProjectId, out string pMMIName, out string pMMIPath, out int pMMIIndex)
        {
            GigaTouchGlobal.ApplicationResult ret = GigaTouchGlobal.ApplicationResult.FailInvalidMMI;
            ProjectConfigurationXml project = null;
            pMMIName = "";
            pMMIPath = "";
            pMMIIndex = -1;

            try
            {
                project = FindProject(pProjectId);
                if (project != null)
                {
                    // A project without MMIs accepts only a null or empty MMI type; any other name
                    // leaves FailInvalidMMI and index -1.
                    if (project.MMIs == null || project.MMIs.Count == 0)
                    {
                        if (pMMIType == null || pMMIType == "")
                        {
                            // Example: root "C:\Proj\" and MessageFilesPath "Lang" give
                            // "C:\Proj\Lang"; the trim keeps a single backslash between them.
                            pMMIPath = project.ProjectRootPath.TrimEnd('\\') + "\\" + project.MessageFilesPath;
                            ret = GigaTouchGlobal.ApplicationResult.Ok;
                        }
                    }
                    else
                    {
                        // A null or empty type takes index 0, the first MMI. Otherwise the index
                        // is that of the first MMI whose name matches ignoring case, or -1.
                        pMMIIndex = (pMMIType == null || pMMIType == "") ? 0 : project.MMIs.FindIndex(m => m.Name.ToUpperInvariant() == pMMIType.ToUpperInvariant());
                        if (pMMIIndex != -1)
                        {
                            pMMIName = project.MMIs[pMMIIndex].Name;
                            pMMIPath = project.ProjectRootPath.TrimEnd('\\') + "\\" + project.MMIs[pMMIIndex].BasePath;
                            ret = GigaTouchGlobal.ApplicationResult.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
                ret = GigaTouchGlobal.ApplicationResult.Exception;
            }

            return ret;
        }

        #endregion

        #region Menu preparation

        /// <summary>
        /// Reads the menu of pMenu from its C source: the preprocessor lines are followed with the
        /// compiler defines, the menu flags and the defines of the included files (those in
        /// pIncludeFilesToIgnore are skipped, those not found listed in pNotExistingFiles); every
        /// SETUP_MENU / SETUP_MENU_FUNC directive is a node (name, sub menu, next menu, title tag,
        /// help id and function). A node inside a block that only a menu flag switches off is kept
        /// hidden. The node named by one of the menu IdKeys (the first node if none) is the root;
        /// levels and numbers follow the sub and next links. Titles are the strings of each
        /// language file in pStringsPath at the title tag's enum value. Help ids missing from the
        /// node come from pHelpDictionary, where unknown tags are added with 0.
        /// </summary>
        public static GigaTouchGlobal.RetCodes PrepareMenu(List<Define> pCompilerDefines, List<string> pIncludeFilesToIgnore, ProjectConfigurationXml pProject, MenuConfigurationXml pMenu,
            string pStringsPath, List<ProjectLanguageInfo> pLanguages, out List<TestResult> pResults, out ProjectMenuInfo pMenuInfo, out DefinedDefines pDefinedDefines,
            out List<string> pNotExistingFiles, ref HelpDictionaryXml pHelpDictionary)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            List<ProjectMenuItem> nodes = new List<ProjectMenuItem>();
            // One TestResult named after the menu file collects every warning and error of
            // parsing, linking and title reading; it is the first entry of pResults.
            TestResult parsing = new TestResult(GigaTouchGlobal.TestResultStatus.Passed, null, "Menu " + (pMenu != null ? pMenu.FullFileName : ""));
            ProjectMenuItem root = null;

            pResults = new List<TestResult>();
            pResults.Add(parsing);
            pMenuInfo = null;
            pDefinedDefines = new DefinedDefines();
            pNotExistingFiles = new List<string>();

            try
            {
                // Compiler defines go in before the menu flags and before any source is read, so
                // the #if lines of the menu and its includes can test them.
                if (pCompilerDefines != null)
                {
                    pDefinedDefines.AddRange(pCompilerDefines);
                }
                if (pMenu.Flags != null)
                {
                    // Menu flags are also defines, and ReadSource gets them again to mark blocks
                    // whose condition names a flag; when such a block is off, it gives hidden
                    // nodes instead of none.
                    pDefinedDefines.AddRange(pMenu.Flags);
                }

                // A missing menu file is listed in pNotExistingFiles like a missing include, and
                // it marks the parse as errors. Because ret becomes Fail, the linking and
                // numbering below are skipped.
                if (!File.Exists(pMenu.FullFileName))
                {
                    pNotExistingFiles.Add(pMenu.FullFileName);
                    parsing.Status = GigaTouchGlobal.TestResultStatus.Errors;
                    parsing.AddDetail("File not found: " + pMenu.FullFileName);
                    ret = GigaTouchGlobal.RetCodes.Fail;
                }
                else
                {
                    // Depth 0 marks the menu file itself; includes count up from here.
                    ret = ReadSource(pMenu.FullFileName, pProject.ProjectRootPath, pIncludeFilesToIgnore, pMenu.Flags, pDefinedDefines, nodes, pNotExistingFiles, parsing, 0);
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // A dictionary passed in is kept. A null one is replaced by the
                    // configuration's dictionary, or a new empty one, and handed back through the
                    // ref parameter, so HelpIdOfTag's additions stay in that object.
                    if (pHelpDictionary == null)
                    {
                        pHelpDictionary = Program.ProjectsConfig.Projects.HelpDictionary ?? new HelpDictionaryXml();
                    }

                    // Links by name become links to the nodes.
                    foreach (ProjectMenuItem node in nodes)
                    {
                        // Links are resolved only after every node of every file has been read, so
                        // a node may name a menu defined later or in another include.
                        node.SubTouchMenuItem = FindNode(nodes, node.SubMenuName, node, parsing);
                        node.NextTouchMenuItem = FindNode(nodes, node.NextMenuName, node, parsing);
                        // Only a help id of "" or "0" is looked up; any other value from the
                        // directive is kept.
                        if (node.HelpId == "" || node.HelpId == "0")
                        {
                            node.HelpId = HelpIdOfTag(pHelpDictionary, node.MenuTitleTag);
                        }
                    }

                    if (pMenu.IdKeys != null)
                    {
                        // The root is the first node in read order whose name is among IdKeys, not
                        // the node named by the first IdKey.
                        root = nodes.Find(n => pMenu.IdKeys.Contains(n.Name));
                    }
                    // Without IdKeys, or without a match, the first node read becomes the root.
                    if (root == null && nodes.Count > 0)
                    {
                        root = nodes[0];
                    }

                    if (root == null)
                    {
                        parsing.Status = GigaTouchGlobal.TestResultStatus.Errors;
                        parsing.AddDetail("No menu directive found");
                        ret = GigaTouchGlobal.RetCodes.Fail;
                    }
                    else
                    {
                        // Numbering sets Used on every node it reaches; the loop below relies on
                        // that to warn about nodes that no sub or next link leads to from the
                        // root.
                        NumberNodes(root, 0, "", parsing);
                        foreach (ProjectMenuItem node in nodes)
                        {
                            if (!node.Used)
                            {
                                AddWarning(parsing, "Node not reached from " + root.Name + ": " + node.Name);
                            }
                        }
                        // Titles are read for all nodes, including unreached ones.
                        ReadTitles(nodes, pDefinedDefines, pStringsPath, pLanguages, parsing);

                        pMenuInfo = new ProjectMenuInfo(nodes, root);
                        // The three lists follow the order of the node list, so index i of each
                        // describes nodes[i].
                        pMenuInfo.MenuTitleNumbers = nodes.ConvertAll(n => n.MenuNumber);
                        pMenuInfo.CalculatedMenuTitleNumbers = nodes.ConvertAll(n => n.MenuNumber_Calculated);
                        pMenuInfo.MenuTitleIds = nodes.ConvertAll(n => n.MenuTitleId);
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception's message also goes into the parse result, so it shows with the
                // other details.
                ret = GigaTouchGlobal.WriteException(ex);
                parsing.Status = GigaTouchGlobal.TestResultStatus.Errors;
                parsing.AddDetail(ex.Message);
            }

            return ret;
        }

        /// <summary>
        /// One workbook of the menu tree per language (all of them when none is selected; with more
        /// than one the language name is added to the file name), with the function column when
        /// the project's directives carry functions. The files not found while reading the menu
        /// are reported with the results.
        /// </summary>
        public static GigaTouchGlobal.RetCodes PrepareMenuFlowchart(ProjectMenuInfo pMenuInfo, string pDestination, bool pIsTouch, bool pHasFunctions, List<ProjectLanguageInfo> pLanguages,
            List<string> pNotExistingFiles, WorkbookFormat pFormat, ref List<TestResult> pResults)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // AddResult creates pResults when it is null and appends this step's result to it.
            TestResult result = AddResult("Flowchart " + pDestination, ref pResults);
            // Example: three languages with none selected give indexes 0, 1 and 2; a null or empty
            // list gives just 0.
            List<int> languages = SelectedLanguages(pLanguages);
            string ext = "." + GigaTouchGlobal.GetExtensionFromFileFormat(pFormat);
            string file = "";

            try
            {
                // With no menu, ret is Fail, so the loop below writes nothing and the result is
                // marked Errors.
                if (pMenuInfo == null || pMenuInfo.MenuRoot == null)
                {
                    ret = GigaTouchGlobal.RetCodes.Fail;
                }
                // Missing files only warn; the flowcharts are still written.
                if (pNotExistingFiles != null && pNotExistingFiles.Count > 0)
                {
                    result.Status = GigaTouchGlobal.TestResultStatus.Warnings;
                    pNotExistingFiles.ForEach(f => result.AddDetail("File not found: " + f));
                }

                // The loop stops at the first export that fails, so later languages are left
                // unwritten.
                for (int i = 0; ret == GigaTouchGlobal.RetCodes.Ok && i < languages.Count; i++)
                {
                    // The extension is cut before the language suffix and added back after it.
                    // Example: destination "flow.xlsx", with ".xlsx" as the extension for pFormat
                    // and two languages English and German, gives "flow_English.xlsx" and
                    // "flow_German.xlsx"; with one language the name stays "flow.xlsx".
                    file = pDestination.EndsWith(ext) ? pDestination.Substring(0, pDestination.Length - ext.Length) : pDestination;
                    if (languages.Count > 1)
                    {
                        file += "_" + pLanguages[languages[i]].LanguageName;
                    }
                    // languages[i] is the index into pLanguages of the language the titles are
                    // drawn in.
                    ret = ImportExportManager.ExportFlowchartToExcel(file + ext, pMenuInfo.MenuRoot, pIsTouch, pHasFunctions, languages[i], pFormat);
                    result.AddDetail(file + ext + ": " + ret.ToString());
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // Any failure, including a missing menu or a thrown exception, turns the step's result
            // to Errors; otherwise it stays Passed, or Warnings if files were missing.
            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                result.Status = GigaTouchGlobal.TestResultStatus.Errors;
            }

            return ret;
        }

        /// <summary>
        /// Writes the setup directive of every node (tree order) to pDestination, followed by the
        /// fixed directives of the machine's virtual nodes when given; with
        /// pWriteFunctionDictionary a "_Functions" file beside it lists each node's function.
        /// </summary>
        public static GigaTouchGlobal.RetCodes PrepareMenuDirectives(ProjectMenuInfo pMenuInfo, string pDestination, List<string> pFixedDirectives, GigaTouchGlobal.MenuSetupDirectiveFormat pFormat,
            bool pWriteFunctionDictionary, ref List<TestResult> pResults)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            TestResult result = AddResult("Menu directives " + pDestination, ref pResults);
            List<ProjectMenuItem> ordered = new List<ProjectMenuItem>();
            List<string> lines = new List<string>();

            try
            {
                if (pMenuInfo == null || pMenuInfo.MenuRoot == null)
                {
                    ret = GigaTouchGlobal.RetCodes.Fail;
                }
                else
                {
                    // The order is the same as in the string table: a node, then its sub chain,
                    // then its next node, with each node once.
                    InTreeOrder(pMenuInfo.MenuRoot, ordered);
                    // Each node builds its own directive line in pFormat.
                    ordered.ForEach(n => lines.Add(n.ToDirective(pFormat)));
                    if (pFixedDirectives != null)
                    {
                        // Fixed directives follow the nodes unchanged and count in the reported
                        // total.
                        lines.AddRange(pFixedDirectives);
                    }
                    ret = WriteLines(pDestination, lines);
                    result.AddDetail(pDestination + ": " + lines.Count + " directives");

                    if (ret == GigaTouchGlobal.RetCodes.Ok && pWriteFunctionDictionary)
                    {
                        // The dictionary sits beside the directives file, with "_Functions" before
                        // the extension: "out\menu.txt" gives "out\menu_Functions.txt". It is
                        // written only after the directives file has been written.
                        string dictionary = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(pDestination)), Path.GetFileNameWithoutExtension(pDestination) + "_Functions" + Path.GetExtension(pDestination));
                        ret = WriteLines(dictionary, ordered.ConvertAll(n => n.ToFunctionDictionaryRow()));
                        result.AddDetail(dictionary + ": " + ret.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                result.Status = GigaTouchGlobal.TestResultStatus.Errors;
            }

            return ret;
        }

        /// <summary>
        /// The string table of the menu: one tab-separated row per visible node in tree order
        /// (number, title tag, title id, then the title in each language, headed by the language
        /// names), written to pDestination.
        /// </summary>
        public static GigaTouchGlobal.RetCodes PrepareMenuStringTables(string pRootPath, ProjectMenuInfo pMenuInfo, GigaTouchGlobal.MenuType pMenuType, bool pIsTouch, string pStringsPath,
            string pDestination, DefinedDefines pDefinedDefines, bool pUsesCompressedStrings, List<ProjectLanguageInfo> pLanguages, List<string> pLanguageNames,
            List<string> pIncludeFilesToIgnore, ref List<TestResult> pResults)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            TestResult result = AddResult(ConversionManager.MenuTypeToString(pMenuType) + " string table " + pDestination, ref pResults);
            List<ProjectMenuItem> ordered = new List<ProjectMenuItem>();
            List<string> lines = new List<string>();
            StringBuilder row = null;

            try
            {
                if (pMenuInfo == null || pMenuInfo.MenuRoot == null)
                {
                    ret = GigaTouchGlobal.RetCodes.Fail;
                }
                else
                {
                    // The header has three fixed columns and then one column per entry of
                    // pLanguages.
                    row = new StringBuilder("Number\tTag\tId");
                    for (int l = 0; pLanguages != null && l < pLanguages.Count; l++)
                    {
                        // A name at the same position in pLanguageNames wins over the language's
                        // own name. Example: pLanguageNames holding only "EN", with two languages,
                        // gives "EN" and then the second language's LanguageName.
                        row.Append("\t" + (pLanguageNames != null && pLanguageNames.Count > l ? pLanguageNames[l] : pLanguages[l].LanguageName));
                    }
                    lines.Add(row.ToString());

                    // Rows come from every node InTreeOrder reaches from the root, so nodes not
                    // linked from it get no row.
                    InTreeOrder(pMenuInfo.MenuRoot, ordered);
                    foreach (ProjectMenuItem node in ordered)
                    {
                        // The number is the one NumberNodes calculated; NumberNodes sets none for
                        // nodes at level 0.
                        row = new StringBuilder(node.MenuNumber_Calculated + "\t" + node.MenuTitleTag + "\t" + node.MenuTitleId);
                        for (int l = 0; pLanguages != null && l < pLanguages.Count; l++)
                        {
                            // A node with fewer titles than languages gets empty cells, so every
                            // row keeps the header's column count.
                            row.Append("\t" + (node.MenuTitles != null && node.MenuTitles.Count > l ? node.MenuTitles[l] : ""));
                        }
                        lines.Add(row.ToString());
                    }
                    ret = WriteLines(pDestination, lines);
                    result.AddDetail(pDestination + ": " + ordered.Count + " titles");
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                result.Status = GigaTouchGlobal.TestResultStatus.Errors;
            }

            return ret;
        }

        /// <summary>
        /// The machine's strings as messages of the MMI: every member of the enum file that holds
        /// the menu's title tags is a message, its value the id, with the string at that position in
        /// each language file of pStringsPath as the text of the language's id. They are written
        /// with the program's own class as MessagesVM.xml (the messages of the machine side of the
        /// MMI) in the pDestination folder.
        /// </summary>
        public static GigaTouchGlobal.RetCodes PrepareMessagesXml(ProjectMenuInfo pMenuInfo, string pStringsPath, string pDestination, DefinedDefines pDefinedDefines,
            bool pUsesCompressedStrings, List<ProjectLanguageInfo> pLanguages, List<string> pIncludeFilesToIgnore, ref List<TestResult> pResults)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            TestResult result = AddResult("Messages " + pDestination, ref pResults);
            // The message file starts from the default MessagesVM name and is filled in memory
            // before being saved.
            XmlMessagesVM messages = new XmlMessagesVM(PathManager.DefaultXml_MessagesVM);
            List<List<string>> tables = new List<List<string>>();
            Define tag = null;

            try
            {
                // The enum file is found through the root's title tag: that define's SourceFile
                // names the file whose enum members become messages. With no menu, or with a root
                // tag that is not defined, the step fails.
                if (pMenuInfo == null || pMenuInfo.MenuRoot == null || (tag = pDefinedDefines.FindDefine(pMenuInfo.MenuRoot.MenuTitleTag)) == null)
                {
                    ret = GigaTouchGlobal.RetCodes.Fail;
                }
                else
                {
                    for (int l = 0; pLanguages != null && l < pLanguages.Count; l++)
                    {
                        // There is one table per language in pLanguages order, so tables[l] pairs
                        // with pLanguages[l].
                        tables.Add(ReadStringTable(Path.Combine(pStringsPath ?? "", pLanguages[l].FileName), result));
                    }
                    // Every enum member of that file counts, not only the title tags the menu
                    // uses. Example: an enum with members at 0, 1 and 2 gives up to three
                    // messages, with ids 0, 1 and 2.
                    foreach (Define id in pDefinedDefines.Enums.FindAll(e => e.SourceFile == tag.SourceFile))
                    {
                        XmlCommon_Message message = new XmlCommon_Message((int)id.IValue);
                        for (int l = 0; l < tables.Count; l++)
                        {
                            // An id outside a table gives no text for that language instead of
                            // failing.
                            if (id.IValue >= 0 && id.IValue < tables[l].Count)
                            {
                                // Regex.Unescape turns the backslash escapes kept from the C
                                // source, such as \n, into the characters they stand for.
                                message.MessageTextList.Add(new XmlCommon_MessageText(pLanguages[l].Id, Regex.Unescape(tables[l][(int)id.IValue])));
                            }
                        }
                        // A message with no text in any language is dropped. An id already present
                        // keeps its first message, so two members with one value give one message.
                        if (message.MessageTextList.Count > 0 && messages.GetMessage(message.Id) == null)
                        {
                            messages.Body.Messages.Messages.Add(message);
                        }
                    }
                    // Overwrite mode replaces any MessagesVM.xml already in the folder.
                    ret = messages.Save(pDestination.TrimEnd('\\'), GigaTouchGlobal.SaveMode.Overwrite, true);
                    result.AddDetail(pDestination.TrimEnd('\\') + "\\" + PathManager.DefaultXml_MessagesVM + ": " + messages.Body.Messages.Messages.Count + " messages");
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                result.Status = GigaTouchGlobal.TestResultStatus.Errors;
            }

            return ret;
        }

        /// <summary>
        /// One string file per language in the pDestination folder, named after the language
        /// (LanguageName.txt): a line "id&lt;TAB&gt;string" for every string of the language file
        /// in pStringsPath, the id being its position (the value of its tag) and the string as
        /// written in the C source. Nothing in the program shows the format of these files: this
        /// is the plainest one.
        /// </summary>
        public static GigaTouchGlobal.RetCodes PrepareStringFiles(string pStringsPath, string pDestination, DefinedDefines pDefinedDefines, bool pUsesCompressedStrings,
            List<ProjectLanguageInfo> pLanguages, List<string> pLanguageNames, ref List<TestResult> pResults)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            TestResult result = AddResult("String files " + pDestination, ref pResults);

            try
            {
                // The loop stops at the first file that fails to be written.
                for (int l = 0; ret == GigaTouchGlobal.RetCodes.Ok && pLanguages != null && l < pLanguages.Count; l++)
                {
                    // A missing language file gives an empty table and a warning, so its output
                    // file is written with no lines.
                    List<string> table = ReadStringTable(Path.Combine(pStringsPath ?? "", pLanguages[l].FileName), result);
                    // Example: destination "C:\Out\" and language "English" give
                    // "C:\Out\English.txt".
                    string file = pDestination.TrimEnd('\\') + "\\" + pLanguages[l].LanguageName + ".txt";
                    List<string> lines = new List<string>();
                    for (int id = 0; id < table.Count; id++)
                    {
                        // The id is the string's position in the language file: the third literal
                        // gets id 2.
                        lines.Add(id + "\t" + table[id]);
                    }
                    ret = WriteLines(file, lines);
                    result.AddDetail(file + ": " + lines.Count + " strings");
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                result.Status = GigaTouchGlobal.TestResultStatus.Errors;
            }

            return ret;
        }

        /// <summary>
        /// The languages of a string preparation source, as the menu preparation popup lists them:
        /// an MMI folder gives the languages of its settings, named by their text in language 1; a
        /// strings folder gives one language per str_*.c file, numbered from 1 in file order and
        /// named by the part between "str_" and ".c".
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetStringLanguages(string pSourcePath, out List<int> pIds, out List<string> pNames)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // A settings subfolder makes pSourcePath an MMI folder; only when it is absent is
            // pSourcePath read as a strings folder.
            string settings = (pSourcePath ?? "").TrimEnd('\\') + "\\" + PathManager.Settings;
            XmlCommon_Languages languages = null;
            List<string> names = null;

            pIds = new List<int>();
            pNames = new List<string>();

            try
            {
                if (SystemUtil.FolderExists(settings))
                {
                    ret = GigaTouch.Package.Package.ForceRead_Languages(settings, out languages);
                    if (ret == GigaTouchGlobal.RetCodes.Ok && languages != null)
                    {
                        List<int> textIds = new List<int>();
                        foreach (XmlCommon_Language language in languages.Languages)
                        {
                            pIds.Add(language.Id);
                            textIds.Add(language.TextId);
                        }
                        // The names are the texts of each language's TextId in language 1, read
                        // from the settings messages and expected in the same order as pIds.
                        ret = GigaTouch.Package.MMI.ForceMessagesRead(settings, 1, textIds, out names);
                        // Without a name for each language none is offered.
                        if (names != null && names.Count == pIds.Count)
                            pNames = names;
                        else
                            pIds.Clear();
                    }
                }
                else if (SystemUtil.FolderExists(pSourcePath))
                {
                    // Ids follow the order in which Directory.GetFiles returns the files;
                    // PrepareStrings reads the same listing to map an id back to its file.
                    foreach (string file in Directory.GetFiles(pSourcePath, "str_*.c"))
                    {
                        pIds.Add(pIds.Count + 1);
                        // Example: "C:\Src\str_english.c", as the first file, gives id 1 and the
                        // name "english".
                        pNames.Add(Path.GetFileNameWithoutExtension(file).Substring("str_".Length));
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure, the lists stay as far as they were filled.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// The strings of the language named pLanguage (a name of GetStringLanguages) as a text
        /// table, Strings_pLanguage.txt in the destination folder last chosen in the string
        /// preparation popup. An MMI folder gives the messages of its settings (MessagesTS.xml
        /// first, then MessagesVM.xml) in that language; a strings folder gives its language file.
        /// Texts keep one line each: line breaks are written as in C (\n), C strings as written.
        /// The fixed format has one line per id, the line number being the id (an empty line where
        /// an id has no string); the free format lists "id&lt;TAB&gt;text" for the ids that have one.
        /// Nothing in the program shows these formats: they are the plainest ones.
        /// </summary>
        public static GigaTouchGlobal.RetCodes PrepareStrings(string pSourcePath, string pLanguage, bool pFixedFormat, out List<TestResult> pResults)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // The output folder is the user's last chosen destination, not pSourcePath. Example:
            // last destination "C:\Out" and language "english" give "C:\Out\Strings_english.txt".
            string file = (Program.UserConfig.LastMenuPreparationDestination ?? "").TrimEnd('\\') + "\\Strings_" + pLanguage + ".txt";
            TestResult result = new TestResult(GigaTouchGlobal.TestResultStatus.Passed, null, "Strings " + file);
            string settings = (pSourcePath ?? "").TrimEnd('\\') + "\\" + PathManager.Settings;
            // SortedDictionary keeps the ids in ascending order, which the fixed format needs in
            // order to pad the gaps.
            SortedDictionary<int, string> strings = new SortedDictionary<int, string>();
            List<string> lines = new List<string>();
            List<int> ids = null;
            List<string> names = null;
            int language = -1;

            pResults = new List<TestResult>();
            pResults.Add(result);

            try
            {
                // The language name is mapped back to its id through the same listing. An unknown
                // name gives -1, which matches no message text and no string file.
                GetStringLanguages(pSourcePath, out ids, out names);
                language = names.IndexOf(pLanguage) >= 0 ? ids[names.IndexOf(pLanguage)] : -1;
                if (SystemUtil.FolderExists(settings))
                {
                    // MessagesTS.xml is read before MessagesVM.xml, and an id already taken is not
                    // replaced, so an id found in both files keeps its TS text.
                    foreach (string name in new string[] { PathManager.DefaultXml_MessagesTS, PathManager.DefaultXml_MessagesVM })
                    {
                        XmlMessagesVM xml = new XmlMessagesVM(name);
                        List<string> details = null;
                        // A file that fails to open or load only adds a warning; the other file is
                        // still read.
                        if (xml.Open(settings, name, out details) == GigaTouchGlobal.RetCodes.Ok && xml.Load(settings) == GigaTouchGlobal.RetCodes.Ok)
                        {
                            foreach (XmlCommon_Message message in xml.Body.Messages.Messages)
                            {
                                XmlCommon_MessageText text = message.MessageTextList.Find(t => t.LanguageId == language);
                                if (text != null && !strings.ContainsKey(message.Id))
                                {
                                    // Carriage returns and line feeds become two-character
                                    // escapes, so each text stays on one output line.
                                    strings.Add(message.Id, text.Text.Replace("\r", "\\r").Replace("\n", "\\n"));
                                }
                            }
                        }
                        else
                        {
                            AddWarning(result, "Messages not read: " + settings + "\\" + name);
                        }
                    }
                }
                else
                {
                    // files is in the GetStringLanguages order, so language id n is files[n - 1];
                    // an id outside 1 to files.Length gives no strings.
                    string[] files = SystemUtil.FolderExists(pSourcePath) ? Directory.GetFiles(pSourcePath, "str_*.c") : new string[0];
                    List<string> table = (language >= 1 && language <= files.Length) ? ReadStringTable(files[language - 1], result) : new List<string>();
                    for (int id = 0; id < table.Count; id++)
                    {
                        strings.Add(id, table[id]);
                    }
                }

                // With no strings at all, the step fails and no file is written.
                if (strings.Count == 0)
                {
                    result.AddDetail("No strings of language " + pLanguage + " in " + pSourcePath);
                    ret = GigaTouchGlobal.RetCodes.Fail;
                }
                else
                {
                    foreach (KeyValuePair<int, string> s in strings)
                    {
                        // The fixed format pads empty lines until the line index equals the id.
                        // Example: ids 0 and 2 with texts "A" and "C" give the lines "A", "" and
                        // "C", while the free format gives "0<TAB>A" and "2<TAB>C".
                        while (pFixedFormat && lines.Count < s.Key)
                        {
                            lines.Add("");
                        }
                        lines.Add(pFixedFormat ? s.Value : s.Key + "\t" + s.Value);
                    }
                    ret = WriteLines(file, lines);
                    result.AddDetail(file + ": " + strings.Count + " strings");
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            if (ret != GigaTouchGlobal.RetCodes.Ok)
            {
                result.Status = GigaTouchGlobal.TestResultStatus.Errors;
            }

            return ret;
        }

        #endregion

        #region Reading the sources

        /// <summary>
        /// One open #if, #ifdef or #ifndef block on ReadSource's stack; #elif and #else update it
        /// and #endif drops it.
        /// </summary>
        private class Condition
        {
            /// <summary>
            /// Whether the lines of the current branch are in effect under the defines known at
            /// that point.
            /// </summary>
            public bool Active;
            /// <summary>
            /// Set when the branch's expression names a menu flag; an inactive branch of this kind
            /// hides nodes instead of dropping them.
            /// </summary>
            public bool HiddenOnly;
            /// <summary>
            /// Whether some branch of the block has already been active, which keeps later #elif
            /// and #else branches off.
            /// </summary>
            public bool Taken;
            /// <summary>
            /// The expression of the current branch, which #else wraps as "!(...)"; it feeds the
            /// nodes' VisibilityCondition and MenuDefines.
            /// </summary>
            public string Text = "";
        }

        /// <summary>
        /// Follows one source file line by line (comments removed), recursing into its includes.
        /// </summary>
        private static GigaTouchGlobal.RetCodes ReadSource(string pFile, string pRootPath, List<string> pIgnore, List<Define> pFlags, DefinedDefines pDefines, List<ProjectMenuItem> pNodes,
            List<string> pNotExisting, TestResult pResult, int pDepth)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            Stack<Condition> conditions = new Stack<Condition>();
            StringBuilder active = new StringBuilder();
            // Comments are replaced by as many line breaks as they spanned. A comment inside one
            // line vanishes, while a block comment over three lines leaves two line breaks, so the
            // code after it stays on its own line. Singleline lets the lazy match of a block
            // comment cross line breaks.
            string text = Regex.Replace(File.ReadAllText(pFile, Encoding.Default), @"/\*.*?\*/|//[^\n]*", m => new string('\n', m.Value.Split('\n').Length - 1), RegexOptions.Singleline);
            // A backslash at the end of a line joins the next line with a space, so a continued
            // directive is read as one line.
            string[] lines = text.Replace("\\\r\n", " ").Replace("\\\n", " ").Split('\n');
            Match m2 = null;

            foreach (string raw in lines)
            {
                string line = raw.Trim();
                bool all = true;
                bool hidden = false;
                string hiddenBy = "";

                // all turns false when any enclosing inactive block is not flag-only, and hidden
                // turns true when an inactive block is flag-only. A Stack enumerates from
                // innermost to outermost, so hiddenBy ends with the text of the outermost such
                // block.
                foreach (Condition c in conditions)
                {
                    if (!c.Active)
                    {
                        if (c.HiddenOnly)
                        {
                            hidden = true;
                            hiddenBy = c.Text;
                        }
                        else
                        {
                            all = false;
                        }
                    }
                }

                if (line.StartsWith("#"))
                {
                    // Example: "#  ifdef  X" gives directive "ifdef" and rest "X".
                    string directive = Regex.Match(line, @"^#\s*(\w+)").Groups[1].Value;
                    string rest = Regex.Replace(line, @"^#\s*\w+\s*", "");
                    // top is the innermost open block, the one #elif and #else change.
                    Condition top = conditions.Count > 0 ? conditions.Peek() : null;

                    switch (directive)
                    {
                        case "ifdef":
                        case "ifndef":
                        case "if":
                            {
                                // "#ifdef X" becomes "defined(X)" and "#ifndef X" becomes
                                // "!defined(X)", so all three forms go through Evaluate and
                                // ReferencesFlag alike.
                                string expression = directive == "if" ? rest : (directive == "ifndef" ? "!" : "") + "defined(" + rest + ")";
                                Condition c = new Condition();
                                // Conditions are evaluated even inside inactive blocks; the all
                                // and hidden values, not this one, keep an outer inactive block in
                                // force.
                                c.Active = Evaluate(expression, pDefines) != 0;
                                c.Taken = c.Active;
                                c.HiddenOnly = ReferencesFlag(expression, pFlags);
                                c.Text = expression;
                                conditions.Push(c);
                            }
                            break;
                        case "elif":
                            if (top != null)
                            {
                                // An #elif is active only if no earlier branch was; once set,
                                // Taken stays true for the rest of the block.
                                top.Active = !top.Taken && Evaluate(rest, pDefines) != 0;
                                top.Taken = top.Taken || top.Active;
                                top.HiddenOnly = ReferencesFlag(rest, pFlags);
                                top.Text = rest;
                            }
                            break;
                        case "else":
                            if (top != null)
                            {
                                // #else keeps the HiddenOnly of the branch before it, and its Text
                                // becomes the negation of that branch's text.
                                top.Active = !top.Taken;
                                top.Taken = true;
                                top.Text = "!(" + top.Text + ")";
                            }
                            break;
                        case "endif":
                            // An #endif without an open block is ignored.
                            if (conditions.Count > 0)
                            {
                                conditions.Pop();
                            }
                            break;
                        case "define":
                            // Only object-like defines are recorded, and only on lines in effect
                            // and not hidden. Group 2 holds a macro's parameter list, and a define
                            // that has one is skipped.
                            if (all && !hidden && (m2 = Regex.Match(rest, @"^(\w+)(\([^)]*\))?\s*(.*)$")).Success && m2.Groups[2].Value == "")
                            {
                                // Example: "#define A" gives 1, "#define B 5" gives 5, and
                                // "#define C (A + B)" gives 6 through Evaluate when GetDefineValue
                                // cannot resolve the text.
                                long value = 1;
                                if (m2.Groups[3].Value.Trim() != "" && pDefines.GetDefineValue(m2.Groups[3].Value.Trim(), out value) != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    value = Evaluate(m2.Groups[3].Value, pDefines);
                                }
                                // Each define records the file it came from; PrepareMessagesXml
                                // uses that source file to find the enum of the string ids.
                                pDefines.Add(new Define(m2.Groups[1].Value, value, GigaTouchGlobal.DefineSource.dsDefine, pFile));
                            }
                            break;
                        case "undef":
                            if (all && !hidden)
                            {
                                // Every define with the key is removed, so repeated entries for
                                // one name all go.
                                pDefines.RemoveAll(d => d.Key == rest.Trim());
                            }
                            break;
                        case "include":
                            if (all && !hidden)
                            {
                                // ret takes the include's result, so the value returned is that of
                                // the last include read, or Ok if there was none.
                                ret = ReadInclude(rest.Trim(), pFile, pRootPath, pIgnore, pFlags, pDefines, pNodes, pNotExisting, pResult, pDepth);
                            }
                            break;
                    }
                }
                else if (all)
                {
                    // Lines in effect, hidden ones included, are collected for the enum scan after
                    // the loop.
                    active.Append(line + "\n");
                    // A line can hold several directives, and each one is a node; nodes in a
                    // hidden block are created with the visible flag off.
                    foreach (Match d in Regex.Matches(line, @"\bSETUP_MENU(_FUNC)?\s*\(([^)]*)\)"))
                    {
                        string[] fields = d.Groups[2].Value.Split(',');
                        // Following the order name, sub menu, next menu, title tag, help id and
                        // function, five fields give a node without a function and a sixth is the
                        // function; any further fields are ignored. Fewer than five fields only
                        // add a warning.
                        if (fields.Length >= 5)
                        {
                            ProjectMenuItem node = new ProjectMenuItem(fields[0].Trim(), !hidden, fields[1].Trim(), null, fields[2].Trim(), null, fields[3].Trim(), -1, null, 0);
                            node.HelpId = fields[4].Trim();
                            node.Function = fields.Length > 5 ? fields[5].Trim() : "";
                            node.VisibilityCondition = hiddenBy;
                            // MenuDefines joins the texts of every open block, innermost first,
                            // with " && ".
                            node.MenuDefines = string.Join(" && ", Array.ConvertAll(conditions.ToArray(), c => c.Text));
                            pNodes.Add(node);
                        }
                        else
                        {
                            AddWarning(pResult, pFile + ": directive with " + fields.Length + " fields: " + d.Value);
                        }
                    }
                }
            }

            // Enum members (the string ids among them) count from 0, or from the value given.
            foreach (Match e in Regex.Matches(active.ToString(), @"\benum\b[^{;]*\{([^}]*)\}"))
            {
                // Enums are scanned only after the whole file, so a #if in the same file cannot
                // yet see their values. Each enum restarts at 0, a member with "=" takes that
                // value, and the members after it continue from there. Example: enum { A, B = 5, C
                // } gives A 0, B 5 and C 6.
                long next = 0;
                foreach (string member in e.Groups[1].Value.Split(','))
                {
                    string[] parts = member.Split('=');
                    string key = parts[0].Trim();
                    // An empty key, as after a trailing comma, is skipped without moving the
                    // count.
                    if (key != "")
                    {
                        if (parts.Length > 1)
                        {
                            next = Evaluate(parts[1], pDefines);
                        }
                        pDefines.Add(new Define(key, next, GigaTouchGlobal.DefineSource.dsEnum, pFile));
                        next++;
                    }
                }
            }

            return ret;
        }

        private static GigaTouchGlobal.RetCodes ReadInclude(string pInclude, string pFile, string pRootPath, List<string> pIgnore, List<Define> pFlags, DefinedDefines pDefines,
            List<ProjectMenuItem> pNodes, List<string> pNotExisting, TestResult pResult, int pDepth)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // Quotes and angle brackets are stripped from both ends: "\"menu.h\"" and "<menu.h>"
            // both give menu.h.
            string name = pInclude.Trim('"', '<', '>');
            string found = "";

            // The ignore list is compared with the include as written, quotes or brackets
            // included, ignoring case.
            if (pIgnore != null && pIgnore.Exists(i => i.ToUpperInvariant() == pInclude.ToUpperInvariant()))
            {
                return ret;
            }

            // The including file's folder is searched before the project root, and the first
            // folder holding the file wins.
            foreach (string folder in new string[] { Path.GetDirectoryName(pFile), pRootPath })
            {
                if (found == "" && folder != null && folder != "" && File.Exists(Path.Combine(folder, name)))
                {
                    found = Path.Combine(folder, name);
                }
            }

            // A missing include is listed once by name, and reading goes on without it.
            if (found == "")
            {
                if (!pNotExisting.Contains(name))
                {
                    pNotExisting.Add(name);
                }
            }
            else if (pDepth < 32)
            {
                // Includes nested 32 deep or more are not read, which also ends chains of files
                // that include each other.
                ret = ReadSource(found, pRootPath, pIgnore, pFlags, pDefines, pNodes, pNotExisting, pResult, pDepth + 1);
            }

            return ret;
        }

        private static bool ReferencesFlag(string pExpression, List<Define> pFlags)
        {
            // The flag key must match as a whole word: flag OPT matches "defined(OPT)" but not
            // "OPT_2".
            return pFlags != null && pFlags.Exists(f => Regex.IsMatch(pExpression, @"\b" + Regex.Escape(f.Key) + @"\b"));
        }

        /// <summary>
        /// Value of a preprocessor expression: numbers, defines (undefined ones are 0),
        /// defined(X), ! ~ - + * / % &lt;&lt; &gt;&gt; &lt; &gt; &lt;= &gt;= == != &amp; ^ | &amp;&amp; || and brackets.
        /// </summary>
        private static long Evaluate(string pExpression, DefinedDefines pDefines)
        {
            List<string> tokens = new List<string>();
            int pos = 0;

            // Tokens are tried in this order: hex numbers, decimal numbers, words, two-character
            // operators, then single characters. Anything else, spaces included, is skipped.
            foreach (Match t in Regex.Matches(pExpression, @"0[xX][0-9A-Fa-f]+|\d+|\w+|&&|\|\||==|!=|<=|>=|<<|>>|[()!~+\-*/%<>&|^]"))
            {
                tokens.Add(t.Value);
            }
            // pos is shared by reference through the recursive parse, which starts at the lowest
            // precedence level.
            return ParseBinary(tokens, ref pos, 0, pDefines);
        }

        /// <summary>
        /// Binary operators from lowest to highest precedence, one array per level, as in C: "1 | 2
        /// &amp; 3" is 1 | (2 &amp; 3), which is 3.
        /// </summary>
        private static readonly string[][] levels = new string[][]
        {
            new string[] { "||" }, new string[] { "&&" }, new string[] { "|" }, new string[] { "^" }, new string[] { "&" },
            new string[] { "==", "!=" }, new string[] { "<", ">", "<=", ">=" }, new string[] { "<<", ">>" },
            new string[] { "+", "-" }, new string[] { "*", "/", "%" }
        };

        private static long ParseBinary(List<string> pTokens, ref int pPos, int pLevel, DefinedDefines pDefines)
        {
            // Past the last level, the operand is a unary expression.
            if (pLevel == levels.Length)
            {
                return ParseUnary(pTokens, ref pPos, pDefines);
            }

            long left = ParseBinary(pTokens, ref pPos, pLevel + 1, pDefines);
            // Operators of one level fold to the left: "8 - 3 - 2" gives 3.
            while (pPos < pTokens.Count && Array.IndexOf(levels[pLevel], pTokens[pPos]) != -1)
            {
                string op = pTokens[pPos++];
                long right = ParseBinary(pTokens, ref pPos, pLevel + 1, pDefines);
                switch (op)
                {
                    // Logical and comparison operators give 1 or 0, and both sides are evaluated
                    // in every case.
                    case "||": left = (left != 0 || right != 0) ? 1 : 0; break;
                    case "&&": left = (left != 0 && right != 0) ? 1 : 0; break;
                    case "|": left = left | right; break;
                    case "^": left = left ^ right; break;
                    case "&": left = left & right; break;
                    case "==": left = left == right ? 1 : 0; break;
                    case "!=": left = left != right ? 1 : 0; break;
                    case "<": left = left < right ? 1 : 0; break;
                    case ">": left = left > right ? 1 : 0; break;
                    case "<=": left = left <= right ? 1 : 0; break;
                    case ">=": left = left >= right ? 1 : 0; break;
                    case "<<": left = left << (int)right; break;
                    case ">>": left = left >> (int)right; break;
                    case "+": left = left + right; break;
                    case "-": left = left - right; break;
                    case "*": left = left * right; break;
                    // Division or remainder by 0 gives 0 instead of throwing.
                    case "/": left = right != 0 ? left / right : 0; break;
                    case "%": left = right != 0 ? left % right : 0; break;
                }
            }
            return left;
        }

        private static long ParseUnary(List<string> pTokens, ref int pPos, DefinedDefines pDefines)
        {
            long value = 0;
            string token = pPos < pTokens.Count ? pTokens[pPos++] : "";

            switch (token)
            {
                // ! gives 1 for 0 and 0 for anything else, so "!5" is 0.
                case "!": value = ParseUnary(pTokens, ref pPos, pDefines) == 0 ? 1 : 0; break;
                case "~": value = ~ParseUnary(pTokens, ref pPos, pDefines); break;
                case "-": value = -ParseUnary(pTokens, ref pPos, pDefines); break;
                case "+": value = ParseUnary(pTokens, ref pPos, pDefines); break;
                case "(":
                    // A bracket restarts the parse at the lowest level; a missing closing bracket
                    // is tolerated.
                    value = ParseBinary(pTokens, ref pPos, 0, pDefines);
                    if (pPos < pTokens.Count && pTokens[pPos] == ")") pPos++;
                    break;
                case "defined":
                    {
                        // defined works with or without brackets: "defined X" and "defined(X)"
                        // both test X.
                        bool bracket = pPos < pTokens.Count && pTokens[pPos] == "(";
                        if (bracket) pPos++;
                        value = (pPos < pTokens.Count && pDefines.IsDefined(pTokens[pPos++])) ? 1 : 0;
                        if (bracket && pPos < pTokens.Count && pTokens[pPos] == ")") pPos++;
                    }
                    break;
                default:
                    // Example: "0x1F" gives 31.
                    if (token.StartsWith("0x") || token.StartsWith("0X"))
                        value = Convert.ToInt64(token.Substring(2), 16);
                    else if (!long.TryParse(token, out value))
                    {
                        // A word that is not a number takes its define's value, and an unknown
                        // name gives 0, as in the C preprocessor.
                        Define define = pDefines.FindDefine(token);
                        value = (define != null) ? define.IValue : 0;
                    }
                    break;
            }
            return value;
        }

        #endregion

        #region Tree and titles

        private static ProjectMenuItem FindNode(List<ProjectMenuItem> pNodes, string pName, ProjectMenuItem pFrom, TestResult pResult)
        {
            ProjectMenuItem found = null;

            // An empty name or NONE_MENU means no link and gives null silently. An unknown name
            // also gives null, but adds a warning naming the node that refers to it.
            if (pName != "" && pName != NoMenu)
            {
                // Names compare case-sensitively, and the first node with the name wins.
                found = pNodes.Find(n => n.Name == pName);
                if (found == null)
                {
                    AddWarning(pResult, pFrom.Name + " refers to a menu not defined: " + pName);
                }
            }
            return found;
        }

        /// <summary>
        /// Root at level 0 with no number; the nodes of a sub chain are one level down, numbered
        /// 1, 2, ... after their parent's number ("2.1", "2.2").
        /// </summary>
        private static void NumberNodes(ProjectMenuItem pFirst, int pLevel, string pParentNumber, TestResult pResult)
        {
            // count is local to one call, so each sub chain is numbered from 1.
            int count = 0;

            // The walk follows next links on one level and stops at a node already numbered, which
            // also ends loops in the links.
            for (ProjectMenuItem node = pFirst; node != null && !node.Used; node = node.NextTouchMenuItem)
            {
                node.Used = true;
                node.MenuLevel = pLevel;
                if (pLevel > 0)
                {
                    count++;
                    // Example: root R has sub A, A has next B, and B has sub C; R gets level 0 and
                    // no number, A gets "1", B "2" and C "2.1". Nodes on R's next chain stay at
                    // level 0 unnumbered, and each of their sub chains starts again at "1".
                    node.MenuNumber_Calculated = (pParentNumber != "" ? pParentNumber + "." : "") + count.ToString();
                }
                if (node.SubTouchMenuItem != null)
                {
                    // A sub link to a node already placed only warns; the call below stops at once
                    // because that node is Used.
                    if (node.SubTouchMenuItem.Used)
                    {
                        AddWarning(pResult, node.Name + " leads to a node already placed: " + node.SubTouchMenuItem.Name);
                    }
                    NumberNodes(node.SubTouchMenuItem, pLevel + 1, pLevel > 0 ? node.MenuNumber_Calculated : "", pResult);
                }
            }
        }

        /// <summary>
        /// A passed result named pName, added to pResults (made when null): the Prepare* steps
        /// report on it.
        /// </summary>
        private static TestResult AddResult(string pName, ref List<TestResult> pResults)
        {
            // The result starts as Passed; the calling step lowers it through AddDetail and Status
            // as it goes.
            TestResult result = new TestResult(GigaTouchGlobal.TestResultStatus.Passed, null, pName);

            if (pResults == null)
            {
                pResults = new List<TestResult>();
            }
            pResults.Add(result);
            return result;
        }

        private static void InTreeOrder(ProjectMenuItem pNode, List<ProjectMenuItem> pOrdered)
        {
            // The order is pre-order: a node, then its whole sub chain, then its next node. The
            // Contains check adds each node once and stops at loops.
            for (ProjectMenuItem node = pNode; node != null && !pOrdered.Contains(node); node = node.NextTouchMenuItem)
            {
                pOrdered.Add(node);
                InTreeOrder(node.SubTouchMenuItem, pOrdered);
            }
        }

        private static string HelpIdOfTag(HelpDictionaryXml pDictionary, string pTag)
        {
            // Tags compare exactly, and the first entry with the tag is used.
            HelpDictionaryEntryXml entry = pDictionary.Entries.Find(e => e.Tag == pTag);

            if (entry == null)
            {
                // An unknown tag gets an entry with help id "0", added to the dictionary passed
                // in, so that dictionary grows by one entry per new tag.
                entry = new HelpDictionaryEntryXml(pTag, "0");
                pDictionary.Entries.Add(entry);
            }
            return entry.HelpId;
        }

        /// <summary>
        /// The id of each title tag is its enum value; the title is the string at that position in
        /// the language file (the C string literals of the file in order).
        /// </summary>
        private static void ReadTitles(List<ProjectMenuItem> pNodes, DefinedDefines pDefines, string pStringsPath, List<ProjectLanguageInfo> pLanguages, TestResult pResult)
        {
            List<List<string>> tables = new List<List<string>>();
            long id = -1;

            // tables[l] follows pLanguages[l], so titles come out in language order.
            for (int l = 0; pLanguages != null && l < pLanguages.Count; l++)
            {
                tables.Add(ReadStringTable(Path.Combine(pStringsPath ?? "", pLanguages[l].FileName), pResult));
            }

            foreach (ProjectMenuItem node in pNodes)
            {
                node.MenuTitles = new List<string>();
                // A tag with no define leaves MenuTitleId as the node had it and only adds a
                // warning.
                if (pDefines.FindDefine(node.MenuTitleTag) != null && pDefines.GetDefineValue(node.MenuTitleTag, out id) == GigaTouchGlobal.RetCodes.Ok)
                {
                    node.MenuTitleId = (int)id;
                }
                else
                {
                    AddWarning(pResult, node.Name + ": title tag without value: " + node.MenuTitleTag);
                }
                foreach (List<string> table in tables)
                {
                    // Example: a title tag with enum value 3 takes the fourth literal of each
                    // language file, unescaped; when that file has fewer than four literals, the
                    // title is the tag itself.
                    node.MenuTitles.Add(node.MenuTitleId >= 0 && node.MenuTitleId < table.Count ? Regex.Unescape(table[node.MenuTitleId]) : node.MenuTitleTag);
                }
            }
        }

        /// <summary>
        /// The strings of a language file: its C string literals in order, as written (escapes
        /// kept). A file not found gives an empty table and a warning.
        /// </summary>
        private static List<string> ReadStringTable(string pFile, TestResult pResult)
        {
            List<string> table = new List<string>();

            if (File.Exists(pFile))
            {
                // Comments are removed entirely here, since only the literals matter; Singleline
                // lets block comments cross lines.
                string text = Regex.Replace(File.ReadAllText(pFile, Encoding.Default), @"/\*.*?\*/|//[^\n]*", "", RegexOptions.Singleline);
                // A literal runs from one double quote to the next unescaped one, so an escaped
                // quote stays inside. Example: the literal "a\"b" yields a\"b, with the escape
                // kept.
                foreach (Match s in Regex.Matches(text, "\"((?:[^\"\\\\]|\\\\.)*)\""))
                {
                    table.Add(s.Groups[1].Value);
                }
            }
            else
            {
                AddWarning(pResult, "Language file not found: " + pFile);
            }
            return table;
        }

        #endregion

        #region Helpers

        private static List<ProjectConfigurationXml> Projects()
        {
            List<ProjectConfigurationXml> projects = null;

            // Each level of the configuration is checked for null, so a configuration that is not
            // loaded gives an empty list instead of throwing.
            if (Program.ProjectsConfig != null && Program.ProjectsConfig.Projects != null && Program.ProjectsConfig.Projects.Projects != null)
            {
                projects = Program.ProjectsConfig.Projects.Projects.Projects;
            }
            return projects ?? new List<ProjectConfigurationXml>();
        }

        private static ProjectConfigurationXml FindProject(string pProjectId)
        {
            // Returns the first project whose name equals pProjectId ignoring case, or null when
            // none matches.
            return Projects().Find(p => p.Name.ToUpperInvariant() == (pProjectId ?? "").ToUpperInvariant());
        }

        /// <summary>
        /// Indexes of the selected languages, or of all of them when none is selected.
        /// </summary>
        private static List<int> SelectedLanguages(List<ProjectLanguageInfo> pLanguages)
        {
            List<int> selected = new List<int>();

            for (int i = 0; pLanguages != null && i < pLanguages.Count; i++)
            {
                // Selected languages keep their order in pLanguages.
                if (pLanguages[i].Selected)
                {
                    selected.Add(i);
                }
            }
            if (selected.Count == 0)
            {
                for (int i = 0; pLanguages != null && i < pLanguages.Count; i++)
                {
                    selected.Add(i);
                }
            }
            if (selected.Count == 0)
            {
                // Even with no languages, index 0 is returned, so a flowchart is still drawn once
                // in language 0.
                selected.Add(0);
            }
            return selected;
        }

        private static void AddWarning(TestResult pResult, string pDetail)
        {
            // Only a Passed result becomes Warnings, so a result already at Errors keeps that
            // status; the detail is added either way.
            if (pResult.Status == GigaTouchGlobal.TestResultStatus.Passed)
            {
                pResult.Status = GigaTouchGlobal.TestResultStatus.Warnings;
            }
            pResult.AddDetail(pDetail);
        }

        private static GigaTouchGlobal.RetCodes WriteLines(string pFile, List<string> pLines)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // The target folder is created first when it is missing; if that fails, the export is
            // skipped and the failure is returned.
            if (!SystemUtil.FolderExists(SystemUtil.GetFilePath(pFile)))
            {
                ret = SystemUtil.CreateFolder(SystemUtil.GetFilePath(pFile), false);
            }
            if (ret == GigaTouchGlobal.RetCodes.Ok)
            {
                // The lines go to ImportExportManager.ExportToXls under the file name as given.
                ret = ImportExportManager.ExportToXls(pFile, pLines);
            }
            return ret;
        }

        #endregion
    }
}
