namespace GigaTouch.PopupScreen
{
    partial class EditPositionPopup
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditPositionPopup));
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.grpBack = new Infragistics.Win.Misc.UltraPanel();
            this.grpReadOnly = new Infragistics.Win.Misc.UltraPanel();
            this.chkReadOnly = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpId = new Infragistics.Win.Misc.UltraPanel();
            this.lblIdValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblId = new Infragistics.Win.Misc.UltraLabel();
            this.grpLink = new Infragistics.Win.Misc.UltraPanel();
            this.cmbLink = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblLink = new Infragistics.Win.Misc.UltraLabel();
            this.grpBack.ClientArea.SuspendLayout();
            this.grpBack.SuspendLayout();
            this.grpReadOnly.ClientArea.SuspendLayout();
            this.grpReadOnly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnly)).BeginInit();
            this.grpId.ClientArea.SuspendLayout();
            this.grpId.SuspendLayout();
            this.grpLink.ClientArea.SuspendLayout();
            this.grpLink.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLink)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance1;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Margin = new System.Windows.Forms.Padding(2);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Padding = new System.Drawing.Size(0, 2);
            this.lblInstructions.Size = new System.Drawing.Size(560, 32);
            this.lblInstructions.TabIndex = 2;
            this.lblInstructions.Text = "INSTRUCTIONS";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpBack
            // 
            appearance2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpBack.Appearance = appearance2;
            // 
            // grpBack.ClientArea
            // 
            this.grpBack.ClientArea.Controls.Add(this.grpReadOnly);
            this.grpBack.ClientArea.Controls.Add(this.grpId);
            this.grpBack.ClientArea.Controls.Add(this.grpLink);
            this.grpBack.ClientArea.Controls.Add(this.lblInstructions);
            this.grpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBack.Location = new System.Drawing.Point(0, 0);
            this.grpBack.Name = "grpBack";
            this.grpBack.Size = new System.Drawing.Size(560, 120);
            this.grpBack.TabIndex = 11;
            // 
            // grpReadOnly
            // 
            this.grpReadOnly.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpReadOnly.ClientArea
            // 
            this.grpReadOnly.ClientArea.Controls.Add(this.chkReadOnly);
            this.grpReadOnly.Enabled = false;
            this.grpReadOnly.Location = new System.Drawing.Point(402, 37);
            this.grpReadOnly.Name = "grpReadOnly";
            this.grpReadOnly.Size = new System.Drawing.Size(150, 30);
            this.grpReadOnly.TabIndex = 19;
            // 
            // chkReadOnly
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextHAlignAsString = "Right";
            appearance3.TextVAlignAsString = "Middle";
            this.chkReadOnly.Appearance = appearance3;
            this.chkReadOnly.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkReadOnly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkReadOnly.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkReadOnly.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkReadOnly.Location = new System.Drawing.Point(0, 0);
            this.chkReadOnly.Name = "chkReadOnly";
            this.chkReadOnly.Size = new System.Drawing.Size(150, 30);
            this.chkReadOnly.TabIndex = 0;
            this.chkReadOnly.Text = "ReadOnly";
            this.chkReadOnly.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpId
            // 
            this.grpId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpId.ClientArea
            // 
            this.grpId.ClientArea.Controls.Add(this.lblIdValue);
            this.grpId.ClientArea.Controls.Add(this.lblId);
            this.grpId.Location = new System.Drawing.Point(6, 37);
            this.grpId.Name = "grpId";
            this.grpId.Size = new System.Drawing.Size(300, 24);
            this.grpId.TabIndex = 18;
            // 
            // lblIdValue
            // 
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.lblIdValue.Appearance = appearance4;
            this.lblIdValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblIdValue.Location = new System.Drawing.Point(120, 0);
            this.lblIdValue.Name = "lblIdValue";
            this.lblIdValue.Size = new System.Drawing.Size(180, 24);
            this.lblIdValue.TabIndex = 1;
            this.lblIdValue.Text = "ID";
            this.lblIdValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblId
            // 
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Right";
            appearance5.TextVAlignAsString = "Middle";
            this.lblId.Appearance = appearance5;
            this.lblId.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblId.Location = new System.Drawing.Point(0, 0);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(120, 24);
            this.lblId.TabIndex = 0;
            this.lblId.Text = "ID";
            this.lblId.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpLink
            // 
            this.grpLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpLink.ClientArea
            // 
            this.grpLink.ClientArea.Controls.Add(this.cmbLink);
            this.grpLink.ClientArea.Controls.Add(this.lblLink);
            this.grpLink.Location = new System.Drawing.Point(6, 73);
            this.grpLink.Name = "grpLink";
            this.grpLink.Size = new System.Drawing.Size(546, 30);
            this.grpLink.TabIndex = 17;
            // 
            // cmbLink
            // 
            this.cmbLink.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cmbLink.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2010;
            this.cmbLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbLink.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.DisplayTextAndPicture;
            this.cmbLink.LimitToList = true;
            this.cmbLink.Location = new System.Drawing.Point(120, 0);
            this.cmbLink.Name = "cmbLink";
            this.cmbLink.Size = new System.Drawing.Size(426, 30);
            this.cmbLink.TabIndex = 1;
            this.cmbLink.Text = "No link";
            this.cmbLink.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblLink
            // 
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.TextHAlignAsString = "Right";
            appearance6.TextVAlignAsString = "Middle";
            this.lblLink.Appearance = appearance6;
            this.lblLink.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblLink.Location = new System.Drawing.Point(0, 0);
            this.lblLink.Name = "lblLink";
            this.lblLink.Size = new System.Drawing.Size(120, 30);
            this.lblLink.TabIndex = 0;
            this.lblLink.Text = "Link to product";
            this.lblLink.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // EditPositionPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EditPositionPopup";
            this.Size = new System.Drawing.Size(560, 120);
            this.grpBack.ClientArea.ResumeLayout(false);
            this.grpBack.ResumeLayout(false);
            this.grpReadOnly.ClientArea.ResumeLayout(false);
            this.grpReadOnly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnly)).EndInit();
            this.grpId.ClientArea.ResumeLayout(false);
            this.grpId.ResumeLayout(false);
            this.grpLink.ClientArea.ResumeLayout(false);
            this.grpLink.ClientArea.PerformLayout();
            this.grpLink.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbLink)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraPanel grpBack;
        private Infragistics.Win.Misc.UltraPanel grpLink;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbLink;
        private Infragistics.Win.Misc.UltraLabel lblLink;
        private Infragistics.Win.Misc.UltraPanel grpId;
        private Infragistics.Win.Misc.UltraLabel lblId;
        private Infragistics.Win.Misc.UltraPanel grpReadOnly;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReadOnly;
        private Infragistics.Win.Misc.UltraLabel lblIdValue;
    }
}
