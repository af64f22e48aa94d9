/*
 * Drives content preview and step editing for the playlist grid. Band 0 rows are playlist steps,
 * and band 1 rows are per-language variants under a step. PlayContent and StopContent toggle or
 * reset the preview state of one row and drive animationElement. PlayPlaylist, PausePlaylist,
 * StopPlaylist and SetPreviewLanguage hand whole-playlist preview to GigaTouchGlobal and track it
 * in previewingPlaylist. PreviewStep moves the Playing_Playlist marker between rows, SelectStep
 * switches the selected row, and AddStep and AddLanguageStep create default-filled rows, then
 * select them and open content change. The shared initializing flag is a reentrancy guard that
 * many of these methods check and set, and every method reports errors as a RetCodes value from
 * GigaTouchGlobal.WriteException instead of throwing.
 */
using System;
using System.Data;
using System.Windows.Forms;

using GigaTouch.GigaTouchEventArgs;

using Infragistics;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using GigaTouch.GTGlobal;

namespace GigaTouch.Editors
{
    public partial class editorPlaylists : editorGeneric
    {
        #region Playlist Preview Management and Step Sorting

        /// <summary>
        /// Toggles single-row preview of a step or language row: an Animation row that is not
        /// Playing_Single starts playing, and one that is pauses. The new status is written back
        /// into the row and the row is reformatted. Rows with no content only raise the media-ended
        /// notification. Returns Ok without doing anything while initializing is set.
        /// </summary>
        private GigaTouchGlobal.RetCodes PlayContent(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.MediaType lContentType = GigaTouchGlobal.MediaType.None;
            PlaylistContentPreviewStatus lPreviewStatus = PlaylistContentPreviewStatus.Available;

            // Reentrancy guard: play, pause and the grid formatting below may raise grid events
            // that call back into this class, and those calls return early while the flag is set.
            if (!initializing)
            {
                initializing = true;

                try
                {
                    if (pRow != null)
                    {
                        // Band 0 rows are steps and carry the type in columnName_ContentType,
                        // while band 1 language rows use the columnName_Language* set of columns.
                        if (pRow.Band.Index == 0)
                        {
                            lContentType = (GigaTouchGlobal.MediaType)pRow.Cells[columnName_ContentType].Value;
                        }
                        else
                        {
                            lContentType = (GigaTouchGlobal.MediaType)pRow.Cells[columnName_LanguageContentType].Value;
                        }

                        // MediaType.None marks a row with no content assigned yet, such as a row
                        // just created by AddStep or AddLanguageStep.
                        if (lContentType != GigaTouchGlobal.MediaType.None)
                        {
                            // reloadIfNeeded is a shared flag set elsewhere, and when it is set
                            // the preview content is reloaded before playback is toggled.
                            if (reloadIfNeeded)
                            {
                                LoadContentToPreview(true);
                            }

                            // Only animations are played or paused here, and only when an
                            // animationElement exists; other content types leave the preview
                            // status unchanged.
                            if ((lContentType == GigaTouchGlobal.MediaType.Animation) && (animationElement != null))
                            {
                                if (pRow.Band.Index == 0)
                                {
                                    // Toggle rule: any status other than Playing_Single
                                    // (Available, Pause_Single, Playing_Playlist and so on) starts
                                    // playback, and Playing_Single switches to Pause_Single.
                                    if ((PlaylistContentPreviewStatus)pRow.Cells[columnName_ContentPreviewStatus].Value != PlaylistContentPreviewStatus.Playing_Single)
                                    {
                                        lPreviewStatus = PlaylistContentPreviewStatus.Playing_Single;
                                        animationElement.Play();
                                    }
                                    else
                                    {
                                        lPreviewStatus = PlaylistContentPreviewStatus.Pause_Single;
                                        animationElement.Pause(true);
                                    }

                                    // The status is stored in the row before FormatRow runs, so
                                    // the formatting can reflect the new play or pause state.
                                    pRow.Cells[columnName_ContentPreviewStatus].Value = lPreviewStatus;

                                    FormatRow(pRow);
                                }
                                else
                                {
                                    if ((PlaylistContentPreviewStatus)pRow.Cells[columnName_LanguageContentPreviewStatus].Value != PlaylistContentPreviewStatus.Playing_Single)
                                    {
                                        lPreviewStatus = PlaylistContentPreviewStatus.Playing_Single;
                                        animationElement.Play();
                                    }
                                    else
                                    {
                                        lPreviewStatus = PlaylistContentPreviewStatus.Pause_Single;
                                        animationElement.Pause(true);
                                    }

                                    pRow.Cells[columnName_LanguageContentPreviewStatus].Value = lPreviewStatus;

                                    // Language rows of a Direct playlist are formatted according
                                    // to the parent step's DispensingRotation flag; every other
                                    // playlist type passes false.
                                    if (shownPlaylistType == PlaylistType.Direct)
                                    {
                                        FormatLanguageRow(pRow, (bool)pRow.ParentRow.Cells[columnName_DispensingRotation].Value);
                                    }
                                    else
                                    {
                                        FormatLanguageRow(pRow, false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For a row with no content, the media-ended notification is raised
                            // right away instead of any playback.
                            GigaTouchGlobal.NotifyMediaEnded();
                        }
                    }
                }
                catch (Exception lException)
                {
                    // Exceptions are logged and turned into a return code; the initializing flag
                    // below is cleared in both the success and the failure path.
                    lRetValue = GigaTouchGlobal.WriteException(lException);
                }

                initializing = false;
            }

            return lRetValue;
        }

        /// <summary>
        /// Puts a row back to the Available preview status, reformats it, and stops
        /// animationElement if the row holds an animation. Does nothing while a whole-playlist
        /// preview is running, so per-row stops cannot interrupt it.
        /// </summary>
        private GigaTouchGlobal.RetCodes StopContent(Infragistics.Win.UltraWinGrid.UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.MediaType lContentType = GigaTouchGlobal.MediaType.None;
            // Available is the status written back to the row below; this local is never changed
            // in this method.
            PlaylistContentPreviewStatus lPreviewStatus = PlaylistContentPreviewStatus.Available;

            if (!initializing && !previewingPlaylist)
            {
                initializing = true;

                try
                {
                    if (pRow != null)
                    {
                        if (pRow.Band.Index == 0)
                        {
                            lContentType = (GigaTouchGlobal.MediaType)pRow.Cells[columnName_ContentType].Value;
                        }
                        else
                        {
                            lContentType = (GigaTouchGlobal.MediaType)pRow.Cells[columnName_LanguageContentType].Value;
                        }

                        if (lContentType != GigaTouchGlobal.MediaType.None)
                        {
                            if (reloadIfNeeded)
                            {
                                LoadContentToPreview(true);
                            }

                            // The status is reset and the row reformatted before the animation is
                            // stopped, so the grid already shows the row as idle when playback
                            // ends.
                            if (pRow.Band.Index == 0)
                            {
                                pRow.Cells[columnName_ContentPreviewStatus].Value = lPreviewStatus;

                                FormatRow(pRow);

                                if (((GigaTouchGlobal.MediaType)pRow.Cells[columnName_ContentType].Value == GigaTouchGlobal.MediaType.Animation) && (animationElement != null))
                                {
                                    animationElement.Stop();
                                }
                            }
                            else
                            {
                                pRow.Cells[columnName_LanguageContentPreviewStatus].Value = lPreviewStatus;

                                if (shownPlaylistType == PlaylistType.Direct)
                                {
                                    FormatLanguageRow(pRow, (bool)pRow.ParentRow.Cells[columnName_DispensingRotation].Value);
                                }
                                else
                                {
                                    FormatLanguageRow(pRow, false);
                                }

                                // The content type is read again from the cell rather than from
                                // lContentType; both come from the same cell of this row.
                                if (((GigaTouchGlobal.MediaType)pRow.Cells[columnName_LanguageContentType].Value == GigaTouchGlobal.MediaType.Animation) && (animationElement != null))
                                {
                                    animationElement.Stop();
                                }
                            }
                        }
                        else
                        {
                            GigaTouchGlobal.NotifyMediaEnded();
                        }
                    }
                }
                catch (Exception lException)
                {
                    lRetValue = GigaTouchGlobal.WriteException(lException);
                }

                initializing = false;
            }

            return lRetValue;
        }


        /// <summary>
        /// Starts a whole-playlist preview for the shown playlist type and language through the
        /// global preview manager. previewingPlaylist is set first, so per-row StopContent and
        /// SelectStep calls are ignored from then on. Playback is requested only if the manager
        /// initialized with Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes PlayPlaylist()
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                previewingPlaylist = true;

                lRetValue = GigaTouchGlobal.InitPlaylistPreviewManager(shownPlaylistType, shownLanguageId);
                if (lRetValue == GigaTouchGlobal.RetCodes.Ok)
                {
                    lRetValue = GigaTouchGlobal.PlayPlaylistPreview();
                }
            }
            catch (Exception lException)
            {
                // An exception during start-up clears the previewing flag so that row selection
                // and row stops work again.
                previewingPlaylist = false;

                lRetValue = GigaTouchGlobal.WriteException(lException);
            }

            return lRetValue;
        }

        /// <summary>
        /// Pauses or resumes the global playlist preview; pStateToSet is not used by this method.
        /// </summary>
        public GigaTouchGlobal.RetCodes PausePlaylist(bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                lRetValue = GigaTouchGlobal.PausePlaylistPreview();
            }
            catch (Exception lException)
            {
                lRetValue = GigaTouchGlobal.WriteException(lException);
            }

            return lRetValue;
        }

        /// <summary>
        /// Stops the global playlist preview, then resets the row that was being previewed.
        /// </summary>
        public GigaTouchGlobal.RetCodes StopPlaylist()
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                lRetValue = GigaTouchGlobal.StopPlaylistPreview();
                // The flag must be cleared before StopContent is called, because StopContent does
                // nothing while previewingPlaylist is true.
                previewingPlaylist = false;

                if (lRetValue == GigaTouchGlobal.RetCodes.Ok)
                {
                    // PreviewingRow is reset to Available only when the global stop succeeded.
                    StopContent(PreviewingRow);
                }
            }
            catch (Exception lException)
            {
                lRetValue = GigaTouchGlobal.WriteException(lException);
            }

            return lRetValue;
        }

        /// <summary>
        /// Changes the language used by playlist preview, restarting a running preview so it picks
        /// up the new language. Example: while a preview runs, the call does StopPlaylist, then
        /// SetPlaylistPreviewLanguage(pLanguageId), then PlayPlaylist; when nothing is playing,
        /// only the language is set.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetPreviewLanguage(int pLanguageId)
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Whether a preview was running is captured before StopPlaylist clears
                // previewingPlaylist, so the restart decision below still sees the original state.
                bool lStopStartPlaylist = previewingPlaylist;

                if (lStopStartPlaylist && (lRetValue == GigaTouchGlobal.RetCodes.Ok))
                {
                    lRetValue = StopPlaylist();
                }

                if (lRetValue == GigaTouchGlobal.RetCodes.Ok)
                {
                    lRetValue = GigaTouchGlobal.SetPlaylistPreviewLanguage(pLanguageId);
                }

                // shownLanguageId is updated even when the earlier calls failed. It must be set
                // before PlayPlaylist, which passes it to InitPlaylistPreviewManager.
                shownLanguageId = pLanguageId;

                // The preview is restarted only if it was running before and every step so far
                // returned Ok.
                if (lStopStartPlaylist && (lRetValue == GigaTouchGlobal.RetCodes.Ok))
                {
                    lRetValue = PlayPlaylist();
                }
            }
            catch (Exception lException)
            {
                lRetValue = GigaTouchGlobal.WriteException(lException);
            }

            return lRetValue;
        }

        /// <summary>
        /// Moves the playlist-preview marker to the row of pStepId/pStepLanguageId. The previous
        /// previewing row goes back to Available. The new row's content details are copied into the
        /// previewing* fields and its status becomes Playing_Playlist. Passing -1 as the step id
        /// clears the marker without loading new content.
        /// </summary>
        public GigaTouchGlobal.RetCodes PreviewStep(int pStepId, int pStepLanguageId)
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;

            UltraGridRow lRow = null;

            if (!initializing)
            {
                initializing = true;

                try
                {
                    // Reset previous step preview informations
                    lRow = GetRow(previewingStepId, previewingStepLanguageId);
                    // The previewing* fields are cleared only when the previous row is still
                    // found; if it is not, they keep their old values until a new row is found
                    // below.
                    if (lRow != null)
                    {
                        previewingStepId = -1;
                        previewingStepLanguageId = -1;
                        previewingStepSound = false;
                        previewingContentId = -1;
                        previewingContentType = GigaTouchGlobal.MediaType.None;
                        previewingContentLocation = GigaTouchGlobal.MediaLocation.Repository;
                        previewingContentName = "";

                        if (lRow.Band.Index == 0)
                        {
                            lRow.Cells[columnName_ContentPreviewStatus].Value = PlaylistContentPreviewStatus.Available;

                            FormatRow(lRow);
                        }
                        else
                        {
                            lRow.Cells[columnName_LanguageContentPreviewStatus].Value = PlaylistContentPreviewStatus.Available;

                            if (shownPlaylistType == PlaylistType.Direct)
                            {
                                FormatLanguageRow(lRow, (bool)lRow.ParentRow.Cells[columnName_DispensingRotation].Value);
                            }
                            else
                            {
                                FormatLanguageRow(lRow, false);
                            }
                        }
                    }
                    lRow = null;

                    // Set new step preview
                    lRow = GetRow(pStepId, pStepLanguageId);
                    if (lRow != null)
                    {
                        previewingStepId = pStepId;
                        previewingStepLanguageId = pStepLanguageId;
                        if (lRow.Band.Index == 0)
                        {
                            // For a step row, the sound flag and content details come from the row
                            // itself.
                            previewingStepSound = (bool)lRow.Cells[columnName_Sound].Value;
                            previewingContentId = (int)lRow.Cells[columnName_ContentId].Value;
                            previewingContentType = (GigaTouchGlobal.MediaType)lRow.Cells[columnName_ContentType].Value;
                            previewingContentLocation = (GigaTouchGlobal.MediaLocation)lRow.Cells[columnName_ContentLocation].Value;
                            previewingContentName = (string)lRow.Cells[columnName_ContentName].Value;

                            lRow.Cells[columnName_ContentPreviewStatus].Value = PlaylistContentPreviewStatus.Playing_Playlist;

                            FormatRow(lRow);
                        }
                        else
                        {
                            // A language row has no sound column of its own, so the sound flag is
                            // taken from its parent step, while content details come from the
                            // language columns.
                            previewingStepSound = (bool)lRow.ParentRow.Cells[columnName_Sound].Value;
                            previewingContentId = (int)lRow.Cells[columnName_LanguageContentId].Value;
                            previewingContentType = (GigaTouchGlobal.MediaType)lRow.Cells[columnName_LanguageContentType].Value;
                            previewingContentLocation = (GigaTouchGlobal.MediaLocation)lRow.Cells[columnName_LanguageContentLocation].Value;
                            previewingContentName = (string)lRow.Cells[columnName_LanguageContentName].Value;

                            lRow.Cells[columnName_LanguageContentPreviewStatus].Value = PlaylistContentPreviewStatus.Playing_Playlist;

                            if (shownPlaylistType == PlaylistType.Direct)
                            {
                                FormatLanguageRow(lRow, (bool)lRow.ParentRow.Cells[columnName_DispensingRotation].Value);
                            }
                            else
                            {
                                FormatLanguageRow(lRow, false);
                            }
                        }
                    }

                    // The preview is reloaded only for a real step id; -1 means clear the preview.
                    // LoadContentToPreview is passed false here, whereas the selection and
                    // row-play paths pass true.
                    if (pStepId != -1)
                    {
                        // Reload content preview
                        LoadContentToPreview(false);
                    }
                }
                catch (Exception lException)
                {
                    lRetValue = GigaTouchGlobal.WriteException(lException);
                }

                initializing = false;
            }

            return lRetValue;
        }
        #endregion Playlist Preview Management and Step Sorting

        #region Playlist Edit

        /// <summary>
        /// Selects the first step of the shown playlist, looked up as step id 1 with language -1.
        /// When the playlist has no steps, it raises RowSelected with (-1, -1, false) so listeners
        /// see an empty selection. Does nothing if ShownPlaylistGrid is null or a guarded call is
        /// already running.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectStep()
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;

            if (!initializing)
            {
                try
                {
                    initializing = true;

                    if (ShownPlaylistGrid != null)
                    {
                        if (ShownPlaylistStepCount > 0)
                        {
                            // The guard is released before calling the private overload, which
                            // returns without doing anything while initializing is true.
                            initializing = false;
                            SelectStep(shownPlaylistType, GetRow(shownPlaylistType, 1, -1));
                        }
                        else
                        {
                            RowSelected(this, new EditorRowSelectedEventArgs(-1, -1, false));
                        }
                    }
                }
                catch (Exception lException)
                {
                    lRetValue = GigaTouchGlobal.WriteException(lException);
                }

                // Runs on every path, including after the nested SelectStep call has already reset
                // the flag.
                initializing = false;
            }

            return lRetValue;
        }

        /// <summary>
        /// Selects the row matching a step id and language id in the shown playlist; the language
        /// id of a step row itself is -1, as in SelectStep() above. The shown playlist type is
        /// passed, so the type check in the private overload decides whether the row is really
        /// selected.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectStep(int pStepId, int pLanguageId)
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                SelectStep(shownPlaylistType, GetRow(shownPlaylistType, pStepId, pLanguageId));
            }
            catch (Exception lException)
            {
                lRetValue = GigaTouchGlobal.WriteException(lException);
            }

            return lRetValue;
        }

        /// <summary>
        /// Core selection routine used by the public SelectStep overloads and by AddStep and
        /// AddLanguageStep. It first ends editing on the current selection and stops its single-row
        /// preview. Then it copies pRow's step and content details into the selected* fields and
        /// activates the row. Listeners are notified through RowSelected with the selected ids, or
        /// with (-1, -1, false) when nothing valid was chosen. Ignored while a playlist preview
        /// runs.
        /// </summary>
        private GigaTouchGlobal.RetCodes SelectStep(PlaylistType pPlaylistType, UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;

            UltraGrid lGrid = null;

            PlaylistType lRowPlaylistType = PlaylistType.None;

            if (!initializing && !previewingPlaylist)
            {
                initializing = true;

                try
                {
                    // Old-selection cleanup only happens when pPlaylistType is the shown playlist.
                    if ((shownPlaylistType == pPlaylistType) && (SelectedRow != null))
                    {
                        if (SelectedRow != null)
                        {
                            // Editing is ended on every data cell still in edit mode before the
                            // row is deselected.
                            foreach (UltraGridCell lCell in SelectedRow.Cells)
                            {
                                if (lCell.IsDataCell && lCell.IsInEditMode && (lCell.EditorResolved != null))
                                {
                                    lCell.EditorResolved.ExitEditMode(true, true);
                                }
                            }
                            SelectedRow.Selected = false;
                            SelectedRow.Activated = false;
                        }

                        // The grid's ActiveRow can differ from SelectedRow, so it is also taken
                        // out of edit mode, deselected and deactivated.
                        lGrid = GetGrid(pPlaylistType);
                        if ((lGrid != null) && (lGrid.ActiveRow != null))
                        {
                            foreach (UltraGridCell lCell in lGrid.ActiveRow.Cells)
                            {
                                if (lCell.IsDataCell && lCell.IsInEditMode && (lCell.EditorResolved != null))
                                {
                                    lCell.EditorResolved.ExitEditMode(true, true);
                                }
                            }
                            lGrid.ActiveRow.Selected = false;
                            lGrid.ActiveRow.Activated = false;
                        }

                        // The guard is dropped only around StopContent, which would otherwise
                        // return at once because initializing is set, and is then restored for the
                        // rest of the selection.
                        initializing = false;
                        // SelectedRow still refers to the old selection here, because the
                        // selected* fields are only overwritten below.
                        StopContent(SelectedRow);
                        initializing = true;
                    }

                    if (pRow != null)
                    {
                        // Band 0 step rows take the step id and language id from their own cells.
                        // A language row takes the step id from its parent and the language from
                        // its own LanguageLanguageId cell.
                        if (pRow.Band.Index == 0)
                        {
                            selectedStepId = (int)pRow.Cells[columnName_StepId].Value;
                            selectedStepLanguageId = (int)pRow.Cells[columnName_LanguageId].Value;

                            selectedContentId = (int)pRow.Cells[columnName_ContentId].Value;
                            selectedContentType = (GigaTouchGlobal.MediaType)pRow.Cells[columnName_ContentType].Value;
                            selectedContentName = (string)pRow.Cells[columnName_ContentName].Value;
                            selectedContentLocation = (GigaTouchGlobal.MediaLocation)pRow.Cells[columnName_ContentLocation].Value;

                            selectedStepSound = (bool)pRow.Cells[columnName_Sound].Value;

                            // The playlist type is read from SelectedRow, and only after the
                            // selected* fields have been assigned from pRow.
                            lRowPlaylistType = (PlaylistType)SelectedRow.Cells[columnName_PlaylistType].Value;
                        }
                        else
                        {
                            selectedStepId = (int)pRow.ParentRow.Cells[columnName_StepId].Value;
                            selectedStepLanguageId = (int)pRow.Cells[columnName_LanguageLanguageId].Value;

                            selectedContentId = (int)pRow.Cells[columnName_LanguageContentId].Value;
                            selectedContentType = (GigaTouchGlobal.MediaType)pRow.Cells[columnName_LanguageContentType].Value;
                            selectedContentName = (string)pRow.Cells[columnName_LanguageContentName].Value;
                            selectedContentLocation = (GigaTouchGlobal.MediaLocation)pRow.Cells[columnName_LanguageContentLocation].Value;

                            selectedStepSound = (bool)pRow.ParentRow.Cells[columnName_Sound].Value;

                            lRowPlaylistType = (PlaylistType)SelectedRow.ParentRow.Cells[columnName_PlaylistType].Value;
                        }

                        if (SelectedRow != null)
                        {
                            SelectedRow.Selected = true;
                            SelectedRow.Activated = true;
                        }

                        // The row is made active, its content loaded into the preview and a
                        // positive RowSelected raised only when its playlist type matches the
                        // requested one; a mismatch is reported as an empty selection.
                        if (pPlaylistType == lRowPlaylistType)
                        {
                            GetGrid(pPlaylistType).ActiveRow = SelectedRow;

                            LoadContentToPreview(true);

                            RowSelected(this, new EditorRowSelectedEventArgs(selectedStepId, selectedStepLanguageId, true));
                        }
                        else
                        {
                            RowSelected(this, new EditorRowSelectedEventArgs(-1, -1, false));
                        }
                    }
                    else
                    {
                        RowSelected(this, new EditorRowSelectedEventArgs(-1, -1, false));
                    }
                }
                catch (Exception lException)
                {
                    lRetValue = GigaTouchGlobal.WriteException(lException);
                }

                initializing = false;
            }

            return lRetValue;
        }

        /// <summary>
        /// Appends a new empty step to the shown playlist, filled with default values, then selects
        /// it and opens content selection for it. Direct playlists reject the call with
        /// CannotAddPlaylistStep, and a playlist already holding StepNumberLimit steps returns
        /// PlaylistStepLimitReached.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddStep()
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;

            UltraGrid lGrid = null;

            UltraGridRow lRow = null;

            if (!initializing)
            {
                try
                {
                    GigaTouchGlobal.WriteLog("[Add step] (pType=" + shownPlaylistType.ToString() + ")");

                    initializing = true;

                    lGrid = ShownPlaylistGrid;
                    if (shownPlaylistType != PlaylistType.Direct)
                    {
                        if (ShownPlaylistStepCount < StepNumberLimit)
                        {
                            // AddNew adds the row to band 0, so lGrid.Rows.Count read below
                            // already includes the new row.
                            lRow = lGrid.DisplayLayout.Bands[0].AddNew();

                            // The active row is cleared so that the new row can be made active by
                            // SelectStep after all its cells are filled.
                            lGrid.ActiveRow = null;

                            lRow.Cells[columnName_StepEdited].Value = true;
                            lRow.Cells[columnName_ContentEdited].Value = false;

                            lRow.Cells[columnName_PlaylistType].Value = shownPlaylistType;

                            // Step ids are numbered from 1: with three existing steps, Rows.Count
                            // is 4 after AddNew and the new step gets id 4. The language id -1
                            // marks a step row rather than a language row.
                            lRow.Cells[columnName_StepId].Value = lGrid.Rows.Count;
                            lRow.Cells[columnName_LanguageId].Value = -1;

                            lRow.Cells[columnName_DurationType].Value = false;

                            // Playlists that use limited-duration videos start with duration value
                            // -1; others start with 0, with "s" as the unit.
                            if (PlaylistUsesLimitedDurationVideos(shownPlaylistType))
                            {
                                lRow.Cells[columnName_DurationValue].Value = -1;
                            }
                            else
                            {
                                lRow.Cells[columnName_DurationValue].Value = 0;
                            }

                            lRow.Cells[columnName_DurationUm].Value = "s";

                            lRow.Cells[columnName_Sound].Value = true;

                            // In Simple management mode the content id starts as -1. Otherwise it
                            // follows the row position: with PlaylistMinId at 100 and four rows
                            // after AddNew, the id is 100 + 4 - 1 = 103.
                            if (GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Simple)
                            {
                                lRow.Cells[columnName_ContentId].Value = -1;
                            }
                            else
                            {
                                lRow.Cells[columnName_ContentId].Value = PlaylistMinId + lGrid.Rows.Count - 1;
                            }
                            lRow.Cells[columnName_ContentType].Value = GigaTouchGlobal.MediaType.None;
                            lRow.Cells[columnName_ContentName].Value = "";
                            lRow.Cells[columnName_ContentDefinitionName].Value = "";
                            lRow.Cells[columnName_ContentLocation].Value = GigaTouchGlobal.MediaLocation.Unpacked;
                            lRow.Cells[columnName_ContentBytes].Value = 0;
                            lRow.Cells[columnName_ContentSize].Value = 0;
                            lRow.Cells[columnName_ContentSizeUm].Value = "B";
                            lRow.Cells[columnName_ContentPlay].Value = "";
                            lRow.Cells[columnName_ContentStop].Value = "";
                            // Empty is the preview status for a row with no content, distinct from
                            // the Available status used for rows with content that is not playing.
                            lRow.Cells[columnName_ContentPreviewStatus].Value = PlaylistContentPreviewStatus.Empty;
                            lRow.Cells[columnName_ContentCached].Value = false;

                            lRow.Cells[columnName_NumberLocked].Value = false;
                            lRow.Cells[columnName_SoundLocked].Value = false;
                            lRow.Cells[columnName_DurationLocked].Value = false;
                            lRow.Cells[columnName_ContentIdLocked].Value = false;
                            lRow.Cells[columnName_ContentTypeLocked].Value = false;
                            lRow.Cells[columnName_ContentLocked].Value = false;

                            lRow.Cells[columnName_LanguageStepsLocked].Value = false;
                            if (shownPlaylistType == PlaylistType.Direct)
                            {
                                lRow.Cells[columnName_ConnectionLocked].Value = false;
                            }

                            lRetValue = FormatRow(lRow);

                            if (lRetValue == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // The playlist is flagged as edited only if FormatRow succeeded.
                                SetPlaylistEdited(shownPlaylistType, true, true, false);
                            }
                        }
                        else
                        {
                            lRetValue = GigaTouchGlobal.RetCodes.PlaylistStepLimitReached;
                        }
                    }
                    else
                    {
                        lRetValue = GigaTouchGlobal.RetCodes.CannotAddPlaylistStep;
                    }
                }
                catch (Exception lException)
                {
                    lRetValue = GigaTouchGlobal.WriteException(lException);
                }

                // The guard is released before SelectStep and ChangeContent, which are themselves
                // guarded; otherwise the new row would never be selected.
                initializing = false;

                // Content change is opened only after the new row was selected successfully.
                if ((lRetValue == GigaTouchGlobal.RetCodes.Ok) && (lRow != null))
                {
                    lRetValue = SelectStep(shownPlaylistType, lRow);
                }
                if ((lRetValue == GigaTouchGlobal.RetCodes.Ok) && (lRow != null))
                {
                    ChangeContent(lRow);
                }
            }

            return lRetValue;
        }

        /// <summary>
        /// Adds a language variant under the active step, or under the parent step when a language
        /// row is active. The user picks a language from those not yet used by that step, and the
        /// new row is filled with defaults, selected, and opened for content change. Returns
        /// NoRowSelected without an active row and AllLanguagesUsed when no language is left; with
        /// no grid it returns Ok without changes.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddLanguageStep()
        {
            GigaTouchGlobal.RetCodes lRetValue = GigaTouchGlobal.RetCodes.Ok;

            UltraGrid lGrid = null;

            UltraGridRow lRow = null;
            UltraGridRow lParentRow = null;

            DataTable lLanguages = null;
            int lSelectedLanguageId = -1;

            if (!initializing)
            {
                try
                {
                    GigaTouchGlobal.WriteLog("[Add LanguageStep] (pType=" + shownPlaylistType.ToString() + ")");

                    initializing = true;

                    lGrid = ShownPlaylistGrid;
                    if (lGrid != null)
                    {
                        if (lGrid.ActiveRow != null)
                        {
                            if (lGrid.ActiveRow.Band.Index == 0)
                            {
                                lParentRow = lGrid.ActiveRow;
                            }
                            else
                            {
                                lParentRow = lGrid.ActiveRow.ParentRow;
                            }

                            // A copy of the language table is filtered, so removing rows here does
                            // not change the package's own table.
                            lLanguages = GigaTouchGlobal.CurrentPackage.LanguageTable.Copy();

                            if (lLanguages != null)
                            {
                                // Languages with Id 0 are removed first; the loop runs backwards
                                // so RemoveAt does not shift rows that are still to be checked.
                                for (int k = lLanguages.Rows.Count - 1; k >= 0; k--)
                                {
                                    if ((int)lLanguages.Rows[k]["Id"] == 0)
                                    {
                                        lLanguages.Rows.RemoveAt(k);
                                    }
                                }

                                // Every language already used by one of the step's child rows is
                                // removed, leaving only languages that can still be added.
                                for (int i = 0; i < lParentRow.ChildBands.Count; i++)
                                {
                                    for (int j = 0; j < lParentRow.ChildBands[i].Rows.Count; j++)
                                    {
                                        for (int k = lLanguages.Rows.Count - 1; k >= 0; k--)
                                        {
                                            if (((int)lLanguages.Rows[k]["Id"] == 0) || ((int)lLanguages.Rows[k]["Id"] == (int)lParentRow.ChildBands[i].Rows[j].Cells[columnName_LanguageLanguageId].Value))
                                            {
                                                lLanguages.Rows.RemoveAt(k);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                lRetValue = GigaTouchGlobal.RetCodes.AllLanguagesUsed;
                            }

                            // An empty list means every language already has a row under this
                            // step.
                            if ((lLanguages != null) && (lLanguages.Rows.Count == 0))
                            {
                                lRetValue = GigaTouchGlobal.RetCodes.AllLanguagesUsed;
                            }

                            if (lRetValue == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // The popup's return code decides whether a row is added, so a
                                // non-Ok result from the language selection leaves the grid
                                // unchanged.
                                lRetValue = GigaTouch.GTGlobal.PopupManager.ShowPlaylistStepLanguageSelection(ParentForm, lLanguages, out lSelectedLanguageId);
                            }

                            if (lRetValue == GigaTouchGlobal.RetCodes.Ok)
                            {
                                lRow = lGrid.DisplayLayout.Bands[1].AddNew();

                                lRow.Cells[columnName_LanguageContentEdited].Value = false;

                                lRow.Cells[columnName_LanguagePlaylistType].Value = shownPlaylistType;

                                // The language row takes its step id from the parent step, which
                                // links it to that step.
                                lRow.Cells[columnName_LanguageStepId].Value = (int)lParentRow.Cells[columnName_StepId].Value;
                                lRow.Cells[columnName_LanguageLanguageId].Value = lSelectedLanguageId;

                                // Language content ids are offset from the step's content id: for
                                // a step content id of 103, language 2 and an offset of 1000, the
                                // id is 103 + 2 * 1000 = 2103.
                                lRow.Cells[columnName_LanguageContentId].Value = (int)lParentRow.Cells[columnName_ContentId].Value + lSelectedLanguageId * PlaylistLanguageStepContentOffset;
                                lRow.Cells[columnName_LanguageContentType].Value = GigaTouchGlobal.MediaType.None;
                                lRow.Cells[columnName_LanguageContentName].Value = "";
                                lRow.Cells[columnName_LanguageContentLocation].Value = GigaTouchGlobal.MediaLocation.Unpacked;
                                lRow.Cells[columnName_LanguageContentBytes].Value = 0;
                                lRow.Cells[columnName_LanguageContentSize].Value = 0;
                                lRow.Cells[columnName_LanguageContentSizeUm].Value = "B";
                                lRow.Cells[columnName_LanguageContentPlay].Value = "";
                                lRow.Cells[columnName_LanguageContentStop].Value = "";
                                lRow.Cells[columnName_LanguageContentPreviewStatus].Value = PlaylistContentPreviewStatus.Empty;
                                lRow.Cells[columnName_LanguageContentCached].Value = false;
                                lRow.Cells[columnName_LanguageContentIdLocked].Value = false;
                                lRow.Cells[columnName_LanguageContentLocked].Value = false;
                                if (shownPlaylistType == PlaylistType.Direct)
                                {
                                    lRetValue = FormatLanguageRow(lRow, (bool)lParentRow.Cells[columnName_DispensingRotation].Value);
                                }
                                else
                                {
                                    lRetValue = FormatLanguageRow(lRow, false);
                                }
                                if (lRetValue == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // After formatting succeeds, the new row is moved to its
                                    // sorted position among the step's language rows.
                                    lRow.RefreshSortPosition();
                                }

                                if (lRetValue == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    SetPlaylistEdited(shownPlaylistType, true, true, false);
                                }
                            }
                        }
                        else
                        {
                            lRetValue = GigaTouchGlobal.RetCodes.NoRowSelected;
                        }
                    }
                }
                catch (Exception lException)
                {
                    lRetValue = GigaTouchGlobal.WriteException(lException);
                }

                // As in AddStep, the guard is released first so that the guarded SelectStep and
                // ChangeContent calls below can run.
                initializing = false;

                if ((lRetValue == GigaTouchGlobal.RetCodes.Ok) && (lRow != null))
                {
                    lRetValue = SelectStep(shownPlaylistType, lRow);
                }
                if ((lRetValue == GigaTouchGlobal.RetCodes.Ok) && (lRow != null))
                {
                    ChangeContent(lRow);
                }
            }

            return lRetValue;
        }

        /// <summary>
        /// Opens content change for the currently selected row.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeContent()
        {
            return ChangeContent(SelectedRow);
        }
        /// <summary>
        /// Opens content change for the row found by step id and language id; GetRow decides what
        /// happens if no row matches.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeContent(int pStepId, int pLanguageId)
        {
            return ChangeContent(GetRow(pStepId, pLanguageId));
        }
        #endregion Playlist Edit
    }
}
