/*
 * Declares the private delegate types of the partial frmReview form, whose signatures match form
 * operations such as refreshing, closing, error reporting and transfer progress, together with the
 * public mode enumeration the form exposes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win;
using Infragistics.Win.Misc;
using System.IO.Ports;
using System.Windows.Threading;
using GigaTouch.ReviewPanel;

namespace GigaTouch.ReviewPanel
{
    public partial class frmReview : Form
    {
        #region DELEGATES

        private delegate void RefreshFormCallback();
        private delegate void CloseFormCallback();
        private delegate void HideFormCallback();
        private delegate void GeneralErrorCallback(GigaTouchGlobal.RetCodes pRet);
        private delegate void AllowClosureCallback(Boolean pValue);
        private delegate void SetAutoCloseTimeoutCallback(int pTimeout);
        private delegate void SetTransferStatusCallback(ReviewManager.TransferStatus pStatus, GigaTouchGlobal.RetCodes pResult, List<TestResult> pCompatibilityResults);
        /// <summary>
        /// From here on each delegate returns GigaTouchGlobal.RetCodes, so a target method must
        /// report a result code; Group and MMI variants take no argument, and Item variants take a
        /// ReviewFile.
        /// </summary>
        private delegate GigaTouchGlobal.RetCodes TransferStarted_GroupCallback();
        private delegate GigaTouchGlobal.RetCodes TransferTerminated_GroupCallback();
        private delegate GigaTouchGlobal.RetCodes TransferUpdated_GroupCallback();
        private delegate GigaTouchGlobal.RetCodes TransferStarted_ItemCallback(ReviewFile pItem);
        private delegate GigaTouchGlobal.RetCodes TransferTerminated_ItemCallback(ReviewFile pItem);
        private delegate GigaTouchGlobal.RetCodes TransferUpdated_ItemCallback(ReviewFile pItem);
        private delegate GigaTouchGlobal.RetCodes TransferStarted_MMICallback();
        private delegate GigaTouchGlobal.RetCodes TransferTerminated_MMICallback();
        private delegate GigaTouchGlobal.RetCodes TransferUpdated_MMICallback();
        private delegate GigaTouchGlobal.RetCodes SetReviewModeCallback();
        /// <summary>
        /// Source and destination each arrive as a location plus a name; both pairs have the same
        /// types, so a swapped pair still compiles.
        /// </summary>
        private delegate GigaTouchGlobal.RetCodes SetTransferModeCallback(GigaTouchGlobal.TransferLocation pSourceLocation, String pSourceName,
                                                                                                 GigaTouchGlobal.TransferLocation pDestinationLocation, String pDestinationName);
        #endregion
        #region ENUMERATIONS

        /// <summary>
        /// Review is 0 and Transfer is 1, so a default-initialised value of this type is Review.
        /// </summary>
        public enum ReviewFormMode
        {
            Review,
            Transfer,
            // Other names the form's parts use for Review, the mode in which rows are selected
            // and OK starts the transfer.
            Selection = Review,
            Primary = Review,
            Action = Review,
            /// <summary>
            /// Since five names share 0, a switch can't label two of them, and ToString on 0 may
            /// return any of them.
            /// </summary>
            EditingMode = Review
        }
        #endregion
    }
}
