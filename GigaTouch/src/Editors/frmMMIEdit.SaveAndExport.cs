/*
 * Implements the save, save-as, export and close commands of the MMI editor form. Each toolbar or
 * context-menu handler calls one worker (ExportPackage, SavePackage, SavePackageAs or
 * ClosePackage) and shows the shared errorMessages list for failures the worker has not already
 * reported. Inside the workers, steps are chained through one RetCodes value: each step runs only
 * while that value is Ok, so the first failure or cancellation skips everything after it. The
 * workers share the errorMessages field, the sub-editor fields (scrEditor, msgEditor, selEditor
 * and the rest), GigaTouchGlobal.CurrentPackage and the global waiting indicator. ExportPackage
 * may call SavePackage, and SavePackageAs moves the package folders and then calls SavePackage to
 * write the result.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDock;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Xml.Schema;
using System.Runtime;
using GigaTouch.Localization;
using Infragistics.Win.UltraWinEditors;
using GigaTouch.Package;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        /// <summary>
        /// Toolbar entry for export, which turns the ExportPackage result into user feedback. Ok,
        /// OperationCancelled and FailButMessageAlreadyShown end quietly. Any other code shows the
        /// errorMessages list under the export title. Exceptions are logged through WriteException
        /// and not rethrown, so none escape into the WinForms event dispatch.
        /// </summary>
        public override void cmdExportPackage_Toolbar(Object sender, EventArgs e) {
            try {
                GigaTouchGlobal.RetCodes retCode = ExportPackage();
                switch (retCode) {
                    case GigaTouchGlobal.RetCodes.Ok: break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled: break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Export"), errorMessages);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        // errorMessages is a form field shared with the workers, so clearing it
                        // keeps one failure's messages from appearing again in a later popup.
                        errorMessages = null;
                        break;
                }
            } catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Context-menu twin of the toolbar export handler. It calls the same ExportPackage and
        /// handles the outcome in the same way, so the two stay interchangeable.
        /// </summary>
        public override void cmdExportPackage_ContextMenu(Object sender, EventArgs e) {
            try {
                GigaTouchGlobal.RetCodes retCode = ExportPackage();
                switch (retCode) {
                    case GigaTouchGlobal.RetCodes.Ok: break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled: break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Export"), errorMessages);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            } catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Returns Ok when the export finished or the chosen destination was None. It returns
        /// OperationCancelled when the user cancels the save prompt, and MMITooLarge when the
        /// package is overloaded and the user config does not allow oversize export. Otherwise it
        /// passes on the first failing code from a save step, or the code WriteException returns
        /// for an exception.
        /// </summary>
        public GigaTouchGlobal.RetCodes ExportPackage() {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.ExportLocation exportLocation = GigaTouchGlobal.ExportLocation.None;
            Boolean supportNetworking = false;
            String externalFilePath = "";
            DialogResult dialogResult = DialogResult.None;
            try {
                // Reset so that only messages produced by this export reach the handler's popup.
                errorMessages = null;
                // With no current package, the overload check is skipped and supportNetworking
                // stays false when it is passed to the destination chooser.
                if (GigaTouchGlobal.CurrentPackage != null) {
                    supportNetworking = ProjectsSupport.IsNetworkedTouchProject(GigaTouchGlobal.CurrentPackage.MMI.Project);
                    // Any one of the four storage overload flags triggers the warning. The message
                    // adds one line per flag that is set; for example, Flash and USB both set adds
                    // the FlashOverloaded and UsbOverloaded lines.
                    if (GigaTouchGlobal.CurrentPackage.FlashOverload || GigaTouchGlobal.CurrentPackage.SDOverload || GigaTouchGlobal.CurrentPackage.HddOverload || GigaTouchGlobal.CurrentPackage.UsbOverload) {
                        // The waiting indicator is closed before the modal warning popup is shown.
                        GigaTouchGlobal.EndWaiting();
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Open"),
                            LocalizationManager.GetString("MMILocationOverloaded") + ". " + Environment.NewLine + LocalizationManager.GetString("ReviewMMIContent") + ". " + LocalizationManager.GetString("ReferToSettingsEditor") + Environment.NewLine +
                            (GigaTouchGlobal.CurrentPackage.FlashOverload ? LocalizationManager.GetString("FlashOverloaded") + Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.SDOverload    ? LocalizationManager.GetString(   "SDOverloaded") + Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.HddOverload   ? LocalizationManager.GetString(  "HddOverloaded") + Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.UsbOverload   ? LocalizationManager.GetString(  "UsbOverloaded") + Environment.NewLine : ""));
                        // The overload blocks the export with MMITooLarge. Only
                        // AllowOversizeExport in the user config puts it back to Ok, and the
                        // warning has already been shown either way.
                        retCode = GigaTouchGlobal.RetCodes.MMITooLarge;
                        if (Program.UserConfig.AllowOversizeExport) {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    // The chooser fills exportLocation and externalFilePath. externalFilePath is
                    // used only by the network branch below.
                    retCode = GTGlobal.PopupManager.ShowExportDestinationChoice(this, LocalizationManager.GetString("cmdName_Export"), LocalizationManager.GetString("ExportDestinationPopupInstructions"), supportNetworking, out exportLocation, out externalFilePath);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    // Each sub-editor field that is not null writes its pending edits back before
                    // exporting. The order here is screens, messages, selections, battery promos,
                    // pictures, animations and settings, and a failure stops the rest.
                    if (scrEditor != null) {
                        retCode = SaveScreens();
                    }
                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                        ( msgEditor != null)) {
                        retCode = SaveMessages();
                    }
                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                        ( selEditor != null)) {
                        retCode = SaveSelections();
                    }
                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                        ( bprEditor != null)) {
                        retCode = SaveBatteryPromos();
                    }
                    if((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                        ( picEditor != null)) {
                        retCode = SavePictures();
                    }
                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                        ( aniEditor != null)) {
                        retCode = SaveAnimations();
                    }
                    if((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                        ( setEditor != null)) {
                        retCode = SaveSettings();
                    }
                    // The unsaved-package question is skipped for network exports. Yes runs
                    // SavePackage first, No exports without saving, and Cancel becomes
                    // OperationCancelled.
                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (GigaTouchGlobal.CurrentPackage.Edited) && (exportLocation != GigaTouchGlobal.ExportLocation.Network)) {
                        retCode = GTGlobal.PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("MMIEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExport") + "?", GigaTouchGlobal.PopupButtons.YesNoCancel, out dialogResult);
                        if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (dialogResult == DialogResult.Cancel)) {
                            retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                        }
                        if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (dialogResult == DialogResult.Yes)) {
                            // SavePackage reports its own failures, and any code other than Ok it
                            // returns stops the export before the destination switch.
                            retCode = SavePackage();
                        }
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // None returns Ok without writing anything. The folder and bin
                        // destinations share one call, which receives the chosen location and the
                        // subPackages field.
                        switch (exportLocation) {
                            case GigaTouchGlobal.ExportLocation.None: 
                                break;
                            case GigaTouchGlobal.ExportLocation.FileSystem_Folder:
                            case GigaTouchGlobal.ExportLocation.FileSystem_Bin:
                                retCode = ExportPackageToFileSystem(exportLocation, subPackages);
                                break;
                            case GigaTouchGlobal.ExportLocation.Network:
                                ExportPackageToNetwork(externalFilePath);
                                break;
                        }
                    }
                }
            } catch (Exception ex) {
                // An exception becomes the code WriteException returns, so the handlers treat it
                // like any other failure.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }        
        /// <summary>
        /// Toolbar entry for Save. Ok, OperationCancelled and FailButMessageAlreadyShown end
        /// quietly; any other code shows errorMessages under the package-save title and clears the
        /// field.
        /// </summary>
        public override void cmdSavePackage_Toolbar(Object sender, EventArgs e) {
            try {
                GigaTouchGlobal.RetCodes retCode = SavePackage();
                switch (retCode) {
                    case GigaTouchGlobal.RetCodes.Ok: break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled: break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            } catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Context-menu twin of the toolbar Save handler, with the same outcome handling.
        /// </summary>
        public override void cmdSavePackage_ContextMenu(Object sender, EventArgs e) {
            try {
                GigaTouchGlobal.RetCodes retCode = SavePackage();
                switch (retCode) {
                    case GigaTouchGlobal.RetCodes.Ok: break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled: break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            } catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Writes every open editor back into the current package and saves it in overwrite mode,
        /// then reloads animations and editor content from the saved state. Failures are reported
        /// here in a popup and returned as FailButTraced. SaveUnnecessary and OperationCancelled
        /// pass through without any message.
        /// </summary>
        public override GigaTouchGlobal.RetCodes SavePackage() {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            String newCustomerVersion = "";
            DialogResult dialogResult = DialogResult.None;
            try {
                GigaTouchGlobal.WriteLog("Save MMI requested");
                // Settings are saved first. A failure there skips the customer-version prompt and
                // every later step.
                retCode = SaveSettings();
                // The prompt appears only when the MMI has a customer version. It is prefilled
                // with the current value, which is also passed as the previous description. OK
                // continues even with the text unchanged, and any other dialog result turns into
                // OperationCancelled.
                if ((retCode == GigaTouchGlobal.RetCodes.Ok) && GigaTouchGlobal.CurrentPackage.MMI.HasCustomerVersion) {
                    newCustomerVersion = GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion;
                    retCode = GTGlobal.PopupManager.ShowTextRequestPopup(this, LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("CustomerVersionTitle"), LocalizationManager.GetString("PreviousDescription"), GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion, LocalizationManager.GetString("CustomerVersion"), ref newCustomerVersion, out dialogResult);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        if (dialogResult == DialogResult.OK) {
                            // Only a real change marks the package edited, as GlobalVariable
                            // content, and pushes the new value into the settings editor if one
                            // exists. Confirming the same text therefore adds no edit.
                            if (GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion != newCustomerVersion) {
                                GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion = newCustomerVersion;
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable);
                                if (setEditor != null) {
                                    setEditor.UpdateCustomerVersion(newCustomerVersion);
                                }
                            }
                            // The title is the assembly name, the localized version abbreviation
                            // with GTVersionSuper, and the package name. For package Demo with
                            // customer version A2 it ends in " - Demo [A2]"; an empty customer
                            // version drops the brackets.
                            if (this.Parent != null) {
                                this.ParentForm.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " + GTGlobal.VersionManager.GTVersionSuper + " - " + GigaTouchGlobal.CurrentPackage.Name + (GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion != "" ? " [" + GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion + "]" : "");
                            }
                        } else {
                            retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    // The waiting indicator starts only after the prompt succeeded. The EndWaiting
                    // after the try block closes it on every exit.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("SavingMMI") + "..", false);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    if ((msgEditor != null) || (GigaTouchGlobal.CurrentPackage.Win1252MessagesFormat)) { // always need to save win1252 conversions
                        retCode = SaveMessages();
                    }
                }
                if ((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                    ( selEditor != null)) {
                    retCode = SaveSelections();
                }
                if ((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                    ( bprEditor != null)) {
                    retCode = SaveBatteryPromos();
                }
                if((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                    ( picEditor != null)) {
                    retCode = SavePictures();
                }
                if ((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                    ( aniEditor != null)) {
                    retCode = SaveAnimations();
                }
                // Screens are saved last here, whereas ExportPackage saves them first.
                if ((retCode == GigaTouchGlobal.RetCodes.Ok) &&
                    ( scrEditor != null)) {
                    retCode = SaveScreens();
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    // Animations are closed before the package is written. CloseAnimations returns
                    // Deny when there is no screen editor, and since only Ok continues, the
                    // package write below is then skipped.
                    retCode = CloseAnimations();
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("SavingModifications") + "..");
                    // DoEvents processes pending window messages so the new waiting text paints
                    // before the blocking save starts.
                    Application.DoEvents();
                        if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                            // Save fills errorMessages with any details of a failure.
                            retCode = GigaTouchGlobal.CurrentPackage.Save(GigaTouchGlobal.SaveMode.Overwrite, false, false, out errorMessages);
                        }
                        if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                            // Edited is cleared only after a successful write. A failed save
                            // therefore leaves the package marked edited, and a later export asks
                            // again whether to save.
                            GigaTouchGlobal.CurrentPackage.Edited = false;
                        }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // After writing, the animations are reloaded, the MMI is moved to the
                        // repository and each open editor reloads its content, so the editors show
                        // the saved files. Every step needs the previous one to return Ok.
                        retCode = scrEditor.ReloadAnimations();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        retCode = GigaTouchGlobal.CurrentPackage.MMI.MoveToRepository();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (picEditor    != null)) { retCode = picEditor.ReloadContent()   ; }
                        if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (aniEditor    != null)) { retCode = aniEditor.ReloadContent()   ; }
                        if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (selEditor    != null)) { retCode = selEditor.ReloadTable()     ; }
                        if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (bprEditor    != null)) { retCode = bprEditor.ReloadPictures()  ; }
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The review package is marked saved only when all the post-save steps
                        // succeeded.
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(true);
                    }
                    // This warning runs whenever the save block was entered, whatever the later
                    // steps returned. The popup's result is discarded, so it never changes
                    // retCode.
                    if (GigaTouchGlobal.CurrentPackage.FlashOverload || GigaTouchGlobal.CurrentPackage.SDOverload || GigaTouchGlobal.CurrentPackage.HddOverload || GigaTouchGlobal.CurrentPackage.UsbOverload) {
                        GigaTouchGlobal.EndWaiting();
                        GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Open"),
                            LocalizationManager.GetString("MMILocationOverloaded") + ". " + Environment.NewLine + LocalizationManager.GetString("ReviewMMIContent") + ". " + LocalizationManager.GetString("ReferToSettingsEditor") + Environment.NewLine +
                            (GigaTouchGlobal.CurrentPackage.FlashOverload ? LocalizationManager.GetString("FlashOverloaded") + Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.SDOverload    ? LocalizationManager.GetString(   "SDOverloaded") + Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.HddOverload   ? LocalizationManager.GetString(  "HddOverloaded") + Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.UsbOverload   ? LocalizationManager.GetString(  "UsbOverloaded") + Environment.NewLine : ""));
                    }
                }
                // ChooseToolbar runs on every path that does not throw, including cancellation,
                // with the shown editor and last selected object.
                ChooseToolbar(shownEditor, lastSelectedObject);
            } catch (Exception ex) {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // Placed after the try/catch so the waiting indicator also closes after an exception.
            GigaTouchGlobal.EndWaiting();
            // A failure builds three entries: a header, the problem text from RetCodesToString and
            // the hint from RetCodesToSolution. They are shown here and the method returns
            // FailButTraced, which tells callers such as SavePackageAs that the failure was
            // already reported.
            switch (retCode) {
                case GigaTouchGlobal.RetCodes.Ok: break;
                case GigaTouchGlobal.RetCodes.SaveUnnecessary: break;
                case GigaTouchGlobal.RetCodes.OperationCancelled: break;
                default:
                    errorMessages = new List<String>();
                    errorMessages.Add(LocalizationManager.GetString("MMISaveProblems") + "." + Environment.NewLine);
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages);
                    retCode = GigaTouchGlobal.RetCodes.FailButTraced;
                    errorMessages = null;
                    break;
            }
            GigaTouchGlobal.WriteLog("Save MMI completed: " + retCode.ToString());
            return retCode;
        }
        /// <summary>
        /// Toolbar entry for Save As. Ok, OperationCancelled and FailButMessageAlreadyShown end
        /// quietly; any other code shows errorMessages under the save-as title.
        /// </summary>
        public override void cmdSavePackageAs_Toolbar(Object sender, EventArgs e) {
            try {
                GigaTouchGlobal.RetCodes retCode = SavePackageAs();
                switch (retCode) {
                    case GigaTouchGlobal.RetCodes.Ok: break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled: break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSaveAs"), errorMessages);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            } catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Context-menu twin of the toolbar Save As handler, with the same outcome handling.
        /// </summary>
        public override void cmdSavePackageAs_ContextMenu(Object sender, EventArgs e) {
            try {
                GigaTouchGlobal.RetCodes retCode = SavePackageAs();
                switch (retCode) {
                    case GigaTouchGlobal.RetCodes.Ok: break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled: break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;
                    default:
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSaveAs"), errorMessages);
                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            } catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Lets the user pick a new location and name in the packages browser, then copies the
        /// unpacked and repository folders to match. Next it moves the current package there,
        /// updates the window title and finally calls SavePackage. It returns SavePackage's result,
        /// OperationCancelled on cancel, or FailButTraced after showing its own error popup.
        /// </summary>
        public override GigaTouchGlobal.RetCodes SavePackageAs() {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataSet packageAsStorageCollectionDataSet = null;
            DialogResult packageDialogResult = DialogResult.OK;
            String newPackageName = "";
            String newExternalAbsolutePath = "";
            String newExternalRelativePath = "";            
            RepositoryNode selectedNode = null;
            try {
                GigaTouchGlobal.WriteLog("SaveAs MMI requested");
                // Both defaults come from the current package: its name, and the folder that holds
                // its repository file.
                newPackageName = GigaTouchGlobal.CurrentPackage.Name;                
                newExternalAbsolutePath = SystemUtil.GetFolderPath(GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    // The browser works on a copy, so the live collectionDataSet only changes when
                    // the user confirms a location.
                    packageAsStorageCollectionDataSet = collectionDataSet.Copy();
                    retCode = GTGlobal.PopupManager.ShowPackagesBrowser(this, LocalizationManager.GetString("SelectPackageLocation"), newExternalAbsolutePath, newPackageName, packageAsStorageCollectionDataSet, true, out packageDialogResult, out packageAsStorageCollectionDataSet, out selectedNode);
                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (packageDialogResult == DialogResult.OK)) {
                        newPackageName = selectedNode.Name;
                        newExternalAbsolutePath = selectedNode.AbsolutePath;
                        newExternalRelativePath = selectedNode.RelativePath;
                        if (packageAsStorageCollectionDataSet != null) {
                            // The browser's collection is adopted, and collectionEdited set, only
                            // when no folder with the new name exists yet at the chosen absolute
                            // path.
                            if (!SystemUtil.PathExists(newExternalAbsolutePath + "\\" + newPackageName)) {
                                collectionDataSet = packageAsStorageCollectionDataSet.Copy();
                                collectionEdited = true; 
                            }
                        }
                    }
                    // Cancel ends the save-as before any files are touched.
                    if (packageDialogResult == DialogResult.Cancel) {
                        retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSaveAs"), LocalizationManager.GetString("RenamingPackage") + "...", false);
                    // Animations are closed before the folders are copied, and reloaded at the end
                    // of this block.
                    retCode = CloseAnimations();                    
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The temp path is built without a separator before the relative path.
                        // With relative path "Sites\\A" and name "P" it is TempPath +
                        // "Sites\\A\\P"; an empty relative path gives TempPath + "P".
                        retCode = SystemUtil.CopyFolder(GTGlobal.TemporaryFilesManager.TempPath + newExternalRelativePath + (newExternalRelativePath == "" ? "" : "\\") + newPackageName, GigaTouchGlobal.CurrentPackage.FullUnpackedPath, true);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The App subfolder under the current unpacked path is deleted after the
                        // copy.
                        retCode = SystemUtil.DeleteFolder(GigaTouchGlobal.CurrentPackage.FullUnpackedPath + "\\" + GTGlobal.PathManager.App, true);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The repository copy gets the new relative folder, the current package's
                        // repository folder, and both the new and the current names.
                        retCode = SystemUtil.CopyFolder(GTGlobal.PathManager.RepositoryPath + "\\" + newExternalRelativePath, SystemUtil.GetFolderPath(GigaTouchGlobal.CurrentPackage.FullRepositoryPath), newPackageName, GigaTouchGlobal.CurrentPackage.Name, true);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The rename runs only if a .bin named after the current package exists in
                        // the new repository folder. With current name Demo and new name Demo2, it
                        // looks for Demo2\\Demo.bin and calls RenameFile with Demo2.bin and
                        // Demo.bin.
                        if (File.Exists(GTGlobal.PathManager.RepositoryPath + "\\" + newExternalRelativePath + (newExternalRelativePath == "" ? "" : "\\") + newPackageName + "\\" + GigaTouchGlobal.CurrentPackage.Name + ".bin")) {
                            retCode = SystemUtil.RenameFile(GTGlobal.PathManager.RepositoryPath + "\\" + newExternalRelativePath + (newExternalRelativePath == "" ? "" : "\\") + newPackageName, newPackageName + ".bin", GigaTouchGlobal.CurrentPackage.Name + ".bin", true);
                        }
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The same existence check and rename for the _SettingsMMI.bin file.
                        if (File.Exists(GTGlobal.PathManager.RepositoryPath + "\\" + newExternalRelativePath + (newExternalRelativePath == "" ? "" : "\\") + newPackageName + "\\" + GigaTouchGlobal.CurrentPackage.Name + "_SettingsMMI.bin")) {
                            retCode = SystemUtil.RenameFile(GTGlobal.PathManager.RepositoryPath + "\\" + newExternalRelativePath + (newExternalRelativePath == "" ? "" : "\\") + newPackageName, newPackageName + "_SettingsMMI.bin", GigaTouchGlobal.CurrentPackage.Name + "_SettingsMMI.bin", true);
                        }
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        retCode = scrEditor.ReloadAnimations();
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    // Move points the current package at the new relative path and name. It runs
                    // only after all the file steps succeeded.
                    retCode = GigaTouchGlobal.CurrentPackage.Move(newExternalRelativePath, newPackageName);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    if (this.Parent != null) {
                        // The title is rebuilt the same way SavePackage does it, but with the new
                        // package name.
                        this.ParentForm.Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " + GTGlobal.VersionManager.GTVersionSuper + " - " + newPackageName + (GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion != "" ? " [" + GigaTouchGlobal.CurrentPackage.MMI.CustomerVersion + "]" : "");
                    }
                    // The waiting indicator closes before SavePackage, which may prompt for the
                    // customer version and then starts its own waiting message.
                    GigaTouchGlobal.EndWaiting();
                    retCode = SavePackage();
                }
            } catch (Exception ex) {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            GigaTouchGlobal.EndWaiting();
            // FailButTraced and FailButMessageAlreadyShown stay silent because their message was
            // already shown. OperationCancelled reaches the default branch but is excluded there,
            // so it returns without a popup.
            switch (retCode) {
                case GigaTouchGlobal.RetCodes.Ok: break;
                case GigaTouchGlobal.RetCodes.SaveUnnecessary: break;
                case GigaTouchGlobal.RetCodes.FailButTraced: break;
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;
                default:
                    if (retCode != GigaTouchGlobal.RetCodes.OperationCancelled) {
                        errorMessages = new List<String>();
                        errorMessages.Add(LocalizationManager.GetString("MMISaveProblems") + "." + Environment.NewLine);
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                        retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageSave"), errorMessages);
                        retCode = GigaTouchGlobal.RetCodes.FailButTraced;
                        errorMessages = null;
                    }
                    break;
            }
            GigaTouchGlobal.WriteLog("SaveAs MMI completed: " + retCode.ToString());
            return retCode;
        }
        /// <summary>
        /// Calls ClosePackage and returns false only when it answers Allow; any other code returns
        /// true.
        /// </summary>
        public Boolean CanCloseEditor() {
            return (ClosePackage() == GigaTouchGlobal.RetCodes.Allow ? false : true);
        }
        /// <summary>
        /// Closes the animations held by the screen editor, then the animation editor's preview,
        /// and then asks for memory optimization. It returns Deny when there is no screen editor,
        /// otherwise the screen editor's result or the code from WriteException.
        /// </summary>
        GigaTouchGlobal.RetCodes CloseAnimations() {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Deny;
            // Reset so the caller sees only messages from this close.
            errorMessages = null;
            try {
                if (scrEditor != null) {
                    retCode = scrEditor.CloseAnimations();
                }
                // The animation preview closes only after the screen editor closed its animations
                // with Ok.
                if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (aniEditor != null)) {
                    aniEditor.ClosePreview();
                }
                // Memory optimization runs even when the screen step failed or there is no screen
                // editor.
                GigaTouchGlobal.PerformMemoryOptimization();
            } catch (Exception ex) {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        /// <summary>
        /// Toolbar entry for Close. Allow and Deny are answers to the close request rather than
        /// errors, so they fall into the default branch without a popup; other failures show
        /// errorMessages under the close title.
        /// </summary>
        public override void cmdClose_Toolbar(Object sender, EventArgs e) {
            try {
                GigaTouchGlobal.RetCodes retCode = ClosePackage();
                switch (retCode) {
                    case GigaTouchGlobal.RetCodes.Ok: break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled: break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;
                    default:
                        if ((retCode != GigaTouchGlobal.RetCodes.Allow) && (retCode != GigaTouchGlobal.RetCodes.Deny)) {
                            retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageClose"), errorMessages);
                            retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                        }
                        break;
                }
            } catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Context-menu twin of the toolbar Close handler, with the same outcome handling.
        /// </summary>
        public override void cmdClose_ContextMenu(Object sender, EventArgs e) {
            try {
                GigaTouchGlobal.RetCodes retCode = ClosePackage();
                switch (retCode) {
                    case GigaTouchGlobal.RetCodes.Ok: break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled: break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;
                    default:
                        if ((retCode != GigaTouchGlobal.RetCodes.Allow) && (retCode != GigaTouchGlobal.RetCodes.Deny)) {
                            retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PackageClose"), errorMessages);
                            retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                        }
                        break;
                }
            } catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
    }

}
