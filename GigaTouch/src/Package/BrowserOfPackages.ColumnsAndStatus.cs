/*
 * Sets up the package grid's column layout and keeps its rows' selection, operation status and
 * node flags in step with the repository. InitColumnVisualization gives every band the same
 * two-row group layout, then hands off to SetRowLayout to style the rows. UnSelect and
 * StopLastOperation clear the current selection, highlight or pending operation on a row, and
 * re-run SetRowLayout on the rows they touch. SetOversize and SetDatabaseStatus change the
 * RepositoryNode held by the active package row, refresh its icon cells and, unless the interface
 * is reduced, save the node through the current repository map. Every layout call ends in the
 * five-argument SetRowLayout, and the overloads that take a collection refresh the grid once after
 * their loop.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Shared;

namespace GigaTouch.Package
{
internal partial class BrowserOfPackages : UserControl
{
	/// <summary>
	/// Every band gets the same column placement, so each band's data source must expose every
	/// column key used below. Hidden columns still get a slot, so a column shown later lands in its
	/// own place without moving the others.
	/// </summary>
	private void InitColumnVisualization()
	{
		int layoutColumn = 0;
		this.grdPackages.DisplayLayout.Override.DefaultRowHeight = rowSize_small;
		// With fixed row sizing and label and cell sizing turned off, users cannot drag row or
		// cell sizes, so row height comes from DefaultRowHeight and the cell sizes set below.
		this.grdPackages.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
		this.grdPackages.DisplayLayout.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.None;
		this.grdPackages.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
		// CheckOnExpand shows an expansion indicator on each row until it is expanded, then drops
		// it if the row turns out to have no children.
		this.grdPackages.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
		
		// Bands is checked for null, so calling this before the grid has a layout skips the column
		// setup but still runs SetRowLayout at the end.
		if (this.grdPackages.DisplayLayout.Bands != null)
		{
			foreach (Infragistics.Win.UltraWinGrid.UltraGridBand ugb in this.grdPackages.DisplayLayout.Bands)
			{
				// layoutColumn is the next free layout column and is reset for each band, so every band
				// starts at X 0. With the code as written, X runs 0 Icon, 1 name/description, 2 to
				// 6 the five sub-node pairs, and 7 Empty.
				layoutColumn = 0;
				// Group layout places each column by its OriginX, OriginY and span values instead
				// of by column order.
				ugb.RowLayoutStyle = RowLayoutStyle.GroupLayout;
				ugb.Columns["Key"].Hidden = true;
				ugb.Columns["ParentKey"].Hidden = true;
				ugb.Columns["DefaultIcon"].Hidden = true;
				ugb.Columns["Icon"].Hidden = false;
				// Image style makes the cell show its value as a picture, which is why SetOversize
				// and SetDatabaseStatus put icons straight into the Icon cell.
				ugb.Columns["Icon"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
				ugb.Columns["Icon"].CellAppearance.ImageHAlign = HAlign.Center;
				ugb.Columns["Icon"].CellAppearance.ImageVAlign = VAlign.Middle;
				ugb.Columns["Icon"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["Icon"].RowLayoutColumnInfo.OriginY = 0;
				ugb.Columns["Icon"].RowLayoutColumnInfo.SpanX = 1;
				// SpanY 2 lets the icon cover both layout rows, beside ShownName on row 0 and
				// Description on row 1.
				ugb.Columns["Icon"].RowLayoutColumnInfo.SpanY = 2;
				// WeightX shares out extra width. The weights here add up to 2 + 18 + 5 × 1 + 18 =
				// 43, so ShownName and Empty each get 18/43 of any extra width, the icon 2/43 and
				// each sub-node 1/43.
				ugb.Columns["Icon"].RowLayoutColumnInfo.WeightX = 2f;
				// The minimum size keeps the icon at least columnSize_large wide and rowSize_small
				// high, and the preferred size asks for the taller rowSize_medium.
				ugb.Columns["Icon"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				ugb.Columns["Icon"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_large, rowSize_medium);
				layoutColumn++;
				// These columns carry row data that other code reads from the cells, such as
				// RepositoryNode, RealName and AbsolutePath, but they are never displayed.
				ugb.Columns["AbsolutePath"].Hidden = true;
				ugb.Columns["RelativePath"].Hidden = true;
				ugb.Columns["RepositoryNode"].Hidden = true;
				ugb.Columns["RealName"].Hidden = true;
				ugb.Columns["ShownName"].Hidden = false;
				ugb.Columns["ShownName"].CellAppearance.TextHAlign = HAlign.Left;
				ugb.Columns["ShownName"].CellAppearance.TextVAlign = VAlign.Middle;
				ugb.Columns["ShownName"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["ShownName"].RowLayoutColumnInfo.OriginY = 0;
				ugb.Columns["ShownName"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["ShownName"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["ShownName"].RowLayoutColumnInfo.WeightX = 18f;
				ugb.Columns["ShownName"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_huge, rowSize_small);
				ugb.Columns["ShownName"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_huge, rowSize_medium);
				// Description is hidden here, but its italic, top-aligned style and its row 1 slot
				// are already set for when it is shown.
				ugb.Columns["Description"].Hidden = true;
				ugb.Columns["Description"].CellAppearance.FontData.Italic = DefaultableBoolean.True;
				ugb.Columns["Description"].CellAppearance.FontData.Bold = DefaultableBoolean.False;
				ugb.Columns["Description"].CellAppearance.TextHAlign = HAlign.Left;
				ugb.Columns["Description"].CellAppearance.TextVAlign = VAlign.Top;
				// Description shares X with ShownName on row 1, so layoutColumn is not incremented between
				// them.
				ugb.Columns["Description"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["Description"].RowLayoutColumnInfo.OriginY = 1;
				ugb.Columns["Description"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["Description"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["Description"].RowLayoutColumnInfo.WeightX = 18f;
				ugb.Columns["Description"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_huge, rowSize_small);
				ugb.Columns["Description"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_huge, rowSize_small);
				layoutColumn++;
				ugb.Columns["OriginalName"].Hidden = true;
				ugb.Columns["OriginalDescription"].Hidden = true;
				ugb.Columns["Type"].Hidden = true;
				ugb.Columns["Oversize"].Hidden = true;
				ugb.Columns["Status"].Hidden = true;
				// Each of the five sub-node slots uses the same pattern: a bottom-aligned image on
				// row 0 with a 6-point, top-aligned title directly below it on row 1, both in one
				// X position, and layoutColumn advances once per pair.
				ugb.Columns["MMISubNode"].Hidden = true;
				ugb.Columns["MMISubNode"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
				ugb.Columns["MMISubNode"].CellAppearance.ImageHAlign = HAlign.Center;
				ugb.Columns["MMISubNode"].CellAppearance.ImageVAlign = VAlign.Bottom;
				// Among the sub-node columns, only MMISubNode gets a default cell image here,
				// taken from RepositoryNode.GetMMIIcon_Standard(false); the others get no default
				// image.
				ugb.Columns["MMISubNode"].CellAppearance.Image = RepositoryNode.GetMMIIcon_Standard(false);
				ugb.Columns["MMISubNode"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["MMISubNode"].RowLayoutColumnInfo.OriginY = 0;
				ugb.Columns["MMISubNode"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["MMISubNode"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["MMISubNode"].RowLayoutColumnInfo.WeightX = 1f;
				ugb.Columns["MMISubNode"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				ugb.Columns["MMISubNode"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_large, rowSize_medium);
				ugb.Columns["MMISubNodeTitle"].Hidden = true;
				ugb.Columns["MMISubNodeTitle"].CellAppearance.FontData.SizeInPoints = 6f;
				ugb.Columns["MMISubNodeTitle"].CellAppearance.TextHAlign = HAlign.Center;
				ugb.Columns["MMISubNodeTitle"].CellAppearance.TextVAlign = VAlign.Top;
				ugb.Columns["MMISubNodeTitle"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["MMISubNodeTitle"].RowLayoutColumnInfo.OriginY = 1;
				ugb.Columns["MMISubNodeTitle"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["MMISubNodeTitle"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["MMISubNodeTitle"].RowLayoutColumnInfo.WeightX = 1f;
				ugb.Columns["MMISubNodeTitle"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				ugb.Columns["MMISubNodeTitle"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				layoutColumn++;
				ugb.Columns["PlaylistSubNode"].Hidden = true;
				ugb.Columns["PlaylistSubNode"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
				ugb.Columns["PlaylistSubNode"].CellAppearance.ImageHAlign = HAlign.Center;
				ugb.Columns["PlaylistSubNode"].CellAppearance.ImageVAlign = VAlign.Bottom;
				ugb.Columns["PlaylistSubNode"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["PlaylistSubNode"].RowLayoutColumnInfo.OriginY = 0;
				ugb.Columns["PlaylistSubNode"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["PlaylistSubNode"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["PlaylistSubNode"].RowLayoutColumnInfo.WeightX = 1f;
				ugb.Columns["PlaylistSubNode"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				ugb.Columns["PlaylistSubNode"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_large, rowSize_medium);
				ugb.Columns["PlaylistSubNodeTitle"].Hidden = true;
				ugb.Columns["PlaylistSubNodeTitle"].CellAppearance.FontData.SizeInPoints = 6f;
				ugb.Columns["PlaylistSubNodeTitle"].CellAppearance.TextHAlign = HAlign.Center;
				ugb.Columns["PlaylistSubNodeTitle"].CellAppearance.TextVAlign = VAlign.Top;
				ugb.Columns["PlaylistSubNodeTitle"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["PlaylistSubNodeTitle"].RowLayoutColumnInfo.OriginY = 1;
				ugb.Columns["PlaylistSubNodeTitle"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["PlaylistSubNodeTitle"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["PlaylistSubNodeTitle"].RowLayoutColumnInfo.WeightX = 1f;
				ugb.Columns["PlaylistSubNodeTitle"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				ugb.Columns["PlaylistSubNodeTitle"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				layoutColumn++;
				ugb.Columns["SetupSubNode"].Hidden = true;
				ugb.Columns["SetupSubNode"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
				ugb.Columns["SetupSubNode"].CellAppearance.ImageHAlign = HAlign.Center;
				ugb.Columns["SetupSubNode"].CellAppearance.ImageVAlign = VAlign.Bottom;
				ugb.Columns["SetupSubNode"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["SetupSubNode"].RowLayoutColumnInfo.OriginY = 0;
				ugb.Columns["SetupSubNode"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["SetupSubNode"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["SetupSubNode"].RowLayoutColumnInfo.WeightX = 1f;
				ugb.Columns["SetupSubNode"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				ugb.Columns["SetupSubNode"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_large, rowSize_medium);
				ugb.Columns["SetupSubNodeTitle"].Hidden = true;
				ugb.Columns["SetupSubNodeTitle"].CellAppearance.FontData.SizeInPoints = 6f;
				ugb.Columns["SetupSubNodeTitle"].CellAppearance.TextHAlign = HAlign.Center;
				ugb.Columns["SetupSubNodeTitle"].CellAppearance.TextVAlign = VAlign.Top;
				ugb.Columns["SetupSubNodeTitle"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["SetupSubNodeTitle"].RowLayoutColumnInfo.OriginY = 1;
				ugb.Columns["SetupSubNodeTitle"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["SetupSubNodeTitle"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["SetupSubNodeTitle"].RowLayoutColumnInfo.WeightX = 1f;
				ugb.Columns["SetupSubNodeTitle"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				ugb.Columns["SetupSubNodeTitle"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				layoutColumn++;
				ugb.Columns["DatabaseSubNode"].Hidden = true;
				ugb.Columns["DatabaseSubNode"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
				ugb.Columns["DatabaseSubNode"].CellAppearance.ImageHAlign = HAlign.Center;
				ugb.Columns["DatabaseSubNode"].CellAppearance.ImageVAlign = VAlign.Bottom;
				ugb.Columns["DatabaseSubNode"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["DatabaseSubNode"].RowLayoutColumnInfo.OriginY = 0;
				ugb.Columns["DatabaseSubNode"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["DatabaseSubNode"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["DatabaseSubNode"].RowLayoutColumnInfo.WeightX = 1f;
				ugb.Columns["DatabaseSubNode"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				ugb.Columns["DatabaseSubNode"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_large, rowSize_medium);
				ugb.Columns["DatabaseSubNodeTitle"].Hidden = true;
				ugb.Columns["DatabaseSubNodeTitle"].CellAppearance.FontData.SizeInPoints = 6f;
				ugb.Columns["DatabaseSubNodeTitle"].CellAppearance.TextHAlign = HAlign.Center;
				ugb.Columns["DatabaseSubNodeTitle"].CellAppearance.TextVAlign = VAlign.Top;
				ugb.Columns["DatabaseSubNodeTitle"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["DatabaseSubNodeTitle"].RowLayoutColumnInfo.OriginY = 1;
				ugb.Columns["DatabaseSubNodeTitle"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["DatabaseSubNodeTitle"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["DatabaseSubNodeTitle"].RowLayoutColumnInfo.WeightX = 1f;
				ugb.Columns["DatabaseSubNodeTitle"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				ugb.Columns["DatabaseSubNodeTitle"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				layoutColumn++;
				ugb.Columns["PlanogramSubNode"].Hidden = true;
				ugb.Columns["PlanogramSubNode"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Image;
				ugb.Columns["PlanogramSubNode"].CellAppearance.ImageHAlign = HAlign.Center;
				ugb.Columns["PlanogramSubNode"].CellAppearance.ImageVAlign = VAlign.Bottom;
				ugb.Columns["PlanogramSubNode"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["PlanogramSubNode"].RowLayoutColumnInfo.OriginY = 0;
				ugb.Columns["PlanogramSubNode"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["PlanogramSubNode"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["PlanogramSubNode"].RowLayoutColumnInfo.WeightX = 1f;
				ugb.Columns["PlanogramSubNode"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				ugb.Columns["PlanogramSubNode"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_large, rowSize_medium);
				ugb.Columns["PlanogramSubNodeTitle"].Hidden = true;
				ugb.Columns["PlanogramSubNodeTitle"].CellAppearance.FontData.SizeInPoints = 6f;
				ugb.Columns["PlanogramSubNodeTitle"].CellAppearance.TextHAlign = HAlign.Center;
				ugb.Columns["PlanogramSubNodeTitle"].CellAppearance.TextVAlign = VAlign.Top;
				ugb.Columns["PlanogramSubNodeTitle"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["PlanogramSubNodeTitle"].RowLayoutColumnInfo.OriginY = 1;
				ugb.Columns["PlanogramSubNodeTitle"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["PlanogramSubNodeTitle"].RowLayoutColumnInfo.SpanY = 1;
				ugb.Columns["PlanogramSubNodeTitle"].RowLayoutColumnInfo.WeightX = 1f;
				ugb.Columns["PlanogramSubNodeTitle"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				ugb.Columns["PlanogramSubNodeTitle"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_large, rowSize_small);
				layoutColumn++;
				// Empty is visible and spans both rows with weight 18, so it takes the spare width
				// to the right of the sub-node slots.
				ugb.Columns["Empty"].Hidden = false;
				ugb.Columns["Empty"].RowLayoutColumnInfo.OriginX = layoutColumn;
				ugb.Columns["Empty"].RowLayoutColumnInfo.OriginY = 0;
				ugb.Columns["Empty"].RowLayoutColumnInfo.SpanX = 1;
				ugb.Columns["Empty"].RowLayoutColumnInfo.SpanY = 2;
				ugb.Columns["Empty"].RowLayoutColumnInfo.WeightX = 18f;
				ugb.Columns["Empty"].RowLayoutColumnInfo.MinimumCellSize = new System.Drawing.Size(columnSize_huge, rowSize_small);
				ugb.Columns["Empty"].RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(columnSize_huge, rowSize_medium);
			}
		}
		// The layout pass runs with "not selected" and the repository map's LastEdited time, and
		// it refreshes the grid afterwards.
		this.SetRowLayout(false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
	}

	/// <summary>
	/// Clears the selection and any highlight. When no form operation is pending and the grid has
	/// rows, it then activates FirstRow and lays it out as selected, so after this call the grid
	/// may still have an active row.
	/// </summary>
	private void UnSelect()
	{
		// A remembered row with no cells is ignored, and the active row and lastSelectedRow are
		// kept as they are in that case.
		if (this.lastSelectedRow != null && this.lastSelectedRow.Cells.Count > 0)
		{
			if (this.grdPackages.ActiveRow != null)
			{
				this.grdPackages.ActiveRow.Selected = false;
			}
			// The active row is deselected before ActiveRow is cleared, because once it is null
			// there is no row left to reach.
			this.grdPackages.ActiveRow = null;
			this.lastSelectedRow = null;
		}
		// The highlight is undone through UnHighlightUIElement and the reference dropped, so a
		// second call does nothing here.
		if (this.lastHighlightedElement != null)
		{
			this.UnHighlightUIElement(this.lastHighlightedElement);
			this.lastHighlightedElement = null;
		}
		// While an operation is in progress the grid is left with no active row, so the row tied
		// to that operation is not replaced.
		if (this.formOperation == GigaTouchGlobal.FormOperation.None && this.grdPackages.Rows != null && this.grdPackages.Rows.Count > 0)
		{
			this.grdPackages.ActiveRow = this.FirstRow;
			// Only FirstRow is laid out, as selected and without recursion into its child rows.
			this.SetRowLayout(this.FirstRow, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
		}
	}

	/// <summary>
	/// Cancels the pending operation on the row whose key is ActionActiveRowKey. It does nothing
	/// unless an operation is pending and that row is found in the grid structure.
	/// </summary>
	private void StopLastOperation()
	{
		UltraGridRow row = null;
		if (this.formOperation != GigaTouchGlobal.FormOperation.None && this.GetPackageRowFromStructure(this.ActionActiveRowKey, out row) == GigaTouchGlobal.RetCodes.Ok)
		{
			// The Status cell goes back to None first, so the following SetRowLayout call draws
			// the row without any operation styling.
			this.SetRowStatus(row, GigaTouchGlobal.FormOperation.None);
			this.SetRowLayout(row, false, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
			// The clipboard is cleared only when a row was actually reset.
			ClipboardManager.Clear();
		}
	}

	/// <summary>
	/// Sets the oversize flag on the node behind the active row. Nothing happens if there is no
	/// active row, the row has no cells, or the row is not a Package.
	/// </summary>
	public void SetOversize(bool pOversize)
	{
		UltraGridRow activeRow = this.grdPackages.ActiveRow;
		RepositoryNode repositoryNode = null;
		// The Type cell is unboxed straight to ArchiveObject, so it must hold that enum. The check
		// on the Cells count keeps rows with no cells out of this cast.
		if (activeRow != null && activeRow.Cells.Count > 0 && (GigaTouchGlobal.ArchiveObject)activeRow.Cells["Type"].Value == GigaTouchGlobal.ArchiveObject.Package)
		{
			// The node is changed in place. The icons are then read back from it after the flag is
			// set, so any icon that depends on the new state shows up in the row.
			repositoryNode = (RepositoryNode)activeRow.Cells["RepositoryNode"].Value;
			repositoryNode.Oversize = pOversize;
			string description = (string)activeRow.Cells["Description"].Value;
			string realName = (string)activeRow.Cells["RealName"].Value;
			string absolutePath = (string)activeRow.Cells["AbsolutePath"].Value;
			activeRow.Cells["Icon"].Value = repositoryNode.MMIIcon_Standard;
			activeRow.Cells["DefaultIcon"].Value = repositoryNode.MMIIcon_Standard;
			// The hidden Oversize cell is kept equal to the node's flag, so code reading the cell
			// and code reading the node see the same value.
			activeRow.Cells["Oversize"].Value = pOversize;
			activeRow.Cells["RepositoryNode"].Value = repositoryNode;
			// In the reduced interface the change stays in the grid row and node object and is not
			// written back through CurrentRepositoryMap.UpdateNode.
			if (!this.reducedInterface)
			{
				GigaTouchGlobal.CurrentRepositoryMap.UpdateNode(repositoryNode);
			}
		}
	}

	/// <summary>
	/// Works like SetOversize, with the same checks on the active row and the same Package-only
	/// rule, but it sets the status on the node's NodeDatabase and has no matching grid cell to
	/// update.
	/// </summary>
	public void SetDatabaseStatus(GigaTouchGlobal.DatabaseElementStatus pStatus)
	{
		UltraGridRow activeRow = this.grdPackages.ActiveRow;
		RepositoryNode repositoryNode = null;
		if (activeRow != null && activeRow.Cells.Count > 0 && (GigaTouchGlobal.ArchiveObject)activeRow.Cells["Type"].Value == GigaTouchGlobal.ArchiveObject.Package)
		{
			repositoryNode = (RepositoryNode)activeRow.Cells["RepositoryNode"].Value;
			// NodeDatabase is used without a null check, so package nodes reaching this line are
			// expected to have one.
			repositoryNode.NodeDatabase.DatabaseStatus = pStatus;
			string description = (string)activeRow.Cells["Description"].Value;
			string realName = (string)activeRow.Cells["RealName"].Value;
			string absolutePath = (string)activeRow.Cells["AbsolutePath"].Value;
			activeRow.Cells["Icon"].Value = repositoryNode.MMIIcon_Standard;
			activeRow.Cells["DefaultIcon"].Value = repositoryNode.MMIIcon_Standard;
			activeRow.Cells["RepositoryNode"].Value = repositoryNode;
			if (!this.reducedInterface)
			{
				GigaTouchGlobal.CurrentRepositoryMap.UpdateNode(repositoryNode);
			}
		}
	}

	/// <summary>
	/// Writes the operation into the hidden Status cell. StopLastOperation uses this to reset the
	/// cell to None.
	/// </summary>
	private void SetRowStatus(UltraGridRow pRow, GigaTouchGlobal.FormOperation pOperation)
	{
		try
		{
			// A null row or a row with no cells is ignored.
			if (pRow != null && pRow.Cells.Count > 0)
			{
				pRow.Cells["Status"].Value = pOperation;
			}
		}
		catch (System.Exception ex)
		{
			// Exceptions are logged and not rethrown, so a failed status write never stops the
			// caller.
			GigaTouchGlobal.WriteException(ex);
		}
	}

	/// <summary>
	/// Lays out every row in the grid's Rows collection, recursing into child rows, then refreshes
	/// the grid once. The refresh runs even when Rows is null.
	/// </summary>
	public void SetRowLayout(bool pRowIsSelected, DateTime pDatabaseGTLastEdited)
	{
		if (this.grdPackages.Rows != null)
		{
			foreach (UltraGridRow row in this.grdPackages.Rows)
			{
				this.SetRowLayout(row, pRowIsSelected, true, pDatabaseGTLastEdited);
			}
		}
		this.grdPackages.Refresh();
	}

	/// <summary>
	/// Same as the grid-wide overload but limited to the rows of one child band. A null band skips
	/// the loop but still refreshes the grid.
	/// </summary>
	public void SetRowLayout(UltraGridChildBand pBand, bool pRowIsSelected, DateTime pDatabaseGTLastEdited)
	{
		if (pBand != null)
		{
			foreach (UltraGridRow row in pBand.Rows)
			{
				this.SetRowLayout(row, pRowIsSelected, true, pDatabaseGTLastEdited);
			}
		}
		this.grdPackages.Refresh();
	}

	/// <summary>
	/// Passes an empty string as the third argument of the five-argument overload and does not
	/// refresh the grid, so callers that need a repaint must call Refresh themselves or use one of
	/// the collection overloads.
	/// </summary>
	public void SetRowLayout(UltraGridRow pRow, bool pRowIsSelected, bool pRecursive, DateTime pDatabaseGTLastEdited)
	{
		this.SetRowLayout(pRow, pRowIsSelected, "", pRecursive, pDatabaseGTLastEdited);
	}
}
}
