/*
 * Links the selections grid (grdSelections) to the current package's key-selection records, and
 * lays the grid out for display. FormatGrid needs a bound grid with at least two bands. It sets
 * captions, widths and visibility by column key. It then walks each top-level row and its child
 * rows, setting row heights and which cells may be edited. DataTableToKeyAndSelections walks the
 * same child rows the other way: it matches each row to a KeySelectionInfoStep in
 * GigaTouchGlobal.CurrentPackage.MMI.KeySelections and copies the row's cells into it. Both public
 * methods catch any exception and return the code produced by GigaTouchGlobal.WriteException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Timers;
using Infragistics.Win;
using Infragistics.Win.Layout;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using System.IO.Ports;

using GigaTouch;
using GigaTouch.Localization;
using GigaTouch.Editors;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Package;

using Renci.SshNet;
using System.Security.Cryptography;


namespace GigaTouch.Editors
{
    public partial class editorSelections : editorGeneric
    {
        /// <summary>
        /// Copies the grid's key rows into the matching KeySelectionInfoStep records. Only the
        /// first child band of each top-level row is read, and a key row that matches no record is
        /// skipped without error. The grid holds key and selection ids one-based while the records
        /// hold them zero-based, so those two values are reduced by one; the triad id is used
        /// unchanged. An exception stops the walk where it occurs, so the rows handled before it
        /// stay applied.
        /// </summary>
        public GigaTouchGlobal.RetCodes DataTableToKeyAndSelections()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            KeySelectionInfoStep cKeySelInfo = null;
            try
            {

                // With no data source nothing is read and Ok is returned.
                if (grdSelections.DataSource != null)
                {
                    foreach (UltraGridRow rw in grdSelections.Rows)
                    {
                        // A top-level row without child bands contributes nothing.
                        if (rw.ChildBands != null && rw.ChildBands.Count > 0)
                        {
                            foreach (UltraGridRow rwSel in rw.ChildBands[0].Rows)
                            {
                                // Reset for every row so that a failed lookup leaves null and
                                // cannot reuse the record matched on the previous row.
                                cKeySelInfo = null;
                                if (rwSel.Cells[columnName_KeyId].Value != DBNull.Value)
                                {
                                    // The key id is tried first. For example, a grid key id of 5
                                    // looks up key 4.
                                    cKeySelInfo = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.GetItemByKey((int)rwSel.Cells[columnName_KeyId].Value - 1);
                                }
                                if (cKeySelInfo == null)
                                {
                                    // The selection id is only tried when the key lookup gave
                                    // nothing, either because the key cell is null or because no
                                    // record has that key.
                                    if (rwSel.Cells[columnName_SelectionId].Value != DBNull.Value)
                                    {
                                        cKeySelInfo = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.GetItemBySelection((int)rwSel.Cells[columnName_SelectionId].Value - 1);
                                    }
                                }
                                if (cKeySelInfo == null)
                                {
                                    // Last resort: the record is found by picture, using the triad
                                    // id as it stands.
                                    if (rwSel.Cells[columnName_TriadId].Value != DBNull.Value)
                                    {
                                        cKeySelInfo = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.GetItemByPicture((int)rwSel.Cells[columnName_TriadId].Value);
                                    }
                                }


                                // Once a record is found, every field below is overwritten from
                                // the row. A null id cell becomes -1 and a null text cell becomes
                                // an empty string, so clearing a cell in the grid clears that
                                // field in the record.
                                if (cKeySelInfo != null)
                                {

                                    if (rwSel.Cells[columnName_KeyId].Value != DBNull.Value)
                                    {
                                        // Written back zero-based, the same shift the lookup used.
                                        cKeySelInfo.KeyId = (int)rwSel.Cells[columnName_KeyId].Value - 1;
                                    }
                                    else
                                    {
                                        cKeySelInfo.KeyId = -1;
                                    }

                                    if (rwSel.Cells[columnName_SelectionId].Value != DBNull.Value)
                                    {
                                        cKeySelInfo.SelectionId = (int)rwSel.Cells[columnName_SelectionId].Value - 1;
                                    }
                                    else
                                    {
                                        cKeySelInfo.SelectionId = -1;
                                    }

                                    if (rwSel.Cells[columnName_NameId].Value != DBNull.Value)
                                    {
                                        // The name id is stored as the grid shows it, without the
                                        // one-based shift used for key and selection.
                                        cKeySelInfo.NameId = (int)rwSel.Cells[columnName_NameId].Value;
                                    }
                                    else
                                    {
                                        cKeySelInfo.NameId = -1;
                                    }

                                    if (rwSel.Cells[columnName_Name].Value != DBNull.Value)
                                    {
                                        cKeySelInfo.Name = (string)rwSel.Cells[columnName_Name].Value;
                                    }
                                    else
                                    {
                                        cKeySelInfo.Name = "";
                                    }

                                    if (rwSel.Cells[columnName_Description].Value != DBNull.Value)
                                    {
                                        cKeySelInfo.Description = (string)rwSel.Cells[columnName_Description].Value;
                                    }
                                    else
                                    {
                                        cKeySelInfo.Description = "";
                                    }

                                    // The triad fields change only when both TriadId and
                                    // TriadEdited hold values. With TriadId set but TriadEdited
                                    // null, the record's triad id and pictures stay as they were.
                                    if (rwSel.Cells[columnName_TriadId].Value != DBNull.Value)
                                    {
                                        //also serviced generation of new Selection. 

                                        if (rwSel.Cells[columnName_TriadEdited].Value != DBNull.Value)
                                        {
                                            cKeySelInfo.TriadId = (int)rwSel.Cells[columnName_TriadId].Value;
                                            // The picture set is created on demand so that its
                                            // NumericName can follow the triad id set just above.
                                            if (cKeySelInfo.TriadPictures == null)
                                            {
                                                cKeySelInfo.TriadPictures = new SelectionTriadFromFileSystem();
                                            }
                                            cKeySelInfo.TriadPictures.NumericName = cKeySelInfo.TriadId;

                                            // Following if gets wxecuted also when the selcton ini file is written... exposes temporary copy paths
                                            if ((rwSel.Cells[columnName_PicPreview].Value != DBNull.Value || shownSelectionState != GigaTouchGlobal.SelectionState.Enabled)
                                                && rwSel.Cells[columnName_PicEnabledPath].Value != DBNull.Value && rwSel.Cells[columnName_PicEnabledName].Value != DBNull.Value)
                                            {
                                                // A state picture is replaced only when both its
                                                // path cell and its name cell are filled. In
                                                // addition, either the row must have a preview
                                                // value, or the editor must not currently be showing
                                                // this state. The file path is the path cell, then a
                                                // backslash, then the name cell.
                                                cKeySelInfo.TriadPictures.EnabledPicture = new SelectionItemFromFileSystem(rwSel.Cells[columnName_PicEnabledPath].Value + @"\" + rwSel.Cells[columnName_PicEnabledName].Value);
                                            }
                                            // Same rule for the dispensing picture, checked
                                            // against the Dispensing state.
                                            if ((rwSel.Cells[columnName_PicPreview].Value != DBNull.Value || shownSelectionState != GigaTouchGlobal.SelectionState.Dispensing)
                                                && rwSel.Cells[columnName_PicDispensingPath].Value != DBNull.Value && rwSel.Cells[columnName_PicDispensingName].Value != DBNull.Value)
                                            {
                                                cKeySelInfo.TriadPictures.DispensingPicture = new SelectionItemFromFileSystem(rwSel.Cells[columnName_PicDispensingPath].Value + @"\" + rwSel.Cells[columnName_PicDispensingName].Value);
                                            }
                                            // Same rule for the disabled picture, checked against
                                            // the Disabled state.
                                            if ((rwSel.Cells[columnName_PicPreview].Value != DBNull.Value || shownSelectionState != GigaTouchGlobal.SelectionState.Disabled)
                                                && rwSel.Cells[columnName_PicDisabledPath].Value != DBNull.Value && rwSel.Cells[columnName_PicDisabledName].Value != DBNull.Value)
                                            {
                                                cKeySelInfo.TriadPictures.DisabledPicture = new SelectionItemFromFileSystem(rwSel.Cells[columnName_PicDisabledPath].Value + @"\" + rwSel.Cells[columnName_PicDisabledName].Value);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A row without a triad id removes both the record's triad
                                        // id and its whole picture set.
                                        cKeySelInfo.TriadId = -1;
                                        cKeySelInfo.TriadPictures = null;
                                    }

                                    // Unlike the fields above, a null brand cell leaves
                                    // BrandPictureId untouched instead of resetting it.
                                    if (rwSel.Cells[columnName_PicBrandId].Value != DBNull.Value)
                                    {
                                        cKeySelInfo.BrandPictureId = (int)rwSel.Cells[columnName_PicBrandId].Value;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The code from WriteException becomes this method's result instead of Ok.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }


        private void grdSelections_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
        }
        /// <summary>
        /// Lays out the two-band grid and sets per-row edit rules. Column keys are looked up in
        /// both bands, so a key absent from a band throws; the remaining formatting is then skipped
        /// and the catch returns the error code. Row formatting runs last, after columns and cell
        /// appearance, and the grid ends fully expanded.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatGrid()
        {

            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            int iBandIndex, iColIndex, iChildBandIndex;

            try
            {

                // Applies the shared grid defaults first, so the band-specific settings below take
                // precedence over them.
                GigaTouchGlobal.StandardizeGrid(ref grdSelections, true, true);
                // MultiBand shows band 0 rows with their band 1 child rows nested under them,
                // arranged vertically.
                grdSelections.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.MultiBand;
                grdSelections.DisplayLayout.ViewStyleBand = ViewStyleBand.Vertical;

                // Localize Titles
                grdSelections.DisplayLayout.Bands[0].Columns[columnName_LayoutId].Header.Caption = LocalizationManager.GetString("ColumnTitle_LayoutId");
                // Band 0 shows only Description and InScreens; LayoutId is captioned but hidden
                // below.
                grdSelections.DisplayLayout.Bands[0].Columns[columnName_Description].Header.Caption = LocalizationManager.GetString("ColumnTitle_Description");
                grdSelections.DisplayLayout.Bands[0].Columns[columnName_InScreens].Header.Caption = LocalizationManager.GetString("ColumnTitle_InScreens");

                grdSelections.DisplayLayout.Bands[1].Columns[columnName_KeyId].Header.Caption = LocalizationManager.GetString("ColumnTitle_KeyId");
                // Each Base column reuses the caption of its counterpart. All of them are hidden
                // below.
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_BaseKeyId].Header.Caption = LocalizationManager.GetString("ColumnTitle_KeyId");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_SelectionId].Header.Caption = LocalizationManager.GetString("ColumnTitle_SelectionId");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_BaseSelectionId].Header.Caption = LocalizationManager.GetString("ColumnTitle_SelectionId");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_NameId].Header.Caption = LocalizationManager.GetString("ColumnTitle_NameId");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_Name].Header.Caption = LocalizationManager.GetString("ColumnTitle_Name");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_Description].Header.Caption = LocalizationManager.GetString("ColumnTitle_Description");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_TriadId].Header.Caption = LocalizationManager.GetString("ColumnTitle_TriadId");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_BaseTriadId].Header.Caption = LocalizationManager.GetString("ColumnTitle_TriadId");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicPreview].Header.Caption = LocalizationManager.GetString("ColumnTitle_EnabledPic");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicEnabledName].Header.Caption = LocalizationManager.GetString("ColumnTitle_EnabledPicName");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicDispensingName].Header.Caption = LocalizationManager.GetString("ColumnTitle_DispensingPicName");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicDisabledName].Header.Caption = LocalizationManager.GetString("ColumnTitle_DisabledPicName");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_DispensingMaskFullName].Header.Caption = LocalizationManager.GetString("ColumnTitle_DispensingMaskName");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_DisabledMaskFullName].Header.Caption = LocalizationManager.GetString("ColumnTitle_DisabledMaskName");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_KeyEdited].Header.Caption = LocalizationManager.GetString("ColumnTitle_KeyEdited");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_SelectionEdited].Header.Caption = LocalizationManager.GetString("ColumnTitle_SelectionEdited");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_TriadEdited].Header.Caption = LocalizationManager.GetString("ColumnTitle_TriadEdited");
                // The four ReadOnly flag columns share one caption. They stay hidden and are read
                // as data, for example by FormatKeyRow.
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_ReadOnly_KeySel].Header.Caption = LocalizationManager.GetString("ColumnTitle_ReadOnly");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_ReadOnly_SelTriad].Header.Caption = LocalizationManager.GetString("ColumnTitle_ReadOnly");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_ReadOnly_SelName].Header.Caption = LocalizationManager.GetString("ColumnTitle_ReadOnly");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_ReadOnly_Brand].Header.Caption = LocalizationManager.GetString("ColumnTitle_ReadOnly");
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicBrandPreview].Header.Caption = LocalizationManager.GetString("ColumnTitle_BrandPreview");

                // In GTRedux mode the key and selection id columns are hidden further down, so
                // this branch does not size them.
                if (Program.GTRedux)
                {
                    // Both Name and Description are sized here, although only one of them is
                    // visible for a given machine type.
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_Name].Width = 45;
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_NameId].Width = 15;
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_Description].Width = 45;
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_TriadId].Width = 15;
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicPreview].Width = 30;
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicBrandPreview].Width = 30;
                    grdSelections.DisplayLayout.Bands[0].Columns[columnName_Description].ColSpan = 2;
                    grdSelections.DisplayLayout.Bands[0].Columns[columnName_InScreens].ColSpan = 3;
                }
                else
                {
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_KeyId].Width = 10;
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_SelectionId].Width = 10;
                    // Machine type "8D" shows Name instead of Description, so only the visible one
                    // of the two is widened.
                    if (GigaTouchGlobal.CurrentPackage.MMI.MachineType != "8D")
                    {
                        grdSelections.DisplayLayout.Bands[1].Columns[columnName_Description].Width = 35;
                    }
                    else
                    {
                        grdSelections.DisplayLayout.Bands[1].Columns[columnName_Name].Width = 35;
                    }
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_NameId].Width = 15;
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_TriadId].Width = 10;
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicPreview].Width = 20;
                    grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicBrandPreview].Width = 20;
                    // Both branches give band 0 the same column spans.
                    grdSelections.DisplayLayout.Bands[0].Columns[columnName_Description].ColSpan = 2;
                    grdSelections.DisplayLayout.Bands[0].Columns[columnName_InScreens].ColSpan = 3;
                }

                grdSelections.DisplayLayout.Bands[0].Columns[columnName_LayoutId].Hidden = true;
                grdSelections.DisplayLayout.Bands[0].Columns[columnName_Description].Hidden = false;
                grdSelections.DisplayLayout.Bands[0].Columns[columnName_InScreens].Hidden = false;

                // LayoutId is hidden in both bands.
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_LayoutId].Hidden = true;
                // The key and selection id columns are shown only outside GTRedux mode.
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_KeyId].Hidden = Program.GTRedux;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_BaseKeyId].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_SelectionId].Hidden = Program.GTRedux;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_BaseSelectionId].Hidden = true;
                // Name and NameId are shown only for "8D", and Description only for other machine
                // types. Exactly one of the two text columns is therefore visible.
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_NameId].Hidden = GigaTouchGlobal.CurrentPackage.MMI.MachineType != "8D";
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_Name].Hidden = GigaTouchGlobal.CurrentPackage.MMI.MachineType != "8D";
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_Description].Hidden = GigaTouchGlobal.CurrentPackage.MMI.MachineType == "8D";
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_TriadId].Hidden = false;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_BaseTriadId].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicPreview].Hidden = false;
                // The path, name and source columns behind each picture are kept as data for
                // DataTableToKeyAndSelections but never displayed.
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicEnabledName].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicEnabledPath].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicEnabledSource].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicDispensingName].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicDispensingPath].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicDispensingSource].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicDisabledName].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicDisabledPath].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicDisabledSource].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_DisabledMaskFullName].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_DisabledMaskId].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_DispensingMaskFullName].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_DispensingMaskId].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicBrandId].Hidden = true;
                // The brand preview column appears only when the package has brands.
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_PicBrandPreview].Hidden = !(GigaTouchGlobal.CurrentPackage.MMI.HasBrands);
                // The Edited flags, KeySelectionInfo and ReadOnly flags stay hidden but remain
                // available to the code that reads rows.
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_KeyEdited].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_SelectionEdited].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_TriadEdited].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_KeySelectionInfo].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_ReadOnly_KeySel].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_ReadOnly_SelTriad].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_ReadOnly_SelName].Hidden = true;
                grdSelections.DisplayLayout.Bands[1].Columns[columnName_ReadOnly_Brand].Hidden = true;


                FormatRowColors();

                // These Override settings set the default cell look for the whole grid: text and
                // images centred, bold 12-point font.
                grdSelections.DisplayLayout.Override.CellAppearance.TextHAlign = HAlign.Center;
                grdSelections.DisplayLayout.Override.CellAppearance.TextVAlign = VAlign.Middle;
                grdSelections.DisplayLayout.Override.CellAppearance.FontData.Bold = DefaultableBoolean.True;
                grdSelections.DisplayLayout.Override.CellAppearance.FontData.SizeInPoints = 12;
                grdSelections.DisplayLayout.Override.CellAppearance.ImageHAlign = HAlign.Center;
                grdSelections.DisplayLayout.Override.CellAppearance.ImageVAlign = VAlign.Middle;

                // update keyboard and key row height and colors

                for (iBandIndex = 0; iBandIndex < grdSelections.Rows.Count; iBandIndex++)
                {

                    // Each top-level row gets the short, locked keyboard row style. Its child rows
                    // then get the key row rules.
                    FormatKeyboardRow(grdSelections.Rows[iBandIndex]);
                    if (grdSelections.Rows[iBandIndex].ChildBands != null)
                    {
                        for (iChildBandIndex = 0; iChildBandIndex < grdSelections.Rows[iBandIndex].ChildBands.Count; iChildBandIndex++)
                        {
                            // iColIndex counts the child rows of the band, not columns.
                            for (iColIndex = 0; iColIndex < grdSelections.Rows[iBandIndex].ChildBands[iChildBandIndex].Rows.Count; iColIndex++)
                            {

                                FormatKeyRow(grdSelections.Rows[iBandIndex].ChildBands[iChildBandIndex].Rows[iColIndex]);
                            }
                        }
                    }
                }

                // Expands every row and its descendants, so all key rows are visible once
                // formatting ends.
                grdSelections.Rows.ExpandAll(true);

            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        /// <summary>
        /// Chooses a key color from editorOperation. ChangeButton, Drag and None each map to a
        /// GigaTouchGlobal color, and any other operation keeps Goldenrod.
        /// </summary>
        public void FormatRowColors()
        {

            Color cKeyColor = Color.Goldenrod;

            switch (editorOperation)
            {
                case GigaTouchGlobal.EditorOperation.ChangeButton:
                    cKeyColor = GigaTouchGlobal.colorBack1_Selected_Available;
                    break;

                case GigaTouchGlobal.EditorOperation.Drag:
                    cKeyColor = GigaTouchGlobal.colorBack1_Standard_Highlighted;
                    break;

                case GigaTouchGlobal.EditorOperation.None:
                    cKeyColor = GigaTouchGlobal.colorBack1_Standard_Available;
                    break;

            }
        }

        /// <summary>
        /// Top-level rows are 25 high, use a glass gradient and have every cell set to NoEdit. A
        /// null row is ignored.
        /// </summary>
        private void FormatKeyboardRow(UltraGridRow row)
        {
            if (row != null)
            {
                row.Height = 25;
                for (int iCounter = 0; iCounter < row.Cells.Count; iCounter++)
                {
                    row.Cells[iCounter].Appearance.BackGradientStyle = GradientStyle.GlassTop20;
                    row.Cells[iCounter].Activation = Activation.NoEdit;
                }
            }
        }

        /// <summary>
        /// Key rows are 50 high. Only their Name and Description cells can become editable, and
        /// each of them does so only under its own conditions; NameId is left as it was, and every
        /// other column is set to NoEdit.
        /// </summary>
        private void FormatKeyRow(UltraGridRow row)
        {
            bool ReadOnly = false;
            // Stays -1 unless the Name case reads a non-null NameId cell. A value of -1 blocks
            // both the drop-down and editing for the name.
            int iNameId = -1;
            if (row != null)
            {
                row.Height = 50;
                for (int iCounter = 0; iCounter < row.Cells.Count; iCounter++)
                {
                    row.Cells[iCounter].ButtonAppearance.ForeColor = Color.MidnightBlue;
                    // FullEditorDisplay makes the cell show its editor, so a drop-down button is
                    // visible without entering the cell.
                    row.Cells[iCounter].CellDisplayStyle = CellDisplayStyle.FullEditorDisplay;

                    switch (row.Cells[iCounter].Column.Key)
                    {
                        case columnName_Name:
                            // The id is read from the sibling NameId cell whenever the loop
                            // reaches the Name column, independent of where NameId sits in the
                            // column order.
                            if (row.Cells[columnName_NameId].Value != DBNull.Value)
                            {
                                iNameId = (int)row.Cells[columnName_NameId].Value;
                            }
                            if (iNameId != -1)
                            {
                                // A row with a name id turns its name cell into a drop-down.
                                row.Cells[iCounter].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDown;
                            }
                            // With super permissions on a Dalteno package, the per-row
                            // ReadOnly_SelName flag is ignored and names stay editable, unless the
                            // user config sets IgnoreSuperPermissions.
                            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
                            {
                                ReadOnly = false;
                            }
                            else
                            {
                                // The cast needs the flag cell to hold a bool. A DBNull value
                                // throws out of this method, and FormatGrid's catch then reports
                                // it.
                                ReadOnly = (bool)row.Cells[columnName_ReadOnly_SelName].Value;
                            }
                            // Edit is allowed only when all three hold: the name has a value, it
                            // is not read-only, and a name id exists. For example, NameId 3 with
                            // ReadOnly_SelName false and a name present gives AllowEdit; NameId
                            // null gives NoEdit.
                            if (row.Cells[iCounter].Value != DBNull.Value && !ReadOnly && iNameId != -1)
                            {
                                row.Cells[iCounter].Activation = Activation.AllowEdit;
                            }
                            else
                            {
                                row.Cells[iCounter].Activation = Activation.NoEdit;
                            }
                            break;
                        // The NameId cell's Activation is left unchanged here.
                        case columnName_NameId:
                            break;
                        // The description is editable only when it has a value and the row has a
                        // selection id. A key with no selection keeps its description locked.
                        case columnName_Description:
                            if (row.Cells[iCounter].Value != DBNull.Value)
                            {
                                if (row.Cells[columnName_SelectionId].Value == DBNull.Value)
                                {
                                    row.Cells[iCounter].Activation = Activation.NoEdit;
                                    break;
                                }
                                else
                                {
                                    row.Cells[iCounter].Activation = Activation.AllowEdit;
                                    break;
                                }
                            }
                            else
                            {
                                row.Cells[iCounter].Activation = Activation.NoEdit;
                                break;
                            }
                        // The triad id is never edited in the grid; it changes only through the
                        // triad columns that DataTableToKeyAndSelections reads.
                        case columnName_TriadId:
                            row.Cells[iCounter].Activation = Activation.NoEdit;
                            break;
                        // The picture and brand preview cells show images only and stay read-only.
                        case columnName_PicPreview:
                        case columnName_PicBrandPreview:
                            row.Cells[iCounter].Activation = Activation.NoEdit;
                            break;
                        // Every other column, including all the hidden data columns, is locked.
                        default:
                            row.Cells[iCounter].Activation = Activation.NoEdit;
                            break;
                    }
                }
            }
        }
        public override void AdaptToNewSize()
        {

        }
        /// <summary>
        /// Raises PreviewObjectValueChanged with oldSelectedObject, but only when a handler is
        /// attached and a previous object is held; otherwise it does nothing. The event name passed
        /// is "ObjectSelected".
        /// </summary>
        public void PrepareToHide()
        {
            if (PreviewObjectValueChanged == null)
            {
            }
            else
            {
                if (oldSelectedObject == null)
                {
                }
                else
                {
                    PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(false, true, "ObjectSelected", oldSelectedObject));
                }
            }

        }
    }
}
