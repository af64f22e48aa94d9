/*
 * Shows the package's translatable messages in an Infragistics grid, with one row per message and
 * one column per language, and lets the user edit, group, filter by screen, export, re-import and
 * drop text into cells. Init reads the messages from GigaTouchGlobal.CurrentPackage, converts them
 * to a DataTable through MessagesToDataTable, binds that table and then calls FormatGrid. The
 * shared field firstLanguageIndex links three things: table columns, grid column indexes and
 * positions in CurrentPackage.Languages.Languages. The grouped, filtered and importing flags
 * decide whether rows are walked flat or through each group row's child band, and whether
 * cell-update handling runs. Edits flow back through AfterCellUpdate, which marks the Edited
 * column and the package, and GetContent rebuilds message objects from the grid rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Controls;
using System.Windows.Forms;
using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using GigaTouch.GigaTouchEventArgs;
using TextBox = System.Windows.Forms.TextBox;

namespace GigaTouch.Editors
{
  public partial class editorMessages : editorGeneric
  {
    #region Constants for standard columns
    /// <summary>
    /// Keys of the fixed, non-language columns. Language columns are keyed by the language Id as a
    /// string, so lookups by these names and by an Id string share one key space in the table and
    /// the grid.
    /// </summary>
    private const string columnName_Id = "Id";
    private const string columnName_Group = "Group";
    private const string columnName_Edited = "Edited";
    private const string columnName_ReadOnly = "ReadOnly";
    /// <summary>
    /// This field is static, so every instance of the editor shares it. Only the full (non-small)
    /// layout of MessagesToDataTable writes it, and the value is always 1 because Group comes
    /// first. Import compares the file-to-grid column mapping against it to find the Id column of
    /// the file.
    /// </summary>
    private static int columnIndex_Id;
    #endregion


    /// <summary>
    /// Index of the first language column in the full layout. It is always 4 because Group, Id,
    /// Edited and ReadOnly come first. Grid column i maps to CurrentPackage.Languages.Languages[i -
    /// firstLanguageIndex], so the language columns must stay in the same order as the package
    /// language list.
    /// </summary>
    private int firstLanguageIndex;
    /// <summary>
    /// Index of the first language column in the small layout used for Excel export, where only
    /// Group and Id come before it, which makes the value 2.
    /// </summary>
    private int firstLanguageIndexForSmallVersion;
    /// <summary>
    /// Mirrors the last state applied by Filter. Init resets it to false.
    /// </summary>
    private bool filtered;
    /// <summary>
    /// Mirrors the last state applied by Group. Filter, Import and GetRowIndex read it to choose
    /// between flat rows and group rows that hold child bands.
    /// </summary>
    private bool grouped;

    public bool Grouped
    {
      get { return grouped; }
    }

    public bool Filtered
    {
      get { return filtered; }
    }

    /// <summary>
    /// Drag state. DragEnter sets it and DragDrop and DragLeave reset it to None. DragDrop acts
    /// only while it equals Drag.
    /// </summary>
    private GigaTouchGlobal.EditorOperation editorOperation;
    /// <summary>
    /// Origin of the current drag. DragEnter sets it to externalOrigin only when no drag is already
    /// in progress, so an origin chosen earlier is kept.
    /// </summary>
    private GigaTouchGlobal.DragOrigin dragOrigin;
    /// <summary>
    /// DragOver recomputes this on every move from the cell under the pointer, and DragDrop
    /// switches on the last value it computed.
    /// </summary>
    private GigaTouchGlobal.MsgDropDestination dropDestination;

    /// <summary>
    /// DragDrop strips a leading and a trailing backslash from the path fields before it checks the
    /// drop.
    /// </summary>
    private string draggedItemName = "";
    private string draggedItemPath = "";
    private string dragTargetName = "";
    private string dragTargetPath = "";

    /// <summary>
    /// Starts at -1, so SetScreen updates the filter on its first call only when the caller forces
    /// the selection or passes -1 itself.
    /// </summary>
    private int currentScreenId = -1;

    /// <summary>
    /// Init seeds this from the package, and SetLanguageColumnVisibility overwrites it from the
    /// position of the active language. GetContent returns it, and AfterCellUpdate compares it with
    /// a column's header Tag to decide whether to raise EditorObjectValueChanged.
    /// </summary>
    private int defaultLanguageId;

    /// <summary>
    /// Written only by SetDefaultLanguageId.
    /// </summary>
    private int defaultMMILanguageId = -1;

    private Infragistics.Win.UltraWinGrid.UltraGridRow lastSelectedRow;

    /// <summary>
    /// The non-active language cell found under the pointer by the last DragOver. DragDrop writes
    /// the dropped text into it and then clears it.
    /// </summary>
    UltraGridCell destinationCell;

    /// <summary>
    /// Import sets this true for the whole import so that AfterCellUpdate skips its per-edit
    /// processing while cells are rewritten in bulk.
    /// </summary>
    private bool importing;

    /// <summary>
    /// Ids of the messages that the current screen uses, filled by UpdateMessageFilter and read by
    /// Filter when filtering is on.
    /// </summary>
    List<int> visibleMessageIds;

    /// <summary>
    /// This flag is static, so every instance shares it. It is raised while AfterCellUpdate writes
    /// a corrected value back into a cell, so the update event fired by that write is ignored
    /// instead of being processed again.
    /// </summary>
    static bool updating;

    public editorMessages()
    {
      // Builds the grid and the Excel exporter and wires all grid event handlers.
      InitializeComponent();
    }

    /// <summary>
    /// The steps must run in this order: read messages, build the table, bind it, format it.
    /// FormatGrid looks up columns by key, so it needs the bound table. Any step that returns a
    /// non-Ok code skips the steps after it.
    /// </summary>
    public GigaTouchGlobal.RetCodes Init()
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      DataTable dt = null;
      GigaTouch.XmlConversion.XmlCommon_Messages pMessages = null;

      try
      {
        if (GigaTouchGlobal.CurrentPackage != null)
        {
          // Only a first value. SetLanguageColumnVisibility replaces it once FormatGrid runs and
          // an active language exists.
          defaultLanguageId = GigaTouchGlobal.CurrentPackage.DefaultLanguageId;

          retCode = GigaTouchGlobal.CurrentPackage.GetMessages(out pMessages);
          if (retCode == GigaTouchGlobal.RetCodes.Ok)
          {
            retCode = MessagesToDataTable(pMessages, out dt);
          }
        }
        // Cleared whether or not loading succeeded, because the grid is rebound with every row
        // visible.
        filtered = false;

        if (retCode == GigaTouchGlobal.RetCodes.Ok)
        {
          // Binding raises the grid's InitializeLayout event, so InitializeGridLayout runs before
          // FormatGrid sets the captions and widths.
          grdMessages.DataSource = dt;

          retCode = FormatGrid();

          if (retCode == GigaTouchGlobal.RetCodes.Ok)
          {
            // Puts focus on the filter row so the user can type a filter right away.
            grdMessages.Rows.FilterRow.Activate();
          }
        }
      }
      catch (Exception ex)
      {
        // The exception is only logged, so the returned code is the one set before the exception
        // occurred.
        GigaTouchGlobal.WriteException(ex);
      }
      return retCode;
    }

    /// <summary>
    /// Forwards to the three-argument overload with the full layout.
    /// </summary>
    public GigaTouchGlobal.RetCodes MessagesToDataTable(GigaTouch.XmlConversion.XmlCommon_Messages pMessagesFromMMI,
                                                        GigaTouch.XmlConversion.XmlLanguages_Languages pLanguages, out DataTable dt)
    {
      return MessagesToDataTable(pMessagesFromMMI, pLanguages, false, out dt);
    }

    /// <summary>
    /// Uses the languages of the current package, so CurrentPackage must be set before this is
    /// called.
    /// </summary>
    public GigaTouchGlobal.RetCodes MessagesToDataTable(GigaTouch.XmlConversion.XmlCommon_Messages pMessagesFromMMI, out DataTable dt)
    {
      return MessagesToDataTable(pMessagesFromMMI, GigaTouchGlobal.CurrentPackage.Languages, false, out dt);
    }

    /// <summary>
    /// Builds the table layout in one of two ways. The full layout has Group (string), Id (int),
    /// Edited (bool), ReadOnly (bool) and one string column for each language. The small layout has
    /// Group, Id as a string, and only the visible languages. Example: with 3 languages of which 2
    /// are visible, the full layout has 5+3=8 slots for 7 columns and the small layout has 2+2=4.
    /// With null languages the table stays empty and Ok is returned.
    /// </summary>
    public GigaTouchGlobal.RetCodes MessagesToDataTable(GigaTouch.XmlConversion.XmlCommon_Messages pMessagesFromMMI,
                                                        GigaTouch.XmlConversion.XmlCommon_Languages pLanguages,
                                                        bool pSmallVersion, out DataTable dt)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      DataRow row = null;
      DataColumn[] columns = null;
      int col = 0;
      int n = 0;

      dt = new DataTable();

      if (pLanguages != null)
      {
        // Add columns to DataTable
        try
        {
          // In the small layout only visible languages get a column, so they are counted first to
          // size the array.
          if (pSmallVersion)
          {
            foreach (GigaTouch.XmlConversion.XmlCommon_Language lang in pLanguages.Languages)
            {
              if (lang.Visible)
              {
                n++;
              }
            }
            col = 2 + n;
          }
          else
          {
            n = pLanguages.Languages.Count;
            // Reserves 5 slots plus one per language, while only 4 fixed columns are created. The
            // array has exactly as many slots as the layout needs only in the small layout.
            col = 5 + n;
          }
          // col is reused. It first holds the array size, then from here on the next free slot.
          columns = new DataColumn[col];
          col = 0;

          columns[col] = new DataColumn(columnName_Group, typeof (string));
          col++;
          if (pSmallVersion)
          {
            // The small layout stores Id as a string so that it can hold the export header text,
            // for example an empty string, in the same column.
            columns[col] = new DataColumn(columnName_Id, typeof (string));
          }
          else
          {
            columns[col] = new DataColumn(columnName_Id, typeof (int));
          }

          if (!pSmallVersion)
          {
            // Only the full layout records where Id sits, because Import maps file columns onto
            // the full grid.
            columnIndex_Id = col;
          }
          col++;

          if (!pSmallVersion)
          {
            columns[col] = new DataColumn(columnName_Edited, typeof (bool));
            col++;

            columns[col] = new DataColumn(columnName_ReadOnly, typeof (bool));
            col++;
          }
          if (pSmallVersion)
          {
            firstLanguageIndexForSmallVersion = col;
          }
          else
          {
            firstLanguageIndex = col;
          }

          foreach (GigaTouch.XmlConversion.XmlCommon_Language language in pLanguages.Languages)
          {
            // The non-short-circuit operators give the same result here: the full layout keeps
            // every language and the small layout keeps only visible ones.
            if ((!pSmallVersion) | (pSmallVersion & language.Visible))
            {
              // The column is named after the language Id. Its Caption defaults to that name, and
              // the text-copy loop below relies on this to find the column for a LanguageId.
              columns[col] = new DataColumn(language.Id.ToString(), typeof (string));
              col++;
            }
          }

          // When every array slot is filled, all columns are added together in array order, which
          // fixes the column indexes that firstLanguageIndex refers to.
          dt.Columns.AddRange(columns);
          columns = null;
          // Copy data from MMI into DataTable

          if (pMessagesFromMMI != null)
          {
            foreach (GigaTouch.XmlConversion.XmlCommon_Message messageFromMMI in pMessagesFromMMI.Messages)
            {
              row = dt.NewRow();
              row[columnName_Group] = messageFromMMI.MessageGroup;
              row[columnName_Id] = messageFromMMI.Id;
              row[columnName_Edited] = false;
              // When IgnoreSuperPermissions is off and both super flags on Program and the package
              // MMI are set, every row is editable. Otherwise the message's own ReadOnly flag is
              // kept.
              if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno &&
                  GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
              {
                row[columnName_ReadOnly] = false;
              }
              else
              {
                row[columnName_ReadOnly] = messageFromMMI.ReadOnly;
              }

              col = firstLanguageIndex; // Index where language informations begin in DataTable

              if (messageFromMMI.MessageTextList != null)
              {
                foreach (GigaTouch.XmlConversion.XmlCommon_MessageText languageSpecificMessageFromMMI in
                  messageFromMMI.MessageTextList)
                {
                  // For each text, the search restarts at the first language column and looks for
                  // the column whose caption equals the text's LanguageId. Example: a text with
                  // LanguageId 3 goes into column "3". A text with no matching column is dropped,
                  // and languages with no text stay DBNull.
                  col = firstLanguageIndex; // Index where language informations begin in DataTable
                  for (; col < dt.Columns.Count; col++)
                  {
                    if (dt.Columns[col].Caption == languageSpecificMessageFromMMI.LanguageId.ToString())
                    {
                      row[col] = languageSpecificMessageFromMMI.Text;
                      break;
                    }
                  }
                }
              }
              // Rows are added in the order of the message list, and later steps rely on that
              // order: the row-search cursor in Import and the positional indexes of GetRowIndex.
              dt.Rows.Add(row);
            }
          }
        }
        catch (Exception ex)
        {
          // The exception is logged and Ok is still returned, so the caller can get a partly
          // filled table.
          GigaTouchGlobal.WriteException(ex);
        }
      }
      return retCode;
    }

    private void grdMessages_InitializeLayout(object sender, InitializeLayoutEventArgs e)
    {
      try
      {
        // Runs each time the grid raises InitializeLayout, which includes every new data binding.
        InitializeGridLayout();
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    /// <summary>
    /// Initialize the appearance of the grid. This method should be called just once.
    /// </summary>
    public GigaTouchGlobal.RetCodes InitializeGridLayout()
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      try
      {
        System.Diagnostics.Trace.Write("Initialize");
        // Infragistics mask for group rows: "[value]: " followed by the count and a localized word
        // chosen by count (zero, one or more). Example: a group "Alarms" with 2 rows reads
        // "Alarms: 2" plus the ItemWhenMore text. ExportToExcel takes the group name as the text
        // before the first colon.
        grdMessages.DisplayLayout.Override.GroupByRowDescriptionMask = "[value]: [count] [count," +
                                                                       GigaTouch.Localization.LocalizationManager.
                                                                         GetString("ItemWhen0") + "," +
                                                                       GigaTouch.Localization.LocalizationManager.
                                                                         GetString("ItemWhen1") + "," +
                                                                       GigaTouch.Localization.LocalizationManager.
                                                                         GetString("ItemWhenMore") + "]";

        retCode = GigaTouchGlobal.StandardizeGrid(ref grdMessages, false, true);
        // Band-level CellSelect is the default. FormatGrid later sets the language columns
        // themselves back to Edit.
        grdMessages.DisplayLayout.Bands[0].Override.CellClickAction = CellClickAction.CellSelect;
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return retCode;
    }

    /// <summary>
    /// Format the grid according to the data and the plugin settings. This method can be called multiple times.
    /// </summary>
    public GigaTouchGlobal.RetCodes FormatGrid()
    {
      // Every step uses band 0 and fixed column keys. If the data is missing, the first lookup
      // throws and the exception is logged, so formatting stops part way through.
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      int id = 0;

      try
      {
        System.Diagnostics.Trace.Write("Format");
        // Column captions
        grdMessages.DisplayLayout.Bands[0].Columns[columnName_Group].Header.Caption =
          GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_Group");
        grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Header.Caption =
          GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_Id");
        grdMessages.DisplayLayout.Bands[0].Columns[columnName_Edited].Header.Caption =
          GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_Edited");
        grdMessages.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Header.Caption =
          GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_ReadOnly");
        if (GigaTouchGlobal.CurrentPackage.Languages != null)
        {
          for (int i = firstLanguageIndex; i < grdMessages.DisplayLayout.Bands[0].Columns.Count; i++)
          {
            // Assumes that grid column i matches language i - firstLanguageIndex, which is how
            // MessagesToDataTable builds the full layout.
            id = GigaTouchGlobal.CurrentPackage.Languages.Languages[i - firstLanguageIndex].Id;
            // The header Tag holds the language Id. DataTableToMessages, DragOver and
            // AfterCellUpdate read it back as an int, so only language columns have an int Tag.
            grdMessages.DisplayLayout.Bands[0].Columns[i].Header.Tag = id;
            grdMessages.DisplayLayout.Bands[0].Columns[i].Header.Caption =
              GigaTouchGlobal.CurrentPackage.GetLanguageName(id);
            grdMessages.DisplayLayout.Bands[0].Columns[i].Header.Appearance.ImageHAlign = HAlign.Left;
            grdMessages.DisplayLayout.Bands[0].Columns[i].Header.Appearance.ImageVAlign = VAlign.Middle;
            grdMessages.DisplayLayout.Bands[0].Columns[i].Header.Appearance.Image =
              GigaTouchGlobal.CurrentPackage.GetLanguageFlag(id);
          }
        }

        // Columns width and fixed state
        if (GigaTouchGlobal.CurrentPackage.Languages != null)
        {
          grdMessages.DisplayLayout.Bands[0].Columns[columnName_Group].Header.Fixed = true;
          grdMessages.DisplayLayout.Bands[0].Columns[columnName_Group].Width = 60;
          grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Header.Fixed = true;
          grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 50;

          for (int i = firstLanguageIndex; i < grdMessages.DisplayLayout.Bands[0].Columns.Count; i++)
          {
            // Only the first language column is fixed here. SetLanguageColumnVisibility then fixes
            // the active language and unfixes the others it moves.
            grdMessages.DisplayLayout.Bands[0].Columns[i].Header.Fixed = (i == firstLanguageIndex ? true : false);
            grdMessages.DisplayLayout.Bands[0].Columns[i].Width = 330;
            grdMessages.DisplayLayout.Bands[0].Columns[i].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
          }
        }

        // Hide columns that are not wanted
        grdMessages.DisplayLayout.Bands[0].Columns[columnName_Group].Hidden = false;
        grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
        // Edited and ReadOnly are bookkeeping columns. They stay in the data, but hidden columns
        // are left out of CSV export unless the column is Id.
        grdMessages.DisplayLayout.Bands[0].Columns[columnName_Edited].Hidden = true;
        grdMessages.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Hidden = true;
        // Must run after captions are set, because it matches columns by the caption returned from
        // GetLanguageName.
        SetLanguageColumnVisibility();

        // Background color for read only cell
        for (int i = 0; i < grdMessages.Rows.Count; i++)
        {
          for (int j = firstLanguageIndex; j < grdMessages.Rows[i].Cells.Count; j++)
          {
            SetCellBackColor(grdMessages.Rows[i].Cells[j]);
          }
          if (grdMessages.Rows[i].ChildBands != null)
          {
            for (int x = 0; x < grdMessages.Rows[i].ChildBands.Count; x++)
            {
              for (int j = 0; j < grdMessages.Rows[i].ChildBands[x].Rows.Count; j++)
              {
                for (int k = firstLanguageIndex; k < grdMessages.Rows[i].ChildBands[x].Rows[j].Cells.Count; k++)
                {
                  SetCellBackColor(grdMessages.Rows[i].ChildBands[x].Rows[j].Cells[k]);
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return retCode;
    }

    /// <summary>
    /// The cell's row must have a bool ReadOnly value. Read-only cells get the standard background
    /// and ActivateOnly, so they can be focused but not edited. All other cells get the edit
    /// background and AllowEdit.
    /// </summary>
    private void SetCellBackColor(UltraGridCell cell)
    {
      if (cell != null)
      {
        if ((bool)cell.Row.Cells[columnName_ReadOnly].Value)
        {
          cell.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
          cell.Activation = Activation.ActivateOnly;
        }
        else
        {
          cell.Appearance.BackColor = GigaTouchGlobal.colorBack1_Edit_Available;
          cell.Activation = Activation.AllowEdit;
        }
      }
    }

    /// <summary>
    /// Hides languages that are not visible and finds the active language. If several are active,
    /// the last one wins. The active column is moved to the first language position and fixed, and
    /// the other columns follow in the order of GetLanguageName(j) for j from 0 up. A column whose
    /// caption matches none of these names keeps its place.
    /// </summary>
    private void SetLanguageColumnVisibility()
    {
      int index = -1;
      int visiblePosition = -1;

      // first set the visibility of every language column
      for (int i = firstLanguageIndex; i < grdMessages.DisplayLayout.Bands[0].Columns.Count; i++)
      {
        // Hidden follows the Visible flag of the language at the same list position.
        grdMessages.DisplayLayout.Bands[0].Columns[i].Hidden =
          !(GigaTouchGlobal.CurrentPackage.Languages.Languages
            [i - firstLanguageIndex].Visible);

        if (GigaTouchGlobal.CurrentPackage.Languages.Languages
          [i - firstLanguageIndex].Active)
        {
          index = i;
        }
      }

      // then set the visible position of the language which is active
      if (index != -1)
      {
        // Derives a 1-based position from the column index. Example: with firstLanguageIndex 4 and
        // the active language in column 6, the position is 6 - 4 + 1 = 3.
        defaultLanguageId = index - firstLanguageIndex + 1;
        grdMessages.DisplayLayout.Bands[0].Columns[index].Header.VisiblePosition = firstLanguageIndex;
        grdMessages.DisplayLayout.Bands[0].Columns[index].Header.Fixed = true;

        // finally set the visible position of the other used languages
        visiblePosition = firstLanguageIndex + 1;
        for (int j = 0; j < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; j++)
        {
          for (int i = firstLanguageIndex; i < grdMessages.DisplayLayout.Bands[0].Columns.Count; i++)
          {
            // The argument to GetLanguageName here is the loop counter j. The column whose caption
            // matches it gets the next display position.
            if (
              grdMessages.DisplayLayout.Bands[0].Columns[i].Header.Caption ==
              GigaTouchGlobal.CurrentPackage.GetLanguageName(j))
            {
              if (i == index) // is already set above
              {
                // The active column already took the first position above, so no further position
                // is used for it.
                break;
              }
              grdMessages.DisplayLayout.Bands[0].Columns[i].Header.VisiblePosition = visiblePosition;
              grdMessages.DisplayLayout.Bands[0].Columns[i].Header.Fixed = false;
              visiblePosition++;
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Re-applies language visibility and order without rebinding. It returns Fail only if an
    /// exception occurs.
    /// </summary>
    public GigaTouchGlobal.RetCodes SetLanguages()
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
      try
      {
        SetLanguageColumnVisibility();

        retCode = GigaTouchGlobal.RetCodes.Ok;
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return retCode;
    }

    /// <summary>
    /// Nothing to do, because the grid is docked with Fill in the designer and resizes with the
    /// control.
    /// </summary>
    public override void AdaptToNewSize()
    {
    }

    /// <summary>
    /// Grouping switches the band to OutlookGroupBy and adds Group to the sorted columns with the
    /// descending and group-by flags set. The top-level rows then become group rows, and message
    /// rows live in their child bands. Ungrouping removes Group from the sort.
    /// </summary>
    public GigaTouchGlobal.RetCodes Group(bool stateToSet)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

      try
      {
        if (stateToSet)
        {
          grdMessages.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;


          grdMessages.DisplayLayout.Bands[0].SortedColumns.Add(grdMessages.DisplayLayout.Bands[0].Columns[columnName_Group], true, true);

          retCode = GigaTouchGlobal.RetCodes.Ok;
        }
        else
        {

          if (grdMessages.DisplayLayout.Bands[0].SortedColumns.Contains(grdMessages.DisplayLayout.Bands[0].Columns[columnName_Group]))
          {
            grdMessages.DisplayLayout.Bands[0].SortedColumns.Remove(grdMessages.DisplayLayout.Bands[0].Columns[columnName_Group]);
          }

          // Falls back to the horizontal view only when no other sorted column remains, so a
          // header sort chosen by the user keeps the group-by view.
          if (grdMessages.DisplayLayout.Bands[0].SortedColumns.Count == 0)
          {
            grdMessages.DisplayLayout.ViewStyleBand = ViewStyleBand.Horizontal;
          }
          retCode = GigaTouchGlobal.RetCodes.Ok;
        }
        // Only reached when no exception occurred, so grouped matches the grid's actual state.
        grouped = stateToSet;
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return retCode;
    }

    public void SetDefaultLanguageId(int pId)
    {
      defaultMMILanguageId = pId;
    }

    #region screen selection

    /// <summary>
    /// Asks the MMI for the message Ids used by the target screen. It then re-applies the current
    /// filter state, so an active filter follows the new screen and an inactive one stays off.
    /// </summary>
    private GigaTouchGlobal.RetCodes UpdateMessageFilter(int targetScreenId, ScreenVariables pScreenVariables)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      try
      {
        // If GetScreenMessageIds returns a non-Ok code, Filter is not called and the current row
        // visibility stays as it is.
        retCode = GigaTouchGlobal.CurrentPackage.MMI.GetScreenMessageIds(targetScreenId, pScreenVariables,
                                                                         out visibleMessageIds);
        if (retCode == GigaTouchGlobal.RetCodes.Ok)
        {
          retCode = Filter(filtered);
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return retCode;
    }

    /// <summary>
    /// With stateToSet true, only rows whose Id is in visibleMessageIds stay visible. With false,
    /// every row is shown. If no Id list exists while filtering is on, every row is hidden. Grouped
    /// grids are walked through each group row's child bands because the top rows hold no Id.
    /// </summary>
    public GigaTouchGlobal.RetCodes Filter(bool stateToSet)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      List<int> dvMessages = null;

      try
      {
        if (stateToSet)
        {
          dvMessages = visibleMessageIds;
        }
        else
        {
          dvMessages = null;
        }

        if (grouped)
        {
          if (dvMessages != null)
          {
            foreach (UltraGridRow groupRow in grdMessages.Rows)
            {
              foreach (UltraGridChildBand messageBand in groupRow.ChildBands)
              {
                foreach (UltraGridRow messageRow in messageBand.Rows)
                {
                  // The Id cell is cast to int, which matches the full layout where Id is an int
                  // column.
                  if (dvMessages.Contains((int)messageRow.Cells[columnName_Id].Value))
                  {
                    messageRow.Hidden = false;
                  }
                  else
                  {
                    messageRow.Hidden = true;
                  }
                }
              }
            }
          }
          else
          {
            foreach (UltraGridRow groupRow in grdMessages.Rows)
            {
              foreach (UltraGridChildBand messageBand in groupRow.ChildBands)
              {
                foreach (UltraGridRow messageRow in messageBand.Rows)
                {
                  // Without an Id list, rows, child bands and group rows all take the requested
                  // state, so turning the filter off shows everything again.
                  messageRow.Hidden = stateToSet;
                }
                messageBand.Band.Hidden = stateToSet;
              }
              groupRow.Hidden = stateToSet;
            }

            // Ungroups and regroups so that the group rows are rebuilt after they were shown
            // again.
            Group(false);
            Group(true);
          }
        }
        else
        {
          foreach (UltraGridRow messageRow in grdMessages.Rows)
          {
            if (dvMessages != null)
            {
              if (dvMessages.Contains((int)messageRow.Cells[columnName_Id].Value))
              {
                messageRow.Hidden = false;
              }
              else
              {
                messageRow.Hidden = true;
              }
            }
            else
            {
              // In the flat view without an Id list, stateToSet decides Hidden directly: false
              // shows every row and true hides every row.
              messageRow.Hidden = stateToSet;
            }
          }
        }
        filtered = stateToSet;
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return retCode;
    }

    #endregion

    /// <summary>
    /// Updates the filter only when the requested screen equals the current one or the caller
    /// forces the selection. Otherwise the call is ignored and Ok is returned. Example: with
    /// currentScreenId 5, SetScreen(7, vars, false) does nothing, and SetScreen(7, vars, true)
    /// switches to screen 7 and refilters.
    /// </summary>
    public override GigaTouchGlobal.RetCodes SetScreen(int newScreenId, ScreenVariables pScreenVariables, bool pCauseScreenSelection)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;


      if ((currentScreenId == newScreenId) | pCauseScreenSelection)
      {
        currentScreenId = newScreenId;
        retCode = UpdateMessageFilter(newScreenId, pScreenVariables);
      }

      return retCode;
    }

    #region Export

    /// <summary>
    /// The full path is built as folder, backslash, name, a dot and the extension returned by
    /// GetFileFormatNameFromFormat. It is then passed to the matching exporter. Formats other than
    /// txt, xls and xlsx return UnknownFileFormat without writing anything.
    /// </summary>
    public GigaTouchGlobal.RetCodes Export(string targetFileName, string targetFilePath,
                                           GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat targetFileFormat)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

      switch (targetFileFormat)
      {
        case GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.txt:
          retCode = ExportToCsv(targetFilePath + "\\" + targetFileName + "." +
                                GigaTouch.GTGlobal.ImportExportManager.GetFileFormatNameFromFormat(targetFileFormat));
          break;
        case GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.xls:
          retCode = ExportToXls(targetFilePath + "\\" + targetFileName + "." +
                                GigaTouch.GTGlobal.ImportExportManager.GetFileFormatNameFromFormat(targetFileFormat));
          break;
        case GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.xlsx:
          retCode = ExportToXlsx(targetFilePath + "\\" + targetFileName + "." +
                                 GigaTouch.GTGlobal.ImportExportManager.GetFileFormatNameFromFormat(targetFileFormat));
          break;
        default:
          retCode = GigaTouchGlobal.RetCodes.UnknownFileFormat;
          break;
      }
      return retCode;
    }

    #region Csv export

    /// <summary>
    /// Writes two header lines, then one line per editable message. Fields are wrapped in double
    /// quotes and separated by CsvSeparator from the user configuration. Fixed columns are written
    /// only if they are visible or are Id. Language columns are written only if the language is
    /// visible. Import reads the same two header lines back to map the columns.
    /// </summary>
    public GigaTouchGlobal.RetCodes ExportToCsv(string targetFileFull)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      List<string> lines = null;
      string lineHeadFirstDisplayedColumnOnly = "";
      string lineHeadAllColumns = "";
      string lineContent = "";
      char quote = '"';
      int numberOfCommonColumn = 0;
      bool process = false;

      try
      {
        // Initialization
        lines = new List<string>();

        // Generate multiple header row
        for (int i = 0; i < grdMessages.DisplayLayout.Bands[0].Columns.Count; i++)
        {
          // Columns are walked by index, which is their bound order and not their display order.
          // Index order is what keeps language i - firstLanguageIndex aligned with the package
          // list.
          if (i < firstLanguageIndex)
          {
            if (
              !grdMessages.DisplayLayout.Bands[0].Columns[i].Hidden ||
              (grdMessages.DisplayLayout.Bands[0].Columns[i] as UltraGridColumn).Key == columnName_Id)
            // Generate headers only for displayed columns and 'Id' column
            {
              if (lineHeadAllColumns != "")
              {
                // Both header lines get a separator before every field except the first. Testing
                // lineHeadAllColumns works for both because they always grow together.
                lineHeadFirstDisplayedColumnOnly += Program.UserConfig.CsvSeparator;
                lineHeadAllColumns += Program.UserConfig.CsvSeparator;
              }
              // First header: fixed columns get an empty quoted field, and language columns get
              // their key, the language Id. Example with ';' and language 1 visible: "";"";"1".
              lineHeadFirstDisplayedColumnOnly += quote.ToString() + quote.ToString();
                // Display first columns of the table, for the real header
              lineHeadAllColumns += quote.ToString() +
                                    (grdMessages.DisplayLayout.Bands[0].Columns[i] as UltraGridColumn).Key +
                                    quote.ToString(); // Display all column, for the 2nd header
              numberOfCommonColumn++;
            }
          }
          else if (GigaTouchGlobal.CurrentPackage.Languages.Languages[i - firstLanguageIndex].Visible)
          {
            if (lineHeadAllColumns != "")
            {
              lineHeadFirstDisplayedColumnOnly += Program.UserConfig.CsvSeparator;
              lineHeadAllColumns += Program.UserConfig.CsvSeparator;
            }
            lineHeadFirstDisplayedColumnOnly += quote.ToString() +
                                                (grdMessages.DisplayLayout.Bands[0].Columns[i] as UltraGridColumn).Key +
                                                quote.ToString();
              // Display first columns of the table, for the real header
            lineHeadAllColumns += quote.ToString() +
                                  (grdMessages.DisplayLayout.Bands[0].Columns[i].Header).Caption +
                                  quote.ToString(); // Display all column, for the 2nd header
          }
        }
        lines.Add(lineHeadFirstDisplayedColumnOnly);
        lines.Add(lineHeadAllColumns);

        // Generate rows with only the useful columns
        for (int i = 0; i < grdMessages.Rows.Count; i++)
        {
          lineContent = "";
          // In the flat view, top-level rows are message rows. In the grouped view they are group
          // rows, handled in the branch below.
          if (grdMessages.Rows[i].IsDataRow)
          {
            // Read-only messages are left out of the export, except under the super-permission
            // condition, where every message is exported.
            if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno &&
                GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
            {
              process = true;
            }
            else
            {
              process = !(bool)grdMessages.Rows[i].Cells[columnName_ReadOnly].Value;
            }
            if (process)
            {
              for (int j = 0; j < grdMessages.DisplayLayout.Bands[0].Columns.Count; j++)
              {
                if (j < firstLanguageIndex)
                {
                  if (!grdMessages.DisplayLayout.Bands[0].Columns[j].Hidden ||
                      (grdMessages.DisplayLayout.Bands[0].Columns[j] as UltraGridColumn).Key == columnName_Id)
                  // Generate content only for displayed columns and 'Id' column
                  {
                    if (lineContent != "")
                    {
                      lineContent += Program.UserConfig.CsvSeparator;
                    }
                    lineContent += quote.ToString() + (grdMessages.Rows[i].Cells[j].Value).ToString() +
                                   quote.ToString();
                  }
                }
                else if (GigaTouchGlobal.CurrentPackage.Languages.Languages[j - firstLanguageIndex].Visible)
                {
                  if (lineContent != "")
                  {
                    lineContent += Program.UserConfig.CsvSeparator;
                  }
                  // Empty language cells are DBNull in the table and are written as an empty
                  // quoted field.
                  if (grdMessages.Rows[i].Cells[j].Value != DBNull.Value)
                  {
                    lineContent += quote.ToString() + (string)grdMessages.Rows[i].Cells[j].Value + quote.ToString();
                  }
                  else
                  {
                    lineContent += quote.ToString() + quote.ToString();
                  }
                }
              }
              lines.Add(lineContent);
            }
          }
          else if (grdMessages.Rows[i].IsGroupByRow)
          {
            if (grdMessages.Rows[i].ChildBands != null)
            {
              // Grouping uses only the Group column, so each group row holds one child band of
              // messages.
              if (grdMessages.Rows[i].ChildBands.Count == 1)
                // MMI messages are inside the same group, so only 1 ChildBand is possible 
              {
                for (int j = 0; j < grdMessages.Rows[i].ChildBands[0].Rows.Count; j++)
                {
                  if (grdMessages.Rows[i].ChildBands[0].Rows[j].IsDataRow)
                  {
                    if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno &&
                        GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
                    {
                      process = true;
                    }
                    else
                    {
                      process = !(bool)grdMessages.Rows[i].ChildBands[0].Rows[j].Cells[columnName_ReadOnly].Value;
                    }
                    if (process)
                    {
                      for (int k = 0; k < grdMessages.DisplayLayout.Bands[0].Columns.Count; k++)
                      {
                        if (k < firstLanguageIndex)
                        {
                          if (!grdMessages.DisplayLayout.Bands[0].Columns[k].Hidden ||
                              (grdMessages.DisplayLayout.Bands[0].Columns[k] as UltraGridColumn).Key == columnName_Id)
                          // Generate content only for displayed columns and 'Id' column
                          {
                            if (lineContent != "")
                            {
                              lineContent += Program.UserConfig.CsvSeparator;
                            }
                            lineContent += quote.ToString() +
                                           (grdMessages.Rows[i].ChildBands[0].Rows[j].Cells[k].Value).ToString() +
                                           quote.ToString();
                          }
                        }
                        else if (GigaTouchGlobal.CurrentPackage.Languages.Languages[k - firstLanguageIndex].Visible)
                        {
                          if (lineContent != "")
                          {
                            lineContent += Program.UserConfig.CsvSeparator;
                          }
                          if (grdMessages.Rows[i].ChildBands[0].Rows[j].Cells[k].Value != DBNull.Value)
                          {
                            lineContent += quote.ToString() +
                                           (string)grdMessages.Rows[i].ChildBands[0].Rows[j].Cells[k].Value +
                                           quote.ToString();
                          }
                          else
                          {
                            lineContent += quote.ToString() + quote.ToString();
                          }
                        }
                      }
                      lines.Add(lineContent);
                      // The line is cleared after each child row. In the flat view the same reset
                      // happens at the top of the outer loop.
                      lineContent = "";
                    }
                  }
                }
              }
            }
          }
        }
        // Writing the lines to the file is left to ImportExportManager, and its code becomes the
        // result.
        retCode = GigaTouch.GTGlobal.ImportExportManager.ExportToCsv(targetFileFull, lines);
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return retCode;
    }

    /// <summary>
    /// Content arrives already split into rows of fields, with the two header rows first, in the
    /// shape ExportToCsv writes.
    /// </summary>
    public GigaTouchGlobal.RetCodes ImportFromCsv(List<List<string>> content, out List<string> errorMessages)
    {
      return Import(content, out errorMessages);
    }

    #endregion

    #region Excel export

    public GigaTouchGlobal.RetCodes ExportToXls(string targetFileFull)
    {
      return ExportToExcel(targetFileFull, WorkbookFormat.Excel97To2003);
    }

    public GigaTouchGlobal.RetCodes ExportToXlsx(string targetFileFull)
    {
      return ExportToExcel(targetFileFull, WorkbookFormat.Excel2007);
    }

    /// <summary>
    /// Builds a small-layout table with columns only, because the message list passed is null. It
    /// adds two header rows like the CSV headers and then one row per editable message. The table
    /// is bound to a temporary grid and that grid is exported. Header export is cancelled in
    /// excelExporter_HeaderCellExporting, so the sheet holds only the data rows, including the two
    /// header rows.
    /// </summary>
    public GigaTouchGlobal.RetCodes ExportToExcel(string targetFileFull, WorkbookFormat excelFileFormat)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      UltraGrid tempGrid = null;
      DataRow headerRow = null;
      DataRow headerRow2 = null;
      DataRow row = null;
      DataTable dt = null;
      string group = "";
      int posFirstTwoPoints = -1;
      bool process = false;
      int col = 0;

      try
      {
        // Generating DataTable from MMI
        tempGrid = new UltraGrid();
        // Small layout: Group and Id as strings, then visible languages only, so header text fits
        // in every column.
        retCode = MessagesToDataTable(null, GigaTouchGlobal.CurrentPackage.Languages, true, out dt);

        if (retCode == GigaTouchGlobal.RetCodes.Ok)
        {
          // Adding the header rows for the visible languages in the DataTable
          col = 0;
          headerRow = dt.NewRow();
          headerRow2 = dt.NewRow();
          for (int i = 0; i < grdMessages.DisplayLayout.Bands[0].Columns.Count; i++)
          {
            // Group and Id get header cells whether or not they are hidden. For each column, the
            // first header holds an empty string and the second holds the key.
            if (i < firstLanguageIndex)
            {
              // Generate headers only for "Group" and "Id"
              if ((grdMessages.DisplayLayout.Bands[0].Columns[i] as UltraGridColumn).Key == columnName_Group)
              {
                headerRow[col] = "";
                headerRow2[col] = columnName_Group;
                col++;
              }
              if ((grdMessages.DisplayLayout.Bands[0].Columns[i] as UltraGridColumn).Key == columnName_Id)
              {
                headerRow[col] = "";
                headerRow2[col] = columnName_Id;
                col++;
              }
            }
            else if (GigaTouchGlobal.CurrentPackage.Languages.Languages[i - firstLanguageIndex].Visible)
            {
              // For a language, the first header holds the language Id key and the second holds
              // the caption, the same as in the CSV headers.
              headerRow[col] = (grdMessages.DisplayLayout.Bands[0].Columns[i] as UltraGridColumn).Key;
              headerRow2[col] = (grdMessages.DisplayLayout.Bands[0].Columns[i].Header).Caption;
              col++;
            }
          }
          dt.Rows.Add(headerRow);
          dt.Rows.Add(headerRow2);

          // Adding the editable messages of the grid in the DataTable
          for (int i = 0; i < grdMessages.Rows.Count; i++)
          {
            // A fresh row is created for each grid row. A row is only added to the table if it is
            // filled.
            row = dt.NewRow();
            col = 0;
            if (grdMessages.Rows[i].IsDataRow)
            {
              if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno &&
                  GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
              {
                process = true;
              }
              else
              {
                process = !(bool)grdMessages.Rows[i].Cells[columnName_ReadOnly].Value;
              }
              if (process)
              {
                for (int j = 0; j < grdMessages.DisplayLayout.Bands[0].Columns.Count; j++)
                {
                  if (j < firstLanguageIndex)
                  {
                    if (!grdMessages.DisplayLayout.Bands[0].Columns[j].Hidden ||
                        (grdMessages.DisplayLayout.Bands[0].Columns[j] as UltraGridColumn).Key == columnName_Id)
                                // Generate content only for displayed columns and 'Id' column
                    {
                      // Values are written into consecutive table columns. Visible fixed columns
                      // plus Id come first, then visible languages, which lines up with the small
                      // layout as long as those fixed columns are Group and Id.
                      row[col] = (grdMessages.Rows[i].Cells[j].Value).ToString();
                      col++;
                    }
                  }
                  else if (GigaTouchGlobal.CurrentPackage.Languages.Languages[j - firstLanguageIndex].Visible)
                  {
                    if (grdMessages.Rows[i].Cells[j].Value != DBNull.Value)
                    {
                      row[col] = (string)grdMessages.Rows[i].Cells[j].Value;
                    }
                    else
                    {
                      row[col] = "";
                    }
                    col++;
                  }
                }
                dt.Rows.Add(row);
              }
            }
            else if (grdMessages.Rows[i].IsGroupByRow)
            {
              // The group name is the description text before the first colon, which the
              // description mask supplies. Example: "Alarms: 3 ..." gives "Alarms". Without a
              // colon, group keeps the name of the previous group row.
              posFirstTwoPoints = grdMessages.Rows[i].Description.IndexOf(':');
              if (posFirstTwoPoints > -1)
              {
                group = grdMessages.Rows[i].Description.Substring(0, posFirstTwoPoints);
              }

              if (grdMessages.Rows[i].ChildBands != null)
              {
                // MMI messages are inside the same group, so only 1 ChildBand is possible
                if (grdMessages.Rows[i].ChildBands.Count == 1)
                {
                  for (int j = 0; j < grdMessages.Rows[i].ChildBands[0].Rows.Count; j++)
                  {
                    if (grdMessages.Rows[i].ChildBands[0].Rows[j].IsDataRow)
                    {
                      if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno &&
                          GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
                      {
                        process = true;
                      }
                      else
                      {
                        process = !(bool)grdMessages.Rows[i].ChildBands[0].Rows[j].Cells[columnName_ReadOnly].Value;
                      }
                      if (process)
                      {
                        // The group name taken from the description fills the first column before
                        // the per-column loop.
                        row[col] = group;
                        col++;
                        for (int k = 0; k < grdMessages.DisplayLayout.Bands[0].Columns.Count; k++)
                        {
                          if (k < firstLanguageIndex)
                          {
                            if (!grdMessages.DisplayLayout.Bands[0].Columns[k].Hidden ||
                                (grdMessages.DisplayLayout.Bands[0].Columns[k] as UltraGridColumn).Key == columnName_Id)
                            // Generate content only for displayed columns and 'Id' column
                            {
                              row[col] = (grdMessages.Rows[i].ChildBands[0].Rows[j].Cells[k].Value).ToString();
                              col++;
                            }
                          }
                          else if (GigaTouchGlobal.CurrentPackage.Languages.Languages[k - firstLanguageIndex].Visible)
                          {
                            if (grdMessages.Rows[i].ChildBands[0].Rows[j].Cells[k].Value != DBNull.Value)
                            {
                              row[col] = (string)grdMessages.Rows[i].ChildBands[0].Rows[j].Cells[k].Value;
                            }
                            else
                            {
                              row[col] = "";
                            }
                            col++;
                          }
                        }
                        dt.Rows.Add(row);
                      }
                    }
                    // The row is replaced after every child row, whether or not it was added, so
                    // skipped read-only messages leave nothing behind.
                    row = dt.NewRow();
                    col = 0;
                  }
                }
              }
            }
          }
        }

        // Export grid to Excel
        this.Controls.Add(tempGrid);
        tempGrid.DataSource = dt;
        tempGrid.DataBind();
        // Hides the band header. The two header rows created above are what act as the headers in
        // the exported sheet.
        tempGrid.DisplayLayout.Bands[0].HeaderVisible = false;
        excelExporter.Export(tempGrid, targetFileFull, excelFileFormat);
        this.Controls.Remove(tempGrid);
        tempGrid.Dispose();
        tempGrid = null;
        dt = null;
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return retCode;
    }


    #endregion

    public GigaTouchGlobal.RetCodes ImportFromXls(List<List<string>> content, out List<string> errorMessages)
    {
      return Import(content, out errorMessages);
    }

    public GigaTouchGlobal.RetCodes ImportFromXlsx(List<List<string>> content, out List<string> errorMessages)
    {
      return Import(content, out errorMessages);
    }

    /// <summary>
    /// content[0] and content[1] must be the two header rows, and data starts at index 2. Each file
    /// column is mapped to a grid column or to -1, the Id field finds the grid row, and each
    /// editable row is updated for every mapped column except Id and Group. The grid is ungrouped
    /// through the RequestUngroup event during the import and regrouped through RequestGroup
    /// afterwards.
    /// </summary>
    public GigaTouchGlobal.RetCodes Import(List<List<string>> content, out List<string> errorMessages)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      List<int> columnIndexList = null;
      bool doUngroup = grouped;
      string errorDetail = "";
      int y;
      int rowCountInit, rowCount;
      int columnIndexForId = -1;
      bool process = false;
      int count = 0;
      bool edited = false;
      errorMessages = null;
      bool process2 = false;

      try
      {
        // Stops AfterCellUpdate from processing each value written below.
        importing = true;

        if (grouped)
        {
          // Raised directly on the event. The host's handler is expected to ungroup, so that Rows
          // lists message rows with Id cells.
          RequestUngroup(this, new EventArgs());
        }

        columnIndexList = new List<int>();
        if (content != null)
        {
          // count is 0 here, so the first two rows of the file are taken as the headers. A file
          // with fewer than two rows throws, and the exception is caught below.
          retCode = GetColumnIndexListFromCsvRows(content[count], content[count + 1], out columnIndexList, out errorDetail);
          if (retCode == GigaTouchGlobal.RetCodes.Ok)
          {
            rowCountInit = grdMessages.Rows.Count;

            for (int i = 0; i < columnIndexList.Count; i++)
            {
              // The file's Id column is the one that maps to the grid column recorded in
              // columnIndex_Id.
              if (columnIndexList[i] == columnIndex_Id)
              {
                columnIndexForId = i;
                break;
              }
            }
            if (columnIndexForId >= 0)
            {
              for (y = count + 2; y < content.Count; y++)
              {
                // A row whose field count differs from the header count stops the whole import
                // with an error. Rows already applied stay changed.
                if (content[y].Count == columnIndexList.Count)
                {
                  if (content[y][columnIndexForId] != "")
                  {
                    // Searches forward from the last matched row first, then wraps to the top.
                    // Example: grid Ids 10, 11, 12 and file rows 11, 12. The search for 11 starts
                    // at 0 and finds index 1, which becomes the start, and 12 is then found at
                    // index 2 without rescanning.
                    rowCount = rowCountInit;
                    process = false;
                    for (; rowCount < grdMessages.Rows.Count; rowCount++)
                    {
                      // A non-numeric Id makes Convert.ToInt32 throw, and the catch turns that
                      // into the WriteException return code.
                      if ((int)grdMessages.Rows[rowCount].Cells[columnName_Id].Value ==
                          Convert.ToInt32(content[y][columnIndexForId]))
                      {
                        process = true;
                        break;
                      }
                    }
                    if (!process)
                    {
                      rowCount = 0;
                      for (; rowCount < rowCountInit; rowCount++)
                      {
                        if ((int)grdMessages.Rows[rowCount].Cells[columnName_Id].Value ==
                            Convert.ToInt32(content[y][columnIndexForId]))
                        {
                          process = true;
                          break;
                        }
                      }
                    }

                    if (process)
                    {
                      if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno &&
                          GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
                      {
                        process2 = true;
                      }
                      else
                      {
                        process2 = !(bool)grdMessages.Rows[rowCount].Cells[columnName_ReadOnly].Value;
                      }

                      if (process2) // Message is editable, we can process modifications
                      {
                        for (int i = 0; i < content[y].Count; i++)
                        {
                          // Skips the Id field itself, file columns with no grid match (-1) and
                          // the Group column, so only language columns and the Edited and ReadOnly
                          // columns can change.
                          if (i != columnIndexForId && columnIndexList[i] >= 0 &&
                              grdMessages.Rows[rowCount].Cells[columnIndexList[i]].Column.Key != columnName_Group)
                          {
                            // An empty cell is filled only when the file has text for it, so an
                            // empty field never turns DBNull into an empty string.
                            if (grdMessages.Rows[rowCount].Cells[columnIndexList[i]].Value == DBNull.Value)
                            {
                              if (content[y][i] != "")
                              // Store value only if it's not empty (but it's not sufficiant to detect a change)
                              {
                                grdMessages.Rows[rowCount].Cells[columnIndexList[i]].Value = (content[y][i] == "") ? "" : content[y][i];
                                grdMessages.Rows[rowCount].Cells[columnName_Edited].Value = true;
                                edited = true;
                              }
                            }
                            else if ((string)grdMessages.Rows[rowCount].Cells[columnIndexList[i]].Value !=
                                     content[y][i])
                            {
                              grdMessages.Rows[rowCount].Cells[columnIndexList[i]].Value = (content[y][i] == "") ? "" : content[y][i];
                              grdMessages.Rows[rowCount].Cells[columnName_Edited].Value = true;
                              edited = true;
                            }
                          }
                        }
                      }
                      // Moves the search start to the matched row, based on the assumption that
                      // the file lists messages in grid order.
                      rowCountInit = rowCount; // No need to test the previous rows (it always exists from the top to a certain row)
                    }
                  }
                }
                else
                {
                  retCode = GigaTouchGlobal.RetCodes.ErrorInImportFile;
                  errorDetail =
                    GigaTouch.Localization.LocalizationManager.GetString("IncompleteRowsInFile") + " (" +
                    GigaTouch.Localization.LocalizationManager.GetString("Row") + "=" + y.ToString() + ")";
                  break;
                }
              }
            }
            else
            {
              retCode = GigaTouchGlobal.RetCodes.ErrorInImportFile;
              errorDetail = GigaTouch.Localization.LocalizationManager.GetString("NoIdColumnInFile");
            }
          }
        }

        if (retCode == GigaTouchGlobal.RetCodes.Ok)
        {
          if (edited)
          {
            // The package is marked edited only when the import succeeded and at least one cell
            // changed.
            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.Message);
          }
        }
      }
      catch (Exception ex)
      {
        retCode = GigaTouchGlobal.WriteException(ex);
      }
      // An error text is returned only when one was set. An exception alone yields a non-Ok code
      // with a null list.
      if (retCode != GigaTouchGlobal.RetCodes.Ok)
      {
        if (errorDetail != "")
        {
          errorMessages = new List<string>();
          errorMessages.Add(errorDetail);
        }
      }
      // Regrouping runs whether or not the import succeeded, so the view returns to the state it
      // had before.
      if (doUngroup)
      {
        RequestGroup(this, new EventArgs());
      }

      importing = false;
      return retCode;
    }

    /// <summary>
    /// For each file column i, secondHeader[i] is compared with the keys of the fixed grid columns,
    /// and firstHeader[i] is compared with the keys of the language columns. The result is the
    /// matching grid index, or -1. Example: the headers "", "", "1" and Group, Id, English give [0,
    /// 1, 4] when language 1 is the first language column and firstLanguageIndex is 4.
    /// </summary>
    private GigaTouchGlobal.RetCodes GetColumnIndexListFromCsvRows(List<string> firstHeader, List<string> secondHeader,
                                                                   out List<int> indexList, out string errorMessage)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      bool match = false;
      indexList = null;
      errorMessage = "";

      try
      {
        // Initialization
        indexList = new List<int>();

        // Checking first and second header (id and language name/label)
        if ((firstHeader == null) || (secondHeader == null))
        {
          retCode = GigaTouchGlobal.RetCodes.ErrorInImportFile;
          // Null header rows are reported with the localized BadSeparator text.
          errorMessage = GigaTouch.Localization.LocalizationManager.GetString("BadSeparator");
        }
        if (firstHeader.Count != secondHeader.Count)
        {
          retCode = GigaTouchGlobal.RetCodes.ErrorInImportFile;
          // The two header rows must have equal length, because each file column is read from both
          // at the same index.
          errorMessage = GigaTouch.Localization.LocalizationManager.GetString("IncompleteHeaderRowsInFile");
        }
        if (retCode == GigaTouchGlobal.RetCodes.Ok)
        {
          // Search index for columns among the first none language columns and the languages columns
          for (int i = 0; i < secondHeader.Count; i++)
          {
            match = false;
            for (int j = 0; j < grdMessages.DisplayLayout.Bands[0].Columns.Count; j++)
            {
              if (j < firstLanguageIndex)
              {
                // Fixed columns are matched by their key against the second header, where
                // ExportToCsv wrote the keys.
                if ((grdMessages.DisplayLayout.Bands[0].Columns[j] as UltraGridColumn).Key == secondHeader[i])
                {
                  // Compare title column with 'Group' and 'Id'
                  indexList.Add(j);
                  match = true;
                  break;
                }
              }
              else if ((grdMessages.DisplayLayout.Bands[0].Columns[j] as UltraGridColumn).Key == firstHeader[i])
              {
                // Compare title column with languages
                indexList.Add(j);
                match = true;
                break;
              }
            }
            if (!match)
            {
              indexList.Add(-1);
            }
          }
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
      return retCode;
    }


    #endregion

    #region Events

    /// <summary>
    /// Acts only while a cell is in edit mode and no Ctrl, Alt or Shift is held. Enter forces the
    /// edit to end and applies the value, which raises the update event. Escape forces it to end
    /// and discards the change.
    /// </summary>
    private void grdMessages_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        if ((grdMessages.ActiveCell != null) && (grdMessages.ActiveCell.IsInEditMode))
        {
          switch (e.KeyCode)
          {
            case Keys.Enter: // Could be Keys.Return too, same value
              if (!e.Control && !e.Alt && !e.Shift)
              {
                grdMessages.ActiveCell.EditorResolved.ExitEditMode(true, true); // Force cell to update        
              }
              break;
            case Keys.Escape:
              if (!e.Control && !e.Alt && !e.Shift)
              {
                grdMessages.ActiveCell.EditorResolved.ExitEditMode(true, false);
              }
              break;
          }
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }


    #region Row action

    private void grdMessages_AfterRowActivate(object sender, EventArgs e)
    {
      try
      {
        // Tracks the active row. DragLeave clears it.
        lastSelectedRow = grdMessages.ActiveRow;
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    /// <summary>
    /// A right click raises EditorRowRightClick with the click location. The host can then call
    /// GetEditorRightClickedRow to find which message was clicked.
    /// </summary>
    private void grdMessages_MouseClick(object sender, MouseEventArgs e)
    {
      try
      {
        if (EditorRowRightClick != null && e != null)
        {
          if (e.Button == MouseButtons.Right)
          {
            EditorRowRightClick(this, new EditorRowRightClickedEventArgs(GigaTouchGlobal.EditorType.Messages, e.Location));
          }
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    /// <summary>
    /// Resolves a point to the Id of the message row under it, walking up from the hit element to
    /// its RowUIElement. pResult stays -1 when no row, or a row without cells, is found.
    /// </summary>
    public GigaTouchGlobal.RetCodes GetEditorRightClickedRow(System.Drawing.Point pClickedPoint, out int pResult)
    {
      GigaTouchGlobal.RetCodes retval = GigaTouchGlobal.RetCodes.Ok;
      System.Drawing.Point relativePoint;
      UIElement element = null;
      RowUIElement rowElement = null;

      pResult = -1;
      try
      {
        // Find clicked point relative to control
        relativePoint = grdMessages.PointToClient(new System.Drawing.Point(pClickedPoint.X, pClickedPoint.Y));

        // The lookup point is the client-relative point plus the coordinates returned by
        // MouseUtilities.CorrectGetPosition for the original point.
        System.Windows.Point scaledPoint = new System.Windows.Point(pClickedPoint.X, pClickedPoint.Y);
        scaledPoint = ScreenPreviewer.MouseUtilities.CorrectGetPosition(scaledPoint);
        // Firstly, find the screen element with a "mouse" context. When using .NET 4.5 application manifest this is done automatically.
        // Find big picture clicked point
        element = grdMessages.DisplayLayout.UIElement.ElementFromPoint(
        new System.Drawing.Point(relativePoint.X + (int)scaledPoint.X, relativePoint.Y + (int)scaledPoint.Y));
        // Find nearest row element in the element hierarchy
        rowElement = null;
        if (element != null)
        {
          // Climbs parent elements until a row element is reached or the root is hit, so a click
          // on a cell or its text still resolves to its row.
          while (element.GetType() != typeof(RowUIElement) && element.Parent != null)
          {
            element = element.Parent;
          }

          if (element.GetType() == typeof(RowUIElement))
          {
            rowElement = (RowUIElement)element;

            if (rowElement.Row != null)
            {
              if (rowElement.Row.Cells.Count > 0)
              {
                // The Id value is cast to int, as in the full layout.
                pResult = (int)rowElement.Row.Cells[columnName_Id].Value;
              }
            }
          }
        }
      }
      catch (System.Exception ex)
      {
        retval = GigaTouchGlobal.WriteException(ex);
      }
      return retval;
    }
    #endregion
    #endregion

    public GigaTouchGlobal.RetCodes GetContent(out GigaTouch.XmlConversion.XmlCommon_Messages pMessages, out int pDefaultLanguageId)
    {
      return DataTableToMessages(out pMessages, out pDefaultLanguageId);
    }

    /// <summary>
    /// Commits any open cell edit, ungroups so that every top-level row is a message, and builds
    /// one message per row. Each message gets one text per language column, in column order.
    /// SaveUnnecessary is returned when there are no rows. The grid is regrouped at the end in
    /// every case.
    /// </summary>
    private GigaTouchGlobal.RetCodes DataTableToMessages(
        out GigaTouch.XmlConversion.XmlCommon_Messages pMessages, out int pDefaultLanguageId)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.SaveUnnecessary;
      GigaTouch.XmlConversion.XmlCommon_Message message = null;
      GigaTouch.XmlConversion.XmlCommon_MessageText text = null;
      // This local copy holds the grouping state before Group(false) clears the field, so the
      // final step can restore it.
      bool grouped = false;
      List<GigaTouch.XmlConversion.XmlCommon_Message> listOfMessageToReturn = null;

      pMessages = null;
      pDefaultLanguageId = defaultLanguageId;

      try
      {
        if (grdMessages.ActiveCell != null)
        {
          grdMessages.ActiveCell.EditorResolved.ExitEditMode(true, true);
        }
        grouped = Grouped;
        if (Grouped)
        {
          // Group returns Ok on success, which lets the conversion below run.
          retCode = Group(false);
        }
        if (retCode == GigaTouchGlobal.RetCodes.Ok ||
            retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary)
        {
          if (grdMessages.DataSource != null)
          {
            listOfMessageToReturn = new List<GigaTouch.XmlConversion.XmlCommon_Message>();

            foreach (UltraGridRow row in grdMessages.Rows)
            {
              message = new GigaTouch.XmlConversion.XmlCommon_Message();
              message.MessageGroup = (string)row.Cells[columnName_Group].Value;
              message.Id = (int)row.Cells[columnName_Id].Value;
              // Every message is returned marked Edited, whatever the row's Edited column holds.
              message.Edited = true;
              message.MessageTextList = new List<GigaTouch.XmlConversion.XmlCommon_MessageText>();
              for (int i = firstLanguageIndex; i < grdMessages.DisplayLayout.Bands[0].Columns.Count; i++)
              {
                text = new GigaTouch.XmlConversion.XmlCommon_MessageText();
                // The LanguageId comes from the header Tag set in FormatGrid, so FormatGrid must
                // have run before this.
                text.LanguageId = (int)row.Band.Columns[i].Header.Tag;
                text.Text = (row.Cells[i].Value != DBNull.Value) ? (string)row.Cells[i].Value : "";

                message.MessageTextList.Add(text);
              }
              listOfMessageToReturn.Add(message);
              // The result turns from SaveUnnecessary to Ok as soon as one row is converted.
              retCode = GigaTouchGlobal.RetCodes.Ok;
            }
          }

        }

        if (listOfMessageToReturn != null)
        {
          if (listOfMessageToReturn.Count > 0)
          {
            // pMessages stays null when no message was built.
            pMessages = new GigaTouch.XmlConversion.XmlCommon_Messages(listOfMessageToReturn);
          }
        }
      }
      catch (Exception ex)
      {
        retCode = GigaTouchGlobal.WriteException(ex);
      }
      if (grouped)
      {
        Group(true); // In any case, try to restore grouping state.
      }

      return retCode;
    }

    public void Clear()
    {
      // Disposes the grid itself, so the editor cannot show messages after this call.
      grdMessages.Dispose();
    }

    #region Drag and drop

    /// <summary>
    /// A drop writes the dragged text only when a drag is in progress, its origin is external or
    /// public, and the last DragOver found a non-active language cell. Drops on Group or Id cells,
    /// on the active language or on unknown spots do nothing. The drag state is reset afterwards in
    /// every case.
    /// </summary>
    private void grdMessages_DragDrop(object sender, DragEventArgs e)
    {
      bool process = false;
      string data = null;

      try
      {
        dragTargetName = draggedItemName;
        // Strips one leading and one trailing backslash from both paths.
        if (dragTargetPath.StartsWith("\\"))
        {
          dragTargetPath = dragTargetPath.Substring(1);
        }
        if (dragTargetPath.EndsWith("\\"))
        {
          dragTargetPath = dragTargetPath.Substring(0, dragTargetPath.Length - 1);
        }
        if (draggedItemPath.StartsWith("\\"))
        {
          draggedItemPath = draggedItemPath.Substring(1);
        }
        if (draggedItemPath.EndsWith("\\"))
        {
          draggedItemPath = draggedItemPath.Substring(0, draggedItemPath.Length - 1);
        }

        if (editorOperation == GigaTouchGlobal.EditorOperation.Drag)
        {
          switch (dragOrigin)
          {
            case GigaTouchGlobal.DragOrigin.unknownOrigin:
              break;
            case GigaTouchGlobal.DragOrigin.externalOrigin:
              switch (dropDestination)
              {
                case GigaTouchGlobal.MsgDropDestination.unknownDestination:
                  break;
                case GigaTouchGlobal.MsgDropDestination.commonCellDestination:
                  break;
                case GigaTouchGlobal.MsgDropDestination.referenceLanguageCellDestination:
                  break;
                case GigaTouchGlobal.MsgDropDestination.languageCellDestination:
                  process = true;
                  break;
              }
              break;
            case GigaTouchGlobal.DragOrigin.publicOrigin:
              switch (dropDestination)
              {
                case GigaTouchGlobal.MsgDropDestination.unknownDestination:
                  break;
                case GigaTouchGlobal.MsgDropDestination.commonCellDestination:
                  break;
                case GigaTouchGlobal.MsgDropDestination.referenceLanguageCellDestination:
                  break;
                case GigaTouchGlobal.MsgDropDestination.languageCellDestination:
                  process = true;
                  break;
              }
              break;
          }
        }
        if (process)
        {
          // Only plain text is taken. When no text is present, the cell keeps its value but the
          // package is still marked edited.
          data = (string)e.Data.GetData(DataFormats.Text);
          if (data != null)
          {
            destinationCell.Value = data;
          }
          GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.Message);
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }

      // Reset after both success and failure, so a stale cell is never reused by a later drop.
      destinationCell = null;
      editorOperation = GigaTouchGlobal.EditorOperation.None;
    }

    private void grdMessages_DragEnter(object sender, DragEventArgs e)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      List<string> lines = new List<string>();

      // Starts from no drop allowed, and only text data is accepted, with a Copy effect.
      e.Effect = DragDropEffects.None;
      try
      {
        if ((e.Data != null) && e.Data.GetDataPresent(DataFormats.Text, false))
        {
          if (editorOperation != GigaTouchGlobal.EditorOperation.Drag)
          {
            // A new drag starts as externalOrigin. A drag already in progress keeps its origin.
            editorOperation = GigaTouchGlobal.EditorOperation.Drag;
            dragOrigin = GigaTouchGlobal.DragOrigin.externalOrigin;
          }
          e.Effect = DragDropEffects.Copy;
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }

      if (retCode != GigaTouchGlobal.RetCodes.Ok)
      {
        lines.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
        lines.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
        GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, GigaTouch.Localization.LocalizationManager.GetString("ToolTipTitle_DragEnter"), lines, true);
        lines = null;
      }
    }

    private void grdMessages_DragLeave(object sender, EventArgs e)
    {
      try
      {
        // Leaving the grid cancels the drag and clears the active and last selected row.
        editorOperation = GigaTouchGlobal.EditorOperation.None;
        if (lastSelectedRow != null)
        {
          lastSelectedRow = null;
        }
        grdMessages.ActiveRow = null;

      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    /// <summary>
    /// On each move, the element under the pointer is hit-tested with the input-type value shown,
    /// and the code climbs to the enclosing cell. Group and Id cells count as common cells. A
    /// language cell whose language is active counts as the reference cell, and any other language
    /// cell becomes the drop target. Everything else is unknown.
    /// </summary>
    private void grdMessages_DragOver(object sender, DragEventArgs e)
    {
      try
      {
        System.Drawing.Point relativePoint = grdMessages.PointToClient(new System.Drawing.Point(e.X, e.Y));
        UIElement element = grdMessages.DisplayLayout.UIElement.ElementFromPoint(relativePoint,
                                                                                 (UIElementInputType)7);
        CellUIElement cell = null;

        // Target state is cleared first, so moving off a valid cell leaves no target.
        dragTargetName = "";
        dragTargetPath = "";
        destinationCell = null;
        dropDestination = GigaTouchGlobal.MsgDropDestination.unknownDestination;

        if (element != null)
        {
          while (element.GetType() != typeof(CellUIElement) && element.Parent != null)
          {
            element = element.Parent;
          }

          if (element.GetType() == typeof(CellUIElement))
          {
            cell = (CellUIElement)element;

            if (cell.Cell != null)
            {
              if ((cell.Cell.Column as UltraGridColumn).Key == columnName_Group ||
                  (cell.Cell.Column as UltraGridColumn).Key == columnName_Id)
              {
                dropDestination = GigaTouchGlobal.MsgDropDestination.commonCellDestination;
              }
              else if (GigaTouchGlobal.CurrentPackage.Languages != null)
              {
                for (int i = 0; i < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; i++)
                {
                  // The language is found by comparing its Id with the column's header Tag.
                  if (GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id ==
                      (int)cell.Column.Header.Tag)
                  {
                    if (GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Active)
                    {
                      dropDestination = GigaTouchGlobal.MsgDropDestination.referenceLanguageCellDestination;
                    }
                    else
                    {
                      dropDestination = GigaTouchGlobal.MsgDropDestination.languageCellDestination;
                      destinationCell = cell.Cell;
                    }
                    break;
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    private void grdMessages_SelectionDrag(object sender, CancelEventArgs e)
    {
    }

    #endregion

    #region Checking data when leaving cell


    /// <summary>
    /// Handles a committed edit in a data cell, unless an import or a write-back is running. When
    /// the old text contains '%', the new text is checked against the format masks cached in the
    /// cell's Tag. The value is reverted if the masks no longer fit. A change marks the row, the
    /// package and the review state.
    /// </summary>
    private void grdMessages_AfterCellUpdate(object sender, CellEventArgs e)
    {
      bool updated = false;

      try
      {
        if (!importing && e.Cell.IsDataCell && !updating)
        {
          // DBNull values are not strings, so clearing a cell to DBNull is not handled here.
          if (e.Cell.Value.GetType() == typeof(string))
          {
            if (e.Cell.OriginalValue != DBNull.Value)
            {
              if ((e.Cell.OriginalValue as string).Contains("%"))
              {
                // Set before the write-back so that the update event raised by the write is
                // skipped by the updating check above.
                updating = true;

                if ((e.Cell.Value != DBNull.Value) && (e.Cell.OriginalValue != DBNull.Value) && (e.Cell.Tag != DBNull.Value))
                {
                  // Receives either the new text or the old text, depending on whether the
                  // placeholders survived the edit.
                  e.Cell.Value = GetStringWithAcceptableChanges((string)e.Cell.Value, (string)e.Cell.OriginalValue,
                    (List<string>)e.Cell.Tag);
                  updated = true;
                }

                updating = false;
              }
            }
            // Counts as a change when the value object differs from OriginalValue or a mask
            // correction was applied.
            if (!(e.Cell.Value == e.Cell.OriginalValue) | updated)
            {
              e.Cell.Row.Cells[columnName_Edited].Value = true;
              e.Cell.Row.PerformAutoSize();
              GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.Message);
              // Marks the messages review group as neither saved nor sent and flags the MMI
              // sub-package as edited.
              GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Messages);
              GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSent(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Messages);
              GigaTouchGlobal.CurrentPackage.ReviewPackage.EditedSubPackages.MMI = true;
              // Fixed columns have no Tag. Only edits in the language whose Tag equals
              // defaultLanguageId raise EditorObjectValueChanged, and they carry the message Id
              // and the Text attribute.
              if ((e.Cell.Column.Header.Tag != null) && ((int)e.Cell.Column.Header.Tag == defaultLanguageId))
              {
                EditorObjectValueChanged(this,
                                         new EditorObjectValueChangedEventArgs(e.Cell.Value, e.Cell.OriginalValue,
                                                                               (int)
                                                                               e.Cell.Row.Cells[columnName_Id].Value,
                                                                               GigaTouchGlobal.
                                                                                 GenericStateMachineObjectAttributes.Text));
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    /// <summary>
    /// When a language cell containing '%' becomes active, its format tokens are stored in the
    /// cell's Tag. AfterCellUpdate can then compare an edit with the text as it was when editing
    /// began.
    /// </summary>
    private void grdMessages_AfterCellActivate(object sender, EventArgs e)
    {
      List<string> list = null;

      try
      {
        if (grdMessages.ActiveCell != null)
        {
          if (grdMessages.ActiveCell.Column.Index >= firstLanguageIndex)
          {
            if (grdMessages.ActiveCell.IsDataCell)
            {
              if (grdMessages.ActiveCell.Value != DBNull.Value)
              {
                if ((grdMessages.ActiveCell.Value as string).Contains("%"))
                {
                  list = CalculateMask((string)grdMessages.ActiveCell.Value);
                  grdMessages.ActiveCell.Tag = list;
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    /// <summary>
    /// Collects printf-style tokens: a token starts at '%' and runs up to and including the first
    /// conversion character. Example: "Temp %5.1f C, %d%%" gives "%5.1f", "%d" and "%%". A token
    /// left open at the end of the text is dropped. A null or empty text gives null, and text
    /// without '%' gives an empty list.
    /// </summary>
    private List<string> CalculateMask(string text)
    {
      List<string> masks = null;
      string masktemp = "";
      bool onProgress = false;

      if (text != null)
      {
        if (text != "")
        {
          masks = new List<string>();
          for (int i = 0; i < text.Length; i++)
          {
            if (onProgress)
            {
              if (IsFormatTerminationChar(text[i]))
              {
                masktemp += text[i].ToString();
                masks.Add(masktemp);
                onProgress = false;
              }
              else
              {
                masktemp += text[i].ToString();
              }
            }
            else
            {
              if (text[i] == '%')
              {
                onProgress = true;
                masktemp = "%";
              }
            }
          }
        }
      }
      return masks;
    }

    /// <summary>
    /// True for the printf conversion characters listed and for '%' itself, so "%%" forms a
    /// complete token.
    /// </summary>
    private bool IsFormatTerminationChar(char toCheck)
    {
      bool isInList = false;
      switch (toCheck)
      {
        case '%':
        case 'c':
        case 'd':
        case 'i':
        case 'o':
        case 'x':
        case 'X':
        case 'u':
        case 'e':
        case 'E':
        case 'f':
        case 'g':
        case 'G':
        case 'p':
        case 's':
          isInList = true;
          break;
      }
      return isInList;
    }

    /// <summary>
    /// Keeps newText only when every mask token still appears in it, in mask order, and the number
    /// of '%' signs matches the masks. Otherwise oldText is returned. Example: masks "%d" and "%s"
    /// with old "Got %d of %s" accept "Reçu %d de %s", while "Reçu %d" reverts because "%s" is
    /// missing. A null mask accepts newText as it is.
    /// </summary>
    private string GetStringWithAcceptableChanges(string newText, string oldText, List<string> mask)
    {
      string toReturn = "";
      int oldIndex;
      int temp;
      List<int> indexArrayOld = null;
      List<int> indexArrayNew = null;

      try
      {
        if (mask != null)
        {
          oldIndex = 0;
          temp = 0;
          indexArrayOld = new List<int>();
          for (int j = 0; j < mask.Count; j++)
          {
            // Records where each token lies in the old text, searching forward from just past the
            // previous match.
            temp = oldText.IndexOf(mask[j], oldIndex + 1 < oldText.Length ? oldIndex + 1 : oldIndex);
            if (temp != -1)
            {
              oldIndex = temp;
            }
            indexArrayOld.Add(temp);
          }

          oldIndex = 0;
          temp = 0;
          indexArrayNew = new List<int>();
          for (int j = 0; j < mask.Count; j++)
          {
            // Each search starts one past the previous match, so the order matters. Example: "%s
            // then %d" against masks "%d", "%s" finds "%d" at 8 and then looks for "%s" from 9,
            // finds none and reverts.
            temp = newText.IndexOf(mask[j], oldIndex);
            if (temp != -1)
            {
              oldIndex = temp + 1;
            }
            indexArrayNew.Add(temp);
          }

          temp = 0;
          for (int j = 0; j < indexArrayNew.Count; j++)
          {
            // Any missing token makes the old text the result.
            if (indexArrayNew[j] == -1)
            {
              toReturn = oldText;
              break;
            }
          }

          if (toReturn == "")
          {
            // Splitting on '%' yields one part more than the number of '%' characters, so this
            // requires exactly as many percent signs in the new text as the mask entries hold.
            int maskPercentCount = 0;
            foreach (string maskEntry in mask)
            {
              maskPercentCount += maskEntry.Split('%').Length - 1;
            }
            if (newText.Split('%').Length != (maskPercentCount + 1))
            {
              toReturn = oldText;
            }
          }
        }

        if (toReturn == "")
        {
          toReturn = newText;
        }
      }
      catch (Exception ex)
      {
        // After an exception the result may still be empty, and that empty text is what the caller
        // writes into the cell.
        GigaTouchGlobal.WriteException(ex);
      }
      return toReturn;
    }

    #endregion



    #region Requests




    #region RequestEditMode

    /// <summary>
    /// Each On method below raises its event only if it has subscribers and logs any exception a
    /// handler throws.
    /// </summary>
    public event EventHandler<System.EventArgs> RequestEditMode;

    public virtual void OnRequestEditMode(System.EventArgs e)
    {
      try
      {
        EventHandler<System.EventArgs> handler = RequestEditMode;
        if (handler != null)
        {
          handler(this, e);
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    #endregion

    #region requestGroup

    /// <summary>
    /// Import raises this event after an import to ask the host to restore grouping.
    /// </summary>
    public event EventHandler<System.EventArgs> RequestGroup;

    public virtual void OnRequestGroup(System.EventArgs e)
    {
      try
      {
        EventHandler<System.EventArgs> handler = RequestGroup;
        if (handler != null)
        {
          handler(this, e);
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }
    #endregion

    #region requestUngroup
    /// <summary>
    /// Import raises this event before an import so that the grid's top-level rows are message
    /// rows.
    /// </summary>
    public event EventHandler<System.EventArgs> RequestUngroup;

    public virtual void OnRequestUngroup(System.EventArgs e)
    {
      try
      {
        EventHandler<System.EventArgs> handler = RequestUngroup;
        if (handler != null)
        {
          handler(this, e);
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }
    #endregion



    /// <summary>
    /// Raised from AfterCellUpdate when text in the language matching defaultLanguageId changes.
    /// </summary>
    public event EventHandler<EditorObjectValueChangedEventArgs> EditorObjectValueChanged;

    public virtual void OnEditorObjectValueChanged(EditorObjectValueChangedEventArgs e)
    {
      try
      {
        EventHandler<EditorObjectValueChangedEventArgs> handler = EditorObjectValueChanged;
        if (handler != null)
        {
          handler(this, e);
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    /// <summary>
    /// Raised on a right click in the grid. GetEditorRightClickedRow maps the point back to a
    /// message Id.
    /// </summary>
    public event EventHandler<EditorRowRightClickedEventArgs> EditorRowRightClick;

    public virtual void OnEditorRowRightClick(EditorRowRightClickedEventArgs e)
    {
      try
      {
        EventHandler<EditorRowRightClickedEventArgs> handler = EditorRowRightClick;
        if (handler != null)
        {
          handler(this, e);
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    #endregion

    private void excelExporter_HeaderCellExporting(object sender, HeaderCellExportingEventArgs e)
    {
      // Cancels every grid header cell so the Excel file starts with the two header rows stored as
      // data.
      e.Cancel = true;
    }

    #region Update messages
    /// <summary>
    /// Copies texts by position, so text k goes to column firstLanguageIndex + k whatever its
    /// LanguageId. Copying stops when the texts or the columns run out. Example: 2 texts and 3
    /// language columns leave the third column as it was. Ok is returned even when no row with that
    /// Id exists.
    /// </summary>
    public GigaTouchGlobal.RetCodes UpdateRow(int pMessageId, GigaTouch.XmlConversion.XmlCommon_Message pNewMessage)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
      int rowIndex = -1;
      int bandIndex = -1;
      int childRowIndex = -1;

      GetRowIndex(pMessageId, out rowIndex, out bandIndex, out childRowIndex);

      if (pMessageId != -1 && pNewMessage != null && rowIndex != -1)
      {
        if (bandIndex == -1)
        {
          for (int i = firstLanguageIndex; i < grdMessages.Rows[rowIndex].Cells.Count; ++i)
          {
            if (i >= (pNewMessage.MessageTextList.Count + firstLanguageIndex))
            {
              break;
            }
            grdMessages.Rows[rowIndex].Cells[i].Value = pNewMessage.MessageTextList[i - firstLanguageIndex].Text;
          }
          // Marks the row edited even when the message has no texts.
          grdMessages.Rows[rowIndex].Cells[columnName_Edited].Value = true;
        }
        else
        {
          for (int i = firstLanguageIndex; i < grdMessages.Rows[rowIndex].ChildBands[bandIndex].Rows[childRowIndex].Cells.Count; ++i)
          {
            if (i >= (pNewMessage.MessageTextList.Count + firstLanguageIndex))
            {
              break;
            }
            grdMessages.Rows[rowIndex].ChildBands[bandIndex].Rows[childRowIndex].Cells[i].Value = pNewMessage.MessageTextList[i - firstLanguageIndex].Text;
          }
          grdMessages.Rows[rowIndex].ChildBands[bandIndex].Rows[childRowIndex].Cells[columnName_Edited].Value = true;
        }
      }
      return retVal;
    }

    /// <summary>
    /// Writes one text into the column whose key equals the language Id string and marks the row
    /// edited. An unknown language Id changes no text but still marks the row.
    /// </summary>
    public GigaTouchGlobal.RetCodes UpdateRow(int pMessageId, int languageId, string pNewMessage)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
      int rowIndex = -1;
      int bandIndex = -1;
      int childRowIndex = -1;

      GetRowIndex(pMessageId, out rowIndex, out bandIndex, out childRowIndex);

      if (pMessageId != -1 && pNewMessage != null && rowIndex != -1)
      {
        if (bandIndex == -1)
        {
          for (int i = firstLanguageIndex; i < grdMessages.Rows[rowIndex].Cells.Count; ++i)
          {
            if (grdMessages.Rows[rowIndex].Cells[i].Column.Key == languageId.ToString())
            {
              grdMessages.Rows[rowIndex].Cells[i].Value = pNewMessage;
              break;
            }
          }
          grdMessages.Rows[rowIndex].Cells[columnName_Edited].Value = true;
        }
        else
        {
          for (int i = firstLanguageIndex; i < grdMessages.Rows[rowIndex].ChildBands[bandIndex].Rows[childRowIndex].Cells.Count; ++i)
          {
            if (grdMessages.Rows[rowIndex].ChildBands[bandIndex].Rows[childRowIndex].Cells[i].Column.Key == languageId.ToString())
            {
              grdMessages.Rows[rowIndex].ChildBands[bandIndex].Rows[childRowIndex].Cells[i].Value = pNewMessage;
              break;
            }

          }
          grdMessages.Rows[rowIndex].ChildBands[bandIndex].Rows[childRowIndex].Cells[columnName_Edited].Value = true;
        }
      }
      return retVal;
    }

    /// <summary>
    /// return a -1 wherever it's needed
    /// </summary>
    private void GetRowIndex(int pMessageId, out int pRowIndex, out int pBandIndex, out int pChildRowIndex)
    {
      pRowIndex = -1;
      pBandIndex = -1;
      pChildRowIndex = -1;
      if (grdMessages != null)
      {
        if (grouped)
        {
          if (grdMessages.Rows != null)
          {
            for (int i = 0; i < grdMessages.Rows.Count; ++i)
            {
              if (grdMessages.Rows[i].ChildBands != null)
              {
                for (int j = 0; j < grdMessages.Rows[i].ChildBands.Count; ++j)
                {
                  for (int k = 0; k < grdMessages.Rows[i].ChildBands[j].Rows.Count; ++k)
                  {
                    if (grdMessages.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Id].Value != DBNull.Value)
                    {
                      if ((int)grdMessages.Rows[i].ChildBands[j].Rows[k].Cells[columnName_Id].Value == pMessageId)
                      {
                        pRowIndex = i;
                        pBandIndex = j;
                        pChildRowIndex = k;
                        break;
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
          if (grdMessages.Rows != null)
          {
            for (int i = 0; i < grdMessages.Rows.Count; ++i)
            {
              if (grdMessages.Rows[i].Cells != null)
              {
                if (grdMessages.Rows[i].Cells[columnName_Id].Value != DBNull.Value)
                {
                  if ((int)grdMessages.Rows[i].Cells[columnName_Id].Value == pMessageId)
                  {
                    pRowIndex = i;
                    break;
                  }
                }
              }
            }
          }
        }
      }
    }
    #endregion

    #region SoloXT categories promotions messages
    /// <summary>
    /// Reloads from the package every message Id from the first to the last offline RSS text Id,
    /// inclusive. It stops at the first failed read or update and reports nothing.
    /// </summary>
    public void ReloadRssMessages()
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
      GigaTouch.XmlConversion.XmlCommon_Message message = null;
      int i;

      if (GigaTouchGlobal.CurrentPackage != null)
      {
        for (i = GigaTouchGlobal.CurrentPackage.MMI.RssOfflineFirstTextId; i <= GigaTouchGlobal.CurrentPackage.MMI.RssOfflineLastTextId; i++)
        {
          retVal = GigaTouchGlobal.CurrentPackage.GetMessage(i, out message);
          if (retVal == GigaTouchGlobal.RetCodes.Ok)
          {
            retVal = UpdateRow(i, message);
          }
          if(retVal != GigaTouchGlobal.RetCodes.Ok)
          {
            break;
          }
        }
      }
    }

    /// <summary>
    /// Reloads Ids from Min to Min + Length inclusive, so Length + 1 messages. Example: Min 500 and
    /// Length 3 reload 500 to 503. It stops and returns the code of the first failure.
    /// </summary>
    public GigaTouchGlobal.RetCodes ReloadBatteryPromoMessages()
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
      GigaTouch.XmlConversion.XmlCommon_Message message = null;
      int i;

      try
      {
        if (GigaTouchGlobal.CurrentPackage != null)
        {
          for (i = 0; i <= GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonLabelSetLength; i++)
          {
            retVal = GigaTouchGlobal.CurrentPackage.GetMessage(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonLabelSetMin + i, out message);
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
              retVal = UpdateRow(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonLabelSetMin + i, message);
            }
            if (retVal != GigaTouchGlobal.RetCodes.Ok)
            {
              break;
            }
          }
        }
      }
      catch (System.Exception ex)
      {
        retVal = GigaTouchGlobal.WriteException(ex);
      }
      return retVal;
    }
    /// <summary>
    /// Same inclusive range and stop-on-failure rule as the battery promo reload, over the category
    /// button label Ids.
    /// </summary>
    public GigaTouchGlobal.RetCodes ReloadCategoryMessages()
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
      GigaTouch.XmlConversion.XmlCommon_Message message = null;
      int i;

      try
      {
        if (GigaTouchGlobal.CurrentPackage != null)
        {
          for (i = 0; i <= GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonLabelSetLength; i++)
          {
            retVal = GigaTouchGlobal.CurrentPackage.GetMessage(GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonLabelSetMin + i, out message);
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
              retVal = UpdateRow(GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonLabelSetMin + i, message);
            }
            if (retVal != GigaTouchGlobal.RetCodes.Ok)
            {
              break;
            }
          }
        }


      }
      catch (System.Exception ex)
      {
        retVal = GigaTouchGlobal.WriteException(ex);
      }
      return retVal;
    }
    #endregion
  }
}
