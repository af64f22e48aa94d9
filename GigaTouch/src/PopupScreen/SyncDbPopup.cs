/*
 * Shows two three-choice option sets, one for products and one for categories, with localized
 * texts, and reports the chosen index of each. Init must run first: it fills the texts and colors,
 * then reads both flags from Program.UserConfig and checks the matching options. Save copies the
 * checked indices back into prodFlag and catFlag, which callers read through ProdFlag and CatFlag.
 * The user configuration is only read here and never written back.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using GigaTouch.Localization;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

namespace GigaTouch.PopupScreen
{
    public partial class SyncDbPopup : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds the configured value after Init and the checked index after Save, and stays 0
        /// until either one runs; catFlag follows the same rule.
        /// </summary>
        private int prodFlag = 0;
        public int ProdFlag
        {
            get { return prodFlag; }
        }
        private int catFlag = 0;
        public int CatFlag
        {
            get { return catFlag; }
        }

        #region COSTRUTTORE

        public SyncDbPopup()
        {
            InitializeComponent();
        }

        #endregion

        #region METODI

        /// <summary>
        /// If any step throws, the exception is logged and its return code replaces Ok, so flags
        /// set before the failure are kept.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.Clear(); 
                
                // Imposto le stringhe
                this.InitTextes();

                // Imposto i colori
                this.InitColors();

                prodFlag = Program.UserConfig.SyncDatabaseFlag_Products;
                catFlag = Program.UserConfig.SyncDatabaseFlag_Categories;

                // A stored -1 checks the first option instead, but prodFlag keeps -1 until Save
                // overwrites it; for example, config -1 shows index 0 while ProdFlag still returns
                // -1.
                if (prodFlag != -1)
                    optProdOption.CheckedIndex = prodFlag;
                else
                    optProdOption.CheckedIndex = 0;

                if (catFlag != -1)
                    optCatOption.CheckedIndex = catFlag;
                else
                    optCatOption.CheckedIndex = 0;
            }
            catch (Exception e)
            {
                result = GigaTouchGlobal.WriteException(e);
            }

            return result;
        }

        /// <summary>
        /// The indices 0, 1 and 2 address the three items the designer adds, whose data values are
        /// 0, 1 and 2 in that order, so the item order must not change.
        /// </summary>
        private void InitTextes()
        {
            lblInstructions.Text = LocalizationManager.GetString("SyncDbPopupInstructions");
            lblProdOption.Text = LocalizationManager.GetString("ProdOnlyInPack_Title");
            optProdOption.Items[0].DisplayText = LocalizationManager.GetString("ProdOnlyInPack_AddToGT");
            optProdOption.Items[1].DisplayText = LocalizationManager.GetString("ProdOnlyInPack_LeaveInPack");
            optProdOption.Items[2].DisplayText = LocalizationManager.GetString("ProdOnlyInPack_RemoveFromPack");
            lblCatOption.Text = LocalizationManager.GetString("CatOnlyInPack_Title");
            optCatOption.Items[0].DisplayText = LocalizationManager.GetString("CatOnlyInPack_AddToGT");
            optCatOption.Items[1].DisplayText = LocalizationManager.GetString("CatOnlyInPack_LeaveInPack");
            optCatOption.Items[2].DisplayText = LocalizationManager.GetString("CatOnlyInPack_RemoveFromPack");
        }

        /// <summary>
        /// Exceptions are logged and not rethrown, so Init goes on even if styling fails.
        /// </summary>
        private void InitColors()
        {
            try
            {
                this.grpBack.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;

                GigaTouchGlobal.StandardizeTitleLabel(ref lblInstructions);

                GigaTouchGlobal.StandardizeLabel(ref lblProdOption);
                // Set after StandardizeLabel, so left alignment is the value that stays.
                lblProdOption.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
                GigaTouchGlobal.StandardizeLabel(ref lblCatOption);
                lblCatOption.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;

                GigaTouchGlobal.StandardizeOptionBox(ref optProdOption);
                GigaTouchGlobal.StandardizeOptionBox(ref optCatOption);
            }
            catch (Exception e)
            {
                GigaTouchGlobal.WriteException(e);
            }
        }

        #region CLOSE METHODS

        public void Clear()
        {
        }

        public void Close()
        {
            this.Clear();
        }

        #endregion

        #region SAVE METHODS

        /// <summary>
        /// The returned result stays Ok even when an exception is caught and logged.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                prodFlag = optProdOption.CheckedIndex;
                catFlag = optCatOption.CheckedIndex;
            }
            catch (Exception e)
            {
                GigaTouchGlobal.WriteException(e);
            }

            return result;
        }

        #endregion

        #endregion
    }
}
