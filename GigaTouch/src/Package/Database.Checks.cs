/*
 * Validates a package database in ordered steps and turns the outcome into user-facing test
 * results and repository summary nodes. FullCheck and FastCheck pass a single RetCodes value
 * through path setup, version, structure and open checks. Each step runs only while that code is
 * still Ok, and Program.CancelOperationRequested is polled between steps. FullCheck then adds
 * syntax, schema, load and ready steps. CheckDatabaseProblems walks the loaded products,
 * categories, promotions and planograms and lists elements with a bad status or with references to
 * missing products or categories. SolveDatabaseProblems flattens the issues from its other
 * overload into message strings.
 */
using System;
using System.Text;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Excel;
using System.Windows;
using System.Windows.Controls;
       
using System.Collections.Generic;
using GigaTouch.XmlConversion.Products;
using GigaTouch.XmlConversion.Categories;
using GigaTouch.XmlConversion.Planogram;
using GigaTouch.XmlConversion.Promotions;
using GigaTouch.Localization;
using GigaTouch.GTGlobal;

namespace GigaTouch.Package
{
    using static GigaTouchGlobal;

    #region Database

    public partial class Database
    {
        #region Check methods

        #region Full check
        /// <summary>
        /// Parse the entire database contents
        /// </summary>
        /// <returns>The results code</returns>
        public static RetCodes FullCheck(Database pDatabase, string pFullDatabaseName, bool pErrorInMessages, out DatabaseRepositorySubNode pDatabaseSubNode, out PlanogramRepositorySubNode pPlanogramSubNode, out List<TestResult> pResults)
        {
            // This single return code gates every later step. Each block runs only while the code
            // is Ok, so the first failing step stops the chain. That step's code is what the
            // caller sees unless the closing logic remaps it.
            RetCodes tmpReturnCode = RetCodes.Ok;
            // Holds the detail messages of the step currently running. A step that records a
            // failure renews it, so one step's messages are not listed under another step's title.
            List<string> errorMessages = new List<string>();
            TestResult tmpTestResult = null;

            // Set by each step that records a TestResult. It drives the final remapping to
            // TestNotPassed or FailButTraced and the Error status of the sub-nodes.
            bool anyTestHasNotPass = false;
            // Becomes true only when this method builds its own Database from pFullDatabaseName.
            // It is the condition for the Close call at the end, so a database passed in already
            // opened is left open for the caller.
            bool databaseAlreadyOpened = false;

            pResults = new List<TestResult>();
            pDatabaseSubNode = null;
            pPlanogramSubNode = null;
            pResults = new List<TestResult>();

            try
            {
                // A null database, or one not yet opened, is rebuilt from pFullDatabaseName and
                // put through the path, version, structure and open checks. An opened instance
                // skips straight to the syntax checks, and pFullDatabaseName is then not used.
                if (pDatabase == null || pDatabase.statusOpened == false)
                {
                    databaseAlreadyOpened = true;

                    string tmpDbName;
                    if (pFullDatabaseName.EndsWith("bin") == false)
                    {
                        tmpDbName = SystemUtil.GetFileName_Ext(pFullDatabaseName);
                    }
                    else
                    {
                        tmpDbName = SystemUtil.GetFileName_noExt(pFullDatabaseName);
                    }
                    string tmpRepPath = SystemUtil.GetFilePath(pFullDatabaseName);

                    // The new instance receives the database name and a temporary file path from
                    // TemporaryFilesManager. Only the local pDatabase is replaced, so the caller's
                    // own reference does not change.
                    pDatabase = new Database(pFullDatabaseName, TemporaryFilesManager.TempFileNameWithPath);

                    // Operation can be cancelled
                    if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        // Cancellation only replaces an Ok code, so an error already produced by
                        // an earlier step is kept instead of being reported as OperationCancelled.
                        tmpReturnCode = RetCodes.OperationCancelled;
                    }

                    #region SetPaths

                    if (tmpReturnCode == RetCodes.Ok)
                    {
                        // A SetPaths failure is handled differently from the later steps. Its
                        // Problem and Solution text goes only into errorMessages, and no
                        // TestResult is added nor anyTestHasNotPass set. The caller therefore gets
                        // the SetPaths code with an empty pResults, unless that code is
                        // DatabaseNotFound, which the end of the method turns into Ok.
                        tmpReturnCode = pDatabase.SetPaths(pFullDatabaseName);
                        if (tmpReturnCode != RetCodes.Ok)
                        {
                            if (errorMessages.Count > 0)
                            {
                                errorMessages.Add(Environment.NewLine);
                            }
                            errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(tmpReturnCode));
                            errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(tmpReturnCode) + Environment.NewLine);
                            errorMessages.AddRange(errorMessages);
                        }
                    }

                    // Operation can be cancelled
                    if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        tmpReturnCode = RetCodes.OperationCancelled;
                    }

                    #endregion

                    #region IsValidVersion

                    if (tmpReturnCode == RetCodes.Ok)
                    {
                        // IsValidVersion hands back its own message list through the out
                        // parameter, replacing errorMessages. On failure the result holds the
                        // Problem and Solution text for the returned code, followed by those
                        // messages.
                        tmpReturnCode = pDatabase.IsValidVersion(out errorMessages);
                        if (tmpReturnCode != RetCodes.Ok)
                        {
                            anyTestHasNotPass = true;
                            tmpTestResult = new TestResult();
                            // Titles come from LocalizationManager keys, so each failing step
                            // appears under a translated heading rather than under its RetCodes
                            // name.
                            tmpTestResult.Title = LocalizationManager.GetString("DatabaseOperation_VersionCheck");
                            tmpTestResult.AddDetail(DefaultString_Problem + ": " + RetCodesToString(tmpReturnCode));
                            tmpTestResult.AddDetail(DefaultString_Solution + ": " + RetCodesToSolution(tmpReturnCode) + Environment.NewLine);
                            tmpTestResult.AddDetails(errorMessages);
                            tmpTestResult.Status = TestResultStatus.Errors;
                            pResults.Add(tmpTestResult);
                            tmpTestResult = null;
                            errorMessages = new List<string>();
                        }
                    }

                    // Operation can be cancelled
                    if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        tmpReturnCode = RetCodes.OperationCancelled;
                    }

                    #endregion

                    #region IsValidStructure

                    if (tmpReturnCode == RetCodes.Ok)
                    {
                        // DatabaseNotFound from the structure check is not recorded as a test
                        // failure, but it still stops the chain because it is not Ok. For example,
                        // if the structure check returns DatabaseNotFound, Open is skipped and so
                        // are syntax and load. pResults stays empty and both sub-nodes stay null.
                        // The code becomes Ok near the end, and Close then supplies the returned
                        // code.
                        tmpReturnCode = pDatabase.IsValidStructure(out errorMessages);
                        if (tmpReturnCode != RetCodes.Ok && tmpReturnCode != RetCodes.DatabaseNotFound)
                        {
                            anyTestHasNotPass = true;
                            tmpTestResult = new TestResult();
                            // Unlike the version and open steps, a structure failure lists only
                            // the check's own messages, without the Problem/Solution header.
                            tmpTestResult.Title = LocalizationManager.GetString("DatabaseOperation_StructureCheck");
                            tmpTestResult.AddDetails(errorMessages);
                            tmpTestResult.Status = TestResultStatus.Errors;
                            pResults.Add(tmpTestResult);
                            tmpTestResult = null;
                            errorMessages = new List<string>();
                        }
                    }

                    #endregion

                    // Operation can be cancelled
                    if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        tmpReturnCode = RetCodes.OperationCancelled;
                    }

                    // Open database
                    if (tmpReturnCode == RetCodes.Ok)
                    {
                        // Open is called with both flags true. A failure is reported like the
                        // version check, with Problem/Solution text derived from the returned code
                        // followed by Open's own messages.
                        tmpReturnCode = pDatabase.Open(true, true, out errorMessages);
                        if (tmpReturnCode != RetCodes.Ok)
                        {
                            anyTestHasNotPass = true;
                            tmpTestResult = new TestResult();
                            tmpTestResult.Title = LocalizationManager.GetString("DatabaseOperation_Open");
                            tmpTestResult.AddDetail(DefaultString_Problem + ": " + RetCodesToString(tmpReturnCode));
                            tmpTestResult.AddDetail(DefaultString_Solution + ": " + RetCodesToSolution(tmpReturnCode) + Environment.NewLine);
                            tmpTestResult.AddDetails(errorMessages);
                            tmpTestResult.Status = TestResultStatus.Errors;
                            pResults.Add(tmpTestResult);
                            tmpTestResult = null;
                            errorMessages = new List<string>();
                        }
                    }
                }

                #region Reading files

                // Operation can be cancelled
                if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                {
                    tmpReturnCode = RetCodes.OperationCancelled;
                }

                // No previous error?
                if (tmpReturnCode == RetCodes.Ok)
                {
                    // The syntax check runs both for a freshly opened database and for an already
                    // opened instance supplied by the caller. For the supplied instance it is the
                    // first check performed.
                    tmpReturnCode = pDatabase.IsValidSyntax(out errorMessages);
                    if (tmpReturnCode != RetCodes.Ok)
                    {
                        anyTestHasNotPass = true;
                        tmpTestResult = new TestResult();
                        tmpTestResult.Title = LocalizationManager.GetString("DatabaseOperation_SyntaxCheck");
                        tmpTestResult.AddDetails(errorMessages);
                        tmpTestResult.Status = TestResultStatus.Errors;
                        pResults.Add(tmpTestResult);
                        tmpTestResult = null;
                        errorMessages = new List<string>();
                    }

                    // Operation can be cancelled
                    if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        tmpReturnCode = RetCodes.OperationCancelled;
                    }

                    // The schema check runs only in command-line mode, and only while the syntax
                    // and cancel checks have left tmpReturnCode Ok.
                    if (tmpReturnCode == RetCodes.Ok && Program.CommandLineMode)
                    {
                        // Schema failures are recorded like syntax failures, listing only the
                        // check's own messages.
                        tmpReturnCode = pDatabase.IsValidSchema(out errorMessages);
                        if (tmpReturnCode != RetCodes.Ok)
                        {
                            anyTestHasNotPass = true;
                            tmpTestResult = new TestResult();
                            tmpTestResult.Title = LocalizationManager.GetString("DatabaseOperation_SchemaCheck");
                            tmpTestResult.AddDetails(errorMessages);
                            tmpTestResult.Status = TestResultStatus.Errors;
                            pResults.Add(tmpTestResult);
                            tmpTestResult = null;
                            errorMessages = new List<string>();
                        }
                    }
                }

                // Operation can be cancelled
                if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                {
                    tmpReturnCode = RetCodes.OperationCancelled;
                }

                // The XML files are parsed and their contents are copied into the program for their easy managing
                if (tmpReturnCode == RetCodes.Ok)
                {
                    // Load also runs with both flags true and is the last step that can record a
                    // TestResult. Any failure after this point, from SetReady or Close, reaches
                    // the caller only as a return code.
                    tmpReturnCode = pDatabase.Load(true, true, out errorMessages);
                    if (tmpReturnCode != RetCodes.Ok)
                    {
                        anyTestHasNotPass = true;
                        tmpTestResult = new TestResult();
                        tmpTestResult.Title = LocalizationManager.GetString("DatabaseOperation_Load");
                        tmpTestResult.AddDetail(DefaultString_Problem + ": " + RetCodesToString(tmpReturnCode));
                        tmpTestResult.AddDetail(DefaultString_Solution + ": " + RetCodesToSolution(tmpReturnCode) + Environment.NewLine);
                        tmpTestResult.AddDetails(errorMessages);
                        tmpTestResult.Status = TestResultStatus.Errors;
                        pResults.Add(tmpTestResult);
                        tmpTestResult = null;
                        errorMessages = new List<string>();
                    }
                }

                #endregion

                // Operation can be cancelled
                if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                {
                    tmpReturnCode = RetCodes.OperationCancelled;
                }

                // Set database as ready
                if (tmpReturnCode == RetCodes.Ok)
                {
                    // SetReady's code replaces the Ok code, so if it fails the sub-nodes below are
                    // not built.
                    tmpReturnCode = pDatabase.SetReady();
                }
                else if (pErrorInMessages && tmpReturnCode != RetCodes.OperationCancelled)
                {
                    // This remapping applies only when the caller asked for errors in messages and
                    // the run was not cancelled. With recorded test failures, super users get
                    // TestNotPassed and other users get FailButTraced. Example: for a non-super
                    // user whose version check fails, pResults holds one TestResult and
                    // FailButTraced is returned. Without recorded failures, the failing step's own
                    // code is kept.
                    if (anyTestHasNotPass)
                    {
                        if (Program.SuperUser)
                        {
                            tmpReturnCode = RetCodes.TestNotPassed;
                        }
                        else
                        {
                            tmpReturnCode = RetCodes.FailButTraced;
                        }
                    }
                    else
                    {
                        if (tmpReturnCode == RetCodes.Ok)
                        {
                            tmpReturnCode = RetCodes.FailButTraced;
                        }
                    }
                }

                // The sub-nodes are built only on an Ok run. They copy the structure version and
                // machine type of the product, category and promotion sections. Their status
                // follows anyTestHasNotPass, which also switches the return code to TestNotPassed
                // when it is set.
                if (tmpReturnCode == RetCodes.Ok)
                {
                    pDatabaseSubNode = new DatabaseRepositorySubNode();
                    pDatabaseSubNode.ProductStructureVersion = pDatabase.ProductStructureVersion;
                    pDatabaseSubNode.ProductMachineType = pDatabase.ProductMachineType;
                    pDatabaseSubNode.CategoryStructureVersion = pDatabase.CategoryStructureVersion;
                    pDatabaseSubNode.CategoryMachineType = pDatabase.CategoryMachineType;
                    pDatabaseSubNode.PromotionStructureVersion = pDatabase.PromotionStructureVersion;
                    pDatabaseSubNode.PromotionMachineType = pDatabase.PromotionMachineType;

                    if (anyTestHasNotPass)
                    {
                        tmpReturnCode = RetCodes.TestNotPassed;
                        pDatabaseSubNode.Status = PackageSubPackageStatus.Error;
                    }
                    else
                    {
                        pDatabaseSubNode.Status = PackageSubPackageStatus.Ok;
                    }

                    // A planogram sub-node exists only when the database reports planograms. Its
                    // machine type and structure version are both read with the fixed code "00",
                    // and its status follows the same flag as the database node. On any non-Ok run
                    // both out nodes remain null.
                    if (pDatabase.HasPlanograms)
                    {
                        pPlanogramSubNode = new PlanogramRepositorySubNode();
                        pPlanogramSubNode.MachineType = pDatabase.PlanogramMachineTypeFromCode("00");
                        pPlanogramSubNode.StructureVersion = pDatabase.PlanogramStructureVersionFromCode("00");
                        if (anyTestHasNotPass)
                        {
                            pPlanogramSubNode.Status = PackageSubPackageStatus.Error;
                        }
                        else
                        {
                            pPlanogramSubNode.Status = PackageSubPackageStatus.Ok;
                        }
                    }
                }
                else if (tmpReturnCode == RetCodes.DatabaseNotFound)
                {   // DatabaseNotFound is Ok
                    // Only DatabaseNotFound is turned into success. Every other non-Ok code is
                    // returned as it stands after the remapping above.
                    tmpReturnCode = RetCodes.Ok;
                }

                if (databaseAlreadyOpened && tmpReturnCode == RetCodes.Ok)
                {
                    // Close runs only for an instance this method created, and only on an Ok run.
                    // Its code becomes the return value, so a close failure is reported even after
                    // all checks passed. On a failed run the created instance is not closed here.
                    tmpReturnCode = pDatabase.Close();
                }
            }
            catch (Exception ex)
            {
                // An exception ends the run, and the code from WriteException is returned.
                // pResults keeps whatever TestResults were added before the throw, and each
                // sub-node keeps the value it held at that moment.
                tmpReturnCode = WriteException(ex);
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Parse the entire databases contents, but it does not parse product or category links, promotion elements and planogram positions
        /// </summary>
        /// <returns>The results code</returns>
        public RetCodes FastCheck(out List<TestResult> pResults)
        {
            // The static overload's out parameters require these sub-nodes, but they are discarded
            // here and only the test results reach the caller.
            DatabaseRepositorySubNode tmpDatabaseSubNode = null;
            PlanogramRepositorySubNode tmpPlanogramSubNode = null;

            // Passes this instance with its RepositoryPath and pErrorInMessages set to true. An
            // already opened instance skips every check and goes straight to building the
            // sub-nodes. It then returns Ok with no test results and is not closed.
            return FastCheck(this, this.RepositoryPath, true, out tmpDatabaseSubNode, out tmpPlanogramSubNode, out pResults);
        }
        /// <summary>
        /// Parse the entire databases contents, but it does not parse product or category links, promotion elements and planogram positions
        /// </summary>
        /// <returns>The results code</returns>
        public static RetCodes FastCheck(string pFullDatabaseName, bool pErrorInMessages, out DatabaseRepositorySubNode pDatabaseSubNode, out PlanogramRepositorySubNode pPlanogramSubNode, out List<TestResult> pResults)
        {
            // A null database forces the full overload to build and open its own instance from the
            // given name, and to close it when the run ends Ok.
            return FastCheck((Database)null, pFullDatabaseName, pErrorInMessages, out pDatabaseSubNode, out pPlanogramSubNode, out pResults);
        }
        /// <summary>
        /// Parse the entire databases contents, but it does not parse product or category links, promotion elements and planogram positions
        /// </summary>
        /// <returns>The results code</returns>
        public static RetCodes FastCheck(Database pDatabase, string pFullDatabaseName, bool pErrorInMessages, out DatabaseRepositorySubNode pDatabaseSubNode, out PlanogramRepositorySubNode pPlanogramSubNode, out List<TestResult> pResults)
        {
            // Follows FullCheck's path, version, structure and open steps with the same gating and
            // the same kind of results, but stops after opening. No syntax, schema, load or
            // SetReady step runs, and pErrorInMessages has no effect on the returned code.
            RetCodes tmpReturnCode = RetCodes.Ok;
            List<string> errorMessages = new List<string>();
            TestResult tmpTestResult = null;

            bool anyTestHasNotPass = false;
            bool databaseAlreadyOpened = false;

            pDatabaseSubNode = null;
            pPlanogramSubNode = null;
            pResults = new List<TestResult>();

            try
            {
                // Same split as FullCheck: an already opened instance skips every check below and
                // goes straight to building the sub-nodes.
                if (pDatabase == null || pDatabase.statusOpened == false)
                {
                    databaseAlreadyOpened = true;

                    string tmpDbName;
                    if (pFullDatabaseName.EndsWith("bin") == false)
                    {
                        tmpDbName = SystemUtil.GetFileName_Ext(pFullDatabaseName);
                    }
                    else
                    {
                        tmpDbName = SystemUtil.GetFileName_noExt(pFullDatabaseName);
                    }
                    string tmpRepPath = SystemUtil.GetFilePath(pFullDatabaseName);

                    pDatabase = new Database(pFullDatabaseName, TemporaryFilesManager.TempFileNameWithPath);

                    // Operation can be cancelled
                    if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        tmpReturnCode = RetCodes.OperationCancelled;
                    }

                    #region SetPaths

                    if (tmpReturnCode == RetCodes.Ok)
                    {
                        // As in FullCheck, a SetPaths failure records no TestResult and leaves
                        // anyTestHasNotPass false. The caller sees only its return code.
                        tmpReturnCode = pDatabase.SetPaths(pFullDatabaseName);
                        if (tmpReturnCode != RetCodes.Ok)
                        {
                            if (errorMessages.Count > 0)
                            {
                                errorMessages.Add(Environment.NewLine);
                            }
                            errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(tmpReturnCode));
                            errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(tmpReturnCode) + Environment.NewLine);
                            errorMessages.AddRange(errorMessages);
                        }
                    }

                    // Operation can be cancelled
                    if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        tmpReturnCode = RetCodes.OperationCancelled;
                    }

                    #endregion

                    #region IsValidVersion

                    if (tmpReturnCode == RetCodes.Ok)
                    {
                        tmpReturnCode = pDatabase.IsValidVersion(out errorMessages);
                        if (tmpReturnCode != RetCodes.Ok)
                        {
                            anyTestHasNotPass = true;
                            tmpTestResult = new TestResult();
                            tmpTestResult.Title = LocalizationManager.GetString("DatabaseOperation_VersionCheck");
                            tmpTestResult.AddDetail(DefaultString_Problem + ": " + RetCodesToString(tmpReturnCode));
                            tmpTestResult.AddDetail(DefaultString_Solution + ": " + RetCodesToSolution(tmpReturnCode) + Environment.NewLine);
                            tmpTestResult.AddDetails(errorMessages);
                            tmpTestResult.Status = TestResultStatus.Errors;
                            pResults.Add(tmpTestResult);
                            tmpTestResult = null;
                            errorMessages = new List<string>();
                        }
                    }

                    // Operation can be cancelled
                    if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        tmpReturnCode = RetCodes.OperationCancelled;
                    }

                    #endregion

                    #region IsValidStructure

                    if (tmpReturnCode == RetCodes.Ok)
                    {
                        tmpReturnCode = pDatabase.IsValidStructure(out errorMessages);
                        // DatabaseNotFound is exempt from recording here too. It is turned into Ok
                        // further down, leaving both sub-nodes null.
                        if (tmpReturnCode != RetCodes.Ok && tmpReturnCode != RetCodes.DatabaseNotFound)
                        {
                            anyTestHasNotPass = true;
                            tmpTestResult = new TestResult();
                            tmpTestResult.Title = LocalizationManager.GetString("DatabaseOperation_StructureCheck");
                            tmpTestResult.AddDetails(errorMessages);
                            tmpTestResult.Status = TestResultStatus.Errors;
                            pResults.Add(tmpTestResult);
                            tmpTestResult = null;
                            errorMessages = new List<string>();
                        }
                    }

                    #endregion

                    // Operation can be cancelled
                    if (tmpReturnCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        tmpReturnCode = RetCodes.OperationCancelled;
                    }

                    // Open database
                    if (tmpReturnCode == RetCodes.Ok)
                    {
                        // Open is the last step in this method that can record a TestResult. The
                        // sub-nodes are filled from the version and machine-type properties as
                        // they stand after opening, without the Load step that FullCheck runs.
                        tmpReturnCode = pDatabase.Open(true, true, out errorMessages);
                        if (tmpReturnCode != RetCodes.Ok)
                        {
                            anyTestHasNotPass = true;
                            tmpTestResult = new TestResult();
                            tmpTestResult.Title = LocalizationManager.GetString("DatabaseOperation_Open");
                            tmpTestResult.AddDetail(DefaultString_Problem + ": " + RetCodesToString(tmpReturnCode));
                            tmpTestResult.AddDetail(DefaultString_Solution + ": " + RetCodesToSolution(tmpReturnCode) + Environment.NewLine);
                            tmpTestResult.AddDetails(errorMessages);
                            tmpTestResult.Status = TestResultStatus.Errors;
                            pResults.Add(tmpTestResult);
                            tmpTestResult = null;
                            errorMessages = new List<string>();
                        }
                    }
                }

                // There is no remapping step here, so a failing step's own code is returned
                // directly. For example, a version failure returns the code from IsValidVersion
                // rather than FailButTraced.
                if (tmpReturnCode == RetCodes.Ok)
                {
                    pDatabaseSubNode = new DatabaseRepositorySubNode();
                    pDatabaseSubNode.ProductStructureVersion = pDatabase.ProductStructureVersion;
                    pDatabaseSubNode.ProductMachineType = pDatabase.ProductMachineType;
                    pDatabaseSubNode.CategoryStructureVersion = pDatabase.CategoryStructureVersion;
                    pDatabaseSubNode.CategoryMachineType = pDatabase.CategoryMachineType;
                    pDatabaseSubNode.PromotionStructureVersion = pDatabase.PromotionStructureVersion;
                    pDatabaseSubNode.PromotionMachineType = pDatabase.PromotionMachineType;

                    if (anyTestHasNotPass)
                    {
                        tmpReturnCode = RetCodes.TestNotPassed;
                        pDatabaseSubNode.Status = PackageSubPackageStatus.Error;
                    }
                    else
                    {
                        pDatabaseSubNode.Status = PackageSubPackageStatus.Ok;
                    }

                    if (pDatabase.HasPlanograms)
                    {
                        pPlanogramSubNode = new PlanogramRepositorySubNode();
                        pPlanogramSubNode.MachineType = pDatabase.PlanogramMachineTypeFromCode("00");
                        pPlanogramSubNode.StructureVersion = pDatabase.PlanogramStructureVersionFromCode("00");
                        if (anyTestHasNotPass)
                        {
                            pPlanogramSubNode.Status = PackageSubPackageStatus.Error;
                        }
                        else
                        {
                            pPlanogramSubNode.Status = PackageSubPackageStatus.Ok;
                        }
                    }
                }
                else if (tmpReturnCode == RetCodes.DatabaseNotFound)
                {   // DatabaseNotFound is Ok
                    // As in FullCheck, DatabaseNotFound becomes Ok with no sub-nodes, and Close
                    // then supplies the returned code.
                    tmpReturnCode = RetCodes.Ok;
                }

                if (databaseAlreadyOpened && tmpReturnCode == RetCodes.Ok)
                {
                    // The instance is closed only if this method created it and the run is Ok, and
                    // Close's code is what the caller receives.
                    tmpReturnCode = pDatabase.Close();
                }
            }
            catch (Exception ex)
            {
                tmpReturnCode = WriteException(ex);
            }

            return tmpReturnCode;
        }

        #endregion

        #region CheckDatabaseProblems
        /// <summary>
        /// Check for database issues that may be solved or provoke a DatabaseObject settings modification
        /// </summary>
        public RetCodes CheckDatabaseProblems(out List<DatabaseIssue> pIssues)
        {
            // Each section is examined only if it is loaded; a null section is skipped and
            // contributes no issues.
            RetCodes tmpReturnCode = RetCodes.Ok;

            DatabaseElementStatus tmpStatus = DatabaseElementStatus.Available;
            pIssues = new List<DatabaseIssue>();

            try
            {
                #region Products
                if (Products != null)
                {
                    // Product links are refreshed against the current category list before any
                    // product status is computed, so GetStatus sees links that match the
                    // categories. This call reads Categories.Categories, so categories must be
                    // loaded whenever products are.
                    Products.UpdateLinks(Categories.Categories);

                    for (int i = 0; i < Products.Products.Count; i++)
                    {
                        // GetStatus receives the category section, whether the product's code is
                        // unique among products, and the product's first description text. Text
                        // ids are the element Id plus the first id of that text block. For
                        // example, with Descriptions1FirstId at 1000, a product with Id 5 reads
                        // text 1005.
                        tmpStatus = Products.Products[i].GetStatus(Categories, false,
                            Products.ProductCodeIsUnique(Products.Products[i].Code), this.GetText(Products.Products[i].Id + Products.Descriptions1FirstId));

                        if (tmpStatus != DatabaseElementStatus.Available)
                        {
                            // An issue is added only for a status other than Available. It carries
                            // the product code, the product's name text, empty reference fields
                            // and the DoNothing solution.
                            pIssues.Add(new DatabaseIssue(PackageContentType.ProductSettings, tmpStatus, Products.Products[i].Code, this.GetText(Products.Products[i].Id + Products.NamesFirstId), "", "", DatabaseElementSolution.DoNothing));
                        }
                    }
                }
                #endregion Products
                #region Categories
                if (Categories != null)
                {
                    for (int i = 0; i < Categories.Categories.Count; i++)
                    {
                        // Categories are checked against the product section and against the
                        // uniqueness of their own code. CodeGT serves as the category code both
                        // for that test and in the issue.
                        tmpStatus = Categories.Categories[i].GetStatus(this.Products, false,
                            Categories.CategoryCodeIsUnique(Categories.Categories[i].CodeGT), this.GetText(Categories.Categories[i].Id + Categories.NamesFirstId));

                        if (tmpStatus != DatabaseElementStatus.Available)
                        {
                            pIssues.Add(new DatabaseIssue(PackageContentType.CategorySettings, tmpStatus, Categories.Categories[i].CodeGT, this.GetText(Categories.Categories[i].Id + Categories.NamesFirstId), "", "", DatabaseElementSolution.DoNothing));
                        }
                    }


                    // "bad product links" detection

                    for (int i = 0; i < Categories.Categories.Count; i++)
                    {
                        // Each category link whose code does not resolve through GetProduct yields
                        // a separate issue naming the link's Id and code. These come on top of any
                        // status issue from the loop above, so a category with three dangling
                        // links adds at least three entries.
                        if (Categories.Categories[i].Links != null)
                        {
                            for (int j = 0; j < Categories.Categories[i].Links.Count; j++)
                            {
                                if (this.GetProduct(Categories.Categories[i].Links[j].Code) == null)
                                {
                                    pIssues.Add(new DatabaseIssue(PackageContentType.CategorySettings,
                                        DatabaseElementStatus.Error_Category_BadProdReference,
                                        Categories.Categories[i].CodeGT, this.GetText(Categories.Categories[i].Id + Categories.NamesFirstId),
                                        Categories.Categories[i].Links[j].Code, LocalizationManager.GetString("Link") + ": " + Categories.Categories[i].Links[j].Id + " " + Categories.Categories[i].Links[j].Code,
                                        DatabaseElementSolution.DoNothing));
                                }
                            }
                        }
                    }
                }
                #endregion Categories

                #region Promotions
                if (Promotions != null)
                {
                    for (int i = 0; i < Promotions.Promotions.Count; i++)
                    {
                        // Promotion status depends on both the product and category sections plus
                        // code uniqueness. Unlike products and categories, no text argument is
                        // passed.
                        tmpStatus = Promotions.Promotions[i].GetStatus(Products, Categories, Promotions.PromotionCodeIsUnique(Promotions.Promotions[i].Code));

                        if (tmpStatus != DatabaseElementStatus.Available)
                        {
                            pIssues.Add(new DatabaseIssue(PackageContentType.PromotionSettings, tmpStatus, Promotions.Promotions[i].Code, this.GetText(Promotions.Promotions[i].Id + Promotions.NamesFirstId), "", "", DatabaseElementSolution.DoNothing));
                        }
                    }


                    // "bad product links" detection

                    for (int i = 0; i < Promotions.Promotions.Count; i++)
                    {
                        if (Promotions.Promotions[i].Elements != null)
                        {
                            for (int j = 0; j < Promotions.Promotions[i].Elements.Count; j++)
                            {
                                // Only elements of type P are looked up as products here. Type C
                                // elements are looked up as categories in the next loop, and
                                // elements of any other type are not checked for references.
                                if (Promotions.Promotions[i].Elements[j].ElementType == PromotionElementType.P)
                                {
                                    if (this.GetProduct(Promotions.Promotions[i].Elements[j].Code) == null)
                                    {
                                        pIssues.Add(new DatabaseIssue(PackageContentType.PromotionSettings,
                                            DatabaseElementStatus.Error_Promotion_BadProdReference,
                                            Promotions.Promotions[i].Code, this.GetText(Promotions.Promotions[i].Id + Promotions.NamesFirstId),
                                            Promotions.Promotions[i].Elements[j].Code, LocalizationManager.GetString("Element") + ": " + Promotions.Promotions[i].Elements[j].Id + " " + Promotions.Promotions[i].Elements[j].Code,
                                            DatabaseElementSolution.DoNothing));
                                    }
                                }
                            }
                        }
                    }


                    // "bad category links" detection

                    for (int i = 0; i < Promotions.Promotions.Count; i++)
                    {
                        if (Promotions.Promotions[i].Elements != null)
                        {
                            for (int j = 0; j < Promotions.Promotions[i].Elements.Count; j++)
                            {
                                if (Promotions.Promotions[i].Elements[j].ElementType == PromotionElementType.C)
                                {
                                    // Each type C element whose code does not resolve through
                                    // GetCategory yields its own bad-category issue, keyed by the
                                    // promotion code and naming the element's Id and code.
                                    if (this.GetCategory(Promotions.Promotions[i].Elements[j].Code) == null)
                                    {
                                        pIssues.Add(new DatabaseIssue(PackageContentType.PromotionSettings,
                                            DatabaseElementStatus.Error_Promotion_BadCatReference,
                                            Promotions.Promotions[i].Code, this.GetText(Promotions.Promotions[i].Id + Promotions.NamesFirstId),
                                            Promotions.Promotions[i].Elements[j].Code, LocalizationManager.GetString("Element") + ": " + Promotions.Promotions[i].Elements[j].Id + " " + Promotions.Promotions[i].Elements[j].Code,
                                            DatabaseElementSolution.DoNothing));
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion Promotions

                #region Planograms
                if (PlanogramsXml != null)
                {
                    for (int w = 0; w < PlanogramsXml.Count; w++)
                    {
                        // "bad product links" detection

                        for (int x = 0; x < PlanogramsXml[w].Planogram.Positions.Count; x++)
                        {
                            // Positions with an empty ProductCode are skipped, so only filled
                            // positions are checked against the product list. Each issue is keyed
                            // by the planogram's NumericName, described by its description text,
                            // and shows the position text after the localized label.
                            if (PlanogramsXml[w].Planogram.Positions[x].ProductCode != "")
                            {
                                if (this.GetProduct(PlanogramsXml[w].Planogram.Positions[x].ProductCode) == null)
                                {
                                    pIssues.Add(new DatabaseIssue(PackageContentType.Planograms,
                                        DatabaseElementStatus.Error_Planogram_BadProdReference,
                                        PlanogramsXml[w].NumericName.ToString(), PlanogramsXml[w].Planogram.Description,
                                        PlanogramsXml[w].Planogram.Positions[x].ProductCode, LocalizationManager.GetString("Selection1") + ": " + PlanogramsXml[w].Planogram.Positions[x].ToString(),
                                        DatabaseElementSolution.DoNothing));
                                }
                            }
                        }
                    }
                }
                #endregion Planograms

                // An empty list becomes null, so callers must treat null, not an empty list, as
                // the sign that no issues were found.
                if (pIssues != null && pIssues.Count == 0)
                {
                    pIssues = null;
                }
            }
            catch (Exception ex)
            {
                // On an exception the code comes from WriteException. pIssues then holds whatever
                // was collected before the throw, which may be an empty list rather than null.
                tmpReturnCode = WriteException(ex);
            }

            return tmpReturnCode;
        }
        /// <summary>
        /// Try some methods to solve database problems
        /// </summary>
        public RetCodes SolveDatabaseProblems(out List<string> tmpErrorMessages)
        {
            RetCodes tmpReturnCode = RetCodes.Ok;
            // Starts as null and is passed by ref to the other SolveDatabaseProblems overload,
            // whose issue list is read back afterwards.
            List<DatabaseIssue> tmpDatabaseIssues = null;
            bool tmpDatabaseChanged = false;
            tmpErrorMessages = new List<string>();

            // tmpDatabaseChanged is received from the overload but not passed on to the caller of
            // this wrapper.
            tmpReturnCode = SolveDatabaseProblems(out tmpDatabaseChanged, ref tmpDatabaseIssues);

            if(tmpDatabaseIssues != null)
            {
                // Each remaining issue becomes one message through its ToString, in list order.
                for (int i = 0; i < tmpDatabaseIssues.Count; i++)
                {
                    tmpErrorMessages.Add(tmpDatabaseIssues[i].ToString());
                }
            }

            // As in CheckDatabaseProblems, an empty message list is replaced by null. The return
            // code comes from the overload alone and does not depend on whether any messages
            // exist.
            if (tmpErrorMessages.Count == 0)
                tmpErrorMessages = null;

            return tmpReturnCode;
        }
        #endregion

        #endregion
    }

    #endregion
}
