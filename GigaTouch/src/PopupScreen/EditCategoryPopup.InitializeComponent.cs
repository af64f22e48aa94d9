namespace GigaTouch.PopupScreen
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinToolTip;
    using System.ComponentModel;
    using Infragistics.Win.UltraWinEditors;

    public partial class EditCategoryPopup : System.Windows.Forms.UserControl
    {
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var appearance25 = new Appearance();
            var appearance24 = new Appearance();
            var appearance26 = new Appearance();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCategoryPopup));
            var appearance8 = new Appearance();
            var appearance28 = new Appearance();
            var appearance31 = new Appearance();
            var appearance35 = new Appearance();
            var appearance36 = new Appearance();
            var appearance37 = new Appearance();
            var appearance40 = new Appearance();
            var appearance43 = new Appearance();
            var appearance46 = new Appearance();
            var appearance38 = new Appearance();
            var appearance39 = new Appearance();
            var appearance21 = new Appearance();
            var appearance20 = new Appearance();
            var appearance19 = new Appearance();
            var appearance22 = new Appearance();
            var appearance17 = new Appearance();
            var appearance18 = new Appearance();
            var appearance10 = new Appearance();
            var appearance29 = new Appearance();
            var appearance16 = new Appearance();
            var appearance30 = new Appearance();
            var appearance12 = new Appearance();
            var appearance13 = new Appearance();
            var appearance14 = new Appearance();
            var appearance15 = new Appearance();
            var appearance27 = new Appearance();
            var appearance61 = new Appearance();
            var appearance41 = new Appearance();
            var appearance49 = new Appearance();
            var appearance50 = new Appearance();
            var appearance47 = new Appearance();
            var appearance42 = new Appearance();
            var appearance23 = new Appearance();
            var appearance11 = new Appearance();
            var appearance53 = new Appearance();
            var appearance54 = new Appearance();
            var appearance55 = new Appearance();
            var appearance56 = new Appearance();
            var appearance57 = new Appearance();
            var appearance58 = new Appearance();
            var appearance33 = new Appearance();
            var appearance34 = new Appearance();
            var appearance44 = new Appearance();
            var appearance45 = new Appearance();
            var appearance48 = new Appearance();
            var appearance51 = new Appearance();
            var appearance59 = new Appearance();
            var appearance60 = new Appearance();
            this.lblInstructions = new UltraLabel();
            this.grpBack = new UltraPanel();
            this.grpPicture = new UltraPanel();
            this.cmdPicture = new UltraButton();
            this.picPicFlag = new UltraPictureBox();
            this.lblPicture = new UltraLabel();
            this.grpManagementDateTimes = new UltraPanel();
            this.lblLastEditTitle = new UltraLabel();
            this.lblLastEditValue = new UltraLabel();
            this.lblCreationValue = new UltraLabel();
            this.lblCreationTitle = new UltraLabel();
            this.grpLink = new UltraPanel();
            this.cmbLink = new UltraCombo();
            this.picLink = new UltraPictureBox();
            this.lblLink = new UltraLabel();
            this.grpCodeNW = new UltraPanel();
            this.txtCodeNW = new UltraTextEditor();
            this.lblCodeNW = new UltraLabel();
            this.grpCodeVM = new UltraPanel();
            this.txtCodeVM = new UltraTextEditor();
            this.lblCodeVM = new UltraLabel();
            this.grpVisible = new UltraPanel();
            this.chkVisible = new UltraCheckEditor();
            this.grpName = new UltraPanel();
            this.cmdName = new UltraButton();
            this.picName = new UltraPictureBox();
            this.picNameFlag = new UltraPictureBox();
            this.lblName = new UltraLabel();
            this.grpCode = new UltraPanel();
            this.txtCode = new UltraTextEditor();
            this.picCode = new UltraPictureBox();
            this.lblCode = new UltraLabel();
            this.grpId = new UltraPanel();
            this.txtId = new UltraTextEditor();
            this.lblId = new UltraLabel();
            this.grpMessageEdit = new UltraPanel();
            this.lblMessageEditTitle = new UltraLabel();
            this.grdMessages = new UltraGrid();
            this.cmdConfirm = new UltraButton();
            this.cmdCancel = new UltraButton();
            this.ultraToolTipManager1 = new UltraToolTipManager(this.components);
            this.grpPictureEdit = new UltraPanel();
            this.grpPictureSizes = new UltraPanel();
            this.grpPictureSize = new UltraPanel();
            this.lblPictureSizeValue = new UltraLabel();
            this.lblPictureSizeTitle = new UltraLabel();
            this.picPictureSize = new UltraPictureBox();
            this.grpPictureBoxSize = new UltraPanel();
            this.lblPictureBoxSizeValue = new UltraLabel();
            this.lblPictureBoxSizeTitle = new UltraLabel();
            this.picPictureBoxSize = new UltraPictureBox();
            this.grpPicturePreview = new UltraPanel();
            this.picPicturePreview = new UltraPictureBox();
            this.cmdPicturePreview = new UltraButton();
            this.grpPictureLanguage = new UltraPanel();
            this.lblLanguage = new UltraLabel();
            this.cmdLanguageAction = new UltraButton();
            this.cmbPictureLanguage = new UltraCombo();
            this.lblPictureEditInstructions = new UltraLabel();
            this.lblPictureEditTitle = new UltraLabel();
            this.cmdConfirmPictureEdit = new UltraButton();
            this.cmdCancelPictureEdit = new UltraButton();
            this.grpBack.ClientArea.SuspendLayout();
            this.grpBack.SuspendLayout();
            this.grpPicture.ClientArea.SuspendLayout();
            this.grpPicture.SuspendLayout();
            this.grpManagementDateTimes.ClientArea.SuspendLayout();
            this.grpManagementDateTimes.SuspendLayout();
            this.grpLink.ClientArea.SuspendLayout();
            this.grpLink.SuspendLayout();
            ((ISupportInitialize)(this.cmbLink)).BeginInit();
            this.grpCodeNW.ClientArea.SuspendLayout();
            this.grpCodeNW.SuspendLayout();
            ((ISupportInitialize)(this.txtCodeNW)).BeginInit();
            this.grpCodeVM.ClientArea.SuspendLayout();
            this.grpCodeVM.SuspendLayout();
            ((ISupportInitialize)(this.txtCodeVM)).BeginInit();
            this.grpVisible.ClientArea.SuspendLayout();
            this.grpVisible.SuspendLayout();
            ((ISupportInitialize)(this.chkVisible)).BeginInit();
            this.grpName.ClientArea.SuspendLayout();
            this.grpName.SuspendLayout();
            this.grpCode.ClientArea.SuspendLayout();
            this.grpCode.SuspendLayout();
            ((ISupportInitialize)(this.txtCode)).BeginInit();
            this.grpId.ClientArea.SuspendLayout();
            this.grpId.SuspendLayout();
            ((ISupportInitialize)(this.txtId)).BeginInit();
            this.grpMessageEdit.ClientArea.SuspendLayout();
            this.grpMessageEdit.SuspendLayout();
            ((ISupportInitialize)(this.grdMessages)).BeginInit();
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
            ((ISupportInitialize)(this.cmbPictureLanguage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance25.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance25.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance25;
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
            this.lblInstructions.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpBack
            // 
            appearance24.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpBack.Appearance = appearance24;
            // 
            // grpBack.ClientArea
            // 
            this.grpBack.ClientArea.Controls.Add(this.grpPicture);
            this.grpBack.ClientArea.Controls.Add(this.grpManagementDateTimes);
            this.grpBack.ClientArea.Controls.Add(this.grpLink);
            this.grpBack.ClientArea.Controls.Add(this.grpCodeNW);
            this.grpBack.ClientArea.Controls.Add(this.grpCodeVM);
            this.grpBack.ClientArea.Controls.Add(this.grpVisible);
            this.grpBack.ClientArea.Controls.Add(this.grpName);
            this.grpBack.ClientArea.Controls.Add(this.grpCode);
            this.grpBack.ClientArea.Controls.Add(this.grpId);
            this.grpBack.ClientArea.Controls.Add(this.lblInstructions);
            this.grpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBack.Location = new System.Drawing.Point(0, 0);
            this.grpBack.Name = "grpBack";
            this.grpBack.Size = new System.Drawing.Size(560, 560);
            this.grpBack.TabIndex = 11;
            // 
            // grpPicture
            // 
            this.grpPicture.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // grpPicture.ClientArea
            // 
            this.grpPicture.ClientArea.Controls.Add(this.cmdPicture);
            this.grpPicture.ClientArea.Controls.Add(this.picPicFlag);
            this.grpPicture.ClientArea.Controls.Add(this.lblPicture);
            this.grpPicture.Location = new System.Drawing.Point(30, 242);
            this.grpPicture.Name = "grpPicture";
            this.grpPicture.Size = new System.Drawing.Size(500, 75);
            this.grpPicture.TabIndex = 31;
            // 
            // cmdPicture
            // 
            appearance8.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance8.Image = global::GigaTouch.Properties.Resources.NoPicture;
            appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance8.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdPicture.Appearance = appearance8;
            this.cmdPicture.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdPicture.ImageSize = new System.Drawing.Size(50, 50);
            this.cmdPicture.Location = new System.Drawing.Point(120, 0);
            this.cmdPicture.Name = "cmdPicture";
            this.cmdPicture.Size = new System.Drawing.Size(340, 75);
            this.cmdPicture.TabIndex = 0;
            this.cmdPicture.UseOsThemes = DefaultableBoolean.False;
            this.cmdPicture.Click += new System.EventHandler(this.cmdPicture_Click);
            // 
            // picPicFlag
            // 
            this.picPicFlag.BorderShadowColor = System.Drawing.Color.Empty;
            this.picPicFlag.Dock = System.Windows.Forms.DockStyle.Right;
            this.picPicFlag.Image = ((object)(resources.GetObject("picPicFlag.Image")));
            this.picPicFlag.Location = new System.Drawing.Point(460, 0);
            this.picPicFlag.Name = "picPicFlag";
            this.picPicFlag.Size = new System.Drawing.Size(40, 75);
            this.picPicFlag.TabIndex = 5;
            // 
            // lblPicture
            // 
            appearance28.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance28.TextHAlignAsString = "Right";
            appearance28.TextVAlignAsString = "Middle";
            this.lblPicture.Appearance = appearance28;
            this.lblPicture.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPicture.Location = new System.Drawing.Point(0, 0);
            this.lblPicture.Name = "lblPicture";
            this.lblPicture.Size = new System.Drawing.Size(120, 75);
            this.lblPicture.TabIndex = 0;
            this.lblPicture.Text = columnName_Picture;
            this.lblPicture.UseOsThemes = DefaultableBoolean.False;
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
            this.grpManagementDateTimes.TabIndex = 17;
            // 
            // lblLastEditTitle
            // 
            appearance31.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance31.TextHAlignAsString = "Right";
            appearance31.TextVAlignAsString = "Middle";
            this.lblLastEditTitle.Appearance = appearance31;
            this.lblLastEditTitle.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblLastEditTitle.Location = new System.Drawing.Point(285, 0);
            this.lblLastEditTitle.Name = "lblLastEditTitle";
            this.lblLastEditTitle.Size = new System.Drawing.Size(100, 24);
            this.lblLastEditTitle.TabIndex = 2;
            this.lblLastEditTitle.Text = "ID";
            this.lblLastEditTitle.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblLastEditValue
            // 
            appearance35.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance35.TextHAlignAsString = "Left";
            appearance35.TextVAlignAsString = "Middle";
            this.lblLastEditValue.Appearance = appearance35;
            this.lblLastEditValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblLastEditValue.Location = new System.Drawing.Point(385, 0);
            this.lblLastEditValue.Name = "lblLastEditValue";
            this.lblLastEditValue.Size = new System.Drawing.Size(175, 24);
            this.lblLastEditValue.TabIndex = 3;
            this.lblLastEditValue.Text = "ID";
            this.lblLastEditValue.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblCreationValue
            // 
            appearance36.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance36.TextHAlignAsString = "Left";
            appearance36.TextVAlignAsString = "Middle";
            this.lblCreationValue.Appearance = appearance36;
            this.lblCreationValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCreationValue.Location = new System.Drawing.Point(100, 0);
            this.lblCreationValue.Name = "lblCreationValue";
            this.lblCreationValue.Size = new System.Drawing.Size(175, 24);
            this.lblCreationValue.TabIndex = 1;
            this.lblCreationValue.Text = "ID";
            this.lblCreationValue.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblCreationTitle
            // 
            appearance37.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance37.TextHAlignAsString = "Right";
            appearance37.TextVAlignAsString = "Middle";
            this.lblCreationTitle.Appearance = appearance37;
            this.lblCreationTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCreationTitle.Location = new System.Drawing.Point(0, 0);
            this.lblCreationTitle.Name = "lblCreationTitle";
            this.lblCreationTitle.Size = new System.Drawing.Size(100, 24);
            this.lblCreationTitle.TabIndex = 0;
            this.lblCreationTitle.Text = "ID";
            this.lblCreationTitle.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpLink
            // 
            this.grpLink.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // grpLink.ClientArea
            // 
            this.grpLink.ClientArea.Controls.Add(this.cmbLink);
            this.grpLink.ClientArea.Controls.Add(this.picLink);
            this.grpLink.ClientArea.Controls.Add(this.lblLink);
            this.grpLink.Location = new System.Drawing.Point(30, 323);
            this.grpLink.Name = "grpLink";
            this.grpLink.Size = new System.Drawing.Size(500, 40);
            this.grpLink.TabIndex = 16;
            // 
            // cmbLink
            // 
            this.cmbLink.AllowNull = Infragistics.Win.DefaultableBoolean.True;
            this.cmbLink.CheckedListSettings.ItemCheckArea = Infragistics.Win.ItemCheckArea.Item;
            this.cmbLink.DisplayLayout.DefaultSelectedBackColor = System.Drawing.Color.Empty;
            this.cmbLink.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.cmbLink.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.cmbLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbLink.DropDownStyle = UltraComboStyle.DropDownList;
            this.cmbLink.EditAreaDisplayStyle = Infragistics.Win.UltraWinGrid.EditAreaDisplayStyle.EditorOnly;
            this.cmbLink.LimitToList = true;
            this.cmbLink.Location = new System.Drawing.Point(144, 0);
            this.cmbLink.Name = "cmbLink";
            this.cmbLink.Size = new System.Drawing.Size(356, 40);
            this.cmbLink.TabIndex = 2;
            this.cmbLink.UseOsThemes = DefaultableBoolean.False;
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
            appearance27.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance27.TextHAlignAsString = "Right";
            appearance27.TextVAlignAsString = "Middle";
            this.lblLink.Appearance = appearance27;
            this.lblLink.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblLink.Location = new System.Drawing.Point(0, 0);
            this.lblLink.Name = "lblLink";
            this.lblLink.Size = new System.Drawing.Size(120, 40);
            this.lblLink.TabIndex = 0;
            this.lblLink.Text = "Link to product";
            this.lblLink.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpCodeNW
            // 
            this.grpCodeNW.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // grpCodeNW.ClientArea
            // 
            this.grpCodeNW.ClientArea.Controls.Add(this.txtCodeNW);
            this.grpCodeNW.ClientArea.Controls.Add(this.lblCodeNW);
            this.grpCodeNW.Location = new System.Drawing.Point(30, 170);
            this.grpCodeNW.Name = "grpCodeNW";
            this.grpCodeNW.Size = new System.Drawing.Size(300, 30);
            this.grpCodeNW.TabIndex = 15;
            // 
            // txtCodeNW
            // 
            appearance41.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance41.TextHAlignAsString = "Center";
            appearance41.TextVAlignAsString = "Middle";
            this.txtCodeNW.Appearance = appearance41;
            this.txtCodeNW.AutoSize = false;
            this.txtCodeNW.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtCodeNW.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCodeNW.Location = new System.Drawing.Point(120, 0);
            this.txtCodeNW.MaxLength = 6;
            this.txtCodeNW.Multiline = true;
            this.txtCodeNW.Name = "txtCodeNW";
            this.txtCodeNW.Size = new System.Drawing.Size(180, 30);
            this.txtCodeNW.TabIndex = 0;
            this.txtCodeNW.Text = "Prod1";
            this.txtCodeNW.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblCodeNW
            // 
            appearance47.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance47.TextHAlignAsString = "Right";
            appearance47.TextVAlignAsString = "Middle";
            this.lblCodeNW.Appearance = appearance47;
            this.lblCodeNW.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCodeNW.Location = new System.Drawing.Point(0, 0);
            this.lblCodeNW.Name = "lblCodeNW";
            this.lblCodeNW.Size = new System.Drawing.Size(120, 30);
            this.lblCodeNW.TabIndex = 0;
            this.lblCodeNW.Text = "CodeNW";
            this.lblCodeNW.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpCodeVM
            // 
            this.grpCodeVM.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // grpCodeVM.ClientArea
            // 
            this.grpCodeVM.ClientArea.Controls.Add(this.txtCodeVM);
            this.grpCodeVM.ClientArea.Controls.Add(this.lblCodeVM);
            this.grpCodeVM.Location = new System.Drawing.Point(30, 134);
            this.grpCodeVM.Name = "grpCodeVM";
            this.grpCodeVM.Size = new System.Drawing.Size(300, 30);
            this.grpCodeVM.TabIndex = 14;
            // 
            // txtCodeVM
            // 
            appearance42.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance42.TextHAlignAsString = "Center";
            appearance42.TextVAlignAsString = "Middle";
            this.txtCodeVM.Appearance = appearance42;
            this.txtCodeVM.AutoSize = false;
            this.txtCodeVM.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtCodeVM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCodeVM.Location = new System.Drawing.Point(120, 0);
            this.txtCodeVM.MaxLength = 6;
            this.txtCodeVM.Multiline = true;
            this.txtCodeVM.Name = "txtCodeVM";
            this.txtCodeVM.Size = new System.Drawing.Size(180, 30);
            this.txtCodeVM.TabIndex = 0;
            this.txtCodeVM.Text = "Prod1";
            this.txtCodeVM.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblCodeVM
            // 
            appearance23.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance23.TextHAlignAsString = "Right";
            appearance23.TextVAlignAsString = "Middle";
            this.lblCodeVM.Appearance = appearance23;
            this.lblCodeVM.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCodeVM.Location = new System.Drawing.Point(0, 0);
            this.lblCodeVM.Name = "lblCodeVM";
            this.lblCodeVM.Size = new System.Drawing.Size(120, 30);
            this.lblCodeVM.TabIndex = 0;
            this.lblCodeVM.Text = "CodeVM";
            this.lblCodeVM.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpVisible
            // 
            this.grpVisible.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            // 
            // grpVisible.ClientArea
            // 
            this.grpVisible.ClientArea.Controls.Add(this.chkVisible);
            this.grpVisible.Enabled = false;
            this.grpVisible.Location = new System.Drawing.Point(342, 62);
            this.grpVisible.Name = "grpVisible";
            this.grpVisible.Size = new System.Drawing.Size(188, 30);
            this.grpVisible.TabIndex = 13;
            // 
            // chkVisible
            // 
            appearance18.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance18.TextHAlignAsString = "Right";
            appearance18.TextVAlignAsString = "Middle";
            this.chkVisible.Appearance = appearance18;
            this.chkVisible.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkVisible.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkVisible.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkVisible.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkVisible.Location = new System.Drawing.Point(0, 0);
            this.chkVisible.Name = "chkVisible";
            this.chkVisible.Size = new System.Drawing.Size(188, 30);
            this.chkVisible.TabIndex = 0;
            this.chkVisible.Text = "Visible";
            this.chkVisible.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpName
            // 
            this.grpName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // grpName.ClientArea
            // 
            this.grpName.ClientArea.Controls.Add(this.cmdName);
            this.grpName.ClientArea.Controls.Add(this.picName);
            this.grpName.ClientArea.Controls.Add(this.picNameFlag);
            this.grpName.ClientArea.Controls.Add(this.lblName);
            this.grpName.Location = new System.Drawing.Point(30, 206);
            this.grpName.Name = "grpName";
            this.grpName.Size = new System.Drawing.Size(500, 30);
            this.grpName.TabIndex = 5;
            // 
            // cmdName
            // 
            appearance10.ForeColor = System.Drawing.Color.MidnightBlue;
            this.cmdName.Appearance = appearance10;
            this.cmdName.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdName.Location = new System.Drawing.Point(144, 0);
            this.cmdName.Name = "cmdName";
            this.cmdName.Size = new System.Drawing.Size(316, 30);
            this.cmdName.TabIndex = 0;
            this.cmdName.Text = "name";
            this.cmdName.UseOsThemes = DefaultableBoolean.False;
            this.cmdName.Click += new System.EventHandler(this.cmdName_Click);
            // 
            // picName
            // 
            this.picName.BorderShadowColor = System.Drawing.Color.Empty;
            this.picName.Dock = System.Windows.Forms.DockStyle.Left;
            this.picName.Image = ((object)(resources.GetObject("picName.Image")));
            this.picName.Location = new System.Drawing.Point(120, 0);
            this.picName.Name = "picName";
            this.picName.Size = new System.Drawing.Size(24, 30);
            this.picName.TabIndex = 3;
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
            appearance30.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance30.TextHAlignAsString = "Right";
            appearance30.TextVAlignAsString = "Middle";
            this.lblName.Appearance = appearance30;
            this.lblName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblName.Location = new System.Drawing.Point(0, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(120, 30);
            this.lblName.TabIndex = 0;
            this.lblName.Text = columnName_Name;
            this.lblName.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpCode
            // 
            this.grpCode.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // grpCode.ClientArea
            // 
            this.grpCode.ClientArea.Controls.Add(this.txtCode);
            this.grpCode.ClientArea.Controls.Add(this.picCode);
            this.grpCode.ClientArea.Controls.Add(this.lblCode);
            this.grpCode.Location = new System.Drawing.Point(30, 98);
            this.grpCode.Name = "grpCode";
            this.grpCode.Size = new System.Drawing.Size(300, 30);
            this.grpCode.TabIndex = 4;
            // 
            // txtCode
            // 
            appearance12.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance12.TextHAlignAsString = "Center";
            appearance12.TextVAlignAsString = "Middle";
            this.txtCode.Appearance = appearance12;
            this.txtCode.AutoSize = false;
            this.txtCode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCode.Location = new System.Drawing.Point(144, 0);
            this.txtCode.MaxLength = 6;
            this.txtCode.Multiline = true;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(156, 30);
            this.txtCode.TabIndex = 0;
            this.txtCode.Text = "Prod1";
            this.txtCode.UseOsThemes = DefaultableBoolean.False;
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
            this.picCode.TabIndex = 2;
            // 
            // lblCode
            // 
            appearance14.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance14.TextHAlignAsString = "Right";
            appearance14.TextVAlignAsString = "Middle";
            this.lblCode.Appearance = appearance14;
            this.lblCode.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCode.Location = new System.Drawing.Point(0, 0);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(120, 30);
            this.lblCode.TabIndex = 0;
            this.lblCode.Text = "Code";
            this.lblCode.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpId
            // 
            this.grpId.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            // 
            // grpId.ClientArea
            // 
            this.grpId.ClientArea.Controls.Add(this.txtId);
            this.grpId.ClientArea.Controls.Add(this.lblId);
            this.grpId.Location = new System.Drawing.Point(30, 62);
            this.grpId.Name = "grpId";
            this.grpId.Size = new System.Drawing.Size(300, 30);
            this.grpId.TabIndex = 3;
            // 
            // txtId
            // 
            appearance61.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance61.TextHAlignAsString = "Center";
            appearance61.TextVAlignAsString = "Middle";
            this.txtId.Appearance = appearance61;
            this.txtId.AutoSize = false;
            this.txtId.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.FlatBorderless;
            this.txtId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtId.Location = new System.Drawing.Point(120, 0);
            this.txtId.Multiline = true;
            this.txtId.Name = "txtId";
            this.txtId.ReadOnly = true;
            this.txtId.Size = new System.Drawing.Size(180, 30);
            this.txtId.TabIndex = 0;
            this.txtId.Text = "00";
            this.txtId.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblId
            // 
            appearance16.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance16.TextHAlignAsString = "Right";
            appearance16.TextVAlignAsString = "Middle";
            this.lblId.Appearance = appearance16;
            this.lblId.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblId.Location = new System.Drawing.Point(0, 0);
            this.lblId.Name = "lblId";
            this.lblId.Size = new System.Drawing.Size(120, 30);
            this.lblId.TabIndex = 0;
            this.lblId.Text = "ID";
            this.lblId.UseOsThemes = DefaultableBoolean.False;
            // 
            // grpMessageEdit
            // 
            appearance26.BackColor = System.Drawing.Color.Gainsboro;
            appearance26.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance26.BorderColor2 = System.Drawing.Color.MidnightBlue;
            this.grpMessageEdit.Appearance = appearance26;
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
            this.grpMessageEdit.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblMessageEditTitle
            // 
            appearance40.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance40.TextVAlignAsString = "Top";
            this.lblMessageEditTitle.Appearance = appearance40;
            this.lblMessageEditTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblMessageEditTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessageEditTitle.Location = new System.Drawing.Point(0, 0);
            this.lblMessageEditTitle.Margin = new System.Windows.Forms.Padding(2);
            this.lblMessageEditTitle.Name = "lblMessageEditTitle";
            this.lblMessageEditTitle.Padding = new System.Drawing.Size(0, 2);
            this.lblMessageEditTitle.Size = new System.Drawing.Size(534, 22);
            this.lblMessageEditTitle.TabIndex = 33;
            this.lblMessageEditTitle.Text = "INSTRUCTIONS";
            this.lblMessageEditTitle.UseAppStyling = false;
            this.lblMessageEditTitle.UseOsThemes = DefaultableBoolean.False;
            // 
            // grdMessages
            // 
            this.grdMessages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.grdMessages.Location = new System.Drawing.Point(5, 27);
            this.grdMessages.Name = "grdMessages";
            this.grdMessages.Size = new System.Drawing.Size(524, 451);
            this.grdMessages.TabIndex = 30;
            this.grdMessages.Text = "ultraGrid1";
            // 
            // cmdConfirm
            // 
            this.cmdConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance43.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance43.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance43.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdConfirm.Appearance = appearance43;
            this.cmdConfirm.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdConfirm.ImageSize = new System.Drawing.Size(24, 24);
            this.cmdConfirm.Location = new System.Drawing.Point(381, 484);
            this.cmdConfirm.Name = "cmdConfirm";
            this.cmdConfirm.Size = new System.Drawing.Size(148, 32);
            this.cmdConfirm.TabIndex = 26;
            this.cmdConfirm.Text = "Ok";
            this.cmdConfirm.UseOsThemes = DefaultableBoolean.False;
            this.cmdConfirm.Click += new System.EventHandler(this.cmdConfirm_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            appearance53.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance53.Image = global::GigaTouch.Properties.Resources.cmdAbort;
            this.cmdCancel.Appearance = appearance53;
            this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdCancel.ImageSize = new System.Drawing.Size(24, 24);
            this.cmdCancel.Location = new System.Drawing.Point(5, 484);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(148, 32);
            this.cmdCancel.TabIndex = 25;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseOsThemes = DefaultableBoolean.False;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // grpPictureEdit
            // 
            appearance46.BackColor = System.Drawing.Color.Gainsboro;
            appearance46.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance46.BorderColor2 = System.Drawing.Color.MidnightBlue;
            this.grpPictureEdit.Appearance = appearance46;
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
            this.grpPictureEdit.UseOsThemes = DefaultableBoolean.False;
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
            this.grpPictureSize.TabIndex = 20;
            // 
            // lblPictureSizeValue
            // 
            appearance49.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance49.TextHAlignAsString = "Left";
            appearance49.TextVAlignAsString = "Middle";
            this.lblPictureSizeValue.Appearance = appearance49;
            this.lblPictureSizeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPictureSizeValue.Location = new System.Drawing.Point(0, 115);
            this.lblPictureSizeValue.Name = "lblPictureSizeValue";
            this.lblPictureSizeValue.Size = new System.Drawing.Size(70, 45);
            this.lblPictureSizeValue.TabIndex = 2;
            this.lblPictureSizeValue.Text = "160 x 118";
            this.lblPictureSizeValue.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblPictureSizeTitle
            // 
            appearance50.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance50.TextHAlignAsString = "Left";
            appearance50.TextVAlignAsString = "Middle";
            this.lblPictureSizeTitle.Appearance = appearance50;
            this.lblPictureSizeTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPictureSizeTitle.Location = new System.Drawing.Point(0, 70);
            this.lblPictureSizeTitle.Name = "lblPictureSizeTitle";
            this.lblPictureSizeTitle.Size = new System.Drawing.Size(70, 45);
            this.lblPictureSizeTitle.TabIndex = 1;
            this.lblPictureSizeTitle.Text = "Image:";
            this.lblPictureSizeTitle.UseOsThemes = DefaultableBoolean.False;
            // 
            // picPictureSize
            // 
            appearance38.ImageVAlign = Infragistics.Win.VAlign.Bottom;
            this.picPictureSize.Appearance = appearance38;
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
            this.grpPictureBoxSize.TabIndex = 19;
            // 
            // lblPictureBoxSizeValue
            // 
            appearance57.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance57.TextHAlignAsString = "Left";
            appearance57.TextVAlignAsString = "Middle";
            this.lblPictureBoxSizeValue.Appearance = appearance57;
            this.lblPictureBoxSizeValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPictureBoxSizeValue.Location = new System.Drawing.Point(0, 115);
            this.lblPictureBoxSizeValue.Name = "lblPictureBoxSizeValue";
            this.lblPictureBoxSizeValue.Size = new System.Drawing.Size(70, 45);
            this.lblPictureBoxSizeValue.TabIndex = 2;
            this.lblPictureBoxSizeValue.Text = "160 x 118";
            this.lblPictureBoxSizeValue.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblPictureBoxSizeTitle
            // 
            appearance58.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance58.TextHAlignAsString = "Left";
            appearance58.TextVAlignAsString = "Middle";
            this.lblPictureBoxSizeTitle.Appearance = appearance58;
            this.lblPictureBoxSizeTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPictureBoxSizeTitle.Location = new System.Drawing.Point(0, 70);
            this.lblPictureBoxSizeTitle.Name = "lblPictureBoxSizeTitle";
            this.lblPictureBoxSizeTitle.Size = new System.Drawing.Size(70, 45);
            this.lblPictureBoxSizeTitle.TabIndex = 1;
            this.lblPictureBoxSizeTitle.Text = "Container:";
            this.lblPictureBoxSizeTitle.UseOsThemes = DefaultableBoolean.False;
            // 
            // picPictureBoxSize
            // 
            appearance55.ImageVAlign = Infragistics.Win.VAlign.Bottom;
            this.picPictureBoxSize.Appearance = appearance55;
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
            appearance15.BackColor = System.Drawing.Color.White;
            appearance15.BorderColor = System.Drawing.Color.RoyalBlue;
            appearance15.BorderColor2 = System.Drawing.Color.MediumBlue;
            this.picPicturePreview.Appearance = appearance15;
            this.picPicturePreview.BorderShadowColor = System.Drawing.Color.Empty;
            this.picPicturePreview.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            this.picPicturePreview.Image = ((object)(resources.GetObject("picPicturePreview.Image")));
            this.picPicturePreview.Location = new System.Drawing.Point(171, 109);
            this.picPicturePreview.MaintainAspectRatio = false;
            this.picPicturePreview.Name = "picPicturePreview";
            this.picPicturePreview.ScaleImage = Infragistics.Win.ScaleImage.Always;
            this.picPicturePreview.Size = new System.Drawing.Size(160, 160);
            this.picPicturePreview.TabIndex = 4;
            this.picPicturePreview.UseOsThemes = DefaultableBoolean.False;
            this.picPicturePreview.Click += new System.EventHandler(this.picPicturePreview_Click);
            // 
            // cmdPicturePreview
            // 
            this.cmdPicturePreview.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
            this.cmdPicturePreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmdPicturePreview.Location = new System.Drawing.Point(0, 0);
            this.cmdPicturePreview.Margin = new System.Windows.Forms.Padding(0);
            this.cmdPicturePreview.Name = "cmdPicturePreview";
            this.cmdPicturePreview.Size = new System.Drawing.Size(459, 401);
            this.cmdPicturePreview.TabIndex = 5;
            this.cmdPicturePreview.UseFlatMode = DefaultableBoolean.True;
            this.cmdPicturePreview.UseOsThemes = DefaultableBoolean.False;
            this.cmdPicturePreview.Click += new System.EventHandler(this.cmdPicturePreview_Click);
            // 
            // grpPictureLanguage
            // 
            this.grpPictureLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance59.BorderColor = System.Drawing.Color.SteelBlue;
            this.grpPictureLanguage.Appearance = appearance59;
            this.grpPictureLanguage.BorderStyle = UIElementBorderStyle.Solid;
            // 
            // grpPictureLanguage.ClientArea
            // 
            this.grpPictureLanguage.ClientArea.Controls.Add(this.lblLanguage);
            this.grpPictureLanguage.ClientArea.Controls.Add(this.cmdLanguageAction);
            this.grpPictureLanguage.ClientArea.Controls.Add(this.cmbPictureLanguage);
            this.grpPictureLanguage.Location = new System.Drawing.Point(5, 448);
            this.grpPictureLanguage.Name = "grpPictureLanguage";
            this.grpPictureLanguage.Size = new System.Drawing.Size(524, 30);
            this.grpPictureLanguage.TabIndex = 21;
            // 
            // lblLanguage
            // 
            appearance60.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance60.TextHAlignAsString = "Left";
            appearance60.TextVAlignAsString = "Middle";
            this.lblLanguage.Appearance = appearance60;
            this.lblLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLanguage.Location = new System.Drawing.Point(126, 0);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(246, 28);
            this.lblLanguage.TabIndex = 37;
            this.lblLanguage.Text = "is using default picture";
            this.lblLanguage.UseOsThemes = DefaultableBoolean.False;
            // 
            // cmdLanguageAction
            // 
            appearance39.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance39.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance39.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdLanguageAction.Appearance = appearance39;
            this.cmdLanguageAction.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdLanguageAction.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdLanguageAction.ImageSize = new System.Drawing.Size(24, 24);
            this.cmdLanguageAction.Location = new System.Drawing.Point(372, 0);
            this.cmdLanguageAction.Name = "cmdLanguageAction";
            this.cmdLanguageAction.Size = new System.Drawing.Size(150, 28);
            this.cmdLanguageAction.TabIndex = 36;
            this.cmdLanguageAction.Text = "Change";
            this.cmdLanguageAction.UseOsThemes = DefaultableBoolean.False;
            this.cmdLanguageAction.Click += new System.EventHandler(this.cmdLanguageAction_Click);
            // 
            // cmbPictureLanguage
            // 
            appearance21.BackColor = System.Drawing.SystemColors.Window;
            appearance21.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cmbPictureLanguage.DisplayLayout.Appearance = appearance21;
            this.cmbPictureLanguage.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cmbPictureLanguage.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance20.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance20.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance20.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance20.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.Appearance = appearance20;
            appearance19.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.BandLabelAppearance = appearance19;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance22.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance22.BackColor2 = System.Drawing.SystemColors.Control;
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance22.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cmbPictureLanguage.DisplayLayout.GroupByBox.PromptAppearance = appearance22;
            this.cmbPictureLanguage.DisplayLayout.MaxColScrollRegions = 1;
            this.cmbPictureLanguage.DisplayLayout.MaxRowScrollRegions = 1;
            appearance29.BackColor = System.Drawing.SystemColors.Window;
            appearance29.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmbPictureLanguage.DisplayLayout.Override.ActiveCellAppearance = appearance29;
            appearance11.BackColor = System.Drawing.SystemColors.Highlight;
            appearance11.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cmbPictureLanguage.DisplayLayout.Override.ActiveRowAppearance = appearance11;
            this.cmbPictureLanguage.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cmbPictureLanguage.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance54.BackColor = System.Drawing.SystemColors.Window;
            this.cmbPictureLanguage.DisplayLayout.Override.CardAreaAppearance = appearance54;
            appearance56.BorderColor = System.Drawing.Color.Silver;
            appearance56.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cmbPictureLanguage.DisplayLayout.Override.CellAppearance = appearance56;
            this.cmbPictureLanguage.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cmbPictureLanguage.DisplayLayout.Override.CellPadding = 0;
            appearance33.BackColor = System.Drawing.SystemColors.Control;
            appearance33.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance33.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance33.BorderColor = System.Drawing.SystemColors.Window;
            this.cmbPictureLanguage.DisplayLayout.Override.GroupByRowAppearance = appearance33;
            appearance34.TextHAlignAsString = "Left";
            this.cmbPictureLanguage.DisplayLayout.Override.HeaderAppearance = appearance34;
            this.cmbPictureLanguage.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cmbPictureLanguage.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance44.BackColor = System.Drawing.SystemColors.Window;
            appearance44.BorderColor = System.Drawing.Color.Silver;
            this.cmbPictureLanguage.DisplayLayout.Override.RowAppearance = appearance44;
            this.cmbPictureLanguage.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cmbPictureLanguage.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.cmbPictureLanguage.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cmbPictureLanguage.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cmbPictureLanguage.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cmbPictureLanguage.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbPictureLanguage.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmbPictureLanguage.DropDownStyle = UltraComboStyle.DropDownList;
            this.cmbPictureLanguage.Location = new System.Drawing.Point(0, 0);
            this.cmbPictureLanguage.Name = "cmbPictureLanguage";
            this.cmbPictureLanguage.Size = new System.Drawing.Size(126, 28);
            this.cmbPictureLanguage.TabIndex = 0;
            this.cmbPictureLanguage.UseOsThemes = DefaultableBoolean.False;
            this.cmbPictureLanguage.ValueChanged += new System.EventHandler(this.cmbPictureLanguage_ValueChanged);
            // 
            // lblPictureEditInstructions
            // 
            appearance45.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance45.TextVAlignAsString = "Top";
            this.lblPictureEditInstructions.Appearance = appearance45;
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
            this.lblPictureEditInstructions.UseOsThemes = DefaultableBoolean.False;
            // 
            // lblPictureEditTitle
            // 
            appearance17.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance17.TextVAlignAsString = "Top";
            this.lblPictureEditTitle.Appearance = appearance17;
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
            this.lblPictureEditTitle.UseOsThemes = DefaultableBoolean.False;
            // 
            // cmdConfirmPictureEdit
            // 
            this.cmdConfirmPictureEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            appearance48.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance48.Image = global::GigaTouch.Properties.Resources.cmdOk;
            appearance48.ImageHAlign = Infragistics.Win.HAlign.Right;
            this.cmdConfirmPictureEdit.Appearance = appearance48;
            this.cmdConfirmPictureEdit.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this.cmdConfirmPictureEdit.ImageSize = new System.Drawing.Size(24, 24);
            this.cmdConfirmPictureEdit.Location = new System.Drawing.Point(381, 484);
            this.cmdConfirmPictureEdit.Name = "cmdConfirmPictureEdit";
            this.cmdConfirmPictureEdit.Size = new System.Drawing.Size(148, 32);
            this.cmdConfirmPictureEdit.TabIndex = 26;
            this.cmdConfirmPictureEdit.Text = "Ok";
            this.cmdConfirmPictureEdit.UseOsThemes = DefaultableBoolean.False;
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
            this.cmdCancelPictureEdit.UseOsThemes = DefaultableBoolean.False;
            this.cmdCancelPictureEdit.Click += new System.EventHandler(this.cmdCancelPictureEdit_Click);
            // 
            // EditCategoryPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpPictureEdit);
            this.Controls.Add(this.grpMessageEdit);
            this.Controls.Add(this.grpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "EditCategoryPopup";
            this.Size = new System.Drawing.Size(560, 560);
            this.grpBack.ClientArea.ResumeLayout(false);
            this.grpBack.ResumeLayout(false);
            this.grpPicture.ClientArea.ResumeLayout(false);
            this.grpPicture.ResumeLayout(false);
            this.grpManagementDateTimes.ClientArea.ResumeLayout(false);
            this.grpManagementDateTimes.ResumeLayout(false);
            this.grpLink.ClientArea.ResumeLayout(false);
            this.grpLink.ClientArea.PerformLayout();
            this.grpLink.ResumeLayout(false);
            ((ISupportInitialize)(this.cmbLink)).EndInit();
            this.grpCodeNW.ClientArea.ResumeLayout(false);
            this.grpCodeNW.ResumeLayout(false);
            ((ISupportInitialize)(this.txtCodeNW)).EndInit();
            this.grpCodeVM.ClientArea.ResumeLayout(false);
            this.grpCodeVM.ResumeLayout(false);
            ((ISupportInitialize)(this.txtCodeVM)).EndInit();
            this.grpVisible.ClientArea.ResumeLayout(false);
            this.grpVisible.ResumeLayout(false);
            ((ISupportInitialize)(this.chkVisible)).EndInit();
            this.grpName.ClientArea.ResumeLayout(false);
            this.grpName.ResumeLayout(false);
            this.grpCode.ClientArea.ResumeLayout(false);
            this.grpCode.ResumeLayout(false);
            ((ISupportInitialize)(this.txtCode)).EndInit();
            this.grpId.ClientArea.ResumeLayout(false);
            this.grpId.ResumeLayout(false);
            ((ISupportInitialize)(this.txtId)).EndInit();
            this.grpMessageEdit.ClientArea.ResumeLayout(false);
            this.grpMessageEdit.ResumeLayout(false);
            ((ISupportInitialize)(this.grdMessages)).EndInit();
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
            ((ISupportInitialize)(this.cmbPictureLanguage)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
