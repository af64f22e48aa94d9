/*
 * A Windows Forms control that edits which product one planogram position links to. Init loads the
 * planogram from CurrentPackage.Database and finds the position. It fills a combo with the product
 * table plus a leading "no product" row with Id -1, greys obsolete rows, and selects the row whose
 * Code matches the position's ProductCode. Save writes the chosen code back into the same position
 * object and persists it through SavePlanogramPosition only when something changed, then marks the
 * package's planograms as edited. Init must run before Save, because Save reads and changes the
 * position that Init stores.
 */
using GigaTouch.Editors;
using Infragistics.Win.UltraWinGrid;
using System;
using Infragistics.Win;
using System.ComponentModel;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System.Windows.Forms;
using GigaTouch.Localization;
using System.Data;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Planogram;
using System.Drawing;

namespace GigaTouch.PopupScreen
{
    using static GigaTouchGlobal;

    public class EditPlanogramPopup : UserControl
    {
        public EditPlanogramPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Held true while Init and Close reset and refill the controls.
        /// </summary>
        private bool initializing;
        /// <summary>
        /// Stays -1 until Init runs; Save passes it to SavePlanogramPosition together with the
        /// position.
        /// </summary>
        private int planogramId = -1;
        /// <summary>
        /// The position being edited, found by Init and changed in place by Save; it is null when
        /// the planogram has no position with the requested id.
        /// </summary>
        private XmlPlanogram_Position position;

        /// <summary>
        /// Returns Ok only when the planogram loads, the position exists, the product table builds,
        /// and the combo is formatted and selected. A failed or empty GetPlanogram turns the result
        /// into NoRowSelected, and exceptions become the code returned by WriteException.
        /// </summary>
        internal RetCodes Init(int pPlanogramId, int pPositionId)
        {
            RetCodes functionReturnValue = RetCodes.Ok;
            XmlPlanogram_Planogram planogram = null;
            DataTable dtb = null;
            DataRow row = null;
            try
            {
                initializing = true;
                // Clear must run before InitTextes, because Clear blanks lblInstructions.Text and
                // InitTextes fills it again.
                Clear();
                InitTextes();
                InitColors();
                planogramId = pPlanogramId;
                functionReturnValue = CurrentPackage.Database.GetPlanogram(pPlanogramId, out planogram);
                if (functionReturnValue == RetCodes.Ok && planogram != null)
                {
                    position = planogram.GetPosition(pPositionId);
                    if (position != null)
                    {
                        txtId.Text = position.Id.ToString();
                        chkReadOnly.Checked = position.ReadOnly;
                        functionReturnValue = GigaTouch.Editors.editorProducts.ProductsToDataTable(CurrentPackage.Database.Products, false, true, false, out dtb);
                        if (functionReturnValue == RetCodes.Ok)
                        {
                            // The placeholder row has Id -1, Code "000000" and Obsolete true, so
                            // FormatCombo greys it, and it shows the localized "NoProduct" label.
                            // Inserting it at index 0 makes it the row SelectLink falls back to,
                            // and Save turns its Id of -1 into an empty ProductCode.
                            row = dtb.NewRow();
                            row[columnName_Id] = -1;
                            row["Code"] = "000000";
                            row["Obsolete"] = true;
                            row["LabelETL"] = LocalizationManager.GetString("NoProduct");
                            dtb.Rows.InsertAt(row, 0);
                            cmbLink.DataSource = dtb;
                            cmbLink.DataBind();
                            if (functionReturnValue == RetCodes.Ok)
                            {
                                functionReturnValue = FormatCombo(cmbLink);
                            }

                            if (functionReturnValue == RetCodes.Ok)
                            {
                                functionReturnValue = SelectLink(cmbLink, position.ProductCode);
                            }
                        }
                    }
                }
                else
                {
                    functionReturnValue = RetCodes.NoRowSelected;
                }

                // A read-only position disables the whole panel. Otherwise the panel is enabled,
                // but the Id stays read-only and the read-only box is disabled, so the product
                // link is the only editable field.
                if (functionReturnValue == RetCodes.Ok)
                {
                    if (position.ReadOnly)
                    {
                        grpBack.Enabled = false;
                    }
                    else
                    {
                        grpBack.Enabled = true;
                        txtId.ReadOnly = true;
                        grpReadOnly.Enabled = false;
                        cmbLink.Enabled = true;
                    }
                }
            }
            catch (Exception exc)
            {
                functionReturnValue = WriteException(exc);
            }

            // This also runs after an exception, because the catch block returns a code instead of
            // rethrowing.
            initializing = false;
            return functionReturnValue;
        }

        private void InitTextes()
        {
            lblInstructions.Text = LocalizationManager.GetString("PlanogramEditorInstructions");
            // The "Id" key is the same key FormatCombo uses to translate the Id column header.
            lblId.Text = LocalizationManager.GetString(columnName_Id);
            chkReadOnly.Text = LocalizationManager.GetString("ReadOnly");
            lblLink.Text = LocalizationManager.GetString("Links");
        }

        /// <summary>
        /// Failures are only logged through WriteException, so Init carries on with default
        /// colours.
        /// </summary>
        private void InitColors()
        {
            try
            {
                grpBack.Appearance.BackColor = colorBack1_Standard_Available;
                GigaTouchGlobal.StandardizeTitleLabel(ref lblInstructions);
                GigaTouchGlobal.StandardizeLabel(ref lblId);
                GigaTouchGlobal.StandardizeTextBox(ref txtId);
                GigaTouchGlobal.StandardizeCheckBox(ref chkReadOnly, System.Drawing.ContentAlignment.MiddleRight);
            }
            catch (Exception exc)
            {
                WriteException(exc);
            }
        }

        /// <summary>
        /// The returned code comes only from StandardizeCombo; any later exception is logged but
        /// does not change it. The code assumes band 0 has the columns Id, Code, Obsolete and
        /// LabelETL; a missing key throws in the indexer and lands in the catch.
        /// </summary>
        public RetCodes FormatCombo(UltraCombo pCombo)
        {
            RetCodes functionReturnValue = RetCodes.Ok;

            try
            {
                functionReturnValue = GigaTouchGlobal.StandardizeCombo(ref pCombo, false, true);
                for (int i = 0; i < pCombo.DisplayLayout.Bands.Count; i++)
                {
                    for (int j = 0; j < pCombo.DisplayLayout.Bands[i].Columns.Count; j++)
                    {
                        pCombo.DisplayLayout.Bands[i].Columns[j].CellActivation = Activation.Disabled;
                    }
                }

                for (int i = 0; i < pCombo.DisplayLayout.Bands.Count; i++)
                {
                    for (int j = 0; j < pCombo.DisplayLayout.Bands[i].Columns.Count; j++)
                    {
                        // Each column's key is also its localization key, so the header captions
                        // follow the current language.
                        pCombo.DisplayLayout.Bands[i].Columns[j].Header.Caption = LocalizationManager.GetString(pCombo.DisplayLayout.Bands[i].Columns[j].Key);
                    }
                }

                pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["Code"].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["Obsolete"].Hidden = true;
                pCombo.DisplayLayout.Bands[0].Columns["LabelETL"].Hidden = false;

                // The cast requires every row's Obsolete value to be a boolean. Rows marked
                // obsolete, including the placeholder, get the disabled colours but can still be
                // picked.
                for (int i = 0; i < pCombo.Rows.Count; i++)
                {
                    if ((bool)pCombo.Rows[i].Cells["Obsolete"].Value == true)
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

                // The edit area shows the localized label rather than the code or id.
                pCombo.DisplayMember = "LabelETL";
                pCombo.Visible = true;
            }
            catch (Exception exc)
            {
                WriteException(exc);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Row 0 is activated first as the default, then the first row whose Code equals pCode
        /// replaces it. For example, an empty or unknown pCode matches no product code, so the
        /// placeholder at row 0 stays selected. Rows[0] needs at least one row, which the
        /// placeholder inserted by Init provides.
        /// </summary>
        public RetCodes SelectLink(UltraCombo pCombo, string pCode)
        {
            RetCodes functionReturnValue = RetCodes.Ok;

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
            catch (Exception exc)
            {
                WriteException(exc);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// With a null DataSource, Save skips the link comparison entirely.
        /// </summary>
        public void Clear()
        {
            lblInstructions.Text = "";
            txtId.Text = "";
            chkReadOnly.Checked = false;
            cmbLink.DataSource = null;
        }

        public void Close()
        {
            initializing = true;
            Clear();
            initializing = false;
        }

        /// <summary>
        /// Save sets this when the link changes and never resets it, so once true, every later Save
        /// persists the position again.
        /// </summary>
        public bool SettingsEdited = false;

        /// <summary>
        /// For example, if position.ProductCode is "123456" and the user picks the placeholder (Id
        /// -1, Code "000000"), the codes differ. ProductCode becomes "", SettingsEdited becomes
        /// true, and the position is saved. Picking a product with Code "654321" stores "654321"
        /// instead.
        /// </summary>
        public RetCodes Save()
        {
            RetCodes functionReturnValue = RetCodes.Ok;

            try
            {
                if (functionReturnValue == RetCodes.Ok && cmbLink.DataSource != null && cmbLink.ActiveRow != null && (string)cmbLink.ActiveRow.Cells["Code"].Value != position.ProductCode)
                {
                    // The cast requires the Id cell to hold a boxed int.
                    if ((int)cmbLink.ActiveRow.Cells[columnName_Id].Value != -1)
                    {
                        position.ProductCode = (string)cmbLink.ActiveRow.Cells["Code"].Value;
                    }
                    else
                    {
                        position.ProductCode = "";
                    }

                    SettingsEdited = true;
                }

                if (functionReturnValue == RetCodes.Ok && SettingsEdited == true)
                {
                    functionReturnValue = CurrentPackage.Database.SavePlanogramPosition(planogramId, position);
                }

                if (functionReturnValue == RetCodes.Ok && SettingsEdited == true)
                {
                    // Runs only after a successful save, so a failed write leaves the package
                    // unmarked.
                    CurrentPackage.SetEdited(PackageContentType.Planograms);
                }
            }
            catch (Exception exc)
            {
                functionReturnValue = WriteException(exc);
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Column key shared by the product table, the header localization and the placeholder
        /// check in Save.
        /// </summary>
        private const string columnName_Id = "Id";
        private const string columnName_Picture = "Picture";
        private const string columnName_Name = "Name";
        private const string columnName_Text = "Text";

        internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;

        /// <summary>
        /// Copying the delegate into a local first means a handler removed between the null check
        /// and the call cannot cause a null invocation; exceptions thrown by handlers are logged,
        /// not rethrown.
        /// </summary>
        internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
        {
            try
            {
                EventHandler<EnablePopupCommandEventArgs> handler = EnablePopupCommand;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception exc)
            {
                WriteException(exc);
            }
        }

        private IContainer components;
        private UltraLabel lblInstructions;
        private UltraPanel grpBack;
        private UltraPanel grpLink;
        private UltraCombo cmbLink;
        private UltraLabel lblLink;
        private UltraPanel grpId;
        private UltraTextEditor txtId;
        private UltraLabel lblId;
        private UltraPanel grpReadOnly;
        private UltraCheckEditor chkReadOnly;

        /// <summary>
        /// Disposes the designer component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed layout: instructions docked on top, the Id box and read-only box in one
        /// row, and the product combo below. The English texts set here are replaced by InitTextes
        /// during Init. grpReadOnly starts disabled, and the checkbox glyph is loaded from the
        /// control's resources.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EditPlanogramPopup));
            lblInstructions = new UltraLabel();
            grpBack = new UltraPanel();
            grpLink = new UltraPanel();
            cmbLink = new UltraCombo();
            lblLink = new UltraLabel();
            grpId = new UltraPanel();
            txtId = new UltraTextEditor();
            lblId = new UltraLabel();
            grpReadOnly = new UltraPanel();
            chkReadOnly = new UltraCheckEditor();
            grpBack.ClientArea.SuspendLayout();
            grpBack.SuspendLayout();
            grpLink.ClientArea.SuspendLayout();
            grpLink.SuspendLayout();
            ((ISupportInitialize)cmbLink).BeginInit();
            grpId.ClientArea.SuspendLayout();
            grpId.SuspendLayout();
            ((ISupportInitialize)txtId).BeginInit();
            grpReadOnly.ClientArea.SuspendLayout();
            grpReadOnly.SuspendLayout();
            ((ISupportInitialize)chkReadOnly).BeginInit();
            SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance1.ForeColor = Color.MidnightBlue;
            appearance1.TextVAlignAsString = "Top";
            lblInstructions.Appearance = appearance1;
            lblInstructions.Dock = DockStyle.Top;
            lblInstructions.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblInstructions.Location = new Point(0, 0);
            lblInstructions.Margin = new Padding(2);
            lblInstructions.Name = "lblInstructions";
            lblInstructions.Padding = new Size(0, 2);
            lblInstructions.Size = new Size(560, 32);
            lblInstructions.TabIndex = 2;
            lblInstructions.Text = "INSTRUCTIONS";
            lblInstructions.UseAppStyling = false;
            lblInstructions.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpBack
            // 
            appearance2.BackColor = Color.WhiteSmoke;
            grpBack.Appearance = appearance2;
            grpBack.ClientArea.Controls.Add(grpReadOnly);
            grpBack.ClientArea.Controls.Add(grpId);
            grpBack.ClientArea.Controls.Add(grpLink);
            grpBack.ClientArea.Controls.Add(lblInstructions);
            grpBack.Dock = DockStyle.Fill;
            grpBack.Location = new Point(0, 0);
            grpBack.Name = "grpBack";
            grpBack.Size = new Size(560, 120);
            grpBack.TabIndex = 11;
            // 
            // grpLink
            // 
            grpLink.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpLink.ClientArea.Controls.Add(cmbLink);
            grpLink.ClientArea.Controls.Add(lblLink);
            grpLink.Location = new Point(6, 73);
            grpLink.Name = "grpLink";
            grpLink.Size = new Size(546, 30);
            grpLink.TabIndex = 17;
            // 
            // cmbLink
            // 
            cmbLink.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
            cmbLink.DisplayStyle = EmbeddableElementDisplayStyle.Office2013;
            cmbLink.Dock = DockStyle.Fill;
            cmbLink.EditAreaDisplayStyle = EditAreaDisplayStyle.DisplayTextAndPicture;
            cmbLink.Location = new Point(120, 0);
            cmbLink.Name = "cmbLink";
            cmbLink.Size = new Size(426, 30);
            cmbLink.TabIndex = 1;
            cmbLink.Text = "No link";
            cmbLink.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblLink
            // 
            appearance3.ForeColor = Color.MidnightBlue;
            appearance3.TextHAlignAsString = "Right";
            appearance3.TextVAlignAsString = "Middle";
            lblLink.Appearance = appearance3;
            lblLink.Dock = DockStyle.Left;
            lblLink.Location = new Point(0, 0);
            lblLink.Name = "lblLink";
            lblLink.Size = new Size(120, 30);
            lblLink.TabIndex = 0;
            lblLink.Text = "Link to product";
            lblLink.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpId
            // 
            grpId.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpId.ClientArea.Controls.Add(txtId);
            grpId.ClientArea.Controls.Add(lblId);
            grpId.Location = new Point(6, 37);
            grpId.Name = "grpId";
            grpId.Size = new Size(300, 24);
            grpId.TabIndex = 18;
            // 
            // txtId
            // 
            appearance4.ForeColor = Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Center";
            appearance4.TextVAlignAsString = "Middle";
            txtId.Appearance = appearance4;
            txtId.AutoSize = false;
            txtId.DisplayStyle = EmbeddableElementDisplayStyle.Office2013;
            txtId.Dock = DockStyle.Fill;
            txtId.Location = new Point(120, 0);
            txtId.Multiline = true;
            txtId.Name = "txtId";
            txtId.ReadOnly = true;
            txtId.Size = new Size(180, 24);
            txtId.TabIndex = 0;
            txtId.Text = "00";
            txtId.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblId
            // 
            appearance5.ForeColor = Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Right";
            appearance5.TextVAlignAsString = "Middle";
            lblId.Appearance = appearance5;
            lblId.Dock = DockStyle.Left;
            lblId.Location = new Point(0, 0);
            lblId.Name = "lblId";
            lblId.Size = new Size(120, 24);
            lblId.TabIndex = 0;
            lblId.Text = "ID";
            lblId.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpReadOnly
            // 
            grpReadOnly.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpReadOnly.ClientArea.Controls.Add(chkReadOnly);
            grpReadOnly.Enabled = false;
            grpReadOnly.Location = new Point(402, 37);
            grpReadOnly.Name = "grpReadOnly";
            grpReadOnly.Size = new Size(150, 30);
            grpReadOnly.TabIndex = 19;
            // 
            // chkReadOnly
            // 
            appearance6.ForeColor = Color.MidnightBlue;
            appearance6.TextHAlignAsString = "Right";
            appearance6.TextVAlignAsString = "Middle";
            chkReadOnly.Appearance = appearance6;
            chkReadOnly.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            chkReadOnly.Dock = DockStyle.Fill;
            chkReadOnly.GlyphInfo = new CheckBoxImageGlyphInfo((Bitmap)resources.GetObject("chkReadOnly.GlyphInfo"), "Custom checkbox glyphs");
            chkReadOnly.Location = new Point(0, 0);
            chkReadOnly.Name = "chkReadOnly";
            chkReadOnly.Size = new Size(150, 30);
            chkReadOnly.TabIndex = 0;
            chkReadOnly.Text = "ReadOnly";
            chkReadOnly.UseOsThemes = DefaultableBoolean.False;
            // 
            // EditPlanogramPopup
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Transparent;
            Controls.Add(grpBack);
            Margin = new Padding(0);
            Name = "EditPlanogramPopup";
            Size = new Size(560, 120);
            grpBack.ClientArea.ResumeLayout(false);
            grpBack.ResumeLayout(false);
            grpLink.ClientArea.ResumeLayout(false);
            grpLink.ClientArea.PerformLayout();
            grpLink.ResumeLayout(false);
            ((ISupportInitialize)cmbLink).EndInit();
            grpId.ClientArea.ResumeLayout(false);
            grpId.ResumeLayout(false);
            ((ISupportInitialize)txtId).EndInit();
            grpReadOnly.ClientArea.ResumeLayout(false);
            grpReadOnly.ResumeLayout(false);
            ((ISupportInitialize)chkReadOnly).EndInit();
            ResumeLayout(false);
        }
    }
}
