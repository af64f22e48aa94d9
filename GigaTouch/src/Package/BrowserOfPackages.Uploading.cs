/*
 * Imports a package into the repository from either a folder or a .bin archive. A .bin is first
 * unpacked into a fresh temporary folder, and the unpacked tree is validated with FullCheck and,
 * after a question to the user, optionally upgraded. It is then written to a destination that the
 * caller supplies or that is picked in the packages browser. Settings are produced by
 * PackUnpack.FolderToModules, while media folders and the Modules folder are copied or merged from
 * the unpacked tree afterwards, guided by the package's module list. The new package is then added
 * as a node to the grid-backed repository view, and the temporary content is moved or deleted.
 * Each step runs only while the shared return code is still Ok and no cancellation was requested,
 * so the first failure skips all later steps and is reported once at the end, as a popup or, in
 * silent mode, as lines left in errorMessages.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Collections.Generic;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.Misc;
using Infragistics.Documents.Excel;
using Renci.SshNet;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.Localization;
using GigaTouch.GTGlobal;
using SplashScreenSpace;
using System.IO.Ports;
using Infragistics.Win;

namespace GigaTouch.Package
{
	internal partial class BrowserOfPackages : UserControl
	{
		/// <summary>
		/// An empty pTargetFull means the destination is asked for in a dialog, or refused with
		/// NoDestinationFolder when silent. pTargetName comes back as the name of the node that was
		/// added. bGlobalsOnly is only forwarded to FolderToModules.
		/// </summary>
		private RetCodes ImportPackageFromUnpackedTemp(string pSourceFull, ImportExportManager.ImportExportFormat sourceFileFormat, string pTargetFull, bool silent, bool bGlobalsOnly, ref string pTargetName)
		{
			// Cleared so that, after a silent failure, errorMessages holds only the lines for this
			// import.
			this.errorMessages = null;

			// Each step overwrites this code, and later steps test it before running, so a non-Ok
			// value flows unchanged to the reporting switch at the end.
			RetCodes sRet = RetCodes.Ok;
			string sParentPath = "";
			string sOrigBinFolder = "";
			string sOrigImpExportName = "";
			string sErrDet = "";
			string sOrigFolderBinName = "";
			string sMMIPathInEditor = "";
			bool bNameCollision = false;
			DialogResult dlgRes = DialogResult.None;

			ImportExportManager.ImportExportFormat actualSourceFileFormat = ImportExportManager.ImportExportFormat.bin;

			List<TestResult> testResult = new List<TestResult>();
			List<ImportExportManager.ImportExportFormat> listRevertToOriginalFileFormat = new List<ImportExportManager.ImportExportFormat>();
			// With this false, an existing destination folder is kept and a free subfolder name is
			// searched for further down, instead of deleting the folder.
			bool bDeleteTargetIfAlreadyExists = false;

			UltraGridRow gRow = null;
			DataSet ds = null;
			UltraGridRow gParentRow = null;
			RepositoryNode oPkgNodeToAdd = null;
			FlexibleVersion mmiVersion = null;
			// Set by BeginWaiting. When a splash was already open on entry, the final EndWaiting
			// after the try block is skipped.
			bool bSplashAlreadyOpen = false;
			
			try
			{
				this.formOperation = FormOperation.Import;
				
				if (Program.UserConfig.SuperLog_MMIImport)
					GigaTouchGlobal.WriteLog("[Iport MMI from unpacked temp]  " + pSourceFull);
				
				sOrigImpExportName = sourceFileFormat == ImportExportManager.ImportExportFormat.folder ? SystemUtil.GetFolderName(pSourceFull) : SystemUtil.GetFileName_noExt(pSourceFull);
				GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Import"), LocalizationManager.GetString("CheckingMMI") + ": " + sOrigImpExportName + "..", true, out bSplashAlreadyOpen);

				if (sRet == RetCodes.Ok && Program.CancelOperationRequested)
					sRet = RetCodes.OperationCancelled;
				
				if (sRet == RetCodes.Ok)
				{
					if (sourceFileFormat != ImportExportManager.ImportExportFormat.folder)
					{
						if (sourceFileFormat == ImportExportManager.ImportExportFormat.bin)
						{
							// Drops a remaining .bin suffix by cutting the last four characters,
							// e.g. Menu.bin becomes Menu.
							if (sOrigImpExportName.EndsWith(".bin"))
								sOrigImpExportName = sOrigImpExportName.Substring(0, sOrigImpExportName.Length-4);

							sOrigFolderBinName = sOrigImpExportName;
							// Draws temporary names until one does not exist yet, so the unpack
							// never writes into an existing folder. The name assigned just above
							// is overwritten on the first pass.
							do
							{
								sOrigFolderBinName = TemporaryFilesManager.TempFileNameWithPath;
							} while (SystemUtil.FolderExists(sOrigFolderBinName));

							// Unpacks all modules, sub-packages, settings and media of the archive
							// into that folder. All later reads of package content come from this
							// unpacked tree.
							sRet = PackUnpack.BinToFolder(pSourceFull, sOrigFolderBinName, ManagedModuleTypes.AllModules, new SubPackages(true), ManagedDataTypes.SettingsAndMedia, out sErrDet);
						}
					}
					else
					{
						// A folder source is read in place, without being copied first. The
						// cleanup at the end does not touch it, and only renames inside the
						// target.
						sOrigFolderBinName = pSourceFull;
					}
				}

				if (sRet == RetCodes.Ok && Program.CancelOperationRequested)
					sRet = RetCodes.OperationCancelled;
				
				if (sRet == RetCodes.Ok)
				{
					// Validates the unpacked tree. On success it also yields the repository node
					// to add and the test results used for the TestNotPassed popup.
					sRet = FullCheck(sOrigFolderBinName, false, out oPkgNodeToAdd, out testResult);
				}
				
				if (sRet == RetCodes.Ok && Program.CancelOperationRequested)
					sRet = RetCodes.OperationCancelled;
				
				// Upgrading needs a question to the user, so in silent mode an unsupported version
				// is returned as an error. FullCheck gives no MMI node for this code, so the
				// version is read from the unpacked package.
				if ((sRet == RetCodes.UnsupportedMMIVersion) && !silent)
				{
					// The trailing backslash is trimmed before joining so the separator is not
					// doubled.
					GigaTouchGlobal.ForceGlobalsVersionRead(sOrigFolderBinName.TrimEnd('\\') + "\\" + PathManager.Settings, out mmiVersion);
					// Unless the user accepts the upgrade and it succeeds, sRet ends as
					// UnsupportedMMIVersion on every path through this block, including the
					// supported-but-not-upgradable case.
					if (VersionManager.IsUpgradableMMIVersion(mmiVersion) == RetCodes.Ok)
					{
						GigaTouchGlobal.EndWaiting();

						sRet = PopupManager.ShowQuestionPopup(this.ownerForMessages, LocalizationManager.GetString("MMIVersion_NotCompatibleButUpgradable") + ". " + LocalizationManager.GetString("AskAutoupgradeMMI") + "?", PopupButtons.YesNo, out dlgRes);
						if (sRet == RetCodes.Ok && dlgRes == DialogResult.Yes)
						{
							GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Import"), LocalizationManager.GetString("Upgrading") + "..", true);
							// Upgrades the unpacked tree in place and then checks it again with
							// true, so oPkgNodeToAdd and testResult describe the upgraded content.
							sRet = VersionManager.UpgradeMMI(sOrigFolderBinName, mmiVersion);
							if (sRet == RetCodes.Ok)
							{
								GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("CheckingMMI") + "..");
								sRet = FullCheck(sOrigFolderBinName, true, out oPkgNodeToAdd, out testResult);
							}
						}
						else
						{
							sRet = RetCodes.UnsupportedMMIVersion;
						}
					}
					else if (VersionManager.IsSupportedMMIVersion(mmiVersion) != RetCodes.Ok)
					{
						sRet = RetCodes.UnsupportedMMIVersion;
					}
				}

				if (sRet == RetCodes.Ok && Program.CancelOperationRequested)
					sRet = RetCodes.OperationCancelled;
				
				// An empty target means the destination must be chosen here. pTargetFull is
				// rebuilt from the parent and name after the dialog loop.
				if (sRet == RetCodes.Ok && pTargetFull == "")
				{
					if (!silent)
					{
						// Falls back to the repository root when no parent can be derived from the
						// still empty target.
						sParentPath = SystemUtil.GetFilePath(pTargetFull);
						if (sParentPath == null || sParentPath == "")
							sParentPath = PathManager.RepositoryPath;
						
						pTargetName = sOrigImpExportName;
						if (pTargetName == "")
							pTargetName = LocalizationManager.GetString("New");
						
						listRevertToOriginalFileFormat.Add(actualSourceFileFormat);

						GigaTouchGlobal.EndWaiting();

						do
						{
							bNameCollision = false;
							// The dialog works on a copy of the grid's data, so a cancelled or
							// failed choice leaves the grid unchanged. Only an OK result with data
							// replaces the grid's source.
							ds = ((DataSet)this.grdPackages.DataSource).Copy();

							// sParentPath and pTargetName go in by value and are not changed by
							// the dialog. oPkgNodeToAdd is replaced by the node the dialog
							// returns.
							sRet = PopupManager.ShowPackagesBrowser(this.ownerForMessages, LocalizationManager.GetString("SelectMMILocation"), sParentPath, pTargetName, ds, false, out dlgRes, out ds, out oPkgNodeToAdd);
							
							if (sRet == RetCodes.Ok && dlgRes == DialogResult.OK)
							{
								if (ds != null)
								{
									GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_Import"), LocalizationManager.GetString("ImportingMMI") + "..", true);
									this.grdPackages.DataSource = ds.Copy();

									// Re-selects the parent folder's row in the rebound grid. The
									// key is built from the parent's own folder path and its
									// folder name.
									sRet = GetRow(BuildKey(SystemUtil.GetFolderPath(sParentPath), SystemUtil.GetFolderName(sParentPath), ArchiveObject.Folder), out gParentRow);
									if (sRet == RetCodes.Ok && gParentRow != null && gParentRow.Cells.Count > 0)
										sRet = SelectNode(gParentRow);

									this.grdPackages.DataBind();
								}
								else
								{
									// A null data set after OK counts as a failed choice. Yes
									// reruns the dialog; No ends with FailButMessageAlreadyShown,
									// so no second popup follows.
									sRet = PopupManager.ShowQuestionPopup(this.ownerForMessages, LocalizationManager.GetString("DestinationChoiceFailed") + ". " + LocalizationManager.GetString("AskTryAgain") + "?", PopupButtons.YesNo, out dlgRes);
									if (sRet == RetCodes.Ok && dlgRes == DialogResult.Yes)
									{
										bNameCollision = true;
									}
									else
									{
										bNameCollision = false;
										sRet = RetCodes.FailButMessageAlreadyShown;
									}
								}
							}
						}
						while (bNameCollision);

						// For example, parent C:\Repo\ with name Menu gives C:\Repo\Menu, because
						// the trailing backslash is trimmed first.
						pTargetFull = sParentPath.TrimEnd(new char[]{'\\'}) + "\\" + pTargetName;
					}
					else
					{
						sRet = RetCodes.NoDestinationFolder;
					}
					
					// Cancel in the dialog overrides any other code, even though pTargetFull was
					// already built.
					if (dlgRes == DialogResult.Cancel)
						sRet = RetCodes.OperationCancelled;
				}

				if (sRet == RetCodes.Ok && Program.CancelOperationRequested)
					sRet = RetCodes.OperationCancelled;

				if (sRet == RetCodes.Ok)
				{
					// None, or Yes from an accepted upgrade question, means no destination dialog
					// was shown, because the caller supplied the target.
					if (dlgRes == DialogResult.OK || dlgRes == DialogResult.None || dlgRes == DialogResult.Yes)
					{
						if (pTargetName.EndsWith(".bin"))
							pTargetName = SystemUtil.GetFileName_noExt(pTargetName);

						// When the caller supplied the target, its full path becomes the folder
						// that is checked or created below.
						if (sParentPath == "")
							sParentPath = pTargetFull;
						
						sOrigBinFolder = sParentPath;
						// An existing folder gets a free subfolder name: sOrigImpExportName first,
						// then sOrigImpExportName plus a fresh temporary name until no such folder
						// exists. pTargetFull is rebuilt from it only when the folder differs from
						// the target itself, that is, when the parent came from the dialog.
						if (Directory.Exists(sOrigBinFolder))
						{
							if (bDeleteTargetIfAlreadyExists)
							{
								sRet = SystemUtil.DeleteFolder(sOrigBinFolder, true);
							}
							else
							{
								pTargetName = sOrigImpExportName;
								while (Directory.Exists(sOrigBinFolder + "\\" + pTargetName))
								{
									pTargetName = sOrigImpExportName + TemporaryFilesManager.TempFileName;
								}
								if (sOrigBinFolder != pTargetFull)
									pTargetFull = sOrigBinFolder.TrimEnd(new char[]{'\\'}) + "\\" + pTargetName;
							}
						}
						else
						{
							sRet = SystemUtil.CreateFolder(sOrigBinFolder, bDeleteTargetIfAlreadyExists);
						}
					}
				}

				if (sRet == RetCodes.Ok && Program.CancelOperationRequested)
					sRet = RetCodes.OperationCancelled;

				// The destination is remembered only after a dialog choice, and the user config is
				// saved only when that path actually changed.
				if (sRet == RetCodes.Ok && dlgRes == DialogResult.OK && sRet == RetCodes.Ok && sOrigBinFolder != Program.UserConfig.LastMMIImportDestinationPath)
				{
					Program.UserConfig.LastMMIImportDestinationPath = sOrigBinFolder;
					sRet = Program.UserConfig.Save(SaveMode.Overwrite);
				}
				
				if (sRet == RetCodes.Ok && Program.CancelOperationRequested)
					sRet = RetCodes.OperationCancelled;
				
				if (sRet == RetCodes.Ok)
				{
					// FolderToModules writes only settings here. Media is copied separately
					// further down from the unpacked tree.
					switch(sourceFileFormat)
					{
						case ImportExportManager.ImportExportFormat.folder:
							if (sRet == RetCodes.Ok)
								sRet = PackUnpack.FolderToModules(sOrigFolderBinName, pTargetFull, false, ManagedModuleTypes.AllModules, new SubPackages(true), ManagedDataTypes.SettingsOnly, null, null, null, bGlobalsOnly, out sErrDet);
							
							break;
						case ImportExportManager.ImportExportFormat.bin:
							if (sRet == RetCodes.Ok)
								sRet = PackUnpack.FolderToModules(sOrigFolderBinName, pTargetFull, false, ManagedModuleTypes.AllModules, new SubPackages(true), ManagedDataTypes.SettingsOnly, null, null, null, bGlobalsOnly, out sErrDet);
							
							// For an archive, the unpacked Modules folder is merged into the
							// target's Modules, passing false here and true in the later merge,
							// and BinStruct.xml is moved over when present. Like the copy calls
							// below, these calls take the target path first and the unpacked path
							// second.
							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + PathManager.Modules))
								sRet = SystemUtil.MergeFolderContent(pTargetFull + "\\" + PathManager.Modules, sOrigFolderBinName + "\\" + PathManager.Modules, false);
							
							if (sRet == RetCodes.Ok && SystemUtil.FileExists(sOrigFolderBinName.TrimEnd(new char[]{'\\'}) + "\\BinStruct.xml"))
								sRet = SystemUtil.MoveFile(pTargetFull, sOrigFolderBinName, "BinStruct.xml");
							
							break;
					}

					string sMediaFolder = "";
					if (sRet == RetCodes.Ok)
					{
						// If the target exists, the package's module list decides which media
						// folders to copy. Otherwise a fixed set of picture, selection-picture and
						// animation folders is copied from the subfolder named pTargetName.
						if (Directory.Exists(pTargetFull))
						{
							PackageStructure oPkg = null;
							oPkg = new PackageStructure();

							sRet = oPkg.Open(pTargetFull);
							
							if (sRet == RetCodes.Ok)
							{
								// Each media module's folder is looked for in the unpacked tree in
								// this order: at Destination_Win directly, under pTargetName, then
								// under sOrigImpExportName. If none exists, an empty folder is
								// created in the target. The loop stops at the first failure.
								foreach (PackageStructure_Module packageStructureModule in oPkg.Body.Modules.Modules)
								{
									if (packageStructureModule.IsMediaModule)
									{
										if (Directory.Exists(sOrigFolderBinName + "\\" + packageStructureModule.Destination_Win))
										{
											sMediaFolder = PathManager.GetMediaModuleDestinationFolder(packageStructureModule.SubType);
											// If Destination_Win already ends with the media
											// folder for the subtype, it is copied as is.
											// Otherwise that folder name is appended on both
											// sides, e.g. Destination_Win X\ with media folder M
											// copies X\M.
											if (packageStructureModule.Destination_Win.EndsWith(sMediaFolder))
											{
												sRet = SystemUtil.CopyFolder(pTargetFull + "\\" + packageStructureModule.Destination_Win, sOrigFolderBinName + "\\" + packageStructureModule.Destination_Win, true);
											}
											else
											{
												sRet = SystemUtil.CopyFolder(pTargetFull + "\\" + packageStructureModule.Destination_Win.TrimEnd(new char[]{'\\'}) + "\\" + sMediaFolder, sOrigFolderBinName + "\\" + packageStructureModule.Destination_Win.TrimEnd(new char[]{'\\'}) + "\\" + sMediaFolder, true);
											}
										}
										else if (Directory.Exists(sOrigFolderBinName + "\\" + pTargetName + "\\" + packageStructureModule.Destination_Win))
										{
											sRet = SystemUtil.CopyFolder(pTargetFull + "\\" + pTargetName + "\\" + packageStructureModule.Destination_Win, sOrigFolderBinName + "\\" + pTargetName + "\\" + packageStructureModule.Destination_Win, true);
										}
										else if (Directory.Exists(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + packageStructureModule.Destination_Win))
										{
											sRet = SystemUtil.CopyFolder(pTargetFull + "\\" + sOrigImpExportName + "\\" + packageStructureModule.Destination_Win, sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + packageStructureModule.Destination_Win, true);
										}
										else
										{
											sRet = SystemUtil.CreateFolder(pTargetFull + "\\" + pTargetName + "\\" + packageStructureModule.Destination_Win, true);
										}
										if (sRet != RetCodes.Ok)
											break;
									}
								}
								// Reached only when Open succeeded. A failed Open keeps its code
								// in sRet and skips the loop.
								oPkg.Close();
							}
						}
						else
						{
							if (sRet == RetCodes.Ok)
								sRet = SystemUtil.CopyFolder(pTargetFull + "\\" + pTargetName + "\\" + PathManager.Pictures, sOrigFolderBinName + "\\" + pTargetName + "\\" + PathManager.Pictures, true);
							
							if (sRet == RetCodes.Ok)
								sRet = SystemUtil.CopyFolder(pTargetFull + "\\" + pTargetName + "\\" + PathManager.SelectionPictures, sOrigFolderBinName + "\\" + pTargetName + "\\" + PathManager.SelectionPictures, true);
							
							if (sRet == RetCodes.Ok)
								sRet = SystemUtil.CopyFolder(pTargetFull + "\\" + pTargetName + "\\" + PathManager.Animations, sOrigFolderBinName + "\\" + pTargetName + "\\" + PathManager.Animations, true);
						}

						// This second merge of Modules passes true and runs for folder sources as
						// well as archives.
						if (sRet == RetCodes.Ok && sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + PathManager.Modules))
							sRet = SystemUtil.MergeFolderContent(pTargetFull + "\\" + PathManager.Modules, sOrigFolderBinName + "\\" + PathManager.Modules, true);
					}
				}

				sMMIPathInEditor = "";
				if (sRet == RetCodes.Ok && Program.CancelOperationRequested)
					sRet = RetCodes.OperationCancelled;
				
				if (sRet == RetCodes.Ok)
				{
					// The package key must pass the length check. A key that is too long stops the
					// import with that code before any node is added.
					sMMIPathInEditor = BuildKey(pTargetFull, ArchiveObject.Package);
					sRet = GigaTouchGlobal.IsKeyShortEnough(sMMIPathInEditor, true);
					if (sRet == RetCodes.Ok)
					{
						// Only when no row exists for this key are the node's name and relative
						// path reset. The name is taken from pTargetFull without a trailing .bin,
						// and the path from pTargetFull relative to RepositoryPath.
						if (GetRow(sMMIPathInEditor, out gRow) == RetCodes.Fail && gRow == null)
						{
							if (pTargetFull.EndsWith(".bin"))
								pTargetFull = pTargetFull.Substring(0, pTargetFull.Length - 4);

							oPkgNodeToAdd.Name = SystemUtil.GetFileName_Ext(pTargetFull);
							oPkgNodeToAdd.RelativePath = SystemUtil.GetFolderPath(SystemUtil.GetRelativePath(pTargetFull, PathManager.RepositoryPath.TrimEnd(new char[]{'\\'})));
						}

						if (sRet == RetCodes.Ok)
							sRet = AddNode(oPkgNodeToAdd, true);
						
						// An already existing node is tolerated only when dlgRes is Yes, which
						// here can only come from the accepted upgrade question.
						if (sRet == RetCodes.NodeAlreadyExists && dlgRes == DialogResult.Yes)
							sRet = RetCodes.Ok;
					}
				}

				if (sRet == RetCodes.Ok && Program.CancelOperationRequested)
					sRet = RetCodes.OperationCancelled;
				
				//remove unneeded files
				if (sRet == RetCodes.Ok)
				{
					// Temporary cleanup applies only to an unpacked archive.
					if (sourceFileFormat != ImportExportManager.ImportExportFormat.folder)
					{
						// The unpacked tree may hold the content under a subfolder named like the
						// original file, or at its root. The same media folders are deleted in
						// either layout, each only if it exists.
						if (Directory.Exists(sOrigFolderBinName + "\\" + sOrigImpExportName))
						{
							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.Animations))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.Animations, true);
							
							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.Pictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.Pictures, true);
							
							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.SelectionPictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.SelectionPictures, true);
							
							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.ProductInfoPictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.ProductInfoPictures, true);

							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.ProductSelectionPictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.ProductSelectionPictures, true);

							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.CategoryPictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.CategoryPictures, true);
							
							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.PromotionPictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + sOrigImpExportName + "\\" + PathManager.PromotionPictures, true);


	                        // When the unpacked folder is not the temp root itself, MoveFolder is
	                        // called with the path under TempPath built from the target's
	                        // repository-relative path and pTargetName, and with the unpacked
	                        // subfolder. The whole unpacked folder is then deleted. The comparison
	                        // keeps the temp root from being deleted.
	                        if (TemporaryFilesManager.TempPath.TrimEnd(new char[] { '\\' }) != sOrigFolderBinName)
	                        {
	                            if (sRet == RetCodes.Ok)
	                                sRet = SystemUtil.MoveFolder(TemporaryFilesManager.TempPath + (SystemUtil.GetRelativePath(pTargetFull, PathManager.RepositoryPath) != "" ? SystemUtil.GetRelativePath(pTargetFull, PathManager.RepositoryPath) + "\\" : "") + pTargetName, sOrigFolderBinName + "\\" + sOrigImpExportName, true);

	                            if (sRet == RetCodes.Ok)
	                                sRet = SystemUtil.DeleteFolder(sOrigFolderBinName, true);
	                        }
						}
						else
						{
							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + PathManager.Animations))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + PathManager.Animations, true);
							
							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + PathManager.Pictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + PathManager.Pictures, true);
							
							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + PathManager.SelectionPictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + PathManager.SelectionPictures, true);
							
							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + PathManager.ProductInfoPictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + PathManager.ProductInfoPictures, true);

							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + PathManager.ProductSelectionPictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + PathManager.ProductSelectionPictures, true);

							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + PathManager.CategoryPictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + PathManager.CategoryPictures, true);
							
							if (sRet == RetCodes.Ok && SystemUtil.FolderExists(sOrigFolderBinName + "\\" + PathManager.PromotionPictures))
								sRet = SystemUtil.DeleteFolder(sOrigFolderBinName + "\\" + PathManager.PromotionPictures, true);
							
							// Same guard for the root layout. Here the path is joined with an
							// extra backslash, and the final delete passes false instead of true.
							if (TemporaryFilesManager.TempPath.TrimEnd(new char[]{'\\'}) != sOrigFolderBinName)
							{
								if (sRet == RetCodes.Ok)
									sRet = SystemUtil.MoveFolder(TemporaryFilesManager.TempPath + "\\" + SystemUtil.GetRelativePath(pTargetFull, PathManager.RepositoryPath), sOrigFolderBinName, true);
								
								if (sRet == RetCodes.Ok)
									sRet = SystemUtil.DeleteFolder(sOrigFolderBinName, false);
							}
						}	
					}
					else
					{
						// For a folder source, RenameFolder runs only when the target holds a
						// subfolder named sOrigImpExportName and pTargetName differs from that
						// name.
						if (Directory.Exists(pTargetFull + "\\" + sOrigImpExportName) && pTargetName != sOrigImpExportName)
						{
							sRet = SystemUtil.RenameFolder(pTargetFull, pTargetName, sOrigImpExportName, true);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An exception becomes the code returned by WriteException, so it goes through the
				// same reporting below.
				sRet = GigaTouchGlobal.WriteException(ex);
			}
			
			if (!bSplashAlreadyOpen)
				GigaTouchGlobal.EndWaiting();
			
			// Ok, cancellation and FailButMessageAlreadyShown produce no message. Every other code
			// is reported.
			switch(sRet)
			{
				case RetCodes.Ok: 
					break;
					
				case RetCodes.OperationCancelled: 
					break;

				case RetCodes.FailButMessageAlreadyShown: 
					break;
					
				default:
					if (!silent) 
					{
						// A failed check shows the individual test results from FullCheck instead
						// of a text message.
						if (sRet == RetCodes.TestNotPassed)
						{
							PopupManager.ShowResultsPopup(this.ownerForMessages, LocalizationManager.GetString("cmdName_Import"), testResult);
						}
						else
						{
							if (sRet != RetCodes.FailButMessageAlreadyShown)
							{
								if (this.errorMessages == null) 
									this.errorMessages = new List<string>();

								this.errorMessages.Add(pSourceFull + Environment.NewLine);
								this.errorMessages.Add(LocalizationManager.GetString("NotValidNotAdded") + Environment.NewLine);
								// Detail text from BinToFolder or FolderToModules replaces the
								// generic problem and solution lines. FailButTraced gets neither.
								if (sErrDet != "")
								{
									this.errorMessages.Add(sErrDet);
								}
								else if (sRet != RetCodes.FailButTraced) 
								{
									this.errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(sRet));
									this.errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(sRet) + Environment.NewLine);
								}
								PopupManager.ShowMessagePopup(this.ownerForMessages, LocalizationManager.GetString("cmdName_Import"), this.errorMessages, true);
								// Cleared once shown, so only the silent branch leaves lines in
								// errorMessages after the call.
								this.errorMessages = null;
							}
						}
					} 
					else 
					{
						// In silent mode the lines stay in errorMessages for the caller instead of
						// being shown, and no problem or solution lines are added.
						if (this.errorMessages == null) 
							this.errorMessages = new List<string>();

						this.errorMessages.Add(pSourceFull + Environment.NewLine);
						this.errorMessages.Add(LocalizationManager.GetString("NotValidNotAdded") + Environment.NewLine);
						if (sErrDet != "")
						{
							this.errorMessages.Add(sErrDet);
						}
					}
					break;
			}

			// Reached on every path, since exceptions are caught above.
			this.formOperation = FormOperation.None;

			// Returns the node's name, which comes from FullCheck or the dialog unless it was
			// reset from pTargetFull above.
			if (oPkgNodeToAdd != null)
				pTargetName = oPkgNodeToAdd.Name;
			
			return sRet;
		}
	}
}
