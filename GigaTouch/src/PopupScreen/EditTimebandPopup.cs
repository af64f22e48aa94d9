/*
 * Lets a user pick one timeband of the current package and edit its start and end hour and minute
 * and its weekdays, while a grid lists the promotions that link to it. Init fills the timeband
 * combo from the package, fills the four time combos with 0 to 23 or 0 to 59, enables the editors
 * and selects the first band. Each change of the timeband combo runs cmbTimeBandId_ValueChanged,
 * which first calls Save for the band held in lastShownTimebandId, then loads the newly selected
 * band into the editors and rebuilds the references grid. Save writes back only the fields that
 * differ and marks the timeband XML and the package as edited.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;
using GigaTouch.XmlConversion.Promotions;

namespace GigaTouch.PopupScreen
{
	/// <summary>
	/// Popup for editing timebands.
	/// </summary>
	public partial class EditTimebandPopup : System.Windows.Forms.UserControl
	{
        #region CONST

        /// <summary>
        /// These column names serve twice: as keys of the DataTable columns and as localization
        /// keys for the column headers, so renaming one changes both the binding and the header
        /// text lookup.
        /// </summary>
        private const string columnName_Id = "Id";
        /// <summary>
        /// Holds the slot letter "A", "B" or "C" telling which of a promotion's three timeband
        /// fields refers to the shown band.
        /// </summary>
        private const string columnName_TimebandLinkChar = "TimebandLinkChar";
        private const string columnName_Text = "Text";
        private const string columnName_Value = "Value";

        /// <summary>
        /// Tells CreateAndFormatDateTimeCombo how many rows to build: 24 for hours, 60 for minutes.
        /// </summary>
        private enum DateTimeComponent
        {
            Hours,
            Minutes,
        }

        #endregion

        #region MEMBERS

        /// <summary>
        /// Id of the band whose values are currently in the editors; -1 means none. Save writes
        /// only to this band and does nothing while it is -1, and the combo change handler saves it
        /// before loading another band, so it must stay in step with what the editors show.
        /// </summary>
        int lastShownTimebandId = -1;

        #endregion

        #region FUNCTIONS

        #region CONSTRUCTOR
        
        /// <summary>
        /// Only builds the controls; the combos stay empty and the day panels stay disabled until
        /// Init is called.
        /// </summary>
        public EditTimebandPopup()
		{
		    //
		    // Required for Windows Form Designer support
		    //
		    this.InitializeComponent();
		}

        #endregion

        #region INITIALIZATION

        /// <summary>
        /// Must run after construction and before the popup is used; it returns the first non-Ok
        /// code from the time combo setup, or the code from WriteException if an exception escapes.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			
            try
            {
                // Empties the instruction label; InitTextes then sets it again.
                Clear();

                // Create all texts
                InitTextes();

                // Set all colors
                InitColors();

                // Create and format list view for promotions TimeBands
                CreateAndFormatTimebandsList();

                // Create and format combobox for start hour
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    retCode = CreateAndFormatDateTimeCombo(DateTimeComponent.Hours, ref cmbStartHour);

                // Create and format combobox for start minutes
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    retCode = CreateAndFormatDateTimeCombo(DateTimeComponent.Minutes, ref cmbStartMinutes);

                // Create and format combobox for end hour
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    retCode = CreateAndFormatDateTimeCombo(DateTimeComponent.Hours, ref cmbEndHour);

                // Create and format combobox for end minutes
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    retCode = CreateAndFormatDateTimeCombo(DateTimeComponent.Minutes, ref cmbEndMinutes);

                // The designer creates the day panels disabled; they are enabled here even if a
                // time combo setup returned a non-Ok code, since only an exception skips these
                // lines.
                grpMonday.Enabled = true;
                grpTuesday.Enabled = true;
                grpWednesday.Enabled = true;
                grpThursday.Enabled = true;
                grpFriday.Enabled = true;
                grpSaturday.Enabled = true;
                grpSunday.Enabled = true;
                grpStartHour.Enabled = true;
                grpStartMinutes.Enabled = true;
                grpEndHour.Enabled = true;
                grpEndMinutes.Enabled = true;

                // Loads the first band of the combo into the editors, which also sets
                // lastShownTimebandId when a band exists.
                this.SelectTimeband();
            }
            catch (System.Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }
			
            return retCode;
        }

        /// <summary>
        /// Each label and checkbox gets its text from LocalizationManager by a fixed key, replacing
        /// the designer texts.
        /// </summary>
        private void InitTextes()
        {
            lblInstructions.Text = LocalizationManager.GetString("TimebandEditorInstructions");
            lblTimeBandId.Text = LocalizationManager.GetString("TimebandId");

            lblStartHour.Text = LocalizationManager.GetString("StartHour");
            lblStartMinutes.Text = LocalizationManager.GetString("StartMinutes");
            lblEndHour.Text = LocalizationManager.GetString("EndHour");
            lblEndMinutes.Text = LocalizationManager.GetString("EndMinutes");
            chkMonday.Text = LocalizationManager.GetString("Monday");
            chkTuesday.Text = LocalizationManager.GetString("Tuesday");
            chkWednesday.Text = LocalizationManager.GetString("Wednesday");
            chkThursday.Text = LocalizationManager.GetString("Thursday");
            chkFriday.Text = LocalizationManager.GetString("Friday");
            chkSaturday.Text = LocalizationManager.GetString("Saturday");
            chkSunday.Text = LocalizationManager.GetString("Sunday");

            // Without this the references header keeps the designer text "End minutes".
            lblReferences.Text = LocalizationManager.GetString("TimebandReferences");
        }

        private void InitColors()
        {
            try
            {
                // Background comes from the shared global color rather than the designer's
                // WhiteSmoke.
                grpBack.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;

                GigaTouchGlobal.StandardizeTitleLabel(ref this.lblInstructions);

                GigaTouchGlobal.StandardizeLabel(ref lblTimeBandId);
                // Bold is applied after StandardizeLabel so the id label stays emphasized as in
                // the designer.
                lblTimeBandId.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;

                GigaTouchGlobal.StandardizeLabel(ref lblStartHour);
                GigaTouchGlobal.StandardizeLabel(ref lblStartMinutes);
                GigaTouchGlobal.StandardizeLabel(ref lblEndHour);
                GigaTouchGlobal.StandardizeLabel(ref lblEndMinutes);

                GigaTouchGlobal.StandardizeCheckBox(ref chkMonday, System.Drawing.ContentAlignment.MiddleRight);
                GigaTouchGlobal.StandardizeCheckBox(ref chkTuesday, System.Drawing.ContentAlignment.MiddleRight);
                GigaTouchGlobal.StandardizeCheckBox(ref chkWednesday, System.Drawing.ContentAlignment.MiddleRight);
                GigaTouchGlobal.StandardizeCheckBox(ref chkThursday, System.Drawing.ContentAlignment.MiddleRight);
                GigaTouchGlobal.StandardizeCheckBox(ref chkFriday, System.Drawing.ContentAlignment.MiddleRight);
                GigaTouchGlobal.StandardizeCheckBox(ref chkSaturday, System.Drawing.ContentAlignment.MiddleRight);
                GigaTouchGlobal.StandardizeCheckBox(ref chkSunday, System.Drawing.ContentAlignment.MiddleRight);

                GigaTouchGlobal.StandardizeLabel(ref this.lblReferences);
                // Centering is set after StandardizeLabel, matching the designer's centered header
                // above the grid.
                this.lblReferences.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
            }
            catch (System.Exception err)
            {
                // Exceptions are only logged; InitColors has no return code, so Init continues
                // with the next step.
                GigaTouchGlobal.WriteException(err);
            }
        }

        /// <summary>
        /// Builds a one-column int table and binds it to the given combo. Hours give 24 rows with
        /// values 0 to 23, minutes give 60 rows with values 0 to 59, and any other component leaves
        /// the table empty. The return code comes from StandardizeCombo; an exception is logged and
        /// the code set so far is returned.
        /// </summary>
        private GigaTouchGlobal.RetCodes CreateAndFormatDateTimeCombo(DateTimeComponent pComponent, ref Infragistics.Win.UltraWinGrid.UltraCombo pCombo)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow newRow = null;
            List<DataColumn> columns = null;
            DataTable dt = null;

            try
            {
                dt = new DataTable();

                columns = new List<DataColumn>();
                // The single column makes Cells[0] the value cell, which SelectTime and Save rely
                // on.
                columns.Add(new DataColumn(columnName_Value, typeof(int)));

                dt.Columns.AddRange(columns.ToArray());
                columns = null;

                switch (pComponent)
                {
                    case DateTimeComponent.Hours:
                        for (int i = 0; i < 24; i++)
                        {
                            newRow = dt.NewRow();

                            newRow[columnName_Value] = i;

                            dt.Rows.Add(newRow);
                        }
                        break;
                    case DateTimeComponent.Minutes:
                        for (int i = 0; i < 60; i++)
                        {
                            newRow = dt.NewRow();

                            newRow[columnName_Value] = i;

                            dt.Rows.Add(newRow);
                        }
                        break;
                    default:
                        break;
                }

                // The data source is cleared before assigning the new table so the combo rebinds
                // even when called again.
                pCombo.DataSource = null;
                pCombo.DataSource = dt;
                pCombo.DataBind();

                retCode = GigaTouchGlobal.StandardizeCombo(ref pCombo, true, false);

                // Shows the number itself in the closed combo, e.g. row 7 of the hour combo
                // displays 7.
                pCombo.DisplayMember = columnName_Value;

                // Cells are read-only so values can only be chosen from the list, in line with
                // LimitToList in the designer.
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Value].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Value].Header.Caption = LocalizationManager.GetString(columnName_Value);
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Value].Hidden = false;
            }
            catch (System.Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        #endregion

        #region CONTROLS MANAGEMENT

        /// <summary>
        /// Builds an Id and Text table from the package's timeband list and binds it to the
        /// timeband combo. If the package, its database, its TimeBands or the inner list is null,
        /// an empty table with both columns is still bound, so the header setup below finds its
        /// columns. The return code comes from StandardizeCombo only.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatTimebandsList()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow newRow = null;
            List<DataColumn> columns = null;
            DataTable dt = new DataTable();
            int timebandId = -1;

            try
            {
                columns = new List<DataColumn>();
                columns.Add(new DataColumn(columnName_Id, typeof(int)));
                columns.Add(new DataColumn(columnName_Text, typeof(string)));
                dt.Columns.AddRange(columns.ToArray());
                columns = null;

                if (GigaTouchGlobal.CurrentPackage != null
                    && GigaTouchGlobal.CurrentPackage.Database != null
                    && GigaTouchGlobal.CurrentPackage.Database.TimeBands != null
                    && GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands != null)
                {
                    for (int i = 0; i < GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands.Count; i++)
                    {
                        newRow = dt.NewRow();

                        timebandId = GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Id;
                        newRow[columnName_Id] = timebandId;
                        // The text column shows the database's localized name for the band, looked
                        // up by its id.
                        newRow[columnName_Text] = GigaTouchGlobal.CurrentPackage.Database.GetTimeBandLocalizedString(timebandId);

                        dt.Rows.Add(newRow);
                    }
                }

                cmbTimeBandId.DataSource = null;
                cmbTimeBandId.DataSource = dt;
                cmbTimeBandId.DataBind();

                retCode = GigaTouchGlobal.StandardizeCombo(ref this.cmbTimeBandId, true, false);
                // Caps the drop-down at ten visible rows; longer lists scroll.
                this.cmbTimeBandId.MaxDropDownItems = 10;

                cmbTimeBandId.DisplayLayout.Bands[0].Columns[columnName_Id].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                cmbTimeBandId.DisplayLayout.Bands[0].Columns[columnName_Text].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

                cmbTimeBandId.DisplayLayout.Bands[0].Columns[columnName_Id].Header.Caption = LocalizationManager.GetString(columnName_Id);
                cmbTimeBandId.DisplayLayout.Bands[0].Columns[columnName_Text].Header.Caption = LocalizationManager.GetString(columnName_Text);

                cmbTimeBandId.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                cmbTimeBandId.DisplayLayout.Bands[0].Columns[columnName_Text].Hidden = false;
            }
            catch (System.Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Builds the grid with no rows, used when no band is shown.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatReferencesGrid()
        {
            return this.CreateAndFormatReferencesGrid(-1);
        }

        /// <summary>
        /// Lists each promotion that uses pTimebandId, with its id, code and slot letter. With -1
        /// or any null link in the package chain the table stays empty but keeps its three columns,
        /// so the column setup below still works. The return code comes from StandardizeGrid.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatReferencesGrid(int pTimebandId)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow newRow = null;
            List<DataColumn> columns = null;
            DataTable dt = new DataTable();

            try
            {
                columns = new List<DataColumn>();
                columns.Add(new DataColumn(columnName_Id, typeof(int)));
                columns.Add(new DataColumn(columnName_Text, typeof(string)));
                columns.Add(new DataColumn(columnName_TimebandLinkChar, typeof(string)));
                dt.Columns.AddRange(columns.ToArray());
                columns = null;

                if (pTimebandId != -1
                    && GigaTouchGlobal.CurrentPackage != null
                    && GigaTouchGlobal.CurrentPackage.Database != null
                    && GigaTouchGlobal.CurrentPackage.Database.Promotions != null
                    && GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions != null)
                {
                    // Each promotion is checked against all three slots independently, so one
                    // promotion can add up to three rows; e.g. TimeBandA = 5 and TimeBandC = 5
                    // with pTimebandId 5 gives rows "A" and "C" with the same id and code.
                    for (int i = 0; i < GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions.Count; i++)
                    {
                        if (GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions[i].TimeBandA == pTimebandId)
                        {
                            newRow = dt.NewRow();

                            newRow[columnName_Id] = GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions[i].Id;
                            newRow[columnName_Text] = GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions[i].Code;
                            newRow[columnName_TimebandLinkChar] = "A";

                            dt.Rows.Add(newRow);
                        }

                        if (GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions[i].TimeBandB == pTimebandId)
                        {
                            newRow = dt.NewRow();

                            newRow[columnName_Id] = GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions[i].Id;
                            newRow[columnName_Text] = GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions[i].Code;
                            newRow[columnName_TimebandLinkChar] = "B";

                            dt.Rows.Add(newRow);
                        }

                        if (GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions[i].TimeBandC == pTimebandId)
                        {
                            newRow = dt.NewRow();

                            newRow[columnName_Id] = GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions[i].Id;
                            newRow[columnName_Text] = GigaTouchGlobal.CurrentPackage.Database.Promotions.Promotions[i].Code;
                            newRow[columnName_TimebandLinkChar] = "C";

                            dt.Rows.Add(newRow);
                        }
                    }
                }

                // The grid is cleared and rebound each call, so rows from the previous band never
                // remain.
                grdReferences.DataSource = null;
                grdReferences.DataSource = dt;
                grdReferences.DataBind();

                retCode = GigaTouchGlobal.StandardizeGrid(ref grdReferences, true, false);

                // The grid is flat, so row connectors and expansion indicators are turned off.
                grdReferences.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
                grdReferences.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Never;

                grdReferences.DisplayLayout.Bands[0].Columns[columnName_Id].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                grdReferences.DisplayLayout.Bands[0].Columns[columnName_Text].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
                grdReferences.DisplayLayout.Bands[0].Columns[columnName_TimebandLinkChar].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;

                grdReferences.DisplayLayout.Bands[0].Columns[columnName_Id].Header.Caption = LocalizationManager.GetString(columnName_Id);
                grdReferences.DisplayLayout.Bands[0].Columns[columnName_Text].Header.Caption = LocalizationManager.GetString(columnName_Text);
                grdReferences.DisplayLayout.Bands[0].Columns[columnName_TimebandLinkChar].Header.Caption = LocalizationManager.GetString(columnName_TimebandLinkChar);

                grdReferences.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                grdReferences.DisplayLayout.Bands[0].Columns[columnName_Text].Hidden = false;
                grdReferences.DisplayLayout.Bands[0].Columns[columnName_TimebandLinkChar].Hidden = false;

                // Fixed widths of 50, 150 and 50 pixels fit the 295 pixel wide grid panel.
                grdReferences.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 50;
                grdReferences.DisplayLayout.Bands[0].Columns[columnName_Text].Width = 150;
                grdReferences.DisplayLayout.Bands[0].Columns[columnName_TimebandLinkChar].Width = 50;
            }
            catch (System.Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        #endregion

        #region DATA VIEWING

        /// <summary>
        /// Selects the first row of the timeband combo, if it has any rows. When that row is not
        /// active it is activated through SelectTimeband(int); when it is already active the change
        /// handler is called directly so the editors are still loaded from that band.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectTimeband()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            if (cmbTimeBandId.DataSource != null
                && cmbTimeBandId.Rows.Count > 0)
            {
                if (!cmbTimeBandId.Rows[0].IsActiveRow)
                {
                    // Ids are bound as int, so the cast holds for rows built by
                    // CreateAndFormatTimebandsList.
                    retCode = this.SelectTimeband((int)cmbTimeBandId.Rows[0].Cells[columnName_Id].Value);
                }
                else
                {
                    cmbTimeBandId_ValueChanged(this, new System.EventArgs());
                }
            }

            return retCode;
        }

        /// <summary>
        /// Activates the combo row whose Id equals pTimeBandId and records it in
        /// lastShownTimebandId. The active row is cleared first; if no row matches it stays null
        /// and lastShownTimebandId keeps its old value. The first matching row wins.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectTimeband(int pTimeBandId)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (cmbTimeBandId.DataSource != null)
                {
                    cmbTimeBandId.ActiveRow = null;

                    for (int i = 0; i < cmbTimeBandId.Rows.Count; i++)
                    {
                        if ((int)cmbTimeBandId.Rows[i].Cells[columnName_Id].Value == pTimeBandId)
                        {
                            cmbTimeBandId.ActiveRow = cmbTimeBandId.Rows[i];
                            this.lastShownTimebandId = pTimeBandId;
                            break;
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Activates the row of a time combo whose value equals pValue. The first row is activated
        /// beforehand as a default, so a value not in the list falls back to it; e.g. pValue 75 in
        /// the minutes combo (0 to 59) leaves 0 selected. A null combo is left untouched and Ok is
        /// returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectTime(ref Infragistics.Win.UltraWinGrid.UltraCombo pCombo, int pValue)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pCombo != null)
                {
                    pCombo.ActiveRow = null;

                    if (pCombo.Rows.Count > 0)
                        pCombo.ActiveRow = pCombo.Rows[0];

                    if (pCombo != null)
                    {
                        for (int i = 0; i < pCombo.Rows.Count; i++)
                        {
                            if ((int)pCombo.Rows[i].Cells[0].Value == pValue)
                            {
                                // The active row is reset to null before the match is set, and the
                                // combo is refreshed so the closed text shows the new value.
                                pCombo.ActiveRow = null;
                                pCombo.ActiveRow = pCombo.Rows[i];
                                pCombo.Refresh();

                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        /// <summary>
        /// Only the instruction text is emptied; the editors and the combo selections keep their
        /// values.
        /// </summary>
        public void Clear()
        {
            this.lblInstructions.Text = "";
        }

        #endregion

        #region CLOSING
        
        /// <summary>
        /// Close performs the same reset as Clear; it does not save the shown band.
        /// </summary>
        public void Close()
        {
            this.Clear();
        }

        #endregion

        #region SAVE

        /// <summary>
        /// Copies the editor values into the band whose id is lastShownTimebandId, doing nothing if
        /// it is -1. Only the first band with that id is changed, and each field is written only if
        /// it differs, so nothing is marked edited when the user changed nothing. E.g. stored
        /// StartHour 8 with 9 selected sets StartHour to 9 and modified to true.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            bool modified = false;

            try
            {
                if (this.lastShownTimebandId != -1)
                {
                    if (GigaTouchGlobal.CurrentPackage != null
                        && GigaTouchGlobal.CurrentPackage.Database != null
                        && GigaTouchGlobal.CurrentPackage.Database.TimeBands != null
                        && GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands != null)
                    {
                        for (int i = 0; i < GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands.Count; i++)
                        {
                            if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Id == this.lastShownTimebandId)
                            {
                                // Reads Cells[0] of each time combo's active row; with no active
                                // row this throws, the exception is logged and its code returned,
                                // and fields already written for this band stay changed.
                                if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].StartHour != (int)cmbStartHour.ActiveRow.Cells[0].Value)
                                {
                                    GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].StartHour = (int)cmbStartHour.ActiveRow.Cells[0].Value;
                                    modified = true;
                                }

                                if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].StartMinutes != (int)cmbStartMinutes.ActiveRow.Cells[0].Value)
                                {
                                    GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].StartMinutes = (int)cmbStartMinutes.ActiveRow.Cells[0].Value;
                                    modified = true;
                                }

                                if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].EndHour != (int)cmbEndHour.ActiveRow.Cells[0].Value)
                                {
                                    GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].EndHour = (int)cmbEndHour.ActiveRow.Cells[0].Value;
                                    modified = true;
                                }

                                if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].EndMinutes != (int)cmbEndMinutes.ActiveRow.Cells[0].Value)
                                {
                                    GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].EndMinutes = (int)cmbEndMinutes.ActiveRow.Cells[0].Value;
                                    modified = true;
                                }

                                // Each weekday flag is taken straight from its checkbox, the same
                                // way as the time fields.
                                if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Monday != this.chkMonday.Checked)
                                {
                                    GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Monday = this.chkMonday.Checked;
                                    modified = true;
                                }

                                if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Tuesday != this.chkTuesday.Checked)
                                {
                                    GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Tuesday = this.chkTuesday.Checked;
                                    modified = true;
                                }

                                if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Wednesday != this.chkWednesday.Checked)
                                {
                                    GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Wednesday = this.chkWednesday.Checked;
                                    modified = true;
                                }

                                if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Thursday != this.chkThursday.Checked)
                                {
                                    GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Thursday = this.chkThursday.Checked;
                                    modified = true;
                                }

                                if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Friday != this.chkFriday.Checked)
                                {
                                    GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Friday = this.chkFriday.Checked;
                                    modified = true;
                                }

                                if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Saturday != this.chkSaturday.Checked)
                                {
                                    GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Saturday = this.chkSaturday.Checked;
                                    modified = true;
                                }

                                if (GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Sunday != this.chkSunday.Checked)
                                {
                                    GigaTouchGlobal.CurrentPackage.Database.TimeBands.TimeBands[i].Sunday = this.chkSunday.Checked;
                                    modified = true;
                                }

                                break;
                            }
                        }
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Both the timeband XML and the package are flagged only when at least one
                        // field changed.
                        if (modified)
                        {
                            // Save database for edition
                            retCode = GigaTouchGlobal.CurrentPackage.Database.TimeBandsXml.SetEdited(true);

                            // The package is flagged under PromotionSettings, the content type
                            // these timebands belong to.
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PromotionSettings);
                        }
                    }
                }
            }
            catch (System.Exception err)
            {
                retCode = GigaTouchGlobal.WriteException(err);
            }

            return retCode;
        }

        #endregion

        #region EVENTS :

        /// <summary>
        /// Runs whenever the timeband selection changes and also when SelectTimeband calls it
        /// directly. It saves the previously shown band first so its edits are not overwritten by
        /// loading the new one. It then looks up the selected band and fills the editors and the
        /// references grid from it, or resets them when there is no band.
        /// </summary>
        private void cmbTimeBandId_ValueChanged(object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int timebandId = -1;
            XmlPromotions_TimeBand timebandInfo = null;

            try
            {
                if (this.lastShownTimebandId != -1)
                {
                    // The save must come before the editors are loaded, since Save reads the
                    // editors to get the old band's values.
                    retCode = this.Save();
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // An empty or DBNull selection leaves timebandId at -1, and GetTimeBand is
                    // then asked for -1.
                    if (cmbTimeBandId.ActiveRow != null && cmbTimeBandId.ActiveRow.Cells[columnName_Id].Value != DBNull.Value)
                    {
                        timebandId = (int)cmbTimeBandId.ActiveRow.Cells[columnName_Id].Value;
                    }

                    timebandInfo = GigaTouchGlobal.CurrentPackage.Database.GetTimeBand(timebandId);
                }

                // Set even when Save failed: timebandId is then still -1, so no band counts as
                // shown, the next selection change skips the save, and the reset steps below are
                // skipped because retCode is not Ok.
                this.lastShownTimebandId = timebandId;

                if (timebandInfo != null)
                {
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = this.SelectTime(ref this.cmbStartHour, timebandInfo.StartHour);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = this.SelectTime(ref this.cmbStartMinutes, timebandInfo.StartMinutes);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = this.SelectTime(ref this.cmbEndHour, timebandInfo.EndHour);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = this.SelectTime(ref this.cmbEndMinutes, timebandInfo.EndMinutes);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        this.chkMonday.Checked = timebandInfo.Monday;
                        this.chkTuesday.Checked = timebandInfo.Tuesday;
                        this.chkWednesday.Checked = timebandInfo.Wednesday;
                        this.chkThursday.Checked = timebandInfo.Thursday;
                        this.chkFriday.Checked = timebandInfo.Friday;
                        this.chkSaturday.Checked = timebandInfo.Saturday;
                        this.chkSunday.Checked = timebandInfo.Sunday;

                        // The grid is rebuilt for the band just loaded so it lists that band's
                        // promotions.
                        this.CreateAndFormatReferencesGrid(timebandInfo.Id);
                    }
                }
                else
                {
                    // With no band, each time combo goes back to 0 and every day is unchecked, so
                    // values of the previous band are not left in the editors.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = this.SelectTime(ref this.cmbStartHour, 0);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = this.SelectTime(ref this.cmbStartMinutes, 0);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = this.SelectTime(ref this.cmbEndHour, 0);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = this.SelectTime(ref this.cmbEndMinutes, 0);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        this.chkMonday.Checked = false;
                        this.chkTuesday.Checked = false;
                        this.chkWednesday.Checked = false;
                        this.chkThursday.Checked = false;
                        this.chkFriday.Checked = false;
                        this.chkSaturday.Checked = false;
                        this.chkSunday.Checked = false;

                        // The grid is rebuilt without a band id, leaving its columns and no rows.
                        this.CreateAndFormatReferencesGrid();
                    }
                }
            }
            catch (System.Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }

        #endregion

        #region EVENTS CREATION

        /// <summary>
        /// Raised through OnEnablePopupCommand; the args are passed through unchanged to each
        /// subscriber.
        /// </summary>
        internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;
        internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
        {
            try
            {
                // The delegate is copied to a local before the null check so a subscriber removed
                // in between cannot cause a null call.
                EventHandler<EnablePopupCommandEventArgs> enablePopupCommand = EnablePopupCommand;

                if (enablePopupCommand != null)
                {
                    enablePopupCommand(this, e);
                }
            }
            catch (System.Exception err)
            {
                // Exceptions thrown by subscribers are logged and do not reach the caller.
                GigaTouchGlobal.WriteException(err);
            }
        }

        #endregion
        
        #endregion
    }
}
