/*
 * Fills Infragistics tooltips for grid cells, with content chosen by the cell's column key. The
 * PrepareToolTip override hands every element to PrepareCellToolTip, which ignores anything that
 * is not a cell. For a cell it first applies the shared highlighted colors, then checks each
 * column group in turn: command columns, picker columns, the database sub-node column and the
 * status picture column. The checks are separate ifs rather than else-ifs, so when a later group
 * matches it overwrites what an earlier one set. The return value is true only when some group
 * filled in tooltip content.
 */
namespace GigaTouch
{
    using System;
    using System.Drawing;
    using System.Text;
    using GigaTouch.GTGlobal;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinToolTip;
    using GigaTouch.Localization;
    using GigaTouch.Package;
    using GigaTouch.Properties;

    /// <summary>
    /// This class provides tooltip support for a grid.  It directly exposes and sets
    /// grid specific tooltip properties, and allows you to customize tooltip content 
    /// via the UltraToolTip.ToolTipTextProvider event.
    /// </summary>
    public class UltraToolTipContextHelperForGrid : UltraToolTipContextHelperBase
    {
        /// <summary>
        /// Initializes a new <see cref="UltraToolTipContextHelperForGrid"/>
        /// </summary>
        /// <param name="grid">The <see cref="UltraGrid"/></param>
        /// <param name="toolTipManager">The <see cref="UltraToolTipManager"/></param>
        public UltraToolTipContextHelperForGrid(UltraGrid grid, UltraToolTipManager toolTipManager) : base(grid, toolTipManager)
        {
        }

        #region Overrides

        /// <summary>
        /// Prepare a tooltip to be shown for the specified element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="toolTipInfo">A tooltipinfo that may or may not have been initialized with some defaults</param>
        /// <returns>True if a tooltip was prepared, False otherwise.</returns>
        protected override bool PrepareToolTip(UIElement element, UltraToolTipInfo toolTipInfo)
        {
            // We'll let the cell handle most of this for us.
            if (this.PrepareCellToolTip(element, toolTipInfo))
                return true;

            return false;
        }

        #endregion // Overrides

        #region Private Methods

        /// <summary>
        /// Returns true when a column rule filled the tooltip. The appearance colors are written to
        /// toolTipInfo for every cell, including cells that match no rule and return false.
        /// </summary>
        private bool PrepareCellToolTip(UIElement element, UltraToolTipInfo toolTipInfo)                        
        {
            bool bReturn = false;

            // Get the cell
            CellUIElement cellUIElement = element as CellUIElement;

            // Headers, rows and other non-cell elements get no tooltip from this helper.
            if (cellUIElement == null)
            {
                toolTipInfo = null;
                bReturn = false;
            }
            else
            {
                // The grid cell is taken from the UI element's context, so its Column, Row, Tag
                // and ToolTipText drive the content below.
                UltraGridCell cell = cellUIElement.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                
                // Set some tooltip appearance properties
                toolTipInfo.ToolTipTitleAppearance.ForeColor = GigaTouchGlobal.colorFore_Header;
                // All cell tooltips share a bold 10-point title, highlighted fore and back colors,
                // a vertical gradient and the available-state border colors.
                toolTipInfo.ToolTipTitleAppearance.FontData.Bold = DefaultableBoolean.True;
                toolTipInfo.ToolTipTitleAppearance.FontData.SizeInPoints = 10;
                toolTipInfo.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Highlighted;
                toolTipInfo.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Highlighted;
                toolTipInfo.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Highlighted;
                toolTipInfo.Appearance.BackGradientStyle = GradientStyle.Vertical;
                toolTipInfo.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                toolTipInfo.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
            
                // Command columns are those whose key begins with "cmd". The body comes from the
                // cell's ToolTipText, and the Tag holds a localization key for the title.
                if (cell.Column.Key.StartsWith("cmd"))
                {
                    toolTipInfo.ToolTipText = cell.ToolTipText;
                    // Title for each cell is the localized hint of the command in the Tag property
                    if (cell.Tag != null)
                        toolTipInfo.ToolTipTitle = LocalizationManager.GetString((String)cell.Tag);
                    else
                        toolTipInfo.ToolTipTitle = "";
                    toolTipInfo.ToolTipImage = ToolTipImage.Info;                    
                    bReturn = true;
                }

                // Ritorna informazioni per il picker del tipo di durata memorizzata
                if ((cell.Column.Key == "columnName_DurationType") ||
                    (cell.Column.Key == "columnName_DurationTypeText") ||                    
                    (cell.Column.Key == "columnName_Sound") ||
                    (cell.Column.Key == "columnName_DispensingRotation") ||
                    (cell.Column.Key == "columnName_DispensingDirect"))
                {
                    // Picker columns also take their body from ToolTipText, but the Tag is used as
                    // the title text as is, with no localization lookup.
                    toolTipInfo.ToolTipText = cell.ToolTipText;
                    // Title for each cell is the text in the Tag property
                    if (cell.Tag != null)
                        toolTipInfo.ToolTipTitle = (String)cell.Tag;
                    else
                        toolTipInfo.ToolTipTitle = "";
                    toolTipInfo.ToolTipImage = ToolTipImage.Info;
                    bReturn = true;
                }

                // Gestisce la stampa dello stato del database elaborandolo 
                if (cell.Column.Key == "DatabaseSubNode" && 
                    ((RepositoryNode)(cell.Row.Cells["RepositoryNode"].Value)).NodeDatabase != null)
                {
                    // For the database sub-node column, the row's RepositoryNode cell supplies the
                    // node. The body is cleared first so the status and sync messages below can be
                    // joined onto it.
                    toolTipInfo.ToolTipText = "";
                    if (((RepositoryNode)(cell.Row.Cells["RepositoryNode"].Value)).NodeDatabase.DatabaseStatus != GigaTouchGlobal.DatabaseElementStatus.Available)
                    {
                        // A status other than Available produces a "Status" title, the localized
                        // generic status as the body, an error icon, and the status-specific
                        // picture and border colors.
                        toolTipInfo.ToolTipTitle = LocalizationManager.GetString("Status");
                        toolTipInfo.ToolTipText += LocalizationManager.GetString(GigaTouchGlobal.GetGenericDatabaseElementStatus(((RepositoryNode)(cell.Row.Cells["RepositoryNode"].Value)).NodeDatabase.DatabaseStatus).ToString());
                        toolTipInfo.ToolTipImage = ToolTipImage.Error;

                        toolTipInfo.Appearance.Image = GigaTouchGlobal.GetDatabaseElementStatusPicture(((RepositoryNode)(cell.Row.Cells["RepositoryNode"].Value)).NodeDatabase.DatabaseStatus);
                        toolTipInfo.Appearance.BorderColor = GigaTouchGlobal.GetDatabaseElementStatusBorderColor1(((RepositoryNode)(cell.Row.Cells["RepositoryNode"].Value)).NodeDatabase.DatabaseStatus);
                        toolTipInfo.Appearance.BorderColor2 = GigaTouchGlobal.GetDatabaseElementStatusBorderColor2(((RepositoryNode)(cell.Row.Cells["RepositoryNode"].Value)).NodeDatabase.DatabaseStatus);
                        bReturn = true;
                    }
                    // Se l'elenco modificato è diverso e diventato piu' recente, segnala
                    if (GigaTouchGlobal.CurrentRepositoryMap.LastEdited.CompareTo(((RepositoryNode)(cell.Row.Cells["RepositoryNode"].Value)).NodeDatabase.LastEditTime) != 0)
                    {
                        // Any difference between the repository map's LastEdited and the node's
                        // LastEditTime, earlier or later, adds the localized "NotSynchronized"
                        // text. It is joined with ", " when a status text is already present, and
                        // the picture is replaced by stateOOS. For example, status text S becomes
                        // "S, " plus the localized NotSynchronized.
                        toolTipInfo.ToolTipTitle = LocalizationManager.GetString("Status");
                        if (toolTipInfo.ToolTipText != "") toolTipInfo.ToolTipText += ", ";
                        toolTipInfo.ToolTipText += LocalizationManager.GetString("NotSynchronized");
                        toolTipInfo.ToolTipImage = ToolTipImage.Error;

                        toolTipInfo.Appearance.Image = Resources.stateOOS;

                        bReturn = true;
                    }

                }

                // Gestisce la stampa dello stato della posizione elaborandolo 
                if (cell.Column.Key == "StatusPicture" &&
                    (GigaTouchGlobal.DatabaseElementStatus)(cell.Row.Cells["Status"].Value) != GigaTouchGlobal.DatabaseElementStatus.Available)
                {
                    // For the status picture column of a row whose Status is not Available, the
                    // title is "Status: " plus the localized generic status. The body is the
                    // localized name of the specific status value, and the picture and borders
                    // follow that status.
                    toolTipInfo.ToolTipTitle = LocalizationManager.GetString("Status") + ": " +
                                               LocalizationManager.GetString(
                                                    GigaTouchGlobal.GetGenericDatabaseElementStatus(
                                                    (GigaTouchGlobal.DatabaseElementStatus)(cell.Row.Cells["Status"].Value)).ToString());
                    toolTipInfo.ToolTipText = LocalizationManager.GetString(
                                                        ((GigaTouchGlobal.DatabaseElementStatus)(cell.Row.Cells["Status"].Value))
                                                        .ToString());
                    toolTipInfo.ToolTipImage = ToolTipImage.Error;

                    toolTipInfo.Appearance.Image = GigaTouchGlobal.GetDatabaseElementStatusPicture(
                                                    (GigaTouchGlobal.DatabaseElementStatus)(cell.Row.Cells["Status"].Value)); 
                    toolTipInfo.Appearance.BorderColor = GigaTouchGlobal.GetDatabaseElementStatusBorderColor1(
                                                    (GigaTouchGlobal.DatabaseElementStatus)(cell.Row.Cells["Status"].Value));
                    toolTipInfo.Appearance.BorderColor2 = GigaTouchGlobal.GetDatabaseElementStatusBorderColor2(
                                                    (GigaTouchGlobal.DatabaseElementStatus)(cell.Row.Cells["Status"].Value));
                    bReturn = true;
                }
            }
            return bReturn;
        }

        #endregion // Private Methods
    }
}
