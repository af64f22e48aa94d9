namespace GigaTouch.PopupScreen
{
    partial class PlaylistSourceChoicePopup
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.cmdDispensingDirect = new Infragistics.Win.Misc.UltraButton();
            this.cmdDispensingRotation = new Infragistics.Win.Misc.UltraButton();
            this.cmdStandby = new Infragistics.Win.Misc.UltraButton();
            this.cmdDisabled = new Infragistics.Win.Misc.UltraButton();
            this.cmdFS = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.lblInstructions.Appearance = appearance1;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(385, 32);
            this.lblInstructions.TabIndex = 4;
            this.lblInstructions.Text = "value";
            // 
            // cmdDispensingDirect
            // 
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.Image = global::GigaTouch.Properties.Resources.Playlist_DispensingDirect_Unselected;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdDispensingDirect.Appearance = appearance2;
            this.cmdDispensingDirect.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.cmdDispensingDirect.ImageSize = new System.Drawing.Size(32, 32);
            this.cmdDispensingDirect.Location = new System.Drawing.Point(5, 40);
            this.cmdDispensingDirect.Margin = new System.Windows.Forms.Padding(5);
            this.cmdDispensingDirect.Name = "cmdDispensingDirect";
            this.cmdDispensingDirect.Size = new System.Drawing.Size(90, 75);
            this.cmdDispensingDirect.TabIndex = 5;
            this.cmdDispensingDirect.Text = "DIRECT";
            this.cmdDispensingDirect.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdDispensingDirect.Click += new System.EventHandler(this.cmdDispensingDirect_Click);
            // 
            // cmdDispensingRotation
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.Image = global::GigaTouch.Properties.Resources.Playlist_DispensingRotation_Unselected;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdDispensingRotation.Appearance = appearance3;
            this.cmdDispensingRotation.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.cmdDispensingRotation.ImageSize = new System.Drawing.Size(32, 32);
            this.cmdDispensingRotation.Location = new System.Drawing.Point(100, 40);
            this.cmdDispensingRotation.Margin = new System.Windows.Forms.Padding(5);
            this.cmdDispensingRotation.Name = "cmdDispensingRotation";
            this.cmdDispensingRotation.Size = new System.Drawing.Size(90, 75);
            this.cmdDispensingRotation.TabIndex = 6;
            this.cmdDispensingRotation.Text = "DISPENSING";
            this.cmdDispensingRotation.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdDispensingRotation.Click += new System.EventHandler(this.cmdDispensingRotation_Click);
            // 
            // cmdStandby
            // 
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.Image = global::GigaTouch.Properties.Resources.Playlist_Standby_Unselected;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdStandby.Appearance = appearance4;
            this.cmdStandby.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.cmdStandby.ImageSize = new System.Drawing.Size(32, 32);
            this.cmdStandby.Location = new System.Drawing.Point(195, 40);
            this.cmdStandby.Margin = new System.Windows.Forms.Padding(5);
            this.cmdStandby.Name = "cmdStandby";
            this.cmdStandby.Size = new System.Drawing.Size(90, 75);
            this.cmdStandby.TabIndex = 7;
            this.cmdStandby.Text = "STAND-BY";
            this.cmdStandby.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdStandby.Click += new System.EventHandler(this.cmdStandby_Click);
            // 
            // cmdDisabled
            // 
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.Image = global::GigaTouch.Properties.Resources.Playlist_Disabled_Unselected;
            appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance5.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdDisabled.Appearance = appearance5;
            this.cmdDisabled.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.cmdDisabled.ImageSize = new System.Drawing.Size(32, 32);
            this.cmdDisabled.Location = new System.Drawing.Point(290, 40);
            this.cmdDisabled.Margin = new System.Windows.Forms.Padding(5);
            this.cmdDisabled.Name = "cmdDisabled";
            this.cmdDisabled.Size = new System.Drawing.Size(90, 75);
            this.cmdDisabled.TabIndex = 8;
            this.cmdDisabled.Text = "DISABLED";
            this.cmdDisabled.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdDisabled.Click += new System.EventHandler(this.cmdDisabled_Click);
            // 
            // cmdFS
            // 
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.Image = global::GigaTouch.Properties.Resources.nodeFolder32;
            appearance6.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance6.ImageVAlign = Infragistics.Win.VAlign.Top;
            this.cmdFS.Appearance = appearance6;
            this.cmdFS.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.cmdFS.ImageSize = new System.Drawing.Size(28, 28);
            this.cmdFS.Location = new System.Drawing.Point(5, 125);
            this.cmdFS.Margin = new System.Windows.Forms.Padding(5);
            this.cmdFS.Name = "cmdFS";
            this.cmdFS.Size = new System.Drawing.Size(375, 75);
            this.cmdFS.TabIndex = 9;
            this.cmdFS.Text = "FILE SYSTEM";
            this.cmdFS.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdFS.Click += new System.EventHandler(this.cmdFS_Click);
            // 
            // PlaylistSourceChoicePopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.Controls.Add(this.cmdFS);
            this.Controls.Add(this.cmdDisabled);
            this.Controls.Add(this.cmdStandby);
            this.Controls.Add(this.cmdDispensingRotation);
            this.Controls.Add(this.cmdDispensingDirect);
            this.Controls.Add(this.lblInstructions);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PlaylistSourceChoicePopup";
            this.Size = new System.Drawing.Size(385, 220);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraButton cmdDispensingDirect;
        private Infragistics.Win.Misc.UltraButton cmdDispensingRotation;
        private Infragistics.Win.Misc.UltraButton cmdStandby;
        private Infragistics.Win.Misc.UltraButton cmdDisabled;
        private Infragistics.Win.Misc.UltraButton cmdFS;
    }
}
