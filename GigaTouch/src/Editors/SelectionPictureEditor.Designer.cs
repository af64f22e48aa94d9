namespace GigaTouch.Editors
{
    partial class SelectionPictureEditor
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
            this.grpBackground = new Infragistics.Win.Misc.UltraPanel();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.lblState = new Infragistics.Win.Misc.UltraLabel();
            this.grpCommands = new Infragistics.Win.Misc.UltraPanel();
            this.lblPicSizeValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblPicSizeTitle = new Infragistics.Win.Misc.UltraLabel();
            this.cmdSend = new Infragistics.Win.Misc.UltraButton();
            this.cmdChange = new Infragistics.Win.Misc.UltraButton();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.grpBackground.ClientArea.SuspendLayout();
            this.grpBackground.SuspendLayout();
            this.grpCommands.ClientArea.SuspendLayout();
            this.grpCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBackground
            // 
            appearance1.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance1.BorderColor2 = System.Drawing.Color.SteelBlue;
            this.grpBackground.Appearance = appearance1;
            this.grpBackground.BorderStyle = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            // 
            // grpBackground.ClientArea
            // 
            this.grpBackground.ClientArea.Controls.Add(this.elementHost1);
            this.grpBackground.ClientArea.Controls.Add(this.lblState);
            this.grpBackground.ClientArea.Controls.Add(this.grpCommands);
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(250, 210);
            this.grpBackground.TabIndex = 0;
            // 
            // elementHost1
            // 
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 20);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(248, 142);
            this.elementHost1.TabIndex = 3;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = null;
            // 
            // lblState
            // 
            appearance2.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance2.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance2.FontData.BoldAsString = "True";
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.ImageBackground = global::GigaTouch.Properties.Resources.PopupCommands;
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Middle";
            this.lblState.Appearance = appearance2;
            this.lblState.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            this.lblState.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblState.Location = new System.Drawing.Point(0, 0);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(248, 20);
            this.lblState.TabIndex = 2;
            this.lblState.Text = "STATE";
            // 
            // grpCommands
            // 
            appearance3.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance3.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance3.ImageBackground = global::GigaTouch.Properties.Resources.PopupCommands;
            this.grpCommands.Appearance = appearance3;
            this.grpCommands.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            // 
            // grpCommands.ClientArea
            // 
            this.grpCommands.ClientArea.Controls.Add(this.lblPicSizeValue);
            this.grpCommands.ClientArea.Controls.Add(this.lblPicSizeTitle);
            this.grpCommands.ClientArea.Controls.Add(this.cmdSend);
            this.grpCommands.ClientArea.Controls.Add(this.cmdChange);
            this.grpCommands.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpCommands.Location = new System.Drawing.Point(0, 162);
            this.grpCommands.Name = "grpCommands";
            this.grpCommands.Size = new System.Drawing.Size(248, 46);
            this.grpCommands.TabIndex = 1;
            // 
            // lblPicSizeValue
            // 
            this.lblPicSizeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance4.FontData.BoldAsString = "False";
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.lblPicSizeValue.Appearance = appearance4;
            this.lblPicSizeValue.Location = new System.Drawing.Point(167, 3);
            this.lblPicSizeValue.Name = "lblPicSizeValue";
            this.lblPicSizeValue.Size = new System.Drawing.Size(75, 35);
            this.lblPicSizeValue.TabIndex = 8;
            this.lblPicSizeValue.Text = "unknown";
            // 
            // lblPicSizeTitle
            // 
            this.lblPicSizeTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            appearance5.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance5.FontData.BoldAsString = "False";
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Right";
            appearance5.TextVAlignAsString = "Middle";
            this.lblPicSizeTitle.Appearance = appearance5;
            this.lblPicSizeTitle.Location = new System.Drawing.Point(96, 3);
            this.lblPicSizeTitle.Name = "lblPicSizeTitle";
            this.lblPicSizeTitle.Size = new System.Drawing.Size(65, 35);
            this.lblPicSizeTitle.TabIndex = 7;
            this.lblPicSizeTitle.Text = "SIZE:";
            // 
            // cmdSend
            // 
            this.cmdSend.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            appearance6.Image = global::GigaTouch.Properties.Resources.cmdSendSelectionPicture;
            appearance6.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance6.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdSend.Appearance = appearance6;
            this.cmdSend.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopupBorderless;
            this.cmdSend.ImageSize = new System.Drawing.Size(32, 32);
            this.cmdSend.Location = new System.Drawing.Point(48, 0);
            this.cmdSend.Name = "cmdSend";
            this.cmdSend.Size = new System.Drawing.Size(40, 40);
            this.cmdSend.TabIndex = 0;
            this.cmdSend.UseAppStyling = false;
            this.cmdSend.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdSend.Click += new System.EventHandler(this.cmdSend_Click);
            // 
            // cmdChange
            // 
            this.cmdChange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            appearance7.Image = global::GigaTouch.Properties.Resources.cmdChangeSelectionPicture;
            appearance7.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance7.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdChange.Appearance = appearance7;
            this.cmdChange.ButtonStyle = Infragistics.Win.UIElementButtonStyle.PopupBorderless;
            this.cmdChange.ImageSize = new System.Drawing.Size(32, 32);
            this.cmdChange.Location = new System.Drawing.Point(0, 0);
            this.cmdChange.Name = "cmdChange";
            this.cmdChange.Size = new System.Drawing.Size(40, 40);
            this.cmdChange.TabIndex = 0;
            this.cmdChange.UseAppStyling = false;
            this.cmdChange.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdChange.Click += new System.EventHandler(this.cmdChange_Click);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // SelectionPictureEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpBackground);
            this.Name = "SelectionPictureEditor";
            this.Size = new System.Drawing.Size(250, 210);
            this.grpBackground.ClientArea.ResumeLayout(false);
            this.grpBackground.ResumeLayout(false);
            this.grpCommands.ClientArea.ResumeLayout(false);
            this.grpCommands.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private Infragistics.Win.Misc.UltraPanel grpBackground;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private Infragistics.Win.Misc.UltraLabel lblState;
        private Infragistics.Win.Misc.UltraPanel grpCommands;
        private Infragistics.Win.Misc.UltraButton cmdSend;
        private Infragistics.Win.Misc.UltraButton cmdChange;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.Misc.UltraLabel lblPicSizeValue;
        private Infragistics.Win.Misc.UltraLabel lblPicSizeTitle;
    }
}
