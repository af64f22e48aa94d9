namespace GigaTouch.Editors
{
    public partial class editorSelections : editorGeneric
    {
        #region Component Designer generated code

        /// <summary>
        /// Fill-docked controls are added first because WinForms docks in reverse add order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            this.ultraFlowLayoutManager1 = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            this.grpDetails = new Infragistics.Win.Misc.UltraPanel();
            this.splitMemory = new Infragistics.Win.Misc.UltraSplitter();
            this.pnlPreviews = new Infragistics.Win.Misc.UltraPanel();
            this.enabledPictureEditor = new SelectionPictureEditor();
            this.disabledPictureEditor = new SelectionPictureEditor();
            this.dispensingPictureEditor = new SelectionPictureEditor();
            this.grpMemory = new Infragistics.Win.Misc.UltraGroupBox();
            this.memoryMapFlash = new MemoryMap();
            this.grdSelections = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.splitDetails = new Infragistics.Win.Misc.UltraSplitter();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).BeginInit();
            this.grpDetails.ClientArea.SuspendLayout();
            this.grpDetails.SuspendLayout();
            this.pnlPreviews.ClientArea.SuspendLayout();
            this.pnlPreviews.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpMemory)).BeginInit();
            this.grpMemory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdSelections)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraFlowLayoutManager1
            // 
            this.ultraFlowLayoutManager1.ContainerControl = this.grpDetails.ClientArea;
            this.ultraFlowLayoutManager1.HorizontalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Center;
            this.ultraFlowLayoutManager1.HorizontalGap = 2;
            this.ultraFlowLayoutManager1.Margins.Left = 10;
            this.ultraFlowLayoutManager1.Margins.Top = 2;
            this.ultraFlowLayoutManager1.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.ultraFlowLayoutManager1.VerticalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Center;
            this.ultraFlowLayoutManager1.VerticalGap = 2;
            this.ultraFlowLayoutManager1.WrapItems = false;
            // 
            // grpDetails
            // 
            appearance1.ImageBackground = global::GigaTouch.Properties.Resources.PopupBack;
            this.grpDetails.Appearance = appearance1;
            this.grpDetails.AutoScroll = true;
            // 
            // grpDetails.ClientArea
            // 
            this.grpDetails.ClientArea.Controls.Add(this.pnlPreviews);
            this.grpDetails.ClientArea.Controls.Add(this.splitMemory);
            this.grpDetails.ClientArea.Controls.Add(this.grpMemory);
            this.grpDetails.Dock = System.Windows.Forms.DockStyle.Right;
            this.grpDetails.Location = new System.Drawing.Point(600, 0);
            this.grpDetails.Name = "grpDetails";
            this.grpDetails.Size = new System.Drawing.Size(400, 700);
            this.grpDetails.TabIndex = 2;
            // 
            // splitMemory
            // 
            appearance2.BackColor = System.Drawing.Color.Lavender;
            appearance2.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalWithGlassTop50;
            this.splitMemory.Appearance = appearance2;
            this.splitMemory.BackColor = System.Drawing.Color.Lavender;
            this.splitMemory.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            appearance3.BackColor = System.Drawing.Color.Snow;
            appearance3.BackColor2 = System.Drawing.Color.SteelBlue;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalWithGlassTop50;
            this.splitMemory.ButtonAppearance = appearance3;
            this.splitMemory.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2013Button;
            this.splitMemory.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitMemory.Location = new System.Drawing.Point(0, 446);
            this.splitMemory.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.splitMemory.Name = "splitMemory";
            this.splitMemory.RestoreExtent = 229;
            this.splitMemory.Size = new System.Drawing.Size(400, 25);
            this.splitMemory.TabIndex = 30;
            this.splitMemory.UseAppStyling = false;
            this.splitMemory.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // pnlPreviews
            // 
            this.pnlPreviews.AutoScroll = true;
            // 
            // pnlPreviews.ClientArea
            // 
            this.pnlPreviews.ClientArea.Controls.Add(this.enabledPictureEditor);
            this.pnlPreviews.ClientArea.Controls.Add(this.disabledPictureEditor);
            this.pnlPreviews.ClientArea.Controls.Add(this.dispensingPictureEditor);
            this.pnlPreviews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPreviews.Location = new System.Drawing.Point(0, 0);
            this.pnlPreviews.Name = "pnlPreviews";
            this.pnlPreviews.Size = new System.Drawing.Size(400, 471);
            this.pnlPreviews.TabIndex = 3;
            // 
            // enabledPictureEditor
            // 
            this.enabledPictureEditor.ActualState = GigaTouchGlobal.SelectionState.Enabled;
            this.enabledPictureEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.enabledPictureEditor.BackColor = System.Drawing.Color.Transparent;
            this.enabledPictureEditor.Location = new System.Drawing.Point(15, 0);
            this.enabledPictureEditor.Name = "enabledPictureEditor";
            this.enabledPictureEditor.Size = new System.Drawing.Size(250, 210);
            this.enabledPictureEditor.TabIndex = 0;
            this.enabledPictureEditor.RequestChangeSelectionPicture += new System.EventHandler<GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs>(this.enabledPictureEditor_RequestChangeSelectionPicture);
            this.enabledPictureEditor.RequestSendSelectionPicture += new System.EventHandler<GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs>(this.enabledPictureEditor_RequestSendSelectionPicture);
            // 
            // disabledPictureEditor
            // 
            this.disabledPictureEditor.ActualState = GigaTouchGlobal.SelectionState.Disabled;
            this.disabledPictureEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.disabledPictureEditor.BackColor = System.Drawing.Color.Transparent;
            this.disabledPictureEditor.Location = new System.Drawing.Point(15, 212);
            this.disabledPictureEditor.Name = "disabledPictureEditor";
            this.disabledPictureEditor.Size = new System.Drawing.Size(250, 210);
            this.disabledPictureEditor.TabIndex = 1;
            this.disabledPictureEditor.RequestChangeSelectionPicture += new System.EventHandler<GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs>(this.disabledPictureEditor_RequestChangeSelectionPicture);
            this.disabledPictureEditor.RequestSendSelectionPicture += new System.EventHandler<GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs>(this.disabledPictureEditor_RequestSendSelectionPicture);
            // 
            // dispensingPictureEditor
            // 
            this.dispensingPictureEditor.ActualState = GigaTouchGlobal.SelectionState.Dispensing;
            this.dispensingPictureEditor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dispensingPictureEditor.BackColor = System.Drawing.Color.Transparent;
            this.dispensingPictureEditor.Location = new System.Drawing.Point(15, 424);
            this.dispensingPictureEditor.Name = "dispensingPictureEditor";
            this.dispensingPictureEditor.Size = new System.Drawing.Size(250, 210);
            this.dispensingPictureEditor.TabIndex = 2;
            this.dispensingPictureEditor.RequestChangeSelectionPicture += new System.EventHandler<GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs>(this.dispensingPictureEditor_RequestChangeSelectionPicture);
            this.dispensingPictureEditor.RequestSendSelectionPicture += new System.EventHandler<GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs>(this.dispensingPictureEditor_RequestSendSelectionPicture);
            // 
            // grpMemory
            // 
            appearance4.FontData.BoldAsString = "True";
            appearance4.FontData.SizeInPoints = 10F;
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.ImageBackground = global::GigaTouch.Properties.Resources.PopupCommands;
            appearance4.TextHAlignAsString = "Center";
            appearance4.TextVAlignAsString = "Middle";
            this.grpMemory.Appearance = appearance4;
            this.grpMemory.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
            this.grpMemory.Controls.Add(this.memoryMapFlash);
            this.grpMemory.Dock = System.Windows.Forms.DockStyle.Bottom;
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Center";
            appearance5.TextVAlignAsString = "Middle";
            this.grpMemory.HeaderAppearance = appearance5;
            this.grpMemory.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Dashed;
            this.grpMemory.Location = new System.Drawing.Point(0, 471);
            this.grpMemory.Name = "grpMemory";
            this.grpMemory.Size = new System.Drawing.Size(400, 229);
            this.grpMemory.TabIndex = 8;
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
            // grdSelections
            // 
            appearance6.BackColor = System.Drawing.Color.LightSteelBlue;
            this.grdSelections.DisplayLayout.Appearance = appearance6;
            this.grdSelections.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.grdSelections.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Raised;
            this.grdSelections.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.grdSelections.DisplayLayout.GroupByBox.Hidden = true;
            this.grdSelections.DisplayLayout.GroupByBox.Prompt = " ";
            this.grdSelections.DisplayLayout.MaxColScrollRegions = 1;
            this.grdSelections.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdSelections.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.Highlight;
            appearance8.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdSelections.DisplayLayout.Override.ActiveRowAppearance = appearance8;
            this.grdSelections.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdSelections.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.grdSelections.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdSelections.DisplayLayout.Override.CellAppearance = appearance10;
            this.grdSelections.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdSelections.DisplayLayout.Override.CellPadding = 0;
            this.grdSelections.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Never;
            this.grdSelections.DisplayLayout.Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.grdSelections.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            this.grdSelections.DisplayLayout.Override.GroupByRowExpansionStyle = Infragistics.Win.UltraWinGrid.GroupByRowExpansionStyle.ExpansionIndicator;
            appearance12.TextHAlignAsString = "Left";
            this.grdSelections.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.grdSelections.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdSelections.DisplayLayout.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.OncePerGroupedRowIsland;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            this.grdSelections.DisplayLayout.Override.RowAppearance = appearance13;
            this.grdSelections.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.grdSelections.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdSelections.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            this.grdSelections.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdSelections.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdSelections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdSelections.Location = new System.Drawing.Point(0, 0);
            this.grdSelections.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.grdSelections.Name = "grdSelections";
            this.grdSelections.Size = new System.Drawing.Size(575, 700);
            this.grdSelections.TabIndex = 1;
            this.grdSelections.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdSelections_AfterCellUpdate);
            this.grdSelections.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.grdSelections_InitializeLayout);
            this.grdSelections.AfterRowActivate += new System.EventHandler(this.grdSelections_AfterRowActivate);
            this.grdSelections.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdSelections_ClickCellButton);
            this.grdSelections.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grdSelections_BeforeCellUpdate);
            this.grdSelections.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(this.grdSelections_DoubleClickCell);
            this.grdSelections.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grdSelections_DoubleClickRow);
            this.grdSelections.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdSelections_KeyDown);
            this.grdSelections.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grdSelections_MouseClick);
            // 
            // splitDetails
            // 
            appearance15.BackColor = System.Drawing.Color.Lavender;
            appearance15.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalWithGlassLeft50;
            this.splitDetails.Appearance = appearance15;
            this.splitDetails.BackColor = System.Drawing.Color.Lavender;
            this.splitDetails.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            appearance16.BackColor = System.Drawing.Color.Snow;
            appearance16.BackColor2 = System.Drawing.Color.SteelBlue;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalWithGlassLeft50;
            this.splitDetails.ButtonAppearance = appearance16;
            this.splitDetails.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitDetails.Location = new System.Drawing.Point(575, 0);
            this.splitDetails.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.splitDetails.Name = "splitDetails";
            this.splitDetails.RestoreExtent = 275;
            this.splitDetails.Size = new System.Drawing.Size(25, 700);
            this.splitDetails.TabIndex = 0;
            this.splitDetails.UseAppStyling = false;
            this.splitDetails.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // editorSelections
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Lavender;
            this.Controls.Add(this.grdSelections);
            this.Controls.Add(this.splitDetails);
            this.Controls.Add(this.grpDetails);
            this.Name = "editorSelections";
            this.Size = new System.Drawing.Size(1000, 700);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).EndInit();
            this.grpDetails.ClientArea.ResumeLayout(false);
            this.grpDetails.ResumeLayout(false);
            this.pnlPreviews.ClientArea.ResumeLayout(false);
            this.pnlPreviews.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpMemory)).EndInit();
            this.grpMemory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdSelections)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
