/*
 * Shows the stored network connections in an editable grid, lets the user mark one row Active,
 * test a row against the current package, and write the edits back. Init builds a ten-column
 * DataTable from Program.NetworkConfig, creating and opening that configuration if it is null,
 * binds the table to the grid, and then FormatGrid sets captions, widths, visibility and per-row
 * styling through FormatRow and FormatTestButton. Grid events move the Active mark so that
 * checking one row clears the others, reset a row's test status when an address field changes, and
 * run TestConnection when a Test button is clicked. Save copies the grid rows back into
 * Program.NetworkConfig by position and saves it. The initializing flag is shared by Init and the
 * handlers, so a handler does no work while another of these paths is running.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using GigaTouch.ConfigurationFile;
using GigaTouch.GTGlobal;
using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;
using VallaNex;

namespace GigaTouch.ConfigurationFile
{
    public partial class EthernetConfigurationTable : UserControl
    {
        /// <summary>
        /// Set by Init from its argument.
        /// </summary>
        private NetworkTablePosition position;

        /// <summary>
        /// Keys shared by the DataTable columns built in NetworkConfigToDataTable, the band columns
        /// styled in FormatGrid, and every cell lookup in this class. A key that matches no bound
        /// column makes the lookup throw, and the callers' catch blocks turn that into a return
        /// code. The TestResult key is the text "Result", not "TestResult".
        /// </summary>
        private const string columnName_Index = "Index";
        private const string columnName_Active = "Active";
        private const string columnName_Name = "Name";
        private const string columnName_Location = "Location";
        private const string columnName_Ip = "Ip";
        private const string columnName_User = "User";
        private const string columnName_Password = "Password";
        private const string columnName_Port = "Port";
        private const string columnName_Test = "Test";
        private const string columnName_TestResult = "Result";


        /// <summary>
        /// Index of the connection whose row is marked Active. It is set while the table is loaded
        /// and again when the user checks or clears an Active cell.
        /// </summary>
        private int selectedConfig;
        /// <summary>
        /// Re-entry guard: true while Init runs or while an event handler is working, so CellChange
        /// and ClickCellButton do nothing for changes raised during that time. Every path that sets
        /// it resets it to false after its catch block, so an exception does not leave it set.
        /// </summary>
        private bool initializing = false;

        #region Enumeratori

        /// <summary>
        /// Which screen hosts the table; the caller passes it to Init.
        /// </summary>
        public enum NetworkTablePosition
        {
            GeneralSettings,
            TransferPopup
        }
        /// <summary>
        /// Status kept in each row's Test cell. It picks the Test button colours in
        /// FormatTestButton and, through TestResultToString, the localized text of the Result cell.
        /// Rows start as Unknown on load and return to Unknown when an address field changes.
        /// </summary>
        public enum NetworkTestStatus
        {
            Unknown,
            Testing,
            Ok,
            NotCompatible,
            Unreachable
        }

        #endregion

        #region Inizializzazioni e caricamento griglie

        /// <summary>
        /// Builds only the designer controls; the grid holds no rows until Init is called.
        /// </summary>
        public EthernetConfigurationTable()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Loads and shows the table, and must be called after construction before the grid holds
        /// rows or Save has anything to write. The steps run in order and each one runs only if the
        /// previous one returned Ok: messages, then the DataTable build, then binding and
        /// FormatGrid. FormatGrid comes after the binding because it looks up band columns that
        /// exist only once the DataSource is set. An exception anywhere is logged and its code is
        /// returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(EthernetConfigurationTable.NetworkTablePosition pPosition)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            DataTable networkDataTable = null;

            try
            {
                // Set before binding, so the handlers ignore events raised while the grid is
                // filled and formatted.
                initializing = true;
                this.position = pPosition;

                ret = this.InitMessages();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // On failure the out table may hold a partial result, but the binding below is
                    // skipped.
                    ret = NetworkConfigToDataTable(out networkDataTable);
                }
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Binding creates band 0 with one column per DataTable column, in the order
                    // they were added.
                    grdNetworkConfig.DataSource = networkDataTable;
                    ret = this.FormatGrid();
                }
            }
            catch (Exception ex)
            {
                // WriteException logs the exception and supplies the code returned; initializing
                // is still reset on the next line.
                ret = GigaTouchGlobal.WriteException(ex);
            }
            // Cleared on both the success and the failure path, so user edits are handled from
            // here on.
            initializing = false;
            return ret;
        }
        /// <summary>
        /// Converts a NetworkConfiguration object to a DataTable object.
        /// </summary>
        /// <param name="dt">Output parameter.
        /// The DataTable representing the NetworkConfiguration object is returned inside it.</param>
        /// <returns></returns>
        private GigaTouchGlobal.RetCodes NetworkConfigToDataTable(out DataTable dt)
        {
            // Stays Ok unless the column or row building throws.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            DataRow dtRow = null;
            DataColumn[] columnList = null;
            
            // dt is always assigned, so the caller receives a table, possibly empty or partly
            // filled, even when building fails part way.
            dt = new DataTable();
            // Creates and opens the shared configuration on first use; Open receives the argument
            // true as written.
            if (Program.NetworkConfig == null)
            {
                Program.NetworkConfig = new NetworkConfiguration();
                Program.NetworkConfig.Open(true);
            }
            if (Program.NetworkConfig != null)
            {
                try
                {
                    // Ten columns, one for each key constant. columnCounter is then reused as the
                    // write position and ends at 9 after the last column.
                    int columnCounter = 10;
                    columnList = new DataColumn[columnCounter];
                    columnCounter = 0;

                    // Index is an Int32 column; DataTableToNetworkConfig and the handlers cast its
                    // cell value straight back to Int32.
                    columnList[columnCounter] = new DataColumn(columnName_Index, typeof(System.Int32));
                    columnCounter++;
                    columnList[columnCounter] = new DataColumn(columnName_Active, typeof(System.Boolean));
                    columnCounter++;
                    columnList[columnCounter] = new DataColumn(columnName_Name, typeof(System.String));
                    columnCounter++;
                    columnList[columnCounter] = new DataColumn(columnName_Location, typeof(System.String));
                    columnCounter++;
                    columnList[columnCounter] = new DataColumn(columnName_Ip, typeof(System.String));
                    columnCounter++;
                    columnList[columnCounter] = new DataColumn(columnName_User, typeof(System.String));
                    columnCounter++;
                    columnList[columnCounter] = new DataColumn(columnName_Password, typeof(System.String));
                    columnCounter++;
                    columnList[columnCounter] = new DataColumn(columnName_Port, typeof(System.Int32));
                    columnCounter++;
                    // The Test column is typed as the enum, so FormatTestButton and TestConnection
                    // can cast the cell value straight back to NetworkTestStatus.
                    columnList[columnCounter] = new DataColumn(columnName_Test, typeof(NetworkTestStatus));
                    columnCounter++;
                    columnList[columnCounter] = new DataColumn(columnName_TestResult, typeof(System.String));

                    dt.Columns.AddRange(columnList);
                    // The columns now belong to dt; only the local array reference is dropped.
                    columnList = null;

                    // One row per stored connection, in collection order.
                    foreach (NetworkConnection conn in Program.NetworkConfig.Connections.Connections)
                    {
                        dtRow = dt.NewRow();
                        dtRow[columnName_Index] = conn.Index;
                        // A row is marked Active when its Index equals the configuration's
                        // SelectedConfigurationIndex. For example, with SelectedConfigurationIndex
                        // 2 and connections indexed 0, 1 and 2, only the third row is checked. If
                        // no index matches, no row is checked and selectedConfig keeps its
                        // previous value.
                        if (conn.Index == Program.NetworkConfig.SelectedConfigurationIndex)
                        {
                            dtRow[columnName_Active] = true;
                            selectedConfig = conn.Index;
                        }
                        else
                        {
                            dtRow[columnName_Active] = false;
                        }
                        dtRow[columnName_Name] = conn.Name;
                        dtRow[columnName_Location] = conn.Location; 
                        dtRow[columnName_Ip] = conn.Ip;
                        dtRow[columnName_User] = conn.UserId;
                        dtRow[columnName_Password] = conn.Password;
                        dtRow[columnName_Port] = conn.Port;
                        // Every loaded row starts untested, and its Result cell holds the
                        // localized Unknown text.
                        dtRow[columnName_Test] = NetworkTestStatus.Unknown;
                        dtRow[columnName_TestResult] = TestResultToString(NetworkTestStatus.Unknown);

                        dt.Rows.Add(dtRow);
                    }
                }
                catch (Exception ex)
                {
                    // Rows added before the exception stay in dt; Init binds the table only when
                    // the code is Ok.
                    ret = GigaTouch.GigaTouchGlobal.WriteException(ex);
                } 
            }
            return ret;
        }
        /// <summary>
        /// Looks up the localized text under the key "NetworkTestStatus_" followed by the enum
        /// member name; for example, Ok gives the key "NetworkTestStatus_Ok". A value outside the
        /// five members matches no case and returns the initial empty string.
        /// </summary>
        private string TestResultToString(NetworkTestStatus pNetworkTestStatus)
        {
            string strTestResult = "";

            switch (pNetworkTestStatus)
            {
                case NetworkTestStatus.Unknown:
                    strTestResult = GigaTouch.Localization.LocalizationManager.GetString("NetworkTestStatus_" + NetworkTestStatus.Unknown);
                    break;
                case NetworkTestStatus.Testing:
                    strTestResult = GigaTouch.Localization.LocalizationManager.GetString("NetworkTestStatus_" + NetworkTestStatus.Testing);
                    break;
                case NetworkTestStatus.Ok:
                    strTestResult = GigaTouch.Localization.LocalizationManager.GetString("NetworkTestStatus_" + NetworkTestStatus.Ok);
                    break;
                case NetworkTestStatus.NotCompatible:
                    strTestResult = GigaTouch.Localization.LocalizationManager.GetString("NetworkTestStatus_" + NetworkTestStatus.NotCompatible);
                    break;
                case NetworkTestStatus.Unreachable:
                    strTestResult = GigaTouch.Localization.LocalizationManager.GetString("NetworkTestStatus_" + NetworkTestStatus.Unreachable);
                    break;
            }
            return strTestResult;
        }
        /// <summary>
        /// Initializes all labels, captions, texts, tooltips, in a single place, so the whole thing will support localization.
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes InitMessages()
        {
            // Sets no texts and returns Ok, so Init always goes on to build the table.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            
            return ret;
        }
        #endregion

        #region Salvataggio dati

        /// <summary>
        /// Public entry for writing edits back. It only forwards to DataTableToNetworkConfig, so
        /// the grid must first have been filled by Init.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save()
        {
            return DataTableToNetworkConfig();
        }
        /// <summary>
        /// Reads the values from the grid rows, writes them into Program.NetworkConfig, and then
        /// saves. Any exception, such as a null Program.NetworkConfig or a DBNull Active value
        /// failing its cast, is logged and returned as the code. In that case the save call is not
        /// reached, although connections already replaced in memory stay replaced.
        /// </summary>
        private GigaTouchGlobal.RetCodes DataTableToNetworkConfig()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            NetworkConnection nc = null;

            try
            {
                for (int r = 0; r < grdNetworkConfig.Rows.Count; r++)
                {
                    // Row r overwrites connection r by position, and the Index cell becomes the
                    // new connection's index. If there are more rows than stored connections, the
                    // extra rows are not stored. Index and Port must be non-null for the casts to
                    // succeed; empty text cells are stored as empty strings.
                    nc = new NetworkConnection((Int32)grdNetworkConfig.Rows[r].Cells[columnName_Index].Value,
                        Convert.ToString(grdNetworkConfig.Rows[r].Cells[columnName_Name].Value),
                        Convert.ToString(grdNetworkConfig.Rows[r].Cells[columnName_Location].Value),
                        Convert.ToString(grdNetworkConfig.Rows[r].Cells[columnName_Ip].Value),
                        Convert.ToString(grdNetworkConfig.Rows[r].Cells[columnName_User].Value),
                        Convert.ToString(grdNetworkConfig.Rows[r].Cells[columnName_Password].Value),
                        (int)grdNetworkConfig.Rows[r].Cells[columnName_Port].Value);

                    if (Program.NetworkConfig.Connections.Count > r)
                    {
                        Program.NetworkConfig.Connections.Connections[r] = nc;
                    }
                    // When several rows are checked, the last one in grid order sets
                    // SelectedConfigurationIndex. When none is checked, the stored selection is
                    // left unchanged.
                    if ((System.Boolean)grdNetworkConfig.Rows[r].Cells[columnName_Active].Value)
                    {
                        Program.NetworkConfig.SelectedConfigurationIndex = nc.Index;
                    }
                }
                // Saved once, after all rows are copied, so a failure in any row skips the write
                // to storage.
                ret = Program.NetworkConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            

            return ret;
        }

        #endregion

        #region Formattazione griglie e aggiornamento stato

        /// <summary>
        /// Styles the bound grid, so Init's binding must come first because every step indexes band
        /// 0 columns by key. A missing column makes the indexer throw; the catch logs it and
        /// returns its code, and the later layout steps are skipped.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatGrid()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                //Standardizza le griglie
                GigaTouchGlobal.StandardizeGrid(ref grdNetworkConfig, true, true);
                grdNetworkConfig.AllowDrop = true;

                //Imposta le intestazioni delle colonne (rilocalizzazione dinamica)
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Index].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_Index");
                // Like the Index caption above, each caption is read from the localization table
                // under "ColumnTitle_" plus the column key, for example "ColumnTitle_Ip".
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Active].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_Active");
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Name].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_Name");
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Location].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_Location");
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Ip].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_Ip");
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_User].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_User");
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Password].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_Password");
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Port].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_Port");
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Test].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_Test");
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_TestResult].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString("ColumnTitle_TestResult");
               
                // Width dipendente da SuperUser
                if (Program.SuperUser)
                {
                    // SuperUser layout, in which User and Password get real widths. Width and
                    // MinWidth get the same numbers, so the user cannot make a column narrower
                    // than its starting width. The ten widths add up to 920 pixels, against 800 in
                    // the other branch, while the control itself is created 550 wide.
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Index].Width = 30;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Active].Width = 30;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 190;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Location].Width = 190;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Ip].Width = 130;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_User].Width = 100;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Password].Width = 70;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Port].Width = 50;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Test].Width = 30;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_TestResult].Width = 100;


                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Index].MinWidth = 30;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Active].MinWidth = 30;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Name].MinWidth = 190;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Location].MinWidth = 190;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Ip].MinWidth = 130;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_User].MinWidth = 100;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Password].MinWidth = 70;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Port].MinWidth = 50;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Test].MinWidth = 30;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_TestResult].MinWidth = 100;
                }
                else
                {
                    // Without SuperUser, User and Password get width 0 and are also hidden below,
                    // so they take no room. Index, Name, Location and Ip are given a little more
                    // width instead.
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Index].Width = 40;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Active].Width = 30;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 200;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Location].Width = 200;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Ip].Width = 150;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_User].Width = 0;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Password].Width = 0;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Port].Width = 50;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Test].Width = 30;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_TestResult].Width = 100;


                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Index].MinWidth = 40;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Active].MinWidth = 30;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Name].MinWidth = 200;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Location].MinWidth = 200;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Ip].MinWidth = 150;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_User].MinWidth = 0;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Password].MinWidth = 0;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Port].MinWidth = 50;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Test].MinWidth = 30;
                    grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_TestResult].MinWidth = 100;
                }

                //visibilità delle colonne standard
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Index].Hidden = false; 
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Active].Hidden = false;
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Location].Hidden = false;
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Ip].Hidden = false;
                // User and Password are shown only to a SuperUser, which matches the widths chosen
                // above.
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_User].Hidden = !Program.SuperUser;
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Password].Hidden = !Program.SuperUser;
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Port].Hidden = false;
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Test].Hidden = false;
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_TestResult].Hidden = false;

                // IP cells stay on a single line.
                grdNetworkConfig.DisplayLayout.Bands[0].Columns[columnName_Ip].CellMultiLine = DefaultableBoolean.False;

                // Each row gets its colours, editors and Test button style. CellChange calls
                // FormatRow again when a row's Active value changes.
                for (int r = 0; r < grdNetworkConfig.Rows.Count; r++)
                {
                    FormatRow(grdNetworkConfig.Rows[r]); 
                }

                // ExpandAll(true) opens every row and any descendants; the bound DataTable defines
                // a single band.
                grdNetworkConfig.Rows.ExpandAll(true);             
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
        /// <summary>
        /// Applies per-row styling. An Active row takes the Selected colour set and any other row
        /// the Standard set, and certain cells get their editor, activation or button style. It may
        /// run several times for the same row, as happens whenever Active changes.
        /// </summary>
        private void FormatRow(UltraGridRow pRow)
        {
            // Sets the row sizing for the whole layout, not just for pRow, on every call.
            grdNetworkConfig.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
            if (pRow != null)
            {
                // A DBNull Active value is treated as not active, and the check comes first so the
                // Boolean cast never sees a null value.
                if ((pRow.Cells[columnName_Active].Value != System.DBNull.Value) && (System.Boolean)pRow.Cells[columnName_Active].Value)
                {
                    pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Selected_Available;
                    pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Selected_Available;
                    pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Selected_Available;
                }
                else
                {
                    pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                    pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                    pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                }

                // Walks every cell and switches on the column key; columns without a case keep the
                // grid's default editing.
                for (int c = 0; c < pRow.Cells.Count; c++)
                {
                    string cellName = pRow.Cells[c].Column.Key;
                    switch (cellName)
                    {
                        case columnName_Index:
                            pRow.Cells[c].Activation = Activation.NoEdit;
                            break;
                        case columnName_Password:
                            // Each Password cell gets its own editor that masks the shown text
                            // with '*'; the stored value is unchanged.
                            UltraTextEditor te = new UltraTextEditor();
                            te.PasswordChar = '*';
                            pRow.Cells[c].EditorComponent = te;
                            break;
                        case columnName_Test:
                            // The Test cell becomes a clickable button that raises
                            // ClickCellButton, and its colours are then set from the status it
                            // holds.
                            pRow.Cells[c].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                            FormatTestButton(pRow);
                            break;
                        case columnName_TestResult:
                            // Index and Result are read-only for the user; code still writes the
                            // Result values.
                            pRow.Cells[c].Activation = Activation.NoEdit;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Colours the Test button by the row's status. The button text is made transparent in
        /// every case, so only the background shows the state: Standard for Testing, Confirmed for
        /// Ok, Warning for NotCompatible and Error for Unreachable. The Result text takes the
        /// matching fore colour. The normal, active, selected and button appearances all get the
        /// same values, so the colour holds whether or not the cell is active or selected.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatTestButton(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // DBNull and Unknown set only the transparent text colour and change no back
                // colour.
                if (pRow.Cells[columnName_Test].Value == DBNull.Value)
                {
                    pRow.Cells[columnName_Test].Appearance.ForeColor = System.Drawing.Color.Transparent;
                    pRow.Cells[columnName_Test].ActiveAppearance.ForeColor = System.Drawing.Color.Transparent;
                    pRow.Cells[columnName_Test].SelectedAppearance.ForeColor = System.Drawing.Color.Transparent;
                    pRow.Cells[columnName_Test].ButtonAppearance.ForeColor = System.Drawing.Color.Transparent;
                }
                else
                {
                    // The cell holds a NetworkTestStatus because the column is typed as that enum.
                    switch ((NetworkTestStatus)((UltraGridRow)pRow).Cells[columnName_Test].Value)
                    {
                        case NetworkTestStatus.Unknown:
                            pRow.Cells[columnName_Test].Appearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].ActiveAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].SelectedAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].ButtonAppearance.ForeColor = System.Drawing.Color.Transparent;
                            break;
                        case NetworkTestStatus.Testing:
                            pRow.Cells[columnName_Test].Appearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].ActiveAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].SelectedAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].ButtonAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                            pRow.Cells[columnName_Test].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                            pRow.Cells[columnName_Test].ActiveAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                            pRow.Cells[columnName_Test].ActiveAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                            pRow.Cells[columnName_Test].SelectedAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                            pRow.Cells[columnName_Test].SelectedAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                            pRow.Cells[columnName_Test].ButtonAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                            pRow.Cells[columnName_Test].ButtonAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                            pRow.Cells[columnName_TestResult].Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            pRow.Cells[columnName_TestResult].ActiveAppearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            pRow.Cells[columnName_TestResult].SelectedAppearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            break;
                        case NetworkTestStatus.Ok:
                            pRow.Cells[columnName_Test].Appearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].ActiveAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].SelectedAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].ButtonAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].Appearance.BackColor = GigaTouchGlobal.colorBack1_Confirmed_Available;
                            pRow.Cells[columnName_Test].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Confirmed_Available;
                            pRow.Cells[columnName_Test].ActiveAppearance.BackColor = GigaTouchGlobal.colorBack1_Confirmed_Available;
                            pRow.Cells[columnName_Test].ActiveAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Confirmed_Available;
                            pRow.Cells[columnName_Test].SelectedAppearance.BackColor = GigaTouchGlobal.colorBack1_Confirmed_Available;
                            pRow.Cells[columnName_Test].SelectedAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Confirmed_Available;
                            pRow.Cells[columnName_Test].ButtonAppearance.BackColor = GigaTouchGlobal.colorBack1_Confirmed_Available;
                            pRow.Cells[columnName_Test].ButtonAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Confirmed_Available;
                            pRow.Cells[columnName_TestResult].Appearance.ForeColor = GigaTouchGlobal.colorFore_Confirmed_Available;
                            pRow.Cells[columnName_TestResult].ActiveAppearance.ForeColor = GigaTouchGlobal.colorFore_Confirmed_Available;
                            pRow.Cells[columnName_TestResult].SelectedAppearance.ForeColor = GigaTouchGlobal.colorFore_Confirmed_Available;
                            break;
                        case NetworkTestStatus.NotCompatible:
                            pRow.Cells[columnName_Test].Appearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].ActiveAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].SelectedAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].ButtonAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].Appearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            pRow.Cells[columnName_Test].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                            pRow.Cells[columnName_Test].ActiveAppearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            pRow.Cells[columnName_Test].ActiveAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                            pRow.Cells[columnName_Test].SelectedAppearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            pRow.Cells[columnName_Test].SelectedAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                            pRow.Cells[columnName_Test].ButtonAppearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            pRow.Cells[columnName_Test].ButtonAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                            pRow.Cells[columnName_TestResult].Appearance.ForeColor = GigaTouchGlobal.colorFore_Warning_Available;
                            pRow.Cells[columnName_TestResult].ActiveAppearance.ForeColor = GigaTouchGlobal.colorFore_Warning_Available;
                            pRow.Cells[columnName_TestResult].SelectedAppearance.ForeColor = GigaTouchGlobal.colorFore_Warning_Available;
                            break;
                        case NetworkTestStatus.Unreachable:
                            pRow.Cells[columnName_Test].Appearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].ActiveAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].SelectedAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].ButtonAppearance.ForeColor = System.Drawing.Color.Transparent;
                            pRow.Cells[columnName_Test].Appearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Cells[columnName_Test].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;
                            pRow.Cells[columnName_Test].ActiveAppearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Cells[columnName_Test].ActiveAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;
                            pRow.Cells[columnName_Test].SelectedAppearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Cells[columnName_Test].SelectedAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;
                            pRow.Cells[columnName_Test].ButtonAppearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            pRow.Cells[columnName_Test].ButtonAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;
                            pRow.Cells[columnName_TestResult].Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                            pRow.Cells[columnName_TestResult].ActiveAppearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                            pRow.Cells[columnName_TestResult].SelectedAppearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged. TestConnection checks the returned code only after its
                // first Testing format; the other callers ignore it.
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        #endregion

        #region Testing

        /// <summary>
        /// Tests one row. It marks the row Testing, commits pending edits, builds a
        /// NetworkConnection from the cells, and asks CheckCompatibility about the current package
        /// and that connection. Each outcome writes the status, its localized text and the button
        /// colours. The method returns the code from CheckCompatibility, or the logged exception's
        /// code.
        /// </summary>
        private GigaTouchGlobal.RetCodes TestConnection(UltraGridRow pRow)
        {
            NetworkConnection nConn = null;
            List<TestResult> checkResults = null;
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string strMessage = "";
            FlexibleVersion versionCurrentMMI = null;
            FlexibleVersion versionCurrentMachine = null;
            GigaTouchGlobal.PlaylistManagementMode transferMode = GigaTouchGlobal.PlaylistManagementMode.Classic;

            // Kept at "FF" when there is no current package; the choice between Ok and
            // NotCompatible below compares against it.
            string currentMachineType = "FF";
            GigaTouchGlobal.MMIModel currentMMIModel = GigaTouchGlobal.MMIModel.Unknown;

            try
            {
                if (pRow != null)
                {
                    // Shown before the check starts. Refresh repaints now, so the Testing colour
                    // is visible while the check runs on this thread.
                    pRow.Cells[columnName_Test].Value = NetworkTestStatus.Testing;
                    pRow.Cells[columnName_TestResult].Value = TestResultToString(NetworkTestStatus.Testing);
                    ret = this.FormatTestButton(pRow);
                    grdNetworkConfig.Refresh();

                    // If formatting the Testing state failed, no test runs and the row stays at
                    // Testing.
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // se sono in editing nella cella IP/PORT, forzo le celle a chiudere il mode di editing prima del test
                        if (pRow.Cells[columnName_Ip].IsInEditMode)
                        {
                            pRow.Cells[columnName_Ip].EditorResolved.ExitEditMode(true, true);
                        }
                        // User and Password are committed the same way as Ip, and Port below. Name
                        // and Location are not forced out of edit mode and are read as they stand.
                        if (pRow.Cells[columnName_User].IsInEditMode)
                        {
                            pRow.Cells[columnName_User].EditorResolved.ExitEditMode(true, true);
                        }
                        if (pRow.Cells[columnName_Password].IsInEditMode)
                        {
                            pRow.Cells[columnName_Password].EditorResolved.ExitEditMode(true, true);
                        }
                        if (pRow.Cells[columnName_Port].IsInEditMode)
                        {
                            pRow.Cells[columnName_Port].EditorResolved.ExitEditMode(true, true);
                        }

                        // The string casts need string cell values. A DBNull cell makes a cast
                        // throw, and the catch logs it, leaving the row at Testing.
                        nConn = new NetworkConnection((Int32)pRow.Cells[columnName_Index].Value,
                            (string)pRow.Cells[columnName_Name].Value,
                            (string)pRow.Cells[columnName_Location].Value,
                            (string)pRow.Cells[columnName_Ip].Value,
                            (string)pRow.Cells[columnName_User].Value,
                            (string)pRow.Cells[columnName_Password].Value,
                            (int)pRow.Cells[columnName_Port].Value);

                        // Without a current package, both versions stay null and the type stays
                        // "FF", which sends an Ok check to the plain Ok branch below.
                        if (GigaTouchGlobal.CurrentPackage != null)
                        {
                            versionCurrentMMI = GigaTouchGlobal.CurrentPackage.MMI.StructureVersion;
                            versionCurrentMachine = GigaTouchGlobal.CurrentPackage.MMI.MachineVersion;
                            currentMachineType = GigaTouchGlobal.CurrentPackage.MMI.MachineType;
                            currentMMIModel = GigaTouchGlobal.CurrentPackage.MMI.MMIModel;
                        }

                        // The return code decides reachability, and checkResults decides
                        // compatibility.
                        ret = GigaTouchGlobal.CheckCompatibility(GigaTouchGlobal.CurrentPackage, nConn, out checkResults, out transferMode);
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // NotCompatible can be chosen only when the package supplied both
                            // versions and a machine type other than "FF"; any other Ok check
                            // gives Ok.
                            if ((versionCurrentMMI != null) && (versionCurrentMachine != null) && (currentMachineType != "FF"))
                            {
                                // Any non-null list, whatever its length, counts as incompatible.
                                // The message starts with the localized "DestinationNotCompatible"
                                // text and a colon, then gets one new line per Details entry of
                                // every result; for example, two results with 2 and 1 details add
                                // three lines.
                                if (checkResults != null)
                                {
                                    pRow.Cells[columnName_Test].Value = NetworkTestStatus.NotCompatible;
                                    pRow.Cells[columnName_TestResult].Value = TestResultToString(NetworkTestStatus.NotCompatible);
                                    FormatTestButton(pRow);
                                    strMessage = strMessage + GigaTouch.Localization.LocalizationManager.GetString("DestinationNotCompatible") + ":";
                                    for (int i = 0; i < checkResults.Count; i++)
                                    {
                                        for (int z = 0; z < checkResults[i].Details.Count; z++)
                                        {
                                            strMessage = strMessage + Environment.NewLine + checkResults[i].Details[z];
                                        }
                                    }
                                }
                                else
                                {
                                    pRow.Cells[columnName_Test].Value = NetworkTestStatus.Ok;
                                    pRow.Cells[columnName_TestResult].Value = TestResultToString(NetworkTestStatus.Ok);
                                    FormatTestButton(pRow);
                                }
                            }
                            else
                            {
                                pRow.Cells[columnName_Test].Value = NetworkTestStatus.Ok;
                                pRow.Cells[columnName_TestResult].Value = TestResultToString(NetworkTestStatus.Ok);
                                FormatTestButton(pRow);
                            }
                        }
                        else
                        {
                            // Any non-Ok code from CheckCompatibility is shown as Unreachable, and
                            // that same code is what the method returns.
                            pRow.Cells[columnName_Test].Value = NetworkTestStatus.Unreachable;
                            pRow.Cells[columnName_TestResult].Value = TestResultToString(NetworkTestStatus.Unreachable);
                            FormatTestButton(pRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        #endregion

        #region Eventi
        /// <summary>
        /// Runs a test for the row whose Test button was clicked; FormatRow gives the button style
        /// only to Test cells. While the guard is set, clicks do nothing, and cell changes made
        /// during the test do not run CellChange's logic.
        /// </summary>
        private void grdNetworkConfig_ClickCellButton(object sender, CellEventArgs e)
        {
            if (!initializing)
            {
                initializing = true;
                try
                {
                    // The returned code is ignored, because TestConnection already logs its own
                    // failures.
                    TestConnection(e.Cell.Row);
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }

                initializing = false;
            }
        }
        /// <summary>
        /// Reacts to user edits by column. Index and Test changes are ignored, an Active change
        /// moves the selection, and an address-field change resets the row's test result. Only data
        /// cells are handled.
        /// </summary>
        private void grdNetworkConfig_CellChange(object sender, CellEventArgs e)
        {
            if (!initializing)
            {
                initializing = true;
                try
                {
                    if (e.Cell.IsDataCell)
                    {
                        string cellName = e.Cell.Column.Key;
                        switch (cellName)
                        {
                            case columnName_Index:
                            case columnName_Test:
                                break;
                            case columnName_Active:
                                // Edit mode is ended first, so Value is read after the checkbox
                                // edit is committed.
                                if (e.Cell.IsInEditMode)
                                {
                                    e.Cell.EditorResolved.ExitEditMode(true, true);
                                }
                                if ((System.Boolean)e.Cell.Value)
                                {
                                    // A checked row becomes the selection. For example, checking
                                    // the row with Index 3 clears Active on every other checked
                                    // row and restyles it, and then restyles the row with Index 3.
                                    selectedConfig = (Int32)e.Cell.Row.Cells[columnName_Index].Value;

                                    // imposta a false tutte le voci diverse da quella appena cliccata
                                    for (int i = 0; i < this.grdNetworkConfig.Rows.Count; i++)
                                    {
                                        // The casts need non-null Index and Active values in every
                                        // row. A DBNull value throws, and the catch logs it, so
                                        // rows after that one are left unchanged.
                                        if ((selectedConfig != (Int32)grdNetworkConfig.Rows[i].Cells[columnName_Index].Value) && ((System.Boolean)grdNetworkConfig.Rows[i].Cells[columnName_Active].Value == true))
                                        {
                                            grdNetworkConfig.Rows[i].Cells[columnName_Active].Value = false;
                                            FormatRow(grdNetworkConfig.Rows[i]);
                                        }
                                    }
                                    FormatRow(e.Cell.Row);
                                }
                                else
                                {
                                    // quella su cui ho cliccato è l'unica voce che può rimanere Actve=false
                                    // perchè se fosse l'unica voce precedentemente a true non attiverei false, e se ce ne fossero altre
                                    // queste avrebbero già impostato false su se stesse quando ho cliccato. 
                                    // Però imposto l'attivazione sulla prima voce
                                    grdNetworkConfig.Rows[0].Cells[columnName_Active].Value = true;
                                    // When the unchecked cell is in row 0 itself, the previous
                                    // line checks it again, so unchecking row 0 leaves it Active.
                                    FormatRow(grdNetworkConfig.Rows[0]);
                                    selectedConfig = 0;
                                    FormatRow(e.Cell.Row);
                                }
                                break;
                            case columnName_Ip:
                            case columnName_User:
                            case columnName_Password:
                            case columnName_Port:
                                // Ip, User, Password and Port are used to reach the connection, so
                                // a change to any of them makes the last result stale and sends
                                // the row back to Unknown. Name and Location edits keep the
                                // result.
                                e.Cell.Row.Cells[columnName_Test].Value = NetworkTestStatus.Unknown;
                                e.Cell.Row.Cells[columnName_TestResult].Value = TestResultToString(NetworkTestStatus.Unknown);
                                FormatTestButton(e.Cell.Row);
                                // Removes the tooltip from the control that hosts the Test cell's
                                // UI element.
                                ultraToolTipManager1.SetUltraToolTip(e.Cell.Row.Cells[columnName_Test].GetUIElement().Control, null);
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }

                initializing = false;
            }
        }

        // Eventi per la tastiera per aggiornare il datasource
        private void grdNetworkConfig_KeyUp(object sender, KeyEventArgs e)
        {
            // Acts only when the active cell is a data cell in edit mode. Enter and Escape both
            // end editing; they differ only in the first argument passed to ExitEditMode.
            if ((this.grdNetworkConfig.ActiveCell != null) && (this.grdNetworkConfig.ActiveCell.IsDataCell) && (this.grdNetworkConfig.ActiveCell.IsInEditMode))
            {
                if (e.KeyCode == Keys.Enter)
                {
                    this.grdNetworkConfig.ActiveCell.EditorResolved.ExitEditMode(true, true);
                }
                if (e.KeyCode == Keys.Escape)
                {
                    this.grdNetworkConfig.ActiveCell.EditorResolved.ExitEditMode(false, true);
                }
            }
        }
        
        #endregion

    }
}
