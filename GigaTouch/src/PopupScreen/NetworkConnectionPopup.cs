/*
 * A user control that shows an instruction line above an Ethernet configuration table, and loads
 * and saves network connection settings through that table. Init clears the label, sets the
 * instructions, then has the table load its settings; Close saves the table before clearing the
 * label. Errors while loading or saving are logged through GigaTouchGlobal.WriteException and then
 * swallowed.
 */
using System;
using System.Windows.Forms;
using GigaTouch.PopupScreen;

namespace GigaTouch.PopupScreen
{
    public partial class NetworkConnectionPopup : UserControl
    {
        public NetworkConnectionPopup()
        {
            InitializeComponent();
        }

        #region Initialization methods
        /// <summary>
        /// The return value reflects only failures in Clear, InitMessages or the label assignment.
        /// LoadConnectionInfo catches its own exceptions, so a failed table load still leaves the
        /// result at Ok.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(string pInstructions)
        {
            GigaTouchGlobal.RetCodes res = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                Clear();

                InitMessages();

                this.lblInstructions.Text = pInstructions;

                LoadConnectionInfo();

            }
            catch (Exception x)
            {
                res = GigaTouchGlobal.WriteException(x);
            }
            return res;
        }


        internal void Clear()
        {
            this.lblInstructions.Text = "";
        }

        internal void InitMessages()
        {

        }
        #endregion


        #region Form Closing
        /// <summary>
        /// Saving comes first so the table's current values are stored before the label is reset. A
        /// failed save is logged inside SaveConnectionInfo, so Clear still runs.
        /// </summary>
        internal void Close()
        {
            SaveConnectionInfo();
            Clear();
        }
        #endregion


        #region network settings

        /// <summary>
        /// loads the connection settings into the configuration table
        /// </summary>
        private void LoadConnectionInfo()
        {
            try
            {
                this.ethernetConfigurationTable1.Init(ConfigurationFile.EthernetConfigurationTable.NetworkTablePosition.TransferPopup);
            }
            catch (Exception x)
            {
                GigaTouchGlobal.WriteException(x);
            }
        }

        /// <summary>
        /// saves the connection settings of the configuration table
        /// </summary>
        public void SaveConnectionInfo()
        {
            try
            {
                this.ethernetConfigurationTable1.Save();
            }
            catch (Exception x)
            {
                GigaTouchGlobal.WriteException(x);
            }
        }
        #endregion

    }

}
