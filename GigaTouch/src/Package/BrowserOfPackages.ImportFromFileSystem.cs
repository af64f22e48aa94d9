/*
 * Imports a package from the file system into the package browser: it asks the user for a source
 * file or folder, starting from the last remembered source path. It then picks a destination
 * folder name that does not already exist and decides the import format from what was selected.
 * Next it remembers the source in the user configuration and hands the actual import to
 * ImportPackageFromUnpackedTemp. It finishes by putting the new package row into rename mode. Each
 * step runs only while the return code is still OK.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using System.IO;
using System.Windows.Forms;
using GigaTouch.Localization;
using GigaTouch.GTGlobal;
using GigaTouch;
using static GigaTouch.GigaTouchGlobal;
using static GigaTouch.GTGlobal.ImportExportManager;
using System.IO.Compression;

namespace GigaTouch.Package
{
    partial class BrowserOfPackages : UserControl
    {
        #region Form events

        private RetCodes ImportPackageFromFileSystem(UltraGridRow pRow, ImportLocation pSourceLocation)
        {
            // Clearing errorMessages first and then giving it a fresh list inside the try means
            // each import starts with no leftover messages.
            errorMessages = null;

            RetCodes _retCode = RetCodes.Fail;
            string _selectedFileName = "";
            DialogResult _result = DialogResult.None;
            string _lastMMIImportSourcePath = "";
            string _lastMMIImportSourcePath_file = "";
            string _toAbsolutePath = "";
            string _toName_noExt = "";

            List<ImportExportFormat> _formats = null;
            ImportExportFormat _selectedFormat = ImportExportFormat.bin;

            try
            {
                errorMessages = new List<string>();
                // For a stored value of "C:\MMI\pack.zip", the directory becomes "C:\MMI" and the
                // file name becomes "pack.zip".
                _lastMMIImportSourcePath = Program.UserConfig.LastMMIImportSourcePath == "" ? "" : System.IO.Path.GetDirectoryName(Program.UserConfig.LastMMIImportSourcePath);
                // GetDirectoryName returns null for a root such as "C:\", so in that case the
                // stored value itself is used as the start folder.
                if (_lastMMIImportSourcePath == null || _lastMMIImportSourcePath == "")
                {
                    _lastMMIImportSourcePath = Program.UserConfig.LastMMIImportSourcePath;
                }
                _lastMMIImportSourcePath_file = Program.UserConfig.LastMMIImportSourcePath == "" ? "" : System.IO.Path.GetFileName(Program.UserConfig.LastMMIImportSourcePath);

                _retCode = ImportExportManager.GetMMIFormats(out _formats);

                // A folder import passes the joined last path as the only start location, and no
                // format list is offered.
                if (pSourceLocation == ImportLocation.FileSystem_Folder)
                {
                    _retCode = PopupManager.ShowExplorerPopup(ownerForMessages, LocalizationManager.GetString("SelectMMIType") + ImportExportFormat.folder.ToString(), _lastMMIImportSourcePath + "\\" + _lastMMIImportSourcePath_file, out _result, out _selectedFileName);
                }
                else
                {
                    // A file import offers the MMI formats as a filter, and the popup can change
                    // _selectedFormat through the ref argument.
                    _retCode = PopupManager.ShowExplorerPopup(ownerForMessages, LocalizationManager.GetString("SelectMMIType") + ": " + ImportExportManager.GetFileFormatFilterFromFormats(_formats), _lastMMIImportSourcePath, _lastMMIImportSourcePath_file, _formats, out _result, out _selectedFileName, ref _selectedFormat);
                }
                if (_result == DialogResult.OK)
                {
                    // Pressing OK with nothing selected is treated the same as a cancel, and this
                    // skips every later step.
                    if (_selectedFileName == "")
                    {
                        _retCode = RetCodes.OperationCancelled;
                    }
                    if (_retCode == RetCodes.OK)
                    {
                        _lastMMIImportSourcePath_file = System.IO.Path.GetFileName(_selectedFileName);
                        _lastMMIImportSourcePath = Path.GetDirectoryName(_selectedFileName);

                        // A selected drive root has no parent directory and no file name, so the
                        // whole selection becomes the source directory.
                        if (_lastMMIImportSourcePath == null && _lastMMIImportSourcePath_file == "" && _selectedFileName != "")
                        {
                            _lastMMIImportSourcePath = _selectedFileName;
                        }

                        if (pRow != null)
                        {
                            // Under a Package row, the package's own path is the destination; for
                            // any other row type, the row's real name is added below its path.
                            _toAbsolutePath = (string)pRow.Cells[columnName_AbsolutePath].Value + ((ArchiveObject)pRow.Cells[columnName_Type].Value == ArchiveObject.Package ? "" : @"\" + (string)pRow.Cells[columnName_RealName].Value);

                            _toName_noExt = SystemUtil.GetFileName_noExt(_lastMMIImportSourcePath_file);
                            // The destination name starts as the source name without its
                            // extension. While a folder with that name exists, "_" plus
                            // TempFileName is appended, so an existing package is never
                            // overwritten.
                            while (SystemUtil.FolderExists(_toAbsolutePath + "\\" + _toName_noExt))
                            {
                                _toName_noExt = SystemUtil.GetFileName_noExt(_lastMMIImportSourcePath_file) + "_" + TemporaryFilesManager.TempFileName;
                            }
                        }
                        else
                        {
                            _toAbsolutePath = PathManager.RepositoryPath;
                            _toName_noExt = SystemUtil.GetFileName_noExt(_lastMMIImportSourcePath_file);
                            while (SystemUtil.FolderExists(_toAbsolutePath + "\\" + _toName_noExt))
                            {
                                _toName_noExt = SystemUtil.GetFileName_noExt(_lastMMIImportSourcePath_file) + "_" + TemporaryFilesManager.TempFileName;
                            }
                        }
                    }
                    if (_retCode == RetCodes.OK)
                    {
                        // A source that is neither an existing file nor an existing folder ends
                        // the import with FileDoesNotExist.
                        if (!System.IO.File.Exists(_lastMMIImportSourcePath + "\\" + _lastMMIImportSourcePath_file))
                        {
                            if (!System.IO.Directory.Exists(_lastMMIImportSourcePath + "\\" + _lastMMIImportSourcePath_file))
                            {
                                _retCode = RetCodes.FileDoesNotExist;
                            }
                            else
                            {
                                _selectedFormat = ImportExportFormat.folder;
                            }
                        }
                        else
                        {
                            // For a file, the format comes from its extension. This replaces
                            // whatever format the popup returned.
                            _selectedFormat = ImportExportManager.GetFileFormatFromFormatName(SystemUtil.GetFileExtension(_lastMMIImportSourcePath_file));
                        }

                        // The full source path is saved in the user configuration, and a failed
                        // save stops the import.
                        if (_retCode == RetCodes.OK && _lastMMIImportSourcePath != Program.UserConfig.LastMMIImportSourcePath)
                        {
                            Program.UserConfig.LastMMIImportSourcePath = _lastMMIImportSourcePath + "\\" + _lastMMIImportSourcePath_file;
                            _retCode = Program.UserConfig.Save(SaveMode.Overwrite);
                        }
                    }

                    if (_retCode == RetCodes.OK)
                    {
                        // The import may change _toName_noExt through the ref argument, so the row
                        // lookup below uses the name the import actually used.
                        _retCode = ImportPackageFromUnpackedTemp(_lastMMIImportSourcePath + "\\" + _lastMMIImportSourcePath_file, _selectedFormat, _toAbsolutePath + "\\" + _toName_noExt, false, false, ref _toName_noExt);
                        if (_retCode == RetCodes.OK)
                        {
                            // pRow is reused here: it now holds the newly imported package row
                            // instead of the destination row.
                            _retCode = GetRow(BuildKey(_toAbsolutePath, _toName_noExt, ArchiveObject.Package), out pRow);
                        }
                        if (_retCode == RetCodes.OK && pRow != null)
                        {
                            // Renaming starts only when the new row was found.
                            _retCode = RenameNode(pRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the code WriteException returns becomes the result.
                _retCode = GigaTouchGlobal.WriteException(ex);
            }

            return _retCode;
        }
        #endregion
    }
}
