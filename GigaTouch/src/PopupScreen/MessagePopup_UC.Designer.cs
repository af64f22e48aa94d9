namespace GigaTouch.PopupScreen
{
    partial class MessagePopup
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
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblContent = new Infragistics.Win.Misc.UltraLabel();
            this.grpMessage = new Infragistics.Win.Misc.UltraPanel();
            this.grpMessage.ClientArea.SuspendLayout();
            this.grpMessage.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblTitle.Appearance.TextVAlignAsString = "Middle";
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(496, 23);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "TITLE";
            // 
            // lblContent
            // 
            this.lblContent.Appearance.BorderColor = System.Drawing.Color.LightSteelBlue;
            this.lblContent.Appearance.BorderColor2 = System.Drawing.Color.SteelBlue;
            this.lblContent.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblContent.AutoSize = true;
            this.lblContent.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
            this.lblContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContent.Location = new System.Drawing.Point(0, 0);
            this.lblContent.MaximumSize = new System.Drawing.Size(490, 0);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(53, 17);
            this.lblContent.TabIndex = 1;
            this.lblContent.Text = "Content";
            this.lblContent.UseAppStyling = false;
            this.lblContent.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpMessage
            // 
            this.grpMessage.Appearance.BackColor = System.Drawing.Color.Lavender;
            this.grpMessage.Appearance.BorderColor = System.Drawing.Color.LightSteelBlue;
            this.grpMessage.Appearance.BorderColor2 = System.Drawing.Color.SteelBlue;
            this.grpMessage.AutoScroll = true;
            this.grpMessage.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            this.grpMessage.ClientArea.Controls.Add(this.lblContent);
            this.grpMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpMessage.ForeColor = System.Drawing.Color.MidnightBlue;
            this.grpMessage.Location = new System.Drawing.Point(0, 23);
            this.grpMessage.Name = "grpMessage";
            this.grpMessage.ScrollBarLook.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.VisualStudio2010;
            this.grpMessage.Size = new System.Drawing.Size(496, 177);
            this.grpMessage.TabIndex = 2;
            this.grpMessage.UseAppStyling = false;
            this.grpMessage.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.grpMessage.Resize += new System.EventHandler(this.grpMessage_Resize);
            // 
            // MessagePopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpMessage);
            this.Controls.Add(this.lblTitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MessagePopup";
            this.Size = new System.Drawing.Size(496, 200);
            this.grpMessage.ClientArea.ResumeLayout(false);
            this.grpMessage.ClientArea.PerformLayout();
            this.grpMessage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Infragistics.Win.Misc.UltraLabel lblTitle;
        private Infragistics.Win.Misc.UltraLabel lblContent;
        private Infragistics.Win.Misc.UltraPanel grpMessage;
    }
}
