namespace GigaTouch.PublishPanel
{
    partial class frmPublishPanel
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPublishPanel));
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.publishBar1 = new GigaTouch.PublishPanel.PublishBar();
            this.cmdPositive = new Infragistics.Win.Misc.UltraButton();
            this.SuspendLayout();
            // 
            // elementHost1
            // 
            this.elementHost1.BackColor = System.Drawing.Color.Transparent;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Margin = new System.Windows.Forms.Padding(0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(494, 115);
            this.elementHost1.TabIndex = 1;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.publishBar1;
            // 
            // cmdPositive
            // 
            this.cmdPositive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance18.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance18.BorderAlpha = Infragistics.Win.Alpha.Transparent;
            appearance18.FontData.BoldAsString = "True";
            appearance18.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance18.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance18.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance18.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance18.TextHAlignAsString = "Center";
            appearance18.TextVAlignAsString = "Bottom";
            this.cmdPositive.Appearance = appearance18;
            this.cmdPositive.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdPositive.Enabled = false;
            this.cmdPositive.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdPositive.Location = new System.Drawing.Point(495, 37);
            this.cmdPositive.Margin = new System.Windows.Forms.Padding(0);
            this.cmdPositive.Name = "cmdPositive";
            this.cmdPositive.Size = new System.Drawing.Size(70, 70);
            this.cmdPositive.TabIndex = 12;
            this.cmdPositive.Text = "OK";
            this.cmdPositive.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdPositive.Click += new System.EventHandler(this.cmdPositive_Click);
            // 
            // frmPublishPanel
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::GigaTouch.Properties.Resources.AboutBack;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(574, 116);
            this.ControlBox = false;
            this.Controls.Add(this.cmdPositive);
            this.Controls.Add(this.elementHost1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmPublishPanel";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmPublishPanel";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Integration.ElementHost elementHost1;
        private GigaTouch.PublishPanel.PublishBar publishBar1;
        private Infragistics.Win.Misc.UltraButton cmdPositive;
    }
}
