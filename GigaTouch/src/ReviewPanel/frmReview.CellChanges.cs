/*
 * Keeps the check-box selections of a three-level review grid in step (machine rows at band 0,
 * group rows at band 1, item rows at band 2) and turns the finished selection into an import,
 * restore or export request. A user edit reaches CellChange, which cascades the new state down to
 * child rows and recomputes counts and tri-state values up to parent rows. CheckSendRestrains then
 * spreads the same state to linked groups of the first machine row. The shared initializing flag
 * acts as a re-entry guard: CellChange raises it while it works and lowers it at the end, and
 * CheckSendRestrains lowers and re-raises it around each nested call. When the positive button is
 * pressed in action mode, DoAction reads the Selected cells, marks Transfering at every level and
 * raises one event carrying the chosen file references.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GigaTouch.ReviewPanel
{
    public partial class frmReview : Form
    {
        #region Private Methods

        /// <summary>
        /// Looks up the grid position of an item by its group type, display name and id.
        /// FindGroupRow supplies the machine and group row indexes, and only the first child band
        /// of that group row is scanned for an item whose Name and ItemId both match. Any index
        /// that is not found stays -1. The return code shows whether an exception occurred, not
        /// whether the item was found, so callers must check pItemRowIndex against -1.
        /// </summary>
        private GigaTouchGlobal.RetCodes FindItemRow(ReviewManager.ReviewGroupType pType, string pItemName, int pItemId,
            out int pMMIRowIndex, out int pGroupRowIndex, out int pItemRowIndex)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // All three outputs start at -1, the "not found" value, so they are already set if
            // FindGroupRow fails or an exception ends the search early.
            pMMIRowIndex = -1;
            pGroupRowIndex = -1;
            pItemRowIndex = -1;

            try
            {
                // FindGroupRow can return Ok without finding the group. The next condition then
                // skips the scan, and the item index keeps its -1.
                retCode = FindGroupRow(pType, out pMMIRowIndex, out pGroupRowIndex);

                if (retCode == GigaTouchGlobal.RetCodes.Ok && pMMIRowIndex != -1 && pGroupRowIndex != -1)
                {
                    // The scan walks the item rows of the group's first child band in display
                    // order. The first match wins, so a second item with the same name and id is
                    // never reported.
                    for (int indRow = 0; indRow < this.grdReview.Rows[pMMIRowIndex].ChildBands[0].Rows[pGroupRowIndex].ChildBands[0].Rows.Count; indRow++)
                    {
                        // Rows with a DBNull name are skipped. Because && short-circuits, the
                        // ItemId cell is cast to int only for rows whose name already matches. The
                        // string comparison is the exact, case-sensitive string equality.
                        if (this.grdReview.Rows[pMMIRowIndex].ChildBands[0].Rows[pGroupRowIndex].ChildBands[0].Rows[indRow].Cells[columnName_Name].Value != DBNull.Value && (string)this.grdReview.Rows[pMMIRowIndex].ChildBands[0].Rows[pGroupRowIndex].ChildBands[0].Rows[indRow].Cells[columnName_Name].Value == pItemName
                            && (int)this.grdReview.Rows[pMMIRowIndex].ChildBands[0].Rows[pGroupRowIndex].ChildBands[0].Rows[indRow].Cells[columnName_ItemId].Value == pItemId)
                        {
                            pItemRowIndex = indRow;
                            break;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // The exception is logged, and the code that GigaTouchGlobal.WriteException
                // returns becomes this method's result. The out indexes keep whatever values they
                // had reached when the exception was thrown.
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Builds the transfer request from the current grid. Every item row whose Selected cell
        /// holds true is marked Transfering, added to the reference list, and makes its group and
        /// machine rows Transferring as well. Every other non-null item is marked not transferring.
        /// If at least one item was chosen, a single Import, Restore or Export event is raised
        /// according to this.operation. Nothing runs while the initializing guard is raised, so the
        /// method never acts on a half-updated grid.
        /// </summary>
        private void DoAction()
        {
            bool partial = true;
            bool groupHasSelectedItems = false;
            bool mmiHasSelectedItems = false;
            // One flag covers the whole request. It is never reset between machines, so once any
            // machine qualifies, the event asks for a reboot.
            bool needMachineReboot = false;
            // Stays null until the guard check passes. It is only passed on when at least one
            // reference was added.
            List<ReviewFileReference> reviewFileReference = null;

            try
            {
                // CellChange raises initializing while it cascades selections. Skipping here keeps
                // the request from being built from counts that are only partly updated.
                if (!this.initializing)
                {
                    reviewFileReference = new List<ReviewFileReference>();
                    // Outer loop over machine rows, then each machine's group bands and rows, then
                    // each group's item bands and rows. References are added in that order.
                    for (int indRowMMI = 0; indRowMMI < this.grdReview.Rows.Count; indRowMMI++)
                    {
                        // Reset for each machine, so a machine's Transfering reflects only its
                        // own items.
                        mmiHasSelectedItems = false;
                        // A row without child bands has no groups. It is still given a Transfering
                        // value further down, which will be false.
                        if (this.grdReview.Rows[indRowMMI].ChildBands != null)
                        {
                            for (int indBandGroup = 0; indBandGroup < this.grdReview.Rows[indRowMMI].ChildBands.Count; indBandGroup++)
                            {
                                for (int indRowGroup = 0; indRowGroup < this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows.Count; indRowGroup++)
                                {
                                    // Reset for each group, so a group's Transfering reflects only
                                    // its own items. It is set at the end of each group row
                                    // whether or not the row has child bands.
                                    groupHasSelectedItems = false;
                                    if (this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].ChildBands != null)
                                    {
                                        for (int indBandItem = 0; indBandItem < this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].ChildBands.Count; indBandItem++)
                                        {
                                            for (int indRowItem = 0; indRowItem < this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].ChildBands[indBandItem].Rows.Count; indRowItem++)
                                            {
                                                // Item rows whose Selected cell is DBNull are left
                                                // untouched. Their Transfering cell keeps its
                                                // previous value, and they never count toward their
                                                // group or machine.
                                                if (this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].ChildBands[indBandItem].Rows[indRowItem].Cells[columnName_Selected].Value != DBNull.Value)
                                                {
                                                    if ((bool)this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].ChildBands[indBandItem].Rows[indRowItem].Cells[columnName_Selected].Value || partial == false)
                                                    {
                                                        // Item-level Transfering records which rows were
                                                        // sent, so the grid can show them while the
                                                        // operation runs.
                                                        this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].ChildBands[indBandItem].Rows[indRowItem].Cells[columnName_Transfering].Value = true;

                                                        // Gruppo e MMI diventano "in trasferimento" se almeno un item è stato selezionato (non vale se non è stato selezionato nulla e vengono fatti i comandi per applicare)
                                                        groupHasSelectedItems = true;
                                                        // Set together with the group flag. A machine is
                                                        // transferring when any of its groups has at least
                                                        // one chosen item.
                                                        mmiHasSelectedItems = true;

                                                        // Aggiunge una referenza nella lista di operazioni
                                                        reviewFileReference.Add(
                                                            new ReviewFileReference(
                                                                (int)this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].ChildBands[indBandItem].Rows[indRowItem].Cells[columnName_ItemId].Value,
                                                                indRowItem,
                                                                (int)this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].Cells[columnName_GroupId].Value,
                                                                indRowGroup));

                                                        // The reboot is requested for an item whose RealName
                                                        // is exactly "Global.xml" and whose group is of type
                                                        // MMIInfo. A file with that name in any other group
                                                        // type does not trigger it.
                                                        if ((string)this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].ChildBands[indBandItem].Rows[indRowItem].Cells[columnName_RealName].Value == "Global.xml"
                                                                && (ReviewManager.ReviewGroupType)this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].Cells[columnName_Type].Value == ReviewManager.ReviewGroupType.MMIInfo)
                                                        {
                                                            needMachineReboot = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // An unselected item is explicitly cleared, so a
                                                        // Transfering value left from an earlier request
                                                        // does not stay on the row.
                                                        this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].ChildBands[indBandItem].Rows[indRowItem].Cells[columnName_Transfering].Value = false;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // The group's Transfering follows its items only. The group's
                                    // own Selected check state is not read here.
                                    if (groupHasSelectedItems)
                                    {
                                        this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].Cells[columnName_Transfering].Value = true;
                                    }
                                    else
                                    {
                                        this.grdReview.Rows[indRowMMI].ChildBands[indBandGroup].Rows[indRowGroup].Cells[columnName_Transfering].Value = false;
                                    }
                                }
                            }
                        }

                        // Imposta il flag trasferimento
                        if (mmiHasSelectedItems)
                        {
                            // Set after all of this machine's groups have been walked, because
                            // mmiHasSelectedItems is only final at that point.
                            this.grdReview.Rows[indRowMMI].Cells[columnName_Transfering].Value = true;
                        }
                        else
                        {
                            this.grdReview.Rows[indRowMMI].Cells[columnName_Transfering].Value = false;
                        }

                        // Assicura che il reboot della cassa sia fatto anche riceveremmo un elemento (il Global.xml) uguale all'attuale
                        if (needMachineReboot == false)
                        {
                            // A machine row whose own check box is Checked, meaning all of its
                            // groups are chosen, also asks for a reboot. The cast assumes
                            // machine-level Selected cells hold CheckState values, as CellChange
                            // writes them.
                            needMachineReboot = (CheckState)this.grdReview.Rows[indRowMMI].Cells[columnName_Selected].Value == CheckState.Checked;
                        }
                    }

                    // With no reference collected, no event is raised. The Transfering cells set
                    // above stay as written.
                    if (reviewFileReference.Count > 0)
                    {
                        // Parte -> invia i messaggi
                        switch (this.operation)
                        {
                            // Each branch raises its event with the same arguments: the reference
                            // list, the reboot flag and GigaTouchGlobal.CurrentPackage. Any other
                            // operation value raises nothing.
                            case ReviewManager.ReviewOperation.Import:
                                this.RequestReviewImport(this, new GigaTouchEventArgs.ReviewEventArgs(reviewFileReference, needMachineReboot, GigaTouchGlobal.CurrentPackage));
                                break;

                            case ReviewManager.ReviewOperation.Restore:
                                this.RequestReviewRestore(this, new GigaTouchEventArgs.ReviewEventArgs(reviewFileReference, needMachineReboot, GigaTouchGlobal.CurrentPackage));
                                break;

                            case ReviewManager.ReviewOperation.Export:
                                this.RequestReviewExport(this, new GigaTouchEventArgs.ReviewEventArgs(reviewFileReference, needMachineReboot, GigaTouchGlobal.CurrentPackage));
                                break;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // The return code of WriteException is dropped here, since this method returns
                // nothing. An exception part-way through can leave some Transfering cells updated
                // and others not.
                GigaTouchGlobal.WriteException(err);
            }
        }


        /// <summary>
        /// Forwards the grid's CellChange event to the shared handler with restraints on, so a user
        /// edit also propagates to linked groups.
        /// </summary>
        private void grdReview_CellChange(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            this.CellChange(e.Cell, true);
        }

        /// <summary>
        /// Applies one Selected-cell change to the grid and returns a RetCodes value. The band
        /// index of the changed row chooses the branch: band 0 cascades a machine state to all
        /// groups and items, band 1 cascades a group state to its items and recomputes the machine
        /// state, and band 2 updates the group and machine counts from one item. With
        /// pApplyRestrains false, no linked groups are touched; CheckSendRestrains passes false so
        /// that the propagation does not recurse. Changes to any other column, a null cell or a
        /// raised guard do nothing and return Ok.
        /// </summary>
        private GigaTouchGlobal.RetCodes CellChange(Infragistics.Win.UltraWinGrid.UltraGridCell pCell, bool pApplyRestrains)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Default value used when no branch sets it. The band-0 Unchecked case passes this
            // value unchanged to CheckSendRestrains.
            CheckState newState = CheckState.Indeterminate;

            try
            {
                // The guard turns nested calls into no-ops. Without it, a call made while values
                // are being set further down could start a second cascade over rows that are only
                // half updated.
                if (!this.initializing && pCell != null)
                {
                    // Raised before any cell is written. It is lowered at the end of this block
                    // and again in the catch handler.
                    this.initializing = true;

                    // Commits the edit still in progress on the cell, so the pCell.Value read
                    // below is the state just chosen by the user rather than the value from before
                    // the edit.
                    if (pCell.IsInEditMode && pCell.EditorResolved != null)
                    {
                        pCell.EditorResolved.ExitEditMode(true, true);
                    }

                    // Only the Selected column is handled. An edit to any other column passes
                    // straight to lowering the guard.
                    string cellColumnKey = pCell.Column.Key;

                    /// Colonna "Selezionato"

                    if (cellColumnKey == columnName_Selected)
                    {
                        // The band index gives the row level: 0 is a machine row, 1 a group row, 2
                        // an item row. Machine and group Selected cells hold CheckState values,
                        // while item Selected cells hold bools.
                        int bandLevel = pCell.Row.Band.Index;

                        /// Riga MMI

                        if (bandLevel == 0)
                        {
                            // On a machine row, ItemsCount_Selected counts the groups taking part,
                            // not the items. Each case rebuilds that count along with every
                            // group's and item's state.
                            switch ((CheckState)pCell.Value)
                            {
                                // Annullato
                                case CheckState.Unchecked:
                                    {
                                        // Unchecking a machine clears every group to Unchecked and
                                        // every item to false, with all counts set to zero.
                                        // Groups' OldSelected values are left as they were.
                                        pCell.Row.Cells[columnName_ItemsCount_Selected].Value = 0;

                                        if (pCell.Row.ChildBands != null)
                                        {
                                            for (int indChildBand = 0; indChildBand < pCell.Row.ChildBands.Count; indChildBand++)
                                            {
                                                for (int indGroupRow = 0; indGroupRow < pCell.Row.ChildBands[indChildBand].Rows.Count; indGroupRow++)
                                                {
                                                    pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_Selected].Value = CheckState.Unchecked;
                                                    pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_ItemsCount_Selected].Value = 0;

                                                    if (pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands != null)
                                                    {
                                                        for (int indChildItemsBand = 0; indChildItemsBand < pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands.Count; indChildItemsBand++)
                                                        {
                                                            for (int indRowItem = 0; indRowItem < pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands[indChildItemsBand].Rows.Count; indRowItem++)
                                                            {
                                                                // Items take bool false, unlike the CheckState
                                                                // values used on group rows. FormatItemRow refreshes
                                                                // each row's look after the value changes.
                                                                pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands[indChildItemsBand].Rows[indRowItem].Cells[columnName_Selected].Value = false;
                                                                this.FormatItemRow(pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands[indChildItemsBand].Rows[indRowItem]);
                                                            }
                                                        }
                                                    }

                                                    if (pApplyRestrains)
                                                    {
                                                        // In this branch, each cleared group also pushes the
                                                        // state to its linked groups. The other two
                                                        // machine-level cases do not call
                                                        // CheckSendRestrains.
                                                        this.CheckSendRestrains((ReviewManager.ReviewGroupType)pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_Type].Value, newState);
                                                    }

                                                    this.FormatGroupRow(pCell.Row.ChildBands[indChildBand].Rows[indGroupRow]);
                                                }

                                            }
                                        }
                                        break;
                                    }

                                // Ripristina la selezione originaria
                                case CheckState.Indeterminate:
                                    {
                                        // Indeterminate on a machine row restores the last
                                        // remembered selection. Each group and item takes back its
                                        // OldSelected value, and both counts are rebuilt from
                                        // those values.
                                        pCell.Row.Cells[columnName_ItemsCount_Selected].Value = 0;

                                        if (pCell.Row.ChildBands != null)
                                        {
                                            for (int indChildBand = 0; indChildBand < pCell.Row.ChildBands.Count; indChildBand++)
                                            {
                                                for (int indGroupRow = 0; indGroupRow < pCell.Row.ChildBands[indChildBand].Rows.Count; indGroupRow++)
                                                {
                                                    // OldSelected holds the state each group had before
                                                    // the machine-level override. The item loop below
                                                    // rebuilds this group's ItemsCount_Selected.
                                                    pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_Selected].Value = pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_OldSelected].Value;
                                                    pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_ItemsCount_Selected].Value = 0;

                                                    if (pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands != null)
                                                    {
                                                        for (int indChildItemsBand = 0; indChildItemsBand < pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands.Count; indChildItemsBand++)
                                                        {
                                                            for (int indRowItem = 0; indRowItem < pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands[indChildItemsBand].Rows.Count; indRowItem++)
                                                            {
                                                                pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands[indChildItemsBand].Rows[indRowItem].Cells[columnName_Selected].Value = pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands[indChildItemsBand].Rows[indRowItem].Cells[columnName_OldSelected].Value;
                                                                if ((bool)pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands[indChildItemsBand].Rows[indRowItem].Cells[columnName_OldSelected].Value)
                                                                {
                                                                    // The group count is the number of items whose
                                                                    // remembered selection is true. For example, old
                                                                    // values true, false and true give 2.
                                                                    pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_ItemsCount_Selected].Value = (int)pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_ItemsCount_Selected].Value + 1;
                                                                }

                                                                this.FormatItemRow(pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands[indChildItemsBand].Rows[indRowItem]);
                                                            }
                                                        }
                                                    }

                                                    // The machine count adds one for each group whose
                                                    // remembered state is not Unchecked. For example,
                                                    // groups remembered as Checked, Unchecked and
                                                    // Indeterminate give 2.
                                                    if ((CheckState)pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_OldSelected].Value != CheckState.Unchecked)
                                                    {
                                                        pCell.Row.Cells[columnName_ItemsCount_Selected].Value = (int)pCell.Row.Cells[columnName_ItemsCount_Selected].Value + 1;
                                                    }

                                                    this.FormatGroupRow(pCell.Row.ChildBands[indChildBand].Rows[indGroupRow]);
                                                }

                                            }
                                        }
                                        break;
                                    }

                                // Tutti
                                case CheckState.Checked:
                                    {
                                        // Checking a machine selects everything. The machine count
                                        // becomes its ItemsCount_Total, and each group's count
                                        // becomes that group's own total.
                                        pCell.Row.Cells[columnName_ItemsCount_Selected].Value = (int)pCell.Row.Cells[columnName_ItemsCount_Total].Value;

                                        if (pCell.Row.ChildBands != null)
                                        {
                                            for (int indChildBand = 0; indChildBand < pCell.Row.ChildBands.Count; indChildBand++)
                                            {
                                                for (int indGroupRow = 0; indGroupRow < pCell.Row.ChildBands[indChildBand].Rows.Count; indGroupRow++)
                                                {
                                                    pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_Selected].Value = CheckState.Checked;
                                                    pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_ItemsCount_Selected].Value = (int)pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].Cells[columnName_ItemsCount_Total].Value;
                                                    if (pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands != null)
                                                    {
                                                        for (int indChildItemsBand = 0; indChildItemsBand < pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands.Count; indChildItemsBand++)
                                                        {
                                                            for (int indRowItem = 0; indRowItem < pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands[indChildItemsBand].Rows.Count; indRowItem++)
                                                            {
                                                                pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands[indChildItemsBand].Rows[indRowItem].Cells[columnName_Selected].Value = true;
                                                                this.FormatItemRow(pCell.Row.ChildBands[indChildBand].Rows[indGroupRow].ChildBands[indChildItemsBand].Rows[indRowItem]);
                                                            }
                                                        }
                                                    }

                                                    this.FormatGroupRow(pCell.Row.ChildBands[indChildBand].Rows[indGroupRow]);
                                                }

                                            }
                                        }
                                        break;
                                    }
                            }

                            // Refreshes the machine row's appearance once, after all of its
                            // children have been rewritten.
                            this.FormatMMIRow(pCell.Row);

                        /// Riga CategoryGroup
                        }

                        else if (bandLevel == 1)
                        {
                            // Prima volta che viene cliccato dal nulla (annullato)
                            if ((CheckState)pCell.Row.Cells[columnName_OldSelected].Value == CheckState.Unchecked && (CheckState)pCell.Value != CheckState.Unchecked)
                            {
                                // A group switched on from Unchecked starts with all of its items
                                // counted, and adds one to the machine row's count of groups
                                // taking part.
                                pCell.Row.Cells[columnName_ItemsCount_Selected].Value = (int)pCell.Row.Cells[columnName_ItemsCount_Total].Value;
                                // The parent-count adjustments here and below compare the
                                // remembered OldSelected with the new value, so changes between
                                // Checked and Indeterminate leave the machine count alone.
                                pCell.Row.ParentRow.Cells[columnName_ItemsCount_Selected].Value = (int)pCell.Row.ParentRow.Cells[columnName_ItemsCount_Selected].Value + 1;
                            }

                            // Annullamento da uno stato selezionato
                            if ((CheckState)pCell.Row.Cells[columnName_OldSelected].Value != CheckState.Unchecked && (CheckState)pCell.Value == CheckState.Unchecked)
                            {
                                // Switching off a previously selected group removes one from the
                                // machine row's count of groups taking part and zeroes the group's
                                // own count.
                                pCell.Row.ParentRow.Cells[columnName_ItemsCount_Selected].Value = (int)pCell.Row.ParentRow.Cells[columnName_ItemsCount_Selected].Value - 1;
                                pCell.Row.Cells[columnName_ItemsCount_Selected].Value = 0;
                            }

                            // The state from before this click is kept because OldSelected is
                            // overwritten on the next line and is needed again for the check on
                            // Checked further down.
                            CheckState oldSelectedCopy = (CheckState)pCell.Row.Cells[columnName_OldSelected].Value;
                            // OldSelected now remembers the value the user set. A later
                            // Indeterminate restore at machine level brings this group back to it.
                            pCell.Row.Cells[columnName_OldSelected].Value = (CheckState)pCell.Value;

                            // Se uno stato selezionato è stato annullato -> volta indietro tutte le selezioni
                            if ((int)pCell.Row.ParentRow.Cells[columnName_ItemsCount_Selected].Value == 0)
                            {
                                // With no group taking part anywhere on this machine, the positive
                                // button is disabled and the machine becomes Unchecked.
                                this.cmdPositive.Enabled = false;
                                newState = CheckState.Unchecked;
                            }
                            // Elementi selezionati presenti -> abilita il pulsante OK e posiziona lo stato a checked o indeterminate
                            else
                            {
                                this.cmdPositive.Enabled = true;
                                // The machine state follows its group count. For example, a total
                                // of 5 gives Checked at 5 of 5, and Indeterminate at 1 to 4.
                                if ((int)pCell.Row.ParentRow.Cells[columnName_ItemsCount_Selected].Value == (int)pCell.Row.ParentRow.Cells[columnName_ItemsCount_Total].Value)
                                {
                                    newState = CheckState.Checked;
                                }
                                else
                                {
                                    newState = CheckState.Indeterminate;
                                }
                            }

                            // The machine state is set from the counts above, before the group's
                            // own value may be replaced below.
                            pCell.Row.ParentRow.Cells[columnName_Selected].Value = newState;

                            // Seleziona tutti gli elementi disponibili
                            if (oldSelectedCopy == CheckState.Checked)
                            {
                                // Leaving Checked does not go straight to the user's value. The
                                // group becomes Indeterminate if any item row has CanBeSelected
                                // true, and Unchecked otherwise. The break only ends the scan of
                                // the current band.
                                newState = CheckState.Unchecked;

                                if (pCell.Row.ChildBands != null)
                                {
                                    for (int indBandItem = 0; indBandItem < pCell.Row.ChildBands.Count; indBandItem++)
                                    {
                                        if (pCell.Row.ChildBands[indBandItem].Rows != null)
                                        {
                                            for (int indRowItem = 0; indRowItem < pCell.Row.ChildBands[indBandItem].Rows.Count; indRowItem++)
                                            {
                                                if ((bool)pCell.Row.ChildBands[indBandItem].Rows[indRowItem].Cells[columnName_CanBeSelected].Value == true)
                                                {
                                                    newState = CheckState.Indeterminate;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                                // Overwrites the value the user clicked. The guard is still
                                // raised, so CellChange does nothing further for this cell.
                                pCell.Value = newState;
                            }

                            // Cascades the group's final state to its item rows and resets the
                            // group's item count to match.
                            switch ((CheckState)pCell.Value)
                            {
                                // Annullato
                                case CheckState.Unchecked:
                                    {
                                        // Unchecked sets the group count to zero and every item to
                                        // false.
                                        pCell.Row.Cells[columnName_ItemsCount_Selected].Value = 0;

                                        if (pCell.Row.ChildBands != null)
                                        {
                                            for (int indChildItemsBand = 0; indChildItemsBand < pCell.Row.ChildBands.Count; indChildItemsBand++)
                                            {
                                                for (int indRowItem = 0; indRowItem < pCell.Row.ChildBands[indChildItemsBand].Rows.Count; indRowItem++)
                                                {
                                                    pCell.Row.ChildBands[indChildItemsBand].Rows[indRowItem].Cells[columnName_Selected].Value = false;
                                                    this.FormatItemRow(pCell.Row.ChildBands[indChildItemsBand].Rows[indRowItem]);
                                                }
                                            }
                                        }
                                        break;
                                    }

                                // Ripristina la selezione originaria
                                case CheckState.Indeterminate:
                                    {
                                        if (pCell.Row.ChildBands != null)
                                        {
                                            for (int indChildItemsBand = 0; indChildItemsBand < pCell.Row.ChildBands.Count; indChildItemsBand++)
                                            {
                                                // The count is reset at the start of each item band
                                                // and then rebuilt from the items' remembered
                                                // OldSelected values, in the same way as at machine
                                                // level.
                                                pCell.Row.Cells[columnName_ItemsCount_Selected].Value = 0;

                                                for (int indRowItem = 0; indRowItem < pCell.Row.ChildBands[indChildItemsBand].Rows.Count; indRowItem++)
                                                {
                                                    // Each item returns to its own remembered bool, and
                                                    // every true adds one to the group count.
                                                    pCell.Row.ChildBands[indChildItemsBand].Rows[indRowItem].Cells[columnName_Selected].Value = pCell.Row.ChildBands[indChildItemsBand].Rows[indRowItem].Cells[columnName_OldSelected].Value;
                                                    if ((bool)pCell.Row.ChildBands[indChildItemsBand].Rows[indRowItem].Cells[columnName_OldSelected].Value)
                                                    {
                                                        pCell.Row.Cells[columnName_ItemsCount_Selected].Value = (int)pCell.Row.Cells[columnName_ItemsCount_Selected].Value + 1;
                                                    }
                                                    this.FormatItemRow(pCell.Row.ChildBands[indChildItemsBand].Rows[indRowItem]);
                                                }
                                            }
                                        }
                                        break;
                                    }

                                // Selezionato
                                case CheckState.Checked:
                                    {
                                        // Checked sets the group count to its total and every item
                                        // to true.
                                        pCell.Row.Cells[columnName_ItemsCount_Selected].Value = (int)pCell.Row.Cells[columnName_ItemsCount_Total].Value;

                                        if (pCell.Row.ChildBands != null)
                                        {
                                            for (int indChildItemsBand = 0; indChildItemsBand < pCell.Row.ChildBands.Count; indChildItemsBand++)
                                            {
                                                for (int indRowItem = 0; indRowItem < pCell.Row.ChildBands[indChildItemsBand].Rows.Count; indRowItem++)
                                                {
                                                    pCell.Row.ChildBands[indChildItemsBand].Rows[indRowItem].Cells[columnName_Selected].Value = true;
                                                    this.FormatItemRow(pCell.Row.ChildBands[indChildItemsBand].Rows[indRowItem]);
                                                }
                                            }
                                        }
                                        break;
                                    }
                            }

                            // Both levels are refreshed because this branch changes the group's
                            // items and the machine row's state.
                            this.FormatGroupRow(pCell.Row);
                            this.FormatMMIRow(pCell.Row.ParentRow);

                            if (pApplyRestrains == true)
                            {
                                // Linked groups receive the group's final value, which may differ
                                // from the one the user clicked.
                                this.CheckSendRestrains((ReviewManager.ReviewGroupType)pCell.Row.Cells[columnName_Type].Value, (CheckState)pCell.Value);
                            }

                        /// Riga ItemsGroup
                        }

                        else if (bandLevel == 2)
                        {
                            // Storing the item's bool lets a later Indeterminate restore at group
                            // or machine level bring this item back as it was.
                            pCell.Row.Cells[columnName_OldSelected].Value = (bool)pCell.Value;

                            // Aggiorna le selezioni
                            pCell.Row.ParentRow.Cells[columnName_ItemsCount_Selected].Value = (int)pCell.Row.ParentRow.Cells[columnName_ItemsCount_Selected].Value + (((bool)pCell.Value == true) ? 1 : -1);
                            // The group's new state follows its item count. For example, with a
                            // total of 4, a count rising from 3 to 4 gives Checked, and one
                            // dropping to 0 gives Unchecked.
                            if ((int)pCell.Row.ParentRow.Cells[columnName_ItemsCount_Selected].Value == 0)
                            {
                                newState = CheckState.Unchecked;
                            }
                            else if ((int)pCell.Row.ParentRow.Cells[columnName_ItemsCount_Selected].Value == (int)pCell.Row.ParentRow.Cells[columnName_ItemsCount_Total].Value)
                            {
                                newState = CheckState.Checked;
                            }
                            else
                            {
                                newState = CheckState.Indeterminate;
                            }

                            // Machine-level bookkeeping and linked-group propagation only happen
                            // when the group's state actually changes. An item toggle inside a
                            // group that stays Indeterminate updates only the item and group
                            // counts.
                            if ((CheckState)pCell.Row.ParentRow.Cells[columnName_Selected].Value != newState)
                            {
                                // The machine row counts the groups taking part: a group dropping
                                // to Unchecked removes one, a group leaving Unchecked adds one, and
                                // a change between Checked and Indeterminate leaves the count.
                                pCell.Row.ParentRow.ParentRow.Cells[columnName_ItemsCount_Selected].Value = (int)pCell.Row.ParentRow.ParentRow.Cells[columnName_ItemsCount_Selected].Value + (newState == CheckState.Unchecked ? -1 : ((CheckState)pCell.Row.ParentRow.Cells[columnName_Selected].Value == CheckState.Unchecked ? 1 : 0));
                                // Same rule as for group clicks: zero groups taking part disables
                                // the positive button, and a full count makes the machine Checked.
                                if ((int)pCell.Row.ParentRow.ParentRow.Cells[columnName_ItemsCount_Selected].Value == 0)
                                {
                                    this.cmdPositive.Enabled = false;
                                    pCell.Row.ParentRow.ParentRow.Cells[columnName_Selected].Value = CheckState.Unchecked;
                                }
                                else
                                {
                                    this.cmdPositive.Enabled = true;
                                    if ((int)pCell.Row.ParentRow.ParentRow.Cells[columnName_ItemsCount_Selected].Value == (int)pCell.Row.ParentRow.ParentRow.Cells[columnName_ItemsCount_Total].Value)
                                    {
                                        pCell.Row.ParentRow.ParentRow.Cells[columnName_Selected].Value = CheckState.Checked;
                                    }
                                    else
                                    {
                                        pCell.Row.ParentRow.ParentRow.Cells[columnName_Selected].Value = CheckState.Indeterminate;
                                    }
                                }

                                // The machine row is formatted before the group cells are updated,
                                // since formatting reads only its own row.
                                this.FormatMMIRow(pCell.Row.ParentRow.ParentRow);

                                // Both Selected and OldSelected take the derived state, so a later
                                // machine-level restore returns this group to it.
                                pCell.Row.ParentRow.Cells[columnName_Selected].Value = newState;
                                pCell.Row.ParentRow.Cells[columnName_OldSelected].Value = newState;

                                if (pApplyRestrains == true)
                                {
                                    // The group's derived state is passed on, not the item's
                                    // value.
                                    this.CheckSendRestrains((ReviewManager.ReviewGroupType)pCell.Row.ParentRow.Cells[columnName_Type].Value, newState);
                                }

                                // Aggiorna l'evidenziazione dello stato del gruppo
                                this.FormatGroupRow(pCell.Row.ParentRow);
                            }

                            // Aggiorna l'evidenziazione dello stato dell'elemento
                            this.FormatItemRow(pCell.Row);
                        }
                    }

                    // The guard is lowered only after every cascade and nested call in this block
                    // has finished.
                    this.initializing = false;
                }
            }
            catch (Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
                // An exception can only come after the guard was raised above, so it is lowered
                // here too; otherwise every later cell change and action would do nothing.
                this.initializing = false;
            }

            // Ok unless an exception was logged, in which case it is the code returned by
            // WriteException.
            return retCode;
        }

        /// <summary>
        /// Applies the linked-group rules. For a standard user, or when
        /// KeepDatabaseModulesTogheterOnNetwork is set, groups in the database-and-pictures set
        /// move together, and so do the two playlist types. Each other group of the same set on the
        /// first machine row gets pNewState and is cascaded through CellChange without restraints,
        /// so propagation stops after one level. A group type outside both sets changes nothing.
        /// Callers run inside CellChange with the guard raised, and this method leaves it raised on
        /// return.
        /// </summary>
        public void CheckSendRestrains(ReviewManager.ReviewGroupType pGroupType, CheckState pNewState)
        {
            ReviewManager.ReviewGroupType reviewType = ReviewManager.ReviewGroupType.Unknown;

            try
            {
                // A super user with the setting off may pick these groups independently. Both
                // linked sets are skipped then.
                if (Program.SuperUser == false || Program.UserConfig.KeepDatabaseModulesTogheterOnNetwork)
                {
                    // Database e tutti gli oggetti dipendenti:
                    //
                    // - ProductInfo e immagini prodotti
                    // - ProductSelection con immagini prodotti
                    // - CategorySettings e immagini categorie
                    // - PromotionSettings e immagini promozioni
                    // - Planograms
                    if (pGroupType == ReviewManager.ReviewGroupType.DatabaseInfo
                        || pGroupType == ReviewManager.ReviewGroupType.ProductInfoPictures
                        || pGroupType == ReviewManager.ReviewGroupType.ProductSelectionPictures
                        || pGroupType == ReviewManager.ReviewGroupType.ProductSettings
                        || pGroupType == ReviewManager.ReviewGroupType.CategorySettings
                        || pGroupType == ReviewManager.ReviewGroupType.CategoryPictures
                        || pGroupType == ReviewManager.ReviewGroupType.PromotionSettings
                        || pGroupType == ReviewManager.ReviewGroupType.PromotionPictures
                        || pGroupType == ReviewManager.ReviewGroupType.Planograms
                        )
                    {
                        // Only the first machine row's groups are updated, whichever machine the
                        // triggering group belongs to.
                        for (int indChildBand = 0; indChildBand < this.grdReview.Rows[0].ChildBands.Count; indChildBand++)
                        {
                            for (int indRowGroup = 0; indRowGroup < this.grdReview.Rows[0].ChildBands[indChildBand].Rows.Count; indRowGroup++)
                            {
                                reviewType = (ReviewManager.ReviewGroupType)this.grdReview.Rows[0].ChildBands[indChildBand].Rows[indRowGroup].Cells[columnName_Type].Value;

                                // The group that triggered the call is skipped, because its own
                                // CellChange is already handling it.
                                if (pGroupType != reviewType)
                                {
                                    if (reviewType == ReviewManager.ReviewGroupType.DatabaseInfo
                                        || reviewType == ReviewManager.ReviewGroupType.ProductInfoPictures
                                        || reviewType == ReviewManager.ReviewGroupType.ProductSelectionPictures
                                        || reviewType == ReviewManager.ReviewGroupType.ProductSettings
                                        || reviewType == ReviewManager.ReviewGroupType.CategorySettings
                                        || reviewType == ReviewManager.ReviewGroupType.CategoryPictures
                                        || reviewType == ReviewManager.ReviewGroupType.PromotionSettings
                                        || reviewType == ReviewManager.ReviewGroupType.PromotionPictures
                                        || reviewType == ReviewManager.ReviewGroupType.Planograms
                                        )
                                    {
                                        // The value is written before the nested call, since
                                        // CellChange reads the new state from the cell.
                                        this.grdReview.Rows[0].ChildBands[indChildBand].Rows[indRowGroup].Cells[columnName_Selected].Value = pNewState;
                                        // The calling CellChange has raised the guard, so it is
                                        // lowered here; otherwise the nested call would return
                                        // without cascading.
                                        initializing = false;
                                        // false keeps the nested call from calling
                                        // CheckSendRestrains again, which would otherwise revisit
                                        // the same set of groups.
                                        this.CellChange(this.grdReview.Rows[0].ChildBands[indChildBand].Rows[indRowGroup].Cells[columnName_Selected], false);
                                        // Raised again so that the outer CellChange keeps its
                                        // guard for the rest of its work.
                                        initializing = true;
                                    }
                                }
                            }
                        }
                    }

                    // Checked independently of the database set: the direct and rotation playlist
                    // groups take the same state as each other.
                    if (pGroupType == ReviewManager.ReviewGroupType.PlaylistDirect
                        || pGroupType == ReviewManager.ReviewGroupType.PlaylistRotation
                        )
                    {
                        // Same nested update as above, with the same lowering and raising of the
                        // guard around each CellChange call.
                        for (int indChildBand = 0; indChildBand < this.grdReview.Rows[0].ChildBands.Count; indChildBand++)
                        {
                            for (int indRowGroup = 0; indRowGroup < this.grdReview.Rows[0].ChildBands[indChildBand].Rows.Count; indRowGroup++)
                            {
                                reviewType = (ReviewManager.ReviewGroupType)this.grdReview.Rows[0].ChildBands[indChildBand].Rows[indRowGroup].Cells[columnName_Type].Value;

                                if (pGroupType != reviewType)
                                {
                                    if (reviewType == ReviewManager.ReviewGroupType.PlaylistDirect
                                        || reviewType == ReviewManager.ReviewGroupType.PlaylistRotation
                                        )
                                    {
                                        this.grdReview.Rows[0].ChildBands[indChildBand].Rows[indRowGroup].Cells[columnName_Selected].Value = pNewState;
                                        initializing = false;
                                        this.CellChange(this.grdReview.Rows[0].ChildBands[indChildBand].Rows[indRowGroup].Cells[columnName_Selected], false);
                                        initializing = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        #endregion


        #region Implements UI event handlers

        /// <summary>
        /// The positive button has three roles. In action mode while closing is not allowed, it
        /// builds and sends the transfer request. When closing is allowed, it closes the form with
        /// OK. Otherwise it reports an OK press to listeners of ReviewSummaryFormButtonPressed.
        /// </summary>
        private void cmdPositive_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing takes priority: with allowClosure true, the button closes the form even
                // in action mode.
                if (this.formMode == ReviewFormMode.Action && this.allowClosure == false)
                {
                    this.DoAction();
                }
                else
                {
                    if (this.allowClosure == true)
                    {
                        this.DialogResult = DialogResult.OK;
                        this.HideForm();
                    }
                    else
                    {
                        // Leaves the outcome to the subscribers, and the form stays open from
                        // here.
                        this.ReviewSummaryFormButtonPressed(this, new GigaTouchEventArgs.ReviewSummaryFormButtonPressedEventArgs(DialogResult.OK));
                    }
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        #endregion
    }
}
