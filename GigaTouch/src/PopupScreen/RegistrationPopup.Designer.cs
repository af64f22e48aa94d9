namespace GigaTouch.PopupScreen
{
    partial class RegistrationPopup
    {
        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegistrationPopup));
            this.lblSurnameTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.txtSurnameValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblNameTitle = new Infragistics.Win.Misc.UltraLabel();
            this.txtNameValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblAddressTitle = new Infragistics.Win.Misc.UltraLabel();
            this.txtAddressValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCityTitle = new Infragistics.Win.Misc.UltraLabel();
            this.txtCityValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblZIPCodeTitle = new Infragistics.Win.Misc.UltraLabel();
            this.txtZIPCodeValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblCompanyTitle = new Infragistics.Win.Misc.UltraLabel();
            this.txtCompanyValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblEmailTitle = new Infragistics.Win.Misc.UltraLabel();
            this.txtEmailValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.lblSendEmail = new Infragistics.Win.Misc.UltraLabel();
            this.lblCountryTitle = new Infragistics.Win.Misc.UltraLabel();
            this.txtCountryValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.picEmailCheck = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtSurnameValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNameValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddressValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCityValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZIPCodeValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountryValue)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSurnameTitle
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextHAlignAsString = "Right";
            appearance1.TextVAlignAsString = "Middle";
            this.lblSurnameTitle.Appearance = appearance1;
            this.lblSurnameTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSurnameTitle.Location = new System.Drawing.Point(190, 60);
            this.lblSurnameTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblSurnameTitle.Name = "lblSurnameTitle";
            this.lblSurnameTitle.Size = new System.Drawing.Size(73, 20);
            this.lblSurnameTitle.TabIndex = 1;
            this.lblSurnameTitle.Text = "Cognome:";
            // 
            // lblInstructions
            // 
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance2;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Margin = new System.Windows.Forms.Padding(2);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Padding = new System.Drawing.Size(0, 2);
            this.lblInstructions.Size = new System.Drawing.Size(496, 32);
            this.lblInstructions.TabIndex = 2;
            this.lblInstructions.Text = "INSTRUCTIONS";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // txtSurnameValue
            // 
            this.txtSurnameValue.AlwaysInEditMode = true;
            this.txtSurnameValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            appearance3.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtSurnameValue.Appearance = appearance3;
            this.txtSurnameValue.AutoSize = false;
            this.txtSurnameValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.txtSurnameValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtSurnameValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSurnameValue.Location = new System.Drawing.Point(266, 60);
            this.txtSurnameValue.Margin = new System.Windows.Forms.Padding(2);
            this.txtSurnameValue.MaxLength = 256;
            this.txtSurnameValue.Name = "txtSurnameValue";
            this.txtSurnameValue.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.txtSurnameValue.Size = new System.Drawing.Size(225, 20);
            this.txtSurnameValue.TabIndex = 3;
            this.txtSurnameValue.Text = "VALUE VALUE";
            this.txtSurnameValue.UseAppStyling = false;
            this.txtSurnameValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtSurnameValue.WordWrap = false;
            this.txtSurnameValue.ValueChanged += new System.EventHandler(this.txtSurnameValue_ValueChanged);
            // 
            // lblNameTitle
            // 
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Right";
            appearance4.TextVAlignAsString = "Middle";
            this.lblNameTitle.Appearance = appearance4;
            this.lblNameTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNameTitle.Location = new System.Drawing.Point(-7, 60);
            this.lblNameTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblNameTitle.Name = "lblNameTitle";
            this.lblNameTitle.Size = new System.Drawing.Size(79, 20);
            this.lblNameTitle.TabIndex = 1;
            this.lblNameTitle.Text = "Nome:";
            // 
            // txtNameValue
            // 
            this.txtNameValue.AlwaysInEditMode = true;
            this.txtNameValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtNameValue.Appearance = appearance5;
            this.txtNameValue.AutoSize = false;
            this.txtNameValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.txtNameValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtNameValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNameValue.Location = new System.Drawing.Point(76, 60);
            this.txtNameValue.Margin = new System.Windows.Forms.Padding(2);
            this.txtNameValue.MaxLength = 256;
            this.txtNameValue.Name = "txtNameValue";
            this.txtNameValue.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.txtNameValue.Size = new System.Drawing.Size(110, 20);
            this.txtNameValue.TabIndex = 2;
            this.txtNameValue.Text = "VALUE VALUE";
            this.txtNameValue.UseAppStyling = false;
            this.txtNameValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtNameValue.WordWrap = false;
            this.txtNameValue.ValueChanged += new System.EventHandler(this.txtNameValue_ValueChanged);
            // 
            // lblAddressTitle
            // 
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.TextHAlignAsString = "Right";
            appearance6.TextVAlignAsString = "Middle";
            this.lblAddressTitle.Appearance = appearance6;
            this.lblAddressTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAddressTitle.Location = new System.Drawing.Point(-7, 107);
            this.lblAddressTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblAddressTitle.Name = "lblAddressTitle";
            this.lblAddressTitle.Size = new System.Drawing.Size(80, 20);
            this.lblAddressTitle.TabIndex = 1;
            this.lblAddressTitle.Text = "Via/piazza:";
            // 
            // txtAddressValue
            // 
            this.txtAddressValue.AlwaysInEditMode = true;
            this.txtAddressValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            appearance7.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtAddressValue.Appearance = appearance7;
            this.txtAddressValue.AutoSize = false;
            this.txtAddressValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.txtAddressValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtAddressValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtAddressValue.Location = new System.Drawing.Point(76, 107);
            this.txtAddressValue.Margin = new System.Windows.Forms.Padding(2);
            this.txtAddressValue.MaxLength = 256;
            this.txtAddressValue.Name = "txtAddressValue";
            this.txtAddressValue.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.txtAddressValue.Size = new System.Drawing.Size(416, 20);
            this.txtAddressValue.TabIndex = 5;
            this.txtAddressValue.Text = "VALUE VALUE";
            this.txtAddressValue.UseAppStyling = false;
            this.txtAddressValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtAddressValue.WordWrap = false;
            this.txtAddressValue.ValueChanged += new System.EventHandler(this.txtAddressValue_ValueChanged);
            // 
            // lblCityTitle
            // 
            appearance8.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance8.TextHAlignAsString = "Right";
            appearance8.TextVAlignAsString = "Middle";
            this.lblCityTitle.Appearance = appearance8;
            this.lblCityTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCityTitle.Location = new System.Drawing.Point(190, 132);
            this.lblCityTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblCityTitle.Name = "lblCityTitle";
            this.lblCityTitle.Size = new System.Drawing.Size(73, 20);
            this.lblCityTitle.TabIndex = 1;
            this.lblCityTitle.Text = "Città:";
            // 
            // txtCityValue
            // 
            this.txtCityValue.AlwaysInEditMode = true;
            this.txtCityValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            appearance9.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtCityValue.Appearance = appearance9;
            this.txtCityValue.AutoSize = false;
            this.txtCityValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.txtCityValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCityValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCityValue.Location = new System.Drawing.Point(266, 132);
            this.txtCityValue.Margin = new System.Windows.Forms.Padding(2);
            this.txtCityValue.MaxLength = 256;
            this.txtCityValue.Name = "txtCityValue";
            this.txtCityValue.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.txtCityValue.Size = new System.Drawing.Size(225, 20);
            this.txtCityValue.TabIndex = 7;
            this.txtCityValue.Text = "VALUE VALUE";
            this.txtCityValue.UseAppStyling = false;
            this.txtCityValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtCityValue.WordWrap = false;
            this.txtCityValue.ValueChanged += new System.EventHandler(this.txtCityValue_ValueChanged);
            // 
            // lblZIPCodeTitle
            // 
            appearance10.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance10.TextHAlignAsString = "Right";
            appearance10.TextVAlignAsString = "Middle";
            this.lblZIPCodeTitle.Appearance = appearance10;
            this.lblZIPCodeTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblZIPCodeTitle.Location = new System.Drawing.Point(-7, 131);
            this.lblZIPCodeTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblZIPCodeTitle.Name = "lblZIPCodeTitle";
            this.lblZIPCodeTitle.Size = new System.Drawing.Size(79, 20);
            this.lblZIPCodeTitle.TabIndex = 1;
            this.lblZIPCodeTitle.Text = "C.A.P.";
            // 
            // txtZIPCodeValue
            // 
            this.txtZIPCodeValue.AlwaysInEditMode = true;
            this.txtZIPCodeValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            appearance11.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtZIPCodeValue.Appearance = appearance11;
            this.txtZIPCodeValue.AutoSize = false;
            this.txtZIPCodeValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.txtZIPCodeValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtZIPCodeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtZIPCodeValue.Location = new System.Drawing.Point(76, 132);
            this.txtZIPCodeValue.Margin = new System.Windows.Forms.Padding(2);
            this.txtZIPCodeValue.MaxLength = 256;
            this.txtZIPCodeValue.Name = "txtZIPCodeValue";
            this.txtZIPCodeValue.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.txtZIPCodeValue.Size = new System.Drawing.Size(110, 20);
            this.txtZIPCodeValue.TabIndex = 6;
            this.txtZIPCodeValue.Text = "VALUE VALUE";
            this.txtZIPCodeValue.UseAppStyling = false;
            this.txtZIPCodeValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtZIPCodeValue.WordWrap = false;
            this.txtZIPCodeValue.ValueChanged += new System.EventHandler(this.txtZIPCodeValue_ValueChanged);
            // 
            // lblCompanyTitle
            // 
            appearance12.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance12.TextHAlignAsString = "Right";
            appearance12.TextVAlignAsString = "Middle";
            this.lblCompanyTitle.Appearance = appearance12;
            this.lblCompanyTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompanyTitle.Location = new System.Drawing.Point(-7, 83);
            this.lblCompanyTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblCompanyTitle.Name = "lblCompanyTitle";
            this.lblCompanyTitle.Size = new System.Drawing.Size(80, 20);
            this.lblCompanyTitle.TabIndex = 1;
            this.lblCompanyTitle.Text = "Società:";
            // 
            // txtCompanyValue
            // 
            this.txtCompanyValue.AlwaysInEditMode = true;
            this.txtCompanyValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            appearance13.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtCompanyValue.Appearance = appearance13;
            this.txtCompanyValue.AutoSize = false;
            this.txtCompanyValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.txtCompanyValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCompanyValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCompanyValue.Location = new System.Drawing.Point(76, 83);
            this.txtCompanyValue.Margin = new System.Windows.Forms.Padding(2);
            this.txtCompanyValue.MaxLength = 256;
            this.txtCompanyValue.Name = "txtCompanyValue";
            this.txtCompanyValue.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.txtCompanyValue.Size = new System.Drawing.Size(416, 20);
            this.txtCompanyValue.TabIndex = 4;
            this.txtCompanyValue.Text = "VALUE VALUE";
            this.txtCompanyValue.UseAppStyling = false;
            this.txtCompanyValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtCompanyValue.WordWrap = false;
            this.txtCompanyValue.ValueChanged += new System.EventHandler(this.txtCompanyValue_ValueChanged);
            // 
            // lblEmailTitle
            // 
            appearance14.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance14.TextHAlignAsString = "Right";
            appearance14.TextVAlignAsString = "Middle";
            this.lblEmailTitle.Appearance = appearance14;
            this.lblEmailTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmailTitle.Location = new System.Drawing.Point(2, 37);
            this.lblEmailTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblEmailTitle.Name = "lblEmailTitle";
            this.lblEmailTitle.Size = new System.Drawing.Size(71, 20);
            this.lblEmailTitle.TabIndex = 1;
            this.lblEmailTitle.Text = "e-mail:";
            // 
            // txtEmailValue
            // 
            this.txtEmailValue.AlwaysInEditMode = true;
            this.txtEmailValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            appearance15.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtEmailValue.Appearance = appearance15;
            this.txtEmailValue.AutoSize = false;
            this.txtEmailValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.txtEmailValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtEmailValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmailValue.Location = new System.Drawing.Point(75, 36);
            this.txtEmailValue.Margin = new System.Windows.Forms.Padding(2);
            this.txtEmailValue.MaxLength = 256;
            this.txtEmailValue.Name = "txtEmailValue";
            this.txtEmailValue.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.txtEmailValue.Size = new System.Drawing.Size(416, 20);
            this.txtEmailValue.TabIndex = 1;
            this.txtEmailValue.Text = "VALUE VALUE";
            this.txtEmailValue.UseAppStyling = false;
            this.txtEmailValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtEmailValue.WordWrap = false;
            this.txtEmailValue.ValueChanged += new System.EventHandler(this.txtEmailValue_ValueChanged);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // lblSendEmail
            // 
            appearance16.FontData.BoldAsString = "True";
            appearance16.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance16.TextHAlignAsString = "Right";
            appearance16.TextVAlignAsString = "Top";
            this.lblSendEmail.Appearance = appearance16;
            this.lblSendEmail.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblSendEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSendEmail.Location = new System.Drawing.Point(0, 180);
            this.lblSendEmail.Name = "lblSendEmail";
            this.lblSendEmail.Size = new System.Drawing.Size(496, 20);
            this.lblSendEmail.TabIndex = 10;
            this.lblSendEmail.Text = "Send registration e-mail?";
            this.lblSendEmail.UseAppStyling = false;
            this.lblSendEmail.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblCountryTitle
            // 
            appearance17.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance17.TextHAlignAsString = "Right";
            appearance17.TextVAlignAsString = "Middle";
            this.lblCountryTitle.Appearance = appearance17;
            this.lblCountryTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCountryTitle.Location = new System.Drawing.Point(-7, 155);
            this.lblCountryTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblCountryTitle.Name = "lblCountryTitle";
            this.lblCountryTitle.Size = new System.Drawing.Size(80, 20);
            this.lblCountryTitle.TabIndex = 1;
            this.lblCountryTitle.Text = "Stato:";
            // 
            // txtCountryValue
            // 
            this.txtCountryValue.AlwaysInEditMode = true;
            this.txtCountryValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            appearance18.ForeColor = System.Drawing.Color.SteelBlue;
            this.txtCountryValue.Appearance = appearance18;
            this.txtCountryValue.AutoSize = false;
            this.txtCountryValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.txtCountryValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.txtCountryValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCountryValue.Location = new System.Drawing.Point(76, 155);
            this.txtCountryValue.Margin = new System.Windows.Forms.Padding(2);
            this.txtCountryValue.MaxLength = 256;
            this.txtCountryValue.Name = "txtCountryValue";
            this.txtCountryValue.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.txtCountryValue.Size = new System.Drawing.Size(225, 20);
            this.txtCountryValue.TabIndex = 8;
            this.txtCountryValue.Text = "VALUE VALUE";
            this.txtCountryValue.UseAppStyling = false;
            this.txtCountryValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtCountryValue.WordWrap = false;
            this.txtCountryValue.ValueChanged += new System.EventHandler(this.txtCountryValue_ValueChanged);
            // 
            // picEmailCheck
            // 
            this.picEmailCheck.BorderShadowColor = System.Drawing.Color.Empty;
            this.picEmailCheck.Image = ((object)(resources.GetObject("picEmailCheck.Image")));
            this.picEmailCheck.Location = new System.Drawing.Point(0, 32);
            this.picEmailCheck.Margin = new System.Windows.Forms.Padding(0);
            this.picEmailCheck.Name = "picEmailCheck";
            this.picEmailCheck.Size = new System.Drawing.Size(24, 24);
            this.picEmailCheck.TabIndex = 9;
            this.picEmailCheck.Visible = false;
            // 
            // RegistrationPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblSendEmail);
            this.Controls.Add(this.picEmailCheck);
            this.Controls.Add(this.txtCompanyValue);
            this.Controls.Add(this.txtZIPCodeValue);
            this.Controls.Add(this.txtCityValue);
            this.Controls.Add(this.txtCountryValue);
            this.Controls.Add(this.txtAddressValue);
            this.Controls.Add(this.txtEmailValue);
            this.Controls.Add(this.txtNameValue);
            this.Controls.Add(this.txtSurnameValue);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblCompanyTitle);
            this.Controls.Add(this.lblZIPCodeTitle);
            this.Controls.Add(this.lblCityTitle);
            this.Controls.Add(this.lblCountryTitle);
            this.Controls.Add(this.lblAddressTitle);
            this.Controls.Add(this.lblEmailTitle);
            this.Controls.Add(this.lblNameTitle);
            this.Controls.Add(this.lblSurnameTitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RegistrationPopup";
            this.Size = new System.Drawing.Size(496, 200);
            ((System.ComponentModel.ISupportInitialize)(this.txtSurnameValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtNameValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAddressValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCityValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtZIPCodeValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmailValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountryValue)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblSurnameTitle;
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSurnameValue;
        private Infragistics.Win.Misc.UltraLabel lblNameTitle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtNameValue;
        private Infragistics.Win.Misc.UltraLabel lblAddressTitle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtAddressValue;
        private Infragistics.Win.Misc.UltraLabel lblCityTitle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCityValue;
        private Infragistics.Win.Misc.UltraLabel lblZIPCodeTitle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtZIPCodeValue;
        private Infragistics.Win.Misc.UltraLabel lblCompanyTitle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCompanyValue;
        private Infragistics.Win.Misc.UltraLabel lblEmailTitle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEmailValue;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picEmailCheck;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.Misc.UltraLabel lblSendEmail;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCountryValue;
        private Infragistics.Win.Misc.UltraLabel lblCountryTitle;
    }
}
