namespace GigaTouch.PopupScreen
{
    partial class LanguageRow
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageRow));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.chkOption = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblLanguageName = new Infragistics.Win.Misc.UltraLabel();
            this.chkCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpBorder = new Infragistics.Win.Misc.UltraPanel();
            ((System.ComponentModel.ISupportInitialize)(this.chkOption)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheck)).BeginInit();
            this.grpBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkOption
            // 
            this.chkOption.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkOption.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkOption.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkOption.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkOption.Location = new System.Drawing.Point(0, 0);
            this.chkOption.Name = "chkOption";
            this.chkOption.Size = new System.Drawing.Size(120, 32);
            this.chkOption.TabIndex = 0;
            this.chkOption.CheckedChanged += new System.EventHandler(this.chkActive_CheckedChanged);
            // 
            // lblLanguageName
            // 
            appearance1.FontData.BoldAsString = "True";
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.lblLanguageName.Appearance = appearance1;
            this.lblLanguageName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLanguageName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLanguageName.Location = new System.Drawing.Point(120, 0);
            this.lblLanguageName.Margin = new System.Windows.Forms.Padding(0);
            this.lblLanguageName.Name = "lblLanguageName";
            this.lblLanguageName.Padding = new System.Drawing.Size(10, 0);
            this.lblLanguageName.Size = new System.Drawing.Size(262, 32);
            this.lblLanguageName.TabIndex = 2;
            this.lblLanguageName.Text = "language name";
            this.lblLanguageName.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.lblLanguageName.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // chkCheck
            // 
            this.chkCheck.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkCheck.Dock = System.Windows.Forms.DockStyle.Right;
            this.chkCheck.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkCheck.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkCheck.Location = new System.Drawing.Point(382, 0);
            this.chkCheck.Name = "chkCheck";
            this.chkCheck.Size = new System.Drawing.Size(120, 32);
            this.chkCheck.TabIndex = 0;
            this.chkCheck.CheckedChanged += new System.EventHandler(this.chkVisible_CheckedChanged);
            // 
            // grpBorder
            // 
            appearance2.BorderColor = System.Drawing.Color.Lavender;
            appearance2.BorderColor2 = System.Drawing.Color.LightSteelBlue;
            this.grpBorder.Appearance = appearance2;
            this.grpBorder.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            this.grpBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBorder.Location = new System.Drawing.Point(0, 0);
            this.grpBorder.Name = "grpBorder";
            this.grpBorder.Size = new System.Drawing.Size(502, 32);
            this.grpBorder.TabIndex = 3;
            // 
            // LanguageRow
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.lblLanguageName);
            this.Controls.Add(this.chkCheck);
            this.Controls.Add(this.chkOption);
            this.Controls.Add(this.grpBorder);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(1024, 32);
            this.MinimumSize = new System.Drawing.Size(450, 32);
            this.Name = "LanguageRow";
            this.Size = new System.Drawing.Size(502, 32);
            ((System.ComponentModel.ISupportInitialize)(this.chkOption)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkCheck)).EndInit();
            this.grpBorder.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
