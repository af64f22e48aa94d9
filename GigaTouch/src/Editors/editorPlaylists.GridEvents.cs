/*
 * Handles the playlist editor's events: the four grids (Direct, Rotation, Standby, Disabled) share
 * helpers that find rows, handle cell-button clicks and cell edits, and style language rows by
 * their preview status. Four checkboxes behave as one choice and call ShowPlaylist for the
 * selected type. Playlist preview events may arrive off the UI thread, so each handler first
 * re-invokes itself on the form's thread. It then maps the event's step and language to a grid row
 * and calls PreviewStep, PlayContent or StopContent. The checking and initializing flags are
 * shared state that silence these handlers while the code itself is changing controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Windows.Forms;

using VallaNex;
using GigaTouch.GigaTouchEventArgs;
using static GigaTouch.GigaTouchGlobal;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinDock;
using Infragistics.Shared;
using Renci.SshNet;
using Renci.SshNet.Common;
using System.ComponentModel.Design;

namespace GigaTouch.Editors
{
    public partial class editorPlaylists : editorGeneric
    {
        /// <summary>
        /// Styles one language row. A connection row of the Direct playlist is hidden. Any other
        /// row gets a bold step id, content cells that are locked or selectable, and colours, play
        /// image and play/stop activation chosen from its preview status. A null row is skipped and
        /// Ok is returned. The status, type and locked cells are unboxed directly, so a null value
        /// there throws and ends in the catch.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatLanguageRow(UltraGridRow pRow, bool pConnection)
        {
            GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;
            PlaylistContentPreviewStatus LocalPreviewStatus = PlaylistContentPreviewStatus.Empty;
            // Set true only for an Animation row whose preview status is not Empty; in the
            // Available and single-step states it decides whether Play and Stop can be pressed.
            bool LocalMustClearText = false;
            Activation LocalActivation = Activation.AllowEdit;

            try
            {
                if ((pRow != null))
                {
                    if ((shownPlaylistType == PlaylistType.Direct) && (pConnection))
                    {
                        // Hiding is the only change for such rows; their colours and cell
                        // activations keep whatever they had.
                        pRow.Hidden = true;
                    }
                    else
                    {
                        pRow.Hidden = false;
                        pRow.Cells[columnName_LanguageStepId].Appearance.FontData.Bold = DefaultableBoolean.True;
                        LocalPreviewStatus = (PlaylistContentPreviewStatus)(pRow.Cells[columnName_LanguageContentPreviewStatus].Value);
                        // Example: type Animation with status Playing_Single gives true, so below
                        // Play and Stop become AllowEdit; the same status on a row of another
                        // media type gives false and both stay Disabled.
                        LocalMustClearText = ((((MediaType)pRow.Cells[columnName_LanguageContentType].Value) == MediaType.Animation) && (((PlaylistContentPreviewStatus)(pRow.Cells[columnName_LanguageContentPreviewStatus].Value)) != PlaylistContentPreviewStatus.Empty));

                        // Content type, id and name each become ActivateOnly (selectable but not
                        // editable) when the locked cell is false and Disabled when it is true;
                        // the three blocks apply the same test.
                        LocalActivation = Activation.ActivateOnly;
                        if ((bool)(pRow.Cells[columnName_LanguageContentLocked].Value))
                        {
                            LocalActivation = Activation.Disabled;
                        }
                        pRow.Cells[columnName_LanguageContentType].Activation = LocalActivation;

                        LocalActivation = Activation.ActivateOnly;
                        if ((bool)(pRow.Cells[columnName_LanguageContentLocked].Value))
                        {
                            LocalActivation = Activation.Disabled;
                        }
                        pRow.Cells[columnName_LanguageContentId].Activation = LocalActivation;

                        LocalActivation = Activation.ActivateOnly;
                        if ((bool)(pRow.Cells[columnName_LanguageContentLocked].Value))
                        {
                            LocalActivation = Activation.Disabled;
                        }
                        pRow.Cells[columnName_LanguageContentName].Activation = LocalActivation;

                        // A status value not listed in these cases leaves the row's colours, image
                        // and button activation as they were.
                        switch (LocalPreviewStatus)
                        {
                            case PlaylistContentPreviewStatus.Empty:
                                pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_None_Disabled;
                                pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                                pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_None_Disabled;
                                pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack2_None_Disabled;
                                pRow.Appearance.BackColor2 = GigaTouchGlobal.colorFore_None_Disabled;
                                pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorFore_None_Disabled;

                                pRow.Cells[columnName_LanguageContentPlay].ButtonAppearance.Image = Properties.Resources.cmdPlay_Small;
                                pRow.Cells[columnName_LanguageContentPlay].Activation = Activation.Disabled;
                                pRow.Cells[columnName_LanguageContentStop].Activation = Activation.Disabled;
                                break;
                            // Nothing is playing yet: Play is enabled only for animation rows, and
                            // Stop stays disabled.
                            case PlaylistContentPreviewStatus.Available:
                                pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                                pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                                pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                                pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                                pRow.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                                pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;

                                pRow.Cells[columnName_LanguageContentPlay].ButtonAppearance.Image = Properties.Resources.cmdPlay_Small;
                                pRow.Cells[columnName_LanguageContentPlay].Activation = (LocalMustClearText == true) ? Activation.AllowEdit : Activation.Disabled;
                                pRow.Cells[columnName_LanguageContentStop].Activation = Activation.Disabled;
                                break;
                            // A single step is playing: the Play cell shows the pause image, and
                            // both Play and Stop are usable only on animation rows.
                            case PlaylistContentPreviewStatus.Playing_Single:
                                pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                                pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                                pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Selected_Available;
                                pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Selected_Available;
                                pRow.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Confirmed_Available;
                                pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Confirmed_Available;

                                pRow.Cells[columnName_LanguageContentPlay].ButtonAppearance.Image = Properties.Resources.chkPause_Small;
                                pRow.Cells[columnName_LanguageContentPlay].Activation = (LocalMustClearText == true) ? Activation.AllowEdit : Activation.Disabled;
                                pRow.Cells[columnName_LanguageContentStop].Activation = (LocalMustClearText == true) ? Activation.AllowEdit : Activation.Disabled;
                                break;
                            // A paused single step switches to the warning colours and restores
                            // the play image; Play and Stop follow the same animation-only rule.
                            case PlaylistContentPreviewStatus.Pause_Single:
                                pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                                pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                                pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                                pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                                pRow.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Warning_Available;
                                pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Warning_Available;

                                pRow.Cells[columnName_LanguageContentPlay].ButtonAppearance.Image = Properties.Resources.cmdPlay_Small;
                                pRow.Cells[columnName_LanguageContentPlay].Activation = (LocalMustClearText == true) ? Activation.AllowEdit : Activation.Disabled;
                                pRow.Cells[columnName_LanguageContentStop].Activation = (LocalMustClearText == true) ? Activation.AllowEdit : Activation.Disabled;
                                break;
                            // While the whole playlist previews, Play and Stop on the row are
                            // disabled for every media type; the paused playlist case below does
                            // the same with warning colours.
                            case PlaylistContentPreviewStatus.Playing_Playlist:
                                pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                                pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                                pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Selected_Available;
                                pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Selected_Available;
                                pRow.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Confirmed_Available;
                                pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Confirmed_Available;

                                pRow.Cells[columnName_LanguageContentPlay].ButtonAppearance.Image = Properties.Resources.cmdPlay_Small;
                                pRow.Cells[columnName_LanguageContentPlay].Activation = Activation.Disabled;
                                pRow.Cells[columnName_LanguageContentStop].Activation = Activation.Disabled;
                                break;
                            case PlaylistContentPreviewStatus.Pause_Playlist:
                                pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                                pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                                pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                                pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                                pRow.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Warning_Available;
                                pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Warning_Available;

                                pRow.Cells[columnName_LanguageContentPlay].ButtonAppearance.Image = Properties.Resources.cmdPlay_Small;
                                pRow.Cells[columnName_LanguageContentPlay].Activation = Activation.Disabled;
                                pRow.Cells[columnName_LanguageContentStop].Activation = Activation.Disabled;
                                break;
                        }
                        // Redraws the row so the new appearance and activation show.
                        pRow.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                // The value WriteException returns is handed back in place of Ok.
                RetCode = GigaTouchGlobal.WriteException(ex);
            }
            return (RetCode);
        }

        /// <summary>
        /// Raised when the previewer's animation ends: the global media-ended notification is sent
        /// first, then the currently selected row is stopped.
        /// </summary>
        public void screenPreviewer_AnimationEnded(object sender, EventArgs e)
        {
            try
            {
                GigaTouchGlobal.NotifyMediaEnded();
                StopContent(SelectedRow);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// When raised from another thread, Invoke runs this same method on the form's thread with
        /// the same arguments, and the outer call does nothing further.
        /// </summary>
        public void PlaylistPreview_PlaylistPreviewEnded(object sender,EventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    PlaylistPreview_PlaylistPreviewEndedCallBack LocalCallBack = new PlaylistPreview_PlaylistPreviewEndedCallBack(PlaylistPreview_PlaylistPreviewEnded);
                    // Control.Invoke blocks until the UI thread has run the handler.
                    this.Invoke(LocalCallBack, new object[] { sender, e });
                }
                else
                {
                    // previewingPlaylist is still true while StopContent runs on the previewing
                    // row; it is cleared only afterwards.
                    StopContent(PreviewingRow);
                    previewingPlaylist = false;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        
        /// <summary>
        /// Plays the step the preview asks for. The event's StepId is one below the grid's StepId
        /// column, so +1 maps it: e.StepId 0 finds the row whose StepId is 1. GetRow returns the
        /// language row or, if that language is absent, the step row.
        /// </summary>
        public void PlaylistPreview_RequestPlayStep(object sender, PlaylistStepContentActionEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    PlaylistPreview_RequestPlayStepCallBack LocalCallBack = new PlaylistPreview_RequestPlayStepCallBack(PlaylistPreview_RequestPlayStep);
                    this.Invoke(LocalCallBack, new object[] { sender, e });
                }
                else
                {
                    PreviewStep((e.StepId + 1), e.LanguageId);
                    // Lets queued window messages run between showing the step and starting
                    // playback.
                    Application.DoEvents();
                    PlayContent(GetRow((e.StepId + 1), e.LanguageId));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// A pause request goes to PlayContent, the same call the Play cell button makes; in the
        /// Playing_Single state that button shows the pause image.
        /// </summary>
        public void PlaylistPreview_RequestPauseStep(object sender, PlaylistStepContentActionEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    PlaylistPreview_RequestPauseStepCallBack LocalCallBack = new PlaylistPreview_RequestPauseStepCallBack(PlaylistPreview_RequestPauseStep);
                    this.Invoke(LocalCallBack, new object[] { sender, e });
                }
                else
                {
                    PlayContent(GetRow((e.StepId + 1), e.LanguageId));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Stops the row for the requested step and language, using the same +1 step mapping as the
        /// play request.
        /// </summary>
        public void PlaylistPreview_RequestStopStep(object sender, PlaylistStepContentActionEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    PlaylistPreview_RequestStopStepCallBack LocalCallBack = new PlaylistPreview_RequestStopStepCallBack(PlaylistPreview_RequestStopStep);
                    this.Invoke(LocalCallBack, new object[] { sender, e });
                }
                else
                {
                    StopContent(GetRow((e.StepId + 1), e.LanguageId));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Clears the previewed step; -1 for both ids is the "no step" value, which GetRow answers
        /// with null.
        /// </summary>
        public void PlaylistPreview_PlaylistStepPreviewed(object sender, PlaylistStepPreviewedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    PlaylistPreview_PlaylistStepPreviewedCallBack LocalCallBack = new PlaylistPreview_PlaylistStepPreviewedCallBack(PlaylistPreview_PlaylistStepPreviewed);
                    this.Invoke(LocalCallBack, new object[] { sender, e });
                }
                else
                {
                    PreviewStep(-1,-1);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// The four checkboxes act as one choice. checking blocks re-entry, because setting the
        /// other boxes' Checked raises their own CheckedChanged handlers; initializing silences all
        /// of them during setup.
        /// </summary>
        private void chkDirect_CheckedChanged(object sender, EventArgs e)
        {
            if ((checking == false) && (initializing == false))
            {
                checking = true;
                try
                {
                    // Unchecking the only checked box re-checks it, so one type always stays
                    // selected. Example: Direct alone is checked and the user clears it; Direct is
                    // set back to true and ShowPlaylist(Direct) runs again.
                    if ((chkRotation.Checked == false) && (chkStandby.Checked == false) && (chkDisabled.Checked == false))
                    {
                        chkDirect.Checked = true;
                    }

                    // Clearing the other boxes raises their handlers, which return at once because
                    // checking is true.
                    if (chkDirect.Checked == true)
                    {
                        chkRotation.Checked = false;
                        chkStandby.Checked = false;
                        chkDisabled.Checked = false;
                        ShowPlaylist(PlaylistType.Direct);
                    }                
                
                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }
                // Reset after the catch, so an exception cannot leave the flag set and silence
                // every later click.
                checking = false;
            }
        }

        /// <summary>
        /// Same rule as the Direct handler, applied to the Rotation playlist.
        /// </summary>
        private void chkRotation_CheckedChanged(object sender, EventArgs e)
        {
            if ((checking == false) && (initializing == false))
            {
                checking = true;
                try
                {
                    if ((chkDirect.Checked == false) && (chkStandby.Checked == false) && (chkDisabled.Checked == false))
                    {
                        chkRotation.Checked = true;
                    }

                    if (chkRotation.Checked == true)
                    {
                        chkDirect.Checked = false;
                        chkStandby.Checked = false;
                        chkDisabled.Checked = false;
                        ShowPlaylist(PlaylistType.Rotation);
                    }
                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }
                checking = false;
            }
        }

        /// <summary>
        /// Same rule as the Direct handler, applied to the Standby playlist.
        /// </summary>
        private void chkStandby_CheckedChanged(object sender, EventArgs e)
        {
            if ((checking == false) && (initializing == false))
            {
                checking = true;
                try
                {
                    if ((chkDirect.Checked == false) && (chkRotation.Checked == false) && (chkDisabled.Checked == false))
                    {
                        chkStandby.Checked = true;
                    }

                    if (chkStandby.Checked == true)
                    {
                        chkRotation.Checked = false;
                        chkDirect.Checked = false;
                        chkDisabled.Checked = false;
                        ShowPlaylist(PlaylistType.Standby);
                    }                
                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }
                checking = false;
            }
        }

        /// <summary>
        /// Same rule as the Direct handler, applied to the Disabled playlist.
        /// </summary>
        private void chkDisabled_CheckedChanged(object sender, EventArgs e)
        {
            if ((checking == false) && (initializing == false))
            {
                checking = true;
                try
                {
                    if ((chkDirect.Checked == false) && (chkRotation.Checked == false) && (chkStandby.Checked == false))
                    {
                        chkDisabled.Checked = true;
                    }

                    if (chkDisabled.Checked == true)
                    {
                        chkRotation.Checked = false;
                        chkStandby.Checked = false;
                        chkDirect.Checked = false;
                        ShowPlaylist(PlaylistType.Disabled);
                    }
                }
                catch (Exception Ex)
                {
                    GigaTouchGlobal.WriteException(Ex);
                }
                checking = false;
            }
        }

        /// <summary>
        /// Maps a playlist type to its grid; any other value gives null, which the GetRow and
        /// GetStepIds helpers check before searching.
        /// </summary>
        private UltraGrid GetGrid(PlaylistType pType)
        {
            UltraGrid LocalGrid = null;
            switch (pType)
            {
                case PlaylistType.Standby:
                    LocalGrid = this.grdStandby;
                    break;
                case PlaylistType.Disabled:
                    LocalGrid = this.grdDisabled;
                    break;
                case PlaylistType.Rotation:
                    LocalGrid = this.grdRotation;
                    break;
                case PlaylistType.Direct:
                    LocalGrid = this.grdDirect;
                    break;
            }
            return (LocalGrid);
        }

        /// <summary>
        /// Searches the grid of the playlist type currently shown.
        /// </summary>
        private UltraGridRow GetRow(int pStepId, int pLanguageId)
        {
            return(GetRow(GetGrid(shownPlaylistType), pStepId, pLanguageId));
        }

        private UltraGridRow GetRow(PlaylistType pPlaylistType, int pStepId, int pLanguageId)
        {
            return (GetRow(GetGrid(pPlaylistType), pStepId, pLanguageId));
        }

        /// <summary>
        /// With pLanguageId -1, returns the top-level row whose StepId matches. Otherwise it
        /// searches that row's child bands for the language id and falls back to the step row when
        /// none matches. A null grid or pStepId -1 gives null. Example: step 3 with language 2
        /// present returns that language row; language 7 absent returns the step-3 row.
        /// </summary>
        private UltraGridRow GetRow(UltraGrid pGrd, int pStepId, int pLanguageId)
        {
            UltraGridRow LocalRow = null;

            if ((pGrd != null) && (pStepId != -1))
            {
                if (pGrd.Rows != null)
                {
                    for (Int32 i = 0; i < pGrd.Rows.Count; i++)
                    {
                        // StepId cells are unboxed as int and there is no try here, so a bad value
                        // throws to the caller, whose catch logs it.
                        if (((int)pGrd.Rows[i].Cells[columnName_StepId].Value) == pStepId)
                        {
                            if (pLanguageId == -1)
                            {
                                LocalRow = pGrd.Rows[i];
                                break;
                            }
                            else
                            {
                                if (pGrd.Rows[i].ChildBands != null)
                                {
                                    for (Int32 j = 0; j < pGrd.Rows[i].ChildBands.Count; j++)
                                    {
                                        for (Int32 k = 0; k < pGrd.Rows[i].ChildBands[j].Rows.Count; k++)
                                        {
                                            if (((int)pGrd.Rows[i].ChildBands[j].Rows[k].Cells[columnName_LanguageLanguageId].Value) == pLanguageId)
                                            {
                                                LocalRow = pGrd.Rows[i].ChildBands[j].Rows[k];
                                                break;
                                            }

                                        }
                                    }
                                }
                                if (LocalRow == null)
                                {
                                    LocalRow = pGrd.Rows[i];
                                }
                            }
                        }
                    }
                }
            }
            return (LocalRow);
        }

        /// <summary>
        /// Searches the grid of the playlist type currently shown, by content rather than by step.
        /// </summary>
        private UltraGridRow GetRow(int pContentId, MediaType pContentType)
        {
            return (GetRow(GetGrid(shownPlaylistType), pContentId, pContentType));
        }

        private UltraGridRow GetRow(PlaylistType pPlaylistType, int pContentId, MediaType pContentType)
        {
            return (GetRow(GetGrid(pPlaylistType), pContentId, pContentType));
        }

        /// <summary>
        /// Returns the first top-level row whose content id and media type both match. Child band
        /// rows are not searched, and a null grid or pContentId -1 gives null.
        /// </summary>
        private UltraGridRow GetRow(UltraGrid pGrd, int pContentId, MediaType pContentType)
        {
            UltraGridRow LocalRow = null;

            if ((pGrd != null) && (pContentId != -1))
            {
                for (Int32 i = 0; i < pGrd.Rows.Count; i++)
                {
                    if (((int)pGrd.Rows[i].Cells[columnName_ContentId].Value == pContentId) && ((MediaType)pGrd.Rows[i].Cells[columnName_ContentType].Value) == pContentType)
                    {
                        LocalRow = pGrd.Rows[i];
                        break;
                    }
                }
            }

            return (LocalRow);
        }

        /// <summary>
        /// Searches ShownPlaylistGrid.
        /// </summary>
        private List<int> GetStepIds(string pContentName, MediaType pContentType)
        {
            return (GetStepIds(ShownPlaylistGrid, pContentName, pContentType));
        }

        /// <summary>
        /// Collects the ContentId of the first top-level row whose type and name match; the loop
        /// stops at that row, so the list holds at most one id. With no match it returns null, not
        /// an empty list, so callers must test for null.
        /// </summary>
        private List<int> GetStepIds(UltraGrid pGrd, string pContentName, MediaType pContentType)
        {
            List<int> LocalIds = new List<int>();

            if (pGrd != null)
            {
                for (int i = 0; i < pGrd.Rows.Count; i++)
                {
                    // The cell value is cast to string and compared with ==, so the name match is
                    // exact and case-sensitive.
                    if (((MediaType)pGrd.Rows[i].Cells[columnName_ContentType].Value == pContentType)  && ((string)pGrd.Rows[i].Cells[columnName_ContentName].Value == pContentName))
                    {
                        LocalIds.Add((int)pGrd.Rows[i].Cells[columnName_ContentId].Value);
                        break;
                    }
                }
            }
            if (LocalIds.Count == 0)
            {
                LocalIds = null;
            }
            return (LocalIds);
        }

        /// <summary>
        /// Row activation forwards the grid's type and its active row to SelectStep, except while
        /// initializing is true.
        /// </summary>
        private void grdDirect_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                if(initializing == false)
                {
                    SelectStep(PlaylistType.Direct, grdDirect.ActiveRow);
                }
               
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void grdRotation_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                if(initializing == false)
                {
                    SelectStep(PlaylistType.Rotation, grdRotation.ActiveRow);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void grdStandby_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                if(initializing == false)
                {
                    SelectStep(PlaylistType.Standby, grdStandby.ActiveRow);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void grdDisabled_AfterRowActivate(object sender, EventArgs e)
        {
            try
            {
                if(initializing == false)
                {
                    SelectStep(PlaylistType.Disabled, grdDisabled.ActiveRow);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// All four ClickCellButton handlers share grd_CellButton; the return code it gives is not
        /// read here.
        /// </summary>
        private void grdDirect_ClickCellButton(object sender, CellEventArgs e)
        {

            grd_CellButton(e.Cell);
        }

        private void grdRotation_ClickCellButton(object sender, CellEventArgs e)
        {
            grd_CellButton(e.Cell);
        }

        private void grdStandby_ClickCellButton(object sender, CellEventArgs e)
        {
            grd_CellButton(e.Cell);
        }

        private void grdDisabled_ClickCellButton(object sender, CellEventArgs e)
        {
             grd_CellButton(e.Cell);
        }

        /// <summary>
        /// Handles a cell-button click by column key. The name, play and stop columns of both the
        /// top-level and language bands lead to ChangeContent, PlayContent and StopContent. Clicks
        /// in any other column are ignored. The case labels require the columnName_ fields to be
        /// constants.
        /// </summary>
        private GigaTouchGlobal.RetCodes grd_CellButton(UltraGridCell pCell)
        {
            GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (pCell != null)
                {
                    switch (pCell.Column.Key)
                    {
                        case columnName_ContentName:
                        case columnName_LanguageContentName:
                            if (pCell.Row != null)
                            {
                                ChangeContent(pCell.Row);
                            }
                            break;
                        case columnName_ContentPlay:
                        case columnName_LanguageContentPlay:
                            if (pCell.Row != null)
                            {
                                PlayContent(pCell.Row);
                            }
                            break;
                        case columnName_ContentStop:
                        case columnName_LanguageContentStop:
                            if (pCell.Row != null)
                            {
                                StopContent(pCell.Row);
                            }
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                RetCode = GigaTouchGlobal.WriteException(Ex);
            }
            return (RetCode);
        }

        /// <summary>
        /// CellChange in each grid goes to grd_CellCheck together with that grid's playlist type.
        /// </summary>
        private void grdDirect_CellChange(object sender, CellEventArgs e)
        {
            grd_CellCheck(PlaylistType.Direct,e.Cell);
        }

        private void grdRotation_CellChange(object sender, CellEventArgs e)
        {
            grd_CellCheck(PlaylistType.Rotation, e.Cell);
        }

        private void grdStandby_CellChange(object sender, CellEventArgs e)
        {
            grd_CellCheck(PlaylistType.Standby, e.Cell);
        }

        private void grdDisabled_CellChange(object sender, CellEventArgs e)
        {
            grd_CellCheck(PlaylistType.Disabled,e.Cell);
        }


        /// <summary>
        /// Handles an edit while it is still in progress, chosen by column key. For the sound,
        /// duration type and dispensing columns, the editor first leaves edit mode with its changes
        /// applied. The cell's Value then holds the new choice before the Change method reads it.
        /// The duration value column calls ChangeDuration without leaving edit mode.
        /// </summary>
        private GigaTouchGlobal.RetCodes grd_CellCheck(PlaylistType pPlaylistType, UltraGridCell pCell)
        {
            GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                  if (pCell != null)
                  {
                      switch (pCell.Column.Key)
                      {
                          case columnName_DurationValue:
                              ChangeDuration(pCell.Row);
                              break;
                          case columnName_Sound:
                              if (pCell.IsInEditMode == true)
                              {
                                  pCell.EditorResolved.ExitEditMode(true, true);
                              }
                              ChangeSound(pCell.Row);
                              break;
                          case columnName_DurationType:
                              if (pCell.IsInEditMode == true)
                              {
                                  pCell.EditorResolved.ExitEditMode(true, true);
                              }

                              ChangeDurationType(pCell.Row);
                              break;
                          case columnName_DispensingRotation:
                              if (pCell.IsInEditMode == true)
                              {
                                  pCell.EditorResolved.ExitEditMode(true, true);
                              }
                              // The checkbox value is unboxed as bool and passed with its column
                              // name, so one ChangeConnection call serves both the Rotation and
                              // Direct dispensing flags.
                              ChangeConnection(pCell.Row, columnName_DispensingRotation, (((bool)pCell.Value) == true));
                              break;
                          case columnName_DispensingDirect:
                              if (pCell.IsInEditMode == true)
                              {
                                  pCell.EditorResolved.ExitEditMode(true, true);
                              }
                              ChangeConnection(pCell.Row, columnName_DispensingDirect, (((bool)pCell.Value) == true));
                              break;
                      }
                  }
              }
              catch (Exception Ex)
              {
                  RetCode = GigaTouchGlobal.WriteException(Ex);
              }
              return (RetCode);
        }

        /// <summary>
        /// Cancels the grid's cell update only when grd_BeforeCellUpdate returns
        /// OperationCancelled; any other return code lets the new value through.
        /// </summary>
        private void grdDirect_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (grd_BeforeCellUpdate(PlaylistType.Direct, e.Cell, e.NewValue) == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Same check as the Direct handler, for the Rotation grid.
        /// </summary>
        private void grdRotation_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (grd_BeforeCellUpdate(PlaylistType.Rotation,e.Cell, e.NewValue) == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Same check as the Direct handler, for the Standby grid.
        /// </summary>
        private void grdStandby_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (grd_BeforeCellUpdate(PlaylistType.Standby, e.Cell, e.NewValue) == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Same check as the Direct handler, for the Disabled grid.
        /// </summary>
        private void grdDisabled_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            if (grd_BeforeCellUpdate(PlaylistType.Disabled,e.Cell, e.NewValue) == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                e.Cancel = true;
            }
        }
    }
}
