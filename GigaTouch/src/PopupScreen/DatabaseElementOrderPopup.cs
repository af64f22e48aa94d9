/*
 * Lets the user pick a sort order for database elements as one of five options plus a reverse
 * flag, and folds that pair into a single DatabaseElementOrder value. Init takes such a value,
 * resets the controls, localizes and styles them, then splits the value back into an option index
 * and a check box state; SelectedOrder does the opposite mapping when read. The option items'
 * positions 0 to 4 are the key both switches share, so adding or reordering items means updating
 * Init, SelectedOrder and InitTextes together.
 */
using System;
using System.Drawing;
using System.Data;

namespace GigaTouch.PopupScreen
{
    public partial class DatabaseElementOrderPopup : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Set to true while Init and Close change the controls from code, and reset to false when
        /// they finish.
        /// </summary>
        private bool initializing = false;

        #region PROPERTIES

        public GigaTouchGlobal.DatabaseElementOrder SelectedOrder
        {
            // Any index outside 0 to 4, such as -1 when nothing is checked, matches no case and
            // returns the None default. The reverse box is read only for indices 1 to 4: index 2
            // with the box checked gives Name_Reverse, and unchecked gives Name_Alphabetically.
            get
            {
                GigaTouchGlobal.DatabaseElementOrder Order = GigaTouchGlobal.DatabaseElementOrder.None;

                switch (optOrder.CheckedIndex)
                {
                    case 0: //none
                        Order = GigaTouchGlobal.DatabaseElementOrder.None;
                        break;
                    case 1: //Code
                        if (chkReverse.Checked) Order = GigaTouchGlobal.DatabaseElementOrder.Code_Reverse;
                        else Order = GigaTouchGlobal.DatabaseElementOrder.Code_Alphabetically;
                        break;
                    case 2: //Name
                        if (chkReverse.Checked) Order = GigaTouchGlobal.DatabaseElementOrder.Name_Reverse;
                        else Order = GigaTouchGlobal.DatabaseElementOrder.Name_Alphabetically;
                        break;
                    case 3: //FirstLink
                        if (chkReverse.Checked) Order = GigaTouchGlobal.DatabaseElementOrder.FirstLink_Reverse;
                        else Order = GigaTouchGlobal.DatabaseElementOrder.FirstLink_Alphabetically;
                        break;
                    case 4: //Status
                        if (chkReverse.Checked) Order = GigaTouchGlobal.DatabaseElementOrder.Status_Reverse;
                        else Order = GigaTouchGlobal.DatabaseElementOrder.Status_Alphabetically;
                        break;
                }

                return Order;
            }
        }

        #endregion

        #region COSTRUTTORE

        public DatabaseElementOrderPopup()
        {
            InitializeComponent();
        }

        #endregion

        #region METODI DI INIZIALIZZAZIONE

        /// <summary>
        /// Returns Ok, or the code WriteException gives for a caught exception. A value not listed
        /// in the switch keeps the state Clear set up, which is index 0 with reverse unchecked.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(GigaTouchGlobal.DatabaseElementOrder pInitialOrder)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                initializing = true;

                // Clear runs before InitTextes because it blanks the instruction label, which
                // InitTextes then fills with the localized text.
                Clear();

                // InitTextes has no handler of its own, so a failure there jumps to the catch
                // below and skips restoring the order; InitColors logs its own errors and lets
                // this method go on.
                InitTextes();
                InitColors();

                switch (pInitialOrder)
                {
                    case GigaTouchGlobal.DatabaseElementOrder.None:
                        chkReverse.Checked = false;
                        optOrder.CheckedIndex = 0;
                        break;
                    case GigaTouchGlobal.DatabaseElementOrder.Code_Alphabetically:
                        chkReverse.Checked = false;
                        optOrder.CheckedIndex = 1;
                        break;
                    case GigaTouchGlobal.DatabaseElementOrder.Code_Reverse:
                        chkReverse.Checked = true;
                        optOrder.CheckedIndex = 1;
                        break;
                    case GigaTouchGlobal.DatabaseElementOrder.Name_Alphabetically:
                        chkReverse.Checked = false;
                        optOrder.CheckedIndex = 2;
                        break;
                    case GigaTouchGlobal.DatabaseElementOrder.Name_Reverse:
                        chkReverse.Checked = true;
                        optOrder.CheckedIndex = 2;
                        break;
                    case GigaTouchGlobal.DatabaseElementOrder.FirstLink_Alphabetically:
                        chkReverse.Checked = false;
                        optOrder.CheckedIndex = 3;
                        break;
                    case GigaTouchGlobal.DatabaseElementOrder.FirstLink_Reverse:
                        chkReverse.Checked = true;
                        optOrder.CheckedIndex = 3;
                        break;
                    case GigaTouchGlobal.DatabaseElementOrder.Status_Alphabetically:
                        chkReverse.Checked = false;
                        optOrder.CheckedIndex = 4;
                        break;
                    case GigaTouchGlobal.DatabaseElementOrder.Status_Reverse:
                        chkReverse.Checked = true;
                        optOrder.CheckedIndex = 4;
                        break;

                }

            }
            catch (Exception exc)
            {
                rc = GigaTouchGlobal.WriteException(exc);
            }
            // Placed outside the try so the flag is lowered whether or not an exception was
            // caught.
            initializing = false;
            return rc;
        }

        private void InitTextes()
        {
            lblInstructions.Text = GigaTouch.Localization.LocalizationManager.GetString("ElementOrderInstructions");

            chkReverse.Text = GigaTouch.Localization.LocalizationManager.GetString("Reverse");

            // These indices follow the designer's item order of None, Code, Name, FirstLink and
            // Status, which the switches in SelectedOrder and Init also assume.
            optOrder.Items[0].DisplayText = GigaTouch.Localization.LocalizationManager.GetString("Order_None");
            optOrder.Items[1].DisplayText = GigaTouch.Localization.LocalizationManager.GetString("Order_Code");
            optOrder.Items[2].DisplayText = GigaTouch.Localization.LocalizationManager.GetString("Order_Name");
            optOrder.Items[3].DisplayText = GigaTouch.Localization.LocalizationManager.GetString("Order_FirstLink");
            optOrder.Items[4].DisplayText = GigaTouch.Localization.LocalizationManager.GetString("Order_Status");
        }

        private void InitColors()
        {
            try
            {
                this.grpBack.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;

                GigaTouchGlobal.StandardizeTitleLabel(ref lblInstructions);

                GigaTouchGlobal.StandardizeCheckBox(ref chkReverse, System.Drawing.ContentAlignment.MiddleLeft);

                GigaTouchGlobal.StandardizeOptionBox(ref optOrder);
            }
            catch (Exception exc)
            {
                // The error is logged and dropped, so a styling failure leaves the designer's look
                // but does not stop Init.
                GigaTouchGlobal.WriteException(exc);
            }
        }

        #endregion

        #region METODI PUBLIC

        /// <summary>
        /// Leaves the control at None with reverse unchecked and an empty instruction label, which
        /// stays empty until Init runs InitTextes again.
        /// </summary>
        public void Clear()
        {
            lblInstructions.Text = "";

            chkReverse.Checked = false;

            optOrder.CheckedIndex = 0;
        }

        public void Close()
        {
            initializing = true;
            Clear();
            initializing = false;
        }

        #endregion

        #region EVENTI

        #region OPERAZIONI CON LE ORDINAZIONI

        private void optOrder_ValueChanged(object sender, EventArgs e)
        {
            // Reverse only means something once a sort field is chosen. SelectedOrder ignores it
            // for None. The box sits on its own panel, which the designer starts disabled.
            grpReverse.Enabled = (optOrder.CheckedIndex != 0);
        }

        #endregion

        #endregion
    }
}
