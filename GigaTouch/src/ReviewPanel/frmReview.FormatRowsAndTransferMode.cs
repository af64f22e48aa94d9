/*
 * Colours the review grid's rows by their transfer result and sets group-row expansion from the
 * selection cell. It also switches the review form between its review layout and its transfer
 * layout. SetTransferMode and SetReviewMode move themselves onto the UI thread, set formMode and
 * the display flags, and rearrange the visible panels and buttons. They then run a chain of
 * formatting calls that stops at the first result other than Ok. Before formatting, transfer mode
 * walks the three-level grid through PrepareRowsForTransfer, which counts transferring rows per
 * parent and hides top-level rows that have none. Every method catches its own exceptions, reports
 * them through GigaTouchGlobal.WriteException, and returns that result code instead of throwing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Documents.Excel;
using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;

namespace GigaTouch.ReviewPanel
{
	public partial class frmReview : System.Windows.Forms.Form
	{
		#region GRID Methods

		#region Format
		/// <summary>
		/// Sets expand or collapse for one row, and only while the form is in Review mode; a null
		/// row or any other mode leaves the row untouched and returns Ok. Unchecked collapses the
		/// row and all its descendants, while Checked, Indeterminate or DBNull expands them. If the
		/// selection cell holds something other than a CheckState, the cast throws and the method
		/// returns the code from WriteException.
		/// </summary>
		private GigaTouchGlobal.RetCodes FormatGroupRowExpansion(Infragistics.Win.UltraWinGrid.UltraGridRow pRow)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
			    if ( (pRow != null) && (formMode == ReviewFormMode.Review) )
				{
					// DBNull is tested first because casting it to CheckState would throw, and an
					// unset selection is treated as expanded in the else branch.
					if (pRow.Cells[columnName_Selected].Value != DBNull.Value)
					{
                        if ((CheckState)pRow.Cells[columnName_Selected].Value ==  CheckState.Unchecked)
						{
							pRow.CollapseAll();
						}
						else
						{
							pRow.ExpandAll();
						}
					}
					else
					{
						pRow.ExpandAll();
					}
				}
			}
			catch (Exception E)
			{
				ret = GigaTouchGlobal.WriteException(E);
			}
			return ret;
		}
		/// <summary>
		/// Applies the same expansion rule as FormatGroupRowExpansion, but only in Review mode, and
		/// then colours the result-text and percentage cells by transfer result in every mode. Ok
		/// gets the confirmed palette, Unknown the inactive one and Processing the standard
		/// selected one. Every other code, including OperationCancelled, falls to the error
		/// palette.
		/// </summary>
		private GigaTouchGlobal.RetCodes FormatGroupRow(Infragistics.Win.UltraWinGrid.UltraGridRow pRow)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
			    if (pRow != null)
				{
                    if (formMode == ReviewFormMode.Review)
					{
						if (pRow.Cells[columnName_Selected].Value != DBNull.Value)
						{
                            if ((CheckState)pRow.Cells[columnName_Selected].Value ==  CheckState.Unchecked)
							{
								pRow.CollapseAll();
							}
							else
							{
								pRow.ExpandAll();
							}
						}
						else
						{
							pRow.ExpandAll();
						}
					}

					// A vertical gradient makes the percentage cell blend from BackColor to
					// BackColor2, so both colours set in each case below are visible.
					pRow.Cells[columnName_TransferPercentage].Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;

					// The cell must hold a RetCodes value. DBNull or another type makes the cast
					// throw, which is caught, so no colours are applied and WriteException's code
					// is returned.
					switch ((GigaTouchGlobal.RetCodes)pRow.Cells[columnName_TransferResult].Value)
					{
						case GigaTouchGlobal.RetCodes.Ok:
						{
							pRow.Cells[columnName_TransferResultString].Appearance.ForeColor	= GigaTouchGlobal.colorFore_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor		= GigaTouchGlobal.colorFore_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor		= GigaTouchGlobal.colorBack1_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2		= GigaTouchGlobal.colorBack2_Confirmed_Available;

							// Each palette is written to three appearance slots, normal, selected
							// and active, so the colour holds when the user clicks or focuses the
							// cell.
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor		= GigaTouchGlobal.colorBack1_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor		= GigaTouchGlobal.colorBack1_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Confirmed_Available;

							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor		= GigaTouchGlobal.colorFore_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor		= GigaTouchGlobal.colorBack1_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Confirmed_Available;
							break;
						}
						case GigaTouchGlobal.RetCodes.Unknown:
						{
							pRow.Cells[columnName_TransferResultString].Appearance.ForeColor	= GigaTouchGlobal.colorFore_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor		= GigaTouchGlobal.colorFore_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor		= GigaTouchGlobal.colorBack1_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2		= GigaTouchGlobal.colorBack2_Inactive_Available;

							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor		= GigaTouchGlobal.colorBack1_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor		= GigaTouchGlobal.colorBack1_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Inactive_Available;

							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor		= GigaTouchGlobal.colorFore_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor		= GigaTouchGlobal.colorBack1_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Inactive_Available;
							break;
						}
						// In the Processing state the result text keeps the standard available
						// foreground while the percentage cell uses the selected palette, which
						// sets an in-progress row apart from one that is waiting.
						case GigaTouchGlobal.RetCodes.Processing:
						{
							pRow.Cells[columnName_TransferResultString].Appearance.ForeColor	= GigaTouchGlobal.colorFore_Standard_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor		= GigaTouchGlobal.colorFore_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor		= GigaTouchGlobal.colorBack1_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2		= GigaTouchGlobal.colorBack2_Standard_Selected;

							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor		= GigaTouchGlobal.colorBack1_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor		= GigaTouchGlobal.colorBack1_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Standard_Selected;

							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor		= GigaTouchGlobal.colorFore_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor		= GigaTouchGlobal.colorBack1_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Standard_Selected;
							break;
						}
						// The default branch catches every code not listed above, so any failure
						// or unexpected code is shown in error colours.
						default:
						{
							pRow.Cells[columnName_TransferResultString].Appearance.ForeColor	= GigaTouchGlobal.colorFore_Error_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor		= GigaTouchGlobal.colorFore_Error_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2		= GigaTouchGlobal.colorBack2_Error_Available;

							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Error_Available;

							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor		= GigaTouchGlobal.colorFore_Error_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Error_Available;
							break;
						}
					}
				}
			}
			catch (Exception E)
			{
				ret = GigaTouchGlobal.WriteException(E);
			}
			return ret;
		}
		/// <summary>
		/// Formats a lowest-level row. It makes the selection cell editable only when CanBeSelected
		/// is true and dims rows flagged Hidden, then applies the same result colouring as
		/// FormatGroupRow. It has no expansion step. CanBeSelected and Hidden must hold booleans,
		/// because DBNull makes the cast throw and the method returns WriteException's code with
		/// the row only partly formatted.
		/// </summary>
		private GigaTouchGlobal.RetCodes FormatItemRow(Infragistics.Win.UltraWinGrid.UltraGridRow pRow)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
			    if (pRow != null)
				{
					pRow.Cells[columnName_TransferPercentage].Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;

					if ((bool)pRow.Cells[columnName_CanBeSelected].Value)
					{
						// AllowEdit lets the user toggle the checkbox, and NoEdit shows it but
						// rejects changes.
						pRow.Cells[columnName_Selected].Activation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
					}
					else
					{
						pRow.Cells[columnName_Selected].Activation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
					}

					// AlphaLevel 128 out of 255 draws the row at about half opacity. This method
					// only ever sets it and never restores full opacity, so a row that has been
					// dimmed stays dimmed even after Hidden turns false.
					if ((bool)pRow.Cells[columnName_Hidden].Value)
					{
						pRow.Appearance.AlphaLevel = 128;
					}

					switch ((GigaTouchGlobal.RetCodes)pRow.Cells[columnName_TransferResult].Value)
					{
						case GigaTouchGlobal.RetCodes.Processing:
						{
							pRow.Cells[columnName_TransferResultString].Appearance.ForeColor	= GigaTouchGlobal.colorFore_Standard_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor		= GigaTouchGlobal.colorFore_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor		= GigaTouchGlobal.colorBack1_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2		= GigaTouchGlobal.colorBack2_Standard_Selected;

							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor		= GigaTouchGlobal.colorBack1_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor		= GigaTouchGlobal.colorBack1_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Standard_Selected;

							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor		= GigaTouchGlobal.colorFore_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor		= GigaTouchGlobal.colorBack1_Standard_Selected;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Standard_Selected;
							break;
						}
						case GigaTouchGlobal.RetCodes.Ok:
						{
							pRow.Cells[columnName_TransferResultString].Appearance.ForeColor	= GigaTouchGlobal.colorFore_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor		= GigaTouchGlobal.colorFore_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor		= GigaTouchGlobal.colorBack1_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2		= GigaTouchGlobal.colorBack2_Confirmed_Available;

							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor		= GigaTouchGlobal.colorBack1_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor		= GigaTouchGlobal.colorBack1_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Confirmed_Available;

							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor		= GigaTouchGlobal.colorFore_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor		= GigaTouchGlobal.colorBack1_Confirmed_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Confirmed_Available;
							break;
						}
						case GigaTouchGlobal.RetCodes.Unknown:
						{
							pRow.Cells[columnName_TransferResultString].Appearance.ForeColor	= GigaTouchGlobal.colorFore_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor		= GigaTouchGlobal.colorFore_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor		= GigaTouchGlobal.colorBack1_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2		= GigaTouchGlobal.colorBack2_Inactive_Available;

							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor		= GigaTouchGlobal.colorBack1_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor		= GigaTouchGlobal.colorBack1_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Inactive_Available;

							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor		= GigaTouchGlobal.colorFore_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor		= GigaTouchGlobal.colorBack1_Inactive_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Inactive_Available;
							break;
						}
						// OperationCancelled has its own case but uses the same error palette as
						// the default branch.
						case GigaTouchGlobal.RetCodes.OperationCancelled:
						{
							pRow.Cells[columnName_TransferResultString].Appearance.ForeColor	= GigaTouchGlobal.colorFore_Error_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor		= GigaTouchGlobal.colorFore_Error_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2		= GigaTouchGlobal.colorBack2_Error_Available;

							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Error_Available;

							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor		= GigaTouchGlobal.colorFore_Error_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Error_Available;
							break;
						}
						default:
						{
							pRow.Cells[columnName_TransferResultString].Appearance.ForeColor	= GigaTouchGlobal.colorFore_Error_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.ForeColor		= GigaTouchGlobal.colorFore_Error_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2		= GigaTouchGlobal.colorBack2_Error_Available;

							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Error_Available;

							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor		= GigaTouchGlobal.colorFore_Error_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor		= GigaTouchGlobal.colorBack1_Error_Available;
							pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Error_Available;
							break;
						}
					}
				}
			}
			catch (Exception E)
			{
				ret = GigaTouchGlobal.WriteException(E);
			}
			return ret;
		}
		#endregion

		#endregion GRID Methods


		#region Transfer Mode
		/// <summary>
		/// Switches the form into transfer layout for one source and destination pair, then
		/// prepares and reformats every row. When it is called from a worker thread it re-invokes
		/// itself synchronously on the UI thread. In that case the caller receives the local ret,
		/// which stays Ok unless Invoke itself throws, not the code the UI-thread call produced.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetTransferMode(GigaTouchGlobal.TransferLocation pSourceLocation, string pSourceName, GigaTouchGlobal.TransferLocation pDestinationLocation, string pDestinationName)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if (this.InvokeRequired)
				{
					SetTransferModeCallback SetTransferMode_Callback = new SetTransferModeCallback(SetTransferMode);
					// The arguments must be in the same order as the method's parameters, because
					// Invoke passes the object array to the SetTransferModeCallback delegate
					// positionally.
					this.Invoke(SetTransferMode_Callback, new object[] {pSourceLocation, pSourceName, pDestinationLocation, pDestinationName});
				}
				else
				{
					// The initializing flag stays true throughout the layout and row changes and
					// is cleared after the try/catch, so it is reset even when a step throws.
					initializing = true;
					formMode = ReviewFormMode.Transfer;
					transferStatus = ReviewManager.TransferStatus.NotYetProcessed;

					// For Export the icons and names are shown as given. For every other operation
					// they are swapped. Example: Import with source X and destination Y shows Y in
					// the source panel and X in the destination panel.
					if (operation == ReviewManager.ReviewOperation.Export)
					{
						this.picSourceIcon.Image				= GigaTouch.GTGlobal.ConversionManager.TransferLocationToImage(pSourceLocation);
						this.lblSourceName.Text					= pSourceName;
						this.picDestinationIcon.Image			= GigaTouch.GTGlobal.ConversionManager.TransferLocationToImage(pDestinationLocation);
						this.lblDestinationName.Text			= pDestinationName;
					}
					else
					{
						this.picDestinationIcon.Image			= GigaTouch.GTGlobal.ConversionManager.TransferLocationToImage(pSourceLocation);
						this.lblDestinationName.Text			= pSourceName;
						this.picSourceIcon.Image				= GigaTouch.GTGlobal.ConversionManager.TransferLocationToImage(pDestinationLocation);
						this.lblSourceName.Text					= pDestinationName;
					}

					// Clears the total-percentage label, hides the review settings and resets the
					// progress group to the standard palette, so nothing from an earlier transfer
					// remains visible.
					this.lblTotalProgressPercentage.Text		= "";
					this.grpReviewSettings.Visible				= false;
					this.grpTransferProgress.Appearance.BackColor	= GigaTouchGlobal.colorBack1_Standard_Available;
					this.grpTransferProgress.Appearance.BackColor2	= GigaTouchGlobal.colorBack2_Standard_Available;
					SetTransferStatus(ReviewManager.TransferStatus.Initializing, GigaTouchGlobal.RetCodes.Ok, null);
					
					this.grpTransfer.Visible					= true;
					this.grpRequiresReboot.Visible				= false;
					// Retry is shown but disabled at the start, while the negative and positive
					// buttons are visible and usable.
					this.cmdRetry.Visible						= true;
					this.cmdRetry.Enabled						= false;
					this.cmdNegative.Visible					= true;
					this.cmdNegative.Enabled					= true;
					this.cmdPositive.Visible					= true;
					this.cmdPositive.Enabled					= true;

					// The three last-used row indexes are reset to -1 before the rows are prepared
					// again.
					lastUsedMMIRowIndex				= -1;
					lastUsedGroupRowIndex			= -1;
					lastUsedItemRowIndex			= -1;
					// This flag is set before the formatting chain runs, so the visibility pass
					// sees transfer mode's setting.
					showTransferringFilesOnly		= true;
					// Each step runs only if the previous one returned Ok, so the first failure
					// skips the rest and becomes the method's result.
					ret = PrepareRowsForTransfer();
					if (ret == GigaTouchGlobal.RetCodes.Ok)
					{
						ret = FormatAllRows();
					}
					if (ret == GigaTouchGlobal.RetCodes.Ok)
					{
						ret = FormatAllRowsVisibility();
					}
					if (ret == GigaTouchGlobal.RetCodes.Ok)
					{
						ret = FormatColumnVisibility();
					}
					// Refresh runs whatever the chain returned, so a partial setup is still
					// repainted.
					this.Refresh();
				}
			}
			catch (Exception E)
			{
				ret = GigaTouchGlobal.WriteException(E);
			}
			initializing = false;
			return ret;
		}
		/// <summary>
		/// Restores the review layout. Like SetTransferMode it marshals to the UI thread, but it
		/// does not return the invoked call's code to a worker-thread caller. It skips
		/// PrepareRowsForTransfer and does not call Refresh. The counters and hidden state left by
		/// an earlier transfer preparation are not reset by this method.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetReviewMode()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if (this.InvokeRequired)
				{
					SetReviewModeCallback SetReviewMode_Callback = new SetReviewModeCallback(SetReviewMode);
					this.Invoke(SetReviewMode_Callback);
				}
				else
				{
					initializing = true;
					formMode = ReviewFormMode.Review;
					transferStatus = ReviewManager.TransferStatus.NotYetProcessed;

					// The selection filter and network settings button are hidden only for Import
					// and shown for every other operation.
					this.optSelectionFilter.Visible				= (operation != ReviewManager.ReviewOperation.Import);
					this.cmdShowNetworkSettings.Visible			= (operation != ReviewManager.ReviewOperation.Import);

					// The transfer group and Retry are hidden while the negative and positive
					// buttons stay available, so review mode offers only those two actions.
					this.grpTransfer.Visible					= false;
					this.grpRequiresReboot.Visible				= false;
					this.cmdRetry.Visible						= false;
					this.cmdRetry.Enabled						= false;
					this.cmdNegative.Visible					= true;
					this.cmdNegative.Enabled					= true;
					this.cmdPositive.Visible					= true;
					this.cmdPositive.Enabled					= true;

					// showTransferringFilesOnly is cleared and the review settings are shown
					// before formatting, so the visibility pass sees review mode's setting.
					showTransferringFilesOnly		= false;
					this.grpReviewSettings.Visible				= true;
					ret = FormatAllRows();
					if (ret == GigaTouchGlobal.RetCodes.Ok)
					{
						ret = FormatAllRowsVisibility();
					}
					if (ret == GigaTouchGlobal.RetCodes.Ok)
					{
						ret = FormatColumnVisibility();
					}
				}
			}
			catch (Exception E)
			{
				ret = GigaTouchGlobal.WriteException(E);
			}
			initializing = false;
			return ret;
		}

		/// <summary>
		/// Walks the grid three levels deep and prepares children before their parents, so each
		/// parent receives its count of transferring descendants. Top-level rows go to
		/// PrepareMMIRowForTransfer, rows in their child bands to PrepareGroupRowForTransfer, and
		/// rows one level further down to PrepareItemRowForTransfer. Example: a top-level row whose
		/// two children have 3 and 0 transferring rows gives the children counts of 3 and 0 and the
		/// top-level row a count of 3.
		/// </summary>
		private GigaTouchGlobal.RetCodes PrepareRowsForTransfer()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			// These -1 starting values are never read, because each counter is set to zero before
			// it is first incremented.
			int transferingItemCountForMMI		= -1;
			int	transferingItemCountForGroup	= -1;
			bool transferingItem;

			try
			{
				// Clicking a column header now selects the column instead of doing the header's
				// previous action.
				this.grdReview.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;

				for (int mmiIndex = 0; mmiIndex < this.grdReview.Rows.Count; mmiIndex ++)
				{
					// The top-level count restarts for each top-level row and sums across all of
					// that row's child bands.
					transferingItemCountForMMI	= 0;
					// A top-level row with no child bands keeps a count of 0, so
					// PrepareMMIRowForTransfer later hides it.
					if ( grdReview.Rows[mmiIndex].ChildBands != null)
					{
						for (int groupIndex = 0; groupIndex < grdReview.Rows[mmiIndex].ChildBands.Count; groupIndex ++)
						{
							for (int itemIndex = 0; itemIndex < grdReview.Rows[mmiIndex].ChildBands[groupIndex].Rows.Count; itemIndex ++)
							{
								// Reset for each second-level row. Without it, one group's count
								// would carry over into the next group.
								transferingItemCountForGroup	= 0;
								if ( grdReview.Rows[mmiIndex].ChildBands[groupIndex].Rows[itemIndex].ChildBands != null)
								{
									for (int subitemBandIndex = 0; subitemBandIndex < grdReview.Rows[mmiIndex].ChildBands[groupIndex].Rows[itemIndex].ChildBands.Count; subitemBandIndex ++)
									{
										for (int subitemIndex = 0; subitemIndex < grdReview.Rows[mmiIndex].ChildBands[groupIndex].Rows[itemIndex].ChildBands[subitemBandIndex].Rows.Count; subitemIndex ++)
										{
											// PrepareItemRowForTransfer reports through its out
											// flag whether the row will transfer, and each
											// transferring row adds one to both its group's count
											// and its top-level row's count.
											ret = PrepareItemRowForTransfer(grdReview.Rows[mmiIndex].ChildBands[groupIndex].Rows[itemIndex].ChildBands[subitemBandIndex].Rows[subitemIndex], out transferingItem);
											if (ret != GigaTouchGlobal.RetCodes.Ok)
											{
												break;
											}
											if (transferingItem)
											{
												transferingItemCountForGroup ++;
												transferingItemCountForMMI ++;
											}
										}
										// These repeated checks carry the first non-Ok code out
										// through every loop level, so later rows are left
										// unprepared and that code is returned.
										if (ret != GigaTouchGlobal.RetCodes.Ok)
										{
											break;
										}
									}
								}
								if (ret != GigaTouchGlobal.RetCodes.Ok)
								{
									break;
								}

								// The group row is prepared only after all its lowest-level rows,
								// so the count passed in is complete.
								ret = PrepareGroupRowForTransfer(grdReview.Rows[mmiIndex].ChildBands[groupIndex].Rows[itemIndex], transferingItemCountForGroup);
								if (ret != GigaTouchGlobal.RetCodes.Ok)
								{
									break;
								}
							}
							if (ret != GigaTouchGlobal.RetCodes.Ok)
							{
								break;
							}
						}
					}
					if (ret != GigaTouchGlobal.RetCodes.Ok)
					{
						break;
					}

					// The top-level row is prepared last, with the total gathered across all its
					// child bands.
					ret = PrepareMMIRowForTransfer(grdReview.Rows[mmiIndex], transferingItemCountForMMI);
					if (ret != GigaTouchGlobal.RetCodes.Ok)
					{
						break;
					}
				}
			}
			catch (Exception E)
			{
				ret = GigaTouchGlobal.WriteException(E);
			}
			return ret;
		}
		/// <summary>
		/// Resets a top-level row for a new transfer. It applies the standard palette to the result
		/// and percentage cells, stores the transferring count, zeroes the started, ended, ok,
		/// warning and error counters, sets the percentage to a decimal 0 and marks the result
		/// Unknown. A null row is skipped and Ok is returned.
		/// </summary>
		private GigaTouchGlobal.RetCodes PrepareMMIRowForTransfer(Infragistics.Win.UltraWinGrid.UltraGridRow pRow, int pTransferingItemCountForMMI)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if ( pRow != null)
				{
					pRow.Cells[columnName_TransferResultString].Appearance.ForeColor	= GigaTouchGlobal.colorFore_Standard_Available;
					pRow.Cells[columnName_TransferPercentage].Appearance.BackColor		= GigaTouchGlobal.colorBack1_Standard_Available;
					pRow.Cells[columnName_TransferPercentage].Appearance.BackColor2		= GigaTouchGlobal.colorBack2_Standard_Available;

					pRow.Cells[columnName_TransferPercentage].SelectedAppearance.ForeColor		= GigaTouchGlobal.colorFore_Standard_Selected;
					pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor		= GigaTouchGlobal.colorBack1_Standard_Selected;
					pRow.Cells[columnName_TransferPercentage].SelectedAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Standard_Selected;

					pRow.Cells[columnName_TransferPercentage].ActiveAppearance.ForeColor		= GigaTouchGlobal.colorFore_Standard_Selected;
					pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor		= GigaTouchGlobal.colorBack1_Standard_Selected;
					pRow.Cells[columnName_TransferPercentage].ActiveAppearance.BackColor2		= GigaTouchGlobal.colorBack2_Standard_Selected;

					pRow.Cells[columnName_ItemsCount_Transfering].Value								= pTransferingItemCountForMMI;
					pRow.Cells[columnName_ItemsCount_Started].Value									= 0;
					pRow.Cells[columnName_ItemsCount_Ended].Value									= 0;
					pRow.Cells[columnName_ItemsCount_Ok].Value										= 0;
					pRow.Cells[columnName_ItemsCount_Warning].Value									= 0;
					pRow.Cells[columnName_ItemsCount_Error].Value									= 0;
					pRow.Cells[columnName_TransferPercentage].Value									= 0.0M;
					pRow.Cells[columnName_TransferResult].Value										= GigaTouchGlobal.RetCodes.Unknown;				// Non ancora definito
					// The text cell is filled from the same code as the result cell, so both
					// describe the same state.
					pRow.Cells[columnName_TransferResultString].Value								= GigaTouchGlobal.RetCodesToString(GigaTouchGlobal.RetCodes.Unknown);

					// Only rows with at least one transferring descendant are flagged as
					// transferring. Rows with a count of 0 are flagged false and hidden, and this
					// method never unhides a row.
					if (pTransferingItemCountForMMI > 0)
					{
						pRow.Cells[columnName_Transfering].Value = true;
					}
					else
					{
						pRow.Cells[columnName_Transfering].Value = false;
						pRow.Hidden = true;
					}
				}
			}
			catch (Exception E)
			{
				ret = GigaTouchGlobal.WriteException(E);
			}
			return ret;
		}
		#endregion
	}
}
