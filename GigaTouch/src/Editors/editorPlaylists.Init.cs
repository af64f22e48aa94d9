/*
 * Builds and refreshes the playlist editor. Init clears the editor, applies localized text,
 * styling and memory-usage maps, binds one grid per playlist the current package's MMI provides,
 * resets the selection and preview state, and hooks the global preview events. ShowPlaylist then
 * switches which playlist grid is visible and reselects a step in it. A shared initializing flag
 * guards the two entry points: while it is true, ShowPlaylist does nothing and returns Ok, so a
 * call made during Init or during another ShowPlaylist has no effect. Every method catches its own
 * exceptions and returns the code from WriteException instead of throwing.
 */
using GigaTouch.Localization;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GigaTouch.Editors
{
    public partial class editorPlaylists : editorGeneric
    {
        /// <summary>
        /// Loads the editor for the current package and returns the last status code produced. Each
        /// later step overwrites functionReturnValue, so the result reflects the final step run,
        /// not the first failure. Texts, colors and memory maps form a chain where each step runs
        /// only if the one before returned Ok. The edited flags, grid binding and selection reset
        /// run regardless of that chain.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(int pShownLangagueId)
        {
            GigaTouchGlobal.RetCodes functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
            DataSet playlistDataSet;
            playlistDataSet = null;
            try
            {
                // Set first so that ShowPlaylist calls made while loading, which check this flag,
                // return at once. It is cleared again at the end of this method.
                initializing = true;
                shownLanguageId = pShownLangagueId;
                // Shows a wait indicator with a localized title and message. It is closed by
                // EndWaiting further down, but only on the normal path through the try block.
                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("Playlist"), LocalizationManager.GetString("LoadingPlaylist") + "..", false);
                // Runs before InitTextes, because Clear blanks lblBoxSizeTitle and InitTextes
                // writes it again. Swapping the two would leave that label empty.
                Clear();
                functionReturnValue = InitTextes();
                if (functionReturnValue == GigaTouchGlobal.RetCodes.Ok)
                {
                    functionReturnValue = InitColors();
                }

                if (functionReturnValue == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Made visible before InitMemoryMaps runs. That method tests
                    // memoryMapSD.Visible at its end to decide the layout, and it hides the
                    // control again if the SD card has no files to show.
                    memoryMapSD.Visible = true;
                    functionReturnValue = InitMemoryMaps();
                }

                // Copies each playlist's edited state from the MMI into the editor, for all four
                // playlist types, whether or not the package has that playlist.
                SetPlaylistEdited(PlaylistType.Standby, GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistEdited(PlaylistType.Standby), true, true);
                SetPlaylistEdited(PlaylistType.Disabled, GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistEdited(PlaylistType.Disabled), true, true);
                SetPlaylistEdited(PlaylistType.Rotation, GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistEdited(PlaylistType.Rotation), true, true);
                SetPlaylistEdited(PlaylistType.Direct, GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistEdited(PlaylistType.Direct), true, true);

                // Each grid is bound only when the MMI reports the matching playlist.
                // PlaylistToToDataSet converts the playlist into a DataSet, and the grid receives
                // it only when the conversion returns Ok with a non-null set. Otherwise the grid
                // keeps the null DataSource that Clear gave it.
                if (GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Standby)
                {
                    functionReturnValue = PlaylistToToDataSet(GigaTouchGlobal.CurrentPackage.MMI.GetPlaylist(PlaylistType.Standby), out playlistDataSet);
                    if (functionReturnValue == GigaTouchGlobal.RetCodes.Ok && playlistDataSet != null)
                    {
                        grdStandby.DataSource = playlistDataSet;
                        grdStandby.DataBind();
                    }
                }

                if (GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Disabled)
                {
                    functionReturnValue = PlaylistToToDataSet(GigaTouchGlobal.CurrentPackage.MMI.GetPlaylist(PlaylistType.Disabled), out playlistDataSet);
                    if (functionReturnValue == GigaTouchGlobal.RetCodes.Ok && playlistDataSet != null)
                    {
                        grdDisabled.DataSource = playlistDataSet;
                        grdStandby.DataBind();
                    }
                }

                // The dispensing playlist is converted here, and its DataSet becomes the source of
                // grdRotation.
                if (GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Dispensing)
                {
                    functionReturnValue = PlaylistToToDataSet(GigaTouchGlobal.CurrentPackage.MMI.GetPlaylist(PlaylistType.Dispensing), out playlistDataSet);
                    if (functionReturnValue == GigaTouchGlobal.RetCodes.Ok && playlistDataSet != null)
                    {
                        grdRotation.DataSource = playlistDataSet;
                    }
                }

                // The direct grid needs both the key selections and the dispensing playlist.
                // KeySelectionListToToDataSet combines the two, so this block is skipped when
                // either one is missing.
                if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections != null && GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Dispensing)
                {
                    functionReturnValue = KeySelectionListToToDataSet(GigaTouchGlobal.CurrentPackage.MMI.KeySelections, GigaTouchGlobal.CurrentPackage.MMI.GetPlaylist(PlaylistType.Dispensing), out playlistDataSet);
                    if (functionReturnValue == GigaTouchGlobal.RetCodes.Ok && playlistDataSet != null)
                    {
                        grdDirect.DataSource = playlistDataSet;
                    }
                }

                // Runs only if the last binding step returned Ok. It unchecks all four type
                // checkboxes so no playlist counts as chosen until ShowPlaylist runs, and shows
                // each picker group only when the MMI has the matching playlist.
                if (functionReturnValue == GigaTouchGlobal.RetCodes.Ok)
                {
                    chkDirect.Checked = false;
                    chkRotation.Checked = false;
                    chkDisabled.Checked = false;
                    chkStandby.Checked = false;
                    grpDispensingPicker.Visible = GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Dispensing;
                    grpDisabledPicker.Visible = GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Disabled;
                    grpStandbyPicker.Visible = GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Standby;
                    functionReturnValue = FormatGrids();
                }

                // Resets the selected and previewing step to sentinel values: ids of -1,
                // MediaType.None, an empty name, the Repository location and no sound.
                // ShowPlaylist repeats the same reset whenever the shown playlist changes.
                selectedStepId = -1;
                selectedStepLanguageId = -1;
                selectedContentId = -1;
                selectedContentType = GigaTouchGlobal.MediaType.None;
                selectedContentName = "";
                selectedContentLocation = GigaTouchGlobal.MediaLocation.Repository;
                selectedStepSound = false;
                previewingStepId = -1;
                previewingStepLanguageId = -1;
                previewingContentId = -1;
                previewingContentType = GigaTouchGlobal.MediaType.None;
                previewingContentName = "";
                previewingContentLocation = GigaTouchGlobal.MediaLocation.Repository;
                previewingStepSound = false;
                initializing = false;
                GigaTouchGlobal.EndWaiting();
                // Each handler is removed before it is added. Removing a handler that is not
                // attached does nothing, so repeated calls to Init leave exactly one subscription
                // per event, and a preview event does not fire the same handler twice.
                GigaTouchGlobal.PlaylistStepPreviewed -= PlaylistPreview_PlaylistStepPreviewed;
                GigaTouchGlobal.RequestPlayStep -= PlaylistPreview_RequestPlayStep;
                GigaTouchGlobal.RequestPauseStep -= PlaylistPreview_RequestPauseStep;
                GigaTouchGlobal.RequestStopStep -= PlaylistPreview_RequestStopStep;
                GigaTouchGlobal.PlaylistPreviewEnded -= PlaylistPreview_PlaylistPreviewEnded;
                GigaTouchGlobal.PlaylistStepPreviewed += PlaylistPreview_PlaylistStepPreviewed;
                GigaTouchGlobal.RequestPlayStep += PlaylistPreview_RequestPlayStep;
                GigaTouchGlobal.RequestPauseStep += PlaylistPreview_RequestPauseStep;
                GigaTouchGlobal.RequestStopStep += PlaylistPreview_RequestStopStep;
                GigaTouchGlobal.PlaylistPreviewEnded += PlaylistPreview_PlaylistPreviewEnded;
                this.Visible = true;
            }
            catch (Exception ex)
            {
                // On an exception the remaining steps are skipped, including EndWaiting, the event
                // hookup and making the editor visible.
                functionReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            // Cleared again here because an exception may skip the assignment inside the try
            // block. Without this the flag could stay true, and every later ShowPlaylist call
            // would silently do nothing.
            initializing = false;
            return functionReturnValue;
        }

        /// <summary>
        /// Re-shows the playlist type that is already current, after formatting the grids again.
        /// The status code from FormatGrids is discarded, and only the result of
        /// ShowPlaylist(shownPlaylistType) is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowPlaylist()
        {
            FormatGrids();
            return ShowPlaylist(shownPlaylistType);
        }

        /// <summary>
        /// Makes pToSelect the shown playlist, refreshes the box-size labels and icons, and selects
        /// a step in the matching grid. If initializing is already true, nothing runs and Ok is
        /// returned, and the log line at the end is not written either.
        /// </summary>
        public GigaTouchGlobal.RetCodes ShowPlaylist(PlaylistType pToSelect)
        {
            GigaTouchGlobal.RetCodes functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
            int idToSelect;
            int idLanuageToSelect;
            // Starting defaults only. Every case of the switch below assigns both values before it
            // calls SelectStep.
            idToSelect = 1;
            idLanuageToSelect = 1;
            if (initializing == false)
            {
                initializing = true;
                try
                {
                    shownPlaylistType = pToSelect;
                    // A missing picture box shows the localized "not available" text and an
                    // alternate icon. Otherwise the label reads the box size, for example SizeX
                    // 320 and SizeY 240 give "320 x 240 " followed by the localized pixel unit.
                    if (PlaylistPictureBox != null)
                    {
                        lblPictureBoxSizeValue.Text = PlaylistPictureBox.SizeX.ToString() + " x " + PlaylistPictureBox.SizeY.ToString() + " " + LocalizationManager.GetString("Pixel");
                        picPictureBox.Image = Properties.Resources.objPictureBox;
                    }
                    else
                    {
                        lblPictureBoxSizeValue.Text = LocalizationManager.GetString("NotAvailable");
                        picPictureBox.Image = Properties.Resources.objPictureBoxNot;
                    }

                    if (PlaylistAnimationBox != null)
                    {
                        lblAnimationBoxSizeValue.Text = PlaylistAnimationBox.SizeX.ToString() + " x " + PlaylistAnimationBox.SizeY.ToString() + " " + LocalizationManager.GetString("Pixel");
                        picAnimationBox.Image = Properties.Resources.objAnimationBox;
                    }
                    else
                    {
                        lblAnimationBoxSizeValue.Text = LocalizationManager.GetString("NotAvailable");
                        picAnimationBox.Image = Properties.Resources.objAnimationBoxNot;
                    }

                    // The status from ReloadSelectionNames becomes the return value, unless an
                    // exception in the rest of the try block replaces it.
                    functionReturnValue = ReloadSelectionNames();
                    // At most one checkbox ends up checked and at most one grid visible, the pair
                    // that matches shownPlaylistType. Each grid's visibility is taken from its
                    // checkbox, so the two always agree.
                    chkStandby.Checked = shownPlaylistType == PlaylistType.Standby;
                    chkDisabled.Checked = shownPlaylistType == PlaylistType.Disabled;
                    chkRotation.Checked = shownPlaylistType == PlaylistType.Rotation;
                    chkDirect.Checked = shownPlaylistType == PlaylistType.Direct;
                    grdDirect.Visible = chkDirect.Checked;
                    grdRotation.Visible = chkRotation.Checked;
                    grdDisabled.Visible = chkDisabled.Checked;
                    grdStandby.Visible = chkStandby.Checked;
                    selectedStepId = -1;
                    selectedStepLanguageId = -1;
                    selectedContentId = -1;
                    selectedContentType = GigaTouchGlobal.MediaType.None;
                    selectedContentName = "";
                    selectedContentLocation = GigaTouchGlobal.MediaLocation.Repository;
                    selectedStepSound = false;
                    previewingStepId = -1;
                    previewingStepLanguageId = -1;
                    previewingContentId = -1;
                    previewingContentType = GigaTouchGlobal.MediaType.None;
                    previewingContentName = "";
                    previewingContentLocation = GigaTouchGlobal.MediaLocation.Repository;
                    previewingStepSound = false;
                    // The selection and preview reset above matches the one in Init. The step
                    // chosen next is then the only selection.
                    Visible = true;
                }
                catch (Exception ex)
                {
                    // Pumps pending window messages and clears the flag before the exception is
                    // logged, so the editor is not left guarded.
                    Application.DoEvents();
                    initializing = false;
                    functionReturnValue = GigaTouchGlobal.WriteException(ex);
                }

                // The flag is cleared before the step selection below, so SelectStep runs outside
                // the guard.
                initializing = false;
                // With no steps in the shown playlist, no step is selected. RowSelected is raised
                // with -1, -1 and false so listeners can clear anything that depends on a selected
                // row.
                if (ShownPlaylistStepCount > 0)
                {
                    switch (shownPlaylistType)
                    {
                        case PlaylistType.Direct:
                            {
                                // The step to reselect comes from the grid's active row. On a band
                                // 0 row, a step row, both ids are read from that row. On a deeper
                                // band, a language row, the step id comes from the parent row and
                                // the language id from the child's LanguageLanguageId column. With
                                // no active row the fallback is step 1 with language -1.
                                if (grdDirect.ActiveRow != null)
                                {
                                    if (grdDirect.ActiveRow.Band.Index == 0)
                                    {
                                        idToSelect = (int)grdDirect.ActiveRow.Cells[columnName_StepId].Value;
                                        idLanuageToSelect = (int)grdDirect.ActiveRow.Cells[columnName_LanguageId].Value;
                                    }
                                    else
                                    {
                                        idToSelect = (int)grdDirect.ActiveRow.ParentRow.Cells[columnName_StepId].Value;
                                        idLanuageToSelect = (int)grdDirect.ActiveRow.Cells[columnName_LanguageLanguageId].Value;
                                    }
                                }
                                else
                                {
                                    idToSelect = 1;
                                    idLanuageToSelect = -1;
                                }

                                SelectStep(idToSelect, idLanuageToSelect);
                                break;
                            }

                        // Same active-row logic as the Direct case, applied to grdRotation.
                        case PlaylistType.Rotation:
                            {
                                if (grdRotation.ActiveRow != null)
                                {
                                    if (grdRotation.ActiveRow.Band.Index == 0)
                                    {
                                        idToSelect = (int)grdRotation.ActiveRow.Cells[columnName_StepId].Value;
                                        idLanuageToSelect = (int)grdRotation.ActiveRow.Cells[columnName_LanguageId].Value;
                                    }
                                    else
                                    {
                                        idToSelect = (int)grdRotation.ActiveRow.ParentRow.Cells[columnName_StepId].Value;
                                        idLanuageToSelect = (int)grdRotation.ActiveRow.Cells[columnName_LanguageLanguageId].Value;
                                    }
                                }
                                else
                                {
                                    idToSelect = 1;
                                    idLanuageToSelect = -1;
                                }

                                SelectStep(idToSelect, idLanuageToSelect);
                                break;
                            }

                        // Same active-row logic, applied to grdStandby.
                        case PlaylistType.Standby:
                            {
                                if (grdStandby.ActiveRow != null)
                                {
                                    if (grdStandby.ActiveRow.Band.Index == 0)
                                    {
                                        idToSelect = (int)grdStandby.ActiveRow.Cells[columnName_StepId].Value;
                                        idLanuageToSelect = (int)grdStandby.ActiveRow.Cells[columnName_LanguageId].Value;
                                    }
                                    else
                                    {
                                        idToSelect = (int)grdStandby.ActiveRow.ParentRow.Cells[columnName_StepId].Value;
                                        idLanuageToSelect = (int)grdStandby.ActiveRow.Cells[columnName_LanguageLanguageId].Value;
                                    }
                                }
                                else
                                {
                                    idToSelect = 1;
                                    idLanuageToSelect = -1;
                                }

                                SelectStep(idToSelect, idLanuageToSelect);
                                break;
                            }

                        // Same active-row logic, applied to grdDisabled.
                        case PlaylistType.Disabled:
                            {
                                if (grdDisabled.ActiveRow != null)
                                {
                                    if (grdDisabled.ActiveRow.Band.Index == 0)
                                    {
                                        idToSelect = (int)grdDisabled.ActiveRow.Cells[columnName_StepId].Value;
                                        idLanuageToSelect = (int)grdDisabled.ActiveRow.Cells[columnName_LanguageId].Value;
                                    }
                                    else
                                    {
                                        idToSelect = (int)grdDisabled.ActiveRow.ParentRow.Cells[columnName_StepId].Value;
                                        idLanuageToSelect = (int)grdDisabled.ActiveRow.Cells[columnName_LanguageLanguageId].Value;
                                    }
                                }
                                else
                                {
                                    idToSelect = 1;
                                    idLanuageToSelect = -1;
                                }

                                SelectStep(idToSelect, idLanuageToSelect);
                                break;
                            }
                    }
                }
                else
                {
                    if (RowSelected != null)
                        RowSelected(this, new GigaTouch.GigaTouchEventArgs.EditorRowSelectedEventArgs(-1, -1, false));
                }

                // Logged whenever the guard let the method run, even if an exception was caught
                // above.
                GigaTouchGlobal.WriteLog("[Selected playlist: " + pToSelect.ToString() + "]");
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Fills the section titles, the playlist-type checkbox captions and localized tooltips for
        /// the four box and content icons. The checkbox captions come from PlaylistTypeToString, so
        /// they match the names used elsewhere for each playlist type. The first exception stops
        /// the remaining assignments, and its code is returned.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitTextes()
        {
            GigaTouchGlobal.RetCodes functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                lblBoxSizeTitle.Text = LocalizationManager.GetString("BoxSize") + ": ";
                lblContentSizeTitle.Text = LocalizationManager.GetString("ContentSize") + ": ";
                lblDispensingTitle.Text = LocalizationManager.GetString("Dispensing");
                lblStandbyPlaylistTitle.Text = LocalizationManager.GetString("Playlist");
                lblDisabledPlaylistTitle.Text = LocalizationManager.GetString("Playlist");
                chkStandby.Text = GigaTouchGlobal.PlaylistTypeToString(PlaylistType.Standby);
                chkDisabled.Text = GigaTouchGlobal.PlaylistTypeToString(PlaylistType.Disabled);
                chkRotation.Text = GigaTouchGlobal.PlaylistTypeToString(PlaylistType.Rotation);
                chkDirect.Text = GigaTouchGlobal.PlaylistTypeToString(PlaylistType.Direct);
                grpMemory.Text = LocalizationManager.GetString("PlaylistMemoryUsage");
                ultraToolTipManager1.SetUltraToolTip(picAnimationBox, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("AnimationBox"), Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                ultraToolTipManager1.SetUltraToolTip(picAnimation, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("Animation"), Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                ultraToolTipManager1.SetUltraToolTip(picPictureBox, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("PictureBox"), Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
                ultraToolTipManager1.SetUltraToolTip(picPicture, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("Picture"), Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.True));
            }
            catch (Exception ex)
            {
                functionReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Applies the shared application styling to the panels, group box, splitters, labels and
        /// checkboxes. The controls are passed by ref to the GigaTouchGlobal helpers, and the four
        /// checkboxes are given middle-left alignment. An exception stops the remaining calls, and
        /// its code is returned.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitColors()
        {
            GigaTouchGlobal.RetCodes functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                GigaTouchGlobal.StandardizePanel(ref grpList);
                GigaTouchGlobal.StandardizePanel(ref grpListPicker);
                GigaTouchGlobal.StandardizePanel(ref grpScreenInfo);
                GigaTouchGlobal.StandardizePanel(ref grpRightArea);
                GigaTouchGlobal.StandardizeGroupBox(ref grpMemory);
                GigaTouchGlobal.StandardizeSplitter(ref splitMemory);
                GigaTouchGlobal.StandardizeSplitter(ref splitGrid);
                GigaTouchGlobal.StandardizeLabel(ref lblBoxSizeTitle);
                GigaTouchGlobal.StandardizeLabel(ref lblContentSizeTitle);
                GigaTouchGlobal.StandardizeTitleLabel(ref lblDispensingTitle);
                GigaTouchGlobal.StandardizeTitleLabel(ref lblStandbyPlaylistTitle);
                GigaTouchGlobal.StandardizeTitleLabel(ref lblDisabledPlaylistTitle);
                GigaTouchGlobal.StandardizeCheckBox(ref chkDirect, ContentAlignment.MiddleLeft, true);
                GigaTouchGlobal.StandardizeCheckBox(ref chkRotation, ContentAlignment.MiddleLeft, true);
                GigaTouchGlobal.StandardizeCheckBox(ref chkDisabled, ContentAlignment.MiddleLeft, true);
                GigaTouchGlobal.StandardizeCheckBox(ref chkStandby, ContentAlignment.MiddleLeft, true);
            }
            catch (Exception ex)
            {
                functionReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Builds up to two memory-usage maps, one for the SD card and one for flash memory, and
        /// hides each one that has nothing to show. For each group, it sums BytesOnDisk of the
        /// files whose Linux path starts with the area's base path, leaving out files named
        /// Global.xml. For example, files of 300 and 200 bytes under the base path plus one file
        /// elsewhere give a 500-byte item. A group whose total is 0 gets no item.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitMemoryMaps()
        {
            GigaTouchGlobal.RetCodes functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
            long lngTotalFilesSize = 0L;
            MemoryArea objMemoryArea = null;
            MemoryItem objMemoryItem = null;
            try
            {
                grpMemory.Visible = true;
                // An SD card size of 0 or less skips the scan, so objMemoryItem stays null and the
                // SD map is hidden below.
                if (GigaTouchGlobal.CurrentPackage.SDCardSize > 0L)
                {
                    objMemoryArea = new MemoryArea(LocalizationManager.GetString("SDCard"), GigaTouchGlobal.CurrentPackage.SDCardPath, GigaTouchGlobal.CurrentPackage.SDCardSize);
                    // The SD map counts only VisibleGroups, while the flash map below counts all
                    // Groups.
                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage != null && GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups != null)
                    {
                        for (int i = 0, loopTo = GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups.Count - 1; i <= loopTo; i++)
                        {
                            if (GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Files != null)
                            {
                                // Reset for each group, so every item holds only its own group's
                                // bytes.
                                lngTotalFilesSize = 0L;
                                for (int j = 0, loopTo1 = GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Files.Count - 1; j <= loopTo1; j++)
                                {
                                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Files[j].Name_Original != "Global.xml" && GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Files[j].Path_Linux_Original.StartsWith(objMemoryArea.BasePath) == true)
                                    {
                                        lngTotalFilesSize += GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Files[j].BytesOnDisk;
                                    }
                                }

                                if (lngTotalFilesSize > 0L)
                                {
                                    // The area's TotalValue is passed with each item, along with
                                    // the group's name and color.
                                    objMemoryItem = new MemoryItem(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Name, lngTotalFilesSize, objMemoryArea.TotalValue, GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Color);
                                    objMemoryArea.AddOrEditItem(objMemoryItem);
                                }
                            }
                        }
                    }
                }

                // objMemoryItem is assigned only when an item is actually added, so a non-null
                // value means the area holds at least one group with bytes. Only then is the map
                // initialized and shown.
                if (objMemoryItem != null)
                {
                    functionReturnValue = memoryMapSD.Init(objMemoryArea);
                    memoryMapSD.Visible = true;
                    splitMemory.Visible = true;
                }
                else
                {
                    objMemoryArea = null;
                    memoryMapSD.Visible = false;
                }

                // Reset so that an item left over from the SD scan cannot make the flash map look
                // non-empty.
                objMemoryItem = null;
                if (GigaTouchGlobal.CurrentPackage.FlashSize > 0L)
                {
                    objMemoryArea = new MemoryArea(LocalizationManager.GetString("FlashMemory"), GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.FlashSize);
                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage != null && GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups != null)
                    {
                        for (int i = 0, loopTo2 = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups.Count - 1; i <= loopTo2; i++)
                        {
                            if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Files != null)
                            {
                                lngTotalFilesSize = 0L;
                                for (int j = 0, loopTo3 = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Files.Count - 1; j <= loopTo3; j++)
                                {
                                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Files[j].Name_Original != "Global.xml" && GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Files[j].Path_Linux_Original.StartsWith(objMemoryArea.BasePath) == true)
                                    {
                                        lngTotalFilesSize += GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Files[j].BytesOnDisk;
                                    }
                                }

                                if (lngTotalFilesSize > 0L)
                                {
                                    objMemoryItem = new MemoryItem(GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Name, lngTotalFilesSize, objMemoryArea.TotalValue, GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Color);
                                    objMemoryArea.AddOrEditItem(objMemoryItem);
                                }
                            }
                        }
                    }
                }

                if (objMemoryItem != null)
                {
                    functionReturnValue = memoryMapFlash.Init(objMemoryArea);
                    memoryMapFlash.Visible = true;
                    splitMemory.Visible = true;
                }
                else
                {
                    objMemoryArea = null;
                    memoryMapFlash.Visible = false;
                }

                // If neither map has data, the whole memory group and its splitter are hidden. If
                // both are shown, the flash map is docked left at half the group's width using
                // integer division. For example, a width of 601 gives 300.
                if (memoryMapSD.Visible == false & memoryMapFlash.Visible == false)
                {
                    grpMemory.Visible = false;
                    splitMemory.Visible = false;
                }
                else if (memoryMapSD.Visible == true & memoryMapFlash.Visible == true)
                {
                    memoryMapFlash.Dock = DockStyle.Left;
                    memoryMapFlash.Width = grpMemory.Width / 2;
                }
            }
            catch (Exception ex)
            {
                functionReturnValue = GigaTouchGlobal.WriteException(ex);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Blanks the box-size labels, closes any open preview and detaches all four grids from
        /// their data, so rows from a previously loaded package do not stay on screen. Init calls
        /// it before it rebinds the grids.
        /// </summary>
        public void Clear()
        {
            lblBoxSizeTitle.Text = "";
            lblPictureBoxSizeValue.Text = "";
            lblAnimationBoxSizeValue.Text = "";
            ClosePreview();
            grdStandby.DataSource = null;
            grdDisabled.DataSource = null;
            grdRotation.DataSource = null;
            grdDirect.DataSource = null;
        }
    }
}
