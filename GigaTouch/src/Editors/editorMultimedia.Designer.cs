namespace GigaTouch.Editors
{
    public partial class editorMultimedia
    {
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
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
            this.rightSplitter = new Infragistics.Win.Misc.UltraSplitter();
            this.previewRightPanel = new Infragistics.Win.Misc.UltraPanel();
            this.grpRightPreviewer = new System.Windows.Forms.Panel();
            this.rightGifHost = new System.Windows.Forms.PictureBox();
            this.rightElementHost = new System.Windows.Forms.Integration.ElementHost();
            this.grpPictureRightControls = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmbPicZoom = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.txtPicZoom = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblPicDesignSizeValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblPicSizeValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblPicDesignSizeTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblPicSizeTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblPicZoomTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpAnimationRightControls = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmbAniFrameRate = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cmbAniZoom = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.txtAniZoom = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdAniRightPlay = new Infragistics.Win.Misc.UltraButton();
            this.chkAniRightPause = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmdAniRightStop = new Infragistics.Win.Misc.UltraButton();
            this.trkAniVolume = new Infragistics.Win.UltraWinEditors.UltraTrackBar();
            this.trkAniRightFrames = new Infragistics.Win.UltraWinEditors.UltraTrackBar();
            this.lblAniVolumeValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblAniVolumeTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblAniRightSizeValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblAniRightSizeTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblAniZoomTitle = new Infragistics.Win.Misc.UltraLabel();
            this.numAniFPS = new System.Windows.Forms.NumericUpDown();
            this.lblAniFrameValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblAniSpeedTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblAniDurationUm = new Infragistics.Win.Misc.UltraLabel();
            this.lblAniFPSTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblAniRightFrameTitle = new Infragistics.Win.Misc.UltraLabel();
            this.splitMemory = new Infragistics.Win.Misc.UltraSplitter();
            this.grpMemory = new Infragistics.Win.Misc.UltraGroupBox();
            this.memoryMapFlash = new MemoryMap();
            this.grdMedia = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.previewRightPanel.ClientArea.SuspendLayout();
            this.previewRightPanel.SuspendLayout();
            this.grpRightPreviewer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightGifHost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPictureRightControls)).BeginInit();
            this.grpPictureRightControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPicZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPicZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAnimationRightControls)).BeginInit();
            this.grpAnimationRightControls.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAniFrameRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAniZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAniZoom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAniRightPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkAniVolume)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkAniRightFrames)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAniFPS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMemory)).BeginInit();
            this.grpMemory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMedia)).BeginInit();
            this.SuspendLayout();
            // 
            // rightSplitter
            // 
            appearance1.BackColor = System.Drawing.Color.Lavender;
            appearance1.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            this.rightSplitter.Appearance = appearance1;
            this.rightSplitter.BackColor = System.Drawing.Color.Lavender;
            this.rightSplitter.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance2.BackColor = System.Drawing.Color.Snow;
            appearance2.BackColor2 = System.Drawing.Color.SteelBlue;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            this.rightSplitter.ButtonAppearance = appearance2;
            this.rightSplitter.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
            this.rightSplitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightSplitter.Location = new System.Drawing.Point(375, 0);
            this.rightSplitter.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.rightSplitter.Name = "rightSplitter";
            this.rightSplitter.RestoreExtent = 490;
            this.rightSplitter.Size = new System.Drawing.Size(25, 800);
            this.rightSplitter.TabIndex = 28;
            this.rightSplitter.UseAppStyling = false;
            this.rightSplitter.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.rightSplitter.CollapsedChanged += new System.EventHandler(this.rightSplitter_CollapsedChanged);
            this.rightSplitter.SplitterDragCompleted += new Infragistics.Win.Misc.SplitterDragCompletedEventHandler(this.rightSplitter_SplitterDragCompleted);
            // 
            // previewRightPanel
            // 
            // 
            // previewRightPanel.ClientArea
            // 
            this.previewRightPanel.ClientArea.Controls.Add(this.grpRightPreviewer);
            this.previewRightPanel.ClientArea.Controls.Add(this.grpPictureRightControls);
            this.previewRightPanel.ClientArea.Controls.Add(this.grpAnimationRightControls);
            this.previewRightPanel.ClientArea.Controls.Add(this.splitMemory);
            this.previewRightPanel.ClientArea.Controls.Add(this.grpMemory);
            this.previewRightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.previewRightPanel.Location = new System.Drawing.Point(400, 0);
            this.previewRightPanel.Name = "previewRightPanel";
            this.previewRightPanel.Size = new System.Drawing.Size(400, 800);
            this.previewRightPanel.TabIndex = 3;
            this.previewRightPanel.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpRightPreviewer
            // 
            this.grpRightPreviewer.AutoScroll = true;
            this.grpRightPreviewer.BackColor = System.Drawing.Color.Transparent;
            this.grpRightPreviewer.BackgroundImage = global::GigaTouch.Properties.Resources.EditBack;
            this.grpRightPreviewer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.grpRightPreviewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grpRightPreviewer.Controls.Add(this.rightGifHost);
            this.grpRightPreviewer.Controls.Add(this.rightElementHost);
            this.grpRightPreviewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpRightPreviewer.Location = new System.Drawing.Point(0, 0);
            this.grpRightPreviewer.Name = "grpRightPreviewer";
            this.grpRightPreviewer.Size = new System.Drawing.Size(400, 224);
            this.grpRightPreviewer.TabIndex = 10;
            // 
            // rightGifHost
            // 
            this.rightGifHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightGifHost.Location = new System.Drawing.Point(0, 0);
            this.rightGifHost.Name = "rightGifHost";
            this.rightGifHost.Size = new System.Drawing.Size(398, 222);
            this.rightGifHost.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.rightGifHost.TabIndex = 1;
            this.rightGifHost.TabStop = false;
            // 
            // rightElementHost
            // 
            this.rightElementHost.AutoSize = true;
            this.rightElementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightElementHost.Location = new System.Drawing.Point(0, 0);
            this.rightElementHost.Name = "rightElementHost";
            this.rightElementHost.Size = new System.Drawing.Size(398, 222);
            this.rightElementHost.TabIndex = 0;
            this.rightElementHost.Child = null;
            // 
            // grpPictureRightControls
            // 
            appearance3.FontData.BoldAsString = "True";
            appearance3.FontData.SizeInPoints = 10F;
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.ImageBackground = global::GigaTouch.Properties.Resources.PopupCommands;
            appearance3.TextHAlignAsString = "Center";
            appearance3.TextVAlignAsString = "Middle";
            this.grpPictureRightControls.Appearance = appearance3;
            this.grpPictureRightControls.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Compact;
            this.grpPictureRightControls.Controls.Add(this.cmbPicZoom);
            this.grpPictureRightControls.Controls.Add(this.txtPicZoom);
            this.grpPictureRightControls.Controls.Add(this.lblPicDesignSizeValue);
            this.grpPictureRightControls.Controls.Add(this.lblPicSizeValue);
            this.grpPictureRightControls.Controls.Add(this.lblPicDesignSizeTitle);
            this.grpPictureRightControls.Controls.Add(this.lblPicSizeTitle);
            this.grpPictureRightControls.Controls.Add(this.lblPicZoomTitle);
            this.grpPictureRightControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Center";
            appearance4.TextVAlignAsString = "Middle";
            this.grpPictureRightControls.HeaderAppearance = appearance4;
            this.grpPictureRightControls.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.grpPictureRightControls.Location = new System.Drawing.Point(0, 224);
            this.grpPictureRightControls.Name = "grpPictureRightControls";
            this.grpPictureRightControls.Size = new System.Drawing.Size(400, 100);
            this.grpPictureRightControls.TabIndex = 9;
            this.grpPictureRightControls.Text = "Picture controls";
            // 
            // cmbPicZoom
            // 
            this.cmbPicZoom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmbPicZoom.Appearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbPicZoom.DisplayLayout.Appearance = appearance6;
            this.cmbPicZoom.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.cmbPicZoom.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance7.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbPicZoom.DisplayLayout.GroupByBox.Appearance = appearance7;
            appearance8.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbPicZoom.DisplayLayout.GroupByBox.BandLabelAppearance = appearance8;
            this.cmbPicZoom.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            appearance9.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance9.BackColor2 = System.Drawing.SystemColors.Control;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbPicZoom.DisplayLayout.GroupByBox.PromptAppearance = appearance9;
            this.cmbPicZoom.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbPicZoom.DisplayLayout.MaxRowScrollRegions = 1;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbPicZoom.DisplayLayout.Override.ActiveCellAppearance = appearance10;
            appearance11.BackColor = System.Drawing.SystemColors.Highlight;
            appearance11.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbPicZoom.DisplayLayout.Override.ActiveRowAppearance = appearance11;
            this.cmbPicZoom.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbPicZoom.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            this.cmbPicZoom.DisplayLayout.Override.CardAreaAppearance = appearance12;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            appearance13.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbPicZoom.DisplayLayout.Override.CellAppearance = appearance13;
            this.cmbPicZoom.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbPicZoom.DisplayLayout.Override.CellPadding = 0;
            appearance14.BackColor = System.Drawing.SystemColors.Control;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbPicZoom.DisplayLayout.Override.GroupByRowAppearance = appearance14;
            appearance15.TextHAlignAsString = "Left";
            this.cmbPicZoom.DisplayLayout.Override.HeaderAppearance = appearance15;
            this.cmbPicZoom.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbPicZoom.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            appearance16.BorderColor = System.Drawing.Color.Silver;
            this.cmbPicZoom.DisplayLayout.Override.RowAppearance = appearance16;
            this.cmbPicZoom.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance17.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbPicZoom.DisplayLayout.Override.TemplateAddRowAppearance = appearance17;
            this.cmbPicZoom.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbPicZoom.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbPicZoom.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbPicZoom.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.cmbPicZoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.cmbPicZoom.Location = new System.Drawing.Point(77, 69);
            this.cmbPicZoom.Name = "cmbPicZoom";
            this.cmbPicZoom.Size = new System.Drawing.Size(232, 25);
            this.cmbPicZoom.TabIndex = 9;
            this.cmbPicZoom.Text = "zoomCombo";
            this.cmbPicZoom.ValueChanged += new System.EventHandler(this.cmbPicZoom_ValueChanged);
            // 
            // txtPicZoom
            // 
            this.txtPicZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPicZoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.txtPicZoom.Location = new System.Drawing.Point(315, 70);
            this.txtPicZoom.Name = "txtPicZoom";
            this.txtPicZoom.Size = new System.Drawing.Size(80, 24);
            this.txtPicZoom.TabIndex = 10;
            this.txtPicZoom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPicZoom_KeyDown);
            // 
            // lblPicDesignSizeValue
            // 
            this.lblPicDesignSizeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance18.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance18.FontData.BoldAsString = "False";
            appearance18.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance18.TextHAlignAsString = "Left";
            appearance18.TextVAlignAsString = "Middle";
            this.lblPicDesignSizeValue.Appearance = appearance18;
            this.lblPicDesignSizeValue.Location = new System.Drawing.Point(275, 40);
            this.lblPicDesignSizeValue.Name = "lblPicDesignSizeValue";
            this.lblPicDesignSizeValue.Size = new System.Drawing.Size(120, 27);
            this.lblPicDesignSizeValue.TabIndex = 6;
            this.lblPicDesignSizeValue.Text = "unknown";
            // 
            // lblPicSizeValue
            // 
            this.lblPicSizeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance19.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance19.FontData.BoldAsString = "False";
            appearance19.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance19.TextHAlignAsString = "Left";
            appearance19.TextVAlignAsString = "Middle";
            this.lblPicSizeValue.Appearance = appearance19;
            this.lblPicSizeValue.Location = new System.Drawing.Point(77, 40);
            this.lblPicSizeValue.Name = "lblPicSizeValue";
            this.lblPicSizeValue.Size = new System.Drawing.Size(111, 27);
            this.lblPicSizeValue.TabIndex = 6;
            this.lblPicSizeValue.Text = "unknown";
            // 
            // lblPicDesignSizeTitle
            // 
            this.lblPicDesignSizeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance20.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance20.FontData.BoldAsString = "False";
            appearance20.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance20.TextHAlignAsString = "Right";
            appearance20.TextVAlignAsString = "Middle";
            this.lblPicDesignSizeTitle.Appearance = appearance20;
            this.lblPicDesignSizeTitle.Location = new System.Drawing.Point(194, 40);
            this.lblPicDesignSizeTitle.Name = "lblPicDesignSizeTitle";
            this.lblPicDesignSizeTitle.Size = new System.Drawing.Size(75, 27);
            this.lblPicDesignSizeTitle.TabIndex = 6;
            this.lblPicDesignSizeTitle.Text = "SIZE:";
            // 
            // lblPicSizeTitle
            // 
            this.lblPicSizeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance21.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance21.FontData.BoldAsString = "False";
            appearance21.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance21.TextHAlignAsString = "Right";
            appearance21.TextVAlignAsString = "Middle";
            this.lblPicSizeTitle.Appearance = appearance21;
            this.lblPicSizeTitle.Location = new System.Drawing.Point(6, 40);
            this.lblPicSizeTitle.Name = "lblPicSizeTitle";
            this.lblPicSizeTitle.Size = new System.Drawing.Size(65, 27);
            this.lblPicSizeTitle.TabIndex = 6;
            this.lblPicSizeTitle.Text = "SIZE:";
            // 
            // lblPicZoomTitle
            // 
            this.lblPicZoomTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance22.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance22.FontData.BoldAsString = "False";
            appearance22.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance22.TextHAlignAsString = "Right";
            appearance22.TextVAlignAsString = "Middle";
            this.lblPicZoomTitle.Appearance = appearance22;
            this.lblPicZoomTitle.Location = new System.Drawing.Point(6, 73);
            this.lblPicZoomTitle.Name = "lblPicZoomTitle";
            this.lblPicZoomTitle.Size = new System.Drawing.Size(65, 21);
            this.lblPicZoomTitle.TabIndex = 6;
            this.lblPicZoomTitle.Text = "ZOOM:";
            // 
            // grpAnimationRightControls
            // 
            appearance23.BackColor = System.Drawing.Color.Lavender;
            appearance23.FontData.BoldAsString = "True";
            appearance23.FontData.SizeInPoints = 10F;
            appearance23.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance23.TextHAlignAsString = "Center";
            appearance23.TextVAlignAsString = "Middle";
            this.grpAnimationRightControls.Appearance = appearance23;
            this.grpAnimationRightControls.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Compact;
            this.grpAnimationRightControls.Controls.Add(this.cmbAniFrameRate);
            this.grpAnimationRightControls.Controls.Add(this.cmbAniZoom);
            this.grpAnimationRightControls.Controls.Add(this.txtAniZoom);
            this.grpAnimationRightControls.Controls.Add(this.cmdAniRightPlay);
            this.grpAnimationRightControls.Controls.Add(this.chkAniRightPause);
            this.grpAnimationRightControls.Controls.Add(this.cmdAniRightStop);
            this.grpAnimationRightControls.Controls.Add(this.trkAniVolume);
            this.grpAnimationRightControls.Controls.Add(this.trkAniRightFrames);
            this.grpAnimationRightControls.Controls.Add(this.lblAniVolumeValue);
            this.grpAnimationRightControls.Controls.Add(this.lblAniVolumeTitle);
            this.grpAnimationRightControls.Controls.Add(this.lblAniRightSizeValue);
            this.grpAnimationRightControls.Controls.Add(this.lblAniRightSizeTitle);
            this.grpAnimationRightControls.Controls.Add(this.lblAniZoomTitle);
            this.grpAnimationRightControls.Controls.Add(this.numAniFPS);
            this.grpAnimationRightControls.Controls.Add(this.lblAniFrameValue);
            this.grpAnimationRightControls.Controls.Add(this.lblAniSpeedTitle);
            this.grpAnimationRightControls.Controls.Add(this.lblAniDurationUm);
            this.grpAnimationRightControls.Controls.Add(this.lblAniFPSTitle);
            this.grpAnimationRightControls.Controls.Add(this.lblAniRightFrameTitle);
            this.grpAnimationRightControls.Dock = System.Windows.Forms.DockStyle.Bottom;
            appearance24.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance24.TextHAlignAsString = "Center";
            appearance24.TextVAlignAsString = "Middle";
            this.grpAnimationRightControls.HeaderAppearance = appearance24;
            this.grpAnimationRightControls.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.grpAnimationRightControls.Location = new System.Drawing.Point(0, 324);
            this.grpAnimationRightControls.Name = "grpAnimationRightControls";
            this.grpAnimationRightControls.Size = new System.Drawing.Size(400, 222);
            this.grpAnimationRightControls.TabIndex = 7;
            this.grpAnimationRightControls.Text = "Animation controls";
            // 
            // cmbAniFrameRate
            // 
            this.cmbAniFrameRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance25.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmbAniFrameRate.Appearance = appearance25;
            appearance26.BackColor = System.Drawing.SystemColors.Window;
            appearance26.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbAniFrameRate.DisplayLayout.Appearance = appearance26;
            this.cmbAniFrameRate.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.cmbAniFrameRate.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance27.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance27.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance27.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbAniFrameRate.DisplayLayout.GroupByBox.Appearance = appearance27;
            appearance28.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbAniFrameRate.DisplayLayout.GroupByBox.BandLabelAppearance = appearance28;
            this.cmbAniFrameRate.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            appearance29.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance29.BackColor2 = System.Drawing.SystemColors.Control;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance29.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbAniFrameRate.DisplayLayout.GroupByBox.PromptAppearance = appearance29;
            this.cmbAniFrameRate.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbAniFrameRate.DisplayLayout.MaxRowScrollRegions = 1;
            appearance30.BackColor = System.Drawing.SystemColors.Window;
            appearance30.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbAniFrameRate.DisplayLayout.Override.ActiveCellAppearance = appearance30;
            appearance31.BackColor = System.Drawing.SystemColors.Highlight;
            appearance31.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbAniFrameRate.DisplayLayout.Override.ActiveRowAppearance = appearance31;
            this.cmbAniFrameRate.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbAniFrameRate.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance32.BackColor = System.Drawing.SystemColors.Window;
            this.cmbAniFrameRate.DisplayLayout.Override.CardAreaAppearance = appearance32;
            appearance33.BorderColor = System.Drawing.Color.Silver;
            appearance33.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbAniFrameRate.DisplayLayout.Override.CellAppearance = appearance33;
            this.cmbAniFrameRate.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbAniFrameRate.DisplayLayout.Override.CellPadding = 0;
            appearance34.BackColor = System.Drawing.SystemColors.Control;
            appearance34.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance34.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance34.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbAniFrameRate.DisplayLayout.Override.GroupByRowAppearance = appearance34;
            appearance35.TextHAlignAsString = "Left";
            this.cmbAniFrameRate.DisplayLayout.Override.HeaderAppearance = appearance35;
            this.cmbAniFrameRate.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbAniFrameRate.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance36.BackColor = System.Drawing.SystemColors.Window;
            appearance36.BorderColor = System.Drawing.Color.Silver;
            this.cmbAniFrameRate.DisplayLayout.Override.RowAppearance = appearance36;
            this.cmbAniFrameRate.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance37.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbAniFrameRate.DisplayLayout.Override.TemplateAddRowAppearance = appearance37;
            this.cmbAniFrameRate.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbAniFrameRate.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbAniFrameRate.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbAniFrameRate.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.VisualStudio2005;
            this.cmbAniFrameRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.cmbAniFrameRate.Location = new System.Drawing.Point(315, 79);
            this.cmbAniFrameRate.Name = "cmbAniFrameRate";
            this.cmbAniFrameRate.Size = new System.Drawing.Size(80, 25);
            this.cmbAniFrameRate.TabIndex = 23;
            this.cmbAniFrameRate.Text = "rate";
            this.cmbAniFrameRate.ValueChanged += new System.EventHandler(this.cmbAniFrameRate_ValueChanged);
            // 
            // cmbAniZoom
            // 
            this.cmbAniZoom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance38.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmbAniZoom.Appearance = appearance38;
            appearance39.BackColor = System.Drawing.SystemColors.Window;
            appearance39.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbAniZoom.DisplayLayout.Appearance = appearance39;
            this.cmbAniZoom.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.cmbAniZoom.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance40.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance40.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance40.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance40.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbAniZoom.DisplayLayout.GroupByBox.Appearance = appearance40;
            appearance41.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbAniZoom.DisplayLayout.GroupByBox.BandLabelAppearance = appearance41;
            this.cmbAniZoom.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            appearance42.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance42.BackColor2 = System.Drawing.SystemColors.Control;
            appearance42.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance42.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbAniZoom.DisplayLayout.GroupByBox.PromptAppearance = appearance42;
            this.cmbAniZoom.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbAniZoom.DisplayLayout.MaxRowScrollRegions = 1;
            appearance43.BackColor = System.Drawing.SystemColors.Window;
            appearance43.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbAniZoom.DisplayLayout.Override.ActiveCellAppearance = appearance43;
            appearance44.BackColor = System.Drawing.SystemColors.Highlight;
            appearance44.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbAniZoom.DisplayLayout.Override.ActiveRowAppearance = appearance44;
            this.cmbAniZoom.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbAniZoom.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance45.BackColor = System.Drawing.SystemColors.Window;
            this.cmbAniZoom.DisplayLayout.Override.CardAreaAppearance = appearance45;
            appearance46.BorderColor = System.Drawing.Color.Silver;
            appearance46.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbAniZoom.DisplayLayout.Override.CellAppearance = appearance46;
            this.cmbAniZoom.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbAniZoom.DisplayLayout.Override.CellPadding = 0;
            appearance47.BackColor = System.Drawing.SystemColors.Control;
            appearance47.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance47.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance47.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance47.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbAniZoom.DisplayLayout.Override.GroupByRowAppearance = appearance47;
            appearance48.TextHAlignAsString = "Left";
            this.cmbAniZoom.DisplayLayout.Override.HeaderAppearance = appearance48;
            this.cmbAniZoom.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbAniZoom.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            appearance49.BackColor = System.Drawing.SystemColors.Window;
            appearance49.BorderColor = System.Drawing.Color.Silver;
            this.cmbAniZoom.DisplayLayout.Override.RowAppearance = appearance49;
            this.cmbAniZoom.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance50.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbAniZoom.DisplayLayout.Override.TemplateAddRowAppearance = appearance50;
            this.cmbAniZoom.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbAniZoom.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbAniZoom.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbAniZoom.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXPToolbar;
            this.cmbAniZoom.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbAniZoom.Enabled = false;
            this.cmbAniZoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.cmbAniZoom.LimitToList = true;
            this.cmbAniZoom.Location = new System.Drawing.Point(77, 189);
            this.cmbAniZoom.Name = "cmbAniZoom";
            this.cmbAniZoom.Size = new System.Drawing.Size(232, 25);
            this.cmbAniZoom.TabIndex = 21;
            this.cmbAniZoom.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbAniZoom.ValueChanged += new System.EventHandler(this.cmbAniZoom_ValueChanged);
            // 
            // txtAniZoom
            // 
            this.txtAniZoom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtAniZoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.txtAniZoom.Location = new System.Drawing.Point(315, 189);
            this.txtAniZoom.Name = "txtAniZoom";
            this.txtAniZoom.Size = new System.Drawing.Size(80, 24);
            this.txtAniZoom.TabIndex = 22;
            this.txtAniZoom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAniZoom_KeyDown);
            // 
            // cmdAniRightPlay
            // 
            appearance51.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance51.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance51.Image = global::GigaTouch.Properties.Resources.cmdAnimationPlay;
            appearance51.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance51.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdAniRightPlay.Appearance = appearance51;
            this.cmdAniRightPlay.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007CommandButton;
            this.cmdAniRightPlay.ImageSize = new System.Drawing.Size(32, 32);
            this.cmdAniRightPlay.Location = new System.Drawing.Point(23, 35);
            this.cmdAniRightPlay.Name = "cmdAniRightPlay";
            appearance52.BackColor = System.Drawing.Color.SteelBlue;
            appearance52.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            this.cmdAniRightPlay.PressedAppearance = appearance52;
            this.cmdAniRightPlay.Size = new System.Drawing.Size(40, 40);
            this.cmdAniRightPlay.TabIndex = 2;
            this.cmdAniRightPlay.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdAniRightPlay.Click += new System.EventHandler(this.cmdAniPlay_Click);
            // 
            // chkAniRightPause
            // 
            appearance53.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance53.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance53.Image = global::GigaTouch.Properties.Resources.cmdAnimationPause;
            appearance53.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance53.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkAniRightPause.Appearance = appearance53;
            this.chkAniRightPause.BackColor = System.Drawing.Color.Transparent;
            this.chkAniRightPause.BackColorInternal = System.Drawing.Color.LightSteelBlue;
            this.chkAniRightPause.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007CommandButton;
            appearance54.BackColor = System.Drawing.Color.SteelBlue;
            appearance54.BackGradientStyle = Infragistics.Win.GradientStyle.WildDiagonalLight;
            this.chkAniRightPause.CheckedAppearance = appearance54;
            this.chkAniRightPause.Location = new System.Drawing.Point(69, 35);
            this.chkAniRightPause.Name = "chkAniRightPause";
            this.chkAniRightPause.Size = new System.Drawing.Size(40, 40);
            this.chkAniRightPause.Style = Infragistics.Win.EditCheckStyle.Button;
            this.chkAniRightPause.TabIndex = 3;
            this.chkAniRightPause.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkAniRightPause.CheckedChanged += new System.EventHandler(this.chkAniPause_CheckedChanged);
            // 
            // cmdAniRightStop
            // 
            appearance55.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance55.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance55.Image = global::GigaTouch.Properties.Resources.cmdAnimationStop;
            appearance55.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance55.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdAniRightStop.Appearance = appearance55;
            this.cmdAniRightStop.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2007CommandButton;
            this.cmdAniRightStop.ImageSize = new System.Drawing.Size(32, 32);
            this.cmdAniRightStop.Location = new System.Drawing.Point(115, 35);
            this.cmdAniRightStop.Name = "cmdAniRightStop";
            appearance56.BackColor = System.Drawing.Color.SteelBlue;
            appearance56.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            this.cmdAniRightStop.PressedAppearance = appearance56;
            this.cmdAniRightStop.Size = new System.Drawing.Size(40, 40);
            this.cmdAniRightStop.TabIndex = 2;
            this.cmdAniRightStop.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdAniRightStop.Click += new System.EventHandler(this.cmdAniStop_Click);
            // 
            // trkAniVolume
            // 
            this.trkAniVolume.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance57.ImageBackground = global::GigaTouch.Properties.Resources.VolumeBackground;
            this.trkAniVolume.Appearance = appearance57;
            this.trkAniVolume.AutoSize = false;
            this.trkAniVolume.BackColor = System.Drawing.Color.Lavender;
            this.trkAniVolume.BackColorInternal = System.Drawing.Color.Lavender;
            this.trkAniVolume.Location = new System.Drawing.Point(80, 152);
            this.trkAniVolume.MaxValue = 100;
            this.trkAniVolume.Name = "trkAniVolume";
            this.trkAniVolume.Size = new System.Drawing.Size(229, 30);
            this.trkAniVolume.TabIndex = 17;
            appearance58.BackColor = System.Drawing.Color.Transparent;
            appearance58.Image = global::GigaTouch.Properties.Resources.TrackCursor;
            this.trkAniVolume.ThumbAppearance = appearance58;
            appearance59.BackColor = System.Drawing.Color.Transparent;
            appearance59.Image = global::GigaTouch.Properties.Resources.TrackCursor_Hover;
            this.trkAniVolume.ThumbHotTrackAppearance = appearance59;
            appearance60.BackColor = System.Drawing.Color.Transparent;
            appearance60.Image = global::GigaTouch.Properties.Resources.TrackCursor_Click;
            this.trkAniVolume.ThumbPressedAppearance = appearance60;
            appearance61.BackColor = System.Drawing.Color.MidnightBlue;
            this.trkAniVolume.TickmarkSettingsMinor.Appearance = appearance61;
            this.trkAniVolume.TickmarkSettingsMinor.Frequency = 10;
            this.trkAniVolume.TickmarkSettingsMinor.Thickness = 2;
            this.trkAniVolume.TickmarkSettingsMinor.TrackOffset = 10;
            this.trkAniVolume.TickmarkSettingsMinor.Visible = Infragistics.Win.DefaultableBoolean.True;
            appearance62.BackColor = System.Drawing.Color.MediumPurple;
            this.trkAniVolume.TrackAppearance = appearance62;
            this.trkAniVolume.TrackClickAction = Infragistics.Win.UltraWinEditors.TrackClickAction.SnapToThumb;
            this.trkAniVolume.TrackThickness = 1;
            this.trkAniVolume.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.trkAniVolume.Value = 100;
            this.trkAniVolume.ValueObject = ((object)(100));
            this.trkAniVolume.ViewStyle = Infragistics.Win.UltraWinEditors.TrackBarViewStyle.Tickmarks;
            this.trkAniVolume.Visible = false;
            this.trkAniVolume.ValueChanged += new System.EventHandler(this.trkAniVolume_ValueChanged);
            // 
            // trkAniRightFrames
            // 
            this.trkAniRightFrames.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance63.ImageBackground = global::GigaTouch.Properties.Resources.FramesBackground;
            this.trkAniRightFrames.Appearance = appearance63;
            this.trkAniRightFrames.AutoSize = false;
            this.trkAniRightFrames.BackColor = System.Drawing.Color.Lavender;
            this.trkAniRightFrames.BackColorInternal = System.Drawing.Color.Lavender;
            this.trkAniRightFrames.Location = new System.Drawing.Point(80, 113);
            this.trkAniRightFrames.Name = "trkAniRightFrames";
            this.trkAniRightFrames.Size = new System.Drawing.Size(229, 30);
            this.trkAniRightFrames.TabIndex = 5;
            appearance64.BackColor = System.Drawing.Color.Transparent;
            appearance64.Image = global::GigaTouch.Properties.Resources.TrackCursor;
            this.trkAniRightFrames.ThumbAppearance = appearance64;
            appearance65.BackColor = System.Drawing.Color.Transparent;
            appearance65.Image = global::GigaTouch.Properties.Resources.TrackCursor_Hover;
            this.trkAniRightFrames.ThumbHotTrackAppearance = appearance65;
            appearance66.BackColor = System.Drawing.Color.Transparent;
            appearance66.Image = global::GigaTouch.Properties.Resources.TrackCursor_Click;
            this.trkAniRightFrames.ThumbPressedAppearance = appearance66;
            this.trkAniRightFrames.TickmarkSettingsMajor.TrackOffset = 10;
            appearance67.BackColor = System.Drawing.Color.MidnightBlue;
            this.trkAniRightFrames.TickmarkSettingsMinor.Appearance = appearance67;
            this.trkAniRightFrames.TickmarkSettingsMinor.Frequency = 1;
            this.trkAniRightFrames.TickmarkSettingsMinor.Thickness = 2;
            this.trkAniRightFrames.TickmarkSettingsMinor.TrackOffset = 10;
            this.trkAniRightFrames.TickmarkSettingsMinor.Visible = Infragistics.Win.DefaultableBoolean.True;
            this.trkAniRightFrames.TrackThickness = 1;
            this.trkAniRightFrames.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.trkAniRightFrames.ViewStyle = Infragistics.Win.UltraWinEditors.TrackBarViewStyle.Tickmarks;
            this.trkAniRightFrames.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trkAniFrames_MouseUp);
            // 
            // lblAniVolumeValue
            // 
            this.lblAniVolumeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance68.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance68.FontData.BoldAsString = "False";
            appearance68.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance68.TextHAlignAsString = "Center";
            appearance68.TextVAlignAsString = "Middle";
            this.lblAniVolumeValue.Appearance = appearance68;
            this.lblAniVolumeValue.Location = new System.Drawing.Point(315, 152);
            this.lblAniVolumeValue.Name = "lblAniVolumeValue";
            this.lblAniVolumeValue.Size = new System.Drawing.Size(80, 30);
            this.lblAniVolumeValue.TabIndex = 19;
            this.lblAniVolumeValue.Text = "100%";
            this.lblAniVolumeValue.Visible = false;
            // 
            // lblAniVolumeTitle
            // 
            this.lblAniVolumeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance69.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance69.FontData.BoldAsString = "False";
            appearance69.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance69.TextHAlignAsString = "Right";
            appearance69.TextVAlignAsString = "Middle";
            this.lblAniVolumeTitle.Appearance = appearance69;
            this.lblAniVolumeTitle.Location = new System.Drawing.Point(6, 152);
            this.lblAniVolumeTitle.Name = "lblAniVolumeTitle";
            this.lblAniVolumeTitle.Size = new System.Drawing.Size(65, 30);
            this.lblAniVolumeTitle.TabIndex = 18;
            this.lblAniVolumeTitle.Text = "VOLUME:";
            this.lblAniVolumeTitle.Visible = false;
            // 
            // lblAniRightSizeValue
            // 
            this.lblAniRightSizeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance70.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance70.FontData.BoldAsString = "False";
            appearance70.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance70.TextHAlignAsString = "Left";
            appearance70.TextVAlignAsString = "Middle";
            this.lblAniRightSizeValue.Appearance = appearance70;
            this.lblAniRightSizeValue.Location = new System.Drawing.Point(275, 48);
            this.lblAniRightSizeValue.Name = "lblAniRightSizeValue";
            this.lblAniRightSizeValue.Size = new System.Drawing.Size(120, 27);
            this.lblAniRightSizeValue.TabIndex = 13;
            this.lblAniRightSizeValue.Text = "unknown";
            // 
            // lblAniRightSizeTitle
            // 
            this.lblAniRightSizeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance71.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance71.FontData.BoldAsString = "False";
            appearance71.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance71.TextHAlignAsString = "Right";
            appearance71.TextVAlignAsString = "Middle";
            this.lblAniRightSizeTitle.Appearance = appearance71;
            this.lblAniRightSizeTitle.Location = new System.Drawing.Point(194, 48);
            this.lblAniRightSizeTitle.Name = "lblAniRightSizeTitle";
            this.lblAniRightSizeTitle.Size = new System.Drawing.Size(75, 27);
            this.lblAniRightSizeTitle.TabIndex = 11;
            this.lblAniRightSizeTitle.Text = "SIZE:";
            // 
            // lblAniZoomTitle
            // 
            this.lblAniZoomTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance72.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance72.FontData.BoldAsString = "False";
            appearance72.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance72.TextHAlignAsString = "Right";
            appearance72.TextVAlignAsString = "Middle";
            this.lblAniZoomTitle.Appearance = appearance72;
            this.lblAniZoomTitle.Location = new System.Drawing.Point(6, 192);
            this.lblAniZoomTitle.Name = "lblAniZoomTitle";
            this.lblAniZoomTitle.Size = new System.Drawing.Size(65, 21);
            this.lblAniZoomTitle.TabIndex = 12;
            this.lblAniZoomTitle.Text = "ZOOM:";
            // 
            // numAniFPS
            // 
            this.numAniFPS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.numAniFPS.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numAniFPS.Enabled = false;
            this.numAniFPS.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.numAniFPS.ForeColor = System.Drawing.Color.MidnightBlue;
            this.numAniFPS.Location = new System.Drawing.Point(87, 79);
            this.numAniFPS.Maximum = new decimal(new int[] {
            999999999,
            0,
            0,
            0});
            this.numAniFPS.Name = "numAniFPS";
            this.numAniFPS.Size = new System.Drawing.Size(67, 26);
            this.numAniFPS.TabIndex = 7;
            this.numAniFPS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numAniFPS.Value = new decimal(new int[] {
            90000,
            0,
            0,
            0});
            this.numAniFPS.ValueChanged += new System.EventHandler(this.numAniFPS_ValueChanged);
            // 
            // lblAniFrameValue
            // 
            this.lblAniFrameValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance73.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance73.FontData.BoldAsString = "False";
            appearance73.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance73.TextHAlignAsString = "Center";
            appearance73.TextVAlignAsString = "Middle";
            this.lblAniFrameValue.Appearance = appearance73;
            this.lblAniFrameValue.Location = new System.Drawing.Point(315, 113);
            this.lblAniFrameValue.Name = "lblAniFrameValue";
            this.lblAniFrameValue.Size = new System.Drawing.Size(80, 30);
            this.lblAniFrameValue.TabIndex = 6;
            this.lblAniFrameValue.Text = "0/0";
            // 
            // lblAniSpeedTitle
            // 
            this.lblAniSpeedTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance74.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance74.FontData.BoldAsString = "False";
            appearance74.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance74.TextHAlignAsString = "Right";
            appearance74.TextVAlignAsString = "Middle";
            this.lblAniSpeedTitle.Appearance = appearance74;
            this.lblAniSpeedTitle.Location = new System.Drawing.Point(232, 82);
            this.lblAniSpeedTitle.Name = "lblAniSpeedTitle";
            this.lblAniSpeedTitle.Size = new System.Drawing.Size(77, 21);
            this.lblAniSpeedTitle.TabIndex = 6;
            this.lblAniSpeedTitle.Text = "SPEED:";
            this.lblAniSpeedTitle.Visible = false;
            // 
            // lblAniDurationUm
            // 
            this.lblAniDurationUm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance75.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance75.FontData.BoldAsString = "False";
            appearance75.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance75.TextHAlignAsString = "Left";
            appearance75.TextVAlignAsString = "Middle";
            this.lblAniDurationUm.Appearance = appearance75;
            this.lblAniDurationUm.Location = new System.Drawing.Point(160, 68);
            this.lblAniDurationUm.Name = "lblAniDurationUm";
            this.lblAniDurationUm.Size = new System.Drawing.Size(66, 38);
            this.lblAniDurationUm.TabIndex = 6;
            this.lblAniDurationUm.Text = "cSec (hh:mm:ss)";
            // 
            // lblAniFPSTitle
            // 
            this.lblAniFPSTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance76.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance76.FontData.BoldAsString = "False";
            appearance76.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance76.TextHAlignAsString = "Right";
            appearance76.TextVAlignAsString = "Middle";
            this.lblAniFPSTitle.Appearance = appearance76;
            this.lblAniFPSTitle.Location = new System.Drawing.Point(6, 81);
            this.lblAniFPSTitle.Name = "lblAniFPSTitle";
            this.lblAniFPSTitle.Size = new System.Drawing.Size(75, 24);
            this.lblAniFPSTitle.TabIndex = 6;
            this.lblAniFPSTitle.Text = "DURATION:";
            // 
            // lblAniRightFrameTitle
            // 
            this.lblAniRightFrameTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance77.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            appearance77.FontData.BoldAsString = "False";
            appearance77.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance77.TextHAlignAsString = "Right";
            appearance77.TextVAlignAsString = "Middle";
            this.lblAniRightFrameTitle.Appearance = appearance77;
            this.lblAniRightFrameTitle.Location = new System.Drawing.Point(6, 113);
            this.lblAniRightFrameTitle.Name = "lblAniRightFrameTitle";
            this.lblAniRightFrameTitle.Size = new System.Drawing.Size(65, 30);
            this.lblAniRightFrameTitle.TabIndex = 6;
            this.lblAniRightFrameTitle.Text = "FRAMES:";
            // 
            // splitMemory
            // 
            appearance78.BackColor = System.Drawing.Color.Lavender;
            appearance78.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance78.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            this.splitMemory.Appearance = appearance78;
            this.splitMemory.BackColor = System.Drawing.Color.Lavender;
            this.splitMemory.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance79.BackColor = System.Drawing.Color.Snow;
            appearance79.BackColor2 = System.Drawing.Color.SteelBlue;
            appearance79.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            this.splitMemory.ButtonAppearance = appearance79;
            this.splitMemory.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
            this.splitMemory.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitMemory.Location = new System.Drawing.Point(0, 546);
            this.splitMemory.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.splitMemory.Name = "splitMemory";
            this.splitMemory.RestoreExtent = 229;
            this.splitMemory.Size = new System.Drawing.Size(400, 25);
            this.splitMemory.TabIndex = 29;
            this.splitMemory.UseAppStyling = false;
            this.splitMemory.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpMemory
            // 
            appearance80.FontData.BoldAsString = "True";
            appearance80.FontData.SizeInPoints = 10F;
            appearance80.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance80.ImageBackground = global::GigaTouch.Properties.Resources.PopupCommands;
            appearance80.TextHAlignAsString = "Center";
            appearance80.TextVAlignAsString = "Middle";
            this.grpMemory.Appearance = appearance80;
            this.grpMemory.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Compact;
            this.grpMemory.Controls.Add(this.memoryMapFlash);
            this.grpMemory.Dock = System.Windows.Forms.DockStyle.Bottom;
            appearance81.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance81.TextHAlignAsString = "Center";
            appearance81.TextVAlignAsString = "Middle";
            this.grpMemory.HeaderAppearance = appearance81;
            this.grpMemory.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1;
            this.grpMemory.Location = new System.Drawing.Point(0, 571);
            this.grpMemory.Name = "grpMemory";
            this.grpMemory.Size = new System.Drawing.Size(400, 229);
            this.grpMemory.TabIndex = 7;
            this.grpMemory.Text = "Memory usage";
            // 
            // memoryMapFlash
            // 
            this.memoryMapFlash.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoryMapFlash.Location = new System.Drawing.Point(2, 21);
            this.memoryMapFlash.Margin = new System.Windows.Forms.Padding(0);
            this.memoryMapFlash.Name = "memoryMapFlash";
            this.memoryMapFlash.Size = new System.Drawing.Size(396, 206);
            this.memoryMapFlash.TabIndex = 6;
            // 
            // grdMedia
            // 
            this.grdMedia.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.grdMedia.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance82.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance82.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance82.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance82.BorderColor = System.Drawing.SystemColors.Window;
            this.grdMedia.DisplayLayout.GroupByBox.Appearance = appearance82;
            appearance83.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdMedia.DisplayLayout.GroupByBox.BandLabelAppearance = appearance83;
            this.grdMedia.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            appearance84.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance84.BackColor2 = System.Drawing.SystemColors.Control;
            appearance84.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance84.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdMedia.DisplayLayout.GroupByBox.PromptAppearance = appearance84;
            this.grdMedia.DisplayLayout.MaxColScrollRegions = 1;
            this.grdMedia.DisplayLayout.MaxRowScrollRegions = 1;
            this.grdMedia.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdMedia.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdMedia.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdMedia.DisplayLayout.Override.CellPadding = 0;
            this.grdMedia.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.Row;
            appearance85.BackColor = System.Drawing.Color.SteelBlue;
            appearance85.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance85.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance85.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance85.ForeColor = System.Drawing.Color.Snow;
            this.grdMedia.DisplayLayout.Override.FilterRowAppearance = appearance85;
            appearance86.BackColor = System.Drawing.SystemColors.Control;
            appearance86.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance86.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance86.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance86.BorderColor = System.Drawing.SystemColors.Window;
            this.grdMedia.DisplayLayout.Override.GroupByRowAppearance = appearance86;
            appearance87.TextHAlignAsString = "Left";
            this.grdMedia.DisplayLayout.Override.HeaderAppearance = appearance87;
            this.grdMedia.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdMedia.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            this.grdMedia.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdMedia.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.FilterRow;
            this.grdMedia.DisplayLayout.Override.SpecialRowSeparatorHeight = 5;
            appearance88.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdMedia.DisplayLayout.Override.TemplateAddRowAppearance = appearance88;
            this.grdMedia.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdMedia.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdMedia.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdMedia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdMedia.Location = new System.Drawing.Point(0, 0);
            this.grdMedia.Name = "grdMedia";
            this.grdMedia.Size = new System.Drawing.Size(375, 800);
            this.grdMedia.TabIndex = 30;
            this.grdMedia.Text = "ultraGrid1";
            this.grdMedia.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdMedia_InitializeLayout);
            this.grdMedia.AfterRowActivate += new System.EventHandler(this.grdMedia_AfterRowActivate);
            this.grdMedia.SelectionDrag += new System.ComponentModel.CancelEventHandler(this.grdMedia_SelectionDrag);
            this.grdMedia.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grdMedia_DoubleClickRow);
            this.grdMedia.DragDrop += new System.Windows.Forms.DragEventHandler(this.grdMedia_DragDrop);
            this.grdMedia.DragEnter += new System.Windows.Forms.DragEventHandler(this.grdMedia_DragEnter);
            this.grdMedia.DragOver += new System.Windows.Forms.DragEventHandler(this.grdMedia_DragOver);
            this.grdMedia.DragLeave += new System.EventHandler(this.grdMedia_DragLeave);
            this.grdMedia.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdMedia_KeyUp);
            this.grdMedia.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grdMedia_MouseClick);
            // 
            // editorMultimedia
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Lavender;
            this.Controls.Add(this.grdMedia);
            this.Controls.Add(this.rightSplitter);
            this.Controls.Add(this.previewRightPanel);
            this.Name = "editorMultimedia";
            this.Size = new System.Drawing.Size(800, 800);
            this.Resize += new System.EventHandler(this.MultimediaEditor_Resize);
            this.previewRightPanel.ClientArea.ResumeLayout(false);
            this.previewRightPanel.ResumeLayout(false);
            this.grpRightPreviewer.ResumeLayout(false);
            this.grpRightPreviewer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightGifHost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPictureRightControls)).EndInit();
            this.grpPictureRightControls.ResumeLayout(false);
            this.grpPictureRightControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPicZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPicZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpAnimationRightControls)).EndInit();
            this.grpAnimationRightControls.ResumeLayout(false);
            this.grpAnimationRightControls.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAniFrameRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbAniZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAniZoom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAniRightPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkAniVolume)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkAniRightFrames)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAniFPS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMemory)).EndInit();
            this.grpMemory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMedia)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
