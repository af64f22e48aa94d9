/*
 * Handles mouse, keyboard, drag-and-drop and cell-edit input on the package grid. A right-click
 * selects the row under the cursor and shows the context menu that ChooseContextMenu prepares.
 * Ctrl shortcuts and Return, Delete and F2 are sent to command methods, and any failure is shown
 * in a popup titled with the command's localized name. A drag started with SelectionDrag, or one
 * coming from outside, passes through DragEnter, which validates it with AllowDropOnStructure and
 * sets draggedNode, then DragOver, which tracks dragTargetNode, then DragDrop, which imports or
 * moves the node and resets the drag state. The shared fields formOperation, dragOrigin,
 * draggedNode, dragTargetNode, lastSelectedRow, errorMessages and initializing carry state between
 * these handlers.
 */
using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace GigaTouch.Package
{
    /// <summary>
    /// Browser e gestore di <i>MMIPackages</i>
    /// </summary>
	internal partial class BrowserOfPackages : UserControl
	{
		/// <summary>
		/// MouseDown: mostra e imposta i context menu in base al tipo di nodo su cui è stato fatto il click
		/// gestisce la selezione grafica delle righe
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grdPackages_MouseDown(object sender, MouseEventArgs e)
		{
			// Stays Nothing unless the right-click lands on a row, where it is read from that
			// row's Type cell.
			GigaTouchGlobal.ArchiveObject obj = GigaTouchGlobal.ArchiveObject.Nothing;
			// MouseDown coordinates are already relative to the grid, so they go straight to the
			// hit test, unlike in DragOver.
			UIElement ui = grdPackages.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));
			RowUIElement rowIE = null;

			try
			{
				if (reducedInterface == false && ui != null)
				{
					// Climbs from the innermost element under the cursor, such as a cell or its
					// text, up to the enclosing RowUIElement; outside any row it stops at the top
					// element, so the type check below tells a row from empty grid area.
					while (ui.GetType() != typeof(RowUIElement) && ui.Parent != null)
						ui = ui.Parent;

					//right_click
					if (e.Button == MouseButtons.Right)
					{
						// A row and empty space each get their own menu; any other mouse button,
						// or the reduced interface, leaves selection and menus untouched.
						if (ui.GetType() == typeof(RowUIElement))
						{
							if (reducedInterface == false)
							{
								//click su una riga
								rowIE = (RowUIElement)ui;
								// Records the row the menu refers to; the empty-area branch clears
								// it to null.
								lastContextedRow = rowIE.Row;

								//deseleziona se ci sono altri nodi selezionati
								if (lastSelectedRow != null)
								{
									// The previous row is unselected and its layout and colors are
									// reset before the clicked row becomes active, so only one row
									// stays highlighted.
									lastSelectedRow.Selected = false;
									grdPackages.ActiveRow = null;
									SetRowLayout(lastSelectedRow, false, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
									SetRowColors(lastSelectedRow);
								}

								//seleziona la riga aggiungendo Active area
								grdPackages.ActiveRow = rowIE.Row;
								lastSelectedRow = rowIE.Row;

								// The Type cell holds the ArchiveObject that chooses both the menu
								// and its 32-pixel icon, and the RepositoryNode cell supplies the
								// node the menu acts on.
								obj = (GigaTouchGlobal.ArchiveObject) lastContextedRow.Cells[columnName_Type].Value;
								if (ChooseContextMenu(obj
										, RepositoryNode.GetNodeIcon_32(obj, false)
										, (RepositoryNode)lastContextedRow.Cells[columnName_RepositoryNode].Value)
									== GigaTouchGlobal.RetCodes.Ok)
								{
									// The menu opens only when ChooseContextMenu returns Ok; for
									// any other code nothing is shown.
									contextMenu.Show(grdPackages, new Point(e.X, e.Y));
								}
							}
						}
						else
						{
							//deseleziona se ci sono altri nodi selezionati
							if (lastSelectedRow != null)
							{
								lastSelectedRow.Selected = false;
								grdPackages.ActiveRow = null;
								SetRowLayout(lastSelectedRow, false, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
								SetRowColors(lastSelectedRow);
							}
							lastContextedRow = null;
							// Empty area gets the menu for ArchiveObject.Nothing, with the
							// application icon and no node.
							if (ChooseContextMenu(GigaTouchGlobal.ArchiveObject.Nothing
												, Properties.Resources.nodeGT32
												, null)
								== GigaTouchGlobal.RetCodes.Ok)
							{
								contextMenu.Show(grdPackages, new Point(e.X, e.Y));
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions are only logged; no popup is shown for a mouse click.
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// KeyUp: mostra e imposta i context menu in base al tipo di nodo su cui è stato fatto il click
		/// gestisce la selezione grafica delle righe
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void grdPackages_KeyUp(object sender, KeyEventArgs e)
		{
			// Only the command methods change ret, so a key that matches no command never opens
			// the error popup.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			// Localization key used as the popup title; it stays empty when no case sets it.
			String cmdName = "";

			try
			{
				if (reducedInterface == false)
				{
					if (e != null)
					{
						if (e.Control)
						{
							// Shortcuts are ignored while a rename or description edit is open, so
							// Ctrl key presses go to the editor instead of starting commands.
							if (formOperation != GigaTouchGlobal.FormOperation.Rename && formOperation != GigaTouchGlobal.FormOperation.EditDescription)
							{
								switch (e.KeyCode)
								{
									case Keys.A:
										{
											cmdName = "cmdName_AddFolder";
											ret = AddFolder();
											break;
										}
									case Keys.C:
										{
											cmdName = "cmdName_Copy";
											// Copy, Export, Cut and Duplicate run only on Package
											// rows; on any other row ret stays Ok and the key does
											// nothing.
											if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0 && (GigaTouchGlobal.ArchiveObject)lastSelectedRow.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
												ret = Copy();
											break;
										}
									case Keys.D:
										{
											cmdName = "cmdName_EditDescription";
											ret = EditDescription();
											break;
										}
									case Keys.E:
										{
											cmdName = "cmdName_Export";
											if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0 && (GigaTouchGlobal.ArchiveObject)lastSelectedRow.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
												ret = ExportPackage();
											break;
										}
									case Keys.I:
										{
											cmdName = "cmdName_Import";
											ret = ImportPackage();
											break;
										}
									case Keys.Q:
										{
											if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0)
											{
												// Folder and Package rows both run Check and differ
												// only in the popup title; Nothing, Structure and
												// Root rows do nothing.
												switch ((GigaTouchGlobal.ArchiveObject)lastSelectedRow.Cells[columnName_Type].Value)
												{
													case GigaTouchGlobal.ArchiveObject.Nothing:
													case GigaTouchGlobal.ArchiveObject.Structure:
													case GigaTouchGlobal.ArchiveObject.Root:
														break;
													case GigaTouchGlobal.ArchiveObject.Folder:
														cmdName = "cmdName_CheckFolder";
														ret = Check();
														break;
													case GigaTouchGlobal.ArchiveObject.Package:
														cmdName = "cmdName_CheckMMI";
														ret = Check();
														break;
												}
											}
											break;
										}
									case Keys.S:
										{
											cmdName = "cmdName_Sync";
											ret = Sync();
											break;
										}
									case Keys.U:
										{
											cmdName = "cmdName_UnfoldAll";
											ret = UnfoldAll();
											break;
										}
									case Keys.V:
										{
											if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0)
												cmdName = "cmdName_Paste";
											ret = Paste();
											break;
										}
									case Keys.X:
										{
											cmdName = "cmdName_Cut";
											if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0 && (GigaTouchGlobal.ArchiveObject)lastSelectedRow.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
												ret = Cut();
											break;
										}
									case Keys.Y:
										{
											cmdName = "cmdName_FoldAll";
											ret = FoldAll();
											break;
										}
									// Keys.D2 is the digit 2 on the main keyboard, so Ctrl+2
									// duplicates the selected package.
									case Keys.D2:
										{
											cmdName = "cmdName_Duplicate";
											if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0 && (GigaTouchGlobal.ArchiveObject)lastSelectedRow.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
												ret = Duplicate();
											break;
										}
									case Keys.P:
										{
											cmdName = "cmdName_Pack";
											// Pack, and Unpack below, also require
											// Program.SuperUser, besides a selected Package row.
											if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0 && (GigaTouchGlobal.ArchiveObject)lastSelectedRow.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package && Program.SuperUser)
												ret = PackPackage();
											break;
										}
									case Keys.O:
										{
											cmdName = "cmdName_Unpack";
											if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0 && (GigaTouchGlobal.ArchiveObject)lastSelectedRow.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package && Program.SuperUser)
												ret = Unpack();
											break;
										}
								}
							}
						}
						else
						{
							// Keys without Ctrl: Return and Delete here, F2 after the switch.
							switch (e.KeyCode)
							{
								case Keys.Return:
									{
										if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0)
										{
											// When a cell is being edited, Return commits the edit
											// (the second true applies the changes) instead of
											// acting on the row.
											if (grdPackages.ActiveCell != null && grdPackages.ActiveCell.IsInEditMode)
												grdPackages.ActiveCell.EditorResolved.ExitEditMode(true, true);
											else
												switch ((GigaTouchGlobal.ArchiveObject)(lastSelectedRow.Cells[columnName_Type].Value))
												{
													// On a Nothing or Structure row, Return toggles the
													// whole tree, judged by the first row: expanded
													// gives FoldAll, collapsed gives UnfoldAll, and an
													// empty grid does nothing.
													case GigaTouchGlobal.ArchiveObject.Nothing:
													case GigaTouchGlobal.ArchiveObject.Structure:
														{
															if (grdPackages.Rows.Count > 0)
															{
																if (grdPackages.Rows[0].Expanded)
																{
																	cmdName = "cmdName_FoldAll";
																	ret = FoldAll();
																}
																else
																{
																	cmdName = "cmdName_UnfoldAll";
																	ret = UnfoldAll();
																}
															}
															break;
														}
													case GigaTouchGlobal.ArchiveObject.Root:
													case GigaTouchGlobal.ArchiveObject.Folder:
														{
															// Root and Folder rows toggle only their own
															// expansion; Package rows are not matched by this
															// switch, so Return does nothing on them.
															lastSelectedRow.Expanded = !lastSelectedRow.Expanded;
															break;
														}
												}
										}
										break;
									}
								case Keys.Delete:
									{
										// Blocked during rename or description editing so that
										// Delete removes characters in the editor, not the node.
										if (formOperation != GigaTouchGlobal.FormOperation.Rename && formOperation != GigaTouchGlobal.FormOperation.EditDescription)
										{
											cmdName = "cmdName_Remove";
											if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0)
												ret = Remove();
										}
										break;
									}
							}
							// F2 starts a rename of the selected row under the same edit guard as
							// Delete.
							if (e.KeyCode == Keys.F2)
							{
								if (formOperation != GigaTouchGlobal.FormOperation.Rename && formOperation != GigaTouchGlobal.FormOperation.EditDescription)
								{
									cmdName = "cmdName_Rename";
									if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0)
										ret = RenameNode();
								}
							}
						}

						// Marked handled whenever e is present, including keys that matched no
						// case.
						e.Handled = true;
					}

					// Shows the shared errorMessages list under the command's title and then
					// clears it, so the next command starts with an empty list.
					if (ret != GigaTouchGlobal.RetCodes.Ok)
					{
						ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, GigaTouch.Localization.LocalizationManager.GetString(cmdName), errorMessages, true);
						errorMessages = null;
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions are logged and show no popup.
				ret = GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Public entry for key events raised outside the grid; it acts only on Return and Escape
		/// while a cell is in edit mode, and leaves e.Handled unchanged.
		/// </summary>
		public void ExternalKeyUp(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
				{
					//se è in editing
					if (grdPackages.ActiveCell != null && grdPackages.ActiveCell.IsInEditMode)
					{
						// Only the shown-name and description columns are committed; Return in any
						// other edited column just returns.
						switch (grdPackages.ActiveCell.Column.Key)
						{
							default:
								break;
							case columnName_ShownName:
								// Passes the row, the stored real name as the old name, and the
								// editor's pending text as the new name, since the text typed so
								// far is read from the editor rather than from the cell.
								RenameNode(grdPackages.ActiveCell.Row
										 , ((string) grdPackages.ActiveCell.Row.Cells[columnName_RealName].Value)
										 , ((string) grdPackages.ActiveCell.EditorResolved.Value));
								break;
							case columnName_Description:
								// The old description comes from the Description cell, which still
								// holds its previous value while the editor is open.
								EditDescriptionOfNode(grdPackages.ActiveCell.Row
													, ((string) grdPackages.ActiveCell.Row.Cells[columnName_Description].Value)
													, ((string) grdPackages.ActiveCell.EditorResolved.Value));
								break;
						}
						return;
					}
					break;
				}
				case Keys.Escape:
					{
						//se era in editing
						if (grdPackages.ActiveCell != null && grdPackages.ActiveCell.IsInEditMode)
						{
							// Escape forces the editor closed without applying, so the cell keeps
							// its previous value.
							grdPackages.ActiveCell.EditorResolved.ExitEditMode(true, false); //restore, apply
							return;
						}
						break;
					}
			}
		}

		/// <summary>
		/// ClickCell
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">argomenti</param>
		private void grdPackages_ClickCell(object sender, ClickCellEventArgs e)
		{
		}

		/// <summary>
		/// DragEnter: imposta la visualizzazione grafica del componente durante la fase di Drag da esterno
		/// consente di dare l'okk al drop se i dati sono accettabili
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">argomenti</param>
		private void grdPackages_DragEnter(object sender, DragEventArgs e)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			// The message list and test results are reset on each drag entry, so messages left by
			// earlier operations are not shown.
			errorMessages = new List<string>(); ;
			testResults = null;
			// Refused by default; only a valid single file-drop path sets Copy below, so other
			// data or an exception keeps the drop refused.
			e.Effect = DragDropEffects.None;

			try
			{
				// The check background is painted at once while the dragged path is examined, and
				// is then replaced with the drop or no-drop background; data that is not a file
				// drop keeps it.
				grdPackages.DisplayLayout.Appearance.ImageBackground = Background_CheckDrop;
				grdPackages.Refresh();
		
				if (e.Data != null)
				{
					//un PC clipboard può contenere diversi formati di testo, il dato superiore coincide con il file di testo.
					if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
					{
						//sezione Files Drop
						if (AllowDropOnStructure(e))
						{
							// A drag started in this grid already has formOperation Drag and
							// publicOrigin from SelectionDrag and keeps them; any other drag stops
							// the current operation and is treated as external.
							if (formOperation != GigaTouchGlobal.FormOperation.Drag)
							{
								StopLastOperation();
								formOperation = GigaTouchGlobal.FormOperation.Drag;
								dragOrigin = GigaTouchGlobal.DragOrigin.externalOrigin;
							}
							// Copy is the effect SelectionDrag allows in DoDragDrop, so internal
							// drags are accepted with the same effect.
							e.Effect = DragDropEffects.Copy;
							grdPackages.DisplayLayout.Appearance.ImageBackground = Background_Drop;
						}
						else
							grdPackages.DisplayLayout.Appearance.ImageBackground = Background_NoDrop;
					}
					else
					{
						e.Data.GetDataPresent(DataFormats.GetFormat(e.Data.GetFormats()[2]).Name, false);
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			// Only an exception reaches here; its problem and solution lines are shown under the
			// DragEnter title.
			if (ret != GigaTouchGlobal.RetCodes.Ok)
			{
				if (errorMessages == null)
					errorMessages = new List<string>();
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
				GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, GigaTouch.Localization.LocalizationManager.GetString("cmdName_DragEnter"), errorMessages, true);
				errorMessages = null;
			}
		}

		/// <summary>
		/// Determina se i dati esterni sono accettabili, e li prepara per l'inserimento
		/// </summary>
		/// <param name="e">argomenti</param>
		/// <returns></returns>
		private bool AllowDropOnStructure(DragEventArgs e)
		{
			// Returns true only for exactly one dropped path that passes the checks below, and as
			// a side effect leaves the node to insert in draggedNode for DragDrop.
			bool allow = false;
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			// Local list that receives FastCheck results; it is separate from the testResults
			// field reset in DragEnter.
			List<TestResult> testResults = null;

			String[] arrFilePath = (String[])e.Data.GetData(DataFormats.FileDrop);
			String name;
			String path;
			String key = "";
			GigaTouchGlobal.ArchiveObject type = GigaTouchGlobal.ArchiveObject.Nothing;
			UltraGridRow row = null;

			try
			{
				// Cleared first, so draggedNode holds only what this call finds.
				draggedNode = null;

				//effetto drag disabilitato in modalità ridotta
				if (reducedInterface)
					allow = false;
				else
				{
					// No path or more than one path keeps allow false.
					if (arrFilePath != null && arrFilePath.Length == 1)
					{
						allow = true; //è ammesso nel caso

						// Each use of the dropped path goes through UnlockDraggedItem, matching
						// the LockDraggedItem applied to folder paths in SelectionDrag.
						if (Directory.Exists(SystemUtil.GetFolderPath(GigaTouchGlobal.UnlockDraggedItem(arrFilePath[0]))) == false)
							allow = false;

						name = Path.GetFileName(GigaTouchGlobal.UnlockDraggedItem(arrFilePath[0]));
						path = SystemUtil.GetFolderPath(GigaTouchGlobal.UnlockDraggedItem(arrFilePath[0]));
						// The type is guessed from the extension alone: "Pump.bin" gives Package,
						// "Lines" or any other extension gives Folder.
						type = SystemUtil.GetFileExtension(name) == ".bin" ? GigaTouchGlobal.ArchiveObject.Package : GigaTouchGlobal.ArchiveObject.Folder;

						//file, rappresenta una singola MMIPackage o un singolo Package (in tal caso path lo rappresenta come directory, con estensione e terminante in bin)
						if (File.Exists(arrFilePath[0]) == true)
						{
							// A file with an unsupported MMI format keeps allow true but leaves
							// draggedNode null.
							if (GigaTouchGlobal.IsSupportedMMIFormat(SystemUtil.GetFileExtension(name)))
							{
								// An external file becomes a new Package node; a file dragged from
								// this grid is looked up by key and reuses its row's node, so the
								// node keeps the data stored in its row.
								if (dragOrigin == GigaTouchGlobal.DragOrigin.externalOrigin)
									draggedNode = new RepositoryNode(GigaTouchGlobal.ArchiveObject.Package, path, name);
								else
								{
									key = BuildKey(SystemUtil.GetFolderPath(path), SystemUtil.GetFileName_noExt(name), GigaTouchGlobal.ArchiveObject.Package);
									// The key's length is checked before the lookup; a failed
									// check or lookup makes allow false, while a lookup that finds
									// no row leaves draggedNode null.
									ret = GigaTouchGlobal.IsKeyShortEnough(key, true);
									if (ret == GigaTouchGlobal.RetCodes.Ok)
										ret = GetRow(key, out row);
									if (ret == GigaTouchGlobal.RetCodes.Ok && row != null)
									{
										bool oversize = (bool)row.Cells[columnName_Oversize].Value;
										string description = (string)row.Cells[columnName_Description].Value;
										string folderPath = Path.GetDirectoryName(path);
										string packageName = SystemUtil.GetFileName_noExt(name);
										draggedNode = (RepositoryNode)row.Cells[columnName_RepositoryNode].Value;
									}
								}
								if (ret != GigaTouchGlobal.RetCodes.Ok)
									allow = false;	
							}
						}
						//directory, rappresenta una struttura di cartelle o una singola cartella (in tal caso l'estensione c'è e non termina con bin)
						else if (Directory.Exists(path) == true)
						{
							// A folder holding a "<name>.bin" file is an unpacked package:
							// FastCheck must pass before the node is set as a Package, and a
							// failed check refuses the drop.
							if (File.Exists(path + "\\" + name + ".bin"))
							{
								ret = FastCheck(path + "\\" + name, true, out draggedNode, out testResults);
								if (ret != GigaTouchGlobal.RetCodes.Ok)
									allow = false;
								else
									draggedNode = new RepositoryNode(GigaTouchGlobal.ArchiveObject.Package, path, name);
							}
							else
							{
								// A folder with no matching .bin inside is accepted.
								allow = true;
								// A folder whose own name has a .bin extension takes the selected
								// row's node when there is one, otherwise a new Package node named
								// without the extension.
								if (type == GigaTouchGlobal.ArchiveObject.Package)
								{
									if (lastSelectedRow != null)
									{
										bool oversize = (bool)lastSelectedRow.Cells[columnName_Oversize].Value;
										string description = (string)lastSelectedRow.Cells[columnName_Description].Value;
										string folderPath = Path.GetDirectoryName(path);
										string packageName = SystemUtil.GetFileName_noExt(name);
										draggedNode = (RepositoryNode)lastSelectedRow.Cells[columnName_RepositoryNode].Value;
									}
									else
										draggedNode = new RepositoryNode(type, SystemUtil.GetFolderPath(path), name.EndsWith("bin") ? SystemUtil.GetFileName_noExt(name) : name);
								}
								// A folder dragged from this grid keeps the node of its row, so the move
								// keeps its description and creation time.
								else if (dragOrigin == GigaTouchGlobal.DragOrigin.publicOrigin && GetRow(BuildKey(path, name, type), out row) == GigaTouchGlobal.RetCodes.Ok)
									draggedNode = (RepositoryNode)row.Cells[columnName_RepositoryNode].Value;
								else
									draggedNode = new RepositoryNode(type, path, name.EndsWith("bin") ? SystemUtil.GetFileName_noExt(name) : name);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An exception is logged and the method returns whatever allow held when it was
				// thrown.
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return allow;
		}

		/// <summary>
		/// DragDrop: effettua l'inserimento dei dati trascinati con il Drag & Drop
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">argomenti</param>
		private void grdPackages_DragDrop(object sender, DragEventArgs e)
		{
			string packageName = "";
			string reducedName = "";
			string destinationRelativeFolder = "";
			string destinationFullFolder = "";
			List<String> alreadyImported = new List<String>();
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			// The source counts as a bin file only when draggedNode's absolute path plus its name
			// is an existing file; otherwise it is imported as a folder.
			GTGlobal.ImportExportManager.ImportExportFormat sourceType = GTGlobal.ImportExportManager.ImportExportFormat.folder;

			try
			{
				if (draggedNode != null && SystemUtil.FileExists(draggedNode.AbsolutePath + "\\" + draggedNode.Name))
					sourceType = GTGlobal.ImportExportManager.ImportExportFormat.bin;

				//se il drag era partito da questa grid trasferisce i dati memorizzati all'inizio nell'evento dragenter e aggiorna la grid
				if (formOperation == GigaTouchGlobal.FormOperation.Drag && draggedNode != null && dragTargetNode != null)
				{
					// caso di DragOrigin.externalOrigin
					if(dragOrigin == GigaTouchGlobal.DragOrigin.externalOrigin)
					{
						// The package name loses its .bin extension and is passed by ref to the
						// import.
						if (draggedNode.Name.EndsWith(".bin"))
							packageName = SystemUtil.GetFileName_noExt(draggedNode.Name);
						else
							packageName = draggedNode.Name;

						string path = dragTargetNode.AbsolutePath + (dragTargetNode.Type == GigaTouchGlobal.ArchiveObject.Package ? "" : "\\" + dragTargetNode.Name);

						if (draggedNode.Name.EndsWith(".bin"))
							reducedName = SystemUtil.GetFileName_noExt(draggedNode.Name);
						else
							reducedName = draggedNode.Name;

						// Target folder relative to the repository: the target's relative path,
						// plus its own name only when the target is a Folder, trimmed of outer
						// backslashes. A Folder "Lines" at "Plant\" gives "Plant\Lines"; a Package
						// at "Plant" gives "Plant", so dropping on a package places the import
						// beside it; a Root at "" gives "".
						destinationRelativeFolder = (dragTargetNode.RelativePath.TrimEnd(new char[] { '\\' }) + "\\" +
													(dragTargetNode.Type == GigaTouchGlobal.ArchiveObject.Folder ? dragTargetNode.Name : "")).TrimEnd(new char[] { '\\' }).TrimStart(new char[] { '\\' });
						// Full destination: repository path, relative folder and reduced name
						// joined by single backslashes. Repository "C:\Repo", relative
						// "Plant\Lines" and name "Pump" give "C:\Repo\Plant\Lines\Pump"; an empty
						// relative folder gives "C:\Repo\Pump".
						destinationFullFolder = (GTGlobal.PathManager.RepositoryPath.TrimEnd(new char[] { '\\' }) + "\\" + destinationRelativeFolder.TrimEnd(new char[] { '\\' })).TrimEnd(new char[] { '\\' }) + "\\" + reducedName;

						// While that folder exists, the name is rebuilt from the base name plus
						// "_" and a temporary file name, for example "Pump_" followed by that
						// name, and tested again; the loop ends once the built folder does not
						// exist.
						while (SystemUtil.FolderExists(destinationFullFolder))
						{
							reducedName = (draggedNode.Name.EndsWith(".bin") ? SystemUtil.GetFileName_noExt(draggedNode.Name) : draggedNode.Name) + "_" + GTGlobal.TemporaryFilesManager.TempFileName;
							destinationFullFolder = (GTGlobal.PathManager.RepositoryPath.TrimEnd(new char[] { '\\' }) + "\\" + destinationRelativeFolder.TrimEnd(new char[] { '\\' })).TrimEnd(new char[] { '\\' }) + "\\" + reducedName;
						}

						ret = ImportPackageFromUnpackedTemp(draggedNode.AbsolutePath + "\\" + draggedNode.Name, sourceType, destinationFullFolder, true, false, ref packageName);
					}
					// caso di DragOrigin.publicOrigin
					else if (dragOrigin == GigaTouchGlobal.DragOrigin.publicOrigin)
						ret = MoveNode(draggedNode, dragTargetNode);
				}
				// The drag state returns to idle, with external origin as the default and the
				// standard background.
				draggedNode = null;
				dragTargetNode = null;
				dragOrigin = GigaTouchGlobal.DragOrigin.externalOrigin;
				formOperation = GigaTouchGlobal.FormOperation.None;
				grdPackages.DisplayLayout.Appearance.ImageBackground = Background_Standard;
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);

				if (errorMessages == null)
					errorMessages = new List<string>();
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
			}
			// Ok and FailButMessageAlreadyShown show nothing; any other code shows errorMessages
			// under the Drag title.
			switch (ret)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
					break;
				default:
					GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, GigaTouch.Localization.LocalizationManager.GetString("cmdName_Drag"), errorMessages, true);
					break;
			}
			errorMessages = null;
		}

		/// <summary>
		/// DragLeave: ripristina la visualizzazione normale del componente
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">argomenti</param>
		private void grdPackages_DragLeave(object sender, EventArgs e)
		{
			try
			{
				// A drag started in this grid keeps its state so that it can re-enter and drop.
				if (dragOrigin != GigaTouchGlobal.DragOrigin.publicOrigin)
					formOperation = GigaTouchGlobal.FormOperation.None;
				// The dragged row's status, the selection and the drag background are reset when
				// the cursor leaves the grid.
				if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0)
					SetRowStatus(lastSelectedRow, GigaTouchGlobal.FormOperation.None);
				UnSelect();
				grdPackages.DisplayLayout.Appearance.ImageBackground = Background_Standard;
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// DragOver del nodo Drag and Drop, viene usato in entrambi i casi (esterno e da griglia)
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">argomenti</param>
		private void grdPackages_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				// Drag coordinates are screen coordinates, so they are converted to the grid's
				// client area before the hit test.
				Point point = grdPackages.PointToClient(new Point(e.X, e.Y));
				UIElement ui = grdPackages.DisplayLayout.UIElement.ElementFromPoint(point);
				RowUIElement rowIE = null;
				dragTargetNode = null;
				// Defaults the target to the node of FirstRow, so a drop on empty grid area lands
				// there.
				dragTargetNode = (RepositoryNode) FirstRow.Cells[columnName_RepositoryNode].Value;

				if (ui != null)
				{
					while (ui.GetType() != typeof(RowUIElement) && ui.Parent != null)
						ui = ui.Parent;

					//se il cursore è su di un elemento
					if (ui.GetType() == typeof(RowUIElement))
					{
						//toglie il colore all'ultimo elemento selezionato
						if (lastHighlightedElement != null)
							UnHighlightUIElement(lastHighlightedElement);

						HighlightUIElement(ui);
						lastHighlightedElement = ui;

						rowIE = (RowUIElement)ui;

						// A row with cells replaces the default target with its own node.
						if (rowIE.Row != null && rowIE.Row.Cells.Count > 0)
							dragTargetNode = (RepositoryNode) rowIE.Row.Cells[columnName_RepositoryNode].Value;
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// SelectionDrag: imposta il trascinamento dell'oggetto con il drag and drop all'interno del componente
		/// memorizza i parametri all'inizio in modo da trasferirli all'evento DragDrop
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">argomenti</param>
		private void grdPackages_SelectionDrag(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			String[] dragFilePath = null;
			errorMessages = new List<string>(); ;
			testResults = null;

			try
			{
				//la struttura del documento viene spostata
				if (reducedInterface == false)
				{
					// Only the selected row that is also the grid's active row can be dragged.
					if (lastSelectedRow != null && lastSelectedRow.Cells.Count > 0 && lastSelectedRow.IsActiveRow)
					{
						// Drag is set before DoDragDrop so DragEnter sees it and keeps the public
						// origin.
						StopLastOperation();
						formOperation = GigaTouchGlobal.FormOperation.Drag;
						dragFilePath = new String[1];
						// A package becomes the path of its .bin file: AbsolutePath
						// "C:\Repo\Plant\" and RealName "Pump" give "C:\Repo\Plant\Pump\Pump.bin".
						// A folder path such as "C:\Repo\Plant\Lines" is passed through
						// LockDraggedItem instead.
						dragFilePath[0] = ((String)lastSelectedRow.Cells[columnName_AbsolutePath].Value).TrimEnd(new char[] { '\\' }) + "\\" + (String)lastSelectedRow.Cells[columnName_RealName].Value;
						if ((GigaTouchGlobal.ArchiveObject)lastSelectedRow.Cells[columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Package)
							dragFilePath[0] = dragFilePath[0] + "\\" + (String)lastSelectedRow.Cells[columnName_RealName].Value + ".bin";
						else
							dragFilePath[0] = GigaTouchGlobal.LockDraggedItem(dragFilePath[0]);

						// Set before the drag starts; AllowDropOnStructure clears and rebuilds it
						// when the drag enters the grid.
						draggedNode = (RepositoryNode)lastSelectedRow.Cells[columnName_RepositoryNode].Value;
						dragOrigin = GigaTouchGlobal.DragOrigin.publicOrigin;

						//effettua il drag per fargli passare evento in avanti dragover ecc'
						DoDragDrop(new DataObject(DataFormats.FileDrop, dragFilePath), DragDropEffects.Copy);

						// A drag that ended without a drop on this grid returns to the idle state.
						if (formOperation == GigaTouchGlobal.FormOperation.Drag)
						{
							formOperation = GigaTouchGlobal.FormOperation.None;
							dragOrigin = GigaTouchGlobal.DragOrigin.externalOrigin;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			if (ret != GigaTouchGlobal.RetCodes.Ok)
			{
				if (errorMessages == null)
					errorMessages = new List<string>();
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
				GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, GigaTouch.Localization.LocalizationManager.GetString("cmdName_SelectionDrag"), errorMessages, true);
				errorMessages = null;
			}
		}

		/// <summary>
		/// AfterCellUpdate
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="e">argomenti</param>
		private void grdPackages_AfterCellUpdate(object sender, CellEventArgs e)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			String cmdName = "";

			try
			{
				// Changes are handled only when they come from the active cell and initializing is
				// false, so values written back by this handler do not start it again.
				if (initializing == false && grdPackages.ActiveCell == e.Cell && e.Cell != null)
				{
					switch (e.Cell.Column.Key)
					{
						case columnName_ShownName:
							cmdName = "cmdName_Rename";
							// An emptied cell holds DBNull: no name, refused as an invalid one and written back.
							ret = e.Cell.Value is string ? RenameNode(e.Cell.Row, (string)e.Cell.OriginalValue, (string)e.Cell.Value) : GigaTouchGlobal.RetCodes.FileNameInvalid;
							// On a failed rename the cell is written back to OriginalValue, with
							// initializing set so that write is ignored.
							if(ret != GigaTouchGlobal.RetCodes.Ok && e.Cell != null && e.Cell.Value != null)
							{
								initializing = true;
								e.Cell.Value = e.Cell.OriginalValue;
								initializing = false;
							}
							break;
						case columnName_Description:
							cmdName = "cmdName_EditDescription";
							// An emptied cell holds DBNull, which Convert.ToString gives as an empty description.
							ret = EditDescriptionOfNode(e.Cell.Row, Convert.ToString(e.Cell.OriginalValue), Convert.ToString(e.Cell.Value));
							// A failed description edit restores the original value under the same
							// guard.
							if (ret != GigaTouchGlobal.RetCodes.Ok)
							{
								initializing = true;
								e.Cell.Value = e.Cell.OriginalValue;
								initializing = false;
							}
							break;
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			// Reset after the try as well, so an exception cannot leave later edits ignored.
			initializing = false;
			if (ret != GigaTouchGlobal.RetCodes.Ok)
			{
				if (errorMessages == null)
					errorMessages = new List<string>();
				// Two inserts at index 0 put the Problem line first and the Solution line second,
				// ahead of any entries already in the list.
				errorMessages.Insert(0, GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
				errorMessages.Insert(0, GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
				ret = GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, GigaTouch.Localization.LocalizationManager.GetString(cmdName), errorMessages, true);
				errorMessages = null;
			}
		}
	}
}
