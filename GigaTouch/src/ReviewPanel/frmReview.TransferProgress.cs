/*
 * Tracks a file transfer in the grdReview grid, whose top band holds MMI rows, each with group
 * rows in ChildBands[0] and item rows in the group rows' ChildBands[0]. Before a run, the two
 * Prepare methods reset group and item rows: they zero counters, set results to Unknown and hide
 * rows that take no part. During the run, the item Started, Updated and Terminated calls drive the
 * matching group and MMI methods. An item start opens its group and MMI on their first item, and
 * an item end bumps Ok or Error and Ended, closing the group or MMI once Ended reaches
 * Transfering. The lastUsed indices and lastUsedItem are shared state set by TransferStarted_Item
 * and read by every later call, so a file's start must precede its updates and end.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.Interop;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Documents.Excel;

namespace GigaTouch.ReviewPanel
{
    public partial class frmReview : System.Windows.Forms.Form
    {
        /// <summary>
        /// Resets one group row before a run, so the counters that TransferTerminated_Item
        /// increments start from zero. It also leaves Unknown in the result cell, which
        /// TransferStarted_Item tests to spot the group's first started item. A null row does
        /// nothing and returns Ok; any exception is caught and its code from
        /// GigaTouchGlobal.WriteException is returned instead.
        /// </summary>
        private GigaTouchGlobal.RetCodes PrepareGroupRowForTransfer(
            UltraGridRow pRow,
            Int32 pTransferingItemCountForGroup)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pRow != null)
                {
                    // Puts back the standard colours in case an earlier run left result-specific
                    // formatting on the result text and percentage cells.
                    pRow.Cells[columnName_TransferResultString].Appearance.ForeColor =
                        GigaTouchGlobal.colorFore_Standard_Available;

                    pRow.Cells[columnName_TransferPercentage].Appearance.BackColor =
                        GigaTouchGlobal.colorBack1_Standard_Available;
                    pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2 =
                        GigaTouchGlobal.colorBack2_Standard_Available;
                    pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor =
                        GigaTouchGlobal.colorFore_Standard_Selected;
                    pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor =
                        GigaTouchGlobal.colorBack1_Standard_Selected;
                    pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2 =
                        GigaTouchGlobal.colorBack2_Standard_Selected;
                    pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor =
                        GigaTouchGlobal.colorFore_Standard_Selected;
                    pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor =
                        GigaTouchGlobal.colorBack1_Standard_Selected;
                    pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2 =
                        GigaTouchGlobal.colorBack2_Standard_Selected;

                    // pTransferingItemCountForGroup becomes the target that the Ended count is
                    // compared with. For example, with 3 here, the group closes on the third ended
                    // item and shows 2/3 as 0.666… in between.
                    pRow.Cells[columnName_ItemsCount_Transfering].Value = pTransferingItemCountForGroup;
                    pRow.Cells[columnName_ItemsCount_Started].Value = 0;
                    pRow.Cells[columnName_ItemsCount_Ended].Value = 0;
                    pRow.Cells[columnName_ItemsCount_Ok].Value = 0;
                    pRow.Cells[columnName_ItemsCount_Warning].Value = 0;
                    pRow.Cells[columnName_ItemsCount_Error].Value = 0;
                    pRow.Cells[columnName_TransferPercentage].Value = 0.0m;
                    // Unknown, rather than Processing, marks the group as not yet started, so the
                    // first item start in it triggers TransferStarted_Group.
                    pRow.Cells[columnName_TransferResult].Value = GigaTouchGlobal.RetCodes.Unknown;
                    pRow.Cells[columnName_TransferResultString].Value =
                        GigaTouchGlobal.RetCodesToString(GigaTouchGlobal.RetCodes.Unknown);

                    // A group with no items to send is flagged as not transferring and hidden, so
                    // only groups taking part stay visible during the run.
                    if (pTransferingItemCountForGroup > 0)
                    {
                        pRow.Cells[columnName_Transfering].Value = true;
                    }
                    else
                    {
                        pRow.Cells[columnName_Transfering].Value = false;
                        pRow.Hidden = true;
                    }
                }
            }
            catch (Exception exc)
            {
                // Swallows the exception and returns the code from WriteException, so a failed
                // reset is reported to the caller instead of aborting it.
                ret = GigaTouchGlobal.WriteException(exc);
            }

            return ret;
        }

        /// <summary>
        /// Resets one item row before a run and reports through pNeedToTransfer whether the row's
        /// Transfering cell is true. Rows not taking part are hidden, and a null row leaves the
        /// flag false and returns Ok.
        /// </summary>
        private GigaTouchGlobal.RetCodes PrepareItemRowForTransfer(
            UltraGridRow pRow,
            out bool pNeedToTransfer)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            // Set before the try so the out parameter has a value on every path, including a null
            // row, a DBNull cell or an exception.
            pNeedToTransfer = false;

            try
            {
                if (pRow != null)
                {
                    // A DBNull Transfering cell skips the reset entirely; pNeedToTransfer stays
                    // false and the row ends up hidden below.
                    if (pRow.Cells[columnName_Transfering].Value != DBNull.Value)
                    {
                        pRow.Cells[columnName_TransferResultString].Appearance.ForeColor =
                            GigaTouchGlobal.colorFore_Standard_Available;

                        pRow.Cells[columnName_TransferPercentage].Appearance.BackColor =
                            GigaTouchGlobal.colorBack1_Standard_Available;
                        pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2 =
                            GigaTouchGlobal.colorBack2_Standard_Available;
                        pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor =
                            GigaTouchGlobal.colorFore_Standard_Selected;
                        pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor =
                            GigaTouchGlobal.colorBack1_Standard_Selected;
                        pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2 =
                            GigaTouchGlobal.colorBack2_Standard_Selected;
                        pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor =
                            GigaTouchGlobal.colorFore_Standard_Selected;
                        pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor =
                            GigaTouchGlobal.colorBack1_Standard_Selected;
                        pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2 =
                            GigaTouchGlobal.colorBack2_Standard_Selected;

                        // Cast straight to Boolean; a cell holding some other type throws, which
                        // is caught below with pNeedToTransfer still false and the row left as it
                        // was.
                        pNeedToTransfer = (Boolean)pRow.Cells[columnName_Transfering].Value;
                        pRow.Cells[columnName_TransferPercentage].Value = 0.0m;
                        pRow.Cells[columnName_TransferResult].Value = GigaTouchGlobal.RetCodes.Unknown;
                        pRow.Cells[columnName_TransferResultString].Value =
                            GigaTouchGlobal.RetCodesToString(GigaTouchGlobal.RetCodes.Unknown);
                    }

                    // Runs whenever the row is non-null, so both a DBNull cell and a false value
                    // hide the item.
                    pRow.Hidden = !pNeedToTransfer;
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }

            return ret;
        }

        /// <summary>
        /// Marks a file as started. It closes the previously used row if the file differs, locates
        /// the new file's row into the lastUsed indices, and increments Started on the MMI and
        /// group rows. It then opens the MMI and group on their first item and sets the item to
        /// Processing, which TransferTerminated_Item requires before it will count the item.
        /// </summary>
        public GigaTouchGlobal.RetCodes TransferStarted_Item(ReviewFile pItem)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Called from another thread, the method re-enters itself on the form's UI thread
                // through Control.Invoke. That call waits for the result and returns it as object,
                // hence the cast.
                if (this.InvokeRequired)
                {
                    TransferStarted_ItemCallback d = new TransferStarted_ItemCallback(this.TransferStarted_Item);

                    ret = (GigaTouchGlobal.RetCodes)this.Invoke(d, new object[] { pItem });
                }
                else
                {
                    if (pItem != null)
                    {
                        // A start for a file other than the one at the last-used indices first
                        // closes that previous row with that file's own result, so its counts and
                        // the panel and group totals are finished before the indices move on.
                        // TransferTerminated_Item acts only on a row still marked Processing, so
                        // a row that is already closed is not counted twice.
                        if (lastUsedGroupRowIndex != -1 &&
                            lastUsedItemRowIndex != -1 &&
                            (String)grdReview.Rows[lastUsedMMIRowIndex].
                            ChildBands[0].Rows[lastUsedGroupRowIndex].ChildBands[0].
                            Rows[lastUsedItemRowIndex].Cells[columnName_Name].Value != pItem.Name_Shown)
                        {
                            // lastUsedItem, not pItem, is passed because the row being closed
                            // belongs to the earlier file and must record that file's
                            // TransferResult.
                            ret = TransferTerminated_Item(lastUsedItem);
                        }

                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // FindItemRow writes all three lastUsed indices through out
                            // parameters, so from here on every other method in this file acts on
                            // the new file's row.
                            ret = FindItemRow(
                                pItem.ParentGroupType,
                                pItem.Name_Shown,
                                pItem.Id,
                                out lastUsedMMIRowIndex,
                                out lastUsedGroupRowIndex,
                                out lastUsedItemRowIndex);
                            // Stored even though the row update below might not run, so a later
                            // start of a different file can close this one through
                            // TransferTerminated_Item.
                            lastUsedItem = pItem;
                        }

                        // Every grid access below indexes with the lastUsed values, so a row that
                        // was not found (index -1) skips all counting and formatting.
                        if (ret == GigaTouchGlobal.RetCodes.Ok &&
                            lastUsedMMIRowIndex != -1 &&
                            lastUsedGroupRowIndex != -1 &&
                            lastUsedMMIRowIndex != -1)
                        {
                            // Raised while cells are written and cleared after the try block, so
                            // it is reset even when an exception was caught.
                            initializing = true;

                            //MMI            
                            grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Started].Value =
                                (Int32)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Started].Value + 1;

                            // The MMI's Started count is incremented first. Only while its result
                            // is still Unknown, which is on its first started item, is it switched
                            // to Processing and the progress bar reset.
                            if ((GigaTouchGlobal.RetCodes)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_TransferResult].Value ==
                                GigaTouchGlobal.RetCodes.Unknown)
                            {
                                TransferStarted_MMI();
                            }

                            //Group
                            grdReview.Rows[lastUsedMMIRowIndex].
                                ChildBands[0].Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Started].Value =
                                (Int32)grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Started].Value + 1;

                            // The same first-item test for the group. A group is opened once per
                            // run, and later items only add to its Started count.
                            if ((GigaTouchGlobal.RetCodes)grdReview.Rows[lastUsedMMIRowIndex].
                                ChildBands[0].Rows[lastUsedGroupRowIndex].Cells[columnName_TransferResult].Value ==
                                GigaTouchGlobal.RetCodes.Unknown)
                            {
                                TransferStarted_Group();
                            }

                            //Item
                            grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].
                                ChildBands[0].Rows[lastUsedItemRowIndex].Selected = true;
                            // Clears any value left over from the run's preparation before
                            // TransferUpdated_Item starts writing this file's progress.
                            grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].
                                ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_TransferPercentage].Value =
                                    0.0m;
                            // Processing is the state TransferTerminated_Item checks, so an item
                            // is counted as ended only after passing through here.
                            grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].
                                ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_TransferResult].Value =
                                    GigaTouchGlobal.RetCodes.Processing;
                            grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].
                                ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_TransferResultString].Value =
                                GigaTouchGlobal.RetCodesToString(GigaTouchGlobal.RetCodes.Processing);

                            // Formatting runs from item up to MMI and stops at the first call that
                            // does not return Ok.
                            ret = FormatItemRow(grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                Rows[lastUsedGroupRowIndex].ChildBands[0].Rows[lastUsedItemRowIndex]);
                            if (ret == GigaTouchGlobal.RetCodes.Ok)
                            {
                                ret = FormatGroupRow(grdReview.Rows[lastUsedMMIRowIndex].
                                    ChildBands[0].Rows[lastUsedGroupRowIndex]);
                            }
                            if (ret == GigaTouchGlobal.RetCodes.Ok)
                            {
                                ret = FormatMMIRow(grdReview.Rows[lastUsedMMIRowIndex]);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }

            // Cleared outside the try so that neither an exception nor an early failure leaves the
            // flag set.
            initializing = false;

            return ret;
        }

        /// <summary>
        /// Copies the file's TransferPercentage into the percentage cell of the row chosen by the
        /// last TransferStarted_Item. The file is not compared with that row, so progress for
        /// another file would land on the current row. No row formatting is redone here.
        /// </summary>
        public GigaTouchGlobal.RetCodes TransferUpdated_Item(ReviewFile pItem)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.InvokeRequired)
                {
                    TransferUpdated_ItemCallback d = new TransferUpdated_ItemCallback(this.TransferUpdated_Item);

                    ret = (GigaTouchGlobal.RetCodes)this.Invoke(d, new object[] { pItem });
                }
                else
                {
                    // Does nothing until TransferStarted_Item has set the indices or when pItem is
                    // null, and still returns Ok.
                    if (lastUsedMMIRowIndex != -1 &&
                        lastUsedGroupRowIndex != -1 &&
                        lastUsedMMIRowIndex != -1 &&
                        pItem != null)
                    {
                        initializing = true;

                        // This is the same cell that TransferStarted_Item sets to 0.0m and
                        // TransferTerminated_Item sets to 1.0m on completion.
                        grdReview.Rows[lastUsedMMIRowIndex].
                            ChildBands[0].Rows[lastUsedGroupRowIndex].
                            ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_TransferPercentage].Value =
                            pItem.TransferPercentage;
                    }
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }

            initializing = false;

            return ret;
        }

        /// <summary>
        /// Closes the current item row. It acts only if that row's result is still Processing, so
        /// repeating the call, or the call from TransferStarted_Item for an already closed row,
        /// adds nothing. It updates the MMI and group counters, marks the file as sent in the grid
        /// and in CurrentPackage.ReviewPackage, and reformats the three rows.
        /// </summary>
        public GigaTouchGlobal.RetCodes TransferTerminated_Item(ReviewFile pItem)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.InvokeRequired)
                {
                    TransferTerminated_ItemCallback d = new TransferTerminated_ItemCallback(
                        this.TransferTerminated_Item);

                    ret = (GigaTouchGlobal.RetCodes)this.Invoke(d, new object[] { pItem });
                }
                else
                {
                    if (lastUsedMMIRowIndex != -1 &&
                        lastUsedGroupRowIndex != -1 &&
                        lastUsedMMIRowIndex != -1 &&
                        pItem != null)
                    {
                        // Held while the counters and row cells are written; it is cleared after
                        // the try, even on an exception.
                        initializing = true;

                        //Item
                        if ((GigaTouchGlobal.RetCodes)grdReview.Rows[lastUsedMMIRowIndex].
                            ChildBands[0].Rows[lastUsedGroupRowIndex].ChildBands[0].
                            Rows[lastUsedItemRowIndex].Cells[columnName_TransferResult].Value ==
                            GigaTouchGlobal.RetCodes.Processing)
                        {
                            // The result comes from pItem, while the row comes from the lastUsed
                            // indices; callers must pass the file that those indices point at.
                            GigaTouchGlobal.RetCodes transferResult = pItem.TransferResult;
                            // Only Ok counts as success; every other result, whatever its value,
                            // is added to the Error count of both the MMI and the group.
                            if (transferResult == GigaTouchGlobal.RetCodes.Ok)
                            {
                                grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Ok].Value =
                                    (Int32)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Ok].Value + 1;

                                grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                    Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Ok].Value =
                                    (Int32)grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                    Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Ok].Value + 1;
                            }
                            else
                            {
                                grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Error].Value =
                                    (Int32)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Error].Value + 1;
                                grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                    Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Error].Value =
                                    (Int32)grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                    Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Error].Value + 1;
                            }

                            if (ret == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // Ended is incremented before the comparison. For example, with
                                // Transfering 4, the fourth ended item makes 4 == 4 and closes the
                                // MMI, while the first three only update its percentage.
                                grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Ended].Value =
                                    (Int32)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Ended].Value + 1;
                                // An equality test, so an Ended count that passes Transfering
                                // without matching it never triggers TransferTerminated_MMI.
                                if ((Int32)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Ended].Value ==
                                    (Int32)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Transfering].Value)
                                {
                                    ret = TransferTerminated_MMI();
                                }
                                else
                                {
                                    ret = TransferUpdated_MMI();
                                }
                            }

                            if (ret == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // The group gets the same treatment against its own Transfering
                                // count. With 2 items in the group, the second end calls
                                // TransferTerminated_Group, which turns any Error count into Fail.
                                grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                    Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Ended].Value =
                                    (Int32)grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                    Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Ended].Value + 1;
                                if ((Int32)grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                    Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Ended].Value ==
                                    (Int32)grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                    Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Transfering].Value)
                                {
                                    ret = TransferTerminated_Group();
                                }
                                else
                                {
                                    ret = TransferUpdated_Group();
                                }
                            }

                            if (ret == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // Each item row ends deselected, Sent true, at 1.0 (shown as
                                // complete) and showing its own result, whatever that result was.
                                grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].
                                    ChildBands[0].Rows[lastUsedItemRowIndex].Selected = false;
                                grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].
                                    ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_Sent].Value = true;
                                grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].
                                    ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_TransferPercentage].Value =
                                        1.0m;
                                grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].
                                    ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_TransferResult].Value =
                                        pItem.TransferResult;
                                grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].
                                    ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_TransferResultString].Value =
                                        GigaTouchGlobal.RetCodesToString(pItem.TransferResult);

                                // The progress bar's Maximum was set to the MMI's Transfering
                                // count in TransferStarted_MMI, so the bar is full when every item
                                // has ended.
                                prgTransferProgress.Value =
                                    (Int32)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Ended].Value;
                            }

                            if (ret == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // The sent flag goes into the package by the name shown in the
                                // grid and the group row's Type. A failure here skips the
                                // formatting below, and its code is returned.
                                ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSent(
                                    true,
                                    (String)grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                        Rows[lastUsedGroupRowIndex].ChildBands[0].
                                        Rows[lastUsedItemRowIndex].Cells[columnName_Name].Value,
                                    (ReviewManager.ReviewGroupType)grdReview.Rows[lastUsedMMIRowIndex].
                                        ChildBands[0].Rows[lastUsedGroupRowIndex].Cells[columnName_Type].Value);
                            }

                            if (ret == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // The rows are reformatted last so that they reflect the result,
                                // counts and Sent value just written.
                                ret = FormatItemRow(grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                    Rows[lastUsedGroupRowIndex].ChildBands[0].Rows[lastUsedItemRowIndex]);
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    ret = FormatGroupRow(grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                        Rows[lastUsedGroupRowIndex]);
                                }
                                if (ret == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    ret = FormatMMIRow(grdReview.Rows[lastUsedMMIRowIndex]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }

            initializing = false;

            return ret;
        }

        /// <summary>
        /// Opens the group at the lastUsed indices. It shows grpRequiresReboot if that group
        /// requires a reboot and the form's operation is Export, then sets the group to Processing.
        /// TransferStarted_Item calls it only for the group's first started item.
        /// </summary>
        public GigaTouchGlobal.RetCodes TransferStarted_Group()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.InvokeRequired)
                {
                    TransferStarted_GroupCallback d = new TransferStarted_GroupCallback(
                        this.TransferStarted_Group);

                    ret = (GigaTouchGlobal.RetCodes)this.Invoke(d);
                }
                else
                {
                    if (lastUsedMMIRowIndex != -1 && lastUsedGroupRowIndex != -1)
                    {
                        // Held while the group's cells are written and cleared after the try on
                        // every path.
                        initializing = true;

                        //Group
                        if ((Boolean)grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                            Rows[lastUsedGroupRowIndex].Cells[columnName_RequiresReboot].Value &&
                             operation == ReviewManager.ReviewOperation.Export)
                        {
                            // Only ever made visible here; the panel is left visible for later
                            // groups too.
                            grpRequiresReboot.Visible = true;
                        }

                        // Processing replaces the Unknown state that PrepareGroupRowForTransfer
                        // left, so later item starts in this group skip this call.
                        grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                Rows[lastUsedGroupRowIndex].Cells[columnName_TransferPercentage].Value =
                                0.0m;
                        grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                Rows[lastUsedGroupRowIndex].Cells[columnName_TransferResult].Value =
                                GigaTouchGlobal.RetCodes.Processing;
                        grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                    Rows[lastUsedGroupRowIndex].Cells[columnName_TransferResultString].Value =
                                GigaTouchGlobal.RetCodesToString(GigaTouchGlobal.RetCodes.Processing);
                    }
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }

            initializing = false;

            return ret;
        }

        /// <summary>
        /// Refreshes a group that still has items to go. It marks Sent as Indeterminate and sets
        /// the percentage to the ratio of ended to transferring items.
        /// </summary>
        public GigaTouchGlobal.RetCodes TransferUpdated_Group()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.InvokeRequired)
                {
                    TransferUpdated_GroupCallback d = new TransferUpdated_GroupCallback(this.TransferUpdated_Group);

                    ret = (GigaTouchGlobal.RetCodes)this.Invoke(d);
                }
                else
                {
                    if (lastUsedMMIRowIndex != -1 &&
                        lastUsedGroupRowIndex != -1 &&
                        lastUsedMMIRowIndex != -1)
                    {
                        initializing = true;

                        // Indeterminate shows a partly sent group, as against Checked once
                        // TransferTerminated_Group closes it.
                        grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                            Rows[lastUsedGroupRowIndex].Cells[columnName_Sent].Value = CheckState.Indeterminate;
                        // A decimal ratio in the range 0 to 1. For example, Ended 3 and
                        // Transfering 4 give 0.75m, the same scale as the 1.0m written when the
                        // group closes.
                        grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                            Rows[lastUsedGroupRowIndex].Cells[columnName_TransferPercentage].Value =
                            (decimal)(Int32)grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Ended].Value /
                            (decimal)(Int32)grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                                Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Transfering].Value;
                    }
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }

            initializing = false;

            return ret;
        }

        /// <summary>
        /// Closes the group once all its items have ended. It deselects the row, sets Sent to
        /// Checked and the percentage to 1.0, and derives the group result from the Error count.
        /// </summary>
        public GigaTouchGlobal.RetCodes TransferTerminated_Group()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // Declared outside the try so that the result chosen inside the branch can be written
            // to both result cells.
            GigaTouchGlobal.RetCodes groupResult = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.InvokeRequired)
                {
                    TransferTerminated_GroupCallback d = new TransferTerminated_GroupCallback(
                        this.TransferTerminated_Group);

                    ret = (GigaTouchGlobal.RetCodes)this.Invoke(d);
                }
                else
                {
                    if (lastUsedMMIRowIndex != -1 &&
                        lastUsedGroupRowIndex != -1 &&
                        lastUsedMMIRowIndex != -1)
                    {
                        initializing = true;
                        
                        //Group
                        grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                            Rows[lastUsedGroupRowIndex].Selected = false;
                        // Checked means the whole group has been sent, replacing the Indeterminate
                        // state set while items were still ending.
                        grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                            Rows[lastUsedGroupRowIndex].Cells[columnName_Sent].Value = CheckState.Checked;
                        grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                            Rows[lastUsedGroupRowIndex].Cells[columnName_TransferPercentage].Value = 1.0m;

                        // A single error makes the group Fail. For example, 5 Ok and 1 Error gives
                        // Fail, and 6 Ok with 0 Error gives Ok.
                        if ((Int32)grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                            Rows[lastUsedGroupRowIndex].Cells[columnName_ItemsCount_Error].Value > 0)
                        {
                            groupResult = GigaTouchGlobal.RetCodes.Fail;
                        }
                        else
                        {
                            groupResult = GigaTouchGlobal.RetCodes.Ok;
                        }
                        grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                            Rows[lastUsedGroupRowIndex].Cells[columnName_TransferResult].Value = groupResult;
                        grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].
                            Rows[lastUsedGroupRowIndex].Cells[columnName_TransferResultString].Value =
                            GigaTouchGlobal.RetCodesToString(groupResult);
                    }
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }

            initializing = false;

            return ret;
        }

        /// <summary>
        /// Opens the MMI row at lastUsedMMIRowIndex by setting it to Processing and resetting the
        /// overall progress bar. TransferStarted_Item calls it only while the MMI's result is still
        /// Unknown.
        /// </summary>
        public GigaTouchGlobal.RetCodes TransferStarted_MMI()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.InvokeRequired)
                {
                    TransferStarted_MMICallback d = new TransferStarted_MMICallback(
                        this.TransferStarted_MMI);

                    ret = (GigaTouchGlobal.RetCodes)this.Invoke(d);
                }
                else
                {
                    if (lastUsedMMIRowIndex != -1 && lastUsedMMIRowIndex != -1)
                    {
                        initializing = true;

                        //MMI
                        grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_TransferPercentage].Value =
                            0.0m;
                        grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_TransferResult].Value =
                            GigaTouchGlobal.RetCodes.Processing;
                        grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_TransferResultString].Value =
                            GigaTouchGlobal.RetCodesToString(GigaTouchGlobal.RetCodes.Processing);

                        // Value is cleared before Maximum is changed so it never lies above the
                        // new Maximum. A ProgressBar rejects a Value outside its range.
                        prgTransferProgress.Value = 0;
                        // Maximum is the count of items taking part under this MMI, matching the
                        // Ended count that later calls write into Value.
                        prgTransferProgress.Maximum =
                            (Int32)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Transfering].Value;
                    }
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }

            initializing = false;

            return ret;
        }

        /// <summary>
        /// Refreshes the MMI while items remain. It marks Sent as Indeterminate, recomputes the
        /// ended/transferring ratio and copies it to the progress bar and the percentage label.
        /// </summary>
        public GigaTouchGlobal.RetCodes TransferUpdated_MMI()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.InvokeRequired)
                {
                    TransferUpdated_MMICallback d = new TransferUpdated_MMICallback(this.TransferUpdated_MMI);

                    ret = (GigaTouchGlobal.RetCodes)this.Invoke(d);
                }
                else
                {
                    if (lastUsedMMIRowIndex != -1 &&
                        lastUsedMMIRowIndex != -1 &&
                        lastUsedMMIRowIndex != -1)
                    {
                        initializing = true;

                        // Indeterminate marks the MMI as partly sent until TransferTerminated_MMI
                        // closes it.
                        grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_Sent].Value = CheckState.Indeterminate;
                        // Ended over Transfering as a decimal. For example, 3 of 8 gives 0.375m.
                        grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_TransferPercentage].Value =
                            (decimal)(Int32)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Ended].Value /
                            (decimal)(Int32)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Transfering].Value;

                        // The bar shows the raw Ended count against the Maximum set by
                        // TransferStarted_MMI, not the ratio.
                        prgTransferProgress.Value =
                            (Int32)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_ItemsCount_Ended].Value;

                        // Reads back the ratio just stored and formats it with "0.0%". For
                        // example, 0.375m shows as "37.5%".
                        lblTotalProgressPercentage.Text =
                            ((decimal)grdReview.Rows[lastUsedMMIRowIndex].Cells[columnName_TransferPercentage].Value).
                                ToString("0.0%");
                    }
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }

            initializing = false;

            return ret;
        }
    }
}
