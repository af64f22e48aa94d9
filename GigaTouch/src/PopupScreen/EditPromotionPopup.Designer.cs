using Infragistics.Win.UltraWinGrid;
namespace GigaTouch.PopupScreen
{
    partial class EditPromotionPopup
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
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditPromotionPopup));
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.grpBack = new Infragistics.Win.Misc.UltraPanel();
            this.grpPicture = new Infragistics.Win.Misc.UltraPanel();
            this.cmdPicture = new Infragistics.Win.Misc.UltraButton();
            this.lblPicture = new Infragistics.Win.Misc.UltraLabel();
            this.grpManagementDateTimes = new Infragistics.Win.Misc.UltraPanel();
            this.lblLastEditTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblLastEditValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblCreationValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblCreationTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpEndDate = new Infragistics.Win.Misc.UltraPanel();
            this.dteEndDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.lblEndDate = new Infragistics.Win.Misc.UltraLabel();
            this.grpStartDate = new Infragistics.Win.Misc.UltraPanel();
            this.dteStartDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.lblStartDate = new Infragistics.Win.Misc.UltraLabel();
            this.grpPrices = new Infragistics.Win.Misc.UltraPanel();
            this.cmdPrices = new Infragistics.Win.Misc.UltraButton();
            this.lblPrices = new Infragistics.Win.Misc.UltraLabel();
            this.grpPriceLines = new Infragistics.Win.Misc.UltraPanel();
            this.cmdPriceLines = new Infragistics.Win.Misc.UltraButton();
            this.lblPriceLines = new Infragistics.Win.Misc.UltraLabel();
            this.grpTimeBandC = new Infragistics.Win.Misc.UltraPanel();
            this.cmbTimebandC = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblTimeBandC = new Infragistics.Win.Misc.UltraLabel();
            this.grpTimeBandB = new Infragistics.Win.Misc.UltraPanel();
            this.cmbTimebandB = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblTimeBandB = new Infragistics.Win.Misc.UltraLabel();
            this.grpTimeBandA = new Infragistics.Win.Misc.UltraPanel();
            this.cmbTimebandA = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.lblTimeBandA = new Infragistics.Win.Misc.UltraLabel();
            this.grpElement3 = new Infragistics.Win.Misc.UltraPanel();
            this.cmbElement3 = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.optElement3 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblElement3 = new Infragistics.Win.Misc.UltraLabel();
            this.grpElement2 = new Infragistics.Win.Misc.UltraPanel();
            this.cmbElement2 = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.optElement2 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblElement2 = new Infragistics.Win.Misc.UltraLabel();
            this.grpElement1 = new Infragistics.Win.Misc.UltraPanel();
            this.cmbElement1 = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.optElement1 = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblElement1 = new Infragistics.Win.Misc.UltraLabel();
            this.grpEnabled = new Infragistics.Win.Misc.UltraPanel();
            this.chkEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpPriceVisible = new Infragistics.Win.Misc.UltraPanel();
            this.chkPriceVisible = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpCode = new Infragistics.Win.Misc.UltraPanel();
            this.txtCode = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.picCode = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblCode = new Infragistics.Win.Misc.UltraLabel();
            this.grpName = new Infragistics.Win.Misc.UltraPanel();
            this.cmdName = new Infragistics.Win.Misc.UltraButton();
            this.picNameFlag = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblName = new Infragistics.Win.Misc.UltraLabel();
            this.grpId = new Infragistics.Win.Misc.UltraPanel();
            this.txtId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblId = new Infragistics.Win.Misc.UltraLabel();
            this.grpMessageEdit = new Infragistics.Win.Misc.UltraPanel();
            this.lblMessageEditTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grdMessages = new Infragistics.Win.UltraWinGrid.UltraGrid();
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
            this.picPicFlag = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.grpBack.ClientArea.SuspendLayout();
            this.grpBack.SuspendLayout();
            this.grpPicture.ClientArea.SuspendLayout();
            this.grpPicture.SuspendLayout();
            this.grpManagementDateTimes.ClientArea.SuspendLayout();
            this.grpManagementDateTimes.SuspendLayout();
            this.grpEndDate.ClientArea.SuspendLayout();
            this.grpEndDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dteEndDate)).BeginInit();
            this.grpStartDate.ClientArea.SuspendLayout();
            this.grpStartDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dteStartDate)).BeginInit();
            this.grpPrices.ClientArea.SuspendLayout();
            this.grpPrices.SuspendLayout();
            this.grpPriceLines.ClientArea.SuspendLayout();
            this.grpPriceLines.SuspendLayout();
            this.grpTimeBandC.ClientArea.SuspendLayout();
            this.grpTimeBandC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimebandC)).BeginInit();
            this.grpTimeBandB.ClientArea.SuspendLayout();
            this.grpTimeBandB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimebandB)).BeginInit();
            this.grpTimeBandA.ClientArea.SuspendLayout();
            this.grpTimeBandA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimebandA)).BeginInit();
            this.grpElement3.ClientArea.SuspendLayout();
            this.grpElement3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbElement3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optElement3)).BeginInit();
            this.grpElement2.ClientArea.SuspendLayout();
            this.grpElement2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbElement2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optElement2)).BeginInit();
            this.grpElement1.ClientArea.SuspendLayout();
            this.grpElement1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbElement1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optElement1)).BeginInit();
            this.grpEnabled.ClientArea.SuspendLayout();
            this.grpEnabled.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled)).BeginInit();
            this.grpPriceVisible.ClientArea.SuspendLayout();
            this.grpPriceVisible.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkPriceVisible)).BeginInit();
            this.grpCode.ClientArea.SuspendLayout();
            this.grpCode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).BeginInit();
            this.grpName.ClientArea.SuspendLayout();
            this.grpName.SuspendLayout();
            this.grpId.ClientArea.SuspendLayout();
            this.grpId.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).BeginInit();
            this.grpMessageEdit.ClientArea.SuspendLayout();
            this.grpMessageEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMessages)).BeginInit();
            this.grpPriceEdit.ClientArea.SuspendLayout();
            this.grpPriceEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdPrice)).BeginInit();
            this.grpPictureEdit.ClientArea.SuspendLayout();
            this.grpPictureEdit.SuspendLayout();
            this.grpPictureSizes.ClientArea.SuspendLayout();
            this.grpPictureSizes.SuspendLayout();
            this.grpPictureSize.ClientArea.SuspendLayout();
            this.grpPictureSize.SuspendLayout();
            this.grpPictureBoxSize.ClientArea.SuspendLayout();
            this.grpPictureBoxSize.SuspendLayout();
            this.grpPicturePreview.ClientArea.SuspendLayout();
            this.grpPicturePreview.SuspendLayout();
            this.grpPictureLanguage.ClientArea.SuspendLayout();
            this.grpPictureLanguage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPictureLanguage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance16.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance16.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance16;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.grpBack.ClientArea.Controls.Add(this.grpPicture);
            this.grpBack.ClientArea.Controls.Add(this.grpManagementDateTimes);
            this.grpBack.ClientArea.Controls.Add(this.grpEndDate);
            this.grpBack.ClientArea.Controls.Add(this.grpStartDate);
            this.grpBack.ClientArea.Controls.Add(this.grpPrices);
            this.grpBack.ClientArea.Controls.Add(this.grpPriceLines);
            this.grpBack.ClientArea.Controls.Add(this.grpTimeBandC);
            this.grpBack.ClientArea.Controls.Add(this.grpTimeBandB);
            this.grpBack.ClientArea.Controls.Add(this.grpTimeBandA);
            this.grpBack.ClientArea.Controls.Add(this.grpElement3);
            this.grpBack.ClientArea.Controls.Add(this.grpElement2);
            this.grpBack.ClientArea.Controls.Add(this.grpElement1);
            this.grpBack.ClientArea.Controls.Add(this.grpEnabled);
            this.grpBack.ClientArea.Controls.Add(this.grpPriceVisible);
            this.grpBack.ClientArea.Controls.Add(this.grpCode);
            this.grpBack.ClientArea.Controls.Add(this.grpName);
            this.grpBack.ClientArea.Controls.Add(this.grpId);
            this.grpBack.ClientArea.Controls.Add(this.lblInstructions);
            this.grpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBack.Location = new System.Drawing.Point(0, 0);
            this.grpBack.Name = "grpBack";
            this.grpBack.Size = new System.Drawing.Size(560, 620);
            this.grpBack.TabIndex = 11;
            // 
            // grpPicture
            // 
            this.grpPicture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpPicture.ClientArea
            // 
            this.grpPicture.ClientArea.Controls.Add(this.cmdPicture);
            this.grpPicture.ClientArea.Controls.Add(this.picPicFlag);
            this.grpPicture.ClientArea.Controls.Add(this.lblPicture);
            this.grpPicture.Location = new System.Drawing.Point(30, 178);
            this.grpPicture.Name = "grpPicture";
            this.grpPicture.Size = new System.Drawing.Size(500, 75);
            this.grpPicture.TabIndex = 30;
            // 
            // cmdPicture
            // 
            appearance24.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance24.Image = global::GigaTouch.Properties.Resources.NoPicture;
            appearance24.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance24.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdPicture.Appearance = appearance24;
            this.cmdPicture.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonIsArrow;
            this.cmdPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdPicture.ImageSize = new System.Drawing.Size(50, 50);
            this.cmdPicture.Location = new System.Drawing.Point(120, 0);
            this.cmdPicture.Name = "cmdPicture";
            this.cmdPicture.Size = new System.Drawing.Size(340, 75);
            this.cmdPicture.TabIndex = 0;
            this.cmdPicture.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdPicture.Click += new System.EventHandler(this.cmdPicture_Click);
            // 
            // lblPicture
            // 
            appearance25.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance25.TextHAlignAsString = "Right";
            appearance25.TextVAlignAsString = "Middle";
            this.lblPicture.Appearance = appearance25;
            this.lblPicture.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPicture.Location = new System.Drawing.Point(0, 0);
            this.lblPicture.Name = "lblPicture";
            this.lblPicture.Size = new System.Drawing.Size(120, 75);
            this.lblPicture.TabIndex = 0;
            this.lblPicture.Text = columnName_Picture;
            this.lblPicture.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpManagementDateTimes
            // 
            // 
            // grpManagementDateTimes.ClientArea
            // 
            this.grpManagementDateTimes.ClientArea.Controls.Add(this.lblLastEditTitle);
            this.grpManagementDateTimes.ClientArea.Controls.Add(this.lblLastEditValue);
            this.grpManagementDateTimes.ClientArea.Controls.Add(this.lblCreationValue);
            this.grpManagementDateTimes.ClientArea.Controls.Add(this.lblCreationTitle);
            this.grpManagementDateTimes.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpManagementDateTimes.Location = new System.Drawing.Point(0, 32);
            this.grpManagementDateTimes.Name = "grpManagementDateTimes";
            this.grpManagementDateTimes.Size = new System.Drawing.Size(560, 24);
            this.grpManagementDateTimes.TabIndex = 29;
            // 
            // lblLastEditTitle
            // 
            appearance26.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance26.TextHAlignAsString = "Right";
            appearance26.TextVAlignAsString = "Middle";
            this.lblLastEditTitle.Appearance = appearance26;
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
            appearance27.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance27.TextHAlignAsString = "Left";
            appearance27.TextVAlignAsString = "Middle";
            this.lblLastEditValue.Appearance = appearance27;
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
            appearance28.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance28.TextHAlignAsString = "Left";
            appearance28.TextVAlignAsString = "Middle";
            this.lblCreationValue.Appearance = appearance28;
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
            appearance29.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance29.TextHAlignAsString = "Right";
            appearance29.TextVAlignAsString = "Middle";
            this.lblCreationTitle.Appearance = appearance29;
            this.lblCreationTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCreationTitle.Location = new System.Drawing.Point(0, 0);
            this.lblCreationTitle.Name = "lblCreationTitle";
            this.lblCreationTitle.Size = new System.Drawing.Size(100, 24);
            this.lblCreationTitle.TabIndex = 0;
            this.lblCreationTitle.Text = "ID";
            this.lblCreationTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpEndDate
            // 
            this.grpEndDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpEndDate.ClientArea
            // 
            this.grpEndDate.ClientArea.Controls.Add(this.dteEndDate);
            this.grpEndDate.ClientArea.Controls.Add(this.lblEndDate);
            this.grpEndDate.Location = new System.Drawing.Point(290, 469);
            this.grpEndDate.Name = "grpEndDate";
            this.grpEndDate.Size = new System.Drawing.Size(240, 30);
            this.grpEndDate.TabIndex = 28;
            // 
            // dteEndDate
            // 
            this.dteEndDate.AutoFillDate = Infragistics.Win.UltraWinMaskedEdit.AutoFillDate.None;
            this.dteEndDate.AutoSize = false;
            this.dteEndDate.DateTime = new System.DateTime(2016, 5, 17, 0, 0, 0, 0);
            this.dteEndDate.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.dteEndDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dteEndDate.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.dteEndDate.Location = new System.Drawing.Point(120, 0);
            this.dteEndDate.Name = "dteEndDate";
            this.dteEndDate.Nullable = false;
            this.dteEndDate.Size = new System.Drawing.Size(120, 30);
            this.dteEndDate.TabIndex = 1;
            this.dteEndDate.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.dteEndDate.Value = new System.DateTime(2016, 5, 17, 0, 0, 0, 0);
            // 
            // lblEndDate
            // 
            appearance30.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance30.TextHAlignAsString = "Right";
            appearance30.TextVAlignAsString = "Middle";
            this.lblEndDate.Appearance = appearance30;
            this.lblEndDate.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblEndDate.Location = new System.Drawing.Point(0, 0);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(120, 30);
            this.lblEndDate.TabIndex = 0;
            this.lblEndDate.Text = "End date";
            this.lblEndDate.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpStartDate
            // 
            this.grpStartDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpStartDate.ClientArea
            // 
            this.grpStartDate.ClientArea.Controls.Add(this.dteStartDate);
            this.grpStartDate.ClientArea.Controls.Add(this.lblStartDate);
            this.grpStartDate.Location = new System.Drawing.Point(30, 469);
            this.grpStartDate.Name = "grpStartDate";
            this.grpStartDate.Size = new System.Drawing.Size(240, 30);
            this.grpStartDate.TabIndex = 27;
            // 
            // dteStartDate
            // 
            this.dteStartDate.AutoFillDate = Infragistics.Win.UltraWinMaskedEdit.AutoFillDate.None;
            this.dteStartDate.AutoSize = false;
            this.dteStartDate.DateTime = new System.DateTime(2016, 5, 17, 0, 0, 0, 0);
            this.dteStartDate.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.dteStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dteStartDate.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.dteStartDate.Location = new System.Drawing.Point(120, 0);
            this.dteStartDate.Name = "dteStartDate";
            this.dteStartDate.Nullable = false;
            this.dteStartDate.Size = new System.Drawing.Size(120, 30);
            this.dteStartDate.TabIndex = 1;
            this.dteStartDate.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.dteStartDate.Value = new System.DateTime(2016, 5, 17, 0, 0, 0, 0);
            // 
            // lblStartDate
            // 
            appearance31.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance31.TextHAlignAsString = "Right";
            appearance31.TextVAlignAsString = "Middle";
            this.lblStartDate.Appearance = appearance31;
            this.lblStartDate.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblStartDate.Location = new System.Drawing.Point(0, 0);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(120, 30);
            this.lblStartDate.TabIndex = 0;
            this.lblStartDate.Text = "Start date";
            this.lblStartDate.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpPrices
            // 
            this.grpPrices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpPrices.ClientArea
            // 
            this.grpPrices.ClientArea.Controls.Add(this.cmdPrices);
            this.grpPrices.ClientArea.Controls.Add(this.lblPrices);
            this.grpPrices.Location = new System.Drawing.Point(30, 259);
            this.grpPrices.Name = "grpPrices";
            this.grpPrices.Size = new System.Drawing.Size(500, 30);
            this.grpPrices.TabIndex = 26;
            // 
            // cmdPrices
            // 
            appearance38.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdPrices.Appearance = appearance38;
            this.cmdPrices.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonIsArrow;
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
            appearance32.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance32.TextHAlignAsString = "Right";
            appearance32.TextVAlignAsString = "Middle";
            this.lblPrices.Appearance = appearance32;
            this.lblPrices.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPrices.Location = new System.Drawing.Point(0, 0);
            this.lblPrices.Name = "lblPrices";
            this.lblPrices.Size = new System.Drawing.Size(120, 30);
            this.lblPrices.TabIndex = 0;
            this.lblPrices.Text = "Prices";
            this.lblPrices.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpPriceLines
            // 
            this.grpPriceLines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpPriceLines.ClientArea
            // 
            this.grpPriceLines.ClientArea.Controls.Add(this.cmdPriceLines);
            this.grpPriceLines.ClientArea.Controls.Add(this.lblPriceLines);
            this.grpPriceLines.Location = new System.Drawing.Point(30, 295);
            this.grpPriceLines.Name = "grpPriceLines";
            this.grpPriceLines.Size = new System.Drawing.Size(500, 30);
            this.grpPriceLines.TabIndex = 25;
            // 
            // cmdPriceLines
            // 
            appearance33.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdPriceLines.Appearance = appearance33;
            this.cmdPriceLines.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonIsArrow;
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
            appearance34.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance34.TextHAlignAsString = "Right";
            appearance34.TextVAlignAsString = "Middle";
            this.lblPriceLines.Appearance = appearance34;
            this.lblPriceLines.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPriceLines.Location = new System.Drawing.Point(0, 0);
            this.lblPriceLines.Name = "lblPriceLines";
            this.lblPriceLines.Size = new System.Drawing.Size(120, 30);
            this.lblPriceLines.TabIndex = 0;
            this.lblPriceLines.Text = "PriceLines";
            this.lblPriceLines.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpTimeBandC
            // 
            this.grpTimeBandC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpTimeBandC.ClientArea
            // 
            this.grpTimeBandC.ClientArea.Controls.Add(this.cmbTimebandC);
            this.grpTimeBandC.ClientArea.Controls.Add(this.lblTimeBandC);
            this.grpTimeBandC.Location = new System.Drawing.Point(30, 577);
            this.grpTimeBandC.Name = "grpTimeBandC";
            this.grpTimeBandC.Size = new System.Drawing.Size(500, 30);
            this.grpTimeBandC.TabIndex = 24;
            // 
            // cmbTimebandC
            // 
            this.cmbTimebandC.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cmbTimebandC.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.cmbTimebandC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbTimebandC.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbTimebandC.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.Underline;
            this.cmbTimebandC.LimitToList = true;
            this.cmbTimebandC.Location = new System.Drawing.Point(120, 0);
            this.cmbTimebandC.Name = "cmbTimebandC";
            this.cmbTimebandC.Size = new System.Drawing.Size(380, 30);
            this.cmbTimebandC.TabIndex = 2;
            this.cmbTimebandC.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTimeBandC
            // 
            appearance35.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance35.TextHAlignAsString = "Right";
            appearance35.TextVAlignAsString = "Middle";
            this.lblTimeBandC.Appearance = appearance35;
            this.lblTimeBandC.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTimeBandC.Location = new System.Drawing.Point(0, 0);
            this.lblTimeBandC.Name = "lblTimeBandC";
            this.lblTimeBandC.Size = new System.Drawing.Size(120, 30);
            this.lblTimeBandC.TabIndex = 0;
            this.lblTimeBandC.Text = "TimeBand C";
            this.lblTimeBandC.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpTimeBandB
            // 
            this.grpTimeBandB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpTimeBandB.ClientArea
            // 
            this.grpTimeBandB.ClientArea.Controls.Add(this.cmbTimebandB);
            this.grpTimeBandB.ClientArea.Controls.Add(this.lblTimeBandB);
            this.grpTimeBandB.Location = new System.Drawing.Point(30, 541);
            this.grpTimeBandB.Name = "grpTimeBandB";
            this.grpTimeBandB.Size = new System.Drawing.Size(500, 30);
            this.grpTimeBandB.TabIndex = 23;
            // 
            // cmbTimebandB
            // 
            this.cmbTimebandB.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cmbTimebandB.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.cmbTimebandB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbTimebandB.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbTimebandB.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.Underline;
            this.cmbTimebandB.LimitToList = true;
            this.cmbTimebandB.Location = new System.Drawing.Point(120, 0);
            this.cmbTimebandB.Name = "cmbTimebandB";
            this.cmbTimebandB.Size = new System.Drawing.Size(380, 30);
            this.cmbTimebandB.TabIndex = 2;
            this.cmbTimebandB.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTimeBandB
            // 
            appearance36.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance36.TextHAlignAsString = "Right";
            appearance36.TextVAlignAsString = "Middle";
            this.lblTimeBandB.Appearance = appearance36;
            this.lblTimeBandB.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTimeBandB.Location = new System.Drawing.Point(0, 0);
            this.lblTimeBandB.Name = "lblTimeBandB";
            this.lblTimeBandB.Size = new System.Drawing.Size(120, 30);
            this.lblTimeBandB.TabIndex = 0;
            this.lblTimeBandB.Text = "TimeBand B";
            this.lblTimeBandB.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpTimeBandA
            // 
            this.grpTimeBandA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpTimeBandA.ClientArea
            // 
            this.grpTimeBandA.ClientArea.Controls.Add(this.cmbTimebandA);
            this.grpTimeBandA.ClientArea.Controls.Add(this.lblTimeBandA);
            this.grpTimeBandA.Location = new System.Drawing.Point(30, 505);
            this.grpTimeBandA.Name = "grpTimeBandA";
            this.grpTimeBandA.Size = new System.Drawing.Size(500, 30);
            this.grpTimeBandA.TabIndex = 22;
            // 
            // cmbTimebandA
            // 
            this.cmbTimebandA.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cmbTimebandA.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.cmbTimebandA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbTimebandA.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbTimebandA.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.Underline;
            this.cmbTimebandA.LimitToList = true;
            this.cmbTimebandA.Location = new System.Drawing.Point(120, 0);
            this.cmbTimebandA.Name = "cmbTimebandA";
            this.cmbTimebandA.Size = new System.Drawing.Size(380, 30);
            this.cmbTimebandA.TabIndex = 2;
            this.cmbTimebandA.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTimeBandA
            // 
            appearance37.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance37.TextHAlignAsString = "Right";
            appearance37.TextVAlignAsString = "Middle";
            this.lblTimeBandA.Appearance = appearance37;
            this.lblTimeBandA.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTimeBandA.Location = new System.Drawing.Point(0, 0);
            this.lblTimeBandA.Name = "lblTimeBandA";
            this.lblTimeBandA.Size = new System.Drawing.Size(120, 30);
            this.lblTimeBandA.TabIndex = 0;
            this.lblTimeBandA.Text = "TimeBand A";
            this.lblTimeBandA.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpElement3
            // 
            this.grpElement3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpElement3.ClientArea
            // 
            this.grpElement3.ClientArea.Controls.Add(this.cmbElement3);
            this.grpElement3.ClientArea.Controls.Add(this.optElement3);
            this.grpElement3.ClientArea.Controls.Add(this.lblElement3);
            this.grpElement3.Location = new System.Drawing.Point(30, 423);
            this.grpElement3.Name = "grpElement3";
            this.grpElement3.Size = new System.Drawing.Size(500, 40);
            this.grpElement3.TabIndex = 21;
            // 
            // cmbElement3
            // 
            this.cmbElement3.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cmbElement3.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.cmbElement3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbElement3.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbElement3.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.Underline;
            this.cmbElement3.LimitToList = true;
            this.cmbElement3.Location = new System.Drawing.Point(216, 0);
            this.cmbElement3.Name = "cmbElement3";
            this.cmbElement3.Size = new System.Drawing.Size(284, 40);
            this.cmbElement3.TabIndex = 1;
            this.cmbElement3.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // optElement3
            // 
            this.optElement3.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optElement3.CheckedIndex = 0;
            this.optElement3.Dock = System.Windows.Forms.DockStyle.Left;
            this.optElement3.GlyphInfo = new Infragistics.Win.RadioButtonImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("optElement3.GlyphInfo"))), "Custom radio button glyphs");
            appearance57.ForeColor = System.Drawing.Color.MidnightBlue;
            this.optElement3.ItemAppearance = appearance57;
            valueListItem5.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem5.DataValue = 0;
            valueListItem5.DisplayText = "Product";
            valueListItem6.DataValue = 1;
            valueListItem6.DisplayText = "Category";
            this.optElement3.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem5,
            valueListItem6});
            this.optElement3.ItemSpacingVertical = 3;
            this.optElement3.Location = new System.Drawing.Point(120, 0);
            this.optElement3.Name = "optElement3";
            this.optElement3.Size = new System.Drawing.Size(96, 40);
            this.optElement3.TabIndex = 2;
            this.optElement3.Text = "Product";
            this.optElement3.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.optElement3.ValueChanged += new System.EventHandler(this.optElement3_ValueChanged);
            // 
            // lblElement3
            // 
            appearance56.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance56.TextHAlignAsString = "Right";
            appearance56.TextVAlignAsString = "Middle";
            this.lblElement3.Appearance = appearance56;
            this.lblElement3.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblElement3.Location = new System.Drawing.Point(0, 0);
            this.lblElement3.Name = "lblElement3";
            this.lblElement3.Size = new System.Drawing.Size(120, 40);
            this.lblElement3.TabIndex = 0;
            this.lblElement3.Text = "Element 3";
            this.lblElement3.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpElement2
            // 
            this.grpElement2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpElement2.ClientArea
            // 
            this.grpElement2.ClientArea.Controls.Add(this.cmbElement2);
            this.grpElement2.ClientArea.Controls.Add(this.optElement2);
            this.grpElement2.ClientArea.Controls.Add(this.lblElement2);
            this.grpElement2.Location = new System.Drawing.Point(30, 377);
            this.grpElement2.Name = "grpElement2";
            this.grpElement2.Size = new System.Drawing.Size(500, 40);
            this.grpElement2.TabIndex = 21;
            // 
            // cmbElement2
            // 
            this.cmbElement2.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cmbElement2.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.cmbElement2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbElement2.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbElement2.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.Underline;
            this.cmbElement2.LimitToList = true;
            this.cmbElement2.Location = new System.Drawing.Point(216, 0);
            this.cmbElement2.Name = "cmbElement2";
            this.cmbElement2.Size = new System.Drawing.Size(284, 40);
            this.cmbElement2.TabIndex = 1;
            this.cmbElement2.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // optElement2
            // 
            this.optElement2.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optElement2.CheckedIndex = 0;
            this.optElement2.Dock = System.Windows.Forms.DockStyle.Left;
            this.optElement2.GlyphInfo = new Infragistics.Win.RadioButtonImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("optElement2.GlyphInfo"))), "Custom radio button glyphs");
            appearance43.ForeColor = System.Drawing.Color.MidnightBlue;
            this.optElement2.ItemAppearance = appearance43;
            valueListItem7.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem7.DataValue = 0;
            valueListItem7.DisplayText = "Product";
            valueListItem8.DataValue = 1;
            valueListItem8.DisplayText = "Category";
            this.optElement2.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem7,
            valueListItem8});
            this.optElement2.ItemSpacingVertical = 3;
            this.optElement2.Location = new System.Drawing.Point(120, 0);
            this.optElement2.Name = "optElement2";
            this.optElement2.Size = new System.Drawing.Size(96, 40);
            this.optElement2.TabIndex = 2;
            this.optElement2.Text = "Product";
            this.optElement2.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.optElement2.ValueChanged += new System.EventHandler(this.optElement2_ValueChanged);
            // 
            // lblElement2
            // 
            appearance41.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance41.TextHAlignAsString = "Right";
            appearance41.TextVAlignAsString = "Middle";
            this.lblElement2.Appearance = appearance41;
            this.lblElement2.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblElement2.Location = new System.Drawing.Point(0, 0);
            this.lblElement2.Name = "lblElement2";
            this.lblElement2.Size = new System.Drawing.Size(120, 40);
            this.lblElement2.TabIndex = 0;
            this.lblElement2.Text = "Element 2";
            this.lblElement2.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpElement1
            // 
            this.grpElement1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpElement1.ClientArea
            // 
            this.grpElement1.ClientArea.Controls.Add(this.cmbElement1);
            this.grpElement1.ClientArea.Controls.Add(this.optElement1);
            this.grpElement1.ClientArea.Controls.Add(this.lblElement1);
            this.grpElement1.Location = new System.Drawing.Point(30, 331);
            this.grpElement1.Name = "grpElement1";
            this.grpElement1.Size = new System.Drawing.Size(500, 40);
            this.grpElement1.TabIndex = 20;
            // 
            // cmbElement1
            // 
            this.cmbElement1.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cmbElement1.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
            this.cmbElement1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbElement1.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbElement1.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.Underline;
            this.cmbElement1.LimitToList = true;
            this.cmbElement1.Location = new System.Drawing.Point(216, 0);
            this.cmbElement1.Name = "cmbElement1";
            this.cmbElement1.Size = new System.Drawing.Size(284, 40);
            this.cmbElement1.TabIndex = 1;
            this.cmbElement1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // optElement1
            // 
            this.optElement1.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optElement1.CheckedIndex = 0;
            this.optElement1.Dock = System.Windows.Forms.DockStyle.Left;
            this.optElement1.GlyphInfo = new Infragistics.Win.RadioButtonImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("optElement1.GlyphInfo"))), "Custom radio button glyphs");
            appearance49.ForeColor = System.Drawing.Color.MidnightBlue;
            this.optElement1.ItemAppearance = appearance49;
            valueListItem9.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem9.DataValue = 0;
            valueListItem9.DisplayText = "Product";
            valueListItem10.DataValue = 1;
            valueListItem10.DisplayText = "Category";
            this.optElement1.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem9,
            valueListItem10});
            this.optElement1.ItemSpacingVertical = 3;
            this.optElement1.Location = new System.Drawing.Point(120, 0);
            this.optElement1.Name = "optElement1";
            this.optElement1.Size = new System.Drawing.Size(96, 40);
            this.optElement1.TabIndex = 2;
            this.optElement1.Text = "Product";
            this.optElement1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.optElement1.ValueChanged += new System.EventHandler(this.optElement1_ValueChanged);
            // 
            // lblElement1
            // 
            appearance48.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance48.TextHAlignAsString = "Right";
            appearance48.TextVAlignAsString = "Middle";
            this.lblElement1.Appearance = appearance48;
            this.lblElement1.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblElement1.Location = new System.Drawing.Point(0, 0);
            this.lblElement1.Name = "lblElement1";
            this.lblElement1.Size = new System.Drawing.Size(120, 40);
            this.lblElement1.TabIndex = 0;
            this.lblElement1.Text = "Element 1";
            this.lblElement1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpEnabled
            // 
            this.grpEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpEnabled.ClientArea
            // 
            this.grpEnabled.ClientArea.Controls.Add(this.chkEnabled);
            this.grpEnabled.Enabled = false;
            this.grpEnabled.Location = new System.Drawing.Point(342, 70);
            this.grpEnabled.Name = "grpEnabled";
            this.grpEnabled.Size = new System.Drawing.Size(188, 30);
            this.grpEnabled.TabIndex = 19;
            // 
            // chkEnabled
            // 
            appearance58.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance58.TextHAlignAsString = "Right";
            appearance58.TextVAlignAsString = "Middle";
            this.chkEnabled.Appearance = appearance58;
            this.chkEnabled.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkEnabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkEnabled.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkEnabled.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkEnabled.Location = new System.Drawing.Point(0, 0);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(188, 30);
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.Text = "Enabled";
            this.chkEnabled.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpPriceVisible
            // 
            this.grpPriceVisible.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpPriceVisible.ClientArea
            // 
            this.grpPriceVisible.ClientArea.Controls.Add(this.chkPriceVisible);
            this.grpPriceVisible.Enabled = false;
            this.grpPriceVisible.Location = new System.Drawing.Point(342, 106);
            this.grpPriceVisible.Name = "grpPriceVisible";
            this.grpPriceVisible.Size = new System.Drawing.Size(188, 30);
            this.grpPriceVisible.TabIndex = 18;
            // 
            // chkPriceVisible
            // 
            appearance60.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance60.TextHAlignAsString = "Right";
            appearance60.TextVAlignAsString = "Middle";
            this.chkPriceVisible.Appearance = appearance60;
            this.chkPriceVisible.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkPriceVisible.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkPriceVisible.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkPriceVisible.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkPriceVisible.Location = new System.Drawing.Point(0, 0);
            this.chkPriceVisible.Name = "chkPriceVisible";
            this.chkPriceVisible.Size = new System.Drawing.Size(188, 30);
            this.chkPriceVisible.TabIndex = 0;
            this.chkPriceVisible.Text = "Price visible";
            this.chkPriceVisible.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpCode
            // 
            this.grpCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpCode.ClientArea
            // 
            this.grpCode.ClientArea.Controls.Add(this.txtCode);
            this.grpCode.ClientArea.Controls.Add(this.picCode);
            this.grpCode.ClientArea.Controls.Add(this.lblCode);
            this.grpCode.Location = new System.Drawing.Point(30, 106);
            this.grpCode.Name = "grpCode";
            this.grpCode.Size = new System.Drawing.Size(300, 30);
            this.grpCode.TabIndex = 17;
            // 
            // txtCode
            // 
            appearance61.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance61.TextHAlignAsString = "Center";
            appearance61.TextVAlignAsString = "Middle";
            this.txtCode.Appearance = appearance61;
            this.txtCode.AutoSize = false;
            this.txtCode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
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
            this.picCode.TabIndex = 3;
            // 
            // lblCode
            // 
            appearance62.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance62.TextHAlignAsString = "Right";
            appearance62.TextVAlignAsString = "Middle";
            this.lblCode.Appearance = appearance62;
            this.lblCode.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCode.Location = new System.Drawing.Point(0, 0);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(120, 30);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpName
            // 
            this.grpName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpName.ClientArea
            // 
            this.grpName.ClientArea.Controls.Add(this.cmdName);
            this.grpName.ClientArea.Controls.Add(this.picNameFlag);
            this.grpName.ClientArea.Controls.Add(this.lblName);
            this.grpName.Location = new System.Drawing.Point(30, 142);
            this.grpName.Name = "grpName";
            this.grpName.Size = new System.Drawing.Size(500, 30);
            this.grpName.TabIndex = 5;
            // 
            // cmdName
            // 
            appearance63.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdName.Appearance = appearance63;
            this.cmdName.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonIsArrow;
            this.cmdName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdName.Location = new System.Drawing.Point(120, 0);
            this.cmdName.Name = "cmdName";
            this.cmdName.Size = new System.Drawing.Size(340, 30);
            this.cmdName.TabIndex = 0;
            this.cmdName.Text = "name";
            this.cmdName.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdName.Click += new System.EventHandler(this.cmdName_Click);
            // 
            // picNameFlag
            // 
            this.picNameFlag.BorderShadowColor = System.Drawing.Color.Empty;
            this.picNameFlag.Dock = System.Windows.Forms.DockStyle.Right;
            this.picNameFlag.Image = ((object)(resources.GetObject("picNameFlag.Image")));
            this.picNameFlag.Location = new System.Drawing.Point(460, 0);
            this.picNameFlag.Name = "picNameFlag";
            this.picNameFlag.Size = new System.Drawing.Size(40, 30);
            this.picNameFlag.TabIndex = 4;
            // 
            // lblName
            // 
            appearance64.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance64.TextHAlignAsString = "Right";
            appearance64.TextVAlignAsString = "Middle";
            this.lblName.Appearance = appearance64;
            this.lblName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblName.Location = new System.Drawing.Point(0, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(120, 30);
            this.lblName.TabIndex = 0;
            this.lblName.Text = columnName_Name;
            this.lblName.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpId
            // 
            this.grpId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpId.ClientArea
            // 
            this.grpId.ClientArea.Controls.Add(this.txtId);
            this.grpId.ClientArea.Controls.Add(this.lblId);
            this.grpId.Location = new System.Drawing.Point(30, 70);
            this.grpId.Name = "grpId";
            this.grpId.Size = new System.Drawing.Size(300, 30);
            this.grpId.TabIndex = 3;
            // 
            // txtId
            // 
            appearance65.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance65.TextHAlignAsString = "Center";
            appearance65.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance65;
            this.txtId.AutoSize = false;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Flat;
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
            appearance66.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance66.TextHAlignAsString = "Right";
            appearance66.TextVAlignAsString = "Middle";
            this.lblId.Appearance = appearance66;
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
            appearance1.BackColor = System.Drawing.Color.Gainsboro;
            appearance1.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance1.BorderColor2 = System.Drawing.Color.MidnightBlue;
            this.grpMessageEdit.Appearance = appearance1;
            this.grpMessageEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            // 
            // grpMessageEdit.ClientArea
            // 
            this.grpMessageEdit.ClientArea.Controls.Add(this.lblMessageEditTitle);
            this.grpMessageEdit.ClientArea.Controls.Add(this.grdMessages);
            this.grpMessageEdit.ClientArea.Controls.Add(this.cmdConfirm);
            this.grpMessageEdit.ClientArea.Controls.Add(this.cmdCancel);
            this.grpMessageEdit.Location = new System.Drawing.Point(10, 15);
            this.grpMessageEdit.Name = "grpMessageEdit";
            this.grpMessageEdit.Size = new System.Drawing.Size(540, 530);
            this.grpMessageEdit.TabIndex = 17;
            this.grpMessageEdit.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblMessageEditTitle
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextVAlignAsString = "Top";
            this.lblMessageEditTitle.Appearance = appearance3;
            this.lblMessageEditTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMessageEditTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessageEditTitle.Location = new System.Drawing.Point(0, 0);
            this.lblMessageEditTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblMessageEditTitle.Name = "lblMessageEditTitle";
            this.lblMessageEditTitle.Padding = new System.Drawing.Size(0, 2);
            this.lblMessageEditTitle.Size = new System.Drawing.Size(534, 22);
            this.lblMessageEditTitle.TabIndex = 33;
            this.lblMessageEditTitle.Text = "INSTRUCTIONS MESSAGE EDIT";
            this.lblMessageEditTitle.UseAppStyling = false;
            this.lblMessageEditTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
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
            // cmdConfirm
            // 
            this.cmdConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance67.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance67.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance67.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdConfirm.Appearance = appearance67;
            this.cmdConfirm.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonIsArrow;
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
            appearance68.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance68.Image = global::GigaTouch.Properties.Resources.cmdAbort;
            this.cmdCancel.Appearance = appearance68;
            this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonIsArrow;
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
            appearance4.BackColor = System.Drawing.Color.Gainsboro;
            appearance4.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance4.BorderColor2 = System.Drawing.Color.MidnightBlue;
            this.grpPriceEdit.Appearance = appearance4;
            this.grpPriceEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            // 
            // grpPriceEdit.ClientArea
            // 
            this.grpPriceEdit.ClientArea.Controls.Add(this.grdPrice);
            this.grpPriceEdit.ClientArea.Controls.Add(this.lblPriceEditTitle);
            this.grpPriceEdit.ClientArea.Controls.Add(this.cmdConfirmPrice);
            this.grpPriceEdit.ClientArea.Controls.Add(this.cmdCancelPrice);
            this.grpPriceEdit.Location = new System.Drawing.Point(10, 15);
            this.grpPriceEdit.Name = "grpPriceEdit";
            this.grpPriceEdit.Size = new System.Drawing.Size(540, 530);
            this.grpPriceEdit.TabIndex = 19;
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
            appearance71.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance71.TextVAlignAsString = "Top";
            this.lblPriceEditTitle.Appearance = appearance71;
            this.lblPriceEditTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPriceEditTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            appearance72.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance72.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance72.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdConfirmPrice.Appearance = appearance72;
            this.cmdConfirmPrice.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonIsArrow;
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
            appearance73.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance73.Image = global::GigaTouch.Properties.Resources.cmdAbort;
            this.cmdCancelPrice.Appearance = appearance73;
            this.cmdCancelPrice.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonIsArrow;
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
            appearance6.BackColor = System.Drawing.Color.Gainsboro;
            appearance6.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance6.BorderColor2 = System.Drawing.Color.MidnightBlue;
            this.grpPictureEdit.Appearance = appearance6;
            this.grpPictureEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            // 
            // grpPictureEdit.ClientArea
            // 
            this.grpPictureEdit.ClientArea.Controls.Add(this.grpPictureLanguage);
            this.grpPictureEdit.ClientArea.Controls.Add(this.grpPictureSizes);
            this.grpPictureEdit.ClientArea.Controls.Add(this.grpPicturePreview);
            this.grpPictureEdit.ClientArea.Controls.Add(this.lblPictureEditInstructions);
            this.grpPictureEdit.ClientArea.Controls.Add(this.lblPictureEditTitle);
            this.grpPictureEdit.ClientArea.Controls.Add(this.cmdConfirmPictureEdit);
            this.grpPictureEdit.ClientArea.Controls.Add(this.cmdCancelPictureEdit);
            this.grpPictureEdit.Location = new System.Drawing.Point(10, 15);
            this.grpPictureEdit.Name = "grpPictureEdit";
            this.grpPictureEdit.Size = new System.Drawing.Size(540, 530);
            this.grpPictureEdit.TabIndex = 20;
            this.grpPictureEdit.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpPictureSizes
            // 
            this.grpPictureSizes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpPictureSizes.ClientArea
            // 
            this.grpPictureSizes.ClientArea.Controls.Add(this.grpPictureSize);
            this.grpPictureSizes.ClientArea.Controls.Add(this.grpPictureBoxSize);
            this.grpPictureSizes.Location = new System.Drawing.Point(462, 49);
            this.grpPictureSizes.Name = "grpPictureSizes";
            this.grpPictureSizes.Size = new System.Drawing.Size(70, 396);
            this.grpPictureSizes.TabIndex = 21;
            // 
            // grpPictureSize
            // 
            // 
            // grpPictureSize.ClientArea
            // 
            this.grpPictureSize.ClientArea.Controls.Add(this.lblPictureSizeValue);
            this.grpPictureSize.ClientArea.Controls.Add(this.lblPictureSizeTitle);
            this.grpPictureSize.ClientArea.Controls.Add(this.picPictureSize);
            this.grpPictureSize.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpPictureSize.Location = new System.Drawing.Point(0, 160);
            this.grpPictureSize.Name = "grpPictureSize";
            this.grpPictureSize.Size = new System.Drawing.Size(70, 160);
            this.grpPictureSize.TabIndex = 22;
            // 
            // lblPictureSizeValue
            // 
            appearance77.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance77.TextHAlignAsString = "Left";
            appearance77.TextVAlignAsString = "Middle";
            this.lblPictureSizeValue.Appearance = appearance77;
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
            appearance78.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance78.TextHAlignAsString = "Left";
            appearance78.TextVAlignAsString = "Middle";
            this.lblPictureSizeTitle.Appearance = appearance78;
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
            appearance79.ImageVAlign = Infragistics.Win.VAlign.Bottom;
            this.picPictureSize.Appearance = appearance79;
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
            this.grpPictureBoxSize.ClientArea.Controls.Add(this.lblPictureBoxSizeValue);
            this.grpPictureBoxSize.ClientArea.Controls.Add(this.lblPictureBoxSizeTitle);
            this.grpPictureBoxSize.ClientArea.Controls.Add(this.picPictureBoxSize);
            this.grpPictureBoxSize.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpPictureBoxSize.Location = new System.Drawing.Point(0, 0);
            this.grpPictureBoxSize.Name = "grpPictureBoxSize";
            this.grpPictureBoxSize.Size = new System.Drawing.Size(70, 160);
            this.grpPictureBoxSize.TabIndex = 21;
            // 
            // lblPictureBoxSizeValue
            // 
            appearance74.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance74.TextHAlignAsString = "Left";
            appearance74.TextVAlignAsString = "Middle";
            this.lblPictureBoxSizeValue.Appearance = appearance74;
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
            appearance75.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance75.TextHAlignAsString = "Left";
            appearance75.TextVAlignAsString = "Middle";
            this.lblPictureBoxSizeTitle.Appearance = appearance75;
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
            appearance76.ImageVAlign = Infragistics.Win.VAlign.Bottom;
            this.picPictureBoxSize.Appearance = appearance76;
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
            this.grpPicturePreview.ClientArea.Controls.Add(this.picPicturePreview);
            this.grpPicturePreview.ClientArea.Controls.Add(this.cmdPicturePreview);
            this.grpPicturePreview.Location = new System.Drawing.Point(0, 44);
            this.grpPicturePreview.Margin = new System.Windows.Forms.Padding(0);
            this.grpPicturePreview.Name = "grpPicturePreview";
            this.grpPicturePreview.Size = new System.Drawing.Size(459, 401);
            this.grpPicturePreview.TabIndex = 33;
            this.grpPicturePreview.Click += new System.EventHandler(this.grpPicturePreview_Click);
            // 
            // picPicturePreview
            // 
            appearance5.BackColor = System.Drawing.Color.White;
            appearance5.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance5.BorderColor2 = System.Drawing.Color.MediumBlue;
            this.picPicturePreview.Appearance = appearance5;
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
            this.cmdPicturePreview.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdPicturePreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdPicturePreview.Location = new System.Drawing.Point(0, 0);
            this.cmdPicturePreview.Margin = new System.Windows.Forms.Padding(0);
            this.cmdPicturePreview.Name = "cmdPicturePreview";
            this.cmdPicturePreview.Size = new System.Drawing.Size(459, 401);
            this.cmdPicturePreview.TabIndex = 5;
            this.cmdPicturePreview.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdPicturePreview.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdPicturePreview.Click += new System.EventHandler(this.cmdPicturePreview_Click);
            // 
            // lblPictureEditInstructions
            // 
            appearance69.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance69.TextVAlignAsString = "Top";
            this.lblPictureEditInstructions.Appearance = appearance69;
            this.lblPictureEditInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPictureEditInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            appearance70.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance70.TextVAlignAsString = "Top";
            this.lblPictureEditTitle.Appearance = appearance70;
            this.lblPictureEditTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPictureEditTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            appearance12.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance12.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance12.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdConfirmPictureEdit.Appearance = appearance12;
            this.cmdConfirmPictureEdit.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonIsArrow;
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
            appearance13.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance13.Image = global::GigaTouch.Properties.Resources.cmdAbort;
            this.cmdCancelPictureEdit.Appearance = appearance13;
            this.cmdCancelPictureEdit.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonIsArrow;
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
            appearance7.BorderColor = System.Drawing.Color.SteelBlue;
            this.grpPictureLanguage.Appearance = appearance7;
            this.grpPictureLanguage.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            // 
            // grpPictureLanguage.ClientArea
            // 
            this.grpPictureLanguage.ClientArea.Controls.Add(this.lblLanguage);
            this.grpPictureLanguage.ClientArea.Controls.Add(this.cmdLanguageAction);
            this.grpPictureLanguage.ClientArea.Controls.Add(this.cmbPictureLanguage);
            this.grpPictureLanguage.Location = new System.Drawing.Point(5, 451);
            this.grpPictureLanguage.Name = "grpPictureLanguage";
            this.grpPictureLanguage.Size = new System.Drawing.Size(524, 30);
            this.grpPictureLanguage.TabIndex = 35;
            // 
            // lblLanguage
            // 
            appearance50.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance50.TextHAlignAsString = "Left";
            appearance50.TextVAlignAsString = "Middle";
            this.lblLanguage.Appearance = appearance50;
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
            appearance51.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance51.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance51.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdLanguageAction.Appearance = appearance51;
            this.cmdLanguageAction.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonIsArrow;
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
            appearance52.BackColor = System.Drawing.SystemColors.Window;
            appearance52.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbPictureLanguage.DisplayLayout.Appearance = appearance52;
            this.cmbPictureLanguage.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbPictureLanguage.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance53.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance53.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance53.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance53.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.Appearance = appearance53;
            appearance54.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.BandLabelAppearance = appearance54;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance55.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance55.BackColor2 = System.Drawing.SystemColors.Control;
            appearance55.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance55.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.PromptAppearance = appearance55;
            this.cmbPictureLanguage.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbPictureLanguage.DisplayLayout.MaxRowScrollRegions = 1;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            appearance8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbPictureLanguage.DisplayLayout.Override.ActiveCellAppearance = appearance8;
            appearance59.BackColor = System.Drawing.SystemColors.Highlight;
            appearance59.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbPictureLanguage.DisplayLayout.Override.ActiveRowAppearance = appearance59;
            this.cmbPictureLanguage.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbPictureLanguage.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.cmbPictureLanguage.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            appearance14.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbPictureLanguage.DisplayLayout.Override.CellAppearance = appearance14;
            this.cmbPictureLanguage.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbPictureLanguage.DisplayLayout.Override.CellPadding = 0;
            appearance15.BackColor = System.Drawing.SystemColors.Control;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbPictureLanguage.DisplayLayout.Override.GroupByRowAppearance = appearance15;
            appearance17.TextHAlignAsString = "Left";
            this.cmbPictureLanguage.DisplayLayout.Override.HeaderAppearance = appearance17;
            this.cmbPictureLanguage.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbPictureLanguage.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            this.cmbPictureLanguage.DisplayLayout.Override.RowAppearance = appearance18;
            this.cmbPictureLanguage.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance19.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbPictureLanguage.DisplayLayout.Override.TemplateAddRowAppearance = appearance19;
            this.cmbPictureLanguage.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbPictureLanguage.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbPictureLanguage.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbPictureLanguage.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.cmbPictureLanguage.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmbPictureLanguage.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbPictureLanguage.Location = new System.Drawing.Point(0, 0);
            this.cmbPictureLanguage.Name = "cmbPictureLanguage";
            this.cmbPictureLanguage.Size = new System.Drawing.Size(126, 28);
            this.cmbPictureLanguage.TabIndex = 0;
            this.cmbPictureLanguage.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbPictureLanguage.ValueChanged += new System.EventHandler(this.cmbPictureLanguage_ValueChanged);
            // 
            // picPicFlag
            // 
            this.picPicFlag.BorderShadowColor = System.Drawing.Color.Empty;
            this.picPicFlag.Dock = System.Windows.Forms.DockStyle.Right;
            this.picPicFlag.Image = ((object)(resources.GetObject("picPicFlag.Image")));
            this.picPicFlag.Location = new System.Drawing.Point(460, 0);
            this.picPicFlag.Name = "picPicFlag";
            this.picPicFlag.Size = new System.Drawing.Size(40, 75);
            this.picPicFlag.TabIndex = 6;
            // 
            // EditPromotionPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpPictureEdit);
            this.Controls.Add(this.grpPriceEdit);
            this.Controls.Add(this.grpMessageEdit);
            this.Controls.Add(this.grpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EditPromotionPopup";
            this.Size = new System.Drawing.Size(560, 620);
            this.grpBack.ClientArea.ResumeLayout(false);
            this.grpBack.ResumeLayout(false);
            this.grpPicture.ClientArea.ResumeLayout(false);
            this.grpPicture.ResumeLayout(false);
            this.grpManagementDateTimes.ClientArea.ResumeLayout(false);
            this.grpManagementDateTimes.ResumeLayout(false);
            this.grpEndDate.ClientArea.ResumeLayout(false);
            this.grpEndDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dteEndDate)).EndInit();
            this.grpStartDate.ClientArea.ResumeLayout(false);
            this.grpStartDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dteStartDate)).EndInit();
            this.grpPrices.ClientArea.ResumeLayout(false);
            this.grpPrices.ResumeLayout(false);
            this.grpPriceLines.ClientArea.ResumeLayout(false);
            this.grpPriceLines.ResumeLayout(false);
            this.grpTimeBandC.ClientArea.ResumeLayout(false);
            this.grpTimeBandC.ClientArea.PerformLayout();
            this.grpTimeBandC.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimebandC)).EndInit();
            this.grpTimeBandB.ClientArea.ResumeLayout(false);
            this.grpTimeBandB.ClientArea.PerformLayout();
            this.grpTimeBandB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimebandB)).EndInit();
            this.grpTimeBandA.ClientArea.ResumeLayout(false);
            this.grpTimeBandA.ClientArea.PerformLayout();
            this.grpTimeBandA.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbTimebandA)).EndInit();
            this.grpElement3.ClientArea.ResumeLayout(false);
            this.grpElement3.ClientArea.PerformLayout();
            this.grpElement3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbElement3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optElement3)).EndInit();
            this.grpElement2.ClientArea.ResumeLayout(false);
            this.grpElement2.ClientArea.PerformLayout();
            this.grpElement2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbElement2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optElement2)).EndInit();
            this.grpElement1.ClientArea.ResumeLayout(false);
            this.grpElement1.ClientArea.PerformLayout();
            this.grpElement1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbElement1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optElement1)).EndInit();
            this.grpEnabled.ClientArea.ResumeLayout(false);
            this.grpEnabled.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled)).EndInit();
            this.grpPriceVisible.ClientArea.ResumeLayout(false);
            this.grpPriceVisible.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkPriceVisible)).EndInit();
            this.grpCode.ClientArea.ResumeLayout(false);
            this.grpCode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtCode)).EndInit();
            this.grpName.ClientArea.ResumeLayout(false);
            this.grpName.ResumeLayout(false);
            this.grpId.ClientArea.ResumeLayout(false);
            this.grpId.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtId)).EndInit();
            this.grpMessageEdit.ClientArea.ResumeLayout(false);
            this.grpMessageEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMessages)).EndInit();
            this.grpPriceEdit.ClientArea.ResumeLayout(false);
            this.grpPriceEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdPrice)).EndInit();
            this.grpPictureEdit.ClientArea.ResumeLayout(false);
            this.grpPictureEdit.ResumeLayout(false);
            this.grpPictureSizes.ClientArea.ResumeLayout(false);
            this.grpPictureSizes.ResumeLayout(false);
            this.grpPictureSize.ClientArea.ResumeLayout(false);
            this.grpPictureSize.ResumeLayout(false);
            this.grpPictureBoxSize.ClientArea.ResumeLayout(false);
            this.grpPictureBoxSize.ResumeLayout(false);
            this.grpPicturePreview.ClientArea.ResumeLayout(false);
            this.grpPicturePreview.ResumeLayout(false);
            this.grpPictureLanguage.ClientArea.ResumeLayout(false);
            this.grpPictureLanguage.ClientArea.PerformLayout();
            this.grpPictureLanguage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbPictureLanguage)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
