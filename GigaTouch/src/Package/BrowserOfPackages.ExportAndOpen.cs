/*
 * Exports a package selected in the grid, opens it for network export through a review popup, or
 * opens it in the editors for its chosen sub-packages. Each export or open step writes a RetCodes
 * value, and the next step runs only while that value is still Ok. Exceptions are turned into a
 * code by WriteException. The shared errorMessages field is reset when an export or open starts,
 * and it gains Problem and Solution lines for failures that no popup has already reported. Long
 * steps are wrapped in GigaTouchGlobal.BeginWaiting and EndWaiting. Program.UserConfig keeps the
 * last export path and the oversize-export permission.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System.Windows;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared;
using Infragistics;
using System.Diagnostics.CodeAnalysis;

using System.CodeDom.Compiler;
using Infragistics.Win.UltraWinTree;

using GigaTouch;
using System.Data;
using System.Text;
using System.IO;
using System.Linq;
using System.ComponentModel;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using VallaNex;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Dialogs;

using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using System.ServiceProcess;

namespace GigaTouch.Package
{
    using static GigaTouchGlobal;

    internal partial class BrowserOfPackages : UserControl
    {
        #region Public interfaces
        /// <summary>
        /// Exports the package in the given grid row. FileSystem_Bin builds a temporary bin from
        /// the package modules, asks for a save location and copies the bin there. Any other
        /// location asks for a folder and unpacks the package into it. The row is marked as being
        /// exported while the copy or unpack runs, then reset and activated again. Returns Ok, a
        /// failure code or an exception code. The temporary bin is removed at the end whatever the
        /// outcome.
        /// </summary>
        private RetCodes ExportPackageToFileSystem(Infragistics.Win.UltraWinGrid.UltraGridRow row, ExportLocation pDestinationLocation)
        {
            // Starts at Ok so each later stage can be guarded by a single check on retCode.
            RetCodes retCode = RetCodes.Ok;
            DialogResult dialogResult = DialogResult.None;
            RepositoryNode repositoryNode = null;
            Infragistics.Win.UltraWinGrid.UltraGridRow row2MoveFocusOn = null;
            string destinationPath;
            string destinationFileName;
            string tmpPackageName = "";
            string tmpPackagePath = "";
            string tmpPackageDescription = "";
            string absoluteBinPath = "";
            string tmpArchivePathWithName = "";
            string tmpBinPathWithName = "";
            string tmpErrorMessages = "";
            bool isCreateFolder = false;
            bool packageIsLocationOverloaded = false;
            // Passed by ref to the explorer popup, which can change it. It starts as bin, the
            // format produced by the save branch.
            ImportExportManager.ImportExportFormat exportFormat = ImportExportManager.ImportExportFormat.bin;
            List<ImportExportManager.ImportExportFormat> availableFormats = null;
            PackageFormat packageFormat = PackageFormat.None;
            // Set when the package database is in Error status. It is passed to the build popup
            // and, when no format choice is offered, it refuses the export.
            bool forcePackageBuildOnly = false;
            try
            {
                // Cleared at the start so the list holds only messages from this export.
                errorMessages = new List<string>();
                // A null row or a row with no cells gives NoRowSelected, and nothing else runs.
                if (row != null && row.Cells.Count > 0)
                {
                    tmpPackageName = (string)row.Cells[columnName_RealName].Value;
                    tmpPackageDescription = (string)row.Cells[columnName_Description].Value;
                    tmpPackagePath = (string)row.Cells[columnName_AbsolutePath].Value;
                    packageIsLocationOverloaded = (bool)row.Cells[columnName_Oversize].Value;
                    // The trailing backslash is trimmed to avoid a doubled separator. For example,
                    // path "C:\Repo\Group\" and name "Pkg" give "C:\Repo\Group\Pkg", the source
                    // folder for the build and the unpack.
                    absoluteBinPath = tmpPackagePath.TrimEnd('\\') + "\\" + tmpPackageName;
                    // Temporary target of the build. The cleanup after the main try block deletes
                    // it if it exists.
                    tmpBinPathWithName = TemporaryFilesManager.TempFileNameWithPath + "\\" + tmpPackageName + ".bin";
                    repositoryNode = (RepositoryNode)row.Cells[columnName_RepositoryNode].Value;

                    // For an oversized package the user is told first. The popup's code is then
                    // replaced by MMITooLarge, and the export continues only if
                    // AllowOversizeExport is set. MMITooLarge is kept out of errorMessages, so the
                    // popup is the only report.
                    if (packageIsLocationOverloaded)
                    {
                        retCode = PopupManager.ShowMessagePopup(ownerForMessages, LocalizationManager.GetString("cmdName_Open"), LocalizationManager.GetString("PackageLocationOverloaded") + ". " + System.Environment.NewLine + LocalizationManager.GetString("ReviewPackageContent") + ". " + LocalizationManager.GetString("ReferToSettingsEditor"), true);
                        retCode = RetCodes.MMITooLarge;
                        if (Program.UserConfig.AllowOversizeExport)
                        {
                            retCode = RetCodes.Ok;
                        }
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        // Save branch: build a bin, choose a file, copy the bin.
                        if (pDestinationLocation == ExportLocation.FileSystem_Bin)
                        {
                            // NodeDatabase is checked for null before its status is read, because
                            // a package may have no database node.
                            if (repositoryNode.NodeDatabase != null && repositoryNode.NodeDatabase.DatabaseStatus == DatabaseElementStatus.Error)
                            {
                                forcePackageBuildOnly = true;
                            }
                            // Defaults to the node's own format. The build popup below may replace
                            // it through its out parameter.
                            packageFormat = repositoryNode.SubPackages.PackageFormat;
                            // The build popup appears only when the machine's package-management
                            // mode allows more than one export format. With a single format, a bad
                            // database stops the export with NoExportFormat_BadDB instead.
                            if (MoreThanOneExportFormatAvailable(repositoryNode.SubPackages.PackageFormat, GetMachinePackageManagementMode(repositoryNode.MachineType, repositoryNode.MachineVersion, repositoryNode.MMIModel)))
                            {
                                retCode = PopupManager.ShowExportPackageBuildPopup(ownerForMessages, forcePackageBuildOnly, repositoryNode.SubPackages, GetMachinePackageManagementMode(repositoryNode.MachineType, repositoryNode.MachineVersion, repositoryNode.MMIModel), out packageFormat);
                            }
                            else if (forcePackageBuildOnly)
                            {
                                retCode = RetCodes.NoExportFormat_BadDB;
                            }
                            if (retCode == RetCodes.Ok)
                            {
                                // ModulesToBin packs the package folder into the temporary bin
                                // with the chosen format. Its messages come back in
                                // tmpErrorMessages.
                                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Export"), LocalizationManager.GetString("PreparingPackage") + "..", false);
                                retCode = PackUnpack.ModulesToBin(absoluteBinPath, tmpBinPathWithName, false, true, packageFormat, out tmpErrorMessages);
                            }
                            // Build messages are kept whether the build succeeded or not.
                            if (tmpErrorMessages != "")
                            {
                                errorMessages.Add(tmpErrorMessages);
                            }
                            if (retCode == RetCodes.Ok)
                            {
                                // A missing temporary bin after a successful build still counts as
                                // a failure (MMIDoesNotExist), so the copy later always has a
                                // source.
                                if (!SystemUtil.FileExists(tmpBinPathWithName))
                                {
                                    retCode = RetCodes.MMIDoesNotExist;
                                }
                            }
                            if (retCode == RetCodes.Ok)
                            {
                                // An empty package name falls back to "Update" as the suggested
                                // file name.
                                destinationFileName = tmpPackageName == "" ? "Update" : tmpPackageName;
                                // The dialog starts in the folder of the last export. For example,
                                // "D:\Exports\Pkg.bin" gives "D:\Exports". An empty last path
                                // gives "". When GetDirectoryName returns null, as it does for a
                                // root such as "D:\", the last path itself is used.
                                destinationPath = Program.UserConfig.LastMMIExportDestinationPath == "" ? "" : Path.GetDirectoryName(Program.UserConfig.LastMMIExportDestinationPath) == null ? Program.UserConfig.LastMMIExportDestinationPath : Path.GetDirectoryName(Program.UserConfig.LastMMIExportDestinationPath);
                                // Fills the list of formats offered in the save dialog.
                                retCode = ImportExportManager.GetMMIFormats(out availableFormats);
                                // The wait indicator is closed before the modal save dialog is
                                // shown.
                                GigaTouchGlobal.EndWaiting();
                                // The save dialog returns the chosen full path, whether the user
                                // asked to create the target, and the chosen format by ref.
                                // Cancelling leaves dialogResult other than OK, and the method
                                // then ends with Ok without copying.
                                retCode = PopupManager.ShowExplorerPopup(ownerForMessages, LocalizationManager.GetString("SelectDestinationFolder"), destinationPath, destinationFileName,
                                    DialogType.saveFile, availableFormats, false, out dialogResult, out tmpArchivePathWithName, out isCreateFolder, ref exportFormat);             

                                if ((retCode == RetCodes.Ok) && (dialogResult == DialogResult.OK))
                                {
                                    // The chosen path is split into folder and file name because
                                    // CopyFile takes them separately.
                                    destinationPath = Path.GetDirectoryName(tmpArchivePathWithName);
                                    destinationFileName = Path.GetFileName(tmpArchivePathWithName);
                                    // When creation was requested over an existing file, that file
                                    // is deleted first. A failed delete stops the export.
                                    if (isCreateFolder && System.IO.File.Exists(tmpArchivePathWithName))
                                    {
                                        retCode = SystemUtil.DeleteFile(tmpArchivePathWithName);
                                    }

                                    if ((retCode == RetCodes.Ok) && (dialogResult == DialogResult.OK))
                                    {
                                        GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Export"), LocalizationManager.GetString("ExportingMMI") + "..", false);

                                        // The configuration is saved only when the path changed. A
                                        // failed save leaves retCode non-Ok and skips the copy.
                                        if (tmpArchivePathWithName != Program.UserConfig.LastMMIExportDestinationPath)
                                        {
                                            Program.UserConfig.LastMMIExportDestinationPath = tmpArchivePathWithName;
                                            retCode = Program.UserConfig.Save(SaveMode.Overwrite);
                                        }
                                    }
                                    if ((retCode == RetCodes.Ok) && (dialogResult == DialogResult.OK) && (dialogResult == DialogResult.Yes || dialogResult == DialogResult.OK))
                                    {
                                        // The row is marked as Export, its key is recorded as the
                                        // active action row, and its layout is refreshed before
                                        // copying. The status goes back to None afterwards,
                                        // whatever the copy returned.
                                        formOperation = FormOperation.Export;
                                        row2MoveFocusOn = row;
                                        ActionActiveRowKey = (string)row.Cells[columnName_Key].Value;
                                        SetRowStatus(row, formOperation);
                                        SetRowLayout(row2MoveFocusOn, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
                                        // The freshly built temporary bin is preferred. The
                                        // fallback is the bin stored inside the package folder as
                                        // <name>\<name>.bin. If neither exists, nothing is copied
                                        // and retCode stays Ok.
                                        if (System.IO.File.Exists(tmpBinPathWithName))
                                        {
                                            // An empty file name from the dialog is replaced by
                                            // the package name.
                                            retCode = SystemUtil.CopyFile(destinationPath, SystemUtil.GetFilePath(tmpBinPathWithName), destinationFileName == "" ? tmpPackageName : destinationFileName, SystemUtil.GetFileName_Ext(tmpBinPathWithName));
                                        }
                                        else if (Directory.Exists(tmpPackagePath + "\\" + tmpPackageName) && System.IO.File.Exists(tmpPackagePath + "\\" + tmpPackageName + "\\" + tmpPackageName + ".bin"))
                                        {
                                            retCode = SystemUtil.CopyFile(destinationPath, tmpPackagePath + "\\" + tmpPackageName, destinationFileName, tmpPackageName + ".bin");
                                        }

                                        // Clears the export mark and the selection, then
                                        // reactivates the exported row so focus returns to it.
                                        SetRowStatus(row2MoveFocusOn, FormOperation.None);
                                        UnSelect();
                                        row2MoveFocusOn.Activate();
                                    }
                                }
                            }
                        }
                        else  
                        {
                            // Folder branch, taken for every location other than FileSystem_Bin:
                            // unpack into a chosen folder.
                            destinationFileName = tmpPackageName;
                            destinationPath = Program.UserConfig.LastMMIExportDestinationPath == "" ? "" : Path.GetDirectoryName(Program.UserConfig.LastMMIExportDestinationPath) == null ? Program.UserConfig.LastMMIExportDestinationPath : Path.GetDirectoryName(Program.UserConfig.LastMMIExportDestinationPath);
                            // Only the folder format is offered, in an open-folder dialog.
                            availableFormats = new List<ImportExportManager.ImportExportFormat>() { ImportExportManager.ImportExportFormat.folder };

                            retCode = PopupManager.ShowExplorerPopup(ownerForMessages, LocalizationManager.GetString("SelectDestinationFolder"), destinationPath, destinationFileName,
                                DialogType.openFolder, availableFormats, false, out dialogResult, out tmpArchivePathWithName, out isCreateFolder, ref exportFormat);
                            if ((retCode == RetCodes.Ok) && (dialogResult == DialogResult.OK))
                            {
                                // The chosen path is the destination folder itself. The file name
                                // is reset to the package name.
                                destinationPath = tmpArchivePathWithName;
                                destinationFileName = tmpPackageName;
                                // When creation was requested over an existing folder, that folder
                                // is deleted first. A failed delete stops the unpack.
                                if (isCreateFolder && SystemUtil.FolderExists(tmpArchivePathWithName))
                                {
                                    retCode = SystemUtil.DeleteFolder(tmpArchivePathWithName, true);
                                }

                                if ((retCode == RetCodes.Ok) && (dialogResult == DialogResult.OK))
                                {
                                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Export"), LocalizationManager.GetString("ExportingMMI") + "..", false);
                                    // The last export path is shared with the save branch, so the
                                    // next dialog of either kind starts near this folder.
                                    if (tmpArchivePathWithName != Program.UserConfig.LastMMIExportDestinationPath)
                                    {
                                        Program.UserConfig.LastMMIExportDestinationPath = tmpArchivePathWithName;
                                        retCode = Program.UserConfig.Save(SaveMode.Overwrite);
                                    }
                                }
                                if ((retCode == RetCodes.Ok) && (dialogResult == DialogResult.OK) && (dialogResult == DialogResult.Yes || dialogResult == DialogResult.OK))
                                {
                                    // The same mark, unpack and reset sequence as the save branch.
                                    formOperation = FormOperation.Export;
                                    row2MoveFocusOn = row;
                                    ActionActiveRowKey = (string)row.Cells[columnName_Key].Value; ;
                                    SetRowStatus(row, formOperation);
                                    SetRowLayout(row2MoveFocusOn, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);

                                    // Three sources are tried in order. First, a bin named after
                                    // the package beside its folder. Second, a bin inside the
                                    // package folder. Third, a Modules folder, which is unpacked
                                    // with MMI modules and settings only. If none exists, nothing
                                    // is unpacked and retCode stays Ok.
                                    if (System.IO.File.Exists(tmpPackagePath + "\\" + tmpPackageName + ".bin"))
                                    {
                                        retCode = PackUnpack.BinToFolder(absoluteBinPath, destinationPath, ManagedModuleTypes.AllModules, new SubPackages(true), ManagedDataTypes.SettingsAndMedia, out tmpErrorMessages);
                                    }
                                    else if (System.IO.Directory.Exists(tmpPackagePath + "\\" + tmpPackageName) && System.IO.File.Exists(tmpPackagePath + "\\" + tmpPackageName + "\\" + tmpPackageName + ".bin"))
                                    {
                                        // For the nested bin, the source passed to BinToFolder is
                                        // one level deeper: <path>\<name>\<name>.
                                        retCode = PackUnpack.BinToFolder(absoluteBinPath + "\\" + tmpPackageName, destinationPath, ManagedModuleTypes.AllModules, new SubPackages(true), ManagedDataTypes.SettingsAndMedia, out tmpErrorMessages);
                                    }
                                    else if (System.IO.Directory.Exists(tmpPackagePath + "\\" + tmpPackageName + "\\Modules"))
                                    {
                                        retCode = PackUnpack.ModulesToFolder(absoluteBinPath, tmpArchivePathWithName, ManagedModuleTypes.MMIModulesOnly, new SubPackages(true), ManagedDataTypes.SettingsOnly, out tmpErrorMessages);
                                        // After a successful modules unpack, the App subfolder
                                        // produced in the destination is copied into the package
                                        // folder's App subfolder.
                                        if (retCode == RetCodes.Ok && SystemUtil.FolderExists(tmpArchivePathWithName + "\\" + GTGlobal.PathManager.App))
                                        {
                                            retCode = SystemUtil.CopyFolder(tmpArchivePathWithName + "\\" + GTGlobal.PathManager.App, tmpPackagePath + "\\" + tmpPackageName + "\\" + GTGlobal.PathManager.App, false);
                                        }
                                    }

                                    SetRowStatus(row2MoveFocusOn, FormOperation.None);
                                    UnSelect();
                                    row2MoveFocusOn.Activate();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached only when the row is null or has no cells.
                    retCode = RetCodes.NoRowSelected;
                }
            }
            catch (Exception e)
            {
                // Any exception in the export replaces retCode with the code returned by
                // WriteException.
                retCode = WriteException(e);
            }
            // Problem and Solution lines are added for every failure except MMITooLarge, which its
            // popup already reported, and OperationCancelled. For example, a missing built bin
            // adds the text for MMIDoesNotExist.
            if (retCode != RetCodes.Ok && retCode != RetCodes.MMITooLarge && retCode != RetCodes.OperationCancelled)
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retCode));
                errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + Environment.NewLine);
            }
            // This cleanup runs whatever the outcome. The temporary build bin is deleted if it
            // exists. An exception here replaces retCode with the exception's code.
            try
            {
                if (System.IO.File.Exists(tmpBinPathWithName))
                {
                    SystemUtil.DeleteFile(tmpBinPathWithName);
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }
            // Closes the wait indicator on every path, including failures that happen before any
            // indicator was opened.
            GigaTouchGlobal.EndWaiting();
            return retCode;
        }
        /// <summary>
        /// Checks that the row is a package with content. It then loads the package as
        /// GigaTouchGlobal.CurrentPackage, warns about overloaded storage locations and runs the
        /// review popup in Export mode. Afterwards it disconnects. The result code follows the same
        /// error-message rules as the file-system export, with FailButTraced also excluded.
        /// </summary>
        private RetCodes ExportPackageToNetwork(Infragistics.Win.UltraWinGrid.UltraGridRow pRow)
        {
            // Starts at Fail. Only the content checks below can set it to Ok and let the open run.
            RetCodes retCode = RetCodes.Fail;
            UltraGridRow row2MoveFocusOn = null;
            string tmpPackagePath = "";
            string tmpPackagePathToProduce = "";
            string tmpPackageName = "";
            RepositoryNode repositoryNode = null;
            List<string> temorarErrorMessages = null;
            try
            {
                // Cleared at the start so the list holds only messages from this export.
                errorMessages = new List<string>();
                if (pRow != null && pRow.Cells.Count > 0)
                {
                    repositoryNode = (RepositoryNode)(pRow.Cells[columnName_RepositoryNode].Value);
                    tmpPackageName = (string)pRow.Cells[columnName_RealName].Value;
                    tmpPackagePath = (string)pRow.Cells[columnName_AbsolutePath].Value;
                    // The output location lies under the temporary path. For example, TempPath
                    // "C:\Tmp" and relative path "\Group\" give "C:\Tmp\Group".
                    tmpPackagePathToProduce = (TemporaryFilesManager.TempPath + (string)pRow.Cells[columnName_RelativePath].Value).TrimEnd(new char[] { '\\' });

                    // Rows whose type is not Package give NoSourceMMI.
                    if ((ArchiveObject)pRow.Cells[columnName_Type].Value == ArchiveObject.Package)
                    {
                        if (Directory.Exists(tmpPackagePath + "\\" + tmpPackageName))
                        {
                            // The package folder must hold at least one of these: a Modules
                            // folder, <name>.bin, or <name>_SettingsMMI.bin. Otherwise the result
                            // is MMIDoesNotExist.
                            if (SystemUtil.FolderExists(tmpPackagePath + "\\" + tmpPackageName + "\\" + GTGlobal.PathManager.Modules) || SystemUtil.FileExists(tmpPackagePath + "\\" + tmpPackageName + "\\" + tmpPackageName + ".bin") || SystemUtil.FileExists(tmpPackagePath + "\\" + tmpPackageName + "\\" + tmpPackageName + "_SettingsMMI.bin"))
                            {
                                retCode = RetCodes.Ok;
                            }
                            else
                            {
                                retCode = RetCodes.MMIDoesNotExist;
                            }
                        }
                        else
                        {
                            retCode = RetCodes.MMIDoesNotExist;
                        }
                    }
                    else
                    {
                        retCode = RetCodes.NoSourceMMI;
                    }
                }
                else
                {
                    retCode = RetCodes.NoRowSelected;
                }
                if (retCode == RetCodes.Ok)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Open"), LocalizationManager.GetString("OpeningMMI") + "..", true);
                    // Replaces the global current package. The review manager works on this object
                    // in the steps below.
                    GigaTouchGlobal.CurrentPackage = new Package(tmpPackagePath + "\\" + tmpPackageName, tmpPackagePath, tmpPackagePathToProduce);
                    // Open fills temorarErrorMessages. They are added to errorMessages only if the
                    // whole export ends in a reported failure.
                    retCode = GigaTouchGlobal.CurrentPackage.Open(repositoryNode.SubPackages, true, true, true, out temorarErrorMessages);
                    GigaTouchGlobal.EndWaiting();
                }

                // If any of the four storage locations is overloaded, one popup lists each
                // overloaded location on its own line. The result is then MMITooLarge unless
                // AllowOversizeExport is set.
                if (retCode == RetCodes.Ok && (GigaTouchGlobal.CurrentPackage.FlashOverload || GigaTouchGlobal.CurrentPackage.SDOverload || GigaTouchGlobal.CurrentPackage.HddOverload || GigaTouchGlobal.CurrentPackage.UsbOverload))
                {
                    // The wait indicator is closed before the modal warning is shown.
                    GigaTouchGlobal.EndWaiting();
                    retCode = PopupManager.ShowMessagePopup(ownerForMessages, LocalizationManager.GetString("cmdName_Open"), LocalizationManager.GetString("PackageLocationOverloaded") + ". " + System.Environment.NewLine + 
                        LocalizationManager.GetString("ReviewPackageContent") + ". " + LocalizationManager.GetString("ReferToSettingsEditor") + System.Environment.NewLine +
                            (GigaTouchGlobal.CurrentPackage.FlashOverload ? LocalizationManager.GetString("FlashOverloaded") + System.Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.SDOverload ? LocalizationManager.GetString("SDOverloaded") + System.Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.HddOverload ? LocalizationManager.GetString("HddOverloaded") + System.Environment.NewLine : "") +
                            (GigaTouchGlobal.CurrentPackage.UsbOverload ? LocalizationManager.GetString("UsbOverloaded") + System.Environment.NewLine : ""), true);

                    retCode = RetCodes.MMITooLarge;
                    if (Program.UserConfig.AllowOversizeExport)
                    {
                        retCode = RetCodes.Ok;
                    }
                }
                if (retCode == RetCodes.Ok)
                {
                    // The review popup is prepared before it is shown. A failure in either step
                    // stops the export with that code.
                    retCode = GigaTouchGlobal.reviewPanelManager.PrepareReviewPopup(ownerForMessages);
                }
                if (retCode == RetCodes.Ok)
                {
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(ownerForMessages, ReviewPanel.ReviewManager.ReviewOperation.Export, null);
                }

                // Runs whenever no exception was thrown, whatever retCode is, so the connection is
                // dropped after every review attempt.
                GigaTouchGlobal.Disconnect();

                if (row2MoveFocusOn != null)
                {
                    SetRowStatus(row2MoveFocusOn, FormOperation.None);
                    UnSelect();
                    if (row2MoveFocusOn != null)
                    {
                        row2MoveFocusOn.Activate();
                    }
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }
            // FailButTraced is excluded too, as well as OperationCancelled and MMITooLarge.
            if (retCode != RetCodes.Ok && retCode != RetCodes.FailButTraced && retCode != RetCodes.OperationCancelled && retCode != RetCodes.MMITooLarge)
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retCode));
                errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + Environment.NewLine);
                // Messages collected by the package open follow the generic Problem and Solution
                // lines.
                if (temorarErrorMessages != null)
                {
                    errorMessages.AddRange(temorarErrorMessages);
                }
            }

            GigaTouchGlobal.EndWaiting();
            return retCode;
        }
        /// <summary>
        /// Grid-level entry for opening a package. It takes the repository node from the row and
        /// delegates to the ref overload. On success it writes the possibly updated node back to
        /// the row cell and to the repository map. It turns the overload's result into user
        /// messages.
        /// </summary>
        private RetCodes OpenPackage(UltraGridRow row, SubPackages pSubPackages)
        {
            RetCodes retCode = RetCodes.Ok;
            List<string> tmpErrorMessages = null;
            bool solvedPlaylistIssues = false;
            bool pGlobalEditingOccurred = false;
            RepositoryNode repositoryNode = null;

            try
            {
                errorMessages = new List<string>();
                // Clears earlier test results before a new open.
                testResults = null; 
                if (retCode == RetCodes.Ok)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Open"), LocalizationManager.GetString("OpeningPackage") + "..", true);
                    repositoryNode = (RepositoryNode)(row.Cells[columnName_RepositoryNode].Value);
                   
                    // The node is passed by ref because the overload updates its Oversize flag and
                    // sub-node metadata.
                    retCode = OpenPackage(ref repositoryNode, false, pSubPackages, out tmpErrorMessages, out solvedPlaylistIssues, out pGlobalEditingOccurred);
                    if (retCode == RetCodes.Ok)
                    {
                        // The write-back keeps the grid cell and the repository map in step with
                        // the node the overload changed.
                        row.Cells[columnName_RepositoryNode].Value = repositoryNode;
                        GigaTouchGlobal.CurrentRepositoryMap.UpdateNode(repositoryNode);
                    }
                    // Row colors are refreshed after a failure as well, but not after a cancel.
                    if (retCode != RetCodes.OperationCancelled)
                    {
                        SetRowColors(row);
                    }
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }

            // FailButMessageAlreadyShown adds nothing, because a popup has already reported it.
            // FailButTraced adds the detailed messages from the overload. Other failures add the
            // generic Problem and Solution lines.
            if (retCode != RetCodes.Ok && retCode != RetCodes.OperationCancelled && retCode != RetCodes.FailButMessageAlreadyShown)
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                if (retCode != RetCodes.FailButTraced)
                {
                    errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retCode));
                    errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + Environment.NewLine);
                }
                else if (tmpErrorMessages != null && tmpErrorMessages.Count > 0)
                {
                    errorMessages.AddRange(tmpErrorMessages.ToArray());
                }
            }

            GigaTouchGlobal.EndWaiting();
            return retCode;
        }
        /// <summary>
        /// Opens a package from a repository node and starts the editors for the selected
        /// sub-packages. Steps run in order: build the Package object, open it, offer an MMI
        /// upgrade when the compatibility test fails, then update the node and raise the edit-mode
        /// events. Program.CancelOperationRequested is checked between stages and turns Ok into
        /// OperationCancelled. Setup sub-packages return NotImplemented.
        /// </summary>
        private RetCodes OpenPackage(ref RepositoryNode pNode, bool hasBeenUpgraded, SubPackages pSubPackages, out List<string> tmpErrorMessages, out bool pSolvedPlaylistIssues, out bool pGlobalsEdited)
        {
            RetCodes retCode = RetCodes.Ok;
            // Created at once so the caller's out list is never null, even when an exception is
            // thrown before the open.
            tmpErrorMessages = new List<string>();
            Package package = null;
            DialogResult enterEditMode = DialogResult.None;
            pSolvedPlaylistIssues = false;
            pGlobalsEdited = false;
            bool settingsMMIisLocationOverloaded = false;
            bool playlistIsLocationOverloaded = false;
            bool databaseIsLocationOverloaded = false;
            bool planogramIsLocationOverloaded = false;
            

            try
            {
                // Requests that include Setup are not opened at all.
                if (pSubPackages.Setup)
                {
                    retCode = RetCodes.NotImplemented;
                }
                else
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Open"), LocalizationManager.GetString("OpeningPackage") + "..", true);
                    // The package path trims a trailing backslash. For example, AbsolutePath
                    // "C:\Repo\Group" with Name "Pkg" gives "C:\Repo\Group\Pkg". An empty name
                    // gives "C:\Repo\Group".
                    if (retCode == RetCodes.Ok)
                    {
                        package = new Package((pNode.AbsolutePath + "\\" + pNode.Name).TrimEnd(new char[] { '\\' }), GTGlobal.PathManager.RepositoryPath, GTGlobal.TemporaryFilesManager.TempPath.TrimEnd(new char[] { '\\' }));
                    }
                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        retCode = RetCodes.OperationCancelled;
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        // This open reports whether the settings, playlist, database or planogram
                        // location is overloaded. These flags are passed to the edit-mode events
                        // later.
                        retCode = package.Open(pSubPackages, true, out tmpErrorMessages, out pSolvedPlaylistIssues, out pGlobalsEdited, out settingsMMIisLocationOverloaded, out playlistIsLocationOverloaded, out databaseIsLocationOverloaded, out planogramIsLocationOverloaded);
                        // The node is marked oversized when any of the four locations is
                        // overloaded. The caller stores this flag in the grid row.
                        pNode.Oversize = settingsMMIisLocationOverloaded || playlistIsLocationOverloaded || databaseIsLocationOverloaded || planogramIsLocationOverloaded;
                    }
                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        retCode = RetCodes.OperationCancelled;
                    }
                    // A failed compatibility test for an MMI can be recovered. If the version is
                    // upgradable, the user is asked. Yes upgrades the package on disk and reopens
                    // it. No, a failed question popup, or a version that cannot be upgraded gives
                    // UnsupportedMMIVersion.
                    if (pSubPackages.MMI && retCode == RetCodes.TestNotPassed)
                    {
                        if (GTGlobal.VersionManager.IsUpgradableMMIVersion(package.MMI.Version) == RetCodes.Ok)
                        {
                            // The wait indicator is closed before the question is shown.
                            GigaTouchGlobal.EndWaiting();
                            retCode = PopupManager.ShowQuestionPopup(ownerForMessages, LocalizationManager.GetString("MMIVersion_NotCompatibleButUpgradable") + ". " + LocalizationManager.GetString("AskAutoupgradeMMI") + "?", PopupButtons.YesNo, out enterEditMode);
                            if (retCode == RetCodes.Ok && enterEditMode == DialogResult.Yes)
                            {
                                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Import"), LocalizationManager.GetString("Upgrading") + "..", true);
                                retCode = GTGlobal.VersionManager.UpgradeMMI(pNode.AbsolutePath + "\\" + pNode.Name, package.MMI.Version);
                                if (retCode == RetCodes.Ok)
                                {
                                    // The upgrade flag is passed to the MMI edit-mode event
                                    // arguments so the editor knows the package was upgraded.
                                    hasBeenUpgraded = true;
                                    // The reopen uses all sub-packages and a different Open
                                    // overload. The overload flags from the first open are kept.
                                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("CheckingMMI") + "..");
                                    // re-open
                                    retCode = package.Open(new SubPackages(true), false, true, true, out tmpErrorMessages, out pSolvedPlaylistIssues, out pGlobalsEdited);
                                }
                            }
                            else
                            {
                                retCode = RetCodes.UnsupportedMMIVersion;
                            }
                        }
                        else
                        {
                            retCode = RetCodes.UnsupportedMMIVersion;
                        }
                    }
                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested)
                    {
                        retCode = RetCodes.OperationCancelled;
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Open"), LocalizationManager.GetString("PreparingEditor") + "..", false);
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        // Editors start only when the package status matches Ready, ignoring case.
                        // Any other status leaves retCode at Ok without entering an editor.
                        if (package.StatusString.ToUpperInvariant() == GigaTouchGlobal.PackageStatus.Ready.ToString().ToUpperInvariant())
                        {
                            // For each selected sub-package, the package metadata is copied into
                            // the node, the map is updated, the node becomes the current
                            // repository node, and the matching edit-mode event is raised. Each
                            // event gets its own copy of the grid DataSet. More than one event can
                            // fire in one call.
                            if (pSubPackages.MMI)
                            {
                                pNode.NodeMMI.Description = package.MMI.Description;
                                pNode.NodeMMI.StructureVersion = package.MMI.StructureVersion;
                                pNode.NodeMMI.MachineType =  package.MMI.MachineType;
                                pNode.NodeMMI.MachineVersion = package.MMI.MachineVersion;
                                pNode.NodeMMI.MMIModel = package.MMI.MMIModel;
                                CurrentRepositoryMap.UpdateNode(pNode);
                                GigaTouchGlobal.CurrentRepositoryNode = pNode;
                                EnterEditMMIMode(ownerForMessages, new GigaTouch.GigaTouchEventArgs.EnterEditMMIModeEventArgs(package, true, hasBeenUpgraded, settingsMMIisLocationOverloaded, playlistIsLocationOverloaded, databaseIsLocationOverloaded, planogramIsLocationOverloaded, ((DataSet)grdPackages.DataSource).Copy()));
                            }
                            if (pSubPackages.Playlist)
                            {
                                pNode.NodePlaylist.StructureVersion = package.MMI.PlaylistStructureVersion;
                                pNode.NodePlaylist.MachineType = package.MMI.PlaylistMachineType;
                                CurrentRepositoryMap.UpdateNode(pNode);
                                GigaTouchGlobal.CurrentRepositoryNode = pNode;
                                EnterEditPlaylistMode(ownerForMessages, new GigaTouch.GigaTouchEventArgs.EnterEditPlaylistModeEventArgs(package, true, pSolvedPlaylistIssues, settingsMMIisLocationOverloaded, playlistIsLocationOverloaded, databaseIsLocationOverloaded, planogramIsLocationOverloaded, ((DataSet)grdPackages.DataSource).Copy()));
                            }
                            if (pSubPackages.Database)
                            {
                                pNode.NodeDatabase.ProductStructureVersion = package.Database.ProductStructureVersion;
                                pNode.NodeDatabase.ProductMachineType = package.Database.ProductMachineType;
                                pNode.NodeDatabase.CategoryStructureVersion = package.Database.CategoryStructureVersion;
                                pNode.NodeDatabase.CategoryMachineType = package.Database.CategoryMachineType;
                                pNode.NodeDatabase.PromotionStructureVersion = package.Database.PromotionStructureVersion;
                                pNode.NodeDatabase.PromotionMachineType = package.Database.PromotionMachineType;
                                CurrentRepositoryMap.UpdateNode(pNode);
                                GigaTouchGlobal.CurrentRepositoryNode = pNode;
                                // The database editor gets true when the map's LastEdited time
                                // equals the database node's LastEditTime.
                                EnterEditDatabaseMode(ownerForMessages, new GigaTouch.GigaTouchEventArgs.EnterEditDatabaseModeEventArgs(package, true, GigaTouchGlobal.CurrentRepositoryMap.LastEdited.CompareTo(pNode.NodeDatabase.LastEditTime) == 0, ((DataSet)grdPackages.DataSource).Copy()));
                            }
                            // A planogram is opened on its own only when the database was not also
                            // requested.
                            if (pSubPackages.Planogram && !pSubPackages.Database)
                            {
                                pNode.NodePlanogram.StructureVersion = package.Database.PlanogramStructureVersion;
                                pNode.NodePlanogram.MachineType = package.Database.PlanogramMachineType;
                                CurrentRepositoryMap.UpdateNode(pNode);
                                GigaTouchGlobal.CurrentRepositoryNode = pNode;
                                EnterEditPlanogramMode(ownerForMessages, new GigaTouch.GigaTouchEventArgs.EnterEditPlanogramModeEventArgs(package, true, settingsMMIisLocationOverloaded, playlistIsLocationOverloaded, databaseIsLocationOverloaded, planogramIsLocationOverloaded, ((DataSet)grdPackages.DataSource).Copy()));
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }
            // Messages from the package open are appended to the shared list unless the open was
            // cancelled. The list is created first if it is null.
            if (retCode != RetCodes.OperationCancelled && tmpErrorMessages.Count > 0)
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                errorMessages.AddRange(tmpErrorMessages);
            }
            GigaTouchGlobal.EndWaiting();
            return retCode;
        }
        /// <summary>
        /// Clears the shared message list and checks only that a row with cells is given. A missing
        /// row gives NoRowSelected; otherwise the result is Ok.
        /// </summary>
        public RetCodes CreateSetupReport(UltraGridRow pRow)
        {
            errorMessages = null;
            RetCodes retCode = RetCodes.Ok;
            try
            {
                errorMessages = new List<string>();
                if (pRow == null || pRow.Cells.Count <= 0)
                {
                    retCode = RetCodes.NoRowSelected;
                }
            }
            catch (Exception e)
            {
                retCode = WriteException(e);
            }
            GigaTouchGlobal.EndWaiting();
            return retCode;
        }
        #endregion
        #region sync
        /// <summary>
        /// Both overloads forward Program.OutOfRepositoryMMIs to the main sync. This one runs
        /// without the silent flag, and the next one passes the caller's flag.
        /// </summary>
        public RetCodes SyncRepository()
        {
            return SyncRepository(Program.OutOfRepositoryMMIs, false);
        }
        public RetCodes SyncRepository(bool pSilently)
        {
            return SyncRepository(Program.OutOfRepositoryMMIs, pSilently);
        }
        #endregion
    }
}
