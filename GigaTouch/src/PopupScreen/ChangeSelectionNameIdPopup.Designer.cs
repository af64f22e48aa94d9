namespace GigaTouch.PopupScreen
{
    partial class ChangeSelectionNameIdPopup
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
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblSelectionIdTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblSelectionIdValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblOriginalTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblOriginalValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblNewTitle = new Infragistics.Win.Misc.UltraLabel();
            this.cmbNewValue = new Infragistics.Win.UltraWinGrid.UltraCombo();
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
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextVAlignAsString = "Middle";
            this.lblTitle.Appearance = appearance1;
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
            // lblSelectionIdTitle
            // 
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextHAlignAsString = "Right";
            appearance2.TextVAlignAsString = "Middle";
            this.lblSelectionIdTitle.Appearance = appearance2;
            this.lblSelectionIdTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblSelectionIdTitle.Location = new System.Drawing.Point(3, 29);
            this.lblSelectionIdTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblSelectionIdTitle.Name = "lblSelectionIdTitle";
            this.lblSelectionIdTitle.Size = new System.Drawing.Size(110, 25);
            this.lblSelectionIdTitle.TabIndex = 4;
            this.lblSelectionIdTitle.Text = "Id selezione:";
            this.lblSelectionIdTitle.UseAppStyling = false;
            this.lblSelectionIdTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblSelectionIdValue
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextHAlignAsString = "Left";
            appearance3.TextVAlignAsString = "Middle";
            this.lblSelectionIdValue.Appearance = appearance3;
            this.lblSelectionIdValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectionIdValue.Location = new System.Drawing.Point(119, 29);
            this.lblSelectionIdValue.Name = "lblSelectionIdValue";
            this.lblSelectionIdValue.Size = new System.Drawing.Size(50, 25);
            this.lblSelectionIdValue.TabIndex = 9;
            this.lblSelectionIdValue.Text = "SelId";
            this.lblSelectionIdValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblOriginalTitle
            // 
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Right";
            appearance4.TextVAlignAsString = "Middle";
            this.lblOriginalTitle.Appearance = appearance4;
            this.lblOriginalTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblOriginalTitle.Location = new System.Drawing.Point(175, 29);
            this.lblOriginalTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblOriginalTitle.Name = "lblOriginalTitle";
            this.lblOriginalTitle.Size = new System.Drawing.Size(110, 25);
            this.lblOriginalTitle.TabIndex = 4;
            this.lblOriginalTitle.Text = "Nome attuale:";
            this.lblOriginalTitle.UseAppStyling = false;
            this.lblOriginalTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblOriginalValue
            // 
            this.lblOriginalValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Left";
            appearance5.TextVAlignAsString = "Middle";
            this.lblOriginalValue.Appearance = appearance5;
            this.lblOriginalValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOriginalValue.Location = new System.Drawing.Point(291, 29);
            this.lblOriginalValue.Name = "lblOriginalValue";
            this.lblOriginalValue.Size = new System.Drawing.Size(206, 25);
            this.lblOriginalValue.TabIndex = 9;
            this.lblOriginalValue.Text = "Sel initial name id";
            this.lblOriginalValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblNewTitle
            // 
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.TextHAlignAsString = "Right";
            appearance6.TextVAlignAsString = "Middle";
            this.lblNewTitle.Appearance = appearance6;
            this.lblNewTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold);
            this.lblNewTitle.Location = new System.Drawing.Point(0, 60);
            this.lblNewTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblNewTitle.Name = "lblNewTitle";
            this.lblNewTitle.Size = new System.Drawing.Size(169, 31);
            this.lblNewTitle.TabIndex = 4;
            this.lblNewTitle.Text = "Id nome da assegnare al pulsante:";
            this.lblNewTitle.UseAppStyling = false;
            this.lblNewTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmbNewValue
            // 
            this.cmbNewValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance7.ForeColor = System.Drawing.Color.SteelBlue;
            this.cmbNewValue.Appearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbNewValue.DisplayLayout.Appearance = appearance8;
            this.cmbNewValue.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbNewValue.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance9.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbNewValue.DisplayLayout.GroupByBox.Appearance = appearance9;
            appearance10.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbNewValue.DisplayLayout.GroupByBox.BandLabelAppearance = appearance10;
            this.cmbNewValue.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance11.BackColor2 = System.Drawing.SystemColors.Control;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance11.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbNewValue.DisplayLayout.GroupByBox.PromptAppearance = appearance11;
            this.cmbNewValue.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbNewValue.DisplayLayout.MaxRowScrollRegions = 1;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance = appearance12;
            appearance13.BackColor = System.Drawing.SystemColors.Highlight;
            appearance13.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbNewValue.DisplayLayout.Override.ActiveRowAppearance = appearance13;
            this.cmbNewValue.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbNewValue.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            this.cmbNewValue.DisplayLayout.Override.CardAreaAppearance = appearance14;
            appearance15.BorderColor = System.Drawing.Color.Silver;
            appearance15.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbNewValue.DisplayLayout.Override.CellAppearance = appearance15;
            this.cmbNewValue.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbNewValue.DisplayLayout.Override.CellPadding = 0;
            appearance16.BackColor = System.Drawing.SystemColors.Control;
            appearance16.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance16.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance16.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbNewValue.DisplayLayout.Override.GroupByRowAppearance = appearance16;
            appearance17.TextHAlignAsString = "Left";
            this.cmbNewValue.DisplayLayout.Override.HeaderAppearance = appearance17;
            this.cmbNewValue.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbNewValue.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            this.cmbNewValue.DisplayLayout.Override.RowAppearance = appearance18;
            this.cmbNewValue.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbNewValue.DisplayLayout.Override.TemplateAddRowAppearance = appearance19;
            this.cmbNewValue.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbNewValue.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbNewValue.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbNewValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.cmbNewValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbNewValue.Location = new System.Drawing.Point(175, 62);
            this.cmbNewValue.MaxDropDownItems = 5;
            this.cmbNewValue.MaxLength = 128;
            this.cmbNewValue.Name = "cmbNewValue";
            this.cmbNewValue.PreferredDropDownSize = new System.Drawing.Size(300, 300);
            this.cmbNewValue.Size = new System.Drawing.Size(322, 29);
            this.cmbNewValue.TabIndex = 6;
            this.cmbNewValue.Text = "Name";
            this.cmbNewValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbNewValue.ValueChanged += new System.EventHandler(this.cmbNewValue_ValueChanged);
            // 
            // ChangeSelectionNameIdPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblNewTitle);
            this.Controls.Add(this.lblOriginalTitle);
            this.Controls.Add(this.lblSelectionIdTitle);
            this.Controls.Add(this.lblOriginalValue);
            this.Controls.Add(this.lblSelectionIdValue);
            this.Controls.Add(this.cmbNewValue);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ChangeSelectionNameIdPopup";
            this.Size = new System.Drawing.Size(500, 120);
            ((System.ComponentModel.ISupportInitialize)(this.cmbNewValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ColorDialog colorDialog1;
        private Infragistics.Win.Misc.UltraLabel lblTitle;
        private Infragistics.Win.Misc.UltraLabel lblSelectionIdTitle;
        private Infragistics.Win.Misc.UltraLabel lblSelectionIdValue;
        private Infragistics.Win.Misc.UltraLabel lblOriginalTitle;
        private Infragistics.Win.Misc.UltraLabel lblOriginalValue;
        private Infragistics.Win.Misc.UltraLabel lblNewTitle;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbNewValue;
    }
}
