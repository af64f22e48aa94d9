/*
 * Fills an about panel with the product version and localized legal texts, shown inside a popup
 * form. After construction the designer layout holds placeholder texts, and Init replaces them
 * from LocalizationManager and VersionManager. Any exception is logged through
 * GigaTouchGlobal.WriteException, and that call's code is returned instead of Ok. The link label
 * starts hidden; when shown, clicking it opens a picture popup owned by the hosting popup form's
 * owner.
 */
using System;
using System.Windows.Forms;
using GigaTouch.GigaTouchEventArgs;
using Infragistics.Win;
using GigaTouch.GTGlobal;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using GigaTouch.Localization;
using System.Drawing;
using GigaTouch.Package;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using System.ComponentModel;

namespace GigaTouch.PopupScreen
{
    public class AboutPopup : System.Windows.Forms.UserControl
    {
        #region Controls
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picGT;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picNEW;
        private Infragistics.Win.Misc.UltraLabel lblVersionValue;
        private Infragistics.Win.Misc.UltraLabel lblLegalNotice;
        private Infragistics.Win.Misc.UltraLabel lblVersionTitle;
        private Infragistics.Win.Misc.UltraLabel lblGT;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private Infragistics.Win.Misc.UltraLabel lblLegalReferences;
        #endregion

        #region Costructors
        public AboutPopup()
        {
            InitializeComponent();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns Ok unless Clear or InitTextes throws, so the caller checks the returned code
        /// rather than catching exceptions.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                Clear();
                InitTextes();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        #endregion

        #region Private Methods
        private void InitTextes()
        {
            // The colon is appended here, so the localized VERSION string should not carry one
            // itself.
            this.lblVersionTitle.Text = LocalizationManager.GetString("VERSION") + ":";
            this.lblVersionValue.Text = VersionManager.GTVersionString;
            this.lblLegalNotice.Text = LocalizationManager.GetString("LegalNotice");
            this.lblLegalReferences.Text = LocalizationManager.GetString("LegalReferences");

            this.linkLabel1.Text = LocalizationManager.GetString("GT061Title");
        }
        #endregion

        #region Internal methods
        internal void Clear()
        {
        }
        internal void Close()
        {
            this.Clear();
        }
        #endregion

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The as-cast expects this control to be hosted in a frmPopup, and the new popup is
            // owned by that form's Owner rather than by the about popup.
            PopupManager.ShowPicturePopup((this.ParentForm as frmPopup).Owner, LocalizationManager.GetString("GT061Description"), Properties.Resources.GT061);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutPopup));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.picGT = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.picNEW = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.lblVersionValue = new Infragistics.Win.Misc.UltraLabel();
            this.lblLegalNotice = new Infragistics.Win.Misc.UltraLabel();
            this.lblVersionTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblGT = new Infragistics.Win.Misc.UltraLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.lblLegalReferences = new Infragistics.Win.Misc.UltraLabel();
            this.SuspendLayout();
            // 
            // picGT
            // 
            this.picGT.BorderShadowColor = System.Drawing.Color.Empty;
            this.picGT.Image = resources.GetObject("picGT.Image");
            this.picGT.Location = new System.Drawing.Point(5, 51);
            this.picGT.Margin = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.picGT.Name = "picGT";
            this.picGT.Size = new System.Drawing.Size(157, 93);
            this.picGT.TabIndex = 7;
            // 
            // picNEW
            // 
            this.picNEW.AutoSize = true;
            this.picNEW.BackColor = System.Drawing.Color.Transparent;
            this.picNEW.BorderShadowColor = System.Drawing.Color.Empty;
            this.picNEW.BorderShadowDepth = ((byte)(0));
            this.picNEW.DrawBorderShadow = true;
            this.picNEW.Image = resources.GetObject("picNEW.Image");
            this.picNEW.Location = new System.Drawing.Point(339, 51);
            this.picNEW.Margin = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.picNEW.Name = "picNEW";
            this.picNEW.ScaleImage = Infragistics.Win.ScaleImage.Never;
            this.picNEW.Size = new System.Drawing.Size(152, 88);
            this.picNEW.TabIndex = 8;
            // 
            // lblVersionValue
            // 
            this.lblVersionValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextHAlignAsString = "Left";
            appearance1.TextVAlignAsString = "Middle";
            this.lblVersionValue.Appearance = appearance1;
            this.lblVersionValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionValue.Location = new System.Drawing.Point(257, 51);
            this.lblVersionValue.Name = "lblVersionValue";
            this.lblVersionValue.Size = new System.Drawing.Size(70, 23);
            this.lblVersionValue.TabIndex = 4;
            this.lblVersionValue.Text = "value";
            // 
            // lblLegalNotice
            // 
            this.lblLegalNotice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Bottom";
            this.lblLegalNotice.Appearance = appearance2;
            this.lblLegalNotice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLegalNotice.Location = new System.Drawing.Point(7, 240);
            this.lblLegalNotice.Name = "lblLegalNotice";
            this.lblLegalNotice.Size = new System.Drawing.Size(480, 52);
            this.lblLegalNotice.TabIndex = 5;
            this.lblLegalNotice.Text = resources.GetString("lblLegalNotice.Text");
            // 
            // lblVersionTitle
            // 
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextHAlignAsString = "Right";
            appearance3.TextVAlignAsString = "Middle";
            this.lblVersionTitle.Appearance = appearance3;
            this.lblVersionTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVersionTitle.Location = new System.Drawing.Point(167, 51);
            this.lblVersionTitle.Name = "lblVersionTitle";
            this.lblVersionTitle.Size = new System.Drawing.Size(84, 23);
            this.lblVersionTitle.TabIndex = 6;
            this.lblVersionTitle.Text = "VERSION:";
            // 
            // lblGT
            // 
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Center";
            appearance4.TextVAlignAsString = "Bottom";
            this.lblGT.Appearance = appearance4;
            this.lblGT.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblGT.Font = new System.Drawing.Font("Calibri", 36F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGT.Location = new System.Drawing.Point(0, 0);
            this.lblGT.Name = "lblGT";
            this.lblGT.Size = new System.Drawing.Size(496, 60);
            this.lblGT.TabIndex = 9;
            this.lblGT.Text = "GigaTouch";
            // 
            // linkLabel1
            // 
            this.linkLabel1.ForeColor = System.Drawing.Color.MidnightBlue;
            this.linkLabel1.Location = new System.Drawing.Point(167, 90);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(160, 47);
            this.linkLabel1.TabIndex = 10;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "GigaTouch ha compiuto 5 anni!Ti ricordi com'era la prima versione?";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabel1.Visible = false;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lblLegalReferences
            // 
            this.lblLegalReferences.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance5.TextHAlignAsString = "Center";
            appearance5.TextVAlignAsString = "Bottom";
            this.lblLegalReferences.Appearance = appearance5;
            this.lblLegalReferences.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLegalReferences.Location = new System.Drawing.Point(7, 182);
            this.lblLegalReferences.Name = "lblLegalReferences";
            this.lblLegalReferences.Size = new System.Drawing.Size(480, 52);
            this.lblLegalReferences.TabIndex = 5;
            // 
            // AboutPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::GigaTouch.Properties.Resources.AboutBack;
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.picGT);
            this.Controls.Add(this.picNEW);
            this.Controls.Add(this.lblVersionValue);
            this.Controls.Add(this.lblLegalReferences);
            this.Controls.Add(this.lblLegalNotice);
            this.Controls.Add(this.lblVersionTitle);
            this.Controls.Add(this.lblGT);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AboutPopup";
            this.Size = new System.Drawing.Size(496, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
