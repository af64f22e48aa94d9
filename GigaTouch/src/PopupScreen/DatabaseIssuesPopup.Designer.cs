namespace GigaTouch.PopupScreen
{
    partial class DatabaseIssuesPopup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseIssuesPopup));
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.grpBack = new Infragistics.Win.Misc.UltraPanel();
            this.grdIssues = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.chkShowInactives = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.grpOptions = new Infragistics.Win.Misc.UltraPanel();
            this.lblAllTo = new Infragistics.Win.Misc.UltraLabel();
            this.cmdAllTo = new Infragistics.Win.Misc.UltraButton();
            this.cmbAllTo = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.grpBack.ClientArea.SuspendLayout();
            this.grpBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdIssues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowInactives)).BeginInit();
            this.grpOptions.ClientArea.SuspendLayout();
            this.grpOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAllTo)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBack
            // 
            appearance1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpBack.Appearance = appearance1;
            // 
            // grpBack.ClientArea
            // 
            this.grpBack.ClientArea.Controls.Add(this.grdIssues);
            this.grpBack.ClientArea.Controls.Add(this.grpOptions);
            this.grpBack.ClientArea.Controls.Add(this.lblInstructions);
            this.grpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBack.Location = new System.Drawing.Point(0, 0);
            this.grpBack.Name = "grpBack";
            this.grpBack.Size = new System.Drawing.Size(996, 500);
            this.grpBack.TabIndex = 0;
            // 
            // grdIssues
            // 
            this.grdIssues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdIssues.Location = new System.Drawing.Point(0, 62);
            this.grdIssues.Name = "grdIssues";
            this.grdIssues.Size = new System.Drawing.Size(996, 438);
            this.grdIssues.TabIndex = 33;
            this.grdIssues.Text = "ultraGrid1";
            // 
            // chkShowInactives
            // 
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextVAlignAsString = "Middle";
            this.chkShowInactives.Appearance = appearance2;
            this.chkShowInactives.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkShowInactives.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkShowInactives.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkShowInactives.Location = new System.Drawing.Point(0, 0);
            this.chkShowInactives.Name = "chkShowInactives";
            this.chkShowInactives.Size = new System.Drawing.Size(255, 40);
            this.chkShowInactives.TabIndex = 35;
            this.chkShowInactives.Text = "Show visibility issues";
            this.chkShowInactives.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkShowInactives.CheckedChanged += new System.EventHandler(this.chkShowInactives_CheckedChanged);
            // 
            // lblInstructions
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance3;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Margin = new System.Windows.Forms.Padding(2);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Padding = new System.Drawing.Size(0, 2);
            this.lblInstructions.Size = new System.Drawing.Size(996, 22);
            this.lblInstructions.TabIndex = 34;
            this.lblInstructions.Text = "INSTRUCTIONS";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpOptions
            // 
            // 
            // grpOptions.ClientArea
            // 
            this.grpOptions.ClientArea.Controls.Add(this.lblAllTo);
            this.grpOptions.ClientArea.Controls.Add(this.cmbAllTo);
            this.grpOptions.ClientArea.Controls.Add(this.cmdAllTo);
            this.grpOptions.ClientArea.Controls.Add(this.chkShowInactives);
            this.grpOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpOptions.Location = new System.Drawing.Point(0, 22);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(996, 40);
            this.grpOptions.TabIndex = 36;
            // 
            // lblAllTo
            // 
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Right";
            appearance4.TextVAlignAsString = "Middle";
            this.lblAllTo.Appearance = appearance4;
            this.lblAllTo.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblAllTo.Location = new System.Drawing.Point(571, 0);
            this.lblAllTo.Name = "lblAllTo";
            this.lblAllTo.Size = new System.Drawing.Size(150, 40);
            this.lblAllTo.TabIndex = 36;
            this.lblAllTo.Text = "Set all actions to:";
            // 
            // cmdAllTo
            // 
            this.cmdAllTo.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdAllTo.Location = new System.Drawing.Point(921, 0);
            this.cmdAllTo.Name = "cmdAllTo";
            this.cmdAllTo.Size = new System.Drawing.Size(75, 40);
            this.cmdAllTo.TabIndex = 37;
            this.cmdAllTo.Text = "Set";
            this.cmdAllTo.Click += new System.EventHandler(this.cmdAllTo_Click);
            // 
            // cmbAllTo
            // 
            this.cmbAllTo.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmbAllTo.Location = new System.Drawing.Point(721, 0);
            this.cmbAllTo.Name = "cmbAllTo";
            this.cmbAllTo.Size = new System.Drawing.Size(200, 40);
            this.cmbAllTo.TabIndex = 38;
            // 
            // DatabaseIssuesPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DatabaseIssuesPopup";
            this.Size = new System.Drawing.Size(996, 500);
            this.grpBack.ClientArea.ResumeLayout(false);
            this.grpBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdIssues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowInactives)).EndInit();
            this.grpOptions.ClientArea.ResumeLayout(false);
            this.grpOptions.ClientArea.PerformLayout();
            this.grpOptions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbAllTo)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.Misc.UltraPanel grpBack;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdIssues;
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkShowInactives;
        private Infragistics.Win.Misc.UltraPanel grpOptions;
        private Infragistics.Win.Misc.UltraButton cmdAllTo;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbAllTo;
        private Infragistics.Win.Misc.UltraLabel lblAllTo;
    }
}
