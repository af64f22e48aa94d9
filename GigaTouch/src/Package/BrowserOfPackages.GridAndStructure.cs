/*
 * Builds the context menu for whatever was right-clicked, sets up the packages grid's look and
 * behavior, and moves the repository structure between the shared
 * GigaTouchGlobal.CurrentRepositoryMap and the grid. XmlToStructure replaces and opens that map,
 * checks it, clears the grid and refills it node by node, and forces Sync(true) when the map is
 * reported corrupted or loading throws. StructureToXml goes the other way: GetStructure walks the
 * grid rows, and the map is then saved with overwrite. The LoadInitialCollapsement overloads
 * recurse through rows and child bands to restore each row's expanded state. Each method reports
 * failure as a RetCodes value, and exceptions raised inside its try blocks are passed to
 * WriteException instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using static GigaTouch.GigaTouchGlobal;
using VallaNex;

using Infragistics.Win;

using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;

using GigaTouch.GTGlobal;

namespace GigaTouch.Package
{
    partial class BrowserOfPackages : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Fills the single reusable contextMenu for one kind of archive object: a title with icon,
        /// a fixed command set, and, except for blank space, a block of info items built as two
        /// parallel lists of column names and values. Each step runs only while ret is still Ok, so
        /// a failure in SetContextType or AddItems skips the info items and returns that code. A
        /// pTypeOfContext value not handled by the switch leaves the menu empty and returns Ok.
        /// </summary>
        private RetCodes ChooseContextMenu(ArchiveObject pTypeOfContext, Image pIcon, RepositoryNode pNode)
        {
            RetCodes ret = RetCodes.Ok;

            List<string> columnNames = null;
            List<string> columnValues = null;

            try
            {
                // The menu is created on the first call only; later calls clear it so commands and
                // info from the previous context never remain.
                if (this.contextMenu == null)
                {
                    this.contextMenu = new CustomContextMenu();
                }
                else
                {
                    this.contextMenu.ClearItems();
                }

                switch (pTypeOfContext)
                {
                    case ArchiveObject.Nothing:
                        {
                            // Blank space gets an empty context title and no info items, only the
                            // blank-space commands.
                            ret = this.contextMenu.SetContextType("", pIcon);

                            if (ret == RetCodes.Ok)
                            {
                                ret = this.contextMenu.AddItems(BrowserOfPackages.blankSpaceContextCommands);
                            }

                            break;
                        }

                    case ArchiveObject.Structure:
                        {
                            ret = this.contextMenu.SetContextType("Structure", pIcon);

                            if (ret == RetCodes.Ok)
                            {
                                ret = this.contextMenu.AddItems(BrowserOfPackages.structureContextCommands);
                            }
                            // The structure info is read from the global map rather than pNode,
                            // which this branch ignores.
                            if (ret == RetCodes.Ok)
                            {
                                columnNames = new List<string>();
                                columnValues = new List<string>();

                                columnNames.Add(BrowserOfPackages.columnName_Description);
                                columnNames.Add("StructureVersion");
                                columnNames.Add("LastEdited");

                                // CurrentRepositoryMap is used here without a null check, so it
                                // must already be loaded (XmlToStructure does this); otherwise the
                                // exception is caught below and its code returned.
                                columnValues.Add(GigaTouchGlobal.CurrentRepositoryMap.RootDescription);
                                columnValues.Add(GigaTouchGlobal.CurrentRepositoryMap.StructureVersion.ToString());
                                // Date and time are joined with one space, and both parts use the
                                // current culture's long formats, so the text depends on the
                                // machine's regional settings.
                                columnValues.Add(GigaTouchGlobal.CurrentRepositoryMap.LastEdited.ToLongDateString() + " "
                                    + GigaTouchGlobal.CurrentRepositoryMap.LastEdited.ToLongTimeString());

                                ret = this.contextMenu.FillInfoItems(columnNames, columnValues);
                            }
                            break;
                        }

                    case ArchiveObject.Folder:
                        {
                            ret = this.contextMenu.SetContextType("Folder", pIcon);

                            if (ret == RetCodes.Ok)
                            {
                                ret = this.contextMenu.AddItems(BrowserOfPackages.folderContextCommands);
                            }
                            // Names and values are added in matching order, one value per name;
                            // every branch below adds exactly three values to keep the two lists
                            // the same length.
                            if (ret == RetCodes.Ok)
                            {
                                columnNames = new List<string>();
                                columnValues = new List<string>();

                                columnNames.Add("Name");
                                columnNames.Add(BrowserOfPackages.columnName_Description);
                                columnNames.Add("CreationDate");

                                // With no node, three empty strings stand in so the menu still
                                // shows the three captions with blank values.
                                if (pNode != null)
                                {
                                    columnValues.Add(pNode.Name);
                                    columnValues.Add(pNode.Description);
                                    columnValues.Add(pNode.CreationTime.ToLongDateString() + " "
                                        + pNode.CreationTime.ToLongTimeString());
                                }
                                else
                                {
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                }

                                ret = this.contextMenu.FillInfoItems(columnNames, columnValues);
                            }

                            break;
                        }

                    case ArchiveObject.Package:
                        {
                            ret = this.contextMenu.SetContextType("Package", pIcon);

                            if (ret == RetCodes.Ok)
                            {
                                ret = this.contextMenu.AddItems(BrowserOfPackages.packageContextCommands);
                            }
                            // Eighteen column names are listed here, so every path below must add
                            // exactly eighteen values in the same order.
                            if (ret == RetCodes.Ok)
                            {
                                columnNames = new List<string>();
                                columnValues = new List<string>();

                                columnNames.Add("Name");
                                columnNames.Add(BrowserOfPackages.columnName_Description);
                                columnNames.Add("Date");
                                columnNames.Add("Source");
                                columnNames.Add("MMI_MachineType");
                                columnNames.Add("MMI_MMIModel");
                                columnNames.Add("MMI_MMIStructureVersion");
                                columnNames.Add("MMI_Description");
                                columnNames.Add("Playlist_MachineType");
                                columnNames.Add("Playlist_StructureVersion");
                                columnNames.Add("Synchronized");
                                columnNames.Add("LastEdited");
                                columnNames.Add("Products_MachineType");
                                columnNames.Add("Products_StructureVersion");
                                columnNames.Add("Categories_MachineType");
                                columnNames.Add("Categories_StructureVersion");
                                columnNames.Add("Promotions_MachineType");
                                columnNames.Add("Promotions_StructureVersion");

                                // With a node the count is 4 general values, 4 for MMI, 2 for
                                // Playlist and 8 for Database, filled or blank, which gives 18.
                                // The Setup and Planogram checks add no values.
                                if (pNode != null)
                                {
                                    columnValues.Add(pNode.Name);
                                    columnValues.Add(pNode.Description);
                                    columnValues.Add(pNode.CreationTime.ToLongDateString() + " " + pNode.CreationTime.ToLongTimeString());
                                    // CreationOrigin fills the "Source" column, the fourth name in
                                    // the list.
                                    columnValues.Add(pNode.CreationOrigin);

                                    // MMI node
                                    if (pNode.HasMMI)
                                    {
                                        // These four values match the MMI_MachineType,
                                        // MMI_MMIModel, MMI_MMIStructureVersion and
                                        // MMI_Description columns. The machine type enum is turned
                                        // into a display name by ConversionManager.
                                        columnValues.Add(ConversionManager.MachineNameFromType(pNode.NodeMMI.MachineType));
                                        columnValues.Add(pNode.NodeMMI.MMIModelString);
                                        columnValues.Add(pNode.NodeMMI.StructureVersionString);
                                        columnValues.Add(pNode.NodeMMI.Description);
                                    }
                                    else
                                    {
                                        // Four blanks keep the MMI columns aligned when the
                                        // package has no MMI part.
                                        columnValues.Add("");
                                        columnValues.Add("");
                                        columnValues.Add("");
                                        columnValues.Add("");
                                    }

                                    // Playlist node
                                    if (pNode.HasPlaylist)
                                    {
                                        // Playlist supplies two values, a machine name and a
                                        // structure version string, for the two Playlist_ columns.
                                        columnValues.Add(ConversionManager.MachineNameFromType(pNode.NodePlaylist.MachineType));
                                        columnValues.Add(pNode.NodePlaylist.StructureVersionString);
                                    }
                                    else
                                    {
                                        columnValues.Add("");
                                        columnValues.Add("");
                                    }

                                    // Setup node
                                    if (pNode.HasSetup)
                                    {
                                    }

                                    // Database node
                                    if (pNode.HasDatabase)
                                    {
                                        // "Synchronized" is "Yes" only when the map's LastEdited
                                        // equals the database part's LastEditTime exactly, since
                                        // DateTime.CompareTo compares ticks. Two times one second
                                        // apart, for example, give "No".
                                        if (GigaTouchGlobal.CurrentRepositoryMap.LastEdited.CompareTo(pNode.NodeDatabase.LastEditTime) == 0)
                                        {
                                            columnValues.Add("Yes");
                                        }
                                        else
                                        {
                                            columnValues.Add("No");
                                        }

                                        // The next seven values fill LastEdited and then the
                                        // machine type and structure version pairs for products,
                                        // categories and promotions, in that order.
                                        columnValues.Add(pNode.NodeDatabase.LastEditTime.ToLongDateString()
                                            + " " + pNode.NodeDatabase.LastEditTime.ToLongTimeString());
                                        columnValues.Add(
                                            ConversionManager.MachineNameFromType(pNode.NodeDatabase.ProductMachineType));
                                        columnValues.Add(pNode.NodeDatabase.ProductStructureVersionString);
                                        columnValues.Add(
                                            ConversionManager.MachineNameFromType(pNode.NodeDatabase.CategoryMachineType));
                                        columnValues.Add(pNode.NodeDatabase.CategoryStructureVersionString);
                                        columnValues.Add(
                                            ConversionManager.MachineNameFromType(pNode.NodeDatabase.PromotionMachineType));
                                        columnValues.Add(pNode.NodeDatabase.PromotionStructureVersionString);
                                    }
                                    else
                                    {
                                        // Eight blanks, one for each database column from
                                        // Synchronized to Promotions_StructureVersion.
                                        columnValues.Add("");
                                        columnValues.Add("");
                                        columnValues.Add("");
                                        columnValues.Add("");
                                        columnValues.Add("");
                                        columnValues.Add("");
                                        columnValues.Add("");
                                        columnValues.Add("");
                                    }

                                    // Planogram node
                                    if (pNode.HasPlanogram)
                                    {
                                    }
                                }
                                else
                                {
                                    // With no node, all eighteen package columns get empty values
                                    // so the two lists stay the same length.
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                    columnValues.Add("");
                                }
                                ret = this.contextMenu.FillInfoItems(columnNames, columnValues);
                            }
                            // Runs only if the info items were filled. Each sub-node command is
                            // enabled only when the package really has that part, and with no node
                            // all five are disabled.
                            if (ret == RetCodes.Ok)
                            {
                                if (pNode != null)
                                {
                                    this.contextMenu.SetCommandEnabled(BrowserOfPackages.columnName_MMISubNode, pNode.HasMMI);
                                    this.contextMenu.SetCommandEnabled(BrowserOfPackages.columnName_PlaylistSubNode, pNode.HasPlaylist);
                                    this.contextMenu.SetCommandEnabled(BrowserOfPackages.columnName_SetupSubNode, pNode.HasSetup);
                                    this.contextMenu.SetCommandEnabled(BrowserOfPackages.columnName_DatabaseSubNode, pNode.HasDatabase);
                                    this.contextMenu.SetCommandEnabled(BrowserOfPackages.columnName_PlanogramSubNode, pNode.HasPlanogram);
                                }
                                else
                                {
                                    this.contextMenu.SetCommandEnabled(BrowserOfPackages.columnName_MMISubNode, false);
                                    this.contextMenu.SetCommandEnabled(BrowserOfPackages.columnName_PlaylistSubNode, false);
                                    this.contextMenu.SetCommandEnabled(BrowserOfPackages.columnName_SetupSubNode, false);
                                    this.contextMenu.SetCommandEnabled(BrowserOfPackages.columnName_DatabaseSubNode, false);
                                    this.contextMenu.SetCommandEnabled(BrowserOfPackages.columnName_PlanogramSubNode, false);
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // The code returned by WriteException becomes the method's result, so callers see
                // a failure code instead of an exception.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Applies a fixed appearance and behavior to grdPackages. Users can select one row at a
        /// time by clicking any cell and can filter and edit, but cannot delete, group, move, swap
        /// or resize columns. The row height mode depends on reducedInterface, so that field must
        /// be set before this runs. The method ends by attaching a tooltip helper to the grid.
        /// </summary>
        private RetCodes InitGrid()
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                // Global settings
                this.grdPackages.AllowDrop = true;
                this.grdPackages.Dock = System.Windows.Forms.DockStyle.Fill;
                // A new Font is built from the grid's current font with only the Bold style, so
                // the family and size carry over.
                this.grdPackages.Font = new System.Drawing.Font(this.grdPackages.Font, System.Drawing.FontStyle.Bold);

                // ResizeAllColumns stretches columns to fill the grid's width. With AllowColSizing
                // set to None below, users cannot change these widths.
                this.grdPackages.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                this.grdPackages.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
                this.grdPackages.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
                this.grdPackages.DisplayLayout.ColumnChooserEnabled = DefaultableBoolean.False;
                this.grdPackages.DisplayLayout.InterBandSpacing = 0;
                this.grdPackages.DisplayLayout.MaxColScrollRegions = 1;
                this.grdPackages.DisplayLayout.MaxRowScrollRegions = 1;

                this.grdPackages.DisplayLayout.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                this.grdPackages.DisplayLayout.RowConnectorColor = GigaTouchGlobal.colorFore_Standard_Available;

                this.grdPackages.DisplayLayout.RowConnectorStyle = RowConnectorStyle.Solid;
                // ScrollToLastItem stops scrolling once the last row is visible. Immediate
                // scrolling redraws while the thumb is still being dragged.
                this.grdPackages.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
                this.grdPackages.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;

                // Override settings
                this.grdPackages.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
                this.grdPackages.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
                this.grdPackages.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
                this.grdPackages.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
                this.grdPackages.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
                this.grdPackages.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
                this.grdPackages.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
                this.grdPackages.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
                this.grdPackages.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
                // Row filtering and cell updates stay enabled while deletion, summaries and all
                // column or layout rearranging are turned off.
                this.grdPackages.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
                this.grdPackages.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
                this.grdPackages.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                this.grdPackages.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
                this.grdPackages.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
                this.grdPackages.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                this.grdPackages.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
                this.grdPackages.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
                this.grdPackages.DisplayLayout.Override.AutoResizeColumnWidthOptions = Infragistics.Win.UltraWinGrid.AutoResizeColumnWidthOptions.None;
                this.grdPackages.DisplayLayout.Override.BorderStyleCardArea = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdPackages.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdPackages.DisplayLayout.Override.BorderStyleFilterCell = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdPackages.DisplayLayout.Override.BorderStyleFilterOperator = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdPackages.DisplayLayout.Override.BorderStyleFilterRow = Infragistics.Win.UIElementBorderStyle.Default;
                this.grdPackages.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdPackages.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
                this.grdPackages.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdPackages.DisplayLayout.Override.BorderStyleSpecialRowSeparator = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdPackages.DisplayLayout.Override.BorderStyleSummaryFooter = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdPackages.DisplayLayout.Override.BorderStyleSummaryFooterCaption = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdPackages.DisplayLayout.Override.BorderStyleSummaryValue = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdPackages.DisplayLayout.Override.BorderStyleTemplateAddRow = Infragistics.Win.UIElementBorderStyle.Solid;
                this.grdPackages.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.TrianglePainter;

                // Cells are drawn with a transparent background so the gradient row appearance set
                // below shows through them.
                this.grdPackages.DisplayLayout.Override.CellAppearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
                this.grdPackages.DisplayLayout.Override.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.Word;

                // Clicking any cell selects the whole row, and MaxSelectedRows keeps the selection
                // to one row, so context actions always apply to a single item.
                this.grdPackages.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                this.grdPackages.DisplayLayout.Override.CellSpacing = 2;
                this.grdPackages.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Default;
                this.grdPackages.DisplayLayout.Override.MaxSelectedRows = 1;

                // Normal Row background color
                this.grdPackages.DisplayLayout.Override.RowAppearance.AlphaLevel = 192;
                // Rows are painted as a gradient from colorBack1 to colorBack2. Hot-tracked,
                // active and selected rows use the matching Highlighted and Selected color pairs.
                this.grdPackages.DisplayLayout.Override.RowAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                this.grdPackages.DisplayLayout.Override.RowAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                this.grdPackages.DisplayLayout.Override.RowAppearance.BorderColor = GigaTouchGlobal.colorFore_Standard_Available;
                this.grdPackages.DisplayLayout.Override.RowAppearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;

                // HotTracking Row background color
                this.grdPackages.DisplayLayout.Override.HotTrackRowAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Highlighted;
                this.grdPackages.DisplayLayout.Override.HotTrackRowAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Highlighted;
                this.grdPackages.DisplayLayout.Override.HotTrackRowAppearance.BorderColor = GigaTouchGlobal.colorFore_Standard_Highlighted;
                this.grdPackages.DisplayLayout.Override.HotTrackRowAppearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Highlighted;

                // Activated Row background color
                this.grdPackages.DisplayLayout.Override.ActiveRowAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                this.grdPackages.DisplayLayout.Override.ActiveRowAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;
                this.grdPackages.DisplayLayout.Override.ActiveRowAppearance.BorderColor = GigaTouchGlobal.colorFore_Standard_Selected;
                this.grdPackages.DisplayLayout.Override.ActiveRowAppearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                // Selected Row background color
                this.grdPackages.DisplayLayout.Override.SelectedRowAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                this.grdPackages.DisplayLayout.Override.SelectedRowAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;
                this.grdPackages.DisplayLayout.Override.SelectedRowAppearance.BorderColor = GigaTouchGlobal.colorFore_Standard_Selected;
                this.grdPackages.DisplayLayout.Override.SelectedRowAppearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                // The AlphaLevel of 192 set earlier takes effect only because of this setting; 192
                // out of 255 makes rows about 75% opaque over the grid background.
                this.grdPackages.DisplayLayout.Override.RowAppearance.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
                this.grdPackages.DisplayLayout.Override.RowAppearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
                // GlassBottom draws a glass-style gradient between BackColor and BackColor2,
                // measured against each row element.
                this.grdPackages.DisplayLayout.Override.RowAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassBottom;
                this.grdPackages.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;

                // In the reduced interface each row can size itself to its content (AutoFree);
                // otherwise every row keeps a fixed height.
                if (this.reducedInterface == true)
                {
                    this.grdPackages.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
                }
                else
                {
                    this.grdPackages.DisplayLayout.Override.RowSizing = RowSizing.Fixed;
                }

                this.grdPackages.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.CellsOnly;
                // The grid's own tooltips are all hidden; tooltips come from the helper created
                // below.
                this.grdPackages.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                this.grdPackages.DisplayLayout.Override.TipStyleHeader = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                this.grdPackages.DisplayLayout.Override.TipStyleRowConnector = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                this.grdPackages.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;

                // Calling InitGrid again creates a new helper each time, bound to the same grid
                // and ultraToolTipManager1.
                this.ultraToolTipContextHelperForGrid = new UltraToolTipContextHelperForGrid(this.grdPackages, this.ultraToolTipManager1);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        #region Interface Methods

        /// <summary>
        /// Binds the grid to a copy of pDataSource, so later changes to the caller's DataSet do not
        /// reach the grid and edits in the grid do not reach the caller's set. A null argument
        /// changes nothing and returns Ok.
        /// </summary>
        public RetCodes SetSource(DataSet pDataSource)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (pDataSource != null)
                {
                    this.grdPackages.DataSource = pDataSource.Copy();
                    this.grdPackages.DataBind();
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Reloads the grid from the repository map. If the grid is already inside BeginUpdate, the
        /// whole reload is skipped and Ok is returned. The global map is replaced by a new instance
        /// before Open, so other code reading CurrentRepositoryMap sees the new map even when
        /// opening or checking fails. When the map is reported corrupted, or loading throws,
        /// Sync(true) runs and its result becomes the return value, so a successful sync can return
        /// Ok after a failed load.
        /// </summary>
        public RetCodes XmlToStructure()
        {
            RetCodes ret = RetCodes.Ok;

            RepositoryNode node = null;

            bool corrupted = false;
            DataSet ds = new DataSet();
            string sLocalRepositoryPath = GigaTouch.GTGlobal.PathManager.RepositoryPath;

            if (this.grdPackages.IsUpdating == false)
            {
                try
                {
                    // BeginUpdate holds off grid repainting while rows are cleared and re-added.
                    // EndUpdate below is reached after both try blocks, so the pair stays balanced
                    // even when loading throws.
                    this.grdPackages.BeginUpdate();

                    GigaTouchGlobal.CurrentRepositoryMap = new RepositoryMap();

                    ret = GigaTouchGlobal.CurrentRepositoryMap.Open(true);
                    if (ret == RetCodes.Ok)
                    {
                        // Check nodes
                        ret = GigaTouchGlobal.CurrentRepositoryMap.Check(out corrupted);
                    }
                    if (ret == RetCodes.Ok)
                    {
                        // Existing rows are removed only after the map has opened and checked
                        // without error, so a failed open leaves the old rows in the grid.
                        ret = this.ClearNodes();
                    }
                    if (ret == RetCodes.Ok)
                    {
                        // The root Structure row, the map's first node (RepositoryMap.Open), is
                        // always added first. The map's other nodes follow in their stored order,
                        // and the loop stops at the first node that fails to add.
                        node = GigaTouchGlobal.CurrentRepositoryMap.Nodes[0];
                        // The root node's Description is overwritten with the map's
                        // RootDescription before it is added, so the grid shows the map-level
                        // text.
                        node.Description = GigaTouchGlobal.CurrentRepositoryMap.RootDescription;
                        ret = this.AddNode(node, ref ds);

                        if (ret == RetCodes.Ok)
                        {
                            if (GigaTouchGlobal.CurrentRepositoryMap.Nodes != null)
                            {
                                // GetRange(1, Count - 1) skips the root that was already added.
                                // With five nodes it returns indexes 1 to 4, and with only the
                                // root it returns an empty range.
                                foreach (RepositoryNode nodeToAdd in GigaTouchGlobal.CurrentRepositoryMap.Nodes.GetRange(1, GigaTouchGlobal.CurrentRepositoryMap.Nodes.Count - 1))
                                {
                                    ret = this.AddNode(nodeToAdd, ref ds);
                                    if (ret != RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        // On the first load the grid has no source, so the DataSet built by
                        // AddNode is attached. On later loads the grid is rebound instead and this
                        // DataSet is not attached.
                        if (this.grdPackages.DataSource == null)
                        {
                            this.grdPackages.DataSource = ds;
                        }
                        else
                        {
                            this.grdPackages.DataBind();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ret = GigaTouchGlobal.WriteException(ex);
                    // Any exception during loading is treated like a corrupted map, so the
                    // synchronization below is attempted as a recovery.
                    corrupted = true;
                }

                // If the repository map is corrupted try to synchronize
                try
                {
                    // Sync runs in its own try, so an exception from it is logged and its code
                    // returned rather than skipping EndUpdate.
                    if (corrupted)
                    {
                        GigaTouchGlobal.WriteLog("Repository map was corrupted, a synchronization has been forced");
                        ret = this.Sync(true);
                    }
                }
                catch (Exception ex)
                {
                    ret = GigaTouchGlobal.WriteException(ex);
                }

                this.grdPackages.EndUpdate();
            }

            return ret;
        }

        /// <summary>
        /// Saves the grid's structure to the repository. GetStructure first collects the grid
        /// state, and the map is saved with Overwrite only if that succeeded and a map exists. If
        /// the grid is mid-update, GetStructure does nothing and returns Ok, so the map is saved
        /// unchanged.
        /// </summary>
        public RetCodes StructureToXml()
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                ret = this.GetStructure();

                if (ret == RetCodes.Ok)
                {
                    if (GigaTouchGlobal.CurrentRepositoryMap != null)
                    {
                        ret = GigaTouchGlobal.CurrentRepositoryMap.Save(SaveMode.Overwrite);
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Restores the expanded or collapsed state of every top-level row and, through the row
        /// overload, all of its descendants. It stops at the first row that returns a failure code.
        /// </summary>
        public RetCodes LoadInitialCollapsement()
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if ((ret == RetCodes.Ok) && (this.grdPackages != null) && (this.grdPackages.Rows != null))
                {
                    for (int i = 0; i < this.grdPackages.Rows.Count; i++)
                    {
                        ret = this.LoadInitialCollapsement(this.grdPackages.Rows[i]);
                        if (ret != RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Sets one row's Expanded state and then recurses into its child bands. In the reduced
        /// interface every row is expanded. Otherwise a row whose Type, AbsolutePath and RealName
        /// cells are all filled and whose RepositoryNode cell holds a node follows that node's
        /// IsCollapsed flag. Any other row is expanded. Without a loaded map or a row, nothing
        /// changes and Ok is returned.
        /// </summary>
        public RetCodes LoadInitialCollapsement(UltraGridRow row)
        {
            RetCodes ret = RetCodes.Ok;
            RepositoryNode node = null;

            try
            {
                if ((GigaTouchGlobal.CurrentRepositoryMap != null) && (row != null))
                {
                    if (!this.reducedInterface)
                    {
                        if ((row.Cells[columnName_Type].Value != DBNull.Value)
                            && (row.Cells[columnName_AbsolutePath].Value != DBNull.Value)
                            && (row.Cells[columnName_RealName].Value != DBNull.Value))
                        {
                            if (row.Cells[columnName_RepositoryNode].Value != DBNull.Value)
                            {
                                // The cell value is cast directly, so anything other than a
                                // RepositoryNode throws InvalidCastException. The exception is
                                // caught and logged, and this row's children are not visited.
                                node = (RepositoryNode)row.Cells[columnName_RepositoryNode].Value;
                                row.Expanded = !node.IsCollapsed;
                            }
                            else
                            {
                                row.Expanded = true;
                            }

                        }
                        else
                        {
                            row.Expanded = true;
                        }
                    }
                    else
                    {
                        row.Expanded = true;
                    }

                    // Child bands are walked through the band overload, which calls back into this
                    // method for each row. The two overloads recurse together to any depth and
                    // stop at the first failure.
                    if (row.ChildBands != null)
                    {
                        for (int i = 0; i < row.ChildBands.Count; i++)
                        {
                            ret = this.LoadInitialCollapsement(row.ChildBands[i]);
                            if (ret != RetCodes.Ok)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Applies the row overload to each row of one child band. A null band or no loaded map
        /// leaves the rows as they are and returns Ok.
        /// </summary>
        public RetCodes LoadInitialCollapsement(UltraGridChildBand cBand)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if ((GigaTouchGlobal.CurrentRepositoryMap != null) && (cBand != null))
                {
                    for (int i = 0; i < cBand.Rows.Count; i++)
                    {
                        ret = this.LoadInitialCollapsement(cBand.Rows[i]);
                        if (ret != RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Walks every top-level row through the row overload of GetStructure and stops at the
        /// first failure. If the grid is already updating, the walk is skipped and Ok is returned.
        /// Otherwise BeginUpdate and EndUpdate hold off repainting during the walk.
        /// </summary>
        public RetCodes GetStructure()
        {
            RetCodes ret = RetCodes.Ok;

            if (this.grdPackages.IsUpdating == false)
            {
                try
                {
                    this.grdPackages.BeginUpdate();

                    foreach (UltraGridRow row in grdPackages.Rows)
                    {
                        ret = this.GetStructure(row);
                        if (ret != RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ret = GigaTouchGlobal.WriteException(ex);
                }

                this.grdPackages.EndUpdate();
            }

            return ret;
        }

        #endregion

    }
}
