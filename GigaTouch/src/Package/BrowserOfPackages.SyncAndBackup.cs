/*
 * Keeps the package browser's collection map in step with the folders on disk, and saves or
 * restores the collection and the database as archives. A sync first offers to import packages
 * listed from outside the collection, then walks the repository tree recursively into a list of
 * RepositoryNode entries. It replaces the nodes of the shared GigaTouchGlobal.CurrentRepositoryMap
 * with that list, saves the map and reloads the grid from it. The backup and restore methods take
 * a file from a dialog or a given path, remember its folder in Program.UserConfig, and zip or
 * unzip the repository or database folder. Failures come back as RetCodes rather than exceptions,
 * and most methods also add problem and solution lines to the shared errorMessages list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;



namespace GigaTouch.Package
{
	internal partial class BrowserOfPackages: UserControl
	{
		#region "SYNC"

		/// <summary>
		/// Offers to import the packages outside the collection first, then rebuilds the collection
		/// map from the folders under the repository path and reloads the grid. In silent mode no
		/// wait screen is shown.
		/// </summary>
		public GigaTouchGlobal.RetCodes SyncRepository(List<string> outOfRepositoryMMIs, bool pSilently)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			List<RepositoryNode> elementsToAdd = null;
			System.IO.DirectoryInfo dirRepository = null;

			List<TestResult> tmpTestResults = null;

			try {
				// The list is reset so that messages from an earlier operation don't carry over;
				// the recursive walk below may replace it again when a package fails.
				errorMessages = new List<string>();

				// The import runs before the walk, so anything it places under the repository path
				// is picked up by the walk and enters the rebuilt map.
				retCode = SyncNonRepository(outOfRepositoryMMIs, out tmpTestResults);

				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (!pSilently) {
						GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Sync"), LocalizationManager.GetString("ExploringCollection") + "..", true);
					}

					dirRepository = new System.IO.DirectoryInfo(GigaTouch.GTGlobal.PathManager.RepositoryPath);
					// If the repository folder is missing, elementsToAdd stays null, and the map
					// below is cleared and saved empty.
					if (dirRepository != null && dirRepository.Exists) {
						retCode = SyncRepository(dirRepository, ref elementsToAdd);
					}

					// Cancellation is checked after the walk. A cancel requested during the walk
					// discards its list, so the saved map is left untouched.
					if (Program.CancelOperationRequested) {
						retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
					} else if (retCode == GigaTouchGlobal.RetCodes.Ok) {
						// The walk appends each folder after all of its subfolders, so parents
						// come after their children in the list; adding from the back puts each
						// parent first. Example: folder A holding packages B and C gives [B, C,
						// A], which is added as A, C, B, so siblings come out in reverse order.
						GigaTouchGlobal.CurrentRepositoryMap.Nodes.Clear();
						if (elementsToAdd != null) {
							for (int i = elementsToAdd.Count - 1; i >= 0; i -= 1) {
								GigaTouchGlobal.CurrentRepositoryMap.Nodes.Add(elementsToAdd[i]);
							}
						}
						GigaTouchGlobal.CurrentRepositoryMap.Save(GigaTouchGlobal.SaveMode.Overwrite);

						// The browser's structure is reloaded from the map that was just saved,
						// and its code becomes the result.
						retCode = XmlToStructure();
					}
				}

                // The layout is redrawn whatever the outcome, including cancel and failure.
                RedrawLayout();

                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					// Clearing the active row first makes the next assignment a real change, even
					// when the first row was already active.
					this.grdPackages.ActiveRow = null;
					this.grdPackages.ActiveRow = this.grdPackages.Rows[0];

					Check();
				}
			} catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			// The grid is made visible on every path, including after a caught exception.
			this.grdPackages.Visible = true;

			if (!pSilently) {
				GigaTouchGlobal.EndWaiting();
			}

			// Any code other than Ok, OperationCancelled included, adds a problem and solution
			// pair here; the backup and restore methods skip cancel instead.
			if (retCode != GigaTouchGlobal.RetCodes.Ok) {
				if (errorMessages == null) {
					errorMessages = new List<string>();
				}
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
			} else if (tmpTestResults != null) {
				testResults = new List<TestResult>(tmpTestResults);
			}
			return retCode;
		}

		/// <summary>
		/// Walks one folder depth first. A folder holding a subfolder named PathManager.Main is a
		/// package and is not descended into. Any other folder that has subfolders has each of them
		/// walked first, and a folder with no subfolders counts as a folder. The node for this
		/// folder is appended only after its subfolders, unless it is the repository root. The
		/// first code other than Ok stops the remaining siblings and leaves this folder out.
		/// </summary>
		public GigaTouchGlobal.RetCodes SyncRepository(System.IO.DirectoryInfo pDir, ref List<RepositoryNode> pNodesToAdd)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			string mainBinFileFullName = "";
			string mainXmlFileFullName = "";
			string safeboxBinFileFullName = "";
			PackageStructure pkgStruct = null;
			GigaTouchGlobal.ArchiveObject objectType = GigaTouchGlobal.ArchiveObject.Folder;
			string installedNotMatchingVersionMsg = "";

			try {
				if (pDir != null && pDir.Exists) {
					if (retCode == GigaTouchGlobal.RetCodes.Ok) {
						if (pDir.GetDirectories() != null && pDir.GetDirectories().Length > 0) {
							if (SystemUtil.FolderExists(pDir.FullName + "\\" + GigaTouch.GTGlobal.PathManager.Main)) {
								objectType = GigaTouchGlobal.ArchiveObject.Package;
							} else {
								foreach (System.IO.DirectoryInfo subDir in pDir.GetDirectories())
								{
									retCode = SyncRepository(subDir, ref pNodesToAdd);
									if (retCode != GigaTouchGlobal.RetCodes.Ok) {
										break;
									}
								}
								objectType = GigaTouchGlobal.ArchiveObject.Folder;
							}
						} else {
							objectType = GigaTouchGlobal.ArchiveObject.Folder;
						}
					}

					// The repository root is walked but never becomes a node itself; only what
					// lies under it goes into the map. Off Windows FullName gives '/' where the
					// repository path holds '\': both are compared in the '\' form.
					if (retCode == GigaTouchGlobal.RetCodes.Ok && pDir.FullName.Replace('/', '\\') != GigaTouch.GTGlobal.PathManager.RepositoryPath.Replace('/', '\\')) {
						if (pNodesToAdd == null) {
							pNodesToAdd = new List<RepositoryNode>();
						}
						// The node takes the folder's own name, and the path
						// SystemUtil.GetFolderPath derives from its full name.
						pNodesToAdd.Add(new RepositoryNode(objectType, SystemUtil.GetFolderPath(pDir.FullName), pDir.Name));

						if (objectType == GigaTouchGlobal.ArchiveObject.Package) {
							// Example: package folder C:\Rep\Pump gives
							// C:\Rep\Pump\Pump_SettingsMMI.bin and C:\Rep\Pump\Pump.bin.
							mainBinFileFullName = pDir.FullName + "\\" + pDir.Name + "_SettingsMMI.bin";
							mainXmlFileFullName = pDir.FullName + "\\" + pDir.Name + ".bin";

							// Unpacking into modules runs only when the Modules subfolder is
							// absent and at least one of the two files exists; a package that
							// already has Modules is left as it is. BinToModules is always passed
							// the <name>.bin path.
							if (SystemUtil.FolderExists(pDir.FullName + "\\" + GigaTouch.GTGlobal.PathManager.Modules) == false && (SystemUtil.FileExists(mainBinFileFullName) || SystemUtil.FileExists(mainXmlFileFullName))) {
								retCode = PackUnpack.BinToModules(pDir.FullName + "\\" + pDir.Name + ".bin", pDir.FullName, GigaTouchGlobal.ManagedModuleTypes.AllModules, new SubPackages(true), out installedNotMatchingVersionMsg);
							}

							if (retCode == GigaTouchGlobal.RetCodes.Ok) {
								// When unpacking succeeded or was not needed, the two files and
								// then SafeBox.bin are deleted in turn. Each delete runs only if
								// the one before it succeeded, so the first failed delete stops
								// the rest.
								if (SystemUtil.FileExists(mainBinFileFullName)) {
									retCode = SystemUtil.DeleteFile(mainBinFileFullName);
								}
								if (retCode == GigaTouchGlobal.RetCodes.Ok && SystemUtil.FileExists(mainXmlFileFullName)) {
									retCode = SystemUtil.DeleteFile(mainXmlFileFullName);
								}
								if (retCode == GigaTouchGlobal.RetCodes.Ok) {
									safeboxBinFileFullName = pDir.FullName + "\\SafeBox.bin";
									if (SystemUtil.FileExists(safeboxBinFileFullName)) {
										retCode = SystemUtil.DeleteFile(safeboxBinFileFullName);
									}
								}
								// BinStruct.xml is optional. When present, its subpackages are
								// merged into the last node in the list, which is this folder's
								// node, appended above after all recursion into it had ended.
								if (retCode == GigaTouchGlobal.RetCodes.Ok && SystemUtil.FileExists(pDir.FullName + "\\BinStruct.xml")) {
									pkgStruct = new PackageStructure();
									retCode = pkgStruct.Open(pDir.FullName);
									if (retCode == GigaTouchGlobal.RetCodes.Ok) {
										pNodesToAdd[pNodesToAdd.Count - 1].MergeSubPackages(pkgStruct.SubPackages);
									}
								}
							}
							// On any code other than Ok or cancel, errorMessages is replaced by a
							// list holding only the text BinToModules returned. That text is empty
							// when the unpack did not run.
							switch (retCode) {
							case GigaTouchGlobal.RetCodes.Ok:
							case GigaTouchGlobal.RetCodes.OperationCancelled:
								break;
							default:
								errorMessages = new List<string>();
								errorMessages.Add(installedNotMatchingVersionMsg);
								break;
							}
						}
					}
				}

			} catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}
			return retCode;
		}
        #endregion

        /// <summary>
        /// A null list, or a No answer, returns Ok with tmpTestResults null. On Yes, the method
        /// makes sure the auto-import folder node exists and imports each listed file into its own
        /// subfolder. It records one TestResult per file, then clears Program.OutOfRepositoryMMIs
        /// and deletes the file at PathManager.MMIsFullName.
        /// </summary>
        public GigaTouchGlobal.RetCodes SyncNonRepository(List<string> outOfRepositoryMMIs, out List<TestResult> tmpTestResults) {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DialogResult dlgRes = DialogResult.None;
            string tmpMMIName = "";
            List<string> forTestResults = null;

            tmpTestResults = null;

            try {
                if (outOfRepositoryMMIs != null) {
                    retCode = GigaTouch.GTGlobal.PopupManager.ShowQuestionPopup(
                        ownerForMessages,
                        LocalizationManager.GetString("AskAddOldMMIs") + "?" + System.Environment.NewLine,
                        GigaTouchGlobal.PopupButtons.YesNo,
                        out dlgRes);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok && dlgRes == DialogResult.Yes) {
                        // NodeAlreadyExists counts as success, so a later sync reuses the same
                        // folder node instead of failing.
                        retCode = AddNode(new RepositoryNode(GigaTouchGlobal.ArchiveObject.Folder, GigaTouch.GTGlobal.PathManager.RepositoryPath + @"\" + GigaTouch.GTGlobal.PathManager.AutoImportedMMIsFolder, LocalizationManager.GetString("AutoImportedMMIs1.5-"), false, false), false);
                        if (retCode == GigaTouchGlobal.RetCodes.NodeAlreadyExists) {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }

                        if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                            for (int i = 0; i < outOfRepositoryMMIs.Count; i += 1) {
                                tmpMMIName = SystemUtil.GetFileName_noExt(outOfRepositoryMMIs[i]);
                                // Example: C:\Old\Pump.bin gives tmpMMIName "Pump" and the target
                                // <repository>\<auto-import folder>\Pump. The name is passed by
                                // ref, so the TestResult label uses whatever the import leaves in
                                // it.
                                retCode = ImportPackageFromUnpackedTemp(outOfRepositoryMMIs[i], GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.bin, GigaTouch.GTGlobal.PathManager.RepositoryPath + @"\" + GigaTouch.GTGlobal.PathManager.AutoImportedMMIsFolder + @"\" + tmpMMIName, true, false, ref tmpMMIName);

                                // A failed import is recorded, and the loop goes on with the next
                                // file.
                                if (retCode != GigaTouchGlobal.RetCodes.Ok) {
                                    if (tmpTestResults == null) {
                                        tmpTestResults = new List<TestResult>();
                                    }
                                    forTestResults = new List<string>();
                                    forTestResults.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                    forTestResults.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
                                    tmpTestResults.Add(new TestResult(GigaTouchGlobal.TestResultStatus.Errors, forTestResults, LocalizationManager.GetString("AutoImporting") + " " + tmpMMIName));
                                }
                                else {
                                    if (tmpTestResults == null) {
                                        tmpTestResults = new List<TestResult>();
                                    }
                                    tmpTestResults.Add(new TestResult(GigaTouchGlobal.TestResultStatus.Passed, null, LocalizationManager.GetString("AutoImporting") + " " + tmpMMIName));
                                }
                            }
                        }
                        // These steps run after every Yes answer, whatever the imports returned,
                        // and the delete's code becomes the result. Import failures therefore show
                        // only in tmpTestResults.
                        Program.OutOfRepositoryMMIs = null;
                        retCode = SystemUtil.DeleteFile(GigaTouch.GTGlobal.PathManager.MMIsFullName);
                    }
                }
            }
            catch (Exception ex) {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
		}

		#region "BACKUP"

		/// <summary>
		/// When not silent, a save dialog picks the target, with a name of the form
		/// GTyyyyMMdd_HHmmss_RepBackup. In silent mode that name is built in the last backup
		/// folder, with no extension added. If the repository folder is missing, nothing is zipped
		/// and the result stays Ok.
		/// </summary>
		public GigaTouchGlobal.RetCodes DoBackupCollection(bool pSilently)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			SaveFileDialog dlgSaveFile = null;
			string destZipFile = "";

			try {
				errorMessages = new List<string>();

				if (SystemUtil.FolderExists(GigaTouch.GTGlobal.PathManager.RepositoryPath)) {
					if (!pSilently) {
						dlgSaveFile = new SaveFileDialog();
						dlgSaveFile.AddExtension = true;
						dlgSaveFile.AutoUpgradeEnabled = true;
						dlgSaveFile.CheckFileExists = false;
						dlgSaveFile.CheckPathExists = true;
						dlgSaveFile.DefaultExt = ".gtr";
						dlgSaveFile.FileName = "GT" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_RepBackup";
						dlgSaveFile.Filter = GigaTouchGlobal.GTRepositoryBackupFilter;
						dlgSaveFile.FilterIndex = 0;
						dlgSaveFile.InitialDirectory = Program.UserConfig.LastRepositoryBackupFolder;
                        dlgSaveFile.Title = LocalizationManager.GetString("ChooseBackupDestinationFile");
						if (dlgSaveFile.ShowDialog() == DialogResult.OK) {
							destZipFile = dlgSaveFile.FileName;
							// The folder is written to the user config only when it changed, so an
							// unchanged choice causes no save.
							if (Program.UserConfig.LastRepositoryBackupFolder != SystemUtil.GetFilePath(destZipFile)) {
								Program.UserConfig.LastRepositoryBackupFolder = SystemUtil.GetFilePath(destZipFile);
								Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
							}
							dlgSaveFile.Dispose();
							dlgSaveFile = null;
						} else {
							retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
						}
					} else {
						// DefaultExt and AddExtension apply only to the dialog, so the silent
						// target name carries no extension.
						destZipFile = Program.UserConfig.LastRepositoryBackupFolder + "\\" + "GT" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_RepBackup";
					}

					// After a cancelled dialog the target stays empty, so zipping is skipped and
					// OperationCancelled is kept.
					if (destZipFile != "") {
						if (!pSilently) {
                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_BackupCollection"), LocalizationManager.GetString("CreatingBackup"), false);
						}

						retCode = GigaTouch.GTGlobal.Compression.ZipFolder(GigaTouch.GTGlobal.PathManager.RepositoryPath, destZipFile);
					}
				}
			} catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			if (!pSilently) {
				GigaTouchGlobal.EndWaiting();
			}

			if (retCode == GigaTouchGlobal.RetCodes.Ok && !pSilently) {
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, LocalizationManager.GetString("cmdName_BackupCollection"), LocalizationManager.GetString("OperationCompleted"));
			}

			// Cancel is not reported as an error; only other codes add a problem and solution
			// pair.
			switch (retCode) {
			case GigaTouchGlobal.RetCodes.Ok:
			case GigaTouchGlobal.RetCodes.OperationCancelled:
				break;
			default:
				if (errorMessages == null) {
					errorMessages = new List<string>();
				}
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
				break;
			}
			return retCode;
		}

		/// <summary>
		/// An empty source path makes the restore interactive: an open dialog, a wait screen and a
		/// completion popup. A given path is restored with none of these. The file must exist, or
		/// FileDoesNotExist is returned.
		/// </summary>
		public GigaTouchGlobal.RetCodes DoRestoreCollection(string pSourceFullName)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			OpenFileDialog dlgOpenFile = null;
			bool isBackground = true;

			try {
				errorMessages = new List<string>();

				if (pSourceFullName == "") {
					isBackground = false;
					dlgOpenFile = new OpenFileDialog();
					dlgOpenFile.AddExtension = true;
					dlgOpenFile.AutoUpgradeEnabled = true;
					dlgOpenFile.CheckFileExists = false;
					dlgOpenFile.CheckPathExists = true;
					dlgOpenFile.DefaultExt = ".gtr";
					dlgOpenFile.FileName = "GT" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_RepBackup";
					dlgOpenFile.Filter = GigaTouchGlobal.GTRepositoryBackupFilter;
					dlgOpenFile.FilterIndex = 0;
					dlgOpenFile.InitialDirectory = Program.UserConfig.LastRepositoryBackupFolder;
                    dlgOpenFile.Title = LocalizationManager.GetString("ChooseBackupDestinationFile");
					if (dlgOpenFile.ShowDialog() == DialogResult.OK) {
						pSourceFullName = dlgOpenFile.FileName;
						if (Program.UserConfig.LastRepositoryBackupFolder != SystemUtil.GetFilePath(pSourceFullName)) {
							Program.UserConfig.LastRepositoryBackupFolder = SystemUtil.GetFilePath(pSourceFullName);
							Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
						}
						dlgOpenFile.Dispose();
						dlgOpenFile = null;
					} else {
						retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
					}
				}

				if (pSourceFullName != "") {
					if (SystemUtil.FileExists(pSourceFullName)) {
						string tmpNewStructureFolderName = "";

						if (!isBackground) {
							GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_BackupCollection"), LocalizationManager.GetString("RestoringBackup"), false);
						}

						// UnzipFolder unpacks the archive and reports, through the out parameter,
						// the folder it unpacked into.
						retCode = GigaTouch.GTGlobal.Compression.UnzipFolder(pSourceFullName, out tmpNewStructureFolderName);
						// The unpacked folder replaces the repository folder only when unzip
						// succeeded and the folder it reported is really there.
						if (retCode == GigaTouchGlobal.RetCodes.Ok && SystemUtil.PathExists(tmpNewStructureFolderName)) {
							retCode = SystemUtil.MoveFolder(GigaTouch.GTGlobal.PathManager.RepositoryPath, tmpNewStructureFolderName, true);
						}
						// The browser and the map in memory are reloaded from the restored map, as
						// after a sync.
						if (retCode == GigaTouchGlobal.RetCodes.Ok) {
							retCode = XmlToStructure();
							RedrawLayout();
						}
					} else {
						retCode = GigaTouchGlobal.RetCodes.FileDoesNotExist;
					}
				}
			} catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			if (!isBackground) {
				GigaTouchGlobal.EndWaiting();
			}

			if (retCode == GigaTouchGlobal.RetCodes.Ok && !isBackground) {
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, LocalizationManager.GetString("cmdName_RestoreCollection"), LocalizationManager.GetString("OperationCompleted"));
			}

			switch (retCode) {
			case GigaTouchGlobal.RetCodes.Ok:
			case GigaTouchGlobal.RetCodes.OperationCancelled:
				break;
			default:
				if (errorMessages == null) {
					errorMessages = new List<string>();
				}
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
				break;
			}
			return retCode;
		}

		/// <summary>
		/// Works like the collection backup, but on PathManager.DatabaseGTPath with the .gtd
		/// extension. An empty target path opens the dialog, the wait screen and the popup; a given
		/// path is zipped as it is, with no interface. If the database folder is missing, the
		/// result stays Ok.
		/// </summary>
		public GigaTouchGlobal.RetCodes DoBackupDatabase(string pTargetFullName)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			SaveFileDialog dlgSaveFile = null;
			bool isBackground = true;

			try {
				errorMessages = new List<string>();

				if (SystemUtil.FolderExists(GigaTouch.GTGlobal.PathManager.DatabaseGTPath)) {
					if (pTargetFullName == "") {
						isBackground = false;
						dlgSaveFile = new SaveFileDialog();
						dlgSaveFile.AddExtension = true;
						dlgSaveFile.AutoUpgradeEnabled = true;
						dlgSaveFile.CheckFileExists = false;
						dlgSaveFile.CheckPathExists = true;
						dlgSaveFile.DefaultExt = ".gtd";
						dlgSaveFile.FileName = "GT" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_DbBackup";
						dlgSaveFile.Filter = GigaTouchGlobal.GTDatabaseBackupFilter;
						dlgSaveFile.FilterIndex = 0;
						dlgSaveFile.InitialDirectory = Program.UserConfig.LastDatabaseBackupFolder;
                        dlgSaveFile.Title = LocalizationManager.GetString("ChooseBackupDestinationFile");
						if (dlgSaveFile.ShowDialog() == DialogResult.OK) {
							pTargetFullName = dlgSaveFile.FileName;
							if (Program.UserConfig.LastDatabaseBackupFolder != SystemUtil.GetFilePath(pTargetFullName)) {
								Program.UserConfig.LastDatabaseBackupFolder = SystemUtil.GetFilePath(pTargetFullName);
								Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
							}
							dlgSaveFile.Dispose();
							dlgSaveFile = null;
						} else {
							retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
						}
					}

					// After a cancelled dialog the target stays empty, so zipping is skipped and
					// OperationCancelled is kept.
					if (pTargetFullName != "") {
						if (!isBackground) {
                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_BackupDatabase"), LocalizationManager.GetString("CreatingBackup"), false);
						}

						retCode = GigaTouch.GTGlobal.Compression.ZipFolder(GigaTouch.GTGlobal.PathManager.DatabaseGTPath, pTargetFullName);
					}
				}
			} catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			if (!isBackground) {
				GigaTouchGlobal.EndWaiting();
			}

			if (retCode == GigaTouchGlobal.RetCodes.Ok && !isBackground) {
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, LocalizationManager.GetString("cmdName_BackupDatabase"), LocalizationManager.GetString("OperationCompleted"));
			}

			switch (retCode) {
			case GigaTouchGlobal.RetCodes.Ok:
			case GigaTouchGlobal.RetCodes.OperationCancelled:
				break;
			default:
				if (errorMessages == null) {
					errorMessages = new List<string>();
				}
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
				break;
			}
			return retCode;
		}

		/// <summary>
		/// Restores in a fixed order: unzip, read the version from the unpacked folder, delete the
		/// current database folder, then move the unpacked folder into its place. Each step runs
		/// only if the one before it returned Ok.
		/// </summary>
		public GigaTouchGlobal.RetCodes DoRestoreDatabase(string pSourceFullName)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			OpenFileDialog dlgOpenFile = null;
			bool isBackground = true;
			string tmpNewStructureFull = "";
			FlexibleVersion dbGTforcedSilentVersion = null;

			try {
				errorMessages = new List<string>();

				if (pSourceFullName == "") {
					isBackground = false;
					dlgOpenFile = new OpenFileDialog();
					dlgOpenFile.AddExtension = true;
					dlgOpenFile.AutoUpgradeEnabled = true;
					dlgOpenFile.CheckFileExists = false;
					dlgOpenFile.CheckPathExists = true;
					dlgOpenFile.DefaultExt = ".gtd";
					dlgOpenFile.FileName = "GT" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_RepBackup";
					dlgOpenFile.Filter = GigaTouchGlobal.GTDatabaseBackupFilter;
					dlgOpenFile.FilterIndex = 0;
					dlgOpenFile.InitialDirectory = Program.UserConfig.LastDatabaseBackupFolder;
                    dlgOpenFile.Title = LocalizationManager.GetString("ChooseBackupDestinationFile");
					if (dlgOpenFile.ShowDialog() == DialogResult.OK) {
						pSourceFullName = dlgOpenFile.FileName;
						if (Program.UserConfig.LastDatabaseBackupFolder != SystemUtil.GetFilePath(pSourceFullName)) {
							Program.UserConfig.LastDatabaseBackupFolder = SystemUtil.GetFilePath(pSourceFullName);
							Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
						}
						dlgOpenFile.Dispose();
						dlgOpenFile = null;
					} else {
						retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
					}
				}

				if (pSourceFullName != "") {
					if (SystemUtil.FileExists(pSourceFullName)) {
						if (!isBackground) {
                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_BackupDatabase"), LocalizationManager.GetString("RestoringBackup"), false);
						}

						retCode = GigaTouch.GTGlobal.Compression.UnzipFolder(pSourceFullName, out tmpNewStructureFull);
						if (retCode == GigaTouchGlobal.RetCodes.Ok) {
							// The version read must succeed before the existing database is
							// deleted, so an archive whose contents can't be read leaves the
							// current database in place.
							retCode = GigaTouch.DatabaseGT.XmlDatabaseGT.ForceVersionRead_DatabaseGT(tmpNewStructureFull, out dbGTforcedSilentVersion);
						}
						if (retCode == GigaTouchGlobal.RetCodes.Ok) {
							// The current folder is removed before the move, so the unpacked
							// folder takes the database path rather than being merged into it.
							retCode = SystemUtil.DeleteFolder(GigaTouch.GTGlobal.PathManager.DatabaseGTPath, true);
						}
						if (retCode == GigaTouchGlobal.RetCodes.Ok) {
							retCode = SystemUtil.MoveFolder(GigaTouch.GTGlobal.PathManager.DatabaseGTPath, tmpNewStructureFull);
						}
					} else {
						retCode = GigaTouchGlobal.RetCodes.FileDoesNotExist;
					}
				}
			} catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			if (!isBackground) {
				GigaTouchGlobal.EndWaiting();
			}

			if (retCode == GigaTouchGlobal.RetCodes.Ok && !isBackground) {
                GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, LocalizationManager.GetString("cmdName_RestoreDatabase"), LocalizationManager.GetString("OperationCompleted"));
			}

			switch (retCode) {
			case GigaTouchGlobal.RetCodes.Ok:
			case GigaTouchGlobal.RetCodes.OperationCancelled:
				break;
			default:
				if (errorMessages == null) {
					errorMessages = new List<string>();
				}
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
				break;
			}
			return retCode;
		}

		/// <summary>
		/// Calls the two-argument overload with a null package reference; whatever that call writes
		/// back into it is discarded.
		/// </summary>
		public GigaTouchGlobal.RetCodes DoSyncDatabase(bool pSilently)
        {
            Package pkgInfo = null;

            return DoSyncDatabase(pSilently, ref pkgInfo);
		}
        #endregion
    }
}
