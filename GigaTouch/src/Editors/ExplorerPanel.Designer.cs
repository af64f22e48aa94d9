namespace GigaTouch.Editors
{
    partial class ExplorerPanel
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
            this.grpCommands = new System.Windows.Forms.Panel();
            this.chkThumbnails_Small = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkThumbnails_Medium = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkThumbnails_Big = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkIcons = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkDetails = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmdFolderUp = new System.Windows.Forms.Button();
            this.cmdRefresh = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.listFiles = new Infragistics.Win.UltraWinListView.UltraListView();
            this.ultraFlowLayoutManager1 = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
            this.grpCommands.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Small)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Medium)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Big)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIcons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpCommands
            // 
            this.grpCommands.BackColor = System.Drawing.Color.Lavender;
            this.grpCommands.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grpCommands.Controls.Add(this.chkThumbnails_Small);
            this.grpCommands.Controls.Add(this.chkThumbnails_Medium);
            this.grpCommands.Controls.Add(this.chkThumbnails_Big);
            this.grpCommands.Controls.Add(this.chkIcons);
            this.grpCommands.Controls.Add(this.chkDetails);
            this.grpCommands.Controls.Add(this.cmdFolderUp);
            this.grpCommands.Controls.Add(this.cmdRefresh);
            this.grpCommands.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpCommands.Location = new System.Drawing.Point(0, 0);
            this.grpCommands.Margin = new System.Windows.Forms.Padding(0);
            this.grpCommands.Name = "grpCommands";
            this.grpCommands.Size = new System.Drawing.Size(246, 99);
            this.grpCommands.TabIndex = 6;
            // 
            // chkThumbnails_Small
            // 
            appearance1.Image = global::GigaTouch.Properties.Resources.chkThumbnails_Small;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkThumbnails_Small.Appearance = appearance1;
            this.chkThumbnails_Small.Location = new System.Drawing.Point(24, 5);
            this.chkThumbnails_Small.Name = "chkThumbnails_Small";
            this.chkThumbnails_Small.Size = new System.Drawing.Size(42, 42);
            this.chkThumbnails_Small.Style = Infragistics.Win.EditCheckStyle.Button;
            this.chkThumbnails_Small.TabIndex = 8;
            this.chkThumbnails_Small.CheckedChanged += new System.EventHandler(this.chkThumbnails_Small_CheckedChanged);
            // 
            // chkThumbnails_Medium
            // 
            appearance2.Image = global::GigaTouch.Properties.Resources.chkThumbnails;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkThumbnails_Medium.Appearance = appearance2;
            this.chkThumbnails_Medium.Location = new System.Drawing.Point(68, 5);
            this.chkThumbnails_Medium.Name = "chkThumbnails_Medium";
            this.chkThumbnails_Medium.Size = new System.Drawing.Size(42, 42);
            this.chkThumbnails_Medium.Style = Infragistics.Win.EditCheckStyle.Button;
            this.chkThumbnails_Medium.TabIndex = 7;
            this.chkThumbnails_Medium.CheckedChanged += new System.EventHandler(this.chkThumbnails_Medium_CheckedChanged);
            // 
            // chkThumbnails_Big
            // 
            appearance3.Image = global::GigaTouch.Properties.Resources.chkThumbnails_Big;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkThumbnails_Big.Appearance = appearance3;
            this.chkThumbnails_Big.Location = new System.Drawing.Point(112, 5);
            this.chkThumbnails_Big.Name = "chkThumbnails_Big";
            this.chkThumbnails_Big.Size = new System.Drawing.Size(42, 42);
            this.chkThumbnails_Big.Style = Infragistics.Win.EditCheckStyle.Button;
            this.chkThumbnails_Big.TabIndex = 6;
            this.chkThumbnails_Big.CheckedChanged += new System.EventHandler(this.chkThumbnails_Big_CheckedChanged);
            // 
            // chkIcons
            // 
            appearance4.Image = global::GigaTouch.Properties.Resources.chkIcons;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkIcons.Appearance = appearance4;
            this.chkIcons.Location = new System.Drawing.Point(156, 5);
            this.chkIcons.Name = "chkIcons";
            this.chkIcons.Size = new System.Drawing.Size(42, 42);
            this.chkIcons.Style = Infragistics.Win.EditCheckStyle.Button;
            this.chkIcons.TabIndex = 5;
            this.chkIcons.CheckedChanged += new System.EventHandler(this.chkIcons_CheckedChanged);
            // 
            // chkDetails
            // 
            appearance5.Image = global::GigaTouch.Properties.Resources.chkDetails;
            appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance5.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkDetails.Appearance = appearance5;
            this.chkDetails.Location = new System.Drawing.Point(200, 5);
            this.chkDetails.Name = "chkDetails";
            this.chkDetails.Size = new System.Drawing.Size(42, 42);
            this.chkDetails.Style = Infragistics.Win.EditCheckStyle.Button;
            this.chkDetails.TabIndex = 4;
            this.chkDetails.CheckedChanged += new System.EventHandler(this.chkDetails_CheckedChanged);
            // 
            // cmdFolderUp
            // 
            this.cmdFolderUp.Image = global::GigaTouch.Properties.Resources.cmdFolderUp_32;
            this.cmdFolderUp.Location = new System.Drawing.Point(156, 52);
            this.cmdFolderUp.Name = "cmdFolderUp";
            this.cmdFolderUp.Size = new System.Drawing.Size(42, 42);
            this.cmdFolderUp.TabIndex = 1;
            this.cmdFolderUp.UseVisualStyleBackColor = true;
            this.cmdFolderUp.Click += new System.EventHandler(this.cmdFolderUp_Click);
            // 
            // cmdRefresh
            // 
            this.cmdRefresh.Image = global::GigaTouch.Properties.Resources.cmdRefresh;
            this.cmdRefresh.Location = new System.Drawing.Point(200, 52);
            this.cmdRefresh.Name = "cmdRefresh";
            this.cmdRefresh.Size = new System.Drawing.Size(42, 42);
            this.cmdRefresh.TabIndex = 0;
            this.cmdRefresh.UseVisualStyleBackColor = true;
            this.cmdRefresh.Click += new System.EventHandler(this.cmdRefresh_Click);
            // 
            // listFiles
            // 
            appearance6.ImageBackground = global::GigaTouch.Properties.Resources.BrowseBack;
            this.listFiles.Appearance = appearance6;
            this.listFiles.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded2;
            this.listFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            appearance7.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance7.FontData.BoldAsString = "True";
            appearance7.ForeColor = System.Drawing.Color.MidnightBlue;
            this.listFiles.ItemSettings.ActiveAppearance = appearance7;
            appearance8.ForeColor = System.Drawing.Color.MidnightBlue;
            this.listFiles.ItemSettings.Appearance = appearance8;
            this.listFiles.ItemSettings.HideSelection = false;
            appearance9.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance9.FontData.BoldAsString = "True";
            appearance9.ForeColor = System.Drawing.Color.MidnightBlue;
            this.listFiles.ItemSettings.SelectedAppearance = appearance9;
            this.listFiles.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.listFiles.Location = new System.Drawing.Point(0, 99);
            this.listFiles.Name = "listFiles";
            this.listFiles.Size = new System.Drawing.Size(246, 401);
            this.listFiles.TabIndex = 4;
            this.listFiles.Text = "ultraListView1";
            this.listFiles.UseAppStyling = false;
            this.listFiles.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.listFiles.ItemActivated += new Infragistics.Win.UltraWinListView.ItemActivatedEventHandler(this.listFiles_ItemActivated);
            this.listFiles.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.listFiles_ItemDoubleClick);
            this.listFiles.ToolTipDisplaying += new Infragistics.Win.UltraWinListView.ToolTipDisplayingEventHandler(this.listFiles_ToolTipDisplaying);
            this.listFiles.ViewChanged += new System.EventHandler(this.listFiles_ViewChanged);
            this.listFiles.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listFiles_MouseClick);
            this.listFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listFiles_KeyDown);
            this.listFiles.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listFiles_KeyPress);
            // 
            // ultraFlowLayoutManager1
            // 
            this.ultraFlowLayoutManager1.ContainerControl = this.grpCommands;
            this.ultraFlowLayoutManager1.HorizontalAlignment = Infragistics.Win.Layout.DefaultableFlowLayoutAlignment.Far;
            this.ultraFlowLayoutManager1.HorizontalGap = 2;
            // 
            // ExplorerPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.listFiles);
            this.Controls.Add(this.grpCommands);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExplorerPanel";
            this.Size = new System.Drawing.Size(246, 500);
            this.grpCommands.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Small)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Medium)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkThumbnails_Big)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIcons)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFlowLayoutManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel grpCommands;
        private System.Windows.Forms.Button cmdFolderUp;
        private System.Windows.Forms.Button cmdRefresh;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThumbnails_Big;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIcons;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDetails;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThumbnails_Small;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThumbnails_Medium;
        private System.Windows.Forms.ToolTip toolTip1;
        private Infragistics.Win.UltraWinListView.UltraListView listFiles;
        private Infragistics.Win.Misc.UltraFlowLayoutManager ultraFlowLayoutManager1;

    }
}
