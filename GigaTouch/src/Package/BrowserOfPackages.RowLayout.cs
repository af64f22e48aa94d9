/*
 * Lays out and colours the rows of the packages grid from each row's repository node, its pending
 * operation status and whether it is the selected row, and reacts to row activation and
 * double-clicks. Activating a row resets the previously remembered row, remembers the new active
 * row, lays it out as selected and raises the row-selected event. SetRowLayout chooses the row's
 * icons, which columns are visible and the row height, then hands off to SetRowColors. A
 * double-click is dispatched by the row's object type to fold or unfold the tree, toggle a row,
 * open the database or open one part of a package. Collected error messages are shown afterwards.
 * The handlers share lastSelectedRow, reducedInterface and errorMessages.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;

namespace GigaTouch.Package
{
    internal partial class BrowserOfPackages : UserControl
    {
        #region Public methods
        /// <summary>
        /// Rebuilds one row's appearance: status icon, icon span, column visibility, the five
        /// sub-node icons with their titles, and row height, then its colours. pHotTrackedCellKey
        /// names the column under the pointer and only matters for a selected row.
        /// pDatabaseGTLastEdited is compared with a package's own database edit time to choose its
        /// database icon. With pRecursive set, child bands are laid out too.
        /// </summary>
        public void SetRowLayout(UltraGridRow pRow, Boolean pRowIsSelected, String pHotTrackedCellKey, Boolean pRecursive, System.DateTime pDatabaseGTLastEdited)
        {
            RepositoryNode localRowNode = null;
            // Everything runs inside try/catch so a failing cast or a missing node is logged
            // instead of thrown. EndUpdate sits after the catch so the grid is always released
            // from BeginUpdate.
            try
            {
                // Suspends grid painting while the many cell and column properties below change,
                // so the row redraws once at EndUpdate.
                grdPackages.BeginUpdate();
                // A null row or a row without cells skips the layout, but the remembered row is
                // still recoloured further down.
                if (pRow != null && pRow.Cells.Count > 0)
                {
                    pRow.Cells[BrowserOfPackages.columnName_OriginalName].Hidden = true;
                    pRow.Cells[BrowserOfPackages.columnName_ShownName].Column.CellClickAction = CellClickAction.RowSelect;
                    // The node object is stored in a hidden cell. It may be null, and the later
                    // branch that checks localRowNode for null relies on that.
                    localRowNode = (RepositoryNode)pRow.Cells[BrowserOfPackages.columnName_RepositoryNode].Value;
                    // The status cell holds the pending form operation for this row. When it is
                    // null, the icon cell keeps whatever value it already had.
                    if (pRow.Cells[BrowserOfPackages.columnName_Status].Value != null)
                    {
                        switch ((GigaTouchGlobal.FormOperation)pRow.Cells[BrowserOfPackages.columnName_Status].Value)
                        {
                            // For None and Select, the icon comes from the node itself: the
                            // selected variant when this row is selected, otherwise the standard
                            // one.
                            case GigaTouchGlobal.FormOperation.None:
                                if (pRowIsSelected)
                                {
                                    pRow.Cells[BrowserOfPackages.columnName_Icon].Value = localRowNode.NodeIcon_Selected;
                                }
                                else
                                {
                                    pRow.Cells[BrowserOfPackages.columnName_Icon].Value = localRowNode.NodeIcon_Standard;
                                }
                                break;
                            case GigaTouchGlobal.FormOperation.Select:
                                if (pRowIsSelected)
                                {
                                    pRow.Cells[BrowserOfPackages.columnName_Icon].Value = localRowNode.NodeIcon_Selected;
                                }
                                else
                                {
                                    pRow.Cells[BrowserOfPackages.columnName_Icon].Value = localRowNode.NodeIcon_Standard;
                                }
                                break;
                            // For Copy and Cut, the row shows the command's own icon in place of
                            // the node icon whatever the object type, which marks it as pending
                            // that operation.
                            case GigaTouchGlobal.FormOperation.Copy:
                                if ((GigaTouchGlobal.ArchiveObject)pRow.Cells[BrowserOfPackages.columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Folder)
                                {
                                    pRow.Cells[BrowserOfPackages.columnName_Icon].Value = GigaTouchGlobal.Icon_cmdCopy;
                                }
                                else
                                {
                                    pRow.Cells[BrowserOfPackages.columnName_Icon].Value = GigaTouchGlobal.Icon_cmdCopy;
                                }
                                break;
                            case GigaTouchGlobal.FormOperation.Cut:
                                if ((GigaTouchGlobal.ArchiveObject)pRow.Cells[BrowserOfPackages.columnName_Type].Value == GigaTouchGlobal.ArchiveObject.Folder)
                                {
                                    pRow.Cells[BrowserOfPackages.columnName_Icon].Value = GigaTouchGlobal.Icon_cmdCut;
                                }
                                else
                                {
                                    pRow.Cells[BrowserOfPackages.columnName_Icon].Value = GigaTouchGlobal.Icon_cmdCut;
                                }
                                break;
                            // Duplicate, Rename, EditDescription, Remove and Export each show
                            // their command icon regardless of selection. Any other status leaves
                            // the icon untouched.
                            case GigaTouchGlobal.FormOperation.Duplicate:
                                pRow.Cells[BrowserOfPackages.columnName_Icon].Value = GigaTouchGlobal.Icon_cmdDuplicate;
                                break;
                            case GigaTouchGlobal.FormOperation.Rename:
                                pRow.Cells[BrowserOfPackages.columnName_Icon].Value = GigaTouchGlobal.Icon_cmdRename;
                                break;
                            case GigaTouchGlobal.FormOperation.EditDescription:
                                pRow.Cells[BrowserOfPackages.columnName_Icon].Value = GigaTouchGlobal.Icon_cmdEditDescription;
                                break;
                            case GigaTouchGlobal.FormOperation.Remove:
                                pRow.Cells[BrowserOfPackages.columnName_Icon].Value = GigaTouchGlobal.Icon_cmdRemove;
                                break;
                            case GigaTouchGlobal.FormOperation.Export:
                                pRow.Cells[BrowserOfPackages.columnName_Icon].Value = GigaTouchGlobal.Icon_cmdExport;
                                break;
                        }
                    }
                    // In row-layout mode a span of 2 lets the icon cover both layout rows of an
                    // expanded, selected row. Column properties belong to the band, so every row
                    // of that band shares the span set by the most recent call.
                    if (pRowIsSelected)
                    {
                        pRow.Cells[BrowserOfPackages.columnName_Icon].Column.RowLayoutColumnInfo.SpanY = 2;
                    }
                    else
                    {
                        pRow.Cells[BrowserOfPackages.columnName_Icon].Column.RowLayoutColumnInfo.SpanY = 1;
                    }
                    // Only the shown name stays visible. The real and original names, the original
                    // description and the oversize flag are kept as data columns. The description
                    // appears only while the row is selected.
                    pRow.Cells[BrowserOfPackages.columnName_RealName].Column.Hidden = true;
                    pRow.Cells[BrowserOfPackages.columnName_ShownName].Column.Hidden = false;
                    pRow.Cells[BrowserOfPackages.columnName_OriginalName].Column.Hidden = true;
                    pRow.Cells[BrowserOfPackages.columnName_Description].Column.Hidden = !pRowIsSelected;
                    pRow.Cells[BrowserOfPackages.columnName_OriginalDescription].Column.Hidden = true;
                    pRow.Cells[BrowserOfPackages.columnName_Oversize].Column.Hidden = true;
                    // A selected row gets hot-trackable sub-node icons and coloured, possibly bold
                    // titles. An unselected row gets only the standard icons, because its titles
                    // are hidden later anyway.
                    if (pRowIsSelected)
                    {
                        // A part counts as hot-tracked when the pointer is on either its icon or
                        // its title column. For example, with HasMMI true and pHotTrackedCellKey
                        // equal to the MMI title key, the hot icon is chosen, the title takes the
                        // standard selected colour and turns bold.
                        pRow.Cells[BrowserOfPackages.columnName_MMISubNode].Value = RepositoryNode.GetMMIIcon_Selected(localRowNode.HasMMI, (pHotTrackedCellKey == BrowserOfPackages.columnName_MMISubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_MMISubNodeTitle));
                        // The same colour goes into the normal, active and selected appearances,
                        // so the title looks the same whether or not the grid marks the cell as
                        // active or selected. A missing part uses the disabled colour.
                        pRow.Cells[BrowserOfPackages.columnName_MMISubNodeTitle].Appearance.ForeColor = localRowNode.HasMMI ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_MMISubNodeTitle].ActiveAppearance.ForeColor = localRowNode.HasMMI ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_MMISubNodeTitle].SelectedAppearance.ForeColor = localRowNode.HasMMI ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        // Bold needs both the part to exist and the pointer on it, so a
                        // hot-tracked but missing part stays plain. A null hot-tracked key matches
                        // no column, so nothing is bold.
                        pRow.Cells[BrowserOfPackages.columnName_MMISubNodeTitle].Appearance.FontData.Bold = (localRowNode.HasMMI && ((pHotTrackedCellKey == BrowserOfPackages.columnName_MMISubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_MMISubNodeTitle))) ? DefaultableBoolean.True : DefaultableBoolean.False;

                        pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNode].Value = RepositoryNode.GetPlaylistIcon_Selected(localRowNode.HasPlaylist, (pHotTrackedCellKey == BrowserOfPackages.columnName_PlaylistSubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_PlaylistSubNodeTitle));
                        pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNodeTitle].Appearance.ForeColor = localRowNode.HasPlaylist ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNodeTitle].ActiveAppearance.ForeColor = localRowNode.HasPlaylist ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNodeTitle].SelectedAppearance.ForeColor = localRowNode.HasPlaylist ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNodeTitle].Appearance.FontData.Bold = (localRowNode.HasPlaylist && ((pHotTrackedCellKey == BrowserOfPackages.columnName_PlaylistSubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_PlaylistSubNodeTitle))) ? DefaultableBoolean.True : DefaultableBoolean.False;

                        pRow.Cells[BrowserOfPackages.columnName_SetupSubNode].Value = RepositoryNode.GetSetupIcon_Selected(localRowNode.HasSetup, (pHotTrackedCellKey == BrowserOfPackages.columnName_SetupSubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_SetupSubNodeTitle));
                        pRow.Cells[BrowserOfPackages.columnName_SetupSubNodeTitle].Appearance.ForeColor = localRowNode.HasSetup ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_SetupSubNodeTitle].ActiveAppearance.ForeColor = localRowNode.HasSetup ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_SetupSubNodeTitle].SelectedAppearance.ForeColor = localRowNode.HasSetup ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_SetupSubNodeTitle].Appearance.FontData.Bold = (localRowNode.HasSetup && ((pHotTrackedCellKey == BrowserOfPackages.columnName_SetupSubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_SetupSubNodeTitle))) ? DefaultableBoolean.True : DefaultableBoolean.False;

                        // The database icon takes two extra inputs: whether the shown database is
                        // up to date, and the node's database status.
                        if (localRowNode.HasDatabase)
                        {
                            // Only a package compares its database's LastEditTime with
                            // pDatabaseGTLastEdited. Equal times (CompareTo returns 0) pass true,
                            // and any difference passes false. Other object types always pass
                            // true.
                            if (localRowNode.Type == GigaTouchGlobal.ArchiveObject.Package)
                            {
                                pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNode].Value = RepositoryNode.GetDatabaseIcon_Selected(localRowNode.HasDatabase, (pHotTrackedCellKey == BrowserOfPackages.columnName_DatabaseSubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_DatabaseSubNodeTitle), pDatabaseGTLastEdited.CompareTo(localRowNode.NodeDatabase.LastEditTime) == 0, localRowNode.DatabaseStatus);
                            }
                            else
                            {
                                pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNode].Value = RepositoryNode.GetDatabaseIcon_Selected(localRowNode.HasDatabase, (pHotTrackedCellKey == BrowserOfPackages.columnName_DatabaseSubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_DatabaseSubNodeTitle), true, localRowNode.DatabaseStatus);
                            }
                        }
                        else
                        {
                            // Without a database, the icon is asked for with "up to date" set and
                            // status Available, so only the HasDatabase flag decides its look.
                            pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNode].Value = RepositoryNode.GetDatabaseIcon_Selected(localRowNode.HasDatabase, (pHotTrackedCellKey == BrowserOfPackages.columnName_DatabaseSubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_DatabaseSubNodeTitle), true, GigaTouchGlobal.DatabaseElementStatus.Available);
                        }
                        pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNodeTitle].Appearance.ForeColor = localRowNode.HasDatabase ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNodeTitle].ActiveAppearance.ForeColor = localRowNode.HasDatabase ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNodeTitle].SelectedAppearance.ForeColor = localRowNode.HasDatabase ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNodeTitle].Appearance.FontData.Bold = (localRowNode.HasDatabase && ((pHotTrackedCellKey == BrowserOfPackages.columnName_DatabaseSubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_DatabaseSubNodeTitle))) ? DefaultableBoolean.True : DefaultableBoolean.False;

                        pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNode].Value = RepositoryNode.GetPlanogramIcon_Selected(localRowNode.HasPlanogram, (pHotTrackedCellKey == BrowserOfPackages.columnName_PlanogramSubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_PlanogramSubNodeTitle));
                        pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNodeTitle].Appearance.ForeColor = localRowNode.HasPlanogram ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNodeTitle].ActiveAppearance.ForeColor = localRowNode.HasPlanogram ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNodeTitle].SelectedAppearance.ForeColor = localRowNode.HasPlanogram ? GigaTouchGlobal.colorFore_Standard_Selected : GigaTouchGlobal.colorFore_None_DisabledSelected;
                        pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNodeTitle].Appearance.FontData.Bold = (localRowNode.HasPlanogram && ((pHotTrackedCellKey == BrowserOfPackages.columnName_PlanogramSubNode) || (pHotTrackedCellKey == BrowserOfPackages.columnName_PlanogramSubNodeTitle))) ? DefaultableBoolean.True : DefaultableBoolean.False;
                    }
                    else if (localRowNode != null)
                    {
                        pRow.Cells[BrowserOfPackages.columnName_MMISubNode].Value = RepositoryNode.GetMMIIcon_Standard(localRowNode.HasMMI);
                        pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNode].Value = RepositoryNode.GetPlaylistIcon_Standard(localRowNode.HasPlaylist);
                        pRow.Cells[BrowserOfPackages.columnName_SetupSubNode].Value = RepositoryNode.GetSetupIcon_Standard(localRowNode.HasSetup);
                        if (localRowNode.HasDatabase)
                        {
                            if (localRowNode.Type == GigaTouchGlobal.ArchiveObject.Package)
                            {
                                pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNode].Value = RepositoryNode.GetDatabaseIcon_Standard(localRowNode.HasDatabase, pDatabaseGTLastEdited.CompareTo(localRowNode.NodeDatabase.LastEditTime) == 0, localRowNode.DatabaseStatus);
                            }
                            else
                            {
                                pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNode].Value = RepositoryNode.GetDatabaseIcon_Standard(localRowNode.HasDatabase, true, localRowNode.DatabaseStatus);
                            }
                        }
                        else
                        {
                            pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNode].Value = RepositoryNode.GetDatabaseIcon_Standard(localRowNode.HasDatabase, true, GigaTouchGlobal.DatabaseElementStatus.Available);
                        }
                        pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNode].Value = RepositoryNode.GetPlanogramIcon_Standard(localRowNode.HasPlanogram);
                    }
                    else
                    {
                        // With no node, every part is drawn as absent and the database as up to
                        // date and Available.
                        pRow.Cells[BrowserOfPackages.columnName_MMISubNode].Value = RepositoryNode.GetMMIIcon_Standard(false);
                        pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNode].Value = RepositoryNode.GetPlaylistIcon_Standard(false);
                        pRow.Cells[BrowserOfPackages.columnName_SetupSubNode].Value = RepositoryNode.GetSetupIcon_Standard(false);
                        pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNode].Value = RepositoryNode.GetDatabaseIcon_Standard(false, true, GigaTouchGlobal.DatabaseElementStatus.Available);
                        pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNode].Value = RepositoryNode.GetPlanogramIcon_Standard(false);
                    }

                    // Visibility and height depend on the object type. When the type cell is null,
                    // the columns and height keep their previous values.
                    if (pRow.Cells[BrowserOfPackages.columnName_Type].Value != null)
                    {
                        // The reduced interface hides all sub-node icons, titles and the spacer
                        // column and keeps every row small, whatever its type or selection.
                        if (this.reducedInterface)
                        {
                            pRow.Cells[BrowserOfPackages.columnName_MMISubNode].Column.Hidden = true;
                            pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNode].Column.Hidden = true;
                            pRow.Cells[BrowserOfPackages.columnName_SetupSubNode].Column.Hidden = true;
                            pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNode].Column.Hidden = true;
                            pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNode].Column.Hidden = true;
                            pRow.Cells[BrowserOfPackages.columnName_MMISubNodeTitle].Column.Hidden = true;
                            pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNodeTitle].Column.Hidden = true;
                            pRow.Cells[BrowserOfPackages.columnName_SetupSubNodeTitle].Column.Hidden = true;
                            pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNodeTitle].Column.Hidden = true;
                            pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNodeTitle].Column.Hidden = true;
                            pRow.Cells[BrowserOfPackages.columnName_Empty].Column.Hidden = true;
                            pRow.Height = rowSize_small;
                        }
                        else
                        {
                            // The spacer column is shown in the full interface for every type,
                            // including types that reach the default case.
                            pRow.Cells[BrowserOfPackages.columnName_Empty].Column.Hidden = false;
                            switch ((GigaTouchGlobal.ArchiveObject)pRow.Cells[BrowserOfPackages.columnName_Type].Value)
                            {
                                // Structure and root rows expose only the database part. Its title
                                // appears, and the row grows to the large height, only while
                                // selected.
                                case GigaTouchGlobal.ArchiveObject.Structure:
                                case GigaTouchGlobal.ArchiveObject.Root:
                                    pRow.Cells[BrowserOfPackages.columnName_MMISubNode].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNode].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_SetupSubNode].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNode].Column.Hidden = false;
                                    pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNode].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_MMISubNodeTitle].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNodeTitle].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_SetupSubNodeTitle].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNodeTitle].Column.Hidden = !pRowIsSelected;
                                    pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNodeTitle].Column.Hidden = true;
                                    pRow.Height = pRowIsSelected ? rowSize_large : rowSize_small;
                                    break;
                                // Folders have no parts, so all sub-node columns are hidden. A
                                // selected folder grows only to the medium height, enough for its
                                // description.
                                case GigaTouchGlobal.ArchiveObject.Folder:
                                    pRow.Cells[BrowserOfPackages.columnName_MMISubNode].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNode].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_SetupSubNode].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNode].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNode].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_MMISubNodeTitle].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNodeTitle].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_SetupSubNodeTitle].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNodeTitle].Column.Hidden = true;
                                    pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNodeTitle].Column.Hidden = true;
                                    pRow.Height = pRowIsSelected ? rowSize_medium : rowSize_small;
                                    break;
                                // Package rows always show all five part icons. Their titles and
                                // the large height come only with selection.
                                case GigaTouchGlobal.ArchiveObject.Package:
                                    pRow.Cells[BrowserOfPackages.columnName_MMISubNode].Column.Hidden = false;
                                    pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNode].Column.Hidden = false;
                                    pRow.Cells[BrowserOfPackages.columnName_SetupSubNode].Column.Hidden = false;
                                    pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNode].Column.Hidden = false;
                                    pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNode].Column.Hidden = false;
                                    pRow.Cells[BrowserOfPackages.columnName_MMISubNodeTitle].Column.Hidden = !pRowIsSelected;
                                    pRow.Cells[BrowserOfPackages.columnName_PlaylistSubNodeTitle].Column.Hidden = !pRowIsSelected;
                                    pRow.Cells[BrowserOfPackages.columnName_SetupSubNodeTitle].Column.Hidden = !pRowIsSelected;
                                    pRow.Cells[BrowserOfPackages.columnName_DatabaseSubNodeTitle].Column.Hidden = !pRowIsSelected;
                                    pRow.Cells[BrowserOfPackages.columnName_PlanogramSubNodeTitle].Column.Hidden = !pRowIsSelected;
                                    pRow.Height = pRowIsSelected ? rowSize_large : rowSize_small;
                                    break;
                                // Any other object type leaves column visibility and height as
                                // they were.
                                default:
                                    break;
                            }
                        }
                    }
                    // Colours come last, after status and layout have been set, and use the row's
                    // status and active state.
                    SetRowColors(pRow);
                    if (pRecursive)
                    {
                        if (pRow.ChildBands != null)
                        {
                            foreach (UltraGridChildBand childBand in pRow.ChildBands)
                            {
                                // Each child band is handed to another SetRowLayout overload with
                                // the same selection flag and the current repository map's
                                // LastEdited time. The hot-tracked key is not passed on.
                                SetRowLayout(childBand, pRowIsSelected, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
                            }
                        }
                    }
                }
                // This runs even when pRow is null or empty, so every call also refreshes the
                // colours of the remembered last selected row.
                if (lastSelectedRow != null)
                {
                    SetRowColors(lastSelectedRow);
                }
            }
            catch (Exception error)
            {
                // Exceptions are only logged, so a failing layout leaves the row partly updated
                // and does not stop the caller.
                GigaTouchGlobal.WriteException(error);
            }
            grdPackages.EndUpdate();
        }
        /// <summary>
        /// Shorthand for colouring a row that is not highlighted.
        /// </summary>
        private void SetRowColors(UltraGridRow pRow)
        {
            SetRowColors(pRow, false);
        }
        /// <summary>
        /// Sets the row's two background colours and its text colour from three inputs: the pending
        /// operation, the highlight flag and whether the row is the grid's active row. Null or
        /// empty rows are ignored.
        /// </summary>
        private void SetRowColors(UltraGridRow pRow, Boolean pRowIsHighlighted)
        {
            GigaTouchGlobal.FormOperation nodeStatus = GigaTouchGlobal.FormOperation.None;
            Boolean isActiveRow = false;
            if (pRow != null && pRow.Cells.Count > 0)
            {
                isActiveRow = pRow.IsActiveRow;
                // Both DBNull and null status values fall back to None, so a row with no pending
                // operation gets the plain colour scheme.
                if (pRow.Cells[BrowserOfPackages.columnName_Status].Value != System.DBNull.Value && pRow.Cells[BrowserOfPackages.columnName_Status].Value != null)
                {
                    nodeStatus = (GigaTouchGlobal.FormOperation)pRow.Cells[BrowserOfPackages.columnName_Status].Value;
                }
                // Back1 and Back2 are looked up with the same arguments. The appearance's gradient
                // style decides how the grid blends the two.
                pRow.Appearance.BackColor = GigaTouchGlobal.GetRepositoryRowColor_Back1(nodeStatus, pRowIsHighlighted, isActiveRow);
                pRow.Appearance.BackColor2 = GigaTouchGlobal.GetRepositoryRowColor_Back2(nodeStatus, pRowIsHighlighted, isActiveRow);
                pRow.Appearance.ForeColor = GigaTouchGlobal.GetRepositoryRowColor_Fore(nodeStatus, pRowIsHighlighted, isActiveRow);
            }
        }
        /// <summary>
        /// This handler has no body. Double-click actions are handled per cell in
        /// grdPackages_DoubleClickCell.
        /// </summary>
        private void grdPackages_DoubleClickRow(Object sender, DoubleClickRowEventArgs e)
        {

        }
        /// <summary>
        /// Dispatches a double-click by the object type of the clicked row and, for packages, by
        /// the clicked column. Any result other than Ok then leads to showing the collected error
        /// messages.
        /// </summary>
        private void grdPackages_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            // currentErrorMessage holds a localization key, not text. It becomes the title of the
            // error popup when the action fails.
            GigaTouchGlobal.RetCodes openResult = GigaTouchGlobal.RetCodes.Ok;
            String currentErrorMessage = "";
            SubPackages subPackages = null;
            try
            {
                if (e.Cell.Row != null && e.Cell.Row.Cells.Count > 0)
                {
                    // The type cell is cast directly, so a row whose type is DBNull throws here
                    // and the exception ends up in the catch.
                    switch ((GigaTouchGlobal.ArchiveObject)e.Cell.Row.Cells[BrowserOfPackages.columnName_Type].Value)
                    {
                        // A Nothing row toggles the whole tree, and the first row's expanded state
                        // decides the direction. For example, if row 0 is expanded, FoldAll runs.
                        // An empty grid does nothing.
                        case GigaTouchGlobal.ArchiveObject.Nothing:
                            if (grdPackages.Rows.Count > 0)
                            {
                                if (grdPackages.Rows[0].Expanded)
                                {
                                    currentErrorMessage = "cmdName_FoldAll";
                                    openResult = this.FoldAll();
                                }
                                else
                                {
                                    currentErrorMessage = "cmdName_UnfoldAll";
                                    openResult = this.UnfoldAll();
                                }
                            }
                            break;
                        // On a structure row, the database icon or title opens the database. Any
                        // other cell toggles the whole tree the same way as for Nothing.
                        case GigaTouchGlobal.ArchiveObject.Structure:
                            if (e.Cell.Column.Key == BrowserOfPackages.columnName_DatabaseSubNode ||
                                e.Cell.Column.Key == BrowserOfPackages.columnName_DatabaseSubNodeTitle)
                            {
                                openResult = OpenDatabaseGT();
                            }
                            else
                            {
                                if (grdPackages.Rows.Count > 0)
                                {
                                    if (grdPackages.Rows[0].Expanded)
                                    {
                                        currentErrorMessage = "cmdName_FoldAll";
                                        openResult = this.FoldAll();
                                    }
                                    else
                                    {
                                        currentErrorMessage = "cmdName_UnfoldAll";
                                        openResult = this.UnfoldAll();
                                    }
                                }
                            }
                            break;
                        // Root and folder rows only flip their own expanded state, which cannot
                        // fail, so openResult stays Ok.
                        case GigaTouchGlobal.ArchiveObject.Root:
                        case GigaTouchGlobal.ArchiveObject.Folder:
                            e.Cell.Row.Expanded = !e.Cell.Row.Expanded;
                            break;
                        // In the reduced interface a package is not opened here. The grid's active
                        // row is announced through OnRowSelected and then OnItemDoubleClicked is
                        // raised for the host to act on.
                        case GigaTouchGlobal.ArchiveObject.Package:
                            currentErrorMessage = "cmdName_Open";
                            if (this.reducedInterface)
                            {
                                this.OnRowSelected(new BrowserRowSelectedEventArg((GigaTouchGlobal.ArchiveObject)grdPackages.ActiveRow.Cells[BrowserOfPackages.columnName_Type].Value, (RepositoryNode)grdPackages.ActiveRow.Cells[BrowserOfPackages.columnName_RepositoryNode].Value));
                                this.OnItemDoubleClicked(new EventArgs());
                            }
                            else
                            {
                                // In the full interface, the clicked column selects which part to
                                // open. A part is opened only when the node reports having it, and
                                // otherwise the double-click does nothing.
                                subPackages = new SubPackages(false);
                                switch ((string)e.Cell.Column.Key)
                                {
                                    case BrowserOfPackages.columnName_MMISubNode:
                                    case BrowserOfPackages.columnName_MMISubNodeTitle:
                                        subPackages.MMI = true;
                                        if (((RepositoryNode)e.Cell.Row.Cells[BrowserOfPackages.columnName_RepositoryNode].Value).HasMMI)
                                        {
                                            openResult = OpenPackage(e.Cell.Row, subPackages);
                                        }
                                        break;
                                    case BrowserOfPackages.columnName_PlaylistSubNode:
                                    case BrowserOfPackages.columnName_PlaylistSubNodeTitle:
                                        subPackages.Playlist = true;
                                        if (((RepositoryNode)e.Cell.Row.Cells[BrowserOfPackages.columnName_RepositoryNode].Value).HasPlaylist)
                                        {
                                            openResult = OpenPackage(e.Cell.Row, subPackages);
                                        }
                                        break;
                                    case BrowserOfPackages.columnName_SetupSubNode:
                                    case BrowserOfPackages.columnName_SetupSubNodeTitle:
                                        subPackages.Setup = true;
                                        if (((RepositoryNode)e.Cell.Row.Cells[BrowserOfPackages.columnName_RepositoryNode].Value).HasSetup)
                                        {
                                            openResult = OpenPackage(e.Cell.Row, subPackages);
                                        }
                                        break;
                                    // The database column requests the planogram part as well, so
                                    // opening a database also brings in its planogram.
                                    case BrowserOfPackages.columnName_DatabaseSubNode:
                                    case BrowserOfPackages.columnName_DatabaseSubNodeTitle:
                                        subPackages.Database = true;
                                        subPackages.Planogram = true;
                                        if (((RepositoryNode)e.Cell.Row.Cells[BrowserOfPackages.columnName_RepositoryNode].Value).HasDatabase)
                                        {
                                            openResult = OpenPackage(e.Cell.Row, subPackages);
                                        }
                                        break;
                                    case BrowserOfPackages.columnName_PlanogramSubNode:
                                    case BrowserOfPackages.columnName_PlanogramSubNodeTitle:
                                        subPackages.Planogram = true;
                                        if (((RepositoryNode)e.Cell.Row.Cells[BrowserOfPackages.columnName_RepositoryNode].Value).HasPlanogram)
                                        {
                                            openResult = OpenPackage(e.Cell.Row, subPackages);
                                        }
                                        break;
                                    // Double-clicks on the name, icon or any other non-part column
                                    // of a package do nothing.
                                    default:
                                        break;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                // The popup appears only when the action failed and the errorMessages list holds
                // entries.
                if (openResult != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.errorMessages != null)
                    {
                        if (this.errorMessages.Count > 0)
                        {
                            // The localized title comes from the key chosen above. The popup's
                            // return value replaces openResult.
                            openResult = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages, LocalizationManager.GetString((string)currentErrorMessage), this.errorMessages, true);
                            // Clearing the list afterwards keeps the same messages from being
                            // shown again on the next failure.
                            this.errorMessages = null;
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Exceptions are logged through WriteException.
                openResult = GigaTouchGlobal.WriteException(error);
            }
        }
        /// <summary>
        /// The order matters: the old row is reset before lastSelectedRow moves, and the new row is
        /// laid out after. Doing it the other way round would hit the same row twice and leave the
        /// previous one looking selected.
        /// </summary>
        private void grdPackages_AfterRowActivate(Object sender, EventArgs e)
        {
            try
            {
                // Both calls use the four-argument SetRowLayout overload. The old row is passed
                // false and the new row true in the first flag, each with the current repository
                // map's LastEdited time. On the first activation lastSelectedRow may be null.
                this.SetRowLayout(this.lastSelectedRow, false, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
                this.lastSelectedRow = grdPackages.ActiveRow;
                this.SetRowLayout(this.lastSelectedRow, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
                // RowSelected is raised only for a real active row whose type cell holds a value,
                // with the type and node taken from its hidden cells.
                if (grdPackages.ActiveRow != null && grdPackages.ActiveRow.Cells[BrowserOfPackages.columnName_Type].Value != System.DBNull.Value)
                {
                    this.OnRowSelected(new BrowserRowSelectedEventArg((GigaTouchGlobal.ArchiveObject)grdPackages.ActiveRow.Cells[BrowserOfPackages.columnName_Type].Value, (RepositoryNode)grdPackages.ActiveRow.Cells[BrowserOfPackages.columnName_RepositoryNode].Value));
                }
            }
            catch (Exception error)
            {
                GigaTouchGlobal.WriteException(error);
            }
        }
        /// <summary>
        /// Only remembers the active row, without laying it out, so the next row activation resets
        /// this row as the previous one.
        /// </summary>
        private void grdPackages_AfterCellActivate(Object sender, EventArgs e)
        {
            try
            {
                this.lastSelectedRow = grdPackages.ActiveRow;
            }
            catch (Exception error)
            {
                GigaTouchGlobal.WriteException(error);
            }
        }
        #endregion
    }
}
