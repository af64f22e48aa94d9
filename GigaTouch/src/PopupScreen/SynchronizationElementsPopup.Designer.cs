namespace GigaTouch.PopupScreen
{
    partial class SynchronizationElementsPopup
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.grpBack = new Infragistics.Win.Misc.UltraPanel();
            this.grdElements = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grpFlags = new Infragistics.Win.Misc.UltraPanel();
            this.lblCatFlagValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblCatFlagTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblProdFlagValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblProdFlagTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.grpBack.ClientArea.SuspendLayout();
            this.grpBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdElements)).BeginInit();
            this.grpFlags.ClientArea.SuspendLayout();
            this.grpFlags.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBack
            // 
            appearance1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.grpBack.Appearance = appearance1;
            // 
            // grpBack.ClientArea
            // 
            this.grpBack.ClientArea.Controls.Add(this.grdElements);
            this.grpBack.ClientArea.Controls.Add(this.grpFlags);
            this.grpBack.ClientArea.Controls.Add(this.lblInstructions);
            this.grpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBack.Location = new System.Drawing.Point(0, 0);
            this.grpBack.Name = "grpBack";
            this.grpBack.Size = new System.Drawing.Size(996, 500);
            this.grpBack.TabIndex = 0;
            // 
            // grdElements
            // 
            this.grdElements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdElements.Location = new System.Drawing.Point(0, 46);
            this.grdElements.Name = "grdElements";
            this.grdElements.Size = new System.Drawing.Size(996, 454);
            this.grdElements.TabIndex = 33;
            this.grdElements.Text = "ultraGrid1";
            // 
            // grpFlags
            // 
            // 
            // grpFlags.ClientArea
            // 
            this.grpFlags.ClientArea.Controls.Add(this.lblCatFlagValue);
            this.grpFlags.ClientArea.Controls.Add(this.lblCatFlagTitle);
            this.grpFlags.ClientArea.Controls.Add(this.lblProdFlagValue);
            this.grpFlags.ClientArea.Controls.Add(this.lblProdFlagTitle);
            this.grpFlags.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpFlags.Location = new System.Drawing.Point(0, 22);
            this.grpFlags.Name = "grpFlags";
            this.grpFlags.Size = new System.Drawing.Size(996, 24);
            this.grpFlags.TabIndex = 35;
            // 
            // lblCatFlagValue
            // 
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            this.lblCatFlagValue.Appearance = appearance2;
            this.lblCatFlagValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCatFlagValue.Location = new System.Drawing.Point(600, 0);
            this.lblCatFlagValue.Name = "lblCatFlagValue";
            this.lblCatFlagValue.Size = new System.Drawing.Size(300, 24);
            this.lblCatFlagValue.TabIndex = 3;
            this.lblCatFlagValue.Text = "cf";
            this.lblCatFlagValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblCatFlagTitle
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextHAlignAsString = "Right";
            appearance3.TextVAlignAsString = "Middle";
            this.lblCatFlagTitle.Appearance = appearance3;
            this.lblCatFlagTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblCatFlagTitle.Location = new System.Drawing.Point(450, 0);
            this.lblCatFlagTitle.Name = "lblCatFlagTitle";
            this.lblCatFlagTitle.Size = new System.Drawing.Size(150, 24);
            this.lblCatFlagTitle.TabIndex = 2;
            this.lblCatFlagTitle.Text = "Categories flag";
            this.lblCatFlagTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblProdFlagValue
            // 
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Left";
            appearance4.TextVAlignAsString = "Middle";
            this.lblProdFlagValue.Appearance = appearance4;
            this.lblProdFlagValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblProdFlagValue.Location = new System.Drawing.Point(150, 0);
            this.lblProdFlagValue.Name = "lblProdFlagValue";
            this.lblProdFlagValue.Size = new System.Drawing.Size(300, 24);
            this.lblProdFlagValue.TabIndex = 1;
            this.lblProdFlagValue.Text = "pf";
            this.lblProdFlagValue.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblProdFlagTitle
            // 
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Right";
            appearance5.TextVAlignAsString = "Middle";
            this.lblProdFlagTitle.Appearance = appearance5;
            this.lblProdFlagTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblProdFlagTitle.Location = new System.Drawing.Point(0, 0);
            this.lblProdFlagTitle.Name = "lblProdFlagTitle";
            this.lblProdFlagTitle.Size = new System.Drawing.Size(150, 24);
            this.lblProdFlagTitle.TabIndex = 0;
            this.lblProdFlagTitle.Text = "Products flag";
            this.lblProdFlagTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblInstructions
            // 
            appearance6.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance6.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance6;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Margin = new System.Windows.Forms.Padding(2);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Padding = new System.Drawing.Size(0, 2);
            this.lblInstructions.Size = new System.Drawing.Size(996, 22);
            this.lblInstructions.TabIndex = 34;
            this.lblInstructions.Text = "INSTRUCTIONS";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // SynchronizationElementsPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "SynchronizationElementsPopup";
            this.Size = new System.Drawing.Size(996, 500);
            this.grpBack.ClientArea.ResumeLayout(false);
            this.grpBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdElements)).EndInit();
            this.grpFlags.ClientArea.ResumeLayout(false);
            this.grpFlags.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraPanel grpBack;
        private Infragistics.Win.UltraWinGrid.UltraGrid grdElements;
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraPanel grpFlags;
        private Infragistics.Win.Misc.UltraLabel lblCatFlagValue;
        private Infragistics.Win.Misc.UltraLabel lblCatFlagTitle;
        private Infragistics.Win.Misc.UltraLabel lblProdFlagValue;
        private Infragistics.Win.Misc.UltraLabel lblProdFlagTitle;
    }
}
