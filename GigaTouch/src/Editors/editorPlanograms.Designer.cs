namespace GigaTouch.Editors
{
    partial class editorPlanograms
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(editorPlanograms));
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            this.grdPlanograms = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grpHeader = new Infragistics.Win.Misc.UltraPanel();
            this.grpReadOnly = new Infragistics.Win.Misc.UltraPanel();
            this.chkReadOnly = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpDescription = new Infragistics.Win.Misc.UltraPanel();
            this.txtDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblDescriptionTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpId = new Infragistics.Win.Misc.UltraPanel();
            this.lblIdValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblIdTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblPlanogramAdvice = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.grdPlanograms)).BeginInit();
            this.grpHeader.ClientArea.SuspendLayout();
            this.grpHeader.SuspendLayout();
            this.grpReadOnly.ClientArea.SuspendLayout();
            this.grpReadOnly.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnly)).BeginInit();
            this.grpDescription.ClientArea.SuspendLayout();
            this.grpDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).BeginInit();
            this.grpId.ClientArea.SuspendLayout();
            this.grpId.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdPlanograms
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdPlanograms.DisplayLayout.Appearance = appearance1;
            this.grdPlanograms.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdPlanograms.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdPlanograms.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdPlanograms.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdPlanograms.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdPlanograms.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdPlanograms.DisplayLayout.MaxColScrollRegions = 1;
            this.grdPlanograms.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdPlanograms.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdPlanograms.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdPlanograms.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdPlanograms.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdPlanograms.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdPlanograms.DisplayLayout.Override.CellAppearance = appearance8;
            this.grdPlanograms.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdPlanograms.DisplayLayout.Override.CellPadding = 0;
            this.grdPlanograms.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.Cell;
            appearance9.BackColor = System.Drawing.Color.SteelBlue;
            appearance9.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Row;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.GlassBottom;
            appearance9.ForeColor = System.Drawing.Color.Snow;
            this.grdPlanograms.DisplayLayout.Override.FilterRowAppearance = appearance9;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Row;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.grdPlanograms.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.grdPlanograms.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.grdPlanograms.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdPlanograms.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.grdPlanograms.DisplayLayout.Override.RowAppearance = appearance12;
            this.grdPlanograms.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdPlanograms.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.RowSelectorsAndBorders;
            this.grdPlanograms.DisplayLayout.Override.SpecialRowSeparatorHeight = 5;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdPlanograms.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.grdPlanograms.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdPlanograms.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdPlanograms.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdPlanograms.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPlanograms.Location = new System.Drawing.Point(0, 30);
            this.grdPlanograms.Name = "grdPlanograms";
            this.grdPlanograms.Size = new System.Drawing.Size(640, 450);
            this.grdPlanograms.TabIndex = 0;
            this.grdPlanograms.Text = "ultraGrid1";
            this.grdPlanograms.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdPlanograms_InitializeLayout);
            this.grdPlanograms.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grdPlanograms_DoubleClickRow);
            this.grdPlanograms.AfterRowActivate += new System.EventHandler(this.grdPlanograms_AfterRowActivate);
            // 
            // grpHeader
            // 
            // 
            // grpHeader.ClientArea
            // 
            this.grpHeader.ClientArea.Controls.Add(this.grpReadOnly);
            this.grpHeader.ClientArea.Controls.Add(this.grpDescription);
            this.grpHeader.ClientArea.Controls.Add(this.grpId);
            this.grpHeader.ClientArea.Controls.Add(this.lblPlanogramAdvice);
            this.grpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpHeader.Location = new System.Drawing.Point(0, 0);
            this.grpHeader.Name = "grpHeader";
            this.grpHeader.Size = new System.Drawing.Size(640, 30);
            this.grpHeader.TabIndex = 1;
            // 
            // grpReadOnly.ClientArea
            // 
            this.grpReadOnly.ClientArea.Controls.Add(this.chkReadOnly);
            this.grpReadOnly.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpReadOnly.Enabled = false;
            this.grpReadOnly.Location = new System.Drawing.Point(800, 0);
            this.grpReadOnly.Name = "grpReadOnly";
            this.grpReadOnly.Size = new System.Drawing.Size(120, 30);
            this.grpReadOnly.TabIndex = 13;
            // 
            // chkReadOnly
            // 
            appearance14.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance14.TextHAlignAsString = "Right";
            appearance14.TextVAlignAsString = "Middle";
            this.chkReadOnly.Appearance = appearance14;
            this.chkReadOnly.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkReadOnly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkReadOnly.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo((System.Drawing.Bitmap)(resources.GetObject("chkReadOnly.GlyphInfo")), "Custom checkbox glyphs");
            this.chkReadOnly.Location = new System.Drawing.Point(0, 0);
            this.chkReadOnly.Name = "chkReadOnly";
            this.chkReadOnly.Size = new System.Drawing.Size(120, 30);
            this.chkReadOnly.TabIndex = 0;
            this.chkReadOnly.Text = "ReadOnly";
            this.chkReadOnly.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpDescription.ClientArea
            // 
            this.grpDescription.ClientArea.Controls.Add(this.txtDescription);
            this.grpDescription.ClientArea.Controls.Add(this.lblDescriptionTitle);
            this.grpDescription.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpDescription.Location = new System.Drawing.Point(500, 0);
            this.grpDescription.Name = "grpDescription";
            this.grpDescription.Size = new System.Drawing.Size(300, 30);
            this.grpDescription.TabIndex = 5;
            // 
            // txtDescription
            // 
            appearance15.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance15.TextHAlignAsString = "Center";
            appearance15.TextVAlignAsString = "Middle";
            this.txtDescription.Appearance = appearance15;
            this.txtDescription.AutoSize = false;
            this.txtDescription.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.MaterialSimple;
            this.txtDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDescription.Location = new System.Drawing.Point(100, 0);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(200, 30);
            this.txtDescription.TabIndex = 1;
            this.txtDescription.Text = "Prod1";
            this.txtDescription.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblDescriptionTitle
            // 
            appearance16.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance16.TextHAlignAsString = "Right";
            appearance16.TextVAlignAsString = "Middle";
            this.lblDescriptionTitle.Appearance = appearance16;
            this.lblDescriptionTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDescriptionTitle.Location = new System.Drawing.Point(0, 0);
            this.lblDescriptionTitle.Name = "lblDescriptionTitle";
            this.lblDescriptionTitle.Size = new System.Drawing.Size(100, 30);
            this.lblDescriptionTitle.TabIndex = 0;
            this.lblDescriptionTitle.Text = "Description";
            this.lblDescriptionTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpId.ClientArea
            // 
            this.grpId.ClientArea.Controls.Add(this.lblIdValue);
            this.grpId.ClientArea.Controls.Add(this.lblIdTitle);
            this.grpId.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpId.Location = new System.Drawing.Point(350, 0);
            this.grpId.Name = "grpId";
            this.grpId.Size = new System.Drawing.Size(150, 30);
            this.grpId.TabIndex = 4;
            // 
            // lblIdValue
            // 
            appearance17.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance17.TextHAlignAsString = "Left";
            appearance17.TextVAlignAsString = "Middle";
            this.lblIdValue.Appearance = appearance17;
            this.lblIdValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblIdValue.Location = new System.Drawing.Point(100, 0);
            this.lblIdValue.Name = "lblIdValue";
            this.lblIdValue.Size = new System.Drawing.Size(50, 30);
            this.lblIdValue.TabIndex = 1;
            this.lblIdValue.Text = "Id";
            this.lblIdValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblIdTitle
            // 
            appearance18.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance18.TextHAlignAsString = "Right";
            appearance18.TextVAlignAsString = "Middle";
            this.lblIdTitle.Appearance = appearance18;
            this.lblIdTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblIdTitle.Location = new System.Drawing.Point(0, 0);
            this.lblIdTitle.Name = "lblIdTitle";
            this.lblIdTitle.Size = new System.Drawing.Size(100, 30);
            this.lblIdTitle.TabIndex = 0;
            this.lblIdTitle.Text = "ID";
            this.lblIdTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblPlanogramAdvice
            // 
            appearance19.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance19.TextHAlignAsString = "Right";
            appearance19.TextVAlignAsString = "Middle";
            this.lblPlanogramAdvice.Appearance = appearance19;
            this.lblPlanogramAdvice.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPlanogramAdvice.Location = new System.Drawing.Point(0, 0);
            this.lblPlanogramAdvice.Name = "lblPlanogramAdvice";
            this.lblPlanogramAdvice.Size = new System.Drawing.Size(350, 30);
            this.lblPlanogramAdvice.TabIndex = 14;
            this.lblPlanogramAdvice.Text = "Planogram advice";
            this.lblPlanogramAdvice.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // editorPlanograms
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Lavender;
            this.Controls.Add(this.grdPlanograms);
            this.Controls.Add(this.grpHeader);
            this.Name = "editorPlanograms";
            ((System.ComponentModel.ISupportInitialize)(this.grdPlanograms)).EndInit();
            this.grpHeader.ClientArea.ResumeLayout(false);
            this.grpHeader.ResumeLayout(false);
            this.grpReadOnly.ClientArea.ResumeLayout(false);
            this.grpReadOnly.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnly)).EndInit();
            this.grpDescription.ClientArea.ResumeLayout(false);
            this.grpDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription)).EndInit();
            this.grpId.ClientArea.ResumeLayout(false);
            this.grpId.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid grdPlanograms;
        private Infragistics.Win.Misc.UltraPanel grpHeader;
        private Infragistics.Win.Misc.UltraPanel grpDescription;
        private Infragistics.Win.Misc.UltraLabel lblDescriptionTitle;
        private Infragistics.Win.Misc.UltraPanel grpId;
        private Infragistics.Win.Misc.UltraLabel lblIdValue;
        private Infragistics.Win.Misc.UltraLabel lblIdTitle;
        private Infragistics.Win.Misc.UltraPanel grpReadOnly;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReadOnly;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDescription;
        private Infragistics.Win.Misc.UltraLabel lblPlanogramAdvice;
    }
}
