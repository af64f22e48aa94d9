/*
 * Handles the four playlist grids (direct, rotation, standby and disabled) and the preview area
 * beside them. Duration cells are checked for numbers and a per-playlist time limit. Enter commits
 * an edit, right clicks are passed on through an event, and double clicks on unlocked rows open
 * their content. A screen point can be mapped back to a step id and language id. For previews,
 * LoadContentToPreview(bool) copies the selected or previewing step into the shared
 * currentContent* fields, then LoadContentToPreview() closes the old preview and calls DrawPicture
 * or DrawVideo, which read those fields and scale the media with GetAutoZoomFactor.
 */
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Editors.ScreenPreviewer;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Drawing;
using System.Windows.Forms;
using GigaTouch.Localization;
using GigaTouch.Editors;
using GigaTouch.GTGlobal;
namespace GigaTouch.Editors
{
	public partial class editorPlaylists : editorGeneric
	{
		#region " GRIDS "

		/// <summary>
		/// The three BeforeExitEditMode handlers only check the duration column; any other column
		/// leaves edit mode without a check.
		/// </summary>
		private void grdRotation_BeforeExitEditMode(object sender, Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventArgs e)
		{

			if (grdRotation.ActiveCell != null)
			{
				if (grdRotation.ActiveCell.Column.Key == columnName_DurationValue)
				{
					if (!GigaTouchGlobal.IsNumeric(grdRotation.ActiveCell.Text))
					{
						// Cancelling keeps the cell in edit mode, and restoring OriginalValue
						// drops the non-numeric text, so the user stays in the cell with the last
						// good value.
						e.Cancel = true;
						grdRotation.ActiveCell.Value = grdRotation.ActiveCell.OriginalValue;

					}
				}
			}

		}
		private void grdStandby_BeforeExitEditMode(object sender, Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventArgs e)
		{

			if (grdStandby.ActiveCell != null)
			{
				if (grdStandby.ActiveCell.Column.Key == columnName_DurationValue)
				{
					if (!GigaTouchGlobal.IsNumeric(grdStandby.ActiveCell.Text))
					{
						e.Cancel = true;
						grdStandby.ActiveCell.Value = grdStandby.ActiveCell.OriginalValue;

					}
				}
			}
		}
		private void grdDisabled_BeforeExitEditMode(object sender, Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventArgs e)
		{

			if (grdDisabled.ActiveCell != null)
			{
				if (grdDisabled.ActiveCell.Column.Key == columnName_DurationValue)
				{
					if (!GigaTouchGlobal.IsNumeric(grdDisabled.ActiveCell.Text))
					{
						e.Cancel = true;
						grdDisabled.ActiveCell.Value = grdDisabled.ActiveCell.OriginalValue;

					}
				}
			}
		}

		/// <summary>
		/// The four KeyUp handlers are the same apart from the grid they act on.
		/// </summary>
		private void grdDirect_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if ((e.KeyCode == System.Windows.Forms.Keys.Return))
				{
					// Suppressing the key press stops Enter from reaching the editor again after
					// the value has been taken.
					e.SuppressKeyPress = true;
					if (grdDirect.ActiveCell != null)
					{
						if (grdDirect.ActiveCell.EditorResolved != null)
						{
							// Trailing carriage returns and line feeds are trimmed before the text
							// is stored, so "30\r\n" is saved as "30".
							grdDirect.ActiveCell.Value = grdDirect.ActiveCell.EditorResolved.CurrentEditText.TrimEnd(new char[] { '\r', '\n' });
							// Leaving the editor here, after the value is set, makes Enter commit
							// the cell at once instead of waiting for focus to move.
							grdDirect.ActiveCell.EditorResolved.ExitEditMode(true, true);
						}
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void grdRotation_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if ((e.KeyCode == System.Windows.Forms.Keys.Return))
				{
					e.SuppressKeyPress = true;
					if (grdRotation.ActiveCell != null)
					{
						if (grdRotation.ActiveCell.EditorResolved != null)
						{
							grdRotation.ActiveCell.Value = grdRotation.ActiveCell.EditorResolved.CurrentEditText.TrimEnd(new char[] { '\r', '\n' });
							grdRotation.ActiveCell.EditorResolved.ExitEditMode(true, true);
						}
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void grdStandby_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if ((e.KeyCode == System.Windows.Forms.Keys.Return))
				{
					e.SuppressKeyPress = true;
					if (grdStandby.ActiveCell != null)
					{
						if (grdStandby.ActiveCell.EditorResolved != null)
						{
							grdStandby.ActiveCell.Value = grdStandby.ActiveCell.EditorResolved.CurrentEditText.TrimEnd(new char[] { '\r', '\n' });
							grdStandby.ActiveCell.EditorResolved.ExitEditMode(true, true);
						}
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void grdDisabled_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			try
			{
				if ((e.KeyCode == System.Windows.Forms.Keys.Return))
				{
					e.SuppressKeyPress = true;
					if (grdDisabled.ActiveCell != null)
					{
						if (grdDisabled.ActiveCell.EditorResolved != null)
						{
							grdDisabled.ActiveCell.Value = grdDisabled.ActiveCell.EditorResolved.CurrentEditText.TrimEnd(new char[] { '\r', '\n' });
							grdDisabled.ActiveCell.EditorResolved.ExitEditMode(true, true);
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
		/// Returns Ok to accept the new value or OperationCancelled to reject it, showing a
		/// localized popup in the second case. Only the duration column is checked.
		/// </summary>
		private GigaTouchGlobal.RetCodes grd_BeforeCellUpdate(PlaylistType pPlaylistType, UltraGridCell pCell, object pNewValue)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if (pCell != null)
				{
					string colName = pCell.Column.Key;

					// The numeric check comes first, so the int.Parse further down only sees text
					// that IsNumeric accepted. A parse failure is still caught below.
					if (colName == columnName_DurationValue)
					{
						if (!GigaTouchGlobal.IsNumeric(pNewValue.ToString()))
						{
							GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, GigaTouch.Localization.LocalizationManager.GetString("PlaylistEditor"), LocalizationManager.GetString("InsertNumericValue"), true);
							ret = GigaTouchGlobal.RetCodes.OperationCancelled;
						}
						else if (PlaylistUsesLimitedDurationVideos(pPlaylistType))
						{
							// The limit applies only when the row's duration-type cell is true and
							// the playlist type uses limited-duration videos. Example: with a
							// limit of 30, a new value of 45 shows "... 30 sec" and the update is
							// cancelled.
							if ((bool)pCell.Row.Cells[columnName_DurationType].Value)
							{
								if (int.Parse(pNewValue.ToString()) > this.GetPlaylistTimeLimit(pPlaylistType))
								{
									GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, GigaTouch.Localization.LocalizationManager.GetString("PlaylistEditor"), GigaTouch.Localization.LocalizationManager.GetString("StepTimeLimitedTo") + " " + this.GetPlaylistTimeLimit(pPlaylistType) + " sec", true);
									ret = GigaTouchGlobal.RetCodes.OperationCancelled;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception, including a failed int.Parse, is logged and its return code
				// replaces Ok, so the caller treats it as a non-Ok result.
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}

		#endregion

		#region " RIGHT CLICK "

		/// <summary>
		/// The four MouseClick handlers raise EditorRowRightClick for right clicks only, and only
		/// when something is subscribed. e.Location is in the clicked grid's client coordinates.
		/// </summary>
		private void grdDirect_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if ((EditorRowRightClick != null) && (e != null))
				{
					if (e.Button == System.Windows.Forms.MouseButtons.Right)
					{
						// The event carries only the editor type and the location, not the row.
						// GetEditorRightClickedRow turns a point back into a row.
						EditorRowRightClick(this, new EditorRowRightClickedEventArgs(GigaTouchGlobal.EditorType.Playlists, e.Location));
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void grdRotation_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if ((EditorRowRightClick != null) && (e != null))
				{
					if (e.Button == System.Windows.Forms.MouseButtons.Right)
					{
						EditorRowRightClick(this, new EditorRowRightClickedEventArgs(GigaTouchGlobal.EditorType.Playlists, e.Location));
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void grdStandby_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if ((EditorRowRightClick != null) && (e != null))
				{
					if (e.Button == System.Windows.Forms.MouseButtons.Right)
					{
						EditorRowRightClick(this, new EditorRowRightClickedEventArgs(GigaTouchGlobal.EditorType.Playlists, e.Location));
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void grdDisabled_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if ((EditorRowRightClick != null) && (e != null))
				{
					if (e.Button == System.Windows.Forms.MouseButtons.Right)
					{
						EditorRowRightClick(this, new EditorRowRightClickedEventArgs(GigaTouchGlobal.EditorType.Playlists, e.Location));
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Finds the grid row under a point and returns its step id and language id. Both out
		/// values stay at -1 when no row is hit or the id cell is DBNull. pPlaylistType always
		/// reports the playlist type currently shown.
		/// </summary>
		public GigaTouchGlobal.RetCodes GetEditorRightClickedRow(Point pClickedPoint, out int pId, out int pLanguageId, out PlaylistType pPlaylistType)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			Point Point;
			Infragistics.Win.UIElement ele = null;
			Infragistics.Win.UltraWinGrid.RowUIElement actRowUiElement = null;
			System.Windows.Point ptMySize;
			UltraGrid grd = null;

			// The defaults are set before the try, so the caller still gets -1 values if an
			// exception is logged and returned.
			pId = -1;
			pLanguageId = -1;
			pPlaylistType = this.shownPlaylistType;

			try
			{
				// Only the grid of the shown playlist type is searched, because it is the only one
				// the point is resolved against.
				switch (shownPlaylistType)
				{
					case PlaylistType.Direct:
						grd = grdDirect;
						break;
					case PlaylistType.Rotation:
						grd = grdRotation;
						break;
					case PlaylistType.Disabled:
						grd = grdDisabled;
						break;
					case PlaylistType.Standby:
						grd = grdStandby;
						break;
				}
				// The point is converted to the grid's client coordinates, then offset by the
				// position returned from MouseUtilities.CorrectGetPosition before hit testing.
				Point = grd.PointToClient(new Point(pClickedPoint.X, pClickedPoint.Y));

				ptMySize = new System.Windows.Point(pClickedPoint.X, pClickedPoint.Y);
				ptMySize = MouseUtilities.CorrectGetPosition(ptMySize);

				// ElementFromPoint returns the innermost UI element, usually a cell or text
				// element, rather than the row itself.
				ele = grd.DisplayLayout.UIElement.ElementFromPoint(new Point(Point.X + (int)ptMySize.X, Point.Y + (int)ptMySize.Y), Infragistics.Win.UIElementInputType.MouseClick);

				actRowUiElement = null;
				if (ele != null)
				{
					// The loop climbs parents until it reaches a RowUIElement or the root. Types
					// are compared by their full-name strings.
					while (Convert.ToString(ele.GetType()) != Convert.ToString(typeof(Infragistics.Win.UltraWinGrid.RowUIElement)) & ele.Parent != null)
					{
						ele = ele.Parent;
					}
					// The check runs again after the loop, because the climb can stop at the root
					// without finding a row. In that case the out values stay at -1.
					if (Convert.ToString(ele.GetType()) == Convert.ToString(typeof(Infragistics.Win.UltraWinGrid.RowUIElement)))
					{
						actRowUiElement = (Infragistics.Win.UltraWinGrid.RowUIElement)ele;
						if (actRowUiElement.Row != null)
						{
							if (actRowUiElement.Row.Cells.Count > 0)
							{
								// Band 0 holds the step rows and any deeper band holds
								// per-language child rows. Each level stores its ids in its own
								// pair of columns.
								if (actRowUiElement.Row.Band.Index == 0)
								{
									// A new or unsaved row can have a DBNull id. Skipping it keeps
									// the -1 defaults instead of failing the cast.
									if (actRowUiElement.Row.Cells[columnName_StepId].Value != System.DBNull.Value)
									{
										pId = (int)actRowUiElement.Row.Cells[columnName_StepId].Value;
										pLanguageId = (int)actRowUiElement.Row.Cells[columnName_LanguageId].Value;
									}
								}
								else
								{
									// For child rows, the language step id and the language's own
									// language id are returned.
									if (actRowUiElement.Row.Cells[columnName_LanguageStepId].Value != System.DBNull.Value)
									{
										pId = (int)actRowUiElement.Row.Cells[columnName_LanguageStepId].Value;
										pLanguageId = (int)actRowUiElement.Row.Cells[columnName_LanguageLanguageId].Value;
									}
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		#endregion

		#region " DOUBLE CLICK "

		private void grdDirect_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			grd_DoubleClickRow(PlaylistType.Disabled, e.Row);
		}

		private void grdRotation_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			grd_DoubleClickRow(PlaylistType.Disabled, e.Row);
		}

		private void grdStandby_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			grd_DoubleClickRow(PlaylistType.Disabled, e.Row);
		}

		private void grdDisabled_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
		{
			grd_DoubleClickRow(PlaylistType.Disabled, e.Row);
		}

		/// <summary>
		/// Opens the content editor for a row unless that row's content is locked. A null row or a
		/// locked row returns Ok without doing anything.
		/// </summary>
		private GigaTouchGlobal.RetCodes grd_DoubleClickRow(PlaylistType pPlaylistType, UltraGridRow pRow)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if ((pRow != null))
				{
					// Top-level step rows and language child rows keep their lock flag in
					// different columns, so the band index picks which one to read.
					if (pRow.Band.Index == 0)
					{
						if (!(bool)pRow.Cells[columnName_ContentLocked].Value)
						{
							ret = ChangeContent(pRow);
						}
					}
					else
					{
						// The cast assumes the language lock cell holds a bool. A DBNull value
						// there throws and is logged by the catch.
						if (!(bool)pRow.Cells[columnName_LanguageContentLocked].Value)
						{
							ret = ChangeContent(pRow);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}

		#endregion

		#region " PREVIEW "

		/// <summary>
		/// Stops the selected row's content, ends a step preview when no playlist preview is
		/// running, and removes the WPF picture or animation element from the host.
		/// </summary>
		public GigaTouchGlobal.RetCodes ClosePreview()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// reloadIfNeeded is held false while the preview is torn down and set back to true
				// at the end. If an exception is thrown, it stays false.
				reloadIfNeeded = false;
				// Each later step runs only if the previous one returned Ok. A failed stop leaves
				// the elements in place.
				ret = StopContent(SelectedRow);
				if ((ret == GigaTouchGlobal.RetCodes.Ok))
				{
					// When a single step is being previewed rather than a whole playlist, the
					// playlist preview is stopped and PlaylistStepPreviewed is raised for the step
					// that was showing.
					if (!(previewingPlaylist))
					{
						ret = GigaTouchGlobal.StopPlaylistPreview();
						if ((ret == GigaTouchGlobal.RetCodes.Ok))
						{
							PlaylistPreview_PlaylistStepPreviewed(this, new PlaylistStepPreviewedEventArgs(shownPlaylistType, previewingStepId, previewingStepLanguageId));
						}
					}
				}
				if ((ret == GigaTouchGlobal.RetCodes.Ok))
				{
					// The animation is stopped and closed before it is released, and only while
					// the host is visible. The cached actualAnimation is cleared either way.
					if ((animationElement != null) && this.ElementHost1.Visible)
					{
						animationElement.Stop();
						animationElement.CloseAnimation();
						animationElement = null;
						this.ElementHost1.Child = null;
					}
					// Clearing the cached animation and picture references makes the next load
					// build fresh content, even when the element was not detached.
					actualAnimation = null;

					if ((pictureElement != null) && this.ElementHost1.Visible)
					{
						pictureElement = null;
						this.ElementHost1.Child = null;
					}
					actualPicture = null;
				}

				// This runs only when no exception was thrown, because the catch skips it.
				reloadIfNeeded = true;
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}

		/// <summary>
		/// Does nothing and returns Ok while cleaning is set. Otherwise it picks either the
		/// selected step or the step being previewed as the current content, then loads it.
		/// </summary>
		private GigaTouchGlobal.RetCodes LoadContentToPreview(bool pUseSelected)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			// The name, type and sound flag are copied together, so DrawPicture and DrawVideo
			// never mix fields from two different steps.
			if (cleaning == false)
			{
				if (pUseSelected)
				{
					currentContentFullName = SelectedContentFullName;
					currentContentType = selectedContentType;
					currentContentSound = selectedStepSound;
				}
				else
				{
					currentContentFullName = PreviewingContentFullName;
					currentContentType = previewingContentType;
					currentContentSound = previewingStepSound;
				}
				ret = LoadContentToPreview();
			}
			return ret;
		}

		/// <summary>
		/// Always closes the old preview first. It draws new media only if the current file exists
		/// and the close returned Ok; otherwise the size labels and picture markers are hidden.
		/// </summary>
		public GigaTouchGlobal.RetCodes LoadContentToPreview()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			bool showAsStandby = false;

			try
			{

				// The file check is done before ClosePreview, so a missing file still clears the
				// old preview but draws nothing new.
				showAsStandby = SystemUtil.FileExists(currentContentFullName);
				// The bitwise & below evaluates both operands. That is harmless here because both
				// are plain bools already computed.
				ret = ClosePreview();

				if ((ret == GigaTouchGlobal.RetCodes.Ok) & showAsStandby)
				{
					if ((currentContentType == GigaTouchGlobal.MediaType.Picture))
					{
						ret = DrawPicture();
					}
					else
					{
						ret = DrawVideo();
					}
				}
				else
				{
					picPicture.Visible = false;
					lblPictureSizeValue.Visible = false;
					picAnimation.Visible = false;
					lblAnimationSizeValue.Visible = false;
				}
				// This overrides the true that ClosePreview set on success, so a completed load
				// leaves reloadIfNeeded false.
				reloadIfNeeded = false;
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}

		/// <summary>
		/// Shows the current file as a picture and fits it to the preview area. The existing
		/// PictureElement is reused when there is one; otherwise a new one is created, wired to the
		/// click events and placed in the host.
		/// </summary>
		private GigaTouchGlobal.RetCodes DrawPicture()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				if ((currentContentFullName != null))
				{
					lblAnimationSizeValue.Visible = false;
					picAnimation.Visible = false;
					if ((SystemUtil.FileExists(currentContentFullName)))
					{
						// The host's child is cleared before the new element is created, so the
						// old element is detached before the new one is assigned.
						if ((pictureElement == null))
						{
							this.ElementHost1.Child = null;
							pictureElement = new GigaTouch.Editors.ScreenPreviewer.PictureElement();

							pictureElement.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(pictureElement_PreviewObjectDoubleClicked);
							pictureElement.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(pictureElement_PreviewObjectRightClick);

							pictureElement.ImageVerticalAlignment = System.Windows.VerticalAlignment.Center;
							pictureElement.ImageHorizontalAlignment = System.Windows.HorizontalAlignment.Center;
							pictureElement.ApplyZoomToPictureBox = false;
							this.ElementHost1.Child = pictureElement;
						}
						if (pictureElement != null)
						{
							pictureElement.SizeX = this.grpPreviewArea.ClientArea.Width;
							pictureElement.SizeY = this.grpPreviewArea.ClientArea.Height;
							pictureElement.LoadPicture(currentContentFullName);
							// The zoom is computed after LoadPicture, because it needs the
							// picture's original size. Example: a 1000x500 image in a 400x300 area
							// gives a zoom of 0.4.
							picZoom = GetAutoZoomFactor(pictureElement.OriginalWidth, pictureElement.OriginalHeight);

							pictureElement.Zoom = picZoom;

							lblPictureSizeValue.Visible = true;
							picPicture.Visible = true;
							lblPictureSizeValue.Text = pictureElement.OriginalWidth.ToString() + " x " + pictureElement.OriginalHeight.ToString() + " pixel";
							// DoEvents lets the WPF host and the labels repaint before the method
							// returns.
							Application.DoEvents();
						}
					}
					else
					{
						pictureElement.LoadPicture(null);
						lblPictureSizeValue.Visible = false;
						picPicture.Visible = false;
					}
				}
				// Memory optimization runs after every draw attempt, including when no file name
				// is set.
				GigaTouchGlobal.PerformMemoryOptimization();
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}

		private GigaTouchGlobal.RetCodes DrawVideo()
		{
			return DrawVideo(true);
		}

		//this overload was included because if the mediafile hasn't changed and is accessed
		//while still open, it produces an exception
		private GigaTouchGlobal.RetCodes DrawVideo(bool mediaJustChanged)
		{
			// When mediaJustChanged is false, the existing element and the previous aniZoom are
			// kept. When it is true, a new element is built and the zoom is worked out again.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				if ((currentContentFullName != null))
				{
					lblPictureSizeValue.Visible = false;
					picPicture.Visible = false;

					if (System.IO.File.Exists(currentContentFullName))
					{
						// The element is stopped before it is either dropped or reused, so
						// playback is not left running on a detached element.
						if ((animationElement != null))
						{
							animationElement.Stop();
						}

						// Setting the element to null here forces the block below to build a new
						// one with fresh event handlers.
						if (mediaJustChanged)
						{
							animationElement = null;
						}

						if ((animationElement == null))
						{
							this.ElementHost1.Child = null;
							animationElement = new GigaTouch.Editors.ScreenPreviewer.AnimationElement();
							animationElement.ApplyZoomToAnimationBox = false;

							animationElement.AnimationOpened += new EventHandler<AnimationOpenedEventArgs>(mediaElement_MediaOpened);
							animationElement.AnimationUpdate += new EventHandler<AnimationUpdateEventArgs>(mediaElement_MediaUpdate);
							animationElement.AnimationEnded += new EventHandler<System.EventArgs>(screenPreviewer_AnimationEnded);
							animationElement.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(animationElement_PreviewObjectDoubleClicked);
							animationElement.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(animationElement_PreviewObjectRightClick);

							this.ElementHost1.Child = animationElement;
						}
						if ((animationElement != null))
						{
							animationElement.CloseAnimation();
							animationElement.StretchDuration = 0;

							// Reusing aniZoom keeps the zoom of the same media unchanged, for
							// example after a resize.
							if (!mediaJustChanged)
							{
								animationElement.Zoom = aniZoom;
							}
							else
							{
								// On a new element the zoom is taken from its original size before
								// LoadAnimation has run. mediaElement_MediaOpened recomputes it
								// once the media reports its real size.
								animationElement.Width = (double)grpPreviewArea.ClientArea.Width;
								animationElement.Height = (double)grpPreviewArea.ClientArea.Height;

								// The result is stored in aniZoom so later calls with
								// mediaJustChanged false can reuse it.
								aniZoom = GetAutoZoomFactor(animationElement.OriginalWidth, animationElement.OriginalHeight);
								animationElement.Zoom = aniZoom;
							}

							// The second argument is 100 when the step has sound enabled and 0
							// when it does not.
							animationElement.LoadAnimation(currentContentFullName, currentContentSound ? 100 : 0);

							lblAnimationSizeValue.Visible = true;
							picAnimation.Visible = true;

							initializing = true;//the video preview doesn't need this to work, the standby one does. It works for both
							Application.DoEvents();
							initializing = false;
						}
					}
					else
					{
						if ((animationElement != null))
						{
							animationElement.LoadAnimation(null);
						}
						lblAnimationSizeValue.Visible = false;
						picAnimation.Visible = false;
					}
					GigaTouchGlobal.PerformMemoryOptimization();
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;

		}

		/// <summary>
		/// Refits the current picture or animation when the preview area changes size, but only
		/// while considerResizes is set. Other media types are ignored.
		/// </summary>
		private void grpPreviewArea_Resize(object sender, System.EventArgs e)
		{
			try
			{
				// While considerResizes is false, a resize keeps the old zoom until the next load
				// or resize.
				if (considerResizes)
				{
					switch (currentContentType)
					{
						case GigaTouchGlobal.MediaType.Picture:
							if ((pictureElement != null))
							{
								pictureElement.SizeX = grpPreviewArea.ClientArea.Width;
								pictureElement.SizeY = grpPreviewArea.ClientArea.Height;
								picZoom = GetAutoZoomFactor(pictureElement.OriginalWidth, pictureElement.OriginalHeight);
								pictureElement.Zoom = picZoom;
							}
							break;
						case GigaTouchGlobal.MediaType.Animation:
							if ((animationElement != null))
							{
								animationElement.SizeX = grpPreviewArea.ClientArea.Width;
								animationElement.SizeY = grpPreviewArea.ClientArea.Height;
								aniZoom = GetAutoZoomFactor(animationElement.OriginalWidth, animationElement.OriginalHeight);
								animationElement.Zoom = aniZoom;
							}
							break;
					}
				}
			}

			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void pictureElement_PreviewObjectRightClick(object sender, GigaTouch.GigaTouchEventArgs.PreviewObjectClickedEventArgs e)
		{
		}

		private void pictureElement_PreviewObjectDoubleClicked(object sender, GigaTouch.GigaTouchEventArgs.PreviewObjectClickedEventArgs e)
		{
		}

		private void animationElement_PreviewObjectRightClick(object sender, GigaTouch.GigaTouchEventArgs.PreviewObjectClickedEventArgs e)
		{
		}

		private void animationElement_PreviewObjectDoubleClicked(object sender, GigaTouch.GigaTouchEventArgs.PreviewObjectClickedEventArgs e)
		{
		}
		private void mediaElement_MediaOpened(object sender, GigaTouch.GigaTouchEventArgs.AnimationOpenedEventArgs e)
		{
			try
			{
				if ((animationElement != null))
				{
					lblAnimationSizeValue.Text = animationElement.OriginalWidth.ToString() + " x " + animationElement.OriginalHeight.ToString() + " pixel";
					aniZoom = GetAutoZoomFactor(animationElement.OriginalWidth, animationElement.OriginalHeight);
					animationElement.Zoom = aniZoom;
				}
			}

			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		private void mediaElement_MediaUpdate(object sender, GigaTouch.GigaTouchEventArgs.AnimationUpdateEventArgs e)
		{
			try
			{
				if ((animationElement != null))
				{
					if (!(animationElement.IsReady))
					{
					}
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
				return;
			}
		}

		private void mediaElement_MediaEnded(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Decodes the image file to read its width and height, then uses the size-based overload.
		/// When the file does not exist, both dimensions are passed as -1.
		/// </summary>
		private decimal GetAutoZoomFactor(string filePath)
		{
			var Height = -1m;
			var Width = -1m;
			if ((System.IO.File.Exists(filePath)))
			{
				System.IO.StreamReader qStrR = new System.IO.StreamReader(filePath);
				System.Drawing.Image qIM = System.Drawing.Image.FromStream(qStrR.BaseStream);
				Height = qIM.Height;
				Width = qIM.Width;
				qStrR.Close();
			}
			return GetAutoZoomFactor(Width, Height);
		}

		/// <summary>
		/// Works out the zoom that fits pWidth x pHeight inside the preview area. It tries a
		/// width-based ratio and a height-based ratio and keeps the smaller one, so the scaled
		/// media fits both ways. Returns 1.0 when the group box is null or either dimension is
		/// zero.
		/// </summary>
		private decimal GetAutoZoomFactor(decimal pWidth, decimal pHeight)
		{
			var ret = 1.0m;
			var zoomStep = 5;
			var actZoomFactor = 0;
			decimal actZoomWidth = -1;
			decimal actZoomHeight = -1;
			decimal ImageWidthGridDecimal = -1;
			decimal ImageHeightGridDecimal = -1;

			if ((grpPreviewArea != null))
			{
                if (((grpPreviewArea).ClientRectangle != null))
				{
					// Zero dimensions are skipped because both loops divide by them.
					if ((pWidth != 0) && pHeight != 0)
					{
						ImageHeightGridDecimal = (grpPreviewArea).ClientRectangle.Height;
						ImageWidthGridDecimal = (grpPreviewArea).ClientRectangle.Width;
						actZoomFactor = 0;
						// Width-based ratio: (client width - margin) / image width. The margin
						// grows by 5 each pass, and the loop repeats only while the scaled media
						// would overflow both the client width and the client height.
						do
                        {
							actZoomWidth = (((grpPreviewArea).ClientRectangle.Width - actZoomFactor) / pWidth);
							actZoomFactor += zoomStep;
						}

						while (actZoomWidth * pWidth > ImageWidthGridDecimal && actZoomWidth * pHeight > ImageHeightGridDecimal);

						actZoomFactor = 0;
						// Height-based ratio, found the same way against the client height.
						// Example: for a 1000x500 image in a 400x300 area, the width loop gives
						// 0.4 and the height loop gives 0.6.
						do
						{
							actZoomHeight = (((grpPreviewArea).ClientRectangle.Height - actZoomFactor) / pHeight);
							actZoomFactor += zoomStep;
						}
						while (actZoomHeight * pWidth > ImageWidthGridDecimal && actZoomHeight * pHeight > ImageHeightGridDecimal);

						// The ratios are compared by absolute value, and the smaller one wins.
						// Example: 0.4 against 0.6 returns 0.4, so the image is shown at 400x200
						// in a 400x300 area.
						if (System.Math.Abs(actZoomWidth) > System.Math.Abs(actZoomHeight))
						{
							ret = actZoomHeight;
                        }
						else
							ret = actZoomWidth;
                        
                    }
				}
			}
			return ret;
		}

		/// <summary>
		/// Clears both the settings flag and the files flag for all four playlist types, and
		/// removes the " *" from their checkbox captions.
		/// </summary>
		public void ResetPlaylistEdited()
		{
            SetPlaylistEdited(PlaylistType.Disabled, false, true, true);
			SetPlaylistEdited(PlaylistType.Direct, false, true, true);
			SetPlaylistEdited(PlaylistType.Rotation, false, true, true);
            SetPlaylistEdited(PlaylistType.Standby, false, true, true);            
		}

		/// <summary>
		/// Marks the settings and/or the files of one playlist type as edited or not edited on the
		/// current package, then updates that type's checkbox caption to match.
		/// </summary>
		public void SetPlaylistEdited(PlaylistType pPlaylistType, bool pStateToSet, bool pSettingsEdited, bool pFilesEdited)
		{
			// Where playlist settings are stored depends on the management mode. In Standard mode
			// they are a global-variable playlist entry; in other modes they are a playlist
			// setting.
			if (pSettingsEdited)
			{
				if (GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Standard)
				{
					GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable_Playlist, pPlaylistType, pStateToSet);
				}
				else
				{
					GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PlaylistSetting, pPlaylistType, pStateToSet);
				}
			}
			// The file flag is set separately, so a caller can mark only the settings or only the
			// files.
			if (pFilesEdited)
			{
				GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PlaylistFile, pPlaylistType, pStateToSet);
			}
			// The caption is updated even when both flags are false. For example,
			// SetPlaylistEdited(Rotation, true, false, false) only adds " *" to the rotation
			// caption.
			switch (pPlaylistType)
			{
				case PlaylistType.Standby:
					this.chkStandby.Text = GigaTouchGlobal.PlaylistTypeToString(PlaylistType.Standby) + (pStateToSet == true ? " *" : "");
					break;
				case PlaylistType.Disabled:
					this.chkDisabled.Text = GigaTouchGlobal.PlaylistTypeToString(PlaylistType.Disabled) + (pStateToSet == true ? " *" : "");
					break;
				case PlaylistType.Rotation:
					this.chkRotation.Text = GigaTouchGlobal.PlaylistTypeToString(PlaylistType.Rotation) + (pStateToSet == true ? " *" : "");
					break;
				case PlaylistType.Direct:
					this.chkDirect.Text = GigaTouchGlobal.PlaylistTypeToString(PlaylistType.Direct) + (pStateToSet == true ? " *" : "");
					break;
			}
		}

		#endregion
	}
}
