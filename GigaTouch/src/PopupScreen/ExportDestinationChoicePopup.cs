/*
 * Shows a small panel for picking where to export: a network machine, or a file-system package or
 * folder. The caller runs Init to fill in the instruction text, the localized captions and the
 * colours, and to choose which options are offered. A button click stores the choice in
 * ResultLocation, empties ResultSpecificExport and raises DestinationChosen. The caller reads both
 * properties from that event. The initializing flag, shared by Init and the click handlers, makes
 * clicks do nothing while Init is running.
 */
namespace GigaTouch.PopupScreen
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinTree;

    public class ExportDestinationChoicePopup : UserControl
    {
        #region Constants
        const string columnName_Name = "Name";
        const string columnName_Description = "Description";
        const string columnName_Image = "Image";
        #endregion Constants
        #region Properties
        GigaTouchGlobal.ExportLocation resultLocation;
        public GigaTouchGlobal.ExportLocation ResultLocation { get { return resultLocation; } }

        string resultSpecificExport;
        public string ResultSpecificExport { get { return resultSpecificExport; } }

        /// <summary>
        /// Set true for the length of Init so that the click handlers ignore any clicks until the
        /// controls are fully prepared.
        /// </summary>
        bool initializing = false;
        #endregion Properties

        #region Initialization
        public ExportDestinationChoicePopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs Clear, then InitTextes, then InitColors, so the label is empty until the caller's
        /// text is written. A colon is added to the instructions, so "Export to" becomes "Export
        /// to:". The folder option is shown only when Program.SuperUser is true. The network button
        /// is enabled only when pHasEthernet is true. Any exception is logged, and the code from
        /// WriteException is returned in place of Ok.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(string pInstructions, bool pHasEthernet)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                initializing = true;
                this.Clear();
                this.InitTextes();
                this.InitColors();

                lblInstructions.Text = pInstructions + ":";
                if (Program.SuperUser)
                {
                    cmdFileSystem_Folder.Visible = true;
                    pnlFolder.Visible = true;
                }
                else
                {
                    cmdFileSystem_Folder.Visible = false;
                    pnlFolder.Visible = false;
                }

                cmdNetwork.Enabled = pHasEthernet;
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            // This sits after the catch so the flag is cleared even when a step inside the try
            // throws.
            initializing = false;
            return ret;
        }

        internal void Clear()
        {
            lblInstructions.Text = "";
        }

        internal void InitTextes()
        {
            grpNetwork.Text = Localization.LocalizationManager.GetString("NetworkMachine").ToUpper();
            grpFileSystem.Text = Localization.LocalizationManager.GetString("FileSystem").ToUpper();
            cmdNetwork.Text = Localization.LocalizationManager.GetString("NetworkMachine");
            cmdFileSystem_Folder.Text = Localization.LocalizationManager.GetString("Folder");
            cmdFileSystem_Package.Text = Localization.LocalizationManager.GetString("Package");
        }

        /// <summary>
        /// Sets the background gradient, then styles each button in turn. Each step runs only while
        /// ret is still Ok, so the first failure skips the rest and its code is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitColors()
        {
            var ret = GigaTouchGlobal.RetCodes.Ok;
            grpBackground.Appearance.BackGradientStyle = GradientStyle.VerticalReflected;
            grpBackground.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
            grpBackground.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;

            //Buttons

            if (ret == GigaTouchGlobal.RetCodes.Ok)
                ret = GigaTouchGlobal.StandardizeButton(ref cmdFileSystem_Folder, GigaTouchGlobal.StandardButtonType.ImageAndText);
            if (ret == GigaTouchGlobal.RetCodes.Ok)
                ret = GigaTouchGlobal.StandardizeButton(ref cmdFileSystem_Package, GigaTouchGlobal.StandardButtonType.ImageAndText);
            if (ret == GigaTouchGlobal.RetCodes.Ok)
                ret = GigaTouchGlobal.StandardizeButton(ref cmdNetwork, GigaTouchGlobal.StandardButtonType.ImageAndText);

            return ret;
        }

        /// <summary>
        /// Only empties the instruction label. The stored result values are left unchanged.
        /// </summary>
        internal void Close()
        {
            this.Clear();
        }

        #endregion Initialization
        #region Event Handlings
        private void cmdNetwork_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                // Every button path empties this value, so no earlier value is carried over into a
                // new choice.
                resultSpecificExport = "";
                resultLocation = GigaTouchGlobal.ExportLocation.Network;
                DestinationChosen(this, new EventArgs());
            }
        }

        private void cmdFileSystem_Package_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                resultSpecificExport = "";
                resultLocation = GigaTouchGlobal.ExportLocation.FileSystem_Bin;
                DestinationChosen(this, new EventArgs());
            }
        }

        private void cmdFileSystem_Folder_Click(object sender, EventArgs e)
        {
            if (!initializing)
            {
                resultSpecificExport = "";
                resultLocation = GigaTouchGlobal.ExportLocation.FileSystem_Folder;
                DestinationChosen(this, new EventArgs());
            }
        }

        internal event EventHandler<EventArgs> DestinationChosen;
        /// <summary>
        /// Copies the delegate into a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null call. Exceptions thrown by handlers are logged,
        /// not passed on.
        /// </summary>
        internal virtual void OnDestinationChosen(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = DestinationChosen;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion Event Handlings




        protected override void Dispose(bool disposing)
        {
            // The designer container owns the tooltip manager and is disposed only on an explicit
            // dispose.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }


        #region Windows Forms Designer generated code

        /// <summary>
        /// The file-system group is docked left, the network group right, and the label top. Inside
        /// the file-system group the folder panel is docked left and the package panel fills the
        /// rest. When Init hides the folder panel, the package button takes the whole group.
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
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.cmdNetwork = new Infragistics.Win.Misc.UltraButton();
            this.cmdFileSystem_Package = new Infragistics.Win.Misc.UltraButton();
            this.cmdFileSystem_Folder = new Infragistics.Win.Misc.UltraButton();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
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
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(381, 30);
            this.lblInstructions.TabIndex = 4;
            this.lblInstructions.Text = "value";
            // 
            // cmdNetwork
            // 
            this.cmdNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.Image = global::GigaTouch.Properties.Resources.elementNetwork64;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Bottom";
            this.cmdNetwork.Appearance = appearance2;
            this.cmdNetwork.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdNetwork.ImageSize = new System.Drawing.Size(64, 64);
            this.cmdNetwork.Location = new System.Drawing.Point(5, 5);
            this.cmdNetwork.Margin = new System.Windows.Forms.Padding(5);
            this.cmdNetwork.Name = "cmdNetwork";
            this.cmdNetwork.Size = new System.Drawing.Size(174, 92);
            this.cmdNetwork.TabIndex = 8;
            this.cmdNetwork.Text = "Network";
            this.cmdNetwork.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdNetwork.Click += new System.EventHandler(this.cmdNetwork_Click);
            // 
            // cmdFileSystem_Package
            // 
            this.cmdFileSystem_Package.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.Image = global::GigaTouch.Properties.Resources.elementPackage64;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance3.TextHAlignAsString = "Center";
            appearance3.TextVAlignAsString = "Bottom";
            this.cmdFileSystem_Package.Appearance = appearance3;
            this.cmdFileSystem_Package.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdFileSystem_Package.ImageSize = new System.Drawing.Size(64, 64);
            this.cmdFileSystem_Package.Location = new System.Drawing.Point(5, 5);
            this.cmdFileSystem_Package.Margin = new System.Windows.Forms.Padding(5);
            this.cmdFileSystem_Package.Name = "cmdFileSystem_Package";
            this.cmdFileSystem_Package.Size = new System.Drawing.Size(84, 92);
            this.cmdFileSystem_Package.TabIndex = 9;
            this.cmdFileSystem_Package.Text = "Package";
            this.cmdFileSystem_Package.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdFileSystem_Package.Click += new System.EventHandler(this.cmdFileSystem_Package_Click);
            // 
            // cmdFileSystem_Folder
            // 
            this.cmdFileSystem_Folder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.Image = global::GigaTouch.Properties.Resources.elementFolder64;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance4.TextHAlignAsString = "Center";
            appearance4.TextVAlignAsString = "Bottom";
            this.cmdFileSystem_Folder.Appearance = appearance4;
            this.cmdFileSystem_Folder.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdFileSystem_Folder.ImageSize = new System.Drawing.Size(64, 64);
            this.cmdFileSystem_Folder.Location = new System.Drawing.Point(5, 5);
            this.cmdFileSystem_Folder.Margin = new System.Windows.Forms.Padding(5);
            this.cmdFileSystem_Folder.Name = "cmdFileSystem_Folder";
            this.cmdFileSystem_Folder.Size = new System.Drawing.Size(80, 92);
            this.cmdFileSystem_Folder.TabIndex = 9;
            this.cmdFileSystem_Folder.Text = "Folder";
            this.cmdFileSystem_Folder.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdFileSystem_Folder.Click += new System.EventHandler(this.cmdFileSystem_Folder_Click);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // grpNetwork
            // 
            this.grpNetwork.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Justified;
            this.grpNetwork.Controls.Add(this.pnlNetwork);
            this.grpNetwork.Dock = System.Windows.Forms.DockStyle.Right;
            this.grpNetwork.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            appearance5.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance5.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Center";
            appearance5.TextVAlignAsString = "Middle";
            this.grpNetwork.HeaderAppearance = appearance5;
            this.grpNetwork.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded3Left;
            this.grpNetwork.Location = new System.Drawing.Point(191, 30);
            this.grpNetwork.Name = "grpNetwork";
            this.grpNetwork.Size = new System.Drawing.Size(190, 130);
            this.grpNetwork.TabIndex = 12;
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
            this.pnlNetwork.TabIndex = 12;
            // 
            // grpFileSystem
            // 
            this.grpFileSystem.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Justified;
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
            this.grpFileSystem.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded3Left;
            this.grpFileSystem.Location = new System.Drawing.Point(0, 30);
            this.grpFileSystem.Name = "grpFileSystem";
            this.grpFileSystem.Size = new System.Drawing.Size(190, 130);
            this.grpFileSystem.TabIndex = 12;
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
            this.pnlPackage.TabIndex = 14;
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
            this.pnlFolder.TabIndex = 14;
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
            this.grpBackground.ClientArea.Controls.Add(this.grpNetwork);
            this.grpBackground.ClientArea.Controls.Add(this.grpFileSystem);
            this.grpBackground.ClientArea.Controls.Add(this.lblInstructions);
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(381, 160);
            this.grpBackground.TabIndex = 13;
            // 
            // ExportDestinationChoicePopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.grpBackground);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ExportDestinationChoicePopup";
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





        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraButton cmdNetwork;
        private Infragistics.Win.Misc.UltraButton cmdFileSystem_Package;
        private Infragistics.Win.Misc.UltraButton cmdFileSystem_Folder;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.Misc.UltraGroupBox grpFileSystem;
        private Infragistics.Win.Misc.UltraGroupBox grpNetwork;
        private Infragistics.Win.Misc.UltraPanel pnlPackage;
        private Infragistics.Win.Misc.UltraPanel pnlFolder;
        private Infragistics.Win.Misc.UltraPanel pnlNetwork;
        private Infragistics.Win.Misc.UltraPanel grpBackground;
        private IContainer components;

        #endregion

    }
}
