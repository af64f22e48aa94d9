namespace GigaTouch.PopupScreen
{
    partial class FontPopup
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            this.lblWhiteExample = new Infragistics.Win.Misc.UltraLabel();
            this.chkBold = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmbFontFamily = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.chkItalic = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkUnderline = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkStrikeout = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpFormat = new Infragistics.Win.Misc.UltraPanel();
            this.cmbSize = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblSizeUm = new Infragistics.Win.Misc.UltraLabel();
            this.cmdColor = new Infragistics.Win.Misc.UltraButton();
            this.grpFont = new Infragistics.Win.Misc.UltraPanel();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.lblBlackExample = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.chkBold)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFontFamily)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkItalic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUnderline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStrikeout)).BeginInit();
            this.grpFormat.ClientArea.SuspendLayout();
            this.grpFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSize)).BeginInit();
            this.grpFont.ClientArea.SuspendLayout();
            this.grpFont.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWhiteExample
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance1.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance1.TextVAlignAsString = "Middle";
            this.lblWhiteExample.Appearance = appearance1;
            this.lblWhiteExample.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle._3D;
            this.lblWhiteExample.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblWhiteExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWhiteExample.Location = new System.Drawing.Point(0, 48);
            this.lblWhiteExample.Name = "lblWhiteExample";
            this.lblWhiteExample.Size = new System.Drawing.Size(500, 176);
            this.lblWhiteExample.TabIndex = 3;
            this.lblWhiteExample.Text = "example";
            // 
            // chkBold
            // 
            this.chkBold.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance21.BackColor = System.Drawing.Color.Lavender;
            appearance21.BorderColor = System.Drawing.Color.SteelBlue;
            appearance21.Image = global::GigaTouch.Properties.Resources.cmdFontBold;
            appearance21.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance21.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkBold.Appearance = appearance21;
            this.chkBold.BackColor = System.Drawing.Color.Lavender;
            this.chkBold.BackColorInternal = System.Drawing.Color.Lavender;
            this.chkBold.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.chkBold.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            appearance32.BackColor = System.Drawing.Color.LightSteelBlue;
            this.chkBold.CheckedAppearance = appearance32;
            this.chkBold.Location = new System.Drawing.Point(351, 6);
            this.chkBold.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.chkBold.Name = "chkBold";
            this.chkBold.Size = new System.Drawing.Size(20, 20);
            this.chkBold.Style = Infragistics.Win.EditCheckStyle.CheckBoxOnSymbolOff;
            this.chkBold.TabIndex = 5;
            this.chkBold.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkBold.CheckedChanged += new System.EventHandler(this.chkBold_CheckedChanged);
            // 
            // cmbFontFamily
            // 
            this.cmbFontFamily.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbFontFamily.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Card;
            this.cmbFontFamily.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.cmbFontFamily.LimitToList = true;
            this.cmbFontFamily.Location = new System.Drawing.Point(0, 5);
            this.cmbFontFamily.Name = "cmbFontFamily";
            this.cmbFontFamily.Size = new System.Drawing.Size(202, 21);
            this.cmbFontFamily.TabIndex = 9;
            this.cmbFontFamily.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbFontFamily.ValueChanged += new System.EventHandler(this.cmbFontFamily_ValueChanged);
            // 
            // chkItalic
            // 
            this.chkItalic.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance31.BackColor = System.Drawing.Color.Lavender;
            appearance31.BorderColor = System.Drawing.Color.SteelBlue;
            appearance31.Image = global::GigaTouch.Properties.Resources.cmdFontItalic;
            appearance31.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance31.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkItalic.Appearance = appearance31;
            this.chkItalic.BackColor = System.Drawing.Color.Lavender;
            this.chkItalic.BackColorInternal = System.Drawing.Color.Lavender;
            this.chkItalic.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.chkItalic.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            appearance2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.chkItalic.CheckedAppearance = appearance2;
            this.chkItalic.Location = new System.Drawing.Point(377, 6);
            this.chkItalic.Name = "chkItalic";
            this.chkItalic.Size = new System.Drawing.Size(20, 20);
            this.chkItalic.Style = Infragistics.Win.EditCheckStyle.CheckBoxOnSymbolOff;
            this.chkItalic.TabIndex = 5;
            this.chkItalic.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkItalic.CheckedChanged += new System.EventHandler(this.chkItalic_CheckedChanged);
            // 
            // chkUnderline
            // 
            this.chkUnderline.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance36.BackColor = System.Drawing.Color.Lavender;
            appearance36.BorderColor = System.Drawing.Color.SteelBlue;
            appearance36.Image = global::GigaTouch.Properties.Resources.cmdFontUnderline;
            appearance36.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance36.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkUnderline.Appearance = appearance36;
            this.chkUnderline.BackColor = System.Drawing.Color.Lavender;
            this.chkUnderline.BackColorInternal = System.Drawing.Color.Lavender;
            this.chkUnderline.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.chkUnderline.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            appearance38.BackColor = System.Drawing.Color.LightSteelBlue;
            this.chkUnderline.CheckedAppearance = appearance38;
            this.chkUnderline.Location = new System.Drawing.Point(403, 6);
            this.chkUnderline.Name = "chkUnderline";
            this.chkUnderline.Size = new System.Drawing.Size(20, 20);
            this.chkUnderline.Style = Infragistics.Win.EditCheckStyle.CheckBoxOnSymbolOff;
            this.chkUnderline.TabIndex = 5;
            this.chkUnderline.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkUnderline.CheckedChanged += new System.EventHandler(this.chkUnderline_CheckedChanged);
            // 
            // chkStrikeout
            // 
            this.chkStrikeout.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance3.BackColor = System.Drawing.Color.Lavender;
            appearance3.BorderColor = System.Drawing.Color.SteelBlue;
            appearance3.Image = global::GigaTouch.Properties.Resources.cmdFontStrikeout;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.chkStrikeout.Appearance = appearance3;
            this.chkStrikeout.BackColor = System.Drawing.Color.Lavender;
            this.chkStrikeout.BackColorInternal = System.Drawing.Color.Lavender;
            this.chkStrikeout.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.chkStrikeout.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            appearance34.BackColor = System.Drawing.Color.LightSteelBlue;
            this.chkStrikeout.CheckedAppearance = appearance34;
            this.chkStrikeout.Location = new System.Drawing.Point(429, 6);
            this.chkStrikeout.Name = "chkStrikeout";
            this.chkStrikeout.Size = new System.Drawing.Size(20, 20);
            this.chkStrikeout.Style = Infragistics.Win.EditCheckStyle.CheckBoxOnSymbolOff;
            this.chkStrikeout.TabIndex = 5;
            this.chkStrikeout.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.chkStrikeout.CheckedChanged += new System.EventHandler(this.chkStrikeout_CheckedChanged);
            // 
            // grpFormat
            // 
            appearance35.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance35.BorderColor2 = System.Drawing.Color.SteelBlue;
            this.grpFormat.Appearance = appearance35;
            this.grpFormat.BorderStyle = Infragistics.Win.UIElementBorderStyle._3D;
            // 
            // grpFormat.ClientArea
            // 
            this.grpFormat.ClientArea.Controls.Add(this.cmbFontFamily);
            this.grpFormat.ClientArea.Controls.Add(this.cmbSize);
            this.grpFormat.ClientArea.Controls.Add(this.lblSizeUm);
            this.grpFormat.ClientArea.Controls.Add(this.chkBold);
            this.grpFormat.ClientArea.Controls.Add(this.chkItalic);
            this.grpFormat.ClientArea.Controls.Add(this.chkUnderline);
            this.grpFormat.ClientArea.Controls.Add(this.chkStrikeout);
            this.grpFormat.ClientArea.Controls.Add(this.cmdColor);
            this.grpFormat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpFormat.Location = new System.Drawing.Point(0, 0);
            this.grpFormat.Name = "grpFormat";
            this.grpFormat.Size = new System.Drawing.Size(494, 40);
            this.grpFormat.TabIndex = 12;
            // 
            // cmbSize
            // 
            this.cmbSize.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.cmbSize.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Card;
            this.cmbSize.Location = new System.Drawing.Point(215, 5);
            this.cmbSize.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.cmbSize.Name = "cmbSize";
            this.cmbSize.Size = new System.Drawing.Size(92, 21);
            this.cmbSize.TabIndex = 10;
            this.cmbSize.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbSize.ValueChanged += new System.EventHandler(this.cmbSize_ValueChanged);
            // 
            // lblSizeUm
            // 
            this.lblSizeUm.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance33.TextVAlignAsString = "Middle";
            this.lblSizeUm.Appearance = appearance33;
            this.lblSizeUm.Location = new System.Drawing.Point(313, -1);
            this.lblSizeUm.Name = "lblSizeUm";
            this.lblSizeUm.Size = new System.Drawing.Size(25, 34);
            this.lblSizeUm.TabIndex = 11;
            this.lblSizeUm.Text = "pt";
            // 
            // cmdColor
            // 
            this.cmdColor.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            appearance40.BorderColor = System.Drawing.Color.SteelBlue;
            appearance40.ImageBackground = global::GigaTouch.Properties.Resources.cmdFontColor;
            appearance40.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            this.cmdColor.Appearance = appearance40;
            this.cmdColor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2010Button;
            this.cmdColor.Location = new System.Drawing.Point(462, 6);
            this.cmdColor.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.cmdColor.Name = "cmdColor";
            this.cmdColor.Size = new System.Drawing.Size(20, 20);
            this.cmdColor.TabIndex = 6;
            this.cmdColor.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdColor.Click += new System.EventHandler(this.cmdColor_Click);
            // 
            // grpFont
            // 
            appearance5.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance5.BorderColor2 = System.Drawing.Color.SteelBlue;
            this.grpFont.Appearance = appearance5;
            this.grpFont.BorderStyle = Infragistics.Win.UIElementBorderStyle._3D;
            // 
            // grpFont.ClientArea
            // 
            this.grpFont.ClientArea.Controls.Add(this.grpFormat);
            this.grpFont.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpFont.Location = new System.Drawing.Point(0, 0);
            this.grpFont.Name = "grpFont";
            this.grpFont.Size = new System.Drawing.Size(500, 46);
            this.grpFont.TabIndex = 12;
            // 
            // colorDialog1
            // 
            this.colorDialog1.AnyColor = true;
            this.colorDialog1.FullOpen = true;
            this.colorDialog1.SolidColorOnly = true;
            // 
            // lblBlackExample
            // 
            appearance41.BackColor = System.Drawing.Color.Black;
            appearance41.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance41.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance41.ForeColor = System.Drawing.Color.White;
            appearance41.TextVAlignAsString = "Middle";
            this.lblBlackExample.Appearance = appearance41;
            this.lblBlackExample.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle._3D;
            this.lblBlackExample.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblBlackExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBlackExample.Location = new System.Drawing.Point(0, 224);
            this.lblBlackExample.Name = "lblBlackExample";
            this.lblBlackExample.Size = new System.Drawing.Size(500, 176);
            this.lblBlackExample.TabIndex = 13;
            this.lblBlackExample.Text = "example";
            // 
            // FontPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblWhiteExample);
            this.Controls.Add(this.grpFont);
            this.Controls.Add(this.lblBlackExample);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FontPopup";
            this.Size = new System.Drawing.Size(500, 400);
            ((System.ComponentModel.ISupportInitialize)(this.chkBold)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFontFamily)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkItalic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUnderline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkStrikeout)).EndInit();
            this.grpFormat.ClientArea.ResumeLayout(false);
            this.grpFormat.ClientArea.PerformLayout();
            this.grpFormat.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbSize)).EndInit();
            this.grpFont.ClientArea.ResumeLayout(false);
            this.grpFont.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblWhiteExample;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkBold;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbFontFamily;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkItalic;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkUnderline;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkStrikeout;
        private Infragistics.Win.Misc.UltraPanel grpFormat;
        private Infragistics.Win.Misc.UltraPanel grpFont;
        private Infragistics.Win.Misc.UltraButton cmdColor;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cmbSize;
        private Infragistics.Win.Misc.UltraLabel lblSizeUm;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private Infragistics.Win.Misc.UltraLabel lblBlackExample;
    }
}
