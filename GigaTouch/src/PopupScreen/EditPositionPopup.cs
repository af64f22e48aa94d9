/*
 * Loads one position of a planogram from the current package database, shows its id and read-only
 * flag, and lets the user link it to a product through a combo filled from the product list, with
 * a "no product" row placed first. Init must run before Save, because it stores the planogram id
 * and the position object that Save changes and writes back. Save compares the combo's active row
 * with the position's product code, and it writes and flags the package only when something
 * changed. Close and Clear empty the shown values and unbind the combo. Exceptions are caught and
 * passed to WriteException, and most methods report their result as a RetCodes value.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Resources;

using static GigaTouch.GigaTouchGlobal;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Planogram;
using GigaTouch.Editors;
using GigaTouch.Localization;

namespace GigaTouch.PopupScreen
{
    public partial class EditPositionPopup : UserControl
    {
        public EditPositionPopup()
        {
            InitializeComponent();
        }

        #region properties

        /// <summary>
        /// Column keys shared by the product table, the combo layout and the localization lookups;
        /// "Id" is also the localization key for the id label.
        /// </summary>
        private const string columnName_Id = "Id";
        private const string columnName_Picture = "Picture";
        private const string columnName_Name = "Name";
        private const string columnName_Text = "Text";

        /// <summary>
        /// Set to true for the whole of Init and Close and reset afterwards; Init resets it even
        /// when it caught an exception.
        /// </summary>
        bool initializing = false;
        /// <summary>
        /// Stays -1 until Init runs; Save passes it to SavePlanogramPosition.
        /// </summary>
        int planogramId = -1;
        /// <summary>
        /// Taken by Init from the loaded planogram; Save reads and changes its ProductCode, so Save
        /// needs a completed Init.
        /// </summary>
        XmlPlanogram_Position position = null;
        /// <summary>
        /// Save sets this when the link changed, and a true value set from outside also makes Save
        /// write the position.
        /// </summary>
        public bool SettingsEdited;

        #endregion


        #region initialize

        internal RetCodes Init(int pPlanogramId, int pPositionId)
        {
            RetCodes RetCode = RetCodes.Ok;
            XmlPlanogram_Planogram xmlTempPlanogram = null;
            DataTable dataTable = null;
            DataRow row;

            try
            {
                initializing = true;

                // The controls are cleared and their texts and colors reapplied before loading, so
                // values from an earlier Init do not remain.
                Clear();
                InitTextes();
                InitColors();

                planogramId = pPlanogramId;
                RetCode = CurrentPackage.Database.GetPlanogram(pPlanogramId, out xmlTempPlanogram);

                if (RetCode == RetCodes.Ok && xmlTempPlanogram != null)
                {
                    position = xmlTempPlanogram.GetPosition(pPositionId);

                    if (position != null)
                    {
                        lblIdValue.Text = position.Id.ToString();
                        chkReadOnly.Checked = position.ReadOnly;

                        RetCode = editorProducts.ProductsToDataTable(CurrentPackage.Database.Products, false, true, false, out dataTable);
                        if (RetCode == RetCodes.Ok)
                        {
                            // A placeholder row is inserted at index 0 with Id -1, Code "000000"
                            // and Obsolete true. FormatCombo greys it out, SelectLink falls back
                            // to it, and Save turns its Id -1 into an empty product code.
                            row = dataTable.NewRow();
                            row[columnName_Id] = -1;
                            row["Code"] = "000000";
                            row["LabelETL"] = LocalizationManager.GetString("NoProduct");
                            row[columnName_Name] = "";
                            row["Description"] = "";
                            row["SelectionPicture"] = Properties.Resources.NoPicture;
                            row["InfoPicture"] = Properties.Resources.NoPicture;
                            row["Obsolete"] = true;
                            dataTable.Rows.InsertAt(row, 0);

                            // Binding comes before FormatCombo, which needs the bands, columns and
                            // rows that binding creates.
                            cmbLink.DataSource = dataTable;
                            cmbLink.DataBind();

                            if (RetCode == RetCodes.Ok)
                                RetCode = FormatCombo(cmbLink);

                            if (RetCode == RetCodes.Ok)
                                RetCode = SelectLink(cmbLink, position.ProductCode);
                        }
                    }
                }
                else
                    RetCode = RetCodes.NoRowSelected;

                if (RetCode == RetCodes.Ok)
                {
                    // A read-only position disables the whole panel. Otherwise the panel and the
                    // combo are enabled and the read-only checkbox panel is hidden.
                    if(position.ReadOnly)
                        grpBack.Enabled = false;
                    else
                    {
                        grpBack.Enabled = true;
                        grpReadOnly.Visible = false;
                        cmbLink.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                RetCode = WriteException(ex);
            }

            // This sits after the try/catch, so the flag is reset even when an exception was
            // logged.
            initializing = false;

            return (RetCode);
        }


        private void InitTextes()
        {
            lblInstructions.Text = LocalizationManager.GetString("PlanogramEditorInstructions");
             
            lblId.Text = LocalizationManager.GetString(columnName_Id);
            chkReadOnly.Text = LocalizationManager.GetString("ReadOnly");
            lblLink.Text = LocalizationManager.GetString("Links");
        }
        
        
        /// <summary>
        /// Any exception here is logged and swallowed, so Init carries on with default colors.
        /// </summary>
        private void InitColors()
        {
            try
            {
                grpBack.Appearance.BackColor = colorBack1_Standard_Available;

                StandardizeTitleLabel(ref lblInstructions);
                StandardizeLabel(ref lblId);
                StandardizeLabel(ref lblIdValue);
                // Set after StandardizeLabel, so left alignment is the value that stays on the id
                // value label.
                lblIdValue.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                StandardizeCheckBox(ref chkReadOnly, ContentAlignment.MiddleRight);

            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }


        /// <summary>
        /// The returned code reflects only StandardizeCombo. An exception in the later steps is
        /// logged, but the code from StandardizeCombo is still returned.
        /// </summary>
        public RetCodes FormatCombo(Infragistics.Win.UltraWinGrid.UltraCombo pCombo)
        {
            RetCodes RetCode = RetCodes.Ok;

            try
            {
                RetCode = StandardizeCombo(ref pCombo, false, true);

                // Every column of every band is set to Activation.Disabled, so the dropdown rows
                // are only selected and never edited.
                for (int iBand = 0; iBand < pCombo.DisplayLayout.Bands.Count; iBand++)
                {
                    for (int iColumn = 0; iColumn < pCombo.DisplayLayout.Bands[iBand].Columns.Count; iColumn++)
                        pCombo.DisplayLayout.Bands[iBand].Columns[iColumn].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                }

                // Each header caption is the localized string looked up with the column key.
                for (int iBand = 0; iBand < pCombo.DisplayLayout.Bands.Count; iBand++)
                {
                    for (int iColumn = 0; iColumn < pCombo.DisplayLayout.Bands[iBand].Columns.Count; iColumn++)
                        pCombo.DisplayLayout.Bands[iBand].Columns[iColumn].Header.Caption = LocalizationManager.GetString(pCombo.DisplayLayout.Bands[iBand].Columns[iColumn].Key);
                }

                // Id and Obsolete are hidden and the other columns are shown. Lookup by key
                // requires all eight columns to exist in band 0.
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = true;
                pCombo.DisplayLayout.Bands[0].Columns["Code"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["LabelETL"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["Description"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["SelectionPicture"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["InfoPicture"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["Obsolete"].Hidden = true;

                // Rows whose Obsolete cell is true, including the placeholder, get the disabled
                // colors. The bool cast requires a non-null Obsolete value in every row.
                for (int i = 0; i < pCombo.Rows.Count; i++)
                {
                    if ((bool)pCombo.Rows[i].Cells["Obsolete"].Value)
                    {
                        pCombo.Rows[i].Appearance.ForeColor = colorFore_None_Disabled;
                        pCombo.Rows[i].Appearance.ForeColorDisabled = colorFore_None_Disabled;

                        pCombo.Rows[i].Appearance.BackColor = colorBack1_None_Disabled;
                        pCombo.Rows[i].Appearance.BackColor2 = colorBack2_None_Disabled;
                        pCombo.Rows[i].Appearance.BackColorDisabled = colorBack1_None_Disabled;
                        pCombo.Rows[i].Appearance.BackColorDisabled2 = colorBack2_None_Disabled;

                        pCombo.Rows[i].Appearance.BorderColor = colorBorder1_Standard_Available;
                        pCombo.Rows[i].Appearance.BorderColor2 = colorBorder2_Standard_Available;
                    }
                }

                // The edit area shows the Name column, so the placeholder row, whose Name is
                // empty, shows no text.
                pCombo.DisplayMember = columnName_Name;;
                pCombo.Visible = true;
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }

            return (RetCode);
        }


        /// <summary>
        /// Makes row 0 active first and then moves to the first row whose Code equals pCode by
        /// ordinal string equality. A code found in no row, such as the empty code Save writes for
        /// the placeholder, leaves row 0 active. Without rows, Rows[0] throws, and the exception is
        /// logged. The method always returns Ok.
        /// </summary>
        public RetCodes SelectLink(Infragistics.Win.UltraWinGrid.UltraCombo pCombo, string pCode)
        {
            RetCodes RetCode = RetCodes.Ok;

            try
            {
                if (pCombo != null)
                {
                    pCombo.ActiveRow = null;
                    pCombo.ActiveRow = pCombo.Rows[0];

                    for (int i = 0; i < pCombo.Rows.Count; i++)
                    {
                        if ((string)pCombo.Rows[i].Cells["Code"].Value == pCode)
                        {
                            pCombo.ActiveRow = null;
                            pCombo.ActiveRow = pCombo.Rows[i];
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }

            return (RetCode);
        }

        #endregion


        #region clear

        /// <summary>
        /// Unbinds the combo but keeps position and planogramId, so Save still refers to the last
        /// loaded position.
        /// </summary>
        public void Clear()
        {
            lblInstructions.Text = "";

            lblIdValue.Text = "";
            chkReadOnly.Checked = false;

            cmbLink.DataSource = null;
        }

        #endregion


        #region open/close/save

        public void Close()
        {
            initializing = true;
            Clear();
            initializing = false;
        }


        /// <summary>
        /// Example: the position holds "A12" and the user picks the row with Code "B07" and Id 5.
        /// ProductCode becomes "B07", SettingsEdited is set, the position is saved and the
        /// planograms are flagged as edited. Picking the placeholder stores "" rather than
        /// "000000".
        /// </summary>
        public RetCodes Save()
        {
            RetCodes RetCode = RetCodes.Ok;

            try
            {
                // Requires a bound combo with an active row. When the active row's Code equals the
                // stored code, nothing is changed here.
                if (RetCode == RetCodes.Ok && cmbLink.DataSource != null && cmbLink.ActiveRow != null && (string)cmbLink.ActiveRow.Cells["Code"].Value != position.ProductCode)
                {
                    if ((int)cmbLink.ActiveRow.Cells[columnName_Id].Value != -1)
                        position.ProductCode = (string)cmbLink.ActiveRow.Cells["Code"].Value;
                    else
                        position.ProductCode = "";

                    SettingsEdited = true;
                }


                if (RetCode == RetCodes.Ok && SettingsEdited)
                {
                    RetCode = CurrentPackage.Database.SavePlanogramPosition(planogramId, position);
                }

                // The package is flagged only after SavePlanogramPosition returned Ok.
                if (RetCode == RetCodes.Ok && SettingsEdited)
                {
                    CurrentPackage.SetEdited(PackageContentType.Planograms);
                }
            }
            catch (Exception ex)
            {
                RetCode = WriteException(ex);
            }

            return (RetCode);
        }

        #endregion


        #region popup events

        internal event EventHandler<GigaTouchEventArgs.EnablePopupCommandEventArgs> EnablePopupCommand;
        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot leave a null delegate. Exceptions thrown by handlers are
        /// logged, not rethrown.
        /// </summary>
        internal virtual void OnEnablePopupCommand(GigaTouchEventArgs.EnablePopupCommandEventArgs e)
        {
            try
            {
                EventHandler<GigaTouchEventArgs.EnablePopupCommandEventArgs> del = EnablePopupCommand;
                if (del != null)
                {
                    del(this, e);
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        #endregion
    }
}
