/*
 * Implements the save, save-as and close commands of the database editor form. Each toolbar or
 * context-menu handler calls one worker: SavePackage, SavePackageAs, SaveDatabaseGT, ClosePackage
 * or CloseDatabaseGT. It then uses the returned RetCodes to decide whether to show a popup built
 * from the shared errorMessages field, which workers fill and handlers clear after display. A save
 * first flushes whichever product, category and promotion sub-editors exist, runs a
 * check/show/solve loop over database issues, and reloads those editors. Only then does it write
 * the package or local database and the repository map. SavePackageAs copies and renames folders
 * and files, moves the package and finishes through SavePackage, and ClosePackage can call
 * SavePackage before disposing the editors and handing control to frmMain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GigaTouch.Localization;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.Package;
using System.Data;

namespace GigaTouch.Editors
{
    public partial class frmDatabaseEdit : frmGenericEdit
    {
        /// <summary>
        /// Handles the package save command by context menu
        /// </summary>
        public override void cmdSavePackage_ContextMenu(System.Object sender, EventArgs e)
        {
            // The exception is logged and not rethrown, so nothing escapes into the WinForms event
            // dispatch.
            try
            {
                // SavePackage shows its own popup for most failures, so this handler only reacts
                // to codes outside the three silent cases below.
                RetCodes retCode = SavePackage();

                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;

                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;

                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        // Any code other than the three listed lands here and shows whatever
                        // errorMessages currently holds, under the localized save command title.
                        // The popup's own return value is discarded.
                        retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        // Cleared so that text from this command cannot be shown again by a later
                        // command that shares the field.
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Saves the current package
        /// </summary>
        public override RetCodes SavePackage()
        {
            // retCode gates every stage: each step runs only while it is still Ok, so the first
            // failing stage skips all later ones and its code reaches the final switch.
            RetCodes retCode = RetCodes.Ok;
            List<DatabaseIssue> issues = null;
            bool buttonClicked = false;
            // Receives the current config value and is passed by ref to the issues popup, which
            // may change it. After the loop it is compared with the stored config to decide
            // whether to save.
            bool oldShowVisibilityDatabaseIssues = false;
            // Set by SolveDatabaseProblems on each pass. planogramsToReevaluate latches true once
            // any pass reports corrected data, so a later pass that corrects nothing cannot clear
            // it.
            bool dataHasBeenCorrected = false;
            bool planogramsToReevaluate = false;

            try
            {
                GigaTouchGlobal.WriteLog("Save Database requested");

                // retCode was just set to Ok, so the wait indicator is always started here.
                if (retCode == RetCodes.Ok)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("SavingDatabase") + "..", false);
                }

                // A sub-editor field is null when that editor was never opened, and then its save
                // is skipped. Products, categories and promotions are saved in this order, and a
                // failure stops the remaining ones.
                if (retCode == RetCodes.Ok && prodEditor != null)
                {
                    retCode = SaveProducts();
                }

                if (retCode == RetCodes.Ok && catEditor != null)
                {
                    retCode = SaveCategories();
                }

                if (retCode == RetCodes.Ok && promEditor != null)
                {
                    retCode = SavePromotions();
                }

                // Database checks are always done, even if the user has chosen to not to display issues found during the check phase

                GigaTouchGlobal.EndWaiting();

                // The issue check only runs when all sub-editor saves succeeded. The wait
                // indicator was closed just above because this phase can open the interactive
                // issues popup.
                if (retCode == RetCodes.Ok)
                {
                    oldShowVisibilityDatabaseIssues = Program.UserConfig.ShowVisibilityDatabaseIssues;

                    // Each pass checks for problems, shows them, and solves the ones left in the
                    // list. The loop repeats only while issues is non-null, the popup reported
                    // buttonClicked and all calls returned Ok. For example, if the first check
                    // returns null issues, the loop runs once and no popup is shown. If the popup
                    // returns with buttonClicked false, the solve still runs but no second check
                    // is made.
                    do
                    {
                        retCode = GigaTouchGlobal.CurrentPackage.Database.CheckDatabaseProblems(out issues);

                        if (retCode == RetCodes.Ok && issues != null)
                        {
                            retCode = GigaTouch.GTGlobal.PopupManager.ShowDatabaseIssues(this, out buttonClicked, ref oldShowVisibilityDatabaseIssues, ref issues);
                        }

                        if (retCode == RetCodes.Ok && issues != null)
                        {
                            retCode = GigaTouchGlobal.CurrentPackage.Database.SolveDatabaseProblems(out dataHasBeenCorrected, ref issues);
                        }

                        // Read even on a pass where SolveDatabaseProblems was not called; the flag
                        // keeps its value from the previous pass.
                        if (dataHasBeenCorrected)
                        {
                            // _Planograms onward must be reevaluated
                            planogramsToReevaluate = true;
                        }
                    }
                    while ((issues != null) && buttonClicked && (retCode == RetCodes.Ok));

                    if (retCode == RetCodes.Ok)
                    {
                        // The config file is written only when the popup actually changed the
                        // visibility setting, and only after the loop ended with Ok.
                        if (oldShowVisibilityDatabaseIssues != Program.UserConfig.ShowVisibilityDatabaseIssues)
                        {
                            Program.UserConfig.ShowVisibilityDatabaseIssues = oldShowVisibilityDatabaseIssues;
                            Program.UserConfig.Save(SaveMode.Overwrite);
                        }

                        if (planogramsToReevaluate)
                        {
                            // Planograms are marked as edited so that content depending on the
                            // corrected database data is handled again.
                            GigaTouchGlobal.CurrentPackage.SetEdited(PackageContentType.Planograms, true);
                        }
                    }

                    // The existing editors are reloaded after the checks so that they show the
                    // data as it stands after any corrections.
                    if (retCode == RetCodes.Ok && prodEditor != null)
                    {
                        retCode = LoadProductsEditor();
                    }

                    if (retCode == RetCodes.Ok && catEditor != null)
                    {
                        retCode = LoadCategoriesEditor();
                    }

                    if (retCode == RetCodes.Ok && promEditor != null)
                    {
                        retCode = LoadPromotionsEditor();
                    }

                }

                // The write phase runs only when flushing, checking and reloading all succeeded.
                if (retCode == RetCodes.Ok)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("SavingModifications") + "..");
                    // Pumps pending window messages so that the wait indicator can paint before
                    // the long synchronous save.
                    System.Windows.Forms.Application.DoEvents();

                    // Register DefaultLanguage update
                    if (defaultLanguageEdited)
                    {
                        // A changed default language is written to the MMI globals
                        // (DefaultLanguageId set to the current language, TouchInitMarker to 1).
                        // Both the XML and the file form are saved before the package save, which
                        // also receives defaultLanguageEdited.
                        GigaTouchGlobal.CurrentPackage.MMI.SetGlobals("DefaultLanguageId", GigaTouchGlobal.CurrentPackage.CurrentLanguageId); 
                        GigaTouchGlobal.CurrentPackage.MMI.SetGlobals("TouchInitMarker", 1);
                        GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsXml(SaveMode.Complete, true);
                        GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsOnFile(true);
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // Package.Save fills the shared errorMessages field, which handlers may
                        // later show.
                        retCode = GigaTouchGlobal.CurrentPackage.Save(SaveMode.Overwrite, false, defaultLanguageEdited, out errorMessages);
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // The database sub-package of the review package is flagged as no longer
                        // edited only after the package saved successfully.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.EditedSubPackages.Database = false;
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        if (retCode == RetCodes.Ok)
                        {
                            // The saved database is moved into the repository only after the
                            // package save and the flag reset succeeded.
                            retCode = GigaTouchGlobal.CurrentPackage.Database.MoveToRepository();
                        }
                    }

                    // These two node updates are not gated by retCode, so the last edit time and
                    // status are set even after a failed save step. They are persisted only if the
                    // repository map save below runs.
                    GigaTouchGlobal.CurrentRepositoryNode.NodeDatabase.LastEditTime = DateTime.Now;
                    GigaTouchGlobal.CurrentRepositoryNode.NodeDatabase.DatabaseStatus = GigaTouchGlobal.CurrentPackage.Database.GetDatabaseStatus();

                    if (retCode == RetCodes.Ok)
                    {
                        // The repository map is saved to persist the node's edit time and status.
                        retCode = GigaTouchGlobal.CurrentRepositoryMap.Save(SaveMode.Overwrite);
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // The review package is marked saved only when every step, including the
                        // repository map save, returned Ok.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(true);
                    }

                    // Reset whenever the write phase was entered, whether or not it succeeded.
                    defaultLanguageEdited = false;
                }

                // The toolbar is refreshed for the shown editor on every path that does not throw.
                ChooseToolbar(shownEditor);
            }
            catch (Exception ex)
            {
                // WriteException logs the exception and its returned code becomes the method
                // result.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // Called again because an exception can skip the earlier EndWaiting calls.
            GigaTouchGlobal.EndWaiting();

            // Ok, SaveUnnecessary and OperationCancelled end silently. Any other code builds a
            // three-line message (header, problem text, solution text) and shows it, then is
            // replaced by FailButTraced so callers know the failure was already reported. For
            // example, a failing repository map save ends here, shows the message and returns
            // FailButTraced.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.SaveUnnecessary:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + "." + Environment.NewLine);
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButTraced;
                    errorMessages = null;
                    break;
            }

            // The logged code is the final one, so a reported failure is logged as FailButTraced.
            GigaTouchGlobal.WriteLog("Save Database completed: " + retCode.ToString());
            
            return retCode;
        }

        /// <summary>
        /// Handles the package save as command by toolbar
        /// </summary>
        public override void cmdSavePackageAs_Toolbar(System.Object sender, EventArgs e)
        {
            try
            {
                // Same handling as the context-menu variant below; both share errorMessages with
                // SavePackageAs.
                RetCodes retCode = SavePackageAs();

                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;

                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;

                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        // Shows errorMessages for any code not listed above and then clears the
                        // field.
                        retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSaveAs"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so the event handler never throws.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Handles the package save as command by context menu
        /// </summary>
        public override void cmdSavePackageAs_ContextMenu(System.Object sender, EventArgs e)
        {
            try
            {
                // SavePackageAs reports its own failures and returns FailButTraced for them; codes
                // outside the three listed cases fall to the default branch.
                RetCodes retCode = SavePackageAs();

                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;

                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;

                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSaveAs"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Saves the current package in a new one
        /// </summary>
        public override RetCodes SavePackageAs()
        {
            // Every stage below runs only while retCode is Ok; the first failure carries through
            // to the final switch.
            RetCodes retCode = RetCodes.Ok;
            // The browser receives a DataSet.Copy of collectionDataSet, so its changes touch the
            // editor's data only when they are explicitly copied back below.
            DataSet tmpDataSet = null;
            System.Windows.Forms.DialogResult btnResult = System.Windows.Forms.DialogResult.OK;
            string parentPath = "";
            string newName = "";
            string newRelativePath = "";
            RepositoryNode rn = null;

            try
            {
                GigaTouchGlobal.WriteLog("SaveAs Database requested");

                // The browser starts in the folder that contains the current package, with the
                // current package name as the proposed name.
                parentPath = GigaTouch.SystemUtil.GetFolderPath(GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                newName = GigaTouchGlobal.CurrentPackage.Name;

                if (retCode == RetCodes.Ok)
                {
                    tmpDataSet = collectionDataSet.Copy();
                    retCode = GigaTouch.GTGlobal.PopupManager.ShowPackagesBrowser(this, LocalizationManager.GetString("SelectPackageLocation"), parentPath, newName, tmpDataSet, true, out btnResult, out tmpDataSet, out rn);

                    // The target's name, absolute path and repository-relative path are taken from
                    // the node selected in the browser.
                    if (retCode == RetCodes.Ok && btnResult == DialogResult.OK)
                    {
                        newName = rn.Name;
                        parentPath = rn.AbsolutePath;
                        newRelativePath = rn.RelativePath;

                        if (tmpDataSet != null)
                        {
                            // The browser's DataSet is adopted, and collectionEdited set, only
                            // when the chosen target folder does not exist yet.
                            if (!SystemUtil.PathExists(parentPath + "\\" + newName))
                            {
                                collectionDataSet = tmpDataSet.Copy();
                                collectionEdited = true;
                            }
                        }
                    }

                    // Only Cancel turns into OperationCancelled. Any other button with an Ok
                    // retCode proceeds with the initial parentPath and name and an empty relative
                    // path.
                    if (btnResult == DialogResult.Cancel)
                    {
                        retCode = RetCodes.OperationCancelled;
                    }

                }

                if (retCode == RetCodes.Ok)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSaveAs"), LocalizationManager.GetString("RenamingPackage") + "...", false);
                    // The separator between newRelativePath and newName is added only when the
                    // relative path is non-empty. With an empty path the temporary location is
                    // TempPath followed directly by newName, and with "A" it is TempPath + "A\" +
                    // newName.
                    retCode = GigaTouch.SystemUtil.CopyFolder(GigaTouch.GTGlobal.TemporaryFilesManager.TempPath + newRelativePath + (newRelativePath == ""?"":"\\") + newName,
                                                              GigaTouchGlobal.CurrentPackage.FullUnpackedPath,
                                                              true);

                    if (retCode == RetCodes.Ok)
                    {
                        // Removes the App subfolder, named by PathManager.App, from the current
                        // unpacked package folder.
                        retCode = GigaTouch.SystemUtil.DeleteFolder(GigaTouchGlobal.CurrentPackage.FullUnpackedPath + "\\" + GigaTouch.GTGlobal.PathManager.App, true);
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // This copy passes both newName and the current package name so that the
                        // repository folder is copied under the new name into the new relative
                        // path.
                        retCode = GigaTouch.SystemUtil.CopyFolder(GigaTouch.GTGlobal.PathManager.RepositoryPath + "\\" + newRelativePath,
                                                                  GigaTouch.SystemUtil.GetFolderPath(GigaTouchGlobal.CurrentPackage.FullRepositoryPath),
                                                                  newName,
                                                                  GigaTouchGlobal.CurrentPackage.Name,
                                                                  true);
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // The rename is attempted only if a .bin file carrying the old package
                        // name exists in the new folder. A missing file is skipped rather than
                        // treated as an error.
                        if (File.Exists(GigaTouch.GTGlobal.PathManager.RepositoryPath + "\\" + newRelativePath + (newRelativePath == "" ? "" : "\\") + newName + "\\" + GigaTouchGlobal.CurrentPackage.Name + ".bin"))
                        {
                            retCode = SystemUtil.RenameFile(GigaTouch.GTGlobal.PathManager.RepositoryPath + "\\" + newRelativePath + (newRelativePath == "" ? "" : "\\") + newName,
                                                            newName + ".bin",
                                                            GigaTouchGlobal.CurrentPackage.Name + ".bin",
                                                            true);
                        }
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // Same existence-guarded rename for the _SettingsMMI.bin file that carries
                        // the old package name.
                        if (File.Exists(GigaTouch.GTGlobal.PathManager.RepositoryPath + "\\" + newRelativePath + (newRelativePath == "" ? "" : "\\") + newName + "\\" + GigaTouchGlobal.CurrentPackage.Name + "_SettingsMMI.bin"))
                        {
                            retCode = SystemUtil.RenameFile(GigaTouch.GTGlobal.PathManager.RepositoryPath + "\\" + newRelativePath + (newRelativePath == "" ? "" : "\\") + newName,
                                                            newName + "_SettingsMMI.bin",
                                                            GigaTouchGlobal.CurrentPackage.Name + "_SettingsMMI.bin",
                                                            true);
                        }
                    }
                }

                if (retCode == RetCodes.Ok)
                {
                    // Move updates the package to the new relative path and name, which the
                    // following SavePackage then writes.
                    retCode = GigaTouchGlobal.CurrentPackage.Move(newRelativePath, newName); 
                }

                if (retCode == RetCodes.Ok)
                {
                    // Update Form's Text sub title
                    if (this.Parent != null)
                    {
                        // The title becomes the assembly name, the localized version abbreviation
                        // with GTVersionSuper, and the new package name, joined by " - ".
                        this.ParentForm.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - "
                                               + LocalizationManager.GetString("VersionAbbreviation") + " " + GigaTouch.GTGlobal.VersionManager.GTVersionSuper + " - " + newName;
                    }

                    // The wait indicator is closed first because SavePackage opens its own
                    // indicator and may show issue popups.
                    GigaTouchGlobal.EndWaiting();
                    // SavePackage's result becomes the result of the save-as. Its FailButTraced
                    // passes silently through the switch below because SavePackage has already
                    // shown the message.
                    retCode = SavePackage();
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            GigaTouchGlobal.EndWaiting();

            // FailButTraced and FailButMessageAlreadyShown are silent here, unlike in SavePackage.
            // OperationCancelled reaches the default branch but is filtered out, so a cancelled
            // save-as shows nothing.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.SaveUnnecessary:
                    break;

                case GigaTouchGlobal.RetCodes.FailButTraced:
                    break;

                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    if (retCode != GigaTouchGlobal.RetCodes.OperationCancelled)
                    {
                        errorMessages = new List<string>();
                        errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + "." + Environment.NewLine);
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                        // The title is the plain save command name, not the save-as one.
                        retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButTraced;
                        errorMessages = null;
                    }
                    break;
            }

            GigaTouchGlobal.WriteLog("SaveAs Database completed: " + retCode.ToString());

            return retCode;
        }

        /// <summary>
        /// Handles the package save command by toolbar
        /// database GT is only the "app/Database" folder
        /// </summary>
        public void cmdSaveDatabaseGT_Toolbar(System.Object sender, EventArgs e)
        {
            try
            {
                // SaveDatabaseGT shows its own failure message before returning, so only codes not
                // listed below reuse errorMessages here.
                RetCodes retCode = SaveDatabaseGT();

                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;

                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;

                    // SaveDatabaseGT shows its own failures and returns FailButTraced.
                    case GigaTouchGlobal.RetCodes.FailButTraced:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        // Shows whatever errorMessages holds under the database save title, then
                        // clears it.
                        retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_DatabaseGTSave"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Handles the package save command by context menu
        /// database GT is only the "app/Database" folder
        /// </summary>
        public void cmdSaveDatabaseGT_ContextMenu(System.Object sender, EventArgs e)
        {
            try
            {
                // Same handling as the toolbar variant above.
                RetCodes retCode = SaveDatabaseGT();

                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;

                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;

                    // SaveDatabaseGT shows its own failures and returns FailButTraced.
                    case GigaTouchGlobal.RetCodes.FailButTraced:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        // Any unlisted code shows errorMessages, which is then cleared.
                        retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_DatabaseGTSave"), errorMessages, true);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Saves the current database
        /// </summary>
        public RetCodes SaveDatabaseGT()
        {
            // Same staged flow as SavePackage, but it works on GigaTouchGlobal.LocalDatabase. It
            // has no planogram tracking, no default-language step and no log lines, and it updates
            // the repository map header at the end.
            RetCodes retCode = RetCodes.Ok;
            List<DatabaseIssue> issues = null;
            bool buttonClicked = false;
            bool oldShowVisibilityDatabaseIssues = false;

            try
            {
                // Always true at this point, so the wait indicator is started before the
                // sub-editor saves.
                if (retCode == RetCodes.Ok)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_DatabaseGTSave"), LocalizationManager.GetString("SavingDatabase") + "..", false);
                }

                // Sub-editors are saved in the order products, categories, promotions, and only
                // those that exist; the first failure skips the rest.
                if (retCode == RetCodes.Ok && prodEditor != null)
                {
                    retCode = SaveProducts();
                }

                if (retCode == RetCodes.Ok && catEditor != null)
                {
                    retCode = SaveCategories();
                }

                if (retCode == RetCodes.Ok && promEditor != null)
                {
                    retCode = SavePromotions();
                }

                // Perform checks
                if (retCode == RetCodes.Ok)
                {
                    oldShowVisibilityDatabaseIssues = Program.UserConfig.ShowVisibilityDatabaseIssues;

                    // Same check/show/solve loop as SavePackage, except that this
                    // SolveDatabaseProblems overload reports no corrected-data flag.
                    do
                    {
                        retCode = GigaTouchGlobal.LocalDatabase.Database.CheckDatabaseProblems(out issues);

                        if (retCode == RetCodes.Ok && issues != null)
                        {
                            retCode = GTGlobal.PopupManager.ShowDatabaseIssues(this, out buttonClicked, ref oldShowVisibilityDatabaseIssues, ref issues);
                        }

                        if (retCode == RetCodes.Ok && issues != null)
                        {
                            retCode = GigaTouchGlobal.LocalDatabase.Database.SolveDatabaseProblems(ref issues);
                        }
                    }
                    while ((issues != null) && buttonClicked && (retCode == RetCodes.Ok));

                    // The config is saved only on success and only if the popup changed the
                    // visibility setting.
                    if (retCode == RetCodes.Ok && oldShowVisibilityDatabaseIssues != Program.UserConfig.ShowVisibilityDatabaseIssues)
                    {
                        Program.UserConfig.ShowVisibilityDatabaseIssues = oldShowVisibilityDatabaseIssues;
                        Program.UserConfig.Save(SaveMode.Overwrite);
                    }

                    // The existing editors are reloaded so they show the database after any
                    // corrections.
                    if (retCode == RetCodes.Ok && prodEditor != null)
                    {
                        retCode = LoadProductsEditor();
                    }

                    if (retCode == RetCodes.Ok && catEditor != null)
                    {
                        retCode = LoadCategoriesEditor();
                    }

                    if (retCode == RetCodes.Ok && promEditor != null)
                    {
                        retCode = LoadPromotionsEditor();
                    }

                }

                // Actual save

                if (retCode == RetCodes.Ok)
                {
                    // DoEvents below lets the wait indicator paint before the save starts.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("SavingModifications") + "..");
                    Application.DoEvents();

                    if (retCode == RetCodes.Ok)
                    {
                        // LocalDatabase.Save fills the shared errorMessages field.
                        retCode = GigaTouchGlobal.LocalDatabase.Save(false, out errorMessages);
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // Moving to the repository happens only after a successful save.
                        retCode = GigaTouchGlobal.LocalDatabase.Database.MoveToRepository();
                    }

                    // Update Repository Header

                    if (retCode == RetCodes.Ok)
                    {
                        // The repository map header takes its structure version and last-edit time
                        // from the local database, and the status goes to Nodes[0].
                        // databaseGTHasBeenEdited is set before the map save, so it stays true
                        // even if that save fails.
                        GigaTouchGlobal.CurrentRepositoryMap.StructureVersion = GigaTouchGlobal.LocalDatabase.Database.DatabaseStructureVersion;
                        GigaTouchGlobal.CurrentRepositoryMap.LastEdited = GigaTouchGlobal.LocalDatabase.Database.DatabaseLastEdited;
                        GigaTouchGlobal.CurrentRepositoryMap.Nodes[0].DatabaseStatus = GigaTouchGlobal.LocalDatabase.Database.GetDatabaseStatus();
                        databaseGTHasBeenEdited = true;

                        retCode = GigaTouchGlobal.CurrentRepositoryMap.Save(SaveMode.Overwrite);
                    }
                }

                // The toolbar is refreshed on every path that does not throw.
                ChooseToolbar(shownEditor);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // Also reached after an exception, which skips the normal end of the wait.
            GigaTouchGlobal.EndWaiting();

            // Ok, SaveUnnecessary and OperationCancelled stay silent. Any other code shows a
            // three-line problem/solution message and is returned as FailButTraced, which the
            // command handlers above treat as already reported.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.SaveUnnecessary:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    errorMessages = new List<string>();
                    errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + "." + Environment.NewLine);
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_DatabaseGTSave"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButTraced;
                    errorMessages = null;
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Returns true if the closure of the editor was not allowed
        /// This is subordinated to the closure of Packages and GigaTouch DB 
        /// </summary>
        public bool CanCloseEditor()
        {
            // Calling this method runs the real close flow, including prompts, saving and
            // disposal, not just a query. It returns true for every result other than Allow, so
            // true means the editor stayed open or closing failed.
            RetCodes retCode = RetCodes.Ok;

            if (isDatabaseGT)
            {
                retCode = CloseDatabaseGT();
            }
            else
            {
                retCode = ClosePackage();
            }

            return retCode != GigaTouchGlobal.RetCodes.Allow;
        }

        /// <summary>
        /// Returns true if any editors are dirty
        /// </summary>
        public bool SomeEditorsEdited()
        {
            // A null sub-editor counts as not edited. All three are tested, and any one with
            // Edited set makes the result true.
            bool someEdited = false;

            if (prodEditor != null && prodEditor.Edited)
            {
                someEdited = true;
            }

            if (catEditor != null && catEditor.Edited)
            {
                someEdited = true;
            }

            if (promEditor != null && promEditor.Edited)
            {
                someEdited = true;
            }

            return someEdited;
        }

        /// <summary>
        /// Handles the package close command by toolbar
        /// </summary>
        public override void cmdClose_Toolbar(object sender, EventArgs e)
        {
            try
            {
                // The database GT mode closes through CloseDatabaseGT; otherwise the package is
                // closed.
                RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

                if (isDatabaseGT)
                {
                    retCode = CloseDatabaseGT();
                }
                else
                {
                    retCode = ClosePackage();
                }

                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;

                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;

                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        // Allow and Deny reach the default branch, but a completed close
                        // (ClosePackage turns Ok into Allow) and a refused close show nothing
                        // here. Only other codes show errorMessages.
                        if (retCode != GigaTouchGlobal.RetCodes.Allow && retCode != GigaTouchGlobal.RetCodes.Deny)
                        {
                            retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Close"), errorMessages, true);
                            retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Handles the package close command by context menu
        /// </summary>
        public override void cmdClose_ContextMenu(object sender, EventArgs e)
        {
            try
            {
                RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

                // Same dispatch and result handling as the toolbar close.
                if (isDatabaseGT)
                {
                    retCode = CloseDatabaseGT();
                }
                else
                {
                    retCode = ClosePackage();
                }

                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;

                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;

                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        // Allow and Deny are silent; any other unlisted code shows errorMessages
                        // and then clears it.
                        if (retCode != GigaTouchGlobal.RetCodes.Allow && retCode != GigaTouchGlobal.RetCodes.Deny)
                        {
                            retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Close"), errorMessages, true);
                            retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        
        /// <summary>
        /// Closes the actual Package of GigaTouch
        /// </summary>
        public override RetCodes ClosePackage()
        {
            // Deny and Allow are used as the decision values: Deny means closing is refused or
            // must still be confirmed, and Allow means closing may proceed.
            RetCodes retCode = GigaTouchGlobal.RetCodes.Deny;
            DialogResult btnResult = System.Windows.Forms.DialogResult.None;
            RepositoryNode rn = null;

            // Cleared so that only messages collected during this call are shown at the end.
            errorMessages = null;

            try
            {
                // An edited package starts as Deny, meaning the user must be asked. An unedited
                // one is Allow and skips the question.
                retCode = GigaTouchGlobal.CurrentPackage.CheckIfEdited() ? GigaTouchGlobal.RetCodes.Deny : GigaTouchGlobal.RetCodes.Allow;

                if (retCode == RetCodes.Deny)
                {
                    // ShowQuestionPopup returns Ok when the question was shown, and the chosen
                    // button arrives in btnResult.
                    retCode = GigaTouch.GTGlobal.PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("DatabaseEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExit") + "?", GigaTouchGlobal.PopupButtons.YesNoCancel, out btnResult);

                    if (retCode == RetCodes.Ok)
                    {
                        switch (btnResult)
                        {
                            case DialogResult.Yes:
                                // Yes saves first. Ok or SaveUnnecessary allows the close, and any
                                // other result refuses it.
                                retCode = SavePackage();

                                if (retCode == RetCodes.Ok || retCode == RetCodes.SaveUnnecessary)
                                {
                                    retCode = RetCodes.Allow;
                                }
                                else
                                {
                                    // FailButTraced was already shown by SavePackage and
                                    // OperationCancelled needs no message. Only other codes add an
                                    // exit-denied message, which is shown after the close attempt.
                                    switch (retCode)
                                    {
                                        case GigaTouchGlobal.RetCodes.FailButTraced:
                                            break;

                                        case GigaTouchGlobal.RetCodes.OperationCancelled:
                                            break;

                                        default:
                                            errorMessages = new List<string>();
                                            errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine);
                                            errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                            errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                                            break;
                                    }

                                    retCode = RetCodes.Deny;
                                }
                                break;

                            case DialogResult.No:
                                // No discards the changes: closing is allowed as long as the popup
                                // itself succeeded.
                                if (retCode == RetCodes.Ok)
                                {
                                    retCode = GigaTouchGlobal.RetCodes.Allow;
                                }
                                break;

                            case DialogResult.Cancel:
                                // Cancel keeps the editor open.
                                retCode = GigaTouchGlobal.RetCodes.Deny;
                                break;
                        }
                    }
                    else
                    {
                        // The question popup itself failed. A message is added unless the code is
                        // FailButTraced or Deny, and the close is refused either way.
                        switch (retCode)
                        {
                            case GigaTouchGlobal.RetCodes.FailButTraced:
                                break;

                            case GigaTouchGlobal.RetCodes.Deny:
                                break;

                            default:
                                errorMessages = new List<string>();
                                errorMessages.Add(LocalizationManager.GetString("DatabaseSaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine);
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                                break;
                        }
                        
                        retCode = GigaTouchGlobal.RetCodes.Deny;
                    }
                }

                if (retCode == RetCodes.Allow)
                {
                    // Closing proceeds: retCode is reset to Ok and the stages below are gated by
                    // it again.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Close"), LocalizationManager.GetString("ClosingDatabase") + "..", false);
                    retCode = GigaTouchGlobal.RetCodes.Ok;

                    if (retCode == RetCodes.Ok)
                    {
                        // A CleanChangedMedia failure skips all disposal and leads to the
                        // force-close question below.
                        retCode = CleanChangedMedia();
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // Layout is resumed only inside the frmMain handover branch below.
                        this.SuspendLayout();

                        // Each existing sub-editor is cleared before it is disposed.
                        if (prodEditor != null)
                        {
                            prodEditor.Clear();
                            prodEditor.Dispose();
                        }

                        if (catEditor != null)
                        {
                            catEditor.Clear();
                            catEditor.Dispose();
                        }

                        if (promEditor != null)
                        {
                            promEditor.Clear();
                            promEditor.Dispose();
                        }

                        // The oversize flag is captured before the package is closed, because rn
                        // needs it here and the force-close path below reuses it.
                        EditedPackageIsOversized = GigaTouchGlobal.CurrentPackage.Oversize;
                        
                        // rn describes this package's repository entry and is passed to frmMain
                        // when the editor is closed.
                        rn = new RepositoryNode(GigaTouchGlobal.ArchiveObject.Package, GigaTouchGlobal.CurrentPackage.FullRepositoryPath, "", false, EditedPackageIsOversized);

                        if (GigaTouchGlobal.CurrentPackage != null)
                        {
                            GigaTouchGlobal.CurrentPackage.Close();
                        }

                        // The review panel is disposed together with the package.
                        GigaTouchGlobal.reviewPanelManager.DisposeReviewPanel();

                        // The handover happens only when the MDI parent's type full name is
                        // GigaTouch.frmMain. The context menu is disposed, errorMessages cleared,
                        // and CloseDatabaseEditor receives deleteFolderOnClose and rn.
                        if (MdiParent != null && MdiParent.GetType().FullName == "GigaTouch.frmMain")
                        {
                            if (contextMenu != null)
                            {
                                contextMenu.Dispose();
                            }
                            contextMenu = null;

                            errorMessages = null;

                            ((frmMain)MdiParent).CloseDatabaseEditor(deleteFolderOnClose, rn);
                            this.ResumeLayout();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            GigaTouchGlobal.EndWaiting();

            // Messages collected during the decision phase are shown once here, after the wait
            // indicator is closed.
            if (errorMessages != null && errorMessages.Count > 0)
            {
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Close"), errorMessages, true);
            }

            // Ok (closed) and Deny (refused) are final. Any other code, such as a
            // CleanChangedMedia failure or a logged exception, asks the user whether to force the
            // close.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.Deny:
                    break;

                default:
                    // The popup's code replaces retCode. If it returned Ok and the user chose Yes,
                    // the method ends as Allow. If it returned Ok and the user chose No, the
                    // result becomes Deny. A failing popup keeps its own code.
                    retCode = GigaTouch.GTGlobal.PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("AskForceClose") + "?", GigaTouchGlobal.PopupButtons.YesNo, out btnResult);

                    if (btnResult == DialogResult.Yes)
                    {
                        // A forced close uses the same frmMain handover as the normal path. rn is
                        // rebuilt only while CurrentPackage is non-null and otherwise keeps its
                        // earlier value.
                        if (MdiParent != null && MdiParent.GetType().FullName == "GigaTouch.frmMain")
                        {
                            if (contextMenu != null)
                            {
                                contextMenu.Dispose();
                            }
                            contextMenu = null;

                            errorMessages = null;

                            if (GigaTouchGlobal.CurrentPackage != null)
                            {
                                rn = new RepositoryNode(GigaTouchGlobal.ArchiveObject.Package, GigaTouchGlobal.CurrentPackage.FullRepositoryPath, "", false, EditedPackageIsOversized);
                            }
                            ((frmMain)MdiParent).CloseDatabaseEditor(deleteFolderOnClose, rn);
                            this.ResumeLayout();
                        }
                    }
                    else if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retCode = GigaTouchGlobal.RetCodes.Deny;
                    }
                    break;
            }

            // Cleared whether or not its contents were shown, so nothing carries over to the next
            // command.
            errorMessages = null;

            // A finished close is returned as Allow, the value CanCloseEditor and the close
            // handlers treat as success.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                retCode = GigaTouchGlobal.RetCodes.Allow;
            }

            return retCode;
        }
    }
}
