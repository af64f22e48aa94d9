namespace GigaTouch.PopupScreen
{
	partial class ExportPackageBuildPopup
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportPackageBuildPopup));
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
			this.lblImportFormat = new Infragistics.Win.Misc.UltraLabel();
			this.lblImportFormatTitle = new Infragistics.Win.Misc.UltraLabel();
			this.cmbExportFormat = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.lblExportFormatTitle = new Infragistics.Win.Misc.UltraLabel();
			this.lblImportContentTitle = new Infragistics.Win.Misc.UltraLabel();
			this.lblExportContentTitle = new Infragistics.Win.Misc.UltraLabel();
			this.picExportFirmware = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picImportFirmware = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picExportPlanogram = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picImportPlanogram = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picExportDatabase = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picImportDatabase = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picExportSetup = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picImportSetup = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picExportPlaylist = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picImportPlaylist = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picExportMMI = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picImportMMI = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picExportFormat = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picImportFormat = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.picArrow = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.lblNoExportFormat = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.cmbExportFormat)).BeginInit();
			this.SuspendLayout();
			// 
			// lblInstructions
			// 
			appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
			appearance1.TextHAlignAsString = "Left";
			appearance1.TextVAlignAsString = "Middle";
			this.lblInstructions.Appearance = appearance1;
			this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblInstructions.Location = new System.Drawing.Point(2, 2);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(516, 32);
			this.lblInstructions.TabIndex = 4;
			this.lblInstructions.Text = "value";
			// 
			// lblImportFormat
			// 
			appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
			appearance2.TextVAlignAsString = "Middle";
			this.lblImportFormat.Appearance = appearance2;
			this.lblImportFormat.Location = new System.Drawing.Point(51, 66);
			this.lblImportFormat.Margin = new System.Windows.Forms.Padding(0);
			this.lblImportFormat.Name = "lblImportFormat";
			this.lblImportFormat.Size = new System.Drawing.Size(194, 43);
			this.lblImportFormat.TabIndex = 6;
			this.lblImportFormat.Text = "Inport format";
			this.lblImportFormat.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			// 
			// lblImportFormatTitle
			// 
			appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
			appearance3.TextHAlignAsString = "Center";
			appearance3.TextVAlignAsString = "Bottom";
			this.lblImportFormatTitle.Appearance = appearance3;
			this.lblImportFormatTitle.Location = new System.Drawing.Point(5, 43);
			this.lblImportFormatTitle.Name = "lblImportFormatTitle";
			this.lblImportFormatTitle.Size = new System.Drawing.Size(240, 20);
			this.lblImportFormatTitle.TabIndex = 0;
			this.lblImportFormatTitle.Text = "Inport format:";
			this.lblImportFormatTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			// 
			// cmbExportFormat
			// 
			this.cmbExportFormat.AutoSize = false;
			this.cmbExportFormat.CheckedListSettings.ItemCheckArea = Infragistics.Win.ItemCheckArea.Item;
			this.cmbExportFormat.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.cmbExportFormat.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2013;
			this.cmbExportFormat.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
			this.cmbExportFormat.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.DisplayTextAndPicture;
			this.cmbExportFormat.LimitToList = true;
			this.cmbExportFormat.Location = new System.Drawing.Point(272, 69);
			this.cmbExportFormat.Name = "cmbExportFormat";
			this.cmbExportFormat.Size = new System.Drawing.Size(194, 40);
			this.cmbExportFormat.TabIndex = 2;
			this.cmbExportFormat.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			this.cmbExportFormat.ValueChanged += new System.EventHandler(this.cmbExportFormat_ValueChanged);
			// 
			// lblExportFormatTitle
			// 
			appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
			appearance4.TextHAlignAsString = "Center";
			appearance4.TextVAlignAsString = "Bottom";
			this.lblExportFormatTitle.Appearance = appearance4;
			this.lblExportFormatTitle.Location = new System.Drawing.Point(272, 43);
			this.lblExportFormatTitle.Name = "lblExportFormatTitle";
			this.lblExportFormatTitle.Size = new System.Drawing.Size(240, 20);
			this.lblExportFormatTitle.TabIndex = 0;
			this.lblExportFormatTitle.Text = "Export format:";
			this.lblExportFormatTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			// 
			// lblImportContentTitle
			// 
			appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
			appearance5.TextHAlignAsString = "Center";
			appearance5.TextVAlignAsString = "Bottom";
			this.lblImportContentTitle.Appearance = appearance5;
			this.lblImportContentTitle.Location = new System.Drawing.Point(5, 115);
			this.lblImportContentTitle.Name = "lblImportContentTitle";
			this.lblImportContentTitle.Size = new System.Drawing.Size(240, 20);
			this.lblImportContentTitle.TabIndex = 19;
			this.lblImportContentTitle.Text = "Inport content:";
			this.lblImportContentTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			// 
			// lblExportContentTitle
			// 
			appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
			appearance6.TextHAlignAsString = "Center";
			appearance6.TextVAlignAsString = "Bottom";
			this.lblExportContentTitle.Appearance = appearance6;
			this.lblExportContentTitle.Location = new System.Drawing.Point(275, 115);
			this.lblExportContentTitle.Name = "lblExportContentTitle";
			this.lblExportContentTitle.Size = new System.Drawing.Size(240, 20);
			this.lblExportContentTitle.TabIndex = 0;
			this.lblExportContentTitle.Text = "Export content:";
			this.lblExportContentTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			// 
			// picExportFirmware
			// 
			this.picExportFirmware.BorderShadowColor = System.Drawing.Color.Empty;
			this.picExportFirmware.Image = resources.GetObject("picExportFirmware.Image");
			this.picExportFirmware.Location = new System.Drawing.Point(482, 141);
			this.picExportFirmware.Name = "picExportFirmware";
			this.picExportFirmware.Size = new System.Drawing.Size(30, 30);
			this.picExportFirmware.TabIndex = 18;
			// 
			// picImportFirmware
			// 
			this.picImportFirmware.BorderShadowColor = System.Drawing.Color.Empty;
			this.picImportFirmware.Image = resources.GetObject("picImportFirmware.Image");
			this.picImportFirmware.Location = new System.Drawing.Point(188, 141);
			this.picImportFirmware.Name = "picImportFirmware";
			this.picImportFirmware.Size = new System.Drawing.Size(30, 30);
			this.picImportFirmware.TabIndex = 18;
			// 
			// picExportPlanogram
			// 
			this.picExportPlanogram.BorderShadowColor = System.Drawing.Color.Empty;
			this.picExportPlanogram.Image = resources.GetObject("picExportPlanogram.Image");
			this.picExportPlanogram.Location = new System.Drawing.Point(446, 141);
			this.picExportPlanogram.Name = "picExportPlanogram";
			this.picExportPlanogram.Size = new System.Drawing.Size(30, 30);
			this.picExportPlanogram.TabIndex = 17;
			// 
			// picImportPlanogram
			// 
			this.picImportPlanogram.BorderShadowColor = System.Drawing.Color.Empty;
			this.picImportPlanogram.Image = resources.GetObject("picImportPlanogram.Image");
			this.picImportPlanogram.Location = new System.Drawing.Point(152, 141);
			this.picImportPlanogram.Name = "picImportPlanogram";
			this.picImportPlanogram.Size = new System.Drawing.Size(30, 30);
			this.picImportPlanogram.TabIndex = 17;
			// 
			// picExportDatabase
			// 
			this.picExportDatabase.BorderShadowColor = System.Drawing.Color.Empty;
			this.picExportDatabase.Image = resources.GetObject("picExportDatabase.Image");
			this.picExportDatabase.Location = new System.Drawing.Point(410, 141);
			this.picExportDatabase.Name = "picExportDatabase";
			this.picExportDatabase.Size = new System.Drawing.Size(30, 30);
			this.picExportDatabase.TabIndex = 16;
			// 
			// picImportDatabase
			// 
			this.picImportDatabase.BorderShadowColor = System.Drawing.Color.Empty;
			this.picImportDatabase.Image = resources.GetObject("picImportDatabase.Image");
			this.picImportDatabase.Location = new System.Drawing.Point(116, 141);
			this.picImportDatabase.Name = "picImportDatabase";
			this.picImportDatabase.Size = new System.Drawing.Size(30, 30);
			this.picImportDatabase.TabIndex = 16;
			// 
			// picExportSetup
			// 
			this.picExportSetup.BorderShadowColor = System.Drawing.Color.Empty;
			this.picExportSetup.Image = resources.GetObject("picExportSetup.Image");
			this.picExportSetup.Location = new System.Drawing.Point(374, 141);
			this.picExportSetup.Name = "picExportSetup";
			this.picExportSetup.Size = new System.Drawing.Size(30, 30);
			this.picExportSetup.TabIndex = 15;
			// 
			// picImportSetup
			// 
			this.picImportSetup.BorderShadowColor = System.Drawing.Color.Empty;
			this.picImportSetup.Image = resources.GetObject("picImportSetup.Image");
			this.picImportSetup.Location = new System.Drawing.Point(80, 141);
			this.picImportSetup.Name = "picImportSetup";
			this.picImportSetup.Size = new System.Drawing.Size(30, 30);
			this.picImportSetup.TabIndex = 15;
			// 
			// picExportPlaylist
			// 
			this.picExportPlaylist.BorderShadowColor = System.Drawing.Color.Empty;
			this.picExportPlaylist.Image = resources.GetObject("picExportPlaylist.Image");
			this.picExportPlaylist.Location = new System.Drawing.Point(338, 141);
			this.picExportPlaylist.Name = "picExportPlaylist";
			this.picExportPlaylist.Size = new System.Drawing.Size(30, 30);
			this.picExportPlaylist.TabIndex = 14;
			// 
			// picImportPlaylist
			// 
			this.picImportPlaylist.BorderShadowColor = System.Drawing.Color.Empty;
			this.picImportPlaylist.Image = resources.GetObject("picImportPlaylist.Image");
			this.picImportPlaylist.Location = new System.Drawing.Point(44, 141);
			this.picImportPlaylist.Name = "picImportPlaylist";
			this.picImportPlaylist.Size = new System.Drawing.Size(30, 30);
			this.picImportPlaylist.TabIndex = 14;
			// 
			// picExportMMI
			// 
			this.picExportMMI.BorderShadowColor = System.Drawing.Color.Empty;
			this.picExportMMI.Image = resources.GetObject("picExportMMI.Image");
			this.picExportMMI.Location = new System.Drawing.Point(302, 141);
			this.picExportMMI.Name = "picExportMMI";
			this.picExportMMI.Size = new System.Drawing.Size(30, 30);
			this.picExportMMI.TabIndex = 13;
			// 
			// picImportMMI
			// 
			this.picImportMMI.BorderShadowColor = System.Drawing.Color.Empty;
			this.picImportMMI.Image = resources.GetObject("picImportMMI.Image");
			this.picImportMMI.Location = new System.Drawing.Point(8, 141);
			this.picImportMMI.Name = "picImportMMI";
			this.picImportMMI.Size = new System.Drawing.Size(30, 30);
			this.picImportMMI.TabIndex = 13;
			// 
			// picExportFormat
			// 
			this.picExportFormat.BorderShadowColor = System.Drawing.Color.Empty;
			this.picExportFormat.Image = resources.GetObject("picExportFormat.Image");
			this.picExportFormat.Location = new System.Drawing.Point(472, 69);
			this.picExportFormat.Name = "picExportFormat";
			this.picExportFormat.Size = new System.Drawing.Size(40, 40);
			this.picExportFormat.TabIndex = 12;
			// 
			// picImportFormat
			// 
			this.picImportFormat.BorderShadowColor = System.Drawing.Color.Empty;
			this.picImportFormat.Image = resources.GetObject("picImportFormat.Image");
			this.picImportFormat.Location = new System.Drawing.Point(5, 69);
			this.picImportFormat.Name = "picImportFormat";
			this.picImportFormat.Size = new System.Drawing.Size(40, 40);
			this.picImportFormat.TabIndex = 11;
			// 
			// picArrow
			// 
			appearance7.BackColor = System.Drawing.Color.DarkGray;
			appearance7.BackColor2 = System.Drawing.Color.Transparent;
			appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.VerticalBump;
			this.picArrow.Appearance = appearance7;
			this.picArrow.BorderShadowColor = System.Drawing.Color.Empty;
			this.picArrow.Image = resources.GetObject("picArrow.Image");
			this.picArrow.Location = new System.Drawing.Point(245, 40);
			this.picArrow.Margin = new System.Windows.Forms.Padding(0);
			this.picArrow.Name = "picArrow";
			this.picArrow.Size = new System.Drawing.Size(24, 131);
			this.picArrow.TabIndex = 10;
			this.picArrow.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			// 
			// lblNoExportFormat
			// 
			appearance8.ForeColor = System.Drawing.Color.MidnightBlue;
			appearance8.TextHAlignAsString = "Center";
			appearance8.TextVAlignAsString = "Bottom";
			this.lblNoExportFormat.Appearance = appearance8;
			this.lblNoExportFormat.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblNoExportFormat.Location = new System.Drawing.Point(2, 178);
			this.lblNoExportFormat.Name = "lblNoExportFormat";
			this.lblNoExportFormat.Size = new System.Drawing.Size(516, 20);
			this.lblNoExportFormat.TabIndex = 20;
			this.lblNoExportFormat.Text = "Nessun formato di esportazione disponibile (database non valido)";
			this.lblNoExportFormat.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
			// 
			// ExportPackageBuildPopup
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.Controls.Add(this.lblNoExportFormat);
			this.Controls.Add(this.lblImportContentTitle);
			this.Controls.Add(this.picExportFirmware);
			this.Controls.Add(this.picImportFirmware);
			this.Controls.Add(this.picExportPlanogram);
			this.Controls.Add(this.picImportPlanogram);
			this.Controls.Add(this.picExportDatabase);
			this.Controls.Add(this.picImportDatabase);
			this.Controls.Add(this.picExportSetup);
			this.Controls.Add(this.picImportSetup);
			this.Controls.Add(this.picExportPlaylist);
			this.Controls.Add(this.picImportPlaylist);
			this.Controls.Add(this.picExportMMI);
			this.Controls.Add(this.picImportMMI);
			this.Controls.Add(this.picExportFormat);
			this.Controls.Add(this.picImportFormat);
			this.Controls.Add(this.picArrow);
			this.Controls.Add(this.lblExportContentTitle);
			this.Controls.Add(this.lblExportFormatTitle);
			this.Controls.Add(this.cmbExportFormat);
			this.Controls.Add(this.lblImportFormat);
			this.Controls.Add(this.lblImportFormatTitle);
			this.Controls.Add(this.lblInstructions);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "ExportPackageBuildPopup";
			this.Padding = new System.Windows.Forms.Padding(2);
			this.Size = new System.Drawing.Size(520, 200);
			((System.ComponentModel.ISupportInitialize)(this.cmbExportFormat)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private Infragistics.Win.Misc.UltraLabel lblInstructions;
		private Infragistics.Win.Misc.UltraLabel lblImportFormat;
		private Infragistics.Win.Misc.UltraLabel lblImportFormatTitle;
		private Infragistics.Win.UltraWinGrid.UltraCombo cmbExportFormat;
		private Infragistics.Win.Misc.UltraLabel lblExportFormatTitle;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picArrow;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picImportFormat;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picExportFormat;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picImportMMI;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picImportPlaylist;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picImportSetup;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picImportDatabase;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picImportPlanogram;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picImportFirmware;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picExportMMI;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picExportPlaylist;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picExportSetup;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picExportDatabase;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picExportPlanogram;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picExportFirmware;
		private Infragistics.Win.Misc.UltraLabel lblImportContentTitle;
		private Infragistics.Win.Misc.UltraLabel lblExportContentTitle;
		private Infragistics.Win.Misc.UltraLabel lblNoExportFormat;
	}
}
