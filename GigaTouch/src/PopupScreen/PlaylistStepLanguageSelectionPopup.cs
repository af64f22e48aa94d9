using System;
using System.Data;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using GigaTouch.Localization;

namespace GigaTouch.PopupScreen
{
    public partial class PlaylistStepLanguageSelectionPopup : UserControl
    {
        /// <summary>
        /// Columns of the language table the callers pass (see Package.LanguageTable): Id and
        /// Name, with Flag only when enough flag pictures were found.
        /// </summary>
        private const string columnName_Id = "Id";
        private const string columnName_Flag = "Flag";
        private const string columnName_Name = "Name";

        /// <summary>
        /// The language of the row picked in the combo, -1 while no row is picked.
        /// </summary>
        public int ResultLanguageId { get { return resultLanguageId; } }

        private int resultLanguageId = -1;
        /// <summary>
        /// Set while the combo is bound or cleared, so cmbLanguage_ValueChanged ignores the change
        /// events these steps raise.
        /// </summary>
        private bool initializing = false;

        public PlaylistStepLanguageSelectionPopup()
        {
            InitializeComponent();
        }

        #region Initialization methods
        /// <summary>
        /// Lists the languages of pLanguageTable (the ones still free for the playlist step, or the
        /// ones a picture may be set or replaced for) and picks the one with id pInitialLanguageId,
        /// or the first one when the table does not hold it (-1: no language to start from).
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(DataTable pLanguageTable, int pInitialLanguageId = -1)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            UltraGridRow row = null;
            try
            {
                this.initializing = true;
                Clear();
                InitTextes();

                this.cmbLanguage.DataSource = pLanguageTable;
                this.cmbLanguage.DataBind();
                this.cmbLanguage.ValueMember = columnName_Id;
                this.cmbLanguage.DisplayMember = columnName_Name;
                FormatCombo();

                for (int i = 0; i < this.cmbLanguage.Rows.Count && row == null; i++)
                {
                    if ((int)this.cmbLanguage.Rows[i].Cells[columnName_Id].Value == pInitialLanguageId)
                    {
                        row = this.cmbLanguage.Rows[i];
                    }
                }
                if (row == null && this.cmbLanguage.Rows.Count > 0)
                {
                    row = this.cmbLanguage.Rows[0];
                }
                if (row != null)
                {
                    this.cmbLanguage.ActiveRow = row;
                    this.resultLanguageId = (int)row.Cells[columnName_Id].Value;
                }
            }
            catch (Exception exc)
            {
                rc = GigaTouchGlobal.WriteException(exc);
            }
            this.initializing = false;
            return rc;
        }

        internal void Clear()
        {
            this.lblLanguage.Text = "";
            this.cmbLanguage.DataSource = null;
            this.resultLanguageId = -1;
        }

        internal void InitTextes()
        {
            this.lblLanguage.Text = LocalizationManager.GetString("Language");
        }

        /// <summary>
        /// Runs after DataBind, since it addresses the bound columns by key. The Flag column is
        /// shown only when the table still has it.
        /// </summary>
        private void FormatCombo()
        {
            UltraGridBand band = this.cmbLanguage.DisplayLayout.Bands[0];

            band.Columns[columnName_Id].Hidden = true;
            band.Columns[columnName_Name].Header.Caption = LocalizationManager.GetString("Language");
            band.Columns[columnName_Name].Width = 200;
            if (band.Columns.Exists(columnName_Flag))
            {
                band.Columns[columnName_Flag].Header.Caption = "";
                band.Columns[columnName_Flag].Width = 60;
            }
        }
        #endregion

        #region Form Closing
        /// <summary>
        /// frmPopup reads ResultLanguageId before it calls Close.
        /// </summary>
        internal void Close()
        {
            this.initializing = true;
            Clear();
            this.initializing = false;
        }
        #endregion

        #region Event Handling
        private void cmbLanguage_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.initializing && this.cmbLanguage.ActiveRow != null)
                {
                    this.resultLanguageId = (int)this.cmbLanguage.ActiveRow.Cells[columnName_Id].Value;
                }
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }
        #endregion
    }
}
