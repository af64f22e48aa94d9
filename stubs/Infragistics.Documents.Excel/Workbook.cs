// Stand-in for the Infragistics Excel document library (Infragistics.Documents.Excel), written from
// the callers in GigaTouch: a workbook in the old binary format (.xls) or the Office Open XML
// format (.xlsx), created empty or loaded from a file, and saved to a file. NPOI holds and writes it.

using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Infragistics.Documents.Excel
{
    /// <summary>File format of a workbook.</summary>
    public enum WorkbookFormat
    {
        /// <summary>Excel 97-2003 binary file (.xls).</summary>
        Excel97To2003,
        /// <summary>Excel 2007 Office Open XML file (.xlsx).</summary>
        Excel2007,
    }

    public class Workbook
    {
        private readonly IWorkbook book;
        private readonly WorkbookFormat currentFormat;
        private ICellStyle dateStyle;

        /// <summary>Creates an empty workbook (no worksheets) that is saved in the given format.</summary>
        public Workbook(WorkbookFormat format)
            : this(format == WorkbookFormat.Excel2007 ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook())
        {
        }

        private Workbook(IWorkbook book)
        {
            this.book = book;
            currentFormat = book is XSSFWorkbook ? WorkbookFormat.Excel2007 : WorkbookFormat.Excel97To2003;
            Worksheets = new WorksheetCollection(this);
            WindowOptions = new WorkbookWindowOptions(this);
        }

        public WorksheetCollection Worksheets { get; }

        public WorkbookWindowOptions WindowOptions { get; }

        internal IWorkbook Book => book;

        /// <summary>Last row and column index a worksheet of this format can hold.</summary>
        internal int MaxRowIndex => currentFormat == WorkbookFormat.Excel2007 ? 1048575 : 65535;
        internal int MaxColumnIndex => currentFormat == WorkbookFormat.Excel2007 ? 16383 : 255;

        /// <summary>Style shown by cells that were given a DateTime (created once per workbook).</summary>
        internal ICellStyle DateStyle
        {
            get
            {
                if (dateStyle == null)
                {
                    dateStyle = book.CreateCellStyle();
                    dateStyle.DataFormat = book.CreateDataFormat().GetFormat("m/d/yy h:mm");
                }
                return dateStyle;
            }
        }

        /// <summary>Reads a .xls or .xlsx file; the format is taken from the file's content.</summary>
        public static Workbook Load(string fileName, object loadOptions)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                return new Workbook(WorkbookFactory.Create(stream));
        }

        /// <summary>Writes the workbook to the file in its own format, replacing the file if it exists.</summary>
        public void Save(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                book.Write(stream);
        }
    }

    public class WorkbookWindowOptions
    {
        private readonly Workbook workbook;

        internal WorkbookWindowOptions(Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>Worksheet shown when the file is opened.</summary>
        public Worksheet SelectedWorksheet
        {
            get
            {
                if (workbook.Book.NumberOfSheets == 0) return null;
                return new Worksheet(workbook, workbook.Book.GetSheetAt(workbook.Book.ActiveSheetIndex));
            }
            set
            {
                if (value == null) return;
                int index = workbook.Book.GetSheetIndex(value.Sheet);
                for (int i = 0; i < workbook.Book.NumberOfSheets; i++)
                    workbook.Book.GetSheetAt(i).IsSelected = i == index;
                workbook.Book.SetActiveSheet(index);
            }
        }
    }
}
