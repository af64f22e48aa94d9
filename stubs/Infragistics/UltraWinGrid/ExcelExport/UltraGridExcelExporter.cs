// Stand-in for the Infragistics grid Excel exporter (Infragistics.Win.UltraWinGrid.ExcelExport),
// written from this program's callers: writes the rows of a grid to a worksheet of a new workbook
// (the Infragistics.Documents.Excel stand-in) and saves it as .xls or .xlsx. The header row of
// each band comes first (a header cell whose HeaderCellExporting is cancelled stays empty), then
// its rows; the rows of an expanded parent follow it, one column further right per band level.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Documents.Excel;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public class HeaderCellExportingEventArgs : CancelEventArgs
    {
        public HeaderCellExportingEventArgs(UltraGridColumn column)
        {
            this.Column = column;
        }

        /// <summary>The column whose header is being written.</summary>
        public UltraGridColumn Column { get; private set; }
    }

    public delegate void HeaderCellExportingEventHandler(object sender, HeaderCellExportingEventArgs e);

    public class UltraGridExcelExporter : Component
    {
        public UltraGridExcelExporter()
        {
        }

        public UltraGridExcelExporter(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public event HeaderCellExportingEventHandler HeaderCellExporting;

        /// <summary>Writes the grid's visible rows and columns to fileName in the given format and gives the workbook.</summary>
        public Workbook Export(UltraGrid grid, string fileName, WorkbookFormat workbookFormat)
        {
            Workbook workbook = new Workbook(workbookFormat);
            Worksheet worksheet = workbook.Worksheets.Add("Sheet1");
            if (grid.DisplayLayout.Bands.Count > 0)
            {
                int rowIndex = 0;
                ExportRows(worksheet, grid.Rows, 0, ref rowIndex);
            }
            workbook.Save(fileName);
            return workbook;
        }

        private void ExportRows(Worksheet worksheet, RowsCollection rows, int level, ref int rowIndex)
        {
            List<UltraGridColumn> columns = null;
            foreach (UltraGridRow row in rows)
            {
                if (row.Hidden || row.Band.Hidden || !row.Band.ColumnFilters.Passes(row))
                    continue;
                if (columns == null)
                {
                    columns = row.Band.Columns.VisibleColumns();
                    ExportHeaders(worksheet, columns, level, rowIndex);
                    rowIndex++;
                }
                for (int c = 0; c < columns.Count; c++)
                {
                    object value = row.Cells[columns[c]].Value;
                    worksheet.Rows[rowIndex].Cells[level + c].Value = value is DBNull ? null : value;
                }
                rowIndex++;
                if (row.Expanded && row.ChildBands != null)
                {
                    foreach (UltraGridChildBand childBand in row.ChildBands)
                        ExportRows(worksheet, childBand.Rows, level + 1, ref rowIndex);
                }
            }
        }

        private void ExportHeaders(Worksheet worksheet, List<UltraGridColumn> columns, int level, int rowIndex)
        {
            for (int c = 0; c < columns.Count; c++)
            {
                HeaderCellExportingEventArgs e = new HeaderCellExportingEventArgs(columns[c]);
                HeaderCellExporting?.Invoke(this, e);
                if (!e.Cancel)
                    worksheet.Rows[rowIndex].Cells[level + c].Value = columns[c].Header.Caption;
            }
        }
    }
}
