/*
 * Drives the review form's transfer display from calls that may arrive on any thread. Every public
 * or internal entry point first checks InvokeRequired and, if needed, re-enters itself on the UI
 * thread through a synchronous Invoke, so the caller waits until the controls are updated.
 * SetTransferStatus records the current stage in transferStatus and restyles the status label,
 * progress bar, group box and the Retry, Negative and Positive buttons. AllowClosure later reads
 * transferStatus to decide whether to re-enable the Positive button. TransferTerminated_MMI closes
 * out the grid row at lastUsedMMIRowIndex, and the two FindGroupRow overloads locate a child row
 * in the grid by type or by group id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using GigaTouch;
using GigaTouch.Localization;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Renci.SshNet.Sftp;
using GigaTouch.ReviewPanel;
using GigaTouch.GigaTouchEventArgs;
using Infragistics.Win.UltraWinGrid.ExcelExport;

namespace GigaTouch.ReviewPanel
{
    public partial class frmReview : Form
    {
        public GigaTouchGlobal.RetCodes TransferTerminated_MMI()
        {
            // Result handed back to the caller; it stays Ok unless an exception is logged, in
            // which case it takes WriteException's return code.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // Outcome written into the grid row; it becomes Fail when the row's error counter is
            // above zero.
            GigaTouchGlobal.RetCodes transferResult = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (this.InvokeRequired)
                {
                    // Called off the UI thread, the method runs itself again on the UI thread;
                    // Invoke returns that call's boxed RetCodes, which is unboxed into ret here.
                    TransferTerminated_MMICallback d = TransferTerminated_MMI;
                    ret = (GigaTouchGlobal.RetCodes)this.Invoke(d);
                }
                else
                {
                    // lastUsedMMIRowIndex is -1 when no MMI row has been recorded, and in that
                    // case nothing in the grid is touched.
                    if (lastUsedMMIRowIndex != -1 && lastUsedMMIRowIndex != -1 && lastUsedMMIRowIndex != -1)
                    {
                        // The initializing flag stays raised while grid cells are written and is
                        // cleared after the try/catch, so it is reset on every path, including
                        // after a logged exception.
                        this.initializing = true;

                        // Inizializza valori riga di progresso generale
                        this.initializing = true;
                        // The percentage cell and label are set to 1.0m, which is 100%; the "0.0%"
                        // format turns it into "100.0%".
                        this.grdReview.Rows[lastUsedMMIRowIndex].Cells[frmReview.columnName_TransferPercentage].Value = 1.0m;
                        this.lblTotalProgressPercentage.Text = (1.0m).ToString("0.0%");
                        // The error-count cell is unboxed as int, so a value of any other type
                        // throws and ends up in the catch. A count of 3 gives Fail, and 0 gives
                        // Ok.
                        if ((int)this.grdReview.Rows[lastUsedMMIRowIndex].Cells[frmReview.columnName_ItemsCount_Error].Value > 0)
                        {
                            transferResult = GigaTouchGlobal.RetCodes.Fail;
                        }
                        else
                        {
                            transferResult = GigaTouchGlobal.RetCodes.Ok;
                        }

                        // Da chiudere il gruppo del MMI
                        this.grdReview.Rows[lastUsedMMIRowIndex].Selected = false;
                        // The row is marked as sent and given the computed result both as an enum
                        // value and as display text, so the grid shows how the transfer ended.
                        this.grdReview.Rows[lastUsedMMIRowIndex].Cells[frmReview.columnName_Sent].Value = CheckState.Checked;
                        this.grdReview.Rows[lastUsedMMIRowIndex].Cells[frmReview.columnName_TransferResult].Value = transferResult;
                        this.grdReview.Rows[lastUsedMMIRowIndex].Cells[frmReview.columnName_TransferResultString].Value = GigaTouchGlobal.RetCodesToString(transferResult);
                        // The progress bar is pushed to its maximum so it reads complete whatever
                        // value the transfer left it at.
                        this.prgTransferProgress.Value = this.prgTransferProgress.Maximum;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            // The reset runs on the worker-thread path as well, once Invoke has returned, which
            // clears the flag a second time.
            this.initializing = false;
            return ret;
        }

        public void SetTransferStatus(ReviewManager.TransferStatus pStatus, GigaTouchGlobal.RetCodes pResult, List<TestResult> pCompatibilityResults)
        {
            // Button pressed in the MachineUpdating question popup. The default of OK matches none
            // of the handled cases, so nothing happens unless the popup sets another value.
            System.Windows.Forms.DialogResult popupRet = System.Windows.Forms.DialogResult.OK;
            try
            {
                if (this.InvokeRequired)
                {
                    // A call from a background thread is marshalled to the UI thread with its
                    // three arguments, and the thread blocks until every control change is done.
                    SetTransferStatusCallback d = SetTransferStatus;
                    this.Invoke(d, new object[] { pStatus, pResult, pCompatibilityResults });
                }
                else
                {
                    // Stored before the switch so AllowClosure can later check whether the last
                    // stage was ProcessedOk. Values with no case only update this field.
                    this.transferStatus = pStatus;
                    switch (pStatus)
                    {
                        // Several intermediate stages leave the buttons alone, so the Retry,
                        // Negative and Positive states set here and in Connecting and
                        // SecuringConnection carry on through the later stages until a Processed
                        // or UserCancelled state changes them.
                        case ReviewManager.TransferStatus.Initializing:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("Initializing");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                            this.prgTransferProgress.Visible = true;
                            // Marquee style is used while the length of the work is unknown.
                            // Continuous style is kept for the send and receive stages, where
                            // progress is reported.
                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;

                            this.cmdRetry.Visible = true;
                            this.cmdRetry.Enabled = false;
                            this.cmdNegative.Visible = true;
                            this.cmdNegative.Enabled = true;
                            this.cmdPositive.Visible = true;
                            this.cmdPositive.Enabled = false;
                            break;
                        // Unlike Initializing, this case does not change the progress bar's
                        // Visible property, so it keeps whatever visibility the previous stage
                        // set. It does clear the percentage text.
                        case ReviewManager.TransferStatus.Connecting:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("Connecting");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;
                            this.lblTotalProgressPercentage.Text = "";

                            this.cmdRetry.Visible = true;
                            this.cmdRetry.Enabled = false;
                            this.cmdNegative.Visible = true;
                            this.cmdNegative.Enabled = true;
                            this.cmdPositive.Visible = true;
                            this.cmdPositive.Enabled = false;

                            break;
                        case ReviewManager.TransferStatus.CheckingMachineStatus:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("CheckingMachineStatus");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                            this.prgTransferProgress.Visible = true;
                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;
                            break;
                        case ReviewManager.TransferStatus.CheckingMachineCompatibility:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("CheckingMachineCompatibility");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                            this.prgTransferProgress.Visible = true;
                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;
                            break;
                        // The warning colors are applied and the bar is hidden, then a modal
                        // question is shown on the UI thread. The answer goes to the same handlers
                        // the buttons use: Abort runs cmdNegative_Click, Retry runs cmdRetry_Click
                        // and Ignore runs cmdForce_Click. Any other answer leaves the form waiting
                        // in the MachineUpdating state.
                        case ReviewManager.TransferStatus.MachineUpdating:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("MachineUpdating");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Warning_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Warning_Available;

                            this.prgTransferProgress.Visible = false;
                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;

                            // ShowQuestionPopup blocks here on the UI thread. A worker that
                            // reached this method through Invoke therefore stays blocked until the
                            // user answers.
                            GigaTouch.GTGlobal.PopupManager.ShowQuestionPopup(this, GigaTouch.Localization.LocalizationManager.GetString("MachineUpdating"), GigaTouchGlobal.PopupButtons.YesTryAndNo, out popupRet);
                            switch (popupRet)
                            {
                                case System.Windows.Forms.DialogResult.Abort:
                                    this.cmdNegative_Click(this, new EventArgs());
                                    break;
                                case System.Windows.Forms.DialogResult.Retry:
                                    this.cmdRetry_Click(this, new EventArgs());
                                    break;
                                case System.Windows.Forms.DialogResult.Ignore:
                                    this.cmdForce_Click(this, new EventArgs());
                                    break;
                                default:
                                    break;
                            }

                            break;
                        case ReviewManager.TransferStatus.SecuringConnection:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("SecuringConnection");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                            this.prgTransferProgress.Visible = true;
                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;

                            this.cmdRetry.Visible = true;
                            this.cmdRetry.Enabled = false;
                            this.cmdNegative.Visible = true;
                            this.cmdNegative.Enabled = true;
                            this.cmdPositive.Visible = true;
                            this.cmdPositive.Enabled = false;
                            break;
                        // Only this case and ReceivingFile switch the bar to Continuous, so the
                        // transfer's percentage can be drawn as a filling bar.
                        case ReviewManager.TransferStatus.SendingFile:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("SendingFile");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                            this.prgTransferProgress.Visible = true;
                            this.prgTransferProgress.Style = ProgressBarStyle.Continuous;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;
                            break;
                        case ReviewManager.TransferStatus.ReceivingFile:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("ReceivingFile");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                            this.prgTransferProgress.Visible = true;
                            this.prgTransferProgress.Style = ProgressBarStyle.Continuous;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;
                            break;
                        // The bar's Style is not set here, so it keeps the style of the previous
                        // stage, such as Continuous after SendingFile.
                        case ReviewManager.TransferStatus.CheckingTransfer:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("CheckingTransfer");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                            this.prgTransferProgress.Visible = true;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;
                            break;
                        case ReviewManager.TransferStatus.ReleasingMachine:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("ReleasingMachine");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                            this.prgTransferProgress.Visible = true;
                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;
                            break;
                        case ReviewManager.TransferStatus.ClosingConnection:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("ClosingConnection");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Selected;

                            this.prgTransferProgress.Visible = true;
                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Selected;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Selected;
                            break;
                        // On success only the Positive button is enabled, and its caption is reset
                        // to the localized OK text. That caption may have held a countdown number
                        // written by SetAutoCloseTimeout.
                        case ReviewManager.TransferStatus.ProcessedOk:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("ProcessedOk");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Confirmed_Available;

                            this.prgTransferProgress.Visible = false;
                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Confirmed_Available;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Confirmed_Available;

                            this.cmdPositive.Visible = true;
                            this.cmdPositive.Enabled = true;
                            this.cmdNegative.Visible = true;
                            this.cmdNegative.Enabled = false;
                            this.cmdRetry.Visible = true;
                            this.cmdRetry.Enabled = false;

                            this.cmdPositive.Text = GigaTouch.Localization.LocalizationManager.GetString("cmdName_Ok");

                            break;
                        // A warning result enables all three buttons, so the user can accept with
                        // Positive, retry, or take the negative action.
                        case ReviewManager.TransferStatus.ProcessedWarning:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("ProcessedWarning");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Warning_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Warning_Available;

                            this.prgTransferProgress.Visible = false;
                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;

                            this.cmdRetry.Visible = true;
                            this.cmdRetry.Enabled = true;
                            this.cmdNegative.Visible = true;
                            this.cmdNegative.Enabled = true;
                            this.cmdPositive.Visible = true;
                            this.cmdPositive.Enabled = true;

                            this.cmdPositive.Text = GigaTouch.Localization.LocalizationManager.GetString("cmdName_Ok");

                            break;
                        case ReviewManager.TransferStatus.ProcessedError:
                            // The label shows the localized ProcessedError text, a colon, the
                            // result code as text, and then one line for each compatibility
                            // result. For example, two results give three lines in total.
                            this.lblTransferStatus.Text = LocalizationManager.GetString("ProcessedError") + ":" + GigaTouchGlobal.RetCodesToString(pResult);
                            // A null list only skips the extra lines; the error header is still
                            // shown.
                            if (pCompatibilityResults != null)
                            {
                                for (int i = 0; i < pCompatibilityResults.Count; i++)
                                {
                                    this.lblTransferStatus.Text += Environment.NewLine + pCompatibilityResults[i].ToString();
                                }
                            }
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;

                            this.prgTransferProgress.Visible = false;
                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;

                            this.cmdRetry.Visible = true;
                            this.cmdRetry.Enabled = true;
                            this.cmdNegative.Visible = true;
                            this.cmdNegative.Enabled = true;
                            this.cmdPositive.Visible = true;
                            // After an error Positive stays disabled, so the user can only retry
                            // or take the negative action.
                            this.cmdPositive.Enabled = false;
                            break;
                        // Cancellation hides all three buttons and disables them, so the panel
                        // offers no further action from here.
                        case ReviewManager.TransferStatus.UserCancelled:
                            this.lblTransferStatus.Text = LocalizationManager.GetString("UserCancelled");
                            this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                            this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;

                            this.prgTransferProgress.Visible = false;
                            this.prgTransferProgress.Style = ProgressBarStyle.Marquee;

                            this.grpTransferProgress.Appearance.BackColor = GigaTouchGlobal.colorBack1_Error_Available;
                            this.grpTransferProgress.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Error_Available;

                            this.cmdRetry.Visible = false;
                            this.cmdRetry.Enabled = false;
                            this.cmdNegative.Visible = false;
                            this.cmdNegative.Enabled = false;
                            this.cmdPositive.Visible = false;
                            this.cmdPositive.Enabled = false;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged. The caller gets no error back, and controls set
                // before the failure keep their new values.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Called once per countdown tick with the seconds left. The Positive button shows the
        /// number, and closing is triggered when the count reaches zero or below.
        /// </summary>
        public void SetAutoCloseTimeout(int pTimeout)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    SetAutoCloseTimeoutCallback d = SetAutoCloseTimeout;
                    this.Invoke(d, new object[] { pTimeout });
                }
                else
                {
                    // The text color alternates each tick to make the button blink. In C#, -1 % 2
                    // is -1, so negative odd values also take the TextColor2 branch.
                    if (pTimeout % 2 == 0)
                    {
                        this.cmdPositive.Appearance.ForeColor = GigaTouchGlobal.TextColor;
                    }
                    else
                    {
                        this.cmdPositive.Appearance.ForeColor = GigaTouchGlobal.TextColor2;
                    }
                    // The font grows as the count falls. For example, 6 gives 8.25 points, 4 and 3
                    // give 10 points, and 2, 1 and 0 give 12 points.
                    if (pTimeout < 5)
                    {
                        if (pTimeout < 3)
                        {
                            this.cmdPositive.Appearance.FontData.SizeInPoints = 12;
                        }
                        else
                        {
                            this.cmdPositive.Appearance.FontData.SizeInPoints = 10;
                        }
                    }
                    else
                    {
                        this.cmdPositive.Appearance.FontData.SizeInPoints = 8.25f;
                    }

                    this.cmdPositive.Text = pTimeout.ToString();

                    // Zero or a negative count ends the countdown. Setting DialogResult closes the
                    // form when it was opened with ShowDialog, as RefreshForm does.
                    if (pTimeout <= 0)
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                        // Subscribers to ReviewSummaryFormButtonPressed receive OK as though the
                        // Positive button had been pressed. With no subscriber, only DialogResult
                        // is set.
                        if (this.ReviewSummaryFormButtonPressed != null)
                        {
                            this.ReviewSummaryFormButtonPressed(this, new ReviewSummaryFormButtonPressedEventArgs(System.Windows.Forms.DialogResult.OK));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Re-enables the Negative button and restores its text color so the user can leave the
        /// form after a general failure. The pRet value does not affect what is shown.
        /// </summary>
        public void GeneralError(GigaTouchGlobal.RetCodes pRet)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    GeneralErrorCallback d = GeneralError;
                    this.Invoke(d, new object[] { pRet });
                }
                else
                {
                    this.cmdNegative.Enabled = true;
                    this.cmdNegative.Appearance.ForeColor = GigaTouchGlobal.TextColor;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Here the try/catch covers only the Invoke path; an exception on the UI-thread path goes
        /// straight to the caller.
        /// </summary>
        internal void RefreshForm()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    RefreshFormCallback d = RefreshForm;
                    this.Invoke(d);
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
            else
            {
                // If the form is not yet visible it is opened modally. ShowDialog does not return
                // until the form closes, so a worker that called through Invoke waits for that
                // too.
                this.Refresh();
                if (!this.Visible)
                {
                    this.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Closes the form on the UI thread. A failure while marshalling from a worker thread is
        /// logged and not rethrown.
        /// </summary>
        internal void CloseForm()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    CloseFormCallback d = CloseForm;
                    this.Invoke(d);
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// The form is hidden, not closed, so it can be shown again through RefreshForm.
        /// </summary>
        internal void HideForm()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    HideFormCallback d = HideForm;
                    this.Invoke(d);
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
            else
            {
                // DataSetToPackageReview runs before Hide, while the form and its grid are still
                // shown.
                this.DataSetToPackageReview();
                this.Hide();
            }
        }

        /// <summary>
        /// Stores the closure permission and makes the Negative and Positive buttons visible
        /// without changing whether they are enabled.
        /// </summary>
        internal void AllowClosure(bool pValue)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    AllowClosureCallback d = AllowClosure;
                    this.Invoke(d, new object[] { pValue });
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
            else
            {
                this.allowClosure = pValue;
                this.cmdNegative.Visible = true;
                this.cmdPositive.Visible = true;
                // The stored transferStatus is checked so that Positive is enabled and its caption
                // reset to OK only after a successful transfer. In every other state the button
                // keeps its current enabled state.
                if (this.transferStatus == ReviewManager.TransferStatus.ProcessedOk)
                {
                    this.cmdPositive.Enabled = true;
                    this.cmdPositive.Text = GigaTouch.Localization.LocalizationManager.GetString("cmdName_Ok");
                }
            }
        }

        /// <summary>
        /// Returns Ok with both indices set to -1 when no child row has the requested type. Indices
        /// are set before the try, so the out parameters hold -1 even if the scan throws.
        /// pGroupRowIndex is the row's position inside its child band, and the band index is not
        /// returned.
        /// </summary>
        private GigaTouchGlobal.RetCodes FindGroupRow(ReviewManager.ReviewGroupType pType, out int pMMIRowIndex, out int pGroupRowIndex)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            pGroupRowIndex = -1;
            pMMIRowIndex = -1;

            try
            {
                // The scan runs over top-level MMI rows, then each MMI row's child bands, then
                // each row in a band.
                for (int mmiRowIndex = 0; mmiRowIndex < this.grdReview.Rows.Count; mmiRowIndex++)
                {
                    if (this.grdReview.Rows[mmiRowIndex].ChildBands != null)
                    {
                        for (int groupIndex = 0; groupIndex < this.grdReview.Rows[mmiRowIndex].ChildBands.Count; groupIndex++)
                        {
                            for (int groupRowIndex = 0; groupRowIndex < this.grdReview.Rows[mmiRowIndex].ChildBands[groupIndex].Rows.Count; groupRowIndex++)
                            {
                                // DBNull is checked first so that an empty type cell is skipped
                                // instead of failing the cast to ReviewGroupType.
                                if (this.grdReview.Rows[mmiRowIndex].ChildBands[groupIndex].Rows[groupRowIndex].Cells[frmReview.columnName_Type].Value != DBNull.Value &&
                                    (ReviewManager.ReviewGroupType)this.grdReview.Rows[mmiRowIndex].ChildBands[groupIndex].Rows[groupRowIndex].Cells[frmReview.columnName_Type].Value == pType)
                                {
                                    pMMIRowIndex = mmiRowIndex;
                                    pGroupRowIndex = groupRowIndex;
                                    // This break leaves only the innermost loop. If the MMI row
                                    // has more child bands, the scan moves on to the next band
                                    // with the match already recorded.
                                    break;
                                }
                                else
                                {
                                    // With a match recorded, a later band's scan stops at its
                                    // first row that does not match. A matching first row in that
                                    // band instead replaces the recorded indices.
                                    if (pMMIRowIndex != -1)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Once any band of an MMI row has produced a match, no later MMI rows are
                    // examined.
                    if (pMMIRowIndex != -1)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The scan stops at the exception, and the indices keep whatever the loops had
                // set, which is -1 when nothing had matched.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Finds the first child row, in grid order, whose GroupId cell equals pGroupId, and
        /// returns its MMI row index and its index within the child band. If no row matches, it
        /// returns Ok with both indices at -1.
        /// </summary>
        private GigaTouchGlobal.RetCodes FindGroupRow(int pGroupId, out int pMMIRowIndex, out int pGroupRowIndex)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            pGroupRowIndex = -1;
            pMMIRowIndex = -1;

            try
            {
                for (int mmiRowIndex = 0; mmiRowIndex < this.grdReview.Rows.Count; mmiRowIndex++)
                {
                    if (this.grdReview.Rows[mmiRowIndex].ChildBands != null)
                    {
                        for (int groupIndex = 0; groupIndex < this.grdReview.Rows[mmiRowIndex].ChildBands.Count; groupIndex++)
                        {
                            for (int groupRowIndex = 0; groupRowIndex < this.grdReview.Rows[mmiRowIndex].ChildBands[groupIndex].Rows.Count; groupRowIndex++)
                            {
                                // An empty GroupId cell is skipped. A non-empty value is unboxed
                                // as int, so a value of another type throws and is logged.
                                if (this.grdReview.Rows[mmiRowIndex].ChildBands[groupIndex].Rows[groupRowIndex].Cells[frmReview.columnName_GroupId].Value != DBNull.Value &&
                                    (int)this.grdReview.Rows[mmiRowIndex].ChildBands[groupIndex].Rows[groupRowIndex].Cells[frmReview.columnName_GroupId].Value == pGroupId)
                                {
                                    pMMIRowIndex = mmiRowIndex;
                                    pGroupRowIndex = groupRowIndex;
                                    // Together with the two checks below, this break chain stops
                                    // all three loops at the first match, so later rows with the
                                    // same group id are never reached.
                                    break;
                                }
                            }
                            if (pMMIRowIndex != -1)
                            {
                                break;
                            }
                        }
                    }
                    if (pMMIRowIndex != -1)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the return value is WriteException's code, and the indices keep any
                // values already assigned, which is -1 when nothing had matched.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }
    }

}
