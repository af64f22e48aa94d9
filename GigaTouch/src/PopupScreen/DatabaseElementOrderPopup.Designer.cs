using System;
using System.ComponentModel;
using System.Drawing;

namespace GigaTouch.PopupScreen
{
    partial class DatabaseElementOrderPopup
    {
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraPanel grpBack;
        private Infragistics.Win.Misc.UltraPanel grpReverse;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkReverse;
        private Infragistics.Win.Misc.UltraPanel grpOrder;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optOrder;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseElementOrderPopup));
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.grpBack = new Infragistics.Win.Misc.UltraPanel();
            this.grpReverse = new Infragistics.Win.Misc.UltraPanel();
            this.chkReverse = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.grpOrder = new Infragistics.Win.Misc.UltraPanel();
            this.optOrder = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.grpBack.ClientArea.SuspendLayout();
            this.grpBack.SuspendLayout();
            this.grpReverse.ClientArea.SuspendLayout();
            this.grpReverse.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkReverse)).BeginInit();
            this.grpOrder.ClientArea.SuspendLayout();
            this.grpOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optOrder)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance3;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Margin = new System.Windows.Forms.Padding(2);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Padding = new System.Drawing.Size(0, 2);
            this.lblInstructions.Size = new System.Drawing.Size(500, 32);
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
            this.grpBack.ClientArea.Controls.Add(this.grpReverse);
            this.grpBack.ClientArea.Controls.Add(this.grpOrder);
            this.grpBack.ClientArea.Controls.Add(this.lblInstructions);
            this.grpBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBack.Location = new System.Drawing.Point(0, 0);
            this.grpBack.Name = "grpBack";
            this.grpBack.Size = new System.Drawing.Size(500, 160);
            this.grpBack.TabIndex = 11;
            // 
            // grpReverse
            // 
            // 
            // grpReverse.ClientArea
            // 
            this.grpReverse.ClientArea.Controls.Add(this.chkReverse);
            this.grpReverse.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpReverse.Enabled = false;
            this.grpReverse.Location = new System.Drawing.Point(270, 32);
            this.grpReverse.Name = "grpReverse";
            this.grpReverse.Size = new System.Drawing.Size(230, 30);
            this.grpReverse.TabIndex = 19;
            // 
            // chkReverse
            // 
            appearance54.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance54.TextHAlignAsString = "Right";
            appearance54.TextVAlignAsString = "Middle";
            this.chkReverse.Appearance = appearance54;
            this.chkReverse.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkReverse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkReverse.GlyphInfo = new Infragistics.Win.CheckBoxImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("chkReverse.GlyphInfo"))), "Custom checkbox glyphs");
            this.chkReverse.Location = new System.Drawing.Point(0, 0);
            this.chkReverse.Name = "chkReverse";
            this.chkReverse.Size = new System.Drawing.Size(230, 30);
            this.chkReverse.TabIndex = 0;
            this.chkReverse.Text = "Reverse";
            this.chkReverse.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpOrder
            // 
            // 
            // grpOrder.ClientArea
            // 
            this.grpOrder.ClientArea.Controls.Add(this.optOrder);
            this.grpOrder.Dock = System.Windows.Forms.DockStyle.Left;
            this.grpOrder.Location = new System.Drawing.Point(0, 32);
            this.grpOrder.Name = "grpOrder";
            this.grpOrder.Size = new System.Drawing.Size(270, 128);
            this.grpOrder.TabIndex = 22;
            // 
            // optOrder
            // 
            this.optOrder.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optOrder.CheckedIndex = 0;
            this.optOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optOrder.GlyphInfo = new Infragistics.Win.RadioButtonImageGlyphInfo(((System.Drawing.Bitmap)(resources.GetObject("optOrder.GlyphInfo"))), "Custom radio button glyphs");
            appearance51.ForeColor = System.Drawing.Color.MidnightBlue;
            this.optOrder.ItemAppearance = appearance51;
            valueListItem6.CheckState = System.Windows.Forms.CheckState.Checked;
            valueListItem6.DataValue = 0;
            valueListItem6.DisplayText = "None";
            valueListItem7.DataValue = 1;
            valueListItem7.DisplayText = "Code";
            valueListItem8.DataValue = 2;
            valueListItem8.DisplayText = "Name";
            valueListItem9.DataValue = 3;
            valueListItem9.DisplayText = "FisrtLink";
            valueListItem10.DataValue = 4;
            valueListItem10.DisplayText = "Status";
            this.optOrder.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem9,
            valueListItem10});
            this.optOrder.Location = new System.Drawing.Point(0, 0);
            this.optOrder.Name = "optOrder";
            this.optOrder.Size = new System.Drawing.Size(270, 128);
            this.optOrder.TabIndex = 2;
            this.optOrder.Text = "None";
            this.optOrder.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.optOrder.ValueChanged += new System.EventHandler(this.optOrder_ValueChanged);
            // 
            // DatabaseElementOrderPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpBack);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "DatabaseElementOrderPopup";
            this.Size = new System.Drawing.Size(500, 160);
            this.grpBack.ClientArea.ResumeLayout(false);
            this.grpBack.ResumeLayout(false);
            this.grpReverse.ClientArea.ResumeLayout(false);
            this.grpReverse.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkReverse)).EndInit();
            this.grpOrder.ClientArea.ResumeLayout(false);
            this.grpOrder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optOrder)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
