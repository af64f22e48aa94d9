namespace GigaTouch.PopupScreen
{
    partial class frmPopup
    {
        #region Codice generato da Progettazione Windows Form

        private enum FormSizeMode
        {
            standardSize,
            adaptToContent,
            bigSize,
            maximized,
            custom
        };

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPopup));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.pnlBoard = new System.Windows.Forms.Panel();
            this.cmdForce = new Infragistics.Win.Misc.UltraButton();
            this.cmdLogLink = new Infragistics.Win.Misc.UltraButton();
            this.cmdCopyContent = new Infragistics.Win.Misc.UltraButton();
            this.chkOption = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.cmdRetry = new Infragistics.Win.Misc.UltraButton();
            this.cmdPositive = new Infragistics.Win.Misc.UltraButton();
            this.cmdNegative = new Infragistics.Win.Misc.UltraButton();
            this.cmdCancel = new Infragistics.Win.Misc.UltraButton();
            this.grpCommands = new Infragistics.Win.Misc.UltraPanel();
            this.cmdCreateCopy = new Infragistics.Win.Misc.UltraButton();
            this.cmdCreateLink = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.chkOption)).BeginInit();
            this.grpCommands.ClientArea.SuspendLayout();
            this.grpCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.AutoPopDelay = 3000;
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // pnlBoard
            // 
            this.pnlBoard.BackColor = System.Drawing.Color.Transparent;
            this.pnlBoard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.pnlBoard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBoard.Location = new System.Drawing.Point(0, 0);
            this.pnlBoard.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBoard.Name = "pnlBoard";
            this.pnlBoard.Size = new System.Drawing.Size(496, 218);
            this.pnlBoard.TabIndex = 1;
            // 
            // cmdForce
            // 
            appearance1.FontData.BoldAsString = "True";
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.Image = GigaTouch.Properties.Resources.cmdForce;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance1.TextHAlignAsString = "Center";
            appearance1.TextVAlignAsString = "Bottom";
            this.cmdForce.Appearance = appearance1;
            this.cmdForce.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ToolbarControl;
            this.cmdForce.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.cmdForce.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdForce.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdForce.Location = new System.Drawing.Point(350, 0);
            this.cmdForce.Margin = new System.Windows.Forms.Padding(0);
            this.cmdForce.Name = "cmdForce";
            this.cmdForce.Size = new System.Drawing.Size(70, 84);
            this.cmdForce.TabIndex = 17;
            this.cmdForce.Text = "FORCE";
            this.cmdForce.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdForce.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.cmdForce.Click += new System.EventHandler(this.cmdForce_Click);
            // 
            // cmdLogLink
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.FontData.BoldAsString = "True";
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.Image = GigaTouch.Properties.Resources.cmdLogLink;
            appearance2.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance2.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Bottom";
            this.cmdLogLink.Appearance = appearance2;
            this.cmdLogLink.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ToolbarControl;
            this.cmdLogLink.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdLogLink.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdLogLink.Location = new System.Drawing.Point(140, 0);
            this.cmdLogLink.Margin = new System.Windows.Forms.Padding(0);
            this.cmdLogLink.Name = "cmdLogLink";
            this.cmdLogLink.Size = new System.Drawing.Size(70, 84);
            this.cmdLogLink.TabIndex = 16;
            this.cmdLogLink.Text = "LOG";
            this.cmdLogLink.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.cmdLogLink.Click += new System.EventHandler(this.cmdLogLink_Click);
            // 
            // cmdCopyContent
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            appearance3.FontData.BoldAsString = "True";
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.Image = GigaTouch.Properties.Resources.cmdRegistration;
            appearance3.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance3.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance3.TextHAlignAsString = "Center";
            appearance3.TextVAlignAsString = "Bottom";
            this.cmdCopyContent.Appearance = appearance3;
            this.cmdCopyContent.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ToolbarControl;
            this.cmdCopyContent.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdCopyContent.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdCopyContent.Location = new System.Drawing.Point(210, 0);
            this.cmdCopyContent.Margin = new System.Windows.Forms.Padding(0);
            this.cmdCopyContent.Name = "cmdCopyContent";
            this.cmdCopyContent.Size = new System.Drawing.Size(70, 84);
            this.cmdCopyContent.TabIndex = 15;
            this.cmdCopyContent.Text = "COPY";
            this.cmdCopyContent.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.cmdCopyContent.Click += new System.EventHandler(this.cmdCopyContent_Click);
            // 
            // chkOption
            // 
            this.chkOption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance4.FontData.BoldAsString = "True";
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            this.chkOption.Appearance = appearance4;
            this.chkOption.BackColor = System.Drawing.Color.Transparent;
            this.chkOption.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkOption.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkOption.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkOption.Location = new System.Drawing.Point(3, 40);
            this.chkOption.Name = "chkOption";
            this.chkOption.Size = new System.Drawing.Size(265, 30);
            this.chkOption.TabIndex = 5;
            this.chkOption.Text = "option";
            this.chkOption.UseAppStyling = false;
            this.chkOption.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            // 
            // cmdRetry
            // 
            appearance5.FontData.BoldAsString = "True";
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.Image = GigaTouch.Properties.Resources.cmdRetry;
            appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance5.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance5.TextHAlignAsString = "Center";
            appearance5.TextVAlignAsString = "Bottom";
            this.cmdRetry.Appearance = appearance5;
            this.cmdRetry.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ToolbarControl;
            this.cmdRetry.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdRetry.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdRetry.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdRetry.Location = new System.Drawing.Point(280, 0);
            this.cmdRetry.Margin = new System.Windows.Forms.Padding(0);
            this.cmdRetry.Name = "cmdRetry";
            this.cmdRetry.Size = new System.Drawing.Size(70, 84);
            this.cmdRetry.TabIndex = 14;
            this.cmdRetry.Text = "RETRY";
            this.cmdRetry.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.cmdRetry.Click += new System.EventHandler(this.cmdRetry_Click);
            // 
            // cmdPositive
            // 
            appearance6.BackColor = System.Drawing.Color.Transparent;
            appearance6.FontData.BoldAsString = "True";
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.Image = GigaTouch.Properties.Resources.cmdOk;
            appearance6.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance6.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance6.TextHAlignAsString = "Center";
            appearance6.TextVAlignAsString = "Bottom";
            this.cmdPositive.Appearance = appearance6;
            this.cmdPositive.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ToolbarControl;
            this.cmdPositive.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdPositive.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdPositive.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdPositive.Location = new System.Drawing.Point(420, 0);
            this.cmdPositive.Margin = new System.Windows.Forms.Padding(0);
            this.cmdPositive.Name = "cmdPositive";
            this.cmdPositive.Size = new System.Drawing.Size(70, 84);
            this.cmdPositive.TabIndex = 11;
            this.cmdPositive.Text = "OK";
            this.cmdPositive.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.cmdPositive.Click += new System.EventHandler(this.cmdPositive_Click);
            // 
            // cmdNegative
            // 
            appearance7.BackColor = System.Drawing.Color.Transparent;
            appearance7.FontData.BoldAsString = "True";
            appearance7.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance7.Image = GigaTouch.Properties.Resources.cmdAbort;
            appearance7.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance7.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance7.TextHAlignAsString = "Center";
            appearance7.TextVAlignAsString = "Bottom";
            this.cmdNegative.Appearance = appearance7;
            this.cmdNegative.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ToolbarControl;
            this.cmdNegative.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.cmdNegative.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdNegative.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdNegative.Location = new System.Drawing.Point(70, 0);
            this.cmdNegative.Margin = new System.Windows.Forms.Padding(0);
            this.cmdNegative.Name = "cmdNegative";
            this.cmdNegative.Size = new System.Drawing.Size(70, 84);
            this.cmdNegative.TabIndex = 12;
            this.cmdNegative.Text = "NO";
            this.cmdNegative.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.cmdNegative.Click += new System.EventHandler(this.cmdNegative_Click);
            // 
            // cmdCancel
            // 
            appearance8.BackColor = System.Drawing.Color.Transparent;
            appearance8.FontData.BoldAsString = "True";
            appearance8.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance8.Image = GigaTouch.Properties.Resources.cmdBack;
            appearance8.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance8.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance8.TextHAlignAsString = "Center";
            appearance8.TextVAlignAsString = "Bottom";
            this.cmdCancel.Appearance = appearance8;
            this.cmdCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ToolbarControl;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdCancel.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdCancel.Location = new System.Drawing.Point(0, 0);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(0);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(70, 84);
            this.cmdCancel.TabIndex = 13;
            this.cmdCancel.Text = "CANCEL";
            this.cmdCancel.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
            this.cmdCancel.UseHotTracking = Infragistics.Win.DefaultableBoolean.False;
            this.cmdCancel.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // grpCommands
            // 
            this.grpCommands.BorderStyle = Infragistics.Win.UIElementBorderStyle.SolidAll;
            // 
            // grpCommands.ClientArea
            // 
            this.grpCommands.ClientArea.Controls.Add(this.cmdCreateCopy);
            this.grpCommands.ClientArea.Controls.Add(this.cmdCreateLink);
            this.grpCommands.ClientArea.Controls.Add(this.chkOption);
            this.grpCommands.ClientArea.Controls.Add(this.cmdCancel);
            this.grpCommands.ClientArea.Controls.Add(this.cmdNegative);
            this.grpCommands.ClientArea.Controls.Add(this.cmdLogLink);
            this.grpCommands.ClientArea.Controls.Add(this.cmdCopyContent);
            this.grpCommands.ClientArea.Controls.Add(this.cmdRetry);
            this.grpCommands.ClientArea.Controls.Add(this.cmdForce);
            this.grpCommands.ClientArea.Controls.Add(this.cmdPositive);
            this.grpCommands.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpCommands.Location = new System.Drawing.Point(0, 218);
            this.grpCommands.Name = "grpCommands";
            this.grpCommands.Size = new System.Drawing.Size(496, 90);
            this.grpCommands.TabIndex = 0;
            // 
            // cmdCreateCopy
            // 
            appearance9.FontData.BoldAsString = "True";
            appearance9.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance9.Image = GigaTouch.Properties.Resources.cmdCreateCopy;
            appearance9.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance9.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance9.TextHAlignAsString = "Center";
            appearance9.TextVAlignAsString = "Bottom";
            this.cmdCreateCopy.Appearance = appearance9;
            this.cmdCreateCopy.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ToolbarControl;
            this.cmdCreateCopy.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.cmdCreateCopy.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdCreateCopy.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdCreateCopy.Location = new System.Drawing.Point(-140, 0);
            this.cmdCreateCopy.Margin = new System.Windows.Forms.Padding(0);
            this.cmdCreateCopy.Name = "cmdCreateCopy";
            this.cmdCreateCopy.Size = new System.Drawing.Size(70, 84);
            this.cmdCreateCopy.TabIndex = 19;
            this.cmdCreateCopy.Text = "CREATE COPY";
            this.cmdCreateCopy.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.cmdCreateCopy.Click += new System.EventHandler(this.cmdCreateCopy_Click);
            // 
            // cmdCreateLink
            // 
            appearance10.FontData.BoldAsString = "True";
            appearance10.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance10.Image = GigaTouch.Properties.Resources.cmdCreateLink;
            appearance10.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance10.ImageVAlign = Infragistics.Win.VAlign.Top;
            appearance10.TextHAlignAsString = "Center";
            appearance10.TextVAlignAsString = "Bottom";
            this.cmdCreateLink.Appearance = appearance10;
            this.cmdCreateLink.ButtonStyle = Infragistics.Win.UIElementButtonStyle.VisualStudio2005ToolbarControl;
            this.cmdCreateLink.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.cmdCreateLink.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdCreateLink.ImageSize = new System.Drawing.Size(42, 42);
            this.cmdCreateLink.Location = new System.Drawing.Point(-70, 0);
            this.cmdCreateLink.Margin = new System.Windows.Forms.Padding(0);
            this.cmdCreateLink.Name = "cmdCreateLink";
            this.cmdCreateLink.Size = new System.Drawing.Size(70, 84);
            this.cmdCreateLink.TabIndex = 18;
            this.cmdCreateLink.Text = "CREATE LINK";
            this.cmdCreateLink.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
            this.cmdCreateLink.Click += new System.EventHandler(this.cmdCreateLink_Click);
            // 
            // frmPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(496, 308);
            this.Controls.Add(this.pnlBoard);
            this.Controls.Add(this.grpCommands);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(412, 140);
            this.Name = "frmPopup";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmPopup";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.frmPopup_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmPopup_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.chkOption)).EndInit();
            this.grpCommands.ClientArea.ResumeLayout(false);
            this.grpCommands.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
