/*
 * Refreshes the rows of the hierarchical selections grid, grdSelections, when triad pictures,
 * masks, brand pictures or a single key selection change elsewhere in the package. Every public
 * method walks all child rows under each child band of each top-level row. It matches rows by one
 * cell: the triad id, a mask full name, the base key id or the selection id. It then rewrites
 * picture or mask cells and reports changes through EditorObjectValueChanged, using a zero-based
 * selection index (the grid's SelectionId minus one). Most reloads end by refreshing the active
 * row's details, rebuilding memory maps and calling GigaTouchGlobal.PerformMemoryOptimization,
 * while ReloadTable rebinds the grid and restores the selected key through SelectRow.
 */
using System;
using System.IO;

using System.Data;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

using GigaTouch.Editors;

namespace GigaTouch.Editors
{
    /// <summary>
    /// Contains the window unit to view and edit the key-selections informations
    /// </summary>
    public partial class editorSelections : editorGeneric
    {
        /// <summary>
        /// Brings every selection row's enabled, dispensing and disabled picture cells in line with
        /// the triads loaded from the file system. A row whose TriadId matches a triad's
        /// NumericName gets the triad's picture for each state whose current path plus name equals
        /// pOldPicture. An empty pOldPicture matches every row that has both cells set. The preview
        /// cell is refreshed for every triad-matched row, whatever pOldPicture is. Afterwards the
        /// active row's details are reloaded and InitMemoryMaps runs if everything so far returned
        /// Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReloadSelectionPictures(string pOldPicture, string pNewPicture)
        {
            // Starts as Ok and changes only through ReloadSelectionPictureDetails, InitMemoryMaps
            // or the exception handler.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Selection rows sit one level down, so the loops go top-level row, then child
                // band, then child row, and the top-level rows themselves are never edited.
                for (int i = 0; i < this.grdSelections.Rows.Count; i++)
                {
                    if (this.grdSelections.Rows[i].ChildBands != null)
                    {
                        for (int j = 0; j < this.grdSelections.Rows[i].ChildBands.Count; j++)
                        {
                            for (int k = 0; k < this.grdSelections.Rows[i].ChildBands[j].Rows.Count; k++)
                            {
                                // A row without a triad id is left as it is. The DBNull test must
                                // come before the int cast below, which would throw on DBNull.
                                if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_TriadId].Value != DBNull.Value)
                                {                             
                                    // When no triads are loaded, the row is neither changed nor
                                    // auto-sized.
                                    if (GigaTouchGlobal.CurrentPackage.MMI.SelectionTriadsFromFileSystem != null)
                                    {
                                        // The loop does not stop at the first match, so if two
                                        // triads share a NumericName, the later one's pictures
                                        // win.
                                        foreach (GigaTouch.Package.SelectionTriadFromFileSystem selTriadSingle in GigaTouchGlobal.CurrentPackage.MMI.SelectionTriadsFromFileSystem)
                                        {
                                            if (selTriadSingle.NumericName == (int)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_TriadId].Value)
                                            {

                                                // Both the path and the name must be present before
                                                // they are joined and compared, because a missing
                                                // value would make the string cast and comparison
                                                // meaningless.
                                                if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledPath].Value != DBNull.Value && this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledName].Value != DBNull.Value)
                                                {
                                                    // With path C:\pics and name a.png, the row's value
                                                    // is C:\pics\a.png and must equal pOldPicture
                                                    // exactly. An empty pOldPicture bypasses the
                                                    // comparison and refreshes the row unconditionally.
                                                    if ((string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledPath].Value + "\\" + (string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledName].Value == pOldPicture || pOldPicture == "")
                                                    {
                                                        // If the triad has no enabled picture, the row keeps
                                                        // its current enabled picture cells.
                                                        if (selTriadSingle.EnabledPicture != null)
                                                        {
                                                            // The event is raised before the cells are
                                                            // overwritten so that the old path and name can
                                                            // still be read from them. Its arguments are the
                                                            // triad's new full name, the old full name from the
                                                            // cells and the zero-based index, so SelectionId 3
                                                            // becomes index 2. Without a SelectionId no event is
                                                            // raised, but the cells are still updated.
                                                            if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value != DBNull.Value)
                                                            {
                                                                this.EditorObjectValueChanged(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(selTriadSingle.EnabledPicture.Path + "\\" + selTriadSingle.EnabledPicture.ItemName_ext, (string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledPath].Value + "\\" + (string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledName].Value, (int)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value - 1, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionPicture));
                                                            }

                                                            // The Name cell takes ItemName_ext, the Path cell
                                                            // takes Path and the Source cell takes Location, so
                                                            // later joins of path and name rebuild the full file
                                                            // name.
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledName].Value = selTriadSingle.EnabledPicture.ItemName_ext;
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledPath].Value = selTriadSingle.EnabledPicture.Path;
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledSource].Value = selTriadSingle.EnabledPicture.Location;
                                                        }
                                                    }
                                                }

                                                // The same replacement runs independently for the
                                                // dispensing picture, so one call can change several
                                                // states of the same row.
                                                if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingPath].Value != DBNull.Value && this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingName].Value != DBNull.Value)
                                                {
                                                    if ((string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingPath].Value + "\\" + (string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingName].Value == pOldPicture || pOldPicture == "")
                                                    {
                                                        if (selTriadSingle.DispensingPicture != null)
                                                        {
                                                            if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value != DBNull.Value)
                                                            {
                                                                // Like the enabled case, this passes the new triad
                                                                // picture first and the row's old dispensing picture
                                                                // second.
                                                                this.EditorObjectValueChanged(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(selTriadSingle.DispensingPicture.Path + "\\" + selTriadSingle.DispensingPicture.ItemName_ext, (string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingPath].Value + "\\" + (string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingName].Value, (int)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value - 1, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionPicture));
                                                            }

                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingName].Value = selTriadSingle.DispensingPicture.ItemName_ext;
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingPath].Value = selTriadSingle.DispensingPicture.Path;
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingSource].Value = selTriadSingle.DispensingPicture.Location;
                                                        }
                                                    }
                                                }

                                                // The same replacement runs for the disabled
                                                // picture.
                                                if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledPath].Value != DBNull.Value && this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledName].Value != DBNull.Value)
                                                {
                                                    if ((string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledPath].Value + "\\" + (string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledName].Value == pOldPicture || pOldPicture == "")
                                                    {
                                                        if (selTriadSingle.DisabledPicture != null)
                                                        {
                                                            if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value != DBNull.Value)
                                                            {
                                                                // Like the other states, this reports new and old
                                                                // full names with the zero-based selection index.
                                                                this.EditorObjectValueChanged(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(selTriadSingle.DisabledPicture.Path + "\\" + selTriadSingle.DisabledPicture.ItemName_ext, (string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledPath].Value + "\\" + (string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledName].Value, (int)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value - 1, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionPicture));
                                                            }

                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledName].Value = selTriadSingle.DisabledPicture.ItemName_ext;
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledPath].Value = selTriadSingle.DisabledPicture.Path;
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledSource].Value = selTriadSingle.DisabledPicture.Location;
                                                        }
                                                    }
                                                }

                                                #region set selection preview
                                                // The preview column shows only the thumb for the
                                                // state the editor is currently displaying. If the
                                                // triad lacks the picture for that state, the
                                                // preview is left unchanged. If the picture exists
                                                // but has no thumb, the preview is cleared to
                                                // DBNull.
                                                switch (this.shownSelectionState)
                                                {
                                                    case GigaTouchGlobal.SelectionState.Enabled:
                                                        {
                                                            if (selTriadSingle.EnabledPicture != null)
                                                            {
                                                                if (selTriadSingle.EnabledPicture.Thumb != null)
                                                                {
                                                                    this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = selTriadSingle.EnabledPicture.Thumb;
                                                                }
                                                                else
                                                                {
                                                                    this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = DBNull.Value;
                                                                }
                                                            }
                                                        }
                                                        break;

                                                    case GigaTouchGlobal.SelectionState.Disabled:
                                                        {
                                                            if (selTriadSingle.DisabledPicture != null)
                                                            {
                                                                if (selTriadSingle.DisabledPicture.Thumb != null)
                                                                {
                                                                    this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = selTriadSingle.DisabledPicture.Thumb;
                                                                }
                                                                else
                                                                {
                                                                    this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = DBNull.Value;
                                                                }
                                                            }
                                                        }
                                                        break;

                                                    case GigaTouchGlobal.SelectionState.Dispensing:
                                                        {
                                                            if (selTriadSingle.DispensingPicture != null)
                                                            {
                                                                if (selTriadSingle.DispensingPicture.Thumb != null)
                                                                {
                                                                    this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = selTriadSingle.DispensingPicture.Thumb;
                                                                }
                                                                else
                                                                {
                                                                    this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = DBNull.Value;
                                                                }
                                                            }
                                                        }
                                                        break;
                                                }
                                                #endregion
                                            }
                                        }

                                        // Row height is recalculated once per triad-matched row,
                                        // after all triads have been scanned, because new names or
                                        // thumbs can change the row's size.
                                        this.grdSelections.Rows[i].ChildBands[j].Rows[k].PerformAutoSize();
                                    }
                                }

                                // This check runs for every child row, with or without a triad, so
                                // the detail area follows whatever is now in the active row. Its
                                // result replaces retCode, and a non-Ok result prevents
                                // InitMemoryMaps below.
                                if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].IsActiveRow == true)
                                {
                                    retCode = this.ReloadSelectionPictureDetails();
                                }
                            }
                        }
                    }
                }

                // Memory maps are rebuilt only when the detail reload, if it ran, succeeded.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = this.InitMemoryMaps();
                }

                // Runs even when retCode is not Ok, but is skipped if an exception was thrown.
                GigaTouchGlobal.PerformMemoryOptimization();
            }

            catch (Exception excp)
            {
                // Any exception is logged through WriteException and turned into the method's
                // return code instead of propagating.
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }

        /// <summary>
        /// Replaces pOldMask with pNewMask in the disabled-mask and dispensing-mask cells of every
        /// selection row that holds exactly pOldMask. A cell is changed only if pNewMask is the
        /// FullFileName of a picture in the package's picture list. If pNewMask is not listed, the
        /// cell keeps the old mask and no event is raised. The active row's details are reloaded
        /// afterwards.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReloadSelectionMasks(string pOldMask, string pNewMask)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                for (int i = 0; i < this.grdSelections.Rows.Count; i++)
                {
                    if (this.grdSelections.Rows[i].ChildBands != null)
                    {
                        for (int j = 0; j < this.grdSelections.Rows[i].ChildBands.Count; j++)
                        {
                            for (int k = 0; k < this.grdSelections.Rows[i].ChildBands[j].Rows.Count; k++)
                            {
                                // The DBNull test guards the string cast. The comparison is an
                                // ordinal, case-sensitive string equality on the full name.
                                if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_DisabledMaskFullName].Value != DBNull.Value && (string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_DisabledMaskFullName].Value == pOldMask)
                                {
                                    if (GigaTouchGlobal.CurrentPackage.MMI.Pictures != null)
                                    {
                                        // The cell is set, and the event raised, once for each
                                        // picture entry whose full name equals pNewMask. A name
                                        // listed twice therefore raises two events for one row.
                                        foreach (GigaTouch.XmlConversion.XmlCommon_Picture eObj in GigaTouchGlobal.CurrentPackage.MMI.Pictures.Pictures)
                                        {
                                            if (eObj.FullFileName == pNewMask)
                                            {
                                                this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_DisabledMaskFullName].Value = pNewMask;

                                                if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value != DBNull.Value)
                                                {
                                                    // Arguments are the new mask, the old mask and the
                                                    // zero-based selection index, tagged as a
                                                    // SelectionMask change.
                                                    this.EditorObjectValueChanged(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(pNewMask, pOldMask, (int)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value - 1, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionMask));
                                                }
                                            }
                                        }

                                        // Auto-sizing happens whenever the picture list exists,
                                        // even if no matching picture was found.
                                        this.grdSelections.Rows[i].ChildBands[j].Rows[k].PerformAutoSize();
                                    }
                                }

                                // The dispensing-mask check is independent of the disabled one. A
                                // row holding the old mask in both columns is updated twice and
                                // raises two events.
                                if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_DispensingMaskFullName].Value != DBNull.Value && (string)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_DispensingMaskFullName].Value == pOldMask)
                                {
                                    if (GigaTouchGlobal.CurrentPackage.MMI.Pictures != null)
                                    {
                                        foreach (GigaTouch.XmlConversion.XmlCommon_Picture ePic in GigaTouchGlobal.CurrentPackage.MMI.Pictures.Pictures)
                                        {
                                            if (ePic.FullFileName == pNewMask)
                                            {
                                                this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_DispensingMaskFullName].Value = pNewMask;

                                                if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value != DBNull.Value)
                                                {
                                                    this.EditorObjectValueChanged(this, new GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs(pNewMask, pOldMask, (int)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value - 1, GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionMask));
                                                }
                                            }
                                        }

                                        this.grdSelections.Rows[i].ChildBands[j].Rows[k].PerformAutoSize();
                                    }
                                }

                                // The detail area of the active row is reloaded after each of its
                                // mask columns may have changed. A failure there is carried in
                                // retCode to the caller.
                                if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].IsActiveRow == true)
                                {
                                    retCode = this.ReloadSelectionPictureDetails();
                                }
                            }
                        }
                    }
                }

                // Runs after the loop completes whatever retCode is, but not after an exception.
                GigaTouchGlobal.PerformMemoryOptimization();
            }

            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }

        /// <summary>
        /// Sets the brand picture id and brand preview on every selection row whose BaseKeyId
        /// equals pKeyId, then rebuilds memory maps. No EditorObjectValueChanged event is raised
        /// for brand changes, and rows with a DBNull BaseKeyId are skipped.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReloadBrandPictures(int pKeyId, int pNewPictureId)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                for (int i = 0; i < this.grdSelections.Rows.Count; i++)
                {
                    if (this.grdSelections.Rows[i].ChildBands != null)
                    {
                        for (int j = 0; j < this.grdSelections.Rows[i].ChildBands.Count; j++)
                        {
                            for (int k = 0; k < this.grdSelections.Rows[i].ChildBands[j].Rows.Count; k++)
                            {
                                // Several rows can share one base key, and each matching row is
                                // updated.
                                if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_BaseKeyId].Value != DBNull.Value && (int)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_BaseKeyId].Value == pKeyId)
                                {
                                    this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicBrandId].Value = pNewPictureId;
                                    // The preview thumb is looked up from the package by the new
                                    // picture id, so the id and preview cells stay consistent.
                                    this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicBrandPreview].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(pNewPictureId);
                                }
                            }
                        }
                    }
                }

                // Nothing inside the loop changes retCode, so InitMemoryMaps runs whenever the
                // loop completes without an exception.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = this.InitMemoryMaps();
                }

                GigaTouchGlobal.PerformMemoryOptimization();
            }

            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }

        /// <summary>
        /// Rebuilds the grid from the key and selection data and keeps the user's place. The KeyId
        /// of the last selected row is captured, KeyAndSelectionsToDataTable builds a fresh
        /// DataSet, the grid is rebound and reformatted, and SelectRow reactivates the row with the
        /// same key. Each step runs only if the previous one returned Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReloadTable()
        {
            DataSet data = null;
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // -1 means there is no row to reselect after the reload.
            int keyPos = -1;

            try
            {
                // The row may be null, may have no cells or may come from a band without a KeyId
                // column, and its value may be DBNull. Each condition is checked in order so the
                // int cast below cannot fail.
                if (this.lastSelectedRow != null && this.lastSelectedRow.Cells != null && this.lastSelectedRow.Cells.Contains(columnName_KeyId) == true && this.lastSelectedRow.Cells[columnName_KeyId].Value != DBNull.Value)
                {
                    // Only the key value is kept, because rebinding the DataSource below replaces
                    // the grid's row objects.
                    keyPos = (int)this.lastSelectedRow.Cells[columnName_KeyId].Value;
                }

                retCode = this.KeyAndSelectionsToDataTable(out data);
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Binding the new DataSet discards the current rows, including
                    // lastSelectedRow's grid row.
                    this.grdSelections.DataSource = data;

                    // Formatting is applied after every rebind because the bound rows and bands
                    // are new.
                    retCode = this.FormatGrid();
                }

                // Reselection is attempted only if the data was built and formatted successfully
                // and a key was captured.
                if (retCode == GigaTouchGlobal.RetCodes.Ok && keyPos != -1)
                {
                    this.SelectRow(keyPos);
                }
            }

            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            return retCode;
        }

        /// <summary>
        /// Makes the child row with the given KeyId the grid's active row. The loop does not stop
        /// at a match, so if several rows share the key, the last one found stays active. If none
        /// matches, the active row is left unchanged.
        /// </summary>
        private void SelectRow(int pKeyId)
        {
            for (int i = 0; i < this.grdSelections.Rows.Count; i++)
            {
                if (this.grdSelections.Rows[i].ChildBands != null)
                {
                    for (int j = 0; j < this.grdSelections.Rows[i].ChildBands.Count; j++)
                    {
                        for (int k = 0; k < this.grdSelections.Rows[i].ChildBands[j].Rows.Count; k++)
                        {
                            if (this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_KeyId].Value != DBNull.Value && (int)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_KeyId].Value == pKeyId)
                            {
                                // Setting ActiveRow lets other code that tests IsActiveRow, such
                                // as the picture and mask reloads, act on this row.
                                this.grdSelections.ActiveRow = this.grdSelections.Rows[i].ChildBands[j].Rows[k];
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes an edited key selection back into its grid row. The row whose SelectionId minus
        /// one equals pNewKeySelection.SelectionId receives the triad ids, the picture cells and
        /// preview, and the selection object itself. Both edited flags and the editor's
        /// settingsEdited field are set. A null pNewKeySelection changes nothing and still returns
        /// Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes EditSelection(GigaTouch.Package.KeySelectionInfoStep pNewKeySelection)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Grid updates are suspended while cells are rewritten. EndUpdate sits after the
                // catch block so that it also runs when an exception has been handled.
                this.grdSelections.BeginUpdate();

                if (this.grdSelections.Rows != null && pNewKeySelection != null)
                {
                    for (int i = 0; i < this.grdSelections.Rows.Count; i++)
                    {
                        if (this.grdSelections.Rows[i].ChildBands != null)
                        {
                            for (int j = 0; j < this.grdSelections.Rows[i].ChildBands.Count; j++)
                            {
                                for (int k = 0; k < this.grdSelections.Rows[i].ChildBands[j].Rows.Count; k++)
                                {
                                    // The grid stores SelectionId one higher than the object's
                                    // zero-based id. For example, a pNewKeySelection.SelectionId
                                    // of 0 matches a row whose SelectionId cell is 1.
                                    if (
                                        this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value != DBNull.Value &&
                                        
                                        pNewKeySelection.SelectionId == (int)this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionId].Value - 1)
                                    {
                                        this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_TriadId].Value = pNewKeySelection.TriadId;
                                        this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_BaseTriadId].Value = pNewKeySelection.BaseTriadId;
                                        // Marks the row's triad as changed, alongside the new
                                        // TriadId and BaseTriadId.
                                        this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_TriadEdited].Value = true;

                                        // Without TriadPictures the picture cells and preview keep
                                        // their old values, but the selection object and edited
                                        // flags below are still written.
                                        if (pNewKeySelection.TriadPictures != null)
                                        {
                                            // Each state's picture is optional. A missing one
                                            // leaves that state's Name, Path and Source cells as
                                            // they were.
                                            if (pNewKeySelection.TriadPictures.EnabledPicture != null)
                                            {
                                                this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledName].Value = pNewKeySelection.TriadPictures.EnabledPicture.ItemName_ext;
                                                this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledPath].Value = pNewKeySelection.TriadPictures.EnabledPicture.Path;
                                                this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicEnabledSource].Value = pNewKeySelection.TriadPictures.EnabledPicture.Location;
                                            }

                                            if (pNewKeySelection.TriadPictures.DispensingPicture != null)
                                            {
                                                this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingName].Value = pNewKeySelection.TriadPictures.DispensingPicture.ItemName_ext;
                                                this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingPath].Value = pNewKeySelection.TriadPictures.DispensingPicture.Path;
                                                this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDispensingSource].Value = pNewKeySelection.TriadPictures.DispensingPicture.Location;
                                            }

                                            if (pNewKeySelection.TriadPictures.DisabledPicture != null)
                                            {
                                                this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledName].Value = pNewKeySelection.TriadPictures.DisabledPicture.ItemName_ext;
                                                this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledPath].Value = pNewKeySelection.TriadPictures.DisabledPicture.Path;
                                                this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicDisabledSource].Value = pNewKeySelection.TriadPictures.DisabledPicture.Location;
                                            }

                                            #region set selection preview
                                            // Only the thumb for the currently shown state goes to
                                            // the preview. A present picture without a thumb
                                            // clears the preview to DBNull, and an absent picture
                                            // leaves the preview untouched.
                                            switch (this.shownSelectionState)
                                            {
                                                case GigaTouchGlobal.SelectionState.Enabled:
                                                    {
                                                        if (pNewKeySelection.TriadPictures.EnabledPicture != null && pNewKeySelection.TriadPictures.EnabledPicture.Thumb != null)
                                                        {
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = pNewKeySelection.TriadPictures.EnabledPicture.Thumb;
                                                        }
                                                        else if (pNewKeySelection.TriadPictures.EnabledPicture != null)
                                                        {
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = DBNull.Value;
                                                        }
                                                    }
                                                    break;

                                                case GigaTouchGlobal.SelectionState.Disabled:
                                                    {
                                                        if (pNewKeySelection.TriadPictures.DisabledPicture != null && pNewKeySelection.TriadPictures.DisabledPicture.Thumb != null)
                                                        {
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = pNewKeySelection.TriadPictures.DisabledPicture.Thumb;
                                                        }
                                                        else if (pNewKeySelection.TriadPictures.DisabledPicture != null)
                                                        {
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = DBNull.Value;
                                                        }
                                                    }
                                                    break;

                                                case GigaTouchGlobal.SelectionState.Dispensing:
                                                    {
                                                        if (pNewKeySelection.TriadPictures.DispensingPicture != null && pNewKeySelection.TriadPictures.DispensingPicture.Thumb != null)
                                                        {
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = pNewKeySelection.TriadPictures.DispensingPicture.Thumb;
                                                        }
                                                        else if (pNewKeySelection.TriadPictures.DispensingPicture != null)
                                                        {
                                                            this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_PicPreview].Value = DBNull.Value;
                                                        }
                                                    }
                                                    break;
                                            }
                                            #endregion
                                        }

                                        // The complete selection object is kept in the row so
                                        // later code can read it without rebuilding it from the
                                        // individual cells.
                                        this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_KeySelectionInfo].Value = pNewKeySelection;

                                        this.grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_SelectionEdited].Value = true;

                                        // Records on the editor that settings were changed, for
                                        // every matched row.
                                        this.settingsEdited = true;

                                        // The row is resized because its picture names and preview
                                        // may have changed.
                                        this.grdSelections.Rows[i].ChildBands[j].Rows[k].PerformAutoSize();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                retCode = GigaTouchGlobal.WriteException(excp);
            }

            // Resumes grid painting so that all the cell changes made above appear at once.
            this.grdSelections.EndUpdate();

            return retCode;
        }
    }
}
