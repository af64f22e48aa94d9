/*
 * Lets the user pick an image-set id from a drop-down or type a new one, and reports the choice
 * through ResultTriadId and NewTriadId. Init sorts the caller's picture list and builds a
 * string-keyed DataTable with one row per distinct numeric id and three thumbnails. It then binds
 * that table to cmbTriadId, formats the grid and picks a starting row. After that, the two
 * ValueChanged handlers update the result fields, the info labels and the thumbnails. They switch
 * the host's Positive command through the EnablePopupCommand event, and the text-box path uses
 * IsTriadIdAcceptable to decide. A handler must be attached to EnablePopupCommand before Init, and
 * Init must run before the control loads. The localized captions live in static fields shared by
 * every instance.
 */
#region ================================================== BEGIN USING =================================================

using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;
using GigaTouch.Package;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using EnablePopupCommandEventArgs = GigaTouch.GigaTouchEventArgs.EnablePopupCommandEventArgs;

#endregion =================================================== END USING ==================================================

namespace GigaTouch.PopupScreen
{
    /// <summary>
    /// Popup control that returns the image set id for a drink selection through ResultTriadId and
    /// NewTriadId, and drives the host's Positive command through EnablePopupCommand.
    /// </summary>
    public class TriadRequestPopup : UserControl
    {
        #region ================================================ BEGIN ENUM ================================================

        /// <summary>
        /// In AddTriad the combo is disabled and the id must be typed. In SelectTriad an existing
        /// set is picked from the combo, or a new id is typed.
        /// </summary>
        public enum TriadRequestPopupMode
        {
            /// <summary>
            /// AddTriad is the enum's zero value, so the actualMode field starts in this mode, and
            /// Clear puts it back. A control stays in AddTriad until Init assigns the caller's
            /// mode.
            /// </summary>
            AddTriad    = 0,
            /// <summary>
            /// Only in this mode does cmbTriadId_ValueChanged take the active row's id as the
            /// result; in AddTriad the same event always goes to the new-id branch.
            /// </summary>
            SelectTriad = 1,
        }
        #endregion ================================================= END ENUM =================================================

        #region =============================================== BEGIN CONSTANTS ============================================

        /// <summary>
        /// These seven names label the DataTable columns built in InitCombo and are also the keys
        /// for the grid band columns in FormatCombo and the drop-down handlers, so table and band
        /// lookups must use the same string.
        /// </summary>
        const string columnName_TriadId           = "TriadId";
        private const string columnName_PicEnabled       = "PicEnabled";
        private const string columnName_PicEnabledName   = "PicEnabledName";
        private const string columnName_PicDisabled      = "PicDisabled";
        private const string columnName_PicDisabledName  = "PicDisabledName";
        private const string columnName_PicDispensing      = "PicDispensing";       
        private const string columnName_PicDispensingName  = "PicDispensingName";        

        /// <summary>
        /// Names the DataTable only; every lookup in the class goes through the column names, not
        /// the table name.
        /// </summary>
        private const string TableName_Triads = "Triads";

        #endregion ============================================= END CONSTANTS =============================================

        #region ================================================ BEGIN MEMBERS =============================================

        /// <summary>
        /// Static, so these are shared by every instance. InitTextes reloads them on each Init, so
        /// they follow the language selected at that moment.
        /// </summary>
        private static string pSelectionIdTitle;
        private static string pTriadIdTitle;
        private static string pDescriptionTitle;
        /// <summary>
        /// Shared with ShowSignal, which builds each new tooltip from this title plus the latest
        /// message.
        /// </summary>
        private static string toolTipTitle_picTriadIdCheck;
        /// <summary>
        /// Written only by ShowSignal, just before each new tooltip is built; InitTooltips reads
        /// whatever value it holds at that moment.
        /// </summary>
        private static string toolTipText_picTriadIdCheck;

        /// <summary>
        /// Set from pMode by Init and read by IsTriadIdAcceptable, cmbTriadId_ValueChanged and the
        /// Load handler, so each of them follows the mode of the last Init.
        /// </summary>
        TriadRequestPopupMode            actualMode;
        /// <summary>
        /// Holds the caller's own list, not a copy, so the in-place sort in Init also reorders it
        /// for the caller.
        /// </summary>
        List<SelectionTriadFromFileSystem> selectionPictures;
        /// <summary>
        /// Distinct ids from the picture list, in ascending order; they are listed as already
        /// defined when a new id is requested.
        /// </summary>
        List<int>                          triads;
        /// <summary>
        /// Walked by index in cmbTriadId_ValueChanged, pairing its Count with the Selections
        /// indexer, to list the selections that use the chosen id.
        /// </summary>
        KeySelectionInfoList             selections;
        /// <summary>
        /// Written only in cmbTriadId_ValueChanged; Clear and Init leave it as it was.
        /// </summary>
        private bool                     newTriadId;
        /// <summary>
        /// -1 until an id is chosen. It is set from the chosen row, from initialTriadId, or from
        /// the text box.
        /// </summary>
        internal int ResultTriadId
        {
            // Read-only from outside; the only writers are Init and the two ValueChanged handlers.
            get { return resultTriadId; }
        }

        /// <summary>
        /// False after an existing row is picked; true on the branch that asks for a new id.
        /// </summary>
        internal bool NewTriadId { get => newTriadId;  }

        /// <summary>
        /// Clear does not touch this field, so a later Init with initialTriadId -1 keeps the
        /// previous result until a value-changed handler overwrites it.
        /// </summary>
        int resultTriadId = -1;

        #endregion ============================================= END MEMBERS ===============================================

        #region ================================================= BEGIN INIT ===============================================
        
        /// <summary>
        /// Only builds the controls and wires their events; the data fields stay null until Init
        /// runs.
        /// </summary>
        public TriadRequestPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs in this order: Clear, mode, localized texts, sort, build and bind the table,
        /// format, then choose the initial row. Returns Ok, or the code from WriteException when
        /// any step throws.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(
            string pTitle,                         string pInstructions, 
            KeySelectionInfoList pSelections,      List<SelectionTriadFromFileSystem> pSelectionPictures, 
            TriadRequestPopupMode pMode,           KeySelectionInfoStep initialSelection, int initialTriadId)
        {
            // Stays Ok unless InitCombo returns an error or the catch replaces it with the
            // WriteException code.
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            DataTable dt = null;

            try {
                // Runs first so that captions and the bound table from an earlier Init are gone
                // before new ones are set; the mode it resets is replaced on the next step.
                Clear();

                actualMode = pMode;

                // Must run before the caption labels below are assigned, since they copy these
                // static fields.
                InitTextes();
                InitTooltips();

                // Title and instructions are shown as the caller passes them, without
                // localization.
                lblTitle.Text        = pTitle;
                lblInstructions.Text = pInstructions;   

                lblSelectionIdTitle.Text = pSelectionIdTitle;   // keep an handle to the variable in case that, on the fly, user changes the selected language
                lblTriadTitle.Text       = pTriadIdTitle;       // ditto
                lblDescriptionTitle.Text = pDescriptionTitle;   // ditto

                // Stored for cmbTriadId_ValueChanged, which looks up the selections that use a
                // chosen id.
                selections = pSelections;
                selectionPictures = pSelectionPictures;
                
                // Sorts the caller's list in place by NumericName, ascending, before InitCombo
                // runs, so the combo rows and the triads list come out in ascending id order.
                // Example: names 7, 2, 5 give rows "2", "5", "7".
                selectionPictures.Sort((a, b) => a.NumericName < b.NumericName ? -1 : a.NumericName == b.NumericName ? 0 : 1);

                // On a non-Ok result the whole block below is skipped, so the combo stays unbound
                // from Clear and no starting row is chosen.
                retVal = InitCombo(out dt);

                if (retVal == GigaTouchGlobal.RetCodes.Ok) {
                    // Binding comes before FormatCombo because formatting looks up the band
                    // columns and rows that the binding creates.
                    cmbTriadId.DataSource = dt;

                    // The return code is not checked, so a formatting error is logged while Init
                    // still returns Ok.
                    FormatCombo();

                    // Without a picture list, the labels that list selections or ids are hidden.
                    if (pSelectionPictures == null) {
                        lblOldSelectionsTitle.Visible = false;
                        lblOldSelectionsValue.Visible = false;
                    }
                    else {
                        selectionPictures = pSelectionPictures;

                        lblOldSelectionsTitle.Visible = true;
                        lblOldSelectionsValue.Visible = true;

                        if (initialSelection != null) {
                            // SelectionId is zero-based and shown one-based: SelectionId 0 appears
                            // as "1". The list built in cmbTriadId_ValueChanged uses the same
                            // offset.
                            lblSelectionIdValue.Text = (initialSelection.SelectionId + 1).ToString();
                            // Text is read through ToString, so initialSelection.Text must not be
                            // null whenever initialSelection is given.
                            lblDescriptionValue.Text = initialSelection.Text.ToString();
                        }

                        // AddTriad disables the combo, so the id can only come from the text box.
                        if (actualMode == TriadRequestPopupMode.AddTriad) {
                            // A disabled combo ignores user picks, so in this mode the result
                            // comes from the text-box path.
                            cmbTriadId.Enabled = false;
                        }
                        else {
                            cmbTriadId.Enabled = true;
                        }
                    }

                    // Positive starts disabled and is re-enabled by the value-changed handlers.
                    // Invoke is called directly here, so a handler must be attached to
                    // EnablePopupCommand before Init; otherwise the exception is caught and Init
                    // returns the WriteException code.
                    EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));

                    // -1 means no preset id, and the first row, if there is one, becomes active.
                    if (initialTriadId == -1) {
                        // Example: with rows "2", "5" and "7" after the sort, row "2" becomes the
                        // active row.
                        if (cmbTriadId.Rows.Count > 0) {
                            cmbTriadId.ActiveRow = cmbTriadId.Rows[0];
                        }
                    }
                    else {
                        // GetComboRow returns null for an id with no row, which leaves no active
                        // row, yet resultTriadId still takes the given id.
                        cmbTriadId.ActiveRow = GetComboRow(initialTriadId);
                        // Set after ActiveRow, so this id is the last value written here, whatever
                        // the combo holds.
                        resultTriadId = initialTriadId;
                    }
                }
            }
            catch (Exception ex) {
                // Steps after the one that threw do not run, so labels or bindings may be left
                // partly set.
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Reads fresh strings on every call, so a language change takes effect at the next Init.
        /// </summary>
        private void InitTextes()
        {
            pSelectionIdTitle = LocalizationManager.GetString("SelectionIdTitle");
            pTriadIdTitle     = LocalizationManager.GetString("TriadIdTitle");
            pDescriptionTitle = LocalizationManager.GetString("DescriptionTitle");
        }

        /// <summary>
        /// Builds the error tooltip for picTriadIdCheck; its title is refreshed on each Init.
        /// </summary>
        private void InitTooltips()
        {
            // The tooltip text is whatever ShowSignal last stored in the static field. ShowSignal
            // replaces the tooltip before the icon becomes visible.
            toolTipTitle_picTriadIdCheck = LocalizationManager.GetString("InvalidTriadId");       
         

            // Attaches the tooltip now; ShowSignal later swaps in a new one with the current
            // message.
            ultraToolTipManager1.SetUltraToolTip(
                picTriadIdCheck, 
                new UltraToolTipInfo(toolTipText_picTriadIdCheck, Infragistics.Win.ToolTipImage.Error, toolTipTitle_picTriadIdCheck, Infragistics.Win.DefaultableBoolean.True));           
        }

        /// <summary>
        /// Builds the Triads table with seven columns when a picture list is present, and fills
        /// triads with the distinct ids in ascending order. Returns Ok, or the code from
        /// WriteException, in which case dt may be partly filled or null.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitCombo(out DataTable dt)   // initializes the underlying dataset for cmbTriadId 
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            DataColumn[] arr = null;
            DataRow dr = null;

            // This local newTriadId hides the field of the same name, so building the table never
            // changes NewTriadId.
            int k; bool newTriadId = false;
            // Assigns the out parameter before anything can throw, so the caller always receives
            // either null or the table built so far.
            dt = null;

            try {
                // With a null picture list the table is returned with no columns and no rows, and
                // triads keeps its earlier contents.
                dt = new DataTable(TableName_Triads);

                if (selectionPictures != null) {
                    // The array size must match the seven columns added below; k is reused as the
                    // index.
                    k = 7;
                    arr = new DataColumn[k];
                    k = 0;
                    // TriadId is stored as text, not int; every lookup compares a string against
                    // int.ToString().
                    arr[k] = new DataColumn(columnName_TriadId,           typeof(string));                  k++; 
                    arr[k] = new DataColumn(columnName_PicEnabled,        typeof(System.Drawing.Image));    k++;      
                    arr[k] = new DataColumn(columnName_PicEnabledName,    typeof(string));                  k++;      
                    arr[k] = new DataColumn(columnName_PicDispensing,      typeof(System.Drawing.Image));    k++;            
                    arr[k] = new DataColumn(columnName_PicDispensingName,  typeof(string));                  k++;      
                    arr[k] = new DataColumn(columnName_PicDisabled,       typeof(System.Drawing.Image));    k++;      
                    arr[k] = new DataColumn(columnName_PicDisabledName,   typeof(string));

                    // AddRange keeps array order, so the columns appear in the order they are
                    // listed above.
                    dt.Columns.AddRange(arr); arr = null;

                    // Rebuilt on every call, so ids from an earlier Init do not carry over.
                    this.triads = new List<int>();

                    // One row per distinct NumericName. The first entry wins, and later entries
                    // with the same number are skipped along with their pictures. Example: sorted
                    // names 1, 3, 3 give rows "1" and "3" and triads [1, 3].
                    for (k = 0; k < selectionPictures.Count; k++) {
                        // Reset for each entry, so a match found for one entry does not carry over
                        // to the next.
                        dr = null; newTriadId = false;
                        // Linear scan of the rows already added. The match is on the string form
                        // of NumericName, the same form GetComboRow and IsTriadIdAcceptable
                        // compare against.
                        foreach (DataRow x in dt.Rows) {
                            // Every row added below gets an id first, so this guard only matters
                            // for rows with no id value.
                            if (x[columnName_TriadId] != DBNull.Value) {
                                // The cast is valid because the id column is typed as string.
                                if ((string) x[columnName_TriadId] == selectionPictures[k].NumericName.ToString()) {
                                    dr = x;
                                    break;
                                }
                            }
                        }

                        // Only an unseen id gets a row. Thumb images go in the image columns and
                        // "name.extension" in the name columns, e.g. ItemName_noExt "cola" and
                        // ItemExtension "png" give "cola.png". A missing picture leaves both of
                        // its cells DBNull.
                        if (dr == null) {
                            // Marks the row as new so it is added below; a row that already exists
                            // is never added twice.
                            newTriadId = true;
                            dr = dt.NewRow();
                            dr[columnName_TriadId]    = selectionPictures[k].NumericName.ToString();

                            if (selectionPictures[k].EnabledPicture != null) {
                                dr[columnName_PicEnabled]     = selectionPictures[k].EnabledPicture.Thumb;
                                dr[columnName_PicEnabledName] = selectionPictures[k].EnabledPicture.ItemName_noExt + "." + selectionPictures[k].EnabledPicture.ItemExtension;
                            }
                            if (selectionPictures[k].DispensingPicture != null) {
                                dr[columnName_PicDispensing]     = selectionPictures[k].DispensingPicture.Thumb;
                                dr[columnName_PicDispensingName] = selectionPictures[k].DispensingPicture.ItemName_noExt + "." + selectionPictures[k].DispensingPicture.ItemExtension;
                            }
                            if (selectionPictures[k].DisabledPicture != null) {
                                dr[columnName_PicDisabled]     = selectionPictures[k].DisabledPicture.Thumb;
                                dr[columnName_PicDisabledName] = selectionPictures[k].DisabledPicture.ItemName_noExt + "." + selectionPictures[k].DisabledPicture.ItemExtension;
                            }
                        }

                        // A row is added only after all of its cells are filled, and triads grows
                        // in step with the rows, so both keep the same ascending order.
                        if (newTriadId) {
                            dt.Rows.Add(dr);
                            triads.Add(selectionPictures[k].NumericName);
                        }

                    }
                }
            }
            catch (Exception ex) {
                // Rows added before the exception stay in dt, and triads may hold fewer ids than
                // the picture list has distinct numbers.
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Runs after DataSource is set in Init, because the band columns are looked up by name and
        /// FormatRow needs the bound rows.
        /// </summary>
        internal GigaTouchGlobal.RetCodes FormatCombo()         // this is needed because designer codifies formatting on second execusion. We format at runtime                                            
        {
            // Stays Ok unless a setting throws, in which case the rest of the formatting is
            // skipped.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok; // optimistic

            try {
                // The settings below override the designer's layout; for example, BorderStyle and
                // HeaderStyle there are replaced here.
                cmbTriadId.AllowDrop                             = false;
                cmbTriadId.DisplayLayout.Appearance.BackColor    = Color.Snow;
                // Column widths set later are scaled to fill the drop-down width.
                cmbTriadId.DisplayLayout.AutoFitStyle            = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                cmbTriadId.DisplayLayout.BorderStyle             = Infragistics.Win.UIElementBorderStyle.WindowsVista;
                cmbTriadId.DisplayLayout.CaptionVisible          = Infragistics.Win.DefaultableBoolean.False;
                cmbTriadId.DisplayLayout.ColumnChooserEnabled    = Infragistics.Win.DefaultableBoolean.False;
                cmbTriadId.DisplayLayout.InterBandSpacing        = 0;
                cmbTriadId.DisplayLayout.MaxColScrollRegions     = 1;
                cmbTriadId.DisplayLayout.MaxRowScrollRegions     = 1;
                cmbTriadId.DisplayLayout.RowConnectorColor       = Color.LightSteelBlue;
                cmbTriadId.DisplayLayout.RowConnectorStyle       = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Solid;
                cmbTriadId.DisplayLayout.ScrollStyle             = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
                cmbTriadId.DisplayLayout.Override.AllowColMoving          = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
                cmbTriadId.DisplayLayout.Override.AllowColSizing          = Infragistics.Win.UltraWinGrid.AllowColSizing.Synchronized;
                cmbTriadId.DisplayLayout.Override.AllowColSwapping        = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
                cmbTriadId.DisplayLayout.Override.AllowColSwapping        = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
                cmbTriadId.DisplayLayout.Override.AllowDelete             = Infragistics.Win.DefaultableBoolean.False;
                cmbTriadId.DisplayLayout.Override.AllowGroupBy            = Infragistics.Win.DefaultableBoolean.False;
                cmbTriadId.DisplayLayout.Override.AllowGroupMoving        = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
                cmbTriadId.DisplayLayout.Override.AllowGroupSwapping      = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
                cmbTriadId.DisplayLayout.Override.AllowMultiCellOperations= Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
                cmbTriadId.DisplayLayout.Override.AllowRowFiltering       = Infragistics.Win.DefaultableBoolean.False;
                cmbTriadId.DisplayLayout.Override.AllowRowLayoutCellSizing= Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
                cmbTriadId.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                cmbTriadId.DisplayLayout.Override.AllowRowLayoutColMoving      = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
                cmbTriadId.DisplayLayout.Override.AllowRowLayoutLabelSizing    = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
                cmbTriadId.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing= Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                cmbTriadId.DisplayLayout.Override.AllowRowSummaries       = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
                cmbTriadId.DisplayLayout.Override.AutoResizeColumnWidthOptions = Infragistics.Win.UltraWinGrid.AutoResizeColumnWidthOptions.None;
                cmbTriadId.DisplayLayout.Override.BorderStyleCardArea     = Infragistics.Win.UIElementBorderStyle.None;
                cmbTriadId.DisplayLayout.Override.BorderStyleCell         = Infragistics.Win.UIElementBorderStyle.Rounded1;
                cmbTriadId.DisplayLayout.Override.BorderStyleFilterCell   = Infragistics.Win.UIElementBorderStyle.None;
                cmbTriadId.DisplayLayout.Override.BorderStyleFilterOperator = Infragistics.Win.UIElementBorderStyle.None;
                cmbTriadId.DisplayLayout.Override.BorderStyleFilterRow    = Infragistics.Win.UIElementBorderStyle.WindowsVista;
                cmbTriadId.DisplayLayout.Override.BorderStyleHeader       = Infragistics.Win.UIElementBorderStyle.None;
                cmbTriadId.DisplayLayout.Override.BorderStyleRow          = Infragistics.Win.UIElementBorderStyle.None;
                cmbTriadId.DisplayLayout.Override.BorderStyleRowSelector  = Infragistics.Win.UIElementBorderStyle.None;
                cmbTriadId.DisplayLayout.Override.BorderStyleSpecialRowSeparator = Infragistics.Win.UIElementBorderStyle.None;
                cmbTriadId.DisplayLayout.Override.BorderStyleSummaryFooter = Infragistics.Win.UIElementBorderStyle.None;
                cmbTriadId.DisplayLayout.Override.BorderStyleSummaryFooterCaption = Infragistics.Win.UIElementBorderStyle.None;
                cmbTriadId.DisplayLayout.Override.BorderStyleSummaryValue = Infragistics.Win.UIElementBorderStyle.None;
                cmbTriadId.DisplayLayout.Override.BorderStyleTemplateAddRow = Infragistics.Win.UIElementBorderStyle.None;
                cmbTriadId.DisplayLayout.Override.ButtonStyle             = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
                cmbTriadId.DisplayLayout.Override.CellAppearance.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
                cmbTriadId.DisplayLayout.Override.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
                cmbTriadId.DisplayLayout.Override.ExpansionIndicator      = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Never;
                // Only one row can be selected, so the active row is the single pick that the
                // value-changed handler reads.
                cmbTriadId.DisplayLayout.Override.MaxSelectedRows         = 1;
                cmbTriadId.DisplayLayout.Override.RowSelectors            = Infragistics.Win.DefaultableBoolean.False;
                cmbTriadId.DisplayLayout.Override.RowSizing               = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
                cmbTriadId.DisplayLayout.Override.RowSizingArea           = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
                cmbTriadId.DisplayLayout.Override.TipStyleCell            = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                cmbTriadId.DisplayLayout.Override.TipStyleHeader          = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                cmbTriadId.DisplayLayout.Override.TipStyleRowConnector    = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                cmbTriadId.DisplayLayout.Override.TipStyleScroll          = Infragistics.Win.UltraWinGrid.TipStyle.Hide;

                // The designer sets the OutlookGroupBy view, and hiding the box keeps users from
                // grouping rows by dragging headers.
                cmbTriadId.DisplayLayout.GroupByBox.Hidden =true;

                cmbTriadId.DisplayLayout.Override.HeaderAppearance.BackColor  = Color.Lavender;
                cmbTriadId.DisplayLayout.Override.HeaderAppearance.BackColor2 = Color.LightSteelBlue;
                cmbTriadId.DisplayLayout.Override.HeaderAppearance.ForeColor  = Color.SlateGray;
                cmbTriadId.DisplayLayout.Override.HeaderAppearance.FontData.Bold=Infragistics.Win.DefaultableBoolean.True;
                cmbTriadId.DisplayLayout.Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                cmbTriadId.DisplayLayout.Override.HeaderAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                cmbTriadId.DisplayLayout.Override.HeaderAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBump;
                // Replaces the designer's WindowsXPCommand header style.
                cmbTriadId.DisplayLayout.Override.HeaderStyle            = Infragistics.Win.HeaderStyle.WindowsVista;
                cmbTriadId.DisplayLayout.Override.HotTrackHeaderAppearance.BackColor = Color.LightSkyBlue;

                // DropDownList keeps the user from typing into the combo, so new ids can only come
                // through txtTriadIdValue.
                cmbTriadId.DropDownStyle                       = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;

                // TRANSLATED TEXTES
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_TriadId].Header.Caption = LocalizationManager.GetString("ColumnTitle_TriadId");
                // Every caption is looked up by column name, so a column missing from the bound
                // table makes this block throw and stops formatting.
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicEnabled].Header.Caption = LocalizationManager.GetString("ColumnTitle_EnabledPic");
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicEnabledName].Header.Caption = LocalizationManager.GetString("ColumnTitle_EnabledPicName");
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDispensing].Header.Caption = LocalizationManager.GetString("ColumnTitle_DispensingPic");
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDispensingName].Header.Caption = LocalizationManager.GetString("ColumnTitle_DispensingPicName");
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDisabled].Header.Caption = LocalizationManager.GetString("ColumnTitle_DisabledPic");
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDisabledName].Header.Caption = LocalizationManager.GetString("ColumnTitle_DisabledPicName");

                // ROWS & COLUMNS
                cmbTriadId.DisplayLayout.Override.DefaultRowHeight            = 50;

                // With AutoFitStyle.ResizeAllColumns these widths are scaled to fill the
                // drop-down, so they act as proportions: 150 for the id against 100 for each
                // picture.
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_TriadId].Width           = 150;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicEnabled].Width        = 100;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDispensing].Width        = 100;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDisabled].Width       = 100;

                // ALWAYS SHOWN COLUMNS
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_TriadId].Hidden           = false;

                // NEVER SHOWN COLUMNS
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicEnabled].Hidden        = true;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicEnabledName].Hidden    = true;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDispensing].Hidden        = true;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDispensingName].Hidden    = true;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDisabled].Hidden       = true;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDisabledName].Hidden   = true;

                // FLAG COLORS&GRADIENTS
                cmbTriadId.DisplayLayout.Override.SelectedCellAppearance.BackColor = Color.LightSteelBlue;
                cmbTriadId.DisplayLayout.Override.SelectedCellAppearance.BackColor2 = Color.SteelBlue;
                cmbTriadId.DisplayLayout.Override.ActiveCellAppearance.BackColor = Color.LightSteelBlue;
                cmbTriadId.DisplayLayout.Override.ActiveCellAppearance.BackColor2 = Color.SteelBlue;
                cmbTriadId.DisplayLayout.Override.ActiveCellAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;

                cmbTriadId.DisplayLayout.Override.SelectedCellAppearance.BorderColor = Color.Snow;
                cmbTriadId.DisplayLayout.Override.ActiveCellAppearance.BorderColor = Color.Snow;

                cmbTriadId.DisplayLayout.Override.HotTrackRowAppearance.BackColor    = Color.LightSkyBlue;

                // Styles each bound row; rows exist only after DataSource is set.
                for (int i = 0; i < cmbTriadId.Rows.Count; i++) {
                    // Rows exist only because DataSource was set before this call; an empty table
                    // skips the loop.
                    FormatRow(cmbTriadId.Rows[i]);
                }

                // The table has a single band and no child rows, so nothing needs to expand below
                // the top level.
                cmbTriadId.Rows.ExpandAll(true);
            }
            catch (Exception ex) {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        /// <summary>
        /// Applies fixed per-cell colours and fonts to one row; the caller passes each bound row in
        /// turn.
        /// </summary>
        private void FormatRow(UltraGridRow row)
        {
            // RowSizing belongs to the whole layout, so setting it for every row has the same
            // effect as setting it once.
            cmbTriadId.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;

            // A null row is skipped, but the layout-wide RowSizing above is still applied.
            if (row != null) {
                for (int i = 0; i < row.Cells.Count; i++) {
                    row.Cells[i].Appearance.BackColor2 = Color.Lavender;
                    row.Cells[i].Appearance.BorderColor = Color.LightSteelBlue;
                    row.Cells[i].Appearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
                    row.Cells[i].Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBump;
                    row.Cells[i].Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                    row.Cells[i].Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                    row.Cells[i].Appearance.ForeColor = Color.MidnightBlue;
                    row.Cells[i].Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                    row.Cells[i].Appearance.FontData.SizeInPoints = 12;
                    row.Cells[i].Appearance.BackColor = Color.LightSteelBlue;

                    // Set through the cell's column, so each row applies it again; clicking any
                    // cell selects the whole row instead of the designer's EditAndSelectText.
                    row.Cells[i].Column.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                    row.Cells[i].Activation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;  // idm required to ensure control focusing when scrolling with keyboard                    
                }
            }
        }

        /// <summary>
        /// Resets the labels, hides the signal and unbinds the combo; the mode goes back to
        /// AddTriad. ResultTriadId, NewTriadId and the text box keep their values.
        /// </summary>
        internal void Clear()
        {
            // Returns to AddTriad so an uninitialized control behaves as in add mode.
            actualMode = TriadRequestPopupMode.AddTriad;

            // Hides any error signal left from an earlier check.
            picTriadIdCheck.Visible = false;
            lblTitle.Text = "";
            lblInstructions.Text = "";
            lblOldSelectionsTitle.Text = "";
            lblOldSelectionsValue.Text = "";
            lblSelectionIdTitle.Text = "";
            lblDescriptionTitle.Text = "";
            lblTriadTitle.Text = "";
            lblSelectionIdValue.Text = "";
            lblDescriptionValue.Text = "";
            // Unbinding removes every row, so GetComboRow finds nothing and the row loops see no
            // rows until Init binds a new table.
            cmbTriadId.DataSource = null;
        }

        /// <summary>
        /// Calls Clear only, so the thumbnails, the text box and the result properties keep their
        /// values.
        /// </summary>
        internal void Close()
        {
            Clear();
        }

        /// <summary>
        /// Rules for enabling the Positive command. A non-empty text box must parse as int and must
        /// not equal, as a string, any id already in the combo. An empty text box fails in AddTriad
        /// mode; in SelectTriad mode it passes only if the combo text parses as int. Example: with
        /// rows "1" and "3", "3" is rejected as not unique, "abc" as non-numeric, and "5" is
        /// accepted. Each failure shows the signal icon with its own message.
        /// </summary>
        private bool IsTriadIdAcceptable()
        {
            // Starts true; each failing rule sets it false and shows its own message.
            bool retVal = true;

            int number = -1;

            // Hidden first so that a message from an earlier value disappears once the value
            // passes.
            picTriadIdCheck.Visible = false;

            if (txtTriadIdValue.Text != "") {
                // Text that is not an int fails here, and the uniqueness check does not run.
                if (!int.TryParse(txtTriadIdValue.Text, out number)) {
                    retVal = false;
                    ShowSignal(LocalizationManager.GetString("InsertNumericValue"));
                }
                else {
                    // Compares the exact text of the text box with each stored id string, stopping
                    // at the first match.
                    for (int i = 0; i < cmbTriadId.Rows.Count; i++) {
                        if ((string)cmbTriadId.Rows[i].Cells[columnName_TriadId].Value == txtTriadIdValue.Text) {
                            retVal = false;
                            ShowSignal(LocalizationManager.GetString("NotUniqueTriadId"));
                            break;
                        }
                    }
                }
            }
            else if (actualMode == TriadRequestPopupMode.AddTriad) {
                retVal = false;
                ShowSignal(LocalizationManager.GetString("InsertTriadId"));
            }
            else if (!int.TryParse(cmbTriadId.Text, out number)) {
                retVal = false;
                ShowSignal(LocalizationManager.GetString("InsertTriadId"));
            }


            // The result is passed straight on as the Positive command's state by
            // txtTriadIdValue_ValueChanged.
            return retVal;
        }

        /// <summary>
        /// Replaces the whole tooltip because its text changes with each failed rule; the title
        /// comes from InitTooltips.
        /// </summary>
        private void ShowSignal(string signalText)
        {
            // Stored before the tooltip is built, so the new tooltip carries this message.
            toolTipText_picTriadIdCheck = signalText;
            ultraToolTipManager1.SetUltraToolTip(
                picTriadIdCheck,
                new UltraToolTipInfo(toolTipText_picTriadIdCheck, Infragistics.Win.ToolTipImage.Error, toolTipTitle_picTriadIdCheck, Infragistics.Win.DefaultableBoolean.True));
            // Made visible only after its tooltip has been replaced, so hovering shows the new
            // message.
            picTriadIdCheck.Visible = true;
        }

        /// <summary>
        /// Hides the icon without touching its tooltip text.
        /// </summary>
        private void HideSignal()
        {
            picTriadIdCheck.Visible = false;
        }
        #endregion ================================================== BEGIN INIT ==============================================

        #region ================================================= BEGIN METHODS  ============================================

        /// <summary>
        /// Linear search by the string form of triadId; returns the first matching row, or null.
        /// </summary>
        private UltraGridRow GetComboRow(int triadId)
        {
            // Stays null when the combo has no rows or no id matches.
            UltraGridRow ret = null;

            for (int i = 0; i < cmbTriadId.Rows.Count; i++) {
                // Example: triadId 5 is compared as "5" against each stored string; the first
                // equal row is returned.
                if ((string)cmbTriadId.Rows[i].Cells[columnName_TriadId].Value == triadId.ToString()) {
                    ret = cmbTriadId.Rows[i];
                    break;
                }
            }

            return ret;
        }

        #endregion =============================================== END METHODS  =============================================

        #region ================================================ BEGIN EVENTS ===============================================

        /// <summary>
        /// Runs on each change of the combo's value. It either takes the active row's id as the
        /// result, or switches the popup to entering a new id, and it sets the Positive command to
        /// match.
        /// </summary>
        private void cmbTriadId_ValueChanged(object sender, EventArgs e)
        {
            // Receives the parsed id; it is used only when parsing succeeds.
            int triadId = -1;

            try {
                // With no active row the handler changes nothing, so the labels, thumbnails and
                // result keep their values.
                if (cmbTriadId.ActiveRow != null) {
                    // Picture cells stay DBNull when the set has no such picture, so only filled
                    // cells are cast to Image.
                    if (cmbTriadId.ActiveRow.Cells[columnName_PicEnabled].Value != DBNull.Value) {
                        // A DBNull cell leaves the picture box as it was, so a thumbnail from the
                        // previously active row can stay on screen.
                        picEnabled.Image = (Image) cmbTriadId.ActiveRow.Cells[columnName_PicEnabled].Value;
                    }
                    if (cmbTriadId.ActiveRow.Cells[columnName_PicDispensing].Value != DBNull.Value) {
                        picDispensing.Image = (Image) cmbTriadId.ActiveRow.Cells[columnName_PicDispensing].Value;
                    }
                    if (cmbTriadId.ActiveRow.Cells[columnName_PicDisabled].Value != DBNull.Value) {
                        picDisabled.Image = (Image) cmbTriadId.ActiveRow.Cells[columnName_PicDisabled].Value;
                    }

                    // The id column holds strings, so the value is parsed back to int before it
                    // becomes ResultTriadId.
                    if (actualMode != TriadRequestPopupMode.AddTriad && int.TryParse((string) cmbTriadId.ActiveRow.Cells[columnName_TriadId].Value, out triadId)) {
                        // Marks the result as an existing id, chosen from the combo.
                        newTriadId = false;

                        // The label caption switches to list the selections that use this id.
                        lblOldSelectionsTitle.Text = LocalizationManager.GetString("SelectionsUsingTriadId") + ":";
                        // The text box is emptied and hidden, since a picked row replaces any
                        // typed id.
                        txtTriadIdValue.Text = "";
                        // Assigned after the text box is cleared, so this id is the last value
                        // this handler writes.
                        resultTriadId = triadId;
                        txtTriadIdValue.Visible = false;
                        HideSignal();

                        lblOldSelectionsValue.Text = "";

                        // Collects the selections whose TriadId equals the chosen id, one-based
                        // and comma separated. Example: SelectionId 0 and 4 on the chosen set give
                        // "1, 5".
                        for (int i = 0; i < selections.Count; i++) {
                            // Compares strings, using the TriadId of each selection turned into
                            // text and the id cell's stored text.
                            if (selections.Selections[i].TriadId.ToString() == (string) cmbTriadId.ActiveRow.Cells[columnName_TriadId].Value) {
                                if (lblOldSelectionsValue.Text != "") {
                                    lblOldSelectionsValue.Text += ", ";
                                }

                                // Adds one to the zero-based SelectionId, the same offset Init
                                // uses for lblSelectionIdValue.
                                lblOldSelectionsValue.Text += (selections.Selections[i].SelectionId + 1).ToString();
                            }
                        }

                        // Positive is enabled directly, without IsTriadIdAcceptable, since a
                        // picked row is an existing id.
                        EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, true));

                    }
                    else {
                        // Branch for AddTriad mode, or for an active row whose id is not an int. The text box is shown
                        // for a new id, ResultTriadId goes back to -1, and Positive stays disabled
                        // until a valid id is typed.
                        newTriadId = true;
                        // The caption switches to list the ids already defined, for the user to
                        // avoid.
                        lblOldSelectionsTitle.Text = LocalizationManager.GetString("TriadIdsAlreadyDefined") + ":";
                        lblOldSelectionsValue.Text = "";

                        // triads holds each distinct id once, in ascending order, as built in
                        // InitCombo. They are listed so the user can see which ids are already
                        // taken.
                        for (int i = 0; i < triads.Count; i++) {
                            if (lblOldSelectionsValue.Text != "") {
                                lblOldSelectionsValue.Text += ", ";
                            }

                            // Example: triads [1, 3, 4] gives "1, 3, 4".
                            lblOldSelectionsValue.Text += triads[i].ToString();
                        }

                        // Shown and emptied so the user starts typing from a blank box; the typed
                        // value then goes through txtTriadIdValue_ValueChanged.
                        txtTriadIdValue.Visible = true;
                        txtTriadIdValue.Text = "";
                        // Set after the text box is cleared, so -1 is the last value this branch
                        // writes.
                        resultTriadId = -1;

                        EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                    }
                }
            }
            catch (Exception ex) {
                // Exceptions are logged and not rethrown, so the combo keeps working after a
                // failure.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs on each change of the text box, including changes the code makes itself, and
        /// recomputes both the result and the Positive state.
        /// </summary>
        private void txtTriadIdValue_ValueChanged(object sender, EventArgs e)
        {
            try {
                // int.TryParse writes 0 when parsing fails, so ResultTriadId reads 0 while the
                // text is empty or non-numeric. The Positive command follows IsTriadIdAcceptable,
                // not this value.
                int.TryParse(txtTriadIdValue.Text, out resultTriadId);
                // IsTriadIdAcceptable also shows or hides the signal icon, so the icon and the
                // command state always come from the same check.
                EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, IsTriadIdAcceptable()));
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Focus goes to the control that drives the result in each mode: the text box in AddTriad,
        /// where the combo is disabled, and the combo otherwise. actualMode must be set by Init
        /// before the control is first shown.
        /// </summary>
        private void TriadRequestPopup_Load(object sender, EventArgs e)
        {
            // Uses the mode last set by Init, or AddTriad if Init has not run.
            try {
                if (actualMode == TriadRequestPopupMode.AddTriad) {
                    txtTriadIdValue.Select();
                }
                else {
                    cmbTriadId.Select();
                }
            }
            catch (Exception ex) { 
                GigaTouchGlobal.WriteException(ex); 
            }
        }

        /// <summary>
        /// Shows the three thumbnail columns only while the list is open; the name columns stay
        /// hidden. AfterCloseUp restores the closed layout.
        /// </summary>
        private void cmbTriadId_BeforeDropDown(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only the three image columns are switched on; hiding the name columns again keeps
            // them out of the list.
            try {
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_TriadId].Hidden           = false;

                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicEnabled].Hidden        = false;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicEnabledName].Hidden    = true;

                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDispensing].Hidden        = false;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDispensingName].Hidden    = true;

                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDisabled].Hidden       = false;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDisabledName].Hidden   = true;
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Restores the closed layout set in FormatCombo, where only the id column is visible in
        /// the combo.
        /// </summary>
        private void cmbTriadId_AfterCloseUp(object sender, EventArgs e)
        {
            // Mirrors BeforeDropDown, so the closed combo shows only the id.
            try {
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_TriadId].Hidden           = false;

                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicEnabled].Hidden        = true;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicEnabledName].Hidden    = true;

                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDispensing].Hidden        = true;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDispensingName].Hidden    = true;

                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDisabled].Hidden       = true;
                cmbTriadId.DisplayLayout.Bands[0].Columns[columnName_PicDisabledName].Hidden   = true;
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// The direct Invoke calls in Init and the handlers throw if no handler is attached; the
        /// exception goes to their catch blocks.
        /// </summary>
        internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;
        /// <summary>
        /// Unlike the direct Invoke calls in this class, the null-conditional makes this a no-op
        /// when no handler is attached, and an exception thrown by a handler is logged instead of
        /// propagated.
        /// </summary>
        internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e) // template for manual management of the raising of the event
        {
            // The ?. operator reads the delegate once, then invokes it only if it is not null.
            try {
                EnablePopupCommand?.Invoke(this, e);
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #endregion =============================================== END EVENTS ==============================================

        #region ================================================ BEGIN DESIGNER ============================================

        /// <summary>
        /// Holds components that take this container, such as the tooltip manager, so they are
        /// disposed with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container first, then lets the base class release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the placeholder texts are replaced by Init and the handlers, and
        /// several grid settings are overridden by FormatCombo. It also wires the events for the
        /// drop-down, both value changes and Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TriadRequestPopup));
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.lblOldSelectionsTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblOldSelectionsValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblSelectionIdTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblDescriptionTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblTriadTitle = new Infragistics.Win.Misc.UltraLabel();
            this.cmbTriadId = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.picTriadIdCheck = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblSelectionIdValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblDescriptionValue = new Infragistics.Win.Misc.UltraLabel();
            this.txtTriadIdValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.picEnabled = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.picDispensing = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.picDisabled = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTriadId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTriadIdValue)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextVAlignAsString = "Middle";
            this.lblTitle.Appearance = appearance1;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(496, 23);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "TITLE";
            this.lblTitle.UseAppStyling = false;
            this.lblTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblInstructions
            // 
            this.lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance2;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 29);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(496, 20);
            this.lblInstructions.TabIndex = 1;
            this.lblInstructions.Text = "INSTRUCTIONS";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblOldSelectionsTitle
            // 
            this.lblOldSelectionsTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextVAlignAsString = "Middle";
            this.lblOldSelectionsTitle.Appearance = appearance3;
            this.lblOldSelectionsTitle.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.lblOldSelectionsTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOldSelectionsTitle.Location = new System.Drawing.Point(8, 160);
            this.lblOldSelectionsTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblOldSelectionsTitle.Name = "lblOldSelectionsTitle";
            this.lblOldSelectionsTitle.Size = new System.Drawing.Size(482, 20);
            this.lblOldSelectionsTitle.TabIndex = 2;
            this.lblOldSelectionsTitle.Text = "Id delle selezioni già presenti nel MMI:";
            this.lblOldSelectionsTitle.UseAppStyling = false;
            this.lblOldSelectionsTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblOldSelectionsValue
            // 
            this.lblOldSelectionsValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.ForeColor = System.Drawing.Color.SteelBlue;
            appearance4.TextVAlignAsString = "Middle";
            this.lblOldSelectionsValue.Appearance = appearance4;
            this.lblOldSelectionsValue.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.lblOldSelectionsValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOldSelectionsValue.Location = new System.Drawing.Point(8, 180);
            this.lblOldSelectionsValue.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblOldSelectionsValue.Name = "lblOldSelectionsValue";
            this.lblOldSelectionsValue.Size = new System.Drawing.Size(482, 50);
            this.lblOldSelectionsValue.TabIndex = 3;
            this.lblOldSelectionsValue.Text = "[00], [01], ";
            this.lblOldSelectionsValue.UseAppStyling = false;
            this.lblOldSelectionsValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblSelectionIdTitle
            // 
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Right";
            appearance5.TextVAlignAsString = "Middle";
            this.lblSelectionIdTitle.Appearance = appearance5;
            this.lblSelectionIdTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblSelectionIdTitle.Location = new System.Drawing.Point(0, 55);
            this.lblSelectionIdTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblSelectionIdTitle.Name = "lblSelectionIdTitle";
            this.lblSelectionIdTitle.Size = new System.Drawing.Size(95, 25);
            this.lblSelectionIdTitle.TabIndex = 4;
            this.lblSelectionIdTitle.Text = "Id selezione:";
            this.lblSelectionIdTitle.UseAppStyling = false;
            this.lblSelectionIdTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblDescriptionTitle
            // 
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.TextHAlignAsString = "Right";
            appearance6.TextVAlignAsString = "Middle";
            this.lblDescriptionTitle.Appearance = appearance6;
            this.lblDescriptionTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescriptionTitle.Location = new System.Drawing.Point(157, 55);
            this.lblDescriptionTitle.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
            this.lblDescriptionTitle.Name = "lblDescriptionTitle";
            this.lblDescriptionTitle.Size = new System.Drawing.Size(105, 25);
            this.lblDescriptionTitle.TabIndex = 4;
            this.lblDescriptionTitle.Text = "Description:";
            this.lblDescriptionTitle.UseAppStyling = false;
            this.lblDescriptionTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTriadTitle
            // 
            appearance7.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance7.TextHAlignAsString = "Right";
            appearance7.TextVAlignAsString = "Middle";
            this.lblTriadTitle.Appearance = appearance7;
            this.lblTriadTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTriadTitle.Location = new System.Drawing.Point(0, 88);
            this.lblTriadTitle.Margin = new System.Windows.Forms.Padding(8, 8, 3, 0);
            this.lblTriadTitle.Name = "lblTriadTitle";
            this.lblTriadTitle.Size = new System.Drawing.Size(95, 29);
            this.lblTriadTitle.TabIndex = 4;
            this.lblTriadTitle.Text = "Id Triade:";
            this.lblTriadTitle.UseAppStyling = false;
            this.lblTriadTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmbTriadId
            // 
            this.cmbTriadId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance8.ForeColor = System.Drawing.Color.SteelBlue;
            this.cmbTriadId.Appearance = appearance8;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            appearance9.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbTriadId.DisplayLayout.Appearance = appearance9;
            this.cmbTriadId.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbTriadId.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance10.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbTriadId.DisplayLayout.GroupByBox.Appearance = appearance10;
            appearance11.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbTriadId.DisplayLayout.GroupByBox.BandLabelAppearance = appearance11;
            this.cmbTriadId.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance12.BackColor2 = System.Drawing.SystemColors.Control;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbTriadId.DisplayLayout.GroupByBox.PromptAppearance = appearance12;
            this.cmbTriadId.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbTriadId.DisplayLayout.MaxRowScrollRegions = 1;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbTriadId.DisplayLayout.Override.ActiveCellAppearance = appearance13;
            appearance14.BackColor = System.Drawing.SystemColors.Highlight;
            appearance14.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbTriadId.DisplayLayout.Override.ActiveRowAppearance = appearance14;
            this.cmbTriadId.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbTriadId.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance15.BackColor = System.Drawing.SystemColors.Window;
            this.cmbTriadId.DisplayLayout.Override.CardAreaAppearance = appearance15;
            appearance16.BorderColor = System.Drawing.Color.Silver;
            appearance16.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbTriadId.DisplayLayout.Override.CellAppearance = appearance16;
            this.cmbTriadId.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbTriadId.DisplayLayout.Override.CellPadding = 0;
            appearance17.BackColor = System.Drawing.SystemColors.Control;
            appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance17.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance17.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbTriadId.DisplayLayout.Override.GroupByRowAppearance = appearance17;
            appearance18.TextHAlignAsString = "Left";
            this.cmbTriadId.DisplayLayout.Override.HeaderAppearance = appearance18;
            this.cmbTriadId.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbTriadId.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            appearance19.BorderColor = System.Drawing.Color.Silver;
            this.cmbTriadId.DisplayLayout.Override.RowAppearance = appearance19;
            this.cmbTriadId.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance20.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbTriadId.DisplayLayout.Override.TemplateAddRowAppearance = appearance20;
            this.cmbTriadId.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbTriadId.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbTriadId.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbTriadId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.cmbTriadId.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbTriadId.Location = new System.Drawing.Point(104, 83);
            this.cmbTriadId.MaxDropDownItems = 5;
            this.cmbTriadId.MaxLength = 128;
            this.cmbTriadId.Name = "cmbTriadId";
            this.cmbTriadId.PreferredDropDownSize = new System.Drawing.Size(300, 300);
            this.cmbTriadId.Size = new System.Drawing.Size(221, 29);
            this.cmbTriadId.TabIndex = 6;
            this.cmbTriadId.Text = "TriadId";
            this.cmbTriadId.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbTriadId.AfterCloseUp += new System.EventHandler(this.cmbTriadId_AfterCloseUp);
            this.cmbTriadId.BeforeDropDown += new System.ComponentModel.CancelEventHandler(this.cmbTriadId_BeforeDropDown);
            this.cmbTriadId.ValueChanged += new System.EventHandler(this.cmbTriadId_ValueChanged);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // picTriadIdCheck
            // 
            this.picTriadIdCheck.BorderShadowColor = System.Drawing.Color.Empty;
            this.picTriadIdCheck.Image = ((object)(resources.GetObject("picTriadIdCheck.Image")));
            this.picTriadIdCheck.Location = new System.Drawing.Point(69, 122);
            this.picTriadIdCheck.Margin = new System.Windows.Forms.Padding(0);
            this.picTriadIdCheck.Name = "picTriadIdCheck";
            this.picTriadIdCheck.Size = new System.Drawing.Size(32, 32);
            this.picTriadIdCheck.TabIndex = 8;
            // 
            // lblSelectionIdValue
            // 
            appearance21.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance21.TextHAlignAsString = "Left";
            appearance21.TextVAlignAsString = "Middle";
            this.lblSelectionIdValue.Appearance = appearance21;
            this.lblSelectionIdValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectionIdValue.Location = new System.Drawing.Point(101, 54);
            this.lblSelectionIdValue.Name = "lblSelectionIdValue";
            this.lblSelectionIdValue.Size = new System.Drawing.Size(50, 27);
            this.lblSelectionIdValue.TabIndex = 9;
            this.lblSelectionIdValue.Text = "selId";
            this.lblSelectionIdValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblDescriptionValue
            // 
            appearance22.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance22.TextHAlignAsString = "Left";
            appearance22.TextVAlignAsString = "Middle";
            this.lblDescriptionValue.Appearance = appearance22;
            this.lblDescriptionValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescriptionValue.Location = new System.Drawing.Point(268, 54);
            this.lblDescriptionValue.Name = "lblDescriptionValue";
            this.lblDescriptionValue.Size = new System.Drawing.Size(222, 28);
            this.lblDescriptionValue.TabIndex = 9;
            this.lblDescriptionValue.Text = "description";
            this.lblDescriptionValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // txtTriadIdValue
            // 
            appearance23.ForeColor = System.Drawing.Color.SteelBlue;
            appearance23.TextHAlignAsString = "Left";
            appearance23.TextVAlignAsString = "Middle";
            this.txtTriadIdValue.Appearance = appearance23;
            this.txtTriadIdValue.AutoSize = false;
            this.txtTriadIdValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.WindowsVista;
            this.txtTriadIdValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtTriadIdValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtTriadIdValue.Location = new System.Drawing.Point(104, 125);
            this.txtTriadIdValue.Name = "txtTriadIdValue";
            this.txtTriadIdValue.Nullable = false;
            this.txtTriadIdValue.Size = new System.Drawing.Size(221, 29);
            this.txtTriadIdValue.TabIndex = 10;
            this.txtTriadIdValue.Text = "ultraTextEditor1";
            this.txtTriadIdValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtTriadIdValue.ValueChanged += new System.EventHandler(this.txtTriadIdValue_ValueChanged);
            // 
            // picEnabled
            // 
            this.picEnabled.BorderShadowColor = System.Drawing.Color.Empty;
            this.picEnabled.BorderStyle = Infragistics.Win.UIElementBorderStyle.WindowsVista;
            this.picEnabled.Location = new System.Drawing.Point(331, 88);
            this.picEnabled.Name = "picEnabled";
            this.picEnabled.Size = new System.Drawing.Size(50, 50);
            this.picEnabled.TabIndex = 11;
            // 
            // picDispensing
            // 
            this.picDispensing.BorderShadowColor = System.Drawing.Color.Empty;
            this.picDispensing.BorderStyle = Infragistics.Win.UIElementBorderStyle.WindowsVista;
            this.picDispensing.Location = new System.Drawing.Point(387, 88);
            this.picDispensing.Name = "picDispensing";
            this.picDispensing.Size = new System.Drawing.Size(50, 50);
            this.picDispensing.TabIndex = 11;
            // 
            // picDisabled
            // 
            this.picDisabled.BorderShadowColor = System.Drawing.Color.Empty;
            this.picDisabled.BorderStyle = Infragistics.Win.UIElementBorderStyle.WindowsVista;
            this.picDisabled.Location = new System.Drawing.Point(443, 88);
            this.picDisabled.Name = "picDisabled";
            this.picDisabled.Size = new System.Drawing.Size(50, 50);
            this.picDisabled.TabIndex = 11;
            // 
            // TriadRequestPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.picDispensing);
            this.Controls.Add(this.picDisabled);
            this.Controls.Add(this.picEnabled);
            this.Controls.Add(this.txtTriadIdValue);
            this.Controls.Add(this.lblDescriptionValue);
            this.Controls.Add(this.lblSelectionIdValue);
            this.Controls.Add(this.picTriadIdCheck);
            this.Controls.Add(this.cmbTriadId);
            this.Controls.Add(this.lblTriadTitle);
            this.Controls.Add(this.lblDescriptionTitle);
            this.Controls.Add(this.lblSelectionIdTitle);
            this.Controls.Add(this.lblOldSelectionsValue);
            this.Controls.Add(this.lblOldSelectionsTitle);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblTitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TriadRequestPopup";
            this.Size = new System.Drawing.Size(496, 230);
            this.Load += new System.EventHandler(this.TriadRequestPopup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.cmbTriadId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTriadIdValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Infragistics.Win.Misc.UltraLabel lblTitle;
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraLabel lblOldSelectionsTitle;
        private Infragistics.Win.Misc.UltraLabel lblOldSelectionsValue;
        private Infragistics.Win.Misc.UltraLabel lblSelectionIdTitle;
        private Infragistics.Win.Misc.UltraLabel lblDescriptionTitle;
        private Infragistics.Win.Misc.UltraLabel lblTriadTitle;
        /// <summary>
        /// Bound to the Triads table by Init; its rows are the lookup source for GetComboRow and
        /// IsTriadIdAcceptable.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbTriadId;
        /// <summary>
        /// Error icon; ShowSignal makes it visible with a new tooltip and HideSignal hides it.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picTriadIdCheck;
        /// <summary>
        /// Owned by the components container, so it is disposed with the control.
        /// </summary>
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.Misc.UltraLabel lblSelectionIdValue;
        private Infragistics.Win.Misc.UltraLabel lblDescriptionValue;
        /// <summary>
        /// Entry box for a new id; every change runs the validation and updates the Positive
        /// command.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtTriadIdValue;
        /// <summary>
        /// This thumbnail box and the other two below are filled from the active row's image cells
        /// in cmbTriadId_ValueChanged, and nothing in the class clears them.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picDispensing;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picDisabled;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picEnabled;

        #endregion ============================================== END DESIGNER =============================================
    }
}
