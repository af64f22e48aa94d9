using System.Drawing;
using System.Windows.Forms;

namespace GigaTouch.Editors
{
    partial class ScreenVariableStripe
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button cmdPrevious;
        private Button cmdNext;
        private Infragistics.Win.Misc.UltraLabel lblVariableName;
        private Infragistics.Win.Misc.UltraLabel lblPreviousValue;
        private Infragistics.Win.Misc.UltraLabel lblNextValue;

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
            this.cmdPrevious = new System.Windows.Forms.Button();
            this.cmdNext = new System.Windows.Forms.Button();
            this.lblVariableName = new Infragistics.Win.Misc.UltraLabel();
            this.lblPreviousValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblNextValue = new Infragistics.Win.Misc.UltraLabel();
            this.SuspendLayout();
            // 
            // cmdPrevious
            // 
            this.cmdPrevious.BackColor = System.Drawing.Color.Snow;
            this.cmdPrevious.BackgroundImage = GigaTouch.Properties.Resources.cmdPrevious;
            this.cmdPrevious.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdPrevious.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmdPrevious.Location = new System.Drawing.Point(0, 0);
            this.cmdPrevious.Name = "cmdPrevious";
            this.cmdPrevious.Size = new System.Drawing.Size(50, 30);
            this.cmdPrevious.TabIndex = 0;
            this.cmdPrevious.UseVisualStyleBackColor = false;
            this.cmdPrevious.Click += new System.EventHandler(this.cmdPrevious_Click);
            // 
            // cmdNext
            // 
            this.cmdNext.BackColor = System.Drawing.Color.Snow;
            this.cmdNext.BackgroundImage = GigaTouch.Properties.Resources.cmdNext;
            this.cmdNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdNext.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdNext.Location = new System.Drawing.Point(450, 0);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(50, 30);
            this.cmdNext.TabIndex = 1;
            this.cmdNext.UseVisualStyleBackColor = false;
            this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
            // 
            // lblVariableName
            // 
            appearance1.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance1.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance1.TextHAlignAsString = "Center";
            appearance1.TextVAlignAsString = "Middle";
            this.lblVariableName.Appearance = appearance1;
            this.lblVariableName.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblVariableName.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.lblVariableName.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            this.lblVariableName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblVariableName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVariableName.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblVariableName.Location = new System.Drawing.Point(130, 0);
            this.lblVariableName.Name = "lblVariableName";
            this.lblVariableName.Size = new System.Drawing.Size(240, 30);
            this.lblVariableName.TabIndex = 2;
            this.lblVariableName.Text = "VARIABLE";
            // 
            // lblPreviousValue
            // 
            appearance2.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance2.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Middle";
            this.lblPreviousValue.Appearance = appearance2;
            this.lblPreviousValue.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblPreviousValue.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.lblPreviousValue.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            this.lblPreviousValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblPreviousValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreviousValue.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblPreviousValue.Location = new System.Drawing.Point(50, 0);
            this.lblPreviousValue.Name = "lblPreviousValue";
            this.lblPreviousValue.Size = new System.Drawing.Size(80, 30);
            this.lblPreviousValue.TabIndex = 2;
            this.lblPreviousValue.Text = "10";
            // 
            // lblNextValue
            // 
            appearance3.BorderColor = System.Drawing.Color.LightSteelBlue;
            appearance3.BorderColor2 = System.Drawing.Color.SteelBlue;
            appearance3.TextHAlignAsString = "Center";
            appearance3.TextVAlignAsString = "Middle";
            this.lblNextValue.Appearance = appearance3;
            this.lblNextValue.BackColorInternal = System.Drawing.Color.Transparent;
            this.lblNextValue.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.lblNextValue.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            this.lblNextValue.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblNextValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNextValue.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblNextValue.Location = new System.Drawing.Point(370, 0);
            this.lblNextValue.Name = "lblNextValue";
            this.lblNextValue.Size = new System.Drawing.Size(80, 30);
            this.lblNextValue.TabIndex = 3;
            this.lblNextValue.Text = "10";
            // 
            // ScreenVariableStripe
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Lavender;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.lblVariableName);
            this.Controls.Add(this.lblNextValue);
            this.Controls.Add(this.lblPreviousValue);
            this.Controls.Add(this.cmdNext);
            this.Controls.Add(this.cmdPrevious);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ScreenVariableStripe";
            this.Size = new System.Drawing.Size(500, 30);
            this.Resize += new System.EventHandler(this.ScreenVariableStripe_Resize);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
