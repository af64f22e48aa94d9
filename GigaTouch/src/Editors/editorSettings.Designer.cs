using System;

namespace GigaTouch.Editors
{
    partial class editorSettings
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
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GigaTouch.Editors.editorSettings));
            this.grpMMI = new Infragistics.Win.Misc.UltraPanel();
            this.memoryMapFlash = new MemoryMap();
            this.memoryMapSD = new MemoryMap();
            this.pnlMMIInfo = new Infragistics.Win.Misc.UltraPanel();
            this.lblMMIModelTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblMMIModelValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblMMINameTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblMMINameValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblMMIMachineTypeTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblMMIMachineTypeValue = new Infragistics.Win.Misc.UltraLabel();
            this.txtMMICustomerVersionValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblMMIMachineVersionTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblMMICustomerVersionTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblMMIMachineVersionValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblMMIStructureVersionValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblMMIStructureVersionTitle = new Infragistics.Win.Misc.UltraLabel();
            this.pnlMMITitle = new Infragistics.Win.Misc.UltraPanel();
            this.lblMMITitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpRss = new Infragistics.Win.Misc.UltraPanel();
            this.optRssFeedMode = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblRssMinFeedTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.lblRssMinItemTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.lblRssMaxFeedTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.lblRssMaxItemTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.txtRssItemTimeout = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtRssFeedTimeout = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblRssExample = new Infragistics.Win.Misc.UltraLabel();
            this.lstRssExample = new System.Windows.Forms.ListBox();
            this.cmdChangeOfflineMessages = new Infragistics.Win.Misc.UltraButton();
            this.cmdRssUrlTest = new Infragistics.Win.Misc.UltraButton();
            this.lblRssItemTimeoutUm = new Infragistics.Win.Misc.UltraLabel();
            this.trkRssItemTimeout = new Infragistics.Win.UltraWinEditors.UltraTrackBar();
            this.lblRssItemTimeoutTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblRssFeedTimeoutUm = new Infragistics.Win.Misc.UltraLabel();
            this.trkRssFeedTimeout = new Infragistics.Win.UltraWinEditors.UltraTrackBar();
            this.lblRssFeedTimeoutTitle = new Infragistics.Win.Misc.UltraLabel();
            this.txtRssUrlValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblRssOfflineTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblRssOnlineTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblRssTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpNetwork = new Infragistics.Win.Misc.UltraPanel();
            this.lblNetworkTitle = new Infragistics.Win.Misc.UltraLabel();
            this.ethernetConfigurationTable1 = new GigaTouch.ConfigurationFile.EthernetConfigurationTable();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.picNetwork = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.picRss = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.picMMI = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.grpMMI.ClientArea.SuspendLayout();
            this.grpMMI.SuspendLayout();
            this.pnlMMIInfo.ClientArea.SuspendLayout();
            this.pnlMMIInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMMICustomerVersionValue)).BeginInit();
            this.pnlMMITitle.ClientArea.SuspendLayout();
            this.pnlMMITitle.SuspendLayout();
            this.grpRss.ClientArea.SuspendLayout();
            this.grpRss.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optRssFeedMode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRssItemTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRssFeedTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkRssItemTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkRssFeedTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRssUrlValue)).BeginInit();
            this.grpNetwork.ClientArea.SuspendLayout();
            this.grpNetwork.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpMMI
            // 
            appearance1.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance1.BorderColor2 = System.Drawing.Color.SteelBlue;
            this.grpMMI.Appearance = appearance1;
            this.grpMMI.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            // 
            // grpMMI.ClientArea
            // 
            this.grpMMI.ClientArea.Controls.Add(this.memoryMapFlash);
            this.grpMMI.ClientArea.Controls.Add(this.memoryMapSD);
            this.grpMMI.ClientArea.Controls.Add(this.pnlMMIInfo);
            this.grpMMI.ClientArea.Controls.Add(this.pnlMMITitle);
            this.grpMMI.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpMMI.Location = new System.Drawing.Point(3, 3);
            this.grpMMI.Name = "grpMMI";
            this.grpMMI.Size = new System.Drawing.Size(1075, 255);
            this.grpMMI.TabIndex = 0;
            // 
            // memoryMapFlash
            // 
            this.memoryMapFlash.Dock = System.Windows.Forms.DockStyle.Fill;
            this.memoryMapFlash.Location = new System.Drawing.Point(325, 40);
            this.memoryMapFlash.Margin = new System.Windows.Forms.Padding(0);
            this.memoryMapFlash.Name = "memoryMapFlash";
            this.memoryMapFlash.Size = new System.Drawing.Size(294, 209);
            this.memoryMapFlash.TabIndex = 11;
            // 
            // memoryMapSD
            // 
            this.memoryMapSD.Dock = System.Windows.Forms.DockStyle.Right;
            this.memoryMapSD.Location = new System.Drawing.Point(619, 40);
            this.memoryMapSD.Margin = new System.Windows.Forms.Padding(0);
            this.memoryMapSD.Name = "memoryMapSD";
            this.memoryMapSD.Size = new System.Drawing.Size(450, 209);
            this.memoryMapSD.TabIndex = 11;
            // 
            // pnlMMIInfo
            // 
            // 
            // pnlMMIInfo.ClientArea
            // 
            this.pnlMMIInfo.ClientArea.Controls.Add(this.lblMMIModelTitle);
            this.pnlMMIInfo.ClientArea.Controls.Add(this.lblMMIModelValue);
            this.pnlMMIInfo.ClientArea.Controls.Add(this.lblMMINameTitle);
            this.pnlMMIInfo.ClientArea.Controls.Add(this.lblMMINameValue);
            this.pnlMMIInfo.ClientArea.Controls.Add(this.lblMMIMachineTypeTitle);
            this.pnlMMIInfo.ClientArea.Controls.Add(this.lblMMIMachineTypeValue);
            this.pnlMMIInfo.ClientArea.Controls.Add(this.txtMMICustomerVersionValue);
            this.pnlMMIInfo.ClientArea.Controls.Add(this.lblMMIMachineVersionTitle);
            this.pnlMMIInfo.ClientArea.Controls.Add(this.lblMMICustomerVersionTitle);
            this.pnlMMIInfo.ClientArea.Controls.Add(this.lblMMIMachineVersionValue);
            this.pnlMMIInfo.ClientArea.Controls.Add(this.lblMMIStructureVersionValue);
            this.pnlMMIInfo.ClientArea.Controls.Add(this.lblMMIStructureVersionTitle);
            this.pnlMMIInfo.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlMMIInfo.Location = new System.Drawing.Point(0, 40);
            this.pnlMMIInfo.Name = "pnlMMIInfo";
            this.pnlMMIInfo.Size = new System.Drawing.Size(325, 209);
            this.pnlMMIInfo.TabIndex = 13;
            // 
            // lblMMIModelTitle
            // 
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextVAlignAsString = "Middle";
            this.lblMMIModelTitle.Appearance = appearance2;
            this.lblMMIModelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMIModelTitle.Location = new System.Drawing.Point(0, 46);
            this.lblMMIModelTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMIModelTitle.Name = "lblMMIModelTitle";
            this.lblMMIModelTitle.Size = new System.Drawing.Size(130, 23);
            this.lblMMIModelTitle.TabIndex = 11;
            this.lblMMIModelTitle.Text = "MMI model:";
            // 
            // lblMMIModelValue
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextVAlignAsString = "Middle";
            this.lblMMIModelValue.Appearance = appearance3;
            this.lblMMIModelValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMIModelValue.Location = new System.Drawing.Point(130, 46);
            this.lblMMIModelValue.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMIModelValue.Name = "lblMMIModelValue";
            this.lblMMIModelValue.Size = new System.Drawing.Size(192, 23);
            this.lblMMIModelValue.TabIndex = 12;
            this.lblMMIModelValue.Text = "MMI model";
            // 
            // lblMMINameTitle
            // 
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextVAlignAsString = "Middle";
            this.lblMMINameTitle.Appearance = appearance4;
            this.lblMMINameTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMINameTitle.Location = new System.Drawing.Point(0, 0);
            this.lblMMINameTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMINameTitle.Name = "lblMMINameTitle";
            this.lblMMINameTitle.Size = new System.Drawing.Size(130, 23);
            this.lblMMINameTitle.TabIndex = 2;
            this.lblMMINameTitle.Text = "Name:";
            // 
            // lblMMINameValue
            // 
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextVAlignAsString = "Middle";
            this.lblMMINameValue.Appearance = appearance5;
            this.lblMMINameValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMINameValue.Location = new System.Drawing.Point(130, 0);
            this.lblMMINameValue.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMINameValue.Name = "lblMMINameValue";
            this.lblMMINameValue.Size = new System.Drawing.Size(192, 23);
            this.lblMMINameValue.TabIndex = 2;
            this.lblMMINameValue.Text = "MMI name";
            // 
            // lblMMIMachineTypeTitle
            // 
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.TextVAlignAsString = "Middle";
            this.lblMMIMachineTypeTitle.Appearance = appearance6;
            this.lblMMIMachineTypeTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMIMachineTypeTitle.Location = new System.Drawing.Point(0, 23);
            this.lblMMIMachineTypeTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMIMachineTypeTitle.Name = "lblMMIMachineTypeTitle";
            this.lblMMIMachineTypeTitle.Size = new System.Drawing.Size(130, 23);
            this.lblMMIMachineTypeTitle.TabIndex = 3;
            this.lblMMIMachineTypeTitle.Text = "Machine type:";
            // 
            // lblMMIMachineTypeValue
            // 
            appearance7.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance7.TextVAlignAsString = "Middle";
            this.lblMMIMachineTypeValue.Appearance = appearance7;
            this.lblMMIMachineTypeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMIMachineTypeValue.Location = new System.Drawing.Point(130, 23);
            this.lblMMIMachineTypeValue.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMIMachineTypeValue.Name = "lblMMIMachineTypeValue";
            this.lblMMIMachineTypeValue.Size = new System.Drawing.Size(192, 23);
            this.lblMMIMachineTypeValue.TabIndex = 4;
            this.lblMMIMachineTypeValue.Text = "machine type";
            // 
            // txtMMICustomerVersionValue
            // 
            appearance8.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance8.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance8.ForeColor = System.Drawing.Color.SteelBlue;
            appearance8.TextVAlignAsString = "Middle";
            this.txtMMICustomerVersionValue.Appearance = appearance8;
            this.txtMMICustomerVersionValue.AutoSize = false;
            this.txtMMICustomerVersionValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.txtMMICustomerVersionValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMMICustomerVersionValue.Location = new System.Drawing.Point(130, 115);
            this.txtMMICustomerVersionValue.Margin = new System.Windows.Forms.Padding(0);
            this.txtMMICustomerVersionValue.Name = "txtMMICustomerVersionValue";
            this.txtMMICustomerVersionValue.Size = new System.Drawing.Size(192, 26);
            this.txtMMICustomerVersionValue.TabIndex = 10;
            this.txtMMICustomerVersionValue.Text = "customer version";
            this.txtMMICustomerVersionValue.UseAppStyling = false;
            this.txtMMICustomerVersionValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtMMICustomerVersionValue.ValueChanged += new System.EventHandler(this.txtMMICustomerVersionValue_ValueChanged);
            // 
            // lblMMIMachineVersionTitle
            // 
            appearance9.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance9.TextVAlignAsString = "Middle";
            this.lblMMIMachineVersionTitle.Appearance = appearance9;
            this.lblMMIMachineVersionTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMIMachineVersionTitle.Location = new System.Drawing.Point(0, 69);
            this.lblMMIMachineVersionTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMIMachineVersionTitle.Name = "lblMMIMachineVersionTitle";
            this.lblMMIMachineVersionTitle.Size = new System.Drawing.Size(130, 23);
            this.lblMMIMachineVersionTitle.TabIndex = 5;
            this.lblMMIMachineVersionTitle.Text = "Machine version:";
            // 
            // lblMMICustomerVersionTitle
            // 
            appearance10.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance10.TextVAlignAsString = "Middle";
            this.lblMMICustomerVersionTitle.Appearance = appearance10;
            this.lblMMICustomerVersionTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMICustomerVersionTitle.Location = new System.Drawing.Point(0, 115);
            this.lblMMICustomerVersionTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMICustomerVersionTitle.Name = "lblMMICustomerVersionTitle";
            this.lblMMICustomerVersionTitle.Size = new System.Drawing.Size(130, 23);
            this.lblMMICustomerVersionTitle.TabIndex = 9;
            this.lblMMICustomerVersionTitle.Text = "Customer version:";
            // 
            // lblMMIMachineVersionValue
            // 
            appearance11.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance11.TextVAlignAsString = "Middle";
            this.lblMMIMachineVersionValue.Appearance = appearance11;
            this.lblMMIMachineVersionValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMIMachineVersionValue.Location = new System.Drawing.Point(130, 69);
            this.lblMMIMachineVersionValue.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMIMachineVersionValue.Name = "lblMMIMachineVersionValue";
            this.lblMMIMachineVersionValue.Size = new System.Drawing.Size(192, 23);
            this.lblMMIMachineVersionValue.TabIndex = 6;
            this.lblMMIMachineVersionValue.Text = "machine version";
            // 
            // lblMMIStructureVersionValue
            // 
            appearance12.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance12.TextVAlignAsString = "Middle";
            this.lblMMIStructureVersionValue.Appearance = appearance12;
            this.lblMMIStructureVersionValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMIStructureVersionValue.Location = new System.Drawing.Point(130, 92);
            this.lblMMIStructureVersionValue.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMIStructureVersionValue.Name = "lblMMIStructureVersionValue";
            this.lblMMIStructureVersionValue.Size = new System.Drawing.Size(192, 23);
            this.lblMMIStructureVersionValue.TabIndex = 8;
            this.lblMMIStructureVersionValue.Text = "structure version";
            // 
            // lblMMIStructureVersionTitle
            // 
            appearance13.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance13.TextVAlignAsString = "Middle";
            this.lblMMIStructureVersionTitle.Appearance = appearance13;
            this.lblMMIStructureVersionTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMIStructureVersionTitle.Location = new System.Drawing.Point(0, 92);
            this.lblMMIStructureVersionTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMIStructureVersionTitle.Name = "lblMMIStructureVersionTitle";
            this.lblMMIStructureVersionTitle.Size = new System.Drawing.Size(130, 23);
            this.lblMMIStructureVersionTitle.TabIndex = 7;
            this.lblMMIStructureVersionTitle.Text = "MMI structure version:";
            // 
            // pnlMMITitle
            // 
            // 
            // pnlMMITitle.ClientArea
            // 
            this.pnlMMITitle.ClientArea.Controls.Add(this.picMMI);
            this.pnlMMITitle.ClientArea.Controls.Add(this.lblMMITitle);
            this.pnlMMITitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMMITitle.Location = new System.Drawing.Point(0, 0);
            this.pnlMMITitle.Name = "pnlMMITitle";
            this.pnlMMITitle.Size = new System.Drawing.Size(1069, 40);
            this.pnlMMITitle.TabIndex = 12;
            // 
            // lblMMITitle
            // 
            this.lblMMITitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            appearance14.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance14.BackColor2 = System.Drawing.Color.Lavender;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance14.FontData.BoldAsString = "True";
            appearance14.FontData.SizeInPoints = 16F;
            appearance14.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance14.TextVAlignAsString = "Middle";
            this.lblMMITitle.Appearance = appearance14;
            this.lblMMITitle.Location = new System.Drawing.Point(37, 0);
            this.lblMMITitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblMMITitle.Name = "lblMMITitle";
            this.lblMMITitle.Size = new System.Drawing.Size(1032, 40);
            this.lblMMITitle.TabIndex = 1;
            this.lblMMITitle.Text = "MMI";
            // 
            // grpRss
            // 
            appearance15.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance15.BorderColor2 = System.Drawing.Color.SteelBlue;
            this.grpRss.Appearance = appearance15;
            this.grpRss.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            // 
            // grpRss.ClientArea
            // 
            this.grpRss.ClientArea.Controls.Add(this.optRssFeedMode);
            this.grpRss.ClientArea.Controls.Add(this.lblRssMinFeedTimeout);
            this.grpRss.ClientArea.Controls.Add(this.lblRssMinItemTimeout);
            this.grpRss.ClientArea.Controls.Add(this.lblRssMaxFeedTimeout);
            this.grpRss.ClientArea.Controls.Add(this.lblRssMaxItemTimeout);
            this.grpRss.ClientArea.Controls.Add(this.txtRssItemTimeout);
            this.grpRss.ClientArea.Controls.Add(this.txtRssFeedTimeout);
            this.grpRss.ClientArea.Controls.Add(this.lblRssExample);
            this.grpRss.ClientArea.Controls.Add(this.lstRssExample);
            this.grpRss.ClientArea.Controls.Add(this.cmdChangeOfflineMessages);
            this.grpRss.ClientArea.Controls.Add(this.cmdRssUrlTest);
            this.grpRss.ClientArea.Controls.Add(this.lblRssItemTimeoutUm);
            this.grpRss.ClientArea.Controls.Add(this.trkRssItemTimeout);
            this.grpRss.ClientArea.Controls.Add(this.lblRssItemTimeoutTitle);
            this.grpRss.ClientArea.Controls.Add(this.lblRssFeedTimeoutUm);
            this.grpRss.ClientArea.Controls.Add(this.trkRssFeedTimeout);
            this.grpRss.ClientArea.Controls.Add(this.lblRssFeedTimeoutTitle);
            this.grpRss.ClientArea.Controls.Add(this.txtRssUrlValue);
            this.grpRss.ClientArea.Controls.Add(this.lblRssOfflineTitle);
            this.grpRss.ClientArea.Controls.Add(this.lblRssOnlineTitle);
            this.grpRss.ClientArea.Controls.Add(this.lblRssTitle);
            this.grpRss.ClientArea.Controls.Add(this.picRss);
            this.grpRss.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpRss.Location = new System.Drawing.Point(3, 258);
            this.grpRss.MinimumSize = new System.Drawing.Size(0, 210);
            this.grpRss.Name = "grpRss";
            this.grpRss.Size = new System.Drawing.Size(1075, 210);
            this.grpRss.TabIndex = 1;
            // 
            // optRssFeedMode
            // 
            appearance16.BorderColor = System.Drawing.Color.Lavender;
            appearance16.BorderColor2 = System.Drawing.Color.LightSteelBlue;
            appearance16.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance16.TextVAlignAsString = "Middle";
            this.optRssFeedMode.Appearance = appearance16;
            this.optRssFeedMode.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.optRssFeedMode.CheckedIndex = 0;
            this.optRssFeedMode.GlyphInfo = new Infragistics.Win.RadioButtonImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("optRssFeedMode.GlyphInfo"))), "Custom radio button glyphs");
            valueListItem1.DataValue = ((byte)(0));
            valueListItem1.DisplayText = "Disabled";
            valueListItem2.DataValue = ((byte)(1));
            valueListItem2.DisplayText = "Offline";
            valueListItem3.DataValue = ((byte)(2));
            valueListItem3.DisplayText = "Online";
            this.optRssFeedMode.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.optRssFeedMode.ItemSpacingVertical = 5;
            this.optRssFeedMode.Location = new System.Drawing.Point(3, 48);
            this.optRssFeedMode.Name = "optRssFeedMode";
            this.optRssFeedMode.Size = new System.Drawing.Size(95, 149);
            this.optRssFeedMode.TabIndex = 37;
            this.optRssFeedMode.Text = "Disabled";
            this.optRssFeedMode.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.optRssFeedMode.ValueChanged += new System.EventHandler(this.optRssFeedMode_ValueChanged);
            // 
            // lblRssMinFeedTimeout
            // 
            this.lblRssMinFeedTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            appearance17.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance17.TextHAlignAsString = "Right";
            appearance17.TextVAlignAsString = "Middle";
            this.lblRssMinFeedTimeout.Appearance = appearance17;
            this.lblRssMinFeedTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRssMinFeedTimeout.Location = new System.Drawing.Point(104, 166);
            this.lblRssMinFeedTimeout.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRssMinFeedTimeout.Name = "lblRssMinFeedTimeout";
            this.lblRssMinFeedTimeout.Size = new System.Drawing.Size(27, 29);
            this.lblRssMinFeedTimeout.TabIndex = 34;
            this.lblRssMinFeedTimeout.Text = "10";
            this.lblRssMinFeedTimeout.UseAppStyling = false;
            this.lblRssMinFeedTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblRssMinItemTimeout
            // 
            this.lblRssMinItemTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            appearance18.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance18.TextHAlignAsString = "Right";
            appearance18.TextVAlignAsString = "Middle";
            this.lblRssMinItemTimeout.Appearance = appearance18;
            this.lblRssMinItemTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRssMinItemTimeout.Location = new System.Drawing.Point(549, 166);
            this.lblRssMinItemTimeout.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRssMinItemTimeout.Name = "lblRssMinItemTimeout";
            this.lblRssMinItemTimeout.Size = new System.Drawing.Size(27, 29);
            this.lblRssMinItemTimeout.TabIndex = 35;
            this.lblRssMinItemTimeout.Text = "3";
            this.lblRssMinItemTimeout.UseAppStyling = false;
            this.lblRssMinItemTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblRssMaxFeedTimeout
            // 
            this.lblRssMaxFeedTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            appearance19.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance19.TextVAlignAsString = "Middle";
            this.lblRssMaxFeedTimeout.Appearance = appearance19;
            this.lblRssMaxFeedTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRssMaxFeedTimeout.Location = new System.Drawing.Point(397, 164);
            this.lblRssMaxFeedTimeout.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRssMaxFeedTimeout.Name = "lblRssMaxFeedTimeout";
            this.lblRssMaxFeedTimeout.Size = new System.Drawing.Size(27, 29);
            this.lblRssMaxFeedTimeout.TabIndex = 32;
            this.lblRssMaxFeedTimeout.Text = "900";
            this.lblRssMaxFeedTimeout.UseAppStyling = false;
            this.lblRssMaxFeedTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblRssMaxItemTimeout
            // 
            this.lblRssMaxItemTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            appearance20.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance20.TextVAlignAsString = "Middle";
            this.lblRssMaxItemTimeout.Appearance = appearance20;
            this.lblRssMaxItemTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRssMaxItemTimeout.Location = new System.Drawing.Point(842, 166);
            this.lblRssMaxItemTimeout.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRssMaxItemTimeout.Name = "lblRssMaxItemTimeout";
            this.lblRssMaxItemTimeout.Size = new System.Drawing.Size(27, 29);
            this.lblRssMaxItemTimeout.TabIndex = 33;
            this.lblRssMaxItemTimeout.Text = "100";
            this.lblRssMaxItemTimeout.UseAppStyling = false;
            this.lblRssMaxItemTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // txtRssItemTimeout
            // 
            this.txtRssItemTimeout.AlwaysInEditMode = true;
            this.txtRssItemTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            appearance21.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance21.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance21.ForeColor = System.Drawing.Color.SteelBlue;
            appearance21.TextHAlignAsString = "Right";
            appearance21.TextVAlignAsString = "Middle";
            this.txtRssItemTimeout.Appearance = appearance21;
            this.txtRssItemTimeout.AutoSize = false;
            this.txtRssItemTimeout.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.txtRssItemTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRssItemTimeout.Location = new System.Drawing.Point(875, 166);
            this.txtRssItemTimeout.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.txtRssItemTimeout.MaxLength = 256;
            this.txtRssItemTimeout.Name = "txtRssItemTimeout";
            this.txtRssItemTimeout.ShowInkButton = Infragistics.Win.ShowInkButton.Auto;
            this.txtRssItemTimeout.Size = new System.Drawing.Size(66, 29);
            this.txtRssItemTimeout.TabIndex = 30;
            this.txtRssItemTimeout.Text = "###";
            this.txtRssItemTimeout.UseAppStyling = false;
            this.txtRssItemTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtRssItemTimeout.WordWrap = false;
            this.txtRssItemTimeout.ValueChanged += new System.EventHandler(this.txtRssItemTimeout_ValueChanged);
            // 
            // txtRssFeedTimeout
            // 
            this.txtRssFeedTimeout.AlwaysInEditMode = true;
            this.txtRssFeedTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            appearance22.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance22.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance22.ForeColor = System.Drawing.Color.SteelBlue;
            appearance22.TextHAlignAsString = "Right";
            appearance22.TextVAlignAsString = "Middle";
            this.txtRssFeedTimeout.Appearance = appearance22;
            this.txtRssFeedTimeout.AutoSize = false;
            this.txtRssFeedTimeout.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.txtRssFeedTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRssFeedTimeout.Location = new System.Drawing.Point(430, 164);
            this.txtRssFeedTimeout.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.txtRssFeedTimeout.MaxLength = 256;
            this.txtRssFeedTimeout.Name = "txtRssFeedTimeout";
            this.txtRssFeedTimeout.ShowInkButton = Infragistics.Win.ShowInkButton.Auto;
            this.txtRssFeedTimeout.Size = new System.Drawing.Size(66, 29);
            this.txtRssFeedTimeout.TabIndex = 31;
            this.txtRssFeedTimeout.Text = "###";
            this.txtRssFeedTimeout.UseAppStyling = false;
            this.txtRssFeedTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtRssFeedTimeout.WordWrap = false;
            this.txtRssFeedTimeout.ValueChanged += new System.EventHandler(this.txtRssFeedTimeout_ValueChanged);
            // 
            // lblRssExample
            // 
            this.lblRssExample.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance23.BackColor = System.Drawing.Color.Transparent;
            appearance23.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance23.TextVAlignAsString = "Bottom";
            this.lblRssExample.Appearance = appearance23;
            this.lblRssExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRssExample.Location = new System.Drawing.Point(558, 43);
            this.lblRssExample.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRssExample.Name = "lblRssExample";
            this.lblRssExample.Size = new System.Drawing.Size(502, 23);
            this.lblRssExample.TabIndex = 19;
            this.lblRssExample.Text = "Feeder example";
            this.lblRssExample.UseAppStyling = false;
            this.lblRssExample.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lstRssExample
            // 
            this.lstRssExample.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstRssExample.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lstRssExample.FormattingEnabled = true;
            this.lstRssExample.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.lstRssExample.Location = new System.Drawing.Point(630, 66);
            this.lstRssExample.Margin = new System.Windows.Forms.Padding(3, 3, 3, 2);
            this.lstRssExample.Name = "lstRssExample";
            this.lstRssExample.Size = new System.Drawing.Size(430, 69);
            this.lstRssExample.TabIndex = 29;
            // 
            // cmdChangeOfflineMessages
            // 
            appearance24.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdChangeOfflineMessages.Appearance = appearance24;
            this.cmdChangeOfflineMessages.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdChangeOfflineMessages.Location = new System.Drawing.Point(160, 67);
            this.cmdChangeOfflineMessages.Name = "cmdChangeOfflineMessages";
            this.cmdChangeOfflineMessages.Size = new System.Drawing.Size(392, 31);
            this.cmdChangeOfflineMessages.TabIndex = 28;
            this.cmdChangeOfflineMessages.Text = "Change offline messages";
            this.cmdChangeOfflineMessages.Click += new System.EventHandler(this.cmdChangeOfflineMessages_Click);
            // 
            // cmdRssUrlTest
            // 
            appearance25.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdRssUrlTest.Appearance = appearance25;
            this.cmdRssUrlTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdRssUrlTest.Location = new System.Drawing.Point(558, 66);
            this.cmdRssUrlTest.Name = "cmdRssUrlTest";
            this.cmdRssUrlTest.Size = new System.Drawing.Size(66, 69);
            this.cmdRssUrlTest.TabIndex = 28;
            this.cmdRssUrlTest.Text = "Test";
            this.cmdRssUrlTest.Click += new System.EventHandler(this.cmdRssUrlTest_Click);
            // 
            // lblRssItemTimeoutUm
            // 
            this.lblRssItemTimeoutUm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            appearance26.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance26.TextVAlignAsString = "Middle";
            this.lblRssItemTimeoutUm.Appearance = appearance26;
            this.lblRssItemTimeoutUm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRssItemTimeoutUm.Location = new System.Drawing.Point(947, 166);
            this.lblRssItemTimeoutUm.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRssItemTimeoutUm.Name = "lblRssItemTimeoutUm";
            this.lblRssItemTimeoutUm.Size = new System.Drawing.Size(41, 29);
            this.lblRssItemTimeoutUm.TabIndex = 27;
            this.lblRssItemTimeoutUm.Text = "Sec";
            this.lblRssItemTimeoutUm.UseAppStyling = false;
            this.lblRssItemTimeoutUm.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // trkRssItemTimeout
            // 
            this.trkRssItemTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.trkRssItemTimeout.Location = new System.Drawing.Point(582, 164);
            this.trkRssItemTimeout.MaxValue = 100;
            this.trkRssItemTimeout.MinValue = 3;
            this.trkRssItemTimeout.Name = "trkRssItemTimeout";
            this.trkRssItemTimeout.Size = new System.Drawing.Size(254, 28);
            this.trkRssItemTimeout.TabIndex = 26;
            this.trkRssItemTimeout.TickmarkSettingsMajor.Visible = Infragistics.Win.DefaultableBoolean.False;
            this.trkRssItemTimeout.TickmarkSettingsMinor.Extent = 2;
            this.trkRssItemTimeout.TickmarkSettingsMinor.Visible = Infragistics.Win.DefaultableBoolean.True;
            this.trkRssItemTimeout.Value = 3;
            this.trkRssItemTimeout.ValueObject = 3;
            this.trkRssItemTimeout.ValueChanged += new System.EventHandler(this.trkRssItemTimeout_ValueChanged);
            // 
            // lblRssItemTimeoutTitle
            // 
            this.lblRssItemTimeoutTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            appearance27.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance27.TextVAlignAsString = "Bottom";
            this.lblRssItemTimeoutTitle.Appearance = appearance27;
            this.lblRssItemTimeoutTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRssItemTimeoutTitle.Location = new System.Drawing.Point(558, 140);
            this.lblRssItemTimeoutTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRssItemTimeoutTitle.Name = "lblRssItemTimeoutTitle";
            this.lblRssItemTimeoutTitle.Size = new System.Drawing.Size(367, 23);
            this.lblRssItemTimeoutTitle.TabIndex = 25;
            this.lblRssItemTimeoutTitle.Text = "Item refresh timeout";
            this.lblRssItemTimeoutTitle.UseAppStyling = false;
            this.lblRssItemTimeoutTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblRssFeedTimeoutUm
            // 
            this.lblRssFeedTimeoutUm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            appearance28.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance28.TextVAlignAsString = "Middle";
            this.lblRssFeedTimeoutUm.Appearance = appearance28;
            this.lblRssFeedTimeoutUm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRssFeedTimeoutUm.Location = new System.Drawing.Point(502, 166);
            this.lblRssFeedTimeoutUm.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRssFeedTimeoutUm.Name = "lblRssFeedTimeoutUm";
            this.lblRssFeedTimeoutUm.Size = new System.Drawing.Size(41, 29);
            this.lblRssFeedTimeoutUm.TabIndex = 24;
            this.lblRssFeedTimeoutUm.Text = "Sec";
            this.lblRssFeedTimeoutUm.UseAppStyling = false;
            this.lblRssFeedTimeoutUm.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // trkRssFeedTimeout
            // 
            this.trkRssFeedTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            this.trkRssFeedTimeout.LargeChange = 30;
            this.trkRssFeedTimeout.Location = new System.Drawing.Point(137, 164);
            this.trkRssFeedTimeout.MaxValue = 900;
            this.trkRssFeedTimeout.MinValue = 10;
            this.trkRssFeedTimeout.Name = "trkRssFeedTimeout";
            this.trkRssFeedTimeout.Size = new System.Drawing.Size(254, 31);
            this.trkRssFeedTimeout.SmallChange = 5;
            this.trkRssFeedTimeout.TabIndex = 23;
            this.trkRssFeedTimeout.TickmarkSettingsMajor.Visible = Infragistics.Win.DefaultableBoolean.True;
            this.trkRssFeedTimeout.TickmarkSettingsMinor.Extent = 2;
            this.trkRssFeedTimeout.TickmarkSettingsMinor.Visible = Infragistics.Win.DefaultableBoolean.True;
            this.trkRssFeedTimeout.Value = 10;
            this.trkRssFeedTimeout.ValueObject = 10;
            this.trkRssFeedTimeout.ValueChanged += new System.EventHandler(this.trkRssFeedTimeout_ValueChanged);
            // 
            // lblRssFeedTimeoutTitle
            // 
            this.lblRssFeedTimeoutTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))));
            appearance29.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance29.TextVAlignAsString = "Bottom";
            this.lblRssFeedTimeoutTitle.Appearance = appearance29;
            this.lblRssFeedTimeoutTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRssFeedTimeoutTitle.Location = new System.Drawing.Point(104, 140);
            this.lblRssFeedTimeoutTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRssFeedTimeoutTitle.Name = "lblRssFeedTimeoutTitle";
            this.lblRssFeedTimeoutTitle.Size = new System.Drawing.Size(376, 23);
            this.lblRssFeedTimeoutTitle.TabIndex = 22;
            this.lblRssFeedTimeoutTitle.Text = "Feed refresh timeout";
            this.lblRssFeedTimeoutTitle.UseAppStyling = false;
            this.lblRssFeedTimeoutTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // txtRssUrlValue
            // 
            this.txtRssUrlValue.AlwaysInEditMode = true;
            appearance30.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance30.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance30.ForeColor = System.Drawing.Color.SteelBlue;
            appearance30.TextHAlignAsString = "Left";
            appearance30.TextVAlignAsString = "Middle";
            this.txtRssUrlValue.Appearance = appearance30;
            this.txtRssUrlValue.AutoSize = false;
            this.txtRssUrlValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.txtRssUrlValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRssUrlValue.Location = new System.Drawing.Point(160, 104);
            this.txtRssUrlValue.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.txtRssUrlValue.MaxLength = 256;
            this.txtRssUrlValue.Name = "txtRssUrlValue";
            this.txtRssUrlValue.ShowInkButton = Infragistics.Win.ShowInkButton.Auto;
            this.txtRssUrlValue.Size = new System.Drawing.Size(392, 31);
            this.txtRssUrlValue.TabIndex = 21;
            this.txtRssUrlValue.Text = "VALUE VALUE";
            this.txtRssUrlValue.UseAppStyling = false;
            this.txtRssUrlValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtRssUrlValue.WordWrap = false;
            this.txtRssUrlValue.ValueChanged += new System.EventHandler(this.txtRssUrlValue_ValueChanged);
            // 
            // lblRssOfflineTitle
            // 
            appearance31.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance31.TextVAlignAsString = "Middle";
            this.lblRssOfflineTitle.Appearance = appearance31;
            this.lblRssOfflineTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRssOfflineTitle.Location = new System.Drawing.Point(104, 67);
            this.lblRssOfflineTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRssOfflineTitle.Name = "lblRssOfflineTitle";
            this.lblRssOfflineTitle.Size = new System.Drawing.Size(50, 31);
            this.lblRssOfflineTitle.TabIndex = 20;
            this.lblRssOfflineTitle.Text = "Offline:";
            this.lblRssOfflineTitle.UseAppStyling = false;
            this.lblRssOfflineTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblRssOnlineTitle
            // 
            appearance32.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance32.TextVAlignAsString = "Middle";
            this.lblRssOnlineTitle.Appearance = appearance32;
            this.lblRssOnlineTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRssOnlineTitle.Location = new System.Drawing.Point(104, 104);
            this.lblRssOnlineTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRssOnlineTitle.Name = "lblRssOnlineTitle";
            this.lblRssOnlineTitle.Size = new System.Drawing.Size(50, 31);
            this.lblRssOnlineTitle.TabIndex = 20;
            this.lblRssOnlineTitle.Text = "Online Address:";
            this.lblRssOnlineTitle.UseAppStyling = false;
            this.lblRssOnlineTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblRssTitle
            // 
            this.lblRssTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance33.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance33.BackColor2 = System.Drawing.Color.Lavender;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance33.FontData.BoldAsString = "True";
            appearance33.FontData.SizeInPoints = 16F;
            appearance33.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance33.TextVAlignAsString = "Middle";
            this.lblRssTitle.Appearance = appearance33;
            this.lblRssTitle.Location = new System.Drawing.Point(40, 0);
            this.lblRssTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblRssTitle.Name = "lblRssTitle";
            this.lblRssTitle.Size = new System.Drawing.Size(1026, 40);
            this.lblRssTitle.TabIndex = 1;
            this.lblRssTitle.Text = "RSS Feed";
            // 
            // grpNetwork
            // 
            appearance34.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance34.BorderColor2 = System.Drawing.Color.SteelBlue;
            this.grpNetwork.Appearance = appearance34;
            this.grpNetwork.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            // 
            // grpNetwork.ClientArea
            // 
            this.grpNetwork.ClientArea.Controls.Add(this.lblNetworkTitle);
            this.grpNetwork.ClientArea.Controls.Add(this.picNetwork);
            this.grpNetwork.ClientArea.Controls.Add(this.ethernetConfigurationTable1);
            this.grpNetwork.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpNetwork.Location = new System.Drawing.Point(3, 468);
            this.grpNetwork.MinimumSize = new System.Drawing.Size(0, 295);
            this.grpNetwork.Name = "grpNetwork";
            this.grpNetwork.Size = new System.Drawing.Size(1075, 295);
            this.grpNetwork.TabIndex = 3;
            // 
            // lblNetworkTitle
            // 
            appearance35.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance35.BackColor2 = System.Drawing.Color.Lavender;
            appearance35.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance35.FontData.BoldAsString = "True";
            appearance35.FontData.SizeInPoints = 16F;
            appearance35.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance35.TextVAlignAsString = "Middle";
            this.lblNetworkTitle.Appearance = appearance35;
            this.lblNetworkTitle.Location = new System.Drawing.Point(40, 0);
            this.lblNetworkTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblNetworkTitle.Name = "lblNetworkTitle";
            this.lblNetworkTitle.Size = new System.Drawing.Size(1026, 40);
            this.lblNetworkTitle.TabIndex = 3;
            this.lblNetworkTitle.Text = "Network";
            // 
            // ethernetConfigurationTable1
            // 
            this.ethernetConfigurationTable1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ethernetConfigurationTable1.Location = new System.Drawing.Point(-3, 43);
            this.ethernetConfigurationTable1.Name = "ethernetConfigurationTable1";
            this.ethernetConfigurationTable1.Size = new System.Drawing.Size(1063, 246);
            this.ethernetConfigurationTable1.TabIndex = 11;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // picNetwork
            // 
            appearance36.BackColor = System.Drawing.Color.Lavender;
            appearance36.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance36.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            this.picNetwork.Appearance = appearance36;
            this.picNetwork.BackColor = System.Drawing.Color.LightSteelBlue;
            this.picNetwork.BorderShadowColor = System.Drawing.Color.Empty;
            this.picNetwork.Image = ((object)(resources.GetObject("picNetwork.Image")));
            this.picNetwork.Location = new System.Drawing.Point(0, 0);
            this.picNetwork.Margin = new System.Windows.Forms.Padding(0);
            this.picNetwork.Name = "picNetwork";
            this.picNetwork.Size = new System.Drawing.Size(40, 40);
            this.picNetwork.TabIndex = 2;
            // 
            // picRss
            // 
            appearance37.BackColor = System.Drawing.Color.Lavender;
            appearance37.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance37.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            this.picRss.Appearance = appearance37;
            this.picRss.BackColor = System.Drawing.Color.LightSteelBlue;
            this.picRss.BorderShadowColor = System.Drawing.Color.Empty;
            this.picRss.Image = ((object)(resources.GetObject("picRss.Image")));
            this.picRss.Location = new System.Drawing.Point(0, 0);
            this.picRss.Margin = new System.Windows.Forms.Padding(0);
            this.picRss.Name = "picRss";
            this.picRss.Size = new System.Drawing.Size(40, 40);
            this.picRss.TabIndex = 0;
            // 
            // picMMI
            // 
            appearance38.BackColor = System.Drawing.Color.Lavender;
            appearance38.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance38.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            this.picMMI.Appearance = appearance38;
            this.picMMI.BorderShadowColor = System.Drawing.Color.Empty;
            this.picMMI.Image = ((object)(resources.GetObject("picMMI.Image")));
            this.picMMI.Location = new System.Drawing.Point(0, 0);
            this.picMMI.Margin = new System.Windows.Forms.Padding(0);
            this.picMMI.Name = "picMMI";
            this.picMMI.Size = new System.Drawing.Size(40, 40);
            this.picMMI.TabIndex = 0;
            // 
            // editorSettings
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Lavender;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.grpNetwork);
            this.Controls.Add(this.grpRss);
            this.Controls.Add(this.grpMMI);
            this.Name = "editorSettings";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(1081, 766);
            this.grpMMI.ClientArea.ResumeLayout(false);
            this.grpMMI.ResumeLayout(false);
            this.pnlMMIInfo.ClientArea.ResumeLayout(false);
            this.pnlMMIInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtMMICustomerVersionValue)).EndInit();
            this.pnlMMITitle.ClientArea.ResumeLayout(false);
            this.pnlMMITitle.ResumeLayout(false);
            this.grpRss.ClientArea.ResumeLayout(false);
            this.grpRss.ClientArea.PerformLayout();
            this.grpRss.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optRssFeedMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRssItemTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRssFeedTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkRssItemTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkRssFeedTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRssUrlValue)).EndInit();
            this.grpNetwork.ClientArea.ResumeLayout(false);
            this.grpNetwork.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraPanel grpMMI;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMMICustomerVersionValue;
        private Infragistics.Win.Misc.UltraLabel lblMMICustomerVersionTitle;
        private Infragistics.Win.Misc.UltraLabel lblMMIStructureVersionValue;
        private Infragistics.Win.Misc.UltraLabel lblMMIStructureVersionTitle;
        private Infragistics.Win.Misc.UltraLabel lblMMITitle;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picMMI;
        private MemoryMap memoryMapSD;
        private Infragistics.Win.Misc.UltraPanel grpRss;
        private Infragistics.Win.Misc.UltraLabel lblRssTitle;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picRss;
        private Infragistics.Win.Misc.UltraLabel lblRssMinFeedTimeout;
        private Infragistics.Win.Misc.UltraLabel lblRssMinItemTimeout;
        private Infragistics.Win.Misc.UltraLabel lblRssMaxFeedTimeout;
        private Infragistics.Win.Misc.UltraLabel lblRssMaxItemTimeout;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRssItemTimeout;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRssFeedTimeout;
        private Infragistics.Win.Misc.UltraLabel lblRssExample;
        private System.Windows.Forms.ListBox lstRssExample;
        private Infragistics.Win.Misc.UltraButton cmdRssUrlTest;
        private Infragistics.Win.Misc.UltraLabel lblRssItemTimeoutUm;
        private Infragistics.Win.UltraWinEditors.UltraTrackBar trkRssItemTimeout;
        private Infragistics.Win.Misc.UltraLabel lblRssItemTimeoutTitle;
        private Infragistics.Win.Misc.UltraLabel lblRssFeedTimeoutUm;
        private Infragistics.Win.UltraWinEditors.UltraTrackBar trkRssFeedTimeout;
        private Infragistics.Win.Misc.UltraLabel lblRssFeedTimeoutTitle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRssUrlValue;
        private MemoryMap memoryMapFlash;
        private Infragistics.Win.Misc.UltraPanel grpNetwork;
        private Infragistics.Win.Misc.UltraLabel lblNetworkTitle;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picNetwork;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private ConfigurationFile.EthernetConfigurationTable ethernetConfigurationTable1;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optRssFeedMode;
        private Infragistics.Win.Misc.UltraButton cmdChangeOfflineMessages;
        private Infragistics.Win.Misc.UltraLabel lblRssOnlineTitle;
        private Infragistics.Win.Misc.UltraLabel lblRssOfflineTitle;
        private Infragistics.Win.Misc.UltraPanel pnlMMIInfo;
        private Infragistics.Win.Misc.UltraPanel pnlMMITitle;
        private Infragistics.Win.Misc.UltraLabel lblMMIModelTitle;
        private Infragistics.Win.Misc.UltraLabel lblMMIModelValue;
        private Infragistics.Win.Misc.UltraLabel lblMMIMachineVersionValue;
        private Infragistics.Win.Misc.UltraLabel lblMMIMachineVersionTitle;
        private Infragistics.Win.Misc.UltraLabel lblMMIMachineTypeTitle;
        private Infragistics.Win.Misc.UltraLabel lblMMIMachineTypeValue;
        private Infragistics.Win.Misc.UltraLabel lblMMINameTitle;
        private Infragistics.Win.Misc.UltraLabel lblMMINameValue;
    }
}
