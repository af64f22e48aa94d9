/*
 * Reads a playlist content item's fields from either a grid row or a data row, and moves the media
 * location of animation and picture items in the playlist grids between Unpacked and Repository.
 * It also formats the grids for the playlist types the current package's MMI reports and attaches
 * a tooltip helper to each of the four grids. ReloadContent chains the location change over the
 * Standby, Disabled, Rotation and Direct grids, then clears the edited state and reselects the
 * stored step. The shared initializing flag is set while RedirectFilesToLocation writes cell
 * values, and a call made while it is already set does nothing.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Editors
{
    public partial class editorPlaylists : editorGeneric
    {
        /// <summary>
        /// Fills eleven out values describing one content item from a grid row and reports the
        /// outcome as a RetCodes value. Band 0 rows are read through the step Content columns, and
        /// rows from any other band through the LanguageContent columns.
        /// </summary>
        public RetCodes RowToContent(UltraGridRow pRow, out int pId, out GigaTouchGlobal.MediaType pType, out string pName, out string pDefinitionName, out MediaLocation pLocation,
            out long pBytes, out decimal pSize, out string pUm, out bool pFound, out bool pCached, out bool pReadOnly)
        {
            // Every out value gets a default before the try, so callers always receive assigned
            // values. This holds for a null row and for a read that fails partway through.
            RetCodes functionReturnValue = RetCodes.Ok;
            pId = -1;
            pType = MediaType.None;
            pName = "";
            pDefinitionName = "";
            pLocation = MediaLocation.Repository;
            pBytes = 0L;
            pSize = 0;
            pUm = "B";
            pFound = false;
            pCached = false;
            pReadOnly = false;
            try
            {
                // A null row is not an error: the defaults are returned with RetCodes.Ok.
                if (pRow != null)
                {
                    if (pRow.Band.Index == 0)
                    {
                        // Each cell is unboxed with a direct cast, so a DBNull or a value of
                        // another boxed type throws InvalidCastException. Values read before the
                        // failing cell keep what was read and the later ones keep their defaults.
                        // For example, if the Bytes cell holds an int, pId through pLocation are
                        // filled while pBytes, pSize, pUm and the flags stay 0, 0, "B" and false.
                        pId = (int)pRow.Cells[columnName_ContentId].Value;
                        pType = (GigaTouchGlobal.MediaType)pRow.Cells[columnName_ContentType].Value;
                        pName = (string)pRow.Cells[columnName_ContentName].Value;
                        pDefinitionName = (string)pRow.Cells[columnName_ContentDefinitionName].Value;
                        pLocation = (GigaTouchGlobal.MediaLocation)pRow.Cells[columnName_ContentLocation].Value;
                        pBytes = (long)pRow.Cells[columnName_ContentBytes].Value;
                        pSize = (decimal)pRow.Cells[columnName_ContentSize].Value;
                        pUm = (string)pRow.Cells[columnName_ContentSizeUm].Value;
                        // pFound is false only for FileNotFound, so every other preview status
                        // counts as found.
                        pFound = ((PlaylistContentPreviewStatus)pRow.Cells[columnName_ContentPreviewStatus].Value != PlaylistContentPreviewStatus.FileNotFound);
                        pCached = (bool)pRow.Cells[columnName_ContentCached].Value;
                        pReadOnly = (bool)pRow.Cells[columnName_ContentLocked].Value;
                    }
                    else
                    {
                        pId = (int)pRow.Cells[columnName_LanguageContentId].Value;
                        pType = (GigaTouchGlobal.MediaType)pRow.Cells[columnName_LanguageContentType].Value;
                        pName = (string)pRow.Cells[columnName_LanguageContentName].Value;
                        pDefinitionName = (string)pRow.Cells[columnName_LanguageContentDefinitionName].Value;
                        pLocation = (GigaTouchGlobal.MediaLocation)pRow.Cells[columnName_LanguageContentLocation].Value;
                        pBytes = (long)pRow.Cells[columnName_LanguageContentBytes].Value;
                        pSize = (decimal)pRow.Cells[columnName_LanguageContentSize].Value;
                        pUm = (string)pRow.Cells[columnName_LanguageContentSizeUm].Value;
                        pFound = ((PlaylistContentPreviewStatus)pRow.Cells[columnName_LanguageContentPreviewStatus].Value != PlaylistContentPreviewStatus.FileNotFound);
                        pCached = (bool)pRow.Cells[columnName_LanguageContentCached].Value;
                        pReadOnly = (bool)pRow.Cells[columnName_LanguageContentLocked].Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // The code returned by WriteException becomes the method's result.
                functionReturnValue = GigaTouchGlobal.WriteException(ex);
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Does the same as the grid-row overload for a DataRow, with the same defaults and the
        /// same partial-fill behaviour on a failed cast.
        /// </summary>
        public RetCodes RowToContent(DataRow pRow, out int pId, out GigaTouchGlobal.MediaType pType, out string pName, out string pDefinitionName, out MediaLocation pLocation,
            out long pBytes, out decimal pSize, out string pUm, out bool pFound, out bool pCached, out bool pReadOnly)
        {
            RetCodes functionReturnValue = RetCodes.Ok;
            pId = -1;
            pType = MediaType.None;
            pName = "";
            pDefinitionName = "";
            pLocation = MediaLocation.Repository;
            pBytes = 0L;
            pSize = 0;
            pUm = "B";
            pFound = false;
            pCached = false;
            pReadOnly = false;
            try
            {
                if (pRow != null)
                {
                    // The column set is chosen by table name instead of band index. A table named
                    // exactly "Steps" uses the Content columns, and any other name uses the
                    // LanguageContent columns.
                    if (pRow.Table.TableName == "Steps")
                    {
                        pId = (int)pRow[columnName_ContentId];
                        pType = (GigaTouchGlobal.MediaType)pRow[columnName_ContentType];
                        pName = (string)pRow[columnName_ContentName];
                        pDefinitionName = (string)pRow[columnName_ContentDefinitionName];
                        pLocation = (GigaTouchGlobal.MediaLocation)pRow[columnName_ContentLocation];
                        pBytes = (long)pRow[columnName_ContentBytes];
                        pSize = (decimal)pRow[columnName_ContentSize];
                        pUm = (string)pRow[columnName_ContentSizeUm];
                        pFound = ((PlaylistContentPreviewStatus)pRow[columnName_ContentPreviewStatus] != PlaylistContentPreviewStatus.FileNotFound);
                        pCached = (bool)pRow[columnName_ContentCached];
                        pReadOnly = (bool)pRow[columnName_ContentLocked];
                    }
                    else
                    {
                        pId = (int)pRow[columnName_LanguageContentId];
                        pType = (GigaTouchGlobal.MediaType)pRow[columnName_LanguageContentType];
                        pName = (string)pRow[columnName_LanguageContentName];
                        pDefinitionName = (string)pRow[columnName_LanguageContentDefinitionName];
                        pLocation = (GigaTouchGlobal.MediaLocation)pRow[columnName_LanguageContentLocation];
                        pBytes = (long)pRow[columnName_LanguageContentBytes];
                        pSize = (decimal)pRow[columnName_LanguageContentSize];
                        pUm = (string)pRow[columnName_LanguageContentSizeUm];
                        pFound = ((PlaylistContentPreviewStatus)pRow[columnName_LanguageContentPreviewStatus] != PlaylistContentPreviewStatus.FileNotFound);
                        pCached = (bool)pRow[columnName_LanguageContentCached];
                        pReadOnly = (bool)pRow[columnName_LanguageContentLocked];
                    }
                }
            }
            catch (Exception ex)
            {
                functionReturnValue = GigaTouchGlobal.WriteException(ex);
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Resets every Unpacked animation or picture in all four grids back to Repository, then
        /// clears the edited state and restores the selection.
        /// </summary>
        public RetCodes ReloadContent()
        {
            RetCodes functionReturnValue = RetCodes.Ok;
            // Each later step runs only while the result is still Ok, so the first grid that fails
            // stops the chain. When that happens, ResetPlaylistEdited and SelectStep are skipped.
            if (functionReturnValue == RetCodes.Ok)
                functionReturnValue = RedirectFilesToLocation(GetGrid(PlaylistType.Standby), MediaLocation.Repository);
            if (functionReturnValue == RetCodes.Ok)
                functionReturnValue = RedirectFilesToLocation(GetGrid(PlaylistType.Disabled), MediaLocation.Repository);
            if (functionReturnValue == RetCodes.Ok)
                functionReturnValue = RedirectFilesToLocation(GetGrid(PlaylistType.Rotation), MediaLocation.Repository);
            if (functionReturnValue == RetCodes.Ok)
                functionReturnValue = RedirectFilesToLocation(GetGrid(PlaylistType.Direct), MediaLocation.Repository);
            if (functionReturnValue == RetCodes.Ok)
                ResetPlaylistEdited();
            // Reselects the step and language stored in selectedStepId and selectedStepLanguageId,
            // since the cell edits above may have changed the selection.
            if (functionReturnValue == RetCodes.Ok)
                SelectStep(selectedStepId, selectedStepLanguageId);
            return functionReturnValue;
        }

        /// <summary>
        /// Only Animation and Picture items are changed, in the grid's top-level rows and in the
        /// rows of each child band directly under them. Deeper levels are not visited.
        /// </summary>
        public RetCodes RedirectFilesToLocation(UltraGrid pGrd, MediaLocation pNewLocation)
        {
            RetCodes functionReturnValue = RetCodes.Ok;
            // The source location is derived from the target. A target of Repository makes
            // Unpacked the source, and any other target leaves Repository as the source. For
            // example, pNewLocation = Unpacked turns Repository items into Unpacked, while items
            // already elsewhere stay as they are.
            MediaLocation oldLocation = MediaLocation.Repository;
            // If the flag is already set, the method returns Ok without touching the grid.
            if (!initializing)
            {
                initializing = true;
                try
                {
                    if (pGrd != null)
                    {
                        if (pNewLocation == GigaTouchGlobal.MediaLocation.Repository)
                            oldLocation = GigaTouchGlobal.MediaLocation.Unpacked;
                        foreach (UltraGridRow row in pGrd.Rows)
                        {
                            // Top-level rows are read through the Content columns.
                            if ((MediaType)row.Cells[columnName_ContentType].Value == MediaType.Animation ||
                                (MediaType)row.Cells[columnName_ContentType].Value == MediaType.Picture)
                            {
                                // Only cells still holding the source location are written.
                                // Calling the method twice in a row therefore changes nothing the
                                // second time.
                                if ((MediaLocation)row.Cells[columnName_ContentLocation].Value == oldLocation)
                                    row.Cells[columnName_ContentLocation].Value = pNewLocation;
                            }
                            if (row.ChildBands != null)
                            {
                                for (int i = 0; i < row.ChildBands.Count; i++)
                                {
                                    // Child rows are read through the LanguageContent columns.
                                    for (int j = 0; j < row.ChildBands[i].Rows.Count; j++)
                                    {
                                        if ((MediaType)row.ChildBands[i].Rows[j].Cells[columnName_LanguageContentType].Value == MediaType.Animation ||
                                            (MediaType)row.ChildBands[i].Rows[j].Cells[columnName_LanguageContentType].Value == MediaType.Picture)
                                        {
                                            if ((MediaLocation)row.ChildBands[i].Rows[j].Cells[columnName_LanguageContentLocation].Value == oldLocation)
                                                row.ChildBands[i].Rows[j].Cells[columnName_LanguageContentLocation].Value = pNewLocation;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    functionReturnValue = GigaTouchGlobal.WriteException(ex);
                }
                // The flag is cleared after the catch block, so it is reset even when a cell read
                // or write throws.
                initializing = false;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Formats one grid for each playlist type the package's MMI enables. It then creates the
        /// tooltip helpers for the Standby, Disabled, Rotation and Direct grids.
        /// </summary>
        private RetCodes FormatGrids()
        {
            RetCodes functionReturnValue = RetCodes.Ok;
            List<PlaylistType> grids = null;
            grids = new List<PlaylistType>();
            // The list is built before the try block, so an exception from CurrentPackage or MMI
            // reaches the caller instead of WriteException.
            if (CurrentPackage.MMI.HasPlaylist_Standby)
                grids.Add(PlaylistType.Standby);
            if (CurrentPackage.MMI.HasPlaylist_Disabled)
                grids.Add(PlaylistType.Disabled);
            // The Dispensing flag enables two grids at once, Direct and then Rotation.
            if (CurrentPackage.MMI.HasPlaylist_Dispensing)
            {
                grids.Add(PlaylistType.Direct);
                grids.Add(PlaylistType.Rotation);
            }
            try
            {
                // Formatting stops at the first grid whose FormatGrid result is not Ok, and that
                // code is returned.
                for (int i = 0; i < grids.Count; i++)
                {
                    functionReturnValue = FormatGrid(grids[i]);
                    if (functionReturnValue != RetCodes.Ok)
                        break;
                }
                // All four tooltip helpers are created whatever the MMI flags are, and whether or
                // not the loop stopped early. They replace any helpers kept from an earlier call.
                ultraToolTipContextHelperForStandbyGrid = new UltraToolTipContextHelperForGrid(this.grdStandby, ultraToolTipManager1);
                ultraToolTipContextHelperForDisabledGrid = new UltraToolTipContextHelperForGrid(this.grdDisabled, ultraToolTipManager1);
                ultraToolTipContextHelperForRotationGrid = new UltraToolTipContextHelperForGrid(this.grdRotation, ultraToolTipManager1);
                ultraToolTipContextHelperForDirectGrid = new UltraToolTipContextHelperForGrid(this.grdDirect, ultraToolTipManager1);
            }
            catch (Exception ex)
            {
                // Only exceptions thrown by FormatGrid or by the helper constructors are logged
                // here.
                functionReturnValue = GigaTouchGlobal.WriteException(ex);
            }
            return functionReturnValue;
        }
    }
}
