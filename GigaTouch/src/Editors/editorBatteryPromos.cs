/*
 * A WinForms user control that lists the package's battery promo buttons in an Infragistics grid
 * and writes grid changes back to the package's MMI object. Init reads MMI's parallel lists of
 * ids, enabled flags, picture and label offsets and set bases, and BatteryPromosToDataTable turns
 * them into a DataTable. Init then binds that table, formats the columns and fills the
 * enabled/total count label. Cells cannot be edited in place; a double-click raises RequestEdit,
 * and UpdateRow applies new values for one button id and then passes every row back to MMI through
 * DataTableToBatteryPromos. The grouped flag decides whether rows are reached directly or through
 * the group-by rows' child bands, and the write-back ungroups the grid for the duration of the
 * loop and regroups it afterwards. Most methods catch exceptions, log them through
 * GigaTouchGlobal.WriteException and return a RetCodes value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using GigaTouch.Localization;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Editors.ScreenPreviewer;
using Infragistics.Win;

namespace GigaTouch.Editors {
    /// <summary>
    /// Derives from editorGeneric and overrides AdaptToNewSize and Dispose; the grid, the header
    /// panel and both labels are created in InitializeComponent, which the constructor runs.
    /// </summary>
    public class editorBatteryPromos : editorGeneric {
        /// <summary>
        /// Each constant is used both as a DataTable column name and grid column key and as a
        /// localization key: FormatGrid turns every column Key into its header caption, and
        /// InitTextes looks up columnName_Enabled directly.
        /// </summary>
        public const string columnName_Id = "ButtonId";
        public const string columnName_Enabled = "Enabled";
        /// <summary>
        /// Offset into the picture set; PictureId and PictureIdDisabled are derived from it by
        /// adding the enabled and disabled set bases.
        /// </summary>
        public const string columnName_PictureOffset = "PictureOffset";
        /// <summary>
        /// Absolute picture id, equal to BatteryPromoButtonPictureSetMin plus PictureOffset, so a
        /// base of 200 and an offset of 3 give 202. It is hidden in the grid but read back by
        /// ReloadPictures().
        /// </summary>
        public const string columnName_PictureId = "PictureId";
        /// <summary>
        /// Thumbnail image returned by GetPictureThumb for PictureId and shown in the grid.
        /// </summary>
        public const string columnName_Picture = "Picture";
        /// <summary>
        /// Built from the same offset applied to the disabled set base, so one offset selects a
        /// matching pair of enabled and disabled pictures.
        /// </summary>
        public const string columnName_PictureIdDisabled = "PictureIdDisabled";
        public const string columnName_PictureDisabled = "PictureDisabled";
        /// <summary>
        /// Offset into the label set; TextId is the label set base plus this value, and
        /// ReloadTexts(int) matches rows on that sum.
        /// </summary>
        public const string columnName_TextOffset = "TextOffset";
        public const string columnName_TextId = "TextId";
        /// <summary>
        /// Text returned by GetText for TextId; SetDefaultLanguageId writes an empty string here
        /// when TextId is -1.
        /// </summary>
        public const string columnName_Text = "Text";

        #region Private Variables

        /// <summary>
        /// Tracks whether the grid is in group-by view. Only Group sets it, and only on success.
        /// UpdateRow, the Reload methods and DataTableToBatteryPromos read it to choose between
        /// walking top-level rows and walking the rows under each group.
        /// </summary>
        private bool grouped = false;
        /// <summary>
        /// Last row activated in the grid, set by AfterRowActivate; it stays until another row is
        /// activated and is read by GetSelectedButtonId.
        /// </summary>
        private UltraGridRow lastSelectedRow = null;
        /// <summary>
        /// Written by SetEdited.
        /// </summary>
        private bool settingsEdited = false;
        /// <summary>
        /// Set true by UpdateRow and cleared by SaveBatteryPromosToDatabase;
        /// DataTableToBatteryPromos writes rows back to MMI when it is true, or when its temporary
        /// ungroup succeeded.
        /// </summary>
        private bool edited = false;

        #endregion

        #region Public Properties

        /// <summary>
        /// True while the grid shows rows grouped under the Enabled column; see Group.
        /// </summary>
        public bool Grouped {
            get {
                return grouped;
            }
        }

        /// <summary>
        /// Reports whether UpdateRow has run since the last SaveBatteryPromosToDatabase.
        /// </summary>
        public bool Edited {
            get {
                return edited;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Builds only the child controls; no data is shown until Init is called.
        /// </summary>
        public editorBatteryPromos() {
            InitializeComponent();
        }
        #endregion

        #region Support Methods
        /// <summary>
        /// Inits the editor's level
        /// </summary>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes Init() {
            // Each step runs only while retCode is still Ok, so a failure in InitTextes or
            // InitColors leaves the grid unbound and the count label unchanged.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataTable dt = null;
            try {
                retCode = InitTextes();
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    retCode = InitColors();
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    // Count label written as enabled/total from MMI; with 3 of 5 buttons enabled
                    // it reads "3/5".
                    lblCountValue.Text = GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonEnabledNum.ToString() + "/" + GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonNum.ToString();
                }
                // When the package has no battery promos, dt stays null and the grid below is
                // bound to null, so it shows no rows.
                if (retCode == GigaTouchGlobal.RetCodes.Ok&&GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos) {
                    retCode = BatteryPromosToDataTable(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonIds, 
                                                            GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonEnabled,
                                                            GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin,
                                                            GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili,
                                                            GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureOffset,
                                                            GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonLabelSetMin,
                                                            GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonLabelOffset,
                                                            out dt);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    // Setting DataSource makes the grid build its bands and columns from dt;
                    // FormatGrid then addresses those columns by key.
                    grdBatteryPromos.DataSource = dt;
                    grdBatteryPromos.DataBind();
                    retCode = FormatGrid();
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        //focus to filter row to allow scrolling
                        grdBatteryPromos.Rows.FilterRow.Activate();
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    lblCountValue.Text = GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonEnabledNum.ToString() + "/" + GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonNum.ToString();
                }
            }
            catch (Exception Ex) {
                // The exception is logged and retCode keeps whatever value the last completed step
                // gave it.
                GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Inits the standard labels not strictly related to the package's content
        /// </summary>
        /// <returns>All is going to be good!</returns>
        private GigaTouchGlobal.RetCodes InitTextes() {
            // The title joins three localized strings as "<promos> <enabled>/<count>", matching
            // the enabled/total layout of lblCountValue.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                lblCountTitle.Text = LocalizationManager.GetString("BatteryPromos") + " " + LocalizationManager.GetString(columnName_Enabled) + "/" + LocalizationManager.GetString("Count");
            }
            catch (Exception Ex) {
                // On failure the code returned by WriteException becomes the result, which stops
                // Init before it binds the grid.
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Init this form colours
        /// </summary>
        /// <returns></returns>
        private GigaTouchGlobal.RetCodes InitColors() {
            // Applies the shared header background colour and the standard label style; both
            // labels are passed by ref to StandardizeLabel.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                //Background Colours
                grpHeader.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                //Labels
                GigaTouchGlobal.StandardizeLabel(ref lblCountTitle);
                GigaTouchGlobal.StandardizeLabel(ref lblCountValue);
            }
            catch (Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Converts a collection of BatteryPromo data into a DataTable
        /// </summary>
        /// <param name="pIds">Collection of IDs</param>
        /// <param name="pEnableds">Collection of BatteryPromos' states</param>
        /// <param name="pPictureSetMin">Lower limit of the PictureSet to use</param>
        /// <param name="pPictureSetMinDisabili">Lower limit of the DisabledPictureSet to use</param>
        /// <param name="pPictureOffsets">List of the picture offsets of the BatteryPromos</param>
        /// <param name="pLabelSetMin">Lower limit of the LabelSet to start from</param>
        /// <param name="pLabelOffsets">List of the text offsets of the BatteryPromos</param>
        /// <param name="dt">The converted data</param>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes BatteryPromosToDataTable(List<int> pIds, List<bool> pEnableds, int pPictureSetMin, int pPictureSetMinDisabili, List<int> pPictureOffsets, int pLabelSetMin, List<int> pLabelOffsets, out DataTable dt) {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow newRow = null;
            List<DataColumn>ListOfColumns =  null;
            // dt is assigned before the try, so the out parameter always holds a table object,
            // even if column creation or row filling throws.
            dt = new DataTable();

            try {
                //Create columns and add them to the DataTable
                ListOfColumns = new List<DataColumn>();
                // Column types match the casts used elsewhere: int for ids and offsets, bool for
                // Enabled, Image for thumbnails and string for Text.
                ListOfColumns.Add(new DataColumn(columnName_Id, typeof(int)));
                ListOfColumns.Add(new DataColumn(columnName_Enabled, typeof(bool)));
                ListOfColumns.Add(new DataColumn(columnName_PictureOffset, typeof(int)));
                ListOfColumns.Add(new DataColumn(columnName_PictureId, typeof(int)));
                ListOfColumns.Add(new DataColumn(columnName_Picture, typeof(Image)));
                ListOfColumns.Add(new DataColumn(columnName_PictureIdDisabled, typeof(int)));
                ListOfColumns.Add(new DataColumn(columnName_PictureDisabled, typeof(Image)));
                ListOfColumns.Add(new DataColumn(columnName_TextOffset, typeof(int)));
                ListOfColumns.Add(new DataColumn(columnName_TextId, typeof(int)));
                ListOfColumns.Add(new DataColumn(columnName_Text, typeof(string)));
                dt.Columns.AddRange(ListOfColumns.ToArray());
                ListOfColumns = null;//just to free the memory

                //Populate the rows
                if (
                    pIds != null &&
                    pEnableds != null &&
                    pPictureOffsets != null &&
                    pLabelOffsets != null
                    ) {
                    // The four lists are parallel, and the same index describes one button in
                    // each. Filling stops at the shortest list, so 5 ids with 4 label offsets give
                    // 4 rows. If any list is null, no rows are added and an empty table with all
                    // columns is returned.
                    for (int position = 0; position < pIds.Count && position < pEnableds.Count && position < pPictureOffsets.Count && position < pLabelOffsets.Count; position++) {
                        newRow = dt.NewRow();
                        newRow[columnName_Id] = pIds[position];
                        newRow[columnName_Enabled] = pEnableds[position];
                        newRow[columnName_PictureOffset] = pPictureOffsets[position];
                        // The absolute id is the set base plus the offset, so a base of 200 and an
                        // offset of 2 give 202. The same offset on the disabled base gives the
                        // disabled picture id.
                        newRow[columnName_PictureId] = (pPictureSetMin + pPictureOffsets[position]);
                        // Thumbnails are fetched once here and stored in the row; ReloadPictures
                        // refreshes them later from the stored ids.
                        newRow[columnName_Picture] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(pPictureSetMin + pPictureOffsets[position]);
                        newRow[columnName_PictureIdDisabled] = (pPictureSetMinDisabili + pPictureOffsets[position]);
                        newRow[columnName_PictureDisabled] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(pPictureSetMinDisabili + pPictureOffsets[position]);
                        newRow[columnName_TextOffset] = pLabelOffsets[position];
                        // TextId follows the same base-plus-offset rule as the pictures, and the
                        // shown text is GetText for that id.
                        newRow[columnName_TextId] = (pLabelSetMin + pLabelOffsets[position]);
                        newRow[columnName_Text] = GigaTouchGlobal.CurrentPackage.MMI.GetText(pLabelSetMin + pLabelOffsets[position]);
                        // Rows are added in list order, so each row's ListIndex later equals its
                        // index in the MMI lists, which DataTableToBatteryPromos relies on.
                        dt.Rows.Add(newRow);
                    }
                }
            }
            catch (Exception Ex) {
                GigaTouchGlobal.WriteException(Ex);
            }

            return retCode;
        }
        /// <summary>
        /// Generates a DataTable representing the BatteryPromos available and their states
        /// </summary>
        /// <param name="pSaveOnFile">True if the results will be saved to file, false otherwise</param>
        /// <returns>All is going to be good!</returns>
        private GigaTouchGlobal.RetCodes DataTableToBatteryPromos(bool pSaveOnFile) {
            // Starts at SaveUnnecessary, and rows reach MMI only if retCode becomes Ok, either
            // because Group(false) succeeded or because edited is true. If the grid is ungrouped
            // and unedited, the method returns SaveUnnecessary and leaves MMI and the count label
            // untouched.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.SaveUnnecessary;
            // Byte counter of enabled rows, holding 0 to 255.
            byte countBatteryPromoEnabled = 0;

            bool isGrouped = false;

            try{
                //The following line is to ensure no further editing
                if(grdBatteryPromos.ActiveCell != null&& grdBatteryPromos.ActiveCell.IsInEditMode) {
                    grdBatteryPromos.ActiveCell.EditorResolved.ExitEditMode(true, true);
                }

                //Save the state before going ahead
                isGrouped = grouped;

                //Ungroup in order to access the rows
                if (Grouped) {
                    // The loop reads cells from top-level rows, and in group-by view the top level
                    // holds group rows instead of data rows. A successful ungroup also returns Ok,
                    // which allows the write-back even when edited is false.
                    retCode = Group(false);
                }

                if (edited) {
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }

                if(retCode == GigaTouchGlobal.RetCodes.Ok && grdBatteryPromos.DataSource != null) {
                    // Each row's ListIndex, not its place on screen, identifies the button in MMI,
                    // so a grid sorted by the user still updates the right buttons.
                    for(int i = 0; i < grdBatteryPromos.Rows.Count; i++) {
                        // Writes offsets and the enabled flag back to MMI; pSaveOnFile is passed
                        // through unchanged and is true only when called from
                        // SaveBatteryPromosToDatabase.
                        GigaTouchGlobal.CurrentPackage.MMI.UpdateBatteryPromoOffsets(
                            grdBatteryPromos.Rows[i].ListIndex,
                            (int)grdBatteryPromos.Rows[i].Cells[columnName_PictureOffset].Value,
                            (int)grdBatteryPromos.Rows[i].Cells[columnName_TextOffset].Value,
                            (bool)grdBatteryPromos.Rows[i].Cells[columnName_Enabled].Value,
                            pSaveOnFile
                            );
                        // The same Enabled cell is read again to count ticked rows for the label.
                        if((bool)grdBatteryPromos.Rows[i].Cells[columnName_Enabled].Value) {
                            countBatteryPromoEnabled++;
                        }
                    }
                    // The label is recomputed from the grid rather than taken from MMI's enabled
                    // count, so 2 ticked rows out of 5 buttons show "2/5".
                    lblCountValue.Text = countBatteryPromoEnabled.ToString() + "/" + GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonNum.ToString();
                }
            }
            catch(Exception Ex) {
                GigaTouchGlobal.WriteException(Ex);
            }

            //Restore initial state
            if (isGrouped) {
                // Regrouping runs outside the try, so it happens even when the loop threw; its
                // return code is not used.
                Group(true);
            }

            return retCode;
        }
        /// <summary>
        /// Converts data in the BatteryPromos DataGrid back into a set that can be used to update the database.
        /// </summary>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes SaveBatteryPromosToDatabase() {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                // Passing true asks MMI to save to file as well. edited is then cleared whatever
                // code comes back.
                retCode = DataTableToBatteryPromos(true);
                edited = false;
            }
            catch(Exception Ex) {
                GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        #endregion

        #region Layout Events
        private void grdBatteryPromos_InitializeLayout(object sender, InitializeLayoutEventArgs e) {
            try {
                // Runs whenever the grid raises InitializeLayout.
                InitializeGridLayout();
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        private void grdBatteryPromos_AfterRowActivate(object sender, EventArgs e) {
            try {
                // Stored for GetSelectedButtonId.
                lastSelectedRow = this.grdBatteryPromos.ActiveRow;
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Cells are disabled, so a double-click is how an edit is requested: it raises RequestEdit
        /// to the subscribers.
        /// </summary>
        private void grdBatteryPromos_DoubleClickRow(object sender, DoubleClickRowEventArgs e) {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> messageToShow = null;
            try {
                // RequestEdit is invoked directly here rather than through OnRequestEdit, so a
                // handler exception is caught by this method and leads to the popup below.
                if (RequestEdit != null) {
                    RequestEdit(this, new EventArgs());
                }
            }
            catch (Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            // retCode is Ok unless a handler threw, in which case it holds WriteException's
            // result. The listed codes show nothing, and any other code shows a popup titled with
            // the localized cmdName_EditPosition string.
            switch (retCode) {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.Allow:
                    break;
                case GigaTouchGlobal.RetCodes.Deny:
                    break;
                case GigaTouchGlobal.RetCodes.SaveUnnecessary:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.TestNotPassed:
                    break;
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                case GigaTouchGlobal.RetCodes.FailButTraced:
                    break;
                default:
                    // messageToShow is still null at this point, so the default problem and
                    // solution lines for retCode are always built.
                    if (messageToShow == null || messageToShow.Count == 0) {
                        if (messageToShow == null) {
                            messageToShow = new List<string>();
                        }
                        messageToShow.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        messageToShow.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    }
                    retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, LocalizationManager.GetString("cmdName_EditPosition"), messageToShow, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    messageToShow = null;
                    break;
            }
        }
        #endregion

        #region Generic Methods for the Grid and its columns
        /// <summary>
        /// Set layout initial properties
        /// </summary>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes InitializeGridLayout() {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                // Writes "Initialize" to the trace listeners each time the layout is initialized.
                System.Diagnostics.Trace.Write("Initialize");
                // Applies the shared grid styling, then disables every cell in every band. As a
                // result, cell values change only through UpdateRow and the Reload methods, not
                // through typing.
                retCode = GigaTouchGlobal.StandardizeGrid(ref grdBatteryPromos, true);

                for (int band = 0; band < grdBatteryPromos.DisplayLayout.Bands.Count; band++) {
                    for (int column = 0; column < grdBatteryPromos.DisplayLayout.Bands[band].Columns.Count; column++) {
                        // Disabled cells cannot be entered or edited.
                        grdBatteryPromos.DisplayLayout.Bands[band].Columns[column].CellActivation = Activation.Disabled;
                    }
                }
            }
            catch (Exception Ex) {
                GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Sets generic columns formatting parameters
        /// </summary>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes FormatGrid() {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                for (int band = 0; band < grdBatteryPromos.DisplayLayout.Bands.Count; band++) {
                    for (int column = 0; column < grdBatteryPromos.DisplayLayout.Bands[band].Columns.Count; column++) {
                        // Each header caption is the localization of the column Key, so the
                        // Enabled column shows LocalizationManager.GetString("Enabled").
                        grdBatteryPromos.DisplayLayout.Bands[band].Columns[column].Header.Caption = LocalizationManager.GetString(grdBatteryPromos.DisplayLayout.Bands[band].Columns[column].Key);
                    }
                }
                //Common columns
                grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_Enabled].Hidden = false;
                grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_PictureOffset].Hidden = false;
                // The derived absolute ids stay hidden, and users see ButtonId, Enabled, both
                // offsets, both thumbnails and the text. The hidden id columns remain in the table
                // and are still read by ReloadPictures() and ReloadTexts().
                grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_PictureId].Hidden = true;
                grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_Picture].Hidden = false;
                grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_PictureIdDisabled].Hidden = true;
                grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_PictureDisabled].Hidden = false;
                grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_TextOffset].Hidden = false;
                grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_TextId].Hidden = true;
                grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_Text].Hidden = false;
            }
            catch (Exception Ex) {
                GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Sets the cell's back gradient based on whether or not it has been edited
        /// </summary>
        private void SetCellBackColor(UltraGridCell cell, bool cellIsEdited) {
            // Does nothing for a null cell; otherwise the gradient style is chosen by the edited
            // flag.
            if (cell != null) {
                if (cellIsEdited) {
                    cell.Appearance.BackGradientStyle = GradientStyle.Vertical;
                }
                else {
                    cell.Appearance.BackGradientStyle = (GradientStyle)38;
                }
            }
        }
        #endregion

        #region Standard Stuff for Initialization
        /// <summary>
        /// For each row sets the default language text
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes SetDefaultLanguageId() {
            // Walks the top-level rows and, one level down, the rows of each child band,
            // refreshing each row's text. The first non-Ok result stops the walk and is returned.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try {
                foreach (UltraGridRow Row in grdBatteryPromos.Rows) {
                    retCode = SetDefaultLanguageId(Row);
                    if (retCode != GigaTouchGlobal.RetCodes.Ok) {
                        break;
                    }
                    // Child bands hold nested rows, such as the data rows beneath group rows.
                    if (Row.ChildBands != null) {
                        foreach (UltraGridChildBand Child in Row.ChildBands) {
                            foreach (UltraGridRow ChildRow in Child.Rows) {
                                retCode = SetDefaultLanguageId(ChildRow);
                                if (retCode != GigaTouchGlobal.RetCodes.Ok) {
                                    // This break leaves only the current child band's loop;
                                    // remaining child bands of the same row are still visited
                                    // before the check below stops the outer loop.
                                    break;
                                }
                            }
                        }
                    }
                    if (retCode != GigaTouchGlobal.RetCodes.Ok) {
                        break;
                    }
                }
            }
            catch (Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Sets a row's language to the one currently used for reporting 
        /// </summary>
        /// <param name="pRow">The row to modify</param>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes SetDefaultLanguageId(UltraGridRow pRow) {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int idToTranslate = -1;
            try {
                if (pRow != null) {
                    // A TextId of -1 marks a row with no text and yields an empty string; any
                    // other id is resolved through GetText.
                    idToTranslate = ((int)(pRow.Cells[columnName_TextId].Value));
                    if (idToTranslate == -1) {
                        pRow.Cells[columnName_Text].Value = "";
                    }
                    else {
                        pRow.Cells[columnName_Text].Value = GigaTouchGlobal.CurrentPackage.MMI.GetText(idToTranslate); ;
                    }
                }
            }
            catch (Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Sets a switch on whether or not the parameters displayed by this object have been changed; this will be later use above to determine whether
        /// the changes should be permanently stored to file and used to update the display or the changes will be simply discarded.
        /// </summary>
        /// <param name="pValue">The value of the switch</param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes SetEdited(bool pValue) {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                // Only settingsEdited changes here; the Edited property reports the separate
                // edited field.
                settingsEdited = pValue;
            }
            catch (Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Nothing to adapt when the size changes
        /// </summary>
        public override void AdaptToNewSize() {
        }
        /// <summary>
        /// Groups or ungroups features in the table
        /// </summary>
        /// <param name="stateToSet">The state to set the display with</param>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes Group(bool stateToSet) {
            // Starts at Fail, so an exception returns Fail and leaves grouped unchanged.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            try {
                if (stateToSet) {
                    grdBatteryPromos.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
                    // Adds Enabled to the sorted columns as a group-by column in descending order,
                    // so true rows group ahead of false rows.
                    grdBatteryPromos.DisplayLayout.Bands[0].SortedColumns.Add(grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_Enabled], true, true);
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
                else {
                    // Removing Enabled only when present lets ungrouping run even when Enabled is
                    // not among the sorted columns.
                    if (grdBatteryPromos.DisplayLayout.Bands[0].SortedColumns.Contains(grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_Enabled])) {
                        grdBatteryPromos.DisplayLayout.Bands[0].SortedColumns.Remove(grdBatteryPromos.DisplayLayout.Bands[0].Columns[columnName_Enabled]);
                    }
                    // The view returns to Horizontal only when no other sort column is left. A
                    // user sort on another column keeps the OutlookGroupBy view, while grouped
                    // still becomes false.
                    if (grdBatteryPromos.DisplayLayout.Bands[0].SortedColumns.Count == 0) {
                        grdBatteryPromos.DisplayLayout.ViewStyleBand = ViewStyleBand.Horizontal;
                    }
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
                // Reached only when nothing threw, so grouped tracks the last successful call.
                grouped = stateToSet;
            }
            catch (Exception Ex) {
                GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Gets the Id of the row that has been right-clicked
        /// </summary>
        /// <param name="pClickedPoint">Coordinates of the clicked point</param>
        /// <param name="pResult">The row's Id if retCode is Ok or -1 otherwise</param>
        /// <returns>GigaTouchGlobal.RetCodes.Ok</returns>
        public GigaTouchGlobal.RetCodes GetEditorRightClickedRow(Point pClickedPoint, out int pResult) {
            // pResult starts at -1 and stays there when the point hits no row or the row has no
            // cells.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            Point clientCursorLocation;
            UIElement element = null;
            RowUIElement rowElement = null;

            pResult = -1;
            try {
                // The incoming point is treated as screen coordinates and converted to grid client
                // coordinates. The X and Y returned by MouseUtilities.CorrectGetPosition are then
                // added before hit-testing.
                clientCursorLocation = this.grdBatteryPromos.PointToClient(new Point(pClickedPoint.X, pClickedPoint.Y));
                System.Windows.Point mousePoint_Corrected = MouseUtilities.CorrectGetPosition(new System.Windows.Point(pClickedPoint.X, pClickedPoint.Y));
                element = grdBatteryPromos.DisplayLayout.UIElement.ElementFromPoint(new Point(clientCursorLocation.X + (int)mousePoint_Corrected.X, clientCursorLocation.Y + (int)mousePoint_Corrected.Y));

                rowElement = null;
                if (element != null) {
                    // Hit-testing returns the innermost element, such as a cell or its text, so
                    // climbing parents until a RowUIElement or the root finds the row that
                    // contains it.
                    while (element.GetType() != typeof(RowUIElement) && element.Parent != null) {
                        element = element.Parent;
                    }
                    // If the climb reached the root without meeting a row, no id is returned.
                    if (element.GetType() == typeof(RowUIElement)) {
                        rowElement = (RowUIElement)element;
                        if (rowElement.Row != null && rowElement.Row.Cells.Count > 0) {
                            pResult = ((int)(rowElement.Row.Cells[columnName_Id].Value));
                        }
                    }
                }
            }
            catch (Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Gets the currently selected BatteryPromo Id
        /// </summary>
        /// <param name="pId">The Id for the currently selected BatteryPromo</param>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes GetSelectedButtonId(out int pId) {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            pId = -1;
            try {
                // If no row has been activated yet, pId stays -1 and the code is still Ok.
                if (lastSelectedRow != null) {
                    pId = ((int)(lastSelectedRow.Cells[columnName_Id].Value));
                }
            }
            catch(Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Clears all BatteryPromos information
        /// </summary>
        public void Clear() {
            // Disposes the grid control itself rather than clearing its data source.
            grdBatteryPromos.Dispose();
        }
        /// <summary>
        /// Updates a row when a BatteryPromo is modified and saves the changes to disk
        /// </summary>
        /// <param name="pButtonId">Button Id to update</param>
        /// <param name="pEnabled">State of the Button</param>
        /// <param name="pPictureOffset">Button picture offset</param>
        /// <param name="pTextOffset">Button text (label) offset</param>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes UpdateRow(int pButtonId, bool pEnabled, int pPictureOffset, int pTextOffset) {
            // Every row whose ButtonId equals pButtonId is rewritten, including the derived ids,
            // thumbnails and text, which are computed from MMI's current set bases. A button id
            // that is not in the grid changes no row.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                if (grouped) {
                    //if grouped, the rows to modify are the children of the group rows
                    for (int i = 0; i < grdBatteryPromos.Rows.Count; i++) {//no need to touch first level, it just separates enabled versus disabled BatteryPromos
                        // Group rows expose their data rows through child bands; the search goes
                        // only one level below the group rows.
                        foreach (UltraGridChildBand childSecond in grdBatteryPromos.Rows[i].ChildBands) {
                            if (childSecond != null) {
                                foreach (UltraGridRow childRow in childSecond.Rows) {
                                    if (childRow != null && (int)(childRow.Cells[columnName_Id].Value) == pButtonId) {
                                        childRow.Cells[columnName_Enabled].Value = pEnabled;
                                        childRow.Cells[columnName_PictureOffset].Value = pPictureOffset;
                                        // Picture and text ids are recomputed from the MMI set
                                        // bases, so a base of 200 plus an offset of 4 gives 204.
                                        childRow.Cells[columnName_PictureId].Value = (GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin + pPictureOffset);
                                        childRow.Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin + pPictureOffset);
                                        childRow.Cells[columnName_PictureIdDisabled].Value = (GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili + pPictureOffset);
                                        childRow.Cells[columnName_PictureDisabled].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili + pPictureOffset);
                                        childRow.Cells[columnName_TextOffset].Value = pTextOffset;
                                        childRow.Cells[columnName_TextId].Value = (GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonLabelSetMin + pTextOffset);
                                        childRow.Cells[columnName_Text].Value = GigaTouchGlobal.CurrentPackage.MMI.GetText(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonLabelSetMin + pTextOffset);
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    //if not grouped, just get the row and update it
                    for (int i = 0; i < grdBatteryPromos.Rows.Count; i++) {
                        if ((int)(grdBatteryPromos.Rows[i].Cells[columnName_Id].Value) == pButtonId) {
                            grdBatteryPromos.Rows[i].Cells[columnName_Enabled].Value = pEnabled;
                            grdBatteryPromos.Rows[i].Cells[columnName_PictureOffset].Value = pPictureOffset;
                            grdBatteryPromos.Rows[i].Cells[columnName_PictureId].Value = (GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin + pPictureOffset);
                            grdBatteryPromos.Rows[i].Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin + pPictureOffset);
                            grdBatteryPromos.Rows[i].Cells[columnName_PictureIdDisabled].Value = (GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili + pPictureOffset);
                            grdBatteryPromos.Rows[i].Cells[columnName_PictureDisabled].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili + pPictureOffset);
                            grdBatteryPromos.Rows[i].Cells[columnName_TextOffset].Value = pTextOffset;
                            grdBatteryPromos.Rows[i].Cells[columnName_TextId].Value = (GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonLabelSetMin + pTextOffset);
                            grdBatteryPromos.Rows[i].Cells[columnName_Text].Value = GigaTouchGlobal.CurrentPackage.MMI.GetText(GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonLabelSetMin + pTextOffset);
                        }
                    }
                }
                //Finally, save changes to disk
                retCode = DataTableToBatteryPromos(false);
                // SaveUnnecessary means no row was written back, and it is reported as Ok. edited
                // is set only after this call, so the first update of an ungrouped grid gets
                // SaveUnnecessary here. Later updates, or any update while grouped, write all rows
                // back to MMI without saving to file.
                if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) {
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
                // Marks unsaved changes until SaveBatteryPromosToDatabase clears the flag.
                edited = true;
            }
            catch(Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Reloads a given textId and updates the display
        /// </summary>
        /// <param name="pTextOffset">Offset of the text to reload</param>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes ReloadTexts(int pTextOffset) {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Rows are matched on the absolute TextId, so a label base of 100 and an offset of 7
            // match rows whose TextId is 107. The sum is computed outside the try, so
            // CurrentPackage.MMI must be available or the exception reaches the caller.
            int textIdToModify = GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonLabelSetMin + pTextOffset;
            try {
                if (grouped) {
                    //if grouped, the rows to modify are the children of the group rows
                    for (int i = 0; i < grdBatteryPromos.Rows.Count; i++) {//no need to touch first level, it just separates enabled versus disabled BatteryPromos
                        foreach (UltraGridChildBand childSecond in grdBatteryPromos.Rows[i].ChildBands) {
                            if (childSecond != null) {
                                foreach (UltraGridRow childRow in childSecond.Rows) {
                                    // Several rows can share a text id, and each match is
                                    // refreshed.
                                    if (childRow != null && ((int)(childRow.Cells[columnName_TextId].Value)) == textIdToModify) {
                                        childRow.Cells[columnName_Text].Value = GigaTouchGlobal.CurrentPackage.MMI.GetText(textIdToModify);
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    //if not grouped, just get the row and update it
                    for (int i = 0; i < grdBatteryPromos.Rows.Count; i++) {
                        if ((int)(grdBatteryPromos.Rows[i].Cells[columnName_TextId].Value) == textIdToModify) {
                            grdBatteryPromos.Rows[i].Cells[columnName_Text].Value = GigaTouchGlobal.CurrentPackage.MMI.GetText(textIdToModify);
                        }
                    }
                }
                //Finally, save changes to disk
                retCode = DataTableToBatteryPromos(false);
                // Rows are then written back to MMI under the same edited/grouped rule as
                // UpdateRow, but edited itself is not changed here.
                if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) {
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch(Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Reloads all texts and updates the display
        /// </summary>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes ReloadTexts() {
            // Refreshes every row's text from its stored TextId; unlike the single-offset
            // overload, it does not write rows back to MMI.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                if (grouped) {
                    //if grouped, the rows to modify are the children of the group rows
                    for (int i = 0; i < grdBatteryPromos.Rows.Count; i++) {//no need to touch first level, it just separates enabled versus disabled BatteryPromos
                        foreach (UltraGridChildBand childSecond in grdBatteryPromos.Rows[i].ChildBands) {
                            if (childSecond != null) {
                                foreach (UltraGridRow childRow in childSecond.Rows) {
                                    if (childRow != null) {
                                        childRow.Cells[columnName_Text].Value = GigaTouchGlobal.CurrentPackage.MMI.GetText((int)(childRow.Cells[columnName_TextId].Value));
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    //if not grouped, just get the row and update it
                    for (int i = 0; i < grdBatteryPromos.Rows.Count; i++) {
                        grdBatteryPromos.Rows[i].Cells[columnName_Text].Value = GigaTouchGlobal.CurrentPackage.MMI.GetText((int)(grdBatteryPromos.Rows[i].Cells[columnName_TextId].Value));
                    }
                }
            }
            catch (Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Reloads a given picture and updates the display
        /// </summary>
        /// <param name="pPictureOffset">Index of the image to reload</param>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes ReloadPictures(int pPictureOffset) {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Both ids come from one offset, so bases of 200 and 300 with an offset of 5 give 205
            // and 305. As in ReloadTexts(int), these MMI reads happen outside the try.
            int pictureIdToModify = GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMin + pPictureOffset;
            int pictureIdDisabledToModify = GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili + pPictureOffset;
            try {
                if (grouped) {
                    //if grouped, the rows to modify are the children of the group rows
                    for (int i = 0; i < grdBatteryPromos.Rows.Count; i++) {//no need to touch first level, it just separates enabled versus disabled BatteryPromos
                        foreach (UltraGridChildBand childSecond in grdBatteryPromos.Rows[i].ChildBands) {
                            if (childSecond != null) {
                                foreach (UltraGridRow childRow in childSecond.Rows) {
                                    // Rows are matched on PictureOffset rather than on the
                                    // absolute id, and both the enabled and disabled thumbnails
                                    // are replaced.
                                    if (childRow != null && ((int)(childRow.Cells[columnName_PictureOffset].Value)) == pPictureOffset) {
                                        childRow.Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(pictureIdToModify);
                                        childRow.Cells[columnName_PictureDisabled].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(pictureIdDisabledToModify);
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    //if not grouped, just get the row and update it
                    for (int i = 0; i < grdBatteryPromos.Rows.Count; i++) {
                        if ((int)(grdBatteryPromos.Rows[i].Cells[columnName_PictureOffset].Value) == pPictureOffset) {
                            grdBatteryPromos.Rows[i].Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(pictureIdToModify);
                            grdBatteryPromos.Rows[i].Cells[columnName_PictureDisabled].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(pictureIdDisabledToModify);
                        }
                    }
                }
                //Finally, save changes to disk
                retCode = DataTableToBatteryPromos(false);
                // Same write-back rule as UpdateRow; SaveUnnecessary is reported as Ok.
                if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) {
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        /// <summary>
        /// Reloads all pictures and updates the display
        /// </summary>
        /// <returns>All is going to be good!</returns>
        public GigaTouchGlobal.RetCodes ReloadPictures() {
            // Re-fetches both thumbnails from the PictureId and PictureIdDisabled values stored in
            // each row, so those hidden columns must stay in the table; nothing is written back to
            // MMI.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                if (grouped) {
                    //if grouped, the rows to modify are the children of the group rows
                    for (int i = 0; i < grdBatteryPromos.Rows.Count; i++) {//no need to touch first level, it just separates enabled versus disabled BatteryPromos
                        foreach (UltraGridChildBand childSecond in grdBatteryPromos.Rows[i].ChildBands) {
                            if (childSecond != null) {
                                foreach (UltraGridRow childRow in childSecond.Rows) {
                                    if (childRow != null) {
                                        childRow.Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb((int)(childRow.Cells[columnName_PictureId].Value));
                                        childRow.Cells[columnName_PictureDisabled].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb((int)(childRow.Cells[columnName_PictureIdDisabled].Value));
                                    }
                                }
                            }
                        }
                    }
                }
                else {
                    //if not grouped, just get the row and update it
                    for (int i = 0; i < grdBatteryPromos.Rows.Count; i++) {
                        grdBatteryPromos.Rows[i].Cells[columnName_Picture].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb((int)(grdBatteryPromos.Rows[i].Cells[columnName_PictureId].Value));
                        grdBatteryPromos.Rows[i].Cells[columnName_PictureDisabled].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb((int)(grdBatteryPromos.Rows[i].Cells[columnName_PictureIdDisabled].Value));
                    }
                }
            }
            catch (Exception Ex) {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }
        #endregion

        #region Events and Event Handlers
        /// <summary>
        /// Raised by grdBatteryPromos_DoubleClickRow.
        /// </summary>
        public event EventHandler<System.EventArgs> RequestEdit;
        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call does not cause a null invocation. Handler exceptions are logged, not
        /// rethrown.
        /// </summary>
        public virtual void OnRequestEdit(EventArgs e) {
            try {
                EventHandler<EventArgs> handler = RequestEdit;
                if (handler != null) {
                    handler(this, e);
                }
            }
            catch (Exception Ex) {
                GigaTouchGlobal.WriteException(Ex);
            }
        }
        public event EventHandler<System.EventArgs> RequestGroup;
        /// <summary>
        /// Follows the same pattern as OnRequestEdit: copy the delegate, check for null, invoke it
        /// and log any exception; the next three raisers do the same.
        /// </summary>
        public virtual void OnRequestGroup(EventArgs e) {
            try {
                EventHandler<EventArgs> handler = RequestGroup;
                if (handler != null) {
                    handler(this, e);
                }
            }
            catch (Exception Ex) {
                GigaTouchGlobal.WriteException(Ex);
            }
        }
        public event EventHandler<System.EventArgs> RequestUngroup;
        public virtual void OnRequestUngroup(EventArgs e) {
            try {
                EventHandler<EventArgs> handler = RequestUngroup;
                if (handler != null) {
                    handler(this, e);
                }
            }
            catch (Exception Ex) {
                GigaTouchGlobal.WriteException(Ex);
            }
        }
        public event EventHandler<EditorObjectValueChangedEventArgs> EditorObjectValueChanged;
        public virtual void OnEditorObjectValueChanged(EditorObjectValueChangedEventArgs e) {
            try {
                EventHandler<EditorObjectValueChangedEventArgs> handler = EditorObjectValueChanged;
                if (handler != null) {
                    handler(this, e);
                }
            }
            catch (Exception Ex) {
                GigaTouchGlobal.WriteException(Ex);
            }
        }
        public event EventHandler<EditorRowRightClickedEventArgs> EditorRowRightClick;
        public virtual void OnEditorRowRightClick(EditorRowRightClickedEventArgs e) {
            try {
                EventHandler<EditorRowRightClickedEventArgs> handler = EditorRowRightClick;
                if (handler != null) {
                    handler(this, e);
                }
            }
            catch (Exception Ex) {
                GigaTouchGlobal.WriteException(Ex);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Container for designer components, disposed together with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdBatteryPromos;
        /// <summary>
        /// Header strip docked to the top, above the grid.
        /// </summary>
        private Infragistics.Win.Misc.UltraPanel grpHeader;
        /// <summary>
        /// Left-docked panel inside grpHeader that holds both count labels.
        /// </summary>
        private Infragistics.Win.Misc.UltraPanel grpId;
        /// <summary>
        /// Shows enabled/total, written by Init and by DataTableToBatteryPromos.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblCountValue;
        private Infragistics.Win.Misc.UltraLabel lblCountTitle;

        /// <summary>
        /// Disposes the designer container when disposing managed resources, then lets the base
        /// control dispose itself.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a 30-pixel header panel docked to the top holds a 500-pixel panel
        /// with the right-aligned title label and the count label, and the grid fills the rest. The
        /// grid starts in OutlookGroupBy view, and header clicks sort on several columns. Its
        /// InitializeLayout, AfterRowActivate and DoubleClickRow events are wired to the handlers
        /// above. Layout is suspended while the controls are configured and resumed at the end.
        /// </summary>
        private void InitializeComponent() {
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
            this.grdBatteryPromos = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grpHeader = new Infragistics.Win.Misc.UltraPanel();
            this.grpId = new Infragistics.Win.Misc.UltraPanel();
            this.lblCountValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblCountTitle = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.grdBatteryPromos)).BeginInit();
            this.grpHeader.ClientArea.SuspendLayout();
            this.grpHeader.SuspendLayout();
            this.grpId.ClientArea.SuspendLayout();
            this.grpId.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdBatteryPromos
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdBatteryPromos.DisplayLayout.Appearance = appearance1;
            this.grdBatteryPromos.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdBatteryPromos.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdBatteryPromos.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdBatteryPromos.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdBatteryPromos.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdBatteryPromos.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdBatteryPromos.DisplayLayout.MaxColScrollRegions = 1;
            this.grdBatteryPromos.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdBatteryPromos.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdBatteryPromos.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdBatteryPromos.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdBatteryPromos.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdBatteryPromos.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdBatteryPromos.DisplayLayout.Override.CellAppearance = appearance8;
            this.grdBatteryPromos.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdBatteryPromos.DisplayLayout.Override.CellPadding = 0;
            this.grdBatteryPromos.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.RowAndCell;
            appearance9.BackColor = System.Drawing.Color.SteelBlue;
            appearance9.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop37;
            appearance9.ForeColor = System.Drawing.Color.Snow;
            this.grdBatteryPromos.DisplayLayout.Override.FilterRowAppearance = appearance9;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.grdBatteryPromos.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.grdBatteryPromos.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.grdBatteryPromos.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdBatteryPromos.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.grdBatteryPromos.DisplayLayout.Override.RowAppearance = appearance12;
            this.grdBatteryPromos.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdBatteryPromos.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.TemplateAddRow;
            this.grdBatteryPromos.DisplayLayout.Override.SpecialRowSeparatorHeight = 5;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdBatteryPromos.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.grdBatteryPromos.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdBatteryPromos.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdBatteryPromos.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdBatteryPromos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdBatteryPromos.Location = new System.Drawing.Point(0, 30);
            this.grdBatteryPromos.Name = "grdBatteryPromos";
            this.grdBatteryPromos.Size = new System.Drawing.Size(640, 450);
            this.grdBatteryPromos.TabIndex = 0;
            this.grdBatteryPromos.Text = "ultraGrid1";
            this.grdBatteryPromos.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdBatteryPromos_InitializeLayout);
            this.grdBatteryPromos.AfterRowActivate += new System.EventHandler(this.grdBatteryPromos_AfterRowActivate);
            this.grdBatteryPromos.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grdBatteryPromos_DoubleClickRow);
            // 
            // grpHeader
            // 
            // 
            // grpHeader.ClientArea
            // 
            this.grpHeader.ClientArea.Controls.Add(this.grpId);
            this.grpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpHeader.Location = new System.Drawing.Point(0, 0);
            this.grpHeader.Name = "grpHeader";
            this.grpHeader.Size = new System.Drawing.Size(640, 30);
            this.grpHeader.TabIndex = 1;
            // 
            // grpId
            // 
            // 
            // grpId.ClientArea
            // 
            this.grpId.ClientArea.Controls.Add(this.lblCountValue);
            this.grpId.ClientArea.Controls.Add(this.lblCountTitle);
            this.grpId.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpId.Location = new System.Drawing.Point(0, 0);
            this.grpId.Name = "grpId";
            this.grpId.Size = new System.Drawing.Size(500, 30);
            this.grpId.TabIndex = 4;
            // 
            // lblCountValue
            // 
            appearance14.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance14.TextHAlignAsString = "Left";
            appearance14.TextVAlignAsString = "Middle";
            this.lblCountValue.Appearance = appearance14;
            this.lblCountValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCountValue.Location = new System.Drawing.Point(400, 0);
            this.lblCountValue.Name = "lblCountValue";
            this.lblCountValue.Size = new System.Drawing.Size(100, 30);
            this.lblCountValue.TabIndex = 1;
            this.lblCountValue.Text = "Count value";
            this.lblCountValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblCountTitle
            // 
            appearance15.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance15.TextHAlignAsString = "Right";
            appearance15.TextVAlignAsString = "Middle";
            this.lblCountTitle.Appearance = appearance15;
            this.lblCountTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCountTitle.Location = new System.Drawing.Point(0, 0);
            this.lblCountTitle.Name = "lblCountTitle";
            this.lblCountTitle.Size = new System.Drawing.Size(400, 30);
            this.lblCountTitle.TabIndex = 0;
            this.lblCountTitle.Text = "Enabled/Count";
            this.lblCountTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // editorBatteryPromos
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Lavender;
            this.Controls.Add(this.grdBatteryPromos);
            this.Controls.Add(this.grpHeader);
            this.Name = "editorBatteryPromos";
            ((System.ComponentModel.ISupportInitialize)(this.grdBatteryPromos)).EndInit();
            this.grpHeader.ClientArea.ResumeLayout(false);
            this.grpHeader.ResumeLayout(false);
            this.grpId.ClientArea.ResumeLayout(false);
            this.grpId.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
