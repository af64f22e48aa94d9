namespace GigaTouch.Editors.PropertiesViewer
{
    partial class PropertiesItem
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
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
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.splitter = new Infragistics.Win.Misc.UltraSplitter();
            this.cmbValue = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.txtValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdMore = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            appearance1.ForeColor = System.Drawing.Color.SlateGray;
            appearance1.TextVAlignAsString = "Middle";
            this.lblTitle.Appearance = appearance1;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(1);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(125, 25);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "ultraLabel1";
            // 
            // splitter
            // 
            appearance2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.splitter.Appearance = appearance2;
            this.splitter.BackColor = System.Drawing.Color.LightSteelBlue;
            this.splitter.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.splitter.CollapseUIType = Infragistics.Win.Misc.CollapseUIType.None;
            this.splitter.Location = new System.Drawing.Point(125, 0);
            this.splitter.Name = "splitter";
            this.splitter.RestoreExtent = 100;
            this.splitter.Size = new System.Drawing.Size(5, 25);
            this.splitter.TabIndex = 1;
            // 
            // cmbValue
            // 
            appearance3.BackColor = System.Drawing.Color.Lavender;
            appearance3.ForeColor = System.Drawing.Color.SlateGray;
            this.cmbValue.Appearance = appearance3;
            this.cmbValue.AutoSize = false;
            this.cmbValue.AutoSuggestFilterMode = Infragistics.Win.AutoSuggestFilterMode.Contains;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbValue.DisplayLayout.Appearance = appearance4;
            this.cmbValue.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbValue.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance5.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbValue.DisplayLayout.GroupByBox.Appearance = appearance5;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbValue.DisplayLayout.GroupByBox.BandLabelAppearance = appearance6;
            this.cmbValue.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance7.BackColor2 = System.Drawing.SystemColors.Control;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbValue.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
            this.cmbValue.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbValue.DisplayLayout.MaxRowScrollRegions = 1;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbValue.DisplayLayout.Override.ActiveCellAppearance = appearance8;
            appearance9.BackColor = System.Drawing.SystemColors.Highlight;
            appearance9.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbValue.DisplayLayout.Override.ActiveRowAppearance = appearance9;
            this.cmbValue.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbValue.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            this.cmbValue.DisplayLayout.Override.CardAreaAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            appearance11.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbValue.DisplayLayout.Override.CellAppearance = appearance11;
            this.cmbValue.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbValue.DisplayLayout.Override.CellPadding = 0;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbValue.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance13.TextHAlignAsString = "Left";
            this.cmbValue.DisplayLayout.Override.HeaderAppearance = appearance13;
            this.cmbValue.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbValue.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            this.cmbValue.DisplayLayout.Override.RowAppearance = appearance14;
            this.cmbValue.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance15.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbValue.DisplayLayout.Override.TemplateAddRowAppearance = appearance15;
            this.cmbValue.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbValue.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbValue.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbValue.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbValue.LimitToList = true;
            this.cmbValue.Location = new System.Drawing.Point(130, 0);
            this.cmbValue.Margin = new System.Windows.Forms.Padding(1);
            this.cmbValue.Name = "cmbValue";
            this.cmbValue.Size = new System.Drawing.Size(116, 25);
            this.cmbValue.TabIndex = 4;
            this.cmbValue.ValueChanged += new System.EventHandler(this.cmbValue_ValueChanged);
            // 
            // txtValue
            // 
            appearance16.BackColor = System.Drawing.Color.Lavender;
            appearance16.ForeColor = System.Drawing.Color.SlateGray;
            this.txtValue.Appearance = appearance16;
            this.txtValue.AutoSize = false;
            this.txtValue.BackColor = System.Drawing.Color.Lavender;
            this.txtValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorder;
            this.txtValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtValue.Location = new System.Drawing.Point(130, 0);
            this.txtValue.Margin = new System.Windows.Forms.Padding(1);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(91, 25);
            this.txtValue.TabIndex = 5;
            this.txtValue.Text = "ultraTextEditor1";
            this.txtValue.ValueChanged += new System.EventHandler(this.txtValue_ValueChanged);
            // 
            // cmdMore
            // 
            this.cmdMore.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdMore.Location = new System.Drawing.Point(221, 0);
            this.cmdMore.Margin = new System.Windows.Forms.Padding(1);
            this.cmdMore.Name = "cmdMore";
            this.cmdMore.Size = new System.Drawing.Size(25, 25);
            this.cmdMore.TabIndex = 3;
            this.cmdMore.Text = "...";
            this.cmdMore.Click += new System.EventHandler(this.cmdMore_Click);
            // 
            // PropertiesItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Lavender;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.cmdMore);
            this.Controls.Add(this.cmbValue);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.lblTitle);
            this.Name = "PropertiesItem";
            this.Size = new System.Drawing.Size(246, 25);
            ((System.ComponentModel.ISupportInitialize)(this.cmbValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblTitle;
        private Infragistics.Win.Misc.UltraSplitter splitter;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbValue;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtValue;
        private Infragistics.Win.Misc.UltraButton cmdMore;
    }
}
