namespace GigaTouch.PopupScreen
{
    partial class ExplorerPopup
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.treeFolders = new Infragistics.Win.UltraWinTree.UltraTree();
            this.navigationBarFolders = new Infragistics.Win.Misc.UltraNavigationBar();
            this.ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
            this.ultraPanel2 = new Infragistics.Win.Misc.UltraPanel();
            this.listFiles = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraSplitter1 = new Infragistics.Win.Misc.UltraSplitter();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.grpCommands = new System.Windows.Forms.Panel();
            this.chkThumbnails_Small = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkThumbnails_Medium = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkThumbnails_Big = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkIcons = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDetails = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmdFolderUp = new System.Windows.Forms.Button();
            this.cmdRefresh = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.treeFolders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigationBarFolders)).BeginInit();
            this.ultraPanel1.ClientArea.SuspendLayout();
            this.ultraPanel1.SuspendLayout();
            this.ultraPanel2.ClientArea.SuspendLayout();
            this.ultraPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listFiles)).BeginInit();
            this.grpCommands.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Small)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Medium)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Big)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            appearance3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(112)))));
            appearance3.TextVAlignAsString = "Middle";
            this.lblTitle.Appearance = appearance3;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Drawing.Size(2, 2);
            this.lblTitle.Size = new System.Drawing.Size(496, 20);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "TITLE";
            // 
            // treeFolders
            // 
            appearance4.ImageBackground = global::GigaTouch.Properties.Resources.BrowseBack;
            this.treeFolders.Appearance = appearance4;
            this.treeFolders.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.treeFolders.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeFolders.Location = new System.Drawing.Point(0, 0);
            this.treeFolders.Name = "treeFolders";
            appearance5.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance5.FontData.BoldAsString = "True";
            appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(112)))));
            override1.ActiveNodeAppearance = appearance5;
            appearance6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(112)))));
            override1.NodeAppearance = appearance6;
            appearance7.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance7.FontData.BoldAsString = "True";
            appearance7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(112)))));
            override1.SelectedNodeAppearance = appearance7;
            override1.SelectionType = Infragistics.Win.UltraWinTree.SelectType.Single;
            this.treeFolders.Override = override1;
            this.treeFolders.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
            this.treeFolders.Size = new System.Drawing.Size(200, 70);
            this.treeFolders.TabIndex = 2;
            this.treeFolders.UseAppStyling = false;
            this.treeFolders.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.treeFolders.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treeFolders_AfterSelect);
            this.treeFolders.BeforeExpand += new Infragistics.Win.UltraWinTree.BeforeNodeChangedEventHandler(this.treeFolders_BeforeExpand);
            this.treeFolders.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeFolders_MouseUp);
            // 
            // navigationBarFolders
            // 
            appearance17.ImageBackground = global::GigaTouch.Properties.Resources.BrowseBack;
            this.navigationBarFolders.Appearance = appearance17;
            this.navigationBarFolders.AutoSize = false;
            this.navigationBarFolders.BackColor = System.Drawing.Color.Lavender;
            this.navigationBarFolders.Dock = System.Windows.Forms.DockStyle.Top;
            this.navigationBarFolders.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(112)))));
            this.navigationBarFolders.Location = new System.Drawing.Point(0, 0);
            this.navigationBarFolders.Name = "navigationBarFolders";
            this.navigationBarFolders.NonAutoSizeHeight = 24;
            this.navigationBarFolders.SelectedLocationImageVisible = Infragistics.Win.DefaultableBoolean.True;
            this.navigationBarFolders.Size = new System.Drawing.Size(492, 24);
            this.navigationBarFolders.TabIndex = 3;
            this.navigationBarFolders.UseAppStyling = false;
            this.navigationBarFolders.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.navigationBarFolders.ActionButtonClicked += new Infragistics.Win.Misc.UltraWinNavigationBar.ActionButtonClickedHandler(this.navigationBarFolders_ActionButtonClicked);
            this.navigationBarFolders.SelectedLocationChanged += new Infragistics.Win.Misc.UltraWinNavigationBar.SelectedLocationChangedHandler(this.navigationBarFolders_SelectedLocationChanged);
            // 
            // ultraPanel1
            // 
            appearance18.BackColor = System.Drawing.Color.Lavender;
            this.ultraPanel1.Appearance = appearance18;
            // 
            // ultraPanel1.ClientArea
            // 
            this.ultraPanel1.ClientArea.Controls.Add(this.ultraPanel2);
            this.ultraPanel1.ClientArea.Controls.Add(this.ultraSplitter1);
            this.ultraPanel1.ClientArea.Controls.Add(this.treeFolders);
            this.ultraPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel1.Location = new System.Drawing.Point(0, 130);
            this.ultraPanel1.Name = "ultraPanel1";
            this.ultraPanel1.Size = new System.Drawing.Size(496, 70);
            this.ultraPanel1.TabIndex = 4;
            // 
            // ultraPanel2
            // 
            appearance1.BackColor = System.Drawing.Color.Lavender;
            this.ultraPanel2.Appearance = appearance1;
            // 
            // ultraPanel2.ClientArea
            // 
            this.ultraPanel2.ClientArea.Controls.Add(this.listFiles);
            this.ultraPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraPanel2.Location = new System.Drawing.Point(210, 0);
            this.ultraPanel2.Name = "ultraPanel2";
            this.ultraPanel2.Size = new System.Drawing.Size(286, 70);
            this.ultraPanel2.TabIndex = 5;
            // 
            // listFiles
            // 
            appearance2.ImageBackground = global::GigaTouch.Properties.Resources.BrowseBack;
            this.listFiles.Appearance = appearance2;
            this.listFiles.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.listFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance8.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance8.FontData.BoldAsString = "True";
            appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(112)))));
            this.listFiles.ItemSettings.ActiveAppearance = appearance8;
            appearance9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(112)))));
            this.listFiles.ItemSettings.Appearance = appearance9;
            appearance10.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance10.FontData.BoldAsString = "True";
            appearance10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(112)))));
            this.listFiles.ItemSettings.SelectedAppearance = appearance10;
            this.listFiles.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Extended;
            this.listFiles.Location = new System.Drawing.Point(0, 0);
            this.listFiles.Name = "listFiles";
            this.listFiles.Size = new System.Drawing.Size(286, 70);
            this.listFiles.TabIndex = 4;
            this.listFiles.Text = "ultraListView1";
            this.listFiles.UseAppStyling = false;
            this.listFiles.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.listFiles.ViewChanged += new System.EventHandler(this.listFiles_ViewChanged);
            this.listFiles.ItemActivated += new Infragistics.Win.UltraWinListView.ItemActivatedEventHandler(this.listFiles_ItemActivated);
            this.listFiles.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.listFiles_ItemDoubleClick);
            this.listFiles.ToolTipDisplaying += new Infragistics.Win.UltraWinListView.ToolTipDisplayingEventHandler(this.listFiles_ToolTipDisplaying);
            this.listFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listFiles_KeyDown);
            this.listFiles.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listFiles_KeyPress);
            this.listFiles.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listFiles_MouseClick);
            // 
            // ultraSplitter1
            // 
            appearance11.BackColor = System.Drawing.Color.Transparent;
            this.ultraSplitter1.Appearance = appearance11;
            this.ultraSplitter1.BackColor = System.Drawing.Color.Transparent;
            appearance12.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance12.BackColor2 = System.Drawing.Color.SteelBlue;
            this.ultraSplitter1.ButtonAppearance = appearance12;
            this.ultraSplitter1.Location = new System.Drawing.Point(200, 0);
            this.ultraSplitter1.Name = "ultraSplitter1";
            this.ultraSplitter1.RestoreExtent = 158;
            this.ultraSplitter1.Size = new System.Drawing.Size(10, 70);
            this.ultraSplitter1.TabIndex = 3;
            // 
            // lblInstructions
            // 
            appearance13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(25)))), ((int)(((byte)(112)))));
            appearance13.TextVAlignAsString = "Middle";
            this.lblInstructions.Appearance = appearance13;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 20);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Padding = new System.Drawing.Size(3, 3);
            this.lblInstructions.Size = new System.Drawing.Size(496, 40);
            this.lblInstructions.TabIndex = 5;
            this.lblInstructions.Text = "TITLE";
            // 
            // grpCommands
            // 
            this.grpCommands.BackColor = System.Drawing.Color.Lavender;
            this.grpCommands.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grpCommands.Controls.Add(this.chkThumbnails_Small);
            this.grpCommands.Controls.Add(this.chkThumbnails_Medium);
            this.grpCommands.Controls.Add(this.chkThumbnails_Big);
            this.grpCommands.Controls.Add(this.chkIcons);
            this.grpCommands.Controls.Add(this.chkDetails);
            this.grpCommands.Controls.Add(this.cmdFolderUp);
            this.grpCommands.Controls.Add(this.cmdRefresh);
            this.grpCommands.Controls.Add(this.navigationBarFolders);
            this.grpCommands.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpCommands.Location = new System.Drawing.Point(0, 60);
            this.grpCommands.Margin = new System.Windows.Forms.Padding(0);
            this.grpCommands.Name = "grpCommands";
            this.grpCommands.Size = new System.Drawing.Size(496, 70);
            this.grpCommands.TabIndex = 6;
            // 
            // chkThumbnails_Small
            // 
            appearance14.Image = global::GigaTouch.Properties.Resources.chkThumbnails_Small;
            appearance14.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance14.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkThumbnails_Small.Appearance = appearance14;
            this.chkThumbnails_Small.Dock = System.Windows.Forms.DockStyle.Right;
            this.chkThumbnails_Small.Location = new System.Drawing.Point(198, 24);
            this.chkThumbnails_Small.Name = "chkThumbnails_Small";
            this.chkThumbnails_Small.Size = new System.Drawing.Size(42, 42);
            this.chkThumbnails_Small.Style = Infragistics.Win.EditCheckStyle.RadioButton;
            this.chkThumbnails_Small.TabIndex = 8;
            this.chkThumbnails_Small.CheckedChanged += new System.EventHandler(this.chkThumbnails_Small_CheckedChanged);
            // 
            // chkThumbnails_Medium
            // 
            appearance15.Image = global::GigaTouch.Properties.Resources.chkThumbnails;
            appearance15.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance15.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkThumbnails_Medium.Appearance = appearance15;
            this.chkThumbnails_Medium.Dock = System.Windows.Forms.DockStyle.Right;
            this.chkThumbnails_Medium.Location = new System.Drawing.Point(240, 24);
            this.chkThumbnails_Medium.Name = "chkThumbnails_Medium";
            this.chkThumbnails_Medium.Size = new System.Drawing.Size(42, 42);
            this.chkThumbnails_Medium.Style = Infragistics.Win.EditCheckStyle.RadioButton;
            this.chkThumbnails_Medium.TabIndex = 7;
            this.chkThumbnails_Medium.CheckedChanged += new System.EventHandler(this.chkThumbnails_Medium_CheckedChanged);
            // 
            // chkThumbnails_Big
            // 
            appearance16.Image = global::GigaTouch.Properties.Resources.chkThumbnails_Big;
            appearance16.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance16.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkThumbnails_Big.Appearance = appearance16;
            this.chkThumbnails_Big.Dock = System.Windows.Forms.DockStyle.Right;
            this.chkThumbnails_Big.Location = new System.Drawing.Point(282, 24);
            this.chkThumbnails_Big.Name = "chkThumbnails_Big";
            this.chkThumbnails_Big.Size = new System.Drawing.Size(42, 42);
            this.chkThumbnails_Big.Style = Infragistics.Win.EditCheckStyle.RadioButton;
            this.chkThumbnails_Big.TabIndex = 6;
            this.chkThumbnails_Big.CheckedChanged += new System.EventHandler(this.chkThumbnails_Big_CheckedChanged);
            // 
            // chkIcons
            // 
            appearance19.Image = global::GigaTouch.Properties.Resources.chkIcons;
            appearance19.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance19.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkIcons.Appearance = appearance19;
            this.chkIcons.Dock = System.Windows.Forms.DockStyle.Right;
            this.chkIcons.Location = new System.Drawing.Point(324, 24);
            this.chkIcons.Name = "chkIcons";
            this.chkIcons.Size = new System.Drawing.Size(42, 42);
            this.chkIcons.Style = Infragistics.Win.EditCheckStyle.RadioButton;
            this.chkIcons.TabIndex = 5;
            this.chkIcons.CheckedChanged += new System.EventHandler(this.chkIcons_CheckedChanged);
            // 
            // chkDetails
            // 
            appearance20.Image = global::GigaTouch.Properties.Resources.chkDetails;
            appearance20.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance20.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkDetails.Appearance = appearance20;
            this.chkDetails.Dock = System.Windows.Forms.DockStyle.Right;
            this.chkDetails.Location = new System.Drawing.Point(366, 24);
            this.chkDetails.Name = "chkDetails";
            this.chkDetails.Size = new System.Drawing.Size(42, 42);
            this.chkDetails.Style = Infragistics.Win.EditCheckStyle.RadioButton;
            this.chkDetails.TabIndex = 4;
            this.chkDetails.CheckedChanged += new System.EventHandler(this.chkDetails_CheckedChanged);
            // 
            // cmdFolderUp
            // 
            this.cmdFolderUp.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdFolderUp.Image = global::GigaTouch.Properties.Resources.cmdFolderUp_32;
            this.cmdFolderUp.Location = new System.Drawing.Point(408, 24);
            this.cmdFolderUp.Name = "cmdFolderUp";
            this.cmdFolderUp.Size = new System.Drawing.Size(42, 42);
            this.cmdFolderUp.TabIndex = 1;
            this.cmdFolderUp.UseVisualStyleBackColor = true;
            this.cmdFolderUp.Click += new System.EventHandler(this.cmdFolderUp_Click);
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdRefresh.Image = global::GigaTouch.Properties.Resources.cmdRefresh;
            this.cmdRefresh.Location = new System.Drawing.Point(450, 24);
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.Size = new System.Drawing.Size(42, 42);
            this.cmdRefresh.TabIndex = 0;
            this.cmdRefresh.UseVisualStyleBackColor = true;
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            // 
            // ExplorerPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ultraPanel1);
            this.Controls.Add(this.grpCommands);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblTitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExplorerPopup";
            this.Size = new System.Drawing.Size(496, 200);
            ((System.ComponentModel.ISupportInitialize)(this.treeFolders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigationBarFolders)).EndInit();
            this.ultraPanel1.ClientArea.ResumeLayout(false);
            this.ultraPanel1.ResumeLayout(false);
            this.ultraPanel2.ClientArea.ResumeLayout(false);
            this.ultraPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listFiles)).EndInit();
            this.grpCommands.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Small)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Medium)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Big)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblTitle;
        private Infragistics.Win.UltraWinTree.UltraTree treeFolders;
        private Infragistics.Win.Misc.UltraNavigationBar navigationBarFolders;
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;
        private Infragistics.Win.Misc.UltraPanel ultraPanel2;
        private Infragistics.Win.UltraWinListView.UltraListView listFiles;
        private Infragistics.Win.Misc.UltraSplitter ultraSplitter1;
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private System.Windows.Forms.Panel grpCommands;
        private System.Windows.Forms.Button cmdFolderUp;
        private System.Windows.Forms.Button cmdRefresh;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThumbnails_Big;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIcons;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDetails;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThumbnails_Small;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThumbnails_Medium;
        private System.Windows.Forms.ToolTip toolTip1;
        

    }
}
