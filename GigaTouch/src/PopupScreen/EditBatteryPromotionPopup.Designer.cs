namespace GigaTouch.PopupScreen
{
    partial class EditBatteryPromotionPopup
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
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditBatteryPromotionPopup));
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.grpBack = new Infragistics.Win.Misc.UltraPanel();
            this.grpPicture = new Infragistics.Win.Misc.UltraPanel();
            this.grpPictureInfo = new Infragistics.Win.Misc.UltraPanel();
            this.cmbPictureOffset = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.cmdPicture = new Infragistics.Win.Misc.UltraButton();
            this.cmdDisabledPicture = new Infragistics.Win.Misc.UltraButton();
            this.grpPictureTitles = new Infragistics.Win.Misc.UltraPanel();
            this.lblPicture = new Infragistics.Win.Misc.UltraLabel();
            this.lblPictureOffset = new Infragistics.Win.Misc.UltraLabel();
            this.lblDisabledPicture = new Infragistics.Win.Misc.UltraLabel();
            this.grpEnabled = new Infragistics.Win.Misc.UltraPanel();
            this.chkEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpText = new Infragistics.Win.Misc.UltraPanel();
            this.grpTextInfo = new Infragistics.Win.Misc.UltraPanel();
            this.cmdText = new Infragistics.Win.Misc.UltraButton();
            this.picTextFlag = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.cmbTextOffset = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.grpTextTitles = new Infragistics.Win.Misc.UltraPanel();
            this.lblText = new Infragistics.Win.Misc.UltraLabel();
            this.lblTextOffset = new Infragistics.Win.Misc.UltraLabel();
            this.grpButtonId = new Infragistics.Win.Misc.UltraPanel();
            this.lblButtonIdValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblButtonIdTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpMessageEdit = new Infragistics.Win.Misc.UltraPanel();
            this.lblMessageEditTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grdMessages = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.cmdConfirm = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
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
            this.grpBack.ClientArea.SuspendLayout();
            this.grpBack.SuspendLayout();
            this.grpPicture.ClientArea.SuspendLayout();
            this.grpPicture.SuspendLayout();
            this.grpPictureInfo.ClientArea.SuspendLayout();
            this.grpPictureInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPictureOffset)).BeginInit();
            this.grpPictureTitles.ClientArea.SuspendLayout();
            this.grpPictureTitles.SuspendLayout();
            this.grpEnabled.ClientArea.SuspendLayout();
            this.grpEnabled.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled)).BeginInit();
            this.grpText.ClientArea.SuspendLayout();
            this.grpText.SuspendLayout();
            this.grpTextInfo.ClientArea.SuspendLayout();
            this.grpTextInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbTextOffset)).BeginInit();
            this.grpTextTitles.ClientArea.SuspendLayout();
            this.grpTextTitles.SuspendLayout();
            this.grpButtonId.ClientArea.SuspendLayout();
            this.grpButtonId.SuspendLayout();
            this.grpMessageEdit.ClientArea.SuspendLayout();
            this.grpMessageEdit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdMessages)).BeginInit();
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
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance7.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance7.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance7;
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
            appearance8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpBack.Appearance = appearance8;
            // 
            // grpBack.ClientArea
            // 
            this.grpBack.ClientArea.Controls.Add(this.grpPicture);
            this.grpBack.ClientArea.Controls.Add(this.grpEnabled);
            this.grpBack.ClientArea.Controls.Add(this.grpText);
            this.grpBack.ClientArea.Controls.Add(this.grpButtonId);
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
            this.grpPicture.ClientArea.Controls.Add(this.grpPictureInfo);
            this.grpPicture.ClientArea.Controls.Add(this.grpPictureTitles);
            this.grpPicture.Location = new System.Drawing.Point(30, 203);
            this.grpPicture.Name = "grpPicture";
            this.grpPicture.Size = new System.Drawing.Size(500, 250);
            this.grpPicture.TabIndex = 30;
            // 
            // grpPictureInfo
            // 
            // 
            // grpPictureInfo.ClientArea
            // 
            this.grpPictureInfo.ClientArea.Controls.Add(this.cmdPicture);
            this.grpPictureInfo.ClientArea.Controls.Add(this.cmbPictureOffset);
            this.grpPictureInfo.ClientArea.Controls.Add(this.cmdDisabledPicture);
            this.grpPictureInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpPictureInfo.Location = new System.Drawing.Point(120, 0);
            this.grpPictureInfo.Name = "grpPictureInfo";
            this.grpPictureInfo.Size = new System.Drawing.Size(380, 250);
            this.grpPictureInfo.TabIndex = 1;
            // 
            // cmbPictureOffset
            // 
            this.cmbPictureOffset.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cmbPictureOffset.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.ThreeDWithFocus;
            this.cmbPictureOffset.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbPictureOffset.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbPictureOffset.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.TextOnly;
            this.cmbPictureOffset.LimitToList = true;
            this.cmbPictureOffset.Location = new System.Drawing.Point(0, 0);
            this.cmbPictureOffset.Name = "cmbPictureOffset";
            this.cmbPictureOffset.Size = new System.Drawing.Size(380, 22);
            this.cmbPictureOffset.TabIndex = 3;
            this.cmbPictureOffset.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbPictureOffset.ValueChanged += new System.EventHandler(this.cmbPictureOffset_ValueChanged);
            // 
            // cmdPicture
            // 
            appearance16.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance16.Image = global::GigaTouch.Properties.Resources.NoPicture;
            appearance16.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance16.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdPicture.Appearance = appearance16;
            this.cmdPicture.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdPicture.ImageSize = new System.Drawing.Size(50, 50);
            this.cmdPicture.Location = new System.Drawing.Point(0, 22);
            this.cmdPicture.Name = "cmdPicture";
            this.cmdPicture.Size = new System.Drawing.Size(380, 128);
            this.cmdPicture.TabIndex = 0;
            this.cmdPicture.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdPicture.Click += new System.EventHandler(this.cmdPicture_Click);
            // 
            // cmdDisabledPicture
            // 
            appearance17.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance17.Image = global::GigaTouch.Properties.Resources.NoPicture;
            appearance17.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance17.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdDisabledPicture.Appearance = appearance17;
            this.cmdDisabledPicture.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdDisabledPicture.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cmdDisabledPicture.ImageSize = new System.Drawing.Size(50, 50);
            this.cmdDisabledPicture.Location = new System.Drawing.Point(0, 150);
            this.cmdDisabledPicture.Name = "cmdDisabledPicture";
            this.cmdDisabledPicture.Size = new System.Drawing.Size(380, 100);
            this.cmdDisabledPicture.TabIndex = 4;
            this.cmdDisabledPicture.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdDisabledPicture.Click += new System.EventHandler(this.cmdDisabledPicture_Click);
            // 
            // grpPictureTitles
            // 
            // 
            // grpPictureTitles.ClientArea
            // 
            this.grpPictureTitles.ClientArea.Controls.Add(this.lblPicture);
            this.grpPictureTitles.ClientArea.Controls.Add(this.lblPictureOffset);
            this.grpPictureTitles.ClientArea.Controls.Add(this.lblDisabledPicture);
            this.grpPictureTitles.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpPictureTitles.Location = new System.Drawing.Point(0, 0);
            this.grpPictureTitles.Name = "grpPictureTitles";
            this.grpPictureTitles.Size = new System.Drawing.Size(120, 250);
            this.grpPictureTitles.TabIndex = 22;
            // 
            // lblPicture
            // 
            appearance18.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance18.TextHAlignAsString = "Right";
            appearance18.TextVAlignAsString = "Middle";
            this.lblPicture.Appearance = appearance18;
            this.lblPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPicture.Location = new System.Drawing.Point(0, 22);
            this.lblPicture.Name = "lblPicture";
            this.lblPicture.Size = new System.Drawing.Size(120, 128);
            this.lblPicture.TabIndex = 0;
            this.lblPicture.Text = "Picture";
            this.lblPicture.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblPictureOffset
            // 
            appearance14.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance14.TextHAlignAsString = "Right";
            appearance14.TextVAlignAsString = "Middle";
            this.lblPictureOffset.Appearance = appearance14;
            this.lblPictureOffset.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPictureOffset.Location = new System.Drawing.Point(0, 0);
            this.lblPictureOffset.Name = "lblPictureOffset";
            this.lblPictureOffset.Size = new System.Drawing.Size(120, 22);
            this.lblPictureOffset.TabIndex = 0;
            this.lblPictureOffset.Text = "Picture index";
            this.lblPictureOffset.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblDisabledPicture
            // 
            appearance15.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance15.TextHAlignAsString = "Right";
            appearance15.TextVAlignAsString = "Middle";
            this.lblDisabledPicture.Appearance = appearance15;
            this.lblDisabledPicture.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblDisabledPicture.Location = new System.Drawing.Point(0, 150);
            this.lblDisabledPicture.Name = "lblDisabledPicture";
            this.lblDisabledPicture.Size = new System.Drawing.Size(120, 100);
            this.lblDisabledPicture.TabIndex = 1;
            this.lblDisabledPicture.Text = "Disabled Picture";
            this.lblDisabledPicture.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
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
            appearance19.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance19.TextHAlignAsString = "Right";
            appearance19.TextVAlignAsString = "Middle";
            this.chkEnabled.Appearance = appearance19;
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
            // grpText
            // 
            this.grpText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpText.ClientArea
            // 
            this.grpText.ClientArea.Controls.Add(this.grpTextInfo);
            this.grpText.ClientArea.Controls.Add(this.grpTextTitles);
            this.grpText.Location = new System.Drawing.Point(30, 121);
            this.grpText.Name = "grpText";
            this.grpText.Size = new System.Drawing.Size(500, 55);
            this.grpText.TabIndex = 5;
            // 
            // grpTextInfo
            // 
            // 
            // grpTextInfo.ClientArea
            // 
            this.grpTextInfo.ClientArea.Controls.Add(this.cmdText);
            this.grpTextInfo.ClientArea.Controls.Add(this.picTextFlag);
            this.grpTextInfo.ClientArea.Controls.Add(this.cmbTextOffset);
            this.grpTextInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpTextInfo.Location = new System.Drawing.Point(120, 0);
            this.grpTextInfo.Name = "grpTextInfo";
            this.grpTextInfo.Size = new System.Drawing.Size(380, 55);
            this.grpTextInfo.TabIndex = 6;
            // 
            // cmdText
            // 
            appearance23.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdText.Appearance = appearance23;
            this.cmdText.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdText.Location = new System.Drawing.Point(0, 22);
            this.cmdText.Name = "cmdText";
            this.cmdText.Size = new System.Drawing.Size(340, 33);
            this.cmdText.TabIndex = 0;
            this.cmdText.Text = "name";
            this.cmdText.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdText.Click += new System.EventHandler(this.cmdText_Click);
            // 
            // picTextFlag
            // 
            this.picTextFlag.BorderShadowColor = System.Drawing.Color.Empty;
            this.picTextFlag.Dock = System.Windows.Forms.DockStyle.Right;
            this.picTextFlag.Image = ((object)(resources.GetObject("picTextFlag.Image")));
            this.picTextFlag.Location = new System.Drawing.Point(340, 22);
            this.picTextFlag.Name = "picTextFlag";
            this.picTextFlag.Size = new System.Drawing.Size(40, 33);
            this.picTextFlag.TabIndex = 6;
            // 
            // cmbTextOffset
            // 
            this.cmbTextOffset.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cmbTextOffset.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.ThreeDWithFocus;
            this.cmbTextOffset.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbTextOffset.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbTextOffset.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.TextOnly;
            this.cmbTextOffset.LimitToList = true;
            this.cmbTextOffset.Location = new System.Drawing.Point(0, 0);
            this.cmbTextOffset.Name = "cmbTextOffset";
            this.cmbTextOffset.Size = new System.Drawing.Size(380, 22);
            this.cmbTextOffset.TabIndex = 5;
            this.cmbTextOffset.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbTextOffset.ValueChanged += new System.EventHandler(this.cmbTextOffset_ValueChanged);
            // 
            // grpTextTitles
            // 
            // 
            // grpTextTitles.ClientArea
            // 
            this.grpTextTitles.ClientArea.Controls.Add(this.lblText);
            this.grpTextTitles.ClientArea.Controls.Add(this.lblTextOffset);
            this.grpTextTitles.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpTextTitles.Location = new System.Drawing.Point(0, 0);
            this.grpTextTitles.Name = "grpTextTitles";
            this.grpTextTitles.Size = new System.Drawing.Size(120, 55);
            this.grpTextTitles.TabIndex = 5;
            // 
            // lblText
            // 
            appearance11.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance11.TextHAlignAsString = "Right";
            appearance11.TextVAlignAsString = "Middle";
            this.lblText.Appearance = appearance11;
            this.lblText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblText.Location = new System.Drawing.Point(0, 22);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(120, 33);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Text";
            this.lblText.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblTextOffset
            // 
            appearance25.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance25.TextHAlignAsString = "Right";
            appearance25.TextVAlignAsString = "Middle";
            this.lblTextOffset.Appearance = appearance25;
            this.lblTextOffset.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTextOffset.Location = new System.Drawing.Point(0, 0);
            this.lblTextOffset.Name = "lblTextOffset";
            this.lblTextOffset.Size = new System.Drawing.Size(120, 22);
            this.lblTextOffset.TabIndex = 1;
            this.lblTextOffset.Text = "Text index";
            this.lblTextOffset.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpButtonId
            // 
            this.grpButtonId.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // grpButtonId.ClientArea
            // 
            this.grpButtonId.ClientArea.Controls.Add(this.lblButtonIdValue);
            this.grpButtonId.ClientArea.Controls.Add(this.lblButtonIdTitle);
            this.grpButtonId.Location = new System.Drawing.Point(30, 70);
            this.grpButtonId.Name = "grpButtonId";
            this.grpButtonId.Size = new System.Drawing.Size(314, 30);
            this.grpButtonId.TabIndex = 3;
            // 
            // lblButtonIdValue
            // 
            appearance38.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance38.TextHAlignAsString = "Center";
            appearance38.TextVAlignAsString = "Middle";
            this.lblButtonIdValue.Appearance = appearance38;
            this.lblButtonIdValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblButtonIdValue.Location = new System.Drawing.Point(120, 0);
            this.lblButtonIdValue.Name = "lblButtonIdValue";
            this.lblButtonIdValue.Size = new System.Drawing.Size(194, 30);
            this.lblButtonIdValue.TabIndex = 1;
            this.lblButtonIdValue.Text = "00";
            this.lblButtonIdValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblButtonIdTitle
            // 
            appearance36.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance36.TextHAlignAsString = "Right";
            appearance36.TextVAlignAsString = "Middle";
            this.lblButtonIdTitle.Appearance = appearance36;
            this.lblButtonIdTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblButtonIdTitle.Location = new System.Drawing.Point(0, 0);
            this.lblButtonIdTitle.Name = "lblButtonIdTitle";
            this.lblButtonIdTitle.Size = new System.Drawing.Size(120, 30);
            this.lblButtonIdTitle.TabIndex = 0;
            this.lblButtonIdTitle.Text = "ButtonId";
            this.lblButtonIdTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpMessageEdit
            // 
            appearance37.BackColor = System.Drawing.Color.Gainsboro;
            appearance37.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance37.BorderColor2 = System.Drawing.Color.MidnightBlue;
            this.grpMessageEdit.Appearance = appearance37;
            this.grpMessageEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Raised;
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
            appearance33.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance33.TextVAlignAsString = "Top";
            this.lblMessageEditTitle.Appearance = appearance33;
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
            appearance32.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance32.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance32.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdConfirm.Appearance = appearance32;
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
            appearance34.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance34.Image = global::GigaTouch.Properties.Resources.cmdAbort;
            this.cmdCancel.Appearance = appearance34;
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
            // grpPictureEdit
            // 
            appearance35.BackColor = System.Drawing.Color.Gainsboro;
            appearance35.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance35.BorderColor2 = System.Drawing.Color.MidnightBlue;
            this.grpPictureEdit.Appearance = appearance35;
            this.grpPictureEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Raised;
            // 
            // grpPictureEdit.ClientArea
            // 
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
            this.grpPictureSizes.Size = new System.Drawing.Size(70, 429);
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
            appearance30.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance30.TextHAlignAsString = "Left";
            appearance30.TextVAlignAsString = "Middle";
            this.lblPictureSizeValue.Appearance = appearance30;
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
            appearance28.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance28.TextHAlignAsString = "Left";
            appearance28.TextVAlignAsString = "Middle";
            this.lblPictureSizeTitle.Appearance = appearance28;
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
            appearance20.ImageVAlign = Infragistics.Win.VAlign.Bottom;
            this.picPictureSize.Appearance = appearance20;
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
            appearance27.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance27.TextHAlignAsString = "Left";
            appearance27.TextVAlignAsString = "Middle";
            this.lblPictureBoxSizeValue.Appearance = appearance27;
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
            appearance29.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance29.TextHAlignAsString = "Left";
            appearance29.TextVAlignAsString = "Middle";
            this.lblPictureBoxSizeTitle.Appearance = appearance29;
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
            appearance31.ImageVAlign = Infragistics.Win.VAlign.Bottom;
            this.picPictureBoxSize.Appearance = appearance31;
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
            this.grpPicturePreview.Size = new System.Drawing.Size(459, 437);
            this.grpPicturePreview.TabIndex = 33;
            this.grpPicturePreview.Click += new System.EventHandler(this.grpPicturePreview_Click);
            // 
            // picPicturePreview
            // 
            appearance12.BackColor = System.Drawing.Color.White;
            appearance12.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance12.BorderColor2 = System.Drawing.Color.MediumBlue;
            this.picPicturePreview.Appearance = appearance12;
            this.picPicturePreview.BorderShadowColor = System.Drawing.Color.Empty;
            this.picPicturePreview.BorderStyle = Infragistics.Win.UIElementBorderStyle.Raised;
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
            this.cmdPicturePreview.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.cmdPicturePreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdPicturePreview.Location = new System.Drawing.Point(0, 0);
            this.cmdPicturePreview.Margin = new System.Windows.Forms.Padding(0);
            this.cmdPicturePreview.Name = "cmdPicturePreview";
            this.cmdPicturePreview.Size = new System.Drawing.Size(459, 437);
            this.cmdPicturePreview.TabIndex = 5;
            this.cmdPicturePreview.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdPicturePreview.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdPicturePreview.Click += new System.EventHandler(this.cmdPicturePreview_Click);
            // 
            // lblPictureEditInstructions
            // 
            appearance9.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance9.TextVAlignAsString = "Top";
            this.lblPictureEditInstructions.Appearance = appearance9;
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
            appearance10.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance10.TextVAlignAsString = "Top";
            this.lblPictureEditTitle.Appearance = appearance10;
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
            appearance13.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance13.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance13.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdConfirmPictureEdit.Appearance = appearance13;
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
            appearance21.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance21.Image = global::GigaTouch.Properties.Resources.cmdAbort;
            this.cmdCancelPictureEdit.Appearance = appearance21;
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
            // EditBatteryPromotionPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpPictureEdit);
            this.Controls.Add(this.grpMessageEdit);
            this.Controls.Add(this.grpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EditBatteryPromotionPopup";
            this.Size = new System.Drawing.Size(560, 620);
            this.grpBack.ClientArea.ResumeLayout(false);
            this.grpBack.ResumeLayout(false);
            this.grpPicture.ClientArea.ResumeLayout(false);
            this.grpPicture.ResumeLayout(false);
            this.grpPictureInfo.ClientArea.ResumeLayout(false);
            this.grpPictureInfo.ClientArea.PerformLayout();
            this.grpPictureInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbPictureOffset)).EndInit();
            this.grpPictureTitles.ClientArea.ResumeLayout(false);
            this.grpPictureTitles.ResumeLayout(false);
            this.grpEnabled.ClientArea.ResumeLayout(false);
            this.grpEnabled.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkEnabled)).EndInit();
            this.grpText.ClientArea.ResumeLayout(false);
            this.grpText.ResumeLayout(false);
            this.grpTextInfo.ClientArea.ResumeLayout(false);
            this.grpTextInfo.ClientArea.PerformLayout();
            this.grpTextInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbTextOffset)).EndInit();
            this.grpTextTitles.ClientArea.ResumeLayout(false);
            this.grpTextTitles.ResumeLayout(false);
            this.grpButtonId.ClientArea.ResumeLayout(false);
            this.grpButtonId.ResumeLayout(false);
            this.grpMessageEdit.ClientArea.ResumeLayout(false);
            this.grpMessageEdit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdMessages)).EndInit();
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
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraPanel grpBack;
        private Infragistics.Win.Misc.UltraPanel grpText;
        private Infragistics.Win.Misc.UltraButton cmdText;
        private Infragistics.Win.Misc.UltraLabel lblText;
        private Infragistics.Win.Misc.UltraPanel grpButtonId;
        private Infragistics.Win.Misc.UltraLabel lblButtonIdTitle;
        private Infragistics.Win.Misc.UltraPanel grpMessageEdit;
        private Infragistics.Win.Misc.UltraButton cmdCancel;
        private Infragistics.Win.Misc.UltraButton cmdConfirm;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdMessages;
        private Infragistics.Win.Misc.UltraLabel lblMessageEditTitle;
        private Infragistics.Win.Misc.UltraPanel grpEnabled;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEnabled;
        private Infragistics.Win.Misc.UltraPanel grpPictureTitles;
        private Infragistics.Win.Misc.UltraLabel lblPictureOffset;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.Misc.UltraPanel grpPicture;
        private Infragistics.Win.Misc.UltraButton cmdPicture;
        private Infragistics.Win.Misc.UltraLabel lblPicture;
        private Infragistics.Win.Misc.UltraPanel grpPictureEdit;
        private Infragistics.Win.Misc.UltraPanel grpPictureSizes;
        private Infragistics.Win.Misc.UltraPanel grpPicturePreview;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picPicturePreview;
        private Infragistics.Win.Misc.UltraButton cmdPicturePreview;
        private Infragistics.Win.Misc.UltraLabel lblPictureEditInstructions;
        private Infragistics.Win.Misc.UltraLabel lblPictureEditTitle;
        private Infragistics.Win.Misc.UltraButton cmdConfirmPictureEdit;
        private Infragistics.Win.Misc.UltraButton cmdCancelPictureEdit;
        private Infragistics.Win.Misc.UltraPanel grpPictureSize;
        private Infragistics.Win.Misc.UltraLabel lblPictureSizeValue;
        private Infragistics.Win.Misc.UltraLabel lblPictureSizeTitle;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picPictureSize;
        private Infragistics.Win.Misc.UltraPanel grpPictureBoxSize;
        private Infragistics.Win.Misc.UltraLabel lblPictureBoxSizeValue;
        private Infragistics.Win.Misc.UltraLabel lblPictureBoxSizeTitle;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picPictureBoxSize;
        private Infragistics.Win.Misc.UltraButton cmdDisabledPicture;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbPictureOffset;
        private Infragistics.Win.Misc.UltraPanel grpPictureInfo;
        private Infragistics.Win.Misc.UltraLabel lblDisabledPicture;
        private Infragistics.Win.Misc.UltraPanel grpTextInfo;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbTextOffset;
        private Infragistics.Win.Misc.UltraPanel grpTextTitles;
        private Infragistics.Win.Misc.UltraLabel lblTextOffset;
        private Infragistics.Win.Misc.UltraLabel lblButtonIdValue;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picTextFlag;
    }
}
