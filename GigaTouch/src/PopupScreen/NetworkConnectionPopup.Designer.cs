namespace GigaTouch.PopupScreen
{
    partial class NetworkConnectionPopup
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblInstructions = new System.Windows.Forms.Label();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.ethernetConfigurationTable1 = new GigaTouch.ConfigurationFile.EthernetConfigurationTable();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            this.lblInstructions.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(800, 44);
            this.lblInstructions.TabIndex = 1;
            this.lblInstructions.Text = "Instructions";
            this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // ethernetConfigurationTable1
            // 
            this.ethernetConfigurationTable1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ethernetConfigurationTable1.Location = new System.Drawing.Point(3, 47);
            this.ethernetConfigurationTable1.Name = "ethernetConfigurationTable1";
            this.ethernetConfigurationTable1.Size = new System.Drawing.Size(797, 268);
            this.ethernetConfigurationTable1.TabIndex = 5;
            // 
            // NetworkConnectionPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ethernetConfigurationTable1);
            this.Controls.Add(this.lblInstructions);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "NetworkConnectionPopup";
            this.Size = new System.Drawing.Size(800, 315);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblInstructions;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private GigaTouch.ConfigurationFile.EthernetConfigurationTable ethernetConfigurationTable1;
    }
}
