/*
 * Controls what the three-level review grid shows: which columns of the MMI, playlist and item
 * bands are visible, which rows the current filters hide, and how a row's transfer result colours
 * its cells. FormatColumnVisibility decides column visibility from formMode and operation.
 * FormatAllRowsVisibility walks the band 0 rows, their child rows and their grandchild rows, asks
 * a per-level method whether each row should be hidden, and skips the descendants of any MMI or
 * group row it hides. FormatAllRows walks the same hierarchy to apply per-level styling. Each of
 * these methods catches its own exceptions, logs them through GigaTouchGlobal.WriteException and
 * returns a RetCodes value, and the walkers stop at the first code that is not Ok.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


using Renci.SshNet;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.WindowsAPICodePack.Dialogs;

using GigaTouch.Properties;
using GigaTouch.ReviewPanel;

namespace GigaTouch.ReviewPanel
{
    public partial class frmReview : Form
    {
        /// <summary>
        /// Builds a new check editor that draws its state with images rather than the stock glyph.
        /// There is one image each for checked, indeterminate and unchecked, all on the same
        /// standard background. pThreeState decides whether the editor can reach the indeterminate
        /// state at all.
        /// </summary>
        private UltraCheckEditor PrepareCheckEditor(bool pThreeState)
        {
            // Starts as null, so if the constructor itself throws, the caller receives null rather
            // than an editor.
            UltraCheckEditor vCheckEditor = null;

            try
            {
                vCheckEditor = new UltraCheckEditor();
                vCheckEditor.CheckAlign = ContentAlignment.MiddleRight;
                // With ThreeState false, a click only toggles between checked and unchecked, so
                // the indeterminate appearance below never shows.
                vCheckEditor.ThreeState = pThreeState;
                vCheckEditor.Style = EditCheckStyle.Button;
                vCheckEditor.ButtonStyle = UIElementButtonStyle.Web3D;
                // This assignment comes after the Button style and replaces it, so the editor ends
                // up with the CheckBox style.
                vCheckEditor.Style = EditCheckStyle.CheckBox;

                // Each state's appearance sets the same vertical gradient to Transparent over the
                // standard background; only the centred image differs.
                vCheckEditor.CheckedAppearance.BackGradientStyle = GradientStyle.Vertical;
                vCheckEditor.CheckedAppearance.BackColor2 = Color.Transparent;
                vCheckEditor.CheckedAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                vCheckEditor.CheckedAppearance.Image = Resources.chkSelected;
                vCheckEditor.CheckedAppearance.ImageHAlign = HAlign.Center;
                vCheckEditor.CheckedAppearance.ImageVAlign = VAlign.Middle;

                // The indeterminate look uses its own image, so a partial state stays visually
                // distinct from both checked and unchecked.
                vCheckEditor.IndeterminateAppearance.BackGradientStyle = GradientStyle.Vertical;
                vCheckEditor.IndeterminateAppearance.BackColor2 = Color.Transparent;
                vCheckEditor.IndeterminateAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                vCheckEditor.IndeterminateAppearance.Image = Resources.chkEverything;
                vCheckEditor.IndeterminateAppearance.ImageHAlign = HAlign.Center;
                vCheckEditor.IndeterminateAppearance.ImageVAlign = VAlign.Middle;

                // The base Appearance covers the unchecked state and also supplies the text colour
                // for every state.
                vCheckEditor.Appearance.BackGradientStyle = GradientStyle.Vertical;
                vCheckEditor.Appearance.BackColor2 = Color.Transparent;
                vCheckEditor.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                vCheckEditor.Appearance.Image = Resources.chkUnselected;
                vCheckEditor.Appearance.ImageHAlign = HAlign.Center;
                vCheckEditor.Appearance.ImageVAlign = VAlign.Middle;
                vCheckEditor.Appearance.ForeColor = GigaTouchGlobal.TextColor;
            }
            catch (Exception ex)
            {
                // The RetCodes value from WriteException is discarded here, so on failure the
                // caller gets either null or an editor with only part of its appearance set.
                GigaTouchGlobal.WriteException(ex);
            }

            return (vCheckEditor);
        }

        /// <summary>
        /// Sets the Hidden flag of every listed column in the three bands: band 0 for MMI rows,
        /// band 1 for playlists and band 2 for items. Most columns are always hidden, the Name
        /// column is always shown, and the rest depend on formMode or operation. Call it whenever
        /// formMode or operation changes, because it is the only place here that brings these
        /// columns back into view.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatColumnVisibility()
        {
            GigaTouchGlobal.RetCodes vRetCode = GigaTouchGlobal.RetCodes.Ok;
            
            try
            {
                /*** Format Bands Overall ***/
                // MMI
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Image].Hidden = false;
                // The Selected column is shown only in Selection mode and never during an Import.
                // For example, Selection mode with operation Import still hides it, and Transfer
                // mode hides it regardless of operation.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Selected].Hidden = formMode != ReviewFormMode.Selection || operation == ReviewManager.ReviewOperation.Import;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                // Version and machine-type columns stay in the data but are never displayed at
                // this level.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIVersion].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PlaylistVersion].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ProductVersion].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_CategoryVersion].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PromotionVersion].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIMachineType].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PlaylistMachineType].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ProductMachineType].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_CategoryMachineType].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PromotionMachineType].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Saved].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Sent].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIId].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Total].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Started].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Ended].Hidden = true;
                // The per-state item counters and the transfer percentage appear only while the
                // form is in Transfer mode; every other mode hides them.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Ok].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Warning].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Error].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferPercentage].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Selected].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Transfering].Hidden = formMode != ReviewFormMode.Transfer;
                // The raw TransferResult code stays hidden while its text form is shown in
                // Transfer mode. FormatMMIRow reads the raw code to pick the cell colours.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferResult].Hidden = true;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferResultString].Hidden = formMode != ReviewFormMode.Transfer;
                // Transfering is never displayed, but the row visibility methods read it when the
                // transferring-only filter is on.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Transfering].Hidden = true;
                // Playlist
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Image].Hidden = false;
                // Playlists follow the same Selected rule as the MMI band, so checkboxes appear or
                // disappear at both levels together.
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Selected].Hidden = formMode != ReviewFormMode.Selection || operation == ReviewManager.ReviewOperation.Import;
                // OldSelected, Hidden and RequiresReboot are kept for logic and never displayed.
                // The row filter reads Hidden, for instance.
                grdReview.DisplayLayout.Bands[1].Columns[columnName_OldSelected].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Hidden].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_RequiresReboot].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Name].Hidden = false;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Saved].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Sent].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_MMIId].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Type].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_GroupId].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Total].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Started].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Ended].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Ok].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Warning].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Error].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Selected].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Transfering].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferPercentage].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferResult].Hidden = true;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferResultString].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Transfering].Hidden = true;
                // Item
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Selected].Hidden = formMode != ReviewFormMode.Selection || operation == ReviewManager.ReviewOperation.Import;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_OldSelected].Hidden = true;
                // CanBeSelected exists only at item level and is never shown.
                grdReview.DisplayLayout.Bands[2].Columns[columnName_CanBeSelected].Hidden = true;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Hidden].Hidden = true;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Name].Hidden = false;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_RealName].Hidden = true;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_PlanogramVersion].Hidden = true;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_PlanogramMachineType].Hidden = true;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Saved].Hidden = true;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Sent].Hidden = true;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Type].Hidden = true;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_ItemId].Hidden = true;
                // Items show only the percentage and the result text in Transfer mode; the item
                // counters exist only at the two upper levels.
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferPercentage].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferResult].Hidden = true;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferResultString].Hidden = formMode != ReviewFormMode.Transfer;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Transfering].Hidden = true;
            }
            catch (Exception ex)
            {
                // Any exception stops the remaining assignments, so columns after the failing one
                // keep their previous visibility, and the logged code is returned.
                vRetCode = GigaTouchGlobal.WriteException(ex);
            }

            return (vRetCode);
        }

        /// <summary>
        /// Applies the row filters to the whole grid, working from the top. A hidden MMI row skips
        /// its playlists, and a hidden playlist skips its items, so those descendants keep whatever
        /// Hidden value they had before. The first non-Ok code from a per-row call ends the walk
        /// and is returned.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatAllRowsVisibility()
        {
            GigaTouchGlobal.RetCodes vRetCode = GigaTouchGlobal.RetCodes.Ok;
            // Shared by all three levels; each call overwrites it, so it only reflects the row
            // that was just formatted.
            Boolean vHidden = false;
            
            try
            {
                // grdReview.Rows holds the top-level band 0 rows; child levels are reached through
                // ChildBands.
                for (int i = 0; i < grdReview.Rows.Count; i++)
                {
                    vRetCode = FormatMMIRowVisibility(grdReview.Rows[i], out vHidden);

                    if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }

                    // Only a visible MMI row has its children examined, which avoids formatting
                    // rows the user cannot see.
                    if (vHidden == false)
                    {
                        // A row may have no child bands, and both levels check for null before
                        // iterating.
                        if (grdReview.Rows[i].ChildBands != null)
                        {
                            for (int j = 0; j < grdReview.Rows[i].ChildBands.Count; j++)
                            {
                                for (int k = 0; k < grdReview.Rows[i].ChildBands[j].Rows.Count; k++)
                                {
                                    // Each child row counts as a group row and is judged by the
                                    // group rules, which also look at its Hidden flag.
                                    vRetCode = FormatGroupRowVisibility(grdReview.Rows[i].ChildBands[j].Rows[k], out vHidden);

                                    if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        break;
                                    }

                                    // vHidden now describes the group row, so only a visible group
                                    // has its item rows formatted.
                                    if (vHidden == false)
                                    {
                                        if (grdReview.Rows[i].ChildBands[j].Rows[k].ChildBands != null)
                                        {
                                            for (int z = 0; z < grdReview.Rows[i].ChildBands[j].Rows[k].ChildBands.Count; z++)
                                            {
                                                for (int y = 0; y < grdReview.Rows[i].ChildBands[j].Rows[k].ChildBands[z].Rows.Count; y++)
                                                {
                                                    // The hidden result for an item is not used, because
                                                    // items have no further levels to skip.
                                                    vRetCode = FormatItemRowVisibility(grdReview.Rows[i].ChildBands[j].Rows[k].ChildBands[z].Rows[y], out vHidden);

                                                    if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Passes a failure up through the group and child-band loops
                                    // so the walk stops at every enclosing level.
                                    if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }

                                if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // A failure from the MMI row or from any of its descendants ends the outer
                    // loop, and the remaining top-level rows are left unchanged.
                    if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }

                }
            }
            catch (Exception ex)
            {
                vRetCode = GigaTouchGlobal.WriteException(ex);
            }

            return (vRetCode);
        }

        /// <summary>
        /// Decides whether one MMI row is visible and reports the result through pHidden. The
        /// transferring-only filter takes precedence; the selected-only filter applies only when
        /// that filter is off.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatMMIRowVisibility(UltraGridRow pRow, out Boolean pHidden)
        {
            GigaTouchGlobal.RetCodes vRetCode = GigaTouchGlobal.RetCodes.Ok;
            
            // Assigned before the try, so a null row or an exception still leaves pHidden false.
            pHidden = false;

            try
            {
                if (pRow != null)
                {
                    // Making the row visible first means that turning a filter off brings back
                    // rows an earlier pass hid.
                    pRow.Hidden = false;

                    // When this filter is on, the selected-only filter is ignored for this row.
                    if (showTransferringFilesOnly == true)
                    {
                        // The cell is cast directly to Boolean, so a null or non-Boolean value
                        // throws, gets logged, and yields the code from WriteException.
                        if ((Boolean)pRow.Cells[columnName_Transfering].Value == false)
                        {
                            pHidden = true;
                            pRow.Hidden = true;
                        }
                    }
                    else
                    {
                        if (showSelectedFilesOnly == true)
                        {
                            // MMI rows store selection as a CheckState. Only Unchecked hides the
                            // row, so an Indeterminate row, such as one with only some children
                            // selected, stays visible.
                            if ((CheckState)pRow.Cells[columnName_Selected].Value == CheckState.Unchecked)
                            {
                                pHidden = true;
                                pRow.Hidden = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                vRetCode = GigaTouchGlobal.WriteException(ex);
            }

            return (vRetCode);
        }

        /// <summary>
        /// Same as the MMI rule, plus a check on the row's Hidden cell. A group flagged Hidden is
        /// concealed from anyone who is not a super user, even when the selected-only filter would
        /// keep it.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatGroupRowVisibility(UltraGridRow pRow, out Boolean pHidden)
        {
            GigaTouchGlobal.RetCodes vRetCode = GigaTouchGlobal.RetCodes.Ok;
            
            pHidden = false;

            try
            {
                if (pRow != null)
                {
                    pRow.Hidden = false;

                    if (showTransferringFilesOnly == true)
                    {
                        if ((Boolean)pRow.Cells[columnName_Transfering].Value == false)
                        {
                            pHidden = true;
                            pRow.Hidden = true;
                        }
                    }
                    else
                    {
                        // This check sits in the else branch, so the transferring-only filter
                        // still decides on its own, and a super user sees flagged groups unless
                        // the selected-only filter removes them.
                        if ((Boolean)pRow.Cells[columnName_Hidden].Value == true && Program.SuperUser == false)
                        {
                            pHidden = true;
                            pRow.Hidden = true;
                        }
                        else
                        {
                            if (showSelectedFilesOnly == true)
                            {
                                // Group rows also use CheckState, so a partly selected group
                                // counts as selected.
                                if ((CheckState)pRow.Cells[columnName_Selected].Value == CheckState.Unchecked)
                                {
                                    pHidden = true;
                                    pRow.Hidden = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                vRetCode = GigaTouchGlobal.WriteException(ex);
            }

            return (vRetCode);
        }

        /// <summary>
        /// Same decision order as for group rows: transferring-only first, then the Hidden flag for
        /// users who are not super users, then selected-only.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatItemRowVisibility(UltraGridRow pRow, out Boolean pHidden)
        {
            GigaTouchGlobal.RetCodes vRetCode = GigaTouchGlobal.RetCodes.Ok;
            
            pHidden = false;

            try
            {
                if (pRow != null)
                {
                    pRow.Hidden = false;

                    if (showTransferringFilesOnly == true)
                    {
                        if ((Boolean)pRow.Cells[columnName_Transfering].Value == false)
                        {
                            pHidden = true;
                            pRow.Hidden = true;
                        }
                    }
                    else
                    {
                        if ((Boolean)pRow.Cells[columnName_Hidden].Value == true && Program.SuperUser == false)
                        {
                            pHidden = true;
                            pRow.Hidden = true;
                        }
                        else
                        {
                            if (showSelectedFilesOnly == true)
                            {
                                // Item rows store Selected as a plain Boolean rather than a
                                // CheckState, so a CheckState cast here would throw. Each item is
                                // simply selected or not.
                                if ((Boolean)pRow.Cells[columnName_Selected].Value == false)
                                {
                                    pHidden = true;
                                    pRow.Hidden = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                vRetCode = GigaTouchGlobal.WriteException(ex);
            }

            return (vRetCode);
        }

        /// <summary>
        /// Applies styling to every row at all three levels: FormatMMIRow for band 0,
        /// FormatGroupRow plus FormatGroupRowExpansion for child rows, and FormatItemRow for
        /// grandchildren. Unlike the visibility walk, it styles the children of every row whether
        /// or not that row is hidden. The first non-Ok code ends the walk and is returned.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatAllRows()
        {
            GigaTouchGlobal.RetCodes vRetCode = GigaTouchGlobal.RetCodes.Ok;
            
            try
            {
                for (int i = 0; i < grdReview.Rows.Count; i++)
                {
                    // An MMI row that fails to format ends the whole walk before any of its
                    // children are styled.
                    vRetCode = FormatMMIRow(grdReview.Rows[i]);

                    if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }

                    if (grdReview.Rows[i].ChildBands != null)
                    {
                        for (int j = 0; j < grdReview.Rows[i].ChildBands.Count; j++)
                        {
                            for (int k = 0; k < grdReview.Rows[i].ChildBands[j].Rows.Count; k++)
                            {
                                vRetCode = FormatGroupRow(grdReview.Rows[i].ChildBands[j].Rows[k]);

                                // Expansion is applied only after the group row formatted without
                                // error; on failure the loop breaks just below.
                                if (vRetCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    FormatGroupRowExpansion(grdReview.Rows[i].ChildBands[j].Rows[k]);
                                }

                                if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }

                                if (grdReview.Rows[i].ChildBands[j].Rows[k].ChildBands != null)
                                {
                                    for (int z = 0; z < grdReview.Rows[i].ChildBands[j].Rows[k].ChildBands.Count; z++)
                                    {
                                        for (int y = 0; y < grdReview.Rows[i].ChildBands[j].Rows[k].ChildBands[z].Rows.Count; y++)
                                        {
                                            // Items are formatted whatever the group's state, and
                                            // the last item's code is passed up through the checks
                                            // that follow.
                                            vRetCode = FormatItemRow(grdReview.Rows[i].ChildBands[j].Rows[k].ChildBands[z].Rows[y]);

                                            if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }

                                if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }

                            if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                            {
                                break;
                            }
                        }
                    }

                    if (vRetCode != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                vRetCode = GigaTouchGlobal.WriteException(ex);
            }

            return (vRetCode);
        }

        /// <summary>
        /// Colours the result-text and percentage cells of one top-level row according to its
        /// TransferResult code. The code picks one of four colour sets: confirmed for Ok, inactive
        /// for Unknown, selected-standard for Processing, and error for every other code. Call it
        /// again after TransferResult changes, since nothing else here updates these cells.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatMMIRow(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes vRetCode = GigaTouchGlobal.RetCodes.Ok;
            
            try
            {
                if (pRow != null)
                {
                    // The vertical gradient makes BackColor and BackColor2, set below, blend from
                    // top to bottom.
                    pRow.Cells[columnName_TransferPercentage].Appearance.BackGradientStyle = GradientStyle.Vertical;

                    // The cell value is cast straight to RetCodes, so it must hold that enum type;
                    // a null value throws and is logged.
                    switch ((GigaTouchGlobal.RetCodes)pRow.Cells[columnName_TransferResult].Value)
                    {
                        // Ok uses the confirmed palette, applied to the normal, selected and
                        // active appearances.
                        case GigaTouchGlobal.RetCodes.Ok:
                            pRow.Cells[columnName_TransferResultString].Appearance.ForeColor = GigaTouchGlobal.colorFore_Confirmed_Available;
                            pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor = GigaTouchGlobal.colorFore_Confirmed_Available;
                            pRow.Cells[columnName_TransferPercentage].Appearance.BackColor = GigaTouchGlobal.colorBack1_Confirmed_Available;
                            pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Confirmed_Available;

                            // Setting the selected and active appearances keeps the status colours
                            // when the row is selected or the cell has focus, instead of the
                            // grid's default highlight.
                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor = GigaTouchGlobal.colorBack1_Confirmed_Available;
                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor = GigaTouchGlobal.colorBack1_Confirmed_Available;
                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Confirmed_Available;

                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor = GigaTouchGlobal.colorFore_Confirmed_Available;
                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor = GigaTouchGlobal.colorBack1_Confirmed_Available;
                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Confirmed_Available;
                            break;
                        
                        // Unknown uses the inactive palette for a row whose transfer has not
                        // produced a result.
                        case GigaTouchGlobal.RetCodes.Unknown:
                            pRow.Cells[columnName_TransferResultString].Appearance.ForeColor = GigaTouchGlobal.colorFore_Inactive_Available;
                            pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor = GigaTouchGlobal.colorFore_Inactive_Available;
                            pRow.Cells[columnName_TransferPercentage].Appearance.BackColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                            pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;

                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;

                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor = GigaTouchGlobal.colorFore_Inactive_Available;
                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor = GigaTouchGlobal.colorBack1_Inactive_Available;
                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
                            break;
                            
                        // Processing uses the selected-standard palette for the percentage cell,
                        // while the result text keeps the standard available colour.
                        case GigaTouchGlobal.RetCodes.Processing:
                            pRow.Cells[columnName_TransferResultString].Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;
                            pRow.Cells[columnName_TransferPercentage].Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;

                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;

                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;
                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;
                            break;
                            
                        // Any other code, for example a failure code, falls through to the error
                        // palette, so each new failure code gets error colours without a case of
                        // its own.
                        default:
                            pRow.Cells[columnName_TransferResultString].Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                            pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                            pRow.Cells[columnName_TransferPercentage].Appearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;

                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;

                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception leaves the row with whatever colours were set before the failure
                // and returns the logged code, which stops FormatAllRows.
                vRetCode = GigaTouchGlobal.WriteException(ex);
            }

            return (vRetCode);
        }
    }
}
