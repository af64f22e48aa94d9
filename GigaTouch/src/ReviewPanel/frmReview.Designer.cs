namespace GigaTouch.ReviewPanel
{
    partial class frmReview
    {
        /// <summary>
        /// Required designer variable. InitializeComponent (frmReview.InitializeComponent.cs) adds
        /// no component to it, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Infragistics.Win.UltraWinGrid.UltraGrid grdReview;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optSelectionFilter;
        private Infragistics.Win.Misc.UltraPanel grpTransfer;
        private Infragistics.Win.Misc.UltraPanel grpTransferProgress;
        private GigaTouch.GTProgressBar prgTransferProgress;
        private Infragistics.Win.Misc.UltraLabel lblTotalProgressPercentage;
        private Infragistics.Win.Misc.UltraPanel grpDestination;
        private Infragistics.Win.Misc.UltraLabel lblDestinationTitle;
        private Infragistics.Win.Misc.UltraLabel lblDestinationName;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picDestinationIcon;
        private Infragistics.Win.Misc.UltraPanel grpSource;
        private Infragistics.Win.Misc.UltraLabel lblSourceTitle;
        private Infragistics.Win.Misc.UltraLabel lblSourceName;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picSourceIcon;
        private Infragistics.Win.Misc.UltraLabel lblTransferStatus;
        private Infragistics.Win.Misc.UltraPanel grpReviewSettings;
        private Infragistics.Win.Misc.UltraGroupBox grpConnectionSettings;
        private Infragistics.Win.Misc.UltraLabel lblDefaultNetworkSettings_Ip;
        private Infragistics.Win.Misc.UltraLabel lblDefaultNetworkSettings_IpTitle;
        private Infragistics.Win.Misc.UltraLabel lblDefaultNetworkSettings_Location;
        private Infragistics.Win.Misc.UltraLabel lblDefaultNetworkSettings_LocationTitle;
        private Infragistics.Win.Misc.UltraLabel lblDefaultNetworkSettings_Name;
        private Infragistics.Win.Misc.UltraLabel lblDefaultNetworkSettings_NameTitle;
        private Infragistics.Win.Misc.UltraButton cmdShowNetworkSettings;
        private Infragistics.Win.Misc.UltraGroupBox grpVisualizationSettings;
        private Infragistics.Win.Misc.UltraButton cmdCollapseGroups;
        private Infragistics.Win.Misc.UltraButton cmdExpandGroups;
        private Infragistics.Win.Misc.UltraPanel pnlCommands;
        private Infragistics.Win.Misc.UltraPanel grpRequiresReboot;
        private Infragistics.Win.Misc.UltraLabel lblRequiresReboot;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox picRequiresReboot;
        private Infragistics.Win.Misc.UltraButton cmdNegative;
        private Infragistics.Win.Misc.UltraButton cmdRetry;
        private Infragistics.Win.Misc.UltraButton cmdPositive;
    }
}
