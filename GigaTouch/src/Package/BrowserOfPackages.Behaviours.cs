/*
 * Handles the package browser's commands: checking for and installing program and database
 * updates, uploading a database backup, showing network settings, packing a package folder into a
 * .bin file, unpacking a .bin or module folder, preparing strings, and choosing where to import or
 * export a package. Each public method returns a RetCodes value, and any exception becomes the
 * result of GigaTouchGlobal.WriteException. Grid handlers take their row from lastSelectedRow or
 * lastContextedRow and build the package's full path from the row's cells. The errorMessages field
 * is shared: each command resets it, fills it with problem and solution text when something fails,
 * and either shows it or leaves it for the caller. A wait popup opened with BeginWaiting is closed
 * with EndWaiting outside the try block, so it also closes after an exception.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using GigaTouch.GTGlobal;

namespace GigaTouch.Package
{
    partial class BrowserOfPackages
    {
        //################################################################
        //
        //      public functions
        //
        //################################################################

        public GigaTouchGlobal.RetCodes UpdateGT(bool pManuallyCalledByUser)
        {
            // UpdateGT starts as Ok, so when IsVistaOrBetter is false nothing is attempted and Ok
            // is returned with no messages.
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Ok;
            // The shared message list is replaced at the start of the command, so text from an
            // earlier command never carries over into this one.
            errorMessages = new List<string>();

            try
            {
                if (VersionManager.IsVistaOrBetter())
                {
                    // The wait popup appears only when the user asked for the check, so an
                    // automatic check runs without visible feedback.
                    if (pManuallyCalledByUser)
                    {
                        _res = GigaTouchGlobal.BeginWaiting
                            (Localization.LocalizationManager.GetString("cmdName_UpdateGT"),
                            Localization.LocalizationManager.GetString("LookingForNewVersion") + "..",
                            false);
                    }

                    // The lookup's result replaces whatever BeginWaiting returned. The updater
                    // gets the app name, the running version, the three user flags, the activation
                    // code and the manual flag.
                    _res = AUpdater.AUpdaterWrapper.LookForAppDownloads
                    (GigaTouchGlobal.GTAppName, VersionManager.GTVersion,
                    Program.SuperDalteno, Program.BetaTester, Program.SuperUser, Program.GlobalConfig.ActivationCode,
                    pManuallyCalledByUser);
                }

            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            // EndWaiting sits outside the try block and uses the same condition as BeginWaiting,
            // so it runs after an exception as well as after normal completion.
            if (pManuallyCalledByUser) { GigaTouchGlobal.EndWaiting(); }

            // Ok and OperationCancelled add no text. Any other code, on a manual call, adds two
            // entries: the problem text, then the solution text followed by a newline. Nothing
            // here displays them; they stay in errorMessages.
            if (pManuallyCalledByUser && _res != GigaTouchGlobal.RetCodes.Ok && _res != GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                // The null check keeps Add from failing if the shared field was cleared after this
                // method set it at the top.
                if (errorMessages == null) { errorMessages = new List<string>(); }
                errorMessages.Add(GigaTouchGlobal.RetCodesToString(_res));
                errorMessages.Add(GigaTouchGlobal.RetCodesToSolution(_res) + Environment.NewLine);
            }

            return _res;
        }

        public GigaTouchGlobal.RetCodes UpdateDb(bool pManuallyCalledByUser)
        {
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Ok;
            // LookForDBDownloads sets this out parameter to the path of the downloaded database
            // archive.
            string _dbZipPath = "";
            errorMessages = new List<string>();

            try
            {
                if (VersionManager.IsVistaOrBetter())
                {
                    if (pManuallyCalledByUser)
                    {
                        _res = GigaTouchGlobal.BeginWaiting
                            (Localization.LocalizationManager.GetString("cmdName_UpdateDb"),
                            Localization.LocalizationManager.GetString("LookingForNewVersion") + "..",
                            false);
                    }

                    // The local database is identified by LastEdited in DateTime.ToBinary form (a
                    // 64-bit value that also holds the DateTimeKind), turned into a decimal
                    // string, together with StructureVersion.
                    _res = AUpdater.AUpdaterWrapper.LookForDBDownloads
                    (GigaTouchGlobal.CurrentRepositoryMap.LastEdited.ToBinary().ToString(), GigaTouchGlobal.CurrentRepositoryMap.StructureVersion,
                    Program.SuperDalteno, Program.BetaTester, Program.SuperUser, Program.GlobalConfig.ActivationCode,
                    pManuallyCalledByUser,
                    out _dbZipPath);

                    // The restore runs only when the lookup returned Ok and the archive really
                    // exists. If the result is Ok but no file exists, nothing is restored and the
                    // method still counts as successful.
                    if (_res == GigaTouchGlobal.RetCodes.Ok && SystemUtil.FileExists(_dbZipPath))
                    {
                        // here success -----------------------------------------------------------
                        _res = RestoreDatabase(_dbZipPath);
                    }

                    // The completion popup is not limited to manual calls, so an automatic update
                    // that ends with Ok also shows it. It opens while the wait popup, if one was
                    // started, is still up.
                    if (_res == GigaTouchGlobal.RetCodes.Ok)
                    { PopupManager.ShowMessagePopup(ownerForMessages, Localization.LocalizationManager.GetString("cmdName_UpdateDb"), Localization.LocalizationManager.GetString("OperationCompleted")); }
                }
            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            // Same closing step as in UpdateGT: the wait popup closes only on manual calls, and
            // failure text other than cancellation is collected for the caller.
            if (pManuallyCalledByUser) { GigaTouchGlobal.EndWaiting(); }

            if (pManuallyCalledByUser && _res != GigaTouchGlobal.RetCodes.Ok && _res != GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                if (errorMessages == null) { errorMessages = new List<string>(); }
                errorMessages.Add(GigaTouchGlobal.RetCodesToString(_res));
                errorMessages.Add(GigaTouchGlobal.RetCodesToSolution(_res) + Environment.NewLine);
            }

            return _res;
        }

        public GigaTouchGlobal.RetCodes UploadDb(bool pManuallyCalledByUser)
        {
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Ok;
            // The backup is written to a temporary file, and that same path is then handed to the
            // upload call.
            string _dbZipPath = TemporaryFilesManager.TempFileNameWithPath;
            errorMessages = new List<string>();

            try
            {
                if (VersionManager.IsVistaOrBetter())
                {
                    if (pManuallyCalledByUser)
                    {
                        // The wait text uses the same "LookingForNewVersion" resource as the
                        // download commands.
                        _res = GigaTouchGlobal.BeginWaiting
                            (Localization.LocalizationManager.GetString("cmdName_UploadDb"),
                            Localization.LocalizationManager.GetString("LookingForNewVersion") + "..",
                            false);
                    }

                    // The backup comes first. If it fails or leaves no file, the upload is skipped
                    // and the backup's code becomes the result.
                    _res = BackupDatabase(_dbZipPath);

                    if (_res == GigaTouchGlobal.RetCodes.Ok && SystemUtil.FileExists(_dbZipPath))
                    {
                        // here success -----------------------------------------------------------

                        _res = AUpdater.AUpdaterWrapper.LookForDBUploads
                        (GigaTouchGlobal.CurrentRepositoryMap.LastEdited.ToBinary().ToString(), GigaTouchGlobal.CurrentRepositoryMap.StructureVersion,
                        Program.SuperDalteno, Program.BetaTester, Program.SuperUser, Program.GlobalConfig.ActivationCode,
                        pManuallyCalledByUser,
                        _dbZipPath);
                    }

                    // Success covers both the backup and the upload, because _res holds the
                    // upload's code when the upload ran.
                    if (_res == GigaTouchGlobal.RetCodes.Ok)
                    { PopupManager.ShowMessagePopup(ownerForMessages, Localization.LocalizationManager.GetString("cmdName_UploadDb"), Localization.LocalizationManager.GetString("OperationCompleted")); }
                }
            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            if (pManuallyCalledByUser) { GigaTouchGlobal.EndWaiting(); }

            if (pManuallyCalledByUser && _res != GigaTouchGlobal.RetCodes.Ok && _res != GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                if (errorMessages == null) { errorMessages = new List<string>(); }
                errorMessages.Add(GigaTouchGlobal.RetCodesToString(_res));
                errorMessages.Add(GigaTouchGlobal.RetCodesToSolution(_res) + Environment.NewLine);
            }

            return _res;
        }

        public GigaTouchGlobal.RetCodes ShowNetworkSettings()
        {
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Ok;
            DialogResult _dlgRes = DialogResult.None;

            try
            {
                // The message list is reset inside the try block, so the switch below always sees
                // either a fresh list or the list from a caught exception.
                errorMessages = new List<string>();

                // The global current package is cleared before the settings popup opens.
                GigaTouchGlobal.CurrentPackage = null;
                _res = PopupManager.ShowNetworkConnectionSettingsPopup(
                                ownerForMessages,
                                Localization.LocalizationManager.GetString("cmdName_ScpCommSettings"),
                                Localization.LocalizationManager.GetString("NetworkSettingsDescription"),
                                out _dlgRes);
            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            // Ok, cancellation and FailButMessageAlreadyShown need no further message. Any other
            // code shows errorMessages in a popup, and that popup's return value becomes the
            // result. The list is then set to null.
            switch (_res)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    _res = PopupManager.ShowMessagePopup(ownerForMessages, Localization.LocalizationManager.GetString("cmdName_ScpCommSettings"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return _res;
        }

        //################################################################
        //
        //      pack package
        //
        //################################################################

        private void cmdPackFromContext_Click(object sender, EventArgs e)
        {
            // builds MMI Binary code
            errorMessages = null;
            // The context-menu handler still reads lastSelectedRow, not lastContextedRow. It
            // discards the pack result and only logs exceptions.
            UltraGridRow _row = null;

            try
            {
                _row = lastSelectedRow;
                if (_row != null && _row.Cells.Count > 0)
                {
                    // Only rows typed as Package are packed. The source path joins AbsolutePath,
                    // with trailing backslashes removed, and RealName: "C:\Repo\" and "Pkg" give
                    // "C:\Repo\Pkg".
                    if ((GigaTouchGlobal.ArchiveObject)_row.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
                    { PackPackage(((string)_row.Cells[columnName_AbsolutePath].Value).TrimEnd('\\') + "\\" + (string)_row.Cells[columnName_RealName].Value); }
                }
            }
            catch (Exception ex)
            { GigaTouchGlobal.WriteException(ex); }
        }

        public GigaTouchGlobal.RetCodes PackPackage()
        {
            // builds MMI Binary code
            errorMessages = null;

            // Fail is the default, so a selected row that is not a Package returns Fail, while no
            // row, or a row with zero cells, returns NoRowSelected.
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Fail;
            UltraGridRow _row = null;

            try
            {
                _row = lastSelectedRow;
                if (_row != null && _row.Cells.Count > 0)
                {
                    // The path is built the same way as in the context handler, but here the pack
                    // result is returned.
                    if ((GigaTouchGlobal.ArchiveObject)_row.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
                    { _res = PackPackage(((string)_row.Cells[columnName_AbsolutePath].Value).TrimEnd('\\') + "\\" + (string)_row.Cells[columnName_RealName].Value); }
                }
                else
                { _res = GigaTouchGlobal.RetCodes.NoRowSelected; }
            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            return _res;
        }

        public GigaTouchGlobal.RetCodes PackPackage(string pSourceFull)
        {
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Fail;
            string _selectedPath = "";
            SaveFileDialog _sfd = null;

            try
            {
                // The list is created here, so a failure while building the dialog still leaves a
                // non-null list for WriteException.
                errorMessages = new List<string>();

                _sfd = new SaveFileDialog();
                _sfd.AddExtension = true;
                _sfd.AutoUpgradeEnabled = true;
                _sfd.CreatePrompt = false;
                // The suggested output name comes from GetFolderName of the package folder, and
                // DefaultExt with AddExtension appends ".bin" when the user types no extension.
                _sfd.FileName = SystemUtil.GetFolderName(pSourceFull);
                _sfd.DefaultExt = "bin";
                _sfd.Filter = "Bin packages|*.bin";
                _sfd.FilterIndex = 0;
                // The dialog opens in the last folder the user saved a pack to.
                _sfd.InitialDirectory = Program.UserConfig.LastMMIImportDestinationPath;
                _sfd.SupportMultiDottedExtensions = true;
                _sfd.Title = "Pack package";
                _sfd.ValidateNames = true;

                // Closing the dialog without OK skips all work and leaves _res at Fail, and the
                // EndWaiting at the end still runs.
                if (_sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _selectedPath = _sfd.FileName;

                    // The remembered folder is written to the user config only when it changed, so
                    // an unchanged choice does not rewrite the file.
                    if (Program.UserConfig.LastMMIImportDestinationPath != SystemUtil.GetFilePath(_sfd.FileName))
                    {
                        Program.UserConfig.LastMMIImportDestinationPath = SystemUtil.GetFilePath(_sfd.FileName);
                        Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                    }

                    GigaTouchGlobal.BeginWaiting(Localization.LocalizationManager.GetString("cmdName_Pack"), Localization.LocalizationManager.GetString("PreparingPackage") + "..", false);
                    // The list and testResults are reset again just before the pack, so only this
                    // pack's text ends up in errorMessages.
                    errorMessages = new List<string>();
                    testResults = null;

                    string _result = "";
                    // FolderToBin writes the chosen .bin from the package folder, with
                    // sub-packages enabled and both settings and media. Any extra detail comes
                    // back in _result.
                    _res = PackUnpack.FolderToBin(pSourceFull, _selectedPath, new SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out _result);
                    // Failure text is labelled with DefaultString_Problem and
                    // DefaultString_Solution, and the detail from FolderToBin is added only when
                    // it is not empty.
                    if (_res != GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (errorMessages == null) { errorMessages = new List<string>(); }
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(_res));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(_res) + Environment.NewLine);
                        if (_result != "") { errorMessages.Add(_result); }
                    }
                    // On success the wait popup closes before the completion message, and the
                    // message popup's return value becomes the method's result.
                    if (_res == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (_res == GigaTouchGlobal.RetCodes.OperationCancelled || _res == GigaTouchGlobal.RetCodes.Ok)
                        { GigaTouchGlobal.EndWaiting(); }
                        _res = PopupManager.ShowMessagePopup(ownerForMessages,
                                                                Localization.LocalizationManager.GetString("cmdName_ExternalPackagePack"),
                                                                Localization.LocalizationManager.GetString("PackCompleted"));

                        // end---------------------------------
                    }
                }
            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            // EndWaiting runs on every exit path: dialog cancel, failure, exception, and again
            // after success.
            GigaTouchGlobal.EndWaiting();
            return _res;
        }

        //################################################################
        //
        //      unpack package
        //
        //################################################################

        private void cmdUnpackFromContext_Click(object sender, EventArgs e)
        {
            // The unpack handler also passes the row's RepositoryNode, which UnpackPackage needs
            // only when the source is a module folder.
            errorMessages = null;
            UltraGridRow _row = null;

            try
            {
                _row = lastSelectedRow;
                if (_row != null && _row.Cells.Count > 0)
                {
                    if ((GigaTouchGlobal.ArchiveObject)_row.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
                    {
                        UnpackPackage(((string)_row.Cells[columnName_AbsolutePath].Value).TrimEnd('\\') + "\\" + (string)_row.Cells[columnName_RealName].Value,
                                        (RepositoryNode)_row.Cells[columnName_RepositoryNode].Value);
                    }
                }
            }
            catch (Exception ex)
            { GigaTouchGlobal.WriteException(ex); }
        }

        public GigaTouchGlobal.RetCodes Unpack()
        {
            // Same selection rules as PackPackage(): no row gives NoRowSelected, and a non-Package
            // row leaves Fail.
            errorMessages = null;

            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Fail;
            UltraGridRow _row = null;

            try
            {
                _row = lastSelectedRow;
                if (_row != null && _row.Cells.Count > 0)
                {
                    if ((GigaTouchGlobal.ArchiveObject)_row.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
                    {
                        _res = UnpackPackage(((string)_row.Cells[columnName_AbsolutePath].Value).TrimEnd('\\') + "\\" + (string)_row.Cells[columnName_RealName].Value,
                                        (RepositoryNode)_row.Cells[columnName_RepositoryNode].Value);
                    }
                }
                else
                { _res = GigaTouchGlobal.RetCodes.NoRowSelected; }
            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            return _res;
        }

        public GigaTouchGlobal.RetCodes UnpackPackage(string pSourceFull, RepositoryNode pNode)
        {
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Fail;
            string _selectedPath = "";
            FolderBrowserDialog _fbd = null;

            try
            {
                errorMessages = new List<string>();

                _fbd = new FolderBrowserDialog();
                // The folder browser is rooted at My Computer, and the last export folder is
                // selected first.
                _fbd.RootFolder = Environment.SpecialFolder.MyComputer;
                _fbd.SelectedPath = Program.UserConfig.LastMMIExportDestinationPath;
                _fbd.ShowNewFolderButton = true;

                // A cancelled folder choice leaves _res at Fail and does nothing else.
                if (_fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _selectedPath = _fbd.SelectedPath;
                    // As with packing, the export folder is saved to the user config only when it
                    // changed.
                    if (Program.UserConfig.LastMMIExportDestinationPath != _selectedPath)
                    {
                        Program.UserConfig.LastMMIExportDestinationPath = _selectedPath;
                        Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                    }

                    GigaTouchGlobal.BeginWaiting(Localization.LocalizationManager.GetString("cmdName_Unpack"), Localization.LocalizationManager.GetString("PreparingPackage") + "..", false);
                    errorMessages = new List<string>();
                    testResults = null;

                    string _result = "";
                    // Only the trailing "bin" is tested, not a dotted extension. When no file
                    // exists at the given path, the path loses its extension, e.g.
                    // "C:\Repo\Pkg.bin" becomes "C:\Repo\Pkg", and that stripped path is what
                    // the file check and BinToFolder receive.
                    if (pSourceFull.EndsWith("bin") && !SystemUtil.FileExists(pSourceFull))
                    { pSourceFull = SystemUtil.GetFilePath(pSourceFull).TrimEnd('\\') + "\\" + SystemUtil.GetFileName_noExt(pSourceFull); }

                    // There are three cases. An existing file is unpacked from .bin. A folder that
                    // contains the Modules subfolder is copied module by module. Anything else
                    // gives NoSourceMMI.
                    if (SystemUtil.FileExists(pSourceFull))
                    {
                        // The output goes into a subfolder named after the file without its
                        // extension: "D:\Out" and "C:\Repo\Pkg.bin" give "D:\Out\Pkg".
                        _selectedPath = _selectedPath + "\\" + SystemUtil.GetFileName_noExt(pSourceFull);

                        // The .bin is unpacked with MMI modules only, sub-packages enabled, and
                        // both settings and media.
                        _res = PackUnpack.BinToFolder(pSourceFull, _selectedPath, GigaTouchGlobal.ManagedModuleTypes.MMIModulesOnly, new SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out _result);
                        if (_res == GigaTouchGlobal.RetCodes.Ok && SystemUtil.FileExists(_selectedPath + "\\BinStruct.xml"))
                        {
                            // inconsistent after unpacking. A new BinStruct.xml has to be build at the first package binarising
                            _res = SystemUtil.DeleteFile(_selectedPath + "\\BinStruct.xml");
                        }
                    }
                    else if (SystemUtil.FolderExists(pSourceFull.TrimEnd('\\') + "\\" + PathManager.Modules))
                    {
                        // For a module folder, the output subfolder takes the source folder's
                        // name.
                        _selectedPath = _selectedPath + "\\" + SystemUtil.GetFolderName(pSourceFull);
                        // This branch uses pNode.SubPackages and copies settings only. The
                        // application subfolders of the source and the output are then merged, but
                        // only after the module copy succeeds. A null pNode here throws and ends
                        // in WriteException.
                        _res = PackUnpack.ModulesToFolder(pSourceFull, _selectedPath, GigaTouchGlobal.ManagedModuleTypes.MMIModulesOnly, pNode.SubPackages, GigaTouchGlobal.ManagedDataTypes.SettingsOnly, out _result);
                        if (_res == GigaTouchGlobal.RetCodes.Ok)
                        { _res = SystemUtil.MergeFolderContent(_selectedPath + "\\application", pSourceFull + "\\application", false, true); }

                    }
                    else
                    { _res = GigaTouchGlobal.RetCodes.NoSourceMMI; }

                    // Problem and solution text are added only on failure, in the same format as
                    // in PackPackage(string).
                    if (_res != GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (errorMessages == null) { errorMessages = new List<string>(); }
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(_res));
                        errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(_res) + Environment.NewLine);
                    }
                    // The detail text is added even after success, so a completed unpack can still
                    // leave entries in errorMessages. The NoSourceMMI case leaves _result empty
                    // and adds nothing.
                    if (_result != "") { errorMessages.Add(_result); }

                    if (_res == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (_res == GigaTouchGlobal.RetCodes.OperationCancelled || _res == GigaTouchGlobal.RetCodes.Ok)
                        { GigaTouchGlobal.EndWaiting(); }

                        _res = PopupManager.ShowMessagePopup(ownerForMessages,
                                                                Localization.LocalizationManager.GetString("cmdName_ExternalPackageUnpack"),
                                                                Localization.LocalizationManager.GetString("UnpackCompleted"));
                    }
                }
            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            // As in PackPackage(string), the wait popup is closed on every path, after the
            // completion message too.
            GigaTouchGlobal.EndWaiting();
            return _res;
        }

        //################################################################
        //
        //      prepare strings
        //
        //################################################################

        private void cmdPrepareStringsFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;
            // The results list is replaced by the out parameter and then thrown away, because the
            // handler keeps neither the result code nor the test results.
            List<TestResult> _tests = new List<TestResult>();
            UltraGridRow _row = null;

            try
            {
                _row = lastSelectedRow;
                if (_row != null && _row.Cells.Count > 0)
                {
                    // String preparation uses no value from the row itself; the row only has to be
                    // a Package.
                    if ((GigaTouchGlobal.ArchiveObject)_row.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
                    { PrepareStrings(out _tests); }
                }
            }
            catch (Exception ex)
            { GigaTouchGlobal.WriteException(ex); }
        }

        public GigaTouchGlobal.RetCodes PrepareStrings()
        {
            // No row gives NoRowSelected, and a row that is not a Package leaves Fail.
            errorMessages = null;

            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Fail;
            List<TestResult> _tests = new List<TestResult>();
            UltraGridRow _row = null;

            try
            {
                _row = lastSelectedRow;
                if (_row != null && _row.Cells.Count > 0)
                {
                    if ((GigaTouchGlobal.ArchiveObject)_row.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
                    { _res = PrepareStrings(out _tests); }
                }
                else
                { _res = GigaTouchGlobal.RetCodes.NoRowSelected; }
            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            return _res;
        }

        public GigaTouchGlobal.RetCodes PrepareStrings(out List<TestResult> pResults)
        {
            // All the details of the job come from the string preparation popup. Only the file
            // name, the page name and the package name (which picks the format) are used further
            // down.
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Fail;
            string _packageName, _fileName, _tabName;
            int _pageIndex;
            string _pageName;
            // Starts false, but it is always set again from the package name before it is used.
            bool _fixedFormat = false;
            GigaTouchGlobal.MenuType _menuType = GigaTouchGlobal.MenuType.mtTech;
            Infragistics.Documents.Excel.WorkbookFormat _format = Infragistics.Documents.Excel.WorkbookFormat.Excel97To2003;

            // pResults stays null unless ProjectsSupport.PrepareStrings runs and fills it.
            pResults = null;
            errorMessages = new List<string>();

            try
            {
                _res = PopupManager.ShowStringPreparationPopup(
                                    ownerForMessages,
                                    Localization.LocalizationManager.GetString("cmdName_ExternalStringPreparation"),
                                    out _packageName, out _fileName, out _menuType, out _tabName, out _pageIndex, out _pageName, out _format);

                // This runs before the result check. An out parameter is always assigned, so the
                // test is valid even when the popup was cancelled. Project paths recognised by
                // IsPellarelProjectPath use the free format, all others the fixed one.
                if (ProjectsSupport.IsPellarelProjectPath(_packageName))
                { _fixedFormat = false; }
                else
                { _fixedFormat = true; }

                // A cancelled or failed popup skips the preparation, and the popup's code is
                // returned.
                if (_res == GigaTouchGlobal.RetCodes.Ok)
                { _res = ProjectsSupport.PrepareStrings(_fileName, _pageName, _fixedFormat, out pResults); }
            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            // EndWaiting runs on every exit, although this method opens no wait popup itself.
            GigaTouchGlobal.EndWaiting();
            return _res;
        }

        //################################################################
        //
        //      import package
        //
        //################################################################

        private void cmdImportPackageFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Ok;

            try
            { _res = ImportPackageFromContextMenu(); }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            // Ok and OperationCancelled stay silent, and every other code,
            // FailButMessageAlreadyShown included, shows errorMessages under the Import title. The
            // list is cleared afterwards either way.
            switch (_res)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                default:
                    _res = PopupManager.ShowMessagePopup(ownerForMessages, Localization.LocalizationManager.GetString("cmdName_Import"), errorMessages, true);
                    break;
            }
            errorMessages = null;
        }

        public GigaTouchGlobal.RetCodes ImportPackage()
        {
            errorMessages = null;
            // The toolbar import works on lastSelectedRow, and the context-menu import below works
            // on lastContextedRow. Both clear errorMessages before delegating.
            return ImportPackage(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes ImportPackageFromContextMenu()
        {
            errorMessages = null;
            return ImportPackage(lastContextedRow);
        }

        private GigaTouchGlobal.RetCodes ImportPackage(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.ImportLocation _whereToImportFrom = GigaTouchGlobal.ImportLocation.None;

            try
            {
                // The list starts as null here, so the import routines that run next have to
                // create it before adding text.
                errorMessages = null;

                _res = PopupManager.ShowImportSourceChoice(ownerForMessages,
                                        Localization.LocalizationManager.GetString("cmdName_Import"),
                                        Localization.LocalizationManager.GetString("ImportSourcePopupInstructions"),
                                        out _whereToImportFrom);
                // Only an Ok choice leads to an import. None does nothing and keeps Ok. Folder and
                // bin sources share ImportPackageFromFileSystem, which gets the chosen location,
                // and Network goes to ImportPackageFromNetwork.
                if (_res == GigaTouchGlobal.RetCodes.Ok)
                {
                    switch (_whereToImportFrom)
                    {
                        case GigaTouchGlobal.ImportLocation.None:
                            break;
                        case GigaTouchGlobal.ImportLocation.FileSystem_Folder:
                        case GigaTouchGlobal.ImportLocation.FileSystem_Bin:
                            _res = ImportPackageFromFileSystem(pRow, _whereToImportFrom);
                            break;
                        case GigaTouchGlobal.ImportLocation.Network:
                            ImportPackageFromNetwork(pRow);
                            break;
                    }
                }
            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            return _res;
        }

        //################################################################
        //
        //      export package
        //
        //################################################################

        private void cmdExportPackageFromContext_Click(object sender, EventArgs e)
        {
            errorMessages = null;
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Ok;

            try
            { _res = ExportPackageFromContextMenu(); }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }

            // Same display rule as the import handler, under the Export title, and the list is
            // cleared afterwards.
            switch (_res)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                default:
                    _res = PopupManager.ShowMessagePopup(ownerForMessages, Localization.LocalizationManager.GetString("cmdName_Export"), errorMessages, true);
                    break;
            }
            errorMessages = null;
        }

        public GigaTouchGlobal.RetCodes ExportPackage()
        {
            errorMessages = null;
            // As with import, the toolbar export uses lastSelectedRow and the context-menu export
            // uses lastContextedRow.
            return ExportPackage(lastSelectedRow);
        }

        public GigaTouchGlobal.RetCodes ExportPackageFromContextMenu()
        {
            errorMessages = null;
            return ExportPackage(lastContextedRow);
        }

        public GigaTouchGlobal.RetCodes ExportPackage(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes _res = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.ExportLocation _exportLocation = GigaTouchGlobal.ExportLocation.None;
            bool _isNetworkedTouchMachine = false;
            string _machineType = "";
            string _oneUsbFolderRelativePath = "";
            RepositoryNode _nodeToExport = null;

            try
            {
                errorMessages = null;

                // When no row is given, the node cell is DBNull, or the node has no MachineType,
                // the machine type stays an empty string and is still checked below.
                if (pRow != null && pRow.Cells[columnName_RepositoryNode].Value != DBNull.Value)
                {
                    _nodeToExport = (RepositoryNode)pRow.Cells[columnName_RepositoryNode].Value;
                    if (_nodeToExport.MachineType != null)
                    { _machineType = _nodeToExport.MachineType; }
                }

                // The result of IsNetworkedTouchMachine is passed to the destination popup along
                // with the title and instructions.
                _isNetworkedTouchMachine = ProjectsSupport.IsNetworkedTouchMachine(_machineType);

                _res = PopupManager.ShowExportDestinationChoice(ownerForMessages,
                                        Localization.LocalizationManager.GetString("cmdName_Export"),
                                        Localization.LocalizationManager.GetString("ExportDestinationPopupInstructions"),
                                        _isNetworkedTouchMachine,
                                        out _exportLocation,
                                        out _oneUsbFolderRelativePath);
                if (_res == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The switch works like the import one: None does nothing, folder and bin
                    // share ExportPackageToFileSystem with the chosen location, and Network goes
                    // to ExportPackageToNetwork.
                    switch (_exportLocation)
                    {
                        case GigaTouchGlobal.ExportLocation.None:
                            break;
                        case GigaTouchGlobal.ExportLocation.FileSystem_Folder:
                        case GigaTouchGlobal.ExportLocation.FileSystem_Bin:
                            _res = ExportPackageToFileSystem(pRow, _exportLocation);
                            break;
                        case GigaTouchGlobal.ExportLocation.Network:
                            ExportPackageToNetwork(pRow);
                            break;
                    }
                }
            }
            catch (Exception ex)
            { _res = GigaTouchGlobal.WriteException(ex); }
            return _res;
        }
    }
}
