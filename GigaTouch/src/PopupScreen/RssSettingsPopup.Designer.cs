namespace GigaTouch.PopupScreen
{
    partial class RssSettingsPopup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RssSettingsPopup));
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.lblUrlTitle = new Infragistics.Win.Misc.UltraLabel();
            this.txtUrlValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblFeedTimeoutTitle = new Infragistics.Win.Misc.UltraLabel();
            this.trkFeedTimeout = new Infragistics.Win.UltraWinEditors.UltraTrackBar();
            this.lblFeedTimeoutUm = new Infragistics.Win.Misc.UltraLabel();
            this.lblItemTimeoutUm = new Infragistics.Win.Misc.UltraLabel();
            this.trkItemTimeout = new Infragistics.Win.UltraWinEditors.UltraTrackBar();
            this.lblItemTimeoutTitle = new Infragistics.Win.Misc.UltraLabel();
            this.cmdUrlTest = new Infragistics.Win.Misc.UltraButton();
            this.lstFeedExample = new System.Windows.Forms.ListBox();
            this.lblFeederExample = new Infragistics.Win.Misc.UltraLabel();
            this.txtFeedTimeout = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.txtItemTimeout = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblMaxItemTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.lblMinItemTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.lblMinFeedTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.lblMaxFeedTimeout = new Infragistics.Win.Misc.UltraLabel();
            this.optRssFeedMode = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            ((System.ComponentModel.ISupportInitialize)(this.txtUrlValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkFeedTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkItemTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFeedTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtItemTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optRssFeedMode)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextVAlignAsString = "Middle";
            this.lblTitle.Appearance = appearance1;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(496, 23);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "TITLE";
            this.lblTitle.UseAppStyling = false;
            this.lblTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblInstructions
            // 
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance2;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 23);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(496, 32);
            this.lblInstructions.TabIndex = 1;
            this.lblInstructions.Text = "INSTRUCTIONS";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblUrlTitle
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextVAlignAsString = "Bottom";
            this.lblUrlTitle.Appearance = appearance3;
            this.lblUrlTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUrlTitle.Location = new System.Drawing.Point(3, 209);
            this.lblUrlTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblUrlTitle.Name = "lblUrlTitle";
            this.lblUrlTitle.Size = new System.Drawing.Size(493, 23);
            this.lblUrlTitle.TabIndex = 2;
            this.lblUrlTitle.Text = "URL";
            this.lblUrlTitle.UseAppStyling = false;
            this.lblUrlTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // txtUrlValue
            // 
            this.txtUrlValue.AlwaysInEditMode = true;
            appearance4.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance4.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance4.ForeColor = System.Drawing.Color.SteelBlue;
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.txtUrlValue.Appearance = appearance4;
            this.txtUrlValue.AutoSize = false;
            this.txtUrlValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            this.txtUrlValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtUrlValue.Location = new System.Drawing.Point(3, 235);
            this.txtUrlValue.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.txtUrlValue.MaxLength = 256;
            this.txtUrlValue.Name = "txtUrlValue";
            this.txtUrlValue.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtUrlValue.Size = new System.Drawing.Size(371, 31);
            this.txtUrlValue.TabIndex = 5;
            this.txtUrlValue.Text = "VALUE VALUE";
            this.txtUrlValue.UseAppStyling = false;
            this.txtUrlValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtUrlValue.WordWrap = false;
            this.txtUrlValue.ValueChanged += new System.EventHandler(this.txtUrlValue_ValueChanged);
            // 
            // lblFeedTimeoutTitle
            // 
            this.lblFeedTimeoutTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextVAlignAsString = "Bottom";
            this.lblFeedTimeoutTitle.Appearance = appearance5;
            this.lblFeedTimeoutTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFeedTimeoutTitle.Location = new System.Drawing.Point(3, 87);
            this.lblFeedTimeoutTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblFeedTimeoutTitle.Name = "lblFeedTimeoutTitle";
            this.lblFeedTimeoutTitle.Size = new System.Drawing.Size(493, 23);
            this.lblFeedTimeoutTitle.TabIndex = 6;
            this.lblFeedTimeoutTitle.Text = "FEED REFRESH TIMEOUT";
            this.lblFeedTimeoutTitle.UseAppStyling = false;
            this.lblFeedTimeoutTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // trkFeedTimeout
            // 
            this.trkFeedTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trkFeedTimeout.LargeChange = 30;
            this.trkFeedTimeout.Location = new System.Drawing.Point(36, 113);
            this.trkFeedTimeout.MaxValue = 900;
            this.trkFeedTimeout.MinValue = 10;
            this.trkFeedTimeout.Name = "trkFeedTimeout";
            this.trkFeedTimeout.Size = new System.Drawing.Size(302, 31);
            this.trkFeedTimeout.SmallChange = 5;
            this.trkFeedTimeout.TabIndex = 7;
            this.trkFeedTimeout.TickmarkSettingsMajor.Visible = Infragistics.Win.DefaultableBoolean.True;
            this.trkFeedTimeout.TickmarkSettingsMinor.Extent = 2;
            this.trkFeedTimeout.TickmarkSettingsMinor.Visible = Infragistics.Win.DefaultableBoolean.True;
            this.trkFeedTimeout.Value = 10;
            this.trkFeedTimeout.ValueObject = 10;
            this.trkFeedTimeout.ValueChanged += new System.EventHandler(this.trkFeedTimeout_ValueChanged);
            // 
            // lblFeedTimeoutUm
            // 
            this.lblFeedTimeoutUm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.TextVAlignAsString = "Middle";
            this.lblFeedTimeoutUm.Appearance = appearance6;
            this.lblFeedTimeoutUm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFeedTimeoutUm.Location = new System.Drawing.Point(449, 113);
            this.lblFeedTimeoutUm.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblFeedTimeoutUm.Name = "lblFeedTimeoutUm";
            this.lblFeedTimeoutUm.Size = new System.Drawing.Size(41, 29);
            this.lblFeedTimeoutUm.TabIndex = 8;
            this.lblFeedTimeoutUm.Text = "Sec";
            this.lblFeedTimeoutUm.UseAppStyling = false;
            this.lblFeedTimeoutUm.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblItemTimeoutUm
            // 
            this.lblItemTimeoutUm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance7.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance7.TextVAlignAsString = "Middle";
            this.lblItemTimeoutUm.Appearance = appearance7;
            this.lblItemTimeoutUm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblItemTimeoutUm.Location = new System.Drawing.Point(449, 174);
            this.lblItemTimeoutUm.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblItemTimeoutUm.Name = "lblItemTimeoutUm";
            this.lblItemTimeoutUm.Size = new System.Drawing.Size(41, 29);
            this.lblItemTimeoutUm.TabIndex = 11;
            this.lblItemTimeoutUm.Text = "Sec";
            this.lblItemTimeoutUm.UseAppStyling = false;
            this.lblItemTimeoutUm.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // trkItemTimeout
            // 
            this.trkItemTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.trkItemTimeout.Location = new System.Drawing.Point(36, 174);
            this.trkItemTimeout.MaxValue = 100;
            this.trkItemTimeout.MinValue = 3;
            this.trkItemTimeout.Name = "trkItemTimeout";
            this.trkItemTimeout.Size = new System.Drawing.Size(302, 28);
            this.trkItemTimeout.TabIndex = 10;
            this.trkItemTimeout.TickmarkSettingsMajor.Visible = Infragistics.Win.DefaultableBoolean.False;
            this.trkItemTimeout.TickmarkSettingsMinor.Extent = 2;
            this.trkItemTimeout.TickmarkSettingsMinor.Visible = Infragistics.Win.DefaultableBoolean.True;
            this.trkItemTimeout.Value = 3;
            this.trkItemTimeout.ValueObject = 3;
            this.trkItemTimeout.ValueChanged += new System.EventHandler(this.trkItemTimeout_ValueChanged);
            // 
            // lblItemTimeoutTitle
            // 
            this.lblItemTimeoutTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance8.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance8.TextVAlignAsString = "Bottom";
            this.lblItemTimeoutTitle.Appearance = appearance8;
            this.lblItemTimeoutTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblItemTimeoutTitle.Location = new System.Drawing.Point(3, 148);
            this.lblItemTimeoutTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblItemTimeoutTitle.Name = "lblItemTimeoutTitle";
            this.lblItemTimeoutTitle.Size = new System.Drawing.Size(493, 23);
            this.lblItemTimeoutTitle.TabIndex = 9;
            this.lblItemTimeoutTitle.Text = "ITEM REFRESH TIMEOUT";
            this.lblItemTimeoutTitle.UseAppStyling = false;
            this.lblItemTimeoutTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmdUrlTest
            // 
            this.cmdUrlTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance9.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdUrlTest.Appearance = appearance9;
            this.cmdUrlTest.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdUrlTest.Location = new System.Drawing.Point(380, 235);
            this.cmdUrlTest.Name = "cmdUrlTest";
            this.cmdUrlTest.Size = new System.Drawing.Size(110, 31);
            this.cmdUrlTest.TabIndex = 13;
            this.cmdUrlTest.Text = "Test url";
            this.cmdUrlTest.Click += new System.EventHandler(this.cmdUrlTest_Click);
            // 
            // lstFeedExample
            // 
            this.lstFeedExample.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lstFeedExample.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lstFeedExample.FormattingEnabled = true;
            this.lstFeedExample.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5"});
            this.lstFeedExample.Location = new System.Drawing.Point(0, 291);
            this.lstFeedExample.Name = "lstFeedExample";
            this.lstFeedExample.Size = new System.Drawing.Size(496, 69);
            this.lstFeedExample.TabIndex = 14;
            // 
            // lblFeederExample
            // 
            appearance10.BackColor = System.Drawing.Color.Transparent;
            appearance10.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance10.TextVAlignAsString = "Bottom";
            this.lblFeederExample.Appearance = appearance10;
            this.lblFeederExample.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblFeederExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFeederExample.Location = new System.Drawing.Point(0, 268);
            this.lblFeederExample.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblFeederExample.Name = "lblFeederExample";
            this.lblFeederExample.Size = new System.Drawing.Size(496, 23);
            this.lblFeederExample.TabIndex = 2;
            this.lblFeederExample.Text = "FEEDER EXAMPLE";
            this.lblFeederExample.UseAppStyling = false;
            this.lblFeederExample.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // txtFeedTimeout
            // 
            this.txtFeedTimeout.AlwaysInEditMode = true;
            this.txtFeedTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance11.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance11.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance11.ForeColor = System.Drawing.Color.SteelBlue;
            appearance11.TextHAlignAsString = "Right";
            appearance11.TextVAlignAsString = "Middle";
            this.txtFeedTimeout.Appearance = appearance11;
            this.txtFeedTimeout.AutoSize = false;
            this.txtFeedTimeout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            this.txtFeedTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFeedTimeout.Location = new System.Drawing.Point(377, 113);
            this.txtFeedTimeout.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.txtFeedTimeout.MaxLength = 256;
            this.txtFeedTimeout.Name = "txtFeedTimeout";
            this.txtFeedTimeout.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtFeedTimeout.Size = new System.Drawing.Size(66, 29);
            this.txtFeedTimeout.TabIndex = 15;
            this.txtFeedTimeout.Text = "###";
            this.txtFeedTimeout.UseAppStyling = false;
            this.txtFeedTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtFeedTimeout.WordWrap = false;
            this.txtFeedTimeout.ValueChanged += new System.EventHandler(this.txtFeedTimeout_ValueChanged);
            // 
            // txtItemTimeout
            // 
            this.txtItemTimeout.AlwaysInEditMode = true;
            this.txtItemTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance12.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance12.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance12.ForeColor = System.Drawing.Color.SteelBlue;
            appearance12.TextHAlignAsString = "Right";
            appearance12.TextVAlignAsString = "Middle";
            this.txtItemTimeout.Appearance = appearance12;
            this.txtItemTimeout.AutoSize = false;
            this.txtItemTimeout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            this.txtItemTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtItemTimeout.Location = new System.Drawing.Point(377, 174);
            this.txtItemTimeout.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.txtItemTimeout.MaxLength = 256;
            this.txtItemTimeout.Name = "txtItemTimeout";
            this.txtItemTimeout.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtItemTimeout.Size = new System.Drawing.Size(66, 29);
            this.txtItemTimeout.TabIndex = 15;
            this.txtItemTimeout.Text = "###";
            this.txtItemTimeout.UseAppStyling = false;
            this.txtItemTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtItemTimeout.WordWrap = false;
            this.txtItemTimeout.ValueChanged += new System.EventHandler(this.txtItemTimeout_ValueChanged);
            // 
            // lblMaxItemTimeout
            // 
            this.lblMaxItemTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance13.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance13.TextVAlignAsString = "Middle";
            this.lblMaxItemTimeout.Appearance = appearance13;
            this.lblMaxItemTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxItemTimeout.Location = new System.Drawing.Point(344, 174);
            this.lblMaxItemTimeout.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblMaxItemTimeout.Name = "lblMaxItemTimeout";
            this.lblMaxItemTimeout.Size = new System.Drawing.Size(27, 29);
            this.lblMaxItemTimeout.TabIndex = 16;
            this.lblMaxItemTimeout.Text = "100";
            this.lblMaxItemTimeout.UseAppStyling = false;
            this.lblMaxItemTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblMinItemTimeout
            // 
            this.lblMinItemTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance14.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance14.TextHAlignAsString = "Right";
            appearance14.TextVAlignAsString = "Middle";
            this.lblMinItemTimeout.Appearance = appearance14;
            this.lblMinItemTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinItemTimeout.Location = new System.Drawing.Point(3, 174);
            this.lblMinItemTimeout.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblMinItemTimeout.Name = "lblMinItemTimeout";
            this.lblMinItemTimeout.Size = new System.Drawing.Size(27, 29);
            this.lblMinItemTimeout.TabIndex = 17;
            this.lblMinItemTimeout.Text = "3";
            this.lblMinItemTimeout.UseAppStyling = false;
            this.lblMinItemTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblMinFeedTimeout
            // 
            this.lblMinFeedTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance15.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance15.TextHAlignAsString = "Right";
            appearance15.TextVAlignAsString = "Middle";
            this.lblMinFeedTimeout.Appearance = appearance15;
            this.lblMinFeedTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMinFeedTimeout.Location = new System.Drawing.Point(3, 113);
            this.lblMinFeedTimeout.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblMinFeedTimeout.Name = "lblMinFeedTimeout";
            this.lblMinFeedTimeout.Size = new System.Drawing.Size(27, 29);
            this.lblMinFeedTimeout.TabIndex = 17;
            this.lblMinFeedTimeout.Text = "10";
            this.lblMinFeedTimeout.UseAppStyling = false;
            this.lblMinFeedTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblMaxFeedTimeout
            // 
            this.lblMaxFeedTimeout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            appearance16.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance16.TextVAlignAsString = "Middle";
            this.lblMaxFeedTimeout.Appearance = appearance16;
            this.lblMaxFeedTimeout.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaxFeedTimeout.Location = new System.Drawing.Point(344, 113);
            this.lblMaxFeedTimeout.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblMaxFeedTimeout.Name = "lblMaxFeedTimeout";
            this.lblMaxFeedTimeout.Size = new System.Drawing.Size(27, 29);
            this.lblMaxFeedTimeout.TabIndex = 16;
            this.lblMaxFeedTimeout.Text = "900";
            this.lblMaxFeedTimeout.UseAppStyling = false;
            this.lblMaxFeedTimeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // optRssFeedMode
            // 
            appearance17.BorderColor = System.Drawing.Color.Lavender;
            appearance17.BorderColor2 = System.Drawing.Color.LightSteelBlue;
            appearance17.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance17.TextVAlignAsString = "Middle";
            this.optRssFeedMode.Appearance = appearance17;
            this.optRssFeedMode.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            this.optRssFeedMode.CheckedIndex = 0;
            this.optRssFeedMode.GlyphInfo = new Infragistics.Win.RadioButtonImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("optRssFeedMode.GlyphInfo"))), "Custom radio button glyphs");
            valueListItem1.DataValue = ((byte)(0));
            valueListItem1.DisplayText = "Disabled";
            valueListItem2.DataValue = ((byte)(1));
            valueListItem2.DisplayText = "Offline";
            valueListItem3.DataValue = ((byte)(2));
            valueListItem3.DisplayText = "Online";
            this.optRssFeedMode.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.optRssFeedMode.ItemSpacingHorizontal = 25;
            this.optRssFeedMode.Location = new System.Drawing.Point(3, 49);
            this.optRssFeedMode.Name = "optRssFeedMode";
            this.optRssFeedMode.Size = new System.Drawing.Size(487, 32);
            this.optRssFeedMode.TabIndex = 38;
            this.optRssFeedMode.Text = "Disabled";
            this.optRssFeedMode.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.optRssFeedMode.ValueChanged += new System.EventHandler(this.optRssFeedMode_ValueChanged);
            // 
            // RssSettingsPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.optRssFeedMode);
            this.Controls.Add(this.lblMinFeedTimeout);
            this.Controls.Add(this.lblMinItemTimeout);
            this.Controls.Add(this.lblMaxFeedTimeout);
            this.Controls.Add(this.lblMaxItemTimeout);
            this.Controls.Add(this.txtItemTimeout);
            this.Controls.Add(this.txtFeedTimeout);
            this.Controls.Add(this.lblFeederExample);
            this.Controls.Add(this.lstFeedExample);
            this.Controls.Add(this.cmdUrlTest);
            this.Controls.Add(this.lblItemTimeoutUm);
            this.Controls.Add(this.trkItemTimeout);
            this.Controls.Add(this.lblItemTimeoutTitle);
            this.Controls.Add(this.lblFeedTimeoutUm);
            this.Controls.Add(this.trkFeedTimeout);
            this.Controls.Add(this.lblFeedTimeoutTitle);
            this.Controls.Add(this.txtUrlValue);
            this.Controls.Add(this.lblUrlTitle);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblTitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RssSettingsPopup";
            this.Size = new System.Drawing.Size(496, 360);
            ((System.ComponentModel.ISupportInitialize)(this.txtUrlValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkFeedTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkItemTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFeedTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtItemTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optRssFeedMode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblTitle;
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraLabel lblUrlTitle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtUrlValue;
        private Infragistics.Win.Misc.UltraLabel lblFeedTimeoutTitle;
        private Infragistics.Win.UltraWinEditors.UltraTrackBar trkFeedTimeout;
        private Infragistics.Win.Misc.UltraLabel lblFeedTimeoutUm;
        private Infragistics.Win.Misc.UltraLabel lblItemTimeoutUm;
        private Infragistics.Win.UltraWinEditors.UltraTrackBar trkItemTimeout;
        private Infragistics.Win.Misc.UltraLabel lblItemTimeoutTitle;
        private Infragistics.Win.Misc.UltraButton cmdUrlTest;
        private System.Windows.Forms.ListBox lstFeedExample;
        private Infragistics.Win.Misc.UltraLabel lblFeederExample;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFeedTimeout;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtItemTimeout;
        private Infragistics.Win.Misc.UltraLabel lblMaxItemTimeout;
        private Infragistics.Win.Misc.UltraLabel lblMinItemTimeout;
        private Infragistics.Win.Misc.UltraLabel lblMinFeedTimeout;
        private Infragistics.Win.Misc.UltraLabel lblMaxFeedTimeout;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optRssFeedMode;
    }
}
