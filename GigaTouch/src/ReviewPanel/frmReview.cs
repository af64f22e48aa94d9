/*
 * Hosts the review grid of files for an export, import or restore operation, along with the
 * connection and visualization settings shown beside it. Init runs first and marks the form
 * initialized. LoadInfo then stores the operation and rebuilds the title, texts and styling. It
 * fills grdReview from the data set built by ReviewPackageToDataSet, formats the grid and applies
 * the review mode, and finally picks the selection filter from the selected-item counts. Both
 * methods raise the initializing flag and suspend layout for the whole sequence. They report
 * failure as a GigaTouchGlobal.RetCodes value, not as a thrown exception.
 */
using GigaTouch.Localization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace GigaTouch.ReviewPanel
{
    public partial class frmReview : Form
    {
        #region Constants

        /// <summary>
        /// Each column key has the same text as its constant's name, so a lookup such as
        /// Cells[columnName_ItemsCount_Selected] only works if the bound data set uses exactly that
        /// string as a column name.
        /// </summary>
        const string columnName_Image = "columnName_Image";
        const string columnName_Selected = "columnName_Selected";
        const string columnName_OldSelected = "columnName_OldSelected";
        const string columnName_CanBeSelected = "columnName_CanBeSelected";
        const string columnName_RequiresReboot = "columnName_RequiresReboot";
        const string columnName_Hidden = "columnName_Hidden";
        const string columnName_Name = "columnName_Name";
        const string columnName_RealName = "columnName_RealName";
        const string columnName_Version = "columnName_Version";
        const string columnName_MachineType = "columnName_MachineType";
        const string columnName_MMIVersion = "columnName_MMIVersion";
        const string columnName_PlaylistVersion = "columnName_PlaylistVersion";
        const string columnName_ProductVersion = "columnName_ProductVersion";
        const string columnName_CategoryVersion = "columnName_CategoryVersion";
        const string columnName_PromotionVersion = "columnName_PromotionVersion";
        const string columnName_PlanogramVersion = "columnName_PlanogramVersion";
        const string columnName_MMIMachineType = "columnName_MMIMachineType";
        const string columnName_PlaylistMachineType = "columnName_PlaylistMachineType";
        const string columnName_ProductMachineType = "columnName_ProductMachineType";
        const string columnName_CategoryMachineType = "columnName_CategoryMachineType";
        const string columnName_PromotionMachineType = "columnName_PromotionMachineType";
        const string columnName_PlanogramMachineType = "columnName_PlanogramMachineType";
        const string columnName_MMIId = "columnName_MMIId";
        const string columnName_GroupId = "columnName_GroupId";
        const string columnName_ItemId = "columnName_ItemId";
        /// <summary>
        /// LoadInfo casts this cell's value straight to int, so every top-level row must hold a
        /// boxed int here or the cast throws and LoadInfo returns the code from WriteException.
        /// </summary>
        const string columnName_ItemsCount_Selected = "columnName_ItemsCount_Selected";
        const string columnName_ItemsCount_Transfering = "columnName_ItemsCount_Transfering";
        const string columnName_ItemsCount_Total = "columnName_ItemsCount_Total";
        const string columnName_ItemsCount_Started = "columnName_ItemsCount_Started";
        const string columnName_ItemsCount_Ended = "columnName_ItemsCount_Ended";
        const string columnName_ItemsCount_Ok = "columnName_ItemsCount_Ok";
        const string columnName_ItemsCount_Warning = "columnName_ItemsCount_Warning";
        const string columnName_ItemsCount_Error = "columnName_ItemsCount_Error";
        const string columnName_Type = "columnName_Type";
        const string columnName_Saved = "columnName_Saved";
        const string columnName_Sent = "columnName_Sent";
        const string columnName_TransferPercentage = "columnName_TransferPercentage";
        const string columnName_TransferResult = "columnName_TransferResult";
        const string columnName_TransferResultString = "columnName_TransferResultString";
        const string columnName_Transfering = "columnName_Transfering";

        #endregion

        #region Properties

        /// <summary>
        /// Maps the current operation to a localized title. Nothing gives an empty string, and so
        /// does any enum value not listed in the switch, since formTitle starts empty.
        /// </summary>
        private string FormTitle
        {
            get
            {
                string formTitle = "";
                switch (operation)
                {
                    case ReviewManager.ReviewOperation.Nothing: formTitle = ""; break;
                    case ReviewManager.ReviewOperation.Export: formTitle = LocalizationManager.GetString("ReviewTitle_Export"); break;
                    case ReviewManager.ReviewOperation.Import: formTitle = LocalizationManager.GetString("ReviewTitle_Import"); break;
                    case ReviewManager.ReviewOperation.Restore: formTitle = LocalizationManager.GetString("ReviewTitle_Restore"); break;
                }
                return formTitle;
            }
        }

        /// <summary>
        /// Write-only and passed straight to the label; InitMessages overwrites it from
        /// Program.NetworkConfig.ActualConnection on every Init or LoadInfo, so a value set from
        /// outside lasts only until the next of those calls.
        /// </summary>
        public string DefaultConnectionName
        {
            set { lblDefaultNetworkSettings_Name.Text = value; }
        }

        public string DefaultConnectionIp
        {
            set { lblDefaultNetworkSettings_Ip.Text = value; }
        }

        public string DefaultConnectionLocation
        {
            set { lblDefaultNetworkSettings_Location.Text = value; }
        }

        /// <summary>
        /// Becomes true at the end of Init even when Init caught an exception, so callers should
        /// also check Init's return code.
        /// </summary>
        public bool Initialized
        {
            get
            {
                return this.initialized;
            }
        }

        #endregion

        #region Variables

        /// <summary>
        /// All three indices start at -1, before any grid row index.
        /// </summary>
        int lastUsedMMIRowIndex = -1, lastUsedGroupRowIndex = -1, lastUsedItemRowIndex = -1;

        /// <summary>
        /// The file of the row at the last-used indices.
        /// </summary>
        ReviewFile lastUsedItem = null;

        /// <summary>
        /// LoadInfo resets this to false on each load.
        /// </summary>
        bool allowClosure = false;

        /// <summary>
        /// True only while Init or LoadInfo is running; both clear it after their catch block, so
        /// it is reset even when a step throws.
        /// </summary>
        bool initializing = false;

        bool initialized = false;

        /// <summary>
        /// Drives optSelectionFilter: true selects item 1 ("ShowSelectedOnly"), false selects item
        /// 0 ("ShowSelectedAndUnselected").
        /// </summary>
        bool showSelectedFilesOnly = false;

        bool showTransferringFilesOnly = false;

        /// <summary>
        /// Set only by LoadInfo; FormTitle and InitMessages both read it, so it must be assigned
        /// before they run.
        /// </summary>
        ReviewManager.ReviewOperation operation = ReviewManager.ReviewOperation.Nothing;

        ReviewManager.TransferStatus transferStatus = ReviewManager.TransferStatus.NotYetProcessed;

        ReviewFormMode formMode = ReviewFormMode.EditingMode;

        #endregion

        #region Constructor

        public frmReview()
        {
            InitializeComponent();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// One-time setup: defaults the filter to selected-only, then applies texts and styling.
        /// The operation is still Nothing unless LoadInfo ran earlier, so cmdPositive gets the
        /// "cmdName_Ok" text here.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init()
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                initializing = true;
                SuspendLayout();

                // Only a starting value; LoadInfo recomputes the filter from the loaded rows.
                showSelectedFilesOnly = true;
                optSelectionFilter.CheckedIndex = showSelectedFilesOnly ? 1 : 0;
                InitMessages();
                InitColors();
            }
            catch (Exception e1)
            {
                result = GigaTouchGlobal.WriteException(e1);
            }

            // These lines run after the catch, so layout resumes and the form counts as
            // initialized whether or not a step failed.
            initializing = false;
            initialized = true;
            ResumeLayout();

            return result;
        }

        /// <summary>
        /// Loads one review: stores pOperation, refreshes texts and styling, builds and binds the
        /// data set, formats the grid, sets the review mode and chooses the filter. Each step runs
        /// only while result is still Ok, so the first failing code is the one returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes LoadInfo(ReviewManager.ReviewOperation pOperation, List<ReviewFile> pFilesToSelect)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            DataSet reviewDataSet = null;

            try
            {
                initializing = true;
                SuspendLayout();
                // Assigned before Text = FormTitle and InitMessages because both read operation.
                operation = pOperation;
                Text = FormTitle;
                allowClosure = false;
                InitMessages();
                InitColors();

                // ReviewPackageToDataSet receives pFilesToSelect and hands back the data set
                // through its out parameter.
                if (result == GigaTouchGlobal.RetCodes.Ok)
                    result = ReviewPackageToDataSet(pFilesToSelect, out reviewDataSet);

                // A null data set leaves grdReview's current DataSource in place and skips
                // formatting and mode setup, while result stays Ok.
                if (result == GigaTouchGlobal.RetCodes.Ok)
                    if (reviewDataSet != null)
                    {
                        // The data set is bound before FormatGrid and SetReviewMode, so both work
                        // on the rows of this load.
                        grdReview.DataSource = reviewDataSet;
                        result = FormatGrid();

                        if (result == GigaTouchGlobal.RetCodes.Ok)
                            result = SetReviewMode();
                    }

                if (result == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Turns selected-only on when any top-level row has a selected count above
                    // zero. For example, counts 0, 3, 0 give true and CheckedIndex 1; all zeros or
                    // no rows give false and CheckedIndex 0.
                    showSelectedFilesOnly = false;
                    if (grdReview != null && grdReview.Rows != null)
                    {
                        // grdReview.Rows holds only the grid's top-level band rows, so child rows
                        // are not inspected.
                        for (int i = 0; i < grdReview.Rows.Count; i++)
                        {
                            if ((int)grdReview.Rows[i].Cells[columnName_ItemsCount_Selected].Value > 0)
                            {
                                showSelectedFilesOnly = true;
                            }
                        }
                    }
                    optSelectionFilter.CheckedIndex = showSelectedFilesOnly ? 1 : 0;
                }
            }
            catch (Exception e1)
            {
                result = GigaTouchGlobal.WriteException(e1);
            }

            // Cleared after the catch so a failed load still ends with initializing false and
            // layout resumed.
            initializing = false;
            ResumeLayout();

            return result;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Fills every caption from LocalizationManager according to operation, then copies the
        /// current network connection into the default-connection labels.
        /// </summary>
        private void InitMessages()
        {
            // The status label and the positive button are blanked first; the switch below then
            // sets the button text for each listed operation.
            lblTransferStatus.Text = "";
            cmdPositive.Text = "";

            switch (operation)
            {
                case ReviewManager.ReviewOperation.Export:

                    lblSourceTitle.Text = LocalizationManager.GetString("Source");
                    lblDestinationTitle.Text = LocalizationManager.GetString("Destination");
                    cmdPositive.Text = LocalizationManager.GetString("cmdName_ExportCaps");
                    grpConnectionSettings.Text = LocalizationManager.GetString("DestinationVM");
                    break;

                case ReviewManager.ReviewOperation.Import:

                    // Import swaps the localized words for the two titles, so lblSourceTitle reads
                    // "Destination" and lblDestinationTitle reads "Source".
                    lblSourceTitle.Text = LocalizationManager.GetString("Destination");
                    lblDestinationTitle.Text = LocalizationManager.GetString("Source");
                    cmdPositive.Text = LocalizationManager.GetString("cmdName_ImportCaps");
                    grpConnectionSettings.Text = LocalizationManager.GetString("SourceVM");
                    break;

                case ReviewManager.ReviewOperation.Nothing:

                    cmdPositive.Text = LocalizationManager.GetString("cmdName_Ok");
                    break;

                case ReviewManager.ReviewOperation.Restore:

                    cmdPositive.Text = LocalizationManager.GetString("cmdName_RestoreCaps");
                    break;

            }

            cmdNegative.Text = LocalizationManager.GetString("cmdName_Cancel");
            cmdRetry.Text = LocalizationManager.GetString("cmdName_Retry");

            lblRequiresReboot.Text = LocalizationManager.GetString("RequiresReboot");

            grpVisualizationSettings.Text = LocalizationManager.GetString("VisualizationSettings");
            // Item order matters: index 0 shows all files and index 1 shows selected files only,
            // matching how showSelectedFilesOnly is turned into CheckedIndex.
            optSelectionFilter.Items[0].DisplayText = LocalizationManager.GetString("ShowSelectedAndUnselected");
            optSelectionFilter.Items[1].DisplayText = LocalizationManager.GetString("ShowSelectedOnly");
            cmdCollapseGroups.Text = LocalizationManager.GetString("cmdCollapseGroups");
            cmdExpandGroups.Text = LocalizationManager.GetString("cmdExpandGroups");

            // This is set after the switch, so grpConnectionSettings shows this caption for every
            // operation.
            grpConnectionSettings.Text = LocalizationManager.GetString("ConnectionSettings");
            cmdShowNetworkSettings.Text = LocalizationManager.GetString("Change");
            lblDefaultNetworkSettings_NameTitle.Text = LocalizationManager.GetString("ColumnTitle_Name");
            lblDefaultNetworkSettings_LocationTitle.Text = LocalizationManager.GetString("ColumnTitle_Location");
            lblDefaultNetworkSettings_IpTitle.Text = LocalizationManager.GetString("ColumnTitle_Ip");

            // Goes through the write-only properties above, which put the values straight into the
            // default-connection labels.
            DefaultConnectionName = Program.NetworkConfig.ActualConnection.Name;
            DefaultConnectionIp = Program.NetworkConfig.ActualConnection.Ip;
            DefaultConnectionLocation = Program.NetworkConfig.ActualConnection.Location;
        }

        /// <summary>
        /// Applies the shared GigaTouchGlobal styling to panels, labels, picture boxes, the option
        /// set, group boxes and buttons, with each control passed by ref. The alignment and
        /// back-colour settings follow the Standardize call for the same control, so they are
        /// applied on top of the shared style.
        /// </summary>
        private void InitColors()
        {
            GigaTouchGlobal.StandardizePanel(ref pnlCommands);
            GigaTouchGlobal.StandardizePanel(ref grpRequiresReboot);
            GigaTouchGlobal.StandardizePanel(ref grpTransfer);
            GigaTouchGlobal.StandardizePanel(ref grpTransferProgress);
            GigaTouchGlobal.StandardizePanel(ref grpSource);
            GigaTouchGlobal.StandardizePanel(ref grpDestination);
            GigaTouchGlobal.StandardizePanel(ref grpReviewSettings);

            GigaTouchGlobal.StandardizeLabel(ref lblRequiresReboot);
            GigaTouchGlobal.StandardizeLabel(ref lblTotalProgressPercentage);
            lblTotalProgressPercentage.Appearance.TextHAlign = HAlign.Center;
            GigaTouchGlobal.StandardizeLabel(ref lblSourceName);
            GigaTouchGlobal.StandardizeLabel(ref lblDestinationName);
            // Destination-side labels are right-aligned to mirror the left-aligned source side.
            lblDestinationName.Appearance.TextHAlign = HAlign.Right;
            GigaTouchGlobal.StandardizeLabel(ref lblTransferStatus);
            lblTransferStatus.Appearance.TextHAlign = HAlign.Center;
            GigaTouchGlobal.StandardizeLabel(ref lblDefaultNetworkSettings_Name);
            lblDefaultNetworkSettings_Name.Appearance.TextHAlign = HAlign.Right;
            // A transparent back colour lets the connection-settings group box show through behind
            // the value and title labels.
            lblDefaultNetworkSettings_Name.Appearance.BackColor = Color.Transparent;
            GigaTouchGlobal.StandardizeLabel(ref lblDefaultNetworkSettings_Ip);
            lblDefaultNetworkSettings_Ip.Appearance.TextHAlign = HAlign.Right;
            lblDefaultNetworkSettings_Ip.Appearance.BackColor = Color.Transparent;
            GigaTouchGlobal.StandardizeLabel(ref lblDefaultNetworkSettings_Location);
            lblDefaultNetworkSettings_Location.Appearance.TextHAlign = HAlign.Right;
            lblDefaultNetworkSettings_Location.Appearance.BackColor = Color.Transparent;
            GigaTouchGlobal.StandardizeLabel(ref lblSourceTitle);
            GigaTouchGlobal.StandardizeLabel(ref lblDestinationTitle);
            lblDestinationTitle.Appearance.TextHAlign = HAlign.Right;
            GigaTouchGlobal.StandardizeLabel(ref lblDefaultNetworkSettings_NameTitle);
            lblDefaultNetworkSettings_NameTitle.Appearance.BackColor = Color.Transparent;
            GigaTouchGlobal.StandardizeLabel(ref lblDefaultNetworkSettings_IpTitle);
            lblDefaultNetworkSettings_IpTitle.Appearance.BackColor = Color.Transparent;
            GigaTouchGlobal.StandardizeLabel(ref lblDefaultNetworkSettings_LocationTitle);
            lblDefaultNetworkSettings_LocationTitle.Appearance.BackColor = Color.Transparent;

            GigaTouchGlobal.StandardizePictureBox(ref picRequiresReboot);
            GigaTouchGlobal.StandardizePictureBox(ref picSourceIcon);
            GigaTouchGlobal.StandardizePictureBox(ref picDestinationIcon);
            GigaTouchGlobal.StandardizePictureBox(ref picSourceIcon);

            GigaTouchGlobal.StandardizeOptionBox(ref optSelectionFilter);

            GigaTouchGlobal.StandardizeGroupBox(ref grpConnectionSettings);
            GigaTouchGlobal.StandardizeGroupBox(ref grpVisualizationSettings);

            // The main command buttons show image and text. The network-settings button is text
            // only and left-aligned, and the expand and collapse buttons use the inline
            // image-on-left style.
            GigaTouchGlobal.StandardizeButton(ref cmdPositive, GigaTouchGlobal.StandardButtonType.ImageAndText);
            GigaTouchGlobal.StandardizeButton(ref cmdRetry, GigaTouchGlobal.StandardButtonType.ImageAndText);
            GigaTouchGlobal.StandardizeButton(ref cmdNegative, GigaTouchGlobal.StandardButtonType.ImageAndText);
            GigaTouchGlobal.StandardizeButton(ref cmdShowNetworkSettings, GigaTouchGlobal.StandardButtonType.TextOnly);
            cmdShowNetworkSettings.Appearance.TextHAlign = HAlign.Left;
            GigaTouchGlobal.StandardizeButton(ref cmdExpandGroups, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
            GigaTouchGlobal.StandardizeButton(ref cmdCollapseGroups, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
        }
        #endregion
    }
}
