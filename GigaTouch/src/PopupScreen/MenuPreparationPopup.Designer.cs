namespace GigaTouch.PopupScreen
{
    partial class MenuPreparationPopup
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinEditors.EditorButton editorButton1 = new Infragistics.Win.UltraWinEditors.EditorButton("All");
            Infragistics.Win.UltraWinEditors.EditorButton editorButton2 = new Infragistics.Win.UltraWinEditors.EditorButton("None");
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.lblNumber_Project = new Infragistics.Win.Misc.UltraLabel();
            this.lblTitle_Project = new Infragistics.Win.Misc.UltraLabel();
            this.lblDescription_Project = new Infragistics.Win.Misc.UltraLabel();
            this.grpCpu = new Infragistics.Win.Misc.UltraPanel();
            this.lblNumber_Cpu = new Infragistics.Win.Misc.UltraLabel();
            this.lblTitle_Cpu = new Infragistics.Win.Misc.UltraLabel();
            this.lblDescription_Cpu = new Infragistics.Win.Misc.UltraLabel();
            this.grpBasePath = new Infragistics.Win.Misc.UltraPanel();
            this.lblTitle_BasePath = new Infragistics.Win.Misc.UltraLabel();
            this.grpMenu = new Infragistics.Win.Misc.UltraPanel();
            this.lblNumber_Menu = new Infragistics.Win.Misc.UltraLabel();
            this.lblTitle_Menu = new Infragistics.Win.Misc.UltraLabel();
            this.lblDescription_Menu = new Infragistics.Win.Misc.UltraLabel();
            this.grpMMI = new Infragistics.Win.Misc.UltraPanel();
            this.lblNumber_MMI = new Infragistics.Win.Misc.UltraLabel();
            this.lblTitle_MMI = new Infragistics.Win.Misc.UltraLabel();
            this.lblDescription_MMI = new Infragistics.Win.Misc.UltraLabel();
            this.grpTables = new Infragistics.Win.Misc.UltraPanel();
            this.lblNumber_Tables = new Infragistics.Win.Misc.UltraLabel();
            this.lblTitle_Tables = new Infragistics.Win.Misc.UltraLabel();
            this.lblDescription_Tables = new Infragistics.Win.Misc.UltraLabel();
            this.grpLanguage = new Infragistics.Win.Misc.UltraPanel();
            this.lblNumber_Language = new Infragistics.Win.Misc.UltraLabel();
            this.lblTitle_Language = new Infragistics.Win.Misc.UltraLabel();
            this.lblDescription_Language = new Infragistics.Win.Misc.UltraLabel();
            this.grpDestination = new Infragistics.Win.Misc.UltraPanel();
            this.lblNumber_Destination = new Infragistics.Win.Misc.UltraLabel();
            this.lblTitle_Destination = new Infragistics.Win.Misc.UltraLabel();
            this.lblDescription_Destination = new Infragistics.Win.Misc.UltraLabel();
            this.cmbValue_Project = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.txtValue_Cpu = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdFind_Cpu = new Infragistics.Win.Misc.UltraButton();
            this.lblValue_BasePath = new Infragistics.Win.Misc.UltraLabel();
            this.cmbType_Menu = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.txtFile_Menu = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdFind_Menu = new Infragistics.Win.Misc.UltraButton();
            this.cmbValue_MMI = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.txtPath_MMI = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdFind_MMI = new Infragistics.Win.Misc.UltraButton();
            this.txtValue_Tables = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdFind_Tables = new Infragistics.Win.Misc.UltraButton();
            this.cmbValue_Language = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.txtValue_Destination = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.cmdFind_Destination = new Infragistics.Win.Misc.UltraButton();
            this.chkCompressedStrings = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpCpu.ClientArea.SuspendLayout();
            this.grpCpu.SuspendLayout();
            this.grpBasePath.ClientArea.SuspendLayout();
            this.grpBasePath.SuspendLayout();
            this.grpMenu.ClientArea.SuspendLayout();
            this.grpMenu.SuspendLayout();
            this.grpMMI.ClientArea.SuspendLayout();
            this.grpMMI.SuspendLayout();
            this.grpTables.ClientArea.SuspendLayout();
            this.grpTables.SuspendLayout();
            this.grpLanguage.ClientArea.SuspendLayout();
            this.grpLanguage.SuspendLayout();
            this.grpDestination.ClientArea.SuspendLayout();
            this.grpDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValue_Project)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue_Cpu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbType_Menu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFile_Menu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValue_MMI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath_MMI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue_Tables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValue_Language)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue_Destination)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCompressedStrings)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            this.lblInstructions.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblInstructions.Appearance.TextVAlignAsString = "Middle";
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(820, 40);
            this.lblInstructions.TabIndex = 0;
            this.lblInstructions.Text = "Instructions";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblNumber_Project
            // 
            this.lblNumber_Project.Appearance.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblNumber_Project.Appearance.TextHAlignAsString = "Center";
            this.lblNumber_Project.Appearance.TextVAlignAsString = "Middle";
            this.lblNumber_Project.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumber_Project.Location = new System.Drawing.Point(5, 50);
            this.lblNumber_Project.Name = "lblNumber_Project";
            this.lblNumber_Project.Size = new System.Drawing.Size(40, 40);
            this.lblNumber_Project.TabIndex = 1;
            this.lblNumber_Project.Text = "1";
            this.lblNumber_Project.UseAppStyling = false;
            this.lblNumber_Project.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTitle_Project
            // 
            this.lblTitle_Project.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblTitle_Project.Appearance.TextVAlignAsString = "Middle";
            this.lblTitle_Project.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle_Project.Location = new System.Drawing.Point(50, 48);
            this.lblTitle_Project.Name = "lblTitle_Project";
            this.lblTitle_Project.Size = new System.Drawing.Size(300, 23);
            this.lblTitle_Project.TabIndex = 2;
            this.lblTitle_Project.Text = "Project";
            this.lblTitle_Project.UseAppStyling = false;
            this.lblTitle_Project.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblDescription_Project
            // 
            this.lblDescription_Project.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblDescription_Project.Appearance.TextVAlignAsString = "Middle";
            this.lblDescription_Project.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription_Project.Location = new System.Drawing.Point(50, 73);
            this.lblDescription_Project.Name = "lblDescription_Project";
            this.lblDescription_Project.Size = new System.Drawing.Size(300, 45);
            this.lblDescription_Project.TabIndex = 3;
            this.lblDescription_Project.Text = "Description";
            this.lblDescription_Project.UseAppStyling = false;
            this.lblDescription_Project.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmbValue_Project
            // 
            this.cmbValue_Project.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.cmbValue_Project.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cmbValue_Project.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbValue_Project.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbValue_Project.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbValue_Project.Location = new System.Drawing.Point(360, 60);
            this.cmbValue_Project.Name = "cmbValue_Project";
            this.cmbValue_Project.Size = new System.Drawing.Size(400, 27);
            this.cmbValue_Project.TabIndex = 4;
            this.cmbValue_Project.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbValue_Project.ValueChanged += new System.EventHandler(this.cmbValue_Project_ValueChanged);
            // 
            // chkCompressedStrings
            // 
            this.chkCompressedStrings.BackColor = System.Drawing.Color.Transparent;
            this.chkCompressedStrings.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCompressedStrings.Location = new System.Drawing.Point(360, 95);
            this.chkCompressedStrings.Name = "chkCompressedStrings";
            this.chkCompressedStrings.Size = new System.Drawing.Size(400, 22);
            this.chkCompressedStrings.TabIndex = 5;
            this.chkCompressedStrings.Text = "UsesCompressedStrings";
            this.chkCompressedStrings.CheckedChanged += new System.EventHandler(this.chkCompressedStrings_CheckedChanged);
            // 
            // lblNumber_Cpu
            // 
            this.lblNumber_Cpu.Appearance.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblNumber_Cpu.Appearance.TextHAlignAsString = "Center";
            this.lblNumber_Cpu.Appearance.TextVAlignAsString = "Middle";
            this.lblNumber_Cpu.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumber_Cpu.Location = new System.Drawing.Point(5, 5);
            this.lblNumber_Cpu.Name = "lblNumber_Cpu";
            this.lblNumber_Cpu.Size = new System.Drawing.Size(40, 40);
            this.lblNumber_Cpu.TabIndex = 6;
            this.lblNumber_Cpu.Text = "2";
            this.lblNumber_Cpu.UseAppStyling = false;
            this.lblNumber_Cpu.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTitle_Cpu
            // 
            this.lblTitle_Cpu.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblTitle_Cpu.Appearance.TextVAlignAsString = "Middle";
            this.lblTitle_Cpu.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle_Cpu.Location = new System.Drawing.Point(50, 3);
            this.lblTitle_Cpu.Name = "lblTitle_Cpu";
            this.lblTitle_Cpu.Size = new System.Drawing.Size(300, 23);
            this.lblTitle_Cpu.TabIndex = 7;
            this.lblTitle_Cpu.Text = "Cpu";
            this.lblTitle_Cpu.UseAppStyling = false;
            this.lblTitle_Cpu.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblDescription_Cpu
            // 
            this.lblDescription_Cpu.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblDescription_Cpu.Appearance.TextVAlignAsString = "Middle";
            this.lblDescription_Cpu.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription_Cpu.Location = new System.Drawing.Point(50, 28);
            this.lblDescription_Cpu.Name = "lblDescription_Cpu";
            this.lblDescription_Cpu.Size = new System.Drawing.Size(300, 45);
            this.lblDescription_Cpu.TabIndex = 8;
            this.lblDescription_Cpu.Text = "Description";
            this.lblDescription_Cpu.UseAppStyling = false;
            this.lblDescription_Cpu.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // txtValue_Cpu
            // 
            this.txtValue_Cpu.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtValue_Cpu.Location = new System.Drawing.Point(360, 15);
            this.txtValue_Cpu.Name = "txtValue_Cpu";
            this.txtValue_Cpu.Size = new System.Drawing.Size(400, 25);
            this.txtValue_Cpu.TabIndex = 9;
            this.txtValue_Cpu.ValueChanged += new System.EventHandler(this.txtValue_Cpu_ValueChanged);
            // 
            // cmdFind_Cpu
            // 
            this.cmdFind_Cpu.Location = new System.Drawing.Point(765, 14);
            this.cmdFind_Cpu.Name = "cmdFind_Cpu";
            this.cmdFind_Cpu.Size = new System.Drawing.Size(40, 27);
            this.cmdFind_Cpu.TabIndex = 10;
            this.cmdFind_Cpu.Text = "...";
            this.cmdFind_Cpu.Click += new System.EventHandler(this.cmdFind_Cpu_Click);
            // 
            // grpCpu
            // 
            this.grpCpu.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.grpCpu.ClientArea.Controls.Add(this.lblNumber_Cpu);
            this.grpCpu.ClientArea.Controls.Add(this.lblTitle_Cpu);
            this.grpCpu.ClientArea.Controls.Add(this.lblDescription_Cpu);
            this.grpCpu.ClientArea.Controls.Add(this.txtValue_Cpu);
            this.grpCpu.ClientArea.Controls.Add(this.cmdFind_Cpu);
            this.grpCpu.Enabled = false;
            this.grpCpu.Location = new System.Drawing.Point(0, 125);
            this.grpCpu.Name = "grpCpu";
            this.grpCpu.Size = new System.Drawing.Size(820, 80);
            this.grpCpu.TabIndex = 11;
            this.grpCpu.UseAppStyling = false;
            // 
            // lblTitle_BasePath
            // 
            this.lblTitle_BasePath.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblTitle_BasePath.Appearance.TextHAlignAsString = "Right";
            this.lblTitle_BasePath.Appearance.TextVAlignAsString = "Middle";
            this.lblTitle_BasePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle_BasePath.Location = new System.Drawing.Point(50, 3);
            this.lblTitle_BasePath.Name = "lblTitle_BasePath";
            this.lblTitle_BasePath.Size = new System.Drawing.Size(300, 23);
            this.lblTitle_BasePath.TabIndex = 12;
            this.lblTitle_BasePath.Text = "BasePath";
            this.lblTitle_BasePath.UseAppStyling = false;
            this.lblTitle_BasePath.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblValue_BasePath
            // 
            this.lblValue_BasePath.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblValue_BasePath.Appearance.TextVAlignAsString = "Middle";
            this.lblValue_BasePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValue_BasePath.Location = new System.Drawing.Point(360, 3);
            this.lblValue_BasePath.Name = "lblValue_BasePath";
            this.lblValue_BasePath.Size = new System.Drawing.Size(440, 23);
            this.lblValue_BasePath.TabIndex = 13;
            this.lblValue_BasePath.Text = "";
            this.lblValue_BasePath.UseAppStyling = false;
            this.lblValue_BasePath.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpBasePath
            // 
            this.grpBasePath.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.grpBasePath.ClientArea.Controls.Add(this.lblTitle_BasePath);
            this.grpBasePath.ClientArea.Controls.Add(this.lblValue_BasePath);
            this.grpBasePath.Enabled = false;
            this.grpBasePath.Location = new System.Drawing.Point(0, 205);
            this.grpBasePath.Name = "grpBasePath";
            this.grpBasePath.Size = new System.Drawing.Size(820, 30);
            this.grpBasePath.TabIndex = 14;
            this.grpBasePath.UseAppStyling = false;
            // 
            // lblNumber_Menu
            // 
            this.lblNumber_Menu.Appearance.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblNumber_Menu.Appearance.TextHAlignAsString = "Center";
            this.lblNumber_Menu.Appearance.TextVAlignAsString = "Middle";
            this.lblNumber_Menu.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumber_Menu.Location = new System.Drawing.Point(5, 5);
            this.lblNumber_Menu.Name = "lblNumber_Menu";
            this.lblNumber_Menu.Size = new System.Drawing.Size(40, 40);
            this.lblNumber_Menu.TabIndex = 15;
            this.lblNumber_Menu.Text = "3";
            this.lblNumber_Menu.UseAppStyling = false;
            this.lblNumber_Menu.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTitle_Menu
            // 
            this.lblTitle_Menu.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblTitle_Menu.Appearance.TextVAlignAsString = "Middle";
            this.lblTitle_Menu.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle_Menu.Location = new System.Drawing.Point(50, 3);
            this.lblTitle_Menu.Name = "lblTitle_Menu";
            this.lblTitle_Menu.Size = new System.Drawing.Size(300, 23);
            this.lblTitle_Menu.TabIndex = 16;
            this.lblTitle_Menu.Text = "Menu";
            this.lblTitle_Menu.UseAppStyling = false;
            this.lblTitle_Menu.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblDescription_Menu
            // 
            this.lblDescription_Menu.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblDescription_Menu.Appearance.TextVAlignAsString = "Middle";
            this.lblDescription_Menu.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription_Menu.Location = new System.Drawing.Point(50, 28);
            this.lblDescription_Menu.Name = "lblDescription_Menu";
            this.lblDescription_Menu.Size = new System.Drawing.Size(300, 45);
            this.lblDescription_Menu.TabIndex = 17;
            this.lblDescription_Menu.Text = "Description";
            this.lblDescription_Menu.UseAppStyling = false;
            this.lblDescription_Menu.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmbType_Menu
            // 
            this.cmbType_Menu.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.cmbType_Menu.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cmbType_Menu.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbType_Menu.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbType_Menu.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbType_Menu.Location = new System.Drawing.Point(360, 5);
            this.cmbType_Menu.Name = "cmbType_Menu";
            this.cmbType_Menu.Size = new System.Drawing.Size(400, 27);
            this.cmbType_Menu.TabIndex = 18;
            this.cmbType_Menu.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbType_Menu.ValueChanged += new System.EventHandler(this.cmbType_Menu_ValueChanged);
            // 
            // txtFile_Menu
            // 
            this.txtFile_Menu.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFile_Menu.Location = new System.Drawing.Point(360, 40);
            this.txtFile_Menu.Name = "txtFile_Menu";
            this.txtFile_Menu.Size = new System.Drawing.Size(400, 25);
            this.txtFile_Menu.TabIndex = 19;
            this.txtFile_Menu.ValueChanged += new System.EventHandler(this.txtFile_Menu_ValueChanged);
            // 
            // cmdFind_Menu
            // 
            this.cmdFind_Menu.Location = new System.Drawing.Point(765, 39);
            this.cmdFind_Menu.Name = "cmdFind_Menu";
            this.cmdFind_Menu.Size = new System.Drawing.Size(40, 27);
            this.cmdFind_Menu.TabIndex = 20;
            this.cmdFind_Menu.Text = "...";
            this.cmdFind_Menu.Click += new System.EventHandler(this.cmdFind_Menu_Click);
            // 
            // grpMenu
            // 
            this.grpMenu.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.grpMenu.ClientArea.Controls.Add(this.lblNumber_Menu);
            this.grpMenu.ClientArea.Controls.Add(this.lblTitle_Menu);
            this.grpMenu.ClientArea.Controls.Add(this.lblDescription_Menu);
            this.grpMenu.ClientArea.Controls.Add(this.cmbType_Menu);
            this.grpMenu.ClientArea.Controls.Add(this.txtFile_Menu);
            this.grpMenu.ClientArea.Controls.Add(this.cmdFind_Menu);
            this.grpMenu.Enabled = false;
            this.grpMenu.Location = new System.Drawing.Point(0, 235);
            this.grpMenu.Name = "grpMenu";
            this.grpMenu.Size = new System.Drawing.Size(820, 80);
            this.grpMenu.TabIndex = 21;
            this.grpMenu.UseAppStyling = false;
            // 
            // lblNumber_MMI
            // 
            this.lblNumber_MMI.Appearance.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblNumber_MMI.Appearance.TextHAlignAsString = "Center";
            this.lblNumber_MMI.Appearance.TextVAlignAsString = "Middle";
            this.lblNumber_MMI.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumber_MMI.Location = new System.Drawing.Point(5, 5);
            this.lblNumber_MMI.Name = "lblNumber_MMI";
            this.lblNumber_MMI.Size = new System.Drawing.Size(40, 40);
            this.lblNumber_MMI.TabIndex = 22;
            this.lblNumber_MMI.Text = "4";
            this.lblNumber_MMI.UseAppStyling = false;
            this.lblNumber_MMI.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTitle_MMI
            // 
            this.lblTitle_MMI.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblTitle_MMI.Appearance.TextVAlignAsString = "Middle";
            this.lblTitle_MMI.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle_MMI.Location = new System.Drawing.Point(50, 3);
            this.lblTitle_MMI.Name = "lblTitle_MMI";
            this.lblTitle_MMI.Size = new System.Drawing.Size(300, 23);
            this.lblTitle_MMI.TabIndex = 23;
            this.lblTitle_MMI.Text = "MMI";
            this.lblTitle_MMI.UseAppStyling = false;
            this.lblTitle_MMI.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblDescription_MMI
            // 
            this.lblDescription_MMI.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblDescription_MMI.Appearance.TextVAlignAsString = "Middle";
            this.lblDescription_MMI.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription_MMI.Location = new System.Drawing.Point(50, 28);
            this.lblDescription_MMI.Name = "lblDescription_MMI";
            this.lblDescription_MMI.Size = new System.Drawing.Size(300, 45);
            this.lblDescription_MMI.TabIndex = 24;
            this.lblDescription_MMI.Text = "Description";
            this.lblDescription_MMI.UseAppStyling = false;
            this.lblDescription_MMI.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmbValue_MMI
            // 
            this.cmbValue_MMI.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.cmbValue_MMI.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cmbValue_MMI.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbValue_MMI.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbValue_MMI.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbValue_MMI.Location = new System.Drawing.Point(360, 5);
            this.cmbValue_MMI.Name = "cmbValue_MMI";
            this.cmbValue_MMI.Size = new System.Drawing.Size(400, 27);
            this.cmbValue_MMI.TabIndex = 25;
            this.cmbValue_MMI.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbValue_MMI.ValueChanged += new System.EventHandler(this.cmbValue_MMI_ValueChanged);
            // 
            // txtPath_MMI
            // 
            this.txtPath_MMI.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPath_MMI.Location = new System.Drawing.Point(360, 40);
            this.txtPath_MMI.Name = "txtPath_MMI";
            this.txtPath_MMI.Size = new System.Drawing.Size(400, 25);
            this.txtPath_MMI.TabIndex = 26;
            this.txtPath_MMI.ValueChanged += new System.EventHandler(this.txtPath_MMI_ValueChanged);
            // 
            // cmdFind_MMI
            // 
            this.cmdFind_MMI.Location = new System.Drawing.Point(765, 39);
            this.cmdFind_MMI.Name = "cmdFind_MMI";
            this.cmdFind_MMI.Size = new System.Drawing.Size(40, 27);
            this.cmdFind_MMI.TabIndex = 27;
            this.cmdFind_MMI.Text = "...";
            this.cmdFind_MMI.Click += new System.EventHandler(this.cmdFind_MMI_Click);
            // 
            // grpMMI
            // 
            this.grpMMI.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.grpMMI.ClientArea.Controls.Add(this.lblNumber_MMI);
            this.grpMMI.ClientArea.Controls.Add(this.lblTitle_MMI);
            this.grpMMI.ClientArea.Controls.Add(this.lblDescription_MMI);
            this.grpMMI.ClientArea.Controls.Add(this.cmbValue_MMI);
            this.grpMMI.ClientArea.Controls.Add(this.txtPath_MMI);
            this.grpMMI.ClientArea.Controls.Add(this.cmdFind_MMI);
            this.grpMMI.Enabled = false;
            this.grpMMI.Location = new System.Drawing.Point(0, 315);
            this.grpMMI.Name = "grpMMI";
            this.grpMMI.Size = new System.Drawing.Size(820, 80);
            this.grpMMI.TabIndex = 28;
            this.grpMMI.UseAppStyling = false;
            // 
            // lblNumber_Tables
            // 
            this.lblNumber_Tables.Appearance.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblNumber_Tables.Appearance.TextHAlignAsString = "Center";
            this.lblNumber_Tables.Appearance.TextVAlignAsString = "Middle";
            this.lblNumber_Tables.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumber_Tables.Location = new System.Drawing.Point(5, 5);
            this.lblNumber_Tables.Name = "lblNumber_Tables";
            this.lblNumber_Tables.Size = new System.Drawing.Size(40, 40);
            this.lblNumber_Tables.TabIndex = 29;
            this.lblNumber_Tables.Text = "5";
            this.lblNumber_Tables.UseAppStyling = false;
            this.lblNumber_Tables.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTitle_Tables
            // 
            this.lblTitle_Tables.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblTitle_Tables.Appearance.TextVAlignAsString = "Middle";
            this.lblTitle_Tables.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle_Tables.Location = new System.Drawing.Point(50, 3);
            this.lblTitle_Tables.Name = "lblTitle_Tables";
            this.lblTitle_Tables.Size = new System.Drawing.Size(300, 23);
            this.lblTitle_Tables.TabIndex = 30;
            this.lblTitle_Tables.Text = "Tables";
            this.lblTitle_Tables.UseAppStyling = false;
            this.lblTitle_Tables.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblDescription_Tables
            // 
            this.lblDescription_Tables.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblDescription_Tables.Appearance.TextVAlignAsString = "Middle";
            this.lblDescription_Tables.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription_Tables.Location = new System.Drawing.Point(50, 28);
            this.lblDescription_Tables.Name = "lblDescription_Tables";
            this.lblDescription_Tables.Size = new System.Drawing.Size(300, 45);
            this.lblDescription_Tables.TabIndex = 31;
            this.lblDescription_Tables.Text = "Description";
            this.lblDescription_Tables.UseAppStyling = false;
            this.lblDescription_Tables.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // txtValue_Tables
            // 
            this.txtValue_Tables.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtValue_Tables.Location = new System.Drawing.Point(360, 15);
            this.txtValue_Tables.Name = "txtValue_Tables";
            this.txtValue_Tables.Size = new System.Drawing.Size(400, 25);
            this.txtValue_Tables.TabIndex = 32;
            this.txtValue_Tables.ValueChanged += new System.EventHandler(this.txtValue_Tables_ValueChanged);
            // 
            // cmdFind_Tables
            // 
            this.cmdFind_Tables.Location = new System.Drawing.Point(765, 14);
            this.cmdFind_Tables.Name = "cmdFind_Tables";
            this.cmdFind_Tables.Size = new System.Drawing.Size(40, 27);
            this.cmdFind_Tables.TabIndex = 33;
            this.cmdFind_Tables.Text = "...";
            this.cmdFind_Tables.Click += new System.EventHandler(this.cmdFind_Tables_Click);
            // 
            // grpTables
            // 
            this.grpTables.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.grpTables.ClientArea.Controls.Add(this.lblNumber_Tables);
            this.grpTables.ClientArea.Controls.Add(this.lblTitle_Tables);
            this.grpTables.ClientArea.Controls.Add(this.lblDescription_Tables);
            this.grpTables.ClientArea.Controls.Add(this.txtValue_Tables);
            this.grpTables.ClientArea.Controls.Add(this.cmdFind_Tables);
            this.grpTables.Enabled = false;
            this.grpTables.Location = new System.Drawing.Point(0, 395);
            this.grpTables.Name = "grpTables";
            this.grpTables.Size = new System.Drawing.Size(820, 80);
            this.grpTables.TabIndex = 34;
            this.grpTables.UseAppStyling = false;
            // 
            // lblNumber_Language
            // 
            this.lblNumber_Language.Appearance.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblNumber_Language.Appearance.TextHAlignAsString = "Center";
            this.lblNumber_Language.Appearance.TextVAlignAsString = "Middle";
            this.lblNumber_Language.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumber_Language.Location = new System.Drawing.Point(5, 5);
            this.lblNumber_Language.Name = "lblNumber_Language";
            this.lblNumber_Language.Size = new System.Drawing.Size(40, 40);
            this.lblNumber_Language.TabIndex = 35;
            this.lblNumber_Language.Text = "6";
            this.lblNumber_Language.UseAppStyling = false;
            this.lblNumber_Language.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTitle_Language
            // 
            this.lblTitle_Language.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblTitle_Language.Appearance.TextVAlignAsString = "Middle";
            this.lblTitle_Language.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle_Language.Location = new System.Drawing.Point(50, 3);
            this.lblTitle_Language.Name = "lblTitle_Language";
            this.lblTitle_Language.Size = new System.Drawing.Size(300, 23);
            this.lblTitle_Language.TabIndex = 36;
            this.lblTitle_Language.Text = "Language";
            this.lblTitle_Language.UseAppStyling = false;
            this.lblTitle_Language.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblDescription_Language
            // 
            this.lblDescription_Language.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblDescription_Language.Appearance.TextVAlignAsString = "Middle";
            this.lblDescription_Language.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription_Language.Location = new System.Drawing.Point(50, 28);
            this.lblDescription_Language.Name = "lblDescription_Language";
            this.lblDescription_Language.Size = new System.Drawing.Size(300, 45);
            this.lblDescription_Language.TabIndex = 37;
            this.lblDescription_Language.Text = "Description";
            this.lblDescription_Language.UseAppStyling = false;
            this.lblDescription_Language.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmbValue_Language
            // 
            this.cmbValue_Language.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.cmbValue_Language.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cmbValue_Language.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbValue_Language.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbValue_Language.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbValue_Language.Location = new System.Drawing.Point(360, 15);
            this.cmbValue_Language.Name = "cmbValue_Language";
            this.cmbValue_Language.Size = new System.Drawing.Size(400, 27);
            this.cmbValue_Language.TabIndex = 38;
            this.cmbValue_Language.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            editorButton1.Text = "All";
            editorButton2.Text = "None";
            this.cmbValue_Language.ButtonsLeft.Add(editorButton1);
            this.cmbValue_Language.ButtonsLeft.Add(editorButton2);
            this.cmbValue_Language.EditorButtonClick += this.cmbValue_Language_EditorButtonClick;
            this.cmbValue_Language.AfterCloseUp += new System.EventHandler(this.cmbValue_Language_AfterCloseUp);
            // 
            // grpLanguage
            // 
            this.grpLanguage.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.grpLanguage.ClientArea.Controls.Add(this.lblNumber_Language);
            this.grpLanguage.ClientArea.Controls.Add(this.lblTitle_Language);
            this.grpLanguage.ClientArea.Controls.Add(this.lblDescription_Language);
            this.grpLanguage.ClientArea.Controls.Add(this.cmbValue_Language);
            this.grpLanguage.Enabled = false;
            this.grpLanguage.Location = new System.Drawing.Point(0, 475);
            this.grpLanguage.Name = "grpLanguage";
            this.grpLanguage.Size = new System.Drawing.Size(820, 80);
            this.grpLanguage.TabIndex = 39;
            this.grpLanguage.UseAppStyling = false;
            // 
            // lblNumber_Destination
            // 
            this.lblNumber_Destination.Appearance.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblNumber_Destination.Appearance.TextHAlignAsString = "Center";
            this.lblNumber_Destination.Appearance.TextVAlignAsString = "Middle";
            this.lblNumber_Destination.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumber_Destination.Location = new System.Drawing.Point(5, 5);
            this.lblNumber_Destination.Name = "lblNumber_Destination";
            this.lblNumber_Destination.Size = new System.Drawing.Size(40, 40);
            this.lblNumber_Destination.TabIndex = 40;
            this.lblNumber_Destination.Text = "7";
            this.lblNumber_Destination.UseAppStyling = false;
            this.lblNumber_Destination.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTitle_Destination
            // 
            this.lblTitle_Destination.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblTitle_Destination.Appearance.TextVAlignAsString = "Middle";
            this.lblTitle_Destination.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle_Destination.Location = new System.Drawing.Point(50, 3);
            this.lblTitle_Destination.Name = "lblTitle_Destination";
            this.lblTitle_Destination.Size = new System.Drawing.Size(300, 23);
            this.lblTitle_Destination.TabIndex = 41;
            this.lblTitle_Destination.Text = "Destination";
            this.lblTitle_Destination.UseAppStyling = false;
            this.lblTitle_Destination.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblDescription_Destination
            // 
            this.lblDescription_Destination.Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblDescription_Destination.Appearance.TextVAlignAsString = "Middle";
            this.lblDescription_Destination.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription_Destination.Location = new System.Drawing.Point(50, 28);
            this.lblDescription_Destination.Name = "lblDescription_Destination";
            this.lblDescription_Destination.Size = new System.Drawing.Size(300, 45);
            this.lblDescription_Destination.TabIndex = 42;
            this.lblDescription_Destination.Text = "Description";
            this.lblDescription_Destination.UseAppStyling = false;
            this.lblDescription_Destination.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // txtValue_Destination
            // 
            this.txtValue_Destination.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtValue_Destination.Location = new System.Drawing.Point(360, 15);
            this.txtValue_Destination.Name = "txtValue_Destination";
            this.txtValue_Destination.Size = new System.Drawing.Size(400, 25);
            this.txtValue_Destination.TabIndex = 43;
            this.txtValue_Destination.ValueChanged += new System.EventHandler(this.txtValue_Destination_ValueChanged);
            // 
            // cmdFind_Destination
            // 
            this.cmdFind_Destination.Location = new System.Drawing.Point(765, 14);
            this.cmdFind_Destination.Name = "cmdFind_Destination";
            this.cmdFind_Destination.Size = new System.Drawing.Size(40, 27);
            this.cmdFind_Destination.TabIndex = 44;
            this.cmdFind_Destination.Text = "...";
            this.cmdFind_Destination.Click += new System.EventHandler(this.cmdFind_Destination_Click);
            // 
            // grpDestination
            // 
            this.grpDestination.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.grpDestination.ClientArea.Controls.Add(this.lblNumber_Destination);
            this.grpDestination.ClientArea.Controls.Add(this.lblTitle_Destination);
            this.grpDestination.ClientArea.Controls.Add(this.lblDescription_Destination);
            this.grpDestination.ClientArea.Controls.Add(this.txtValue_Destination);
            this.grpDestination.ClientArea.Controls.Add(this.cmdFind_Destination);
            this.grpDestination.Enabled = false;
            this.grpDestination.Location = new System.Drawing.Point(0, 555);
            this.grpDestination.Name = "grpDestination";
            this.grpDestination.Size = new System.Drawing.Size(820, 80);
            this.grpDestination.TabIndex = 45;
            this.grpDestination.UseAppStyling = false;
            // 
            // MenuPreparationPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpDestination);
            this.Controls.Add(this.grpLanguage);
            this.Controls.Add(this.grpTables);
            this.Controls.Add(this.grpMMI);
            this.Controls.Add(this.grpMenu);
            this.Controls.Add(this.grpBasePath);
            this.Controls.Add(this.grpCpu);
            this.Controls.Add(this.chkCompressedStrings);
            this.Controls.Add(this.cmbValue_Project);
            this.Controls.Add(this.lblDescription_Project);
            this.Controls.Add(this.lblTitle_Project);
            this.Controls.Add(this.lblNumber_Project);
            this.Controls.Add(this.lblInstructions);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MenuPreparationPopup";
            this.Size = new System.Drawing.Size(820, 700);
            this.Load += new System.EventHandler(this.MenuPreparationPopup_Load);
            this.grpCpu.ClientArea.ResumeLayout(false);
            this.grpCpu.ResumeLayout(false);
            this.grpBasePath.ClientArea.ResumeLayout(false);
            this.grpBasePath.ResumeLayout(false);
            this.grpMenu.ClientArea.ResumeLayout(false);
            this.grpMenu.ResumeLayout(false);
            this.grpMMI.ClientArea.ResumeLayout(false);
            this.grpMMI.ResumeLayout(false);
            this.grpTables.ClientArea.ResumeLayout(false);
            this.grpTables.ResumeLayout(false);
            this.grpLanguage.ClientArea.ResumeLayout(false);
            this.grpLanguage.ResumeLayout(false);
            this.grpDestination.ClientArea.ResumeLayout(false);
            this.grpDestination.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbValue_Project)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue_Cpu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbType_Menu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFile_Menu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValue_MMI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath_MMI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue_Tables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbValue_Language)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtValue_Destination)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCompressedStrings)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraLabel lblNumber_Project;
        private Infragistics.Win.Misc.UltraLabel lblTitle_Project;
        private Infragistics.Win.Misc.UltraLabel lblDescription_Project;
        private Infragistics.Win.Misc.UltraPanel grpCpu;
        private Infragistics.Win.Misc.UltraLabel lblNumber_Cpu;
        private Infragistics.Win.Misc.UltraLabel lblTitle_Cpu;
        private Infragistics.Win.Misc.UltraLabel lblDescription_Cpu;
        private Infragistics.Win.Misc.UltraPanel grpBasePath;
        private Infragistics.Win.Misc.UltraLabel lblTitle_BasePath;
        private Infragistics.Win.Misc.UltraPanel grpMenu;
        private Infragistics.Win.Misc.UltraLabel lblNumber_Menu;
        private Infragistics.Win.Misc.UltraLabel lblTitle_Menu;
        private Infragistics.Win.Misc.UltraLabel lblDescription_Menu;
        private Infragistics.Win.Misc.UltraPanel grpMMI;
        private Infragistics.Win.Misc.UltraLabel lblNumber_MMI;
        private Infragistics.Win.Misc.UltraLabel lblTitle_MMI;
        private Infragistics.Win.Misc.UltraLabel lblDescription_MMI;
        private Infragistics.Win.Misc.UltraPanel grpTables;
        private Infragistics.Win.Misc.UltraLabel lblNumber_Tables;
        private Infragistics.Win.Misc.UltraLabel lblTitle_Tables;
        private Infragistics.Win.Misc.UltraLabel lblDescription_Tables;
        private Infragistics.Win.Misc.UltraPanel grpLanguage;
        private Infragistics.Win.Misc.UltraLabel lblNumber_Language;
        private Infragistics.Win.Misc.UltraLabel lblTitle_Language;
        private Infragistics.Win.Misc.UltraLabel lblDescription_Language;
        private Infragistics.Win.Misc.UltraPanel grpDestination;
        private Infragistics.Win.Misc.UltraLabel lblNumber_Destination;
        private Infragistics.Win.Misc.UltraLabel lblTitle_Destination;
        private Infragistics.Win.Misc.UltraLabel lblDescription_Destination;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbValue_Project;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtValue_Cpu;
        private Infragistics.Win.Misc.UltraButton cmdFind_Cpu;
        private Infragistics.Win.Misc.UltraLabel lblValue_BasePath;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbType_Menu;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtFile_Menu;
        private Infragistics.Win.Misc.UltraButton cmdFind_Menu;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbValue_MMI;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtPath_MMI;
        private Infragistics.Win.Misc.UltraButton cmdFind_MMI;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtValue_Tables;
        private Infragistics.Win.Misc.UltraButton cmdFind_Tables;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbValue_Language;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtValue_Destination;
        private Infragistics.Win.Misc.UltraButton cmdFind_Destination;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCompressedStrings;
    }
}
