namespace AUpdater
{
  partial class frmDialog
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

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDialog));
      this.lblInstructions = new System.Windows.Forms.Label();
      this.cmdNegative = new System.Windows.Forms.Button();
      this.cmdPositive = new System.Windows.Forms.Button();
      this.picLogo = new System.Windows.Forms.PictureBox();
      this.lblTitle = new System.Windows.Forms.Label();
      this.lblVersion = new System.Windows.Forms.Label();
      this.cmdMinimize = new System.Windows.Forms.Button();
      this.chkChecks = new System.Windows.Forms.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
      this.SuspendLayout();
      // 
      // lblInstructions
      // 
      this.lblInstructions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblInstructions.BackColor = System.Drawing.Color.Transparent;
      this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblInstructions.Location = new System.Drawing.Point(8, 25);
      this.lblInstructions.Name = "lblInstructions";
      this.lblInstructions.Size = new System.Drawing.Size(484, 57);
      this.lblInstructions.TabIndex = 0;
      this.lblInstructions.Text = "Instructions";
      this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // cmdNegative
      // 
      this.cmdNegative.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.cmdNegative.BackColor = System.Drawing.Color.Khaki;
      this.cmdNegative.DialogResult = System.Windows.Forms.DialogResult.No;
      this.cmdNegative.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.cmdNegative.FlatAppearance.BorderSize = 2;
      this.cmdNegative.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Goldenrod;
      this.cmdNegative.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gold;
      this.cmdNegative.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cmdNegative.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cmdNegative.Location = new System.Drawing.Point(325, 85);
      this.cmdNegative.Name = "cmdNegative";
      this.cmdNegative.Size = new System.Drawing.Size(150, 50);
      this.cmdNegative.TabIndex = 1;
      this.cmdNegative.Text = "NO";
      this.cmdNegative.UseVisualStyleBackColor = false;
      this.cmdNegative.Click += new System.EventHandler(this.cmdNegative_Click);
      // 
      // cmdPositive
      // 
      this.cmdPositive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.cmdPositive.BackColor = System.Drawing.Color.Khaki;
      this.cmdPositive.DialogResult = System.Windows.Forms.DialogResult.Yes;
      this.cmdPositive.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.cmdPositive.FlatAppearance.BorderSize = 2;
      this.cmdPositive.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Goldenrod;
      this.cmdPositive.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gold;
      this.cmdPositive.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cmdPositive.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cmdPositive.Location = new System.Drawing.Point(28, 85);
      this.cmdPositive.Name = "cmdPositive";
      this.cmdPositive.Size = new System.Drawing.Size(150, 50);
      this.cmdPositive.TabIndex = 1;
      this.cmdPositive.Text = "YES";
      this.cmdPositive.UseVisualStyleBackColor = false;
      this.cmdPositive.Click += new System.EventHandler(this.cmdPositive_Click);
      // 
      // picLogo
      // 
      this.picLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.picLogo.BackColor = System.Drawing.Color.Transparent;
      this.picLogo.Image = global::AUpdater.Properties.Resources.AUpdaterLogo;
      this.picLogo.Location = new System.Drawing.Point(224, 85);
      this.picLogo.Name = "picLogo";
      this.picLogo.Size = new System.Drawing.Size(55, 50);
      this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
      this.picLogo.TabIndex = 2;
      this.picLogo.TabStop = false;
      // 
      // lblTitle
      // 
      this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblTitle.BackColor = System.Drawing.Color.Transparent;
      this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblTitle.Location = new System.Drawing.Point(154, 5);
      this.lblTitle.Name = "lblTitle";
      this.lblTitle.Size = new System.Drawing.Size(195, 20);
      this.lblTitle.TabIndex = 3;
      this.lblTitle.Text = "Title";
      this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // lblVersion
      // 
      this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.lblVersion.BackColor = System.Drawing.Color.Transparent;
      this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
      this.lblVersion.ForeColor = System.Drawing.Color.Khaki;
      this.lblVersion.Location = new System.Drawing.Point(25, 5);
      this.lblVersion.Name = "lblVersion";
      this.lblVersion.Size = new System.Drawing.Size(120, 20);
      this.lblVersion.TabIndex = 4;
      this.lblVersion.Text = "ver. 1.0";
      // 
      // cmdMinimize
      // 
      this.cmdMinimize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cmdMinimize.BackColor = System.Drawing.Color.Khaki;
      this.cmdMinimize.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.cmdMinimize.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Goldenrod;
      this.cmdMinimize.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gold;
      this.cmdMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cmdMinimize.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.cmdMinimize.Location = new System.Drawing.Point(452, 5);
      this.cmdMinimize.Name = "cmdMinimize";
      this.cmdMinimize.Size = new System.Drawing.Size(23, 23);
      this.cmdMinimize.TabIndex = 6;
      this.cmdMinimize.Text = "_";
      this.cmdMinimize.UseVisualStyleBackColor = false;
      this.cmdMinimize.Click += new System.EventHandler(this.cmdMinimize_Click);
      // 
      // chkChecks
      // 
      this.chkChecks.Appearance = System.Windows.Forms.Appearance.Button;
      this.chkChecks.BackColor = System.Drawing.Color.Khaki;
      this.chkChecks.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.chkChecks.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.chkChecks.FlatAppearance.CheckedBackColor = System.Drawing.Color.Khaki;
      this.chkChecks.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Goldenrod;
      this.chkChecks.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gold;
      this.chkChecks.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.chkChecks.Image = global::AUpdater.Properties.Resources.chkYes;
      this.chkChecks.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.chkChecks.Location = new System.Drawing.Point(100, 139);
      this.chkChecks.Margin = new System.Windows.Forms.Padding(1);
      this.chkChecks.Name = "chkChecks";
      this.chkChecks.Size = new System.Drawing.Size(300, 28);
      this.chkChecks.TabIndex = 7;
      this.chkChecks.Text = "option text is longer than needed";
      this.chkChecks.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.chkChecks.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      this.chkChecks.UseVisualStyleBackColor = false;
      this.chkChecks.CheckedChanged += new System.EventHandler(this.chkChecks_CheckedChanged);
      // 
      // frmDialog
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.Wheat;
      this.BackgroundImage = global::AUpdater.Properties.Resources.Background;
      this.ClientSize = new System.Drawing.Size(500, 175);
      this.ControlBox = false;
      this.Controls.Add(this.chkChecks);
      this.Controls.Add(this.cmdMinimize);
      this.Controls.Add(this.lblVersion);
      this.Controls.Add(this.lblTitle);
      this.Controls.Add(this.picLogo);
      this.Controls.Add(this.cmdPositive);
      this.Controls.Add(this.cmdNegative);
      this.Controls.Add(this.lblInstructions);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmDialog";
      this.Padding = new System.Windows.Forms.Padding(5);
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "AUpdater";
      this.TopMost = true;
      this.TransparencyKey = System.Drawing.Color.Gray;
      ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Label lblInstructions;
    private System.Windows.Forms.Button cmdNegative;
    private System.Windows.Forms.Button cmdPositive;
    private System.Windows.Forms.PictureBox picLogo;
    private System.Windows.Forms.Label lblTitle;
    private System.Windows.Forms.Label lblVersion;
    private System.Windows.Forms.Button cmdMinimize;
    private System.Windows.Forms.CheckBox chkChecks;
  }
}
