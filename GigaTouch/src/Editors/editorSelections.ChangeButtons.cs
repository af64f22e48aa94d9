/*
 * Lets the user swap two selection buttons in the grdSelections grid. ChangeButton() marks the
 * active row as operationRow and switches editorOperation to ChangeButton. The next row activation
 * reaches grdSelections_AfterRowActivate, which calls ChangeButton(row, row). That method checks
 * read-only rights, asks for confirmation, then calls SwapRows on every pair of child rows that
 * share the two base key ids on the same keyboard index. The initializing flag is shared by
 * SwapRows, the activation handler and grdSelections_BeforeCellUpdate, so the swap's own cell
 * writes skip the name and description prompts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using static GigaTouch.GigaTouchGlobal;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using GigaTouch.Package;
using GigaTouch.Localization;
using GigaTouch.GTGlobal;
using GigaTouch.GigaTouchEventArgs;
using Infragistics.Shared;

namespace GigaTouch.Editors
{
    public partial class editorSelections : editorGeneric
    {
        #region Functions
        /// <summary>
        /// Swaps the contents of two selection-button rows after the user confirms. It returns Ok,
        /// OperationCancelled when a read-only row blocks the swap, ChangeSameButton when both
        /// arguments are the same row, or the code from WriteException. It also returns Ok when the
        /// two rows have equal SelectionId or the user answers No; in those cases nothing changes.
        /// Only ChangeSameButton leaves change mode active, so the user can pick another row. Every
        /// other result resets editorOperation and operationRow.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButton(Infragistics.Win.UltraWinGrid.UltraGridRow sourceRow, Infragistics.Win.UltraWinGrid.UltraGridRow destinationRow)
        {
            // Stays Ok unless a popup, SwapRows or an exception changes it; the reset at the end
            // depends on this value.
            RetCodes res = RetCodes.Ok;
            DialogResult dlgRes = DialogResult.None;
            string srcStrKeyId = "";
            string dstStrKeyId = "";
            KeySelectionInfoStep srcKeySelInfo = null;
            KeySelectionInfoStep dstKeySelInfo = null;
            KeySelectionInfoStep srcKeySelInfoTemp = null;
            // Base key ids of the two rows, kept at -1 when the row has no KeySelectionInfo. After
            // confirmation they are reordered so bKeyId1 is the smaller one.
            int bKeyId1 = -1;
            int bKeyId2 = -1;
            bool EnableChange = false;
            try
            {
                // With a null row the method does nothing but still falls through to EndUpdate and
                // resets change mode, returning Ok.
                if (sourceRow != null && destinationRow != null)
                {
                    // When IgnoreSuperPermissions is false and both Program.SuperDalteno and
                    // CurrentPackage.MMI.IsDalteno hold, read-only keys may be swapped too.
                    if(Program.UserConfig.IgnoreSuperPermissions==false && Program.SuperDalteno && CurrentPackage.MMI.IsDalteno)
                    {
                        EnableChange = true;
                    }
                    else
                    {
                        // Both rows must be editable. A DBNull read-only cell counts as false, so
                        // it does not block the swap.
                        EnableChange =
                            (sourceRow.Cells[columnName_ReadOnly_KeySel].Value == System.DBNull.Value || ((bool)sourceRow.Cells[columnName_ReadOnly_KeySel].Value == false))
                            &&
                            (destinationRow.Cells[columnName_ReadOnly_KeySel].Value == System.DBNull.Value || ((bool)destinationRow.Cells[columnName_ReadOnly_KeySel].Value == false));
                    }

                    // A blocked swap shows a message and returns OperationCancelled. Because that
                    // is not ChangeSameButton, change mode is still cleared below.
                    if (EnableChange == false)
                    {
                        PopupManager.ShowMessagePopup(this.ParentForm, LocalizationManager.GetString("SelectionEditor"),
                                                                    LocalizationManager.GetString("CannotSwapSelectedButton"),
                                                                    true);
                        res = RetCodes.OperationCancelled;
                    }
                    else
                    {
                        // Activating the row already marked for the swap takes the else branch and
                        // returns ChangeSameButton, which keeps the operation pending.
                        if (destinationRow != sourceRow) // oltre 1 bottone del selectedor
                        {
                            // Reads the destination row's step info first; its BaseKeyId becomes
                            // the second key of the pair to search for.
                            if (destinationRow.Cells[columnName_KeySelectionInfo].Value != System.DBNull.Value)
                            {
                                dstKeySelInfo = (KeySelectionInfoStep)destinationRow.Cells[columnName_KeySelectionInfo].Value;
                                bKeyId2 = dstKeySelInfo.BaseKeyId;
                            }

                            if (sourceRow.Cells[columnName_KeySelectionInfo].Value != System.DBNull.Value)
                            {
                                srcKeySelInfo = (KeySelectionInfoStep)sourceRow.Cells[columnName_KeySelectionInfo].Value;
                                bKeyId1 = srcKeySelInfo.BaseKeyId;
                            }

                            // Builds the one-based key numbers shown in the prompt, for example
                            // KeyId 4 is shown as "5". A KeyId of -1 is shown as the ☼ symbol.
                            if (srcKeySelInfo.KeyId != -1)
                                srcStrKeyId = (srcKeySelInfo.KeyId + 1).ToString();
                            else
                                srcStrKeyId = "☼";

                            if (dstKeySelInfo.KeyId != -1)
                                dstStrKeyId = (dstKeySelInfo.KeyId + 1).ToString();
                            else
                                dstStrKeyId = "☼";

                            // When both rows already have the same SelectionId, nothing is asked
                            // or swapped, and res stays Ok.
                            if (srcKeySelInfo.SelectionId != dstKeySelInfo.SelectionId)
                            {
                                // The prompt lists a line for each side whose SelectionId is not
                                // -1. Each line has the one-based selection number, the Name (or
                                // the Description when Name is empty) and the key move, for
                                // example "3: Espresso: 5 → 2". When both SelectionIds are -1, no
                                // popup is shown and dlgRes stays None, so no swap follows.
                                if (srcKeySelInfo.SelectionId != -1 && dstKeySelInfo.SelectionId != -1)
                                    res = PopupManager.ShowQuestionPopup(this.ParentForm, LocalizationManager.GetString("AskExchangeKeys") + "?" + Environment.NewLine +
                                                                (srcKeySelInfo.SelectionId + 1).ToString() + ": " + (srcKeySelInfo.Name == "" ? srcKeySelInfo.Description : srcKeySelInfo.Name) + ": " + srcStrKeyId + " → " + dstStrKeyId + Environment.NewLine +
                                                                (dstKeySelInfo.SelectionId + 1).ToString() + ": " + (dstKeySelInfo.Name == "" ? dstKeySelInfo.Description : dstKeySelInfo.Name) + ": " + dstStrKeyId + " → " + srcStrKeyId, PopupButtons.YesNo, out dlgRes);
                                else if(dstKeySelInfo.SelectionId != -1)
                                    res = PopupManager.ShowQuestionPopup(this.ParentForm, LocalizationManager.GetString("AskExchangeKeys") + "?" + Environment.NewLine +
                                                                (dstKeySelInfo.SelectionId + 1).ToString() + ": " + (dstKeySelInfo.Name == "" ? dstKeySelInfo.Description : dstKeySelInfo.Name) + ": " + dstStrKeyId + " → " + srcStrKeyId, PopupButtons.YesNo, out dlgRes);
                                else if(srcKeySelInfo.SelectionId != -1)
                                    res = PopupManager.ShowQuestionPopup(this.ParentForm, LocalizationManager.GetString("AskExchangeKeys") + "?" + Environment.NewLine +
                                                                (srcKeySelInfo.SelectionId + 1).ToString() + ": " + (srcKeySelInfo.Name == "" ? srcKeySelInfo.Description : srcKeySelInfo.Name) + ": " + srcStrKeyId + " → " + dstStrKeyId, PopupButtons.YesNo, out dlgRes);

                                // The swap runs only if the popup itself succeeded and the user
                                // chose Yes.
                                if (res == RetCodes.Ok && dlgRes == DialogResult.Yes)
                                {
                                    int t = 0;

                                    // Sorts the pair so bKeyId1 ≤ bKeyId2; for example 7 and 3
                                    // become 3 and 7. As a result, the row with the lower base key
                                    // always plays the source role in SwapRows.
                                    if (bKeyId1 > bKeyId2)
                                    {
                                        t = bKeyId1;
                                        bKeyId1 = bKeyId2;
                                        bKeyId2 = t;
                                    }

                                    // The two arguments are reused as search results from here on,
                                    // so they are cleared before the grid scan.
                                    sourceRow = null;
                                    destinationRow = null;

                                    // k is used as the KeyboardIndex to match, from 0 up to the
                                    // number of top-level rows. Each keyboard index that holds
                                    // both base keys gets its own swap.
                                    for (int k = 0; k < grdSelections.Rows.Count; k++)
                                    {
                                        // Cleared for each k, so a row found for one keyboard
                                        // index is never paired with a row from another.
                                        sourceRow = null;
                                        destinationRow = null;
                                        for (int j = 0; j < grdSelections.Rows.Count; j++)
                                        {
                                            if (grdSelections.Rows[j].ChildBands != null)
                                            {
                                                for (int i = 0; i < grdSelections.Rows[j].ChildBands.Count; i++)
                                                {
                                                    for (int n = 0; n < grdSelections.Rows[j].ChildBands[i].Rows.Count; n++)
                                                    {
                                                        // Child rows without step info are skipped and can
                                                        // never be part of a pair.
                                                        if (grdSelections.Rows[j].ChildBands[i].Rows[n].Cells[columnName_KeySelectionInfo].Value != System.DBNull.Value)
                                                        {
                                                            srcKeySelInfoTemp = (KeySelectionInfoStep)grdSelections.Rows[j].ChildBands[i].Rows[n].Cells[columnName_KeySelectionInfo].Value;

                                                            // A row matches a side when its BaseKeyId equals
                                                            // that side's key and its KeyboardIndex equals the
                                                            // current k.
                                                            if (srcKeySelInfoTemp.BaseKeyId == bKeyId1 && srcKeySelInfoTemp.KeyboardIndex == k)
                                                            {
                                                                srcKeySelInfo = (KeySelectionInfoStep)grdSelections.Rows[j].ChildBands[i].Rows[n].Cells[columnName_KeySelectionInfo].Value;
                                                                sourceRow = grdSelections.Rows[j].ChildBands[i].Rows[n];
                                                            }
                                                            if (srcKeySelInfoTemp.BaseKeyId == bKeyId2 && srcKeySelInfoTemp.KeyboardIndex == k)
                                                            {
                                                                dstKeySelInfo = (KeySelectionInfoStep)grdSelections.Rows[j].ChildBands[i].Rows[n].Cells[columnName_KeySelectionInfo].Value;
                                                                destinationRow = grdSelections.Rows[j].ChildBands[i].Rows[n];
                                                            }

                                                            // The swap fires as soon as both sides for this k
                                                            // have been found, in whichever child rows they
                                                            // appear.
                                                            if (sourceRow != null && destinationRow != null)
                                                            {
                                                                // After one SwapRows failure, res stays non-Ok.
                                                                // Later pairs are then neither swapped nor reported,
                                                                // though their step info is still written back.
                                                                if (res == RetCodes.Ok)
                                                                {
                                                                    res = SwapRows(sourceRow, destinationRow);
                                                                }

                                                                // SwapRows leaves the KeySelectionInfo column
                                                                // untouched, so each row gets back the step object
                                                                // that was just read from it.
                                                                sourceRow.Cells[columnName_KeySelectionInfo].Value = srcKeySelInfo;
                                                                destinationRow.Cells[columnName_KeySelectionInfo].Value = dstKeySelInfo;

                                                                // Raises RequestChangeButton once per swapped pair,
                                                                // with the two step objects, so listeners can apply
                                                                // the change outside the grid.
                                                                if (res == RetCodes.Ok)
                                                                {
                                                                    if (RequestChangeButton != null)
                                                                    {
                                                                        //SelectionChange button
                                                                        RequestChangeButton.Invoke(this, new EditorObjectValueChangedEventArgs(srcKeySelInfo, dstKeySelInfo, -1, GenericStateMachineObjectAttributes.SelectionButton));
                                                                    }
                                                                }

                                                                // Clears the pair so the scan can continue and find
                                                                // another pair for the same k.
                                                                sourceRow = null;
                                                                destinationRow = null;

                                                                // This leaves only the loop over the current child
                                                                // band's rows. The loops over bands and top-level
                                                                // rows continue with the cleared pair.
                                                                break;
                                                            }
                                                        }



                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Reported after the try block through the problem and solution
                                // popup.
                                res = RetCodes.ChangeSameButton;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception is logged and its return code becomes the result, which also
                // clears change mode below.
                res = GigaTouchGlobal.WriteException(exc);
            }

            // Ends the update that SwapRows or the activation handler began, so the grid redraws
            // once after all swaps.
            this.grdSelections.EndUpdate();

            // Shows a two-line problem and solution message built from the return code. The
            // pending operation is kept so another row can still be picked.
            if (res == RetCodes.ChangeSameButton)
            {
                List<string> errors = new List<string>();
                errors.Add(DefaultString_Problem + ": " + RetCodesToString(res));
                errors.Add(DefaultString_Solution + ": " + RetCodesToSolution(res) + Environment.NewLine);
                PopupManager.ShowMessagePopup(ParentForm, LocalizationManager.GetString("cmdName_SelectionChangeButton"), errors, true);
            }
            else
            {
                // Leaves change mode and recolors the rows, so the grid no longer highlights
                // operationRow.
                this.editorOperation = EditorOperation.None;
                FormatRowColors();
                operationRow = null;
            }

            return res;
        }

        /// <summary>
        /// Exchanges the visible contents of two grid rows in place. KeyId, BaseKeyId and
        /// KeySelectionInfo stay on their rows, so each row keeps its key position and takes over
        /// the other row's selection data. Each swapped cell is exchanged with a type-specific
        /// cast, and DBNull is carried across, so a null on one side moves to the other. When both
        /// cells are DBNull, nothing changes. Afterwards, each row's brand read-only state and
        /// brand preview are recomputed from its own BaseKeyId.
        /// </summary>
        public GigaTouchGlobal.RetCodes SwapRows(UltraGridRow sourceRow, UltraGridRow destinationRow)
        {
            RetCodes res = RetCodes.Ok;
            int temp = -1;
            string tempStr = "";
            Image tempImage = null;
            bool tempBool = false;

            try
            {
                // BeginUpdate is matched by the EndUpdate at the end of this method. Setting
                // initializing makes grdSelections_BeforeCellUpdate skip its name and description
                // prompts during these writes. The flag is reset only in
                // grdSelections_AfterRowActivate.
                this.grdSelections.BeginUpdate();
                initializing = true;

                // Row heights move with the content, so each row keeps the height that fits its
                // data.
                temp = sourceRow.Height;
                sourceRow.Height = destinationRow.Height;
                destinationRow.Height = temp;
                // Walks the source row's cells by index and uses the same index on the
                // destination. This relies on both rows belonging to a band with the same column
                // order.
                for (int i = 0; i < sourceRow.Cells.Count; i++)
                {
                    switch (sourceRow.Cells[i].Column.Key)
                    {
                        // The key identity columns are skipped, so a row's place in the key layout
                        // never changes through a swap.
                        case columnName_KeyId:
                            break;

                        case columnName_BaseKeyId:
                            break;

                        // Integer id columns: the values are swapped, and a DBNull on one side
                        // moves to the other.
                        case columnName_LayoutId:
                        case columnName_BaseSelectionId:
                        case columnName_SelectionId:
                        case columnName_TriadId:
                        case columnName_BaseTriadId:
                        case columnName_NameId:
                        case columnName_DisabledMaskId:
                        case columnName_DispensingMaskId:
                        case columnName_PicBrandId:
                            if (sourceRow.Cells[i].Value != System.DBNull.Value)
                            {
                                temp = (int)sourceRow.Cells[i].Value;
                                if (destinationRow.Cells[i].Value != System.DBNull.Value)
                                    sourceRow.Cells[i].Value = (int)destinationRow.Cells[i].Value;
                                else
                                    sourceRow.Cells[i].Value = System.DBNull.Value;
                                destinationRow.Cells[i].Value = temp;
                            }
                            else
                            {
                                if (destinationRow.Cells[i].Value != System.DBNull.Value)
                                {
                                    sourceRow.Cells[i].Value = (int)destinationRow.Cells[i].Value;
                                    destinationRow.Cells[i].Value = System.DBNull.Value;
                                }
                            }

                            break;

                        // Preview image columns are swapped as Image objects. PicBrandPreview is
                        // overwritten again by the brand step after the loop.
                        case columnName_PicPreview:
                        case columnName_PicBrandPreview:
                            if (sourceRow.Cells[i].Value != System.DBNull.Value)
                            {
                                tempImage = (Image)sourceRow.Cells[i].Value;
                                if (destinationRow.Cells[i].Value != System.DBNull.Value)
                                    sourceRow.Cells[i].Value = (Image)destinationRow.Cells[i].Value;
                                else
                                    sourceRow.Cells[i].Value = System.DBNull.Value;
                                destinationRow.Cells[i].Value = tempImage;
                            }
                            else
                            {
                                if (destinationRow.Cells[i].Value != System.DBNull.Value)
                                {
                                    sourceRow.Cells[i].Value = (Image)destinationRow.Cells[i].Value;
                                    destinationRow.Cells[i].Value = System.DBNull.Value;
                                }
                            }
                            break;

                        // Text columns for names, descriptions, picture names and paths, and mask
                        // names are swapped the same way as the ids.
                        case columnName_Name:
                        case columnName_Description:
                        case columnName_PicDisabledName:
                        case columnName_PicDispensingName:
                        case columnName_PicEnabledName:
                        case columnName_PicDisabledPath:
                        case columnName_PicDispensingPath:
                        case columnName_PicEnabledPath:
                        case columnName_DisabledMaskFullName:
                        case columnName_DispensingMaskFullName:
                            if (sourceRow.Cells[i].Value != System.DBNull.Value)
                            {
                                tempStr = (string)sourceRow.Cells[i].Value;
                                if (destinationRow.Cells[i].Value != System.DBNull.Value)
                                    sourceRow.Cells[i].Value = (string)destinationRow.Cells[i].Value;
                                else
                                    sourceRow.Cells[i].Value = System.DBNull.Value;
                                destinationRow.Cells[i].Value = tempStr;
                            }
                            else
                            {
                                if (destinationRow.Cells[i].Value != System.DBNull.Value)
                                {
                                    sourceRow.Cells[i].Value = (string)destinationRow.Cells[i].Value;
                                    destinationRow.Cells[i].Value = System.DBNull.Value;
                                }
                            }
                            break;

                        // KeyEdited is not swapped. Both rows are marked as edited, and
                        // settingsEdited is raised unconditionally.
                        case columnName_KeyEdited:
                            sourceRow.Cells[i].Value = true;
                            destinationRow.Cells[i].Value = true;
                            settingsEdited = true;
                            break;

                        // SelectionEdited moves with the selection data. settingsEdited is raised
                        // only when the source's original value was true.
                        case columnName_SelectionEdited:
                            if (sourceRow.Cells[i].Value != System.DBNull.Value)
                            {
                                tempBool = (bool)sourceRow.Cells[i].Value;
                                if (destinationRow.Cells[i].Value != System.DBNull.Value)
                                    sourceRow.Cells[i].Value = (bool)destinationRow.Cells[i].Value;
                                else
                                    sourceRow.Cells[i].Value = System.DBNull.Value;
                                destinationRow.Cells[i].Value = tempBool;
                                if (tempBool == true)
                                    settingsEdited = true;
                            }
                            else
                            {
                                if (destinationRow.Cells[i].Value != System.DBNull.Value)
                                {
                                    sourceRow.Cells[i].Value = (bool)destinationRow.Cells[i].Value;
                                    destinationRow.Cells[i].Value = System.DBNull.Value;
                                }
                            }
                            break;

                        // The step info is left for ChangeButton, which writes it back after the
                        // swap.
                        case columnName_KeySelectionInfo:
                            break;
                    }
                }

                // A row is brand-editable only when its BaseKeyId is set, is not -1 and appears in
                // KeysUsedByBrand. Every other case marks the brand cells read-only.
                if (sourceRow.Cells[columnName_BaseKeyId].Value != System.DBNull.Value && (int)sourceRow.Cells[columnName_BaseKeyId].Value != -1)
                {
                    if (IsIntoList((int)sourceRow.Cells[columnName_BaseKeyId].Value, CurrentPackage.MMI.KeysUsedByBrand))
                    {
                        sourceRow.Cells[columnName_ReadOnly_Brand].Value = false;
                        // An editable row with no brand picture gets BrandGenericSelPictureSetMin,
                        // so GetPictureThumb on the next line always receives an id.
                        sourceRow.Cells[columnName_PicBrandId].Value = sourceRow.Cells[columnName_PicBrandId].Value != System.DBNull.Value ? (int)sourceRow.Cells[columnName_PicBrandId].Value : CurrentPackage.MMI.BrandGenericSelPictureSetMin;
                        sourceRow.Cells[columnName_PicBrandPreview].Value = CurrentPackage.MMI.GetPictureThumb((int)sourceRow.Cells[columnName_PicBrandId].Value);
                    }
                    else
                    {
                        sourceRow.Cells[columnName_ReadOnly_Brand].Value = true;
                        // A read-only row shows the ReadOnly_Not icon when the same three-flag
                        // condition that lets ChangeButton swap read-only keys holds. Otherwise it
                        // shows the ReadOnly icon.
                        if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && CurrentPackage.MMI.IsDalteno)
                        {
                            sourceRow.Cells[columnName_PicBrandPreview].Value = Properties.Resources.ReadOnly_Not;
                        }
                        else
                        {
                            sourceRow.Cells[columnName_PicBrandPreview].Value = Properties.Resources.ReadOnly;
                        }
                    }
                }
                else
                {
                    sourceRow.Cells[columnName_ReadOnly_Brand].Value = true;
                    if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && CurrentPackage.MMI.IsDalteno)
                    {
                        sourceRow.Cells[columnName_PicBrandPreview].Value = Properties.Resources.ReadOnly_Not;
                    }
                    else
                    {
                        sourceRow.Cells[columnName_PicBrandPreview].Value = Properties.Resources.ReadOnly;
                    }
                }

                // Same brand rule for the destination row, evaluated from its own BaseKeyId.
                if (destinationRow.Cells[columnName_BaseKeyId].Value != System.DBNull.Value && (int)destinationRow.Cells[columnName_BaseKeyId].Value != -1)
                {
                    if (IsIntoList((int)destinationRow.Cells[columnName_BaseKeyId].Value, CurrentPackage.MMI.KeysUsedByBrand))
                    {
                        destinationRow.Cells[columnName_ReadOnly_Brand].Value = false;
                        destinationRow.Cells[columnName_PicBrandId].Value = destinationRow.Cells[columnName_PicBrandId].Value != System.DBNull.Value ? (int)destinationRow.Cells[columnName_PicBrandId].Value : CurrentPackage.MMI.BrandGenericSelPictureSetMin;
                        destinationRow.Cells[columnName_PicBrandPreview].Value = CurrentPackage.MMI.GetPictureThumb((int)destinationRow.Cells[columnName_PicBrandId].Value);
                    }
                    else
                    {
                        destinationRow.Cells[columnName_ReadOnly_Brand].Value = true;
                        if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && CurrentPackage.MMI.IsDalteno)
                        {
                            destinationRow.Cells[columnName_PicBrandPreview].Value = Properties.Resources.ReadOnly_Not;
                        }
                        else
                        {
                            destinationRow.Cells[columnName_PicBrandPreview].Value = Properties.Resources.ReadOnly;
                        }
                    }
                }
                else
                {
                    destinationRow.Cells[columnName_ReadOnly_Brand].Value = true;
                    if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno && CurrentPackage.MMI.IsDalteno)
                    {
                        destinationRow.Cells[columnName_PicBrandPreview].Value = Properties.Resources.ReadOnly_Not;
                    }
                    else
                    {
                        destinationRow.Cells[columnName_PicBrandPreview].Value = Properties.Resources.ReadOnly;
                    }
                }
            }
            catch (Exception exc)
            {
                res = GigaTouchGlobal.WriteException(exc);
            }

            // Runs even after an exception, keeping BeginUpdate and EndUpdate paired.
            this.grdSelections.EndUpdate();
            return res;
        }

        /// <summary>
        /// Starts the two-step swap. The active row is stored as operationRow and recolored, and
        /// the swap itself happens when the user activates the second row. With no active row,
        /// nothing changes and the result is Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes ChangeButton()
        {
            RetCodes res = RetCodes.Ok;

            try
            {
                this.grdSelections.BeginUpdate();

                if (grdSelections.ActiveRow != null)
                {
                    // operationRow becomes the destination argument when
                    // grdSelections_AfterRowActivate calls ChangeButton(row, row).
                    operationRow = grdSelections.ActiveRow;
                    editorOperation = EditorOperation.ChangeButton;
                    FormatRowColors();
                }
            }
            catch (Exception exc)
            {
                res = GigaTouchGlobal.WriteException(exc);
            }

            this.grdSelections.EndUpdate();
            return res;
        }

        /// <summary>
        /// Re-applies the child band's ordering by KeyId using idsComparer, so rows follow key
        /// order after their contents change.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReSort()
        {
            RetCodes res = RetCodes.Ok;

            try
            {
                // Band 1 is the child band that holds the key rows; band 0 holds the top-level
                // rows.
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_KeyId].SortComparer = idsComparer;
                grdSelections.DisplayLayout.Bands[1].SortedColumns.Clear();
                // Clearing first leaves KeyId as the only sort column; false requests ascending
                // order.
                grdSelections.DisplayLayout.Bands[1].SortedColumns.Add(grdSelections.DisplayLayout.Bands[1].Columns[columnName_KeyId], false);
            }
            catch (Exception exc)
            {
                res = GigaTouchGlobal.WriteException(exc);
            }

            return res;
        }
        #endregion

        #region Events
        /// <summary>
        /// Handles row activation in two modes. In change mode it finishes the pending swap.
        /// Otherwise it updates the picture editors and the preview: top-level rows clear the
        /// selection, and child rows select their button on the state machine preview.
        /// </summary>
        private void grdSelections_AfterRowActivate(object sender, EventArgs e)
        {
            StateMachineObjectDefinition st = null;
            try
            {
                grdSelections.BeginUpdate();

                if (grdSelections.ActiveRow != null)
                {
                    // lastSelectedRow is the row just activated; in change mode it becomes the
                    // source of the swap.
                    lastSelectedRow = grdSelections.ActiveRow;

                    // ChangeButton's result is not checked here. The same call decides whether
                    // change mode ends, and RowSelected is raised either way.
                    if (editorOperation == EditorOperation.ChangeButton)
                    {
                        ChangeButton(lastSelectedRow, operationRow);


                        if (RowSelected != null)
                        {
                            RowSelected.Invoke(this, new EditorRowSelectedEventArgs((lastSelectedRow.Cells[columnName_KeyId].Value != System.DBNull.Value ? (int)lastSelectedRow.Cells[columnName_KeyId].Value : -1), true));
                        }
                    }
                    else
                    {
                        // Band 0 rows are top-level rows with no single button, so the picture
                        // editors are emptied and listeners get key -1 with false.
                        if (lastSelectedRow.Band.Index == 0)
                        {
                            enabledPictureEditor.Init("", "", true);
                            disabledPictureEditor.Init("", "", true);
                            dispensingPictureEditor.Init("", "", true);

                            // The previous preview object is deselected before anything new is
                            // selected.
                            if (oldSelectedObject != null)
                            {
                                PreviewObjectValueChanged.Invoke(this, new PreviewObjectValueChangedEventArgs(false, true, "ObjectSelected", oldSelectedObject));
                            }

                            if (RowSelected != null)
                            {
                                RowSelected.Invoke(this, new EditorRowSelectedEventArgs(-1, false));
                            }
                        }
                        else
                        {
                            ReloadSelectionPictureDetails();

                            if (oldSelectedObject != null)
                            {
                                PreviewObjectValueChanged.Invoke(this, new PreviewObjectValueChangedEventArgs(false, true, "ObjectSelected", oldSelectedObject));
                            }

                            // A preview target is built only when both KeyId and LayoutId are set.
                            // Otherwise st stays null and nothing is selected.
                            if (grdSelections.ActiveRow.Cells[columnName_KeyId].Value != System.DBNull.Value && grdSelections.ActiveRow.Cells[columnName_LayoutId].Value != System.DBNull.Value)
                            {
                                // The grid's KeyId is one-based and the preview item index is
                                // zero-based, so KeyId 5 selects item 4 on the selection keyboard
                                // of the given layout.
                                st = new StateMachineObjectDefinition(
                                                new StateMachineItemDefinition((int)grdSelections.ActiveRow.Cells[columnName_KeyId].Value - 1, PreviewableScreenObject.SelectionButton),
                                                new StateMachineKeyboardDefinition((int)grdSelections.ActiveRow.Cells[columnName_LayoutId].Value, KeyboardType.Selection));
                                PreviewObjectValueChanged.Invoke(this, new PreviewObjectValueChangedEventArgs(true, false, "ObjectSelected", st));
                            }


                            if (RowSelected != null)
                            {
                                RowSelected.Invoke(this, new EditorRowSelectedEventArgs((lastSelectedRow.Cells[columnName_KeyId].Value != System.DBNull.Value ? (int)lastSelectedRow.Cells[columnName_KeyId].Value : -1), true));
                            }
                        }
                    }

                    // Remembers what was selected so the next activation can deselect it. It is
                    // null in change mode, for top-level rows and when the ids are missing.
                    oldSelectedObject = st;
                }
            }
            catch (Exception exc)
            {
                WriteException(exc);
            }

            grdSelections.EndUpdate();
            // Re-enables the name and description prompts after the updates that SwapRows made
            // with initializing set.
            initializing = false;
        }

        /// <summary>
        /// Asks for confirmation before a user edit of Name or Description is committed, and
        /// cancels the edit on No. The check is skipped while initializing is true, so swaps write
        /// these columns without prompting.
        /// </summary>
        private void grdSelections_BeforeCellUpdate(object sender, BeforeCellUpdateEventArgs e)
        {
            try
            {
                DialogResult res = DialogResult.None;

                // A prompt that fails or gives any answer other than No lets the edit go through.
                if (initializing == false)
                {
                    if (e.Cell.Column.Key == columnName_Name)
                    {
                        PopupManager.ShowQuestionPopup(this.ParentForm, LocalizationManager.GetString("NoProductEditOnNameChange") + ". " + LocalizationManager.GetString("AskContinue") + "?" , PopupButtons.YesNo, out res);

                        if (res == System.Windows.Forms.DialogResult.No)
                        {
                            // Cancelling keeps the cell's previous value.
                            e.Cancel = true;
                        }
                    }

                    if (e.Cell.Column.Key == columnName_Description)
                    {
                        PopupManager.ShowQuestionPopup(this.ParentForm, LocalizationManager.GetString("NoProductEditOnDescriptionChange") + ". " + LocalizationManager.GetString("AskContinue") + "?" , PopupButtons.YesNo, out res);

                        if (res == System.Windows.Forms.DialogResult.No)
                        {
                            e.Cancel = true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }
        #endregion
    }
}
