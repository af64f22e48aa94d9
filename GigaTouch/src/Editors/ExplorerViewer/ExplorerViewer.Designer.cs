namespace GigaTouch.Editors.ExplorerViewer
{
    partial class ExplorerViewer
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
            this.grpCommands = new System.Windows.Forms.Panel();
            this.chkThumbnails_Small = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkThumbnails_Medium = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkThumbnails_Big = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkContent = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDetails = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkShowNavigation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmdBack = new System.Windows.Forms.Button();
            this.cmdNext = new System.Windows.Forms.Button();
            this.cmdFolderUp = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ultraFlowLayoutManager1 = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            this.ultraSplitter1 = new Infragistics.Win.Misc.UltraSplitter();
            this.grpPaths = new System.Windows.Forms.Panel();
            this.cmdCleanHistory = new System.Windows.Forms.Button();
            this.navigationHistoryCombo = new System.Windows.Forms.ComboBox();
            this.pathEdit = new System.Windows.Forms.TextBox();
            this.cmdNavigate = new System.Windows.Forms.Button();
            this.ultraSplitter2 = new Infragistics.Win.Misc.UltraSplitter();
            this.grpExplorer = new Infragistics.Win.Misc.UltraPanel();
            this.grpCommands.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Small)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Medium)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Big)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowNavigation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).BeginInit();
            this.grpPaths.SuspendLayout();
            this.grpExplorer.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpCommands
            // 
            this.grpCommands.BackColor = System.Drawing.Color.Lavender;
            this.grpCommands.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grpCommands.Controls.Add(this.chkThumbnails_Small);
            this.grpCommands.Controls.Add(this.chkThumbnails_Medium);
            this.grpCommands.Controls.Add(this.chkThumbnails_Big);
            this.grpCommands.Controls.Add(this.chkContent);
            this.grpCommands.Controls.Add(this.chkDetails);
            this.grpCommands.Controls.Add(this.chkShowNavigation);
            this.grpCommands.Controls.Add(this.cmdBack);
            this.grpCommands.Controls.Add(this.cmdNext);
            this.grpCommands.Controls.Add(this.cmdFolderUp);
            this.grpCommands.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpCommands.Location = new System.Drawing.Point(0, 0);
            this.grpCommands.Margin = new System.Windows.Forms.Padding(0);
            this.grpCommands.Name = "grpCommands";
            this.grpCommands.Size = new System.Drawing.Size(225, 99);
            this.grpCommands.TabIndex = 6;
            // 
            // chkThumbnails_Small
            // 
            appearance1.BackColor = System.Drawing.Color.Lavender;
            appearance1.BackColor2 = System.Drawing.Color.Snow;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Elevator;
            appearance1.Image = global::GigaTouch.Properties.Resources.chkThumbnails_Small;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkThumbnails_Small.Appearance = appearance1;
            this.chkThumbnails_Small.BackColor = System.Drawing.Color.Lavender;
            this.chkThumbnails_Small.BackColorInternal = System.Drawing.Color.Lavender;
            this.chkThumbnails_Small.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance2.BackColor = System.Drawing.Color.SteelBlue;
            appearance2.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance2.BorderColor = System.Drawing.Color.Goldenrod;
            this.chkThumbnails_Small.CheckedAppearance = appearance2;
            this.chkThumbnails_Small.Location = new System.Drawing.Point(3, 5);
            this.chkThumbnails_Small.Name = "chkThumbnails_Small";
            this.chkThumbnails_Small.Size = new System.Drawing.Size(42, 42);
            this.chkThumbnails_Small.Style = Infragistics.Win.EditCheckStyle.Switch;
            this.chkThumbnails_Small.TabIndex = 8;
            this.chkThumbnails_Small.UseAppStyling = false;
            this.chkThumbnails_Small.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkThumbnails_Small.CheckedChanged += new System.EventHandler(this.chkThumbnails_Small_CheckedChanged);
            // 
            // chkThumbnails_Medium
            // 
            appearance3.BackColor = System.Drawing.Color.Lavender;
            appearance3.BackColor2 = System.Drawing.Color.Snow;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Elevator;
            appearance3.Image = global::GigaTouch.Properties.Resources.chkThumbnails;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkThumbnails_Medium.Appearance = appearance3;
            this.chkThumbnails_Medium.BackColor = System.Drawing.Color.Lavender;
            this.chkThumbnails_Medium.BackColorInternal = System.Drawing.Color.Lavender;
            this.chkThumbnails_Medium.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance4.BackColor = System.Drawing.Color.SteelBlue;
            appearance4.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance4.BorderColor = System.Drawing.Color.Goldenrod;
            this.chkThumbnails_Medium.CheckedAppearance = appearance4;
            this.chkThumbnails_Medium.Location = new System.Drawing.Point(46, 5);
            this.chkThumbnails_Medium.Name = "chkThumbnails_Medium";
            this.chkThumbnails_Medium.Size = new System.Drawing.Size(42, 42);
            this.chkThumbnails_Medium.Style = Infragistics.Win.EditCheckStyle.Switch;
            this.chkThumbnails_Medium.TabIndex = 7;
            this.chkThumbnails_Medium.UseAppStyling = false;
            this.chkThumbnails_Medium.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkThumbnails_Medium.CheckedChanged += new System.EventHandler(this.chkThumbnails_Medium_CheckedChanged);
            // 
            // chkThumbnails_Big
            // 
            appearance5.BackColor = System.Drawing.Color.Lavender;
            appearance5.BackColor2 = System.Drawing.Color.Snow;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Elevator;
            appearance5.Image = global::GigaTouch.Properties.Resources.chkThumbnails_Big;
            appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance5.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkThumbnails_Big.Appearance = appearance5;
            this.chkThumbnails_Big.BackColor = System.Drawing.Color.Lavender;
            this.chkThumbnails_Big.BackColorInternal = System.Drawing.Color.Lavender;
            this.chkThumbnails_Big.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance6.BackColor = System.Drawing.Color.SteelBlue;
            appearance6.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance6.BorderColor = System.Drawing.Color.Goldenrod;
            this.chkThumbnails_Big.CheckedAppearance = appearance6;
            this.chkThumbnails_Big.Location = new System.Drawing.Point(89, 5);
            this.chkThumbnails_Big.Name = "chkThumbnails_Big";
            this.chkThumbnails_Big.Size = new System.Drawing.Size(42, 42);
            this.chkThumbnails_Big.Style = Infragistics.Win.EditCheckStyle.Switch;
            this.chkThumbnails_Big.TabIndex = 6;
            this.chkThumbnails_Big.UseAppStyling = false;
            this.chkThumbnails_Big.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkThumbnails_Big.CheckedChanged += new System.EventHandler(this.chkThumbnails_Big_CheckedChanged);
            // 
            // chkContent
            // 
            appearance7.BackColor = System.Drawing.Color.Lavender;
            appearance7.BackColor2 = System.Drawing.Color.Snow;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Elevator;
            appearance7.Image = global::GigaTouch.Properties.Resources.chkContent;
            appearance7.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance7.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkContent.Appearance = appearance7;
            this.chkContent.BackColor = System.Drawing.Color.Lavender;
            this.chkContent.BackColorInternal = System.Drawing.Color.Lavender;
            this.chkContent.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            this.chkContent.Checked = true;
            appearance8.BackColor = System.Drawing.Color.SteelBlue;
            appearance8.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance8.BorderColor = System.Drawing.Color.Goldenrod;
            this.chkContent.CheckedAppearance = appearance8;
            this.chkContent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkContent.Location = new System.Drawing.Point(132, 5);
            this.chkContent.Name = "chkContent";
            this.chkContent.Size = new System.Drawing.Size(42, 42);
            this.chkContent.Style = Infragistics.Win.EditCheckStyle.Switch;
            this.chkContent.TabIndex = 5;
            this.chkContent.UseAppStyling = false;
            this.chkContent.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkContent.CheckedChanged += new System.EventHandler(this.chkIcons_CheckedChanged);
            // 
            // chkDetails
            // 
            appearance9.BackColor = System.Drawing.Color.Lavender;
            appearance9.BackColor2 = System.Drawing.Color.Snow;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Elevator;
            appearance9.Image = global::GigaTouch.Properties.Resources.chkDetails;
            appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance9.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkDetails.Appearance = appearance9;
            this.chkDetails.BackColor = System.Drawing.Color.Lavender;
            this.chkDetails.BackColorInternal = System.Drawing.Color.Lavender;
            this.chkDetails.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance10.BackColor = System.Drawing.Color.SteelBlue;
            appearance10.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance10.BorderColor = System.Drawing.Color.Goldenrod;
            this.chkDetails.CheckedAppearance = appearance10;
            this.chkDetails.Location = new System.Drawing.Point(175, 5);
            this.chkDetails.Name = "chkDetails";
            this.chkDetails.Size = new System.Drawing.Size(42, 42);
            this.chkDetails.Style = Infragistics.Win.EditCheckStyle.Switch;
            this.chkDetails.TabIndex = 4;
            this.chkDetails.UseAppStyling = false;
            this.chkDetails.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkDetails.CheckedChanged += new System.EventHandler(this.chkDetails_CheckedChanged);
            // 
            // chkShowNavigation
            // 
            appearance11.BackColor = System.Drawing.Color.Lavender;
            appearance11.BackColor2 = System.Drawing.Color.Snow;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Elevator;
            appearance11.Image = global::GigaTouch.Properties.Resources.cmdShowNavigation;
            appearance11.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance11.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkShowNavigation.Appearance = appearance11;
            this.chkShowNavigation.BackColor = System.Drawing.Color.Lavender;
            this.chkShowNavigation.BackColorInternal = System.Drawing.Color.Lavender;
            this.chkShowNavigation.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            appearance12.BackColor = System.Drawing.Color.SteelBlue;
            appearance12.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
            appearance12.BorderColor = System.Drawing.Color.Goldenrod;
            this.chkShowNavigation.CheckedAppearance = appearance12;
            this.chkShowNavigation.Location = new System.Drawing.Point(25, 52);
            this.chkShowNavigation.Name = "chkShowNavigation";
            this.chkShowNavigation.Size = new System.Drawing.Size(42, 42);
            this.chkShowNavigation.Style = Infragistics.Win.EditCheckStyle.Switch;
            this.chkShowNavigation.TabIndex = 11;
            this.chkShowNavigation.UseAppStyling = false;
            this.chkShowNavigation.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkShowNavigation.CheckedChanged += new System.EventHandler(this.chkShowNavigation_CheckedChanged);
            // 
            // cmdBack
            // 
            this.cmdBack.BackgroundImage = global::GigaTouch.Properties.Resources.cmdArrowLeft;
            this.cmdBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdBack.Location = new System.Drawing.Point(68, 52);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new System.Drawing.Size(42, 42);
            this.cmdBack.TabIndex = 9;
            this.cmdBack.UseVisualStyleBackColor = true;
            this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
            // 
            // cmdNext
            // 
            this.cmdNext.BackgroundImage = global::GigaTouch.Properties.Resources.cmdArrowRight;
            this.cmdNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdNext.Location = new System.Drawing.Point(111, 52);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(42, 42);
            this.cmdNext.TabIndex = 10;
            this.cmdNext.UseVisualStyleBackColor = true;
            this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
            // 
            // cmdFolderUp
            // 
            this.cmdFolderUp.BackgroundImage = global::GigaTouch.Properties.Resources.cmdFolderUp_32;
            this.cmdFolderUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdFolderUp.Location = new System.Drawing.Point(154, 52);
            this.cmdFolderUp.Name = "cmdFolderUp";
            this.cmdFolderUp.Size = new System.Drawing.Size(42, 42);
            this.cmdFolderUp.TabIndex = 1;
            this.cmdFolderUp.UseVisualStyleBackColor = true;
            this.cmdFolderUp.Click += new System.EventHandler(this.cmdFolderUp_Click);
            // 
            // ultraFlowLayoutManager1
            // 
            this.ultraFlowLayoutManager1.ContainerControl = this.grpCommands;
            this.ultraFlowLayoutManager1.HorizontalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Near;
            this.ultraFlowLayoutManager1.HorizontalGap = 1;
            this.ultraFlowLayoutManager1.VerticalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Near;
            // 
            // ultraSplitter1
            // 
            appearance13.BackColor = System.Drawing.Color.Lavender;
            appearance13.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBump;
            this.ultraSplitter1.Appearance = appearance13;
            this.ultraSplitter1.BackColor = System.Drawing.Color.Lavender;
            this.ultraSplitter1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraSplitter1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            this.ultraSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraSplitter1.Location = new System.Drawing.Point(0, 99);
            this.ultraSplitter1.MinSize = 30;
            this.ultraSplitter1.Name = "ultraSplitter1";
            this.ultraSplitter1.RestoreExtent = 99;
            this.ultraSplitter1.Size = new System.Drawing.Size(225, 10);
            this.ultraSplitter1.TabIndex = 7;
            this.ultraSplitter1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.ultraSplitter1.CollapsedChanged += new System.EventHandler(this.ultraSplitter1_CollapsedChanged);
            // 
            // grpPaths
            // 
            this.grpPaths.BackColor = System.Drawing.Color.Lavender;
            this.grpPaths.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grpPaths.Controls.Add(this.cmdCleanHistory);
            this.grpPaths.Controls.Add(this.navigationHistoryCombo);
            this.grpPaths.Controls.Add(this.pathEdit);
            this.grpPaths.Controls.Add(this.cmdNavigate);
            this.grpPaths.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpPaths.Location = new System.Drawing.Point(0, 109);
            this.grpPaths.Margin = new System.Windows.Forms.Padding(0);
            this.grpPaths.Name = "grpPaths";
            this.grpPaths.Size = new System.Drawing.Size(225, 70);
            this.grpPaths.TabIndex = 9;
            // 
            // cmdCleanHistory
            // 
            this.cmdCleanHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCleanHistory.BackgroundImage = global::GigaTouch.Properties.Resources.cmdClean;
            this.cmdCleanHistory.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdCleanHistory.Location = new System.Drawing.Point(190, 34);
            this.cmdCleanHistory.Margin = new System.Windows.Forms.Padding(1);
            this.cmdCleanHistory.Name = "cmdCleanHistory";
            this.cmdCleanHistory.Size = new System.Drawing.Size(30, 30);
            this.cmdCleanHistory.TabIndex = 28;
            this.cmdCleanHistory.UseVisualStyleBackColor = true;
            this.cmdCleanHistory.Click += new System.EventHandler(this.cmdCleanHistory_Click);
            // 
            // navigationHistoryCombo
            // 
            this.navigationHistoryCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.navigationHistoryCombo.FormattingEnabled = true;
            this.navigationHistoryCombo.Location = new System.Drawing.Point(3, 40);
            this.navigationHistoryCombo.Margin = new System.Windows.Forms.Padding(1);
            this.navigationHistoryCombo.Name = "navigationHistoryCombo";
            this.navigationHistoryCombo.Size = new System.Drawing.Size(185, 21);
            this.navigationHistoryCombo.TabIndex = 27;
            this.navigationHistoryCombo.SelectedIndexChanged += new System.EventHandler(this.navigationHistoryCombo_SelectedIndexChanged);
            // 
            // pathEdit
            // 
            this.pathEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pathEdit.Location = new System.Drawing.Point(2, 10);
            this.pathEdit.Margin = new System.Windows.Forms.Padding(1);
            this.pathEdit.Name = "pathEdit";
            this.pathEdit.Size = new System.Drawing.Size(186, 20);
            this.pathEdit.TabIndex = 19;
            this.pathEdit.TextChanged += new System.EventHandler(this.pathEdit_TextChanged);
            // 
            // cmdNavigate
            // 
            this.cmdNavigate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdNavigate.BackgroundImage = global::GigaTouch.Properties.Resources.chkThis;
            this.cmdNavigate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.cmdNavigate.Enabled = false;
            this.cmdNavigate.Location = new System.Drawing.Point(190, 4);
            this.cmdNavigate.Margin = new System.Windows.Forms.Padding(1);
            this.cmdNavigate.Name = "cmdNavigate";
            this.cmdNavigate.Size = new System.Drawing.Size(30, 30);
            this.cmdNavigate.TabIndex = 20;
            this.cmdNavigate.UseVisualStyleBackColor = true;
            this.cmdNavigate.Click += new System.EventHandler(this.cmdNavigate_Click);
            // 
            // ultraSplitter2
            // 
            appearance14.BackColor = System.Drawing.Color.Lavender;
            appearance14.BackColor2 = System.Drawing.Color.LightSteelBlue;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.HorizontalBump;
            this.ultraSplitter2.Appearance = appearance14;
            this.ultraSplitter2.BackColor = System.Drawing.Color.Lavender;
            this.ultraSplitter2.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ultraSplitter2.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            this.ultraSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraSplitter2.Location = new System.Drawing.Point(0, 179);
            this.ultraSplitter2.MinSize = 0;
            this.ultraSplitter2.Name = "ultraSplitter2";
            this.ultraSplitter2.RestoreExtent = 70;
            this.ultraSplitter2.Size = new System.Drawing.Size(225, 10);
            this.ultraSplitter2.TabIndex = 10;
            this.ultraSplitter2.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpExplorer
            // 
            this.grpExplorer.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grpExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpExplorer.Location = new System.Drawing.Point(0, 189);
            this.grpExplorer.Margin = new System.Windows.Forms.Padding(0);
            this.grpExplorer.Name = "grpExplorer";
            this.grpExplorer.Size = new System.Drawing.Size(225, 311);
            this.grpExplorer.TabIndex = 11;
            // 
            // ExplorerViewer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpExplorer);
            this.Controls.Add(this.ultraSplitter2);
            this.Controls.Add(this.grpPaths);
            this.Controls.Add(this.ultraSplitter1);
            this.Controls.Add(this.grpCommands);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExplorerViewer";
            this.Size = new System.Drawing.Size(225, 500);
            this.grpCommands.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Small)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Medium)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Big)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkContent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowNavigation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).EndInit();
            this.grpPaths.ResumeLayout(false);
            this.grpPaths.PerformLayout();
            this.grpExplorer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel grpCommands;
        private System.Windows.Forms.Button cmdFolderUp;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThumbnails_Big;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkContent;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDetails;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThumbnails_Small;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThumbnails_Medium;
        private System.Windows.Forms.ToolTip toolTip1;
        private Infragistics.Win.Misc.UltraFlowLayoutManager ultraFlowLayoutManager1;
        private System.Windows.Forms.Button cmdBack;
        private System.Windows.Forms.Button cmdNext;
        private Infragistics.Win.Misc.UltraSplitter ultraSplitter1;
        private System.Windows.Forms.Panel grpPaths;
        private System.Windows.Forms.Button cmdCleanHistory;
        private System.Windows.Forms.ComboBox navigationHistoryCombo;
        private System.Windows.Forms.TextBox pathEdit;
        private System.Windows.Forms.Button cmdNavigate;
        private Infragistics.Win.Misc.UltraSplitter ultraSplitter2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkShowNavigation;
        private Infragistics.Win.Misc.UltraPanel grpExplorer;
    }
}
