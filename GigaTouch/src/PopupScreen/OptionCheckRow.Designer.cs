namespace GigaTouch.PopupScreen
{
  partial class OptionCheckRow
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
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionCheckRow));
      this.chkTemplate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.picIcon = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.chkTemplate)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
      this.SuspendLayout();
      // 
      // chkTemplate
      // 
      appearance1.FontData.SizeInPoints = 10F;
      appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
      appearance1.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Tiled;
      this.chkTemplate.Appearance = appearance1;
      this.chkTemplate.BackColor = System.Drawing.Color.Transparent;
      this.chkTemplate.BackColorInternal = System.Drawing.Color.Transparent;
      this.chkTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
      this.chkTemplate.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkTemplate.GlyphInfo"))), "Custom checkbox glyphs");
      this.chkTemplate.Location = new System.Drawing.Point(0, 0);
      this.chkTemplate.Margin = new System.Windows.Forms.Padding(2);
      this.chkTemplate.Name = "chkTemplate";
      this.chkTemplate.Size = new System.Drawing.Size(370, 30);
      this.chkTemplate.TabIndex = 7;
      this.chkTemplate.Text = "option";
      this.chkTemplate.UseAppStyling = false;
      this.chkTemplate.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
      this.chkTemplate.CheckedChanged += new System.EventHandler(this.chkTemplate_CheckedChanged);
      // 
      // picIcon
      // 
      this.picIcon.Dock = System.Windows.Forms.DockStyle.Right;
      this.picIcon.Location = new System.Drawing.Point(370, 0);
      this.picIcon.Margin = new System.Windows.Forms.Padding(1);
      this.picIcon.Name = "picIcon";
      this.picIcon.Size = new System.Drawing.Size(30, 30);
      this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.picIcon.TabIndex = 11;
      this.picIcon.TabStop = false;
      // 
      // OptionCheckRow
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.Transparent;
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.Controls.Add(this.chkTemplate);
      this.Controls.Add(this.picIcon);
      this.Name = "OptionCheckRow";
      this.Size = new System.Drawing.Size(400, 30);
      ((System.ComponentModel.ISupportInitialize)(this.chkTemplate)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
      this.ResumeLayout(false);
    }

    private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkTemplate;
    private System.Windows.Forms.PictureBox picIcon;
  }
}
