/*
 * Static helpers move data in and out of the application. They map between the format enum,
 * dotless extension names, workbook formats and media kinds, and build the localized table and
 * filter text a format picker shows. Lists of string rows are written to text files and read back
 * from CSV text or from the first sheet of an Excel workbook. A menu tree is exported to a
 * two-sheet workbook, with ExportFlowchartToExcel driving the recursive WriteFlowchart, and
 * SplitDescVersion cuts a version off a description text through SearchVersion. No state is kept
 * between calls; every method returning a RetCodes value except SplitDescVersion catches
 * exceptions and hands back the code from GigaTouchGlobal.WriteException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceProcess;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using System.IO;

using Microsoft.VisualBasic;
using Microsoft.WindowsAPICodePack.Dialogs;
using Microsoft.WindowsAPICodePack.Shell;

using Renci.SshNet;
using Renci.SshNet.Sftp;
using Renci.SshNet.Common;

using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinDock;
using Infragistics.Documents.Excel;



using LocalizationManager = GigaTouch.Localization.LocalizationManager;


namespace GigaTouch.GTGlobal
{
  public static class ImportExportManager
  {
    /// <summary>
    /// The lower-case member names double as extensions: GetFileFormatDataTable stores ToString()
    /// of each member, and GetFileFormatNameFromFormat returns the same names without a dot.
    /// GetFileFormatFromFormatName never produces unknown; it falls back to folder.
    /// </summary>
    public enum ImportExportFormat { unknown, folder, bin, txt, xls, xlsx, png, jpg, jpeg, bmp, tif, gif, mp4, avi, mpg, mpeg, mp2 }
    /// <summary>
    /// Column names of the table GetFileFormatDataTable builds. The Description value is also the
    /// name of the second worksheet ExportFlowchartToExcel creates.
    /// </summary>
    public const string columnName_FileFormatExtension = "Extension";
    public const string columnName_FileFormatDescription = "Description";

    /// <summary>
    /// Builds a two-column table for a format picker, with one row per entry of formats in list
    /// order, duplicates included. A null list gives a table with both columns and no rows. On an
    /// exception the method returns the code from WriteException, and dt may then hold a partly
    /// filled table.
    /// </summary>
    public static GigaTouchGlobal.RetCodes GetFileFormatDataTable(out DataTable dt, List<ImportExportFormat> formats)
    {
      GigaTouchGlobal.RetCodes grc = GigaTouchGlobal.RetCodes.Ok;
      DataColumn[] dcs = null;
      DataRow dr = null;
      int i;
      string prefix = "";

      dt = null;

      try
      {
        dt = new DataTable("Formats");
        // The array is sized 2 and filled by stepping i, so Description becomes column 0 and
        // Extension column 1.
        i = 2;
        dcs = new DataColumn[i];
        i = 0;
        dcs[i] = new DataColumn(columnName_FileFormatDescription, typeof(string)); i += 1;
        dcs[i] = new DataColumn(columnName_FileFormatExtension, typeof(string));
        dt.Columns.AddRange(dcs);
        dcs = null;
        if (formats != null)
        {
          prefix = "FileDescription_";
          foreach (var t in formats)
          {
            dr = dt.NewRow();
            // The localization key is the prefix plus the upper-case member name. For png the key
            // is FileDescription_PNG, and the cell holds that text followed by " [.PNG]".
            dr[columnName_FileFormatDescription] = LocalizationManager.GetString(prefix + t.ToString().ToUpperInvariant()) + " [." + t.ToString().ToUpperInvariant() + "]";
            // Stores the member name as it is, lower case and without a dot, for example "png"; a
            // folder entry stores "folder".
            dr[columnName_FileFormatExtension] = t.ToString();
            dt.Rows.Add(dr);
          }
        }
      }
      catch (Exception ex)
      {
        grc = GigaTouchGlobal.WriteException(ex);
      }

      return grc;
    }

    //============================================================================================================
    public static ImportExportFormat GetFileFormatFromFormatName(string FormatName)
    {
      // Maps an extension, with or without one leading dot, to a format, ignoring case: ".PNG"
      // becomes "png" and then png. The empty name and any unlisted name, such as "csv", both give
      // folder. A null name throws, since nothing here catches it.
      ImportExportFormat format = ImportExportFormat.folder;

      // tolgo l'estensione se presente
      if (FormatName.StartsWith(".")) FormatName = FormatName.Substring(1);

      // Only one dot is removed, so "..png" reaches the switch as ".png" and falls back to folder.
      switch (FormatName.ToLowerInvariant())
      {
        case "bin":
          format = ImportExportFormat.bin;
          break;

        case "":
          format = ImportExportFormat.folder;
          break;

        case "txt":
          format = ImportExportFormat.txt;
          break;

        case "xls":
          format = ImportExportFormat.xls;
          break;

        case "xlsx":
          format = ImportExportFormat.xlsx;
          break;

        case "png":
          format = ImportExportFormat.png;
          break;

        case "jpg":
          format = ImportExportFormat.jpg;
          break;

        case "jpeg":
          format = ImportExportFormat.jpeg;
          break;

        case "bmp":
          format = ImportExportFormat.bmp;
          break;

        case "tif":
          format = ImportExportFormat.tif;
          break;

        case "gif":
          format = ImportExportFormat.gif;
          break;

        case "mp4":
          format = ImportExportFormat.mp4;
          break;

        case "mp2":
          format = ImportExportFormat.mp2;
          break;

        case "avi":
          format = ImportExportFormat.avi;
          break;

        case "mpg":
          format = ImportExportFormat.mpg;
          break;

        case "mpeg":
          format = ImportExportFormat.mpeg;
          break;
      }

      return format;
    }

    //============================================================================================================
    static internal string GetFileFormatNameFromFormat(WorkbookFormat pFormat)
    {
      // Gives the dotless extension for the two workbook formats handled: Excel97To2003 gives xls
      // and Excel2007 gives xlsx. Any other workbook format yields an empty string.
      string formatName = "";

      switch (pFormat)
      {
        case WorkbookFormat.Excel97To2003:
          formatName = "xls";
          break;

        case WorkbookFormat.Excel2007:
          formatName = "xlsx";
          break;
      }

      return formatName;
    }

    //============================================================================================================
    public static string GetFileFormatNameFromFormat(ImportExportFormat pFormat)
    {
      // Reverse of GetFileFormatFromFormatName: each member maps to its own name without a dot,
      // while folder and unknown give an empty string. Passing the result back through
      // GetFileFormatFromFormatName returns the same member for all but unknown, which comes back
      // as folder.
      string formatName = "";

      switch (pFormat)
      {
        case ImportExportFormat.bin:
          formatName = "bin";
          break;

        case ImportExportFormat.folder:
          formatName = "";
          break;

        case ImportExportFormat.txt:
          formatName = "txt";
          break;

        case ImportExportFormat.xls:
          formatName = "xls";
          break;

        case ImportExportFormat.xlsx:
          formatName = "xlsx";
          break;

        case ImportExportFormat.png:
          formatName = "png";
          break;

        case ImportExportFormat.jpg:
          formatName = "jpg";
          break;

        case ImportExportFormat.jpeg:
          formatName = "jpeg";
          break;

        case ImportExportFormat.bmp:
          formatName = "bmp";
          break;

        case ImportExportFormat.tif:
          formatName = "tif";
          break;

        case ImportExportFormat.gif:
          formatName = "gif";
          break;

        case ImportExportFormat.mp4:
          formatName = "mp4";
          break;

        case ImportExportFormat.mp2:
          formatName = "mp2";
          break;

        case ImportExportFormat.avi:
          formatName = "avi";
          break;

        case ImportExportFormat.mpg:
          formatName = "mpg";
          break;

        case ImportExportFormat.mpeg:
          formatName = "mpeg";
          break;
      }
      return formatName;
    }

    //============================================================================================================
    public static GigaTouchGlobal.MediaType GetMediaTypeFromFileFormat(ImportExportFormat pFormat)
    {
      // gif is grouped with the video formats as Animation, and the still-image formats give
      // Picture. bin, txt, xls, xlsx, folder and unknown stay None.
      GigaTouchGlobal.MediaType mediaType = GigaTouchGlobal.MediaType.None;

      switch (pFormat)
      {
        case ImportExportFormat.gif:
        case ImportExportFormat.mp4:
        case ImportExportFormat.avi:
        case ImportExportFormat.mpg:
        case ImportExportFormat.mpeg:
        case ImportExportFormat.mp2:
          mediaType = GigaTouchGlobal.MediaType.Animation;
          break;
        case ImportExportFormat.png:
        case ImportExportFormat.jpg:
        case ImportExportFormat.jpeg:
        case ImportExportFormat.bmp:
        case ImportExportFormat.tif:
          mediaType = GigaTouchGlobal.MediaType.Picture;
          break;
      }
      return mediaType;
    }

    //============================================================================================================
    public static string GetFileFormatFilterFromFormats(List<ImportExportFormat> allowedFormats)
    {
      // Joins the dotless names with ", " in list order, so [png, jpg] gives "png, jpg". A null or
      // empty list gives "". A folder or unknown entry adds an empty piece, so [png, folder] gives
      // "png, ".
      string ext = "";

      if (allowedFormats != null)
      {
        foreach (ImportExportFormat format in allowedFormats)
        {
          if (ext != "") ext += ", ";
          ext += GetFileFormatNameFromFormat(format);
        }
      }

      return ext;
    }

    //============================================================================================================
    public static GigaTouchGlobal.RetCodes GetMMIFormats(out List<ImportExportFormat> pFormats)
    {
      GigaTouchGlobal.RetCodes grc = GigaTouchGlobal.RetCodes.Ok;

      // pFormats starts null, so a failure before the list is built leaves the caller with null
      // and the error code.
      pFormats = null;

      try
      {
        pFormats = new List<ImportExportFormat>();

        // bin is the only format listed, matching the ".bin" that AcceptedMMIDatsFormatFilter
        // returns.
        pFormats.Add(ImportExportFormat.bin);
      }
      catch (Exception ex)
      {
        grc = GigaTouchGlobal.WriteException(ex);
      }

      return grc;
    }

    //============================================================================================================
    public static GigaTouchGlobal.RetCodes GetMessagesFormats(out List<ImportExportFormat> pFormats)
    {
      GigaTouchGlobal.RetCodes grc = GigaTouchGlobal.RetCodes.Ok;
      string[] formatNames = null;

      pFormats = null;
      try
      {
        // Splitting on ';' gives ".xls", " .xlsx" and " .csv", and each leading space is trimmed
        // below before mapping. CovertFormatNameInFormat has no case for ".CSV", so the result is
        // [xls, xlsx, txt].
        formatNames = ".xls; .xlsx; .csv".Split(';');
        if (formatNames != null)
        {
          for (int i = 0; i < formatNames.Length; i++)
          {
            if (formatNames[i] != "")
            {
              // The list is created only at the first non-empty name, so pFormats would stay null
              // if the string held no names.
              if (pFormats == null) pFormats = new List<ImportExportFormat>();
              formatNames[i] = formatNames[i].TrimStart((' '));
              pFormats.Add(CovertFormatNameInFormat(formatNames[i]));
            }
          }
        }
      }
      catch (Exception ex)
      {
        grc = GigaTouchGlobal.WriteException(ex);
      }

      return grc;
    }

    //============================================================================================================
    static ImportExportFormat CovertFormatNameInFormat(string formatName)
    {
      // Expects a dotted name in any case. ".TXT", ".XLS", ".XLSX" and ".BIN" are matched, and
      // everything else, including a name without its dot, falls back to txt.
      ImportExportFormat format = ImportExportFormat.txt;

      switch (formatName.ToUpperInvariant())
      {
        case ".TXT":
          format = ImportExportFormat.txt;
          break;

        case ".XLS":
          format = ImportExportFormat.xls;
          break;

        case ".XLSX":
          format = ImportExportFormat.xlsx;
          break;

        case ".BIN":
          format = ImportExportFormat.bin;
          break;
      }

      return format;
    }

    //============================================================================================================
    public static GigaTouchGlobal.RetCodes ExportToCsv(string targetFileFull, List<string> content)
    {
      GigaTouchGlobal.RetCodes grc = GigaTouchGlobal.RetCodes.Ok;
      StreamWriter sw = null;

      try
      {
        // false overwrites an existing file. Encoding.UTF8 writes a byte order mark, and every
        // row ends with CRLF on any system, the row end ImportFromCsv looks for. A null list
        // throws and is reported as an error code.
        sw = new StreamWriter(targetFileFull, false, Encoding.UTF8);
        // Each entry is written as one finished row, and no separator, quoting or escaping is
        // added here, so the fields must already be joined and quoted.
        for (int i = 0; i < content.Count; i++)
        {
          sw.Write(content[i] + "\r\n");
        }
        sw.Close();
      }
      catch (Exception ex)
      {
        grc = GigaTouchGlobal.WriteException(ex);
      }

      return grc;
    }

    //============================================================================================================
    public static GigaTouchGlobal.RetCodes ExportToXls(string targetFileFull, List<string> content)
    {
      GigaTouchGlobal.RetCodes grc = GigaTouchGlobal.RetCodes.Ok;
      StreamWriter sw = null;

      try
      {
        // Uses the platform's Encoding.Default rather than the UTF-8 of ExportToCsv, and WriteLine
        // ends each entry with Environment.NewLine instead of a fixed CRLF.
        sw = new StreamWriter(targetFileFull, false, Encoding.Default);
        for (int i = 0; i < content.Count; i++)
        {
          sw.WriteLine(content[i]);
        }
        sw.Close();
      }
      catch (Exception ex)
      {
        grc = GigaTouchGlobal.WriteException(ex);
      }

      return grc;
    }

    //============================================================================================================
    public static GigaTouchGlobal.RetCodes ExportFlowchartToExcel(string targetFileFull, ProjectMenuItem pRootItem, bool pIsTouch, bool pHasFunctions, int pLanguageIndex, WorkbookFormat excelFileFormat)
    {
      GigaTouchGlobal.RetCodes grc = GigaTouchGlobal.RetCodes.Ok;
      // pR is the next worksheet row and starts at 1, so row 0 of both sheets stays empty and the
      // first visible menu item lands on row 1.
      int pR = 1;
      string ext = "";

      try
      {
        Workbook wb = new Infragistics.Documents.Excel.Workbook(excelFileFormat);

        // Clearing first leaves the workbook with exactly the two sheets added next: Flowchart,
        // and Description, whose name comes from columnName_FileFormatDescription.
        wb.Worksheets.Clear();
        wb.Worksheets.Add("Flowchart");
        wb.Worksheets.Add(columnName_FileFormatDescription);
        // Column 0 of each sheet and column 2 of Description are wide, column 1 of Description is
        // medium, and all other columns keep the 1500 default.
        wb.Worksheets["Flowchart"].DefaultColumnWidth = 1500;
        wb.Worksheets["Flowchart"].Columns[0].Width = 16000;
        wb.Worksheets[columnName_FileFormatDescription].DefaultColumnWidth = 1500;
        wb.Worksheets[columnName_FileFormatDescription].Columns[0].Width = 16000;
        wb.Worksheets[columnName_FileFormatDescription].Columns[1].Width = 6000;
        wb.Worksheets[columnName_FileFormatDescription].Columns[2].Width = 16000;
        wb.WindowOptions.SelectedWorksheet = wb.Worksheets["FlowChart"];

        ext = GigaTouchGlobal.GetExtensionFromFileFormat(excelFileFormat);
        // EndsWith is case-sensitive, so a path that ends in the same extension in another case
        // gets the extension appended again.
        if (!targetFileFull.EndsWith(ext)) targetFileFull += ext;


        // Each step runs only if the one before returned Ok: the rows are written, then the target
        // folder is created if missing, then the workbook is saved. A failed step therefore leaves
        // no file saved.
        grc = WriteFlowchart(pRootItem, pIsTouch, pHasFunctions, pLanguageIndex, ref pR, ref wb);
        if (grc == GigaTouchGlobal.RetCodes.Ok)
        {
          if (!SystemUtil.FolderExists(SystemUtil.GetFilePath(targetFileFull)))
            grc = SystemUtil.CreateFolder(SystemUtil.GetFilePath(targetFileFull), false);
        }

        if (grc == GigaTouchGlobal.RetCodes.Ok)
          wb.Save(targetFileFull);
      }
      catch (Exception ex)
      {
        grc = GigaTouchGlobal.WriteException(ex);
      }

      return grc;
    }

    //============================================================================================================
    public static GigaTouchGlobal.RetCodes WriteFlowchart(ProjectMenuItem pThisNode, bool pIsTouch, bool pHasFunctions, int pLanguageIndex, ref int pR, ref Workbook pWorkbook)
    {
      // Writes the menu tree depth-first. A visible node gets one row on both sheets, followed by
      // its SubTouchMenuItem subtree and then its NextTouchMenuItem siblings. A hidden node writes
      // nothing and its subtree is skipped, but its next siblings are still written. pR is shared
      // by ref, so rows stay consecutive across the whole recursion. Siblings are also reached by
      // recursion, so stack depth grows with the length of each sibling chain as well as with menu
      // depth.
      GigaTouchGlobal.RetCodes grc = GigaTouchGlobal.RetCodes.Ok;
      int pStartCell = 0;

      try
      {
        // With pHasFunctions set, column 0 of Flowchart holds Function and everything else moves
        // one column right.
        if (pHasFunctions) pStartCell = 1;
        else pStartCell = 0;

        if (pThisNode != null)
        {
          if (pThisNode.Visibility)
          {
            if (pHasFunctions) pWorkbook.Worksheets["Flowchart"].Rows[pR].Cells[0].Value = pThisNode.Function;
            // The title goes in the column for the node's MenuLevel, which gives an indented
            // outline: with functions and MenuLevel 2 it lands in column 3 as
            // "MenuNumber_Calculated - title". A language index past the end of MenuTitles writes
            // an empty cell.
            if (pThisNode.MenuTitles.Count <= pLanguageIndex) pWorkbook.Worksheets["Flowchart"].Rows[pR].Cells[pStartCell + pThisNode.MenuLevel].Value = "";
            else pWorkbook.Worksheets["Flowchart"].Rows[pR].Cells[pStartCell + pThisNode.MenuLevel].Value = pThisNode.MenuNumber_Calculated + " - " + pThisNode.MenuTitles[pLanguageIndex];

            if (pHasFunctions) pWorkbook.Worksheets["Flowchart"].Rows[pR].Cells[0].Value = pThisNode.Function;
            // On the Description sheet the row holds MenuDescriptionId at pStartCell, the
            // description text one column to the right, and the indented title from pStartCell + 2
            // + MenuLevel. A null MenuDescriptions list or a missing language entry writes an
            // empty string.
            pWorkbook.Worksheets[columnName_FileFormatDescription].Rows[pR].Cells[pStartCell].Value = pThisNode.MenuDescriptionId;
            if (pThisNode.MenuDescriptions != null)
            {
              if (pThisNode.MenuDescriptions.Count <= pLanguageIndex) pWorkbook.Worksheets[columnName_FileFormatDescription].Rows[pR].Cells[pStartCell + 1].Value = "";
              else pWorkbook.Worksheets[columnName_FileFormatDescription].Rows[pR].Cells[pStartCell + 1].Value = pThisNode.MenuDescriptions[pLanguageIndex];
            }
            else pWorkbook.Worksheets[columnName_FileFormatDescription].Rows[pR].Cells[pStartCell + 1].Value = "";
            if (pThisNode.MenuTitles.Count <= pLanguageIndex) pWorkbook.Worksheets[columnName_FileFormatDescription].Rows[pR].Cells[pStartCell + 2 + pThisNode.MenuLevel].Value = "";
            else pWorkbook.Worksheets[columnName_FileFormatDescription].Rows[pR].Cells[pStartCell + 2 + pThisNode.MenuLevel].Value = pThisNode.MenuNumber_Calculated + " - " + pThisNode.MenuTitles[pLanguageIndex];

            // Advancing before the recursion gives the children the rows directly below their
            // parent.
            pR++;

            // grc is checked before each recursion, so a failure at any depth stops the walk, and
            // its code is passed back up through every level.
            if (grc == GigaTouchGlobal.RetCodes.Ok)
              if (pThisNode.SubTouchMenuItem != null) grc = WriteFlowchart(pThisNode.SubTouchMenuItem, pIsTouch, pHasFunctions, pLanguageIndex, ref pR, ref pWorkbook);
          }

          if (grc == GigaTouchGlobal.RetCodes.Ok)
            if (pThisNode.NextTouchMenuItem != null) grc = WriteFlowchart(pThisNode.NextTouchMenuItem, pIsTouch, pHasFunctions, pLanguageIndex, ref pR, ref pWorkbook);
        }
      }
      catch (Exception ex)
      {
        grc = GigaTouchGlobal.WriteException(ex);
      }

      return grc;
    }

    //============================================================================================================
    public static GigaTouchGlobal.RetCodes ImportFromCsv(string sourceFileFull, out List<List<string>> content)
    {
      // Reads the whole file into memory and splits it one character at a time into rows of string
      // fields. The separator is Program.UserConfig.CsvSeparator compared as a one-character
      // string, so a longer separator never matches. Only a CRLF pair outside quotes ends a row; a
      // lone CR or LF stays inside the field. With separator ";", the text a;"b;c" CRLF d gives
      // the rows [a, b;c] and [d].
      GigaTouchGlobal.RetCodes grc = GigaTouchGlobal.RetCodes.Ok;
      string contentCsv = null;
      char[] contentChars = null;
      long p = 0;
      char c = ' ';
      char cn = ' ';
      bool betweenQuotes = false;
      string value = "";
      List<string> values = null;

      content = null;

      try
      {
        content = new List<List<string>>();
        values = new List<string>();

        // A StreamReader given an encoding still detects a byte order mark, so the UTF-8 files
        // ExportToCsv writes are read as UTF-8, and files without a mark use Encoding.Default.
        StreamReader sr = new StreamReader(sourceFileFull, Encoding.Default);
        contentCsv = sr.ReadToEnd();
        sr.Close();

        contentChars = contentCsv.ToCharArray();
        for (p = 0; p < contentChars.Length; p++)
        {
          c = contentChars[p];
          // cn is the look-ahead character. On the last character it is not updated and keeps the
          // value set on the step before, which is that same character (a space for a
          // one-character file), so no pair test can match there.
          if (p < contentChars.Length - 1) cn = contentChars[p + 1]; // carattere successivo

          // ho appena triovato una virgoletta (primo o secondo giro...)
          if (c == '"')
          {
            // A quote inside quotes ends quoting. If the separator follows at once, the field is
            // closed here and the separator is skipped; otherwise the field stays open until the
            // next separator or row end. A doubled quote closes and then reopens quoting, so
            // "a""b" yields ab with no quote kept. A quote in the middle of an unquoted field also
            // opens quoting.
            if (betweenQuotes)
            {
              if (cn.ToString() == Program.UserConfig.CsvSeparator)
              {
                p++; // forzo il salto di un carattere
                values.Add(value);
                value = "";
              }
              betweenQuotes = false;
            }
            else betweenQuotes = true;
          }
          // siamo tra le virgolette, vado avanti a riempire normalmente
          else if (betweenQuotes) value += c.ToString();
          // fuori dalle virgolette
          else
          {
            // virgola (separatore di colonne)
            if (c.ToString() == Program.UserConfig.CsvSeparator)
            {
              values.Add(value);
              value = "";
            }

            // Nuova riga... traccio il record appena riempito
            else if (c == '\r' && cn == '\n')
            {
              // A row is recorded only once something has been collected. While value, values and
              // content are all empty, a CRLF adds no row, so blank lines at the top of the file
              // add none. After the first row, a blank line adds a row holding one empty field.
              if (value != "" || values.Count != 0 || content.Count != 0)
              {
                values.Add(value); // aggiungo la colonna
                value = ""; // azzero per la colonna successiva
                content.Add(values); // aggiungo il record all'insieme dei record
                values = new List<string>(); // resetto una propria lista di elementi per il record sucessivo
              }
              else p++;

              if (c == '\r' && cn == '\n') p++;
            }
            else
            {
              value += c.ToString();
            }
          }
        }

        // L'ultima riga puo' non terminare con un a capo
        if (value != "" || values.Count != 0)
        {
          // A trailing separator leaves values non-empty, so "x;" still yields the row [x, ""].
          // Text ending in CRLF has nothing left over and adds nothing here.
          values.Add(value);
          content.Add(values);
        }
      }
      catch (Exception ex)
      {
        grc = GigaTouchGlobal.WriteException(ex);
      }

      return grc;
    }

    //============================================================================================================
    public static GigaTouchGlobal.RetCodes ImportFromXls(string sourceFileFull, out List<List<string>> content)
    {
      // Reads only the first worksheet: it finds a header row, then reads the data rows below it,
      // each cut to the header's width. grc is preset to InvalidSourceFile and becomes Ok only
      // after both loops finish, so a workbook without worksheets returns that code with an empty
      // content list.
      GigaTouchGlobal.RetCodes grc = GigaTouchGlobal.RetCodes.Ok;
      Workbook wb = null;
      bool fColName = false;
      int fColSize = 0;
      int r = 0;
      int c = 0;
      string value = "";
      List<string> values = null;
      object o = null;
      string otype = "";

      content = null;

      try
      {
        content = new List<List<string>>();

        wb = Workbook.Load(sourceFileFull, null);

        grc = GigaTouchGlobal.RetCodes.InvalidSourceFile;
        if (wb != null && wb.Worksheets.Count > 0)
        {
          r = 0;
          c = 0;

          fColName = false;
          fColSize = 0;
          values = new List<string>();

          // Loop per le prime colonne di titolazione
          while (true)
          {
            // Scans the row from column 0. Empty cells before the first filled one are kept as ""
            // and counted, which keeps the header aligned with the sheet's columns; the first
            // empty cell after a filled one ends the header. If columns 0 to 10 are all empty, the
            // row is dropped and the scan restarts at column 0 of the next row. Example: row 0 is
            // empty and row 1 holds "", "Key", "Text" and then an empty cell, so the header is
            // ["", "Key", "Text"] and fColSize is 3.
            if (wb.Worksheets[0].Rows[r].Cells[c].Value != null && wb.Worksheets[0].Rows[r].Cells[c].Value.ToString() != "")
            {
              fColName = true;
              fColSize++;
              o = wb.Worksheets[0].Rows[r].Cells[c].Value;
              otype = o.GetType().Name;

              // String cells are kept as they are, and any other value goes through ToString,
              // which formats numbers in the current culture.
              if (otype == "String") values.Add((string)o);
              else values.Add(o.ToString());


              c++;
            }
            else
            {
              if (fColName) break;

              fColSize++;
              values.Add("");

              c++;
              if (c > 10)
              {
                values = new List<string>();

                c = 0;
                fColSize = 0;

                r++;
              }
            }
          }
          content.Add(values);

          r++;
          // Data rows start directly under the header and continue until a row whose column 1 cell
          // is empty. Column 0 is not tested, so a row with only column 0 filled ends the data.
          // Each row reads fColSize cells, so with the header above rows 2 onward give three
          // values each, with an empty cell read as "".
          while (wb.Worksheets[0].Rows[r].Cells[1].Value != null && wb.Worksheets[0].Rows[r].Cells[1].Value.ToString() != "")
          {
            values = new List<string>();

            for (c = 0; c < fColSize; c++)
            {
              value = "";
              if (wb.Worksheets[0].Rows[r].Cells[c].Value != null) value = wb.Worksheets[0].Rows[r].Cells[c].Value.ToString();
              values.Add(value);
            }
            content.Add(values);
            r++;
          }

          grc = GigaTouchGlobal.RetCodes.Ok;
        }
      }
      catch (Exception ex)
      {
        grc = GigaTouchGlobal.WriteException(ex);
      }

      return grc;
    }

    //============================================================================================================
    static public string AcceptedMMIDatsFormatFilter()
    {
      // Returns the extension with its dot, unlike GetFileFormatFilterFromFormats, which lists
      // names without dots.
      return ".bin";
    }

    //============================================================================================================
    /// <summary>
    /// Picture files a playlist step takes: the extensions GetMediaTypeFromExtension reads as
    /// pictures.
    /// </summary>
    static public List<ImportExportFormat> AllowedPlaylistPictureFormat()
    {
      return new List<ImportExportFormat>() { ImportExportFormat.png, ImportExportFormat.jpg, ImportExportFormat.jpeg, ImportExportFormat.bmp, ImportExportFormat.tif };
    }

    /// <summary>
    /// Video files a playlist step takes: the extensions GetMediaTypeFromExtension reads as
    /// animations (gif is not one of them).
    /// </summary>
    static public List<ImportExportFormat> AllowedPlaylistVideoFormat()
    {
      return new List<ImportExportFormat>() { ImportExportFormat.mp4, ImportExportFormat.mp2, ImportExportFormat.avi, ImportExportFormat.mpg, ImportExportFormat.mpeg };
    }

    /// <summary>
    /// Pictures and videos together, for a step that may take either.
    /// </summary>
    static public List<ImportExportFormat> AllowedPlaylistMediaFormat()
    {
      // Each call builds a new list, so AddRange changes only this copy. The result order is png,
      // jpg, jpeg, bmp, tif, mp4, mp2, avi, mpg, mpeg.
      List<ImportExportFormat> formats = AllowedPlaylistPictureFormat();
      formats.AddRange(AllowedPlaylistVideoFormat());
      return formats;
    }

    /// <summary>
    /// Splits strSource at the first place the separator occurs. The description keeps everything
    /// up to and including the separator's first character, which is the leading space of each
    /// separator SplitDescVersion passes, and the version starts at the next character. With "MOTOR
    /// VER.2" and " VER." the index is 5, giving "MOTOR " and "VER.2". The ref outputs change only
    /// on a match.
    /// </summary>
    static public bool SearchVersion(string strSource, string strSeparator, ref string strDescription, ref string strVersion)
    {
      int i = -1;
      string buf = strSource.ToUpper();
      bool Found = false;
      i = buf.IndexOf(strSeparator);
      if (i != -1)
      {
        strDescription = strSource.Substring(0, i + 1);
        strVersion = strSource.Substring(i + 1);
        Found = true;
      }
      return Found;
    }

    //============================================================================================================
    static public GigaTouchGlobal.RetCodes SplitDescVersion(string strSource, out string strDescription, out string strVersion)
    {
      int pos = -1;
      // SearchVersion is given buf, the upper-case copy, so a marker match returns both parts in
      // upper case: "Drive ver.1.2" gives "DRIVE " and "VER.1.2". The markers are tried in the
      // listed order and && stops at the first match. The regex fallback reads strSource instead,
      // so its parts keep the original case. A null text throws here, and the result is otherwise
      // always Ok.
      string buf = strSource.ToUpper();
      GigaTouchGlobal.RetCodes grc = GigaTouchGlobal.RetCodes.Ok;

      strDescription = strSource;
      strVersion = "";

      // search by signs ('ver','rel','rev','v')
      if (!SearchVersion(buf, " VER.", ref strDescription, ref strVersion) &&
          !SearchVersion(buf, " VERSION", ref strDescription, ref strVersion) &&
          !SearchVersion(buf, " REL.", ref strDescription, ref strVersion) &&
          !SearchVersion(buf, " RELEASE", ref strDescription, ref strVersion) &&
          !SearchVersion(buf, " REV.", ref strDescription, ref strVersion) &&
          !SearchVersion(buf, " REVISION", ref strDescription, ref strVersion) &&
          !SearchVersion(buf, " V.", ref strDescription, ref strVersion) &&
          !SearchVersion(buf, " R.", ref strDescription, ref strVersion))
      {
        // some description contain number with this format: X.Y.Z without signs to find version
        string regex_Pattern = @"\d+\.\d+\.\d+";
        // When no marker matches, the first X.Y.Z number starts the version and everything before
        // it is the description, so "Panel 1.2.3" gives "Panel " and "1.2.3". Any text after the
        // number stays in the version.
        System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(strSource, regex_Pattern); // it search: X.Y.Z
        if ((matches != null) && (matches.Count > 0))
        {
          pos = matches[0].Index;
          if (pos != -1) { strDescription = strSource.Substring(0, pos); strVersion = strSource.Substring(pos); }
        }
        if (strVersion == "")
        {
          // Runs only when no X.Y.Z number was found, because strVersion is still empty then;
          // "Board 10.4" gives "Board " and "10.4". With no match at all, the whole text stays the
          // description and the version stays "".
          regex_Pattern = @"\d+\.\d+";
          matches = System.Text.RegularExpressions.Regex.Matches(strSource, regex_Pattern); // it search X.Y
          if ((matches != null) && (matches.Count > 0))
          {
            pos = matches[0].Index;
            if (pos != -1) { strDescription = strSource.Substring(0, pos); strVersion = strSource.Substring(pos); }
          }
        }
      }

      return grc;
    }
  }
}
