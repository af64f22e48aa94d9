namespace GigaTouch.PopupScreen
{
    partial class PlaylistStepLanguageSelectionPopup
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.lblLanguage = new Infragistics.Win.Misc.UltraLabel();
            this.cmbLanguage = new Infragistics.Win.UltraWinGrid.UltraCombo();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLanguage)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLanguage
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextVAlignAsString = "Middle";
            this.lblLanguage.Appearance = appearance1;
            this.lblLanguage.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLanguage.Location = new System.Drawing.Point(0, 0);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(200, 23);
            this.lblLanguage.TabIndex = 0;
            this.lblLanguage.Text = "Language";
            this.lblLanguage.UseAppStyling = false;
            this.lblLanguage.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // cmbLanguage
            // 
            appearance2.ForeColor = System.Drawing.Color.SteelBlue;
            this.cmbLanguage.Appearance = appearance2;
            this.cmbLanguage.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.cmbLanguage.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cmbLanguage.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.cmbLanguage.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbLanguage.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cmbLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbLanguage.Location = new System.Drawing.Point(0, 23);
            this.cmbLanguage.MaxDropDownItems = 5;
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.Size = new System.Drawing.Size(200, 29);
            this.cmbLanguage.TabIndex = 1;
            this.cmbLanguage.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmbLanguage.ValueChanged += new System.EventHandler(this.cmbLanguage_ValueChanged);
            // 
            // PlaylistStepLanguageSelectionPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.lblLanguage);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PlaylistStepLanguageSelectionPopup";
            this.Size = new System.Drawing.Size(200, 80);
            ((System.ComponentModel.ISupportInitialize)(this.cmbLanguage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblLanguage;
        private Infragistics.Win.UltraWinGrid.UltraCombo cmbLanguage;
    }
}
