/*
 * Runs a logical consistency check over an MMI repository and collects TestResult entries into the
 * list returned to the caller. LogicCheck opens the MMI itself when it gets none, or one whose
 * statusOpened is false (set paths, check version, check structure, open). It then loads and
 * readies the MMI and calls the static LogicalCheck_* helpers one after another. Each helper
 * reports through an out list of strings that is null when it found nothing; the shown helpers
 * return a non-Ok code only when they caught an exception, and then the list holds Problem and
 * Solution text instead. One RetCodes value runs through every step, so the first non-Ok code or
 * cancellation skips all later steps, while plain test failures only turn an Ok result into
 * TestNotPassed at the end.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

using static GigaTouch.GigaTouchGlobal;
using GigaTouch.Localization;
using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;
using System.Linq;

namespace GigaTouch.Package
{
    /// <summary>
    /// Gigatouch's mmi class
    /// </summary>
    public partial class MMI
    {
        #region Checks

        /// <summary>
        /// Logical check of mmi.
        /// </summary>
        /// <param name="pMMI">MMI to be checked</param>
        /// <param name="pResults">Test results</param>
        /// <returns>Return code</returns>
        public static RetCodes LogicCheck(MMI pMMI,
                                          string pFullMMIName,
                                          bool errorInMsg,
                                          int stateMachineToCheckIndex,
                                          out List<TestResult> pResults)

        {
            // Shared status for the whole sequence: every step below is guarded by retCode ==
            // RetCodes.Ok, so the first failing, throwing or cancelled step decides what is
            // returned, unless the FailButTraced, Close or TestNotPassed steps near the end
            // replace it.
            RetCodes retCode = RetCodes.Ok;
            // Reused as the out target of every step and replaced by a new list after each
            // recorded result, so one step's messages never end up in the next step's TestResult.
            List<string> errorMsg = new List<string>();
            // Holds the result under construction for the current step; it is set back to null
            // once the result has been added to pResults.
            TestResult testResult = null;
            // Set by any step that recorded errors. It does not stop the sequence, because retCode
            // stays Ok for a plain test failure; only at the very end does it turn an Ok code into
            // TestNotPassed.
            bool oneTestFailed = false;
            // Repository folder, derived from pFullMMIName only in the open phase; it stays empty
            // when the caller passes an already open MMI.
            string MMIpath = "";
            // Filled by IsValidStructure and handed unchanged to Open, together with backupKO, so
            // Open is told what the structure check found.
            bool formalChkKO = false;
            bool backupKO = false;
            // True only when this method opened the MMI itself. It gates the Close near the end,
            // so an MMI the caller passed in already open is left open afterwards.
            bool mmi_opened = false;

            //Create Return object
            pResults = new List<TestResult>();

            // An exception in any step below jumps to the catch, whose return code comes from
            // GigaTouchGlobal.WriteException; results already added to pResults stay in the list
            // the caller receives.
            try
            {
                // The open phase runs when there is no usable MMI: a null argument, or one whose
                // statusOpened is false. In the second case the object passed in is not reused;
                // the local pMMI is replaced by a new MMI built from pFullMMIName, so pFullMMIName
                // must then be a full file path.
                if (pMMI == null || (pMMI.statusOpened == false))
                {
                    mmi_opened = true;

                    #region Verifica che il file sia di tipo .mmi o .bin

                    if (!pFullMMIName.EndsWith("bin"))
                    {
                        // WINDOWS
                        SystemUtil.GetFileName_Ext(pFullMMIName);
                    }
                    else
                    {
                        // WINDOWS
                        SystemUtil.GetFileName_noExt(pFullMMIName);
                    }

                    #endregion

                    // The repository path is the folder that contains the MMI file, for example
                    // C:\Work\Panel\main.mmi gives C:\Work\Panel, and the same value is used for
                    // the constructor and for SetPaths below.
                    MMIpath = Path.GetDirectoryName(pFullMMIName);

                    //Create new mmi
                    pMMI = new MMI(MMIpath, TemporaryFilesManager.TempFileName);

                    #region Verifica cancellazione operazione

                    // Cancellation is only polled between steps, so a request takes effect once
                    // the running step has returned. The poll is skipped when an earlier step
                    // already failed, which keeps that step's code rather than overwriting it with
                    // OperationCancelled.
                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //check if repository structure is ok
                    if (retCode == RetCodes.Ok)
                    {
                        // A SetPaths failure leaves retCode non-Ok, so the version, structure,
                        // open, load and all logic checks are skipped and the method goes straight
                        // to the end-of-run handling.
                        retCode = pMMI.SetPaths(MMIpath);

                        if (retCode != RetCodes.Ok)
                        {
                            if (errorMsg.Count > 0)
                            {
                                errorMsg.Add(System.Environment.NewLine);
                            }
                            errorMsg.Add(DefaultString_Problem + ": " + RetCodesToString(retCode));
                            errorMsg.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + System.Environment.NewLine);
                            errorMsg.AddRange(errorMsg);
                        }
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //check structure of the MMI
                    if (retCode == RetCodes.Ok)
                    {
                        // IsValidVersion assigns errorMsg through its out parameter, so the list
                        // that goes into the result below holds only this step's own messages.
                        retCode = pMMI.IsValidVersion(out errorMsg);
                        if (retCode != RetCodes.Ok)
                        {
                            // Unlike the logic checks further down, the opening steps add a
                            // TestResult only when they fail. That result starts with the Problem
                            // and Solution lines for the returned code and then lists the step's
                            // messages.
                            oneTestFailed = true;
                            testResult = new TestResult();
                            testResult.Title = LocalizationManager.GetString("MMIOperation_VersionCheck");
                            testResult.AddDetail(DefaultString_Problem + ": " + RetCodesToString(retCode));
                            testResult.AddDetail(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + System.Environment.NewLine);
                            testResult.AddDetails(errorMsg);

                            testResult.Status = TestResultStatus.Errors;
                            pResults.Add(testResult);
                            testResult = null;
                            // A fresh list is needed because errorMsg is now owned by the
                            // TestResult through AddDetails; reusing it could add later messages
                            // to an entry already in pResults.
                            errorMsg = new List<string>();
                        }
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    if (retCode == RetCodes.Ok)
                    {
                        // The structure check returns two flags besides its messages; they are
                        // only kept in locals here and reach Open below as its first two
                        // arguments.
                        retCode = pMMI.IsValidStructure(out formalChkKO, out backupKO, out errorMsg);
                        if (retCode != RetCodes.Ok)
                        {
                            oneTestFailed = true;
                            testResult = new TestResult();
                            // This result carries only the step's own messages, without the
                            // Problem and Solution lines that the version, open and load results
                            // put first.
                            testResult.Title = LocalizationManager.GetString("MMIOperation_StructureCheck");
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;

                            pResults.Add(testResult);
                            testResult = null;

                            errorMsg = new List<string>();
                        }
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //open mmi
                    if (retCode == RetCodes.Ok)
                    {
                        // Open depends on the structure flags computed above, so it must stay
                        // after IsValidStructure; if the structure step failed, Open is skipped
                        // and the flags are not used.
                        retCode = pMMI.Open(formalChkKO, backupKO, out errorMsg);
                        if (retCode != RetCodes.Ok)
                        {
                            oneTestFailed = true;
                            testResult = new TestResult();
                            testResult.Title = LocalizationManager.GetString("MMIOperation_Open");
                            testResult.AddDetail(DefaultString_Problem + ": " + RetCodesToString(retCode));
                            testResult.AddDetail(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + System.Environment.NewLine);
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;

                            pResults.Add(testResult);
                            testResult = null;

                            errorMsg = new List<string>();
                        }
                    }
                }

                #region Verifica cancellazione operazione

                // This poll sits outside the open phase, so it also runs when the caller passed an
                // MMI that was already open and none of the opening steps ran.
                if (retCode == RetCodes.Ok)
                {
                    if (Program.CancelOperationRequested)
                    {
                        retCode = RetCodes.OperationCancelled;
                    }
                }

                #endregion

                //load mmi
                if (retCode == RetCodes.Ok)
                {
                    // Load runs on both paths, for an MMI that arrived open and for one opened
                    // above, so every logic check below works on an MMI on which Load succeeded.
                    retCode = pMMI.Load(true, true, out errorMsg);
                    if (retCode != RetCodes.Ok)
                    {
                        oneTestFailed = true;
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("MMIOperation_Load");
                        testResult.AddDetail(DefaultString_Problem + ": " + RetCodesToString(retCode));
                        testResult.AddDetail(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + System.Environment.NewLine);
                        testResult.AddDetails(errorMsg);
                        testResult.Status = TestResultStatus.Errors;

                        pResults.Add(testResult);
                        testResult = null;

                        errorMsg = new List<string>();
                    }
                }

                #region Verifica cancellazione operazione

                if (retCode == RetCodes.Ok)
                {
                    if (Program.CancelOperationRequested)
                    {
                        retCode = RetCodes.OperationCancelled;
                    }
                }

                #endregion

                // If every step so far returned Ok, the MMI is marked ready. Otherwise, when
                // errorInMsg is true, the step's own code, a cancellation included, becomes
                // FailButTraced; with errorInMsg false the original code is kept for the caller.
                if (retCode == RetCodes.Ok)
                {
                    retCode = pMMI.SetReady();
                }
                else if (errorInMsg)
                {
                    retCode = RetCodes.FailButTraced;
                }

                #region Parte logica

                // In the logic checks every step adds a TestResult whether it passes or not, so an
                // uninterrupted run gives one entry per check. A null message list means Passed,
                // and any non-null list, including an exception's Problem and Solution lines,
                // means Errors.
                if (retCode == RetCodes.Ok)
                {
                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //E.PictureFile
                    if (retCode == RetCodes.Ok)
                    {
                        // The title is set before the helper runs, so even a helper that throws
                        // internally still produces a titled entry.
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_EPictureFile");

                        // The helper's return code replaces retCode. It is non-Ok only when the
                        // helper caught an exception; this entry is still recorded as Errors, and
                        // then every remaining check is skipped.
                        retCode = MMI.LogicalCheck_EDefinedPictures(pMMI, out errorMsg);
                        // The branch tests the message list, not retCode, because a helper that
                        // merely found missing files still returns Ok.
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        // Reset to an empty list rather than null; the next helper assigns its out
                        // parameter anyway, so the value only matters if the next step is skipped.
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //E.AnimationFile
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_EAnimationFile");

                        // Same file-existence test as for pictures, but over the animation list,
                        // checking the animation folder for bare file names.
                        retCode = MMI.LogicalCheck_EDefinedAnimations(pMMI, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //U.PictureId
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_UPictureId");

                        // Reports every picture id defined more than once in the global XML;
                        // finding duplicates is a test failure, not a non-Ok code.
                        retCode = MMI.LogicalCheck_UDefinedPictureIds(pMMI, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //U.FontId
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_UFontId");

                        // Same duplicate-id test applied to the font list held by the MMI.
                        retCode = MMI.LogicalCheck_UDefinedFontIds(pMMI, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //U.AnimationId
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_UAnimationId");

                        // Same duplicate-id test applied to the animation list held by the MMI.
                        retCode = MMI.LogicalCheck_UDefinedAnimationIds(pMMI, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //U.LanguageId
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_ULanguageId");

                        // Like the other checks in this group it receives only the MMI, not
                        // stateMachineToCheckIndex.
                        retCode = MMI.LogicalCheck_UDefinedLanguageIds(pMMI, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }
                }

                //N.MessagesTS
                if (retCode == RetCodes.Ok)
                {
                    #region Verifica cancellazione operazione

                    // The retCode guard around this group and the one inside it test the same
                    // value; a cancellation found by this poll therefore skips both message text
                    // checks.
                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_NMessagesTS");

                        // One helper serves both message text checks; only the string argument
                        // differs, TS here and VM in the next block, and each call gets its own
                        // titled entry.
                        retCode = MMI.LogicalCheck_NMessageTextes(pMMI, "TS", out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //N.MessagesVM
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_NMessagesVM");

                        // Second call to the same helper with VM; a failure in the TS call above
                        // does not prevent it, since test failures leave retCode Ok.
                        retCode = MMI.LogicalCheck_NMessageTextes(pMMI, "VM", out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }
                }

                //E.SelectionKeyboard
                if (retCode == RetCodes.Ok)
                {
                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_ESeletionKeyboard");

                        // This method never reads stateMachineToCheckIndex itself; it only
                        // forwards it to this check and to the other checks that take it below.
                        retCode = MMI.LogicalCheck_EUsedSelectionKeyboards(pMMI, stateMachineToCheckIndex, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //E.ParameterKeyboard
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_EParameterKeyboard");

                        // Same pattern as the selection keyboard check, with the index forwarded
                        // unchanged.
                        retCode = MMI.LogicalCheck_EUsedParameterKeyboards(pMMI, stateMachineToCheckIndex, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //E.Container
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_EContainer");

                        // Container usage check; like the others, a non-Ok return here stops every
                        // check that follows.
                        retCode = MMI.LogicalCheck_EUsedContainers(pMMI, stateMachineToCheckIndex, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //U.ScreenId
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_UScreenId");

                        // Screen id check scoped by the forwarded index.
                        retCode = MMI.LogicalCheck_UUsedScreenIds(pMMI, stateMachineToCheckIndex, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //U.ItemId
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_UItemId");

                        // Item id check scoped by the forwarded index.
                        retCode = MMI.LogicalCheck_UUsedItemIds(pMMI, stateMachineToCheckIndex, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //U.DefinedKeyboard
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_Ukeyboard");

                        // The entry title is LogicCheck_Ukeyboard while the helper checks keyboard
                        // ids and layouts together, so both kinds of problem end up in one result.
                        retCode = MMI.LogicalCheck_UDefinedKeyboardIdAndLayouts(pMMI, stateMachineToCheckIndex, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }
                }

                //D.Used Ures Ids
                if (retCode == RetCodes.Ok)
                {
                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //D.PictureId
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_DPictureId");

                        // The D group titles are paired with the EUsed* helpers, each again given
                        // stateMachineToCheckIndex.
                        retCode = MMI.LogicalCheck_EUsedPictureIds(pMMI, stateMachineToCheckIndex, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //D.FontId
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_DFontId");

                        // Font usage check under the DFontId title.
                        retCode = MMI.LogicalCheck_EUsedFontIds(pMMI, stateMachineToCheckIndex, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //D.AnimationId
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_DAnimationId");

                        // Animation usage check under the DAnimationId title.
                        retCode = MMI.LogicalCheck_EUsedAnimationIds(pMMI, stateMachineToCheckIndex, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //D.LanguageId
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_DLanguageId");

                        // Language usage check under the DLanguageId title.
                        retCode = MMI.LogicalCheck_EUsedLanguageIds(pMMI, stateMachineToCheckIndex, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }
                }

                //D.MessageId
                if (retCode == RetCodes.Ok)
                {
                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_DGlobalMessage");

                        // LogicalCheck_EUsedMessageIds is called twice: here without an index
                        // under the global-message title, and in the next block with
                        // stateMachineToCheckIndex under the state-machine-message title, so the
                        // two results are reported separately.
                        retCode = MMI.LogicalCheck_EUsedMessageIds(pMMI, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }

                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    //stato
                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_DStateMachineMessage");

                        // Overload taking the index; its result is recorded separately from the
                        // global message check above.
                        retCode = MMI.LogicalCheck_EUsedMessageIds(pMMI, stateMachineToCheckIndex, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }
                }

                //U.MessageId
                if (retCode == RetCodes.Ok)
                {
                    #region Verifica cancellazione operazione

                    if (retCode == RetCodes.Ok)
                    {
                        if (Program.CancelOperationRequested)
                        {
                            retCode = RetCodes.OperationCancelled;
                        }
                    }

                    #endregion

                    if (retCode == RetCodes.Ok)
                    {
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("LogicCheck_UMessage");

                        // Takes only the MMI, like the other U checks that run before the
                        // state-machine-scoped groups.
                        retCode = MMI.LogicalCheck_UDefinedMessageIds(pMMI, out errorMsg);
                        if (errorMsg != null)
                        {
                            oneTestFailed = true;
                            testResult.AddDetails(errorMsg);
                            testResult.Status = TestResultStatus.Errors;
                        }
                        else
                        {
                            testResult.Status = TestResultStatus.Passed;
                        }
                        pResults.Add(testResult);
                        testResult = null;
                        errorMsg = new List<string>();
                    }
                }

                // Close runs only when this method opened the MMI and retCode is still Ok. Test
                // failures do not block it because they leave retCode Ok, but an exception,
                // cancellation or failed step does; a failed Close returns Close's own code.
                if ( mmi_opened && retCode == RetCodes.Ok)
                {
                    retCode = pMMI.Close();
                }

                // The final code only becomes TestNotPassed from Ok. For example, if every step
                // returns Ok but the font check reported id 7 twice, oneTestFailed is true and
                // TestNotPassed is returned; a non-Ok code from an earlier step takes precedence.
                if (retCode == RetCodes.Ok)
                {
                    if (oneTestFailed)
                    {
                        retCode = RetCodes.TestNotPassed;
                    }
                }
                #endregion
            }
            catch (System.Exception exc)
            {
                // The caught exception becomes the return code, and pResults keeps the entries
                // gathered before it was thrown; Close is not reached on this path.
                retCode = GigaTouchGlobal.WriteException(exc);
            }

            // The caller reads pResults together with this code: Ok means every executed check
            // passed, TestNotPassed means at least one entry has status Errors.
            return retCode;
        }

         /// <summary>
        /// Logical check of mmi. Pictures defined
        /// </summary>
        /// <param name="pMMI">MMI to be checked</param>
        /// <param name="pErrorMessages">Messages issued</param>
        /// <returns>Return code</returns>
        public static RetCodes LogicalCheck_EDefinedPictures(MMI pMMI,
                                                             out List<string> pErrorMessages)
        {
            // Return code of this check; it changes only in the catch, so missing files alone
            // still give Ok.
            RetCodes retCode = RetCodes.Ok;
            // Set before the try so the out parameter is assigned on every exit, including the
            // catch path.
            pErrorMessages = null;

            try
            {
                // Collects one message per missing file; it is turned into null at the end if
                // nothing was found.
                pErrorMessages = new List<string>();

                // A missing Pictures section is not an error here: the list stays empty, becomes
                // null below, and LogicCheck records Passed.
                if (pMMI.GlobalXml.Body.Pictures != null)
                {
                    foreach (XmlCommon_Picture xmlPicture in pMMI.GlobalXml.Body.Pictures.Pictures)
                    {
                        // A relative name that contains a forward slash is passed through
                        // PathManager.GetWindowsDestination and appended directly to
                        // RepositoryPath; a bare name is looked up inside the PathManager.Pictures
                        // folder under RepositoryPath. A null RelativeFileName throws here and
                        // ends the check in the catch.
                        if( xmlPicture.RelativeFileName.Contains("/") == true )
                        {
                            if( File.Exists(pMMI.RepositoryPath + "\\" + PathManager.GetWindowsDestination(xmlPicture.RelativeFileName)) == false )
                            {
                               // Each message names the picture id and the name as written in the
                               // XML, for example id 12 with img/logo.png, followed by the
                               // localized NoFileAvailable text.
                               pErrorMessages.Add( LocalizationManager.GetString("DefinedPictureId") + " = " + xmlPicture.Id.ToString() + 
                                                   ", " + LocalizationManager.GetString("FileName") + " = " + xmlPicture.RelativeFileName + ": " +
                                                       LocalizationManager.GetString("NoFileAvailable"));
                            }
                        }
                        else
                        {
                           // Bare names such as logo.png are tested as RepositoryPath, then the
                           // PathManager.Pictures folder, then logo.png, joined with backslashes.
                           if (File.Exists(pMMI.RepositoryPath + "\\" + PathManager.Pictures + "\\" + xmlPicture.RelativeFileName) == false)
                           {
                               pErrorMessages.Add(LocalizationManager.GetString("DefinedPictureId") + " = " + xmlPicture.Id.ToString() +
                                                   ", " + LocalizationManager.GetString("FileName") + " = " + xmlPicture.RelativeFileName + ": " +
                                                       LocalizationManager.GetString("NoFileAvailable"));
                           }

                        }    
                    }
                }

                // Turning an empty list into null is the pass signal LogicCheck tests for; a
                // caller that only checked Count would need a null test first.
                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (System.Exception exc)
            {
                // A missing GlobalXml or Body, or a null entry in the picture list, ends the scan
                // here with the code WriteException returns.
                retCode = GigaTouchGlobal.WriteException(exc);
            }

            // On failure any partial list is replaced by the Problem and Solution lines for the
            // code, so the caller sees the cause instead of an incomplete set of missing files.
            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retCode));
                pErrorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + System.Environment.NewLine);
            }

            // Ok with a null list means every listed picture file exists; Ok with a list means
            // files are missing; non-Ok means the scan itself failed.
            return retCode;
        }

         /// <summary>
        /// Logical check of mmi. Animations defined
        /// </summary>
        /// <param name="pMMI">MMI to be checked</param>
        /// <param name="pErrorMessages">Messages issued</param>
        /// <returns>Return code</returns>
        public static RetCodes LogicalCheck_EDefinedAnimations(MMI pMMI,
                                                               out List<string> pErrorMessages)
        {
            // Return code of this check; missing animation files alone leave it Ok.
            RetCodes retCode = RetCodes.Ok;
            // Assigned before the try so the out parameter is set even when the catch runs.
            pErrorMessages = null;

            try
            {
                // Collects one message per animation whose file is not found.
                pErrorMessages = new List<string>();

                // Animations are read from pMMI.Animations rather than from the global XML body
                // used for pictures; a null collection means there is nothing to check and the
                // result is Passed.
                if (pMMI.Animations != null)
                {
                    foreach (XmlCommon_Animation xmlAnimation in pMMI.Animations.Animations)
                    {
                        // Same split as for pictures: a name with a forward slash goes through
                        // PathManager.GetWindowsDestination, a bare name is searched in the
                        // PathManager.Animations folder.
                        if (xmlAnimation.RelativeFileName.Contains("/") == true)
                        {
                            if (File.Exists(pMMI.RepositoryPath + "\\" + PathManager.GetWindowsDestination(xmlAnimation.RelativeFileName)) == false)
                            {
                               // The message names the animation id and the file name as written,
                               // followed by the localized NoFileAvailable text.
                               pErrorMessages.Add( LocalizationManager.GetString("DefinedAnimationId") + " = " + xmlAnimation.Id.ToString() + 
                                                   ", " + LocalizationManager.GetString("FileName") + " = " + xmlAnimation.RelativeFileName + ": " +
                                                       LocalizationManager.GetString("NoFileAvailable"));
                            }
                        }
                        else
                        {
                            // For a bare name such as intro.gif the path tested is RepositoryPath,
                            // then the PathManager.Animations folder, then intro.gif.
                            if (File.Exists(pMMI.RepositoryPath + "\\" + PathManager.Animations + "\\" + xmlAnimation.RelativeFileName) == false)
                            {
                               pErrorMessages.Add( LocalizationManager.GetString("DefinedAnimationId") + " = " + xmlAnimation.Id.ToString() + 
                                                   ", " + LocalizationManager.GetString("FileName") + " = " + xmlAnimation.RelativeFileName + ": " +
                                                       LocalizationManager.GetString("NoFileAvailable"));
                           }
                        }
                    }
                }

                // Empty becomes null so LogicCheck records Passed for this check.
                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (System.Exception exc)
            {
                // A null RelativeFileName or null entry ends the scan here; the messages gathered
                // so far are dropped below.
                retCode = GigaTouchGlobal.WriteException(exc);
            }

            // The returned list then holds only the Problem and Solution lines for the exception's
            // code.
            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retCode));
                pErrorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + System.Environment.NewLine);
            }

            // Non-Ok here makes LogicCheck skip every check after the animation file check.
            return retCode;
        }


        /// <summary>
        /// Logical check of mmi. PictureId defined
        /// </summary>
        /// <param name="pMMI">MMI to be checked</param>
        /// <param name="pErrorMessages">Messages issued</param>
        /// <returns>Return code</returns>
        public static RetCodes LogicalCheck_UDefinedPictureIds(MMI pMMI,
                                                               out List<string> pErrorMessages)
        {
            // Return code of the duplicate test; duplicates alone keep it Ok.
            RetCodes retCode = RetCodes.Ok;
            // Ids seen so far; it is only created when a Pictures section exists.
            List<int> PictureIds = null;
            // Assigned before the try so every exit leaves the out parameter set.
            pErrorMessages = null;

            try
            {
                // Collects one message per repeated occurrence of an id.
                pErrorMessages = new List<string>();

                // With no Pictures section there are no ids to compare and the check passes.
                if (pMMI.GlobalXml.Body.Pictures != null)
                {
                    PictureIds = new List<int>();

                    // The ids are compared in the order they appear in the global XML.
                    foreach (XmlCommon_Picture xmlPicture in pMMI.GlobalXml.Body.Pictures.Pictures)
                    {
                        // Each repeat after the first occurrence gives its own message: ids 3, 5,
                        // 3, 3 add 3 and 5 to the list, then report 3 twice. List.Contains scans
                        // the whole list, so the work grows with the square of the picture count.
                        if (PictureIds.Contains(xmlPicture.Id) == true)
                        {
                            pErrorMessages.Add(LocalizationManager.GetString("DefinedPictureId") + " = " + xmlPicture.Id.ToString() + " " +
                                               LocalizationManager.GetString("IsDuplicated"));
                        }
                        else
                        {
                            // Only the first occurrence of an id is stored, which is why later
                            // repeats are all reported.
                            PictureIds.Add(xmlPicture.Id);
                        }
                    }
                }

                // No duplicates gives a null list, the Passed signal for LogicCheck.
                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (System.Exception exc)
            {
                // A null entry in the picture list or a missing Body ends up here.
                retCode = GigaTouchGlobal.WriteException(exc);
            }

            // Partial duplicate messages are discarded in favour of the Problem and Solution text
            // for the failure code.
            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retCode));
                pErrorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + System.Environment.NewLine);
            }

            // Ok with a list means duplicates were found; non-Ok means the scan failed.
            return retCode;
        }

        /// <summary>
        /// Logical check of mmi. AnimationId defined
        /// </summary>
        /// <param name="pMMI">MMI to be checked</param>
        /// <param name="pErrorMessages">Messages issued</param>
        /// <returns>Return code</returns>
        public static RetCodes LogicalCheck_UDefinedAnimationIds(MMI pMMI,
                                                                 out List<string> pErrorMessages)
        {
            // Return code of the duplicate test; it changes only if an exception is caught.
            RetCodes retCode = RetCodes.Ok;
            // Created only when the MMI has an animation collection.
            List<int> AnimationIds = null;
            // Assigned up front so the out parameter is set on the catch path too.
            pErrorMessages = null;

            try
            {
                // Collects one message per repeated animation id.
                pErrorMessages = new List<string>();

                // Reads the same pMMI.Animations collection as the animation file check, not the
                // global XML body.
                if (pMMI.Animations != null)
                {
                    AnimationIds = new List<int>();

                    // The ids are compared in collection order.
                    foreach (XmlCommon_Animation xmlAnimation in pMMI.Animations.Animations)
                    {
                        // As with pictures, ids 4, 4, 4 give two messages for id 4: the first
                        // occurrence is stored, the two repeats are reported.
                        if (AnimationIds.Contains(xmlAnimation.Id) == true)
                        {
                            pErrorMessages.Add(LocalizationManager.GetString("DefinedAnimationId") + " = " + xmlAnimation.Id.ToString() + " " +
                                               LocalizationManager.GetString("IsDuplicated"));
                        }
                        else
                        {
                            // Only first occurrences are stored.
                            AnimationIds.Add(xmlAnimation.Id);
                        }
                    }
                }

                // No duplicates gives a null list, so LogicCheck records Passed.
                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (System.Exception exc)
            {
                // A null entry in the collection ends the scan here.
                retCode = GigaTouchGlobal.WriteException(exc);
            }

            // The caller then sees the Problem and Solution text rather than partial duplicate
            // messages.
            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retCode));
                pErrorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + System.Environment.NewLine);
            }

            // A non-Ok return here stops every LogicCheck step that follows.
            return retCode;
        }

        /// <summary>
        /// Logical check of mmi. FontId defined
        /// </summary>
        /// <param name="pMMI">MMI to be checked</param>
        /// <param name="pErrorMessages">Messages issued</param>
        /// <returns>Return code</returns>
        public static RetCodes LogicalCheck_UDefinedFontIds(MMI pMMI,
                                                            out List<string> pErrorMessages)
        {
            // Return code of the font duplicate test; duplicates alone keep it Ok.
            RetCodes retCode = RetCodes.Ok;
            // Created only when the MMI has a font collection.
            List<int> FontIds = null;
            // Assigned up front so the out parameter is set even if the catch runs.
            pErrorMessages = null;

            try
            {
                // Collects one message per repeated font id.
                pErrorMessages = new List<string>();

                // Fonts come from pMMI.Fonts, whose entries are XmlGlobal_Font; a null collection
                // means the check passes.
                if (pMMI.Fonts != null)
                {
                    FontIds = new List<int>();

                    // The ids are compared in collection order.
                    foreach (XmlGlobal_Font xmlFont in pMMI.Fonts.Fonts)
                    {
                        // Font ids 1, 2, 2 give one message for id 2; a third 2 would add a second
                        // message.
                        if (FontIds.Contains(xmlFont.Id) == true)
                        {
                            pErrorMessages.Add(LocalizationManager.GetString("DefinedFontId") + " = " + xmlFont.Id.ToString() + " " +
                                               LocalizationManager.GetString("IsDuplicated"));
                        }
                        else
                        {
                            // Only first occurrences are stored, so every repeat is compared
                            // against this list.
                            FontIds.Add(xmlFont.Id);
                        }
                    }
                }

                // Empty becomes null, the Passed signal LogicCheck tests for.
                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (System.Exception exc)
            {
                // A null entry in the font collection ends the scan here.
                retCode = GigaTouchGlobal.WriteException(exc);
            }

            // The duplicate messages gathered so far are replaced by the failure's Problem and
            // Solution lines.
            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retCode));
                pErrorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + System.Environment.NewLine);
            }

            // LogicCheck records Errors for this check whenever the list is non-null, whether from
            // duplicates or from a caught exception.
            return retCode;
        }

        #endregion
    }
}
