namespace GigaTouch.PopupScreen
{
  partial class OptionsPopup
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
      this.lblInstructions = new System.Windows.Forms.Label();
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
      this.lblInstructions.Size = new System.Drawing.Size(496, 44);
      this.lblInstructions.TabIndex = 0;
      this.lblInstructions.Text = "Instructions";
      this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // OptionsPopup
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.lblInstructions);
      this.Margin = new System.Windows.Forms.Padding(0);
      this.Name = "OptionsPopup";
      this.Size = new System.Drawing.Size(496, 50);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Label lblInstructions;
  }
}
