// Stand-in for the Infragistics Excel document library (Infragistics.Documents.Excel), written from
// the callers in GigaTouch: worksheets, their columns, rows and cells. Rows and cells are created
// in the NPOI sheet only when a value is written, so reading an empty cell gives null.

using System;
using NPOI.SS.UserModel;

namespace Infragistics.Documents.Excel
{
    public class WorksheetCollection
    {
        private readonly Workbook workbook;

        internal WorksheetCollection(Workbook workbook)
        {
            this.workbook = workbook;
        }

        public int Count => workbook.Book.NumberOfSheets;

        public Worksheet this[int index] => new Worksheet(workbook, workbook.Book.GetSheetAt(index));

        /// <summary>Worksheet by name; names are compared without regard to case, as Excel does.</summary>
        public Worksheet this[string name]
        {
            get
            {
                ISheet sheet = workbook.Book.GetSheet(name);
                if (sheet == null) throw new ArgumentException("No worksheet is named '" + name + "'.", nameof(name));
                return new Worksheet(workbook, sheet);
            }
        }

        public Worksheet Add(string name)
        {
            return new Worksheet(workbook, workbook.Book.CreateSheet(name));
        }

        public void Clear()
        {
            while (workbook.Book.NumberOfSheets > 0) workbook.Book.RemoveSheetAt(0);
        }
    }

    public class Worksheet
    {
        private readonly Workbook workbook;

        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            this.workbook = workbook;
            Sheet = sheet;
            Rows = new WorksheetRowCollection(this);
            Columns = new WorksheetColumnCollection(this);
        }

        internal ISheet Sheet { get; }

        internal Workbook Workbook => workbook;

        public string Name => Sheet.SheetName;

        /// <summary>Width of the columns not given one, in 256ths of the width of the '0' character.</summary>
        public int DefaultColumnWidth
        {
            get { return Sheet.DefaultColumnWidth * 256; }
            // The file keeps the default width in whole characters.
            set { Sheet.DefaultColumnWidth = (int)Math.Round(value / 256.0); }
        }

        public WorksheetRowCollection Rows { get; }

        public WorksheetColumnCollection Columns { get; }
    }

    public class WorksheetColumnCollection
    {
        private readonly Worksheet worksheet;

        internal WorksheetColumnCollection(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        public WorksheetColumn this[int index]
        {
            get
            {
                if (index < 0 || index > worksheet.Workbook.MaxColumnIndex) throw new ArgumentOutOfRangeException(nameof(index));
                return new WorksheetColumn(worksheet, index);
            }
        }
    }

    public class WorksheetColumn
    {
        private readonly Worksheet worksheet;
        private readonly int index;

        internal WorksheetColumn(Worksheet worksheet, int index)
        {
            this.worksheet = worksheet;
            this.index = index;
        }

        /// <summary>Width in 256ths of the width of the '0' character.</summary>
        public int Width
        {
            get { return worksheet.Sheet.GetColumnWidth(index); }
            set { worksheet.Sheet.SetColumnWidth(index, value); }
        }
    }

    public class WorksheetRowCollection
    {
        private readonly Worksheet worksheet;

        internal WorksheetRowCollection(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        /// <summary>Row by zero-based index; past the last row the format can hold it throws.</summary>
        public WorksheetRow this[int index]
        {
            get
            {
                if (index < 0 || index > worksheet.Workbook.MaxRowIndex) throw new ArgumentOutOfRangeException(nameof(index));
                return new WorksheetRow(worksheet, index);
            }
        }
    }

    public class WorksheetRow
    {
        internal WorksheetRow(Worksheet worksheet, int index)
        {
            Cells = new WorksheetCellCollection(worksheet, index);
        }

        public WorksheetCellCollection Cells { get; }
    }

    public class WorksheetCellCollection
    {
        private readonly Worksheet worksheet;
        private readonly int rowIndex;

        internal WorksheetCellCollection(Worksheet worksheet, int rowIndex)
        {
            this.worksheet = worksheet;
            this.rowIndex = rowIndex;
        }

        /// <summary>Cell by zero-based column index; past the last column the format can hold it throws.</summary>
        public WorksheetCell this[int index]
        {
            get
            {
                if (index < 0 || index > worksheet.Workbook.MaxColumnIndex) throw new ArgumentOutOfRangeException(nameof(index));
                return new WorksheetCell(worksheet, rowIndex, index);
            }
        }
    }

    public class WorksheetCell
    {
        private readonly Worksheet worksheet;
        private readonly int rowIndex;
        private readonly int columnIndex;

        internal WorksheetCell(Worksheet worksheet, int rowIndex, int columnIndex)
        {
            this.worksheet = worksheet;
            this.rowIndex = rowIndex;
            this.columnIndex = columnIndex;
        }

        /// <summary>
        /// The cell's value: null when empty, else a string, a double, a bool or a DateTime (numbers
        /// shown as dates). A formula gives its last computed result. Numbers written are kept as
        /// doubles; values of other types are written as their text.
        /// </summary>
        public object Value
        {
            get
            {
                ICell cell = worksheet.Sheet.GetRow(rowIndex)?.GetCell(columnIndex);
                if (cell == null) return null;
                CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
                switch (type)
                {
                    case CellType.String:
                        return cell.StringCellValue;
                    case CellType.Numeric:
                        if (DateUtil.IsCellDateFormatted(cell)) return cell.DateCellValue;
                        return cell.NumericCellValue;
                    case CellType.Boolean:
                        return cell.BooleanCellValue;
                    case CellType.Error:
                        return FormulaError.ForInt(cell.ErrorCellValue).String;
                    default:
                        return null;
                }
            }
            set
            {
                IRow row = worksheet.Sheet.GetRow(rowIndex);
                if (value == null)
                {
                    ICell old = row?.GetCell(columnIndex);
                    if (old != null) row.RemoveCell(old);
                    return;
                }

                if (row == null) row = worksheet.Sheet.CreateRow(rowIndex);
                ICell cell = row.GetCell(columnIndex) ?? row.CreateCell(columnIndex);
                switch (value)
                {
                    case string s:
                        cell.SetCellValue(s);
                        break;
                    case bool b:
                        cell.SetCellValue(b);
                        break;
                    case DateTime d:
                        cell.SetCellValue(d);
                        cell.CellStyle = worksheet.Workbook.DateStyle;
                        break;
                    case byte _: case sbyte _: case short _: case ushort _: case int _: case uint _:
                    case long _: case ulong _: case float _: case double _: case decimal _:
                        cell.SetCellValue(Convert.ToDouble(value));
                        break;
                    default:
                        cell.SetCellValue(value.ToString());
                        break;
                }
            }
        }
    }
}
