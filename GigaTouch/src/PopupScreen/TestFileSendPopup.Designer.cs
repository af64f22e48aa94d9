namespace GigaTouch.PopupScreen
{
  partial class TestFileSendPopup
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

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
      this.grpSourceFile = new Infragistics.Win.Misc.UltraPanel();
      this.txtSourceFileValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.cmdSourceFileFind = new Infragistics.Win.Misc.UltraButton();
      this.lblSourceFileTitle = new Infragistics.Win.Misc.UltraLabel();
      this.lblSourceFileNumber = new Infragistics.Win.Misc.UltraLabel();
      this.grpCount = new Infragistics.Win.Misc.UltraPanel();
      this.txtCountValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
      this.lblCountTitle = new Infragistics.Win.Misc.UltraLabel();
      this.lblCountNumber = new Infragistics.Win.Misc.UltraLabel();
      this.grpDestination = new Infragistics.Win.Misc.UltraPanel();
      this.cmbDestinationValue = new Infragistics.Win.UltraWinGrid.UltraCombo();
      this.lblDestinationTitle = new Infragistics.Win.Misc.UltraLabel();
      this.lblDestinationNumber = new Infragistics.Win.Misc.UltraLabel();
      this.grpSourceFile.ClientArea.SuspendLayout();
      this.grpSourceFile.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtSourceFileValue)).BeginInit();
      this.grpCount.ClientArea.SuspendLayout();
      this.grpCount.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtCountValue)).BeginInit();
      this.grpDestination.ClientArea.SuspendLayout();
      this.grpDestination.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cmbDestinationValue)).BeginInit();
      this.SuspendLayout();
      // 
      // grpSourceFile
      // 
      appearance1.BorderColor = System.Drawing.Color.LightSteelBlue;
      appearance1.BorderColor2 = System.Drawing.Color.SteelBlue;
      this.grpSourceFile.Appearance = appearance1;
      this.grpSourceFile.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
      // 
      // grpSourceFile.ClientArea
      // 
      this.grpSourceFile.ClientArea.Controls.Add(this.txtSourceFileValue);
      this.grpSourceFile.ClientArea.Controls.Add(this.cmdSourceFileFind);
      this.grpSourceFile.ClientArea.Controls.Add(this.lblSourceFileTitle);
      this.grpSourceFile.ClientArea.Controls.Add(this.lblSourceFileNumber);
      this.grpSourceFile.Dock = System.Windows.Forms.DockStyle.Top;
      this.grpSourceFile.ForeColor = System.Drawing.Color.MidnightBlue;
      this.grpSourceFile.Location = new System.Drawing.Point(0, 0);
      this.grpSourceFile.Name = "grpSourceFile";
      this.grpSourceFile.Size = new System.Drawing.Size(786, 50);
      this.grpSourceFile.TabIndex = 0;
      // 
      // txtSourceFileValue
      // 
      appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
      this.txtSourceFileValue.Appearance = appearance2;
      this.txtSourceFileValue.AutoSize = false;
      this.txtSourceFileValue.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.txtSourceFileValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtSourceFileValue.Location = new System.Drawing.Point(24, 18);
      this.txtSourceFileValue.Name = "txtSourceFileValue";
      this.txtSourceFileValue.Size = new System.Drawing.Size(681, 26);
      this.txtSourceFileValue.TabIndex = 4;
      this.txtSourceFileValue.Text = "ultraTextEditor1";
      this.txtSourceFileValue.TextChanged += new System.EventHandler(this.txtSourceFileValue_ValueChanged);
      // 
      // cmdSourceFileFind
      // 
      this.cmdSourceFileFind.Dock = System.Windows.Forms.DockStyle.Right;
      this.cmdSourceFileFind.Location = new System.Drawing.Point(705, 16);
      this.cmdSourceFileFind.Name = "cmdSourceFileFind";
      this.cmdSourceFileFind.Size = new System.Drawing.Size(75, 28);
      this.cmdSourceFileFind.TabIndex = 3;
      this.cmdSourceFileFind.Text = "...";
      this.cmdSourceFileFind.Click += new System.EventHandler(this.cmdSourceFileFind_Click);
      // 
      // lblSourceFileTitle
      // 
      this.lblSourceFileTitle.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblSourceFileTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblSourceFileTitle.Location = new System.Drawing.Point(24, 0);
      this.lblSourceFileTitle.Name = "lblSourceFileTitle";
      this.lblSourceFileTitle.Size = new System.Drawing.Size(756, 16);
      this.lblSourceFileTitle.TabIndex = 2;
      this.lblSourceFileTitle.Text = "instructions";
      // 
      // lblSourceFileNumber
      // 
      appearance3.FontData.BoldAsString = "True";
      appearance3.FontData.SizeInPoints = 20F;
      appearance3.ForeColor = System.Drawing.Color.SteelBlue;
      appearance3.ForeColorDisabled = System.Drawing.Color.LightSteelBlue;
      appearance3.TextHAlignAsString = "Center";
      appearance3.TextVAlignAsString = "Middle";
      this.lblSourceFileNumber.Appearance = appearance3;
      this.lblSourceFileNumber.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
      this.lblSourceFileNumber.Dock = System.Windows.Forms.DockStyle.Left;
      this.lblSourceFileNumber.Location = new System.Drawing.Point(0, 0);
      this.lblSourceFileNumber.Name = "lblSourceFileNumber";
      this.lblSourceFileNumber.Size = new System.Drawing.Size(24, 44);
      this.lblSourceFileNumber.TabIndex = 0;
      this.lblSourceFileNumber.Text = "1";
      // 
      // grpCount
      // 
      appearance4.BorderColor = System.Drawing.Color.LightSteelBlue;
      appearance4.BorderColor2 = System.Drawing.Color.SteelBlue;
      this.grpCount.Appearance = appearance4;
      this.grpCount.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
      // 
      // grpCount.ClientArea
      // 
      this.grpCount.ClientArea.Controls.Add(this.txtCountValue);
      this.grpCount.ClientArea.Controls.Add(this.lblCountTitle);
      this.grpCount.ClientArea.Controls.Add(this.lblCountNumber);
      this.grpCount.Dock = System.Windows.Forms.DockStyle.Top;
      this.grpCount.ForeColor = System.Drawing.Color.MidnightBlue;
      this.grpCount.Location = new System.Drawing.Point(0, 50);
      this.grpCount.Name = "grpCount";
      this.grpCount.Size = new System.Drawing.Size(786, 50);
      this.grpCount.TabIndex = 1;
      // 
      // txtCountValue
      // 
      appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
      this.txtCountValue.Appearance = appearance5;
      this.txtCountValue.AutoSize = false;
      this.txtCountValue.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.txtCountValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.txtCountValue.Location = new System.Drawing.Point(24, 18);
      this.txtCountValue.Name = "txtCountValue";
      this.txtCountValue.Size = new System.Drawing.Size(756, 26);
      this.txtCountValue.TabIndex = 4;
      this.txtCountValue.Text = "ultraTextEditor1";
      this.txtCountValue.TextChanged += new System.EventHandler(this.txtCountValue_ValueChanged);
      // 
      // lblCountTitle
      // 
      this.lblCountTitle.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblCountTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCountTitle.Location = new System.Drawing.Point(24, 0);
      this.lblCountTitle.Name = "lblCountTitle";
      this.lblCountTitle.Size = new System.Drawing.Size(756, 16);
      this.lblCountTitle.TabIndex = 2;
      this.lblCountTitle.Text = "instructions";
      // 
      // lblCountNumber
      // 
      appearance6.FontData.BoldAsString = "True";
      appearance6.FontData.SizeInPoints = 20F;
      appearance6.ForeColor = System.Drawing.Color.SteelBlue;
      appearance6.ForeColorDisabled = System.Drawing.Color.LightSteelBlue;
      appearance6.TextHAlignAsString = "Center";
      appearance6.TextVAlignAsString = "Middle";
      this.lblCountNumber.Appearance = appearance6;
      this.lblCountNumber.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
      this.lblCountNumber.Dock = System.Windows.Forms.DockStyle.Left;
      this.lblCountNumber.Location = new System.Drawing.Point(0, 0);
      this.lblCountNumber.Name = "lblCountNumber";
      this.lblCountNumber.Size = new System.Drawing.Size(24, 44);
      this.lblCountNumber.TabIndex = 0;
      this.lblCountNumber.Text = "2";
      // 
      // grpDestination
      // 
      appearance7.BorderColor = System.Drawing.Color.LightSteelBlue;
      appearance7.BorderColor2 = System.Drawing.Color.SteelBlue;
      this.grpDestination.Appearance = appearance7;
      this.grpDestination.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
      // 
      // grpDestination.ClientArea
      // 
      this.grpDestination.ClientArea.Controls.Add(this.cmbDestinationValue);
      this.grpDestination.ClientArea.Controls.Add(this.lblDestinationTitle);
      this.grpDestination.ClientArea.Controls.Add(this.lblDestinationNumber);
      this.grpDestination.Dock = System.Windows.Forms.DockStyle.Top;
      this.grpDestination.ForeColor = System.Drawing.Color.MidnightBlue;
      this.grpDestination.Location = new System.Drawing.Point(0, 100);
      this.grpDestination.Name = "grpDestination";
      this.grpDestination.Size = new System.Drawing.Size(786, 50);
      this.grpDestination.TabIndex = 3;
      // 
      // cmbDestinationValue
      // 
      appearance8.FontData.SizeInPoints = 10F;
      appearance8.ForeColor = System.Drawing.Color.MidnightBlue;
      this.cmbDestinationValue.Appearance = appearance8;
      appearance9.BackColor = System.Drawing.SystemColors.Window;
      appearance9.BorderColor = System.Drawing.SystemColors.InactiveCaption;
      this.cmbDestinationValue.DisplayLayout.Appearance = appearance9;
      this.cmbDestinationValue.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.cmbDestinationValue.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
      appearance10.BackColor = System.Drawing.SystemColors.ActiveBorder;
      appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
      appearance10.BorderColor = System.Drawing.SystemColors.Window;
      this.cmbDestinationValue.DisplayLayout.GroupByBox.Appearance = appearance10;
      appearance11.ForeColor = System.Drawing.SystemColors.GrayText;
      this.cmbDestinationValue.DisplayLayout.GroupByBox.BandLabelAppearance = appearance11;
      this.cmbDestinationValue.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      appearance12.BackColor = System.Drawing.SystemColors.ControlLightLight;
      appearance12.BackColor2 = System.Drawing.SystemColors.Control;
      appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance12.ForeColor = System.Drawing.SystemColors.GrayText;
      this.cmbDestinationValue.DisplayLayout.GroupByBox.PromptAppearance = appearance12;
      this.cmbDestinationValue.DisplayLayout.MaxColScrollRegions = 1;
      this.cmbDestinationValue.DisplayLayout.MaxRowScrollRegions = 1;
      appearance13.BackColor = System.Drawing.SystemColors.Window;
      appearance13.ForeColor = System.Drawing.SystemColors.ControlText;
      this.cmbDestinationValue.DisplayLayout.Override.ActiveCellAppearance = appearance13;
      appearance14.BackColor = System.Drawing.SystemColors.Highlight;
      appearance14.ForeColor = System.Drawing.SystemColors.HighlightText;
      this.cmbDestinationValue.DisplayLayout.Override.ActiveRowAppearance = appearance14;
      this.cmbDestinationValue.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
      this.cmbDestinationValue.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
      appearance15.BackColor = System.Drawing.SystemColors.Window;
      this.cmbDestinationValue.DisplayLayout.Override.CardAreaAppearance = appearance15;
      appearance16.BorderColor = System.Drawing.Color.Silver;
      appearance16.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
      this.cmbDestinationValue.DisplayLayout.Override.CellAppearance = appearance16;
      this.cmbDestinationValue.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
      this.cmbDestinationValue.DisplayLayout.Override.CellPadding = 0;
      appearance17.BackColor = System.Drawing.SystemColors.Control;
      appearance17.BackColor2 = System.Drawing.SystemColors.ControlDark;
      appearance17.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
      appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
      appearance17.BorderColor = System.Drawing.SystemColors.Window;
      this.cmbDestinationValue.DisplayLayout.Override.GroupByRowAppearance = appearance17;
      appearance18.TextHAlignAsString = "Left";
      this.cmbDestinationValue.DisplayLayout.Override.HeaderAppearance = appearance18;
      this.cmbDestinationValue.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
      this.cmbDestinationValue.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
      appearance19.BackColor = System.Drawing.SystemColors.Window;
      appearance19.BorderColor = System.Drawing.Color.Silver;
      this.cmbDestinationValue.DisplayLayout.Override.RowAppearance = appearance19;
      this.cmbDestinationValue.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
      appearance20.BackColor = System.Drawing.SystemColors.ControlLight;
      this.cmbDestinationValue.DisplayLayout.Override.TemplateAddRowAppearance = appearance20;
      this.cmbDestinationValue.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
      this.cmbDestinationValue.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
      this.cmbDestinationValue.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
      this.cmbDestinationValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.ScenicRibbon;
      this.cmbDestinationValue.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.cmbDestinationValue.Location = new System.Drawing.Point(24, 19);
      this.cmbDestinationValue.Name = "cmbDestinationValue";
      this.cmbDestinationValue.Size = new System.Drawing.Size(756, 25);
      this.cmbDestinationValue.TabIndex = 3;
      this.cmbDestinationValue.Text = "ultraCombo1";
      this.cmbDestinationValue.ValueChanged += new System.EventHandler(this.cmbDestinationValue_ValueChanged);
      // 
      // lblDestinationTitle
      // 
      this.lblDestinationTitle.Dock = System.Windows.Forms.DockStyle.Top;
      this.lblDestinationTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblDestinationTitle.Location = new System.Drawing.Point(24, 0);
      this.lblDestinationTitle.Name = "lblDestinationTitle";
      this.lblDestinationTitle.Size = new System.Drawing.Size(756, 16);
      this.lblDestinationTitle.TabIndex = 2;
      this.lblDestinationTitle.Text = "instructions";
      // 
      // lblDestinationNumber
      // 
      appearance21.FontData.BoldAsString = "True";
      appearance21.FontData.SizeInPoints = 20F;
      appearance21.ForeColor = System.Drawing.Color.SteelBlue;
      appearance21.ForeColorDisabled = System.Drawing.Color.LightSteelBlue;
      appearance21.TextHAlignAsString = "Center";
      appearance21.TextVAlignAsString = "Middle";
      this.lblDestinationNumber.Appearance = appearance21;
      this.lblDestinationNumber.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
      this.lblDestinationNumber.Dock = System.Windows.Forms.DockStyle.Left;
      this.lblDestinationNumber.Location = new System.Drawing.Point(0, 0);
      this.lblDestinationNumber.Name = "lblDestinationNumber";
      this.lblDestinationNumber.Size = new System.Drawing.Size(24, 44);
      this.lblDestinationNumber.TabIndex = 0;
      this.lblDestinationNumber.Text = "3";
      // 
      // TestFileSendPopup
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.grpDestination);
      this.Controls.Add(this.grpCount);
      this.Controls.Add(this.grpSourceFile);
      this.Name = "TestFileSendPopup";
      this.Size = new System.Drawing.Size(786, 150);
      this.grpSourceFile.ClientArea.ResumeLayout(false);
      this.grpSourceFile.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.txtSourceFileValue)).EndInit();
      this.grpCount.ClientArea.ResumeLayout(false);
      this.grpCount.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.txtCountValue)).EndInit();
      this.grpDestination.ClientArea.ResumeLayout(false);
      this.grpDestination.ClientArea.PerformLayout();
      this.grpDestination.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.cmbDestinationValue)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private Infragistics.Win.Misc.UltraPanel grpSourceFile;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSourceFileValue;
    private Infragistics.Win.Misc.UltraButton cmdSourceFileFind;
    private Infragistics.Win.Misc.UltraLabel lblSourceFileNumber;
    private Infragistics.Win.Misc.UltraPanel grpCount;
    private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCountValue;
    private Infragistics.Win.Misc.UltraLabel lblCountTitle;
    private Infragistics.Win.Misc.UltraLabel lblCountNumber;
    private Infragistics.Win.Misc.UltraPanel grpDestination;
    private Infragistics.Win.UltraWinGrid.UltraCombo cmbDestinationValue;
    private Infragistics.Win.Misc.UltraLabel lblDestinationTitle;
    private Infragistics.Win.Misc.UltraLabel lblDestinationNumber;
    private Infragistics.Win.Misc.UltraLabel lblSourceFileTitle;
  }
}
