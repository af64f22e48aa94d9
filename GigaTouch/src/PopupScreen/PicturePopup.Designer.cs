namespace GigaTouch.PopupScreen
{
    partial class PicturePopup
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
            this.picPicture = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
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
            this.lblTitle.Size = new System.Drawing.Size(800, 23);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "TITLE";
            // 
            // picPicture
            // 
            this.picPicture.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.BorderShadowColor = System.Drawing.Color.Empty;
            this.picPicture.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            this.picPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picPicture.Location = new System.Drawing.Point(0, 23);
            this.picPicture.MaintainAspectRatio = true;
            this.picPicture.Name = "picPicture";
            this.picPicture.ScaleImage = Infragistics.Win.ScaleImage.OnlyWhenNeeded;
            this.picPicture.Size = new System.Drawing.Size(800, 677);
            this.picPicture.TabIndex = 1;
            // 
            // PicturePopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.picPicture);
            this.Controls.Add(this.lblTitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PicturePopup";
            this.Size = new System.Drawing.Size(800, 700);
            this.ResumeLayout(false);

        }
        #endregion

        private Infragistics.Win.Misc.UltraLabel lblTitle;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picPicture;
    }
}
