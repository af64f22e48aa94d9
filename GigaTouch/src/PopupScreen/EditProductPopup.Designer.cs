namespace GigaTouch.PopupScreen
{
    partial class EditProductPopup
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
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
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
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditProductPopup));
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.grpBack = new Infragistics.Win.Misc.UltraPanel();
            this.grpInfoPicture = new Infragistics.Win.Misc.UltraPanel();
            this.cmdInfoPicture = new Infragistics.Win.Misc.UltraButton();
            this.lblInfoPicture = new Infragistics.Win.Misc.UltraLabel();
            this.grpSelectionPicture = new Infragistics.Win.Misc.UltraPanel();
            this.cmdSelectionPicture = new Infragistics.Win.Misc.UltraButton();
            this.lblSelectionPicture = new Infragistics.Win.Misc.UltraLabel();
            this.grpManagementDateTimes = new Infragistics.Win.Misc.UltraPanel();
            this.lblLastEditTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblLastEditValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblCreationValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblCreationTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpLink = new Infragistics.Win.Misc.UltraPanel();
            this.cmbLink = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.picLink = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblLink = new Infragistics.Win.Misc.UltraLabel();
            this.grpPriceLines = new Infragistics.Win.Misc.UltraPanel();
            this.cmdPriceLines = new Infragistics.Win.Misc.UltraButton();
            this.lblPriceLines = new Infragistics.Win.Misc.UltraLabel();
            this.grpPrices = new Infragistics.Win.Misc.UltraPanel();
            this.cmdPrices = new Infragistics.Win.Misc.UltraButton();
            this.lblPrices = new Infragistics.Win.Misc.UltraLabel();
            this.grpCreatedOnVM = new Infragistics.Win.Misc.UltraPanel();
            this.chkCreatedOnVM = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpObsolete = new Infragistics.Win.Misc.UltraPanel();
            this.chkObsolete = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpBarcode = new Infragistics.Win.Misc.UltraPanel();
            this.txtBarcode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblBarcode = new Infragistics.Win.Misc.UltraLabel();
            this.grpDescription2 = new Infragistics.Win.Misc.UltraPanel();
            this.cmdDescription2 = new Infragistics.Win.Misc.UltraButton();
            this.picDescription2Flag = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblDescription2 = new Infragistics.Win.Misc.UltraLabel();
            this.grpDescription1 = new Infragistics.Win.Misc.UltraPanel();
            this.cmdDescription1 = new Infragistics.Win.Misc.UltraButton();
            this.picDescription1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.picDescription1Flag = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblDescription1 = new Infragistics.Win.Misc.UltraLabel();
            this.grpName = new Infragistics.Win.Misc.UltraPanel();
            this.cmdName = new Infragistics.Win.Misc.UltraButton();
            this.cmdGenerateName = new Infragistics.Win.Misc.UltraButton();
            this.picNameFlag = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblName = new Infragistics.Win.Misc.UltraLabel();
            this.grpCode = new Infragistics.Win.Misc.UltraPanel();
            this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.picCode = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblCode = new Infragistics.Win.Misc.UltraLabel();
            this.grpId = new Infragistics.Win.Misc.UltraPanel();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblId = new Infragistics.Win.Misc.UltraLabel();
            this.grpMessageEdit = new Infragistics.Win.Misc.UltraPanel();
            this.grdMessages = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblMessageEditTitle = new Infragistics.Win.Misc.UltraLabel();
            this.cmdConfirm = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.grpPriceEdit = new Infragistics.Win.Misc.UltraPanel();
            this.grdPrice = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.lblPriceEditTitle = new Infragistics.Win.Misc.UltraLabel();
            this.cmdConfirmPrice = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancelPrice = new Infragistics.Win.Misc.UltraButton();
            this.grpPictureEdit = new Infragistics.Win.Misc.UltraPanel();
            this.grpPictureSizes = new Infragistics.Win.Misc.UltraPanel();
            this.grpPictureSize = new Infragistics.Win.Misc.UltraPanel();
            this.lblPictureSizeValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblPictureSizeTitle = new Infragistics.Win.Misc.UltraLabel();
            this.picPictureSize = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.grpPictureBoxSize = new Infragistics.Win.Misc.UltraPanel();
            this.lblPictureBoxSizeValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblPictureBoxSizeTitle = new Infragistics.Win.Misc.UltraLabel();
            this.picPictureBoxSize = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.grpPicturePreview = new Infragistics.Win.Misc.UltraPanel();
            this.picPicturePreview = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.cmdPicturePreview = new Infragistics.Win.Misc.UltraButton();
            this.lblPictureEditInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.lblPictureEditTitle = new Infragistics.Win.Misc.UltraLabel();
            this.cmdConfirmPictureEdit = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancelPictureEdit = new Infragistics.Win.Misc.UltraButton();
            this.grpPictureLanguage = new Infragistics.Win.Misc.UltraPanel();
            this.lblLanguage = new Infragistics.Win.Misc.UltraLabel();
            this.cmdLanguageAction = new Infragistics.Win.Misc.UltraButton();
            this.cmbPictureLanguage = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.picInfoFlag = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.picSelectionFlag = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpBack).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpInfoPicture.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpInfoPicture).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpSelectionPicture.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpSelectionPicture).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpManagementDateTimes.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpManagementDateTimes).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpLink.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpLink).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLink)).BeginInit();
            ((System.Windows.Forms.Control)this.grpPriceLines.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPriceLines).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPrices.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPrices).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpCreatedOnVM.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpCreatedOnVM).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkCreatedOnVM)).BeginInit();
            ((System.Windows.Forms.Control)this.grpObsolete.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpObsolete).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkObsolete)).BeginInit();
            ((System.Windows.Forms.Control)this.grpBarcode.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpBarcode).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBarcode)).BeginInit();
            ((System.Windows.Forms.Control)this.grpDescription2.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpDescription2).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpDescription1.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpDescription1).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpName.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpName).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpCode.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpCode).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            ((System.Windows.Forms.Control)this.grpId.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpId).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            ((System.Windows.Forms.Control)this.grpMessageEdit.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpMessageEdit).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMessages)).BeginInit();
            ((System.Windows.Forms.Control)this.grpPriceEdit.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPriceEdit).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPrice)).BeginInit();
            ((System.Windows.Forms.Control)this.grpPictureEdit.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPictureEdit).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPictureSizes.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPictureSizes).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPictureSize.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPictureSize).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPictureBoxSize.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPictureBoxSize).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPicturePreview.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPicturePreview).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPictureLanguage.ClientArea).SuspendLayout();
            ((System.Windows.Forms.Control)this.grpPictureLanguage).SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPictureLanguage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance1;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Margin = new System.Windows.Forms.Padding(2);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Padding = new System.Drawing.Size(0, 2);
            this.lblInstructions.Size = new System.Drawing.Size(560, 32);
            this.lblInstructions.TabIndex = 2;
            this.lblInstructions.Text = "INSTRUCTIONS";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpBack
            // 
            appearance2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpBack.Appearance = appearance2;
            // 
            // grpBack.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpInfoPicture);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpSelectionPicture);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpManagementDateTimes);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpLink);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpPriceLines);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpPrices);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpCreatedOnVM);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpObsolete);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpBarcode);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpDescription2);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpDescription1);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpName);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpCode);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpId);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblInstructions);
            this.grpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBack.Location = new System.Drawing.Point(0, 0);
            this.grpBack.Name = "grpBack";
            this.grpBack.Size = new System.Drawing.Size(560, 575);
            this.grpBack.TabIndex = 11;
            // 
            // grpInfoPicture
            // 
            this.grpInfoPicture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpInfoPicture.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpInfoPicture.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdInfoPicture);
            ((System.Windows.Forms.Control)this.grpInfoPicture.ClientArea).Controls.Add((System.Windows.Forms.Control)this.picInfoFlag);
            ((System.Windows.Forms.Control)this.grpInfoPicture.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblInfoPicture);
            this.grpInfoPicture.Location = new System.Drawing.Point(30, 364);
            this.grpInfoPicture.Name = "grpInfoPicture";
            this.grpInfoPicture.Size = new System.Drawing.Size(500, 75);
            this.grpInfoPicture.TabIndex = 20;
            // 
            // cmdInfoPicture
            // 
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.Image = global::GigaTouch.Properties.Resources.NoPicture;
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdInfoPicture.Appearance = appearance4;
            this.cmdInfoPicture.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdInfoPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdInfoPicture.ImageSize = new System.Drawing.Size(50, 50);
            this.cmdInfoPicture.Location = new System.Drawing.Point(120, 0);
            this.cmdInfoPicture.Name = "cmdInfoPicture";
            this.cmdInfoPicture.Size = new System.Drawing.Size(340, 75);
            this.cmdInfoPicture.TabIndex = 0;
            this.cmdInfoPicture.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdInfoPicture.Click += new System.EventHandler(this.cmdInfoPicture_Click);
            // 
            // lblInfoPicture
            // 
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Right";
            appearance5.TextVAlignAsString = "Middle";
            this.lblInfoPicture.Appearance = appearance5;
            this.lblInfoPicture.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblInfoPicture.Location = new System.Drawing.Point(0, 0);
            this.lblInfoPicture.Name = "lblInfoPicture";
            this.lblInfoPicture.Size = new System.Drawing.Size(120, 75);
            this.lblInfoPicture.TabIndex = 0;
            this.lblInfoPicture.Text = "Nutritional info picture";
            this.lblInfoPicture.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpSelectionPicture
            // 
            this.grpSelectionPicture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpSelectionPicture.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpSelectionPicture.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdSelectionPicture);
            ((System.Windows.Forms.Control)this.grpSelectionPicture.ClientArea).Controls.Add((System.Windows.Forms.Control)this.picSelectionFlag);
            ((System.Windows.Forms.Control)this.grpSelectionPicture.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblSelectionPicture);
            this.grpSelectionPicture.Location = new System.Drawing.Point(30, 284);
            this.grpSelectionPicture.Name = "grpSelectionPicture";
            this.grpSelectionPicture.Size = new System.Drawing.Size(500, 75);
            this.grpSelectionPicture.TabIndex = 19;
            // 
            // cmdSelectionPicture
            // 
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.Image = global::GigaTouch.Properties.Resources.NoPicture;
            appearance6.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance6.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdSelectionPicture.Appearance = appearance6;
            this.cmdSelectionPicture.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdSelectionPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdSelectionPicture.ImageSize = new System.Drawing.Size(50, 50);
            this.cmdSelectionPicture.Location = new System.Drawing.Point(120, 0);
            this.cmdSelectionPicture.Name = "cmdSelectionPicture";
            this.cmdSelectionPicture.Size = new System.Drawing.Size(340, 75);
            this.cmdSelectionPicture.TabIndex = 0;
            this.cmdSelectionPicture.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdSelectionPicture.Click += new System.EventHandler(this.cmdSelectionPicture_Click);
            // 
            // lblSelectionPicture
            // 
            appearance7.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance7.TextHAlignAsString = "Right";
            appearance7.TextVAlignAsString = "Middle";
            this.lblSelectionPicture.Appearance = appearance7;
            this.lblSelectionPicture.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSelectionPicture.Location = new System.Drawing.Point(0, 0);
            this.lblSelectionPicture.Name = "lblSelectionPicture";
            this.lblSelectionPicture.Size = new System.Drawing.Size(120, 75);
            this.lblSelectionPicture.TabIndex = 0;
            this.lblSelectionPicture.Text = "Selection picture";
            this.lblSelectionPicture.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpManagementDateTimes
            // 
            // 
            // grpManagementDateTimes.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpManagementDateTimes.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblLastEditTitle);
            ((System.Windows.Forms.Control)this.grpManagementDateTimes.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblLastEditValue);
            ((System.Windows.Forms.Control)this.grpManagementDateTimes.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblCreationValue);
            ((System.Windows.Forms.Control)this.grpManagementDateTimes.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblCreationTitle);
            this.grpManagementDateTimes.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpManagementDateTimes.Location = new System.Drawing.Point(0, 32);
            this.grpManagementDateTimes.Name = "grpManagementDateTimes";
            this.grpManagementDateTimes.Size = new System.Drawing.Size(560, 24);
            this.grpManagementDateTimes.TabIndex = 18;
            // 
            // lblLastEditTitle
            // 
            appearance8.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance8.TextHAlignAsString = "Right";
            appearance8.TextVAlignAsString = "Middle";
            this.lblLastEditTitle.Appearance = appearance8;
            this.lblLastEditTitle.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblLastEditTitle.Location = new System.Drawing.Point(285, 0);
            this.lblLastEditTitle.Name = "lblLastEditTitle";
            this.lblLastEditTitle.Size = new System.Drawing.Size(100, 24);
            this.lblLastEditTitle.TabIndex = 2;
            this.lblLastEditTitle.Text = "ID";
            this.lblLastEditTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblLastEditValue
            // 
            appearance9.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance9.TextHAlignAsString = "Left";
            appearance9.TextVAlignAsString = "Middle";
            this.lblLastEditValue.Appearance = appearance9;
            this.lblLastEditValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblLastEditValue.Location = new System.Drawing.Point(385, 0);
            this.lblLastEditValue.Name = "lblLastEditValue";
            this.lblLastEditValue.Size = new System.Drawing.Size(175, 24);
            this.lblLastEditValue.TabIndex = 3;
            this.lblLastEditValue.Text = "ID";
            this.lblLastEditValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblCreationValue
            // 
            appearance10.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance10.TextHAlignAsString = "Left";
            appearance10.TextVAlignAsString = "Middle";
            this.lblCreationValue.Appearance = appearance10;
            this.lblCreationValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCreationValue.Location = new System.Drawing.Point(100, 0);
            this.lblCreationValue.Name = "lblCreationValue";
            this.lblCreationValue.Size = new System.Drawing.Size(175, 24);
            this.lblCreationValue.TabIndex = 1;
            this.lblCreationValue.Text = "ID";
            this.lblCreationValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblCreationTitle
            // 
            appearance11.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance11.TextHAlignAsString = "Right";
            appearance11.TextVAlignAsString = "Middle";
            this.lblCreationTitle.Appearance = appearance11;
            this.lblCreationTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCreationTitle.Location = new System.Drawing.Point(0, 0);
            this.lblCreationTitle.Name = "lblCreationTitle";
            this.lblCreationTitle.Size = new System.Drawing.Size(100, 24);
            this.lblCreationTitle.TabIndex = 0;
            this.lblCreationTitle.Text = "ID";
            this.lblCreationTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpLink
            // 
            this.grpLink.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpLink.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpLink.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmbLink);
            ((System.Windows.Forms.Control)this.grpLink.ClientArea).Controls.Add((System.Windows.Forms.Control)this.picLink);
            ((System.Windows.Forms.Control)this.grpLink.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblLink);
            this.grpLink.Location = new System.Drawing.Point(30, 520);
            this.grpLink.Name = "grpLink";
            this.grpLink.Size = new System.Drawing.Size(500, 40);
            this.grpLink.TabIndex = 17;
            // 
            // cmbLink
            // 
            this.cmbLink.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmbLink.CheckedListSettings.ItemCheckArea = Infragistics.Win.ItemCheckArea.Item;
            this.cmbLink.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cmbLink.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2013;
            this.cmbLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbLink.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbLink.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.DisplayTextAndPicture;
            this.cmbLink.LimitToList = true;
            this.cmbLink.Location = new System.Drawing.Point(144, 0);
            this.cmbLink.Name = "cmbLink";
            this.cmbLink.Size = new System.Drawing.Size(356, 40);
            this.cmbLink.TabIndex = 2;
            this.cmbLink.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbLink.TextChanged += new System.EventHandler(this.cmbLink_TextChanged);
            // 
            // picLink
            // 
            this.picLink.BorderShadowColor = System.Drawing.Color.Empty;
            this.picLink.Dock = System.Windows.Forms.DockStyle.Left;
            this.picLink.Image = ((object)(resources.GetObject("picLink.Image")));
            this.picLink.Location = new System.Drawing.Point(120, 0);
            this.picLink.Name = "picLink";
            this.picLink.Size = new System.Drawing.Size(24, 40);
            this.picLink.TabIndex = 3;
            // 
            // lblLink
            // 
            appearance12.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance12.TextHAlignAsString = "Right";
            appearance12.TextVAlignAsString = "Middle";
            this.lblLink.Appearance = appearance12;
            this.lblLink.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblLink.Location = new System.Drawing.Point(0, 0);
            this.lblLink.Name = "lblLink";
            this.lblLink.Size = new System.Drawing.Size(120, 40);
            this.lblLink.TabIndex = 0;
            this.lblLink.Text = "Link to category";
            this.lblLink.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpPriceLines
            // 
            this.grpPriceLines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpPriceLines.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpPriceLines.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdPriceLines);
            ((System.Windows.Forms.Control)this.grpPriceLines.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblPriceLines);
            this.grpPriceLines.Location = new System.Drawing.Point(30, 481);
            this.grpPriceLines.Name = "grpPriceLines";
            this.grpPriceLines.Size = new System.Drawing.Size(500, 30);
            this.grpPriceLines.TabIndex = 14;
            // 
            // cmdPriceLines
            // 
            appearance13.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdPriceLines.Appearance = appearance13;
            this.cmdPriceLines.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdPriceLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdPriceLines.Location = new System.Drawing.Point(120, 0);
            this.cmdPriceLines.Name = "cmdPriceLines";
            this.cmdPriceLines.Size = new System.Drawing.Size(380, 30);
            this.cmdPriceLines.TabIndex = 0;
            this.cmdPriceLines.Text = "PriceLines";
            this.cmdPriceLines.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdPriceLines.Click += new System.EventHandler(this.cmdPriceLines_Click);
            // 
            // lblPriceLines
            // 
            appearance14.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance14.TextHAlignAsString = "Right";
            appearance14.TextVAlignAsString = "Middle";
            this.lblPriceLines.Appearance = appearance14;
            this.lblPriceLines.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPriceLines.Location = new System.Drawing.Point(0, 0);
            this.lblPriceLines.Name = "lblPriceLines";
            this.lblPriceLines.Size = new System.Drawing.Size(120, 30);
            this.lblPriceLines.TabIndex = 0;
            this.lblPriceLines.Text = "PriceLines";
            this.lblPriceLines.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpPrices
            // 
            this.grpPrices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpPrices.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpPrices.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdPrices);
            ((System.Windows.Forms.Control)this.grpPrices.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblPrices);
            this.grpPrices.Location = new System.Drawing.Point(30, 445);
            this.grpPrices.Name = "grpPrices";
            this.grpPrices.Size = new System.Drawing.Size(500, 30);
            this.grpPrices.TabIndex = 13;
            // 
            // cmdPrices
            // 
            appearance15.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdPrices.Appearance = appearance15;
            this.cmdPrices.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdPrices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdPrices.Location = new System.Drawing.Point(120, 0);
            this.cmdPrices.Name = "cmdPrices";
            this.cmdPrices.Size = new System.Drawing.Size(380, 30);
            this.cmdPrices.TabIndex = 0;
            this.cmdPrices.Text = "Prices";
            this.cmdPrices.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdPrices.Click += new System.EventHandler(this.cmdPrices_Click);
            // 
            // lblPrices
            // 
            appearance16.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance16.TextHAlignAsString = "Right";
            appearance16.TextVAlignAsString = "Middle";
            this.lblPrices.Appearance = appearance16;
            this.lblPrices.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPrices.Location = new System.Drawing.Point(0, 0);
            this.lblPrices.Name = "lblPrices";
            this.lblPrices.Size = new System.Drawing.Size(120, 30);
            this.lblPrices.TabIndex = 0;
            this.lblPrices.Text = "Prices";
            this.lblPrices.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpCreatedOnVM
            // 
            this.grpCreatedOnVM.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpCreatedOnVM.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpCreatedOnVM.ClientArea).Controls.Add((System.Windows.Forms.Control)this.chkCreatedOnVM);
            this.grpCreatedOnVM.Enabled = false;
            this.grpCreatedOnVM.Location = new System.Drawing.Point(342, 98);
            this.grpCreatedOnVM.Name = "grpCreatedOnVM";
            this.grpCreatedOnVM.Size = new System.Drawing.Size(188, 30);
            this.grpCreatedOnVM.TabIndex = 12;
            // 
            // chkCreatedOnVM
            // 
            appearance17.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance17.TextHAlignAsString = "Right";
            appearance17.TextVAlignAsString = "Middle";
            this.chkCreatedOnVM.Appearance = appearance17;
            this.chkCreatedOnVM.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkCreatedOnVM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkCreatedOnVM.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkCreatedOnVM.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkCreatedOnVM.Location = new System.Drawing.Point(0, 0);
            this.chkCreatedOnVM.Name = "chkCreatedOnVM";
            this.chkCreatedOnVM.Size = new System.Drawing.Size(188, 30);
            this.chkCreatedOnVM.TabIndex = 0;
            this.chkCreatedOnVM.Text = "Created on machine";
            this.chkCreatedOnVM.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpObsolete
            // 
            this.grpObsolete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpObsolete.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpObsolete.ClientArea).Controls.Add((System.Windows.Forms.Control)this.chkObsolete);
            this.grpObsolete.Location = new System.Drawing.Point(342, 62);
            this.grpObsolete.Name = "grpObsolete";
            this.grpObsolete.Size = new System.Drawing.Size(188, 30);
            this.grpObsolete.TabIndex = 11;
            // 
            // chkObsolete
            // 
            appearance18.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance18.TextHAlignAsString = "Right";
            appearance18.TextVAlignAsString = "Middle";
            this.chkObsolete.Appearance = appearance18;
            this.chkObsolete.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkObsolete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkObsolete.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkObsolete.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkObsolete.Location = new System.Drawing.Point(0, 0);
            this.chkObsolete.Name = "chkObsolete";
            this.chkObsolete.Size = new System.Drawing.Size(188, 30);
            this.chkObsolete.TabIndex = 0;
            this.chkObsolete.Text = "Obsolete";
            this.chkObsolete.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpBarcode
            // 
            this.grpBarcode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpBarcode.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpBarcode.ClientArea).Controls.Add((System.Windows.Forms.Control)this.txtBarcode);
            ((System.Windows.Forms.Control)this.grpBarcode.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblBarcode);
            this.grpBarcode.Location = new System.Drawing.Point(30, 134);
            this.grpBarcode.Name = "grpBarcode";
            this.grpBarcode.Size = new System.Drawing.Size(300, 30);
            this.grpBarcode.TabIndex = 10;
            // 
            // txtBarcode
            // 
            appearance19.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance19.TextHAlignAsString = "Center";
            appearance19.TextVAlignAsString = "Middle";
            this.txtBarcode.Appearance = appearance19;
            this.txtBarcode.AutoSize = false;
            this.txtBarcode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2013;
            this.txtBarcode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBarcode.Location = new System.Drawing.Point(120, 0);
            this.txtBarcode.MaxLength = 13;
            this.txtBarcode.Multiline = true;
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(180, 30);
            this.txtBarcode.TabIndex = 0;
            this.txtBarcode.Text = "545113215418";
            this.txtBarcode.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblBarcode
            // 
            appearance20.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance20.TextHAlignAsString = "Right";
            appearance20.TextVAlignAsString = "Middle";
            this.lblBarcode.Appearance = appearance20;
            this.lblBarcode.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblBarcode.Location = new System.Drawing.Point(0, 0);
            this.lblBarcode.Name = "lblBarcode";
            this.lblBarcode.Size = new System.Drawing.Size(120, 30);
            this.lblBarcode.TabIndex = 0;
            this.lblBarcode.Text = "Barcode";
            this.lblBarcode.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpDescription2
            // 
            this.grpDescription2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpDescription2.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpDescription2.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdDescription2);
            ((System.Windows.Forms.Control)this.grpDescription2.ClientArea).Controls.Add((System.Windows.Forms.Control)this.picDescription2Flag);
            ((System.Windows.Forms.Control)this.grpDescription2.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblDescription2);
            this.grpDescription2.Location = new System.Drawing.Point(30, 248);
            this.grpDescription2.Name = "grpDescription2";
            this.grpDescription2.Size = new System.Drawing.Size(500, 30);
            this.grpDescription2.TabIndex = 7;
            // 
            // cmdDescription2
            // 
            appearance21.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdDescription2.Appearance = appearance21;
            this.cmdDescription2.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdDescription2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdDescription2.Location = new System.Drawing.Point(120, 0);
            this.cmdDescription2.Name = "cmdDescription2";
            this.cmdDescription2.Size = new System.Drawing.Size(340, 30);
            this.cmdDescription2.TabIndex = 0;
            this.cmdDescription2.Text = "description 2";
            this.cmdDescription2.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdDescription2.Click += new System.EventHandler(this.cmdDescription2_Click);
            // 
            // picDescription2Flag
            // 
            this.picDescription2Flag.BorderShadowColor = System.Drawing.Color.Empty;
            this.picDescription2Flag.Dock = System.Windows.Forms.DockStyle.Right;
            this.picDescription2Flag.Image = ((object)(resources.GetObject("picDescription2Flag.Image")));
            this.picDescription2Flag.Location = new System.Drawing.Point(460, 0);
            this.picDescription2Flag.Name = "picDescription2Flag";
            this.picDescription2Flag.Size = new System.Drawing.Size(40, 30);
            this.picDescription2Flag.TabIndex = 6;
            // 
            // lblDescription2
            // 
            appearance22.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance22.TextHAlignAsString = "Right";
            appearance22.TextVAlignAsString = "Middle";
            this.lblDescription2.Appearance = appearance22;
            this.lblDescription2.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDescription2.Location = new System.Drawing.Point(0, 0);
            this.lblDescription2.Name = "lblDescription2";
            this.lblDescription2.Size = new System.Drawing.Size(120, 30);
            this.lblDescription2.TabIndex = 0;
            this.lblDescription2.Text = "Description 2";
            this.lblDescription2.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpDescription1
            // 
            this.grpDescription1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpDescription1.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpDescription1.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdDescription1);
            ((System.Windows.Forms.Control)this.grpDescription1.ClientArea).Controls.Add((System.Windows.Forms.Control)this.picDescription1);
            ((System.Windows.Forms.Control)this.grpDescription1.ClientArea).Controls.Add((System.Windows.Forms.Control)this.picDescription1Flag);
            ((System.Windows.Forms.Control)this.grpDescription1.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblDescription1);
            this.grpDescription1.Location = new System.Drawing.Point(30, 212);
            this.grpDescription1.Name = "grpDescription1";
            this.grpDescription1.Size = new System.Drawing.Size(500, 30);
            this.grpDescription1.TabIndex = 6;
            // 
            // cmdDescription1
            // 
            appearance23.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdDescription1.Appearance = appearance23;
            this.cmdDescription1.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdDescription1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdDescription1.Location = new System.Drawing.Point(144, 0);
            this.cmdDescription1.Name = "cmdDescription1";
            this.cmdDescription1.Size = new System.Drawing.Size(316, 30);
            this.cmdDescription1.TabIndex = 0;
            this.cmdDescription1.Text = "description 1";
            this.cmdDescription1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdDescription1.Click += new System.EventHandler(this.cmdDescription1_Click);
            // 
            // picDescription1
            // 
            this.picDescription1.BorderShadowColor = System.Drawing.Color.Empty;
            this.picDescription1.Dock = System.Windows.Forms.DockStyle.Left;
            this.picDescription1.Image = ((object)(resources.GetObject("picDescription1.Image")));
            this.picDescription1.Location = new System.Drawing.Point(120, 0);
            this.picDescription1.Name = "picDescription1";
            this.picDescription1.Size = new System.Drawing.Size(24, 30);
            this.picDescription1.TabIndex = 4;
            // 
            // picDescription1Flag
            // 
            this.picDescription1Flag.BorderShadowColor = System.Drawing.Color.Empty;
            this.picDescription1Flag.Dock = System.Windows.Forms.DockStyle.Right;
            this.picDescription1Flag.Image = ((object)(resources.GetObject("picDescription1Flag.Image")));
            this.picDescription1Flag.Location = new System.Drawing.Point(460, 0);
            this.picDescription1Flag.Name = "picDescription1Flag";
            this.picDescription1Flag.Size = new System.Drawing.Size(40, 30);
            this.picDescription1Flag.TabIndex = 5;
            // 
            // lblDescription1
            // 
            appearance24.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance24.TextHAlignAsString = "Right";
            appearance24.TextVAlignAsString = "Middle";
            this.lblDescription1.Appearance = appearance24;
            this.lblDescription1.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDescription1.Location = new System.Drawing.Point(0, 0);
            this.lblDescription1.Name = "lblDescription1";
            this.lblDescription1.Size = new System.Drawing.Size(120, 30);
            this.lblDescription1.TabIndex = 0;
            this.lblDescription1.Text = "Description 1";
            this.lblDescription1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpName
            // 
            this.grpName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpName.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpName.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdName);
            ((System.Windows.Forms.Control)this.grpName.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdGenerateName);
            ((System.Windows.Forms.Control)this.grpName.ClientArea).Controls.Add((System.Windows.Forms.Control)this.picNameFlag);
            ((System.Windows.Forms.Control)this.grpName.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblName);
            this.grpName.Location = new System.Drawing.Point(30, 176);
            this.grpName.Name = "grpName";
            this.grpName.Size = new System.Drawing.Size(500, 30);
            this.grpName.TabIndex = 5;
            // 
            // cmdName
            // 
            appearance25.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdName.Appearance = appearance25;
            this.cmdName.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdName.Location = new System.Drawing.Point(120, 0);
            this.cmdName.Name = "cmdName";
            this.cmdName.Size = new System.Drawing.Size(310, 30);
            this.cmdName.TabIndex = 0;
            this.cmdName.Text = "name";
            this.cmdName.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdName.Click += new System.EventHandler(this.cmdName_Click);
            // 
            // cmdGenerateName
            // 
            appearance26.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance26.Image = global::GigaTouch.Properties.Resources.cmdGenerate;
            this.cmdGenerateName.Appearance = appearance26;
            this.cmdGenerateName.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdGenerateName.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdGenerateName.Location = new System.Drawing.Point(430, 0);
            this.cmdGenerateName.Name = "cmdGenerateName";
            this.cmdGenerateName.Size = new System.Drawing.Size(30, 30);
            this.cmdGenerateName.TabIndex = 1;
            this.cmdGenerateName.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdGenerateName.Click += new System.EventHandler(this.cmdGenerateName_Click);
            // 
            // picNameFlag
            // 
            this.picNameFlag.BorderShadowColor = System.Drawing.Color.Empty;
            this.picNameFlag.Dock = System.Windows.Forms.DockStyle.Right;
            this.picNameFlag.Image = ((object)(resources.GetObject("picNameFlag.Image")));
            this.picNameFlag.Location = new System.Drawing.Point(460, 0);
            this.picNameFlag.Name = "picNameFlag";
            this.picNameFlag.Size = new System.Drawing.Size(40, 30);
            this.picNameFlag.TabIndex = 6;
            // 
            // lblName
            // 
            appearance27.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance27.TextHAlignAsString = "Right";
            appearance27.TextVAlignAsString = "Middle";
            this.lblName.Appearance = appearance27;
            this.lblName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblName.Location = new System.Drawing.Point(0, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(120, 30);
            this.lblName.TabIndex = 0;
            this.lblName.Text = columnName_Name;
            this.lblName.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpCode
            // 
            this.grpCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpCode.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpCode.ClientArea).Controls.Add((System.Windows.Forms.Control)this.txtCode);
            ((System.Windows.Forms.Control)this.grpCode.ClientArea).Controls.Add((System.Windows.Forms.Control)this.picCode);
            ((System.Windows.Forms.Control)this.grpCode.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblCode);
            this.grpCode.Location = new System.Drawing.Point(30, 98);
            this.grpCode.Name = "grpCode";
            this.grpCode.Size = new System.Drawing.Size(300, 30);
            this.grpCode.TabIndex = 4;
            // 
            // txtCode
            // 
            appearance28.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance28.TextHAlignAsString = "Center";
            appearance28.TextVAlignAsString = "Middle";
            this.txtCode.Appearance = appearance28;
            this.txtCode.AutoSize = false;
            this.txtCode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2013;
            this.txtCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCode.Location = new System.Drawing.Point(144, 0);
            this.txtCode.MaxLength = 6;
            this.txtCode.Multiline = true;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(156, 30);
            this.txtCode.TabIndex = 0;
            this.txtCode.Text = "Prod1";
            this.txtCode.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.txtCode.ValueChanged += new System.EventHandler(this.txtCode_ValueChanged);
            // 
            // picCode
            // 
            this.picCode.BorderShadowColor = System.Drawing.Color.Empty;
            this.picCode.Dock = System.Windows.Forms.DockStyle.Left;
            this.picCode.Image = ((object)(resources.GetObject("picCode.Image")));
            this.picCode.Location = new System.Drawing.Point(120, 0);
            this.picCode.Name = "picCode";
            this.picCode.Size = new System.Drawing.Size(24, 30);
            this.picCode.TabIndex = 1;
            // 
            // lblCode
            // 
            appearance29.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance29.TextHAlignAsString = "Right";
            appearance29.TextVAlignAsString = "Middle";
            this.lblCode.Appearance = appearance29;
            this.lblCode.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCode.Location = new System.Drawing.Point(0, 0);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(120, 30);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpId
            // 
            this.grpId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpId.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpId.ClientArea).Controls.Add((System.Windows.Forms.Control)this.txtId);
            ((System.Windows.Forms.Control)this.grpId.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblId);
            this.grpId.Location = new System.Drawing.Point(30, 62);
            this.grpId.Name = "grpId";
            this.grpId.Size = new System.Drawing.Size(300, 30);
            this.grpId.TabIndex = 3;
            // 
            // txtId
            // 
            appearance30.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance30.TextHAlignAsString = "Center";
            appearance30.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance30;
            this.txtId.AutoSize = false;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2013;
            this.txtId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtId.Location = new System.Drawing.Point(120, 0);
            this.txtId.Multiline = true;
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(180, 30);
            this.txtId.TabIndex = 0;
            this.txtId.Text = "00";
            this.txtId.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblId
            // 
            appearance31.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance31.TextHAlignAsString = "Right";
            appearance31.TextVAlignAsString = "Middle";
            this.lblId.Appearance = appearance31;
            this.lblId.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblId.Location = new System.Drawing.Point(0, 0);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(120, 30);
            this.lblId.TabIndex = 0;
            this.lblId.Text = "ID";
            this.lblId.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpMessageEdit
            // 
            appearance32.BackColor = System.Drawing.Color.Gainsboro;
            appearance32.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance32.BorderColor2 = System.Drawing.Color.MidnightBlue;
            this.grpMessageEdit.Appearance = appearance32;
            this.grpMessageEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            // 
            // grpMessageEdit.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpMessageEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grdMessages);
            ((System.Windows.Forms.Control)this.grpMessageEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblMessageEditTitle);
            ((System.Windows.Forms.Control)this.grpMessageEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdConfirm);
            ((System.Windows.Forms.Control)this.grpMessageEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdCancel);
            this.grpMessageEdit.Location = new System.Drawing.Point(10, 30);
            this.grpMessageEdit.Name = "grpMessageEdit";
            this.grpMessageEdit.Size = new System.Drawing.Size(540, 530);
            this.grpMessageEdit.TabIndex = 17;
            this.grpMessageEdit.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grdMessages
            // 
            this.grdMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdMessages.Location = new System.Drawing.Point(5, 27);
            this.grdMessages.Name = "grdMessages";
            this.grdMessages.Size = new System.Drawing.Size(524, 451);
            this.grdMessages.TabIndex = 31;
            this.grdMessages.Text = "ultraGrid1";
            // 
            // lblMessageEditTitle
            // 
            appearance33.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance33.TextVAlignAsString = "Top";
            this.lblMessageEditTitle.Appearance = appearance33;
            this.lblMessageEditTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMessageEditTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblMessageEditTitle.Location = new System.Drawing.Point(0, 0);
            this.lblMessageEditTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblMessageEditTitle.Name = "lblMessageEditTitle";
            this.lblMessageEditTitle.Padding = new System.Drawing.Size(0, 2);
            this.lblMessageEditTitle.Size = new System.Drawing.Size(534, 22);
            this.lblMessageEditTitle.TabIndex = 32;
            this.lblMessageEditTitle.Text = "INSTRUCTIONS";
            this.lblMessageEditTitle.UseAppStyling = false;
            this.lblMessageEditTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmdConfirm
            // 
            this.cmdConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance34.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance34.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance34.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdConfirm.Appearance = appearance34;
            this.cmdConfirm.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdConfirm.ImageSize = new System.Drawing.Size(24, 24);
            this.cmdConfirm.Location = new System.Drawing.Point(381, 484);
            this.cmdConfirm.Name = "cmdConfirm";
            this.cmdConfirm.Size = new System.Drawing.Size(148, 32);
            this.cmdConfirm.TabIndex = 26;
            this.cmdConfirm.Text = "Ok";
            this.cmdConfirm.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdConfirm.Click += new System.EventHandler(this.cmdConfirm_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance35.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance35.Image = global::GigaTouch.Properties.Resources.cmdAbort;
            this.cmdCancel.Appearance = appearance35;
            this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdCancel.ImageSize = new System.Drawing.Size(24, 24);
            this.cmdCancel.Location = new System.Drawing.Point(5, 484);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(148, 32);
            this.cmdCancel.TabIndex = 25;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // grpPriceEdit
            // 
            appearance36.BackColor = System.Drawing.Color.Gainsboro;
            appearance36.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance36.BorderColor2 = System.Drawing.Color.MidnightBlue;
            this.grpPriceEdit.Appearance = appearance36;
            this.grpPriceEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            // 
            // grpPriceEdit.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpPriceEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grdPrice);
            ((System.Windows.Forms.Control)this.grpPriceEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblPriceEditTitle);
            ((System.Windows.Forms.Control)this.grpPriceEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdConfirmPrice);
            ((System.Windows.Forms.Control)this.grpPriceEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdCancelPrice);
            this.grpPriceEdit.Location = new System.Drawing.Point(10, 30);
            this.grpPriceEdit.Name = "grpPriceEdit";
            this.grpPriceEdit.Size = new System.Drawing.Size(540, 530);
            this.grpPriceEdit.TabIndex = 18;
            this.grpPriceEdit.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grdPrice
            // 
            this.grdPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdPrice.Location = new System.Drawing.Point(5, 27);
            this.grdPrice.Name = "grdPrice";
            this.grdPrice.Size = new System.Drawing.Size(524, 451);
            this.grdPrice.TabIndex = 31;
            this.grdPrice.Text = "ultraGrid1";
            // 
            // lblPriceEditTitle
            // 
            appearance37.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance37.TextVAlignAsString = "Top";
            this.lblPriceEditTitle.Appearance = appearance37;
            this.lblPriceEditTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPriceEditTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPriceEditTitle.Location = new System.Drawing.Point(0, 0);
            this.lblPriceEditTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblPriceEditTitle.Name = "lblPriceEditTitle";
            this.lblPriceEditTitle.Padding = new System.Drawing.Size(0, 2);
            this.lblPriceEditTitle.Size = new System.Drawing.Size(534, 22);
            this.lblPriceEditTitle.TabIndex = 32;
            this.lblPriceEditTitle.Text = "INSTRUCTIONS";
            this.lblPriceEditTitle.UseAppStyling = false;
            this.lblPriceEditTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmdConfirmPrice
            // 
            this.cmdConfirmPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance38.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance38.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance38.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdConfirmPrice.Appearance = appearance38;
            this.cmdConfirmPrice.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdConfirmPrice.ImageSize = new System.Drawing.Size(24, 24);
            this.cmdConfirmPrice.Location = new System.Drawing.Point(381, 484);
            this.cmdConfirmPrice.Name = "cmdConfirmPrice";
            this.cmdConfirmPrice.Size = new System.Drawing.Size(148, 32);
            this.cmdConfirmPrice.TabIndex = 26;
            this.cmdConfirmPrice.Text = "Ok";
            this.cmdConfirmPrice.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdConfirmPrice.Click += new System.EventHandler(this.cmdConfirmPrice_Click);
            // 
            // cmdCancelPrice
            // 
            this.cmdCancelPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance39.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance39.Image = global::GigaTouch.Properties.Resources.cmdAbort;
            this.cmdCancelPrice.Appearance = appearance39;
            this.cmdCancelPrice.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdCancelPrice.ImageSize = new System.Drawing.Size(24, 24);
            this.cmdCancelPrice.Location = new System.Drawing.Point(5, 484);
            this.cmdCancelPrice.Name = "cmdCancelPrice";
            this.cmdCancelPrice.Size = new System.Drawing.Size(148, 32);
            this.cmdCancelPrice.TabIndex = 25;
            this.cmdCancelPrice.Text = "Cancel";
            this.cmdCancelPrice.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdCancelPrice.Click += new System.EventHandler(this.cmdCancelPrice_Click);
            // 
            // grpPictureEdit
            // 
            appearance40.BackColor = System.Drawing.Color.Gainsboro;
            appearance40.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance40.BorderColor2 = System.Drawing.Color.MidnightBlue;
            this.grpPictureEdit.Appearance = appearance40;
            this.grpPictureEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            // 
            // grpPictureEdit.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpPictureEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpPictureLanguage);
            ((System.Windows.Forms.Control)this.grpPictureEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpPictureSizes);
            ((System.Windows.Forms.Control)this.grpPictureEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpPicturePreview);
            ((System.Windows.Forms.Control)this.grpPictureEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblPictureEditInstructions);
            ((System.Windows.Forms.Control)this.grpPictureEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblPictureEditTitle);
            ((System.Windows.Forms.Control)this.grpPictureEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdConfirmPictureEdit);
            ((System.Windows.Forms.Control)this.grpPictureEdit.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdCancelPictureEdit);
            this.grpPictureEdit.Location = new System.Drawing.Point(10, 30);
            this.grpPictureEdit.Name = "grpPictureEdit";
            this.grpPictureEdit.Size = new System.Drawing.Size(540, 530);
            this.grpPictureEdit.TabIndex = 19;
            this.grpPictureEdit.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpPictureSizes
            // 
            this.grpPictureSizes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpPictureSizes.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpPictureSizes.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpPictureSize);
            ((System.Windows.Forms.Control)this.grpPictureSizes.ClientArea).Controls.Add((System.Windows.Forms.Control)this.grpPictureBoxSize);
            this.grpPictureSizes.Location = new System.Drawing.Point(462, 49);
            this.grpPictureSizes.Name = "grpPictureSizes";
            this.grpPictureSizes.Size = new System.Drawing.Size(70, 397);
            this.grpPictureSizes.TabIndex = 21;
            // 
            // grpPictureSize
            // 
            // 
            // grpPictureSize.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpPictureSize.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblPictureSizeValue);
            ((System.Windows.Forms.Control)this.grpPictureSize.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblPictureSizeTitle);
            ((System.Windows.Forms.Control)this.grpPictureSize.ClientArea).Controls.Add((System.Windows.Forms.Control)this.picPictureSize);
            this.grpPictureSize.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpPictureSize.Location = new System.Drawing.Point(0, 160);
            this.grpPictureSize.Name = "grpPictureSize";
            this.grpPictureSize.Size = new System.Drawing.Size(70, 160);
            this.grpPictureSize.TabIndex = 22;
            // 
            // lblPictureSizeValue
            // 
            appearance41.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance41.TextHAlignAsString = "Left";
            appearance41.TextVAlignAsString = "Middle";
            this.lblPictureSizeValue.Appearance = appearance41;
            this.lblPictureSizeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPictureSizeValue.Location = new System.Drawing.Point(0, 115);
            this.lblPictureSizeValue.Name = "lblPictureSizeValue";
            this.lblPictureSizeValue.Size = new System.Drawing.Size(70, 45);
            this.lblPictureSizeValue.TabIndex = 2;
            this.lblPictureSizeValue.Text = "160 x 118";
            this.lblPictureSizeValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblPictureSizeTitle
            // 
            appearance42.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance42.TextHAlignAsString = "Left";
            appearance42.TextVAlignAsString = "Middle";
            this.lblPictureSizeTitle.Appearance = appearance42;
            this.lblPictureSizeTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPictureSizeTitle.Location = new System.Drawing.Point(0, 70);
            this.lblPictureSizeTitle.Name = "lblPictureSizeTitle";
            this.lblPictureSizeTitle.Size = new System.Drawing.Size(70, 45);
            this.lblPictureSizeTitle.TabIndex = 1;
            this.lblPictureSizeTitle.Text = "Image:";
            this.lblPictureSizeTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // picPictureSize
            // 
            appearance43.ImageVAlign = Infragistics.Win.VAlign.Bottom;
            this.picPictureSize.Appearance = appearance43;
            this.picPictureSize.BorderShadowColor = System.Drawing.Color.Empty;
            this.picPictureSize.Dock = System.Windows.Forms.DockStyle.Top;
            this.picPictureSize.Image = ((object)(resources.GetObject("picPictureSize.Image")));
            this.picPictureSize.Location = new System.Drawing.Point(0, 0);
            this.picPictureSize.Name = "picPictureSize";
            this.picPictureSize.Size = new System.Drawing.Size(70, 70);
            this.picPictureSize.TabIndex = 0;
            // 
            // grpPictureBoxSize
            // 
            // 
            // grpPictureBoxSize.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpPictureBoxSize.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblPictureBoxSizeValue);
            ((System.Windows.Forms.Control)this.grpPictureBoxSize.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblPictureBoxSizeTitle);
            ((System.Windows.Forms.Control)this.grpPictureBoxSize.ClientArea).Controls.Add((System.Windows.Forms.Control)this.picPictureBoxSize);
            this.grpPictureBoxSize.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpPictureBoxSize.Location = new System.Drawing.Point(0, 0);
            this.grpPictureBoxSize.Name = "grpPictureBoxSize";
            this.grpPictureBoxSize.Size = new System.Drawing.Size(70, 160);
            this.grpPictureBoxSize.TabIndex = 21;
            // 
            // lblPictureBoxSizeValue
            // 
            appearance44.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance44.TextHAlignAsString = "Left";
            appearance44.TextVAlignAsString = "Middle";
            this.lblPictureBoxSizeValue.Appearance = appearance44;
            this.lblPictureBoxSizeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPictureBoxSizeValue.Location = new System.Drawing.Point(0, 115);
            this.lblPictureBoxSizeValue.Name = "lblPictureBoxSizeValue";
            this.lblPictureBoxSizeValue.Size = new System.Drawing.Size(70, 45);
            this.lblPictureBoxSizeValue.TabIndex = 2;
            this.lblPictureBoxSizeValue.Text = "160 x 118";
            this.lblPictureBoxSizeValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblPictureBoxSizeTitle
            // 
            appearance45.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance45.TextHAlignAsString = "Left";
            appearance45.TextVAlignAsString = "Middle";
            this.lblPictureBoxSizeTitle.Appearance = appearance45;
            this.lblPictureBoxSizeTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPictureBoxSizeTitle.Location = new System.Drawing.Point(0, 70);
            this.lblPictureBoxSizeTitle.Name = "lblPictureBoxSizeTitle";
            this.lblPictureBoxSizeTitle.Size = new System.Drawing.Size(70, 45);
            this.lblPictureBoxSizeTitle.TabIndex = 1;
            this.lblPictureBoxSizeTitle.Text = "Container:";
            this.lblPictureBoxSizeTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // picPictureBoxSize
            // 
            appearance46.ImageVAlign = Infragistics.Win.VAlign.Bottom;
            this.picPictureBoxSize.Appearance = appearance46;
            this.picPictureBoxSize.BorderShadowColor = System.Drawing.Color.Empty;
            this.picPictureBoxSize.Dock = System.Windows.Forms.DockStyle.Top;
            this.picPictureBoxSize.Image = ((object)(resources.GetObject("picPictureBoxSize.Image")));
            this.picPictureBoxSize.Location = new System.Drawing.Point(0, 0);
            this.picPictureBoxSize.Name = "picPictureBoxSize";
            this.picPictureBoxSize.Size = new System.Drawing.Size(70, 70);
            this.picPictureBoxSize.TabIndex = 0;
            // 
            // grpPicturePreview
            // 
            this.grpPicturePreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpPicturePreview.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpPicturePreview.ClientArea).Controls.Add((System.Windows.Forms.Control)this.picPicturePreview);
            ((System.Windows.Forms.Control)this.grpPicturePreview.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdPicturePreview);
            this.grpPicturePreview.Location = new System.Drawing.Point(0, 44);
            this.grpPicturePreview.Margin = new System.Windows.Forms.Padding(0);
            this.grpPicturePreview.Name = "grpPicturePreview";
            this.grpPicturePreview.Size = new System.Drawing.Size(459, 404);
            this.grpPicturePreview.TabIndex = 33;
            this.grpPicturePreview.Click += new System.EventHandler(this.grpPicturePreview_Click);
            // 
            // picPicturePreview
            // 
            appearance47.BackColor = System.Drawing.Color.White;
            appearance47.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance47.BorderColor2 = System.Drawing.Color.MediumBlue;
            this.picPicturePreview.Appearance = appearance47;
            this.picPicturePreview.BorderShadowColor = System.Drawing.Color.Empty;
            this.picPicturePreview.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            this.picPicturePreview.Image = ((object)(resources.GetObject("picPicturePreview.Image")));
            this.picPicturePreview.Location = new System.Drawing.Point(171, 109);
            this.picPicturePreview.MaintainAspectRatio = false;
            this.picPicturePreview.Name = "picPicturePreview";
            this.picPicturePreview.ScaleImage = Infragistics.Win.ScaleImage.Always;
            this.picPicturePreview.Size = new System.Drawing.Size(160, 118);
            this.picPicturePreview.TabIndex = 4;
            this.picPicturePreview.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.picPicturePreview.Click += new System.EventHandler(this.picPicturePreview_Click);
            // 
            // cmdPicturePreview
            // 
            this.cmdPicturePreview.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.cmdPicturePreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdPicturePreview.Location = new System.Drawing.Point(0, 0);
            this.cmdPicturePreview.Margin = new System.Windows.Forms.Padding(0);
            this.cmdPicturePreview.Name = "cmdPicturePreview";
            this.cmdPicturePreview.Size = new System.Drawing.Size(459, 404);
            this.cmdPicturePreview.TabIndex = 5;
            this.cmdPicturePreview.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdPicturePreview.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdPicturePreview.Click += new System.EventHandler(this.cmdPicturePreview_Click);
            // 
            // lblPictureEditInstructions
            // 
            appearance48.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance48.TextVAlignAsString = "Top";
            this.lblPictureEditInstructions.Appearance = appearance48;
            this.lblPictureEditInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPictureEditInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPictureEditInstructions.Location = new System.Drawing.Point(0, 22);
            this.lblPictureEditInstructions.Margin = new System.Windows.Forms.Padding(2);
            this.lblPictureEditInstructions.Name = "lblPictureEditInstructions";
            this.lblPictureEditInstructions.Padding = new System.Drawing.Size(0, 2);
            this.lblPictureEditInstructions.Size = new System.Drawing.Size(534, 22);
            this.lblPictureEditInstructions.TabIndex = 34;
            this.lblPictureEditInstructions.Text = "instructions";
            this.lblPictureEditInstructions.UseAppStyling = false;
            this.lblPictureEditInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblPictureEditTitle
            // 
            appearance49.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance49.TextVAlignAsString = "Top";
            this.lblPictureEditTitle.Appearance = appearance49;
            this.lblPictureEditTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPictureEditTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPictureEditTitle.Location = new System.Drawing.Point(0, 0);
            this.lblPictureEditTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblPictureEditTitle.Name = "lblPictureEditTitle";
            this.lblPictureEditTitle.Padding = new System.Drawing.Size(0, 2);
            this.lblPictureEditTitle.Size = new System.Drawing.Size(534, 22);
            this.lblPictureEditTitle.TabIndex = 32;
            this.lblPictureEditTitle.Text = "INSTRUCTIONS";
            this.lblPictureEditTitle.UseAppStyling = false;
            this.lblPictureEditTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmdConfirmPictureEdit
            // 
            this.cmdConfirmPictureEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance50.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance50.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance50.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdConfirmPictureEdit.Appearance = appearance50;
            this.cmdConfirmPictureEdit.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdConfirmPictureEdit.ImageSize = new System.Drawing.Size(24, 24);
            this.cmdConfirmPictureEdit.Location = new System.Drawing.Point(381, 484);
            this.cmdConfirmPictureEdit.Name = "cmdConfirmPictureEdit";
            this.cmdConfirmPictureEdit.Size = new System.Drawing.Size(148, 32);
            this.cmdConfirmPictureEdit.TabIndex = 26;
            this.cmdConfirmPictureEdit.Text = "Ok";
            this.cmdConfirmPictureEdit.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdConfirmPictureEdit.Click += new System.EventHandler(this.cmdConfirmPictureEdit_Click);
            // 
            // cmdCancelPictureEdit
            // 
            this.cmdCancelPictureEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance51.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance51.Image = global::GigaTouch.Properties.Resources.cmdAbort;
            this.cmdCancelPictureEdit.Appearance = appearance51;
            this.cmdCancelPictureEdit.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdCancelPictureEdit.ImageSize = new System.Drawing.Size(24, 24);
            this.cmdCancelPictureEdit.Location = new System.Drawing.Point(5, 484);
            this.cmdCancelPictureEdit.Name = "cmdCancelPictureEdit";
            this.cmdCancelPictureEdit.Size = new System.Drawing.Size(148, 32);
            this.cmdCancelPictureEdit.TabIndex = 25;
            this.cmdCancelPictureEdit.Text = "Cancel";
            this.cmdCancelPictureEdit.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdCancelPictureEdit.Click += new System.EventHandler(this.cmdCancelPictureEdit_Click);
            // 
            // grpPictureLanguage
            // 
            this.grpPictureLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance52.BorderColor = System.Drawing.Color.SteelBlue;
            this.grpPictureLanguage.Appearance = appearance52;
            this.grpPictureLanguage.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // 
            // grpPictureLanguage.ClientArea
            // 
            ((System.Windows.Forms.Control)this.grpPictureLanguage.ClientArea).Controls.Add((System.Windows.Forms.Control)this.lblLanguage);
            ((System.Windows.Forms.Control)this.grpPictureLanguage.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmdLanguageAction);
            ((System.Windows.Forms.Control)this.grpPictureLanguage.ClientArea).Controls.Add((System.Windows.Forms.Control)this.cmbPictureLanguage);
            this.grpPictureLanguage.Location = new System.Drawing.Point(5, 451);
            this.grpPictureLanguage.Name = "grpPictureLanguage";
            this.grpPictureLanguage.Size = new System.Drawing.Size(524, 30);
            this.grpPictureLanguage.TabIndex = 35;
            // 
            // lblLanguage
            // 
            appearance53.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance53.TextHAlignAsString = "Left";
            appearance53.TextVAlignAsString = "Middle";
            this.lblLanguage.Appearance = appearance53;
            this.lblLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLanguage.Location = new System.Drawing.Point(126, 0);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(246, 28);
            this.lblLanguage.TabIndex = 37;
            this.lblLanguage.Text = "is using default picture";
            this.lblLanguage.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmdLanguageAction
            // 
            appearance54.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance54.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance54.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdLanguageAction.Appearance = appearance54;
            this.cmdLanguageAction.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdLanguageAction.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdLanguageAction.ImageSize = new System.Drawing.Size(24, 24);
            this.cmdLanguageAction.Location = new System.Drawing.Point(372, 0);
            this.cmdLanguageAction.Name = "cmdLanguageAction";
            this.cmdLanguageAction.Size = new System.Drawing.Size(150, 28);
            this.cmdLanguageAction.TabIndex = 36;
            this.cmdLanguageAction.Text = "Change";
            this.cmdLanguageAction.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdLanguageAction.Click += new System.EventHandler(this.cmdLanguageAction_Click);
            // 
            // cmbPictureLanguage
            // 
            appearance55.BackColor = System.Drawing.SystemColors.Window;
            appearance55.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbPictureLanguage.DisplayLayout.Appearance = appearance55;
            this.cmbPictureLanguage.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbPictureLanguage.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance56.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance56.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance56.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance56.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.Appearance = appearance56;
            appearance57.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.BandLabelAppearance = appearance57;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance58.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance58.BackColor2 = System.Drawing.SystemColors.Control;
            appearance58.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance58.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.PromptAppearance = appearance58;
            this.cmbPictureLanguage.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbPictureLanguage.DisplayLayout.MaxRowScrollRegions = 1;
            appearance59.BackColor = System.Drawing.SystemColors.Window;
            appearance59.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbPictureLanguage.DisplayLayout.Override.ActiveCellAppearance = appearance59;
            appearance60.BackColor = System.Drawing.SystemColors.Highlight;
            appearance60.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbPictureLanguage.DisplayLayout.Override.ActiveRowAppearance = appearance60;
            this.cmbPictureLanguage.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbPictureLanguage.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance61.BackColor = System.Drawing.SystemColors.Window;
            this.cmbPictureLanguage.DisplayLayout.Override.CardAreaAppearance = appearance61;
            appearance62.BorderColor = System.Drawing.Color.Silver;
            appearance62.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbPictureLanguage.DisplayLayout.Override.CellAppearance = appearance62;
            this.cmbPictureLanguage.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbPictureLanguage.DisplayLayout.Override.CellPadding = 0;
            appearance63.BackColor = System.Drawing.SystemColors.Control;
            appearance63.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance63.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance63.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance63.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbPictureLanguage.DisplayLayout.Override.GroupByRowAppearance = appearance63;
            appearance64.TextHAlignAsString = "Left";
            this.cmbPictureLanguage.DisplayLayout.Override.HeaderAppearance = appearance64;
            this.cmbPictureLanguage.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbPictureLanguage.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance65.BackColor = System.Drawing.SystemColors.Window;
            appearance65.BorderColor = System.Drawing.Color.Silver;
            this.cmbPictureLanguage.DisplayLayout.Override.RowAppearance = appearance65;
            this.cmbPictureLanguage.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance66.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbPictureLanguage.DisplayLayout.Override.TemplateAddRowAppearance = appearance66;
            this.cmbPictureLanguage.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbPictureLanguage.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbPictureLanguage.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbPictureLanguage.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.WindowsVista;
            this.cmbPictureLanguage.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmbPictureLanguage.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbPictureLanguage.Location = new System.Drawing.Point(0, 0);
            this.cmbPictureLanguage.Name = "cmbPictureLanguage";
            this.cmbPictureLanguage.Size = new System.Drawing.Size(126, 28);
            this.cmbPictureLanguage.TabIndex = 0;
            this.cmbPictureLanguage.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbPictureLanguage.ValueChanged += new System.EventHandler(this.cmbPictureLanguage_ValueChanged);
            // 
            // picInfoFlag
            // 
            this.picInfoFlag.BorderShadowColor = System.Drawing.Color.Empty;
            this.picInfoFlag.Dock = System.Windows.Forms.DockStyle.Right;
            this.picInfoFlag.Image = ((object)(resources.GetObject("picInfoFlag.Image")));
            this.picInfoFlag.Location = new System.Drawing.Point(460, 0);
            this.picInfoFlag.Name = "picInfoFlag";
            this.picInfoFlag.Size = new System.Drawing.Size(40, 75);
            this.picInfoFlag.TabIndex = 6;
            // 
            // picSelectionFlag
            // 
            this.picSelectionFlag.BorderShadowColor = System.Drawing.Color.Empty;
            this.picSelectionFlag.Dock = System.Windows.Forms.DockStyle.Right;
            this.picSelectionFlag.Image = ((object)(resources.GetObject("picSelectionFlag.Image")));
            this.picSelectionFlag.Location = new System.Drawing.Point(460, 0);
            this.picSelectionFlag.Name = "picSelectionFlag";
            this.picSelectionFlag.Size = new System.Drawing.Size(40, 75);
            this.picSelectionFlag.TabIndex = 6;
            // 
            // EditProductPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add((System.Windows.Forms.Control)this.grpPictureEdit);
            this.Controls.Add((System.Windows.Forms.Control)this.grpPriceEdit);
            this.Controls.Add((System.Windows.Forms.Control)this.grpMessageEdit);
            this.Controls.Add((System.Windows.Forms.Control)this.grpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EditProductPopup";
            this.Size = new System.Drawing.Size(560, 575);
            ((System.Windows.Forms.Control)this.grpBack.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpBack).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpInfoPicture.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpInfoPicture).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpSelectionPicture.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpSelectionPicture).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpManagementDateTimes.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpManagementDateTimes).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpLink.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpLink.ClientArea).PerformLayout();
            ((System.Windows.Forms.Control)this.grpLink).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbLink)).EndInit();
            ((System.Windows.Forms.Control)this.grpPriceLines.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPriceLines).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPrices.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPrices).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpCreatedOnVM.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpCreatedOnVM).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkCreatedOnVM)).EndInit();
            ((System.Windows.Forms.Control)this.grpObsolete.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpObsolete).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkObsolete)).EndInit();
            ((System.Windows.Forms.Control)this.grpBarcode.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpBarcode).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtBarcode)).EndInit();
            ((System.Windows.Forms.Control)this.grpDescription2.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpDescription2).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpDescription1.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpDescription1).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpName.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpName).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpCode.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpCode).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            ((System.Windows.Forms.Control)this.grpId.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpId).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            ((System.Windows.Forms.Control)this.grpMessageEdit.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpMessageEdit).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMessages)).EndInit();
            ((System.Windows.Forms.Control)this.grpPriceEdit.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPriceEdit).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPrice)).EndInit();
            ((System.Windows.Forms.Control)this.grpPictureEdit.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPictureEdit).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPictureSizes.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPictureSizes).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPictureSize.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPictureSize).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPictureBoxSize.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPictureBoxSize).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPicturePreview.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPicturePreview).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPictureLanguage.ClientArea).ResumeLayout(false);
            ((System.Windows.Forms.Control)this.grpPictureLanguage.ClientArea).PerformLayout();
            ((System.Windows.Forms.Control)this.grpPictureLanguage).ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbPictureLanguage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraPanel grpBack;
        private Infragistics.Win.Misc.UltraPanel grpMessageEdit;
        private Infragistics.Win.Misc.UltraButton cmdConfirm;
        private Infragistics.Win.Misc.UltraButton cmdCancel;
        private Infragistics.Win.Misc.UltraPanel grpName;
        private Infragistics.Win.Misc.UltraButton cmdName;
        private Infragistics.Win.Misc.UltraButton cmdGenerateName;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picNameFlag;
        private Infragistics.Win.Misc.UltraLabel lblName;
        private Infragistics.Win.Misc.UltraPanel grpCode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCode;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picCode;
        private Infragistics.Win.Misc.UltraLabel lblCode;
        private Infragistics.Win.Misc.UltraPanel grpId;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
        private Infragistics.Win.Misc.UltraLabel lblId;
        private Infragistics.Win.Misc.UltraPanel grpDescription1;
        private Infragistics.Win.Misc.UltraButton cmdDescription1;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picDescription1;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picDescription1Flag;
        private Infragistics.Win.Misc.UltraLabel lblDescription1;
        private Infragistics.Win.Misc.UltraPanel grpDescription2;
        private Infragistics.Win.Misc.UltraButton cmdDescription2;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picDescription2Flag;
        private Infragistics.Win.Misc.UltraLabel lblDescription2;
        private Infragistics.Win.Misc.UltraPanel grpBarcode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtBarcode;
        private Infragistics.Win.Misc.UltraLabel lblBarcode;
        private Infragistics.Win.Misc.UltraPanel grpPriceEdit;
        private Infragistics.Win.Misc.UltraLabel lblMessageEditTitle;
        private Infragistics.Win.Misc.UltraButton cmdConfirmPrice;
        private Infragistics.Win.Misc.UltraButton cmdCancelPrice;
        private Infragistics.Win.Misc.UltraLabel lblPriceEditTitle;
        private Infragistics.Win.Misc.UltraPanel grpPictureEdit;
        private Infragistics.Win.Misc.UltraLabel lblPictureEditTitle;
        private Infragistics.Win.Misc.UltraButton cmdConfirmPictureEdit;
        private Infragistics.Win.Misc.UltraButton cmdCancelPictureEdit;
        private Infragistics.Win.Misc.UltraPanel grpPictureSizes;
        private Infragistics.Win.Misc.UltraPanel grpPictureSize;
        private Infragistics.Win.Misc.UltraLabel lblPictureSizeValue;
        private Infragistics.Win.Misc.UltraLabel lblPictureSizeTitle;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picPictureSize;
        private Infragistics.Win.Misc.UltraPanel grpPictureBoxSize;
        private Infragistics.Win.Misc.UltraLabel lblPictureBoxSizeValue;
        private Infragistics.Win.Misc.UltraLabel lblPictureBoxSizeTitle;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picPictureBoxSize;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.Misc.UltraLabel lblPictureEditInstructions;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdMessages;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdPrice;
        private Infragistics.Win.Misc.UltraPanel grpPicturePreview;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picPicturePreview;
        private Infragistics.Win.Misc.UltraButton cmdPicturePreview;
        private Infragistics.Win.Misc.UltraPanel grpPictureLanguage;
        private Infragistics.Win.Misc.UltraLabel lblLanguage;
        private Infragistics.Win.Misc.UltraButton cmdLanguageAction;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbPictureLanguage;
        private Infragistics.Win.Misc.UltraPanel grpManagementDateTimes;
        private Infragistics.Win.Misc.UltraLabel lblLastEditTitle;
        private Infragistics.Win.Misc.UltraLabel lblLastEditValue;
        private Infragistics.Win.Misc.UltraLabel lblCreationValue;
        private Infragistics.Win.Misc.UltraLabel lblCreationTitle;
        private Infragistics.Win.Misc.UltraPanel grpObsolete;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkObsolete;
        private Infragistics.Win.Misc.UltraPanel grpCreatedOnVM;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkCreatedOnVM;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picInfoFlag;
        private Infragistics.Win.Misc.UltraButton cmdInfoPicture;
        private Infragistics.Win.Misc.UltraLabel lblInfoPicture;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picSelectionFlag;
        private Infragistics.Win.Misc.UltraButton cmdSelectionPicture;
        private Infragistics.Win.Misc.UltraLabel lblSelectionPicture;
        private Infragistics.Win.Misc.UltraPanel grpSelectionPicture;
        private Infragistics.Win.Misc.UltraPanel grpInfoPicture;
        private Infragistics.Win.Misc.UltraPanel grpPriceLines;
        private Infragistics.Win.Misc.UltraButton cmdPriceLines;
        private Infragistics.Win.Misc.UltraLabel lblPriceLines;
        private Infragistics.Win.Misc.UltraPanel grpPrices;
        private Infragistics.Win.Misc.UltraButton cmdPrices;
        private Infragistics.Win.Misc.UltraLabel lblPrices;
        private Infragistics.Win.Misc.UltraPanel grpLink;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbLink;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picLink;
        private Infragistics.Win.Misc.UltraLabel lblLink;
    }
}
