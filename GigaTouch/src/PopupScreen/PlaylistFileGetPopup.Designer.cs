namespace GigaTouch.PopupScreen
{
    public partial class PlaylistFileGetPopup : global::System.Windows.Forms.UserControl
    {
        private global::System.ComponentModel.IContainer components = null;
        private global::Infragistics.Win.Misc.UltraLabel lblInstructions;
        private global::Infragistics.Win.Misc.UltraPanel grpContent;
        private global::Infragistics.Win.UltraWinGrid.UltraGrid grdContent;

        protected override void Dispose(
        bool disposing)
    	{
        if (disposing 
        && components != null)
        		{
            	components.Dispose();
        		}
        	base.Dispose(disposing);
    	}

        private void InitializeComponent()
        {
            global::Infragistics.Win.Appearance appearance1 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance2 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance3 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance4 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance5 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance6 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance7 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance8 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance9 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance10 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance11 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance12 = new global::Infragistics.Win.Appearance();
            global::Infragistics.Win.Appearance appearance13 = new global::Infragistics.Win.Appearance();
            this.lblInstructions = new global::Infragistics.Win.Misc.UltraLabel();
            this.grpContent = new global::Infragistics.Win.Misc.UltraPanel();
            this.grdContent = new global::Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grpContent.ClientArea.SuspendLayout();
            this.grpContent.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)(this.grdContent)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance1.ForeColor = global::System.Drawing.Color.MidnightBlue;
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.lblInstructions.Appearance = appearance1;
            this.lblInstructions.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Location = new global::System.Drawing.Point(0, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new global::System.Drawing.Size(496, 40);
            this.lblInstructions.TabIndex = 4;
            this.lblInstructions.Text = "instructions";
            // 
            // grpContent
            // 
            this.grpContent.AutoScroll = true;
            // 
            // grpContent.ClientArea
            // 
            this.grpContent.ClientArea.Controls.Add(this.grdContent);
            this.grpContent.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.grpContent.Location = new global::System.Drawing.Point(0, 40);
            this.grpContent.Name = "grpContent";
            this.grpContent.Size = new global::System.Drawing.Size(496, 456);
            this.grpContent.TabIndex = 6;
            // 
            // grdContent
            // 
            appearance2.BackColor = global::System.Drawing.SystemColors.Window;
            appearance2.BorderColor = global::System.Drawing.SystemColors.InactiveCaption;
            this.grdContent.DisplayLayout.Appearance = appearance2;
            this.grdContent.DisplayLayout.BorderStyle = global::Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdContent.DisplayLayout.CaptionVisible = global::Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = global::System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = global::System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = global::Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = global::System.Drawing.SystemColors.Window;
            this.grdContent.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = global::System.Drawing.SystemColors.GrayText;
            this.grdContent.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.grdContent.DisplayLayout.GroupByBox.BorderStyle = global::Infragistics.Win.UIElementBorderStyle.Solid;
            appearance5.BackColor = global::System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = global::System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = global::Infragistics.Win.GradientStyle.Horizontal;
            appearance5.ForeColor = global::System.Drawing.SystemColors.GrayText;
            this.grdContent.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.grdContent.DisplayLayout.MaxColScrollRegions = 1;
            this.grdContent.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = global::System.Drawing.SystemColors.Window;
            appearance6.ForeColor = global::System.Drawing.SystemColors.ControlText;
            this.grdContent.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = global::System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = global::System.Drawing.SystemColors.HighlightText;
            this.grdContent.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.grdContent.DisplayLayout.Override.BorderStyleCell = global::Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdContent.DisplayLayout.Override.BorderStyleRow = global::Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = global::System.Drawing.SystemColors.Window;
            this.grdContent.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = global::System.Drawing.Color.Silver;
            appearance9.TextTrimming = global::Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdContent.DisplayLayout.Override.CellAppearance = appearance9;
            this.grdContent.DisplayLayout.Override.CellClickAction = global::Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdContent.DisplayLayout.Override.CellPadding = 0;
            appearance10.BackColor = global::System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = global::System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = global::Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = global::Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = global::System.Drawing.SystemColors.Window;
            this.grdContent.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.grdContent.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.grdContent.DisplayLayout.Override.HeaderClickAction = global::Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdContent.DisplayLayout.Override.HeaderStyle = global::Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = global::System.Drawing.SystemColors.Window;
            appearance12.BorderColor = global::System.Drawing.Color.Silver;
            this.grdContent.DisplayLayout.Override.RowAppearance = appearance12;
            this.grdContent.DisplayLayout.Override.RowSelectors = global::Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = global::System.Drawing.SystemColors.ControlLight;
            this.grdContent.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.grdContent.DisplayLayout.ScrollBounds = global::Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdContent.DisplayLayout.ScrollStyle = global::Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdContent.DisplayLayout.ViewStyleBand = global::Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdContent.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.grdContent.Location = new global::System.Drawing.Point(0, 0);
            this.grdContent.Name = "grdContent";
            this.grdContent.Size = new global::System.Drawing.Size(496, 456);
            this.grdContent.TabIndex = 0;
            this.grdContent.Text = "ultraGrid1";
            this.grdContent.AfterRowActivate += new global::System.EventHandler(this.grd_AfterRowActivate);
            // 
            // PlaylistFileGetPopup
            // 
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = global::System.Drawing.Color.Lavender;
            this.Controls.Add(this.grpContent);
            this.Controls.Add(this.lblInstructions);
            this.Cursor = global::System.Windows.Forms.Cursors.Default;
            this.Margin = new global::System.Windows.Forms.Padding(0);
            this.Name = "PlaylistFileGetPopup";
            this.Size = new global::System.Drawing.Size(496, 496);
            this.grpContent.ClientArea.ResumeLayout(false);
            this.grpContent.ResumeLayout(false);
            ((global::System.ComponentModel.ISupportInitialize)(this.grdContent)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
