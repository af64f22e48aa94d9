namespace GigaTouch.Editors
{
    public partial class editorPlaylists
    {
        private void InitializeComponent()
        {
           this.components = new System.ComponentModel.Container();
           Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
           System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(editorPlaylists));
           Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance107 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance108 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance111 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance115 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance116 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance117 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance118 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance119 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance120 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance121 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance122 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance123 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance124 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance125 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance126 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance127 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance128 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance129 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance130 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance131 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance132 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance133 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance134 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance135 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance136 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance137 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance138 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance139 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance140 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance141 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance142 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance143 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance144 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance145 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance146 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance147 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance148 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance149 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance150 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance151 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance152 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance153 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance154 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance155 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance156 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance157 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance158 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance159 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance160 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance161 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance162 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance169 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance216 = new Infragistics.Win.Appearance();
           Infragistics.Win.Appearance appearance217 = new Infragistics.Win.Appearance();
           this.grpRightArea = new Infragistics.Win.Misc.UltraPanel();
           this.grpPreviewArea = new Infragistics.Win.Misc.UltraPanel();
           this.ElementHost1 = new System.Windows.Forms.Integration.ElementHost();
           this.grpScreenInfo = new Infragistics.Win.Misc.UltraPanel();
           this.grpObjectSize = new System.Windows.Forms.Panel();
           this.lblAnimationBoxSizeValue = new Infragistics.Win.Misc.UltraLabel();
           this.picAnimationBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
           this.lblPictureBoxSizeValue = new Infragistics.Win.Misc.UltraLabel();
           this.picPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
           this.lblBoxSizeTitle = new Infragistics.Win.Misc.UltraLabel();
           this.grpSelectedObj = new Infragistics.Win.Misc.UltraPanel();
           this.lblAnimationSizeValue = new Infragistics.Win.Misc.UltraLabel();
           this.picAnimation = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
           this.lblPictureSizeValue = new Infragistics.Win.Misc.UltraLabel();
           this.picPicture = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
           this.lblContentSizeTitle = new Infragistics.Win.Misc.UltraLabel();
           this.splitMemory = new Infragistics.Win.Misc.UltraSplitter();
           this.grpMemory = new Infragistics.Win.Misc.UltraGroupBox();
           this.memoryMapSD = new MemoryMap();
           this.memoryMapFlash = new MemoryMap();
           this.splitGrid = new Infragistics.Win.Misc.UltraSplitter();
           this.grpListPicker = new Infragistics.Win.Misc.UltraPanel();
           this.grpDisabledPicker = new Infragistics.Win.Misc.UltraPanel();
           this.chkDisabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
           this.lblDisabledPlaylistTitle = new Infragistics.Win.Misc.UltraLabel();
           this.grpStandbyPicker = new Infragistics.Win.Misc.UltraPanel();
           this.chkStandby = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
           this.lblStandbyPlaylistTitle = new Infragistics.Win.Misc.UltraLabel();
           this.grpDispensingPicker = new Infragistics.Win.Misc.UltraPanel();
           this.chkRotation = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
           this.chkDirect = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
           this.lblDispensingTitle = new Infragistics.Win.Misc.UltraLabel();
           this.grdStandby = new Infragistics.Win.UltraWinGrid.UltraGrid();
           this.grpList = new Infragistics.Win.Misc.UltraPanel();
           this.grdDisabled = new Infragistics.Win.UltraWinGrid.UltraGrid();
           this.grdRotation = new Infragistics.Win.UltraWinGrid.UltraGrid();
           this.grdDirect = new Infragistics.Win.UltraWinGrid.UltraGrid();
           this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
           this.grpRightArea.ClientArea.SuspendLayout();
           this.grpRightArea.SuspendLayout();
           this.grpPreviewArea.ClientArea.SuspendLayout();
           this.grpPreviewArea.SuspendLayout();
           this.grpScreenInfo.ClientArea.SuspendLayout();
           this.grpScreenInfo.SuspendLayout();
           this.grpObjectSize.SuspendLayout();
           this.grpSelectedObj.ClientArea.SuspendLayout();
           this.grpSelectedObj.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.grpMemory)).BeginInit();
           this.grpMemory.SuspendLayout();
           this.grpListPicker.ClientArea.SuspendLayout();
           this.grpListPicker.SuspendLayout();
           this.grpDisabledPicker.ClientArea.SuspendLayout();
           this.grpDisabledPicker.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.chkDisabled)).BeginInit();
           this.grpStandbyPicker.ClientArea.SuspendLayout();
           this.grpStandbyPicker.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.chkStandby)).BeginInit();
           this.grpDispensingPicker.ClientArea.SuspendLayout();
           this.grpDispensingPicker.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.chkRotation)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.chkDirect)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.grdStandby)).BeginInit();
           this.grpList.ClientArea.SuspendLayout();
           this.grpList.SuspendLayout();
           ((System.ComponentModel.ISupportInitialize)(this.grdDisabled)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.grdRotation)).BeginInit();
           ((System.ComponentModel.ISupportInitialize)(this.grdDirect)).BeginInit();
           this.SuspendLayout();
           // 
           // grpRightArea
           // 
           this.grpRightArea.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
           // 
           // grpRightArea.ClientArea
           // 
           this.grpRightArea.ClientArea.Controls.Add(this.grpPreviewArea);
           this.grpRightArea.ClientArea.Controls.Add(this.grpScreenInfo);
           this.grpRightArea.ClientArea.Controls.Add(this.splitMemory);
           this.grpRightArea.ClientArea.Controls.Add(this.grpMemory);
           this.grpRightArea.Dock = System.Windows.Forms.DockStyle.Right;
           this.grpRightArea.Location = new System.Drawing.Point(651, 60);
           this.grpRightArea.Margin = new System.Windows.Forms.Padding(0);
           this.grpRightArea.Name = "grpRightArea";
           this.grpRightArea.Size = new System.Drawing.Size(549, 440);
           this.grpRightArea.TabIndex = 1;
           // 
           // grpPreviewArea
           // 
           appearance13.BackColor = System.Drawing.Color.Gainsboro;
           this.grpPreviewArea.Appearance = appearance13;
           this.grpPreviewArea.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
           // 
           // grpPreviewArea.ClientArea
           // 
           this.grpPreviewArea.ClientArea.Controls.Add(this.ElementHost1);
           this.grpPreviewArea.Dock = System.Windows.Forms.DockStyle.Fill;
           this.grpPreviewArea.Location = new System.Drawing.Point(0, 0);
           this.grpPreviewArea.Name = "grpPreviewArea";
           this.grpPreviewArea.Size = new System.Drawing.Size(549, 116);
           this.grpPreviewArea.TabIndex = 7;
           this.grpPreviewArea.Resize += new System.EventHandler(this.grpPreviewArea_Resize);
           // 
           // ElementHost1
           // 
           this.ElementHost1.AutoSize = true;
           this.ElementHost1.BackColor = System.Drawing.Color.WhiteSmoke;
           this.ElementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
           this.ElementHost1.Location = new System.Drawing.Point(0, 0);
           this.ElementHost1.Name = "ElementHost1";
           this.ElementHost1.Size = new System.Drawing.Size(549, 116);
           this.ElementHost1.TabIndex = 1;
           this.ElementHost1.Child = null;
           // 
           // grpScreenInfo
           // 
           appearance35.BackColor = System.Drawing.Color.WhiteSmoke;
           appearance35.BackColor2 = System.Drawing.Color.Gainsboro;
           appearance35.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance35.BorderColor = System.Drawing.Color.RoyalBlue;
           appearance35.BorderColor2 = System.Drawing.Color.MediumBlue;
           this.grpScreenInfo.Appearance = appearance35;
           this.grpScreenInfo.BackColorInternal = System.Drawing.Color.Lavender;
           this.grpScreenInfo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
           this.grpScreenInfo.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
           // 
           // grpScreenInfo.ClientArea
           // 
           this.grpScreenInfo.ClientArea.Controls.Add(this.grpObjectSize);
           this.grpScreenInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
           this.grpScreenInfo.Location = new System.Drawing.Point(0, 116);
           this.grpScreenInfo.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
           this.grpScreenInfo.Name = "grpScreenInfo";
           this.grpScreenInfo.Size = new System.Drawing.Size(549, 90);
           this.grpScreenInfo.TabIndex = 33;
           // 
           // grpObjectSize
           // 
           this.grpObjectSize.BackColor = System.Drawing.Color.Transparent;
           this.grpObjectSize.Controls.Add(this.lblAnimationBoxSizeValue);
           this.grpObjectSize.Controls.Add(this.picAnimationBox);
           this.grpObjectSize.Controls.Add(this.lblPictureBoxSizeValue);
           this.grpObjectSize.Controls.Add(this.picPictureBox);
           this.grpObjectSize.Controls.Add(this.lblBoxSizeTitle);
           this.grpObjectSize.Controls.Add(this.grpSelectedObj);
           this.grpObjectSize.Dock = System.Windows.Forms.DockStyle.Fill;
           this.grpObjectSize.Location = new System.Drawing.Point(0, 0);
           this.grpObjectSize.Margin = new System.Windows.Forms.Padding(2);
           this.grpObjectSize.Name = "grpObjectSize";
           this.grpObjectSize.Size = new System.Drawing.Size(543, 84);
           this.grpObjectSize.TabIndex = 9;
           // 
           // lblAnimationBoxSizeValue
           // 
           appearance37.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
           appearance37.FontData.BoldAsString = "False";
           appearance37.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance37.TextHAlignAsString = "Left";
           appearance37.TextVAlignAsString = "Bottom";
           this.lblAnimationBoxSizeValue.Appearance = appearance37;
           this.lblAnimationBoxSizeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
           this.lblAnimationBoxSizeValue.Location = new System.Drawing.Point(361, 1);
           this.lblAnimationBoxSizeValue.Margin = new System.Windows.Forms.Padding(0);
           this.lblAnimationBoxSizeValue.Name = "lblAnimationBoxSizeValue";
           this.lblAnimationBoxSizeValue.Padding = new System.Drawing.Size(0, 3);
           this.lblAnimationBoxSizeValue.Size = new System.Drawing.Size(120, 42);
           this.lblAnimationBoxSizeValue.TabIndex = 13;
           this.lblAnimationBoxSizeValue.Text = "w x h pixels";
           // 
           // picAnimationBox
           // 
           appearance52.BorderColor = System.Drawing.Color.LightSteelBlue;
           appearance52.BorderColor2 = System.Drawing.Color.SteelBlue;
           this.picAnimationBox.Appearance = appearance52;
           this.picAnimationBox.BorderShadowColor = System.Drawing.Color.Empty;
           this.picAnimationBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
           this.picAnimationBox.Image = ((object)(resources.GetObject("picAnimationBox.Image")));
           this.picAnimationBox.Location = new System.Drawing.Point(317, 1);
           this.picAnimationBox.Name = "picAnimationBox";
           this.picAnimationBox.Size = new System.Drawing.Size(44, 42);
           this.picAnimationBox.TabIndex = 12;
           // 
           // lblPictureBoxSizeValue
           // 
           appearance50.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
           appearance50.FontData.BoldAsString = "False";
           appearance50.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance50.TextHAlignAsString = "Left";
           appearance50.TextVAlignAsString = "Bottom";
           this.lblPictureBoxSizeValue.Appearance = appearance50;
           this.lblPictureBoxSizeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
           this.lblPictureBoxSizeValue.Location = new System.Drawing.Point(194, 0);
           this.lblPictureBoxSizeValue.Margin = new System.Windows.Forms.Padding(0);
           this.lblPictureBoxSizeValue.Name = "lblPictureBoxSizeValue";
           this.lblPictureBoxSizeValue.Padding = new System.Drawing.Size(0, 3);
           this.lblPictureBoxSizeValue.Size = new System.Drawing.Size(120, 42);
           this.lblPictureBoxSizeValue.TabIndex = 10;
           this.lblPictureBoxSizeValue.Text = "w x h pixels";
           // 
           // picPictureBox
           // 
           appearance62.BorderColor = System.Drawing.Color.LightSteelBlue;
           appearance62.BorderColor2 = System.Drawing.Color.SteelBlue;
           this.picPictureBox.Appearance = appearance62;
           this.picPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
           this.picPictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
           this.picPictureBox.Image = ((object)(resources.GetObject("picPictureBox.Image")));
           this.picPictureBox.Location = new System.Drawing.Point(150, 0);
           this.picPictureBox.Name = "picPictureBox";
           this.picPictureBox.Size = new System.Drawing.Size(44, 42);
           this.picPictureBox.TabIndex = 11;
           // 
           // lblBoxSizeTitle
           // 
           appearance65.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance65.TextHAlignAsString = "Center";
           appearance65.TextVAlignAsString = "Middle";
           this.lblBoxSizeTitle.Appearance = appearance65;
           this.lblBoxSizeTitle.Dock = System.Windows.Forms.DockStyle.Left;
           this.lblBoxSizeTitle.Location = new System.Drawing.Point(0, 0);
           this.lblBoxSizeTitle.Name = "lblBoxSizeTitle";
           this.lblBoxSizeTitle.Size = new System.Drawing.Size(150, 42);
           this.lblBoxSizeTitle.TabIndex = 10;
           this.lblBoxSizeTitle.Text = "PLAYLIST";
           // 
           // grpSelectedObj
           // 
           // 
           // grpSelectedObj.ClientArea
           // 
           this.grpSelectedObj.ClientArea.Controls.Add(this.lblAnimationSizeValue);
           this.grpSelectedObj.ClientArea.Controls.Add(this.picAnimation);
           this.grpSelectedObj.ClientArea.Controls.Add(this.lblPictureSizeValue);
           this.grpSelectedObj.ClientArea.Controls.Add(this.picPicture);
           this.grpSelectedObj.ClientArea.Controls.Add(this.lblContentSizeTitle);
           this.grpSelectedObj.Dock = System.Windows.Forms.DockStyle.Bottom;
           this.grpSelectedObj.Location = new System.Drawing.Point(0, 42);
           this.grpSelectedObj.Name = "grpSelectedObj";
           this.grpSelectedObj.Size = new System.Drawing.Size(543, 42);
           this.grpSelectedObj.TabIndex = 11;
           // 
           // lblAnimationSizeValue
           // 
           appearance71.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
           appearance71.FontData.BoldAsString = "False";
           appearance71.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance71.TextHAlignAsString = "Left";
           appearance71.TextVAlignAsString = "Bottom";
           this.lblAnimationSizeValue.Appearance = appearance71;
           this.lblAnimationSizeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
           this.lblAnimationSizeValue.Location = new System.Drawing.Point(361, 2);
           this.lblAnimationSizeValue.Margin = new System.Windows.Forms.Padding(0);
           this.lblAnimationSizeValue.Name = "lblAnimationSizeValue";
           this.lblAnimationSizeValue.Padding = new System.Drawing.Size(0, 3);
           this.lblAnimationSizeValue.Size = new System.Drawing.Size(120, 42);
           this.lblAnimationSizeValue.TabIndex = 16;
           this.lblAnimationSizeValue.Text = "w x h pixels";
           // 
           // picAnimation
           // 
           appearance72.BorderColor = System.Drawing.Color.LightSteelBlue;
           appearance72.BorderColor2 = System.Drawing.Color.SteelBlue;
           this.picAnimation.Appearance = appearance72;
           this.picAnimation.BorderShadowColor = System.Drawing.Color.Empty;
           this.picAnimation.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
           this.picAnimation.Image = ((object)(resources.GetObject("picAnimation.Image")));
           this.picAnimation.Location = new System.Drawing.Point(317, 2);
           this.picAnimation.Name = "picAnimation";
           this.picAnimation.Size = new System.Drawing.Size(44, 42);
           this.picAnimation.TabIndex = 14;
           // 
           // lblPictureSizeValue
           // 
           appearance74.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
           appearance74.FontData.BoldAsString = "False";
           appearance74.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance74.TextHAlignAsString = "Left";
           appearance74.TextVAlignAsString = "Bottom";
           this.lblPictureSizeValue.Appearance = appearance74;
           this.lblPictureSizeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
           this.lblPictureSizeValue.Location = new System.Drawing.Point(194, 2);
           this.lblPictureSizeValue.Margin = new System.Windows.Forms.Padding(0);
           this.lblPictureSizeValue.Name = "lblPictureSizeValue";
           this.lblPictureSizeValue.Padding = new System.Drawing.Size(0, 3);
           this.lblPictureSizeValue.Size = new System.Drawing.Size(120, 42);
           this.lblPictureSizeValue.TabIndex = 17;
           this.lblPictureSizeValue.Text = "w x h pixels";
           // 
           // picPicture
           // 
           appearance77.BorderColor = System.Drawing.Color.LightSteelBlue;
           appearance77.BorderColor2 = System.Drawing.Color.SteelBlue;
           this.picPicture.Appearance = appearance77;
           this.picPicture.BorderShadowColor = System.Drawing.Color.Empty;
           this.picPicture.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
           this.picPicture.Image = ((object)(resources.GetObject("picPicture.Image")));
           this.picPicture.Location = new System.Drawing.Point(150, 2);
           this.picPicture.Name = "picPicture";
           this.picPicture.Size = new System.Drawing.Size(44, 42);
           this.picPicture.TabIndex = 15;
           // 
           // lblContentSizeTitle
           // 
           appearance85.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance85.TextHAlignAsString = "Center";
           appearance85.TextVAlignAsString = "Middle";
           this.lblContentSizeTitle.Appearance = appearance85;
           this.lblContentSizeTitle.Dock = System.Windows.Forms.DockStyle.Left;
           this.lblContentSizeTitle.Location = new System.Drawing.Point(0, 0);
           this.lblContentSizeTitle.Name = "lblContentSizeTitle";
           this.lblContentSizeTitle.Size = new System.Drawing.Size(150, 42);
           this.lblContentSizeTitle.TabIndex = 11;
           this.lblContentSizeTitle.Text = "PLAYLIST";
           // 
           // splitMemory
           // 
           appearance89.BackColor = System.Drawing.Color.RoyalBlue;
           appearance89.BackColor2 = System.Drawing.Color.MediumBlue;
           appearance89.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           this.splitMemory.Appearance = appearance89;
           this.splitMemory.BackColor = System.Drawing.Color.RoyalBlue;
           this.splitMemory.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
           appearance169.BackColor = System.Drawing.Color.WhiteSmoke;
           appearance169.BackColor2 = System.Drawing.Color.Gainsboro;
           appearance169.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           this.splitMemory.ButtonAppearance = appearance169;
           this.splitMemory.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
           this.splitMemory.Dock = System.Windows.Forms.DockStyle.Bottom;
           this.splitMemory.Location = new System.Drawing.Point(0, 206);
           this.splitMemory.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
           this.splitMemory.Name = "splitMemory";
           this.splitMemory.RestoreExtent = 229;
           this.splitMemory.Size = new System.Drawing.Size(549, 5);
           this.splitMemory.TabIndex = 30;
           this.splitMemory.UseAppStyling = false;
           this.splitMemory.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
           // 
           // grpMemory
           // 
           appearance216.BackColor = System.Drawing.Color.Gainsboro;
           appearance216.FontData.BoldAsString = "True";
           appearance216.FontData.SizeInPoints = 10F;
           appearance216.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance216.TextHAlignAsString = "Center";
           appearance216.TextVAlignAsString = "Middle";
           this.grpMemory.Appearance = appearance216;
           this.grpMemory.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RaisedSoft;
           this.grpMemory.Controls.Add(this.memoryMapSD);
           this.grpMemory.Controls.Add(this.memoryMapFlash);
           this.grpMemory.Dock = System.Windows.Forms.DockStyle.Bottom;
           appearance217.BackColor = System.Drawing.Color.WhiteSmoke;
           appearance217.BackColor2 = System.Drawing.Color.Gainsboro;
           appearance217.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance217.BorderColor = System.Drawing.Color.RoyalBlue;
           appearance217.BorderColor2 = System.Drawing.Color.MediumBlue;
           appearance217.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance217.TextHAlignAsString = "Center";
           appearance217.TextVAlignAsString = "Middle";
           this.grpMemory.HeaderAppearance = appearance217;
           this.grpMemory.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
           this.grpMemory.Location = new System.Drawing.Point(0, 211);
           this.grpMemory.Name = "grpMemory";
           this.grpMemory.Size = new System.Drawing.Size(549, 229);
           this.grpMemory.TabIndex = 6;
           this.grpMemory.Text = "Memory usage";
           // 
           // memoryMapSD
           // 
           this.memoryMapSD.Dock = System.Windows.Forms.DockStyle.Fill;
           this.memoryMapSD.Location = new System.Drawing.Point(0, 25);
           this.memoryMapSD.Margin = new System.Windows.Forms.Padding(0);
           this.memoryMapSD.Name = "memoryMapSD";
           this.memoryMapSD.Size = new System.Drawing.Size(549, 204);
           this.memoryMapSD.TabIndex = 6;
           // 
           // memoryMapFlash
           // 
           this.memoryMapFlash.Dock = System.Windows.Forms.DockStyle.Fill;
           this.memoryMapFlash.Location = new System.Drawing.Point(0, 25);
           this.memoryMapFlash.Margin = new System.Windows.Forms.Padding(0);
           this.memoryMapFlash.Name = "memoryMapFlash";
           this.memoryMapFlash.Size = new System.Drawing.Size(549, 204);
           this.memoryMapFlash.TabIndex = 12;
           // 
           // splitGrid
           // 
           appearance91.BackColor = System.Drawing.Color.RoyalBlue;
           appearance91.BackColor2 = System.Drawing.Color.MediumBlue;
           appearance91.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           this.splitGrid.Appearance = appearance91;
           this.splitGrid.BackColor = System.Drawing.Color.RoyalBlue;
           this.splitGrid.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
           appearance96.BackColor = System.Drawing.Color.WhiteSmoke;
           appearance96.BackColor2 = System.Drawing.Color.Gainsboro;
           appearance96.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           this.splitGrid.ButtonAppearance = appearance96;
           this.splitGrid.Dock = System.Windows.Forms.DockStyle.Right;
           this.splitGrid.Location = new System.Drawing.Point(646, 60);
           this.splitGrid.Name = "splitGrid";
           this.splitGrid.RestoreExtent = 549;
           this.splitGrid.Size = new System.Drawing.Size(5, 440);
           this.splitGrid.TabIndex = 0;
           this.splitGrid.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
           this.splitGrid.CollapsedChanged += new System.EventHandler(this.splitGrid_CollapsedChanged);
           this.splitGrid.SplitterDragCompleted += new Infragistics.Win.Misc.SplitterDragCompletedEventHandler(this.splitGrid_SplitterDragCompleted);
           // 
           // grpListPicker
           // 
           appearance98.BackColor = System.Drawing.Color.WhiteSmoke;
           appearance98.BackColor2 = System.Drawing.Color.Gainsboro;
           appearance98.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance98.BorderColor = System.Drawing.Color.RoyalBlue;
           appearance98.BorderColor2 = System.Drawing.Color.MediumBlue;
           this.grpListPicker.Appearance = appearance98;
           this.grpListPicker.BorderStyle = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
           // 
           // grpListPicker.ClientArea
           // 
           this.grpListPicker.ClientArea.Controls.Add(this.grpDisabledPicker);
           this.grpListPicker.ClientArea.Controls.Add(this.grpStandbyPicker);
           this.grpListPicker.ClientArea.Controls.Add(this.grpDispensingPicker);
           this.grpListPicker.Dock = System.Windows.Forms.DockStyle.Top;
           this.grpListPicker.Location = new System.Drawing.Point(0, 0);
           this.grpListPicker.Name = "grpListPicker";
           this.grpListPicker.Size = new System.Drawing.Size(1200, 60);
           this.grpListPicker.TabIndex = 0;
           // 
           // grpDisabledPicker
           // 
           // 
           // grpDisabledPicker.ClientArea
           // 
           this.grpDisabledPicker.ClientArea.Controls.Add(this.chkDisabled);
           this.grpDisabledPicker.ClientArea.Controls.Add(this.lblDisabledPlaylistTitle);
           this.grpDisabledPicker.Dock = System.Windows.Forms.DockStyle.Left;
           this.grpDisabledPicker.Location = new System.Drawing.Point(480, 0);
           this.grpDisabledPicker.Name = "grpDisabledPicker";
           this.grpDisabledPicker.Size = new System.Drawing.Size(160, 54);
           this.grpDisabledPicker.TabIndex = 5;
           // 
           // chkDisabled
           // 
           appearance99.BackColor = System.Drawing.Color.WhiteSmoke;
           appearance99.BackColor2 = System.Drawing.Color.Gainsboro;
           appearance99.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance99.BorderColor = System.Drawing.Color.RoyalBlue;
           appearance99.BorderColor2 = System.Drawing.Color.MidnightBlue;
           appearance99.FontData.BoldAsString = "True";
           appearance99.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance99.Image = global::GigaTouch.Properties.Resources.chkPlaylistDisabled;
           appearance99.TextHAlignAsString = "Center";
           appearance99.TextVAlignAsString = "Middle";
           this.chkDisabled.Appearance = appearance99;
           this.chkDisabled.BackColor = System.Drawing.Color.WhiteSmoke;
           this.chkDisabled.BackColorInternal = System.Drawing.Color.Lavender;
           this.chkDisabled.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
           appearance100.BackColor = System.Drawing.Color.SteelBlue;
           appearance100.ForeColor = System.Drawing.Color.Snow;
           this.chkDisabled.CheckedAppearance = appearance100;
           this.chkDisabled.Dock = System.Windows.Forms.DockStyle.Fill;
           appearance101.BackColor = System.Drawing.Color.LightSteelBlue;
           appearance101.BackColor2 = System.Drawing.Color.SteelBlue;
           this.chkDisabled.HotTrackingAppearance = appearance101;
           this.chkDisabled.Location = new System.Drawing.Point(0, 16);
           this.chkDisabled.Margin = new System.Windows.Forms.Padding(5);
           this.chkDisabled.Name = "chkDisabled";
           this.chkDisabled.Size = new System.Drawing.Size(160, 38);
           this.chkDisabled.Style = Infragistics.Win.EditCheckStyle.ToggleButton;
           this.chkDisabled.TabIndex = 1;
           this.chkDisabled.Text = "DISABLED";
           this.chkDisabled.UseAppStyling = false;
           this.chkDisabled.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
           this.chkDisabled.CheckedChanged += new System.EventHandler(this.chkDisabled_CheckedChanged);
           // 
           // lblDisabledPlaylistTitle
           // 
           appearance102.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance102.TextHAlignAsString = "Center";
           appearance102.TextVAlignAsString = "Middle";
           this.lblDisabledPlaylistTitle.Appearance = appearance102;
           this.lblDisabledPlaylistTitle.Dock = System.Windows.Forms.DockStyle.Top;
           this.lblDisabledPlaylistTitle.Location = new System.Drawing.Point(0, 0);
           this.lblDisabledPlaylistTitle.Name = "lblDisabledPlaylistTitle";
           this.lblDisabledPlaylistTitle.Size = new System.Drawing.Size(160, 16);
           this.lblDisabledPlaylistTitle.TabIndex = 2;
           this.lblDisabledPlaylistTitle.Text = "PLAYLIST";
           // 
           // grpStandbyPicker
           // 
           // 
           // grpStandbyPicker.ClientArea
           // 
           this.grpStandbyPicker.ClientArea.Controls.Add(this.chkStandby);
           this.grpStandbyPicker.ClientArea.Controls.Add(this.lblStandbyPlaylistTitle);
           this.grpStandbyPicker.Dock = System.Windows.Forms.DockStyle.Left;
           this.grpStandbyPicker.Location = new System.Drawing.Point(320, 0);
           this.grpStandbyPicker.Name = "grpStandbyPicker";
           this.grpStandbyPicker.Size = new System.Drawing.Size(160, 54);
           this.grpStandbyPicker.TabIndex = 4;
           // 
           // chkStandby
           // 
           appearance103.BackColor = System.Drawing.Color.WhiteSmoke;
           appearance103.BackColor2 = System.Drawing.Color.Gainsboro;
           appearance103.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance103.BorderColor = System.Drawing.Color.RoyalBlue;
           appearance103.BorderColor2 = System.Drawing.Color.MidnightBlue;
           appearance103.FontData.BoldAsString = "True";
           appearance103.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance103.Image = global::GigaTouch.Properties.Resources.chkPlaylistStandby;
           appearance103.TextHAlignAsString = "Center";
           appearance103.TextVAlignAsString = "Middle";
           this.chkStandby.Appearance = appearance103;
           this.chkStandby.BackColor = System.Drawing.Color.WhiteSmoke;
           this.chkStandby.BackColorInternal = System.Drawing.Color.Lavender;
           this.chkStandby.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
           appearance105.BackColor = System.Drawing.Color.SteelBlue;
           appearance105.ForeColor = System.Drawing.Color.Snow;
           this.chkStandby.CheckedAppearance = appearance105;
           this.chkStandby.Dock = System.Windows.Forms.DockStyle.Fill;
           appearance107.BackColor = System.Drawing.Color.LightSteelBlue;
           appearance107.BackColor2 = System.Drawing.Color.SteelBlue;
           this.chkStandby.HotTrackingAppearance = appearance107;
           this.chkStandby.Location = new System.Drawing.Point(0, 16);
           this.chkStandby.Margin = new System.Windows.Forms.Padding(5);
           this.chkStandby.Name = "chkStandby";
           this.chkStandby.Size = new System.Drawing.Size(160, 38);
           this.chkStandby.Style = Infragistics.Win.EditCheckStyle.ToggleButton;
           this.chkStandby.TabIndex = 1;
           this.chkStandby.Text = "STAND-BY";
           this.chkStandby.UseAppStyling = false;
           this.chkStandby.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
           this.chkStandby.CheckedChanged += new System.EventHandler(this.chkStandby_CheckedChanged);
           // 
           // lblStandbyPlaylistTitle
           // 
           appearance108.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance108.TextHAlignAsString = "Center";
           appearance108.TextVAlignAsString = "Middle";
           this.lblStandbyPlaylistTitle.Appearance = appearance108;
           this.lblStandbyPlaylistTitle.Dock = System.Windows.Forms.DockStyle.Top;
           this.lblStandbyPlaylistTitle.Location = new System.Drawing.Point(0, 0);
           this.lblStandbyPlaylistTitle.Name = "lblStandbyPlaylistTitle";
           this.lblStandbyPlaylistTitle.Size = new System.Drawing.Size(160, 16);
           this.lblStandbyPlaylistTitle.TabIndex = 2;
           this.lblStandbyPlaylistTitle.Text = "PLAYLIST";
           // 
           // grpDispensingPicker
           // 
           // 
           // grpDispensingPicker.ClientArea
           // 
           this.grpDispensingPicker.ClientArea.Controls.Add(this.chkRotation);
           this.grpDispensingPicker.ClientArea.Controls.Add(this.chkDirect);
           this.grpDispensingPicker.ClientArea.Controls.Add(this.lblDispensingTitle);
           this.grpDispensingPicker.Dock = System.Windows.Forms.DockStyle.Left;
           this.grpDispensingPicker.Location = new System.Drawing.Point(0, 0);
           this.grpDispensingPicker.Name = "grpDispensingPicker";
           this.grpDispensingPicker.Size = new System.Drawing.Size(320, 54);
           this.grpDispensingPicker.TabIndex = 3;
           // 
           // chkRotation
           // 
           appearance109.BackColor = System.Drawing.Color.WhiteSmoke;
           appearance109.BackColor2 = System.Drawing.Color.Gainsboro;
           appearance109.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance109.BorderColor = System.Drawing.Color.RoyalBlue;
           appearance109.BorderColor2 = System.Drawing.Color.MidnightBlue;
           appearance109.FontData.BoldAsString = "True";
           appearance109.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance109.Image = global::GigaTouch.Properties.Resources.chkPlaylistRotation;
           appearance109.TextHAlignAsString = "Center";
           appearance109.TextVAlignAsString = "Middle";
           this.chkRotation.Appearance = appearance109;
           this.chkRotation.BackColor = System.Drawing.Color.WhiteSmoke;
           this.chkRotation.BackColorInternal = System.Drawing.Color.Lavender;
           this.chkRotation.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
           appearance110.BackColor = System.Drawing.Color.SteelBlue;
           appearance110.ForeColor = System.Drawing.Color.Snow;
           this.chkRotation.CheckedAppearance = appearance110;
           this.chkRotation.Dock = System.Windows.Forms.DockStyle.Fill;
           appearance111.BackColor = System.Drawing.Color.LightSteelBlue;
           appearance111.BackColor2 = System.Drawing.Color.SteelBlue;
           this.chkRotation.HotTrackingAppearance = appearance111;
           this.chkRotation.Location = new System.Drawing.Point(160, 16);
           this.chkRotation.Margin = new System.Windows.Forms.Padding(5);
           this.chkRotation.Name = "chkRotation";
           this.chkRotation.Size = new System.Drawing.Size(160, 38);
           this.chkRotation.Style = Infragistics.Win.EditCheckStyle.ToggleButton;
           this.chkRotation.TabIndex = 1;
           this.chkRotation.Text = "ROTATION";
           this.chkRotation.UseAppStyling = false;
           this.chkRotation.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
           this.chkRotation.CheckedChanged += new System.EventHandler(this.chkRotation_CheckedChanged);
           // 
           // chkDirect
           // 
           appearance113.BackColor = System.Drawing.Color.WhiteSmoke;
           appearance113.BackColor2 = System.Drawing.Color.Gainsboro;
           appearance113.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance113.BorderColor = System.Drawing.Color.RoyalBlue;
           appearance113.BorderColor2 = System.Drawing.Color.MediumBlue;
           appearance113.FontData.BoldAsString = "True";
           appearance113.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance113.Image = global::GigaTouch.Properties.Resources.chkPlaylistDirect;
           appearance113.TextHAlignAsString = "Center";
           appearance113.TextVAlignAsString = "Middle";
           this.chkDirect.Appearance = appearance113;
           this.chkDirect.BackColor = System.Drawing.Color.WhiteSmoke;
           this.chkDirect.BackColorInternal = System.Drawing.Color.WhiteSmoke;
           this.chkDirect.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
           this.chkDirect.Checked = true;
           appearance114.BackColor = System.Drawing.Color.RoyalBlue;
           appearance114.BackColor2 = System.Drawing.Color.MediumBlue;
           appearance114.ForeColor = System.Drawing.Color.Snow;
           this.chkDirect.CheckedAppearance = appearance114;
           this.chkDirect.CheckState = System.Windows.Forms.CheckState.Checked;
           this.chkDirect.Dock = System.Windows.Forms.DockStyle.Left;
           appearance115.BackColor = System.Drawing.Color.LightSteelBlue;
           appearance115.BackColor2 = System.Drawing.Color.SteelBlue;
           this.chkDirect.HotTrackingAppearance = appearance115;
           this.chkDirect.Location = new System.Drawing.Point(0, 16);
           this.chkDirect.Margin = new System.Windows.Forms.Padding(5);
           this.chkDirect.Name = "chkDirect";
           this.chkDirect.Size = new System.Drawing.Size(160, 38);
           this.chkDirect.Style = Infragistics.Win.EditCheckStyle.ToggleButton;
           this.chkDirect.TabIndex = 1;
           this.chkDirect.Text = "DIRECT";
           this.chkDirect.UseAppStyling = false;
           this.chkDirect.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
           this.chkDirect.CheckedChanged += new System.EventHandler(this.chkDirect_CheckedChanged);
           // 
           // lblDispensingTitle
           // 
           appearance116.ForeColor = System.Drawing.Color.MidnightBlue;
           appearance116.TextHAlignAsString = "Center";
           appearance116.TextVAlignAsString = "Middle";
           this.lblDispensingTitle.Appearance = appearance116;
           this.lblDispensingTitle.Dock = System.Windows.Forms.DockStyle.Top;
           this.lblDispensingTitle.Location = new System.Drawing.Point(0, 0);
           this.lblDispensingTitle.Name = "lblDispensingTitle";
           this.lblDispensingTitle.Size = new System.Drawing.Size(320, 16);
           this.lblDispensingTitle.TabIndex = 2;
           this.lblDispensingTitle.Text = "DISPENSING";
           // 
           // grdStandby
           // 
           appearance117.BackColor = System.Drawing.SystemColors.Window;
           appearance117.BorderColor = System.Drawing.SystemColors.InactiveCaption;
           this.grdStandby.DisplayLayout.Appearance = appearance117;
           this.grdStandby.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
           this.grdStandby.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
           appearance118.BackColor = System.Drawing.SystemColors.ActiveBorder;
           appearance118.BackColor2 = System.Drawing.SystemColors.ControlDark;
           appearance118.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance118.BorderColor = System.Drawing.SystemColors.Window;
           this.grdStandby.DisplayLayout.GroupByBox.Appearance = appearance118;
           appearance119.ForeColor = System.Drawing.SystemColors.GrayText;
           this.grdStandby.DisplayLayout.GroupByBox.BandLabelAppearance = appearance119;
           this.grdStandby.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
           appearance120.BackColor = System.Drawing.SystemColors.ControlLightLight;
           appearance120.BackColor2 = System.Drawing.SystemColors.Control;
           appearance120.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           appearance120.ForeColor = System.Drawing.SystemColors.GrayText;
           this.grdStandby.DisplayLayout.GroupByBox.PromptAppearance = appearance120;
           this.grdStandby.DisplayLayout.MaxColScrollRegions = 1;
           this.grdStandby.DisplayLayout.MaxRowScrollRegions = 1;
           appearance121.BackColor = System.Drawing.SystemColors.Window;
           appearance121.ForeColor = System.Drawing.SystemColors.ControlText;
           this.grdStandby.DisplayLayout.Override.ActiveCellAppearance = appearance121;
           appearance122.BackColor = System.Drawing.SystemColors.Highlight;
           appearance122.ForeColor = System.Drawing.SystemColors.HighlightText;
           this.grdStandby.DisplayLayout.Override.ActiveRowAppearance = appearance122;
           this.grdStandby.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
           this.grdStandby.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
           appearance123.BackColor = System.Drawing.SystemColors.Window;
           this.grdStandby.DisplayLayout.Override.CardAreaAppearance = appearance123;
           appearance124.BorderColor = System.Drawing.Color.Silver;
           appearance124.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
           this.grdStandby.DisplayLayout.Override.CellAppearance = appearance124;
           this.grdStandby.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
           this.grdStandby.DisplayLayout.Override.CellPadding = 0;
           appearance125.BackColor = System.Drawing.SystemColors.Control;
           appearance125.BackColor2 = System.Drawing.SystemColors.ControlDark;
           appearance125.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
           appearance125.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           appearance125.BorderColor = System.Drawing.SystemColors.Window;
           this.grdStandby.DisplayLayout.Override.GroupByRowAppearance = appearance125;
           appearance126.TextHAlignAsString = "Left";
           this.grdStandby.DisplayLayout.Override.HeaderAppearance = appearance126;
           this.grdStandby.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
           this.grdStandby.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
           appearance88.BackColor = System.Drawing.SystemColors.Window;
           appearance88.BorderColor = System.Drawing.Color.Silver;
           this.grdStandby.DisplayLayout.Override.RowAppearance = appearance88;
           this.grdStandby.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
           appearance90.BackColor = System.Drawing.SystemColors.ControlLight;
           this.grdStandby.DisplayLayout.Override.TemplateAddRowAppearance = appearance90;
           this.grdStandby.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
           this.grdStandby.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
           this.grdStandby.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
           this.grdStandby.Dock = System.Windows.Forms.DockStyle.Top;
           this.grdStandby.Location = new System.Drawing.Point(0, 240);
           this.grdStandby.Name = "grdStandby";
           this.grdStandby.Size = new System.Drawing.Size(646, 112);
           this.grdStandby.TabIndex = 0;
           this.grdStandby.Text = "ultraGrid1";
           this.grdStandby.AfterRowActivate += new System.EventHandler(this.grdStandby_AfterRowActivate);
           this.grdStandby.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdStandby_CellChange);
           this.grdStandby.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdStandby_ClickCellButton);
           this.grdStandby.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(this.grdStandby_BeforeExitEditMode);
           this.grdStandby.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grdStandby_BeforeCellUpdate);
           this.grdStandby.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grdStandby_DoubleClickRow);
           this.grdStandby.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdStandby_KeyUp);
           this.grdStandby.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grdStandby_MouseClick);
           // 
           // grpList
           // 
           // 
           // grpList.ClientArea
           // 
           this.grpList.ClientArea.Controls.Add(this.grdDisabled);
           this.grpList.ClientArea.Controls.Add(this.grdStandby);
           this.grpList.ClientArea.Controls.Add(this.grdRotation);
           this.grpList.ClientArea.Controls.Add(this.grdDirect);
           this.grpList.Dock = System.Windows.Forms.DockStyle.Fill;
           this.grpList.Location = new System.Drawing.Point(0, 60);
           this.grpList.Name = "grpList";
           this.grpList.Size = new System.Drawing.Size(646, 440);
           this.grpList.TabIndex = 2;
           // 
           // grdDisabled
           // 
           appearance127.BackColor = System.Drawing.SystemColors.Window;
           appearance127.BorderColor = System.Drawing.SystemColors.InactiveCaption;
           this.grdDisabled.DisplayLayout.Appearance = appearance127;
           this.grdDisabled.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
           this.grdDisabled.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
           appearance128.BackColor = System.Drawing.SystemColors.ActiveBorder;
           appearance128.BackColor2 = System.Drawing.SystemColors.ControlDark;
           appearance128.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance128.BorderColor = System.Drawing.SystemColors.Window;
           this.grdDisabled.DisplayLayout.GroupByBox.Appearance = appearance128;
           appearance129.ForeColor = System.Drawing.SystemColors.GrayText;
           this.grdDisabled.DisplayLayout.GroupByBox.BandLabelAppearance = appearance129;
           this.grdDisabled.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
           appearance130.BackColor = System.Drawing.SystemColors.ControlLightLight;
           appearance130.BackColor2 = System.Drawing.SystemColors.Control;
           appearance130.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           appearance130.ForeColor = System.Drawing.SystemColors.GrayText;
           this.grdDisabled.DisplayLayout.GroupByBox.PromptAppearance = appearance130;
           this.grdDisabled.DisplayLayout.MaxColScrollRegions = 1;
           this.grdDisabled.DisplayLayout.MaxRowScrollRegions = 1;
           appearance131.BackColor = System.Drawing.SystemColors.Window;
           appearance131.ForeColor = System.Drawing.SystemColors.ControlText;
           this.grdDisabled.DisplayLayout.Override.ActiveCellAppearance = appearance131;
           appearance132.BackColor = System.Drawing.SystemColors.Highlight;
           appearance132.ForeColor = System.Drawing.SystemColors.HighlightText;
           this.grdDisabled.DisplayLayout.Override.ActiveRowAppearance = appearance132;
           this.grdDisabled.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
           this.grdDisabled.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
           appearance133.BackColor = System.Drawing.SystemColors.Window;
           this.grdDisabled.DisplayLayout.Override.CardAreaAppearance = appearance133;
           appearance134.BorderColor = System.Drawing.Color.Silver;
           appearance134.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
           this.grdDisabled.DisplayLayout.Override.CellAppearance = appearance134;
           this.grdDisabled.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
           this.grdDisabled.DisplayLayout.Override.CellPadding = 0;
           appearance135.BackColor = System.Drawing.SystemColors.Control;
           appearance135.BackColor2 = System.Drawing.SystemColors.ControlDark;
           appearance135.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
           appearance135.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           appearance135.BorderColor = System.Drawing.SystemColors.Window;
           this.grdDisabled.DisplayLayout.Override.GroupByRowAppearance = appearance135;
           appearance136.TextHAlignAsString = "Left";
           this.grdDisabled.DisplayLayout.Override.HeaderAppearance = appearance136;
           this.grdDisabled.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
           this.grdDisabled.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
           appearance137.BackColor = System.Drawing.SystemColors.Window;
           appearance137.BorderColor = System.Drawing.Color.Silver;
           this.grdDisabled.DisplayLayout.Override.RowAppearance = appearance137;
           this.grdDisabled.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
           appearance138.BackColor = System.Drawing.SystemColors.ControlLight;
           this.grdDisabled.DisplayLayout.Override.TemplateAddRowAppearance = appearance138;
           this.grdDisabled.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
           this.grdDisabled.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
           this.grdDisabled.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
           this.grdDisabled.Dock = System.Windows.Forms.DockStyle.Top;
           this.grdDisabled.Location = new System.Drawing.Point(0, 352);
           this.grdDisabled.Name = "grdDisabled";
           this.grdDisabled.Size = new System.Drawing.Size(646, 120);
           this.grdDisabled.TabIndex = 1;
           this.grdDisabled.Text = "ultraGrid1";
           this.grdDisabled.AfterRowActivate += new System.EventHandler(this.grdDisabled_AfterRowActivate);
           this.grdDisabled.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDisabled_CellChange);
           this.grdDisabled.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDisabled_ClickCellButton);
           this.grdDisabled.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(this.grdDisabled_BeforeExitEditMode);
           this.grdDisabled.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grdDisabled_BeforeCellUpdate);
           this.grdDisabled.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grdDisabled_DoubleClickRow);
           this.grdDisabled.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdDisabled_KeyUp);
           this.grdDisabled.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grdDisabled_MouseClick);
           // 
           // grdRotation
           // 
           appearance139.BackColor = System.Drawing.SystemColors.Window;
           appearance139.BorderColor = System.Drawing.SystemColors.InactiveCaption;
           this.grdRotation.DisplayLayout.Appearance = appearance139;
           this.grdRotation.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
           this.grdRotation.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
           appearance140.BackColor = System.Drawing.SystemColors.ActiveBorder;
           appearance140.BackColor2 = System.Drawing.SystemColors.ControlDark;
           appearance140.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance140.BorderColor = System.Drawing.SystemColors.Window;
           this.grdRotation.DisplayLayout.GroupByBox.Appearance = appearance140;
           appearance141.ForeColor = System.Drawing.SystemColors.GrayText;
           this.grdRotation.DisplayLayout.GroupByBox.BandLabelAppearance = appearance141;
           this.grdRotation.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
           appearance142.BackColor = System.Drawing.SystemColors.ControlLightLight;
           appearance142.BackColor2 = System.Drawing.SystemColors.Control;
           appearance142.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           appearance142.ForeColor = System.Drawing.SystemColors.GrayText;
           this.grdRotation.DisplayLayout.GroupByBox.PromptAppearance = appearance142;
           this.grdRotation.DisplayLayout.MaxColScrollRegions = 1;
           this.grdRotation.DisplayLayout.MaxRowScrollRegions = 1;
           appearance143.BackColor = System.Drawing.SystemColors.Window;
           appearance143.ForeColor = System.Drawing.SystemColors.ControlText;
           this.grdRotation.DisplayLayout.Override.ActiveCellAppearance = appearance143;
           appearance144.BackColor = System.Drawing.SystemColors.Highlight;
           appearance144.ForeColor = System.Drawing.SystemColors.HighlightText;
           this.grdRotation.DisplayLayout.Override.ActiveRowAppearance = appearance144;
           this.grdRotation.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
           this.grdRotation.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
           appearance145.BackColor = System.Drawing.SystemColors.Window;
           this.grdRotation.DisplayLayout.Override.CardAreaAppearance = appearance145;
           appearance146.BorderColor = System.Drawing.Color.Silver;
           appearance146.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
           this.grdRotation.DisplayLayout.Override.CellAppearance = appearance146;
           this.grdRotation.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
           this.grdRotation.DisplayLayout.Override.CellPadding = 0;
           appearance147.BackColor = System.Drawing.SystemColors.Control;
           appearance147.BackColor2 = System.Drawing.SystemColors.ControlDark;
           appearance147.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
           appearance147.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           appearance147.BorderColor = System.Drawing.SystemColors.Window;
           this.grdRotation.DisplayLayout.Override.GroupByRowAppearance = appearance147;
           appearance148.TextHAlignAsString = "Left";
           this.grdRotation.DisplayLayout.Override.HeaderAppearance = appearance148;
           this.grdRotation.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
           this.grdRotation.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
           appearance149.BackColor = System.Drawing.SystemColors.Window;
           appearance149.BorderColor = System.Drawing.Color.Silver;
           this.grdRotation.DisplayLayout.Override.RowAppearance = appearance149;
           this.grdRotation.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
           appearance150.BackColor = System.Drawing.SystemColors.ControlLight;
           this.grdRotation.DisplayLayout.Override.TemplateAddRowAppearance = appearance150;
           this.grdRotation.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
           this.grdRotation.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
           this.grdRotation.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
           this.grdRotation.Dock = System.Windows.Forms.DockStyle.Top;
           this.grdRotation.Location = new System.Drawing.Point(0, 120);
           this.grdRotation.Name = "grdRotation";
           this.grdRotation.Size = new System.Drawing.Size(646, 120);
           this.grdRotation.TabIndex = 2;
           this.grdRotation.Text = "ultraGrid1";
           this.grdRotation.AfterRowActivate += new System.EventHandler(this.grdRotation_AfterRowActivate);
           this.grdRotation.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdRotation_CellChange);
           this.grdRotation.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdRotation_ClickCellButton);
           this.grdRotation.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grdRotation_BeforeCellUpdate);
           this.grdRotation.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(this.grdRotation_BeforeExitEditMode);
           this.grdRotation.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grdRotation_DoubleClickRow);
           this.grdRotation.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdRotation_KeyUp);
           this.grdRotation.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grdRotation_MouseClick);
           // 
           // grdDirect
           // 
           appearance151.BackColor = System.Drawing.SystemColors.Window;
           appearance151.BorderColor = System.Drawing.SystemColors.InactiveCaption;
           this.grdDirect.DisplayLayout.Appearance = appearance151;
           this.grdDirect.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
           this.grdDirect.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
           appearance152.BackColor = System.Drawing.SystemColors.ActiveBorder;
           appearance152.BackColor2 = System.Drawing.SystemColors.ControlDark;
           appearance152.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
           appearance152.BorderColor = System.Drawing.SystemColors.Window;
           this.grdDirect.DisplayLayout.GroupByBox.Appearance = appearance152;
           appearance153.ForeColor = System.Drawing.SystemColors.GrayText;
           this.grdDirect.DisplayLayout.GroupByBox.BandLabelAppearance = appearance153;
           this.grdDirect.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
           appearance154.BackColor = System.Drawing.SystemColors.ControlLightLight;
           appearance154.BackColor2 = System.Drawing.SystemColors.Control;
           appearance154.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           appearance154.ForeColor = System.Drawing.SystemColors.GrayText;
           this.grdDirect.DisplayLayout.GroupByBox.PromptAppearance = appearance154;
           this.grdDirect.DisplayLayout.MaxColScrollRegions = 1;
           this.grdDirect.DisplayLayout.MaxRowScrollRegions = 1;
           appearance155.BackColor = System.Drawing.SystemColors.Window;
           appearance155.ForeColor = System.Drawing.SystemColors.ControlText;
           this.grdDirect.DisplayLayout.Override.ActiveCellAppearance = appearance155;
           appearance156.BackColor = System.Drawing.SystemColors.Highlight;
           appearance156.ForeColor = System.Drawing.SystemColors.HighlightText;
           this.grdDirect.DisplayLayout.Override.ActiveRowAppearance = appearance156;
           this.grdDirect.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
           this.grdDirect.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
           appearance157.BackColor = System.Drawing.SystemColors.Window;
           this.grdDirect.DisplayLayout.Override.CardAreaAppearance = appearance157;
           appearance158.BorderColor = System.Drawing.Color.Silver;
           appearance158.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
           this.grdDirect.DisplayLayout.Override.CellAppearance = appearance158;
           this.grdDirect.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
           this.grdDirect.DisplayLayout.Override.CellPadding = 0;
           appearance159.BackColor = System.Drawing.SystemColors.Control;
           appearance159.BackColor2 = System.Drawing.SystemColors.ControlDark;
           appearance159.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
           appearance159.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
           appearance159.BorderColor = System.Drawing.SystemColors.Window;
           this.grdDirect.DisplayLayout.Override.GroupByRowAppearance = appearance159;
           appearance160.TextHAlignAsString = "Left";
           this.grdDirect.DisplayLayout.Override.HeaderAppearance = appearance160;
           this.grdDirect.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
           this.grdDirect.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
           appearance161.BackColor = System.Drawing.SystemColors.Window;
           appearance161.BorderColor = System.Drawing.Color.Silver;
           this.grdDirect.DisplayLayout.Override.RowAppearance = appearance161;
           this.grdDirect.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
           appearance162.BackColor = System.Drawing.SystemColors.ControlLight;
           this.grdDirect.DisplayLayout.Override.TemplateAddRowAppearance = appearance162;
           this.grdDirect.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
           this.grdDirect.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
           this.grdDirect.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
           this.grdDirect.Dock = System.Windows.Forms.DockStyle.Top;
           this.grdDirect.Location = new System.Drawing.Point(0, 0);
           this.grdDirect.Name = "grdDirect";
           this.grdDirect.Size = new System.Drawing.Size(646, 120);
           this.grdDirect.TabIndex = 3;
           this.grdDirect.Text = "ultraGrid1";
           this.grdDirect.AfterRowActivate += new System.EventHandler(this.grdDirect_AfterRowActivate);
           this.grdDirect.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDirect_CellChange);
           this.grdDirect.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.grdDirect_ClickCellButton);
           this.grdDirect.BeforeCellUpdate += new Infragistics.Win.UltraWinGrid.BeforeCellUpdateEventHandler(this.grdDirect_BeforeCellUpdate);
           this.grdDirect.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.grdDirect_DoubleClickRow);
           this.grdDirect.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdDirect_KeyUp);
           this.grdDirect.MouseClick += new System.Windows.Forms.MouseEventHandler(this.grdDirect_MouseClick);
           // 
           // ultraToolTipManager1
           // 
           this.ultraToolTipManager1.AutoPopDelay = 3000;
           this.ultraToolTipManager1.ContainingControl = this;
           // 
           // editorPlaylists
           // 
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
           this.BackColor = System.Drawing.Color.Lavender;
           this.Controls.Add(this.grpList);
           this.Controls.Add(this.splitGrid);
           this.Controls.Add(this.grpRightArea);
           this.Controls.Add(this.grpListPicker);
           this.Name = "editorPlaylists";
           this.Size = new System.Drawing.Size(1200, 500);
           this.grpRightArea.ClientArea.ResumeLayout(false);
           this.grpRightArea.ResumeLayout(false);
           this.grpPreviewArea.ClientArea.ResumeLayout(false);
           this.grpPreviewArea.ClientArea.PerformLayout();
           this.grpPreviewArea.ResumeLayout(false);
           this.grpScreenInfo.ClientArea.ResumeLayout(false);
           this.grpScreenInfo.ResumeLayout(false);
           this.grpObjectSize.ResumeLayout(false);
           this.grpSelectedObj.ClientArea.ResumeLayout(false);
           this.grpSelectedObj.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.grpMemory)).EndInit();
           this.grpMemory.ResumeLayout(false);
           this.grpListPicker.ClientArea.ResumeLayout(false);
           this.grpListPicker.ResumeLayout(false);
           this.grpDisabledPicker.ClientArea.ResumeLayout(false);
           this.grpDisabledPicker.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.chkDisabled)).EndInit();
           this.grpStandbyPicker.ClientArea.ResumeLayout(false);
           this.grpStandbyPicker.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.chkStandby)).EndInit();
           this.grpDispensingPicker.ClientArea.ResumeLayout(false);
           this.grpDispensingPicker.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.chkRotation)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.chkDirect)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.grdStandby)).EndInit();
           this.grpList.ClientArea.ResumeLayout(false);
           this.grpList.ResumeLayout(false);
           ((System.ComponentModel.ISupportInitialize)(this.grdDisabled)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.grdRotation)).EndInit();
           ((System.ComponentModel.ISupportInitialize)(this.grdDirect)).EndInit();
           this.ResumeLayout(false);
        }
    }
}
