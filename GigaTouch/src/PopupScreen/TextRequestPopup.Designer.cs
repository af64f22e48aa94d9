namespace GigaTouch.PopupScreen
{
    partial class TextRequestPopup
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
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.lblRefTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblRefValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblValTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblValValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            ((System.ComponentModel.ISupportInitialize)(this.lblValValue)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextVAlignAsString = "Middle";
            this.lblTitle.Appearance = appearance1;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(496, 23);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "TITLE";
            this.lblTitle.UseAppStyling = false;
            this.lblTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblInstructions
            // 
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance2;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.lblInstructions.Location = new System.Drawing.Point(0, 23);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(496, 137);
            this.lblInstructions.TabIndex = 1;
            this.lblInstructions.Text = "INSTRUCTIONS";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblRefTitle
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextVAlignAsString = "Middle";
            this.lblRefTitle.Appearance = appearance3;
            this.lblRefTitle.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblRefTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRefTitle.Location = new System.Drawing.Point(0, 58);
            this.lblRefTitle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblRefTitle.Name = "lblRefTitle";
            this.lblRefTitle.Size = new System.Drawing.Size(496, 23);
            this.lblRefTitle.TabIndex = 2;
            this.lblRefTitle.Text = "REFERENCE TITLE";
            this.lblRefTitle.UseAppStyling = false;
            this.lblRefTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblRefValue
            // 
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextVAlignAsString = "Middle";
            this.lblRefValue.Appearance = appearance4;
            this.lblRefValue.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.InsetSoft;
            this.lblRefValue.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
            this.lblRefValue.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblRefValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblRefValue.Location = new System.Drawing.Point(0, 81);
            this.lblRefValue.Margin = new System.Windows.Forms.Padding(3, 0, 3, 8);
            this.lblRefValue.Name = "lblRefValue";
            this.lblRefValue.Size = new System.Drawing.Size(496, 23);
            this.lblRefValue.TabIndex = 3;
            this.lblRefValue.Text = "REFERENCE VALUE";
            this.lblRefValue.UseAppStyling = false;
            this.lblRefValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblValTitle
            // 
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextVAlignAsString = "Middle";
            this.lblValTitle.Appearance = appearance5;
            this.lblValTitle.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblValTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValTitle.Location = new System.Drawing.Point(0, 104);
            this.lblValTitle.Margin = new System.Windows.Forms.Padding(3, 8, 3, 0);
            this.lblValTitle.Name = "lblValTitle";
            this.lblValTitle.Size = new System.Drawing.Size(496, 25);
            this.lblValTitle.TabIndex = 4;
            this.lblValTitle.Text = "VALUE TITLE";
            this.lblValTitle.UseAppStyling = false;
            this.lblValTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblValValue
            // 
            this.lblValValue.AlwaysInEditMode = true;
            appearance6.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblValValue.Appearance = appearance6;
            this.lblValValue.AutoSize = false;
            this.lblValValue.BorderStyle = Infragistics.Win.UIElementBorderStyle.Raised;
            this.lblValValue.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Office2007;
            this.lblValValue.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblValValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblValValue.Location = new System.Drawing.Point(0, 129);
            this.lblValValue.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.lblValValue.MaxLength = 256;
            this.lblValValue.Name = "lblValValue";
            this.lblValValue.ShowInkButton = Infragistics.Win.ShowInkButton.WhenInkAvailable;
            this.lblValValue.Size = new System.Drawing.Size(496, 31);
            this.lblValValue.TabIndex = 5;
            this.lblValValue.Text = "VALUE VALUE";
            this.lblValValue.UseAppStyling = false;
            this.lblValValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.lblValValue.WordWrap = false;
            // 
            // TextRequestPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblRefTitle);
            this.Controls.Add(this.lblRefValue);
            this.Controls.Add(this.lblValTitle);
            this.Controls.Add(this.lblValValue);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.lblTitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TextRequestPopup";
            this.Size = new System.Drawing.Size(496, 160);
            ((System.ComponentModel.ISupportInitialize)(this.lblValValue)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel lblTitle;
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraLabel lblRefTitle;
        private Infragistics.Win.Misc.UltraLabel lblRefValue;
        private Infragistics.Win.Misc.UltraLabel lblValTitle;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor lblValValue;

    }
}
