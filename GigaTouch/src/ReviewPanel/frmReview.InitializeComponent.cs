/*
 * Builds the review form: a grid above stacked settings, transfer-progress and command panels,
 * with event handlers wired.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;


namespace GigaTouch.ReviewPanel
{
    public partial class frmReview
    {

        /// <summary>
        /// Form controls added later dock first, so pnlCommands sits lowest and grdReview fills the
        /// rest.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReview));
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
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

            this.grdReview = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.optSelectionFilter = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.grpTransfer = new Infragistics.Win.Misc.UltraPanel();
            this.grpTransferProgress = new Infragistics.Win.Misc.UltraPanel();
            this.prgTransferProgress = new GigaTouch.GTProgressBar();
            this.lblTotalProgressPercentage = new Infragistics.Win.Misc.UltraLabel();
            this.grpDestination = new Infragistics.Win.Misc.UltraPanel();
            this.lblDestinationTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblDestinationName = new Infragistics.Win.Misc.UltraLabel();
            this.picDestinationIcon = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.grpSource = new Infragistics.Win.Misc.UltraPanel();
            this.lblSourceTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblSourceName = new Infragistics.Win.Misc.UltraLabel();
            this.picSourceIcon = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblTransferStatus = new Infragistics.Win.Misc.UltraLabel();
            this.grpReviewSettings = new Infragistics.Win.Misc.UltraPanel();
            this.grpConnectionSettings = new Infragistics.Win.Misc.UltraGroupBox();
            this.lblDefaultNetworkSettings_Ip = new Infragistics.Win.Misc.UltraLabel();
            this.lblDefaultNetworkSettings_IpTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblDefaultNetworkSettings_Location = new Infragistics.Win.Misc.UltraLabel();
            this.lblDefaultNetworkSettings_LocationTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblDefaultNetworkSettings_Name = new Infragistics.Win.Misc.UltraLabel();
            this.lblDefaultNetworkSettings_NameTitle = new Infragistics.Win.Misc.UltraLabel();
            this.cmdShowNetworkSettings = new Infragistics.Win.Misc.UltraButton();
            this.grpVisualizationSettings = new Infragistics.Win.Misc.UltraGroupBox();
            this.cmdCollapseGroups = new Infragistics.Win.Misc.UltraButton();
            this.cmdExpandGroups = new Infragistics.Win.Misc.UltraButton();
            this.pnlCommands = new Infragistics.Win.Misc.UltraPanel();
            this.grpRequiresReboot = new Infragistics.Win.Misc.UltraPanel();
            this.lblRequiresReboot = new Infragistics.Win.Misc.UltraLabel();
            this.picRequiresReboot = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.cmdNegative = new Infragistics.Win.Misc.UltraButton();
            this.cmdRetry = new Infragistics.Win.Misc.UltraButton();
            this.cmdPositive = new Infragistics.Win.Misc.UltraButton();


            ((System.ComponentModel.ISupportInitialize)(this.grdReview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optSelectionFilter)).BeginInit();
            this.grpTransfer.ClientArea.SuspendLayout();
            this.grpTransfer.SuspendLayout();
            this.grpTransferProgress.ClientArea.SuspendLayout();
            this.grpTransferProgress.SuspendLayout();
            this.grpDestination.ClientArea.SuspendLayout();
            this.grpDestination.SuspendLayout();
            this.grpSource.ClientArea.SuspendLayout();
            this.grpSource.SuspendLayout();
            this.grpReviewSettings.ClientArea.SuspendLayout();
            this.grpReviewSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpConnectionSettings)).BeginInit();
            this.grpConnectionSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpVisualizationSettings)).BeginInit();
            this.grpVisualizationSettings.SuspendLayout();
            this.pnlCommands.ClientArea.SuspendLayout();
            this.pnlCommands.SuspendLayout();
            this.grpRequiresReboot.ClientArea.SuspendLayout();
            this.grpRequiresReboot.SuspendLayout();
            this.SuspendLayout();
            // 
            // grdReview
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdReview.DisplayLayout.Appearance = appearance1;
            this.grdReview.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdReview.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.grdReview.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdReview.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.grdReview.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdReview.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.grdReview.DisplayLayout.MaxColScrollRegions = 1;
            this.grdReview.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdReview.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdReview.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.grdReview.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdReview.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.grdReview.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdReview.DisplayLayout.Override.CellAppearance = appearance8;
            this.grdReview.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdReview.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.grdReview.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.grdReview.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.grdReview.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdReview.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.grdReview.DisplayLayout.Override.RowAppearance = appearance11;
            this.grdReview.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdReview.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.grdReview.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdReview.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdReview.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdReview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdReview.Location = new System.Drawing.Point(0, 0);
            this.grdReview.Name = "grdReview";
            this.grdReview.Size = new System.Drawing.Size(759, 426);
            this.grdReview.TabIndex = 0;
            this.grdReview.Text = "ultraGrid1";
            this.grdReview.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdReview_CellChange);
            // 
            // optSelectionFilter
            // 
            appearance13.BackColorDisabled = System.Drawing.Color.Transparent;
            appearance13.FontData.BoldAsString = "False";
            appearance13.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance13.TextVAlignAsString = "Middle";
            this.optSelectionFilter.Appearance = appearance13;
            this.optSelectionFilter.BackColor = System.Drawing.Color.Transparent;
            this.optSelectionFilter.BackColorInternal = System.Drawing.Color.Transparent;
            this.optSelectionFilter.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optSelectionFilter.CheckedIndex = 0;
            this.optSelectionFilter.GlyphInfo = new Infragistics.Win.RadioButtonImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("optSelectionFilter.GlyphInfo"))), "Custom radio button glyphs");
            this.optSelectionFilter.ItemOrigin = new System.Drawing.Point(0, 3);
            valueListItem1.DataValue = ((byte)(0));
            valueListItem1.DisplayText = "Selected and unselected";
            valueListItem2.DataValue = ((byte)(1));
            valueListItem2.DisplayText = "Selected only";
            this.optSelectionFilter.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.optSelectionFilter.ItemSpacingVertical = 4;
            this.optSelectionFilter.Location = new System.Drawing.Point(5, 19);
            this.optSelectionFilter.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.optSelectionFilter.Name = "optSelectionFilter";
            this.optSelectionFilter.Size = new System.Drawing.Size(300, 28);
            this.optSelectionFilter.TabIndex = 1;
            this.optSelectionFilter.Text = "Selected and unselected";
            this.optSelectionFilter.ValueChanged += new System.EventHandler(this.optSelectionFilter_ValueChanged);
            // 
            // grpTransfer
            // 
            appearance14.BorderColor = System.Drawing.Color.SteelBlue;
            appearance14.BorderColor2 = System.Drawing.Color.Lavender;
            appearance14.ImageBackground = global::GigaTouch.Properties.Resources.PopupCommands;
            this.grpTransfer.Appearance = appearance14;
            this.grpTransfer.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            // 
            // grpTransfer.ClientArea
            // 
            this.grpTransfer.ClientArea.Controls.Add(this.grpTransferProgress);
            this.grpTransfer.ClientArea.Controls.Add(this.grpDestination);
            this.grpTransfer.ClientArea.Controls.Add(this.grpSource);
            this.grpTransfer.ClientArea.Controls.Add(this.lblTransferStatus);
            this.grpTransfer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpTransfer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpTransfer.ForeColor = System.Drawing.Color.MidnightBlue;
            this.grpTransfer.Location = new System.Drawing.Point(0, 551);
            this.grpTransfer.Name = "grpTransfer";
            this.grpTransfer.Size = new System.Drawing.Size(759, 110);
            this.grpTransfer.TabIndex = 12;
            this.grpTransfer.UseAppStyling = false;
            // 
            // grpTransferProgress
            // 
            appearance15.BackColor = System.Drawing.Color.Lavender;
            appearance15.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
            appearance15.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance15.BorderColor2 = System.Drawing.Color.SteelBlue;
            this.grpTransferProgress.Appearance = appearance15;
            this.grpTransferProgress.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            // 
            // grpTransferProgress.ClientArea
            // 
            this.grpTransferProgress.ClientArea.Controls.Add(this.prgTransferProgress);
            this.grpTransferProgress.ClientArea.Controls.Add(this.lblTotalProgressPercentage);
            this.grpTransferProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpTransferProgress.Location = new System.Drawing.Point(175, 50);
            this.grpTransferProgress.Name = "grpTransferProgress";
            this.grpTransferProgress.Size = new System.Drawing.Size(403, 54);
            this.grpTransferProgress.TabIndex = 10;
            // 
            // prgTransferProgress
            // 
            this.prgTransferProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.prgTransferProgress.Location = new System.Drawing.Point(0, 0);
            this.prgTransferProgress.Name = "prgTransferProgress";
            this.prgTransferProgress.Size = new System.Drawing.Size(332, 48);
            this.prgTransferProgress.TabIndex = 10;
            // 
            // lblTotalProgressPercentage
            // 
            appearance16.BackColor = System.Drawing.Color.Transparent;
            appearance16.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance16.TextHAlignAsString = "Center";
            appearance16.TextVAlignAsString = "Middle";
            this.lblTotalProgressPercentage.Appearance = appearance16;
            this.lblTotalProgressPercentage.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblTotalProgressPercentage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalProgressPercentage.Location = new System.Drawing.Point(332, 0);
            this.lblTotalProgressPercentage.Name = "lblTotalProgressPercentage";
            this.lblTotalProgressPercentage.Size = new System.Drawing.Size(65, 48);
            this.lblTotalProgressPercentage.TabIndex = 8;
            this.lblTotalProgressPercentage.Text = "100,0%";
            // 
            // grpDestination
            // 
            appearance17.BackColor = System.Drawing.Color.Transparent;
            appearance17.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance17.BorderColor2 = System.Drawing.Color.SteelBlue;
            this.grpDestination.Appearance = appearance17;
            this.grpDestination.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            // 
            // grpDestination.ClientArea
            // 
            this.grpDestination.ClientArea.Controls.Add(this.lblDestinationTitle);
            this.grpDestination.ClientArea.Controls.Add(this.lblDestinationName);
            this.grpDestination.ClientArea.Controls.Add(this.picDestinationIcon);
            this.grpDestination.Dock = System.Windows.Forms.DockStyle.Right;
            this.grpDestination.Location = new System.Drawing.Point(578, 50);
            this.grpDestination.Name = "grpDestination";
            this.grpDestination.Size = new System.Drawing.Size(175, 54);
            this.grpDestination.TabIndex = 10;
            // 
            // lblDestinationTitle
            // 
            appearance18.FontData.BoldAsString = "False";
            appearance18.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance18.TextHAlignAsString = "Right";
            appearance18.TextVAlignAsString = "Middle";
            this.lblDestinationTitle.Appearance = appearance18;
            this.lblDestinationTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDestinationTitle.Location = new System.Drawing.Point(0, 0);
            this.lblDestinationTitle.Name = "lblDestinationTitle";
            this.lblDestinationTitle.Size = new System.Drawing.Size(119, 22);
            this.lblDestinationTitle.TabIndex = 12;
            this.lblDestinationTitle.Text = "DESTINATION";
            // 
            // lblDestinationName
            // 
            appearance19.FontData.BoldAsString = "False";
            appearance19.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance19.TextHAlignAsString = "Right";
            appearance19.TextVAlignAsString = "Middle";
            this.lblDestinationName.Appearance = appearance19;
            this.lblDestinationName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblDestinationName.Location = new System.Drawing.Point(0, 26);
            this.lblDestinationName.Name = "lblDestinationName";
            this.lblDestinationName.Size = new System.Drawing.Size(119, 22);
            this.lblDestinationName.TabIndex = 11;
            this.lblDestinationName.Text = "dest. name";
            // 
            // picDestinationIcon
            // 
            this.picDestinationIcon.BackColor = System.Drawing.Color.Transparent;
            this.picDestinationIcon.BorderShadowColor = System.Drawing.Color.Empty;
            this.picDestinationIcon.Dock = System.Windows.Forms.DockStyle.Right;
            this.picDestinationIcon.Image = ((object)(resources.GetObject("picDestinationIcon.Image")));
            this.picDestinationIcon.Location = new System.Drawing.Point(119, 0);
            this.picDestinationIcon.Name = "picDestinationIcon";
            this.picDestinationIcon.Padding = new System.Drawing.Size(5, 5);
            this.picDestinationIcon.Size = new System.Drawing.Size(50, 48);
            this.picDestinationIcon.TabIndex = 9;
            // 
            // grpSource
            // 
            appearance20.BackColor = System.Drawing.Color.Transparent;
            appearance20.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance20.BorderColor2 = System.Drawing.Color.SteelBlue;
            this.grpSource.Appearance = appearance20;
            this.grpSource.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            // 
            // grpSource.ClientArea
            // 
            this.grpSource.ClientArea.Controls.Add(this.lblSourceTitle);
            this.grpSource.ClientArea.Controls.Add(this.lblSourceName);
            this.grpSource.ClientArea.Controls.Add(this.picSourceIcon);
            this.grpSource.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpSource.Location = new System.Drawing.Point(0, 50);
            this.grpSource.Name = "grpSource";
            this.grpSource.Size = new System.Drawing.Size(175, 54);
            this.grpSource.TabIndex = 10;
            // 
            // lblSourceTitle
            // 
            appearance21.FontData.BoldAsString = "False";
            appearance21.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance21.TextHAlignAsString = "Left";
            appearance21.TextVAlignAsString = "Middle";
            this.lblSourceTitle.Appearance = appearance21;
            this.lblSourceTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSourceTitle.Location = new System.Drawing.Point(50, 0);
            this.lblSourceTitle.Name = "lblSourceTitle";
            this.lblSourceTitle.Size = new System.Drawing.Size(119, 22);
            this.lblSourceTitle.TabIndex = 12;
            this.lblSourceTitle.Text = "SOURCE";
            // 
            // lblSourceName
            // 
            appearance22.FontData.BoldAsString = "False";
            appearance22.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance22.TextHAlignAsString = "Left";
            appearance22.TextVAlignAsString = "Middle";
            this.lblSourceName.Appearance = appearance22;
            this.lblSourceName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblSourceName.Location = new System.Drawing.Point(50, 26);
            this.lblSourceName.Name = "lblSourceName";
            this.lblSourceName.Size = new System.Drawing.Size(119, 22);
            this.lblSourceName.TabIndex = 11;
            this.lblSourceName.Text = "src name";
            // 
            // picSourceIcon
            // 
            this.picSourceIcon.BackColor = System.Drawing.Color.Transparent;
            this.picSourceIcon.BorderShadowColor = System.Drawing.Color.Empty;
            this.picSourceIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.picSourceIcon.Image = ((object)(resources.GetObject("picSourceIcon.Image")));
            this.picSourceIcon.Location = new System.Drawing.Point(0, 0);
            this.picSourceIcon.Name = "picSourceIcon";
            this.picSourceIcon.Padding = new System.Drawing.Size(5, 5);
            this.picSourceIcon.Size = new System.Drawing.Size(50, 48);
            this.picSourceIcon.TabIndex = 9;
            // 
            // lblTransferStatus
            // 
            appearance23.BackColor = System.Drawing.Color.Transparent;
            appearance23.FontData.SizeInPoints = 10F;
            appearance23.TextHAlignAsString = "Center";
            appearance23.TextVAlignAsString = "Middle";
            this.lblTransferStatus.Appearance = appearance23;
            this.lblTransferStatus.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTransferStatus.Location = new System.Drawing.Point(0, 0);
            this.lblTransferStatus.Name = "lblTransferStatus";
            this.lblTransferStatus.Size = new System.Drawing.Size(753, 50);
            this.lblTransferStatus.TabIndex = 13;
            this.lblTransferStatus.Text = "Transfer status";
            this.lblTransferStatus.TextChanged += new System.EventHandler(this.lblTransferStatus_TextChanged);
            // 
            // grpReviewSettings
            // 
            appearance24.BorderColor = System.Drawing.Color.SteelBlue;
            appearance24.BorderColor2 = System.Drawing.Color.Lavender;
            appearance24.ImageBackground = global::GigaTouch.Properties.Resources.PopupCommands;
            this.grpReviewSettings.Appearance = appearance24;
            this.grpReviewSettings.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            // 
            // grpReviewSettings.ClientArea
            // 
            this.grpReviewSettings.ClientArea.Controls.Add(this.grpConnectionSettings);
            this.grpReviewSettings.ClientArea.Controls.Add(this.grpVisualizationSettings);
            this.grpReviewSettings.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpReviewSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpReviewSettings.Location = new System.Drawing.Point(0, 426);
            this.grpReviewSettings.Name = "grpReviewSettings";
            this.grpReviewSettings.Size = new System.Drawing.Size(759, 125);
            this.grpReviewSettings.TabIndex = 13;
            this.grpReviewSettings.UseAppStyling = false;
            // 
            // grpConnectionSettings
            // 
            appearance25.BackColor = System.Drawing.Color.Transparent;
            this.grpConnectionSettings.Appearance = appearance25;
            this.grpConnectionSettings.Controls.Add(this.lblDefaultNetworkSettings_Ip);
            this.grpConnectionSettings.Controls.Add(this.lblDefaultNetworkSettings_IpTitle);
            this.grpConnectionSettings.Controls.Add(this.lblDefaultNetworkSettings_Location);
            this.grpConnectionSettings.Controls.Add(this.lblDefaultNetworkSettings_LocationTitle);
            this.grpConnectionSettings.Controls.Add(this.lblDefaultNetworkSettings_Name);
            this.grpConnectionSettings.Controls.Add(this.lblDefaultNetworkSettings_NameTitle);
            this.grpConnectionSettings.Controls.Add(this.cmdShowNetworkSettings);
            this.grpConnectionSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpConnectionSettings.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance26.ForeColor = System.Drawing.Color.MidnightBlue;
            this.grpConnectionSettings.HeaderAppearance = appearance26;
            this.grpConnectionSettings.Location = new System.Drawing.Point(0, 60);
            this.grpConnectionSettings.Name = "grpConnectionSettings";
            this.grpConnectionSettings.Size = new System.Drawing.Size(759, 60);
            this.grpConnectionSettings.TabIndex = 16;
            this.grpConnectionSettings.Text = "Destination VM";
            // 
            // lblDefaultNetworkSettings_Ip
            // 
            appearance27.BackColor = System.Drawing.Color.Transparent;
            appearance27.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance27.TextHAlignAsString = "Left";
            appearance27.TextVAlignAsString = "Middle";
            this.lblDefaultNetworkSettings_Ip.Appearance = appearance27;
            this.lblDefaultNetworkSettings_Ip.AutoSize = true;
            this.lblDefaultNetworkSettings_Ip.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDefaultNetworkSettings_Ip.Location = new System.Drawing.Point(440, 29);
            this.lblDefaultNetworkSettings_Ip.Name = "lblDefaultNetworkSettings_Ip";
            this.lblDefaultNetworkSettings_Ip.Size = new System.Drawing.Size(14, 14);
            this.lblDefaultNetworkSettings_Ip.TabIndex = 15;
            this.lblDefaultNetworkSettings_Ip.Text = "Ip";
            // 
            // lblDefaultNetworkSettings_IpTitle
            // 
            appearance28.BackColor = System.Drawing.Color.Transparent;
            appearance28.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance28.TextHAlignAsString = "Right";
            appearance28.TextVAlignAsString = "Middle";
            this.lblDefaultNetworkSettings_IpTitle.Appearance = appearance28;
            this.lblDefaultNetworkSettings_IpTitle.AutoSize = true;
            this.lblDefaultNetworkSettings_IpTitle.Location = new System.Drawing.Point(390, 29);
            this.lblDefaultNetworkSettings_IpTitle.Name = "lblDefaultNetworkSettings_IpTitle";
            this.lblDefaultNetworkSettings_IpTitle.Size = new System.Drawing.Size(14, 14);
            this.lblDefaultNetworkSettings_IpTitle.TabIndex = 17;
            this.lblDefaultNetworkSettings_IpTitle.Text = "Ip";
            // 
            // lblDefaultNetworkSettings_Location
            // 
            appearance29.BackColor = System.Drawing.Color.Transparent;
            appearance29.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance29.TextHAlignAsString = "Left";
            appearance29.TextVAlignAsString = "Middle";
            this.lblDefaultNetworkSettings_Location.Appearance = appearance29;
            this.lblDefaultNetworkSettings_Location.AutoSize = true;
            this.lblDefaultNetworkSettings_Location.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDefaultNetworkSettings_Location.Location = new System.Drawing.Point(290, 29);
            this.lblDefaultNetworkSettings_Location.Name = "lblDefaultNetworkSettings_Location";
            this.lblDefaultNetworkSettings_Location.Size = new System.Drawing.Size(47, 14);
            this.lblDefaultNetworkSettings_Location.TabIndex = 15;
            this.lblDefaultNetworkSettings_Location.Text = "Location";
            // 
            // lblDefaultNetworkSettings_LocationTitle
            // 
            appearance30.BackColor = System.Drawing.Color.Transparent;
            appearance30.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance30.TextHAlignAsString = "Right";
            appearance30.TextVAlignAsString = "Middle";
            this.lblDefaultNetworkSettings_LocationTitle.Appearance = appearance30;
            this.lblDefaultNetworkSettings_LocationTitle.AutoSize = true;
            this.lblDefaultNetworkSettings_LocationTitle.Location = new System.Drawing.Point(220, 29);
            this.lblDefaultNetworkSettings_LocationTitle.Name = "lblDefaultNetworkSettings_LocationTitle";
            this.lblDefaultNetworkSettings_LocationTitle.Size = new System.Drawing.Size(49, 14);
            this.lblDefaultNetworkSettings_LocationTitle.TabIndex = 16;
            this.lblDefaultNetworkSettings_LocationTitle.Text = "Location";
            // 
            // lblDefaultNetworkSettings_Name
            // 
            appearance31.BackColor = System.Drawing.Color.Transparent;
            appearance31.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance31.TextHAlignAsString = "Left";
            appearance31.TextVAlignAsString = "Middle";
            this.lblDefaultNetworkSettings_Name.Appearance = appearance31;
            this.lblDefaultNetworkSettings_Name.AutoSize = true;
            this.lblDefaultNetworkSettings_Name.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDefaultNetworkSettings_Name.Location = new System.Drawing.Point(62, 29);
            this.lblDefaultNetworkSettings_Name.Name = "lblDefaultNetworkSettings_Name";
            this.lblDefaultNetworkSettings_Name.Size = new System.Drawing.Size(34, 14);
            this.lblDefaultNetworkSettings_Name.TabIndex = 15;
            this.lblDefaultNetworkSettings_Name.Text = "Name";
            // 
            // lblDefaultNetworkSettings_NameTitle
            // 
            appearance32.BackColor = System.Drawing.Color.Transparent;
            appearance32.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance32.TextHAlignAsString = "Right";
            appearance32.TextVAlignAsString = "Middle";
            this.lblDefaultNetworkSettings_NameTitle.Appearance = appearance32;
            this.lblDefaultNetworkSettings_NameTitle.AutoSize = true;
            this.lblDefaultNetworkSettings_NameTitle.Location = new System.Drawing.Point(12, 29);
            this.lblDefaultNetworkSettings_NameTitle.Name = "lblDefaultNetworkSettings_NameTitle";
            this.lblDefaultNetworkSettings_NameTitle.Size = new System.Drawing.Size(35, 14);
            this.lblDefaultNetworkSettings_NameTitle.TabIndex = 18;
            this.lblDefaultNetworkSettings_NameTitle.Text = "Name";
            // 
            // cmdShowNetworkSettings
            // 
            appearance33.BorderColor = System.Drawing.Color.MidnightBlue;
            appearance33.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance33.TextHAlignAsString = "Right";
            this.cmdShowNetworkSettings.Appearance = appearance33;
            this.cmdShowNetworkSettings.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.cmdShowNetworkSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdShowNetworkSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdShowNetworkSettings.Location = new System.Drawing.Point(3, 16);
            this.cmdShowNetworkSettings.Margin = new System.Windows.Forms.Padding(0);
            this.cmdShowNetworkSettings.Name = "cmdShowNetworkSettings";
            this.cmdShowNetworkSettings.Size = new System.Drawing.Size(753, 41);
            this.cmdShowNetworkSettings.TabIndex = 4;
            this.cmdShowNetworkSettings.Text = "Change";
            this.cmdShowNetworkSettings.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdShowNetworkSettings.Click += new System.EventHandler(this.cmdShowNetworkSettings_Click);
            // 
            // grpVisualizationSettings
            // 
            appearance34.BackColor = System.Drawing.Color.Transparent;
            this.grpVisualizationSettings.Appearance = appearance34;
            this.grpVisualizationSettings.Controls.Add(this.cmdCollapseGroups);
            this.grpVisualizationSettings.Controls.Add(this.cmdExpandGroups);
            this.grpVisualizationSettings.Controls.Add(this.optSelectionFilter);
            this.grpVisualizationSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpVisualizationSettings.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance35.ForeColor = System.Drawing.Color.MidnightBlue;
            this.grpVisualizationSettings.HeaderAppearance = appearance35;
            this.grpVisualizationSettings.Location = new System.Drawing.Point(0, 0);
            this.grpVisualizationSettings.Name = "grpVisualizationSettings";
            this.grpVisualizationSettings.Size = new System.Drawing.Size(759, 60);
            this.grpVisualizationSettings.TabIndex = 17;
            this.grpVisualizationSettings.Text = "Visualization settings";
            // 
            // cmdCollapseGroups
            // 
            appearance36.BorderColor = System.Drawing.Color.MidnightBlue;
            appearance36.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance36.Image = global::GigaTouch.Properties.Resources.cmdCollapseAll;
            this.cmdCollapseGroups.Appearance = appearance36;
            this.cmdCollapseGroups.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.cmdCollapseGroups.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdCollapseGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdCollapseGroups.Location = new System.Drawing.Point(568, 16);
            this.cmdCollapseGroups.Margin = new System.Windows.Forms.Padding(0);
            this.cmdCollapseGroups.Name = "cmdCollapseGroups";
            this.cmdCollapseGroups.Size = new System.Drawing.Size(94, 41);
            this.cmdCollapseGroups.TabIndex = 5;
            this.cmdCollapseGroups.Text = "Collapse groups";
            this.cmdCollapseGroups.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdCollapseGroups.Click += new System.EventHandler(this.cmdCollapseGroups_Click);
            // 
            // cmdExpandGroups
            // 
            appearance37.BorderColor = System.Drawing.Color.MidnightBlue;
            appearance37.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance37.Image = global::GigaTouch.Properties.Resources.cmdExpandAll;
            this.cmdExpandGroups.Appearance = appearance37;
            this.cmdExpandGroups.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.cmdExpandGroups.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdExpandGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdExpandGroups.Location = new System.Drawing.Point(662, 16);
            this.cmdExpandGroups.Margin = new System.Windows.Forms.Padding(0);
            this.cmdExpandGroups.Name = "cmdExpandGroups";
            this.cmdExpandGroups.Size = new System.Drawing.Size(94, 41);
            this.cmdExpandGroups.TabIndex = 5;
            this.cmdExpandGroups.Text = "Expand groups";
            this.cmdExpandGroups.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdExpandGroups.Click += new System.EventHandler(this.cmdExpandGroups_Click);
            // 
            // pnlCommands
            // 
            this.pnlCommands.BackColorInternal = System.Drawing.Color.Lavender;
            this.pnlCommands.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            // 
            // pnlCommands.ClientArea
            // 
            this.pnlCommands.ClientArea.Controls.Add(this.grpRequiresReboot);
            this.pnlCommands.ClientArea.Controls.Add(this.cmdNegative);
            this.pnlCommands.ClientArea.Controls.Add(this.cmdRetry);
            this.pnlCommands.ClientArea.Controls.Add(this.cmdPositive);
            this.pnlCommands.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCommands.Location = new System.Drawing.Point(0, 661);
            this.pnlCommands.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCommands.Name = "pnlCommands";
            this.pnlCommands.Size = new System.Drawing.Size(759, 75);
            this.pnlCommands.TabIndex = 4;
            // 
            // grpRequiresReboot
            // 
            appearance38.BackColor = System.Drawing.Color.Transparent;
            this.grpRequiresReboot.Appearance = appearance38;
            // 
            // grpRequiresReboot.ClientArea
            // 
            this.grpRequiresReboot.ClientArea.Controls.Add(this.lblRequiresReboot);
            this.grpRequiresReboot.ClientArea.Controls.Add(this.picRequiresReboot);
            this.grpRequiresReboot.Location = new System.Drawing.Point(10, 10);
            this.grpRequiresReboot.Name = "grpRequiresReboot";
            this.grpRequiresReboot.Size = new System.Drawing.Size(351, 53);
            this.grpRequiresReboot.TabIndex = 16;
            // 
            // lblRequiresReboot
            // 
            appearance39.BackColor = System.Drawing.Color.Transparent;
            appearance39.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance39.TextVAlignAsString = "Middle";
            this.lblRequiresReboot.Appearance = appearance39;
            this.lblRequiresReboot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblRequiresReboot.Location = new System.Drawing.Point(43, 0);
            this.lblRequiresReboot.Name = "lblRequiresReboot";
            this.lblRequiresReboot.Size = new System.Drawing.Size(308, 53);
            this.lblRequiresReboot.TabIndex = 15;
            this.lblRequiresReboot.Text = "Some of the sent modifications will be shown on machine\'s touch panel after a com" +
    "plete reboot";
            // 
            // picRequiresReboot
            // 
            appearance40.BackColor = System.Drawing.Color.Transparent;
            appearance40.Image = global::GigaTouch.Properties.Resources.Danger;
            this.picRequiresReboot.Appearance = appearance40;
            this.picRequiresReboot.BorderShadowColor = System.Drawing.Color.Empty;
            this.picRequiresReboot.Dock = System.Windows.Forms.DockStyle.Left;
            this.picRequiresReboot.Image = ((object)(resources.GetObject("picRequiresReboot.Image")));
            this.picRequiresReboot.Location = new System.Drawing.Point(0, 0);
            this.picRequiresReboot.Name = "picRequiresReboot";
            this.picRequiresReboot.Size = new System.Drawing.Size(43, 53);
            this.picRequiresReboot.TabIndex = 16;
            // 
            // cmdNegative
            // 
            appearance41.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance41.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            appearance41.FontData.BoldAsString = "True";
            appearance41.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance41.Image = global::GigaTouch.Properties.Resources.cmdAbort;
            appearance41.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance41.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearance41.TextHAlignAsString = "Center";
            appearance41.TextVAlignAsString = "Bottom";
            this.cmdNegative.Appearance = appearance41;
            this.cmdNegative.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdNegative.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdNegative.Location = new System.Drawing.Point(534, 0);
            this.cmdNegative.Margin = new System.Windows.Forms.Padding(0);
            this.cmdNegative.Name = "cmdNegative";
            this.cmdNegative.Size = new System.Drawing.Size(75, 75);
            this.cmdNegative.TabIndex = 12;
            this.cmdNegative.Text = "cmd";
            this.cmdNegative.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdNegative.Click += new System.EventHandler(this.cmdNegative_Click);
            // 
            // cmdRetry
            // 
            appearance42.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance42.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            appearance42.FontData.BoldAsString = "True";
            appearance42.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance42.Image = global::GigaTouch.Properties.Resources.cmdRetry;
            appearance42.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance42.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearance42.TextHAlignAsString = "Center";
            appearance42.TextVAlignAsString = "Bottom";
            this.cmdRetry.Appearance = appearance42;
            this.cmdRetry.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdRetry.Enabled = false;
            this.cmdRetry.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdRetry.Location = new System.Drawing.Point(609, 0);
            this.cmdRetry.Margin = new System.Windows.Forms.Padding(0);
            this.cmdRetry.Name = "cmdRetry";
            this.cmdRetry.Size = new System.Drawing.Size(75, 75);
            this.cmdRetry.TabIndex = 14;
            this.cmdRetry.Text = "cmd";
            this.cmdRetry.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdRetry.Click += new System.EventHandler(this.cmdRetry_Click);
            // 
            // cmdPositive
            // 
            appearance43.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance43.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            appearance43.FontData.BoldAsString = "True";
            appearance43.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance43.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance43.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance43.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearance43.TextHAlignAsString = "Center";
            appearance43.TextVAlignAsString = "Bottom";
            this.cmdPositive.Appearance = appearance43;
            this.cmdPositive.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdPositive.Enabled = false;
            this.cmdPositive.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdPositive.Location = new System.Drawing.Point(684, 0);
            this.cmdPositive.Margin = new System.Windows.Forms.Padding(0);
            this.cmdPositive.Name = "cmdPositive";
            this.cmdPositive.Size = new System.Drawing.Size(75, 75);
            this.cmdPositive.TabIndex = 11;
            this.cmdPositive.Text = "cmd";
            this.cmdPositive.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdPositive.Click += new System.EventHandler(this.cmdPositive_Click);
            // 
            // frmReview
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(759, 736);
            this.ControlBox = false;
            this.Controls.Add(this.grdReview);
            this.Controls.Add(this.grpReviewSettings);
            this.Controls.Add(this.grpTransfer);
            this.Controls.Add(this.pnlCommands);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "frmReview";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmReview";
            ((System.ComponentModel.ISupportInitialize)(this.grdReview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optSelectionFilter)).EndInit();
            this.grpTransfer.ClientArea.ResumeLayout(false);
            this.grpTransfer.ResumeLayout(false);
            this.grpTransferProgress.ClientArea.ResumeLayout(false);
            this.grpTransferProgress.ResumeLayout(false);
            this.grpDestination.ClientArea.ResumeLayout(false);
            this.grpDestination.ResumeLayout(false);
            this.grpSource.ClientArea.ResumeLayout(false);
            this.grpSource.ResumeLayout(false);
            this.grpReviewSettings.ClientArea.ResumeLayout(false);
            this.grpReviewSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpConnectionSettings)).EndInit();
            this.grpConnectionSettings.ResumeLayout(false);
            this.grpConnectionSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpVisualizationSettings)).EndInit();
            this.grpVisualizationSettings.ResumeLayout(false);
            this.pnlCommands.ClientArea.ResumeLayout(false);
            this.pnlCommands.ResumeLayout(false);
            this.grpRequiresReboot.ClientArea.ResumeLayout(false);
            this.grpRequiresReboot.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
