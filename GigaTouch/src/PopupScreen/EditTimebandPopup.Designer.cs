using System.Windows;
using System.Windows.Controls;
namespace GigaTouch.PopupScreen
{
	partial class EditTimebandPopup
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
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTimebandPopup));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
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
            this.grpSunday = new Infragistics.Win.Misc.UltraPanel();
            this.chkSunday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpSaturday = new Infragistics.Win.Misc.UltraPanel();
            this.chkSaturday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpFriday = new Infragistics.Win.Misc.UltraPanel();
            this.chkFriday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpThursday = new Infragistics.Win.Misc.UltraPanel();
            this.chkThursday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpWednesday = new Infragistics.Win.Misc.UltraPanel();
            this.chkWednesday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpTuesday = new Infragistics.Win.Misc.UltraPanel();
            this.chkTuesday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpMonday = new Infragistics.Win.Misc.UltraPanel();
            this.chkMonday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpEndMinutes = new Infragistics.Win.Misc.UltraPanel();
            this.cmbEndMinutes = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblEndMinutes = new Infragistics.Win.Misc.UltraLabel();
            this.grpEndHour = new Infragistics.Win.Misc.UltraPanel();
            this.cmbEndHour = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblEndHour = new Infragistics.Win.Misc.UltraLabel();
            this.grpStartMinutes = new Infragistics.Win.Misc.UltraPanel();
            this.cmbStartMinutes = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblStartMinutes = new Infragistics.Win.Misc.UltraLabel();
            this.grpStartHour = new Infragistics.Win.Misc.UltraPanel();
            this.cmbStartHour = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblStartHour = new Infragistics.Win.Misc.UltraLabel();
            this.grpTimeBandId = new Infragistics.Win.Misc.UltraPanel();
            this.cmbTimeBandId = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblTimeBandId = new Infragistics.Win.Misc.UltraLabel();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.grpBack = new Infragistics.Win.Misc.UltraPanel();
            this.grpReferences = new Infragistics.Win.Misc.UltraPanel();
            this.grdReferences = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblReferences = new Infragistics.Win.Misc.UltraLabel();
            this.grpSunday.ClientArea.SuspendLayout();
            this.grpSunday.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSunday)).BeginInit();
            this.grpSaturday.ClientArea.SuspendLayout();
            this.grpSaturday.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkSaturday)).BeginInit();
            this.grpFriday.ClientArea.SuspendLayout();
            this.grpFriday.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFriday)).BeginInit();
            this.grpThursday.ClientArea.SuspendLayout();
            this.grpThursday.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkThursday)).BeginInit();
            this.grpWednesday.ClientArea.SuspendLayout();
            this.grpWednesday.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkWednesday)).BeginInit();
            this.grpTuesday.ClientArea.SuspendLayout();
            this.grpTuesday.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkTuesday)).BeginInit();
            this.grpMonday.ClientArea.SuspendLayout();
            this.grpMonday.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonday)).BeginInit();
            this.grpEndMinutes.ClientArea.SuspendLayout();
            this.grpEndMinutes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEndMinutes)).BeginInit();
            this.grpEndHour.ClientArea.SuspendLayout();
            this.grpEndHour.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEndHour)).BeginInit();
            this.grpStartMinutes.ClientArea.SuspendLayout();
            this.grpStartMinutes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStartMinutes)).BeginInit();
            this.grpStartHour.ClientArea.SuspendLayout();
            this.grpStartHour.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStartHour)).BeginInit();
            this.grpTimeBandId.ClientArea.SuspendLayout();
            this.grpTimeBandId.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimeBandId)).BeginInit();
            this.grpBack.ClientArea.SuspendLayout();
            this.grpBack.SuspendLayout();
            this.grpReferences.ClientArea.SuspendLayout();
            this.grpReferences.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdReferences)).BeginInit();
            this.SuspendLayout();
            // 
            // grpSunday
            // 
            // 
            // grpSunday.ClientArea
            // 
            this.grpSunday.ClientArea.Controls.Add(this.chkSunday);
            this.grpSunday.Enabled = false;
            this.grpSunday.Location = new System.Drawing.Point(6, 413);
            this.grpSunday.Name = "grpSunday";
            this.grpSunday.Size = new System.Drawing.Size(100, 30);
            this.grpSunday.TabIndex = 45;
            // 
            // chkSunday
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextHAlignAsString = "Right";
            appearance3.TextVAlignAsString = "Middle";
            this.chkSunday.Appearance = appearance3;
            this.chkSunday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSunday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkSunday.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkSunday.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkSunday.Location = new System.Drawing.Point(0, 0);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Size = new System.Drawing.Size(100, 30);
            this.chkSunday.TabIndex = 0;
            this.chkSunday.Text = "Sunday";
            this.chkSunday.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpSaturday
            // 
            // 
            // grpSaturday.ClientArea
            // 
            this.grpSaturday.ClientArea.Controls.Add(this.chkSaturday);
            this.grpSaturday.Enabled = false;
            this.grpSaturday.Location = new System.Drawing.Point(6, 377);
            this.grpSaturday.Name = "grpSaturday";
            this.grpSaturday.Size = new System.Drawing.Size(100, 30);
            this.grpSaturday.TabIndex = 44;
            // 
            // chkSaturday
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextHAlignAsString = "Right";
            appearance1.TextVAlignAsString = "Middle";
            this.chkSaturday.Appearance = appearance1;
            this.chkSaturday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkSaturday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkSaturday.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkSaturday.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkSaturday.Location = new System.Drawing.Point(0, 0);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Size = new System.Drawing.Size(100, 30);
            this.chkSaturday.TabIndex = 0;
            this.chkSaturday.Text = "Saturday";
            this.chkSaturday.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpFriday
            // 
            // 
            // grpFriday.ClientArea
            // 
            this.grpFriday.ClientArea.Controls.Add(this.chkFriday);
            this.grpFriday.Enabled = false;
            this.grpFriday.Location = new System.Drawing.Point(6, 341);
            this.grpFriday.Name = "grpFriday";
            this.grpFriday.Size = new System.Drawing.Size(100, 30);
            this.grpFriday.TabIndex = 43;
            // 
            // chkFriday
            // 
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextHAlignAsString = "Right";
            appearance2.TextVAlignAsString = "Middle";
            this.chkFriday.Appearance = appearance2;
            this.chkFriday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkFriday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkFriday.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkFriday.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkFriday.Location = new System.Drawing.Point(0, 0);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Size = new System.Drawing.Size(100, 30);
            this.chkFriday.TabIndex = 0;
            this.chkFriday.Text = "Friday";
            this.chkFriday.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpThursday
            // 
            // 
            // grpThursday.ClientArea
            // 
            this.grpThursday.ClientArea.Controls.Add(this.chkThursday);
            this.grpThursday.Enabled = false;
            this.grpThursday.Location = new System.Drawing.Point(6, 305);
            this.grpThursday.Name = "grpThursday";
            this.grpThursday.Size = new System.Drawing.Size(100, 30);
            this.grpThursday.TabIndex = 42;
            // 
            // chkThursday
            // 
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Right";
            appearance4.TextVAlignAsString = "Middle";
            this.chkThursday.Appearance = appearance4;
            this.chkThursday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkThursday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkThursday.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkThursday.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkThursday.Location = new System.Drawing.Point(0, 0);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Size = new System.Drawing.Size(100, 30);
            this.chkThursday.TabIndex = 0;
            this.chkThursday.Text = "Thurday";
            this.chkThursday.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpWednesday
            // 
            // 
            // grpWednesday.ClientArea
            // 
            this.grpWednesday.ClientArea.Controls.Add(this.chkWednesday);
            this.grpWednesday.Enabled = false;
            this.grpWednesday.Location = new System.Drawing.Point(6, 269);
            this.grpWednesday.Name = "grpWednesday";
            this.grpWednesday.Size = new System.Drawing.Size(100, 30);
            this.grpWednesday.TabIndex = 41;
            // 
            // chkWednesday
            // 
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Right";
            appearance5.TextVAlignAsString = "Middle";
            this.chkWednesday.Appearance = appearance5;
            this.chkWednesday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkWednesday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkWednesday.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkWednesday.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkWednesday.Location = new System.Drawing.Point(0, 0);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Size = new System.Drawing.Size(100, 30);
            this.chkWednesday.TabIndex = 0;
            this.chkWednesday.Text = "Wednesday";
            this.chkWednesday.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpTuesday
            // 
            // 
            // grpTuesday.ClientArea
            // 
            this.grpTuesday.ClientArea.Controls.Add(this.chkTuesday);
            this.grpTuesday.Enabled = false;
            this.grpTuesday.Location = new System.Drawing.Point(6, 233);
            this.grpTuesday.Name = "grpTuesday";
            this.grpTuesday.Size = new System.Drawing.Size(100, 30);
            this.grpTuesday.TabIndex = 40;
            // 
            // chkTuesday
            // 
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.TextHAlignAsString = "Right";
            appearance6.TextVAlignAsString = "Middle";
            this.chkTuesday.Appearance = appearance6;
            this.chkTuesday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkTuesday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkTuesday.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkTuesday.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkTuesday.Location = new System.Drawing.Point(0, 0);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Size = new System.Drawing.Size(100, 30);
            this.chkTuesday.TabIndex = 0;
            this.chkTuesday.Text = "Tuesday";
            this.chkTuesday.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpMonday
            // 
            // 
            // grpMonday.ClientArea
            // 
            this.grpMonday.ClientArea.Controls.Add(this.chkMonday);
            this.grpMonday.Enabled = false;
            this.grpMonday.Location = new System.Drawing.Point(6, 197);
            this.grpMonday.Name = "grpMonday";
            this.grpMonday.Size = new System.Drawing.Size(100, 30);
            this.grpMonday.TabIndex = 39;
            // 
            // chkMonday
            // 
            appearance7.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance7.TextHAlignAsString = "Right";
            appearance7.TextVAlignAsString = "Middle";
            this.chkMonday.Appearance = appearance7;
            this.chkMonday.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMonday.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkMonday.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkMonday.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkMonday.Location = new System.Drawing.Point(0, 0);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Size = new System.Drawing.Size(100, 30);
            this.chkMonday.TabIndex = 0;
            this.chkMonday.Text = "Monday";
            this.chkMonday.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpEndMinutes
            // 
            // 
            // grpEndMinutes.ClientArea
            // 
            this.grpEndMinutes.ClientArea.Controls.Add(this.cmbEndMinutes);
            this.grpEndMinutes.ClientArea.Controls.Add(this.lblEndMinutes);
            this.grpEndMinutes.Location = new System.Drawing.Point(6, 167);
            this.grpEndMinutes.Name = "grpEndMinutes";
            this.grpEndMinutes.Size = new System.Drawing.Size(164, 24);
            this.grpEndMinutes.TabIndex = 38;
            // 
            // cmbEndMinutes
            // 
            this.cmbEndMinutes.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAllState;
            this.cmbEndMinutes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbEndMinutes.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEndMinutes.LimitToList = true;
            this.cmbEndMinutes.Location = new System.Drawing.Point(75, 0);
            this.cmbEndMinutes.Name = "cmbEndMinutes";
            this.cmbEndMinutes.Size = new System.Drawing.Size(89, 24);
            this.cmbEndMinutes.TabIndex = 1;
            this.cmbEndMinutes.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblEndMinutes
            // 
            appearance8.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance8.TextHAlignAsString = "Right";
            appearance8.TextVAlignAsString = "Middle";
            this.lblEndMinutes.Appearance = appearance8;
            this.lblEndMinutes.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblEndMinutes.Location = new System.Drawing.Point(0, 0);
            this.lblEndMinutes.Name = "lblEndMinutes";
            this.lblEndMinutes.Size = new System.Drawing.Size(75, 24);
            this.lblEndMinutes.TabIndex = 0;
            this.lblEndMinutes.Text = "End minutes";
            this.lblEndMinutes.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpEndHour
            // 
            // 
            // grpEndHour.ClientArea
            // 
            this.grpEndHour.ClientArea.Controls.Add(this.cmbEndHour);
            this.grpEndHour.ClientArea.Controls.Add(this.lblEndHour);
            this.grpEndHour.Location = new System.Drawing.Point(6, 137);
            this.grpEndHour.Name = "grpEndHour";
            this.grpEndHour.Size = new System.Drawing.Size(164, 24);
            this.grpEndHour.TabIndex = 37;
            // 
            // cmbEndHour
            // 
            this.cmbEndHour.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAllState;
            this.cmbEndHour.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbEndHour.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbEndHour.LimitToList = true;
            this.cmbEndHour.Location = new System.Drawing.Point(75, 0);
            this.cmbEndHour.Name = "cmbEndHour";
            this.cmbEndHour.Size = new System.Drawing.Size(89, 24);
            this.cmbEndHour.TabIndex = 1;
            this.cmbEndHour.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblEndHour
            // 
            appearance9.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance9.TextHAlignAsString = "Right";
            appearance9.TextVAlignAsString = "Middle";
            this.lblEndHour.Appearance = appearance9;
            this.lblEndHour.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblEndHour.Location = new System.Drawing.Point(0, 0);
            this.lblEndHour.Name = "lblEndHour";
            this.lblEndHour.Size = new System.Drawing.Size(75, 24);
            this.lblEndHour.TabIndex = 0;
            this.lblEndHour.Text = "End hour";
            this.lblEndHour.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpStartMinutes
            // 
            // 
            // grpStartMinutes.ClientArea
            // 
            this.grpStartMinutes.ClientArea.Controls.Add(this.cmbStartMinutes);
            this.grpStartMinutes.ClientArea.Controls.Add(this.lblStartMinutes);
            this.grpStartMinutes.Location = new System.Drawing.Point(6, 108);
            this.grpStartMinutes.Name = "grpStartMinutes";
            this.grpStartMinutes.Size = new System.Drawing.Size(164, 24);
            this.grpStartMinutes.TabIndex = 36;
            // 
            // cmbStartMinutes
            // 
            this.cmbStartMinutes.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAllState;
            this.cmbStartMinutes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbStartMinutes.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbStartMinutes.LimitToList = true;
            this.cmbStartMinutes.Location = new System.Drawing.Point(75, 0);
            this.cmbStartMinutes.Name = "cmbStartMinutes";
            this.cmbStartMinutes.Size = new System.Drawing.Size(89, 24);
            this.cmbStartMinutes.TabIndex = 1;
            this.cmbStartMinutes.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblStartMinutes
            // 
            appearance10.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance10.TextHAlignAsString = "Right";
            appearance10.TextVAlignAsString = "Middle";
            this.lblStartMinutes.Appearance = appearance10;
            this.lblStartMinutes.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStartMinutes.Location = new System.Drawing.Point(0, 0);
            this.lblStartMinutes.Name = "lblStartMinutes";
            this.lblStartMinutes.Size = new System.Drawing.Size(75, 24);
            this.lblStartMinutes.TabIndex = 0;
            this.lblStartMinutes.Text = "Start minutes";
            this.lblStartMinutes.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpStartHour
            // 
            // 
            // grpStartHour.ClientArea
            // 
            this.grpStartHour.ClientArea.Controls.Add(this.cmbStartHour);
            this.grpStartHour.ClientArea.Controls.Add(this.lblStartHour);
            this.grpStartHour.Location = new System.Drawing.Point(6, 78);
            this.grpStartHour.Name = "grpStartHour";
            this.grpStartHour.Size = new System.Drawing.Size(164, 24);
            this.grpStartHour.TabIndex = 35;
            // 
            // cmbStartHour
            // 
            this.cmbStartHour.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAllState;
            this.cmbStartHour.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbStartHour.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbStartHour.LimitToList = true;
            this.cmbStartHour.Location = new System.Drawing.Point(75, 0);
            this.cmbStartHour.Name = "cmbStartHour";
            this.cmbStartHour.Size = new System.Drawing.Size(89, 24);
            this.cmbStartHour.TabIndex = 1;
            this.cmbStartHour.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblStartHour
            // 
            appearance11.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance11.TextHAlignAsString = "Right";
            appearance11.TextVAlignAsString = "Middle";
            this.lblStartHour.Appearance = appearance11;
            this.lblStartHour.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStartHour.Location = new System.Drawing.Point(0, 0);
            this.lblStartHour.Name = "lblStartHour";
            this.lblStartHour.Size = new System.Drawing.Size(75, 24);
            this.lblStartHour.TabIndex = 0;
            this.lblStartHour.Text = "Start hour";
            this.lblStartHour.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpTimeBandId
            // 
            // 
            // grpTimeBandId.ClientArea
            // 
            this.grpTimeBandId.ClientArea.Controls.Add(this.cmbTimeBandId);
            this.grpTimeBandId.ClientArea.Controls.Add(this.lblTimeBandId);
            this.grpTimeBandId.Location = new System.Drawing.Point(6, 48);
            this.grpTimeBandId.Name = "grpTimeBandId";
            this.grpTimeBandId.Size = new System.Drawing.Size(474, 24);
            this.grpTimeBandId.TabIndex = 34;
            // 
            // cmbTimeBandId
            // 
            this.cmbTimeBandId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.StandardAllState;
            this.cmbTimeBandId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbTimeBandId.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbTimeBandId.LimitToList = true;
            this.cmbTimeBandId.Location = new System.Drawing.Point(75, 0);
            this.cmbTimeBandId.Name = "cmbTimeBandId";
            this.cmbTimeBandId.Size = new System.Drawing.Size(399, 24);
            this.cmbTimeBandId.TabIndex = 1;
            this.cmbTimeBandId.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbTimeBandId.ValueChanged += new System.EventHandler(this.cmbTimeBandId_ValueChanged);
            // 
            // lblTimeBandId
            // 
            appearance12.FontData.BoldAsString = "True";
            appearance12.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance12.TextHAlignAsString = "Right";
            appearance12.TextVAlignAsString = "Middle";
            this.lblTimeBandId.Appearance = appearance12;
            this.lblTimeBandId.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTimeBandId.Location = new System.Drawing.Point(0, 0);
            this.lblTimeBandId.Name = "lblTimeBandId";
            this.lblTimeBandId.Size = new System.Drawing.Size(75, 24);
            this.lblTimeBandId.TabIndex = 0;
            this.lblTimeBandId.Text = "Timeband Id";
            this.lblTimeBandId.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // lblInstructions
            // 
            appearance13.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance13.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance13;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Margin = new System.Windows.Forms.Padding(2);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Padding = new System.Drawing.Size(0, 2);
            this.lblInstructions.Size = new System.Drawing.Size(480, 43);
            this.lblInstructions.TabIndex = 2;
            this.lblInstructions.Text = "INSTRUCTIONS";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpBack
            // 
            appearance14.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpBack.Appearance = appearance14;
            // 
            // grpBack.ClientArea
            // 
            this.grpBack.ClientArea.Controls.Add(this.grpReferences);
            this.grpBack.ClientArea.Controls.Add(this.grpEndMinutes);
            this.grpBack.ClientArea.Controls.Add(this.grpSunday);
            this.grpBack.ClientArea.Controls.Add(this.grpEndHour);
            this.grpBack.ClientArea.Controls.Add(this.lblInstructions);
            this.grpBack.ClientArea.Controls.Add(this.grpStartMinutes);
            this.grpBack.ClientArea.Controls.Add(this.grpSaturday);
            this.grpBack.ClientArea.Controls.Add(this.grpStartHour);
            this.grpBack.ClientArea.Controls.Add(this.grpMonday);
            this.grpBack.ClientArea.Controls.Add(this.grpTimeBandId);
            this.grpBack.ClientArea.Controls.Add(this.grpFriday);
            this.grpBack.ClientArea.Controls.Add(this.grpTuesday);
            this.grpBack.ClientArea.Controls.Add(this.grpThursday);
            this.grpBack.ClientArea.Controls.Add(this.grpWednesday);
            this.grpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBack.Location = new System.Drawing.Point(0, 0);
            this.grpBack.Name = "grpBack";
            this.grpBack.Size = new System.Drawing.Size(480, 450);
            this.grpBack.TabIndex = 11;
            // 
            // grpReferences
            // 
            this.grpReferences.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // 
            // grpReferences.ClientArea
            // 
            this.grpReferences.ClientArea.Controls.Add(this.grdReferences);
            this.grpReferences.ClientArea.Controls.Add(this.lblReferences);
            this.grpReferences.Location = new System.Drawing.Point(176, 78);
            this.grpReferences.Name = "grpReferences";
            this.grpReferences.Size = new System.Drawing.Size(301, 365);
            this.grpReferences.TabIndex = 46;
            // 
            // grdReferences
            // 
            this.grdReferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdReferences.Location = new System.Drawing.Point(0, 24);
            this.grdReferences.Name = "grdReferences";
            this.grdReferences.Size = new System.Drawing.Size(295, 335);
            this.grdReferences.TabIndex = 2;
            this.grdReferences.Text = "ultraGrid1";
            // 
            // lblReferences
            // 
            appearance15.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance15.TextHAlignAsString = "Center";
            appearance15.TextVAlignAsString = "Middle";
            this.lblReferences.Appearance = appearance15;
            this.lblReferences.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblReferences.Location = new System.Drawing.Point(0, 0);
            this.lblReferences.Name = "lblReferences";
            this.lblReferences.Size = new System.Drawing.Size(295, 24);
            this.lblReferences.TabIndex = 1;
            this.lblReferences.Text = "End minutes";
            this.lblReferences.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // EditTimebandPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EditTimebandPopup";
            this.Size = new System.Drawing.Size(480, 450);
            this.grpSunday.ClientArea.ResumeLayout(false);
            this.grpSunday.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSunday)).EndInit();
            this.grpSaturday.ClientArea.ResumeLayout(false);
            this.grpSaturday.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkSaturday)).EndInit();
            this.grpFriday.ClientArea.ResumeLayout(false);
            this.grpFriday.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkFriday)).EndInit();
            this.grpThursday.ClientArea.ResumeLayout(false);
            this.grpThursday.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkThursday)).EndInit();
            this.grpWednesday.ClientArea.ResumeLayout(false);
            this.grpWednesday.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkWednesday)).EndInit();
            this.grpTuesday.ClientArea.ResumeLayout(false);
            this.grpTuesday.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkTuesday)).EndInit();
            this.grpMonday.ClientArea.ResumeLayout(false);
            this.grpMonday.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkMonday)).EndInit();
            this.grpEndMinutes.ClientArea.ResumeLayout(false);
            this.grpEndMinutes.ClientArea.PerformLayout();
            this.grpEndMinutes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbEndMinutes)).EndInit();
            this.grpEndHour.ClientArea.ResumeLayout(false);
            this.grpEndHour.ClientArea.PerformLayout();
            this.grpEndHour.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbEndHour)).EndInit();
            this.grpStartMinutes.ClientArea.ResumeLayout(false);
            this.grpStartMinutes.ClientArea.PerformLayout();
            this.grpStartMinutes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbStartMinutes)).EndInit();
            this.grpStartHour.ClientArea.ResumeLayout(false);
            this.grpStartHour.ClientArea.PerformLayout();
            this.grpStartHour.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbStartHour)).EndInit();
            this.grpTimeBandId.ClientArea.ResumeLayout(false);
            this.grpTimeBandId.ClientArea.PerformLayout();
            this.grpTimeBandId.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimeBandId)).EndInit();
            this.grpBack.ClientArea.ResumeLayout(false);
            this.grpBack.ResumeLayout(false);
            this.grpReferences.ClientArea.ResumeLayout(false);
            this.grpReferences.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdReferences)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

        private Infragistics.Win.Misc.UltraPanel grpSunday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSunday;
        private Infragistics.Win.Misc.UltraPanel grpSaturday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSaturday;
        private Infragistics.Win.Misc.UltraPanel grpFriday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkFriday;
        private Infragistics.Win.Misc.UltraPanel grpThursday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkThursday;
        private Infragistics.Win.Misc.UltraPanel grpWednesday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkWednesday;
        private Infragistics.Win.Misc.UltraPanel grpTuesday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkTuesday;
        private Infragistics.Win.Misc.UltraPanel grpMonday;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkMonday;
        private Infragistics.Win.Misc.UltraPanel grpEndMinutes;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbEndMinutes;
        private Infragistics.Win.Misc.UltraLabel lblEndMinutes;
        private Infragistics.Win.Misc.UltraPanel grpEndHour;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbEndHour;
        private Infragistics.Win.Misc.UltraLabel lblEndHour;
        private Infragistics.Win.Misc.UltraPanel grpStartMinutes;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbStartMinutes;
        private Infragistics.Win.Misc.UltraLabel lblStartMinutes;
        private Infragistics.Win.Misc.UltraPanel grpStartHour;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbStartHour;
        private Infragistics.Win.Misc.UltraLabel lblStartHour;
        private Infragistics.Win.Misc.UltraPanel grpTimeBandId;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbTimeBandId;
        private Infragistics.Win.Misc.UltraLabel lblTimeBandId;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.Misc.UltraPanel grpBack;
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraPanel grpReferences;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdReferences;
        private Infragistics.Win.Misc.UltraLabel lblReferences;
    }
}
