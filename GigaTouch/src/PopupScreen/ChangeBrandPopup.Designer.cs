namespace GigaTouch.PopupScreen
{
    partial class ChangeBrandPopup
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblOriginalTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblOriginalValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblNewTitle = new Infragistics.Win.Misc.UltraLabel();
            this.cmbNewValue = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.picBrand = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.cmbNewValue)).BeginInit();
            this.SuspendLayout();
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.FullOpen = true;
            this.colorDialog1.SolidColorOnly = true;
            // 
            // lblTitle
            // 
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextVAlignAsString = "Middle";
            this.lblTitle.Appearance = appearance2;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(500, 23);
            this.lblTitle.TabIndex = 2;
            this.lblTitle.Text = "TITLE";
            this.lblTitle.UseAppStyling = false;
            this.lblTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblOriginalTitle
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextHAlignAsString = "Right";
            appearance3.TextVAlignAsString = "Middle";
            this.lblOriginalTitle.Appearance = appearance3;
            this.lblOriginalTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblOriginalTitle.Location = new System.Drawing.Point(0, 32);
            this.lblOriginalTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblOriginalTitle.Name = "lblOriginalTitle";
            this.lblOriginalTitle.Size = new System.Drawing.Size(176, 25);
            this.lblOriginalTitle.TabIndex = 4;
            this.lblOriginalTitle.Text = "Brand attuale:";
            this.lblOriginalTitle.UseAppStyling = false;
            this.lblOriginalTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblOriginalValue
            // 
            this.lblOriginalValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.lblOriginalValue.Appearance = appearance4;
            this.lblOriginalValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOriginalValue.Location = new System.Drawing.Point(182, 32);
            this.lblOriginalValue.Name = "lblOriginalValue";
            this.lblOriginalValue.Size = new System.Drawing.Size(230, 25);
            this.lblOriginalValue.TabIndex = 9;
            this.lblOriginalValue.Text = "BtnId";
            this.lblOriginalValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblNewTitle
            // 
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Right";
            appearance5.TextVAlignAsString = "Middle";
            this.lblNewTitle.Appearance = appearance5;
            this.lblNewTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblNewTitle.Location = new System.Drawing.Point(0, 60);
            this.lblNewTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblNewTitle.Name = "lblNewTitle";
            this.lblNewTitle.Size = new System.Drawing.Size(176, 50);
            this.lblNewTitle.TabIndex = 4;
            this.lblNewTitle.Text = "Nuova immagine brand";
            this.lblNewTitle.UseAppStyling = false;
            this.lblNewTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmbNewValue
            // 
            this.cmbNewValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            appearance6.ForeColor = System.Drawing.Color.SteelBlue;
            this.cmbNewValue.Appearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbNewValue.DisplayLayout.Appearance = appearance7;
            this.cmbNewValue.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbNewValue.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance9.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbNewValue.DisplayLayout.GroupByBox.Appearance = appearance9;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbNewValue.DisplayLayout.GroupByBox.BandLabelAppearance = appearance8;
            this.cmbNewValue.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance10.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance10.BackColor2 = System.Drawing.SystemColors.Control;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbNewValue.DisplayLayout.GroupByBox.PromptAppearance = appearance10;
            this.cmbNewValue.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbNewValue.DisplayLayout.MaxRowScrollRegions = 1;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance = appearance11;
            appearance12.BackColor = System.Drawing.SystemColors.Highlight;
            appearance12.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbNewValue.DisplayLayout.Override.ActiveRowAppearance = appearance12;
            this.cmbNewValue.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbNewValue.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            this.cmbNewValue.DisplayLayout.Override.CardAreaAppearance = appearance13;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            appearance14.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbNewValue.DisplayLayout.Override.CellAppearance = appearance14;
            this.cmbNewValue.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbNewValue.DisplayLayout.Override.CellPadding = 0;
            appearance15.BackColor = System.Drawing.SystemColors.Control;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbNewValue.DisplayLayout.Override.GroupByRowAppearance = appearance15;
            appearance16.TextHAlignAsString = "Left";
            this.cmbNewValue.DisplayLayout.Override.HeaderAppearance = appearance16;
            this.cmbNewValue.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbNewValue.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            appearance17.BorderColor = System.Drawing.Color.Silver;
            this.cmbNewValue.DisplayLayout.Override.RowAppearance = appearance17;
            this.cmbNewValue.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance18.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbNewValue.DisplayLayout.Override.TemplateAddRowAppearance = appearance18;
            this.cmbNewValue.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbNewValue.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbNewValue.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbNewValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbNewValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbNewValue.Location = new System.Drawing.Point(182, 72);
            this.cmbNewValue.MaxDropDownItems = 5;
            this.cmbNewValue.MaxLength = 128;
            this.cmbNewValue.Name = "cmbNewValue";
            this.cmbNewValue.PreferredDropDownSize = new System.Drawing.Size(300, 300);
            this.cmbNewValue.Size = new System.Drawing.Size(230, 29);
            this.cmbNewValue.TabIndex = 6;
            this.cmbNewValue.Text = "Brand";
            this.cmbNewValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbNewValue.ValueChanged += new System.EventHandler(this.cmbNewValue_ValueChanged);
            // 
            // picBrand
            // 
            this.picBrand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picBrand.BorderShadowColor = System.Drawing.Color.Empty;
            this.picBrand.BorderStyle = Infragistics.Win.UIElementBorderStyle.WindowsVista;
            this.picBrand.Location = new System.Drawing.Point(418, 29);
            this.picBrand.Name = "picBrand";
            this.picBrand.Size = new System.Drawing.Size(81, 81);
            this.picBrand.TabIndex = 11;
            // 
            // ChangeBrandPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.picBrand);
            this.Controls.Add(this.lblNewTitle);
            this.Controls.Add(this.lblOriginalTitle);
            this.Controls.Add(this.lblOriginalValue);
            this.Controls.Add(this.cmbNewValue);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ChangeBrandPopup";
            this.Size = new System.Drawing.Size(500, 120);
            ((System.ComponentModel.ISupportInitialize)(this.cmbNewValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ColorDialog colorDialog1;
        private Infragistics.Win.Misc.UltraLabel lblTitle;
        private Infragistics.Win.Misc.UltraLabel lblOriginalTitle;
        private Infragistics.Win.Misc.UltraLabel lblOriginalValue;
        private Infragistics.Win.Misc.UltraLabel lblNewTitle;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbNewValue;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picBrand;
    }
}
