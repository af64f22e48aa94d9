namespace AUpdater
{
  partial class frmProgress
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

    private void InitializeComponent()
    {
      this.lblTitle = new System.Windows.Forms.Label();
      this.lblVersion = new System.Windows.Forms.Label();
      this.lblInstructions = new System.Windows.Forms.Label();
      this.pbProgress = new System.Windows.Forms.ProgressBar();
      this.lblProgress = new System.Windows.Forms.Label();
      this.cmdCancel = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // lblTitle
      // 
      this.lblTitle.BackColor = System.Drawing.Color.Transparent;
      this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblTitle.Location = new System.Drawing.Point(154, 5);
      this.lblTitle.Name = "lblTitle";
      this.lblTitle.Size = new System.Drawing.Size(195, 20);
      this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lblVersion
      // 
      this.lblVersion.BackColor = System.Drawing.Color.Transparent;
      this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
      this.lblVersion.Location = new System.Drawing.Point(25, 5);
      this.lblVersion.Name = "lblVersion";
      this.lblVersion.Size = new System.Drawing.Size(120, 20);
      // 
      // lblInstructions
      // 
      this.lblInstructions.BackColor = System.Drawing.Color.Transparent;
      this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblInstructions.Location = new System.Drawing.Point(8, 25);
      this.lblInstructions.Name = "lblInstructions";
      this.lblInstructions.Size = new System.Drawing.Size(484, 40);
      this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // pbProgress
      // 
      this.pbProgress.Location = new System.Drawing.Point(28, 70);
      this.pbProgress.Name = "pbProgress";
      this.pbProgress.Size = new System.Drawing.Size(444, 20);
      // 
      // lblProgress
      // 
      this.lblProgress.BackColor = System.Drawing.Color.Transparent;
      this.lblProgress.Location = new System.Drawing.Point(28, 95);
      this.lblProgress.Name = "lblProgress";
      this.lblProgress.Size = new System.Drawing.Size(444, 20);
      this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // cmdCancel
      // 
      this.cmdCancel.BackColor = System.Drawing.Color.Khaki;
      this.cmdCancel.FlatAppearance.BorderColor = System.Drawing.Color.DarkGoldenrod;
      this.cmdCancel.FlatAppearance.BorderSize = 2;
      this.cmdCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Goldenrod;
      this.cmdCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gold;
      this.cmdCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cmdCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cmdCancel.Location = new System.Drawing.Point(175, 120);
      this.cmdCancel.Name = "cmdCancel";
      this.cmdCancel.Size = new System.Drawing.Size(150, 45);
      this.cmdCancel.UseVisualStyleBackColor = false;
      this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
      // 
      // frmProgress
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.Wheat;
      this.BackgroundImage = global::AUpdater.Properties.Resources.Background;
      this.ClientSize = new System.Drawing.Size(500, 175);
      this.ControlBox = false;
      this.Controls.Add(this.cmdCancel);
      this.Controls.Add(this.lblProgress);
      this.Controls.Add(this.pbProgress);
      this.Controls.Add(this.lblInstructions);
      this.Controls.Add(this.lblVersion);
      this.Controls.Add(this.lblTitle);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmProgress";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "AUpdater";
      this.TopMost = true;
      this.Shown += new System.EventHandler(this.frmProgress_Shown);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Label lblTitle;
    private System.Windows.Forms.Label lblVersion;
    private System.Windows.Forms.Label lblInstructions;
    private System.Windows.Forms.ProgressBar pbProgress;
    private System.Windows.Forms.Label lblProgress;
    private System.Windows.Forms.Button cmdCancel;
  }
}
