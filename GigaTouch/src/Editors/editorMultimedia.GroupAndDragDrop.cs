/*
 * Handles the multimedia editor's media grid: switching the group-by view on and off, closing the
 * picture or animation preview, double-click and key shortcuts, and drag and drop of single
 * picture or animation files onto grid rows. A drag is tracked in shared fields. DragEnter and
 * AllowDropOnTable validate the file and record its folder and name, DragOver records the target
 * cell under the pointer, and DragDrop combines both into a change request raised through
 * RequestChangePicture or RequestChangeAnimation, then resets the drag state. Rows dragged out of
 * the grid are sent as a file drop whose path carries an application prefix, which
 * AllowDropOnTable strips on the way back in. The remaining members reload category and battery
 * promo picture rows from the current package, raise the editor's events and release the preview
 * elements.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Xml.Serialization;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using System.Windows.Forms.Integration;
using GigaTouch.XmlConversion;
using GigaTouch.Localization;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Editors;
using GigaTouch.GTGlobal;

namespace GigaTouch.Editors
{
	/////////////////////////////////////////////////////////////
	public partial class editorMultimedia : editorGeneric
	{
		/// <summary>
		/// Switches band 0 between the Outlook group-by view and the standard view by adding or
		/// removing the group column from its sorted columns. The grouped flag, which
		/// grdMedia_DoubleClickRow reads, is updated only when no exception occurs. On failure the
		/// code from WriteException is returned and the flag keeps its old value.
		/// </summary>
		public GigaTouchGlobal.RetCodes Group(bool stateToSet)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				if (stateToSet)
				{
					grdMedia.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
					// Registers the group column among the band's sorted columns as a group-by
					// column, which produces the group rows shown by the Outlook view.
					grdMedia.DisplayLayout.Bands[0].SortedColumns.Add(grdMedia.DisplayLayout.Bands[0].Columns[columnName_Group], true, true);
					retVal = GigaTouchGlobal.RetCodes.Ok;
				}
				else
				{
					if (grdMedia.DisplayLayout.Bands[0].SortedColumns.Contains(grdMedia.DisplayLayout.Bands[0].Columns[columnName_Group]))
					{
						grdMedia.DisplayLayout.Bands[0].SortedColumns.Remove(grdMedia.DisplayLayout.Bands[0].Columns[columnName_Group]);
					}
					// The standard view is restored only when no sorted columns remain, so a sort
					// on another column keeps the Outlook view style.
					if (grdMedia.DisplayLayout.Bands[0].SortedColumns.Count == 0)
					{
						grdMedia.DisplayLayout.ViewStyleBand = ViewStyleBand.Standard;
					}
					retVal = GigaTouchGlobal.RetCodes.Ok;
				}
				grouped = stateToSet;
			}
			catch (Exception ex) { retVal = GigaTouchGlobal.WriteException(ex); }
			
			return retVal;
		}

		/// <summary>
		/// Tears down whichever preview is open and clears the per-item state, so a later preview
		/// starts from nothing. The animation is stopped and detached only when its host is
		/// visible, but whenever an animation is loaded the Image cell of the active row is
		/// emptied. Both previews use rightElementHost, so clearing its Child for one also removes
		/// the other.
		/// </summary>
		public void ClosePreview()
		{
			if (actualAnimation != null)
			{
				if (((animationElement != null) && rightElementHost.Visible))
				{
					animationElement.Stop();
					animationElement.CloseAnimation();
					animationElement = null;
					rightElementHost.Child = null;
					this.AnimationControlsEnabled = false;
				}

				if (grdMedia.ActiveRow != null) { grdMedia.ActiveRow.Cells[columnName_Image].Value = DBNull.Value; }
			}
			actualAnimation = null;

			if (actualPicture != null)
			{
				if (pictureElement != null)
				{
					pictureElement.Unload();
					pictureElement = null;
					rightElementHost.Child = null;
				}
			}
			actualPicture = null;
			// -1 marks the design size as unknown; Clear resets the same pair.
			this.actualPictureDesignWidth = -1;
			this.actualPictureDesignHeight = -1;
		}

		/// <summary>
		/// Resets the editor for a new item list: it closes any preview, hides both right-side
		/// control groups and clears the grouped flag. The grid's view style and sorted columns are
		/// not touched, so the grid keeps any group-by layout until Group(false) is called.
		/// </summary>
		public void Clear()
		{
			ClosePreview();

			actualAnimation = null;
			grpAnimationRightControls.Visible = false;
			grpPictureRightControls.Visible = false;

			actualPicture = null;
			this.actualPictureDesignWidth = -1;
			this.actualPictureDesignHeight = -1;

			grouped = false;
		}

		/// <summary>
		/// True as soon as at least one picture of the current package's MMI is locked.
		/// CurrentPackage is read without a null check, so a package must be loaded.
		/// </summary>
		private bool PicturesUseLocks()
		{
			return GigaTouchGlobal.CurrentPackage.MMI.Pictures.LockedItemsCount > 0;
		}

		/// <summary>
		/// Same test for the animations of the current package.
		/// </summary>
		private bool AnimationsUseLocks()
		{
			return GigaTouchGlobal.CurrentPackage.MMI.Animations.LockedItemsCount > 0;
		}

		/// <summary>
		/// Reads the pixel size of an image file and passes it to the size-based overload. When the
		/// file does not exist, both sizes stay -1 and are passed on unchanged.
		/// </summary>
		private decimal GetAutoZoomFactor(string filePath)
		{
			decimal actualWidth = -1;
			decimal actualHeight = -1;
			if (File.Exists(filePath))
			{
				StreamReader sr = new StreamReader(filePath);
				Image newImage = Image.FromStream(sr.BaseStream);

				actualHeight = newImage.Height;
				actualWidth = newImage.Width;

				sr.Close();
            }

			return GetAutoZoomFactor(actualWidth, actualHeight);
		}

		/// <summary>
		/// Returns the scale factor that fits an image of the given size into the client area of
		/// grpRightPreviewer. It picks the smaller of the width-based and height-based factors so
		/// that both sides fit. For example, an 800x300 image in a 400x300 previewer gives zoomX =
		/// 400/800 = 0.5 and zoomY = 300/300 = 1.0, and 0.5 is returned. A zero width or height
		/// skips the calculation and returns the default 1.0.
		/// </summary>
		private decimal GetAutoZoomFactor(decimal width, decimal height)
		{
			// decimal(10, 0, 0, false, 1) is 10 scaled by one decimal place, that is 1.0, the
			// factor used when either size is zero.
			decimal retVal = new decimal(10, 0, 0, false, 1);
			int incrementStep = 5;
			int myStep = 0;
			decimal zoomX = -1;
			decimal zoomY = -1;
			decimal actualHeight = -1;
			decimal actualWidth = -1;

			if (width != 0 && height != 0)
			{
				actualHeight = grpRightPreviewer.ClientRectangle.Height;
				actualWidth = grpRightPreviewer.ClientRectangle.Width;

				myStep = 0;
				// Each pass removes another 5 pixels (incrementStep) from the available width
				// before dividing. The loop continues only while the scaled image is larger than
				// the previewer in both directions.
				do
				{
					zoomX = ((decimal)grpRightPreviewer.ClientRectangle.Width - (decimal)myStep) / width;
					myStep += incrementStep;
				} while ((zoomX * width > actualWidth) && (zoomX * height > actualHeight));

				myStep = 0;
				// Same search along the height, with the pixel reduction restarting from zero.
				do
				{
					zoomY = ((decimal)grpRightPreviewer.ClientRectangle.Height - (decimal)myStep) / height;
					myStep += incrementStep;
				} while (((zoomY * width) > actualWidth) && ((zoomY * height) > actualHeight));

				// Math.Abs makes the comparison on magnitude; when both factors are equal, zoomX
				// is returned.
				if (Math.Abs(zoomX) > Math.Abs(zoomY))
				{
					retVal = zoomY;
				}
				else
				{
					retVal = zoomX;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Handles a double click on a grid row by asking the host to change the selected picture
		/// or animation. With grouping on, a row whose Cells collection is null is treated as a
		/// group header, and only its expansion is changed. Data rows then go through the same
		/// permission check as the ungrouped branch. Nothing is raised when there is no active row
		/// or the media type is neither Picture nor Animation.
		/// </summary>
		private void grdMedia_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			bool reallyChange = false;

			try
			{
				if (grouped)
				{
					if (e.Row != null)
					{
						if (e.Row.Cells == null)
                        {
							if (!e.Row.Expanded)
                            {
								e.Row.CollapseAll();
                            }
							else
                            {
								e.Row.ExpandAll();
							}
						}
						else
                        {
							if (grdMedia.ActiveRow != null)
							{
								// The read-only cell decides only when super permissions are
								// ignored, the program is not SuperDalteno, or the package is not
								// IsDalteno; a DBNull value counts as writable. When none of these
								// holds, the change is allowed even on a read-only row. Example:
								// ReadOnly true, IgnoreSuperPermissions false, SuperDalteno true
								// and IsDalteno true give reallyChange = true.
								if (Program.UserConfig.IgnoreSuperPermissions || (!Program.SuperDalteno) || (!GigaTouchGlobal.CurrentPackage.MMI.IsDalteno))
								{
									reallyChange = (grdMedia.ActiveRow.Cells[columnName_ReadOnly].Value == DBNull.Value) || !(bool)grdMedia.ActiveRow.Cells[columnName_ReadOnly].Value;
								}
								else
                                {
									reallyChange = true;
                                }
								if (reallyChange)
								{
									switch (actualMediaType)
									{
										case GigaTouchGlobal.MediaType.Picture:
											// The event is invoked directly with this editor as
											// sender and empty EventArgs. Exceptions from handlers
											// reach the catch below and are logged.
											RequestChangePicture_DoubleClick(this, new EventArgs()); break;
										case GigaTouchGlobal.MediaType.Animation:
											RequestChangeAnimation_DoubleClick(this, new EventArgs()); break;
									}
								}
							}
						}
					}
				}
				else
				{
					// Same permission rule and dispatch as the grouped data-row branch above.
					if (grdMedia.ActiveRow != null)
					{
						if (Program.UserConfig.IgnoreSuperPermissions || (!Program.SuperDalteno) || (!GigaTouchGlobal.CurrentPackage.MMI.IsDalteno))
						{
							reallyChange = (grdMedia.ActiveRow.Cells[columnName_ReadOnly].Value == DBNull.Value) || !(bool)grdMedia.ActiveRow.Cells[columnName_ReadOnly].Value;
						}
						else
                        {
							reallyChange = true;
						}
						if (reallyChange)
						{
							switch (actualMediaType)
							{
								case GigaTouchGlobal.MediaType.Picture:
									RequestChangePicture_DoubleClick(this, new EventArgs()); break;
								case GigaTouchGlobal.MediaType.Animation:
									RequestChangeAnimation_DoubleClick(this, new EventArgs()); break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// With a row active, Return expands the right splitter pane and Escape collapses it. Other
		/// keys, and any key press without an active row, change nothing.
		/// </summary>
		private void grdMedia_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{
				if (grdMedia.ActiveRow != null)
				{
					switch (e.KeyCode)
					{
						case Keys.Return:
							rightSplitter.Collapsed = false; break;
						case Keys.Escape:
							rightSplitter.Collapsed = true; break;
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Completes a drop on the grid using state gathered earlier: draggedItemPath and
		/// draggedItemName from AllowDropOnTable, and destinationCell from grdMedia_DragOver. Only
		/// drops recorded with the external origin raise a change request; a drag recorded with
		/// publicOrigin matches the switch but raises nothing. The drag state is reset after the
		/// try block, so it is cleared even when raising the request throws.
		/// </summary>
		private void grdMedia_DragDrop(object sender, DragEventArgs e)
		{
			List<string> msg = new List<string>();

			try
			{
				// One leading and one trailing backslash are trimmed, so "\media\pics\" becomes
				// "media\pics" before it is joined with the name.
				if (draggedItemPath.StartsWith("\\")) 
				{
					draggedItemPath = draggedItemPath.Substring(1);
				}
				if (draggedItemPath.EndsWith("\\"))
				{
					draggedItemPath = draggedItemPath.Substring(0, draggedItemPath.Length - 1); 
				}

				if (editorOperation == GigaTouchGlobal.EditorOperation.Drag)
				{
					switch (dragOrigin)
					{
						case GigaTouchGlobal.DragOrigin.unknownOrigin: break;
						case GigaTouchGlobal.DragOrigin.externalOrigin:
							switch (dropDestination)
							{
								case GigaTouchGlobal.MulDropDestination.unknownDestination:
								case GigaTouchGlobal.MulDropDestination.commonCellDestination:
								case GigaTouchGlobal.MulDropDestination.previewCellDestination:
									// A null or empty name means AllowDropOnTable did not accept
									// the file's format, so no request is raised.
									if ((draggedItemName != null) && (draggedItemName != ""))
									{
										switch (actualMediaType)
										{
											case GigaTouchGlobal.MediaType.Picture: 
												// The first argument is the target row's Path and
												// Name joined with a backslash. The second is the
												// dropped file joined as path + "//" + name, for
												// example "C:\img//logo.png" for C:\img\logo.png.
												RequestChangePicture(
													this,
													new ChangeItemsEventArgs(
														(string)destinationCell.Row.Cells[columnName_Path].Value + "\\" + (string)destinationCell.Row.Cells[columnName_Name].Value,
														(draggedItemPath + "//" + draggedItemName)
													)
												); 
												break;
											case GigaTouchGlobal.MediaType.Animation: 
												RequestChangeAnimation(
													this,
													new ChangeItemsEventArgs(
														(string)destinationCell.Row.Cells[columnName_Path].Value + "\\" + (string)destinationCell.Row.Cells[columnName_Name].Value,
														(draggedItemPath + "//" + draggedItemName)
													)
												); 
												break;
										}
									}
									break;
							}
							break;
						case GigaTouchGlobal.DragOrigin.publicOrigin:
							switch (dropDestination)
							{
								case GigaTouchGlobal.MulDropDestination.unknownDestination: break;
								case GigaTouchGlobal.MulDropDestination.commonCellDestination: break;
								case GigaTouchGlobal.MulDropDestination.previewCellDestination: break;
							}
							break;
					}
				}
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
			
			// These resets sit outside the try so that a failed drop does not leave the editor in
			// drag mode.
			draggedItemPath = "";
			destinationCell = null;
			editorOperation = GigaTouchGlobal.EditorOperation.None;
		}

		/// <summary>
		/// Accepts a drag only when it carries a file drop that AllowDropOnTable validates. In
		/// every other case, and on exception, the effect stays None.
		/// </summary>
		private void grdMedia_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			List<string> msg = new List<string>();

			e.Effect = DragDropEffects.None;
			try
			{
				if ((e.Data != null) && e.Data.GetDataPresent(DataFormats.FileDrop, false))
				{
					if (AllowDropOnTable(e))
					{
						// A new drag is recorded as coming from outside; if the editor is already
						// in drag mode, the origin recorded earlier is kept.
						if (editorOperation != GigaTouchGlobal.EditorOperation.Drag)
						{
							editorOperation = GigaTouchGlobal.EditorOperation.Drag;
							dragOrigin = GigaTouchGlobal.DragOrigin.externalOrigin;
						}
						e.Effect = DragDropEffects.Copy;
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}

			if (retVal != GigaTouchGlobal.RetCodes.Ok)
			{
				msg.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
				msg.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
				PopupManager.ShowMessagePopup(this.ParentForm, LocalizationManager.GetString("ToolTipTitle_DragEnter"), msg, true);
				msg = null;
			}
		}

		/// <summary>
		/// Decides whether the dragged data can be dropped and, as a side effect, fills
		/// draggedItemPath and draggedItemName for grdMedia_DragDrop. Only a single existing file
		/// is accepted, and never when Program.GTRedux is set. Its extension must be a supported
		/// picture or animation format matching actualMediaType, and any other media type rejects
		/// it. draggedItemName stays empty unless the format check passes.
		/// </summary>
		private bool AllowDropOnTable(System.Windows.Forms.DragEventArgs e)
		{
			bool retVal = false;

			try
			{
				string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

				// Cleared first so that data from an earlier drag does not carry over into this
				// one.
				draggedItemPath = "";
				draggedItemName = "";
				string itemName = "";
				if ((!Program.GTRedux) && (files != null) && (files.Length == 1))
				{
					retVal = true;
					// With exactly one file this loop runs once; break leaves it with retVal
					// false.
					for (int n = 0; n < files.Length; n++)
					{
						// Removes the application prefix (assembly name, " - ", localized version
						// abbreviation, version and a space) that grdMedia_SelectionDrag puts in
						// front of paths dragged out of this grid.
						if (files[n].StartsWith(Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " + VersionManager.GTVersionSuper + " "))
						{
							files[n] = files[n].Substring((Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " + VersionManager.GTVersionSuper + " ").Length);
                        }

						// Paths dragged out of the grid have the temporary folder removed. So when
						// the folder does not exist, the temporary folder is added back and the
						// check is repeated; if it still does not exist, the drop is refused.
						if (!Directory.Exists(Path.GetDirectoryName(files[n])))
                        {
							// auto correct path to tmpFolder placed on top of drag&drop string
							files[n] = GigaTouch.GTGlobal.TemporaryFilesManager.AddTempFolder(files[n]);
							if (!Directory.Exists(Path.GetDirectoryName(files[n])))
							{
								retVal = false;
								break;
                            }
						}

						// For C:\img\logo.png this gives itemName "logo.png" and draggedItemPath
						// "C:\img".
						itemName = System.IO.Path.GetFileName(files[n]);
						draggedItemPath = System.IO.Path.GetDirectoryName(files[n]);
						
						if (File.Exists(files[n]))
						{
							switch (actualMediaType)
							{
								case GigaTouchGlobal.MediaType.Picture:
									if (GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(itemName)))
									{
										draggedItemName = itemName;
									}
									else { retVal = false; }
									break;
								case GigaTouchGlobal.MediaType.Animation:
									if (GigaTouchGlobal.IsSupportedAnimationFormat(SystemUtil.GetFileExtension(itemName)))
									{
										draggedItemName = itemName;
									}
									else { retVal = false; }
									break;
								default: retVal = false; break;
							}
						}
						else { retVal = false; }
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return retVal;
		}

		/// <summary>
		/// Leaving the grid ends the drag: the operation returns to None, and both the last
		/// selected row and the active row are cleared. A drag that re-enters is therefore recorded
		/// again as external in DragEnter.
		/// </summary>
		private void grdMedia_DragLeave(object sender, EventArgs e)
		{
			try
			{
				editorOperation = GigaTouchGlobal.EditorOperation.None;

				if (lastSelectedRow != null)
				{
					lastSelectedRow = null;
				}
				grdMedia.ActiveRow = null;
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Runs repeatedly while dragging over the grid and records which row a drop would target.
		/// destinationCell and dropDestination are reset on every call, so moving off a row leaves
		/// them empty and unknown. The pointer position arrives in screen coordinates and is
		/// converted to grid client coordinates before the hit test.
		/// </summary>
		private void grdMedia_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			Point pointLocation = grdMedia.PointToClient(new Point(e.X, e.Y));
			Infragistics.Win.UIElement pointElement = grdMedia.DisplayLayout.UIElement.ElementFromPoint(pointLocation);
			CellUIElement pointCellElement = null;

			destinationCell = null;
			dropDestination = GigaTouchGlobal.MulDropDestination.unknownDestination;
			try
			{
				if (pointElement != null)
				{
					// Walks up from the hit element, such as a text element inside a cell, to its
					// CellUIElement. The exact type comparison skips derived types, and the walk
					// stops at the root if no cell contains the point.
					while ((pointElement.GetType() != typeof(CellUIElement)) && (pointElement.Parent != null))
					{
						pointElement = pointElement.Parent;
					}

					if (pointElement.GetType() == typeof(CellUIElement))
					{
						pointCellElement = pointElement as CellUIElement;
						if (pointCellElement.Cell != null)
						{
							string columnKey = pointCellElement.Cell.Column.Key;
							// Only cells in these six columns mark the row as a preview-cell
							// destination, and other columns leave the destination unknown. The
							// target row's Name and Path are also stored in dragTargetName and
							// dragTargetPath.
							if (columnKey == columnName_Group || 
								columnKey == columnName_Id || 
								columnKey == columnName_Name || 
								columnKey == columnName_DesignWidth || 
								columnKey == columnName_DesignHeight || 
								columnKey == columnName_Image)
							{
								dropDestination = GigaTouchGlobal.MulDropDestination.previewCellDestination;
								destinationCell = pointCellElement.Cell;
								this.dragTargetName = (string)pointCellElement.Cell.Row.Cells[columnName_Name].Value;
								this.dragTargetPath = (string)pointCellElement.Cell.Row.Cells[columnName_Path].Value;
							}
						}
					}
				}
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}

		/// <summary>
		/// Starts dragging the last selected row out of the grid as a single-entry file drop. The
		/// path has the temporary folder removed and is preceded by the application name and
		/// version text that AllowDropOnTable strips again, giving prefix + path + "\" + name.
		/// DoDragDrop blocks until the drop ends. Nothing is started when no row was last selected
		/// or the media type is neither Picture nor Animation.
		/// </summary>
		private void grdMedia_SelectionDrag(object sender, CancelEventArgs e)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			string[] dragData = null;
			List<string> msg = new List<string>();

			try
			{
				switch (actualMediaType)
				{
					case GigaTouchGlobal.MediaType.Picture:
						if (lastSelectedRow != null)
						{
							draggedItemPath = (string)lastSelectedRow.Cells[columnName_Path].Value;
							draggedItemPath = GigaTouch.GTGlobal.TemporaryFilesManager.RemoveTempFolder(draggedItemPath);
							draggedItemName = (string)lastSelectedRow.Cells[columnName_Name].Value;

							dragData = new string[1];
							dragData[0] = Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " + VersionManager.GTVersionSuper + " " + draggedItemPath + "\\" + draggedItemName;
							dragOrigin = GigaTouchGlobal.DragOrigin.publicOrigin;
							DoDragDrop(new DataObject(DataFormats.FileDrop, dragData), DragDropEffects.Copy);
						}
						break;
					case GigaTouchGlobal.MediaType.Animation:
						if (lastSelectedRow != null)
						{
							draggedItemPath = (string)lastSelectedRow.Cells[columnName_Path].Value;
							draggedItemPath = GigaTouch.GTGlobal.TemporaryFilesManager.RemoveTempFolder(draggedItemPath);
							draggedItemName = (string)lastSelectedRow.Cells[columnName_Name].Value;

							dragData = new string[1];
							dragData[0] = Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " + VersionManager.GTVersionSuper + " " + draggedItemPath + "\\" + draggedItemName;
							dragOrigin = GigaTouchGlobal.DragOrigin.publicOrigin;
							DoDragDrop(new DataObject(DataFormats.FileDrop, dragData), DragDropEffects.Copy);
						}
						break;
				}
			}
			catch (Exception ex) { retVal = GigaTouchGlobal.WriteException(ex); }			

			// The popup appears only when WriteException returned a non-Ok code for an exception
			// above.
			if (retVal != GigaTouchGlobal.RetCodes.Ok)
			{
				msg.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
				msg.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
				PopupManager.ShowMessagePopup(this.ParentForm, "SelectionDrag", msg, true);
				msg = null;
			}
		}

		/// <summary>
		/// Refreshes the grid rows of the category button pictures from the current package. The
		/// loop bound uses &lt;=, so with CategoryButtonLabelSetLength 3 it visits n = 0 to 3: four
		/// ids from CategoryButtonPictureSetMin and four from CategoryButtonPictureSetMinDisabili.
		/// The brand pictures follow in a second loop over a single id range. Without a current
		/// package nothing is reloaded and Ok is returned.
		/// </summary>
		public GigaTouchGlobal.RetCodes ReloadCategoryPictures()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			XmlCommon_Picture pic = null;

			try
			{ 
				if (GigaTouchGlobal.CurrentPackage != null)
				{
					for (int n = 0; n <= GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonLabelSetLength; n++)
					{
						pic = GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMin + n);
						this.UpdatePictureRow(GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMin + n, pic);
						pic = GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMinDisabili + n);
						this.UpdatePictureRow(GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonPictureSetMinDisabili + n, pic);
						if (retVal != GigaTouchGlobal.RetCodes.Ok) { break; }
					}
					for (int n = 0; n <= GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonBrandSetLength; n++)
					{
						pic = GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonBrandSetMin + n);
						this.UpdatePictureRow(GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonBrandSetMin + n, pic);
						if (retVal != GigaTouchGlobal.RetCodes.Ok) { break; }
					}
				}
			}
			catch (Exception ex) { retVal = GigaTouchGlobal.WriteException(ex); }			

			return retVal;
		}

		/// <summary>
		/// Same pattern for the battery promo button pictures. For each n from 0 to
		/// BatteryPromoButtonPictureSetLength inclusive, the pictures at
		/// BatteryPromoButtonPictureSetMin + n and BatteryPromoButtonPictureSetMinDisabili + n are
		/// looked up and their rows updated.
		/// </summary>
		public GigaTouchGlobal.RetCodes ReloadBatteryPromoPictures()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			XmlCommon_Picture pic = null;

			try
			{ 
				if (GigaTouchGlobal.CurrentPackage != null)
				{
					for (int n = 0; n <= GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetLength; n++)
					{
						pic = GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin + n);
						this.UpdatePictureRow(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin + n, pic);
						pic = GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili + n);
						this.UpdatePictureRow(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili + n, pic);
						if (retVal != GigaTouchGlobal.RetCodes.Ok) { break; }
					}
				}
			}
			catch (Exception ex) { retVal = GigaTouchGlobal.WriteException(ex); }			

			return retVal;
		}

		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/// <summary>Occurs after the modification when the user can modify multimedia packs.</summary>
		public event EventHandler<EventArgs> RequestEditMode;
		/// <summary>
		/// Raises RequestEditMode with this editor as sender. Copying the delegate to a local first
		/// means the null check and the call see the same subscriber list, even if a handler is
		/// removed in between. Exceptions thrown by handlers are logged here and not passed on. The
		/// other On methods below follow the same pattern.
		/// </summary>
		public virtual void OnRequestEditMode(EventArgs e)
		{
			try
			{
				EventHandler<EventArgs> handler = RequestEditMode;
				if (handler != null) { handler(this,e); }
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/// <summary>Occurs when the user double click on current row</summary>
		public event EventHandler<EventArgs> RequestChangePicture_DoubleClick;
		/// <summary>
		/// Raiser for RequestChangePicture_DoubleClick; grdMedia_DoubleClickRow invokes the event
		/// directly instead of going through this method.
		/// </summary>
		public virtual void OnRequestChangePicture_DoubleClick(EventArgs e)
		{
			try
			{
				EventHandler<EventArgs> handler = RequestChangePicture_DoubleClick;
				if (handler != null) { handler(this, e); }
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/// <summary>Occurs when the user asks to change picture.</summary>
		public event EventHandler<ChangeItemsEventArgs> RequestChangePicture;
		/// <summary>
		/// Raiser for RequestChangePicture. Its ChangeItemsEventArgs pairs the target row's path
		/// with the dropped file, as built in grdMedia_DragDrop.
		/// </summary>
		public virtual void OnRequestChangePicture(ChangeItemsEventArgs e)
		{
			try
			{
				EventHandler<ChangeItemsEventArgs> handler = RequestChangePicture;
				if (handler != null) { handler(this, e); }
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/// <summary>Occurs when the user double click on current row</summary>
		public event EventHandler<EventArgs> RequestChangeAnimation_DoubleClick;
		/// <summary>
		/// Raiser for RequestChangeAnimation_DoubleClick, which grdMedia_DoubleClickRow also
		/// invokes directly.
		/// </summary>
		public virtual void OnRequestChangeAnimation_DoubleClick(EventArgs e)
		{
			try
			{
				EventHandler<EventArgs> handler = RequestChangeAnimation_DoubleClick;
				if (handler != null) { handler(this, e); }
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/// <summary>Occurs when the user asks to change animation.</summary>
		public event EventHandler<ChangeItemsEventArgs> RequestChangeAnimation;
		/// <summary>
		/// Raiser for RequestChangeAnimation, which carries the same target and source pair as the
		/// picture request.
		/// </summary>
		public virtual void OnRequestChangeAnimation(ChangeItemsEventArgs e)
		{
			try
			{
				EventHandler<ChangeItemsEventArgs> handler = RequestChangeAnimation;
				if (handler != null) { handler(this, e); }
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/// <summary>Occurs when the value of the actual object is changed within the specified elements.</summary>
		public event EventHandler<EditorObjectValueChangedEventArgs> EditorObjectValueChanged;
		/// <summary>A value of the actual object is changed</summary>
		public virtual void OnEditorObjectValueChanged(EditorObjectValueChangedEventArgs e)
		{
			try
			{
				EventHandler<EditorObjectValueChangedEventArgs> handler = EditorObjectValueChanged;
				if (handler != null) { handler(this, e); }
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/// <summary>Occurs when the user clicks on a menu element</summary>
		public event EventHandler<EditorRowRightClickedEventArgs> EditorRowRightClick;
		public virtual void OnEditorRowRightClick(EditorRowRightClickedEventArgs e)
		{
			try
			{
				EventHandler<EditorRowRightClickedEventArgs> handler = EditorRowRightClick;
				if (handler != null) { handler(this, e); }
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/// <summary>Occurs when the user selects an item from inside editor</summary>
		public event EventHandler<EditorRowSelectedEventArgs> RowSelected;
		public virtual void OnRowSelected(EditorRowSelectedEventArgs e)
		{
			try
			{
				EventHandler<EditorRowSelectedEventArgs> handler = RowSelected;
				if (handler != null) { handler(this,e); }
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}

		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/// <summary>Unloads the preview elements.</summary>
		public GigaTouchGlobal.RetCodes Unload()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// Each element is unloaded, then the handlers attached to it are detached and its
				// bindings cleared, so it no longer calls into this editor. Unlike ClosePreview,
				// the fields and rightElementHost.Child are left as they are.
				if (animationElement != null)
				{
					animationElement.Unload();
					animationElement.AnimationOpened -= this.mediaElement_MediaOpened;
					animationElement.AnimationUpdate -= this.mediaElement_MediaUpdate;
					animationElement.AnimationEnded -= this.mediaElement_MediaEnded;
					animationElement.PreviewObjectDoubleClicked -= this.animationElement_PreviewObjectDoubleClicked;
					animationElement.PreviewObjectRightClick -= this.animationElement_PreviewObjectRightClick;
					animationElement.PreviewObjectValueChanged -= this.animationElement_PreviewObjectValueChanged;
					// BindingOperations.ClearAllBindings removes every WPF data binding set on the
					// element.
					BindingOperations.ClearAllBindings(animationElement);
				}

				if (pictureElement != null)
				{
					pictureElement.Unload();
					pictureElement.PreviewObjectDoubleClicked -= this.pictureElement_PreviewObjectDoubleClicked;
					pictureElement.PreviewObjectRightClick -= this.pictureElement_PreviewObjectRightClick;
					pictureElement.PreviewObjectValueChanged -= this.pictureElement_PreviewObjectValueChanged;
					BindingOperations.ClearAllBindings(pictureElement);
				}
			}
			catch (Exception ex) { retVal = GigaTouchGlobal.WriteException(ex); }
			
			return retVal;
		}

		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/////////////////////////////////////////////////////////////
		/// <summary>Restituisce l'id associato alla riga selezionata</summary>
		/// <returns>-1 se nessun elemento è selezionato</returns>
		public int GetSelectedId()
		{
			// Also -1 when the grid does not exist, the active row is the filter row, or its Id
			// cell is DBNull. A non-null Id must be a boxed int for the unboxing cast to succeed.
			int retVal = -1;

			if (grdMedia != null)
			{
				if ((grdMedia.ActiveRow != null) && (!grdMedia.ActiveRow.IsFilterRow))
				{
					if (grdMedia.ActiveRow.Cells[columnName_Id].Value != DBNull.Value)
					{
						retVal = (int)grdMedia.ActiveRow.Cells[columnName_Id].Value;
					}
				}
			}
			return retVal;
		}
	}
}
