/*
 * Handles the review form's own events: the Cancel, Retry and Force buttons, minimizing, the
 * selection filter, expanding or collapsing groups, and resizing the status label's font. The form
 * reacts to the buttons in two ways, chosen by formMode. In Primary mode, Cancel just closes the
 * form and the others do nothing. In the other mode, each button raises
 * ReviewSummaryFormButtonPressed with Cancel, Retry or Ignore, and its subscribers carry out the
 * transfer action. The grid has three bands (MMI rows, group rows, item rows), and the last-used
 * indices point into them. The shared initializing flag keeps handlers from changing appearance
 * while controls are being set up.
 */
using System;
using System.Data;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Xsl;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Documents.Excel;
using Infragistics.Shared;
using Infragistics.Win.Misc;

namespace GigaTouch.ReviewPanel {
    public partial class frmReview : Form {

        // ########################## HANDLERS ############################
        private void cmdNegative_Click(object sender, EventArgs e) {
            try {
                // Cancel closes the form outright when it is in Primary mode or when allowClosure
                // allows it. Otherwise it is a cancel request during a transfer, and the form
                // stays open.
                if (formMode == ReviewFormMode.Primary || allowClosure) {
                    this.DialogResult = DialogResult.Cancel;
                    HideForm();
                } else {
                    //########### se la riga 'attiva' sta ancora processando, rendiamola 'cancellata'
                    if (   lastUsedMMIRowIndex != -1
                        && lastUsedGroupRowIndex != -1
                        && lastUsedItemRowIndex != -1
                        && this.grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_TransferResult].Value != DBNull.Value
                        && (GigaTouchGlobal.RetCodes)this.grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_TransferResult].Value == GigaTouchGlobal.RetCodes.Processing) {
                            // The item cell is reached through MMI row, then group row in the
                            // first child band, then item row in its first child band. The
                            // condition above checks all three indices against -1 and the cell
                            // against DBNull before casting it to RetCodes, because casting DBNull
                            // to the enum would throw. Only an item still in Processing is marked
                            // cancelled.
                            this.grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_TransferResult].Value = GigaTouchGlobal.RetCodes.OperationCancelled;
                            // The string column is kept in step with the code column so the grid
                            // shows the matching text.
                            this.grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].ChildBands[0].Rows[lastUsedItemRowIndex].Cells[columnName_TransferResultString].Value = GigaTouchGlobal.RetCodesToString(GigaTouchGlobal.RetCodes.OperationCancelled);
                            // Formatting is reapplied so the row's look reflects the
                            // OperationCancelled state.
                            FormatItemRow(this.grdReview.Rows[lastUsedMMIRowIndex].ChildBands[0].Rows[lastUsedGroupRowIndex].ChildBands[0].Rows[lastUsedItemRowIndex]);
                        }
                    // Setting Text raises lblTransferStatus_TextChanged, which picks the font size
                    // from the number of lines.
                    this.lblTransferStatus.Text = GigaTouch.Localization.LocalizationManager.GetString("CancelRequestSent");
                    this.lblTransferStatus.Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                    this.lblTotalProgressPercentage.Appearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;
                    // Subscribers get Cancel and stop the transfer, while the form itself stays
                    // visible.
                    ReviewSummaryFormButtonPressed(this, new GigaTouchEventArgs.ReviewSummaryFormButtonPressedEventArgs(DialogResult.Cancel));
                }
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);}
        }

        private void cmdRetry_Click(object sender, EventArgs e) {
            try {
                if (formMode != ReviewFormMode.Primary) {
                    // The rows are prepared before the event is raised, so they are ready when
                    // subscribers begin the retry.
                    PrepareRowsForTransfer();

                    ReviewSummaryFormButtonPressed(this, new GigaTouchEventArgs.ReviewSummaryFormButtonPressedEventArgs(DialogResult.Retry));
                }
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);}
        }

        private void cmdForce_Click(object sender, EventArgs e) {
            try {
                if (formMode != ReviewFormMode.Primary) {
                    // Ignore tells subscribers to force the operation past the current failure.
                    ReviewSummaryFormButtonPressed(this, new GigaTouchEventArgs.ReviewSummaryFormButtonPressedEventArgs(DialogResult.Ignore));
                    // Retry is disabled after a force, so the user cannot retry once Ignore has
                    // been sent.
                    this.cmdRetry.Enabled = false;
                }
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);}
        }

        private void cmdMinimize_Click(object sender, EventArgs e)
        {
            try {
                //##### evitiamo di modificare l'appearance con l'evento 'SystemButtonClicked' se stiamo inizializzando il controllo
                if (initializing) {return;}
                this.WindowState = FormWindowState.Minimized;
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);}
        }

        private void optSelectionFilter_ValueChanged(object sender, EventArgs e) {
            try {
                //##### evitiamo di modificare l'appearance con el'evento 'ValueChanged' se stiamo inizializzando il controllo
                if (initializing) {return;}
                // Index 0 shows all rows and index 1 only the selected ones. Any other index
                // leaves showSelectedFilesOnly unchanged, but visibility is still reapplied.
                switch (this.optSelectionFilter.CheckedIndex) {
                    case 0:
                        //NON mostra solo le righe selezionate
                        this.showSelectedFilesOnly = false;
                        break;
                    case 1:
                        //mostra solo le righe selezionate
                        this.showSelectedFilesOnly = true;
                        break;
                }
                // Visibility is recomputed for every row from the flag that was just set.
                FormatAllRowsVisibility();
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);}
        }

        private void cmdShowNetworkSettings_Click(object sender, EventArgs e) {
            try {
                // With no subscriber, the click does nothing.
                if (RequestShowConnectionSettings != null) {
                    RequestShowConnectionSettings(this, new GigaTouchEventArgs.ReviewEventArgs());
                }
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);}
        }

        private void cmdCollapseGroups_Click(object sender, EventArgs e) {
            // The return code is ignored, because any exception has already been logged inside the
            // method.
            ChangeCollapsementOfAllGroups(true);
        }

        private void cmdExpandGroups_Click(object sender, EventArgs e) {
            ChangeCollapsementOfAllGroups(false);
        }

        /// <summary>
        /// Walks each top-level row, then each of its child bands, then each row in those bands. It
        /// calls CollapseAll or ExpandAll on each of those rows, which also reaches their
        /// descendants. The top-level rows are left as they are. Returns Ok, or the code from
        /// WriteException if the walk throws.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangeCollapsementOfAllGroups(Boolean pCollapse) {
            GigaTouchGlobal.RetCodes            locRetCod =     GigaTouchGlobal.RetCodes.Ok;
            try {
                if (this.grdReview != null && this.grdReview.Rows != null) {
                    for (Int32 i = 0; i < this.grdReview.Rows.Count; i++) {
                        if (this.grdReview.Rows[i].ChildBands != null) {
                            for (Int32 j = 0; j < this.grdReview.Rows[i].ChildBands.Count; j++) {
                                if (this.grdReview.Rows[i].ChildBands[j].Rows != null) {
                                    for (Int32 k = 0; k < this.grdReview.Rows[i].ChildBands[j].Rows.Count; k++) {
                                        if (pCollapse) {
                                            this.grdReview.Rows[i].ChildBands[j].Rows[k].CollapseAll();
                                        } else {
                                            this.grdReview.Rows[i].ChildBands[j].Rows[k].ExpandAll();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {locRetCod = GigaTouchGlobal.WriteException(ex);}
            return locRetCod;
        }

        // ########################## FUNCTIONS ############################
        /// <summary>
        /// metodo di invocazione per l'evento 'ReviewSummaryFormButtonPressed'
        /// </summary>
        /// <param name="e"></param>
        internal event EventHandler<GigaTouchEventArgs.ReviewSummaryFormButtonPressedEventArgs> ReviewSummaryFormButtonPressed;
        internal virtual void OnReviewSummaryFormButtonPressed(GigaTouchEventArgs.ReviewSummaryFormButtonPressedEventArgs e)
        {
            try {
                // The handler is copied to a local first, so an unsubscribe between the null check
                // and the call cannot leave a null delegate to invoke.
                EventHandler<GigaTouchEventArgs.ReviewSummaryFormButtonPressedEventArgs> handler = ReviewSummaryFormButtonPressed;
                if (handler != null){handler(this, e);}
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);}
        }

        /// <summary>
        /// metodo di invocazione per l'evento 'RequestReviewExport'
        /// </summary>
        /// <param name="e"></param>
        internal event EventHandler<GigaTouchEventArgs.ReviewEventArgs> RequestReviewExport;
        /// <summary>
        /// Uses the same copy-then-invoke pattern as the button event, for the export request.
        /// </summary>
        internal virtual void OnRequestReviewExport(GigaTouchEventArgs.ReviewEventArgs e)
        {
            try {
                EventHandler<GigaTouchEventArgs.ReviewEventArgs> handler = RequestReviewExport;
                if (handler != null){handler(this, e);}
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);}
        }
        /// <summary>
        /// metodo di invocazione per l'evento 'RequestReviewImport'
        /// </summary>
        /// <param name="e"></param>
        internal event EventHandler<GigaTouchEventArgs.ReviewEventArgs> RequestReviewImport;
        /// <summary>
        /// Uses the same pattern for the import request.
        /// </summary>
        internal virtual void OnRequestReviewImport(GigaTouchEventArgs.ReviewEventArgs e)
        {
            try {
                EventHandler<GigaTouchEventArgs.ReviewEventArgs> handler = RequestReviewImport;
                if (handler != null){handler(this, e);}
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);}
        }
        /// <summary>
        /// metodo di invocazione per l'evento 'RequestReviewRestore'
        /// </summary>
        /// <param name="e"></param>
        internal event EventHandler<GigaTouchEventArgs.ReviewEventArgs> RequestReviewRestore;
        /// <summary>
        /// Uses the same pattern for the restore request.
        /// </summary>
        internal virtual void OnRequestReviewRestore(GigaTouchEventArgs.ReviewEventArgs e)
        {
            try {
                EventHandler<GigaTouchEventArgs.ReviewEventArgs> handler = RequestReviewRestore;
                if (handler != null){handler(this, e);}
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);}
        }

        internal event EventHandler<GigaTouchEventArgs.ReviewEventArgs> RequestShowConnectionSettings;
        /// <summary>
        /// Used by cmdShowNetworkSettings_Click's event when raised from outside that handler.
        /// </summary>
        internal virtual void OnRequestShowConnectionSettings(GigaTouchEventArgs.ReviewEventArgs e)
        {
            try {
                EventHandler<GigaTouchEventArgs.ReviewEventArgs> handler = RequestShowConnectionSettings;
                if (handler != null){handler(this, e);}
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);}
        }

        /// <summary>
        /// Handler generico dell'evento 'TextChanged' per la label 'lblTransferStatus'
        ///  - viene modificata dinamicamente la dimensione del carattere in funzione del numero di linee di testo da scrivere
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblTransferStatus_TextChanged(object sender, EventArgs e) {
            Int32           locTextLinesCount =     0;
            String[]        locTextLines =          null;
            try {
                //##### evitiamo di modificare l'appearance con el'evento 'TextChanged' se stiamo inizializzando il controllo
                if (initializing) {return;}
                // The flag is raised while the font is changed and the label refreshed, so events
                // from those changes do not re-enter formatting code. The finally block clears it
                // again.
                initializing = true;
                // Lines are counted by '\n' only. For example, "Sending\nDone" gives 2 lines and a
                // 10-point font, and three or more lines give 8.25 points.
                locTextLines = this.lblTransferStatus.Text.Split(new Char[]{'\n'});
                if (locTextLines != null) {
                    locTextLinesCount = locTextLines.Length;
                } else {
                    locTextLinesCount = 0;
                }
                switch (locTextLinesCount) {
                    case 0:this.lblTransferStatus.Appearance.FontData.SizeInPoints = 18;break;
                    case 1:this.lblTransferStatus.Appearance.FontData.SizeInPoints = 14;break;
                    case 2:this.lblTransferStatus.Appearance.FontData.SizeInPoints = 10;break;
                    default:this.lblTransferStatus.Appearance.FontData.SizeInPoints = 8.25f;break;
                }
                // Refresh repaints the label at once with the new font size.
                this.lblTransferStatus.Refresh();
            } catch (Exception ex) {GigaTouchGlobal.WriteException(ex);return;} finally {initializing = false;}
        }

        /// <summary>
        /// Disposes the designer-created components before letting the base Form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
