/*
 * Shows a list of database issues in a grid and lets the user choose, for each row, whether to do
 * nothing or remove the faulty detail. Init stores the caller's list, localizes and styles the
 * controls, fills the bulk-action combo and the grid, then applies the visibility filter through
 * the checkbox handler. The grid is the working copy: the Set button writes the combo's action
 * into the Action cell of each row, and Save rebuilds Issues from the rows and sets
 * AtLeastAnAction. While the checkbox is unchecked, only rows whose status is greater than 40 pass
 * the filter.
 */
using GigaTouch.Localization;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GigaTouch.PopupScreen
{
    public partial class DatabaseIssuesPopup : UserControl
    {
        /// <summary>
        /// Column keys are also localization keys: the header loops pass each column Key to
        /// LocalizationManager.GetString. columnName_Action and columnName_Name are used by both
        /// the combo table and the grid table.
        /// </summary>
        const string columnName_ElementType = "Type";
        const string columnName_ElementTypeString = "TypeString";
        const string columnName_ElementCode = "ElementCode";
        const string columnName_Name = "ElementName";
        const string columnName_Details = "Details";
        const string columnName_DetailCode = "DetailCode";
        const string columnName_Issue = "Status";
        const string columnName_IssueDescription = "StatusDescription";
        const string columnName_IssuePicture = "StatusPicture";
        const string columnName_Action = "Action";

        /// <summary>
        /// Set by Init to the caller's list and replaced by Save with new DatabaseIssue objects
        /// read back from the grid rows. cmdAllTo_Click does nothing while it is null.
        /// </summary>
        public List<DatabaseIssue> Issues;
        /// <summary>
        /// Written only by Save. It is true when at least one row that passes the current filter
        /// has an action other than DoNothing.
        /// </summary>
        public bool AtLeastAnAction;

        /// <summary>
        /// Reflects the checkbox state, so a caller can read it and pass it back to Init the next
        /// time the popup opens.
        /// </summary>
        public bool ShowInactiveIssues
        {
            get { return chkShowInactives.Checked; }
        }

        public DatabaseIssuesPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns Ok unless an exception reaches the catch. The return codes of ActionsToCombo and
        /// IssuesToGrid are not checked. Both tables must be built before the filter step, because
        /// the handler addresses the Status column of band 0.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(List<DatabaseIssue> pIssues, bool pShowInactives)
        {
            GigaTouchGlobal.RetCodes aReturn = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                Clear();

                Issues = pIssues;
                InitTextes();
                InitColors();
                ActionsToCombo();
                IssuesToGrid();
                // Assigning Checked raises CheckedChanged only when the value differs. Otherwise
                // the handler is called directly, so the freshly bound grid always receives the
                // filter that matches pShowInactives.
                if (chkShowInactives.Checked != pShowInactives)
                {
                    chkShowInactives.Checked = pShowInactives;
                }
                else
                {
                    chkShowInactives_CheckedChanged(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                aReturn = GigaTouchGlobal.WriteException(ex);
            }
            return aReturn;
        }

        /// <summary>
        /// Replaces the designer's placeholder texts, such as "INSTRUCTIONS", with localized
        /// strings. The label gets ": " appended after the localized text.
        /// </summary>
        private void InitTextes()
        {
            lblInstructions.Text = LocalizationManager.GetString("DatabaseIssuesInstructions");
            chkShowInactives.Text = LocalizationManager.GetString("ShowVisibilityIssues");

            lblAllTo.Text = LocalizationManager.GetString("SetAllActions") + ": ";
            cmdAllTo.Text = LocalizationManager.GetString("SET");
        }

        /// <summary>
        /// Hands each control by ref to the shared styling helpers, so they match the rest of the
        /// application.
        /// </summary>
        private void InitColors()
        {
            GigaTouchGlobal.StandardizeTitleLabel(ref lblInstructions);
            GigaTouchGlobal.StandardizeLabel(ref lblAllTo);

            GigaTouchGlobal.StandardizePanel(ref grpOptions);
            GigaTouchGlobal.StandardizeButton(ref cmdAllTo, GigaTouchGlobal.StandardButtonType.TextOnly);
        }

        /// <summary>
        /// Builds a two-row table of (enum value, localized name) for the bulk-action combo. These
        /// rows must match the "Actions" value list items in IssuesToGrid; a new solution has to be
        /// added in both places. Exceptions are logged, and the method then returns the last code
        /// it obtained.
        /// </summary>
        public GigaTouchGlobal.RetCodes ActionsToCombo()
        {
            GigaTouchGlobal.RetCodes aReturn = GigaTouchGlobal.RetCodes.Ok;
            DataRow aNewRow = null;
            List<DataColumn> columnsList = null;
            DataTable aTable = new DataTable();
            try
            {
                columnsList = new List<DataColumn>();
                columnsList.Add(new DataColumn(columnName_Action, typeof(GigaTouchGlobal.DatabaseElementSolution)));
                columnsList.Add(new DataColumn(columnName_Name, typeof(string)));
                aTable.Columns.AddRange(columnsList.ToArray());
                columnsList = null;

                aNewRow = aTable.NewRow();
                aNewRow[columnName_Action] = GigaTouchGlobal.DatabaseElementSolution.DoNothing;
                aNewRow[columnName_Name] = LocalizationManager.GetString(GigaTouchGlobal.DatabaseElementSolution.DoNothing.ToString());
                aTable.Rows.Add(aNewRow);

                aNewRow = aTable.NewRow();
                aNewRow[columnName_Action] = GigaTouchGlobal.DatabaseElementSolution.RemoveFaultyDetail;
                aNewRow[columnName_Name] = LocalizationManager.GetString(GigaTouchGlobal.DatabaseElementSolution.RemoveFaultyDetail.ToString());
                aTable.Rows.Add(aNewRow);

                // Clearing DataSource first forces a full rebind, so calling Init again rebuilds
                // the combo from the new table.
                cmbAllTo.DataSource = null;
                cmbAllTo.DataSource = aTable;
                cmbAllTo.DataBind();

                // The method's result is the helper's return code, not the result of the steps
                // that follow.
                aReturn = GigaTouchGlobal.StandardizeCombo(ref cmbAllTo, true, false);

                // Restores right docking after the styling call, so the combo stays between
                // lblAllTo and cmdAllTo in the options bar.
                cmbAllTo.Dock = DockStyle.Right;

                cmbAllTo.DisplayLayout.Bands[0].Columns[columnName_Action].CellActivation = Activation.NoEdit;
                cmbAllTo.DisplayLayout.Bands[0].Columns[columnName_Name].CellActivation = Activation.NoEdit;
                for (int iBand = 0; iBand < cmbAllTo.DisplayLayout.Bands.Count; iBand++)
                {
                    for (int iColumn = 0; iColumn < cmbAllTo.DisplayLayout.Bands[iBand].Columns.Count; iColumn++)
                    {
                        // Example: the column keyed "ElementName" gets the caption
                        // GetString("ElementName").
                        cmbAllTo.DisplayLayout.Bands[iBand].Columns[iColumn].Header.Caption = LocalizationManager.GetString(cmbAllTo.DisplayLayout.Bands[iBand].Columns[iColumn].Key);
                    }
                }
                // The enum column stays in each row but is hidden with zero width. DisplayMember
                // shows the localized name, while cmdAllTo_Click reads the enum from the hidden
                // Action cell.
                cmbAllTo.DisplayLayout.Bands[0].Columns[columnName_Action].Hidden = true;
                cmbAllTo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;

                cmbAllTo.DisplayLayout.Bands[0].Columns[columnName_Action].Width = 0;
                cmbAllTo.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 120;

                cmbAllTo.DisplayMember = columnName_Name;
                // Preselects the first row (DoNothing), so ActiveRow is not null when Set is
                // clicked.
                cmbAllTo.ActiveRow = cmbAllTo.Rows[0];
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return aReturn;
        }

        /// <summary>
        /// Builds a ten-column table with one row per issue, in list order. When Issues is null,
        /// the grid is bound with its columns and no rows. Hidden columns keep the raw enums (Type,
        /// Status) and Details, so Save and the status filter can read them back. The return code
        /// follows the same pattern as ActionsToCombo.
        /// </summary>
        public GigaTouchGlobal.RetCodes IssuesToGrid()
        {
            GigaTouchGlobal.RetCodes aReturn = GigaTouchGlobal.RetCodes.Ok;
            DataRow aNewRow = null;
            List<DataColumn> columnsList = null;
            DataTable aTable = new DataTable();
            try
            {
                columnsList = new List<DataColumn>();
                columnsList.Add(new DataColumn(columnName_ElementType, typeof(GigaTouchGlobal.PackageContentType)));
                columnsList.Add(new DataColumn(columnName_ElementTypeString, typeof(string)));
                columnsList.Add(new DataColumn(columnName_ElementCode, typeof(string)));
                columnsList.Add(new DataColumn(columnName_Name, typeof(string)));
                columnsList.Add(new DataColumn(columnName_DetailCode, typeof(string)));
                columnsList.Add(new DataColumn(columnName_Details, typeof(string)));
                columnsList.Add(new DataColumn(columnName_Issue, typeof(GigaTouchGlobal.DatabaseElementStatus)));
                columnsList.Add(new DataColumn(columnName_IssuePicture, typeof(Image)));
                columnsList.Add(new DataColumn(columnName_IssueDescription, typeof(string)));
                columnsList.Add(new DataColumn(columnName_Action, typeof(GigaTouchGlobal.DatabaseElementSolution)));
                aTable.Columns.AddRange(columnsList.ToArray());
                columnsList = null;

                if (Issues != null)
                {
                    for (int i = 0; i < Issues.Count; i++)
                    {
                        aNewRow = aTable.NewRow();
                        aNewRow[columnName_ElementType] = Issues[i].Type;
                        aNewRow[columnName_ElementTypeString] = Issues[i].TypeString;
                        aNewRow[columnName_ElementCode] = Issues[i].ElementCode;
                        aNewRow[columnName_Name] = Issues[i].Name;
                        aNewRow[columnName_DetailCode] = Issues[i].DetailCode;
                        aNewRow[columnName_Details] = Issues[i].Details;
                        aNewRow[columnName_Issue] = Issues[i].Status;
                        // The picture and the localized description are both derived from Status.
                        // Status.ToString() serves as the resource key, the same way the action
                        // names are looked up.
                        aNewRow[columnName_IssuePicture] = GigaTouchGlobal.GetDatabaseElementStatusPicture(Issues[i].Status);
                        aNewRow[columnName_IssueDescription] = LocalizationManager.GetString(Issues[i].Status.ToString());
                        aNewRow[columnName_Action] = Issues[i].Action;

                        aTable.Rows.Add(aNewRow);
                    }
                }

                // Clearing DataSource first forces a full rebind, as with the combo.
                grdIssues.DataSource = null;
                grdIssues.DataSource = aTable;
                grdIssues.DataBind();

                // The grid helper's return code is what this method returns.
                aReturn = GigaTouchGlobal.StandardizeGrid(ref grdIssues, true, true);

                grdIssues.DisplayLayout.Bands[0].Columns[columnName_ElementType].CellActivation = Activation.NoEdit;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_ElementTypeString].CellActivation = Activation.NoEdit;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_ElementCode].CellActivation = Activation.NoEdit;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Name].CellActivation = Activation.NoEdit;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_DetailCode].CellActivation = Activation.NoEdit;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Details].CellActivation = Activation.NoEdit;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Issue].CellActivation = Activation.NoEdit;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_IssuePicture].CellActivation = Activation.NoEdit;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_IssueDescription].CellActivation = Activation.NoEdit;
                // Action is the only editable column, and its background is tinted to show that.
                // The other nine columns are read-only.
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Action].CellActivation = Activation.AllowEdit;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Action].CellAppearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Action].CellAppearance.BackColor2 = GigaTouchGlobal.colorBack1_Standard_Available;
                
                for (int iBand = 0; iBand < grdIssues.DisplayLayout.Bands.Count; iBand++)
                {
                    for (int iColumn = 0; iColumn < grdIssues.DisplayLayout.Bands[iBand].Columns.Count; iColumn++)
                    {
                        grdIssues.DisplayLayout.Bands[iBand].Columns[iColumn].Header.Caption = LocalizationManager.GetString(grdIssues.DisplayLayout.Bands[iBand].Columns[iColumn].Key);
                    }
                }
                // Type, Details and Status are hidden but remain in the row cells. Save reads all
                // three, and the checkbox filter works on the hidden Status column.
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_ElementType].Hidden = true;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_ElementTypeString].Hidden = false;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_ElementCode].Hidden = false;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_DetailCode].Hidden = false;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Details].Hidden = true;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Issue].Hidden = true;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_IssuePicture].Hidden = false;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_IssueDescription].Hidden = false;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Action].Hidden = false;

                grdIssues.DisplayLayout.Bands[0].Columns[columnName_ElementType].Width = 0;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_ElementTypeString].Width = 40;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_ElementCode].Width = 30;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 50;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Details].Width = 0;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_DetailCode].Width = 30;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Issue].Width = 0;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_IssuePicture].Width = 30;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_IssueDescription].Width = 80;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Action].Width = 80;

                // The value list is created only if the layout lacks it, and it is cleared before
                // refilling, so repeated Init calls do not duplicate items. Each cell stores the
                // enum value and displays the matching localized text.
                if (!grdIssues.DisplayLayout.ValueLists.Exists("Actions"))
                {
                    grdIssues.DisplayLayout.ValueLists.Add("Actions");
                }
                grdIssues.DisplayLayout.ValueLists["Actions"].ValueListItems.Clear();
                grdIssues.DisplayLayout.ValueLists["Actions"].ValueListItems.Add(GigaTouchGlobal.DatabaseElementSolution.DoNothing, LocalizationManager.GetString(GigaTouchGlobal.DatabaseElementSolution.DoNothing.ToString()));
                grdIssues.DisplayLayout.ValueLists["Actions"].ValueListItems.Add(GigaTouchGlobal.DatabaseElementSolution.RemoveFaultyDetail, LocalizationManager.GetString(GigaTouchGlobal.DatabaseElementSolution.RemoveFaultyDetail.ToString()));
                grdIssues.DisplayLayout.ValueLists["Actions"].DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayTextAndPicture;
                grdIssues.DisplayLayout.Bands[0].Columns[columnName_Action].ValueList = grdIssues.DisplayLayout.ValueLists["Actions"];
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
            return aReturn;
        }

        /// <summary>
        /// Rebuilds Issues from grid rows, in row order, with each user-chosen action. The original
        /// DatabaseIssue objects are not modified. An exception stops the loop, leaves Issues
        /// partly filled, and becomes the return code.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save()
        {
            GigaTouchGlobal.RetCodes aReturn = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.DatabaseElementSolution aResAction = GigaTouchGlobal.DatabaseElementSolution.DoNothing;
            GigaTouchGlobal.DatabaseElementStatus aIssue = GigaTouchGlobal.DatabaseElementStatus.Available;

            try
            {
                // Reset before the loop, so a previous Save cannot leave it set.
                AtLeastAnAction = false;

                Issues = new List<DatabaseIssue>();
                for (int i = 0; i < grdIssues.Rows.Count; i++)
                {
                    // Status and Action must hold enum values here, or the cast throws. DetailCode
                    // and Details are read with as, so an empty DBNull cell becomes null; the
                    // other cells are cast directly.
                    aIssue = (GigaTouchGlobal.DatabaseElementStatus)grdIssues.Rows[i].Cells[columnName_Issue].Value;
                    aResAction = (GigaTouchGlobal.DatabaseElementSolution)grdIssues.Rows[i].Cells[columnName_Action].Value;

                    Issues.Add(new DatabaseIssue((GigaTouchGlobal.PackageContentType)grdIssues.Rows[i].Cells[columnName_ElementType].Value,
                                                aIssue,
                                                (string)grdIssues.Rows[i].Cells[columnName_ElementCode].Value,
                                                (string)grdIssues.Rows[i].Cells[columnName_Name].Value,
                                                grdIssues.Rows[i].Cells[columnName_DetailCode].Value as string,
                                                grdIssues.Rows[i].Cells[columnName_Details].Value as string,
                                                aResAction));
                    // Because && binds tighter than ||, this means (unchecked and status > 40) or
                    // checked, the same test the grid filter applies. Example: a row with status
                    // value 30 and RemoveFaultyDetail sets the flag only while the checkbox is
                    // checked.
                    if (!chkShowInactives.Checked && (int)aIssue > 40 ||
                        chkShowInactives.Checked)
                    {
                        if (aResAction != GigaTouchGlobal.DatabaseElementSolution.DoNothing)
                        {
                            AtLeastAnAction = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                aReturn = GigaTouchGlobal.WriteException(ex);
            }
            return aReturn;
        }

        /// <summary>
        /// Only blanks the instruction label; Init refills it through InitTextes.
        /// </summary>
        internal void Clear()
        {
            this.SuspendLayout();
            lblInstructions.Text = "";
            this.ResumeLayout();
        }

        /// <summary>
        /// Closing only clears the control, through Clear.
        /// </summary>
        internal void Close()
        {
            Clear();
        }

        #region Events

        /// <summary>
        /// When unchecked, adds a GreaterThan 40 condition on the hidden Status column, hiding rows
        /// whose status is 40 or less. When checked, removes all conditions on that column so every
        /// row shows. Init calls this directly when the checkbox already has the requested value.
        /// </summary>
        private void chkShowInactives_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!chkShowInactives.Checked)
                {
                    grdIssues.DisplayLayout.Bands[0].ColumnFilters[columnName_Issue].FilterConditions.Add(FilterComparisionOperator.GreaterThan, 40);
                }
                else
                {
                    grdIssues.DisplayLayout.Bands[0].ColumnFilters[columnName_Issue].FilterConditions.Clear();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Copies the enum from the combo's active row (DoNothing unless changed) into the Action
        /// cell of each row in grdIssues.Rows. Nothing happens before Init has set Issues.
        /// </summary>
        private void cmdAllTo_Click(object sender, EventArgs e)
        {
            try
            {
                if (Issues != null)
                {
                    for (int i = 0; i < grdIssues.Rows.Count; i++)
                    {
                        grdIssues.Rows[i].Cells[columnName_Action].Value = (GigaTouchGlobal.DatabaseElementSolution)cmbAllTo.ActiveRow.Cells[columnName_Action].Value;
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion
    }
}
