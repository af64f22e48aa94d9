namespace GigaTouch.PopupScreen
{
    partial class ImportSourceChoicePopup
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.cmdNetwork = new Infragistics.Win.Misc.UltraButton();
            this.cmdFileSystem_Package = new Infragistics.Win.Misc.UltraButton();
            this.cmdFileSystem_Folder = new Infragistics.Win.Misc.UltraButton();
            this.grpNetwork = new Infragistics.Win.Misc.UltraGroupBox();
            this.pnlNetwork = new Infragistics.Win.Misc.UltraPanel();
            this.grpFileSystem = new Infragistics.Win.Misc.UltraGroupBox();
            this.pnlPackage = new Infragistics.Win.Misc.UltraPanel();
            this.pnlFolder = new Infragistics.Win.Misc.UltraPanel();
            this.grpBackground = new Infragistics.Win.Misc.UltraPanel();
            ((System.ComponentModel.ISupportInitialize)(this.grpNetwork)).BeginInit();
            this.grpNetwork.SuspendLayout();
            this.pnlNetwork.ClientArea.SuspendLayout();
            this.pnlNetwork.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpFileSystem)).BeginInit();
            this.grpFileSystem.SuspendLayout();
            this.pnlPackage.ClientArea.SuspendLayout();
            this.pnlPackage.SuspendLayout();
            this.pnlFolder.ClientArea.SuspendLayout();
            this.pnlFolder.SuspendLayout();
            this.grpBackground.ClientArea.SuspendLayout();
            this.grpBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextHAlignAsString = "Center";
            appearance1.TextVAlignAsString = "Middle";
            this.lblInstructions.Appearance = appearance1;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(381, 30);
            this.lblInstructions.TabIndex = 4;
            this.lblInstructions.Text = "value";
            // 
            // cmdNetwork
            // 
            this.cmdNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.Image = global::GigaTouch.Properties.Resources.elementNetwork64;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Bottom";
            this.cmdNetwork.Appearance = appearance2;
            this.cmdNetwork.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.cmdNetwork.ImageSize = new System.Drawing.Size(64, 64);
            this.cmdNetwork.Location = new System.Drawing.Point(5, 5);
            this.cmdNetwork.Margin = new System.Windows.Forms.Padding(5);
            this.cmdNetwork.Name = "cmdNetwork";
            this.cmdNetwork.Size = new System.Drawing.Size(174, 92);
            this.cmdNetwork.TabIndex = 8;
            this.cmdNetwork.Text = "Network";
            this.cmdNetwork.UseAppStyling = false;
            this.cmdNetwork.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdNetwork.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.cmdNetwork.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdNetwork.Click += new System.EventHandler(this.cmdNetwork_Click);
            // 
            // cmdFileSystem_Package
            // 
            this.cmdFileSystem_Package.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.Image = global::GigaTouch.Properties.Resources.elementPackage64;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance3.TextHAlignAsString = "Center";
            appearance3.TextVAlignAsString = "Bottom";
            this.cmdFileSystem_Package.Appearance = appearance3;
            this.cmdFileSystem_Package.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.cmdFileSystem_Package.ImageSize = new System.Drawing.Size(64, 64);
            this.cmdFileSystem_Package.Location = new System.Drawing.Point(8, 5);
            this.cmdFileSystem_Package.Margin = new System.Windows.Forms.Padding(5);
            this.cmdFileSystem_Package.Name = "cmdFileSystem_Package";
            this.cmdFileSystem_Package.Size = new System.Drawing.Size(80, 90);
            this.cmdFileSystem_Package.TabIndex = 9;
            this.cmdFileSystem_Package.Text = "Package";
            this.cmdFileSystem_Package.UseAppStyling = false;
            this.cmdFileSystem_Package.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdFileSystem_Package.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.cmdFileSystem_Package.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdFileSystem_Package.Click += new System.EventHandler(this.cmdFileSystem_Package_Click);
            // 
            // cmdFileSystem_Folder
            // 
            this.cmdFileSystem_Folder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.Image = global::GigaTouch.Properties.Resources.elementFolder64;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance4.TextHAlignAsString = "Center";
            appearance4.TextVAlignAsString = "Bottom";
            this.cmdFileSystem_Folder.Appearance = appearance4;
            this.cmdFileSystem_Folder.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.cmdFileSystem_Folder.ImageSize = new System.Drawing.Size(64, 64);
            this.cmdFileSystem_Folder.Location = new System.Drawing.Point(5, 5);
            this.cmdFileSystem_Folder.Margin = new System.Windows.Forms.Padding(5);
            this.cmdFileSystem_Folder.Name = "cmdFileSystem_Folder";
            this.cmdFileSystem_Folder.Size = new System.Drawing.Size(80, 90);
            this.cmdFileSystem_Folder.TabIndex = 9;
            this.cmdFileSystem_Folder.Text = "Folder";
            this.cmdFileSystem_Folder.UseAppStyling = false;
            this.cmdFileSystem_Folder.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdFileSystem_Folder.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
            this.cmdFileSystem_Folder.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdFileSystem_Folder.Click += new System.EventHandler(this.cmdFileSystem_Folder_Click);
            // 
            // grpNetwork
            // 
            this.grpNetwork.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Near;
            this.grpNetwork.Controls.Add(this.pnlNetwork);
            this.grpNetwork.Dock = System.Windows.Forms.DockStyle.Right;
            this.grpNetwork.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            appearance5.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance5.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Center";
            appearance5.TextVAlignAsString = "Middle";
            this.grpNetwork.HeaderAppearance = appearance5;
            this.grpNetwork.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            this.grpNetwork.Location = new System.Drawing.Point(191, 30);
            this.grpNetwork.Name = "grpNetwork";
            this.grpNetwork.Size = new System.Drawing.Size(190, 130);
            this.grpNetwork.TabIndex = 13;
            this.grpNetwork.Text = "NETWORK";
            // 
            // pnlNetwork
            // 
            // 
            // pnlNetwork.ClientArea
            // 
            this.pnlNetwork.ClientArea.Controls.Add(this.cmdNetwork);
            this.pnlNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNetwork.Location = new System.Drawing.Point(3, 25);
            this.pnlNetwork.Name = "pnlNetwork";
            this.pnlNetwork.Size = new System.Drawing.Size(184, 102);
            this.pnlNetwork.TabIndex = 9;
            // 
            // grpFileSystem
            // 
            this.grpFileSystem.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Near;
            this.grpFileSystem.Controls.Add(this.pnlPackage);
            this.grpFileSystem.Controls.Add(this.pnlFolder);
            this.grpFileSystem.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpFileSystem.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            appearance6.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance6.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.TextHAlignAsString = "Center";
            appearance6.TextVAlignAsString = "Middle";
            this.grpFileSystem.HeaderAppearance = appearance6;
            this.grpFileSystem.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            this.grpFileSystem.Location = new System.Drawing.Point(0, 30);
            this.grpFileSystem.Name = "grpFileSystem";
            this.grpFileSystem.Size = new System.Drawing.Size(190, 130);
            this.grpFileSystem.TabIndex = 14;
            this.grpFileSystem.Text = "FILE-SYSTEM";
            // 
            // pnlPackage
            // 
            // 
            // pnlPackage.ClientArea
            // 
            this.pnlPackage.ClientArea.Controls.Add(this.cmdFileSystem_Package);
            this.pnlPackage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPackage.Location = new System.Drawing.Point(93, 25);
            this.pnlPackage.Name = "pnlPackage";
            this.pnlPackage.Size = new System.Drawing.Size(94, 102);
            this.pnlPackage.TabIndex = 10;
            // 
            // pnlFolder
            // 
            // 
            // pnlFolder.ClientArea
            // 
            this.pnlFolder.ClientArea.Controls.Add(this.cmdFileSystem_Folder);
            this.pnlFolder.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlFolder.Location = new System.Drawing.Point(3, 25);
            this.pnlFolder.Name = "pnlFolder";
            this.pnlFolder.Size = new System.Drawing.Size(90, 102);
            this.pnlFolder.TabIndex = 10;
            // 
            // grpBackground
            // 
            appearance7.BackColor = System.Drawing.Color.Gainsboro;
            appearance7.BackColor2 = System.Drawing.Color.WhiteSmoke;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.grpBackground.Appearance = appearance7;
            // 
            // grpBackground.ClientArea
            // 
            this.grpBackground.ClientArea.Controls.Add(this.grpFileSystem);
            this.grpBackground.ClientArea.Controls.Add(this.grpNetwork);
            this.grpBackground.ClientArea.Controls.Add(this.lblInstructions);
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(381, 160);
            this.grpBackground.TabIndex = 15;
            // 
            // ImportSourceChoicePopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.grpBackground);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ImportSourceChoicePopup";
            this.Size = new System.Drawing.Size(381, 160);
            ((System.ComponentModel.ISupportInitialize)(this.grpNetwork)).EndInit();
            this.grpNetwork.ResumeLayout(false);
            this.pnlNetwork.ClientArea.ResumeLayout(false);
            this.pnlNetwork.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpFileSystem)).EndInit();
            this.grpFileSystem.ResumeLayout(false);
            this.pnlPackage.ClientArea.ResumeLayout(false);
            this.pnlPackage.ResumeLayout(false);
            this.pnlFolder.ClientArea.ResumeLayout(false);
            this.pnlFolder.ResumeLayout(false);
            this.grpBackground.ClientArea.ResumeLayout(false);
            this.grpBackground.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraButton cmdNetwork;
        private Infragistics.Win.Misc.UltraButton cmdFileSystem_Package;
        private Infragistics.Win.Misc.UltraButton cmdFileSystem_Folder;
        private Infragistics.Win.Misc.UltraGroupBox grpNetwork;
        private Infragistics.Win.Misc.UltraGroupBox grpFileSystem;
        private Infragistics.Win.Misc.UltraPanel pnlNetwork;
        private Infragistics.Win.Misc.UltraPanel pnlPackage;
        private Infragistics.Win.Misc.UltraPanel pnlFolder;
        private Infragistics.Win.Misc.UltraPanel grpBackground;
    }
}
