namespace GigaTouch.PopupScreen
{
	public partial class StringPreparationPopup : System.Windows.Forms.UserControl
    {
		/// <summary> 
		/// Variabile di progettazione required.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraPanel grpRootPath;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRootPathValue;
		private Infragistics.Win.Misc.UltraButton cmdRootPathOpen;
		private Infragistics.Win.Misc.UltraLabel lblRootPathInstructions;
		private Infragistics.Win.Misc.UltraLabel lblRootPathStepNumber;
		private Infragistics.Win.Misc.UltraPanel grpMMIPath;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMMIPathValue;
		private Infragistics.Win.Misc.UltraButton cmdMMIPathOpen;
		private Infragistics.Win.Misc.UltraLabel lblMMIPathInstructions;
		private Infragistics.Win.Misc.UltraLabel lblMMIPathStepNumber;
		private Infragistics.Win.Misc.UltraPanel grpProjectType;
		private Infragistics.Win.Misc.UltraLabel lblProjectTypeInstructions;
		private Infragistics.Win.Misc.UltraLabel lblProjectTypeStepNumber;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkProjectTypeDisplay;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkProjectTypeTouch;
		private Infragistics.Win.Misc.UltraPanel grpMenuType;
		private Infragistics.Win.Misc.UltraPanel grpLanguageChoice;
		private Infragistics.Win.UltraWinGrid.UltraCombo cmbLanguageChoiceValue;
		private Infragistics.Win.Misc.UltraLabel lblLanguageChoiceInstructions;
		private Infragistics.Win.Misc.UltraLabel lblLanguageChoiceStepNumber;
		private Infragistics.Win.UltraWinGrid.UltraCombo cmbMenuTypeValue;
		private Infragistics.Win.Misc.UltraLabel lblMenuTypeInstructions;
		private Infragistics.Win.Misc.UltraLabel lblMenuTypeStepNumber;
		private Infragistics.Win.Misc.UltraPanel grpDestination;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDestinationValue;
		private Infragistics.Win.Misc.UltraButton cmdDestinationPathOpen;
		private Infragistics.Win.Misc.UltraLabel lblDestinationInstructions;
		private Infragistics.Win.Misc.UltraLabel lblDestinationStepNumber;
		private Infragistics.Win.Misc.UltraLabel lblRootPathExamples;
		private Infragistics.Win.Misc.UltraLabel lblMMIPathExamples;
		private Infragistics.Win.Misc.UltraPanel grpProjectTypePossibilities;
		
		/// <summary> 
		/// Libera le risorse in uso.
		/// </summary>
		/// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
		protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
		#region Component Designer generated code
		private void InitializeComponent ()
		{
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringPreparationPopup));
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
            grpRootPath = new Infragistics.Win.Misc.UltraPanel();
            this.txtRootPathValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdRootPathOpen = new Infragistics.Win.Misc.UltraButton();
            this.lblRootPathExamples = new Infragistics.Win.Misc.UltraLabel();
            lblRootPathInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.lblRootPathStepNumber = new Infragistics.Win.Misc.UltraLabel();
            grpMMIPath = new Infragistics.Win.Misc.UltraPanel();
            this.txtMMIPathValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdMMIPathOpen = new Infragistics.Win.Misc.UltraButton();
            this.lblMMIPathExamples = new Infragistics.Win.Misc.UltraLabel();
            this.lblMMIPathInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.lblMMIPathStepNumber = new Infragistics.Win.Misc.UltraLabel();
            grpProjectType = new Infragistics.Win.Misc.UltraPanel();
            lblProjectTypeInstructions = new Infragistics.Win.Misc.UltraLabel();
            grpProjectTypePossibilities = new Infragistics.Win.Misc.UltraPanel();
            this.chkProjectTypeDisplay = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkProjectTypeTouch = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblProjectTypeStepNumber = new Infragistics.Win.Misc.UltraLabel();
            grpMenuType = new Infragistics.Win.Misc.UltraPanel();
            this.cmbMenuTypeValue = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblMenuTypeInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.lblMenuTypeStepNumber = new Infragistics.Win.Misc.UltraLabel();
            grpLanguageChoice = new Infragistics.Win.Misc.UltraPanel();
            this.cmbLanguageChoiceValue = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblLanguageChoiceInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.lblLanguageChoiceStepNumber = new Infragistics.Win.Misc.UltraLabel();
            grpDestination = new Infragistics.Win.Misc.UltraPanel();
            this.txtDestinationValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdDestinationPathOpen = new Infragistics.Win.Misc.UltraButton();
            this.lblDestinationInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.lblDestinationStepNumber = new Infragistics.Win.Misc.UltraLabel();
            grpRootPath.ClientArea.SuspendLayout();
            grpRootPath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtRootPathValue)).BeginInit();
            grpMMIPath.ClientArea.SuspendLayout();
            grpMMIPath.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMMIPathValue)).BeginInit();
            grpProjectType.ClientArea.SuspendLayout();
            grpProjectType.SuspendLayout();
            grpProjectTypePossibilities.ClientArea.SuspendLayout();
            grpProjectTypePossibilities.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkProjectTypeDisplay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProjectTypeTouch)).BeginInit();
            grpMenuType.ClientArea.SuspendLayout();
            grpMenuType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbMenuTypeValue)).BeginInit();
            grpLanguageChoice.ClientArea.SuspendLayout();
            grpLanguageChoice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLanguageChoiceValue)).BeginInit();
            grpDestination.ClientArea.SuspendLayout();
            grpDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtDestinationValue)).BeginInit();
            this.SuspendLayout();
            // 
            // grpRootPath
            // 
            appearance27.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance27.BorderColor2 = System.Drawing.Color.SteelBlue;
            grpRootPath.Appearance = appearance27;
            grpRootPath.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            // 
            // grpRootPath.ClientArea
            // 
            grpRootPath.ClientArea.Controls.Add(this.txtRootPathValue);
            grpRootPath.ClientArea.Controls.Add(this.cmdRootPathOpen);
            grpRootPath.ClientArea.Controls.Add(this.lblRootPathExamples);
            grpRootPath.ClientArea.Controls.Add(lblRootPathInstructions);
            grpRootPath.ClientArea.Controls.Add(this.lblRootPathStepNumber);
            grpRootPath.Dock = System.Windows.Forms.DockStyle.Top;
            grpRootPath.ForeColor = System.Drawing.Color.MidnightBlue;
            grpRootPath.Location = new System.Drawing.Point(0, 0);
            grpRootPath.Name = "grpRootPath";
            grpRootPath.Size = new System.Drawing.Size(786, 144);
            grpRootPath.TabIndex = 0;
            // 
            // txtRootPathValue
            // 
            appearance28.ForeColor = System.Drawing.Color.MidnightBlue;
            this.txtRootPathValue.Appearance = appearance28;
            this.txtRootPathValue.AutoSize = false;
            this.txtRootPathValue.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtRootPathValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRootPathValue.Location = new System.Drawing.Point(24, 112);
            this.txtRootPathValue.Name = "txtRootPathValue";
            this.txtRootPathValue.Size = new System.Drawing.Size(681, 26);
            this.txtRootPathValue.TabIndex = 4;
            this.txtRootPathValue.Text = "ultraTextEditor1";
            // 
            // cmdRootPathOpen
            // 
            this.cmdRootPathOpen.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdRootPathOpen.Location = new System.Drawing.Point(705, 112);
            this.cmdRootPathOpen.Name = "cmdRootPathOpen";
            this.cmdRootPathOpen.Size = new System.Drawing.Size(75, 26);
            this.cmdRootPathOpen.TabIndex = 3;
            this.cmdRootPathOpen.Text = "...";
            this.cmdRootPathOpen.Click += new System.EventHandler(this.cmdRootPathOpen_Click);
            // 
            // lblRootPathExamples
            // 
            this.lblRootPathExamples.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblRootPathExamples.Location = new System.Drawing.Point(24, 16);
            this.lblRootPathExamples.Name = "lblRootPathExamples";
            this.lblRootPathExamples.Size = new System.Drawing.Size(756, 96);
            this.lblRootPathExamples.TabIndex = 5;
            this.lblRootPathExamples.Text = "examples";
            // 
            // lblRootPathInstructions
            // 
            lblRootPathInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            lblRootPathInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblRootPathInstructions.Location = new System.Drawing.Point(24, 0);
            lblRootPathInstructions.Name = "lblRootPathInstructions";
            lblRootPathInstructions.Size = new System.Drawing.Size(756, 16);
            lblRootPathInstructions.TabIndex = 2;
            lblRootPathInstructions.Text = "instructions";
            // 
            // lblRootPathStepNumber
            // 
            appearance26.FontData.BoldAsString = "True";
            appearance26.FontData.SizeInPoints = 20F;
            appearance26.ForeColor = System.Drawing.Color.SteelBlue;
            appearance26.ForeColorDisabled = System.Drawing.Color.LightSteelBlue;
            appearance26.TextHAlignAsString = "Center";
            appearance26.TextVAlignAsString = "Middle";
            this.lblRootPathStepNumber.Appearance = appearance26;
            this.lblRootPathStepNumber.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.lblRootPathStepNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblRootPathStepNumber.Location = new System.Drawing.Point(0, 0);
            this.lblRootPathStepNumber.Name = "lblRootPathStepNumber";
            this.lblRootPathStepNumber.Size = new System.Drawing.Size(24, 138);
            this.lblRootPathStepNumber.TabIndex = 0;
            this.lblRootPathStepNumber.Text = "1";
            // 
            // grpMMIPath
            // 
            appearance29.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance29.BorderColor2 = System.Drawing.Color.SteelBlue;
            grpMMIPath.Appearance = appearance29;
            grpMMIPath.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            // 
            // grpMMIPath.ClientArea
            // 
            grpMMIPath.ClientArea.Controls.Add(this.txtMMIPathValue);
            grpMMIPath.ClientArea.Controls.Add(this.cmdMMIPathOpen);
            grpMMIPath.ClientArea.Controls.Add(this.lblMMIPathExamples);
            grpMMIPath.ClientArea.Controls.Add(this.lblMMIPathInstructions);
            grpMMIPath.ClientArea.Controls.Add(this.lblMMIPathStepNumber);
            grpMMIPath.Dock = System.Windows.Forms.DockStyle.Top;
            grpMMIPath.ForeColor = System.Drawing.Color.MidnightBlue;
            grpMMIPath.Location = new System.Drawing.Point(0, 192);
            grpMMIPath.Name = "grpMMIPath";
            grpMMIPath.Size = new System.Drawing.Size(786, 144);
            grpMMIPath.TabIndex = 1;
            // 
            // txtMMIPathValue
            // 
            appearance36.ForeColor = System.Drawing.Color.MidnightBlue;
            this.txtMMIPathValue.Appearance = appearance36;
            this.txtMMIPathValue.AutoSize = false;
            this.txtMMIPathValue.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.txtMMIPathValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMMIPathValue.Location = new System.Drawing.Point(24, 112);
            this.txtMMIPathValue.Name = "txtMMIPathValue";
            this.txtMMIPathValue.Size = new System.Drawing.Size(681, 26);
            this.txtMMIPathValue.TabIndex = 4;
            this.txtMMIPathValue.Text = "ultraTextEditor1";
            // 
            // cmdMMIPathOpen
            // 
            this.cmdMMIPathOpen.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdMMIPathOpen.Location = new System.Drawing.Point(705, 112);
            this.cmdMMIPathOpen.Name = "cmdMMIPathOpen";
            this.cmdMMIPathOpen.Size = new System.Drawing.Size(75, 26);
            this.cmdMMIPathOpen.TabIndex = 3;
            this.cmdMMIPathOpen.Text = "...";
            this.cmdMMIPathOpen.Click += new System.EventHandler(this.cmdMMIPathOpen_Click);
            // 
            // lblMMIPathExamples
            // 
            this.lblMMIPathExamples.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMMIPathExamples.Location = new System.Drawing.Point(24, 16);
            this.lblMMIPathExamples.Name = "lblMMIPathExamples";
            this.lblMMIPathExamples.Size = new System.Drawing.Size(756, 96);
            this.lblMMIPathExamples.TabIndex = 6;
            this.lblMMIPathExamples.Text = "examples";
            // 
            // lblMMIPathInstructions
            // 
            this.lblMMIPathInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMMIPathInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMMIPathInstructions.Location = new System.Drawing.Point(24, 0);
            this.lblMMIPathInstructions.Name = "lblMMIPathInstructions";
            this.lblMMIPathInstructions.Size = new System.Drawing.Size(756, 16);
            this.lblMMIPathInstructions.TabIndex = 2;
            this.lblMMIPathInstructions.Text = "instructions";
            // 
            // lblMMIPathStepNumber
            // 
            appearance37.FontData.BoldAsString = "True";
            appearance37.FontData.SizeInPoints = 20F;
            appearance37.ForeColor = System.Drawing.Color.SteelBlue;
            appearance37.ForeColorDisabled = System.Drawing.Color.LightSteelBlue;
            appearance37.TextHAlignAsString = "Center";
            appearance37.TextVAlignAsString = "Middle";
            this.lblMMIPathStepNumber.Appearance = appearance37;
            this.lblMMIPathStepNumber.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.lblMMIPathStepNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMMIPathStepNumber.Location = new System.Drawing.Point(0, 0);
            this.lblMMIPathStepNumber.Name = "lblMMIPathStepNumber";
            this.lblMMIPathStepNumber.Size = new System.Drawing.Size(24, 138);
            this.lblMMIPathStepNumber.TabIndex = 0;
            this.lblMMIPathStepNumber.Text = "3";
            // 
            // grpProjectType
            // 
            appearance38.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance38.BorderColor2 = System.Drawing.Color.SteelBlue;
            grpProjectType.Appearance = appearance38;
            grpProjectType.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            // 
            // grpProjectType.ClientArea
            // 
            grpProjectType.ClientArea.Controls.Add(lblProjectTypeInstructions);
            grpProjectType.ClientArea.Controls.Add(grpProjectTypePossibilities);
            grpProjectType.ClientArea.Controls.Add(this.lblProjectTypeStepNumber);
            grpProjectType.Dock = System.Windows.Forms.DockStyle.Top;
            grpProjectType.ForeColor = System.Drawing.Color.MidnightBlue;
            grpProjectType.Location = new System.Drawing.Point(0, 144);
            grpProjectType.Name = "grpProjectType";
            grpProjectType.Size = new System.Drawing.Size(786, 48);
            grpProjectType.TabIndex = 2;
            // 
            // lblProjectTypeInstructions
            // 
            lblProjectTypeInstructions.Dock = System.Windows.Forms.DockStyle.Fill;
            lblProjectTypeInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblProjectTypeInstructions.Location = new System.Drawing.Point(24, 0);
            lblProjectTypeInstructions.Name = "lblProjectTypeInstructions";
            lblProjectTypeInstructions.Size = new System.Drawing.Size(756, 16);
            lblProjectTypeInstructions.TabIndex = 2;
            lblProjectTypeInstructions.Text = "instructions";
            // 
            // grpProjectTypePossibilities
            // 
            // 
            // grpProjectTypePossibilities.ClientArea
            // 
            grpProjectTypePossibilities.ClientArea.Controls.Add(this.chkProjectTypeDisplay);
            grpProjectTypePossibilities.ClientArea.Controls.Add(this.chkProjectTypeTouch);
            grpProjectTypePossibilities.Dock = System.Windows.Forms.DockStyle.Bottom;
            grpProjectTypePossibilities.Location = new System.Drawing.Point(24, 16);
            grpProjectTypePossibilities.Name = "grpProjectTypePossibilities";
            grpProjectTypePossibilities.Size = new System.Drawing.Size(756, 26);
            grpProjectTypePossibilities.TabIndex = 38;
            // 
            // chkProjectTypeDisplay
            // 
            appearance41.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance41.TextHAlignAsString = "Left";
            appearance41.TextVAlignAsString = "Middle";
            this.chkProjectTypeDisplay.Appearance = appearance41;
            this.chkProjectTypeDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkProjectTypeDisplay.Enabled = false;
            this.chkProjectTypeDisplay.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkProjectTypeDisplay.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkProjectTypeDisplay.Location = new System.Drawing.Point(300, 0);
            this.chkProjectTypeDisplay.Name = "chkProjectTypeDisplay";
            this.chkProjectTypeDisplay.Size = new System.Drawing.Size(456, 26);
            this.chkProjectTypeDisplay.TabIndex = 37;
            this.chkProjectTypeDisplay.Text = "No-Touchscreen machine";
            this.chkProjectTypeDisplay.CheckedChanged += new System.EventHandler(this.chkProjectTypeDisplay_CheckedChanged);
            // 
            // chkProjectTypeTouch
            // 
            appearance42.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance42.TextHAlignAsString = "Left";
            appearance42.TextVAlignAsString = "Middle";
            this.chkProjectTypeTouch.Appearance = appearance42;
            this.chkProjectTypeTouch.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkProjectTypeTouch.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkProjectTypeTouch.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkProjectTypeTouch.Location = new System.Drawing.Point(0, 0);
            this.chkProjectTypeTouch.Name = "chkProjectTypeTouch";
            this.chkProjectTypeTouch.Size = new System.Drawing.Size(300, 26);
            this.chkProjectTypeTouch.TabIndex = 37;
            this.chkProjectTypeTouch.Text = "Touchscreen machine";
            this.chkProjectTypeTouch.CheckedChanged += new System.EventHandler(this.chkProjectTypeTouch_CheckedChanged);
            // 
            // lblProjectTypeStepNumber
            // 
            appearance23.FontData.BoldAsString = "True";
            appearance23.FontData.SizeInPoints = 20F;
            appearance23.ForeColor = System.Drawing.Color.SteelBlue;
            appearance23.ForeColorDisabled = System.Drawing.Color.LightSteelBlue;
            appearance23.TextHAlignAsString = "Center";
            appearance23.TextVAlignAsString = "Middle";
            this.lblProjectTypeStepNumber.Appearance = appearance23;
            this.lblProjectTypeStepNumber.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.lblProjectTypeStepNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblProjectTypeStepNumber.Location = new System.Drawing.Point(0, 0);
            this.lblProjectTypeStepNumber.Name = "lblProjectTypeStepNumber";
            this.lblProjectTypeStepNumber.Size = new System.Drawing.Size(24, 42);
            this.lblProjectTypeStepNumber.TabIndex = 0;
            this.lblProjectTypeStepNumber.Text = "2";
            // 
            // grpMenuType
            // 
            appearance49.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance49.BorderColor2 = System.Drawing.Color.SteelBlue;
            grpMenuType.Appearance = appearance49;
            grpMenuType.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            // 
            // grpMenuType.ClientArea
            // 
            grpMenuType.ClientArea.Controls.Add(this.cmbMenuTypeValue);
            grpMenuType.ClientArea.Controls.Add(this.lblMenuTypeInstructions);
            grpMenuType.ClientArea.Controls.Add(this.lblMenuTypeStepNumber);
            grpMenuType.Dock = System.Windows.Forms.DockStyle.Top;
            grpMenuType.ForeColor = System.Drawing.Color.MidnightBlue;
            grpMenuType.Location = new System.Drawing.Point(0, 336);
            grpMenuType.Name = "grpMenuType";
            grpMenuType.Size = new System.Drawing.Size(786, 48);
            grpMenuType.TabIndex = 3;
            // 
            // cmbMenuTypeValue
            // 
            appearance50.FontData.SizeInPoints = 10F;
            appearance50.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmbMenuTypeValue.Appearance = appearance50;
            appearance51.BackColor = System.Drawing.SystemColors.Window;
            appearance51.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbMenuTypeValue.DisplayLayout.Appearance = appearance51;
            this.cmbMenuTypeValue.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbMenuTypeValue.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance52.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance52.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance52.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance52.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbMenuTypeValue.DisplayLayout.GroupByBox.Appearance = appearance52;
            appearance53.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbMenuTypeValue.DisplayLayout.GroupByBox.BandLabelAppearance = appearance53;
            this.cmbMenuTypeValue.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance54.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance54.BackColor2 = System.Drawing.SystemColors.Control;
            appearance54.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance54.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbMenuTypeValue.DisplayLayout.GroupByBox.PromptAppearance = appearance54;
            this.cmbMenuTypeValue.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbMenuTypeValue.DisplayLayout.MaxRowScrollRegions = 1;
            appearance55.BackColor = System.Drawing.SystemColors.Window;
            appearance55.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbMenuTypeValue.DisplayLayout.Override.ActiveCellAppearance = appearance55;
            appearance56.BackColor = System.Drawing.SystemColors.Highlight;
            appearance56.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbMenuTypeValue.DisplayLayout.Override.ActiveRowAppearance = appearance56;
            this.cmbMenuTypeValue.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbMenuTypeValue.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance57.BackColor = System.Drawing.SystemColors.Window;
            this.cmbMenuTypeValue.DisplayLayout.Override.CardAreaAppearance = appearance57;
            appearance58.BorderColor = System.Drawing.Color.Silver;
            appearance58.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbMenuTypeValue.DisplayLayout.Override.CellAppearance = appearance58;
            this.cmbMenuTypeValue.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbMenuTypeValue.DisplayLayout.Override.CellPadding = 0;
            appearance59.BackColor = System.Drawing.SystemColors.Control;
            appearance59.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance59.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance59.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance59.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbMenuTypeValue.DisplayLayout.Override.GroupByRowAppearance = appearance59;
            appearance62.TextHAlignAsString = "Left";
            this.cmbMenuTypeValue.DisplayLayout.Override.HeaderAppearance = appearance62;
            this.cmbMenuTypeValue.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbMenuTypeValue.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance67.BackColor = System.Drawing.SystemColors.Window;
            appearance67.BorderColor = System.Drawing.Color.Silver;
            this.cmbMenuTypeValue.DisplayLayout.Override.RowAppearance = appearance67;
            this.cmbMenuTypeValue.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance72.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbMenuTypeValue.DisplayLayout.Override.TemplateAddRowAppearance = appearance72;
            this.cmbMenuTypeValue.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbMenuTypeValue.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbMenuTypeValue.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbMenuTypeValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.System;
            this.cmbMenuTypeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbMenuTypeValue.Location = new System.Drawing.Point(24, 16);
            this.cmbMenuTypeValue.Name = "cmbMenuTypeValue";
            this.cmbMenuTypeValue.Size = new System.Drawing.Size(756, 25);
            this.cmbMenuTypeValue.TabIndex = 3;
            this.cmbMenuTypeValue.Text = "ultraCombo1";
            this.cmbMenuTypeValue.ValueChanged += new System.EventHandler(this.cmbMenuTypeValue_ValueChanged);
            // 
            // lblMenuTypeInstructions
            // 
            this.lblMenuTypeInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMenuTypeInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMenuTypeInstructions.Location = new System.Drawing.Point(24, 0);
            this.lblMenuTypeInstructions.Name = "lblMenuTypeInstructions";
            this.lblMenuTypeInstructions.Size = new System.Drawing.Size(756, 16);
            this.lblMenuTypeInstructions.TabIndex = 2;
            this.lblMenuTypeInstructions.Text = "instructions";
            // 
            // lblMenuTypeStepNumber
            // 
            appearance73.FontData.BoldAsString = "True";
            appearance73.FontData.SizeInPoints = 20F;
            appearance73.ForeColor = System.Drawing.Color.SteelBlue;
            appearance73.ForeColorDisabled = System.Drawing.Color.LightSteelBlue;
            appearance73.TextHAlignAsString = "Center";
            appearance73.TextVAlignAsString = "Middle";
            this.lblMenuTypeStepNumber.Appearance = appearance73;
            this.lblMenuTypeStepNumber.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.lblMenuTypeStepNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMenuTypeStepNumber.Location = new System.Drawing.Point(0, 0);
            this.lblMenuTypeStepNumber.Name = "lblMenuTypeStepNumber";
            this.lblMenuTypeStepNumber.Size = new System.Drawing.Size(24, 42);
            this.lblMenuTypeStepNumber.TabIndex = 0;
            this.lblMenuTypeStepNumber.Text = "4";
            // 
            // grpLanguageChoice
            // 
            appearance74.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance74.BorderColor2 = System.Drawing.Color.SteelBlue;
            grpLanguageChoice.Appearance = appearance74;
            grpLanguageChoice.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            // 
            // grpLanguageChoice.ClientArea
            // 
            grpLanguageChoice.ClientArea.Controls.Add(this.cmbLanguageChoiceValue);
            grpLanguageChoice.ClientArea.Controls.Add(this.lblLanguageChoiceInstructions);
            grpLanguageChoice.ClientArea.Controls.Add(this.lblLanguageChoiceStepNumber);
            grpLanguageChoice.Dock = System.Windows.Forms.DockStyle.Top;
            grpLanguageChoice.ForeColor = System.Drawing.Color.MidnightBlue;
            grpLanguageChoice.Location = new System.Drawing.Point(0, 384);
            grpLanguageChoice.Name = "grpLanguageChoice";
            grpLanguageChoice.Size = new System.Drawing.Size(786, 48);
            grpLanguageChoice.TabIndex = 4;
            // 
            // cmbLanguageChoiceValue
            // 
            appearance75.FontData.SizeInPoints = 10F;
            appearance75.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmbLanguageChoiceValue.Appearance = appearance75;
            appearance76.BackColor = System.Drawing.SystemColors.Window;
            appearance76.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbLanguageChoiceValue.DisplayLayout.Appearance = appearance76;
            this.cmbLanguageChoiceValue.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbLanguageChoiceValue.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance77.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance77.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance77.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance77.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbLanguageChoiceValue.DisplayLayout.GroupByBox.Appearance = appearance77;
            appearance78.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbLanguageChoiceValue.DisplayLayout.GroupByBox.BandLabelAppearance = appearance78;
            this.cmbLanguageChoiceValue.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance79.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance79.BackColor2 = System.Drawing.SystemColors.Control;
            appearance79.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance79.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbLanguageChoiceValue.DisplayLayout.GroupByBox.PromptAppearance = appearance79;
            this.cmbLanguageChoiceValue.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbLanguageChoiceValue.DisplayLayout.MaxRowScrollRegions = 1;
            appearance80.BackColor = System.Drawing.SystemColors.Window;
            appearance80.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.ActiveCellAppearance = appearance80;
            appearance81.BackColor = System.Drawing.SystemColors.Highlight;
            appearance81.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.ActiveRowAppearance = appearance81;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance82.BackColor = System.Drawing.SystemColors.Window;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.CardAreaAppearance = appearance82;
            appearance24.BorderColor = System.Drawing.Color.Silver;
            appearance24.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.CellAppearance = appearance24;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.CellPadding = 0;
            appearance83.BackColor = System.Drawing.SystemColors.Control;
            appearance83.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance83.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance83.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance83.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.GroupByRowAppearance = appearance83;
            appearance84.TextHAlignAsString = "Left";
            this.cmbLanguageChoiceValue.DisplayLayout.Override.HeaderAppearance = appearance84;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.XPThemed;
            appearance85.BackColor = System.Drawing.SystemColors.Window;
            appearance85.BorderColor = System.Drawing.Color.Silver;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.RowAppearance = appearance85;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance86.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbLanguageChoiceValue.DisplayLayout.Override.TemplateAddRowAppearance = appearance86;
            this.cmbLanguageChoiceValue.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbLanguageChoiceValue.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbLanguageChoiceValue.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbLanguageChoiceValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.System;
            this.cmbLanguageChoiceValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbLanguageChoiceValue.Location = new System.Drawing.Point(24, 16);
            this.cmbLanguageChoiceValue.Name = "cmbLanguageChoiceValue";
            this.cmbLanguageChoiceValue.Size = new System.Drawing.Size(756, 25);
            this.cmbLanguageChoiceValue.TabIndex = 3;
            this.cmbLanguageChoiceValue.Text = "ultraCombo1";
            this.cmbLanguageChoiceValue.ValueChanged += new System.EventHandler(this.cmbLanguageChoiceValue_ValueChanged);
            // 
            // lblLanguageChoiceInstructions
            // 
            this.lblLanguageChoiceInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLanguageChoiceInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLanguageChoiceInstructions.Location = new System.Drawing.Point(24, 0);
            this.lblLanguageChoiceInstructions.Name = "lblLanguageChoiceInstructions";
            this.lblLanguageChoiceInstructions.Size = new System.Drawing.Size(756, 16);
            this.lblLanguageChoiceInstructions.TabIndex = 2;
            this.lblLanguageChoiceInstructions.Text = "instructions";
            // 
            // lblLanguageChoiceStepNumber
            // 
            appearance87.FontData.BoldAsString = "True";
            appearance87.FontData.SizeInPoints = 20F;
            appearance87.ForeColor = System.Drawing.Color.SteelBlue;
            appearance87.ForeColorDisabled = System.Drawing.Color.LightSteelBlue;
            appearance87.TextHAlignAsString = "Center";
            appearance87.TextVAlignAsString = "Middle";
            this.lblLanguageChoiceStepNumber.Appearance = appearance87;
            this.lblLanguageChoiceStepNumber.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.lblLanguageChoiceStepNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblLanguageChoiceStepNumber.Location = new System.Drawing.Point(0, 0);
            this.lblLanguageChoiceStepNumber.Name = "lblLanguageChoiceStepNumber";
            this.lblLanguageChoiceStepNumber.Size = new System.Drawing.Size(24, 42);
            this.lblLanguageChoiceStepNumber.TabIndex = 0;
            this.lblLanguageChoiceStepNumber.Text = "5";
            // 
            // grpDestination
            // 
            appearance35.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance35.BorderColor2 = System.Drawing.Color.SteelBlue;
            grpDestination.Appearance = appearance35;
            grpDestination.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            // 
            // grpDestination.ClientArea
            // 
            grpDestination.ClientArea.Controls.Add(this.txtDestinationValue);
            grpDestination.ClientArea.Controls.Add(this.cmdDestinationPathOpen);
            grpDestination.ClientArea.Controls.Add(this.lblDestinationInstructions);
            grpDestination.ClientArea.Controls.Add(this.lblDestinationStepNumber);
            grpDestination.Dock = System.Windows.Forms.DockStyle.Top;
            grpDestination.ForeColor = System.Drawing.Color.MidnightBlue;
            grpDestination.Location = new System.Drawing.Point(0, 432);
            grpDestination.Name = "grpDestination";
            grpDestination.Size = new System.Drawing.Size(786, 48);
            grpDestination.TabIndex = 5;
            // 
            // txtDestinationValue
            // 
            appearance40.ForeColor = System.Drawing.Color.MidnightBlue;
            this.txtDestinationValue.Appearance = appearance40;
            this.txtDestinationValue.AutoSize = false;
            this.txtDestinationValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDestinationValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDestinationValue.Location = new System.Drawing.Point(24, 16);
            this.txtDestinationValue.Name = "txtDestinationValue";
            this.txtDestinationValue.Size = new System.Drawing.Size(681, 26);
            this.txtDestinationValue.TabIndex = 4;
            this.txtDestinationValue.Text = "ultraTextEditor1";
            // 
            // cmdDestinationPathOpen
            // 
            this.cmdDestinationPathOpen.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdDestinationPathOpen.Location = new System.Drawing.Point(705, 16);
            this.cmdDestinationPathOpen.Name = "cmdDestinationPathOpen";
            this.cmdDestinationPathOpen.Size = new System.Drawing.Size(75, 26);
            this.cmdDestinationPathOpen.TabIndex = 3;
            this.cmdDestinationPathOpen.Text = "...";
            this.cmdDestinationPathOpen.Click += new System.EventHandler(this.cmdDestinationPathOpen_Click);
            // 
            // lblDestinationInstructions
            // 
            this.lblDestinationInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDestinationInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDestinationInstructions.Location = new System.Drawing.Point(24, 0);
            this.lblDestinationInstructions.Name = "lblDestinationInstructions";
            this.lblDestinationInstructions.Size = new System.Drawing.Size(756, 16);
            this.lblDestinationInstructions.TabIndex = 2;
            this.lblDestinationInstructions.Text = "instructions";
            // 
            // lblDestinationStepNumber
            // 
            appearance39.FontData.BoldAsString = "True";
            appearance39.FontData.SizeInPoints = 20F;
            appearance39.ForeColor = System.Drawing.Color.SteelBlue;
            appearance39.ForeColorDisabled = System.Drawing.Color.LightSteelBlue;
            appearance39.TextHAlignAsString = "Center";
            appearance39.TextVAlignAsString = "Middle";
            this.lblDestinationStepNumber.Appearance = appearance39;
            this.lblDestinationStepNumber.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.lblDestinationStepNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDestinationStepNumber.Location = new System.Drawing.Point(0, 0);
            this.lblDestinationStepNumber.Name = "lblDestinationStepNumber";
            this.lblDestinationStepNumber.Size = new System.Drawing.Size(24, 42);
            this.lblDestinationStepNumber.TabIndex = 0;
            this.lblDestinationStepNumber.Text = "6";
            // 
            // StringPreparationPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(grpDestination);
            this.Controls.Add(grpLanguageChoice);
            this.Controls.Add(grpMenuType);
            this.Controls.Add(grpMMIPath);
            this.Controls.Add(grpProjectType);
            this.Controls.Add(grpRootPath);
            this.Name = "StringPreparationPopup";
            this.Size = new System.Drawing.Size(786, 480);
            grpRootPath.ClientArea.ResumeLayout(false);
            grpRootPath.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtRootPathValue)).EndInit();
            grpMMIPath.ClientArea.ResumeLayout(false);
            grpMMIPath.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtMMIPathValue)).EndInit();
            grpProjectType.ClientArea.ResumeLayout(false);
            grpProjectType.ResumeLayout(false);
            grpProjectTypePossibilities.ClientArea.ResumeLayout(false);
            grpProjectTypePossibilities.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkProjectTypeDisplay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkProjectTypeTouch)).EndInit();
            grpMenuType.ClientArea.ResumeLayout(false);
            grpMenuType.ClientArea.PerformLayout();
            grpMenuType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbMenuTypeValue)).EndInit();
            grpLanguageChoice.ClientArea.ResumeLayout(false);
            grpLanguageChoice.ClientArea.PerformLayout();
            grpLanguageChoice.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbLanguageChoiceValue)).EndInit();
            grpDestination.ClientArea.ResumeLayout(false);
            grpDestination.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtDestinationValue)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
