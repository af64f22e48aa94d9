namespace GigaTouch.PopupScreen {
    
    
    /// <summary>
    ///SyncDbPopup
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Windows.Forms", "4.0.30319.17929")]
    partial class SyncDbPopup {
        
        private System.ComponentModel.IContainer components;
        
        /// <summary>
        /// Children docked Top stack in reverse add order: lblInstructions at 0, the product panel
        /// at 42, lblCatOption at 134 (42 + 92).
        /// </summary>
        private Infragistics.Win.Misc.UltraPanel grpBack;
        
        private Infragistics.Win.Misc.UltraPanel grpProdOnlyInPack;
        
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optProdOption;
        
        private Infragistics.Win.Misc.UltraLabel lblProdOption;
        
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optCatOption;
        
        private Infragistics.Win.Misc.UltraLabel lblCatOption;
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        /// <summary>
        /// Item DataValues 0, 1, 2 equal their indexes. InitTextes replaces the Italian texts at
        /// runtime.
        /// </summary>
        private void InitializeComponent() {
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncDbPopup));
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem19 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem16 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem18 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            this.grpBack = new Infragistics.Win.Misc.UltraPanel();
            this.optCatOption = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblCatOption = new Infragistics.Win.Misc.UltraLabel();
            this.grpProdOnlyInPack = new Infragistics.Win.Misc.UltraPanel();
            this.optProdOption = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblProdOption = new Infragistics.Win.Misc.UltraLabel();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.grpBack.ClientArea.SuspendLayout();
            this.grpBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optCatOption)).BeginInit();
            this.grpProdOnlyInPack.ClientArea.SuspendLayout();
            this.grpProdOnlyInPack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optProdOption)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBack
            // 
            appearance37.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpBack.Appearance = appearance37;
            // 
            // grpBack.ClientArea
            // 
            this.grpBack.ClientArea.Controls.Add(this.optCatOption);
            this.grpBack.ClientArea.Controls.Add(this.lblCatOption);
            this.grpBack.ClientArea.Controls.Add(this.grpProdOnlyInPack);
            this.grpBack.ClientArea.Controls.Add(this.lblInstructions);
            this.grpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBack.Location = new System.Drawing.Point(0, 0);
            this.grpBack.Name = "grpBack";
            this.grpBack.Size = new System.Drawing.Size(396, 240);
            this.grpBack.TabIndex = 12;
            // 
            // optCatOption
            // 
            this.optCatOption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.optCatOption.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optCatOption.CheckedIndex = 0;
            this.optCatOption.GlyphInfo = new Infragistics.Win.RadioButtonImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("optCatOption.GlyphInfo"))), "Custom radio button glyphs");
            appearance45.ForeColor = System.Drawing.Color.MidnightBlue;
            this.optCatOption.ItemAppearance = appearance45;
            valueListItem10.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem10.DataValue = 0;
            valueListItem10.DisplayText = "Aggiungili al Database di GigaTouch";
            valueListItem11.DataValue = 1;
            valueListItem11.DisplayText = "Lasciali nel Database di pacchetto";
            valueListItem12.DataValue = 2;
            valueListItem12.DisplayText = "Eliminali dal Database di pacchetto";
            this.optCatOption.Items.AddRange(new Infragistics.Win.ValueListItem[] {
                        valueListItem10,
                        valueListItem11,
                        valueListItem12});
            this.optCatOption.ItemSpacingVertical = 2;
            this.optCatOption.Location = new System.Drawing.Point(0, 173);
            this.optCatOption.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.optCatOption.Name = "optCatOption";
            this.optCatOption.Size = new System.Drawing.Size(390, 79);
            this.optCatOption.TabIndex = 36;
            this.optCatOption.Text = "Aggiungili al Database di GigaTouch";
            this.optCatOption.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblCatOption
            // 
            appearance48.FontData.BoldAsString = "True";
            appearance48.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance48.TextHAlignAsString = "Left";
            appearance48.TextVAlignAsString = "Middle";
            this.lblCatOption.Appearance = appearance48;
            this.lblCatOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCatOption.Location = new System.Drawing.Point(0, 134);
            this.lblCatOption.Margin = new System.Windows.Forms.Padding(0);
            this.lblCatOption.Name = "lblCatOption";
            this.lblCatOption.Size = new System.Drawing.Size(396, 39);
            this.lblCatOption.TabIndex = 35;
            this.lblCatOption.Text = "Se nel database di pacchetto sono presenti delle categorie che non sono definite" +
                " nel database di GigaTouch";
            this.lblCatOption.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpProdOnlyInPack
            // 
            // 
            // grpProdOnlyInPack.ClientArea
            // 
            this.grpProdOnlyInPack.ClientArea.Controls.Add(this.optProdOption);
            this.grpProdOnlyInPack.ClientArea.Controls.Add(this.lblProdOption);
            this.grpProdOnlyInPack.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpProdOnlyInPack.Location = new System.Drawing.Point(0, 42);
            this.grpProdOnlyInPack.Name = "grpProdOnlyInPack";
            this.grpProdOnlyInPack.Size = new System.Drawing.Size(396, 92);
            this.grpProdOnlyInPack.TabIndex = 22;
            // 
            // optProdOption
            // 
            this.optProdOption.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.optProdOption.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optProdOption.CheckedIndex = 0;
            this.optProdOption.GlyphInfo = new Infragistics.Win.RadioButtonImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("optProdOption.GlyphInfo"))), "Custom radio button glyphs");
            appearance33.ForeColor = System.Drawing.Color.MidnightBlue;
            this.optProdOption.ItemAppearance = appearance33;
            valueListItem19.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem19.DataValue = 0;
            valueListItem19.DisplayText = "Aggiungili al Database di GigaTouch";
            valueListItem16.DataValue = 1;
            valueListItem16.DisplayText = "Lasciali nel Database di pacchetto";
            valueListItem18.DataValue = 2;
            valueListItem18.DisplayText = "Eliminali dal Database di pacchetto";
            this.optProdOption.Items.AddRange(new Infragistics.Win.ValueListItem[] {
                        valueListItem19,
                        valueListItem16,
                        valueListItem18});
            this.optProdOption.ItemSpacingVertical = 2;
            this.optProdOption.Location = new System.Drawing.Point(3, 39);
            this.optProdOption.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.optProdOption.Name = "optProdOption";
            this.optProdOption.Size = new System.Drawing.Size(390, 59);
            this.optProdOption.TabIndex = 2;
            this.optProdOption.Text = "Aggiungili al Database di GigaTouch";
            this.optProdOption.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblProdOption
            // 
            appearance36.FontData.BoldAsString = "True";
            appearance36.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance36.TextHAlignAsString = "Left";
            appearance36.TextVAlignAsString = "Middle";
            this.lblProdOption.Appearance = appearance36;
            this.lblProdOption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProdOption.Location = new System.Drawing.Point(0, 0);
            this.lblProdOption.Margin = new System.Windows.Forms.Padding(0);
            this.lblProdOption.Name = "lblProdOption";
            this.lblProdOption.Size = new System.Drawing.Size(396, 39);
            this.lblProdOption.TabIndex = 0;
            this.lblProdOption.Text = "Se nel database di pacchetto sono presenti dei prodotti che non sono definiti ne" +
                "l database di GigaTouch";
            this.lblProdOption.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblInstructions
            // 
            appearance35.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance35.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance35;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Margin = new System.Windows.Forms.Padding(2);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Padding = new System.Drawing.Size(0, 2);
            this.lblInstructions.Size = new System.Drawing.Size(396, 42);
            this.lblInstructions.TabIndex = 34;
            this.lblInstructions.Text = "INSTRUCTIONS MESSAGE EDIT";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // SyncDbPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.grpBack);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SyncDbPopup";
            this.Size = new System.Drawing.Size(396, 240);
            this.grpBack.ClientArea.ResumeLayout(false);
            this.grpBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optCatOption)).EndInit();
            this.grpProdOnlyInPack.ClientArea.ResumeLayout(false);
            this.grpProdOnlyInPack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optProdOption)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
